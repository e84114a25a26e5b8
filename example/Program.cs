// The library's example: offloads acquisitions of one camera to a location and prints what the
// server reports on the way. Arguments: a camera name, a location, and one or more acquisition ids;
// the camera storage is the folder named by OFFLOAD_CAMERAS.
namespace Example {
    using System;
    using System.Collections.Generic;
    using Rendario.Acquisition.Storage.Applications.gen;
    using Stubs;

    internal static class Program {

        private static void Main(string[] args) {
            // Fewer than two arguments throw IndexOutOfRangeException here; with exactly two, the
            // loop schedules nothing and only the two info lines print.
            string cameraName = args[0], location = args[1];
            // Every successful subscription adds its matching removal, and all are run together at
            // the end in the order added: application, camera, then each job.
            var removals = new List<Action>();
            OffloadApplication2 application = new OffloadApplication2();
            var applicationEvents = ComEventBinding.Bind<_IOffloadApplicationEvents_Event>(application);
            // The handler is kept in a variable so the removal closure unsubscribes this very
            // delegate from the same bound object.
            _IOffloadApplicationEvents_ConnectionStateChangedEventHandler onConnection = state => Console.WriteLine("Application: " + state);
            applicationEvents.ConnectionStateChanged += onConnection;
            removals.Add(() => applicationEvents.ConnectionStateChanged -= onConnection);

            OffloadCamera camera = application.GetCamera(cameraName);
            var cameraEvents = ComEventBinding.Bind<_IOffloadCameraEvents_Event>(camera);
            _IOffloadCameraEvents_OffloadAvailabilityStateChangedEventHandler onAvailability = state => Console.WriteLine("Camera " + cameraName + ": " + state);
            cameraEvents.OffloadAvailabilityStateChanged += onAvailability;
            removals.Add(() => cameraEvents.OffloadAvailabilityStateChanged -= onAvailability);

            PrintInfo("before", application.GetOffloadInfo());
            for (int i = 2; i < args.Length; i++) {
                string acquisitionId = args[i];
                try {
                    var jobEvents = ComEventBinding.Bind<_IOffloadJobEvents_Event>(camera.Schedule(acquisitionId, location));
                    // acquisitionId is declared inside the loop, so each job's handler captures
                    // its own id rather than a shared loop variable.
                    _IOffloadJobEvents_JobStateChangedEventHandler onJob = state => Console.WriteLine("Job " + acquisitionId + ": " + state);
                    jobEvents.JobStateChanged += onJob;
                    removals.Add(() => jobEvents.JobStateChanged -= onJob);
                }
                catch (Exception e) {
                    // A Schedule that throws is reported and the loop moves to the next id; no
                    // removal is added, since nothing was subscribed.
                    Console.WriteLine("Job " + acquisitionId + ": refused, " + e.Message);
                }
            }
            PrintInfo("after", application.GetOffloadInfo());
            // Handlers stay subscribed through the second GetOffloadInfo and are removed only
            // afterwards.
            removals.ForEach(remove => remove());
        }

        private static void PrintInfo(string when, IOffloadInfo info) {
            Console.WriteLine("Offload info " + when + ": " + info.StorageSpaceLeftInBytes + " bytes of storage left, "
                + info.NumberOfAcquisitionsLeftToOffload + " acquisitions and " + info.NumberOfBytesLeftToOffload + " bytes left to offload");
        }
    }
}

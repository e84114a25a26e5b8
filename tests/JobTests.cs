namespace Rendario.Acquisition.Storage.Applications.Tests {
    using System.Collections.Generic;
    using System.IO;
    using Rendario.Acquisition.Storage.Applications.gen;
    using Stubs;
    using Xunit;

    public class JobTests : StorageTest {

        [Fact]
        public void OffloadInfoCountsTheAcquisitionsAndTheirBytes() {
            // Two files of 10 and 25 bytes give 2 acquisitions and 35 bytes left.
            Camera("Camera1", 10, 25);

            IOffloadInfo info = Application.GetOffloadInfo();

            Assert.Equal(2u, info.NumberOfAcquisitionsLeftToOffload);
            Assert.Equal(35ul, info.NumberOfBytesLeftToOffload);
            // Free space depends on the temp disk, so only a positive value is checked.
            Assert.True(info.StorageSpaceLeftInBytes > 0);
        }

        [Fact]
        public void CameraAvailabilityFollowsItsFolder() {
            string folder = Camera("Camera1");
            var states = new List<enOffloadAvailabilityState>();
            OffloadCamera camera = Application.GetCamera("Camera1");
            ComEventBinding.Bind<_IOffloadCameraEvents_Event>(camera).OffloadAvailabilityStateChanged += states.Add;

            Application.GetOffloadInfo();
            Directory.Delete(folder);
            // The first call reports Available for the existing folder; after the delete this call
            // reports Unavailable.
            Application.GetOffloadInfo();

            Assert.Equal(new[] { enOffloadAvailabilityState.enOffloadAvailabilityState_Available, enOffloadAvailabilityState.enOffloadAvailabilityState_Unavailable }, states.ToArray());
        }

        [Fact]
        public void ScheduledJobRunsAndMovesTheAcquisitionToTheLocation() {
            Camera("Camera1", 10);
            // The location sits beside the storage; StorageTest's Dispose removes this .offloaded
            // folder too.
            string location = Storage + ".offloaded";
            var states = new List<enJobState>();
            OffloadJob job = Application.GetCamera("Camera1").Schedule("acquisition0", location);
            ComEventBinding.Bind<_IOffloadJobEvents_Event>(job).JobStateChanged += states.Add;

            IOffloadInfo info = Application.GetOffloadInfo();

            // The job runs within GetOffloadInfo, so the acquisition is moved and nothing is left
            // to offload.
            Assert.Equal(new[] { enJobState.enJobState_Running, enJobState.enJobState_FinishedOk }, states.ToArray());
            Assert.True(File.Exists(Path.Combine(location, "acquisition0")));
            Assert.Equal(0u, info.NumberOfAcquisitionsLeftToOffload);
            Assert.Equal(0ul, info.NumberOfBytesLeftToOffload);
        }

        [Fact]
        public void ApplicationConnectionStateFollowsTheStorage() {
            var states = new List<enConnectionState>();
            ComEventBinding.Bind<_IOffloadApplicationEvents_Event>(Application).ConnectionStateChanged += states.Add;

            Application.GetOffloadInfo();
            Directory.Delete(Storage);
            Application.GetOffloadInfo();

            Assert.Equal(new[] { enConnectionState.enConnectionState_Connected, enConnectionState.enConnectionState_Disconnected }, states.ToArray());
        }
    }
}

/*
 * Checks how an event provider adds, removes and releases handlers, using the application's
 * ConnectionStateChanged. The constructor binds the provider once, First and Second only count
 * their calls, and Raise toggles the storage folder and calls GetOffloadInfo so the server reports
 * one connection change, after which each test compares the counters.
 */
namespace Rendario.Acquisition.Storage.Applications.Tests {
    using System;
    using System.IO;
    using Rendario.Acquisition.Storage.Applications.gen;
    using Stubs;
    using Xunit;

    /// <summary>
    /// The rules of the event providers, through the application's: their code is the same.
    /// </summary>
    public class EventProviderTests : StorageTest {

        /// <summary>
        /// xUnit builds a new instance per test, so each test starts with a fresh binding, no
        /// handlers and zero counters.
        /// </summary>
        private readonly _IOffloadApplicationEvents_Event events;

        private int firstCalls, secondCalls;

        public EventProviderTests() {
            events = ComEventBinding.Bind<_IOffloadApplicationEvents_Event>(Application);
        }

        private void First(enConnectionState state) {
            firstCalls++;
        }

        private void Second(enConnectionState state) {
            secondCalls++;
        }

        /// <summary>Makes the server raise ConnectionStateChanged once, by creating or deleting the storage.</summary>
        private void Raise() {
            // StorageTest creates the storage, so the first Raise deletes it and the next
            // re-creates it; the non-recursive delete works because these tests add no camera
            // folders.
            if (Directory.Exists(Storage)) {
                Directory.Delete(Storage);
            }
            else {
                Directory.CreateDirectory(Storage);
            }
            Application.GetOffloadInfo();
        }

        [Fact]
        public void EachHandlerGetsTheEventAndTheOtherStillDoesAfterARemove() {
            events.ConnectionStateChanged += First;
            events.ConnectionStateChanged += Second;
            Raise();
            // After both saw the first raise (1 and 1), only Second gets the second, giving 1 and
            // 2.
            events.ConnectionStateChanged -= First;
            Raise();

            Assert.Equal(1, firstCalls);
            Assert.Equal(2, secondCalls);
        }

        [Fact]
        public void RemovingTheLastHandlerReleasesTheConnectionPointAndALaterAddGetsEvents() {
            var connectionPoint = events.GetType().GetField("m_ConnectionPoint", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            events.ConnectionStateChanged += First;
            events.ConnectionStateChanged -= First;
            // A null private connection point shows the provider let go of it once no handler was
            // left.
            Assert.Null(connectionPoint.GetValue(events));

            events.ConnectionStateChanged += First;
            Raise();

            Assert.Equal(1, firstCalls);
        }

        [Fact]
        public void RemovingAMissingHandlerChangesNothingAndEachAddNeedsItsRemove() {
            events.ConnectionStateChanged -= First;
            events.ConnectionStateChanged += First;
            events.ConnectionStateChanged -= Second;
            Raise();
            Assert.Equal(1, firstCalls);

            // Adding First again registers it twice, so this raise counts 2 and brings it to 3;
            // the single removal below takes one copy, and the last raise makes 4.
            events.ConnectionStateChanged += First;
            Raise();
            Assert.Equal(3, firstCalls);

            events.ConnectionStateChanged -= First;
            Raise();
            Assert.Equal(4, firstCalls);
        }

        [Fact]
        public void NoHandlerGetsAnEventAfterDispose() {
            events.ConnectionStateChanged += First;
            events.ConnectionStateChanged += Second;
            ((IDisposable)events).Dispose();
            Raise();

            Assert.Equal(0, firstCalls + secondCalls);
        }
    }
}

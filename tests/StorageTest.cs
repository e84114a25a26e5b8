// Each test gets its own camera storage, named by OFFLOAD_CAMERAS, which the stand-in server reads.
// The variable is shared by the process, so the tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Rendario.Acquisition.Storage.Applications.Tests {
    using System;
    using System.IO;
    using Rendario.Acquisition.Storage.Applications.gen;

    public abstract class StorageTest : IDisposable {

        protected readonly string Storage = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        protected readonly OffloadApplication2 Application;

        protected StorageTest() {
            Directory.CreateDirectory(Storage);
            Environment.SetEnvironmentVariable("OFFLOAD_CAMERAS", Storage);
            Application = new OffloadApplication2();
        }

        /// <summary>Makes a camera folder with one acquisition file of each size, named acquisition0 and on.</summary>
        protected string Camera(string name, params int[] sizes) {
            string folder = Directory.CreateDirectory(Path.Combine(Storage, name)).FullName;
            for (int i = 0; i < sizes.Length; i++) {
                File.WriteAllBytes(Path.Combine(folder, "acquisition" + i), new byte[sizes[i]]);
            }
            return folder;
        }

        public void Dispose() {
            foreach (string folder in new[] { Storage, Storage + ".offloaded" }) {
                if (Directory.Exists(folder)) {
                    Directory.Delete(folder, true);
                }
            }
        }
    }
}

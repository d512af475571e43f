using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Power4Gear.Tests
{
    // Points the local application data folder, which Mono takes from XDG_DATA_HOME, and so
    // P4GSetting's file, at a fresh temporary folder for each test.
    public abstract class SettingsFileTest : IDisposable
    {
        private readonly string dataHome = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        protected readonly string SettingsFile;

        protected SettingsFileTest()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            string folder = Path.Combine(dataHome, "BRIVERIA", "P4G");
            Directory.CreateDirectory(folder);
            SettingsFile = Path.Combine(folder, "P4GUI.ini");
        }

        protected P4GSetting WithFile(string text)
        {
            File.WriteAllText(SettingsFile, text);
            return new P4GSetting();
        }

        public void Dispose()
        {
            Directory.Delete(dataHome, true);
        }
    }
}

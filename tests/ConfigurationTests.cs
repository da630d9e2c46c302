/*
 * Checks the configuration singleton that all these tests share: a parser folder that is set is
 * read back unchanged, a folder that does not exist and a key outside the enum each raise their
 * own exception, and setting the SDK binary folder makes the native library load from that folder.
 * ConfigurationUtility.Instance is a single object, so a test that changes its state restores that
 * state itself.
 */
using System;
using System.IO;
using Jalralia.SDK.Configuration;
using Xunit;

namespace Jalralia.SDK.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void ParserPathRoundTripsAsFullPath()
        {
            // A fresh folder is made on disk for each run, so the setter's existence check passes
            // and no run reuses another run's path.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "jalralia-parser-" + Guid.NewGuid().ToString("N"))).FullName;

            ConfigurationUtility.Instance.SetConfiguration(JalraliaConfigurationKey.ParserPath, folder);
            ConfigurationUtility.Instance.GetConfiguration(JalraliaConfigurationKey.ParserPath, out string value);

            Assert.Equal(folder, value);
        }

        [Fact]
        public void MissingFolderGivesFileNotFoundWithThePath()
        {
            string missing = Path.Combine(Path.GetTempPath(), "jalralia-missing-" + Guid.NewGuid().ToString("N"));

            // The folder is never created, so SetConfiguration must fail, and the exception
            // carries the rejected path in FileName.
            var error = Assert.Throws<FileNotFoundException>(() => ConfigurationUtility.Instance.SetConfiguration(JalraliaConfigurationKey.ParserPath, missing));
            Assert.Equal(missing, error.FileName);
            // Clears the error that the failed call recorded on the shared instance.
            ConfigurationUtility.Instance.ResetLastError();
        }

        [Fact]
        public void KeyOutsideTheEnumGivesArgumentException()
        {
            var error = Assert.Throws<ArgumentException>(() => ConfigurationUtility.Instance.GetConfiguration((JalraliaConfigurationKey)42, out string value));
            Assert.Equal("inItemName", error.ParamName);
        }

        [Fact]
        public void SdkBinaryPathMakesTheNextCallLoadFromThatFolder()
        {
            string here = Path.GetDirectoryName(typeof(ConfigurationUtility).Assembly.Location);
            string second = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "jalralia-sdk-" + Guid.NewGuid().ToString("N"))).FullName;
            // Only the library file is copied, so the new folder holds a second copy of the native
            // library at a different path.
            File.Copy(Path.Combine(here, "Jalralia.Configuration.C.dll"), Path.Combine(second, "Jalralia.Configuration.C.dll"));
            try
            {
                ConfigurationUtility.Instance.SetConfiguration(JalraliaConfigurationKey.SDKBinaryPath, second);
                ConfigurationUtility.Instance.GetConfiguration(JalraliaConfigurationKey.SDKBinaryPath, out string value);

                Assert.Equal(second, value);
                // On Linux, /proc/self/maps lists the files mapped into the process, so a line
                // ending in the copy's path shows that the library was loaded from the new folder.
                Assert.Contains(File.ReadAllLines("/proc/self/maps"), line => line.EndsWith(Path.Combine(second, "Jalralia.Configuration.C.dll")));
            }
            finally
            {
                // This runs even when an assertion fails, so the changed binary path does not
                // carry over to other tests through the shared instance.
                ConfigurationUtility.Instance.SetConfiguration(JalraliaConfigurationKey.SDKBinaryPath, string.Empty);
            }
        }
    }
}

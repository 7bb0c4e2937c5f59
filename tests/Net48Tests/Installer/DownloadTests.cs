using System;
using System.IO;
using System.Threading;
using Com.Hp.Evraria.Briberix.Ins.Presentation.Installation;
using Xunit;
using static Net48Tests.Installer.InstallerCollection;

namespace Net48Tests.Installer
{
    /// <summary>
    /// This shares the registry, the configuration and the temp folder with the other installer
    /// tests, so it runs serially.
    /// </summary>
    [Collection("Installer")]
    public class DownloadTests
    {
        private static DownloadManager Download(InstallConfigurationBase component)
        {
            var manager = new DownloadManager(component);
            manager.Download();
            // Download returns before it finishes. The loop polls for up to 100 × 100 ms = 10 s.
            for (int i = 0; i < 100 && !manager.downloadProcess; i++)
            {
                Thread.Sleep(100);
            }

            Assert.True(manager.downloadProcess);
            return manager;
        }

        [Fact]
        public void ComponentFileIsDownloadedToTheTempFolder()
        {
            var component = new InstallAppConfigurationVM { FilePath = Server + "/files/pcl3v4.exe", FeatureSize = 1 };

            Download(component);

            Assert.True(component.IsDownloadCompleted);
            Assert.False(component.IsDownloadInProgress);
            // A finished download reports 100 here, with FeatureSize 1.
            Assert.Equal(100, component.CurrentSizeDownloaded);
            Assert.Equal("driver package\n", File.ReadAllText(Path.GetTempPath() + "pcl3v4.exe"));
            File.Delete(Path.GetTempPath() + "pcl3v4.exe");
        }

        [Fact]
        public void MissingFileIsNotReportedDownloaded()
        {
            var component = new InstallAppConfigurationVM { FilePath = Server + "/files/missing.exe", FeatureSize = 1 };

            var manager = Download(component);

            Assert.False(component.IsDownloadCompleted);
            // A failed download leaves -1 on the manager, not on the component.
            Assert.Equal(-1, manager.CurrentSizeDownloaded);
        }
    }
}

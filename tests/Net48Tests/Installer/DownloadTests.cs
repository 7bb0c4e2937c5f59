/*
 * Checks that DownloadManager fetches a file from the test server into the temp folder and reports
 * the outcome on the component. Both tests go through Download, which waits until the manager's
 * downloadProcess flag is set, whether the download succeeded or failed.
 */
using System;
using System.IO;
using System.Threading;
using Com.Hp.Evraria.Briberix.Ins.Presentation.Installation;
using Xunit;
using static Net48Tests.Installer.InstallerCollection;

namespace Net48Tests.Installer
{
    [Collection("Installer")]
    public class DownloadTests
    {
        private static DownloadManager Download(DownloadManager manager)
        {
            manager.Download();
            // Polls every 100 ms, 100 times at most, so a download gets about 10 s before the
            // assert fails.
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

            Download(new DownloadManager(component));

            Assert.True(component.IsDownloadCompleted);
            Assert.False(component.IsDownloadInProgress);
            // A completed download reports 100 here, with FeatureSize set to 1.
            Assert.Equal(100, component.CurrentSizeDownloaded);
            Assert.Equal("driver package\n", File.ReadAllText(Path.GetTempPath() + "pcl3v4.exe"));
            // Deleted so the second download below cannot pass on the file left by the first.
            File.Delete(Path.GetTempPath() + "pcl3v4.exe");

            // A manager given only the address downloads the same file.
            Download(new DownloadManager(new Uri(Server + "/files/pcl3v4.exe")));
            Assert.Equal("driver package\n", File.ReadAllText(Path.GetTempPath() + "pcl3v4.exe"));
            File.Delete(Path.GetTempPath() + "pcl3v4.exe");
        }

        [Fact]
        public void MissingFileIsNotReportedDownloaded()
        {
            var component = new InstallAppConfigurationVM { FilePath = Server + "/files/missing.exe", FeatureSize = 1 };

            var manager = Download(new DownloadManager(component));

            Assert.True(component.IsFailed);
            Assert.False(component.IsDownloadCompleted);
            // A failed download leaves the manager's size at -1.
            Assert.Equal(-1, manager.CurrentSizeDownloaded);
        }
    }
}

/*
 * Checks InstallationManager and the component view models against registry keys and files that
 * each test prepares. The constructor calls Init, then records one supported queue that the
 * installer registered and one queue of another maker; tests add keys with Set and read the result
 * with Exists. The shared collection keeps the tests from running in parallel, since all of them
 * write the same registry keys.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Com.Hp.Evraria.Briberix.Ins.Model.AppSettings;
using Com.Hp.Evraria.Briberix.Ins.Model.Enumerators;
using Com.Hp.Evraria.Briberix.Ins.Presentation.Enumerators;
using Com.Hp.Evraria.Briberix.Ins.Presentation.Installation;
using Com.Hp.Evraria.Briberix.Ins.Presentation.Start;
using Xunit;
using static Net48Tests.Installer.InstallerCollection;

namespace Net48Tests.Installer
{
    [Collection("Installer")]
    public class InstallationTests
    {
        public InstallationTests()
        {
            Init();
            // A supported queue, registered by the installer, and a queue of another maker.
            Set(Printers + @"\Queue T650", "Printer Driver", "Model T650 PDF");
            Set(Printers + @"\Other", "Printer Driver", "Other Driver");
            Set(ProductKey + @"\Queues Installed\Queue T650", "Installed Queue Name", "Queue T650");
        }

        [Fact]
        public void InventoryFindsSupportedDriversAndCleansStaleQueues()
        {
            // A record for a queue that is no longer under Printers, which the cleaner below must
            // drop.
            Set(ProductKey + @"\Queues Installed\Removed Queue", "Installed Queue Name", "Removed Queue");
            // A model that the configuration lists for no OS comes before the one that matches.
            ConfigManager.ConfigData.SKUConfigurationList.Insert(0, new SKUConfigurationData { SkuName = "Model T250" });
            var manager = new InstallationManager();

            // Only the queue whose driver the configuration supports is found; "Other Driver" is
            // left out.
            Assert.Equal(new[] { "Model T650 PDF" }, manager.GetPrintersDriversInstalled());
            // GetInfoRequired takes the component part from the driver name, here "PDF" from
            // "Model T650 PDF".
            Assert.Equal("PDF", InstallationManager.GetInfoRequired("Model T650 PDF", HPDIIMaintenanceComponentsToInstall.Drivers));
            Assert.Equal("1.0.0", manager.GetVersionFromConfigFile(ElementType.Drivers, "Model T650 PDF"));
            Assert.Equal(new[] { "PU" }, manager.GetAppsIdsToInstall());

            // The cleaner keeps records whose queue still exists under Printers and removes the
            // rest.
            InstallationManager.RegistryCleaner("Queues Installed");
            Assert.True(Exists(ProductKey + @"\Queues Installed\Queue T650"));
            Assert.False(Exists(ProductKey + @"\Queues Installed\Removed Queue"));
        }

        [Fact]
        public void UninstallBatchRemovesDriverAndProfilesAndThenTheProductKey()
        {
            string profile = Path.GetTempFileName();
            // Each value of a model's profile key maps a profile name to the path of its installed
            // file.
            Set(ProductKey + @"\Icc Profiles Installed\Model T650", "Series X, Glossy A", profile);
            var components = new List<InstallConfigurationBase>
            {
                new InstallDriverConfigurationVM { Id = ComponentId.PDF },
                new InstallIccConfigurationVM { Id = ComponentId.IccProfiles, Model = "Model T650" },
            };
            var manager = new InstallationManager();
            int completed = 0;
            manager.ProcessIsCompletedStatusChanged += (s, e) => completed++;

            // The batch answers Successful only when every component uninstalls.
            Assert.Equal(HPDIIProcessError.Successful, manager.StartUninstallation(components));

            Assert.All(components, c => Assert.True(c.IsReady));
            // One completion event is raised for each of the two components.
            Assert.Equal(2, completed);
            Assert.False(File.Exists(profile));
            // With nothing left installed, the uninstall removes the product key along with its
            // parent key.
            Assert.False(Exists(@"SOFTWARE\HP"));
        }

        [Fact]
        public void DriverUninstallWithNoneOfTheProductsQueuesLeftKeepsOtherPrinters()
        {
            // The product's queue went away outside the installer; its record stays behind.
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(Printers + @"\Queue T650");

            // The driver's uninstall drops the stale record and leaves the other maker's queue
            // alone.
            new InstallDriverConfigurationVM { Id = ComponentId.PDF }.RunUninstall();

            Assert.True(Exists(Printers + @"\Other"));
            Assert.False(Exists(ProductKey + @"\Queues Installed\Queue T650"));
        }

        [Fact]
        public void StartShowsTheLowerVersionWindowOnlyWhenANewerInstallerIsRecorded()
        {
            // With no version recorded nothing counts as newer, a recorded 1.0.0 does not either,
            // and 1.2.0 does.
            Assert.False(InstallerEntry.IsNewerInstallerInstalled());
            Set(ProductKey, "Installer Version", "1.0.0");
            Assert.False(InstallerEntry.IsNewerInstallerInstalled());
            Set(ProductKey, "Installer Version", "1.2.0");
            Assert.True(InstallerEntry.IsNewerInstallerInstalled());
        }

        [Fact]
        public void CancelledDriverIsNotInstalled()
        {
            var driver = new InstallDriverConfigurationVM { Id = ComponentId.PDF, IsCancelled = true };
            var statuses = new List<HPDIICheckProcessStatus>();
            driver.InstallationProcessStatusChanged += (s, e) => statuses.Add(e.Status);

            // A cancelled driver returns Error, and Assert.Single checks that exactly one status,
            // ProcessCancelled, was raised.
            Assert.Equal(HPDIIProcessError.Error, driver.RunInstall());
            Assert.Equal(HPDIICheckProcessStatus.ProcessCancelled, Assert.Single(statuses));
        }

        [Fact]
        public void AppUninstallWithoutAnUninstallCommandFails()
        {
            // No uninstaller runs, so nothing is uninstalled.
            Assert.Equal(HPDIIProcessError.Fail, new InstallAppConfigurationVM { UninstallString = "" }.RunUninstall());

            // A later component's success does not hide the failure.
            var components = new List<InstallConfigurationBase>
            {
                new InstallAppConfigurationVM { UninstallString = "" },
                new InstallIccConfigurationVM { Id = ComponentId.IccProfiles, Model = "Model T650" },
            };
            // A batch with a failed component answers UninstallationFailed, not the single
            // component's Fail, even though the profiles after it succeed.
            Assert.Equal(HPDIIProcessError.UninstallationFailed, new InstallationManager().StartUninstallation(components));
        }

        [Fact]
        public void UpgradeSkipsAComponentWhoseDownloadFailed()
        {
            var app = new InstallAppConfigurationVM { FilePath = Server + "/files/missing.exe", FeatureSize = 1 };
            var statuses = new List<HPDIICheckProcessStatus>();
            app.InstallationProcessStatusChanged += (s, e) => statuses.Add(e.Status);

            // Run on another task so that an upgrade that keeps waiting for the download fails the
            // test after 60 s instead of blocking it.
            Task upgrade = Task.Run(() => new InstallationManager().StartUpgrade(new List<InstallConfigurationBase> { app }));

            Assert.True(upgrade.Wait(60000), "the upgrade still waits for the download");
            Assert.True(app.IsFailed);
            // No install status is raised for a component whose download failed, since it is
            // skipped before installing.
            Assert.Empty(statuses);
        }

        [Fact]
        public void IccProfilesOfThePrinterAreInstalledAndRecorded()
        {
            // A new folder under the temp path, so profiles from earlier runs cannot affect the
            // result.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            var icc = new InstallIccConfigurationVM { Id = ComponentId.IccProfiles, Ip = "127.0.0.1", Model = "Model T650", ProfilesFolder = folder };

            Assert.Equal(HPDIIProcessError.Successful, new InstallationManager().StartInstallation(new[] { icc }, HPDesignjetTypeOfInstallation.MaintenanceInstallation));

            Assert.True(icc.IsReady);
            using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ProductKey + @"\Icc Profiles Installed\Model T650"))
            {
                // Sorted because the registry's order of value names is not relied on.
                Assert.Equal(new[] { "Series (X), Matte", "Series X, Glossy A" }, key.GetValueNames().OrderBy(n => n));
                Assert.All(key.GetValueNames(), n => Assert.True(File.Exists((string)key.GetValue(n))));
            }

            Assert.Equal(HPDIIProcessError.Successful, icc.RunUninstall());
            // Removing the only model's profiles removes the whole Icc Profiles Installed key.
            Assert.False(Exists(ProductKey + @"\Icc Profiles Installed"));
            // Directory.Delete without recursion throws on a folder that is not empty, so this
            // also checks that the uninstall removed the profile files.
            Directory.Delete(folder);
        }
    }
}

/*
 * Installs, upgrades and uninstalls a printer's ICC profiles as one installer step. RunInstall,
 * RunUninstall and RunUpgrade go through Run, which reports ProcessInProgress, runs the install or
 * uninstall routine and then reports success, cancellation or failure. Install reads the profiles
 * through IccExtractor, writes them to ProfilesFolder and records each as a string value under the
 * model's subkey of IccProfilesKey in HKLM. Uninstall deletes the recorded files, then the model's
 * subkey, and then the parent key once no model is left. IccProfilesKey reads
 * ConfigManager.ConfigData, so the configuration must be loaded before any run.
 */
namespace Com.Hp.Evraria.Briberix.Ins.Presentation.Installation
{
    using System;
    using System.IO;
    using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Services;
    using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Utilities;
    using Com.Hp.Evraria.Briberix.Ins.Model.AppSettings;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.Enumerators;
    using IccExtractorLibrary;
    using IccExtractorLibrary.Model;
    using Microsoft.Win32;

    /// <summary>
    /// The printer's ICC profiles: extracted from the printer at Ip (else Address) into the
    /// system's color folder and recorded, profile name to file, under the product's
    /// "Icc Profiles Installed\&lt;Model&gt;" key.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlType(Namespace = "", TypeName = "Icc")]
    public class InstallIccConfigurationVM : InstallConfigurationBase
    {
        public InstallIccConfigurationVM()
        {
            this.IsIcc = true;
        }

        /// <summary>
        /// Folder the profiles are written to.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string ProfilesFolder { get; set; } = Environment.SystemDirectory + @"\spool\drivers\color";

        /// <summary>
        /// Rebuilt on every read from the configured product; for product P it is SOFTWARE\HP\HP
        /// Large Format Installer\Products\P\Icc Profiles Installed.
        /// </summary>
        private static string IccProfilesKey
        {
            get { return @"SOFTWARE\HP\HP Large Format Installer\Products\" + ConfigManager.ConfigData.Product + @"\Icc Profiles Installed"; }
        }

        public override HPDIIProcessError RunInstall()
        {
            // A step already cancelled or failed extracts nothing: it reports its final status
            // once and returns Error without going through Run, so no in-progress status is shown.
            if (this.IsCancelled || this.IsFailed)
            {
                this.ProcessStatus = this.IsCancelled ? HPDIICheckProcessStatus.ProcessCancelled : HPDIICheckProcessStatus.ProcessFailedCompleted;
                this.LaunchInstallationProcessEvent();
                return HPDIIProcessError.Error;
            }

            return this.Run(this.InstallProfiles);
        }

        public override HPDIIProcessError RunUninstall()
        {
            // Only cancellation stops the uninstall, so a step that failed earlier still gets its
            // cleanup.
            if (this.IsCancelled)
            {
                this.ProcessStatus = HPDIICheckProcessStatus.ProcessCancelled;
                this.LaunchInstallationProcessEvent();
                return HPDIIProcessError.UninstallCanceled;
            }

            return this.Run(this.UninstallProfiles);
        }

        public override HPDIIProcessError RunUpgrade()
        {
            // Runs the same install routine as RunInstall, without RunInstall's cancelled or
            // failed check.
            return this.Run(this.InstallProfiles);
        }

        private HPDIIProcessError Run(Func<HPDIIProcessError> process)
        {
            this.ProcessStatus = HPDIICheckProcessStatus.ProcessInProgress;
            this.LaunchInstallationProcessEvent();
            HPDIIProcessError result = process();
            // Any result but Success counts as a cancellation if IsCancelled is set at this point.
            // For example, an install cancelled halfway returns Error because fewer profiles were
            // written, and it is reported as ProcessCancelled.
            this.ProcessStatus = result == HPDIIProcessError.Success ? HPDIICheckProcessStatus.ProcessSuccessCompleted
                : this.IsCancelled ? HPDIICheckProcessStatus.ProcessCancelled : HPDIICheckProcessStatus.ProcessFailedCompleted;
            this.LaunchInstallationProcessEvent();
            return result;
        }

        private HPDIIProcessError InstallProfiles()
        {
            // The Ip is preferred; Address is used only when Ip is null or empty.
            string printer = string.IsNullOrEmpty(this.Ip) ? this.Address : this.Ip;
            var extractor = new IccExtractor(printer);
            // Having nothing to install is a failure: a missing paper list or medium array, or a
            // count of zero, is logged and returns Error.
            if (extractor.paperList?.Medium == null || extractor.numberOfIccProfiles == 0)
            {
                HPDIntegratedInstallerLogger.Logger.Error("InstallIccConfigurationVM:InstallProfiles() ---> No ICC profile read from " + printer + ".");
                return HPDIIProcessError.Error;
            }

            string modelKey = IccProfilesKey + @"\" + this.Model;
            int written = 0;
            foreach (var medium in extractor.paperList.Medium)
            {
                // IsCancelled is checked before each profile, so a cancel takes effect between
                // profiles; the remaining media are still iterated but extract nothing.
                for (int index = 0; index < medium.ProfilingTicket.Length && !this.IsCancelled; index++)
                {
                    Icc icc = extractor.ExtractIccProfile(medium, index, this.ProfilesFolder);
                    // A profile is counted only when the extractor gave a path, the file exists
                    // and the registry value (name IccName, data the path) was created. Because of
                    // the && order, no registry entry is written for a missing file.
                    if (icc.IccPath != null && File.Exists(icc.IccPath)
                        && HPDesignjetModifyRegistry.CreateRegisterEntry(icc.IccName, icc.IccPath, modelKey, HPDesignjetTypeOfRegistryBase.HKLM, RegistryValueKind.String))
                    {
                        written++;
                    }
                }
            }

            HPDIntegratedInstallerLogger.Logger.Info("InstallIccConfigurationVM:InstallProfiles() ---> " + written + " of " + extractor.numberOfIccProfiles + " ICC profiles installed.");
            // Success needs every reported profile to be counted; for example, 11 written of 12
            // returns Error.
            return written == extractor.numberOfIccProfiles ? HPDIIProcessError.Success : HPDIIProcessError.Error;
        }

        private HPDIIProcessError UninstallProfiles()
        {
            // When the model's key is missing, key is null and the empty array skips the loop.
            // Each value's data is a profile file to delete; values that are not strings are
            // skipped by the as cast.
            using (RegistryKey key = HPDesignjetModifyRegistry.GetKeyRegister(IccProfilesKey + @"\" + this.Model, HPDesignjetTypeOfRegistryBase.HKLM))
            {
                foreach (string name in key?.GetValueNames() ?? new string[0])
                {
                    string file = key.GetValue(name) as string;
                    if (!string.IsNullOrEmpty(file))
                    {
                        File.Delete(file);
                    }
                }
            }

            HPDesignjetModifyRegistry.DeleteKeyTreeRegister(this.Model, IccProfilesKey, HPDesignjetTypeOfRegistryBase.HKLM);
            // The shared "Icc Profiles Installed" key is removed from the product key
            // (IccProfilesKey up to its last backslash) only once no other model still has a
            // subkey under it.
            if (HPDesignjetModifyRegistry.CountRegistrySonKeys(IccProfilesKey, HPDesignjetTypeOfRegistryBase.HKLM) == 0)
            {
                HPDesignjetModifyRegistry.DeleteKeyTreeRegister("Icc Profiles Installed", IccProfilesKey.Substring(0, IccProfilesKey.LastIndexOf('\\')), HPDesignjetTypeOfRegistryBase.HKLM);
            }

            // Returns Success whenever it gets here, whether or not any profile was found.
            return HPDIIProcessError.Success;
        }
    }
}

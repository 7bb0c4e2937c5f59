/*
 * Holds one printer driver's install settings, serializable to XML as a "Driver" element, and
 * carries out its installation, uninstallation or upgrade. Each public Run method sets
 * ProcessStatus, raises LaunchInstallationProcessEvent so listeners see the change, pauses through
 * WaitForSpecifiedTime and hands the work to a private Start method, then publishes the final
 * status. Installation runs the package already placed in the temp folder, asking for elevation,
 * then uses an .inf from the folder named after the package to create a TCP/IP, file or USB queue.
 * Uninstallation and upgrade walk the spooler's printer keys in HKLM and act only on queues whose
 * driver maps to this configuration's Id.
 */
namespace Com.Hp.Evraria.Briberix.Ins.Presentation.Installation
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Threading;
    using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Application;
    using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Services;
    using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Utilities;
    using Com.Hp.Evraria.Briberix.Ins.Model;
    using Com.Hp.Evraria.Briberix.Ins.Model.Enumerators;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.Enumerators;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.ViewModels;

    /// <summary>
    ///     Model used to the driver install configuration
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlType(Namespace = "", TypeName = "Driver")]
    public class InstallDriverConfigurationVM : InstallConfigurationBase
    {
        /// <summary>
        ///     Installation start time for launched process
        /// </summary>
        private DateTime startTime;

        /// <summary>
        ///     Launched app background timer
        /// </summary>
        private DispatcherTimer backgroundUpdateTimer;

        /// <summary>
        ///     Process timeout
        /// </summary>
        private const int ProcessTimeout = 1200000;

        /// <summary>
        /// Number of 3-second polls, in the wait-for-exit mode of the extraction, spent looking for
        /// the package's process by name before giving up; with 10, the search lasts about 30
        /// seconds.
        /// </summary>
        private const int MaxRetriesDriverExtracting = 10;

        /// <summary>
        /// Amount passed to WaitForSpecifiedTime around the install and upgrade status changes,
        /// once before the work starts and once around the final status.
        /// </summary>
        private const int RetrayTimeDriverInstallingStatus = 4;

        /// <summary>
        /// Same role as the install pause, used only by uninstallation.
        /// </summary>
        private const int RetrayTimeDriverUninstallingStatus = 2;

        /// <summary>
        ///    Internal result value
        /// </summary>
        private CommandResultCode internalResult = CommandResultCode.InternalError;

        /// <summary>
        /// Initializes a new instance of the class <see cref="InstallDriverConfigurationVM" /> class.
        /// </summary>
        public InstallDriverConfigurationVM()
        {
            // Every instance built through this constructor is flagged as a driver entry in the
            // base class.
            this.IsDriver = true;
        }

        /// <summary>
        /// Executes the software installation process
        /// </summary>
        /// <returns>
        /// Software installation process result
        /// </returns>
        public override HPDIIProcessError RunInstall()
        {
            // By default, there is an error
            HPDIIProcessError result = HPDIIProcessError.Error;

            // A cancelled or already failed configuration does no work: only the status is set,
            // the event at the end still fires, and the result stays Error.
            if (this.IsCancelled)
            {
                this.ProcessStatus = HPDIICheckProcessStatus.ProcessCancelled;
            }
            else if (this.IsFailed)
            {
                this.ProcessStatus = HPDIICheckProcessStatus.ProcessFailedCompleted;
            }
            else
            {
                // Software installation process
                this.ProcessStatus = HPDIICheckProcessStatus.ProcessInProgress;

                // Raised right after ProcessInProgress is set so listeners see the in-progress
                // state before the pause and the long-running installation.
                this.LaunchInstallationProcessEvent();

                this.WaitForSpecifiedTime(RetrayTimeDriverInstallingStatus);
                // Runs the package and creates the queue synchronously; the returned code alone
                // chooses between the success and failure completed statuses below.
                result = this.StartDriversInstallation();

                // Checking result
                this.ProcessStatus = result == HPDIIProcessError.Success ? HPDIICheckProcessStatus.ProcessSuccessCompleted : HPDIICheckProcessStatus.ProcessFailedCompleted;
                // Pause after the final status is set and before the event below publishes it.
                this.WaitForSpecifiedTime(RetrayTimeDriverInstallingStatus);
            }

            // Reached by every branch that returns normally, so the cancelled, failed or completed
            // status is published once more before returning.
            this.LaunchInstallationProcessEvent();
            return result;
        }

        /// <summary>
        /// Executes the software uninstallation process
        /// </summary>
        /// <returns>
        /// Software uninstallation process result
        /// </returns>
        public override HPDIIProcessError RunUninstall()
        {
            // By default, there is an error
            HPDIIProcessError result = HPDIIProcessError.Error;

            // Software uninstallation process
            if (this.IsCancelled)
            {
                // Only cancellation stops uninstallation here; unlike RunInstall, IsFailed plays
                // no part.
                this.ProcessStatus = HPDIICheckProcessStatus.ProcessCancelled;
            }
            else
            {
                this.ProcessStatus = HPDIICheckProcessStatus.ProcessInProgress;

                this.LaunchInstallationProcessEvent();

                this.WaitForSpecifiedTime(RetrayTimeDriverUninstallingStatus);
                // Error comes back when no spooler queue matches this configuration's Id, which
                // yields ProcessFailedCompleted below.
                result = this.StartDriversUninstallation();

                // Checking result
                this.ProcessStatus = result == HPDIIProcessError.Success ? HPDIICheckProcessStatus.ProcessSuccessCompleted : HPDIICheckProcessStatus.ProcessFailedCompleted;

                this.WaitForSpecifiedTime(RetrayTimeDriverUninstallingStatus);
            }

            // Published on both branches, so a cancelled uninstall still notifies listeners.
            this.LaunchInstallationProcessEvent();

            return result;
        }

        /// <summary>
        /// Executes the software upgrade process
        /// </summary>
        /// <returns>
        /// Software upgrade process result
        /// </returns>
        public override HPDIIProcessError RunUpgrade()
        {
            // By default, there is an error
            HPDIIProcessError result = HPDIIProcessError.Error;

            // Software upgrade process
            this.ProcessStatus = HPDIICheckProcessStatus.ProcessInProgress;

            // Upgrade has no cancelled or failed check; it always starts the work.
            this.LaunchInstallationProcessEvent();

            this.WaitForSpecifiedTime(RetrayTimeDriverInstallingStatus);
            result = this.StartDriversUpgrade();

            // Checking result
            this.ProcessStatus = result == HPDIIProcessError.Success ? HPDIICheckProcessStatus.ProcessSuccessCompleted : HPDIICheckProcessStatus.ProcessFailedCompleted;

            // Unlike install and uninstall, the final status is raised before the closing pause,
            // so listeners see it while the method still waits.
            this.LaunchInstallationProcessEvent();

            this.WaitForSpecifiedTime(RetrayTimeDriverInstallingStatus);
            return result;
        }


        /// <summary>
        /// Unregisters an installed queue
        /// </summary>
        /// <param name="queueName">Queue name</param>
        private static void UnRegisterQueueUnInstalled(string queueName)
        {
            // HKLM path of the product's Queues Installed key, built from the configured product
            // name; each queue's record is the subkey named after the queue.
            string queuesInstalledKey = "SOFTWARE\\HP\\HP Large Format Installer\\Products\\" + Com.Hp.Evraria.Briberix.Ins.Model.AppSettings.ConfigManager.ConfigData.Product + "\\Queues Installed";

             // The whole subkey tree is deleted; a failure is only logged and the caller gets no
             // indication of it.
             if (HPDesignjetModifyRegistry.DeleteKeyTreeRegister(queueName, queuesInstalledKey, HPDesignjetTypeOfRegistryBase.HKLM))
             {
                 HPDIntegratedInstallerLogger.Logger.Info("InstallDriverConfigurationVM:UnRegisterQueueUnInstalled() ---> Key: " + queueName + " deleted in key Path: " + queuesInstalledKey + " --> Sucessfully");
             }
             else
             {
                 HPDIntegratedInstallerLogger.Logger.Error("InstallDriverConfigurationVM:UnRegisterQueueUnInstalled()  ---> ERROR Deleting Key " + queueName + " in key Path: " + queuesInstalledKey);
             }
        }

        /// <summary>
        /// Starts the installation of the printer drivers process
        /// </summary>
        /// <returns>
        /// Returns the status of the installation
        /// </returns>
        private HPDIIProcessError StartDriversInstallation()
        {
            // By default, there is an error
            HPDIIProcessError result = HPDIIProcessError.Error;

            HPDIntegratedInstallerLogger.Logger.Info("InstallDriverConfigurationVM:StartDriversInstallation() ---> Start install drivers process.");

            PrinterQueueManager printerQueueManager = new PrinterQueueManager();

            if (printerQueueManager != null)
            {
                // Without a FilePath there is no package to run or folder to search, so the
                // install fails at once with InstallationError.
                if (!string.IsNullOrEmpty(this.FilePath))
                {
                    // Base folder is the parent of the folder holding the entry assembly: an
                    // executable in C:\App\bin gives C:\App; the USB file path below is resolved
                    // against it.
                    string installerBaseFolder = Directory.GetParent(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)).FullName;
                    string pathInstallationFile = Path.Combine(installerBaseFolder, this.FilePath);

                    string pathUsbInstallationFile = string.Empty;

                    // Only the last '/'-separated segment of FilePath names the package in the
                    // temp folder: "drivers/x64/pkg.exe" gives "%TEMP%\pkg.exe", since GetTempPath
                    // ends with a separator.
                    string[] pathSplit = this.FilePath.Split('/');
                    string installerPath = Path.GetTempPath() + pathSplit[pathSplit.Length - 1];

                    // The USB file is optional; when UsbFilePath is empty, AddUsbPrinter receives
                    // an empty path.
                    if (!string.IsNullOrEmpty(this.UsbFilePath))
                    {
                        pathUsbInstallationFile = Path.Combine(installerBaseFolder, this.UsbFilePath);
                    }

                    string driverName = this.DriverName;
                    string driverType = this.DriverType.ToString();
                    string driverVersion = this.VersionNumber;
                    string printerIP = this.Address;
                    // A USB queue takes the configured queue name, while TCP/IP and file queues
                    // are named after the driver.
                    string tempQueueName = this.PortType == HPDIIPortType.Usb ? this.QueueName : this.DriverName;

                    // Extract the driver package
                    this.LaunchDriverExtractionProcess();

                    // The outcome of the extraction is not used here. The steps below depend only
                    // on the installer file being present and on the folder named after it:
                    // "C:\Temp\pkg.exe" gives "C:\Temp\pkg", and that folder is searched for the
                    // .inf file.
                    string pathToInstallationFile = Path.Combine(Path.GetDirectoryName(installerPath), Path.GetFileNameWithoutExtension(installerPath));

                    try
                    {
                        // Only the package in the temp folder is checked; if the extracted folder
                        // is missing, Directory.GetFiles throws and the catch below returns
                        // InstallationError.
                        if (File.Exists(installerPath))
                        {
                            // The first .inf returned is used, and GetFiles fixes no order among
                            // several; with none, driverFile[0] throws IndexOutOfRangeException,
                            // which also ends in the catch below.
                            string[] driverFile = Directory.GetFiles(pathToInstallationFile, "*.inf");
                            string tempResult = string.Empty;

                            // A port type outside these three cases leaves tempResult empty and so
                            // gives InstallationError.
                            switch (this.PortType)
                            {
                                case HPDIIPortType.Tcpip:
                                    tempResult = printerQueueManager.AddTcpIPPrinter(printerIP, tempQueueName, driverFile[0], driverName);
                                    break;
                                case HPDIIPortType.Ports:
                                    tempResult = printerQueueManager.AddFilePrinter(tempQueueName, driverFile[0], driverName);
                                    break;
                                case HPDIIPortType.Usb:
                                    tempResult = printerQueueManager.AddUsbPrinter(printerIP, tempQueueName, driverFile[0], pathUsbInstallationFile, driverName, driverVersion, driverType);
                                    break;
                            }

                            // Checking result
                            if (!string.IsNullOrEmpty(tempResult))
                            {
                                // A non-empty string from the queue manager counts as success, and
                                // QueueName is replaced by that returned name.
                                HPDIntegratedInstallerLogger.Logger.Info("InstallDriverConfigurationVM:StartDriversInstallation() ---> The queue " + tempQueueName + " already exists.");
                                result = HPDIIProcessError.Success;
                                this.QueueName = tempResult;
                            }
                            else
                            {
                                HPDIntegratedInstallerLogger.Logger.Error("InstallDriverConfigurationVM:StartDriversInstallation() ---> The queue doesn't exist.");
                                result = HPDIIProcessError.InstallationError;
                            }
                        }
                        else
                        {
                            HPDIntegratedInstallerLogger.Logger.Error("InstallDriverConfigurationVM:StartDriversInstallation() ---> The file to install the driver is not found.");
                            result = HPDIIProcessError.InstallationError;
                        }

                        // The package is deleted after either branch finishes normally; when an
                        // exception is thrown above, this step is skipped and the file stays in
                        // the temp folder.
                        if (File.Exists(installerPath))
                        {
                            File.Delete(installerPath);
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception from the file lookup or the queue manager becomes
                        // InstallationError, with only its message logged.
                        result = HPDIIProcessError.InstallationError;
                        HPDIntegratedInstallerLogger.Logger.Info("InstallDriverConfigurationVM:StartDriversInstallation() ---> Error installing drivers.");
                        HPDIntegratedInstallerLogger.Logger.Error(e.Message);
                    }
                }
                else
                {
                    result = HPDIIProcessError.InstallationError;
                    HPDIntegratedInstallerLogger.Logger.Error("InstallDriverConfigurationVM:StartDriversInstallation() ---> The path is null or empty.");
                }
            }

            return result;
        }

        /// <summary>
        /// Launches the app process
        /// </summary>
        /// <returns>Process Status</returns>
        private HPDIIProcessError LaunchDriverExtractionProcess()
        {
            HPDIntegratedInstallerLogger.Logger.Info("InstallAppConfigurationVM:LaunchAppProcess() ---> BEGIN");
            HPDIIProcessError result = HPDIIProcessError.Error;
            Process proccess = null;
            this.startTime = DateTime.Now;

            // launch background timer
            this.backgroundUpdateTimer = new DispatcherTimer(DispatcherPriority.Normal);
            this.backgroundUpdateTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000);
            this.backgroundUpdateTimer.Tag = this;
            this.backgroundUpdateTimer.Start();

            string[] fileSplit = this.FilePath.Split('/');
            string filename = fileSplit[fileSplit.Length - 1];
            // Process name for the by-name search is the last path segment minus its last four
            // characters, so "pkg.exe" gives "pkg". This runs before the try, so a name shorter
            // than four characters makes Substring throw out to the caller.
            string installer = filename.Substring(0, filename.Length - 4);

            string[] pathSplit = this.FilePath.Split('/');
            // Same temp-folder path that StartDriversInstallation builds, so both work on one
            // file.
            string installerPath = Path.GetTempPath() + pathSplit[pathSplit.Length - 1];

            try
            {
                // Without the package in the temp folder nothing is launched and Error is
                // returned.
                if (File.Exists(installerPath))
                {
                    HPDIntegratedInstallerLogger.Logger.Info("InstallAppConfigurationVM:LaunchAppProcess() ---> AppPath Exist");

                    // The using block disposes the Process object after waiting; disposing does
                    // not stop the child process.
                    using (proccess = new Process())
                    {
                        proccess.StartInfo.WorkingDirectory = Path.GetTempPath();
                        proccess.StartInfo.FileName = installerPath;
                        proccess.StartInfo.Arguments = this.InstallerArgs;

                        // Shell execution is required for a Verb to take effect and rules out
                        // redirecting output, which is why RedirectStandardOutput is false.
                        proccess.StartInfo.UseShellExecute = true;
                        proccess.StartInfo.CreateNoWindow = true;
                        proccess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        proccess.StartInfo.RedirectStandardOutput = false;

                        // The runas verb requests elevation, so the user may see a consent prompt
                        // before the package starts.
                        proccess.StartInfo.Verb = "runas";

                        proccess.Start();

                        HPDIntegratedInstallerLogger.Logger.Debug("InstallAppConfigurationVM:LaunchAppProcess() ---> Starting process " + installer);

                        // When WaitForExit is false, the launched process itself is awaited and
                        // its exit code is the result; when true, the code instead looks up a
                        // process by the package's name and waits on that one.
                        if (!this.WaitForExit)
                        {
                            // ProcessTimeout is 1,200,000 ms, 20 minutes; if the package is still
                            // running then, reading ExitCode throws InvalidOperationException,
                            // caught below as Error.
                            proccess.WaitForExit(ProcessTimeout);
                            // Any integer is cast to the enum; a code with no named value falls to
                            // the default case of the switch below.
                            this.internalResult = (CommandResultCode)proccess.ExitCode;
                        }
                        else
                        {
                            int retries = 0;
                            Process[] processes = null;

                            do
                            {
                                // The sleep comes before each lookup, so even a process that is
                                // already running is seen only after 3 seconds.
                                Thread.Sleep(3000);
                                // GetProcessesByName takes the name without its extension, which
                                // is why installer has the last four characters stripped.
                                processes = Process.GetProcessesByName(installer);
                                if (processes.Length == 0)
                                {
                                    HPDIntegratedInstallerLogger.Logger.Debug("InstallAppConfigurationVM:LaunchAppProcess() ---> Process " + installer + " not found. Retry " + retries);
                                    retries++;
                                }
                            }
                            while (processes.Length == 0 && retries < MaxRetriesDriverExtracting);

                            // When several processes share the name, only the first one returned
                            // is awaited.
                            if (processes.Length != 0)
                            {
                                Process runProccess = processes[0];
                                HPDIntegratedInstallerLogger.Logger.Debug("InstallAppConfigurationVM:LaunchAppProcess() ---> Process " + runProccess.ProcessName + " found in retry " + retries + " (ID = " + runProccess.Id + ")");

                                // Exited is raised only when EnableRaisingEvents is true, so it is
                                // set before the handler is attached.
                                runProccess.EnableRaisingEvents = true;
                                runProccess.Exited += new EventHandler(this.ProcessFinished);
                                // The Exited handler, not this method, copies the exit code into
                                // internalResult; until it runs, or if the process outlives
                                // ProcessTimeout, the switch below reads whatever value the field
                                // already held.
                                runProccess.WaitForExit(ProcessTimeout);
                            }
                            else
                            {
                                HPDIntegratedInstallerLogger.Logger.Debug("InstallAppConfigurationVM:LaunchAppProcess() ---> Process " + installer + " not found. Maximum number of retries reached.");
                                // A process never found counts as an internal error, which the
                                // switch below turns into Error.
                                this.internalResult = CommandResultCode.InternalError;
                            }
                        }
                    }

                    // Three codes count as success: plain success and the two that start or ask
                    // for a restart. Error, InternalError, InvalidParameters and FileNotFound give
                    // Error, and each log line also records the code.
                    switch (this.internalResult)
                    {
                        case CommandResultCode.Success:
                            result = HPDIIProcessError.Success;
                            HPDIntegratedInstallerLogger.Logger.Info("InstallAppConfigurationVM:LaunchAppProcess() ---> The process has finished correctly (" + 0 + ").");
                            break;

                        case CommandResultCode.RestartInitiated:
                            result = HPDIIProcessError.Success;
                            HPDIntegratedInstallerLogger.Logger.Info("InstallAppConfigurationVM:LaunchAppProcess() ---> The process has finished correctly, but the computer has initiated a reboot to complete the process (" + 1641 + ").");
                            break;

                        case CommandResultCode.RestartRequired:
                            result = HPDIIProcessError.Success;
                            HPDIntegratedInstallerLogger.Logger.Info("InstallAppConfigurationVM:LaunchAppProcess() ---> The process has finished correctly, but the computer requires to be restarted to complete the process (" + 3010 + ").");
                            break;

                        case CommandResultCode.Error:
                            result = HPDIIProcessError.Error;
                            HPDIntegratedInstallerLogger.Logger.Error("InstallAppConfigurationVM:LaunchAppProcess() ---> The process has not finished correctly or has been interrupted (" + 1 + ").");
                            break;

                        case CommandResultCode.InternalError:
                            result = HPDIIProcessError.Error;
                            HPDIntegratedInstallerLogger.Logger.Error("InstallAppConfigurationVM:LaunchAppProcess() ---> The process has not finished correctly (" + 0x100 + ").");
                            break;

                        case CommandResultCode.InvalidParameters:
                            result = HPDIIProcessError.Error;
                            HPDIntegratedInstallerLogger.Logger.Error("InstallAppConfigurationVM:LaunchAppProcess() ---> The parameters are not valid (" + 0x57 + ").");
                            break;

                        case CommandResultCode.FileNotFound:
                            result = HPDIIProcessError.Error;
                            HPDIntegratedInstallerLogger.Logger.Error("InstallAppConfigurationVM:LaunchAppProcess() ---> The file has not been found (" + 0x000023DB + ").");
                            break;

                        default:
                            // Unlisted codes are only logged; result keeps its initial Error.
                            HPDIntegratedInstallerLogger.Logger.Error("InstallAppConfigurationVM:LaunchAppProcess() ---> UNKNOWN RESULT -->" + this.internalResult.ToString());
                            break;
                    }
                }
                else
                {
                    result = HPDIIProcessError.Error;
                    HPDIntegratedInstallerLogger.Logger.Error("InstallAppConfigurationVM:LaunchAppProcess() ---> The file is not found.");
                }
            }
            catch (InvalidOperationException ope)
            {
                // InvalidOperationException is caught apart only to log a distinct message; both
                // catches return Error.
                result = HPDIIProcessError.Error;
                HPDIntegratedInstallerLogger.Logger.Error("InstallAppConfigurationVM:LaunchAppProcess() ---> Error in the software installation or upgrade process: invalid operation.");
                HPDIntegratedInstallerLogger.Logger.Error(ope.Message);
            }
            catch (Exception e)
            {
                result = HPDIIProcessError.Error;
                HPDIntegratedInstallerLogger.Logger.Error("InstallAppConfigurationVM:LaunchAppProcess() ---> Error in the software installation or upgrade process.");
                HPDIntegratedInstallerLogger.Logger.Error(e.Message);
            }

            HPDIntegratedInstallerLogger.Logger.Info("InstallAppConfigurationVM:LaunchAppProcess() ---> END");
            return result;
        }

        /// <summary>
        /// Launched Process Finished event handler
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ProcessFinished(object sender, EventArgs e)
        {
            // Stores the exit code in the field that LaunchDriverExtractionProcess reads after its
            // wait; a sender that is not a Process is ignored.
            Process proccess = sender as Process;

            if (proccess != null)
            {
                this.internalResult = (CommandResultCode)proccess.ExitCode;
            }
        }

        /// <summary>
        /// Starts the uninstallation of the printer drivers process
        /// </summary>
        /// <returns>
        /// Returns the status of the uninstallation
        /// </returns>
        private HPDIIProcessError StartDriversUninstallation()
        {
            // By default, there is an error
            HPDIIProcessError result = HPDIIProcessError.Error;

            HPDIntegratedInstallerLogger.Logger.Info("InstallDriverConfigurationVM:StartDriversUninstallation() ---> Start uninstall drivers process.");

            PrinterQueueManager printerQueueManager = new PrinterQueueManager();

            // Each subkey of this spooler key is a print queue name, and its Printer Driver value
            // names the driver the queue uses.
            string rootDriversKey = @"SYSTEM\CurrentControlSet\Control\Print\Printers";

            try
            {
                if (!string.IsNullOrEmpty(rootDriversKey))
                {
                    // If this returns null, GetSubKeyNames below throws NullReferenceException and
                    // the generic catch returns Error.
                    Microsoft.Win32.RegistryKey driversKey = HPDesignjetModifyRegistry.GetKeyRegister(rootDriversKey, HPDesignjetTypeOfRegistryBase.HKLM);

                    // GetSubKeyNames returns an array taken before the loop, so deleting queues
                    // inside it does not disturb the iteration.
                    foreach (string queueName in driversKey.GetSubKeyNames())
                    {
                        string subKeyPath = rootDriversKey + "\\" + queueName;

                        string nameQueuePrinter = queueName;

                        // Read through the 32-bit registry view; a queue without the value gets an
                        // empty driver name and is skipped by the test below.
                        string driverName = HPDesignjetModifyRegistry.ExistRegisterEntry("Printer Driver", subKeyPath, HPDesignjetTypeOfRegistryBase.HKLM) ? HPDesignjetModifyRegistry.ReadRegisterEntry("Printer Driver", subKeyPath, HPDesignjetTypeOfRegistryBase.HKLM, Microsoft.Win32.RegistryView.Registry32).ToString() : string.Empty;

                        // Gets, for this driver name and the Drivers component, the string
                        // compared with this configuration's Id below.
                        string SKU = InstallationManager.GetInfoRequired(driverName, HPDIIMaintenanceComponentsToInstall.Drivers);

                        // Only queues whose driver maps to this Id, compared ignoring case, are
                        // removed; other queues stay untouched. result ends up reflecting the last
                        // matching queue handled, so one failure can be overwritten by a later
                        // success, and it stays Error when none match.
                        if (!string.IsNullOrEmpty(nameQueuePrinter) && !string.IsNullOrEmpty(driverName) && !string.IsNullOrEmpty(SKU) && SKU.Equals(this.Id.ToString(), StringComparison.OrdinalIgnoreCase))
                        {
                            // Printer Delete Queues
                            HPDIntegratedInstallerLogger.Logger.Info("InstallDriverConfigurationVM:StartDriversUninstallation()  ---> Deleting Queue: " + nameQueuePrinter);
                            // The queue is deleted first so the driver it used can then be checked
                            // and deleted.
                            printerQueueManager.DeleteQueuePrinter(nameQueuePrinter);
                            // The 3-second pause gives the spooler time to drop the queue before
                            // the driver checks.
                            Thread.Sleep(3000);

                            // A driver already gone counts as success.
                            if (!printerQueueManager.ExistDriver(driverName))
                            {
                                HPDIntegratedInstallerLogger.Logger.Warn("InstallDriverConfigurationVM:StartDriversUninstallation()  ---> Driver: " + driverName + " does not exist. Maybe it was removed manually.");
                                result = HPDIIProcessError.Success;
                            }
                            else if (printerQueueManager.IsDriverInUse(driverName))
                            {
                                // A driver still in use by another queue is kept, and result is
                                // left as it was for this queue.
                                HPDIntegratedInstallerLogger.Logger.Info("InstallDriverConfigurationVM:StartDriversUninstallation()  ---> Driver: " + nameQueuePrinter + " IN USE");
                            }
                            else
                            {
                                // Printer Delete Drivers
                                HPDIntegratedInstallerLogger.Logger.Info("InstallDriverConfigurationVM:StartDriversUninstallation()  ---> Deleting driver: " + driverName);

                                // When the plain delete fails, DeletePrinterDriverStoppingSpooler
                                // makes a second attempt; Error is set only if both fail.
                                if (printerQueueManager.DeletePrinterDriver(driverName))
                                {
                                    result = HPDIIProcessError.Success;
                                    HPDIntegratedInstallerLogger.Logger.Info("InstallDriverConfigurationVM:StartDriversUninstallation()  ---> Driver: " + driverName + " Uninstalled");
                                }
                                else if (printerQueueManager.DeletePrinterDriverStoppingSpooler(driverName))
                                {
                                    result = HPDIIProcessError.Success;
                                    HPDIntegratedInstallerLogger.Logger.Info("InstallDriverConfigurationVM:StartDriversUninstallation()  ---> Driver: " + driverName + " Uninstalled in the second attempt");
                                }
                                else
                                {
                                    result = HPDIIProcessError.Error;
                                    HPDIntegratedInstallerLogger.Logger.Error("InstallDriverConfigurationVM:StartDriversUninstallation()  --->ERROR  Deleting driver: " + driverName);
                                }                        
                            }

                            // The queue's record is removed whatever happened to the driver,
                            // whether it was deleted, kept in use or failed to delete.
                            UnRegisterQueueUnInstalled(nameQueuePrinter);
                        }
                    }

                    // Checking the product's Queues Installed key: with none of its drivers left on the
                    // machine, the queue records still there are stale. The spooler's queues of other
                    // printers are not touched.
                    string queuesInstalledKey = "SOFTWARE\\HP\\HP Large Format Installer\\Products\\" + Com.Hp.Evraria.Briberix.Ins.Model.AppSettings.ConfigManager.ConfigData.Product + "\\Queues Installed";
                    Microsoft.Win32.RegistryKey queuesKey = HPDesignjetModifyRegistry.GetKeyRegister(queuesInstalledKey, HPDesignjetTypeOfRegistryBase.HKLM);
                    // The cleanup runs only when the key has subkeys and
                    // GetPrintersDriversInstalled reports an empty list; it never changes result.
                    if (queuesKey != null && queuesKey.SubKeyCount > 0 && this.CurrentInstallationManager.GetPrintersDriversInstalled().Count == 0)
                    {
                        // Every remaining record is deleted; a failed deletion is logged and the
                        // loop goes on.
                        foreach (string regKey in queuesKey.GetSubKeyNames())
                        {
                            HPDIntegratedInstallerLogger.Logger.Info("InstallDriverConfigurationVM:UnRegisterQueueUnInstalled() ---> Key: " + regKey + " will be deleted because it is not supported by this version of installer.");
                            if (HPDesignjetModifyRegistry.DeleteKeyTreeRegister(regKey, queuesInstalledKey, HPDesignjetTypeOfRegistryBase.HKLM))
                            {
                                HPDIntegratedInstallerLogger.Logger.Info("InstallDriverConfigurationVM:UnRegisterQueueUnInstalled() ---> Key: " + regKey + " deleted in key Path: " + queuesInstalledKey + " --> Sucessfully");
                            }
                            else
                            {
                                HPDIntegratedInstallerLogger.Logger.Error("InstallDriverConfigurationVM:UnRegisterQueueUnInstalled()  ---> ERROR Deleting Key " + regKey + " in key Path: " + queuesInstalledKey);
                            }
                        }
                    }

                    // The keys obtained above are closed once the queue loop and the cleanup pass
                    // are done.
                    driversKey.Close();
                    // The null-conditional covers the case where the Queues Installed key was not
                    // obtained.
                    queuesKey?.Close();

                    HPDIntegratedInstallerLogger.Logger.Info("InstallDriverConfigurationVM:StartDriversUninstallation()  ---> END");
                }
                else
                {
                    result = HPDIIProcessError.Error;
                    HPDIntegratedInstallerLogger.Logger.Error("InstallDriverConfigurationVM:StartDriversUninstallation() ---> The key path is null or empty.");
                }
            }
            catch (InvalidOperationException ope)
            {
                // An exception ends the pass at once: queues after the failing one are not handled
                // and result becomes Error.
                result = HPDIIProcessError.Error;
                HPDIntegratedInstallerLogger.Logger.Error("InstallDriverConfigurationVM:StartDriversUninstallation() ---> Error in the software uninstallation process.");
                HPDIntegratedInstallerLogger.Logger.Error(ope.Message);
            }
            catch (Exception e)
            {
                result = HPDIIProcessError.Error;
                HPDIntegratedInstallerLogger.Logger.Error("InstallDriverConfigurationVM:StartDriversUninstallation() ---> Error in the software uninstallation process.");
                HPDIntegratedInstallerLogger.Logger.Error(e.Message);
            }

            return result;
        }

        /// <summary>
        /// Starts the upgrade of the printer drivers process
        /// </summary>
        /// <returns>
        /// Returns the status of the upgrade
        /// </returns>
        private HPDIIProcessError StartDriversUpgrade()
        {
            // By default, there is an error
            HPDIIProcessError result = HPDIIProcessError.Error;

            HPDIntegratedInstallerLogger.Logger.Info("InstallDriverConfigurationVM:StartDriversUpgrade() ---> Start uninstall drivers process.");

            PrinterQueueManager printerQueueManager = new PrinterQueueManager();

            string rootDriversKey = @"SYSTEM\CurrentControlSet\Control\Print\Printers";

            try
            {
                if (!string.IsNullOrEmpty(rootDriversKey))
                {
                    Microsoft.Win32.RegistryKey driversKey = HPDesignjetModifyRegistry.GetKeyRegister(rootDriversKey, HPDesignjetTypeOfRegistryBase.HKLM);

                    // Driver names already upgraded, so a driver shared by several queues is
                    // updated once; a name is added only on success, so a failed driver is tried
                    // again for the next queue that uses it.
                    List<string> driversUpgradedQueueSeries = new List<string>();

                    // A null FilePath makes the Split at the top of the loop throw before the
                    // IsNullOrEmpty test in the condition, and the generic catch returns Error.
                    foreach (string queueName in driversKey.GetSubKeyNames())
                    {
                        // The driver package is the file downloaded from FilePath into the
                        // user's temp folder, the same way installation finds it.
                        string pathWhereTheFileIsLocated = Path.GetTempPath() + this.FilePath.Split('/')[this.FilePath.Split('/').Length - 1];

                        string subKeyPath = rootDriversKey + "\\" + queueName;

                        // Same lookup as uninstallation, through the 32-bit view; empty when the
                        // queue has no Printer Driver value.
                        string driverName = HPDesignjetModifyRegistry.ExistRegisterEntry("Printer Driver", subKeyPath, HPDesignjetTypeOfRegistryBase.HKLM) ? HPDesignjetModifyRegistry.ReadRegisterEntry("Printer Driver", subKeyPath, HPDesignjetTypeOfRegistryBase.HKLM, Microsoft.Win32.RegistryView.Registry32).ToString() : string.Empty;

                        string SKU = InstallationManager.GetInfoRequired(driverName, HPDIIMaintenanceComponentsToInstall.Drivers);

                        // Queues whose driver is not tied to this Id, or was already upgraded, are
                        // skipped and leave result as it is; with no match at all the method
                        // returns Error.
                        if (!string.IsNullOrEmpty(this.FilePath) && !string.IsNullOrEmpty(driverName) && !string.IsNullOrEmpty(SKU) && !string.IsNullOrEmpty(pathWhereTheFileIsLocated) && SKU.Equals(this.Id.ToString(), StringComparison.OrdinalIgnoreCase) && !driversUpgradedQueueSeries.Contains(driverName))
                        {
                            // Driver ubication exists
                            if (File.Exists(pathWhereTheFileIsLocated))
                            {
                                // Drivers Upgrade
                                HPDIntegratedInstallerLogger.Logger.Info("InstallDriverConfigurationVM:StartDriversUpgrade()  ---> Upgrading driver: " + driverName);

                                // UpdateDriver receives the downloaded package path itself, not an
                                // extracted .inf file.
                                if (printerQueueManager.UpdateDriver(driverName, pathWhereTheFileIsLocated))
                                {
                                    driversUpgradedQueueSeries.Add(driverName);
                                    result = HPDIIProcessError.Success;
                                    HPDIntegratedInstallerLogger.Logger.Info("InstallDriverConfigurationVM:StartDriversUpgrade()  ---> Driver: " + driverName + " Upgraded");
                                }
                                else
                                {
                                    // result tracks the last driver attempted, so a later success
                                    // overwrites this failure and a later failure overwrites
                                    // earlier successes.
                                    result = HPDIIProcessError.Error;
                                    HPDIntegratedInstallerLogger.Logger.Error("InstallDriverConfigurationVM:StartDriversUpgrade()  --->ERROR  Upgrading driver: " + driverName);
                                }
                            }
                            else
                            {
                                // The package file is checked for each matching queue, so a
                                // missing file fails all of them.
                                result = HPDIIProcessError.Error;
                                HPDIntegratedInstallerLogger.Logger.Error("InstallDriverConfigurationVM:StartDriversUpgrade() ---> The Driver file is not found.");
                            }
                        }
                    }

                    driversUpgradedQueueSeries.Clear();

                    driversKey.Close();

                    HPDIntegratedInstallerLogger.Logger.Info("InstallDriverConfigurationVM:StartDriversUpgrade()  ---> END");
                }
                else
                {
                    result = HPDIIProcessError.Error;
                    HPDIntegratedInstallerLogger.Logger.Error("InstallDriverConfigurationVM:StartDriversUpgrade() ---> The key path is null or empty.");
                }
            }
            catch (InvalidOperationException ope)
            {
                // As in uninstallation, an exception stops the loop and gives Error, even when
                // earlier drivers were already upgraded.
                result = HPDIIProcessError.Error;
                HPDIntegratedInstallerLogger.Logger.Error("InstallDriverConfigurationVM:StartDriversUpgrade() ---> Error in the software upgrade process.");
                HPDIntegratedInstallerLogger.Logger.Error(ope.Message);
            }
            catch (Exception e)
            {
                result = HPDIIProcessError.Error;
                HPDIntegratedInstallerLogger.Logger.Error("InstallDriverConfigurationVM:StartDriversUpgrade() ---> Error in the software upgrade process.");
                HPDIntegratedInstallerLogger.Logger.Error(e.Message);
            }

            return result;
        }
    }
}

namespace Com.Hp.Evraria.Briberix.Ins.Presentation.Installation
{
    using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Services;
    using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Util;
    using Com.Hp.Evraria.Briberix.Ins.Model.Enumerators;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.Enumerators;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.Model;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;
    using System.Xml.Serialization;

    /// <summary>
    /// Configuration for an app.
    /// </summary>
    [XmlType(Namespace = "", TypeName = "App")]
    [Serializable]
    public class InstallAppConfigurationVM : InstallConfigurationBase
    {
        /// <summary>
        /// The info string currently being displayed in the UI
        /// </summary>
        private string currentDownloadProgress = string.Empty;

        /// <summary>
        /// The result of the execution using Exit Codes
        /// </summary>
        private CommandResultCode internalResult = CommandResultCode.InternalError;

        /// <summary>
        /// Gets or sets the folder to store the downloaded files into 
        /// </summary>
        /// <value>
        /// Downloaded path folder
        /// </value>
        public string DownloadFolderPath { get; set; } = System.IO.Path.GetTempPath();

        /// <summary>
        /// Gets the path of the file downloaded 
        /// </summary>
        /// <value>
        /// Path where the file has been downloaded
        /// </value>
        [XmlIgnore]
        public string FileDownloadedPath { get; private set; } = string.Empty;

        /// <summary>
        /// Gets the string representing the current status
        /// </summary>
        /// <value>
        /// Current status
        /// </value>
        [XmlIgnore]
        public string CurrentStatus { get; private set; } = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="InstallAppConfigurationVM" /> class.
        /// </summary>
        public InstallAppConfigurationVM()
        {
            this.IsApp = true;
        }

        /// <summary>
        /// Gets the extension of the remote file
        /// </summary>
        /// <value>
        /// File extension
        /// </value>
        private string FileExtension
        {
            get
            {
                // This is the text after the last '.' of the whole URI, without the dot. For
                // example, ".../setup.msi" gives "msi". With no dot the whole URI is returned, and
                // url must not be null.
                return this.url.AbsoluteUri.Split('.')[this.url.AbsoluteUri.Split('.').Length - 1];
            }
        }

        /// <summary>
        /// The size is in MB, matching the progress messages and the timer's comparisons.
        /// </summary>
        public double FileSize { get; set; }

        public string CurrentDownloadProgress 
        {
            get
            {
                return this.currentDownloadProgress;
            }

            set
            {
                this.currentDownloadProgress = value;
                this.OnPropertyChanged("CurrentDownloadProgress");
            }
        }

        /// <summary>
        /// Is download in progress?
        /// </summary>
        /// <value>
        /// True if it is downloading; otherwise false.
        /// </value>
        public bool IsInProgress
        {
            get
            {
                // This is true only while both a request and a response are held;
                // ResetConfiguration clears both.
                return this.webRequest != null && this.webResponse != null;
            }
        }

        /// <summary>
        /// Gets or sets the current percentage of the file downloaded
        /// </summary>
        /// <value>
        /// Percentage downloaded
        /// </value>
        public int CurrentPercentageDownload
        {
            get
            {
                return this.currentPercentageDownload;
            }

            set
            {
                this.currentPercentageDownload = value;
                // The change is raised once on the calling thread and again through
                // Dispatcher.Invoke, which blocks until the UI thread has run it.
                this.OnPropertyChanged("CurrentPercentageDownload");
                // Start the VM update in the UI thread
                Application.Current.Dispatcher?.Invoke(() =>
                {
                    this.OnPropertyChanged("CurrentPercentageDownload");
                });
                // Bindings to IsDownloadConfiguring are refreshed on every percentage change.
                this.OnPropertyChanged("IsDownloadConfiguring");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the driver is currently being downloaded
        /// </summary>
        /// <value>
        /// True if the driver is being downloaded. False otherwise.
        /// </value>
        public bool IsDownloading
        {
            get
            {
                return this.isDownloading;
            }

            set
            {
                this.isDownloading = value;
                this.OnPropertyChanged("IsDownloading");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the driver is downloaded.
        /// </summary>
        /// <value>
        /// True if the driver is downloaded. Otherwise, false.
        /// </value>
        public bool IsDownloaded
        {
            get
            {
                return this.isDownloaded;
            }

            set
            {
                this.isDownloaded = value;
                this.OnPropertyChanged("IsDownloaded");
            }
        }

        /// <summary>
        /// Process to install apps
        /// </summary>
        /// <returns>The result information</returns>
        public override HPDIIProcessError RunInstall()
        {
            HPDIIProcessError resultApp = HPDIIProcessError.Fail;

            // A cancelled or failed component skips the launch and returns Fail. The closing event
            // still fires so listeners see its final status.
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
                this.ProcessStatus = HPDIICheckProcessStatus.ProcessInProgress;
                this.LaunchInstallationProcessEvent();
                this.WaitForSpecifiedTime(RetryTimeAppInstallingStatus);
                resultApp = this.StartAppInstallation();
                // Any result other than Success ends as ProcessFailedCompleted.
                this.ProcessStatus = resultApp == HPDIIProcessError.Success ? HPDIICheckProcessStatus.ProcessCompleted : HPDIICheckProcessStatus.ProcessFailedCompleted;
                this.WaitForSpecifiedTime(RetryTimeAppInstallingStatus);
            }

            this.LaunchInstallationProcessEvent();

            return resultApp;
        }

        /// <summary>
        /// Process to install apps
        /// </summary>
        /// <returns>The result information</returns>
        public override HPDIIProcessError RunUninstall()
        {
            HPDIIProcessError resultApp = HPDIIProcessError.Fail;

            // Unlike RunInstall, a component already marked as failed is still uninstalled.
            if (this.IsCancelled)
            {
                this.ProcessStatus = HPDIICheckProcessStatus.ProcessCancelled;
            }
            else
            {
                this.ProcessStatus = HPDIICheckProcessStatus.ProcessInProgress;
                this.LaunchInstallationProcessEvent();
                this.WaitForSpecifiedTime(2);
                resultApp = this.StartAppUninstallation();
                this.ProcessStatus = resultApp == HPDIIProcessError.Success ? HPDIICheckProcessStatus.ProcessCompleted : HPDIICheckProcessStatus.ProcessFailedCompleted;
                this.WaitForSpecifiedTime(2);
            }

            this.LaunchInstallationProcessEvent();

            return resultApp;
        }

        /// <summary>
        /// Process to install apps in upgrade process
        /// </summary>
        /// <returns>The result information</returns>
        public override HPDIIProcessError RunUpgrade()
        {
            HPDIIProcessError resultApp = HPDIIProcessError.Fail;

            // There is no cancelled or failed check here, so an upgrade always launches the
            // installer.
            this.ProcessStatus = HPDIICheckProcessStatus.ProcessInProgress;
            this.LaunchInstallationProcessEvent();
            this.WaitForSpecifiedTime(RetryTimeAppInstallingStatus);
            resultApp = this.StartAppUpgrade();
            this.ProcessStatus = resultApp == HPDIIProcessError.Success ? HPDIICheckProcessStatus.ProcessCompleted : HPDIICheckProcessStatus.ProcessFailedCompleted;
            this.LaunchInstallationProcessEvent();
            this.WaitForSpecifiedTime(RetryTimeAppInstallingStatus);

            return resultApp;
        }

        /// <summary>
        /// Start the process of App installation. Launch the exe file associated.
        /// </summary>
        /// <returns>HPDIIProcessError as a response: fail or success</returns>
        private HPDIIProcessError StartAppInstallation()
        {
            HPDIIProcessError resultApp = HPDIIProcessError.Fail;

            HPDIntegratedInstallerLogger.Logger.Info("InstallAppConfigurationVM:StartAppInstallation() ---> Start install App process.");

            if (!string.IsNullOrEmpty(this.FilePath))
            {
                HPDIntegratedInstallerLogger.Logger.Info("InstallAppConfigurationVM:StartAppInstallation() ---> Running.-->" + this.FilePath);
                resultApp = this.LaunchAppProcess();
            }
            else
            {
                resultApp = HPDIIProcessError.Fail;
                HPDIntegratedInstallerLogger.Logger.Error("InstallAppConfigurationVM:StartAppInstallation() ---> The path is null or empty.");
            }

            HPDIntegratedInstallerLogger.Logger.Info("InstallAppConfigurationVM:StartAppInstallation() ---> End install App process.");
            return resultApp;
        }

        /// <summary>
        /// Start the process of App uninstallation. Launch the process stored in the Registry key.
        /// </summary>
        /// <returns>HPDIIProcessError as a response: fail or success</returns>
        private HPDIIProcessError StartAppUninstallation()
        {
            string uninstallCommand = this.UninstallString;
            HPDIIProcessError resultApp = HPDIIProcessError.Fail;

            HPDIntegratedInstallerLogger.Logger.Info("InstallAppConfigurationVM:StartAppUninstallation() ---> Start uninstall App process.");
            CommandResultCode uninstallResult = CommandResultCode.InternalError;

            try
            {
                if (!string.IsNullOrEmpty(this.UninstallString))
                {
                    // An MsiExec command keeps only its first two space-separated tokens, with
                    // quiet and no-restart switches inserted. For example, "MsiExec.exe /X{id}"
                    // becomes "MsiExec.exe /qn /norestart /X{id}".
                    if (this.UninstallString.StartsWith("MsiExec.exe", StringComparison.OrdinalIgnoreCase))
                    {
                        string[] fullString = this.UninstallString.Split(' ');
                        uninstallCommand = fullString[0] + " /qn /norestart " + fullString[1];
                    }
                    else
                    {
                        string[] fullStringExe = Regex.Split(this.UninstallString, ".exe");
                        if (fullStringExe.Length == 2)
                        {
                            uninstallCommand = fullStringExe[0].StartsWith("\"", StringComparison.OrdinalIgnoreCase) ? fullStringExe[0] + ".exe" + fullStringExe[1] : "\"" + fullStringExe[0] + ".exe\"" + fullStringExe[1];
                        }
                    }
                }

                string uninstallFileName;
                string uninstallArguments;
                // Environment variables are expanded before splitting. A null command becomes
                // empty, which leaves no file name, so nothing is launched and uninstallResult
                // stays InternalError.
                SplitCommandLine(Environment.ExpandEnvironmentVariables(uninstallCommand ?? string.Empty), out uninstallFileName, out uninstallArguments);

                HPDIntegratedInstallerLogger.Logger.Info("InstallAppConfigurationVM:StartAppUninstallation() ---> Running --> " + uninstallFileName + " " + uninstallArguments);
                if (!string.IsNullOrEmpty(uninstallFileName))
                {
                    using (Process proc = new Process())
                    {
                        proc.StartInfo.FileName = uninstallFileName;
                        proc.StartInfo.Arguments = uninstallArguments;
                        proc.StartInfo.UseShellExecute = true;
                        proc.StartInfo.CreateNoWindow = true;
                        proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        proc.StartInfo.RedirectStandardOutput = false;
                        proc.StartInfo.Verb = "runas";
                        proc.Start();

                        // This call needs a max timeout of 20 minutes to avoid deadlocks
                        proc.WaitForExit(ProcessTimeout);
                        // If the timeout is reached first, ExitCode throws
                        // InvalidOperationException, and the catch below reports Fail.
                        uninstallResult = (CommandResultCode)proc.ExitCode;
                    }
                }

                Thread.Sleep(3000);
                // A reboot that has started or is required still counts as a successful uninstall.
                resultApp = uninstallResult == CommandResultCode.Success || uninstallResult == CommandResultCode.RestartInitiated || uninstallResult == CommandResultCode.RestartRequired ? HPDIIProcessError.Success : HPDIIProcessError.Fail;

                HPDIntegratedInstallerLogger.Logger.Info("InstallAppConfigurationVM:StartAppUninstallation() ---> End uninstall App process.");
            }
            catch (InvalidOperationException ex)
            {
                resultApp = HPDIIProcessError.Fail;
                HPDIntegratedInstallerLogger.Logger.Error("InstallAppConfigurationVM:StartAppUninstallation() ---> Error in the software Uninstallation process.");
                HPDIntegratedInstallerLogger.Logger.Error(ex.Message);
            }
            catch (Exception e)
            {
                resultApp = HPDIIProcessError.Fail;
                HPDIntegratedInstallerLogger.Logger.Error("InstallAppConfigurationVM:StartAppUninstallation() ---> Error in the software Uninstallation process.");
                HPDIntegratedInstallerLogger.Logger.Error(e.Message);
            }

            return resultApp;
        }

        /// <summary>
        /// Splits a command line into the executable and its arguments.
        /// </summary>
        /// <param name="commandLine">The command line</param>
        /// <param name="fileName">The executable</param>
        /// <param name="arguments">The arguments</param>
        private static void SplitCommandLine(string commandLine, out string fileName, out string arguments)
        {
            // commandLine must not be null; the caller passes an empty string instead, which
            // yields an empty fileName and empty arguments.
            string trimmed = commandLine.Trim();
            int end;
            if (trimmed.StartsWith("\"", StringComparison.Ordinal))
            {
                end = trimmed.IndexOf('"', 1);
                fileName = end > 0 ? trimmed.Substring(1, end - 1) : trimmed.Trim('"');
                arguments = end > 0 ? trimmed.Substring(end + 1).Trim() : string.Empty;
                return;
            }

            end = trimmed.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
            // An unquoted command is cut after its first ".exe", matched case-insensitively. For
            // example, "MsiExec.exe /qn /X{id}" gives "MsiExec.exe" and "/qn /X{id}". With no
            // ".exe" it is cut at the first space, and with neither the whole text is the file
            // name.
            end = end >= 0 ? end + 4 : trimmed.IndexOf(' ');
            fileName = end >= 0 ? trimmed.Substring(0, end) : trimmed;
            arguments = end >= 0 ? trimmed.Substring(end).Trim() : string.Empty;
        }

        /// <summary>
        /// Start the process of App Upgrade. Launch the exe file associated.
        /// </summary>
        /// <returns>HPDIIProcessError as a response: fail or success</returns>
        private HPDIIProcessError StartAppUpgrade()
        {
            HPDIIProcessError resultApp = HPDIIProcessError.Fail;

            HPDIntegratedInstallerLogger.Logger.Info("InstallAppConfigurationVM:StartAppUpgrade() ---> Start upgrade apps process.");

            if (!string.IsNullOrEmpty(this.FilePath))
            {
                resultApp = this.LaunchAppProcess();
            }
            else
            {
                resultApp = HPDIIProcessError.Fail;
                HPDIntegratedInstallerLogger.Logger.Error("InstallAppConfigurationVM:StartAppUpgrade() ---> The path is null or empty.");
            }

            return resultApp;
        }

        /// <summary>
        /// Launch the execution process
        /// </summary>
        /// <returns>Error information</returns>
        private HPDIIProcessError LaunchAppProcess()
        {
            HPDIntegratedInstallerLogger.Logger.Info("InstallAppConfigurationVM:LaunchAppProcess() ---> BEGIN");

            HPDIIProcessError resultApp = HPDIIProcessError.Fail;

            Process proc = null;

            this.startTime = DateTime.Now;

            // The timer ticks every 1000 ms on the dispatcher of the thread that creates it.
            // OnBackgroundTimedEvent stops it on its first tick when there is no download manager.
            this.backgroundUpdateTimer = new DispatcherTimer(DispatcherPriority.Normal);
            this.backgroundUpdateTimer.Tick += new EventHandler(this.OnBackgroundTimedEvent);
            this.backgroundUpdateTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000);
            this.backgroundUpdateTimer.Tag = this;
            this.backgroundUpdateTimer.Start();

            string stringFileName = System.IO.Path.Combine(Directory.GetParent(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)).FullName, this.FilePath);
            // FilePath is split on '/', and only its last segment is used. For example,
            // "apps/setup.exe" makes the installer expected at GetTempPath() + "setup.exe". A
            // FilePath without '/' is used whole.
            string[] splitFilePath = FilePath.Split('/');
            string filePath = splitFilePath[splitFilePath.Length - 1];
            // The last path segment must be at least four characters long, because its last four
            // are dropped. For example, "setup.exe" gives "setup". This runs outside the try, so a
            // shorter name throws ArgumentOutOfRangeException to the caller.
            string processName = filePath.Substring(0, filePath.Length - 4);
            string[] splitPath = FilePath.Split('/');
            stringFileName = System.IO.Path.GetTempPath() + splitPath[splitPath.Length - 1];

            try
            {
                //// The fileName must exist before the operation, and the stringFileName is the instalelr path.
                if (File.Exists(stringFileName))
                {
                    // Delete any process that is created for the app
                    if (Process.GetProcessesByName(processName).FirstOrDefault() != null)
                    {
                        // Every running instance with the installer's name is killed before the
                        // new one starts, so the name lookup in the WaitForExit branch is not
                        // matched against an instance that was already running.
                        foreach (Process runningProcess in Process.GetProcessesByName(processName))
                        {
                            runningProcess.Kill();
                        }
                    }

                    HPDIntegratedInstallerLogger.Logger.Info("InstallAppConfigurationVM:LaunchAppProcess() ---> AppPath Exist");

                    using (proc = new Process())
                    {
                        proc.StartInfo.FileName = stringFileName;
                        proc.StartInfo.Arguments = InstallerArgs;
                        // The runas verb, which requests elevation, is honoured only with
                        // UseShellExecute set to true. With UseShellExecute true, standard output
                        // cannot be redirected.
                        proc.StartInfo.UseShellExecute = true;
                        proc.StartInfo.CreateNoWindow = true;
                        proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        proc.StartInfo.RedirectStandardOutput = false;
                        proc.StartInfo.Verb = "runas";
                        proc.Start();

                        HPDIntegratedInstallerLogger.Logger.Debug("InstallAppConfigurationVM:LaunchAppProcess() ---> Starting process " + processName);
                        if(!this.WaitForExit) 
                        {
                            // If the twenty-minute wait runs out, the process is still running and
                            // reading ExitCode throws InvalidOperationException. The catch below
                            // turns that into Fail.
                            proc.WaitForExit(ProcessTimeout);
                            this.internalResult = (CommandResultCode)proc.ExitCode;
                        }
                        else
                        {
                            // Lookup for the processName every 3 seconds for a total max of MaxRetriesAppInstalling times.
                            int retries = 0;
                            Process[] processes = null;
                            do
                            {
                                Thread.Sleep(3000);
                                processes = Process.GetProcessesByName(processName);
                                if (processes.Length == 0)
                                {
                                    HPDIntegratedInstallerLogger.Logger.Debug("InstallAppConfigurationVM:LaunchAppProcess() ---> Process " + processName + " not found. Retry " + retries);
                                    retries++;
                                }
                            }
                            while (processes.Length == 0 && retries < MaxRetriesAppInstalling);
                            // In this branch the exit code reaches internalResult only through
                            // ProcessFinished. When the name never appears, internalResult becomes
                            // InternalError, so the result is Fail.
                            if (processes.Length != 0)
                            {
                                Process foundProcess = processes[0];
                                HPDIntegratedInstallerLogger.Logger.Debug("InstallAppConfigurationVM:LaunchAppProcess() ---> Process " + foundProcess.ProcessName + " found in retry " + retries + " (ID = " + foundProcess.Id + ")");
                                // Exited is raised only when EnableRaisingEvents is true, so it is
                                // set before ProcessFinished is subscribed.
                                foundProcess.EnableRaisingEvents = true;
                                foundProcess.Exited += this.ProcessFinished;
                                foundProcess.WaitForExit(ProcessTimeout);
                            } 
                            else
                            {
                                HPDIntegratedInstallerLogger.Logger.Debug("InstallAppConfigurationVM:LaunchAppProcess() ---> Process " + processName + " not found. Maximum number of retries reached.");
                                this.internalResult = CommandResultCode.InternalError;
                            }
                        }
                    }

                    // Delete the temporal file for the executable after the process install 
                    if (File.Exists(stringFileName))
                    {
                        // The downloaded installer is removed whatever its exit code. This step is
                        // skipped only when an exception left the try first.
                        File.Delete(stringFileName);
                    }

                    // RestartInitiated and RestartRequired count as success, like Success. Codes
                    // not listed fall to default and leave resultApp at Fail.
                    switch (this.internalResult)
                    {
                        case CommandResultCode.Success:
                            resultApp = HPDIIProcessError.Success;
                            HPDIntegratedInstallerLogger.Logger.Info("InstallAppConfigurationVM:LaunchAppProcess() ---> The process has finished correctly (0).");
                            break;
                        case CommandResultCode.RestartInitiated:
                            resultApp = HPDIIProcessError.Success;
                            HPDIntegratedInstallerLogger.Logger.Info("InstallAppConfigurationVM:LaunchAppProcess() ---> The process has finished correctly, but the computer has initiated a reboot to complete the process (1641).");
                            break;
                        case CommandResultCode.RestartRequired:
                            resultApp = HPDIIProcessError.Success;
                            HPDIntegratedInstallerLogger.Logger.Info("InstallAppConfigurationVM:LaunchAppProcess() ---> The process has finished correctly, but the computer requires to be restarted to complete the process (3010).");
                            break;
                        case CommandResultCode.Error:
                            resultApp = HPDIIProcessError.Fail;
                            HPDIntegratedInstallerLogger.Logger.Error("InstallAppConfigurationVM:LaunchAppProcess() ---> The process has not finished correctly or has been interrupted (1).");
                            break;
                        case CommandResultCode.InternalError:
                            resultApp = HPDIIProcessError.Fail;
                            HPDIntegratedInstallerLogger.Logger.Error("InstallAppConfigurationVM:LaunchAppProcess() ---> The process has not finished correctly (256).");
                            break;
                        case CommandResultCode.InvalidParameters:
                            resultApp = HPDIIProcessError.Fail;
                            HPDIntegratedInstallerLogger.Logger.Error("InstallAppConfigurationVM:LaunchAppProcess() ---> The parameters are not valid (87).");
                            break;
                        case CommandResultCode.FileNotFound:
                            resultApp = HPDIIProcessError.Fail;
                            HPDIntegratedInstallerLogger.Logger.Error("InstallAppConfigurationVM:LaunchAppProcess() ---> The file has not been found (9059).");
                            break;
                        default:
                            HPDIntegratedInstallerLogger.Logger.Error("InstallAppConfigurationVM:LaunchAppProcess() ---> UNKNOWN RESULT -->" + this.internalResult.ToString());
                            break;
                    }
                }
                else
                {
                    resultApp = HPDIIProcessError.Fail;
                    HPDIntegratedInstallerLogger.Logger.Error("InstallAppConfigurationVM:LaunchAppProcess() ---> The file is not found.");
                }
            }
            catch (InvalidOperationException ex)
            {
                resultApp = HPDIIProcessError.Fail;
                HPDIntegratedInstallerLogger.Logger.Error("InstallAppConfigurationVM:LaunchAppProcess() ---> Error in the software installation or upgrade process: invalid operation.");
                HPDIntegratedInstallerLogger.Logger.Error(ex.Message);
            }
            catch (Exception e)
            {
                resultApp = HPDIIProcessError.Fail;
                HPDIntegratedInstallerLogger.Logger.Error("InstallAppConfigurationVM:LaunchAppProcess() ---> Error in the software installation or upgrade process.");
                HPDIntegratedInstallerLogger.Logger.Error(e.Message);
            }

            HPDIntegratedInstallerLogger.Logger.Info("InstallAppConfigurationVM:LaunchAppProcess() ---> END");

            return resultApp;
        }

        private void OnBackgroundTimedEvent(object sender, EventArgs eventArgs)
        {
            if (this.downloadManager == null)
            {
                ((DispatcherTimer)sender).Stop();
                return;
            }

            var totalSecondsTime = (DateTime.Now - this.startTime).TotalSeconds;
            var elapsed = TimeSpan.FromSeconds(totalSecondsTime);

            // Sizes are in MB, as the messages show. Reaching FileSize moves to the else branch.
            // With FileSize 0, any non-negative size counts as complete on the first tick.
            if (this.downloadManager.CurrentSizeDownloaded >= 0 && this.downloadManager.CurrentSizeDownloaded < FileSize)
            {
                // Ticks are one second apart, so the growth since the last tick reads as MB/s. For
                // example, 12.5 - 10 gives 2.5 MB/s.
                double speed = Math.Round(this.downloadManager.CurrentSizeDownloaded - this.lastSizeDownloaded, 2);

                if (this.downloadManager.CurrentSizeDownloaded > 0)
                {
                    // Remaining time assumes the average rate so far holds. For example, after 20
                    // s with 10 of 50 MB done: 20 * 50 / 10 - 20 = 80 s.
                    var totalSecondsTimeRemaining = (elapsed.TotalSeconds * FileSize / this.downloadManager.CurrentSizeDownloaded) - elapsed.TotalSeconds;

                    var etaRemaining = TimeSpan.FromSeconds(totalSecondsTimeRemaining);

                    // For example, 10 * 100 / 50 = 20 percent. A size of 0 skips this block, which
                    // avoids dividing by it, but lastSizeDownloaded is still updated.
                    this.CurrentPercentageDownload = Convert.ToInt32((this.downloadManager.CurrentSizeDownloaded * 100) / FileSize);
                    this.CurrentDownloadProgress = "Downloading " + this.downloadManager.CurrentSizeDownloaded + " MB of " + FileSize + " MB at " + speed + " MB/s (" + this.CurrentPercentageDownload + "%). Remaining Time: " + etaRemaining.ToString(@"hh\:mm\:ss");
                }

                this.lastSizeDownloaded = this.downloadManager.CurrentSizeDownloaded;
            }
            else
            {
                // A negative size while the manager is no longer in progress marks a failed
                // download, and the manager's own status text is shown.
                if (this.downloadManager.CurrentSizeDownloaded < 0 && !this.downloadManager.IsInProgress)
                {
                    // ERROR: Stop the timer.
                    ((DispatcherTimer)sender).Stop();
                    this.IsSelected = false;
                    this.IsDownloading = false;
                    this.IsDownloaded = false;
                    this.CurrentDownloadProgress = this.downloadManager.CurrentStatus;
                }
                else
                {
                    ((DispatcherTimer)sender).Stop();
                    this.IsSelected = false;
                    this.IsDownloading = false;
                    this.IsDownloaded = true;
                    this.CurrentPercentageDownload = 100;
                    this.CurrentDownloadProgress = "Download completed. (" + FileSize + " MB in " + elapsed.ToString(@"hh\:mm\:ss") + ")";
                    // The flags and 100 percent are set before InstallComponent runs. The message
                    // gains its "Installation in progress..." suffix only after that call returns.
                    this.downloadManager.InstallComponent();
                    this.CurrentDownloadProgress = "Download completed. (" + FileSize + " MB in " + elapsed.ToString(@"hh\:mm\:ss") + ") Installation in progress...";
                }
            }
        }

        /// <summary>
        /// Adding write permission on file before Process starts
        /// </summary>
        /// <param name="filePath">starts at given path</param>
        /// <returns>true if success.</returns>
        protected static bool AddWriteAccessPermissionToFile(string filePath)
        {
            bool added = false;

            if (!string.IsNullOrEmpty(filePath))
            {
                // A set holding only write access to filePath is built. The result reports whether
                // the current AppDomain grant already contains it; nothing is granted here. A null
                // or empty path returns false.
                var permission = new System.Security.Permissions.FileIOPermission(System.Security.Permissions.FileIOPermissionAccess.Write, filePath);
                var permessionSet = new System.Security.PermissionSet(System.Security.Permissions.PermissionState.None);
                permessionSet.AddPermission(permission);
                added = permessionSet.IsSubsetOf(AppDomain.CurrentDomain.PermissionSet);
            }

            return added;
        }

        /// <summary>
        /// Process to know the exit code back and pass it up the result internalResult variable with the correponding value. This way the LaunchAppProcess sends it up too.
        /// </summary>
        /// <param name="sender">The Process</param>
        /// <param name="e">The arguments (unused)</param>
        private void ProcessFinished(object sender, EventArgs e)
        {
            // Exited is raised on a thread-pool thread unless a SynchronizingObject is set, so
            // this write to internalResult happens off the calling thread.
            Process process = sender as Process;

            if (process != null)
            {
                this.internalResult = (CommandResultCode)process.ExitCode;
            }
        }

        /// <summary>
        /// Gets the file name of the temporary file we are using as we download stuff
        /// Note: if url is null we still generate a random path just in case.
        /// </summary>
        /// <returns>
        /// Path for the temporary file
        /// </returns>
        protected string GetTempDownloadPath()
        {
            // The folder and the last URL segment are joined without a separator. The default
            // GetTempPath() already ends with one, so any other DownloadFolderPath must too.
            return this.url != null ? this.DownloadFolderPath + this.url.Segments[this.url.Segments.Length - 1] : this.RandomTempPath;
        }

        /// <summary>
        /// Resets internal abort parameters
        /// </summary>
        private void ResetConfiguration()
        {
            if (this.webRequest != null)
            {
                // The request is aborted before the response is closed. Both fields are nulled so
                // IsInProgress turns false.
                this.webRequest.Abort();
                this.webRequest = null;
            }

            if (this.webResponse != null)
            {
                this.webResponse.Close();
                this.webResponse = null;
            }
        }

        /// <summary>
        /// Gets a random path for the temporary file we are using as we download stuff
        /// </summary>
        /// <value>
        /// Path for the temporary file
        /// </value>
        protected string RandomTempPath => this.DownloadFolderPath + System.IO.Path.GetRandomFileName() + this.FileExtension;

        /// <summary>
        /// True if the download is in progress, otherwise false
        /// </summary>
        private bool isDownloading;

        /// <summary>
        /// True if the download is ended, otherwise false
        /// </summary>
        private bool isDownloaded;

        /// <summary>
        /// Store the last size downloaded to calculate the speed. Initilize with 0 at the beginning.
        /// </summary>
        private double lastSizeDownloaded;

        /// <summary>
        /// The percentages that are already downloaded
        /// </summary>
        private int currentPercentageDownload;

        /// <summary>
        /// The object to store the start time of the download process (one second refresh)
        /// </summary>
        private DateTime startTime;

        /// <summary>
        /// The object for background timer
        /// </summary>
        private DispatcherTimer backgroundUpdateTimer;

        /// <summary>
        /// The object to manage the download
        /// </summary>
        private DownloadManager downloadManager;

        /// <summary>
        /// Time before retry to check the installtion process of an app is completed.
        /// </summary>
        private const int RetryTimeAppInstallingStatus = 2;

        /// <summary>
        /// Maximum number of retries.
        /// </summary>
        private const int MaxRetriesAppInstalling = 10;

        /// <summary>
        /// Twenty minutes timeout for calls that need a compatible timeout enforcement.
        /// </summary>
        private const int ProcessTimeout = 1200000;

        /// <summary>
        /// The location where we are going to get the resource from. Actual remote file.
        /// </summary>
        private Uri url;

        /// <summary>
        /// Current connection with the server
        /// </summary>
        private WebRequest webRequest;

        /// <summary>
        /// Current response from the server.
        /// </summary>
        private WebResponse webResponse;

        /// <summary>
        /// Result enum for the Install App Process.
        /// </summary>
        public HPDIIProcessError resultApp;
    }
}

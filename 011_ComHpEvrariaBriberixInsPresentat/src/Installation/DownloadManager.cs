namespace Com.Hp.Evraria.Briberix.Ins.Presentation.Installation
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Security;
    using System.Security.Permissions;
    using System.Threading.Tasks;
    using System.Windows;
    using Infrastructure.Services;

    /// <summary>
    ///     This class is responsible for download process.
    /// </summary> 
    public class DownloadManager
    {
        private const string userAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705)";

        private Uri url;

        private WebRequest webRequest;

        private WebResponse webResponse;

        private BackgroundWorker worker;

        public InstallConfigurationBase component;

        /// <summary>
        ///     Gets a value indicating whether will download file.
        /// </summary>
        public bool downloadProcess { get; set; }

        /// <summary>
        ///     Gets a double value representing the current MB downloaded.
        /// </summary>
        public double CurrentSizeDownloaded { get; private set; }

        /// <summary>
        ///     Gets a value indicating whether represents if is a download process in progress.
        /// </summary>        
        public bool IsInProgress
        {
            get
            {
                return this.webRequest != null && this.webResponse != null;
            }
        }

        /// <summary>
        ///     Gets or sets destination file path to download.
        /// </summary>
        public string DownloadFolderPath { get; set; } = Path.GetTempPath();

        /// <summary>
        ///     Gets the download file path.
        /// </summary>
        public string FileDownloadedPath { get; private set; } = string.Empty;

        /// <summary>
        ///     Gets text indicating the process action to informed to user.
        /// </summary>
        public string CurrentStatus { get; private set; } = string.Empty;

        /// <summary>
        ///     Gets Part of temporary path filename.
        /// </summary>
        protected string RandomTempPath
        {
            get
            {
                return this.DownloadFolderPath + Path.GetRandomFileName() + FileExtension;
            }
        }

        private string FileExtension
        {
            get
            {
                return url.AbsoluteUri.Split('.')[url.AbsoluteUri.Split('.').Length - 1];
            }
        }

        int MaxSecurityRetries = 6;

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadManager"/> class.
        /// </summary>        
        /// <param name="uri">the uri</param>
        public DownloadManager(Uri uri)
        {            
            this.url = uri;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadManager"/> class.
        /// </summary> 
        /// <param name="component">the component to download</param>
        public DownloadManager(InstallConfigurationBase component)
        {            
            this.component = component;
            this.url = new Uri(component.FilePath);
        }

        /// <summary>
        ///     Start download process.
        /// </summary>
        /// <returns>
        ///     Returns false when component file it duplicated or user is offline, otherwise return true.
        /// </returns>
        public bool Download()
        {
            bool result = false;

            if (this.url == null)
            {
                throw new ArgumentNullException("url");
            }

            string tempDownloadPath = this.GetTempDownloadPath();
            int i = 0;
            while (!AddWriteAccessPermissionToFile(tempDownloadPath) && i < MaxSecurityRetries)
            {
                tempDownloadPath = RandomTempPath;
                i++;
            }

            if (i != MaxSecurityRetries)
            {
                try
                {
                    this.worker = new BackgroundWorker();
                    this.worker.WorkerSupportsCancellation = true;
                    this.worker.DoWork += async (sender, eventArgs) =>
                    {
                        this.FileDownloadedPath = tempDownloadPath; 
                        this.ConfigureWebServices();
                        result = await this.StartDownload();
                    };

                    this.worker.RunWorkerCompleted += (s, e) =>
                    {
                        this.ResetConfiguration();
                        this.downloadProcess = true;
                        this.worker.Dispose();
                    };

                    this.worker.RunWorkerAsync();
                }
                catch (Exception e)
                {
                    HPDIntegratedInstallerLogger.Logger.Debug("Download progress fails: " + e.Message);
                    this.component?.IsFailed = true;                    
                }
            }

            if (result)
            {
                this.downloadProcess = true;
                this.component?.IsDownloadInProgress = false;
                this.component?.IsDownloadCompleted = true;
            }
            
            return result;
        }

        /// <summary>
        ///     Cancel current download and clear associated data on requests and responses.
        /// </summary>
        public void CancelDownload()
        {
            this.ResetConfiguration();
            if (this.worker != null)
            {
                this.worker.CancelAsync();
            }
        }

        /// <summary>
        ///     Return a temp path where the file will be download.
        /// </summary>
        /// <returns>
        ///     A string representing the temporary path.
        /// </returns>
        protected string GetTempDownloadPath()
        {
            return this.url != null
                    ? this.DownloadFolderPath + this.url.Segments[this.url.Segments.Length - 1]
                    : this.RandomTempPath;
        }
        
        /// <summary>
        /// Add write permission to a file path
        /// </summary>
        /// <param name="filePath">string representing the file path.</param>  
        /// <returns>
        /// Return true if write permission was acepted
        /// </returns>     
        protected static bool AddWriteAccessPermissionToFile(string filePath)
        {
            bool write = false;

            if (string.IsNullOrEmpty(filePath) != true)
            {
                FileIOPermission perm = new FileIOPermission(FileIOPermissionAccess.Write, filePath);
                PermissionSet permissionSet = new PermissionSet(PermissionState.None);
                permissionSet.AddPermission(perm);
                write = permissionSet.IsSubsetOf(AppDomain.CurrentDomain.PermissionSet);
            }

            return write;
        }

        /// <summary>
        ///     Set up web services to be used on download process.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "The process must work in silent mode, all exceptions must be catched.")]
        protected void ConfigureWebServices()
        {
            try
            {
                this.webRequest = WebRequest.Create(this.url);
                this.webResponse = this.webRequest.GetResponse();
            }
            catch (Exception e)
            {
                this.CurrentStatus = "Connection failure. " + e.Message + ".";
                this.CurrentSizeDownloaded = -1;
                this.component?.IsFailed = true;
                this.ResetConfiguration();                
            }
        }

        /// <summary>
        ///     Start asynchronous file download
        /// </summary>
        /// <returns>
        ///     Return true if the operation was success, otherwise return false.
        /// </returns>
        protected async Task<bool> StartDownload()
        {
            bool result = false;

            if (this.webRequest != null && this.webResponse != null && this.url != null && string.IsNullOrEmpty(this.FileDownloadedPath) != true)
            {
                this.CurrentStatus = "Downloading file.";
                this.component?.IsDownloadInProgress = true;

                try
                {
                    using (Stream webStream = this.webResponse.GetResponseStream())
                    {
                        using (Stream fileStream = File.Create(this.FileDownloadedPath))
                        {
                            try
                            {
                                byte[] buffer = new byte[10 * 1024];
                                int bytesSize = 0;
                                HPDIntegratedInstallerLogger.Logger.Debug("DownloadManager:Download() ---> Downloading app " + this.url.Segments[this.url.Segments.Length - 1] + " ...");
                                while (this.IsInProgress && (bytesSize = webStream.Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    fileStream.Write(buffer, 0, bytesSize);                                    
                                    this.CurrentSizeDownloaded = Math.Round((double)fileStream.Position / 1024 / 1024, 2);
                                    this.component?.UpdateSize(System.Convert.ToInt32(this.CurrentSizeDownloaded * 100 / this.component.FeatureSize));
                                    fileStream.Flush();
                                }

                                fileStream.Close();
                            }
                            catch (IOException ioEx)
                            {
                                this.component?.IsFailed = true;
                                this.CurrentStatus = "DownloadManager:Download (IOException occurred) :" + ioEx.Message;
                                HPDIntegratedInstallerLogger.Logger.Debug(this.CurrentStatus);
                                this.ResetConfiguration();
                                fileStream.Close();

                                return await Task.FromResult(result);
                            }
                        }
                    }
                }
                catch (WebException webEx)
                {
                    this.component?.IsFailed = true;
                    this.CurrentStatus = "Download failed. " + webEx.Status + " (" + webEx.Message + ").";
                    if (webEx.Status == WebExceptionStatus.ConnectFailure || webEx.Status == WebExceptionStatus.ConnectionClosed)
                    {
                        HPDIntegratedInstallerLogger.Logger.Debug(this.CurrentStatus);
                        this.ResetConfiguration();

                        return await Task.FromResult(result);
                    }

                    HPDIntegratedInstallerLogger.Logger.Debug(this.CurrentStatus);
                    this.CurrentSizeDownloaded = -1;
                    this.ResetConfiguration();

                    return await Task.FromResult(result);
                }

                result = true;
                this.component?.IsDownloadInProgress = false;
                this.component?.IsDownloadCompleted = true;
                this.component?.UpdateSize(100);
            }

            return await Task.FromResult(result);
        }
        
        /// <summary>
        /// Start executing the install application.
        /// </summary>
        public void InstallComponent()
        {
            if (this.url != null)
            {
                Process proc = null;
                string tempDownloadPath = this.GetTempDownloadPath();
                using (proc = new Process())
                {
                    proc.StartInfo.FileName = tempDownloadPath;
                    proc.StartInfo.Arguments = this.component?.InstallerArgs;
                    proc.StartInfo.UseShellExecute = true;
                    proc.StartInfo.CreateNoWindow = true;
                    proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    proc.StartInfo.RedirectStandardOutput = false;
                    proc.StartInfo.Verb = "runas";
                    proc.Start();                    
                }
            }
        }

        /// <summary>
        ///     Reset current configurations, stop process and clean it up.
        /// </summary>
        private void ResetConfiguration()
        {
            // clean up
            if (this.webRequest != null)
            {
                this.webRequest.Abort();
                this.webRequest = null;
            }

            if (this.webResponse != null)
            {
                this.webResponse.Close();
                this.webResponse = null;
            }
        }
    }
}

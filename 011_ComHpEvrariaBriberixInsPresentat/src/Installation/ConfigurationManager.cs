namespace Com.Hp.Evraria.Briberix.Ins.Presentation.Installation
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Xml;
    using System.Xml.Serialization;
    using log4net;
    using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Services;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Implements a Singleton design pattern to be used by all other classes for retrieving information about a localized
    /// computer.
    /// </summary>
    public class ConfigurationManager
    {
        /// <summary>
        /// Volatile pairs with the double-checked lock in Instance, so a thread reading outside the
        /// lock sees the latest reference rather than a stale cached one.
        /// </summary>
        private static volatile ConfigurationManager instance;

        /// <summary>
        /// The logger is named after HPDIntegratedInstallerLogger, so these messages appear under
        /// that logger rather than under ConfigurationManager.
        /// </summary>
        private static ILog logger = LogManager.GetLogger(typeof(HPDIntegratedInstallerLogger));

        private static object sync = new object();

        /// <summary>
        /// The constructor reads this once. Changing InstallerInfoFileName afterwards does not move
        /// the path of an instance that already exists.
        /// </summary>
        private static string installerInfoFileName = "hplfi.xml";

        private InstallationConfiguration installationInfo = new InstallationConfiguration();

        private string installerInfoFilePath;

        /// <summary>
        /// Gets or sets path for installer information file.
        /// </summary>
        public string InstallerInfoFilePath 
        { 
            get 
            { 
                return this.installerInfoFilePath; 
            } 
            set 
            { 
                this.installerInfoFilePath = value; 
            } 
        }

        /// <summary>
        /// Gets or sets name for installer information file.
        /// </summary>
        public static string InstallerInfoFileName
        {
            get { return installerInfoFileName; }
            set { installerInfoFileName = value; }
        }

        /// <summary>
        /// Gets the program's current version as a CLR-compatible Version object.
        /// </summary>
        public static Version CurrentVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }

        /// <summary>
        /// Gets an instance of ConfigurationManager
        /// </summary>
        /// <returns>
        /// Returns an instance of ConfigurationManager
        /// </returns>
        public static ConfigurationManager Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (sync)
                    {
                        // Checked again inside the lock because another thread may have created
                        // the instance while this one waited.
                        if (instance == null)
                        {
                            instance = new ConfigurationManager();

                            if (instance != null)
                            {
                                // Runs once, on first access. The constructor has just deleted any
                                // existing file, so this load normally falls into the
                                // file-not-found path and starts from an empty
                                // InstallationConfiguration.
                                instance.LoadFromDisk();
                            }
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets instance
        /// </summary>
        /// <returns>
        /// Returns an instance
        /// </returns>
        protected static ConfigurationManager GetInstance
        {
            get { return instance; }

            // Assigning here replaces or clears the singleton without the lock and without
            // LoadFromDisk.
            set { instance = value; }
        }

        /// <summary>
        /// Gets installation config file
        /// </summary>
        /// <returns>
        /// Returns InstallationConfiguration
        /// </returns>
        public InstallationConfiguration InstallationInfo
        {
            get { return this.installationInfo; }
        }

        /// <summary>
        /// Save installation info to disk
        /// </summary>
        public void SaveToDisk()
        {
            logger.Info("Saving application settings to disk.");
            this.SerializeXmlFormat();
        }

        /// <summary>
        /// Load installation file from disk
        /// </summary>
        public void LoadFromDisk()
        {
            logger.Info("Loading application settings from disk.");
            // Replaces the whole object. References obtained earlier from InstallationInfo keep
            // the old configuration.
            this.installationInfo = DeserializeXmlFormat(this.installerInfoFilePath);
        }
                
        /// <summary>
        /// This method is for deserializing the config using xml format
        /// </summary>
        /// <param name="configFilePath">
        /// Configuration file path
        /// </param>
        /// <returns>Returns Installation Configuration</returns>
        protected static InstallationConfiguration DeserializeXmlFormat(string configFilePath)
        {
            InstallationConfiguration configXml = null;
            FileStream stream = null;
            try
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add(string.Empty, string.Empty);
                XmlSerializer deSerializer = new XmlSerializer(typeof(InstallationConfiguration));
                // FileMode.Open throws FileNotFoundException for a missing file, which is caught
                // below. A missing directory throws DirectoryNotFoundException, which is not
                // caught and reaches the caller.
                stream = new FileStream(configFilePath, FileMode.Open);
                XmlTextReader reader = new XmlTextReader(stream);
                // With DTDs prohibited and no resolver, the document cannot pull in external
                // entities. A DTD raises an XmlException, which the serializer wraps as
                // InvalidOperationException, so it ends in the empty-configuration branch.
                reader.DtdProcessing = DtdProcessing.Prohibit;
                reader.XmlResolver = null;
                configXml = (InstallationConfiguration)deSerializer.Deserialize(reader);
                stream.Close();
                // Nulled after closing so the finally block disposes only a stream left open by an
                // exception.
                stream = null;
            }
            catch (FileNotFoundException)
            {
                // Both handled failures yield a default object, so this method does not return
                // null for them.
                configXml = new InstallationConfiguration();
                logger.Error("ConfigurationManager:DeserializeXmlFormat() - File Not Found Exception.");
            }
            catch (InvalidOperationException)
            {
                configXml = new InstallationConfiguration();
                logger.Error("ConfigurationManager:DeserializeXmlFormat() - Invalid Operation Exception.");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }

            return configXml;
        }

        /// <summary>
        /// This method is to serialize the configuration using xml format
        /// </summary>
        protected void SerializeXmlFormat()
        {
            FileStream fs = null;
            try
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // An empty prefix mapped to an empty namespace stops the serializer from writing
                // xmlns:xsi and xmlns:xsd on the root element.
                ns.Add(string.Empty, string.Empty);
                XmlSerializer serializer = new XmlSerializer(typeof(InstallationConfiguration));
                // FileMode.Create truncates any existing file first. A failure inside Serialize
                // therefore leaves a partial file behind.
                fs = new FileStream(this.installerInfoFilePath, FileMode.Create);
                serializer.Serialize(fs, this.installationInfo, ns);
                fs.Close();
                fs = null;
            }
            catch (Exception ex)
            {
                // Every exception is logged and swallowed, so SaveToDisk gives the caller no sign
                // of failure.
                logger.Error("ConfigurationManager:SerializeXmlFormat() - " + ex.Message);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Dispose();
                }
            }
        }

        /// <summary>
        /// Make the application data path.
        /// </summary>
        /// <param name="companyName">Name for company.</param>
        /// <param name="name">Name for application.</param>
        /// <returns>Returns application data path.</returns>
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "appdata has been reviewed. It is OK")]
        protected static string MakeApplicationDataPath(string companyName, string name)
        {            
            string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // The trailing separator lets callers append a file name by plain concatenation. For
            // example, <AppData> becomes <AppData>\HP\HP Large Format Installer\, and the
            // constructor then adds hplfi.xml.
            string folder = companyName + "\\" + name + "\\";
            string path = Path.Combine(appDataPath, folder);
            logger.Info("XML configuration path: '" + path + "'");
            return path;
        }

        /// <summary>
        ///   Create a file folder if it does not exist
        /// </summary>
        /// <param name="filePath">
        ///   The File Path
        /// </param>
        public static void CreateFolderIfNotExist(string filePath)
        {
            // This tests for a file, not a directory. CreateDirectory does nothing when the folder
            // already exists.
            if (!string.IsNullOrEmpty(filePath) && !File.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationManager"/> class.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "appdata has been reviewed. It is OK")]
        protected ConfigurationManager()
        {            
            string appdata = MakeApplicationDataPath("HP", "HP Large Format Installer");
            CreateFolderIfNotExist(appdata);
            // If the folder could not be created, the bare file name is used, which resolves
            // against the current working directory.
            this.installerInfoFilePath = Directory.Exists(appdata) ? appdata + ConfigurationManager.installerInfoFileName : ConfigurationManager.installerInfoFileName;
            if (File.Exists(this.installerInfoFilePath))
            {
                // A file from an earlier run is removed whenever an instance is constructed.
                File.Delete(this.installerInfoFilePath);
            }
        }
    }
}

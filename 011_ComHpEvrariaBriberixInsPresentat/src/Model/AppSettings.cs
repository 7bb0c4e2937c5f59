namespace Com.Hp.Evraria.Briberix.Ins.Model.AppSettings
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;
    using Com.Hp.Evraria.Briberix.Ins.Model.AppSettingsLocalization;

    /// <summary>
    /// The installer's configuration and texts, loaded once at start from the files shipped beside it.
    /// </summary>
    public static class ConfigManager
    {
        public const string ConfigFileName = "InstallerConfig.xml";

        public const string LocalizationFileName = "InstallerLocalization.xml";

        public static ConfigData ConfigData { get; set; }

        public static LocalizationData LocalizationData { get; set; }

        /// <summary>
        /// Loads both files from a folder.
        /// </summary>
        public static void Load(string folder)
        {
            ConfigData = Read<ConfigData>(Path.Combine(folder, ConfigFileName));
            LocalizationData = Read<LocalizationData>(Path.Combine(folder, LocalizationFileName));
        }

        private static T Read<T>(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }
    }

    /// <summary>
    /// The product, the printers it supports and the components it installs.
    /// </summary>
    [XmlRoot("Installer")]
    public class ConfigData
    {
        public string Product { get; set; }

        public string Title { get; set; }

        public string Version { get; set; }

        public string FamilyType { get; set; }

        /// <summary>
        /// The software catalog's address; when unset the wizard uses the address in its code.
        /// </summary>
        public string SoftwareCatalogUrl { get; set; }

        [XmlArrayItem("Sku")]
        public List<SKUConfigurationData> SKUConfigurationList { get; set; } = new List<SKUConfigurationData>();

        public List<Driver> DriverList { get; set; } = new List<Driver>();

        public List<App> AppList { get; set; } = new List<App>();

        public List<Promotion> PromotionList { get; set; } = new List<Promotion>();

        /// <summary>
        /// The models the discovery accepts: the configured SKU names.
        /// </summary>
        [XmlIgnore]
        public ICollection<string> SupportedSKUsList
        {
            get { return this.SKUConfigurationList.Select(sku => sku.SkuName).ToList(); }
        }
    }

    public class SKUConfigurationData
    {
        public string SkuName { get; set; }

        public string NameToDisplay { get; set; }

        public string SkuFamily { get; set; }

        public string PrinterFamily { get; set; }

        public bool UsbSupported { get; set; }

        public List<SkuOS> SkuOSList { get; set; } = new List<SkuOS>();

        public override string ToString()
        {
            return this.NameToDisplay;
        }
    }

    /// <summary>
    /// What a SKU supports on one OS ("Win7" or "Win8/10").
    /// </summary>
    public class SkuOS
    {
        public string OS_Name { get; set; }

        public List<RefSupportedDriver> RefSupportedDriverList { get; set; } = new List<RefSupportedDriver>();

        public List<RefSupportedApp> RefSupportedAppList { get; set; } = new List<RefSupportedApp>();

        public List<RefSupportedPromotion> RefSupportedPromotionList { get; set; } = new List<RefSupportedPromotion>();
    }

    public class RefSupportedDriver
    {
        public string DriverName { get; set; }

        public string IdRefSupportedDriver { get; set; }

        public string DriverType { get; set; }

        public bool Mandatory { get; set; }

        public bool IsSelected { get; set; }
    }

    public class RefSupportedApp
    {
        public string IdRefSupportedApp { get; set; }

        public bool Mandatory { get; set; }

        public bool IsSelected { get; set; }
    }

    public class RefSupportedPromotion
    {
        public string IdRefSupportedPromotion { get; set; }
    }

    public class Driver
    {
        public string Id { get; set; }

        public List<OsIdDriver> OSList { get; set; } = new List<OsIdDriver>();
    }

    /// <summary>
    /// A driver's package for one architecture ("x86", "x64" or "All").
    /// </summary>
    public class OsIdDriver
    {
        public string OSType { get; set; }

        public string VersionNumber { get; set; }

        public string FilePath { get; set; }

        public string UsbFilePath { get; set; }

        public float FeatureSizeMB { get; set; }
    }

    public class App
    {
        public string Id { get; set; }

        public List<OsIdApp> OSList { get; set; } = new List<OsIdApp>();
    }

    /// <summary>
    /// An app's installer for one architecture ("x86", "x64" or "All").
    /// </summary>
    public class OsIdApp
    {
        public string OSType { get; set; }

        public string VersionNumber { get; set; }

        public string InstallerPath { get; set; }

        public string InstallerArguments { get; set; }

        public string RegistryEntry { get; set; }

        public string UninstallCommand { get; set; }

        public bool WaitForExit { get; set; }

        public bool Visible { get; set; }

        public bool Uninstall { get; set; }

        public bool RegisterInstallation { get; set; }

        public float FeatureSizeMB { get; set; }
    }

    /// <summary>
    /// A promotion of the carousel: its image (relative to the installer's parent folder) and how long it shows, in seconds.
    /// </summary>
    public class Promotion
    {
        public string Id { get; set; }

        public string ImagePath { get; set; }

        public int Time { get; set; }
    }
}

namespace Com.Hp.Evraria.Briberix.Ins.Model.AppSettingsLocalization
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// The texts of the components, promotions and printer series in the installer's language.
    /// </summary>
    [XmlRoot("Localization")]
    public class LocalizationData
    {
        public LocalizationLang Lang { get; set; } = new LocalizationLang();
    }

    public class LocalizationLang
    {
        [XmlArrayItem("Driver")]
        public List<LocalizationDriver> DriverList { get; set; } = new List<LocalizationDriver>();

        [XmlArrayItem("App")]
        public List<LocalizationApp> AppList { get; set; } = new List<LocalizationApp>();

        [XmlArrayItem("Promotion")]
        public List<LocalizationPromotion> PromotionList { get; set; } = new List<LocalizationPromotion>();

        public LocalizationIcc Icc { get; set; } = new LocalizationIcc();

        public LocalizationPrinterSeries PrinterSeries { get; set; } = new LocalizationPrinterSeries();
    }

    /// <summary>
    /// A named entry with its texts; for components they are Title, short and long description, in that order.
    /// </summary>
    public class LocalizationEntry
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlElement("String")]
        public List<LocalizationString> StringList { get; set; } = new List<LocalizationString>();
    }

    public class LocalizationDriver : LocalizationEntry
    {
    }

    public class LocalizationApp : LocalizationEntry
    {
    }

    public class LocalizationPromotion : LocalizationEntry
    {
    }

    public class LocalizationIcc : LocalizationEntry
    {
    }

    public class LocalizationPrinterSeries : LocalizationEntry
    {
    }

    public class LocalizationString
    {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}

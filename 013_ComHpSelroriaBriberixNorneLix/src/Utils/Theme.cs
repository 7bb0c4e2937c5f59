using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml.Serialization;

namespace Com.Hp.Selroria.Briberix.NorneLix.Utils
{
    /// <summary>
    /// This class implements the concept of a theme in a WPF application
    /// </summary>
    public class Theme
    {
        private readonly string _currentDirectory;
        /// <summary>
        /// Each Theme owns its own SkinManager. That manager scans the executing assembly's folder,
        /// which is where dependency names are resolved.
        /// </summary>
        private readonly SkinManager _skinManager = new SkinManager();

        /// <summary>
        /// Constructor method to create a Theme
        /// </summary>
        /// <param name="configFilePath">
        /// Path to the Theme's configuration file
        /// </param>
        public Theme(string configFilePath)
        {
            if (configFilePath == null)
            {
                throw new ArgumentNullException("configFilePath");
            }

            // The file's existence is checked here, so a missing config fails with
            // ArgumentException rather than an IO exception.
            if (!File.Exists(configFilePath))
            {
                throw new ArgumentException("The file does not exist");
            }

            _currentDirectory = Path.GetDirectoryName(configFilePath);
            ReadThemeConfigFile(configFilePath);
            IsLoaded = false;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is loaded.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is loaded; otherwise, <c>false</c>.
        /// </value>
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Gets a value indicating the path to the resource dictionary that
        /// implements the theme as an application skin
        /// </summary>
        public string AssemblyFileName { get; set; }

        /// <summary>
        /// Textual description of the theme
        /// </summary>
        /// <value><c>description</c><br />A textual description of the theme.</value>
        public string Description { get; set; }

        /// <summary>
        /// Specify the entry point to retrieve the skin contents externally
        /// </summary>
        /// <value><c>entrypoint</c><br />This attribute is used to relocate the theme's container.</value>
        public string EntryPoint { get; set; }

        /// <summary>
        /// To relocate the interface .xaml file with the bindings to the theme
        /// </summary>
        /// <value><c>interfacement</c>
        /// <br />The path to the .xaml file with the bindings to the theme.</value>
        public string InterfaceFileName { get; set; }

        /// <summary>
        /// To load the interface assigned to the theme
        /// </summary>
        /// <value><c>interface</c><br />This dictionary encompasses
        /// the UI bindings to the theme.</value>
        public ResourceDictionary Interface { get; set; }

        /// <summary>
        /// Name of the theme item.
        /// </summary>
        /// <value><c>name</c><br />The name of the theme.</value>
        public string Name { get; set; }

        /// <summary>
        /// Specify the version related to the release cycle of the theme
        /// </summary>
        /// <value>
        /// <c>version</c><br />Version information about the theme
        /// </value>
        public Version VersionNumber { get; set; }

        /// <summary>
        /// Gets or sets the dependencies.
        /// </summary>
        /// <value>
        /// The dependencies.
        /// </value>
        public IList<string> Dependencies { get; set; }

        /// <summary>
        /// Gets or sets the resources.
        /// </summary>
        /// <value>
        /// The resources.
        /// </value>
        public ResourceDictionary Resources { get; set; }

        /// <summary>
        /// Gets the skins.
        /// </summary>
        /// <value>
        /// The skins.
        /// </value>
        public SkinManager Skins
        {
            get { return _skinManager; }
        }

        /// <summary>
        /// Loads this instance.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Reflection.Assembly.LoadFrom", Justification = "Use Application.LoadComponent method is the unique way to load an external assembly and access to his XAML file")]
        public void Load()
        {
            if (IsLoaded)
            {
                return;
            }

            // The theme assembly must be loaded before LoadComponent can resolve the
            // "/Name;component/..." Uris.
            Assembly.LoadFrom(Path.Combine(_currentDirectory, AssemblyFileName));
            Resources = Application.LoadComponent(CompoundThemeEntryPointUri()) as ResourceDictionary;
            // Interface is loaded here but never merged by Apply. Callers use it directly.
            Interface = Application.LoadComponent(CompoundThemeInterfaceUri()) as ResourceDictionary;
            IsLoaded = true;
        }

        /// <summary>
        /// Attaches to theme to application.
        /// </summary>
        public void ApplyToApplication()
        {
            Apply(Application.Current.Resources);
        }

        /// <summary>
        /// Attaches to theme to application, includes theme's skin dependencies.
        /// </summary>
        public void ApplyToApplicationWithDependencies()
        {
            // false means dependencies are applied. The parameter is ignoreDependencies.
            Apply(Application.Current.Resources, false);
        }

        /// <summary>
        /// Attaches theme to dictionary.
        /// </summary>
        /// <param name="dictionary">The dictionary.</param>
        /// <param name="ignoreDependencies">if set to <c>true</c> [ignore dependencies].</param>
        /// <exception cref="ArgumentNullException">dictionary is null</exception>
        /// <exception cref="ArgumentException">theme was previously loaded on dictionary.</exception>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "Adding theme to resource dictionary")]
        public void Apply(ResourceDictionary dictionary, bool ignoreDependencies = true)
        {
            if (dictionary == null)
            {
                throw new ArgumentNullException("dictionary");
            }

            if (dictionary.MergedDictionaries.Contains(Resources))
            {
                throw new ArgumentException("skin was previously loaded on dictionary.");
            }

            // Dependencies are applied only when requested and non-empty. They are merged before
            // the theme so the theme's resources take precedence.
            if (!ignoreDependencies && Dependencies != null && Dependencies.Any())
            {
                ApplyThemeDependencies(dictionary);
            }

            // Load returns at once if the theme is already loaded, so repeated Apply calls reuse
            // the same Resources.
            Load();
            dictionary.MergedDictionaries.Add(Resources);
        }

        /// <summary>
        /// Releases from application.
        /// </summary>
        public void ReleaseFromApplication()
        {
            Release(Application.Current.Resources);
        }

        /// <summary>
        /// Releases the specified dictionary.
        /// </summary>
        /// <param name="dictionary">The dictionary.</param>
        /// <exception cref="ArgumentNullException">dictionary is null</exception>
        /// <exception cref="ArgumentException">skin was not previously loaded on dictionary.</exception>
        public void Release(ResourceDictionary dictionary)
        {
            if (dictionary == null)
            {
                throw new ArgumentNullException("dictionary");
            }

            if (!dictionary.MergedDictionaries.Contains(Resources))
            {
                throw new ArgumentException("Theme was not previously loaded on dictionary.");
            }

            // Only the theme's own dictionary is removed. Skin dependencies merged by Apply stay
            // in the dictionary.
            dictionary.MergedDictionaries.Remove(Resources);
        }

        private Uri CompoundThemeEntryPointUri()
        {
            // Example: Name "Dark" and EntryPoint "Theme.xaml" give "/Dark;component/Theme.xaml".
            return new Uri("/" + Name + ";component/" + EntryPoint, UriKind.Relative);
        }

        private Uri CompoundThemeInterfaceUri()
        {
            return new Uri("/" + Name + ";component/" + InterfaceFileName, UriKind.Relative);
        }

        private void ReadThemeConfigFile(string configFilePath)
        {
            var serializer = new XmlSerializer(typeof(ThemeConfig));

            using (var reader = new StreamReader(configFilePath))
            {
                var themeConfig = (ThemeConfig)serializer.Deserialize(reader);
                ParseThemeConfig(themeConfig);
            }
        }

        private void ParseThemeConfig(ThemeConfig themeConfig)
        {
            AssemblyFileName = themeConfig.AssemblyFileName;
            Description = themeConfig.Description;
            EntryPoint = themeConfig.EntryPoint;
            Name = themeConfig.Name;
            // This throws if VersionNumber is missing or malformed.
            VersionNumber = new Version(themeConfig.VersionNumber);
            InterfaceFileName = themeConfig.InterfaceFileName;
            ReadDependenciesConfig(themeConfig);
        }

        private void ReadDependenciesConfig(ThemeConfig themeConfig)
        {
            Dependencies = new List<string>();
            foreach (string dependencyKeyName in themeConfig.Dependencies)
            {
                Dependencies.Add(dependencyKeyName);
            }
        }

        private void ApplyThemeDependencies(ResourceDictionary dictionary)
        {
            foreach (
                string dependency in Dependencies)
                {
                    // Each entry is matched by substring against the catalog keys. ApplySkin
                    // throws if no skin matches.
                    _skinManager.ApplySkinByName(dependency, dictionary);
                }
        }
    }

    /// <summary>
    /// ThemeConfig
    /// </summary>
    [Serializable]
    [XmlRoot("ThemeConfig", Namespace = "", IsNullable = false)]
    public class ThemeConfig
    {
        /// <summary>
        /// Gets or sets the name of the assembly file.
        /// </summary>
        /// <value>
        /// The name of the assembly file.
        /// </value>
        [XmlElement]
        public string AssemblyFileName { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [XmlElement]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the entry point.
        /// </summary>
        /// <value>
        /// The entry point.
        /// </value>
        [XmlElement]
        public string EntryPoint { get; set; }

        /// <summary>
        /// Gets or sets the name of the interface file.
        /// </summary>
        /// <value>
        /// The name of the interface file.
        /// </value>
        [XmlElement]
        public string InterfaceFileName { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [XmlElement]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the version number.
        /// </summary>
        /// <value>
        /// The version number.
        /// </value>
        [XmlElement]
        public string VersionNumber { get; set; }

        /// <summary>
        /// Gets or sets the dependencies.
        /// </summary>
        /// <value>
        /// The dependencies.
        /// </value>
        [XmlArray("Dependencies")]
        [XmlArrayItem("Dependency", typeof(string))]
        public List<string> Dependencies { get; set; }
    }
}

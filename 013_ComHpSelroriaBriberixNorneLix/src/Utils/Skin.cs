using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Xml.Serialization;

namespace Com.Hp.Selroria.Briberix.NorneLix.Utils
{
    /// <summary>
    /// This class implements the contract ISkin to represent the concept of Skin for WPF applications
    /// </summary>
    public class Skin : ISkin
    {
        private readonly string _currentDirectory;

        /// <summary>
        /// Constructor method to load a Skin from an assembly
        /// </summary>
        /// <param name="assemblyFilePath">
        /// Path to the skin's entry point file in assembly
        /// </param>
        public Skin(Uri assemblyFilePath)
        {
            if (assemblyFilePath == null)
            {
                throw new ArgumentNullException("assemblyFilePath");
            }

            // A rooted path (the folder and files that the constructor and Discovery pass, e.g. C:\...) is
            // no well-formed Uri string, but is a valid path.
            if (!assemblyFilePath.IsWellFormedOriginalString() && !Path.IsPathRooted(assemblyFilePath.OriginalString))
            {
                throw new ArgumentException("assemblyFilePath references a malformed Uri");
            }

            // All relative paths are resolved against this folder, both the skin assembly and
            // dependency config files.
            string filePath = assemblyFilePath.IsAbsoluteUri ? assemblyFilePath.LocalPath : assemblyFilePath.ToString();
            _currentDirectory = Path.GetDirectoryName(filePath);
            ReadSkinConfigFile(filePath);
        }

        /// <summary>
        /// This is used for dependencies, whose paths are already combined with the parent's
        /// folder. It skips the Uri checks.
        /// </summary>
        private Skin(string assemblyFilePath)
        {
            _currentDirectory = Path.GetDirectoryName(assemblyFilePath);
            ReadSkinConfigFile(assemblyFilePath);
        }

        /// <summary>
        /// <see cref = "ISkin" />
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Reflection.Assembly.LoadFrom", Justification = "Use Application.LoadComponent method is the unique way to load an external assembly and access to his XAML file")]
        public void Load()
        {
            if (!IsLoaded)
            {
                // Dependencies load first. The skin's XAML may reference their resources.
                LoadSkinDependencies();
                // The assembly must be in the AppDomain before LoadComponent can resolve the
                // component Uri built from Name.
                Assembly.LoadFrom(Path.Combine(_currentDirectory, AssemblyFileName));
                // The result is null if the entry point's root is not a ResourceDictionary.
                Resources = Application.LoadComponent(CompoundSkinEntryPointUri()) as ResourceDictionary;
                IsLoaded = true;
            }
        }

        /// <summary>
        /// <see cref = "ISkin" />
        /// </summary>
        public string AssemblyFileName { get; set; }

        /// <summary>
        /// <see cref = "ISkin" />
        /// </summary>
        public IList<ISkin> Dependencies { get; set; }

        /// <summary>
        /// <see cref = "ISkin" />
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// <see cref = "ISkin" />
        /// </summary>
        public string EntryPoint { get; set; }

        /// <summary>
        /// <see cref = "ISkin" />
        /// </summary>
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// <see cref = "ISkin" />
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// <see cref = "ISkin" />
        /// </summary>
        public ResourceDictionary Resources { get; set; }

        /// <summary>
        /// <see cref = "ISkin" />
        /// </summary>
        public Version VersionNumber { get; set; }

        private Uri CompoundSkinEntryPointUri()
        {
            // Example: Name "Blue" and EntryPoint "Skin.xaml" give "/Blue;component/Skin.xaml", so
            // Name must match the skin assembly's name.
            return new Uri("/" + Name + ";component/" + EntryPoint, UriKind.Relative);
        }

        private void LoadSkinDependencies()
        {
            foreach (ISkin iSkin in Dependencies)
            {
                iSkin.Load();
            }
        }

        private void ParseSkingConfig(SkinConfig skinConfig)
        {
            AssemblyFileName = skinConfig.AssemblyFileName;
            Description = skinConfig.Description;
            EntryPoint = skinConfig.EntryPoint;
            Name = skinConfig.Name;
            // The Version constructor throws if VersionNumber is null or not in
            // "major.minor[.build[.revision]]" form.
            VersionNumber = new Version(skinConfig.VersionNumber);
            ReadDependenciesConfig(skinConfig);
            IsLoaded = false;
        }

        private void ReadDependenciesConfig(SkinConfig skinConfig)
        {
            Dependencies = new List<ISkin>();
            foreach (string dependencyName in skinConfig.Dependencies)
            {
                // Each dependency's config is read immediately, recursively, when this skin is
                // constructed.
                Dependencies.Add(new Skin(Path.Combine(_currentDirectory, dependencyName)));
            }
        }

        private void ReadSkinConfigFile(string assemblyFilePath)
        {
            var serializer = new XmlSerializer(typeof(SkinConfig));

            using (var reader = new StreamReader(assemblyFilePath))
            {
                var skinConfig = (SkinConfig)serializer.Deserialize(reader);
                ParseSkingConfig(skinConfig);
            }
        }
    }

    /// <summary>
    /// XmlConfig SkinConfig
    /// </summary>
    [Serializable]
    [XmlRoot("SkinConfig", Namespace = "", IsNullable = false)]
    public class SkinConfig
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
        /// Gets or sets the dependencies.
        /// </summary>
        /// <value>
        /// The dependencies.
        /// </value>
        [XmlArray("Dependencies")]
        [XmlArrayItem("Dependency", typeof(string))]
        public List<string> Dependencies { get; set; }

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
    }
}

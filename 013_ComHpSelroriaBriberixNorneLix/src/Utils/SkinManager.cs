using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;

namespace Com.Hp.Selroria.Briberix.NorneLix.Utils
{
    /// <summary>
    /// This class manages a set of skins to use them on WPF applications
    /// </summary>
    public class SkinManager
    {
        private const string SkinIdSeparator = "@";
        private readonly Collection<string> m_availableSkins = new Collection<string>();
        private readonly Dictionary<string, ISkin> m_skinsCatalog = new Dictionary<string, ISkin>();

        /// <summary>
        /// Default constructor to create a manager for skins
        /// </summary>
        public SkinManager()
        {
            // The executing assembly's folder is scanned. The current directory is the fallback
            // when that folder cannot be determined.
            string applicationFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? Environment.CurrentDirectory;
            AddSkinsFolder(new Uri(applicationFolder, UriKind.Absolute));
        }

        /// <summary>
        /// Gets the available skins.
        /// </summary>
        /// <value>
        /// The available skins.
        /// </value>
        public ICollection<string> AvailableSkins
        {
            get { return m_availableSkins; }
        }

        /// <summary>
        /// Adds the skins found on skinsPath to the manager
        /// </summary>
        /// <param name="skinsPath">
        /// Path to the folder withs skins files
        /// </param>
        public void AddSkinsFolder(Uri skinsPath)
        {
            if (skinsPath == null)
            {
                throw new ArgumentNullException("skinsPath");
            }

            // A rooted path (the folder and files that the constructor and Discovery pass, e.g. C:\...) is
            // no well-formed Uri string, but is a valid path.
            if (!skinsPath.IsWellFormedOriginalString() && !Path.IsPathRooted(skinsPath.OriginalString))
            {
                throw new ArgumentException("skinsPath references a malformed Uri");
            }

            string fullPath = Path.GetFullPath(skinsPath.IsAbsoluteUri ? skinsPath.LocalPath : skinsPath.ToString());
            Discovery(fullPath);
        }

        /// <summary>
        /// Gets the ISkin object that represents the skin that corresponds to the skinKey key, from the collection of skins it manages.
        /// </summary>
        /// <param name="skinKey">The key composite: name + "@" + version on string format</param>
        /// <returns>The ISkin object that represents the retrieved skin</returns>
        public ISkin RetrieveSkinByKey(string skinKey)
        {
            if (string.IsNullOrEmpty(skinKey))
            {
                throw new ArgumentNullException("skinKey");
            }

            ISkin skin = null;
            if (m_skinsCatalog.ContainsKey(skinKey))
            {
                skin = m_skinsCatalog[skinKey];
            }

            return skin;
        }

        /// <summary>
        /// This method retrieves the Skin referenced by skinName. The skin's name must be unique inside the WPF application.
        /// </summary>
        /// <param name="skinName">Name of the skin.</param>
        /// <returns>ISkin object that represents the retrieved skin</returns>
        public ISkin RetrieveSkinByName(string skinName)
        {
            if (string.IsNullOrEmpty(skinName))
            {
                throw new ArgumentNullException("skinName");
            }

            return m_skinsCatalog.Where(skin => skin.Key.Contains(skinName)).Select(skin => skin.Value).FirstOrDefault();
        }

        /// <summary>
        /// This method sets the corresponding skin indicated by skinName as the current skin for the whole WPF application.
        /// </summary>
        /// <param name="skinName">Name of the skin.</param>
        public void ApplySkinToApplicationByName(string skinName)
        {
            ApplySkin(RetrieveSkinByName(skinName), Application.Current.Resources);
        }

        /// <summary>
        /// Attaches the skin by name to dictionary.
        /// </summary>
        /// <param name="skinName">Name of the skin.</param>
        /// <param name="dictionary">The dictionary.</param>
        public void ApplySkinByName(string skinName, ResourceDictionary dictionary)
        {
            ApplySkin(RetrieveSkinByName(skinName), dictionary);
        }

        /// <summary>
        /// Gets the ISkin object that represents the skin that corresponds to the skinKey key, from the collection of skins it manages
        /// and intializes the resource dictionarys managing the referenced skin to make them effective on the WPF application.
        /// </summary>
        /// <param name="skinKey">The key composite: name + "@" + version on string format</param>
        public void ApplySkinToApplicationByKey(string skinKey)
        {
            ApplySkin(RetrieveSkinByKey(skinKey), Application.Current.Resources);
        }

        /// <summary>
        /// Applies the skin to application.
        /// </summary>
        /// <param name="skin">The skin.</param>
        public static void ApplySkinToApplication(ISkin skin)
        {
            ApplySkin(skin, Application.Current.Resources);
        }

        /// <summary>
        /// Parses skin values into resource dictonary.
        /// </summary>
        /// <param name="skin">The skin.</param>
        /// <param name="dictionary">The dictionary.</param>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "Adding dependencies and skin to resource dictionary")]
        public static void ApplySkin(ISkin skin, ResourceDictionary dictionary)
        {
            if (skin == null)
            {
                throw new ArgumentNullException("skin");
            }

            if (dictionary == null)
            {
                throw new ArgumentNullException("dictionary");
            }

            // This guard stops the same ResourceDictionary from being merged twice into one
            // dictionary.
            if (dictionary.MergedDictionaries.Contains(skin.Resources))
            {
                throw new ArgumentException("skin was previously loaded on dictionary.");
            }

            // Dependencies are merged before the skin. A later merged dictionary wins on duplicate
            // keys, so the skin overrides its dependencies.
            ApplySkinDependencies(skin, dictionary);
            if (!skin.IsLoaded)
            {
                skin.Load();
            }

            dictionary.MergedDictionaries.Add(skin.Resources);
        }

        /// <summary>
        /// Remove skin values into resource dictonary.
        /// </summary>
        /// <param name="skin">The skin.</param>
        public static void ReleaseSkinFromApplication(ISkin skin)
        {
            ReleaseSkin(skin, Application.Current.Resources);
        }

        /// <summary>
        /// Removes the skin from resource dictonary.
        /// </summary>
        /// <param name="skin">The skin.</param>
        /// <param name="dictionary">The dictionary.</param>
        public static void ReleaseSkin(ISkin skin, ResourceDictionary dictionary)
        {
            if (skin == null)
            {
                throw new ArgumentNullException("skin");
            }

            if (dictionary == null)
            {
                throw new ArgumentNullException("dictionary");
            }

            if (!dictionary.MergedDictionaries.Contains(skin.Resources))
            {
                throw new ArgumentException("skin was not previously loaded on dictionary.");
            }

            // Dependencies are removed recursively first. Each one must still be merged, or
            // ReleaseSkin throws.
            ReleaseSkinDependencies(skin, dictionary);
            dictionary.MergedDictionaries.Remove(skin.Resources);
        }

        private static void ApplySkinDependencies(ISkin skin, ResourceDictionary dictionary)
        {
            foreach (ISkin skinDependency in skin.Dependencies)
            {
                ApplySkin(skinDependency, dictionary);
            }
        }

        private static void ReleaseSkinDependencies(ISkin skin, ResourceDictionary dictionary)
        {
            foreach (ISkin skinDependency in skin.Dependencies)
            {
                ReleaseSkin(skinDependency, dictionary);
            }
        }

        private void Discovery(string skinsPath)
        {
            // Only files ending in ".skin.cfg" in this folder are read. Subfolders are not
            // searched.
            foreach (string skinFile in Directory.GetFiles(skinsPath, "*.skin.cfg"))
            {
                var skin = new Skin(new Uri(skinFile, UriKind.Absolute));
                string skinKey = CompoundSkinIdentifier(skin);
                // For a duplicate Name@Version key, the first file found is kept and later ones
                // are ignored.
                if (!IsTheSkinAddedPreviously(skinKey))
                {
                    AddSkinToCatalog(skinKey, skin);
                }
            }
        }

        private void AddSkinToCatalog(string skinKey, ISkin skin)
        {
            m_skinsCatalog.Add(skinKey, skin);
            AvailableSkins.Add(skinKey);
        }

        private bool IsTheSkinAddedPreviously(string skinKey)
        {
            return RetrieveSkinByKey(skinKey) != null;
        }

        private static string CompoundSkinIdentifier(ISkin skin)
        {
            return new StringBuilder(skin.Name).Append(SkinIdSeparator).Append(skin.VersionNumber).ToString();
        }
    }
}

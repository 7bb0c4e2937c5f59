namespace Com.Hp.Selroria.Briberix.NorneLix.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Windows;

    /// <summary>
    /// Skin interface.
    /// </summary>
    public interface ISkin
    {
        /// <summary>
        /// Loads  skin.
        /// </summary>
        void Load();

        /// <summary>
        /// Gets skin assembly file.
        /// </summary>
        string AssemblyFileName { get; }

        /// <summary>
        /// Gets the depending skins.
        /// </summary>
        IList<ISkin> Dependencies { get; }

        /// <summary>
        /// Gets description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets entry point.
        /// </summary>
        string EntryPoint { get; }

        /// <summary>
        /// Gets a value indicating whether it is loaded.
        /// </summary>
        bool IsLoaded { get; }

        /// <summary>
        /// Gets skin name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets resources.
        /// </summary>
        ResourceDictionary Resources { get; }

        /// <summary>
        /// Gets version.
        /// </summary>
        Version VersionNumber { get; }
    }
}

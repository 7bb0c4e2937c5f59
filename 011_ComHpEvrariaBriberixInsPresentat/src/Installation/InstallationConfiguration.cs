namespace Com.Hp.Evraria.Briberix.Ins.Presentation.Installation
{
    using System.Collections.ObjectModel;
    using System.Xml.Serialization;

    /// <summary>
    /// XML format definition
    /// </summary>
    [XmlRoot("HPLFI", Namespace = "", IsNullable = false)]
    [XmlInclude(typeof(InstallDriverConfigurationVM))]
    [XmlInclude(typeof(InstallAppConfigurationVM))]
    [XmlInclude(typeof(InstallIccConfigurationVM))]
    [System.Serializable]
    public class InstallationConfiguration
    {
        /// <summary>
        /// The list is created with the object and exposed get-only. XmlSerializer fills such a
        /// collection by adding to the existing instance, and the XmlInclude attributes let each
        /// derived component type appear as a Component item.
        /// </summary>
        private Collection<InstallConfigurationBase> componentsSelectedList = new Collection<InstallConfigurationBase>();

        /// <summary>
        /// Initializes a new instance of the <see cref="InstallationConfiguration" /> class.
        /// </summary>
        public InstallationConfiguration()
        {
        }

        /// <summary>
        /// Gets the list of components (drivers and apps) selected
        /// </summary>
        [XmlArray("ComponentsSelected")]
        [XmlArrayItem("Component", typeof(InstallConfigurationBase))]
        public Collection<InstallConfigurationBase> ComponentsSelectedList
        {
            get
            {
                return this.componentsSelectedList;
            }
        }
    }
}

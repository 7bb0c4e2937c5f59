/*
 * Event data that pairs an installation configuration, fixed when the args are built, with a
 * check-process status that can be changed afterwards.
 */
using System;


namespace Com.Hp.Evraria.Briberix.Ins.Presentation.Installation
{
    public class InstallationEventArgs : EventArgs
    {
        #region Members
        private InstallConfigurationBase component;
        #endregion

        #region Constructor
        public InstallationEventArgs(InstallConfigurationBase componentToInstall)
        {
            // Stored as given without a null check, so Component can return null.
            component = componentToInstall;
        }

        #endregion

        #region Properties
        public InstallConfigurationBase Component
        {
            get { return component; }
        }

        /// <summary>
        /// Unlike Component, this has a public setter, so any holder of the args can change it
        /// after construction.
        /// </summary>
        public Enumerators.HPDIICheckProcessStatus Status {get; set;}

        #endregion
    }
}

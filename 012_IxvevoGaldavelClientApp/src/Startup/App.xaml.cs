#region

using log4net;
using System;
using Ixvevo.LorreVio.Common.Services;
using Ixvevo.GaldavelClient.App.Services;
using System.Windows;
using Ixvevo.LorreVio.Common.Helpers.Serialize;
using Ixvevo.GaldavelClient.View.Sources;

#endregion


namespace Ixvevo.GaldavelClient.App.Startup
{
    public sealed class App : Application, IDisposable
	{
    #region Fields

        private ViewManager m_viewManager;
        private bool m_disposed;

        #endregion

        #region Constructors and Destructors

        public App()
		{
			// Closing the last window does not end the app; it runs until Shutdown is called.
			ShutdownMode = ShutdownMode.OnExplicitShutdown;
		}

		~App()
		{
			Dispose(false);
		}

		#endregion

		#region Public Properties
		/// <summary>
		/// Server name from the command line, or empty when none was given. It must be set before
		/// Run so OnStartup can pass it on.
		/// </summary>
		public string HostName { get; internal set; }

		#endregion

		#region Methods

		protected override void OnStartup(StartupEventArgs eventArgs)
		{
			// Must run first: the logger call below reads ILoggerService from the ServiceLocator.
			ServicesInitialization.InitializeBasicServices();
            
            m_viewManager = ViewManagerFactory.InstanceLorreVio;
            m_viewManager.InitializeComponents(HostName);

            ServiceLocator.Get<ILoggerService>().Info("APP_INITIALIZATION: UI initialization completed");
        }

		#endregion

		#region Implementation of IDisposable

		/// <summary>
		///     Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		///     Liberamos los recursos. De GC y los nuestros.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (m_disposed)
			{
				return;
			}

			if (disposing)
			{
			}

			m_disposed = true;
		}

		#endregion
	}
}

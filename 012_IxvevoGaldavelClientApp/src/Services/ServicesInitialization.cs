/*
 * Builds the dependency container, then resolves four services from it in a fixed order (logger,
 * localization, cryptography, named pipes) and registers each in ServiceLocator so later code can
 * fetch them by interface. After each registration the service is read back, and a null result is
 * only logged as an error, so startup carries on without it. The named-pipe service is also
 * started here, which is why Entry.ClosePipe can find it in the Started state.
 */
#region

using log4net;
using Ixvevo.LorreVio.DI.Container;
using Ixvevo.LorreVio.Common.Helpers.Serialize;
using Ixvevo.LorreVio.Common.Services;

#endregion

namespace Ixvevo.GaldavelClient.App.Services
{
	public static class ServicesInitialization
	{
		#region Private Static Fields

		private static readonly ILog Log = LogManager.GetLogger(typeof(LoggerService));

		#endregion

		#region Public Methods and Operators

		/// <summary>
		///     Initializes the services.
		/// </summary>
		public static void InitializeBasicServices()
		{
			// Must run first, because every GetInstance call below resolves from the container
			// this sets up.
			ContainerManager.Instance.SetupContainer();

            ServiceLocator.Add<ILoggerService>(ContainerManager.Instance.GetInstance<ILoggerService>());
            if (ServiceLocator.Get<ILoggerService>() == null)
			{
				Log.Error("APP_INITIALIZATION: Logger service has not been added in the ServiceLocator.");
			}
			else
			{
                Log.Info("APP_INITIALIZATION: Logger service initialized successfully.");
            }

            ServiceLocator.Add<ILocalizationService>(ContainerManager.Instance.GetInstance<ILocalizationService>());
            if (ServiceLocator.Get<ILocalizationService>() == null)
            {
                Log.Error("APP_INITIALIZATION: Localization service has not been added in the ServiceLocator.");
            }
            else
            {
                Log.Info("APP_INITIALIZATION: Localization service initialized successfully.");
            }

            ServiceLocator.Add<ICryptographyService>(ContainerManager.Instance.GetInstance<ICryptographyService>());
            if (ServiceLocator.Get<ICryptographyService>() == null)
            {
                Log.Error("APP_INITIALIZATION: Cryptography service has not been added in the ServiceLocator.");
            }
            else
            {
                Log.Info("APP_INITIALIZATION: Cryptography service initialized successfully.");
            }

            ServiceLocator.Add<INamedPipesService>(ContainerManager.Instance.GetInstance<INamedPipesService>());
            if (ServiceLocator.Get<INamedPipesService>() == null)
            {
                Log.Error("APP_INITIALIZATION: NamedPipes service has not been added in the ServiceLocator.");
            }
            else
            {
                // The pipe is started only when the service was registered; a null service skips
                // Start, and ClosePipe in Entry then finds nothing to close.
                ServiceLocator.Get<INamedPipesService>().Start("hpiSTpipe");
                Log.Info("APP_INITIALIZATION: NamedPipesService service initialized successfully.");
            }
        }

		#endregion
	}
}

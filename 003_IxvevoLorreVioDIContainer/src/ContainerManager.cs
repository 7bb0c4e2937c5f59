/*
 * Provides one shared container that maps the application's service, helper and manager interfaces
 * to concrete classes. Callers reach it through Instance and must call SetupContainer() first,
 * which builds a Unity container and registers services, then managers. Every mapping uses
 * ContainerControlledLifetimeManager, so each interface resolves to a single instance per
 * container.
 */
using Unity;
using Unity.Lifetime;
using Unity.Resolution;
using Ixvevo.LorreVio.AppServices.Services;
using Ixvevo.LorreVio.Common.Services;
using Ixvevo.LorreVio.Common.Managers;
using Ixvevo.LorreVio.Common.Helpers;
using Ixvevo.LorreVio.Common.Helpers.Serialize;

namespace Ixvevo.LorreVio.DI.Container
{
    public class ContainerManager : MainContainer
	{
		/// <summary>
		/// Created once when the class is first used, but its Container stays null until
		/// SetupContainer runs.
		/// </summary>
		private static readonly IContainer SInstance = new ContainerManager();

		public static IContainer Instance
		{
			get { return SInstance; }
		}

		public override void RegisterContainer()
		{
			this.RegisterServices();
			this.RegisterManagers();
		}

		private void RegisterServices()
		{
			this.Container.RegisterType<ILorreVioService, LorreVioService>(new ContainerControlledLifetimeManager());
			this.Container.RegisterType<ILoggerService, LoggerService>(new ContainerControlledLifetimeManager());
			this.Container.RegisterType<ILocalizationService, LocalizationService>(new ContainerControlledLifetimeManager());
            this.Container.RegisterType<ICryptographyService, CriptographyService>(new ContainerControlledLifetimeManager());
			this.Container.RegisterType<ITaskHelper, TaskHelper>(new ContainerControlledLifetimeManager());
			this.Container.RegisterType<INamedPipesService, NamedPipesService>(new ContainerControlledLifetimeManager());
		}

		private void RegisterManagers()
		{
			this.Container.RegisterType<IUIDispatcherManager, UIDispatcherManager>(new ContainerControlledLifetimeManager());			
		}
	}
}

/*
 * Base class that holds a Unity container and resolves types through it, with subclasses supplying
 * registrations in RegisterContainer. The parameterless SetupContainer creates a container and
 * registers, while the other overload only adopts the given container without registering
 * anything. Each GetInstance returns default(T) while Container is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Unity.Lifetime;
using Unity.Resolution;

namespace Ixvevo.LorreVio.DI.Container
{
    public abstract class MainContainer : IContainer
	{
		public IUnityContainer Container { get; set; }

        public void SetupContainer()
		{
			this.Container = new UnityContainer();
			this.RegisterContainer();
		}

		public void SetupContainer(IUnityContainer container)
		{
			this.Container = container;
		}

		public T GetInstance<T>()
		{
			T resolvedInstance = default(T);

			if (this.Container != null)
			{
				resolvedInstance = this.Container.Resolve<T>();
			}

			return resolvedInstance;
		}

		public T GetInstance<T>(string parameterName, Object parameterValue)
		{
			T resolvedInstance = default(T);

			if (this.Container != null)
			{
				resolvedInstance = this.Container.Resolve<T>(new ParameterOverride(parameterName, parameterValue));
			}

			return resolvedInstance;
		}

        public T GetInstance<T>(IDictionary<string, Object> parametersList)
        { 
            // A null dictionary yields default(T) even when a container is set.
            if (parametersList == null)
            {
                return default(T);
            }

            // Each key becomes a ParameterOverride for the constructor parameter of that name, so
            // two entries give two overrides.
            var listParameters = parametersList.Keys.Select(param => new ParameterOverride(param, parametersList[param])).ToArray().OfType<ResolverOverride>().ToArray();

			T resolvedInstance = default(T);

			if (this.Container != null)
			{
				resolvedInstance = this.Container.Resolve<T>(listParameters.ToArray());
			}

			return resolvedInstance;
		}

		public abstract void RegisterContainer();
	}
}

namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Services
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Gives the text of a localized string by its id.
    /// </summary>
    public interface ILiteralStringLocator
    {
        string GetStringNames(string idValue);
    }

    /// <summary>
    /// The services the view models read; the installer's start registers them.
    /// </summary>
    public static class ServiceLocator
    {
        private static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public static void Register<T>(T service)
        {
            lock (services)
            {
                services[typeof(T)] = service;
            }
        }

        public static T GetService<T>()
        {
            lock (services)
            {
                object service;
                if (!services.TryGetValue(typeof(T), out service))
                {
                    throw new InvalidOperationException("No service registered for " + typeof(T).Name + ".");
                }

                return (T)service;
            }
        }
    }
}

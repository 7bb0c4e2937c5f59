using System;
using System.Collections.Concurrent;

namespace Ixvevo.LorreVio.Common.Services
{
    /// <summary>
    /// Holds one instance per service type for the whole process; safe to use from worker threads.
    /// </summary>
    public static class ServiceLocator
    {
        private static readonly ConcurrentDictionary<Type, object> Services = new ConcurrentDictionary<Type, object>();

        /// <summary>
        /// Adds or replaces the instance for T.
        /// </summary>
        public static void Add<T>(T service)
        {
            Services[typeof(T)] = service;
        }

        /// <summary>
        /// Returns the instance added for T, or null (default) when none was added.
        /// </summary>
        public static T Get<T>()
        {
            object service;
            return Services.TryGetValue(typeof(T), out service) ? (T)service : default(T);
        }
    }
}

/*
 * Contract for setting up a container and resolving types with no override, one named
 * constructor-parameter override, or a dictionary of them.
 */
using System;
using System.Collections.Generic;
using Unity;
using Unity.Lifetime;
using Unity.Resolution;

namespace Ixvevo.LorreVio.DI.Container
{
    public interface IContainer
    {
        void SetupContainer();

        void SetupContainer(IUnityContainer container);

        T GetInstance<T>();

        T GetInstance<T>(string parameterName, Object parameterValue);

        T GetInstance<T>(IDictionary<string, Object> parametersList);
    }
}

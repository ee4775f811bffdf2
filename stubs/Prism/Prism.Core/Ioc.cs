// Stand-in for Prism's container and module contracts (Prism.Core: Prism.Ioc, Prism.Modularity), which are not served here.
// It is not the real library: only the members this repo calls, written from those callers.
using System;
using System.Collections.Generic;
using Prism.Ioc;

namespace Prism.Ioc
{
    /// <summary>
    /// What a module registers its types through; Prism.Unity backs it with the Unity container.
    /// </summary>
    public interface IContainerRegistry
    {
        /// <summary>
        /// Every resolve of TFrom returns the one TTo built on first use.
        /// </summary>
        IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom;
    }

    /// <summary>
    /// What a module resolves its services from once every module has registered its types.
    /// </summary>
    public interface IContainerProvider
    {
        T Resolve<T>();
    }
}

namespace Prism.Modularity
{
    /// <summary>
    /// A module is built by the container and told when all modules have registered their types.
    /// A module may also have a public <c>RegisterTypes(IContainerRegistry)</c>: the bootstrapper
    /// calls it, when there is one, before any module's OnInitialized (the core's UIModule has none).
    /// </summary>
    public interface IModule
    {
        void OnInitialized(IContainerProvider containerProvider);
    }

    public interface IModuleCatalog
    {
        /// <summary>
        /// The module types, in the order they were added.
        /// </summary>
        IEnumerable<Type> Modules { get; }
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<Type> modules = new List<Type>();

        public IEnumerable<Type> Modules => modules;

        public ModuleCatalog AddModule<T>() where T : IModule
        {
            modules.Add(typeof(T));
            return this;
        }
    }
}

// Stand-in for Prism's Unity bootstrapper and container adapter (Prism.Unity), which are not served here.
// It is not the real library: only the members this repo calls, written from those callers.
using System;
using System.Collections.Generic;
using System.Windows;
using CommonServiceLocator;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Unity;

namespace Prism.Unity
{
    /// <summary>
    /// Starts the application: builds the Unity container, has each module register its types,
    /// creates and initializes the shell, then initializes the modules.
    /// </summary>
    public abstract class UnityBootstrapper
    {
        public IUnityContainer Container { get; protected set; }

        protected DependencyObject Shell { get; set; }

        public void Run()
        {
            Container = new UnityContainer();
            ConfigureContainer();
            var modules = new List<IModule>();
            var registry = new UnityContainerExtension(Container);
            foreach (var type in CreateModuleCatalog().Modules)
            {
                var module = (IModule)Container.Resolve(type);
                modules.Add(module);
                type.GetMethod("RegisterTypes", new[] { typeof(IContainerRegistry) })?.Invoke(module, new object[] { registry });
            }
            Shell = CreateShell();
            if (Shell != null)
                InitializeShell();
            // Each module, in catalog order, is told that every module has registered its types.
            foreach (var module in modules)
                module.OnInitialized(registry);
        }

        protected abstract DependencyObject CreateShell();

        protected virtual IModuleCatalog CreateModuleCatalog() => new ModuleCatalog();

        /// <summary>
        /// Registers one region manager under IRegionManager and its own class, and makes the
        /// container what CommonServiceLocator's ServiceLocator.Current resolves from (Unity
        /// already resolves IUnityContainer to itself).
        /// </summary>
        protected virtual void ConfigureContainer()
        {
            var regionManager = new RegionManager(Container);
            Container.RegisterInstance<IRegionManager>(regionManager);
            Container.RegisterInstance(regionManager);
            var locator = new UnityServiceLocator(Container);
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        /// <summary>
        /// Does nothing here: the host decides where the shell goes.
        /// </summary>
        protected virtual void InitializeShell()
        {
        }
    }

    public static class PrismIocExtensions
    {
        /// <summary>
        /// The Unity container behind a registry that the bootstrapper handed to a module.
        /// </summary>
        public static IUnityContainer GetContainer(this IContainerRegistry containerRegistry) => ((UnityContainerExtension)containerRegistry).Instance;
    }

    internal class UnityContainerExtension : IContainerRegistry, IContainerProvider
    {
        public UnityContainerExtension(IUnityContainer container) { Instance = container; }

        public IUnityContainer Instance { get; }

        public IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom
        {
            Instance.RegisterSingleton<TFrom, TTo>();
            return this;
        }

        public T Resolve<T>() => Instance.Resolve<T>();
    }

    internal class UnityServiceLocator : ServiceLocatorImplBase
    {
        private readonly IUnityContainer container;

        public UnityServiceLocator(IUnityContainer container) { this.container = container; }

        protected override object DoGetInstance(Type serviceType, string key) => container.Resolve(serviceType, key);

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => container.ResolveAll(serviceType);
    }
}

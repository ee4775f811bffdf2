/*
 * Abstract base for component factories that keeps only the Unity container and resolves each
 * service from it anew whenever one of its properties is read, so registrations made after
 * construction are still seen. CreateDrawingDocument returns false here.
 */
using PLM_CAD.Core.Models.Components;
using Unity;
using Prism.Mvvm;
using Prism.Events;
using Cynovia.GraphQl.Client;
using PLM_CAD.Core.Models.Settings;

namespace PLM_CAD.Core.Factories
{
    /// <summary>
    /// Methods to create component models
    /// </summary>
    public abstract class ComponentFactory : BindableBase, IComponentFactory
    {
        public IApplicationSettings ApplicationSettings { get => Container.Resolve<IApplicationSettings>(); }
        public IEventAggregator EventAggregator { get => Container.Resolve<IEventAggregator>(); }
        public ICynoviaGraphQlClient Client { get => Container.Resolve<ICynoviaGraphQlClient>(); }
        public ICompanySettings CompanySettings { get => Container.Resolve<ICompanySettings>(); }
        public IUnityContainer Container { get; }

        public ComponentFactory(IUnityContainer container)
        {
            Container = container;
        }

        /// <summary>
        /// Returns false for every path and file name without touching either.
        /// </summary>
        public bool CreateDrawingDocument(string path, string fileName)
        {
            return false;
        }
    }
}

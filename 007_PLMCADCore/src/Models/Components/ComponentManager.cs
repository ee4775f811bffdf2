/*
 * Abstract base for CAD component managers that draws its services from the Unity container it is
 * given. Derived classes must supply AttachEventHandlers and can override CADWindowHandle; the
 * remaining members here do nothing.
 */
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Repositories;
using Prism.Events;
using Prism.Mvvm;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using Unity;

namespace PLM_CAD.Core.Models.Components
{
    public abstract class ComponentManager : BindableBase, IComponentManager
    {
        public abstract void AttachEventHandlers();

        public IUnityContainer Container { get; }

        /// <summary>
        /// These three services are resolved from the container on every access, not cached.
        /// </summary>
        public ICompanySettings CompanySettings => Container.Resolve<ICompanySettings>();

        public IEventAggregator EventAggregator => Container.Resolve<IEventAggregator>();

        public IComponentRepo ComponentRepo => Container.Resolve<IComponentRepo>();

        /// <summary>
        /// Get-only and never assigned in this class, so it keeps its default of false.
        /// </summary>
        public bool EventsAttached { get; }

        public ComponentManager(IUnityContainer container)
        {
            this.Container = container;
        }

        public virtual int? CADWindowHandle
        {
            get
            {
                // Null by default; a derived manager with a real CAD window overrides this.
                return null;
            }
        }

        /// <summary>
        /// These no-op methods are not virtual, so derived classes cannot override them.
        /// </summary>
        public void DettachEventHandlers()
        {
        }

        public void Dispose()
        {
            // Disposing the manager disposes the whole container passed to the constructor, along
            // with everything registered in it.
            Container.Dispose();
        }

        public void RefreshEventHandlers(IComponent component)
        {
        }

        public void RefreshPlugin(bool isComponentRenamedSuccessful = false)
        {
        }

        public void SuppressDocumentsIfNeeded(IComponent component)
        {
        }

        public void ViewDocument(IComponent component)
        {
        }
    }
}

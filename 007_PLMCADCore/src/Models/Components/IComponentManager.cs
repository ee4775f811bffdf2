    namespace PLM_CAD.Core.Models.Components
    {
        using System;
        using System.ComponentModel;
        using Prism.Events;

        /// <summary>
        /// Interface for connecting software-specific component managers.
        /// </summary>
        public interface IComponentManager : IDisposable, INotifyPropertyChanged
        {
            /// <summary>
            /// Gets the EventAggregator.
            /// </summary>
            IEventAggregator EventAggregator { get; }

            /// <summary>
            /// True while handlers are attached; use it to avoid attaching twice.
            /// </summary>
            bool EventsAttached { get; }

            /// <summary>
            /// Attach event handlers.
            /// </summary>
            void AttachEventHandlers();

            /// <summary>
            /// Removes the handlers added by AttachEventHandlers.
            /// </summary>
            void DettachEventHandlers();

            /// <summary>
            /// Window handle of the CAD program; null when none is available.
            /// </summary>
            int? CADWindowHandle { get; }

            /// <summary>
            /// Re-attaches event handlers for the given component.
            /// </summary>
            void RefreshEventHandlers(IComponent component);

            /// <summary>
            /// Suppresses documents of the component when needed.
            /// </summary>
            void SuppressDocumentsIfNeeded(IComponent component);

            /// <summary>
            /// Opens document in the CAD program.
            /// </summary>
            void ViewDocument(IComponent component);

            /// <summary>
            /// Reloads the plugin; pass true after a successful component rename.
            /// </summary>
            void RefreshPlugin(bool isComponentRenamedSuccessful = false);
        }
    }

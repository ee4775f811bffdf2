    namespace PLM_CAD.Core.Models.Components
    {
        using System.Collections.Generic;
        using System.Collections.ObjectModel;
        using Prism.Events;
        using PLM_CAD.Core.Models.Settings;
        using PLM_CAD.Core.Repositories;
        using PLM_CAD.Core.ViewModels;
        using Unity;

        /// <summary>
        /// General IComponent interface.
        /// IComponent is the base interface that all instances: Part, Assembly (Document), inherit from.
        /// </summary>
        public interface IComponent
        {
            /// <summary>
            /// Gets or sets active configuration.
            /// </summary>
            IConfiguration ActiveConfiguration { get; set; }

            /// <summary>
            /// Gets application settings.
            /// </summary>
            IApplicationSettings ApplicationSettings { get; }

            /// <summary>
            /// Gets assembly interface.
            /// </summary>
            IAssemblyRowData AssemblyRowData { get; }

            /// <summary>
            /// Sets the checked state on every child in the tree.
            /// </summary>
            void CheckAllChildren();

            /// <summary>
            /// Closes this component.
            /// </summary>
            void Close();

            /// <summary>
            /// Clears the checked state on every child in the tree.
            /// </summary>
            void UncheckAllChildren();

            /// <summary>
            /// Gets the container.
            /// </summary>
            IUnityContainer Container { get; }

            /// <summary>
            /// Gets EventAggregator.
            /// </summary>
            IEventAggregator EventAggregator { get; }

            /// <summary>
            /// Gets the component repo which is used to do the 'backend'
            /// database actions.
            /// </summary>
            IComponentRepo ComponentRepo { get; }

            /// <summary>
            /// Gets exclude from BOM.
            /// </summary>
            bool ExcludeFromBOM { get; }

            /// <summary>
            /// Returns all descendants, including repeated instances of the same component.
            /// </summary>
            IEnumerable<IComponent> GetAllChildren();

            /// <summary>
            /// Like GetAllChildren, but each component appears once even when it is placed more
            /// than once.
            /// </summary>
            IEnumerable<IComponent> GetAllChildrenUnique();

            /// <summary>
            /// Returns only the descendants the user has selected.
            /// </summary>
            IEnumerable<IComponent> GetAllSelectedChildren();

            /// <summary>
            /// Returns the selected components, each listed once.
            /// </summary>
            IEnumerable<IComponent> GetAllSelectedComponentsUnique();

            /// <summary>
            /// Returns the active configuration of each descendant.
            /// </summary>
            IEnumerable<IConfiguration> GetAllActiveChildConfigurations();

            /// <summary>
            /// Returns each active child configuration once.
            /// </summary>
            IEnumerable<IConfiguration> GetAllActiveChildConfigurationsUnique();

            /// <summary>
            /// Returns the document behind each component; shared documents repeat.
            /// </summary>
            IEnumerable<IDocument> GetAllDocuments();

            /// <summary>
            /// Returns each document once.
            /// </summary>
            IEnumerable<IDocument> GetAllDocumentsUnique();

            /// <summary>
            /// Returns each selected document once.
            /// </summary>
            IEnumerable<IDocument> GetAllSelectedDocumentsUnique();

            /// <summary>
            /// Gets selected document.
            /// </summary>
            IDocument Document { get; }

            /// <summary>
            /// Gets parent component.
            /// </summary>
            IComponent Parent { get; }

            /// <summary>
            /// Inserts the child.
            /// </summary>
            /// <param name="position">The position.</param>
            /// <param name="child">The child.</param>
            void InsertChild(int position, IComponent child);

            /// <summary>
            /// Removes the child.
            /// </summary>
            /// <param name="position">The position.</param>
            void RemoveChild(int position);

            /// <summary>
            /// Appends a child; use InsertChild when the position matters.
            /// </summary>
            void AddChild(IComponent child);

            /// <summary>
            /// Removes by instance; the overload above removes by index.
            /// </summary>
            void RemoveChild(IComponent child);

            /// <summary>
            /// Hides every descendant row in the tree view.
            /// </summary>
            void HideAllChildren();

            /// <summary>
            /// Keep attach and detach calls paired so handlers are not registered twice.
            /// </summary>
            void AttachEventHandlers();

            /// <summary>
            /// Detaches the handlers added by AttachEventHandlers.
            /// </summary>
            void DetachEventHandlers();

            /// <summary>
            /// Checks that the given children are current.
            /// </summary>
            void CheckChildrenAreUpToDate(IEnumerable<IComponent> children);

            /// <summary>
            /// Gets children.
            /// </summary>
            ObservableCollection<IComponent> Children { get; }

            /// <summary>
            /// Gets a value indicating whether has children.
            /// </summary>
            bool HasChildren { get; }

            /// <summary>
            /// True once children have been loaded.
            /// </summary>
            bool ChildrenLoaded { get; set; }

            /// <summary>
            /// Whether the table row is selected.
            /// </summary>
            bool IsTableItemSelected { get; set; }

            /// <summary>
            /// Whether the table row is checked.
            /// </summary>
            bool IsTableItemChecked { get; set; }

            /// <summary>
            /// True for the top of the component tree.
            /// </summary>
            bool IsRoot { get; set; }

            /// <summary>
            /// Gets or sets name.
            /// </summary>
            string Name { get; set; }

            /// <summary>
            /// Gets instanceId.
            /// </summary>
            string InstanceId { get; }

            /// <summary>
            /// Suppression state of this instance in the CAD assembly.
            /// </summary>
            bool SuppressionState { get; set; }

            /// <summary>
            /// Gets only first level children.
            /// </summary>
            IEnumerable<IComponent> FirstLevelChildren { get; }

            /// <summary>
            /// Gets first level AND unique children.
            /// </summary>
            IEnumerable<IComponent> AllFirstLevelChildren { get; }
        }
    }

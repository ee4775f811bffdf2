    namespace PLM_CAD.Core.Models.Components
    {
        using System.Collections.ObjectModel;

        /// <summary>
        /// IComponent Container that holds a list of children.
        /// IComponent is the base interface that all instances: Part, Assembly (Document), inherit from.
        /// </summary>
        public interface IComponentContainer
        {
            /// <summary>
            /// Gets the children for this component.
            /// </summary>
            ObservableCollection<IComponent> Children { get; }
        }
    }

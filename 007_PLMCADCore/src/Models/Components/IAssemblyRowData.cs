    namespace PLM_CAD.Core.Models.Components
    {
        using PLM_CAD.Core.ViewModels;

        /// <summary>
        /// IAssemblyRowData interface.
        /// </summary>
        public interface IAssemblyRowData
        {
            /// <summary>
            /// Gets or sets a value indicating whether IsVisible.
            /// </summary>
            bool IsVisible { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether IsSelected.
            /// </summary>
            bool IsSelected { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether IsActive.
            /// </summary>
            bool IsActive { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether IsExpanded.
            /// </summary>
            bool IsExpanded { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether is checked.
            /// </summary>
            bool IsChecked { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether expander within UI is visible.
            /// </summary>
            bool ExpanderVisible { get; set; }
        }
    }

    namespace PLM_CAD.Core.Models
    {
        using System;
        using System.Collections.ObjectModel;
        using System.ComponentModel;
        using PLM_CAD.Core.Models.Components;
        using IComponent = PLM_CAD.Core.Models.Components.IComponent;

        /// <summary>
        /// Interface for creating popup controllers.
        /// </summary>
        public interface IPopupManager : IDisposable, INotifyPropertyChanged
        {
            /// <summary>
            /// Gets or sets table items.
            /// </summary>
            ObservableCollection<IComponent> TableItems { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether Step1 is finished.
            /// </summary>
            bool Step1Complete { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether modal is closed.
            /// </summary>
            bool ModalFinished { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether cancel button should be enabled.
            /// </summary>
            bool EnableCancelButton { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether table icons visibility.
            /// </summary>
            bool ShowTableIcons { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether modal is in edit mode.
            /// </summary>
            bool EditMode { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether all table items are checked.
            /// </summary>
            bool AllTableItemsChecked { get; set; }

            /// <summary>
            /// Gets or sets the selected item.
            /// </summary>
            IComponent SelectedRow { get; set; }

            /// <summary>
            /// Resets all defined properties.
            /// </summary>
            void Reset();
        }
    }

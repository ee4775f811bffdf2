/*
 * Closes the unlink window on Cancel or when an UnlinkViewModel set as its DataContext raises
 * RequestClose, and drags the window on a left-button press.
 */
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using System;
using System.Windows;
using System.Windows.Input;

namespace PLM_CAD.Core.Views.ManagePartsModal
{
    public partial class Unlink : Window
    {
        public Unlink()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Unsubscribe from old RequestClose event
            if (e.OldValue is UnlinkViewModel oldViewModel)
            {
                // Unhooking the outgoing view model stops it from closing this window and from
                // keeping a reference to it through the event.
                oldViewModel.RequestClose -= OnRequestClose;
            }

            // Subscribe to new ViewModel RequestClose event
            if (e.NewValue is UnlinkViewModel newViewModel)
            {
                // A DataContext of any other type gets no RequestClose hook.
                newViewModel.RequestClose += OnRequestClose;
            }
        }

        private void OnRequestClose(object sender, EventArgs e)
        {
            Close(); // Close the window when RequestClose is raised
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}

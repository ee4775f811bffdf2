/*
 * Serves one modal window for two view model types, UpdateStatusModalViewModel and
 * ReleaseUpdateStatusModalViewModel. Whichever is set as DataContext can close the window through
 * its RequestClose event. DataContext changes move the subscription from the old object to the new
 * one. Cancel and dragging behave the same for both types.
 */
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using PLM_CAD.Core.ViewModels.ReleaseModal;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace PLM_CAD.Core.Views.ManagePartsModal
{
    public partial class UpdateStatus : Window
    {
        /// <summary>
        /// Starts at a scale of 1 by 1, so the content is not resized.
        /// </summary>
        public ScaleTransform ScaleTransform { get; set; } = new ScaleTransform(1, 1);

        public UpdateStatus()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Unsubscribe from old RequestClose event
            if (e.OldValue is UpdateStatusModalViewModel)
            {
                // The as cast cannot give null here because the is check just passed.
                var oldViewModel = e.OldValue as UpdateStatusModalViewModel;
                oldViewModel.RequestClose -= OnRequestClose;
            }
            else if (e.OldValue is ReleaseUpdateStatusModalViewModel)
            {
                // A release view model is unhooked the same way, so a replaced one cannot close
                // this window.
                var oldViewModel = e.OldValue as ReleaseUpdateStatusModalViewModel;
                oldViewModel.RequestClose -= OnRequestClose;
            }

            // Subscribe to new ViewModel RequestClose event
            if (e.NewValue is UpdateStatusModalViewModel)
            {
                var newViewModel = e.NewValue as UpdateStatusModalViewModel;
                newViewModel.RequestClose += OnRequestClose;
            }
            else if (e.NewValue is ReleaseUpdateStatusModalViewModel)
            {
                var newViewModel = e.NewValue as ReleaseUpdateStatusModalViewModel;
                newViewModel.RequestClose += OnRequestClose;
            }
        }

        private void OnRequestClose(object sender, EventArgs e)
        {
            // Both view model types reach this same handler, and the sender is not inspected.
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

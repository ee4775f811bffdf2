/*
 * Hosts a draggable modal window that closes from its Cancel button or when a
 * SetCategoryModalViewModel set as its DataContext raises RequestClose. Each DataContext change
 * moves the RequestClose subscription from the old view model to the new one.
 */
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace PLM_CAD.Core.Views.ManagePartsModal
{
    public partial class SetCategory : Window
    {
        public ScaleTransform ScaleTransform { get; set; } = new ScaleTransform(1, 1);

        public SetCategory()
        {
            InitializeComponent();
            // Hooked after InitializeComponent, so only DataContext assignments made after
            // construction reach OnDataContextChanged.
            DataContextChanged += OnDataContextChanged;
        }
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Unsubscribe from old RequestClose event
            if (e.OldValue is SetCategoryModalViewModel oldViewModel)
            {
                // Detaching first keeps a replaced view model from closing this window later.
                oldViewModel.RequestClose -= OnRequestClose;
            }

            // Subscribe to new ViewModel RequestClose event
            if (e.NewValue is SetCategoryModalViewModel newViewModel)
            {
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

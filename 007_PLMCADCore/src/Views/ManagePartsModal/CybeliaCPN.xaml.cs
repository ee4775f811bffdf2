using PLM_CAD.Core.ViewModels.ManagePartsModal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PLM_CAD.Core.Views.ManagePartsModal
{
    public partial class CybeliaCPN : Window
    {
        public ScaleTransform ScaleTransform { get; set; } = new ScaleTransform(1, 1);

        /// <summary>
        /// Code-behind for the customer part-number dialog; it forwards combo box changes to
        /// CybeliaCPNViewModel and keeps the Pull Part state in step with the active tab.
        /// </summary>
        public CybeliaCPN()
        {
            InitializeComponent();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Wired from the existing-family combos, the new-family family combo and the free-form
        /// suffix combo; the cast throws if DataContext is not an ICybeliaCPNViewModel.
        /// </summary>
        private void DropDownSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((ICybeliaCPNViewModel)DataContext).DropDownSelectionChanged();
        }

        private void NewFamilyDropDownSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((ICybeliaCPNViewModel)DataContext).DropDownSelectionChanged();
        }

        /// <summary>
        /// Selecting a tab only ever disables Pull Part when its required picks are missing; it
        /// never enables it, so re-enabling is left to the view model.
        /// </summary>
        private void CybeliaCPNTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var viewModel = (ICybeliaCPNViewModel)DataContext;
            if (ExistingFamilyTab.IsSelected)
            {
                viewModel.SelectedTab = Enums.SpaceXCPNTabs.ExistingFamily;
                // The existing-family tab needs both a family and a suffix before a part can be
                // pulled.
                if (viewModel.SelectedFamily == null || viewModel.SelectedSuffix == null)
                {
                    viewModel.PullPartButtonEnabled = false;
                }
            }
            else if (NewFamilyTab.IsSelected)
            {
                viewModel.SelectedTab = Enums.SpaceXCPNTabs.NewFamily;
                // The new-family and free-form tabs only require a suffix.
                if (viewModel.SelectedSuffix == null)
                {
                    viewModel.PullPartButtonEnabled = false;
                }
            }
            else if (FreeFormTab.IsSelected)
            {
                viewModel.SelectedTab = Enums.SpaceXCPNTabs.FreeForm;
                if (viewModel.SelectedSuffix == null)
                {
                    viewModel.PullPartButtonEnabled = false;
                }
            }
        }
    }
}

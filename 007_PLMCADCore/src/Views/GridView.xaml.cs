using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// The library tab's grid of configurations.
    /// </summary>
    public partial class GridView : UserControl
    {
        public GridView(GridViewViewModel viewModel)
        {
            // Set before InitializeComponent so the bindings resolve against the view model on first load.
            this.DataContext = viewModel;

            InitializeComponent();
        }

        /// <summary>
        /// The view model checks the row, or a range with shift or ctrl; the click itself is
        /// swallowed so the box does not toggle twice.
        /// </summary>
        private void CheckBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            ((GridViewViewModel)DataContext).HandleMultiSelect((IConfiguration)((FrameworkElement)sender).DataContext,
                Keyboard.Modifiers.HasFlag(ModifierKeys.Shift), Keyboard.Modifiers.HasFlag(ModifierKeys.Control));
        }
    }
}

/*
 * Builds the part view's markup-defined content, and re-reads the category and status selectors'
 * items each time either dropdown opens.
 */
using System;
using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for PartView.xaml
    /// </summary>
    public partial class PartView : UserControl
    {
        public PartView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast assumes the handler is attached only to ComboBox controls.
        /// </summary>
        private void CategorySelector_DropDownOpened(object sender, EventArgs e) { ((ComboBox)sender).Items.Refresh(); }
        private void StatusSelector_DropDownOpened(object sender, EventArgs e) { ((ComboBox)sender).Items.Refresh(); }
    }
}

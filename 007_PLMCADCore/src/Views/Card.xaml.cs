/*
 * Builds the card's markup-defined content and refreshes two combo boxes' item lists each time
 * their dropdowns open.
 */
using System;
using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for Card.xaml
    /// </summary>
    public partial class Card : UserControl
    {
        public Card()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Refresh re-reads the bound items just before the list shows; a sender that is not a
        /// ComboBox makes the cast throw.
        /// </summary>
        private void CategorySelector_DropDownOpened(object sender, EventArgs e) { ((ComboBox)sender).Items.Refresh(); }
        private void StatusSelector_DropDownOpened(object sender, EventArgs e) { ((ComboBox)sender).Items.Refresh(); }
    }
}

/*
 * Code-behind for a search box that shows a placeholder text element only while the text box is
 * empty, unfocused and not hovered. HasFocus records focus from the focus handlers so that mouse
 * leave does not bring the placeholder back while the user is still in the box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for SearchBar.xaml
    /// </summary>
    public partial class SearchBar : UserControl
    {
        /// <summary>
        /// Set by the got-focus handler and cleared by the lost-focus handler; read only by the
        /// mouse-leave handler.
        /// </summary>
        private bool HasFocus { get; set; }

        public SearchBar()
        {
            InitializeComponent();
        }

        private void SearchBarTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any non-empty text, including whitespace alone, hides the placeholder.
            if(SearchBarTextBox.Text != "")
            {
                SearchBarPlaceHolderText.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                SearchBarPlaceHolderText.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void SearchBarTextBox_MouseEnter(object sender, MouseEventArgs e)
        {
            SearchBarPlaceHolderText.Visibility = System.Windows.Visibility.Hidden;
        }

        private void SearchBarTextBox_MouseLeave(object sender, MouseEventArgs e)
        {
            // While focus is kept, an empty box keeps the placeholder hidden after the pointer
            // leaves.
            if (SearchBarTextBox.Text == "" && !HasFocus)
            {
                SearchBarPlaceHolderText.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void SearchBarTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            HasFocus = true;
            SearchBarPlaceHolderText.Visibility = System.Windows.Visibility.Hidden;
        }

        private void SearchBarTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (SearchBarTextBox.Text == "")
            {
                SearchBarPlaceHolderText.Visibility = System.Windows.Visibility.Visible;
            }
            HasFocus = false;
        }
    }
}

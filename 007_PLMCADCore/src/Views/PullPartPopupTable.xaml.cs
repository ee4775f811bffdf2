/*
 * Code-behind for a control that lists IComponent rows in the BulkSelection list, each with a
 * check box, and lets shift-clicks check or uncheck a whole range of rows at once. The one shared
 * state is lastSelectedIndex, the anchor row that the check and uncheck handlers both read and
 * move. The list is also scrolled back to its top when it loads and whenever its visibility
 * changes, and a combo box re-reads its items each time its drop-down opens.
 */
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for PullPartPopupTable.xaml
    /// </summary>
    public partial class PullPartPopupTable : UserControl
    {
        /// <summary>
        /// Index in BulkSelection.Items of the last clicked row; -1 means no anchor, so a
        /// shift-click then only sets the anchor.
        /// </summary>
        int lastSelectedIndex = -1;
        #region Constructor
        public PullPartPopupTable()
        {
            InitializeComponent();
            Loaded += PullPartPopup_Loaded;
           
        }

        /// <summary>
        /// Refresh re-reads the bound items so values changed since the last opening are shown.
        /// </summary>
        private void Categories_DropDownOpened(object sender, EventArgs e)
        {
            (sender as ComboBox).Items.Refresh();
        }

        private void PullPartPopup_Loaded(object sender, RoutedEventArgs e)
        {
            if (BulkSelection != null)
            {
                // Removing before adding keeps one subscription even when Loaded fires more than
                // once.
                BulkSelection.IsVisibleChanged -= BulkSelection_IsVisibleChanged;
                BulkSelection.IsVisibleChanged += BulkSelection_IsVisibleChanged;
            }
        }
        private void BulkSelection_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                if (BulkSelection != null)
                {
                    // The walk expects the list's first visual child to be a Decorator wrapping a
                    // ScrollViewer; any exception along the way is caught and ignored.
                    Decorator border = VisualTreeHelper.GetChild(BulkSelection, 0) as Decorator;
                    if (border != null)
                    {
                        ScrollViewer scrollViewer = border.Child as ScrollViewer;
                        scrollViewer.ScrollToTop();
                    }
                }
            }
            catch (Exception) { }
        }
        private void DLCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                IComponent item = (sender as WPF.Controls.DLCheckBox).DataContext as IComponent;
                // The row's position in the list, matched by the bound item.
                int selectedIndex = BulkSelection.Items.IndexOf(item);

                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    if (lastSelectedIndex != -1)
                    {
                        // Example: anchor 2, shift-click 5 checks rows 3 and 4, since 5 is checked
                        // by the click itself; anchor 5, shift-click 2 checks rows 2 to 4.
                        if (lastSelectedIndex < selectedIndex)
                        {
                            for (int i = lastSelectedIndex + 1; i < selectedIndex; i++)
                            {
                                (BulkSelection.Items[i] as IComponent).IsTableItemChecked = true;
                            }
                        }
                        else
                        {
                            for (int i = selectedIndex; i < lastSelectedIndex; i++)
                            {
                                (BulkSelection.Items[i] as IComponent).IsTableItemChecked = true;
                            }
                        }
                    }
                    // The anchor moves to the clicked row whether or not a range was filled.
                    lastSelectedIndex = selectedIndex;
                }
                else
                    lastSelectedIndex = selectedIndex;
            }
        }

        private void DLCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    IComponent item = (sender as WPF.Controls.DLCheckBox).DataContext as IComponent;
                    int selectedIndex = BulkSelection.Items.IndexOf(item);
                    if (lastSelectedIndex != -1)
                    {
                        // Unchecking takes both ends: anchor 2, shift-click 5 clears rows 2, 3, 4
                        // and 5.
                        if (lastSelectedIndex < selectedIndex)
                        {
                            for (int i = lastSelectedIndex; i <= selectedIndex; i++)
                            {
                                (BulkSelection.Items[i] as IComponent).IsTableItemChecked = false;
                            }
                        }
                        else
                        {
                            for (int i = selectedIndex; i <= lastSelectedIndex; i++)
                            {
                                (BulkSelection.Items[i] as IComponent).IsTableItemChecked = false;
                            }
                        }
                    }
                    lastSelectedIndex = selectedIndex;
                }
                else
                    lastSelectedIndex = -1;
            }
        }

        /// <summary>
        /// The same scroll-to-top as on visibility change, run when the list first loads.
        /// </summary>
        private void BulkSelection_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (BulkSelection != null)
                {
                    Decorator border = VisualTreeHelper.GetChild(BulkSelection, 0) as Decorator;
                    if (border != null)
                    {
                        ScrollViewer scrollViewer = border.Child as ScrollViewer;
                        scrollViewer.ScrollToTop();
                    }
                }
            }
            catch (Exception) { }
        }

        #endregion Constructor
    }
}

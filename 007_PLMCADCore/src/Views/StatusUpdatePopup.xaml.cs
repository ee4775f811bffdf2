/*
 * Code-behind for a popup window that refreshes two combo boxes' item lists when their drop-downs
 * open, lets the window be dragged with the left mouse button, and keeps one anchor index into the
 * BulkSelection items for Shift-click handling. The checked and unchecked handlers share that
 * index. A click with either Shift key held reads the clicked row's position and stores it as the
 * new anchor. A click without Shift, or the Button_Click handler, clears it back to -1.
 */
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.WPF.Controls;
using System;
using System.Windows;
using System.Windows.Input;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for StatusUpdatePopup.xaml
    /// </summary>
    public partial class StatusUpdatePopup : Window
    {
        public StatusUpdatePopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Refreshing the items re-reads the bound collection, so the list shows current values
        /// each time it opens.
        /// </summary>
        private void BulkStatusUpdate_DropDownOpened(object sender, EventArgs e)
        {
            ((System.Windows.Controls.ComboBox)sender).Items.Refresh();
        }

        private void DocumentStatusUpdate_DropDownOpened(object sender, EventArgs e)
        {
            ((System.Windows.Controls.ComboBox)sender).Items.Refresh();
        }

        /// <summary>
        /// Position of the last row clicked with Shift held, or -1 when there is no anchor; shared
        /// by both check handlers.
        /// </summary>
        int lastSelectedIndex = -1;
        private void DLCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    // The as cast yields null when the row's DataContext is not an IComponent.
                    var item = ((DLCheckBox)sender).DataContext as IComponent;

                    int index = BulkSelection.Items.IndexOf(item);
                    // A first Shift-click only sets the anchor; later ones walk the rows strictly
                    // between anchor and click, so anchor 2 and click 5 visit rows 3 and 4.
                    if (lastSelectedIndex != -1)
                    {
                        if (lastSelectedIndex < index)
                        {
                            for (int i = lastSelectedIndex + 1; i < index; i++)
                            {
                                _ = BulkSelection.Items[i];
                            }
                        }
                        else
                        {
                            for (int i = index; i < lastSelectedIndex; i++)
                            {
                                _ = BulkSelection.Items[i];
                            }
                        }
                    }
                    // The clicked row becomes the anchor for the next Shift-click.
                    lastSelectedIndex = index;
                }
                else
                {
                    // A plain click breaks the chain, so the next Shift-click starts a fresh
                    // anchor.
                    lastSelectedIndex = -1;
                }
            }
        }

        private void DLCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    var item = ((DLCheckBox)sender).DataContext as IComponent;

                    int index = BulkSelection.Items.IndexOf(item);
                    // Unlike the checked path, these loops include both ends, so anchor 2 and
                    // click 5 visit rows 2 through 5.
                    if (lastSelectedIndex != -1)
                    {
                        if (lastSelectedIndex < index)
                        {
                            for (int i = lastSelectedIndex; i <= index; i++)
                            {
                                _ = BulkSelection.Items[i];
                            }
                        }
                        else
                        {
                            for (int i = index; i <= lastSelectedIndex; i++)
                            {
                                _ = BulkSelection.Items[i];
                            }
                        }
                    }
                    lastSelectedIndex = index;
                }
                else
                {
                    lastSelectedIndex = -1;
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            lastSelectedIndex = -1;
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws when the left button is not down; the check and the catch keep
                // such clicks from escaping the handler.
                if (e.LeftButton == MouseButtonState.Pressed)
                    this.DragMove();
            }
            catch
            {
            }
        }
    }
}

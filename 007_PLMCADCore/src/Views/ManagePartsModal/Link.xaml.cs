/*
 * Code-behind for a dialog window that keeps its height tied to a data grid. The left-button
 * handler lets the user drag the window, and the cancel handler closes it. Each time the grid's
 * size changes, the window height is reset to a fixed 176 plus the grid's actual height, kept
 * within MinHeight and MaxHeight.
 */
using System.Windows;
using System.Windows.Media;

namespace PLM_CAD.Core.Views.ManagePartsModal
{
    /// <summary>
    /// Interaction logic for Link.xaml
    /// </summary>
    public partial class Link : Window
    {
        public ScaleTransform ScaleTransform { get; set; } = new ScaleTransform(1, 1);

        public Link()
        {
            InitializeComponent();

            // Subscribing after InitializeComponent means LinkGridControl already exists, and
            // every later grid resize recomputes Height.
            LinkGridControl.SizeChanged += LinkGridControl_SizeChanged;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void LinkGridControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Height = CalculateWindowHeight();
        }

        private double CalculateWindowHeight()
        {
            double dashboardHeight = 176;

            double dataGridHeight = LinkGridControl.ActualHeight;

            // Example: a grid 300 high gives 476 before clamping.
            double totalContentHeight = dashboardHeight + dataGridHeight;

            // Ensure the window doesn't exceed max height or go below min height
            if (totalContentHeight > MaxHeight)
            {
                totalContentHeight = MaxHeight;
            }

            // The minimum check runs after the maximum check, so MinHeight wins if it exceeds
            // MaxHeight.
            if (totalContentHeight < MinHeight)
            {
                totalContentHeight = MinHeight;
            }

            return totalContentHeight;
        }
    }
}

/*
 * Code-behind for a pull-part button icon that switches to a highlighted bitmap on mouse enter and
 * back to the normal bitmap on mouse leave.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for PullPartButton.xaml
    /// </summary>
    public partial class PullPartButton : UserControl
    {
        public PullPartButton()
        {
            InitializeComponent();
        }

        private void Image_MouseEnter(object sender, MouseEventArgs e)
        {
            // The relative URI uses pack component syntax, so the image must be built as a
            // resource of the PLM-CAD.Core assembly.
            Uri uri = new Uri("/PLM-CAD.Core;component/Images/LeftNav/PullPartButton/a-icon-cpn-drag@3x-highlight.png", UriKind.Relative);
            this.PullPartIcon.Source = new BitmapImage(uri);
        }

        private void PullPartIcon_MouseLeave(object sender, MouseEventArgs e)
        {
            Uri uri = new Uri("/PLM-CAD.Core;component/Images/LeftNav/PullPartButton/a-icon-cpn-drag@3x.png", UriKind.Relative);
            this.PullPartIcon.Source = new BitmapImage(uri);
        }



    }
}

/*
 * Code-behind for a releases button image that swaps between highlighted and normal bitmaps as the
 * mouse enters and leaves; neither handler keeps state, so the shown image depends only on the
 * last mouse event.
 */
using Prism.Modularity;
using Prism.Regions;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Unity;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for ReleasesButton.xaml
    /// </summary>
    public partial class ReleasesButton : UserControl
    {

        public ReleasesButton()
        {
            InitializeComponent();
        }

        private void ReleaseButtonImage_MouseEnter(object sender, MouseEventArgs e)
        {
            Uri uri = new Uri("/PLM-CAD.Core;component/Images/LeftNav/ReleasesButton/releases@3x-highlight.png", UriKind.Relative);
            this.ReleaseButtonImage.Source = new BitmapImage(uri);

        }

        private void ReleaseButtonImage_MouseLeave(object sender, MouseEventArgs e)
        {
            // Assigning Source replaces the highlighted bitmap set by the enter handler with the
            // normal one.
            Uri uri = new Uri("/PLM-CAD.Core;component/Images/LeftNav/ReleasesButton/releases@3x.png", UriKind.Relative);
            this.ReleaseButtonImage.Source = new BitmapImage(uri);
        }
    }
}

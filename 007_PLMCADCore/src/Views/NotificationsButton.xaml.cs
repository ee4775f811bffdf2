/*
 * Code-behind for a notifications button image that shows a highlighted bitmap while hovered and
 * the normal bitmap otherwise, loading each from the PLM-CAD.Core assembly's resources through a
 * relative pack URI.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for NotificationsButton.xaml
    /// </summary>
    public partial class NotificationsButton : UserControl
    {


        public NotificationsButton()
        {
            InitializeComponent();
        }

        private void Image_MouseEnter(object sender, MouseEventArgs e)
        {
            Uri uri = new Uri("/PLM-CAD.Core;component/Images/LeftNav/NotificationsButton/notification-highlight@3x.png", UriKind.Relative);
            this.NotificationsImage.Source = new BitmapImage(uri);

        }

        private void Image_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores the normal bitmap, so the highlight lasts only while the pointer is over
            // the image.
            Uri uri = new Uri("/PLM-CAD.Core;component/Images/LeftNav/NotificationsButton/notification@3x.png", UriKind.Relative);
            this.NotificationsImage.Source = new BitmapImage(uri);
        }

    }
}

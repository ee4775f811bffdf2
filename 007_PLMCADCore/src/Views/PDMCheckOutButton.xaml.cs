/*
 * Keeps the check-out button's icon in step with its state: an active image when enabled, an
 * inactive one when disabled, and a highlight while an enabled button is hovered. Enabled changes
 * flow through UpdateCheckOutIcon, which the constructor also calls once so that the first image
 * matches the initial IsEnabled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for PDMCheckOutButton.xaml
    /// </summary>
    public partial class PDMCheckOutButton : UserControl
    {
        public PDMCheckOutButton()
        {
            InitializeComponent();
            CheckOutButton.IsEnabledChanged += CheckOutButton_IsEnabledChanged;
            
            // Initialize the icon based on the current state
            UpdateCheckOutIcon(CheckOutButton.IsEnabled);
        }

        private void CheckOutButton_MouseEnter(object sender, MouseEventArgs e)
        {
            if (CheckOutIcon == null || !CheckOutButton.IsEnabled)
                return;

            CheckOutIcon.Source = new BitmapImage(new Uri("/PLM-CAD.Core;component/Images/MainHeader/CheckOutButton/circle-down-highlight@3x.png", UriKind.Relative));
        }

        private void CheckOutButton_MouseLeave(object sender, MouseEventArgs e)
        {
            if (CheckOutIcon == null || !CheckOutButton.IsEnabled)
                return;

            // Leaving restores the active image, not the inactive one, because this line is only
            // reached while the button is enabled.
            CheckOutIcon.Source = new BitmapImage(new Uri("/PLM-CAD.Core;component/Images/MainHeader/CheckOutButton/circle-down-active@3x.png", UriKind.Relative));
        }

        private void CheckOutButton_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A change raised before the icon element exists is ignored instead of throwing inside
            // UpdateCheckOutIcon.
            if (CheckOutIcon == null)
                return;

            // When the button is enabled/disabled, update the icon accordingly
            UpdateCheckOutIcon((bool)e.NewValue);
        }

        private void UpdateCheckOutIcon(bool isEnabled)
        {
            string iconPath = isEnabled
                ? "/PLM-CAD.Core;component/Images/MainHeader/CheckOutButton/circle-down-active@3x.png"
                : "/PLM-CAD.Core;component/Images/MainHeader/CheckOutButton/circle-down-inactive@3x.png";

            // Each call builds a fresh BitmapImage from a relative pack path that points into the
            // PLM-CAD.Core assembly's resources.
            CheckOutIcon.Source = new BitmapImage(new Uri(iconPath, UriKind.Relative));
        }
    }
}

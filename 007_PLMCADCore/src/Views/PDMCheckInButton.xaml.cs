/*
 * Swaps the check-in button's icon image between active, highlighted and inactive versions as the
 * pointer moves over it and as the button is enabled or disabled. The constructor sets the icon
 * for the starting state and then follows enabled changes, and hovering only acts while the button
 * is enabled, so it never replaces the inactive icon.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace PLM_CAD.Core.Views
{
    public partial class PDMCheckInButton : UserControl
    {
        public PDMCheckInButton()
        {
            InitializeComponent();
            // Subscribing after InitializeComponent matters because the named button only exists
            // once the markup has been loaded.
            CheckInButton.IsEnabledChanged += CheckInButton_IsEnabledChanged;
            
            // Initialize the icon based on the current state
            UpdateCheckInIcon(CheckInButton.IsEnabled);
        }

        private void CheckInButton_MouseEnter(object sender, MouseEventArgs e)
        {
            // A disabled button keeps its inactive icon; without this check, hovering would show
            // the highlight image.
            if (CheckInIcon == null || !CheckInButton.IsEnabled)
                return;

            CheckInIcon.Source = new BitmapImage(new Uri("/PLM-CAD.Core;component/Images/MainHeader/CheckInButton/circle-up-highlight@3x.png", UriKind.Relative));
        }

        private void CheckInButton_MouseLeave(object sender, MouseEventArgs e)
        {
            if (CheckInIcon == null || !CheckInButton.IsEnabled)
                return;

            CheckInIcon.Source = new BitmapImage(new Uri("/PLM-CAD.Core;component/Images/MainHeader/CheckInButton/circle-up-active@3x.png", UriKind.Relative));
        }

        private void CheckInButton_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (CheckInIcon == null)
                return;

            // When the button is enabled/disabled, update the icon accordingly
            UpdateCheckInIcon((bool)e.NewValue);
        }

        /// <summary>
        /// There is no null check here, so this relies on being called after InitializeComponent
        /// has created CheckInIcon.
        /// </summary>
        private void UpdateCheckInIcon(bool isEnabled)
        {
            string iconPath = isEnabled
                ? "/PLM-CAD.Core;component/Images/MainHeader/CheckInButton/circle-up-active@3x.png"
                : "/PLM-CAD.Core;component/Images/MainHeader/CheckInButton/circle-up-inactive@3x.png";

            CheckInIcon.Source = new BitmapImage(new Uri(iconPath, UriKind.Relative));
        }
    }
}

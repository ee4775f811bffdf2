/*
 * Keeps the sync button's icon in step with its enabled state and mouse hover. The constructor
 * sets the starting icon and then follows IsEnabled changes through UpdateSyncIcon. The mouse
 * handlers swap between hover and enabled images only while the button is enabled.
 */
#nullable enable
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for PDMSyncButton.xaml
    /// </summary>
    public partial class PDMSyncButton : UserControl
    {
        public PDMSyncButton()
        {
            // Must run first, since SyncButton and SyncIcon come from the XAML and the next lines
            // use both.
            InitializeComponent();
            
            // Subscribe to IsEnabled changes to handle initial state and future changes
            SyncButton.IsEnabledChanged += SyncButton_IsEnabledChanged;
            
            // Set initial icon state
            UpdateSyncIcon(SyncButton.IsEnabled);
        }

        private void SyncButton_MouseEnter(object sender, MouseEventArgs e)
        {
            // A disabled button keeps its disabled image, so hover swaps are skipped.
            if (SyncIcon == null || !SyncButton.IsEnabled)
                return;
                
            // Change to hover state
            SyncIcon.Source = new BitmapImage(new Uri("/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-download-line-hover@3x.png", UriKind.Relative));
        }

        private void SyncButton_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restoring the enabled image is correct only because this guard has confirmed the
            // button is enabled.
            if (SyncIcon == null || !SyncButton.IsEnabled)
                return;
                
            // Return to enabled state
            SyncIcon.Source = new BitmapImage(new Uri("/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-download-line-enabled@3x.png", UriKind.Relative));
        }

        private void SyncButton_IsEnabledChanged(object? sender, DependencyPropertyChangedEventArgs e)
        {
            if (SyncIcon == null)
                return;
                
            // NewValue holds the new IsEnabled value as a boxed bool, so going to false selects
            // the disabled image.
            UpdateSyncIcon((bool)e.NewValue!);
        }

        private void UpdateSyncIcon(bool isEnabled)
        {
            string iconUri = isEnabled 
                ? "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-download-line-enabled@3x.png"
                : "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-download-line-disabled@3x.png";
                
            // SyncIcon is not checked here; each shown caller either runs after
            // InitializeComponent or has already checked it.
            SyncIcon.Source = new BitmapImage(new Uri(iconUri, UriKind.Relative));
        }
    }
}

/*
 * Code-behind for a left-navigation manage-parts button that swaps its image between a highlighted
 * and a normal bitmap as the mouse enters and leaves. Both handlers build a relative pack URI into
 * the PLM-CAD.Core assembly's resources and assign a new BitmapImage each time.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using PLM_CAD.Core.ViewModels;
using Prism.Modularity;
using Prism.Regions;
using Unity;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for ManagePartsButton.xaml
    /// </summary>
    public partial class ManagePartsButton : UserControl
    {
        public ManagePartsButton()
        {
            InitializeComponent();
        }

        private void ManagePartsButtonImage_MouseEnter(object sender, MouseEventArgs e)
        {
            Uri uri = new Uri("/PLM-CAD.Core;component/Images/LeftNav/ManagePartsButton/manage-parts@3x-highlight.png", UriKind.Relative);
            this.ManagePartsButtonImage.Source = new BitmapImage(uri);

        }

        private void ManagePartsButtonImage_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving restores the unhighlighted image, so this handler and the enter handler must
            // stay paired.
            Uri uri = new Uri("/PLM-CAD.Core;component/Images/LeftNav/ManagePartsButton/manage-parts@3x.png", UriKind.Relative);
            this.ManagePartsButtonImage.Source = new BitmapImage(uri);
        }

        private void OpenModal_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}

/*
 * Code-behind for a logo button whose click opens the client base URL held in its view model's
 * application settings.
 */
using PLM_CAD.Core.ViewModels;
using Prism.Modularity;
using Prism.Regions;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Unity;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for LogoButton.xaml
    /// </summary>
    public partial class LogoButton : UserControl
    {

        public LogoButton()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The cast throws InvalidCastException if the element's DataContext is not a
            // LogoButtonViewModel.
            Process.Start(((LogoButtonViewModel)CynoviaLogoButton.DataContext).ApplicationSettings.CynoviaClientBaseUrl);
        }
    }
}

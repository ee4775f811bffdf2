using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for SettingsButton.xaml
    /// </summary>
    public partial class SettingsButton : UserControl
    {
        /// <summary>
        /// The XAML holds the whole button; nothing runs here after loading it.
        /// </summary>
        public SettingsButton()
        {
            InitializeComponent();
        }
    }
}

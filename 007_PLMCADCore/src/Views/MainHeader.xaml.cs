using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for MainHeader.xaml
    /// </summary>
    public partial class MainHeader : UserControl
    {
        /// <summary>
        /// Layout and bindings come entirely from the XAML loaded here.
        /// </summary>
        public MainHeader()
        {
            InitializeComponent();
        }
    }
}

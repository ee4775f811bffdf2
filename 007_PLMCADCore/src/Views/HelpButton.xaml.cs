using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for HelpButton.xaml
    /// </summary>
    public partial class HelpButton : UserControl
    {
        /// <summary>
        /// Only loads the XAML-defined content; no event handlers live here.
        /// </summary>
        public HelpButton()
        {
            InitializeComponent();
        }
    }
}

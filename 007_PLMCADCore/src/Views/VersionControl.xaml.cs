using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for VersionControl.xaml
    /// </summary>
    public partial class VersionControl : UserControl
    {
        /// <summary>
        /// All content and behaviour for this view are declared in its XAML.
        /// </summary>
        public VersionControl()
        {
            InitializeComponent();
        }
    }
}

using System.Windows;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Release window; TreeViewReleaseButtonViewModel is its DataContext and closes it.
    /// </summary>
    public partial class ReleasePopup : Window
    {
        public ReleasePopup()
        {
            InitializeComponent();
        }
    }
}

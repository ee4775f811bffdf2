using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Opens the release window.
    /// </summary>
    public partial class TreeViewReleaseButton : UserControl
    {
        public TreeViewReleaseButton()
        {
            InitializeComponent();
        }
    }
}

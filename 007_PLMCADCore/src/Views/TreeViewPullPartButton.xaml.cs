using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Opens the pull part numbers window.
    /// </summary>
    public partial class TreeViewPullPartButton : UserControl
    {
        public TreeViewPullPartButton()
        {
            InitializeComponent();
        }
    }
}

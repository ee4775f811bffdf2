using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Opens the status update window.
    /// </summary>
    public partial class TreeViewStatusButton : UserControl
    {
        public TreeViewStatusButton()
        {
            InitializeComponent();
        }
    }
}

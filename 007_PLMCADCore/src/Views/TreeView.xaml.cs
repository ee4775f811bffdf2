using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// The rows of the loaded assembly, filtered by the header search.
    /// </summary>
    public partial class TreeView : UserControl
    {
        public TreeView()
        {
            InitializeComponent();
        }
    }
}

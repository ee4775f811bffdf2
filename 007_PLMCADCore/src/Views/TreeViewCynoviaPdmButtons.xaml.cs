using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Check-in and check-out of the rows checked in the tree.
    /// </summary>
    public partial class TreeViewCynoviaPdmButtons : UserControl
    {
        public TreeViewCynoviaPdmButtons()
        {
            InitializeComponent();
        }
    }
}

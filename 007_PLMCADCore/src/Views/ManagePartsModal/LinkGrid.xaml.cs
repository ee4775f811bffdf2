using System.Windows.Controls;

namespace PLM_CAD.Core.Views.ManagePartsModal
{
    /// <summary>
    /// Search results of the link dialog over a LinkGridViewModel.
    /// </summary>
    public partial class LinkGrid : UserControl
    {
        public LinkGrid()
        {
            InitializeComponent();
        }
    }
}

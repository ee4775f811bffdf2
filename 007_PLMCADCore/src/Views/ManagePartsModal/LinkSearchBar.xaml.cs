using System.Windows.Controls;

namespace PLM_CAD.Core.Views.ManagePartsModal
{
    /// <summary>
    /// Search box of the link dialog over a LinkSearchBarViewModel.
    /// </summary>
    public partial class LinkSearchBar : UserControl
    {
        public LinkSearchBar()
        {
            InitializeComponent();
        }
    }
}

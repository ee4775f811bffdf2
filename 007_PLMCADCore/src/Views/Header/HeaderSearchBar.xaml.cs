using System.Windows.Controls;

namespace PLM_CAD.Core.Views.Header
{
    /// <summary>
    /// The header's search box: the search bar view bound to the one header search bar view model.
    /// </summary>
    public partial class HeaderSearchBar : UserControl
    {
        public HeaderSearchBar()
        {
            InitializeComponent();
        }
    }
}

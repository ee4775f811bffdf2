using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Checks or unchecks every row of the tree or of the grid, whichever is shown.
    /// </summary>
    public partial class SelectAllCheckBox : UserControl
    {
        public SelectAllCheckBox()
        {
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Opens the variants dialog.
    /// </summary>
    public partial class VariantsButton : UserControl
    {
        public VariantsButton()
        {
            InitializeComponent();
        }
    }
}

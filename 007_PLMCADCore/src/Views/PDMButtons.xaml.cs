using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// The header's check-out, check-in and sync buttons, shown when the company's PDM is the cloud one.
    /// </summary>
    public partial class PDMButtons : UserControl
    {
        public PDMButtons()
        {
            InitializeComponent();
        }
    }
}

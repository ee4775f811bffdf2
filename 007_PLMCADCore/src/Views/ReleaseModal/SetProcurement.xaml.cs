using System.Windows;

namespace PLM_CAD.Core.Views.ReleaseModal
{
    /// <summary>
    /// Set Procurement dialog; the modal factory opens it with no view model.
    /// </summary>
    public partial class SetProcurement : Window
    {
        public SetProcurement()
        {
            InitializeComponent();
        }
    }
}

using System.Windows;

namespace PLM_CAD.Core.Views.ManagePartsModal
{
    /// <summary>
    /// Manage Parts dialog; its DataContext is the ManagePartsModalViewModel the modal factory sets.
    /// </summary>
    public partial class ManagePartsModalView : Window
    {
        public ManagePartsModalView()
        {
            InitializeComponent();
        }
    }
}

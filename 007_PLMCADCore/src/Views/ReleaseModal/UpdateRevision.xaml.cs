using System.Windows;

namespace PLM_CAD.Core.Views.ReleaseModal
{
    /// <summary>
    /// Update Revision dialog; the modal factory opens it with no view model.
    /// </summary>
    public partial class UpdateRevision : Window
    {
        public UpdateRevision()
        {
            InitializeComponent();
        }
    }
}

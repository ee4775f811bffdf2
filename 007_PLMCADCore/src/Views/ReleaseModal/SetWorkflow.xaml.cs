using System.Windows;

namespace PLM_CAD.Core.Views.ReleaseModal
{
    /// <summary>
    /// Set Workflow dialog; the modal factory opens it with no view model.
    /// </summary>
    public partial class SetWorkflow : Window
    {
        public SetWorkflow()
        {
            InitializeComponent();
        }
    }
}

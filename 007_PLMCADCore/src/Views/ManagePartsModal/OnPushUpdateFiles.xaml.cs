using System.Windows;

namespace PLM_CAD.Core.Views.ManagePartsModal
{
    /// <summary>
    /// Mandatory out-of-date files dialog over a GetLatestViewModel.
    /// </summary>
    public partial class OnPushUpdateFiles : Window
    {
        public OnPushUpdateFiles()
        {
            InitializeComponent();
        }
    }
}

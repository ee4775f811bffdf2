using System.Windows;

namespace PLM_CAD.Core.Views.ManagePartsModal
{
    /// <summary>
    /// Skippable out-of-date files dialog over a GetLatestViewModel.
    /// </summary>
    public partial class OnLoginUpdateFiles : Window
    {
        public OnLoginUpdateFiles()
        {
            InitializeComponent();
        }
    }
}

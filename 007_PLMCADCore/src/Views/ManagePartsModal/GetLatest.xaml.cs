using System.Windows;

namespace PLM_CAD.Core.Views.ManagePartsModal
{
    /// <summary>
    /// Get Latest dialog over a GetLatestViewModel, which closes it through its Window once the files are updated.
    /// </summary>
    public partial class GetLatest : Window
    {
        public GetLatest()
        {
            InitializeComponent();
        }
    }
}

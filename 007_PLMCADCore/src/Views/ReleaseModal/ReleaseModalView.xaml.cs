using System.Windows;

namespace PLM_CAD.Core.Views.ReleaseModal
{
    /// <summary>
    /// Release dialog; its DataContext is the ReleaseModalViewModel the modal factory sets.
    /// </summary>
    public partial class ReleaseModalView : Window
    {
        public ReleaseModalView()
        {
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for RevisionControlPopup.xaml
    /// </summary>
    public partial class RevisionControlPopup : UserControl
    {
        public RevisionControlPopup()
        {
            // Builds the popup from XAML; named controls are null before this call.
            InitializeComponent();
        }
    }
}

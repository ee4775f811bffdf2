using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for SaveAsRevisionPopup.xaml
    /// </summary>
    public partial class SaveAsRevisionPopup : UserControl
    {
        public SaveAsRevisionPopup()
        {
            // Builds the popup from XAML; named controls are null before this call.
            InitializeComponent();
        }
    }
}

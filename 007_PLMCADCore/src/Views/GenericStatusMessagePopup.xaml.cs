using System.Windows;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// A message window with an icon; its DataContext is a GenericStatusMessagePopupViewModel set by
    /// whoever opens it.
    /// </summary>
    public partial class GenericStatusMessagePopup : Window
    {
        public GenericStatusMessagePopup()
        {
            InitializeComponent();
        }
    }
}

using CommonServiceLocator;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.ViewModels;
using System.Windows;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Pull part window over a PullPartPopupViewModel; its table works on the same shared popup
    /// manager through a PullPartPopupTableViewModel.
    /// </summary>
    public partial class PullPartPopup : Window
    {
        public PullPartPopup()
        {
            InitializeComponent();
            Table.DataContext = new PullPartPopupTableViewModel(ServiceLocator.Current.GetInstance<IPopupManager>());
        }
    }
}

/*
 * View model for the shell that only forwards the container to ViewModelBase.
 */
using Unity;

namespace PLM_CAD.Core.ViewModels
{
    public class ShellViewModel : ViewModelBase
    {
        public ShellViewModel(IUnityContainer container) : base(container)
        {
        }
    }
}

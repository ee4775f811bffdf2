/*
 * Bindable view model for the loading state, with only an empty constructor and nothing else.
 */
using Prism.Mvvm;

namespace PLM_CAD.Core.ViewModels
{
    public class AssemblyTabLoadingViewModel : BindableBase
    {
        #region Constructor(s)

        public AssemblyTabLoadingViewModel()
        {

        }

        #endregion
    }
}

/*
 * A bindable view model with no state, commands or subscriptions; it has only an empty
 * constructor.
 */
using Prism.Mvvm;


namespace PLM_CAD.Core.ViewModels
{
    public class AssemblyTabDefaultViewModel : BindableBase
    {
        public AssemblyTabDefaultViewModel()
        {
        }
    }
}

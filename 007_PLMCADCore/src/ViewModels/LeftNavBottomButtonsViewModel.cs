/*
 * A bindable view model with no properties, commands or event subscriptions; it has only an empty
 * constructor.
 */
using Prism.Commands;
using Prism.Mvvm;


namespace PLM_CAD.Core.ViewModels
{
    public class LeftNavBottomButtonsViewModel : BindableBase
    {
        public LeftNavBottomButtonsViewModel()
        {
        }
    }
}

/*
 * Gives view models a navigation command that takes a URL string, and a settable WPF window
 * reference.
 */
using Prism.Commands;
using System.Windows;

namespace PLM_CAD.Core.ViewModels
{
    public interface IViewModelBase
    {
        DelegateCommand<string> NavigateToUrlCommand { get; set; }
        Window Window { get; set; }
    }
}

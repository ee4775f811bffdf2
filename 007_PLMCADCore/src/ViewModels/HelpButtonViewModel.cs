/*
 * Exposes one command that hands a fixed help page address to Process.Start.
 */
using Prism.Commands;
using Prism.Mvvm;
using System.Diagnostics;

namespace PLM_CAD.Core.ViewModels
{
    public class HelpButtonViewModel : BindableBase
    {
        public HelpButtonViewModel()
        {
            NavigateToUrlCommand = new DelegateCommand(() =>
            {
                Process.Start("https://support.example/hc/en-us");
            });
        }

        public DelegateCommand NavigateToUrlCommand { get; set; }
    }
}

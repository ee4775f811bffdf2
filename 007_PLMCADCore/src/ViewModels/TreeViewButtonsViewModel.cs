/*
 * Bindable view model with only a parameterless constructor. It holds no state and no commands, so
 * binding to it changes nothing.
 */
using Cynovia.MixPanel.Client;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Repositories;
using PLM_CAD.Core.Views;
using Prism.Commands;
using Prism.Mvvm;
using Unity;

namespace PLM_CAD.Core.ViewModels
{
    public class TreeViewButtonsViewModel : BindableBase
    {
        public TreeViewButtonsViewModel(){}
    }
}

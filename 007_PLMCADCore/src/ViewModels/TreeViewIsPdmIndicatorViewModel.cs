/*
 * Holds the component manager passed to its constructor and exposes it through a read-only
 * property, with no other state or behaviour.
 */
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm;
using Prism.Mvvm;
using System.Windows;
using Unity;

namespace PLM_CAD.Core.ViewModels
{
    public class TreeViewIsPdmIndicatorViewModel
    {
        public TreeViewIsPdmIndicatorViewModel(IComponentManager componentManager)
        {
            ComponentManager = componentManager;
        }

        public IComponentManager ComponentManager { get; }
    }
}

/*
 * Exposes a sync command for the tree popup and holds the popup view model and component manager
 * passed to its constructor; the command is created lazily on first read and can always execute.
 */
using Cynovia.PlmApi;
using PLM_CAD.Core.Models.Components;
using Prism.Commands;

namespace PLM_CAD.Core.ViewModels
{
    public class TreeViewSyncButtonViewModel
    {
        private DelegateCommand syncCommand;

        public TreeViewSyncButtonViewModel(TreeViewPopupViewModel cardPopupViewModel, IComponentManager componentManager)
        {
            CardPopupViewModel = cardPopupViewModel;
            ComponentManager = componentManager;
        } 


        public DelegateCommand SyncCommand => syncCommand ?? (syncCommand = new DelegateCommand(ExecuteCheckStatusCommand, () => true));

        public IComponentManager ComponentManager { get; }
        public TreeViewPopupViewModel CardPopupViewModel { get; }

        private async void ExecuteCheckStatusCommand()
        {
        }
    }
}

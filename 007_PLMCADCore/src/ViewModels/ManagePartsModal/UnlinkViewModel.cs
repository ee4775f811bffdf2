/*
 * Backs the unlink dialog with three commands that work over the items handed to Initialize. Local
 * unlink clears each item's custom properties and its Cpn, Id, Status and Category, then updates
 * its read-only state through the component repository, without calling the gateway. The other two
 * commands do the same clearing, but only for items that have a metadata ID, and only after
 * calling the gateway to unlink and, for one of them, delete the component. Each command publishes
 * VariantModalRefreshCategoryEnabled when it ends, and the errors collected decide whether
 * RequestClose fires.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using GraphQLCodeGen.Types;
using NLog;
using PLM_CAD.Core.Commands;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Repositories;
using Prism.Events;
using Prism.Mvvm;
using Unity;
using Cynovia.MixPanel.Client;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    /*XAML model for unlinking the checked components, locally or in Cynovia*/
    public class UnlinkViewModel : BindableBase
    {
        protected NLog.ILogger Logger { get; set; }
        public event EventHandler RequestClose;
        /// <summary>
        /// The services below are resolved from this container on every access instead of being
        /// stored.
        /// </summary>
        private IUnityContainer container;

        #region Injected
        private IGatewayClient gatewayClient
        {
            get { return container.Resolve<IGatewayClient>(); }
        }
        private IMixPanelClient mixPanelClient
        {
            get { return container.Resolve<IMixPanelClient>(); }
        }
        private IEventAggregator eventAggregator
        {
            get { return container.Resolve<IEventAggregator>(); }
        }

        private IComponentRepo componentRepo
        {
            get { return container.Resolve<IComponentRepo>(); }
        }
        #endregion

        public UnlinkViewModel(IUnityContainer container)
        {
            Logger = NLog.LogManager.GetCurrentClassLogger();
            this.container = container;
        }

        /// <summary>
        /// Holds the sequence itself, so the handlers enumerate it when a command runs, not when
        /// Initialize is called. Initialize must run before any command executes.
        /// </summary>
        IEnumerable<IComponentGridItemViewModel> checkedItems;
        public void Initialize(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            this.checkedItems = checkedItems;
        }

        ICommand _unlinkCommand;
        public ICommand UnlinkCommand 
        {
            get
            {
                // Created on the first read and returned on every later read; the other two
                // commands follow the same pattern.
                if (_unlinkCommand == null)
                    _unlinkCommand = new RelayCommand(UnlinkItems);

                return _unlinkCommand;
            }
        }

        ICommand _unlinkAndDeleteCommand;
        public ICommand UnlinkAndDeleteCommand
        {
            get
            {
                if (_unlinkAndDeleteCommand == null)
                    _unlinkAndDeleteCommand = new RelayCommand(UnlinkAndDeleteItems);

                return _unlinkAndDeleteCommand;
            }
        }

        ICommand _unlinkLocalCommand;
        public ICommand UnlinkLocalCommand 
        {
            get
            {
                if (_unlinkLocalCommand == null)
                    _unlinkLocalCommand = new RelayCommand(UnlinkLocalItems);

                return _unlinkLocalCommand;
            }
        }

        /// <summary>
        /// Works on every checked item, linked or not, and never contacts the server. A failure is
        /// recorded and the loop moves on, so items processed before it stay unlinked locally.
        /// </summary>
        private void UnlinkLocalItems(object obj)
        {
            StringBuilder errorMessages = new StringBuilder();

            foreach (var item in checkedItems)
            {
                try
                {
                    item.Config.Metadata.ClearCustomProperties(true);

                    item.Cpn = null;
                    item.Id = null;
                    item.Status = null;
                    item.Category = null;

                    componentRepo.UnlinkUpdateReadOnlyState(item.Config);
                }
                catch (Exception ex)
                {
                    string errorMessage = "Exception during unlink local for " + item.Name + ": " + ex.Message;
                    Logger.Error(ex, errorMessage);
                    errorMessages.AppendLine(errorMessage);
                }
            }

            // Any failure keeps the dialog open and shows all collected messages in a single box.
            // The refresh event below is published in both cases.
            if (errorMessages.Length > 0)
                MessageBox.Show(errorMessages.ToString(), "Unlink Local Error", MessageBoxButton.OK, MessageBoxImage.Error);
            else
                RequestClose?.Invoke(this, EventArgs.Empty); //closes dialog without error

            eventAggregator.GetEvent<VariantModalRefreshCategoryEnabled>().Publish();
        }

        /// <summary>
        /// Items without a metadata ID are skipped without a message. For a linked item the gateway
        /// unlink and delete run before the local fields are cleared, because item.Id is set to
        /// null afterwards. If either gateway call throws, that item's local clearing is skipped
        /// and the error is collected.
        /// </summary>
        private void UnlinkAndDeleteItems(object obj)
        {
            StringBuilder errorMessages = new StringBuilder();

            foreach (var item in checkedItems)
            {
                try
                {
                    if (item.Config.Metadata.ID != null)
                    {
                        Logger.Info("Unlinking and Deleting in Cynovia for " + item.Config.Metadata.ID + " to " + item.Config.Metadata.Name);

                        // The analytics call is not awaited, so the loop goes on without waiting
                        // for it.
                        mixPanelClient.SendGenericMessageAsync("Unlink and Delete", new Dictionary<string, object>
                        {
                            { "Component ID", item.Id }
                        });

                        gatewayClient.UnlinkComponent(item.Id);
                        gatewayClient.DeleteComponent(item.Id);

                        item.Config.Metadata.ClearCustomProperties(true);

                        item.Cpn = null;
                        item.Id = null;
                        item.Status = null;
                        item.Category = null;

                        componentRepo.UnlinkUpdateReadOnlyState(item.Config);
                    }
                }
                catch (Exception ex)
                {
                    string errorMessage = "Exception Unlinking in Cynovia for " + item.Config.Metadata.ID + ": " + ex.Message;
                    Logger.Error(ex, errorMessage);
                    errorMessages.AppendLine(errorMessage);
                }
            }

            if (errorMessages.Length > 0)
                MessageBox.Show(errorMessages.ToString(), "Unlink & Delete Error", MessageBoxButton.OK, MessageBoxImage.Error);
            else
                RequestClose?.Invoke(this, EventArgs.Empty); //closes dialog without error

            eventAggregator.GetEvent<VariantModalRefreshCategoryEnabled>().Publish();
        }

        /// <summary>
        /// Works like unlink-and-delete without the delete call, except that failures are only
        /// logged. The dialog closes whatever happens and no error box is shown.
        /// </summary>
        private void UnlinkItems(object obj)
        {
            foreach (var item in checkedItems)
            {
                try
                {
                    // Items with no metadata ID are left untouched.
                    if(item.Config.Metadata.ID != null)
                    {
                        mixPanelClient.SendGenericMessageAsync("Unlink", new Dictionary<string, object>
                        {
                            {"Component ID", item.Id }
                        });

                        gatewayClient.UnlinkComponent(item.Id);
                        item.Config.Metadata.ClearCustomProperties(true);

                        item.Cpn = null;
                        item.Id = null;
                        item.Category = null;
                        item.Status = null;

                        componentRepo.UnlinkUpdateReadOnlyState(item.Config);
                    }
                }
                catch (Exception ex)
                {
                    string errorMessage = "Exception Unlinking in Cynovia for " + item.Config.Metadata.ID + ": " + ex.Message;
                    Logger.Error(ex, errorMessage);
                }
            }

            RequestClose?.Invoke(this, EventArgs.Empty); //closes dialog without error

            //Refresh category dropdown
            eventAggregator.GetEvent<VariantModalRefreshCategoryEnabled>().Publish();
        }
    }
}

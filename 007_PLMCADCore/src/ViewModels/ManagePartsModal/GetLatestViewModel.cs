/*
 * Refreshes the checked parts of the manage-parts grid from the Cynovia API with one batch query,
 * then applies each returned component to its matching grid item. Initialize must be called with
 * the checked items before GetLatest runs, because GetLatest reads CheckedItems both for the query
 * ids and for the matching. For each component, a vendor-link check decides between two paths:
 * clear the custom properties, or update the metadata, the item, the file name and the next
 * status. Each component runs in its own try block, so one failure does not stop the rest.
 * Afterwards a usage event is sent, a success box is shown and the window is closed; API errors or
 * a null response are reported instead.
 */
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using Cynovia.MixPanel.Client;
using NLog;
using PLM_CAD.Core.Commands;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Unity;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    public class GetLatestViewModel : ViewModelBase
    {
        private int outOfDataComponentCount;

        public IUnityContainer Container { get; }

        /// <summary>
        /// Each of these service properties calls Container.Resolve on every read instead of
        /// caching the instance.
        /// </summary>
        public ICynoviaGraphQlClient GraphQlClient => Container.Resolve<ICynoviaGraphQlClient>();

        public IGatewayClient GatewayClient => Container.Resolve<IGatewayClient>();

        public IMixPanelClient MixPanelClient => Container.Resolve<IMixPanelClient>();

        public ICompanySettings CompanySettings => Container.Resolve<ICompanySettings>();

        public IApplicationSettings ApplicationSettings => Container.Resolve<IApplicationSettings>();

        public IUser User => Container.Resolve<IUser>();

        protected NLog.ILogger Logger { get; set; }

        /// <summary>
        /// The count is stored in the field outOfDataComponentCount, and SetProperty raises change
        /// notification only when the value differs.
        /// </summary>
        public int OutOfDateComponentCount
        {
            get
            {
                return outOfDataComponentCount;
            }
            set
            {
                SetProperty(ref outOfDataComponentCount, value);
            }
        }

        public IEnumerable<IComponentGridItemViewModel> CheckedItems { get; set; }

        /// <summary>
        /// Only the container is kept, and services are reached through the container-backed
        /// properties above. The out-of-date count defaults to 0.
        /// </summary>
        public GetLatestViewModel(IUnityContainer container, ICynoviaGraphQlClient cynoviaGraphQlClient, IGatewayClient gatewayClient, ICompanySettings companySettings, IUser user, int componentsOutOfDate = 0)
        {
            Container = container;
            Logger = LogManager.GetCurrentClassLogger();
            OutOfDateComponentCount = componentsOutOfDate;
        }

        public void Initialize(IEnumerable<IComponentGridItemViewModel> componentGridItemViewModels)
        {
            CheckedItems = componentGridItemViewModels;
        }

        /// <summary>
        /// A new RelayCommand is built on every read of this property, and it can always execute.
        /// </summary>
        public ICommand GetLatestCommand => new RelayCommand(obj => GetLatest(), obj => true);


        public async void GetLatest()
        {
            // This is a deferred query over CheckedItems. It is enumerated by the API call and
            // again if the ids are joined into the null-response message.
            var ids = CheckedItems.Select(ci => ci.Id);
            var foundComps = await GraphQlClient.GetComponentByIds(ids);
            // This branch is taken only when the response carries component data. When data is
            // present, any Errors on the response are not examined.
            if (foundComps != null && foundComps.Data != null && foundComps.Data.componentsByIds != null)
            {

                foreach (var newData in foundComps.Data.componentsByIds)
                {
                    try
                    {
                        // Components are matched to grid items by Id. A returned component with no
                        // match is logged and reported, and the loop moves on.
                        var matchingItem = CheckedItems.FirstOrDefault(ci => ci.Id == newData.id);
                        if (matchingItem != null)
                        {
                            bool allAssetsExist = true;

                            // The flag starts as true, and the vendor check's return value
                            // replaces it.
                            allAssetsExist = matchingItem.Config.CheckVendorIsStillLinked(allAssetsExist, newData);


                            // When the check fails, the custom properties are cleared and the
                            // metadata, item, rename and status steps are all skipped for this
                            // component.
                            if (!allAssetsExist)
                            {
                                // Delete the custom properties associated with the file
                                matchingItem.Config.Metadata.ClearCustomProperties(true);
                                continue;
                            }
                            
                            // Metadata is awaited before the item itself is updated from the same
                            // component data.
                            await matchingItem.Config.Metadata.Update(newData);
                            matchingItem.Update(newData);
                            
                            // A rename happens only when the company setting is on and the local
                            // file name without its extension differs from the CPN display value.
                            // For example, bracket.sldprt with CPN 100-0001 is renamed, while
                            // 100-0001.sldprt is left alone.
                            if (CompanySettings.ShouldRenameFileToCpn && Path.GetFileNameWithoutExtension(matchingItem.Config.Document.LocalPath) != newData.cpn.displayValue)
                            {
                                matchingItem.Config.RenameFileToCPNIfEnabled(matchingItem.Config.Document.LocalPath);
                            }
                        
                            // update NextStatus if the PreviousStatus comes back greater than the NextStatus.
                            var previousStatus = matchingItem.Status.ToCynoviaStatus();
                            // Both statuses are read after matchingItem.Update, so they reflect
                            // the updated item, and they are compared in Status enum order.
                            var nextStatus = matchingItem.NextStatus.ToCynoviaStatus();
                            if (previousStatus > nextStatus)
                            {
                                // Only a higher previous status moves NextStatus up, stored
                                // through its description; an equal or lower one leaves NextStatus
                                // as it was.
                                matchingItem.NextStatus = previousStatus.GetDescription();
                            }

                        }
                        else
                        {
                            Logger.Error($"Checked Item not found for ID: {newData.id} Name: {newData.name}");
                            MessageBox.Show($"{newData.name} was not updated, matching component was not found", "Get Latest Error");
                        }

                    }
                    catch (Exception ex)
                    {
                        // Failures are caught for this component only: the message and stack trace
                        // are logged, and the loop continues with the next component.
                        Logger.Error($"Get Latest threw an exception updating the file: {newData?.name} Message: {ex.Message} Stack Trace: {ex.StackTrace}");
                        MessageBox.Show($"{newData.name} was not updated, exception occurred during the update. Please check the log file for more information.", "Get Latest Error");
                    }
                }

                try
                {
                    // The count covers all checked items, not only the components that were
                    // updated.
                    var properties = new Dictionary<string, object>
                    {
                        { "Item Count", CheckedItems.Count() }
                    };
                    // A telemetry failure is only logged and does not block the success message.
                    await MixPanelClient.SendGenericMessageAsync("Get Latest", properties);
                }
                catch (Exception ex)
                {
                    Logger.Error($"Exception submitting mix panel event. {ex.Message} Stack Trace: {ex.StackTrace}");
                }

                // The success box appears whenever the API returned component data, even if some
                // components were skipped or failed above. The window closes once the user
                // confirms with OK.
                if (MessageBox.Show("Get latest was successful.", "Success", MessageBoxButton.OK, MessageBoxImage.Asterisk) == MessageBoxResult.OK)
                    Window.Close();
            }
            else if(foundComps?.Errors != null)
            {
                Logger.Error($"Get Components By Ids Returned these errors: {string.Join(" , ", foundComps.Errors.Select(e => e.Message))}");
                MessageBox.Show($"Components were not updated, Cynovia API responded with these errors: {string.Join(" , ", foundComps.Errors.Select(e => e.Message))}", "Get Latest Error");
            }
            else
            {
                // Neither data nor errors came back, so the requested ids are listed instead.
                Logger.Error($"Get Components By Ids Returned null for IDs: {string.Join(" , ", ids)}");
                MessageBox.Show($"Components were not updated, Cynovia API response was null for these ids: {string.Join(" , ", ids)}", "Get Latest Error");
            }
        }
    }
}

/*
 * Backs the "Auto Link" header button of the manage-parts grid, which matches checked parts to
 * existing components by name or CPN and links them to the CAD application. UpdateIsEnabled reads
 * the grid's checked items and company settings to set IsEnabled and fill DisabledReasons with
 * tooltip text. DoAction runs one gateway search per item through TaskHelper.ProcessTasks, then
 * for each hit whose name or CPN overlaps the item name it links or refreshes the item's metadata
 * and file name. Failures gather in a dictionary shared by the callbacks and are shown in one
 * message box once processing ends.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using Prism.Commands;
using PLM_CAD.Core.Models;
using SelectQuery = PLM_CAD.Core.ViewModels.ManagePartsModal.IManagePartsGridViewModel;
using Components = PLM_CAD.Core.ViewModels.ManagePartsModal.IComponentGridItemViewModel;
using GraphQLCodeGen;
using GraphQLCodeGen.GatewayTypes;
using PLM_CAD.Core.Helpers;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.CynoviaPdm;
using PLM_CAD.Core.Enum_e;
using Logger = NLog.Logger;

namespace PLM_CAD.Core.ViewModels.Buttons
{
    /// <summary>
    /// The button's title and icons are fixed; its behaviour comes from the enable rules and the
    /// linking action below.
    /// </summary>
    public class AutoLinkHeaderButtonViewModel : HeaderButtonViewModel
    {
        /// <summary>
        /// The container and grid go to the base class, which exposes the grid as
        /// ManagePartsGridViewModel for both members below.
        /// </summary>
        public AutoLinkHeaderButtonViewModel(
            IUnityContainer container,
            SelectQuery managePartsGrid

        ) : base(container, managePartsGrid)
        {
            Logger = LogManager.GetCurrentClassLogger();
        }

        public override string Title { get { return "Auto Link"; } }

        /// <summary>
        /// The icon paths are resource paths inside the PLM-CAD.Core assembly, one for each of the
        /// active, disabled and hover states.
        /// </summary>
        public override string IconLocation { get { return @"/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-auto-link-active@3x.png"; } }

        public override string DisabledIconLocation { get { return @"/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-auto-link-inactive@3x.png"; } }

        public override string HoverIconLocation { get { return @"/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-auto-link-green@3x.png"; } }
        /// <summary>
        /// Get-only, so it can only be set in the constructor, and DoAction depends on it being
        /// there.
        /// </summary>
        public Logger Logger { get; }

        public override void UpdateIsEnabled()
        {

            // Reasons are rebuilt from scratch on every call, so tooltip text from an earlier
            // selection never lingers.
            DisabledReasons.Clear();

            // An empty LocalPath marks an item that was never saved, and read-only metadata blocks
            // updating; either one disables the button before any PDM or CPN rule is looked at.
            if (ManagePartsGridViewModel.CheckedItems.Any(ci => string.IsNullOrEmpty(ci.Config.Document.LocalPath) || ci.Config.Metadata.IsReadOnly))
            {
                IsEnabled = false;

                // Both conditions are tested separately so that the tooltip can list both groups
                // of offending items at once.
                if (ManagePartsGridViewModel.CheckedItems.Any(ci => string.IsNullOrEmpty(ci.Config.Document.LocalPath)))
                {

                    var reason1 = "Items must be saved before they can be auto-linked: ";

                    //get the first few items to add a more detailed message
                    var toolTipMessage = GetToolTipMessage(reason1, ManagePartsGridViewModel.CheckedItems.Where(ci => string.IsNullOrEmpty(ci.Config.Document.LocalPath)).ToList());
                    DisabledReasons.Add(toolTipMessage);
                }
                if (ManagePartsGridViewModel.CheckedItems.Any(ci => ci.Config.Metadata.IsReadOnly))
                {
                    var reason1 = "Items must be checked and not be Read Only: ";

                    //get the first few items to add a more detailed message
                    var toolTipMessage = GetToolTipMessage(reason1, ManagePartsGridViewModel.CheckedItems.Where(ci => ci.Config.Metadata.IsReadOnly).ToList());
                    DisabledReasons.Add(toolTipMessage);
                }
                
            }
            else
            {
                // All is true for an empty selection, so this block also runs when nothing is
                // checked; the empty case is rejected further down.
                if (ManagePartsGridViewModel.CheckedItems.All(c => c.Config.Document.PdmFile != null))
                {
                    if (CompanySettings.IsCynoviaOwnedPdm)
                    {
                        // FirstOrDefault only tests whether some item is read-only in PDM; the
                        // full list for the tooltip is built again on the next lines.
                        var firstReadOnlyItem = ManagePartsGridViewModel.CheckedItems.FirstOrDefault(c => c.Config.Document.PdmFile.PdmState == ComponentPdmState.ReadOnly);
                        if (firstReadOnlyItem != null)
                        {
                            IsEnabled = false;
                            var reason1 = "Items must be checked and PDM state must not be Read Only: ";
                            var toolTipMessage = GetToolTipMessage(reason1, ManagePartsGridViewModel
                                .CheckedItems.Where(c => c.Config.Document.PdmFile.PdmState == ComponentPdmState.ReadOnly).ToList());
                            DisabledReasons.Add(toolTipMessage);
                            // Returning here leaves IsEnabled false and skips the PDM check and
                            // the CPN rule below, so only the PDM reason is shown.
                            return;
                        }
                    }

                    // For this PDM version an extra check runs on a background task and receives
                    // this button; the assignment below still runs at once without waiting for it.
                    if (CompanySettings.PdmVersion == PdmVersion.SolidworksPdm)
                        Task.Run(() => { ManagePartsGridViewModel.SolidworksPDMCheckIsEnabledAsync(this); });
                }

                // The button is enabled only when at least one item is checked and none of them
                // has a CPN yet, for example two checked parts with empty Cpn values.
                IsEnabled = ManagePartsGridViewModel.CheckedItems.Any()
                            && ManagePartsGridViewModel.CheckedItems.All(ci => string.IsNullOrEmpty(ci.Cpn));

                if (!IsEnabled)
                {
                    // Both reasons can apply together, but an empty selection passes the All test,
                    // so only "No checked items." is added in that case.
                    if (!ManagePartsGridViewModel.CheckedItems.Any())
                    {
                        DisabledReasons.Add("No checked items.");
                    }
                    if (!ManagePartsGridViewModel.CheckedItems.All(ci => string.IsNullOrEmpty(ci.Cpn)))
                    {
                        var reason1 = "Items must be checked and not have a CPN: ";

                        //get the first few items to add a more detailed message
                        var toolTipMessage = GetToolTipMessage(reason1, ManagePartsGridViewModel.CheckedItems.Where(ci => !string.IsNullOrEmpty(ci.Cpn)).ToList());
                        DisabledReasons.Add(toolTipMessage);
                    }
                }

            }

        }
        
        public override async Task DoAction(IEnumerable<Components> checkedItems)
        {
            // Shared by the result callback, which fills it, and the final callback, which shows
            // it.
            var errors = new Dictionary<string, List<string>>();
            Logger.Info("Auto Link Started");

            // Each checked item becomes an ItemTask whose task sets the loading flag on a pool
            // thread and searches the gateway by the item's name; the Item field is filled in
            // advance so the item is available without the task's result.
            await TaskHelper.ProcessTasks(checkedItems.Select(item => new ItemTask<ItemTaskResult<GraphQL.GraphQLResponse<GraphQLCodeGen.GatewayTypes.Query>, Components>>
            {
                Task = Task.Run(async () =>
                {
                    item.IsCpnLoading = true;
                    return new ItemTaskResult<GraphQL.GraphQLResponse<GraphQLCodeGen.GatewayTypes.Query>, Components>
                    {
                        Results = await GatewayClient.SearchByNameOrCpn(item.Name),
                        Item = item
                    };
                }),
                Item = new ItemTaskResult<GraphQL.GraphQLResponse<GraphQLCodeGen.GatewayTypes.Query>, Components> { Item = item }
            }), async (result) =>
            {

                var item = result.Item;
                var results = result.Results;

                // A null response skips this branch, and the null check on the next lines then
                // returns without recording an error or logging.
                if(results?.Errors != null)
                {
                    Logger.Error("Auto Link API Call returned these Errors: " + string.Join(", ",results.Errors.Select(e => e.Message)));
                    AddError(errors, item, string.Join(", ",results.Errors.Select(e => e.Message)));
                }
                else
                {
                    var wasAutoLinked = false;

                    if (results?.Data?.searchComponent == null)
                        return;

                    // The search hits only supply ids here; each one is fetched again by id to
                    // read its CPN and name.
                    foreach (var componentFound in results.Data.searchComponent)
                    {
                        var searchComponentOutputResult = await GraphQlClient.GetComponentByIds(
                        new List<string>() { componentFound.id });


                        var component = searchComponentOutputResult?.Data?.componentsByIds?.FirstOrDefault();


                        if (component == null)
                            continue;

                        // Matching is case-insensitive containment in either direction, e.g. the
                        // item "bracket-a-left" matches a component named "Bracket-A", while an
                        // item named "Plate" and a component named "Bracket" are skipped.
                        var searchName = component.cpn.displayValue.ToLowerInvariant();
                        var searchRealName = component.name.ToLowerInvariant();
                        var itemName = item.Name.ToLowerInvariant();

                        if (!itemName.Contains(searchName) && !itemName.Contains(searchRealName) && !searchName.Contains(itemName) && !searchRealName.Contains(itemName))
                            continue;

                        //if vendor is not still linked then link it
                        if (!item.Config.CheckVendorIsStillLinked(true, component))
                        {
                            // The app key is the description of the configured CAD program, so the
                            // link is made for that application.
                            var linkApplicationInput = new LinkApplicationInput
                            {
                                appKey = ApplicationSettings.CADProgram.GetDescriptionFrom(),
                                id = component.id
                            };

                            var linkResult = await GatewayClient.LinkComponent(linkApplicationInput);

                            if (linkResult?.Data?.linkApplication != null)
                            {
                                wasAutoLinked = true;
                            }
                            else
                            {
                                if (linkResult?.Errors != null)
                                {
                                    var errorMessages = GatewayClient.GetErrorMessages(linkResult.Errors);
                                    Logger.Error("Cynovia API Returned an Error AutoLinking an existing component: " + componentFound.name + " Errors: " + string.Join(" , ", errorMessages));
                                    System.Windows.MessageBox.Show("The Cynovia API returned an error when linking this component: " + componentFound.name + " to your cad application. \n \n Error Message: " + string.Join(" , ", errorMessages), "Auto Link Error");
                                }
                                else
                                {
                                    Logger.Error("Cynovia API failed to respond to LinkComponent for name: " + componentFound.name);
                                }

                                // The flag holds the result of the last matching hit processed, so
                                // a failed link here overrides an earlier success on the same
                                // item.
                                wasAutoLinked = false;
                            }

                            // The component is fetched again after linking so that the metadata
                            // reflects its state after the link; if that fetch fails, the data
                            // from the search is used instead.
                            var getResult = await GraphQlClient.GetComponentByIds(
                                new List<string>() { componentFound.id });
                            var linkedComponent = getResult?.Data?.componentsByIds?.FirstOrDefault();

                            if (linkedComponent != null)
                            {
                                await item.Config.Metadata.Update(linkedComponent);

                                //update the name / modified time in get latest
                                item.Update(item.Config);

                                //this triggers the document after save, which contains CPN and revision fields
                                item.Config.RenameFileToCPNIfEnabled(item.Config.Document.LocalPath);

                                //just update / re-create the pdm file in-memory as if we ran Auto Link again
                                if (CompanySettings.IsCynoviaOwnedPdm && item.Config.Document.PdmFile != null)
                                    item.Config.Document.PdmFile.UpdateIsPdmFile();

                            }
                            else
                            {
                                if (getResult?.Errors != null)
                                {
                                    Logger.Error("Cynovia API returned these errors getting component by id after auto linking it to CAD. Errors: " + string.Join(" , ",getResult.Errors.Select(e => e.Message)));
                                }



                                // In this fallback the PDM file is not refreshed, unlike in the
                                // branch above.
                                Logger.Warn("The Cynovia API failed to return component " + componentFound.name + " after linking it with CAD, updating with the previous value, will require a get latest");

                                //the api did not return un-linked answer to find the component, so update with the previous component data found
                                await item.Config.Metadata.Update(component);

                                //update the name / modified time in get latest
                                item.Update(item.Config);

                                //this triggers the document after save, which contains CPN and revision fields
                                item.Config.RenameFileToCPNIfEnabled(item.Config.Document.LocalPath);
                            }
                        }
                        else
                        {
                            //just update the CPN properties with what was returned from search by name/cpn

                            await item.Config.Metadata.Update(component);


                            // The vendor is already linked, so only metadata, the grid row and the
                            // CPN rename are refreshed, and this still counts as auto-linked.
                            item.Update(item.Config);
                            item.Config.RenameFileToCPNIfEnabled(item.Config.Document.LocalPath);

                            wasAutoLinked = true;
                        }
                    }

                    // An item that had hits but no accepted match, or whose last link failed, is
                    // recorded as a failure for the summary.
                    if (!wasAutoLinked)
                    {
                        var error = "Auto-link failed for: " + item.Name + " (ID: " + item.Id + ") - could not be auto-linked. No valid CPN match found";
                        Logger.Error(error);
                        AddError(errors, item, error);
                    }

                    // The logged count is the number of search hits for this item, or 0 when the
                    // response has no list.
                    var loggingDictionary = new Dictionary<string, object>
                    {
                        { "Item Count", results?.Data?.searchComponent?.Count() ?? 0 }
                    };

                    LogAction(loggingDictionary);

                }
            },

            ex =>
            {
                // Exceptions are only logged and not added to the errors dictionary, so they do
                // not show up in the message box.
                Logger.Error("Auto Link Exception: " + ex.Message + " \n Stack Trace: " + ex.StackTrace);
            },
            item =>
            {
                // The item callback clears the loading flag that was set when the task started.
                item.IsCpnLoading = false;
            }
            , () =>
            {
                // Reads the dictionary filled by the result callback, with one line per key and
                // that key's messages joined by commas.
                if (errors.Any())
                {
                    var toolTip = string.Join("\n",errors.Select(kvp => $"{kvp.Key}: {string.Join(", ", kvp.Value)}"));
                    Logger.Error(toolTip);

                    // Show a summary to the user
                    var allMessages = errors.Select(kvp => $"{kvp.Key}: {string.Join(", ", kvp.Value)}").ToArray();
                    
                    // At most ten lines are shown; with twelve entries the first ten are
                    // displayed, followed by the note pointing to the logs.
                    string displayMessage = string.Join("\n", allMessages.Take(10));
                    if (allMessages.Length > 10)
                    {
                        displayMessage += "\n... and more errors. Check logs for full details.";
                    }
                    System.Windows.MessageBox.Show(displayMessage, "Auto Link Error");
                }
            });
        }
    }
}

/*
 * Decides when part numbers (CPNs) may be pulled for the checked items of the manage-parts grid
 * and performs the pull. UpdateIsEnabled runs in the constructor and again on each
 * ComponentCategoryChanged event. It checks, in order, the PDM read-only state, unsaved or
 * read-only items, the TwoVariableCPNActive mode, and finally the category and existing-CPN rules,
 * explaining every refusal in DisabledReasons. When TwoVariableCPNActive is set, DoAction opens a
 * separate modal. Otherwise it pulls each checked item through PullPartRecursively, which first
 * handles the item's checked first-level children and then calls PartActionManager.PullPartNumber.
 */
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.PullPartManager;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Models.CynoviaPdm;
using PLM_CAD.Core.Models.Pdm;
using Unity;

namespace PLM_CAD.Core.ViewModels.Buttons
{
    public class PullPartHeaderButtonViewModel : HeaderButtonViewModel
    {
        protected NLog.ILogger Logger { get; set; }
        /// <summary>
        /// Resolved from the Unity container on every read rather than stored.
        /// </summary>
        protected IPullPartManager PullPartManager => Container.Resolve<IPullPartManager>();

        public PullPartHeaderButtonViewModel(IUnityContainer container, IManagePartsGridViewModel managePartsGrid) : base(container, managePartsGrid)
        {
            Logger = NLog.LogManager.GetCurrentClassLogger();
            managePartsGrid.ComponentCategoryChanged += (sender, args) => 
            {
                UpdateIsEnabled();
            };

            // Evaluated once at construction so the button shows a correct state before any
            // category change occurs.
            UpdateIsEnabled();
        }

        public override string Title => "Pull Part No.";

        public override string IconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-cpn-drag-active@3x.png";

        public override string DisabledIconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-cpn-drag-inactive@3x.png";

        public override string HoverIconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-cpn-drag-green@3x.png";

        public override void UpdateIsEnabled()
        {
            // Cleared up front because every branch below only appends reasons.
            DisabledReasons.Clear();

            // Guards the PdmFile dereferences inside. For an empty selection All is true, so this
            // block is entered then as well.
            if (ManagePartsGridViewModel.CheckedItems.All(c => c.Config.Document.PdmFile != null))
            {
                if (CompanySettings.IsCynoviaOwnedPdm)
                {
                    // A ReadOnly PDM state on any checked item disables the button and returns,
                    // skipping every later rule.
                    if (ManagePartsGridViewModel.CheckedItems.Any(c => c.Config.Document.PdmFile != null && c.Config.Document.PdmFile.PdmState == ComponentPdmState.ReadOnly))
                    {
                        IsEnabled = false;
                        var readOnlyItems = ManagePartsGridViewModel.CheckedItems.Where(ci => ci.Config.Document.PdmFile.PdmState == ComponentPdmState.ReadOnly);
                        string prefixText = "The selected items are marked as Read Only: ";
                        string readOnlyItemsToolTip = GetToolTipMessage(prefixText, readOnlyItems.ToList());

                        DisabledReasons.Add(readOnlyItemsToolTip);
                        return;
                    }
                }

                if (CompanySettings.PdmVersion == PdmVersion.SolidworksPdm)
                {
                    // Runs on the thread pool without being awaited; the rules below still execute
                    // and set IsEnabled right away.
                    Task.Run(() => { ManagePartsGridViewModel.SolidworksPDMCheckIsEnabledAsync(this); });
                }
            }

            // Unsaved items (empty LocalPath) or items with read-only metadata block the pull in
            // every mode. Both groups may be reported, and the return skips the two-variable and
            // category rules.
            if (ManagePartsGridViewModel.CheckedItems.Any(ci => string.IsNullOrEmpty(ci.Config.Document.LocalPath) || ci.Config.Metadata.IsReadOnly))
            {
                IsEnabled = false;
                // if unsaved or readonly
                var unsavedItems = ManagePartsGridViewModel.CheckedItems.Where(ci => string.IsNullOrEmpty(ci.Config.Document.LocalPath));

                if (unsavedItems.Any())
                {
                    string unsavedText = "These selected items have not been saved: ";
                    string unsavedTextTooltip = GetToolTipMessage(unsavedText, unsavedItems.ToList());

                    DisabledReasons.Add(unsavedTextTooltip);
                }

                var readOnlyItems = ManagePartsGridViewModel.CheckedItems.Where(ci => ci.Config.Metadata.IsReadOnly);
                if (readOnlyItems.Any())
                {
                    string prefixText = "These selected items are read-only: ";
                    string readOnlyItemsToolTip = GetToolTipMessage(prefixText, readOnlyItems.ToList());

                    DisabledReasons.Add(readOnlyItemsToolTip);
                }

                return;
            }

            // Handle Two Variable CPN
            if (CompanySettings?.TwoVariableCPNActive == true)
            {
                IsEnabled = ManagePartsGridViewModel.CheckedItems.Any();

                if(IsEnabled == false)
                {
                    DisabledReasons.Add("No checked items.");
                }

                return;
            }

            // Standard mode needs every checked item to have a valid category and no CPN yet. For
            // example, with item A (valid category, no CPN) and item B (CPN set), the button is
            // disabled and the "already have a CPN" reason lists B.
            IsEnabled = ManagePartsGridViewModel.CheckedItems.Any() && ManagePartsGridViewModel.CheckedItems.All(ci => ci.HasValidCategory) && ManagePartsGridViewModel.CheckedItems.All(ci => string.IsNullOrEmpty(ci.Cpn));

            if (!IsEnabled)
            {
                if (!ManagePartsGridViewModel.CheckedItems.Any())
                {
                    DisabledReasons.Add("No checked items.");
                }

                if (!ManagePartsGridViewModel.CheckedItems.All(ci => ci.HasValidCategory))
                {
                    string categoryText = "Select a category for all selected items before pulling part numbers: ";
                    string categoryTextTooltip = GetToolTipMessage(categoryText, ManagePartsGridViewModel.CheckedItems.Where(ci => !ci.HasValidCategory).ToList());

                    DisabledReasons.Add(categoryTextTooltip);
                }

                if (!ManagePartsGridViewModel.CheckedItems.All(ci => string.IsNullOrEmpty(ci.Cpn)))
                {
                    string categoryText = "These selected items already have a CPN: ";
                    string categoryTextTooltip = GetToolTipMessage(categoryText, ManagePartsGridViewModel.CheckedItems.Where(ci => !string.IsNullOrEmpty(ci.Cpn)).ToList());

                    DisabledReasons.Add(categoryTextTooltip);
                }
            }
        }

        public override async Task DoAction(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            try
            {
                Logger.Info($"Pulling Part for {checkedItems.Count()} items.");
                if(CompanySettings.TwoVariableCPNActive == true)
                {
                    Logger.Info("Showing Two Variable CPN Pull Part Modal");
                    ModalFactory.ShowSpaceXCPNModal(checkedItems);
                }
                else
                {
                    var errors = new Dictionary<string, List<string>>();

                    // Items are processed one at a time. While each item is processed its
                    // IsCpnLoading flag is true, and the finally block resets it even when the
                    // pull throws.
                    foreach (var item in checkedItems)
                    {
                        item.IsCpnLoading = true;

                        try
                        {
                            // A failure on one item is logged and shown in a message box, but the
                            // loop goes on to the remaining items. A checked child may already
                            // have been handled through its parent's recursion; when its own turn
                            // comes, it is skipped if its Metadata.Cpn is by then non-empty.
                            await PullPartRecursively(item, checkedItems);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error($"Exception during Pull Part: {ex.Message} \n Stack Trace: {ex.StackTrace}");

                            MessageBox.Show($"Exception during Pull Part: {ex.Message}", "Pull Part Error");
                        }
                        finally
                        {
                            item.IsCpnLoading = false;
                        }
                    }

                    if (errors.Any())
                    {
                        var errorTexts = string.Join("\n", errors.Select(kvp => $"{kvp.Key}: {string.Join(", ", kvp.Value)}"));
                        MessageBox.Show(errorTexts, "Pull Part Error");
                        Logger.Error($"Pull Part Error.\n{errorTexts}");
                    }
                }

                // Shown only for NX, after either branch, including when some items raised errors
                // in the loop.
                if (ApplicationSettings.CADProgram == CADProgram.NX)
                {
                    MessageBox.Show("Pull Part Process Complete!", "Pull Part");
                }

            }
            catch (Exception ex)
            {
                // This outer catch only logs, so failures outside the per-item handler, such as in
                // the two-variable modal path, produce no message box.
                Logger.Error($"Exception During Pull Part. Message: {ex.Message} StackTrace: {ex.StackTrace}");
            }
        }

        private async Task PullPartRecursively(IComponentGridItemViewModel item, IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            // Recursion stops here, so the children of an item that already has a CPN are not
            // visited through it.
            if (!string.IsNullOrEmpty(item.Config.Metadata.Cpn))
            {
                Logger.Info($"Component: {item.Config.Metadata.Name} already has CPN: {item.Config.Metadata.Cpn} skipping this item for pull part");
                return;
            }

            // Finds the component instance whose active configuration has this item's
            // configuration name. If none matches, no children are visited and only this item is
            // pulled.
            var component = item.Config.Document.ComponentInstances.FirstOrDefault(c => c.ActiveConfiguration?.Metadata.Name == item.Config.Metadata.Name);

            var children = component?.AllFirstLevelChildren?.ToList();
            if (children != null && children.Any())
            {
                foreach (var child in children)
                {
                    // Children are matched to checked items by document LocalPath, so unchecked
                    // children get no number. If several checked items share that path, only the
                    // first one is used.
                    var childItem = checkedItems.FirstOrDefault(i => i.Config.Document.LocalPath == child.Document.LocalPath);

                    if (childItem != null)
                    {
                        await PullPartRecursively(childItem, checkedItems);
                    }
                }
            }

            // Runs after all matched children are done, so children are numbered before their
            // parent. For example, an assembly A with checked parts B and C is processed in the
            // order B, C, then A.
            await PartActionManager.PullPartNumber(item.Config, item.Category);
        }
    }
}

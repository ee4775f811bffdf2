/*
 * Controls the manage-parts grid's Pull Part No. button. UpdateIsEnabled weighs PDM state, local
 * paths, read-only metadata, categories and CPNs to decide whether the button can be pressed.
 * DoAction either opens a modal when two-variable CPNs are active or pulls the checked rows as
 * variants of one base row. The constructor hooks re-evaluation to category changes and evaluates
 * once, so the initial state matches the current selection.
 */
using NLog;
using PLM_CAD.Core.Models.CynoviaPdm;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.PullPartManager;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;

namespace PLM_CAD.Core.ViewModels.Buttons
{
    public class VariantsPullPartHeaderButtonViewModel : HeaderButtonViewModel
    {
        protected ILogger Logger { get; set; }
        /// <summary>
        /// Resolved from the container on every access rather than stored.
        /// </summary>
        protected IPullPartManager PullPartManager => Container.Resolve<IPullPartManager>();

        public VariantsPullPartHeaderButtonViewModel(IUnityContainer container, IManagePartsGridViewModel managePartsGrid) : base(container, managePartsGrid)
        {
            Logger = NLog.LogManager.GetCurrentClassLogger();

            managePartsGrid.ComponentCategoryChanged += (sender, args) => UpdateIsEnabled();

            UpdateIsEnabled();
        }

        public override string Title => "Pull Part No.";
        public override string IconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-cpn-drag-active@3x.png";
        public override string DisabledIconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-cpn-drag-inactive@3x.png";
        public override string HoverIconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-cpn-drag-green@3x.png";

        public override void UpdateIsEnabled()
        {
            // This is also true for an empty selection, so the PDM rules below run before any
            // selection check.
            if (ManagePartsGridViewModel.CheckedItems.All(c => c.Config.Document.PdmFile != null))
            {
                if (CompanySettings.PdmVersion == PdmVersion.CynoviaPdm)
                {
                    if (ManagePartsGridViewModel.CheckedItems.Any(c => c.Config.Document.PdmFile != null && c.Config.Document.PdmFile.PdmState == ComponentPdmState.ReadOnly))
                    {
                        IsEnabled = false;
                        return;
                    }
                }
                if (CompanySettings.PdmVersion == PdmVersion.SolidworksPdm)
                {
                    // Under SOLIDWORKS PDM the grid's synchronous check alone decides the state.
                    // The return skips the path, read-only and CPN rules.
                    IsEnabled = ManagePartsGridViewModel.SolidworksPDMCheckIsEnabled();
                    return;
                }
            }

            if (ManagePartsGridViewModel.CheckedItems.Any(ci => string.IsNullOrEmpty(ci.Config.Document.LocalPath)
                || ci.Config.Metadata.IsReadOnly))
            {
                IsEnabled = false;
                return;
            }
            // With two-variable CPNs, category validity is not required, but at least one checked
            // row must still lack a CPN.
            if (CompanySettings?.TwoVariableCPNActive ?? false)
            {
                IsEnabled = ManagePartsGridViewModel.CheckedItems.Any()
                    && ManagePartsGridViewModel.CheckedItems.Any(ci => string.IsNullOrEmpty(ci.Cpn));
                return;
            }

            // Every row needs a valid category and at least one must lack a CPN. For example, two
            // valid rows where only one has a CPN enable the button, while two numbered rows do
            // not.
            IsEnabled = ManagePartsGridViewModel.CheckedItems.Any()
                && ManagePartsGridViewModel.CheckedItems.All(ci => ci.HasValidCategory)
                && ManagePartsGridViewModel.CheckedItems.Any(ci => string.IsNullOrEmpty(ci.Cpn));
        }

        public override async Task DoAction(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            Logger.Info($"Pulling Part as variant for {checkedItems.Count()} items.");
            if (CompanySettings.TwoVariableCPNActive)
            {
                ModalFactory.ShowVariantsSpaceXCPNModal(checkedItems);
            }
            else
            {
                // Rows that already have a CPN supply the base, and only rows without a CPN are
                // pulled as its variants. For A (no CPN), B (CPN), C (CPN) and D (no CPN), B is
                // the base and A and D are pulled, while C is left alone.
                var compsWithCPNs = checkedItems.Where(c => !string.IsNullOrEmpty(c.Cpn));
                if (compsWithCPNs != null && compsWithCPNs.Any())
                {
                    var baseComp = compsWithCPNs.First();
                    var remainingComps = checkedItems.Where(c => !compsWithCPNs.Contains(c));
                    await PullPartManager.PullVariants(remainingComps, baseComp, false);
                }
                else
                {
                    // No row has a CPN, so the first row gets a part number before the rest are
                    // pulled as its variants.
                    var baseComp = checkedItems.First();
                    var remainingComps = checkedItems.Where(c => c != baseComp);
                    await PullPartManager.PullPartNumbers(new List<IComponentGridItemViewModel>() { baseComp });
                    await PullPartManager.PullVariants(remainingComps, baseComp, false);
                }
            }
        }
    }
}

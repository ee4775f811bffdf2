/*
 * Header button that puts the checked grid parts into one variant group through the pull part
 * manager. UpdateIsEnabled runs from the constructor and again on every grid category change. It
 * decides enablement from the company's PDM mode and from each checked item's PDM state, save
 * state, read-only flag, category and CPN. DoAction logs the count, awaits the manager's boolean
 * result and reports success or failure in a message box.
 */
using PLM_CAD.Core.Models.PullPartManager;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Unity;

namespace PLM_CAD.Core.ViewModels.Buttons
{
    public class AddToVariantGroupHeaderButtonViewModel : HeaderButtonViewModel
    {

        /// <summary>
        /// Set once in the constructor from NLog's logger for the current class and used by
        /// DoAction.
        /// </summary>
        protected NLog.ILogger Logger { get; set; }


        /// <summary>
        /// Resolved from the Unity container on every access instead of being held in a field, so
        /// the registration present at call time is used.
        /// </summary>
        protected IPullPartManager PullPartManager
        {
            get
            {
                return this.Container.Resolve<IPullPartManager>();
            }
        }


        public AddToVariantGroupHeaderButtonViewModel(IUnityContainer container, IManagePartsGridViewModel managePartsGrid) : base(container, managePartsGrid)
        {
            Logger = NLog.LogManager.GetCurrentClassLogger();
            // Subscribing keeps the enabled state in step with later category edits, and the
            // direct call that follows sets the initial state.
            managePartsGrid.ComponentCategoryChanged += (sender, args) => UpdateIsEnabled();
            UpdateIsEnabled();
        }

        public override string Title
        {
            get
            {
                return "Add To Variant Group";
            }
        }

        public override string IconLocation
        {
            get
            {
                return "/PLM-CAD.Core;component/Images/LeftNav/VariantsButton/variant@3x.png";
            }
        }

        public override string DisabledIconLocation
        {
            get
            {
                return "/PLM-CAD.Core;component/Images/LeftNav/VariantsButton/variant-disabled@3x.png";
            }
        }

        public override string HoverIconLocation
        {
            get
            {
                return "/PLM-CAD.Core;component/Images/LeftNav/VariantsButton/variant-hover@3x.png";
            }
        }

        /// <summary>
        /// Rules run in order and the first one that decides returns. Under Cynovia PDM, a checked
        /// item whose uploaded file is read-only disables the button. Under SOLIDWORKS PDM, the
        /// grid's own check decides alone and the save, category and CPN rules are skipped.
        /// Otherwise, two saved, writable items that both have a valid category and a CPN enable
        /// the button, while a single item, or any item missing a CPN, leaves it disabled.
        /// </summary>
        public override void UpdateIsEnabled()
        {
            //This button is not enabled if the user wants to manage their BOM directly in Cynovia.
            if (CompanySettings.PdmVersion == Models.CynoviaPdm.PdmVersion.CynoviaPdm &&
                ManagePartsGridViewModel.CheckedItems.Any(c => c.Config.Document.PdmFile != null
                    && c.Config.Document.PdmFile.PdmState == PLM_CAD.Core.Models.Pdm.ComponentPdmState.ReadOnly))
            {
                // PdmFile is tested for null before its state is read because items not yet
                // uploaded have no PDM file; those items fall through to the later rules.
                IsEnabled = false;
                return;
            }

            if (CompanySettings.PdmVersion == Models.CynoviaPdm.PdmVersion.SolidworksPdm)
            {
                IsEnabled = ManagePartsGridViewModel.SolidworksPDMCheckIsEnabled();
                return;
            }

            //check that each part has been saved and is not read only.
            if (ManagePartsGridViewModel.CheckedItems.Any(ci => string.IsNullOrEmpty(ci.Config.Document.LocalPath) || ci.Config.Metadata.IsReadOnly))
            {
                //One of the parts has not been saved or is read only. Button needs to be disabled.
                IsEnabled = false;
                return;
            }
            //more than one item selected and all items have a valid category and a CPN.
            IsEnabled = ManagePartsGridViewModel.CheckedItems.Count > 1 && ManagePartsGridViewModel.CheckedItems.Any() && ManagePartsGridViewModel.CheckedItems
                .All(ci => ci.HasValidCategory && !string.IsNullOrEmpty(ci.Cpn));
        }

        public override async Task DoAction(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            Logger.Info($"Adding {checkedItems.Count()} items to a variant group.");
            // The manager reports only true or false, and the count in the success message
            // enumerates checkedItems again.
            var result = await PullPartManager.AddToVariantGroup(checkedItems);

            if (result)
                MessageBox.Show($"Successfully added {checkedItems.Count()} items to a variant group", "Variants Group Success");
            else
                MessageBox.Show("Failed to add to variant group, please check the Cynovia plugin log file for more information", "Variants Group Error");
        }
    }
}

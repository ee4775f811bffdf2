using GraphQLCodeGen.Types;
using PLM_CAD.Core.Enums;
using Category = PLM_CAD.Core.Models.Components.Category;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    /// <summary>
    /// What the CybeLia CPN window reads and sets on its view model, for the parts and the variants
    /// dialogs alike.
    /// </summary>
    public interface ICybeliaCPNViewModel
    {
        SpaceXCPNTabs SelectedTab { get; set; }
        Family SelectedFamily { get; }
        Category SelectedSuffix { get; }
        bool PullPartButtonEnabled { get; set; }

        /// <summary>
        /// Enables Pull Part once the selected tab has its required picks.
        /// </summary>
        void DropDownSelectionChanged();
    }
}

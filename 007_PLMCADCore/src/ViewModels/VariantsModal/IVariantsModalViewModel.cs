/*
 * Declares the variants modal: its tab items for the grid, and an Initialize that takes documents,
 * unlike the manage-parts and release modals, which take configurations.
 */
using Cynovia.PlmApi.Client;
using System.Collections.Generic;
using PLM_CAD.Core.Models.Components;
using System.Collections.ObjectModel;
using PLM_CAD.Core.Enum_e;

namespace PLM_CAD.Core.ViewModels.VariantsModal
{
    public interface IVariantsModalViewModel
    {
        ObservableCollection<VariantsGridTabControlItem> ComponentGridItemViewModels { get; }

        void Initialize(IEnumerable<IDocument> documents);
    }
}

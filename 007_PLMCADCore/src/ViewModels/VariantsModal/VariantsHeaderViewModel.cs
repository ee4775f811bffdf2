/*
 * Supplies the ordered header buttons for a variants tab. The container constructor builds eight
 * button view models, each given the container and the same ManagePartsGridViewModel, so every
 * button acts on that tab's grid, and the list order is the order in which they bind. The
 * parameterless constructor leaves Buttons null.
 */
using Cynovia.PlmApi;
using PLM_CAD.Core.ViewModels.Buttons;
using Prism.Commands;
using System.Windows;
using Unity;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using System.Collections.ObjectModel;

namespace PLM_CAD.Core.ViewModels.VariantsModal
{
    public class VariantsHeaderViewModel
    {
        public VariantsHeaderViewModel()
        {
        }
        public VariantsHeaderViewModel(IUnityContainer container, ManagePartsGridViewModel managePartsGrid)
        {
            Buttons = new ObservableCollection<HeaderButtonViewModel>()
            {
                new VariantsPullPartHeaderButtonViewModel(container, managePartsGrid),
                new AddToVariantGroupHeaderButtonViewModel(container, managePartsGrid),
                new SetCategoryHeaderButtonViewModel(container, managePartsGrid),
                new AutoLinkHeaderButtonViewModel(container, managePartsGrid),
                new LinkHeaderButtonViewModel(container, managePartsGrid),
                new UnlinkHeaderButtonViewModel(container, managePartsGrid),
                new UpdateStatusButtonViewModel(container, managePartsGrid),
                new GetLatestHeaderButtonViewModel(container, managePartsGrid)
            };
        }

        public ObservableCollection<HeaderButtonViewModel> Buttons { get; set; }

    }
}

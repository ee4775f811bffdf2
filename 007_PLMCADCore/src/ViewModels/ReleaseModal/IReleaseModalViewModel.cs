/*
 * Declares the release modal: the grid rows, a settable FullRelease flag, CanRelease and CanSave
 * gates, and an Initialize that takes configurations along with the full-release choice.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.ViewModels.ManagePartsModal;

namespace PLM_CAD.Core.ViewModels.ReleaseModal
{
    public interface IReleaseModalViewModel
    {
        ObservableCollection<IComponentGridItemViewModel> Components { get; }

        bool FullRelease { get; set; }
        bool CanRelease { get; }

        bool CanSave { get; }
        void RaisePropertyChangedExternal(string name);

        void Initialize(IEnumerable<IConfiguration> components, bool fullRelease);
    }
}

/*
 * Initialize takes configurations, despite its parameter being named components, and the rows are
 * exposed as a read-only observable collection.
 */
using Cynovia.PlmApi.Client;
using System.Collections.Generic;
using PLM_CAD.Core.Models.Components;
using System.Collections.ObjectModel;
using PLM_CAD.Core.Enum_e;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    public interface IManagePartsModalViewModel
    {
        ObservableCollection<IComponentGridItemViewModel> Components { get; }

        void Initialize(IEnumerable<IConfiguration> components);
    }
}

/*
 * Declares the operations that assign part numbers and variant groupings to component grid rows.
 * Every member except ConsolidateVariantIds is awaited, and the free-form and two-variable methods
 * each return a string-keyed dictionary of string lists.
 */
using GraphQLCodeGen.Types;
using PLM_CAD.Core.Models.Components;
using Category = PLM_CAD.Core.Models.Components.Category;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PLM_CAD.Core.Models.PullPartManager
{
    public interface IPullPartManager
    {
        Task PullPartNumbers(IEnumerable<IComponentGridItemViewModel> items);
        Task<List<string>> PullVariants(IEnumerable<IComponentGridItemViewModel> items, IComponentGridItemViewModel baseComponent, bool overrideWithFreeFormCPN);
        Task<bool> AddToVariantGroup(IEnumerable<IComponentGridItemViewModel> components);
        Task<Family> CreateFamily(string code);

        Task<Dictionary<string, List<string>>> FreeFormPullPartNumber(IEnumerable<IComponentGridItemViewModel> item, Category selectedSuffix);
        Task<Dictionary<string, List<string>>> TwoVariableCPNPullPart(IEnumerable<IComponentGridItemViewModel> item, Category selectedSuffix, Family selectedFamily);
        /// <summary>
        /// Unlike the other members this runs without a Task: it takes variantIds, a base component
        /// and the rows holding CPNs, and returns a plain string list.
        /// </summary>
        List<string> ConsolidateVariantIds(List<string> variantIds, IComponentGridItemViewModel baseComp, IEnumerable<IComponentGridItemViewModel> compsWithCPNs);
    }
}

using PLM_CAD.Core.Models.Components;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    /// <summary>
    /// Dialog that links a local design file to a part chosen from catalog search results.
    /// </summary>
    public interface ILinkViewModel
    {
        /// <summary>
        /// Builds the search bar and results grid for the configuration given.
        /// </summary>
        void Initialize(IConfiguration checkedItem);
    }
}

    namespace PLM_CAD.Core.Models.PartAction
    {
        using System.Threading.Tasks;
        using PLM_CAD.Core.Models.Components;

        /// <summary>
        /// Interface for IPartActionManager class.
        /// </summary>
        public interface IPartActionManager
        {
            /// <summary>
            /// Pull the next part number for the provided configuration.
            /// </summary>
            /// <param name="config">the config.</param>
            /// <param name="category">the category.</param>
            /// <returns>Task to await.</returns>
            Task PullPartNumber(IConfiguration config, Category category);
        }
    }

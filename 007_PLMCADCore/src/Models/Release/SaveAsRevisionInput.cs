/*
 * Extends the save input with a name, description and notification list for saving a new revision.
 */
namespace PLM_CAD.Core.Models.Release
{
    public class SaveAsRevisionInput : SaveInput, ISaveAsRevisionInput
    {
        /// <inheritdoc />
        public string Name { get; set; }

        /// <inheritdoc />
        public string Description { get; set; }

        /// <inheritdoc />
        public string NotificationList { get; set; }
    }
}

/*
 * Extends the save input with a name, a description and a notification list for saving as a
 * revision.
 */
namespace PLM_CAD.Core.Models.Release
{
    public interface ISaveAsRevisionInput : ISaveInput
    {
        string Name { get; set; }

        string Description { get; set; }

        string NotificationList { get; set; }
    }
}

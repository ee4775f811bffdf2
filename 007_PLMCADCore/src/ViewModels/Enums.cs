/*
 * Defines small UI enums: the main view tabs, dialog button labels, dialog actions and dialog
 * icons.
 */
using System.ComponentModel;

namespace PLM_CAD.Core.ViewModels
{
    public enum MainViewTabs_e
    {
        Part,
        Assembly,
        Library
    }

    public enum ButtonContent
    {
        /// <summary>
        /// Each Description string, padding spaces included, is the label text tied to its value.
        /// </summary>
        [Description("  OK  ")]
        OK,

        [Description("CANCEL")]
        Cancel,

        [Description(" REMOVE ")]
        Remove,

        [Description("NO, CANCEL")]
        NoCancel,

        [Description("YES, SYNC")]
        YesSync

    }
    public enum Action
    {
        Sync,
        Close
    }

    public enum Icon
    {
        Warning,
        Synced,
        Syncing,
        SyncSuccessful,
        Error
    }
}

/*
 * Lists the sync and save dialog states, and each state's attributes declare the content of its
 * dialog. Buttons gives two ButtonContent values and two booleans that line up with them position
 * by position. The other attributes give a ProgressBar flag, the message, the title and the icon.
 * Code that shows a dialog reads these attributes, so changing a state's text or buttons means
 * editing only the attributes on that value.
 */
using System.Linq;

namespace PLM_CAD.Core.ViewModels
{
    public enum SyncStateDialogs_e
    {
        /// <summary>
        /// This is one of exactly three states that offer NoCancel and YesSync, with both flags
        /// true; the other two are RemoteOverwriteLocal and RemoteIsNewer.
        /// </summary>
        [Buttons(new[] { ButtonContent.NoCancel, ButtonContent.YesSync },
            new[] { true, true }),
        ProgressBar(false),
        Message("Check file write access and try again."),
        Title("Cannot sync"),
        Icon(Icon.Warning)]
        FailedToSaveToThirdStorage,

        /// <summary>
        /// This uses the Cancel/OK pattern that most warnings share: the first flag is false and
        /// the second is true.
        /// </summary>
        [Buttons(new[] { ButtonContent.Cancel, ButtonContent.OK},
            new[] { false, true }),
        ProgressBar(false),
        Message("File is read only. Please check-out the file in SolidWorks PDM and try again."),
        Title("Cannot Save"),
        Icon(Icon.Warning)]
        LocalReadOnly,

        /// <summary>
        /// Its attributes match SaveFileBeforeSync exactly, so editing one of them leaves the other
        /// dialog unchanged.
        /// </summary>
        [Buttons(new[] { ButtonContent.Cancel,ButtonContent.OK},
            new[] { false, true }),
        ProgressBar(false),
        Message("Please save your SOLIDWORKS file before syncing."),
        Title("Cannot sync"),
        Icon(Icon.Warning)]
        DocumentNotSaved,

        [Buttons(new[] { ButtonContent.Cancel,ButtonContent.OK},
            new[] { false, true }),
        ProgressBar(false),
        Message(" Suppressed files cannot be synced. Unsuppress the file and try again."),
        Title("Cannot sync"),
        Icon(Icon.Warning)]
        DocumentNotLoaded,

        /// <summary>
        /// This is the only state that uses the Remove button, and both of its flags are true.
        /// </summary>
        [Buttons(new[] { ButtonContent.Cancel,ButtonContent.Remove},
            new[] { true, true }),
        ProgressBar(false),
        Message("Unchecking will remove attached SOLIDWORKS files from this document."),
        Title("Remove attachments?"),
        Icon(Icon.Warning)]
        RemoveAttachementConfirmation,

        /// <summary>
        /// Despite the state's name, this uses Icon.Warning, not Icon.Error.
        /// </summary>
        [Buttons(new[] { ButtonContent.Cancel,ButtonContent.OK},
            new[] { false, true }),
        ProgressBar(false),
        Message("Unknown error. Try again later."),
        Title("Cannot sync"),
        Icon(Icon.Warning)]
        Error,

        [Buttons(new[] { ButtonContent.Cancel,ButtonContent.OK},
            new[] { false, true }),
        ProgressBar(false),
        Message("The entered EID is already taken. Please enter a different EID."),
        Title("Cannot save"),
        Icon(Icon.Warning)]
        EidError,

        /// <summary>
        /// This sets both Cancel/OK flags to true, as MustHaveCategory does, unlike the other
        /// Cancel/OK warnings, which set the first flag to false.
        /// </summary>
        [Buttons(new[] { ButtonContent.Cancel,ButtonContent.OK},
            new[] { true, true }),
        ProgressBar(false),
        Message("An EID must be assigned to complete sync."),
        Title("Sync with Cynovia."),
        Icon(Icon.Warning)]
        MustHaveEID,

        [Buttons(new[] { ButtonContent.Cancel,ButtonContent.OK},
            new[] { true, true }),
        ProgressBar(false),
        Message("Please assign a category before syncing."),
        Title("Cannot sync"),
        Icon(Icon.Warning)]
        MustHaveCategory,

        /// <summary>
        /// This is one of exactly three states with ProgressBar(true), along with SyncingToCynovia
        /// and StatusChecking. Those three are also the only states whose button flags are both
        /// false.
        /// </summary>
        [Buttons(new[] { ButtonContent.Cancel,ButtonContent.OK},
            new[] { false, false }),
        ProgressBar(true),
        Message("Please wait while we update your account library in Cynovia..."),
        Title("Syncing to Cynovia"),
        Icon(Icon.Syncing)]
        SyncingToCynoviaFirstTime,

        /// <summary>
        /// This is the only state that uses Icon.SyncSuccessful.
        /// </summary>
        [Buttons(new[] { ButtonContent.Cancel,ButtonContent.OK},
            new[] { false, true }),
        ProgressBar(false),
        Message("This component is now synced with your Cynovia account library."),
        Title("Sync successful."),
        Icon(Icon.SyncSuccessful)]
        SyncedFirstTime,

        /// <summary>
        /// This uses Icon.Error, as do RemoteIsNewer and FileUnsaved; those three are the only
        /// states that do.
        /// </summary>
        [Buttons(new[] { ButtonContent.NoCancel, ButtonContent.YesSync },
            new[] { true, true }),
        ProgressBar(false),
        Message("Syncing from remote will overwrite your local version."),
        Title("Sync with Cynovia?"),
        Icon(Icon.Error)]
        RemoteOverwriteLocal,

        [Buttons(new[] { ButtonContent.NoCancel, ButtonContent.YesSync },
            new[] { true, true }),
        ProgressBar(false),
        Message("Sync to overwrite your local version before making further changes."),
        Title("Remote is newer"),
        Icon(Icon.Error)]
        RemoteIsNewer,

        [Buttons(new[] { ButtonContent.Cancel,ButtonContent.OK},
            new[] { false, false }),
        ProgressBar(true),
        Message("Please wait while we update information..."),
        Title("Syncing with Cynovia."),
        Icon(Icon.Syncing)]
        SyncingToCynovia,

        /// <summary>
        /// This has the same message as SyncedRevision; the two differ only in their titles.
        /// </summary>
        [Buttons(new[] { ButtonContent.Cancel,ButtonContent.OK},
            new[] { false, true }),
        ProgressBar(false),
        Message("The component is now up to date."),
        Title("Save successful."),
        Icon(Icon.Synced)]
        Synced,

        [Buttons(new[] { ButtonContent.Cancel,ButtonContent.OK},
            new[] { false, true }),
        ProgressBar(false),
        Message("The component is now up to date."),
        Title("New revision saved successfully."),
        Icon(Icon.Synced)]
        SyncedRevision,

        /// <summary>
        /// This repeats DocumentNotSaved field for field.
        /// </summary>
        [Buttons(new[] { ButtonContent.Cancel,ButtonContent.OK},
            new[] { false, true }),
        ProgressBar(false),
        Message("Please save your SOLIDWORKS file before syncing."),
        Title("Cannot sync"),
        Icon(Icon.Warning)]
        SaveFileBeforeSync,

        /// <summary>
        /// This is the progress state that StatusChecked follows; it has no active buttons.
        /// </summary>
        [Buttons(new[] { ButtonContent.Cancel,ButtonContent.OK},
            new[] { false, false }),
        ProgressBar(true),
        Message("Please wait ..."),
        Title("Checking status"),
        Icon(Icon.Syncing)]
        StatusChecking,

        /// <summary>
        /// This uses Icon.Synced, as Synced and SyncedRevision do.
        /// </summary>
        [Buttons(new[] { ButtonContent.Cancel,ButtonContent.OK},
            new[] { false, true }),
        ProgressBar(false),
        Message("Review the assembly tree for updates to part status."),
        Title("Status check complete"),
        Icon(Icon.Synced)]
        StatusChecked,

        /// <summary>
        /// This uses Icon.Error with the first flag false and the second true, unlike the other two
        /// Icon.Error states, which set both flags to true.
        /// </summary>
        [Buttons(new[] { ButtonContent.Cancel,ButtonContent.OK},
            new[] { false, true}),
        ProgressBar(false),
        Message("Please save file and then try again."),
        Title("Unsaved file detected"),
        Icon(Icon.Error)]
        FileUnsaved
    }
}

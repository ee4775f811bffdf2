/*
 * Save error codes, each paired with a message in its Description attribute.
 */
using System.ComponentModel;

namespace PLM_CAD.Core
{
  public enum FileSaveErrors
  {
    /// <summary>
    /// Values are explicit, so member order does not affect them; every member but
    /// SyncExceptionMessage is a single bit, from 1 up to 8192.
    /// </summary>
    [Description("File is locked and cannot be saved.")]
    swFileLockError = 16,

    [Description("File name cannot contain the at symbol (@).")]
    swFileNameContainsAtSign = 8,

    [Description("File name cannot be empty.")]
    swFileNameEmpty = 4,

    [Description("Do not overwrite an existing file.")]
    swFileSaveAsDoNotOverwrite = 128,
    [Description("File name extension does not match the SOLIDWORKS document type.")]
    swFileSaveAsInvalidFileExtension = 256,
    [Description("File name cannot exceed 255 characters.")]
    swFileSaveAsNameExceedsMaxPathLength = 2048,
    [Description("Save the selected bodies in a part document.")]
    swFileSaveAsNoSelection = 512,
    [Description("Save As operation is not supported.")]
    swFileSaveAsNotSupported = 4096,
    [Description("Save As file type is not valid.")]
    swFileSaveFormatNotAvailable = 32,
    [Description("Saving an assembly with renamed components requires saving the references.")]
    swFileSaveRequiresSavingReferences = 8192,
    [Description("Unable to save file.")]
    swGenericSaveError = 1,
    [Description("File save not allowed because file is read only.")]
    swReadOnlySaveError = 2,
    /// <summary>
    /// SyncExceptionMessage is 3, the same number as swGenericSaveError and swReadOnlySaveError
    /// combined (1 | 2), and the enum has no Flags attribute, so a value of 3 reads back as this
    /// member.
    /// </summary>
    [Description("An error occured during syncing. Please try again.")]
    SyncExceptionMessage = 3
  }
}

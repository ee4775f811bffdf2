/*
 * Extension methods that link lists of configurations to their SOLIDWORKS PDM vault files.
 * BatchCheckInFiles builds a selection with GetBatchSelectionArray, made of each configuration's
 * file plus any drawing found on disk, then lets the vault's batch-unlock utility build its tree
 * and check the files in. UpdateStateAfterCheckIn passes one local-path record per configuration
 * to the manager's unlock handlers, and RefreshPDMFiles then reloads the vault objects. The
 * selection casts each PdmFile without a null check, so every configuration passed in must already
 * have a vault file.
 */
using EdmLib;
using PLM_CAD.Core.Models.Components;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SolidworksAdvancedPDMAdd_In.Extensions
{
    public static class ConfigurationCollectionExtensions
    {
        public static void RefreshPDMFiles(this IEnumerable<IConfiguration> configs)
        {
            foreach (IConfiguration config in configs)
            {
                // Configurations with no vault file are skipped; both the file and its parent
                // folder are reloaded from the vault.
                if (config.Document.PdmFile != null)
                {
                    ((SolidworksPdmFile)config.Document.PdmFile).EdmFile.Refresh();
                    ((SolidworksPdmFile)config.Document.PdmFile).ParentFolder.Refresh();
                }
            }
        }
        /// <summary>
        /// It doesnt really unlock because we check out and in at the same time checked in files stay checked out read
        /// </summary>
        public static void UpdateStateAfterCheckIn(this IEnumerable<IConfiguration> configs, SolidworksPdmManager pdmManager)
        {

            // The sequence is enumerated twice, once by Count and once by the loop, and index i
            // fills the array in loop order.
            EdmLib.EdmCmdData[] edmUnlockCmdDatas = new EdmLib.EdmCmdData[configs.Count()];
            int i = 0;
            foreach (IConfiguration config in configs)
            {
                string localPath = config.Document.LocalPath;
                // When the document has no local path, the path is taken from the vault file
                // inside its parent folder; if neither gives one, the record still goes in with an
                // empty path.
                if (string.IsNullOrEmpty(localPath) && config.Document.PdmFile != null)
                {
                    localPath = ((SolidworksPdmFile)config.Document.PdmFile).EdmFile.GetLocalPath(((SolidworksPdmFile)config.Document.PdmFile).ParentFolder.ID);
                }
                edmUnlockCmdDatas[i] = new EdmLib.EdmCmdData
                {
                    mbsStrData1 = localPath
                };
                i++;
            }
            // The same array goes to the pre handler and then to the post handler, and only after
            // both do the vault objects get refreshed.
            pdmManager.HandlePreUnlock(edmUnlockCmdDatas);
            pdmManager.HandlePostUnlock(edmUnlockCmdDatas);
            configs.RefreshPDMFiles();
        }

        public static void BatchCheckInFiles(this IEnumerable<IConfiguration> configs, SolidworksPdmManager solidworksPdmManager)
        {
            IEdmBatchUnlock batchUnlock = (IEdmBatchUnlock)solidworksPdmManager.Vault.CreateUtility(EdmUtility.EdmUtil_BatchUnlock);
            Array selection = configs.GetBatchSelectionArray(solidworksPdmManager.Vault);
            batchUnlock.AddSelection((EdmVault5)solidworksPdmManager.Vault, ref selection);
            // The flags drop files that are unrelated to the selection and files that are not
            // writable; the SOLIDWORKS window handle is passed as the parent window.
            batchUnlock.CreateTree(solidworksPdmManager.SolidworksComponentManager.SWXHandle, (int)EdmUnlockBatchCreateFlags.Eubc_SkipNonRelatedFiles | (int)EdmUnlockBatchCreateFlags.Eubc_SkipNonWritableFiles, null);
            batchUnlock.Comment = "Cynovia SWX PDM Integration Automatic Check In";
            EdmSelectionList5 readyToBeCheckedIn = batchUnlock.GetFileList((int)EdmLockBatchGetFlags.Elbgl_ReadyToBeCheckedIn);
            // The selection can include drawings, so the counts can differ even when every file is
            // ready. For example, 2 configurations with a drawing each give 4 ready files against
            // a count of 2, and a warning is logged only if the not-checked-in list is non-empty.
            if (readyToBeCheckedIn.Count != configs.Count())
            {
                EdmSelectionList5 notCheckedIn = batchUnlock.GetFileList((int)EdmLockBatchGetFlags.Elbgl_NotCheckedIn);
                if (notCheckedIn.Count > 0)
                {
                    solidworksPdmManager.Logger.Warn($"{notCheckedIn.Count} SWX PDM Files were not checked in");
                }
                
            }
            // The unlock runs even after a warning, and the success message reports the ready
            // count taken before the unlock.
            batchUnlock.UnlockFiles(solidworksPdmManager.SolidworksComponentManager.SWXHandle, null);
            solidworksPdmManager.Logger.Info($"Successfully Checked in {readyToBeCheckedIn.Count} Files");
        }

        public static Array GetBatchSelectionArray(this IEnumerable<IConfiguration> configs, IEdmVault8 vault)
        {
            List<EdmSelItem> selected = new List<EdmSelItem>();

            // Each selection item carries the vault file ID and the ID of the folder that holds
            // it.
            selected.AddRange(configs.Select(c => new EdmSelItem()
            {
                mlDocID = ((SolidworksPdmFile)c.Document.PdmFile).EdmFile.ID,
                mlProjID = ((SolidworksPdmFile)c.Document.PdmFile).ParentFolder.ID
            }));

            foreach (IConfiguration config in configs)
            {
                string drawingPath = config.Metadata.DrawingDocumentPath;
                // Only drawings present on local disk are added, resolved to their vault file and
                // folder by path.
                if (System.IO.File.Exists(drawingPath))
                {
                    IEdmFolder5 drawingFolder = null;
                    IEdmFile5 drawingFile = vault.GetFileFromPath(drawingPath, out drawingFolder);
                    selected.Add(new EdmSelItem()
                    {
                        mlDocID = drawingFile.ID,
                        mlProjID = drawingFolder.ID
                    });
                }
            }
            return selected.ToArray();
        }
    }
}

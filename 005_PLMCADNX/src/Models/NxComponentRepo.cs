/*
 * Closes all displayed NX parts and later reopens them from saved paths. CloseAllComponentsFiles
 * records the base component's file as ActiveDocumentPath and the other displayed parts as
 * OtherDocumentPaths, then closes everything. ReopenClosedComponents reopens the files from that
 * record. The inherited isReloadingFiles flag is set by the first method and cleared only by the
 * second.
 */
using System;
using NXOpen;
using PLM_CAD.Core.Models.Components;
using PLM_CAD_NX.Models.Component;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PLM_CAD.Core.Repositories;
using Unity;

namespace PLM_CAD_NX.Models
{
    public class NxComponentRepo : ComponentRepo
    {
        public NxComponentRepo(IUnityContainer container, Session nxSession, UI nxUI) : base(container)
        {
            NxSession = nxSession;
            NxUI = nxUI;
        }

        public Session NxSession { get; }
        public UI NxUI { get; }

        public override CloseDocumentItems CloseAllComponentsFiles()
        {
            CloseDocumentItems closeDocumentItems = new CloseDocumentItems();

            // Stays set until ReopenClosedComponents runs, even if CloseAll throws.
            isReloadingFiles = true;
            //Explicitly select parts that are being closed and store their file paths
            //For parts that are open separate from the tree, we can reopen them by their file paths.
            var partsToClose = NxSession.Parts.GetDisplayedParts().OfType<Part>().ToHashSet().ToList();

            // The base part is closed through its component and removed from partsToClose by Tag,
            // so its path is recorded only as the active document.
            if (BaseComponent != null)
            {
                NxComponent baseComponent = (NxComponent)BaseComponent;

                closeDocumentItems.ActiveDocumentPath = baseComponent.Document.LocalPath;
                baseComponent.Close();

                partsToClose.RemoveAll(p => p.Tag == baseComponent.NxBasePart.Tag);
            }

            // With no other parts, OtherDocumentPaths stays unset; ReopenClosedComponents checks
            // it for null.
            if (partsToClose.Any())
            {
                closeDocumentItems.OtherDocumentPaths =
                    partsToClose.Select(d => d.FullPath).ToList();
            }

            try
            {
                // Closes every part in the session, modified ones included.
                NxSession.Parts.CloseAll(BasePart.CloseModified.CloseModified, null);
            }
            catch (NXException nxException)
            {
                Logger.Error($"Error closing NX parts: {nxException.Message}");
                throw nxException;
            }

            return closeDocumentItems;
        }

        public override Task ReopenClosedComponents(CloseDocumentItems closeDocumentItems)
        {
            try
            {
                PartLoadStatus partLoadStatus;

                if (closeDocumentItems.OtherDocumentPaths != null)
                {
                    // Iterates over a copy, and each open has its own try, so one failing file
                    // does not stop the rest from reopening.
                    foreach (var otherDocumentPath in new List<string>(closeDocumentItems.OtherDocumentPaths))
                    {
                        try
                        {
                            NxSession.Parts.OpenActiveDisplay(otherDocumentPath, DisplayPartOption.AllowAdditional, out partLoadStatus);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error($"Exception when trying to reopen document after PDM action, message: {ex.Message}");
                        }
                    }
                }

                // Opened last so the active document ends up as the displayed part.
                if (closeDocumentItems.ActiveDocumentPath != null)
                {
                    NxSession.Parts.OpenActiveDisplay(closeDocumentItems.ActiveDocumentPath, DisplayPartOption.AllowAdditional, out partLoadStatus);
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception when trying to reopen document after PDM action, message: {ex.Message}");
            }
            finally
            {
                isReloadingFiles = false;
            }

            // The work is synchronous and errors are only logged, so the returned task is already
            // complete.
            return Task.CompletedTask;
        }
    }
}

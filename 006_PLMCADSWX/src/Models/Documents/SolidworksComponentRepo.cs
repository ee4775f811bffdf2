/*
 * Closes the SolidWorks documents and later reopens them, recording in CloseDocumentItems which
 * visible files and which base document were open. CloseAllComponentsFiles saves and records
 * visible documents and writes the base component's metadata. It then tears down the component
 * tree on the WPF dispatcher and closes everything. ReopenClosedComponents takes that same
 * CloseDocumentItems, reopens the recorded files silently, then reopens and activates the base
 * document last and rebinds its ModelDoc. GetDocumentType maps each recorded path back to a
 * SolidWorks document type for reopening.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using PLM_CAD_SWX.Models.Documents;
using Unity;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using PLM_CAD.Core.Repositories;
using PLM_CAD.Core.Models.Components;
using System.IO;
using System.Windows;
using Unity.Lifetime;
using PLM_CAD.Core.Models.CynoviaPdm;

namespace PLM_CAD_SWX.Models.Documents
{
    public class SolidworksComponentRepo : ComponentRepo
    {
        public SolidworksComponentRepo(IUnityContainer unityContainer, SldWorks solidworks) : base(unityContainer)
        {
            Solidworks = solidworks;
        }

        public SldWorks Solidworks { get; }
        public override CloseDocumentItems CloseAllComponentsFiles()
        {
            var closeDocumentItems = new CloseDocumentItems();
            Solidworks.UserControl = false;
            //If the check component repo task is running, cancel it
            if (TaskCheckComponentRepoIsUpToDate?.IsCompleted == false)
            {
                // A still-running repository up-to-date check is cancelled before any document is
                // closed.
                CancellationTokenSourceCheckComponentRepo?.Cancel();
            }
            var documents = Solidworks.GetDocuments() as object[];
            if (documents != null)
            {
                // Visible model documents are saved silently, with failures logged and the path
                // still recorded; ToList forces these saves to run here, before any document is
                // closed, instead of when the sequence is first read.
                closeDocumentItems.OtherDocumentPaths = documents.Select(d => {
                    if(d is ModelDoc2 doc)
                    {
                        if (doc.Visible)
                        {
                            int saveError = 0;
                            int saveWarning = 0;
                            try
                            {
                                doc.Save3((int)swSaveAsOptions_e.swSaveAsOptions_Silent, ref saveError, ref saveWarning);
                            }catch(Exception ex) 
                            {
                                Logger.Error($"Exception Saving file prior to closing for check in. Name: {doc.GetTitle()} Errors: {saveError} Warnings: {saveWarning} Exception Message: {ex.Message}");
                            }
                            return doc.GetPathName();
                        }
                        return null; //dont collect hidden files so they dont become visible
                    }         
                    return null;
                }).ToList();
                // Drops the nulls left by hidden or non-model documents, and empty paths such as a
                // document that was never saved.
                closeDocumentItems.OtherDocumentPaths = closeDocumentItems.OtherDocumentPaths.Where(d => !string.IsNullOrEmpty(d));
            }
            if (BaseComponent != null)
            {
                // The active path is recorded and the metadata written before the base component
                // is closed.
                closeDocumentItems.ActiveDocumentPath = BaseComponent.Document.LocalPath;
                //For super large assemblies, refetching the configuration is time consuming and since we know that active config is still 
                //active, we dont change the active config. Instead, just save the metadata
                BaseComponent.ActiveConfiguration.Metadata.WriteToFile(true);

                // The three teardown steps run synchronously on the UI dispatcher at Send
                // priority, in order: close the base component, close all components, clear
                // documents.
                System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(() => { BaseComponent.Close(); }),
                    System.Windows.Threading.DispatcherPriority.Send);
                System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(() => { CloseAll(); }),
                    System.Windows.Threading.DispatcherPriority.Send);
                System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(() => {   ClearDocuments(); }),
                    System.Windows.Threading.DispatcherPriority.Send);
                Solidworks.CloseDoc(""); //this closes the active file without trying to save it
            }

            // Passing true closes the remaining documents even when they have unsaved changes.
            Solidworks.CloseAllDocuments(true);
            return closeDocumentItems;
        }

        /// <summary>
        /// Runs synchronously and returns an already completed task.
        /// </summary>
        public override Task ReopenClosedComponents(CloseDocumentItems closeDocumentItems)
        {
            //Last step of close and check in, reopen the documents
            int docError = 0;
            int docWarning = 0;
            //1.     reopen all other files first
            if (closeDocumentItems.OtherDocumentPaths != null)
            {               
                foreach (var path in closeDocumentItems.OtherDocumentPaths)
                {
                    try
                    {
                        if (string.IsNullOrEmpty(path))
                        {
                            continue;
                        }
                        // Each file is opened silently with a type derived from its extension;
                        // error or warning codes are logged, and one failing file does not stop
                        // the others.
                        var documentType = GetDocumentType(path);
                        Solidworks.OpenDoc6(path, documentType, (int)swOpenDocOptions_e.swOpenDocOptions_Silent, null, ref docError, ref docWarning);
                        if (docError != 0 || docWarning != 0)
                        {
                            Logger.Error($"Error opening file with opendoc6 {path} of type {documentType} Errors: {docError} Warinings: {docWarning}");
                        }
                    }catch(Exception ex)
                    {
                        Logger.Error($"Exception when trying to reopen document after PDM Check in, message: {ex.Message} Errors: {docError} Warnings: {docWarning}");
                        //continue with the others
                        continue;
                    }
                }
            }
            //2.     reopen the base component last so that it is on top and the only visible document (pdmfiles end up visibile for some reason still even if other methods fire prior to this)  
            if (!string.IsNullOrEmpty(closeDocumentItems.ActiveDocumentPath))
            {
                // Codes are reset so values left from the loop do not appear in the base
                // document's log line.
                docError = 0;
                docWarning = 0;
                var documentType = GetDocumentType(closeDocumentItems.ActiveDocumentPath);
                Solidworks.OpenDoc6(closeDocumentItems.ActiveDocumentPath, documentType, (int)swOpenDocOptions_e.swOpenDocOptions_Silent, null, ref docError, ref docWarning);
                if (docError != 0 || docWarning != 0)
                {
                    Logger.Error($"Error opening previously active doc with opendoc6 {closeDocumentItems.ActiveDocumentPath} of type {documentType} Errors: {docError} Warinings: {docWarning}");
                }
                //3.     reactivate the old file to be the active document
                docError = 0;
                // Activation is by file name only and without a rebuild; the returned model
                // replaces the base component's ModelDoc, and a null result or a missing base
                // component is only logged.
                var newModelDoc = Solidworks.ActivateDoc3(Path.GetFileName(closeDocumentItems.ActiveDocumentPath), true, (int)swRebuildOnActivation_e.swDontRebuildActiveDoc, ref docError) as ModelDoc2;
                if (docError != 0)
                {
                    Logger.Error($"Error activating previously active doc with activatedoc3 {Path.GetFileName(closeDocumentItems.ActiveDocumentPath)} Errors: {docError}");
                }
                if (newModelDoc != null)
                {
                    //4.      Assign the Base Component to the new open model doc that is now visible and active
                    if (BaseComponent != null)
                    {
                        ((SolidworksDocument)BaseComponent.Document).ModelDoc = newModelDoc;
                    }
                    else
                    {
                        Logger.Error($"Base Component was null when trying to reassign new modeldoc object, value of errors from activatedoc3: {docError}");
                    }
                }
                else
                {
                    Logger.Error("Activate Doc 3 returned null for " + Path.GetFileName(closeDocumentItems.ActiveDocumentPath));
                }
            }

            return Task.CompletedTask;
        }

        private int GetDocumentType(string docPath)
        {
            // Anything other than .SLDASM or .SLDDRW, compared case-insensitively, is treated as a
            // part, including a path with no extension: Frame.sldasm gives assembly, Frame.step
            // gives part.
            int documentType = (int)swDocumentTypes_e.swDocPART; //makes these the most common types
            var fileExtension = Path.GetExtension(docPath);
            if (fileExtension.ToUpper() == ".SLDASM")
            {
                documentType = (int)swDocumentTypes_e.swDocASSEMBLY;
            }
            else if (fileExtension.ToUpper() == ".SLDDRW")
            {
                documentType = (int)swDocumentTypes_e.swDocDRAWING;
            }
            return documentType;
        }
    }
}

/*
 * Base SolidWorks-backed component that ties a tree entry to its COM component, its feature and
 * its PLM document, and turns SolidWorks suppression states into the document's suppressed and
 * lightweight flags. SetSuppressionAndLightweightState is the central step: it updates those
 * flags. For a component that is neither suppressed nor lightweight and has no model document yet,
 * it also fetches the model from the feature and wires it into the document, the subclass's
 * PartDoc or AssemblyDoc and the active configuration's metadata. The active-configuration setter
 * keeps one Metadata PropertyChanged subscription and publishes ActiveConfigurationChangedEvent.
 * SwModelDoc_DestroyNotify2 drops model references and resets the repository when the base
 * document goes away. Static helpers merge manufacturer custom properties into configuration
 * metadata and set document visibility.
 */
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.CynoviaPdm;
using PLM_CAD.Core.Models.Suppliers;
using PLM_CAD_SWX.Extensions;
using PLM_CAD_SWX.Factories;
using Prism.Events;
using Prism.Mvvm;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using PLM_CAD.Core.WPF.Events;
using System.Windows.Forms;
using System.Security.Policy;
using System.Security.AccessControl;
using System.Security.Principal;
using Unity;
using Component = PLM_CAD.Core.Models.Components.Component;
using IComponent = PLM_CAD.Core.Models.Components.IComponent;
using IConfiguration = PLM_CAD.Core.Models.Components.IConfiguration;
using Configuration = SolidWorks.Interop.sldworks.Configuration;

namespace PLM_CAD_SWX.Models.Documents
{
    public abstract class SolidworksComponent : Component, ISolidworksComponent
    {

        private IDocument _document;
        private IConfiguration activeConfiguration;
        /// <summary>
        /// Resolved once in the constructor; the ActiveConfiguration setter publishes through it.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        public override IConfiguration ActiveConfiguration
        {
            get => activeConfiguration;
            set
            {
                // Unhooks the old metadata before the swap so only the current configuration's
                // metadata raises Metadata_PropertyChanged.
                if (activeConfiguration != null)
                {
                    activeConfiguration.Metadata.PropertyChanged -= Metadata_PropertyChanged;
                }

                // The change is measured before SetProperty overwrites the field; assigning the
                // same configuration again re-hooks the handler but publishes nothing, and
                // assigning null never publishes.
                var isConfigurationChanged = activeConfiguration != value;

                SetProperty(ref activeConfiguration, value);

                if (activeConfiguration != null)
                {
                    activeConfiguration.Metadata.PropertyChanged += Metadata_PropertyChanged;
                }

                if (isConfigurationChanged && value != null)
                {
                    _eventAggregator.GetEvent<ActiveConfigurationChangedEvent>().Publish(activeConfiguration);
                }
            }
        }

        public override string InstanceId
        {
            get
            {
                // A component with no parent has no instance suffix.
                if (Parent == null)
                {
                    return "";
                }
                // Keeps everything from the last dash on, dash included: feature name Bracket-3
                // gives -3, which SetSuppressionAndLightweightState appends to the metadata name
                // to form Bracket-3; without a dash the COM component ID is used as text.
                var name = this.Feature.Name;
                var lastIndex = name.LastIndexOf('-');
                if (lastIndex != -1)
                {
                    return name.Substring(lastIndex);
                }
                return this.ComComponent.GetID().ToString();
            }
        }

        /// <summary>
        ///     Gets or sets the document.
        /// </summary>
        /// <value>
        ///     The document.
        /// </value>
        public override IDocument Document
        {
            get => _document;
            set
            {
                try
                {
                    // The field is set before the file check, so the assignment stands even when
                    // reading the file size fails and is only logged.
                    _document = value;
                    if (File.Exists(_document.LocalPath) == true)
                    {
                        var fileLength = new FileInfo(_document.LocalPath).Length;
                        Logger.Info($"Document:{_document.LocalPath}. Size={fileLength} bytes.");
                    }
                }
                catch (Exception e)
                {
                     Logger.Info(e, "Document:" + _document.LocalPath + ". Document File Path Not Found.");
                }
            }
        }

        /// <summary>
        /// Gets the file path.
        /// </summary>
        /// <value>
        /// The file path.
        /// </value>
        public string FilePath { get; }
        /// <summary>
        /// Gets or sets the component.
        /// </summary>
        /// <value>
        /// The component.
        /// </value>
        public IComponent2 ComComponent { get; set; }

        /// <summary>
        /// Gets or sets the feature.
        /// </summary>
        /// <value>
        /// The feature.
        /// </value>
        public IFeature Feature { get; set; }
        /// <summary>
        /// Resolved from the container on every read rather than stored.
        /// </summary>
        public ISolidworksComponentFactory SolidworksComponentFactory => Container.Resolve<ISolidworksComponentFactory>();
       
        public SolidworksComponent(IComponent parent, IComponent2 component, IFeature feature, IUnityContainer container) : base(parent, container)
        {
            this.ComComponent = component;
            this.Feature = feature;
            _eventAggregator = container.Resolve<IEventAggregator>();
        }

        /// <summary>
        /// Requires the keys CynoviaDistributor, CynoviaDPN, CynoviaManufacturer and CynoviaMPN
        /// in the dictionary, otherwise a KeyNotFoundException is thrown.
        /// </summary>
        public static void AddNewManufacturer(Dictionary<string, string> CADCustomProperties, ISolidworksConfiguration config, ref bool newCustomPropertiesAssigned)
        {

            // Builds one manufacturer entry from the custom properties: one distributor with its
            // DPN, one quote with minimum quantity 1 and an empty unit price, an empty datasheet
            // and empty descriptions.
            List<Manufacturer> manufacturers = new List<Manufacturer>();
            Distributor distributor = new Distributor();
            Dpn dpn = new Dpn();
            Quotes quotes = new Quotes();
            Datasheet datasheet = new Datasheet();
            distributor.name = CADCustomProperties["CynoviaDistributor"];
            dpn.key = CADCustomProperties["CynoviaDPN"];
            distributor.dpn = dpn;
            distributor.description = "";
            datasheet.mcmasterDocuments = new List<object>();
            datasheet.src = "";
            quotes.minQuantity = 1;
            quotes.unitPrice = "";
            distributor.quotes.Add(quotes);
            var newObject = new Manufacturer(CADCustomProperties["CynoviaManufacturer"], CADCustomProperties["CynoviaMPN"], distributor, datasheet);
            newObject.description = "";
            manufacturers.Add(newObject);
            // Concat yields a new sequence that replaces Manufacturers with the entry appended
            // after any existing ones; the ref flag then tells the caller that metadata gained new
            // values.
            config.Metadata.Manufacturers = config.Metadata.Manufacturers.Concat(
                new[] { newObject });
            newCustomPropertiesAssigned = true;
        }
        public static string FixSWXName(string name)
        {
            if (name is null)
            {
                return null;
            }
            // Returns the text after the last slash, e.g. Assem1/Part2-1 gives Part2-1; null stays
            // null and a name without a slash is returned unchanged.
            if (name.Contains("/"))
            {
                var lastIndex = name.LastIndexOf('/');
                return name.Substring(lastIndex + 1);
            }
            return name;
        }
        public static void GetSWXManufacturers(Dictionary<string, string> CADCustomProperties, ISolidworksConfiguration config, ref bool newCustomPropertiesAssigned)
        {
            bool found = false;
            foreach (Manufacturer manufacturer in config.Metadata.Manufacturers)
            {
                // A manufacturer counts as present when its MPN key equals the non-empty
                // CynoviaMPN property; an empty MPN never matches, so with a non-empty
                // manufacturer name a new entry is added on each call.
                if (manufacturer.mpn.key == CADCustomProperties["CynoviaMPN"] && !string.IsNullOrEmpty(CADCustomProperties["CynoviaMPN"]))
                {
                    found = true;
                }
            }
            if (!found && !string.IsNullOrEmpty(CADCustomProperties["CynoviaManufacturer"]))
            {
                SolidworksComponent.AddNewManufacturer(CADCustomProperties, config, ref newCustomPropertiesAssigned);
            }
        }
        public bool GetSolidworksLightweightState(int state)
        {
            //swComponentSuppressionState_e.swComponentResolved fires when the component is checked out and is in resolved state
            //swComponentSuppressionState_e.swComponentLightweight means component is lightweight
            swComponentSuppressionState_e swCompState = (swComponentSuppressionState_e)state;
            // Lightweight states give true and resolved states false. Suppressed returns the
            // document's current flag, so a suppressed component keeps its earlier lightweight
            // status. An ID mismatch or any other value is logged and thrown.
            switch (swCompState)
            {

                case swComponentSuppressionState_e.swComponentLightweight:
                case swComponentSuppressionState_e.swComponentFullyLightweight:
                    return true;
                case swComponentSuppressionState_e.swComponentSuppressed:
                    return Document.IsComponentLightWeight;
                case swComponentSuppressionState_e.swComponentFullyResolved:
                case swComponentSuppressionState_e.swComponentResolved:
                    return false;
                case swComponentSuppressionState_e.swComponentInternalIdMismatch:             //Internal ID of the component doesn't match ID of the scenegraph node
                    Logger.Error("Solidworks Component " + Document.LocalPath + " Returned State: Internal ID Mismatch, please repair the file");
                    throw new Exception("Solidworks Component Returned State: Internal ID Mismatch, please repair the file");
                default:
                    Logger.Error($"Solidworks Component {Document.LocalPath} State {swCompState} Not Recognized");
                    throw new Exception("Solidworks Component State Not Recognized");
            }
        }
        public bool GetSolidworksSuppressionState(int state)
        {
            //swComponentSuppressionState_e.swComponentResolved fires when the component is checked out and is in resolved state
            //swComponentSuppressionState_e.swComponentLightweight means component is lightweight
            swComponentSuppressionState_e swCompState = (swComponentSuppressionState_e)state;

            // Only the suppressed state gives true; mismatch and unknown values are logged and
            // thrown as in GetSolidworksLightweightState, so callers get an exception rather than
            // a default.
            switch (swCompState)
            {
                case swComponentSuppressionState_e.swComponentSuppressed:
                    return true;
                case swComponentSuppressionState_e.swComponentLightweight:
                case swComponentSuppressionState_e.swComponentFullyResolved:
                case swComponentSuppressionState_e.swComponentResolved:
                case swComponentSuppressionState_e.swComponentFullyLightweight:
                    return false;

                case swComponentSuppressionState_e.swComponentInternalIdMismatch:             //Internal ID of the component doesn't match ID of the scenegraph node
                    Logger.Error("Solidworks Component " + Document.LocalPath + " Returned State: Internal ID Mismatch, please repair the file");
                    throw new Exception("Solidworks Component Returned State: Internal ID Mismatch, please repair the file");
                default:
                    Logger.Error($"Solidworks Component {Document.LocalPath} State {swCompState} Not Recognized");
                    throw new Exception("Solidworks Component State Not Recognized");
            }
        }

        /// <summary>
        /// Handles the visibility of SWXFiles and their windows.
        /// </summary>
        /// <param name="visibility">if set to <c>true</c> [visibility].</param>
        /// <param name="sldWorks">The sld works.</param>
        public static void HandleVisibilityOfSWXFiles(bool visibility, SldWorks sldWorks)
        {


            // The same visibility is applied to the part, assembly and drawing document types.
            sldWorks.DocumentVisible(visibility, (int)swDocumentTypes_e.swDocPART);   //Part

            sldWorks.DocumentVisible(visibility, (int)swDocumentTypes_e.swDocASSEMBLY);//Assembly

            sldWorks.DocumentVisible(visibility, (int)swDocumentTypes_e.swDocDRAWING); //Drawing
        }

        public void SetSuppressionAndLightweightState(int state)
        {
            // Suppression is decided first, and a suppressed part or assembly loses its PartDoc or
            // AssemblyDoc handle; the casts of this rely on the document type matching the
            // concrete subclass.
            this.SuppressionState = this.GetSolidworksSuppressionState(state);
            Document.UpdateSuppressionState();
            if (this.Document.SuppressionState)
            {
                if (this.Document.Type == DocumentType.Part)
                {
                    ((SolidworksPart)this).PartDoc = null;
                }
                else if (this.Document.Type == DocumentType.Assembly)
                {
                    ((SolidworksAssembly)this).AssemblyDoc = null;
                }
            }

            // Drawings skip the lightweight update. For a suppressed state,
            // GetSolidworksLightweightState reads the flag that is about to be written, so the old
            // value is kept.
            if (this.Document.Type != DocumentType.Drawing)
            {
                this.Document.IsComponentLightWeight = this.GetSolidworksLightweightState(state);
                Document.UpdateLightWeightStatus(this.Document.IsComponentLightWeight);
                // PDM file flags are refreshed only under SolidWorks PDM and only when the
                // document has a PDM file.
                if (this.CompanySettings.PdmVersion == PdmVersion.SolidworksPdm && this.Document.PdmFile != null)
                {
                    Document.PdmFile.UpdateIsPdmFile();
                }
            }
            //If its suppressed, there is no need to attempt to retreieve the document and retrieving the document
            //and assigning it to the part doc object will mess up configuration state
            if (!this.Document.SuppressionState && !this.Document.IsComponentLightWeight)
            {
                //Assign the solidworks solidworksDoc object to the document object
                if (((SolidworksDocument)Document).ModelDoc == null)
                {
                    try
                    {
                        // The model comes from the feature's specific feature, which must be a
                        // component; the direct casts to PartDoc or AssemblyDoc throw for a model
                        // of another kind, and the catch below logs that.
                        var specificFeature = this.Feature.GetSpecificFeature2();
                        if (specificFeature != null)
                        {
                            if (specificFeature is IComponent2 component)
                            {
                                this.ComComponent = component;
                                if (Document.Type == DocumentType.Part)
                                {
                                    ((SolidworksPart)this).PartDoc = (PartDoc)((IComponent2)component).GetModelDoc2();
                                }
                                else if (this.Document.Type == DocumentType.Assembly)
                                {
                                    ((SolidworksAssembly)this).AssemblyDoc =
                                        (AssemblyDoc)((IComponent2)component).GetModelDoc2();
                                }

                                // The model is also given to the document and to the active
                                // configuration's metadata; unlike
                                // SetStatusToResolvedFromLightweight, setting AssemblyDoc here
                                // does not call AttachEventHandlers.
                                if (((IComponent2)component).GetModelDoc2() is ModelDoc2 doc)
                                {
                                    ((SolidworksDocument)this.Document).ModelDoc = doc;
                                    //Assign the sldprt value to the PartDoc in the document
                                    //If we do this on the document, we get an exception
                                    ((SolidworksMetadata)this.ActiveConfiguration.Metadata).SldwrksPart = doc;

                                    // The SolidWorks configuration is replaced only when the
                                    // model's active configuration is of type Configuration.
                                    var solidworksConfig = doc.GetActiveConfiguration();
                                    if (solidworksConfig is Configuration)
                                    {
                                        ((SolidworksConfiguration)this.ActiveConfiguration).SldConfig = (Configuration)solidworksConfig;
                                    }

                                    // Custom properties are reread before the name is rebuilt from
                                    // the metadata name plus InstanceId.
                                    this.ActiveConfiguration.Metadata.GetCustomProperties();
                                    this.Name = this.ActiveConfiguration.Metadata.Name + InstanceId;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error("Exception populating COM objects for comp: " + Name + " Message: " + e.Message +
                                    " Stack Trace: " + e.StackTrace);
                    }
                }
            }
        }
        /// <summary>
        /// Clears the document's model and the subclass's PartDoc or AssemblyDoc when SolidWorks
        /// destroys the model; DestroyType is not consulted.
        /// </summary>
        public int SwModelDoc_DestroyNotify2(int DestroyType)
        {
            ((SolidworksDocument)this.Document).ModelDoc = null;
            if (this.Document.Type == DocumentType.Part)
            {
                ((SolidworksPart)this).PartDoc = null;
            }
            else if (this.Document.Type == DocumentType.Assembly)
            {
                ((SolidworksAssembly)this).AssemblyDoc = null;
            }

            // When the destroyed model belongs to the repository's base component, matched by
            // local path, the repository is reset. The base component is cleared, all components
            // are closed and configurations are cleared, then SourceChanged(true) and
            // AssemblyTreeViewLoading(false) are published.
            if (this.ComponentRepo.BaseComponent != null && this.Document != null)
            {
                if (this.ComponentRepo.BaseComponent?.Document.LocalPath == this.Document.LocalPath)
                {
                    this.ComponentRepo.BaseComponent = null;
                    this.ComponentRepo.CloseAll();
                    this.ComponentRepo.Configurations.Clear();
                    this.EventAggregator.GetEvent<SourceChanged>().Publish(true);
                    this.EventAggregator.GetEvent<AssemblyTreeViewLoading>().Publish(false);
                }
            }

            return 0;
        }
    }
}

/*
 * Keeps the PLM metadata of one SolidWorks model configuration in bindable properties and moves it
 * to and from the file's custom properties through a CustomPropertyManager. Reading goes through
 * GetAllProperties, whose results GetCustomProperties and GetLegacyCustomProperties pass to
 * UpdateSupportedCustomPropertyByKey. Writing goes through WriteToFile, which resolves each
 * field's property name and replaces the property by delete-and-add.
 * CompanySettings.ConfigurationsEnabled decides on every call whether configuration-level or
 * file-level properties are used. Edits to the Specifications collection are mirrored into the
 * file as they happen, and choosing a category refills that collection from the company's category
 * list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Helpers;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.CustomProperties;
using PLM_CAD.Core.Models.Suppliers;
using PLM_CAD_SWX.Extensions;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using NLog;
using Unity;
using CustomPropertyType = PLM_CAD_SWX.Extensions.CustomPropertyType;
using IConfiguration = PLM_CAD.Core.Models.Components.IConfiguration;
using Configuration = SolidWorks.Interop.sldworks.Configuration;

namespace PLM_CAD_SWX.Models.Documents
{
    /// <summary>
    /// SldwrksPart is the open model document that every file read, write and save goes through;
    /// most methods only log when it is null.
    /// </summary>
    public class SolidworksMetadata : Metadata, ISolidworksMetadata
    {
        /// <summary>
        /// Backing fields for the overridden properties further down; each of those setters passes
        /// its field to SetProperty.
        /// </summary>
        private string cpn;
        private int docsCount;
        private DateTime lastSynced;
        private IEnumerable<Manufacturer> manufacturers;
        private string mass;
        private Status status;
        private bool suppressionState;
        private string unitOfMeasure;
        private string uofMQty;
        private string description;
        private string eid;
        private string modifiedBy;
        private string procurement;
        private string revision;
        private string workflowState;

        /// <summary>
        /// Metadata of a configuration of the model: the file's custom properties follow the
        /// Specifications collection, and choosing a category rebuilds that collection.
        /// </summary>
        public SolidworksMetadata(IModelDoc2 modelDoc, IUnityContainer container, IConfiguration configuration) : base(container, configuration)
        {
            // The logger is assigned before the handlers are subscribed, because the category
            // handler logs.
            Logger = LogManager.GetCurrentClassLogger();
            SldwrksPart = modelDoc;
            // Subscribes to the collection instance that exists now; the handler writes each
            // custom-property specification straight into the file.
            Specifications.CollectionChanged += Specifications_CollectionChanged;
            // The handler replaces the whole Specifications content whenever a different, valid
            // category is chosen.
            CategoryChanged += CategoryChangedEventHandler;
        }

        /// <summary>
        /// Read from the model document on each access rather than stored.
        /// </summary>
        public string LocalPath => SldwrksPart.GetPathName();
        /// <summary>
        /// Derived from the configuration's document path with only the extension swapped, e.g.
        /// bracket.sldprt gives bracket.slddrw in the same folder.
        /// </summary>
        public override string DrawingDocumentPath => Path.ChangeExtension(Configuration.Document.LocalPath, ".slddrw");
        public static void SpecificationValueChanged()
        {
        }
        /// <summary>
        /// Only specifications with IsCustomProp set reach the file. Add writes each new item with
        /// delete-and-add. Remove, Replace and Reset first delete the old items' properties by name
        /// and then write any new items, so replacing X with Y deletes X's property and writes Y's.
        /// Move falls through with no file change. Without a manager, the change stays in memory
        /// only.
        /// </summary>
        private void Specifications_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CustomPropertyManager customPropertyCOM;
            customPropertyCOM = GetCustomPropertyManagerCOM();
            if (customPropertyCOM == null)
                return;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (Specification newSpecifications in e.NewItems)
                    {
                        if (newSpecifications.IsCustomProp)
                        {
                            //Update custom properties
                            DeleteAndAddCustomTextProperty(newSpecifications.Name, newSpecifications.Value, customPropertyCOM);
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Reset:
                case NotifyCollectionChangedAction.Replace:
                    // Reset, which ObservableCollection.Clear raises, carries no OldItems, so
                    // clearing the collection deletes no property from the file.
                    if (e.OldItems != null)
                    {
                        foreach (Specification oldSpecifications in e.OldItems)
                        {
                            if (oldSpecifications.IsCustomProp)
                            {
                                //Update custom properties
                                RemoveSWXPropertyAndValue(oldSpecifications.Name, customPropertyCOM);
                            }
                        }
                    }
                    if (e.NewItems != null)
                    {
                        foreach (Specification newSpecifications in e.NewItems)
                        {
                            if (newSpecifications.IsCustomProp)
                            {
                                //Update custom properties
                                DeleteAndAddCustomTextProperty(newSpecifications.Name, newSpecifications.Value, customPropertyCOM);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// A null name or the placeholder "Set Category" is ignored. Any other name must match an
        /// entry in CompanySettings.Categories.List exactly and case-sensitively. Clear then raises
        /// a Reset, and each Add raises an Add, so the collection handler sees every new
        /// specification. The copies carry only Name and IsRequired from the category template.
        /// </summary>
        private void CategoryChangedEventHandler(object sender, Category e)
        {
            if (e.Name != null && e.Name != "Set Category")
            {
                var newCategory = CompanySettings.Categories.List.FirstOrDefault(v => v.Name == e.Name);
                if (newCategory != null)
                {
                    if (Specifications != null)
                    {
                        Specifications.Clear();
                    }
                    else
                    {
                        Specifications = new System.Collections.ObjectModel.ObservableCollection<ISpecification>();
                    }
                    //Create new specifications collection
                    foreach (Specification specification in newCategory.Specifications)
                    {
                        Specifications.Add(new Specification { Name = specification.Name, IsRequired = specification.IsRequired });
                    }
                }
                else
                {
                    var message = "Invalid Category " + e.Name + " Selected";
                    Logger.Error(message);
                    // The log line names the bad category, but the thrown exception carries only a
                    // generic message and propagates to whatever raised CategoryChanged.
                    throw new Exception("Invalid Category Selected");
                }
            }
        }

        /// <summary>
        /// Gets old named custom properties and convert them into the new format.
        /// </summary>
        public override void GetLegacyCustomProperties()
        {
            if (SldwrksPart != null)
            {
                // Legacy properties are always read from the file-level manager, whatever
                // ConfigurationsEnabled says.
                var customProperties = GetAllProperties(CustomPropertyType.Default);
                if (customProperties != null)
                {
                    // Any supported property read triggers the rewrite.
                    var wrote = false;
                    foreach (var customPropertyManager in customProperties)
                    {
                        // |= evaluates both sides, so every property is passed to
                        // UpdateSupportedCustomPropertyByKey even after one has returned true;
                        // e.g. results false, true, false still make three calls and leave wrote
                        // true.
                        wrote |= UpdateSupportedCustomPropertyByKey(customPropertyManager.Name, customPropertyManager.Value);
                    }
                    if (wrote)
                    {
                        // WriteToFile(false) writes the values without saving.
                        // ClearLegacyCustomProperties then deletes the legacy names and performs
                        // the save, so both changes land on disk in that one save.
                        WriteToFile(false);
                        ClearLegacyCustomProperties();
                    }
                }
                else
                {
                    Logger.Error("Failed to get Legacy custom properties for component: " + Name);
                }
            }
        }

        /// <summary>
        /// Gets custom properties from the file and update this component with any values if the file has been updated.
        /// </summary>
        public override void GetCustomProperties()
        {
            if (SldwrksPart != null)
            {
                IEnumerable<CustomProperty> customProperties;
                // This is the same switch GetCustomPropertyManagerCOM uses, so reading and writing
                // look at the same property set.
                if (CompanySettings.ConfigurationsEnabled)
                {
                    customProperties = GetAllProperties(CustomPropertyType.Configuration);
                }
                else
                {
                    customProperties = GetAllProperties(CustomPropertyType.Default);
                }

                if (customProperties != null)
                {
                    foreach (var customProperty in customProperties)
                    {
                        // The return value is not used here, unlike in GetLegacyCustomProperties,
                        // so reading alone triggers no rewrite of the file.
                        UpdateSupportedCustomPropertyByKey(customProperty.Name, customProperty.Value);
                    }
                }
                else
                {
                    Logger.Error("Failed to get custom properties for: " + Name);
                }
            }
        }

        /// <summary>
        /// if the custom property exists with no value, set a value
        /// Removes and readds the property when a value is updated (Prevents Duplicates)
        /// </summary>
        /// <param name="name">Unique custom property name</param>
        /// <param name="value">value set to the custom property</param>
        /// <param name="customPropertyManagerCOM">custom property manager COM object for interacting with SWX</param>
        public void SetSWXPropertyValue(string name, string value, CustomPropertyManager customPropertyManagerCOM)
        {
            //get current value
            var errorStatus = customPropertyManagerCOM.Get6(name, false, out string _, out string _value, out bool _, out bool _);

            //compare to given value
            if (errorStatus != (int)swCustomInfoGetResult_e.swCustomInfoGetResult_NotPresent && _value != value)
            {
                //remove property and readd property with new value
                var returnValue = customPropertyManagerCOM.Set2(name, value);
                // Nothing is written when the property is absent or already holds the given value.
                // When it holds "A" and "B" is given, Set2 is tried first. A NotPresent result
                // falls back to delete-and-add. TypeMismatch and LinkedProp are only logged, and
                // any other result passes silently.
                if (returnValue == (int)swCustomInfoSetResult_e.swCustomInfoSetResult_NotPresent)
                {
                    DeleteAndAddCustomTextProperty(name, value, customPropertyManagerCOM);
                }
                else if (returnValue == (int)swCustomInfoSetResult_e.swCustomInfoSetResult_TypeMismatch)
                {
                    Logger.Error("SWX Property " + name + " has wrong type");
                }
                else if (returnValue == (int)swCustomInfoSetResult_e.swCustomInfoSetResult_LinkedProp)
                {
                    Logger.Error("SWX Property " + name + " is a linked property and could not be updated");
                }
            }
        }

        /// <summary>
        /// Creates a custom property (delete then add) for a specification if missing.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="customPropertyManagerCOM"></param>
        public void CreateCustomPropertyIfMissing(string name, string value, CustomPropertyManager customPropertyManagerCOM)
        {
            //get current value
            var errorStatus = customPropertyManagerCOM.Get6(name, false, out _, out _, out _, out _);
            //compare to given value
            if (errorStatus == (int)swCustomInfoGetResult_e.swCustomInfoGetResult_NotPresent)
            {
                // An existing property keeps its value, so a Description already in the file is
                // not overwritten by this call.
                DeleteAndAddCustomTextProperty(name, value, customPropertyManagerCOM);
            }
        }

        /// <summary>
        /// Deletes the custom property and adds it again, with a given value.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="customPropertyManagerCOM"></param>
        /// <returns></returns>
        public int DeleteAndAddCustomTextProperty(string name, string value, CustomPropertyManager customPropertyManagerCOM)
        {
            // Add3 with the delete-and-add option replaces any property of that name, whatever its
            // former type, with a text property. The Add3 result code is returned unchanged.
            return customPropertyManagerCOM.Add3(name,
                (int)swCustomInfoType_e.swCustomInfoText,
                value,
                (int)swCustomPropertyAddOption_e.swCustomPropertyDeleteAndAdd);
        }

        /// <summary>
        /// Deletes the given custom property
        /// </summary>
        /// <param name="customPropertyCOM"></param>
        /// <returns></returns>
        public int RemoveSWXPropertyAndValue(string name, CustomPropertyManager customPropertyManagerCOM)
        {
            // Returns the Delete2 result code; the callers in this class ignore it.
            return customPropertyManagerCOM.Delete2(name);
        }

        /// <summary>
        /// An absent property and one holding an empty string both come back as string.Empty, so
        /// callers cannot tell them apart.
        /// </summary>
        public string GetSWXPropertyValue(string name, CustomPropertyManager customPropertyManagerCOM)
        {
            //get current value
            var errorStatus = customPropertyManagerCOM.Get6(name, false, out string _, out string _value, out bool _, out bool _);
            //compare to given value
            if (errorStatus != (int)swCustomInfoGetResult_e.swCustomInfoGetResult_NotPresent)
            {
                return _value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Iterate over all properties on the document file
        /// </summary>
        /// <returns></returns>
        public IEnumerable<CustomProperty> GetAllProperties(CustomPropertyType type)
        {
            // Because the method is an iterator, this lookup and GetAll3 run only when the caller
            // starts enumerating, and a missing manager yields an empty sequence rather than null.
            var manager = GetSWXCustomPropertyManager(type);
            if (manager == null)
            {
                Logger.Error("Could not get Custom property manager for: " + Configuration.Document.LocalPath);
                yield break;
            }

            // These start as empty typed arrays and are replaced by the arrays GetAll3 writes back
            // through ref.
            object propNamesObj = new string[0];
            object propTypesObj = new swCustomInfoType_e[0];
            object propValuesObj = new string[0];
            object propResolvedObj = new swCustomInfoGetResult_e[0];
            object propLinkObj = new int[0];
            var numberReturned = manager.GetAll3(ref propNamesObj, ref propTypesObj, ref propValuesObj,
                ref propResolvedObj, ref propLinkObj);

            // The casts assume GetAll3 returned arrays of these element types.
            var propNamesArray = (string[])propNamesObj;
            var propTypesArray = (swCustomInfoType_e[])propTypesObj;
            var propValuesArray = (string[])propValuesObj;
            var propResolvedArray = (swCustomInfoGetResult_e[])propResolvedObj;
            var propLinkArray = (int[])propLinkObj;

            // numberReturned bounds the loop, and the five arrays are read in parallel, so index i
            // describes one property. A link value of 1 becomes true; any other value becomes
            // false.
            for (var i = 0; i < numberReturned; i++)
            {
                var customProperty = new CustomProperty(propNamesArray[i], propValuesArray[i], propTypesArray[i], propResolvedArray[i], propLinkArray[i] == 1);
                yield return customProperty;
            }
        }

        /// <summary>
        /// Gets the custom property manager object from SWX file.
        /// </summary>
        /// <returns></returns>
        public CustomPropertyManager GetSWXCustomPropertyManager(CustomPropertyType type)
        {
            try
            {
                var propertyConfig = string.Empty;
                // The configuration branch prefers the manager of this metadata's own
                // SolidworksConfiguration. The other branch uses the model extension's manager
                // reached through Configuration.Document.
                if (type == CustomPropertyType.Configuration)
                {
                    //If configuration exists
                    var customPropertyManager = (Configuration as SolidworksConfiguration)?.SldConfig?.CustomPropertyManager;
                    if (customPropertyManager == null)
                    {
                        // The fallback is the active configuration of SldwrksPart, which need not
                        // be the configuration this metadata belongs to.
                        customPropertyManager = ((SolidWorks.Interop.sldworks.Configuration)SldwrksPart.GetActiveConfiguration())?.CustomPropertyManager;
                    }
                    return customPropertyManager;
                }
                else
                {
                    //Default is ""
                    return (((SolidworksDocument)Configuration.Document).ModelDoc.Extension.CustomPropertyManager[propertyConfig]);
                }
            }
            catch (Exception e)
            {
                // Any failure, including Configuration.Document not being a SolidworksDocument, is
                // logged and reported as null, which every caller here treats as having no
                // manager.
                Logger.Error("Could not get SWX Custom Property Manager for: " + Configuration.Document.LocalPath + " Message: " + e.Message + " StackTrace: " + e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Update file with values from this component
        /// </summary>
        /// <param name="shouldSaveToFile"></param>
        public override void WriteToFile(bool shouldSaveToFile = true)
        {
            try
            {
                var customPropertyManagerCOM = GetCustomPropertyManagerCOM();

                // All three must be present. A null ID skips the whole write and logs the same
                // warning as a null part.
                if (SldwrksPart != null && ID != null && customPropertyManagerCOM != null)
                {
                    // Each SaveCustomProperty call resolves the field's property name and replaces
                    // the property with a text value by delete-and-add.
                    SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.Id, ID, customPropertyManagerCOM);
                    SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.Cpn, Cpn, customPropertyManagerCOM);
                    SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.Name, Name, customPropertyManagerCOM);
                    SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.Category, Category.Name, customPropertyManagerCOM);
                    // A null or empty Revision is written as "—", so the revision property is
                    // always written with a visible value.
                    SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.Revision, string.IsNullOrEmpty(Revision) ? "—" : Revision, customPropertyManagerCOM);
                    // Status is stored as the text EnumHelper.GetDescription gives for it, not as
                    // its numeric value.
                    SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.Status, EnumHelper.GetDescription(Status), customPropertyManagerCOM);
                    SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.Eid, EID, customPropertyManagerCOM);
                    SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.LastRevision, LastReleasedRevision, customPropertyManagerCOM);
                    SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.EcoApprovalDate, ECOApprovalDate, customPropertyManagerCOM);
                    SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.EcoApprovers, ECOApprovers, customPropertyManagerCOM);
                    SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.EcoNumber, ECONumber, customPropertyManagerCOM);
                    SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.EcoAuthor, ECOAuthor, customPropertyManagerCOM);

                    // A null Family writes nothing, so any Family property already in the file
                    // stays as it was.
                    if (Family != null)
                    {
                        SaveCustomProperty(CustomPropertiesManager, CustomPropertyField.Family, Family.value, customPropertyManagerCOM);
                    }
                    // Description uses the literal property name rather than a resolved field
                    // name, and it is only created when missing.
                    CreateCustomPropertyIfMissing("Description", Description, customPropertyManagerCOM);
                    // Passing false lets GetLegacyCustomProperties defer the save to
                    // ClearLegacyCustomProperties.
                    if (shouldSaveToFile)
                    {
                        int errors = 0, warnings = 0;
                        // The save is silent. A failed save is only logged with the error and
                        // warning codes Save3 returned, and the method still returns normally.
                        bool saveSuccess = SldwrksPart.Save3((int)swSaveAsOptions_e.swSaveAsOptions_Silent, ref errors, ref warnings);
                        if (!saveSuccess)
                        {
                            Logger.Error(string.Format("Solidworks File Failed to save with errors: {0} and warnings: {1}", errors, warnings));
                        }
                    }
                }
                else
                {
                    Logger.Warn("Tried to save SolidworksMetadata but SldwrksPart was null");
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed, so a caller cannot tell a failed write from
                // a successful one.
                Logger.Error("Exception in WriteToFile for " + Name + ", Message: " + e.Message + " Stack Trace: " + e.StackTrace);
                return;
            }
        }

        /// <summary>
        /// Gets the custom property manager COM Object based on if configurations are enabled or not.
        /// </summary>
        /// <returns>CustomPropertyManager</returns>
        public CustomPropertyManager GetCustomPropertyManagerCOM()
        {
            // Returns null when GetSWXCustomPropertyManager cannot get a manager.
            CustomPropertyManager customPropertyManagerCOM = null;

            if (CompanySettings.ConfigurationsEnabled)
            {
                //Get Configuration specific properties
                customPropertyManagerCOM = GetSWXCustomPropertyManager(CustomPropertyType.Configuration);
            }
            else
            {
                customPropertyManagerCOM = GetSWXCustomPropertyManager(CustomPropertyType.Default);
            }

            return customPropertyManagerCOM;
        }

        /// <summary>
        /// Clear all CPNManager defined custom properties from file (file has to be saved to get cleared properties).
        /// </summary>
        public override void ClearCustomProperties(bool shouldSaveToFile = true)
        {
            if (SldwrksPart != null)
            {
                var customPropertyManagerCOM = GetCustomPropertyManagerCOM();
                if (customPropertyManagerCOM != null)
                {
                    // Each field is first passed to RemoveSupportedCustomPropertyByField, then its
                    // resolved property is deleted from the file. Nine fields are cleared. The ECO
                    // fields and Description that WriteToFile writes stay in the file.
                    RemoveSupportedCustomPropertyByField(CustomPropertyField.Id);
                    ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Id, customPropertyManagerCOM);
                    RemoveSupportedCustomPropertyByField(CustomPropertyField.Cpn);
                    ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Cpn, customPropertyManagerCOM);
                    RemoveSupportedCustomPropertyByField(CustomPropertyField.Name);
                    ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Name, customPropertyManagerCOM);
                    RemoveSupportedCustomPropertyByField(CustomPropertyField.Category);
                    ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Category, customPropertyManagerCOM);
                    RemoveSupportedCustomPropertyByField(CustomPropertyField.Revision);
                    ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Revision, customPropertyManagerCOM);
                    RemoveSupportedCustomPropertyByField(CustomPropertyField.Status);
                    ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Status, customPropertyManagerCOM);
                    RemoveSupportedCustomPropertyByField(CustomPropertyField.Eid);
                    ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Eid, customPropertyManagerCOM);
                    RemoveSupportedCustomPropertyByField(CustomPropertyField.Family);
                    ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.Family, customPropertyManagerCOM);
                    RemoveSupportedCustomPropertyByField(CustomPropertyField.LastRevision);
                    ClearCustomProperty(CustomPropertiesManager, CustomPropertyField.LastRevision, customPropertyManagerCOM);
                    // Without the save, the deletions exist only in the open document.
                    if (shouldSaveToFile)
                    {
                        try
                        {
                            int errors = 0, warnings = 0;
                            bool saveSuccess = SldwrksPart.Save3((int)swSaveAsOptions_e.swSaveAsOptions_Silent, ref errors, ref warnings);
                            if (!saveSuccess)
                            {
                                Logger.Error(string.Format("Solidworks File Failed to save with errors: {0} and warnings: {1}", errors, warnings));
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.Error("Exception trying to save after clearing custom properties. Message: " + e.Message + " StackTrace: " + e.StackTrace);
                        }
                    }
                }
                else
                {
                    Logger.Error("Could not get SWX Custom Property Manager, clear custom properties failed.");
                    return;
                }
            }
            else
            {
                Logger.Error("Tried to clear custom properties from SolidworksMetadata but SldwrksPart was null.");
            }
        }

        /// <summary>
        /// Clear all CPNManager defined legacy custom properties from file (file has to be saved to get cleared properties).
        /// </summary>  
        public override void ClearLegacyCustomProperties()
        {
            if (SldwrksPart != null)
            {
                var customPropertyManagerCOM = GetCustomPropertyManagerCOM();
                if (customPropertyManagerCOM != null)
                {
                    // Ten fields are cleared here, including PLMPN, which WriteToFile never
                    // writes. The save below happens every time the manager is found, unlike in
                    // ClearCustomProperties.
                    ClearLegacyCustomProperty(CustomPropertiesManager, CustomPropertyField.Id, customPropertyManagerCOM);
                    ClearLegacyCustomProperty(CustomPropertiesManager, CustomPropertyField.Cpn, customPropertyManagerCOM);
                    ClearLegacyCustomProperty(CustomPropertiesManager, CustomPropertyField.Name, customPropertyManagerCOM);
                    ClearLegacyCustomProperty(CustomPropertiesManager, CustomPropertyField.PLMPN, customPropertyManagerCOM);
                    ClearLegacyCustomProperty(CustomPropertiesManager, CustomPropertyField.Category, customPropertyManagerCOM);
                    ClearLegacyCustomProperty(CustomPropertiesManager, CustomPropertyField.Revision, customPropertyManagerCOM);
                    ClearLegacyCustomProperty(CustomPropertiesManager, CustomPropertyField.Status, customPropertyManagerCOM);
                    ClearLegacyCustomProperty(CustomPropertiesManager, CustomPropertyField.Eid, customPropertyManagerCOM);
                    ClearLegacyCustomProperty(CustomPropertiesManager, CustomPropertyField.Family, customPropertyManagerCOM);
                    ClearLegacyCustomProperty(CustomPropertiesManager, CustomPropertyField.LastRevision, customPropertyManagerCOM);

                    try
                    {
                        int errors = 0, warnings = 0;
                        bool saveSuccess = SldwrksPart.Save3((int)swSaveAsOptions_e.swSaveAsOptions_Silent, ref errors, ref warnings);
                        if (!saveSuccess)
                        {
                            Logger.Error(string.Format("Solidworks File Failed to save with errors: {0} and warnings: {1}", errors, warnings));
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error("Exception trying to save after clearing legacy custom properties. Message: " + e.Message + " StackTrace: " + e.StackTrace);
                    }
                }
                else
                {
                    Logger.Error("Failed to clear legacy custom properties, custom property manager was null");
                    return;
                }
            }
            else
            {
                Logger.Error("Tried to clear legacy custom properties from SolidworksMetadata but SldwrksPart was null.");
            }
        }

        /// <summary>
        /// Saves a custom property to the configuration of the file it represent.
        /// </summary>
        /// <param name="customPropertyManager">CustomPropertyManager</param>
        /// <param name="field">CustomPropertyField specifying the property to save</param>
        /// <param name="value">String value to set to the property</param>
        /// <param name="customPropertyManagerCOM"></param>
        public void SaveCustomProperty(ICustomPropertiesManager customPropertyManager, CustomPropertyField field, string value, CustomPropertyManager customPropertyManagerCOM)
        {
            // The field is turned into the property name this company uses. When no name resolves,
            // nothing is written and only an error is logged.
            var propertyName = customPropertyManager.GetResolvedPropertyName(field);
            if (!string.IsNullOrEmpty(propertyName))
            {
                DeleteAndAddCustomTextProperty(propertyName, value, customPropertyManagerCOM);
            }
            else
            {
                Logger.Error("Tried to save custom property " + propertyName + " but ModelDoc was null.");
            }
        }

        /// <summary>
        /// Clears (removes) a custom property from the configuration of the file it represent.
        /// </summary>
        /// <param name="customPropertyManager">CustomPropertyManager</param>
        /// <param name="field">CustomPropertyField specifying the property to clear</param>
        /// <param name="customPropertyManagerCOM"></param>
        public void ClearCustomProperty(ICustomPropertiesManager customPropertyManager, CustomPropertyField field, CustomPropertyManager customPropertyManagerCOM)
        {
            // Same name resolution as SaveCustomProperty. When the name cannot be resolved, the
            // file is left unchanged.
            var propertyName = customPropertyManager.GetResolvedPropertyName(field);
            if (!string.IsNullOrEmpty(propertyName))
            {
                RemoveSWXPropertyAndValue(propertyName, customPropertyManagerCOM);
            }
            else
            {
                Logger.Error("Tried to clear custom property " + propertyName + " but ModelDoc was null.");
            }
        }

        /// <summary>
        /// Clears (removes) a custom property from the configuration of the file it represent.
        /// </summary>
        /// <param name="customPropertyManager">CustomPropertyManager</param>
        /// <param name="field">CustomPropertyField specifying the property to clear</param>
        /// <param name="customPropertyManagerCOM"></param>
        public void ClearLegacyCustomProperty(ICustomPropertiesManager customPropertyManager, CustomPropertyField field, CustomPropertyManager customPropertyManagerCOM)
        {
            // Resolves and deletes exactly as ClearCustomProperty does;
            // ClearLegacyCustomProperties calls it with its own field list.
            var propertyName = customPropertyManager.GetResolvedPropertyName(field);
            if (!string.IsNullOrEmpty(propertyName))
            {
                RemoveSWXPropertyAndValue(propertyName, customPropertyManagerCOM);
            }
            else
            {
                Logger.Error("Tried to clear custom property " + propertyName + " but ModelDoc was null.");
            }
        }

        /// <summary>
        /// Forwards to the base Category.
        /// </summary>
        public override Category Category { get => base.Category; set => base.Category = value; }

        public override string Cpn { get => cpn; set => SetProperty(ref cpn, value); }

        /// <summary>
        /// DrawingDocumentPath, GetAllProperties and GetSWXCustomPropertyManager read
        /// Configuration.Document, so it must be set before any of them is used.
        /// </summary>
        public override IConfiguration Configuration { get; set; }

        public override string Description { get => description; set => SetProperty(ref description, value); }

        public override int DocsCount { get => docsCount; set => SetProperty(ref docsCount, value); }

        public override string EID { get => eid; set => SetProperty(ref eid, value); }

        /// <summary>
        /// Reports read-only when there is no model document.
        /// </summary>
        public override bool IsReadOnly => SldwrksPart?.IsOpenedReadOnly() ?? true;

        public override DateTime LastSynced { get => lastSynced; set => SetProperty(ref lastSynced, value); }

        public override IEnumerable<Manufacturer> Manufacturers { get => manufacturers; set => SetProperty(ref manufacturers, value); }

        public override string Mass { get => mass; set => SetProperty(ref mass, value); }

        public override string ModifiedBy { get => modifiedBy; set => SetProperty(ref modifiedBy, value); }

        public override string Procurement { get => procurement; set => SetProperty(ref procurement, value); }

        public override string Revision { get => revision; set => SetProperty(ref revision, value); }

        public override Status Status { get => status; set => SetProperty(ref status, value); }

        /// <summary>
        /// Set once in the constructor to this class's NLog logger.
        /// </summary>
        public NLog.Logger Logger { get; }

        /// <summary>
        /// Set in the constructor from the model document passed in; the null checks above guard
        /// against it being null.
        /// </summary>
        public IModelDoc2 SldwrksPart { get; set; }

        public bool SuppressionState { get => suppressionState; set => SetProperty(ref suppressionState, value); }

        public override string UofM { get => unitOfMeasure; set => SetProperty(ref unitOfMeasure, value); }

        public override string UofMQty { get => uofMQty; set => SetProperty(ref uofMQty, value); }

        public override string WorkflowState { get => workflowState; set => SetProperty(ref workflowState, value); }
    }
}

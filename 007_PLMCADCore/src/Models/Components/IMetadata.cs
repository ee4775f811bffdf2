    namespace PLM_CAD.Core.Models.Components
    {
        using System;
        using System.Collections.ObjectModel;
        using System.ComponentModel;
        using GraphQLCodeGen.GatewayTypes;
        using GraphQLCodeGen.Types;
        using PLM_CAD.Core.Enum_e;
        using PLM_CAD.Core.Models.CustomProperties;
        using PLM_CAD.Core.Models.Settings;
        using PLM_CAD.Core.Models.Suppliers;
        using Component = GraphQLCodeGen.Types.Component;
        using Status = PLM_CAD.Core.Enum_e.Status;
        using Manufacturer = PLM_CAD.Core.Models.Suppliers.Manufacturer;

        /// <summary>
        /// Card metadata for one configuration, linking CAD custom properties with the PLM
        /// component; fires PropertyChanged plus the typed events below.
        /// </summary>
        public interface IMetadata : INotifyPropertyChanged
        {
            /// <summary>
            /// Raised with the new category.
            /// </summary>
            event EventHandler<Models.Components.Category> CategoryChanged;

            /// <summary>
            /// Raised with the new status.
            /// </summary>
            event EventHandler<Status> StatusChanged;

            /// <summary>
            /// Raised with the new EID.
            /// </summary>
            event EventHandler<string> EidChanged;

            /// <summary>
            /// Raised with the new workflow state.
            /// </summary>
            event EventHandler<string> WorkFlowStateChanged;

            /// <summary>
            /// Raised with the new description.
            /// </summary>
            event EventHandler<string> DescriptionChanged;

            /// <summary>
            /// Raised with the new procurement value.
            /// </summary>
            event EventHandler<string> ProcurementChanged;

            /// <summary>
            /// Separate from CategoryChanged: raised for the category shown in the table.
            /// </summary>
            event EventHandler<Models.Components.Category> TableCategoryChanged;

            /// <summary>
            /// Raised with the status text shown in the table.
            /// </summary>
            event EventHandler<string> TableStatusChanged;

            /// <summary>
            /// Gets or sets an IConfiguration that this Metadata holds details about.
            /// Note that we can’t just take a component level, since the cynovia component is created from the configuration.
            /// </summary>
            IConfiguration Configuration { get; set; }

            /// <summary>
            /// Gets or sets ChangeText.
            /// </summary>
            string ChangeText { get; set; }

            /// <summary>
            /// Gets or sets CPN - Component Part Number. Some legacy components still use: OPN.
            /// </summary>
            string Cpn { get; set; }

            /// <summary>
            /// Gets or sets CustomProperty that stores the variant group this metadata belongs to.
            /// </summary>
            string CustomPropertyName { get; set; }

            /// <summary>
            /// Gets or sets name.
            /// </summary>
            string Name { get; set; }

            /// <summary>
            /// Gets or sets the number of Docs within the assembly.
            /// </summary>
            int DocsCount { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether the modified pill in checkin/duplicate should say forced.
            /// </summary>
            bool Modified { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether to resync name, see Solidworks importer to see how this is used.
            /// </summary>
            bool ResyncNameIsTaken { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether metadata is already Resynced, to avoid duplicate Resync metadata.
            /// </summary>
            bool AlreadyResync { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether metadata is already Reset, to avoid duplicate Resync metadata.
            /// </summary>
            bool AlreadyReset { get; set; }

            /// <summary>
            /// Gets or sets mass, a custom property that is stored in the cad program.
            /// </summary>
            string Mass { get; set; }

            /// <summary>
            /// Gets or sets volume, a custom property that is stored in the cad program.
            /// </summary>
            string Volume { get; set; }

            /// <summary>
            /// Gets or sets surface area, a custom property that is stored in the cad program.
            /// </summary>
            string SurfaceArea { get; set; }

            /// <summary>
            /// Gets or sets center of mass X, a custom property that is stored in the cad program.
            /// </summary>
            string CenterOfMassX { get; set; }

            /// <summary>
            /// Gets or sets center of mass Y, a custom property that is stored in the cad program.
            /// </summary>
            string CenterOfMassY { get; set; }

            /// <summary>
            /// Gets or sets center of mass Z, a custom property that is stored in the cad program.
            /// </summary>
            string CenterOfMassZ { get; set; }

            /// <summary>
            /// Gets or sets the family.
            /// </summary>
            GraphQLCodeGen.Types.Family Family { get; set; }

            /// <summary>
            /// Gets or sets finish, a custom property that is stored in the cad program.
            /// </summary>
            string Finish { get; set; }

            /// <summary>
            /// Cache identifier.
            /// </summary>
            string CacheId { get; set; }

            /// <summary>
            /// Text shown alongside the sync state.
            /// </summary>
            string SyncMessage { get; set; }

            /// <summary>
            /// Time of the last sync.
            /// </summary>
            DateTime LastSynced { get; set; }

            /// <summary>
            /// Gets or sets the created date.
            /// </summary>
            DateTime? CreatedDate { get; set; }

            /// <summary>
            /// Gets or sets the last released revision.
            /// </summary>
            string LastReleasedRevision { get; set; }

            /// <summary>
            /// User who created the component.
            /// </summary>
            string CreatedBy { get; set; }

            /// <summary>
            /// User who last modified the component.
            /// </summary>
            string ModifiedBy { get; set; }

            /// <summary>
            /// Whether the save is made as a new revision.
            /// </summary>
            bool SaveAsRevision { get; set; }

            /// <summary>
            /// Gets or sets ManufacturerCount.
            /// </summary>
            int ManufacturerCount { get; set; }

            /// <summary>
            /// Gets or sets Manufacturers.
            /// </summary>
            System.Collections.Generic.IEnumerable<Manufacturer> Manufacturers { get; set; }

            /// <summary>
            /// Gets or sets ReleasesCount.
            /// </summary>
            int ReleasesCount { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether the active production file has linked PDM documents.
            /// </summary>
            bool AreDocumentsAttached { get; set; }

            /// <summary>
            /// Whether production documents are attached.
            /// </summary>
            bool AreProductionDocumentsAttached { get; set; }

            /// <summary>
            /// Gets or sets the sync state to display on the bottom of the cards.
            /// </summary>
            SyncStates Sync { get; set; }

            /// <summary>
            /// Gets or sets the last known sync state.
            /// </summary>
            SyncStates LastSyncStatus { get; set; }

            /// <summary>
            /// Specification name/value pairs; an entry with IsRequired set must have a value.
            /// </summary>
            ObservableCollection<ISpecification> Specifications { get; set; }

            /// <summary>
            /// Gets or sets ID.
            /// </summary>
            string ID { get; set; }

            /// <summary>
            /// Gets or sets the previous category.
            /// </summary>
            Models.Components.Category PreviousCategory { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether this is for an assembly check in file.
            /// </summary>
            /// <value>
            /// <c>true</c> if [is check in file]; otherwise, <c>false</c>.
            /// </value>
            bool IsCheckInFile { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether is disabled row.
            /// </summary>
            bool IsDisabledRow { get; set; }

            /// <summary>
            /// Gets or sets the original component file name for reset name.
            /// </summary>
            string CynoviaName { get; set; }

            /// <summary>
            /// Gets or sets eid.
            /// </summary>
            string EID { get; set; }

            /// <summary>
            /// Gets or sets metadata category.
            /// </summary>
            Models.Components.Category Category { get; set; }

            /// <summary>
            /// Gets the company settings.
            /// </summary>
            ICompanySettings CompanySettings { get; }

            /// <summary>
            /// Gets or sets component description.
            /// </summary>
            string Description { get; set; }

            /// <summary>
            /// Gets or sets date of creation.
            /// </summary>
            DateTime Created { get; set; }

            /// <summary>
            /// Gets or sets status based on the Status values.
            /// </summary>
            Status Status { get; set; }

            /// <summary>
            /// Gets or sets the last checked file status.
            /// </summary>
            Status LastCheckedStatus { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether the file has changed.
            /// </summary>
            bool Changed { get; set; }

            /// <summary>
            /// Gets or sets uofm.
            /// </summary>
            string UofM { get; set; }

            /// <summary>
            /// Gets or sets a value indicating the purchase quantity.
            /// </summary>
            string UofMQty { get; set; }

            /// <summary>
            /// Gets or sets a value whether to show the update status in the sync state.
            /// </summary>
            bool StatusUpdateSyncVisibility { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether to determines if the file open is a production file
            /// in the vault.
            /// </summary>
            bool IsProductionFile { get; set; }

            /// <summary>
            /// Gets or sets a value indicating a string copy of the available production file extensions.
            /// </summary>
            string AvailableProductionFileExtensions { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether put the card in edit mode.
            /// </summary>
            bool EditMode { get; set; }

            /// <summary>
            /// Gets or sets variant group.
            /// </summary>
            string VariantGroup { get; set; }

            /// <summary>
            /// Variant group value kept so VariantGroup can be restored.
            /// </summary>
            string RestoreVariantGroup { get; set; }

            /// <summary>
            /// Gets or sets the workflow state.
            /// </summary>
            /// <value>
            /// The workflow state.
            /// </value>
            string WorkflowState { get; set; }

            /// <summary>
            /// Gets or sets the procurement.
            /// </summary>
            /// <value>
            /// The procurement.
            /// </value>
            string Procurement { get; set; }

            /// <summary>
            /// Gets or sets the revision.
            /// </summary>
            /// <value>
            /// The revision.
            /// </value>
            string Revision { get; set; }

            /// <summary>
            /// Gets or sets the next revision.
            /// </summary>
            /// <value>
            /// The next revision.
            /// </value>
            string NextRevision { get; set; }

            /// <summary>
            /// Gets or sets comment on why the revision was changed.
            /// </summary>
            /// <value>
            /// The revision comment.
            /// </value>
            string RevisionComment { get; set; }

            /// <summary>
            /// Gets or sets by who is checked out.
            /// </summary>
            string CheckedOutByUser { get; set; }

            /// <summary>
            /// Gets a value indicating whether file can be opened with readonly.
            /// </summary>
            bool IsReadOnly { get; }

            /// <summary>
            /// Gets or sets whether metadata is duplicate name.
            /// </summary>
            bool IsDuplicateName { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether require a resync of name.
            /// </summary>
            bool RequireResync { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether linked w cpn.
            /// </summary>
            bool IsLinkedWCPN { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether save was broken between cynovia drawing path vs component.
            /// Only do a SaveAs when DrawingDocumentPath is null and WasLinkBroken is true.
            /// </summary>
            bool WasLinkBroken { get; set; }

            /// <summary>
            /// Gets or sets the derived DrawingDocument model's path to the counterpart drawing file.
            /// </summary>
            string DrawingDocumentPath { get; }

            /// <summary>
            /// Copy of the references kept so they can be restored.
            /// </summary>
            ObservableCollection<Reference> BackupReferences { get; set; }

            /// <summary>
            /// Copy of the specifications kept so they can be restored.
            /// </summary>
            ObservableCollection<Specification> BackupSpecifications { get; set; }

            /// <summary>
            /// Documents referenced by this component.
            /// </summary>
            ObservableCollection<IReference> References { get; set; }

            /// <summary>
            /// Read-only; set from the CAD program.
            /// </summary>
            string Material { get; }

            /// <summary>
            /// Writes the metadata object to the CAD program and saves it on the file.
            /// </summary>
            /// <param name="shouldSaveToFile">Determines whether the file is saved after writing to the file.</param>
            void WriteToFile(bool shouldSaveToFile = true);

            /// <summary>
            /// Gets legacy custom properties and populates the metadata.
            /// </summary>
            void GetLegacyCustomProperties();

            /// <summary>
            /// Gets custom properties and populates the metadata.
            /// </summary>
            void GetCustomProperties();

            /// <summary>
            /// Clears all properties on the metadata.
            /// </summary>
            /// <param name="shouldSaveToFile">Determines whether the file is saved after writing to the file.</param>
            void ClearCustomProperties(bool shouldSaveToFile = true);

            /// <summary>
            /// Clears all legacy properties on the metadata not supported with current custom properties.
            /// </summary>
            void ClearLegacyCustomProperties();

            /// <summary>
            /// Removes a supported custom property by property name.
            /// </summary>
            /// <param name="propName">Property name to be removed.</param>
            void RemoveSupportedCustomPropertyByKey(string propName);

            /// <summary>
            /// Removes a supported custom property by property enum field.
            /// </summary>
            /// <param name="field">Property enum field to be removed.</param>
            void RemoveSupportedCustomPropertyByField(CustomPropertyField field);

            /// <summary>
            /// Updates a supported custom property by property name and writes to file.
            /// </summary>
            /// <param name="propName">Property name to be updated.</param>
            /// <param name="newValue">Updated property value.</param>
            /// <returns>
            /// Boolean indicating if write to file was success.
            /// </returns>
            bool UpdateSupportedCustomPropertyByKey(string propName, string newValue);

            /// <summary>
            /// Updates a supported custom property by property enum field and writes to file.
            /// </summary>
            /// <param name="field">Property enum field to be updated.</param>
            /// <param name="newValue">Updated property value.</param>
            /// <returns>
            /// Boolean indicating if write to file was success.
            /// </returns>
            bool UpdateSupportedCustomPropertyByField(CustomPropertyField field, string newValue);

            /// <summary>
            /// Update attributes from the component.
            /// </summary>
            /// <param name="graphQlComponent">Component object.</param>
            /// <returns>Task to await.</returns>
            System.Threading.Tasks.Task Update(GraphQLCodeGen.Types.Component graphQlComponent);
            /// <summary>
            /// Updates from the output of a gateway create call.
            /// </summary>
            System.Threading.Tasks.Task Update(GraphQLCodeGen.GatewayTypes.CreateComponentOutput graphQlComponent);
            /// <summary>
            /// Updates from the output of a gateway update call.
            /// </summary>
            System.Threading.Tasks.Task Update(GraphQLCodeGen.GatewayTypes.UpdateComponentOutput graphQlComponent);

            /// <summary>
            /// Update the cached file properties from a Cynovia component.
            /// </summary>
            /// <param name="graphQlComponent">GraphQL component object.</param>
            /// <returns>Task to await.</returns>
            System.Threading.Tasks.Task UpdateCachedPropertiesOnly(GraphQLCodeGen.Types.Component graphQlComponent);
        }
    }

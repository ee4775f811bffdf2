    namespace PLM_CAD.Core.Enum_e
    {
        /// <summary>
        /// Enum that defines the different states sync can have.
        /// </summary>
        public enum SyncStates
        {
            /// <summary>
            /// When the component is not linked to a vendor part, the PLM data is a newer version, requiring a sync.
            /// </summary>
            RemoteIsNewer,

            /// <summary>
            /// The local card data is newer than the PLM data, requiring a sync.
            /// </summary>
            CardChanged,

            /// <summary>
            /// The component in the table does not have an assigned category, and needs one assigned.
            /// </summary>
            UnAssignedCategoryAlert,

            /// <summary>
            /// There was a sync error.
            /// </summary>
            SyncError,

            /// <summary>
            /// The component is synced.
            /// </summary>
            Synced,

            /// <summary>
            /// This state is triggered while the component is syncing.
            /// </summary>
            Syncing,

            /// <summary>
            /// Component has not yet been tracked and placed in the database.
            /// </summary>
            NotTracked,

            /// <summary>
            /// Assembly is not saved, no sync possible.
            /// </summary>
            UnsavedAssembly,

            /// <summary>
            /// The component in the table is not saved, and needs to first be saved.
            /// </summary>
            UnsavedPart,

            /// <summary>
            /// The component in the table is missing a CPN, which is used to reference parts. Example: export to BOM.
            /// </summary>
            MissingCPN,

            /// <summary>
            /// The component in the table has a status of custom and no action can be taken on the part.
            /// </summary>
            CustomStatus,

            /// <summary>
            /// The component has the potential to not have been added to a cynovia release
            /// </summary>
            ReleaseError,

            /// <summary>
            /// The drawing was changed in the CAD program and not saved yet.
            /// </summary>
            OUT_OF_DATE_DRAWING_NOT_SAVED,

            /// <summary>
            /// The part or assembly was changed in the CAD program and not saved yet.
            /// </summary>
            OUT_OF_DATE_MODEL_NOT_SAVED,
        }
    }

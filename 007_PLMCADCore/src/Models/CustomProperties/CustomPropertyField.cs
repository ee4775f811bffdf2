    namespace PLM_CAD.Core.Models.CustomProperties
    {
        /// <summary>
        /// Enum to determine supported custom properties to retrieve the property name
        /// from API or local settings.
        /// </summary>
        public enum CustomPropertyField
        {
            /// <summary>
            /// Part/Assy category field.
            /// </summary>
            Category,

            /// <summary>
            /// Part mass moment sensor X.
            /// </summary>
            CenterOfMassX,

            /// <summary>
            /// Part mass moment sensor Y.
            /// </summary>
            CenterOfMassY,

            /// <summary>
            /// Part mass moment sensor Z.
            /// </summary>
            CenterOfMassZ,

            /// <summary>
            /// Part/Assy ChangeText field.
            /// </summary>
            ChangeText,

            /// <summary>
            /// Part/Assy CPN field.
            /// </summary>
            Cpn,

            /// <summary>
            /// Part/Assy Description field.
            /// </summary>
            Description,

            /// <summary>
            /// Distributor information field.
            /// </summary>
            Distributor,

            /// <summary>
            /// DPN information field.
            /// </summary>
            Dpn,

            /// <summary>
            /// Part/Assy EcoApprovedBy field.
            /// </summary>
            EcoAuthor,

            /// <summary>
            /// Part/Assy EcoApprovedDate field.
            /// </summary>
            EcoApprovalDate,

            /// <summary>
            /// Part/Assy EcoNumber field.
            /// </summary>
            EcoNumber,

            /// <summary>
            /// Part/Assy EcoReviewedBy field.
            /// </summary>
            EcoApprovers,

            /// <summary>
            /// Part/Assy Eid field.
            /// </summary>
            Eid,

            /// <summary>
            /// Part/Assy Family field.
            /// </summary>
            Family,

            /// <summary>
            /// Part/Assy Finish field.
            /// </summary>
            Finish,

            /// <summary>
            /// Part/Assy ID field.
            /// </summary>
            Id,

            /// <summary>
            /// Part/Assy manufacturer information field.
            /// </summary>
            Manufacturer,

            /// <summary>
            /// Part/Assy Mass field.
            /// </summary>
            Mass,

            /// <summary>
            /// Part Material field.
            /// </summary>
            Material,

            /// <summary>
            /// MPN information field.
            /// </summary>
            Mpn,

            /// <summary>
            /// Part/Assy Name field.
            /// </summary>
            Name,

            /// <summary>
            /// Part/Assy Procurement field.
            /// </summary>
            Procurement,

            /// <summary>
            /// Part/Assy Revision field.
            /// </summary>
            Revision,

            /// <summary>
            /// Part/Assy Status field.
            /// </summary>
            Status,

            /// <summary>
            /// Part/Assy SurfaceArea field.
            /// </summary>
            SurfaceArea,

            /// <summary>
            /// Part/Assy UofM field.
            /// </summary>
            UofM,

            /// <summary>
            /// Part/Assy UofMQty field.
            /// </summary>
            UofMQty,

            /// <summary>
            /// Part/Assy Volume field.
            /// </summary>
            Volume,

            /// <summary>
            /// Part/Assy WorkflowState field.
            /// </summary>
            WorkflowState,

            /// <summary>
            /// Part/Assy LastReleasedRevision field.
            /// </summary>
            LastRevision,

            /// <summary>
            /// Legacy part number field, removed with the legacy custom properties.
            /// </summary>
            PLMPN
        }
    }

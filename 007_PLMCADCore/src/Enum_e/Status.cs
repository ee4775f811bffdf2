    namespace PLM_CAD.Core.Enum_e
    {
        using System.ComponentModel;

        /// <summary>
        /// General component status types.
        /// </summary>
        public enum Status
        {
            /// <summary>
            /// Design status.
            /// </summary>
            [Description("Design")]
            DESIGN,

            /// <summary>
            /// Prototype status.
            /// </summary>
            [Description("Prototype")]
            PROTOTYPE,

            /// <summary>
            /// Production status.
            /// </summary>
            [Description("Production")]
            PRODUCTION,

            /// <summary>
            /// Obsolete status.
            /// </summary>
            [Description("Obsolete")]
            OBSOLETE
        }
    }

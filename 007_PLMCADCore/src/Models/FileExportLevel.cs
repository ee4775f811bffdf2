    namespace PLM_CAD.Core.Models
    {
        /// <summary>
        /// Enum defining export file levels.
        /// </summary>
        public enum FileExportLevel
        {
            /// <summary>
            /// The file export level is basic.
            /// </summary>
            Basic,

            /// <summary>
            /// The file export level is draft.
            /// </summary>
            Draft,

            /// <summary>
            /// The file export level is release.
            /// </summary>
            Release
        }
    }

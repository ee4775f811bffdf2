    namespace PLM_CAD.Core.Models.Components
    {
        using PLM_CAD.Core.Models.Pdm;

        /// <summary>
        /// Represents the different types of document that interface with PLM/CAD.
        /// </summary>
        /// <remarks>This mirrors the file type of the document, but most clients don't need to worry about that level
        /// of implementation and instead expect to work with variables of this type. As such it mirrors rather than
        /// wraps.</remarks>
        public enum DocumentType
        {
            /// <summary>
            /// None
            /// </summary>
            None = 0,

            /// <summary>
            /// Part
            /// </summary>
            Part = 1,

            /// <summary>
            /// Assembly
            /// </summary>
            Assembly = 2,

            /// <summary>
            /// Drawing
            /// </summary>
            Drawing = 3,

            /// <summary>
            /// Folder
            /// </summary>
            Folder = 4
        }
    }

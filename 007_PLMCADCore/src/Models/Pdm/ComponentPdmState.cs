    namespace PLM_CAD.Core.Models.Pdm
    {
        /// <summary>
        /// Component Pdm States.
        /// </summary>
        public enum ComponentPdmState
        {
            /// <summary>
            /// Component is checked in.
            /// </summary>
            CheckedIn,

            /// <summary>
            /// Component is checked out.
            /// </summary>
            CheckedOut,

            /// <summary>
            /// Component is locked.
            /// </summary>
            Locked,

            /// <summary>
            /// Component is read only.
            /// </summary>
            ReadOnly,

            /// <summary>
            /// Component is not in PDM.
            /// </summary>
            None
        }
    }

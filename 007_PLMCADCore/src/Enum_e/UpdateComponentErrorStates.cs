    namespace PLM_CAD.Core.Enum_e
    {
        /// <summary>
        /// Error state for UpdateComponent.
        /// </summary>
        public enum UpdateComponentErrorStates
        {
            /// <summary>
            /// States there is no errors.
            /// </summary>
            None,

            /// <summary>
            /// Failed to Create, Get, or Update component.
            /// </summary>
            Failed
        }
    }

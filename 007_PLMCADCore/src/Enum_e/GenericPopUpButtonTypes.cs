    namespace PLM_CAD.Core.Enum_e
    {

        /// <summary>
        /// Generic pop up button types.
        /// </summary>
        public enum GenericPopUpButtonTypes
        {
            /// <summary>
            /// OK button.
            /// </summary>
            OK,

            /// <summary>
            /// Yes/No Buttons.
            /// </summary>
            YESNO
        }
    }

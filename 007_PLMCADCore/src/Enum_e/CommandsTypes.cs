    namespace PLM_CAD.Core.Enum_e
    {

        /// <summary>
        /// File command types.
        /// </summary>
        public enum CommandsTypes
        {
            /// <summary>
            /// Open command.
            /// </summary>
            Open,

            /// <summary>
            /// Copy command.
            /// </summary>
            Copy,

            /// <summary>
            /// Edit command.
            /// </summary>
            Edit,

            /// <summary>
            /// Check out command.
            /// </summary>
            CheckOut,

            /// <summary>
            /// Check in command.
            /// </summary>
            CheckIn,

            /// <summary>
            /// Get latest command.
            /// </summary>
            GetLatest
        }
    }

    namespace PLM_CAD.Core.Enums
    {
        /// <summary>
        /// Defines the state of the window icon.
        /// </summary>
        public enum WindowIconState
        {
            /// <summary>
            /// The window icon state is Ok.
            /// </summary>
            Ok,

            /// <summary>
            /// The window icon state is Error.
            /// </summary>
            Error,

            /// <summary>
            /// The window icon state is Locked.
            /// </summary>
            Locked,
        }
    }

    namespace PLM_CAD.Core.Enums
    {

        /// <summary>
        /// The possible tabs to use in the cybeLia CPN modal.
        /// Make sure to add the view type to SpaceXCPNModalViewModel VIEWS array.
        /// </summary>
        public enum SpaceXCPNTabs
        {
            /// <summary>
            /// Existing family tab.
            /// </summary>
            ExistingFamily = 0,

            /// <summary>
            /// New family tab.
            /// </summary>
            NewFamily = 1,

            /// <summary>
            /// Free form tab.
            /// </summary>
            FreeForm = 2,
        }
    }

    namespace PLM_CAD.Core.Models.Pdm.StateMachine
    {
        /// <summary>
        /// To Cynovia Actions.
        /// </summary>
        public enum ToCynoviaActions
        {
            /// <summary>
            /// False should not attempt.
            /// </summary>
            None,

            /// <summary>
            /// True should open eco.
            /// </summary>
            OpenDraftEco,

            /// <summary>
            /// True should create DCO.
            /// </summary>
            OpenDraftDco,

            /// <summary>
            /// Update component.
            /// </summary>
            UpdateComponent,

            /// <summary>
            /// Update Component with Documents.
            /// </summary>
            UpdateComponentWithDocuments,
        }
    }

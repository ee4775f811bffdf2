    namespace PLM_CAD.Core.Models.CynoviaPdm
    {
        /// <summary>
        /// PDM version.
        /// </summary>
        public enum PdmVersion
        {
            /// <summary>
            /// No Pdm Version installed.
            /// </summary>
            None,

            /// <summary>
            /// Plugin PDM installed.
            /// </summary>
            CynoviaPdm,

            /// <summary>
            /// SolidWorks Pdm version installed.
            /// </summary>
            SolidworksPdm,

            /// <summary>
            /// Hosted Pdm version installed.
            /// </summary>
            CynoviaHostedPdm
        }
    }

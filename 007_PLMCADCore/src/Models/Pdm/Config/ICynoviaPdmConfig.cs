    namespace PLM_CAD.Core.Models.Pdm.Config
    {
        /// <summary>
        /// Represents Cynovia Pdm's configuration.
        /// </summary>
        public interface ICynoviaPdmConfig
        {
            /// <summary>
            /// Gets or sets base location for downloaded files.
            /// </summary>
            string CynoviaPdmBaseDirectory { get; set; }

            /// <summary>
            /// Gets or sets output folder where files are exported to.
            /// If Empty default to vault.
            /// </summary>
            string CynoviaExportsDirectory { get; set; }

            /// <summary>
            /// Gets or sets string value acceble for goind to DCO form.
            /// </summary>
            string[] ValidReleaseStates { get; set; }
        }
    }

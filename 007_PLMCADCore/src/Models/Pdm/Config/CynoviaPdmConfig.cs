/*
 * Holds the PDM settings that ReadConfig loads from, or writes to, its JSON config file, with each
 * property bound to an explicit JSON key.
 */
using Newtonsoft.Json;

namespace PLM_CAD.Core.Models.Pdm.Config
{
    public class CynoviaPdmConfig : ICynoviaPdmConfig
    {

        [JsonProperty("SolidworksPDMEnabled")]
        public bool SoldiworksPDMEnabled { get; set; }

        
        [JsonProperty("CynoviaPdmBaseDirectory")]
        public string CynoviaPdmBaseDirectory { get; set; }
        [JsonProperty("CynoviaExportsDirectory")]
        public string CynoviaExportsDirectory { get; set; }
        /// <summary>
        /// Release state names; ReadConfig fills a default list only when no config file exists.
        /// </summary>
        [JsonProperty("ValidReleaseStates")]
        public string[] ValidReleaseStates { get; set; }

    }
}

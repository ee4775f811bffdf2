/*
 * Converts the server's PdmType enum into the application's PdmVersion and logs which PDM was
 * detected.
 */
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Pdm.Config;
using PLM_CAD.Core.Models.User;
using GraphQLCodeGen.Types;
using NLog;

namespace PLM_CAD.Core.Models.CynoviaPdm
{
    public static class PdmVersionExtensions
    {
        /// <summary>
        /// A single static logger is shared by all calls.
        /// </summary>
        static ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        public static PdmVersion ToPdmVersion(this PdmType pdmType)
        {
            switch (pdmType)
            {                
                case PdmType.NONE:
                    Logger.Info("No PDM Detected");
                    return PdmVersion.None;
                case PdmType.CYNOVIA_PDM:
                    Logger.Info("PDM One Detected");
                    return PdmVersion.CynoviaPdm;
                case PdmType.SOLIDWORKS_PDM:
                    Logger.Info("Solidworks PDM Detected");
                    return PdmVersion.SolidworksPdm;
                case PdmType.CYNOVIA_HOSTED_PDM:
                    Logger.Info("Cynovia Hosted PDM One Detected");
                    return PdmVersion.CynoviaHostedPdm;
                // Any PdmType not listed above is logged as an error and then throws
                // NotImplementedException, with the parameter name as its message.
                default:
                    Logger.Error($"Unsupported PDM Type: {pdmType}");
                    throw new System.NotImplementedException(nameof(pdmType));
            }
        }
    }
}

/*
 * Fills in the NX pieces of the shared application settings. It hands its four clients unchanged
 * to the base class and reports NX as the CAD program; everything else comes from
 * ApplicationSettings.
 */
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using Cynovia.PlmApi.Client;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Models.Settings;
using System.Reflection;

namespace PLM_CAD_NX.Models.Settings
{
    public class NxSettings : ApplicationSettings
    {
        public NxSettings(ICynoviaGraphQlClient cynoviaGraphQlClient, IGatewayClient gatewayClient, IPlmApiClient plmApiClient, ICompanySettings companySettings) : base(cynoviaGraphQlClient, gatewayClient, plmApiClient, companySettings)
        {
        }

        public override CADProgram CADProgram => CADProgram.NX;

        /// <summary>
        /// The plug-in's own assembly, not the host program's.
        /// </summary>
        public override Assembly EntryAssembly => Assembly.GetExecutingAssembly();
    }
}

/*
 * Extends the shared application settings for the SOLIDWORKS host. It keeps the running SldWorks
 * instance passed to the constructor and picks the CAD program from the company PDM setting. It
 * also reports this plugin's own assembly as the entry assembly. Initialize must run after
 * construction: it runs the base initialization first, then reads the host's build numbers to set
 * the application version and logs it with the OS version.
 */
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using Cynovia.PlmApi.Client;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Models.CynoviaPdm;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Settings;
using SolidWorks.Interop.sldworks;
using System.Reflection;

namespace PLM_CAD_SWX.Models.Settings
{
    public class SolidworksSettings : ApplicationSettings, ISolidworksSettings
    {
        public SolidWorks.Interop.sldworks.SldWorks Solidworks { get; }

        public SolidworksSettings(ICynoviaGraphQlClient cynoviaGraphQlClient, IGatewayClient gatewayClient, IPlmApiClient plmApiClient, ICompanySettings companySettings, SolidWorks.Interop.sldworks.SldWorks solidworks) : base(cynoviaGraphQlClient, gatewayClient, plmApiClient, companySettings)
        {
            this.Solidworks = solidworks;
        }
        /// <summary>
        /// Follows the company PDM setting: SolidworksPdm when that vault type is configured, Solidworks
        /// otherwise.
        /// </summary>
        public override CADProgram CADProgram
        {
            get
            {
                if (CompanySettings.PdmVersion == PdmVersion.SolidworksPdm)
                {
                    return CADProgram.SolidworksPdm;
                }
                else
                {
                    return CADProgram.Solidworks;
                }
            }
        }

        public override Assembly EntryAssembly
        {
            get
            {
                // GetExecutingAssembly returns the assembly that contains this code, so the
                // plugin's own assembly is reported rather than the host process's.
                return Assembly.GetExecutingAssembly();
            }
        }

        public override void Initialize()
        {
            // Base initialization runs before any version field is set here; logger and OSVersion
            // used below come from the base class.
            base.Initialize();
            logger.Info("Initializing Solidworks Settings");

            this.Solidworks.GetBuildNumbers2(out string major, out string minor, out string revision);
            // Only the major build number is kept; minor and revision are read and then dropped.
            base.ApplicationVersion = major;

            logger.Info("Windows Version:" + OSVersion);
            logger.Info("Application Version: " + this.ApplicationVersion);

        }





    }

}

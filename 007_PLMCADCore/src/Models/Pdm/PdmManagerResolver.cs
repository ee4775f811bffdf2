/*
 * IPdmManager facade that resolves the concrete manager from the Unity container on first use and
 * caches it; every member forwards to that instance. The choice depends on the company's PDM
 * version at the moment of first access. Because the instance is cached, a later version change,
 * such as the one ReadConfig makes when Solidworks PDM is enabled, does not switch managers.
 */
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using GraphQLCodeGen.Types;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm.Config;
using PLM_CAD.Core.Models.User;
using System.Collections.Generic;
using System.Threading.Tasks;
using Unity;

namespace PLM_CAD.Core.Models.Pdm
{
    public class PdmManagerResolver : IPdmManager
    {
        private readonly IUnityContainer _container;
        private readonly ICompany _company;
        private IPdmManager _pdmManager;
        public PdmManagerResolver(IUnityContainer container, ICompany company)
        {
            _container = container;
            _company = company;
        }
        /// <summary>
        /// Forwards directly, so reading it also triggers resolution of the manager.
        /// </summary>
        public bool IsCynoviaPdmEnabled => PdmManager.IsCynoviaPdmEnabled;

        


        public string DefaultBasePdmFilePath => PdmManager?.DefaultBasePdmFilePath;

        public ICynoviaPdmConfig CynoviaPdmConfig { get => PdmManager.CynoviaPdmConfig; }

        public ICynoviaGraphQlClient GraphQlClient { get => PdmManager.GraphQlClient; }
        public IGatewayClient GatewayClient { get => PdmManager.GatewayClient; }

        /// <summary>
        /// The first access resolves the manager and stores it in _pdmManager; later accesses reuse
        /// the stored instance.
        /// </summary>
        private IPdmManager PdmManager
        {
            get
            {
                return _pdmManager ?? (_pdmManager = GetPdmManager());
            }
        }

        private IPdmManager GetPdmManager()
        {
            // Any version other than CynoviaHostedPdm, including SolidworksPdm, resolves the local
            // "CynoviaPdmManager" registration.
            if (_company.Settings.PdmVersion == Models.CynoviaPdm.PdmVersion.CynoviaHostedPdm)
            {
                return _container.Resolve<IPdmManager>("CynoviaHostedPdmManager");
            }
            else
            {
                return _container.Resolve<IPdmManager>("CynoviaPdmManager");
            }
        }

        /// <summary>
        /// Repeats the existence check here instead of forwarding, so unlike the base class it logs
        /// nothing for a missing directory.
        /// </summary>
        public bool UseExportFolder { 
            get
            {
                // The directory must exist at the moment of the check. CynoviaPdmConfig must already
                // be loaded, or this throws.
                if(!string.IsNullOrEmpty(CynoviaPdmConfig.CynoviaExportsDirectory) && System.IO.Directory.Exists( CynoviaPdmConfig.CynoviaExportsDirectory))
                {
                    return true;
                }

                return false;
            }
        }

        public Task CheckIn(IEnumerable<IConfiguration> documents, IUser user)
        {
            return PdmManager.CheckIn(documents, user);
        }

        public Task CheckOut(IEnumerable<IConfiguration> documents, IUser user)
        {
            return PdmManager.CheckOut(documents, user);
        }

        public void ReadConfig()
        {
            // Resolution happens before the config is read, so a PDM version change made by the
            // config cannot affect which manager this resolver uses.
            PdmManager.ReadConfig();
        }

        public Task<PdmSync> GetPendingSyncs()
        {
            return PdmManager.GetPendingSyncs();
        }

        public Task Sync(IEnumerable<SyncFiles> filesToSync, IEnumerable<SyncFiles> locksToUpdate)
        {
            return PdmManager.Sync(filesToSync, locksToUpdate);
        }

        public void UpdatePdmFiles(IEnumerable<IConfiguration> documents)
        {
            PdmManager.UpdatePdmFiles(documents);
        }
    }
}

/*
 * Sends check-in and check-out requests for a set of CAD configurations to the server through the
 * GraphQL client, then applies the returned component records to each configuration's PDM file.
 * Both actions return at once unless the company setting marks the PDM as Cynovia-owned. Ids and
 * paths go out as two lists built from the same sequence, so entry i of each refers to the same
 * configuration. On errors or a missing result, the failure is logged and shown in a message box
 * and no file is updated. Otherwise UpdatePdmFiles matches results back to configurations by
 * component id.
 */
using Cynovia.GraphQl.Client;
using GraphQL;
using GraphQLCodeGen.Types;
using PLM_CAD.Core.Enums;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Repositories;
using PLM_CAD.Core.Models.User;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using PLM_CAD.Core.Models.Release;

namespace PLM_CAD.Core.Models.CynoviaPdm
{
    public class CynoviaPdmManager : PdmManager
    {
        public CynoviaPdmManager(
            ICynoviaGraphQlClient cynoviaClient,
            IUser user,
            ICompany company,
            IApplicationSettings applicationSettings,
            IReleaseManager releaseManager,
            IComponentRepo componentRepo)
            : base(cynoviaClient, company, applicationSettings, releaseManager, componentRepo)
        {
            this.Logger = NLog.LogManager.GetCurrentClassLogger();
            User = user;
            ReadConfig();
        }

        public override bool IsCynoviaPdmEnabled => Company.Settings.IsCynoviaOwnedPdm;
        public IUser User { get; private set; }
        

        public override async Task CheckIn(IEnumerable<IConfiguration> configs, IUser user)
        {
            if (!Company.Settings.IsCynoviaOwnedPdm) { return; }

            // The admin flag is true only when at least one selected file is Locked by another
            // user and the caller is a PDM admin.
            bool isPdmAdminCheckIn = configs.Any(c => c.Document.PdmFile.PdmState == ComponentPdmState.Locked) && user.IsPdmAdmin;

            var ids = configs.Select(c => c.Metadata.ID).ToList();
            // The server receives forward-slash paths, e.g. "C:\Vault\a.sldprt" becomes
            // "C:/Vault/a.sldprt".
            var paths = configs.Select(c => c.Document.LocalPath.Replace(@"\", "/")).ToList();

            var results = await GraphQlClient.CheckInOrOutFiles(PdmAction.CHECKIN, ids, paths, isPdmAdminCheckIn);

            if (results.Errors != null || results?.Data?.cad?.pdm?.performComponentAction is null)
            {
                Logger.Error("Tried to checkin files and failed.");
                Logger.Error(results.Errors);
                // Error messages are joined with " , ", so two errors "A" and "B" show as "A , B".
                MessageBox.Show(string.Join(" , ", results.Errors?.Select(e => e.Message) ?? Enumerable.Empty<string>()), "Check In Error");
                return;
            }
            UpdatePdmFiles(configs, results.Data.cad.pdm.performComponentAction, user);
        }

        public override async Task CheckOut(IEnumerable<IConfiguration> configs, IUser user)
        {
            if (!Company.Settings.IsCynoviaOwnedPdm) { return; }

            var ids = configs.Select(c => c.Metadata.ID).ToList();
            var paths = configs.Select(c => c.Document.LocalPath.Replace(@"\", "/")).ToList();

            // Check-out always sends false for the admin flag, whatever the files' states.
            var results = await GraphQlClient.CheckInOrOutFiles(PdmAction.CHECKOUT, ids, paths, false);

            if (results.Errors != null || results?.Data?.cad?.pdm?.performComponentAction is null) 
            {
                Logger.Error("Tried to checkout files and failed.");
                Logger.Error(results.Errors);
                MessageBox.Show(string.Join(" , ", results.Errors?.Select(e => e.Message) ?? Enumerable.Empty<string>()), "Check Out Error");
                return; 
            }

            UpdatePdmFiles(configs, results.Data.cad.pdm.performComponentAction, user);

        }

        private void UpdatePdmFiles(IEnumerable<IConfiguration> configs, List<PdmComponent> performComponentAction, IUser user)
        {
            performComponentAction.ForEach(result =>
            {
                // Each result pairs with the first configuration whose metadata id equals the
                // result's root id. A result with no match, or whose document's PDM file is not a
                // CynoviaPdmFile, is skipped.
                var pdmFile = configs.FirstOrDefault(config => config.Metadata?.ID == result.root.id)?.Document.PdmFile as CynoviaPdmFile;
                if (pdmFile is null) { return; }

                pdmFile.Update(result, user);
                // Only files that resolve to ReadOnly get the extra read-only call on their
                // document.
                if (pdmFile.PdmState != ComponentPdmState.ReadOnly) { return; }

                pdmFile.Document.SetFileToReadOnly();
            });
        }
    }
}

/*
 * Turns each ToCynoviaActions value into a delegate that sends the affected components to Cynovia.
 * Two actions draft a change order: DCO or ECO, built from each component's next revision and
 * status through SaveAsRevision, then the outcome is reported in a message box. The other two
 * update components in place through Save, using their current revision, and differ only in
 * whether production files are included. Each delegate is an async lambda converted to Action, so
 * it is async void. The invoker regains control at the first incomplete await and cannot wait for
 * the save to finish.
 */
using GraphQLCodeGen.Types;
using NLog;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm.StateMachine;
using PLM_CAD.Core.Models.Release;
using PLM_CAD.Core.Models.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace SolidworksAdvancedPDMAdd_In
{
    internal static class PdmStateChangedActionFactory
    {
        #region Properties
        private static ILogger Logger => LogManager.GetCurrentClassLogger();
        #endregion
        #region Constructors
        #endregion

        #region Methods
        internal static Action<IEnumerable<IComponent>, IReleaseManager, ICompanySettings> CreateToCynoviaAction(ToCynoviaActions action)
        {
            switch (action)
            {
                case ToCynoviaActions.OpenDraftDco:
                    return async (IEnumerable<IComponent> comps, IReleaseManager releaseManager, ICompanySettings companySettings) => await DraftChangeOrder(ChangeOrderType.DCO, comps, releaseManager, companySettings);
                case ToCynoviaActions.OpenDraftEco:
                    return async (IEnumerable<IComponent> comps, IReleaseManager releaseManager, ICompanySettings companySettings) => await DraftChangeOrder(ChangeOrderType.ECO, comps, releaseManager, companySettings);
                case ToCynoviaActions.UpdateComponent:
                    return async (IEnumerable<IComponent> comps, IReleaseManager releaseManager, ICompanySettings companySettings) => await UpdateComponentsInCynovia(comps, releaseManager, companySettings, false);
                case ToCynoviaActions.UpdateComponentWithDocuments:
                    return async (IEnumerable<IComponent> comps, IReleaseManager releaseManager, ICompanySettings companySettings) => await UpdateComponentsInCynovia(comps, releaseManager, companySettings, true);
                default:
                    // Thrown for any enum value without a case, including ones added later to
                    // ToCynoviaActions.
                    throw new ArgumentException("Invalid method name specified.", nameof(action));
            }
        }
        /// <summary>
        /// Uses the current revision rather than NextRevision, so existing revisions are updated
        /// instead of new ones being opened. Source files are never sent; release-level production
        /// files of the company's configured types are sent only when includeProductionFiles is
        /// true.
        /// </summary>
        private static async Task UpdateComponentsInCynovia(IEnumerable<IComponent> components, IReleaseManager releaseManager, ICompanySettings companySettings, bool includeProductionFiles)
        {
            List<DocumentReleaseInfo> docRevInfos = components.Select(c => new DocumentReleaseInfo()
            {
                Config = c.ActiveConfiguration,
                Revision = c.ActiveConfiguration.Metadata.Revision,
            }).ToList();

            await releaseManager.Save(new SaveInput()
            {
                Vendor = PLM_CAD.Core.Enum_e.CADProgram.SolidworksPdm,
                ShouldIncludeSourceFiles = false,
                ShouldIncludeProductionFiles = includeProductionFiles,
                FileExportLevel = FileExportLevel.Release,
                FileExportTypes = companySettings.ReleaseFileTypes.ToList(),
                DocumentRevisions = docRevInfos,
            });
        }
        /// <summary>
        /// Every component goes in at its NextRevision with its current status. Production files
        /// are always included, in the company's release file types, and a release name is
        /// generated from the component set with an empty second argument.
        /// </summary>
        private static async Task DraftChangeOrder(ChangeOrderType coType, IEnumerable<IComponent> components, IReleaseManager releaseManager, ICompanySettings companySettings)
        {
            List<DocumentReleaseInfo> docRevInfos = components.Select(c => new DocumentReleaseInfo()
            {
                Config = c.ActiveConfiguration,
                Revision = c.ActiveConfiguration.Metadata.NextRevision,
                Status = c.ActiveConfiguration.Metadata.Status,
            }).ToList();
            var releaseName = releaseManager.GetReleaseName(components, string.Empty);
            ReleaseResponseResults response = await releaseManager.SaveAsRevision(new SaveAsRevisionInput()
            {
                Name = releaseName,
                Description = string.Empty,
                Vendor = PLM_CAD.Core.Enum_e.CADProgram.SolidworksPdm,
                ShouldIncludeSourceFiles = false,
                ShouldIncludeProductionFiles = true,
                FileExportLevel = FileExportLevel.Release,
                FileExportTypes = companySettings.ReleaseFileTypes.ToList(),
                DocumentRevisions = docRevInfos,
            });
            // The two flags give three results. Success with a change order, for example an ECO
            // created, gives the first message. Success without a new order reports either an
            // updated existing order or a plain release. Any unsuccessful response reports failure
            // whatever ChangeOrderGenerated says.
            if (response.WasSuccessful && response.ChangeOrderGenerated)
            {
                MessageBox.Show("Cynovia generated a change order, please check Cynovia", "Generating Change Order Success");
            }
            else if (response.WasSuccessful && !response.ChangeOrderGenerated)
            {
                if (response.UpdatedExistingChangeOrder)
                {
                    MessageBox.Show("Cynovia updated the existing change order, please check Cynovia", "Update Change Order Success");
                }
                else
                {
                    MessageBox.Show("Cynovia generated a release without a change order, please check Cynovia", "Generating Release Success");
                }
            }
            else
            {
                MessageBox.Show("Cynovia failed to generate a release for the state transition.", "Generating Release Failure");
            }
        }
        #endregion
    }
}

/*
 * Turns configurations into documents on Cynovia components. Save looks up the remote components
 * by metadata ID, then for each configuration UploadDocuments exports and uploads the files and
 * UpdateDocuments attaches them to the latest revision, collecting failures instead of stopping.
 * SaveAsRevision creates a release, uploads and adds each component in turn, then fetches the
 * components again so the configurations' metadata takes their new revisions. Gateway errors
 * become text through GetFailureMessage, and usage events go through SendAnalytics so they cannot
 * fail the work. The container is the only state the methods share.
 */
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using Cynovia.GraphQl.Client.Extensions;
using Cynovia.MixPanel.Client;
using Cynovia.PlmApi.Client;
using GraphQL;
using GraphQLCodeGen.GatewayTypes;
using GraphQLCodeGen.Types;
using NLog;
using PLM_CAD.Core.ClientExtension;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Helpers;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using Component = GraphQLCodeGen.Types.Component;

namespace PLM_CAD.Core.Models.Release
{
    /// <summary>
    /// Puts the configurations' exports and source files in Cynovia, either on the revision each
    /// component has (save) or in a new release at the revision each is released under (save as
    /// revision). Services are resolved from the container on every access.
    /// </summary>
    public class ReleaseManager : IReleaseManager
    {
        /// <summary>
        /// Because each service property resolves through this, a service registered or replaced in
        /// the container after the manager is built is still picked up.
        /// </summary>
        private readonly IUnityContainer container;

        public ReleaseManager(IUnityContainer container)
        {
            this.container = container;
            Logger = LogManager.GetCurrentClassLogger();
        }

        protected ILogger Logger { get; set; }

        private IGatewayClient GatewayClient => container.Resolve<IGatewayClient>();

        private ICynoviaGraphQlClient GraphQlClient => container.Resolve<ICynoviaGraphQlClient>();

        private IPlmApiClient PlmApiClient => container.Resolve<IPlmApiClient>();

        private IMixPanelClient MixPanelClient => container.Resolve<IMixPanelClient>();

        /// <summary>
        /// A component is on an open change order when one of its change orders is open; the
        /// returned sequence lists those first.
        /// </summary>
        public IEnumerable<Component> SortComponentsByCOStatus(List<Component> components,
            out IEnumerable<Component> openCOComponents,
            out IEnumerable<Component> noCOComponents)
        {
            // The comparison with true is needed because changeOrders may be null. Any then yields
            // null, so such components land in noCOComponents. Example: A with an open order, B
            // with a closed one and C with none give open [A], none [B, C] and the sequence A, B,
            // C.
            var open = components.Where(c => c.changeOrders?.Any(co => co.status == ChangeOrderStatus.OPEN) == true).ToList();
            openCOComponents = open;
            // Except also drops repeated entries, so a component listed twice appears once in
            // noCOComponents.
            noCOComponents = components.Except(open).ToList();
            return open.Concat(noCOComponents);
        }

        /// <summary>
        /// Each configuration's files go on its current revision in Cynovia. The failure message
        /// lists every configuration that failed and is empty when all succeeded.
        /// </summary>
        public async Task<ApiResponseResults> Save(ISaveInput saveInput)
        {
            // Materialized once, as it is searched, looped over and counted for the usage event.
            var infos = saveInput.DocumentRevisions.ToList();
            var remote = await GetRemoteComponents(infos);
            var failures = new List<string>();
            var uploaded = new List<string>();
            foreach (var info in infos)
            {
                // A configuration with an empty ID was never queried, so it gets the
                // not-in-Cynovia message without any call.
                var component = remote.FirstOrDefault(c => c.id == info.Config.Metadata.ID);
                var result = component == null
                    ? new ApiResponseResults { FailureMessage = $"{info.Config.Metadata.Name} is not in Cynovia." }
                    : await UpdateDocuments(info, component, saveInput, uploaded);
                if (!result.WasSuccessful)
                {
                    // Later configurations are still tried after a failure; the messages are
                    // joined by newlines at the end.
                    failures.Add(result.FailureMessage);
                }
            }

            // uploaded holds ids recorded before each attach call, so its count includes files
            // uploaded for a configuration whose attach then failed.
            await SendAnalytics(() => MixPanelClient.SendSaveChangesMessageAsync(uploaded.Count, infos.Count));
            return new ApiResponseResults { WasSuccessful = !failures.Any(), FailureMessage = string.Join("\n", failures) };
        }

        /// <summary>
        /// Follows the given name with the components' part numbers, e.g. "PRT-00001, PRT-00002".
        /// </summary>
        public string GetReleaseName(IEnumerable<IComponent> components, string releaseName)
        {
            var cpns = components.Select(c => c.ActiveConfiguration?.Metadata?.Cpn).Where(c => !string.IsNullOrEmpty(c));
            // With no part numbers, Trim removes the trailing space, so "Release" stays "Release".
            return $"{releaseName} {string.Join(", ", cpns)}".Trim();
        }

        /// <summary>
        /// Creates the release, adds each component at the revision and status it is released
        /// under with its files, then writes the new revisions into the configurations. Components
        /// already on an open change order are released on that order.
        /// </summary>
        public async Task<ReleaseResponseResults> SaveAsRevision(ISaveAsRevisionInput saveAsRevisionInput)
        {
            try
            {
                var infos = saveAsRevisionInput.DocumentRevisions.ToList();
                // The components are fetched only to find those already on an open change order.
                // First below cannot throw, since openCOComponents holds only components with an
                // open order.
                SortComponentsByCOStatus(await GetRemoteComponents(infos), out var openCOComponents, out _);
                var existingCOId = openCOComponents.FirstOrDefault()?.changeOrders.First(co => co.status == ChangeOrderStatus.OPEN).id;

                // The notification list is split on commas, semicolons and spaces with empty parts
                // dropped, so "first, second;third" gives three entries and a null list gives
                // none.
                var release = await GatewayClient.CreateRelease(new CreateReleaseInput
                {
                    name = saveAsRevisionInput.Name,
                    description = saveAsRevisionInput.Description,
                    emailList = (saveAsRevisionInput.NotificationList ?? "").Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList(),
                    componentsList = infos.Select(i => i.Config.Metadata.ID).ToList(),
                    vendor = EnumHelper.GetDescription(saveAsRevisionInput.Vendor),
                });
                var created = release?.Data?.createRelease;
                if (created == null)
                {
                    // A refused release returns here, before any file is exported or uploaded.
                    return new ReleaseResponseResults { FailureMessage = GetFailureMessage(release?.Errors) };
                }

                int documentCount = 0;
                foreach (var info in infos)
                {
                    // Files are uploaded before the component is added because the add input
                    // carries their ids. documentCount sums them for the usage event.
                    var documents = await UploadDocuments(info, saveAsRevisionInput);
                    documentCount += documents.Count;
                    // The release's own change order is preferred. When it made none, the existing
                    // open order found above is used, and the id is null when neither exists.
                    var added = await GatewayClient.AddComponentToRelease(new AddComponentToReleaseInput
                    {
                        releaseId = created.relId,
                        coId = created.ecoId ?? existingCOId,
                        component = new AddComponentToReleaseComponentInput
                        {
                            id = info.Config.Metadata.ID,
                            revision = info.Revision,
                            status = info.Status.ToStatusEnum(),
                            saveAsRevision = true,
                            documents = documents.Select(d => new DocumentAttachmentInput
                            {
                                file = d.Item1,
                                specs = new DocumentAttachmentSpecInput { type = d.Item2, revision = info.Revision, status = info.Status.ToString() }
                            }).ToList(),
                        },
                    }, null);
                    // The method returns at the first component the gateway refuses. The
                    // components after it are not added and no metadata is refreshed, although the
                    // release was already created.
                    if (added?.Data?.addComponentToRelease == null)
                    {
                        return new ReleaseResponseResults { FailureMessage = GetFailureMessage(added?.Errors) };
                    }
                }

                // The components are fetched again after all adds so the metadata takes the
                // revisions Cynovia now holds. Every configuration sharing an ID is updated.
                foreach (var component in await GetRemoteComponents(infos))
                {
                    foreach (var info in infos.Where(i => i.Config.Metadata.ID == component.id))
                    {
                        await info.Config.Metadata.Update(component);
                    }
                }

                await SendAnalytics(() => MixPanelClient.SendReleaseMessageAsync(saveAsRevisionInput.Name, documentCount, infos.Count));
                // ChangeOrderGenerated means the release made its own change order.
                // UpdatedExistingChangeOrder means it made none and an open order already existed.
                return new ReleaseResponseResults
                {
                    WasSuccessful = true,
                    ChangeOrderGenerated = !string.IsNullOrEmpty(created.ecoId),
                    UpdatedExistingChangeOrder = string.IsNullOrEmpty(created.ecoId) && existingCOId != null,
                };
            }
            catch (Exception e)
            {
                // Any exception from export, upload, gateway or metadata update ends as a failed
                // result carrying the exception, rather than propagating to the caller.
                Logger.Error($"Exception saving as revision: {e.Message} StackTrace: {e.StackTrace}");
                return new ReleaseResponseResults { FailureMessage = e.Message, Exception = e };
            }
        }

        /// <summary>
        /// The files of every configuration in the input go on the component's latest revision.
        /// </summary>
        public async Task<ApiResponseResults> UpdateDocumentsOnCurrentRevision(IComponent component, Component cynoviaComponent,
            ISaveInput saveInput)
        {
            var results = new List<ApiResponseResults>();
            foreach (var info in saveInput.DocumentRevisions)
            {
                // Each call gets its own throwaway list, as no usage event needs the uploaded ids
                // here.
                results.Add(await UpdateDocuments(info, cynoviaComponent, saveInput, new List<string>()));
            }
            // Every configuration is tried, but only the first failure is returned and the later
            // ones are dropped.
            var failed = results.FirstOrDefault(r => !r.WasSuccessful);
            return failed ?? new ApiResponseResults { WasSuccessful = true };
        }

        public Task<List<DocumentReleaseInfo>> GetAllDocumentReleaseInfos(IEnumerable<IComponent> components, bool nextRevision)
        {
            // Nothing is awaited, so the list is complete when returned. Status is always the
            // current one, and the revision is the next or the current one depending on
            // nextRevision.
            return Task.FromResult(components.Select(c => new DocumentReleaseInfo
            {
                Config = c.ActiveConfiguration,
                Status = c.ActiveConfiguration.Metadata.Status,
                Revision = nextRevision ? c.ActiveConfiguration.Metadata.NextRevision : c.ActiveConfiguration.Metadata.Revision,
            }).ToList());
        }

        /// <summary>
        /// Uploads the configuration's files, adds their ids to uploaded and attaches them to the
        /// component's latest revision without changing it.
        /// </summary>
        private async Task<ApiResponseResults> UpdateDocuments(IDocumentReleaseInfo info, Component cynoviaComponent, ISaveInput saveInput, List<string> uploaded)
        {
            try
            {
                var documents = await UploadDocuments(info, saveInput);
                // The ids are recorded before the gateway call, so the caller's list keeps them
                // even if the attach fails or throws.
                uploaded.AddRange(documents.Select(d => d.Item1));
                // Only the latest revision id is sent. The revision and status in each spec come
                // from the release info, not from the Cynovia component.
                var response = await GatewayClient.UpdateComponentDocsNoRevChange(new UpdateComponentDocsNoRevChangeInput
                {
                    componentId = cynoviaComponent.id,
                    revisionIds = new List<string> { cynoviaComponent.GetLatestRevisionId() },
                    documents = documents.Select(d => new GraphQLCodeGen.GatewayTypes.Document
                    {
                        file = d.Item1,
                        specs = new GraphQLCodeGen.GatewayTypes.DocumentSpec { type = d.Item2, revision = info.Revision, status = info.Status.ToString() }
                    }).ToList(),
                });
                // Success needs a response with no errors. A null response reaches
                // GetFailureMessage with null errors and reads as no response.
                return response != null && response.Errors == null
                    ? new ApiResponseResults { WasSuccessful = true }
                    : new ApiResponseResults { FailureMessage = $"{info.Config.Metadata.Name}: {GetFailureMessage(response?.Errors)}" };
            }
            catch (Exception e)
            {
                Logger.Error($"Exception saving the documents of {info.Config.Metadata.Name}: {e.Message} StackTrace: {e.StackTrace}");
                // The message starts with the configuration name so that Save's joined list shows
                // which configuration failed.
                return new ApiResponseResults { FailureMessage = $"{info.Config.Metadata.Name}: {e.Message}", Exception = e };
            }
        }

        /// <summary>
        /// Exports the chosen file types at the export level and revision, adds the source file if
        /// asked, and uploads them. Returns each uploaded document's id with its document type; a
        /// file that failed to export or upload is left out.
        /// </summary>
        private async Task<List<Tuple<string, string>>> UploadDocuments(IDocumentReleaseInfo info, ISaveInput saveInput)
        {
            var config = info.Config;
            var files = new List<Tuple<string, string>>();
            if (saveInput.ShouldIncludeProductionFiles)
            {
                // A null type list exports nothing. Step maps to STEP, Pdf to DRAWING, and any
                // other type to a Parasolid export typed CAD.
                foreach (var fileType in saveInput.FileExportTypes ?? new List<FileType>())
                {
                    files.Add(fileType == FileType.Step ? Tuple.Create(config.ExportToStep(saveInput.FileExportLevel, info.Revision), "STEP")
                        : fileType == FileType.Pdf ? Tuple.Create(config.ExportToPdf(saveInput.FileExportLevel, info.Revision), "DRAWING")
                        : Tuple.Create(config.ExportToParasolid(saveInput.FileExportLevel, info.Revision), "CAD"));
                }
            }
            if (saveInput.ShouldIncludeSourceFiles)
            {
                // The source file is typed CAD as well, so it sits beside any Parasolid export
                // under the same document type.
                files.Add(Tuple.Create(config.Document.LocalPath, "CAD"));
            }

            var documents = new List<Tuple<string, string>>();
            // Empty paths are skipped before upload. NxConfiguration's export methods return null,
            // so for NX only the source file can reach this point.
            foreach (var file in files.Where(f => !string.IsNullOrEmpty(f.Item1)))
            {
                // Each file gets its own upload call so every returned id pairs with that file's
                // type. A file that yields no ids adds nothing.
                documents.AddRange((await PlmApiClient.CreateSourceDocuments(new List<string> { file.Item1 })).Select(id => Tuple.Create(id, file.Item2)));
            }
            return documents;
        }

        private async Task<List<Component>> GetRemoteComponents(List<IDocumentReleaseInfo> infos)
        {
            // Empty IDs are dropped and duplicates removed. When no IDs remain, no request is made
            // and an empty list is returned.
            var ids = infos.Select(i => i.Config.Metadata.ID).Where(id => !string.IsNullOrEmpty(id)).Distinct().ToList();
            var response = ids.Any() ? await GraphQlClient.GetComponentByIds(ids) : null;
            return response?.Data?.componentsByIds ?? new List<Component>();
        }

        private string GetFailureMessage(GraphQLError[] errors)
        {
            // Callers pass response?.Errors, so a missing response also arrives here as null and
            // gets the no-response text.
            return errors == null ? "Cynovia did not respond." : string.Join(", ", GatewayClient.GetErrorMessages(errors));
        }

        /// <summary>
        /// Usage reporting never fails the work it reports.
        /// </summary>
        private async Task SendAnalytics(Func<Task> send)
        {
            try
            {
                // send is a delegate, so an exception thrown while starting the call, not only
                // while awaiting it, is caught here too.
                await send();
            }
            catch (Exception e)
            {
                Logger.Error($"Exception submitting mixpanel event: {e.Message}");
            }
        }
    }
}

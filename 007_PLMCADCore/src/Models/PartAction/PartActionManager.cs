/*
 * Asks the gateway to create a component and assign a part number for a CAD configuration, then
 * writes the returned component back into the configuration's metadata, renames the file if that
 * is enabled, saves the document, and sends an analytics event. When the company setting for PDM
 * is on and the document has a PDM file, that file is also flagged. If the gateway gives no
 * response at all, the code searches by the component name instead and adopts an existing
 * component when the match is unambiguous. Gateway errors and thrown exceptions are logged and
 * shown to the user in a message box.
 */
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using Cynovia.MixPanel.Client;
using Cynovia.MixPanel.Client.Messages;
using GraphQLCodeGen.GatewayTypes;
using GraphQLCodeGen.Types;
using Newtonsoft.Json;
using NLog;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace PLM_CAD.Core.Models.PartAction
{
    public class PartActionManager : IPartActionManager
    {
        public PartActionManager(IGatewayClient gatewayClient, 
            IMixPanelClient mixPanelClient,
            ICynoviaGraphQlClient cynoviaGraphQlClient,
            ICompanySettings companySettings)
        {
            // The gateway client creates the component and runs the name search, and the GraphQL
            // client loads full component data by id for the fallback path.
            GatewayClient = gatewayClient;
            MixPanelClient = mixPanelClient;
            GraphQlClient = cynoviaGraphQlClient;
            CompanySettings = companySettings;
            Logger = LogManager.GetCurrentClassLogger();
        }

        public ICompanySettings CompanySettings { get; }

        public IGatewayClient GatewayClient { get; }
        /// <summary>
        /// The analytics client may be null; each send in PullPartNumber checks for null first.
        /// </summary>
        public IMixPanelClient MixPanelClient { get; }
        public ICynoviaGraphQlClient GraphQlClient { get; }

        public NLog.Logger Logger { get; }

        /// <summary>
        /// get's new cpn from the cpn microservice
        /// </summary>
        public async Task PullPartNumber(IConfiguration config, Components.Category category)
        {
            try
            {
                Logger.Info($"Pulling Part Number for {config.Metadata.Name} with category: {category.Name}");

                // The input is built from the configuration and the chosen category; its name is
                // reused below as the search text when the gateway returns nothing.
                var createComponentInput = await config.ToGatewayCreateComponentInput(category);

                var jsonSettings = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    MissingMemberHandling = MissingMemberHandling.Ignore,
                };
                var serialized = JsonConvert.SerializeObject(createComponentInput, Formatting.Indented, jsonSettings);

                // A null response, not an error list, is what sends control to the name-search
                // fallback below.
                var response = await GatewayClient.PullPartNumber(createComponentInput);

                // If the response exists but has neither created-component data nor errors, none
                // of the branches below match and the method ends without changes or messages.
                var createComponent = response?.Data?.createComponent;

                if (createComponent != null)
                {
                    // The steps run in a fixed order: metadata update, optional rename to the part
                    // number, save, then PDM flag. The save therefore comes after the new metadata
                    // and file name are in place.
                    await config.Metadata.Update(createComponent);

                    config.RenameFileToCPNIfEnabled(config.Document.LocalPath);

                    config.Document.Save();

                    //set is pdm for if company has it enabled
                    if (CompanySettings.IsCynoviaOwnedPdm == true &&
                        config.Document.PdmFile != null)
                    {
                        // The flag is only set when the company setting is explicitly true and the
                        // document has a PDM file; otherwise this step is skipped.
                        config.Document.PdmFile.UpdateIsPdmFile();
                    }


                    try
                    {
                        // An analytics failure is only logged here, so it never reaches the outer
                        // catch and never shows the pull-part error dialog.
                        if (MixPanelClient != null) await MixPanelClient.SendPullPartMessage(PullPartType.ExistingCpn);
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"Exception submitting mixpanel event during pull part {e.Message} " +
                            $"StackTrace: {e.StackTrace}");
                    }

                    return;
                }
                else if (response == null)
                {
                    // This fallback searches existing components by name or part number, using the
                    // name that was sent in the create request.
                    var searchResults = await GatewayClient.SearchByNameOrCpn(createComponentInput.name);
                    var searchByNameResult = searchResults?.Data?.searchComponent;
                    if (searchByNameResult != null)
                    {
                        // A single result is adopted whether or not it is archived.
                        if (searchByNameResult.Count == 1)
                        {
                            var firstMatch = searchByNameResult.First();
                            // The search result only supplies the id; the full component is
                            // fetched by that id before the metadata is updated.
                            var componentResult = await GraphQlClient.GetComponentById(firstMatch.id);
                            var component = componentResult?.Data?.componentsByIds?.First();
                            if (component != null)
                            {
                                await config.Metadata.Update(component);
                                config.RenameFileToCPNIfEnabled(config.Document.LocalPath);
                                config.Document.Save();
                                //set is pdm for if company has it enabled
                                if (CompanySettings.IsCynoviaOwnedPdm == true &&
                                    config.Document.PdmFile != null)
                                {
                                    config.Document.PdmFile.UpdateIsPdmFile();
                                }

                                try
                                {
                                    if (MixPanelClient != null) await MixPanelClient.SendPullPartMessage(PullPartType.ExistingCpn);
                                }
                                catch (Exception e)
                                {
                                    Logger.Error($"Exception submitting mixpanel event during pull part {e.Message} " +
                                        $"StackTrace: {e.StackTrace}");
                                }
                            }
                        }
                        else if (searchByNameResult.Count > 1 &&
                            searchByNameResult.Where(c => c.archived == false).Count() == 1)
                        {
                            // With several results, a component is adopted only if exactly one is
                            // not archived. For example, results [archived A, live B] give B,
                            // while [live A, live B] match nothing and the method ends silently.
                            var archivedMatched = searchByNameResult.Where(c => c.archived == false).First();
                            var componentResult = await GraphQlClient.GetComponentById(archivedMatched.id);
                            var component = componentResult?.Data?.componentsByIds?.First();
                            if (component != null)
                            {
                                // These steps repeat the success path: update the metadata,
                                // optionally rename, save, flag the PDM file, and send the
                                // analytics event.
                                await config.Metadata.Update(component);
                                config.RenameFileToCPNIfEnabled(config.Document.LocalPath);
                                config.Document.Save();
                                //set is pdm for if company has it enabled
                                if (CompanySettings.IsCynoviaOwnedPdm == true &&
                                    config.Document.PdmFile != null)
                                {
                                    config.Document.PdmFile.UpdateIsPdmFile();
                                }

                                try
                                {
                                    if (MixPanelClient != null) await MixPanelClient.SendPullPartMessage(PullPartType.ExistingCpn);
                                }
                                catch (Exception e)
                                {
                                    Logger.Error($"Exception submitting mixpanel event during pull part {e.Message} " +
                                        $"StackTrace: {e.StackTrace}");
                                }
                            }
                        }
                    }
                } else if (response.Errors.Any())
                {
                    // generic error, show the error message
                    var errorMessages = GatewayClient.GetErrorMessages(response.Errors);
                    // The gateway's errors are turned into messages and joined one per line, both
                    // for the log and for the dialog that follows.
                    Logger.Error($"Pull Part API Responded with these Errors: " +
                        $"{string.Join("\n", errorMessages)}");
                    // open a dialog with the error messages.
                    MessageBox.Show($"On Component {config.Metadata.Name} Pull Part API Responded with these Errors: " +
                        $"{string.Join("\n", errorMessages)}", "Pull Part Error");
                }
            }

            catch(Exception e)
            {
                // The log keeps the message and the stack trace, while the dialog shows only the
                // message. The method does not rethrow, so callers see normal completion after a
                // failure.
                Logger.Error($"Exception During Pull Part for {config.Metadata.Name} " +
                    $"Message: {e.Message}" +
                    $" StackTrace: {e.StackTrace}");
                MessageBox.Show($"Exception During Pull Part for {config.Metadata.Name} " +
                    $"Message: {e.Message}", "Pull Part Error");
            }
        }
    }
}

using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using Cynovia.MixPanel.Client;
using Cynovia.MixPanel.Client.Messages;
using GraphQLCodeGen.GatewayTypes;
using GraphQLCodeGen.Types;
using NLog;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.PartAction;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using Category = PLM_CAD.Core.Models.Components.Category;
using CreateComponentInput = GraphQLCodeGen.GatewayTypes.CreateComponentInput;

namespace PLM_CAD.Core.Models.PullPartManager
{
    /// <summary>
    /// Pulls part numbers and variants for the rows picked in the manage-parts and variants
    /// dialogs, and writes each new number into its file as the single pull does. Services are
    /// resolved from the container on every access.
    /// </summary>
    public class PullPartManager : IPullPartManager
    {
        private readonly IUnityContainer container;

        public PullPartManager(IUnityContainer container)
        {
            this.container = container;
            Logger = LogManager.GetCurrentClassLogger();
        }

        protected ILogger Logger { get; set; }

        private IGatewayClient GatewayClient => container.Resolve<IGatewayClient>();

        private ICynoviaGraphQlClient GraphQlClient => container.Resolve<ICynoviaGraphQlClient>();

        private IPartActionManager PartActionManager => container.Resolve<IPartActionManager>();

        private IMixPanelClient MixPanelClient => container.Resolve<IMixPanelClient>();

        private ICompanySettings CompanySettings => container.Resolve<ICompanySettings>();

        /// <summary>
        /// Each row is pulled in turn through the part action manager with its own category, as a
        /// single pull is, and then shows its new number.
        /// </summary>
        public async Task PullPartNumbers(IEnumerable<IComponentGridItemViewModel> items)
        {
            foreach (var item in items)
            {
                item.IsCpnLoading = true;
                try
                {
                    await PartActionManager.PullPartNumber(item.Config, item.Category);
                    item.Update(item.Config);
                }
                finally
                {
                    item.IsCpnLoading = false;
                }
            }
        }

        /// <summary>
        /// Each row becomes a new variant of the base component, and the variant's number and data
        /// go into the row's file. Rows that fail are logged and left out of the returned ids.
        /// </summary>
        public async Task<List<string>> PullVariants(IEnumerable<IComponentGridItemViewModel> items, IComponentGridItemViewModel baseComponent, bool overrideWithFreeFormCPN)
        {
            var variantIds = new List<string>();
            foreach (var item in items)
            {
                item.IsCpnLoading = true;
                try
                {
                    var response = await GatewayClient.CreateVariant(new CreateVariantInput { id = baseComponent.Id, overrideWithFreeFormCPN = overrideWithFreeFormCPN, inheritVendorInfo = true });
                    var variantId = response?.Data?.createVariant?.componentId;
                    var variant = variantId == null ? null : (await GraphQlClient.GetComponentById(variantId))?.Data?.componentsByIds?.FirstOrDefault();
                    if (variant == null)
                    {
                        Logger.Error($"Pulling a variant of {baseComponent.Cpn} for {item.Name} failed: " +
                            string.Join(", ", response?.Errors == null ? new List<string> { "no variant" } : GatewayClient.GetErrorMessages(response.Errors)));
                        continue;
                    }
                    await item.Config.Metadata.Update(variant);
                    SaveNewNumber(item);
                    variantIds.Add(variantId);
                }
                catch (Exception e)
                {
                    Logger.Error($"Exception pulling a variant for {item.Name}: {e.Message} StackTrace: {e.StackTrace}");
                }
                finally
                {
                    item.IsCpnLoading = false;
                }
            }
            return variantIds;
        }

        /// <summary>
        /// The first component is the group's root; the others join its variant group.
        /// </summary>
        public async Task<bool> AddToVariantGroup(IEnumerable<IComponentGridItemViewModel> components)
        {
            var ids = components.Select(c => c.Id).ToList();
            var response = await GatewayClient.AddToVariantGroup(new AddToVariantGroupInput { rootId = ids.First(), addedVariants = ids.Skip(1).ToList(), removedVariants = new List<string>() });
            if (response?.Data?.addToVariantGroup?.success == true)
            {
                return true;
            }
            Logger.Error("Adding to a variant group failed: " + string.Join(", ", response?.Errors == null ? new List<string> { "no response" } : GatewayClient.GetErrorMessages(response.Errors)));
            return false;
        }

        /// <summary>
        /// Creates the next family of the family category code; null when Cynovia refuses.
        /// </summary>
        public async Task<Family> CreateFamily(string code)
        {
            var response = await GraphQlClient.CreateNewFamily(new CreateFamilyInput { familyCategory = code });
            if (response?.Data?.createFamily == null)
            {
                Logger.Error($"Creating a family of {code} failed: " + string.Join(", ", response?.Errors?.Select(e => e.Message) ?? new[] { "no response" }));
            }
            return response?.Data?.createFamily;
        }

        public Task<Dictionary<string, List<string>>> FreeFormPullPartNumber(IEnumerable<IComponentGridItemViewModel> item, Category selectedSuffix)
        {
            return PullEach(item, config => config.ToGatewayCreateComponentFreeFormInput(selectedSuffix), PullPartType.FreeForm);
        }

        public Task<Dictionary<string, List<string>>> TwoVariableCPNPullPart(IEnumerable<IComponentGridItemViewModel> item, Category selectedSuffix, Family selectedFamily)
        {
            return PullEach(item, config => config.ToGatewayCreateComponentCybeLiaInput(selectedFamily, selectedSuffix), PullPartType.TwoVariable);
        }

        public List<string> ConsolidateVariantIds(List<string> variantIds, IComponentGridItemViewModel baseComp, IEnumerable<IComponentGridItemViewModel> compsWithCPNs)
        {
            return variantIds.Concat(compsWithCPNs.Prepend(baseComp).Select(c => c?.Id)).Where(id => !string.IsNullOrEmpty(id)).Distinct().ToList();
        }

        /// <summary>
        /// Pulls a number for each row from the input its configuration makes. The errors are
        /// keyed by row name.
        /// </summary>
        private async Task<Dictionary<string, List<string>>> PullEach(IEnumerable<IComponentGridItemViewModel> items, Func<IConfiguration, Task<CreateComponentInput>> toInput, PullPartType type)
        {
            var errors = new Dictionary<string, List<string>>();
            foreach (var item in items)
            {
                item.IsCpnLoading = true;
                try
                {
                    var response = await GatewayClient.PullPartNumber(await toInput(item.Config));
                    var created = response?.Data?.createComponent;
                    if (created == null)
                    {
                        errors[item.Name] = response?.Errors == null ? new List<string> { "Cynovia did not respond." } : GatewayClient.GetErrorMessages(response.Errors);
                        continue;
                    }
                    await item.Config.Metadata.Update(created);
                    SaveNewNumber(item);
                    try
                    {
                        await MixPanelClient.SendPullPartMessage(type);
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"Exception submitting mixpanel event during pull part {e.Message}");
                    }
                }
                catch (Exception e)
                {
                    Logger.Error($"Exception during pull part for {item.Name}: {e.Message} StackTrace: {e.StackTrace}");
                    errors[item.Name] = new List<string> { e.Message };
                }
                finally
                {
                    item.IsCpnLoading = false;
                }
            }
            return errors;
        }

        /// <summary>
        /// After the metadata took the new number: the file is renamed to it if the company wants
        /// that, saved and marked as a vault file, and the row shows the number.
        /// </summary>
        private void SaveNewNumber(IComponentGridItemViewModel item)
        {
            var config = item.Config;
            config.RenameFileToCPNIfEnabled(config.Document.LocalPath);
            config.Document.Save();
            if (CompanySettings.IsCynoviaOwnedPdm && config.Document.PdmFile != null)
            {
                config.Document.PdmFile.UpdateIsPdmFile();
            }
            item.Update(config);
        }
    }
}

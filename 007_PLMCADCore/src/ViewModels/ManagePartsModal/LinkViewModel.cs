/*
 * Links one CAD configuration to a component picked from search results in a modal. Initialize
 * builds the search bar and grid view models and hooks change handlers, so IsSelectionMade follows
 * whether any result is selected. The update command takes the first selected result and compares
 * names, CPNs and existing files. From that it either links, links and renames the local file, or
 * refuses, and then closes the window. Link registers the application link through the gateway
 * when needed and can rename the remote component. It then refreshes the configuration's metadata
 * from a fresh fetch by id. Initialize must run before the command, because CheckedItem and the
 * grid stay null until then.
 */
extern alias GQLGen;
using Cynovia.GraphQl.Client;
using Cynovia.APIGateway;
using Prism.Commands;
using GQLGen::GraphQLCodeGen.Types;
using GraphQL;
using PLM_CAD.Core.Commands;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Unity;
using GQLGenGatewayTypes = global::GraphQLCodeGen.GatewayTypes;
using Cynovia.MixPanel.Client;
using System.IO;
using PLM_CAD.Core.Models;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    public class LinkViewModel : ViewModelBase, ILinkViewModel
    {
        /// <summary>
        /// Each of these properties resolves from the container on every read, so the instance
        /// returned is whatever is registered at that moment.
        /// </summary>
        private ICynoviaGraphQlClient supergraphClient => Container.Resolve<ICynoviaGraphQlClient>();
        private IGatewayClient gatewayClient => Container.Resolve<IGatewayClient>();
        private IMixPanelClient mixPanelClient => Container.Resolve<IMixPanelClient>();
        private IApplicationSettings applicationSettings => Container.Resolve<IApplicationSettings>();
        private ICompanySettings companySettings => Container.Resolve<ICompanySettings>();
        private IUser user => Container.Resolve<IUser>();

        public IUnityContainer Container { get; }
        public LinkSearchBarViewModel LinkSearchBarViewModel { get; private set; } = null;
        public LinkGridViewModel LinkGridViewModel { get; private set; } = null;
        public IConfiguration CheckedItem { get; private set; }

        private bool isSelectionMade = false;
        public bool IsSelectionMade
        {
            get => isSelectionMade;
            set => SetProperty(ref isSelectionMade, value);
        }

        /// <summary>
        /// A new RelayCommand is built on every read. Its can-execute is always true, so the
        /// command runs even with nothing selected, and LinkSelectedComponent then does nothing.
        /// </summary>
        public System.Windows.Input.ICommand UpdateCommand => new RelayCommand(obj => LinkSelectedComponent(), obj => true);

        public LinkViewModel(IUnityContainer container) : base(container)
        {
            Container = container;
        }

        public void Initialize(IConfiguration checkedItem)
        {
            CheckedItem = checkedItem;

            // The search bar is created first because the grid view model is constructed around
            // it.
            LinkSearchBarViewModel = new LinkSearchBarViewModel(Container, supergraphClient);
            LinkGridViewModel = new LinkGridViewModel(Container, LinkSearchBarViewModel);

            if (LinkGridViewModel.SearchResults != null)
            {
                // CollectionChanged only reports later additions and removals, so results already
                // in the collection are subscribed one by one on the next line.
                LinkGridViewModel.SearchResults.CollectionChanged += SearchResults_CollectionChanged;
                SubscribeToIsSelectedChanges();
            }

            // Sets IsSelectionMade once up front, because results may already be selected before
            // any change event fires.
            UpdateSelectionStatus();
        }

        /// <summary>
        /// Keeps per-result subscriptions in step with the collection: added results get the
        /// handler and removed ones lose it, so removed results stop affecting the selection flag.
        /// The flag is recomputed after any change, because adding or removing a selected result
        /// changes the answer.
        /// </summary>
        private void SearchResults_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ILinkModalSearchResultViewModel newItem in e.NewItems.OfType<ILinkModalSearchResultViewModel>())
                {
                    newItem.PropertyChanged += SearchResult_PropertyChanged;
                }
            }

            if (e.OldItems != null)
            {
                foreach (ILinkModalSearchResultViewModel oldItem in e.OldItems.OfType<ILinkModalSearchResultViewModel>())
                {
                    oldItem.PropertyChanged -= SearchResult_PropertyChanged;
                }
            }

            UpdateSelectionStatus();
        }

        private void SubscribeToIsSelectedChanges()
        {
            foreach (var result in LinkGridViewModel.SearchResults)
            {
                result.PropertyChanged += SearchResult_PropertyChanged;
            }
        }

        private void SearchResult_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only IsSelected changes matter here; other property changes on a result are ignored.
            if (e.PropertyName == nameof(ILinkModalSearchResultViewModel.IsSelected))
            {
                UpdateSelectionStatus();
            }
        }

        private void UpdateSelectionStatus()
        {
            IsSelectionMade = LinkGridViewModel.SearchResults.Any(r => r.IsSelected);
        }

        /// <summary>
        /// Builds the target path from the current file's directory, the result's name and the
        /// original extension. For example, C:\parts\bracket.sldprt with result name A-100 gives
        /// C:\parts\A-100.sldprt. When ShouldRenameFileToCpn is set, the CPN replaces the name.
        /// </summary>
        private async void LinkSelectedComponent()
        {
            var selectedResult = LinkGridViewModel.SearchResults.FirstOrDefault(r => r.IsSelected);

            if (selectedResult != null)
            {
                var directory = Path.GetDirectoryName(CheckedItem.Document.LocalPath);
                var extension = Path.GetExtension(CheckedItem.Document.LocalPath);
                var fileName = CheckedItem.Document.LocalPath;
                var newPath = Path.Combine(directory, selectedResult.Name + extension);

                if (companySettings.ShouldRenameFileToCpn)
                {
                    newPath = Path.Combine(directory, selectedResult.Cpn + extension);
                }
                // The names already match: the result name equals the metadata name ignoring case,
                // or, with the CPN setting, the CPN equals it case-sensitively. The component is
                // linked and no file is renamed.
                if (string.Compare(selectedResult.Name, CheckedItem.Metadata.Name, ignoreCase: true) == 0
                    || (companySettings.ShouldRenameFileToCpn && string.Compare(selectedResult.Cpn, CheckedItem.Metadata.Name) == 0))
                {
                    // Link and response if link has a CAD file name with same name as another link.
                    await Link(selectedResult);
                    await mixPanelClient.SendGenericMessageAsync("Link to Same Filename");
                }
                else if (!File.Exists(newPath))
                {
                    await Link(selectedResult);
                    CheckedItem.RenameFileToCPNIfEnabled(newPath);
                    await mixPanelClient.SendGenericMessageAsync("Link to Different Filename");
                }
                else if (Path.GetFileNameWithoutExtension(newPath) == Path.GetFileNameWithoutExtension(fileName))
                {
                    await Link(selectedResult);
                    foreach (var component in CheckedItem.Components)
                    {
                        component.Name = CheckedItem.Metadata.Name;
                    }
                    await mixPanelClient.SendGenericMessageAsync("Link to Same Filename");
                }
                else
                {
                    // Another file already holds the target name, so no link is made and only the
                    // error is shown.
                    MessageBox.Show($"A component with this name already exists in the current directory.\n {newPath}", "Link Error");
                }
                // Runs after every branch, including the error one, as long as a result was
                // selected.
                Window.Close();
            }
        }

        /// <summary>
        /// Steps run in a fixed order: link if needed, optionally rename the remote component, then
        /// refetch. Rename errors are logged and shown but do not stop the metadata refresh. A null
        /// rename response is only logged.
        /// </summary>
        private async Task Link(ILinkModalSearchResultViewModel selectedResult)
        {
            // The gateway link is skipped when CheckVendorIsStillLinked reports the component as
            // already linked.
            if (!CheckedItem.CheckVendorIsStillLinked(true, selectedResult.Component))
            {
                // The application key is the description of the configured CAD program.
                var linkApplicationInput = new GQLGenGatewayTypes.LinkApplicationInput
                {
                    appKey = applicationSettings.CADProgram.GetDescription(),
                    id = selectedResult.Component.id
                };
                await gatewayClient.LinkComponent(linkApplicationInput);
            }

            if (companySettings.OnLinkRenameCynoviaToCADName)
            {
                var renameInput = new GQLGenGatewayTypes.UpdateComponentInput
                {
                    name = CheckedItem.Metadata.Name
                };
                var updateResponse = await gatewayClient.UpdateComponent(selectedResult.Component.id, renameInput);
                if (updateResponse != null)
                {
                    if (updateResponse.Errors?.Any() == true)
                    {
                        var errorMessages = gatewayClient.GetErrorMessages(updateResponse.Errors);
                        Logger.Error($"Cynovia API returned errors updating component id: {selectedResult.Component.id} with name in Cynovia: {selectedResult.Component.name} to name {CheckedItem.Metadata.Name} \n Message: {String.Join(" , ", errorMessages)}");
                        MessageBox.Show($"The Cynovia Component: {selectedResult.Component.name} could not be renamed due to the following error: \n {string.Join(" , ", errorMessages)}",
                            "Error Updating Component Name in Cynovia");
                    }
                }
                else
                {
                    Logger.Error($"Error updating component id: {selectedResult.Component.id} with name in Cynovia: {selectedResult.Component.name} to name {CheckedItem.Metadata.Name} response from updateComponent was null");
                }
            }

            // if the link was successful then perform a get
            // by ids to update all of the applicable metadata
            var searchIds = new List<string> { selectedResult.Component.id };
            // The refetch picks up whatever the link and rename changed on the server, rather than
            // relying on the search result's copy.
            var result = await supergraphClient.GetComponentByIds(searchIds);

            var matchingComponents = result?.Data?.componentsByIds;
            var component = matchingComponents?.FirstOrDefault();
            if (component != null)
            {
                await CheckedItem.Metadata.Update(component);
                // The PDM flag is refreshed only for a company-owned PDM setup with a PDM file
                // present, and only on this successful-fetch path.
                if (companySettings.IsCynoviaOwnedPdm && CheckedItem.Document.PdmFile != null)
                {
                    CheckedItem.Document.PdmFile.UpdateIsPdmFile();
                }
            }
            else
            {
                if (result?.Errors != null)
                {
                    Logger.Error($"Cynovia API returned these errors getting component by id after linking it to CAD. Errors: {String.Join(" , ", result.Errors.Select(e => e.Message))}");
                }
                Logger.Warn($"The Cynovia API failed to return component {selectedResult.Component.name} after linking it with CAD, updating with the previous value, will require a get latest");

                // The fallback uses the component as returned by the search, which can predate the
                // link and rename; hence the warning that a get latest is needed.
                await CheckedItem.Metadata.Update(selectedResult.Component);
            }
        }
    }
}

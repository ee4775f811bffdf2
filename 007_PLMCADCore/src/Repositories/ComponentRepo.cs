using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using NLog;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.CynoviaPdm;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Unity;

namespace PLM_CAD.Core.Repositories
{
    /// <summary>
    /// The component tree of the open CAD document, shared by the UI and the managers. The CAD
    /// programs derive from it and close and reopen their own files. Services are resolved from the
    /// container on every access, as the components do.
    /// </summary>
    public abstract class ComponentRepo : IComponentRepo
    {
        private IComponent baseComponent;

        /// <summary>
        /// Set while a CAD program closes its files for a PDM action and reopens them.
        /// </summary>
        protected bool isReloadingFiles;

        /// <summary>
        /// The checked collections follow the rows' check events; the base component follows
        /// BaseComponentLoadedEvent, which the CAD program publishes for each document it loads.
        /// </summary>
        protected ComponentRepo(IUnityContainer container)
        {
            Container = container;
            Logger = LogManager.GetCurrentClassLogger();
            EventAggregator.GetEvent<ComponentCheckedEvent>().Subscribe(c => { if (!CheckedComponents.Contains(c)) CheckedComponents.Add(c); });
            EventAggregator.GetEvent<ComponentUncheckedEvent>().Subscribe(c => CheckedComponents.Remove(c));
            EventAggregator.GetEvent<ConfigurationCheckedEvent>().Subscribe(c => { if (!CheckedConfigurations.Contains(c)) CheckedConfigurations.Add(c); });
            EventAggregator.GetEvent<ConfigurationUncheckedEvent>().Subscribe(c => CheckedConfigurations.Remove(c));
            EventAggregator.GetEvent<BaseComponentLoadedEvent>().Subscribe(c => BaseComponent = c);
        }

        public IUnityContainer Container { get; }

        protected ILogger Logger { get; set; }

        public IEventAggregator EventAggregator => Container.Resolve<IEventAggregator>();

        public ICompanySettings CompanySettings => Container.Resolve<ICompanySettings>();

        public IApplicationSettings ApplicationSettings => Container.Resolve<IApplicationSettings>();

        public ICynoviaGraphQlClient GraphQlClient => Container.Resolve<ICynoviaGraphQlClient>();

        public IGatewayClient GatewayClient => Container.Resolve<IGatewayClient>();

        public IPdmManager PdmManager => Container.Resolve<IPdmManager>();

        public bool ClosingAllFiles { get; set; }

        public bool ExportingFiles { get; set; }

        public ObservableCollection<IConfiguration> Configurations { get; set; } = new ObservableCollection<IConfiguration>();

        /// <summary>
        /// The root heads the flat list the tree shows; its children join that list as they are
        /// expanded.
        /// </summary>
        public IComponent BaseComponent
        {
            get => baseComponent;
            set
            {
                baseComponent = value;
                if (value != null && !FlatComponents.Contains(value))
                {
                    FlatComponents.Insert(0, value);
                }
            }
        }

        public ObservableCollection<IComponent> CheckedComponents { get; set; } = new ObservableCollection<IComponent>();

        public ObservableCollection<IDocument> CheckedDocuments { get; set; } = new ObservableCollection<IDocument>();

        public ObservableCollection<IConfiguration> CheckedConfigurations { get; set; } = new ObservableCollection<IConfiguration>();

        public ObservableCollection<IDocument> Documents { get; set; } = new ObservableCollection<IDocument>();

        public ObservableCollection<IComponent> FlatComponents { get; set; } = new ObservableCollection<IComponent>();

        public ObservableCollection<IComponent> AllComponents { get; set; } = new ObservableCollection<IComponent>();

        public bool Empty => !AllComponents.Any();

        public Task TaskCheckComponentRepoIsUpToDate { get; set; }

        public CancellationTokenSource CancellationTokenSourceCheckComponentRepo { get; set; }

        public void ClearDocuments()
        {
            Documents.Clear();
            CheckedDocuments.Clear();
        }

        public void DeselectAll()
        {
            SetSelected(AllComponents.Where(c => c.AssemblyRowData.IsSelected), false);
        }

        public void SelectComponentsByName(List<string> names)
        {
            SetSelected(AllComponents.Where(c => names?.Contains(c.Name) == true), true);
        }

        public void DeSelectComponentsByName(List<string> names)
        {
            SetSelected(AllComponents.Where(c => names?.Contains(c.Name) == true), false);
        }

        /// <summary>
        /// A component's row and its active configuration's row are selected together, as the CAD
        /// program's selection is mirrored in both the tree and the grid.
        /// </summary>
        private static void SetSelected(IEnumerable<IComponent> components, bool selected)
        {
            foreach (var component in components.ToList())
            {
                component.AssemblyRowData.IsSelected = selected;
                if (component.ActiveConfiguration != null)
                {
                    component.ActiveConfiguration.AssemblyRowData.IsSelected = selected;
                }
            }
        }

        /// <summary>
        /// Checks or unchecks the whole tree from its root; the rows publish the check events that
        /// fill CheckedComponents.
        /// </summary>
        public void SelectAllComponents(bool selected)
        {
            if (BaseComponent == null)
            {
                return;
            }

            BaseComponent.AssemblyRowData.IsChecked = selected;
            if (selected)
            {
                BaseComponent.CheckAllChildren();
            }
            else
            {
                BaseComponent.UncheckAllChildren();
            }
        }

        public void SelectAllConfigurations(bool selected)
        {
            foreach (var configuration in Configurations.ToList())
            {
                configuration.AssemblyRowData.IsChecked = selected;
            }
        }

        /// <summary>
        /// Forgets the whole tree. The components are not closed one by one: the CAD program has
        /// closed or replaced their document.
        /// </summary>
        public void CloseAll()
        {
            baseComponent = null;
            AllComponents.Clear();
            FlatComponents.Clear();
            CheckedComponents.Clear();
            CheckedConfigurations.Clear();
            Configurations.Clear();
        }

        /// <summary>
        /// Tells the views that the component changed.
        /// </summary>
        public void UpdateComponent(IComponent component)
        {
            EventAggregator.GetEvent<ComponentManagerComponentUpdated>().Publish(component);
        }

        /// <summary>
        /// Called when a component closes or is deleted in the CAD program: it leaves the tree and
        /// the views drop its rows on ComponentClosed. Its parent's children are the caller's.
        /// </summary>
        public void HandleComponentRemoved(IComponent component)
        {
            AllComponents.Remove(component);
            FlatComponents.Remove(component);
            CheckedComponents.Remove(component);
            EventAggregator.GetEvent<ComponentClosed>().Publish(component);
        }

        /// <summary>
        /// Checks the whole tree in the background, cancelling a check still running, and shows
        /// the components that are out of date.
        /// </summary>
        public Task CheckComponentRepoUpToDateWithCynovia()
        {
            CancellationTokenSourceCheckComponentRepo?.Cancel();
            var cancellation = CancellationTokenSourceCheckComponentRepo = new CancellationTokenSource();
            return TaskCheckComponentRepoIsUpToDate = Task.Run(async () =>
            {
                var results = await CheckComponentRepoUpToDateCore();
                if (!cancellation.IsCancellationRequested && results.Item1.Count > 0)
                {
                    ShowOutOfDateComponents(results.Item1);
                }
            }, cancellation.Token);
        }

        public Task<Tuple<List<IConfiguration>, List<string>>> CheckComponentRepoUpToDateCore()
        {
            return CheckTheseComponentsUpToDate(BaseComponent?.GetAllActiveChildConfigurationsUnique().ToList() ?? new List<IConfiguration>());
        }

        /// <summary>
        /// A linked configuration is up to date while the latest revision it recorded is still the
        /// latest in Cynovia. The strings say which configurations could not be checked.
        /// </summary>
        public async Task<Tuple<List<IConfiguration>, List<string>>> CheckTheseComponentsUpToDate(List<IConfiguration> configs)
        {
            var outOfDate = new List<IConfiguration>();
            var messages = new List<string>();
            var linked = configs.Where(c => !string.IsNullOrEmpty(c?.Metadata?.ID)).ToList();
            if (linked.Any())
            {
                var response = await GraphQlClient.GetComponentByIds(linked.Select(c => c.Metadata.ID).Distinct());
                var remote = response?.Data?.componentsByIds;
                if (remote == null)
                {
                    messages.Add("Cynovia did not return the components: " + string.Join(", ", response?.Errors?.Select(e => e.Message) ?? new[] { "no response" }));
                    linked.Clear();
                }
                foreach (var config in linked)
                {
                    var component = remote.FirstOrDefault(r => r.id == config.Metadata.ID);
                    if (component == null)
                    {
                        messages.Add($"{config.Metadata.Name} ({config.Metadata.ID}) was not found in Cynovia.");
                    }
                    else if (!GraphQlClient.CheckComponentIsUpToDate(config.Metadata.LastReleasedRevision, component))
                    {
                        outOfDate.Add(config);
                    }
                }
            }
            messages.ForEach(m => Logger.Warn(m));
            return Tuple.Create(outOfDate, messages);
        }

        /// <summary>
        /// Publishes the rows of the out-of-date configurations for the skippable get-latest dialog,
        /// which takes them on the UI thread.
        /// </summary>
        public void ShowOutOfDateComponents(List<IConfiguration> configsOutOfDate)
        {
            EventAggregator.GetEvent<CheckComponentRepo>().Publish(configsOutOfDate
                .Select(c => (IComponentGridItemViewModel)new ComponentGridItemViewModel(c, CompanySettings, ApplicationSettings, EventAggregator, GatewayClient))
                .ToList());
        }

        /// <summary>
        /// Writes Cynovia's data into each linked configuration as the get-latest dialog does. A
        /// file no longer linked to this CAD program loses its properties instead.
        /// </summary>
        public async Task GetLatestFromCynovia(List<IConfiguration> configs)
        {
            var linked = configs.Where(c => !string.IsNullOrEmpty(c?.Metadata?.ID)).ToList();
            if (!linked.Any())
            {
                return;
            }

            var response = await GraphQlClient.GetComponentByIds(linked.Select(c => c.Metadata.ID).Distinct());
            if (response?.Data?.componentsByIds == null)
            {
                Logger.Error("Get latest failed: " + string.Join(", ", response?.Errors?.Select(e => e.Message) ?? new[] { "no response" }));
                return;
            }

            foreach (var component in response.Data.componentsByIds)
            {
                foreach (var config in linked.Where(c => c.Metadata.ID == component.id))
                {
                    try
                    {
                        if (!config.CheckVendorIsStillLinked(true, component))
                        {
                            config.Metadata.ClearCustomProperties(true);
                            continue;
                        }
                        await config.Metadata.Update(component);
                        config.RenameFileToCPNIfEnabled(config.Document.LocalPath);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Get latest failed for {component.name}: {ex.Message} StackTrace: {ex.StackTrace}");
                    }
                }
            }
        }

        /// <summary>
        /// An unlinked file is no longer held in the Cynovia vault, so it leaves the vault's
        /// states and becomes writable.
        /// </summary>
        public void UnlinkUpdateReadOnlyState(IConfiguration config)
        {
            if (config.Document.PdmFile is CynoviaPdmFile pdmFile)
            {
                pdmFile.PdmState = ComponentPdmState.None;
                config.Document.RemoveReadOnly();
            }
        }

        /// <summary>
        /// Refreshes the vault state of every document in the tree after a PDM action.
        /// </summary>
        public void UpdateDocumentPdmFileStates()
        {
            if (BaseComponent != null)
            {
                PdmManager.UpdatePdmFiles(BaseComponent.GetAllActiveChildConfigurationsUnique().ToList());
            }
        }

        /// <summary>
        /// Forgets the tree before a PDM action replaces its files. The CAD programs override this
        /// to save and close their documents; the paths returned are what ReopenClosedComponents
        /// opens again.
        /// </summary>
        public virtual CloseDocumentItems CloseAllComponentsFiles()
        {
            CancellationTokenSourceCheckComponentRepo?.Cancel();
            var closeDocumentItems = new CloseDocumentItems { ActiveDocumentPath = BaseComponent?.Document.LocalPath, OtherDocumentPaths = new List<string>() };
            BaseComponent?.Close();
            CloseAll();
            ClearDocuments();
            return closeDocumentItems;
        }

        /// <summary>
        /// Only a CAD program can open files; the core has none to reopen.
        /// </summary>
        public virtual Task ReopenClosedComponents(CloseDocumentItems closeDocumentItems)
        {
            return Task.CompletedTask;
        }
    }
}

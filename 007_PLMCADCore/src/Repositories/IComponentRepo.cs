/*
 * Declares the shared store of components, configurations and documents, the checked subsets of
 * each, and the selection helpers. It also covers closing and reopening files and checking that
 * local components match Cynovia. The up-to-date check is exposed as a settable Task with its own
 * CancellationTokenSource, so a caller can hold, await or cancel a running check.
 * CloseAllComponentsFiles returns the CloseDocumentItems that ReopenClosedComponents takes, which
 * pairs the two calls.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;

namespace PLM_CAD.Core.Repositories
{
    public interface IComponentRepo
    {
        bool ClosingAllFiles { get; set; }
        bool ExportingFiles { get; set; }
        ObservableCollection<IConfiguration> Configurations { get; set; }

        IComponent BaseComponent { get; set; }

        ObservableCollection<IComponent> CheckedComponents { get; set; }

        ObservableCollection<IDocument> CheckedDocuments { get; set; }

        ICompanySettings CompanySettings { get; }
        ObservableCollection<IConfiguration> CheckedConfigurations { get; set; }
        void ClearDocuments();

        void DeselectAll();

        void SelectAllConfigurations(bool selected);

        void SelectAllComponents(bool selected);

        void SelectComponentsByName(List<string> names);

        void DeSelectComponentsByName(List<string> names);

        void CloseAll();

        void UpdateComponent(IComponent component);

        void HandleComponentRemoved(IComponent component);

        Task CheckComponentRepoUpToDateWithCynovia();

        void UnlinkUpdateReadOnlyState(IConfiguration config);

        Task TaskCheckComponentRepoIsUpToDate { get; set; }

        CancellationTokenSource CancellationTokenSourceCheckComponentRepo { get; set; }

        /// <summary>
        /// Both check methods return a tuple of a configuration list and a string list; the
        /// configuration list has the same type that ShowOutOfDateComponents and
        /// GetLatestFromCynovia take.
        /// </summary>
        Task<Tuple<List<IConfiguration>, List<string>>> CheckComponentRepoUpToDateCore();

        Task<Tuple<List<IConfiguration>, List<string>>> CheckTheseComponentsUpToDate(List<IConfiguration> configs);

        void ShowOutOfDateComponents(List<IConfiguration> configsOutOfDate);

        Task GetLatestFromCynovia(List<IConfiguration> configs);

        Task ReopenClosedComponents(CloseDocumentItems closeDocumentItems);

        void UpdateDocumentPdmFileStates();

        CloseDocumentItems CloseAllComponentsFiles();

        ObservableCollection<IDocument> Documents { get; set; }

        bool Empty { get; }

        ObservableCollection<IComponent> FlatComponents { get; set; }

        ObservableCollection<IComponent> AllComponents { get; set; }
    }
}

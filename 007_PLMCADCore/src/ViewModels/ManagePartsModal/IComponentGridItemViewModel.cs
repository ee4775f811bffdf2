/*
 * Describes one row of the component grid for a configuration. The row raises property-change
 * notifications and exposes its identity, CPN, category, revision, status and selection state. It
 * can be refreshed from a local configuration or from a generated GraphQL Component through the
 * two Update overloads. GetNextRevision is awaited for a chosen status.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using GraphQL;
using Newtonsoft.Json;
using NLog;
using Prism.Commands;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;
using Prism.Events;
using System.Collections.Generic;
using Component = GraphQLCodeGen.Types.Component;
using PLM_CAD.Core.Repositories;
using Prism.Mvvm;
using System.ComponentModel;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    public interface IComponentGridItemViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Settable alongside IsNextRevisionValid, so the reasons and the validity flag can be set
        /// together.
        /// </summary>
        ObservableCollection<string> RevisionInvalidReasons { get; set; }
        bool IsNextRevisionValid { get; set; }
        IEventAggregator EventAggregator { get; }
        IConfiguration Config { get; }
        IEnumerable<Category> CategoryList { get; }
        bool IsCpnLoading { get; set; }
        string Id { get; set; }
        string Cpn { get; set; }
        string Name { get; }
        Category Category { get; set; }
        string Type { get; }
        string Revision { get; }
        string NextRevision { get; set; }
        string WorkflowState { get; }
        string Status { get; set; }
        string NextStatus { get; set; }
        IEnumerable<string> StatusList { get; }
        bool IsChecked { get; set; }
        bool CanSelect { get; }
        bool HasValidCategory { get; }
        DelegateCommand<string> NavigateToUrlCommand { get; }

        Task GetNextRevision(string nextStatus);
        void Update(IConfiguration document);
        /// <summary>
        /// Component here is the generated GraphQL type through the alias above, not the local
        /// IComponent.
        /// </summary>
        void Update(Component comp);

    }
}

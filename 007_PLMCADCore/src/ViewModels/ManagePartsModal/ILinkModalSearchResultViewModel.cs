/*
 * Describes one selectable search result that wraps a generated Component, with its name, CPN and
 * selection state.
 */
using Component = GraphQLCodeGen.Types.Component;
using System;
using System.ComponentModel;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    public interface ILinkModalSearchResultViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The event passes the row itself, so one listener can tell which result changed.
        /// </summary>
        event Action<ILinkModalSearchResultViewModel> IsSelectedChanged;
        bool IsSelected { get; set; }
        string Name { get; set; }
        string Cpn { get; set; }
        Component Component { get; }
        void SetProgrammaticSelection(bool value);
    }
}

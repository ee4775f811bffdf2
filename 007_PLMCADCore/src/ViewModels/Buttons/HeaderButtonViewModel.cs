using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using Cynovia.MixPanel.Client;
using Newtonsoft.Json;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Windows.Input;
using Unity;
using GraphQL;
using GraphQLCodeGen.GatewayTypes;
using PLM_CAD.Core.Models.PartAction;
using GraphQLCodeGen.Types;
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Events;

namespace PLM_CAD.Core.ViewModels.Buttons
{
    /*Serves as the underlying DataContext for the buttons in the header.
     Contains the underlying logic behind the "Action" of the buttons*/
    public abstract class HeaderButtonViewModel : BindableBase
    {
        #region Template Definitions
        public abstract string Title { get; }
        public abstract string IconLocation { get; }
        public abstract string DisabledIconLocation { get; }
        public abstract string HoverIconLocation { get; }
        public abstract Task DoAction(IEnumerable<IComponentGridItemViewModel> checkedItems);
        #endregion

        #region Injected
        public ICynoviaGraphQlClient GraphQlClient { get { return Container.Resolve<ICynoviaGraphQlClient>(); } }
        public IGatewayClient GatewayClient { get { return Container.Resolve<IGatewayClient>(); } }
        public IMixPanelClient MixPanelClient { get { return Container.Resolve<IMixPanelClient>(); } }
        public IUnityContainer Container { get; }
        public ICompanySettings CompanySettings { get { return Container.Resolve<ICompanySettings>(); } }
        public IApplicationSettings ApplicationSettings { get { return Container.Resolve<IApplicationSettings>(); } }
        public IPartActionManager PartActionManager { get { return Container.Resolve<IPartActionManager>(); } }
        public IModalFactory ModalFactory { get { return Container.Resolve<IModalFactory>(); } }
        #endregion

        public HeaderButtonViewModel(IUnityContainer container, IManagePartsGridViewModel managePartsGrid)
        {
            Container = container;
            ManagePartsGridViewModel = managePartsGrid;

            DisabledReasons = new ObservableCollection<string>();

            //When checked items change, the buttons should become re-evaluated to see if they are enabled
            ManagePartsGridViewModel.ComponentCheckedChanged += ManagePartsGridViewModel_ComponentPropertyChanged;
            ManagePartsGridViewModel.ComponentPropertyChanged += ManagePartsGridViewModel_ComponentPropertyChanged;

            // Virtual call from the base constructor: overrides run before derived-class
            // constructor bodies, so they must not rely on fields those constructors set.
            UpdateIsEnabled();
        }

        /// <summary>
        /// This method processes any number of items in a given list and
        /// forms a short message to be displayed in a the disabled tooltip.
        /// This method creates a comma-separated string list of items up to a cap,
        /// and finishes the string with a '...' if there are more items than the cap.
        /// This prevents long messages from being displayed when too many items are processed in the list.
        /// </summary>
        public string GetToolTipMessage(string message, List<IComponentGridItemViewModel> items)
        {
            // With 7 items and cap 5 the result is "A, B, C, D, E...". With 0 items it returns
            // just the message.
            string names = string.Empty;
            int addItems = items.Count;
            if (items.Count > 5)
            {
                addItems = 5;
            }
            for (int i = 0; i < addItems; i++)
            {
                names += items[i].Name;
                if (i < (addItems - 1))
                {
                    names += ", ";
                }
            }

            if (items.Count > addItems)
            {
                names += "...";
            }
            return message + names;
        }

        private void ManagePartsGridViewModel_ComponentPropertyChanged(object sender, EventArgs e)
        {
            //Once the checked items are changed, re-check if the buttons are available to be used
            UpdateIsEnabled();
        }

        public virtual bool IsVisible { get { return true; } }

        #region Binded Properties
        private bool isEnabled;
        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                // DisabledReasons is raised again so the tooltip rebinds when the enabled state
                // flips, even though the collection itself did not change.
                if (SetProperty(ref isEnabled, value))
                {
                    RaisePropertyChanged(nameof(DisabledReasons));
                }
            }
        }

        private ObservableCollection<string> disableReasons;
        public ObservableCollection<string> DisabledReasons
        {
            get { return disableReasons; }
            set { SetProperty(ref disableReasons, value); }
        }

        public Uri IconUri { get { return new Uri(IconLocation, UriKind.Relative); } }
        public Uri DisabledIconUri { get { return new Uri(DisabledIconLocation, UriKind.Relative); } }
        public Uri HoverIconUri { get { return new Uri(HoverIconLocation, UriKind.Relative); } }

        /// <summary>
        /// Creates a new command on each read. The checked items are copied into a list so DoAction
        /// sees a snapshot, and its Task is not awaited.
        /// </summary>
        public ICommand Command
        {
            get
            {
                return new Commands.RelayCommand(new Action<object>((obj) =>
                {
                    DoAction(new List<IComponentGridItemViewModel>(ManagePartsGridViewModel.CheckedItems));
                }),
                (obj) => true);
            }
        }
        #endregion

        protected IManagePartsGridViewModel ManagePartsGridViewModel { get; }

        /// <summary>
        /// Base default keeps the button disabled. Derived buttons override this to enable it.
        /// </summary>
        public virtual void UpdateIsEnabled()
        {
            IsEnabled = false;
        }

        private void ComponentGridItemViewModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateIsEnabled();

            RaisePropertyChanged(nameof(DisabledReasons));
        }

        /// <summary>
        /// Groups messages under the item's metadata name, so items sharing a name share one list.
        /// </summary>
        protected void AddError(Dictionary<string, List<string>> errors, IComponentGridItemViewModel item, string errorMessage)
        {
            if (errors.ContainsKey(item.Config.Metadata.Name))
                errors[item.Config.Metadata.Name].Add(errorMessage);
            else
                errors[item.Config.Metadata.Name] = new List<string>() { errorMessage };
        }

        protected void LogAction(Dictionary<string, object> properties)
        {
            // Fire-and-forget; the event name is the button Title.
            MixPanelClient.SendGenericMessageAsync(Title, properties);
        }
    }
}

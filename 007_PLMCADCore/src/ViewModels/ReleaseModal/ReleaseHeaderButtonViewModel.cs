/*
 * Base for the release modal's header buttons: each subclass supplies its title, icons, enabled
 * rule and action, and this class wires them to the grid. It subscribes to the grid's
 * ComponentCheckedChanged and recomputes IsEnabled through the virtual UpdateIsEnabled whenever
 * the checked set changes. Its Command hands a snapshot of the grid's checked rows to DoAction.
 */
namespace PLM_CAD.Core.ViewModels.ReleaseModal
{
    using Cynovia.GraphQl.Client;
    using PLM_CAD.Core.Commands;
    using PLM_CAD.Core.Factories;
    using PLM_CAD.Core.Models.Settings;
    using PLM_CAD.Core.ViewModels.ManagePartsModal;
    using Prism.Mvvm;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;

    public abstract class ReleaseHeaderButtonViewModel : BindableBase
    {
        #region Properties

        public abstract string Title { get; }
        public abstract string IconLocation { get; }
        /// <summary>
        /// Rebuilt from IconLocation on each read as a relative URI; a null or absolute location
        /// makes this getter throw.
        /// </summary>
        public Uri IconUri => new Uri(IconLocation, UriKind.Relative);
        public abstract string DisabledIconLocation { get; }
        public abstract string HoverIconLocation { get; }
        public ICynoviaGraphQlClient GraphQlClient { get; }
        public ICompanySettings CompanySettings { get; }
        public IModalFactory ModalFactory { get; }

        bool isEnabled;
        public bool IsEnabled
        {
            get => isEnabled;
            set => SetProperty(ref isEnabled, value);
        }

        ObservableCollection<string> disableReasons;

        public ObservableCollection<string> DisabledReasons
        {
            get => disableReasons;
            set => SetProperty(ref disableReasons, value);
        }

        public abstract Task DoAction(IEnumerable<IComponentGridItemViewModel> checkedItems);

        /// <summary>
        /// Returns a new, always-executable RelayCommand on every read. The checked rows are copied
        /// into a new list so later check changes don't alter what DoAction receives, and the
        /// returned task is not awaited.
        /// </summary>
        public ICommand Command
        {
            get
            {
                return new RelayCommand(
                        obj =>
                        {
                            DoAction(new List<IComponentGridItemViewModel>(ReleaseGridViewModel.CheckedItems));
                        },
                        obj => true);
            }
        }

        protected IReleaseGridViewModel ReleaseGridViewModel { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// UpdateIsEnabled is virtual and runs here in the base constructor, so a subclass override
        /// executes before that subclass's own constructor body has set its fields.
        /// </summary>
        public ReleaseHeaderButtonViewModel(
            IReleaseGridViewModel releaseGridViewModel,
            ICynoviaGraphQlClient graphQlClient,
            IModalFactory modalFactory,
            ICompanySettings companySettings)
        {
            CompanySettings = companySettings;
            ReleaseGridViewModel = releaseGridViewModel;
            GraphQlClient = graphQlClient;
            ModalFactory = modalFactory;

            DisabledReasons = new ObservableCollection<string>();

            ReleaseGridViewModel.ComponentCheckedChanged += ReleaseGridViewModel_ComponentCheckedChanged;

            UpdateIsEnabled();
        }

        private void ReleaseGridViewModel_ComponentCheckedChanged(object sender, EventArgs e)
        {
            UpdateIsEnabled();
        }

        #endregion

        #region Virtual Methods

        /// <summary>
        /// By default the button stays disabled whenever the checked set changes.
        /// </summary>
        public virtual void UpdateIsEnabled()
        {
            IsEnabled = false;
        }

        #endregion

        private void ComponentGridItemViewModels_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateIsEnabled();
        }

        #region Methods

        /// <summary>
        /// Appends at most five names, comma-separated, then "..." if more remain. For example,
        /// seven items A to G give the message followed by "A, B, C, D, E..."; an empty list
        /// returns the message unchanged.
        /// </summary>
        public string GetToolTipMessage(string message, List<IComponentGridItemViewModel> items)
        {
            string names = string.Empty;
            int count = items.Count;
            if (items.Count > 5)
            {
                count = 5;
            }

            for (int i = 0; i < count; i++)
            {
                names += items[i].Name;
                if (i < count - 1)
                {
                    names += ", ";
                }
            }

            if (items.Count > count)
            {
                names += "...";
            }

            return message + names;
        }

        #endregion
    }




}

/*
 * Base class for PDM header buttons: each subclass decides from a set of configurations whether
 * its button is enabled and what its command does, and this class keeps IsEnabled in step with
 * that decision. The state is recomputed when the repository's checked components or checked
 * configurations change, when CheckedComponentsUpdatedEvent is published, when PDMStateChanged
 * arrives with its own configurations, and when the active configuration changes. The
 * collection-driven paths do nothing unless CompanySettings.IsCynoviaOwnedPdm is true, while the
 * active-configuration path uses whichever set matches the selected tab.
 */
using NLog;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using PLM_CAD.Core.Repositories;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Unity;

namespace PLM_CAD.Core.ViewModels.Header.PDMButtons
{
    public abstract class PdmButtonViewModel : BindableBase
    {
        public PdmButtonViewModel(ICompanySettings companySettings,
                                    IComponentRepo componentRepo,
                                    IPdmManager pdmManager,
                                    IUser user,
                                    IEventAggregator eventAggregator,
                                    MainViewTabControlViewModel tabControl,
                                    IModalFactory modalFactory)
        {
            EventAggregator = eventAggregator;
            CompanySettings = companySettings;

            ComponentRepo = componentRepo;
            PdmManager = pdmManager;

            User = user;

            TabControl = tabControl;

            // Both handlers ignore their arguments and recompute from the whole collection, so any
            // kind of change re-evaluates the button.
            ComponentRepo.CheckedComponents.CollectionChanged += CheckedComponents_CollectionChanged;
            ComponentRepo.CheckedConfigurations.CollectionChanged += CheckedConfigurations_CollectionChanged;

            // Non-Cynovia-owned PDM state arrives through this event. The collection handlers below
            // ignore changes in that case.
            EventAggregator.GetEvent<PDMStateChanged>().Subscribe(UpdateIsEnabled);

            ModalFactory = modalFactory;

            Logger = LogManager.GetCurrentClassLogger();

            // Replays both collection handlers with null event arguments, which they never read.
            // The configurations handler runs last, so its result is the one IsEnabled keeps.
            EventAggregator.GetEvent<CheckedComponentsUpdatedEvent>().Subscribe(() =>
            {
                CheckedComponents_CollectionChanged(this, null);
                CheckedConfigurations_CollectionChanged(this, null);
            });

            EventAggregator.GetEvent<ActiveConfigurationChangedEvent>().Subscribe(OnActiveConfigurationChanged);
        }

        #region Injections
        protected ICompanySettings CompanySettings { get; }

        protected IComponentRepo ComponentRepo { get; }

        protected IPdmManager PdmManager { get; }

        public IEventAggregator EventAggregator { get; }

        protected IModalFactory ModalFactory { get; }

        #endregion

        private bool isEnabled;
        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                SetProperty(ref isEnabled, value);
            }
        }

        public IUser User { get; set; }

        public NLog.ILogger Logger { get; }

        public MainViewTabControlViewModel TabControl { get; set; }

        /// <summary>
        /// Handler for PDMStateChanged: it uses the configurations carried by the event as they
        /// are, with no IsCynoviaOwnedPdm check and no regard to the selected tab.
        /// </summary>
        public void UpdateIsEnabled(IEnumerable<IConfiguration> configurations)
        {
            IsEnabled = GetIsEnabled(configurations);
        }

        private DelegateCommand command;
        /// <summary>
        /// The command is created on first access and reused. Its can-execute test is always true,
        /// so the command itself never blocks execution.
        /// </summary>
        public DelegateCommand Command => command ?? (command = new DelegateCommand(ExecuteCommand, () => true));

        protected abstract bool GetIsEnabled(IEnumerable<IConfiguration> configs);

        protected abstract void ExecuteCommand();

        /// <summary>
        /// Returns a new list. On the tree-view tab it holds one entry per checked component,
        /// namely that component's ActiveConfiguration. On any other tab it holds the checked
        /// configurations.
        /// </summary>
        public List<IConfiguration> GetSelectedConfigurations()
        {
            if (!TabControl.IsTreeViewTabSelected)
            {
                return ComponentRepo.CheckedConfigurations.ToList();
            }
            else
            {
                return ComponentRepo.CheckedComponents.Select(c => c.ActiveConfiguration).ToList();
            }
        }

        #region Collection Changed Helpers
        private void CheckedConfigurations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!CompanySettings.IsCynoviaOwnedPdm)//Repo collection changing should only update Cynovia owned buttons
            {
                return;
            }

            IsEnabled = GetIsEnabled(ComponentRepo.CheckedConfigurations);
        }


        /// <summary>
        /// Always maps components to their active configurations, whichever tab is selected, unlike
        /// GetSelectedConfigurations.
        /// </summary>
        private void CheckedComponents_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!CompanySettings.IsCynoviaOwnedPdm)//Repo collection changing should only update Cynovia owned buttons
            {
                return;
            }

            //Buttons should be enabled/disabled based off Checkbox Selected configurations
            IsEnabled = GetIsEnabled(ComponentRepo.CheckedComponents.Select(c => c.ActiveConfiguration));
        }
        #endregion

        /// <summary>
        /// Unlike the collection handlers, this runs regardless of IsCynoviaOwnedPdm and respects the
        /// selected tab.
        /// </summary>
        private void OnActiveConfigurationChanged(IConfiguration config)
        {
            IsEnabled = GetIsEnabled(GetSelectedConfigurations());
        }
    }
}

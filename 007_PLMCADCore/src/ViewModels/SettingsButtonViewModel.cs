/*
 * Backs the settings button by exposing the version string, company name, an account settings link
 * command and a logout command. Version is read once in the constructor, while CompanyName is
 * refreshed whenever the tree view loading event is published. Logging out publishes Signedout,
 * which other view models such as the grid view use to clear their data.
 */
using System;
using System.Diagnostics;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Settings;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Unity;
using NLog;

namespace PLM_CAD.Core.ViewModels
{
    public class SettingsButtonViewModel : BindableBase
    {
        private string companyName = string.Empty;

        public IApplicationSettings ApplicationSettings { get => Container.Resolve<IApplicationSettings>(); }
        protected IEventAggregator EventAggregator => Container.Resolve<IEventAggregator>();

        public ICompanySettings CompanySettings => Container.Resolve<ICompanySettings>();

        public IUnityContainer Container { get; }

        public String CompanyName
        {
            get => companyName;
            set => SetProperty(ref companyName, value);
        }

        public SettingsButtonViewModel(IUnityContainer container)
        {
            Container = container;

            // Read once at construction, so a later change to the settings version is not
            // reflected.
            Version = this.ApplicationSettings.Version.Version.ToString();

            this.NavigateToUrlCommand = new DelegateCommand(() =>
            {
                // The address is read from settings each time the command runs.
                Process.Start(this.ApplicationSettings.AccountSettingsUrl);
            });

            this.EventAggregator.GetEvent<AssemblyTreeViewLoading>().Subscribe(OnTreeViewLoading);
        }

        public void OnTreeViewLoading(bool input)
        {
            // Null-conditional access leaves CompanyName null when there are no company settings
            // or no company.
            this.CompanyName = this.CompanySettings?.Company?.Name;
        }

        public string Version { get; set; }

        public DelegateCommand NavigateToUrlCommand { get; set; }

        public DelegateCommand ExecuteOnLogout => new DelegateCommand(OnLogout);

        void OnLogout()
        {
            // The event carries no payload; each subscriber decides what signing out clears.
            this.EventAggregator.GetEvent<Signedout>().Publish();
        }
    }
}

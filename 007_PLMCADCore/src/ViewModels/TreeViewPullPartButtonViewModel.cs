/*
 * Opens the pull-part popup as a modal, topmost window, with a new PullPartPopupViewModel built
 * from the shared container each time. ShowDialog blocks until the window ends, and an
 * AssemblyViewTabComponentSelectedChanged event is then published with null. The window's Closed
 * event routes to the close handler, which resets PullPartModalVisibility. Any exception while
 * opening is logged with its stack trace and rethrown wrapped, with the original as inner
 * exception.
 */
using Cynovia.GraphQl.Client;
using Newtonsoft.Json;
using NLog;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Helpers;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Views;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using Unity;

namespace PLM_CAD.Core.ViewModels
{
    public class TreeViewPullPartButtonViewModel : BindableBase
    {
        protected ILogger Logger { get; set; }

        private PullPartPopup pullPartPopup;

        private bool isPullPartEnabled = true;

        private bool pullPartModalVisibility;

        private DelegateCommand openPullPartModalCommand;

        public IUnityContainer Container { get; set; }

        public TreeViewPullPartButtonViewModel(IUnityContainer container)
        {
            Logger = LogManager.GetCurrentClassLogger();
            Container = container;
        }

        public IPopupManager PopupManager
        {
            get { return Container.Resolve<IPopupManager>(); }
        }

        public IComponentManager ComponentManager
        {
            get { return Container.Resolve<IComponentManager>(); }
        }

        public ICynoviaGraphQlClient CynoviaGraphQlClient
        {
            get { return Container.Resolve<ICynoviaGraphQlClient>(); }
        }

        public bool IsPullPartEnabled
        {
            get { return isPullPartEnabled; }
            set { SetProperty(ref isPullPartEnabled, value); }
        }

        public bool PullPartModalVisibility
        {
            get { return pullPartModalVisibility; }
            set { SetProperty(ref pullPartModalVisibility, value); }
        }

        public DelegateCommand OpenPullPartModalCommand
        {
            get
            {
                return openPullPartModalCommand ?? (openPullPartModalCommand = new DelegateCommand(ExecuteOpenPullPartModalCommand, () => { return true; }));
            }
        }

        private void ExecuteOpenPullPartModalCommand()
        {
            try
            {
                // A fresh window and view model are built per call, so no popup state carries over
                // between openings.
                pullPartPopup = new PullPartPopup()
                {
                    DataContext = new PullPartPopupViewModel(Container),
                    ShowActivated = true,
                    Topmost = true,
                };

                pullPartPopup.Closed -= PullPartPopup_Closed;
                pullPartPopup.Closed += PullPartPopup_Closed;

                ((PullPartPopupViewModel)pullPartPopup.DataContext).OnRequestClose += (s, e) =>
                {
                    // The view model's close request hides the window rather than closing it.
                    pullPartPopup.Hide();
                };

                // Blocks here until the dialog ends; the publish below runs only afterwards.
                pullPartPopup.ShowDialog();

                // Publishes null as the selected component once the popup is done.
                EventAggregator.GetEvent<AssemblyViewTabComponentSelectedChanged>().Publish(null);
            }
            catch (Exception e)
            {
                // pullPartPopup may still refer to the window from an earlier call if building the
                // new one threw, so it is hidden only when it exists and is active.
                PullPartModalVisibility = false;
                if (pullPartPopup != null && pullPartPopup.IsActive)
                {
                    pullPartPopup.Hide();
                }
                Logger.Error("Exception when Opening Pull Part Modal: " + e.Message + " \n StackTrace: " + e.StackTrace);
                // Rethrows with the same message and the original exception as inner, so callers
                // still see the failure.
                throw new Exception(e.Message, e);
            }
        }

        public ICompanySettings CompanySettings
        {
            get { return Container.Resolve<ICompanySettings>(); }
        }

        public IEventAggregator EventAggregator
        {
            get { return Container.Resolve<IEventAggregator>(); }
        }

        private void PullPartPopup_Closed(object sender, EventArgs e)
        {
            ExecuteClosePullPartModalCommand();
        }

        /// <summary>
        /// Reached from the Closed handler; Close is called only while the window still reports
        /// itself active.
        /// </summary>
        private void ExecuteClosePullPartModalCommand()
        {
            PullPartModalVisibility = false;
            if (pullPartPopup.IsActive)
            {
                pullPartPopup.Close();
            }
        }
    }
}

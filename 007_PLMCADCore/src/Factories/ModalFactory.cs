/*
 * Creates and shows the application's WPF dialogs, building each window with its view model from
 * the Unity container and, for most of them, first reporting the opening to the analytics client.
 * Services are resolved from the container on each property access rather than cached in fields.
 * The constructor subscribes to two event-aggregator events, so out-of-date documents open a
 * mandatory or a skippable get-latest dialog without a direct call. The manage-parts, release and
 * skippable get-latest dialogs reuse a window the container returns when it is already active:
 * they merge only the new components into its view model and make it visible instead of opening a
 * second window. Most dialogs are modal and block the caller until closed; the two progress
 * windows are shown modelessly.
 */
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using Cynovia.MixPanel.Client;
using NLog;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.PullPartManager;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using PLM_CAD.Core.ViewModels.ReleaseModal;
using PLM_CAD.Core.ViewModels.VariantsModal;
using PLM_CAD.Core.Views.EventModals;
using PLM_CAD.Core.Views.ManagePartsModal;
using PLM_CAD.Core.Views.ReleaseModal;
using PLM_CAD.Core.Views.VariantsModal;
using Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Threading.Tasks;
using System.ComponentModel;

namespace PLM_CAD.Core.Factories
{
    public class ModalFactory : IModalFactory
    {
        /// <summary>
        /// This is the source for every service and view model below. The properties that follow
        /// call Resolve on each access, so whether two accesses share one instance depends on how
        /// the container registers that type.
        /// </summary>
        private readonly IUnityContainer container;
        protected ILogger Logger { get; set; }
        private ICynoviaGraphQlClient GraphQLClient => container.Resolve<ICynoviaGraphQlClient>();
        private IGatewayClient GatewayClient => container.Resolve<IGatewayClient>();
        private ICompanySettings CompanySettings => container.Resolve<ICompanySettings>();
        private IMixPanelClient MixPanelClient => container.Resolve<IMixPanelClient>();
        private IApplicationSettings ApplicationSettings => container.Resolve<IApplicationSettings>();
        private IComponentManager ComponentManager => container.Resolve<IComponentManager>();
        private IUser User => container.Resolve<IUser>();
        private IEventAggregator EventAggregator => container.Resolve<IEventAggregator>();

        public ModalFactory(IUnityContainer container)
        {
            Logger = LogManager.GetCurrentClassLogger();
            // The container must be stored before the next line, because EventAggregator resolves
            // through it and would fail against an unset container.
            this.container = container;
            // Publishing DocumentsOutOfDate with a list of grid items opens the mandatory
            // get-latest dialog; CheckComponentRepo below opens the skippable one, which ignores a
            // null payload.
            EventAggregator.GetEvent<DocumentsOutOfDate>().Subscribe(ShowFilesOutOfDateMandatoryModal);
            // Skippable Modal for GET
            EventAggregator.GetEvent<CheckComponentRepo>().Subscribe(ShowFilesOutOfDateSkippableModal);
        }

        public void ShowComponentManagementModal(IEnumerable<IConfiguration> components)
        {
            ManagePartsModalView modal;
            // The analytics call is wrapped so that a failure to report the opening is only logged
            // and does not stop the dialog from appearing.
            try
            {
                MixPanelClient.SendOpenModalMessage("Manage Parts");
            }
            catch (Exception ex)
            {
                Logger.Error("Exception Submitting Mix Panel Event: " + ex.Message + " StackTrace: " + ex.StackTrace);
            }

            // A resolved view with no DataContext, or one that is not active, counts as no dialog
            // being open; otherwise it is taken as the dialog already on screen and is updated in
            // place.
            modal = container.Resolve<ManagePartsModalView>();
            if (modal.DataContext == null || modal.IsActive == false)
            {
                var viewModel = container.Resolve<ManagePartsModalViewModel>();
                viewModel.Initialize(components);

                // A fresh view is built here instead of using the resolved one, and the view model
                // initialized above becomes its DataContext.
                modal = new ManagePartsModalView();
                modal.DataContext = viewModel;
                int? CadWindowHandle = ComponentManager?.CADWindowHandle;

                Logger.Info("Showing Component Management Modal");
                // Making the CAD application's window the owner keeps the dialog above it; when
                // the component manager or its handle is null, the dialog has no owner.
                if (CadWindowHandle != null)
                {
                    WindowInteropHelper interopHelper = new WindowInteropHelper(modal);

                    interopHelper.Owner = (IntPtr)CadWindowHandle.Value;
                }

                // Blocks until the user closes the dialog.
                modal.ShowDialog();
            }
            else
            {
                var vm = modal.DataContext as ManagePartsModalViewModel;
                List<IComponentGridItemViewModel> newComponents = null;

                // Components are matched against the grid by the document's LocalPath, and only
                // unmatched ones are added. For example, a grid holding A and B, given A, C and D,
                // yields A, B, C and then A, B, C, D. A call whose components are all present
                // leaves newComponents null and the view model untouched.
                foreach (var component in components)
                {
                    var componentGridItem = vm.ManagePartsGridViewModel.AllComponentGridItemViewModels.FirstOrDefault(c =>
                    {
                        return c.Config.Document.LocalPath == component.Document.LocalPath;
                    });

                    // If null, the document wasn't found in the grid, and should be added.
                    if (componentGridItem == null)
                    {
                        // The list is created lazily, seeded with every existing grid item plus
                        // the first new one, so the view model is reinitialized with the full set
                        // and not just the additions.
                        if (newComponents == null)
                        {
                            newComponents = new List<IComponentGridItemViewModel>(vm.ManagePartsGridViewModel.AllComponentGridItemViewModels)
                            {
                                new ComponentGridItemViewModel(component, CompanySettings, ApplicationSettings, EventAggregator, GatewayClient)
                            };
                        }
                        else
                        {
                            newComponents.Add(new ComponentGridItemViewModel(component, CompanySettings, ApplicationSettings, EventAggregator, GatewayClient));
                        }
                    }
                }

                if (newComponents != null)
                {
                    // Initialize takes configurations, so each grid item is reduced to its Config
                    // before being passed back.
                    vm.Initialize(newComponents.Select(c => c.Config));
                }

                // A hidden existing window is shown again rather than reopened; this branch never
                // enters a modal loop.
                if (modal.Visibility != Visibility.Visible)
                {
                    modal.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Builds the CPN window with a view model that takes the selected grid items and six
        /// services resolved straight from the container. The view model gets the window reference
        /// before the window gets its DataContext.
        /// </summary>
        public void ShowSpaceXCPNModal(IEnumerable<IComponentGridItemViewModel> components)
        {
            MixPanelClient.SendOpenModalMessage("CybeLia CPN");

            var window = new CybeliaCPN();
            var vm = new CybeliaCPNViewModel(
                components,
                container.Resolve<ICompanySettings>(),
                container.Resolve<IPullPartManager>(),
                container.Resolve<ICynoviaGraphQlClient>(),
                container.Resolve<IGatewayClient>(),
                container.Resolve<IMixPanelClient>(),
                container.Resolve<IUser>());
            vm.Window = window;
            window.DataContext = vm;

            Logger.Info("Showing CybeLia CPN Modal");
            window.ShowDialog();
        }

        /// <summary>
        /// Same flow and same window class as the CPN dialog above, but driven by the variants view
        /// model, so behaviour differs only through the view model.
        /// </summary>
        public void ShowVariantsSpaceXCPNModal(IEnumerable<IComponentGridItemViewModel> components)
        {
            MixPanelClient.SendOpenModalMessage("CybeLia Variants CPN");

            var window = new CybeliaCPN();
            var vm = new VariantsCybeliaCPNViewModel(
                components,
                container.Resolve<ICompanySettings>(),
                container.Resolve<IPullPartManager>(),
                container.Resolve<ICynoviaGraphQlClient>(),
                container.Resolve<IGatewayClient>(),
                container.Resolve<IMixPanelClient>(),
                container.Resolve<IUser>());
            vm.Window = window;
            window.DataContext = vm;

            Logger.Info("Showing CybeLia CPN Modal");
            window.ShowDialog();
        }

        /// <summary>
        /// The analytics call and the status fetch are awaited in order before any window exists.
        /// The dialog appears only if the view model reports successful initialization; otherwise
        /// an error is logged and the method returns without showing anything.
        /// </summary>
        public async Task ShowUpdateStatusModal(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            await MixPanelClient.SendOpenModalMessage("Update Status");
            var viewModel = new UpdateStatusModalViewModel(container, checkedItems);
            await viewModel.GetLatestStatuses();
            if (viewModel.IsInitializedSuccessfully)
            {
                var view = new UpdateStatus();
                view.DataContext = viewModel;
                Logger.Info("Showing Update Status Modal");
                view.ShowDialog();
            }
            else
            {
                Logger.Error("Unable to display Update Status Modal. Error initializing checked items.");
            }
        }

        /// <summary>
        /// Identical to the update-status flow but uses the release view model, which is shown in
        /// the same UpdateStatus window.
        /// </summary>
        public async Task ShowReleaseUpdateStatusModal(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            await MixPanelClient.SendOpenModalMessage("Update Status Release Modal");
            var viewModel = new ReleaseUpdateStatusModalViewModel(container, checkedItems);
            await viewModel.GetLatestStatuses();
            if (viewModel.IsInitializedSuccessfully)
            {
                var view = new UpdateStatus();
                view.DataContext = viewModel;
                Logger.Info("Showing Update Status Modal");
                view.ShowDialog();
            }
            else
            {
                Logger.Error("Unable to display Update Status Modal. Error initializing checked items.");
            }
        }

        /// <summary>
        /// Count enumerates the sequence once here, before Initialize receives the same sequence.
        /// </summary>
        public void ShowReleaseGetLatestModal(IEnumerable<IComponentGridItemViewModel> components)
        {
            MixPanelClient.SendOpenModalMessage("Get Latest - Release Modal");
            var window = new GetLatest();
            var vm = new GetLatestViewModel(
                container,
                GraphQLClient,
                GatewayClient,
                CompanySettings,
                User,
                components.Count());
            vm.Initialize(components);
            vm.Window = window;
            window.DataContext = vm;
            Logger.Info("Showing Get Latest Release Modal");
            window.ShowDialog();
        }

        /// <summary>
        /// Handler for DocumentsOutOfDate, with no analytics call and no reuse check, so each event
        /// opens a new modal window. With Prism's default subscription it runs on the publishing
        /// thread and blocks it until the dialog closes.
        /// </summary>
        public void ShowFilesOutOfDateMandatoryModal(IEnumerable<IComponentGridItemViewModel> components)
        {
            var vm = new GetLatestViewModel(
                container,
                GraphQLClient,
                GatewayClient,
                CompanySettings,
                User,
                components.Count());
            vm.Initialize(components);
            var view = new OnPushUpdateFiles();
            vm.Window = view;
            view.DataContext = vm;
            Logger.Info("One or more files out of date. Display Modal");
            view.ShowDialog();
        }
        /// <summary>
        /// Handler for CheckComponentRepo, written so it can run off the UI thread. Every access to
        /// the window is marshalled with Dispatcher.Invoke at Send priority, which runs
        /// synchronously and ahead of other queued work, while view-model work stays on the calling
        /// thread.
        /// </summary>
        public void ShowFilesOutOfDateSkippableModal(IEnumerable<IComponentGridItemViewModel> components)
        {
            // A null payload returns at once, without logging.
            if (components == null)
            {
                return;
            }

            OnLoginUpdateFiles view = null;
            // The lambdas capture view, so each assignment made inside Invoke is visible to the
            // code after it once Invoke returns.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                view = container.Resolve<OnLoginUpdateFiles>();
            }), DispatcherPriority.Send);
            try
            {
                // Same reuse test as the other reusable dialogs, evaluated on the UI thread; the
                // second check runs only when the first is false.
                if (System.Windows.Application.Current.Dispatcher.Invoke(() => view.DataContext == null, DispatcherPriority.Send)
                || System.Windows.Application.Current.Dispatcher.Invoke(() => view.IsActive == false, DispatcherPriority.Send))
                {
                    // The number of incoming components is passed as the out-of-date count for a
                    // new dialog.
                    var vm = new GetLatestViewModel(
                      container,
                      GraphQLClient,
                      GatewayClient,
                      CompanySettings,
                      User,
                      components.Count());
                    vm.Initialize(components);
                    // The new window is created on the UI thread because a WPF window belongs to
                    // the thread that creates it and may only be touched from that thread.
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {

                        view = new OnLoginUpdateFiles();
                    }), DispatcherPriority.Send);
                    vm.Window = view;
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {

                        view.DataContext = vm;
                    }), DispatcherPriority.Send);
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {

                        // ShowDialog runs inside Invoke, so the calling thread waits until the
                        // user dismisses or skips the dialog.
                        view.ShowDialog();
                    }), DispatcherPriority.Send);
                }
                else
                {
                    // Only the view model lookup happens on the UI thread; its members are then
                    // read and updated from the calling thread.
                    var vm = System.Windows.Application.Current.Dispatcher.Invoke(() => view.DataContext as GetLatestViewModel, DispatcherPriority.Send);

                    List<IComponentGridItemViewModel> newComponents = null;

                    // Unlike the manage-parts merge, items are compared with Contains on the
                    // checked items themselves, not by document path. For example, checked items X
                    // and Y with incoming Y and Z give X, Y, Z.
                    foreach (var component in components)
                    {
                        if (!vm.CheckedItems.Contains(component))
                        {
                            if (newComponents == null)
                            {
                                newComponents = new List<IComponentGridItemViewModel>(vm.CheckedItems)
                                {
                                   component
                                };
                            }
                            else
                            {
                                newComponents.Add(component);
                            }
                        }
                    }

                    if (newComponents != null)
                    {
                        vm.Initialize(newComponents);
                    }

                    // The count is recomputed after any merge, so with the example above it
                    // becomes three; it is set even when nothing new was added.
                    vm.OutOfDateComponentCount = vm.CheckedItems.Count();

                    if (System.Windows.Application.Current.Dispatcher.Invoke(() => view.Visibility != Visibility.Visible, DispatcherPriority.Send))
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                        {

                            view.Visibility = Visibility.Visible;
                        }), DispatcherPriority.Send);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while building, showing or merging is logged and swallowed, and the
                // info message below is still written.
                Logger.Error("Exception Showing the files out of date modal. Message: " + ex.Message + " StackTrace: " + ex.StackTrace);
            }
            Logger.Info("One or more files out of date. Display Modal for Login");
        }

        /// <summary>
        /// Unlike the release get-latest dialog, this view model receives zero rather than the
        /// component count.
        /// </summary>
        public void ShowGetLatestModal(IEnumerable<IComponentGridItemViewModel> components)
        {
            MixPanelClient.SendOpenModalMessage("Get Latest");
            var window = new GetLatest();
            var vm = new GetLatestViewModel(
                container,
                GraphQLClient,
                GatewayClient,
                CompanySettings,
                User,
                0);
            vm.Initialize(components);
            vm.Window = window;
            window.DataContext = vm;
            window.ShowDialog();
        }

        /// <summary>
        /// Returns true only when the dialog closes with a true result; a false or unset result
        /// both give false.
        /// </summary>
        public bool ShowPdmSyncModal(string message)
        {
            var view = new PdmSyncModal(message);

            Logger.Info("One or more files out of date. Display Modal for Login");
            return view.ShowDialog() == true;
        }

        /// <summary>
        /// Shown modelessly, so the method returns at once and hands the window back. The factory
        /// keeps no reference, so only the caller can update or close it.
        /// </summary>
        public ProgressModal ShowProgressModal(string message)
        {
            var view = new ProgressModal(message);
                
            int? CadWindowHandle = ComponentManager?.CADWindowHandle;

            if (CadWindowHandle != null)
            {
                WindowInteropHelper interopHelper = new WindowInteropHelper(view);

                interopHelper.Owner = (IntPtr)CadWindowHandle.Value;
            }

            // Topmost is set before Show to bring the window to the front. It is cleared at
            // Background priority, after queued rendering and input work, so the window does not
            // stay above other applications.
            view.Topmost = true;

            view.Show();

            view.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                view.Topmost = false;
            }));

            return view;
        }

        public void ShowProgressCompleteModal(string message)
        {
            // Also modeless, and with no owner. At Render priority, once the window has been
            // shown, it is activated and focused; the nested Background callback then clears
            // Topmost, so the window comes to the front once and afterwards behaves normally.
            var view = new ProgressCompleteModal(message);
            view.Show();
            view.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
            {
                view.Topmost = true;
                view.Activate();
                view.Focus();
                view.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    view.Topmost = false;
                }));
            }));
        }

        /// <summary>
        /// Takes a single configuration rather than a list; its view model is resolved from the
        /// container and given the window reference.
        /// </summary>
        public void ShowLinkModal(IConfiguration checkedItem)
        {
            MixPanelClient.SendOpenModalMessage("Link");
            var vm = container.Resolve<LinkViewModel>();
            vm.Initialize(checkedItem);
            var window = new Link();
            vm.Window = window;
            window.DataContext = vm;
            Logger.Info("Showing Link Modal");
            window.ShowDialog();
        }

        public void ShowUnlinkModal(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            MixPanelClient.SendOpenModalMessage("Unlink");
            // The view model is built directly with the container and, unlike the link dialog, is
            // not given the window reference.
            var vm = new UnlinkViewModel(container);
            vm.Initialize(checkedItems);
            var window = new Unlink();
            window.DataContext = vm;
            Logger.Info("Showing Unlink Modal");
            window.ShowDialog();
        }

        public void ShowSetCategoryModal(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            MixPanelClient.SendOpenModalMessage("Set Category");
            // Built the same way as the unlink dialog: a view model constructed with the
            // container, then initialized with the checked items.
            var vm = new SetCategoryModalViewModel(container);
            vm.Initialize(checkedItems);
            var window = new SetCategory();
            window.DataContext = vm;
            Logger.Info("Showing Set Category Modal");
            window.ShowDialog();
        }

        /// <summary>
        /// Same reuse and merge flow as ShowComponentManagementModal, but it matches against the
        /// view model's Components and passes true as the second Initialize argument on both paths.
        /// </summary>
        public void ShowReleaseModal(IEnumerable<IConfiguration> components)
        {
            ReleaseModalView view;
            try
            {
                MixPanelClient.SendOpenModalMessage("Release");
            }
            catch (Exception ex)
            {
                Logger.Error("Exception Submitting Mix Panel Event: " + ex.Message + " StackTrace: " + ex.StackTrace);
            }

            view = container.Resolve<ReleaseModalView>();
            if (view.DataContext == null || view.IsActive == false)
            {
                var viewModel = container.Resolve<ReleaseModalViewModel>();
                viewModel.Initialize(components, true);

                view = new ReleaseModalView();
                view.DataContext = viewModel;
                int? CadWindowHandle = ComponentManager?.CADWindowHandle;

                Logger.Info("Showing Release Modal");
                if (CadWindowHandle != null)
                {
                    WindowInteropHelper interopHelper = new WindowInteropHelper(view);

                    interopHelper.Owner = (IntPtr)CadWindowHandle.Value;
                }

                view.ShowDialog();
            }
            else
            {
                var vm = view.DataContext as ReleaseModalViewModel;
                List<IComponentGridItemViewModel> newComponents = null;

                foreach (var component in components)
                {
                    var componentGridItem = vm.Components.FirstOrDefault(c =>
                    {
                        return c.Config.Document.LocalPath == component.Document.LocalPath;
                    });

                    // If null, the document wasn't found in the grid, and should be added.
                    if (componentGridItem == null)
                    {
                        if (newComponents == null)
                        {
                            newComponents = new List<IComponentGridItemViewModel>(vm.Components)
                            {
                                new ComponentGridItemViewModel(component, CompanySettings, ApplicationSettings, EventAggregator, GatewayClient)
                            };
                        }
                        else
                        {
                            newComponents.Add(new ComponentGridItemViewModel(component, CompanySettings, ApplicationSettings, EventAggregator, GatewayClient));
                        }
                    }
                }

                if (newComponents != null)
                {
                    vm.Initialize(newComponents.Select(c => c.Config), true);
                }

                if (view.Visibility != Visibility.Visible)
                {
                    view.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Works on documents rather than grid items; the view model is resolved from the container
        /// and initialized before the window exists.
        /// </summary>
        public void ShowVariantsModal(IEnumerable<IDocument> documents)
        {
            MixPanelClient.SendOpenModalMessage("Variants");
            var vm = container.Resolve<VariantsModalViewModel>();
            vm.Initialize(documents);
            var window = new VariantsModalView();
            window.DataContext = vm;
            Logger.Info("Showing Variants Modal");
            window.ShowDialog();
        }

        /// <summary>
        /// Opened with no DataContext assigned here, as are the workflow and procurement dialogs
        /// below.
        /// </summary>
        public void ShowUpdateRevisionModal(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            MixPanelClient.SendOpenModalMessage("Update Revision");
            var window = new UpdateRevision();
            Logger.Info("Showing Update Revision Modal");
            window.ShowDialog();
        }

        public void ShowSetWorkflowModal(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            MixPanelClient.SendOpenModalMessage("Set Workflow");
            var view = new SetWorkflow();
            Logger.Info("Showing Set Workflow Modal");
            view.ShowDialog();
        }

        public void ShowSetProcurementModal(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            MixPanelClient.SendOpenModalMessage("Set Procurement");
            var view = new SetProcurement();
            Logger.Info("Showing Set Procurement Modal");
            view.ShowDialog();
        }
    }
}

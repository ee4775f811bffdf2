using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using NLog;
using NXOpen;
using NXOpen.UF;
using NXOpen.Utilities;
using PLM_CAD.Core.Models.Modules;
using PLM_CAD.Core.Views;
using PLM_CAD_NX.Application.Modules;
using Prism.Events;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;
using Unity;
using Logger = PLM_CAD.Core.Models.Logger;

namespace PLM_CAD_NX.Application
{
    using Application = System.Windows.Application;

    /// <summary>
    /// Starts the core's UI inside NX: the NX session objects go into the container, the NX core
    /// module and the UI module are loaded, and the shell is shown in the NX window whose handle it
    /// is given.
    /// </summary>
    public class BootStrapper : UnityBootstrapper
    {
        private const int WS_CHILD = 0x40000000;
        private const int WS_VISIBLE = 0x10000000;

        public static IEventAggregator eventAggregator;
        public static IRegionManager regionManager;

        private readonly ILogger logger;
        private readonly IntPtr nxWindowHandle;
        private readonly Session session;
        private readonly UI ui;
        private readonly UFSession ufSession;
        private readonly NXObjectManager objectManager;
        private HwndSource shellHost;

        public BootStrapper(IntPtr nxWindowHandle, Session session, UI ui, UFSession ufSession, NXObjectManager objectManager)
        {
            // NX has no WPF Application of its own; OnExplicitShutdown keeps it when a window closes.
            if (Application.Current == null)
            {
                new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            }

            // Colors before Style, whose styles use the color keys.
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/PLM-CAD.Core;component/WPF/Theme/Colors.xaml") });
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/PLM-CAD.Core;component/WPF/Theme/Style.xaml") });

            Logger.ConfigureLogger();
            logger = LogManager.GetCurrentClassLogger();
            Application.Current.DispatcherUnhandledException -= Current_DispatcherUnhandledException;
            Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;

            this.nxWindowHandle = nxWindowHandle;
            this.session = session;
            this.ui = ui;
            this.ufSession = ufSession;
            this.objectManager = objectManager;
        }

        /// <summary>
        /// A UI fault is logged, its inner exception when it has one, and NX keeps running.
        /// </summary>
        void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            e.Handled = true;
            logger.Fatal(e.Exception?.InnerException ?? e.Exception);
        }

        protected override void ConfigureContainer()
        {
            base.ConfigureContainer();
            Container.RegisterInstance(session);
            Container.RegisterInstance(ui);
            Container.RegisterInstance(ufSession);
            Container.RegisterInstance(objectManager);
        }

        protected override IModuleCatalog CreateModuleCatalog()
        {
            var catalog = new ModuleCatalog();
            catalog.AddModule<NxCoreModule>();
            catalog.AddModule<UIModule>();
            return catalog;
        }

        protected override DependencyObject CreateShell()
        {
            return Container.Resolve<Shell>();
        }

        /// <summary>
        /// The shell fills the NX window as a child window of it.
        /// </summary>
        protected override void InitializeShell()
        {
            ImportedMethods.GetClientRect(nxWindowHandle, out var rect);
            var parameters = new HwndSourceParameters("Cynovia", rect.Right - rect.Left, rect.Bottom - rect.Top)
            {
                ParentWindow = nxWindowHandle,
                WindowStyle = WS_CHILD | WS_VISIBLE
            };
            shellHost = new HwndSource(parameters) { RootVisual = (Visual)Shell };
        }
    }
}

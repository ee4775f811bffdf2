/*
 * Prism bootstrapper that runs the WPF shell inside the ElementHost of the SOLIDWORKS task pane.
 * The constructor prepares a WPF Application, theme dictionaries, logging and an
 * unhandled-exception handler, and stores the SOLIDWORKS object and the host. Run, inherited from
 * UnityBootstrapper, then builds the module catalog and configures the container, registering the
 * SOLIDWORKS object there. It then resolves the Shell and hands it to the host, so the constructor
 * must set both fields first.
 */
using System;
using System.Windows;
using System.Globalization;
using System.Threading;
using Prism.Modularity;
using PLM_CAD.Core.Views;
using Prism.Unity;
using Unity;
using System.Windows.Forms.Integration;
using System.Windows.Threading;
using NLog;
using Logger = PLM_CAD.Core.Models.Logger;
using PLM_CAD.Core.Models.Modules;
using PLM_CAD_SWX.Application.Modules;
using SolidWorks.Interop.sldworks;

namespace PLM_CAD_SWX.Application
{
    using Application = System.Windows.Application;

    [Obsolete]
    public class Bootstrapper : UnityBootstrapper
    {
        private readonly ILogger logger;
        private readonly SldWorks SOLIDWORKS;
        private readonly ElementHost shellHost;

        protected override DependencyObject CreateShell()
        {
            // The container builds the Shell and fills its constructor dependencies from the
            // registered types.
            return this.Container.Resolve<Shell>();
        }

        /// <summary>
        /// Registers the running SOLIDWORKS application, which the SOLIDWORKS services take in
        /// their constructors.
        /// </summary>
        protected override void ConfigureContainer()
        {
            base.ConfigureContainer();
            // After the base registrations, resolving SldWorks returns this same running instance.
            this.Container.RegisterInstance(SOLIDWORKS);
        }

        /// <summary>
        /// Shows the shell inside the task pane.
        /// </summary>
        protected override void InitializeShell()
        {
            // Shell is the object CreateShell returned; it must be a UIElement for the host to
            // display it.
            this.shellHost.Child = (UIElement)this.Shell;
        }

        public Bootstrapper(ElementHost shellHost, SldWorks solidWorks, CultureInfo cultureInfo = null)
        {
            // Ensures you have an Application instance before you try to use it
            if (Application.Current == null)
            {
                // Creating the first Application makes it Application.Current; OnExplicitShutdown
                // means closing windows does not shut it down.
                var app = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            }
            else
            {
                var x = Application.Current;
            }
            SOLIDWORKS = solidWorks;

            if (cultureInfo != null)
            {
                // Only the constructing thread's culture changes; other threads keep theirs.
                Thread.CurrentThread.CurrentCulture = cultureInfo;
                Thread.CurrentThread.CurrentUICulture = cultureInfo;
            }

            // Merge the Wpf custom resources.
            var Style = new ResourceDictionary();
            // Pack URIs load the XAML theme files embedded in the PLM-CAD.Core assembly.
            Style.Source = new Uri("pack://application:,,,/PLM-CAD.Core;component/WPF/Theme/Style.xaml");
            var Colors = new ResourceDictionary();
            Colors.Source = new Uri("pack://application:,,,/PLM-CAD.Core;component/WPF/Theme/Colors.xaml");

            // Colors is merged before Style; where both define the same key, the later dictionary,
            // Style, takes precedence.
            Application.Current.Resources.MergedDictionaries.Add(Colors);
            Application.Current.Resources.MergedDictionaries.Add(Style);

            Logger.ConfigureLogger();
            logger = LogManager.GetCurrentClassLogger();

            Application.Current.DispatcherUnhandledException -= Current_DispatcherUnhandledException;
            Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;

            this.shellHost = shellHost;
        }

        void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception as handled keeps the dispatcher running instead of ending the
            // process. When an inner exception exists, only it is logged.
            e.Handled = true;
            if (e.Exception?.InnerException != null)
            {
                logger.Fatal(e.Exception.InnerException);
                return;
            }
            if (e.Exception != null)
            {
                logger.Fatal(e.Exception);
            }
        }

        public Bootstrapper()
        {
        }

        protected override IModuleCatalog CreateModuleCatalog()
        {
            var catalog = new ModuleCatalog();
            // Modules are added with SolidworksCoreModule first, then UIModule.
            catalog.AddModule<SolidworksCoreModule>();
            catalog.AddModule<UIModule>();
            return catalog;
        }
    }
}

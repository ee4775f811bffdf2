// Stand-in for Prism's regions and navigation (Prism.Wpf: Prism.Regions), which are not served here.
// It is not the real library: only the members this repo calls, written from those callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using Unity;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Regions")]

namespace Prism.Regions
{
    public interface IRegionManager
    {
        IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);
        void RequestNavigate(string regionName, string source);
        void RequestNavigate(string regionName, Uri source);
    }

    /// <summary>
    /// A view, or its DataContext, that navigation asks whether it is the target and tells when it
    /// is navigated to and from.
    /// </summary>
    public interface INavigationAware
    {
        void OnNavigatedTo(NavigationContext navigationContext);
        bool IsNavigationTarget(NavigationContext navigationContext);
        void OnNavigatedFrom(NavigationContext navigationContext);
    }

    public class NavigationContext
    {
    }

    /// <summary>
    /// Navigation parameters; as text they are the query appended to a view name ("" when empty).
    /// </summary>
    public class NavigationParameters : Dictionary<string, object>
    {
        public override string ToString()
        {
            return Count == 0 ? "" : "?" + string.Join("&", this.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(Convert.ToString(p.Value))));
        }
    }

    /// <summary>
    /// A control becomes a region when XAML sets <c>RegionManager.RegionName</c> on it: a
    /// ContentControl shows its region's active view, an ItemsControl holds all of its views (a
    /// Selector selects the active one). Regions and the views registered for them are kept per
    /// AppDomain, since XAML creates the controls without knowing any region manager.
    /// </summary>
    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        private static readonly Dictionary<string, Region> regions = new Dictionary<string, Region>();
        private static readonly Dictionary<string, List<Func<object>>> registrations = new Dictionary<string, List<Func<object>>>();
        private readonly IUnityContainer container;

        public RegionManager(IUnityContainer container)
        {
            this.container = container;
        }

        public static string GetRegionName(DependencyObject regionTarget) => (string)regionTarget.GetValue(RegionNameProperty);

        public static void SetRegionName(DependencyObject regionTarget, string regionName) => regionTarget.SetValue(RegionNameProperty, regionName);

        /// <summary>
        /// A new control with the name replaces the region and gets a fresh view from each
        /// registration.
        /// </summary>
        private static void OnRegionNameChanged(DependencyObject host, DependencyPropertyChangedEventArgs e)
        {
            var name = (string)e.NewValue;
            var region = regions[name] = new Region(host);
            if (registrations.TryGetValue(name, out var views))
                foreach (var getView in views.ToList())
                    region.Add(getView());
        }

        /// <summary>
        /// The view is built now for a region that exists, and again for each control that later
        /// takes the region's name.
        /// </summary>
        public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            if (!registrations.TryGetValue(regionName, out var views))
                registrations[regionName] = views = new List<Func<object>>();
            views.Add(getContentDelegate);
            if (regions.TryGetValue(regionName, out var region))
                region.Add(getContentDelegate());
            return this;
        }

        public void RequestNavigate(string regionName, string source) => RequestNavigate(regionName, new Uri(source, UriKind.RelativeOrAbsolute));

        /// <summary>
        /// Activates the region's view whose type is named by the source (before any '?') and that
        /// accepts being the target; failing that, the view registered in the container under
        /// that name. Nothing happens when there is neither region nor view.
        /// </summary>
        public void RequestNavigate(string regionName, Uri source)
        {
            if (!regions.TryGetValue(regionName, out var region))
                return;
            var context = new NavigationContext();
            var viewName = source.OriginalString.Split('?')[0];
            var view = region.Views.FirstOrDefault(v => v.GetType().Name == viewName && (NavigationAware(v)?.IsNavigationTarget(context) ?? true));
            if (view == null && container.IsRegistered(typeof(object), viewName))
                region.Add(view = container.Resolve<object>(viewName));
            if (view == null)
                return;
            if (region.ActiveView != null)
                NavigationAware(region.ActiveView)?.OnNavigatedFrom(context);
            region.Activate(view);
            NavigationAware(view)?.OnNavigatedTo(context);
        }

        private static INavigationAware NavigationAware(object view) => view as INavigationAware ?? (view as FrameworkElement)?.DataContext as INavigationAware;

        private class Region
        {
            private readonly DependencyObject host;

            public Region(DependencyObject host) { this.host = host; }

            public List<object> Views { get; } = new List<object>();
            public object ActiveView { get; private set; }

            /// <summary>
            /// The first view added becomes the active one.
            /// </summary>
            public void Add(object view)
            {
                Views.Add(view);
                if (host is ItemsControl items)
                    items.Items.Add(view);
                if (ActiveView == null)
                    Activate(view);
            }

            public void Activate(object view)
            {
                ActiveView = view;
                if (host is ContentControl content)
                    content.Content = view;
                else if (host is Selector selector)
                    selector.SelectedItem = view;
            }
        }
    }
}

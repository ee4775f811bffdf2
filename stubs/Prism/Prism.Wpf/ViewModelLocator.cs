// Stand-in for Prism's ViewModelLocator (Prism.Wpf: Prism.Mvvm), which is not served here.
// It is not the real library: only the members this repo calls, written from those callers.
using System.Windows;
using System.Windows.Markup;
using CommonServiceLocator;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Mvvm")]

namespace Prism.Mvvm
{
    /// <summary>
    /// <c>ViewModelLocator.AutoWireViewModel="True"</c> on a view sets its DataContext to the view
    /// model named after it: ".Views." becomes ".ViewModels." and the name gains "Model" when it ends
    /// in "View", else "ViewModel" (Main: MainViewModel, PartView: PartViewModel). The view model comes
    /// from the bootstrapper's container; a view with no such class keeps its DataContext.
    /// </summary>
    public static class ViewModelLocator
    {
        public static readonly DependencyProperty AutoWireViewModelProperty = DependencyProperty.RegisterAttached(
            "AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), new PropertyMetadata(false, OnAutoWireViewModelChanged));

        public static bool GetAutoWireViewModel(DependencyObject view) => (bool)view.GetValue(AutoWireViewModelProperty);

        public static void SetAutoWireViewModel(DependencyObject view, bool value) => view.SetValue(AutoWireViewModelProperty, value);

        private static void OnAutoWireViewModelChanged(DependencyObject view, DependencyPropertyChangedEventArgs e)
        {
            var name = view.GetType().FullName.Replace(".Views.", ".ViewModels.");
            var viewModelType = view.GetType().Assembly.GetType(name + (name.EndsWith("View") ? "Model" : "ViewModel"));
            if ((bool)e.NewValue && viewModelType != null && view is FrameworkElement element)
                element.DataContext = ServiceLocator.Current.GetInstance(viewModelType);
        }
    }
}

/*
 * Row control for a tree view that exposes two text values, CpnText and IdText, as dependency
 * properties that default to an empty string, plus a command that opens a given url. The url is
 * only launched while IdText holds text, so a row without an ID does nothing when the command
 * runs.
 */
using Prism.Commands;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for TreeViewRowCPN.xaml
    /// </summary>
    public partial class TreeViewRowCPN : UserControl
    {
        public static readonly DependencyProperty CpnTextProperty =
            DependencyProperty.Register("CpnText", typeof(string), typeof(UserControl), new PropertyMetadata(string.Empty, OnCpnTextChanged));

        public static readonly DependencyProperty IdTextProperty =
            DependencyProperty.Register("IdText", typeof(string), typeof(UserControl), new PropertyMetadata(string.Empty, OnIdTextChanged));

        // Text for cpn
        public string CpnText
        {
            get { return (string)GetValue(CpnTextProperty); }
            set { SetValue(CpnTextProperty, value); }
        }

        // Allow changes to CpnText from parent object
        private static void OnCpnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only a non-null new value is written back through CpnText; setting a dependency
            // property to the value it already holds raises no further change, so this does not
            // recurse.
            if (d is TreeViewRowCPN control)
            {
                var newValue =  e.NewValue?.ToString();
                if(newValue != null)
                {
                    control.CpnText = newValue;
                }
            }
        }

        // Text for relaed ID
        public string IdText
        {
            get { return (string)GetValue(IdTextProperty); }
            set { SetValue(IdTextProperty, value); }
        }

        // Allow changes to IdText from parent object
        private static void OnIdTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TreeViewRowCPN control)
            {
                var newValue = e.NewValue?.ToString();
                if (newValue != null)
                {
                    control.IdText = newValue;
                }
            }
        }
        
        // Command to handle navigation to new URLs
        public DelegateCommand<string> NavigateToUrlCommand { get; set; }

        public TreeViewRowCPN()
        {
            // The command's parameter is the url, and the check is on IdText, not on the url. With
            // IdText empty nothing starts, while with IdText "A1" the url is handed to
            // Process.Start as given.
            NavigateToUrlCommand = new DelegateCommand<string>(url =>
            {
                if (!String.IsNullOrEmpty(IdText))
                {
                    Process.Start(url);
                }
            });
            InitializeComponent();
        }
    }
}

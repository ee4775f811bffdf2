using PLM_CAD.Core.ViewModels;
using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// The sign-in page in a browser control; the view model reads the tokens from its responses.
    /// </summary>
    public partial class Login : UserControl
    {
        public Login()
        {
            InitializeComponent();
            // The browser core exists only once the control has initialized it for its first page.
            LoginFrame.CoreWebView2InitializationCompleted += (sender, e) =>
            {
                if (e.IsSuccess)
                {
                    LoginFrame.CoreWebView2.WebResourceResponseReceived += (s, args) => ((LoginViewModel)DataContext).HandleLoginResponse(args);
                }
            };
        }

        /// <summary>
        /// Releases the browser control; the host calls this before it disposes the container.
        /// </summary>
        public void DisposeOfWebView2()
        {
            LoginFrame.Dispose();
        }
    }
}

/*
 * Manages the sign-in lifecycle around a WebView2 login page. A response read from the page is
 * parsed as JSON. When it holds an access token and a user, the login frame is hidden, the API
 * clients are set up with the token, and a timer is scheduled to reload the login page one minute
 * before the token expires. The LoggedIn flag separates a first login from a refresh. A first
 * login moves to the main view, loads the user, the company and, optionally, the families, reports
 * versions and sends a login event, then attaches the component handlers and publishes SignedIn. A
 * Signedout event clears cookies and returns the app to the login page.
 */
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using PLM_CAD.Core.Views;
using Prism.Events;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using Microsoft.Web.WebView2.Core;
using NLog;
using GraphQLCodeGen.Types;
using Cynovia.MixPanel.Client;
using Cynovia.MixPanel.Client.Messages;
using Cynovia.PlmApi.Client;
using System.Threading;
using RestSharp;
using System.Windows.Threading;
using Unity;
using Timer = System.Timers.Timer;

namespace PLM_CAD.Core.ViewModels
{
    public class LoginViewModel : ViewModelBase
    {
        #region Resolved Dependencies
        /// <summary>
        /// Every dependency here is resolved from the container on each read. The virtual ones can
        /// be overridden in a subclass.
        /// </summary>
        public virtual ICompany Company => Container.Resolve<ICompany>();
        public virtual IUser User => Container.Resolve<IUser>();
        public IApplicationSettings ApplicationSettings => Container.Resolve<IApplicationSettings>();
        public virtual IComponentManager ComponentManager => Container.Resolve<IComponentManager>();
        public virtual ICynoviaGraphQlClient CynoviaClient => Container.Resolve<ICynoviaGraphQlClient>();
        public virtual IGatewayClient GatewayClient => Container.Resolve<IGatewayClient>();
        public virtual IPlmApiClient PlmApiClient => Container.Resolve<IPlmApiClient>();
        public virtual IMixPanelClient MixPanelClient => Container.Resolve<IMixPanelClient>();
        public Login LoginView => Container.Resolve<Login>();
        #endregion

        #region Public Properties
        public string Message
        {
            get => message;
            set { SetProperty(ref message, value); }
        }

        /// <summary>
        /// Set to true in SetupLoginWithToken before its first await and to false in OnLogout.
        /// HandleLoginResponse reads it to choose between a first login and a token refresh.
        /// </summary>
        public bool LoggedIn = false;

        /// <summary>
        /// Set by GetRefreshInterval from the response's expiry and passed on to
        /// PlmApiClient.OpenWithToken.
        /// </summary>
        public DateTime ExpirationTime { get; set; }

        #endregion

        private string message;
        /// <summary>
        /// Created only on a first login, in StartRefreshTokenTimer. A refresh reuses the existing
        /// timer and changes only its interval.
        /// </summary>
        private Timer RefreshTimer { get; set; }

        public LoginViewModel(IUnityContainer container) : base(container)
        {
            // Subscribed in the constructor, so a logout published anywhere reaches OnLogout while
            // this instance exists.
            EventAggregator.GetEvent<Signedout>().Subscribe(OnLogout);
            Logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// This is async void, so callers cannot observe failures. Both catch blocks log the error
        /// and show the login frame again so the user can retry. A response with no "user" key, or
        /// one whose value is null, throws here and ends in the general catch.
        /// </summary>
        public async void HandleLoginResponse(CoreWebView2WebResourceResponseReceivedEventArgs e)
        {
            try
            {
                var data = await GetResponseFromWebView(e);
                if (data != null)
                {
                    if (data.ContainsKey("access_token"))
                    {
                        var stringValue = data["user"].ToString();
                        if (!string.IsNullOrEmpty(stringValue))
                        {
                            LoginView.LoginFrame.Visibility = Visibility.Hidden;
                            var token = data["access_token"].ToString();
                            // Newtonsoft stores a whole JSON number inside an object dictionary as
                            // a long, which makes this cast valid. A fractional expiry would be a
                            // double, and the cast would throw.
                            var refreshInterval = GetRefreshInterval((long)data["expires_at_seconds"]);

                            if (!LoggedIn)
                            {
                                StartRefreshTokenTimer(refreshInterval);
                                InitializeCynoviaClients(token);
                                // The result is discarded on purpose. LoginWithToken catches its
                                // own exceptions and logs out on failure.
                                _= LoginWithToken();
                            }
                            else
                            {
                                // On a refresh the clients are set up again with the new token.
                                // The timer, which RefreshToken stopped, restarts with the new
                                // interval.
                                InitializeCynoviaClients(token);

                                RefreshTimer.Interval = refreshInterval;
                                RefreshTimer.Start();
                            }
                        }
                        else
                        {
                            Logger.Error("refresh_token response user property was null");
                        }
                    }
                    else
                    {
                        Logger.Error("refresh_token response did not include access_token");
                    }
                }
                else
                {
                    Logger.Error("refresh_token response was null");
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                Logger.Error("Com Exception during WebResourceRequestResponseRecieved \n Message: " + ex.Message + " \n StackTrace: " + ex.StackTrace);
                LoginView.LoginFrame.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                Logger.Error("Exception during WebResourceRequestResponseRecieved \n Message: " + ex.Message + " \n StackTrace: " + ex.StackTrace);
                LoginView.LoginFrame.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Publishes the tree-loading flag as true before setup and as false in PublishEvents after
        /// it. Any exception from setup shows an error box and runs the logout path.
        /// </summary>
        public async Task LoginWithToken()
        {
            try
            {
                EventAggregator.GetEvent<AssemblyTreeViewLoading>().Publish(true);

                await SetupLoginWithToken();

                // Invoke blocks until the handlers are attached on the dispatcher thread, so
                // PublishEvents runs only after they are in place.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    AttachComponentEventHandlers();
                });

                PublishEvents();
            }
            catch (Exception ex)
            {

                Logger.Error("Exception During LoginWithToken: " + ex.Message + " \n Stack Trace: " + ex.StackTrace);
                MessageBox.Show("Cynovia faced a problem logging in the user. Please try again.", "Login with Token Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.DefaultDesktopOnly);
                OnLogout();
            }
        }

        #region Refresh Token Functions
        /// <summary>
        /// Reads the whole response body as a string. An empty body returns null, which
        /// HandleLoginResponse logs as a null response.
        /// </summary>
        private async Task<Dictionary<string, object>> GetResponseFromWebView(CoreWebView2WebResourceResponseReceivedEventArgs e)
        {
            var stream = await e.Response.GetContentAsync();
            var reader = new StreamReader(stream);
            string value = reader.ReadToEnd();
            if (!string.IsNullOrEmpty(value))
                return JsonConvert.DeserializeObject<Dictionary<string, object>>(value);
            return null;
        }

        /// <summary>
        /// Both sides of the subtraction are in UTC. For an expiry 3600 seconds from now, the
        /// result is 3,600,000 - 60,000 = 3,540,000 ms, so the refresh fires about 59 minutes
        /// later. An expiry less than a minute away gives zero or less, which System.Timers.Timer
        /// rejects with an exception that HandleLoginResponse catches.
        /// </summary>
        private double GetRefreshInterval(long expiry)
        {
            ExpirationTime = DateTimeOffset.FromUnixTimeSeconds(expiry).DateTime;

            double expiryInterval = (ExpirationTime - DateTime.UtcNow).TotalMilliseconds - 60000;

            return expiryInterval;
        }

        /// <summary>
        /// Elapsed is raised on a thread-pool thread. That is why RefreshToken goes through the
        /// dispatcher to touch the WebView.
        /// </summary>
        private void StartRefreshTokenTimer(double refreshInterval)
        {
            Logger.Info("Starting Token Refresh Timer");
            RefreshTimer = new Timer();
            RefreshTimer.Elapsed += RefreshToken;
            RefreshTimer.Interval = refreshInterval;
            RefreshTimer.Start();
        }

        /// <summary>
        /// The timer is stopped first so it does not fire again. It stays stopped until
        /// HandleLoginResponse's refresh branch starts it with a new interval.
        /// </summary>
        private void RefreshToken(object sender, ElapsedEventArgs e)
        {
            RefreshTimer.Stop();

            Application.Current.Dispatcher.Invoke(() =>
                {
                    LoginView.LoginFrame.Reload();
                });

            Logger.Info("Token Refresh");
        }
        #endregion

        #region Login Functions
        /// <summary>
        /// PlmApiClient is opened with the token and the expiry, then given its base URL.
        /// CynoviaClient is set up before GatewayClient because the gateway receives that client as
        /// an argument.
        /// </summary>
        private void InitializeCynoviaClients(string token)
        {
            PlmApiClient.OpenWithToken(token, ExpirationTime, out var _);
            PlmApiClient.Initialize(ApplicationSettings.CynoviaPlmApiBaseUrl, token);

            CynoviaClient.Initialize(ApplicationSettings.SupergraphUrl, token);
            GatewayClient.Initialize(ApplicationSettings.GatewayUrl, token, CynoviaClient, true);
            Logger.Info("Cynovia Clients Initialized with access token");
        }

        public void AttachComponentEventHandlers()
        {
            ComponentManager.AttachEventHandlers();
        }

        public void PublishEvents()
        {
            EventAggregator.GetEvent<SignedIn>().Publish();
            EventAggregator.GetEvent<AssemblyTreeViewLoading>().Publish(false);
        }

        /// <summary>
        /// The order matters. LoggedIn is set first, then the main view is shown.
        /// InitializeSettings fills Company before TwoVariableCPNActive is read, and MixPanel needs
        /// the user and company values it loads. Any exception passes up to LoginWithToken.
        /// </summary>
        public async Task SetupLoginWithToken()
        {
            LoggedIn = true;
            NavigateCommand.Execute("Main");
            await InitializeSettings();

            if (Company.Settings.TwoVariableCPNActive)
            {
                await SetupTwoVariableCPNFamilies();
            }

            ApplicationSettings.ReportVersionsToCynovia();
            await InitializeMixPanel();
        }

        /// <summary>
        /// A null response, null data or null userById throws, which stops the login in
        /// LoginWithToken.
        /// </summary>
        private async Task InitializeSettings()
        {
            var response = await CynoviaClient.GetUserByIdAsync();
            if (response?.Data?.userById != null)
            {
                GraphQLCodeGen.Types.User user = response.Data.userById;
                Company.Initialize(user);
                User.Initialize(user);

                Logger.Info("User: " + user.email + " Logged In");
            }
            else
            {
                var error = "Unable to get user from GetUserByIdAsync.";
                Logger.Error(error);
                throw new Exception(error);
            }
        }

        /// <summary>
        /// Called only when the company setting is on. A missing families list throws and aborts
        /// the login.
        /// </summary>
        private async Task SetupTwoVariableCPNFamilies()
        {
            var response = await CynoviaClient.GetFamilies();
            if (response != null && response.Data != null && response.Data.families != null)
            {
                Company.Settings.InitializeFamilies(response.Data.families);
                Logger.Info("Two Variable CPN is active");
            }
            else
            {
                var error = "Unable to get families from GetFamilies";
                Logger.Error(error);
                throw new Exception(error);
            }
        }

        /// <summary>
        /// Builds login metadata from the application settings and the signed-in user and company,
        /// sets up the MixPanel client, and sends a "Login" event.
        /// </summary>
        private async Task InitializeMixPanel()
        {
            var appInfo = ApplicationSettings;

            var company = new MixPanelCompany(Company.Id, Company.Name);
            var user = new MixPanelUser(User.Id, User.FirstName, User.LastName, User.Email, company);

            var messageFactory = new MessageFactory(new MessageMetadata(
                appInfo.Version.VersionString,
                appInfo.CADProgram.ToString(),
                appInfo.ApplicationVersion,
                appInfo.OSVersion,
                user));

            var cancelSource = new CancellationTokenSource();
            var restClient = new RestClient();
            MixPanelClient.Initialize(restClient, messageFactory, cancelSource.Token);

            await MixPanelClient.SendGenericMessageAsync("Login");
        }
        #endregion

        /// <summary>
        /// Clears LoggedIn, then uses the dispatcher at Send priority, the highest, to delete
        /// cookies, load the login URL and attach a handler that fires once. A failure to send the
        /// logout event is only logged.
        /// </summary>
        private async void OnLogout()
        {
            LoggedIn = false;
            Application.Current.Dispatcher.Invoke(() =>
            {
                LoginView.LoginFrame.CoreWebView2.CookieManager.DeleteAllCookies();
                LoginView.LoginFrame.Source = new Uri(ApplicationSettings.CynoviaAuthLoginUrl);
                LoginView.LoginFrame.NavigationCompleted += LoginFrame_NavigationCompleted;
                Logger.Info("User Logged Out Successfully");
            }, DispatcherPriority.Send);

            try
            {
                await MixPanelClient.SendGenericMessageAsync("Logout");
            }
            catch (Exception ex)
            {
                Logger.Error("Exception Submitting Mixpanel logout event. Message: " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs when the login page finishes loading. It moves the content region to the Login
        /// view, then unsubscribes so that each logout triggers it only once.
        /// </summary>
        private void LoginFrame_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            RegionManager.RequestNavigate("ContentRegion", "Login");
            ((Microsoft.Web.WebView2.Wpf.WebView2)sender).NavigationCompleted -= LoginFrame_NavigationCompleted;
        }
    }
}

/*
 * Holds the environment settings of the add-in. It chooses the service base addresses, applies an
 * optional override file from the desktop, records the add-in and OS versions, and sets up the
 * three API clients. Initialize is the entry point, and its steps run in a fixed order. The
 * registry domain first replaces the default addresses. The desktop file can then override those
 * addresses and is the only source of the token. Only after that are the clients initialized with
 * the resulting addresses and token. Derived classes supply the entry assembly and CAD program.
 * Every link property appends a fixed path to the client base address, so it follows whichever
 * domain was chosen.
 */
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using Cynovia.PlmApi.Client;
using PLM_CAD.Core.ClientExtension;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Models.CynoviaPdm;
using Microsoft.Win32;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Reflection;
using System.IO;
using System.Windows;
using NLog;
using GraphQLCodeGen.Types;

namespace PLM_CAD.Core.Models.Settings
{
    /// <inheritdoc />
    public abstract class ApplicationSettings : BindableBase, IApplicationSettings
    {
        /// <inheritdoc />
        public abstract Assembly EntryAssembly { get; }
        /// <inheritdoc />
        public abstract CADProgram CADProgram { get; }
        protected ILogger logger { get; set; }
        /// <inheritdoc />
        public ApplicationVersion Version { get; protected set; } = new ApplicationVersion("0.0.0");
        /// <inheritdoc />
        public string CynoviaAuthProviderUrl { get; private set; } = @"https://login.plmcloud.example/";
        /// <inheritdoc />
        public string CynoviaPlmApiBaseUrl { get; private set; } = @"https://main.plmcloud.example/";
        /// <inheritdoc />
        public string CynoviaClientBaseUrl { get; private set; } = @"https://main.plmcloud.example/";

        /// <inheritdoc />
        public ApplicationSettings(ICynoviaGraphQlClient cynoviaGraphQlClient, IGatewayClient gatewayClient, IPlmApiClient plmApiClient, ICompanySettings companySettings)
        {
            // The constructor only stores the clients. None of them is initialized here, because
            // that has to wait until Initialize knows the final addresses and token.
            logger = LogManager.GetCurrentClassLogger();
            CynoviaGraphQlClient = cynoviaGraphQlClient;
            GatewayClient = gatewayClient;
            CompanySettings = companySettings;
            PlmApiClient = plmApiClient;
        }
        
        /// <inheritdoc />
        public virtual void Initialize()
        {
            logger.Info("Initializing Application Settings");
            // The registry step runs before the desktop file, so any address given in the file
            // wins over the one derived from the registry domain.
            GetCynoviaDomainFromRegistry();
            ReadEnvVariablesFromDesktop();
            GetAddInVersion();
            // ApiToken is assigned only from the desktop file's Token entry, so without that entry
            // none of the three clients is initialized here.
            if (!string.IsNullOrEmpty(SupergraphUrl) && !string.IsNullOrEmpty(ApiToken))
            {
                CynoviaGraphQlClient.Initialize(
                    SupergraphUrl,
                    ApiToken
                );
            }

            // SupergraphUrl and GatewayUrl are both built by appending to the client base address
            // and are never empty. This block therefore runs exactly when the GraphQL client above
            // was initialized, and it passes that client along.
            if (!string.IsNullOrEmpty(GatewayUrl) && !string.IsNullOrEmpty(ApiToken))
            {
                GatewayClient.Initialize(
                    GatewayUrl,
                    ApiToken,
                    CynoviaGraphQlClient, true);
            }

            // The PLM API base address can be blanked by an empty value in the desktop file, and
            // in that case this client is skipped.
            if (!string.IsNullOrEmpty(CynoviaPlmApiBaseUrl) && !string.IsNullOrEmpty(ApiToken))
            {
                PlmApiClient.Initialize(
                    CynoviaPlmApiBaseUrl,
                    ApiToken);
            }
        }

        /// <inheritdoc />
        public string ApplicationVersion { get; protected set; }

        /// <inheritdoc />
        public string OSVersion
        {
            get
            {
                // The result starts as the .NET version string and is replaced by the WMI Caption
                // when the query succeeds. With several results, the last one wins.
                string osVersion = Environment.OSVersion.VersionString;
                try
                {
                    // The WMI query runs again on every read of OSVersion, because nothing is
                    // cached.
                    using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem"))
                    {
                        foreach (ManagementObject obj in searcher.Get())
                        {
                            osVersion = obj["Caption"].ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // On any failure the .NET fallback string is returned, and the error goes only
                    // to the console, not to the logger.
                    Console.WriteLine("Error retrieving OS information: " + ex.Message);
                }
                return osVersion;
            }
        }

        /// <inheritdoc />
        public void GetAddInVersion()
        {
            Version version = EntryAssembly.GetName().Version;
            Version = new ApplicationVersion(version);
            Logger.GetLogger().Info("Cynovia AddIn Version: " + Version.VersionString);
        }

        /// <inheritdoc />
        public string CynoviaAuthLoginUrl => CynoviaAuthProviderUrl + "login/";

        /// <inheritdoc />
        public bool IsDebugLoggingEnabled { get; private set; } = false;

        /// <summary>
        /// Changes go through SetProperty, so bound views are notified when this value changes.
        /// </summary>
        private bool loadLightWeightFiles = false;

        /// <inheritdoc />
        public bool LoadLightWeightFiles
        {
            get { return loadLightWeightFiles; }
            set { SetProperty(ref loadLightWeightFiles, value); }
        }

        // Default to true for now based on the user check of the System setting
        private bool isSaveOnPDMOneCheckInEnabled = true;

        /// <inheritdoc />
        public bool IsSaveOnPDMOneCheckInEnabled
        {
            get { return isSaveOnPDMOneCheckInEnabled; }
            set { SetProperty(ref isSaveOnPDMOneCheckInEnabled, value); }
        }

        /// <inheritdoc />
        public string AccountSettingsUrl => CynoviaClientBaseUrl + "settings/";

        /// <inheritdoc />
        public string SignUpUrl => CynoviaClientBaseUrl + "signup/";

        /// <inheritdoc />
        public string LostPasswordUrl => CynoviaClientBaseUrl + "reset/";

        /// <inheritdoc />
        public string ComponentUrl => CynoviaClientBaseUrl + "component/view/";

        /// <inheritdoc />
        public string TermsUrl => CynoviaClientBaseUrl + "legal/terms";

        /// <inheritdoc />
        public string SupergraphUrl => CynoviaClientBaseUrl + "graphql";

        /// <inheritdoc />
        public string GatewayUrl => CynoviaClientBaseUrl + "graphql/preview";

        /// <inheritdoc />
        public string DoucumentationUrl => @"https://help.plmcloud.example/hc/en-us/";

        /// <inheritdoc />
        public string DownloadUrl => @"https://www.plmcloud.example/solidworks-addin/";

        /// <inheritdoc />
        public string FaqUrl => @"https://help.plmcloud.example/hc/en-us/articles/";

        /// <summary>
        /// The setter is private, and the desktop file is the only thing that assigns it, so it
        /// stays null when that file lacks a Token line.
        /// </summary>
        private string ApiToken { get; set; }

        /// <inheritdoc />
        public ICynoviaGraphQlClient CynoviaGraphQlClient { get; }

        /// <inheritdoc />
        public IGatewayClient GatewayClient { get; }

        /// <inheritdoc />
        public IPlmApiClient PlmApiClient { get; }

        /// <inheritdoc />
        public ICompanySettings CompanySettings { get; }

        /// <inheritdoc />
        public void ConvertCynoviaDomainToAddresses(string domain)
        {
            // Matching lowercases the domain and tests for a substring, in this order, and the
            // first match wins. The default-domain branch only logs, because the initial property
            // values already point there.
            if (domain.ToLower().Contains("main.plmcloud.example"))
            {
                logger.Info("Using main.plmcloud.example from registry");
            }
            else if (domain.ToLower().Contains("gov.plmcloud.example"))
            {
                logger.Info("Using gov.plmcloud.example from registry");
                // Each recognized domain replaces all three base addresses together, which keeps
                // the auth, client and API hosts consistent.
                CynoviaPlmApiBaseUrl = @"https://gov.plmcloud.example/";
                CynoviaClientBaseUrl = @"https://gov.plmcloud.example/";
                CynoviaAuthProviderUrl = @"https://login.gov.plmcloud.example/";
            }
            else if (domain.ToLower().Contains("tenant-a.plmcloud.example"))
            {
                logger.Info("Using tenant-a.plmcloud.example from registry");
                CynoviaPlmApiBaseUrl = @"https://tenant-a-api.plmcloud.example/";
                CynoviaClientBaseUrl = @"https://tenant-a.plmcloud.example/";
                CynoviaAuthProviderUrl = @"https://login.plmcloud.example/";
            }
            else if (domain.ToLower().Contains("tenant-b.plmcloud.example"))
            {
                logger.Info("Using tenant-b.plmcloud.example from registry");
                CynoviaPlmApiBaseUrl = @"https://tenant-b-api.plmcloud.example/";
                CynoviaClientBaseUrl = @"https://tenant-b.plmcloud.example/";
                CynoviaAuthProviderUrl = @"https://login.plmcloud.example/";
            }
            else if (domain.ToLower().Contains("tenant-c.plmcloud.example"))
            {
                logger.Info("Using tenant-c.plmcloud.example from registry");
                CynoviaPlmApiBaseUrl = @"https://tenant-c-api.plmcloud.example/";
                CynoviaClientBaseUrl = @"https://tenant-c.plmcloud.example/";
                CynoviaAuthProviderUrl = @"https://login.plmcloud.example/";
            }
            else if (domain.ToLower().Contains("tenant-d.plmcloud.example"))
            {
                logger.Info("Using tenant-d.plmcloud.example from registry");
                CynoviaPlmApiBaseUrl = @"https://tenant-d-api.plmcloud.example/";
                CynoviaClientBaseUrl = @"https://tenant-d.plmcloud.example/";
                CynoviaAuthProviderUrl = @"https://login.plmcloud.example/";
            }
            else if (domain.ToLower().Contains("partner.plmcloud.example"))
            {
                logger.Info("Using partner.plmcloud.example from registry");
                CynoviaPlmApiBaseUrl = @"https://partner.plmcloud.example/";
                CynoviaClientBaseUrl = @"https://partner.plmcloud.example/";
                CynoviaAuthProviderUrl = @"https://login.partner.plmcloud.example/";
            }
            else if (domain.ToLower().Contains("staging-gcp.plmcloud.example"))
            {
                logger.Info("Using staging-gcp.plmcloud.example from registry");
                CynoviaPlmApiBaseUrl = @"https://staging-gcp.plmcloud.example/";
                CynoviaClientBaseUrl = @"https://staging-gcp.plmcloud.example/";
                CynoviaAuthProviderUrl = @"https://login.staging-gcp.plmcloud.example/";
            }
            else if (domain.ToLower().Contains("qa-gcp")) 
            {
                // Any domain containing qa-gcp takes the QA path, which builds the addresses from
                // the domain text itself.
                SetQADomain(domain.ToLower());
            }
            else if (domain != string.Empty)
            {
                // An empty domain falls through silently. Any other unrecognized value is logged
                // and shown in a message box, and the default addresses stay in place.
                logger.Error("The Cynovia Domain in the registry was not recognized: " + domain);
                MessageBox.Show("The Cynovia domain: \"" + domain + "\" provided during installation" +
                    " was not recognized. The Cynovia plugin will default to main.plmcloud.example. " +
                    "\nPlease re-install the plugin and confirmyour correct Cynovia domain value to clear this message.", "Domain Error");
            }
        }

        /// <inheritdoc />
        public void GetCynoviaDomainFromRegistry()
        {
            string domain = null;
            // Reads from the current user's hive, so each Windows user can have a different
            // domain. A missing key leaves the defaults untouched.
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\QuadaRo SWX Add-In\");
            if (regKey != null)
            {
                object val = regKey.GetValue("CYNOVIA_DOMAIN");

                if (val != null)
                {
                    domain = val.ToString();
                    logger.Info("Cynovia Domain found in registry: " + domain);
                    // The addresses are converted only when a value was actually read.
                    ConvertCynoviaDomainToAddresses(domain);
                }
            }
            // A key that exists but has no CYNOVIA_DOMAIN value is logged the same way as a missing
            // key.
            if (domain == null)
            {
                logger.Info("Cynovia Domain Not found in registry");
            }
        }

        /// <inheritdoc />
        public void SetQADomain(string domain)
        {
            // Splitting on both test and a dot returns the text between them. For a domain that
            // starts with test7 followed by a dot, the pieces are an empty string and then 7, so
            // qaEnv is 7 and the hosts become the test7 and qa7 names.
            string qaEnv = domain.Split(new string[] { "test", "." }, StringSplitOptions.None)[1];
            logger.Info("Using GCP QA" + qaEnv + " from registry");
            CynoviaPlmApiBaseUrl = @"https://test" + qaEnv + ".qa-gcp.plmcloud.example/";
            CynoviaClientBaseUrl = @"https://test" + qaEnv + ".qa-gcp.plmcloud.example/";
            CynoviaAuthProviderUrl = @"https://qa" + qaEnv + ".login.plmcloud.example/";
        }

        /// <inheritdoc />
        public void ReadEnvVariablesFromDesktop()
        {
            try
            {
                string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                string fileName = "cynovia-swx.config.txt";
                string fullPath = Path.Combine(desktopPath, fileName);
                // The file is looked for on every call. A missing file changes nothing and raises
                // nothing.
                if (File.Exists(fullPath))
                {
                    logger.Info("Text File found on desktop, overriding values");
                    // Each line is split at every =, and only the first two pieces are kept, so
                    // a=b=c yields b. Keys and values are trimmed, and keys stay case-sensitive. A
                    // line without = or a repeated key throws while the dictionary is being built,
                    // before any value is applied, so the empty catch leaves every setting as it
                    // was.
                    var envValues = File.ReadAllLines(fullPath).Select(l => l.Split('=')).ToDictionary(s => s[0].Trim(), s => s[1].Trim());
                    SetValue(envValues, "Token", (value) => ApiToken = value);
                    // Only the auth and client base addresses get a trailing slash added, because
                    // the link properties append paths straight onto them. The PLM API base
                    // address is used exactly as written.
                    SetValue(envValues, "CynoviaAuthProviderUrl", (value) => CynoviaAuthProviderUrl = value, true);
                    SetValue(envValues, "CynoviaClientBaseUrl", (value) => CynoviaClientBaseUrl = value, true);
                    SetValue(envValues, "CynoviaPlmApiBaseUrl", (value) => CynoviaPlmApiBaseUrl = value);
                    // Only the exact lowercase text true enables debug logging, so True or 1
                    // leaves it false.
                    SetValue(envValues, "IsDebugLoggingEnabled", (value) => IsDebugLoggingEnabled = value == "true");
                }
            }
            catch (Exception)
            { }
        }

        /// <inheritdoc />
        public void SetValue(Dictionary<string, string> dic, string key, Action<string> setValueAction, bool fixEndSlash = false)
        {
            // A key absent from the file leaves its property at its current value.
            if (dic.ContainsKey(key))
            {
                var value = dic[key];
                if (fixEndSlash && !value.EndsWith("/"))
                {
                    value += "/";
                }
                // The token is masked as *** in the log, while every other value is logged in
                // full.
                logger.Info("Key: " + key + " Found in desktop Text File with Value: " + (key == "Token" ? "***" : value));
                setValueAction(value);
            }
        }
        /// <inheritdoc />
        public void ReportVersionsToCynovia()
        {
            // AddInVersion joins the CAD program and the three-part version, so it shows the 0.0.0
            // default unless GetAddInVersion has already run. ApplicationVersion has a protected
            // setter and is not assigned in this class.
            Analytics createAnalytics = new Analytics
            {
                AddInVersion = $"{CADProgram} {Version.VersionString}",
                Error = string.Empty,
                FileTypes = string.Empty,
                OsVersion = OSVersion,
                SoftwareVersion = ApplicationVersion
            };
            PlmApiClient.CreateAnalytics(createAnalytics);
        }
    }
}

/*
 * Keeps the client's process-wide settings: fixed texts and regex patterns, the service addresses
 * every request is built from, and reflection helpers that read each endpoint's path, verb and
 * path variable from enum attributes. The addresses begin at defaults. GetCynoviaEnvVariables then
 * maps a domain read from the current user's registry onto a known set of hosts, lets a desktop
 * config file override groups of them, and rebuilds the derived addresses last. Because everything
 * here is static and mutable, a change by one caller, such as PlmApiClient.Initialize replacing
 * baseURL, is seen everywhere.
 */
using Cynovia.PlmApi.Client;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Cynovia.PlmApi.Client
{
    public static class Consts
    {
        public  enum ReleaseErrors
        {
            [Description("Release in design state is not allowed with integar revision values.")]
            BrinetecDesignReleaseError
        }

        public const string SOLIDWORKSADDINDUROLINK = "http://www.plm-vendor.example/solidworks-beta";

        public const string Doucumentation = "https://support.plm-vendor.example/hc/en-us";
        public const string AppDomainName = "QuadaRo";
        public const string ContentRegion = "ContentRegion";
        public const string DownloadURL = "https://www.plm-vendor.example/solidworks-addin";
         public const string FaqURL = "https://support.plm-vendor.example/hc/en-us/articles/360036890011-How-to-sync-a-component-in-the-SolidWorks-Add-in";

        /// <summary>
        /// Unlike the const fields above, these addresses are plain statics so the registry
        /// mapping, SetQADomain and the config file can replace them at startup; the derived
        /// addresses further down follow them only when GetCynoviaEnvVariables rebuilds them.
        /// </summary>
        public static string CynoviaApiBaseUrl = "https://api.plm-vendor.example/";
        public static string CynoviaClientBaseUrl = "https://app.plm-vendor.example/";

        public static string AuthProviderUrl = "https://auth.plm-vendor.example/login";
        public static string AuthProviderLogoutUrl = "https://auth.plm-vendor.example/";
        public static string GraphQLAPIUrl = "https://app.plm-vendor.example/";
        /// <summary>
        /// Only the config file can change this, and only to true; the public IsLogsEnabled copy is
        /// refreshed from it after the file has been read.
        /// </summary>
        public static bool isLogsEnabled = false;

        public const double EditModeToolbarHeightConverter = 22;
        /// <summary>
        /// ReadCynoviaDomainFromDesktopTextFile runs only while this holds exactly the lowercase
        /// string "true"; any other value, "True" included, skips the file.
        /// </summary>
        public static string FileReadStatus = "true";
        public static string UserId = "";
        public static string CompanyId = "";
        /// <summary>
        /// Anchored at both ends, so the whole string must be digits: "123" matches, while "12a"
        /// and the empty string do not.
        /// </summary>
        public static Regex NumberOnlyRegix = new Regex(@"^\d+$");
        public static string SyncExceptionMessage = "An error occured during syncing. Please try again.";
        public static string ReleaseExceptionMessage = "An error occured during release. Please try again.";

        public static string CrashReloadMessage =
                "An error has occurred and the plugin will be refreshed. We apologize and Cynovia has been notified. \r\n\r\n If the error still persists try closing and reopening the files. Press OK to continue.";

        /// <summary>
        /// The value's ToString names a field of its enum type, and the first Description on that
        /// field is returned, or the name itself if there is none. The value must name a declared
        /// member, because GetField returns null otherwise; GetDescription runs the same lookup
        /// inside a catch. PlmApiClient uses this to turn an endpoint into its relative path.
        /// </summary>
        public static string GetDescriptionFrom<T>(this T source)
        {
            DescriptionAttribute[] attributes =
                (DescriptionAttribute[])
                source.GetType().GetField(source.ToString()).GetCustomAttributes(typeof (DescriptionAttribute), false);

            return attributes != null && attributes.Length > 0 ? attributes[0].Description : source.ToString();
        }

        /// <summary>
        /// Uses the same field lookup for RequestMethodAttribute, and an endpoint without one is
        /// sent as GET; both request paths in PlmApiClient take their verb from here.
        /// </summary>
        public static RestSharp.Method GetPostMethodFrom(EndPoints_e endpoint)
        {
            RequestMethodAttribute[] attributes =
                (RequestMethodAttribute[])
                endpoint.GetType()
                    .GetField(endpoint.ToString())
                    .GetCustomAttributes(typeof (RequestMethodAttribute), false);

            return attributes != null && attributes.Length > 0 ? attributes[0].Method : RestSharp.Method.GET;
        }

        /// <summary>
        /// An empty result tells ConsumeEndPoint to send its parameters as ordinary request
        /// parameters instead of filling a URL segment.
        /// </summary>
        public static string GetPathVariableFrom(EndPoints_e endpoint)
        {
            PathVariable[] attributes =
                (PathVariable[])
                endpoint.GetType().GetField(endpoint.ToString()).GetCustomAttributes(typeof (PathVariable), false);

            return attributes != null && attributes.Length > 0 ? attributes[0].Variable : string.Empty;
        }

        /// <summary>
        /// This non-generic form never throws: any failure gives an empty string. For example,
        /// (FileSaveErrors)64 names no member, so ToString gives "64", GetField finds nothing, the
        /// attribute lookup throws on the null field, and "" is returned.
        /// </summary>
        public static string GetDescription(Enum value)
        {
            try
            {
                DescriptionAttribute attribute =
                    Attribute.GetCustomAttribute(value.GetType().GetField(value.ToString()), typeof (DescriptionAttribute)) as
                    DescriptionAttribute;
                return attribute == null? value.ToString(): attribute.Description;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// When the key or the value is absent, nothing changes and the default addresses stay. A
        /// value that is present, even an empty one, is passed on to
        /// ConvertCynoviaDomainToAddresses.
        /// </summary>
        public static void GetCynoviaDomainFromRegistry()
        {
            string domain = null;
            var key = Registry.CurrentUser.OpenSubKey(@"Software\QuadaRo SWX Add-In\");
            
                if (key != null)
                {
                    var KeyValue = key.GetValue("CYNOVIA_DOMAIN");
                    if (KeyValue != null)
                    {
                        domain = KeyValue.ToString();
                        ConvertCynoviaDomainToAddresses(domain);
                    }
                }
        }
        /// <summary>
        /// Case-insensitive substring tests run in the order written and the first hit wins, so a
        /// string containing two known hosts takes the earlier branch. Each matching branch
        /// replaces all five addresses together, so API, client, auth and GraphQL stay on one host
        /// family. A match on the default host returns early and keeps the initial values. The
        /// domain must not be null, since ToLower is called on it first.
        /// </summary>
        public static void ConvertCynoviaDomainToAddresses(String domain)
        {
            if (domain.ToLower().Contains("app.plm-vendor.example"))
            {
                return; 
            }
            else if (domain.ToLower().Contains("app.gov-vendor.example"))
            {
                CynoviaApiBaseUrl = "https://app.gov-vendor.example/";
                CynoviaClientBaseUrl = "https://app.gov-vendor.example/";

                AuthProviderUrl = "https://auth.gov-vendor.example/login";
                AuthProviderLogoutUrl = "https://auth.gov-vendor.example/";
                GraphQLAPIUrl = "https://app.gov-vendor.example/";
            }
            else if (domain.ToLower().Contains("tenant-a.plm-vendor.example"))
            {
                CynoviaApiBaseUrl = "https://tenant-a-api.plm-vendor.example/";
                CynoviaClientBaseUrl = "https://tenant-a.plm-vendor.example/";

                AuthProviderUrl = "https://auth.plm-vendor.example/login";
                AuthProviderLogoutUrl = "https://auth.plm-vendor.example/";
                GraphQLAPIUrl = "https://tenant-a.plm-vendor.example/";
            }
            else if (domain.ToLower().Contains("tenant-b.plm-vendor.example"))
            {
                CynoviaApiBaseUrl = "https://tenant-b-api.plm-vendor.example/";
                CynoviaClientBaseUrl = "https://tenant-b.plm-vendor.example/";

                AuthProviderUrl = "https://auth.plm-vendor.example/login";
                AuthProviderLogoutUrl = "https://auth.plm-vendor.example/";
                GraphQLAPIUrl = "https://tenant-b.plm-vendor.example/";
            }
            else if (domain.ToLower().Contains("tenant-c.plm-vendor.example"))
            {
                CynoviaApiBaseUrl = "https://tenant-c-api.plm-vendor.example/";
                CynoviaClientBaseUrl = "https://tenant-c.plm-vendor.example/";

                AuthProviderUrl = "https://auth.plm-vendor.example/login";
                AuthProviderLogoutUrl = "https://auth.plm-vendor.example/";
                GraphQLAPIUrl = "https://tenant-c.plm-vendor.example/";
            }
            else if (domain.ToLower().Contains("tenant-d.plm-vendor.example"))
            {
                CynoviaApiBaseUrl = "https://tenant-d-api.plm-vendor.example/";
                CynoviaClientBaseUrl = "https://tenant-d.plm-vendor.example/";

                AuthProviderUrl = "https://auth.plm-vendor.example/login";
                AuthProviderLogoutUrl = "https://auth.plm-vendor.example/";
                GraphQLAPIUrl = "https://tenant-d.plm-vendor.example/";
            }

            else if (domain.ToLower().Contains("plm.partner.example"))
            {
                CynoviaApiBaseUrl = "https://plm.partner.example/";
                CynoviaClientBaseUrl = "https://plm.partner.example/";

                AuthProviderUrl = "https://auth.plm.partner.example/login";
                AuthProviderLogoutUrl = "https://auth.plm.partner.example/";
                GraphQLAPIUrl = "https://plm.partner.example/";
            }
            else if (domain.ToLower().Contains("staging-gcp.plm-vendor.example"))
            {
                CynoviaApiBaseUrl = "https://staging-gcp.plm-vendor.example/";
                CynoviaClientBaseUrl = "https://staging-gcp.plm-vendor.example/";

                AuthProviderUrl = "https://auth.staging-gcp.plm-vendor.example/login";
                AuthProviderLogoutUrl = "https://auth.staging-gcp.plm-vendor.example/";
                GraphQLAPIUrl = "https://staging-gcp.plm-vendor.example/";
            }
            else if (domain.ToLower().Contains("qa-gcp"))
            {
                SetQADomain(domain.ToLower());
            }
            else
            {
                // An empty domain also reaches this branch, because no Contains test matches it,
                // and it is passed over silently. Any other unrecognised value shows a warning and
                // keeps the defaults.
                if(domain != String.Empty)
                System.Windows.MessageBox.Show("The Cynovia domain: \""+ domain + "\" provided during installation was not recognized. The Cynovia plugin will default to app.plm-vendor.example. \nPlease re-install the plugin and confirmyour correct Cynovia domain value to clear this message.", "Domain Warning");


            }
        }
        /// <summary>
        /// Element 1 of the split is the text between the first "test" or "." separator and the
        /// next one. For example, a domain starting "test12.qa-gcp" splits into "", "12", "qa-gcp"
        /// and so on, so numberPortion is "12". The API, client and GraphQL hosts then become
        /// test12 ones and the auth hosts qa12 ones.
        /// </summary>
        public static void SetQADomain(String domain)
        {
            string numberPortion = domain.Split(new string[] { "test", "." }, StringSplitOptions.None)[1];
            CynoviaApiBaseUrl = "https://test" + numberPortion + ".qa-gcp.plm-vendor.example/";
            CynoviaClientBaseUrl = "https://test" + numberPortion + ".qa-gcp.plm-vendor.example/";

            AuthProviderUrl = "https://qa" + numberPortion + ".auth-test.example/login";
            AuthProviderLogoutUrl = "https://qa" + numberPortion + ".auth-test.example/";
            GraphQLAPIUrl = "https://test" + numberPortion + ".qa-gcp.plm-vendor.example/";
        }
        /// <summary>
        /// The registry step runs before the desktop file, so file values override the registry
        /// mapping. Both steps sit in one try, so an exception in the registry step also skips the
        /// file, and every exception is swallowed. Whatever happens, the derived addresses below
        /// are then rebuilt from the current base values.
        /// </summary>
        public static void GetCynoviaEnvVariables()
        {
            
            try
            {
                GetCynoviaDomainFromRegistry();
                ReadCynoviaDomainFromDesktopTextFile();
            }
            catch(Exception e)
            {
                
            }
            

            IsLogsEnabled = isLogsEnabled;

            AccountSettings = CynoviaClientBaseUrl + "settings/";

            SignUp = CynoviaClientBaseUrl + "signup/";
            // baseURL is the address every request is built from, so changing CynoviaApiBaseUrl
            // alone has no effect until this line runs.
            baseURL = CynoviaApiBaseUrl;

            LostPasswordURL = CynoviaClientBaseUrl + "reset";

            ComponentURL = CynoviaClientBaseUrl + "component/view/";

            TermsURL = CynoviaClientBaseUrl + "legal/terms";



        }

        /// <summary>
        /// The file has a fixed name on the user's desktop, and when it is absent nothing changes.
        /// </summary>
        public static void ReadCynoviaDomainFromDesktopTextFile()
        {
            if(FileReadStatus == "true")
            {


                string desktoppath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                desktoppath = desktoppath + @"\cynovia-swx.config.txt";

                if (System.IO.File.Exists(desktoppath))
                {
                    var lines = System.IO.File.ReadAllLines(desktoppath);

                    // Lines without "=" are dropped, keys and values are trimmed, and a value ends
                    // at any second "=": "A = b=c" gives key "A" and value "b". Keys are
                    // case-sensitive. A repeated key makes ToDictionary throw before anything is
                    // assigned, so none of the file applies and the exception ends in the catch of
                    // GetCynoviaEnvVariables.
                    var lineMap = lines.Select(l => l.Split('=')).Where(s => s.Length > 1).ToDictionary(s => s[0].Trim(), s => s[1].Trim());

                    // The API and client addresses are taken only as a pair; one without the
                    // other, or either one empty, is ignored.
                    if (lineMap.ContainsKey("CynoviaApiBaseUrl") && lineMap.ContainsKey("CynoviaClientBaseUrl"))
                    {
                        if (lineMap["CynoviaApiBaseUrl"] != null && lineMap["CynoviaApiBaseUrl"] != "" && lineMap["CynoviaClientBaseUrl"] != null && lineMap["CynoviaClientBaseUrl"] != "")
                        {
                            CynoviaApiBaseUrl = lineMap["CynoviaApiBaseUrl"];
                            CynoviaClientBaseUrl = lineMap["CynoviaClientBaseUrl"];
                        }


                    }
                    // The login, logout and GraphQL addresses likewise apply only when all three
                    // are present and non-empty.
                    if (lineMap.ContainsKey("CynoviaLoginBaseUrl") && lineMap.ContainsKey("CynoviaLogoutBaseUrl") && lineMap.ContainsKey("CynoviaCoreApiUrl"))
                    {
                        if (!string.IsNullOrEmpty(lineMap["CynoviaLoginBaseUrl"]) && !string.IsNullOrEmpty(lineMap["CynoviaLogoutBaseUrl"]) && !string.IsNullOrEmpty(lineMap["CynoviaCoreApiUrl"]))
                        {
                            AuthProviderUrl = lineMap["CynoviaLoginBaseUrl"];
                            AuthProviderLogoutUrl = lineMap["CynoviaLogoutBaseUrl"];
                            GraphQLAPIUrl = lineMap["CynoviaCoreApiUrl"];
                        }
                    }
                    if (lineMap.ContainsKey("IsLogsEnabled"))
                    {
                        // A case-insensitive "true" turns logging on; any other value leaves the
                        // flag as it was, so the file cannot turn logging off.
                        if (lineMap["IsLogsEnabled"] != null && lineMap["IsLogsEnabled"].ToLower() == "true")
                        {
                            isLogsEnabled = true;
                        }



                    }
                }
            


            }
        }
        /// <summary>
        /// These derived addresses are computed once at type initialisation from the defaults, so
        /// they keep the default host until GetCynoviaEnvVariables runs and recomputes them.
        /// </summary>
        public static bool IsLogsEnabled = isLogsEnabled;

        public static string AccountSettings = CynoviaClientBaseUrl + "settings/";
        public static string SignUp = CynoviaClientBaseUrl + "signup/";

        public static string baseURL = CynoviaApiBaseUrl;

        public static string LostPasswordURL = CynoviaClientBaseUrl + "reset";

        public static string ComponentURL = CynoviaClientBaseUrl + "component/view/";

        public static string TermsURL = CynoviaClientBaseUrl + "legal/terms";

        public const string version = "3.6.4";

        /// <summary>
        /// It is unanchored, with .* on both sides, so it matches any text that holds at least one
        /// ASCII digit, such as "ab3".
        /// </summary>
        public const string numRegex = ".*[0-9].*";

        /// <summary>
        /// The match is case-sensitive: "abC" matches and "abc" does not.
        /// </summary>
        public const string alphaRegex = ".*[A-Z].*";
        /// <summary>
        /// Matches a single ASCII letter of either case anywhere in the text, since there are no
        /// anchors.
        /// </summary>
        public const string UpperAlphaRegex = "[A-Za-z]";
        /// <summary>
        /// Formatted with the file name as {0}; it ends with a colon and a space so the save error
        /// text can be appended.
        /// </summary>
        public const string FileSaveErrorMessage = "Cynovia is trying to save the file: {0}. While saving the file Cynovia faced the error: ";
    }

    /// <summary>
    /// attribute block for Method
    /// </summary>
    public class RequestMethodAttribute : Attribute
    {
        /// <summary>
        /// Read back by Consts.GetPostMethodFrom, which uses only the first instance on a member.
        /// </summary>
        public RequestMethodAttribute(RestSharp.Method method)
        {
            this.Method = method;
        }

        public RestSharp.Method Method { get; set; } 
    }

    /// <summary>
    /// attribute block for Path Variable
    /// </summary>
    public class PathVariable : Attribute
    {
        /// <summary>
        /// Names the {…} placeholder in an endpoint path, which ConsumeEndPoint fills with the
        /// first parameter value as a URL segment.
        /// </summary>
        public string Variable { get; set; }

        public PathVariable(string pathVariable)
        {
            this.Variable = pathVariable;
        }
    }
}

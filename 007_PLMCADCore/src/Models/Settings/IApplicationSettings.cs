/*
 * Exposes application-wide settings: the CAD program, the service and web URLs, the GraphQL
 * client, logging and load flags, and version details. Every member is read-only except the
 * save-on-check-in flag and the lightweight-load flag. Initialize and ReportVersionsToCynovia are
 * the only methods.
 */
using PLM_CAD.Core.Enum_e;
using Cynovia.GraphQl.Client;

namespace PLM_CAD.Core.Models.Settings
{
    public interface IApplicationSettings
    {
        CADProgram CADProgram { get; }

        string CynoviaAuthLoginUrl { get; }

        string CynoviaAuthProviderUrl { get; }

        string CynoviaPlmApiBaseUrl { get; }

        string CynoviaClientBaseUrl { get; }

        string SupergraphUrl { get; }

        string GatewayUrl { get; }

        bool IsDebugLoggingEnabled { get; }

        bool IsSaveOnPDMOneCheckInEnabled { get; set; }
        bool LoadLightWeightFiles { get; set; }

        string AccountSettingsUrl { get; }
        string SignUpUrl { get; }
        string LostPasswordUrl { get; }
        string ComponentUrl { get; }
        string TermsUrl { get; }
        string DoucumentationUrl { get; }
        string DownloadUrl { get; }
        string FaqUrl { get; }

        ICynoviaGraphQlClient CynoviaGraphQlClient { get; }

        ApplicationVersion Version { get; }
        /// <summary>
        /// This is a string, while Version above is an ApplicationVersion object, so the two are
        /// kept apart.
        /// </summary>
        string ApplicationVersion { get; }
        string OSVersion { get; }

        void Initialize();
        void ReportVersionsToCynovia();
    }
}

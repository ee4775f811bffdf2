/*
 * An unchanging bundle of sender details that MessageFactory gives to each message. EventMessage
 * sends Version as "Plugin Version", App as "Event Source" and AppVersion as "Application
 * Version".
 */
namespace Cynovia.MixPanel.Client
{
    public class MessageMetadata
    {
        public MessageMetadata(string version, string app, string appVersion, string osVersion, MixPanelUser user)
        {
            Version = version;
            App = app;
            AppVersion = appVersion;
            OsVersion = osVersion;
            User = user;
        }

        public string Version { get; }
        public string App { get;  }
        public string AppVersion { get;  }
        public string OsVersion { get;  }
        public MixPanelUser User { get;  }
    }
}

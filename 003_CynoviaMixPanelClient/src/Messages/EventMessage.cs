/*
 * The base for every tracked event. The constructor copies user, company and version details from
 * MessageMetadata into read-only properties. ToDictionary then builds the body that MixPanelClient
 * serializes. It first fills a fixed set of base properties, then lets the subclass append its own
 * through AddCustomProperties, and nests the result under the "event" and "properties" keys. Each
 * call builds new dictionaries and stamps a fresh time, so calling it twice gives two different
 * "time" values.
 */
using System;
using System.Collections.Generic;

namespace Cynovia.MixPanel.Client.Messages
{
    public abstract class EventMessage
    {
        public string Token => token;
        public string EventName { get; }
        public string DistinctId { get; }
        public string UserId { get; }
        public string Email { get;  }
        public string FirstName { get;  }
        public string LastName { get;  }
        
        public string GroupId { get;  }
        public string CompanyId { get;  }
        public string CompanyName { get;  }
        public string PluginVersion { get; }
        public string ApplicationVersion { get; }
        public string OsVersion { get;  }
        public string EventSource { get; }

        /// <summary>
        /// This is sent as the "token" property of every event, and every instance shares the same
        /// value.
        /// </summary>
        private readonly string token = "YOUR_MIXPANEL_PROJECT_TOKEN";
        
        /// <summary>
        /// Reads metadata.User and User.MixPanelCompany without checks, so a null metadata, user or
        /// company throws NullReferenceException here. UserId fills both DistinctId and UserId, and
        /// CompanyId fills both GroupId and CompanyId.
        /// </summary>
        protected EventMessage(string eventName, MessageMetadata metadata)
        {
            EventName = eventName;
            DistinctId = metadata.User.UserId;
            UserId =metadata.User.UserId;
            Email = metadata.User.Email;
            FirstName = metadata.User.FirstName;
            LastName = metadata.User.LastName;
            GroupId = metadata.User.MixPanelCompany.CompanyId;
            CompanyId = metadata.User.MixPanelCompany.CompanyId;
            CompanyName = metadata.User.MixPanelCompany.CompanyName;
            PluginVersion = metadata.Version;
            ApplicationVersion = metadata.AppVersion;
            OsVersion = metadata.OsVersion;
            EventSource = metadata.App;
        }
        
        public Dictionary<string, object> ToDictionary()
        {
            var properties = CreateBaseProperties();
            // Subclasses add their keys after the base ones with Dictionary.Add, so a custom key
            // equal to a base key such as "Email" throws ArgumentException.
            AddCustomProperties(properties);

            return new Dictionary<string, object>
            {
                ["event"] = EventName,
                ["properties"] = properties
            };
        }
        
        private Dictionary<string, object> CreateBaseProperties()
        {
            // The time comes from ToFileTimeUtc at the moment ToDictionary is called, not when the
            // message was built. It counts 100-nanosecond intervals since 1601 UTC.
            return new Dictionary<string, object>
            {
                ["token"] = Token,
                ["time"] = DateTime.UtcNow.ToFileTimeUtc(),
                ["distinct_id"] = DistinctId,
                ["User ID"] = UserId,
                ["Email"] = Email,
                ["$first_name"] = FirstName,
                ["$last_name"] = LastName,
                ["$group_id"] = GroupId,
                ["Company ID"] = CompanyId,
                ["Company Name"] = CompanyName,
                ["Plugin Version"] = PluginVersion,
                ["Application Version"] = ApplicationVersion,
                ["Operating System"] = OsVersion,
                ["Event Source"] = EventSource
            };
        }
        
        protected abstract void AddCustomProperties(Dictionary<string, object> properties);
    }
}

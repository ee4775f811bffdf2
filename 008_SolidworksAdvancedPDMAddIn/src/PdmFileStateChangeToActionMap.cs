/*
 * Holds one configured rule that ties a PDM state transition to a Cynovia action. It is
 * deserialized from JSON, with the action stored as the enum member's name. Initialize turns that
 * name into a delegate through PdmStateChangedActionFactory. ExecuteAction checks its arguments
 * and hands the files to that delegate.
 */
using GraphQLCodeGen.Types;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using NLog;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm.StateMachine;
using PLM_CAD.Core.Models.Release;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolidworksAdvancedPDMAdd_In
{
    public class PdmFileStateChangeToActionMap
    {
        #region Properties
        [JsonProperty("StatusChangedActionKey")]
        public StatusChangedActionKey StatusChangedActionKey { get; set; }


        [JsonProperty("MethodToInvoke")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ToCynoviaActions MethodToInvoke { get; set; }

        /// <summary>
        /// Not part of the JSON, so after deserialization it stays null until Initialize is called.
        /// Until then both ExecuteAction overloads do nothing past argument checks.
        /// </summary>
        [JsonIgnore]
        private Action<IEnumerable<IComponent>, IReleaseManager, ICompanySettings> fileAction;
        #endregion

        #region Methods
        public void Initialize()
        {
            fileAction = PdmStateChangedActionFactory.CreateToCynoviaAction(MethodToInvoke);
        }

        /// <summary>
        /// The single-file overload wraps the file in a one-item list and skips the Cynovia ID
        /// checks done by the list overload.
        /// </summary>
        public void ExecuteAction(IComponent file, IReleaseManager releaseManager, ICompanySettings companySettings)
        {
            file = file ?? throw new ArgumentNullException(nameof(file));
            releaseManager = releaseManager ?? throw new ArgumentNullException(nameof(releaseManager));
            companySettings = companySettings ?? throw new ArgumentNullException(nameof(companySettings));

            List<IComponent> newFileList = new List<IComponent>() { file };
            fileAction?.Invoke(newFileList , releaseManager, companySettings);
        }
        public void ExecuteAction(IEnumerable<IComponent> files, IReleaseManager releaseManager, ICompanySettings companySettings)
        {
            files = files ?? throw new ArgumentNullException(nameof(files));
            releaseManager = releaseManager ?? throw new ArgumentNullException(nameof(releaseManager));
            companySettings = companySettings ?? throw new ArgumentNullException(nameof(companySettings));

            // The outer test catches any null file or null ID. The inner tests then pick the more
            // specific message, checking for a null Document first so an unresolved part isn't
            // reported as a missing CPN.
            if (files.Any(f => f?.ActiveConfiguration.Metadata.ID == null))
            {
                if (files.Any(f => f?.Document == null))
                {
                    throw new Exception("Document Object was null for a file, please ensure all parts are in resolved state in solidworks");
                }
                if (files.Any(f => f?.ActiveConfiguration.Metadata.ID == null))
                {
                    throw new Exception("Cynovia ID was null for a file, please ensure all parts have a corresponding Cynovia CPN");
                }
                throw new ArgumentNullException(nameof(files));
            }

            fileAction?.Invoke(files, releaseManager, companySettings);
        }  
        #endregion

    }
}

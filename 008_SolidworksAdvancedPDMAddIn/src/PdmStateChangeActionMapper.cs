/*
 * Base class that loads and runs the rules tying a PDM state transition to a Cynovia action.
 * Initialize reads PdmStateChangedActions.txt from the user's application data folder. If the file
 * is missing, it writes the subclass's DefaultStates there and uses them. Each rule is initialized
 * and keyed by its StatusChangedActionKey. FindAndExecute looks up a transition and, if a rule
 * exists, runs its action on the given files; unmatched transitions are ignored.
 */
using Newtonsoft.Json;
using NLog;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm.StateMachine;
using PLM_CAD.Core.Models.Release;
using PLM_CAD.Core.Models.Settings;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace SolidworksAdvancedPDMAdd_In
{
    public abstract class PdmStateChangeActionMapper
    {
        #region Fields
        /// <summary>
        /// Empty until Initialize runs; every lookup before then misses silently.
        /// </summary>
        private Dictionary<StatusChangedActionKey, PdmFileStateChangeToActionMap> states = new Dictionary<StatusChangedActionKey, PdmFileStateChangeToActionMap>();
        public ILogger Logger = LogManager.GetCurrentClassLogger();
        #endregion
        /// <summary>
        /// Used only when the config file does not exist yet, both as the content written to disk
        /// and as the rules for this session.
        /// </summary>
        public abstract List<PdmFileStateChangeToActionMap> DefaultStates { get;}
        #region Constructors
        #endregion
        #region Methods
        public void Initialize()
        {
            ReadConfig();
        }

        /// <summary>
        /// Goes through the single-file ExecuteAction, which does not check Cynovia IDs the way the
        /// list overload does.
        /// </summary>
        public void FindAndExecute(IComponent component, StatusChangedActionKey actionKey, IReleaseManager releaseManager, ICompanySettings companySettings)
        {
            if (states.TryGetValue(actionKey, out var map))
            {
                map.ExecuteAction(component, releaseManager, companySettings);
            }
        }

        public void FindAndExecute(List<IComponent> pdmFiles, StatusChangedActionKey actionKey, IReleaseManager releaseManager, ICompanySettings companySettings)
        {
            if(states.TryGetValue(actionKey, out var map))
            {
                Logger.Info($"Action Key with initial State: {map.StatusChangedActionKey.InitialState} , and New State: {map.StatusChangedActionKey.NewState} , found with action: {map.MethodToInvoke}");
                map.ExecuteAction(pdmFiles, releaseManager, companySettings);
            }
        }
       
        private void ReadConfig()
        {
            try
            {
                string cynoviaDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Cynovia Labs","Cynovia Labs SOLIDWORKS Add-In-V2");
                if (!Directory.Exists(cynoviaDir))
                {
                   Directory.CreateDirectory(cynoviaDir);
                }
                List<PdmFileStateChangeToActionMap> configOptions = DefaultStates;
                var filePath = Path.Combine(cynoviaDir, "PdmStateChangedActions.txt");
                if (File.Exists(filePath))
                {
                    var text = File.ReadAllText(filePath);
                    configOptions = JsonConvert.DeserializeObject<List<PdmFileStateChangeToActionMap>>(text);
                }
                else
                {
                    string json = JsonConvert.SerializeObject(configOptions, Formatting.Indented);
                    File.WriteAllText(filePath, json);
                }
                foreach (var configOption in configOptions)
                {
                    // Binds the delegate before the rule is stored. A MethodToInvoke with no
                    // factory case throws here and ends in the catch, dropping that rule and all
                    // after it.
                    configOption.Initialize();
                    // A duplicate transition key makes Add throw. Rules added before it are kept
                    // and later ones are lost.
                    states.Add(configOption.StatusChangedActionKey, configOption);
                }
            }
            catch (Exception ex)
            {
                // Failures are shown and logged but not rethrown, so the add-in continues with a
                // partial or empty rule set.
                var errorMessage = $"Error Reading PdmStateChangedActions.txt: {ex.Message} Stack Trace: {ex.StackTrace}";
                MessageBox.Show(errorMessage);
                Logger.Error(errorMessage);
            }
        }
        #endregion
    }
}

/*
 * Loads rules that say which PDM state to move a file into when a Cynovia ECO action happens, and
 * applies them. Initialize reads CynoviaStateChangedActions.txt from the user's application data
 * folder. Each entry is keyed by its CynoviaEcoActionKey. FindAndSetState then looks up the key
 * and calls SetState on the component's PDM file. Initialize must run first, or every lookup
 * misses and nothing changes.
 */
using Newtonsoft.Json;
using NLog;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm.StateMachine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace SolidworksAdvancedPDMAdd_In
{
    public class CynoviaStateChangeActionMapper
    {
        #region Fields
        /// <summary>
        /// Filled only by ReadConfig, so it stays empty until Initialize is called.
        /// </summary>
        private Dictionary<CynoviaEcoActionKey, CynoviaStateChangeToActionMap> states = new Dictionary<CynoviaEcoActionKey, CynoviaStateChangeToActionMap>();
        public ILogger Logger = LogManager.GetCurrentClassLogger();
        #endregion
        #region Methods
        public bool IsValidAction(CynoviaEcoActionKey actionKey) => states.ContainsKey(actionKey);

        public void Initialize()
        {
            ReadConfig();
        }
        public void FindAndSetState(Dictionary<CynoviaEcoActionKey,IComponent> fileActions)
        {
            foreach (var fileAction in fileActions)
            {
                FindAndSetState(fileAction.Key, fileAction.Value);
            }
        }
        /// <summary>
        /// Does nothing when the component, its document or its PDM file is null, or when the key
        /// has no rule.
        /// </summary>
        public void FindAndSetState(CynoviaEcoActionKey actionKey, IComponent component)
        {
            if (component?.Document?.PdmFile == null)
            {
                return;
            }
            if (states.TryGetValue(actionKey, out var map))
            {
                if (component != null)
                {
                    component.Document?.PdmFile?.SetState(map.NewStateName);
            }
        }
        }

        private void ReadConfig()
        {
            try
            {
                // The folder is created so that the default file can be written on first run.
                string cynoviaDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Cynovia Labs", "Cynovia Labs SOLIDWORKS Add-In-V2");
                if (!Directory.Exists(cynoviaDir))
                {
                    Directory.CreateDirectory(cynoviaDir);
                }
                List<CynoviaStateChangeToActionMap> configOptions = new List<CynoviaStateChangeToActionMap>();
                var filePath = Path.Combine(cynoviaDir, "CynoviaStateChangedActions.txt");
                if (File.Exists(filePath))
                {
                    var text = File.ReadAllText(filePath);
                    configOptions = JsonConvert.DeserializeObject<List<CynoviaStateChangeToActionMap>>(text);
                }
                else
                {
                    // On first run an empty JSON list is written, which leaves the user a file to
                    // edit and leaves no rules active for this session.
                    string json = JsonConvert.SerializeObject(configOptions, Formatting.Indented);
                    File.WriteAllText(filePath, json);
                }
                foreach (var configOption in configOptions)
                {
                    // A repeated EcoActionKey makes Add throw, which lands in the catch below.
                    // Entries added before it stay in the dictionary and later ones are lost. A
                    // file holding only null gives a null list and also ends in the catch.
                    states.Add(configOption.EcoActionKey, configOption);
                }
            }
            catch (Exception ex)
            {
                // A read or parse failure is shown to the user and logged, and is not rethrown, so
                // the add-in keeps running with whatever rules were added.
                string message = $"Error Reading CynoviaStateChangedActions.txt: {ex.Message} Stack Trace: {ex.StackTrace}";
                MessageBox.Show(message, "Read Config Error");
                Logger.Error(message);
            }
        }
        #endregion
    }
}

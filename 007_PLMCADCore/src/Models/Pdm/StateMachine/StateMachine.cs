/*
 * Key and mapping types for PDM state transitions. An ECO key combines approval, workflow state
 * and component status; the map pairs that key with a target state name; and the status key
 * records the initial and new state. The keys are structs with readonly fields, so default struct
 * equality compares them field by field, which lets them serve as dictionary keys.
 */
using Newtonsoft.Json;

namespace PLM_CAD.Core.Models.Pdm.StateMachine
{
    public struct CynoviaEcoActionKey
    {
        public CynoviaEcoActionKey(bool isApproved, string workflowState, string componentStatus)
        {
            IsApproved = isApproved;
            WorkflowState = workflowState;
            ComponentStatus = componentStatus;
        }

        [JsonProperty("IsApproved")]
        public readonly bool IsApproved;
        [JsonProperty("WorkflowState")]
        public readonly string WorkflowState;
        [JsonProperty("ComponentStatus")]
        public readonly string ComponentStatus;
    }

    /// <summary>
    /// Links one ECO condition to the state name a file should move to.
    /// </summary>
    public class CynoviaStateChangeToActionMap
    {
        [JsonProperty("EcoActionKey")]
        public CynoviaEcoActionKey EcoActionKey { get; set; }
        [JsonProperty("NewStateName")]
        public string NewStateName { get; set; }
    }

    public struct StatusChangedActionKey
    {
        public StatusChangedActionKey(string currentStatusName, string newStatusName)
        {
            InitialState = currentStatusName;
            NewState = newStatusName;
        }

        [JsonProperty("InitialState")]
        public readonly string InitialState;
        [JsonProperty("NewState")]
        public readonly string NewState;
    }

}

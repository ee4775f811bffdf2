using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Pdm.StateMachine;
using System.Collections.Generic;

namespace SolidworksAdvancedPDMAdd_In
{
    public class SolidworksPdmStateChangeActionMapper : PdmStateChangeActionMapper
    {
        /// <summary>
        /// The getter builds a new list on every read, so changes made to a returned list are not
        /// kept.
        /// </summary>
        public override List<PdmFileStateChangeToActionMap> DefaultStates
        {
            get => new List<PdmFileStateChangeToActionMap>()
            {
                new PdmFileStateChangeToActionMap()
                {
                    // Each entry pairs a from-state and to-state vault transition with the action
                    // to run; both transitions here open a draft ECO in the service.
                    StatusChangedActionKey = new StatusChangedActionKey("Under Change", "Change Pending Approval"),
                    MethodToInvoke = ToCynoviaActions.OpenDraftEco
                },
                new PdmFileStateChangeToActionMap()
                {
                    StatusChangedActionKey = new StatusChangedActionKey("Under Editing", "Waiting for Approval"),
                    MethodToInvoke = ToCynoviaActions.OpenDraftEco
                }
            };
        }
    }
}

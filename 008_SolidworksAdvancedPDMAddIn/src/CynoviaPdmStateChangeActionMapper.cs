/*
 * Provides an empty default mapping list, so when no PdmStateChangedActions.txt exists an empty
 * JSON list is written and no PDM state change triggers a Cynovia action.
 */
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm.StateMachine;
using PLM_CAD.Core.Models.Release;
using PLM_CAD.Core.Models.Settings;
using System.Collections.Generic;

namespace SolidworksAdvancedPDMAdd_In
{
    public class CynoviaPdmStateChangeActionMapper : PdmStateChangeActionMapper
    {
        public override List<PdmFileStateChangeToActionMap> DefaultStates => new List<PdmFileStateChangeToActionMap>();
    }
}

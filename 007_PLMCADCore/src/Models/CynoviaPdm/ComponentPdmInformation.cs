/*
 * Builds get-only records of a component's PDM data (ids, last action time, last actor and lock
 * owner) from either of two GraphQL shapes. A Component holds that data under cad.pdm and carries
 * its own id. A PdmComponent is the PDM record itself and reaches the component id through root.
 * The static GetComponentPdmInformation overloads map a sequence of either shape to these records.
 */
using System;
using System.Collections.Generic;
using PLM_CAD.Core.Models.Pdm;
using GraphQLCodeGen.Types;
using PdmActor = PLM_CAD.Core.Models.Pdm.PdmActor;

namespace PLM_CAD.Core.Models.CynoviaPdm
{
    public class ComponentPdmInformation
    {
        public ComponentPdmInformation(Component component)
        {
            ComponentId = component.id;
            ComponentPdmId = component.cad.pdm.id;
            LastActionAt = component.cad.pdm.lastActionAt;
            LastActor = new PdmActor(component.cad.pdm.lastActor);
            LockOwner = new PdmActor(component.cad.pdm.lockOwner);
        }

        public ComponentPdmInformation(PdmComponent pdmComponent)
        {            
            // The argument is the PDM record itself, so ComponentId comes from root.id and
            // ComponentPdmId from the record's own id.
            ComponentId = pdmComponent.root.id;
            ComponentPdmId = pdmComponent.id;
            LastActionAt = pdmComponent.lastActionAt;
            LastActor = new PdmActor(pdmComponent.lastActor);
            LockOwner = new PdmActor(pdmComponent.lockOwner);
        }

        public string ComponentId { get; }
        public string ComponentPdmId { get; }
        public ComponentPdmState PdmState { get; }
        public DateTime LastActionAt { get; }
        public PdmActor LastActor { get; }
        public PdmActor LockOwner { get; }

        public static IEnumerable<ComponentPdmInformation> GetComponentPdmInformation(IEnumerable<Component> componentsByIdsWrapper)
        {
            // Iteration is deferred, so nothing is read until the caller enumerates. A null entry
            // yields nothing, so [a, null, b] gives two results.
            foreach (var c in componentsByIdsWrapper)
            {
                if (c == null) continue;

                yield return new ComponentPdmInformation(c);
            }
        }

        public static IEnumerable<ComponentPdmInformation> GetComponentPdmInformation(IEnumerable<PdmComponent> componentsByIdsWrapper)
        {
            foreach (var c in componentsByIdsWrapper)
            {
                if (c == null) continue;

                yield return new ComponentPdmInformation(c);
            }
        }

        private static ComponentPdmState GetPdmState(GraphQLCodeGen.Types.PdmActor lockOwner, PdmPermissions pdmPermissions)
        {
            return ComponentPdmState.CheckedIn;
        }

    }
}

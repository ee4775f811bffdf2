/*
 * A Prism pub/sub event that carries an IComponent payload.
 */
using PLM_CAD.Core.Models.Components;
using Prism.Events;

namespace PLM_CAD_NX.Events
{
    public class ComponentOpened : PubSubEvent<IComponent>
    {
    }
}

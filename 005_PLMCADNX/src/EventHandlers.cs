/*
 * Empty placeholder class; it has no members and its constructor sets nothing.
 */
using NXOpen;

namespace PLM_CAD_NX
{
    public class EventHandlers
    {
        public EventHandlers()
        {
        }
    }
}

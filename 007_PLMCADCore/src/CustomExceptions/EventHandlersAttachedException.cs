/*
 * Parameterless exception type, raised without a message or inner exception.
 */
using System;

namespace PLM_CAD.Core.CustomExceptions
{
  public class EventHandlersAttachedException : Exception
  {
    public EventHandlersAttachedException() { }
  }
}

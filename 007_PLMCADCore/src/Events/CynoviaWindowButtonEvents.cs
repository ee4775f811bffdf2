/*
 * Payload-less Prism events named for signing out and signing in.
 */
using Prism.Events;

namespace PLM_CAD.Core.Events
{
  public class Signedout : PubSubEvent
  {
  }
  public class SignedIn : PubSubEvent
  {
  }
}

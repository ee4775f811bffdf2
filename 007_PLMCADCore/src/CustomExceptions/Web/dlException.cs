/*
 * A message-only base exception with three subclasses, so callers can catch dlException for all of
 * them or one subclass for a single case; CreateAnalytics throws ClientNotConnectedException.
 */
using System;

namespace PLM_CAD.Core.CustomExceptions.Web
{

  public class dlException : Exception
  {
    public dlException(string message) : base(message) { }

  }

  public class ClientNotConnectedException : dlException
  {
    public ClientNotConnectedException(string message) : base(message) { }

  }

  public class ExpiredSessionException : dlException
  {
    public ExpiredSessionException(string message) : base(message) { }
  }

  public class IncorrectAccessTokenException : dlException
  {
    public IncorrectAccessTokenException(string message) : base(message) { }
  }
}

/*
 * Exception that passes only a caller-supplied message to its base.
 */
using System;

namespace PLM_CAD.Core.CustomExceptions.GraphQl
{
  public class UnexpectedResponseException : Exception
  {
    public UnexpectedResponseException(string message) : base(message)
    {
    }
  }
}

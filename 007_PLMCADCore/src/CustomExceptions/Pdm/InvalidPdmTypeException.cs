/*
 * Exception that passes only a caller-supplied message to its base.
 */
using System;

namespace PLM_CAD.Core.CustomExceptions.Pdm
{
  public class InvalidPdmTypeException : Exception
  {
    public InvalidPdmTypeException(string message) : base(message)
    {
    }
  }
}

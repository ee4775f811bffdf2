using System;

namespace PLM_CAD.Core.CustomExceptions.Pdm
{
  /// <summary>
  /// Thrown when a hosted-PDM check-in could not upload its files; the inner exception tells why.
  /// </summary>
  public class FileUploadFailedException : Exception
  {
    public FileUploadFailedException(string message, Exception innerException) : base(message, innerException)
    {
    }
  }
}

using System;
using System.Threading.Tasks;

namespace PLM_CAD.Core.Extensions
{
  /// <summary>
  /// Helpers for running tasks without awaiting them at the call site.
  /// </summary>
  public static class TaskExtensions
  {
    /// <summary>
    /// https://msdn.microsoft.com/en-us/magazine/jj991977.aspx
    /// </summary>
    /// <param name="task">The task.</param>
    /// <param name="onException">The action to invoke if the task threw an exception.</param>
    /// <param name="continueOnCapturedContext">if set to <c>true</c> to attempt to marshal the continuation back to the original context captured.</param>
    public static async void FireAndForget(this Task task, Action<Exception> onException = null, bool continueOnCapturedContext = false)
    {
      try
      {
        // With the default of false, the continuation and any handler call may run on a
        // thread-pool thread, not the UI thread.
        await task.ConfigureAwait(continueOnCapturedContext);
      }
      catch (Exception ex) when (onException != null)
      {
        onException.Invoke(ex);
      }
      catch (Exception)
      {
        // With no handler, the exception leaves an async void method and is raised on the captured
        // context or the thread pool. It is not returned to the caller.
        throw;
      }
    }
  }
}

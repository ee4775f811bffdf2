using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System;
using System.Windows;

namespace PLM_CAD.Core.Helpers
{
    /// <summary>
    /// Runs callbacks as each task finishes, not in the order the tasks were given.
    /// </summary>
    public static class TaskHelper
    {
        /// <summary>
        /// This method will process the tasks as the get completed and give the resulting object to the provided onTaskCompleted action.
        /// In addition, errors are passed to a optional delegate to the error handler (that should at least log.Error(ex))
        /// and result in a success call to onFinally.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="U"></typeparam>
        /// <param name="tasks"></param>
        /// <param name="onTaskCompleted"></param>
        /// <param name="onIndividualTaskError"></param>
        /// <param name="onFinally"></param>
        /// <param name="onAllTasksCompleted"></param>
        /// <returns></returns>
        public static async Task ProcessTasks<T, U>(IEnumerable<ItemTask<ItemTaskResult<T, U>>> tasks, Func<ItemTaskResult<T, U>, Task> onTaskCompleted, Action<Exception> onIndividualTaskError = null, Action<U> onFinally = null, Action onAllTasksCompleted = null)
        {
            // Create a list of tasks to keep track of which ones are remaining
            var taskList = tasks.ToList();

            while (taskList.Any())
            {
                // Wait for any task to complete
                var completedTask = await Task.WhenAny(taskList.Select(t => t.Task));
                // Find the corresponding task with its item
                var taskWithItem = taskList.First(t => t.Task == completedTask);
                // Remove the completed task from the list
                taskList.Remove(taskWithItem);

                try
                {
                    // Get the result and invoke the callback on the UI thread
                    var result = await completedTask;
                    // Needs a running WPF application; the callback starts on the UI thread and is
                    // awaited to its end, and an exception thrown by the callback is caught below
                    // as a task error.
                    await Application.Current.Dispatcher.Invoke(() => onTaskCompleted(result));
                }
                catch (Exception ex)
                {

                    onIndividualTaskError?.Invoke(ex);

                }
                finally
                {

                    // Runs whether the task succeeded or failed, and receives the inner item of
                    // the wrapper's Item.
                    onFinally?.Invoke(taskWithItem.Item.Item);
                }
            }

            // Reached even when every task failed; with an empty input it is called straight away.
            onAllTasksCompleted?.Invoke();
        }
    }

    public class ItemTask<T>
    {
        public Task<T> Task { get; set; }
        public T Item { get; set; }
    }

    public class ItemTaskResult<TResult, TItem>
    {
        public TResult Results { get; set; }
        public TItem Item { get; set; }
    }
}

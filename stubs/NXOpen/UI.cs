// Stand-in for the CAD program's NX Open API (the user interface and selection); it is not the real library.
// Only the members this repo's callers use, written from those callers; bodies do simple in-memory work.
using System;
using System.Collections.Generic;

namespace NXOpen
{
    public class UI
    {
        private static readonly UI ui = new UI();

        public static UI GetUI() => ui;

        public NXMessageBox NXMessageBox { get; } = new NXMessageBox();
        public Selection SelectionManager { get; } = new Selection();
    }

    public class NXMessageBox
    {
        public enum DialogType { Error }

        /// <summary>Writes the message to the error output, as there is no window to show it in.</summary>
        public void Show(string title, DialogType type, string message) => Console.Error.WriteLine($"{title} ({type}): {message}");
    }

    /// <summary>The selection in the graphics window; a change is reported to the active subscribers.</summary>
    public class Selection
    {
        private readonly List<SelectionSubscriber> subscribers = new List<SelectionSubscriber>();

        public SelectionSubscriber CreateSelectionSubscriber()
        {
            var subscriber = new SelectionSubscriber();
            subscribers.Add(subscriber);
            return subscriber;
        }

        /// <summary>What the user does in the graphics window: clears, deselects and selects objects.</summary>
        public void ChangeSelection(bool clearAll, TaggedObject[] deselectedObjects, TaggedObject[] selectedObjects)
        {
            foreach (var subscriber in subscribers.ToArray())
            {
                if (subscriber.IsActive())
                {
                    subscriber.Callbacks.ForEach(callback => callback(clearAll, deselectedObjects, selectedObjects));
                }
            }
        }
    }

    public class SelectionSubscriber
    {
        public delegate void OnSelectionChangeCallback(bool clearAll, TaggedObject[] deselectedObjects, TaggedObject[] selectedObjects);

        internal readonly List<OnSelectionChangeCallback> Callbacks = new List<OnSelectionChangeCallback>();
        private bool active = true;

        public void RegisterOnSelectionChangeCallback(OnSelectionChangeCallback callback) => Callbacks.Add(callback);
        public bool IsActive() => active;
        public void Activate() => active = true;
    }
}

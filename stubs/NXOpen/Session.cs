// Stand-in for the CAD program's NX Open API (the session and its managers); it is not the real library.
// Only the members this repo's callers use, written from those callers; bodies do simple in-memory work.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace NXOpen
{
    /// <summary>The running CAD session: its parts, managers and preferences.</summary>
    public class Session
    {
        private static readonly Session session = new Session();

        public enum LibraryUnloadOption { AtTermination }

        public static Session GetSession() => session;

        public PartCollection Parts { get; } = new PartCollection();
        public UpdateManager UpdateManager { get; } = new UpdateManager();
        public SessionPreferences Preferences { get; } = new SessionPreferences();

        /// <summary>
        /// Loads the library from its path and calls the public static method of that name, in the
        /// named class or, with no class name, the first class that has it. Any failure is an NXException.
        /// </summary>
        public object Execute(string libraryName, string className, string methodName, object[] parameters)
        {
            try
            {
                var assembly = Assembly.LoadFrom(libraryName);
                var types = className != null ? new[] { assembly.GetType(className, true) } : assembly.GetTypes();
                var method = types.Select(t => t.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static)).First(m => m != null);
                return method.Invoke(null, parameters);
            }
            catch (Exception ex)
            {
                throw new NXException((ex as TargetInvocationException)?.InnerException?.Message ?? ex.Message);
            }
        }
    }

    public class NXException : Exception
    {
        public NXException(string message) : base(message) { }
    }

    /// <summary>Objects the current update deletes; deleting a component takes it out of its assembly.</summary>
    public class UpdateManager
    {
        private readonly List<TaggedObject> deleteList = new List<TaggedObject>();

        public void AddToDeleteList(TaggedObject taggedObject)
        {
            deleteList.Add(taggedObject);
            (taggedObject as Assemblies.Component)?.Remove();
        }

        public TaggedObject[] GetObjectsOnDeleteList() => deleteList.ToArray();
    }

    public class SessionPreferences
    {
        public MeasurePrefsBuilder CreateMeasurePrefsBuilder() => new MeasurePrefsBuilder();
    }

    public class MeasurePrefsBuilder
    {
        public enum JaMeasurePrefsInfoUnit { WeightAndMassUnits }

        public JaMeasurePrefsInfoUnit InfoUnits { get; set; }
        public bool ShowValueOnlyToggle { get; set; }
        public bool ConsoleOutput { get; set; }
    }

    public static class Update
    {
        public enum Option { Now }
    }

    /// <summary>The session's text output window.</summary>
    public class ListingWindow
    {
    }
}

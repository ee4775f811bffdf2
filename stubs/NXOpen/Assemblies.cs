// Stand-in for the CAD program's NX Open API (assemblies); it is not the real library.
// Only the members this repo's callers use, written from those callers; bodies do simple in-memory work.
using System.Collections.Generic;
using System.Linq;

namespace NXOpen.Assemblies
{
    /// <summary>
    /// The component tree of a part, known by the part's tag; it has a root component once a
    /// component is added.
    /// </summary>
    public class ComponentAssembly : TaggedObject
    {
        private readonly Part owner;

        internal ComponentAssembly(Part owner)
        {
            this.owner = owner;
            Tag = owner.Tag;
        }

        public Component RootComponent { get; private set; }

        /// <summary>Adds a component that uses the part, under the parent or else under the root.</summary>
        public Component AddComponent(Part part, Component parent = null)
        {
            RootComponent ??= new Component(owner, null);
            var component = new Component(part, parent ?? RootComponent);
            component.Parent.children.Add(component);
            return component;
        }
    }

    /// <summary>One use of a part in an assembly.</summary>
    public class Component : NXObject
    {
        internal readonly List<Component> children = new List<Component>();

        internal Component(Part prototype, Component parent)
        {
            Prototype = prototype;
            Parent = parent;
        }

        public Part Prototype { get; }
        internal Component Parent { get; private set; }

        public Component[] GetChildren() => children.ToArray();

        internal IEnumerable<Component> Descendants() => children.SelectMany(c => new[] { c }.Concat(c.Descendants()));

        internal void Remove()
        {
            Parent?.children.Remove(this);
            Parent = null;
        }
    }
}

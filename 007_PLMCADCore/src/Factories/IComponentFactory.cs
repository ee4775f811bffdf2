    namespace PLM_CAD.Core.Factories
    {
        using PLM_CAD.Core.Models.Components;
        using Unity;

        /// <summary>
        /// Component Factory Interface with delegate to inject a IComponent in the DI container.
        /// </summary>
        public interface IComponentFactory
        {
            /// <summary>
            /// Container through which created components are resolved from the Unity DI container.
            /// </summary>
            IUnityContainer Container { get; }

            /// <summary>
            /// Creates a drawing document using solidworks.
            /// </summary>
            /// <param name="path">Path where to save the file.</param>
            /// <param name="fileName">Name of the files.</param>
            bool CreateDrawingDocument(string path, string fileName);
        }
    }

/*
 * Subclass of the core ComponentFactory that only forwards the Unity container to its base.
 */
using PLM_CAD.Core.Factories;
using Unity;

namespace PLM_CAD_NX.Factories
{
    public class NxComponentFactory : ComponentFactory
    {
        public NxComponentFactory(IUnityContainer container) : base(container)
        {

        }
    }
}

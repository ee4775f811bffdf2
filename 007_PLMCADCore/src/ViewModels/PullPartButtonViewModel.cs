/*
 * Holds no state or behaviour beyond a parameterless constructor.
 */
namespace PLM_CAD.Core.ViewModels
{
    public class PullPartButtonViewModel
    {
        public PullPartButtonViewModel()
        {

        }
    }
}

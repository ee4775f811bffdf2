using System.Windows.Controls;
using System.Windows.Shapes;

namespace PLM_CAD.Core.Models.Buttons
{
    /// <summary>
    /// Plain data with no change notification, so the view does not update when these properties
    /// are edited after binding.
    /// </summary>
    public class HeaderButtonModel
    {
        // This Path needs to point to the image used to show the button
        public string ImagePath { get; set; }

        public string Title { get; set; }
    }
}

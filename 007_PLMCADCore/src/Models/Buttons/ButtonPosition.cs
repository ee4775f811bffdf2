/*
 * Holds a button's placement as a WPF Point plus its height and width, all settable after
 * construction.
 */
using System.Windows;

namespace PLM_CAD.Core.Models.Buttons
{
    public class ButtonPosition
    {
        public ButtonPosition(System.Windows.Point position, double height, double width)
        {
            this.Position = position;
            this.Height = height;
            this.Width = width;
        }

        public Point Position { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
    }
}

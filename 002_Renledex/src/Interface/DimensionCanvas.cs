using System.Windows;
using System.Windows.Controls;

namespace Renledex.Interface
{
    /// <summary>
    /// The fields are public and start at zero, except dimensions, which defaults to 24 on every
    /// side.
    /// </summary>
    public class DimensionCanvas : Canvas
    {
        public Thickness dimensions = new Thickness(24);

        // cx is the X adjustment to the center
        public double cx;

        // cy is the Y adjustment to the center
        public double cy;

        // dx is equivalent to mm
        public double dx;

        // dy is equivalent to mm
        public double dy;

        // sx is the horizontal multipler for the window
        public double sx;

        // sy is the vertical multiplier for the window
        public double sy;
    }
}

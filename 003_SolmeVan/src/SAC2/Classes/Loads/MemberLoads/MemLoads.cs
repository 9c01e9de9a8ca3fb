using System.Collections.Generic;

namespace SAC2.Classes.Loads.MemberLoads
{
    /// <summary>
    /// Member load tables. Pointer rows: local, global and projected table rows, then the others
    /// row (-1 for none). Every table row given by a pointer -1 is absent.
    /// </summary>
    public class MemLoads
    {
        public int[,] Pointer;
        public MemLoadSet local = new MemLoadSet();
        public MemLoadSet @global = new MemLoadSet();
        public MemLoadSet projected = new MemLoadSet();
        public MemOtherLoads others = new MemOtherLoads();
    }

    /// <summary>
    /// Pointer columns: Uniform row, Trapezoidal, Point and Moment pointer rows (projected loads
    /// use the first two). Uniform rows hold three components. The lists hold groups of start
    /// fraction, start value, end fraction, end value (trapezoids) or fraction, value (points and
    /// moments); fractions run from the i end.
    /// </summary>
    public class MemLoadSet
    {
        public int[,] Pointer;
        public double[,] Uniform;
        public LoadStruct Trapezoidal;
        public LoadStruct Point;
        public LoadStruct Moment;
    }

    /// <summary>
    /// Pointer columns: self weight, Temp row, Strain row. Temp rows: uniform change, change across
    /// the depth (local y) and across the width (local z). Strain rows: axial, shear y, shear z,
    /// twist, curvature y, curvature z, all constant along the member.
    /// </summary>
    public class MemOtherLoads
    {
        public int[,] Pointer;
        public double[,] Temp;
        public double[,] Strain;
    }
}

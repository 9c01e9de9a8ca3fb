using System;
using System.Collections.Generic;
using System.Linq;

namespace Renledex.Reinforcement
{
    /// <summary>
    /// Standard bar sizes, nominal diameters (in) and areas (in²). US bars are named by number
    /// (#4), metric bars by their diameter in mm (ASTM A615M), Canadian bars by their M size.
    /// </summary>
    public static class Rebar
    {
        // size, diameter (in), area (in²)
        static readonly double[,] us = { { 3, 0.375, 0.11 }, { 4, 0.5, 0.2 }, { 5, 0.625, 0.31 }, { 6, 0.75, 0.44 }, { 7, 0.875, 0.6 }, { 8, 1.0, 0.79 }, { 9, 1.128, 1.0 }, { 10, 1.27, 1.27 }, { 11, 1.41, 1.56 }, { 14, 1.693, 2.25 }, { 18, 2.257, 4.0 } };
        // size, diameter (mm), area (mm²)
        static readonly double[,] metric = { { 10, 9.5, 71 }, { 13, 12.7, 129 }, { 16, 15.9, 199 }, { 19, 19.1, 284 }, { 22, 22.2, 387 }, { 25, 25.4, 510 }, { 29, 28.7, 645 }, { 32, 32.3, 819 }, { 36, 35.8, 1006 }, { 43, 43.0, 1452 }, { 57, 57.3, 2581 } };
        static readonly double[,] canadian = { { 10, 11.3, 100 }, { 15, 16.0, 200 }, { 20, 19.5, 300 }, { 25, 25.2, 500 }, { 30, 29.9, 700 }, { 35, 35.7, 1000 }, { 45, 43.7, 1500 }, { 55, 56.4, 2500 } };

        static double[,] Table(Specification spec) => spec == Specification.US ? us : spec == Specification.Metric ? metric : canadian;

        /// <summary>
        /// The sizes of a specification in ascending order.
        /// </summary>
        public static List<double> BarSizes(Specification spec)
        {
            var table = Table(spec);
            return Enumerable.Range(0, table.GetLength(0)).Select(i => table[i, 0]).ToList();
        }
        static double Lookup(Specification spec, double size, int column)
        {
            var table = Table(spec);
            for (int i = 0; i < table.GetLength(0); i++)
                if (table[i, 0] == size)
                    return spec == Specification.US ? table[i, column] : column == 1 ? table[i, 1].MM_IN() : table[i, 2].MM2_IN2();
            throw new ArgumentException("No " + spec + " bar of size " + size);
        }
        public static double Diameter(Specification spec, double size) => Lookup(spec, size, 1);
        public static double Area(Specification spec, double size) => Lookup(spec, size, 2);

        public static class UScustomary
        {
            public static double Diameter(double barSize) => Lookup(Specification.US, barSize, 1);
            /// <summary>
            /// Inside bend diameter of a standard hook: 6 bar diameters up to #8, 8 up to #11,
            /// 10 for #14 and #18.
            /// </summary>
            public static double BendDiameter(double barSize) => (barSize <= 8 ? 6 : barSize <= 11 ? 8 : 10) * Diameter(barSize);
        }
    }

    /// <summary>
    /// Base of reinforcement patterns, with the diameter (in) and area (in²) of one bar or wire.
    /// Mesh sizes are wire designations: W number (hundredths of in²) for US, area in mm² for
    /// metric.
    /// </summary>
    [Serializable]
    public abstract class AbstractReinforcement
    {
        public static double Area(Types type, Specification spec, double size) =>
            type == Types.Rebar ? Rebar.Area(spec, size) : spec == Specification.US ? Mesh.UScustomary.Area(size) : Mesh.Metric.Area(size);
        public static double Diameter(Types type, Specification spec, double size) =>
            type == Types.Rebar ? Rebar.Diameter(spec, size) : System.Math.Sqrt(4 * Area(type, spec, size) / System.Math.PI);
        public static double BendDiameter(Types type, Specification spec, double size) => Bend(Diameter(type, spec, size));
        /// <summary>
        /// Inside bend diameter of a standard hook: 6 bar diameters up to 1 in, 8 up to 1.41 in,
        /// else 10.
        /// </summary>
        protected static double Bend(double diameter) => (diameter <= 1.0 ? 6 : diameter <= 1.41 ? 8 : 10) * diameter;
    }
}

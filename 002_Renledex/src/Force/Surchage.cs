/*
 * Computes closed-form values at a point for a point load, a line load, a strip or distributed
 * load and a uniform load, then turns them into one resultant acting on a line segment. The value
 * functions work from the load's position and intensity and the point's X and Y offsets. Each
 * EqVer_ method except EqVer_UniformLoad samples one of them along the segment from pts[0] to
 * pts[1] as t runs from 0 to 1. Integration.Integrate gives the magnitude and Integration.Centroid
 * the parameter where it acts, which is mapped back to coordinates. The class holds no state.
 */
using System;
using Renledex.Math;
using Renledex.Geometry;

namespace Renledex.Force
{
    [Serializable]
    public class Surchage
    {
        /// <summary>
        /// Returns 2·q·l³/(π·(l²+d²)²), with l the load's Y minus the point's and d the load's X
        /// minus the point's. Example: zComponent 1, l = 1 and d = 0 give 2/π ≈ 0.637, and with d =
        /// 1 it falls to 2/(4π) ≈ 0.159. Both offsets zero gives 0/0, which is NaN.
        /// </summary>
        public static double LineLoad(PointLoad q, Point pt)
        {
            double l = (q.location.Y - pt.Y);
            double d = (q.location.X - pt.X);
            return 2 * q.zComponent * System.Math.Pow(l, 3) / 3.141592653589793 / System.Math.Pow(System.Math.Pow(l, 2) + System.Math.Pow(d, 2), 2);

        }

        /// <summary>
        /// Evaluates F(x) = (x − px)(3y² + 2(px − x)²) / (3y⁴(y² + (px − x)²)) at the end X and
        /// subtracts it at the start X, with (px, y) the point. The point's Y is used as is, not
        /// relative to the load, and y = 0 divides by zero. Example: ends at X 0 and 1 with the
        /// point at (0, 1) give F(1) = 5/6 and F(0) = 0, so the result is ≈ 0.833.
        /// </summary>
        public static double PerpLineLoad(DistributedLoad q, Point pt)
        {
            double x1, x2;
            x1 = q.startLoad.location.X;
            x2 = q.endLoad.location.X;
            return ((x2 - pt.X) * (3 * System.Math.Pow(pt.Y, 2) + 2 * System.Math.Pow(pt.X - x2, 2))) / (3 * System.Math.Pow(pt.Y, 4) * (System.Math.Pow(pt.Y, 2) + System.Math.Pow(pt.X - x2, 2))) - ((x1 - pt.X) * (3 * System.Math.Pow(pt.Y, 2) + 2 * System.Math.Pow(pt.X - x1, 2))) / (3 * System.Math.Pow(pt.Y, 4) * (System.Math.Pow(pt.Y, 2) + System.Math.Pow(pt.X - x1, 2)));
        }

        /// <summary>
        /// For r &gt; 0 this equals 3P·r³/(2π(r² + dx²)^2.5), with r the load's Y minus the
        /// point's. Example: P = 1, r = 1 and dx = 0 give 3/(2π) ≈ 0.477. r = 0 divides by zero.
        /// </summary>
        public static double ConcentratedLoad(PointLoad P, Point pt)
        {
            double a = 3.0 * P.zComponent;
            double r = P.location.Y - pt.Y;
            return a / (2 * 3.141592653589793 * r * r * System.Math.Pow(1 + System.Math.Pow((pt.X - P.location.X) / r, 2), 2.5));
        }

        /// <summary>
        /// Grows linearly with depth below the start point, and only the start load is read.
        /// Example: yComponent 10, start Y 2 and point Y 5 give 10·3 = 30.
        /// </summary>
        public static double UniformLoad(DistributedLoad P, Point pt)
        {
            double q, z, z0;
            z0 = P.startLoad.location.Y;
            q = P.startLoad.yComponent;
            z = pt.Y;
            return q * (z - z0);
        }

        /// <summary>
        /// Measures the point from the strip's centre, d horizontally and r vertically, with l =
        /// LengthX. Example: d = 0, r = 1 and l = 2 make the first angle atan(−1) = −π/4, shifted
        /// to 3π/4. Subtracting atan(1) = π/4 leaves π/2, and the last term 2·1·(−2/4) = −1 gives
        /// alpha = π/2 + 1. The result is therefore ≈ 0.818·zAverage.
        /// </summary>
        public static double StripLoad(DistributedLoad P, Point pt)
        {
            double l1 = 0.5 * (P.startLoad.location.X + P.endLoad.location.X);
            double z0 = 0.5 * (P.startLoad.location.Y + P.endLoad.location.Y);
            double d = pt.X - l1;
            double r = pt.Y - z0;
            double l = P.LengthX;
            double alpha;
            alpha = System.Math.Atan(r / (d - 0.5 * l));
            // Atan returns values in (−π/2, π/2). Adding π when the signs of r and d − 0.5·l
            // differ keeps this first angle in [0, π); only the first angle is adjusted.
            if (alpha < 0) alpha += 3.141592653589793;
            alpha -= System.Math.Atan(r / (d + 0.5 * l));
            alpha -= l * r * ((d * d - r * r - l * l / 4) / (d * d + r * r - l * l / 4 + l * l * r * r));
            alpha *= P.zAverage / 3.141592653589793;
            return alpha;
        }

        public static PointLoad EqVer_LineLoad(PointLoad q, Line ln)
        {
            // The values the delegate needs are packed into inputs so it captures no locals.
            // Indices 1..4 hold the wall line ends shifted so the load sits at the origin; the
            // load's position is added back below to place the resultant.
            double[] inputs = new double[5] { q.yComponent, ln.pts[0].X - q.location.X, ln.pts[1].X - q.location.X, ln.pts[0].Y - q.location.Y, ln.pts[1].Y - q.location.Y };

            // Integrates over t in [0, 1], with t = 0 at pts[0] and t = 1 at pts[1]. The load's
            // yComponent is fed in as the zComponent of a temporary PointLoad.
            double N = Integration.Integrate(0, 1, delegate (double[] ins, double t)
            {
                double yCom = ins[0], x1 = ins[1], x2 = ins[2], y1 = ins[3], y2 = ins[4];
                PointLoad p = new PointLoad(); p.zComponent = yCom;
                double t1 = (x2 - x1) * t + x1, t2 = (y2 - y1) * t + y1;
                Point loc = new Point(t1, t2);
                double v = LineLoad(p, loc);
                return v;
            }, inputs);

            // The centroid is read as a parameter t, so the resultant location below is the
            // segment point at t = Y, e.g. the midpoint for Y = 0.5.
            double Y = Integration.Centroid(0, 1, delegate (double[] ins, double t)
            {
                double yCom = ins[0], x1 = ins[1], x2 = ins[2], y1 = ins[3], y2 = ins[4];
                PointLoad p = new PointLoad(); p.zComponent = yCom;
                double t1 = (x2 - x1) * t + x1, t2 = (y2 - y1) * t + y1;
                Point loc = new Point(t1, t2);
                double v = LineLoad(p, loc);
                return v;
            }, inputs);

            PointLoad res = new PointLoad();
            res.zComponent = N;
            res.location.X = (inputs[2] - inputs[1]) * Y + inputs[1] + q.location.X;
            res.location.Y = (inputs[4] - inputs[3]) * Y + inputs[3] + q.location.Y;

            return res;
        }

        public static PointLoad EqVer_PerpLineLoad(DistributedLoad P, Line ln)
        {
            // Index 2 holds the load's centre X and index 3 its length len, as the delegate reads
            // them. Keep this slot order in step with the unpacking below.
            double[] inputs = new double[8]
            {
                P.yComponent, P.startLoad.location.Y, 0.5 * (P.startLoad.location.X + P.endLoad.location.X), P.endLoad.location.X - P.startLoad.location.X,
                ln.pts[0].X, ln.pts[1].X, ln.pts[0].Y, ln.pts[1].Y
            };

            double N = Integration.Integrate(0, 1, delegate (double[] ins, double t) {

                double yCom = ins[0], y = ins[1], xx = ins[2], len = ins[3],
                    x1 = ins[4], x2 = ins[5], y1 = ins[6], y2 = ins[7];

                // The temporary load is rebuilt with the same intensity at both ends, both ends at
                // the start load's Y, centred on ins[2] with width ins[3].
                DistributedLoad D = new DistributedLoad();
                PointLoad xP = new PointLoad(); xP.zComponent = yCom;
                D.StartLoad(xP); D.startLoad.location.X = xx - len * 0.5; D.startLoad.location.Y = y;
                D.EndLoad(xP); D.endLoad.location.X = xx + len * 0.5; D.endLoad.location.Y = y;

                double t1 = (x2 - x1) * t + x1, t2 = (y2 - y1) * t + y1;
                Point loc = new Point(t1, t2);
                double v = PerpLineLoad(D, loc);
                return v;
            }, inputs);

            double Y = Integration.Centroid(0, 1, delegate (double[] ins, double t) {

                double yCom = ins[0], y = ins[1], xx = ins[2], len = ins[3],
                    x1 = ins[4], x2 = ins[5], y1 = ins[6], y2 = ins[7];

                DistributedLoad D = new DistributedLoad();
                PointLoad xP = new PointLoad(); xP.zComponent = yCom;
                D.StartLoad(xP); D.startLoad.location.X = xx - len * 0.5; D.startLoad.location.Y = y;
                D.EndLoad(xP); D.endLoad.location.X = xx + len * 0.5; D.endLoad.location.Y = y;

                double t1 = (x2 - x1) * t + x1, t2 = (y2 - y1) * t + y1;
                Point loc = new Point(t1, t2);
                double v = PerpLineLoad(D, loc);
                return v;
            }, inputs);

            PointLoad res = new PointLoad();
            res.zComponent = N;
            // Line ends are used in absolute coordinates here, so no load position is added back,
            // unlike EqVer_LineLoad.
            res.location.X = (inputs[5] - inputs[4]) * Y + inputs[4];
            res.location.Y = (inputs[7] - inputs[6]) * Y + inputs[6];

            return res;
        }

        public static PointLoad EqVer_ConcentratedLoad(PointLoad P, Line ln)
        {
            // The line ends are shifted so the load sits at the origin. The load's position is
            // added back to the resultant location below.
            double[] inputs = new double[5] { P.yComponent, ln.pts[0].X - P.location.X, ln.pts[1].X - P.location.X, ln.pts[0].Y - P.location.Y, ln.pts[1].Y - P.location.Y };

            // Same sampling scheme as EqVer_LineLoad, evaluating ConcentratedLoad at each point.
            double N = Integration.Integrate(0, 1, delegate (double[] ins, double t)
            {
                double yCom = ins[0], x1 = ins[1], x2 = ins[2], y1 = ins[3], y2 = ins[4];
                PointLoad p = new PointLoad(); p.zComponent = yCom;
                double t1 = (x2 - x1) * t + x1, t2 = (y2 - y1) * t + y1;
                Point loc = new Point(t1, t2);
                double v = ConcentratedLoad(p, loc);
                return v;
            }, inputs);

            double Y = Integration.Centroid(0, 1, delegate (double[] ins, double t)
            {
                double yCom = ins[0], x1 = ins[1], x2 = ins[2], y1 = ins[3], y2 = ins[4];
                PointLoad p = new PointLoad(); p.zComponent = yCom;
                double t1 = (x2 - x1) * t + x1, t2 = (y2 - y1) * t + y1;
                Point loc = new Point(t1, t2);
                double v = ConcentratedLoad(p, loc);
                return v;
            }, inputs);

            PointLoad res = new PointLoad();
            res.zComponent = N;
            res.location.X = (inputs[2] - inputs[1]) * Y + inputs[1] + P.location.X;
            res.location.Y = (inputs[4] - inputs[3]) * Y + inputs[3] + P.location.Y;

            return res;
        }

        public static PointLoad EqVer_StripLoad(DistributedLoad P, Line ln)
        {
            // Same eight-slot layout as EqVer_PerpLineLoad: intensity, start Y, centre X, length,
            // then the line's two X ends and two Y ends.
            double[] inputs = new double[8]
            {
                P.yComponent, P.startLoad.location.Y, 0.5 * (P.startLoad.location.X + P.endLoad.location.X), P.endLoad.location.X - P.startLoad.location.X,
                ln.pts[0].X, ln.pts[1].X, ln.pts[0].Y, ln.pts[1].Y
            };

            double N = Integration.Integrate(0, 1, delegate (double[] ins, double t) {

                double yCom = ins[0], y = ins[1], xx = ins[2], len = ins[3],
                    x1 = ins[4], x2 = ins[5], y1 = ins[6], y2 = ins[7];

                DistributedLoad D = new DistributedLoad();
                PointLoad xP = new PointLoad(); xP.zComponent = yCom;
                D.StartLoad(xP); D.startLoad.location.X = xx - len * 0.5; D.startLoad.location.Y = y;
                D.EndLoad(xP); D.endLoad.location.X = xx + len * 0.5; D.endLoad.location.Y = y;

                double t1 = (x2 - x1) * t + x1, t2 = (y2 - y1) * t + y1;
                Point loc = new Point(t1, t2);
                // Each sample evaluates StripLoad for the rebuilt strip at the segment point for
                // t.
                double v = StripLoad(D, loc);
                return v;
            }, inputs);

            double Y = Integration.Centroid(0, 1, delegate (double[] ins, double t) {

                double yCom = ins[0], y = ins[1], xx = ins[2], len = ins[3],
                    x1 = ins[4], x2 = ins[5], y1 = ins[6], y2 = ins[7];

                DistributedLoad D = new DistributedLoad();
                PointLoad xP = new PointLoad(); xP.zComponent = yCom;
                D.StartLoad(xP); D.startLoad.location.X = xx - len * 0.5; D.startLoad.location.Y = y;
                D.EndLoad(xP); D.endLoad.location.X = xx + len * 0.5; D.endLoad.location.Y = y;

                double t1 = (x2 - x1) * t + x1, t2 = (y2 - y1) * t + y1;
                Point loc = new Point(t1, t2);
                double v = StripLoad(D, loc);
                return v;
            }, inputs);

            PointLoad res = new PointLoad();
            res.zComponent = N;
            // Absolute line coordinates again, so the resultant lands directly on the segment.
            res.location.X = (inputs[5] - inputs[4]) * Y + inputs[4];
            res.location.Y = (inputs[7] - inputs[6]) * Y + inputs[6];

            return res;
        }

        /// <summary>
        /// No integration: the resultant is zAverage placed at the line's midpoint, e.g. a line
        /// from (0,0) to (0,4) puts it at (0,2).
        /// </summary>
        public static PointLoad EqVer_UniformLoad(DistributedLoad P, Line ln)
        {
            double x1, x2, y1, y2;
            x1 = ln.pts[0].X; x2 = ln.pts[1].X; y1 = ln.pts[0].Y; y2 = ln.pts[1].Y;

            return new PointLoad() { zComponent = P.zAverage, location = new Point() { X = 0.5 * (x1 + x2), Y = 0.5 * (y1 + y2) } };
        }

    }
}

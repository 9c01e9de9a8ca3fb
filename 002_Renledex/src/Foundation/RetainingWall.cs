using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Renledex.Force;
using Renledex.Geometry;
using Renledex.Material;
using Renledex.Reinforcement;
using static Renledex.DesignCodes.BELNETEC_LRFD_6th;

namespace Renledex.Foundation
{
    /// <summary>
    /// Cantilever retaining (wing) wall: a stem on a spread footing with backfill over the heel
    /// and an optional front fill over the toe. Lengths are in ft, covers and spacings in in,
    /// f'c, fy, Ec and Es in ksi, unit weights in kcf, friction and slope angles in degrees
    /// (soil phi in radians), forces in kip/ft, moments in kip-ft/ft, pressures in ksf.
    /// The origin is the bottom of the toe, x runs toward the heel and y up.
    /// </summary>
    [Serializable]
    public abstract class RetainingWall : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Earth pressure theory; the window's combo boxes list them in this order.
        /// </summary>
        public enum LateralEarthTheory { Rankine, Coulomb, AtRest, EquivFluid }

        /// <summary>
        /// Unfactored effects of one load case: sliding resistance (V tan of the base friction
        /// angle) and force, overturning moment about the toe, vertical force on the base, and
        /// the internal forces at the stations of the heel, stem and toe (station 0 at the
        /// root of each part).
        /// </summary>
        [Serializable]
        public class RW_Results
        {
            public string label;
            public int loadType;
            /// <summary>Maximum and, where given, minimum load factor.</summary>
            internal double[] factors;
            public double SL_Resist, SL_Force, OT_Moment, BR_Force;
            public double[] H_shear, H_moment, H_axial, S_shear, S_moment, S_axial, T_shear, T_moment, T_axial;

            public RW_Results(string label, int loadType, int stations)
            {
                this.label = label;
                this.loadType = loadType;
                H_shear = new double[stations]; H_moment = new double[stations]; H_axial = new double[stations];
                S_shear = new double[stations]; S_moment = new double[stations]; S_axial = new double[stations];
                T_shear = new double[stations]; T_moment = new double[stations]; T_axial = new double[stations];
            }
        }

        /// <summary>
        /// The concrete outline and the dimensions it is drawn from, so that a wall copied to
        /// another code keeps its shape.
        /// </summary>
        [Serializable]
        public class WallSection
        {
            public Polygon polygon = new Polygon();
            public double heightStem = 2, depthBackfill = 8, thicknessStem = 1, DeltaToe, DeltaHeel = 0.5,
                thicknessFoot = 1.5, lengthToe = 2, lengthHeel = 4, depthBurial = 1.5, slopeBackfill, lengthWall = 10;
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public WallSection crossSection = new WallSection();
        public SoilBlock backFill = new SoilBlock(), frontFill = new SoilBlock();
        public bool FrontfillIncluded;
        public LateralEarthTheory lateralBackfillTheory, lateralFrontfillTheory;
        public List<AbstractForce> surchargeList = new List<AbstractForce>();

        public double wc = 0.15, fc = 4, Ec = 3834, fy = 60, Es = 29000;
        public double delta = 20, SlidingFrictionAngle = 30, AllowableBearing = 4, EquivFluid = 0.06;

        public ReinforcementLibrary ReinLibrary = new ReinforcementLibrary();
        public CustomReinforcement stemRein = Bar(5), stemSTRein = Bar(4), footTopRein = Bar(5), footBotRein = Bar(5), footSTRein = Bar(4);
        public double stemBarCover = 3, footTopBarCover = 3, footBotBarCover = 3;
        public double stemBarSpacing = 12, stemSTSpacing = 12, footTopBarSpacing = 12, footBotBarSpacing = 12, footSTSpacing = 12;

        public List<RW_Results> permanent = new List<RW_Results>(), transient = new List<RW_Results>();

        /// <summary>
        /// Factored envelopes [quantity, min/max, station]: quantities 0-2 are the axial force,
        /// shear and moment of the heel, 3-5 of the toe, 6-8 of the stem. _internal covers the
        /// combinations chosen for design, _sliding and _bearing those of each kind.
        /// </summary>
        public double[,,] _internal, _sliding, _bearing;
        public string[,] _internalLabel;
        /// <summary>
        /// Sliding force and resistance, overturning moment about the toe and eccentricity,
        /// bearing pressure, the eccentricity limit B/3 and the bearing resistance; each label
        /// names the combination that controls.
        /// </summary>
        public double[] _stability;
        public string[] _stabilityLabel;
        /// <summary>Resistance of the top (stem: back) and bottom (stem: front) face, kip-ft/ft.</summary>
        public double[] heelFlexure = new double[2], toeFlexure = new double[2], stemFlexure = new double[2];
        /// <summary>Factored shear resistance and demand, kip/ft.</summary>
        public double[] heelShear = new double[2], toeShear = new double[2], stemShear = new double[2];
        public Dictionary<string, double> _resistanceFactors = new Dictionary<string, double>();

        const int Stations = 5;

        /// <summary>What a load case is; each code maps it to its own load type.</summary>
        protected enum Load { Concrete, Fill, Earth, EarthAtRest, EarthSurcharge, LiveSurcharge }

        protected abstract string CombinationName { get; }
        protected abstract int TypeOf(Load load);
        protected abstract string TypeName(int loadType);
        /// <summary>Maximum and, where given, minimum load factor of the strength limit state.</summary>
        protected abstract double[] Factors(Load load);
        protected abstract double SlidingFactor { get; }
        /// <summary>Factored flexural resistance of a one-foot strip h in thick, kip-ft/ft.</summary>
        protected abstract double Flexure(double h, double cover, CustomReinforcement bar, double spacing);
        /// <summary>Factored shear resistance of a one-foot strip, kip/ft.</summary>
        protected abstract double Shear(double h, double cover, CustomReinforcement bar, double spacing, double Mu, double Vu, double Nu);
        /// <summary>Shrinkage and temperature steel per face (in²/ft) and its largest spacing (in) for a member b by h in.</summary>
        protected abstract double Shrinkage(double b, double h, out double maxSpacing);

        protected RetainingWall()
        {
            _resistanceFactors["phiSliding"] = SlidingFactor;
            backFill.soilProps.unitWeight = frontFill.soilProps.unitWeight = 0.12;
            backFill.soilProps.phi = frontFill.soilProps.phi = 30.0.DEG_RAD();
            Geometry();
        }

        public double heightStem { get => crossSection.heightStem; set { crossSection.heightStem = value; Changed(); } }
        public double depthBackfill { get => crossSection.depthBackfill; set { crossSection.depthBackfill = value; Changed(); } }
        public double thicknessStem { get => crossSection.thicknessStem; set { crossSection.thicknessStem = value; Changed(); } }
        public double DeltaToe { get => crossSection.DeltaToe; set { crossSection.DeltaToe = value; Changed(); } }
        public double DeltaHeel { get => crossSection.DeltaHeel; set { crossSection.DeltaHeel = value; Changed(); } }
        public double thicknessFoot { get => crossSection.thicknessFoot; set { crossSection.thicknessFoot = value; Changed(); } }
        public double lengthToe { get => crossSection.lengthToe; set { crossSection.lengthToe = value; Changed(); } }
        public double lengthHeel { get => crossSection.lengthHeel; set { crossSection.lengthHeel = value; Changed(); } }
        public double depthBurial { get => crossSection.depthBurial; set { crossSection.depthBurial = value; Changed(); } }
        public double slopeBackfill { get => crossSection.slopeBackfill; set { crossSection.slopeBackfill = value; Changed(); } }
        public double lengthWall { get => crossSection.lengthWall; set { crossSection.lengthWall = value; Changed(); } }

        /// <summary>
        /// Footing, backfill against the stem, then the stem above the backfill.
        /// </summary>
        public double heightTotal => thicknessFoot + depthBackfill + heightStem;
        public double widthTotal => lengthToe + DeltaToe + thicknessStem + DeltaHeel + lengthHeel;

        /// <summary>
        /// Coefficient of earth pressure on a vertical plane and the inclination of the thrust
        /// (rad), for soil friction phi (rad) behind a surface sloping at beta (rad); passive for
        /// the front fill. Coulomb takes the soil-wall friction delta (3.11.5.3, 3.11.5.4).
        /// </summary>
        double Coefficient(LateralEarthTheory theory, double phi, double beta, bool passive, double unitWeight, out double inclination)
        {
            double d = delta.DEG_RAD(), cos = System.Math.Cos(beta);
            inclination = 0;
            switch (theory)
            {
                case LateralEarthTheory.Rankine:
                    if (passive) return (1 + System.Math.Sin(phi)) / (1 - System.Math.Sin(phi));
                    inclination = beta;
                    double root = System.Math.Sqrt(cos * cos - System.Math.Pow(System.Math.Cos(phi), 2));
                    return cos * (cos - root) / (cos + root);
                case LateralEarthTheory.Coulomb:
                    inclination = d;
                    double gamma = System.Math.Pow(1 + (passive ? -1 : 1) * System.Math.Sqrt(System.Math.Sin(phi + d) * System.Math.Sin(phi + (passive ? beta : -beta)) / (System.Math.Cos(d) * cos)), 2);
                    return System.Math.Pow(System.Math.Cos(phi), 2) / (gamma * System.Math.Cos(d));
                case LateralEarthTheory.AtRest:
                    return 1 - System.Math.Sin(phi);
                default:
                    return EquivFluid / unitWeight;
            }
        }

        void Check()
        {
            if (heightStem < 0 || depthBackfill < 0 || thicknessStem <= 0 || thicknessFoot <= 0 || lengthToe < 0 || lengthHeel < 0
                || DeltaToe < 0 || DeltaHeel < 0 || depthBurial < 0 || heightStem + depthBackfill <= 0)
                throw new ArgumentException("Wall dimensions can't be negative, and the stem and footing must have height and thickness.");
            if (slopeBackfill.DEG_RAD() >= backFill.soilProps.phi && lateralBackfillTheory <= LateralEarthTheory.Coulomb)
                throw new ArgumentException("The backfill slope must be flatter than the backfill's friction angle.");
        }

        /// <summary>
        /// Part between a and b of a load running linearly from w1 at x1 to w2 at x2 (a point load
        /// when x1 = x2): its resultant, and its centroid in xc.
        /// </summary>
        static double Segment(double[] load, double a, double b, out double xc)
        {
            double x1 = load[0], x2 = load[1], w1 = load[2], w2 = load[3];
            xc = x1;
            if (x1 == x2) return x1 >= a && x1 <= b ? w1 : 0;
            double lo = System.Math.Max(a, x1), hi = System.Math.Min(b, x2);
            xc = (lo + hi) / 2;
            if (hi <= lo) return 0;
            double qa = w1 + (w2 - w1) * (lo - x1) / (x2 - x1), qb = w1 + (w2 - w1) * (hi - x1) / (x2 - x1);
            if (qa + qb != 0) xc = lo + (hi - lo) * (qa + 2 * qb) / (3 * (qa + qb));
            return (qa + qb) / 2 * (hi - lo);
        }

        /// <summary>
        /// One load case: its vertical loads (down) and horizontal loads (toward the toe) on the
        /// wall, the loads (down) lying on the heel and toe, and the stem's shear, moment and axial
        /// force at a height. The heel and toe then carry their own loads and this case's share of
        /// the soil reaction, taken linear so that cases add up.
        /// </summary>
        RW_Results Case(string label, Load load, double[] vertical, double[] horizontal, double[][] heel, double[][] toe, Func<double, double[]> stem)
        {
            var res = new RW_Results(label, TypeOf(load), Stations) { factors = Factors(load) };
            double B = widthTotal, xr = B - lengthHeel, tan = System.Math.Tan(SlidingFrictionAngle.DEG_RAD());
            for (int i = 0; i < vertical.Length; i += 2) { res.BR_Force += vertical[i]; res.OT_Moment -= vertical[i] * vertical[i + 1]; }
            for (int i = 0; i < horizontal.Length; i += 2) { res.SL_Force += horizontal[i]; res.OT_Moment += horizontal[i] * horizontal[i + 1]; }
            res.SL_Resist = res.BR_Force * tan;
            // Reaction q(x) = a + b (x - B/2) with the case's resultant and moment.
            double a = res.BR_Force / B, slope = 12 * (-res.OT_Moment - res.BR_Force * B / 2) / (B * B * B);
            for (int i = 0; i < Stations; i++)
            {
                double f = i / (Stations - 1.0), x = xr + f * lengthHeel, L = B - x, q0 = a + slope * (x - B / 2), xc;
                res.H_shear[i] = q0 * L + slope * L * L / 2;
                res.H_moment[i] = q0 * L * L / 2 + slope * L * L * L / 3;
                foreach (var w in heel)
                {
                    double F = Segment(w, x, B, out xc);
                    res.H_shear[i] -= F; res.H_moment[i] -= F * (xc - x);
                }
                res.H_axial[i] = res.SL_Force * L / B;
                x = lengthToe * (1 - f); q0 = a + slope * (x - B / 2);
                res.T_shear[i] = q0 * x - slope * x * x / 2;
                res.T_moment[i] = q0 * x * x / 2 - slope * x * x * x / 3;
                foreach (var w in toe)
                {
                    double F = Segment(w, 0, x, out xc);
                    res.T_shear[i] -= F; res.T_moment[i] -= F * (x - xc);
                }
                res.T_axial[i] = -res.SL_Force * x / B;
                var s = stem(thicknessFoot + f * (heightTotal - thicknessFoot));
                res.S_shear[i] = s[0]; res.S_moment[i] = s[1]; res.S_axial[i] = s[2];
            }
            return res;
        }

        static double[] None(double y) => new double[3];

        /// <summary>
        /// Shear and moment in the stem at height y from a lateral pressure k z + p at depth z below
        /// the backfill level at the wall.
        /// </summary>
        double[] StemPressure(double y, double k, double p)
        {
            double z = System.Math.Max(thicknessFoot + depthBackfill - y, 0);
            return new[] { k * z * z / 2 + p * z, k * z * z * z / 6 + p * z * z / 2, 0 };
        }

        /// <summary>
        /// Adds to a case list the lateral thrust k z + p on the vertical plane through the heel's
        /// end over the height h, inclined at incl, and on the stem its horizontal part.
        /// </summary>
        RW_Results Thrust(string label, Load load, double k, double p, double h, double incl)
        {
            double cos = System.Math.Cos(incl), sin = System.Math.Sin(incl), B = widthTotal;
            double Pk = k * h * h / 2, Pp = p * h, P = Pk + Pp, y = P == 0 ? 0 : (Pk * h / 3 + Pp * h / 2) / P;
            return Case(label, load, new[] { P * sin, B }, new[] { P * cos, y }, new[] { new[] { B, B, P * sin, P * sin } }, new double[0][],
                z => StemPressure(z, k * cos, p * cos));
        }

        /// <summary>
        /// Checks the inputs and builds the cases of the permanent loads: the concrete, the
        /// backfill over the heel and its thrust on the vertical plane through the heel's end,
        /// and, when included, the front fill's weight and resistance.
        /// </summary>
        public void PermanentLoadCases()
        {
            Check();
            Geometry();
            double B = widthTotal, H = heightTotal, tF = thicknessFoot, xr = B - lengthHeel, yb = tF + depthBackfill;
            double g = backFill.soilProps.unitWeight, beta = slopeBackfill.DEG_RAD(), hv = backFill.polygon.edges[1].pts[1].Y, incl;
            var loc = new Point();

            crossSection.polygon.Centroid(ref loc);
            double concrete = wc * crossSection.polygon.Area();
            double[] foot = { 0, B, wc * tF, wc * tF };
            permanent.Add(Case("Concrete Self Weight", Load.Concrete, new[] { concrete, loc.X }, new double[0], new[] { foot }, new[] { foot },
                y => new[] { 0, 0, -wc * (H - y) * (BackFace(y) - FrontFace(y) + thicknessStem) / 2 }));

            backFill.polygon.Centroid(ref loc);
            double xs = BackFace(yb), tan = System.Math.Tan(beta);
            permanent.Add(Case("Backfill Weight", Load.Fill, new[] { g * backFill.polygon.Area(), loc.X }, new double[0],
                new[] { new[] { xr, B, g * (yb - tF + (xr - xs) * tan), g * (hv - tF) } }, new double[0][], None));

            double k = Coefficient(lateralBackfillTheory, backFill.soilProps.phi, beta, false, g, out incl);
            permanent.Add(Thrust("Lateral Earth Pressure", lateralBackfillTheory == LateralEarthTheory.AtRest ? Load.EarthAtRest : Load.Earth, k * g, 0, hv, incl));

            if (FrontfillIncluded && depthBurial > tF)
            {
                double gf = frontFill.soilProps.unitWeight, kf = Coefficient(lateralFrontfillTheory, frontFill.soilProps.phi, 0, true, gf, out incl);
                frontFill.polygon.Centroid(ref loc);
                permanent.Add(Case("Frontfill Weight", Load.Fill, new[] { gf * frontFill.polygon.Area(), loc.X }, new double[0], new double[0][],
                    new[] { new[] { 0, lengthToe, gf * (depthBurial - tF), gf * (depthBurial - tF) } }, None));
                permanent.Add(Case("Frontfill Pressure", lateralFrontfillTheory == LateralEarthTheory.AtRest ? Load.EarthAtRest : Load.Earth, new double[0],
                    new[] { -kf * gf * depthBurial * depthBurial / 2, depthBurial / 3 }, new double[0][], new double[0][], None));
            }
        }

        /// <summary>
        /// Builds two cases for each uniform surcharge (ES earth, any other label live): its weight
        /// on the backfill over the heel and its thrust K q on the wall.
        /// </summary>
        public void SurchargeLoadCases()
        {
            double B = widthTotal, xs = BackFace(thicknessFoot + depthBackfill), hv = backFill.polygon.edges[1].pts[1].Y, g = backFill.soilProps.unitWeight, incl;
            double k = Coefficient(lateralBackfillTheory, backFill.soilProps.phi, slopeBackfill.DEG_RAD(), false, g, out incl);
            foreach (AbstractForce force in surchargeList)
            {
                double q = -((DistributedLoad)force).startLoad.yComponent;
                var load = force.label == "ES" ? Load.EarthSurcharge : Load.LiveSurcharge;
                transient.Add(Case(force.label + " Surcharge", load, new[] { q * (B - xs), (xs + B) / 2 }, new double[0],
                    new[] { new[] { B - lengthHeel, B, q, q } }, new double[0][], None));
                transient.Add(Thrust(force.label + " Surcharge Thrust", load, 0, k * q, hv, incl));
            }
        }

        /// <summary>
        /// Factors the cases in two combinations of the strength limit state: for sliding and
        /// eccentricity, maximum factors on the cases that push the wall toward the toe and
        /// minimum ones on the rest; for bearing, maximum factors throughout. Fills the stability
        /// results, the envelopes (of the combinations chosen by Bearing and Sliding for design)
        /// and the shear demands.
        /// </summary>
        public void LoadCombinations(bool Bearing, bool Sliding)
        {
            var all = new List<RW_Results>(permanent);
            all.AddRange(transient);
            _internal = new double[9, 2, Stations]; _sliding = new double[9, 2, Stations]; _bearing = new double[9, 2, Stations];
            _internalLabel = new string[9, 2];
            _stability = new double[7]; _stabilityLabel = new string[7];
            double B = widthTotal, worstE = -1, worstQ = -1;
            bool first = true;
            for (int set = 0; set < 2; set++)
            {
                var factors = new double[all.Count];
                var label = CombinationName + (set == 0 ? " Sliding: " : " Bearing: ");
                double V = 0, H = 0, OT = 0, R = 0;
                var q = new double[9, Stations];
                for (int c = 0; c < all.Count; c++)
                {
                    var r = all[c];
                    var f = r.factors;
                    double min = f.Length > 1 ? f[1] : transient.Contains(r) ? 0 : f[0];
                    factors[c] = set == 1 || r.SL_Force > 0 ? f[0] : min;
                    label += factors[c].ToString("0.00") + TypeName(r.loadType) + (c < all.Count - 1 ? " + " : ";");
                    V += factors[c] * r.BR_Force; H += factors[c] * r.SL_Force; OT += factors[c] * r.OT_Moment; R += factors[c] * r.SL_Resist;
                    var parts = new[] { r.H_axial, r.H_shear, r.H_moment, r.T_axial, r.T_shear, r.T_moment, r.S_axial, r.S_shear, r.S_moment };
                    for (int p = 0; p < 9; p++)
                        for (int i = 0; i < Stations; i++)
                            q[p, i] += factors[c] * parts[p][i];
                }
                if (set == 0)
                {
                    _stability[0] = H; _stability[1] = SlidingFactor * R;
                    _stabilityLabel[0] = _stabilityLabel[1] = label;
                }
                double e = B / 2 + OT / V, pressure = eq_11_6_3_2d1(V, B, System.Math.Abs(e));
                if (System.Math.Abs(e) > worstE)
                {
                    worstE = System.Math.Abs(e); _stability[2] = OT; _stability[3] = e;
                    _stabilityLabel[2] = _stabilityLabel[3] = _stabilityLabel[5] = label;
                }
                if (pressure > worstQ || B <= 2 * System.Math.Abs(e))
                {
                    worstQ = B > 2 * System.Math.Abs(e) ? pressure : double.PositiveInfinity; _stability[4] = worstQ;
                    _stabilityLabel[4] = _stabilityLabel[6] = label;
                }
                bool design = set == 0 ? Sliding : Bearing;
                for (int p = 0; p < 9; p++)
                    for (int i = 0; i < Stations; i++)
                    {
                        var kind = set == 0 ? _sliding : _bearing;
                        kind[p, 0, i] = kind[p, 1, i] = q[p, i];
                        if (!design) continue;
                        for (int m = 0; m < 2; m++)
                            if (first || (m == 0 ? q[p, i] < _internal[p, 0, i] : q[p, i] > _internal[p, 1, i]))
                            {
                                _internal[p, m, i] = q[p, i];
                                if (i == 0) _internalLabel[p, m] = label;
                            }
                    }
                first &= !design;
            }
            _stability[5] = B / 3;
            _stability[6] = AllowableBearing;
            heelShear[1] = Demand(1); toeShear[1] = Demand(4); stemShear[1] = Demand(7);
        }

        double Demand(int quantity) => System.Math.Max(System.Math.Abs(_internal[quantity, 0, 0]), System.Math.Abs(_internal[quantity, 1, 0]));

        double FootingDepth => 12 * thicknessFoot;
        double StemDepth => 12 * (thicknessStem + DeltaToe + DeltaHeel);

        /// <summary>
        /// Resistances of the bars in place: the footing's top and bottom bars for heel and toe,
        /// the stem's back (flexure) and front (S&T) bars; shear at the root of each part.
        /// </summary>
        public void FlexureCapacity()
        {
            heelFlexure[0] = toeFlexure[0] = Flexure(FootingDepth, footTopBarCover, footTopRein, footTopBarSpacing);
            heelFlexure[1] = toeFlexure[1] = Flexure(FootingDepth, footBotBarCover, footBotRein, footBotBarSpacing);
            stemFlexure[0] = Flexure(StemDepth, stemBarCover, stemRein, stemBarSpacing);
            stemFlexure[1] = Flexure(StemDepth, stemBarCover, stemSTRein, stemSTSpacing);
            heelShear[0] = Shear(FootingDepth, footTopBarCover, footTopRein, footTopBarSpacing, Demand(2), heelShear[1], _internal[0, 1, 0]);
            toeShear[0] = Shear(FootingDepth, footBotBarCover, footBotRein, footBotBarSpacing, Demand(5), toeShear[1], _internal[3, 1, 0]);
            stemShear[0] = Shear(StemDepth, stemBarCover, stemRein, stemBarSpacing, Demand(8), stemShear[1], _internal[6, 1, 0]);
        }

        /// <summary>
        /// The design moment for a demand Mu on a strip h in thick: at least the lesser of 1.33 Mu
        /// and the code's minimum.
        /// </summary>
        protected abstract double Required(double Mu, double h);

        /// <summary>
        /// The library's first bar and spacing (least steel first) that resists the moment, no
        /// farther apart than 1.5 h or 18 in; the strongest one if none does.
        /// </summary>
        CustomReinforcement Choose(double h, double cover, double Mu, out double spacing)
        {
            double need = Required(System.Math.Max(Mu, 0), h), best = -1;
            CustomReinforcement chosen = null;
            foreach (CustomReinforcement r in ReinLibrary)
            {
                if (r._Spacing > System.Math.Min(1.5 * h, 18)) continue;
                double capacity = Flexure(h, cover, r, r._Spacing);
                if (capacity >= need) { chosen = r; break; }
                if (capacity > best) { best = capacity; chosen = r; }
            }
            spacing = chosen._Spacing;
            return chosen;
        }

        /// <summary>
        /// Chooses the stem's back bars for the largest positive stem moment, the footing's top
        /// bars for the largest negative and its bottom bars for the largest positive moment of
        /// heel and toe.
        /// </summary>
        public void FlexureDesign()
        {
            stemRein = Choose(StemDepth, stemBarCover, _internal[8, 1, 0], out stemBarSpacing);
            footTopRein = Choose(FootingDepth, footTopBarCover, -System.Math.Min(_internal[2, 0, 0], _internal[5, 0, 0]), out footTopBarSpacing);
            footBotRein = Choose(FootingDepth, footBotBarCover, System.Math.Max(_internal[2, 1, 0], _internal[5, 1, 0]), out footBotBarSpacing);
        }

        CustomReinforcement ChooseShrinkage(double b, double h, out double spacing)
        {
            double need = Shrinkage(b, h, out double maxSpacing);
            CustomReinforcement chosen = null;
            foreach (CustomReinforcement r in ReinLibrary)
                if (r._Spacing <= maxSpacing && (chosen == null || chosen._Area < need)) chosen = r;
            spacing = chosen._Spacing;
            return chosen;
        }

        /// <summary>
        /// Chooses the shrinkage and temperature bars of the stem (over its height) and of the
        /// footing (over its width).
        /// </summary>
        public void STDesign()
        {
            stemSTRein = ChooseShrinkage(12 * (heightTotal - thicknessFoot), StemDepth, out stemSTSpacing);
            footSTRein = ChooseShrinkage(12 * widthTotal, FootingDepth, out footSTSpacing);
        }

        static CustomReinforcement Bar(double size) => new CustomReinforcement
        {
            _BarSize = size,
            _Diameter = Rebar.Diameter(Specification.US, size),
            _BarArea = Rebar.Area(Specification.US, size),
            _Spacing = 12
        };

        void Changed([CallerMemberName] string name = "")
        {
            Geometry();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// x of the stem's back face at height y (it leans by DeltaHeel over the stem height).
        /// </summary>
        protected double BackFace(double y) => widthTotal - lengthHeel - DeltaHeel * (y - thicknessFoot) / (heightTotal - thicknessFoot);
        protected double FrontFace(double y) => lengthToe + DeltaToe * (y - thicknessFoot) / (heightTotal - thicknessFoot);

        static Polygon Outline(params double[] xy)
        {
            var polygon = new Polygon();
            for (int i = 0; i < xy.Length; i += 2)
            {
                int j = (i + 2) % xy.Length;
                polygon.edges.Add(new Line(new Point(xy[i], xy[i + 1]), new Point(xy[j], xy[j + 1])));
            }
            return polygon;
        }

        /// <summary>
        /// Redraws the concrete, backfill and front fill outlines from the dimensions. The
        /// concrete outline runs counter-clockwise from the toe: its edge 3 is the back face and
        /// edge 5 the front face of the stem.
        /// </summary>
        public void Geometry()
        {
            double W = widthTotal, H = heightTotal, tF = thicknessFoot, xb = W - lengthHeel;
            crossSection.polygon = Outline(0, 0, W, 0, W, tF, xb, tF, xb - DeltaHeel, H, lengthToe + DeltaToe, H, lengthToe, tF, 0, tF);
            double yb = tF + depthBackfill, xs = BackFace(yb);
            backFill.polygon = Outline(xb, tF, W, tF, W, yb + (W - xs) * System.Math.Tan(slopeBackfill.DEG_RAD()), xs, yb);
            frontFill.polygon = Outline(0, tF, lengthToe, tF, FrontFace(depthBurial), depthBurial, 0, depthBurial);
        }
    }
}

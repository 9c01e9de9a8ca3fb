using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Renledex.Force;
using Renledex.Interfaces;
using Renledex.Reinforcement;
using Renledex.Section;
using static Renledex.DesignCodes.BELNETEC_LRFD_6th;

namespace Renledex.Foundation
{
    /// <summary>
    /// How the soil reaction spreads under a footing: uniform over B - 2e on soil (Meyerhof),
    /// linear on rock (11.6.3.2).
    /// </summary>
    public enum SoilType { Soil, Rock }

    /// <summary>
    /// Strip footing under a culvert wall, checked per foot of wall to the BELNETEC LRFD 6th
    /// edition: soil bearing, eccentricity, sliding, flexure and one-way shear of both overhangs,
    /// two-way shear and concrete bearing under the wall. The loads of each loading condition act
    /// on top of the wall at the middle of the footing, in kips (y negative downward); the
    /// footing's own weight is added as DC. Footing dimensions are in in, strengths in ksi,
    /// bearing strength in ksf.
    /// </summary>
    [Serializable]
    public class StripFooting : System.ComponentModel.INotifyPropertyChanged
    {
        public enum CriticalSection { FLeftShear, FLeftMoment, FRightShear, FRightMoment, FTwoWayShear, FConcreteBearing }

        /// <summary>
        /// Effects of one load, or of the soil reaction of a load set: vertical force, moment about
        /// the left bottom corner (kip-ft) and horizontal force on the footing; shears and moments
        /// of each overhang at np stations from the face of the wall outward (positive when the net
        /// load on the overhang acts upward). loadKey is the loading condition.
        /// </summary>
        [Serializable]
        public class SF_Results
        {
            public int loadKey;
            public double BearingForce, OverturningMoment, SlidingForce;
            public double[] ShearLeft, ShearRight, MomentLeft, MomentRight;

            public SF_Results(int np)
            {
                ShearLeft = new double[np]; ShearRight = new double[np]; MomentLeft = new double[np]; MomentRight = new double[np];
            }
        }

        const double ConcreteWeight = 0.15;

        [NonSerialized]
        public ITextReport _window;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public int np = 5;
        public Enums.Spec Specification;
        public double FlexureCover, ShrinkageBarSize, ShrinkageSpacing;
        public double SlabWidth, SlabThickness, WallThickness, PedestalWidth, PedestalHeight;
        public bool IncludePedestal;
        public double ConcreteStrength, BearingStrength, SlidingInterfaceFriction, BetaC;
        public double phiShear, phiMoment, phiSliding, phiSoilBearing, phiConcreteBearing;
        public SoilType _bearingReaction;

        public Dictionary<string, SF_Results> UnfactoredResults, FactoredBearingCombo, FactoredEccentricityCombo, FactoredSlidingCombo,
            _WallBearingCombo, _FlexureLeftCombo, _FlexureRightCombo, _ShearLeftCombo, _ShearRightCombo, _TwoWayShearCombo;
        public SF_Results _unfactoredBearing, _factoredBearing, _factoredEccentricity, _factoredSliding, _factoredConcBearing,
            _FactoredFlexureLeft, _FactoredFlexureRight, _FactoredShearLeft, _FactoredShearRight, _FactoredTwoWayShear;
        public Dictionary<CriticalSection, RCSection> CriticalSections;
        public RCSection _TwoWayShearSection;
        public double FlexureAsRequired, ShrinkageAsRequired;

        bool lockedAnalysis;
        double flexureBarSize, flexureSpacing;
        Reinforcement.Specification rebarType;
        SoilType subgradeType;
        ReinforcementLibrary reinforcementLibrary;
        ObservableCollection<ObservableCollection<PointLoad>> loadingConditions;

        public StripFooting(ProjectInformation projectInfo, ITextReport window)
        {
            _window = window;
            SetDefaultValues(projectInfo);
        }

        /// <summary>
        /// While true, changing an input does not rerun the analysis; setting it back to false
        /// runs it once.
        /// </summary>
        public bool LockedAnalysis { get => lockedAnalysis; set { lockedAnalysis = value; Analyze(); } }
        public double FlexureBarSize { get => flexureBarSize; set { flexureBarSize = value; Analyze(); } }
        public double FlexureSpacing { get => flexureSpacing; set { flexureSpacing = value; Analyze(); } }
        public Reinforcement.Specification RebarType { get => rebarType; set { rebarType = value; Analyze(); } }
        public SoilType SubgradeType { get => subgradeType; set { subgradeType = value; Analyze(); } }
        public ReinforcementLibrary ReinforcementLibrary { get => reinforcementLibrary; set { reinforcementLibrary = value; Analyze(); } }
        public ObservableCollection<ObservableCollection<PointLoad>> LoadingConditions { get => loadingConditions; set { loadingConditions = value; Analyze(); } }

        /// <summary>Length of each overhang beyond the wall (or pedestal), in.</summary>
        public double EffectiveSlabWidth => (SlabWidth - (IncludePedestal ? PedestalWidth : WallThickness)) / 2;
        /// <summary>Largest eccentricity allowed: B/3 on soil, 0.45 B on rock (11.6.3.3), ft.</summary>
        public double MaximumEccentricity => SlabWidth / 12 * (SubgradeType == SoilType.Rock ? 0.45 : 1 / 3.0);
        /// <summary>Supporting area under one foot of wall, spread at 1:2 through the slab (5.7.5), in².</summary>
        public double A2 => 12 * System.Math.Min(SlabWidth, WallThickness + 4 * SlabThickness);

        public void SetDefaultValues(ProjectInformation projectInfo)
        {
            Specification = projectInfo.Spec;
            SlabWidth = 48; SlabThickness = 12; WallThickness = 12; PedestalWidth = 24; PedestalHeight = 12; IncludePedestal = false;
            ConcreteStrength = 4; BearingStrength = 8; SlidingInterfaceFriction = 30.0.DEG_RAD(); BetaC = 1;
            phiShear = 0.9; phiMoment = 0.9; phiSliding = tab_10_5_5_2_2d1(1, 1); phiSoilBearing = tab_10_5_5_2_2d1(0, 2); phiConcreteBearing = 0.7;
            reinforcementLibrary = new ReinforcementLibrary();
            rebarType = Reinforcement.Specification.US;
            flexureBarSize = 5; flexureSpacing = 12; FlexureCover = 3; ShrinkageBarSize = 4; ShrinkageSpacing = 12;
            subgradeType = SoilType.Soil;
            _bearingReaction = SoilType.Rock;
            loadingConditions = new ObservableCollection<ObservableCollection<PointLoad>>();
            Analyze();
        }

        void Analyze()
        {
            if (!lockedAnalysis) RunAnalysis();
        }

        /// <summary>
        /// Runs every check and refreshes the window; an input that can't be analysed is reported
        /// to the window (or thrown when there is none).
        /// </summary>
        public void RunAnalysis()
        {
            try
            {
                Compute();
                _window?.InvalidateReport();
            }
            catch (Exception ex) when (_window != null)
            {
                _window.InvalidateReport(ex);
                return;
            }
            _window?.RefreshReport();
        }

        /// <summary>
        /// Soil pressure under a footing of width B (ft) carrying V at eccentricity e (ft, positive
        /// toward the right edge): the pressures at the start l and end r of the loaded length.
        /// </summary>
        public static void BearingPressure(double V, double e, double B, SoilType type, ref double max, ref double min, ref double l, ref double r)
        {
            V = System.Math.Abs(V);
            double ae = System.Math.Abs(e);
            if (type == SoilType.Soil)
            {
                max = min = eq_11_6_3_2d1(V, B, ae);
                l = e > 0 ? 2 * e : 0;
                r = e > 0 ? B : B + 2 * e;
            }
            else if (ae <= B / 6)
            {
                l = 0; r = B;
                max = e > 0 ? eq_11_6_3_2d3(V, B, ae) : eq_11_6_3_2d2(V, B, ae);
                min = e > 0 ? eq_11_6_3_2d2(V, B, ae) : eq_11_6_3_2d3(V, B, ae);
            }
            else
            {
                double length = 3 * (B / 2 - ae), peak = eq_11_6_3_2d4(V, B, ae);
                l = e > 0 ? B - length : 0;
                r = e > 0 ? B : length;
                max = e > 0 ? 0 : peak;
                min = e > 0 ? peak : 0;
            }
        }

        /// <summary>
        /// Resultant and centroid of the part between a and b of a pressure running linearly
        /// from pl at l to pr at r.
        /// </summary>
        static double Part(double l, double r, double pl, double pr, double a, double b, out double xc)
        {
            a = System.Math.Max(a, l); b = System.Math.Min(b, r);
            xc = (a + b) / 2;
            if (b <= a) return 0;
            double qa = pl + (pr - pl) * (a - l) / (r - l), qb = pl + (pr - pl) * (b - l) / (r - l);
            if (qa + qb != 0) xc = a + (b - a) * (qa + 2 * qb) / (3 * (qa + qb));
            return (qa + qb) / 2 * (b - a);
        }

        RCSection Section(double moment, double shear, double axial)
        {
            var spec = ReinforcementLibrary.ReinSpec;
            var type = ReinforcementLibrary.ReinType;
            return new RCSection
            {
                h = SlabThickness, cover = FlexureCover, fc = ConcreteStrength, Ec = 1820 * ConcreteStrength.Sqrt(),
                barDiameter = AbstractReinforcement.Diameter(type, spec, FlexureBarSize),
                As = AbstractReinforcement.Area(type, spec, FlexureBarSize) * 12 / FlexureSpacing,
                Moment = moment, Shear = shear, Axial = axial
            };
        }

        void Compute()
        {
            if (SlabWidth <= 0 || SlabThickness <= 0 || WallThickness <= 0)
                throw new ArgumentException("The slab width, slab thickness and wall thickness must be greater than zero.");
            if (EffectiveSlabWidth <= 0 || IncludePedestal && (PedestalWidth < WallThickness || PedestalHeight < 0))
                throw new ArgumentException("The wall and pedestal must be narrower than the slab, and the pedestal at least as wide as the wall.");
            if (FlexureSpacing <= 0 || ShrinkageSpacing <= 0)
                throw new ArgumentException("Bar spacings must be greater than zero.");

            double B = SlabWidth / 12, xL = EffectiveSlabWidth / 12, xR = B - xL;
            double top = (SlabThickness + (IncludePedestal ? PedestalHeight : 0)) / 12, step = EffectiveSlabWidth / 12 / (np - 1);
            double w = ConcreteWeight * SlabThickness / 12;
            double dv = Section(0, 0, 0).DepthShear;

            var selfWeight = new PointLoad { label = "DC", yComponent = -(w * B + (IncludePedestal ? ConcreteWeight * PedestalWidth * PedestalHeight / 144 : 0)) };
            SF_Results Effect(PointLoad p, double factor, int key)
            {
                var res = new SF_Results(np) { loadKey = key, BearingForce = factor * p.yComponent, SlidingForce = factor * p.xComponent };
                res.OverturningMoment = B / 2 * res.BearingForce - top * res.SlidingForce;
                if (p == selfWeight)
                    for (int i = 0; i < np; i++)
                    {
                        double x = xL - i * step;
                        res.ShearLeft[i] = res.ShearRight[i] = -factor * w * x;
                        res.MomentLeft[i] = res.MomentRight[i] = -factor * w * x * x / 2;
                    }
                return res;
            }

            // Shear and moment of each overhang at distance s from the face: the soil reaction
            // plus the slab's own weight on the overhang.
            double[] Overhang(double s, bool left, double[] reaction, double factorDC)
            {
                double x = left ? xL - s : xR + s, xc;
                double F = left ? Part(reaction[2], reaction[3], reaction[0], reaction[1], 0, x, out xc) : Part(reaction[2], reaction[3], reaction[0], reaction[1], x, B, out xc);
                double arm = left ? x : B - x;
                return new[] { F - factorDC * w * arm, F * System.Math.Abs(x - xc) - factorDC * w * arm * arm / 2 };
            }
            SF_Results Reaction(double[] reaction, int key, double V)
            {
                var res = new SF_Results(np) { loadKey = key, BearingForce = -V };
                for (int i = 0; i < np; i++)
                {
                    var l = Overhang(i * step, true, reaction, 0);
                    var r = Overhang(i * step, false, reaction, 0);
                    res.ShearLeft[i] = l[0]; res.MomentLeft[i] = l[1]; res.ShearRight[i] = r[0]; res.MomentRight[i] = r[1];
                }
                return res;
            }
            double[] Pressure(double V, double M, SoilType type)
            {
                double max = 0, min = 0, l = 0, r = 0;
                BearingPressure(V, M / V - B / 2, B, type, ref max, ref min, ref l, ref r);
                return new[] { max, min, l, r };
            }

            UnfactoredResults = new Dictionary<string, SF_Results>();
            FactoredBearingCombo = FactoredEccentricityCombo = FactoredSlidingCombo = _WallBearingCombo = _FlexureLeftCombo =
                _FlexureRightCombo = _ShearLeftCombo = _ShearRightCombo = _TwoWayShearCombo = new Dictionary<string, SF_Results>();
            _unfactoredBearing = _factoredBearing = _factoredEccentricity = _factoredSliding = _factoredConcBearing = null;
            _FactoredFlexureLeft = _FactoredFlexureRight = _FactoredShearLeft = _FactoredShearRight = _FactoredTwoWayShear = null;
            CriticalSections = new Dictionary<CriticalSection, RCSection>();
            foreach (CriticalSection c in Enum.GetValues(typeof(CriticalSection)))
                CriticalSections[c] = Section(0, 0, 0);
            CriticalSections[CriticalSection.FTwoWayShear].bo = 24;
            CriticalSections[CriticalSection.FConcreteBearing].A1 = 12 * WallThickness;

            double bearingRatio = double.PositiveInfinity, eccRatio = double.PositiveInfinity, slideRatio = double.PositiveInfinity;
            double mL = -1, mR = -1, vL = -1, vR = -1, vTwo = -1, nWall = -1;
            for (int key = 0; key < LoadingConditions.Count; key++)
                for (int set = 0; set < 2; set++)
                {
                    var combo = new Dictionary<string, SF_Results>();
                    var wall = new Dictionary<string, SF_Results>();
                    var unfactored = new Dictionary<string, SF_Results>();
                    double V = 0, H = 0, M = 0, N = 0, factorDC = 0;
                    foreach (var p in LoadingConditions[key].Prepend(selfWeight))
                    {
                        if (!Enum.TryParse(p.label, out LoadType type))
                            throw new ArgumentException("Unknown load type " + p.label + ".");
                        var factors = tab_3_4_1d1(LimitState.StrengthI, type);
                        double factor = factors[set < factors.Length ? set : 0];
                        if (p == selfWeight) factorDC = factor;
                        var res = Effect(p, factor, key);
                        string name = factor.ToString("0.00") + p.label;
                        while (combo.ContainsKey(name)) name += "'";
                        combo[name] = res;
                        unfactored[name.Substring(4)] = Effect(p, 1, key);
                        if (p != selfWeight) { wall[name] = res; N += res.BearingForce; }
                        V += res.BearingForce; H += res.SlidingForce; M += res.OverturningMoment;
                    }
                    SF_Results Totals() => new SF_Results(np) { loadKey = key, BearingForce = V, SlidingForce = H, OverturningMoment = M };

                    var soil = Pressure(V, M, SubgradeType);
                    double e = M / V - B / 2, ratio = phiSoilBearing * BearingStrength / soil[0].AbsMax(soil[1]);
                    if (ratio <= bearingRatio)
                    {
                        bearingRatio = ratio; _factoredBearing = Totals(); FactoredBearingCombo = combo;
                        double v1 = unfactored.Values.Sum(u => u.BearingForce), m1 = unfactored.Values.Sum(u => u.OverturningMoment);
                        UnfactoredResults = unfactored;
                        _unfactoredBearing = Reaction(Pressure(v1, m1, _bearingReaction), key, v1);
                    }
                    if ((ratio = MaximumEccentricity / System.Math.Abs(e)) <= eccRatio) { eccRatio = ratio; _factoredEccentricity = Totals(); FactoredEccentricityCombo = combo; }
                    if ((ratio = phiSliding * System.Math.Tan(SlidingInterfaceFriction) * System.Math.Abs(V / H)) <= slideRatio) { slideRatio = ratio; _factoredSliding = Totals(); FactoredSlidingCombo = combo; }
                    if (System.Math.Abs(N) > nWall)
                    {
                        nWall = System.Math.Abs(N); _factoredConcBearing = Totals(); _factoredConcBearing.BearingForce = N; _WallBearingCombo = wall;
                        CriticalSections[CriticalSection.FConcreteBearing].Axial = N;
                    }

                    var reaction = Pressure(V, M, _bearingReaction);
                    var soilEffects = Reaction(reaction, key, V);
                    void Check(ref double demand, double s, bool left, int index, CriticalSection section, ref SF_Results controlling, ref Dictionary<string, SF_Results> controllingCombo)
                    {
                        var forces = Overhang(s, left, reaction, factorDC);
                        if (System.Math.Abs(forces[index]) <= demand) return;
                        demand = System.Math.Abs(forces[index]);
                        controlling = soilEffects; controllingCombo = combo;
                        CriticalSections[section].Moment = forces[1]; CriticalSections[section].Shear = forces[0];
                    }
                    Check(ref mL, 0, true, 1, CriticalSection.FLeftMoment, ref _FactoredFlexureLeft, ref _FlexureLeftCombo);
                    Check(ref mR, 0, false, 1, CriticalSection.FRightMoment, ref _FactoredFlexureRight, ref _FlexureRightCombo);
                    Check(ref vL, dv, true, 0, CriticalSection.FLeftShear, ref _FactoredShearLeft, ref _ShearLeftCombo);
                    Check(ref vR, dv, false, 0, CriticalSection.FRightShear, ref _FactoredShearRight, ref _ShearRightCombo);
                    double two = Overhang(dv / 2, true, reaction, factorDC)[0] + Overhang(dv / 2, false, reaction, factorDC)[0];
                    if (System.Math.Abs(two) > vTwo)
                    {
                        vTwo = System.Math.Abs(two); _FactoredTwoWayShear = soilEffects; _TwoWayShearCombo = combo;
                        CriticalSections[CriticalSection.FTwoWayShear].Shear = two;
                    }
                }
            _TwoWayShearSection = CriticalSections[CriticalSection.FTwoWayShear];

            // Steel for the larger face moment, at least the lesser of 1.33 Mu and the cracking
            // moment (5.7.3.3.2), found by bisection on the flexural resistance.
            double Mu = System.Math.Max(System.Math.Abs(CriticalSections[CriticalSection.FLeftMoment].Moment), System.Math.Abs(CriticalSections[CriticalSection.FRightMoment].Moment));
            double Mcr = 0.67 * 1.6 * 0.24 * ConcreteStrength.Sqrt() * 12 * SlabThickness * SlabThickness / 6 / 12;
            double target = System.Math.Max(Mu, System.Math.Min(1.33 * Mu, Mcr)), lo = 0, hi = 0.1 * 12 * SlabThickness;
            var trial = Section(0, 0, 0);
            for (int i = 0; i < 60; i++)
            {
                trial.As = (lo + hi) / 2;
                if (trial.FlexureCapacity(Specification) < target) lo = trial.As; else hi = trial.As;
            }
            FlexureAsRequired = target > 0 ? hi : 0;
            ShrinkageAsRequired = eq_5_10_8d1(SlabWidth, SlabThickness, trial.fy);
        }

        public void NotifyPropertyChanged(string property) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
    }
}

using System;

namespace Renledex.Section
{
    /// <summary>
    /// A rectangular reinforced concrete section with the forces acting on it: width b, height h,
    /// cover and bar diameter in in, steel area in in², strengths in ksi; Moment in kip-ft, Shear
    /// and Axial (tension positive) in kips. Capacities follow the BELNETEC LRFD 6th edition
    /// through RCDesign.LRFD.
    /// </summary>
    [Serializable]
    public class RCSection
    {
        public double b = 12, h, cover, barDiameter, As, fc, fy = 60, Es = 29000, Ec, ag = 0.75;
        /// <summary>Critical perimeter for two-way shear (in) and loaded area for bearing (in²).</summary>
        public double bo, A1;
        public double Moment, Shear, Axial;

        /// <summary>Depth to the tension steel, ft.</summary>
        public double DepthFlexure => (h - cover - barDiameter / 2) / 12;
        /// <summary>Effective shear depth, the larger of 0.9 de and 0.72 h (5.8.2.9), ft.</summary>
        public double DepthShear => System.Math.Max(0.9 * DepthFlexure, 0.72 * h / 12);

        public double FlexureCapacity(Enums.Spec spec) => RCDesign.LRFD.FlexuralCapacity(fy, fc, b, h, cover, barDiameter, As, Es);
        public double FlexureRatio(Enums.Spec spec) => System.Math.Abs(FlexureCapacity(spec) / Moment);
        public double ShearCapacity(Enums.Spec spec, bool nominal) =>
            RCDesign.LRFD.ShearCapacity(Moment, DepthShear * 12, Axial, Shear, Es, As, h, ag, b, fc, Ec, b * h, nominal);
        public double ShearRatio(Enums.Spec spec, bool nominal) => System.Math.Abs(ShearCapacity(spec, nominal) / Shear);
        public double TwoWayShearCapacity(Enums.Spec spec, bool nominal, double betaC) =>
            RCDesign.LRFD.TwoWayShearCapacity(betaC, fc, bo, DepthShear * 12, nominal);
        public double TwoWayShearRatio(Enums.Spec spec, bool nominal, double betaC) => System.Math.Abs(TwoWayShearCapacity(spec, nominal, betaC) / Shear);
        public double BearingCapacity(Enums.Spec spec, bool nominal, bool uniform, double A2) =>
            nominal ? RCDesign.LRFD.BearingCapacity_Nominal(A2, A1, fc, uniform) : RCDesign.LRFD.BearingCapacity_Factored(A2, A1, fc, uniform, false);
        public double BearingRatio(Enums.Spec spec, bool nominal, double A2, bool uniform) => System.Math.Abs(BearingCapacity(spec, nominal, uniform, A2) / Axial);
    }
}

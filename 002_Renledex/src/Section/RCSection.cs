using System;

namespace Renledex.Section
{
    /// <summary>
    /// A reinforced concrete section (inches, kips, ksi) with its factored forces, checked by the
    /// project's specification through RCDesign. Ratios are demand over capacity.
    /// </summary>
    [Serializable]
    public class RCSection
    {
        public double b = 12, h, cover, barDiameter, As, fy = 60, fc = 4, Es = 29000, ag = 0.75;
        /// <summary>
        /// Loaded area (in²) for bearing and critical perimeter (in) for two-way shear.
        /// </summary>
        public double A1, bo;
        /// <summary>
        /// Factored forces: axial (kips), moment (kip-ft), shear (kips).
        /// </summary>
        public double Axial, Moment, Shear;

        public double Ec => 1820 * System.Math.Sqrt(fc);
        public double DepthFlexure => h - cover - barDiameter / 2;
        /// <summary>
        /// Effective shear depth: the lever arm, at least 0.9 de and 0.72 h.
        /// </summary>
        public double DepthShear => System.Math.Max(DepthFlexure - As * fy / (0.85 * fc * b) / 2, System.Math.Max(0.9 * DepthFlexure, 0.72 * h));

        public double FlexureCapacity(Enums.Spec spec) => RCDesign.LRFD.FlexuralCapacity(fy, fc, b, h, cover, barDiameter, As, Es);
        public double ShearCapacity(Enums.Spec spec, bool nominal) =>
            RCDesign.LRFD.ShearCapacity(System.Math.Abs(Moment), DepthShear, Axial, System.Math.Abs(Shear), Es, As, h, ag, b, fc, Ec, b * h / 2, nominal);
        public double TwoWayShearCapacity(Enums.Spec spec, bool nominal, double betaC) => RCDesign.LRFD.TwoWayShearCapacity(betaC, fc, bo, DepthShear, nominal);
        public double BearingCapacity(Enums.Spec spec, bool uniform, bool nominal, double A2) => RCDesign.LRFD.BearingCapacity_Factored(A2, A1, fc, uniform, nominal);

        public double FlexureRatio(Enums.Spec spec) => System.Math.Abs(Moment) / FlexureCapacity(spec);
        public double ShearRatio(Enums.Spec spec, bool nominal) => System.Math.Abs(Shear) / ShearCapacity(spec, nominal);
        public double TwoWayShearRatio(Enums.Spec spec, bool nominal, double betaC) => System.Math.Abs(Shear) / TwoWayShearCapacity(spec, nominal, betaC);
        public double BearingRatio(Enums.Spec spec, bool uniform, double A2, bool nominal) => System.Math.Abs(Axial) / BearingCapacity(spec, uniform, nominal, A2);
    }
}

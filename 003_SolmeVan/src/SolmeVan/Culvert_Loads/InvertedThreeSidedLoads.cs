/*
 * Holds inverted three-sided culvert loads as three serializable sets, LL, DC and DW. Each set has
 * horizontal and vertical magnitudes and an eccentricity. DeadLoad reads DC and LiveLoad reads LL;
 * the constructor zeroes all three.
 */
namespace SolmeVan.Culvert_Loads
{
    using System;
    [Serializable]
    public class InvertedThreeSidedLoads
    {
        // Constructor:
        public InvertedThreeSidedLoads()
        {
            this.LL = default(InvertedThreeSidedLoads.Loads);
            this.DC = default(InvertedThreeSidedLoads.Loads);
            this.DW = default(InvertedThreeSidedLoads.Loads);
        }

        // Define Load Structure:
        [Serializable]
        public struct Loads
        {
            public double HorizontalMag;
            public double VerticalMag;
            public double Eccentricity;
        }

        // Member properties:
        public InvertedThreeSidedLoads.Loads LL;
        public InvertedThreeSidedLoads.Loads DC;
        public InvertedThreeSidedLoads.Loads DW;

        /// <summary>
        /// Rebuilds all three sets from nullable values, with null becoming 0. Each magnitude goes
        /// into HorizontalMag only, so VerticalMag ends at 0 in every set.
        /// </summary>
        public void CreateFromOldData(double? DCm, double? DWm, double? LLm, double? DCe, double? DWe, double? LLe)
        {
            this.LL = default(InvertedThreeSidedLoads.Loads);
            this.LL.HorizontalMag = LLm.HasValue ? System.Convert.ToDouble(LLm) : 0d;
            this.LL.Eccentricity = LLe.HasValue ? System.Convert.ToDouble(LLe) : 0d;

            this.DC = default(InvertedThreeSidedLoads.Loads);
            this.DC.HorizontalMag = DCm.HasValue ? System.Convert.ToDouble(DCm) : 0d;
            this.DC.Eccentricity = DCe.HasValue ? System.Convert.ToDouble(DCe) : 0d;

            this.DW = default(InvertedThreeSidedLoads.Loads);
            this.DW.HorizontalMag = DWm.HasValue ? System.Convert.ToDouble(DWm) : 0d;
            this.DW.Eccentricity = DWe.HasValue ? System.Convert.ToDouble(DWe) : 0d;
        }
    }   
}

using System;
using System.Linq;

namespace SolmeVan
{
    /// <summary>
    /// Computes an environmental durability factor for flexural steel from exposure level and load
    /// ratio.
    /// </summary>
    [System.Serializable]
    public class ACI_350
    {
        public bool ApplyEnvironmentalFactors;             //INPUTS
        public double beta;

        public ExposureLevels Exposure;
        private double phi = 1.0;

        public ACI_350()
        {
            ApplyEnvironmentalFactors = false;
            Exposure = ExposureLevels.Normal;
            // Replaces the field initialiser value of 1.0, so instances start with phi = 0.9.
            phi = 0.9;
        }

        public double[] EnvironmentalDuribilityAnalysis(double fy, double unfacoterdLoads, double facoredLoads)
        {
            double gamma = Gamma(facoredLoads, unfacoterdLoads);

            double fs = PermissibleTensileStress();

            double phyi = EnvironmentalDurabilityFactor(phi, fy, gamma, fs);
            // The result order is durability factor, permissible stress (ksi), then load ratio
            // gamma.
            return new double[] { phyi, fs, gamma };
        }

        private double EnvironmentalDurabilityFactor(double phi, double fy, double gamma, double fs)
        {
            // For example, phi = 0.9, fy = 60, gamma = 1.5 and fs = 20 give 54 / 30 = 1.8. A zero
            // denominator gives 0, so the factor becomes 1.
            double h = gamma * fs != 0 ? phi * fy / (gamma * fs) : 0;
            // The factor never drops below 1.
            return Math.Max(h, 1);
        }

        /// <summary>  
        /// Ratio of factored load (Uultimate) to permissible service load (UService) without strength reduction phi factors
        /// </summary>
        private double Gamma(double factoredLoad, double unfactoredLoad)
        {
            // A zero unfactored load gives gamma = 0 instead of dividing.
            double gamma = unfactoredLoad != 0 ? factoredLoad / unfactoredLoad : 0;
            return gamma;
        }

        /// <summary>  
        /// Calculates the allowable tensile stress in the flexural steel for service load conditions (ACI 318-02 Clause 10.6.4.).  
        /// in Metric Units the Normal exposure value is 0.5fs =  138 MPa and for Severe exposure  5/8fs = 120 MPa  
        /// this has of course been converted to English units 20 ksi and 17 ksi
        /// </summary>
        /// <returns>
        /// returns the permissible steel stress (ksi)
        /// </returns>
        private double PermissibleTensileStress()
        {

            double fs;
            // Every exposure level other than Normal gets 17 ksi.
            if (Exposure == ExposureLevels.Normal)
            {
                fs = 20;
            }
            else
            {
                fs = 17;
            }
            return fs;
        }

        private void StrainGradientAmplificationFactor(double h)       //CALCULATED               
        {
            if (h >= 16)
                beta = 1.2;
            else
                beta = 1.35;
        }

        /// <summary>
        /// Exposure level environmental durability used in determining the allowable permissible stress.
        /// in Metric Units the Normal exposure value is 0.5fs =  138 MPa and for Severe exposure  5/8fs = 120 MPa  
        /// this has of course been converted to English units 20 ksi and 17 ksi
        /// </summary>
        public enum ExposureLevels { Normal, Severe };	// Available exposure levels
    }
}

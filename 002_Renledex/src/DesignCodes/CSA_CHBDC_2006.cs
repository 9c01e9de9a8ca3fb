using System;

namespace Renledex.DesignCodes
{
    /// <summary>
    /// CSA S6-06 load factors for the ultimate limit states (Table 3.5.1).
    /// </summary>
    public static class CSA_CHBDC_2006
    {
        /// <summary>
        /// D dead load of cast-in-place concrete, DF earth fill, E active and E0 at-rest earth
        /// pressure, L live load.
        /// </summary>
        public enum LoadType { D, DF, E, E0, L }

        /// <summary>
        /// Maximum and minimum factors of ULS combination 1 (Tables 3.5.1(a) and (b)); the live
        /// load has one factor.
        /// </summary>
        public static double[] tab_3_5_1(LoadType type)
        {
            switch (type)
            {
                case LoadType.D: return new[] { 1.2, 0.9 };
                case LoadType.DF: return new[] { 1.25, 0.8 };
                case LoadType.E: return new[] { 1.25, 0.8 };
                case LoadType.E0: return new[] { 1.25, 0.8 };
                case LoadType.L: return new[] { 1.7 };
                default: throw new NotImplementedException();
            }
        }
    }
}

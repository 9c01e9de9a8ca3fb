namespace Renledex.DesignCodes
{
    /// <summary>
    /// CSA S6-06 (Canadian Highway Bridge Design Code).
    /// </summary>
    public static class CSA_CHBDC_2006
    {
        /// <summary>
        /// Load designations of Table 3.5.1: permanent D, E, P, then the transient and exceptional
        /// loads.
        /// </summary>
        public enum LoadType
        {
            D, E, P, L, K, W, V, S, EQ, F, A, H
        }

        /// <summary>
        /// Maximum and minimum factors of ULS combination 1: dead load of cast-in-place concrete,
        /// or of earth fill, and active or at-rest earth pressure (Tables 3.5.1(a), (b)); live
        /// load has one factor.
        /// </summary>
        public static double[] tab_3_5_1(LoadType type, bool earthFill = false)
        {
            switch (type)
            {
                case LoadType.D: return earthFill ? new[] { 1.25, 0.8 } : new[] { 1.2, 0.9 };
                case LoadType.E: return new[] { 1.25, 0.8 };
                case LoadType.L: return new[] { 1.7 };
                default: throw new System.NotImplementedException();
            }
        }
    }
}

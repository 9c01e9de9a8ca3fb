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
    }
}

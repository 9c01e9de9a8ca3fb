namespace SAC2
{
    /// <summary>
    /// What ThreeD_Frame_Build_AnalysisModel works out once per model and every static analysis
    /// reuses. Per-element arrays carry the element in their last index.
    /// </summary>
    public class AnalysisModel
    {
        public double[,,] DC;
        public double[,,] DS;
        public double[] Length;
        public int[,] ID;
        public double[,,] T;
        public double[,,] khat;
        public double[,,] dtilde;
        public double[,,] khat_old;
        public double[,,] khat_T;
        public double[,] Kglobal;
        public double[,] Kglobal_transformed;
    }
}

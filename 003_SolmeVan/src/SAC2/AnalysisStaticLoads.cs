using SAC2.Classes.Loads.MemberLoads;

namespace SAC2
{
    /// <summary>
    /// One static load case. Pointer columns 0 and 1 are the member's nodes, column 2 its mem.Pointer
    /// row (-1 for none). NodalLoads has six global components per node; Imposed rows hold a node and
    /// six imposed global displacements (0 for none).
    /// </summary>
    public class AnalysisStaticLoads
    {
        public int[,] Pointer;
        public double[,] NodalLoads;
        public double[,] Imposed;
        public MemLoads mem = new MemLoads();
    }
}

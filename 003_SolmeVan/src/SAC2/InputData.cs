using System;

namespace SAC2
{
    /// <summary>
    /// The frame model as ReadInputData and BuildModel fill it. Node and member numbers are
    /// 0-based rows. CON columns: i node, j node, release row and rigid-end row (1-based, 0 for
    /// none), first MemSections row of the member. MemSections: a count row, then one row per
    /// segment (start, end, secProps row, MatProp row). MatProp columns: E, Poisson's ratio,
    /// thermal coefficient, unit weight.
    /// </summary>
    [Serializable]
    public class InputData
    {
        public double[,] XYZ;
        public int[,] CON;
        public double[,] MatProp;
        public SectionProps secProps = new SectionProps();
        public Restraints restraints = new Restraints();
        public int[,] Releases;
        public double[,] RigidEndLength;
        public double[,] MemSections;

        /// <summary>
        /// DOF codes per node and direction: 0 free, 1 restrained, -n shares the equation of node
        /// n (1-based). Spring rows start with the node, then the six (uncoupled) constants;
        /// coupled rows hold the node and 0 for Stiffness_1, else Stiffness_2.
        /// </summary>
        [Serializable]
        public class Restraints
        {
            public int[,] DOF;
            public bool CoupledSprings_Choice;
            public int[,] CoupledSprings_Nodes;
            public double[,] Stiffness_1;
            public double[,] Stiffness_2;
            public bool UncoupledSprings_Choice;
            public double[,] Uncoupled_Spring;
        }
    }

    /// <summary>
    /// Pointer rows are sections: columns 0 and 1 are the Data rows at the i and j ends, columns 2
    /// and 3 the variation of Iy and Iz between them (2 cubic, else linear). Data columns: Iy, Iz,
    /// J, shear area y, shear area z, area, depth, width.
    /// </summary>
    [Serializable]
    public class SectionProps
    {
        public int[,] Pointer;
        public double[,] Data;
    }
}

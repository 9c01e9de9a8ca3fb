using System.Collections.Generic;
using SAC2;

namespace SolmeVan.Structural_Model
{
    /// <summary>
    /// Generates the supports of the structural model. The frame lies in the x-y plane, so every
    /// joint is held in z and against rotation about x and y.
    /// </summary>
    public static class Restraints
    {
        /// <summary>
        /// One row per joint, columns ux, uy, uz, rx, ry, rz; 1 is restrained and 0 free. A box on
        /// a bottom slab carries its loads to the slab, so it is only held against rigid body
        /// motion: a pin at one bottom corner and a roller at the other (the left one with
        /// LeftNodeOnRollers), or, on springs, horizontally at the left corner. Without a bottom
        /// slab the wall bases are pinned or fixed. A restrained wall joint is held horizontally.
        /// </summary>
        public static int[,] Create(CulvertProject CulvertData, int nNodes, List<int> TopOfWallNodes, List<int> BottomOfWallNodes, List<int> WallJointNodes)
        {
            var DOF = new int[nNodes, 6];
            for (int node = 0; node < nNodes; node++)
            {
                DOF[node, 2] = 1;
                DOF[node, 3] = 1;
                DOF[node, 4] = 1;
            }

            int left = BottomOfWallNodes[0], right = BottomOfWallNodes[BottomOfWallNodes.Count - 1];
            if (CulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab)
            {
                foreach (int node in BottomOfWallNodes)
                {
                    DOF[node, 0] = 1;
                    DOF[node, 1] = 1;
                    // A wall joint on the support leaves the joint itself nothing to turn.
                    if (CulvertData.BottomSlabSupport == BottomSlabSupportTypes.NoBottomSlabFixedSupports || WallJointNodes.Contains(node))
                        DOF[node, 5] = 1;
                }
            }
            else if (CulvertData.FoundationModel == FoundationModels.Flexible)
                DOF[left, 0] = 1;
            else
            {
                DOF[CulvertData.LeftNodeOnRollers ? right : left, 0] = 1;
                DOF[left, 1] = 1;
                DOF[right, 1] = 1;
            }

            if (CulvertData.WallJointDeflection == WallJointDeflectionss.Restrained)
                foreach (int node in WallJointNodes)
                    DOF[node, 0] = 1;
            // Walls hinged at both joints give the top no sway stiffness, so it is held at the
            // top of the left wall.
            else if (CulvertData.WallJointLocation == WallJointLocations.TopAndBottom)
                DOF[TopOfWallNodes[0], 0] = 1;

            return DOF;
        }

        /// <summary>
        /// Rows of joint, kx, ky, kz, krx, kry, krz. On a flexible foundation each bottom slab joint
        /// gets a vertical spring of the subgrade modulus (pci) over the slab it carries, on a
        /// 12 in strip; otherwise there are none.
        /// </summary>
        public static double[,] CreateSprings(CulvertProject CulvertData, List<int> SpringNodes, double[,] XYZ, out bool CoupledSprings_Choice, out bool UncoupledSprings_Choice)
        {
            CoupledSprings_Choice = false;
            UncoupledSprings_Choice = CulvertData.FoundationModel == FoundationModels.Flexible && SpringNodes.Count > 1;
            if (!UncoupledSprings_Choice)
                return new double[0, 7];

            var springs = new double[SpringNodes.Count, 7];
            for (int i = 0; i < SpringNodes.Count; i++)
            {
                double leftX = XYZ[SpringNodes[i > 0 ? i - 1 : i], 0], rightX = XYZ[SpringNodes[i < SpringNodes.Count - 1 ? i + 1 : i], 0];
                springs[i, 0] = SpringNodes[i];
                springs[i, 2] = CulvertData.SubgradeModulus / 1000.0 * (rightX - leftX) / 2 * 12;
            }
            return springs;
        }

        /// <summary>
        /// The joints whose springs pull the slab down (a negative vertical reaction); soil takes
        /// no tension.
        /// </summary>
        public static List<int> SpringsInTension(StaticOutput Results, InputData Model)
        {
            var nodes = new List<int>();
            for (int i = 0; i < Model.restraints.Uncoupled_Spring.GetLength(0); i++)
            {
                int node = (int)Model.restraints.Uncoupled_Spring[i, 0];
                if (Results.Reaction[node, 1] < 0)
                    nodes.Add(node);
            }
            return nodes;
        }
    }
}

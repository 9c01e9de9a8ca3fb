using System;
using System.Collections.Generic;
using SAC2.Classes.Loads.MemberLoads;

namespace SAC2
{
    public partial class StructuralAnalysisCore
    {
        #region Fixed-end forces of applied moments, temperature and strain
        /// <summary>
        /// Moments q about local y at distances bx from the j end.
        /// </summary>
        public double[] FixedEndForce_AppliedMoments_Y(double[] q, double[] bx, double len, double[,] flexibility,
                                                       InputData inputData, int elem, int nMoments)
        {
            return FixedEndForce_AppliedMoments(q, bx, len, flexibility, inputData, elem, nMoments, 2, 4, 0, 2, -1);
        }

        /// <summary>
        /// Moments q about local z at distances bx from the j end.
        /// </summary>
        public double[] FixedEndForce_AppliedMoments_Z(double[] q, double[] bx, double len, double[,] flexibility,
                                                       InputData inputData, int elem, int nMoments)
        {
            return FixedEndForce_AppliedMoments(q, bx, len, flexibility, inputData, elem, nMoments, 1, 5, 1, 3, 1);
        }

        /// <summary>
        /// Bending in the plane of shear dof s and moment dof r, with the inertia of Data column
        /// col varying as Pointer column varCol says; sign is that of the s-r flexibility term.
        /// </summary>
        private double[] FixedEndForce_AppliedMoments(double[] q, double[] bx, double len, double[,] flexibility, InputData inputData,
                                                      int elem, int nMoments, int s, int r, int col, int varCol, int sign)
        {
            int elemProp = inputData.CON[elem, 4];
            int nSeg = Convert.ToInt16(inputData.MemSections[elemProp, 0]);
            double rotation = 0, deflection = 0, total = 0;
            for (int k = 0; k < nMoments; k++)
            {
                total += q[k];
                for (int i = 0; i < nSeg; i++)
                {
                    int row = elemProp + 1 + i;
                    double segStart = inputData.MemSections[row, 0], segEnd = inputData.MemSections[row, 1];
                    // The moment bends the member from its position to the i end.
                    double start = Math.Max(segStart, bx[k]);
                    if (start >= segEnd)
                        continue;
                    int sp = Convert.ToInt16(inputData.MemSections[row, 2]);
                    double E = inputData.MatProp[Convert.ToInt16(inputData.MemSections[row, 3]), 0];
                    double I1 = inputData.secProps.Data[inputData.secProps.Pointer[sp, 0], col];
                    double I2 = inputData.secProps.Data[inputData.secProps.Pointer[sp, 1], col];
                    int variation = inputData.secProps.Pointer[sp, varCol];
                    rotation += Integral_1(start, segEnd, q[k], 0, 0, 0, 1, E, InertiaY, I1, I2, segEnd - segStart, variation);
                    deflection += sign * Integral_1(start, segEnd, q[k], 0, 0, 1, 1, E, InertiaY, I1, I2, segEnd - segStart, variation);
                }
            }
            double[,] block = { { flexibility[s, s], flexibility[s, r] }, { flexibility[s, r], flexibility[r, r] } };
            double[] redundant = mvMultiply(Inverse2x2(block), new double[] { deflection, rotation });
            double[] fef = new double[12];
            fef[s + 6] = -redundant[0];
            fef[r + 6] = -redundant[1];
            fef[s] = redundant[0];
            fef[r] = -(fef[r + 6] + total) - sign * len * fef[s + 6];
            return fef;
        }

        /// <summary>
        /// Temp row: uniform change, change from the -y to the +y face and from the -z to the +z
        /// face, over the depth and width (Data columns 6 and 7) of the member's first segment,
        /// whose material gives the expansion coefficient (MatProp column 2).
        /// </summary>
        public double[] FixedEndForce_Temperature(MemLoads mem, int row, double[,] flexibility, InputData inputData, double len, int elem)
        {
            int seg = inputData.CON[elem, 4] + 1;
            double alpha = inputData.MatProp[Convert.ToInt16(inputData.MemSections[seg, 3]), 2];
            int dataRow = inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[seg, 2]), 0];
            Func<double, double, double> gradient = (change, size) => change == 0 ? 0 : alpha * change / size;
            double[] strain = { alpha * mem.others.Temp[row, 0], 0, 0, 0,
                                gradient(mem.others.Temp[row, 2], inputData.secProps.Data[dataRow, 7]),
                                -gradient(mem.others.Temp[row, 1], inputData.secProps.Data[dataRow, 6]) };
            return FixedEndForce_Strain(strain, flexibility, len);
        }

        public double[] FixedEndForce_Strain(MemLoads mem, int row, double[,] flexibility, double len)
        {
            double[] strain = new double[6];
            for (int k = 0; k < 6; k++)
                strain[k] = mem.others.Strain[row, k];
            return FixedEndForce_Strain(strain, flexibility, len);
        }

        /// <summary>
        /// The j-end forces that take back the free movement of the j end of the member held at
        /// its i end, and the i-end forces that balance them.
        /// </summary>
        private double[] FixedEndForce_Strain(double[] e, double[,] flexibility, double len)
        {
            double[] movement = { e[0] * len, e[1] * len + e[5] * len * len / 2, e[2] * len - e[4] * len * len / 2,
                                  e[3] * len, e[4] * len, e[5] * len };
            double[] redundant = mvMultiply(Inverse(flexibility), movement);
            double[] fef = new double[12];
            for (int k = 0; k < 6; k++)
            {
                fef[k + 6] = -redundant[k];
                fef[k] = redundant[k];
            }
            fef[5] -= len * fef[7];
            fef[4] += len * fef[8];
            return fef;
        }
        #endregion

        #region Load vector and results
        /// <summary>
        /// Carries the fixed-end forces through the same releases and rigid ends, in the same
        /// order, as Release_RigidEnd_Modification_K carries khat_old.
        /// </summary>
        public void Release_RigidEnd_Modification_FEF(int[,] CON, int[,] Releases, double[,] RigidEnd, double[,,] khat_old, int nels, ref double[,,] fF)
        {
            for (int i = 0; i < nels; i++)
            {
                int rel = CON[i, 2];
                int rig = CON[i, 3];
                if (rel == 0 && rig == 0)
                    continue;
                double[,] k = Slice(khat_old, 12, 12, i);
                double[] f = Slice(fF, 12, i);
                if (rig != 0 && rel >= 0)
                    RigidEndFEF(ref k, f, rig, RigidEnd);
                int r = Math.Abs(rel) - 1;
                for (int j = 0; rel != 0 && j < 12; j++)
                {
                    if (Releases[r, j] == 0)
                        continue;
                    // Same pivot as Modify_Release_K, which then condenses k on it alone.
                    int p = Releases[r, j] * j;
                    double fp = f[p];
                    for (int l = 0; l < 12; l++)
                        f[l] -= k[l, p] * fp / k[p, p];
                    int[,] single = new int[1, 12];
                    single[0, j] = Releases[r, j];
                    Modify_Release_K(ref k, 1, single);
                }
                if (rig != 0 && rel < 0)
                    RigidEndFEF(ref k, f, rig, RigidEnd);
                SliceInsertion(ref fF, f, 12, i);
            }
        }

        /// <summary>
        /// End forces of the flexible part moved to the nodes (A2 transposed, see Modify_RigidEndZone_K).
        /// </summary>
        private void RigidEndFEF(ref double[,] k, double[] f, int n, double[,] RigidEnd)
        {
            double a = RigidEnd[n - 1, 0];
            double b = RigidEnd[n - 1, 1];
            f[5] += a * f[1];
            f[4] -= a * f[2];
            f[11] -= b * f[7];
            f[10] += b * f[8];
            Modify_RigidEndZone_K(ref k, n, RigidEnd);
        }

        /// <summary>
        /// Adds the equivalent nodal loads, the fixed-end forces turned to global axes with their
        /// sign changed, into the load vector.
        /// </summary>
        public void FixedEndForceGlobal(int[,] CON, int[,] ID, double[,,] T, double[,,] fF, int nels, int rows, int cols, ref double[] FEF_Global)
        {
            for (int i = 0; i < nels; i++)
            {
                double[] g = mvMultiply(Transpose(Slice(T, 12, 12, i)), Slice(fF, 12, i));
                for (int d = 0; d < 12; d++)
                {
                    int eq = ID[CON[i, d / 6], d % 6];
                    if (eq != -1)
                        FEF_Global[eq] -= g[d];
                }
            }
        }

        /// <summary>
        /// Each nonzero imposed displacement on a free DOF is met by the nodal force that gives
        /// it, found against Kglobal with the loads already in F; Kglobal stays as it is, so the
        /// factor taken at build time still applies.
        /// </summary>
        public void Add_ImposedDeflection(AnalysisStaticLoads loads, int[,] ID, ref double[,] Kglobal, ref double[] F)
        {
            List<int> dofs = new List<int>();
            List<double> values = new List<double>();
            for (int r = 0; loads.Imposed != null && r < loads.Imposed.GetLength(0); r++)
            {
                for (int j = 0; j < 6; j++)
                {
                    int eq = ID[(int)loads.Imposed[r, 0], j];
                    if (loads.Imposed[r, j + 1] != 0 && eq != -1)
                    {
                        dofs.Add(eq);
                        values.Add(loads.Imposed[r, j + 1]);
                    }
                }
            }
            if (dofs.Count == 0)
                return;
            int n = dofs.Count;
            double[] u = LinearSolve(Kglobal, F);
            double[,] flex = new double[n, n];
            double[] gap = new double[n];
            for (int b = 0; b < n; b++)
            {
                double[] unit = new double[F.Length];
                unit[dofs[b]] = 1;
                double[] column = LinearSolve(Kglobal, unit);
                for (int a = 0; a < n; a++)
                    flex[a, b] = column[dofs[a]];
                gap[b] = values[b] - u[dofs[b]];
            }
            double[] force = LinearSolve(flex, gap);
            for (int b = 0; b < n; b++)
                F[dofs[b]] += force[b];
        }

        public double[,] TabulateDisplacements(int[,] ID, double[] disp, int nr, int nc)
        {
            double[,] Displacement = new double[nr, nc];
            for (int i = 0; i < nr; i++)
            {
                for (int j = 0; j < nc; j++)
                {
                    if (ID[i, j] != -1)
                        Displacement[i, j] = disp[ID[i, j]];
                }
            }
            return Displacement;
        }

        /// <summary>
        /// Local end forces on each element: khat·T times its global end displacements, plus its
        /// fixed-end forces.
        /// </summary>
        public double[,,] ElementForces(int[,] CON, double[,,] khat_T, double[,,] fF, double[,] Displacement, int nels)
        {
            double[,,] forces = new double[12, 1, nels];
            for (int i = 0; i < nels; i++)
            {
                double[] d = new double[12];
                for (int k = 0; k < 12; k++)
                    d[k] = Displacement[CON[i, k / 6], k % 6];
                SliceInsertion(ref forces, VectorAdd(mvMultiply(Slice(khat_T, 12, 12, i), d), Slice(fF, 12, i)), 12, i);
            }
            return forces;
        }

        /// <summary>
        /// Global force of the supports and springs on each node: the element end forces there
        /// less the applied nodal load. Free nodes without springs come out at zero.
        /// </summary>
        public double[,] Reactions(int[,] CON, InputData.Restraints restraints, double[,] NodalLoads, double[,,] T, double[,,] FElement, int nels)
        {
            int nr = restraints.DOF.GetLength(0);
            double[,] reaction = new double[nr, 6];
            for (int n = 0; n < nr; n++)
            {
                for (int j = 0; j < 6; j++)
                    reaction[n, j] = -NodalLoads[n, j];
            }
            for (int i = 0; i < nels; i++)
            {
                double[] g = mvMultiply(Transpose(Slice(T, 12, 12, i)), Slice(FElement, 12, i));
                for (int d = 0; d < 12; d++)
                    reaction[CON[i, d / 6], d % 6] += g[d];
            }
            return reaction;
        }
        #endregion
    }
}

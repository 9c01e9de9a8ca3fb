/*
 * Computes 12-entry fixed-end force vectors for a member whose length is split into segments, each
 * with its own material and section. It covers trapezoidal z loads, uniform loads along local x, y
 * and z, point loads along x, y and z, and moments about x. Each method finds the member's block
 * in MemSections through CON[elem, 4], walks the segment rows after that block's header, and sums
 * Integral_1 or Integral_2 results over the part of each segment the load reaches. The sums become
 * end-j reactions, either by dividing by a diagonal flexibility term (axial, torsion) or by
 * multiplying with the inverse of a 2x2 flexibility block (bending). End-i entries then follow
 * from equilibrium with the total load; entries 0 and 6 are axial, 3 and 9 torsion, 1, 5, 7 and 11
 * the y plane, and 2, 4, 8 and 10 the z plane.
 */
using System;
using System.Linq;


namespace SAC2
{
    public partial class StructuralAnalysisCore
    {
        #region Super Position
        /// <summary>
        /// Splits the load into a uniform block of height minQ and a triangular remainder, computes
        /// z-plane end forces for each and adds them into entries 2, 4, 8 and 10, leaving the rest
        /// zero. Positions are mirrored so the loaded range [a, b] becomes [len - b, len - a]. The
        /// method expects b to exceed a, because slopes and averages below divide by b - a.
        /// </summary>
        public double[] FixedEndForce_TrapezoidalLoad_z(double a, double b, double[] q, double[,] flexibility, InputData inputData, double len, int elem)
        {
            // this method calculates the fixed end reactions (FEF) of a trapezoidal load on a member.
            // a trapezoidal load is a special case of a point load as well as a uniform load. Therefore, 
            // this method combines uniform load and point load methods to calculate FEFs. 

            double qLeft, qRight;
            double[] fef = new double[12];
            // CON column 4 gives the header row of this member's property block in MemSections;
            // that row's column 0 is the segment count (rounded by Convert.ToInt16), and the
            // segment rows follow it directly.
            int elemProp = inputData.CON[elem, 4];
            int nSeg = Convert.ToInt16(inputData.MemSections[elemProp, 0]);
            double torsion = 0.0;
            

            // Inverse of the z-plane flexibility block (rows and columns 2 and 4); both load parts
            // use it to turn their two summed integrals into the end-j force and moment.
            double[,] junk1 = new double[2, 2]{  {flexibility[2, 2], flexibility[2,4]}, 
                                                {flexibility[2,4], flexibility[4,4]} };
            junk1 = Inverse2x2(junk1);

            // d is where the load starts after mirroring; with len = 10, a = 2 and b = 6 the
            // loaded range becomes [4, 8].
            double d = len - b;

            // For ends of the same sign, removing the smaller magnitude leaves a triangle with one
            // zero end: q = [5, 3] gives qLeft = 2, qRight = 0, and q = [-5, -3] gives qLeft = -2,
            // qRight = 0; the removed part is handled as the uniform block below.
            if (q[0] > 0)
            {
                qLeft = q[0] - Math.Min(Math.Abs(q[0]), Math.Abs(q[1])); //q1
                qRight = q[1] - Math.Min(Math.Abs(q[0]), Math.Abs(q[1])); //q2
            }
            else
            {
                qLeft = q[0] + Math.Min(Math.Abs(q[0]), Math.Abs(q[1])); //q1
                qRight = q[1] + Math.Min(Math.Abs(q[0]), Math.Abs(q[1])); //q2
            }

            // minQ is the block height with the sign of q[1]; q = [-5, -3] gives -3, and a zero at
            // either end gives 0, so a purely triangular load skips the second part.
            double minQ = Math.Min(Math.Abs(q[0]), Math.Abs(q[1]));
            // Distance from X to the midpoint of the mirrored range, where the block's resultant
            // acts; with the range [4, 8] the midpoint is 6, so moment(8) = 2.
            Func<double, double> moment = X => X - d - (b - a) / 2;
            if (q[1] < 0) minQ = -1 * minQ;

            // Triangular part, skipped when both ends are equal since both remainders are then
            // zero. U1 is its intensity on the mirrored axis, qRight at X = d and qLeft at X = len
            // - a: with qLeft = 2, qRight = 0 and the range [4, 8] the slope is 0.5, U1(4) = 0 and
            // U1(8) = 2. U2 and U3 are its first and second antiderivatives.
            if (qLeft != 0 || qRight != 0)
            {
                //Trapezoid load : Uniform + Point 
                //Pu1 is Shear Integral
                Func<double, double> U1 = X => ((qLeft - qRight) / (b - a) * X + qLeft - ((qLeft - qRight) / (b - a) * (len - a)));
                //Pu2 is Moment Integral
                Func<double, double> U2 = X => ((qLeft - qRight) / (b - a) * (X * X / 2) + qLeft * X - ((qLeft - qRight) / (b - a) * X * (len - a)));
                //Pu3 is Neglected Rotation
                Func<double, double> U3 = X => ((qLeft - qRight) / (b - a) * (X * X * X / 6) + qLeft * (X * X) / 2 - ((qLeft - qRight) / (b - a) * (X * X) * (len - a) / 2));
                //Integral 1
                double magM1 = -1 * U2(d);

                //Pu1 is Shear Integral ; when we have point load, shear constant also is added
                U2 = X => ((qLeft - qRight) / (b - a) * (X * X / 2) + qLeft * X - ((qLeft - qRight) / (b - a) * X * (len - a)) + magM1);

                //Pu3 is Moment Integral
                U3 = X => ((qLeft - qRight) / (b - a) * (X * X * X / 6) + qLeft * (X * X) / 2 - ((qLeft - qRight) / (b - a) * (X * X) * (len - a) / 2) + magM1 * X);
                // magM1 and magM3 are the constants that make U2 and U3 zero at X = d, so both
                // measure the load from the start of the mirrored range; in the example U2(4)
                // without its constant is -4, so magM1 = 4.
                double magM3 = -1 * U3(d);

                //Moment Integral with its constant
                U3 = X => ((qLeft - qRight) / (b - a) * (X * X * X / 6) + qLeft * (X * X) / 2 - ((qLeft - qRight) / (b - a) * (X * X) * (len - a) / 2) + magM1 * X + magM3);

                //Integral 2-a
                double f1 = Integral_2(d, len - a, 1, 1, 1, U1, Area, 1, 1, 1);
                //Integral 2-b
                double f2 = Integral_2(d, len - a, 1, 0, 1, U1, Area, 1, 1, 1);

                // Ratio of two Integral_2 results that differ only in the fourth argument; X2
                // below uses it as the reference point for the lever arm beyond the load.
                double xBar = f1 / f2;

                // U2 at the end of the loaded range is the triangle's total: in the example U2(8)
                // = 16 + 16 - 32 + 4 = 4, which is 0.5 × 4 × 2.
                double magM2 = U2(len - a);

                // Lever arm measured from xBar, paired with the constant magM2 over the segment
                // parts beyond the load.
                Func<double, double> X2 = X => (X - xBar);
                // z1 to z3 collect integrals over each segment's loaded part, and z5 to z7 over
                // its part beyond len - a.
                double z1 = 0, z2 = 0, z3 = 0;
                double z5 = 0, z6 = 0, z7 = 0;
                // These two names differ only in the case of the first letter: shZMi becomes the
                // first entry of the solved vector and ShZMi the second.
                double shZMi, ShZMi;

                // Each segment row gives start and end positions (columns 0 and 1), a section
                // index (column 2) and a material index (column 3).
                for (int i = 0; i < nSeg; i++)
                {
                    double tempx1 = inputData.MemSections[elemProp + 1 + i, 0];
                    double tempx2 = inputData.MemSections[elemProp + 1 + i, 1];
                    double templen = tempx2 - tempx1;

                    // Material column 0 is E, and G comes from it with column 1 as Poisson's
                    // ratio, G = E / (2(1 + nu)); E = 200 and nu = 0.25 give G = 80.
                    double temp_E = inputData.MatProp[(int)Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 3]), 0];
                    double temp_G = temp_E / (2 * (1 + inputData.MatProp[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 3]), 1]));

                    // Pointer maps the section index to Data rows; column 0 of the rows named by
                    // Pointer columns 0 and 1 feeds InertiaY, and column 4 gives the two shear
                    // areas, the same columns the uniform z case reads.
                    double area = inputData.secProps.Data[inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 2]), 0], 0];
                    double iz = inputData.secProps.Data[inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 2]), 1], 0];
                    double asy = inputData.secProps.Data[inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 2]), 0], 4];//Area of Shear
                    double asz = inputData.secProps.Data[inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 2]), 1], 4];//Area of Shear


                    // Pointer column 2 supplies the last integer passed to the InertiaY integrals;
                    // a stored zero is replaced by 1.
                    int sh = Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 2]);
                    int shsh = inputData.secProps.Pointer[sh, 2];
                    if (shsh == 0)
                        shsh = 1;

                    // Each segment gets two sub-ranges: its overlap with the loaded range [d, len
                    // - a], and its overlap with the unloaded part beyond len - a; either stays
                    // [0, 0] when the segment misses it.
                    double tempLowerIntegral2 = 0, tempUpperIntegral2 = 0, tempUpperIntegral3 = 0, tempLowerIntegral3 = 0;

                    // The four overlap cases are: load inside the segment, load starting before
                    // and ending inside, load covering the segment, and load starting inside and
                    // ending after. For the range [4, 8], segment [0, 5] falls in the last case
                    // and gets [4, 5], and segment [5, 10] falls in the second and gets [5, 8].
                    if (d >= tempx1 && len - a <= tempx2)
                    {
                        tempLowerIntegral2 = d; tempUpperIntegral3 = len - a;

                    }
                    else if (d < tempx1 && len - a <= tempx2 && len - a > tempx1)
                    {
                        tempLowerIntegral2 = tempx1; tempUpperIntegral3 = len - a;
                    }
                    else if (d < tempx1 && len - a > tempx2)
                    {
                        tempLowerIntegral2 = tempx1; tempUpperIntegral3 = tempx2;
                    }
                    else if (d >= tempx1 && len - a > tempx2 && d < tempx2)
                    {
                        tempLowerIntegral2 = d; tempUpperIntegral3 = tempx2;
                    }


                    // Beyond-load part: the whole segment if it starts at or after len - a, or
                    // from len - a to its end if len - a lies inside it; for [4, 8], segment [5,
                    // 10] gets [8, 10] and segment [0, 5] gets nothing.
                    if (len - a <= tempx1)
                    {
                        tempUpperIntegral2 = tempx1; tempLowerIntegral3 = tempx2;
                    }
                    else if (len - a > tempx1 && len - a <= tempx2)
                    {
                        tempUpperIntegral2 = len - a; tempLowerIntegral3 = tempx2;
                    }

                    // Bending terms integrate U3 with E and InertiaY over the loaded part; the
                    // result with fourth argument 1 goes into the first entry and the result with
                    // 0 into the second.
                    z1 = z1 + Integral_2(tempLowerIntegral2, tempUpperIntegral3, 1, 1, temp_E, U3, InertiaY, area, iz, templen, shsh);
                    z2 = z2 + Integral_2(tempLowerIntegral2, tempUpperIntegral3, 1, 0, temp_E, U3, InertiaY, area, iz, templen, shsh);
                    // Shear-deformation terms are added only when both shear areas are nonzero, so
                    // a section with either area zero contributes bending alone.
                    if (asy != 0 && asz != 0)
                        z3 = z3 + Integral_2(tempLowerIntegral2, tempUpperIntegral3, 1, 0, temp_G, U2, ShearAreaZ, asy, asz, templen);


                    // Beyond the load, the triangle acts as its constant total magM2 with lever
                    // arm X2.
                    z5 = z5 + Integral_2(tempUpperIntegral2, tempLowerIntegral3, magM2, 1, temp_E, X2, InertiaY, area, iz, templen, shsh);
                    z6 = z6 + Integral_2(tempUpperIntegral2, tempLowerIntegral3, magM2, 0, temp_E, X2, InertiaY, area, iz, templen, shsh);
                    if (asy != 0 && asz != 0)
                        z7 = z7 + Integral_1(tempUpperIntegral2, tempLowerIntegral3, magM2, 0, 0, 0, 1, temp_G, ShearAreaZ, asy, asz, templen);


                   
                }

                // Shear terms join the first entry; the second entry, built from the
                // fourth-argument-0 bending terms, is negated before the solve.
                shZMi = z1 + z5 + z3 + z7;
                ShZMi = -1 * (z2 + z6);

                double[] junk = new double[2] { shZMi, ShZMi };
                // The product with the inverse z block gives the end-j force and moment, which are
                // stored with reversed sign in fef[8] and fef[10].
                junk = mvMultiply(junk1, junk);

                // Total of the triangular load, taken from the fourth-argument-0 integral of U1.
                double SuY = Integral_2(d, len - a, 1, 0, 1, U1, Area, 1, 1, 1);

                //Integral 4-a
                double f3 = Integral_2(d, len - a, 1, 1, 1, U1, Area, 1, 1, 1);
                //Integral 4-b
                double f4 = Integral_2(d, len - a, 1, 0, 1, U1, Area, 1, 1, 1);

                // xBar is taken again from the same integral pair and used as the resultant
                // position in the end-i moment.
                xBar = f3 / f4;


                // End-i entries follow from equilibrium: fef[2] + fef[8] = -SuY, and fef[4]
                // balances the end-j moment, the end-j force acting over len, and the load acting
                // at len - xBar.
                fef[2] = -SuY + junk[0];
                fef[4] = -1 * (-junk[1] - (SuY) * (len - xBar) + junk[0] * len);
                fef[8] = -junk[0];
                fef[10] = -junk[1];
            }

            // Uniform block over the loaded range. It is skipped when minQ is zero, which also
            // keeps the division by minQ × (b - a) below from dividing by a zero minQ. Its results
            // are added to the triangular ones.
            if (minQ != 0)
            {
                //Trapezoid + Point
                double SuY = 0, ShYMi = 0, SuZ = 0, ShZMi = 0, ReaY = 0, ReaZ = 0;
                double f1, f2, ShZL = 0, ShZMj, SuZMj, MomZ;

                // This loop repeats the property lookup and range clipping of the loop above, for
                // the block instead of the triangle.
                for (int i = 0; i < nSeg; i++)
                {
                    double tempx1 = inputData.MemSections[elemProp + 1 + i, 0];
                    double tempx2 = inputData.MemSections[elemProp + 1 + i, 1];
                    double templen = tempx2 - tempx1;

                    double temp_E = inputData.MatProp[(int)Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 3]), 0];
                    double temp_G = temp_E / (2 * (1 + inputData.MatProp[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 3]), 1]));

                    double area = inputData.secProps.Data[inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 2]), 0], 0];
                    double iz = inputData.secProps.Data[inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 2]), 1], 0];
                    double asy = inputData.secProps.Data[inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 2]), 0], 4];//Area of Shear
                    double asz = inputData.secProps.Data[inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 2]), 1], 4];//Area of Shear


                    int sh = Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 2]);
                    int shsh = inputData.secProps.Pointer[sh, 2];
                    if (shsh == 0)
                        shsh = 1;

                    double tempLowerIntegral2 = 0, tempUpperIntegral2 = 0, tempUpperIntegral3 = 0, tempLowerIntegral3 = 0;

                    if (d >= tempx1 && len - a <= tempx2)
                    {
                       tempLowerIntegral2 = d; tempUpperIntegral3 = len - a;

                    }
                    else if (d < tempx1 && len - a <= tempx2 && len - a > tempx1)
                    {
                        tempLowerIntegral2 = tempx1; tempUpperIntegral3 = len - a;
                    }
                    else if (d < tempx1 && len - a > tempx2)
                    {
                        tempLowerIntegral2 = tempx1; tempUpperIntegral3 = tempx2;
                    }
                    else if (d >= tempx1 && len - a > tempx2 && d < tempx2)
                    {
                        tempLowerIntegral2 = d; tempUpperIntegral3 = tempx2;
                    }



                    if (len - a <= tempx1)
                    {
                        tempUpperIntegral2 = tempx1; tempLowerIntegral3 = tempx2;
                    }
                    else if (len - a > tempx1 && len - a <= tempx2)
                    {
                        tempUpperIntegral2 = len - a; tempLowerIntegral3 = tempx2;
                    }

                    // ShZL and ShZMi are bending integrals of the block over the loaded part,
                    // passing minQ and the range start d and differing only in the sixth argument;
                    // SuY is the block's shear term there.
                    ShZL = ShZL + Integral_1(tempLowerIntegral2, tempUpperIntegral3, minQ, d, 2, 1, 2, temp_E, InertiaY, area, iz, templen, shsh);


                    ShZMi = ShZMi + Integral_1(tempLowerIntegral2, tempUpperIntegral3, minQ, d, 2, 0, 2, temp_E, InertiaY, area, iz, templen, shsh);
                    if (asy != 0 && asz != 0)
                    {
                        SuY = SuY + Integral_1(tempLowerIntegral2, tempUpperIntegral3, minQ, d, 1, 0, 1, temp_G, ShearAreaZ, asy, asz, templen);
                    }
                    
                    // Beyond len - a, the block acts as its resultant minQ × (b - a) with lever
                    // arm moment, which is measured from the range midpoint.
                    ReaY = ReaY + Integral_2(tempUpperIntegral2, tempLowerIntegral3, minQ * (b - a), 1, temp_E, moment, InertiaY, area, iz, templen, shsh);
                    ReaZ = ReaZ + Integral_2(tempUpperIntegral2, tempLowerIntegral3, minQ * (b - a), 0, temp_E, moment, InertiaY, area, iz, templen, shsh);
                    if (asy != 0 && asz != 0)
                    {
                        SuZMj = Integral_1(tempUpperIntegral2, tempLowerIntegral3, minQ * (b - a), 0, 0, 0, 1, temp_G, ShearAreaZ, asy, asz, templen);
                        SuZ = SuZ + SuZMj;
                    }
                    
                   
                }


                // f1 integrates the block over the unmirrored range [a, b] and divides by its
                // total; it then serves as the resultant's lever arm in the end-i moment MomZ.
                f1 = Integral_1(a, b, minQ, 0, 0, 1, 1, 1, Area, 1, 1, 1) / (minQ * (b - a));
                // Despite its name, torsion holds the sum of the two shear-deformation terms;
                // these join the first entry, while the second entry is negated as in the
                // triangular part.
                torsion = SuY + SuZ;
                SuZMj = ShZL + ReaY + torsion;
                ShZMi = -1 * (ShZMi + ReaZ);
                double[] junk = new double[2] { SuZMj, ShZMi };
                junk = mvMultiply(junk1, junk);
                // f2 and ShYMi are the block's end-j force and moment; ShZMj and MomZ are the
                // end-i force and moment, taken from equilibrium with the total minQ × (b - a).
                f2 = -junk[0];
                ShYMi = -junk[1];
                ShZMj = -1 * (f2 + (minQ * (b - a)));
                MomZ = -1 * (ShYMi - (minQ * (b - a) * (f1)) - f2 * len);

                // These are added onto the triangular part's values, so with both parts present
                // each entry is their sum.
                fef[2] = fef[2] + ShZMj;
                fef[4] = fef[4] + MomZ;
                fef[8] = fef[8] + f2;
                fef[10] = fef[10] + ShYMi;
            }
            // When both ends are zero, neither part runs and the vector stays all zeros.
            return fef;
        }

        #endregion

        #region Uniform Load

        /// <summary>
        /// Computes fixed-end forces for uniform loads along the local X, Y and Z axes.
        /// </summary>
        public double[] FixedEndForce_UniformLoad(double udlx, double udly, double udlz, double len,
                                                   double[,] flexibility, InputData inputData, int elem)
        {
            // Each nonzero component is handled on its own and fills only its own entries: x fills
            // 0 and 6, y fills 1, 5, 7 and 11, and z fills 2, 4, 8 and 10; a zero component leaves
            // its entries zero.
            int elemProp = inputData.CON[elem, 4];
            int nSeg = Convert.ToInt16(inputData.MemSections[elemProp, 0]);
            double[] fef = new double[12];

            if (udlx != 0)
            {
                double axialForce = 0.0;

                for (int i = 0; i < nSeg; i++)
                {
                    double segStart = inputData.MemSections[elemProp + 1 + i, 0];
                    double segEnd = inputData.MemSections[elemProp + 1 + i, 1];
                    double segLength = segEnd - segStart;
                    int sp = Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 2]);

                    // The axial case reads column 5 of the Data rows named by Pointer columns 0
                    // and 1 and passes them, with E and the segment length, to the Area integral.
                    double tempE = inputData.MatProp[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 3]), 0];
                    double tempArea = inputData.secProps.Data[inputData.secProps.Pointer[sp, 0], 5];
                    double zeta = inputData.secProps.Data[inputData.secProps.Pointer[sp, 1], 5];

                    axialForce += Integral_1(segStart, segEnd, udlx, 0, 0, 1, 1,
                                             tempE, Area, tempArea, zeta, segLength);
                }

                // The end-j axial force is the summed integral divided by the axial flexibility
                // term, and end i takes the rest of the load, so fef[0] + fef[6] = -udlx × len;
                // for udlx = 2, len = 10 and fef[6] = -8, this gives fef[0] = -12.
                fef[6] = -axialForce / flexibility[0, 0];
                fef[0] = -(udlx * len + fef[6]);
            }

            if (udly != 0)
            {
                double rotationY = 0.0;
                double deflectionY = 0.0;
                double shearY = 0.0;

                for (int i = 0; i < nSeg; i++)
                {
                    double segStart = inputData.MemSections[elemProp + 1 + i, 0];
                    double segEnd = inputData.MemSections[elemProp + 1 + i, 1];
                    double segLength = segEnd - segStart;
                    int sp = Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 2]);

                    double tempE = inputData.MatProp[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 3]), 0];
                    double tempG = tempE / (2 * (1 + inputData.MatProp[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 3]), 1]));
                    // The y plane reads Data column 1 for the InertiaZ integrals and column 3 for
                    // the shear areas, and takes its last integer from Pointer column 3, with zero
                    // replaced by 1.
                    double tempGel = inputData.secProps.Data[inputData.secProps.Pointer[sp, 0], 1];
                    double zetae = inputData.secProps.Data[inputData.secProps.Pointer[sp, 1], 1];
                    double asy = inputData.secProps.Data[inputData.secProps.Pointer[sp, 0], 3];
                    double asz = inputData.secProps.Data[inputData.secProps.Pointer[sp, 1], 3];
                    int shsh = inputData.secProps.Pointer[sp, 3];
                    if (shsh == 0) shsh = 1;

                    // rotationY and deflectionY differ only in the sixth argument (3 versus 2);
                    // the shear term uses G and ShearAreaY and is skipped when either shear area
                    // is zero.
                    rotationY += Integral_1(segStart, segEnd, udly, 0, 0, 3, 2,
                                            tempE, InertiaZ, tempGel, zetae, segLength, shsh);
                    deflectionY += Integral_1(segStart, segEnd, udly, 0, 0, 2, 2,
                                              tempE, InertiaZ, tempGel, zetae, segLength, shsh);
                    if (asy != 0 && asz != 0)
                        shearY += Integral_1(segStart, segEnd, udly, 0, 0, 1, 1,
                                             tempG, ShearAreaY, asy, asz, segLength);
                }

                // Shear joins only the first entry, which is solved against the inverse of the y
                // block from flexibility rows and columns 1 and 5.
                double sigmaY = rotationY + shearY;

                double[,] flexY = new double[2, 2];
                flexY[0, 0] = flexibility[1, 1];
                flexY[0, 1] = flexibility[1, 5];
                flexY[1, 0] = flexibility[1, 5];
                flexY[1, 1] = flexibility[5, 5];
                double[,] flexYInv = Inverse2x2(flexY);

                double[] junk = new double[2] { sigmaY, deflectionY };
                junk = mvMultiply(flexYInv, junk);

                // The solved pair, negated, gives the end-j force fef[7] and moment fef[11].
                double ShZMi = -junk[0];
                double ShYMi = -junk[1];
                double totalLoad = udly * len;
                // xBar is the integral of the load over [0, len] divided by the total; the total
                // is nonzero here because udly is, provided len is nonzero.
                double xBar = Integral_1(0, len, udly, 0, 0, 1, 1, 1, Area, 1, 1, 1) / totalLoad;

                // End i follows from equilibrium: fef[1] + fef[7] = -udly × len, and fef[5]
                // balances the end-j moment, the end-j force acting over len, and the load acting
                // at len - xBar.
                fef[1] = -1 * (ShZMi + totalLoad);
                fef[5] = -(ShYMi + totalLoad * (len - xBar) + ShZMi * len);
                fef[7] = ShZMi;
                fef[11] = ShYMi;
            }

            // The z plane follows the y plane, using Data column 0, shear column 4, Pointer column
            // 2, InertiaY, ShearAreaZ and the z flexibility block. Its deflection integral is
            // subtracted, and the load and end-j force terms of fef[4] carry the opposite sign
            // from those in fef[5].
            if (udlz != 0)
            {
                double rotationZ = 0.0;
                double deflectionZ = 0.0;
                double shearZ = 0.0;

                for (int i = 0; i < nSeg; i++)
                {
                    double segStart = inputData.MemSections[elemProp + 1 + i, 0];
                    double segEnd = inputData.MemSections[elemProp + 1 + i, 1];
                    double segLength = segEnd - segStart;
                    int sp = Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 2]);

                    double tempE = inputData.MatProp[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 3]), 0];
                    double tempG = tempE / (2 * (1 + inputData.MatProp[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 3]), 1]));
                    double tempGel = inputData.secProps.Data[inputData.secProps.Pointer[sp, 0], 0];
                    double zetae = inputData.secProps.Data[inputData.secProps.Pointer[sp, 1], 0];
                    double asy = inputData.secProps.Data[inputData.secProps.Pointer[sp, 0], 4];
                    double asz = inputData.secProps.Data[inputData.secProps.Pointer[sp, 1], 4];
                    int shsh = inputData.secProps.Pointer[sp, 2];
                    if (shsh == 0) shsh = 1;

                    rotationZ += Integral_1(segStart, segEnd, udlz, 0, 0, 3, 2,
                                            tempE, InertiaY, tempGel, zetae, segLength, shsh);
                    deflectionZ -= Integral_1(segStart, segEnd, udlz, 0, 0, 2, 2,
                                              tempE, InertiaY, tempGel, zetae, segLength, shsh);
                    if (asy != 0 && asz != 0)
                        shearZ += Integral_1(segStart, segEnd, udlz, 0, 0, 1, 1,
                                             tempG, ShearAreaZ, asy, asz, segLength);
                }

                double sigmaZ = rotationZ + shearZ;

                double[,] flexZ = new double[2, 2];
                flexZ[0, 0] = flexibility[2, 2];
                flexZ[0, 1] = flexibility[2, 4];
                flexZ[1, 0] = flexibility[2, 4];
                flexZ[1, 1] = flexibility[4, 4];
                double[,] flexZInv = Inverse2x2(flexZ);

                double[] junk = new double[2] { sigmaZ, deflectionZ };
                junk = mvMultiply(flexZInv, junk);

                double ShZMi = -junk[0];
                double ShYMi = -junk[1];
                double totalLoad = udlz * len;
                double xBar = Integral_1(0, len, udlz, 0, 0, 1, 1, 1, Area, 1, 1, 1) / totalLoad;

                fef[2] = -1 * (ShZMi + totalLoad);
                fef[4] = -(ShYMi - totalLoad * (len - xBar) - ShZMi * len);
                fef[8] = ShZMi;
                fef[10] = ShYMi;
            }

            return fef;
        }

        #endregion

        #region Point Load

        /// <summary>
        /// Computes fixed-end forces for one or more point loads applied along the local X axis
        /// (i.e. along the member's longitudinal axis).
        /// </summary>
        /// <param name="px">Load magnitudes.</param>
        /// <param name="ax">Not used.</param>
        /// <param name="bx">Load locations along the member length.</param>
        /// <param name="len">Total member length.</param>
        /// <param name="flexibility">Flexibility matrix of the element.</param>
        /// <param name="inputData">Model input data (geometry, material, section properties).</param>
        /// <param name="elem">Element index.</param>
        /// <param name="nPtLoads">Number of point loads along X.</param>
        /// <returns>12-element FEF vector.</returns>
        public double[] FixedEndForce_PointLoad_X(double[] px, double[] ax, double[] bx,
                                                   double len, double[,] flexibility,
                                                   InputData inputData, int elem, int nPtLoads)
        {
            double[] fef = new double[12];
            int elemProp = inputData.CON[elem, 4];
            int nSeg = Convert.ToInt16(inputData.MemSections[elemProp, 0]);

            double axialForce = 0.0;
            double totalLoad = 0.0;

            // Reads the first nPtLoads entries of px and bx; each load adds to the total and
            // contributes over the member from its location onward.
            for (int k = 0; k < nPtLoads; k++)
            {
                double magnitude = px[k];
                double location = bx[k];

                totalLoad += magnitude;

                for (int i = 0; i < nSeg; i++)
                {
                    double segStart = inputData.MemSections[elemProp + 1 + i, 0];
                    double segEnd = inputData.MemSections[elemProp + 1 + i, 1];
                    double segLength = segEnd - segStart;
                    int sp = Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 2]);

                    double tempE = inputData.MatProp[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 3]), 0];
                    double tempArea = inputData.secProps.Data[inputData.secProps.Pointer[sp, 0], 5];
                    double zeta = inputData.secProps.Data[inputData.secProps.Pointer[sp, 1], 5];

                    // A segment starting at or after the load is taken whole, one containing the
                    // load from the load to its end, and one ending at or before the load not at
                    // all. With segments [0, 5] and [5, 10], a load at 3 uses [3, 5] and [5, 10],
                    // and a load at 5 uses only [5, 10].
                    if (location <= segStart)
                        axialForce += Integral_1(segStart, segEnd, magnitude, 0, 0, 0, 1,
                                                 tempE, Area, tempArea, zeta, segLength);
                    else if (location > segStart && location < segEnd)
                        axialForce += Integral_1(location, segEnd, magnitude, 0, 0, 0, 1,
                                                 tempE, Area, tempArea, zeta, segLength);
                }
            }

            // Same split as the uniform axial case: fef[0] + fef[6] equals minus the sum of px.
            fef[6] = -axialForce / flexibility[0, 0];
            fef[0] = -1 * (totalLoad + fef[6]);

            return fef;
        }

        /// <summary>
        /// Computes fixed-end forces for one or more point loads applied along the local Y axis.
        /// </summary>
        public double[] FixedEndForce_PointLoad_Y(double[] py, double[] ay, double[] by,
                                                   double len, double[,] flexibility,
                                                   InputData inputData, int elem, int nPtLoads)
        {
            double[] fef = new double[12];
            int elemProp = inputData.CON[elem, 4];
            int nSeg = Convert.ToInt16(inputData.MemSections[elemProp, 0]);

            // The two bending sums are integrals of each load over the member beyond it, passing
            // the location and differing only in the sixth argument; tempShear holds the
            // shear-deformation part.
            double tempJacobianLagrangianDT_Y = 0.0;
            double tempJacobianLagrangianDT_Z = 0.0;
            double tempShear = 0.0;
            double tempEffectiveTorsionalLength = 0.0;
            double totalLoad = 0.0;

            for (int k = 0; k < nPtLoads; k++)
            {
                double magnitude = py[k];
                double location = by[k];
                double torsionArm = ay[k];

                totalLoad += magnitude;
                // Sum of each load times its ay value; it enters the end-i moment directly.
                tempEffectiveTorsionalLength += magnitude * torsionArm;

                for (int i = 0; i < nSeg; i++)
                {
                    double segStart = inputData.MemSections[elemProp + 1 + i, 0];
                    double segEnd = inputData.MemSections[elemProp + 1 + i, 1];
                    double segLength = segEnd - segStart;
                    int sp = Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 2]);

                    double tempE = inputData.MatProp[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 3]), 0];
                    double tempG = tempE / (2 * (1 + inputData.MatProp[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 3]), 1]));
                    // Same y-plane columns as the uniform y case, and the same clipping rule as
                    // the axial point load.
                    double tempGel = inputData.secProps.Data[inputData.secProps.Pointer[sp, 0], 1];
                    double zetae = inputData.secProps.Data[inputData.secProps.Pointer[sp, 1], 1];
                    double asy = inputData.secProps.Data[inputData.secProps.Pointer[sp, 0], 3];
                    double asz = inputData.secProps.Data[inputData.secProps.Pointer[sp, 1], 3];
                    int shsh = inputData.secProps.Pointer[sp, 3];
                    if (shsh == 0) shsh = 1;

                    if (location <= segStart)
                    {
                        tempJacobianLagrangianDT_Y += Integral_1(segStart, segEnd, magnitude, location, 1, 1, 1,
                                                                  tempE, InertiaZ, tempGel, zetae, segLength, shsh);
                        tempJacobianLagrangianDT_Z += Integral_1(segStart, segEnd, magnitude, location, 1, 0, 1,
                                                                  tempE, InertiaZ, tempGel, zetae, segLength, shsh);
                        if (asy != 0 && asz != 0)
                            tempShear += Integral_1(segStart, segEnd, magnitude, 0, 0, 0, 1,
                                                    tempG, ShearAreaY, asy, asz, segLength);
                    }
                    else if (location > segStart && location < segEnd)
                    {
                        tempJacobianLagrangianDT_Y += Integral_1(location, segEnd, magnitude, location, 1, 1, 1,
                                                                  tempE, InertiaZ, tempGel, zetae, segLength, shsh);
                        tempJacobianLagrangianDT_Z += Integral_1(location, segEnd, magnitude, location, 1, 0, 1,
                                                                  tempE, InertiaZ, tempGel, zetae, segLength, shsh);
                        if (asy != 0 && asz != 0)
                            tempShear += Integral_1(location, segEnd, magnitude, 0, 0, 0, 1,
                                                    tempG, ShearAreaY, asy, asz, segLength);
                    }
                }
            }

            // Shear joins only the first entry, which is solved against the inverse of the y block
            // from flexibility rows and columns 1 and 5.
            double sigmaY = tempJacobianLagrangianDT_Y + tempShear;
            double zetaZ = tempJacobianLagrangianDT_Z;

            double[,] jacobDT_Z_Inv_Y = new double[2, 2];
            jacobDT_Z_Inv_Y[0, 0] = flexibility[1, 1];
            jacobDT_Z_Inv_Y[0, 1] = flexibility[1, 5];
            jacobDT_Z_Inv_Y[1, 0] = flexibility[1, 5];
            jacobDT_Z_Inv_Y[1, 1] = flexibility[5, 5];
            jacobDT_Z_Inv_Y = Inverse2x2(jacobDT_Z_Inv_Y);

            double[] junk = new double[2] { sigmaY, zetaZ };
            junk = mvMultiply(jacobDT_Z_Inv_Y, junk);

            // The negated solution gives the end-j force and moment; end i takes the rest of the
            // force, so fef[1] + fef[7] equals minus the sum of py.
            double ShZMi = -junk[0];
            double ShYMi = -junk[1];
            double ShZLt = -1 * (ShZMi + totalLoad);

            // The end-i moment balances the load moments, the end-j moment, and the end-j force
            // acting over len.
            double reaYMj = -1 * (tempEffectiveTorsionalLength + ShYMi + ShZMi * len);

            fef[1] = ShZLt;
            fef[5] = reaYMj;
            fef[7] = ShZMi;
            fef[11] = ShYMi;

            return fef;
        }

        /// <summary>
        /// Computes fixed-end forces for one or more point loads applied along the local Z axis
        /// (i.e. perpendicular to the member's longitudinal axis).
        /// </summary>
        public double[] FixedEndForce_PointLoad_Z(double[] pz, double[] az, double[] bz,
                                                   double len, double[,] flexibility,
                                                   InputData inputData, int elem, int nPtLoads)
        {
            double[] fef = new double[12];
            int elemProp = inputData.CON[elem, 4];
            int nSeg = Convert.ToInt16(inputData.MemSections[elemProp, 0]);

            // Same flow as the y-plane point load, but using Data column 0, shear column 4,
            // Pointer column 2, InertiaY, ShearAreaZ and flexibility rows and columns 2 and 4.
            double tempJacobianLagrangianDT_Y = 0.0;
            double tempJacobianLagrangianDT_Z = 0.0;
            double tempShear = 0.0;
            double tempEffectiveTorsionalLength = 0.0;
            double totalLoad = 0.0;

            for (int k = 0; k < nPtLoads; k++)
            {
                double magnitude = pz[k];
                double location = bz[k];
                double torsionArm = az[k];

                totalLoad += magnitude;
                tempEffectiveTorsionalLength += magnitude * torsionArm;

                for (int i = 0; i < nSeg; i++)
                {
                    double segStart = inputData.MemSections[elemProp + 1 + i, 0];
                    double segEnd = inputData.MemSections[elemProp + 1 + i, 1];
                    double segLength = segEnd - segStart;
                    int sp = Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 2]);

                    double tempE = inputData.MatProp[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 3]), 0];
                    double tempG = tempE / (2 * (1 + inputData.MatProp[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 3]), 1]));
                    double tempGel = inputData.secProps.Data[inputData.secProps.Pointer[sp, 0], 0];
                    double zetae = inputData.secProps.Data[inputData.secProps.Pointer[sp, 1], 0];
                    double asy = inputData.secProps.Data[inputData.secProps.Pointer[sp, 0], 4];
                    double asz = inputData.secProps.Data[inputData.secProps.Pointer[sp, 1], 4];
                    int shsh = inputData.secProps.Pointer[sp, 2];
                    if (shsh == 0) shsh = 1;

                    if (location <= segStart)
                    {
                        tempJacobianLagrangianDT_Y += Integral_1(segStart, segEnd, magnitude, location, 1, 1, 1,
                                                                  tempE, InertiaY, tempGel, zetae, segLength, shsh);
                        tempJacobianLagrangianDT_Z += Integral_1(segStart, segEnd, magnitude, location, 1, 0, 1,
                                                                  tempE, InertiaY, tempGel, zetae, segLength, shsh);
                        if (asy != 0 && asz != 0)
                            tempShear += Integral_1(segStart, segEnd, magnitude, 0, 0, 0, 1,
                                                    tempG, ShearAreaZ, asy, asz, segLength);
                    }
                    else if (location > segStart && location < segEnd)
                    {
                        tempJacobianLagrangianDT_Y += Integral_1(location, segEnd, magnitude, location, 1, 1, 1,
                                                                  tempE, InertiaY, tempGel, zetae, segLength, shsh);
                        tempJacobianLagrangianDT_Z += Integral_1(location, segEnd, magnitude, location, 1, 0, 1,
                                                                  tempE, InertiaY, tempGel, zetae, segLength, shsh);
                        if (asy != 0 && asz != 0)
                            tempShear += Integral_1(location, segEnd, magnitude, 0, 0, 0, 1,
                                                    tempG, ShearAreaZ, asy, asz, segLength);
                    }
                }
            }

            double sigmaZ = tempJacobianLagrangianDT_Y + tempShear;

            double[,] jacobDT_Z_Inv_Y = new double[2, 2];
            jacobDT_Z_Inv_Y[0, 0] = flexibility[2, 2];
            jacobDT_Z_Inv_Y[0, 1] = flexibility[2, 4];
            jacobDT_Z_Inv_Y[1, 0] = flexibility[2, 4];
            jacobDT_Z_Inv_Y[1, 1] = flexibility[4, 4];
            jacobDT_Z_Inv_Y = Inverse2x2(jacobDT_Z_Inv_Y);

            // Unlike the y plane, the second entry is negated here, which matches the sign the
            // uniform z case gives its deflection sum.
            double[] junk = new double[2] { sigmaZ, -1 * (tempJacobianLagrangianDT_Z) };
            junk = mvMultiply(jacobDT_Z_Inv_Y, junk);

            double ShZMi = -junk[0];
            double ShYMi = -junk[1];
            double ShYLt = -1 * (ShZMi + totalLoad);

            // The z-plane sign convention applies: load moments and ShZMi × len are added and
            // ShYMi is subtracted; with sum P × az = 12, ShYMi = 4, ShZMi = -1 and len = 10 this
            // gives 12 - 4 - 10 = -2.
            double reaZMj = tempEffectiveTorsionalLength - ShYMi + ShZMi * len;

            fef[2] = ShYLt;
            fef[4] = reaZMj;
            fef[8] = ShZMi;
            fef[10] = ShYMi;

            return fef;
        }
        #endregion

        #region Applied Moments
        /// <summary>
        /// Computes fixed-end forces for one or more applied torsional moments about the X axis
        /// (torsion only — no bending or shear).
        /// </summary>
        public double[] FixedEndForce_AppliedMoments_X(double[] q, double[] bx, double len,
                                                        double[,] flexibility,
                                                        InputData inputData, int elem, int nMoments)
        {
            double[] fef = new double[12];
            int elemProp = inputData.CON[elem, 4];
            int nSeg = Convert.ToInt16(inputData.MemSections[elemProp, 0]);

            // Despite its name, axialForce accumulates torsion integrals: each moment contributes
            // over the member beyond its location, with the point-load clipping rule, using G,
            // Torsion and Data column 2.
            double axialForce = 0.0;
            double totalMoment = 0.0;

            for (int k = 0; k < nMoments; k++)
            {
                double magnitude = q[k];
                double location = bx[k];

                for (int i = 0; i < nSeg; i++)
                {
                    double segStart = inputData.MemSections[elemProp + 1 + i, 0];
                    double segEnd = inputData.MemSections[elemProp + 1 + i, 1];
                    double segLength = segEnd - segStart;
                    int sp = Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 2]);

                    double tempE = inputData.MatProp[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 3]), 0];
                    double tempG = tempE / (2 * (1 + inputData.MatProp[Convert.ToInt16(inputData.MemSections[elemProp + 1 + i, 3]), 1]));
                    double tempGel = inputData.secProps.Data[inputData.secProps.Pointer[sp, 0], 2];
                    double zetat = inputData.secProps.Data[inputData.secProps.Pointer[sp, 1], 2];

                    if (location <= segStart)
                        axialForce += Integral_1(segStart, segEnd, magnitude, 0, 0, 0, 1,
                                                  tempG, Torsion, tempGel, zetat, segLength);
                    else if (location > segStart && location < segEnd)
                        axialForce += Integral_1(location, segEnd, magnitude, 0, 0, 0, 1,
                                                  tempG, Torsion, tempGel, zetat, segLength);
                }

                totalMoment += magnitude;
            }

            // The end-j torque comes from the torsional flexibility term and end i takes the rest,
            // so fef[3] + fef[9] equals minus the sum of q; for q = {5} and fef[9] = -2, fef[3] =
            // -3.
            fef[9] = -axialForce / flexibility[3, 3];
            fef[3] = -1 * (totalMoment + fef[9]);

            return fef;
        }
        #endregion
    }
}

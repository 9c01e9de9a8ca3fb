/*
 * Computes the 12-entry fixed-end force vector of a member under its own weight, treating each
 * member section as a trapezoidal load between that section's ends. FixedEndForce_SelfWeight turns
 * a local downward unit value into global components with the matrix S. For each nonzero component
 * it calls the matching directional routine and sums the returned vectors. The x and y routines
 * split each trapezoid into a uniform part and a linear ramp. They integrate both over the member
 * sections, clipped to the loaded span, and solve compatibility with the given flexibility matrix;
 * equilibrium then gives the remaining end values. Only the y load of each section is also written
 * to mlTrapezoidal, which is used for load drawing.
 */
using System;


namespace SAC2
{
    public partial class StructuralAnalysisCore
    {



        

        /// <summary>
        /// Returns the summed fixed-end forces of all sections of member elem. As a side effect it
        /// appends one row to mlTrapezoidal for each section whose global y component is nonzero.
        /// The caller must size mlTrapezoidal for those rows, because mlTrapezoidalIndex only
        /// grows.
        /// </summary>
        public double[] FixedEndForce_SelfWeight(InputData inputData, int elem, double len, 
            double[,] flexibility,double[,] S,ref double[,] mlTrapezoidal, ref int mlTrapezoidalIndex, 
            ref int[] mlType)
        {
            double[] returnVal;
            returnVal = new double[12];
            // CON column 4 is the header row of this member in MemSections. The header's column 0
            // holds the section count, and the section rows follow it directly.
            int memSecptrx = inputData.CON[elem, 4], i;
            double dbLeft, dbRight, dbLen;
            double dbArea, dbIZ;

            double Eindx;
            int Aindx, Zindx;

            int memSecLen = Convert.ToInt16( inputData.MemSections[memSecptrx, 0]); 


                // Self Weight Case
                for (i = 0; i < memSecLen; i++)
                {
                    // Each section row holds its left and right position in columns 0 and 1, a
                    // section index in column 2 and a material index in column 3.
                    dbLeft = inputData.MemSections[memSecptrx + 1 + i, 0];
                    dbRight = inputData.MemSections[memSecptrx + 1 + i, 1];
                    dbLen = dbRight - dbLeft;
                // Column 3 of the section's material row supplies the magnitude. Once negated, it
                // becomes the local y component of the load.
                Eindx = inputData.MatProp[(int)Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + i, 3]), 3];

                // section property index
                Aindx = inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + i, 2]), 0];
                Zindx = inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + i, 2]), 1];

   
                dbArea = inputData.secProps.Data[Aindx, 5];
                dbIZ = inputData.secProps.Data[Zindx, 5];
               
                // The local vector is (0, -value, 0), so the load acts along negative local y
                // before it is transformed.
                double E = -1d * Eindx;
                double[] vLocal = new double[] {0,E,0};


                //// Transfer the localSelfWeight vector to the global direction
                vLocal = mvMultiply(S, vLocal);


                // These are only flags: -1 means the component is zero, and 0 means it is used. No
                // other value is ever stored in them.
                int iDir_X = -1, iDir_Y = -1, iDir_Z = -1;
                double[] uInt = new double[3];
                double[] qInt = new double[3];
                // qLoad holds start and end intensities in pairs: entries 0 and 1 for x, 2 and 3
                // for y, 4 and 5 for z.
                double[] qLoad = new double[6];
                double[] qRet = new double[12];


                if (vLocal[0] != 0) iDir_X = 0;
        
                if (vLocal[1] != 0) iDir_Y = 0;


                if (vLocal[2] != 0) iDir_Z = 0;
    


                if (iDir_X != -1)
                {
                    // The start intensity uses dbArea and the end intensity uses dbIZ. When the
                    // two factors differ, the load on this section is trapezoidal rather than
                    // uniform.
                    qLoad[0] = vLocal[0] * dbArea;
                    // Each section's load runs with a = len - dbRight and b = len - dbLeft, that
                    // is, over x from dbLeft to dbRight. Example: len 10 and a section from 0 to 4
                    // give x = 0 to 4.
                    uInt[0] = len - dbRight;
                    qInt[0] = len - dbLeft;
                    qLoad[1] = vLocal[0] * dbIZ;
                }

                if (iDir_Y != -1)
                {
                    // This is the same pairing for y, with the same span limits as x.
                    qLoad[2] = vLocal[1] * dbArea;
                    uInt[1] = len - dbRight;
                    qInt[1] = len - dbLeft;
                    qLoad[3] = vLocal[1] * dbIZ;
                }

                if (iDir_Z != -1)
                {
                    // This is the same pairing for z.
                    qLoad[4] = vLocal[2] * dbArea;
                    uInt[2] = len - dbRight;
                    qInt[2] = len - dbLeft;
                    qLoad[5] = vLocal[2] * dbIZ;
                }

                if (iDir_X != -1)
                {
                    // Each routine returns a full 12-entry vector, so VectorAdd superposes every
                    // direction of every section into returnVal.
                    qRet = FixedEndForce_TrapezoidalLoad_x(uInt[0], qInt[0], new double[] { qLoad[0], qLoad[1] }, flexibility, inputData, len, elem);
                    returnVal = VectorAdd(returnVal, qRet);
                }

                if (iDir_Y != -1)
                {
                    qRet = FixedEndForce_TrapezoidalLoad_y(uInt[1], qInt[1], new double[] { qLoad[2], qLoad[3] }, flexibility, inputData, len, elem);
                    returnVal = VectorAdd(returnVal, qRet);
                }

                if (iDir_Z != -1)
                {
                    qRet = FixedEndForce_TrapezoidalLoad_z(uInt[2], qInt[2], new double[] { qLoad[4], qLoad[5] }, flexibility, inputData, len, elem);
                    returnVal = VectorAdd(returnVal, qRet);
                }




                // For load drawing. Load details will be stored here.
                if (iDir_Y != -1 )
                {
                    // A row stores the start intensity, a, the end intensity and b, in that order.
                    // Only the y direction is recorded.
                    mlTrapezoidal[mlTrapezoidalIndex, 0] = qLoad[2];
                    mlTrapezoidal[mlTrapezoidalIndex, 1] = uInt[1];
                    mlTrapezoidal[mlTrapezoidalIndex, 2] = qLoad[3];
                    mlTrapezoidal[mlTrapezoidalIndex, 3] = qInt[1];
                    mlTrapezoidalIndex += 1;
                    // mlType[1] marks that at least one trapezoidal y load was recorded for this
                    // member.
                    mlType[1] = 1;

                }

            }




            // With a section count of zero the loop never runs, and all 12 entries stay zero.
            return returnVal;

        }

        /// <summary>
        /// Gives the fixed-end values of a trapezoidal load along the member axis, returning only
        /// entries 0 and 6 as nonzero. The load covers x from len - b to len - a. The q[0]
        /// intensity applies at len - a and q[1] at len - b.
        /// </summary>
        public double[] FixedEndForce_TrapezoidalLoad_x(double a,double b,double[] q,double[,] flexibility, InputData inputData, double len, int elem)
        {
            //// distance from the left end, end of the load, load magnitude see page 195 pf Kassimali
            double[] retVal = new double[12];
            double dbAxialForce;


            // This reads the same section table as the self-weight routine, so the section rows
            // must follow the header row.
            int memSecptrx = inputData.CON[elem, 4];
            int memSecLen = Convert.ToInt16(inputData.MemSections[memSecptrx, 0]);

            double L = len - b; // x=L-b is where the trapezoidal loading starts at

            // The trapezoid is split into a ramp and a uniform part. For example, q = {5, 2} gives
            // a common part of 2, load_1x = 3 and load_2x = 0.
            double load_1x = q[0] - Math.Min(Math.Abs(q[0]), Math.Abs(q[1]));
            double load_2x = q[1] - Math.Min(Math.Abs(q[0]), Math.Abs(q[1]));

            // M1 is the antiderivative of the ramp intensity. Its derivative equals load_2x at x =
            // L and load_1x at x = len - a.
            Func<double, double> M1 = (x) => ((load_1x - load_2x) / (b - a) * (x * x / 2)
                                               + load_1x * x - (load_1x - load_2x) / (b - a) * (len - a) * x);

            // pointLoad is the intensity of the uniform part, even though the name suggests a
            // point load. For q = {5, 2} it is 2.
            double pointLoad = Math.Min(Math.Abs(q[0]), Math.Abs(q[1]));

            // The ramp block is skipped when both ramp ends are zero, which happens for a uniform
            // load such as q = {2, 2}.
            if (load_1x!=0|| load_2x!=0)
            {
                // Cv is taken from the first M1 before the redefinition, so the new M1 satisfies
                // M1(L) = 0. The new lambda captures Cv.
                double Cv = -1 * M1(L);
                M1 = (x) => ((load_1x - load_2x) / (b - a) * (x * x / 2)
                                   + load_1x * x - (load_1x - load_2x) / (b - a) * (len - a) * x + Cv);
                // P is the total ramp load. A ramp from 0 to 3 over b - a = 4 gives P = 6.
                double P = M1(len - a);

                double Xp = 0;
                double xp = 0;


                ////for the Point load part
                for (int mbrSec = 0; mbrSec < memSecLen; mbrSec++)
                {
                    double SecLeft = inputData.MemSections[memSecptrx + 1 + mbrSec, 0];
                    double SecRight = inputData.MemSections[memSecptrx + 1 + mbrSec, 1];
                    double dbLen = SecRight - SecLeft;
                    // The material value in column 0 (den) is passed to Integral along with dbArea
                    // for each section.
                    double den = inputData.MatProp[(int)Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 3]), 0];
                    double dbArea = inputData.secProps.Data[inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 2]), 0], 5];
                    double dbIZ = inputData.secProps.Data[inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 2]), 1], 5];
                    double Left = 0;
                    double Right = 0;
                    double xLeft = 0;
                    double xRight = 0;


                    // These cases clip the loaded span [L, len - a] to this section. If no case
                    // matches, Left and Right stay 0 and the interval has zero width.
                    if (L >= SecLeft && len - a <= SecRight)
                    {
                        Left = L;
                        Right = len - a;

                    }

                    if (L < SecLeft && len - a < SecRight && len - a > SecLeft)
                    {
                        Left = SecLeft;
                        Right = len - a;


                    }


                    if (L < SecLeft && len - a > SecRight)
                    {
                        Left = SecLeft;
                        Right = SecRight;

                    }

                    if (L > SecLeft && len - a > SecRight && L < SecRight)
                    {
                        Left = L;
                        Right = SecRight;
                    }

                    // xLeft and xRight cover the part of the section beyond the load end, where
                    // the accumulated ramp load P is constant.
                    if (len - a <= SecLeft)
                    {
                        xLeft = SecLeft;
                        xRight = SecRight;
                    }

                    if (len - a > SecLeft && len - a <= SecRight)
                    {
                        xLeft = len - a;
                        xRight = SecRight;
                    }


                    // Xp sums M1 over the loaded part, and xp sums the constant P from the load
                    // end onward, section by section.
                    Xp = Xp + Integral(Left, Right, 1, 0, den, M1, Area, dbArea, dbIZ, dbLen);
                    xp = xp + Integral(xLeft, xRight, P, 0, 0, 0, 1, den, Area, dbArea, dbIZ, dbLen);

                }
                double X = Xp + xp;

                // The far-end value comes from compatibility with flexibility[0,0]. The near-end
                // value then balances the total, so both ends sum to -P. For example, P = 6 and
                // retVal[6] = -2 give retVal[0] = -4.
                retVal[6] = -1 * X / flexibility[0, 0];
                retVal[0] = -1 * (P + retVal[6]); ////to get the left side reactions

            }




            //// For the distributed load
            if (pointLoad != 0)
            {
                // The uniform part is handled separately and added to any ramp result already in
                // retVal.
                double XpD = 0;
                double xpD = 0;

                for (int mbrSec = 0; mbrSec < memSecLen; mbrSec++)
                {


                    double SecLeft = inputData.MemSections[memSecptrx + 1 + mbrSec, 0];
                    double SecRight = inputData.MemSections[memSecptrx + 1 + mbrSec, 1];
                    double dbLen = SecRight - SecLeft;
                    double den = inputData.MatProp[(int)Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 3]), 0];
                    // dbAxialForce holds the same column 5 value that the ramp loop reads as
                    // dbArea.
                    dbAxialForce = inputData.secProps.Data[inputData.secProps.Pointer[(int)Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 2]), 0], 5];
                    double dbIZ = inputData.secProps.Data[inputData.secProps.Pointer[(int)Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 2]), 1], 5];

                    double Left = 0;
                    double Right = 0;
                    double xLeft = 0;
                    double xRight = 0;


                    if (L >= SecLeft && len - a <= SecRight)
                    {
                        Left = L;
                        Right = len - a;

                    }

                    if (L < SecLeft && len - a < SecRight && len - a > SecLeft)
                    {
                        Left = SecLeft;
                        Right = len - a;


                    }


                    if (L < SecLeft && len - a > SecRight)
                    {
                        Left = SecLeft;
                        Right = SecRight;

                    }

                    if (L > SecLeft && len - a > SecRight && L < SecRight)
                    {
                        Left = L;
                        Right = SecRight;
                    }

                    if (len - a <= SecLeft)
                    {
                        xLeft = SecLeft;
                        xRight = SecRight;
                    }

                    if (len - a > SecLeft && len - a <= SecRight)
                    {
                        xLeft = len - a;
                        xRight = SecRight;
                    }

                    // XpD integrates the uniform intensity starting at L over the clipped loaded
                    // part.
                    XpD = XpD + Integral(Left, Right, pointLoad, L, 1, 0, 1, den, Area, dbAxialForce, dbIZ, dbLen);


                    // Beyond the load end the full uniform resultant pointLoad * (b - a) is
                    // constant.
                    xpD = xpD + Integral(xLeft, xRight, pointLoad * (b - a), 0, 0, 0, 1, den, Area, dbAxialForce, dbIZ, dbLen);

                }
                double XD = XpD + xpD;
                // xD is the uniform resultant. An intensity of 2 over a length of 4 gives 8.
                double xD = pointLoad * (b - a);
                // The two increments together sum to -xD, so axial equilibrium still holds after
                // superposing with the ramp part.
                retVal[6] = retVal[6] - XD / flexibility[0, 0];
                retVal[0] = retVal[0] - xD + XD / flexibility[0, 0]; ////to get the left side reactions
            }







            // Only entries 0 and 6 can be nonzero.
            return retVal;


        }





        
        /// <summary>
        /// Gives the fixed-end shear and moment at both ends for a trapezoidal load in y, returning
        /// entries 1, 5, 7 and 11. The ramp and uniform parts are each solved for the far-end
        /// values through compatibility. The near-end values then come from equilibrium, and the
        /// two parts are superposed.
        /// </summary>
        public double[] FixedEndForce_TrapezoidalLoad_y(double a, double b, double[] q, double[,] flexibility, InputData inputData, double len, int elem)
        {
            //// using the moment integration method, page 199 of Kassimali
            //// Moment diagram shall be from the left
            double[] retVal = new double[12];


            int memSecptrx = inputData.CON[elem, 4];
            int memSecLen = Convert.ToInt16(inputData.MemSections[memSecptrx, 0]);
            ////// M1L = FOR M1 Diagram towads the left
            ////// M1R = FOR M1 Diagram towads the right

            double[,] compliance = new double[2, 2] { { flexibility[1, 1], flexibility[1, 5] }, { flexibility[1, 5], flexibility[5, 5] } };
            compliance = Inverse2x2(compliance);

            double load_1xM1L = 0, load_2xM1L = 0; //// For Integration method
            double L = len - b;
            // The uniform intensity takes its sign from q[1]. For example, q = {-5, -2} gives
            // pointLoad = -2.
            double pointLoad = Math.Min(Math.Abs(q[0]), Math.Abs(q[1]));
            if (q[1] < 0) pointLoad = -1 * pointLoad;

            // M2 is the lever arm measured from L + (b - a) / 2, the midpoint of the loaded span.
            // That is where the uniform resultant acts.
            Func<double, double> M2 = (X) => (X - L - (b - a) / 2);
            double J = 0;
            double YB = 0;

            // The common part is removed in the direction of the sign of q[0]. So q = {5, 2} gives
            // a ramp of 3 and 0, and q = {-5, -2} gives -3 and 0.
            if (q[0] > 0)
            {


                load_1xM1L = q[0] - Math.Min(Math.Abs(q[0]), Math.Abs(q[1]));
                load_2xM1L = q[1] - Math.Min(Math.Abs(q[0]), Math.Abs(q[1]));
            }
            else
            {
                load_1xM1L = q[0] + Math.Min(Math.Abs(q[0]), Math.Abs(q[1]));
                load_2xM1L = q[1] + Math.Min(Math.Abs(q[0]), Math.Abs(q[1]));
            }
            // Ramp ends that differ by no more than 1e-9 are treated as uniform, and the ramp
            // block is skipped.
            if (Math.Abs(load_1xM1L - load_2xM1L)>.000000001)
            {

                ////// For values on the Left side of the hinge and Right side of the hinge
                Func<double, double> M1L = (X) => ((load_1xM1L - load_2xM1L) / (b - a) * X
                                                + load_1xM1L - (load_1xM1L - load_2xM1L) / (b - a) * (len - a));

                // M1L_1 is the first antiderivative of M1L and M1L_2 the second. Both are shifted
                // below so they vanish at L.
                Func<double, double> M1L_1 = (X) => ((load_1xM1L - load_2xM1L) / (b - a) * (X * X / 2)
                                                + load_1xM1L * X - (load_1xM1L - load_2xM1L) / (b - a) * X * (len - a));

                Func<double, double> M1L_2 = (X) => ((load_1xM1L - load_2xM1L) / (b - a) * (X * X * X / (2 * 3))
                                                + load_1xM1L * (X * X) / 2 - (load_1xM1L - load_2xM1L) / (b - a) * (X * X) * (len - a) / 2);

                // Cv uses the unshifted M1L_1 and must be computed before the lambda is replaced.
                double Cv = -1 * M1L_1(L);
                M1L_1 = (X) => ((load_1xM1L - load_2xM1L) / (b - a) * (X * X / 2)
                                                + load_1xM1L * X - (load_1xM1L - load_2xM1L) / (b - a) * X * (len - a) + Cv);


                // M4 is the integral of the constant Cv. Adding it keeps M1L_2 the antiderivative
                // of the shifted M1L_1.
                Func<double, double> M4 = (X) => (Cv * X);

                if (Cv != 0)
                    M1L_2 = (X) => ((load_1xM1L - load_2xM1L) / (b - a) * (X * X * X / (2 * 3))
                                                 + load_1xM1L * (X * X) / 2 - (load_1xM1L - load_2xM1L) / (b - a) * (X * X) * (len - a) / 2 + M4(X));

                // Cm must be taken after M4 is included, so that the final M1L_2 is zero at L.
                double Cm = -1 * M1L_2(L);


                ////// Schemeticdistribution
                if (Cv != 0)
                    M1L_2 = (X) => ((load_1xM1L - load_2xM1L) / (b - a) * (X * X * X / (2 * 3))
                                                 + load_1xM1L * (X * X) / 2 - (load_1xM1L - load_2xM1L) / (b - a) * (X * X) * (len - a) / 2 + M4(X) + Cm);
                else
                    M1L_2 = (X) => ((load_1xM1L - load_2xM1L) / (b - a) * (X * X * X / (2 * 3))
                                                 + load_1xM1L * (X * X) / 2 - (load_1xM1L - load_2xM1L) / (b - a) * (X * X) * (len - a) / 2 + Cm);


                // AL and BL are integrals of M1L over the loaded span. Their ratio gives the
                // reference point used by M3.
                double AL = Integral(L, len - a, 1, 1, 1, M1L, Area, 1, 1, len);
                double BL = Integral(L, len - a, 1, 0, 1, M1L, Area, 1, 1, len);
                double xbarM1L = AL / BL;
                // P is the total ramp load at the load end. It stays constant from there to the
                // member end.
                double P = M1L_1(len - a);

                // M3 is the lever arm measured from xbarM1L.
                Func<double, double> M3 = (X) => (X - xbarM1L);




                double ycI = 0, yyI = 0, K = 0, X = 0, x = 0, xp = 0; //// For the integral part



                for (int mbrSec = 0; mbrSec < memSecLen; mbrSec++)
                {
                    double dbLeft = inputData.MemSections[memSecptrx + 1 + mbrSec, 0]; //// Left end of the member section
                    double dbRight = inputData.MemSections[memSecptrx + 1 + mbrSec, 1];
                    double dbLen = dbRight - dbLeft;
                    double dbDen = inputData.MatProp[(int)Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 3]), 0];
                    // G is derived as E / (2(1 + v)), with E from material column 0 and v from
                    // material column 1.
                    double G = dbDen / (2 * (1 + inputData.MatProp[(int)Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 3]), 1]));//// Shear modulus
                    // Iz and Iy come from column 1 of the two Data rows. The shear areas dbAy and
                    // dbAz come from column 3.
                    double Iz = inputData.secProps.Data[inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 2]), 0], 1]; //// Strong axis = Iz, Strong axis is the x in our model
                    double Iy = inputData.secProps.Data[inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 2]), 1], 1]; //// Weak axis = Iy, Weak axis is in the y direction in our model
                    double dbAy = inputData.secProps.Data[inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 2]), 0], 3];
                    double dbAz = inputData.secProps.Data[inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 2]), 1], 3];

                    int secType = Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 2]);
                    //// Added The section shape index to the pointer Row equation
                    //// if it is 'W' then the inertia will be Iz, if its 'C' then Iy

                    int inertiaDirection = inputData.secProps.Pointer[secType, 3];
                    // An inertia direction of 0 is treated as 1.
                    if (inertiaDirection == 0) inertiaDirection = 1;

                    double dbLeftM1L = 0;
                    double dbRightM1L = 0;
                    double dbLeftM1R = 0;
                    double dbRightM1R = 0;

                    // Here dbRightM1L receives the lower limit and dbLeftM1L the upper limit of
                    // the overlap with [L, len - a]. If no case matches, both stay 0.
                    if (L >= dbLeft && len - a <= dbRight)
                    {
                        dbRightM1L = L;
                        dbLeftM1L = len - a;
                    }
                    else if (L < dbLeft && len - a < dbRight && len - a > dbLeft)
                    {
                        dbRightM1L = dbLeft;
                        dbLeftM1L = len - a;
                    }
                    else if (L < dbLeft && len - a > dbRight)
                    {
                        dbRightM1L = dbLeft;
                        dbLeftM1L = dbRight;
                    }
                    else if (L > dbLeft && len - a > dbRight && L < dbRight)
                    {
                        dbRightM1L = L;
                        dbLeftM1L = dbRight;
                    }

                    // These limits cover the part of this section beyond the load end, up to the
                    // section's right end.
                    if (len - a <= dbLeft)
                    {
                        dbRightM1R = dbLeft;
                        dbLeftM1R = dbRight;
                    }
                    else if (len - a > dbLeft && len - a < dbRight)
                    {
                        dbRightM1R = len - a;
                        dbLeftM1R = dbRight;
                    }

                    // ycI and yyI integrate the ramp moment M1L_2 over the loaded overlap for the
                    // flexural terms.
                    ycI = ycI + Integral(dbRightM1L, dbLeftM1L, 1, 1, dbDen, M1L_2, InertiaZ, Iz, Iy, dbLen, inertiaDirection);
                    yyI = yyI + Integral(dbRightM1L, dbLeftM1L, 1, 0, dbDen, M1L_2, InertiaZ, Iz, Iy, dbLen, inertiaDirection);


                    // Shear deformation terms are added only when both shear areas are nonzero.
                    if (dbAy != 0 && dbAz != 0)
                    {
                        K = K + Integral(dbRightM1L, dbLeftM1L, 1, 0, G, M1L_1, ShearAreaY, dbAy, dbAz, dbLen);
                        // J and YB are declared outside this block and feed the uniform solution
                        // below. When the ramp block is skipped they are summed in the uniform loop.
                        J = J + Integral(dbRightM1L, dbLeftM1L, pointLoad, L, 1, 0, 1, G, ShearAreaY, dbAy, dbAz, dbLen);

                    }
                    // X and x integrate the constant P with lever arm M3 beyond the load end.
                    X = X + Integral(dbRightM1R, dbLeftM1R, P, 1, dbDen, M3, InertiaZ, Iz, Iy, dbLen, inertiaDirection);

                    x = x + Integral(dbRightM1R, dbLeftM1R, P, 0, dbDen, M3, InertiaZ, Iz, Iy, dbLen, inertiaDirection);

                    if (dbAy != 0 && dbAz != 0)
                    {
                        xp = xp + Integral(dbRightM1R, dbLeftM1R, P, 0, 0, 0, 1, G, ShearAreaY, dbAy, dbAz, dbLen);

                        YB = YB + Integral(dbRightM1R, dbLeftM1R, pointLoad * (b - a), 0, 0, 0, 1, G, ShearAreaY, dbAy, dbAz, len);

                    }

                }

                // AI and BI are the two compatibility sums. The compliance matrix turns them into
                // the far-end values.
                double AI = ycI + X + K + xp;
                double BI = yyI + x;

                double[] AAI = new double[] { AI, BI };

                AAI = mvMultiply(compliance, AAI);

                // The negated results become the far-end shear (entry 7) and moment (entry 11).
                double BB = -1 * AAI[0];
                double CC = -1 * AAI[1];
                // D is the total ramp load. DD balances it, so entries 1 and 7 sum to -D; for
                // example, D = 6 and BB = -2 give DD = -4.
                double D = Integral(L, len - a, 1, 0, 1, M1L, Area, 1, 1, len);
                double DD = -1 * (D + BB);

                // E and F recompute the ramp reference point with a last argument of 1, and
                // xbarM1L is reassigned before the moment balance.
                double E = Integral(L, len - a, 1, 1, 1, M1L, Area, 1, 1, 1);

                double F = Integral(L, len - a, 1, 0, 1, M1L, Area, 1, 1, 1);
                xbarM1L = E / F;
                // EE balances moments about the near end, using D with arm len - xbarM1L and BB
                // with arm len.
                double EE = -1 * (CC + D * (len - xbarM1L) + BB * len);

                retVal[1] = DD;
                retVal[5] = EE;

                retVal[7] = BB;
                retVal[11] = CC;
            }

            // The uniform part runs whether or not the ramp block ran, and adds its values to
            // entries 1, 5, 7 and 11.
            if (pointLoad != 0)
            {

                // Yrb and yrb bound the stretch from the load end to the member end, where the
                // uniform resultant is constant.
                double YA = 0, YC = 0, Yrb = len - a, yrb = len;
                double RX = 0, RY = 0;



                for (int mbrSec = 0; mbrSec < memSecLen; mbrSec++)
                {
                    double dbLeft = inputData.MemSections[memSecptrx + 1 + mbrSec, 0];
                    double dbRight = inputData.MemSections[memSecptrx + 1 + mbrSec, 1];
                    double dbLen = dbRight - dbLeft;
                    double dbDen = inputData.MatProp[(int)Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 3]), 0];
                    double Iz = inputData.secProps.Data[inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 2]), 0], 1]; //// Strong axis = Iz, Strong axis is the x in our model
                    double Iy = inputData.secProps.Data[inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 2]), 1], 1]; //// Weak axis = Iy, Weak axis is in the y direction in our model

                    int secType = Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 2]);
                    //// Added The section shape index to the pointer Row equation
                    //// if it is 'W' then the inertia will be Iz, if its 'C' then Iy

                    int inertiaDirection = inputData.secProps.Pointer[secType, 3];
                    if (inertiaDirection == 0) inertiaDirection = 1;

                    ////For moment near the left hinge
                    if (Math.Abs(load_1xM1L - load_2xM1L) <= .000000001)
                    {
                        int matIdx = (int)Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 3]);
                        double G = dbDen / (2 * (1 + inputData.MatProp[matIdx, 1]));
                        double dbAy = inputData.secProps.Data[inputData.secProps.Pointer[secType, 0], 3];
                        double dbAz = inputData.secProps.Data[inputData.secProps.Pointer[secType, 1], 3];
                        if (dbAy != 0 && dbAz != 0)
                        {
                            double jLeft = Math.Max(L, dbLeft), jRight = Math.Min(len - a, dbRight);
                            if (jLeft < jRight)
                                J = J + Integral(jLeft, jRight, pointLoad, L, 1, 0, 1, G, ShearAreaY, dbAy, dbAz, dbLen);
                            double ybLeft = Math.Max(len - a, dbLeft);
                            if (ybLeft < dbRight)
                                YB = YB + Integral(ybLeft, dbRight, pointLoad * (b - a), 0, 0, 0, 1, G, ShearAreaY, dbAy, dbAz, len);
                        }
                    }


                    // YC and YA integrate the uniform intensity from L over the part of the loaded
                    // span inside this section.
                    if (L >= dbLeft && len - a <= dbRight)
                    {
                        YC = YC + Integral(L, len - a, pointLoad, L, 2, 0, 2, dbDen, InertiaZ, Iz, Iy, dbLen, inertiaDirection);
                        YA = YA + Integral(L, len - a, pointLoad, L, 2, 1, 2, dbDen, InertiaZ, Iz, Iy, dbLen, inertiaDirection);
                    }
                    else if (L <= dbLeft && dbRight <= len - a)
                    {
                        YC = YC + Integral(dbLeft, dbRight, pointLoad, L, 2, 0, 2, dbDen, InertiaZ, Iz, Iy, dbLen, inertiaDirection);
                        YA = YA + Integral(dbLeft, dbRight, pointLoad, L, 2, 1, 2, dbDen, InertiaZ, Iz, Iy, dbLen, inertiaDirection);

                    }
                    else if (L <= dbLeft && len - a <= dbRight && dbLeft < len - a)
                    {
                        YC = YC + Integral(dbLeft, len - a, pointLoad, L, 2, 0, 2, dbDen, InertiaZ, Iz, Iy, dbLen, inertiaDirection);
                        YA = YA + Integral(dbLeft, len - a, pointLoad, L, 2, 1, 2, dbDen, InertiaZ, Iz, Iy, dbLen, inertiaDirection);
                    }
                    else if (dbLeft <= L && dbRight <= len - a && L < dbRight)
                    {
                        YC = YC + Integral(L, dbRight, pointLoad, L, 2, 0, 2, dbDen, InertiaZ, Iz, Iy, dbLen, inertiaDirection);
                        YA = YA + Integral(L, dbRight, pointLoad, L, 2, 1, 2, dbDen, InertiaZ, Iz, Iy, dbLen, inertiaDirection);
                    }
                }

                // The second loop integrates the uniform resultant with lever arm M2 over the
                // stretch from the load end to the member end.
                for (int mbrSec = 0; mbrSec < memSecLen; mbrSec++)
                {
                    double dbLeft = inputData.MemSections[memSecptrx + 1 + mbrSec, 0];
                    double dbRight = inputData.MemSections[memSecptrx + 1 + mbrSec, 1];
                    double dbLen = dbRight - dbLeft;
                    double dbDen = inputData.MatProp[(int)Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 3]), 0];
                    double Iz = inputData.secProps.Data[inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 2]), 0], 1]; //// Strong axis = Iz, Strong axis is the x in our model
                    double Iy = inputData.secProps.Data[inputData.secProps.Pointer[Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 2]), 1], 1]; //// Weak axis = Iy, Weak axis is in the y direction in our model

                    int secType = Convert.ToInt16(inputData.MemSections[memSecptrx + 1 + mbrSec, 2]);
                    //// Added The section shape index to the pointer Row equation
                    //// if it is 'W' then the inertia will be Iz, if its 'C' then Iy

                    int inertiaDirection = inputData.secProps.Pointer[secType, 3];
                    if (inertiaDirection == 0) inertiaDirection = 1;

                    if (dbLeft <= Yrb && yrb <= dbRight)
                    {
                        RX = RX + Integral(Yrb, yrb, pointLoad * (b - a), 1, dbDen, M2, InertiaZ, Iz, Iy, dbLen, inertiaDirection);

                        RY = RY + Integral(Yrb, yrb, pointLoad * (b - a), 0, dbDen, M2, InertiaZ, Iz, Iy, dbLen, inertiaDirection);
                    }
                    else if (Yrb <= dbLeft && dbRight <= yrb)
                    {
                        RX = RX + Integral(dbLeft, dbRight, pointLoad * (b - a), 1, dbDen, M2, InertiaZ, Iz, Iy, dbLen, inertiaDirection);

                        RY = RY + Integral(dbLeft, dbRight, pointLoad * (b - a), 0, dbDen, M2, InertiaZ, Iz, Iy, dbLen, inertiaDirection);
                    }
                    else if (Yrb <= dbLeft && yrb <= dbRight && dbLeft < yrb)
                    {
                        RX = RX + Integral(dbLeft, yrb, pointLoad * (b - a), 1, dbDen, M2, InertiaZ, Iz, Iy, dbLen, inertiaDirection);

                        RY = RY + Integral(dbLeft, yrb, pointLoad * (b - a), 0, dbDen, M2, InertiaZ, Iz, Iy, dbLen, inertiaDirection);
                    }
                    else if (dbLeft <= Yrb && dbRight <= yrb && Yrb < dbRight)
                    {
                        RX = RX + Integral(Yrb, dbRight, pointLoad * (b - a), 1, dbDen, M2, InertiaZ, Iz, Iy, dbLen, inertiaDirection);

                        RY = RY + Integral(Yrb, dbRight, pointLoad * (b - a), 0, dbDen, M2, InertiaZ, Iz, Iy, dbLen, inertiaDirection);
                    }
                }


                // Y collects the flexural terms for the first compatibility equation. J and YB add
                // the shear terms.
                double Y = YA + RX;
                double y = YC + RY;
                double YYi = Y + J + YB;
                double[] XXi = new double[] { YYi, y };
                // As in the ramp part, the compliance matrix gives the far-end values, which are
                // negated into AAi and BBi.
                XXi = mvMultiply(compliance, XXi);
                double AAi = -1 * XXi[0];
                double BBi = -1 * XXi[1];
                // CCi is the uniform resultant. For example, 2 over a length of 4 gives 8.
                double CCi = pointLoad * (b - a);

                // DDi is the Integral over [a, b] divided by the resultant. It is used as the
                // resultant's lever arm in the moment balance.
                double DDi = Integral(a, b, pointLoad, 0, 0, 1, 1, 1, Area, 1, 1, 1) / (pointLoad * (b - a));
                // EEi balances shear, so the near and far values sum to -CCi. For example, CCi = 8
                // and AAi = -3 give EEi = -5.
                double EEi = -1 * (AAi + CCi);
                // FFi balances moments about the near end, using the resultant at arm DDi and the
                // far-end shear at arm len.
                double FFi = -1 * (BBi + CCi * DDi + AAi * len);

                // The uniform results are added to the ramp results, so a general trapezoid is the
                // sum of both parts.
                retVal[1] = retVal[1] + EEi;
                retVal[5] = retVal[5] + FFi;

                retVal[7] = retVal[7] + AAi;
                retVal[11] = retVal[11] + BBi;


            }


            // Only entries 1, 5, 7 and 11 can be nonzero.
            return retVal;

        }


    }

}

using System;
using System.Collections.Generic;
using System.Linq;
namespace SAC2
{
    public partial class StructuralAnalysisCore
    {
        #region Static Methods
        /// <summary>
        /// Returns an array with the shear diagram
        /// </summary>
        /// <param name="nPts">Numbe of segment points</param>
        /// <param name="length">Member Length</param>
        /// <param name="Reaction">Member Reactions</param>
        /// <param name="Loads">Applied Loads</param>
        /// <returns></returns>
        public double[,] ShearDiagram(int nPts, double length, double[] Reaction, MemberLoads Loads)
        {
            // Evaluates shear at nPts + 1 evenly spaced points. Column 0 holds the position and
            // column 1 the shear. Trapezoidal rows are laid out as start magnitude, start
            // position, end magnitude, end position.
            double p = 0;

            int nPointLoads = 0;
            int nTrapezoidalLoads = 0;

            // populate Abscisa with the points where the diagram is evaluated
            double[,] Diagram = new double[nPts + 1, 2];
            // For example, length 120 and nPts 10 give deltaX = 12 and positions 0, 12, ... 120.
            double deltaX = length / nPts;
            for (int i = 0; i <= nPts; i++)
            {
                Diagram[i, 0] = deltaX * i;
            }

            // Overlaps are merged before the rows are counted, because merging can change how many
            // trapezoidal rows there are. This call reads Loads.Trapezoidal even when Type[1] is
            // not 1, so that array must always be allocated.
            CombineOverlappingTrapezoidalLoads(ref Loads);

            // gets the number of point loads and trapezoidal loads
            if (Loads.Type[0] == 1) // It has Point loads
            {
                // A Type flag equal to 1 marks that load kind as present: index 0 for point loads,
                // 1 for trapezoidal and 2 for moments.
                nPointLoads = Loads.Point.GetLength(0);
            }
            if (Loads.Type[1] == 1) // It has Trap loads
            {
                nTrapezoidalLoads = Loads.Trapezoidal.GetLength(0);
            }

            // order the index of the trapezoidal loads
            int[] trapLoadIndex = new int[nTrapezoidalLoads];
            // With a single load the index array already holds 0, so no ordering is needed.
            if (nTrapezoidalLoads > 1)
            {
                for (int i = 0; i < nTrapezoidalLoads; i++)
                {
                    trapLoadIndex[i] = i;
                }
                // start with the leftmost starting point, and proceed to the rightmost starting point
                int control = 10;
                // This is a bubble sort on start position. control counts the swaps made in a
                // pass, and the loop ends after a pass with none. The starting value of 10 only
                // forces the first pass.
                while (control > 0)
                {
                    control = 0;
                    for (int k = 1; k < nTrapezoidalLoads; k++)
                    {
                        double s1 = Loads.Trapezoidal[trapLoadIndex[k - 1], 1];
                        double s2 = Loads.Trapezoidal[trapLoadIndex[k], 1];
                        if (s2 < s1)
                        {
                            int aux = trapLoadIndex[k - 1];
                            trapLoadIndex[k - 1] = trapLoadIndex[k];
                            trapLoadIndex[k] = aux;
                            control++;
                        }

                    }
                }
            }



            // populate Diagram with reactions
            // Note that Left Reaction is assumed positive 
            for (int k = 0; k <= nPts; k++)
            {
                // Shear starts at the left reaction at every point, and the loads below are
                // layered on top.
                Diagram[k, 1] = Reaction[0];
            }

            // add influence of distributed loads
            for (int l = 0; l < nTrapezoidalLoads; l++)
            {
                // Each load rebuilds the diagram from sInd onward by chaining from the previous
                // point, so values right of sInd are replaced rather than added to. Working in
                // ascending start order, with overlaps already merged, lets each load begin from
                // the level left by the loads before it.
                int n = trapLoadIndex[l]; // we work in the order given by trapLoadIndex

                // test if load is not 0, 0
                if (Loads.Trapezoidal[n, 0] != 0 || Loads.Trapezoidal[n, 2] != 0)
                {
                    // If the load starts beyond the last point, sInd stays 0. If it ends beyond
                    // the last point, eInd stays nPts.
                    int sInd = 0;
                    int eInd;
                    // compute index of start of operation
                    for (int i = 0; i <= nPts; i++)
                    {
                        if (Diagram[i, 0] >= Loads.Trapezoidal[n, 1])
                        {
                            sInd = i;
                            break;
                        }
                    }
                    // compute index of end operation
                    eInd = nPts;
                    for (int i = 0; i <= nPts; i++)
                    {
                        if (Diagram[i, 0] >= Loads.Trapezoidal[n, 3])
                        {
                            eInd = i;
                            break;
                        }
                    }


                    // get the loads at both points
                    double m1 = -Loads.Trapezoidal[n, 0];
                    double m2 = -Loads.Trapezoidal[n, 2];
                    double x1 = Loads.Trapezoidal[n, 1];
                    double x2 = Loads.Trapezoidal[n, 3];
                    // The loads are negated and placed on the line y = slope * x + mm. For
                    // example, magnitudes 2 at x = 0 and 4 at x = 10 give slope -0.2 and mm -2.
                    // The start and end positions must differ, or the divisor is zero.
                    double slope = (m2 - m1) / (x2 - x1);
                    double mm = m1 - slope * x1;
                    double M0 = slope * Diagram[sInd, 0] + mm;

                    for (int i = sInd + 1; i <= nPts; i++)
                    {
                        double Mi = slope * Diagram[i, 0] + mm;
                        double average;
                        // This is the trapezoid area between two neighbouring points, the smaller
                        // magnitude times deltaX plus half the difference times deltaX. For
                        // example, |M0| = 2, |Mi| = 2.4 and deltaX = 2 give 4 + 0.4 = 4.4, the
                        // same as (2 + 2.4) / 2 * 2.
                        if (Math.Abs(Mi) > Math.Abs(M0))
                        {
                            average = Math.Abs(M0) * deltaX + (Math.Abs(Mi) - Math.Abs(M0)) * deltaX / 2;
                        }
                        else
                        {
                            average = Math.Abs(Mi) * deltaX + (Math.Abs(M0) - Math.Abs(Mi)) * deltaX / 2;
                        }
                        // The sign of the whole span comes from the start magnitude alone, because
                        // the areas above are taken as absolute values.
                        if (Loads.Trapezoidal[n, 0] > 0)
                        {
                            Diagram[i, 1] = Diagram[i - 1, 1] + average;
                        }
                        else
                        {
                            Diagram[i, 1] = Diagram[i - 1, 1] - average;
                        }

                        M0 = Mi;
                    }
                    // Integration above ran to the end of the member. Past the load end the shear
                    // is reset to the value at eInd, so it stays flat.
                    for (int i = eInd + 1; i <= nPts; i++)
                    {
                        Diagram[i, 1] = Diagram[eInd, 1];
                    }
                }

            }
            // add influence of point loads
            for (int pl = 0; pl < nPointLoads; pl++)
            {
                // This finds the first point strictly right of the load. A load exactly on a point
                // leaves that point unchanged. If no point lies right of the load, psInd stays 0
                // and the load is added at every point.
                int psInd = 0;
                // compute index of start of operation
                for (int i = 0; i <= nPts; i++)
                {
                    if (Diagram[i, 0] > Loads.Point[pl, 1])
                    {
                        psInd = i;
                        break;
                    }
                }
                for (int j = psInd; j <= nPts; j++)
                {

                    // Point loads are added with their sign as given, whereas trapezoidal
                    // magnitudes are negated above.
                    Diagram[j, 1] = Diagram[j, 1] + ((Loads.Point[pl, 0]));

                }
            }

            // add influence of uniform loads
            // =-1, up 
            // =+1, down
            p = Loads.Uniform;
            // Adds p times the position. For example, p = 0.5 at position 12 adds 6.
            if (p != 0)
            {
                for (int i = 0; i <= nPts; i++)
                    Diagram[i, 1] = Diagram[i, 1] + p * Diagram[i, 0];
            }

            // returns the shear diagram
            return Diagram;
        }
        /// <summary>
        /// Returns an array with the Moment diagram
        /// </summary>
        /// <param name="nPts"></param>
        /// <param name="length"></param>
        /// <param name="Reaction"></param>
        /// <param name="Loads"></param>
        /// <param name="Shear"></param>
        /// <returns></returns>
        public double[,] MomentDiagram(int nPts, double length, double[] Reaction, MemberLoads Loads, double[,] Shear)
        {
            // Moment is the running integral of shear, plus the left end moment Reaction[1] and
            // any concentrated moments.
            int nConcentratedMoment = 0;

            // create an array of diagram points
            double[,] Diagram = new double[nPts + 1, 2];
            // The step is length / 12 / nPts, so positions here are one twelfth of those in
            // ShearDiagram. For example, length 120 and nPts 10 give a step of 1.0 here against 12
            // there. Moment load positions are compared in these scaled units.
            double deltax = length / 12.0 / nPts;
            for (int i = 0; i <= nPts; i++)
            {
                Diagram[i, 0] = deltax * i;
            }

            // finds the number of applied concentrated momemnts
            if (Loads.Type[2] == 1)
                nConcentratedMoment = Loads.Moment.GetLength(0);

            // calculate the moment diagram as the integral of the shear diagram

            for (int i = 1; i <= nPts; i++)
            {
                double s1 = Shear[i - 1, 1];
                double s2 = Shear[i, 1];
                // This is a trapezoid integration of shear over each step. Shear must have at
                // least nPts + 1 rows. Only its column 1 is read.
                Diagram[i, 1] = Diagram[i - 1, 1] + 0.5 * (s2 + s1) * deltax;
            }

            // add the reactions
            for (int i = 0; i <= nPts; i++)
            {
                // The left end moment is added as a constant offset at every point.
                Diagram[i, 1] = Diagram[i, 1] + Reaction[1];
            }

            #region Side influence of applied concentrated moments
            // This section fills out the moment diagram taking into account the effect of applied concentrated moments
            for (int cMmnt = 0; cMmnt < nConcentratedMoment; cMmnt++)
            {
                // Finds the point in the diagram coincident with the position of the concentrated moment.
                int cMmntIndex = 0;
                for (int i = 0; i <= nPts; i++)
                {
                    double l = Diagram[i, 0];
                    // Here the first point at or beyond the moment position is used, unlike point
                    // loads in ShearDiagram, which use the first point strictly beyond. If no
                    // point qualifies, the index stays 0 and the moment is added along the whole
                    // diagram.
                    if (l >= Loads.Moment[cMmnt, 1])
                    {
                        cMmntIndex = i;
                        break;
                    }
                }

                // All subsequent points in the diagram will be affected by this concentrated load
                for (int i = cMmntIndex; i <= nPts; i++)
                {
                    Diagram[i, 1] = Diagram[i, 1] + Loads.Moment[cMmnt, 0];
                }
            }
            #endregion

            return Diagram;
        }
        /// <summary>
        /// Returns an array with curvature and points for a Moment Diagram
        /// </summary>
        /// <param name="moment"></param>
        /// <param name="MemSecs"></param>
        /// <param name="SecProps"></param>
        /// <param name="SecPropsPtr"></param>
        /// <param name="MatProps"></param>
        /// <param name="RowNum"></param>
        /// <param name="length"></param>
        /// <param name="BoundaryConditions"></param>
        /// <returns></returns>
        public double[,] CurvatureDiagram(ref double[,] moment, ref double[,] MemSecs, ref double[,] SecProps, ref int[,] SecPropsPtr, ref double[,] MatProps, int RowNum, double length, double[][] BoundaryConditions)
        {
            // Integrates moment along the member, divides each accumulated value by E times the
            // section inertia at that point, then adds BoundaryConditions[0][5].
            double E;
            int iTest;
            double abscisa;
            int nPoints = moment.GetLength(0);
            // Row RowNum, column 0 holds the section count. Rows RowNum+1 to RowNum+nSections hold
            // start, end, section id and material id. Convert.ToInt16 rounds to the nearest whole
            // number rather than truncating.
            int nSections = System.Convert.ToInt16(MemSecs[RowNum, 0]);
            double[,] Diagram = new double[nPoints, 2];

            for (int j = 0; j < nPoints; j++)
                Diagram[j, 0] = moment[j, 0];


            // integrate the Moment to obtain slope
            double deltax = length / nPoints;
            for (int i = 1; i < nPoints; i++)
            {
                double m1 = moment[i - 1, 1];
                double m2 = moment[i, 1];
                // Each increment is scaled by 12, the factor marked inch.
                Diagram[i, 1] = Diagram[i - 1, 1] + ((m2 + m1) / 2.0) * deltax * 12; // inch
            }
            // then factor by non-linear distrbution of inertia along the beam	
            for (int j = 0; j < nPoints; j++)
            {
                // The counter is incremented before the row is read, so the scan starts at row
                // RowNum+1.
                int usntns = 0;
                while (usntns >= 0 && usntns < nSections)
                {
                    usntns++;
                    double startAbsc = MemSecs[RowNum + usntns, 0];
                    double endAbsc = MemSecs[RowNum + usntns, 1];
                    abscisa = moment[j, 0];
                    int idSect = (int)MemSecs[RowNum + usntns, 2];
                    int ptMC = (int)MemSecs[RowNum + usntns, 3];
                    // Both bounds are inclusive, so a point on a shared boundary takes the first
                    // matching section. A point covered by no section keeps its integrated value
                    // undivided. Section bounds must be in the same units as the moment abscissas.
                    if (startAbsc <= abscisa && abscisa <= endAbsc)
                    {
                        double beamDepth = SecProps[SecPropsPtr[idSect, 0], 1];
                        double beamWidth = SecProps[SecPropsPtr[idSect, 1], 1];
                        E = MatProps[ptMC, 0];
                        iTest = SecPropsPtr[idSect, 3];
                        // An inertia mode of 0 is passed to InertiaZ as 1.
                        if (iTest == 0)
                            iTest = 1;
                        // Taking the absolute value of E times inertia keeps the divisor from
                        // changing the sign of the diagram.
                        Diagram[j, 1] /=  Math.Abs(E * InertiaZ(beamDepth, beamWidth, length, Diagram[j, 0], iTest));
                        // A negative value fails the while test and ends the scan after the first
                        // match.
                        usntns = -10;
                    }

                }

            }
            // Add boundary conditions
            for (int j = 0; j < nPoints; j++)
                Diagram[j, 1] += BoundaryConditions[0][5];
            return Diagram;
        }
        /// <summary>
        /// This method creates, in the application directory, a text file that contains the values of an array
        /// It can be open with excel as a comma delimited file.
        /// </summary>
        /// <param name="array">The array that will be exported to excel</param>
        /// <param name="name">The name of the exported file.</param>
        public void MakeArray(double[] array, string name)
        {
            // Values are written with four significant digits and a trailing comma, using the
            // current culture's decimal separator. An existing file with the same name is
            // overwritten.
            string line = "";
            foreach (double j in array)
                line += (j).ToString("G4") + ",";
            System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + name, line);
        }
        /// <summary>
        /// Returns an array with deflection and position for a Curvature Diagram
        /// </summary>
        /// <param name="nPts"></param>
        /// <param name="length"></param>
        /// <param name="Curvature"></param>
        /// <param name="BoundaryConditions"></param>
        /// <returns></returns>
        public double[,] DeflectionDiagram(int nPts, double length, double[,] Curvature, double[][] BoundaryConditions)
        {
            double deltax;
            // Integrates the curvature values by the trapezoid rule over nPts steps, so Curvature
            // needs at least nPts + 1 rows. Deflection starts at 0 before the
            // BoundaryConditions[0][1] offset is added.
            int nCurvPoints = Curvature.GetLength(0);
            double[,] Diagram = new double[nCurvPoints, 2];
            for (int j = 0; j < nCurvPoints; j++)
                Diagram[j, 0] = Curvature[j, 0];
            deltax = length / nPts;
            for (int j = 1; j < nPts + 1; j++)
            {
                double s1 = Curvature[j - 1, 1];
                double s2 = Curvature[j, 1];
                Diagram[j, 1] = Diagram[j - 1, 1] + 0.5 * (s2 + s1) * deltax;
            }
            for (int j = 0; j <= nPts; j++)
                Diagram[j, 1] = Diagram[j, 1] + BoundaryConditions[0][1];
            return Diagram;
        }
        /// <summary>
        /// This method takes a list of trapezoidal load points, and combines them to create a single input trapezoidal load. 
        /// This method uses the convention that all end force and starting force values for adjacent trapezoidal loads will be 
        /// equal, and that the summative direction of the loads will not be different from either magnitude of adjoining loads.
        /// </summary>
        /// <param name="Loads">Overall loads from which we will use the trapezoidal arrays</param>
        public void CombineOverlappingTrapezoidalLoads(ref MemberLoads Loads)
        {
            // Repeats whole passes until a pass makes no merge. A table with zero or one row makes
            // no pass and returns unchanged.
            int countOfCombinedLoad = 1;
            List<double[]> combinedLoadList;

            while (countOfCombinedLoad > 0)
            {
                // resets the number of changes made in the load list
                countOfCombinedLoad = 0;
                combinedLoadList = new List<double[]>();

                // Cycle the load array
                // each load is composed by this order [start, end, start magnitude, end magnitude]
                // when the end of a load has the same value as the start of the next, the loads will be combined in one.
                int limit = Loads.Trapezoidal.GetLength(0) - 1;
                bool lastRowUsed = false;
                // Only rows next to each other in the current order are compared. The rows are not
                // sorted here.
                for (int i = 0; i < limit; i++)
                {
                    int mergesBefore = countOfCombinedLoad;
                    double initialOne = Loads.Trapezoidal[i, 1];
                    double endOne = Loads.Trapezoidal[i, 3];
                    double initialTwo = Loads.Trapezoidal[i + 1, 1];
                    double endTwo = Loads.Trapezoidal[i + 1, 3];

                    // A load whose start and end positions are both 0 is treated as having no span
                    // and is never merged.
                    bool magnitudeOutSideSpan =
                        (initialOne == 0 && endOne == 0) ||
                        (initialTwo == 0 && endTwo == 0);

                    // Each pair is split into pieces with the overlap summed. For example, load A
                    // over 0..10 with magnitude 2 and load B over 6..16 with magnitude 3 become
                    // 0..6 at 2, 6..10 at 5 and 10..16 at 3. Loads that only touch, with endOne
                    // equal to initialTwo, fail the strict tests and fall to the far-apart branch.
                    if (magnitudeOutSideSpan == false)
                    {

                        // crossing diagrams with joint
                        if (initialOne < initialTwo && endOne < endTwo && initialTwo < endOne)
                        {
                            // first trapezoidal load before the joint
                            double[] valOne = new double[] { initialOne, Loads.Trapezoidal[i, 2], initialTwo, Loads.Trapezoidal[i, 2] };
                            combinedLoadList.Add(valOne);

                            // second trapezoidal load after joint
                            double[] valTwo = new double[] { initialTwo, Loads.Trapezoidal[i, 2] + Loads.Trapezoidal[i + 1, 2], endOne, Loads.Trapezoidal[i, 2] + Loads.Trapezoidal[i + 1, 2] };
                            combinedLoadList.Add(valTwo);

                            // third trapezoidal load 
                            double[] valThree = new double[] { endOne, Loads.Trapezoidal[i + 1, 2], endTwo, Loads.Trapezoidal[i + 1, 2] };
                            combinedLoadList.Add(valThree);

                            countOfCombinedLoad++;
                        }
                        // crossing diagrams with joint, second load first
                        else if (initialTwo < initialOne && endTwo < endOne && initialOne < endTwo)
                        {
                            // first trapezoidal load before the joint
                            double[] valOne = new double[] { initialTwo, Loads.Trapezoidal[i + 1, 2], initialOne, Loads.Trapezoidal[i + 1, 2] };
                            combinedLoadList.Add(valOne);

                            // second trapezoidal load after joint
                            double[] valTwo = new double[] { initialOne, Loads.Trapezoidal[i + 1, 2] + Loads.Trapezoidal[i, 2], endTwo, Loads.Trapezoidal[i + 1, 2] + Loads.Trapezoidal[i, 2] };
                            combinedLoadList.Add(valTwo);

                            // third trapezoidal load 
                            double[] valThree = new double[] { endTwo, Loads.Trapezoidal[i, 2], endOne, Loads.Trapezoidal[i, 2] };
                            combinedLoadList.Add(valThree);

                            countOfCombinedLoad++;
                        }
                        // crossing diagrams without joint
                        else if (initialOne < initialTwo && endTwo < endOne)
                        {
                            // first trapezoidal load before the joint
                            double[] valOne = new double[] { initialOne, Loads.Trapezoidal[i, 2], initialTwo, Loads.Trapezoidal[i, 2] };
                            combinedLoadList.Add(valOne);

                            // second trapezoidal load after joint
                            double[] valTwo = new double[] { initialTwo, Loads.Trapezoidal[i + 1, 2] + Loads.Trapezoidal[i, 2], endTwo, Loads.Trapezoidal[i + 1, 2] + Loads.Trapezoidal[i, 2] };
                            combinedLoadList.Add(valTwo);

                            // third trapezoidal load 
                            double[] valThree = new double[] { endTwo, Loads.Trapezoidal[i, 2], endOne, Loads.Trapezoidal[i, 2] };
                            combinedLoadList.Add(valThree);

                            countOfCombinedLoad++;
                        }
                        // crossing diagrams without joint, second load first
                        else if (initialTwo < initialOne && endOne < endTwo)
                        {
                            // first trapezoidal load before the joint
                            double[] valOne = new double[] { initialTwo, Loads.Trapezoidal[i + 1, 2], initialOne, Loads.Trapezoidal[i + 1, 2] };
                            combinedLoadList.Add(valOne);

                            // second trapezoidal load after joint
                            double[] valTwo = new double[] { initialOne, Loads.Trapezoidal[i + 1, 2] + Loads.Trapezoidal[i, 2], endOne, Loads.Trapezoidal[i + 1, 2] + Loads.Trapezoidal[i, 2] };
                            combinedLoadList.Add(valTwo);

                            // third trapezoidal load 
                            double[] valThree = new double[] { endOne, Loads.Trapezoidal[i + 1, 2], endTwo, Loads.Trapezoidal[i + 1, 2] };
                            combinedLoadList.Add(valThree);

                            countOfCombinedLoad++;
                        }
                        // trapezoidal loads with same end
                        else if (initialOne == initialTwo && endOne == endTwo)
                        {
                            double[] val = new double[] { initialOne, Loads.Trapezoidal[i + 1, 2] + Loads.Trapezoidal[i, 2], endOne, Loads.Trapezoidal[i + 1, 2] + Loads.Trapezoidal[i, 2] };
                            combinedLoadList.Add(val);

                            countOfCombinedLoad++;
                        }
                        // trapezoidal loads same start
                        else if (initialOne == initialTwo && endOne < endTwo)
                        {
                            double[] valOne = new double[] { initialOne, Loads.Trapezoidal[i + 1, 2] + Loads.Trapezoidal[i, 2], endOne, Loads.Trapezoidal[i + 1, 2] + Loads.Trapezoidal[i, 2] };
                            combinedLoadList.Add(valOne);

                            double[] valTwo = new double[] { endOne, Loads.Trapezoidal[i + 1, 2], endTwo, Loads.Trapezoidal[i + 1, 2] };
                            combinedLoadList.Add(valTwo);

                            countOfCombinedLoad++;
                        }
                        // trapezoidal loads same start, second loadfirst
                        else if (initialOne == initialTwo && endOne > endTwo)
                        {
                            double[] valOne = new double[] { initialTwo, Loads.Trapezoidal[i + 1, 2] + Loads.Trapezoidal[i, 2], endTwo, Loads.Trapezoidal[i + 1, 2] + Loads.Trapezoidal[i, 2] };
                            combinedLoadList.Add(valOne);

                            double[] valTwo = new double[] { endTwo, Loads.Trapezoidal[i, 2], endOne, Loads.Trapezoidal[i, 2] };
                            combinedLoadList.Add(valTwo);

                            countOfCombinedLoad++;
                        }
                        // diagrams far appart
                        else
                        {
                            // As the summary convention assumes, each piece takes its source
                            // load's end magnitude, column 2, at both ends. Row i+1 is emitted
                            // when it becomes row i in a later step.
                            double[] val = new double[] { initialOne, Loads.Trapezoidal[i, 2], endOne, Loads.Trapezoidal[i, 2] };
                            combinedLoadList.Add(val);
                        }
                    }
                    else
                    {
                        // one of the loads has no span 
                        // we add the current lload magnitude to the new Loads.Trapezoidal array
                        double[] val = new double[] { initialOne, Loads.Trapezoidal[i, 0], endOne, Loads.Trapezoidal[i, 2] };
                        // Here row i keeps its own start and end magnitudes.
                        combinedLoadList.Add(val);
                    }
                    // a merged pair consumes row i+1 as well
                    if (countOfCombinedLoad > mergesBefore)
                    {
                        if (i + 1 == limit)
                            lastRowUsed = true;
                        i++;
                    }
                }
                // the last row is never row i in the loop, so it is kept here
                if (!lastRowUsed && limit >= 0)
                {
                    combinedLoadList.Add(new double[] { Loads.Trapezoidal[limit, 1], Loads.Trapezoidal[limit, 0], Loads.Trapezoidal[limit, 3], Loads.Trapezoidal[limit, 2] });
                }

                // count of combined load equals 0
                // then nothing to do here
                if (countOfCombinedLoad > 0)
                {
                    // List entries are start, start magnitude, end, end magnitude. They are
                    // written back into columns 1, 0, 3 and 2.
                    double[,] TrapezoidalLoadsTemp = new double[combinedLoadList.Count, 4];
                    for (int i = 0; i < combinedLoadList.Count; i++)
                    {
                        // fill a temporary array with the current values of each itme in the operational list.
                        double[] currentRow = combinedLoadList[i];

                        TrapezoidalLoadsTemp[i, 1] = currentRow[0];
                        TrapezoidalLoadsTemp[i, 0] = currentRow[1];
                        TrapezoidalLoadsTemp[i, 3] = currentRow[2];
                        TrapezoidalLoadsTemp[i, 2] = currentRow[3];
                    }
                    Loads.Trapezoidal = TrapezoidalLoadsTemp;
                }
            }


        }
        /// <summary>
        /// Factors the given matrix into Cholesky matricies.  The Cholesky decomposition
        /// is used to solve simultaneous equations by gaussian elimination more efficiently
        /// than inverting the matrix.
        /// </summary>
        /// <param name="a">Matrix being cholesky decomposed</param>
        /// <returns>Cholesky decomposed matrix</returns>
        public static double[,] Cholesky(double[,] a)
        {
            // Returns the lower triangular factor L with A = L times the transpose of L. The upper
            // triangle of the result stays zero, and only the lower triangle of a is read.
            double[,] l;
            int n;
            int i, j, k;
            double sum_k;
            double sum_ik;

            // Get dimension.  force it to be an integer.
            n = (int)Math.Sqrt(a.Length);

            // Get space for l 
            l = new double[n, n];

            // n is the square root of the element count, for example 9 elements give 3, so a must
            // be square. Rows are filled top to bottom and left to right, so every entry of l read
            // below was written earlier.
            for (j = 0; j < n; j++)
            {
                for (i = 0; i <= j; i++)
                {
                    if (i == j)
                    {
                        sum_k = 0.0;
                        for (k = 0; k < i; k++)
                        {
                            sum_k += l[i, k] * l[i, k];
                        }

                        // A matrix that is not positive definite makes the argument negative, and
                        // Math.Sqrt then returns NaN.
                        l[i, i] = Math.Sqrt(a[i, i] - sum_k);
                    }
                    else
                    {
                        sum_ik = 0.0;
                        for (k = 0; k < i; k++)
                            sum_ik += l[j, k] * l[i, k];

                        l[j, i] = (1.0 / l[i, i]) * (a[j, i] - sum_ik);
                    }
                }
            }
            return l;
        }
        /// <summary>
        /// Resets the first r rows and c columns of array a to 0
        /// </summary>
        /// <param name="a">Array being zeroed</param>
        /// <param name="r">Number of rows</param>
        /// <param name="c">Number of columns</param>
        public void Zero(ref double[,] a, int r, int c)
        {
            for (int i = 0; i < r; i++)
            {
                for (int j = 0; j < c; j++)
                    a[i, j] = 0;
            }
        }
        /// <summary>
        /// Sets the first n values of an array of int equal to an array of int
        /// </summary>
        /// <param name="a">Copy destination</param>
        /// <param name="b">Copy source</param>
        /// <param name="n">Number is the number of elements to copy</param>
        public void Equate(ref int[] a, int[] b, int n)
        {
            for (int i = 0; i < n; i++)
                a[i] = b[i];
        }
        /// <summary>
        /// Sets the first n values of an array of double equal to an array of double
        /// </summary>
        /// <param name="a">Copy destination</param>
        /// <param name="b">Copy source</param>
        /// <param name="n">Number is the number of elements to copy</param>
        public void Equate(ref double[] a, double[] b, int n)
        {
            for (int i = 0; i < n; i++)
                a[i] = (double)b[i];
        }
        /// <summary>
        /// Sets the first n values of a 2d array of double equal to a 2d array of double
        /// </summary>
        /// <param name="a">copy destination</param>
        /// <param name="b">copy source</param>
        /// <param name="r">number of rows to copy</param>
        /// <param name="c">nuber of columns to copy</param>
        public void Equate(ref double[,] a, double[,] b, int r, int c)
        {
            for (int i = 0; i < r; i++)
            {
                for (int j = 0; j < c; j++)
                    a[i, j] = (double)b[i, j];
            }
        }
        /// <summary>
        /// Sets the first n values of a 3d array of double equal to a 3d array of double
        /// </summary>
        /// <param name="a">copy destination</param>
        /// <param name="b">copy source</param>
        /// <param name="r">number of rows to copy (first dimension)</param>
        /// <param name="c">nuber of columns to copy (second dimension)</param>
        /// <param name="n">depth to copy (third dimension)</param>
        public void Equate(ref double[,,] a, double[,,] b, int r, int c, int n)
        {
            for (int i = 0; i < r; i++)
            {
                for (int j = 0; j < c; j++)
                {
                    for (int k = 0; k < n; k++)
                        a[i, j, k] = (double)b[i, j, k];
                }
            }
        }
        /// <summary>
        /// Sets one list equal to another and can contain different objects yet still be mangeable with just as operators. 
        /// </summary>
        /// <param name="a">The new list we will assign value to</param>
        /// <param name="b">The list that we are assigning to a</param>
        public void Equate(ref List<double> a, List<double> b)
        {
            // Items are appended, and anything already in a is kept.
            int count = b.Count();
            for (int i = 0; i < count; i++)
            {
                double currentIeteration = b.ElementAt(i);
                a.Add(currentIeteration);
            }
        }
        /// <summary>
        /// Returns a 2d matrix with the values in the x plane of a 3D matrix
        /// </summary>
        /// <param name="a">3d matrix being searched</param>
        /// <param name="r">Row number</param>
        /// <param name="c">Column number</param>
        /// <param name="n">z axis value</param>
        /// <returns></returns>
        public double[,] Slice(double[,,] a, int r, int c, int n)
        {
            double[,] b = new double[r, c];
            for (int i = 0; i < r; i++)
            {
                for (int j = 0; j < c; j++)
                    b[i, j] = a[i, j, n];
            }
            return b;
        }
        /// <summary>
        /// returns a vector with the ith values of a 3 dimensional matrix
        /// </summary>
        /// <param name="a">3 dimensional matrix being searched</param>
        /// <param name="r">number of rows in the vector</param>
        /// <param name="n">Searched ith value</param>
        /// <returns></returns>
        public double[] Slice(double[,,] a, int r, int n)
        {
            // Only column 0 of the given depth is taken.
            double[] b = new double[r];
            for (int i = 0; i < r; i++)
                b[i] = a[i, 0, n];
            return b;
        }
        /// <summary>
        /// Returns a vector with a copy of the ith (given in n) column of the 2 dimensional matrix (r given in the column length and a the array)
        /// </summary>
        /// <param name="r">Number of elements in column</param>
        /// <param name="a">Input matrix</param>
        /// <param name="n">index of solicited column</param>
        /// <returns></returns>
        public double[] ExtractColumn(double[,] a, int r, int n)
        {
            double[] b = new double[r];
            for (int i = 0; i < r; i++)
                b[i] = a[i, n];
            return b;
        }
        /// <summary>
        /// Returns a vector with a copy of the nth (given in n) row of the 2 dimensional matrix (c given in the row length and a is the input matrix)
        /// </summary>
        /// <param name="c">Number of elements in row</param>
        /// <param name="a">Input matrix</param>
        /// <param name="n">index of solicited column</param>
        /// <returns></returns>
        public double[] ExtractRow(double[,] a, int c, int n)
        {
            double[] b = new double[c];
            for (int i = 0; i < c; i++)
                b[i] = a[n, i];
            return b;
        }
        /// <summary>
        /// Places a 2 dimensinal matrix in the xy plane of a 3 dimensional matrix at depth n along the z axis
        /// </summary>
        /// <param name="a">Recipient matrix</param>
        /// <param name="b">Matrix being inserted</param>
        /// <param name="r">Number of rows in inserted array</param>
        /// <param name="c">Number of columns in inserted array</param>
        /// <param name="n">Point along z axis</param>
        public void SliceInsertion(ref double[,,] a, double[,] b, int r, int c, int n)
        {
            for (int i = 0; i < r; i++)
            {
                for (int j = 0; j < c; j++)
                    a[i, j, n] = b[i, j];
            }
        }
        /// <summary>
        /// Places a vector a the depth n along the z axis of a 3 dimensional matrix
        /// </summary>
        /// <param name="a">Recipient matrix</param>
        /// <param name="b">Vector being inserted</param>
        /// <param name="r">Number of elements in the vector</param>
        /// <param name="n">Point along z axis</param>
        public void SliceInsertion(ref double[,,] a, double[] b, int r, int n)
        {
            for (int i = 0; i < r; i++)
                a[i, 0, n] = b[i];
        }
        /// <summary>
        /// Inserts a matric a into the matrix slide along the z axis of a
        /// Allows an area of a to be filled rather than the entire matrix
        /// or allows elements of a calculated from non-standard indices
        /// </summary>
        /// <param name="a">Destination of insertion</param>
        /// <param name="b">Matrix being inserted</param>
        /// <param name="RowStart">Initial row of insertion</param>
        /// <param name="ColStart">Initial column of insertion</param>
        /// <param name="n">z-axis insertion point</param>
        public void PartialSliceInsertion(ref double[,,] a, double[,] b, int RowStart, int ColStart, int n)
        {
            int len_row = b.GetLength(0);
            int len_col = b.GetLength(1);

            // a must have room for RowStart plus the rows of b, and ColStart plus the columns of
            // b.
            for (int i = RowStart; i < len_row + RowStart; i++)
            {
                for (int j = ColStart; j < len_col + ColStart; j++)
                    a[i, j, n] = (double)b[(i - RowStart), (j - ColStart)];
            }
        }
        /// <summary>
        /// Adds the elements of two vectors a and b, returns c
        /// </summary>
        /// <param name="a">first vector</param>
        /// <param name="b">second vector</param>
        public double[] VectorAdd(double[] a, double[] b)
        {
            // The length comes from a, so b must be at least as long.
            int rows = a.GetLength(0);
            double[] c = new double[rows];
            for (int i = 0; i < rows; i++)
                c[i] = a[i] + b[i];
            return c;
        }
        public double[] VectorAdd(double[] a, double[] b, int len)
        {
            double[] c = new double[len];
            for (int i = 0; i < len; i++)
                c[i] = a[i] + b[i];
            return c;
        }
        /// <summary>
        /// Subtracts the elements of a vector b from vector a for 'len' item
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public double[] VectorSub(double[] a, double[] b, int len)
        {
            int rows = a.GetLength(0);
            double[] c = new double[len];
            for (int i = 0; i < len; i++)
            {
                c[i] = a[i] - b[i];
            }
            return c;
        }
        /// <summary>
        /// Returns the difference of 2 matrices
        /// </summary>
        /// <param name="a">First matrix</param>
        /// <param name="b">Second matrix</param>
        /// <returns></returns>
        public double[,] MatrixSub(double[,] a, double[,] b)
        {
            int m = a.GetLength(0);
            int n = a.GetLength(1);
            double[,] c = new double[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                    c[i, j] = a[i, j] - b[i, j];
            }
            return c;
        }
        /// <summary>
        /// Returns the dot product of 2 vectors
        /// </summary>
        /// <param name="a">Vector 1</param>
        /// <param name="b">Vector 2</param>
        /// <returns></returns>
        public double DotProduct(double[] a, double[] b)
        {
            int count = a.GetLength(0);
            double Product = 0;
            for (int i = 0; i < count; i++)
            {
                Product += a[i] * b[i];
            }
            return Product;
        }
        /// <summary>
        /// Computes the cross product (a x b) of two 3x1 vectors a and b
        /// </summary>
        /// <param name="p">vector a</param>
        /// <param name="q">vector b</param>
        /// <returns></returns>
        public double[] CrossProduct(double[] p, double[] q)
        {
            // The result is scaled to unit length, so this returns the direction of p × q. For
            // example, (1,0,0) × (0,2,0) gives (0,0,2) and then (0,0,1).
            double[] n = new double[3];
            n[0] = p[1] * q[2] - p[2] * q[1];
            n[1] = p[2] * q[0] - p[0] * q[2];
            n[2] = p[0] * q[1] - p[1] * q[0];
            // For parallel inputs the norm is 0, and all components become NaN.
            double norm = Math.Sqrt(n[0] * n[0] + n[1] * n[1] + n[2] * n[2]);
            n[0] = n[0] / norm;
            n[1] = n[1] / norm;
            n[2] = n[2] / norm;
            return n;
        }
        /// <summary>
        /// Multiplies Vector a by scalar b yielding vecotr c
        /// </summary>
        /// <param name="a">Vector being multipled</param>
        /// <param name="b">Scalar</param>
        /// <param name="n">Number of row in the vector</param>
        /// <returns></returns>
        public double[] svMultiply(double[] a, double b, int n)
        {
            double[] c = new double[n];
            for (int i = 0; i < n; i++)
                c[i] = a[i] * b;
            return c;
        }
        /// <summary>
        /// Multiplies the matrix A by vector x
        /// </summary>
        /// <param name="A">Matrix being multiplied</param>
        /// <param name="x">Vector being multiplied</param>
        /// <returns></returns>
        public double[] mvMultiply(double[,] A, double[] x)
        {
            int rows = A.GetLength(0);
            int cols = A.GetLength(1);
            double[] b = new double[rows];
            double sum = 0.0;
            for (int i = 0; i < rows; i++)
            {
                sum = 0.0;
                for (int j = 0; j < cols; j++)
                    sum += A[i, j] * x[j];
                b[i] = sum;
            }
            return b;

        }
        /// <summary>
        /// Multiplies to matrices using the DotProduct method
        /// </summary>
        /// <param name="a">Matrix 1</param>
        /// <param name="b">Matrix 2</param>
        /// <returns></returns>
        public double[,] mmMultiply(double[,] a, double[,] b)
        {
            int a_rows = a.GetLength(0);
            int a_cols = a.GetLength(1);
            int b_rows = b.GetLength(0);
            int b_cols = b.GetLength(1);
            double[,] c = new double[a_rows, b_cols];
            double[] temp_1 = new double[a_cols];
            double[] temp_2 = new double[b_rows];
            // temp_1 temporary row
            // temp_2 temporary column
            for (int i = 0; i < a_rows; i++)
            {
                // DotProduct runs over a_cols entries, so b_rows must be at least a_cols.
                temp_1 = this.ExtractRow(a, a_cols, i);
                for (int j = 0; j < b_cols; j++)
                {
                    temp_2 = this.ExtractColumn(b, b_rows, j);
                    c[i, j] = DotProduct(temp_1, temp_2);
                }
            }
            return c;
        }
        /// <summary>
        /// Multiplies to matrices together
        /// </summary>
        /// <param name="a">Matrix 1</param>
        /// <param name="b">Matrix 2</param>
        /// <returns></returns>
        public double[,] mmMultiplyOld(double[,] a, double[,] b, int a_rows, int a_cols, int b_rows, int b_cols)
        {
            double[,] c = new double[a_rows, b_cols];
            double[] temp_1 = new double[a_cols];
            double[] temp_2 = new double[b_rows];
            // temp_1 temporary row
            // temp_2 temporary column
            for (int i = 0; i < a_rows; i++)
            {
                temp_1 = this.ExtractRow(a, a_cols, i);
                for (int j = 0; j < b_cols; j++)
                {
                    temp_2 = this.ExtractColumn(b, b_rows, j);
                    c[i, j] = DotProduct(temp_1, temp_2);
                }
            }
            return c;
        }
        /// <summary>
        /// Multiplies to matrices together
        /// </summary>
        /// <param name="a">Matrix 1</param>
        /// <param name="b">Matrix 2</param>
        /// <returns></returns>
        public double[,] mmMultiply(double[,] a, double[,] b, int a_rows, int a_cols, int b_rows, int b_cols)
        {
            double[,] c = new double[a_rows, b_cols];
            for (int i = 0; i < a_rows; i++)
            {
                for (int k = 0; k < b_cols; k++)
                {
                    c[i, k] = 0;
                    // The inner index runs over b_rows, so a needs at least that many columns.
                    for (int j = 0; j < b_rows; j++)
                        c[i, k] = c[i, k] + a[i, j] * b[j, k];
                }
            }
            return c;
        }
        /// <summary>
        /// Computes the transpose of matrix a
        /// </summary>
        /// <param name="a">Matrix to be transposed</param>
        /// <returns></returns>
        public double[,] Transpose(double[,] a)
        {
            int rows = a.GetLength(0);
            int cols = a.GetLength(1);
            double[,] t = new double[cols, rows];
            for (int i = 0; i < cols; i++)
            {
                for (int j = 0; j < rows; j++)
                    t[i, j] = a[j, i];
            }
            return t;
        }
        /// <summary>
        /// Swaps two rows of vector a with eachother
        /// </summary>
        /// <param name="a">Vector</param>
        /// <param name="row1">first row to be swapped</param>
        /// <param name="row2">second row to be swapped</param>
        public void vSwapRows(ref double[] a, int row1, int row2)
        {
            double temp = a[row1];
            a[row1] = a[row2];
            a[row2] = temp;
        }
        /// <summary>
        /// Swaps two rows of matrix a with eachother
        /// </summary>
        /// <param name="a">matrix</param>
        /// <param name="row1">first row to be swapped</param>
        /// <param name="row2">second row to be swapped</param>
        public void mSwapRows(ref double[,] a, int row1, int row2)
        {
            int cols = a.GetLength(1);
            double temp;
            for (int i = 0; i < cols; i++)
            {
                temp = a[row1, i];
                a[row1, i] = a[row2, i];
                a[row2, i] = temp;
            }
        }
        /// <summary>
        /// Swaps two column of matrix a with eachother
        /// </summary>
        /// <param name="a">matrix</param>
        /// <param name="col1">first column to be swapped</param>
        /// <param name="col2">second column to be swapped</param>
        public void mSwapCols(ref double[,] a, int col1, int col2)
        {
            int rows = a.GetLength(0);
            double temp;
            for (int i = 0; i < rows; i++)
            {
                temp = a[i, col1];
                a[i, col1] = a[i, col2];
                a[i, col2] = temp;
            }
        }
        /// <summary>
        /// Uses gaussian elimination to solve the simultaneous equations of A and b
        /// </summary>
        /// <param name="A">Coefficient matrix</param>
        /// <param name="b">Equation results matrix</param>
        /// <returns></returns>
        public double[] LinearSolve(double[,] A, double[] b)
        {
            // Get dimension
            int max_dim = A.GetLength(0);
            // A and b are copied into the augmented matrix and are not changed. A singular system
            // produces infinities or NaN rather than an exception.
            double[] ans = new double[max_dim];

            // Save A and b in Augmented Matrix
            double[,] amat = new double[max_dim, (max_dim + 1)];

            // Populate augmented matrix with values
            for (int i = 0; i < max_dim; i++)
            {
                for (int j = 0; j < max_dim; j++)
                    amat[i, j] = A[i, j];
                amat[i, max_dim] = b[i];
            }
            // Perform elimination, bring to row-echelon form
            for (int dim = 0; dim < (max_dim - 1); dim++)
            {
                // Bring the largest pivot to the current row
                for (int i = (dim + 1); i < max_dim; i++)
                {
                    // Any lower row whose entry is larger than the current pivot is swapped up.
                    // After this scan, row dim holds the largest magnitude in column dim at or
                    // below it.
                    if (Math.Abs(amat[i, dim]) > Math.Abs(amat[dim, dim]))
                    {
                        mSwapRows(ref amat, dim, i);
                    }
                }
                // Reduce row-echelon forms...
                for (int i = dim + 1; i < max_dim; i++)
                {
                    double fact = (amat[i, dim] / amat[dim, dim]);
                    // Only columns to the right of dim are updated. The entries below the pivot
                    // are left as they are, but back substitution never reads them, because it
                    // uses only j > i.
                    for (int j = dim + 1; j < max_dim + 1; j++)
                    {
                        amat[i, j] = amat[i, j] - fact * amat[dim, j];
                    }
                }
            }

            // Calculate Value
            ans[max_dim - 1] = amat[(max_dim - 1), max_dim] / amat[(max_dim - 1), (max_dim - 1)];
            for (int i = max_dim - 2; i > -1; i--)
            {
                double sum = 0.0;
                for (int j = (i + 1); j < max_dim; j++)
                {
                    sum += amat[i, j] * ans[j];
                }
                ans[i] = (amat[i, max_dim] - sum) / amat[i, i];
            }

            return ans;
        }
        /// <summary>
        /// Uses simultaneous equations to solve given the cholesky decomposition of a matrix and answers to equations
        /// </summary>
        /// <param name="A">Cholesky form of a matrix</param>
        /// <param name="b">Answers to equations</param>
        /// <returns></returns>
        public double[] LinearSolveOnCholesky(double[,] A, double[] b)
        {
            // Get dimension
            int max_dim = A.GetLength(0);
            double[] ans = new double[max_dim];
            double[] z = new double[max_dim];
            // Solve for z
            z[0] = b[0] / A[0, 0];
            for (int i = 1; i < max_dim; i++)
            {
                double sum = 0;
                // Including j = i adds nothing, because z[i] is still 0 at this point.
                for (int j = 0; j <= i; j++)
                    sum += A[i, j] * z[j];
                z[i] = (b[i] - sum) / A[i, i];
            }
            // Solve for ans
            ans[max_dim - 1] = z[max_dim - 1] / A[max_dim - 1, max_dim - 1];
            // Reading A[j, i] uses the transpose of the factor. This solves L z = b, then the
            // transpose of L times x = z.
            for (int i = max_dim - 2; i > -1; i--)
            {
                double sum = 0;
                for (int j = (i + 1); j < max_dim; j++)
                    sum += A[j, i] * ans[j];
                ans[i] = (z[i] - sum) / A[i, i];
            }
            return ans;
        }
        /// <summary>
        /// Computes the inverse of a 2x2 matrix
        /// </summary>
        /// <param name="M">Matrix being inverted</param>
        /// <returns></returns>
        public double[,] Inverse2x2(double[,] M)
        {
            double ul = M[0, 0];
            double ur = M[0, 1];
            double ll = M[1, 0];
            double lr = M[1, 1];
            // For example, [[4,7],[2,6]] has determinant 10 and inverse [[0.6,-0.7],[-0.2,0.4]]. A
            // zero determinant makes factor infinite.
            double factor = (1.0 / (ul * lr - ur * ll));
            double[,] inv_M = new double[2, 2];
            inv_M[0, 0] = factor * lr;
            inv_M[0, 1] = -1.0 * factor * ur;
            inv_M[1, 0] = -1.0 * factor * ll;
            inv_M[1, 1] = factor * ul;
            return inv_M;
        }
        /// <summary>
        /// Inverts a matrix using minors and adjoints
        /// </summary>
        /// <param name="m">Matrix being inverted</param>
        /// <returns></returns>
        public double[,] Inverse(double[,] m)
        {
            int rows = m.GetLength(0);
            int cols = m.GetLength(1);
            double[,] inv = new double[rows, cols];

            // Only an exact zero determinant is rejected. Cost grows factorially with size,
            // because Determinant and Adjoint recurse through minors.
            double det = Determinant(m);
            if (Determinant(m) == 0)
                throw new System.DivideByZeroException("Cannot invert a matrix with a zero determinant!");

            m = Adjoint(m);
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    inv[i, j] = m[i, j] / det;
                }
            }
            return inv;
        }
        /// <summary>
        /// Returns the minor matrix of m from cutting out [row X col]
        /// </summary>
        /// <param name="m">Matrix being minored</param>
        /// <param name="row">Row being cut out</param>
        /// <param name="col">Column being cut out</param>
        /// <returns></returns>
        public double[,] Minor(double[,] m, int row, int col)
        {
            int rows = m.GetLength(0);
            int cols = m.GetLength(1);
            double[,] minor = new double[rows - 1, cols - 1];
            // c restarts at 0 after each row that is kept.
            int r = 0, c = 0;
            for (int i = 0; i < rows; i++)
            {
                if (i != row)
                {
                    for (int j = 0; j < cols; j++)
                    {
                        if (j != col)
                        {
                            minor[r, c] = m[i, j];
                            c++;
                        }
                    }
                    r++;
                    c = 0;
                }
            }
            return minor;
        }
        /// <summary>
        /// Returns the determinant of the square matrix m
        /// </summary>
        /// <param name="m">Matrix being determined</param>
        /// <returns>Determinant of m</returns>
        public double Determinant(double[,] m)
        {
            // Get dimension of matrix to ensure square
            double det = 0;
            int rows = m.GetLength(0);
            int cols = m.GetLength(1);
            if (rows != cols)
                throw new ArgumentOutOfRangeException("Dimension", rows, "The matrix must be square!");
            // calculate determinant
            if (rows == 1)
                det = m[0, 0];
            else
            {
                // This is a cofactor expansion along row 0. A 0 by 0 matrix skips the loop and
                // returns 0.
                for (int i = 0; i < rows; i++)
                    det += Math.Pow(-1, i) * m[0, i] * Determinant(Minor(m, 0, i));
            }
            return det;
        }
        /// <summary>
        /// Returns the adjoint matrix of m
        /// </summary>
        /// <param name="m">Matrix being adjoined</param>
        /// <returns>Matrix adjoint</returns>
        public double[,] Adjoint(double[,] m)
        {
            int rows = m.GetLength(0);
            int cols = m.GetLength(1);
            if (rows != cols)
                throw new ArgumentOutOfRangeException("Dimension", rows, "The matrix must be square!");

            double[,] adj = new double[rows, cols];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    // Cofactors are built here and then transposed to give the adjoint.
                    adj[i, j] = Math.Pow(-1, (i + j)) * Determinant(Minor(m, i, j));
                }
            }
            double[,] adjoint = new double[cols, rows];
            adjoint = Transpose(adj);

            return adjoint;
        }
        /// <summary>
        /// Returns the extrema values in the a column of matrix m for the first nr rows
        /// </summary>
        /// <param name="m">Matrix</param>
        /// <param name="col">Column of Matrix</param>
        /// <param name="nr">Number of rows</param>
        /// <returns></returns>
        public double[] Extremes(double[,] m, int col, int nr)
        {
            // Both extremes start at 0, so hi is never negative and lo never positive. For
            // example, the column {3, 5, 2} gives {5, 0}, and nr = 0 gives {0, 0}.
            double hi = 0;
            double lo = 0;
            for (int i = 0; i < nr; i++)
            {
                double val = m[i, col];
                if (val > hi)
                    hi = val;
                else if (val < lo)
                    lo = val;
            }
            double[] ext = { hi, lo };
            return ext;
        }
        #endregion
    }
}

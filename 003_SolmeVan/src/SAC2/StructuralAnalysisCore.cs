/*
 * Reads a structural model and its static load cases from a folder of whitespace-separated text
 * files into the fields of two objects the caller supplies. ReadInputData opens one file at a time
 * in a fixed order. For most files it takes the first line as a row count, allocates an array of
 * that many rows with a fixed column count, fills it from the remaining lines, and stores it in
 * one field. The per-axis trapezoidal, point and moment files go into arrays of lists, so each row
 * may hold any number of values. If any file fails to parse, every earlier field has already been
 * replaced and every later one is left as it was.
 */
using System;
using System.Collections.Generic;
using MatHelper;

namespace SAC2
{
    public partial class StructuralAnalysisCore
    {
        //=========================================================================================================================

        public void ReadInputData(ref InputData inputData, ref AnalysisStaticLoads AnalysisStaticLoads, string InputsFolder)
        {

            // Both parameters are passed by ref, but only their fields are assigned. The method
            // never creates inputData, AnalysisStaticLoads, or nested members such as secProps,
            // restraints or mem.local.Trapezoidal, so each array lands in whatever those members
            // hold on entry. Every path is built by plain string concatenation onto InputsFolder
            // with backslash separators, and the file names are fixed in the code.
            string pointerA = InputsFolder + "\\XYZ.txt";
            // text is reused by every block below. Each block overwrites it with its own first
            // line before using it, so no value carries over from one file to the next.
            string text;
            // The using block disposes the reader even when parsing throws, so a malformed file
            // leaves no open handle. The exception still leaves the method, and every file after
            // this one is not read.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                // The first line holds the number of data rows.
                text = reader.ReadLine();
                // Convert.ToInt16 limits the count to 16 bits: text above 32767 or not an integer
                // throws. A negative count makes the array allocation below throw.
                int num0 = Convert.ToInt16(text);
                // Three columns per row. Rows past the header count raise
                // IndexOutOfRangeException, and rows the file leaves out stay 0.0. Example: a
                // header of 4 with three data lines leaves row 3 as (0, 0, 0).
                double[,] TEMP1 = new double[num0, 3];

                // Row index into TEMP1. It advances once per line read, whatever that line holds.
                int num01 = 0;

                // The loop runs until end of file, not for the header count, so the header only
                // sizes the array. An empty line in the middle or at the end comes back from
                // ReadLine as an empty string and goes through the parse below.
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    // The column index restarts at zero on every line. A line with more than three
                    // tokens runs past the second dimension and throws IndexOutOfRangeException.
                    int num02 = 0;
                    foreach (string text2 in Array)
                    {
                        // InvariantCulture fixes the decimal separator to a period whatever the
                        // machine's regional settings, so "2.5" reads as two and a half everywhere
                        // and "2,5" is never taken as 2.5.
                        TEMP1[num01, num02] = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        num02 = checked(num02 + 1);
                    }
                    num01 = checked(num01 + 1);
                }
                // The new array replaces inputData.XYZ outright, so coordinates from an earlier
                // call are dropped, not merged.
                inputData.XYZ = TEMP1;
            }

            //======================== SECTIONS portion ========================
            //====== SectionPropsPointer portion ======
            pointerA = InputsFolder + "\\\\SectionPropsPtr.txt";
            // Section pointer table: a header count, then rows of four integers.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                // Cells in this table go through Convert.ToInt16, like the row count. A value
                // written with a decimal point, such as "3.0", throws FormatException instead of
                // being truncated, and each value must fit in -32768..32767 before it widens into
                // the int array.
                int num1 = Convert.ToInt16(text);
                // Four integer columns per row. A missing row stays all zeros, and a fifth value
                // on a line throws.
                int[,] TEMP2 = new int[num1, 4];

                int num2 = 0;

                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num3 = 0;
                    foreach (string text2 in Array)
                    {
                        TEMP2[num2, num3] = Convert.ToInt16(text2);
                        num3 = checked(num3 + 1);
                    }
                    num2 = checked(num2 + 1);
                }
                // The pointer table and the eight-column Data table read next are parsed
                // independently into inputData.secProps. Neither read looks at the other file's
                // contents.
                inputData.secProps.Pointer = TEMP2;
            }

            //====== SectionPropsData portion ======
            pointerA = InputsFolder + "\\\\SectionPropsData.txt";
            // Section data table: a header count, then rows of eight doubles in the same
            // single-separator format as XYZ.txt.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num21 = Convert.ToInt16(text);
                // Eight double columns per row. A line with fewer than eight values leaves its
                // trailing cells at 0.0 and does not throw.
                double[,] TEMP3 = new double[num21, 8];

                int num22 = 0;

                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num23 = 0;

                    foreach (string text2 in Array)
                    {
                        TEMP3[num22, num23] = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        num23 = checked(num23 + 1);
                    }

                    num22 = checked(num22 + 1);
                }
                inputData.secProps.Data = TEMP3;
            }
            //======================== MATERIALS portion ========================
            //MaterialProps.txt
            pointerA = InputsFolder + "\\\\MaterialProps.txt";
            // Material table: a header count, then rows of four doubles.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num31 = Convert.ToInt16(text);
                // Four double columns per row. Unwritten cells keep the array default of 0.0.
                double[,] TEMP4 = new double[num31, 4];

                int num32 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num33 = 0;
                    foreach (string text2 in Array)
                    {
                        TEMP4[num32, num33] = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        num33 = checked(num33 + 1);
                    }
                    num32 = checked(num32 + 1);
                }
                inputData.MatProp = TEMP4;
            }

            //======================== BOUNDARY portion ========================
            //====== RestraintsDOF portion ======
            pointerA = InputsFolder + "\\\\RestraintsDOF.txt";
            // Restraint table: a header count, then rows of six Int16 values stored as int.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num4 = Convert.ToInt16(text);
                // Six integer columns per row. A seventh token on a line throws
                // IndexOutOfRangeException.
                int[,] TEMP5 = new int[num4, 6];

                int num5 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num6 = 0;
                    foreach (string text2 in Array)
                    {
                        TEMP5[num5, num6] = Convert.ToInt16(text2);
                        num6 = checked(num6 + 1);
                    }
                    num5 = checked(num5 + 1);
                }
                inputData.restraints.DOF = TEMP5;
            }

            //====== CoupledSprings portion ======
            //CoupledSprings_Choice*******    0 CoupledSprings_Choice_ZERO   1 normal CoupledSprings 
            pointerA = InputsFolder + "\\\\CoupledSprings.txt";
            // Unlike the tables above, this file starts with a flag line, then a count line, then
            // the rows.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                // The flag is an exact string comparison. Only "1" sets CoupledSprings_Choice to
                // true; "0", " 1", "1.0", an empty line or a missing line all leave it false, and
                // no other value is rejected.
                if (text == "1") inputData.restraints.CoupledSprings_Choice = true;
                else inputData.restraints.CoupledSprings_Choice = false;
                // The row count is on the second line. The flag does not change parsing: the node
                // rows below are read and stored whether or not it was "1".
                text = reader.ReadLine();

                int num01x = Convert.ToInt16(text);
                // Two integer columns per coupled-spring row, read with the same Int16 rules as
                // the restraint table.
                int[,] TEMP6 = new int[num01x, 2];

                int num6x = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num6xx = 0;
                    foreach (string text2 in Array)
                    {
                        TEMP6[num6x, num6xx] = Convert.ToInt16(text2);
                        num6xx = checked(num6xx + 1);
                    }
                    num6x = checked(num6x + 1);
                }
                // Coupled spring node rows are stored in restraints beside the flag read above.
                // Both come from the same file.
                inputData.restraints.CoupledSprings_Nodes = TEMP6;
            }

            //CoupledSpringStiffness1.txt
            pointerA = InputsFolder + "\\\\CoupledSpringStiffness1.txt";
            // This file has no header line, so its first line is already matrix data.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                // The matrix is fixed at 6 by 6. The file may have at most six lines of at most
                // six values each; a seventh line or value throws IndexOutOfRangeException, and
                // any cell not supplied stays 0.0.
                double[,] TEMP7 = new double[6, 6];

                int num7 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num8 = 0;
                    foreach (string text2 in Array)
                    {
                        TEMP7[num7, num8] = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        num8 = checked(num8 + 1);
                    }
                    num7 = checked(num7 + 1);
                }
                // Stiffness_1 is read whatever CoupledSprings_Choice holds. The flag does not
                // decide whether this file or the next one is opened.
                inputData.restraints.Stiffness_1 = TEMP7;
            }

            //CoupledSpringStiffness2.txt
            pointerA = InputsFolder + "\\\\CoupledSpringStiffness2.txt";
            // Second 6 by 6 stiffness matrix, headerless like CoupledSpringStiffness1.txt and
            // filled the same way.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                double[,] TEMP8 = new double[6, 6];

                int num8x = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num8xx = 0;
                    foreach (string text2 in Array)
                    {
                        TEMP8[num8x, num8xx] = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        num8xx = checked(num8xx + 1);
                    }
                    num8x = checked(num8x + 1);
                }
                // Stiffness_2 is filled independently of Stiffness_1. A short file leaves zeros
                // only in this matrix.
                inputData.restraints.Stiffness_2 = TEMP8;
            }

            //UncoupledSprings.txt
            pointerA = InputsFolder + "\\\\UncoupledSprings.txt";
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                // Same flag-then-count layout as CoupledSprings.txt: exactly "1" on the first line
                // sets UncoupledSprings_Choice to true.
                text = reader.ReadLine();
                if (text == "1") inputData.restraints.UncoupledSprings_Choice = true;
                else inputData.restraints.UncoupledSprings_Choice = false;
                // The second line holds the row count for the uncoupled spring table. The rows are
                // read whatever the flag says.
                text = reader.ReadLine();
                int num999 = Convert.ToInt16(text);
                // Seven double columns per uncoupled-spring row.
                double[,] TEMP9 = new double[num999, 7];

                int num9 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num9x = 0;
                    foreach (string text2 in Array)
                    {
                        TEMP9[num9, num9x] = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        num9x = checked(num9x + 1);
                    }
                    num9 = checked(num9 + 1);
                }
                inputData.restraints.Uncoupled_Spring = TEMP9;
            }
            //====== EndReleases portion ======
            //EndReleases.txt
            pointerA = InputsFolder + "\\\\EndReleases.txt";
            // End-release table: a header count, then rows of twelve Int16 values.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num5x = Convert.ToInt16(text);
                // Twelve integer columns per row. A line with fewer values leaves its later
                // columns at 0.
                int[,] TEMP01 = new int[num5x, 12];

                int num6z = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num6y = 0;
                    foreach (string text2 in Array)
                    {
                        TEMP01[num6z, num6y] = Convert.ToInt16(text2);
                        num6y = checked(num6y + 1);
                    }
                    num6z = checked(num6z + 1);
                }
                inputData.Releases = TEMP01;
            }
            //====== RigidEndLength Portion ======
            //RigidEnds.txt
            pointerA = InputsFolder + "\\\\RigidEnds.txt";
            // Rigid-end table: a header count, then rows of two doubles.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num6z1 = Convert.ToInt16(text);
                // Two double columns per row. A third value on a line throws
                // IndexOutOfRangeException.
                double[,] TEMP02 = new double[num6z1, 2];

                int num6z2 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num6z3 = 0;
                    foreach (string text2 in Array)
                    {
                        // Parsed into a local first and then stored. The result is the same as
                        // parsing directly into the cell.
                        double num6z4 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        TEMP02[num6z2, num6z3] = num6z4;
                        num6z3 = checked(num6z3 + 1);
                    }
                    num6z2 = checked(num6z2 + 1);
                }
                inputData.RigidEndLength = TEMP02;
            }
            //======================== CONNECTIVITY/PROPERTIES portion ========================
            //Connectiviety.txt
            pointerA = InputsFolder + "\\\\Connectiviety.txt";
            // The path is built with the name exactly as spelled here, "Connectiviety.txt". A file
            // on disk under any other spelling is not found, and the StreamReader constructor
            // throws.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num00 = Convert.ToInt16(text);
                // Six integer columns per connectivity row.
                int[,] TEMP03 = new int[num00, 6];

                int num01z = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num01x = 0;
                    foreach (string text2 in Array)
                    {
                        // The value is parsed as Int16 before the shift below, so the file value
                        // itself must fit in 16 bits.
                        int num01xy = Convert.ToInt16(text2);
                        // Every value is reduced by one as it is stored, turning one-based numbers
                        // in the file into zero-based values. Example: the line "1 2 3 1 1 1" is
                        // stored as 0 1 2 0 0 0, and a 0 in the file becomes -1. All six columns
                        // get the shift, and cells on rows the file leaves out stay 0.
                        TEMP03[num01z, num01x] = checked(num01xy - 1);
                        num01x = checked(num01x + 1);
                    }
                    num01z = checked(num01z + 1);
                }
                // inputData.CON therefore holds zero-based values. MemberSections and the
                // member-load pointer tables below keep their numbers exactly as written.
                inputData.CON = TEMP03;
            }
            //MemberSections.txt
            pointerA = InputsFolder + "\\\\MemberSections.txt";
            // Member section table: a header count, then rows of four values.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num01y = Convert.ToInt16(text);
                // The target array is double, but each cell is parsed as Int16 below. A value such
                // as 2.5 throws FormatException even though it could be stored.
                double[,] TEMP04 = new double[num01y, 4];

                int num01yx = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num01xy = 0;
                    foreach (string text2 in Array)
                    {
                        int num01xyz = Convert.ToInt16(text2);
                        // Widening the Int16 result to double is exact, so every stored value is a
                        // whole number.
                        TEMP04[num01yx, num01xy] = num01xyz;
                        num01xy = checked(num01xy + 1);
                    }
                    num01yx = checked(num01yx + 1);
                }
                inputData.MemSections = TEMP04;
            }

            //======================== LOADS(STATIC) portion ========================
            //SA_nodalLoads.txt
            pointerA = InputsFolder + "\\\\SA_nodalLoads.txt";
            // Static nodal loads go into AnalysisStaticLoads, not inputData. From here on, every
            // table is a load table.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num01xyz1 = Convert.ToInt16(text);
                // Six double columns per nodal-load row.
                double[,] TEMP05 = new double[num01xyz1, 6];

                int num01xyz2 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num01xyz3 = 0;
                    foreach (string text2 in Array)
                    {
                        // This is the only table that skips empty tokens, so runs of spaces or
                        // tabs and trailing whitespace are accepted. A blank line gives only an
                        // empty token, stores nothing, and still advances the row, leaving that
                        // row all zeros. Example: a header of 2 with lines "10 0 0 0 0 0" and ""
                        // leaves row 1 as zeros. A blank line past the count writes nothing and so
                        // does not throw.
                        if (text2 != "")
                        {
                            TEMP05[num01xyz2, num01xyz3] = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                            // The column index moves only on a stored value, so the six columns
                            // fill left to right whatever spacing separates them.
                            num01xyz3 = checked(num01xyz3 + 1);
                        }
                    }
                    num01xyz2 = checked(num01xyz2 + 1);
                }
                AnalysisStaticLoads.NodalLoads = TEMP05;
            }
            //SA_pointer.txt
            pointerA = InputsFolder + "\\\\SA_pointer.txt";
            // Load pointer table: a header count, then rows of three integers.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num01xyz4 = Convert.ToInt16(text);
                // Three integer columns per row.
                int[,] TEMP06 = new int[num01xyz4, 3];

                int num01xyz5 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num01xyz6 = 0;
                    foreach (string text2 in Array)
                    {
                        int num01xyzz = Convert.ToInt16(text2);
                        // As with the connectivity table, each value is reduced by one before it
                        // is stored. Example: the line "2 1 5" is stored as 1 0 4, and a 0 in the
                        // file becomes -1.
                        TEMP06[num01xyz5, num01xyz6] = checked(num01xyzz - 1);
                        num01xyz6 = checked(num01xyz6 + 1);
                    }
                    num01xyz5 = checked(num01xyz5 + 1);
                }
                // AnalysisStaticLoads.Pointer therefore holds zero-based values, while the
                // member-load pointers read next do not.
                AnalysisStaticLoads.Pointer = TEMP06;
            }
            //======================== MEMBER LOADS portion ========================
            //AnalysisStaticLoads.mem pointer part
            pointerA = InputsFolder + "\\\\MemPointer.txt";
            // Member-load pointer table: a header count, then rows of four integers stored exactly
            // as written, with no one-based shift.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num4y = Convert.ToInt16(text);
                // Four integer columns per row. Rows missing from the file stay all zeros.
                int[,] TEMP07 = new int[num4y, 4];

                int num5x1 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num5x2 = 0;
                    foreach (string text2 in Array)
                    {
                        int num7x = Convert.ToInt16(text2);
                        TEMP07[num5x1, num5x2] = num7x;
                        num5x2 = checked(num5x2 + 1);
                    }
                    num5x1 = checked(num5x1 + 1);
                }
                AnalysisStaticLoads.mem.Pointer = TEMP07;
            }

            //====== local (under mem) ======
            //====== pointer part ======
            pointerA = InputsFolder + "\\\\MemLocalPointer.txt";
            // Local member-load pointer: a header count, then rows of four integers, unshifted.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x1 = Convert.ToInt16(text);
                // Four integer columns per row, under mem.local.
                int[,] TEMP08 = new int[num7x1, 4];

                int num7x2 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num7x3 = 0;
                    foreach (string text2 in Array)
                    {
                        int num7x4 = Convert.ToInt16(text2);
                        TEMP08[num7x2, num7x3] = num7x4;
                        num7x3 = checked(num7x3 + 1);
                    }
                    num7x2 = checked(num7x2 + 1);
                }
                AnalysisStaticLoads.mem.local.Pointer = TEMP08;
            }

            //====== global (under mem) ======
            //====== pointer part ======
            pointerA = InputsFolder + "\\\\MemGlobalPointer.txt";
            // Global member-load pointer: same four-column unshifted layout as the local pointer,
            // stored under mem.global.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x5 = Convert.ToInt16(text);
                int[,] TEMP09 = new int[num7x5, 4];

                int num7x6 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num7x7 = 0;
                    foreach (string text2 in Array)
                    {
                        int num7x8 = Convert.ToInt16(text2);
                        TEMP09[num7x6, num7x7] = num7x8;
                        num7x7 = checked(num7x7 + 1);
                    }
                    num7x6 = checked(num7x6 + 1);
                }
                AnalysisStaticLoads.mem.global.Pointer = TEMP09;
            }

            //====== projected (under mem) ======
            //====== pointer part ======
            pointerA = InputsFolder + "\\\\MemProjectedPointer.txt";
            // Projected member-load pointer: a header count, then rows of two integers, unshifted.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x9 = Convert.ToInt16(text);
                // Two integer columns per row. A third value on a line throws
                // IndexOutOfRangeException.
                int[,] TEMP10 = new int[num7x9, 2];

                int num7x10 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num7x11 = 0;
                    foreach (string text2 in Array)
                    {
                        int num7x12 = Convert.ToInt16(text2);
                        TEMP10[num7x10, num7x11] = num7x12;
                        num7x11 = checked(num7x11 + 1);
                    }
                    num7x10 = checked(num7x10 + 1);
                }
                AnalysisStaticLoads.mem.projected.Pointer = TEMP10;
            }

            //====== others (under mem) ======
            //====== others pointer part (under others) ======
            pointerA = InputsFolder + "\\\\MemOthersPointer.txt";
            // Pointer table for the member loads under mem.others: a header count, then rows of
            // three integers, unshifted.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x13 = Convert.ToInt16(text);
                // Three integer columns per row.
                int[,] TEMP11 = new int[num7x13, 3];

                int num7x14 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num7x15 = 0;
                    foreach (string text2 in Array)
                    {
                        int num7x16 = Convert.ToInt16(text2);
                        TEMP11[num7x14, num7x15] = num7x16;
                        num7x15 = checked(num7x15 + 1);
                    }
                    num7x14 = checked(num7x14 + 1);
                }
                AnalysisStaticLoads.mem.others.Pointer = TEMP11;
            }

            //====== uniform part (under local) ======
            pointerA = InputsFolder + "\\\\MemLocalUniform.txt";
            // Local uniform member loads: a header count, then rows of three doubles.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x17 = Convert.ToInt16(text);
                // Three double columns per row, under mem.local.Uniform.
                double[,] TEMP12 = new double[num7x17, 3];

                int num7x18 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num7x19 = 0;
                    foreach (string text2 in Array)
                    {
                        double num7x20 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        TEMP12[num7x18, num7x19] = num7x20;
                        num7x19 = checked(num7x19 + 1);
                    }
                    num7x18 = checked(num7x18 + 1);
                }
                AnalysisStaticLoads.mem.local.Uniform = TEMP12;
            }

            //====== trapezoidal part ======
            //====== pointer part (under trapezoidal) ======
            pointerA = InputsFolder + "\\\\MemLocalTrapezoidalPointer.txt";
            // Local trapezoidal pointer: a header count, then rows of three integers, unshifted.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x21 = Convert.ToInt16(text);
                // Three integer columns per row, under mem.local.Trapezoidal.
                int[,] TEMP13 = new int[num7x21, 3];

                int num7x22 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num7x23 = 0;
                    foreach (string text2 in Array)
                    {
                        int num7x24 = Convert.ToInt16(text2);
                        TEMP13[num7x22, num7x23] = num7x24;
                        num7x23 = checked(num7x23 + 1);
                    }
                    num7x22 = checked(num7x22 + 1);
                }
                AnalysisStaticLoads.mem.local.Trapezoidal.Pointer = TEMP13;
            }

            //====== x part ======
            pointerA = InputsFolder + "\\\\MemLocalTrapezoidalX.txt";
            // Local trapezoidal X values are kept per line in a list, because lines may differ in
            // length. The header sizes only the outer array.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x25 = Convert.ToInt16(text);
                List<double>[] X = new List<double>[num7x25];
                // Every slot gets an empty list before reading, so slots past the last line stay
                // empty, not null, and can be enumerated without a null check. Example: a header
                // of 3 with two data lines gives two lists of those lines' lengths and a third
                // list of length 0.
                for (int I = 0; I < num7x25; I = checked(I + 1))
                    X[I] = new List<double>();

                // Outer index into X. There is no column limit, but a line past the header count
                // throws IndexOutOfRangeException on the outer array.
                int num7x26 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num7x27 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        // Each token is appended in file order, so list position matches column
                        // position in the file.
                        X[num7x26].Add(num7x27);
                    }
                    num7x26 = checked(num7x26 + 1);
                }
                // X, Y and Z come from three separate files read one after another. Their row
                // counts and row lengths are read independently.
                AnalysisStaticLoads.mem.local.Trapezoidal.X = X;
            }

            //====== y part ======
            pointerA = InputsFolder + "\\\\MemLocalTrapezoidalY.txt";
            // Local trapezoidal Y values: one list per line, sized by this file's own header
            // count.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x28 = Convert.ToInt16(text);
                List<double>[] Y = new List<double>[num7x28];
                // Pre-creating the lists means rows the file does not supply are empty lists, not
                // null.
                for (int I = 0; I < num7x28; I = checked(I + 1))
                    Y[I] = new List<double>();

                int num7x29 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num7x30 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        Y[num7x29].Add(num7x30);
                    }
                    num7x29 = checked(num7x29 + 1);
                }
                // Y is stored whatever lengths X had. A Y row may be longer or shorter than the X
                // row at the same index.
                AnalysisStaticLoads.mem.local.Trapezoidal.Y = Y;
            }

            //====== z part ======
            pointerA = InputsFolder + "\\\\MemLocalTrapezoidalZ.txt";
            // Local trapezoidal Z values, same list-per-line layout. Its header count does not
            // depend on the X and Y files.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x31 = Convert.ToInt16(text);
                List<double>[] Z = new List<double>[num7x31];
                // Empty lists fill every slot first, as for X and Y.
                for (int I = 0; I < num7x31; I = checked(I + 1))
                    Z[I] = new List<double>();

                int num7x32 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num7x33 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        Z[num7x32].Add(num7x33);
                    }
                    num7x32 = checked(num7x32 + 1);
                }
                // Once this is stored, the pointer, X, Y and Z arrays of mem.local.Trapezoidal all
                // come from this call.
                AnalysisStaticLoads.mem.local.Trapezoidal.Z = Z;
            }

            //====== point part ======
            //====== pointer part (under point) ======
            pointerA = InputsFolder + "\\\\MemLocalPointPointer.txt";
            // Local point-load pointer: a header count, then rows of three integers, unshifted.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x34 = Convert.ToInt16(text);
                // Three integer columns per row, under mem.local.Point.
                int[,] TEMP14 = new int[num7x34, 3];

                int num7x35 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num7x36 = 0;
                    foreach (string text2 in Array)
                    {
                        int num7x37 = Convert.ToInt16(text2);
                        TEMP14[num7x35, num7x36] = num7x37;
                        num7x36 = checked(num7x36 + 1);
                    }
                    num7x35 = checked(num7x35 + 1);
                }
                AnalysisStaticLoads.mem.local.Point.Pointer = TEMP14;
            }

            //====== x part ======
            pointerA = InputsFolder + "\\\\MemLocalPointX.txt";
            // Local point-load X values: each line becomes one list, so a row may hold several
            // values or none.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x38 = Convert.ToInt16(text);
                List<double>[] X1 = new List<double>[num7x38];
                // Slots are pre-filled with empty lists, so a header larger than the number of
                // lines leaves empty, non-null entries.
                for (int I = 0; I < num7x38; I = checked(I + 1))
                    X1[I] = new List<double>();

                int num7x39 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num7x40 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        X1[num7x39].Add(num7x40);
                    }
                    num7x39 = checked(num7x39 + 1);
                }
                AnalysisStaticLoads.mem.local.Point.X = X1;
            }

            //====== y part ======
            pointerA = InputsFolder + "\\\\MemLocalPointY.txt";
            // Local point-load Y values, read line by line into lists like the X file.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x41 = Convert.ToInt16(text);
                List<double>[] Y1 = new List<double>[num7x41];
                // Each slot starts empty; only lines actually present add values.
                for (int I = 0; I < num7x41; I = checked(I + 1))
                    Y1[I] = new List<double>();

                int num7x42 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num7x43 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        Y1[num7x42].Add(num7x43);
                    }
                    num7x42 = checked(num7x42 + 1);
                }
                AnalysisStaticLoads.mem.local.Point.Y = Y1;
            }

            //====== z part ======
            pointerA = InputsFolder + "\\\\MemLocalPointZ.txt";
            // Local point-load Z values, one list per line. Empty lists remain for rows the file
            // does not supply.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x44 = Convert.ToInt16(text);
                List<double>[] Z1 = new List<double>[num7x44];
                for (int I = 0; I < num7x44; I = checked(I + 1))
                    Z1[I] = new List<double>();

                int num7x45 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num7x46 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        Z1[num7x45].Add(num7x46);
                    }
                    num7x45 = checked(num7x45 + 1);
                }
                // With Z stored, the pointer and all three value arrays of mem.local.Point have
                // been replaced.
                AnalysisStaticLoads.mem.local.Point.Z = Z1;
            }

            //====== moment part ======
            //====== pointer part (under moment) ======
            pointerA = InputsFolder + "\\\\MemLocalMomentPointer.txt";
            // Local moment pointer: a header count, then rows of three integers, unshifted.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x47 = Convert.ToInt16(text);
                // Three integer columns per row, under mem.local.Moment.
                int[,] TEMP15 = new int[num7x47, 3];

                int num7x48 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num7x49 = 0;
                    foreach (string text2 in Array)
                    {
                        int num7x50 = Convert.ToInt16(text2);
                        TEMP15[num7x48, num7x49] = num7x50;
                        num7x49 = checked(num7x49 + 1);
                    }
                    num7x48 = checked(num7x48 + 1);
                }
                AnalysisStaticLoads.mem.local.Moment.Pointer = TEMP15;
            }

            //====== x part ======
            pointerA = InputsFolder + "\\\\MemLocalMomentX.txt";
            // Local moment X values, one list per line, with any number of values per line.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x51 = Convert.ToInt16(text);
                List<double>[] X2 = new List<double>[num7x51];
                // Empty lists are created up front so unread rows are never null.
                for (int I = 0; I < num7x51; I = checked(I + 1))
                    X2[I] = new List<double>();

                int num7x52 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num7x53 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        X2[num7x52].Add(num7x53);
                    }
                    num7x52 = checked(num7x52 + 1);
                }
                AnalysisStaticLoads.mem.local.Moment.X = X2;
            }

            //====== y part ======
            pointerA = InputsFolder + "\\\\MemLocalMomentY.txt";
            // Local moment Y values, read the same way into per-line lists.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x54 = Convert.ToInt16(text);
                List<double>[] Y2 = new List<double>[num7x54];
                for (int I = 0; I < num7x54; I = checked(I + 1))
                    Y2[I] = new List<double>();

                int num7x55 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num7x56 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        Y2[num7x55].Add(num7x56);
                    }
                    num7x55 = checked(num7x55 + 1);
                }
                AnalysisStaticLoads.mem.local.Moment.Y = Y2;
            }

            //====== z part ======
            pointerA = InputsFolder + "\\\\MemLocalMomentZ.txt";
            // Local moment Z values, per-line lists. This is the last of the mem.local tables.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x57 = Convert.ToInt16(text);
                List<double>[] Z2 = new List<double>[num7x57];
                for (int I = 0; I < num7x57; I = checked(I + 1))
                    Z2[I] = new List<double>();

                int num7x58 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num7x59 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        Z2[num7x58].Add(num7x59);
                    }
                    num7x58 = checked(num7x58 + 1);
                }
                // Every field under mem.local has now been replaced. The blocks that follow fill
                // mem.global in the same order.
                AnalysisStaticLoads.mem.local.Moment.Z = Z2;
            }

            //====== global ======
            //====== uniform part ======
            pointerA = InputsFolder + "\\\\MemGlobalUniform.txt";
            // Global uniform member loads: a header count, then rows of three doubles, the same
            // shape as the local uniform table.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x60 = Convert.ToInt16(text);
                // Three double columns per row, under mem.global.Uniform.
                double[,] TEMP16 = new double[num7x60, 3];

                int num7x61 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num7x62 = 0;
                    foreach (string text2 in Array)
                    {
                        double num7x63 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        TEMP16[num7x61, num7x62] = num7x63;
                        num7x62 = checked(num7x62 + 1);
                    }
                    num7x61 = checked(num7x61 + 1);
                }
                AnalysisStaticLoads.mem.global.Uniform = TEMP16;
            }

            //====== trapezoidal part ======
            //====== pointer part (under trapezoidal) ======
            pointerA = InputsFolder + "\\\\MemGlobalTrapezoidalPointer.txt";
            // Global trapezoidal pointer: a header count, then rows of three integers, unshifted.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x64 = Convert.ToInt16(text);
                // Three integer columns per row.
                int[,] TEMP17 = new int[num7x64, 3];

                int num7x65 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num7x66 = 0;
                    foreach (string text2 in Array)
                    {
                        int num7x67 = Convert.ToInt16(text2);
                        TEMP17[num7x65, num7x66] = num7x67;
                        num7x66 = checked(num7x66 + 1);
                    }
                    num7x65 = checked(num7x65 + 1);
                }
                AnalysisStaticLoads.mem.global.Trapezoidal.Pointer = TEMP17;
            }

            //====== x part ======
            pointerA = InputsFolder + "\\\\MemGlobalTrapezoidalX.txt";
            // Global trapezoidal X values, one list per line, sized by this file's header.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x68 = Convert.ToInt16(text);
                List<double>[] X3 = new List<double>[num7x68];
                // Empty lists fill every slot before any line is read.
                for (int I = 0; I < num7x68; I = checked(I + 1))
                    X3[I] = new List<double>();

                int num7x66x = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num7x69 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        X3[num7x66x].Add(num7x69);
                    }
                    num7x66x = checked(num7x66x + 1);
                }
                AnalysisStaticLoads.mem.global.Trapezoidal.X = X3;
            }

            //====== y part ======
            pointerA = InputsFolder + "\\\\MemGlobalTrapezoidalY.txt";
            // Global trapezoidal Y values, per-line lists. Their row count is read independently
            // of the X file.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x70 = Convert.ToInt16(text);
                List<double>[] Y3 = new List<double>[num7x70];
                for (int I = 0; I < num7x70; I = checked(I + 1))
                    Y3[I] = new List<double>();

                int num7x71 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num7x72 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        Y3[num7x71].Add(num7x72);
                    }
                    num7x71 = checked(num7x71 + 1);
                }
                AnalysisStaticLoads.mem.global.Trapezoidal.Y = Y3;
            }

            //====== z part ======
            pointerA = InputsFolder + "\\\\MemGlobalTrapezoidalZ.txt";
            // Global trapezoidal Z values, per-line lists. An extra line past the header count
            // throws IndexOutOfRangeException.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x73 = Convert.ToInt16(text);
                List<double>[] Z3 = new List<double>[num7x73];
                for (int I = 0; I < num7x73; I = checked(I + 1))
                    Z3[I] = new List<double>();
                int num7x74 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num7x75 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        Z3[num7x74].Add(num7x75);
                    }
                    num7x74 = checked(num7x74 + 1);
                }
                AnalysisStaticLoads.mem.global.Trapezoidal.Z = Z3;
            }

            //====== point part ======
            //====== pointer part (under point) ======
            pointerA = InputsFolder + "\\\\MemGlobalPointPointer.txt";
            // Global point-load pointer: a header count, then rows of three integers, unshifted.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x76 = Convert.ToInt16(text);
                // Three integer columns per row, under mem.global.Point.
                int[,] TEMP18 = new int[num7x76, 3];

                int num7x77 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num7x78 = 0;
                    foreach (string text2 in Array)
                    {
                        int num7x79 = Convert.ToInt16(text2);
                        TEMP18[num7x77, num7x78] = num7x79;
                        num7x78 = checked(num7x78 + 1);
                    }
                    num7x77 = checked(num7x77 + 1);
                }
                AnalysisStaticLoads.mem.global.Point.Pointer = TEMP18;
            }

            //====== x part ======
            pointerA = InputsFolder + "\\\\MemGlobalPointX.txt";
            // Global point-load X values, one list per line.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x80 = Convert.ToInt16(text);
                List<double>[] X4 = new List<double>[num7x80];
                for (int I = 0; I < num7x80; I = checked(I + 1))
                    X4[I] = new List<double>();

                int num7x81 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num7x82 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        X4[num7x81].Add(num7x82);
                    }
                    num7x81 = checked(num7x81 + 1);
                }
                AnalysisStaticLoads.mem.global.Point.X = X4;
            }

            //====== y part ======
            pointerA = InputsFolder + "\\\\MemGlobalPointY.txt";
            // Global point-load Y values, one list per line.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x83 = Convert.ToInt16(text);
                List<double>[] Y4 = new List<double>[num7x83];
                for (int I = 0; I < num7x83; I = checked(I + 1))
                    Y4[I] = new List<double>();

                int num7x84 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num7x85 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        Y4[num7x84].Add(num7x85);
                    }
                    num7x84 = checked(num7x84 + 1);
                }
                AnalysisStaticLoads.mem.global.Point.Y = Y4;
            }

            //====== z part ======
            pointerA = InputsFolder + "\\\\MemGlobalPointZ.txt";
            // Global point-load Z values, one list per line. Rows the file lacks stay as empty
            // lists.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x86 = Convert.ToInt16(text);
                List<double>[] Z4 = new List<double>[num7x86];
                for (int I = 0; I < num7x86; I = checked(I + 1))
                    Z4[I] = new List<double>();

                int num7x87 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num7x88 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        Z4[num7x87].Add(num7x88);
                    }
                    num7x87 = checked(num7x87 + 1);
                }
                AnalysisStaticLoads.mem.global.Point.Z = Z4;
            }

            //====== moment part ======
            //====== pointer part (under moment) ======
            pointerA = InputsFolder + "\\\\MemGlobalMomentPointer.txt";
            // Global moment pointer: a header count, then rows of three integers, unshifted.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x89 = Convert.ToInt16(text);
                // Three integer columns per row, under mem.global.Moment.
                int[,] TEMP19 = new int[num7x89, 3];

                int num7x90 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num7x91 = 0;
                    foreach (string text2 in Array)
                    {
                        int num7x92 = Convert.ToInt16(text2);
                        TEMP19[num7x90, num7x91] = num7x92;
                        num7x91 = checked(num7x91 + 1);
                    }
                    num7x90 = checked(num7x90 + 1);
                }
                AnalysisStaticLoads.mem.global.Moment.Pointer = TEMP19;
            }

            //====== x part ======
            pointerA = InputsFolder + "\\\\MemGlobalMomentX.txt";
            // Global moment X values, one list per line.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x93 = Convert.ToInt16(text);
                List<double>[] X5 = new List<double>[num7x93];
                for (int I = 0; I < num7x93; I = checked(I + 1))
                    X5[I] = new List<double>();

                int num7x94 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num7x95 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        X5[num7x94].Add(num7x95);
                    }
                    num7x94 = checked(num7x94 + 1);
                }
                AnalysisStaticLoads.mem.global.Moment.X = X5;
            }

            //====== y part ======
            pointerA = InputsFolder + "\\\\MemGlobalMomentY.txt";
            // Global moment Y values, one list per line.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x96 = Convert.ToInt16(text);
                List<double>[] Y5 = new List<double>[num7x96];
                for (int I = 0; I < num7x96; I = checked(I + 1))
                    Y5[I] = new List<double>();

                int num7x97 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num7x98 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        Y5[num7x97].Add(num7x98);
                    }
                    num7x97 = checked(num7x97 + 1);
                }
                AnalysisStaticLoads.mem.global.Moment.Y = Y5;
            }

            //====== z part ======
            pointerA = InputsFolder + "\\\\MemGlobalMomentZ.txt";
            // Global moment Z values, one list per line. This is the last of the mem.global
            // tables.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num7x99 = Convert.ToInt16(text);
                List<double>[] Z5 = new List<double>[num7x99];
                for (int I = 0; I < num7x99; I = checked(I + 1))
                    Z5[I] = new List<double>();

                int num8y = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num8x = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        Z5[num8y].Add(num8x);
                    }
                    num8y = checked(num8y + 1);
                }
                // Every field under mem.global has now been replaced.
                AnalysisStaticLoads.mem.global.Moment.Z = Z5;
            }

            //====== projected ======
            //====== pointer part ======
            pointerA = InputsFolder + "\\\\MemProjectedPointer.txt";
            // Projected pointer table: a header count, then rows of two integers, unshifted,
            // stored into mem.projected.Pointer.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num9x = Convert.ToInt16(text);
                // Two integer columns per row.
                int[,] TEMP20 = new int[num9x, 2];

                int num9y = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num9xy = 0;
                    foreach (string text2 in Array)
                    {
                        int num9xyz = Convert.ToInt16(text2);
                        TEMP20[num9y, num9xy] = num9xyz;
                        num9xy = checked(num9xy + 1);
                    }
                    num9y = checked(num9y + 1);
                }
                AnalysisStaticLoads.mem.projected.Pointer = TEMP20;
            }

            //====== uniform part ======
            pointerA = InputsFolder + "\\\\MemProjectedUniform.txt";
            // Projected uniform member loads: a header count, then rows of eight doubles, wider
            // than the three-column local and global uniform tables.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num9xy1 = Convert.ToInt16(text);
                // Eight double columns per row. A line with fewer values leaves its later cells at
                // 0.0.
                double[,] TEMP21 = new double[num9xy1, 8];

                int num9xy2 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num9xy3 = 0;
                    foreach (string text2 in Array)
                    {
                        double num9xyz1 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        TEMP21[num9xy2, num9xy3] = num9xyz1;
                        num9xy3 = checked(num9xy3 + 1);
                    }
                    num9xy2 = checked(num9xy2 + 1);
                }
                AnalysisStaticLoads.mem.projected.Uniform = TEMP21;
            }

            //====== trapezoidal part ======
            //====== pointer part (under trapezoidal) ======
            pointerA = InputsFolder + "\\\\MemProjectedTrapezoidalPointer.txt";
            // Projected trapezoidal pointer: a header count, then rows of three integers,
            // unshifted.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num9xyz2 = Convert.ToInt16(text);
                // Three integer columns per row, under mem.projected.Trapezoidal.
                int[,] TEMP22 = new int[num9xyz2, 3];

                int num9xyz3 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num9xyz4 = 0;
                    foreach (string text2 in Array)
                    {
                        int num9xyz5 = Convert.ToInt16(text2);
                        TEMP22[num9xyz3, num9xyz4] = num9xyz5;
                        num9xyz4 = checked(num9xyz4 + 1);
                    }
                    num9xyz3 = checked(num9xyz3 + 1);
                }
                AnalysisStaticLoads.mem.projected.Trapezoidal.Pointer = TEMP22;
            }

            //====== x part ======
            pointerA = InputsFolder + "\\\\MemProjectedTrapezoidalX.txt";
            // Projected trapezoidal X values, one list per line, sized by this file's header.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num9xyz6 = Convert.ToInt16(text);
                List<double>[] X6 = new List<double>[num9xyz6];
                // Empty lists fill every slot before reading, as in the local and global list
                // files.
                for (int I = 0; I < num9xyz6; I = checked(I + 1))
                    X6[I] = new List<double>();

                int num9xyz7 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num9xyz8 = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        X6[num9xyz7].Add(num9xyz8);
                    }
                    num9xyz7 = checked(num9xyz7 + 1);
                }
                AnalysisStaticLoads.mem.projected.Trapezoidal.X = X6;
            }

            //====== y part ======
            pointerA = InputsFolder + "\\\\MemProjectedTrapezoidalY.txt";
            // Projected trapezoidal Y values, one list per line.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num9xyz9 = Convert.ToInt16(text);
                List<double>[] Y6 = new List<double>[num9xyz9];
                for (int I = 0; I < num9xyz9; I = checked(I + 1))
                    Y6[I] = new List<double>();

                int num9xyzx = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num9xyzy = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        Y6[num9xyzx].Add(num9xyzy);
                    }
                    num9xyzx = checked(num9xyzx + 1);
                }
                AnalysisStaticLoads.mem.projected.Trapezoidal.Y = Y6;
            }

            //====== z part ======
            pointerA = InputsFolder + "\\\\MemProjectedTrapezoidalZ.txt";
            // Projected trapezoidal Z values, one list per line.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num9xyzz = Convert.ToInt16(text);
                List<double>[] Z6 = new List<double>[num9xyzz];
                for (int I = 0; I < num9xyzz; I = checked(I + 1))
                    Z6[I] = new List<double>();

                int num9xyzyx = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    foreach (string text2 in Array)
                    {
                        double num9xyzzx = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        Z6[num9xyzyx].Add(num9xyzzx);
                    }
                    num9xyzyx = checked(num9xyzyx + 1);
                }
                // With Z stored, the pointer and all three value arrays of
                // mem.projected.Trapezoidal have been replaced.
                AnalysisStaticLoads.mem.projected.Trapezoidal.Z = Z6;
            }

            //====== others part ======
            //====== temp part (under others) ======
            pointerA = InputsFolder + "\\\\MemOthersTemp.txt";
            // Temperature table under mem.others: a header count, then rows of three doubles.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num00x1 = Convert.ToInt16(text);
                // Three double columns per row.
                double[,] TEMP23 = new double[num00x1, 3];

                int num00x2 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num00x3 = 0;
                    foreach (string text2 in Array)
                    {
                        double num00xy = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        TEMP23[num00x2, num00x3] = num00xy;
                        num00x3 = checked(num00x3 + 1);
                    }
                    num00x2 = checked(num00x2 + 1);
                }
                AnalysisStaticLoads.mem.others.Temp = TEMP23;
            }

            //====== strain part (under others) ======
            pointerA = InputsFolder + "\\\\MemOthersStrain.txt";
            // Strain table under mem.others: a header count, then rows of six doubles.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num00xy1 = Convert.ToInt16(text);
                // Six double columns per row. A seventh value on a line throws
                // IndexOutOfRangeException.
                double[,] TEMP24 = new double[num00xy1, 6];

                int num00xy2 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num00xy3 = 0;
                    foreach (string text2 in Array)
                    {
                        double num00xyz = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        TEMP24[num00xy2, num00xy3] = num00xyz;
                        num00xy3 = checked(num00xy3 + 1);
                    }
                    num00xy2 = checked(num00xy2 + 1);
                }
                AnalysisStaticLoads.mem.others.Strain = TEMP24;
            }
            //================================================================================ = ================================================================================
            //Imposed.txt
            pointerA = InputsFolder + "\\\\Imposed.txt";
            // Imposed table, stored directly on AnalysisStaticLoads: a header count, then rows of
            // seven doubles.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(pointerA))
            {
                text = reader.ReadLine();
                int num00xyy1 = Convert.ToInt16(text);
                // Seven double columns per row, with the same single-separator rule and zero fill
                // for missing cells.
                double[,] TEMP25 = new double[num00xyy1, 7];

                int num00xyy2 = 0;
                while ((text = reader.ReadLine()) != null)
                {
                    string[] Array = text.Split(new char[] { ' ', '\t' });
                    int num00xyy3 = 0;
                    foreach (string text2 in Array)
                    {
                        double num00xyyx = Convert.ToDouble(text2, System.Globalization.CultureInfo.InvariantCulture);
                        TEMP25[num00xyy2, num00xyy3] = num00xyyx;
                        num00xyy3 = checked(num00xyy3 + 1);
                    }
                    num00xyy2 = checked(num00xyy2 + 1);
                }
                // Imposed is the last field written. Only when the method returns normally have
                // all the files been read and every listed field replaced.
                AnalysisStaticLoads.Imposed = TEMP25;
            }
            //================================================================================ = ================================================================================
        }

        //=========================================================================================================================
    }
}

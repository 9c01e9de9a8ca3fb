/*
 * Checks the SAC2 static frame solver against closed-form beam and frame results. Frame builds the
 * node, member, section and restraint tables; Loads builds a load set in which every member-load
 * table is empty or points nowhere; each test then writes the few load entries it needs. Solve
 * must run ThreeD_Frame_Build_AnalysisModel before ThreeD_Frame_Static_Analysis, because the
 * static step reads the model the build step fills by ref. The last test instead feeds the solver
 * a folder of text tables, each a row count followed by its rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SAC2;
using Xunit;

namespace SolmeVan.Tests.SAC2
{
    /// <summary>
    /// Frames in the X-Y plane, laid out as BuildModel lays out the culvert (one full-length
    /// segment per member, MatProp and secProps rows, 5-column CON) and loaded as Culvert_Loads
    /// loads it (the tables of General.AllocateInitialDataStructures).
    /// </summary>
    public class FrameAnalysisTests
    {
        /// <summary>
        /// The default area of 1e6 in Frame keeps axial shortening negligible, so results match
        /// closed forms that ignore it: the portal frame's 1.875 vertical reaction depends on its
        /// columns not shortening.
        /// </summary>
        const double E = 29000, I = 1000;
        /// <summary>
        /// Each array restrains one node's x, y, z translations and its rotations about x, y, z (1
        /// = held). Even Free holds z and the rotations about x and y, so every frame stays in the
        /// X-Y plane.
        /// </summary>
        static readonly int[] Free = { 0, 0, 1, 1, 1, 0 }, Pin = { 1, 1, 1, 1, 1, 0 }, Roller = { 0, 1, 1, 1, 1, 0 }, Fixed = { 1, 1, 1, 1, 1, 1 };

        /// <summary>
        /// members: i node, j node, release row (1-based, 0 for none).
        /// </summary>
        static InputData Frame(double[,] xyz, int[,] members, int[][] supports, int[,] releases = null, double area = 1e6)
        {
            int n = members.GetLength(0);
            // The release table has twelve columns, six per member end (i first, then j), as the
            // release tests use columns 4, 8, 10 and 11; with no releases it has zero rows.
            InputData m = new InputData { XYZ = xyz, MatProp = new double[,] { { E, 0.2, 0, 0 } }, Releases = releases ?? new int[0, 12] };
            m.CON = new int[n, 5];
            m.MemSections = new double[2 * n, 4];
            for (int i = 0; i < n; i++)
            {
                m.CON[i, 0] = members[i, 0];
                m.CON[i, 1] = members[i, 1];
                m.CON[i, 2] = members[i, 2];
                // Column 4 is the member's first row in MemSections, and each member uses two
                // rows: a segment count of 1, then that one segment.
                m.CON[i, 4] = 2 * i;
                m.MemSections[2 * i, 0] = 1;
                m.MemSections[2 * i + 1, 1] = -1;
            }
            m.secProps.Pointer = new int[1, 4];
            m.secProps.Data = new double[,] { { I, I, 2 * I, 0, 0, area, 12, 12 } };
            // Each test passes one restraint row per node, in node order.
            m.restraints.DOF = new int[supports.Length, 6];
            for (int p = 0; p < supports.Length; p++)
                for (int j = 0; j < 6; j++)
                    m.restraints.DOF[p, j] = supports[p][j];
            return m;
        }

        static AnalysisStaticLoads Loads(InputData m)
        {
            // Every member gets one load row whose pointers lead to row a of the uniform tables
            // and to -1 everywhere else.
            int n = m.CON.GetLength(0);
            AnalysisStaticLoads l = new AnalysisStaticLoads { Pointer = new int[n, 3], NodalLoads = new double[m.XYZ.GetLength(0), 6], Imposed = new double[0, 0] };
            l.mem.Pointer = new int[n, 4];
            l.mem.projected.Pointer = new int[,] { { -1, -1 } };
            l.mem.others.Pointer = new int[,] { { -1, -1, -1 } };
            l.mem.local.Pointer = None(n, 4);
            l.mem.global.Pointer = None(n, 4);
            // The global uniform table starts at zero, so pointing every member at its row adds no
            // load until a test writes one.
            l.mem.global.Uniform = new double[n, 3];
            l.mem.local.Trapezoidal.Pointer = None(n, 3);
            l.mem.local.Point.Pointer = None(n, 3);
            l.mem.global.Trapezoidal.Pointer = None(n, 3);
            l.mem.global.Point.Pointer = None(n, 3);
            // The lists start null; a test that uses a point load fills its member's list and
            // points that member's row at it.
            l.mem.global.Point.Y = new List<double>[n];
            for (int a = 0; a < n; a++)
            {
                l.Pointer[a, 0] = m.CON[a, 0];
                l.Pointer[a, 1] = m.CON[a, 1];
                l.Pointer[a, 2] = l.mem.Pointer[a, 0] = l.mem.Pointer[a, 1] = a;
                l.mem.Pointer[a, 2] = -1;
                l.mem.local.Pointer[a, 1] = l.mem.local.Pointer[a, 2] = a;
                l.mem.global.Pointer[a, 0] = l.mem.global.Pointer[a, 1] = l.mem.global.Pointer[a, 2] = a;
            }
            return l;
        }

        /// <summary>
        /// Fills a pointer table with -1, the value these tests use for "no load of this kind".
        /// </summary>
        static int[,] None(int rows, int cols)
        {
            int[,] table = new int[rows, cols];
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < cols; j++)
                    table[i, j] = -1;
            return table;
        }

        static StaticOutput Solve(InputData m, AnalysisStaticLoads loads)
        {
            StructuralAnalysisCore sac = new StructuralAnalysisCore();
            AnalysisModel model = new AnalysisModel();
            sac.ThreeD_Frame_Build_AnalysisModel(m, ref model);
            return sac.ThreeD_Frame_Static_Analysis(m, loads, model);
        }

        /// <summary>
        /// The relative 1e-6 band alone would have zero width when the expected value is 0, so 1e-9
        /// is added.
        /// </summary>
        static void Near(double expected, double actual) => Assert.InRange(actual, expected - 1e-6 * Math.Abs(expected) - 1e-9, expected + 1e-6 * Math.Abs(expected) + 1e-9);

        [Fact]
        public void FixedBeamUnderUniformLoadHasTheClosedFormEndMomentsAndDeflection()
        {
            const double L = 240, w = 0.1;
            // Two members make the midspan a node, so its deflection can be read directly: w L^4 /
            // (384 E I) = 0.1 · 240^4 / (384 · 29000 · 1000) ≈ 0.0298.
            InputData m = Frame(new double[,] { { 0, 0, 0 }, { L / 2, 0, 0 }, { L, 0, 0 } }, new[,] { { 0, 1, 0 }, { 1, 2, 0 } }, new[] { Fixed, Free, Fixed });
            AnalysisStaticLoads loads = Loads(m);
            // Column 1 is global Y; the negative sign loads the beam downward.
            loads.mem.global.Uniform[0, 1] = loads.mem.global.Uniform[1, 1] = -w;

            StaticOutput r = Solve(m, loads);

            // Both end moments are w L² / 12 = 480, read at the i end of member 0 and the j end of
            // member 1 with opposite signs.
            Near(w * L * L / 12, r.FElement[5, 0, 0]);
            Near(-w * L * L / 12, r.FElement[11, 0, 1]);
            Near(-w * L * L * L * L / (384 * E * I), r.Displacement[1, 1]);
            Near(w * L / 2, r.Reaction[0, 1]);
            Near(w * L / 2, r.Reaction[2, 1]);
        }

        [Fact]
        public void PointLoadOnSimpleSpanGivesStaticReactionsAndMomentPabOverL()
        {
            const double L = 120, a = 30, P = 10;
            InputData m = Frame(new double[,] { { 0, 0, 0 }, { L, 0, 0 } }, new[,] { { 0, 1, 0 } }, new[] { Pin, Roller });
            AnalysisStaticLoads loads = Loads(m);
            loads.mem.global.Point.Pointer[0, 1] = 0;
            // The list holds the load position as a fraction of the member (30 / 120 = 0.25), then
            // its magnitude.
            loads.mem.global.Point.Y[0] = new List<double> { a / L, -P };

            StaticOutput r = Solve(m, loads);

            Near(P * (L - a) / L, r.Reaction[0, 1]);
            Near(P * a / L, r.Reaction[1, 1]);
            Near(0, r.FElement[5, 0, 0]);
            Near(0, r.FElement[11, 0, 0]);
            // The moment under the load is the i-end shear times a less the i-end moment: 10 · 30
            // · 90 / 120 = 225.
            Near(P * a * (L - a) / L, r.FElement[1, 0, 0] * a - r.FElement[5, 0, 0]);
        }

        [Fact]
        public void PortalFrameUnderLateralLoadMatchesTheClosedForm()
        {
            // Fixed bases, rigid joints, the same section everywhere: k = (I/L)/(I/h).
            const double h = 120, L = 240, H = 10;
            // The right column runs from its base (node 3) up to node 2, so both columns have
            // their i end at the support.
            InputData m = Frame(new double[,] { { 0, 0, 0 }, { 0, h, 0 }, { L, h, 0 }, { L, 0, 0 } }, new[,] { { 0, 1, 0 }, { 1, 2, 0 }, { 3, 2, 0 } },
                                new[] { Fixed, Free, Free, Fixed });
            AnalysisStaticLoads loads = Loads(m);
            loads.NodalLoads[1, 0] = H;

            StaticOutput r = Solve(m, loads);

            double k = h / L;
            // With k = 0.5 these give a base moment of 10 · 120 · 2.5 / 8 = 375 and a top moment
            // of 10 · 120 · 1.5 / 8 = 225.
            double baseMoment = H * h * (3 * k + 1) / (2 * (6 * k + 1)), topMoment = H * h * 3 * k / (2 * (6 * k + 1));
            Assert.InRange(r.Reaction[0, 5] / baseMoment, 0.9999, 1.0001);
            Assert.InRange(r.Reaction[3, 5] / baseMoment, 0.9999, 1.0001);
            Assert.InRange(r.FElement[11, 0, 0] / topMoment, 0.9999, 1.0001);
            // The column axial forces balance the overturning left by the two base moments: (1200
            // - 750) / 240 = 1.875.
            Assert.InRange(r.Reaction[3, 1] / ((H * h - 2 * baseMoment) / L), 0.9999, 1.0001);
            Near(-H / 2, r.Reaction[0, 0]);
            Near(-H / 2, r.Reaction[3, 0]);
        }

        [Fact]
        public void MomentReleaseAtOneEndLeavesNoMomentThereAndThePropppedCantileverMomentAtTheOther()
        {
            const double L = 120, w = 0.1;
            int[,] releases = new int[1, 12];
            releases[0, 11] = 1;
            // The third connectivity entry, 1, selects the first release row, which frees the
            // moment about z at the j end (column 11).
            InputData m = Frame(new double[,] { { 0, 0, 0 }, { L, 0, 0 } }, new[,] { { 0, 1, 1 } }, new[] { Fixed, Fixed }, releases);
            AnalysisStaticLoads loads = Loads(m);
            loads.mem.global.Uniform[0, 1] = -w;

            StaticOutput r = Solve(m, loads);

            Near(0, r.FElement[11, 0, 0]);
            // The fixed end carries w L² / 8 = 180 and takes 5/8 of the 12 total load (7.5), the
            // released end 3/8 (4.5).
            Near(w * L * L / 8, r.FElement[5, 0, 0]);
            Near(5 * w * L / 8, r.Reaction[0, 1]);
            Near(3 * w * L / 8, r.Reaction[1, 1]);
        }

        /// <summary>A local-z trapezoid starting exactly at a segment's start and running past its end still counts that segment.</summary>
        [Fact]
        public void TrapezoidStartingAtASegmentStartLoadsThatWholeSegment()
        {
            // Pin and Roller both hold z and the rotation about y, so out of plane the beam is fixed-fixed.
            const double L = 240;
            InputData m = Frame(new double[,] { { 0, 0, 0 }, { L, 0, 0 } }, new[,] { { 0, 1, 0 } }, new[] { Pin, Roller });
            // The member now has two segments, [0, 120] and [120, 240], listed under a count of 2.
            m.MemSections = new double[,] { { 2, 0, 0, 0 }, { 0, L / 2, 0, 0 }, { L / 2, L, 0, 0 } };
            AnalysisStaticLoads loads = Loads(m);
            // -0.1 at x = 60 to -0.3 at x = 240. FixedEndForce_TrapezoidalLoad_z clips its span
            // [L - b, L - a] = [0, 180] to the segments: it starts at the first one's start and runs past its end.
            loads.mem.local.Trapezoidal.Pointer[0, 2] = 0;
            loads.mem.local.Trapezoidal.Z = new[] { new List<double> { 0.25, -0.1, 1, -0.3 } };

            StaticOutput r = Solve(m, loads);

            // Fixed-end forces of w(x) over [60, 240] (total 36): ∫w(L-x)²(L+2x)/L³, ∫wx(L-x)²/L², ∫wx²(L-x)/L².
            Near(9.871875, r.Reaction[0, 2]);
            // The two shear reactions must add up to the whole 36 of load.
            Near(36 - 9.871875, r.Reaction[1, 2]);
            Near(-577.125, r.Reaction[0, 4]);
            Near(907.875, r.Reaction[1, 4]);
        }

        [Fact]
        public void MemberSkewedInAllThreeAxesGetsAnOrthonormalRotationAlongIt()
        {
            // The member runs along (3, 4, 12), whose length is 13, so its direction cosines are
            // 3/13, 4/13 and 12/13.
            InputData m = Frame(new double[,] { { 0, 0, 0 }, { 3, 4, 12 } }, new[,] { { 0, 1, 0 } }, new[] { Fixed, Free });
            AnalysisModel model = new AnalysisModel();

            new StructuralAnalysisCore().ThreeD_Frame_Build_AnalysisModel(m, ref model);

            for (int a = 0; a < 3; a++)
            {
                for (int b = 0; b < 3; b++)
                {
                    double dot = 0;
                    for (int k = 0; k < 3; k++)
                        dot += model.T[a, k, 0] * model.T[b, k, 0];
                    Near(a == b ? 1 : 0, dot);
                }
                Near(new[] { 3, 4, 12 }[a] / 13.0, model.T[0, a, 0]);
            }
        }

        [Fact]
        public void ShearReleaseAtTheJEndWithBothEndMomentsReleasedIsRefused()
        {
            // Local z shear at j (8) with moments about y at both ends (4, 10) leaves w unresisted.
            int[,] releases = new int[1, 12];
            releases[0, 8] = releases[0, 4] = releases[0, 10] = 1;
            InputData m = Frame(new double[,] { { 0, 0, 0 }, { 120, 0, 0 } }, new[,] { { 0, 1, 1 } }, new[] { Fixed, Fixed }, releases);
            AnalysisModel model = new AnalysisModel();

            // The model build rejects the release set itself, before any load or solve step.
            Assert.Throws<ArgumentOutOfRangeException>(() => new StructuralAnalysisCore().ThreeD_Frame_Build_AnalysisModel(m, ref model));
        }

        [Fact]
        public void RunAnalysisStaticLoadsSolvesTheModelInAFolderOfInputFiles()
        {
            // A cantilever 120 long, fixed at node 1, with a local uniform load 0.1 and a tip load 2.
            Dictionary<string, string> files = new Dictionary<string, string>
            {
                { "XYZ", "2\n0 0 0\n120 0 0" }, { "SectionPropsPtr", "1\n0 0 0 0" }, { "SectionPropsData", "1\n1000 1000 2000 0 0 1000000 12 12" },
                { "MaterialProps", "1\n29000 0.2 0 0" }, { "RestraintsDOF", "2\n1 1 1 1 1 1\n0 0 1 1 1 0" }, { "CoupledSprings", "0\n0" },
                { "CoupledSpringStiffness1", "" }, { "CoupledSpringStiffness2", "" }, { "UncoupledSprings", "0\n0" },
                { "Connectiviety", "1\n1 2 1 1 1 1" }, { "MemberSections", "2\n1 0 0 0\n0 0 0 0" },
                { "SA_nodalLoads", "2\n0 0 0 0 0 0\n0 -2 0 0 0 0" }, { "SA_pointer", "1\n1 2 1" }, { "MemPointer", "1\n0 -1 -1 -1" },
                { "MemLocalPointer", "1\n0 -1 -1 -1" }, { "MemLocalUniform", "1\n0 -0.1 0" },
            };
            // A fresh GUID folder keeps test runs from sharing or overwriting input files.
            string folder = Path.Combine(Path.GetTempPath(), "sac2-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string[] tables = { "EndReleases", "RigidEnds", "MemGlobalPointer", "MemProjectedPointer", "MemOthersPointer", "MemGlobalUniform",
                                "MemProjectedUniform", "MemOthersTemp", "MemOthersStrain", "Imposed" };
            string[] loadLists = { "Local", "Global", "Projected" };
            try
            {
                foreach (string name in tables)
                    File.WriteAllText(Path.Combine(folder, name + ".txt"), "0");
                foreach (string set in loadLists)
                    foreach (string kind in new[] { "Trapezoidal", "Point", "Moment" })
                        foreach (string part in new[] { "Pointer", "X", "Y", "Z" })
                            File.WriteAllText(Path.Combine(folder, "Mem" + set + kind + part + ".txt"), "0");
                foreach (KeyValuePair<string, string> file in files)
                    File.WriteAllText(Path.Combine(folder, file.Key + ".txt"), file.Value);

                StaticOutput r = new StaticOutput();
                new StructuralAnalysisCore().RunAnalysisStaticLoads(folder, ref r);

                double L = 120, EI = 29000 * 1000.0;
                // Tip deflection of a cantilever under uniform load plus tip load: 0.0894 + 0.0397
                // ≈ 0.129 downward.
                Near(-(0.1 * Math.Pow(L, 4) / (8 * EI) + 2 * Math.Pow(L, 3) / (3 * EI)), r.Displacement[1, 1]);
                // The fixed-end moment is 0.1 · 120² / 2 + 2 · 120 = 960 and the vertical reaction
                // 0.1 · 120 + 2 = 14.
                Near(0.1 * L * L / 2 + 2 * L, r.Reaction[0, 5]);
                Near(0.1 * L + 2, r.Reaction[0, 1]);
            }
            finally
            {
                // Deletion runs in finally, so the folder is removed even when an assertion fails.
                Directory.Delete(folder, true);
            }
        }
    }
}

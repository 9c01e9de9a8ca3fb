/*
 * Builds Eyeshot geometry for a multi-cell box structure with skewed ends: CulvertConcrete returns
 * its concrete surfaces, and the other public methods return reinforcing bars, each as a new
 * EntityList of cloned meshes or solids. All methods share one frame. x runs across the cells from
 * 0 to the overall width, z is height from the base, and y lies between a near face y =
 * x·tan(RightSkew) and a far face y = C + x·tan(LeftSkew), where C comes from the skews,
 * ClearSpan, ExtWallThickness and BarrelLength. Bar placers start at a central position, step two
 * sequences outward by Spacing and trim bars at walls or faces. Bent bars come from CBar and the
 * four-argument LBar, which the other LBar overloads, HorizontalCBar and VerticalCBar position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Graphics;
using devDept.Geometry;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Xml.XPath;

namespace DorsaRio
{
    /// <summary>
    /// Holds only static methods and no fields, so calls share no state and can be made in any
    /// order; every list-returning method builds a new list on each call.
    /// </summary>
    class EvvoVia
    {
        /// <summary>
        /// Maps an integer size code to a bar diameter. Sizes 3 through 8 return exactly Size/8
        /// (size 5 gives 0.625), and 9, 10, 11, 14 and 18 return the listed values. Any other code,
        /// including 0, 12 or a negative number, returns the same value as size 3. StraightBar is
        /// the only caller in this class.
        /// </summary>
        public static double BarDiameter(int Size)
        {
            switch (Size)
            {
                case 3:
                    return 0.375;
                case 4:
                    return 0.5;
                case 5:
                    return 0.625;
                case 6:
                    return 0.75;
                case 7:
                    return 0.875;
                case 8:
                    return 1;
                case 9:
                    return 1.128;
                case 10:
                    return 1.27;
                case 11:
                    return 1.410;
                case 14:
                    return 1.693;
                case 18:
                    return 2.257;
                // Unlisted sizes fall back to the size-3 diameter; no exception is raised.
                default:
                    return 0.375;
            }
        }

        /// <summary>
        /// Sweeps a circular section along a C-shaped centerline in the XZ plane. The path is a
        /// bottom leg along +x from the origin, a quarter bend up, a vertical run, a second quarter
        /// bend and a top leg back to x = 0. Height and Width are out-to-out sizes: the top leg
        /// centerline is at Height - dBar and the vertical run's centerline is at Width - dBar/2,
        /// so adding the bar radius on each side gives exactly Height by Width. HorizontalCBar and
        /// VerticalCBar rely on this.
        /// </summary>
        public static Solid CBar(double Height, double Width, double dBar, double dPin)
        {
            // With scale 1 the multiplications here and the Scale call before the return leave
            // every size unchanged.
            double scale = 1;
            Height = Height*scale;
            Width = Width*scale;
            dBar = dBar*scale;
            dPin = dPin*scale;

            // The bend centerline radius is pin radius plus bar radius. Example: dPin 1.5 and dBar
            // 0.5 give r = 1. Width 12 then gives d = 10.75, and Height 36.5 gives h = 34, so the
            // top leg centerline lands at 2r + h = 36.
            double r = (dPin + dBar) / 2;
            double d = Width - r - dBar / 2;
            double h = Height - r * 2 - dBar;
            Line line1 = new Line(0, 0, 0, d, 0, 0);
            // In each Arc the first point is one radius r from both other points, so it is the
            // bend centre. arc1 turns the bottom leg from +x to +z about a centre one radius above
            // the leg end.
            Arc arc1 = new Arc(new Point3D(d, 0, r), new Point3D(d, 0, 0), new Point3D(d + r, 0, r));
            Line line2 = new Line(d + r, 0, r, d + r, 0, r + h);
            // The second bend mirrors the first. It is centred r below the top leg, so it turns
            // the vertical run back toward -x at height 2r + h.
            Arc Arc2 = new Arc(new Point3D(d, 0, r + h), new Point3D(d + r, 0, r + h), new Point3D(d, 0, 2 * r + h));

            Line line3 = new Line(d, 0, 2 * r + h, 0, 0, 2 * r + h);
            CompositeCurve Curve = new CompositeCurve(line1, arc1, line2, Arc2,line3);
            // The section circle lies in the YZ plane at the origin, which is square to the first
            // line (it starts at the origin and runs along x), so the sweep starts flat against
            // the path.
            Region region = new Region(new Circle(Plane.YZ, new Point3D(0, 0, 0), dBar / 2));
            Solid Bar = Solid.Sweep(Curve, region, 3, (sweepMethodType)1);
            Bar.Scale(1/scale,1/scale,1/scale);
            return Bar;
        }

        /// <summary>
        /// Places L bars along both exterior walls, near the top when IsTop is set and near the
        /// bottom otherwise. For each wall it takes the covered y length between the skewed faces
        /// at the wall's bar line and derives a bar count from it. It then walks two y sequences
        /// outward from the midpoint. A bar is added only while its y stays inside both faces,
        /// evaluated one HLeg into the cell. A zero barDiameter returns an empty list.
        /// </summary>
        public static EntityList CornerBars(double barDiameter, double Spacing, double VLeg, double HLeg, double LeftSkew, double RightSkew, double ClearHeight, double ClearSpan, int NumberOfBoxes, double ExtWallThickness, double IntWallThickness, double TopSlabThickness, double BotSlabThickness, double BarrelLength, double coverExtWall, double coverlongbars, double coverExtTop, bool IsTop) 
        {
            EntityList Bars = new EntityList();
            if (barDiameter == 0) return Bars;
            double Total_x_u = 0;
            // Overall outside width: two exterior walls, one clear span, and one interior wall
            // plus one span for each further cell. Example: 3 cells of span 120 with walls 12 and
            // 10 give 24 + 120 + 2·130 = 404.
            double Total_x_l = 2 * ExtWallThickness + ClearSpan + (NumberOfBoxes - 1) * (IntWallThickness + ClearSpan);
            double Left_x_u = ExtWallThickness;
            double Right_x_u = ExtWallThickness + ClearSpan;
            // y of the far face at x = 0. The far face is y = this value + x·tan(LeftSkew) and the
            // near face is y = x·tan(RightSkew). At x = ClearSpan/2 + ExtWallThickness, the middle
            // of the first cell, the two faces are therefore exactly BarrelLength apart. With both
            // skews 0 this value is simply BarrelLength.
            double LeftHaunchLowLimit1 = (ClearSpan / 2 + ExtWallThickness) * Math.Tan(RightSkew * Math.PI / 180) + BarrelLength - (ClearSpan / 2 + ExtWallThickness) * Math.Tan(LeftSkew * Math.PI / 180);
            double LeftHaunchUpLimit1 = LeftHaunchLowLimit1 + Total_x_l * Math.Tan(LeftSkew * Math.PI / 180);
            double RightHaunchUpLimit1 = Total_x_l * Math.Tan(RightSkew * Math.PI / 180);
            double Total_z_l = 0;
            double Total_z_u = ClearHeight + TopSlabThickness + BotSlabThickness;
            double LeftHaunchLowLimit2 = ClearHeight + BotSlabThickness;
            double Total_z_u0 = BotSlabThickness;
            double Long_z;
            // Long_z is the z passed to LBar. With IsTop it lies coverExtTop plus VLeg below the
            // top of the structure; otherwise it lies coverExtTop plus VLeg above the base.
            if (IsTop)
                Long_z = Total_z_u - coverExtTop - VLeg;
            else
                Long_z = coverExtTop + VLeg;
            double TotalHaunchLowLimit = Total_z_u0 - 3;
            double x_u, x_l, y_u, y_l;
            double y_1, y_2, y_3, y_4;
            double LeftHaunchLowLimit, LeftHaunchUpLimit, RightHaunchLowLimit;

            // Cover measured square to a skewed face is converted here by dividing by cos of the
            // skew. Example: cover 2 at 30° becomes 2/0.866 ≈ 2.31. With zero skew the cover is
            // used unchanged.
            double x_coverlongbars = coverlongbars / Math.Cos(Math.Abs(RightSkew * Math.PI / 180));
            double y_coverlongbars = coverlongbars / Math.Cos(Math.Abs(LeftSkew * Math.PI / 180));
            double Rotation1 = 0;

            // Rz is passed into the Y-rotation slot of the nine-argument LBar, and Rotation1 into
            // the Z slot. Top and bottom bars are therefore tipped opposite ways about Y, and the
            // far wall's bars are turned 180° about Z relative to the near wall's.
            double Rz = IsTop ? -90 : 90;

            // Pass 0 handles the wall at x = 0 and pass 1 the wall at the overall width. Each pass
            // recomputes its own limits, count and start positions.
            for (int i = 0; i < 2; i++)
            {
                if (i == 0)
                {
                    // The bar line sits coverExtWall plus half a bar in from the outer face of the
                    // wall at x = 0. The x_l, y_u and y_l copies let the later LBar calls reuse
                    // the same x.
                    x_u = Total_x_u + coverExtWall + barDiameter / 2;
                    x_l = x_u;
                    y_u = x_u;
                    y_l = x_u;
                    Rotation1 = IsTop ? 180 : 0;

                    // The limits are face y values at x_u + HLeg, where the horizontal leg ends.
                    // The faces move in y as x changes, so a bar at a given y is kept only if it
                    // stays inside both faces at the leg tip, not just at the wall.
                    LeftHaunchUpLimit = LeftHaunchLowLimit1 + (x_u + HLeg) * Math.Tan(LeftSkew * Math.PI / 180);
                    RightHaunchLowLimit = Total_z_l + (x_u + HLeg) * Math.Tan(RightSkew * Math.PI / 180);
                }
                else
                {

                    // The far wall's bar line is mirrored from Total_x_l with the same cover and
                    // half bar.
                    x_u = Total_x_l - coverExtWall - barDiameter / 2;
                    x_l = x_u;
                    y_u = x_u;
                    y_l = x_u;
                    Rotation1 = IsTop ? 0 : 180;
                    
                    // On the far wall the leg reaches back toward smaller x, so the limits are
                    // taken at x_u - HLeg.
                    LeftHaunchUpLimit = LeftHaunchLowLimit1 + (x_u - HLeg) * Math.Tan(LeftSkew * Math.PI / 180);
                    RightHaunchLowLimit = Total_z_l + (x_u - HLeg) * Math.Tan(RightSkew * Math.PI / 180);
                }

                // Covered length at the bar line is the far face y minus the near face y at x_u,
                // less one cover offset at each face. Example: zero skews, BarrelLength 200 and
                // coverlongbars 2 give 200 - 2 - 2 = 196.
                LeftHaunchLowLimit = LeftHaunchLowLimit1 + x_u * Math.Tan(LeftSkew * Math.PI / 180) - x_u * Math.Tan(RightSkew * Math.PI / 180);
                LeftHaunchLowLimit = LeftHaunchLowLimit - x_coverlongbars - y_coverlongbars;
                
                // Convert.ToInt32 rounds to the nearest integer, with halves going to even. Adding
                // 0.9 pushes most fractions up: 196/12 = 16.33 becomes 17.23 and rounds to 17.
                int Spacing_x = System.Convert.ToInt32(LeftHaunchLowLimit / Spacing + 0.9);

                // Start at the midpoint of the covered range: the near face at x_u, plus cover,
                // plus half the covered length. With the example above this is 2 + 98 = 100.
                y_1 = LeftHaunchLowLimit / 2 + x_u * Math.Tan(RightSkew * Math.PI / 180) + x_coverlongbars;
                y_2 = y_1;
                y_3 = y_1;
                y_4 = y_1;
                
                // An even count puts no bar on the midpoint, so the two sequences start half a
                // Spacing either side and stay a full Spacing apart. With an odd count both
                // sequences start on the midpoint.
                if (Math.IEEERemainder(Spacing_x, 2) == 0)
                {
                    y_1 = y_2 = y_1 + Spacing / 2;
                    y_3 = y_4 = y_3 - Spacing / 2;
                }

                // Each pass adds at most one bar stepping toward the far face and one stepping
                // toward the near face. ceil(Spacing_x/2) passes therefore cover the count: 17
                // gives 9 passes.
                for (int j = 1; j <= Math.Ceiling(Spacing_x / 2.0); j++)
                {
                    // Bars whose y falls outside the face line at the leg tip are skipped, not
                    // shortened, so skewed ends can give fewer bars than the count.
                    if (y_1 < LeftHaunchUpLimit)
                    {
                        Solid Solid1 = LBar(HLeg, VLeg, barDiameter, x_u, y_1, Long_z, 0, Rz, Rotation1);
                        // The list receives a clone of each solid. The nine-argument LBar returns
                        // null only for a zero diameter, and the early return at the top already
                        // excludes that.
                        Bars.Add(Solid1.Clone() as Entity);
                    }
                    if (y_3 > RightHaunchLowLimit)
                    {
                        // The second bar is placed at y_u, which equals x_u, so both bars of a
                        // pass share the same wall line.
                        Solid Solid2 = LBar(HLeg, VLeg, barDiameter, y_u, y_3, Long_z, 0, Rz, Rotation1);
                        Bars.Add(Solid2.Clone() as Entity);
                    }

                    y_1 = y_2 = y_1 + Spacing;
                    y_3 = y_4 = y_3 - Spacing;
                }
            }
            return Bars;
        }

        /// <summary>
        /// Builds the concrete as surfaces. It adds quads for the top, base and exterior wall
        /// faces, and per cell for the soffit, the bottom slab top, the clear wall faces and the
        /// haunch slopes. Each skewed end face becomes a planar mesh, either with every cell
        /// opening as a hole or, without a bottom slab, traced as arches down to z = 0. In CAD mode
        /// with the view value cast from 0, the method instead returns only near-face outlines,
        /// rotated, scaled and offset.
        /// </summary>
        public static EntityList CulvertConcrete(int NumberOfBoxes, double ClearHeight, double ClearSpan, double BarrelLength, double LeftSkew, double RightSkew,
            double TopSlabThickness, double BotSlabThickness, double ExtWallThickness, double IntWallThickness,
            double TopHaunchHeight, double TopHaunchWidth, double BotHaunchHeight, double BotHaunchWidth, viewType ViewType, bool IsCAD,
            double OffsetX, double OffsetY, double ScaleFactor, bool BottomSlab)
        {
            double Total_x_u = 0;
            double Total_x_l = 2 * ExtWallThickness +
                ClearSpan + (NumberOfBoxes - 1) * (IntWallThickness + ClearSpan);
            double Left_x_u = ExtWallThickness;
            // x positions for the first cell: its clear faces at ExtWallThickness and
            // ExtWallThickness + ClearSpan, and the haunch toes one haunch width inside each. The
            // cell loop shifts all six by one cell pitch after each cell.
            double Left_x_u_h_top = ExtWallThickness + TopHaunchWidth;
            double Left_x_u_h_bot = ExtWallThickness + BotHaunchWidth;
            double Right_x_u_h_top = ExtWallThickness + ClearSpan - TopHaunchWidth;
            double Right_x_u_h_bot = ExtWallThickness + ClearSpan - BotHaunchWidth;
            double Right_x_u = ExtWallThickness + ClearSpan;

            double LeftHaunchLowLimit1 = (ClearSpan / 2 + ExtWallThickness) * Math.Tan(RightSkew * Math.PI / 180) + BarrelLength - (ClearSpan / 2 + ExtWallThickness) * Math.Tan(LeftSkew * Math.PI / 180);
            double LeftHaunchUpLimit1 = LeftHaunchLowLimit1 + Total_x_l * Math.Tan(LeftSkew * Math.PI / 180);
            double RightHaunchUpLimit1 = Total_x_l * Math.Tan(RightSkew * Math.PI / 180);

            double Total_z_l = 0;
            // Far-face y values at those x positions, reached by following the far face line from
            // x = 0. Left_z_l is the far face at the cell's left clear face and Right_z_l at its
            // right clear face.
            double Left_z_l = LeftHaunchLowLimit1 + ExtWallThickness * Math.Tan(LeftSkew * Math.PI / 180);
            double Left_z_h_top = Left_z_l + TopHaunchWidth * Math.Tan(LeftSkew * Math.PI / 180);
            double Left_z_h_bot = Left_z_l + BotHaunchWidth * Math.Tan(LeftSkew * Math.PI / 180);
            double Right_z_h_top = Left_z_l + (ClearSpan - TopHaunchWidth) * Math.Tan(LeftSkew * Math.PI / 180);
            double Right_z_h_bot = Left_z_l + (ClearSpan - BotHaunchWidth) * Math.Tan(LeftSkew * Math.PI / 180);
            double Right_z_l = Left_z_l + ClearSpan * Math.Tan(LeftSkew * Math.PI / 180);

            // Matching near-face y values. Total_z_u_l is the near face at the left clear face and
            // Total_z_u_r at the right clear face. Example: 30° skew with ExtWallThickness 12
            // gives Total_z_u_l ≈ 6.93.
            double Total_z_u_l = ExtWallThickness * Math.Tan(RightSkew * Math.PI / 180);
            double Total_z_u_h_top = Total_z_u_l + TopHaunchWidth * Math.Tan(RightSkew * Math.PI / 180);
            double Total_z_u_h_bot = Total_z_u_l + BotHaunchWidth * Math.Tan(RightSkew * Math.PI / 180);
            double Total_z_u_r_h_top = Total_z_u_l + (ClearSpan - TopHaunchWidth) * Math.Tan(RightSkew * Math.PI / 180);
            double Total_z_u_r_h_bot = Total_z_u_l + (ClearSpan - BotHaunchWidth) * Math.Tan(RightSkew * Math.PI / 180);
            double Total_z_u_r = Total_z_u_l + ClearSpan * Math.Tan(RightSkew * Math.PI / 180);

            // Heights. Total_z_u is the top of the structure, LeftHaunchLowLimit2 the soffit, the
            // top haunch starts TopHaunchHeight below the soffit, and the bottom haunch rises
            // BotHaunchHeight above the slab top at BotSlabThickness. Example: BotSlab 12,
            // ClearHeight 96 and TopHaunchHeight 6 put the soffit at 108 and the haunch start at
            // 102.
            double Total_z_u = ClearHeight + TopSlabThickness + BotSlabThickness;
            double LeftHaunchLowLimit2 = ClearHeight + BotSlabThickness;
            double Left_HaunchLowLimit2_h_top = ClearHeight + BotSlabThickness - TopHaunchHeight;
            double Left_HaunchLowLimit2_h_bot = BotSlabThickness + BotHaunchHeight;
            double Total_z_u0 = BotSlabThickness;
            double z_0 = 0;

            // Running start point of the arch outlines used without a bottom slab. Each cell's
            // arch begins where the previous one ended: first at x = 0, then at the previous
            // cell's right wall foot.
            double x_l_ = Total_x_u;
            double y_l_ = Total_z_l;
            double z_l_ = LeftHaunchLowLimit1;
            double z_u_ = z_0;

            // In CAD mode with the view value cast from 0, the far-face y values and the outer
            // corner y values are set to 0 before any geometry is built. The per-cell near-face
            // values Total_z_u_* keep their skewed values.
            if (IsCAD && (ViewType == (viewType)0))
            {
                Right_z_l = 0;
                Right_z_h_bot = 0;
                Right_z_h_top = 0;
                Left_z_h_bot = 0;
                Left_z_h_top = 0;
                Left_z_l = 0;
                Total_z_l = 0;

                RightHaunchUpLimit1 = 0;
                LeftHaunchUpLimit1 = 0;
                LeftHaunchLowLimit1 = 0;
            }

            // Culv_GF collects the surface model. EntityList collects only the CAD outlines, and
            // in CAD mode it is returned in place of Culv_GF.
            EntityList Culv_GF = new EntityList();
            EntityList EntityList = new EntityList();

            Mesh OuterSlab;
            CompositeCurve RightCROW, LeftCISW;
            CompositeCurve RightBox = new CompositeCurve();
            ICurve[] cv = new ICurve[1];
            // One slot per cell for the near-face and far-face opening outlines. They are passed
            // as holes to Mesh.CreatePlanar only when BottomSlab is set. A NumberOfBoxes of 0
            // gives empty arrays and no cell geometry.
            ICurve[] cc = new ICurve[System.Convert.ToInt32(NumberOfBoxes)];
            CompositeCurve LeftBox = new CompositeCurve();
            ICurve[] ccxl = new ICurve[1];
            ICurve[] cc_l = new ICurve[System.Convert.ToInt32(NumberOfBoxes)];

            // Near-face outline: it starts at the far-width corner on z = 0, climbs to the top,
            // runs across to x = 0 and drops back to z = 0. The per-cell arch segments or a
            // replacement rectangle are added later, depending on BottomSlab.
            RightCROW = new CompositeCurve(new Line(Total_x_l, RightHaunchUpLimit1, z_0,
                Total_x_l, RightHaunchUpLimit1, Total_z_u),
                new Line(Total_x_l, RightHaunchUpLimit1, Total_z_u,
                Total_x_u, Total_z_l, Total_z_u),
                new Line(Total_x_u, Total_z_l, Total_z_u, 
                Total_x_u, Total_z_l, z_0));
            // Far-face outline, built the same way along the far face line.
            LeftCISW = new CompositeCurve(new Line(Total_x_l, LeftHaunchUpLimit1, z_0,
                Total_x_l, LeftHaunchUpLimit1, Total_z_u),
                new Line(Total_x_l, LeftHaunchUpLimit1, Total_z_u,
                Total_x_u, LeftHaunchLowLimit1, Total_z_u),
                new Line(Total_x_u, LeftHaunchLowLimit1, Total_z_u,
                Total_x_u, LeftHaunchLowLimit1, z_0));

            // Top face of the structure, with corners taken in order around the plan outline. It
            // is left out when ViewType is the value cast from 4.
            Quad quad = new Quad(Total_x_u, LeftHaunchLowLimit1, Total_z_u,
                Total_x_l, LeftHaunchUpLimit1, Total_z_u,
                Total_x_l, RightHaunchUpLimit1, Total_z_u,
                Total_x_u, Total_z_l, Total_z_u);
            if (!(ViewType == (viewType)4))
                Culv_GF.Add(quad.Clone() as Entity);
            // The base face exists only with a bottom slab. Without one the structure stands open
            // on z = 0.
            if (BottomSlab)
            {
                quad = new Quad(Total_x_u, LeftHaunchLowLimit1, z_0,
                Total_x_l, LeftHaunchUpLimit1, z_0,
                Total_x_l, RightHaunchUpLimit1, z_0,
                Total_x_u, Total_z_l, z_0);
                Culv_GF.Add(quad.Clone() as Entity);
            }
            // Outer faces of the two exterior walls, at x = 0 and x = Total_x_l, over the full
            // height.
            quad = new Quad(Total_x_u, LeftHaunchLowLimit1, Total_z_u,
                Total_x_u, Total_z_l, Total_z_u,
                Total_x_u, Total_z_l, z_0,
                Total_x_u, LeftHaunchLowLimit1, z_0);
            Culv_GF.Add(quad.Clone() as Entity);
            quad = new Quad(Total_x_l, LeftHaunchUpLimit1, Total_z_u,
                Total_x_l, RightHaunchUpLimit1, Total_z_u,
                Total_x_l, RightHaunchUpLimit1, z_0,
                Total_x_l, LeftHaunchUpLimit1, z_0);
            Culv_GF.Add(quad.Clone() as Entity);

            // Each pass adds the inside surfaces and opening outlines of one cell. It then moves
            // every cell x by the pitch IntWallThickness + ClearSpan, and every face y by that
            // pitch times the matching tangent.
            for (int a = 0; a < NumberOfBoxes; a++)
            {
                // Soffit between the two top haunch toes at the soffit height. Its corners run
                // along the far face and back along the near face.
                quad = new Quad(Left_x_u_h_top, Left_z_h_top, LeftHaunchLowLimit2,
                    Right_x_u_h_top, Right_z_h_top, LeftHaunchLowLimit2,
                    Right_x_u_h_top, Total_z_u_r_h_top, LeftHaunchLowLimit2,
                    Left_x_u_h_top, Total_z_u_h_top, LeftHaunchLowLimit2);
                Culv_GF.Add(quad.Clone() as Entity);

                if (BottomSlab)
                {
                    // With a bottom slab: the slab top between the bottom haunch toes, then the
                    // two bottom haunch slopes rising from the toes to BotHaunchHeight above the
                    // slab top on the wall lines.
                    quad = new Quad(Left_x_u_h_bot, Left_z_h_bot, Total_z_u0, 
                        Right_x_u_h_bot, Right_z_h_bot, Total_z_u0,
                        Right_x_u_h_bot, Total_z_u_r_h_bot, Total_z_u0, 
                        Left_x_u_h_bot, Total_z_u_h_bot, Total_z_u0);
                    Culv_GF.Add(quad.Clone() as Entity);

                    quad = new Quad(Left_x_u, Left_z_l, Left_HaunchLowLimit2_h_bot, 
                        Left_x_u_h_bot, Left_z_h_bot, Total_z_u0, 
                        Left_x_u_h_bot, Total_z_u_h_bot, Total_z_u0,
                        Left_x_u, Total_z_u_l, Left_HaunchLowLimit2_h_bot);
                    Culv_GF.Add(quad.Clone() as Entity);

                    quad = new Quad(Right_x_u, Right_z_l, Left_HaunchLowLimit2_h_bot, 
                        Right_x_u_h_bot, Right_z_h_bot, Total_z_u0, 
                        Right_x_u_h_bot, Total_z_u_r_h_bot, Total_z_u0, 
                        Right_x_u, Total_z_u_r, Left_HaunchLowLimit2_h_bot);
                    Culv_GF.Add(quad.Clone() as Entity);
                }
                
                // The clear wall faces start at the top of the bottom haunch when there is a slab,
                // and otherwise at z = 0, where the arch outline also reaches the base.
                double z_var = BottomSlab? Left_HaunchLowLimit2_h_bot: z_0;

                // Left and right clear wall faces of this cell, from z_var up to where the top
                // haunch begins.
                quad = new Quad(Left_x_u, Left_z_l, Left_HaunchLowLimit2_h_top,
                    Left_x_u, Total_z_u_l, Left_HaunchLowLimit2_h_top,
                    Left_x_u, Total_z_u_l, z_var,  
                    Left_x_u, Left_z_l, z_var); 
                Culv_GF.Add(quad.Clone() as Entity);

                quad = new Quad(Right_x_u, Right_z_l, Left_HaunchLowLimit2_h_top,
                    Right_x_u, Total_z_u_r, Left_HaunchLowLimit2_h_top,
                    Right_x_u, Total_z_u_r, z_var,  
                    Right_x_u, Right_z_l, z_var); 
                Culv_GF.Add(quad.Clone() as Entity);

                // Top haunch slopes, joining each wall's haunch start to the soffit at the haunch
                // toes.
                quad = new Quad(Left_x_u, Left_z_l, Left_HaunchLowLimit2_h_top,
                    Left_x_u_h_top, Left_z_h_top, LeftHaunchLowLimit2,  
                    Left_x_u_h_top, Total_z_u_h_top, LeftHaunchLowLimit2, 
                    Left_x_u, Total_z_u_l, Left_HaunchLowLimit2_h_top); 
                Culv_GF.Add(quad.Clone() as Entity);

                quad = new Quad(Right_x_u, Right_z_l, Left_HaunchLowLimit2_h_top,
                    Right_x_u_h_top, Right_z_h_top, LeftHaunchLowLimit2, 
                    Right_x_u_h_top, Total_z_u_r_h_top, LeftHaunchLowLimit2,
                    Right_x_u, Total_z_u_r, Left_HaunchLowLimit2_h_top); 
                Culv_GF.Add(quad.Clone() as Entity);

                // Closed eight-segment outline of the cell opening on the near face: top haunch,
                // soffit, top haunch, right wall, bottom haunch, slab top, bottom haunch, left
                // wall. It always includes the bottom haunch, but it is used only as a hole when
                // BottomSlab is set, or as the CAD outline.
                RightBox = new CompositeCurve(new Line(Left_x_u, Total_z_u_l, Left_HaunchLowLimit2_h_top, 
                    Left_x_u_h_top, Total_z_u_h_top, LeftHaunchLowLimit2),
                    new Line(Left_x_u_h_top, Total_z_u_h_top, LeftHaunchLowLimit2, 
                    Right_x_u_h_top, Total_z_u_r_h_top, LeftHaunchLowLimit2),
                    new Line(Right_x_u_h_top, Total_z_u_r_h_top, LeftHaunchLowLimit2,
                    Right_x_u, Total_z_u_r, Left_HaunchLowLimit2_h_top),
                    new Line(Right_x_u, Total_z_u_r, Left_HaunchLowLimit2_h_top, 
                    Right_x_u, Total_z_u_r, Left_HaunchLowLimit2_h_bot), 
                    new Line(Right_x_u, Total_z_u_r, Left_HaunchLowLimit2_h_bot,
                    Right_x_u_h_bot, Total_z_u_r_h_bot, Total_z_u0), 
                    new Line(Right_x_u_h_bot, Total_z_u_r_h_bot, Total_z_u0,  
                    Left_x_u_h_bot, Total_z_u_h_bot, Total_z_u0),
                    new Line(Left_x_u_h_bot, Total_z_u_h_bot, Total_z_u0,
                    Left_x_u, Total_z_u_l, Left_HaunchLowLimit2_h_bot),
                    new Line(Left_x_u, Total_z_u_l, Left_HaunchLowLimit2_h_bot,
                    Left_x_u, Total_z_u_l, Left_HaunchLowLimit2_h_top));
                // Reversing flips the direction in which the hole outline is traversed. cv.CopyTo
                // stores this same RightBox object in slot a rather than a copy, so the CAD
                // transforms below also apply to the stored hole.
                RightBox.Reverse();
                cv = new ICurve[] { RightBox };
                cv.CopyTo(cc, a);

                // CAD outline of each opening: rotated -90° about X so that height becomes the y
                // coordinate, then scaled about the origin, then offset. Scaling before
                // translating keeps OffsetX and OffsetY in output units.
                if (IsCAD && (ViewType == (viewType)0)) 
                {
                    RightBox.Rotate(-Math.PI / 2, Vector3D.AxisX);
                    RightBox.Scale(ScaleFactor,ScaleFactor,ScaleFactor);
                    RightBox.Translate(OffsetX,OffsetY,0);
                    EntityList.Add(RightBox.Clone() as Entity);
                }

                // Same opening outline on the far face, stored in cc_l for the far-face mesh.
                LeftBox = new CompositeCurve(new Line(Left_x_u, Left_z_l, Left_HaunchLowLimit2_h_top, 
                    Left_x_u_h_top, Left_z_h_top, LeftHaunchLowLimit2),
                    new Line(Left_x_u_h_top, Left_z_h_top, LeftHaunchLowLimit2, 
                    Right_x_u_h_top, Right_z_h_top, LeftHaunchLowLimit2), 
                    new Line(Right_x_u_h_top, Right_z_h_top, LeftHaunchLowLimit2, 
                    Right_x_u, Right_z_l, Left_HaunchLowLimit2_h_top),
                    new Line(Right_x_u, Right_z_l, Left_HaunchLowLimit2_h_top,
                    Right_x_u, Right_z_l, Left_HaunchLowLimit2_h_bot),
                    new Line(Right_x_u, Right_z_l, Left_HaunchLowLimit2_h_bot, 
                    Right_x_u_h_bot, Right_z_h_bot, Total_z_u0),
                    new Line(Right_x_u_h_bot, Right_z_h_bot, Total_z_u0,
                    Left_x_u_h_bot, Left_z_h_bot, Total_z_u0),
                    new Line(Left_x_u_h_bot, Left_z_h_bot, Total_z_u0,
                    Left_x_u, Left_z_l, Left_HaunchLowLimit2_h_bot),
                    new Line(Left_x_u, Left_z_l, Left_HaunchLowLimit2_h_bot,
                    Left_x_u, Left_z_l, Left_HaunchLowLimit2_h_top)); 
                LeftBox.Reverse();
                ccxl = new ICurve[] { LeftBox };
                ccxl.CopyTo(cc_l, a);

                // Without a bottom slab these segments turn the near-face outline into arches. The
                // chain runs along z = 0 from the previous end point to the left wall foot, up the
                // wall, around the haunches and soffit, and down the right wall to z = 0. With a
                // bottom slab, RightCROW is replaced after the loop and these segments are
                // dropped.
                RightCROW.CurveList.Add(new Line(x_l_, y_l_, z_0, 
                    Left_x_u, Total_z_u_l, z_0));
                RightCROW.CurveList.Add(new Line(Left_x_u, Total_z_u_l, z_0,
                    Left_x_u, Total_z_u_l, Left_HaunchLowLimit2_h_top));
                RightCROW.CurveList.Add(new Line(Left_x_u,
                    Total_z_u_l, Left_HaunchLowLimit2_h_top, 
                    Left_x_u_h_top, Total_z_u_h_top, LeftHaunchLowLimit2));
                RightCROW.CurveList.Add(new Line(Left_x_u_h_top, Total_z_u_h_top,
                    LeftHaunchLowLimit2, Right_x_u_h_top, 
                    Total_z_u_r_h_top, LeftHaunchLowLimit2));
                RightCROW.CurveList.Add(new Line(Right_x_u_h_top, Total_z_u_r_h_top,
                    LeftHaunchLowLimit2, Right_x_u, 
                    Total_z_u_r, Left_HaunchLowLimit2_h_top));
                RightCROW.CurveList.Add(new Line(Right_x_u, Total_z_u_r,
                    Left_HaunchLowLimit2_h_top, Right_x_u, Total_z_u_r, z_0));

                // Far-face arch segments, built the same way on LeftCISW.
                LeftCISW.CurveList.Add(new Line(x_l_, z_l_, 
                    z_0, Left_x_u, Left_z_l, z_0));
                LeftCISW.CurveList.Add(new Line(Left_x_u, Left_z_l, z_0, 
                    Left_x_u, Left_z_l, Left_HaunchLowLimit2_h_top));
                LeftCISW.CurveList.Add(new Line(Left_x_u, Left_z_l,
                    Left_HaunchLowLimit2_h_top, Left_x_u_h_top, Left_z_h_top, LeftHaunchLowLimit2));
                LeftCISW.CurveList.Add(new Line(Left_x_u_h_top, Left_z_h_top, 
                    LeftHaunchLowLimit2, Right_x_u_h_top, Right_z_h_top, LeftHaunchLowLimit2));
                LeftCISW.CurveList.Add(new Line(Right_x_u_h_top, Right_z_h_top, 
                    LeftHaunchLowLimit2, Right_x_u, Right_z_l, Left_HaunchLowLimit2_h_top));
                LeftCISW.CurveList.Add(new Line(Right_x_u, Right_z_l,
                    Left_HaunchLowLimit2_h_top, Right_x_u, Right_z_l, z_0));

                // The next cell's arch starts from this cell's right wall foot on each face.
                x_l_ = Right_x_u;
                y_l_ = Total_z_u_r;
                z_l_ = Right_z_l;


                // Example: ClearSpan 120 and IntWallThickness 10 move every x by 130, so the
                // second cell's left clear face lands at 12 + 130 = 142.
                Left_x_u += IntWallThickness + ClearSpan;
                Left_x_u_h_top += IntWallThickness + ClearSpan;
                Left_x_u_h_bot += IntWallThickness + ClearSpan;
                Right_x_u_h_top += IntWallThickness + ClearSpan;
                Right_x_u_h_bot += IntWallThickness + ClearSpan;
                Right_x_u += IntWallThickness + ClearSpan;

                // Face y values advance along their own lines by the same pitch times the tangent,
                // so every point stays on its face.
                Left_z_l += (IntWallThickness + ClearSpan) * Math.Tan(LeftSkew * Math.PI / 180);
                Left_z_h_top += (IntWallThickness + ClearSpan) * Math.Tan(LeftSkew * Math.PI / 180);
                Left_z_h_bot += (IntWallThickness + ClearSpan) * Math.Tan(LeftSkew * Math.PI / 180);
                Right_z_h_top += (IntWallThickness + ClearSpan) * Math.Tan(LeftSkew * Math.PI / 180);
                Right_z_h_bot += (IntWallThickness + ClearSpan) * Math.Tan(LeftSkew * Math.PI / 180);
                Right_z_l += (IntWallThickness + ClearSpan) * Math.Tan(LeftSkew * Math.PI / 180);

                Total_z_u_l += (IntWallThickness + ClearSpan) * Math.Tan(RightSkew * Math.PI / 180);
                Total_z_u_h_top += (IntWallThickness + ClearSpan) * Math.Tan(RightSkew * Math.PI / 180);
                Total_z_u_h_bot += (IntWallThickness + ClearSpan) * Math.Tan(RightSkew * Math.PI / 180);
                Total_z_u_r_h_top += (IntWallThickness + ClearSpan) * Math.Tan(RightSkew * Math.PI / 180);
                Total_z_u_r_h_bot += (IntWallThickness + ClearSpan) * Math.Tan(RightSkew * Math.PI / 180);
                Total_z_u_r += (IntWallThickness + ClearSpan) * Math.Tan(RightSkew * Math.PI / 180);

            }
            // With a bottom slab, each end face is a full rectangle from z = 0 to the top with all
            // cell openings as holes. The near face is added only when ViewType is not the value
            // cast from 0; the far face is always added.
            if (BottomSlab)
            {
                RightCROW = new CompositeCurve(new Line(Total_x_u, Total_z_l, Total_z_u,
                Total_x_l, RightHaunchUpLimit1, Total_z_u),
                new Line(Total_x_l, RightHaunchUpLimit1, Total_z_u, 
                Total_x_l, RightHaunchUpLimit1, z_0),
                new Line(Total_x_l, RightHaunchUpLimit1, z_0, 
                Total_x_u, Total_z_l, z_0),
                new Line(Total_x_u, Total_z_l, z_0, 
                Total_x_u, Total_z_l, Total_z_u));
                OuterSlab = Mesh.CreatePlanar(RightCROW, cc, 0.5, (Mesh.natureType)5);
                if (ViewType != (viewType)0)
                    Culv_GF.Add(OuterSlab.Clone() as Entity);
                
                LeftCISW = new CompositeCurve(new Line(Total_x_u, LeftHaunchLowLimit1, Total_z_u, 
                    Total_x_l, LeftHaunchUpLimit1, Total_z_u),
                new Line(Total_x_l, LeftHaunchUpLimit1, Total_z_u, Total_x_l, LeftHaunchUpLimit1, z_0),
                new Line(Total_x_l, LeftHaunchUpLimit1, z_0, Total_x_u, LeftHaunchLowLimit1, z_0),
                new Line(Total_x_u, LeftHaunchLowLimit1, z_0, Total_x_u, LeftHaunchLowLimit1, Total_z_u));
                OuterSlab = Mesh.CreatePlanar(LeftCISW, cc_l, 0.5, (Mesh.natureType)5);
                Culv_GF.Add(OuterSlab.Clone() as Entity);
            }
            else
            {
                // Without a slab, a last base segment closes the arch chain: it runs from the
                // final right wall foot to the far-width corner where the outline began, so the
                // planar mesh needs no holes.
                RightCROW.CurveList.Add(new Line(x_l_, y_l_, z_0, Total_x_l, RightHaunchUpLimit1, z_0));

                OuterSlab = Mesh.CreatePlanar(RightCROW, 0.5, (Mesh.natureType)5);
                if ((ViewType != (viewType)0))
                    Culv_GF.Add(OuterSlab.Clone() as Entity);

                LeftCISW.CurveList.Add(new Line(x_l_, z_l_, z_0, Total_x_l, LeftHaunchUpLimit1, z_0));
                OuterSlab = Mesh.CreatePlanar(LeftCISW, 0.5, (Mesh.natureType)5);
                Culv_GF.Add(OuterSlab.Clone() as Entity);
            }

            // CAD mode returns only the near-face outlines: each cell opening, plus the outer
            // outline transformed the same way. Culv_GF is built but not returned.
            if (IsCAD && (ViewType == (viewType)0)) 
            {
                RightCROW.Rotate(-Math.PI / 2, Vector3D.AxisX);
                RightCROW.Scale(ScaleFactor,ScaleFactor,ScaleFactor);
                RightCROW.Translate(OffsetX,OffsetY,0);
                EntityList.Add(RightCROW.Clone() as Entity);
                return EntityList;
            }
            return Culv_GF;
        }

        /// <summary>
        /// Places a C bar lying on its side at y = yLocation. Its two horizontal legs sit at
        /// heights yTopLeg and yBotLeg and are joined by a vertical portion at x =
        /// xVerticalPortion. Side 2 leaves the legs pointing toward -x; any other Side turns the
        /// bar 180° about Z so they point toward +x.
        /// </summary>
        public static Solid HorizontalCBar(
            double barDiameter, 
            double yTopLeg, 
            double yBotLeg, 
            double xVerticalPortion, 
            double HorizontalLegLength, 
            double yLocation, 
            int Side)
        {
            // Out-to-out height is the leg centerline spacing plus one diameter, matching CBar's
            // convention. Example: legs at 40 and 4 with a 0.5 bar give 36.5, and CBar then puts
            // the top leg centerline 36 above the bottom one.
            double y = yTopLeg - yBotLeg + barDiameter;
            Solid Solid1 = CBar(y, HorizontalLegLength, barDiameter, PinDiameter(3));
            double x;
            if (Side == 2)
            {
                // Before rotation the vertical portion's centerline is at HorizontalLegLength -
                // barDiameter/2. Shifting by this x puts it exactly on xVerticalPortion.
                x = xVerticalPortion - HorizontalLegLength + barDiameter / 2;
            }
            else
            {
                // The half turn moves that centerline to -(HorizontalLegLength - barDiameter/2),
                // and the shift below brings it back to xVerticalPortion. The bar lies in y = 0,
                // so the turn does not move it in y.
                Solid1.Rotate(Math.PI, Vector3D.AxisZ);
                x = xVerticalPortion - barDiameter / 2 + HorizontalLegLength;
            }
            // CBar builds the bottom leg centerline on z = 0, so shifting z by yBotLeg puts it at
            // yBotLeg and the top leg at yTopLeg.
            Solid1.Translate(x, yLocation, yBotLeg);
            return Solid1;
        }

        /// <summary>
        /// Positions an L bar for the lap routines. It builds the base L with HorizontalLegLength
        /// as its Height and VerticalLegLength as its Width, mirrors it about Z when Side is 0, and
        /// flips it about X when Bottom is set. It then moves the bar to x = xVerticalLeg and y =
        /// yLocation, with a z offset measured from zHorizontalLeg.
        /// </summary>
        public static Solid LBar(
            double barDiameter, 
            double xVerticalLeg, 
            double zHorizontalLeg, 
            double yLocation,
            double VerticalLegLength, 
            double HorizontalLegLength,
            int Side,
            bool Bottom)
        {

            Solid Solid2 = LBar(HorizontalLegLength, VerticalLegLength, barDiameter, PinDiameter(3));
            if (Side == 0)
                Solid2.Rotate(Math.PI, Vector3D.AxisZ);
            if (Bottom)
            {
                Solid2.Rotate(Math.PI, Vector3D.AxisX);
                // The flip about X negates every z, so the two offsets differ only in the sign of
                // VerticalLegLength - barDiameter/2, both measured from zHorizontalLeg.
                Solid2.Translate(xVerticalLeg, yLocation, VerticalLegLength -
                            barDiameter / 2 + zHorizontalLeg);
            }
            else
            {
                Solid2.Translate(xVerticalLeg, yLocation, barDiameter / 2 - 
                            VerticalLegLength + zHorizontalLeg);
            }
            return Solid2;
        }

        /// <summary>
        /// Sweeps a bar along an L centerline in the XZ plane: a leg along +x, one bend with
        /// centerline radius (dPin + dBar)/2, and a leg up +z. Width is out-to-out in x, and the
        /// vertical leg's centerline ends at z = Height. Example: Width 24, Height 30, dBar 0.5 and
        /// dPin 1.5 give r = 1, d = 22.75 and h = 29. A zero dBar returns null.
        /// </summary>
        public static Solid LBar(double Height, double Width, double dBar, double dPin)
        {
            if (dBar == 0)
                return null;
            // Every size is multiplied by 130 before the sweep, and the solid is scaled by 1/130
            // before it is returned, so the result comes back at input size.
            double scale = 130;
            Height = Height * scale;
            Width = Width * scale;
            dBar = dBar * scale;
            dPin = dPin * scale;

            double r = (dPin + dBar) / 2;
            double d = Width - r - dBar / 2;
            double h = Height - r;
            Line line1 = new Line(0, 0, 0, d, 0, 0);
            Arc arc1 = new Arc(new Point3D(d, 0, r), new Point3D(d, 0, 0), new Point3D(d + r, 0, r));
            Line line2 = new Line(d + r, 0, r, d + r, 0, r + h);
            CompositeCurve Curve = new CompositeCurve(line1, arc1, line2);
            Region region = new Region(new Circle(Plane.YZ, new Point3D(0, 0, 0), dBar / 2));
            Solid Bar = Solid.Sweep(Curve, region, 3, (sweepMethodType)1);
            Bar.Scale(1 / scale, 1 / scale, 1 / scale);
            return Bar;
        }

        /// <summary>
        /// Builds the base L at pin size 3 and places it in three steps. It rotates by Rx, Ry and
        /// Rz degrees about the X, Y and Z axes in that order, then translates by (x, y, z). The
        /// order matters: rotations do not commute, and translating first would swing the bar
        /// around the origin.
        /// </summary>
        public static Solid LBar(
            double Height, 
            double Width, 
            double barDiameter, 
            double x,
            double y, 
            double z, 
            double Rx, 
            double Ry, 
            double Rz)
        {
            // A zero diameter returns null before any geometry is made. CornerBars and
            // MainMeshExtSlabLap return early on a zero diameter, so they never receive null from
            // here.
            if (barDiameter == 0)
                return null;

            Solid LBar1 = LBar(Height, Width, barDiameter, PinDiameter(3));
            LBar1.Rotate(Rx * Math.PI / 180, Vector3D.AxisX);
            LBar1.Rotate(Ry * Math.PI / 180, Vector3D.AxisY);
            LBar1.Rotate(Rz * Math.PI / 180, Vector3D.AxisZ);
            LBar1.Translate(x, y, z);
            return LBar1;
        }

        /// <summary>
        /// Draws straight bars running along y in every cell at height zLocation. Each bar runs
        /// from coverlongbars inside the near face to coverlongbars inside the far face, both taken
        /// at the bar's own x. Bars are spread across the cell's clear span in mirrored pairs about
        /// the cell's centre line.
        /// </summary>
        public static EntityList LongitudinalSlabBars(double barDiameter, double Spacing, double zLocation, double LeftSkew, double RightSkew,
            double ClearSpan, int NumberOfBoxes, double IntWallThickness, double ExtWallThickness, double BarrelLength, double coverlongbars,
            bool? special = null)
        {
            double x_1, x_2, x_3, x_4, y_1, y_2, y_3, y_4, z_1, z_2;
            Mesh bar;
            EntityList bars = new EntityList();

            if (barDiameter == 0)
                return bars;

            // Bar count per cell is ClearSpan/Spacing + 1, rounded to nearest with halves to even:
            // 120/12 + 1 = 11. Only an explicit false for special removes one; null and true keep
            // the count.
            int n = System.Convert.ToInt32(ClearSpan / Spacing + 1);
            if (special == false)
                n -= 1;
            z_1 = zLocation;
            z_2 = z_1;

            for (int ibox = 0; ibox < NumberOfBoxes; ibox++)
            {
                // Each cell's pairs start from its centre line, which is ExtWallThickness +
                // ClearSpan/2 plus one pitch per earlier cell.
                x_1 = ExtWallThickness + ClearSpan / 2 +
                    ibox * (IntWallThickness + ClearSpan);
                x_4 = x_1;
                x_3 = x_1;
                x_2 = x_1;

                // An even count offsets the two sequences half a Spacing either side of the centre
                // line. An odd count starts both on it.
                if (Math.IEEERemainder(n, 2) == 0)
                {
                    x_1 = x_2 = x_1 + Spacing / 2;
                    x_3 = x_4 = x_3 - Spacing / 2;

                }

                // theta is the far face's y at x = 0, the same constant other methods call RC or
                // LeftHaunchLowLimit1.
                double w_1 = ClearSpan / 2 + ExtWallThickness;
                double theta = w_1 * Math.Tan(RightSkew * Math.PI / 180) + BarrelLength - w_1 * Math.Tan(LeftSkew * Math.PI / 180);
                // Example: n = 11 gives 6 passes. The first pass places both bars on the centre
                // line, and the rest step out to centre ± 60, which for ClearSpan 120 reaches both
                // clear faces.
                for (int i = 1; i <= Math.Ceiling(n / 2.0); i++)
                {
                    // The bar ends lie on each face at the bar's own x, so on skewed ends every
                    // bar has a different length. The cover is added in y as given.
                    y_1 = x_1 * Math.Tan(RightSkew * Math.PI / 180) + coverlongbars;
                    y_2 = theta + x_2 * Math.Tan(LeftSkew * Math.PI / 180) - coverlongbars;
                    bar = Mesh.CreateCylinder(barDiameter / 2, new Point3D(x_1, y_1, z_1), new Point3D(x_2, y_2, z_2), 8);
                    bars.Add(bar.Clone() as Entity);
                    y_3 = x_3 * Math.Tan(RightSkew * Math.PI / 180) + coverlongbars;
                    y_4 = theta + x_4 * Math.Tan(LeftSkew * Math.PI / 180) - coverlongbars;
                    bar = Mesh.CreateCylinder(barDiameter / 2, new Point3D(x_3, y_3, z_1), 
                        new Point3D(x_4, y_4, z_2), 8);
                    bars.Add(bar.Clone() as Entity);
                    x_1 = x_2 = x_1 + Spacing;
                    x_3 = x_4 = x_3 - Spacing;
                }
            }


            return bars;
        }

        /// <summary>
        /// Uses the same bar layout as LongitudinalSlabBars, but draws a pair only when the lower-x
        /// bar x_3 lies at most LapLength - coverIntWall - 1 to the right of the cell's left clear
        /// face. Its mirror x_1 is drawn with it, so only the outermost pairs near the walls
        /// appear. The x values keep stepping on skipped passes.
        /// </summary>
        public static EntityList LongitudinalSlabBarsMesh(
            double barDiameter, 
            double Spacing, 
            double zLocation, 
            double LeftSkew, 
            double RightSkew,
            double ClearSpan, 
            int NumberOfBoxes, 
            double IntWallThickness, 
            double ExtWallThickness, 
            double BarrelLength, 
            double coverlongbars, 
            double coverIntWall, 
            double LapLength, 
            bool? special = null)
        {
            double x_1, x_2, x_3, x_4, y_1, y_2, y_3, y_4, z_1, z_2;
            Mesh bar;
            EntityList bars = new EntityList();

            if (barDiameter == 0)
                return bars;

            int n = System.Convert.ToInt32(ClearSpan / Spacing + 1);
            if (special == false)
                n -= 1;
            z_1 = zLocation;
            z_2 = z_1;

            for (int ibox = 0; ibox < NumberOfBoxes; ibox++)
            {
                x_1 = ExtWallThickness + ClearSpan / 2 +
                    ibox * (IntWallThickness + ClearSpan);
                x_4 = x_1;
                x_3 = x_1;
                x_2 = x_1;

                if (Math.IEEERemainder(n, 2) == 0)
                {
                    x_1 = x_2 = x_1 + Spacing / 2;
                    x_3 = x_4 = x_3 - Spacing / 2;

                }

                double w_1 = ClearSpan / 2 + ExtWallThickness;
                double theta = w_1 * Math.Tan(RightSkew * Math.PI / 180) + BarrelLength - w_1 * Math.Tan(LeftSkew * Math.PI / 180);
                for (int i = 1; i <= Math.Ceiling(n / 2.0); i++)
                {
                    // Example for the first cell with ExtWallThickness 12, coverIntWall 2 and
                    // LapLength 30: the limit is 12 - 2 + 30 - 1 = 39. With centre 72 and Spacing
                    // 12, x_3 takes 72, 60, 48, 36, 24 and 12, so only the passes at 36, 24 and 12
                    // draw, together with their mirrors at 108, 120 and 132.
                    if (x_3 <= ExtWallThickness + ibox * (ClearSpan + IntWallThickness) - 
                    coverIntWall + LapLength - 1)
                    {
                        y_1 = x_1 * Math.Tan(RightSkew * Math.PI / 180) + coverlongbars;
                        y_2 = theta + x_2 * Math.Tan(LeftSkew * Math.PI / 180) - coverlongbars;
                        bar = Mesh.CreateCylinder(barDiameter / 2, new Point3D(x_1, y_1, z_1), 
                            new Point3D(x_2, y_2, z_2), 8);
                        bars.Add(bar.Clone() as Entity);
                        y_3 = x_3 * Math.Tan(RightSkew * Math.PI / 180) + coverlongbars;
                        y_4 = theta + x_4 * Math.Tan(LeftSkew * Math.PI / 180) - coverlongbars;
                        bar = Mesh.CreateCylinder(barDiameter / 2, new Point3D(x_3, y_3, z_1), 
                            new Point3D(x_4, y_4, z_2), 8);
                        bars.Add(bar.Clone() as Entity);
                    }
                    x_1 = x_2 = x_1 + Spacing;
                    x_3 = x_4 = x_3 - Spacing;
                }
            }


            return bars;
        }

        /// <summary>
        /// Draws bars running along y in one vertical line at x = xLocation. A lower band steps
        /// down from BotSlabThickness - coverIntWall + LapLength, and an upper band steps up from
        /// the soffit + coverIntWall - LapLength, with n bars in each band. The cell loop runs at
        /// most once because of Math.Min(NumberOfBoxes, 1).
        /// </summary>
        public static EntityList LongitudinalWallBarsMesh(
            double barDiameter, 
            double Spacing, 
            double xLocation, 
            double LeftSkew, 
            double RightSkew,
            double ClearSpan, 
            double ClearHeight, 
            int NumberOfBoxes, 
            double IntWallThickness, 
            double ExtWallThickness, 
            double BarrelLength, 
            double coverlongbars, 
            double coverIntWall, 
            double LapLength, 
            double TopSlabThickness, 
            double BotSlabThickness,
            bool? special = null)
        {
            double x_1, x_2, y_1, y_2, y_3, y_4, z_1, z_2, z_3, z_4;
            Mesh bar;
            EntityList bars = new EntityList();

            if (barDiameter == 0) return bars;
            // n is LapLength/Spacing rounded to nearest, plus one. Example: 30/12 = 2.5 rounds to
            // 2 (halves go to even), giving 3.
            int n = System.Convert.ToInt32(LapLength / Spacing) + 1;
            if (special == false)
                n -= 1;
            x_1 = xLocation;
            x_2 = x_1;

            for (int ibox = 0; ibox < Math.Min(NumberOfBoxes, 1); ibox++)
            {
                // Example: BotSlab 12, coverIntWall 2, LapLength 30, ClearHeight 96 and Spacing 12
                // give a lower band at 40, 28 and 16 and an upper band at 80, 92 and 104.
                z_3 = z_4 = BotSlabThickness - coverIntWall + LapLength;
                z_2 = z_1 = (BotSlabThickness + ClearHeight + coverIntWall) - LapLength;
                double RC = (ClearSpan / 2 + ExtWallThickness) * Math.Tan(RightSkew * Math.PI / 180) +
                    BarrelLength - (ClearSpan / 2 + ExtWallThickness) * Math.Tan(LeftSkew * Math.PI / 180);

                // x never changes, so every bar shares the same y ends: near face plus cover, and
                // far face minus cover, both at xLocation.
                y_1 = x_1 * Math.Tan(RightSkew * Math.PI / 180) + coverlongbars;
                y_2 = RC + x_2 * Math.Tan(LeftSkew * Math.PI / 180) - coverlongbars;
                y_3 = x_1 * Math.Tan(RightSkew * Math.PI / 180) + coverlongbars;
                y_4 = RC + x_2 * Math.Tan(LeftSkew * Math.PI / 180) - coverlongbars;

                for (int i = 1; i <= n; i++)
                {
                    bar = Mesh.CreateCylinder(barDiameter / 2, new Point3D(x_1, y_1, z_3), new Point3D(x_2, y_2, z_4), 8);
                    bars.Add(bar.Clone() as Entity);
                    bar = Mesh.CreateCylinder(barDiameter / 2, new Point3D(x_1, y_3, z_1), new Point3D(x_2, y_4, z_2), 8);
                    bars.Add(bar.Clone() as Entity);

                    z_3 = z_4 = z_3 - Spacing;
                    z_1 = z_2 = z_1 + Spacing;
                }
            }
            return bars;
        }

        /// <summary>
        /// For transverse slab bars spanning the full width, draws only the pieces near the
        /// exterior walls. Where a bar ends on a wall, it becomes a bent C bar joining the top and
        /// bottom slab levels, or an L bar without a bottom slab. Where it ends on a skewed face, a
        /// straight piece is drawn from the face up to coverExtWall + HLeg from that wall's outer
        /// face. Positions start at the middle of the wall overlap and step both ways.
        /// </summary>
        public static EntityList MainMeshExtSlabLap(
            double barDiameter, 
            double Spacing, 
            double ClearHeight, 
            double LeftSkew, 
            double RightSkew, 
            double ClearSpan, 
            int NumberOfBoxes,
            double IntWallThickness, 
            double ExtWallThickness, 
            double TopSlabThickness, 
            double BotSlabThickness, 
            double BarrelLength, 
            double coverlongbars, 
            double coverExtWall, 
            double coverExtTop, 
            double coverExtBot, 
            double MinBarLength, 
            double HLeg, 
            bool BottomSlab, 
            bool? special = null)
        {
            double x_1, x_2, x_3, x_4, y_1, y_2, y_3, y_4;
            double z_1, z_2;
            double x_length, y_length;
            Solid bar;
            EntityList bars = new EntityList();

            if (barDiameter == 0) return bars;
            double Total_x_l = 2 * ExtWallThickness +
                ClearSpan + (NumberOfBoxes - 1) * (IntWallThickness + ClearSpan);
            double RC = (ClearSpan / 2 + ExtWallThickness) * Math.Tan(RightSkew * Math.PI / 180) +
                BarrelLength - (ClearSpan / 2 + ExtWallThickness) * Math.Tan(LeftSkew * Math.PI / 180);
            // RC and RH are the far face y at x = 0 and at the full width, and LC is the near face
            // y at the full width. The near face passes through y = 0 (Total_z_l) at x = 0.
            double RH = RC + Total_x_l * Math.Tan(LeftSkew * Math.PI / 180);
            double LC = Total_x_l * Math.Tan(RightSkew * Math.PI / 180);
            double Total_z_l = 0;
            double Total_z_u = ClearHeight + TopSlabThickness + BotSlabThickness;
            // z_1 is the top-slab bar centre, coverExtTop below the top, and z_2 the bottom-slab
            // bar centre, coverExtBot above the base. dist is passed to the no-slab LBar as its
            // Width.
            z_1 = Total_z_u - coverExtTop - barDiameter / 2;
            z_2 = coverExtBot + barDiameter / 2;

            // Cover square to a skewed face becomes an offset along x by dividing by sin of the
            // skew. For a face at angle θ to the x axis, moving c square to it moves its crossing
            // c/sinθ along x, so 2 at 30° gives 4. A zero skew uses the cover unchanged.
            double x_coverlongbars = coverlongbars / (RightSkew == 0 ? 1 : Math.Sin(Math.Abs(RightSkew * Math.PI / 180)));
            double y_coverlongbars = coverlongbars / (LeftSkew == 0 ? 1 : Math.Sin(Math.Abs(LeftSkew * Math.PI / 180)));
            double dist = TopSlabThickness + ClearHeight - coverExtBot - coverExtTop;
            // RC - LC is the y range between the near face at the full width and the far face at x
            // = 0. Less both cover offsets, it only sets the parity of Spacing_x; the loop itself
            // runs until the bars become short.
            double Total_length = RC - LC;
            Total_length -= x_coverlongbars + y_coverlongbars;
            int Spacing_x = System.Convert.ToInt32(Total_length / Spacing);
            if (special == false)
                Spacing_x -= 1;

            // Start at the midpoint of LC..RC, offset half a Spacing each way when the count is
            // even.
            y_1 = (RC - LC) / 2 + LC;
            y_3 = y_4 = y_2 = y_1;

            if (Math.IEEERemainder(Spacing_x, 2) == 0)
            {
                y_1 = y_2 = y_1 + Spacing / 2;
                y_3 = y_4 = y_3 - Spacing / 2;
            }
            bool Condition;
            do
            {
                // Left end of the bar at this y. Above RC it ends on the far face at (y -
                // RC)/tan(LeftSkew) plus cover. From 0 to RC it reaches the left wall and stops at
                // coverExtWall. Below 0 it ends on the near face at y/tan(RightSkew) plus cover.
                if (y_1 > RC)
                    x_1 = (y_1 - RC) / Math.Tan(LeftSkew * Math.PI / 180) + y_coverlongbars;
                else if (y_1 <= RC && y_1 >= Total_z_l)
                    x_1 = coverExtWall;
                else
                    x_1 = (y_1 - Total_z_l) / Math.Tan(RightSkew * Math.PI / 180) + x_coverlongbars;
                // Right end. Total_x_l - (RH - y)/tan(LeftSkew) simplifies to (y -
                // RC)/tan(LeftSkew), and Total_x_l - (LC - y)/tan(RightSkew) simplifies to
                // y/tan(RightSkew). These branches are the same face crossings, minus cover.
                // Inside LC..RH the bar stops coverExtWall short of the right wall.
                if (y_2 > RH)
                    x_2 = Total_x_l - (RH - y_2) / Math.Tan(LeftSkew * Math.PI / 180) -
                        y_coverlongbars;
                else if (y_2 <= RH && y_2 >= LC)
                    x_2 = Total_x_l - coverExtWall;
                else
                    x_2 = Total_x_l -
                        (LC - y_2) / Math.Tan(RightSkew * Math.PI / 180) - x_coverlongbars;
                if (y_3 > RC)
                    x_3 = (y_3 - RC) / Math.Tan(LeftSkew * Math.PI / 180) + y_coverlongbars;
                else if (y_3 <= RC && y_3 >= Total_z_l)
                    x_3 = coverExtWall;
                else
                    x_3 = (y_3 - Total_z_l) / Math.Tan(RightSkew * Math.PI / 180) + x_coverlongbars;
                if (y_4 > RH)
                    x_4 = Total_x_l - (RH - y_4) / Math.Tan(LeftSkew * Math.PI / 180) -
                        y_coverlongbars;
                else if (y_4 <= RH && y_4 >= LC)
                    x_4 = Total_x_l - coverExtWall;
                else
                    x_4 = Total_x_l - (LC - y_4) / Math.Tan(RightSkew * Math.PI / 180) - 
                        x_coverlongbars;
                // These are the lengths of the two bars in this pass, despite the x and y names.
                // They decide both what is drawn and when the loop stops.
                x_length = x_2 - x_1;
                y_length = x_4 - x_3;

                if (x_length >= MinBarLength)
                {
                    // A left end on a skewed face gets a straight piece from x_1 to coverExtWall +
                    // HLeg, or to x_2 if the bar is shorter. It is drawn only if that piece is at
                    // least MinBarLength, with a bottom-slab copy at z_2 when BottomSlab is set.
                    if ((y_1 > RC || y_1 < Total_z_l) && 
                        (coverExtWall + HLeg - x_1) >= MinBarLength)
                    {
                        bar = Solid.CreateCylinder(barDiameter / 2, new Point3D(x_1, y_1, z_1), 
                            new Point3D(Math.Min(coverExtWall + HLeg, x_2), y_2, z_1), 8);
                        bars.Add(bar.Clone() as Entity);
                        if (BottomSlab)
                        {
                            bar = Solid.CreateCylinder(barDiameter / 2, new Point3D(x_1, y_1, z_2), 
                                new Point3D(Math.Min(coverExtWall + HLeg, x_2), y_2, z_2), 8);
                            bars.Add(bar.Clone() as Entity);
                        }
                    }
                    // Mirror case for a right end on a skewed face: the piece runs from Total_x_l
                    // - coverExtWall - HLeg (or from x_1) to x_2, under the same MinBarLength
                    // test.
                    if ((y_1 > RH || y_1 < LC) && 
                        (x_2 - (Total_x_l - coverExtWall - HLeg)) >= MinBarLength)
                    {
                        bar = Solid.CreateCylinder(barDiameter / 2, 
                            new Point3D(Math.Max(Total_x_l - coverExtWall - HLeg, x_1), y_1, z_1), 
                            new Point3D(x_2, y_2, z_1), 8);
                        bars.Add(bar.Clone() as Entity);
                        if (BottomSlab)
                        {
                            bar = Solid.CreateCylinder(barDiameter / 2, 
                                new Point3D(Math.Max(Total_x_l - coverExtWall - HLeg, x_1), y_1, z_2), 
                                new Point3D(x_2, y_2, z_2), 8);
                            bars.Add(bar.Clone() as Entity);
                        }
                    }
                    // A left end on the wall gets one bent bar. With a bottom slab it is a
                    // HorizontalCBar with legs at z_1 and z_2, its vertical portion at x_1, and
                    // Side 1 so the legs point toward +x. Without a slab it is an L bar turned
                    // 180° about Z. The leg length is HLeg or the whole bar, whichever is shorter,
                    // and y moves half a bar toward +y.
                    if (y_1 <= RC && y_1 >= Total_z_l)
                    {
                        if (BottomSlab)
                            bar = HorizontalCBar(barDiameter, z_1, z_2, x_1, 
                                Math.Min(HLeg, Math.Abs(x_2 - x_1)), 
                                y_1 + barDiameter / 2, 1);
                        else
                            bar = LBar(Math.Min(HLeg, Math.Abs(x_2 - x_1)),
                                dist, barDiameter, x_1,
                                y_1 + barDiameter / 2,
                                barDiameter / 2 - dist + z_1,
                                0, 0, 180);
                        bars.Add(bar.Clone() as Entity);
                    }
                    // A right end on the wall gets the same pieces at x_2, with Side 2 so the legs
                    // point toward -x. It is shifted half a bar toward -y, so the left and right
                    // bent bars at one y sit one diameter apart.
                    if (y_1 <= RH && y_1 >= LC)
                    {
                        if (BottomSlab)
                            bar = HorizontalCBar(barDiameter, z_1, z_2, x_2, 
                                Math.Min(HLeg, Math.Abs(x_2 - x_1)), 
                                y_1 - barDiameter / 2, 2);
                        else
                            bar = LBar(Math.Min(HLeg, Math.Abs(x_2 - x_1)),
                                dist, barDiameter, x_2,
                                y_1 - barDiameter / 2,
                                barDiameter / 2 - dist + z_1,
                                0, 0, 0);
                        bars.Add(bar.Clone() as Entity);
                    }
                }
                // The second bar of the pass, stepping toward smaller y, follows the same four
                // cases using x_3, x_4 and y_3.
                if (y_length >= MinBarLength)
                {
                    if ((y_3 > RC || y_3 < Total_z_l) && 
                        (coverExtWall + HLeg - x_3) >= MinBarLength)
                    {
                        bar = Solid.CreateCylinder(barDiameter / 2, new Point3D(x_3, y_3, z_1), 
                            new Point3D(Math.Min(coverExtWall + HLeg, x_4), y_4, z_1), 8);
                        bars.Add(bar.Clone() as Entity);
                        if (BottomSlab)
                        {
                            bar = Solid.CreateCylinder(barDiameter / 2, new Point3D(x_3, y_3, z_2), 
                                new Point3D(Math.Min(coverExtWall + HLeg, x_4), y_4, z_2), 8);
                            bars.Add(bar.Clone() as Entity);
                        }
                    }
                    if ((y_3 > RH || y_3 < LC) && (x_4 - (Total_x_l - 
                        coverExtWall - HLeg)) >= MinBarLength)
                    {
                        bar = Solid.CreateCylinder(barDiameter / 2, new Point3D(
                            Math.Max(Total_x_l - coverExtWall - HLeg, x_3), y_3, z_1), 
                            new Point3D(x_4, y_4, z_1), 8);
                        bars.Add(bar.Clone() as Entity);
                        if (BottomSlab)
                        {
                            bar = Solid.CreateCylinder(barDiameter / 2, 
                                new Point3D(Math.Max(Total_x_l - coverExtWall - HLeg, x_3), 
                                y_3, z_2), 
                                new Point3D(x_4, y_4, z_2), 8);
                            bars.Add(bar.Clone() as Entity);
                        }
                    }
                    if (y_3 <= RC && y_3 >= Total_z_l)
                    {
                        if (BottomSlab)
                            bar = HorizontalCBar(barDiameter, z_1, z_2, x_3, 
                                Math.Min(HLeg, Math.Abs(x_4 - x_3)), 
                                y_3 + barDiameter, 1);
                        else
                            bar = LBar(Math.Min(HLeg, Math.Abs(x_4 - x_3)),
                                dist, barDiameter, x_3,
                                y_3 + barDiameter / 2,
                                barDiameter / 2 - dist + z_1,
                                0, 0, 180);
                        bars.Add(bar.Clone() as Entity);
                    }
                    if (y_3 <= RH && y_3 >= LC)
                    {
                        if (BottomSlab)
                            bar = HorizontalCBar(barDiameter, z_1, z_2, x_4, 
                                Math.Min(HLeg, Math.Abs(x_4 - x_3)), 
                                y_3 - barDiameter, 2);
                        else
                            bar = LBar(Math.Min(HLeg, Math.Abs(x_4 - x_3)),
                                dist, barDiameter, x_4,
                                y_3 - barDiameter / 2,
                                barDiameter / 2 - dist + z_1,
                                0, 0, 0);
                        bars.Add(bar.Clone() as Entity);
                    }
                }


                // The loop continues while either bar of the pass is at least 24 long, a fixed
                // threshold separate from MinBarLength. A bar at least 24 long but under
                // MinBarLength therefore draws nothing but still keeps the loop going.
                y_1 = y_2 = y_1 + Spacing;
                y_3 = y_4 = y_3 - Spacing;
                Condition = (x_length >= 24 || y_length >= 24);
            }
            while (Condition);

            return bars;
        }

        /// <summary>
        /// Draws the corner lap bars at the two exterior walls, at the top and optionally at the
        /// bottom. Each transverse position gets a span from the left wall bar line x_4 to the
        /// right one x_3, cut short where it meets a skewed face. A span reaching both walls
        /// becomes a VerticalCBar; otherwise L bars are placed at its ends. Positions start
        /// mid-range and step outward until both spans of a pass are shorter than min_dist.
        /// </summary>
        public static EntityList MainMeshExtWallLap(
            double barDiameter, 
            double Spacing, 
            double VLeg, 
            double LeftSkew, 
            double RightSkew, 
            double ClearHeight, 
            double ClearSpan, 
            int NumberOfBoxes, 
            double ExtWallThickness, 
            double IntWallThickness, 
            double TopSlabThickness,
            double BotSlabThickness, 
            double BarrelLength, 
            double coverExtWall, 
            double coverExtTop, 
            double coverExtBot, 
            double coverlongbars, 
            bool BottomSlab)
        {
            // Names are reused by role. For the upward sequence, y_2 is the y, x_2 the start x and
            // y_1 the end x. For the downward sequence, y_4 is the y, y_3 the start and x_1 the
            // end.
            double x_1, x_2, x_3, x_4, y_1, y_2, y_3, y_4, zo_1, zo_2, Dif_x1, Dif_y1;
            double min_dist = 24;
            Solid bar;
            EntityList bars = new EntityList();

            if (barDiameter == 0) return bars;
            double Total_x_l = 2 * ExtWallThickness +
                ClearSpan + (NumberOfBoxes - 1) * (IntWallThickness + ClearSpan);
            double Left_x_u = ExtWallThickness;


            double Right_x_u = ExtWallThickness + ClearSpan;

            double RC = (ClearSpan / 2 + ExtWallThickness) * Math.Tan(RightSkew * Math.PI / 180) +
                BarrelLength - (ClearSpan / 2 + ExtWallThickness) * Math.Tan(LeftSkew * Math.PI / 180);
            double RH = RC + Total_x_l * Math.Tan(LeftSkew * Math.PI / 180);
            double LC = Total_x_l * Math.Tan(RightSkew * Math.PI / 180);

            double Total_z_l = 0;
            double Left_z_l = RC + ExtWallThickness * Math.Tan(LeftSkew * Math.PI / 180);
            double Right_z_u_l = ExtWallThickness * Math.Tan(RightSkew * Math.PI / 180);
            double Right_z_u_r = Right_z_u_l + ClearSpan * Math.Tan(RightSkew * Math.PI / 180);

            double Total_z_u = ClearHeight + TopSlabThickness + BotSlabThickness;
            double LeftHaunchLowLimit2 = ClearHeight + BotSlabThickness;
            double Total_z_u0 = BotSlabThickness;
            zo_1 = Total_z_u - coverExtTop - barDiameter / 2;
            zo_2 = coverExtBot + barDiameter / 2;


            double x_coverlongbars = coverlongbars / Math.Cos(Math.Abs(RightSkew * Math.PI / 180));
            double y_coverlongbars = coverlongbars / Math.Cos(Math.Abs(LeftSkew * Math.PI / 180));
            // Math.Min(NumberOfBoxes, 1) runs the body at most once, since the two exterior walls
            // are handled together in one pass.
            for (int ibox = 0; ibox < Math.Min(NumberOfBoxes, 1); ibox++)
            {
                // Start at the midpoint between the far face at the first cell's left clear face
                // and the near face at its right clear face. Dif, that range less both cover
                // offsets, is used only for parity.
                y_2 = y_4 = (Left_z_l + Right_z_u_r) / 2;
                x_4 = coverExtWall + barDiameter / 2;
                x_3 = Total_x_l - coverExtWall - barDiameter / 2;
                double Dif = Left_z_l - Right_z_u_r;
                Dif = Dif - x_coverlongbars - y_coverlongbars;
                int Spacing_x = System.Convert.ToInt32(Dif / Spacing);
                if (Math.IEEERemainder(Spacing_x, 2) == 0)
                {
                    y_2 = y_2 + Spacing / 2;
                    y_4 = y_4 - Spacing / 2;
                }
                bool Condition;

                do
                {
                    if (y_2 > RC)
                        x_2 = (y_2 - RC) / Math.Tan(LeftSkew * Math.PI / 180) +
                            y_coverlongbars;
                    else if (y_2 <= RC && y_2 >= Total_z_l)
                        x_2 = x_4;
                    else
                        x_2 = (y_2 - Total_z_l) / Math.Tan(RightSkew * Math.PI / 180) +
                            x_coverlongbars;
                    if (y_2 > RH)
                        y_1 = Total_x_l - (RH - y_2) / Math.Tan(LeftSkew * Math.PI / 180) -
                            y_coverlongbars;
                    else if (y_2 <= RH && y_2 >= LC)
                        y_1 = x_3;
                    else
                        y_1 = Total_x_l - (LC - y_2) / Math.Tan(RightSkew * Math.PI / 180) -
                            x_coverlongbars;
                    if (y_4 > RC)
                        y_3 = (y_4 - RC) / Math.Tan(LeftSkew * Math.PI / 180) + 
                            y_coverlongbars;
                    else if (y_4 <= RC && y_4 >= Total_z_l)
                        y_3 = x_4;
                    else
                        y_3 = (y_4 - Total_z_l) / Math.Tan(RightSkew * Math.PI / 180) +
                            x_coverlongbars;
                    if (y_4 > RH)
                        x_1 = Total_x_l - (RH - y_4) / Math.Tan(LeftSkew * Math.PI / 180) -
                            y_coverlongbars;
                    else if (y_4 <= RH && y_4 >= LC)
                        x_1 = x_3;
                    else
                        x_1 = Total_x_l - (LC - y_4) / Math.Tan(RightSkew * Math.PI / 180) -
                            x_coverlongbars;

                    // Clamping keeps every span between the two exterior wall bar lines, even
                    // where a face crossing falls beyond them.
                    x_2 = Math.Max(x_2, x_4);
                    y_1 = Math.Min(y_1, x_3);
                    y_3 = Math.Max(y_3, x_4);
                    x_1 = Math.Min(x_1, x_3);

                    // These are the two span lengths of the pass. min_dist, 24, is both the
                    // shortest span drawn and the stop test.
                    Dif_x1 = y_1 - x_2;
                    Dif_y1 = x_1 - y_3;

                    // Top and bottom copies are shifted half a bar to +y and -y respectively, so
                    // in plan they sit one diameter apart.
                    double OvR = barDiameter / 2;

                    if (Dif_x1 >= min_dist)
                    {
                        // A left end off the wall range places an L bar whose vertical leg is at
                        // the right end y_1, with Side 1. The top copy uses zo_1 unflipped; the
                        // bottom copy uses zo_2 flipped about X.
                        if (y_2 > RC ||
                            y_2 < Total_z_l)
                        {
                            bar = LBar(barDiameter, y_1, zo_1, y_2 + OvR,
                                VLeg, y_1 - x_2, 1, false);
                            bars.Add(bar.Clone() as Entity);
                            if (BottomSlab)
                            {
                                bar = LBar(barDiameter, y_1, zo_2, y_2 - OvR,
                                    VLeg, y_1 - x_2, 1, true);
                                bars.Add(bar.Clone() as Entity);
                            }
                        }
                        // A right end off the right wall range places an L bar at the left end
                        // x_2, with Side 0 so it is mirrored about Z. A span off both ranges
                        // therefore gets one L bar from each branch.
                        if (y_2 > RH ||
                            y_2 < LC)
                        {
                            bar = LBar(barDiameter, x_2, zo_1, y_2 + OvR,
                                VLeg, y_1 - x_2, 0, false);
                            bars.Add(bar.Clone() as Entity);
                            if (BottomSlab)
                            {
                                bar = LBar(barDiameter, x_2, zo_2, y_2 - OvR,
                                    VLeg, y_1 - x_2, 0, true);
                                bars.Add(bar.Clone() as Entity);
                            }
                        }
                        // Only a span reaching both walls becomes a VerticalCBar from x_2 to y_1.
                        // At the top its legs point down (LegsPointUp false); at the bottom they
                        // point up.
                        if (y_2 <= RC && y_2 >= Total_z_l &&
                            y_2 <= RH && y_2 >= LC)
                        {
                            bar = VerticalCBar(barDiameter, x_2, y_1, zo_1,
                                VLeg, y_2 + OvR, false);
                            bars.Add(bar.Clone() as Entity);
                            if (BottomSlab)
                            {
                                bar = VerticalCBar(barDiameter, x_2, y_1, zo_2,
                                    VLeg, y_2 - OvR, true);
                                bars.Add(bar.Clone() as Entity);
                            }
                        }
                    }
                    if (Dif_y1 >= min_dist)
                    {
                        if (y_4 > RC ||
                            y_4 < Total_z_l)
                        {
                            bar = LBar(barDiameter, x_1, zo_1, y_4 + OvR,
                                VLeg, x_1 - y_3, 1, false);
                            bars.Add(bar.Clone() as Entity);
                            if (BottomSlab)
                            {
                                bar = LBar(barDiameter, x_1, zo_2, y_4 - OvR,
                                    VLeg, x_1 - y_3, 1, true);
                                bars.Add(bar.Clone() as Entity);
                            }
                        }
                        if (y_4 > RH ||
                            y_4 < LC)
                        {
                            bar = LBar(barDiameter, y_3, zo_1, y_4 + OvR,
                                VLeg, x_1 - y_3, 0, false);
                            bars.Add(bar.Clone() as Entity);
                            if (BottomSlab)
                            {
                                bar = LBar(barDiameter, y_3, zo_2, y_4 - OvR,
                                    VLeg, x_1 - y_3, 0, true);
                                bars.Add(bar.Clone() as Entity);
                            }
                        }
                        if (y_4 <= RC && y_4 >= Total_z_l &&
                            y_4 <= RH && y_4 >= LC)
                        {
                            bar = VerticalCBar(barDiameter, y_3, x_1, zo_1,
                                VLeg, y_4 + OvR, false);
                            bars.Add(bar.Clone() as Entity);
                            if (BottomSlab)
                            {
                                bar = VerticalCBar(barDiameter, y_3, x_1, zo_2,
                                    VLeg, y_4 - OvR, true);
                                bars.Add(bar.Clone() as Entity);
                            }
                        }
                    }
                    y_2 = y_2 + Spacing;
                    y_4 = y_4 - Spacing;
                    Condition = (Dif_x1 >= min_dist || Dif_y1 >= min_dist);
                }
                while (Condition);

                Left_x_u += IntWallThickness + ClearSpan;

                Right_x_u += IntWallThickness + ClearSpan;
            }
            return bars;
        }

        /// <summary>
        /// Per cell, draws slab lap bars at Z_1, just above the soffit, and Z_2, just below the
        /// bottom slab top. Each position spans from the cell's left wall bar line x_4 to its right
        /// one x_3, trimmed at skewed faces. An end on a wall gets a HorizontalCBar with a bottom
        /// slab, or an L bar without one. An end on a skewed face gets a straight piece reaching to
        /// HLeg past the nearer wall bar line.
        /// </summary>
        public static EntityList MainMeshIntSlabLap(
            double barDiameter, 
            double Spacing,
            double HLeg, 
            double LeftSkew, 
            double RightSkew, 
            double ClearHeight, 
            double ClearSpan, 
            int NumberOfBoxes,
            double ExtWallThickness, 
            double IntWallThickness, 
            double TopSlabThickness, 
            double BotSlabThickness, 
            double BarrelLength, 
            double coverIntWall, 
            double coverIntTop, 
            double coverIntBot, 
            double coverlongbars,
            bool BottomSlab)
        {
            double x_1, x_2, x_3, x_4, y_1, y_2, y_3, y_4, Dif_x1, Dif_y1;
            double min_dist = 24;
            Solid bar;
            EntityList bars = new EntityList();

            if (barDiameter == 0) return bars;
            double Total_x_l = 2 * ExtWallThickness +
                ClearSpan + (NumberOfBoxes - 1) * (IntWallThickness + ClearSpan);
            double Left_x_u = ExtWallThickness;


            double Right_x_u = ExtWallThickness + ClearSpan;

            double RC = (ClearSpan / 2 + ExtWallThickness) * Math.Tan(RightSkew * Math.PI / 180) +
                BarrelLength - (ClearSpan / 2 + ExtWallThickness) * Math.Tan(LeftSkew * Math.PI / 180);
            double RH = RC + Total_x_l * Math.Tan(LeftSkew * Math.PI / 180);
            double LC = Total_x_l * Math.Tan(RightSkew * Math.PI / 180);

            double Total_z_l = 0;
            double Left_z_l = RC + ExtWallThickness * Math.Tan(LeftSkew * Math.PI / 180);
            double Right_z_u_l = ExtWallThickness * Math.Tan(RightSkew * Math.PI / 180);
            double Right_z_u_r = Right_z_u_l + ClearSpan * Math.Tan(RightSkew * Math.PI / 180);

            double LeftHaunchLowLimit2 = ClearHeight + BotSlabThickness;

            double Total_z_u0 = BotSlabThickness;

            // Example: ClearHeight 96, BotSlab 12, covers 2 and bar 0.5 give Z_1 = 108 + 2 + 0.25
            // = 110.25 and Z_2 = 12 - 2 - 0.25 = 9.75. d1, the clear height, is the vertical leg
            // length of the L bars.
            double Z_1 = LeftHaunchLowLimit2 + coverIntTop + barDiameter / 2;
            double Z_2 = Total_z_u0 - coverIntBot - barDiameter / 2;
            double d1 = ClearHeight;

            double x_coverlongbars = coverlongbars / Math.Cos(Math.Abs(RightSkew * Math.PI / 180));
            double y_coverlongbars = coverlongbars / Math.Cos(Math.Abs(LeftSkew * Math.PI / 180));
            // The wall tests below use the whole-structure ranges 0..RC and LC..RH, and Left_z_l
            // and Right_z_u_r are not advanced between cells, so every cell uses the same y
            // positions.
            for (int ibox = 0; ibox < NumberOfBoxes; ibox++)
            {
                y_2 = y_4 = (Left_z_l + Right_z_u_r) / 2;
                // x_4 lies coverIntWall plus half a bar outside the cell's left clear face, inside
                // that wall, and x_3 lies the same distance past the right clear face.
                x_4 = Left_x_u - coverIntWall - barDiameter / 2;
                x_3 = Right_x_u + coverIntWall + barDiameter / 2;
                double Dif = Left_z_l - Right_z_u_r;
                Dif = Dif - x_coverlongbars - y_coverlongbars;
                int Spacing_x = System.Convert.ToInt32(Dif / Spacing);
                if (Math.IEEERemainder(Spacing_x, 2) == 0)
                {
                    y_2 = y_2 + Spacing / 2;
                    y_4 = y_4 - Spacing / 2;
                }
                bool Condition;

                do
                {
                    if (y_2 > RC)
                        x_2 = (y_2 - RC) / Math.Tan(LeftSkew * Math.PI / 180) + y_coverlongbars;
                    else if (y_2 <= RC && y_2 >= Total_z_l)
                        x_2 = x_4;
                    else
                        x_2 = (y_2 - Total_z_l) / Math.Tan(RightSkew * Math.PI / 180) + x_coverlongbars;
                    if (y_2 > RH)
                        y_1 = Total_x_l - (RH - y_2) / Math.Tan(LeftSkew * Math.PI / 180) -
                            y_coverlongbars;
                    else if (y_2 <= RH && y_2 >= LC)
                        y_1 = x_3;
                    else
                        y_1 = Total_x_l - (LC - y_2) / Math.Tan(RightSkew * Math.PI / 180) -
                            x_coverlongbars;
                    if (y_4 > RC)
                        y_3 = (y_4 - RC) / Math.Tan(LeftSkew * Math.PI / 180) + y_coverlongbars;
                    else if (y_4 <= RC && y_4 >= Total_z_l)
                        y_3 = x_4;
                    else
                        y_3 = (y_4 - Total_z_l) / Math.Tan(RightSkew * Math.PI / 180) + x_coverlongbars;
                    if (y_4 > RH)
                        x_1 = Total_x_l - (RH - y_4) / Math.Tan(LeftSkew * Math.PI / 180) -
                            y_coverlongbars;
                    else if (y_4 <= RH && y_4 >= LC)
                        x_1 = x_3;
                    else
                        x_1 = Total_x_l - (LC - y_4) / Math.Tan(RightSkew * Math.PI / 180) -
                            x_coverlongbars;

                    x_2 = Math.Max(x_2, x_4);
                    y_1 = Math.Min(y_1, x_3);
                    y_3 = Math.Max(y_3, x_4);
                    x_1 = Math.Min(x_1, x_3);

                    Dif_x1 = y_1 - x_2;
                    Dif_y1 = x_1 - y_3;

                    double OvR = barDiameter / 2;

                    if (Dif_x1 >= min_dist)
                    {
                        // A left end inside 0..RC gets a bent bar whose leg length is HLeg or the
                        // span, whichever is shorter. The HorizontalCBar ties Z_1 and Z_2
                        // together, and without a bottom slab an L bar hangs from Z_1 with a
                        // d1-long vertical leg.
                        if (y_2 <= RC && y_2 >= Total_z_l)
                        {
                            if (BottomSlab)
                                bar = HorizontalCBar(barDiameter, Z_1, Z_2, x_2,
                                    Math.Min(HLeg, Math.Abs(y_1 - x_2)),
                                    y_2 + OvR, 1);
                            else
                                bar = LBar(barDiameter, x_2, Z_1, y_2 + OvR,
                                    d1, Math.Min(HLeg, Math.Abs(y_1 - x_2)),
                                    0, false);
                            bars.Add(bar.Clone() as Entity);
                        }
                        else
                        {
                            // A left end on a skewed face draws a straight piece to x_4 + HLeg,
                            // but only while the end lies left of that point. A bottom copy at Z_2
                            // is added when there is a slab.
                            if (x_2 < x_4 + HLeg)
                            {
                                bar = Solid.CreateCylinder(barDiameter / 2, new Point3D(x_2, 
                                    y_2 + OvR, Z_1), new Point3D(x_4 + HLeg, 
                                    y_2 + OvR, Z_1), 8);
                                bars.Add(bar.Clone() as Entity);
                                if (BottomSlab)
                                {
                                    bar = Solid.CreateCylinder(barDiameter / 2, new Point3D(x_2, 
                                        y_2 + OvR, Z_2), new Point3D(x_4 + HLeg, 
                                        y_2 + OvR, Z_2), 8);
                                    bars.Add(bar.Clone() as Entity);
                                }
                            }
                        }
                        if (y_2 <= RH && y_2 >= LC)
                        {
                            if (BottomSlab)
                                bar = HorizontalCBar(barDiameter, Z_1, Z_2, y_1,
                                    Math.Min(HLeg, Math.Abs(y_1 - x_2)),
                                    y_2 - OvR, 2);
                            else
                                bar = LBar(barDiameter, y_1, Z_1, y_2 - OvR,
                                    d1, Math.Min(HLeg, Math.Abs(y_1 - x_2)),
                                    1, false);
                            bars.Add(bar.Clone() as Entity);
                        }
                        else
                        {
                            // A right end on a skewed face draws a straight piece from x_3 - HLeg
                            // to y_1, but only while y_1 lies right of that point.
                            if (y_1 > x_3 - HLeg)
                            {
                                bar = Solid.CreateCylinder(barDiameter / 2, 
                                    new Point3D(x_3 - HLeg, y_2 - OvR, Z_1),
                                    new Point3D(y_1, y_2 - OvR, Z_1), 8);
                                bars.Add(bar.Clone() as Entity);
                                if (BottomSlab)
                                {
                                    bar = Solid.CreateCylinder(barDiameter / 2, 
                                        new Point3D(x_3 - HLeg, y_2 - OvR, Z_2),
                                        new Point3D(y_1, y_2 - OvR, Z_2), 8);
                                    bars.Add(bar.Clone() as Entity);
                                }
                            }
                        }
                    }
                    if (Dif_y1 >= min_dist)
                    {
                        if (y_4 <= RC && y_4 >= Total_z_l)
                        {
                            if (BottomSlab)
                                bar = HorizontalCBar(barDiameter, Z_1, Z_2, y_3,
                                    Math.Min(HLeg, Math.Abs(x_1 - y_3)),
                                    y_4 + OvR, 1);
                            else
                                bar = LBar(barDiameter, y_3, Z_1, y_4 + OvR,
                                    d1, Math.Min(HLeg, Math.Abs(x_1 - y_3)),
                                    0, false);
                            bars.Add(bar.Clone() as Entity);
                        }
                        else
                        {
                            if (y_3 < x_4 + HLeg)
                            {
                                bar = Solid.CreateCylinder(barDiameter / 2, 
                                    new Point3D(y_3, y_4 + OvR, Z_1),
                                    new Point3D(x_4 + HLeg, y_4 + OvR, Z_1), 8);
                                bars.Add(bar.Clone() as Entity);
                                if (BottomSlab)
                                {
                                    bar = Solid.CreateCylinder(barDiameter / 2, 
                                        new Point3D(y_3, y_4 + OvR, Z_2),
                                        new Point3D(x_4 + HLeg, y_4 + OvR, Z_2), 8);
                                    bars.Add(bar.Clone() as Entity);
                                }
                            }
                        }
                        // These comparisons are strict, so a y_4 exactly on RH or LC takes the
                        // straight-piece branch, while the y_2 test above includes the bounds.
                        if (y_4 < RH && y_4 > LC)
                        {
                            if (BottomSlab)
                                bar = HorizontalCBar(barDiameter, Z_1, Z_2, x_1,
                                    Math.Min(HLeg, Math.Abs(x_1 - y_3)), y_4 - OvR, 2);
                            else
                                bar = LBar(
                                    barDiameter,
                                    x_1,
                                    Z_1,
                                    y_4 - OvR,
                                    d1,
                                    Math.Min(HLeg, Math.Abs(x_1 - y_3)),
                                    1, false);
                            bars.Add(bar.Clone() as Entity);
                        }
                        else
                        {
                            if (x_1 > x_3 - HLeg)
                            {
                                bar = Solid.CreateCylinder(barDiameter / 2, 
                                    new Point3D(x_3 - HLeg, y_4 - OvR, Z_1),
                                    new Point3D(x_1, y_4 - OvR, Z_1), 8);
                                bars.Add(bar.Clone() as Entity);
                                if (BottomSlab)
                                {
                                    bar = Solid.CreateCylinder(barDiameter / 2, 
                                        new Point3D(x_3 - HLeg, y_4 - OvR, Z_2),
                                        new Point3D(x_1, y_4 - OvR, Z_2), 8);
                                    bars.Add(bar.Clone() as Entity);
                                }
                            }
                        }
                    }
                    y_2 = y_2 + Spacing;
                    y_4 = y_4 - Spacing;
                    Condition = (Dif_x1 >= min_dist || Dif_y1 >= min_dist);
                }
                while (Condition);

                Left_x_u += IntWallThickness + ClearSpan;

                Right_x_u += IntWallThickness + ClearSpan;
            }
            return bars;
        }

        /// <summary>
        /// Per cell, draws interior wall lap bars at one level only: at Z_2, with legs turned for
        /// the bottom slab, when BottomSlab is set, and otherwise at Z_1. The layout, trimming,
        /// min_dist test and choice between C and L follow MainMeshExtWallLap. Here x_4 and x_3 sit
        /// coverIntWall plus half a bar into the walls on each side of the cell, and special =
        /// false drops one from the parity count.
        /// </summary>
        public static EntityList MainMeshIntWallLap(
            double barDiameter, 
            double Spacing, 
            double VLegLength, 
            double LeftSkew, 
            double RightSkew, 
            double ClearHeight, 
            double ClearSpan,
            int NumberOfBoxes, 
            double ExtWallThickness, 
            double IntWallThickness, 
            double TopSlabThickness, 
            double BotSlabThickness, 
            double BarrelLength,
            double coverIntWall, 
            double coverIntTop, 
            double coverIntBot, 
            double coverlongbars,
            bool BottomSlab, bool? special = null)
        {
            double x_1, x_2, x_3, x_4, y_1, y_2, y_3, y_4, Dif_x1, Dif_y1;
            double min_dist = 24;
            Solid bar;
            EntityList bars = new EntityList();

            if (barDiameter == 0) return bars;
            double Total_x_l = 2 * ExtWallThickness +
                ClearSpan + (NumberOfBoxes - 1) * (IntWallThickness + ClearSpan);
            double Left_x_u = ExtWallThickness;
            double Right_x_u = ExtWallThickness + ClearSpan;

            double RC = (ClearSpan / 2 + ExtWallThickness) * Math.Tan(RightSkew * Math.PI / 180) +
                BarrelLength - (ClearSpan / 2 + ExtWallThickness) * Math.Tan(LeftSkew * Math.PI / 180);
            double RH = RC + Total_x_l * Math.Tan(LeftSkew * Math.PI / 180);
            double LC = Total_x_l * Math.Tan(RightSkew * Math.PI / 180);

            double Total_z_l = 0;
            double Left_z_l = RC + ExtWallThickness * Math.Tan(LeftSkew * Math.PI / 180);
            double Right_z_u_l = ExtWallThickness * Math.Tan(RightSkew * Math.PI / 180);
            double Right_z_u_r = Right_z_u_l + ClearSpan * Math.Tan(RightSkew * Math.PI / 180);

            double LeftHaunchLowLimit2 = ClearHeight + BotSlabThickness;

            double Total_z_u0 = BotSlabThickness;

            double Z_1 = LeftHaunchLowLimit2 + coverIntTop + barDiameter / 2;
            double Z_2 = Total_z_u0 - coverIntBot - barDiameter / 2;

            double x_coverlongbars = coverlongbars / Math.Cos(Math.Abs(RightSkew * Math.PI / 180));
            double y_coverlongbars = coverlongbars / Math.Cos(Math.Abs(LeftSkew * Math.PI / 180));
            for (int ibox = 0; ibox < NumberOfBoxes; ibox++)
            {
                y_2 = y_4 = (Left_z_l + Right_z_u_r) / 2;
                x_4 = Left_x_u - coverIntWall - barDiameter / 2;
                x_3 = Right_x_u + coverIntWall + barDiameter / 2;
                double Dif = Left_z_l - Right_z_u_r;
                Dif = Dif - x_coverlongbars - y_coverlongbars;
                int Spacing_x = System.Convert.ToInt32(Dif / Spacing);
                if (special == false)
                    Spacing_x -= 1;
                if (Math.IEEERemainder(Spacing_x, 2) == 0)
                {
                    y_2 = y_2 + Spacing / 2;
                    y_4 = y_4 - Spacing / 2;
                }
                bool Condition;

                do
                {
                    if (y_2 > RC)
                        x_2 = (y_2 - RC) / Math.Tan(LeftSkew * Math.PI / 180) + y_coverlongbars;
                    else if (y_2 <= RC && y_2 >= Total_z_l)
                        x_2 = x_4;
                    else
                        x_2 = (y_2 - Total_z_l) / Math.Tan(RightSkew * Math.PI / 180) + x_coverlongbars;
                    if (y_2 > RH)
                        y_1 = Total_x_l - (RH - y_2) / Math.Tan(LeftSkew * Math.PI / 180) -
                            y_coverlongbars;
                    else if (y_2 <= RH && y_2 >= LC)
                        y_1 = x_3;
                    else
                        y_1 = Total_x_l - (LC - y_2) / Math.Tan(RightSkew * Math.PI / 180) -
                            x_coverlongbars;
                    if (y_4 > RC)
                        y_3 = (y_4 - RC) / Math.Tan(LeftSkew * Math.PI / 180) + y_coverlongbars;
                    else if (y_4 <= RC && y_4 >= Total_z_l)
                        y_3 = x_4;
                    else
                        y_3 = (y_4 - Total_z_l) / Math.Tan(RightSkew * Math.PI / 180) + x_coverlongbars;
                    if (y_4 > RH)
                        x_1 = Total_x_l - (RH - y_4) / Math.Tan(LeftSkew * Math.PI / 180) -
                            y_coverlongbars;
                    else if (y_4 <= RH && y_4 >= LC)
                        x_1 = x_3;
                    else
                        x_1 = Total_x_l - (LC - y_4) / Math.Tan(RightSkew * Math.PI / 180) -
                            x_coverlongbars;

                    x_2 = Math.Max(x_2, x_4);
                    y_1 = Math.Min(y_1, x_3);
                    y_3 = Math.Max(y_3, x_4);
                    x_1 = Math.Min(x_1, x_3);

                    Dif_x1 = y_1 - x_2;
                    Dif_y1 = x_1 - y_3;

                    double OvR = barDiameter / 2;

                    if (Dif_x1 >= min_dist)
                    {
                        // For a left end off the wall range, the L bar goes at the right end y_1.
                        // The bottom-slab variant is flipped and moved half a bar to -y, while the
                        // top variant stays at y.
                        if (y_2 > RC || y_2 < Total_z_l)
                        {
                            if (BottomSlab)
                            {
                                bar = LBar(barDiameter, y_1, Z_2, y_2 - OvR,
                                    VLegLength, y_1 - x_2, 1, true);
                                bars.Add(bar.Clone() as Entity);
                            }
                            else
                            {
                                bar = LBar(barDiameter, y_1, Z_1, y_2,
                                    VLegLength, y_1 - x_2, 1, false);
                                bars.Add(bar.Clone() as Entity);
                            }
                        }
                        if (y_2 > RH ||
                            y_2 < LC)
                        {
                            if (BottomSlab)
                            {
                                bar = LBar(barDiameter, x_2, Z_2, y_2 - OvR,
                                    VLegLength, y_1 - x_2, 0, true);
                                bars.Add(bar.Clone() as Entity);
                            }
                            else
                            {
                                bar = LBar(barDiameter, x_2, Z_1, y_2,
                                    VLegLength, y_1 - x_2, 0, false);
                                bars.Add(bar.Clone() as Entity);
                            }
                        }
                        // A span reaching both walls becomes one VerticalCBar: legs up from Z_2
                        // with a bottom slab, or legs down from Z_1 without one.
                        if (y_2 <= RC && y_2 >= Total_z_l &&
                            y_2 <= RH && y_2 >= LC)
                        {
                            if (BottomSlab)
                            {
                                bar = VerticalCBar(barDiameter, x_2, y_1, Z_2,
                                    VLegLength, y_2 - OvR, true);
                                bars.Add(bar.Clone() as Entity);
                            }
                            else
                            {
                                bar = VerticalCBar(barDiameter, x_2, y_1, Z_1,
                                    VLegLength, y_2, false);
                                bars.Add(bar.Clone() as Entity);
                            }
                        }
                    }
                    if (Dif_y1 >= min_dist)
                    {
                        if (y_4 > RC ||
                            y_4 < Total_z_l)
                        {
                            if (BottomSlab)
                            {
                                bar = LBar(barDiameter, x_1, Z_2, y_4 - OvR,
                                    VLegLength, x_1 - y_3, 1, true);
                                bars.Add(bar.Clone() as Entity);
                            }
                            else
                            {
                                bar = LBar(barDiameter, x_1, Z_1, y_4,
                                    VLegLength, x_1 - y_3, 1, false);
                                bars.Add(bar.Clone() as Entity);
                            }
                        }
                        if (y_4 > RH ||
                            y_4 < LC)
                        {
                            if (BottomSlab)
                            {
                                bar = LBar(barDiameter, y_3, Z_2, y_4 - OvR,
                                    VLegLength, x_1 - y_3, 0, true);
                                bars.Add(bar.Clone() as Entity);
                            }
                            else
                            {
                                bar = LBar(barDiameter, y_3, Z_1, y_4,
                                    VLegLength, x_1 - y_3, 0, false);
                                bars.Add(bar.Clone() as Entity);
                            }
                        }
                        if (y_4 <= RC && y_4 >= Total_z_l &&
                            y_4 <= RH && y_4 >= LC)
                        {
                            if (BottomSlab)
                            {
                                bar = VerticalCBar(barDiameter, y_3, x_1, Z_2,
                                    VLegLength, y_4 - OvR, true);
                                bars.Add(bar.Clone() as Entity);
                            }
                            else
                            {
                                bar = VerticalCBar(barDiameter, y_3, x_1, Z_1,
                                    VLegLength, y_4, false);
                                bars.Add(bar.Clone() as Entity);
                            }
                        }
                    }
                    y_2 = y_2 + Spacing;
                    y_4 = y_4 - Spacing;
                    Condition = (Dif_x1 >= min_dist || Dif_y1 >= min_dist);
                }
                while (Condition);

                Left_x_u += IntWallThickness + ClearSpan;

                Right_x_u += IntWallThickness + ClearSpan;
            }
            return bars;
        }

        /// <summary>
        /// Draws full transverse slab bars as 8-sided mesh cylinders at height zLocation across the
        /// whole structure. Each bar starts coverExtWall inside an exterior wall, or at a skewed
        /// face crossing less cover, using the same end rules as MainMeshExtSlabLap. Bars shorter
        /// than MinBarLength are skipped, and the loop stops once both bars of a pass are under 24.
        /// </summary>
        public static EntityList MainSlabBars(
            double barDiameter, 
            double Spacing, 
            double zLocation, 
            double LeftSkew, 
            double RightSkew,
            double ClearSpan, 
            int NumberOfBoxes, 
            double IntWallThickness, 
            double ExtWallThickness, 
            double BarrelLength, 
            double coverlongbars, 
            double coverExtWall, 
            double MinBarLength, 
            bool? special = null)
        {
            double x_1, x_2, x_3, x_4, y_1, y_2, y_3, y_4, z_1, z_2;
            z_1 = z_2 = zLocation;
            Mesh bar;
            EntityList bars = new EntityList();

            if (barDiameter == 0) return bars;

            double Total_x_l = 2 * ExtWallThickness +
                ClearSpan + (NumberOfBoxes - 1) * (IntWallThickness + ClearSpan);

            double RC = (ClearSpan / 2 + ExtWallThickness) * Math.Tan(RightSkew * Math.PI / 180) +
                BarrelLength - (ClearSpan / 2 + ExtWallThickness) * Math.Tan(LeftSkew * Math.PI / 180);
            double RH = RC + Total_x_l * Math.Tan(LeftSkew * Math.PI / 180);
            double LC = Total_x_l * Math.Tan(RightSkew * Math.PI / 180);
            double Total_z_l = 0;
            // The count is (RC - LC)/Spacing + 1, rounded to nearest. Example: RC - LC = 180 with
            // Spacing 12 gives 16, which is even, so no bar sits on the midpoint.
            int Spacing_x = System.Convert.ToInt32((RC - LC) / Spacing + 1);
            double x_length, y_length;
            if (special == false)
                Spacing_x -= 1;
            y_1 = (RC - LC) / 2 + LC;
            y_3 = y_4 = y_2 = y_1;

            if (Math.IEEERemainder(Spacing_x, 2) == 0)
            {
                y_1 = y_2 = y_1 + Spacing / 2;
                y_3 = y_4 = y_3 - Spacing / 2;
            }
            // Face covers become x offsets as c/sinθ, the horizontal distance between a face at
            // angle θ and a parallel line c away from it.
            double x_coverlongbars = coverlongbars / Math.Sin(Math.Abs(RightSkew * Math.PI / 180));
            double y_coverlongbars = coverlongbars / Math.Sin(Math.Abs(LeftSkew * Math.PI / 180));
            bool Condition;
            do
            {
                if (y_1 > RC)
                    x_1 = (y_1 - RC) / Math.Tan(LeftSkew * Math.PI / 180) + y_coverlongbars;
                else if (y_1 <= RC && y_1 >= Total_z_l)
                    x_1 = coverExtWall;
                else
                    x_1 = (y_1 - Total_z_l) / Math.Tan(RightSkew * Math.PI / 180) + x_coverlongbars;
                if (y_2 > RH) 
                    x_2 = Total_x_l - (RH - y_2) /
                        Math.Tan(LeftSkew * Math.PI / 180) - y_coverlongbars;
                else if (y_2 <= RH && y_2 >= LC)
                    x_2 = Total_x_l - coverExtWall;
                else
                    x_2 = Total_x_l - (LC - y_2) / Math.Tan(RightSkew * Math.PI / 180) - x_coverlongbars;
                if (y_3 > RC)
                    x_3 = (y_3 - RC) / Math.Tan(LeftSkew * Math.PI / 180) +
                        y_coverlongbars;
                else if (y_3 <= RC && y_3 >= Total_z_l)
                    x_3 = coverExtWall;
                else
                    x_3 = (y_3 - Total_z_l) / Math.Tan(RightSkew * Math.PI / 180) + x_coverlongbars;
                if (y_4 > RH)
                    x_4 = Total_x_l - (RH - y_4) / Math.Tan(LeftSkew * Math.PI / 180) - 
                        y_coverlongbars;
                else if (y_4 <= RH && y_4 >= LC)
                    x_4 = Total_x_l - coverExtWall;
                else
                    x_4 = Total_x_l - (LC - y_4) / Math.Tan(RightSkew * Math.PI / 180) -
                        x_coverlongbars;
                // Both lengths are tested separately, so one bar of a pass can be drawn while the
                // other is skipped.
                x_length = x_2 - x_1;
                y_length = x_4 - x_3;

                if (x_length >= MinBarLength)
                {
                    bar = Mesh.CreateCylinder(barDiameter / 2, new Point3D(x_1, y_1, z_1), 
                        new Point3D(x_2, y_2, z_2), 8);
                    bars.Add(bar.Clone() as Entity);
                }
                if (y_length >= MinBarLength)
                {
                    bar = Mesh.CreateCylinder(barDiameter / 2, new Point3D(x_3, y_3, z_1), 
                        new Point3D(x_4, y_4, z_2), 8);
                    bars.Add(bar.Clone() as Entity);
                }
                y_1 = y_2 = y_1 + Spacing;
                y_3 = y_4 = y_3 - Spacing;
                Condition = (x_length >= 24 || y_length >= 24);
            }
            while (Condition);
            return bars;
        }

        /// <summary>
        /// Per cell, draws transverse bars as mesh cylinders from coverExtWall into the wall beyond
        /// the cell's left clear face to the same distance beyond its right one, trimmed at skewed
        /// faces. Range tests use the cell's own face positions at its two clear faces, advanced by
        /// one pitch after each cell. The crossing formulas use the whole-structure RC, RH and LC,
        /// which agree because each face is a single straight line.
        /// </summary>
        public static EntityList MainSlabBarsCenterMesh(
            double barDiameter, 
            double Spacing, 
            double zLocation, 
            double LeftSkew, 
            double RightSkew, 
            double ClearSpan, 
            int NumberOfBoxes, 
            double IntWallThickness, 
            double ExtWallThickness, 
            double BarrelLength, 
            double coverlongbars, 
            double coverExtWall, 
            double MinBarLength,
            bool? special = null)
        {
            double x_1, x_2, x_3, x_4, x_5, x_6, y_1, y_2, y_3, y_4, z_1, z_2;
            z_1 = z_2 = zLocation;
            Mesh bar;
            EntityList bars = new EntityList();

            if (barDiameter == 0) return bars;

            double Total_x_l = 2 * ExtWallThickness +
                ClearSpan + (NumberOfBoxes - 1) * (IntWallThickness + ClearSpan);
            double Left_x_u = ExtWallThickness;
            double Right_x_u = ExtWallThickness + ClearSpan;

            double RC = (ClearSpan / 2 + ExtWallThickness) * Math.Tan(RightSkew * Math.PI / 180) +
                BarrelLength - (ClearSpan / 2 + ExtWallThickness) * Math.Tan(LeftSkew * Math.PI / 180);

            double RH = RC + Total_x_l * Math.Tan(LeftSkew * Math.PI / 180);

            double LC = Total_x_l * Math.Tan(RightSkew * Math.PI / 180);
            double Total_z_l = 0;

            double Left_z_l = RC + ExtWallThickness * Math.Tan(LeftSkew * Math.PI / 180);
            double Left_z_r = Left_z_l + ClearSpan * Math.Tan(LeftSkew * Math.PI / 180);

            double Right_z_u_l = ExtWallThickness * Math.Tan(RightSkew * Math.PI / 180);
            double Right_z_u_r = Right_z_u_l + ClearSpan * Math.Tan(RightSkew * Math.PI / 180);
            double x_length, y_length;
            double x_coverlongbars = coverlongbars / Math.Sin(Math.Abs(RightSkew * Math.PI / 180));
            double y_coverlongbars = coverlongbars / Math.Sin(Math.Abs(LeftSkew * Math.PI / 180));


            for (int ibox = 0; ibox < NumberOfBoxes; ibox++)
            {
                x_1 = Left_x_u - coverExtWall;
                x_2 = Right_x_u + coverExtWall;
                // The count comes from the y range between the far face at the left clear face and
                // the near face at the right clear face, plus one, and sets only the parity.
                int Spacing_x = System.Convert.ToInt32((Left_z_l - Right_z_u_r) / Spacing + 1);
                if (special == false)
                    Spacing_x -= 1;
                y_1 = (Left_z_l - Right_z_u_r) / 2 + Right_z_u_r;
                y_3 = y_4 = y_2 = y_1;

                if (Math.IEEERemainder(Spacing_x, 2) == 0)
                {
                    y_1 = y_2 = y_1 + Spacing / 2;
                    y_3 = y_4 = y_3 - Spacing / 2;
                }

                bool Condition;
                do
                {
                    // Left end. Above the far face at the left clear face (Left_z_l) the bar
                    // crosses the far face. Between that point and the near face there
                    // (Right_z_u_l) it reaches x_1. Below that it crosses the near face.
                    if (y_1 > Left_z_l)
                        x_3 = (y_1 - RC) / Math.Tan(LeftSkew * Math.PI / 180) + y_coverlongbars;
                    else if (y_1 <= Left_z_l && y_1 >= Right_z_u_l)
                        x_3 = x_1;
                    else
                        x_3 = (y_1 - Total_z_l) / Math.Tan(RightSkew * Math.PI / 180) + x_coverlongbars;
                    // The right end uses the face positions at the right clear face. As elsewhere,
                    // Total_x_l - (RH - y)/tan(LeftSkew) equals (y - RC)/tan(LeftSkew).
                    if (y_2 > Left_z_r)
                        x_4 = Total_x_l - (RH - y_2) / Math.Tan(LeftSkew * Math.PI / 180) -
                            y_coverlongbars;
                    else if (y_2 <= Left_z_r && y_2 >= Right_z_u_r)
                        x_4 = x_2;
                    else
                        x_4 = Total_x_l - (LC - y_2) / Math.Tan(RightSkew * Math.PI / 180) -
                            x_coverlongbars;
                    if (y_3 > Left_z_l)
                        x_5 = (y_3 - RC) / Math.Tan(LeftSkew * Math.PI / 180) + y_coverlongbars;
                    else if (y_3 <= Left_z_l && y_3 >= Right_z_u_l)
                        x_5 = x_1;
                    else
                        x_5 = (y_3 - Total_z_l) / Math.Tan(RightSkew * Math.PI / 180) + x_coverlongbars;
                    if (y_4 > Left_z_r)
                        x_6 = Total_x_l - (RH - y_4) / Math.Tan(LeftSkew * Math.PI / 180) -
                            y_coverlongbars;
                    else if (y_4 <= Left_z_r && y_4 >= Right_z_u_r)
                        x_6 = x_2;
                    else
                        x_6 = Total_x_l - (LC - y_4) / Math.Tan(RightSkew * Math.PI / 180) -
                            x_coverlongbars;

                    x_length = x_4 - x_3;
                    y_length = x_6 - x_5;
                    if (x_length >= MinBarLength)
                    {
                        bar = Mesh.CreateCylinder(barDiameter / 2, 
                            new Point3D(x_3, y_1, z_1), new Point3D(x_4, y_2, z_2), 8);
                        bars.Add(bar.Clone() as Entity);
                    }
                    if (y_length >= MinBarLength)
                    {
                        bar = Mesh.CreateCylinder(barDiameter / 2, 
                            new Point3D(x_5, y_3, z_1), new Point3D(x_6, y_4, z_2), 8);
                        bars.Add(bar.Clone() as Entity);
                    }
                    y_1 = y_2 = y_1 + Spacing;
                    y_3 = y_4 = y_3 - Spacing;
                    Condition = (x_length >= 24 || y_length >= 24);
                }
                while (Condition);

                Left_x_u += IntWallThickness + ClearSpan;
                Right_x_u += IntWallThickness + ClearSpan;

                // Face positions move along their lines by the pitch times the tangent, so the
                // next cell's range tests use its own clear faces.
                Left_z_l += (IntWallThickness + ClearSpan) * Math.Tan(LeftSkew * Math.PI / 180);
                Left_z_r += (IntWallThickness + ClearSpan) * Math.Tan(LeftSkew * Math.PI / 180);

                Right_z_u_l += (IntWallThickness + ClearSpan) * Math.Tan(RightSkew * Math.PI / 180);
                Right_z_u_r += (IntWallThickness + ClearSpan) * Math.Tan(RightSkew * Math.PI / 180);
            }
            return bars;
        }

        /// <summary>
        /// Maps a size code to a bend pin diameter. Sizes 3 to 5 return four times the BarDiameter
        /// value (size 4: 2), sizes 6 to 8 return six times it (size 8: 6), and any other size
        /// returns 0.375. Every bend in this class is built with PinDiameter(3) = 1.5, so the bend
        /// centerline radius is (1.5 + bar diameter)/2 for any bar size.
        /// </summary>
        public static double PinDiameter(int Size)
        {
            switch (Size)
            {
                case 3:
                    return 1.5;
                case 4:
                    return 2;
                case 5:
                    return 2.5;
                case 6:
                    return 4.5;
                case 7:
                    return 5.25;
                case 8:
                    return 6;
                default:
                    return 0.375;
            }
        }

        /// <summary>
        /// Makes a straight bar from a size code: an 8-sided mesh cylinder of radius
        /// BarDiameter(size)/2 between the two points. Unlisted sizes get the size-3 radius.
        /// </summary>
        public static Mesh StraightBar(int size, 
            double x1, double y1, double z1, 
            double x2, double y2, double z2)
        {
            Mesh bar = Mesh.CreateCylinder(BarDiameter(size) / 2, new Point3D(x1,y1,z1), 
                new Point3D(x2,y2,z2),8);
            return bar;
        }

        /// <summary>
        /// Places a C bar standing in the XZ plane at y = yLocation. Its two legs are vertical at x
        /// = xLeftLeg and x = xRightLeg, joined by a horizontal portion at z = zHorizontalPortion.
        /// LegsPointUp turns it +90° about Y so the legs rise from that level; otherwise it turns
        /// -90° so they hang below it.
        /// </summary>
        public static Solid VerticalCBar(
            double barDiameter, 
            double xLeftLeg, 
            double xRightLeg, 
            double zHorizontalPortion,
            double VerticalLegLength, 
            double yLocation, bool LegsPointUp)
        {
            // CBar's Height becomes the leg spacing plus one diameter (out-to-out), and its Width
            // becomes the leg length, so after the quarter turn the spacing lies along x. Example:
            // legs at 2.25 and 401.75 with a 0.5 bar give Height 400.
            double x = xRightLeg - xLeftLeg + barDiameter;
            Solid Solid1 = CBar(x, VerticalLegLength, barDiameter, PinDiameter(3));
            double x_, z_;
            if (LegsPointUp)
            {
                x_ = xLeftLeg;
                // For legs up, the turn keeps the bottom leg at x = 0 and puts the joining portion
                // VerticalLegLength - barDiameter/2 below z = 0. This shift lifts it to
                // zHorizontalPortion, and the legs end that far above it.
                z_ = VerticalLegLength - barDiameter / 2 + zHorizontalPortion;
                Solid1.Rotate(Math.PI / 2, Vector3D.AxisY);
            }
            else
            {
                // For legs down, the -90° turn maps the bottom leg to x = 0 and the top leg to
                // -(xRightLeg - xLeftLeg). Shifting x by the spacing plus xLeftLeg puts them on
                // xRightLeg and xLeftLeg. The joining portion, now above z = 0, is lowered to
                // zHorizontalPortion.
                x_ = x - barDiameter + xLeftLeg;
                z_ = barDiameter / 2 - VerticalLegLength + zHorizontalPortion;
                Solid1.Rotate(-Math.PI / 2, Vector3D.AxisY);
            }
            Solid1.Translate(x_, yLocation, z_);
            return Solid1;
        }
        
        /// <summary>
        /// Draws vertical bars in the two exterior walls. Each bar is a mesh cylinder at one x and
        /// y, running from 3 above ClearHeight + BotSlabThickness down to 3 below the bottom slab
        /// top, or down to z = 3 without a bottom slab. Bars are placed in mirrored pairs about the
        /// middle of each wall's covered y range.
        /// </summary>
        public static EntityList WallExtBars(
            double barDiameter, 
            double Spacing, 
            double LeftSkew, 
            double RightSkew, 
            double ClearHeight, 
            double ClearSpan, 
            int NumberOfBoxes, 
            double ExtWallThickness, 
            double IntWallThickness, 
            double TopSlabThickness, 
            double BotSlabThickness, 
            double BarrelLength, 
            double coverExtWall, 
            double coverlongbars, 
            bool BottomSlab)
        {
            double x_1, x_2, x_3, x_4, y_1, y_2, y_3, y_4, z_3, z_4;
            Mesh bar;
            EntityList bars = new EntityList();

            if (barDiameter == 0) return bars;
            double Total_x_u = 0;
            double Total_x_l = 2 * ExtWallThickness +
                ClearSpan + (NumberOfBoxes - 1) * (IntWallThickness + ClearSpan);
            double Left_x_u = ExtWallThickness;

            double Right_x_u = ExtWallThickness + ClearSpan;

            double LeftHaunchLowLimit1 = (ClearSpan / 2 + ExtWallThickness) * Math.Tan(RightSkew * Math.PI / 180) + BarrelLength - (ClearSpan / 2 + ExtWallThickness) * Math.Tan(LeftSkew * Math.PI / 180);
            double LeftHaunchUpLimit1 = LeftHaunchLowLimit1 + Total_x_l * Math.Tan(LeftSkew * Math.PI / 180);
            double RightHaunchUpLimit1 = Total_x_l * Math.Tan(RightSkew * Math.PI / 180);
            double Total_z_u = ClearHeight + BotSlabThickness;
            double Total_z_u0 = BotSlabThickness;

            z_4 = Total_z_u + 3;
            if (BottomSlab)
                z_3 = Total_z_u0 - 3;
            else
                z_3 = 3;
            double x_coverlongbars = coverlongbars / Math.Cos(Math.Abs(RightSkew * Math.PI / 180));
            double y_coverlongbars = coverlongbars / Math.Cos(Math.Abs(LeftSkew * Math.PI / 180));
            for (int i = 0; i < 2; i++)
            {
                if (i == 0)
                {
                    x_1 = Total_x_u + coverExtWall + barDiameter / 2;
                    x_4 = x_3 = x_2 = x_1;
                }
                else
                {
                    x_1 = Total_x_l - coverExtWall - barDiameter / 2;
                    x_4 = x_3 = x_2 = x_1;
                }
                
                // Covered y length at this wall's bar line, computed as in CornerBars; the
                // midpoint and the count both follow from it.
                double Dif = LeftHaunchLowLimit1 + x_1 * Math.Tan(LeftSkew * Math.PI / 180) - x_1 * Math.Tan(RightSkew * Math.PI / 180);
                Dif = Dif - x_coverlongbars - y_coverlongbars;
                y_1 = (Dif) / 2 + x_1 * Math.Tan(RightSkew * Math.PI / 180) + x_coverlongbars;
                y_4 = y_3 = y_2 = y_1;
                // The (int) cast truncates, unlike Convert.ToInt32 elsewhere. Example: 100/12 +
                // 0.9 = 9.23 gives 9, and 95.9/12 + 0.9 = 8.89 gives 8. An odd 9 starts both
                // sequences on the midpoint and runs ceil(9/2) = 5 passes.
                int Spacing_x = (int)((Dif) / Spacing + 0.9);
                if (Math.IEEERemainder(Spacing_x, 2) == 0)
                {
                    y_1 = y_2 = y_1 + Spacing / 2;
                    y_3 = y_4 = y_3 - Spacing / 2;
                }
                for (int indx = 1; indx <= Math.Ceiling(Spacing_x / 2.0); indx++)
                {
                    bar = Mesh.CreateCylinder(barDiameter / 2, new Point3D(x_1, y_1, z_4), new Point3D(x_2, y_2, z_3), 8);
                    bars.Add(bar.Clone() as Entity);
                    bar = Mesh.CreateCylinder(barDiameter / 2, new Point3D(x_3, y_3, z_4), new Point3D(x_4, y_4, z_3), 8);
                    bars.Add(bar.Clone() as Entity);
                    y_1 = y_2 = y_1 + Spacing;
                    y_3 = y_4 = y_3 - Spacing;
                }
            }
            return bars;
        }

        /// <summary>
        /// Uses the same layout as WallExtBars, but the bars run from coverExtWall above the base
        /// to coverExtWall below the full top, including the top slab, and special = false drops
        /// one from the count.
        /// </summary>
        public static EntityList WallExtBarsMesh(
            double barDiameter, 
            double Spacing, 
            double LeftSkew, 
            double RightSkew, 
            double ClearHeight, 
            double ClearSpan,
            int NumberOfBoxes, 
            double ExtWallThickness, 
            double IntWallThickness, 
            double TopSlabThickness, 
            double BotSlabThickness, 
            double BarrelLength, 
            double coverExtWall, 
            double coverlongbars, 
            bool BottomSlab,
            bool? special = null)
        {
            double x_1, x_2, x_3, x_4, y_1, y_2, y_3, y_4, z_3, z_4;
            Mesh bar;
            EntityList bars = new EntityList();

            if (barDiameter == 0) return bars;
            double Total_x_u = 0;
            double Total_x_l = 2 * ExtWallThickness +
                ClearSpan + (NumberOfBoxes - 1) * (IntWallThickness + ClearSpan);
            double Left_x_u = ExtWallThickness;

            double Right_x_u = ExtWallThickness + ClearSpan;

            double LeftHaunchLowLimit1 = (ClearSpan / 2 + ExtWallThickness) * Math.Tan(RightSkew * Math.PI / 180) + BarrelLength - (ClearSpan / 2 + ExtWallThickness) * Math.Tan(LeftSkew * Math.PI / 180);
            double LeftHaunchUpLimit1 = LeftHaunchLowLimit1 + Total_x_l * Math.Tan(LeftSkew * Math.PI / 180);
            double RightHaunchUpLimit1 = Total_x_l * Math.Tan(RightSkew * Math.PI / 180);

            double Total_z_u = ClearHeight + TopSlabThickness + BotSlabThickness;
            double LeftHaunchLowLimit2 = ClearHeight + BotSlabThickness;
            double Total_z_u0 = BotSlabThickness;

            // Example: BotSlab 12, ClearHeight 96, TopSlab 12 and coverExtWall 2 give bars from z
            // = 2 to z = 118.
            z_4 = Total_z_u - coverExtWall;
            z_3 = coverExtWall;
            double x_coverlongbars = coverlongbars / Math.Cos(Math.Abs(RightSkew * Math.PI / 180));
            double y_coverlongbars = coverlongbars / Math.Cos(Math.Abs(LeftSkew * Math.PI / 180));
            for (int i = 0; i < 2; i++)
            {
                if (i == 0)
                {
                    x_1 = Total_x_u + coverExtWall + barDiameter / 2;
                    x_4 = x_3 = x_2 = x_1;
                }
                else
                {
                    x_1 = Total_x_l - coverExtWall - barDiameter / 2;
                    x_4 = x_3 = x_2 = x_1;
                }
                double Dif = LeftHaunchLowLimit1 + x_1 * Math.Tan(LeftSkew * Math.PI / 180) - x_1 * Math.Tan(RightSkew * Math.PI / 180);
                Dif = Dif - x_coverlongbars - y_coverlongbars;
                
                y_1 = (Dif) / 2 + x_1 * Math.Tan(RightSkew * Math.PI / 180) + x_coverlongbars;
                y_4 = y_3 = y_2 = y_1;
                int Spacing_x = (int)((Dif) / Spacing + 0.9);
                if (special == false)
                    Spacing_x -= 1;
                if (Math.IEEERemainder(Spacing_x, 2) == 0)
                {
                    y_1 = y_2 = y_1 + Spacing / 2;
                    y_3 = y_4 = y_3 - Spacing / 2;
                }
                for (int indx = 1; indx <= Math.Ceiling(Spacing_x / 2.0); indx++)
                {
                    bar = Mesh.CreateCylinder(barDiameter / 2, new Point3D(x_1, y_1, z_4), 
                        new Point3D(x_2, y_2, z_3), 8);
                    bars.Add(bar.Clone() as Entity);
                    bar = Mesh.CreateCylinder(barDiameter / 2, new Point3D(x_3, y_3, z_4), 
                        new Point3D(x_4, y_4, z_3), 8);
                    bars.Add(bar.Clone() as Entity);
                    y_1 = y_2 = y_1 + Spacing;
                    y_3 = y_4 = y_3 - Spacing;
                }
            }
            return bars;
        }

        /// <summary>
        /// Draws vertical bars at both sides of every cell, coverIntWall plus half a bar outside
        /// each clear face, inside the wall. Between cells, one cell's right bars and the next
        /// cell's left bars fall on the two sides of the same interior wall. Heights run from 3
        /// above the soffit down to 3 below the slab top, or down to z = 3 without a bottom slab.
        /// </summary>
        public static EntityList WallIntBars(
            double barDiameter, 
            double Spacing, 
            double LeftSkew, 
            double RightSkew, 
            double ClearHeight, 
            double ClearSpan, 
            int NumberOfBoxes, 
            double ExtWallThickness, 
            double IntWallThickness,
            double TopSlabThickness, 
            double BotSlabThickness, 
            double BarrelLength, 
            double coverIntWall,
            double coverlongbars, 
            bool BottomSlab,
            bool? special = null)
        {
            double x_1, x_2, x_3, x_4, y_1, y_2, y_3, y_4, z_3, z_4;
            Mesh bar;
            EntityList bars = new EntityList();

            if (barDiameter == 0) return bars;
            double Total_x_l = 2 * ExtWallThickness +
                ClearSpan + (NumberOfBoxes - 1) * (IntWallThickness + ClearSpan);

            double Left_x_u = ExtWallThickness;

            double Right_x_u = ExtWallThickness + ClearSpan;

            double LeftHaunchLowLimit1 = (ClearSpan / 2 + ExtWallThickness) * Math.Tan(RightSkew * Math.PI / 180) + BarrelLength - (ClearSpan / 2 + ExtWallThickness) * Math.Tan(LeftSkew * Math.PI / 180);
            double LeftHaunchUpLimit1 = LeftHaunchLowLimit1 + Total_x_l * Math.Tan(LeftSkew * Math.PI / 180);
            double RightHaunchUpLimit1 = Total_x_l * Math.Tan(RightSkew * Math.PI / 180);

            double LeftHaunchLowLimit2 = ClearHeight + BotSlabThickness;
            double Total_z_u0 = BotSlabThickness;

            z_4 = LeftHaunchLowLimit2 + 3;
            if (BottomSlab)
                z_3 = Total_z_u0 - 3;
            else
                z_3 = 3;

            double x_coverlongbars = coverlongbars / Math.Cos(Math.Abs(RightSkew * Math.PI / 180));
            double y_coverlongbars = coverlongbars / Math.Cos(Math.Abs(LeftSkew * Math.PI / 180));
            for (int ibox = 0; ibox < NumberOfBoxes; ibox++)
            {
                for (int i = 0; i < 2; i++)
                {
                    if (i == 0)
                    {
                        x_1 = Left_x_u - coverIntWall - barDiameter / 2;
                        x_4 = x_3 = x_2 = x_1;
                    }
                    else
                    {
                        x_1 = Right_x_u + coverIntWall + barDiameter / 2;
                        x_4 = x_3 = x_2 = x_1;

                    }

                    double Dif = LeftHaunchLowLimit1 + x_1 * Math.Tan(LeftSkew * Math.PI / 180) - x_1 * Math.Tan(RightSkew * Math.PI / 180);
                    Dif = Dif - x_coverlongbars - y_coverlongbars;

                    y_1 = (Dif) / 2 + x_1 * Math.Tan(RightSkew * Math.PI / 180) + x_coverlongbars;
                    y_4 = y_3 = y_2 = y_1;
                    // The count here is Dif/Spacing rounded to nearest, with no +1 or +0.9.
                    // Example: 196/12 = 16.33 gives 16, which is even, so no bar sits on the
                    // midpoint.
                    int Spacing_x = System.Convert.ToInt32((Dif) / Spacing);
                    if (special == false)
                        Spacing_x -= 1;
                    if (Math.IEEERemainder(Spacing_x, 2) == 0)
                    {
                        y_1 = y_2 = y_1 + Spacing / 2;
                        y_3 = y_4 = y_3 - Spacing / 2;
                    }
                    for (int indx = 1; indx <= Math.Ceiling(Spacing_x / 2.0); indx++)
                    {
                        bar = Mesh.CreateCylinder(barDiameter / 2, new Point3D(x_1, y_1, z_4),
                            new Point3D(x_2, y_2, z_3), 8);
                        bars.Add(bar.Clone() as Entity);
                        bar = Mesh.CreateCylinder(barDiameter / 2, new Point3D(x_3, y_3, z_4), 
                            new Point3D(x_4, y_4, z_3), 8);
                        bars.Add(bar.Clone() as Entity);
                        y_1 = y_2 = y_1 + Spacing;
                        y_3 = y_4 = y_3 - Spacing;
                    }
                }
                Left_x_u += IntWallThickness + ClearSpan;

                Right_x_u += IntWallThickness + ClearSpan;
            }
            return bars;
        }

        /// <summary>
        /// Draws horizontal bars running along y in the two exterior walls, set coverExtWall +
        /// MainSize + half a bar in from each outer face. Each bar runs from the far face less
        /// cover to the near face plus cover at its x. Levels are spread up and down in mirrored
        /// pairs from the midpoint between the two slab mid-depths.
        /// </summary>
        public static EntityList WallLongExtBars(
            double barDiameter, 
            double Spacing, 
            double MainSize, 
            double LeftSkew, 
            double RightSkew, 
            double ClearHeight, 
            double ClearSpan, 
            int NumberOfBoxes, 
            double ExtWallThickness, 
            double IntWallThickness, 
            double TopSlabThickness, 
            double BotSlabThickness,
            double BarrelLength, 
            double coverExtWall, 
            double coverlongbars,
            bool? special = null)
        {
            double x_1, x_2, y_2, z_1, z_2, z_3, z_4;
            Mesh bar;
            EntityList bars = new EntityList();

            if (barDiameter == 0) return bars;
            double Total_x_u = 0;
            double Total_x_l = 2 * ExtWallThickness +
                ClearSpan + (NumberOfBoxes - 1) * (IntWallThickness + ClearSpan);

            double Left_x_u = ExtWallThickness;

            double Right_x_u = ExtWallThickness + ClearSpan;

            double LeftHaunchLowLimit1 = (ClearSpan / 2 + ExtWallThickness) * Math.Tan(RightSkew * Math.PI / 180) + BarrelLength - (ClearSpan / 2 + ExtWallThickness) * Math.Tan(LeftSkew * Math.PI / 180);
            double LeftHaunchUpLimit1 = LeftHaunchLowLimit1 + Total_x_l * Math.Tan(LeftSkew * Math.PI / 180);
            double RightHaunchUpLimit1 = Total_x_l * Math.Tan(RightSkew * Math.PI / 180);

            double LeftHaunchLowLimit2 = ClearHeight + BotSlabThickness;
            double Total_z_u0 = BotSlabThickness;

            double x_coverlongbars = coverlongbars / Math.Cos(Math.Abs(RightSkew * Math.PI / 180));
            double y_coverlongbars = coverlongbars / Math.Cos(Math.Abs(LeftSkew * Math.PI / 180));
            for (int i = 0; i < 2; i++)
            {
                double var;
                if (i == 0)
                {
                    x_1 = Total_x_u + coverExtWall + MainSize + barDiameter / 2;
                    var = x_1;
                }
                else
                {
                    x_1 = Total_x_l - coverExtWall - MainSize - barDiameter / 2;
                    var = x_1;
                }


                // x_2 holds a y value here: the far-face end of the bar. The cylinder ends are
                // (x_1, x_2, z) and (var, y_2, z), and var equals x_1, so each bar runs parallel
                // to the y axis.
                x_2 = LeftHaunchLowLimit1 + x_1 * Math.Tan(LeftSkew * Math.PI / 180) - y_coverlongbars;
                y_2 = x_1 * Math.Tan(RightSkew * Math.PI / 180) + x_coverlongbars;

                // Dif is the height between the slab mid-depths, and the levels start halfway up
                // it. Example: BotSlab 12, TopSlab 12, ClearHeight 96 give Dif 108 and a start at
                // 60. With Spacing 12 the count is 9, odd, so levels go up 60, 72, 84, 96, 108 and
                // down 60, 48, 36, 24, 12.
                double Dif = ClearHeight + TopSlabThickness / 2 + BotSlabThickness / 2;
               
                z_1 = Dif / 2 + BotSlabThickness / 2;
                z_2 = z_1;
                z_4 = z_3 = z_1;
                int Spacing_x = System.Convert.ToInt32((Dif) / Spacing);
                if (special == false)
                    Spacing_x -= 1;
                if (Math.IEEERemainder(Spacing_x, 2) == 0)
                {
                    z_1 = z_2 = z_1 + Spacing / 2;
                    z_4 = z_3 = z_3 - Spacing / 2;
                }
                for (int indx = 1; indx <= Math.Ceiling(Spacing_x / 2.0); indx++)
                {
                    bar = Mesh.CreateCylinder(barDiameter / 2, new Point3D(x_1, x_2, z_1), 
                        new Point3D(var, y_2, z_2), 8);
                    bars.Add(bar.Clone() as Entity);
                    bar = Mesh.CreateCylinder(barDiameter / 2, new Point3D(x_1, x_2, z_4), 
                        new Point3D(var, y_2, z_3), 8);
                    bars.Add(bar.Clone() as Entity);
                    z_1 = z_2 = z_1 + Spacing;
                    z_4 = z_3 = z_3 - Spacing;
                }
            }
            return bars;
        }
        
        /// <summary>
        /// Draws the same horizontal bars at each side of every cell, set coverIntWall + MainbarDia
        /// + half a bar outside each clear face. special = true moves them one more MainbarDia into
        /// the wall, and special = false drops one from the count.
        /// </summary>
        public static EntityList WallLongIntBars(
            double barDiameter, 
            double Spacing, 
            double MainbarDia, 
            double LeftSkew, 
            double RightSkew, 
            double ClearHeight, 
            double ClearSpan, 
            int NumberOfBoxes, 
            double ExtWallThickness, 
            double IntWallThickness, 
            double TopSlabThickness, 
            double BotSlabThickness,
            double BarrelLength, 
            double coverIntWall,
            double coverlongbars,
            bool? special = null)
        {
            double x_1, x_2, y_2, z_1, z_2, z_3, z_4;
            Mesh bar;
            EntityList bars = new EntityList();

            if (barDiameter == 0) return bars;
            double Total_x_l = 2 * ExtWallThickness +
                ClearSpan + (NumberOfBoxes - 1) * (IntWallThickness + ClearSpan);

            double Left_x_u = ExtWallThickness;
            double Right_x_u = ExtWallThickness + ClearSpan;

            double LeftHaunchLowLimit1 = (ClearSpan / 2 + ExtWallThickness) * Math.Tan(RightSkew * Math.PI / 180) + BarrelLength - (ClearSpan / 2 + ExtWallThickness) * Math.Tan(LeftSkew * Math.PI / 180);
            double LeftHaunchUpLimit1 = LeftHaunchLowLimit1 + Total_x_l * Math.Tan(LeftSkew * Math.PI / 180);
            double RightHaunchUpLimit1 = Total_x_l * Math.Tan(RightSkew * Math.PI / 180);

            double LeftHaunchLowLimit2 = ClearHeight + BotSlabThickness;
            double Total_z_u0 = BotSlabThickness;

          
            double x_coverlongbars = coverlongbars / Math.Cos(Math.Abs(RightSkew * Math.PI / 180));
            double y_coverlongbars = coverlongbars / Math.Cos(Math.Abs(LeftSkew * Math.PI / 180));
            for (int ibox = 0; ibox < NumberOfBoxes; ibox++)
            {
                for (int i = 0; i < 2; i++)
                {
                    double var;
                    if (i == 0)
                    {
                        x_1 = Left_x_u - coverIntWall - MainbarDia - barDiameter / 2;
                        if (special == true)
                            x_1 -= MainbarDia;
                        var = x_1;
                    }
                    else
                    {
                        x_1 = Right_x_u + coverIntWall + MainbarDia + barDiameter / 2;
                        if (special == true)
                            x_1 += MainbarDia;
                        var = x_1;
                    }


                    x_2 = LeftHaunchLowLimit1 + x_1 * Math.Tan(LeftSkew * Math.PI / 180) - y_coverlongbars;
                    y_2 = x_1 * Math.Tan(RightSkew * Math.PI / 180) + x_coverlongbars;

                    double Dif = ClearHeight + TopSlabThickness / 2 + BotSlabThickness / 2;

                    // Dif/2 + BotSlabThickness - BotSlabThickness/2 equals Dif/2 +
                    // BotSlabThickness/2, the same starting level as in WallLongExtBars.
                    z_1 = Dif / 2 + BotSlabThickness - BotSlabThickness / 2;
                    z_2 = z_1;
                    z_4 = z_3 = z_1;
                    int Spacing_x = System.Convert.ToInt32((Dif) / Spacing);
                    if (special == false)
                        Spacing_x -= 1;
                    if (Math.IEEERemainder(Spacing_x, 2) == 0)
                    {
                        z_1 = z_2 = z_1 + Spacing / 2;
                        z_4 = z_3 = z_3 - Spacing / 2;
                    }
                    for (int indx = 1; indx <= Math.Ceiling(Spacing_x / 2.0); indx++)
                    {
                        bar = Mesh.CreateCylinder(barDiameter / 2, 
                            new Point3D(x_1, x_2, z_1), new Point3D(var, y_2, z_2), 8);
                        bars.Add(bar.Clone() as Entity);
                        bar = Mesh.CreateCylinder(barDiameter / 2, 
                            new Point3D(x_1, x_2, z_4), new Point3D(var, y_2, z_3), 8);
                        bars.Add(bar.Clone() as Entity);
                        z_1 = z_2 = z_1 + Spacing;
                        z_4 = z_3 = z_3 - Spacing;
                    }
                }
                Left_x_u += IntWallThickness + ClearSpan;
                Right_x_u += IntWallThickness + ClearSpan;
            }
            return bars;
        }
    }
}

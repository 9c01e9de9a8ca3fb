/*
 * Renders a retaining-wall cross-section and its reinforcing bars in an Eyeshot viewport hosted by
 * this user control, either as a flat, dimensioned section (Draw2D) or as a model extruded 10
 * units into −Z (Draw3D). Both drawing methods clear the viewport's entities and layers, add named
 * layers again, and turn the wall, front-fill and back-fill polygons into planar meshes before
 * adding bars described as lists of LineSegment. Bar centerlines come from BarPath or DrawRebar,
 * which join straight pieces with bends split into short lines; Draw3D sweeps a circle along the
 * BarPath curve and clones the solid through the depth, while Draw2D uses DrawRebar's quad meshes
 * plus discs for bars seen end-on. Draw2D does nothing until OnLoad has set the loaded flag, and
 * it multiplies every coordinate by a scale of 12 so that FeetToString can read each LinearDim
 * distance as inches.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;

using static Renledex.Reinforcement.Rebar;
using Renledex.Geometry;
using Renledex.Foundation;
using Renledex.LinAlg;

using Line = devDept.Eyeshot.Entities.Line;
using Circle = devDept.Eyeshot.Entities.Circle;
using Arc = devDept.Eyeshot.Entities.Arc;
using Region = devDept.Eyeshot.Entities.Region;
using Plane = devDept.Geometry.Plane;
using Point2D = devDept.Geometry.Point2D;
using Point3D = devDept.Geometry.Point3D;
using Vector = Renledex.LinAlg.Vector;
using Edge = Renledex.Geometry.Edge;

namespace myEye
{
    public partial class EyeShot : UserControl
    {
        #region Constructors
        /// <summary>
        /// Public reference to the designer's viewportLayout1; the constructor assigns it, and
        /// Draw2D, Draw3D and any caller configure and fill the viewport only through this field.
        /// </summary>
        public ViewportLayout eyeShot;

        /// <summary>
        /// Creates the designer viewport and applies starting view settings: toolbar on, no shadows
        /// or planar reflections, grid and origin symbol hidden. These are only defaults, because
        /// Draw2D and Draw3D each reset the toolbar, navigation and view on every call.
        /// </summary>
        public EyeShot()
        {
            InitializeComponent();

            // Has to follow InitializeComponent, which is what creates viewportLayout1; before
            // that call the field is null.
            eyeShot = viewportLayout1;

            // The cast on the next line requires the Rendered settings object to be a
            // DisplayModeSettingsShaded, otherwise it throws InvalidCastException.
            eyeShot.ToolBar.Visible = true;
            ((DisplayModeSettingsShaded)eyeShot.Rendered).ShadowMode = shadowType.None;
            eyeShot.Rendered.PlanarReflections = false;

            // The grid and origin symbol stay hidden from here on; Draw3D changes the grid's
            // AutoSize and Step but never sets it visible again.
            eyeShot.Grid.Visible = false;
            eyeShot.OriginSymbol.Visible = false;

            eyeShot.Unlock("YOUR-EYESHOT-LICENSE-KEY");


        }
        #endregion

        #region methods

        /// <summary>
        /// Builds a bar centerline as one CompositeCurve from consecutive path segments. Every
        /// segment except the last is trimmed back by d at its end and joined to the next by a bend
        /// of radius Rc/24, stored as about 20 short lines; the last segment runs straight to its
        /// own end point. A one-segment path therefore returns a single Line, which is how Draw3D
        /// uses it for straight bars.
        /// </summary>
        public CompositeCurve BarPath(int barSize, List<LineSegment> path)
        {
            List<ICurve> crv = new List<ICurve>();

            // the final bar path is a composite curve consisting of pieced together lines and 1/4 arcs
            for (int i = 0; i < path.Count; i++)
            {
                // Only path[0] supplies a start point; each later piece starts at the last point
                // already added, the far end of the previous bend, so path[i].pts[0] for i > 0 is
                // read only to get a direction.
                Point3D start;
                if (i == 0)
                    start = new Point3D(path[i].pts[0].X, path[i].pts[0].Y, path[i].pts[0].Z);
                else
                    start = crv.Last().EndPoint;

                Point3D end; // end Point3D of line or beginning of arc

                // The last segment gets no bend and is not trimmed, so the bar ends exactly at the
                // last segment's pts[1].
                if (i == path.Count - 1) // last one
                {
                    end = new Point3D(path[i].pts[1].X, path[i].pts[1].Y, path[i].pts[1].Z);
                    crv.Add(new Line(start, end));
                    continue;
                }

                // Rc = adjustment from centerline of bar to rebar line
                double Rc = Renledex.Reinforcement.Rebar.UScustomary.BendDiameter(barSize);

                // determine angle between two lines that make up elevation view of rebar
                Vector vLine = new Vector(3);
                Vector vNextLine = new Vector(3);
                // Direction vectors are the raw differences pts[1] − pts[0] of this segment and
                // the next, read through the coor.data arrays of both points.
                for (int j = 0; j < 3; j++)
                { vLine.data[j] = path[i].pts[1].coor.data[j] - path[i].pts[0].coor.data[j];
                    vNextLine.data[j] = path[i + 1].pts[1].coor.data[j] - path[i + 1].pts[0].coor.data[j]; }
                vLine.Normalize();
                vNextLine.Normalize();
                // angle is the turn between the two unit directions, in 0..π. The d on the next
                // line equals Rc/24 · tan(angle/2): a right-angle turn gives d = Rc/24, while two
                // segments continuing in a straight line give angle 0 and d = 0.
                double angle = Math.Acos(vLine.Dot(ref vNextLine));

                // length to subtract from end of way line segment to create the bend
                double d = Rc / 24d / Math.Tan(Math.PI - angle / 2d - Math.PI / 2d);

                // adjustment on current line
                double deltaX = d * Math.Cos(Math.Atan(path[i + 1].SlopeY()));
                // Each segment's direction is taken as Math.Atan of its SlopeY, which lies
                // strictly between −π/2 and π/2, so the cosine is positive and the X part of every
                // pull-back has the sign of d. ps is path[i].pts[1] moved back by d along the next
                // segment's angle and is later passed to the Arc as its end point.
                double deltaY = d * Math.Sin(Math.Atan(path[i + 1].SlopeY()));

                // temporary variable to record the center of bend
                Point3D ps = new Point3D(path[i].pts[1].X - deltaX, path[i].pts[1].Y - deltaY, path[i].pts[1].Z);

                // adjustment on line before bend
                deltaX = d * Math.Cos(Math.Atan(path[i].SlopeY()));
                // The same pull-back along this segment's own angle gives end, where the straight
                // part stops and the bend starts.
                deltaY = d * Math.Sin(Math.Atan(path[i].SlopeY()));

                // finalize currrent line (end and pieced together, end needs to consider end of bend)
                end = new Point3D(path[i].pts[1].X - deltaX, path[i].pts[1].Y - deltaY, path[i].pts[1].Z);
                
                // center of rebar circle cross section
                Point3D pc = new Point3D(ps.X + (Rc / 24d * Math.Sin(Math.Atan(path[i + 1].SlopeY()))), ps.Y + (Rc / 24d * Math.Cos(Math.Atan(path[i + 1].SlopeY()))), end.Z);

                // The straight part is added before its bend pieces, keeping crv in path order, so
                // crv.Last() on the next pass is the bend's final piece.
                crv.Add(new Line(start, end));
                
                // The Arc is built from center pc, start point end and end point ps; pc lies Rc/24
                // from ps, offset by (sin θ, cos θ) of the next segment's angle θ, and all three
                // points share the Z of path[i].pts[1], so the bend stays in that plane.
                Arc bend = new Arc(pc, end, ps);
                bend.Center = pc;

                // break arc into 20 lines
                Point3D[] pts = bend.GetPointsByLength(bend.Length() / 20d);
                List<ICurve> paths = new List<ICurve>();
                // Splitting by a twentieth of the length gives about 21 points; each consecutive
                // pair becomes one Line, so the bend enters crv as about 20 straight pieces.
                for(int z=0; z<pts.Length-1; z++)
                {
                    paths.Add(new Line(pts[z], pts[z + 1]));
                }
                foreach (ICurve curve in paths)
                { crv.Add(curve); }
            }
            // The pieces are in order: first straight part, its bend lines, next straight part,
            // and so on, ending with the untrimmed last segment.
            return new CompositeCurve(crv);
        }


        /// <summary>
        /// Draws the wall's flat cross-section in top view with optional fills, dimensions and
        /// bars, replacing whatever the viewport held. Every coordinate is multiplied by scale = 12
        /// before display, so a wall length L appears as 12·L and each LinearDim.Distance is handed
        /// to FeetToString as inches; with US false it is first multiplied by 0.0254. Each
        /// Layers.Add precedes the Entities.Add that names that layer.
        /// </summary>
        public void Draw2D(RetainingWall wall, bool front, bool back, bool frontDim, bool backDim, bool wallDim, bool st, bool stemflex, bool footflex, bool US)
        {
            // Returns without drawing until OnLoad has set loaded, so calls made before the
            // control is loaded leave the viewport unchanged.
            if (!loaded) return;
            // the unit scales
            double unit_conversion = 1;
            // With US false, 0.0254 turns the inch values into meters: a 30-unit dimension becomes
            // 0.762 and prints as 0.76m.
            if(!US)
            {
                unit_conversion = 0.0254; // m
            }

            // disable/enable some eyeshot functions
            eyeShot.CoordinateSystemIcon.Visible = false;
            // Rotation, panning, toolbar, view cube and axis icon are switched off and the view is
            // fixed to Top with Z up, so the section stays flat on screen; Draw3D switches
            // rotation and panning back on.
            eyeShot.Rotate.Enabled = false;
            eyeShot.Pan.Enabled = false;
            eyeShot.ToolBar.Visible = false;
            eyeShot.ViewCubeIcon.Visible = false;
            eyeShot.OrientationMode = orientationType.UpAxisZ;
            eyeShot.SetView(viewType.Top);
            // Clearing entities and then layers discards everything from the previous Draw2D or
            // Draw3D call; each layer used below is added again before anything is placed on it.
            eyeShot.Entities.Clear();

            eyeShot.Layers.Clear();

            // size up the retaining wall graphic
            double scale = 12;
            // layer controlling retaining wall design and graphic
            Color layWall = Color.FromArgb(125, 128, 128, 128);

            #region dimensions
            // The three dimension layers are always created, even when the matching dimension
            // flags are false, so their names exist for every later Entities.Add.
            eyeShot.Layers.Add(new Layer("Wall Dimensions"));
            eyeShot.Layers.Add(new Layer("Frontfill Dimensions"));
            eyeShot.Layers.Add(new Layer("Backfill Dimensions"));
            #endregion

            #region retaining wall graphic
            // The polygon's edges are copied as 2D lines in their stored order, so the outline
            // follows the polygon's edge order; Z is dropped.
            List<Line> lines = new List<Line>();

            foreach(Edge edge in wall.crossSection.polygon.edges)
            {
                lines.Add(new Line(edge.pts[0].X, edge.pts[0].Y, edge.pts[1].X, edge.pts[1].Y));
            }
            CompositeCurve cc = new CompositeCurve(lines);

            Mesh shapetop = Mesh.CreatePlanar((ICurve)cc, null, 0, Mesh.natureType.Plain);
            shapetop.FlipNormal();

            eyeShot.Layers.Add("Wall", layWall);
            // Scaling about the origin by 12 in all axes puts the wall mesh in the same frame as
            // the dimensions and bar meshes; the mesh stays at z = 0.
            shapetop.Scale(new Vector3D(scale, scale, scale));
            eyeShot.Entities.Add(shapetop, "Wall");
            #endregion

            #region fill graphic (if present)
            Color layFill = Color.FromArgb(125, 139, 69, 19);
            if (front)
            {
                // Front fill is drawn only when there is a toe (lengthToe ≠ 0) and the burial
                // depth exceeds the footing thickness; otherwise neither the mesh nor the
                // Frontfill layer is added. lines is cleared first because it still holds the wall
                // edges.
                if (wall.lengthToe != 0 && wall.depthBurial > wall.thicknessFoot)
                {
                    lines.Clear();

                    foreach (Edge edge in wall.frontFill.polygon.edges)
                    {
                        lines.Add(new Line(edge.pts[0].X, edge.pts[0].Y, edge.pts[1].X, edge.pts[1].Y));
                    }
                    cc = new CompositeCurve(lines);

                    Mesh shapetopfill = Mesh.CreatePlanar((ICurve)cc, null, 0, Mesh.natureType.Plain);
                    shapetopfill.FlipNormal();

                    eyeShot.Layers.Add("Frontfill", layFill);
                    shapetopfill.Scale(new Vector3D(scale, scale, scale));
                    eyeShot.Entities.Add(shapetopfill, "Frontfill");
                }
            }
            if(back)
            {
                // Back fill needs a heel and a backfill depth above 1e-6, a tolerance that treats
                // tiny depths as none.
                if (wall.lengthHeel != 0 && wall.depthBackfill > 0.000001)
                {
                    lines.Clear();

                    foreach (Edge edge in wall.backFill.polygon.edges)
                    {
                        lines.Add(new Line(edge.pts[0].X, edge.pts[0].Y, edge.pts[1].X, edge.pts[1].Y));
                    }
                    cc = new CompositeCurve(lines);

                    Mesh shapetopfill = Mesh.CreatePlanar((ICurve)cc, null, 0, Mesh.natureType.Plain);
                    shapetopfill.FlipNormal();

                    eyeShot.Layers.Add("Backfill", layFill);
                    shapetopfill.Scale(new Vector3D(scale, scale, scale));
                    eyeShot.Entities.Add(shapetopfill, "Backfill");
                }
            }
            #endregion

            #region dimensioning
            // Drawing constants in scaled units: text 2.4 high, and each dimension offset
            // 0.75·scale = 9.
            double textHeight = 2.4;
            double dimLength = scale * 0.75;
            double dimLength2 = scale * 0.75;
            double offsetFactor = 2;

            // Each dimension fills dimPoints with four points: [0] and [2] are the measured ends
            // and [1], [3] those ends pushed out to the dimension line. Most LinearDims measure
            // [0] to [2] and put their text at the X midpoint of [0], [2] and the Y midpoint of
            // [1], [3]; later dimensions skip a Distance of exactly 0, the first three do not.
            List<Point3D> dimPoints;
            #region wall
            if (wallDim)
            {
                #region toe flat dimensioning
                // Toe length measured from the origin along X, text 9 below the base at y = −9.
                dimPoints = new List<Point3D>();
                dimPoints.Add(new Point3D(0, 0, 0));
                dimPoints.Add(new Point3D(0, -dimLength, 0));
                dimPoints.Add(new Point3D(scale * wall.lengthToe, 0));
                dimPoints.Add(new Point3D(scale * wall.lengthToe, 0 - dimLength));
                LinearDim dimToe = new LinearDim(new Plane(new Vector3D(0, 0, 1)), dimPoints[0], dimPoints[2],
                    new Point2D(scale * wall.lengthToe / 2, -dimLength), textHeight);
                dimToe.TextOverride = FeetToString(dimToe.Distance*unit_conversion,US);
                eyeShot.Entities.Add(dimToe, "Wall Dimensions");
                #endregion

                #region wall base width
                dimPoints = new List<Point3D>();
                dimPoints.Add(new Point3D(0, 0, 0));
                // Total base width uses offset dimLength + dimLength2 = 18, so its text sits at y
                // = −18, one row below the toe dimension.
                dimPoints.Add(new Point3D(0, -dimLength2 - dimLength, 0));
                dimPoints.Add(new Point3D(scale * wall.widthTotal, 0));
                dimPoints.Add(new Point3D(scale * wall.widthTotal, -dimLength2 - dimLength));
                LinearDim dimwidthTotalLength = new LinearDim(new Plane(new Vector3D(0, 0, 1)), dimPoints[0], dimPoints[2],
                    new Point2D((dimPoints[0].X + dimPoints[2].X) / 2, (dimPoints[1].Y + dimPoints[3].Y) / 2), textHeight);
                dimwidthTotalLength.TextOverride = FeetToString(dimwidthTotalLength.Distance*unit_conversion,US);
                eyeShot.Entities.Add(dimwidthTotalLength, "Wall Dimensions");
                #endregion

                #region stem height
                dimPoints = new List<Point3D>();
                // Measures thicknessStem horizontally along the top line y = scale·heightTotal,
                // starting at x = scale·(lengthToe + DeltaToe), with its text 9 above.
                dimPoints.Add(new Point3D(scale * (wall.lengthToe + wall.DeltaToe), scale * wall.heightTotal, 0));
                dimPoints.Add(new Point3D(scale * (wall.lengthToe + wall.DeltaToe), scale * wall.heightTotal + dimLength, 0));
                dimPoints.Add(new Point3D(scale * (wall.lengthToe + wall.DeltaToe + wall.thicknessStem), scale * wall.heightTotal));
                dimPoints.Add(new Point3D(scale * (wall.lengthToe + wall.DeltaToe + wall.thicknessStem), scale * wall.heightTotal + dimLength));
                LinearDim dimHeightStem = new LinearDim(new Plane(new Vector3D(0, 0, 1)), dimPoints[0], dimPoints[2],
                    new Point2D((dimPoints[0].X + dimPoints[2].X) / 2, (dimPoints[1].Y + dimPoints[3].Y) / 2), textHeight);
                dimHeightStem.TextOverride = FeetToString(dimHeightStem.Distance*unit_conversion,US);
                eyeShot.Entities.Add(dimHeightStem, "Wall Dimensions");
                #endregion

                #region toe delta
                dimPoints = new List<Point3D>();
                // Spans DeltaToe from the end of the toe; its text is set at y = −1.6·dimLength =
                // −14.4, between the toe row and the width row.
                dimPoints.Add(new Point3D(scale * (wall.lengthToe), 0, 0));
                dimPoints.Add(new Point3D(scale * (wall.lengthToe), -dimLength, 0));
                dimPoints.Add(new Point3D(scale * (wall.lengthToe + wall.DeltaToe), 0, 0));
                dimPoints.Add(new Point3D(scale * (wall.lengthToe + wall.DeltaToe), -dimLength, 0));
                LinearDim dimDeltaToe = new LinearDim(new Plane(new Vector3D(0, 0, 1)), dimPoints[0], dimPoints[2],
                    new Point2D(scale * (2 * wall.lengthToe + wall.DeltaToe) / 2, -1.6 * dimLength), textHeight);
                dimDeltaToe.TextOverride = FeetToString(dimDeltaToe.Distance*unit_conversion,US);
                if (dimDeltaToe.Distance != 0)
                    { eyeShot.Entities.Add(dimDeltaToe, "Wall Dimensions"); }
                #endregion

                #region heel delta
                dimPoints = new List<Point3D>();
                // Heel-side offset: [1] is pushed 2·dimLength = 18 down and [3] only 9, so the
                // text lands at y = −13.5.
                dimPoints.Add(new Point3D(scale * (wall.widthTotal - wall.DeltaHeel - wall.lengthHeel), 0, 0));
                dimPoints.Add(new Point3D(scale * (wall.widthTotal - wall.DeltaHeel - wall.lengthHeel), -offsetFactor * dimLength, 0));
                dimPoints.Add(new Point3D(scale * (wall.widthTotal - wall.lengthHeel), 0, 0));
                dimPoints.Add(new Point3D(scale * (wall.widthTotal - wall.lengthHeel), -dimLength, 0));
                LinearDim dimDeltaHeel = new LinearDim(new Plane(new Vector3D(0, 0, 1)), dimPoints[0], dimPoints[2],
                    new Point2D((dimPoints[0].X + dimPoints[2].X) / 2, (dimPoints[1].Y + dimPoints[3].Y) / 2), textHeight);
                dimDeltaHeel.TextOverride = FeetToString(dimDeltaHeel.Distance*unit_conversion,US);
                if (dimDeltaHeel.Distance != 0)
                { eyeShot.Entities.Add(dimDeltaHeel, "Wall Dimensions"); }
                #endregion

                #region heel length
                // Heel length from widthTotal − lengthHeel to the right end of the base, text at y
                // = −9.
                dimPoints = new List<Point3D>();
                dimPoints.Add(new Point3D(scale * (wall.widthTotal - wall.lengthHeel), 0, 0));
                dimPoints.Add(new Point3D(scale * (wall.widthTotal - wall.lengthHeel), -dimLength, 0));
                dimPoints.Add(new Point3D(scale * wall.widthTotal, 0, 0));
                dimPoints.Add(new Point3D(scale * wall.widthTotal, -dimLength, 0));
                LinearDim dimHeelLength = new LinearDim(new Plane(new Vector3D(0, 0, 1)), dimPoints[0], dimPoints[2],
                    new Point2D((dimPoints[0].X + dimPoints[2].X) / 2, (dimPoints[1].Y + dimPoints[3].Y) / 2), textHeight);
                dimHeelLength.TextOverride = FeetToString(dimHeelLength.Distance*unit_conversion,US);
                if (dimHeelLength.Distance != 0)
                { eyeShot.Entities.Add(dimHeelLength, "Wall Dimensions"); }
                #endregion

                #region footing thickness
                // Footing thickness is laid out along X from (scale·widthTotal, 0) and then turned
                // a quarter turn counterclockwise about that point, so it runs up the right edge
                // to y = scale·thicknessFoot. The text at relative (t/2, −9) turns to (9, t/2), 9
                // units right of the wall.
                dimPoints = new List<Point3D>();
                dimPoints.Add(new Point3D(scale * wall.widthTotal, 0, 0));
                dimPoints.Add(new Point3D(scale * wall.widthTotal, -dimLength2, 0));
                dimPoints.Add(new Point3D(scale * (wall.widthTotal + wall.thicknessFoot), 0, 0));
                dimPoints.Add(new Point3D(scale * (wall.widthTotal + wall.thicknessFoot), -dimLength2, 0));
                LinearDim dimThicknessFoot = new LinearDim(new Plane(new Vector3D(0, 0, 1)), dimPoints[0], dimPoints[2],
                    new Point2D((dimPoints[0].X + dimPoints[2].X) / 2, (dimPoints[1].Y + dimPoints[3].Y) / 2), textHeight);
                dimThicknessFoot.TextOverride = FeetToString(dimThicknessFoot.Distance*unit_conversion,US);
                // TextOverride is set from Distance before the turn; rotating moves the dimension
                // but leaves its length unchanged.
                dimThicknessFoot.Rotate(Math.PI / 2, new Vector3D(0, 0, 1), dimPoints[0]);
                if (dimThicknessFoot.Distance != 0)
                { eyeShot.Entities.Add(dimThicknessFoot, "Wall Dimensions"); }
                #endregion

                #region wall height
                // After the same quarter turn the height dimension sits offset·dimLength2 right of
                // the wall: 18 normally, 27 when back fill is shown on a wall with a stem, away
                // from the back-fill width dimension, which also uses 18.
                double offset = 2;
                if(wall.heightStem>0 & back==true) { offset = 3; }
                dimPoints = new List<Point3D>();
                dimPoints.Add(new Point3D(scale * (wall.widthTotal), 0, 0));
                dimPoints.Add(new Point3D(scale * (wall.widthTotal), -offset * dimLength2, 0));
                // The far point adds heightTotal along X and sets Y to scale·(lengthHeel +
                // DeltaHeel); after the turn about [0] it lands at (scale·(widthTotal − lengthHeel
                // − DeltaHeel), scale·heightTotal).
                dimPoints.Add(new Point3D(scale * (wall.widthTotal + wall.heightTotal), scale * (wall.lengthHeel + wall.DeltaHeel), 0));
                dimPoints.Add(new Point3D(scale * (wall.widthTotal + wall.heightTotal), -offset * dimLength2, 0));
                LinearDim dimHeightTotal = new LinearDim(new Plane(new Vector3D(0, 0, 1)), dimPoints[0], dimPoints[2],
                    new Point2D((dimPoints[0].X + dimPoints[2].X) / 2, (dimPoints[1].Y + dimPoints[3].Y) / 2), textHeight);
                dimHeightTotal.TextOverride = FeetToString(dimHeightTotal.Distance*unit_conversion,US);
                dimHeightTotal.Rotate(Math.PI / 2, new Vector3D(0, 0, 1), dimPoints[0]);
                if (dimHeightTotal.Distance != 0)
                { eyeShot.Entities.Add(dimHeightTotal, "Wall Dimensions"); }
                #endregion
            }
                #endregion
            #endregion
            #region backfill dims

            // Back-fill dimensions need both the fill flag and its dimension flag.
            if (back & backDim)
            {
                #region backfill width (distance from left side of wall to back side)
                // The back-fill width is skipped only when wall dimensions are on and heightStem
                // is exactly 0. After the turn it runs up the right edge from the base to
                // heightTotal − heightStem, text 18 to the right.
                if (!wallDim||wall.heightStem!=0)
                {
                    dimPoints = new List<Point3D>();
                    dimPoints.Add(new Point3D(scale * wall.widthTotal, 0, 0));
                    dimPoints.Add(new Point3D(scale * wall.widthTotal, -2 * dimLength2, 0));
                    dimPoints.Add(new Point3D(scale * (wall.widthTotal + wall.heightTotal - wall.heightStem), 0, 0));
                    dimPoints.Add(new Point3D(scale * (wall.widthTotal + wall.heightTotal - wall.heightStem), -2 * dimLength2, 0));
                    LinearDim dimbackfillWidth = new LinearDim(new Plane(new Vector3D(0, 0, 1)), dimPoints[0], dimPoints[2],
                        new Point2D((dimPoints[0].X + dimPoints[2].X) / 2, (dimPoints[1].Y + dimPoints[3].Y) / 2), textHeight);
                    dimbackfillWidth.TextOverride = FeetToString(dimbackfillWidth.Distance * unit_conversion, US);
                    dimbackfillWidth.Rotate(Math.PI / 2, new Vector3D(0, 0, 1), dimPoints[0]);
                    if (dimbackfillWidth.Distance != 0)
                    { eyeShot.Entities.Add(dimbackfillWidth, "Backfill Dimensions"); }
                }
                #endregion

                #region backfill height (distance from left side of wall to about the bottom of where retaining wall stem ends)
                // Needs a nonzero heightStem. The points are laid out left of x = 0, and the
                // quarter turn about dimPoints[0] = (0, scale·heightTotal) brings them onto the
                // section: a point (0, scale·(heightTotal − a)) moves to (scale·a,
                // scale·heightTotal), so pnt2 lands on the top line at x = scale·(lengthToe +
                // DeltaToe).
                if (wall.heightStem != 0)
                {
                    dimPoints = new List<Point3D>();
                    dimPoints.Add(new Point3D(scale * (0), scale * (wall.heightTotal), 0));
                    dimPoints.Add(new Point3D(scale * (0), scale * (wall.heightTotal) + dimLength2, 0));
                    dimPoints.Add(new Point3D(-scale * wall.heightStem, scale * wall.heightTotal, 0));
                    dimPoints.Add(new Point3D(-scale * wall.heightStem, scale * wall.heightTotal + dimLength2, 0));
                    // This requires the cross-section polygon to have at least six edges, with
                    // edges[5] an Renledex.Geometry.Line. Otherwise the index or the cast throws.
                    Point3D pnt = new Point3D(-scale * wall.heightStem, scale * (wall.heightTotal - (wall.lengthToe+((wall.heightTotal-wall.thicknessFoot-wall.heightStem)/((Renledex.Geometry.Line)wall.crossSection.polygon.edges[5]).SlopeY()))));
                    // Unlike the others, this dimension measures pnt2 to pnt; dimPoints only
                    // supply the text position and the pivot. pnt's Y divides by SlopeY of
                    // edges[5], so a zero SlopeY gives an infinite coordinate instead of an
                    // exception.
                    Point3D pnt2 = new Point3D(0, scale * (wall.heightTotal - (wall.lengthToe + wall.DeltaToe)));
                    LinearDim dimbackfillHeight = new LinearDim(new Plane(new Vector3D(0, 0, 1)), pnt2,pnt,
                        new Point2D((dimPoints[0].X + dimPoints[2].X) / 2, (dimPoints[1].Y + dimPoints[3].Y) / 2), textHeight);
                    dimbackfillHeight.TextOverride = FeetToString(dimbackfillHeight.Distance * unit_conversion, US);
                    dimbackfillHeight.Rotate(Math.PI / 2, new Vector3D(0, 0, 1), dimPoints[0]);
                    if (dimbackfillHeight.Distance != 0)
                    { eyeShot.Entities.Add(dimbackfillHeight, "Backfill Dimensions"); }
                }
                #endregion
            }
            #endregion
            #region frontfill dims
            // Front-fill dimensions depend on front and frontDim only, not on the toe and burial
            // checks that decide whether the front fill mesh is drawn.
            if(front&frontDim)
            {
                #region frontfill width
                dimPoints = new List<Point3D>();
                // Laid out horizontally at y = scale·depthBurial and turned a quarter turn about
                // (0, scale·depthBurial): the far point (−scale·depthBurial, scale·depthBurial)
                // moves to (0, 0), so the dimension runs down the left edge from the burial depth
                // to the base, with its text at x = −9.
                dimPoints.Add(new Point3D(scale * (0), scale * (wall.depthBurial), 0));
                dimPoints.Add(new Point3D(scale * (0), scale * (wall.depthBurial) + dimLength2, 0));
                dimPoints.Add(new Point3D(-scale * wall.depthBurial, scale * wall.depthBurial, 0));
                dimPoints.Add(new Point3D(-scale * wall.depthBurial, scale * wall.depthBurial + dimLength2, 0));
                LinearDim dimfrontfillWidth = new LinearDim(new Plane(new Vector3D(0, 0, 1)), dimPoints[0], dimPoints[2],
                    new Point2D((dimPoints[0].X + dimPoints[2].X) / 2, (dimPoints[1].Y + dimPoints[3].Y) / 2), textHeight);
                dimfrontfillWidth.TextOverride = FeetToString(dimfrontfillWidth.Distance*unit_conversion,US);
                dimfrontfillWidth.Rotate(Math.PI / 2, new Vector3D(0, 0, 1), dimPoints[0]);
                if (dimfrontfillWidth.Distance != 0)
                { eyeShot.Entities.Add(dimfrontfillWidth, "Frontfill Dimensions"); }
                #endregion

                #region frontfill height
                dimPoints = new List<Point3D>();
                // Same pivot scheme at y = scale·(heightTotal − heightStem): dimPoints[2] turns to
                // (0, scale·depthBurial), so the dimension starts at the top of the burial depth
                // on the left edge.
                dimPoints.Add(new Point3D(scale * (0), scale * (wall.heightTotal - wall.heightStem), 0));
                dimPoints.Add(new Point3D(scale * (0), scale * (wall.heightTotal - wall.heightStem) + dimLength2, 0));
                dimPoints.Add(new Point3D(-scale * (wall.heightTotal-wall.heightStem-wall.depthBurial), scale * (wall.heightTotal - wall.heightStem), 0));
                dimPoints.Add(new Point3D(-scale * (wall.heightTotal-wall.heightStem-wall.depthBurial), scale * (wall.heightTotal - wall.heightStem) + dimLength2, 0));
                // pnt lies on x = 0 below the pivot, so after the turn it moves onto the line y =
                // scale·(heightTotal − heightStem). Its offset divides by heightTotal −
                // thicknessFoot; when the two are equal the coordinate becomes infinite or NaN
                // rather than throwing.
                Point3D pnt = new Point3D(0, scale * (wall.heightTotal - wall.heightStem - (wall.DeltaToe / (wall.heightTotal - wall.thicknessFoot) * (wall.depthBurial + wall.depthBackfill - wall.thicknessFoot) + wall.lengthToe)));
                LinearDim dimfrontfillHeight = new LinearDim(new Plane(new Vector3D(0, 0, 1)), pnt, dimPoints[2],
                     new Point2D((dimPoints[0].X + dimPoints[2].X) / 2, (dimPoints[1].Y + dimPoints[3].Y) / 2), textHeight);
                dimfrontfillHeight.TextOverride = FeetToString(dimfrontfillHeight.Distance*unit_conversion,US);
                dimfrontfillHeight.Rotate(Math.PI / 2, new Vector3D(0, 0, 1), dimPoints[0]);
                if (dimfrontfillHeight.Distance != 0)
                { eyeShot.Entities.Add(dimfrontfillHeight, "Frontfill Dimensions"); }
                #endregion
            }
            #endregion

            #region rebar layouts

            // tempVector holds the 12× scale for the bar meshes, which DrawRebar builds in
            // unscaled wall units.
            Vector3D tempVector = new Vector3D(scale, scale, scale);

            // layer controlling retaining wall stem rebar
            eyeShot.Layers.Add("RebarStemFlex", Color.FromArgb(200, 64, 64, 64));
            // All three rebar layers are added even when their flag is false, each dark gray at
            // alpha 200.
            eyeShot.Layers.Add("RebarST", Color.FromArgb(200, 64, 64, 64));
            eyeShot.Layers.Add("RebarFootFlex", Color.FromArgb(200, 64, 64, 64));
            // One path list is shared by the bar groups; each group after the first clears it
            // before adding its own segments.
            List<LineSegment> path = new List<LineSegment>();


            // Stem flexural bar: two segments in z = 0, one from near the top of the stem down
            // toward the footing bottom and one toward the heel, so DrawRebar puts one bend
            // between them.
            if (stemflex)
            {
                // provides adjustment to measure rebar in parallel to edges of retaining wall stem
                double z = 0;
                // deltaX divides the footing depth above the bottom cover by SlopeY of edges[3],
                // so the polygon needs at least four edges and edges[3] must be a
                // Renledex.Geometry.Line, or the index or cast throws. Covers and bar diameters
                // are divided by 12 before being mixed with wall dimensions.
                double deltaX = (wall.thicknessFoot - wall.footBotBarCover / 12) / ((Renledex.Geometry.Line)wall.crossSection.polygon.edges[3]).SlopeY();

                // flexural reinforcement in inner portion of stem
                path.Add((new LineSegment(new Renledex.Geometry.Point(wall.lengthToe + wall.DeltaToe + wall.thicknessStem - (wall.stemBarCover + wall.stemRein.Diameter() / 2) / 12,
                    wall.heightTotal - 1 / 12d, z), new Renledex.Geometry.Point(wall.widthTotal - wall.lengthHeel - (wall.stemBarCover / 12 + deltaX), (wall.footBotBarCover + wall.stemRein.Diameter() / 2) / 12, z))));

                // additional end portion of stem flexural reinforcement rebar
                path.Add((new LineSegment(new Renledex.Geometry.Point(wall.widthTotal - wall.lengthHeel - (wall.stemBarCover / 12 + deltaX), (wall.footBotBarCover + wall.stemRein.Diameter() / 2) / 12, z),
                    new Renledex.Geometry.Point(wall.widthTotal - wall.lengthHeel - (wall.stemRein.BendDiameter()/12 + wall.stemRein.Diameter()), (wall.footTopBarCover + wall.stemRein.Diameter() / 2) / 12, z))));

                // draw bar path of rebar in list "path", cross-section is in Z=0 -> negative Y
                List<Mesh> barFlex = new List<Mesh>();
                // Bar size 8 is fixed here, so bend radius and tube size come from size 8 whatever
                // wall.stemRein holds; Draw3D passes the wall's bar size instead.
                barFlex = DrawRebar(8, path);

                foreach (Mesh mesh in barFlex)
                {
                    // Each quad mesh is scaled by 12 about the origin to match the wall mesh.
                    mesh.Scale(tempVector);
                    eyeShot.Entities.Add(mesh, "RebarStemFlex");
                }
            }

            // Shrinkage and temperature bars in the section: one straight size-5 bar along the
            // front of the stem, then end-on bars drawn as discs along the front face, the back
            // face and both footing layers.
            if (st)
            {
                // Clearing matters because stemflex may have left its two segments in path.
                path.Clear();
                // springline to top of footing 
                double z = 0;
                path.Add((new LineSegment(new Renledex.Geometry.Point(wall.lengthToe + wall.DeltaToe + wall.stemBarCover / 12, wall.heightTotal - 1 / 12d, z),
                    new Renledex.Geometry.Point(wall.lengthToe + wall.stemBarCover / 12, wall.thicknessFoot, z))));

                // draw bar path of rebar in list "path", cross-section is in Z=0 -> negative Y
                List<Mesh> Bar = new List<Mesh>();
                Bar = DrawRebar(5, path);


                foreach (Mesh mesh in Bar)
                {
                    mesh.Scale(tempVector);
                    eyeShot.Entities.Add(mesh, "RebarST");
                }

                // Each disc row divides its run into barCount − 1 = 9 steps, but the loops test
                // position rather than count, so the number of discs depends on the dimensions.
                int barCount = 10;
                double totalScaled = scale * wall.DeltaToe;
                // Toe-side row: discs step DeltaToe/9 in X and (heightTotal − thicknessFoot −
                // 1/3)/9 in Y from just above the footing. For heightTotal 10 and thicknessFoot 1
                // the Y step is about 0.963; the tenth disc sits at 9.75 and the next would be
                // 10.71 > 10, so 10 discs are drawn (values before scaling).
                double heightTotalScaled = scale * (wall.heightTotal - wall.thicknessFoot - 4 / 12d);
                double unitintervalH = totalScaled / (barCount - 1);
                double unitintervalV = heightTotalScaled / (barCount - 1);
                double startX = scale * (wall.lengthToe + wall.stemBarCover / 12 + 1 / 12d);
                double startY = scale * (wall.thicknessFoot + 1 / 12d);

                // Each disc has radius 0.25/4.8·scale = 0.625 and sits at z = 0.000001, just off
                // the z = 0 plane of the wall mesh.
                CompositeCurve circleToe = new CompositeCurve(new Circle(new Point3D(startX, startY, 0.000001), 0.25 / 4.8 * scale));
                
                // The loop ends only if unitintervalV > 0, that is heightTotal − thicknessFoot >
                // 1/3. Each pass meshes the current circle and then moves that same curve one
                // step, so the curve, not startX, carries the position.
                while (startY <= wall.heightTotal * scale)
                {
                    Mesh disc = Mesh.CreatePlanar(circleToe, 0.0001, Mesh.natureType.RichPlain);
                    disc.FlipNormal();
                    eyeShot.Entities.Add(disc, "RebarST");
                    startX += unitintervalH;
                    startY += unitintervalV;
                    ((Entity)circleToe).Translate(unitintervalH, unitintervalV, 0);
                }

                //other half
                barCount = 10;
                totalScaled = scale * wall.DeltaHeel;
                heightTotalScaled = scale * (wall.heightTotal - wall.thicknessFoot - 4 / 12d);
                unitintervalH = totalScaled / (barCount - 1);
                unitintervalV = heightTotalScaled / (barCount - 1);
                // Back-face row starts on the heel side of the stem, 1.375/12 inside the cover
                // line, and steps toward the toe by DeltaHeel/9 per disc while climbing at the
                // same rate as the toe row.
                startX = scale * (wall.lengthToe + wall.thicknessStem + wall.DeltaHeel + wall.DeltaToe - (wall.stemBarCover / 12 + 1.375 / 12));
                startY = scale * (wall.thicknessFoot + 1 / 12d);

                CompositeCurve diski = new CompositeCurve(new Circle(new Point3D(startX, startY, 0.000001), 0.25 / 4.8 * scale));

                while (startY <= wall.heightTotal * scale)
                {
                    Mesh dask = Mesh.CreatePlanar(diski, 0.0001, Mesh.natureType.RichPlain);
                    dask.FlipNormal();
                    eyeShot.Entities.Add(dask, "RebarST");
                    startX -= unitintervalH;
                    startY += unitintervalV;
                    ((Entity)diski).Translate(-unitintervalH, unitintervalV, 0);
                }

                // top/bottom foot rebar across the evaluated direction
                barCount = 10;
                // Footing rows run along X from 2/12 in steps of (widthTotal − 1/3)/9 while x ≤
                // widthTotal. For widthTotal 8, the tenth disc is at 7.833 and the next step
                // reaches 8.685, so each row gets 10 discs unless widthTotal ≤ 11/6.
                totalScaled = scale * (wall.widthTotal - 4 / 12d);
                unitintervalH = totalScaled / (barCount - 1);
                startX = scale * (2 / 12d);
                // Bottom row height: 1.625/12 above the bottom cover; the top row below mirrors
                // it, the same distance under the top cover line.
                startY = scale * (wall.footBotBarCover / 12 + 1.625 / 12);

                CompositeCurve circle = new CompositeCurve(new Circle(new Point3D(startX, startY, 0.000001), 0.25 / 4.8 * scale));

                while (startX <= scale * wall.widthTotal)
                {
                    Mesh disc = Mesh.CreatePlanar(circle, 0.0001, Mesh.natureType.RichPlain);
                    disc.FlipNormal();
                    eyeShot.Entities.Add(disc, "RebarST");
                    startX += unitintervalH;
                    ((Entity)circle).Translate(unitintervalH, 0, 0);
                }

                barCount = 10;
                totalScaled = scale * (wall.widthTotal - 4 / 12d);
                unitintervalH = totalScaled / (barCount - 1);
                startX = scale * (2 / 12d);
                startY = scale * (wall.thicknessFoot - (wall.footTopBarCover / 12 + 1.625 / 12));

                CompositeCurve circle2 = new CompositeCurve(new Circle(new Point3D(startX, startY, 0.000001), 0.25 / 4.8 * scale));

                while (startX <= scale * wall.widthTotal)
                {
                    Mesh disc = Mesh.CreatePlanar(circle2, 0.0001, Mesh.natureType.RichPlain);
                    disc.FlipNormal();
                    eyeShot.Entities.Add(disc, "RebarST");
                    startX += unitintervalH;
                    ((Entity)circle2).Translate(unitintervalH, 0, 0);
                }
            }

            // Footing flexural bars: two straight size-8 bars, top and bottom layers, from 1/12 to
            // widthTotal − 1/12; a one-segment path gives DrawRebar no bend.
            if (footflex)
            {
                // location of the rebar in the z-direction
                double z = 0;
                // add path (do -, need to line them up)
                path.Clear();

                path.Add((new LineSegment(new Renledex.Geometry.Point(1 / 12d, wall.thicknessFoot - wall.footTopBarCover / 12 - 0.5 / 12,
                    z), new Renledex.Geometry.Point(wall.widthTotal - 1 / 12d, wall.thicknessFoot - wall.footTopBarCover / 12 - 0.5 / 12, z))));

                List<Mesh> BarFootTop = new List<Mesh>();
                BarFootTop = DrawRebar(8, path);

                foreach (Mesh mesh in BarFootTop)
                {
                    mesh.Scale(tempVector);
                    eyeShot.Entities.Add(mesh, "RebarFootFlex");
                }

                // location of the rebar in the z-direction
                z = 0;
                // add path (do -, need to line them up)
                path.Clear();

                path.Add((new LineSegment(new Renledex.Geometry.Point(1 / 12d, wall.footBotBarCover / 12 + 0.5 / 12, z),
                    new Renledex.Geometry.Point(wall.widthTotal - 1 / 12d, wall.footBotBarCover / 12 + 0.5 / 12, z))));

                // Clear empties the first list, which is then replaced by the new list DrawRebar
                // returns; meshes already added to Entities stay there.
                BarFootTop.Clear();
                BarFootTop = DrawRebar(8, path);

                foreach (Mesh mesh in BarFootTop)
                {
                    mesh.Scale(tempVector);
                    eyeShot.Entities.Add(mesh, "RebarFootFlex");
                }
            }

            #endregion

            // Reading Handle makes WinForms create the control's window handle if it does not
            // exist yet, so ZoomFit runs on a created control.
            var checkingNeeded = eyeShot.Handle;
            eyeShot.ZoomFit();
        }

        /// <summary>
        /// Builds a 3D model: the wall and fill polygons are extruded 10 units into −Z and bars are
        /// swept solids repeated at their spacing through that depth. Unlike Draw2D it does not
        /// check loaded and applies no 12× scale, so coordinates stay in the wall's own units with
        /// bar dimensions divided by 12. All bars go on one Rebar layer. With stemflex or st on,
        /// edges[3] and edges[5] of the wall polygon must be Renledex.Geometry.Line.
        /// </summary>
        public void Draw3D(LRFD_6th_RetainingWall wall, bool front, bool back, bool st, bool stemflex, bool footflex)
        {
            // Restores the navigation Draw2D turns off and shows the toolbar and view cube, but
            // keeps the Top view, so the model first appears looking down Z.
            eyeShot.Pan.Enabled = true;
            eyeShot.Rotate.Enabled = true;
            eyeShot.OrientationMode = orientationType.UpAxisZ;
            eyeShot.DisplayMode = displayType.Rendered;
            eyeShot.CoordinateSystemIcon.Visible = false;

            // the grid
            eyeShot.Grid.AutoSize = true;
            eyeShot.Grid.Step = 5;

            // the normals
            eyeShot.ShowNormals = false;

            // the viewport
            eyeShot.ToolBar.Visible = true;
            eyeShot.ViewCubeIcon.Visible = true;
            eyeShot.SetView(viewType.Top);
            // Everything from the previous draw is removed before layers are rebuilt.
            eyeShot.Entities.Clear();

            
            #region draw retaining wall/culvert
            // delete layers
            eyeShot.Layers.Clear();

            // measurements
            double thickness = 0.5;
            // The extrusions and all bar repetition loops use thicknessneg as the model depth, so
            // changing it changes how many bars are cloned.
            double thicknessneg = -10; // about 10 feet - in the negative Z direction

            // layer controlling retaining wall graphical represenation
            Color layWall = Color.FromArgb(128, 128, 128, 128);

            List<Line> lines = new List<Line>();

            foreach (Edge edge in wall.crossSection.polygon.edges)
            {
                lines.Add(new Line(edge.pts[0].X, edge.pts[0].Y, edge.pts[1].X, edge.pts[1].Y));
            }
            CompositeCurve cycurv = new CompositeCurve(lines);

            // shapetop starts as the z = 0 face; each edge is then extruded to z = −10 as a side
            // strip and merged in, and a copy of the face moved to z = −10 closes the far end.
            Mesh shapetop = Mesh.CreatePlanar((ICurve)cycurv, null, 0, Mesh.natureType.RichPlain);
            shapetop.FlipNormal();

            // For 3D Mesh
            foreach (ICurve curve in cycurv.CurveList)
            {
                Mesh test = curve.ExtrudeAsMesh(0, 0, thicknessneg, thickness, Mesh.natureType.RichPlain);
                test.FlipNormal();
                shapetop.MergeWith(test, true, true);

            }
            // FOR REMAINING CURVE
            Mesh test2 = Mesh.CreatePlanar(cycurv, null, 0, Mesh.natureType.RichPlain);
            test2.Translate(0, 0, thicknessneg);
            shapetop.MergeWith(test2, true, true);

            eyeShot.Layers.Add("Wall", layWall);
            // Added by layer index 1 rather than by name, so the wall mesh lands on whatever layer
            // sits at position 1 after Clear and the Wall add.
            eyeShot.Entities.Add(shapetop,1);

            // layer controlling fill graphical represenation
            Color layWallfill = Color.FromArgb(200, 139, 69, 19);
            // Fills are extruded the same way; only the front and back flags decide, without
            // Draw2D's toe, heel and depth checks.
            if (front)
            {
                lines.Clear();

                foreach (Edge edge in wall.frontFill.polygon.edges)
                {
                    lines.Add(new Line(edge.pts[0].X, edge.pts[0].Y, edge.pts[1].X, edge.pts[1].Y));
                }
                cycurv = new CompositeCurve(lines);

                Mesh shape2 = Mesh.CreatePlanar(cycurv, null, 0, Mesh.natureType.RichPlain);
                shape2.FlipNormal();

                foreach (ICurve curve in cycurv.CurveList)
                {
                    Mesh test = curve.ExtrudeAsMesh(0, 0, thicknessneg, thickness, Mesh.natureType.RichPlain);
                    test.FlipNormal();
                    shape2.MergeWith(test, true, true);
                }
                test2 = Mesh.CreatePlanar(cycurv, null, 0, Mesh.natureType.RichPlain);
                test2.Translate(0, 0, thicknessneg);
                shape2.MergeWith(test2, true, true);

                eyeShot.Layers.Add("Frontfill", layWallfill);
                eyeShot.Entities.Add(shape2, "Frontfill");
            }
            if(back)
            {
                lines.Clear();

                foreach (Edge edge in wall.backFill.polygon.edges)
                {
                    lines.Add(new Line(edge.pts[0].X, edge.pts[0].Y, edge.pts[1].X, edge.pts[1].Y));
                }
                cycurv = new CompositeCurve(lines);

                Mesh shape2 = Mesh.CreatePlanar(cycurv, null, 0, Mesh.natureType.RichPlain);
                shape2.FlipNormal();

                foreach (ICurve curve in cycurv.CurveList)
                {
                    Mesh test = curve.ExtrudeAsMesh(0, 0, thicknessneg, thickness, Mesh.natureType.RichPlain);
                    test.FlipNormal();
                    shape2.MergeWith(test, true, true);
                }
                test2 = Mesh.CreatePlanar(cycurv, null, 0, Mesh.natureType.RichPlain);
                test2.Translate(0, 0, thicknessneg);
                shape2.MergeWith(test2, true, true);

                eyeShot.Layers.Add("Backfill", layWallfill);
                eyeShot.Entities.Add(shape2, "Backfill");
            }
            #endregion

            #region rebar layout
            // add layer for rebar visibility
            eyeShot.Layers.Add("Rebar", Color.FromArgb(200, 64, 64, 64));

            // add path (do -, need to line them up)
            List<LineSegment> path = new List<LineSegment>();

            // Stem flexural bars: the two-segment centerline sits at z = −stemBarSpacing/24, half
            // of the spacing/12 step used below, and deltaX is computed as in Draw2D from
            // edges[3].
            if (stemflex)
            {
                // location of the rebar in the z-direction
                double z = -wall.stemBarSpacing/24;

                // provides adjustment to measure rebar in parallel to edges of retaining wall stem
                double deltaX = (wall.thicknessFoot - wall.footBotBarCover / 12) / ((Renledex.Geometry.Line)wall.crossSection.polygon.edges[3]).SlopeY();

                // flexural reinforcement in inner portion of stem
                path.Add((new LineSegment(new Renledex.Geometry.Point(wall.lengthToe + wall.DeltaToe + wall.thicknessStem - (wall.stemBarCover + wall.stemRein.Diameter() / 2) / 12,
                    wall.heightTotal - 1 / 12d, z), new Renledex.Geometry.Point(wall.widthTotal - wall.lengthHeel - (wall.stemBarCover / 12 + deltaX), (wall.footBotBarCover + wall.stemRein.Diameter() / 2) / 12, z))));

                // additional end portion of stem flexural reinforcement rebar
                path.Add((new LineSegment(new Renledex.Geometry.Point(wall.widthTotal - wall.lengthHeel - (wall.stemBarCover / 12 + deltaX), (wall.footBotBarCover + wall.stemRein.Diameter() / 2) / 12, z),
                    new Renledex.Geometry.Point(wall.widthTotal - wall.lengthHeel - (wall.stemRein.BendDiameter() / 12 + wall.stemRein.Diameter()), (wall.footBotBarCover + wall.stemRein.Diameter() / 2) / 12, z))));

                // draw bar path of rebar in list "path"
                CompositeCurve barPath = BarPath((int)wall.stemRein._Diameter, path);

                // The profile is a circle of radius _Diameter/192 centred on the path's first
                // point in the plane normal to the start tangent; rotation-minimizing frames carry
                // it along the bends without twisting the section.
                Circle c = new Circle(new Plane(barPath.TangentAt(0)), barPath.PointAt(0), wall.stemRein._Diameter / 16d / 12d);
                Region reg = new Region(c);
                Solid sld = Solid.Sweep(barPath, reg, 1e-6, sweepMethodType.RotationMinimizingFrames);
                // z is set back to the first bar's position and from here on only counts the
                // copies.
                z = -(wall.stemBarSpacing / 12) / 2;

                eyeShot.Entities.Add(sld, "Rebar");
                int intent=1;
                // Copies step −spacing/12 while the counter stays above −10. With spacing 12 (step
                // 1) the counter runs −1.5, −2.5 … −9.5, giving 9 copies at offsets −1 … −9, so
                // bars at z = −0.5 … −9.5, 10 in all.
                z -= wall.stemBarSpacing / 12;
                while (z > thicknessneg)
                {
                    // Each copy is a clone of the original solid shifted by intent steps, not a
                    // shift of the previous copy.
                    Mesh sld2 = (Mesh)sld.Clone();
                    sld2.Translate(0, 0, intent * -(wall.stemBarSpacing / 12));
                    intent += 1;

                    z -= wall.stemBarSpacing / 12;
                    eyeShot.Entities.Add(sld2, "Rebar");
                }




            }

            // Shrinkage and temperature bars at a fixed 1.5 spacing and bar size 5: a bar down the
            // stem front repeated through the depth, longitudinal bars along both stem faces
            // repeated down the wall, and two footing layers repeated across its width.
            if (st)
            {
                path.Clear();
                // spacing of the shrinkage and temperature rebar
                double z = 1.5;
                // The first front bar lies at z = −0.75, half a spacing from the z = 0 face.
                double zneg = -z / 2d;
                int barSize = 5;

                // springline to top of footing
                path.Add((new LineSegment(new Renledex.Geometry.Point(wall.lengthToe + wall.DeltaToe + wall.stemBarCover / 12, wall.heightTotal - 1 / 12d, zneg),
                    new Renledex.Geometry.Point(wall.lengthToe + wall.stemBarCover / 12, wall.thicknessFoot, zneg))));

                // draw bar path of rebar in list "path"
                CompositeCurve barPath = BarPath(barSize, path);

                Circle c = new Circle(new Plane(barPath.TangentAt(0)), barPath.PointAt(0), barSize / 16d / 12d);
                Region reg = new Region(c);

                Solid sld = Solid.Sweep(barPath, reg, 1e-6, sweepMethodType.RotationMinimizingFrames);
                // The counter starts at 2.25 and steps 1.5 while ≤ 10, so 6 copies follow at −1.5
                // … −9 from the first: bars at z = −0.75, −2.25 … −9.75, 7 in all.
                zneg = z / 2d;
                zneg += z;
                eyeShot.Entities.Add(sld, "Rebar");
                // repeat the bar along the wall
                int intent = 1;
                while (zneg <= -thicknessneg)
                {
                    Mesh sld2 = (Mesh)sld.Clone();
                    sld2.Translate(0, 0, intent * -z);
                    intent += 1;

                    zneg += z;
                    eyeShot.Entities.Add(sld2, "Rebar");
                }

                // A one-segment path along Z from 0 to −10 gives a straight bar, placed 0.25/4.8
                // in from the front cover line and 2/12 below the top.
                path.Clear();
                // longitudinal bars along the front face of the stem
                path.Add((new LineSegment(new Renledex.Geometry.Point(wall.lengthToe + wall.DeltaToe + wall.stemBarCover / 12 + 0.25 / 4.8, wall.heightTotal - 2 / 12d, 0),
                    new Renledex.Geometry.Point(wall.lengthToe + wall.DeltaToe + wall.stemBarCover / 12 + 0.25 / 4.8, wall.heightTotal - 2 / 12d, thicknessneg))));

                // draw bar path of rebar in list "path"
                barPath = BarPath(barSize, path);

                c = new Circle(new Plane(barPath.TangentAt(0)), barPath.PointAt(0), barSize / 16d / 12d);
                reg = new Region(c);

                sld = Solid.Sweep(barPath, reg, 1e-6, sweepMethodType.RotationMinimizingFrames);

                //work down the wall, parallel to the slope of the front face
                double yHeel = wall.thicknessFoot + barSize / 8d / 12d;
                // Each copy moves by intent times a 1.5 step along the angle Math.Atan(SlopeY) of
                // edges[5], so the bars follow that edge's slope.
                double deltaXBendcenter = -z * Math.Cos(Math.Atan(((Renledex.Geometry.Line)wall.crossSection.polygon.edges[5]).SlopeY()));
                double deltaZBendcenter = -z * Math.Sin(Math.Atan(((Renledex.Geometry.Line)wall.crossSection.polygon.edges[5]).SlopeY()));

                eyeShot.Entities.Add(sld, "Rebar");
                intent = 1;
                // yHeel only counts copies: it starts at thicknessFoot + 5/96 and climbs 1.5 per
                // copy while below heightTotal − thicknessFoot. For heightTotal 10 and
                // thicknessFoot 1 it takes 1.052, 2.552 … 8.552, giving 6 copies besides the
                // original bar.
                while (yHeel < wall.heightTotal - wall.thicknessFoot)
                {
                    Mesh sld2 = (Mesh)sld.Clone();
                    sld2.Translate(intent * deltaXBendcenter, intent * deltaZBendcenter, 0);
                    intent += 1;

                    yHeel += z;
                    eyeShot.Entities.Add(sld2, "Rebar");
                }


                // The back-face bar sits thicknessStem beyond the front-face position, less the
                // cover, 0.5/12 and 0.25/4.8.
                path.Clear();
                // longitudinal bars along the back face of the stem
                path.Add((new LineSegment(new Renledex.Geometry.Point(wall.lengthToe + wall.DeltaToe + wall.thicknessStem - wall.stemBarCover / 12 - 0.5 / 12 - 0.25 / 4.8, wall.heightTotal - 2 / 12d, 0),
                    new Renledex.Geometry.Point(wall.lengthToe + wall.DeltaToe + wall.thicknessStem - wall.stemBarCover / 12 - 0.5 / 12 - 0.25 / 4.8, wall.heightTotal - 2 / 12d, thicknessneg))));

                // draw bar path of rebar in list "path"
                barPath = BarPath(barSize, path);

                c = new Circle(new Plane(barPath.TangentAt(0)), barPath.PointAt(0), barSize / 16d / 12d);
                reg = new Region(c);

                sld = Solid.Sweep(barPath, reg, 1e-6, sweepMethodType.RotationMinimizingFrames);

                // The X step uses edges[3]'s angle and the Y step edges[5]'s; the number of copies
                // follows the same yHeel rule as the front face.
                zneg = z * Math.Cos(Math.Atan(((Renledex.Geometry.Line)wall.crossSection.polygon.edges[3]).SlopeY()));
                double yneg = -z * Math.Sin(Math.Atan(((Renledex.Geometry.Line)wall.crossSection.polygon.edges[5]).SlopeY()));

                // works my way up from middle of curved bar path "height" up to bottom of top stem rebar path
                eyeShot.Entities.Add(sld, "Rebar");

                yHeel = wall.thicknessFoot + barSize / 8d / 12d;
                intent = 1;
                while (yHeel < wall.heightTotal - wall.thicknessFoot)
                {
                    Mesh sld2 = (Mesh)sld.Clone();
                    sld2.Translate(intent * zneg, intent*yneg, 0);
                    intent += 1;

                    yHeel += z;
                    eyeShot.Entities.Add(sld2, "Rebar");
                }

                // horizontal foot
                path.Clear();
                // Footing bottom layer: straight bars along Z at x = 0.75, 1.3125/12 above the
                // bottom cover.
                zneg = 0.5 * z;
                path.Add((new LineSegment(new Renledex.Geometry.Point(zneg, wall.footBotBarCover / 12 + 1.3125 / 12, 0),
                    new Renledex.Geometry.Point(zneg, wall.footBotBarCover / 12 + 1.3125 / 12, thicknessneg))));

                // draw bar path of rebar in list "path"
                barPath = BarPath(barSize, path);

                c = new Circle(new Plane(barPath.TangentAt(0)), barPath.PointAt(0), barSize / 16d / 12d);
                reg = new Region(c);

                sld = Solid.Sweep(barPath, reg, 1e-6, sweepMethodType.RotationMinimizingFrames);
                yneg = z / 2d;
                // intent starts at 0 and the swept solid itself is never added, so the first,
                // unshifted clone is the first bar. The counter 0.75 + 1.5k must stay below
                // widthTotal: for widthTotal 8 that gives bars at x = 0.75, 2.25, 3.75, 5.25,
                // 6.75.
                intent = 0;

                // Bottom foot, S to N
                while (yneg < wall.widthTotal)
                {
                    Mesh sld2 = (Mesh)sld.Clone();
                    sld2.Translate(intent * z, 0, 0);
                    intent += 1;

                    yneg += z;
                    eyeShot.Entities.Add(sld2, "Rebar");
                }
                // horizontal foot, other rebar layer
                path.Clear();
                // Top layer mirrors the bottom, 1.3125/12 below the top cover line.
                double y = wall.thicknessFoot - wall.footTopBarCover / 12 - 1.3125 / 12;
                zneg = 0.5 * z;
                path.Add((new LineSegment(new Renledex.Geometry.Point(zneg, y, 0),
                    new Renledex.Geometry.Point(zneg, y, thicknessneg))));

                // draw bar path of rebar in list "path"
                barPath = BarPath(barSize, path);

                c = new Circle(new Plane(barPath.TangentAt(0)), barPath.PointAt(0), barSize / 16d / 12d);
                reg = new Region(c);

                sld = Solid.Sweep(barPath, reg, 1e-6, sweepMethodType.RotationMinimizingFrames);
                yneg = z / 2d;
                intent = 0;

                // Top foot, S to N
                while (yneg < wall.widthTotal)
                {
                    Mesh sld2 = (Mesh)sld.Clone();
                    sld2.Translate(intent * z, 0, 0);
                    intent += 1;

                    yneg += z;
                    eyeShot.Entities.Add(sld2, "Rebar");
                }
            }
            // Footing flexural bars: one straight bar along X per layer, half a spacing from the z
            // = 0 face, cloned through the depth with that layer's own bar size and spacing.
            if (footflex)
            {
                // location of the rebar in the z-direction
                double z = -wall.footTopBarSpacing / 24;
                // add path (do -, need to line them up)
                path.Clear();

                // Runs from 1/12 to widthTotal − 2/12, 0.5/12 below the top cover line.
                path.Add((new LineSegment(new Renledex.Geometry.Point(1 / 12d, wall.thicknessFoot - wall.footTopBarCover / 12 - 0.5 / 12,
                    z), new Renledex.Geometry.Point(wall.widthTotal - 2 / 12d, wall.thicknessFoot - wall.footTopBarCover / 12 - 0.5 / 12, z))));

                // draw bar path of rebar in list "path"
                CompositeCurve barPath = BarPath((int)wall.footTopRein._Diameter, path);

                Circle c = new Circle(new Plane(barPath.TangentAt(0)), barPath.PointAt(0), wall.footTopRein._Diameter / 16d / 12d);
                Region reg = new Region(c);

                Solid sld = Solid.Sweep(barPath, reg, 1e-6, sweepMethodType.RotationMinimizingFrames);
                // As in the footing loops above, intent starts at 0 and only clones are added.
                // With footTopBarSpacing 12 the counter goes 0.5, 1.5 … 9.5, so 10 bars at z =
                // −0.5 … −9.5.
                z = wall.footTopBarSpacing / 24;
                int intent=0;

                while (z <= -thicknessneg)
                {
                    Mesh sld2 = (Mesh)sld.Clone();
                    sld2.Translate(0, 0, intent * -(wall.footTopBarSpacing /12));
                    intent += 1;

                    z += wall.footTopBarSpacing / 12;
                    eyeShot.Entities.Add(sld2, "Rebar");
                }

                // location of the rebar in the z-direction
                z = -wall.footBotBarSpacing / 24;
                // add path (do -, need to line them up)
                path.Clear();

                // Bottom layer: same span, 0.5/12 above the bottom cover, using footBotRein and
                // footBotBarSpacing.
                path.Add((new LineSegment(new Renledex.Geometry.Point(1 / 12d, wall.footBotBarCover / 12 + 0.5 / 12,
                    z), new Renledex.Geometry.Point(wall.widthTotal - 2 / 12d, wall.footBotBarCover / 12 + 0.5 / 12, z))));

                // draw bar path of rebar in list "path"
                barPath = BarPath((int)wall.footBotRein._Diameter, path);

                c = new Circle(new Plane(barPath.TangentAt(0)), barPath.PointAt(0), wall.footBotRein._Diameter / 16d / 12d);
                reg = new Region(c);

                sld = Solid.Sweep(barPath, reg, 1e-6, sweepMethodType.RotationMinimizingFrames);
                z = wall.footBotBarSpacing / 24;
                intent = 0;

                while (z <= -thicknessneg)
                {
                    Mesh sld2 = (Mesh)sld.Clone();
                    sld2.Translate(0, 0, intent * -(wall.footBotBarSpacing /12));
                    intent += 1;

                    z += wall.footBotBarSpacing / 12;
                    eyeShot.Entities.Add(sld2, "Rebar");
                }
            }
            #endregion
            // ZoomFit after all entities are added frames the whole model.
            eyeShot.ZoomFit();
        }
        #endregion

        /// <summary>
        /// Returns a bar as flat quad meshes forming a 20-sided tube around a centerline built
        /// exactly as BarPath builds its curve. A ring of 21 points with radius
        /// Diameter(barSize)/24 is placed at each centerline piece, and each pair of consecutive
        /// rings is joined by 20 quads, each its own mesh. A straight one-segment path gives 20
        /// meshes; two segments joined by a 20-line bend give 22 pieces and about 440. The meshes
        /// are in unscaled units.
        /// </summary>
        public List<Mesh> DrawRebar(int barSize, List<LineSegment> path)
        {
            List<Mesh> meshList = new List<Mesh>();

            // Passed to every CreatePlanar call below.
            double thickness = 0.0001;

            List<ICurve> crv = new List<ICurve>();

            // the final bar path is a composite curve consisting of pieced together lines and 1/4 arcs
            for (int i = 0; i < path.Count; i++)
            {
                // Centerline pieces come from the same steps as in BarPath, described there.
                Point3D start;
                if (i == 0)
                    { start = new Point3D(path[i].pts[0].X, path[i].pts[0].Y, path[i].pts[0].Z); }
                else
                    { start = crv.Last().EndPoint; }

                Point3D end; // end Point3D of line or beginning of arc

                if (i == path.Count - 1) // last one
                {
                    end = new Point3D(path[i].pts[1].X, path[i].pts[1].Y, path[i].pts[1].Z);
                    crv.Add(new Line(start, end));
                    continue;
                }

                // Rc = adjustment from centerline of bar to rebar line
                double Rc = Renledex.Reinforcement.Rebar.UScustomary.BendDiameter(barSize);

                // determine angle between two lines that make up elevation view of rebar
                Vector vLine = new Vector(3);
                Vector vNextLine = new Vector(3);
                for (int j = 0; j < 3; j++)
                { vLine.data[j] = path[i].pts[1].coor.data[j] - path[i].pts[0].coor.data[j];
                    vNextLine.data[j] = path[i + 1].pts[1].coor.data[j] - path[i + 1].pts[0].coor.data[j]; }
                vLine.Normalize();
                vNextLine.Normalize();
                double angle = Math.Acos(vLine.Dot(ref vNextLine));

                // length to subtract from end of way line segment to create the bend
                double d = Rc / 24d / Math.Tan(Math.PI - angle / 2d - Math.PI / 2d);

                // adjustment on current line
                double deltaX = d * Math.Cos(Math.Atan(path[i + 1].SlopeY()));
                double deltaY = d * Math.Sin(Math.Atan(path[i + 1].SlopeY()));

                // temporary variable to record the center of bend
                Point3D ps = new Point3D(path[i].pts[1].X - deltaX, path[i].pts[1].Y - deltaY, path[i].pts[1].Z);

                // adjustment on line before bend
                deltaX = d * Math.Cos(Math.Atan(path[i].SlopeY()));
                deltaY = d * Math.Sin(Math.Atan(path[i].SlopeY()));

                // finalize currrent line (end and pieced together, end needs to consider end of bend)
                end = new Point3D(path[i].pts[1].X - deltaX, path[i].pts[1].Y - deltaY, path[i].pts[1].Z);

                // center of rebar circle cross section

                Point3D pc = new Point3D(ps.X + (Rc / 24d * Math.Sin(Math.Atan(path[i + 1].SlopeY()))), ps.Y + (Rc / 24d * Math.Cos(Math.Atan(path[i + 1].SlopeY()))), end.Z);

                crv.Add(new Line(start, end));

                Arc bend = new Arc(pc, end, ps);

                bend.Center = pc;

                // break arc into 20 lines
                Point3D[] pts = bend.GetPointsByLength(bend.Length() / 20d);
                List<ICurve> paths = new List<ICurve>();
                for (int z = 0; z < pts.Length - 1; z++)
                {
                    paths.Add(new Line(pts[z], pts[z + 1]));
                }
                foreach (ICurve curve in paths)
                { crv.Add(curve); }
            }

            // mesh builder
            Mesh bar = null; // the mesh
            // Each ring has numSegs + 1 points, the last repeating the first angle, so each piece
            // yields numSegs quads.
            int numSegs = 20; // number of segments
            ICurve prevCircleCurve = null;
            // The first ring sits at the start of crv[0], its plane normal pointing along crv[0];
            // with an empty path crv has no element 0 and this line throws.
            ICurve circleCurve = new Circle(new Plane(new Vector3D(crv[0].StartPoint, crv[0].EndPoint)), crv[0].StartPoint, Renledex.Reinforcement.Rebar.UScustomary.Diameter(barSize) / 24);

            for (int i = 0; i < crv.Count; i++)
            {
                // for each segment of the curve, set the final circle location to where the next segments pt is
                if (i != crv.Count - 1)
                {
                    // For every piece but the last, the far ring is placed at the next piece's
                    // start in that piece's plane, so at a joint the ring is already turned to the
                    // next direction.
                    prevCircleCurve = new Circle(new Plane(new Vector3D(crv[i + 1].StartPoint, crv[i + 1].EndPoint)), crv[i + 1].StartPoint, Renledex.Reinforcement.Rebar.UScustomary.Diameter(barSize) / 24);
                }
                else
                {
                    // The last piece closes at its own end point, normal to itself.
                    prevCircleCurve = new Circle(new Plane(new Vector3D(crv[i].StartPoint, crv[i].EndPoint)), crv[i].EndPoint, Renledex.Reinforcement.Rebar.UScustomary.Diameter(barSize) / 24);
                }
                // Both rings come from GetPoints with the same count, so index j on one ring faces
                // index j on the other.
                Point3D[] pts = GetPoints((Circle)circleCurve, numSegs);
                Point3D[] pts2 = GetPoints((Circle)prevCircleCurve, numSegs);

                //create rectagular faces on outside of curve
                for (int j = 0; j < (pts.Count() - 1); j++)
                {
                    // Quad outline: near ring j to far ring j, along the far ring to j+1, back to
                    // the near ring and closed.
                    List<ICurve> bar1Outline = new List<ICurve>();
                    bar1Outline.Add(new Line(pts[j], pts2[j]));
                    bar1Outline.Add(new Line(pts2[j], pts2[j + 1]));
                    bar1Outline.Add(new Line(pts2[j + 1], pts[j + 1]));
                    bar1Outline.Add(new Line(pts[j + 1], pts[j]));
                    CompositeCurve bar1cc = new CompositeCurve(bar1Outline);
                    // Both branches add one mesh to the list; bar only marks whether any mesh has
                    // been made yet.
                    if (bar == null)
                    {
                        bar = Mesh.CreatePlanar(bar1cc, thickness, Mesh.natureType.RichPlain);
                        meshList.Add(bar);
                    }
                    else
                    {
                        Mesh bar2 = Mesh.CreatePlanar(bar1cc, thickness, Mesh.natureType.RichPlain);
                        meshList.Add(bar2);
                    }
                }
                // The far ring becomes the near ring of the next piece, so neighbouring quads
                // share their edge points.
                circleCurve = prevCircleCurve;
            }
            // return a list of meshes - unfortunately we couldn't make one mesh cause p.s. "mesh oddness".
            return meshList;
        }
        /// <summary>
        /// Sets loaded before calling the base, so Draw2D calls made from Load handlers already
        /// draw.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            loaded = true;
            base.OnLoad(e);
        }

        #region Helper methods
        /// <summary>
        /// Formats a length. With US true, dim is read as inches: whole feet come from integer
        /// truncation of dim/12 and the rest is rounded to 2 places, e.g. 30 gives 2'-6", 8 gives
        /// 8" with no feet part, 30.456 gives 2'-6.46". Otherwise dim is written with two decimals
        /// and an m, e.g. 0.762 gives 0.76m. Number formatting follows the current culture.
        /// </summary>
        private string FeetToString(double dim,bool US)
        {
            if(US)
            {
                string str = "";

                // get feet amount
                int feet = (int)(dim / 12);
                if (feet != 0) // if not 0 feet
                {
                    str = feet.ToString() + "'-";
                }

                // covert remaining number to inches and create dimension text override
                double inch = dim - feet * 12;
                str += Math.Round(inch, 2).ToString().ToString() + "\"";
                return str;
            }
                else
            { return dim.ToString("0.00") + "m";  }

        }
        /// <summary>
        /// Set only in OnLoad; Draw2D returns while it is false.
        /// </summary>
        private bool loaded = false;
        
        /// <summary>
        /// Returns segments + 1 points around a circle, the last at angle 2π so it repeats the
        /// first. Local points (r cos a, r sin a, 0), with r = Diameter/2 and a stepping
        /// 2π/segments, 18° for 20 segments, are mapped by a matrix built from the plane's axes
        /// with X and Z negated, then moved to the circle's center.
        /// </summary>
        private Point3D[] GetPoints(Circle circle, int segments)
        {
            Vector axisX;
            Vector axisY;
            Vector axisZ;
            double increment = Math.PI * 2 / segments;
            Plane pln = circle.Plane;

            //same code from EyeShot to find the PA coordinates in GCS, negative vectors are so that the surface face is in the expected direction
            axisX = new Vector(3);
            axisX.data[0] = -pln.AxisX.X;
            axisX.data[1] = -pln.AxisX.Y;
            axisX.data[2] = -pln.AxisX.Z;

            axisY = new Vector(3);
            axisY.data[0] = pln.AxisY.X;
            axisY.data[1] = pln.AxisY.Y;
            axisY.data[2] = pln.AxisY.Z;

            axisZ = new Vector(3);
            axisZ.data[0] = -pln.AxisZ.X;
            axisZ.data[1] = -pln.AxisZ.Y;
            axisZ.data[2] = -pln.AxisZ.Z;

            // The matrix is built from the three axis vectors; MultT below writes each mapped
            // point into its listPA entry.
            RotationMatrix m = new RotationMatrix(axisX, axisY, axisZ);

            // movement of arc along circumference per iteration
            double ang = 0; 
            Vector[] listPA = new Vector[segments + 1];
            Vector tempPA = new Vector(3);
            // tempPA is reused on every pass, so each result goes to its own freshly allocated
            // listPA[i].
            for (int i = 0; i < segments + 1; i++)
            {
                listPA[i] = new Vector(3);
                tempPA.data[0] = circle.Diameter / 2 * Math.Cos(ang);
                tempPA.data[1] = circle.Diameter / 2 * Math.Sin(ang);
                tempPA.data[2] = 0; //assume the z coord of the center is zero

                ang += increment;
                m.MultT(ref tempPA, ref listPA[i]);

                //translate the PA coordinates adjusting for center point
                listPA[i].data[0] += circle.Center.X;
                listPA[i].data[1] += circle.Center.Y;
                listPA[i].data[2] += circle.Center.Z;
            }
            //also same as EyeShot, creating 3D points
            Point3D[] listPoints = new Point3D[segments + 1];
            // Converts the vectors to Point3D for the quad builder in DrawRebar.
            for (int i = 0; i < segments + 1; i++)
            {
                listPoints[i] = new Point3D(listPA[i].data[0], listPA[i].data[1], listPA[i].data[2]);
            }
            return listPoints;
        }
        #endregion

    }
}

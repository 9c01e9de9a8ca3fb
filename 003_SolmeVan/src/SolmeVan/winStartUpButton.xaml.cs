/*
 * Draws scaled plan and cross-section sketches of a culvert from the button's DataContext (a
 * CulvertProject) onto canvases, and closes the enclosing winStartUp window when the button is
 * clicked. Each canvas SizeChanged handler clears the canvas, forces a layout pass and passes it
 * to DrawPlan or DrawSection, so every resize rebuilds the drawing from scratch at the new
 * ActualWidth and ActualHeight. Both drawing methods follow one recipe: divide the thickness
 * inputs by 12, compute the overall extents, take the smaller of the horizontal and vertical fit
 * scales inside 10-pixel margins, centre the result, and add WPF shapes with Canvas offsets. The
 * class also exposes a bubbling routed event, StartUpButtonClicked, whose handlers go through
 * AddHandler and RemoveHandler.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;

using Renledex.Global_Utils;


namespace SolmeVan
{
    /// <summary>
    /// Interaction logic for winStartUpButton.xaml
    /// </summary>
    public partial class winStartUpButton : System.Windows.Controls.Button
    {
        

        /// <summary>
        /// Registers a bubbling routed event whose owner type is winStartUp rather than this
        /// button. The static field is the identifier that AddHandler, RemoveHandler and any
        /// RaiseEvent call must use.
        /// </summary>
        public static readonly RoutedEvent StartUpButtonClickedEvent = EventManager.RegisterRoutedEvent("StartUpButtonClickedEvent",
                                                                                                         RoutingStrategy.Bubble,
                                                                                                         typeof(RoutedEventHandler),
                                                                                                         typeof(winStartUp));

        /// <summary>
        /// CLR wrapper for the routed event. Subscribing or unsubscribing goes straight into this
        /// element's routed-event handler store, so handlers run when the event is raised on this
        /// button or bubbles through it.
        /// </summary>
        public event RoutedEventHandler StartUpButtonClicked
        {
            add
            {
                this.AddHandler(StartUpButtonClickedEvent, value);
            }
            remove
            {
                this.RemoveHandler(StartUpButtonClickedEvent, value);
            }
        }

        private CulvertProject Project { get; set; }

        /// <summary>
        /// InitializeComponent loads the companion XAML markup and connects the event handlers it
        /// names.
        /// </summary>
        public winStartUpButton()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Shows the wait cursor, finds the nearest winStartUp ancestor through
        /// UIHelpers.TryFindParent and closes it, then restores the arrow cursor.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Input.Mouse.SetCursor(System.Windows.Input.Cursors.Wait);

            winStartUp parentWindow = UIHelpers.TryFindParent<winStartUp>(this);
            parentWindow.Close();

            System.Windows.Input.Mouse.SetCursor(System.Windows.Input.Cursors.Arrow);
        }

        /// <summary>
        /// Removes the old shapes and calls UpdateLayout so that ActualWidth and ActualHeight
        /// reflect the new size before DrawPlan recomputes the scale. DataContext must be a
        /// CulvertProject, because the "as" cast yields null for any other type.
        /// </summary>
        private void CanvasPlan_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CulvertProject culvertData = this.DataContext as CulvertProject;
            Canvas cvs = sender as Canvas;

            cvs.Children.Clear();
            cvs.UpdateLayout();
            DrawPlan(ref culvertData, ref cvs);
        }

        /// <summary>
        /// Uses the same clear, layout and redraw sequence, but renders the cross-section through
        /// DrawSection.
        /// </summary>
        private void CanvasSection_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CulvertProject culvertData = this.DataContext as CulvertProject;
            Canvas cvs = sender as Canvas;

            cvs.Children.Clear();
            cvs.UpdateLayout();
            DrawSection(ref culvertData, ref cvs);
        }

        /// <summary>
        /// Redraws this canvas with DrawPlan, using the same clear, layout and redraw sequence.
        /// </summary>
        private void cvsElevation_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CulvertProject culvertData = this.DataContext as CulvertProject;
            Canvas cvs = sender as Canvas;

            cvs.Children.Clear();
            cvs.UpdateLayout();
            DrawPlan(ref culvertData, ref cvs);
        }

        /// <summary>
        /// Uses the same clear, layout and redraw sequence, feeding DrawSection.
        /// </summary>
        private void cvsSection_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CulvertProject culvertData = this.DataContext as CulvertProject;
            Canvas cvs = sender as Canvas;

            cvs.Children.Clear();
            cvs.UpdateLayout();
            DrawSection(ref culvertData, ref cvs);
        }

        /// <summary>
        /// Draws the barrel from above, with width across the boxes horizontally and length
        /// vertically. For a CastInPlace culvert with a skewed end, it draws an outline polygon
        /// plus two dashed lines per box clipped to the skewed end lines. Otherwise it draws a
        /// rectangle with straight dashed lines. Both ref parameters are only read.
        /// </summary>
        private void DrawPlan(ref CulvertProject culvertData, ref Canvas cvs)
        {
            double slope1, slope2, b1, b2;
            double totalLen, scl, lscl, wscl;
            double thkr, thkv;
            double xoff, yoff;
            double xoff2, yoff2;
            System.Windows.Point p1 = new System.Windows.Point(), p2a = new System.Windows.Point(), p2b = new System.Windows.Point();
            System.Windows.Shapes.Polygon pg;
            System.Windows.Shapes.Line ln;
            double fullwid;


            // Wall thicknesses are divided by 12 before they are combined with ClearSpan and
            // Length. A thickness within 0.00001 of zero falls back to 1.0 so the drawing still
            // shows walls.
            thkv = 1f;
            thkr = 1f;
            if (Math.Abs(culvertData.ExteriorWallThickness) > 0.00001f) thkr = culvertData.ExteriorWallThickness / 12f;
            if (Math.Abs(culvertData.InteriorWallThickness) > 0.00001f) thkv = culvertData.InteriorWallThickness / 12f;

            // Sets a 10-pixel margin on each side of the canvas.
            xoff = 10f;
            xoff2 = 10f;
            yoff = 10f;
            yoff2 = 10f;

            // determine extremes in culvert, width and height
            // determine offset for each
            fullwid = culvertData.NumberOfBoxes * culvertData.ClearSpan + (culvertData.NumberOfBoxes - 1) * thkv + 2 * thkr;
            totalLen = culvertData.Length;

            double lf;
            double rf;

            // lf and rf set how far each skewed end extends the length. An end under 90 degrees
            // adds fullwid*lf/tan(angle), and an end over 90 adds fullwid*rf/tan(180-angle), where
            // rf = NumberOfBoxes - 0.5. With 3 boxes, an angle of 120 and fullwid 33.33, that is
            // 33.33*2.5/tan(60°) ≈ 48.1. An end at exactly 90 adds nothing.
            lf = 0.5f;
            rf = 0.5f + (culvertData.NumberOfBoxes - 1);
            if ((culvertData.CulvertType == CulvertTypes.CastInPlace) &&
                ((culvertData.LeftEndSkewAngle != 90f) || (culvertData.RightEndSkewAngle != 90f))) {
                if (culvertData.RightEndSkewAngle > 90f) totalLen += fullwid * rf / (float)Math.Tan(Math.PI - (Math.PI / 180f) * (double)culvertData.RightEndSkewAngle);
                else if (culvertData.RightEndSkewAngle < 90f) totalLen += fullwid * lf / (float)Math.Tan(culvertData.RightEndSkewAngle * Math.PI / 180);
                if (culvertData.LeftEndSkewAngle > 90f) totalLen += fullwid * rf / (float)Math.Tan(Math.PI - (Math.PI / 180f) * (double)culvertData.LeftEndSkewAngle);
                else if (culvertData.LeftEndSkewAngle < 90f) totalLen += fullwid * lf / (float)Math.Tan(culvertData.LeftEndSkewAngle * Math.PI / 180);
            }

            // Fits the width and the length separately and keeps the smaller scale so the whole
            // outline fits. On a 300 by 400 canvas with fullwid 33.33 and totalLen 100, lscl =
            // 280/33.33 ≈ 8.4 and wscl = 380/100 = 3.8, so scl = 3.8.
            lscl = Math.Abs((cvs.ActualWidth - xoff - xoff2) / fullwid);
            wscl = Math.Abs((cvs.ActualHeight - yoff - yoff2) / totalLen);
            if (lscl < wscl) scl = lscl;
            else scl = wscl;
            // ccx splits the leftover horizontal space evenly. ccy is the negated vertical
            // half-slack, which is later subtracted from the bottom or top offset. Continuing the
            // example, ccx = (300 - 126.7 - 20)/2 ≈ 76.7 and ccy = 0, because the height governs
            // the scale.
            double ccx = (cvs.ActualWidth - fullwid * scl - xoff - xoff2) / 2;
            double ccy = -(cvs.ActualHeight - totalLen * scl - yoff - yoff2) / 2;

            // p1 is the bottom-left reference point: X is 0 and Y is half the canvas height plus
            // half the scaled length. It is truncated to whole pixels, like every later
            // coordinate.
            p1.X = 0f;
            p1.Y = (int)(cvs.ActualHeight / 2f + scl * totalLen / 2f);

            // Slightly different and geometrically tricky
            if ((culvertData.CulvertType == CulvertTypes.CastInPlace) &&
                ((culvertData.LeftEndSkewAngle != 90f) || (culvertData.RightEndSkewAngle != 90f)))
            {
                // Builds the skewed outline from five points. It starts at the bottom-left, raised
                // by fullwid*cos(angle) when the right end is under 90 degrees. It then goes up by
                // Length plus the skew terms, across by fullwid shifted by the left-end skew, down
                // again, and back to the starting point.
                pg = new Polygon();
                pg.Fill = Brushes.White;
                pg.Stroke = Brushes.Black;
                pg.StrokeThickness = 1f;
                p2a = p1;
                if (culvertData.RightEndSkewAngle < 90) p2a.Y -= (int)(scl * (fullwid * (float)Math.Cos(culvertData.RightEndSkewAngle * Math.PI / 180)));
                pg.Points.Add(p2a);

                // The four skew terms here are the same ones that lengthened totalLen, applied to
                // Y with a sign for each end and each side of 90 degrees.
                p2a.Y -= (int)(scl * culvertData.Length);
                if (culvertData.RightEndSkewAngle > 90f) p2a.Y -= (int)(scl * (fullwid * rf / (float)Math.Tan(Math.PI - (Math.PI / 180f) * (double)culvertData.RightEndSkewAngle)));
                else if (culvertData.RightEndSkewAngle < 90f) p2a.Y += (int)(scl * (fullwid * lf / (float)Math.Tan(culvertData.RightEndSkewAngle * Math.PI / 180)));
                if (culvertData.LeftEndSkewAngle > 90f) p2a.Y += (int)(scl * (fullwid * rf / (float)Math.Tan(Math.PI - (Math.PI / 180f) * (double)culvertData.LeftEndSkewAngle)));
                else if (culvertData.LeftEndSkewAngle < 90f) p2a.Y -= (int)(scl * (fullwid * lf / (float)Math.Tan(culvertData.LeftEndSkewAngle * Math.PI / 180)));
                pg.Points.Add(p2a);

                p2b = p2a;
                p2a.X += (int)(scl * fullwid);
                if (culvertData.LeftEndSkewAngle > 90) p2a.Y -= (int)(scl * (fullwid / (float)Math.Tan(Math.PI - (culvertData.LeftEndSkewAngle * Math.PI / 180.0))));
                else if (culvertData.LeftEndSkewAngle < 90f) p2a.Y += (int)(scl * (fullwid * (float)Math.Tan((Math.PI / 2.0) - (culvertData.LeftEndSkewAngle * Math.PI / 180.0))));
                pg.Points.Add(p2a);

                
                // slope1 and b1 give the top edge line y = slope1*x + b1 through the second and
                // third points. A rise under 2 pixels is treated as flat so that rounding does not
                // introduce a slight tilt.
                if (Math.Abs(p2a.Y - p2b.Y) < 2) slope1 = 0f;
                else slope1 = (float)(p2a.Y - p2b.Y) / (float)(p2a.X - p2b.X);
                b1 = (float)p2b.Y - slope1 * (float)p2b.X;

                // The fourth point comes from the top-right corner by adding the scaled Length and
                // then applying the same four skew terms used for the top-left corner.
                p2a.Y += (int)(scl * culvertData.Length);
                if (culvertData.RightEndSkewAngle > 90f) p2a.Y -= (int)(scl * (fullwid * rf / (float)Math.Tan(Math.PI - (Math.PI / 180f) * (double)culvertData.RightEndSkewAngle)));
                else if (culvertData.RightEndSkewAngle < 90f) p2a.Y += (int)(scl * (fullwid * lf / (float)Math.Tan(culvertData.RightEndSkewAngle * Math.PI / 180)));
                if (culvertData.LeftEndSkewAngle > 90f) p2a.Y += (int)(scl * (fullwid * rf / (float)Math.Tan(Math.PI - (Math.PI / 180f) * (double)culvertData.LeftEndSkewAngle)));
                else if (culvertData.LeftEndSkewAngle < 90f) p2a.Y -= (int)(scl * (fullwid * lf / (float)Math.Tan(culvertData.LeftEndSkewAngle * Math.PI / 180)));
                pg.Points.Add(p2a);
                
                p2b = p2a;
                p2a = p1;
                if (culvertData.RightEndSkewAngle < 90f) p2a.Y -= (int)(scl * (fullwid * (float)Math.Cos(culvertData.RightEndSkewAngle * Math.PI / 180)));
                pg.Points.Add(p2a);

                // The polygon is placed with Canvas.Left and Canvas.Bottom. The dashed lines below
                // get only Canvas.Left, so their Y values are used as canvas coordinates measured
                // from p1.
                Canvas.SetLeft(pg, xoff + ccx);
                Canvas.SetBottom(pg, yoff - ccy);
                cvs.Children.Add(pg);

                // slope2 and b2 give the bottom edge line through the fourth point and the closing
                // point, using the same 2-pixel flat rule.
                if (System.Math.Abs(p2a.Y - p2b.Y) < 2) slope2 = 0f;
                else slope2 = (float)(p2a.Y - p2b.Y) / (float)(p2a.X - p2b.X);
                b2 = (float)p2b.Y - slope2 * (float)p2b.X;

                // box layout lines
                for (int i = 0; i < culvertData.NumberOfBoxes; i++)
                {
                    p2b.X = p1.X + (int)(scl * (thkr + (i) * culvertData.ClearSpan + (i) * thkv));
                    p2b.Y = (int)(slope2 * (float)p2b.X + b2);
                    p2a.X = p2b.X;
                    p2a.Y = (int)(slope1*(float)p2a.X + b1);

                    ln = new Line();
                    ln.Stroke = Brushes.Black;
                    ln.StrokeThickness = 1;
                    ln.StrokeDashArray = new DoubleCollection(new double[] { 2 });
                    ln.X1 = p2b.X;
                    ln.Y1 = p2b.Y;
                    ln.X2 = p2a.X;
                    ln.Y2 = p2a.Y;
                    Canvas.SetLeft(ln, xoff + ccx);
                    cvs.Children.Add(ln);

                    p2b.X += (int)(scl * culvertData.ClearSpan);
                    p2b.Y = (int)(slope2 * (float)p2b.X + b2);
                    p2a.X = p2b.X;
                    p2a.Y = (int)(slope1 * (float)p2a.X + b1);
                    ln = new Line();
                    ln.Stroke = Brushes.Black;
                    ln.StrokeThickness = 1;
                    ln.StrokeDashArray = new DoubleCollection(new double[] { 2 });
                    ln.X1 = p2b.X;
                    ln.Y1 = p2b.Y;
                    ln.X2 = p2a.X;
                    ln.Y2 = p2a.Y;
                    Canvas.SetLeft(ln, xoff + ccx);
                    cvs.Children.Add(ln);
                }
            }
            else
            {
                // For square ends, draws a white rectangle fullwid wide by totalLen long (here
                // totalLen equals Length), placed at the top offset yoff2 - ccy.
                GeometryGroup gg = new GeometryGroup();
                RectangleGeometry rg = new RectangleGeometry();
                rg.Rect = new Rect(0, 0, scl * fullwid, scl * totalLen);
                System.Windows.Shapes.Path path = new Path();
                path.Fill = Brushes.White;
                path.Stroke = Brushes.Black;
                path.StrokeThickness = 1;
                path.Data = rg;
                gg.Children.Add(path.Data);

                Canvas.SetLeft(path, xoff + ccx);
                Canvas.SetTop(path, yoff2 - ccy);
                cvs.Children.Add(path);

                // box lines
                for (int i = 0; i < culvertData.NumberOfBoxes; i++)
                {
                    p2a.X = p1.X + (int)(scl * (thkr + i * culvertData.ClearSpan + i * thkv));
                    p2a.Y = p1.Y;
                    p2b.X = p2a.X;
                    p2b.Y = p2a.Y - (int)(scl * culvertData.Length);
                    ln = new Line();
                    ln.Stroke = Brushes.Black;
                    ln.StrokeThickness = 1;
                    ln.StrokeDashArray = new DoubleCollection(new double[] { 2 });
                    ln.X1 = p2a.X;
                    ln.Y1 = p2a.Y;
                    ln.X2 = p2b.X;
                    ln.Y2 = p2b.Y;
                    Canvas.SetLeft(ln, xoff + ccx);
                    cvs.Children.Add(ln);

                    p2a.X = p2a.X + (int)(scl * culvertData.ClearSpan);
                    p2b.X = p2a.X;
                    ln = new Line();
                    ln.Stroke = Brushes.Black;
                    ln.StrokeThickness = 1;
                    ln.StrokeDashArray = new DoubleCollection(new double[] { 2 });
                    ln.X1 = p2a.X;
                    ln.Y1 = p2a.Y;
                    ln.X2 = p2b.X;
                    ln.Y2 = p2b.Y;
                    Canvas.SetLeft(ln, xoff + ccx);
                    cvs.Children.Add(ln);
                }
            }
        }

        /// <summary>
        /// Draws the section across the boxes, with total width horizontally and ClearHeight plus
        /// the floor and roof slabs vertically. With a full bottom slab, the haunched openings are
        /// cut out of a solid rectangle. Otherwise a single polygon forms a frame open at the
        /// bottom, which can optionally be inverted.
        /// </summary>
        private void DrawSection(ref CulvertProject culvertData, ref Canvas cvs)
        {
            GeometryGroup gg;
            RectangleGeometry rg;
            PathGeometry pg;
            PathFigure pf = null;

            // Each thickness is divided by 12 and defaults to 1.0 when it is near zero. The floor
            // thickness is forced to 0 without a full bottom slab, so hgt becomes ClearHeight plus
            // the top slab.
            double thkr = 1.0; //wall thickness (required)
            double thkv = 1.0; //wall thickness (interior)
            double thkh = 1.0; //top thickness
            double thkf = 1.0; //bottom thickness
            if (System.Math.Abs(culvertData.BottomSlabThickness) > 0.00001) thkf = culvertData.BottomSlabThickness / 12d; //thickness of floor (selected)
            if (System.Math.Abs(culvertData.TopSlabThickness) > 0.00001) thkh = culvertData.TopSlabThickness / 12d; //thickness of ceiling (selected)
            if (System.Math.Abs(culvertData.ExteriorWallThickness) > 0.00001) thkr = culvertData.ExteriorWallThickness / 12d; //thickness of external walls
            if (System.Math.Abs(culvertData.InteriorWallThickness) > 0.00001) thkv = culvertData.InteriorWallThickness / 12d; //thickness of internal walls
            if (culvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab) thkf = 0f; //remove bottom thickness without a full bottom slab
            
            double xoff = 10;
            double xoff2 = 10;
            double yoff = 10;
            double yoff2 = 10;
            // Width uses the same formula as fullwid in DrawPlan. For height, ClearHeight 8 with
            // 12 for each slab gives 8 + 1 + 1 = 10.
            double wid = culvertData.NumberOfBoxes * culvertData.ClearSpan + (culvertData.NumberOfBoxes - 1) * thkv + 2*thkr; //total width
            double hgt = culvertData.ClearHeight + thkf + thkh; //total height

            // Uses the same smaller-of-two-fits scale and the same centring as DrawPlan.
            double sclx = System.Math.Abs((cvs.ActualWidth - xoff - xoff2) / wid);
            double scly = System.Math.Abs((cvs.ActualHeight - yoff - yoff2) / hgt);
            double scl;

            if (sclx < scly) scl = sclx;
            else scl = scly;

            double ccx = (cvs.ActualWidth - wid * scl - xoff - xoff2) / 2;
            double ccy = -(cvs.ActualHeight - hgt * scl - yoff - yoff2) / 2;

            // The full-slab geometry is built with Y pointing up from the bottom-left of the
            // section and is flipped afterwards.
            if (culvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
            {
                CombinedGeometry cg;
                gg = new GeometryGroup();
                rg = new RectangleGeometry();
                rg.Rect = new Rect(0, 0, scl * wid, scl * hgt);
                // Traces one opening per box. It starts at the left inner face, above the floor,
                // the bottom haunch and the added slab thickness. It runs up the left wall, along
                // the top haunch diagonal, across the soffit, down the other haunch and down the
                // right wall, then inward along the bottom haunch. Two floor segments of half the
                // span less BottomHaunchX follow, and IsClosed joins the last point back to the
                // start.
                for (int i = 0; i < culvertData.NumberOfBoxes; i++) // full bottom slab: create haunched interior
                {
                    pg = new PathGeometry();
                    pf = new PathFigure();
                    System.Windows.Point pt = new System.Windows.Point();
                    pt.X = (int)(scl * (thkr + (i) * culvertData.ClearSpan + (i) * thkv));					            // i=0: tr (bl latr)
                    pt.Y = (int)(scl * (thkf + culvertData.BottomHaunchY / 12d + culvertData.AddedThicknessForBottomSlab / 12d));	// i=0: tr (bl latr)
                    pf.StartPoint = pt;
                    pt.Y += (int)(scl * (culvertData.ClearHeight - culvertData.TopHaunchY / 12d - culvertData.BottomHaunchY / 12d - culvertData.AddedThicknessForBottomSlab / 12d));
                    pf.Segments.Add(new LineSegment(pt, true));
                    pt.X += (int)(scl * culvertData.TopHaunchX / 12d);
                    pt.Y += (int)(scl * culvertData.TopHaunchY / 12d);
                    pf.Segments.Add(new LineSegment(pt, true));
                    // Boxes before the last advance by the span less both top haunches. The last
                    // box computes its X from wid, so its soffit ends one exterior wall and one
                    // haunch short of the outer edge regardless of accumulated truncation.
                    if (i != culvertData.NumberOfBoxes - 1) pt.X += (int)(scl * (culvertData.ClearSpan - 2f * culvertData.TopHaunchX / 12d));
                    else pt.X = (int)(scl * (wid - thkr - (culvertData.TopHaunchX / 12d)));
                    pf.Segments.Add(new LineSegment(pt, true));
                    pt.X += (int)(scl * culvertData.TopHaunchX / 12d);	//i=0: br
                    pt.Y -= (int)(scl * culvertData.TopHaunchY / 12d);
                    pf.Segments.Add(new LineSegment(pt, true));
                    pt.Y -= (int)(scl * (culvertData.ClearHeight - culvertData.BottomHaunchY / 12d - culvertData.TopHaunchY / 12d - culvertData.AddedThicknessForBottomSlab / 12d));
                    pf.Segments.Add(new LineSegment(pt, true));
                    pt.X -= (int)(scl * culvertData.BottomHaunchX / 12d);
                    pt.Y -= (int)(scl * culvertData.BottomHaunchY / 12d);		//i=0: br (done)
                    pf.Segments.Add(new LineSegment(pt, true));
                    pt.X -= (int)(scl * (culvertData.ClearSpan / 2d - culvertData.BottomHaunchX / 12d));    //i=0: add slabadd
                    pt.Y += (int)(scl * culvertData.AddedThicknessForBottomSlab / 12d);                     //i=0: add slabadd
                    pf.Segments.Add(new LineSegment(pt, true));                                       //i=0: add slabadd
                    pt.X -= (int)(scl * (culvertData.ClearSpan / 2d - culvertData.BottomHaunchX / 12d));    //i=0: add slabadd
                    pt.Y += (int)(scl * culvertData.AddedThicknessForBottomSlab / 12d);                     //i=0: add slabadd
                    pf.Segments.Add(new LineSegment(pt, true));                                       //i=0: add slabadd
                    pf.IsClosed = true;	//i=0: tr 
                    pg.Figures = new PathFigureCollection() { pf };
                    gg.Children.Add(pg);
                }
                // Exclude subtracts the group of openings from the outer rectangle, leaving only
                // the concrete, which is filled light gray.
                cg = new CombinedGeometry(GeometryCombineMode.Exclude, rg, gg);
                System.Windows.Shapes.Path ph = new Path()
                {
                    Data = cg,
                    Stroke = Brushes.Black,
                    StrokeThickness = 1,
                    Fill = Brushes.LightGray
                };
                // The vertical flip makes the Y-up geometry render upward, and Canvas.Bottom
                // anchors it above the bottom margin.
                ph.LayoutTransform = new ScaleTransform(1, -1);
                Canvas.SetLeft(ph, xoff + ccx);
                Canvas.SetBottom(ph, yoff - ccy);
                cvs.Children.Add(ph);

                // box-dividing wall
                if (culvertData.WallJointLocation == WallJointLocations.Top ||
                    (culvertData.WallJointLocation == WallJointLocations.Bottom) || culvertData.WallJointLocation == WallJointLocations.Other)
                {
                    // ch is the scaled floor plus BottomHaunchY/12, and sx is the scaled
                    // ClearHeight less TopHaunchY/12. Other uses their midpoint lowered by
                    // WallJointLocationValue/12, while Top and Bottom snap to sx and ch. With scl
                    // 10, thkf 1, both haunches 12, ClearHeight 8 and value 12: ch = 20, sx = 70,
                    // the midpoint is 45, and 45 - 10 = 35.
                    int ch = (int)(scl * (thkf + culvertData.BottomHaunchY / 12));
                    int sx = (int)(scl * (culvertData.ClearHeight - culvertData.TopHaunchY / 12));
                    int jointpt = (int) (((ch + sx) / 2)) - (int)(scl * culvertData.WallJointLocationValue / 12);
                    if (culvertData.WallJointLocation == WallJointLocations.Top) jointpt = sx;
                    else if (culvertData.WallJointLocation == WallJointLocations.Bottom) jointpt = ch;

                    // Draws the first mark across the right exterior wall, from the inner face out
                    // to the outer edge.
                    System.Windows.Point p1 = new System.Windows.Point();
                    p1.X = (int)(scl * (thkr + culvertData.NumberOfBoxes * culvertData.ClearSpan + (culvertData.NumberOfBoxes - 1) * thkv));
                    p1.Y = jointpt;
                    System.Windows.Point p2 = new System.Windows.Point();
                    p2.X = p1.X + (int)(scl * (thkr));
                    p2.Y = jointpt;
                    // These lines have no flip and no Canvas.Bottom, so jointpt is used directly
                    // as a canvas Y coordinate.
                    Line ln = new Line();
                    ln.StrokeThickness = 1;
                    ln.Stroke = Brushes.Black;
                    ln.X1 = p1.X;
                    ln.Y1 = p1.Y;
                    ln.X2 = p2.X;
                    ln.Y2 = p2.Y;
                    Canvas.SetLeft(ln, xoff + ccx);
                    cvs.Children.Add(ln);

                    // Draws one mark per interior wall, the wall between box i-1 and box i,
                    // spanning thkv from thkr + i*span + (i-1)*thkv. For i=1 with thkr 1 and span
                    // 10, that runs from 11 to 11.67 before scaling.
                    for (int i = 1; i < culvertData.NumberOfBoxes; i++)
                    {
                        p1.X = (int)(scl * (thkr + i * culvertData.ClearSpan + (i - 1) * thkv));
                        p1.Y = jointpt;
                        p2.X = p1.X + (int)(scl * (thkv));
                        p2.Y = jointpt;
                        ln = new Line();
                        ln.StrokeThickness = 1;
                        ln.Stroke = Brushes.Black;
                        ln.X1 = p1.X;
                        ln.Y1 = p1.Y;
                        ln.X2 = p2.X;
                        ln.Y2 = p2.Y;
                        Canvas.SetLeft(ln, xoff + ccx);
                        cvs.Children.Add(ln);
                    }
                    // Draws the final mark across the left exterior wall, from its inner face at
                    // thkr back to X 0.
                    p1.X = (int)(scl * (thkr));
                    p1.Y = jointpt;
                    p2.X = p1.X - (int)(scl * (thkr));
                    p2.Y = jointpt;
                    ln = new Line();
                    ln.StrokeThickness = 1;
                    ln.Stroke = Brushes.Black;
                    ln.X1 = p1.X;
                    ln.Y1 = p1.Y;
                    ln.X2 = p2.X;
                    ln.Y2 = p2.Y;
                    Canvas.SetLeft(ln, xoff + ccx);
                    cvs.Children.Add(ln);
                }
            }
            else
            { // create traditional flat bottom
                // Builds a single polygon in canvas coordinates with Y pointing down, starting
                // from the bottom-left point p1.
                System.Windows.Point p1, p2;
                System.Windows.Shapes.Polygon poly;

                p1 = new System.Windows.Point();
                p1.X = 0;
                p1.Y = (int)(cvs.ActualHeight / 2 + scl * hgt / 2);
                poly = new Polygon()
                {
                    Fill = Brushes.LightGray,
                    Stroke = Brushes.Black,
                    StrokeThickness = 1
                };
                // Adds the outer corners in order: bottom-left, top-left, top-right and
                // bottom-right.
                p2 = new System.Windows.Point();
                p2.X = p1.X;
                p2.Y = p1.Y;
                poly.Points.Add(p2);
                p2.Y = p1.Y - (int)(scl * hgt);
                poly.Points.Add(p2);
                p2.X = p1.X + (int)(scl * wid);
                p2.Y = p1.Y - (int)(scl * hgt);
                poly.Points.Add(p2);
                p2.X = p1.X + (int)(scl * wid);
                p2.Y = p1.Y;
                poly.Points.Add(p2);
                // Boxes are visited right to left so the outline keeps moving leftward along the
                // bottom. Each box adds six points: the foot of its right inner face, the start of
                // the top haunch, the soffit corner, the opposite soffit corner, the end of the
                // left haunch, and the foot of its left inner face. Because thkf is 0 here, each
                // opening reaches the bottom edge.
                for (int i = culvertData.NumberOfBoxes - 1; i >= 0; i--)
                {
                    p2.X = p1.X + (int)(scl * (thkr + (i + 1) * culvertData.ClearSpan + i * thkv));
                    p2.Y = p1.Y;
                    poly.Points.Add(p2);
                    p2.X = p1.X + (int)(scl * (thkr + (i + 1) * culvertData.ClearSpan + i * thkv));
                    p2.Y = p1.Y - (int)(scl * (culvertData.ClearHeight - culvertData.TopHaunchY / 12d));
                    poly.Points.Add(p2);
                    p2.X = (int)(p1.X + (scl * (thkr - (culvertData.TopHaunchX / 12d) + (i + 1) * culvertData.ClearSpan + i * thkv)));
                    p2.Y = p1.Y - (int)(scl * culvertData.ClearHeight);
                    poly.Points.Add(p2);
                    p2.X = (int)(p1.X + (scl * (thkr + (culvertData.TopHaunchX / 12d) + (i) * culvertData.ClearSpan + i * thkv)));
                    p2.Y = p1.Y - (int)(scl * culvertData.ClearHeight);
                    poly.Points.Add(p2);
                    p2.X = (int)(p1.X + scl * (thkr + i * culvertData.ClearSpan + i * thkv));
                    p2.Y = p1.Y - (int)(scl * (culvertData.ClearHeight - culvertData.TopHaunchY / 12d));
                    poly.Points.Add(p2);
                    p2.X = (int)(p1.X + scl * (thkr + i * culvertData.ClearSpan + i * thkv));
                    p2.Y = p1.Y;
                    poly.Points.Add(p2);
                }
                // Returns to p1 so the outline ends where it began.
                poly.Points.Add(p1);

                // Mirrors the polygon vertically within its own Y band using newY = miny + (maxy -
                // Y), which puts the open side on top. With miny 100 and maxy 200, a point at 200
                // moves to 100 and a point at 130 moves to 170.
                if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                {

                    double maxy = double.NegativeInfinity;
                    double miny = double.PositiveInfinity;
                    double myt, dy;
                    foreach (Point ptx in poly.Points)
                    {
                        if (ptx.Y < miny) miny = ptx.Y;
                        if (ptx.Y > maxy) maxy = ptx.Y;
                    }

                    int n = poly.Points.Count;
                    PointCollection polyPointsNew = new PointCollection();
                    for (int i = 0; i < (n); i++)
                    {
                        myt = maxy;
                        dy = myt - poly.Points[i].Y;
                        polyPointsNew.Add(new Point() { X = poly.Points[i].X, Y = (int)(miny + dy) });
                    }
                    poly.Points = polyPointsNew;
                }
                // Places the polygon with Canvas.Left and Canvas.Bottom, like the full-slab
                // section path.
                Canvas.SetLeft(poly, xoff + ccx);
                Canvas.SetBottom(poly, yoff - ccy);
                cvs.Children.Add(poly);
            }
        }
    }
}

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;
namespace SolmeVan
{
    /// <summary>
    /// Interaction logic for tmpStartUpPreview.xaml
    /// </summary>
    public partial class tmpStartUpPreview : UserControl
    {
        /// <summary>
        /// The default is one tmpStartUpScrrenViewModel created at registration. The constructor
        /// gives each control its own instance, so CulvertData written in
        /// UserControl_DataContextChanged is not shared among them.
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register("ViewModel", typeof(tmpStartUpScrrenViewModel), typeof(tmpStartUpPreview), new PropertyMetadata(new tmpStartUpScrrenViewModel() ));
        /// <summary>
        /// SetCurrentValue runs before InitializeComponent, so the control's own view model is
        /// already in place when the markup is loaded; SetCurrentValue changes the effective value
        /// without replacing a local value or binding that may be set later.
        /// </summary>
        public tmpStartUpPreview()
        {
            SetCurrentValue( ViewModelProperty, new tmpStartUpScrrenViewModel() );
            InitializeComponent();
        }

        /// <summary>
        /// CLR wrapper over ViewModelProperty, so code and bindings reach the same per-instance
        /// value.
        /// </summary>
        public tmpStartUpScrrenViewModel ViewModel
        {
            get => (tmpStartUpScrrenViewModel)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        /// <summary>
        /// Adds one filled blue ellipse sized to rect. rect.X is measured from the left edge of the
        /// section drawing, so its canvas Left adds leftMargin and the centring offset dx; rect.Y
        /// is already a canvas y and is set as Top. Callers pass a 2 by 2 rect whose corner is
        /// moved back by barOffs, so the dot is centred on the bar position.
        /// </summary>
        void DrawReinfCircle( System.Drawing.Rectangle rect, double leftMargin, double dx, ref Canvas cvs )
        {
            var circle = new Ellipse();
            circle.Height = rect.Height;
            circle.Width = rect.Width;
            circle.Fill = Brushes.Blue;
            circle.Stroke = Brushes.Blue;
            circle.StrokeThickness = 1;
            Canvas.SetLeft( circle, leftMargin + dx + rect.X );
            Canvas.SetTop( circle, rect.Y );
            cvs.Children.Add( circle );
        }

        /// <summary>
        /// Adds a 1-unit blue line between the two points. Only Canvas.Left is set (leftMargin +
        /// dx), so X1 and X2 are offsets from the section's left edge while Y1 and Y2 are used as
        /// canvas y values; both points must already be mirrored if the design is inverted
        /// three-sided.
        /// </summary>
        void DrawReinfLine( Point ptFirst, Point ptSecond, double leftMargin, double dx, ref Canvas cvs )
        {
            var line = new Line();
            line.StrokeThickness = 1;
            line.Stroke = Brushes.Blue;
            line.X1 = ptFirst.X;
            line.Y1 = ptFirst.Y;
            line.X2 = ptSecond.X;
            line.Y2 = ptSecond.Y;
            Canvas.SetLeft( line, leftMargin + dx );
            cvs.Children.Add( line );
        }

        /// <summary>
        /// Draws every bar group found in the bar schedule over the section outline: outside faces
        /// first (exterior walls, top slab, bottom slab, corners), then inside faces and interior
        /// walls. Every y is found by subtracting scaled heights from the section bottom,
        /// botStartPt.Y, and mirrored with minY + (maxY - y) for inverted three-sided designs. It
        /// must run after UpdateSectionView, which clears the canvas and supplies minY and maxY.
        /// </summary>
        void DrawSectionReinf( CulvertProject culvertData, double minY, double maxY )
        {
            Canvas cvs;

            // Same canvas choice as UpdateSectionView, so the bars are drawn on the canvas that
            // holds the section outline.
            if (culvertData.CulvertDesignType == CulvertDesignTypes.VerticalBox)
                cvs = this.planView;
            else
                cvs = this.sectionView;

            // One CBarMark instance is filled by each GetBarMark call, and bBarExists holds that
            // call's result for the next test.
            bool bBarExists;
            CBarMark barMark = new CBarMark();

            // dx is a pixel inset from the face being drawn; each bar group on a face adds to it,
            // so the next group is drawn further inside the concrete. barOffs is the radius in
            // pixels of the dots for longitudinal bars, and barDia holds the diameter of the
            // current group, divided by 12 wherever it is scaled.
            int dx = 0;
            int barOffs = 0;
            float barDia = 0.0f;

            // A thickness within 1e-5 of zero falls back to 1.0, so the section still gets a wall
            // or slab one unit thick instead of a zero or vanishing dimension. For example,
            // TopSlabThickness 9 gives 0.75.
            double botSlabThk = 1.0;
            double topSlabThk = 1.0;
            double extWallThk = 1.0;
            double intWallThk = 1.0;

            if (Math.Abs(culvertData.BottomSlabThickness) > 1e-5)
                botSlabThk = culvertData.BottomSlabThickness / 12.0;
            if (Math.Abs(culvertData.TopSlabThickness) > 1e-5)
                topSlabThk = culvertData.TopSlabThickness / 12.0;
            if (Math.Abs(culvertData.ExteriorWallThickness) > 1e-5)
                extWallThk = culvertData.ExteriorWallThickness / 12.0;
            if (Math.Abs(culvertData.InteriorWallThickness) > 1e-5)
                intWallThk = culvertData.InteriorWallThickness / 12.0;
            // Without a full bottom slab the section height is ClearHeight plus the top slab only,
            // and every bottom-slab y below lands on the section bottom.
            if (culvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab)
                botSlabThk = 0;

            // The margins must equal those in UpdateSectionView; otherwise the scale and offsets
            // here would not line up with the outline.
            double bottomMargin = 10.0;
            double topMargin = 10.0;
            double leftMargin = 10.0;
            double rightMargin = 10.0;

            // Example: 2 boxes with ClearSpan 10 and 12-inch walls give absWidth = 2*10 + 1*1 +
            // 2*1 = 23; with ClearHeight 8 and 12-inch slabs, absHeight = 8 + 1 + 1 = 10.
            double absWidth = culvertData.NumberOfBoxes * culvertData.ClearSpan + (culvertData.NumberOfBoxes - 1) * intWallThk + 2 * extWallThk;
            double absHeight = culvertData.ClearHeight + botSlabThk + topSlabThk;

            // Math.Abs keeps each scale positive even when the canvas is smaller than its margins.
            // Example: a 400 by 200 canvas gives 380/23 ≈ 16.52 across and 180/10 = 18 down.
            double scaleFactor1 = Math.Abs( ( cvs.ActualWidth - leftMargin - rightMargin ) / absWidth );
            double scaleFactor2 = Math.Abs( ( cvs.ActualHeight - topMargin - bottomMargin ) / absHeight );

            // The smaller scale is taken so the whole section fits both ways; in the example it is
            // 16.52.
            double scaleFactor = scaleFactor1 > scaleFactor2 ? scaleFactor2 : scaleFactor1;

            // Horizontal offset that centres the scaled section between the margins; in the
            // example (400 - 23*16.52 - 20)/2 ≈ 0.
            double dx0 = ( cvs.ActualWidth - absWidth * scaleFactor - leftMargin - rightMargin ) / 2.0;
            double dy0 = -( cvs.ActualHeight - absHeight * scaleFactor - topMargin - bottomMargin ) / 2.0;

            Point startPt, endPt;
            startPt = new Point();
            endPt = new Point();

            Point botStartPt;
            botStartPt = new Point();

            // botStartPt is the section's bottom-left in canvas terms. X is 0 because the
            // horizontal margin and centring are added by the draw helpers; Y centres the scaled
            // height on the canvas, e.g. 200/2 + 16.52*10/2 = 182.6, truncated to 182.
            botStartPt.X = 0;
            botStartPt.Y = (int)( cvs.ActualHeight / 2.0 + scaleFactor * absHeight / 2.0 );


            #region Outside Faces of Walls
            // Pixel insets for the corner bars, each computed from the relevant cover plus half
            // the bar diameter and held to at least 2.
            int coverExt = 0;
            int coverTop = 0;
            int coverBot = 0;

            // Vertical bars near the outer face of both exterior walls; the group is drawn only
            // when more than one bar is scheduled.
            bBarExists = culvertData.BarSchedule.GetBarMark( BarLocationTypes.ExteriorWallOutsideFace, ref barMark );
            if (bBarExists)
            {
                if (barMark.Quantity > 1)
                {
                    float barLength;
                    // Rebar uses the scheduled length; mesh derives the length in inches from the
                    // full height less the top and bottom exterior covers, e.g. ClearHeight 8,
                    // 12-inch slabs and 2-inch covers give 96 + 24 - 4 = 116.
                    if (culvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    {
                        barDia = (float)ReinforcementLibrary.BarDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        barLength = barMark.Length;
                    }
                    else
                    {
                        barDia = (float)ReinforcementLibrary.MeshDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        barLength = culvertData.ClearHeight * 12 + culvertData.TopSlabThickness + culvertData.BottomSlabThickness - culvertData.CoverExteriorTopSlab - culvertData.CoverExteriorBottomSlab;
                    } // if rebar

                    // Inset from the outer face: scale times (cover plus half the diameter) / 12,
                    // at least 2 pixels. Example: cover 2, diameter 0.5, scale 16.52 gives 16.52 *
                    // (0.1667 + 0.0208) ≈ 3.1, so dx = 3.
                    dx = (int)( scaleFactor * ( culvertData.CoverExteriorWalls / 12.0f + barDia / 2.0f / 12.0f ) );
                    if (dx < 2)
                        dx = 2;
                    // With a joint at an Other location each wall bar is drawn in two pieces; this
                    // upper piece starts 2/12 above the joint height, absHeight/2 +
                    // WallJointLocationValue/12, and runs to mid-depth of the top slab.
                    if (culvertData.WallJointLocation == WallJointLocations.Other)
                    {
                        startPt.Y = botStartPt.Y - (int)( scaleFactor * ( absHeight / 2.0 + culvertData.WallJointLocationValue / 12.0 + 2.0f / 12.0f ) );
                        endPt.Y = botStartPt.Y - (int)( scaleFactor * ( absHeight - topSlabThk / 2.0 ) );
                        // Mirrors a y inside the section band: y' = minY + (maxY - y). Example:
                        // minY 20, maxY 120 and y 30 give 110, so points near the top move to the
                        // bottom.
                        if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        {
                            startPt.Y = minY + ( maxY - startPt.Y );
                            endPt.Y = minY + ( maxY - endPt.Y );
                        } // if
                    } // if wall joint at other location
                    else if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                    {
                        var y0 = botStartPt.Y - (int)( scaleFactor * ( absHeight / 2.0 - barLength / 2.0 / 12 ) );
                        if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        {
                            var dy = maxY - y0;
                            startPt.Y = minY + dy;
                        } // if
                        else startPt.Y = y0;

                        var y1 = botStartPt.Y - (int)( scaleFactor * ( absHeight / 2.0 + barLength / 2 / 12 ) );
                        if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        {
                            var dy = maxY - y1;
                            endPt.Y = minY + dy;
                        } // if
                        else endPt.Y = y1;
                    } // if Inverted 3-sided culvert
                    else
                    {
                        // The bar is centred on mid-height, half of barLength/12 each way.
                        // Example: barLength 116 and absHeight 10 give start 182 - (int)(16.52 *
                        // 0.167) = 180 and end 182 - (int)(16.52 * 9.83) = 20.
                        startPt.Y = botStartPt.Y - (int)( scaleFactor * ( absHeight / 2.0 - barLength / 2 / 12 ) );
                        endPt.Y = botStartPt.Y - (int)( scaleFactor * ( absHeight / 2.0 + barLength / 2 / 12 ) );
                    } // else

                    // The left bar sits dx inside the left outer face and the right bar dx inside
                    // the right outer face, both over the same y range.
                    startPt.X = botStartPt.X + dx;
                    endPt.X = startPt.X;
                    DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );

                    startPt.X = botStartPt.X + (int)( scaleFactor * absWidth ) - dx;
                    endPt.X = startPt.X;
                    DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );

                    // Lower piece of a split wall bar: from mid-depth of the bottom slab up to
                    // 2/12 below the joint, leaving a 4/12 gap that straddles the joint.
                    if (culvertData.WallJointLocation == WallJointLocations.Other)
                    {
                        startPt.Y = botStartPt.Y - (int)( scaleFactor * ( botSlabThk / 2 ) );
                        //  Inverted 3-sided data
                        if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        {
                            var dy = maxY - startPt.Y;
                            startPt.Y = minY + dy;
                        } // if 3-sided culvert
                        endPt.Y = botStartPt.Y - (int)( scaleFactor * ( absHeight / 2.0 + culvertData.WallJointLocationValue / 12.0 - 2.0f / 12.0f ) );
                        if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        {
                            var dy = maxY - endPt.Y;
                            endPt.Y = minY + dy;
                        } // if 3-sided culvert

                        startPt.X = botStartPt.X + dx;
                        endPt.X = startPt.X;
                        DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );
                        startPt.X = botStartPt.X + (int)( scaleFactor * absWidth ) - dx;
                        endPt.X = startPt.X;
                        DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );
                    } // if wall joint at other location

                    // dx moves inward by the bar radius so the longitudinal dots of the next group
                    // sit just inside these vertical bars.
                    dx = dx + (int)( scaleFactor * barDia / 2.0 / 12.0 );
                } // if number of bars greater then 1
            } // if horizontal bars in exterior walls exist

            // Longitudinal bars on the outer faces of the exterior walls, shown as dots. The mesh
            // count covers both walls: e.g. 2 * Convert.ToInt32((96 + 24 - 4 - 1) / 6) = 2 * 19 =
            // 38, with Convert.ToInt32 rounding 19.17 to the nearest whole number.
            bBarExists = culvertData.BarSchedule.GetBarMark( BarLocationTypes.LongitudinalExtWallOutsideFace, ref barMark );
            if (bBarExists)
            {
                if (barMark.Quantity > 1)
                {
                    int numberOfBars;
                    if (culvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    {
                        barDia = (float)ReinforcementLibrary.BarDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        numberOfBars = barMark.Quantity;
                    }
                    else
                    {
                        barDia = (float)ReinforcementLibrary.MeshDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        numberOfBars = 2 * Convert.ToInt32( ( culvertData.ClearHeight * 12 + culvertData.TopSlabThickness + culvertData.BottomSlabThickness - culvertData.CoverExteriorTopSlab - culvertData.CoverExteriorBottomSlab - 1 ) / barMark.Spacing );
                    } // if rebar
                    // dx grows by 1 and barOffs is 1, so each dot is a 2-pixel circle centred at
                    // the new inset.
                    dx = dx + 1;
                    barOffs = 1;

                    // Bars per wall face are numberOfBars / (2 * NumberOfSets); span is the
                    // distance from first to last dot and y0 places the first dot so the column is
                    // centred on mid-height. Example: 19 dots at spacing 6 give span 9 and y0 = 5
                    // - 4.5 = 0.5.
                    double span = ( numberOfBars / ( 2 * barMark.NumberOfSets ) - 1 ) * barMark.Spacing / 12.0f;
                    double y0 = absHeight / 2 - span / 2.0;
                    for (var i = 0; i < numberOfBars / ( 2 * barMark.NumberOfSets ); i++)
                    {
                        var rect = new System.Drawing.Rectangle();
                        // Left dot at dx inside the left outer face; the right dot uses the same y
                        // at dx inside the right outer face, then y0 steps up by one spacing.
                        rect.X = (int)botStartPt.X + dx - barOffs;
                        rect.Y = (int)botStartPt.Y - (int)( scaleFactor * y0 ) - barOffs;

                        if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        {
                            var dy = maxY - rect.Y;
                            rect.Y = (int)( minY + dy );
                        } // if
                        rect.Height = 2 * barOffs;
                        rect.Width = 2 * barOffs;
                        DrawReinfCircle( rect, leftMargin, dx0, ref cvs );

                        rect.X = (int)botStartPt.X + (int)( scaleFactor * absWidth ) - dx - barOffs;
                        DrawReinfCircle( rect, leftMargin, dx0, ref cvs );
                        y0 = y0 + barMark.Spacing / 12.0f;
                    } // for each bar

                    // The next layer moves in by the scaled radius, but by 2 pixels whenever that
                    // radius truncates below 3, so layers stay visibly apart.
                    if ((int)( scaleFactor * barDia / 2.0 / 12.0 ) < 3)
                        dx = dx + 2;
                    else
                        dx = dx + (int)( scaleFactor * barDia / 2.0 / 12.0 );
                } // if number of bars greater then 1
            } // if longitudinal bars in exterior wall exist

            // Transverse bars near the outer face of the top slab, drawn as one horizontal line
            // centred on the section width; dx restarts from the top cover. Mesh length spans the
            // full width less two wall covers, e.g. one box with ClearSpan 10, 12-inch walls and
            // 2-inch cover gives 120 + 24 - 4 = 140.
            bBarExists = culvertData.BarSchedule.GetBarMark( BarLocationTypes.TopSlabOutsideFace, ref barMark );
            if (bBarExists)
            {
                if (barMark.Quantity > 0)
                {
                    float barLength;
                    if (culvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    {
                        barDia = (float)ReinforcementLibrary.BarDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        barLength = barMark.Length;
                    }
                    else
                    {
                        barDia = (float)ReinforcementLibrary.MeshDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        barLength = culvertData.ClearSpan * 12 + 2 * culvertData.ExteriorWallThickness + ( culvertData.NumberOfBoxes - 1 ) * ( culvertData.ClearSpan * 12 + culvertData.InteriorWallThickness ) - 2 * culvertData.CoverExteriorWalls;
                    } // else
                    dx = (int)( scaleFactor * ( culvertData.CoverExteriorTopSlab / 12.0f + barDia / 2.0f / 12.0f ) );
                    if (dx < 2)
                        dx = 2;
                    // The left end sits at absWidth/2 less half the bar length, so the line is
                    // centred; y is the section top (botStartPt.Y minus the scaled height) moved
                    // down by dx into the slab.
                    startPt.X = (int)( botStartPt.X + scaleFactor * ( absWidth / 2 - barLength / 2.0f / 12.0f ) );
                    startPt.Y = botStartPt.Y - (int)( scaleFactor * absHeight ) + dx;

                    if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                    {
                        var dy = maxY - startPt.Y;
                        startPt.Y = minY + dy;
                    } // if

                    endPt.X = botStartPt.X + (int)( scaleFactor * ( absWidth / 2 + barLength / 2.0f / 12.0f ) );
                    endPt.Y = startPt.Y;
                    DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );

                    dx = dx + (int)( scaleFactor * barDia / 2.0 / 12.0 );
                } // if
            } // if top slab outside bars exist

            // Longitudinal dots near the top slab's outer face, spread across the width in one row
            // of numberOfBars / NumberOfSets dots. Mesh count example: one box, ClearSpan 10,
            // 12-inch wall and spacing 6 give Convert.ToInt32((120 + 12) / 6) = 22.
            bBarExists = culvertData.BarSchedule.GetBarMark( BarLocationTypes.LongitudinalTopSlabOutsideFace, ref barMark );
            if (bBarExists)
            {
                if (barMark.Quantity > 0)
                {
                    int numberOfBars;
                    if (culvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    {
                        barDia = (float)ReinforcementLibrary.BarDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        numberOfBars = barMark.Quantity;
                    }
                    else
                    {
                        barDia = (float)ReinforcementLibrary.MeshDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        numberOfBars = Convert.ToInt32( ( culvertData.ClearSpan * 12 + ( culvertData.NumberOfBoxes - 1 ) * ( culvertData.ClearSpan * 12 + culvertData.InteriorWallThickness ) + culvertData.ExteriorWallThickness ) / barMark.Spacing );
                    } // else
                    dx = dx + 1;
                    barOffs = 1;

                    double span = ( numberOfBars / barMark.NumberOfSets - 1 ) * barMark.Spacing / 12.0f;
                    // x0 places the first dot so the row is centred on the section width; each dot
                    // then steps right by one spacing.
                    double x0 = absWidth / 2 - span / 2.0;
                    for (var i = 0; i < numberOfBars / barMark.NumberOfSets; i++)
                    {
                        var rect = new System.Drawing.Rectangle();
                        rect.X = (int)botStartPt.X + (int)( scaleFactor * x0 ) - barOffs;
                        rect.Y = (int)botStartPt.Y - (int)( scaleFactor * absHeight ) + dx - barOffs;
                        if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        {
                            var dy = maxY - rect.Y;
                            rect.Y = (int)( minY + dy );
                        } // if
                        rect.Height = 2 * barOffs;
                        rect.Width = 2 * barOffs;
                        DrawReinfCircle( rect, leftMargin, dx0, ref cvs );
                        x0 = x0 + barMark.Spacing / 12.0f;
                    } // for each bar

                    if ((int)( scaleFactor * barDia / 2.0 / 12.0 ) < 3)
                        dx = dx + 2;
                    else
                        dx = dx + (int)( scaleFactor * barDia / 2.0 / 12.0 );
                } // if
            } // if longitudinal top slab outside bars exist

            // Transverse bars near the bottom slab's outer face: same centring as the top slab,
            // but the line sits dx above the section bottom, with dx restarted from the bottom
            // cover.
            bBarExists = culvertData.BarSchedule.GetBarMark( BarLocationTypes.BottomSlabOutsideFace, ref barMark );
            if (bBarExists)
            {
                if (barMark.Quantity > 0)
                {
                    float barLength;
                    if (culvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    {
                        barDia = (float)ReinforcementLibrary.BarDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        barLength = barMark.Length;
                    }
                    else
                    {
                        barDia = (float)ReinforcementLibrary.MeshDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        barLength = culvertData.ClearSpan * 12 + 2 * culvertData.ExteriorWallThickness + ( culvertData.NumberOfBoxes - 1 ) * ( culvertData.ClearSpan * 12f + culvertData.InteriorWallThickness ) - 2 * culvertData.CoverExteriorWalls;
                    } // else
                    dx = (int)( scaleFactor * ( culvertData.CoverExteriorBottomSlab / 12.0f + barDia / 2.0f / 12.0f ) );
                    if (dx < 2)
                        dx = 2;
                    startPt.X = (int)( botStartPt.X + scaleFactor * ( absWidth / 2 - barLength / 2.0f / 12.0f ) );
                    startPt.Y = botStartPt.Y - dx;

                    if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                    {
                        var dy = maxY - startPt.Y;
                        startPt.Y = minY + dy;
                    } // if

                    endPt.X = (int)( botStartPt.X + scaleFactor * ( absWidth / 2 + barLength / 2.0f / 12.0f ) );
                    endPt.Y = startPt.Y;
                    DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );
                    dx = dx + (int)( scaleFactor * barDia / 2.0 / 12.0 );
                } // if
            } // if bottom slab outsize bars exist

            // Longitudinal dots near the bottom slab's outer face, in one row dx above the section
            // bottom, centred across the width.
            bBarExists = culvertData.BarSchedule.GetBarMark( BarLocationTypes.LongitudinalBottomSlabOutsideFace, ref barMark );
            if (bBarExists)
            {
                if (barMark.Quantity > 0)
                {
                    int numberOfBars;
                    if (culvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    {
                        barDia = (float)ReinforcementLibrary.BarDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        numberOfBars = barMark.Quantity;
                    }
                    else
                    {
                        barDia = (float)ReinforcementLibrary.MeshDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        numberOfBars = Convert.ToInt32( ( culvertData.ClearSpan * 12 + ( culvertData.NumberOfBoxes - 1 ) * ( culvertData.ClearSpan * 12 + culvertData.InteriorWallThickness ) + culvertData.ExteriorWallThickness ) / barMark.Spacing );
                    } // else
                    dx = dx + 1;
                    barOffs = 1;

                    double span = ( numberOfBars / barMark.NumberOfSets - 1 ) * barMark.Spacing / 12.0f;
                    double x0 = absWidth / 2 - span / 2.0;
                    for (var i = 0; i < numberOfBars / barMark.NumberOfSets; i++)
                    {
                        var rect = new System.Drawing.Rectangle();
                        rect.X = (int)botStartPt.X + (int)( scaleFactor * x0 ) - barOffs;
                        rect.Y = (int)botStartPt.Y - dx - barOffs;

                        if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        {
                            var dy = maxY - rect.Y;
                            rect.Y = (int)( minY + dy );
                        } // if

                        rect.Height = 2 * barOffs;
                        rect.Width = 2 * barOffs;
                        DrawReinfCircle( rect, leftMargin, dx0, ref cvs );
                        x0 = x0 + barMark.Spacing / 12.0f;
                    } // for each bar

                    if ((int)( scaleFactor * barDia / 2.0 / 12.0 ) < 3)
                        dx = dx + 2;
                    else
                        dx = dx + (int)( scaleFactor * barDia / 2.0 / 12.0 );
                } // if
            } // if longitudinal bars for outside faces of bottom slab exists

            // Top corner bars are drawn for rebar and when at least one is scheduled. Each corner
            // bar starts at its corner, inset by the wall cover and the top-slab cover; the left
            // bar's horizontal leg runs right and its vertical leg runs down.
            bBarExists = culvertData.BarSchedule.GetBarMark( BarLocationTypes.CornerTopBar, ref barMark );
            if (bBarExists && culvertData.ReinforcementType == ReinforcementTypes.Rebar)
            {
                if (barMark.Quantity > 0)
                {
                    if (culvertData.ReinforcementType == ReinforcementTypes.Rebar)
                        barDia = (float)ReinforcementLibrary.BarDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                    else
                        barDia = (float)ReinforcementLibrary.MeshDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                    coverExt = (int)( scaleFactor * ( culvertData.CoverExteriorWalls / 12.0f + barDia / 2.0f / 12.0f ) );
                    if (coverExt < 2)
                        coverExt = 2;
                    coverTop = (int)( scaleFactor * ( culvertData.CoverExteriorTopSlab / 12.0f + barDia / 2.0f / 12.0f ) );
                    if (coverTop < 2)
                        coverTop = 2;
                    startPt.X = botStartPt.X + coverExt;
                    startPt.Y = botStartPt.Y + coverTop - (int)( scaleFactor * absHeight );

                    if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                    {
                        var dy = maxY - startPt.Y;
                        startPt.Y = minY + dy;
                    } // if
                    // A U-shaped bar's horizontal run is CenterLength; other shapes use
                    // HorizLegLength.
                    if (barMark.Shape == BarShapeTypes.UShaped)
                        endPt.X = startPt.X + (int)( scaleFactor * barMark.CenterLength / 12.0 );
                    else
                        endPt.X = startPt.X + (int)( scaleFactor * barMark.HorizLegLength / 12.0 );
                    endPt.Y = startPt.Y;
                    DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );

                    // The vertical leg goes down from the unmirrored start by VertLegLength; the
                    // end is recomputed from botStartPt rather than from the already mirrored
                    // start, then mirrored itself.
                    endPt.X = startPt.X;
                    endPt.Y = botStartPt.Y + coverTop - (int)( scaleFactor * absHeight ) + (int)( scaleFactor * barMark.VertLegLength / 12.0 );

                    if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                    {
                        var dy = maxY - endPt.Y;
                        endPt.Y = minY + dy;
                    } // if

                    DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );

                    // Right corner bar: same construction measured from the right outer face, with
                    // the horizontal leg running left.
                    startPt.X = botStartPt.X - coverExt + (int)( scaleFactor * absWidth );
                    startPt.Y = botStartPt.Y + coverTop - (int)( scaleFactor * absHeight );

                    if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                    {
                        var dy = maxY - startPt.Y;
                        startPt.Y = minY + dy;
                    } // if


                    if (barMark.Shape == BarShapeTypes.UShaped)
                        endPt.X = startPt.X - (int)( scaleFactor * barMark.CenterLength / 12.0 );
                    else
                        endPt.X = startPt.X - (int)( scaleFactor * barMark.HorizLegLength / 12.0 );
                    endPt.Y = startPt.Y;
                    // For a U-shaped bar the run drawn from the left corner already spans
                    // CenterLength, so at the right corner only the vertical leg is added.
                    if (barMark.Shape != BarShapeTypes.UShaped)
                        DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );

                    endPt.X = startPt.X;
                    endPt.Y = botStartPt.Y + coverTop - (int)( scaleFactor * absHeight ) + (int)( scaleFactor * barMark.VertLegLength / 12.0 );

                    if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                    {
                        var dy = maxY - endPt.Y;
                        endPt.Y = minY + dy;
                    } // if

                    DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );
                } // if
            } // if bars at corner top exist

            // Bottom corner bars, for rebar and when more than one is scheduled: inset from the
            // bottom corners by the wall and bottom-slab covers, with vertical legs going up.
            bBarExists = culvertData.BarSchedule.GetBarMark( BarLocationTypes.CornerBottomBar, ref barMark );
            if (bBarExists && culvertData.ReinforcementType == ReinforcementTypes.Rebar)
            {
                if (barMark.Quantity > 1)
                {
                    if (culvertData.ReinforcementType == ReinforcementTypes.Rebar)
                        barDia = (float)ReinforcementLibrary.BarDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                    else
                        barDia = (float)ReinforcementLibrary.MeshDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                    coverExt = (int)( scaleFactor * ( culvertData.CoverExteriorWalls / 12.0f + barDia / 2.0f / 12.0f ) );
                    if (coverExt < 2)
                        coverExt = 2;
                    coverBot = (int)( scaleFactor * ( culvertData.CoverExteriorBottomSlab / 12.0f + barDia / 2.0f / 12.0f ) );
                    if (coverBot < 2)
                        coverBot = 2;
                    startPt.X = botStartPt.X + coverExt;
                    startPt.Y = botStartPt.Y - coverBot;
                    if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                    {
                        var dy = maxY - startPt.Y;
                        startPt.Y = minY + dy;
                    } // if

                    if (barMark.Shape == BarShapeTypes.UShaped)
                        endPt.X = startPt.X + (int)( scaleFactor * barMark.CenterLength / 12.0 );
                    else
                        endPt.X = startPt.X + (int)( scaleFactor * barMark.HorizLegLength / 12.0 );
                    endPt.Y = startPt.Y;
                    DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );

                    endPt.X = startPt.X;
                    endPt.Y = botStartPt.Y - coverBot - (int)( scaleFactor * barMark.VertLegLength / 12.0 );

                    if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                    {
                        var dy = maxY - endPt.Y;
                        endPt.Y = minY + dy;
                    } // if

                    DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );

                    startPt.X = botStartPt.X - coverExt + (int)( scaleFactor * absWidth );
                    startPt.Y = botStartPt.Y - coverBot;
                    if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                    {
                        var dy = maxY - startPt.Y;
                        startPt.Y = minY + dy;
                    } // if

                    if (barMark.Shape == BarShapeTypes.UShaped)
                        endPt.X = startPt.X - (int)( scaleFactor * barMark.CenterLength / 12.0 );
                    else
                        endPt.X = startPt.X - (int)( scaleFactor * barMark.HorizLegLength / 12.0 );
                    endPt.Y = startPt.Y;
                    if (barMark.Shape != BarShapeTypes.UShaped)
                        DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );

                    endPt.X = startPt.X;
                    endPt.Y = botStartPt.Y - coverBot - (int)( scaleFactor * barMark.VertLegLength / 12.0 );

                    if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                    {
                        var dy = maxY - endPt.Y;
                        endPt.Y = minY + dy;
                    } // if

                    DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );
                } // if
            } // if bars at corner bottom exist

            #endregion

            #region Inside Faces of Walls

            // Transverse bars near the inside face of the top slab, as one centred horizontal
            // line; dx restarts from CoverInteriorTop. Mesh length covers the openings and
            // interior walls plus two interior covers, e.g. 2 boxes, ClearSpan 10, 12-inch
            // interior wall and cover 2 give 120 + 132 + 4 = 256.
            bBarExists = culvertData.BarSchedule.GetBarMark( BarLocationTypes.TopSlabInsideFace, ref barMark );
            if (bBarExists)
            {
                if (barMark.Quantity > 0)
                {
                    float barLength;
                    if (culvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    {
                        barDia = (float)ReinforcementLibrary.BarDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        barLength = barMark.Length;
                    }
                    else
                    {
                        barDia = (float)ReinforcementLibrary.MeshDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        barLength = culvertData.ClearSpan * 12 + ( culvertData.NumberOfBoxes - 1 ) * ( culvertData.ClearSpan * 12 + culvertData.InteriorWallThickness ) + 2 * culvertData.CoverInterior;

                    } // else if 

                    dx = (int)( scaleFactor * ( culvertData.CoverInteriorTop / 12.0f + barDia / 2.0f / 12.0f ) );
                    if (dx < 2)
                        dx = 2;
                    // barLength/24 is half the bar length after dividing by 12, so span is the
                    // left end of a centred bar: 23/2 - 256/24 ≈ 0.83 in the example.
                    double span = absWidth / 2 - barLength / 24.0f;
                    startPt.X = botStartPt.X + (int)( scaleFactor * span );
                    // The underside of the top slab lies botSlabThk + ClearHeight above the
                    // bottom; subtracting dx lifts the bar into the slab.
                    startPt.Y = botStartPt.Y - (int)( scaleFactor * ( botSlabThk + culvertData.ClearHeight ) ) - dx;

                    if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                    {
                        var dy = maxY - startPt.Y;
                        startPt.Y = minY + dy;
                    } // if 

                    endPt.X = startPt.X + (int)( scaleFactor * barLength / 12f );
                    endPt.Y = startPt.Y;
                    DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );

                    dx = dx + (int)( scaleFactor * barDia / 2.0 / 12.0 );
                } // if
            } // if top slab inside bars exist

            // Longitudinal dots near the inside face of the top slab, in one centred row dx above
            // its underside; the mesh count uses the clear width only.
            bBarExists = culvertData.BarSchedule.GetBarMark( BarLocationTypes.LongitudinalTopSlabInsideFace, ref barMark );
            if (bBarExists)
            {
                if (barMark.Quantity > 0)
                {
                    int numberOfBars;
                    if (culvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    {
                        barDia = (float)ReinforcementLibrary.BarDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        numberOfBars = barMark.Quantity;
                    }
                    else
                    {
                        barDia = (float)ReinforcementLibrary.MeshDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        numberOfBars = Convert.ToInt32( ( culvertData.ClearSpan * 12 + ( culvertData.NumberOfBoxes - 1 ) * ( culvertData.ClearSpan * 12 + culvertData.InteriorWallThickness ) ) / barMark.Spacing );

                    } // else if 

                    dx = dx + 1;
                    barOffs = 1;

                    double span = ( numberOfBars / barMark.NumberOfSets - 1 ) * barMark.Spacing / 12.0f;
                    double x0 = absWidth / 2 - span / 2.0;
                    for (var i = 0; i < numberOfBars / barMark.NumberOfSets; i++)
                    {
                        var rect = new System.Drawing.Rectangle();
                        rect.X = (int)botStartPt.X + (int)( scaleFactor * x0 ) - barOffs;
                        rect.Y = (int)botStartPt.Y - (int)( scaleFactor * ( botSlabThk + culvertData.ClearHeight ) ) - dx - barOffs;
                        if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        {
                            var dy = maxY - rect.Y;
                            rect.Y = (int)( minY + dy );
                        } // if

                        rect.Height = 2 * barOffs;
                        rect.Width = 2 * barOffs;
                        DrawReinfCircle( rect, leftMargin, dx0, ref cvs );
                        x0 = x0 + barMark.Spacing / 12.0f;
                    } // for each bar

                    if ((int)( scaleFactor * barDia / 2.0 / 12.0 ) < 3)
                        dx = dx + 2;
                    else
                        dx = dx + (int)( scaleFactor * barDia / 2.0 / 12.0 );
                } // if
            } // if longitudinal bars for inside faces of top slab exists

            // Transverse bars near the inside face of the bottom slab: the slab top is
            // botStartPt.Y minus the scaled slab thickness, and adding dx moves the line down into
            // the slab.
            bBarExists = culvertData.BarSchedule.GetBarMark( BarLocationTypes.BottomSlabInsideFace, ref barMark );
            if (bBarExists)
            {
                if (barMark.Quantity > 0)
                {
                    float barLength;
                    if (culvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    {
                        barDia = (float)ReinforcementLibrary.BarDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        barLength = barMark.Length;
                    }
                    else
                    {
                        barDia = (float)ReinforcementLibrary.MeshDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        barLength = culvertData.ClearSpan * 12 + ( culvertData.NumberOfBoxes - 1 ) * ( culvertData.ClearSpan * 12 + culvertData.InteriorWallThickness ) + 2 * culvertData.CoverInterior;
                    } // else if 

                    dx = (int)( scaleFactor * ( culvertData.CoverInteriorBottom / 12.0f + barDia / 2.0f / 12.0f ) );
                    if (dx < 2)
                        dx = 2;
                    double span = absWidth / 2 - barLength / 24.0f;
                    startPt.X = (int)( botStartPt.X + scaleFactor * span );
                    startPt.Y = botStartPt.Y - (int)( scaleFactor * botSlabThk ) + dx;

                    if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                    {
                        var dy = maxY - startPt.Y;
                        startPt.Y = minY + dy;
                    } // if

                    endPt.X = startPt.X + (int)( scaleFactor * barLength / 12f );
                    endPt.Y = startPt.Y;
                    DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );

                    dx = dx + (int)( scaleFactor * barDia / 2.0 / 12.0 );
                } // if
            } // if bottom bars inside faces of bottom slap exists

            // Longitudinal dots near the inside face of the bottom slab, in one centred row dx
            // below its top surface.
            bBarExists = culvertData.BarSchedule.GetBarMark( BarLocationTypes.LongitudinalBottomSlabInsideFace, ref barMark );
            if (bBarExists)
            {
                if (barMark.Quantity > 0)
                {
                    int numberOfBars;
                    if (culvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    {
                        barDia = (float)ReinforcementLibrary.BarDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        numberOfBars = barMark.Quantity;
                    }
                    else
                    {
                        barDia = (float)ReinforcementLibrary.MeshDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        numberOfBars = Convert.ToInt32( ( culvertData.ClearSpan * 12 + ( culvertData.NumberOfBoxes - 1 ) * ( culvertData.ClearSpan * 12f + culvertData.InteriorWallThickness ) ) / barMark.Spacing );

                    } // else if 

                    dx = dx + 1;
                    barOffs = 1;

                    double span = ( numberOfBars / barMark.NumberOfSets - 1 ) * barMark.Spacing / 12.0f;
                    double x0 = absWidth / 2 - span / 2.0;
                    for (var i = 0; i < numberOfBars / barMark.NumberOfSets; i++)
                    {
                        var rect = new System.Drawing.Rectangle();
                        rect.X = (int)botStartPt.X + (int)( scaleFactor * x0 ) - barOffs;
                        rect.Y = (int)botStartPt.Y - (int)( scaleFactor * ( botSlabThk ) ) + dx - barOffs;

                        if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        {
                            var dy = maxY - rect.Y;
                            rect.Y = (int)( minY + dy );
                        } // if

                        rect.Height = 2 * barOffs;
                        rect.Width = 2 * barOffs;
                        DrawReinfCircle( rect, leftMargin, dx0, ref cvs );
                        x0 = x0 + barMark.Spacing / 12.0f;
                    } // for each bar

                    if ((int)( scaleFactor * barDia / 2.0 / 12.0 ) < 3)
                        dx = dx + 2;
                    else
                        dx = dx + (int)( scaleFactor * barDia / 2.0 / 12.0 );
                } // if
            } // if longitudinal bars for inside faces of bottom slab exists

            // Vertical bars near the inside faces of both exterior walls, drawn when more than one
            // is scheduled; dx restarts from CoverInterior. Mesh length is ClearHeight*12 plus the
            // interior top and bottom covers.
            bBarExists = culvertData.BarSchedule.GetBarMark( BarLocationTypes.ExteriorWallInsideFace, ref barMark );
            if (bBarExists)
            {
                if (barMark.Quantity > 1)
                {
                    float barLength;
                    if (culvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    {
                        barDia = (float)ReinforcementLibrary.BarDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        barLength = barMark.Length;
                    }
                    else
                    {
                        barDia = (float)ReinforcementLibrary.MeshDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        barLength = culvertData.ClearHeight * 12 + culvertData.CoverInteriorTop + culvertData.CoverInteriorBottom;

                    } // else if 

                    dx = (int)( scaleFactor * ( culvertData.CoverInterior / 12.0f + barDia / 2.0f / 12.0f ) );
                    if (dx < 2)
                        dx = 2;
                    // span is the height of the lower end of a bar centred on mid-height, found as
                    // absHeight/2 less half the length.
                    double span = absHeight / 2 - barLength / 24.0f;
                    // The inner face of the left wall is extWallThk from the left edge;
                    // subtracting dx moves the bar into the wall.
                    startPt.X = botStartPt.X - dx + (int)( extWallThk * scaleFactor );
                    endPt.X = startPt.X;
                    // With an Other joint the bar is split as on the outside face: the upper piece
                    // from 2/12 above the joint to mid-depth of the top slab, and the lower piece
                    // from mid-depth of the bottom slab to 2/12 below it.
                    if (culvertData.WallJointLocation == WallJointLocations.Other)
                    {
                        startPt.Y = botStartPt.Y - (int)( scaleFactor * ( absHeight / 2.0 + culvertData.WallJointLocationValue / 12.0 + 2.0f / 12.0f ) );
                        if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        {
                            var dy = maxY - startPt.Y;
                            startPt.Y = minY + dy;
                        } // if
                        endPt.Y = botStartPt.Y - (int)( scaleFactor * ( absHeight - topSlabThk / 2.0 ) );
                        if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        {
                            var dy = maxY - endPt.Y;
                            endPt.Y = minY + dy;
                        } // if
                    }
                    else
                    {
                        // Without that joint one piece runs from span up by barLength/12.
                        startPt.Y = botStartPt.Y - (int)( span * scaleFactor );
                        if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        {
                            var dy = maxY - startPt.Y;
                            startPt.Y = minY + dy;
                        } // if
                        endPt.Y = botStartPt.Y - (int)( span * scaleFactor ) - (int)( scaleFactor * barLength / 12 );
                        if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        {
                            var dy = maxY - endPt.Y;
                            endPt.Y = minY + dy;
                        } // if
                    }
                    DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );

                    // The right wall's inner face is at absWidth - extWallThk; adding dx moves the
                    // bar into that wall.
                    startPt.X = botStartPt.X + dx + (int)( scaleFactor * ( absWidth - extWallThk ) );
                    endPt.X = startPt.X;
                    DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );

                    if (culvertData.WallJointLocation == WallJointLocations.Other)
                    {
                        startPt.X = botStartPt.X - dx + (int)( extWallThk * scaleFactor );
                        endPt.X = startPt.X;
                        startPt.Y = botStartPt.Y - (int)( scaleFactor * ( botSlabThk / 2 ) );
                        if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        {
                            var dy = maxY - startPt.Y;
                            startPt.Y = minY + dy;
                        } // if
                        endPt.Y = botStartPt.Y - (int)( scaleFactor * ( absHeight / 2.0 + culvertData.WallJointLocationValue / 12.0 - 2.0f / 12.0f ) );
                        if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        {
                            var dy = maxY - endPt.Y;
                            endPt.Y = minY + dy;
                        } // if
                        DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );

                        startPt.X = botStartPt.X + dx + (int)( scaleFactor * ( absWidth - extWallThk ) );
                        endPt.X = startPt.X;
                        DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );
                    }
                    dx = dx + (int)( scaleFactor * barDia / 2.0 / 12.0 );
                } // if
            } // if horizontal bars in exterior wall inside faces exist

            // Longitudinal dots on the inside faces of the exterior walls, numberOfBars / (2 *
            // NumberOfSets) per wall, centred on mid-height; the mesh count uses the clear height
            // plus the interior covers.
            bBarExists = culvertData.BarSchedule.GetBarMark( BarLocationTypes.LongitudinalExtWallInsideFace, ref barMark );
            if (bBarExists)
            {
                if (barMark.Quantity > 1)
                {
                    int numberOfBars;
                    if (culvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    {
                        barDia = (float)ReinforcementLibrary.BarDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        numberOfBars = barMark.Quantity;
                    }
                    else
                    {
                        barDia = (float)ReinforcementLibrary.MeshDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                        numberOfBars = 2 * Convert.ToInt32( ( culvertData.ClearHeight * 12 + culvertData.CoverInteriorTop+culvertData.CoverInteriorBottom - 1 ) / barMark.Spacing );

                    } // else if 
                    dx = dx + 1;
                    barOffs = 1;

                    double span = ( numberOfBars / ( 2 * barMark.NumberOfSets ) - 1 ) * barMark.Spacing / 12.0f;
                    double y0 = absHeight / 2 - span / 2.0;
                    for (var i = 0; i < numberOfBars / ( 2 * barMark.NumberOfSets ); i++)
                    {
                        var rect = new System.Drawing.Rectangle();
                        // The left dot sits dx inside the left wall's inner face; the right dot,
                        // at 862, sits dx inside the right wall's inner face.
                        rect.X = (int)botStartPt.X + (int)( extWallThk * scaleFactor ) - dx - barOffs;
                        rect.Y = (int)botStartPt.Y - (int)( scaleFactor * y0 ) - barOffs;
                        if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        {
                            var dy = maxY - rect.Y;
                            rect.Y = (int)( minY + dy );
                        } // if
                        rect.Height = 2 * barOffs;
                        rect.Width = 2 * barOffs;
                        DrawReinfCircle( rect, leftMargin, dx0, ref cvs );

                        rect.X = (int)botStartPt.X + (int)( scaleFactor * ( absWidth - extWallThk ) ) + dx - barOffs;
                        DrawReinfCircle( rect, leftMargin, dx0, ref cvs );
                        y0 = y0 + barMark.Spacing / 12.0f;
                    } // for each bar
                } // if
            } // if longitudinal bars in exterior wall exist

            // Interior walls exist only with more than one box. Wall i stands between box i and
            // box i+1; its left face is at extWallThk + (i+1)*ClearSpan + i*intWallThk, e.g. 1 +
            // 10 = 11 for i = 0 in the example, and its right face is one interior thickness
            // further.
            if (culvertData.NumberOfBoxes > 1)
            {
                for (var i = 0; i < culvertData.NumberOfBoxes - 1; i++)
                {
                    // The same InteriorWall mark is looked up for every interior wall, so each one
                    // is drawn with the same bars.
                    bBarExists = culvertData.BarSchedule.GetBarMark( BarLocationTypes.InteriorWall, ref barMark );
                    if (bBarExists)
                    {
                        if (barMark.Quantity > 1)
                        {
                            float barLength;
                            if (culvertData.ReinforcementType == ReinforcementTypes.Rebar)
                            {
                                barDia = (float)ReinforcementLibrary.BarDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                                barLength = barMark.Length;
                            }
                            else
                            {
                                barDia = (float)ReinforcementLibrary.MeshDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                                barLength = culvertData.ClearHeight * 12 + culvertData.CoverInteriorTop + culvertData.CoverInteriorBottom;

                            } // else if 

                            // dx is taken from CoverInterior here without a 2-pixel floor; bars
                            // sit dx inside the left face and dx inside the right face, centred on
                            // mid-height like the exterior inside-face bars.
                            dx = (int)( scaleFactor * ( culvertData.CoverInterior / 12.0f + barDia / 2.0f / 12.0f ) );
                            double span = absHeight / 2 - barLength / 24.0f;
                            startPt.X = botStartPt.X + dx + (int)( scaleFactor * ( extWallThk + ( i + 1 ) * culvertData.ClearSpan + i * intWallThk ) );
                            startPt.Y = botStartPt.Y - (int)( span * scaleFactor );
                            if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                            {
                                var dy = maxY - startPt.Y;
                                startPt.Y = minY + dy;
                            } // if
                            endPt.X = startPt.X;
                            endPt.Y = botStartPt.Y - (int)( span * scaleFactor ) - (int)( scaleFactor * barLength / 12 );
                            if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                            {
                                var dy = maxY - endPt.Y;
                                endPt.Y = minY + dy;
                            } // if
                            DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );

                            startPt.X = botStartPt.X - dx + (int)( scaleFactor * ( extWallThk + ( i + 1 ) * culvertData.ClearSpan + ( i + 1 ) * intWallThk ) );
                            endPt.X = startPt.X;
                            DrawReinfLine( startPt, endPt, leftMargin, dx0, ref cvs );

                            dx = dx + (int)( scaleFactor * barDia / 2.0 / 12.0 );
                        } // if
                    } // if vertical bars for interior walls exist

                    // Longitudinal interior-wall dots. The total is shared among both faces of
                    // every interior wall: per face it is numberOfBars / (2 * (NumberOfBoxes - 1)
                    // * NumberOfSets), e.g. 40 bars, 3 boxes and one set give 10.
                    bBarExists = culvertData.BarSchedule.GetBarMark( BarLocationTypes.LongitudinalIntWall, ref barMark );
                    if (bBarExists)
                    {
                        if (barMark.Quantity > 1)
                        {
                            int numberOfBars;
                            if (culvertData.ReinforcementType == ReinforcementTypes.Rebar)
                            {
                                barDia = (float)ReinforcementLibrary.BarDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                                numberOfBars = barMark.Quantity;
                            }
                            else
                            {
                                barDia = (float)ReinforcementLibrary.MeshDiameter( barMark.Size, culvertData.Reinforcement.SpecType );
                                numberOfBars = 2 * Convert.ToInt32( ( culvertData.ClearHeight * 12 + culvertData.CoverInteriorTop + culvertData.CoverInteriorBottom - 1 ) / barMark.Spacing );

                            } // else if 
                            dx = dx + 1;
                            barOffs = 1;

                            double span = ( numberOfBars / ( 2 * ( culvertData.NumberOfBoxes - 1 ) * barMark.NumberOfSets ) - 1 ) * barMark.Spacing / 12.0f;
                            double y0 = absHeight / 2 - span / 2.0;
                            for (var j = 0; j < numberOfBars / ( 2 * ( culvertData.NumberOfBoxes - 1 ) * barMark.NumberOfSets ); j++)
                            {
                                System.Drawing.Rectangle rect;
                                rect = new System.Drawing.Rectangle();
                                // Each dot pair is dx inside the wall's left face and dx inside
                                // its right face, at the same height.
                                rect.X = (int)botStartPt.X + dx - barOffs + (int)( scaleFactor * ( extWallThk + ( i + 1 ) * culvertData.ClearSpan + i * intWallThk ) );
                                rect.Y = (int)botStartPt.Y - (int)( scaleFactor * y0 ) - barOffs;
                                if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                                {
                                    var dy = maxY - rect.Y;
                                    rect.Y = (int)( minY + dy );
                                } // if
                                rect.Height = 2 * barOffs;
                                rect.Width = 2 * barOffs;
                                DrawReinfCircle( rect, leftMargin, dx0, ref cvs );

                                rect.X = (int)botStartPt.X - dx - barOffs + (int)( scaleFactor * ( extWallThk + ( i + 1 ) * culvertData.ClearSpan + ( i + 1 ) * intWallThk ) );
                                DrawReinfCircle( rect, leftMargin, dx0, ref cvs );
                                y0 = y0 + barMark.Spacing / 12.0f;
                            } // for each bar
                        } // if
                    } // if longitudinal bars in interior walls exist
                } // for all interior walls
            } // if more then 1 box


            #endregion
        }
        /// <summary>
        /// Loaded runs once the canvas is in the visual tree, so its actual size can be used to
        /// scale the plan. Nothing is drawn if DataContext is null or is not a CulvertProject.
        /// </summary>
        private void planView_Loaded( object sender, RoutedEventArgs e )
        {
            if (this.DataContext != null)
            {
                var culvertData = this.DataContext as CulvertProject;
                if (culvertData != null)
                {
                    UpdatePlanView( culvertData );
                } // if data context is valid
            } // if data context exists
        }
        /// <summary>
        /// The outline must be drawn before the bars: UpdateSectionView clears the canvas and
        /// supplies the minY and maxY that DrawSectionReinf needs for mirroring.
        /// </summary>
        private void sectionView_Loaded( object sender, RoutedEventArgs e )
        {
            if (this.DataContext != null)
            {
                var culvertData = this.DataContext as CulvertProject;
                if (culvertData != null)
                {
                    UpdateSectionView( culvertData, out double minY, out double maxY );
                    DrawSectionReinf( culvertData, minY, maxY );
                } // if data context is valid
            } // if data context exists
        }

        /// <summary>
        /// Draws the plan: the culvert width runs across and its Length runs up the canvas, with a
        /// pair of lines marking the clear-span edges of each box. Cast-in-place culverts with a
        /// skewed end get a polygon outline; all others get a rectangle.
        /// </summary>
        void UpdatePlanView( CulvertProject culvertData )
        {
            Canvas cvs;

            // The canvas choice is the reverse of the section methods, so for VerticalBox the plan
            // is drawn on sectionView.
            if (culvertData.CulvertDesignType == CulvertDesignTypes.VerticalBox)
                cvs = this.sectionView;
            else
                cvs = this.planView;

            // Clearing removes the earlier drawing; UpdateLayout refreshes ActualWidth and
            // ActualHeight before they are used for scaling.
            cvs.Children.Clear();
            cvs.UpdateLayout();

            double topIntercept, topSlope;
            double botIntercept, botSlope;

            // As in the section methods, a thickness within 1e-5 of zero falls back to 1.0.
            double extThk = 1.0;
            double intThk = 1.0;
            if (Math.Abs( culvertData.ExteriorWallThickness ) > 1e-5)
                extThk = culvertData.ExteriorWallThickness / 12.0f;
            if (Math.Abs( culvertData.InteriorWallThickness ) > 1e-5)
                intThk = culvertData.InteriorWallThickness / 12.0f;

            double bottomMargin = 10;
            double topMargin = 10;
            double leftMargin = 10;
            double rightMargin = 10;

            double absWidth = culvertData.NumberOfBoxes * culvertData.ClearSpan + ( culvertData.NumberOfBoxes - 1 ) * intThk + 2 * extThk;
            double absHeight = culvertData.Length;

            // A skewed cast-in-place culvert is taller in plan, so each end not at 90 degrees adds
            // absWidth * F / tan. An angle below 90 uses F1 = 0.5 and tan(angle); above 90 it uses
            // F2 = 0.5 + (boxes - 1) and tan(180 - angle). Example: one box, absWidth 12, right
            // end 60 degrees adds 12 * 0.5 / 1.732 ≈ 3.46.
            if (culvertData.CulvertType == CulvertTypes.CastInPlace && ( culvertData.LeftEndSkewAngle != 90 || culvertData.RightEndSkewAngle != 90 ))
            {
                float F1 = 0.5f;
                float F2 = 0.5f + (float)( culvertData.NumberOfBoxes - 1 );
                if (culvertData.RightEndSkewAngle > 90)
                    absHeight = absHeight + absWidth * F2 / (float)Math.Tan( ( Math.PI - Math.PI / 180.0 * culvertData.RightEndSkewAngle ) );
                else if (culvertData.RightEndSkewAngle < 90)
                    absHeight = absHeight + absWidth * F1 / (float)Math.Tan( ( culvertData.RightEndSkewAngle * Math.PI / 180.0 ) );
                if (culvertData.LeftEndSkewAngle > 90)
                    absHeight = absHeight + absWidth * F2 / (float)Math.Tan( ( Math.PI - Math.PI / 180.0 * culvertData.LeftEndSkewAngle ) );
                else if (culvertData.LeftEndSkewAngle < 90)
                    absHeight = absHeight + absWidth * F1 / (float)Math.Tan( ( culvertData.LeftEndSkewAngle * Math.PI / 180.0 ) );
            }
            // The smaller of the two scales fits the plan both ways; dx centres it horizontally
            // and dy is the vertical centring offset used when placing the outline.
            double dW = Math.Abs( ( cvs.ActualWidth - rightMargin - leftMargin ) / absWidth );
            double dH = Math.Abs( ( cvs.ActualHeight - topMargin - bottomMargin ) / absHeight );
            double scaleFactor;
            if (dW < dH)
                scaleFactor = dW;
            else
                scaleFactor = dH;
            double dx = ( cvs.ActualWidth - absWidth * scaleFactor - rightMargin - leftMargin ) / 2;
            double dy = -( cvs.ActualHeight - absHeight * scaleFactor - topMargin - bottomMargin ) / 2;
            System.Windows.Point startPt = new System.Windows.Point();
            startPt.X = 0;
            // startPt is the bottom-left of the plan in canvas terms: X 0 (margins are added
            // through Canvas.Left) and Y half the canvas height plus half the scaled plan height.
            startPt.Y = (int)( cvs.ActualHeight / 2 + scaleFactor * absHeight / 2 );

            if (culvertData.CulvertType == CulvertTypes.CastInPlace && ( culvertData.LeftEndSkewAngle != 90 || culvertData.RightEndSkewAngle != 90 ))
            {
                // The skewed outline has five points, the last recomputed exactly like the first
                // so the polygon closes. Point 1 is the bottom-left corner, raised by absWidth *
                // cos(right angle) when the right end is under 90 degrees.
                Polygon poly = new System.Windows.Shapes.Polygon();
                poly.Fill = Brushes.White;
                poly.Stroke = Brushes.Black;
                poly.StrokeThickness = 1.0;
                Point polyPoint = new System.Windows.Point();
                polyPoint.X = startPt.X;
                polyPoint.Y = startPt.Y;
                float F1 = 0.5f;
                float F2 = 0.5f + (float)( culvertData.NumberOfBoxes - 1 );
                if (culvertData.RightEndSkewAngle < 90.0f)
                    polyPoint.Y = polyPoint.Y - (int)( scaleFactor * ( absWidth * (float)Math.Cos( culvertData.RightEndSkewAngle * Math.PI / 180.0f ) ) );
                poly.Points.Add( polyPoint );
                // Point 2 is point 1 moved up by Length and then shifted by the same right-end and
                // left-end skew terms used to enlarge absHeight.
                polyPoint.Y = polyPoint.Y - (int)( scaleFactor * culvertData.Length );
                if (culvertData.RightEndSkewAngle > 90)
                    polyPoint.Y = polyPoint.Y - (int)( scaleFactor * ( absWidth * F2 / (float)Math.Tan( ( Math.PI - Math.PI / 180.0 * culvertData.RightEndSkewAngle ) ) ) );
                else if (culvertData.RightEndSkewAngle < 90)
                    polyPoint.Y = polyPoint.Y + (int)( scaleFactor * ( absWidth * F1 / (float)Math.Tan( ( culvertData.RightEndSkewAngle * Math.PI / 180.0 ) ) ) );
                if (culvertData.LeftEndSkewAngle > 90)
                    polyPoint.Y = polyPoint.Y + (int)( scaleFactor * ( absWidth * F2 / (float)Math.Tan( ( Math.PI - Math.PI / 180.0 * culvertData.LeftEndSkewAngle ) ) ) );
                else if (culvertData.LeftEndSkewAngle < 90)
                    polyPoint.Y = polyPoint.Y - (int)( scaleFactor * ( absWidth * F1 / (float)Math.Tan( ( culvertData.LeftEndSkewAngle * Math.PI / 180.0 ) ) ) );
                poly.Points.Add( polyPoint );
                // botPt keeps point 2 as the first end of the top edge, whose slope is taken
                // below.
                Point botPt = new System.Windows.Point(); /// bottom line
                botPt.X = polyPoint.X;
                botPt.Y = polyPoint.Y;
                // Point 3 is across the scaled width, shifted by the left-end skew: up by absWidth
                // / tan(180 - angle) above 90 degrees, down by absWidth * tan(90 - angle) below.
                polyPoint.X = polyPoint.X + (int)( scaleFactor * absWidth );
                if (culvertData.LeftEndSkewAngle > 90)
                    polyPoint.Y = polyPoint.Y - (int)( scaleFactor * ( absWidth / (float)Math.Tan( ( Math.PI - culvertData.LeftEndSkewAngle * Math.PI / 180.0 ) ) ) );
                else if (culvertData.LeftEndSkewAngle < 90)
                    polyPoint.Y = polyPoint.Y + (int)( scaleFactor * ( absWidth * (float)Math.Tan( ( Math.PI / 2.0 - culvertData.LeftEndSkewAngle * Math.PI / 180.0 ) ) ) );
                poly.Points.Add( polyPoint );
                Point topPt = new System.Windows.Point();
                topPt.X = polyPoint.X;
                topPt.Y = polyPoint.Y;
                // The top edge through points 2 and 3 becomes y = slope * x + intercept in canvas
                // pixels; a rise under 2 pixels is treated as flat. The box lines below end on
                // this edge.
                if (Math.Abs( topPt.Y - botPt.Y ) < 2)
                    topSlope = 0;
                else
                    topSlope = (float)( topPt.Y - botPt.Y ) / (float)( topPt.X - botPt.X );
                topIntercept = (float)botPt.Y - topSlope * (float)botPt.X;
                // Point 4 is point 3 moved down by Length, with the same skew adjustments as point
                // 2.
                polyPoint.Y = polyPoint.Y + (int)( scaleFactor * culvertData.Length );
                if (culvertData.RightEndSkewAngle > 90)
                    polyPoint.Y = polyPoint.Y - (int)( scaleFactor * ( absWidth * F2 / (float)Math.Tan( ( Math.PI - Math.PI / 180.0 * culvertData.RightEndSkewAngle ) ) ) );
                else if (culvertData.RightEndSkewAngle < 90)
                    polyPoint.Y = polyPoint.Y + (int)( scaleFactor * ( absWidth * F1 / (float)Math.Tan( ( Math.PI / 180.0 * culvertData.RightEndSkewAngle ) ) ) );
                if (culvertData.LeftEndSkewAngle > 90)
                    polyPoint.Y = polyPoint.Y + (int)( scaleFactor * ( absWidth * F2 / (float)Math.Tan( ( Math.PI - Math.PI / 180.0 * culvertData.LeftEndSkewAngle ) ) ) );
                else if (culvertData.LeftEndSkewAngle < 90)
                    polyPoint.Y = polyPoint.Y - (int)( scaleFactor * ( absWidth * F1 / (float)Math.Tan( ( Math.PI / 180.0 * culvertData.LeftEndSkewAngle ) ) ) );
                poly.Points.Add( polyPoint );
                // botPt now holds point 4, and point 5 repeats point 1's calculation, giving the
                // second end of the bottom edge.
                botPt.X = polyPoint.X;
                botPt.Y = polyPoint.Y;
                polyPoint.X = startPt.X;
                polyPoint.Y = startPt.Y;
                if (culvertData.RightEndSkewAngle < 90.0f)
                    polyPoint.Y = polyPoint.Y - (int)( scaleFactor * ( absWidth * (float)Math.Cos( culvertData.RightEndSkewAngle * Math.PI / 180.0f ) ) );
                poly.Points.Add( polyPoint );

                // The polygon is placed with Left and Bottom, while the box lines below set only
                // Left.
                Canvas.SetLeft( poly, leftMargin + dx );
                Canvas.SetBottom( poly, bottomMargin + dy );
                cvs.Children.Add( poly );
                topPt.X = polyPoint.X;
                topPt.Y = polyPoint.Y;
                // The bottom edge through points 4 and 5 gets its own slope and intercept, also
                // flattened below a 2-pixel rise.
                if (Math.Abs( topPt.Y - botPt.Y ) < 2)
                    botSlope = 0;
                else
                    botSlope = (float)( topPt.Y - botPt.Y ) / (float)( topPt.X - botPt.X );
                botIntercept = (float)botPt.Y - botSlope * (float)botPt.X;
                // For each box, one line sits at its left clear-span edge, extThk + i * (ClearSpan
                // + intThk), and one a ClearSpan further right; each runs from the bottom edge
                // line to the top edge line at that x.
                for (var i = 0; i < culvertData.NumberOfBoxes; i++)
                {
                    botPt.X = startPt.X + (int)( scaleFactor * ( extThk + i * culvertData.ClearSpan + i * intThk ) );
                    botPt.Y = (int)( botSlope * (float)botPt.X + botIntercept );
                    topPt.X = botPt.X;
                    topPt.Y = (int)( topSlope * (float)topPt.X + topIntercept );
                    Line line = new System.Windows.Shapes.Line();
                    line.Stroke = Brushes.Black;
                    line.StrokeThickness = 1.0;
                    // {1, 0} has no gaps, so inverted three-sided designs get continuous lines;
                    // the {2} pattern draws dashed lines for other designs.
                    if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        line.StrokeDashArray = new DoubleCollection() { 1, 0 };
                    else
                        line.StrokeDashArray = new DoubleCollection() { 2 };
                    line.X1 = botPt.X;
                    line.Y1 = botPt.Y;
                    line.X2 = topPt.X;
                    line.Y2 = topPt.Y;
                    Canvas.SetLeft( line, leftMargin + dx );
                    cvs.Children.Add( line );

                    botPt.X = botPt.X + (int)( scaleFactor * culvertData.ClearSpan );
                    botPt.Y = (int)( botSlope * (float)botPt.X + botIntercept );
                    topPt.X = botPt.X;
                    topPt.Y = (int)( topSlope * (float)topPt.X + topIntercept );
                    line = new System.Windows.Shapes.Line();
                    line.Stroke = Brushes.Black;
                    line.StrokeThickness = 1.0;
                    if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        line.StrokeDashArray = new DoubleCollection() { 1, 0 };
                    else
                        line.StrokeDashArray = new DoubleCollection() { 2 };
                    line.X1 = botPt.X;
                    line.Y1 = botPt.Y;
                    line.X2 = topPt.X;
                    line.Y2 = topPt.Y;
                    Canvas.SetLeft( line, leftMargin + dx );
                    cvs.Children.Add( line );
                } // for all culvert boxes
            } // if Cast-In-Place with skew
            else
            {
                // Without skew the outline is a scaled rectangle, placed by Left and Top from the
                // margins and the centring offsets.
                var rectGeom = new GeometryGroup();
                var rect = new RectangleGeometry();
                rect.Rect = new Rect( 0, 0, scaleFactor * absWidth, scaleFactor * absHeight );
                var p = new System.Windows.Shapes.Path
                {
                    Fill = Brushes.White,
                    Stroke = Brushes.Black,
                    StrokeThickness = 1,
                    Data = rect
                };
                rectGeom.Children.Add( p.Data );
                Canvas.SetLeft( p, leftMargin + dx );
                Canvas.SetTop( p, topMargin - dy );
                cvs.Children.Add( p );

                System.Windows.Point start;
                start = new System.Windows.Point();

                System.Windows.Point end;
                end = new System.Windows.Point();

                // Each box gets lines at both clear-span edges, running Length upward from the
                // plan's bottom.
                for (var i = 0; i < culvertData.NumberOfBoxes; i++)
                {
                    start = new System.Windows.Point();
                    start.X = startPt.X + (int)( scaleFactor * ( extThk + i * culvertData.ClearSpan + i * intThk ) );
                    start.Y = startPt.Y;
                    end = new System.Windows.Point();
                    end.X = start.X;
                    end.Y = start.Y - (int)( scaleFactor * culvertData.Length );
                    Line line = new System.Windows.Shapes.Line();
                    line.Stroke = Brushes.Black;
                    line.StrokeThickness = 1.0;
                    if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        line.StrokeDashArray = new DoubleCollection() { 1, 0 };
                    else
                        line.StrokeDashArray = new DoubleCollection() { 2 };
                    line.X1 = start.X;
                    line.Y1 = start.Y;
                    line.X2 = end.X;
                    line.Y2 = end.Y;
                    Canvas.SetLeft( line, leftMargin + dx );
                    cvs.Children.Add( line );

                    start.X = start.X + (int)( scaleFactor * culvertData.ClearSpan );
                    end.X = start.X;
                    line = new System.Windows.Shapes.Line();
                    line.Stroke = Brushes.Black;
                    line.StrokeThickness = 1.0;
                    if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        line.StrokeDashArray = new DoubleCollection() { 1, 0 };
                    else
                        line.StrokeDashArray = new DoubleCollection() { 2 };
                    line.X1 = start.X;
                    line.Y1 = start.Y;
                    line.X2 = end.X;
                    line.Y2 = end.Y;
                    Canvas.SetLeft( line, leftMargin + dx );
                    cvs.Children.Add( line );
                } // for all culvert boxes
            }
        } // UpdatePlanView

        /// <summary>
        /// Draws the concrete section and returns minY and maxY. With a full bottom slab they stay
        /// 0; without one they are the polygon's y extent for inverted three-sided designs and stay
        /// +infinity and -infinity otherwise. DrawSectionReinf reads them only for inverted
        /// three-sided designs.
        /// </summary>
        void UpdateSectionView( CulvertProject culvertData, out double minY, out double maxY )
        {
            minY = 0;
            maxY = 0;

            Canvas cvs;

            // Same canvas rule as DrawSectionReinf, the reverse of UpdatePlanView.
            if (culvertData.CulvertDesignType == CulvertDesignTypes.VerticalBox)
                cvs = this.planView;
            else
                cvs = this.sectionView;

            // Clearing also removes the bars from an earlier draw; UpdateLayout refreshes the
            // actual size before scaling.
            cvs.Children.Clear();
            cvs.UpdateLayout();

            // These defaults, margins and scaling must match DrawSectionReinf exactly, or the bars
            // drift off the outline.
            double botSlabThk = 1.0;
            double topSlabThk = 1.0;
            double extThk = 1.0;
            double intThk = 1.0;
            if (Math.Abs( culvertData.BottomSlabThickness ) > 1e-5)
                botSlabThk = culvertData.BottomSlabThickness / 12.0;
            if (Math.Abs( culvertData.TopSlabThickness ) > 1e-5)
                topSlabThk = culvertData.TopSlabThickness / 12.0;
            if (Math.Abs( culvertData.ExteriorWallThickness ) > 1e-5)
                extThk = culvertData.ExteriorWallThickness / 12.0;
            if (Math.Abs( culvertData.InteriorWallThickness ) > 1e-5)
                intThk = culvertData.InteriorWallThickness / 12.0;
            if (culvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab)
                botSlabThk = 0;
            double bottomMargin = 10;
            double topMargin = 10;
            double leftMargin = 10;
            double rightMargin = 10;

            double absWidth = culvertData.NumberOfBoxes * culvertData.ClearSpan + ( culvertData.NumberOfBoxes - 1 ) * intThk + 2 * extThk;
            double absHeight = culvertData.ClearHeight + botSlabThk + topSlabThk;
            double scaleFactor1 = Math.Abs( ( cvs.ActualWidth - leftMargin - rightMargin ) / absWidth );
            double scaleFactor2 = Math.Abs( ( cvs.ActualHeight - topMargin - bottomMargin ) / absHeight );
            double scaleFactor;
            if (scaleFactor1 < scaleFactor2)
                scaleFactor = scaleFactor1;
            else
                scaleFactor = scaleFactor2;
            double dx = ( cvs.ActualWidth - absWidth * scaleFactor - leftMargin - rightMargin ) / 2;
            double dy = -( cvs.ActualHeight - absHeight * scaleFactor - topMargin - bottomMargin ) / 2;


            // A full bottom slab is drawn as the outer rectangle with every box opening cut out,
            // filled light gray.
            if (culvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
            {
                var cg = new CombinedGeometry();

                var fg = new GeometryGroup();
                var r = new RectangleGeometry();
                r.Rect = new Rect( 0, 0, scaleFactor * absWidth, scaleFactor * absHeight );
                // Each opening is a closed figure in y-up coordinates, flipped later. It starts on
                // the left wall at botSlabThk + BottomHaunchY/12 + AddedThicknessForBottomSlab/12,
                // rises to the top haunch, crosses the soffit, comes down the right wall and
                // haunch, and returns across the bottom.
                for (var i = 0; i < culvertData.NumberOfBoxes; i++)
                {
                    var f = new PathFigure();
                    Point start;
                    start = new System.Windows.Point();
                    // The left face of opening i is at extThk + i * (ClearSpan + intThk), e.g. 1 +
                    // 1 * 11 = 12 for i = 1 in the example.
                    start.X = (int)( scaleFactor * ( extThk + i * culvertData.ClearSpan + ( i ) * intThk ) );
                    start.Y = (int)( scaleFactor * ( botSlabThk + culvertData.BottomHaunchY / 12.0 + culvertData.AddedThicknessForBottomSlab / 12.0 ) );
                    f.StartPoint = start;
                    start.Y = start.Y + (int)( scaleFactor * ( culvertData.ClearHeight - culvertData.TopHaunchY / 12.0 - culvertData.BottomHaunchY / 12.0 - culvertData.AddedThicknessForBottomSlab / 12.0 ) );
                    f.Segments.Add( new LineSegment( start, true ) );
                    start.X = start.X + (int)( scaleFactor * ( culvertData.TopHaunchX / 12.0 ) );
                    start.Y = start.Y + (int)( scaleFactor * ( culvertData.TopHaunchY / 12.0 ) );
                    f.Segments.Add( new LineSegment( start, true ) );
                    // Inner openings take the soffit run as ClearSpan less both top haunch widths;
                    // the last one is measured back from the right exterior wall.
                    if (i != culvertData.NumberOfBoxes - 1)
                        start.X = start.X + (int)( scaleFactor * ( culvertData.ClearSpan - 2 * culvertData.TopHaunchX / 12.0 ) );
                    else
                        start.X = (int)( scaleFactor * ( absWidth - extThk - culvertData.TopHaunchX / 12.0 ) );
                    f.Segments.Add( new LineSegment( start, true ) );
                    start.X = start.X + (int)( scaleFactor * ( culvertData.TopHaunchX / 12.0 ) );
                    start.Y = start.Y - (int)( scaleFactor * ( culvertData.TopHaunchY / 12.0 ) );
                    f.Segments.Add( new LineSegment( start, true ) );
                    start.Y = start.Y - (int)( scaleFactor * ( culvertData.ClearHeight - culvertData.BottomHaunchY / 12.0 - culvertData.TopHaunchY / 12.0 - culvertData.AddedThicknessForBottomSlab / 12.0 ) );
                    f.Segments.Add( new LineSegment( start, true ) );
                    // After the bottom haunch, two half-span steps return to the left, each
                    // raising y by AddedThicknessForBottomSlab/12. When that is zero the bottom is
                    // flat at botSlabThk and the closing segment forms the left bottom haunch.
                    start.X = start.X - (int)( scaleFactor * ( culvertData.BottomHaunchX / 12.0 ) );
                    start.Y = start.Y - (int)( scaleFactor * ( culvertData.BottomHaunchY / 12.0 ) );
                    f.Segments.Add( new LineSegment( start, true ) );
                    start.X = start.X - (int)( scaleFactor * ( ( culvertData.ClearSpan / 2.0 - culvertData.BottomHaunchX / 12.0 ) ) );
                    start.Y = start.Y + (int)( scaleFactor * culvertData.AddedThicknessForBottomSlab / 12.0 );
                    f.Segments.Add( new LineSegment( start, true ) );
                    start.X = start.X - (int)( scaleFactor * ( ( culvertData.ClearSpan / 2.0 - culvertData.BottomHaunchX / 12.0 ) ) );
                    start.Y = start.Y + (int)( scaleFactor * culvertData.AddedThicknessForBottomSlab / 12.0 );
                    f.Segments.Add( new LineSegment( start, true ) );
                    f.IsClosed = true;
                    fg.Children.Add( new PathGeometry()
                    {
                        Figures = new PathFigureCollection { f }
                    } );
                } // for all box openings

                // Exclude subtracts every opening from the rectangle; the CombinedGeometry created
                // earlier is replaced here.
                cg = new CombinedGeometry( GeometryCombineMode.Exclude, r, fg );
                var p = new System.Windows.Shapes.Path
                {
                    Data = cg,
                    Stroke = Brushes.Black,
                    StrokeThickness = 1.0,
                    Fill = Brushes.LightGray
                };
                // The ScaleTransform with -1 flips the y-up figures so the bottom slab shows at
                // the bottom; the path is placed from the bottom margin with Canvas.Bottom.
                p.LayoutTransform = new ScaleTransform( 1, -1 );
                Canvas.SetLeft( p, leftMargin + dx );
                Canvas.SetBottom( p, bottomMargin - dy );
                cvs.Children.Add( p );
                // For a Top, Bottom or Other wall joint, a short horizontal line is drawn across
                // the thickness of every wall at the joint height.
                if (culvertData.WallJointLocation == WallJointLocations.Top ||
                    culvertData.WallJointLocation == WallJointLocations.Bottom ||
                    culvertData.WallJointLocation == WallJointLocations.Other)
                {
                    // yBot and yTop are the y-up heights where the straight wall meets the bottom
                    // and top haunches. Other puts the joint at their midpoint less
                    // WallJointLocationValue/12; Top and Bottom use yTop and yBot. Example: scale
                    // 16, slabs 1, haunch heights 0.5, ClearHeight 8 and value 12 give yBot 24,
                    // yTop 136 and yy 80 - 16 = 64.
                    int yBot = (int)( scaleFactor * ( botSlabThk + culvertData.BottomHaunchY / 12.0f ) );
                    int yTop = (int)( scaleFactor * ( botSlabThk + culvertData.ClearHeight - culvertData.TopHaunchY / 12.0f ) );
                    int yy = (int)( ( yBot + yTop ) / 2.0 ) - (int)( scaleFactor * culvertData.WallJointLocationValue / 12.0 );
                    if (culvertData.WallJointLocation == WallJointLocations.Top)
                        yy = yTop;
                    else if (culvertData.WallJointLocation == WallJointLocations.Bottom)
                        yy = yBot;
                    Point startPt;
                    startPt = new System.Windows.Point();
                    // The right exterior wall's joint line runs from its inner face across extThk.
                    startPt.X = (int)( scaleFactor * ( extThk + culvertData.NumberOfBoxes * culvertData.ClearSpan + ( culvertData.NumberOfBoxes - 1 ) * intThk ) );
                    startPt.Y = (int)( yy );
                    Point endPt;
                    endPt = new System.Windows.Point();
                    endPt.X = startPt.X + (int)( scaleFactor * ( extThk ) );
                    endPt.Y = (int)( yy );
                    Line line = new System.Windows.Shapes.Line();
                    line.StrokeThickness = 1.0;
                    line.Stroke = Brushes.Black;
                    line.X1 = startPt.X;
                    // Converts the y-up height to a canvas y as cvs.Height - (y + topMargin - dy),
                    // since lines are not flipped like the path.
                    line.Y1 = cvs.Height - ( startPt.Y + topMargin - dy );
                    line.X2 = endPt.X;
                    line.Y2 = cvs.Height - ( endPt.Y + topMargin - dy );
                    Canvas.SetLeft( line, leftMargin + dx );
                    cvs.Children.Add( line );

                    // Interior wall i, counted from 1, has its left face at extThk + i * ClearSpan
                    // + (i - 1) * intThk, and its line spans intThk.
                    for (var i = 1; i < culvertData.NumberOfBoxes; i++)
                    {
                        Point bst;
                        bst = new System.Windows.Point();
                        bst.X = (int)( scaleFactor * ( extThk + i * culvertData.ClearSpan + ( i - 1 ) * intThk ) );
                        bst.Y = (int)( yy );
                        Point bend;
                        bend = new System.Windows.Point();
                        bend.X = bst.X + (int)( scaleFactor * ( intThk ) );
                        bend.Y = (int)( yy );
                        line = new System.Windows.Shapes.Line();
                        line.StrokeThickness = 1.0;
                        line.Stroke = Brushes.Black;
                        line.X1 = bst.X;
                        line.Y1 = cvs.Height - ( bst.Y + topMargin - dy );
                        line.X2 = bend.X;
                        line.Y2 = cvs.Height - ( bend.Y + topMargin - dy );
                        Canvas.SetLeft( line, leftMargin + dx );
                        cvs.Children.Add( line );
                    } // for all intermediate walls

                    // The left exterior wall's joint line runs from its inner face, extThk, back
                    // to the section's left edge.
                    Point bst1;
                    bst1 = new System.Windows.Point();
                    bst1.X = (int)( scaleFactor * ( extThk ) );
                    bst1.Y = (int)( yy );
                    Point bend1;
                    bend1 = new System.Windows.Point();
                    bend1.X = bst1.X - (int)( scaleFactor * ( extThk ) );
                    bend1.Y = (int)( yy );
                    line = new System.Windows.Shapes.Line();
                    line.StrokeThickness = 1.0;
                    line.Stroke = Brushes.Black;
                    line.X1 = bst1.X;
                    line.Y1 = cvs.Height - ( bst1.Y + topMargin - dy );
                    line.X2 = bend1.X;
                    line.Y2 = cvs.Height - ( bend1.Y + topMargin - dy );
                    Canvas.SetLeft( line, leftMargin + dx );
                    cvs.Children.Add( line );
                } // if
            } // if full bottom slab is provided
            else
            {
                // Without a full bottom slab the section is a polygon in canvas coordinates: the
                // four outer corners from bottom-left clockwise, then each opening traced as a
                // notch open at the bottom, so no slab closes the underside.
                Point startPt;
                startPt = new System.Windows.Point();
                startPt.X = 0;
                startPt.Y = (int)( cvs.ActualHeight / 2 + scaleFactor * absHeight / 2 );
                Polygon poly = new System.Windows.Shapes.Polygon();
                poly.Fill = Brushes.LightGray;
                poly.Stroke = Brushes.Black;
                poly.StrokeThickness = 1.0;
                Point polyPoint = new Point();
                polyPoint.X = startPt.X;
                polyPoint.Y = startPt.Y;
                poly.Points.Add( polyPoint );
                polyPoint.Y = polyPoint.Y - (int)( scaleFactor * ( absHeight ) );
                poly.Points.Add( polyPoint );
                polyPoint.X = polyPoint.X + (int)( scaleFactor * ( absWidth ) );
                polyPoint.Y = polyPoint.Y;
                poly.Points.Add( polyPoint );
                polyPoint.X = polyPoint.X;
                polyPoint.Y = polyPoint.Y + (int)( scaleFactor * ( absHeight ) );
                poly.Points.Add( polyPoint );

                // Openings are walked right to left so the outline continues from the bottom-right
                // corner without crossing itself. Each adds six points: right face at the bottom,
                // right face below the haunch, haunch end on the soffit, the left haunch end, left
                // face below the haunch, and left face at the bottom.
                for (var i = culvertData.NumberOfBoxes - 1; i >= 0; i--)
                {
                    polyPoint.X = startPt.X + (int)( scaleFactor * ( extThk + ( i + 1 ) * culvertData.ClearSpan + i * intThk ) );
                    polyPoint.Y = startPt.Y;
                    poly.Points.Add( polyPoint );
                    polyPoint.X = startPt.X + (int)( scaleFactor * ( extThk + ( i + 1 ) * culvertData.ClearSpan + i * intThk ) );
                    polyPoint.Y = startPt.Y - (int)( scaleFactor * ( culvertData.ClearHeight - culvertData.TopHaunchY / 12.0 ) );
                    poly.Points.Add( polyPoint );
                    polyPoint.X = startPt.X + (int)( scaleFactor * ( extThk - culvertData.TopHaunchX / 12.0 + ( i + 1 ) * culvertData.ClearSpan + i * intThk ) );
                    polyPoint.Y = startPt.Y - (int)( scaleFactor * ( culvertData.ClearHeight ) );
                    poly.Points.Add( polyPoint );
                    polyPoint.X = startPt.X + (int)( scaleFactor * ( extThk + culvertData.TopHaunchX / 12.0 + i * culvertData.ClearSpan + i * intThk ) );
                    polyPoint.Y = startPt.Y - (int)( scaleFactor * ( culvertData.ClearHeight ) );
                    poly.Points.Add( polyPoint );
                    polyPoint.X = startPt.X + (int)( scaleFactor * ( extThk + i * culvertData.ClearSpan + i * intThk ) );
                    polyPoint.Y = startPt.Y - (int)( scaleFactor * ( culvertData.ClearHeight - culvertData.TopHaunchY / 12.0 ) );
                    poly.Points.Add( polyPoint );
                    polyPoint.X = startPt.X + (int)( scaleFactor * ( extThk + i * culvertData.ClearSpan + i * intThk ) );
                    polyPoint.Y = startPt.Y;
                    poly.Points.Add( polyPoint );
                } // for all intermediate walls and box openings
                poly.Points.Add( startPt );

                // The infinities let the first point set both bounds; they are overwritten only
                // for inverted three-sided designs.
                maxY = double.NegativeInfinity;
                minY = double.PositiveInfinity;

                if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                {
                    foreach (System.Windows.Point pt in poly.Points)
                    {
                        if (pt.Y < minY)
                            minY = pt.Y;
                        if (pt.Y > maxY)
                            maxY = pt.Y;
                    } // find miny and maxy to calculate the flip of y-data points

                    // Every point is mirrored with y' = minY + (maxY - y), truncated to a whole
                    // number, the same formula DrawSectionReinf uses for bars. Example: minY 20
                    // and maxY 182 turn y 182 into 20. A new collection replaces Points.
                    int n = poly.Points.Count;
                    PointCollection points = new PointCollection();
                    for (int i = 0; i < n; i = i + 1)
                    {
                        double sum = maxY;
                        double dif;
                        Point tmp = poly.Points[i];
                        dif = sum - tmp.Y;
                        points.Add( new Point() { X = poly.Points[i].X, Y = (int)( minY + dif ) } );
                    } // for each point in the shape flip the y-data points

                    poly.Points = points;
                } // if

                Canvas.SetLeft( poly, leftMargin + dx );
                Canvas.SetBottom( poly, bottomMargin - dy );
                cvs.Children.Add( poly );
            } // else
        }

        /// <summary>
        /// Stores the new DataContext in the view model's CulvertData; a value that is not a
        /// CulvertProject becomes null.
        /// </summary>
        private void UserControl_DataContextChanged( object sender, DependencyPropertyChangedEventArgs e )
        {
            ViewModel.CulvertData = e.NewValue as CulvertProject;
        }
    }
}

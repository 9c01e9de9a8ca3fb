/*
 * Builds the strip footing's cross-section drawing and part of its results report for this window.
 * The drawing methods each register a layer in layerDict and then add entities to Viewport.
 * DrawDimensions adds linear dimensions for the slab, wall and optional pedestal. DrawSteel sweeps
 * a bent flexure bar and a straight shrinkage bar, then places shrinkage bars as short cylinders
 * in a top row and a bottom row. Because each drawing method uses Dictionary.Add with a fixed
 * layer name, it can run only once per layerDict unless that entry is removed first. The reporting
 * methods clear a host grid and fill it with a table built from a dictionary of results keyed by
 * load combination name.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Renledex.Foundation;

namespace Renledex
{
    public partial class winStripFooting : Window, Interfaces.INotifyPropertyChanged, System.ComponentModel.INotifyPropertyChanged, Interfaces.ITextReport
    {
        #region Drawing Methods
        private void DrawDimensions()
        {
            // d scales all dimension text to the overall section size. For example, a width of 36,
            // a thickness of 12 and a pedestal of 24 give max(36, 36) / 30 = 1.2, so the text
            // height passed below is 0.6.
            var e = StripFooting;
            var d = default(double);
            if (e.IncludePedestal)
            {
                d = System.Math.Max(e.SlabWidth, e.SlabThickness + e.PedestalHeight) / 30.0;
            }
            else
            {
                d = System.Math.Max(e.SlabWidth, e.SlabThickness) / 30.0;
            }
            // The layer color is LightGray with its alpha set to 50.
            var lColor = System.Drawing.Color.FromArgb(50, System.Drawing.Color.LightGray.R, System.Drawing.Color.LightGray.G, System.Drawing.Color.LightGray.B);
            string strLayerName = "Dimensions";
            layerDict.Add(strLayerName, Viewport.Layers.Add(strLayerName, lColor));

            // This is the overall slab width along the bottom edge, with its label placed below
            // the slab at half its thickness.
            var lDimension = new LinearDim(Plane.XY, new Point2D(0, 0), new Point2D(e.SlabWidth, 0), new Point2D(e.SlabWidth / 2.0, -e.SlabThickness / 2.0), 0.5 * d);
            lDimension.TextOverride = FeetToString(lDimension.Distance);
            Viewport.Entities.Add(lDimension, "Dimensions");

            var lPlane = Plane.XY;
            // Rotating the plane by 270° about Z turns its local x axis into world -Y, so
            // distances along negative local x measure upward. Local y maps to world x, so
            // (-SlabThickness, 0) lands at world (0, SlabThickness).
            lPlane.Rotate(270.0.DEG_RAD(), Vector3D.AxisZ);
            // This is the slab thickness on the left face, with its label at local y =
            // -SlabThickness, which is world x = -SlabThickness, left of the slab.
            lDimension = new LinearDim(lPlane, new Point2D(0, 0), new Point2D(-e.SlabThickness, 0), new Point2D(-e.SlabThickness / 2.0, -e.SlabThickness), 0.5 * d);
            lDimension.TextOverride = FeetToString(lDimension.Distance);
            Viewport.Entities.Add(lDimension, "Dimensions");

            if (e.IncludePedestal)
            {
                // lp puts the row of top dimensions half a slab thickness above the top of the
                // pedestal.
                var lp = e.SlabThickness + e.PedestalHeight + e.SlabThickness / 2.0;
                // lx is the slab overhang on each side of a centered pedestal. For example, a
                // width of 36 and a pedestal width of 12 give lx = 12.
                var lx = e.SlabWidth - e.PedestalWidth;
                lx /= 2.0;
                // lx2 is the same kind of offset for a wall centered on the slab.
                var lx2 = e.SlabWidth - e.WallThickness;
                lx2 /= 2.0;
                lPlane = Plane.XY;
                // The next three dimensions chain end to end along the slab top: left overhang,
                // pedestal width, right overhang. All three labels sit at height lp.
                lDimension = new LinearDim(lPlane, new Point2D(0, e.SlabThickness), new Point2D(lx, e.SlabThickness), new Point2D(lx / 2.0, lp), 0.5 * d);
                lDimension.TextOverride = FeetToString(lDimension.Distance);
                Viewport.Entities.Add(lDimension, "Dimensions");
                lDimension = new LinearDim(lPlane, new Point2D(lx, e.SlabThickness), new Point2D(lx + e.PedestalWidth, e.SlabThickness), new Point2D(lx + e.PedestalWidth / 2.0, lp), 0.5 * d);
                lDimension.TextOverride = FeetToString(lDimension.Distance);
                Viewport.Entities.Add(lDimension, "Dimensions");
                lDimension = new LinearDim(lPlane, new Point2D(lx + e.PedestalWidth, e.SlabThickness), new Point2D(e.SlabWidth, e.SlabThickness), new Point2D(lx + e.PedestalWidth + lx / 2.0, lp), 0.5 * d);
                lDimension.TextOverride = FeetToString(lDimension.Distance);
                Viewport.Entities.Add(lDimension, "Dimensions");
                // This is the wall thickness at the pedestal top, labelled a quarter slab
                // thickness above it.
                lDimension = new LinearDim(lPlane, new Point2D(lx2, e.SlabThickness + e.PedestalHeight), new Point2D(lx2 + e.WallThickness, e.SlabThickness + e.PedestalHeight), new Point2D(e.SlabWidth / 2.0, e.SlabThickness + e.PedestalHeight + e.SlabThickness / 4.0), 0.5 * d);
                lDimension.TextOverride = FeetToString(lDimension.Distance);
                Viewport.Entities.Add(lDimension, "Dimensions");
                lPlane = Plane.XY;
                lPlane.Rotate(270.0.DEG_RAD(), Vector3D.AxisZ);
                // In the rotated plane this runs from world (lx, SlabThickness) up to (lx,
                // SlabThickness + PedestalHeight), so it measures the pedestal height on its left
                // face. The label sits at world x = 0.8·lx, just outside that face.
                lDimension = new LinearDim(lPlane, new Point2D(-e.SlabThickness, lx), new Point2D(-e.SlabThickness - e.PedestalHeight, lx), new Point2D(-e.SlabThickness - e.PedestalHeight / 2.0, 4.0 * lx / 5.0), 0.5 * d);
                lDimension.TextOverride = FeetToString(lDimension.Distance);
                Viewport.Entities.Add(lDimension, "Dimensions");
            }
            else
            {
                // Without a pedestal, the three chained dimensions measure the left overhang, the
                // wall thickness and the right overhang, all half a thickness above the slab top.
                var lp = e.SlabThickness + e.SlabThickness / 2.0;
                var lx = e.SlabWidth - e.WallThickness;
                lx /= 2.0;
                lPlane = Plane.XY;
                lDimension = new LinearDim(lPlane, new Point2D(0, e.SlabThickness), new Point2D(lx, e.SlabThickness), new Point2D(lx / 2.0, lp), 0.5 * d);
                lDimension.TextOverride = FeetToString(lDimension.Distance);
                Viewport.Entities.Add(lDimension, "Dimensions");
                lDimension = new LinearDim(lPlane, new Point2D(lx, e.SlabThickness), new Point2D(lx + e.WallThickness, e.SlabThickness), new Point2D(e.SlabWidth / 2.0, lp), 0.5 * d);
                lDimension.TextOverride = FeetToString(lDimension.Distance);
                Viewport.Entities.Add(lDimension, "Dimensions");
                lDimension = new LinearDim(lPlane, new Point2D(e.SlabWidth - lx, e.SlabThickness), new Point2D(e.SlabWidth, e.SlabThickness), new Point2D(e.SlabWidth - lx / 2.0, lp), 0.5 * d);
                lDimension.TextOverride = FeetToString(lDimension.Distance);
                Viewport.Entities.Add(lDimension, "Dimensions");
            }

        }

        private void DrawSteel()
        {
            var lColor = System.Drawing.Color.FromArgb(50, System.Drawing.Color.LightGray.R, System.Drawing.Color.LightGray.G, System.Drawing.Color.LightGray.B);
            string strLayerName = "Flexure";
            layerDict.Add(strLayerName, Viewport.Layers.Add(strLayerName, lColor));

            var s = StripFooting;
            // d is the flexure bar radius (half the library diameter) and d1 is half the bend
            // diameter. b = cover + radius is the bar centerline's offset from the concrete faces.
            var d = Reinforcement.AbstractReinforcement.Diameter(s.ReinforcementLibrary.ReinType, s.ReinforcementLibrary.ReinSpec, s.FlexureBarSize) / 2.0;
            var d1 = Reinforcement.AbstractReinforcement.BendDiameter(s.ReinforcementLibrary.ReinType, s.ReinforcementLibrary.ReinSpec, s.FlexureBarSize) / 2.0;
            var b = s.FlexureCover + d;

            // The profile circle starts in the YZ plane. Rotating it -90° about Z turns its normal
            // to -Y, matching the first, downward leg of the path, and the translation moves it to
            // that leg's start point, where the sweep expects the profile.
            var lCircle = new Circle(Plane.YZ, new Point3D(0, 0, 0), d);
            lCircle.Rotate((-90.0).DEG_RAD(), new Vector3D(0, 0, 1));
            lCircle.Translate(b, s.SlabThickness - s.FlexureCover, 0);
            // The path is a U-shaped bar. It goes down the left leg, through a quarter arc of
            // radius d1 centered at (b+d1, b+d1) from 180° to 270°, along the bottom at y = b,
            // through a mirrored arc from 270° to 360°, and up the right leg. Both legs end at
            // SlabThickness - FlexureCover.
            var lFootElevationReinforcement = new CompositeCurve(new Line(b, s.SlabThickness - s.FlexureCover, 0.0, b, b + d1, 0.0), new Arc(b + d1, b + d1, 0.0, d1, 180.0.DEG_RAD(), 270.0.DEG_RAD()), new Line(b + d1, b, s.SlabWidth - b - d1, b), new Arc(s.SlabWidth - b - d1, b + d1, 0.0, d1, 270.0.DEG_RAD(), 360.0.DEG_RAD()), new Line(s.SlabWidth - b, b + d1, s.SlabWidth - b, s.SlabThickness - s.FlexureCover));

            // A failed sweep only shows its message, and drawing continues with the remaining
            // bars.
            try
            {
                var RegionBar = new Region(lCircle);
                var l2 = Solid.Sweep(lFootElevationReinforcement, RegionBar, 0.0, sweepMethodType.RotationMinimizingFrames);
                Viewport.Entities.Add(l2);
            }
            catch (Exception lEx)
            {
                System.Windows.MessageBox.Show(lEx.Message);
            }

            // Shrinkage Bars
            d = Reinforcement.AbstractReinforcement.Diameter(s.ReinforcementLibrary.ReinType, s.ReinforcementLibrary.ReinSpec, s.ShrinkageBarSize) / 2.0;
            // From here on, d is the shrinkage bar radius and b uses it. d1 still holds the
            // flexure bend radius, which is used further below.
            b = s.FlexureCover + d;
            // This is a straight bar running across the full width at z = -2d, one shrinkage
            // diameter behind the plane of the flexure bar. Without a pedestal it is set 2 units
            // lower. Its profile circle lies in the YZ plane, perpendicular to the X-direction
            // path, at the path's start.
            if (s.IncludePedestal)
            {
                lFootElevationReinforcement = new CompositeCurve(new Line(b, s.SlabThickness - b, -2.0 * d, s.SlabWidth - b, s.SlabThickness - b, -2.0 * d));
                lCircle = new Circle(Plane.YZ, new Point3D(b, s.SlabThickness - b, -2.0 * d), d);
            }
            else
            {
                lFootElevationReinforcement = new CompositeCurve(new Line(b, s.SlabThickness - b - 2.0, -2.0 * d, s.SlabWidth - b, s.SlabThickness - b - 2.0, -2.0 * d));
                lCircle = new Circle(Plane.YZ, new Point3D(b, s.SlabThickness - b - 2.0, -2.0 * d), d);
            }

            try
            {
                var RegionBar = new Region(lCircle);
                var l3 = Solid.Sweep(lFootElevationReinforcement, RegionBar, 0.001, sweepMethodType.RotationMinimizingFrames);
                Viewport.Entities.Add(l3);
            }
            catch (Exception lEx)
            {
                System.Windows.MessageBox.Show(lEx.Message);
            }

            // lBarSize holds the flexure bar radius, not its diameter.
            var lBarSize = Reinforcement.AbstractReinforcement.Diameter(s.ReinforcementLibrary.ReinType, s.ReinforcementLibrary.ReinSpec, s.FlexureBarSize) / 2.0;
            var lElev = default(double);
            if (s.IncludePedestal)
            {
                // lElev is the centerline height of the top row of cylinders, three shrinkage
                // radii below the cover line. It is 2 units lower when there is no pedestal,
                // matching the straight bar above.
                lElev = s.SlabThickness - s.FlexureCover - 3.0 * d;
            }
            else
            {
                lElev = s.SlabThickness - s.FlexureCover - 3.0 * d - 2.0;
            }
            // The first bar is centered just inside the flexure leg: cover plus the flexure
            // diameter plus the shrinkage radius.
            var ls = s.FlexureCover + 2 * lBarSize + d;

            // The available span is symmetric, so the last bar ends at SlabWidth - cover -
            // 2·lBarSize - d. The loop counts bars at the nominal spacing, and any remainder is
            // spread over the gaps so the last bar lands exactly at the end of the span. For
            // example, a span of 30 with spacing 12 gives 3 bars and a remainder of 6, so bc
            // becomes 15 and the bars sit at 0, 15 and 30.
            var bc = s.ShrinkageSpacing;
            var lWidthShrinkageBars = s.SlabWidth - 2.0 * s.FlexureCover - 4.0 * lBarSize - 2.0 * d;
            var lExceedingWidth = lWidthShrinkageBars;
            var nShrinkageBars = 1;
            while (lExceedingWidth > bc)
            {
                nShrinkageBars += 1;
                lExceedingWidth -= bc;
            }
            // When the span is no larger than the spacing, a single bar is placed at ls and bc is
            // left unchanged.
            if (nShrinkageBars > 1)
                bc += lExceedingWidth / ((double)nShrinkageBars - 1.0);
            for (int i = 0; i <= nShrinkageBars - 1; i++)
            {
                try
                {
                    // Each bar is a 40-sided cylinder of length 1 along Z, showing the bar in
                    // section as it runs along the footing, moved to its x position and row
                    // height.
                    var cylinder = Mesh.CreateCylinder(d, 1, 40);
                    cylinder.Translate(ls + (double)i * bc, lElev, 0.0);
                    Viewport.Entities.Add(cylinder);
                }
                catch (Exception lEx)
                {
                    System.Windows.MessageBox.Show(lEx.Message);
                }
            }

            // The bottom row rests on the bottom leg of the flexure bar, so its height is cover
            // plus the flexure diameter plus the shrinkage radius. It starts after the bend radius
            // d1, which keeps the bars clear of the curved corners.
            lElev = s.FlexureCover + 2.0 * lBarSize  + d;
            ls = s.FlexureCover + lBarSize + d + d1;

            bc = s.ShrinkageSpacing;
            // The span excludes the bend radius on both ends, so the row stays symmetric. The
            // count and respacing work the same way as for the top row.
            lWidthShrinkageBars = s.SlabWidth - 2.0 * s.FlexureCover - 2.0 * lBarSize - 2.0 * d - 2.0 * d1;
            lExceedingWidth = lWidthShrinkageBars;
            nShrinkageBars = 1;
            while (lExceedingWidth > bc)
            {
                nShrinkageBars += 1;
                lExceedingWidth -= bc;
            }
            if (nShrinkageBars > 1)
                bc += lExceedingWidth / ((double)nShrinkageBars - 1.0);
            for (int i = 0; i <= nShrinkageBars - 1; i++)
            {
                try
                {
                    var cylinder = Mesh.CreateCylinder(d, 1, 40);
                    cylinder.Translate(ls + (double)i * bc, lElev, 0.0);
                    Viewport.Entities.Add(cylinder);
                }
                catch (Exception lEx)
                {
                    System.Windows.MessageBox.Show(lEx.Message);
                }
            }
        }
        #endregion

        #region Reporting
        /// <summary>
        /// Returns a grid with one row per combination showing reaction and overturning moment,
        /// then a totals row, then a nested grid with the eccentricity calculation. ratio selects
        /// the final check: null shows the maximum eccentricity and the ratio without a mark, true
        /// adds a ✓/✗ and can flag the tree, and false shows only the two calculation lines.
        /// </summary>
        private Grid EccentricityResults(Dictionary<string, StripFooting.SF_Results> combo, bool? ratio = false)
        {
            var lGrid = new Grid();


            lGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Auto) });
            for (int i = 0; i < 3; i++)
                lGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1.0, GridUnitType.Auto) });

            int r = 0;
            Thickness thi = new Thickness(5, 0, 5, 0);
            lGrid.Children.Add(TextBlockConst("Load", thi, r, 1, 0, 1, TextAlignment.Center));
            lGrid.Children.Add(TextBlockConst("Reaction (" + ProjectInfo.ForceLarge_Str + ")", thi, r, 1, 1, 1, TextAlignment.Center));
            lGrid.Children.Add(TextBlockConst("Overturning Moment (" + ProjectInfo.MomentLarge_Str + ")", thi, r, 1, 2, 1, TextAlignment.Center));
            lGrid.Children.Add(BorderConst(0.5, 0, 1, 0, 3));

            var totalReaction = 0.0;
            var totalMoment = 0.0;
            foreach (var kvp in combo)
            {
                r++;
                // Data rows start at 1, so every even row (2, 4, …) gets a light gray band behind
                // all three columns.
                if (r % 2 == 0)
                {
                    var bR = new Border();
                    bR.SetValue(Grid.RowProperty, r);
                    bR.SetValue(Grid.ColumnProperty, 0);
                    bR.SetValue(Grid.ColumnSpanProperty, 3);
                    bR.Background = Brushes.LightGray;
                    lGrid.Children.Add(bR);
                }
                lGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Auto) });
                lGrid.Children.Add(TextBlockConst(kvp.Key, thi, r, 1, 0, 1, TextAlignment.Center));
                lGrid.Children.Add(TextBlockConst(kvp.Value.BearingForce.ToFormattedString(ProjectInfo.stringFormat, Units.Force.kip, ProjectInfo.ForceLarge), thi, r, 1, 1, 1, TextAlignment.Center));
                lGrid.Children.Add(TextBlockConst(kvp.Value.OverturningMoment.ToFormattedString(ProjectInfo.stringFormat, Units.Moment.kip_ft, ProjectInfo.MomentLarge), thi, r, 1, 2, 1, TextAlignment.Center));
                totalReaction += kvp.Value.BearingForce;
                totalMoment += kvp.Value.OverturningMoment;
            }
            lGrid.Children.Add(BorderConst(0.5, 1, r, 0, 3));
            lGrid.Children.Add(BorderConst(0.5, 1, r, 0, 1));
            lGrid.Children.Add(BorderConst(0.5, 1, r, 1, 2));
            lGrid.Children.Add(BorderConst(1.0, 0, r + 1, 0, 3));
            r++;
            lGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Auto) });
            lGrid.Children.Add(TextBlockConst(totalReaction.ToFormattedString(ProjectInfo.stringFormat, Units.Force.kip, ProjectInfo.ForceLarge), thi, r, 1, 1, 1, TextAlignment.Center));
            lGrid.Children.Add(TextBlockConst(totalMoment.ToFormattedString(ProjectInfo.stringFormat, Units.Moment.kip_ft, ProjectInfo.MomentLarge), thi, r, 1, 2, 1, TextAlignment.Center));
            r++;
            lGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Auto) });
            lGrid.Children.Add(TextBlockConst(" ", thi, r, 1, 2, 1, TextAlignment.Center));
            // This is the resultant location as moment over reaction. In double arithmetic a zero
            // total reaction gives infinity, and an empty dictionary gives 0/0 = NaN, with no
            // exception.
            var eccentricity = totalMoment / totalReaction;
            // SlabWidth is converted with IN_FT() so that deltaX, the offset of the resultant from
            // the slab center, is in feet. For example, 60 kip-ft over 20 kip gives 3 ft, and with
            // a 48 in width deltaX = -2 + 3 = 1 ft.
            var deltaX = -StripFooting.SlabWidth.IN_FT() / 2.0 + eccentricity;

            var nGrid = new Grid();
            nGrid.SetValue(Grid.RowProperty, r);
            nGrid.SetValue(Grid.ColumnProperty, 0);
            nGrid.SetValue(Grid.ColumnSpanProperty, 3);
            for (int i = 0; i < 5; i++)
                nGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Auto) });
            for (int i = 0; i < 4; i++)
                nGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1.0, GridUnitType.Auto) });
            r++;
            lGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Auto) });
            // Both moment and reaction are shown negated, which leaves their quotient equal to the
            // eccentricity printed after it.
            nGrid.Children.Add(TextBlockConst("Reaction location at " + (-totalMoment).ToFormattedString(_projectInfo.stringFormat, Units.Moment.kip_ft, ProjectInfo.MomentLarge) + " / " + (-totalReaction).ToFormattedString(ProjectInfo.stringFormat, Units.Force.kip, ProjectInfo.ForceLarge)
                + " = " + eccentricity.ToFormattedString(ProjectInfo.stringFormat, Units.Length.ft, ProjectInfo.LengthLarge) + " " + ProjectInfo.LengthLarge_Str, thi, 0, 1, 0, 3, TextAlignment.Left));
            nGrid.Children.Add(TextBlockConst("Eccentricity = (" + eccentricity.ToFormattedString(ProjectInfo.stringFormat, Units.Length.ft, ProjectInfo.LengthLarge) + " - " + StripFooting.SlabWidth.ToFormattedString(ProjectInfo.stringFormat, Units.Length.in_, ProjectInfo.LengthLarge) + " / 2.0) = "
                + deltaX.ToFormattedString(ProjectInfo.stringFormat, Units.Length.ft, ProjectInfo.LengthLarge) + " " + ProjectInfo.LengthLarge_Str, thi, 1, 1, 0, 3, TextAlignment.Left));
            if (ratio == null)
            {
                nGrid.Children.Add(TextBlockConst("Max Eccentricity = " + StripFooting.MaximumEccentricity.ToFormattedString(ProjectInfo.stringFormat, Units.Length.ft, ProjectInfo.LengthLarge) + " " + ProjectInfo.LengthLarge_Str, thi, 2, 1, 0, 3, TextAlignment.Left));

                // The ratio is the allowed eccentricity over the actual offset. When deltaX is
                // zero the ratio becomes infinite, fails the < 1e6 test and is shown as ">> 1.0".
                var eccRatio = (StripFooting.MaximumEccentricity / deltaX).Abs();
                var txtRatio = ">> " + "1.0";
                if (eccRatio < 1e6)
                    txtRatio = "= " + eccRatio.ToString(ProjectInfo.stringFormat);
                // Going by the header calls above, the arguments after the margin are row, row
                // span, column and column span. This block therefore spans nGrid rows 0–2 in the
                // fourth column, beside the text lines.
                var tbR1 = TextBlockConst("Eccentricity Ratio " + txtRatio, new Thickness(20, 0, 0, 0), 0, 3, 3, 1, TextAlignment.Center);
                tbR1.VerticalAlignment = VerticalAlignment.Center;
                nGrid.Children.Add(tbR1);
            }
            else if (ratio.Value)
            {
                nGrid.Children.Add(TextBlockConst("Max Eccentricity = " + StripFooting.MaximumEccentricity.ToFormattedString(ProjectInfo.stringFormat, Units.Length.ft, ProjectInfo.LengthLarge) + " " + ProjectInfo.LengthLarge_Str, thi, 2, 1, 0, 3, TextAlignment.Left));
                var eccRatio = (StripFooting.MaximumEccentricity / deltaX).Abs();
                string textR2 = "✗";
                var colorR = Brushes.Red;
                // The check passes when the offset is smaller than the allowed eccentricity. For
                // example, an allowed value of 1.5 ft against an offset of 1 ft gives a ratio of
                // 1.5 and a ✓.
                if (eccRatio > 1.0)
                {
                    textR2 = "✓";
                    colorR = Brushes.Green;
                }
                else
                {
                    // On failure this item and every MyTreeViewItem ancestor are turned red, and
                    // the last character of each header is replaced with ✗. Each header must
                    // therefore be a non-empty string, or the cast or Substring throws. The walk
                    // stops at the first parent that is not a MyTreeViewItem.
                    var parent = tviFEccentricity;
                    parent.Foreground = Brushes.Red;
                    parent.Header = ((string)parent.Header).Substring(0, ((string)parent.Header).Length - 1);
                    parent.Header = parent.Header?.ToString() + "✗";
                    while (parent.Parent != null && parent.Parent is MyTreeViewItem)
                    {
                        parent = (MyTreeViewItem)parent.Parent;
                        parent.Foreground = Brushes.Red;
                        parent.Header = ((string)parent.Header).Substring(0, ((string)parent.Header).Length - 1);
                        parent.Header = parent.Header?.ToString() + "✗";
                    }
                }
                var txtRatio = ">> " + "1.0";
                if (eccRatio < 1e6)
                    txtRatio = "= " + eccRatio.ToString(ProjectInfo.stringFormat);
                var tbR1 = TextBlockConst("Eccentricity Ratio " + txtRatio, new Thickness(20, 0, 0, 0), 0, 3, 3, 1, TextAlignment.Center);
                // The mark is appended as a separate Run so that only the mark is colored, while
                // the ratio text keeps the default foreground.
                tbR1.Inlines.Add(new System.Windows.Documents.Run(textR2) { Foreground = colorR });
                tbR1.FontWeight = FontWeights.Heavy;
                tbR1.VerticalAlignment = VerticalAlignment.Center;
                nGrid.Children.Add(tbR1);
            }

            lGrid.Children.Add(nGrid);
            return lGrid;
        }

        private void FactoredBearing()
        {
            // Each Factored* method clears its host grid before adding the new results, so calling
            // one again replaces the old table instead of stacking a second one on top.
            var lGrid = grdFactoredBearing;
            lGrid.Children.Clear();
            var lContGrid = SoilBearingResults(StripFooting.FactoredBearingCombo, StripFooting.SubgradeType, true);
            lContGrid.SetValue(Grid.RowProperty, 0);
            lContGrid.SetValue(Grid.ColumnProperty, 0);
            lGrid.Children.Add(lContGrid);
        }
        private void FactoredConcreteBearing()
        {
            var lGrid = grdFactoredConcreteBearing;
            lGrid.Children.Clear();
            var lContGrid = ConcreteBeartingResults(StripFooting._WallBearingCombo, true);
            lContGrid.SetValue(Grid.RowProperty, 0);
            lContGrid.SetValue(Grid.ColumnProperty, 0);
            lGrid.Children.Add(lContGrid);
        }
        private void FactoredEccentricity()
        {
            var lGrid = grdFactoredEccentricity;
            lGrid.Children.Clear();
            // Passing true turns on the pass/fail mark, which can also turn the eccentricity tree
            // branch red.
            var lContGrid = EccentricityResults(StripFooting.FactoredEccentricityCombo, true);
            lContGrid.SetValue(Grid.RowProperty, 0);
            lContGrid.SetValue(Grid.ColumnProperty, 0);
            lGrid.Children.Add(lContGrid);
        }

        /// <summary>
        /// The left-side flexure combination feeds three tables: soil bearing, internal shear and
        /// internal moment. Each goes into row 1 of its own host grid, and the shear and moment
        /// tables also receive the factored left flexure results.
        /// </summary>
        private void FactoredLeftMoment()
        {
            var lGrid = grdFactoredLeftMomentBearing;
            lGrid.Children.Clear();
            var lContGrid = SoilBearingResults(StripFooting._FlexureLeftCombo, StripFooting._bearingReaction, false);
            lContGrid.SetValue(Grid.RowProperty, 1);
            lContGrid.SetValue(Grid.ColumnProperty, 0);
            lGrid.Children.Add(lContGrid);

            lGrid = grdFactoredLeftMomentShear;
            lGrid.Children.Clear();
            lContGrid = InternalShearResults(StripFooting._FlexureLeftCombo, true, StripFooting._FactoredFlexureLeft);
            lContGrid.SetValue(Grid.RowProperty, 1);
            lContGrid.SetValue(Grid.ColumnProperty, 0);
            lGrid.Children.Add(lContGrid);

            lGrid = grdFactoredLeftMomentMoment;
            lGrid.Children.Clear();
            lContGrid = InternalMomentResults(StripFooting._FlexureLeftCombo, true, StripFooting._FactoredFlexureLeft);
            lContGrid.SetValue(Grid.RowProperty, 1);
            lContGrid.SetValue(Grid.ColumnProperty, 0);
            lGrid.Children.Add(lContGrid);
        }
        #endregion

    }
}

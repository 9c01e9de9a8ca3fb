/*
 * Fills the strip footing window's critical-section summary grid and adds the concrete
 * cross-section to the 3D viewport. CriticalSectionSummary reads each entry of
 * StripFooting.CriticalSections and asks its RC section for a capacity and a ratio. Shear and
 * bearing values are scaled by the footing's phi factors. It writes one column per section and
 * shows a check or cross, and on a cross it also marks the matching tree item and its ancestors.
 * DrawConcrete traces a closed 2D outline of slab, optional pedestal and wall notch, then meshes
 * it on a new "Concrete" layer. The datePicker_Loaded handler is independent of both.
 */
namespace Renledex
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using sysMath = System.Math;
	using devDept.Eyeshot;
	using devDept.Eyeshot.Entities;
	using devDept.Geometry;

	public partial class winStripFooting
	{
		#region Methods

	    /// <summary>
	    /// Rebuilds the summary grid from scratch. Column 0 holds the row captions. Columns 1-2 are
	    /// the left shear and moment sections, 3-4 the right ones, 5 two-way shear and 6 concrete
	    /// bearing. Rows 0-1 hold the headers, rows 2-7 the values and row 8 the check mark.
	    /// </summary>
	    private void CriticalSectionSummary()
	    {
	        // This table's cells and borders are given column and column span before row and row
	        // span.
	        TextBlock TextBlockConst(string run, Thickness margins, int col, int columnSpan, int row, int rowSpan = 1, TextAlignment alignment = TextAlignment.Left, Brush color = null) =>
	            this.TextBlockConst(run, margins, row, rowSpan, col, columnSpan, alignment, color);
	        // Same argument reordering as the text helper, so every border below reads as
	        // (thickness, column, column span, row, row span).
	        Border BorderConst(double thickness, int col, int columnSpan, int row, int rowSpan) => this.BorderConst(thickness, row, rowSpan, col, columnSpan);

	        // Keeps only the grid's first child and drops everything added by a previous run, so
	        // calling this again does not stack duplicate cells.
	        while (grdCriticalSectionsSummary.Children.Count > 1)
	            grdCriticalSectionsSummary.Children.RemoveAt(1);

	        // Captions go down column 0 from row 0 to row 8. The nine captions fill rows 0-8,
	        // which the value rows and the borders below rely on.
	        int col = 0;
	        int row = 0;
	        Thickness thk = new Thickness(5, 0, 5, 0);
	        grdCriticalSectionsSummary.Children.Add(TextBlockConst("Side", thk, col, 1, row++));
	        grdCriticalSectionsSummary.Children.Add(TextBlockConst("Type", thk, col, 1, row++));
	        grdCriticalSectionsSummary.Children.Add(TextBlockConst("Location (" + ProjectInfo.LengthSmall_Str + "):", thk, col, 1, row++));
	        grdCriticalSectionsSummary.Children.Add(TextBlockConst("Moment (" + ProjectInfo.MomentLarge_Str + "):", thk, col, 1, row++));
	        grdCriticalSectionsSummary.Children.Add(TextBlockConst("Shear (" + ProjectInfo.ForceLarge_Str + "):", thk, col, 1, row++));
	        grdCriticalSectionsSummary.Children.Add(TextBlockConst("Axial (" + ProjectInfo.ForceLarge_Str + "):", thk, col, 1, row++));
	        grdCriticalSectionsSummary.Children.Add(TextBlockConst("Capacity", thk, col, 1, row++));
	        grdCriticalSectionsSummary.Children.Add(TextBlockConst("Ratio", thk, col, 1, row++));
	        grdCriticalSectionsSummary.Children.Add(TextBlockConst("Check", thk, col, 1, row++));

	        {
	            // Row 0 is shared with the "Side" caption. Each side header spans two columns, so
	            // "Left" covers columns 1-2 and "Right" covers 3-4.
	            row = 0;
	            TextBlock txb = TextBlockConst("Left", thk, 1, 2, row, 1, TextAlignment.Center);
	            txb.VerticalAlignment = VerticalAlignment.Center;
	            grdCriticalSectionsSummary.Children.Add(txb);
	            txb = TextBlockConst("Right", thk, 3, 2, row, 1, TextAlignment.Center);
	            txb.VerticalAlignment = VerticalAlignment.Center;
	            grdCriticalSectionsSummary.Children.Add(txb);
	        }
	        // Row 1 sub-headers. col++ steps through columns 1-4, and the last two headers land in
	        // columns 5 and 6, spanning rows 0-1 because they have no left or right split.
	        row = 1;
	        col = 1;
	        grdCriticalSectionsSummary.Children.Add(TextBlockConst("Shear", thk, col++, 1, row));
	        grdCriticalSectionsSummary.Children.Add(TextBlockConst("Moment", thk, col++, 1, row));
	        grdCriticalSectionsSummary.Children.Add(TextBlockConst("Shear", thk, col++, 1, row));
	        grdCriticalSectionsSummary.Children.Add(TextBlockConst("Moment", thk, col++, 1, row));
	        grdCriticalSectionsSummary.Children.Add(TextBlockConst("Two Way Shear", thk, col++, 1, 0, 2, TextAlignment.Center));
	        grdCriticalSectionsSummary.Children.Add(TextBlockConst("Concrete Bearing", thk, col++, 1, 0, 2, TextAlignment.Center));

	        // Each section's column is fixed by its key rather than by dictionary order, so
	        // entries may arrive in any order.
	        foreach (KeyValuePair<global::Renledex.Foundation.StripFooting.CriticalSection, global::Renledex.Section.RCSection> kvp in StripFooting.CriticalSections)
	        {
	            // For moment sections d stays 0, so their Location cell shows zero. For shear
	            // sections it is the section's shear depth.
	            double d = 0;
	            double va = 0, vu = 0;
	            string vu_Str = " ";
	            // Only the four one-way sections are handled here. Two-way shear and bearing fall
	            // to default and are set up in the if-chain below.
	            switch (kvp.Key)
	            {
	                // Capacity is the section's shear capacity times phiShear, formatted from kip
	                // into the project's large force unit. The ratio is scaled by the same factor.
	                case global::Renledex.Foundation.StripFooting.CriticalSection.FLeftShear:
	                    col = 1;
	                    d = kvp.Value.DepthShear;
	                    va = kvp.Value.ShearCapacity(StripFooting.Specification, true);
	                    va *= StripFooting.phiShear;
	                    vu_Str = va.ToFormattedString(ProjectInfo.stringFormat, Units.Force.kip, ProjectInfo.ForceLarge, "");
	                    vu = kvp.Value.ShearRatio(StripFooting.Specification, true);
	                    vu *= StripFooting.phiShear;
	                    break;
	                // Flexure capacity and ratio are used as returned, with no phi factor applied
	                // here, and the capacity is formatted from kip-ft.
	                case global::Renledex.Foundation.StripFooting.CriticalSection.FLeftMoment:
	                    col = 2;
	                    d = 0;
	                    va = kvp.Value.FlexureCapacity(StripFooting.Specification);
	                    vu_Str = va.ToFormattedString(ProjectInfo.stringFormat, Units.Moment.kipft, ProjectInfo.MomentLarge, "");
	                    vu = kvp.Value.FlexureRatio(StripFooting.Specification);
	                    break;
	                case global::Renledex.Foundation.StripFooting.CriticalSection.FRightShear:
	                    col = 3;
	                    d = kvp.Value.DepthShear;
	                    va = kvp.Value.ShearCapacity(StripFooting.Specification, true);
	                    va *= StripFooting.phiShear;
	                    vu_Str = va.ToFormattedString(ProjectInfo.stringFormat, Units.Force.kip, ProjectInfo.ForceLarge, "");
	                    vu = kvp.Value.ShearRatio(StripFooting.Specification, true);
	                    vu *= StripFooting.phiShear;
	                    break;
	                case global::Renledex.Foundation.StripFooting.CriticalSection.FRightMoment:
	                    col = 4;
	                    d = 0;
	                    va = kvp.Value.FlexureCapacity(StripFooting.Specification);
	                    vu_Str = va.ToFormattedString(ProjectInfo.stringFormat, Units.Moment.kipft, ProjectInfo.MomentLarge, "");
	                    vu = kvp.Value.FlexureRatio(StripFooting.Specification);
	                    break;
	                default:
	                    break;
	            }

	            // Two-way shear has no moment or axial value, so those cells show "---" and the
	            // Shear row shows the section's own shear.
	            if (kvp.Key == global::Renledex.Foundation.StripFooting.CriticalSection.FTwoWayShear)
	            {
	                col = 5;
	                // Location shown for two-way shear is half the flexural depth.
	                d = kvp.Value.DepthFlexure / 2;
	                va = kvp.Value.TwoWayShearCapacity(StripFooting.Specification, true, StripFooting.BetaC);
	                // Capacity is printed as phiShear times the absolute value of the returned
	                // capacity. The ratio is scaled by phiShear but not made absolute.
	                vu_Str = (StripFooting.phiShear * va.Abs()).ToFormattedString(ProjectInfo.stringFormat, Units.Force.kip, ProjectInfo.ForceLarge, "");
	                vu = kvp.Value.TwoWayShearRatio(StripFooting.Specification, true, StripFooting.BetaC);
	                vu *= StripFooting.phiShear;
	                // Each branch restarts at row 2 and writes six cells (rows 2-7), leaving row
	                // at 8 for the check cell.
	                row = 2;
	                grdCriticalSectionsSummary.Children.Add(TextBlockConst(d.ToFormattedString(ProjectInfo.stringFormat, Units.Length.ft, ProjectInfo.LengthSmall, ""), thk, col, 1, row++));
	                grdCriticalSectionsSummary.Children.Add(TextBlockConst("---", thk, col, 1, row++));
	                grdCriticalSectionsSummary.Children.Add(TextBlockConst(kvp.Value.Shear.ToFormattedString(ProjectInfo.stringFormat, Units.Force.kip, ProjectInfo.ForceLarge, ""), thk, col, 1, row++));
	                grdCriticalSectionsSummary.Children.Add(TextBlockConst("---", thk, col, 1, row++));
	                grdCriticalSectionsSummary.Children.Add(TextBlockConst(vu_Str, thk, col, 1, row++));
	                grdCriticalSectionsSummary.Children.Add(TextBlockConst(vu.ToString(ProjectInfo.stringFormat), thk, col, 1, row++));
	            }
	            else if (kvp.Key == global::Renledex.Foundation.StripFooting.CriticalSection.FConcreteBearing)
	            {
	                // Bearing uses StripFooting.A2 and phiConcreteBearing. Only the Axial row
	                // carries a load. Location, Moment and Shear show "---".
	                col = 6;
	                va = kvp.Value.BearingCapacity(StripFooting.Specification, true, true, StripFooting.A2);
	                va *= StripFooting.phiConcreteBearing;
	                vu_Str = va.ToFormattedString(ProjectInfo.stringFormat, Units.Force.kip, ProjectInfo.ForceLarge, "");
	                vu = kvp.Value.BearingRatio(StripFooting.Specification, true, StripFooting.A2, true);
	                vu *= StripFooting.phiConcreteBearing;
	                row = 2;
	                grdCriticalSectionsSummary.Children.Add(TextBlockConst("---", thk, col, 1, row++));
	                grdCriticalSectionsSummary.Children.Add(TextBlockConst("---", thk, col, 1, row++));
	                grdCriticalSectionsSummary.Children.Add(TextBlockConst("---", thk, col, 1, row++));
	                grdCriticalSectionsSummary.Children.Add(TextBlockConst(kvp.Value.Axial.ToFormattedString(ProjectInfo.stringFormat, Units.Force.kip, ProjectInfo.ForceLarge, ""), thk, col, 1, row++));
	                grdCriticalSectionsSummary.Children.Add(TextBlockConst(vu_Str, thk, col, 1, row++));
	                grdCriticalSectionsSummary.Children.Add(TextBlockConst(vu.ToString(ProjectInfo.stringFormat), thk, col, 1, row++));
	            }
	            else
	            {
	                // One-way sections fill all six value rows, including moment, shear and axial
	                // read from the section.
	                row = 2;
	                grdCriticalSectionsSummary.Children.Add(TextBlockConst(d.ToFormattedString(ProjectInfo.stringFormat, Units.Length.ft, ProjectInfo.LengthSmall, ""), thk, col, 1, row++));
	                grdCriticalSectionsSummary.Children.Add(TextBlockConst(kvp.Value.Moment.ToFormattedString(ProjectInfo.stringFormat, Units.Moment.kipft, ProjectInfo.MomentLarge, ""), thk, col, 1, row++));
	                grdCriticalSectionsSummary.Children.Add(TextBlockConst(kvp.Value.Shear.ToFormattedString(ProjectInfo.stringFormat, Units.Force.kip, ProjectInfo.ForceLarge, ""), thk, col, 1, row++));
	                grdCriticalSectionsSummary.Children.Add(TextBlockConst(kvp.Value.Axial.ToFormattedString(ProjectInfo.stringFormat, Units.Force.kip, ProjectInfo.ForceLarge, ""), thk, col, 1, row++));
	                grdCriticalSectionsSummary.Children.Add(TextBlockConst(vu_Str, thk, col, 1, row++));
	                grdCriticalSectionsSummary.Children.Add(TextBlockConst(vu.ToString(ProjectInfo.stringFormat), thk, col, 1, row++));
	            }

	            // Default is a red cross. It turns into a green check only when the scaled ratio
	            // is strictly greater than 1, so a ratio of exactly 1.0 still shows the cross.
	            string Check = "✗";
	            Brush col1 = Brushes.Red;
	            // For example, a shear ratio of 1.2 with phiShear 0.75 gives 0.9, which is not
	            // above 1, so the cross branch runs.
	            if (vu > 1)
	            {
	                Check = "✓";
	                col1 = Brushes.Green;
	            }
	            else
	            {
	                // Maps the section key to its tree item. The six cases cover all keys handled
	                // above.
	                MyTreeViewItem tvi = null;
	                switch (kvp.Key)
	                {
	                    case global::Renledex.Foundation.StripFooting.CriticalSection.FLeftShear:
	                        tvi = this.tviFLeftShear;
	                        break;
	                    case global::Renledex.Foundation.StripFooting.CriticalSection.FLeftMoment:
	                        tvi = this.tviFLeftMoment;
	                        break;
	                    case global::Renledex.Foundation.StripFooting.CriticalSection.FRightShear:
	                        tvi = this.tviFRightShear;
	                        break;
	                    case global::Renledex.Foundation.StripFooting.CriticalSection.FRightMoment:
	                        tvi = this.tviFRightMoment;
	                        break;
	                    case global::Renledex.Foundation.StripFooting.CriticalSection.FTwoWayShear:
	                        tvi = this.tviFTwoWayShear;
	                        break;
	                    case global::Renledex.Foundation.StripFooting.CriticalSection.FConcreteBearing:
	                        tvi = this.tviFConcreteBearing;
	                        break;
	                }
	                // Replaces the header's last character with ✗. This assumes the header is a
	                // non-empty string whose final character is a status mark. A header "Left
	                // Shear ✓" would become "Left Shear ✗".
	                tvi.Foreground = Brushes.Red;
	                tvi.Header = ((string)tvi.Header).Substring(0, ((string)tvi.Header).Length - 1);
	                tvi.Header = tvi.Header + "✗";
	                // Walks up through every enclosing MyTreeViewItem and marks each one red with
	                // ✗, so a failing section is flagged at every level of the tree. The walk
	                // stops at the first parent that is not a MyTreeViewItem.
	                while (tvi.Parent != null && tvi.Parent is MyTreeViewItem)
	                {
	                    tvi = (MyTreeViewItem)tvi.Parent;
	                    tvi.Foreground = Brushes.Red;
	                    tvi.Header = ((string)tvi.Header).Substring(0, ((string)tvi.Header).Length - 1);
	                    tvi.Header = tvi.Header + "✗";
	                }
	            }

	            // Uses the row left at 8 by the value rows and the section's column, with the mark
	            // centred and coloured.
	            TextBlock txb = TextBlockConst(Check, thk, col, 1, row++, 1, TextAlignment.Center, col1);
	            txb.Margin = new Thickness(5, 0, 5, 0);
	            grdCriticalSectionsSummary.Children.Add(txb);
	        }

	        // Borders are drawn after the cells. Column 0 spans all nine rows. The left/right
	        // header rows span columns 1-4, and the value block spans columns 1-5 across rows 2-8.
	        // Columns 5 and 6 get separate header and body frames.
	        grdCriticalSectionsSummary.Children.Add(BorderConst(0.5, 0, 1, 0, 9));
	        grdCriticalSectionsSummary.Children.Add(BorderConst(0.5, 1, 4, 0, 1));
	        grdCriticalSectionsSummary.Children.Add(BorderConst(0.5, 1, 4, 1, 1));
	        grdCriticalSectionsSummary.Children.Add(BorderConst(0.5, 1, 5, 2, 7));
	        grdCriticalSectionsSummary.Children.Add(BorderConst(0.5, 5, 1, 0, 2));
	        grdCriticalSectionsSummary.Children.Add(BorderConst(0.5, 6, 1, 0, 2));
	        grdCriticalSectionsSummary.Children.Add(BorderConst(0.5, 1, 2, 0, 9));
	        grdCriticalSectionsSummary.Children.Add(BorderConst(0.5, 3, 2, 0, 9));
	        grdCriticalSectionsSummary.Children.Add(BorderConst(0.5, 5, 1, 2, 7));
	        grdCriticalSectionsSummary.Children.Add(BorderConst(0.5, 6, 1, 2, 7));
	        // Thicker outer frame around all seven columns and nine rows.
	        grdCriticalSectionsSummary.Children.Add(BorderConst(1, 0, 7, 0, 9));
	    }

	    /// <summary>
	    /// Gives the picker today's date each time it loads.
	    /// </summary>
	    private void datePicker_Loaded(object sender, RoutedEventArgs e)
	    {
	        ((DatePicker)sender).SelectedDate = DateTime.Today;
	    }

	    /// <summary>
	    /// Builds the footing outline as a closed composite curve in the XY plane, with x across
	    /// the slab width and y up through the thickness.
	    /// </summary>
	    private void DrawConcrete()
	    {
	        global::Renledex.Foundation.StripFooting strip = StripFooting;
	        devDept.Eyeshot.Entities.Mesh.natureType natureType = devDept.Eyeshot.Entities.Mesh.natureType.RichSmooth;
	        // Light gray with alpha 50 out of 255, so the concrete renders mostly transparent.
	        System.Drawing.Color color = System.Drawing.Color.FromArgb(50, System.Drawing.Color.LightGray.R, System.Drawing.Color.LightGray.G, System.Drawing.Color.LightGray.B);
	        const string name = "Concrete";
	        // Registers the new viewport layer under "Concrete" so the mesh below can be placed on
	        // it through layerDict.
	        layerDict.Add(name, Viewport.Layers.Add(name, color));
	        CompositeCurve CompositeCurve1 = null;
	        // Both outlines are centred on the slab. Pedestal edges sit at (SlabWidth -
	        // PedestalWidth)/2 from each side, and wall edges at (SlabWidth - WallThickness)/2.
	        // With SlabWidth 48 and WallThickness 8 the wall edges fall at x = 20 and x = 28.
	        if (strip.IncludePedestal)
	        {
	            // With a pedestal, the outline runs from the slab base up the right side, in to
	            // the pedestal, and up to its top. It then cuts a pocket 2 units deep between the
	            // wall edges and returns down the left side. The lines join end to end, so the
	            // curve closes at the origin.
	            CompositeCurve1 = new CompositeCurve(new ICurve[] {
	                new Line(0, 0, strip.SlabWidth,0),
	                new Line(strip.SlabWidth, 0, strip.SlabWidth, strip.SlabThickness),
	                new Line(strip.SlabWidth, strip.SlabThickness, strip.SlabWidth - (strip.SlabWidth - strip.PedestalWidth) / 2, strip.SlabThickness),
	                new Line(strip.SlabWidth - (strip.SlabWidth - strip.PedestalWidth) / 2, strip.SlabThickness, strip.SlabWidth - (strip.SlabWidth - strip.PedestalWidth) / 2, strip.SlabThickness + strip.PedestalHeight),
	                new Line(strip.SlabWidth - (strip.SlabWidth - strip.PedestalWidth) / 2, strip.SlabThickness + strip.PedestalHeight, strip.SlabWidth - (strip.SlabWidth - strip.WallThickness) / 2, strip.SlabThickness + strip.PedestalHeight),
	                new Line(strip.SlabWidth - (strip.SlabWidth - strip.WallThickness) / 2, strip.SlabThickness + strip.PedestalHeight, strip.SlabWidth - (strip.SlabWidth - strip.WallThickness) / 2, strip.SlabThickness + strip.PedestalHeight - 2),
	                new Line(strip.SlabWidth - (strip.SlabWidth - strip.WallThickness) / 2, strip.SlabThickness + strip.PedestalHeight - 2, (strip.SlabWidth - strip.WallThickness) / 2, strip.SlabThickness + strip.PedestalHeight - 2),
	                new Line((strip.SlabWidth - strip.WallThickness) / 2, strip.SlabThickness + strip.PedestalHeight - 2, (strip.SlabWidth - strip.WallThickness) / 2, strip.SlabThickness + strip.PedestalHeight),
	                new Line((strip.SlabWidth - strip.WallThickness) / 2, strip.SlabThickness + strip.PedestalHeight, (strip.SlabWidth - strip.PedestalWidth) / 2, strip.SlabThickness + strip.PedestalHeight),
	                new Line((strip.SlabWidth - strip.PedestalWidth) / 2, strip.SlabThickness + strip.PedestalHeight, (strip.SlabWidth - strip.PedestalWidth) / 2, strip.SlabThickness),
	                new Line((strip.SlabWidth - strip.PedestalWidth) / 2, strip.SlabThickness, 0, strip.SlabThickness),
	                new Line(0, strip.SlabThickness,0, 0)
	            });
	        }
	        else
	        {
	            // Without a pedestal the same 2-unit pocket for the wall is cut into the top of
	            // the slab itself.
	            CompositeCurve1 = new CompositeCurve(new ICurve[] {
	                new Line(0           , 0                  , strip.SlabWidth,0),
	                new Line(strip.SlabWidth   , 0                  , strip.SlabWidth,  strip.SlabThickness),
	                new Line(strip.SlabWidth   , strip.SlabThickness    , strip.SlabWidth - (strip.SlabWidth - strip.WallThickness) / 2     , strip.SlabThickness),
	                new Line(strip.SlabWidth - (strip.SlabWidth - strip.WallThickness) / 2, strip.SlabThickness, strip.SlabWidth - (strip.SlabWidth - strip.WallThickness) / 2    , strip.SlabThickness - 2),
	                new Line(strip.SlabWidth - (strip.SlabWidth - strip.WallThickness) / 2, strip.SlabThickness - 2, (strip.SlabWidth - strip.WallThickness) / 2           , strip.SlabThickness - 2),
	                new Line((strip.SlabWidth - strip.WallThickness) / 2, strip.SlabThickness - 2, (strip.SlabWidth - strip.WallThickness) / 2               , strip.SlabThickness),
	                new Line((strip.SlabWidth - strip.WallThickness) / 2, strip.SlabThickness, 0                 , strip.SlabThickness),
	                new Line(0           , strip.SlabThickness,0                 ,0)
	            });
	        }
	        // Shifts the finished profile 1000 units down along Z before meshing.
	        CompositeCurve1.Translate(0, 0, -1000);
	        // Turns the closed outline into a flat mesh with tolerance 0.0001 and adds it to the
	        // Concrete layer.
	        Viewport.Entities.Add(Mesh.CreatePlanar(CompositeCurve1, 0.0001, natureType), layerDict[name]);
	    }

	    #endregion
	}
}

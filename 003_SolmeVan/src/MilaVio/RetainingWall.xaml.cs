/*
 * Builds parts of a retaining wall report in a FlowDocument: a header with name, date and
 * description, a one-row table of sliding, eccentricity and bearing checks, and a flexure table
 * for heel, toe and stem. Each Draw method appends its blocks to fDoc in the order it is called.
 * It also adds MyBlock entries to a shared blockList; each entry is a named block with an optional
 * parent and a DarkRed (fail) or Green (pass) brush. Private wrappers pass this control's fields
 * to the static versions. ColumnSize gives a range of table columns one common width measured from
 * their text, and a date change finds the owning report and redraws it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Printing;
using Renledex.Reinforcement;
using static Renledex.RCDesign;
using Renledex.Units;

namespace MilaVio
{
    /// <summary>
    /// A window or control that draws a retaining wall and its report.
    /// </summary>
    internal interface IWallReport
    {
        /// <summary>
        /// Date_SelectedDateChanged calls this on the nearest logical ancestor of the date picker
        /// that implements the interface.
        /// </summary>
        void Redraw();
    }

    public partial class RetainingWall : UserControl, IWallReport
    {
        /// <summary>
        /// Passes this control's own document to the static overload.
        /// </summary>
        private void ColumnSize(Table myTable, int iRowGroup, int eRowGroup, int iRow, int eRow, int iCol, int eCol) =>
            ColumnSize(fDoc, myTable, iRowGroup, eRowGroup, iRow, eRow, iCol, eCol);

        /// <summary>
        /// Sizes the columns iCol to eCol from the text of the rows and row groups selected.
        /// Shared with winRetainingWall.
        /// </summary>
        internal static void ColumnSize(FlowDocument fDoc, Table myTable, int iRowGroup, int eRowGroup, int iRow, int eRow, int iCol, int eCol)
        {
            // Runs in the table inherit this size unless they set their own.
            myTable.FontSize = fDoc.FontSize;

            // Each bound is clamped to 0..count and the ranges are half-open. An end past the
            // count therefore reaches the last item, and a start above the end gives an empty
            // loop. With 3 columns, iCol 1 and eCol 10, columns 1 and 2 are sized.
            iRowGroup = Math.Max(0, Math.Min(myTable.RowGroups.Count(), iRowGroup));
            eRowGroup = Math.Max(0, Math.Min(myTable.RowGroups.Count(), eRowGroup));
            iCol = Math.Max(0, Math.Min(myTable.Columns.Count(), iCol));
            eCol = Math.Max(0, Math.Min(myTable.Columns.Count(), eCol));

            double maxWidth = 0;

            for (int i = iRowGroup; i < eRowGroup; i++)
            {
                // Row bounds are clamped again for each group, because groups can hold different
                // row counts; the same iRow..eRow applies to every group.
                int firstRow = Math.Max(0, Math.Min(myTable.RowGroups[i].Rows.Count(), iRow));
                int endRow = Math.Max(0, Math.Min(myTable.RowGroups[i].Rows.Count(), eRow));

                for (int o = firstRow; o < endRow; o++)
                {
                    // sumCol is the first grid column the current cell occupies. Each cell's span
                    // advances it, so the range test below works on column positions, not cell
                    // indexes.
                    int sumCol = 0;
                    foreach (TableCell c in myTable.RowGroups[i].Rows[o].Cells)
                    {
                        int sumSpan = c.ColumnSpan;
                        // Cells that start after eCol or end before iCol are skipped, but their
                        // span is still counted. The test uses > and <, so a cell that starts
                        // exactly at eCol, or ends exactly at iCol, is still measured.
                        if (sumCol > eCol || sumCol + sumSpan < iCol)
                        {
                            sumCol += sumSpan;
                            continue;
                        }
                        double iWidth = 0;
                        // A cell with no blocks adds no width.
                        if (c.Blocks.Count == 0) continue;
                        // Only the first block is read. It must be a Paragraph whose inlines are
                        // all Runs, or the casts throw InvalidCastException.
                        foreach (Inline r in ((Paragraph)c.Blocks.First()).Inlines)
                        {
                            Size inSize = RunSize((Run)r);
                            // A spanning cell shares its text width equally among its columns.
                            // Runs 60 and 40 wide in a cell spanning 2 columns give 30, then 50.
                            iWidth += inSize.Width / sumSpan;

                            // maxWidth is the widest share found in any selected cell, taken over
                            // all columns together, not per column.
                            if (iWidth > maxWidth)
                                maxWidth = iWidth;
                        }

                        sumCol += sumSpan;
                    }
                }
            }

            // Every column in the range gets that one width. If nothing was measured, the width is
            // 0.
            for (int c = iCol; c < eCol; c++)
                myTable.Columns[c].Width = new GridLength(maxWidth);
        }

        /// <summary>
        /// The date is part of the report header, so the report is rebuilt whenever the date
        /// changes. Shared with winRetainingWall: the report is the one holding the date picker.
        /// </summary>
        internal static void Date_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Walks the logical tree upward from the date picker. Only the first IWallReport found
            // is redrawn, and nothing happens if there is none.
            for (var parent = (DependencyObject)sender; parent != null; parent = LogicalTreeHelper.GetParent(parent))
                if (parent is IWallReport report)
                {
                    report.Redraw();
                    return;
                }
        }

        /// <summary>
        /// Passes this control's document, wall and unit settings to the static overload.
        /// </summary>
        private void DrawCombinations(ref List<MyBlock> blockList) =>
            DrawCombinations(ref blockList, fDoc, Wall, shearUnitsConv, shearUnits, momentUnitsConv, momentUnits, lenLargeConv, preLargeConv, preLarge, FeetToString);

        /// <summary>
        /// Adds the sliding, eccentricity and bearing checks. Shared with winRetainingWall.
        /// </summary>
        internal static void DrawCombinations(ref List<MyBlock> blockList, FlowDocument fDoc, Renledex.Foundation.RetainingWall Wall, double shearUnitsConv, string shearUnits,
            double momentUnitsConv, string momentUnits, double lenLargeConv, double preLargeConv, string preLarge, Func<double, string> FeetToString)
        {
            // One row with three cells, one per check. Each cell's paragraph also becomes a
            // top-level MyBlock with a null parent.
            Table tblSubmittal = new Table();

            tblSubmittal.Columns.Add(new TableColumn());
            tblSubmittal.Columns.Add(new TableColumn());
            tblSubmittal.Columns.Add(new TableColumn());

            tblSubmittal.RowGroups.Add(new TableRowGroup());

            tblSubmittal.RowGroups[0].Rows.Add(new TableRow());
            TableRow newRow = tblSubmittal.RowGroups[0].Rows[0];
            Run r = new Run("Sliding");
            r.FontWeight = FontWeights.Bold;
            Paragraph p = new Paragraph();
            p.Inlines.Add(r);
            // Substring drops the last character of the label, so each label used must have at
            // least one character or Substring throws ArgumentOutOfRangeException.
            p.Inlines.Add("\nLoad Case:\n" + Wall._stabilityLabel[0].Substring(0, Wall._stabilityLabel[0].Length - 1));
            // Values are in the wall's own units times the conversion factor, formatted to two
            // decimals, with the unit string appended directly. For example, 5 × 1 gives "5.00"
            // followed by shearUnits, so any space must come from the unit string.
            r = new Run("\n\nSliding Force: " + (Wall._stability[0] * shearUnitsConv).ToString("0.00") + shearUnits
                + "\nSliding Capacity: " + (Wall._stability[1] * shearUnitsConv).ToString("0.00") + shearUnits);
            p.Inlines.Add(r);
            // KeepTogether asks pagination not to split the paragraph across pages.
            p.KeepTogether = true;
            newRow.Cells.Add(new TableCell(p));
            p.Name = "Sliding_Check";
            MyBlock myBlock = new MyBlock(null, p);
            // A force equal to the capacity passes; only a strictly larger force is DarkRed.
            if (Wall._stability[0] > Wall._stability[1]) myBlock.brush = Brushes.DarkRed;
            else myBlock.brush = Brushes.Green;
            blockList.Add(myBlock);

            r = new Run("Eccentricity");
            r.FontWeight = FontWeights.Bold;
            p = new Paragraph();
            p.Inlines.Add(r);
            p.Inlines.Add("\nLoad Case:\n" + Wall._stabilityLabel[2].Substring(0, Wall._stabilityLabel[2].Length - 1));
            r = new Run("\n\nOverturning Moment: " + (Wall._stability[2] * momentUnitsConv).ToString("0.00") + momentUnits
                + "\nEccentricity: " + FeetToString(Math.Abs(Wall._stability[3] * lenLargeConv))
                + "\nMaximum Eccentricty: " + FeetToString(Wall.widthTotal / 3 * lenLargeConv));
            p.Inlines.Add(r);
            p.KeepTogether = true;
            newRow.Cells.Add(new TableCell(p));
            p.Name = "Eccentricity_Check";
            myBlock = new MyBlock(null, p);
            // Uses the same limit as displayed. With widthTotal 9 the limit is 3, so an
            // eccentricity of -3.2 fails and 3 passes.
            if (Math.Abs(Wall._stability[3]) > Wall.widthTotal / 3) myBlock.brush = Brushes.DarkRed;
            else myBlock.brush = Brushes.Green;
            blockList.Add(myBlock);

            r = new Run("Bearing");
            r.FontWeight = FontWeights.Bold;
            p = new Paragraph();
            p.Inlines.Add(r);
            p.Inlines.Add("\nLoad Case:\n" + Wall._stabilityLabel[4].Substring(0, Wall._stabilityLabel[4].Length - 1));
            r = new Run("\n\nBearing Pressure: " + (Wall._stability[4] * preLargeConv).ToString("0.00") + preLarge 
                + "\nBearing Capacity: " + (Wall._stability[6] * preLargeConv).ToString("0.00") + preLarge);
            p.Inlines.Add(r);
            p.KeepTogether = true;
            newRow.Cells.Add(new TableCell(p));

            // The table enters the document here. Naming and colouring the last paragraph
            // afterwards still applies, because the same object is held.
            fDoc.Blocks.Add(tblSubmittal);

            p.Name = "Bearing_Check";
            myBlock = new MyBlock(null, p);
            // Pass or fail is judged against Wall.AllowableBearing, and a pressure equal to it
            // passes.
            if (Wall._stability[4] > Wall.AllowableBearing) myBlock.brush = Brushes.DarkRed;
            else myBlock.brush = Brushes.Green;
            blockList.Add(myBlock);
        }

        /// <summary>
        /// Adds the flexure table and four MyBlock entries: the title as parent, with Heel, Toe and
        /// Stem as its children. The parent is then coloured from the children.
        /// </summary>
        private void DrawFlexureSummary(ref List<MyBlock> blockList)
        {
            Table tblResult = new Table();
            tblResult.TextAlignment = TextAlignment.Center;

            for (int i = 0; i < 7; i++)
                tblResult.Columns.Add(new TableColumn());

            // Row groups: 0 title, 1 column headings, 2 heel (top and bottom bars), 3 toe (top and
            // bottom bars), 4 stem (one row). Groups 2 and 4 are shaded so the sections alternate.
            for (int i = 0; i < 5; i++)
                tblResult.RowGroups.Add(new TableRowGroup());

            tblResult.RowGroups[0].Rows.Add(new TableRow());
            TableRow newRow = tblResult.RowGroups[0].Rows[0];
            Run r;
            Paragraph p;

            r = new Run("Flexure Design Summary");
            r.FontWeight = FontWeights.Bold;
            newRow.Cells.Add(new TableCell(new Paragraph(r)));
            newRow.Cells[0].ColumnSpan = 2;
            newRow.Cells[0].TextAlignment = TextAlignment.Left;

            tblResult.RowGroups[1].Rows.Add(new TableRow());
            newRow = tblResult.RowGroups[1].Rows[0];
            newRow.Cells.Add(new TableCell(new Paragraph(new Run("Section"))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run("Location"))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run("Bar"))));
            // The unit string is appended directly to the heading text.
            newRow.Cells.Add(new TableCell(new Paragraph(new Run("Bar Spacing" + lenSmall))));

            // The steel area heading is A with subscript s, followed by (lenSmall² / lenLarge),
            // the area per length shown in that column.
            p = SubScript("A", "s", null);
            p.Inlines.Add(new Run("(" + lenSmall));
            p.Inlines.Add(SuperScript("2"));
            p.Inlines.Add(new Run("/" + lenLarge + ")"));
            newRow.Cells.Add(new TableCell(p));
            // A null momentUnits gives a heading with no unit suffix.
            newRow.Cells.Add(new TableCell(SubScript("phi*M", "n", momentUnits ?? "")));
            newRow.Cells.Add(new TableCell(SubScript("M", "u", momentUnits ?? "")));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run("Ratio"))));

            tblResult.RowGroups[2].Background = Brushes.LightGray;
            tblResult.RowGroups[4].Background = Brushes.LightGray;

            tblResult.RowGroups[2].Rows.Add(new TableRow());
            tblResult.RowGroups[2].Rows.Add(new TableRow());
            newRow = tblResult.RowGroups[2].Rows[0];

            // The section label spans both rows of its group. A top margin of 0.9 font sizes moves
            // it down toward the middle of the span. Because of the span, the second row needs one
            // cell fewer.
            newRow.Cells.Add(new TableCell(new Paragraph(new Run("Heel"))
            {
                Margin = new Thickness(0, .9 * newRow.FontSize, 0, 0),
            }));
            newRow.Cells[0].RowSpan = 2;
            newRow.Cells.Add(new TableCell(new Paragraph(new Run("Top"))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run(Wall.footTopRein.ToString()))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footTopBarSpacing * lenSmallConv).ToString()))));
            // Steel area per length is the bar area times the small-length factor twice (for the
            // square), times 12 over the spacing, divided by the large-length factor. With area
            // 0.31, spacing 6 and all factors 1, the result is 0.31 × 2 = 0.62.
            newRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footTopRein.Area() * lenSmallConv * lenSmallConv * (12 / Wall.footTopBarSpacing) / lenLargeConv).ToString("0.00")))));
            // heelFlexure[0] is shown as the capacity for the top bars. The demand is _internal[2,
            // 1, 0] when it is positive, else 0.
            double moment = Wall.heelFlexure[0] * momentUnitsConv;
            newRow.Cells.Add(new TableCell(new Paragraph(new Run(moment.ToString("0.00")))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[2, 1, 0] * momentUnitsConv > 0 ? Wall._internal[2, 1, 0] * momentUnitsConv : 0).ToString("0.00")))));
            // The ratio is |capacity / demand|. If the demand was clamped to 0, this divides by
            // zero and prints as infinity, or NaN when the capacity is also 0.
            newRow.Cells.Add(new TableCell(new Paragraph(new Run(Math.Abs(moment / (Wall._internal[2, 1, 0] * momentUnitsConv > 0 ? Wall._internal[2, 1, 0] * momentUnitsConv : 0)).ToString("0.00")))));

            newRow = tblResult.RowGroups[2].Rows[1];
            newRow.Cells.Add(new TableCell(new Paragraph(new Run("Bot"))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run(Wall.footBotRein.ToString()))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footBotBarSpacing * lenSmallConv).ToString()))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footBotRein.Area() * lenSmallConv * lenSmallConv * 12 / Wall.footBotBarSpacing / lenLargeConv).ToString("0.00")))));
            moment = Wall.heelFlexure[1] * momentUnitsConv;
            newRow.Cells.Add(new TableCell(new Paragraph(new Run(moment.ToString("0.00")))));
            // Bottom bars use _internal[2, 0, 0] only when it is negative, the mirror of the sign
            // rule for the top bars.
            newRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[2, 0, 0] * momentUnitsConv < 0 ? Wall._internal[2, 0, 0] * momentUnitsConv : 0).ToString("0.00")))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run(Math.Abs(moment / (Wall._internal[2, 0, 0] * momentUnitsConv < 0 ? Wall._internal[2, 0, 0] * momentUnitsConv : 0)).ToString("0.00")))));

            Block b = tblResult.RowGroups[0].Rows[0].Cells[0].Blocks.First();
            b.Name = "Moment_Design";
            MyBlock myBlock = new MyBlock(null, b);
            blockList.Add(myBlock);
            b = tblResult.RowGroups[2].Rows[0].Cells[0].Blocks.First();
            b.Name = "Heel";
            MyBlock myBlock2 = new MyBlock(myBlock, b);
            // The colour does not read heelFlexure; it recomputes capacity with
            // LRFD.FlexuralCapacity. It uses a width of 12, a depth of thicknessFoot × 12, and
            // each layer's cover, diameter and steel area. Values stay unconverted, so the ratio
            // has no units. A layer with a ratio below 1 fails: capacity 20 against demand 25
            // gives 0.8, so DarkRed. A demand clamped to 0 gives infinity, which passes.
            if (Math.Abs(LRFD.FlexuralCapacity(Wall.fy, Wall.fc, 12, Wall.thicknessFoot * 12, Wall.footTopBarCover, Wall.footTopRein.Diameter(), Wall.footTopRein.Area() * 12 / Wall.footTopBarSpacing, Wall.Es) / (Wall._internal[2, 1, 0] > 0 ? Wall._internal[2, 1, 0] : 0)) < 1
                || Math.Abs(LRFD.FlexuralCapacity(Wall.fy, Wall.fc, 12, Wall.thicknessFoot * 12, Wall.footBotBarCover, Wall.footBotRein.Diameter(), Wall.footBotRein.Area() * 12 / Wall.footBotBarSpacing, Wall.Es) / (Wall._internal[2, 0, 0] < 0 ? Wall._internal[2, 0, 0] : 0)) < 1)
                myBlock2.brush = Brushes.DarkRed;
            else myBlock2.brush = Brushes.Green;
            blockList.Add(myBlock2);


            tblResult.RowGroups[3].Rows.Add(new TableRow());
            tblResult.RowGroups[3].Rows.Add(new TableRow());
            newRow = tblResult.RowGroups[3].Rows[0];

            // The toe uses the same footing top and bottom bars as the heel. Its demands come from
            // _internal[5, 1, 0] and _internal[5, 0, 0], under the same sign rules.
            newRow.Cells.Add(new TableCell(new Paragraph(new Run("Toe"))
            {
                Margin = new Thickness(0, .9 * newRow.FontSize, 0, 0)
            }));
            newRow.Cells[0].RowSpan = 2;
            newRow.Cells.Add(new TableCell(new Paragraph(new Run("Top"))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run(Wall.footTopRein.ToString()))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footTopBarSpacing * lenSmallConv).ToString()))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footTopRein.Area() * lenSmallConv * lenSmallConv * 12 / Wall.footTopBarSpacing / lenLargeConv).ToString("0.00")))));
            moment = Wall.toeFlexure[0] * momentUnitsConv;
            newRow.Cells.Add(new TableCell(new Paragraph(new Run(moment.ToString("0.00")))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[5, 1, 0] * momentUnitsConv > 0 ? Wall._internal[5, 1, 0] * momentUnitsConv : 0).ToString("0.00")))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run(Math.Abs(moment / (Wall._internal[5, 1, 0] * momentUnitsConv > 0 ? Wall._internal[5, 1, 0] * momentUnitsConv : 0)).ToString("0.00")))));

            newRow = tblResult.RowGroups[3].Rows[1];
            newRow.Cells.Add(new TableCell(new Paragraph(new Run("Bot"))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run(Wall.footBotRein.ToString()))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footBotBarSpacing * lenSmallConv).ToString()))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footBotRein.Area() * lenSmallConv * lenSmallConv * 12 / Wall.footBotBarSpacing / lenLargeConv).ToString("0.00")))));
            moment = Wall.toeFlexure[1] * momentUnitsConv;
            newRow.Cells.Add(new TableCell(new Paragraph(new Run(moment.ToString("0.00")))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[5, 0, 0] * momentUnitsConv < 0 ? Wall._internal[5, 0, 0] * momentUnitsConv : 0).ToString("0.00")))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run(Math.Abs(moment / (Wall._internal[5, 0, 0] * momentUnitsConv < 0 ? Wall._internal[5, 0, 0] * momentUnitsConv : 0)).ToString("0.00")))));

            b = tblResult.RowGroups[3].Rows[0].Cells[0].Blocks.First();
            b.Name = "Toe";
            myBlock2 = new MyBlock(myBlock, b);
            if (Math.Abs(LRFD.FlexuralCapacity(Wall.fy, Wall.fc, 12, Wall.thicknessFoot * 12, Wall.footTopBarCover, Wall.footTopRein.Diameter(), Wall.footTopRein.Area() * 12/ Wall.footTopBarSpacing, Wall.Es) / (Wall._internal[5, 1, 0] > 0 ? Wall._internal[5, 1, 0] : 0)) < 1
                || Math.Abs(LRFD.FlexuralCapacity(Wall.fy, Wall.fc, 12, Wall.thicknessFoot * 12, Wall.footBotBarCover, Wall.footBotRein.Diameter(), Wall.footBotRein.Area() * 12 / Wall.footBotBarSpacing, Wall.Es) / (Wall._internal[5, 0, 0] < 0 ? Wall._internal[5, 0, 0] : 0)) < 1)
                myBlock2.brush = Brushes.DarkRed;
            else myBlock2.brush = Brushes.Green;
            blockList.Add(myBlock2);

            tblResult.RowGroups[4].Rows.Add(new TableRow());

            newRow = tblResult.RowGroups[4].Rows[0];

            // The stem has one row, for the right side only.
            newRow.Cells.Add(new TableCell(new Paragraph(new Run("Stem"))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run("Right"))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run(Wall.stemRein.ToString()))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall.stemBarSpacing * lenSmallConv).ToString()))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall.stemRein.Area() * lenSmallConv * lenSmallConv * 12 / Wall.stemBarSpacing / lenLargeConv).ToString("0.00")))));
            moment = Wall.stemFlexure[0] * momentUnitsConv;
            newRow.Cells.Add(new TableCell(new Paragraph(new Run(moment.ToString("0.00")))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[8, 1, 0] * momentUnitsConv > 0 ? Wall._internal[8, 1, 0] * momentUnitsConv : 0).ToString("0.00")))));
            newRow.Cells.Add(new TableCell(new Paragraph(new Run(Math.Abs(moment / (Wall._internal[8, 1, 0] * momentUnitsConv > 0 ? Wall._internal[8, 1, 0] * momentUnitsConv : 0)).ToString("0.00")))));

            b = tblResult.RowGroups[4].Rows[0].Cells[0].Blocks.First();
            b.Name = "Stem";
            myBlock2 = new MyBlock(myBlock, b);
            // Unlike the heel and toe, the stem colour uses the stored stemFlexure values. It also
            // checks stemFlexure[1] against a negative _internal[8, 0, 0], although that side has
            // no row in the table.
            if (Math.Abs(Wall.stemFlexure[0] / (Wall._internal[8, 1, 0] > 0 ? Wall._internal[8, 1, 0] : 0)) < 1
                || Math.Abs(Wall.stemFlexure[1] / (Wall._internal[8, 0, 0] < 0 ? Wall._internal[8, 0, 0] : 0)) < 1)
                myBlock2.brush = Brushes.DarkRed;
            else myBlock2.brush = Brushes.Green;
            blockList.Add(myBlock2);



            // A Figure with CanDelayPlacement false stays at its place in the flow, so the layout
            // cannot move it to a later column or page. A Figure is an inline element, so it is
            // placed inside a Paragraph.
            Figure tableFigure = new Figure();
            tableFigure.Padding = new Thickness(0);
            tableFigure.CanDelayPlacement = false;
            tableFigure.Blocks.Add(tblResult);

            Section mainSection = new Section();
            mainSection.Blocks.Add(new Paragraph(tableFigure));

            fDoc.Blocks.Add(mainSection);

            // The last four entries are Moment_Design followed by Heel, Toe and Stem, so Count - 4
            // is the parent. It becomes DarkRed if any child is DarkRed, else Green. For example,
            // with Heel Green and Toe DarkRed, the loop sets Green, then DarkRed at Toe, and
            // stops. This depends on nothing else being appended between these entries.
            for (int i = blockList.Count - 3; i < blockList.Count; i++)
            {
                if (blockList[i].brush == Brushes.DarkRed)
                {
                    blockList[blockList.Count - 4].brush = Brushes.DarkRed;
                    break;
                }
                else blockList[blockList.Count - 4].brush = Brushes.Green;
            }
        }

        /// <summary>
        /// Writes three bold labels with their values, read from the two text boxes and the date
        /// picker's text at the time of drawing.
        /// </summary>
        private void DrawHeader(ref List<MyBlock> blockList)
        {
            Paragraph header = new Paragraph();

            Run run = new Run("Name: ");
            run.FontWeight = FontWeights.Bold;
            header.Inlines.Add(run);
            run = new Run(txtName.Text);
            header.Inlines.Add(run);
            // The paragraph joins the document before its last runs are added. Those runs still
            // show, because the document holds this same Paragraph.
            fDoc.Blocks.Add(header);

            // The leading newline starts each label on its own line inside the one paragraph.
            run = new Run("\nDate: ");
            run.FontWeight = FontWeights.Bold;
            header.Inlines.Add(run);
            run = new Run(Date.Text);
            header.Inlines.Add(run);

            run = new Run("\nDescription: ");
            run.FontWeight = FontWeights.Bold;
            header.Inlines.Add(run);
            run = new Run(txtDescription.Text);
            header.Inlines.Add(run);
        }
    }
}

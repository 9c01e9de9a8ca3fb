/*
 * Builds the stem part of a WPF flow-document report: a section named "Stem_Forces" holding a bold
 * heading and one paragraph with nine tables, each wrapped in a figure and followed by a line
 * break. The tables come in three groups of three, for shear, moment and axial, in that order.
 * Each group has an unfactored table with one row per load, a factored table naming the minimum
 * and maximum load cases, and a controlling table with minimum and maximum values at each station.
 * Per-load values come from Wall.permanent and Wall.transient; envelopes and case labels come from
 * Wall._internal and Wall._internalLabel at first index 7 for shear, 8 for moment and 6 for axial.
 * The section is added to fDoc only after every table is built.
 */
using Microsoft.CSharp;
using System.Collections.Generic;
using System.IO.Packaging;
using System.Media;
using System.Printing;
using System.Printing.Interop;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using Color = System.Windows.Media.Color;
using DataFormats = System.Windows.Forms.DataFormats;
using DragEventArgs = System.Windows.DragEventArgs;
using MessageBox = System.Windows.MessageBox;

namespace MilaVio
{
    public partial class RetainingWall : UserControl
    {
        /// <summary>
        /// Appends four entries to blockList: the section as a parent entry first, then the
        /// controlling shear, moment and axial tables, each linked to that parent. The list is only
        /// appended to, so existing entries keep their positions.
        /// </summary>
        private void DrawStem(ref List<MyBlock> blockList)
        {
            // A single paragraph carries the heading and every table figure as inlines, so the
            // tables flow in the order they are added below.
            Paragraph para = new Paragraph();
            Section section = new Section { Name = "Stem_Forces" };
            Run header = new Run("Stem Analysis");
            // The head entry is created with a null parent and added before any child, because
            // each later MyBlock takes it as its parent.
            MyBlock head = new MyBlock(null, section);
            blockList.Add(head);
            header.FontWeight = FontWeights.Bold;
            para.Inlines.Add(header);
            para.Inlines.Add(new LineBreak());
            para.Inlines.Add(new LineBreak());
            Table table = new Table();

            // The number of stations is the length of the third dimension of _internal. Every
            // per-load array and envelope row below is read at indices 0 to xnum-1, so S_shear,
            // S_moment and S_axial need at least xnum entries.
            int xnum = Wall._internal.GetLength(2);
            // Each table has one label column plus one column per station, so xnum = 11 gives 12
            // columns.
            for (int i = 0; i < xnum + 1; i++)
            {
                // columns
                table.Columns.Add(new TableColumn());
            }

            // Measures this label with the document's own typeface and size, so the label column
            // is sized to fit the text as the report renders it.
            FormattedText ft = new FormattedText("Concrete Self Weight (DC)", System.Globalization.CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, new Typeface(fDoc.FontFamily, fDoc.FontStyle, fDoc.FontWeight, fDoc.FontStretch), fDoc.FontSize, Brushes.Black);

            // The 10-unit addition leaves room beyond the measured text width. The other station
            // columns keep their default width.
            table.Columns[0].Width = new GridLength(ft.Width + 10);

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            TableRow currentRow = table.RowGroups[0].Rows[0];

            // Row 0 is a header row whose first cell names the axis and whose remaining cells give
            // station positions.
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along stem"))));
            for (int i = 0; i < xnum; i++)
            {
                // Stations are spaced evenly from 0 to (heightTotal - thicknessFoot), then scaled
                // by lenLargeConv. For example, xnum = 11 with a height difference of 9 gives
                // positions 0, 0.9, 1.8 and so on up to 9. The divisor xnum - 1.0 requires at
                // least two stations for the spacing to be defined.
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(i / (xnum - 1.0) * (Wall.heightTotal - Wall.thicknessFoot) * lenLargeConv)))));
            }
            // perm is kept in a local because its Count fixes where the transient rows start in
            // every unfactored table.
            List<Renledex.Foundation.RetainingWall.RW_Results> perm = Wall.permanent;
            for (int i = 0; i < perm.Count; i++)
            {
                Renledex.Foundation.RetainingWall.RW_Results indivLoad = Wall.permanent[i];
                //Row Per load
                table.RowGroups[0].Rows.Add(new TableRow());
                // Permanent load i goes in row i + 1, because row 0 is the station header.
                currentRow = table.RowGroups[0].Rows[i + 1];
                // Shading even i shades rows 1, 3, 5 and so on, which gives alternating bands
                // below the unshaded header.
                if (i % 2 == 0)
                {
                    currentRow.Background = Brushes.LightGray;
                }
                // The row label joins the load's label with the text LoadType returns for its
                // loadType, in parentheses.
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(indivLoad.label + " (" + LoadType(indivLoad.loadType) + ")"))));
                for (int j = 0; j < xnum; j++)
                {
                    // Values are converted by shearUnitsConv and shown with two decimals.
                    currentRow.Cells.Add(new TableCell(new Paragraph(new Run((indivLoad.S_shear[j] * shearUnitsConv).ToString("0.00")))));
                }
            }

            for (int i = 0; i < Wall.transient.Count; i++)
            {
                Renledex.Foundation.RetainingWall.RW_Results indivLoad = Wall.transient[i];
                //Row Per load
                table.RowGroups[0].Rows.Add(new TableRow());
                // Transient rows continue after the permanent rows. With perm.Count = 3, transient
                // load 0 goes in row 4.
                currentRow = table.RowGroups[0].Rows[i + perm.Count + 1];
                // The test runs on the row count after the add, which is the row index plus one.
                // Odd row indexes are therefore shaded, as in the permanent loop. With perm.Count
                // = 3, row 3 is shaded and row 4 (count 5) is not, so the banding carries on
                // across both groups.
                if (table.RowGroups[0].Rows.Count % 2 == 0)
                {
                    currentRow.Background = Brushes.LightGray;
                }
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(indivLoad.label + " (" + LoadType(indivLoad.loadType) + ")"))));
                for (int j = 0; j < xnum; j++)
                {
                    currentRow.Cells.Add(new TableCell(new Paragraph(new Run((indivLoad.S_shear[j] * shearUnitsConv).ToString("0.00")))));
                }
            }

            // AddTitle receives the table and a heading made from the quantity name and the shear
            // unit suffix.
            AddTitle(table, "Unfactored Shear" + shearUnits);
            // Zero padding and margin keep the figure flush. CanDelayPlacement = false keeps the
            // figure at its place in the flow instead of letting layout move it to a later
            // position.
            Figure fig = new Figure { Padding = new Thickness(0), Margin = new Thickness(), CanDelayPlacement = false };
            fig.Blocks.Add(table);
            para.Inlines.Add(fig);
            para.Inlines.Add(new LineBreak());

            // The factored table has four columns but only a header row. Two columns hold the case
            // labels and two get empty cells.
            table = new Table();
            table.Columns.Add(new TableColumn());
            table.Columns.Add(new TableColumn());
            table.Columns.Add(new TableColumn());
            table.Columns.Add(new TableColumn());
            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[0];

            // The final character of each stored label is removed before display. The label
            // therefore needs at least one character, since Substring with length -1 throws on an
            // empty string.
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Shear Load Case" + "\n" + Wall._internalLabel[7, 0].Substring(0, Wall._internalLabel[7, 0].Length - 1)))));
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Shear Load Case" + "\n" + Wall._internalLabel[7, 1].Substring(0, Wall._internalLabel[7, 1].Length - 1)))));
            // Empty runs fill the remaining columns so that the row has one cell per declared
            // column.
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run(""))));
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run(""))));

            AddTitle(table, "Factored Shear" + shearUnits);
            fig = new Figure { Padding = new Thickness(0), Margin = new Thickness(), CanDelayPlacement = false };
            fig.Blocks.Add(table);
            para.Inlines.Add(fig);
            para.Inlines.Add(new LineBreak());

            // The controlling table uses the same column layout and station header as the
            // unfactored table, so values line up by station.
            table = new Table();
            for (int i = 0; i < xnum + 1; i++)
            {
                // columns
                table.Columns.Add(new TableColumn());
            }
            table.Columns[0].Width = new GridLength(ft.Width + 10);

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[0];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));
            for (int i = 0; i < xnum; i++)
            {
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(i / (xnum - 1.0) * (Wall.heightTotal - Wall.thicknessFoot) * lenLargeConv)))));
            }

            // Minimum Shear
            table.RowGroups[0].Rows.Add(new TableRow());
            // Row 1 holds the minimum envelope and is always shaded. Row 2 holds the maximum and
            // stays plain.
            currentRow = table.RowGroups[0].Rows[1];
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Shear"))));
            currentRow.Background = Brushes.LightGray;
            for (int i = 0; i < xnum; i++)
            {
                // Envelope values are indexed as [quantity, 0 for minimum or 1 for maximum,
                // station]. Shear uses quantity 7.
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[7, 0, i] * shearUnitsConv).ToString("0.00")))));
            }

            // Maximum Shear
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[2];
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Shear"))));
            for (int i = 0; i < xnum; i++)
            {
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[7, 1, i] * shearUnitsConv).ToString("0.00")))));
            }
            AddTitle(table, "Controlling Load Combination for Shear" + shearUnits);
            fig = new Figure { Padding = new Thickness(0), Margin = new Thickness(), CanDelayPlacement = false };
            fig.Blocks.Add(table);
            para.Inlines.Add(fig);
            para.Inlines.Add(new LineBreak());

            // The name is set after the table is already inside its figure. The name and the
            // blockList entry refer to the same table object.
            table.Name = "Shear_";
            // Only the controlling table of each group is registered under head. The unfactored
            // and factored tables appear in the document but not in blockList.
            MyBlock block = new MyBlock(head, table);
            blockList.Add(block);

            // The moment group repeats the shear layout, using S_moment and momentUnitsConv in
            // place of the shear fields.
            table = new Table();
            for (int i = 0; i < xnum + 1; i++)
            {
                // columns
                table.Columns.Add(new TableColumn());
            }
            table.Columns[0].Width = new GridLength(ft.Width + 10);

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[0];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));
            for (int i = 0; i < xnum; i++)
            {
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(i / (xnum - 1.0) * (Wall.heightTotal - Wall.thicknessFoot) * lenLargeConv)))));
            }
            for (int i = 0; i < perm.Count; i++)
            {
                Renledex.Foundation.RetainingWall.RW_Results indivLoad = Wall.permanent[i];
                //Row Per load
                table.RowGroups[0].Rows.Add(new TableRow());
                currentRow = table.RowGroups[0].Rows[i + 1];
                if (i % 2 == 0)
                {
                    currentRow.Background = Brushes.LightGray;
                }
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(indivLoad.label + " (" + LoadType(indivLoad.loadType) + ")"))));
                for (int j = 0; j < xnum; j++)
                {
                    currentRow.Cells.Add(new TableCell(new Paragraph(new Run((indivLoad.S_moment[j] * momentUnitsConv).ToString("0.00")))));
                }
            }

            for (int i = 0; i < Wall.transient.Count; i++)
            {
                Renledex.Foundation.RetainingWall.RW_Results indivLoad = Wall.transient[i];
                //Row Per load
                table.RowGroups[0].Rows.Add(new TableRow());
                currentRow = table.RowGroups[0].Rows[i + perm.Count + 1];
                // The same count-after-add parity as the shear table keeps the shading alternating
                // across the permanent and transient moment rows.
                if (table.RowGroups[0].Rows.Count % 2 == 0)
                {
                    currentRow.Background = Brushes.LightGray;
                }
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(indivLoad.label + " (" + LoadType(indivLoad.loadType) + ")"))));
                for (int j = 0; j < xnum; j++)
                {
                    currentRow.Cells.Add(new TableCell(new Paragraph(new Run((indivLoad.S_moment[j] * momentUnitsConv).ToString("0.00")))));
                }
            }

            AddTitle(table, "Unfactored Moment" + momentUnits);
            fig = new Figure { Padding = new Thickness(0), Margin = new Thickness(), CanDelayPlacement = false };
            fig.Blocks.Add(table);
            para.Inlines.Add(fig);
            para.Inlines.Add(new LineBreak());

            // As with shear, four columns: two moment case labels taken from _internalLabel at
            // index 8, and two empty cells.
            table = new Table();
            table.Columns.Add(new TableColumn());
            table.Columns.Add(new TableColumn());
            table.Columns.Add(new TableColumn());
            table.Columns.Add(new TableColumn());
            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[0];

            // Trimming the last character needs a non-empty label here as well.
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Moment Load Case" + "\n" + Wall._internalLabel[8, 0].Substring(0, Wall._internalLabel[8, 0].Length - 1)))));
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Moment Load Case" + "\n" + Wall._internalLabel[8, 1].Substring(0, Wall._internalLabel[8, 1].Length - 1)))));
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run(""))));
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run(""))));

            AddTitle(table, "Factored Moment" + momentUnits);
            fig = new Figure { Padding = new Thickness(0), Margin = new Thickness(), CanDelayPlacement = false };
            fig.Blocks.Add(table);
            para.Inlines.Add(fig);
            para.Inlines.Add(new LineBreak());

            // This controlling table sizes its label column by measuring a styled run through
            // RunSize, not by the earlier FormattedText width.
            table = new Table();

            // The run copies the document's font family, style, weight, stretch and size, so the
            // measured width matches the text as rendered in fDoc.
            Run heelWidthRun = new Run("Maximum Moment")
            {
                FontFamily = fDoc.FontFamily,
                FontStyle = fDoc.FontStyle,
                FontWeight = fDoc.FontWeight,
                FontStretch = fDoc.FontStretch,
                FontSize = fDoc.FontSize
            };
            Size runSize = RunSize(heelWidthRun);

            for (int i = 0; i < xnum + 1; i++)
            {
                // columns
                table.Columns.Add(new TableColumn());
            }
            // The same 10-unit allowance is added to the measured width of "Maximum Moment".
            table.Columns[0].Width = new GridLength(runSize.Width + 10);

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[0];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));
            for (int i = 0; i < xnum; i++)
            {
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(i / (xnum - 1.0) * (Wall.heightTotal - Wall.thicknessFoot) * lenLargeConv)))));
            }

            // Minimum Moment
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[1];
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Moment"))));
            currentRow.Background = Brushes.LightGray;
            for (int i = 0; i < xnum; i++)
            {
                // Moment envelopes are read from quantity index 8, with 0 for minimum and 1 for
                // maximum, and scaled by momentUnitsConv.
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[8, 0, i] * momentUnitsConv).ToString("0.00")))));
            }

            // Maximum Moment
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[2];
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Moment"))));
            for (int i = 0; i < xnum; i++)
            {
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[8, 1, i] * momentUnitsConv).ToString("0.00")))));
            }
            AddTitle(table, "Controlling Load Combination for Moment" + momentUnits);
            fig = new Figure { Padding = new Thickness(0), Margin = new Thickness(), CanDelayPlacement = false };
            fig.Blocks.Add(table);
            para.Inlines.Add(fig);
            para.Inlines.Add(new LineBreak());

            // The moment controlling table is registered under the same head as the shear table,
            // after it in blockList.
            table.Name = "Moment_";
            block = new MyBlock(head, table);
            blockList.Add(block);

            // The axial group repeats the same layout. Its values come from S_axial and are scaled
            // by shearUnitsConv, and its titles use the shearUnits suffix.
            table = new Table();
            for (int i = 0; i < xnum + 1; i++)
            {
                // columns
                table.Columns.Add(new TableColumn());
            }
            table.Columns[0].Width = new GridLength(ft.Width + 10);

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[0];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));
            for (int i = 0; i < xnum; i++)
            {
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(i / (xnum - 1.0) * (Wall.heightTotal - Wall.thicknessFoot) * lenLargeConv)))));
            }

            // perm, transient
            for (int i = 0; i < perm.Count; i++)
            {
                Renledex.Foundation.RetainingWall.RW_Results indivLoad = Wall.permanent[i];
                //Row Per load
                table.RowGroups[0].Rows.Add(new TableRow());
                currentRow = table.RowGroups[0].Rows[i + 1];
                if (i % 2 == 0)
                {
                    currentRow.Background = Brushes.LightGray;
                }
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(indivLoad.label + " (" + LoadType(indivLoad.loadType) + ")"))));
                for (int j = 0; j < xnum; j++)
                {
                    // Per-load axial values go through the same two-decimal formatting as shear,
                    // at the same station indexes.
                    currentRow.Cells.Add(new TableCell(new Paragraph(new Run((indivLoad.S_axial[j] * shearUnitsConv).ToString("0.00")))));
                }
            }

            for (int i = 0; i < Wall.transient.Count; i++)
            {
                Renledex.Foundation.RetainingWall.RW_Results indivLoad = Wall.transient[i];
                //Row Per load
                table.RowGroups[0].Rows.Add(new TableRow());
                currentRow = table.RowGroups[0].Rows[i + perm.Count + 1];
                if (table.RowGroups[0].Rows.Count % 2 == 0)
                {
                    currentRow.Background = Brushes.LightGray;
                }
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(indivLoad.label + " (" + LoadType(indivLoad.loadType) + ")"))));
                for (int j = 0; j < xnum; j++)
                {
                    currentRow.Cells.Add(new TableCell(new Paragraph(new Run((indivLoad.S_axial[j] * shearUnitsConv).ToString("0.00")))));
                }
            }

            AddTitle(table, "Unfactored Axial" + shearUnits);
            fig = new Figure { Padding = new Thickness(0), Margin = new Thickness(), CanDelayPlacement = false };
            fig.Blocks.Add(table);
            para.Inlines.Add(fig);
            para.Inlines.Add(new LineBreak());

            // The factored axial table declares three columns: two case labels from _internalLabel
            // at index 6, and one empty cell.
            table = new Table();
            table.Columns.Add(new TableColumn());
            table.Columns.Add(new TableColumn());
            table.Columns.Add(new TableColumn());
            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[0];

            // Each axial case label also loses its final character, so it needs at least one
            // character.
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Axial Load Case" + "\n" + Wall._internalLabel[6, 0].Substring(0, Wall._internalLabel[6, 0].Length - 1)))));
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Axial Load Case" + "\n" + Wall._internalLabel[6, 1].Substring(0, Wall._internalLabel[6, 1].Length - 1)))));
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run(""))));

            AddTitle(table, "Factored Axial" + shearUnits);
            fig = new Figure { Padding = new Thickness(0), Margin = new Thickness(), CanDelayPlacement = false };
            fig.Blocks.Add(table);
            para.Inlines.Add(fig);
            para.Inlines.Add(new LineBreak());

            table = new Table();
            for (int i = 0; i < xnum + 1; i++)
            {
                // columns
                table.Columns.Add(new TableColumn());
            }
            table.Columns[0].Width = new GridLength(ft.Width + 10);

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[0];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));
            for (int i = 0; i < xnum; i++)
            {
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(i / (xnum - 1.0) * (Wall.heightTotal - Wall.thicknessFoot) * lenLargeConv)))));
            }

            // Minimum Axial
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[1];
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Axial"))));
            currentRow.Background = Brushes.LightGray;
            for (int i = 0; i < xnum; i++)
            {
                // Axial envelopes are read from quantity index 6 of _internal, with minimum in row
                // 1 and maximum in row 2.
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[6, 0, i] * shearUnitsConv).ToString("0.00")))));
            }

            // Axial
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[2];
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Axial"))));
            for (int i = 0; i < xnum; i++)
            {
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[6, 1, i] * shearUnitsConv).ToString("0.00")))));
            }
            AddTitle(table, "Controlling Load Combination for Axial" + shearUnits);
            fig = new Figure { Padding = new Thickness(0), Margin = new Thickness(), CanDelayPlacement = false };
            fig.Blocks.Add(table);
            para.Inlines.Add(fig);
            para.Inlines.Add(new LineBreak());

            // This is the last registration, so blockList ends with head followed by the shear,
            // moment and axial tables, in that order.
            table.Name = "Axial_";
            block = new MyBlock(head, table);
            blockList.Add(block);

            // The paragraph joins the section only after all nine figures are in it.
            section.Blocks.Add(para);
            // Adding the section last appends the whole stem block after whatever fDoc already
            // holds.
            fDoc.Blocks.Add(section);
        }
    }
}

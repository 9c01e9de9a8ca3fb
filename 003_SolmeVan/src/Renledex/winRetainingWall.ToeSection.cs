/*
 * Builds the toe results as one flow-document section appended to fDoc, in which a single
 * paragraph holds every result table, each wrapped in a Figure and followed by a line break.
 * Shear, moment and axial are laid out in that order, each as four tables: unfactored values for
 * every permanent and transient result, the labels of the governing minimum and maximum load
 * cases, minimum and maximum sliding and bearing values, and the controlling minimum and maximum.
 * Values come from Wall's result lists and from its three-dimensional arrays, whose first index
 * picks the quantity, second picks minimum or maximum, and third picks the station along the toe.
 * Every number is scaled by the matching unit factor and printed with two decimals. The section
 * and the three controlling tables are also recorded in the caller's block list, the tables as
 * children of the section's entry.
 */
using static Renledex.Foundation.RetainingWall;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using static MilaVio.RetainingWall;
namespace Renledex
{
    /// <summary>
    /// Interaction logic for winRetainingWall.xaml
    /// </summary>
    public partial class winRetainingWall : Window, Renledex.Interfaces.INotifyPropertyChanged
    {
        /// <summary>
        /// Appends exactly four entries to blockList, in this order: the section (no parent), then
        /// the shear, moment and axial controlling tables, each with the section's entry as parent.
        /// The list is only added to, never replaced. Wall's results must already be filled in:
        /// _internal, _sliding and _bearing are read at first index 3, 4 and 5 and second index 0
        /// and 1, and each T_ array and the third dimension of _sliding and _bearing must be at
        /// least as long as _internal's third dimension.
        /// </summary>
        private void DrawToe(ref List<MyBlock> blockList)
        {
            // Collects the heading, every figure and every line break; it becomes the section's
            // only block at the very end.
            Paragraph para = new Paragraph();
            System.Windows.Documents.Section mainSection = new System.Windows.Documents.Section();
            Table mainTable;
            TableRow tableRow;
            FormattedText text;
            Size runSize;

            // The three registered tables get the names "Shear_", "Moment_" and "Axial_" further
            // down.
            mainSection.Name = "Toe_Forces";
            Run mainHeadRun = new Run("Toe Analysis");
            // The head entry wraps the section while it is still empty; it is filled and attached
            // to fDoc only after all tables are built.
            MyBlock head = new MyBlock(null, mainSection as Block);
            blockList.Add(head);
            mainHeadRun.FontWeight = FontWeights.Bold;
            para.Inlines.Add((mainHeadRun as Inline));
            para.Inlines.Add((new LineBreak() as Inline));
            para.Inlines.Add((new LineBreak() as Inline));

            mainTable = new Table();
            // The length of _internal's third dimension is the number of toe stations; every table
            // with stations gets elements + 1 columns, column 0 holding the row labels. For
            // example, a third dimension of 11 gives 11 station columns plus the label column, 12
            // in all.
            int elements = Wall._internal.GetLength(2);
            for (int i = 0; i <= elements; i++)
            {
                mainTable.Columns.Add(new TableColumn());
            }
            // Measures a fixed sample label in the document's own family, style, weight, stretch
            // and size; this width plus 10 sets column 0 of the unfactored and controlling tables
            // here and again for all three quantities below, so it is measured once and reused.
            text = new FormattedText("Concrete Self Weight (DC)", System.Globalization.CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, new Typeface(this.fDoc.FontFamily, this.fDoc.FontStyle, this.fDoc.FontWeight, this.fDoc.FontStretch), this.fDoc.FontSize, Brushes.Black);
            mainTable.Columns[0].Width = new GridLength(text.Width + 10.00F);
            mainTable.RowGroups.Add(new TableRowGroup());
            // Header row: a caption cell followed by one distance cell per station.
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[0];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along toe"))));
            for (int i = 0; i < elements; ++i)
            {
                // Station i sits at the fraction i / (elements - 1) of the toe length, then
                // lenLargeConv converts it and FeetToString formats it. With 5 stations and a toe
                // length of 4, the positions are 0, 1, 2, 3 and 4 before conversion, so the first
                // station is at the start of the toe and the last at its full length. The same
                // expression builds the header of every station table below.
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(((double)i / ((double)elements - 1)) * Wall.lengthToe * lenLargeConv)))));
            }

            // One row per permanent result; transient results follow in the same table, so the two
            // lists share one table.
            foreach (RW_Results result in Wall.permanent)
            {
                mainTable.RowGroups[0].Rows.Add(new TableRow());
                tableRow = mainTable.RowGroups[0].Rows[mainTable.RowGroups[0].Rows.Count - 1];
                // Rows.Count already includes the header and the row just added, so the first data
                // row (count 2) is shaded, the next (count 3) is not, and the pattern runs on
                // without a break from permanent into transient rows.
                if (mainTable.RowGroups[0].Rows.Count % 2 == 0)
                {
                    tableRow.Background = Brushes.LightGray;
                }
                // The row label is the result's own label followed by the LoadType text in
                // parentheses.
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run(result.label + " (" + LoadType(result.loadType) + ")"))));
                for (int i = 0; i < elements; ++i)
                {
                    // The shear at station i is scaled by shearUnitsConv and printed with two
                    // decimals in the current culture, so for example 1.236 appears as 1.24.
                    tableRow.Cells.Add(new TableCell(new Paragraph(new Run((result.T_shear[i] * shearUnitsConv).ToString("0.00")))));
                }
            }
            // Transient rows continue the same row count, so their shading picks up where the
            // permanent rows stopped.
            foreach (RW_Results result in Wall.transient)
            {
                mainTable.RowGroups[0].Rows.Add(new TableRow());
                tableRow = mainTable.RowGroups[0].Rows[mainTable.RowGroups[0].Rows.Count - 1];
                if (mainTable.RowGroups[0].Rows.Count % 2 == 0)
                {
                    tableRow.Background = Brushes.LightGray;
                }
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run(result.label + " (" + LoadType(result.loadType) + ")"))));
                for (int i = 0; i < elements; ++i)
                {
                    tableRow.Cells.Add(new TableCell(new Paragraph(new Run((result.T_shear[i] * shearUnitsConv).ToString("0.00")))));
                }
            }

            // The units string is joined directly to the title, with no separator added here.
            AddTitle(mainTable, "Unfactored Shear" + shearUnits);
            // Wrapping the table in a Figure lets a block-level table sit inline inside para;
            // padding and margin are zero, and CanDelayPlacement set to false keeps the figure at
            // its own point in the content instead of letting layout move it further along.
            Figure figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(mainTable);
            para.Inlines.Add((Inline)figure);
            // A line break after each figure puts the next table on its own line; every table
            // below repeats this wrap-and-break pattern.
            para.Inlines.Add((new LineBreak() as Inline));

            // The factored table is a single row of three columns: the governing minimum and
            // maximum case labels, then an empty cell.
            mainTable = new Table();
            mainTable.Columns.Add(new TableColumn());
            mainTable.Columns.Add(new TableColumn());
            mainTable.Columns.Add(new TableColumn());
            mainTable.RowGroups.Add(new TableRowGroup());
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[0];
            // First index 4 is the shear slot in _internalLabel, as in _internal, _sliding and
            // _bearing throughout this method; second index 0 is the minimum and 1 the maximum.
            // Substring drops each label's last character, so an empty label gives a length of -1
            // and Substring throws ArgumentOutOfRangeException.
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Shear Load Case\n" + Wall._internalLabel[4, 0].Substring(0, Wall._internalLabel[4, 0].Length - 1)))));
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Shear Load Case\n" + Wall._internalLabel[4, 1].Substring(0, Wall._internalLabel[4, 1].Length - 1)))));
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run(""))));
            AddTitle(mainTable, "Factored Shear" + shearUnits);
            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(mainTable);
            para.Inlines.Add((Inline)figure);
            para.Inlines.Add((new LineBreak() as Inline));

            // Five fixed rows: the header, then minimum and maximum sliding, then minimum and
            // maximum bearing; with no loop here, rows 1 and 3 are shaded by hand to keep the same
            // alternating look.
            mainTable = new Table();
            for (int i = 0; i <= elements; ++i)
            {
                mainTable.Columns.Add(new TableColumn());
            }
            // Column 0 is sized from the width RunSize reports for this table's row label, set in
            // the document font, plus 10. This label is measured without units, while the moment
            // and axial versions below include them.
            runSize = RunSize(new Run("Maximum Bearing Shear") { FontFamily = this.fDoc.FontFamily, FontStyle = this.fDoc.FontStyle, FontWeight = this.fDoc.FontWeight, FontStretch = this.fDoc.FontStretch, FontSize = this.fDoc.FontSize });
            mainTable.Columns[0].Width = new GridLength(runSize.Width + 10.00F);
            mainTable.RowGroups.Add(new TableRowGroup());
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[0];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along toe"))));
            for (int i = 0; i < elements; ++i)
            {
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(((double)i / ((double)elements - 1)) * Wall.lengthToe * lenLargeConv)))));
            }

            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[1];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Sliding Shear"))));
            tableRow.Background = Brushes.LightGray;
            for (int i = 0; i < elements; ++i)
            {
                // _sliding[4, 0, i] is the minimum sliding shear at station i; the maximum row
                // reads second index 1.
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[4, 0, i] * shearUnitsConv).ToString("0.00")))));
            }
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[2];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Sliding Shear"))));
            for (int i = 0; i < elements; ++i)
            {
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[4, 1, i]* shearUnitsConv).ToString("0.00")))));
            }
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[3];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Bearing Shear"))));
            tableRow.Background = Brushes.LightGray;
            for (int i = 0; i < elements; ++i)
            {
                // _bearing uses the same index layout as _sliding: quantity, minimum or maximum,
                // station.
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[4, 0, i]* shearUnitsConv).ToString("0.00")))));
            }
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[4];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Bearing Shear"))));
            for (int i = 0; i < elements; ++i)
            {
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[4, 1, i] * shearUnitsConv).ToString("0.00")))));
            }
            AddTitle(mainTable, "Bearing and Sliding Shear" + shearUnits);
            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(mainTable);
            para.Inlines.Add((Inline)figure);
            para.Inlines.Add((new LineBreak() as Inline));

            // The controlling shear table has a header and two rows, minimum and maximum, read
            // from _internal at first index 4; column 0 reuses the measured width of the sample
            // label.
            mainTable = new Table();
            for (int i = 0; i <= elements; ++i)
            {
                mainTable.Columns.Add(new TableColumn());
            }
            mainTable.Columns[0].Width = new GridLength(text.Width + 10.00F);
            mainTable.RowGroups.Add(new TableRowGroup());
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[0];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along toe"))));
            for (int i = 0; i < elements; ++i)
            {
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(((double)i / ((double)elements - 1)) * Wall.lengthToe * lenLargeConv)))));
            }

            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[1];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Shear"))));
            tableRow.Background = Brushes.LightGray;
            for (int i = 0; i < elements; ++i)
            {
                // _internal is the same array whose third dimension set elements, so this loop
                // always stays within its bounds.
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[4, 0, i] * shearUnitsConv).ToString("0.00")))));
            }
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[2];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Shear"))));
            for (int i = 0; i < elements; ++i)
            {
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[4, 1, i] * shearUnitsConv).ToString("0.00")))));
            }
            AddTitle(mainTable, "Controlling Load Combination for Shear" + shearUnits);
            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(mainTable);
            para.Inlines.Add((Inline)figure);
            para.Inlines.Add((new LineBreak() as Inline));
            // The name is set after the table is already in its figure; only the controlling table
            // of each quantity is registered in blockList, and the other three tables of each
            // group have no entry.
            mainTable.Name = "Shear_";
            // The new entry's parent is head, which ties the shear table to the section entry
            // added first.
            MyBlock sub = new MyBlock(head, mainTable as Block);
            blockList.Add(sub);

            // The moment group repeats the shear layout, but reads T_moment, uses first index 5,
            // and scales with momentUnitsConv and momentUnits.
            mainTable = new Table();
            for (int i = 0; i <= elements; ++i)
            {
                mainTable.Columns.Add(new TableColumn());
            }
            mainTable.Columns[0].Width = new GridLength(text.Width + 10.00F);
            mainTable.RowGroups.Add(new TableRowGroup());
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[0];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along toe"))));
            for (int i = 0; i < elements; ++i)
            {
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(((double)i / ((double)elements - 1)) * Wall.lengthToe * lenLargeConv)))));
            }

            // Same row shading as before: the header counts as row 1, so the first permanent row
            // is shaded.
            foreach (RW_Results result in Wall.permanent)
            {
                mainTable.RowGroups[0].Rows.Add(new TableRow());
                tableRow = mainTable.RowGroups[0].Rows[mainTable.RowGroups[0].Rows.Count - 1];
                if (mainTable.RowGroups[0].Rows.Count % 2 == 0)
                {
                    tableRow.Background = Brushes.LightGray;
                }
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run(result.label + " (" + LoadType(result.loadType) + ")"))));
                for (int i = 0; i < elements; ++i)
                {
                    // Moment at station i, scaled by momentUnitsConv and printed with two
                    // decimals.
                    tableRow.Cells.Add(new TableCell(new Paragraph(new Run((result.T_moment[i]* momentUnitsConv).ToString("0.00")))));
                }
            }

            // Transient moment rows continue the permanent rows' count, so shading does not
            // restart.
            foreach (RW_Results result in Wall.transient)
            {
                mainTable.RowGroups[0].Rows.Add(new TableRow());
                tableRow = mainTable.RowGroups[0].Rows[mainTable.RowGroups[0].Rows.Count - 1];
                if (mainTable.RowGroups[0].Rows.Count % 2 == 0)
                {
                    tableRow.Background = Brushes.LightGray;
                }
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run(result.label + " (" + LoadType(result.loadType) + ")"))));
                for (int i = 0; i < elements; ++i)
                {
                    tableRow.Cells.Add(new TableCell(new Paragraph(new Run((result.T_moment[i] * momentUnitsConv).ToString("0.00")))));
                }
            }

            AddTitle(mainTable, "Unfactored Moment" + momentUnits);
            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(mainTable);
            para.Inlines.Add((Inline)figure);
            para.Inlines.Add((new LineBreak() as Inline));

            // A single row of three columns, as for factored shear.
            mainTable = new Table();
            mainTable.Columns.Add(new TableColumn());
            mainTable.Columns.Add(new TableColumn());
            mainTable.Columns.Add(new TableColumn());
            mainTable.RowGroups.Add(new TableRowGroup());
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[0];
            // First index 5 is the moment slot; the last character of each label is dropped the
            // same way, so these labels must not be empty either.
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Moment Load Case\n" + Wall._internalLabel[5, 0].Substring(0, Wall._internalLabel[5, 0].Length - 1)))));
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Moment Load Case\n" + Wall._internalLabel[5, 1].Substring(0, Wall._internalLabel[5, 1].Length - 1)))));
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run(""))));
            AddTitle(mainTable, "Factored Moment" + momentUnits);
            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(mainTable);
            para.Inlines.Add((Inline)figure);
            para.Inlines.Add((new LineBreak() as Inline));

            // Same five-row sliding and bearing layout as for shear, read at first index 5.
            mainTable = new Table();
            for (int i = 0; i <= elements; ++i)
            {
                mainTable.Columns.Add(new TableColumn());
            }
            // Unlike the shear version, the measured label here includes the moment units.
            runSize = RunSize(new Run("Maximum Bearing Moment" + momentUnits) { FontFamily = this.fDoc.FontFamily, FontStyle = this.fDoc.FontStyle, FontWeight = this.fDoc.FontWeight, FontStretch = this.fDoc.FontStretch, FontSize = this.fDoc.FontSize });
            mainTable.Columns[0].Width = new GridLength(runSize.Width + 10.00F);
            mainTable.RowGroups.Add(new TableRowGroup());
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[0];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along toe"))));
            for (int i = 0; i < elements; ++i)
            {
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(((double)i / ((double)elements - 1)) * Wall.lengthToe * lenLargeConv)))));
            }

            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[1];
            // The shaded minimum rows again alternate with the plain maximum rows by hand.
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Sliding Moment"))));
            tableRow.Background = Brushes.LightGray;
            for (int i = 0; i < elements; ++i)
            {
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[5, 0, i] * momentUnitsConv).ToString("0.00")))));
            }
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[2];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Sliding Moment"))));
            for (int i = 0; i < elements; ++i)
            {
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[5, 1, i] * momentUnitsConv).ToString("0.00")))));
            }
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[3];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Bearing Moment"))));
            tableRow.Background = Brushes.LightGray;
            for (int i = 0; i < elements; ++i)
            {
                // _bearing[5, 0, i] is the minimum bearing moment at station i; the next row reads
                // second index 1.
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[5, 0, i] * momentUnitsConv).ToString("0.00")))));
            }
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[4];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Bearing Moment"))));
            for (int i = 0; i < elements; ++i)
            {
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[5, 1, i] * momentUnitsConv).ToString("0.00")))));
            }
            AddTitle(mainTable, "Bearing and Sliding Moment" + momentUnits);
            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(mainTable);
            para.Inlines.Add((Inline)figure);
            para.Inlines.Add((new LineBreak() as Inline));

            // The controlling moment table reads _internal at first index 5.
            mainTable = new Table();
            // The variable is reused only to measure a label; the bold heading run added to para
            // at the start is a separate object and is not changed.
            mainHeadRun = new Run("Maximum Moment" + momentUnits) { FontFamily = this.fDoc.FontFamily, FontStyle = this.fDoc.FontStyle, FontWeight = this.fDoc.FontWeight, FontStretch = this.fDoc.FontStretch, FontSize = this.fDoc.FontSize };
            runSize = RunSize(mainHeadRun);
            for (int i = 0; i <= elements; ++i)
            {
                mainTable.Columns.Add(new TableColumn());
            }
            // Column 0 is sized to the measured label plus 10, not to the sample label used by the
            // controlling shear table.
            mainTable.Columns[0].Width = new GridLength(runSize.Width + 10.00F);
            mainTable.RowGroups.Add(new TableRowGroup());
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[0];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along toe"))));
            for (int i = 0; i < elements; ++i)
            {
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(((double)i / ((double)elements - 1)) * Wall.lengthToe * lenLargeConv)))));
            }

            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[1];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Moment"))));
            tableRow.Background = Brushes.LightGray;
            for (int i = 0; i < elements; ++i)
            {
                // Minimum moment at station i from _internal[5, 0, i]; the maximum row reads
                // second index 1.
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[5, 0, i] * momentUnitsConv).ToString("0.00")))));
            }
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[2];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Moment"))));
            for (int i = 0; i < elements; ++i)
            {
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[5, 1, i] * momentUnitsConv).ToString("0.00")))));
            }
            AddTitle(mainTable, "Controlling Load Combination for Moment" + momentUnits);
            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(mainTable);
            para.Inlines.Add((Inline)figure);
            para.Inlines.Add((new LineBreak() as Inline));
            // The second child entry, again parented to head.
            mainTable.Name = "Moment_";
            sub = new MyBlock(head, mainTable as Block);
            blockList.Add(sub);

            // The axial group repeats the layout once more, reading T_axial and first index 3, and
            // it scales with shearUnitsConv and labels with shearUnits, the same as shear.
            mainTable = new Table();
            for (int i = 0; i <= elements; ++i)
            {
                mainTable.Columns.Add(new TableColumn());
            }
            mainTable.Columns[0].Width = new GridLength(text.Width + 10.00F);
            mainTable.RowGroups.Add(new TableRowGroup());
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[0];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along toe"))));
            for (int i = 0; i < elements; ++i)
            {
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(((double)i / ((double)elements - 1)) * Wall.lengthToe * lenLargeConv)))));
            }

            foreach (RW_Results result in Wall.permanent)
            {
                mainTable.RowGroups[0].Rows.Add(new TableRow());
                tableRow = mainTable.RowGroups[0].Rows[mainTable.RowGroups[0].Rows.Count - 1];
                if (mainTable.RowGroups[0].Rows.Count % 2 == 0)
                {
                    tableRow.Background = Brushes.LightGray;
                }
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run(result.label + " (" + LoadType(result.loadType) + ")"))));
                for (int i = 0; i < elements; ++i)
                {
                    // Axial value at station i, scaled by the shear factor and printed with two
                    // decimals.
                    tableRow.Cells.Add(new TableCell(new Paragraph(new Run((result.T_axial[i]* shearUnitsConv).ToString("0.00")))));
                }
            }

            // Transient axial rows follow the permanent ones in the same table, keeping the
            // shading count.
            foreach (RW_Results result in Wall.transient)
            {
                mainTable.RowGroups[0].Rows.Add(new TableRow());
                tableRow = mainTable.RowGroups[0].Rows[mainTable.RowGroups[0].Rows.Count - 1];
                if (mainTable.RowGroups[0].Rows.Count % 2 == 0)
                {
                    tableRow.Background = Brushes.LightGray;
                }
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run(result.label + " (" + LoadType(result.loadType) + ")"))));
                for (int i = 0; i < elements; ++i)
                {
                    tableRow.Cells.Add(new TableCell(new Paragraph(new Run((result.T_axial[i] * shearUnitsConv).ToString("0.00")))));
                }
            }
            AddTitle(mainTable, "Unfactored Axial" + shearUnits);
            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(mainTable);
            para.Inlines.Add((Inline)figure);
            para.Inlines.Add((new LineBreak() as Inline));

            // Unlike the shear and moment versions, the factored axial table has four columns, the
            // last two left empty.
            mainTable = new Table();
            mainTable.Columns.Add(new TableColumn());
            mainTable.Columns.Add(new TableColumn());
            mainTable.Columns.Add(new TableColumn());
            mainTable.Columns.Add(new TableColumn());
            mainTable.RowGroups.Add(new TableRowGroup());
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[0];
            // First index 3 is the axial slot; each label loses its last character, so an empty
            // label throws here too.
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Axial Load Case\n" + Wall._internalLabel[3, 0].Substring(0, Wall._internalLabel[3, 0].Length - 1)))));
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Axial Load Case\n" + Wall._internalLabel[3, 1].Substring(0, Wall._internalLabel[3, 1].Length - 1)))));
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run(""))));
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run(""))));
            AddTitle(mainTable, "Factored Axial" + shearUnits);
            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(mainTable);
            para.Inlines.Add((Inline)figure);
            para.Inlines.Add((new LineBreak() as Inline));

            mainTable = new Table();
            for (int i = 0; i <= elements; ++i)
            {
                mainTable.Columns.Add(new TableColumn());
            }
            // Column 0 is sized to the longest row label with the shear units attached, plus 10.
            runSize = RunSize(new Run("Maximum Bearing Axial" + shearUnits) { FontFamily = this.fDoc.FontFamily, FontStyle = this.fDoc.FontStyle, FontWeight = this.fDoc.FontWeight, FontStretch = this.fDoc.FontStretch, FontSize = this.fDoc.FontSize });
            mainTable.Columns[0].Width = new GridLength(runSize.Width + 10.00F);
            mainTable.RowGroups.Add(new TableRowGroup());
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[0];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along toe"))));
            for (int i = 0; i < elements; ++i)
            {
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(((double)i / ((double)elements - 1)) * Wall.lengthToe * lenLargeConv)))));
            }

            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[1];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Sliding Axial"))));
            tableRow.Background = Brushes.LightGray;
            for (int i = 0; i < elements; ++i)
            {
                // _sliding[3, 0, i] is the minimum sliding axial value at station i; the maximum
                // row reads second index 1.
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[3, 0, i] * shearUnitsConv).ToString("0.00")))));
            }
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[2];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Sliding Axial"))));
            for (int i = 0; i < elements; ++i)
            {
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[3, 1, i] * shearUnitsConv).ToString("0.00")))));
            }
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[3];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Bearing Axial"))));
            tableRow.Background = Brushes.LightGray;
            for (int i = 0; i < elements; ++i)
            {
                // Bearing axial values use the same indexing, first index 3, minimum then maximum.
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[3, 0, i]* shearUnitsConv).ToString("0.00")))));
            }
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[4];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Bearing Axial"))));
            for (int i = 0; i < elements; ++i)
            {
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[3, 1, i]* shearUnitsConv).ToString("0.00")))));
            }
            AddTitle(mainTable, "Bearing and Sliding Axial" + shearUnits);
            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(mainTable);
            para.Inlines.Add((Inline)figure);
            para.Inlines.Add((new LineBreak() as Inline));

            // The controlling axial table reads _internal at first index 3 and reuses the sample
            // label's width for column 0.
            mainTable = new Table();
            for (int i = 0; i <= elements; ++i)
            {
                mainTable.Columns.Add(new TableColumn());
            }
            mainTable.Columns[0].Width = new GridLength(text.Width + 10.00F);
            mainTable.RowGroups.Add(new TableRowGroup());
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[0];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along toe"))));
            for (int i = 0; i < elements; ++i)
            {
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString(((double)i / ((double)elements - 1)) * Wall.lengthToe * lenLargeConv)))));
            }

            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[1];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Axial"))));
            tableRow.Background = Brushes.LightGray;
            for (int i = 0; i < elements; ++i)
            {
                // Minimum axial at station i from _internal[3, 0, i]; the next row reads second
                // index 1.
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[3, 0, i] * shearUnitsConv).ToString("0.00")))));
            }
            mainTable.RowGroups[0].Rows.Add(new TableRow());
            tableRow = mainTable.RowGroups[0].Rows[2];
            tableRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Axial"))));
            for (int i = 0; i < elements; ++i)
            {
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[3, 1, i]* shearUnitsConv).ToString("0.00")))));
            }
            AddTitle(mainTable, "Controlling Load Combination for Axial" + shearUnits);
            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(mainTable);
            para.Inlines.Add((Inline)figure);
            para.Inlines.Add((new LineBreak() as Inline));
            // The last child entry; the order of children in blockList is shear, moment, axial.
            mainTable.Name = "Axial_";
            sub = new MyBlock(head, mainTable as Block);
            blockList.Add(sub);
            // The paragraph joins the section only once every figure is in it; the section then
            // goes after whatever fDoc already holds, so each call adds another toe section and
            // four more block entries.
            mainSection.Blocks.Add(para);
            fDoc.Blocks.Add(mainSection);
        }
    }
}

/*
 * Builds the toe part of a retaining-wall report as a WPF flow-document section and registers its
 * key tables with the caller. DrawToe writes a bold heading, then three blocks for shear, moment
 * and axial force. Each block builds four tables: unfactored values per load at stations along the
 * toe, the controlling load case labels, sliding and bearing minimum and maximum values, and the
 * controlling minimum and maximum. Each table is wrapped in a Figure and appended, followed by a
 * line break, to one shared paragraph. Values come from Wall's result lists and three-dimensional
 * arrays, scaled by this class's unit factors. The section is registered in blockList first, each
 * block's last table is registered after it, and the finished section is attached to fDoc only at
 * the end.
 */
using static Renledex.Foundation.RetainingWall;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace MilaVio {
    public partial class RetainingWall {
        /// <summary>
        /// Grows blockList by exactly four entries, in this order: the section, then the shear,
        /// moment and axial controlling tables. The list is only appended to, and the ref parameter
        /// is never reassigned. The paragraph is filled completely before it is placed in the
        /// section, and the section is added to fDoc as the very last step. The caller therefore
        /// sees the section in blockList before the section has any content or a place in the
        /// document.
        /// </summary>
        void DrawToe(ref List<MyBlock> blockList) {
            Paragraph paragraph;
            Table table;
            Section section;
            // Assigned only inside the shear block and read again by the moment and axial blocks.
            // The shear block must therefore stay first, both for definite assignment to compile
            // and for the later first columns to get a width.
            FormattedText formattedText;
            Size formattedSize;

            // Every table below goes into this one paragraph as an inline Figure, so the whole toe
            // analysis is a single paragraph inside a single section.
            paragraph = new Paragraph();
            section = new Section();
            section.Name = "Toe_Forces";
            Run run = new Run("Toe Analysis");
            // The section's entry passes null as its first argument. The three table entries later
            // pass this same block object as their first argument.
            MyBlock block = new MyBlock(null, section);
            blockList.Add(block);
            run.FontWeight = FontWeights.Bold;
            paragraph.Inlines.Add(run);
            // Two line breaks leave a blank line between the bold heading and the first figure.
            paragraph.Inlines.Add(new LineBreak());
            paragraph.Inlines.Add(new LineBreak());

            // Shear ////
            {
                table = new Table();
                // N is the number of intervals, because the third dimension of Wall._internal
                // holds N + 1 stations. Every station-based table in this method has N + 2
                // columns: one label column plus one per station. N must be at least 1. With a
                // single station, j / N is 0.0 / 0 and every distance becomes NaN.
                int N = Wall._internal.GetLength(2) - 1;

                for (int j = 0; j < N + 2; j++) table.Columns.Add(new TableColumn());
                // Measures this label in the document's own font family, style, weight, stretch
                // and size. The same width sizes the first column of all three unfactored tables
                // and of the shear and axial controlling tables.
                formattedText = new FormattedText("Concrete Self Weight (DC)",
                                                    System.Globalization.CultureInfo.CurrentUICulture,
                                                    FlowDirection.LeftToRight,
                                                    new System.Windows.Media.Typeface(this.fDoc.FontFamily, this.fDoc.FontStyle, this.fDoc.FontWeight, this.fDoc.FontStretch),
                                                    this.fDoc.FontSize,
                                                    Brushes.Black);

                // Adds a 10-unit margin to the measured text width. Only the first column gets an
                // explicit width here.
                table.Columns[0].Width = new GridLength(formattedText.Width + 10); ;

                table.RowGroups.Add(new TableRowGroup());

                table.RowGroups[0].Rows.Add(new TableRow());
                // Row 0 is the header row. The result rows below are located by index on the
                // assumption that rows are appended in order after it.
                TableRow row = table.RowGroups[0].Rows[0];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Distance along toe"))));
                // Station j sits at j / N of the toe length, converted by lenLargeConv before
                // FeetToString formats it. With N = 4, j = 0..4 gives 0, 0.25, 0.5, 0.75 and 1.0
                // times Wall.lengthToe. The double cast keeps j / N from being integer division,
                // which would give 0 for every j below N.
                for (int j = 0; j < N+1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((double)j / N * Wall.lengthToe * lenLargeConv)))));

                // Permanent load results
                List<RW_Results> permanent = Wall.permanent;
                // Adds one row per permanent result directly after the header, so result i lands
                // at row index i + 1. Each row holds the result label with its load type in
                // parentheses, then T_shear at all N + 1 stations. Each value is scaled by
                // shearUnitsConv and shown with two decimals, so 3.14159 becomes "3.14". Each
                // T_shear must have at least N + 1 entries, or indexing fails.
                for (int i=0; i< permanent.Count; i++) {
                    RW_Results item = Wall.permanent[i];

                    table.RowGroups[0].Rows.Add(new TableRow());
                    row = table.RowGroups[0].Rows[i + 1];
                    // An even i means an odd row index, because the header is row 0. So the first,
                    // third, fifth and later result rows are gray.
                    if (i % 2 == 0) row.Background = Brushes.LightGray;

                    row.Cells.Add(new TableCell(new Paragraph(new Run(item.label + " (" + LoadType(item.loadType) + ")"))));
                    for (int j = 0; j < N+1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run( (item.T_shear[j] * shearUnitsConv).ToString("0.00")))));
                }

                // Transient results follow all permanent ones, at row index i + permanent.Count +
                // 1, in the same label-plus-stations layout.
                for (int i = 0; i < Wall.transient.Count; i++) {
                    RW_Results item = Wall.transient[i];

                    table.RowGroups[0].Rows.Add(new TableRow());
                    row = table.RowGroups[0].Rows[i + permanent.Count + 1];
                    // After the add, Rows.Count equals the new row's index plus one, so an even
                    // count means an odd index. This keeps the permanent loop's odd-index shading
                    // going across the boundary. With 3 permanent rows (indexes 1, 2 and 3, with 1
                    // and 3 gray), the first transient row has index 4 and count 5 and stays
                    // white. The next has index 5 and count 6 and is gray.
                    if (table.RowGroups[0].Rows.Count % 2 == 0) row.Background = Brushes.LightGray;

                    row.Cells.Add(new TableCell(new Paragraph(new Run(item.label + " (" + LoadType(item.loadType) + ")"))));
                    for (int j = 0; j < N+1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((item.T_shear[j] * shearUnitsConv).ToString("0.00")))));
                }


                // AddTitle runs only after every row exists. The unit suffix is appended directly,
                // with no separator of its own.
                AddTitle(table, "Unfactored Shear" + shearUnits);

                // Every table is wrapped the same way: zero padding, an empty margin, and
                // CanDelayPlacement off, so WPF places the figure at its anchor in the paragraph
                // rather than deferring it further down the flow. The line break after each figure
                // starts the next one on a new line.
                Figure fig = new Figure();
                fig.Padding = new Thickness(0);
                fig.Margin = new Thickness();
                fig.CanDelayPlacement = false;
                fig.Blocks.Add(table);
                paragraph.Inlines.Add(fig);
                paragraph.Inlines.Add(new LineBreak());

                // The factored table is a single row. It holds the minimum and maximum controlling
                // load case labels, then one empty cell to fill the third column.
                table = new Table();
                table.Columns.Add(new TableColumn());
                table.Columns.Add(new TableColumn());
                table.Columns.Add(new TableColumn());
                table.RowGroups.Add(new TableRowGroup());
                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[0];
                // Every shear table here reads first index 4 of Wall._internalLabel, _sliding,
                // _bearing and _internal. Second index 0 feeds the minimum entries and 1 the
                // maximum. Substring(0, Length - 1) drops the label's final character, so a
                // five-character label shows its first four. An empty label makes Substring throw
                // ArgumentOutOfRangeException, and a null label throws NullReferenceException.
                row.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Shear Load Case\n" + Wall._internalLabel[4, 0].Substring(0, Wall._internalLabel[4, 0].Length - 1)))));
                row.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Shear Load Case\n" + Wall._internalLabel[4, 1].Substring(0, Wall._internalLabel[4, 1].Length - 1)))));
                row.Cells.Add(new TableCell(new Paragraph(new Run(""))));


                AddTitle(table, "Factored Shear" + shearUnits);

                fig = new Figure();
                fig.Padding = new Thickness(0);
                fig.Margin = new Thickness();
                fig.CanDelayPlacement = false;
                fig.Blocks.Add(table);
                paragraph.Inlines.Add(fig);
                paragraph.Inlines.Add(new LineBreak());

                table = new Table();
                for (int j = 0; j < N+2; j++) table.Columns.Add(new TableColumn());

                // Sizes this table's first column from RunSize of one of its own row labels, set
                // in the document's font, instead of reusing formattedText.
                formattedSize = RunSize(new Run("Maximum Bearing Shear")
                {
                    FontFamily = this.fDoc.FontFamily,
                    FontStyle = this.fDoc.FontStyle,
                    FontWeight = this.fDoc.FontWeight,
                    FontStretch = this.fDoc.FontStretch,
                    FontSize = this.fDoc.FontSize
                });
                table.Columns[0].Width = new GridLength(formattedSize.Width + 10); ;


                table.RowGroups.Add(new TableRowGroup());

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[0];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));
                // The header row uses the same toe stations and conversion as the other tables, so
                // its columns line up with theirs.
                for (int j = 0; j < N+1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((double)j / N * Wall.lengthToe * lenLargeConv)))));

                // Four fixed rows follow: sliding minimum and maximum from Wall._sliding[4, 0 or
                // 1, j], then bearing minimum and maximum from Wall._bearing. Rows 1 and 3 are
                // shaded directly, which gives the same odd-index pattern as the result tables.
                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[1];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Sliding Shear"))));
                row.Background = Brushes.LightGray;
                for (int j = 0; j < N+1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[4,0,j] * shearUnitsConv).ToString("0.00")))));

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[2];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Sliding Shear"))));
                for (int j = 0; j < N+1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[4,1,j] * shearUnitsConv).ToString("0.00")))));

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[3];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Bearing Shear"))));
                row.Background = Brushes.LightGray;
                for (int j = 0; j < N+1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[4,0,j] * shearUnitsConv).ToString("0.00")))));

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[4];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Bearing Shear"))));
                for (int j = 0; j < N+1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[4,1,j] * shearUnitsConv).ToString("0.00")))));

                AddTitle(table, "Bearing and Sliding Shear" + shearUnits);

                fig = new Figure();
                fig.Padding = new Thickness(0);
                fig.Margin = new Thickness();
                fig.CanDelayPlacement = false;
                fig.Blocks.Add(table);
                paragraph.Inlines.Add(fig);
                paragraph.Inlines.Add(new LineBreak());

                table = new Table();
                for (int j = 0; j < N+2; j++) table.Columns.Add(new TableColumn());

                // The controlling-combination table reuses the width measured for the unfactored
                // table, so the two tables' first columns match.
                table.Columns[0].Width = new GridLength(formattedText.Width + 10); ;

                table.RowGroups.Add(new TableRowGroup());

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[0];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Distance along toe"))));
                for (int j = 0; j < N+1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((double)j / N * Wall.lengthToe * lenLargeConv)))));

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[1];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Shear"))));
                row.Background = Brushes.LightGray;
                // Wall._internal is read with the same first index, 4, as the load case labels in
                // the factored table. Second index 0 gives the minimum row and 1 the maximum, at
                // each station j.
                for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[4, 0, j]*shearUnitsConv).ToString("0.00")))));

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[2];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Shear"))));
                for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[4, 1, j] * shearUnitsConv).ToString("0.00")))));

                AddTitle(table, "Controlling Load Combination for Shear" + shearUnits);

                fig = new Figure();
                fig.Padding = new Thickness(0);
                fig.Margin = new Thickness();
                fig.CanDelayPlacement = false;
                fig.Blocks.Add(table);
                paragraph.Inlines.Add(fig);
                paragraph.Inlines.Add(new LineBreak());

                // The name is set after the table is already inside its figure. The table itself,
                // not its figure, is recorded, with the section's block as its first argument.
                table.Name = "Shear_";
                MyBlock myBlock = new MyBlock(block, table);
                blockList.Add(myBlock);
            }

            // Moment ////
            {
                table = new Table();
                // Each block recomputes N from Wall._internal, so all three blocks share one
                // station count and one set of distances.
                int N = Wall._internal.GetLength(2) - 1;

                for (int j = 0; j < N + 2; j++) table.Columns.Add(new TableColumn());

                // Reuses the width measured in the shear block. Without that block's assignment,
                // this line would not compile.
                table.Columns[0].Width = new GridLength(formattedText.Width + 10);

                table.RowGroups.Add(new TableRowGroup());

                table.RowGroups[0].Rows.Add(new TableRow());
                TableRow row = table.RowGroups[0].Rows[0];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Distance along toe"))));
                for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((double)j / N * Wall.lengthToe * lenLargeConv)))));

                // Permanent load results
                List<RW_Results> permanent = Wall.permanent;
                // Same row indexing and odd-index shading as the shear table, but reads T_moment
                // and scales by momentUnitsConv. Each T_moment needs at least N + 1 entries.
                for (int i = 0; i < permanent.Count; i++) {
                    RW_Results item = permanent[i];

                    table.RowGroups[0].Rows.Add(new TableRow());
                    row = table.RowGroups[0].Rows[i + 1];
                    if (i % 2 == 0) row.Background = Brushes.LightGray;

                    row.Cells.Add(new TableCell(new Paragraph(new Run(item.label + " (" + LoadType(item.loadType) + ")"))));
                    for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((item.T_moment[j] * momentUnitsConv).ToString("0.00")))));
                }

                // Transient rows continue the shading through Rows.Count, exactly as in the shear
                // block.
                for (int i = 0; i < Wall.transient.Count; i++) {
                    RW_Results item = Wall.transient[i];

                    table.RowGroups[0].Rows.Add(new TableRow());
                    row = table.RowGroups[0].Rows[i + permanent.Count + 1];
                    if (table.RowGroups[0].Rows.Count % 2 == 0) row.Background = Brushes.LightGray;

                    row.Cells.Add(new TableCell(new Paragraph(new Run(item.label + " (" + LoadType(item.loadType) + ")"))));
                    for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((item.T_moment[j] * momentUnitsConv).ToString("0.00")))));
                }

                // Moment titles carry momentUnits instead of shearUnits.
                AddTitle(table, "Unfactored Moment" + momentUnits);

                Figure fig = new Figure();
                fig.Padding = new Thickness(0);
                fig.Margin = new Thickness();
                fig.CanDelayPlacement = false;
                fig.Blocks.Add(table);
                paragraph.Inlines.Add(fig);
                paragraph.Inlines.Add(new LineBreak());

                table = new Table();
                table.Columns.Add(new TableColumn());
                table.Columns.Add(new TableColumn());
                table.Columns.Add(new TableColumn());
                table.RowGroups.Add(new TableRowGroup());
                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[0];
                // Moment load case labels sit at first index 5, with the same last-character trim
                // and the same need for a non-empty, non-null label.
                row.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Moment Load Case\n" + Wall._internalLabel[5, 0].Substring(0, Wall._internalLabel[5, 0].Length - 1)))));
                row.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Moment Load Case\n" + Wall._internalLabel[5, 1].Substring(0, Wall._internalLabel[5, 1].Length - 1)))));
                row.Cells.Add(new TableCell(new Paragraph(new Run(""))));


                AddTitle(table, "Factored Moment" + momentUnits);

                fig = new Figure();
                fig.Padding = new Thickness(0);
                fig.Margin = new Thickness();
                fig.CanDelayPlacement = false;
                fig.Blocks.Add(table);
                paragraph.Inlines.Add(fig);
                paragraph.Inlines.Add(new LineBreak());

                table = new Table();
                for (int j = 0; j < N + 2; j++) table.Columns.Add(new TableColumn());

                // Unlike the shear version, the measured label here includes the unit suffix, so
                // the first column is wide enough for label plus units.
                formattedSize = RunSize(new Run("Maximum Bearing Moment" + momentUnits)
                {
                    FontFamily = this.fDoc.FontFamily,
                    FontStyle = this.fDoc.FontStyle,
                    FontWeight = this.fDoc.FontWeight,
                    FontStretch = this.fDoc.FontStretch,
                    FontSize = this.fDoc.FontSize
                });
                table.Columns[0].Width = new GridLength(formattedSize.Width + 10); ;


                table.RowGroups.Add(new TableRowGroup());

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[0];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Distance along toe"))));
                for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((double)j / N * Wall.lengthToe * lenLargeConv)))));

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[1];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Sliding Moment"))));
                row.Background = Brushes.LightGray;
                // First index 5 selects moment in _sliding and _bearing. Rows 1 and 3 are again
                // shaded by hand.
                for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[5, 0, j] * momentUnitsConv).ToString("0.00")))));

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[2];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Sliding Moment"))));
                for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[5, 1, j] * momentUnitsConv).ToString("0.00")))));

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[3];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Bearing Moment"))));
                row.Background = Brushes.LightGray;
                for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[5, 0, j] * momentUnitsConv).ToString("0.00")))));

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[4];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Bearing Moment"))));
                for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[5, 1, j] * momentUnitsConv).ToString("0.00")))));

                AddTitle(table, "Bearing and Sliding Moment" + momentUnits);

                fig = new Figure();
                fig.Padding = new Thickness(0);
                fig.Margin = new Thickness();
                fig.CanDelayPlacement = false;
                fig.Blocks.Add(table);
                paragraph.Inlines.Add(fig);
                paragraph.Inlines.Add(new LineBreak());

                table = new Table();

                // The measurement is taken before the columns are created, which works because
                // only the result is used later. It sizes the first column from "Maximum Moment"
                // plus the unit suffix instead of formattedText.
                formattedSize = RunSize(new Run("Maximum Moment" + momentUnits)
                {
                    FontFamily = this.fDoc.FontFamily,
                    FontStyle = this.fDoc.FontStyle,
                    FontWeight = this.fDoc.FontWeight,
                    FontStretch = this.fDoc.FontStretch,
                    FontSize = this.fDoc.FontSize
                });

                for (int j = 0; j < N + 2; j++) table.Columns.Add(new TableColumn());

                table.Columns[0].Width = new GridLength(formattedSize.Width + 10); ;

                table.RowGroups.Add(new TableRowGroup());

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[0];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Distance along toe"))));
                for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((double)j / N * Wall.lengthToe * lenLargeConv)))));

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[1];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Moment"))));
                row.Background = Brushes.LightGray;
                // Minimum and maximum moment per station come from Wall._internal[5, 0 or 1, j],
                // matching the label indexes used in the factored moment table.
                for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[5, 0, j] * momentUnitsConv).ToString("0.00")))));

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[2];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Moment"))));
                for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[5, 1, j] * momentUnitsConv).ToString("0.00")))));

                AddTitle(table, "Controlling Load Combination for Moment" + momentUnits);

                fig = new Figure();
                fig.Padding = new Thickness(0);
                fig.Margin = new Thickness();
                fig.CanDelayPlacement = false;
                fig.Blocks.Add(table);
                paragraph.Inlines.Add(fig);
                paragraph.Inlines.Add(new LineBreak());

                // Registered with the same parent block as the shear table, so all three table
                // entries share one parent.
                table.Name = "Moment_";
                MyBlock myBlock = new MyBlock(block, table);
                blockList.Add(myBlock);
            }

            // Axial ////
            {
                table = new Table();
                // The axial block mirrors the other two, reading first index 3 throughout.
                int N = Wall._internal.GetLength(2) - 1;

                for (int j = 0; j < N + 2; j++) table.Columns.Add(new TableColumn());

                // Again depends on formattedText from the shear block.
                table.Columns[0].Width = new GridLength(formattedText.Width + 10);

                table.RowGroups.Add(new TableRowGroup());

                table.RowGroups[0].Rows.Add(new TableRow());
                TableRow row = table.RowGroups[0].Rows[0];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Distance along toe"))));
                for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((double)j / N * Wall.lengthToe * lenLargeConv)))));

                // Permanent load results
                List<RW_Results> permanent = Wall.permanent;
                for (int i = 0; i < permanent.Count; i++) {
                    RW_Results item = permanent[i];

                    table.RowGroups[0].Rows.Add(new TableRow());
                    row = table.RowGroups[0].Rows[i + 1];
                    if (i % 2 == 0) row.Background = Brushes.LightGray;

                    row.Cells.Add(new TableCell(new Paragraph(new Run(item.label + " (" + LoadType(item.loadType) + ")"))));
                    // Axial values are scaled by shearUnitsConv and titled with shearUnits, the
                    // same factor and suffix as the shear tables. Each T_axial needs at least N +
                    // 1 entries.
                    for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((item.T_axial[j] * shearUnitsConv).ToString("0.00")))));
                }

                for (int i = 0; i < Wall.transient.Count; i++) {
                    RW_Results item = Wall.transient[i];

                    table.RowGroups[0].Rows.Add(new TableRow());
                    row = table.RowGroups[0].Rows[i + permanent.Count + 1];
                    // An even Rows.Count means an odd row index, so shading stays continuous after
                    // the permanent rows.
                    if (table.RowGroups[0].Rows.Count % 2 == 0) row.Background = Brushes.LightGray;

                    row.Cells.Add(new TableCell(new Paragraph(new Run(item.label + " (" + LoadType(item.loadType) + ")"))));
                    for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((item.T_axial[j] * shearUnitsConv).ToString("0.00")))));
                }

                AddTitle(table, "Unfactored Axial" + shearUnits);

                Figure fig = new Figure();
                fig.Padding = new Thickness(0);
                fig.Margin = new Thickness();
                fig.CanDelayPlacement = false;
                fig.Blocks.Add(table);
                paragraph.Inlines.Add(fig);
                paragraph.Inlines.Add(new LineBreak());

                // The axial factored table has four columns: the two label cells plus two empty
                // cells. The shear and moment versions have three.
                table = new Table();
                table.Columns.Add(new TableColumn());
                table.Columns.Add(new TableColumn());
                table.Columns.Add(new TableColumn());
                table.Columns.Add(new TableColumn());
                table.RowGroups.Add(new TableRowGroup());
                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[0];
                // Axial labels sit at first index 3. The last character is trimmed, so each label
                // must be non-empty and non-null.
                row.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Axial Load Case\n" + Wall._internalLabel[3, 0].Substring(0, Wall._internalLabel[3, 0].Length - 1)))));
                row.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Axial Load Case\n" + Wall._internalLabel[3, 1].Substring(0, Wall._internalLabel[3, 1].Length - 1)))));
                row.Cells.Add(new TableCell(new Paragraph(new Run(""))));
                row.Cells.Add(new TableCell(new Paragraph(new Run(""))));


                AddTitle(table, "Factored Axial" + shearUnits);

                fig = new Figure();
                fig.Padding = new Thickness(0);
                fig.Margin = new Thickness();
                fig.CanDelayPlacement = false;
                fig.Blocks.Add(table);
                paragraph.Inlines.Add(fig);
                paragraph.Inlines.Add(new LineBreak());

                table = new Table();
                for (int j = 0; j < N + 2; j++) table.Columns.Add(new TableColumn());

                // As with moment, the measured label includes the unit suffix.
                formattedSize = RunSize(new Run("Maximum Bearing Axial" + shearUnits)
                {
                    FontFamily = this.fDoc.FontFamily,
                    FontStyle = this.fDoc.FontStyle,
                    FontWeight = this.fDoc.FontWeight,
                    FontStretch = this.fDoc.FontStretch,
                    FontSize = this.fDoc.FontSize
                });
                table.Columns[0].Width = new GridLength(formattedSize.Width + 10); ;


                table.RowGroups.Add(new TableRowGroup());

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[0];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Distance along toe"))));
                for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((double)j / N * Wall.lengthToe * lenLargeConv)))));

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[1];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Sliding Axial"))));
                row.Background = Brushes.LightGray;
                // First index 3 selects axial values in _sliding and _bearing, again converted
                // with the shear factor.
                for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[3, 0, j] * shearUnitsConv).ToString("0.00")))));

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[2];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Sliding Axial"))));
                for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[3, 1, j] * shearUnitsConv).ToString("0.00")))));

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[3];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Bearing Axial"))));
                row.Background = Brushes.LightGray;
                for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[3, 0, j] * shearUnitsConv).ToString("0.00")))));

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[4];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Bearing Axial"))));
                for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[3, 1, j] * shearUnitsConv).ToString("0.00")))));

                AddTitle(table, "Bearing and Sliding Axial" + shearUnits);

                fig = new Figure();
                fig.Padding = new Thickness(0);
                fig.Margin = new Thickness();
                fig.CanDelayPlacement = false;
                fig.Blocks.Add(table);
                paragraph.Inlines.Add(fig);
                paragraph.Inlines.Add(new LineBreak());

                table = new Table();
                for (int j = 0; j < N + 2; j++) table.Columns.Add(new TableColumn());

                table.Columns[0].Width = new GridLength(formattedText.Width + 10); ;

                table.RowGroups.Add(new TableRowGroup());

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[0];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Distance along toe"))));
                for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((double)j / N * Wall.lengthToe * lenLargeConv)))));

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[1];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Axial"))));
                row.Background = Brushes.LightGray;
                // Wall._internal[3, 0 or 1, j] supplies the controlling minimum and maximum axial
                // values per station.
                for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[3, 0, j] * shearUnitsConv).ToString("0.00")))));

                table.RowGroups[0].Rows.Add(new TableRow());
                row = table.RowGroups[0].Rows[2];
                row.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Axial"))));
                for (int j = 0; j < N + 1; j++) row.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[3, 1, j] * shearUnitsConv).ToString("0.00")))));

                AddTitle(table, "Controlling Load Combination for Axial" + shearUnits);

                fig = new Figure();
                fig.Padding = new Thickness(0);
                fig.Margin = new Thickness();
                fig.CanDelayPlacement = false;
                fig.Blocks.Add(table);
                paragraph.Inlines.Add(fig);
                paragraph.Inlines.Add(new LineBreak());

                // The last of the four blockList entries. Each of the three is the final table of
                // its block.
                table.Name = "Axial_";
                MyBlock myBlock = new MyBlock(block, table);
                blockList.Add(myBlock);
            }

            // The paragraph now holds the heading and all twelve figures. It goes into the
            // section, and the section is appended after any blocks fDoc already has.
            section.Blocks.Add(paragraph);
            fDoc.Blocks.Add(section);
        }
    }
}

using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Windows.Controls;
using Renledex.Foundation;
using static MilaVio.RetainingWall;


namespace Renledex
{
    public partial class winRetainingWall : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Builds the "Stem Analysis" section of fDoc. For shear, moment and axial it adds three
        /// tables: unfactored per load case, the governing combination names, and the factored
        /// governing values at each station. The section and the last table of each group are
        /// appended to blockList, in document order.
        /// </summary>
        private void DrawStem(ref List<MyBlock> blockList)
        {
            Paragraph p0 = new Paragraph();
            System.Windows.Documents.Section s0 = new System.Windows.Documents.Section() { Name = "Stem_Forces" };
            Run r0 = new Run("Stem Analysis");
            // The section is registered before it has any content, so its entry comes ahead of the
            // table entries that refer back to mb0.
            MyBlock mb0 = new MyBlock(null, s0);
            blockList.Add(mb0);
            r0.FontWeight = FontWeights.Bold;
            p0.Inlines.Add(r0);
            p0.Inlines.Add(new LineBreak());
            p0.Inlines.Add(new LineBreak());
            Table t0 = new Table();
            // xx is the number of stations along the stem. Every results array indexed below
            // (S_shear, S_moment, S_axial and _internal's third dimension) must hold at least xx
            // values.
            int xx;

            //Determine maximum number of table columns needed
            xx = Wall._internal.GetLength(2);

            //Add cells to fit all X stations along footing
            for (int ii = 0; ii < xx + 1; ii++)
            { t0.Columns.Add(new TableColumn()); }

            //Manually adjust width of first column to account for text width
            var f0 = new FormattedText("Concrete Self Weight (DC)",
                        System.Globalization.CultureInfo.CurrentUICulture,
                        FlowDirection.LeftToRight,
                        new System.Windows.Media.Typeface(fDoc.FontFamily, fDoc.FontStyle, fDoc.FontWeight, fDoc.FontStretch),
                        fDoc.FontSize,
                        Brushes.Black);
            // The column is sized to fit the longest expected load case label in the document
            // font, plus 10 units of padding. The station columns are left at their default width.
            t0.Columns[0].Width = new GridLength(f0.Width + 10);

            //Add first row group
            t0.RowGroups.Add(new TableRowGroup());
            t0.RowGroups[0].Rows.Add(new TableRow());
            // Row 0 is always the header, so data rows start at index 1.
            TableRow tr0 = t0.RowGroups[0].Rows[0];

            //Add cells to first row (first row is header row)
            tr0.Cells.Add(new TableCell(new Paragraph(new Run("Distance along stem"))));
            // Stations are spread evenly from the top of the footing to the top of the stem.
            // Station ii lies at ii/(xx-1) of the stem height. With xx = 5 and a stem height
            // (heightTotal - thicknessFoot) of 18, the headers read 0, 4.5, 9, 13.5 and 18, before
            // lenLargeConv is applied.
            for (int ii = 0; ii < xx; ii++)
            { tr0.Cells.Add(new TableCell(new Paragraph(new Run((FeetToString((double)(ii) / (double)(xx - 1) * (Wall.heightTotal - Wall.thicknessFoot) * lenLargeConv)))))); };

            //Add additional rows of load case data
            List<RetainingWall.RW_Results> colList;
            // colList refers to the same list as Wall.permanent. Later tables use colList.Count as
            // the permanent row count and as the offset for the transient rows.
            colList = Wall.permanent;
            for (int ii = 0; ii < colList.Count; ii++)
            {
                var l0 = Wall.permanent[ii];
                t0.RowGroups[0].Rows.Add(new TableRow());
                tr0 = t0.RowGroups[0].Rows[ii + 1];
                // Here ii is even exactly when the row index ii + 1 is odd, so odd rows are
                // shaded.
                if (ii % 2 == 0) { tr0.Background = Brushes.LightGray; }
                tr0.Cells.Add(new TableCell(new Paragraph(new Run(l0.label + " (" + LoadType(l0.loadType) + ")"))));
                for (int jj = 0; jj < xx; jj++)
                { tr0.Cells.Add(new TableCell(new Paragraph(new Run((l0.S_shear[jj] * shearUnitsConv).ToString("0.00"))))); }
            }
            for (int ii = 0; ii < Wall.transient.Count; ii++)
            {
                var l0 = Wall.transient[ii];
                t0.RowGroups[0].Rows.Add(new TableRow());
                // Transient rows follow the permanent rows and the header, so their index is ii +
                // colList.Count + 1.
                tr0 = t0.RowGroups[0].Rows[ii + colList.Count + 1];
                // After the Add, Rows.Count is the new row's index plus one. An even count
                // therefore shades the odd rows, continuing the permanent rows' striping with no
                // break. With 3 permanent rows (indices 1 to 3), the first transient row is at
                // index 4 with count 5 and is not shaded. The next is at index 5 with count 6 and
                // is shaded.
                if (t0.RowGroups[0].Rows.Count % 2 == 0) { tr0.Background = Brushes.LightGray; }
                tr0.Cells.Add(new TableCell(new Paragraph(new Run(l0.label + " (" + LoadType(l0.loadType) + ")"))));
                for (int jj = 0; jj < xx; jj++)
                { tr0.Cells.Add(new TableCell(new Paragraph(new Run((l0.S_shear[jj] * shearUnitsConv).ToString("0.00"))))); }
            }

            //Add table title row
            AddTitle(t0, "Unfactored Shear" + shearUnits);

            //Add figure with table
            Figure fig0 = new Figure();
            fig0.Padding = new Thickness(0);
            fig0.Margin = new Thickness();
            // With CanDelayPlacement false, each figure stays at its place in the flow and is not
            // moved later. This keeps every table in the same order as its title.
            fig0.CanDelayPlacement = false;
            fig0.Blocks.Add(t0);
            p0.Inlines.Add(fig0);
            // The line break starts the next figure on its own line.
            p0.Inlines.Add(new LineBreak());

            //Create results table
            t0 = new Table();

            //Add four columns to show results
            t0.Columns.Add(new TableColumn());
            // Only the first two columns hold the combination names. The two empty cells fill out
            // the header row to the table's four columns.
            t0.Columns.Add(new TableColumn());
            t0.Columns.Add(new TableColumn());
            t0.Columns.Add(new TableColumn());

            //Add first row group
            t0.RowGroups.Add(new TableRowGroup());
            t0.RowGroups[0].Rows.Add(new TableRow());
            tr0 = t0.RowGroups[0].Rows[0];

            //Add cells to first row (first row is header row)
            tr0.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Shear Load Case\n" + Wall._internalLabel[7, 0].Substring(0, Wall._internalLabel[7, 0].Length - 1)))));
            tr0.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Shear Load Case\n" + Wall._internalLabel[7, 1].Substring(0, Wall._internalLabel[7, 1].Length - 1)))));
            tr0.Cells.Add(new TableCell(new Paragraph(new Run(""))));
            tr0.Cells.Add(new TableCell(new Paragraph(new Run(""))));

            //Add table title row
            AddTitle(t0, "Factored Shear" + shearUnits);

            //Add figure with table
            fig0 = new Figure();
            fig0.Padding = new Thickness(0);
            fig0.Margin = new Thickness();
            fig0.CanDelayPlacement = false;
            fig0.Blocks.Add(t0);
            p0.Inlines.Add(fig0);
            p0.Inlines.Add(new LineBreak());

            t0 = new Table();

            //Add cells to fit all X stations along footing
            for (int ii = 0; ii < xx + 1; ii++)
            { t0.Columns.Add(new TableColumn()); }

            //Manually adjust width of first column to account for text width
            t0.Columns[0].Width = new GridLength(f0.Width + 10);

            //Add first row group
            t0.RowGroups.Add(new TableRowGroup());
            t0.RowGroups[0].Rows.Add(new TableRow());
            tr0 = t0.RowGroups[0].Rows[0];

            //Add cells to first row (first row is header row)
            tr0.Cells.Add(new TableCell(new Paragraph(new Run("Distance along stem"))));
            for (int ii = 0; ii < xx; ii++)
            { tr0.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((double)(ii) / (double)(xx - 1) * (Wall.heightTotal - Wall.thicknessFoot) * lenLargeConv))))); };

            //Add row for minimum shear controlling load case
            t0.RowGroups[0].Rows.Add(new TableRow());
            // Row 1 holds the minimum and row 2 the maximum, matching the second index of
            // _internal.
            tr0 = t0.RowGroups[0].Rows[1];
            tr0.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Shear"))));
            tr0.Background = Brushes.LightGray;
            for (int ii = 0; ii < xx; ii++)
            { tr0.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[7, 0, ii] * shearUnitsConv).ToString("0.00"))))); }

            //Add row for maximum shear controlling load case
            t0.RowGroups[0].Rows.Add(new TableRow());
            tr0 = t0.RowGroups[0].Rows[2];
            tr0.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Shear"))));
            for (int ii = 0; ii < xx; ii++)
            { tr0.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[7, 1, ii] * shearUnitsConv).ToString("0.00"))))); }

            //Add table title row
            AddTitle(t0, "Controlling Load Combination for Shear" + shearUnits);

            //Add figure with table
            fig0 = new Figure();
            fig0.Padding = new Thickness(0);
            fig0.Margin = new Thickness();
            fig0.CanDelayPlacement = false;
            fig0.Blocks.Add(t0);
            p0.Inlines.Add(fig0);
            p0.Inlines.Add(new LineBreak());


            //(3) Moment

            t0.Name = "Shear_";
            // The name is set on the controlling-combination table just placed, not on the new
            // table created next. Each group's entry therefore points at its last table.
            blockList.Add(new MyBlock(mb0, t0));
            t0 = new Table();

            //Add cells to fit all X stations along footing
            for (int ii = 0; ii < xx + 1; ii++)
            { t0.Columns.Add(new TableColumn()); }

            //Manually adjust width of first column to account for text width
            t0.Columns[0].Width = new GridLength(f0.Width + 10);

            //Add first row group
            t0.RowGroups.Add(new TableRowGroup());
            t0.RowGroups[0].Rows.Add(new TableRow());
            tr0 = t0.RowGroups[0].Rows[0];

            //Add cells to first row (first row is header row)
            tr0.Cells.Add(new TableCell(new Paragraph(new Run("Distance along stem"))));
            for (int ii = 0; ii < xx; ii++)
            { tr0.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((double)(ii) / (double)(xx - 1) * (Wall.heightTotal - Wall.thicknessFoot) * lenLargeConv))))); };

            //Add additional rows of load case data
            for (int ii = 0; ii < colList.Count; ii++)
            {
                var l0 = Wall.permanent[ii];
                t0.RowGroups[0].Rows.Add(new TableRow());
                tr0 = t0.RowGroups[0].Rows[ii + 1];
                if (ii % 2 == 0) { tr0.Background = Brushes.LightGray; }
                tr0.Cells.Add(new TableCell(new Paragraph(new Run(l0.label + " (" + LoadType(l0.loadType) + ")"))));
                for (int jj = 0; jj < xx; jj++)
                { tr0.Cells.Add(new TableCell(new Paragraph(new Run((l0.S_moment[jj] * momentUnitsConv).ToString("0.00"))))); }
            }
            for (int ii = 0; ii < Wall.transient.Count; ii++)
            {
                var l0 = Wall.transient[ii];
                t0.RowGroups[0].Rows.Add(new TableRow());
                tr0 = t0.RowGroups[0].Rows[ii + colList.Count + 1];
                if (t0.RowGroups[0].Rows.Count % 2 == 0) { tr0.Background = Brushes.LightGray; }
                tr0.Cells.Add(new TableCell(new Paragraph(new Run(l0.label + " (" + LoadType(l0.loadType) + ")"))));
                for (int jj = 0; jj < xx; jj++)
                { tr0.Cells.Add(new TableCell(new Paragraph(new Run((l0.S_moment[jj] * momentUnitsConv).ToString("0.00"))))); }
            }

            //Add table title row
            AddTitle(t0, "Unfactored Moment" + momentUnits);

            //Add figure with table
            fig0 = new Figure();
            fig0.Padding = new Thickness(0);
            fig0.Margin = new Thickness();
            fig0.CanDelayPlacement = false;
            fig0.Blocks.Add(t0);
            p0.Inlines.Add(fig0);
            p0.Inlines.Add(new LineBreak());

            //Create factored results table
            t0 = new Table();

            //Add four columns to show results
            t0.Columns.Add(new TableColumn());
            t0.Columns.Add(new TableColumn());
            t0.Columns.Add(new TableColumn());
            t0.Columns.Add(new TableColumn());

            //Add first row group
            t0.RowGroups.Add(new TableRowGroup());
            t0.RowGroups[0].Rows.Add(new TableRow());
            tr0 = t0.RowGroups[0].Rows[0];

            //Add cells to first row (first row is header row)
            tr0.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Moment Load Case\n" + Wall._internalLabel[8, 0].Substring(0, Wall._internalLabel[8, 0].Length - 1)))));
            tr0.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Moment Load Case\n" + Wall._internalLabel[8, 1].Substring(0, Wall._internalLabel[8, 1].Length - 1)))));
            tr0.Cells.Add(new TableCell(new Paragraph(new Run(""))));
            tr0.Cells.Add(new TableCell(new Paragraph(new Run(""))));

            //Add table title row
            AddTitle(t0, "Factored Moment" + momentUnits);

            //Add figure with table
            fig0 = new Figure();
            fig0.Padding = new Thickness(0);
            fig0.Margin = new Thickness();
            fig0.CanDelayPlacement = false;
            fig0.Blocks.Add(t0);
            p0.Inlines.Add(fig0);
            p0.Inlines.Add(new LineBreak());

            t0 = new Table();

            //Add cells to fit all X stations along footing
            for (int ii = 0; ii < xx + 1; ii++)
            { t0.Columns.Add(new TableColumn()); }

            //Manually adjust width of first column to account for text width
            var m0 = new Run("Maximum Moment")
            {
                FontFamily = fDoc.FontFamily,
                FontStyle = fDoc.FontStyle,
                FontWeight = fDoc.FontWeight,
                FontStretch = fDoc.FontStretch,
                FontSize = fDoc.FontSize
            };
            var s1 = RunSize(m0);
            // This table's first column is sized to "Maximum Moment" in the document font,
            // measured through RunSize, not to the load case label width f0.
            t0.Columns[0].Width = new GridLength(s1.Width + 10);

            //Add first row group
            t0.RowGroups.Add(new TableRowGroup());
            t0.RowGroups[0].Rows.Add(new TableRow());
            tr0 = t0.RowGroups[0].Rows[0];

            //Add cells to first row (first row is header row)
            tr0.Cells.Add(new TableCell(new Paragraph(new Run("Distance along stem"))));
            for (int ii = 0; ii < xx; ii++)
            { tr0.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((double)(ii) / (double)(xx - 1) * (Wall.heightTotal - Wall.thicknessFoot) * lenLargeConv))))); };


            //Add row for minimum moment controlling load case
            t0.RowGroups[0].Rows.Add(new TableRow());
            tr0 = t0.RowGroups[0].Rows[1];
            tr0.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Moment"))));
            tr0.Background = Brushes.LightGray;
            for (int ii = 0; ii < xx; ii++)
            { tr0.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[8, 0, ii] * momentUnitsConv).ToString("0.00"))))); }

            //Add row for maximum moment controlling load case
            t0.RowGroups[0].Rows.Add(new TableRow());
            tr0 = t0.RowGroups[0].Rows[2];
            tr0.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Moment"))));
            for (int ii = 0; ii < xx; ii++)
            { tr0.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[8, 1, ii] * momentUnitsConv).ToString("0.00"))))); }

            //Add table title row
            AddTitle(t0, "Controlling Load Combination for Moment" + momentUnits);

            //Add figure with table
            fig0 = new Figure();
            fig0.Padding = new Thickness(0);
            fig0.Margin = new Thickness();
            fig0.CanDelayPlacement = false;
            fig0.Blocks.Add(t0);
            p0.Inlines.Add(fig0);
            p0.Inlines.Add(new LineBreak());

            //(4) Axial

            t0.Name = "Moment_";
            // This registers the moment group under the same section entry as the shear group.
            blockList.Add(new MyBlock(mb0, t0));
            t0 = new Table();

            //Add cells to fit all X stations along footing
            for (int ii = 0; ii < xx + 1; ii++)
            { t0.Columns.Add(new TableColumn()); }

            //Manually adjust width of first column to account for text width
            t0.Columns[0].Width = new GridLength(f0.Width + 10);

            //Add first row group
            t0.RowGroups.Add(new TableRowGroup());
            t0.RowGroups[0].Rows.Add(new TableRow());
            tr0 = t0.RowGroups[0].Rows[0];

            //Add cells to first row (first row is header row)
            tr0.Cells.Add(new TableCell(new Paragraph(new Run("Distance along stem"))));
            for (int ii = 0; ii < xx; ii++)
            { tr0.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((double)(ii) / (double)(xx - 1) * (Wall.heightTotal - Wall.thicknessFoot) * lenLargeConv))))); };

            //Add additional rows of load case data
            for (int ii = 0; ii < colList.Count; ii++)
            {
                var l0 = Wall.permanent[ii];
                t0.RowGroups[0].Rows.Add(new TableRow());
                tr0 = t0.RowGroups[0].Rows[ii + 1];
                if (ii % 2 == 0) { tr0.Background = Brushes.LightGray; }
                tr0.Cells.Add(new TableCell(new Paragraph(new Run(l0.label + " (" + LoadType(l0.loadType) + ")"))));
                for (int jj = 0; jj < xx; jj++)
                { tr0.Cells.Add(new TableCell(new Paragraph(new Run((l0.S_axial[jj] * shearUnitsConv).ToString("0.00"))))); }
            }
            for (int ii = 0; ii < Wall.transient.Count; ii++)
            {
                var l0 = Wall.transient[ii];
                t0.RowGroups[0].Rows.Add(new TableRow());
                tr0 = t0.RowGroups[0].Rows[ii + colList.Count + 1];
                if (t0.RowGroups[0].Rows.Count % 2 == 0) { tr0.Background = Brushes.LightGray; }
                tr0.Cells.Add(new TableCell(new Paragraph(new Run(l0.label + " (" + LoadType(l0.loadType) + ")"))));
                for (int jj = 0; jj < xx; jj++)
                { tr0.Cells.Add(new TableCell(new Paragraph(new Run((l0.S_axial[jj] * shearUnitsConv).ToString("0.00"))))); }
            }

            //Add table title row
            AddTitle(t0, "Unfactored Axial" + shearUnits);

            //Add figure with table
            fig0 = new Figure();
            fig0.Padding = new Thickness(0);
            fig0.Margin = new Thickness();
            fig0.CanDelayPlacement = false;
            fig0.Blocks.Add(t0);
            p0.Inlines.Add(fig0);
            p0.Inlines.Add(new LineBreak());

            //Create factored results table
            t0 = new Table();

            //Add three columns to show results
            t0.Columns.Add(new TableColumn());
            // The axial summary has three columns, so only one empty cell follows the two
            // combination names.
            t0.Columns.Add(new TableColumn());
            t0.Columns.Add(new TableColumn());

            //Add first row group
            t0.RowGroups.Add(new TableRowGroup());
            t0.RowGroups[0].Rows.Add(new TableRow());
            tr0 = t0.RowGroups[0].Rows[0];

            //Add cells to first row (first row is header row)
            tr0.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Axial Load Case\n" + Wall._internalLabel[6, 0].Substring(0, Wall._internalLabel[6, 0].Length - 1)))));
            tr0.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Axial Load Case\n" + Wall._internalLabel[6, 1].Substring(0, Wall._internalLabel[6, 1].Length - 1)))));
            tr0.Cells.Add(new TableCell(new Paragraph(new Run(""))));

            //Add table title row
            AddTitle(t0, "Factored Axial" + shearUnits);

            //Add figure with table
            fig0 = new Figure();
            fig0.Padding = new Thickness(0);
            fig0.Margin = new Thickness();
            fig0.CanDelayPlacement = false;
            fig0.Blocks.Add(t0);
            p0.Inlines.Add(fig0);
            p0.Inlines.Add(new LineBreak());

            t0 = new Table();

            //Add cells to fit all X stations along footing
            for (int ii = 0; ii < xx + 1; ii++)
            { t0.Columns.Add(new TableColumn()); }

            //Manually adjust width of first column to account for text width
            t0.Columns[0].Width = new GridLength(f0.Width + 10);

            //Add first row group
            t0.RowGroups.Add(new TableRowGroup());
            t0.RowGroups[0].Rows.Add(new TableRow());
            tr0 = t0.RowGroups[0].Rows[0];

            //Add cells to first row (first row is header row)
            tr0.Cells.Add(new TableCell(new Paragraph(new Run("Distance along stem"))));
            for (int ii = 0; ii < xx; ii++)
            { tr0.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((double)(ii) / (double)(xx - 1) * (Wall.heightTotal - Wall.thicknessFoot) * lenLargeConv))))); };

            //Add row for minimum axial controlling load case
            t0.RowGroups[0].Rows.Add(new TableRow());
            tr0 = t0.RowGroups[0].Rows[1];
            tr0.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Axial"))));
            tr0.Background = Brushes.LightGray;
            for (int ii = 0; ii < xx; ii++)
            { tr0.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[6, 0, ii] * shearUnitsConv).ToString("0.00"))))); }

            //Add row for maximum axial controlling load case
            t0.RowGroups[0].Rows.Add(new TableRow());
            tr0 = t0.RowGroups[0].Rows[2];
            tr0.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Axial"))));
            for (int ii = 0; ii < xx; ii++)
            { tr0.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[6, 1, ii] * shearUnitsConv).ToString("0.00"))))); }

            //Add table title row
            AddTitle(t0, "Controlling Load Combination for Axial" + shearUnits);

            //Add figure with table
            fig0 = new Figure();
            fig0.Padding = new Thickness(0);
            fig0.Margin = new Thickness();
            fig0.CanDelayPlacement = false;
            fig0.Blocks.Add(t0);
            p0.Inlines.Add(fig0);
            p0.Inlines.Add(new LineBreak());

            t0.Name = "Axial_";
            // Axial is the last group registered. blockList now holds the section followed by the
            // shear, moment and axial tables.
            blockList.Add(new MyBlock(mb0, t0));

            //Set paragraph as content for block
            s0.Blocks.Add(p0);

            //Add block to document
            fDoc.Blocks.Add(s0);
        }
    }
}

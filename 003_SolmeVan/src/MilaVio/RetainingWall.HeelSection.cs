/*
 * Builds the heel section of the retaining wall report: one Section holding one Paragraph, where
 * each results table sits inside its own inline Figure followed by a line break. DrawHeel handles
 * three force kinds in a fixed order (shear, moment, axial). For each it emits four tables:
 * unfactored values per load case, the labels of the minimum and maximum factored cases, the
 * bearing and sliding envelopes, and the controlling envelope taken from Wall._internal. Station
 * tables have one label column plus one column per heel station, and the station distances are
 * recomputed the same way in each. The section and the three controlling tables are appended to
 * the caller's block list, and the finished section is attached to fDoc only after all content
 * exists.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Automation.Peers;
using BELNETEC.BrDR;

using static Renledex.Foundation.RetainingWall;

namespace MilaVio
{
    /// <summary>
    /// Interaction logic for RetainingWall.xaml
    /// </summary>
    public partial class RetainingWall : UserControl
    {
        /// <summary>
        /// Appends exactly four entries to blockList, in this order: the section with a null first
        /// argument, then the controlling shear, moment and axial tables, each built with the
        /// section's block as first argument. The method only adds to the list and never replaces
        /// it. It reads Wall's result arrays and lists, which must already be filled.
        /// </summary>
        private void DrawHeel(ref List<MyBlock> blockList)
        {
            // Every table below becomes an inline of this single paragraph. The paragraph is
            // placed in the section only at the end of the method.
            Paragraph myParagraph = new Paragraph();
            Section mySection = new Section();
            // WPF element names must be valid identifiers (letters, digits, underscores), so a new
            // name here must avoid spaces and hyphens.
            mySection.Name = "Heel_Forces";

            // The heading Run is made bold after it is added. The paragraph holds this same
            // object, so the setting still shows. Later code reuses the title variable for a
            // different Run, which does not touch this one.
            Run title = new Run("Heel Analysis");

            // Created and added before any table entry because the later MyBlock entries take this
            // block as their first argument. It is the only entry built with null.
            MyBlock block = new MyBlock(null, mySection);

            blockList.Add(block);

            myParagraph.Inlines.Add(title);
            title.FontWeight = FontWeights.Bold;

            // Two breaks leave a blank line between the heading and the first table.
            myParagraph.Inlines.Add(new LineBreak());
            myParagraph.Inlines.Add(new LineBreak());

            Table table = new Table();
            // Station count, read from the third dimension of _internal. The code indexes that
            // array as [force kind, min/max, station]. This count sizes every station table. So
            // every H_shear, H_moment and H_axial of each load case, and the _sliding and _bearing
            // arrays, need at least this many entries per row, or the indexing below throws.
            int length = Wall._internal.GetLength(2);

            // One label column plus one column per station; for example, 11 stations give 12
            // columns.
            for(int j = 0; j < length + 1; j++)
            {
                table.Columns.Add(new TableColumn());
            }

            // Measures this fixed string in fDoc's typeface and size to get a width in
            // device-independent pixels. That width plus 10 becomes the label column of the
            // unfactored tables and of the shear and axial controlling tables. The bearing tables
            // and the moment controlling table measure their own strings through RunSize.
            FormattedText text = new FormattedText("Concrete Self Weight (DC)",
                    System.Globalization.CultureInfo.CurrentUICulture,
                    FlowDirection.LeftToRight,
                    new Typeface(fDoc.FontFamily,
                                      fDoc.FontStyle,
                                      fDoc.FontWeight,
                                      fDoc.FontStretch),
                                      fDoc.FontSize,
                                      Brushes.Black);

            // A GridLength built from a bare double is a fixed pixel width, so this column does
            // not resize with its content.
            table.Columns[0].Width = new GridLength(text.Width + 10);

            // Row group 0 holds only the bold heading row. Row group 1 holds the station header
            // row and all data rows, so the data row indices below count within group 1.
            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            TableRow currentRow = table.RowGroups[0].Rows[0];

            // shearUnits is joined directly to the caption with nothing added between them. The
            // heading cell spans two columns, and no other cells are added to this row.
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Unfactored Shear" + shearUnits) { FontWeight = FontWeights.Bold })));
            currentRow.Cells[0].ColumnSpan = 2;

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[0];

            // Row 0 of group 1 is the header: a label cell, then one distance per station.
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));

            // Station j lies at j/(length-1) of the heel length, then scaled by lenLargeConv
            // before FeetToString formats it. With 5 stations and a heel length of 10 this gives
            // 0, 2.5, 5, 7.5 and 10 before scaling. The cast to double stops integer division.
            // With a single station the ratio is 0/0, so at least two stations are expected.
            for (int proceed = 0; proceed < length; proceed++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((proceed / ((double)length - 1)) * Wall.lengthHeel * lenLargeConv)))));

            // Holds Wall.permanent. Its Count also offsets the transient rows below, so the
            // permanent rows must be added first.
            var transVar = Wall.permanent;

            // One row per permanent load case. Row i+1 follows the station header at row 0.
            for (int i = 0; i < transVar.Count; i++)
            {
                RW_Results rW_LC = Wall.permanent[i];

                table.RowGroups[1].Rows.Add(new TableRow());
                currentRow = table.RowGroups[1].Rows[i + 1];

                // Count is read after the Add, so it already includes the header and this row. The
                // first load case makes Count 2 and is shaded; the second makes 3 and is not. Data
                // rows therefore alternate, starting shaded.
                if (table.RowGroups[1].Rows.Count % 2 == 0)
                {
                    currentRow.Background = Brushes.LightGray;
                }

                // The row label is the case label followed by the result of LoadType for the
                // case's loadType, in parentheses.
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(rW_LC.label + " (" + LoadType(rW_LC.loadType) + ")"))));

                for (int j = 0; j < length; j++)
                {
                    // Each stored value is multiplied by shearUnitsConv and printed with two
                    // decimals in the current culture; for example, 3.14159 becomes 3.14.
                    currentRow.Cells.Add(new TableCell(new Paragraph(new Run((rW_LC.H_shear[j] * shearUnitsConv).ToString("0.00")))));
                }
            }

            // Transient cases continue in the same row group directly after the permanent ones.
            for (int i = 0; i < Wall.transient.Count; i++)
            {
                RW_Results rW_LC = Wall.transient[i];

                table.RowGroups[1].Rows.Add(new TableRow());
                // Index = header row + all permanent rows + i. With 3 permanent cases, the first
                // transient row is index 4.
                currentRow = table.RowGroups[1].Rows[i + transVar.Count + 1];

                // The same parity test, so the stripes continue across the switch. With 3
                // permanent cases, the first transient row makes Count 5 and stays white; the
                // second makes 6 and is shaded.
                if (table.RowGroups[1].Rows.Count % 2 == 0)
                {
                    currentRow.Background = Brushes.LightGray;
                }

                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(rW_LC.label + " (" + LoadType(rW_LC.loadType) + ")"))));

                for (int j = 0; j < length; j++)
                {
                    currentRow.Cells.Add(new TableCell(new Paragraph(new Run((rW_LC.H_shear[j] * shearUnitsConv).ToString("0.00")))));
                }
            }

            // The table goes inside a Figure so it can sit as an inline of the paragraph. Zero
            // padding and margin keep it flush. CanDelayPlacement false keeps the figure at its
            // anchor point instead of letting layout push it later in the flow.
            Figure figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(table);

            // The break after each figure stacks the tables one below another inside the single
            // paragraph.
            myParagraph.Inlines.Add(figure);
            myParagraph.Inlines.Add(new LineBreak());

            //////////////////////////
            ///Load Factor Summary////
            //////////////////////////
            table = new Table();

            // The summary table has three columns: the minimum-case caption, the maximum-case
            // caption, and an empty cell.
            table.Columns.Add(new TableColumn());
            table.Columns.Add(new TableColumn());
            table.Columns.Add(new TableColumn());

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[0];

            // The heading spans the first two of the three columns.
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Factored Shear" + shearUnits) { FontWeight = FontWeights.Bold })));
            currentRow.Cells[0].ColumnSpan = 2;

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[0];

            // In _internalLabel the first index 1 is shear and the second index picks minimum (0)
            // or maximum (1), the same layout as _internal. Substring drops the final character of
            // each stored label, so an empty label would make it throw. The newline puts the label
            // under the caption inside the cell.
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Shear Load Case" + "\n" + Wall._internalLabel[1, 0].Substring(0,Wall._internalLabel[1, 0].Length - 1)))));
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Shear Load Case" + "\n" + Wall._internalLabel[1, 1].Substring(0, Wall._internalLabel[1, 1].Length - 1)))));
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("")))); // Filler;

            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(table);

            myParagraph.Inlines.Add(figure);
            myParagraph.Inlines.Add(new LineBreak());

            ////////////////////////
            /////////Bearing////////
            ////////////////////////
            table = new Table();

            // The bearing and sliding table has the same station layout: a label column plus one
            // column per station.
            for(int j = 0; j < length + 1; j++)
                table.Columns.Add(new TableColumn());

            // This Run is only measured, never inserted. RunSize returns a Size built with fDoc's
            // font settings, and only its Width is used, to size this table's label column.
            Size size = RunSize(new Run("Maximum Bearing Shear" + shearUnits)
            { FontFamily = fDoc.FontFamily, FontStyle = fDoc.FontStyle, FontWeight = fDoc.FontWeight, FontStretch = fDoc.FontStretch, FontSize = fDoc.FontSize });

            table.Columns[0].Width = new GridLength(size.Width + 10);

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[0];

            // The bold heading spans two columns, as in the unfactored table.
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Bearing and Sliding Shear" + shearUnits) { FontWeight = FontWeights.Bold })));
            currentRow.Cells[0].ColumnSpan = 2;

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[0];

            // The header row repeats the station distances with the same formula as the unfactored
            // table.
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((j / ((double)length - 1)) * Wall.lengthHeel * lenLargeConv)))));

            table.RowGroups[1].Rows.Add(new TableRow());
            // Four fixed rows follow: 1 minimum sliding (shaded), 2 maximum sliding, 3 minimum
            // bearing (shaded), 4 maximum bearing. Here shading is set by hand rather than by the
            // parity test.
            currentRow = table.RowGroups[1].Rows[1];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Sliding Shear"))));
            currentRow.Background = Brushes.LightGray;

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[1, 0, j] * shearUnitsConv).ToString("0.00")))));

            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[2];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Sliding Shear"))));

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[1, 1, j] * shearUnitsConv).ToString("0.00")))));

            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[3];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Bearing Shear"))));
            currentRow.Background = Brushes.LightGray;

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[1, 0, j] * shearUnitsConv).ToString("0.00")))));

            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[4];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Bearing Shear"))));

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[1, 1, j] * shearUnitsConv).ToString("0.00")))));

            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(table);

            myParagraph.Inlines.Add(figure);
            myParagraph.Inlines.Add(new LineBreak());

            ////////////////////////////
            //////Critical Force////////
            ////////////////////////////
            table = new Table();

            for (int j = 0; j < length + 1; j++)
            {
                table.Columns.Add(new TableColumn());
            }

            // The controlling shear table reuses the width measured from the fixed string at the
            // top of the method.
            table.Columns[0].Width = new GridLength(text.Width + 10);

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[0];

            // This heading spans four columns, unlike the two used in the other shear tables.
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Controlling Load Combination for Shear" + shearUnits) { FontWeight = FontWeights.Bold })));
            currentRow.Cells[0].ColumnSpan = 4;

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[0];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((j / ((double)length - 1)) * Wall.lengthHeel * lenLargeConv)))));
            
            table.RowGroups[1].Rows.Add(new TableRow());
            // Two rows follow: minimum and maximum shear envelopes from _internal. The summary
            // table above shows their case labels from _internalLabel with the same indices.
            currentRow = table.RowGroups[1].Rows[1];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Shear"))));
            currentRow.Background = Brushes.LightGray;

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[1, 0, j] * shearUnitsConv).ToString("0.00")))));

            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[2];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Shear"))));

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[1, 1, j] * shearUnitsConv).ToString("0.00")))));

            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(table);

            myParagraph.Inlines.Add(figure);

            myParagraph.Inlines.Add(new LineBreak());

            // Of the four shear tables, only this controlling one is named and registered in
            // blockList. The other three exist only inside the paragraph.
            table.Name = "Shear_";

            // Built with the section's block as its first argument, like the moment and axial
            // controlling tables later.
            MyBlock myBlock = new MyBlock(block, table);

            blockList.Add(myBlock);


            ////////////////
            ///Moment///////
            ////////////////
            table = new Table();

            for (int j = 0; j < length + 1; j++)
            {
                table.Columns.Add(new TableColumn());
            }

            // The unfactored moment table reuses the same measured label width as the shear table.
            table.Columns[0].Width = new GridLength(text.Width + 10);

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[0];

            // Moment tables use momentUnits and momentUnitsConv instead of the shear units.
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Unfactored Moment" + momentUnits) { FontWeight = FontWeights.Bold })));
            currentRow.Cells[0].ColumnSpan = 2;

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[0];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((j / ((double)length - 1)) * Wall.lengthHeel * lenLargeConv)))));

            // This loop shades with i % 2 == 0 rather than the Count test. Both shade the first
            // permanent row and every second one after it. The transient loop below still uses
            // Count, so the stripes continue.
            for (int i = 0; i < transVar.Count; i++)
            {
                RW_Results rW_LC = Wall.permanent[i];

                table.RowGroups[1].Rows.Add(new TableRow());
                currentRow = table.RowGroups[1].Rows[i + 1];

                if (i % 2 == 0)
                {
                    currentRow.Background = Brushes.LightGray;
                }

                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(rW_LC.label + " (" + LoadType(rW_LC.loadType) + ")"))));

                for (int j = 0; j < length; j++)
                {
                    // H_moment is indexed by station like H_shear and needs at least length
                    // entries.
                    currentRow.Cells.Add(new TableCell(new Paragraph(new Run((rW_LC.H_moment[j] * momentUnitsConv).ToString("0.00")))));
                }
            }

            for (int i = 0; i < Wall.transient.Count; i++)
            {
                RW_Results rW_LC = Wall.transient[i];

                table.RowGroups[1].Rows.Add(new TableRow());
                // The same offset as in the shear table: header + permanent rows + i.
                currentRow = table.RowGroups[1].Rows[i + transVar.Count + 1];

                if (table.RowGroups[1].Rows.Count % 2 == 0)
                {
                    currentRow.Background = Brushes.LightGray;
                }

                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(rW_LC.label + " (" + LoadType(rW_LC.loadType) + ")"))));

                for (int j = 0; j < length; j++)
                {
                    currentRow.Cells.Add(new TableCell(new Paragraph(new Run((rW_LC.H_moment[j] * momentUnitsConv).ToString("0.00")))));
                }
            }

            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(table);

            myParagraph.Inlines.Add(figure);
            myParagraph.Inlines.Add(new LineBreak());

            //////////////////////////
            ///Load Factor Summary////
            //////////////////////////
            table = new Table();

            // Three columns, as in the shear summary.
            table.Columns.Add(new TableColumn());
            table.Columns.Add(new TableColumn());
            table.Columns.Add(new TableColumn());

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[0];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Factored Moment" + momentUnits) { FontWeight = FontWeights.Bold })));
            currentRow.Cells[0].ColumnSpan = 2;

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[0];

            // First index 2 selects moment in _internalLabel. The last character of each label is
            // dropped as before.
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Moment Load Case" + "\n" + Wall._internalLabel[2, 0].Substring(0, Wall._internalLabel[2, 0].Length - 1)))));
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Moment Load Case" + "\n" + Wall._internalLabel[2, 1].Substring(0, Wall._internalLabel[2, 1].Length - 1)))));
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("")))); // Filler;

            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(table);

            myParagraph.Inlines.Add(figure);
            myParagraph.Inlines.Add(new LineBreak());


            ////////////////////////
            //////////Bearing///////
            ////////////////////////
            table = new Table();

            for (int j = 0; j < length + 1; j++)
                table.Columns.Add(new TableColumn());

            // The bearing moment label column width comes from this string alone, measured without
            // momentUnits.
            size = RunSize(new Run("Maximum Bearing Moment")
            { FontFamily = fDoc.FontFamily, FontStyle = fDoc.FontStyle, FontWeight = fDoc.FontWeight, FontStretch = fDoc.FontStretch, FontSize = fDoc.FontSize });

            table.Columns[0].Width = new GridLength(size.Width + 10);

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[0];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Bearing and Sliding Moment" + momentUnits) { FontWeight = FontWeights.Bold })));
            // This heading spans four columns.
            currentRow.Cells[0].ColumnSpan = 4;

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[0];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((j / ((double)length - 1)) * Wall.lengthHeel * lenLargeConv)))));

            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[1];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Sliding Moment"))));
            currentRow.Background = Brushes.LightGray;

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[2, 0, j] * momentUnitsConv).ToString("0.00")))));

            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[2];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Sliding Moment"))));

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[2, 1, j] * momentUnitsConv).ToString("0.00")))));

            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[3];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Bearing Moment"))));
            currentRow.Background = Brushes.LightGray;

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[2, 0, j] * momentUnitsConv).ToString("0.00")))));

            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[4];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Bearing Moment"))));

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[2, 1, j] * momentUnitsConv).ToString("0.00")))));

            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(table);

            myParagraph.Inlines.Add(figure);

            myParagraph.Inlines.Add(new LineBreak());

            ////////////////////////////
            //////Critical Force////////
            ////////////////////////////
            table = new Table();
            // title now points to a new Run that is only measured. The bold "Heel Analysis" Run
            // added earlier stays in the paragraph unchanged.
            title = new Run("Maximum Moment" + momentUnits)
            { FontFamily = fDoc.FontFamily, FontStyle = fDoc.FontStyle, FontWeight = fDoc.FontWeight, FontStretch = fDoc.FontStretch, FontSize = fDoc.FontSize };

            size = RunSize(title);
            for (int j = 0; j < length + 1; j++)
            {
                table.Columns.Add(new TableColumn());
            }

            // The moment controlling table's label column uses the width of "Maximum Moment" plus
            // momentUnits, plus 10.
            table.Columns[0].Width = new GridLength(size.Width + 10);

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[0];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Controlling Load Combination for Moment" + momentUnits) { FontWeight = FontWeights.Bold })));
            // This heading spans six columns.
            currentRow.Cells[0].ColumnSpan = 6;

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[0];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((j / ((double)length - 1)) * Wall.lengthHeel * lenLargeConv)))));

            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[1];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Moment"))));
            currentRow.Background = Brushes.LightGray;

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[2, 0, j] * momentUnitsConv).ToString("0.00")))));

            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[2];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Moment"))));

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[2, 1, j] * momentUnitsConv).ToString("0.00")))));

            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(table);

            myParagraph.Inlines.Add(figure);

            myParagraph.Inlines.Add(new LineBreak());

            // Named and registered like the shear controlling table, with the same parent block.
            table.Name = "Moment_";

            myBlock = new MyBlock(block, table);

            blockList.Add(myBlock);

            ////////////////
            ///Axial///////
            ////////////////
            table = new Table();

            for (int j = 0; j < length + 1; j++)
            {
                table.Columns.Add(new TableColumn());
            }

            // The axial tables go back to the width measured from the fixed string.
            table.Columns[0].Width = new GridLength(text.Width + 10);

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[0];

            // Axial values are shown in shearUnits and converted with shearUnitsConv, the same
            // force units as shear.
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Unfactored Axial" + shearUnits) { FontWeight = FontWeights.Bold })));
            currentRow.Cells[0].ColumnSpan = 2;

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[0];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((j / ((double)length - 1)) * Wall.lengthHeel * lenLargeConv)))));

            for (int i = 0; i < transVar.Count; i++)
            {
                RW_Results rW_LC = Wall.permanent[i];

                table.RowGroups[1].Rows.Add(new TableRow());
                currentRow = table.RowGroups[1].Rows[i + 1];

                // As in the moment table, parity on i shades the first permanent row and every
                // second one.
                if (i % 2 == 0)
                {
                    currentRow.Background = Brushes.LightGray;
                }

                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(rW_LC.label + " (" + LoadType(rW_LC.loadType) + ")"))));

                for (int j = 0; j < length; j++)
                {
                    // H_axial is indexed by station and must have at least length entries.
                    currentRow.Cells.Add(new TableCell(new Paragraph(new Run((rW_LC.H_axial[j] * shearUnitsConv).ToString("0.00")))));
                }
            }

            for (int i = 0; i < Wall.transient.Count; i++)
            {
                RW_Results rW_LC = Wall.transient[i];

                table.RowGroups[1].Rows.Add(new TableRow());
                // Transient rows again sit after the header and every permanent row.
                currentRow = table.RowGroups[1].Rows[i + transVar.Count + 1];

                if (table.RowGroups[1].Rows.Count % 2 == 0)
                {
                    currentRow.Background = Brushes.LightGray;
                }

                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(rW_LC.label + " (" + LoadType(rW_LC.loadType) + ")"))));

                for (int j = 0; j < length; j++)
                {
                    currentRow.Cells.Add(new TableCell(new Paragraph(new Run((rW_LC.H_axial[j] * shearUnitsConv).ToString("0.00")))));
                }
            }

            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(table);

            myParagraph.Inlines.Add(figure);
            myParagraph.Inlines.Add(new LineBreak());

            //////////////////////////
            ///Load Factor Summary////
            //////////////////////////
            table = new Table();

            // Four columns here: the two case captions and two empty cells.
            table.Columns.Add(new TableColumn());
            table.Columns.Add(new TableColumn());
            table.Columns.Add(new TableColumn());
            table.Columns.Add(new TableColumn());

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[0];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Factored Axial" + shearUnits) { FontWeight = FontWeights.Bold })));
            currentRow.Cells[0].ColumnSpan = 2;

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[0];

            // First index 0 selects axial in _internalLabel. The final character is dropped, so
            // these labels must not be empty.
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Axial Load Case" + "\n" + Wall._internalLabel[0, 0].Substring(0, Wall._internalLabel[0, 0].Length - 1)))));
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Axial Load Case" + "\n" + Wall._internalLabel[0, 1].Substring(0, Wall._internalLabel[0, 1].Length - 1)))));
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("")))); // Filler;
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("")))); // Filler;

            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(table);

            myParagraph.Inlines.Add(figure);
            myParagraph.Inlines.Add(new LineBreak());


            ////////////////////////
            /////////Bearing////////
            ////////////////////////
            table = new Table();

            for (int j = 0; j < length + 1; j++)
                table.Columns.Add(new TableColumn());

            // The axial bearing label column is sized from this measured string plus 10.
            size = RunSize(new Run("Maximum Bearing Moment" + shearUnits)
            { FontFamily = fDoc.FontFamily, FontStyle = fDoc.FontStyle, FontWeight = fDoc.FontWeight, FontStretch = fDoc.FontStretch, FontSize = fDoc.FontSize });

            table.Columns[0].Width = new GridLength(size.Width + 10);

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[0];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Bearing and Sliding Axial" + shearUnits) { FontWeight = FontWeights.Bold })));
            // The bold heading spans two columns.
            currentRow.Cells[0].ColumnSpan = 2;

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[0];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((j / ((double)length - 1)) * Wall.lengthHeel * lenLargeConv)))));

            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[1];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Sliding Axial"))));
            currentRow.Background = Brushes.LightGray;

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[0, 0, j] * shearUnitsConv).ToString("0.00")))));

            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[2];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Sliding Axial"))));

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._sliding[0, 1, j] * shearUnitsConv).ToString("0.00")))));

            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[3];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Bearing Axial"))));
            currentRow.Background = Brushes.LightGray;

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[0, 0, j] * shearUnitsConv).ToString("0.00")))));

            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[4];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Bearing Axial"))));

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._bearing[0, 1, j] * shearUnitsConv).ToString("0.00")))));

            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(table);

            myParagraph.Inlines.Add(figure);
            myParagraph.Inlines.Add(new LineBreak());

            ////////////////////////////
            //////Critical Force////////
            ////////////////////////////
            table = new Table();

            for (int j = 0; j < length + 1; j++)
            {
                table.Columns.Add(new TableColumn());
            }

            // The axial controlling table reuses the fixed-string width.
            table.Columns[0].Width = new GridLength(text.Width + 10);

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());
            currentRow = table.RowGroups[0].Rows[0];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Controlling Load Combination for Axial" + shearUnits) { FontWeight = FontWeights.Bold })));
            // This heading spans four columns.
            currentRow.Cells[0].ColumnSpan = 4;

            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[0];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Distance along heel"))));

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(FeetToString((j / ((double)length - 1)) * Wall.lengthHeel * lenLargeConv)))));

            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[1];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Minimum Axial"))));
            currentRow.Background = Brushes.LightGray;

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[0, 0, j] * shearUnitsConv).ToString("0.00")))));

            table.RowGroups[1].Rows.Add(new TableRow());
            currentRow = table.RowGroups[1].Rows[2];

            currentRow.Cells.Add(new TableCell(new Paragraph(new Run("Maximum Axial"))));

            for (int j = 0; j < length; j++)
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall._internal[0, 1, j] * shearUnitsConv).ToString("0.00")))));

            figure = new Figure();
            figure.Padding = new Thickness(0);
            figure.Margin = new Thickness();
            figure.CanDelayPlacement = false;
            figure.Blocks.Add(table);

            myParagraph.Inlines.Add(figure);

            myParagraph.Inlines.Add(new LineBreak());

            // The last of the three registered tables.
            table.Name = "Axial_";

            myBlock = new MyBlock(block, table);

            // After this Add, blockList holds, in order, the section, Shear_, Moment_ and Axial_
            // entries appended by this method.
            blockList.Add(myBlock);

            // The paragraph enters the section only after all twelve tables are built. The section
            // is then appended to fDoc's Blocks, so the heel content comes after any blocks fDoc
            // already holds.
            mySection.Blocks.Add(myParagraph);
            fDoc.Blocks.Add(mySection);
        }
    }

}

/*
 * Builds the retaining-wall report in the window's flow document fDoc. DrawOutput sizes the page
 * and resets Wall's permanent and transient result lists. It then runs the load cases and
 * combinations, optionally auto-designs reinforcement and writes the chosen values back into the
 * input controls. Finally it clears fDoc and appends each report section in a fixed order.
 * DrawResistanceFactors and DrawShearSummary also record named blocks in the shared blockList as
 * MyBlock entries, which can carry a parent and a pass/fail brush, and DrawOutput returns that
 * list to its caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media;

using Renledex.Foundation;
using static MilaVio.RetainingWall;

namespace Renledex
{
    public partial class winRetainingWall : Window
    {
        #region METHODS


        /// <summary>
        /// Appends a section titled with the unfactored results, holding a table with one header
        /// row followed by one row per entry of Wall.permanent. Unlike the other report methods, it
        /// never adds to blockList.
        /// </summary>
        void DrawLoadCaseResults(ref List<MyBlock> blockList)
        {
            Table myTable = new Table();

            int cols = 13;
            for (int i = 0; i < cols; i++)
            {
                myTable.Columns.Add(new TableColumn());
            }

            // Add a header
            System.Windows.Documents.Section sec = new System.Windows.Documents.Section();
            Run run = new Run("Unfactored Load Case Results");
            run.FontWeight = FontWeights.Bold;
            Paragraph para = new Paragraph(run);
            sec.Blocks.Add(para);

            // Measures the longest expected load label in the document's current font so the first
            // column fits it; for example, text measuring 150 units gives a column 160 wide.
            FormattedText frmText = new FormattedText("Concrete Self Weight (DC)", System.Globalization.CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
                                new Typeface(fDoc.FontFamily, fDoc.FontStyle, fDoc.FontWeight, fDoc.FontStretch),
                                fDoc.FontSize, System.Windows.Media.Brushes.Black);

            myTable.Columns[0].Width = new GridLength(frmText.Width + 10);

            myTable.RowGroups.Add(new TableRowGroup());
            myTable.RowGroups[0].Rows.Add(new TableRow());

            TableRow myRow = myTable.RowGroups[0].Rows[0];
            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Load"))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Sc"))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Sf"))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Om"))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Bf"))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Vh"))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Mh"))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Nh"))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Vs"))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Ms"))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Ns"))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Vt"))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Mt"))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Nt"))));

            var res = Wall.permanent;
            for (int i = 0; i < res.Count; i++)
            {
                var w = Wall.permanent[i];
                myTable.RowGroups[0].Rows.Add(new TableRow());
                // Data rows sit at i + 1 because row 0 of the group is the header row.
                myRow = myTable.RowGroups[0].Rows[i + 1];

                // Background color
                if (i%2 == 0) myRow.Background = Brushes.LightGray;

                // The label cell joins the result's label with the name that LoadType returns for
                // its load type, in parentheses.
                myRow.Cells.Add(new TableCell(new Paragraph(new Run(w.label + " (" + LoadType(w.loadType) + ")"))));
                myRow.Cells.Add(new TableCell(new Paragraph(new Run(w.SL_Resist.ToString("0.00")))));
                myRow.Cells.Add(new TableCell(new Paragraph(new Run(w.SL_Force.ToString("0.00")))));
                myRow.Cells.Add(new TableCell(new Paragraph(new Run(w.OT_Moment.ToString("0.00")))));
                myRow.Cells.Add(new TableCell(new Paragraph(new Run(w.BR_Force.ToString("0.00")))));
                // Only element 0 of each shear, moment and axial array is printed for every
                // section.
                myRow.Cells.Add(new TableCell(new Paragraph(new Run(w.H_shear[0].ToString("0.00")))));
                myRow.Cells.Add(new TableCell(new Paragraph(new Run(w.H_moment[0].ToString("0.00")))));
                myRow.Cells.Add(new TableCell(new Paragraph(new Run(w.H_axial[0].ToString("0.00")))));
                myRow.Cells.Add(new TableCell(new Paragraph(new Run(w.S_shear[0].ToString("0.00")))));
                myRow.Cells.Add(new TableCell(new Paragraph(new Run(w.S_moment[0].ToString("0.00")))));
                myRow.Cells.Add(new TableCell(new Paragraph(new Run(w.S_axial[0].ToString("0.00")))));
                myRow.Cells.Add(new TableCell(new Paragraph(new Run(w.T_shear[0].ToString("0.00")))));
                myRow.Cells.Add(new TableCell(new Paragraph(new Run(w.T_moment[0].ToString("0.00")))));
                myRow.Cells.Add(new TableCell(new Paragraph(new Run(w.T_axial[0].ToString("0.00")))));
            }


            sec.Blocks.Add(myTable);

            fDoc.Blocks.Add(sec);

        }

        /// <summary>
        /// Runs the analysis for the given Bearing and Sliding flags, then rebuilds fDoc from
        /// scratch and returns the annotatable blocks in the order they were drawn.
        /// </summary>
        List<MyBlock> DrawOutput(bool Bearing, bool Sliding)
        {

            // Setup the sizing for the document
            double width = System.Math.Max(0, this.ActualWidth - 20 - 600 - 20); ;
            // The page width is the window width less 640 units of fixed layout, floored at zero;
            // a window 1600 wide gives 960.
            fDoc.PageWidth = width;

            // If too big, give it a max size
            if (fDoc.PageWidth > 816)
            {
                fDoc.PageWidth = 816;
                // When the width is capped at 816, the viewer zoom scales the page back up to the
                // space available; with a width of 960 the zoom becomes (960 / 816) * 100 ≈ 117.6.
                fdrViewer.Zoom = (width / 816) * 100;
            } 
            
            fDoc.FontSize = 12;

            // Both result lists are replaced with new empty ones before any load case method runs.
            Wall.permanent = new List<RetainingWall.RW_Results>();
            Wall.transient = new List<RetainingWall.RW_Results>();


            // The calls run in this order: permanent cases, then surcharge cases, then the
            // combinations that take the Bearing and Sliding flags.
            Wall.PermanentLoadCases();
            Wall.SurchargeLoadCases();
            Wall.LoadCombinations(Bearing, Sliding);

            if (chkSTAutoDesign.IsChecked.Value)
            {
                // The shrinkage and temperature spacings are copied into the text boxes unchanged,
                // while the flexure values below are multiplied by lenSmallConv before display.
                Wall.STDesign();
                txtFootSTSpacing.Text = Wall.footSTSpacing.ToString();
                txtStemSTSpacing.Text = Wall.stemSTSpacing.ToString();
                SetIndex(cmbFootSTBar, Wall.footSTRein);
                SetIndex(cmbStemSTBar, Wall.stemSTRein);
            }

            if (chkFlexureAutoDesign.IsChecked.Value)
            {
                Wall.FlexureDesign();
                // Each auto-designed cover and spacing is scaled by lenSmallConv for its text box.
                // SetIndex then selects the designed bar in the matching combo box.
                txtStemSpacing.Text = (Wall.stemBarSpacing*lenSmallConv).ToString();
                txtStemCover.Text = (Wall.stemBarCover * lenSmallConv).ToString();
                SetIndex(cmbStemBar, Wall.stemRein);
                txtHeelCover.Text = (Wall.footTopBarCover * lenSmallConv).ToString();
                txtHeelSpacing.Text = (Wall.footTopBarSpacing * lenSmallConv).ToString();
                SetIndex(cmbHeelBar, Wall.footTopRein);
                txtToeCover.Text = (Wall.footBotBarCover * lenSmallConv).ToString();
                txtToeSpacing.Text = (Wall.footBotBarSpacing * lenSmallConv).ToString();
                SetIndex(cmbToeBar, Wall.footBotRein);
            }

            // Capacity is computed after any auto-design, so it uses the newly designed
            // reinforcement when that option is checked and the current values otherwise.
            Wall.FlexureCapacity();

            // Existing content is cleared only after all calculations finish, and every section
            // below is appended to the emptied document.
            fDoc.Blocks.Clear();

            FontFamilyConverter familyConverter = new FontFamilyConverter();
            fDoc.FontFamily = (FontFamily)familyConverter.ConvertFromString("Palatino Linotype");


            // A single list is passed by reference to every drawing call, so entries accumulate in
            // the order the sections are drawn.
            List<MyBlock> blockList = new List<MyBlock>();

            // Redo the allowable bearing print for the overturning case
            Wall._stability[6] = Wall.AllowableBearing;


            // Write the Header
            DrawHeader(ref blockList);

            // Draw the inputs
            DrawInputs(ref blockList);

            // Resistance factors are drawn right after the inputs and before the component
            // summaries.
            DrawResistanceFactors(ref blockList);

            // Heel summary (flexure, shear etc)
            DrawHeel(ref blockList);

            // Toe summary (flexure, shear etc)
            DrawToe(ref blockList);

            // Stem summary (flexure, shear etc)
            DrawStem(ref blockList);

            // Make a table of all the loads and their factored values
            DrawCombinations(ref blockList);

            // The flexure and shear summaries come last, after the combinations table.
            DrawFlexureSummary(ref blockList);

            DrawShearSummary(ref blockList);

            // The returned list pairs each named document block with its parent and brush for the
            // caller's use.
            return blockList;
        }

        /// <summary>
        /// Adds a two-column table with one row per entry in Wall._resistanceFactors, in
        /// enumeration order, and registers the table as a top-level block.
        /// </summary>
        void DrawResistanceFactors(ref List<MyBlock> blockList)
        {
            Table tbl = new Table();
            tbl.TextAlignment = TextAlignment.Left;

            for (int i = 0; i < 2; i++) tbl.Columns.Add(new TableColumn() { Width = new GridLength(1, GridUnitType.Auto) });

            tbl.RowGroups.Add(new TableRowGroup());

            foreach(KeyValuePair<string,double> rf in Wall._resistanceFactors)
            {
                tbl.RowGroups[0].Rows.Add(new TableRow());
                TableRow row = tbl.RowGroups[0].Rows.Last();

                var name_str = rf.Key.Insert(3, " ");

                // The first three characters of each key are the base text and the rest becomes
                // the subscript; a key "abcde" shows as "abc" with subscript "de". Keys must have
                // at least three characters, because Substring(0, 3) throws on shorter ones.
                row.Cells.Add(new TableCell(SubScript(rf.Key.Substring(0, 3), rf.Key.Substring(3), null)));
                row.Cells.Add(new TableCell(new Paragraph(new Run(rf.Value.ToString("0.00")))));
            }
            ColumnSize(tbl, 0, 100000, 0, 100000, 0, 10000);

            // The table's Name identifies this block within the returned list.
            tbl.Name = "Resistance_Factors";

            AddTitle(tbl, "Resistance Factors");
            // A null parent makes this a top-level entry in blockList.
            var blk = new MyBlock(null, tbl);
            blockList.Add(blk);

            // The table is added straight to fDoc, not wrapped in a Section like the other
            // summaries.
            fDoc.Blocks.Add(tbl);
        }

        /// <summary>
        /// Builds a shear summary with capacity, demand and ratio rows for heel, toe and stem. It
        /// registers the title block plus one child block per row, each coloured by pass or fail.
        /// Every row lives in RowGroups[0]: row 0 is the title, row 1 the headers, and rows 2 to 4
        /// the heel, toe and stem.
        /// </summary>
        void DrawShearSummary(ref List<MyBlock> blockList)
        {
            Table myTable = new Table();
            myTable.TextAlignment = TextAlignment.Center;
            // Each of the four columns is one sixth of the page width, so the table spans two
            // thirds of the page.
            for (int i = 0; i < 4; i++) myTable.Columns.Add(new TableColumn() { Width = new GridLength(fDoc.PageWidth / 6) });
            for (int i = 0; i < 4; i++) myTable.RowGroups.Add(new TableRowGroup());

            myTable.RowGroups.Add(new TableRowGroup());

            // Add a header row
            myTable.RowGroups[0].Rows.Add(new TableRow());
            TableRow myRow = myTable.RowGroups[0].Rows[0];

            Run r = new Run("Shear Design Summary");
            r.FontWeight = FontWeights.Bold;
            myRow.Cells.Add(new TableCell(new Paragraph(r)));
            // The bold title spans two columns and is left-aligned, while the rest of the table is
            // centered.
            myRow.Cells[0].ColumnSpan = 2;
            myRow.Cells[0].TextAlignment = TextAlignment.Left;

            // Load Combination Stuff
            myTable.RowGroups.Add(new TableRowGroup());
            myTable.RowGroups[0].Rows.Add(new TableRow());
            myRow = myTable.RowGroups[0].Rows[1];

            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Section"))));
            // Headers carry the unit label, and the values are multiplied by shearUnitsConv. The
            // ratio uses the raw values, so it is the same in any unit.
            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Capacity" + shearUnits))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Demand" + shearUnits))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Ratio"))));

            myTable.RowGroups[0].Rows.Add(new TableRow());
            myRow = myTable.RowGroups[0].Rows[2];

            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Heel"))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall.heelShear[0] * shearUnitsConv).ToString("0.00")))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall.heelShear[1] * shearUnitsConv).ToString("0.00")))));
            // Element 0 is treated as capacity and element 1 as demand. The ratio is their
            // absolute quotient, so a capacity of 50 against a demand of 40 shows 1.25.
            myRow.Cells.Add(new TableCell(new Paragraph(new Run(System.Math.Abs(Wall.heelShear[0] / Wall.heelShear[1]).ToString("0.00")))));
            myRow.Background = Brushes.LightGray;

            myTable.RowGroups[0].Rows.Add(new TableRow());
            myRow = myTable.RowGroups[0].Rows[3];

            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Toe"))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall.toeShear[0] * shearUnitsConv).ToString("0.00")))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall.toeShear[1] * shearUnitsConv).ToString("0.00")))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run(System.Math.Abs(Wall.toeShear[0] / Wall.toeShear[1]).ToString("0.00")))));

            myTable.RowGroups[0].Rows.Add(new TableRow());
            myRow = myTable.RowGroups[0].Rows[4];

            myRow.Cells.Add(new TableCell(new Paragraph(new Run("Stem"))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall.stemShear[0] * shearUnitsConv).ToString("0.00")))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run((Wall.stemShear[1] * shearUnitsConv).ToString("0.00")))));
            myRow.Cells.Add(new TableCell(new Paragraph(new Run(System.Math.Abs(Wall.stemShear[0] / Wall.stemShear[1]).ToString("0.00")))));
            // The heel and stem rows are shaded and the toe row is not, which alternates the three
            // data rows.
            myRow.Background = Brushes.LightGray;


            // Use a floater to align left
            var flt1 = new Figure();
            // The table is wrapped in a zero-padding Figure anchored to the column's left edge so
            // it sits at the left of the page. CanDelayPlacement is false so the figure stays
            // where it is inserted.
            flt1.Padding = new Thickness(0);
            flt1.HorizontalAnchor = FigureHorizontalAnchor.ColumnLeft;
            flt1.CanDelayPlacement = false;
            flt1.Blocks.Add(myTable);

            // Add a section to the document
            var sec = new System.Windows.Documents.Section();
            // A Figure is an inline element, so it must sit inside a Paragraph before it can be
            // added to the section.
            sec.Blocks.Add(new Paragraph(flt1));
            fDoc.Blocks.Add(sec);

            // Load combinations block
            var blk = myTable.RowGroups[0].Rows[0].Cells[0].Blocks.First();
            // The title cell's paragraph becomes the parent entry for the three row entries added
            // next.
            blk.Name = "Shear_Design";
            var myBlock = new MyBlock(null, blk);
            blockList.Add(myBlock);

            // For each row adding a block so it can be annotated better
            blk = myTable.RowGroups[0].Rows[2].Cells[0].Blocks.First();
            blk.Name = "Heel";
            var blk2 = new MyBlock(myBlock, blk);
            // A row is coloured DarkRed when its ratio is below 1 and Green otherwise. A zero
            // demand gives an infinite ratio, or NaN when both values are zero, and neither
            // compares below 1, so such a row shows Green.
            if (System.Math.Abs(Wall.heelShear[0] / Wall.heelShear[1]) < 1) blk2.brush = Brushes.DarkRed;
            else blk2.brush = Brushes.Green;
            blockList.Add(blk2);

            blk = myTable.RowGroups[0].Rows[3].Cells[0].Blocks.First();
            blk.Name = "Toe";
            blk2 = new MyBlock(myBlock, blk);
            if (System.Math.Abs(Wall.toeShear[0] / Wall.toeShear[1]) < 1) blk2.brush = Brushes.DarkRed;
            else blk2.brush = Brushes.Green;
            blockList.Add(blk2);

            blk = myTable.RowGroups[0].Rows[4].Cells[0].Blocks.First();
            blk.Name = "Stem";
            blk2 = new MyBlock(myBlock, blk);
            if (System.Math.Abs(Wall.stemShear[0] / Wall.stemShear[1]) < 1) blk2.brush = Brushes.DarkRed;
            else blk2.brush = Brushes.Green;
            blockList.Add(blk2);

            // set the check to red if this row is red
            for (int i = blockList.Count - 3; i < blockList.Count; i++)
            {
                // The last three entries are the heel, toe and stem rows, and Count - 4 is their
                // title entry. The first red row turns the title DarkRed and returns at once; if
                // none is red, the title is set Green on every pass and ends Green.
                if (blockList[i].brush == Brushes.DarkRed)
                {
                    blockList[blockList.Count - 4].brush = Brushes.DarkRed;
                    return;
                }

                blockList[blockList.Count - 4].brush = Brushes.Green;
            }

        }

        void DrawShrinkageSummary(ref List<MyBlock> blockList)
        {

        }


        #endregion

    }
}

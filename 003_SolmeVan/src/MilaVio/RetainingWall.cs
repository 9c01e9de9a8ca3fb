/*
 * Builds the retaining-wall report inside the WPF FlowDocument fDoc, using results computed by the
 * Wall object. DrawOutput sizes the page and reader, reruns the load cases and combinations, and
 * optionally runs auto design and copies the chosen bars and spacings back into the input
 * controls. It then clears the document and calls the section builders in a fixed order, so
 * sections appear in that order. Each builder appends its blocks to fDoc and records named blocks
 * in the shared blockList, which DrawOutput returns; a MyBlock may point to a parent header block
 * and carries a pass or fail brush.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Controls;
using Renledex.Foundation;
using System.Windows.Media;


namespace MilaVio
{
    public partial class RetainingWall : UserControl
    {

        /// <summary>
        /// Add unfactored results of the permanent load cases
        /// </summary>
        private void DrawLoadCaseResults(ref List<MyBlock> blockList)
        {
            Table Tbl_LoadCSVLoadCaseResults = new Table();
            int ColAmount = 13;
            for (int i = 0; i < ColAmount; i++)
                Tbl_LoadCSVLoadCaseResults.Columns.Add(new TableColumn());

            Section sHeader = new Section();
            Run runHeader = new Run("Unfactored Load Case Results");
            runHeader.FontWeight = FontWeights.Bold;
            Paragraph paraHeader = new Paragraph(runHeader);
            sHeader.Blocks.Add(paraHeader);

            // Measures the longest expected load label in the document's current font, so the
            // first column fits it with 10 units to spare.
            FormattedText ft = new FormattedText("Concrete Self Weight (DC)", System.Globalization.CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
                new Typeface(fDoc.FontFamily, fDoc.FontStyle, fDoc.FontWeight, fDoc.FontStretch), fDoc.FontSize, Brushes.Black);
            Tbl_LoadCSVLoadCaseResults.Columns[0].Width = new GridLength(ft.Width + 10);

            Tbl_LoadCSVLoadCaseResults.RowGroups.Add(new TableRowGroup());

            Tbl_LoadCSVLoadCaseResults.RowGroups[0].Rows.Add(new TableRow());
            TableRow row = Tbl_LoadCSVLoadCaseResults.RowGroups[0].Rows[0];
            row.Cells.Add(new TableCell(new Paragraph(new Run("Load"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run("Sc"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run("Sf"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run("Om"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run("Bf"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run("Vh"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run("Mh"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run("Nh"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run("Vs"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run("Ms"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run("Ns"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run("Vt"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run("Mt"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run("Nt"))));

            List<Renledex.Foundation.RetainingWall.RW_Results> permanentList = Wall.permanent;
            for (int i = 0; i < permanentList.Count; i++)
            {
                Renledex.Foundation.RetainingWall.RW_Results result = Wall.permanent[i];
                Tbl_LoadCSVLoadCaseResults.RowGroups[0].Rows.Add(new TableRow());
                row = Tbl_LoadCSVLoadCaseResults.RowGroups[0].Rows[i + 1];
                // Rows are shaded by the result index, so the first, third, fifth and later data
                // rows get the grey background and the heading row stays plain.
                if ((i % 2) == 0)
                    row.Background = Brushes.LightGray;
                row.Cells.Add(new TableCell(new Paragraph(new Run(result.label + " (" + LoadType(result.loadType) + ")"))));
                row.Cells.Add(new TableCell(new Paragraph(new Run(result.SL_Resist.ToString("0.00")))));
                row.Cells.Add(new TableCell(new Paragraph(new Run(result.SL_Force.ToString("0.00")))));
                row.Cells.Add(new TableCell(new Paragraph(new Run(result.OT_Moment.ToString("0.00")))));
                row.Cells.Add(new TableCell(new Paragraph(new Run(result.BR_Force.ToString("0.00")))));
                row.Cells.Add(new TableCell(new Paragraph(new Run(result.H_shear[0].ToString("0.00")))));
                row.Cells.Add(new TableCell(new Paragraph(new Run(result.H_moment[0].ToString("0.00")))));
                row.Cells.Add(new TableCell(new Paragraph(new Run(result.H_axial[0].ToString("0.00")))));
                row.Cells.Add(new TableCell(new Paragraph(new Run(result.S_shear[0].ToString("0.00")))));
                row.Cells.Add(new TableCell(new Paragraph(new Run(result.S_moment[0].ToString("0.00")))));
                row.Cells.Add(new TableCell(new Paragraph(new Run(result.S_axial[0].ToString("0.00")))));
                row.Cells.Add(new TableCell(new Paragraph(new Run(result.T_shear[0].ToString("0.00")))));
                row.Cells.Add(new TableCell(new Paragraph(new Run(result.T_moment[0].ToString("0.00")))));
                row.Cells.Add(new TableCell(new Paragraph(new Run(result.T_axial[0].ToString("0.00")))));
            }
            sHeader.Blocks.Add(Tbl_LoadCSVLoadCaseResults);
            fDoc.Blocks.Add(sHeader);
        }

        /// <summary>
        /// Recomputes the wall results, rebuilds the whole report in fDoc and returns the list of
        /// named report blocks. Bearing and Sliding are passed through to Wall.LoadCombinations.
        /// </summary>
        private List<MyBlock> DrawOutput(bool Bearing, bool Sliding)
        {

            // Reserves 660 units of the control width for the other panels and margins, clamped at
            // zero. For example, ActualWidth 1500 gives 860.
            double controlWidth = Math.Max(0, ActualWidth - 20 - 600 - 20);
            fDoc.PageWidth = controlWidth;
            // Caps the page at 816 wide and zooms the reader so the capped page still fills the
            // space. With 860 available, the zoom is 860 / 816 × 100 ≈ 105.4. When the width is
            // 816 or less, the zoom is not changed here.
            if (fDoc.PageWidth > 816)
            {
                fDoc.PageWidth = 816;
                reader.Zoom = (controlWidth / 816.0) * 100.0;
            }

            fDoc.FontSize = 12;

            reader.Width = controlWidth;

            // Both result lists are replaced with new empty ones before the load-case and
            // combination methods run, so each call starts from empty lists.
            Wall.permanent = new List<Renledex.Foundation.RetainingWall.RW_Results>();
            Wall.transient = new List<Renledex.Foundation.RetainingWall.RW_Results>();
            Wall.PermanentLoadCases();
            Wall.SurchargeLoadCases();
            Wall.LoadCombinations(Bearing, Sliding);


            // IsChecked.Value throws if the check box is in its indeterminate (null) state. Auto
            // design writes the spacings and bar choices it selects back into the input controls.
            if (chkSTAutoDesign.IsChecked.Value)
            {
                Wall.STDesign();

                txtFootSTSpacing.Text = Wall.footSTSpacing.ToString();
                txtStemSTSpacing.Text = Wall.stemSTSpacing.ToString();

                SetIndex(cmbFootSTBar, Wall.footSTRein);
                SetIndex(cmbStemSTBar, Wall.stemSTRein);
            }

            if (chkFlexureAutoDesign.IsChecked.Value)
            {
                Wall.FlexureDesign();

                // Flexure design values are multiplied by lenSmallConv before they are shown,
                // while the shrinkage and temperature spacings above are shown as stored.
                txtStemSpacing.Text = (Wall.stemBarSpacing * lenSmallConv).ToString();
                txtStemCover.Text = (Wall.stemBarCover * lenSmallConv).ToString();

                SetIndex(cmbStemBar, Wall.stemRein);

                txtHeelCover.Text = (Wall.footTopBarCover * lenSmallConv).ToString();
                txtHeelSpacing.Text = (Wall.footTopBarSpacing * lenSmallConv).ToString();

                SetIndex(cmbHeelBar, Wall.footTopRein);

                txtToeCover.Text = (Wall.footBotBarCover * lenSmallConv).ToString();
                txtToeSpacing.Text = (Wall.footBotBarSpacing * lenSmallConv).ToString();

                SetIndex(cmbToeBar, Wall.footBotRein);
            }

            // Capacity is computed on every call, after any auto design has run, so it uses
            // whatever bar data Wall holds at this point.
            Wall.FlexureCapacity();


            // Clears the previous report before rebuilding it. The document font is reset here, so
            // any measuring done later by a section builder uses this font.
            fDoc.Blocks.Clear();
            FontFamilyConverter converter = new FontFamilyConverter();
            fDoc.FontFamily = (FontFamily)converter.ConvertFromString("Palatino Linotype");
            List<MyBlock> blockList = new List<MyBlock>();

            // The section builders each append to fDoc, so this call order is the order of
            // sections in the report.
            DrawHeader(ref blockList);

            DrawInputs(ref blockList);

            DrawResistanceFactors(ref blockList);

            DrawHeel(ref blockList);

            DrawToe(ref blockList);

            DrawStem(ref blockList);

            DrawCombinations(ref blockList);

            DrawFlexureSummary(ref blockList);

            DrawShearSummary(ref blockList);
            reader.ViewingMode = FlowDocumentReaderViewingMode.Scroll;
            return blockList;
        }

        /// <summary>
        /// Lists every entry of Wall._resistanceFactors as a two-column row of symbol and value,
        /// then adds the table to fDoc and records it in blockList as a top-level block with no
        /// parent.
        /// </summary>
        private void DrawResistanceFactors(ref List<MyBlock> blockList)
        {
            Table Tbl_GeneralReqFactors = new Table();
            Tbl_GeneralReqFactors.TextAlignment = TextAlignment.Left;
            TableRow row = new TableRow();
            for (int i = 0; i < 2; i++)
                Tbl_GeneralReqFactors.Columns.Add(new TableColumn() { Width = new GridLength(1, GridUnitType.Auto) });

            Tbl_GeneralReqFactors.RowGroups.Add(new TableRowGroup());
            foreach (var item in Wall._resistanceFactors)
            {
                Tbl_GeneralReqFactors.RowGroups[0].Rows.Add(new TableRow());
                row = Tbl_GeneralReqFactors.RowGroups[0].Rows.Last();

                // Each key is split after its third character: the first three characters are the
                // main symbol and the rest becomes the subscript. A key shorter than three
                // characters makes Insert and Substring throw.
                string s = item.Key.Insert(3, " ");

                row.Cells.Add(new TableCell(SubScript(item.Key.Substring(0, 3), item.Key.Substring(3), null)));
                row.Cells.Add(new TableCell(new Paragraph(new Run(item.Value.ToString("0.00")))));
            }

            ColumnSize(Tbl_GeneralReqFactors, 0, 100000, 0, 100000, 0, 10000);

            // The table's Name identifies this block, and AddTitle is applied after the rows are
            // filled.
            Tbl_GeneralReqFactors.Name = "Resistance_Factors";
            AddTitle(Tbl_GeneralReqFactors, "Resistance Factors");

            MyBlock myBlock = new MyBlock(null, Tbl_GeneralReqFactors);
            blockList.Add(myBlock);
            fDoc.Blocks.Add(Tbl_GeneralReqFactors);
        }

        /// <summary>
        /// Builds a shear check table with rows for heel, toe and stem, each showing capacity,
        /// demand and their ratio. The table goes into a left-anchored Figure inside a new section
        /// of fDoc. It then records the title cell as a parent block, followed by one child block
        /// per member coloured by pass or fail.
        /// </summary>
        private void DrawShearSummary(ref List<MyBlock> blockList)
        {
            Table Tbl_ShearDesign = new Table();
            Tbl_ShearDesign.TextAlignment = TextAlignment.Center;

            // Four columns, each one sixth of the page width.
            for (int i = 0; i < 4; i++)
                Tbl_ShearDesign.Columns.Add(new TableColumn() { Width = new GridLength(fDoc.PageWidth / 6) });

            for (int i = 0; i < 4; i++)
                Tbl_ShearDesign.RowGroups.Add(new TableRowGroup());

            //Header
            Tbl_ShearDesign.RowGroups.Add(new TableRowGroup());
            // All rows are added to the first row group; row 0 is the title and row 1 holds the
            // column headings.
            Tbl_ShearDesign.RowGroups[0].Rows.Add(new TableRow());
            TableRow row = Tbl_ShearDesign.RowGroups[0].Rows[0];

            Run Rn_ShearDesignSummary = new Run("Shear Design Summary");
            Rn_ShearDesignSummary.FontWeight = FontWeights.Bold;

            row.Cells.Add(new TableCell(new Paragraph(Rn_ShearDesignSummary)));
            row.Cells[0].ColumnSpan = 2;
            row.Cells[0].TextAlignment = TextAlignment.Left;

            Tbl_ShearDesign.RowGroups.Add(new TableRowGroup());
            Tbl_ShearDesign.RowGroups[0].Rows.Add(new TableRow());
            row = Tbl_ShearDesign.RowGroups[0].Rows[1];

            row.Cells.Add(new TableCell(new Paragraph(new Run("Section"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run("Capacity" + shearUnits))));
            row.Cells.Add(new TableCell(new Paragraph(new Run("Demand" + shearUnits))));
            row.Cells.Add(new TableCell(new Paragraph(new Run("Ratio"))));


            Tbl_ShearDesign.RowGroups[0].Rows.Add(new TableRow());
            row = Tbl_ShearDesign.RowGroups[0].Rows[2];

            row.Cells.Add(new TableCell(new Paragraph(new Run("Heel"))));
            // Index 0 of each shear array is shown as capacity and index 1 as demand, both scaled
            // by shearUnitsConv. The ratio is the absolute value of capacity / demand on the
            // unscaled values.
            row.Cells.Add(new TableCell(new Paragraph(new Run((Wall.heelShear[0] * shearUnitsConv).ToString("0.00")))));
            row.Cells.Add(new TableCell(new Paragraph(new Run((Wall.heelShear[1] * shearUnitsConv).ToString("0.00")))));
            row.Cells.Add(new TableCell(new Paragraph(new Run(Math.Abs(Wall.heelShear[0] / Wall.heelShear[1]).ToString("0.00")))));
            row.Background = Brushes.LightGray;

            Tbl_ShearDesign.RowGroups[0].Rows.Add(new TableRow());
            row = Tbl_ShearDesign.RowGroups[0].Rows[3];

            row.Cells.Add(new TableCell(new Paragraph(new Run("Toe"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run((Wall.toeShear[0] * shearUnitsConv).ToString("0.00")))));
            row.Cells.Add(new TableCell(new Paragraph(new Run((Wall.toeShear[1] * shearUnitsConv).ToString("0.00")))));
            row.Cells.Add(new TableCell(new Paragraph(new Run(Math.Abs(Wall.toeShear[0] / Wall.toeShear[1]).ToString("0.00")))));

            Tbl_ShearDesign.RowGroups[0].Rows.Add(new TableRow());
            row = Tbl_ShearDesign.RowGroups[0].Rows[4];

            row.Cells.Add(new TableCell(new Paragraph(new Run("Stem"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run((Wall.stemShear[0] * shearUnitsConv).ToString("0.00")))));
            row.Cells.Add(new TableCell(new Paragraph(new Run((Wall.stemShear[1] * shearUnitsConv).ToString("0.00")))));
            row.Cells.Add(new TableCell(new Paragraph(new Run(Math.Abs(Wall.stemShear[0] / Wall.stemShear[1]).ToString("0.00")))));
            row.Background = Brushes.LightGray;

            // CanDelayPlacement = false keeps the figure at its position in the flow instead of
            // letting the layout move it later.
            Figure fig = new Figure();
            fig.Padding = new Thickness(0);
            fig.HorizontalAnchor = FigureHorizontalAnchor.ColumnLeft;
            fig.CanDelayPlacement = false;
            fig.Blocks.Add(Tbl_ShearDesign);

            Section sec = new Section();
            sec.Blocks.Add(new Paragraph(fig));
            fDoc.Blocks.Add(sec);

            // The title cell's first block becomes the parent for the three member blocks that
            // follow.
            Block bHeader = Tbl_ShearDesign.RowGroups[0].Rows[0].Cells[0].Blocks.First();
            bHeader.Name = "Shear_Design";

            MyBlock headerBlock = new MyBlock(null, bHeader);
            blockList.Add(headerBlock);

            Block blockHead = Tbl_ShearDesign.RowGroups[0].Rows[2].Cells[0].Blocks.First();
            blockHead.Name = "Heel";
            MyBlock myBlock = new MyBlock(headerBlock, blockHead);
            // A ratio below 1 (capacity less than demand) is marked dark red, and 1 or more is
            // marked green. For example, 50 / 40 = 1.25 is green and 50 / 60 ≈ 0.83 is dark red.
            if (Math.Abs(Wall.heelShear[0] / Wall.heelShear[1]) < 1)
                myBlock.brush = Brushes.DarkRed;
            else
                myBlock.brush = Brushes.Green;
            blockList.Add(myBlock);

            blockHead = Tbl_ShearDesign.RowGroups[0].Rows[3].Cells[0].Blocks.First();
            blockHead.Name = "Toe";
            myBlock = new MyBlock(headerBlock, blockHead);
            if (Math.Abs(Wall.toeShear[0] / Wall.toeShear[1]) < 1)
                myBlock.brush = Brushes.DarkRed;
            else
                myBlock.brush = Brushes.Green;
            blockList.Add(myBlock);

            blockHead = Tbl_ShearDesign.RowGroups[0].Rows[4].Cells[0].Blocks.First();
            blockHead.Name = "Stem";
            myBlock = new MyBlock(headerBlock, blockHead);
            if (Math.Abs(Wall.stemShear[0] / Wall.stemShear[1]) < 1)
                myBlock.brush = Brushes.DarkRed;
            else
                myBlock.brush = Brushes.Green;
            blockList.Add(myBlock);

            // Scans the three member blocks just added; blockList.Count - 4 is the header added
            // before them. The header is set green at each passing member until the first failure
            // sets it dark red and stops the scan. For example, green heel then red toe gives a
            // dark red header. This depends on exactly three blocks having been added after the
            // header.
            for (int i = blockList.Count - 3; i < blockList.Count; i++)
            {
                if (blockList[i].brush == Brushes.DarkRed)
                {
                    blockList[blockList.Count - 4].brush = Brushes.DarkRed;
                    break;
                }
                else
                    blockList[blockList.Count - 4].brush = Brushes.Green;
            }


        }
        private void DrawShrinkageSummary(ref List<MyBlock> blockList)
        {

        }
    }
}

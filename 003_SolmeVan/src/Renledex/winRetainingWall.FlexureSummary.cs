/*
 * Builds the flexure part of a retaining-wall report in the window's flow document `fDoc`.
 * `DrawFlexureSummary` reads capacities and moment demands from `Wall` and scales them by the
 * window's unit conversion factors. It lays them out as a table and appends that table to `fDoc`.
 * It also pushes four colored entries onto the caller's list: a title entry, then one child for
 * each of heel, toe and stem. The closing loop of that method assumes those four are the last
 * items in the list. `DrawHeader` appends a single paragraph holding the name, date and
 * description typed into the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using static MilaVio.RetainingWall;

namespace Renledex
{
    /// <summary>
    /// Interaction logic for winRetainingWall.xaml
    /// </summary>
    public partial class winRetainingWall : Window, Renledex.Interfaces.INotifyPropertyChanged, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Each data row shows capacity (phi*Mn), demand (Mu) and the ratio |capacity/demand|, and
        /// a check fails when that ratio is below 1. Green or DarkRed brushes on the added entries
        /// record pass or fail.
        /// </summary>
        private void DrawFlexureSummary(ref List<MyBlock> blockList)
        {
            Table t = new Table();
            t.TextAlignment = TextAlignment.Center;
            for (int i = 0; i < 7; i++)
            {
                t.Columns.Add(new TableColumn());
            }

            // Row groups are used as 0 title, 1 column headings, 2 heel, 3 toe and 4 stem; shading
            // groups 2 and 4 leaves the toe group unshaded between them.
            for (int i = 0; i < 5; i++)
            {
                t.RowGroups.Add(new TableRowGroup());
            }

            t.RowGroups[0].Rows.Add(new TableRow());

            TableRow tr = t.RowGroups[0].Rows[0];


            Run r = new Run("Flexure Design Summary");
            r.FontWeight = FontWeights.Bold;

            tr.Cells.Add(new TableCell(new Paragraph(r)));
            tr.Cells[0].ColumnSpan = 2;
            tr.Cells[0].TextAlignment = TextAlignment.Left;


            t.RowGroups[1].Rows.Add(new TableRow());
            tr = t.RowGroups[1].Rows[0];
            tr.Cells.Add(new TableCell(new Paragraph(new Run("Section"))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run("Location"))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run("Bar"))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run("Bar Spacing" + lenSmall))));

            // The steel-area heading is assembled piecewise so the subscript and the squared
            // small-length unit render properly, e.g. As (small² / large).
            Paragraph p = SubScript("A", "s");
            p.Inlines.Add(new Run("(" + lenSmall));
            p.Inlines.Add(SuperScript("2"));
            p.Inlines.Add(new Run("/" + lenLarge + ")"));

            tr.Cells.Add(new TableCell(p));
            tr.Cells.Add(new TableCell(SubScript("phi*M", "n", momentUnits + "")));
            tr.Cells.Add(new TableCell(SubScript("M", "u", momentUnits + "")));
            tr.Cells.Add(new TableCell(new Paragraph(new Run("Ratio"))));

            t.RowGroups[2].Background = System.Windows.Media.Brushes.LightGray;
            t.RowGroups[4].Background = System.Windows.Media.Brushes.LightGray;

            #region Heel
            t.RowGroups[2].Rows.Add(new TableRow());
            t.RowGroups[2].Rows.Add(new TableRow());
            tr = t.RowGroups[2].Rows[0];
            // The section label spans both rows, and a top margin of 0.9 times the font size
            // pushes its text down toward the middle of the two-row block.
            tr.Cells.Add(new TableCell(new Paragraph(new Run("Heel")) { Margin = new Thickness(0, 0.90 * tr.FontSize, 0, 0) }));
            tr.Cells[0].RowSpan = 2;
            tr.Cells.Add(new TableCell(new Paragraph(new Run("Top"))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(Wall.footTopRein + ""))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(Wall.footTopBarSpacing * lenSmallConv + ""))));
            // The bar area over its spacing gives the steel per foot, converted as an area (small
            // length squared) per large length for display.
            tr.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footTopRein.Area() * 12 / Wall.footTopBarSpacing * lenSmallConv * lenSmallConv / lenLargeConv).ToString("0.00")))));
            double tmp = Wall.heelFlexure[0] * momentUnitsConv;
            tr.Cells.Add(new TableCell(new Paragraph(new Run(tmp.ToString("0.00")))));
            // The top face takes only negative demand from `_internal[2,0,0]`; a zero or positive
            // value is shown as 0.
            tr.Cells.Add(new TableCell(new Paragraph(new Run(((Wall._internal[2, 0, 0] * momentUnitsConv < 0) ? Wall._internal[2, 0, 0] * momentUnitsConv : 0).ToString("0.00")))));
            // Dividing a double by a zero demand yields Infinity, or NaN when the capacity is also
            // 0, and neither compares below 1, so a face with no demand passes. Example: capacity
            // 12.5 and demand -10 give a ratio of 1.25.
            tr.Cells.Add(new TableCell(new Paragraph(new Run(System.Math.Abs(tmp / ((Wall._internal[2, 0, 0] * momentUnitsConv < 0) ? Wall._internal[2, 0, 0] * momentUnitsConv : 0)).ToString("0.00")))));
            // The flag recomputes the same ratio shown in the cell above; values below 1 mark a
            // failure.
            bool heelTopFailFlexure = System.Math.Abs(tmp / ((Wall._internal[2, 0, 0] * momentUnitsConv < 0) ? Wall._internal[2, 0, 0] * momentUnitsConv : 0)) < 1;

            tr = t.RowGroups[2].Rows[1];
            tr.Cells.Add(new TableCell(new Paragraph(new Run("Bot"))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(Wall.footBotRein + ""))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(Wall.footBotBarSpacing * lenSmallConv + ""))));
            // Example: a bar area of 0.44 at spacing 6 gives 0.44 * 12 / 6 = 0.88 before the unit
            // factors are applied.
            tr.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footBotRein.Area() * 12 / Wall.footBotBarSpacing * lenSmallConv * lenSmallConv / lenLargeConv).ToString("0.00")))));
            tmp = Wall.heelFlexure[1] * momentUnitsConv;
            tr.Cells.Add(new TableCell(new Paragraph(new Run(tmp.ToString("0.00")))));
            // The bottom face takes only positive demand from `_internal[2,1,0]`; a zero or
            // negative value is shown as 0 and passes.
            tr.Cells.Add(new TableCell(new Paragraph(new Run(((Wall._internal[2, 1, 0] * momentUnitsConv > 0) ? Wall._internal[2, 1, 0] * momentUnitsConv : 0).ToString("0.00")))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(System.Math.Abs(tmp / ((Wall._internal[2, 1, 0] * momentUnitsConv > 0) ? Wall._internal[2, 1, 0] * momentUnitsConv : 0)).ToString("0.00")))));
            bool heelBotFailFlexure = System.Math.Abs(tmp / ((Wall._internal[2, 1, 0] * momentUnitsConv > 0) ? Wall._internal[2, 1, 0] * momentUnitsConv : 0)) < 1;

            // The title cell's first block becomes the root entry, which has no parent; later
            // entries hang beneath it.
            Block b = t.RowGroups[0].Rows[0].Cells[0].Blocks.First();
            b.Name = "Flexure_Design";
            MyBlock titleBlock = new MyBlock(null, b);
            blockList.Add(titleBlock);


            b = t.RowGroups[1].Rows[0].Cells[0].Blocks.First();
            b.Name = "Heel";
            MyBlock mb = new MyBlock(titleBlock, b);
            // The entry is red if either face fails; both flags are already computed, so the
            // non-short-circuit `|` costs nothing extra.
            if (heelTopFailFlexure | heelBotFailFlexure) mb.brush = System.Windows.Media.Brushes.DarkRed;
            else mb.brush = System.Windows.Media.Brushes.Green;
            blockList.Add(mb);
            #endregion

            #region Toe
            t.RowGroups[3].Rows.Add(new TableRow());
            t.RowGroups[3].Rows.Add(new TableRow());
            tr = t.RowGroups[3].Rows[0];
            tr.Cells.Add(new TableCell(new Paragraph(new Run("Toe")) { Margin = new Thickness(0, 0.90 * tr.FontSize, 0, 0) }));
            tr.Cells[0].RowSpan = 2;
            tr.Cells.Add(new TableCell(new Paragraph(new Run("Top"))));
            // The toe rows reuse the same footing top and bottom bars and spacings as the heel.
            // Only the capacities (`toeFlexure`) and the demand index 5 differ.
            tr.Cells.Add(new TableCell(new Paragraph(new Run(Wall.footTopRein + ""))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(Wall.footTopBarSpacing * lenSmallConv + ""))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footTopRein.Area() * 12 / Wall.footTopBarSpacing * lenSmallConv * lenSmallConv / lenLargeConv).ToString("0.00")))));
            tmp = Wall.toeFlexure[0] * momentUnitsConv;
            tr.Cells.Add(new TableCell(new Paragraph(new Run(tmp.ToString("0.00")))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(((Wall._internal[5, 0, 0] * momentUnitsConv < 0) ? Wall._internal[5, 0, 0] * momentUnitsConv : 0).ToString("0.00")))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(System.Math.Abs(tmp / ((Wall._internal[5, 0, 0] * momentUnitsConv < 0) ? Wall._internal[5, 0, 0] * momentUnitsConv : 0)).ToString("0.00")))));
            bool toeTopFailFlexure = System.Math.Abs(tmp / ((Wall._internal[5, 0, 0] * momentUnitsConv < 0) ? Wall._internal[5, 0, 0] * momentUnitsConv : 0)) < 1;

            tr = t.RowGroups[3].Rows[1];
            tr.Cells.Add(new TableCell(new Paragraph(new Run("Bot"))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(Wall.footBotRein + ""))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(Wall.footBotBarSpacing * lenSmallConv + ""))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footBotRein.Area() * 12 / Wall.footBotBarSpacing * lenSmallConv * lenSmallConv / lenLargeConv).ToString("0.00")))));
            tmp = Wall.toeFlexure[1] * momentUnitsConv;
            tr.Cells.Add(new TableCell(new Paragraph(new Run(tmp.ToString("0.00")))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(((Wall._internal[5, 1, 0] * momentUnitsConv > 0) ? Wall._internal[5, 1, 0] * momentUnitsConv : 0).ToString("0.00")))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(System.Math.Abs(tmp / ((Wall._internal[5, 1, 0] * momentUnitsConv > 0) ? Wall._internal[5, 1, 0] * momentUnitsConv : 0)).ToString("0.00")))));
            bool toeBotFailFlexure = System.Math.Abs(tmp / ((Wall._internal[5, 1, 0] * momentUnitsConv > 0) ? Wall._internal[5, 1, 0] * momentUnitsConv : 0)) < 1;

            b = t.RowGroups[2].Rows[0].Cells[0].Blocks.First();
            b.Name = "Toe";
            mb = new MyBlock(titleBlock, b);
            if (toeTopFailFlexure | toeBotFailFlexure) mb.brush = System.Windows.Media.Brushes.DarkRed;
            else mb.brush = System.Windows.Media.Brushes.Green;
            blockList.Add(mb);
            #endregion

            #region Stem
            t.RowGroups[4].Rows.Add(new TableRow());
            tr = t.RowGroups[4].Rows[0];
            tr.Cells.Add(new TableCell(new Paragraph(new Run("Stem"))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run("Right"))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(Wall.stemRein + ""))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(Wall.stemBarSpacing * lenSmallConv + ""))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run((Wall.stemRein.Area() * 12 / Wall.stemBarSpacing * lenSmallConv * lenSmallConv / lenLargeConv).ToString("0.00")))));
            tmp = Wall.stemFlexure[0] * momentUnitsConv;
            tr.Cells.Add(new TableCell(new Paragraph(new Run(tmp.ToString("0.00")))));
            // The single stem row displays only the positive demand `_internal[8,1,0]` against
            // `stemFlexure[0]`.
            tr.Cells.Add(new TableCell(new Paragraph(new Run(((Wall._internal[8, 1, 0] * momentUnitsConv > 0) ? Wall._internal[8, 1, 0] * momentUnitsConv : 0).ToString("0.00")))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(System.Math.Abs(tmp / ((Wall._internal[8, 1, 0] * momentUnitsConv > 0) ? Wall._internal[8, 1, 0] * momentUnitsConv : 0)).ToString("0.00")))));

            b = t.RowGroups[3].Rows[0].Cells[0].Blocks.First();
            b.Name = "Stem";
            mb = new MyBlock(titleBlock, b);
            // The check uses raw, unconverted values. It also tests `stemFlexure[1]` against the
            // negative demand `_internal[8,0,0]`, which has no table row, so the stem can turn red
            // while its displayed ratio is at least 1.
            if (System.Math.Abs(Wall.stemFlexure[0] / ((Wall._internal[8, 1, 0] > 0) ? Wall._internal[8, 1, 0] : 0)) < 1
                | System.Math.Abs(Wall.stemFlexure[1] / ((Wall._internal[8, 0, 0] < 0) ? Wall._internal[8, 0, 0] : 0)) < 1) mb.brush = System.Windows.Media.Brushes.DarkRed;
            else mb.brush = System.Windows.Media.Brushes.Green;
            blockList.Add(mb);
            #endregion

            Figure fig = new Figure();
            fig.Padding = new Thickness(0);
            // With `CanDelayPlacement` false, the figure must sit where it occurs in the content
            // rather than be deferred to a later column or page.
            fig.CanDelayPlacement = false;
            fig.Blocks.Add(t);
            var s = new System.Windows.Documents.Section();
            s.Blocks.Add(new Paragraph(fig));
            fDoc.Blocks.Add(s);

            // The last four list entries are the ones added here: the title at Count-4, followed
            // by heel, toe and stem. The loop stops at the first DarkRed child and marks the title
            // DarkRed; otherwise each pass leaves it Green. This only holds while the method adds
            // exactly four entries in that order.
            for (int i = blockList.Count - 3; i < blockList.Count; i++)
            {
                if (blockList[i].brush == System.Windows.Media.Brushes.DarkRed)
                {
                    blockList[blockList.Count - 4].brush = System.Windows.Media.Brushes.DarkRed;
                    break;
                }
                blockList[blockList.Count - 4].brush = System.Windows.Media.Brushes.Green;
            }
        }

        /// <summary>
        /// Writes one paragraph with bold labels. Line breaks come from "\n" inside the runs rather
        /// than from separate paragraphs.
        /// </summary>
        private void DrawHeader(ref List<MyBlock> blockList)
        {
            Paragraph p = new Paragraph();
            Run r = new Run("Name: ");
            r.FontWeight = FontWeights.Bold;
            p.Inlines.Add(r);
            r = new Run(txtName.Text);
            p.Inlines.Add(r);
            fDoc.Blocks.Add(p);

            // The paragraph is already in `fDoc`, but inlines appended to the same object still
            // appear in the document.
            r = new Run("\nDate: ");
            r.FontWeight = FontWeights.Bold;
            p.Inlines.Add(r);
            r = new Run(Date.Text);
            p.Inlines.Add(r);

            r = new Run("\nDescription: ");
            r.FontWeight = FontWeights.Bold;
            p.Inlines.Add(r);
            r = new Run(txtDescription.Text);
            p.Inlines.Add(r);
        }

    }
}

/*
 * Builds the inputs and reinforcement-summary sections of the report as tables in the flow
 * document fDoc. DrawInputs reads each value from Wall, scales it by a unit factor and adds a
 * one-line cell for it. Lengths go through FeetToString; other values are formatted with ToString.
 * An outer two-column table holds a physical-dimensions sub-table and a material-properties
 * sub-table. A second outer table holds stem and footing reinforcement grids. Both outer tables
 * are appended to fDoc.Blocks, and MyBlock entries recording each section under one shared parent
 * are appended to the caller's list.
 */
using Renledex.Foundation;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Annotations;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using static MilaVio.RetainingWall;

namespace Renledex
{
    /// <summary>
    /// Interaction logic for winRetainingWall.xaml
    /// </summary>
    public partial class winRetainingWall : Window, Interfaces.INotifyPropertyChanged
    {
        /// <summary>
        /// Appends exactly four MyBlock entries to blockList: the root paragraph, then the two
        /// input sub-tables and the reinforcement table, all as children of that root. The list is
        /// only added to, never cleared. Calling the method twice therefore duplicates both the
        /// list entries and the tables in fDoc.
        /// </summary>
        void DrawInputs(ref List<MyBlock> blockList)
        {
            Table table = new Table();
            //page Width/4 for left column, 3/4 for right column.
            table.Columns.Add(new TableColumn() { Width = new GridLength(fDoc.PageWidth / 4) });
            table.Columns.Add(new TableColumn() { Width = new GridLength(3 * fDoc.PageWidth / 4) });
            // The outer table has one row group with one row, and each sub-table goes into its own
            // cell of that row, so the row's two cells line up with the two columns.
            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());


            //add in the physical dimensions

            Table table2 = new Table();
            table2.Columns.Add(new TableColumn());
            table2.RowGroups.Add(new TableRowGroup());
            table2.RowGroups[0].Rows.Add(new TableRow());
            // index always points at the next row to fetch, and each row is added just before
            // Rows[index++] reads it. For example, after the first Add the count is 1, so Rows[0]
            // is returned and index becomes 1; reading without the Add first would go past the
            // end.
            int index = 0;
            TableRow tr = table2.RowGroups[0].Rows[index++];

            tr.Cells.Add(
            new TableCell(
            new Paragraph(
                 new Run("Stem Height: " + FeetToString(Wall.heightStem * lenLargeConv))
            )));
            // The first block of the first cell is the stem-height paragraph. Naming it and
            // wrapping it in a MyBlock with a null parent makes it the root under which every
            // later section is registered.
            Block stemBlock = tr.Cells[0].Blocks.First();
            stemBlock.Name = "Inputs";
            MyBlock blockParent = new MyBlock(null, stemBlock);
            blockList.Add(blockParent);


            // Each following dimension repeats the same pattern: add a row, fetch it by index,
            // give it one cell holding a single paragraph.
            table2.RowGroups[0].Rows.Add(new TableRow());
            tr = table2.RowGroups[0].Rows[index++];
            tr.Cells.Add(
              new TableCell(
                new Paragraph(
                    new Run("Stem Thickness: " + FeetToString(Wall.thicknessStem * lenLargeConv))
                    )
              ));
            table2.RowGroups[0].Rows.Add(new TableRow());

            tr = table2.RowGroups[0].Rows[index++];
            tr.Cells.Add(
              new TableCell(
                new Paragraph(
                    new Run("Change in Toe: " + FeetToString(Wall.DeltaToe * lenLargeConv))
                    )
              ));
            table2.RowGroups[0].Rows.Add(new TableRow());

            tr = table2.RowGroups[0].Rows[index++];
            tr.Cells.Add(
              new TableCell(
                new Paragraph(
                    new Run("Change in Heel: " + FeetToString(Wall.DeltaHeel * lenLargeConv))
                    )
              ));
            table2.RowGroups[0].Rows.Add(new TableRow());

            tr = table2.RowGroups[0].Rows[index++];
            tr.Cells.Add(
              new TableCell(
                new Paragraph(
                    new Run("Footing Thickness: " + FeetToString(Wall.thicknessFoot * lenLargeConv))
                    )
              ));
            table2.RowGroups[0].Rows.Add(new TableRow());

            tr = table2.RowGroups[0].Rows[index++];
            tr.Cells.Add(
              new TableCell(
                new Paragraph(
                    new Run("Toe Length: " + FeetToString(Wall.lengthToe * lenLargeConv))
                    )
              ));
            table2.RowGroups[0].Rows.Add(new TableRow());

            tr = table2.RowGroups[0].Rows[index++];
            tr.Cells.Add(
              new TableCell(
                new Paragraph(
                    new Run("Heel Length: " + FeetToString(Wall.lengthHeel * lenLargeConv))
                    )
              ));

            table2.RowGroups[0].Rows.Add(new TableRow());

            tr = table2.RowGroups[0].Rows[index++];
            tr.Cells.Add(
              new TableCell(
                new Paragraph(
                    new Run("Backfill Depth: " + FeetToString(Wall.depthBackfill * lenLargeConv))
                    )
              ));
            table2.RowGroups[0].Rows.Add(new TableRow());

            tr = table2.RowGroups[0].Rows[index++];
            // Slope is not unit-converted and is shown as degrees with two decimals, so 18.4
            // prints as "18.40 deg".
            tr.Cells.Add(
              new TableCell(
                new Paragraph(
                    new Run("Backfill Slope: " + Wall.slopeBackfill.ToString("0.00") + " deg")
                    )
              ));
            table2.RowGroups[0].Rows.Add(new TableRow());

            tr = table2.RowGroups[0].Rows[index++];
            tr.Cells.Add(
              new TableCell(
                new Paragraph(
                    new Run("Wall Length: " + FeetToString(Wall.lengthWall * lenLargeConv))
                    )
              ));
            table2.Name = "Physical_Dimensions";

            // The row range passed to ColumnSize ends at Count - 2. With the ten dimension rows
            // added above, that is 8, which leaves out the last (wall length) row.
            ColumnSize(table2, 0, 10000, 0, table2.RowGroups[0].Rows.Count - 2, 0, 10000);
            AddTitle(table2, "Phyiscal Dimenions");

            // The first cell added to the outer row falls in the left column, a quarter of the
            // page width.
            table.RowGroups[0].Rows[0].Cells.Add(new TableCell(table2));
            // Registers the dimensions table as a child of the root paragraph entry.
            MyBlock physicalPar = new MyBlock(blockParent, table2);
            blockList.Add(physicalPar);
            //add in the material properties

            Table table3 = new Table();
            // Only this material table copies the document font size; the dimensions table keeps
            // its default.
            table3.FontSize = fDoc.FontSize;
            table3.Columns.Add(new TableColumn());
            table3.RowGroups.Add(new TableRowGroup());
            // A separate counter is used because this table's rows start from zero again.
            int index2 = 0;
            table3.RowGroups[0].Rows.Add(new TableRow());
            TableRow materialTR = table3.RowGroups[0].Rows[index2++];

            // Concrete weight is scaled by weightConv and labelled with the weight unit string;
            // pressures below use preSmallConv and preSmall instead.
            materialTR.Cells.Add(
              new TableCell(
                  new Paragraph(
                     new Run("Concrete Weight: " + (Wall.wc * (weightConv)).ToString("0.00") + " " + weight)
                     )
              ));
            table3.RowGroups[0].Rows.Add(new TableRow());
            materialTR = table3.RowGroups[0].Rows[index2++];

            materialTR.Cells.Add(
             new TableCell(
                 new Paragraph(
                    new Run("Ec: " + (Wall.Ec * preSmallConv).ToString("0.00") + " " + preSmall)
                    )
             ));


            table3.RowGroups[0].Rows.Add(new TableRow());
            materialTR = table3.RowGroups[0].Rows[index2++];
            materialTR.Cells.Add(
             new TableCell(
                 new Paragraph(
                    new Run("f'c: " + (Wall.fc * preSmallConv).ToString("0.00") + " " + preSmall)
                    )
             ));
            table3.RowGroups[0].Rows.Add(new TableRow());
            materialTR = table3.RowGroups[0].Rows[index2++];
            materialTR.Cells.Add(
              new TableCell(
                  new Paragraph(
                     new Run("Soil-Wall Friction: " + Wall.delta.ToString("0.00") + " deg")
                     )
              ));

            // The sliding friction angle is printed as stored, with no conversion.
            table3.RowGroups[0].Rows.Add(new TableRow());
            materialTR = table3.RowGroups[0].Rows[index2++];
            materialTR.Cells.Add(
              new TableCell(
                  new Paragraph(
                     new Run("Sliding Friction: " + Wall.SlidingFrictionAngle.ToString("0.00") + " deg")
                     )
              ));


            table3.RowGroups[0].Rows.Add(new TableRow());
            materialTR = table3.RowGroups[0].Rows[index2++];
            // soilProps is cast to Material.AbstractMaterial to reach unitWeight. If the object is
            // not of that type, the cast throws InvalidCastException and no document is built.
            materialTR.Cells.Add(
              new TableCell(
                  new Paragraph(
                     new Run("Backfill Weight: " + (((Material.AbstractMaterial)Wall.backFill.soilProps).unitWeight * weightConv).ToString("0.00") + " " + weight)
                     )
              ));


            table3.RowGroups[0].Rows.Add(new TableRow());
            materialTR = table3.RowGroups[0].Rows[index2++];
            // 57.29577951308232 is 180/π, so phi is taken in radians and shown in degrees; 0.5236
            // rad prints as "30.00 deg".
            materialTR.Cells.Add(
              new TableCell(
                  new Paragraph(
                     new Run("Backfill Friction: " + (57.29577951308232 * Wall.backFill.soilProps.phi).ToString("0.00") + " deg")
                     )
              ));
            // The equivalent-fluid row exists only for that lateral theory, so the table has ten
            // rows or nine. index2 stays in step because it is only incremented when a row is
            // actually added.
            if (Wall.lateralBackfillTheory == RetainingWall.LateralEarthTheory.EquivFluid)
            {
                table3.RowGroups[0].Rows.Add(new TableRow());
                materialTR = table3.RowGroups[0].Rows[index2++];
                // Unlike the other weight rows, this unit label comes from
                // ProjectInfo.DensitySmall_Str, wrapped in parentheses.
                materialTR.Cells.Add(
                  new TableCell(
                      new Paragraph(
                         new Run("Eq. Fl: " + (Wall.EquivFluid * weightConv).ToString("0.00") + string.Format(" ({0})",ProjectInfo.DensitySmall_Str))
                         )
                  ));
            }


            table3.RowGroups[0].Rows.Add(new TableRow());
            materialTR = table3.RowGroups[0].Rows[index2++];
            materialTR.Cells.Add(
              new TableCell(
                  new Paragraph(
                     new Run("Es: " + (Wall.Es * preSmallConv).ToString("0.00") + " " + preSmall)
                     )
              ));
            table3.RowGroups[0].Rows.Add(new TableRow());
            materialTR = table3.RowGroups[0].Rows[index2++];
            materialTR.Cells.Add(
              new TableCell(
                  new Paragraph(
                     new Run("fy: " + (Wall.fy * preSmallConv).ToString("0.00") + " " + preSmall)
                     )
              ));
            table3.Name = "Material_Properties";
            // No ColumnSize call is made for the material table before its title is added.
            AddTitle(table3, "Material Properties");


            // The second cell puts the material table in the right column, three quarters of the
            // page width.
            table.RowGroups[0].Rows[0].Cells.Add(new TableCell(table3));
            // The variable is reused for a new entry; the earlier entry is already in the list, so
            // it is not lost.
            physicalPar = new MyBlock(blockParent, table3);
            blockList.Add(physicalPar);
            AddTitle(table, "Inputs");

            // Appending the finished outer table here places the inputs section ahead of the
            // reinforcement summary in the document.
            fDoc.Blocks.Add(table);




            //add in the Reinforcement Summary
            table = new Table();
            // These widths sum to 60% of the page. A page width of 816 gives columns of 204 and
            // 285.6.
            table.Columns.Add(new TableColumn() { Width = new GridLength(fDoc.PageWidth * 0.25) });
            table.Columns.Add(new TableColumn() { Width = new GridLength(fDoc.PageWidth * 0.35) });
            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups[0].Rows.Add(new TableRow());

            // The stem grid has three columns: row label, flexure bar, and
            // shrinkage-and-temperature (S&T) bar.
            table2 = new Table();
            table2.Columns.Add(new TableColumn());
            table2.Columns.Add(new TableColumn());
            table2.Columns.Add(new TableColumn());

            table2.RowGroups.Add(new TableRowGroup());
            table2.RowGroups[0].Rows.Add(new TableRow());
            // Rows.Last() replaces the index counter; because every Add is followed straight away
            // by Last(), it always returns the row just added.
            TableRow cTR = table2.RowGroups[0].Rows.Last();
            cTR.Cells.Add(new TableCell());
            cTR.Cells.Add(new TableCell(new Paragraph(new Run("Flexure"))));
            cTR.Cells.Add(new TableCell(new Paragraph(new Run("S&T"))));
            // The header and spacing rows are shaded, so the shading alternates with the unshaded
            // bar and cover rows.
            cTR.Background = Brushes.LightGray;
            table2.RowGroups[0].Rows.Add(new TableRow());
            cTR = table2.RowGroups[0].Rows.Last();
            cTR.Cells.Add(new TableCell(new Paragraph(new Run("Bar"))));
            cTR.Cells.Add(new TableCell(new Paragraph(new Run(Wall.stemRein.ToString()))));
            cTR.Cells.Add(new TableCell(new Paragraph(new Run(Wall.stemSTRein.ToString()))));
            table2.RowGroups[0].Rows.Add(new TableRow());
            cTR = table2.RowGroups[0].Rows.Last();
            cTR.Cells.Add(new TableCell(new Paragraph(new Run("Spacing " + lenSmall))));
            // Spacings use ToString() with no format string, so they show every digit rather than
            // two decimals.
            cTR.Cells.Add(new TableCell(new Paragraph(new Run((Wall.stemBarSpacing * lenSmallConv).ToString()))));
            cTR.Cells.Add(new TableCell(new Paragraph(new Run((Wall.stemSTSpacing * lenSmallConv).ToString()))));
            cTR.Background = Brushes.LightGray;
            table2.RowGroups[0].Rows.Add(new TableRow());
            cTR = table2.RowGroups[0].Rows.Last();
            cTR.Cells.Add(new TableCell(new Paragraph(new Run("Cover " + lenSmall))));
            cTR.Cells.Add(new TableCell(new Paragraph(new Run((Wall.stemBarCover * lenSmallConv).ToString()))));
            // Both the flexure and S&T cells of the cover row display stemBarCover.
            cTR.Cells.Add(new TableCell(new Paragraph(new Run((Wall.stemBarCover * lenSmallConv).ToString()))));

            // Only the row arguments differ from the dimensions call, here given as 0 to 100000
            // rather than stopping at Count - 2.
            ColumnSize(table2, 0, 100000, 0, 100000, 0, 10000);
            AddTitle(table2, "Stem");


            table.RowGroups[0].Rows[0].Cells.Add(new TableCell(table2));
            // The footing grid has four columns because the footing reports top flexure, bottom
            // flexure and S&T bars.
            table2 = new Table();
            table2.RowGroups.Add(new TableRowGroup());
            table2.Columns.Add(new TableColumn());
            table2.Columns.Add(new TableColumn());
            table2.Columns.Add(new TableColumn());
            table2.Columns.Add(new TableColumn());



            table2.RowGroups[0].Rows.Add(new TableRow());
            cTR = table2.RowGroups[0].Rows.Last();
            cTR.Cells.Add(new TableCell());
            cTR.Cells.Add(new TableCell(new Paragraph(new Run("Flexure Top"))));
            cTR.Cells.Add(new TableCell(new Paragraph(new Run("Flexure Bot"))));
            cTR.Cells.Add(new TableCell(new Paragraph(new Run("S&T"))));
            cTR.Background = Brushes.LightGray;
            table2.RowGroups[0].Rows.Add(new TableRow());
            cTR = table2.RowGroups[0].Rows.Last();
            cTR.Cells.Add(new TableCell(new Paragraph(new Run("Bar"))));
            cTR.Cells.Add(new TableCell(new Paragraph(new Run(Wall.footTopRein.ToString()))));
            cTR.Cells.Add(new TableCell(new Paragraph(new Run(Wall.footBotRein.ToString()))));
            cTR.Cells.Add(new TableCell(new Paragraph(new Run(Wall.footSTRein.ToString()))));
            table2.RowGroups[0].Rows.Add(new TableRow());
            cTR = table2.RowGroups[0].Rows.Last();
            cTR.Cells.Add(new TableCell(new Paragraph(new Run("Spacing " + lenSmall))));
            cTR.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footTopBarSpacing * lenSmallConv).ToString()))));
            cTR.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footBotBarSpacing * lenSmallConv).ToString()))));
            cTR.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footSTSpacing * lenSmallConv).ToString()))));
            cTR.Background = Brushes.LightGray;
            table2.RowGroups[0].Rows.Add(new TableRow());
            cTR = table2.RowGroups[0].Rows.Last();
            cTR.Cells.Add(new TableCell(new Paragraph(new Run("Cover " + lenSmall))));
            cTR.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footTopBarCover * lenSmallConv).ToString()))));
            cTR.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footBotBarCover * lenSmallConv).ToString()))));
            // The S&T cover cell displays footBotBarCover, the same value as the bottom-flexure
            // column.
            cTR.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footBotBarCover * lenSmallConv).ToString()))));
            ColumnSize(table2, 0, 100000, 0, 100000, 0, 10000);
            AddTitle(table2, "Footing");
            // The footing grid takes the second cell, at 35% of the page width, beside the stem
            // grid.
            table.RowGroups[0].Rows[0].Cells.Add(new TableCell(table2));
            table.Name = "Reinforcement_Summary";
            AddTitle(table, "Reinforcement Summary");
            // The whole reinforcement table is registered as a single entry under the same root as
            // the input tables, not as separate stem and footing entries.
            physicalPar = new MyBlock(blockParent, table);
            blockList.Add(physicalPar);
            // Added after the inputs table, this puts the reinforcement summary last of the two
            // sections.
            fDoc.Blocks.Add(table);
        }
    }
}

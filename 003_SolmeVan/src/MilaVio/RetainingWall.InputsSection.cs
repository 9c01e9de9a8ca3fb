/*
 * Builds the Inputs and Reinforcement Summary part of the report in the FlowDocument fDoc from the
 * current Wall values. Each value is scaled by a unit factor held on the control (lenLargeConv,
 * weightConv, preSmallConv, preLargeConv, lenSmallConv) and labelled with the matching unit text.
 * The values go into nested WPF Tables, and each section table is recorded in blockList as a
 * MyBlock. The stem-height paragraph becomes the first entry, built with null, and it is passed as
 * the first argument of every later MyBlock. The two outer tables are appended to fDoc.Blocks in
 * order, so Inputs comes before Reinforcement Summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media;
using Renledex.Foundation;
using Renledex.Material;
using Renledex.Section;

namespace MilaVio
{
    public partial class RetainingWall : UserControl
    {
        /// <summary>
        /// Appends four MyBlock entries to blockList, in this order: inputs, physical dimensions,
        /// material properties, reinforcement summary. It also adds two tables to fDoc, so fDoc and
        /// the unit fields must be set before the call.
        /// </summary>
        private void DrawInputs(ref List<MyBlock> blockList)
        {
            #region PhysicalDimensions
            // Outer Inputs table with one row of two cells. The dimension list goes in the
            // quarter-page left column and the material list in the three-quarter right column, so
            // together they span the full PageWidth.
            Table table51 = new Table();
            table51.Columns.Add(new TableColumn()
                { Width = new GridLength((double)(fDoc.PageWidth / 4.0)) });
            table51.Columns.Add(new TableColumn()
                { Width = new GridLength((double)(fDoc.PageWidth * 3 / 4.0)) });
            table51.RowGroups.Add(new TableRowGroup());

            table51.RowGroups[0].Rows.Add(new TableRow());

            // Single-column list of physical dimensions. Its rows are added one at a time, each
            // just before its cell is filled.
            Table table52 = new Table();
            table52.Columns.Add(new TableColumn());
            table52.RowGroups.Add(new TableRowGroup());

            table52.RowGroups[0].Rows.Add(new TableRow());

            // Row cursor. Each step appends a row and then fills Rows[i++], so i stays equal to
            // the index of the newest row. Filling a cell before its row is added would throw an
            // out-of-range error.
            int i = 0;

            // Lengths are stored in one unit, multiplied by lenLargeConv, and formatted by
            // FeetToString. Slope is the only dimension printed raw.
            table52.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Stem Height: " +
                FeetToString(Wall.heightStem * lenLargeConv)))));

            // The first block of the first cell is the Paragraph created just above. Name must be
            // a valid identifier, so these names use no spaces, and the table names below use
            // underscores for the same reason.
            var blockInfo = table52.RowGroups[0].Rows[0].Cells[0].Blocks.First();
            blockInfo.Name = "Inputs";

            // The same stem-height paragraph is wrapped as the first blockList entry, with null as
            // its first argument. It is then reused as the first argument for the dimension,
            // material and reinforcement entries.
            MyBlock inputsInfo = new MyBlock(null,
                table52.RowGroups[0].Rows[0].Cells[0].Blocks.First());
            blockList.Add(inputsInfo);

            table52.RowGroups[0].Rows.Add(new TableRow());

            table52.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Stem Thickness: " +
                FeetToString(Wall.thicknessStem * lenLargeConv)))));

            table52.RowGroups[0].Rows.Add(new TableRow());

            table52.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Change in Toe: " +
                FeetToString(Wall.DeltaToe * lenLargeConv)))));

            table52.RowGroups[0].Rows.Add(new TableRow());

            table52.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Change in Heel: " +
                FeetToString(Wall.DeltaHeel * lenLargeConv)))));

            table52.RowGroups[0].Rows.Add(new TableRow());

            table52.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Footing Thickness: " +
                FeetToString(Wall.thicknessFoot * lenLargeConv)))));

            table52.RowGroups[0].Rows.Add(new TableRow());

            table52.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Toe Length: " +
                FeetToString(Wall.lengthToe * lenLargeConv)))));

            table52.RowGroups[0].Rows.Add(new TableRow());

            table52.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Heel Length: " +
                FeetToString(Wall.lengthHeel * lenLargeConv)))));

            table52.RowGroups[0].Rows.Add(new TableRow());

            table52.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Burial Depth: " +
                FeetToString(Wall.depthBurial * lenLargeConv)))));

            table52.RowGroups[0].Rows.Add(new TableRow());

            table52.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Backfill Depth: " +
                FeetToString(Wall.depthBackfill * lenLargeConv)))));

            table52.RowGroups[0].Rows.Add(new TableRow());

            // Backfill slope is printed as stored, to two decimals, with a "deg" suffix and no
            // conversion factor.
            table52.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Backfill Slope: " + Wall.slopeBackfill.ToString("0.00") + " deg"))));

            table52.RowGroups[0].Rows.Add(new TableRow());

            table52.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Wall Length: " +
                FeetToString(Wall.lengthWall * lenLargeConv)))));

            table52.Name = "Physical_Dimensions";

            // Called before AddTitle on the 11 data rows. Rows.Count - 2 therefore evaluates to 9
            // here.
            ColumnSize(table52, 0, 10000, 0, table52.RowGroups[0].Rows.Count - 2,
                0, 10000);
            AddTitle(table52, "Phyiscal Dimensions");
            // The dimension table nests inside the first cell of the outer row.
            table51.RowGroups[0].Rows[0].Cells.Add(new TableCell(table52));

            // The inner dimension table itself, not the outer table51, is what gets registered.
            MyBlock dimensionsInfo = new MyBlock(inputsInfo,
                table52);
            blockList.Add(dimensionsInfo);

            // Material list, with its font size copied from the document so nested text matches
            // the body text.
            Table table53 = new Table();
            table53.FontSize = fDoc.FontSize;

            table53.Columns.Add(new TableColumn());
            table53.RowGroups.Add(new TableRowGroup());

            i = 0;
            table53.RowGroups[0].Rows.Add(new TableRow());
            // Concrete and steel values use two pressure scales. Concrete weight uses weightConv,
            // Ec, f'c, Es and fy use preSmallConv with the preSmall label, and soil cohesion
            // further down uses preLargeConv with preLarge.
            table53.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Concrete Weight: " + (Wall.wc * weightConv).ToString("0.00") +
                " " + weight))));
            table53.RowGroups[0].Rows.Add(new TableRow());
            table53.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Ec: " + (Wall.Ec * preSmallConv).ToString("0.00") + " " + preSmall))));
            table53.RowGroups[0].Rows.Add(new TableRow());
            table53.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("f'c: " + (Wall.fc * preSmallConv).ToString("0.00") + " " + preSmall))));
            table53.RowGroups[0].Rows.Add(new TableRow());
            // Wall.delta is printed directly in degrees, unlike the soil friction angles below.
            table53.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Soil-Wall Friction: " + Wall.delta.ToString("0.00") + " deg"))));
            table53.RowGroups[0].Rows.Add(new TableRow());
            // soilProps is cast to AbstractMaterial to reach unitWeight. The cast throws
            // InvalidCastException if the soil properties object is not an AbstractMaterial.
            table53.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Frontfill Weight: " + (((AbstractMaterial)Wall.frontFill.soilProps).unitWeight * weightConv).ToString("0.00") +
                " " + weight))));
            table53.RowGroups[0].Rows.Add(new TableRow());
            // phi is held in radians and converted here. For example, phi = 0.5236 gives 0.5236 ×
            // 57.2958 ≈ 30.00 deg.
            table53.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Frontfill Friction: " + ((180.0 / Math.PI) * Wall.frontFill.soilProps.phi).ToString("0.00") + " deg"))));
            table53.RowGroups[0].Rows.Add(new TableRow());
            table53.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Frontfill Cohesion: " + (Wall.frontFill.soilProps.cohesion * preLargeConv).ToString("0.00")  +
                " " + preLarge))));
            table53.RowGroups[0].Rows.Add(new TableRow());
            table53.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Backfill Weight: " + (((AbstractMaterial)Wall.backFill.soilProps).unitWeight * weightConv).ToString("0.00") +
                " " + weight))));
            table53.RowGroups[0].Rows.Add(new TableRow());
            table53.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Backfill Friction: " + ((180.0 / Math.PI) * Wall.backFill.soilProps.phi).ToString("0.00") + " deg"))));
            table53.RowGroups[0].Rows.Add(new TableRow());
            table53.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Backfill Cohesion: " + (Wall.backFill.soilProps.cohesion * preLargeConv).ToString("0.00") +
                " " + preLarge))));
            table53.RowGroups[0].Rows.Add(new TableRow());
            table53.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("Es: " + (Wall.Es * preSmallConv).ToString("0.00") + " " + preSmall))));
            table53.RowGroups[0].Rows.Add(new TableRow());
            table53.RowGroups[0].Rows[i++].Cells.Add(new TableCell(
                new Paragraph(new Run("fy: " + (Wall.fy * preSmallConv).ToString("0.00") + " " + preSmall))));

            table53.Name = "Material_Properties";

            AddTitle(table53, "Material Properties");
            // The material table fills the second cell of the outer row, beside the dimensions.
            table51.RowGroups[0].Rows[0].Cells.Add(new TableCell(table53));

            MyBlock materialProperties = new MyBlock(inputsInfo, table53);
            blockList.Add(materialProperties);

            // Only the outer table is added to fDoc. The two nested tables reach the document
            // through its cells.
            AddTitle(table51, "Inputs");
            fDoc.Blocks.Add(table51);
            #endregion PhysicalDimensions



            // Outer table for reinforcement, with columns at 25% and 35% of PageWidth. Its two
            // cells hold the stem and footing tables side by side.
            Table table61 = new Table();

            table61.Columns.Add(new TableColumn()
                { Width = new GridLength((double)(fDoc.PageWidth * 0.25)) });
            table61.Columns.Add(new TableColumn()
                { Width = new GridLength((double)(fDoc.PageWidth * 0.35)) });
            table61.RowGroups.Add(new TableRowGroup());

            table61.RowGroups[0].Rows.Add(new TableRow());

            // Stem table with three columns: row label, flexure bars, and S&T bars.
            Table table62 = new Table();
            table62.Columns.Add(new TableColumn());
            table62.Columns.Add(new TableColumn());
            table62.Columns.Add(new TableColumn());
            table62.RowGroups.Add(new TableRowGroup());

            // Rows are appended and then fetched with Last(), so each Cells.Add targets the row
            // just created. The header and spacing rows get a LightGray background, which gives
            // alternating shading.
            table62.RowGroups[0].Rows.Add(new TableRow());
            var row = table62.RowGroups[0].Rows.Last();
            row.Cells.Add(new TableCell());
            row.Cells.Add(new TableCell(new Paragraph(new Run("Flexure"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run("S&T"))));
            row.Background = Brushes.LightGray;

            table62.RowGroups[0].Rows.Add(new TableRow());
            row = table62.RowGroups[0].Rows.Last();
            row.Cells.Add(new TableCell(new Paragraph(new Run("Bar"))));
            // Bar entries show whatever the reinforcement objects' ToString returns.
            row.Cells.Add(new TableCell(new Paragraph(new Run(Wall.stemRein.ToString()))));
            row.Cells.Add(new TableCell(new Paragraph(new Run(Wall.stemSTRein.ToString()))));
                
            table62.RowGroups[0].Rows.Add(new TableRow());
            row = table62.RowGroups[0].Rows.Last();
            // The small-length unit label is placed in the row label. Spacing and cover values use
            // plain ToString rather than the "0.00" format used elsewhere, so they can print with
            // many decimals.
            row.Cells.Add(new TableCell(new Paragraph(new Run("Spacing " + lenSmall))));
            row.Cells.Add(new TableCell(new Paragraph(new Run((Wall.stemBarSpacing * lenSmallConv).ToString()))));
            row.Cells.Add(new TableCell(new Paragraph(new Run((Wall.stemSTSpacing * lenSmallConv).ToString()))));
            row.Background = Brushes.LightGray;

            table62.RowGroups[0].Rows.Add(new TableRow());
            row = table62.RowGroups[0].Rows.Last();
            row.Cells.Add(new TableCell(new Paragraph(new Run("Cover " + lenSmall))));
            row.Cells.Add(new TableCell(new Paragraph(new Run((Wall.stemBarCover * lenSmallConv).ToString()))));
            row.Cells.Add(new TableCell(new Paragraph(new Run((Wall.stemBarCover * lenSmallConv).ToString()))));

            
            // Uses the same column sizing arguments as the footing table below, and is called
            // before AddTitle.
            ColumnSize(table62, 0, 100000, 0, 100000, 0, 10000);
            
            AddTitle(table62, "Stem");
            table61.RowGroups[0].Rows[0].Cells.Add(new TableCell(table62));
            

            // Footing table with four columns: label, top flexure, bottom flexure and S&T, in the
            // same row layout and shading as the stem table.
            Table table63 = new Table();
            table63.RowGroups.Add(new TableRowGroup());

            table63.Columns.Add(new TableColumn());
            table63.Columns.Add(new TableColumn());
            table63.Columns.Add(new TableColumn());
            table63.Columns.Add(new TableColumn());

            table63.RowGroups[0].Rows.Add(new TableRow());
            row = table63.RowGroups[0].Rows.Last();
            row.Cells.Add(new TableCell());
            row.Cells.Add(new TableCell(new Paragraph(new Run("Flexure Top"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run("Flexure Bot"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run("S&T"))));
            row.Background = Brushes.LightGray;
            table63.RowGroups[0].Rows.Add(new TableRow());
            row = table63.RowGroups[0].Rows.Last();
            row.Cells.Add(new TableCell(new Paragraph(new Run("Bar"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run(Wall.footTopRein.ToString()))));
            row.Cells.Add(new TableCell(new Paragraph(new Run(Wall.footBotRein.ToString()))));
            row.Cells.Add(new TableCell(new Paragraph(new Run(Wall.footSTRein.ToString()))));

            
            table63.RowGroups[0].Rows.Add(new TableRow());
            row = table63.RowGroups[0].Rows.Last();
            row.Cells.Add(new TableCell(new Paragraph(new Run("Spacing " + lenSmall))));
            row.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footTopBarSpacing * lenSmallConv).ToString()))));
            row.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footBotBarSpacing * lenSmallConv).ToString()))));
            row.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footSTSpacing * lenSmallConv).ToString()))));
            row.Background = Brushes.LightGray;
            table63.RowGroups[0].Rows.Add(new TableRow());
            row = table63.RowGroups[0].Rows.Last();
            row.Cells.Add(new TableCell(new Paragraph(new Run("Cover " + lenSmall))));
            row.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footTopBarCover * lenSmallConv).ToString()))));
            row.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footBotBarCover * lenSmallConv).ToString()))));
            row.Cells.Add(new TableCell(new Paragraph(new Run((Wall.footBotBarCover * lenSmallConv).ToString()))));

            ColumnSize(table63, 0, 100000, 0, 100000, 0, 10000);

            AddTitle(table63, "Footing");
            table61.RowGroups[0].Rows[0].Cells.Add(new TableCell(table63));

            // Here the outer table61 is named and registered, not the stem and footing tables
            // inside it.
            table61.Name = "Reinforcement_Summary";
            AddTitle(table61, "Reinforcement Summary");

            // Unlike the Inputs section, the whole reinforcement table is one blockList entry,
            // again built with the stem-height entry as its first argument.
            MyBlock reinforcementSummary = new MyBlock(inputsInfo, table61);
            blockList.Add(reinforcementSummary);

            

            // Added after table51, so the reinforcement summary follows the inputs in the
            // document.
            fDoc.Blocks.Add(table61);
        }
    }
}

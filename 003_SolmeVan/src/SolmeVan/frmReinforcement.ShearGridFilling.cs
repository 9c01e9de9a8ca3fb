/*
 * Three methods fill three shear-steel zone grids on the reinforcement form: bottom slab interior
 * cells, exterior walls and interior walls. Each grid is filled from its own zone list in
 * m_oCulvertData. Each method sizes its grid to one header row plus one row per zone and writes
 * five headers with unit text from oUnits. It then fills each row with a zone number, editable
 * area and length, and read-only start and end distances. Stored values are multiplied by oUnits
 * factors before display. The methods share no state and can run in any order, each rebuilding
 * only its own grid.
 */
#region Using directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;



using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Views;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;

using Renledex;
using SolmeVan;


#endregion

namespace SolmeVan
{
	public partial class frmReinforcement : System.Windows.Forms.Form
	{
		#region " Methods "

		/// <summary>
		/// Builds gridBottomSlabInteriorCell from ShearSteelZonesBottomSlabInteriorCells. Only the
		/// area and length cells get the value-changed controller, so those are the only cells
		/// whose edits reach it.
		/// </summary>
		private void FillBottomSlabInteriorCellGrid()
		{
			// This instance is replaced by a list entry inside the loop before it is read, so it
			// only serves as the loop's holder for the current zone.
			SHEARSTEELZONE oShearSteelZone = new SHEARSTEELZONE();

			// The Ftm converter formats length, start and end with two decimals in every unit
			// system; the lbft converter formats the steel area column only.
			DevAge.ComponentModel.Converter.NumberTypeConverter oNumberTypeConverterFtm = 
				new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(float));
			DevAge.ComponentModel.Converter.NumberTypeConverter oNumberTypeConverterlbft = 
				new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(float));
			oNumberTypeConverterFtm.Format = "###0.00";
			// Area precision depends on units. With US units, 1.234 shows as 1.23; otherwise the
			// "###0" format shows 952.4 as 952.
			if (m_oCulvertData.Units == UnitTypes.US)
				oNumberTypeConverterlbft.Format = "###0.00";
			else
				oNumberTypeConverterlbft.Format = "###0";

			// One controller instance is shared by every editable cell of this grid and is
			// constructed with this form.
			BottomSlabInteriorCellGridValueChangedEvent oBottomSlabInteriorCellGridValueChanged = 
				new BottomSlabInteriorCellGridValueChangedEvent(this);

			// One gray view object is shared by the start and end cells of every row, so changing
			// it restyles all of them at once.
			SourceGrid.Cells.Views.Cell viewReadOnly = new SourceGrid.Cells.Views.Cell();
			viewReadOnly.BackColor = System.Drawing.Color.LightGray;
			gridBottomSlabInteriorCell.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			// Row 0 holds the headers and zone i goes to row i+1. For example, three zones give
			// four rows, and an empty list leaves only the header row.
			gridBottomSlabInteriorCell.RowsCount=1+m_oCulvertData.ShearSteelZonesBottomSlabInteriorCells.Count;
			gridBottomSlabInteriorCell.ColumnsCount=5;
			// The header row and the zone-number column are fixed, so they stay visible while the
			// grid scrolls.
			gridBottomSlabInteriorCell.FixedRows=1;
			gridBottomSlabInteriorCell.FixedColumns=1;
			// Each header label is its literal text followed directly by the unit string from
			// oUnits, so the label changes with the unit system.
			SourceGrid.Cells.ColumnHeader oColHeaderZone = new SourceGrid.Cells.ColumnHeader("Zone");
			// Sorting is disabled so rows keep list order, which keeps row i+1 tied to list entry
			// i.
			oColHeaderZone.AutomaticSortEnabled=false;
			oColHeaderZone.View = new SourceGrid.Cells.Views.Header();
			gridBottomSlabInteriorCell[0, 0] = oColHeaderZone;
			gridBottomSlabInteriorCell.Columns[0].Width = 40;
			SourceGrid.Cells.ColumnHeader oColHeaderArea = new SourceGrid.Cells.ColumnHeader("Steel Area(" + oUnits.in2ft_mm2m);
			oColHeaderArea.AutomaticSortEnabled=false;
			oColHeaderArea.View = new SourceGrid.Cells.Views.Header();
			gridBottomSlabInteriorCell[0, 1] = oColHeaderArea;
			gridBottomSlabInteriorCell.Columns[1].Width = 110;
			SourceGrid.Cells.ColumnHeader oColHeaderLength = new SourceGrid.Cells.ColumnHeader("Length(" + oUnits.ft_m);
			oColHeaderLength.AutomaticSortEnabled=false;
			oColHeaderLength.View = new SourceGrid.Cells.Views.Header();
			gridBottomSlabInteriorCell[0, 2] = oColHeaderLength;
			gridBottomSlabInteriorCell.Columns[2].Width = 60;
			SourceGrid.Cells.ColumnHeader oColHeaderStart = new SourceGrid.Cells.ColumnHeader("Start(" + oUnits.ft_m);
			oColHeaderStart.AutomaticSortEnabled=false;
			oColHeaderStart.View = new SourceGrid.Cells.Views.Header();
			gridBottomSlabInteriorCell[0, 3] = oColHeaderStart;
			gridBottomSlabInteriorCell.Columns[3].Width = 60;
			SourceGrid.Cells.ColumnHeader oColHeaderEnd = new SourceGrid.Cells.ColumnHeader("End(" + oUnits.ft_m);
			oColHeaderEnd.AutomaticSortEnabled=false;
			oColHeaderEnd.View = new SourceGrid.Cells.Views.Header();
			gridBottomSlabInteriorCell[0, 4] = oColHeaderEnd;
			gridBottomSlabInteriorCell.Columns[4].Width = 60;

			// Rows are written in list order; the loop does nothing when the list is empty.
			for (int i=0; i<m_oCulvertData.ShearSteelZonesBottomSlabInteriorCells.Count; i++)
			{
				oShearSteelZone = new SHEARSTEELZONE();
				// Each list entry is cast to SHEARSTEELZONE; an entry of another type would throw
				// InvalidCastException here.
				oShearSteelZone = (SHEARSTEELZONE)m_oCulvertData.ShearSteelZonesBottomSlabInteriorCells[i];

				// The zone number is 1-based and uses a header view; with editing disabled it acts
				// as a row label.
				gridBottomSlabInteriorCell[i+1, 0] = new SourceGrid.Cells.Cell(i+1, typeof(int));
				gridBottomSlabInteriorCell[i+1, 0].View = new SourceGrid.Cells.Views.Header();
				gridBottomSlabInteriorCell[i+1, 0].Editor.EnableEdit=false;

				// The area is shown after multiplying by in2ft_to_mm2m. Only the displayed cell
				// value is converted; this method does not write the zone's stored value.
				gridBottomSlabInteriorCell[i+1, 1] = new SourceGrid.Cells.Cell(oShearSteelZone.Area*(float)oUnits.in2ft_to_mm2m, typeof(float));
				gridBottomSlabInteriorCell[i+1, 1].View = new SourceGrid.Cells.Views.Cell();
				// These flags start editing on focus, single click, double click or any key press,
				// so the user can type straight into the cell.
				gridBottomSlabInteriorCell[i+1, 1].Editor.EditableMode=EditableMode.Focus | EditableMode.SingleClick | EditableMode.DoubleClick | EditableMode.AnyKey;
				gridBottomSlabInteriorCell[i+1, 1].Editor.TypeConverter = oNumberTypeConverterlbft;
				gridBottomSlabInteriorCell[i+1, 1].AddController(oBottomSlabInteriorCellGridValueChanged);

				// The length is scaled by ft_to_m. It uses the two-decimal converter and the same
				// controller as the area cell.
				gridBottomSlabInteriorCell[i+1, 2] = new SourceGrid.Cells.Cell(oShearSteelZone.Length*(float)oUnits.ft_to_m, typeof(float));
				gridBottomSlabInteriorCell[i+1, 2].View = new SourceGrid.Cells.Views.Cell();
				gridBottomSlabInteriorCell[i+1, 2].Editor.EditableMode=EditableMode.Focus | EditableMode.SingleClick | EditableMode.DoubleClick | EditableMode.AnyKey;
				gridBottomSlabInteriorCell[i+1, 2].Editor.TypeConverter = oNumberTypeConverterFtm;
				gridBottomSlabInteriorCell[i+1, 2].AddController(oBottomSlabInteriorCellGridValueChanged);

				// The start distance is converted like the length but has no controller, so
				// nothing in this grid handles edits to it.
				gridBottomSlabInteriorCell[i+1, 3] = new SourceGrid.Cells.Cell(oShearSteelZone.StartDistance*(float)oUnits.ft_to_m, typeof(float));
				// Make readonly
				gridBottomSlabInteriorCell[i+1, 3].Editor.EnableEdit=false;
				// The converter is still set on the read-only cells so their display uses the same
				// two-decimal format as the length.
				gridBottomSlabInteriorCell[i+1, 3].Editor.TypeConverter = oNumberTypeConverterFtm;
				gridBottomSlabInteriorCell[i+1, 3].View=viewReadOnly;

				// The end distance follows the same read-only pattern as the start, sharing
				// viewReadOnly.
				gridBottomSlabInteriorCell[i+1, 4] = new SourceGrid.Cells.Cell(oShearSteelZone.EndDistance*(float)oUnits.ft_to_m, typeof(float));
				// Make readonly
				gridBottomSlabInteriorCell[i+1, 4].Editor.EnableEdit=false;
				gridBottomSlabInteriorCell[i+1, 4].Editor.TypeConverter = oNumberTypeConverterFtm;
				gridBottomSlabInteriorCell[i+1, 4].View=viewReadOnly;
			}
		}


		/// <summary>
		/// Builds gridExtWall from ShearSteelZonesExteriorWalls with the same five-column layout,
		/// formats and conversions as the bottom slab grid. Edits to area and length go to an
		/// ExteriorWallGridValueChangedEvent controller.
		/// </summary>
		private void FillExteriorWallGrid()
		{
			SHEARSTEELZONE oShearSteelZone = new SHEARSTEELZONE();

			DevAge.ComponentModel.Converter.NumberTypeConverter oNumberTypeConverterFtm = 
				new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(float));
			DevAge.ComponentModel.Converter.NumberTypeConverter oNumberTypeConverterlbft = 
				new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(float));
			oNumberTypeConverterFtm.Format = "###0.00";
			// US units show the area with two decimals; other units round it to a whole number.
			if (m_oCulvertData.Units == UnitTypes.US)
				oNumberTypeConverterlbft.Format = "###0.00";
			else
				oNumberTypeConverterlbft.Format = "###0";

			// This single controller is attached to the area and length cells of every exterior
			// wall row.
			ExteriorWallGridValueChangedEvent oExteriorWallGridValueChanged = 
				new ExteriorWallGridValueChangedEvent(this);

			SourceGrid.Cells.Views.Cell viewReadOnly = new SourceGrid.Cells.Views.Cell();
			viewReadOnly.BackColor = System.Drawing.Color.LightGray;
			gridExtWall.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			// One header row plus one row per exterior wall zone; for example, two zones give
			// three rows.
			gridExtWall.RowsCount=1+m_oCulvertData.ShearSteelZonesExteriorWalls.Count;
			gridExtWall.ColumnsCount=5;
			gridExtWall.FixedRows=1;
			gridExtWall.FixedColumns=1;
			SourceGrid.Cells.ColumnHeader oColHeaderZone = new SourceGrid.Cells.ColumnHeader("Zone");
			oColHeaderZone.AutomaticSortEnabled=false;
			oColHeaderZone.View = new SourceGrid.Cells.Views.Header();
			gridExtWall[0, 0] = oColHeaderZone;
			gridExtWall.Columns[0].Width = 40;
			SourceGrid.Cells.ColumnHeader oColHeaderArea = new SourceGrid.Cells.ColumnHeader("Steel Area(" + oUnits.in2ft_mm2m);
			oColHeaderArea.AutomaticSortEnabled=false;
			oColHeaderArea.View = new SourceGrid.Cells.Views.Header();
			gridExtWall[0, 1] = oColHeaderArea;
			gridExtWall.Columns[1].Width = 110;
			SourceGrid.Cells.ColumnHeader oColHeaderLength = new SourceGrid.Cells.ColumnHeader("Length(" + oUnits.ft_m);
			oColHeaderLength.AutomaticSortEnabled=false;
			oColHeaderLength.View = new SourceGrid.Cells.Views.Header();
			gridExtWall[0, 2] = oColHeaderLength;
			gridExtWall.Columns[2].Width = 60;
			SourceGrid.Cells.ColumnHeader oColHeaderStart = new SourceGrid.Cells.ColumnHeader("Start(" + oUnits.ft_m);
			oColHeaderStart.AutomaticSortEnabled=false;
			oColHeaderStart.View = new SourceGrid.Cells.Views.Header();
			gridExtWall[0, 3] = oColHeaderStart;
			gridExtWall.Columns[3].Width = 60;
			SourceGrid.Cells.ColumnHeader oColHeaderEnd = new SourceGrid.Cells.ColumnHeader("End(" + oUnits.ft_m);
			oColHeaderEnd.AutomaticSortEnabled=false;
			oColHeaderEnd.View = new SourceGrid.Cells.Views.Header();
			gridExtWall[0, 4] = oColHeaderEnd;
			gridExtWall.Columns[4].Width = 60;

			// Zone i is written to row i+1, matching the header offset set above.
			for (int i=0; i<m_oCulvertData.ShearSteelZonesExteriorWalls.Count; i++)
			{
				oShearSteelZone = new SHEARSTEELZONE();
				oShearSteelZone = (SHEARSTEELZONE)m_oCulvertData.ShearSteelZonesExteriorWalls[i];

				gridExtWall[i+1, 0] = new SourceGrid.Cells.Cell(i+1, typeof(int));
				gridExtWall[i+1, 0].View = new SourceGrid.Cells.Views.Header();
				gridExtWall[i+1, 0].Editor.EnableEdit=false;

				// The exterior wall area is scaled by in2ft_to_mm2m for display, like the other
				// grids.
				gridExtWall[i+1, 1] = new SourceGrid.Cells.Cell(oShearSteelZone.Area*(float)oUnits.in2ft_to_mm2m, typeof(float));
				gridExtWall[i+1, 1].View = new SourceGrid.Cells.Views.Cell();
				gridExtWall[i+1, 1].Editor.EditableMode=EditableMode.Focus | EditableMode.SingleClick | EditableMode.DoubleClick | EditableMode.AnyKey;
				gridExtWall[i+1, 1].Editor.TypeConverter = oNumberTypeConverterlbft;
				// Adding the controller only on area and length keeps start and end out of its
				// handling.
				gridExtWall[i+1, 1].AddController(oExteriorWallGridValueChanged);

				gridExtWall[i+1, 2] = new SourceGrid.Cells.Cell(oShearSteelZone.Length*(float)oUnits.ft_to_m, typeof(float));
				gridExtWall[i+1, 2].View = new SourceGrid.Cells.Views.Cell();
				gridExtWall[i+1, 2].Editor.EditableMode=EditableMode.Focus | EditableMode.SingleClick | EditableMode.DoubleClick | EditableMode.AnyKey;
				gridExtWall[i+1, 2].Editor.TypeConverter = oNumberTypeConverterFtm;
				gridExtWall[i+1, 2].AddController(oExteriorWallGridValueChanged);

				// Start and end here are display-only: gray, not editable and without a
				// controller.
				gridExtWall[i+1, 3] = new SourceGrid.Cells.Cell(oShearSteelZone.StartDistance*(float)oUnits.ft_to_m, typeof(float));
				// Make readonly
				gridExtWall[i+1, 3].Editor.EnableEdit=false;
				gridExtWall[i+1, 3].Editor.TypeConverter = oNumberTypeConverterFtm;
				gridExtWall[i+1, 3].View=viewReadOnly;

				gridExtWall[i+1, 4] = new SourceGrid.Cells.Cell(oShearSteelZone.EndDistance*(float)oUnits.ft_to_m, typeof(float));
				// Make readonly
				gridExtWall[i+1, 4].Editor.EnableEdit=false;
				gridExtWall[i+1, 4].Editor.TypeConverter = oNumberTypeConverterFtm;
				gridExtWall[i+1, 4].View=viewReadOnly;
			}
		}


		/// <summary>
		/// Builds gridIntWall from ShearSteelZonesInteriorWalls using the same layout and rules as
		/// the other two grids. Edits to area and length are sent to an
		/// InteriorWallGridValueChangedEvent controller.
		/// </summary>
		private void FillInteriorWallGrid()
		{
			SHEARSTEELZONE oShearSteelZone = new SHEARSTEELZONE();

			DevAge.ComponentModel.Converter.NumberTypeConverter oNumberTypeConverterFtm = 
				new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(float));
			DevAge.ComponentModel.Converter.NumberTypeConverter oNumberTypeConverterlbft = 
				new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(float));
			oNumberTypeConverterFtm.Format = "###0.00";
			// US units show the interior wall area with two decimals; other units show whole
			// numbers.
			if (m_oCulvertData.Units == UnitTypes.US)
				oNumberTypeConverterlbft.Format = "###0.00";
			else
				oNumberTypeConverterlbft.Format = "###0";

			InteriorWallGridValueChangedEvent oInteriorWallGridValueChanged = 
				new InteriorWallGridValueChangedEvent(this);

			SourceGrid.Cells.Views.Cell viewReadOnly = new SourceGrid.Cells.Views.Cell();
			viewReadOnly.BackColor = System.Drawing.Color.LightGray;
			gridIntWall.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			// One header row plus one row per interior wall zone; an empty list leaves just the
			// header.
			gridIntWall.RowsCount=1+m_oCulvertData.ShearSteelZonesInteriorWalls.Count;
			gridIntWall.ColumnsCount=5;
			gridIntWall.FixedRows=1;
			gridIntWall.FixedColumns=1;
			SourceGrid.Cells.ColumnHeader oColHeaderZone = new SourceGrid.Cells.ColumnHeader("Zone");
			oColHeaderZone.AutomaticSortEnabled=false;
			oColHeaderZone.View = new SourceGrid.Cells.Views.Header();
			gridIntWall[0, 0] = oColHeaderZone;
			gridIntWall.Columns[0].Width = 40;
			SourceGrid.Cells.ColumnHeader oColHeaderArea = new SourceGrid.Cells.ColumnHeader("Steel Area(" + oUnits.in2ft_mm2m);
			oColHeaderArea.AutomaticSortEnabled=false;
			oColHeaderArea.View = new SourceGrid.Cells.Views.Header();
			gridIntWall[0, 1] = oColHeaderArea;
			gridIntWall.Columns[1].Width = 110;
			SourceGrid.Cells.ColumnHeader oColHeaderLength = new SourceGrid.Cells.ColumnHeader("Length(" + oUnits.ft_m);
			oColHeaderLength.AutomaticSortEnabled=false;
			oColHeaderLength.View = new SourceGrid.Cells.Views.Header();
			gridIntWall[0, 2] = oColHeaderLength;
			gridIntWall.Columns[2].Width = 60;
			SourceGrid.Cells.ColumnHeader oColHeaderStart = new SourceGrid.Cells.ColumnHeader("Start(" + oUnits.ft_m);
			oColHeaderStart.AutomaticSortEnabled=false;
			oColHeaderStart.View = new SourceGrid.Cells.Views.Header();
			gridIntWall[0, 3] = oColHeaderStart;
			gridIntWall.Columns[3].Width = 60;
			SourceGrid.Cells.ColumnHeader oColHeaderEnd = new SourceGrid.Cells.ColumnHeader("End(" + oUnits.ft_m);
			oColHeaderEnd.AutomaticSortEnabled=false;
			oColHeaderEnd.View = new SourceGrid.Cells.Views.Header();
			gridIntWall[0, 4] = oColHeaderEnd;
			gridIntWall.Columns[4].Width = 60;

			// Each interior wall zone fills one row, in list order, with the number shown 1-based.
			for (int i=0; i<m_oCulvertData.ShearSteelZonesInteriorWalls.Count; i++)
			{
				oShearSteelZone = new SHEARSTEELZONE();
				oShearSteelZone = (SHEARSTEELZONE)m_oCulvertData.ShearSteelZonesInteriorWalls[i];

				gridIntWall[i+1, 0] = new SourceGrid.Cells.Cell(i+1, typeof(int));
				gridIntWall[i+1, 0].View = new SourceGrid.Cells.Views.Header();
				gridIntWall[i+1, 0].Editor.EnableEdit=false;

				// The area is converted by in2ft_to_mm2m and formatted by the unit-dependent
				// converter.
				gridIntWall[i+1, 1] = new SourceGrid.Cells.Cell(oShearSteelZone.Area*(float)oUnits.in2ft_to_mm2m, typeof(float));
				gridIntWall[i+1, 1].View = new SourceGrid.Cells.Views.Cell();
				gridIntWall[i+1, 1].Editor.EditableMode=EditableMode.Focus | EditableMode.SingleClick | EditableMode.DoubleClick | EditableMode.AnyKey;
				gridIntWall[i+1, 1].Editor.TypeConverter = oNumberTypeConverterlbft;
				// Edits to this cell and the length cell below go to the shared interior wall
				// controller.
				gridIntWall[i+1, 1].AddController(oInteriorWallGridValueChanged);

				gridIntWall[i+1, 2] = new SourceGrid.Cells.Cell(oShearSteelZone.Length*(float)oUnits.ft_to_m, typeof(float));
				gridIntWall[i+1, 2].View = new SourceGrid.Cells.Views.Cell();
				gridIntWall[i+1, 2].Editor.EditableMode=EditableMode.Focus | EditableMode.SingleClick | EditableMode.DoubleClick | EditableMode.AnyKey;
				gridIntWall[i+1, 2].Editor.TypeConverter = oNumberTypeConverterFtm;
				gridIntWall[i+1, 2].AddController(oInteriorWallGridValueChanged);

				// The start and end distances are converted with ft_to_m and shown read-only in
				// the shared gray view.
				gridIntWall[i+1, 3] = new SourceGrid.Cells.Cell(oShearSteelZone.StartDistance*(float)oUnits.ft_to_m, typeof(float));
				// Make readonly
				gridIntWall[i+1, 3].Editor.EnableEdit=false;
				gridIntWall[i+1, 3].Editor.TypeConverter = oNumberTypeConverterFtm;
				gridIntWall[i+1, 3].View=viewReadOnly;

				gridIntWall[i+1, 4] = new SourceGrid.Cells.Cell(oShearSteelZone.EndDistance*(float)oUnits.ft_to_m, typeof(float));
				// Make readonly
				gridIntWall[i+1, 4].Editor.EnableEdit=false;
				gridIntWall[i+1, 4].Editor.TypeConverter = oNumberTypeConverterFtm;
				gridIntWall[i+1, 4].View=viewReadOnly;
			}
		}

		#endregion

	}
}

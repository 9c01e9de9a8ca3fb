/*
 * Shows stored culvert analysis results as a table of moment, shear and axial force at 11 evenly
 * spaced stations along one member, for a chosen fill depth, truck, member and load type. Load
 * fills the four drop-downs from m_oCulvertData and draws the table once, and each later selection
 * change calls FillGrid again. FillGrid rebuilds the headers and works out station positions from
 * the member geometry. It then looks up dead-load, live-load and combination records in
 * ResultsLib, keyed by fill depth and truck, and copies the member's block of values into the
 * cells. m_blnLoading keeps the change handlers idle while Load sets the first selections.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Renledex;
using Renledex.Units;
using SourceGrid;
using DevAge.ComponentModel.Converter;
using DevAge.ComponentModel.Validator;
using System.Collections.Generic;

namespace SolmeVan
{
	/// <summary>
	/// Summary description for frmResultsGrid.
	/// </summary>
	public partial class frmResultsGrid : System.Windows.Forms.Form
	{
		/// <summary>
		/// Project whose geometry, specification, units, fill depths and trucks drive every list
		/// and every grid value. Load dereferences it at once, so it has to be assigned before the
		/// form is shown.
		/// </summary>
		public CulvertProject m_oCulvertData;
		/// <summary>
		/// Holds the stored analysis records that FillGrid looks up. FillGrid reads whatever this
		/// instance holds at the moment it runs, so replacing it after Load only shows up on the
		/// next selection change.
		/// </summary>
		public ResultsLibrary ResultsLib = new ResultsLibrary();

		/// <summary>
		/// Fill depths in the same order as the items of cmbFillDepth. The combo's SelectedIndex
		/// therefore picks the depth that FillGrid uses as the lookup key.
		/// </summary>
		private System.Collections.ArrayList oFillDepths;
		private float[] m_rXArray = new float[11];
		private float[] m_rYArray = new float[11];
		/// <summary>
		/// True while Load fills and preselects the combos. The SelectedIndexChanged handlers check
		/// it, so setting each initial index does not redraw the grid while the other lists are
		/// still empty. Load clears it and then draws once.
		/// </summary>
		private bool m_blnLoading = true;

		public frmResultsGrid()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Fills the four selection lists from the project and draws the first table. The member
		/// and load type strings added here are the exact texts FillGrid compares against
		/// cmbMember.Text and cmbLoadType.Text. If a member string is renamed here but not in
		/// FillGrid, that member's locations stay at zero and its values come from the first result
		/// block.
		/// </summary>
		private void frmResultsGrid_Load(object sender, System.EventArgs e)
		{
			// Set before any index is assigned, so the SelectedIndexChanged events raised by the
			// assignments below return without calling FillGrid.
			m_blnLoading = true;

			// member
			if (m_oCulvertData.NumberOfBoxes == 1)
			{
				// A single box gets two members, plus a bottom slab only with a full bottom slab,
				// so two or three entries. Box counts other than 1 to 4 add no members at all.
				cmbMember.Items.Add("Exterior walls");
				cmbMember.Items.Add("Top slab");
				if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                    cmbMember.Items.Add("Bottom slab");
			}
			else if (m_oCulvertData.NumberOfBoxes == 2) 
			{
                // Two boxes add the shared interior wall. FillGrid maps "Top slabs" and "Bottom
                // slabs" to the same result blocks and geometry as the exterior-cell slabs of
                // three- and four-box culverts.
                cmbMember.Items.Add("Exterior walls");
                cmbMember.Items.Add("Top slabs");
                cmbMember.Items.Add("Interior wall");
                if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                    cmbMember.Items.Add("Bottom slabs");
			}
			else if (m_oCulvertData.NumberOfBoxes == 3) 
			{
                // Three boxes split the slabs into exterior-cell and interior-cell members.
                // FillGrid selects results by the item text, not its position, so the order of
                // entries here does not affect which block is read.
                cmbMember.Items.Add("Exterior walls");
                cmbMember.Items.Add("Top slab for exterior cells");
                cmbMember.Items.Add("Interior walls");
                if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                    cmbMember.Items.Add("Bottom slab for exterior cells");
                cmbMember.Items.Add("Top slab for interior cell");
                if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                    cmbMember.Items.Add("Bottom slab for interior cell");
			}
			else if (m_oCulvertData.NumberOfBoxes == 4) 
			{
				// Four boxes have two kinds of interior wall. "Interior wall for interior cells"
				// is the only member that maps to result block 6.
				cmbMember.Items.Add("Exterior walls");
				cmbMember.Items.Add("Top slab for exterior cells");
				cmbMember.Items.Add("Interior wall for exterior cells");
				if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                    cmbMember.Items.Add("Bottom slab for exterior cells");
				cmbMember.Items.Add("Top slab for interior cells");
				cmbMember.Items.Add("Interior wall for interior cells");
				if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
					cmbMember.Items.Add("Bottom slab for interior cells");
			}

			// load type
			cmbLoadType.Items.Add("Unfactored Dead Load (DL)");
			// The first three load types are offered under every specification. FillGrid matches
			// their text both to choose the 4-column layout and to pick the result arrays.
			cmbLoadType.Items.Add("Unfactored Earth Horizontal Load (EH)");
			cmbLoadType.Items.Add("Unfactored Water Pressure (WA)");
			// EV, WS and LS appear as entries of their own only under LRFD. Under STND, FillGrid
			// instead adds the EV and wearing-surface arrays into the DL rows, and the LS arrays
			// into the EH rows.
			if (m_oCulvertData.IsSpecificationLRFD()) 
			{
				cmbLoadType.Items.Add("Unfactored Earth Vertical Load (EV)");
				cmbLoadType.Items.Add("Unfactored Wearing Surface (WS)");
				cmbLoadType.Items.Add("Unfactored Live Load Surcharge (LS)");
			}
			// Live load is listed under every specification. FillGrid shows it in the 7-column
			// layout, with a positive and a negative value for each quantity.
			cmbLoadType.Items.Add("Unfactored Live Load (LL)");
			// STND and AREMA get one combination entry matching the design method, and none if the
			// method is neither load factor nor service load. Any other specification always gets
			// "Load Factor Design".
			if (m_oCulvertData.IsSpecificationSTND() || m_oCulvertData.IsSpecificationAREMA()) 
			{
				if (m_oCulvertData.DesignMethod == DesignMethodTypes.LoadFactor)
					cmbLoadType.Items.Add("Load Factor Design");
				else if (m_oCulvertData.DesignMethod == DesignMethodTypes.ServiceLoad)
					cmbLoadType.Items.Add("Service Load Design");
			}
			else 
			{
				cmbLoadType.Items.Add("Load Factor Design");
			}

			// fill depth
			oFillDepths = m_oCulvertData.BuildFillDepthArrayList();

			// Each depth is unboxed to Single, which throws InvalidCastException if an element is
			// not a boxed float. The combo shows these numbers, but FillGrid reads the key back
			// from oFillDepths by index.
			for (int i = 0; i < oFillDepths.Count; i++)
				cmbFillDepth.Items.Add((Single)oFillDepths[i]);

			// Assigned while loading, so no draw happens yet. An empty depth list makes this
			// assignment throw ArgumentOutOfRangeException before any truck is listed.
			cmbFillDepth.SelectedIndex = 0;

			// trucks
			foreach (KeyValuePair<string, Evvivex.CTruck> kvp in m_oCulvertData.Trucks.AnalysisTrucks)
			{
				// Only trucks flagged for analysis are listed, under their dictionary key.
				// FillGrid passes that text back to ResultsLib as the truck name.
				if (kvp.Value.IncludeInAnalysis)
					cmbTruck.Items.Add(kvp.Key);
			}

			// The first two throw ArgumentOutOfRangeException on an empty list. The truck list is
			// empty when no truck is included in the analysis, and is then left without a selection.
			cmbMember.SelectedIndex = 0;
			cmbLoadType.SelectedIndex = 0;
			if (cmbTruck.Items.Count > 0)
				cmbTruck.SelectedIndex = 0;

			// Cleared only after all four initial selections are made, so every change from here
			// on redraws.
			m_blnLoading = false;


			// The one initial draw, with the first entry of every list selected.
			FillGrid();

		}

		/// <summary>
		/// Each of the four selection handlers rebuilds the whole table from scratch. While Load is
		/// running they do nothing.
		/// </summary>
		private void cmbMember_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!m_blnLoading)
				FillGrid();
		}


		private void cmbLoadType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!m_blnLoading)
				FillGrid();
		}

		/// <summary>
		/// A new depth changes the key for all three result lookups in FillGrid.
		/// </summary>
		private void cmbFillDepth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!m_blnLoading)
				FillGrid();
		}

		/// <summary>
		/// Rebuilds the whole table for the current selections: one header row and 11 station rows
		/// along the member. There are 4 columns (location, moment, shear, axial force) or 7
		/// (location plus a positive and a negative value of each). It works out station positions
		/// from project geometry, fetches three records for the selected depth and truck, and
		/// copies the member's 11 values out of flat arrays in which each member owns a fixed-size
		/// block.
		/// </summary>
		private void FillGrid()
		{
			// With no truck listed there is no live load or combination entry to look up, so the
			// grid is left empty.
			if (cmbTruck.SelectedIndex < 0) return;
            int i, j, k, l;
            // 1-based number of the member's result block. It stays 1 if the member text matches
            // none of the branches below.
            int intCounter = 1;
            // Distance between neighbouring stations, a tenth of the member's centerline length,
            // so 11 stations cover both ends.
            float rIncrement = 0;
            float rFullInteriorWallCenterline = 0;
            // Station positions for the location column, already converted into the project's
            // large length unit.
            float[] rValuesInWallCoordinateSystemForGrid = new float[11];

            // One converter shared by every numeric cell. The format gives two decimals and at
            // least one integer digit, so 0.5 shows as 0.50 and 1234.5 as 1234.50.
            NumberTypeConverter ntcConverter = new NumberTypeConverter(typeof(System.Single));
            ntcConverter.Format = "###0.00";

			gridResults.BorderStyle = BorderStyle.Fixed3D;
			gridResults.ClipboardMode = ClipboardMode.All;
			// One header row plus one row for each tenth point from 0.0 to 1.0 of the member gives
			// 12 rows.
			gridResults.RowsCount = 12;
			// The six single unfactored loads show one value per quantity and need 4 columns. LL
			// and the two combinations show a positive and a negative value per quantity and need
			// 7. The texts must match the items added in Load exactly.
			if (cmbLoadType.Text == "Unfactored Dead Load (DL)"
				|| cmbLoadType.Text == "Unfactored Earth Horizontal Load (EH)"
				|| cmbLoadType.Text == "Unfactored Water Pressure (WA)"
				|| cmbLoadType.Text == "Unfactored Earth Vertical Load (EV)"
				|| cmbLoadType.Text == "Unfactored Wearing Surface (WS)"
				|| cmbLoadType.Text == "Unfactored Live Load Surcharge (LS)")
				gridResults.ColumnsCount = 4;
			else
				gridResults.ColumnsCount = 7;

			// Widths are set again on every call, because the column count can change between
			// calls.
			for (j = 0; j < gridResults.ColumnsCount; j++)
				gridResults.Columns[j].Width = 100; 

			// Header labels take the unit strings from ProjectInfo, matching the conversions
			// applied to the values further down. Every header and value cell has editing turned
			// off, so the table is read-only.
			gridResults[0,0] = new SourceGrid.Cells.Cell("Location (" + m_oCulvertData.ProjectInfo.LengthLarge_Str + ")", typeof(string));
			gridResults[0,0].View = new SourceGrid.Cells.Views.Header();
			gridResults[0,0].Editor.EnableEdit = false;

			if (cmbLoadType.Text == "Unfactored Dead Load (DL)"
				|| cmbLoadType.Text == "Unfactored Earth Horizontal Load (EH)"
				|| cmbLoadType.Text == "Unfactored Water Pressure (WA)"
				|| cmbLoadType.Text == "Unfactored Earth Vertical Load (EV)"
				|| cmbLoadType.Text == "Unfactored Wearing Surface (WS)"
				|| cmbLoadType.Text == "Unfactored Live Load Surcharge (LS)")
			{
				// Moment, shear and axial force are labelled per unit length in both layouts.
				gridResults[0,1] = new SourceGrid.Cells.Cell("Moment (" + m_oCulvertData.ProjectInfo.MomentLarge_Str + "/" + m_oCulvertData.ProjectInfo.LengthLarge_Str + ")", typeof(string));
				gridResults[0,1].View = new SourceGrid.Cells.Views.Header();
				gridResults[0,1].Editor.EnableEdit = false;

				gridResults[0,2] = new SourceGrid.Cells.Cell("Shear (" + m_oCulvertData.ProjectInfo.ForceLarge_Str + "/" + m_oCulvertData.ProjectInfo.LengthLarge_Str + ")", typeof(string));
				gridResults[0,2].View = new SourceGrid.Cells.Views.Header();
				gridResults[0,2].Editor.EnableEdit = false;

				gridResults[0,3] = new SourceGrid.Cells.Cell("Axial Force (" + m_oCulvertData.ProjectInfo.ForceLarge_Str + "/" + m_oCulvertData.ProjectInfo.LengthLarge_Str + ")", typeof(string));
				gridResults[0,3].View = new SourceGrid.Cells.Views.Header();
				gridResults[0,3].Editor.EnableEdit = false;
			}
			else
			{
				// The 7-column layout pairs each quantity as positive then negative. The value
				// columns below follow that order: 1 and 2 moment, 3 and 4 shear, 5 and 6 axial
				// force.
				gridResults[0,1] = new SourceGrid.Cells.Cell("+Moment (" + m_oCulvertData.ProjectInfo.MomentLarge_Str + "/" + m_oCulvertData.ProjectInfo.LengthLarge_Str + ")", typeof(string));
				gridResults[0,1].View = new SourceGrid.Cells.Views.Header();
				gridResults[0,1].Editor.EnableEdit = false;

				gridResults[0,2] = new SourceGrid.Cells.Cell("-Moment (" + m_oCulvertData.ProjectInfo.MomentLarge_Str + "/" + m_oCulvertData.ProjectInfo.LengthLarge_Str + ")", typeof(string));
				gridResults[0,2].View = new SourceGrid.Cells.Views.Header();
				gridResults[0,2].Editor.EnableEdit = false;

				gridResults[0,3] = new SourceGrid.Cells.Cell("+Shear (" + m_oCulvertData.ProjectInfo.ForceLarge_Str + "/" + m_oCulvertData.ProjectInfo.LengthLarge_Str + ")", typeof(string));
				gridResults[0,3].View = new SourceGrid.Cells.Views.Header();
				gridResults[0,3].Editor.EnableEdit = false;

				gridResults[0,4] = new SourceGrid.Cells.Cell("-Shear (" + m_oCulvertData.ProjectInfo.ForceLarge_Str + "/" + m_oCulvertData.ProjectInfo.LengthLarge_Str + ")", typeof(string));
				gridResults[0,4].View = new SourceGrid.Cells.Views.Header();
				gridResults[0,4].Editor.EnableEdit = false;

				gridResults[0,5] = new SourceGrid.Cells.Cell("+Axial Force (" + m_oCulvertData.ProjectInfo.ForceLarge_Str + "/" + m_oCulvertData.ProjectInfo.LengthLarge_Str + ")", typeof(string));
				gridResults[0,5].View = new SourceGrid.Cells.Views.Header();
				gridResults[0,5].Editor.EnableEdit = false;

				gridResults[0,6] = new SourceGrid.Cells.Cell("-Axial Force (" + m_oCulvertData.ProjectInfo.ForceLarge_Str + "/" + m_oCulvertData.ProjectInfo.LengthLarge_Str + ")", typeof(string));
				gridResults[0,6].View = new SourceGrid.Cells.Views.Header();
				gridResults[0,6].Editor.EnableEdit = false;
			}

			// Each member branch sets the result block and the station geometry. Thicknesses are
			// divided by 12 before being added to ClearHeight or ClearSpan, and the Convert call
			// treats the sum as feet. Example for exterior walls with ClearHeight 6 and both slabs
			// 12: rIncrement = (6 + 0.5 + 0.5) / 10 = 0.7, so stations run 0.5, 1.2, ... up to 0.5
			// + 7.0 = 7.5 ft. That is from mid-thickness of the bottom slab to mid-thickness of
			// the top slab.
			if (cmbMember.Text == "Exterior walls") 
			{
				intCounter = 1; // external walls
				rIncrement = ((float)m_oCulvertData.ClearHeight + (float)m_oCulvertData.TopSlabThickness / 12.0F/2.0F + 
					(float)m_oCulvertData.BottomSlabThickness / 12.0F/2.0F)/10.0F;
                rFullInteriorWallCenterline = m_oCulvertData.ClearHeight + (float)m_oCulvertData.TopSlabThickness / 12.0F +
                    (float)m_oCulvertData.BottomSlabThickness / 12.0F;
				for (i = 0; i < 11; i++) 
					rValuesInWallCoordinateSystemForGrid[i] = (float)((float)m_oCulvertData.BottomSlabThickness / 12.0F/2.0F + rIncrement * i).Convert(Length.Feet, m_oCulvertData.ProjectInfo.LengthLarge);
			} 
			else if (cmbMember.Text == "Top slab") 
			{
				// The single-box top slab spans between two exterior walls. Its stations start at
				// half the wall thickness and step a tenth of (wall thickness + ClearSpan). With a
				// 12 wall and ClearSpan 10, the step is 1.1 and the stations run from 0.5 to 11.5
				// ft.
				intCounter = 2; // top slab
				rIncrement = ((float)m_oCulvertData.ExteriorWallThickness / 12.0F + m_oCulvertData.ClearSpan) / 10.0F;
                rFullInteriorWallCenterline = (float)m_oCulvertData.ExteriorWallThickness / 12.0F + m_oCulvertData.ClearSpan + (float)m_oCulvertData.ExteriorWallThickness / 12.0F;
				for (i = 0; i < 11; i++) 
					rValuesInWallCoordinateSystemForGrid[i] = (float)((float)m_oCulvertData.ExteriorWallThickness / 12.0F/2.0F + rIncrement * i).Convert(Length.Feet, m_oCulvertData.ProjectInfo.LengthLarge);
			} 
			else if (cmbMember.Text == "Top slabs" || cmbMember.Text == "Top slab for exterior cells") 
			{
				// The exterior-cell slab spans from an exterior wall to an interior wall, so its
				// span adds half of each thickness. It shares block 2 with the single-box top
				// slab.
				intCounter = 2; // top slab
				rIncrement = ((float)m_oCulvertData.ExteriorWallThickness / 12.0F / 2.0F + (float)m_oCulvertData.InteriorWallThickness / 12.0F / 2.0F + m_oCulvertData.ClearSpan) / 10.0F;
                rFullInteriorWallCenterline = (float)m_oCulvertData.ExteriorWallThickness / 12.0F + m_oCulvertData.ClearSpan + (float)m_oCulvertData.InteriorWallThickness / 12.0F;
				for (i = 0; i < 11; i++) 
					rValuesInWallCoordinateSystemForGrid[i] = (float)((float)m_oCulvertData.ExteriorWallThickness / 12.0F/2.0F + rIncrement * i).Convert(Length.Feet, m_oCulvertData.ProjectInfo.LengthLarge);
			} 
			else if (cmbMember.Text == "Interior wall" || cmbMember.Text == "Interior walls" || cmbMember.Text == "Interior wall for exterior cells") 
			{
				// The interior walls of two- and three-box culverts and the exterior-cell interior
				// wall of four-box culverts all share block 3. They use the same vertical station
				// geometry as the exterior walls.
				intCounter = 3; // interior walls
				rIncrement = ((float)m_oCulvertData.ClearHeight + (float)m_oCulvertData.TopSlabThickness / 12.0F/2.0F + 
					(float)m_oCulvertData.BottomSlabThickness / 12.0F/2.0F)/10.0F;
                rFullInteriorWallCenterline = m_oCulvertData.ClearHeight + (float)m_oCulvertData.TopSlabThickness / 12.0F +
                    (float)m_oCulvertData.BottomSlabThickness / 12.0F;
				for (i = 0; i < 11; i++) 
					rValuesInWallCoordinateSystemForGrid[i] = (float)((float)m_oCulvertData.BottomSlabThickness / 12.0F/2.0F + rIncrement * i).Convert(Length.Feet, m_oCulvertData.ProjectInfo.LengthLarge);
			} 
			else if (cmbMember.Text == "Bottom slab") 
			{
				// Block 4 holds the bottom slab for the exterior cells. The single-box bottom slab
				// uses the same span geometry as the single-box top slab.
				intCounter = 4; // bottom slab
				rIncrement = ((float)m_oCulvertData.ExteriorWallThickness/12.0F + m_oCulvertData.ClearSpan) / 10.0F;
                rFullInteriorWallCenterline = (float)m_oCulvertData.ExteriorWallThickness / 12.0F + m_oCulvertData.ClearSpan + (float)m_oCulvertData.ExteriorWallThickness / 12.0F;
				for (i = 0; i < 11; i++) 
					rValuesInWallCoordinateSystemForGrid[i] = (float)((float)m_oCulvertData.ExteriorWallThickness / 12.0F/2.0F + rIncrement * i).Convert(Length.Feet, m_oCulvertData.ProjectInfo.LengthLarge);
			} 
			else if (cmbMember.Text == "Bottom slabs" || cmbMember.Text == "Bottom slab for exterior cells") 
			{
				intCounter = 4; // bottom slab
				rIncrement = ((float)m_oCulvertData.ExteriorWallThickness / 12.0F / 2.0F + (float)m_oCulvertData.InteriorWallThickness / 12.0F / 2.0F + m_oCulvertData.ClearSpan) / 10.0F;
                rFullInteriorWallCenterline = (float)m_oCulvertData.ExteriorWallThickness / 12.0F + m_oCulvertData.ClearSpan + (float)m_oCulvertData.InteriorWallThickness / 12.0F;
				for (i = 0; i < 11; i++) 
					rValuesInWallCoordinateSystemForGrid[i] = (float)((float)m_oCulvertData.ExteriorWallThickness/12.0F/2.0F + rIncrement * i).Convert(Length.Feet, m_oCulvertData.ProjectInfo.LengthLarge);
			} 
			else if (cmbMember.Text == "Top slab for interior cell" || cmbMember.Text == "Top slab for interior cells") 
			{
				// Interior-cell slabs span between two interior walls, so stations start at half
				// the interior wall thickness and step a tenth of (interior wall thickness +
				// ClearSpan). The top slab reads block 5 and the bottom slab block 7.
				intCounter = 5; // top slab
				rIncrement = ((float)m_oCulvertData.InteriorWallThickness/12.0F + m_oCulvertData.ClearSpan)/10.0F;
                rFullInteriorWallCenterline = 2.0F * (float)m_oCulvertData.InteriorWallThickness/12.0F + m_oCulvertData.ClearSpan;
				for (i = 0; i < 11; i++) 
					rValuesInWallCoordinateSystemForGrid[i] = (float)((float)m_oCulvertData.InteriorWallThickness/12.0F/2.0F + rIncrement*i).Convert(Length.Feet, m_oCulvertData.ProjectInfo.LengthLarge);
			} 
			else if (cmbMember.Text == "Bottom slab for interior cell" || cmbMember.Text == "Bottom slab for interior cells") 
			{
				intCounter = 7; // bottom slab
				rIncrement = ((float)m_oCulvertData.InteriorWallThickness/12.0F + m_oCulvertData.ClearSpan)/10.0F;
                rFullInteriorWallCenterline = 2.0F * (float)m_oCulvertData.InteriorWallThickness / 12.0F + m_oCulvertData.ClearSpan;
				for (i = 0; i < 11; i++) 
					rValuesInWallCoordinateSystemForGrid[i] = (float)((float)m_oCulvertData.InteriorWallThickness/12.0F/2.0F + rIncrement * i).Convert(Length.Feet, m_oCulvertData.ProjectInfo.LengthLarge);
			} 
			else if (cmbMember.Text == "Interior wall for interior cells") 
			{
				// Only four-box culverts list this member. It reads block 6, with the same
				// vertical geometry as the other walls.
				intCounter = 6; // interior walls
				rIncrement = ((float)m_oCulvertData.ClearHeight + (float)m_oCulvertData.TopSlabThickness / 12.0F/2.0F + 
					(float)m_oCulvertData.BottomSlabThickness / 12.0F/2.0F)/10.0F;
                rFullInteriorWallCenterline = m_oCulvertData.ClearHeight + (float)m_oCulvertData.TopSlabThickness / 12.0F +
                    (float)m_oCulvertData.BottomSlabThickness / 12.0F;
				for (i = 0; i < 11; i++) 
					rValuesInWallCoordinateSystemForGrid[i] = (float)((float)m_oCulvertData.BottomSlabThickness / 12.0F/2.0F + rIncrement * i).Convert(Length.Feet, m_oCulvertData.ProjectInfo.LengthLarge);
			}

			// Rows 1 to 11 of column 0 receive the station positions, since row 0 is the header.
			for (k = 0; k < 11; k++) 
			{
				gridResults[k+1,0] = new SourceGrid.Cells.Cell(rValuesInWallCoordinateSystemForGrid[k], typeof(System.Single));
				gridResults[k+1,0].View = new SourceGrid.Cells.Views.Cell();
				// The cast below relies on the editor created for a Single cell being a
				// ValidatorTypeConverter, or it throws. Assigning ntcConverter applies the
				// two-decimal format.
				gridResults[k + 1, 0].Editor.EnableEdit = false;
				((ValidatorTypeConverter)gridResults[k + 1, 0].Editor).TypeConverter = ntcConverter;
			}

			// The selected fill depth, read from oFillDepths by combo index, keys all three
			// lookups below.
			double nTruckOffset = System.Convert.ToDouble(oFillDepths[cmbFillDepth.SelectedIndex]);
			string strTruckType = cmbTruck.Text;

			ResultsLibrary.DL_AnalysisResultsValue rDLResult = new ResultsLibrary.DL_AnalysisResultsValue();

            // The flag given to the converter is true for US units. The flag given to the lookup
            // on the next line is true for metric units. Both test the same Units setting.
            Renledex.Converter objConverter = new Renledex.Converter((m_oCulvertData.Units == UnitTypes.US) ? true : false);

			// Dead-load record for this depth, independent of the truck. Its BypassLL flag decides
			// whether the live-load record is fetched and shown.
			ResultsLib.RetrieveDictionaryEntry((float)nTruckOffset, (m_oCulvertData.Units == UnitTypes.Metric)? true : false, objConverter, out rDLResult);

			ResultsLibrary.LL_AnalysisResultsValue llResult = new ResultsLibrary.LL_AnalysisResultsValue();

			// When BypassLL is set, llResult stays the freshly constructed value. The LL rows are
			// then filled with zeros further down instead of read from it.
			if (!rDLResult.BypassLL) 
			{
				ResultsLib.RetrieveDictionaryEntry(strTruckType, nTruckOffset, out llResult);
			}

			ResultsLibrary.LoadComboArrays loadComboResult = new ResultsLibrary.LoadComboArrays();
			// Combination results are fetched for every load type, including those that never
			// display them.
			ResultsLib.RetrieveDictionaryEntry(strTruckType, nTruckOffset, out loadComboResult);

			// Row l reads index l + (intCounter - 1) * 11 from the unfactored dead-load arrays,
			// and l + (intCounter - 1) * 12 from the live-load and combination arrays. For block 3
			// at row 4, that is index 26 and index 28. Values are converted from foot-kips or kips
			// into the project's large units.
			for (l = 0; l < 11; l++) 
			{
				if (cmbLoadType.Text == "Unfactored Dead Load (DL)") 
				{
					// Every specification except STND shows the DL arrays on their own.
					if (!m_oCulvertData.IsSpecificationSTND()) 
					{
						gridResults[l+1,1] = new SourceGrid.Cells.Cell(((float)rDLResult.rMdlUnfTenth[l + (intCounter - 1) * 11]).Convert(Moment.FootKips, m_oCulvertData.ProjectInfo.MomentLarge), typeof(System.Single));
						gridResults[l + 1, 1].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 1].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 1].Editor).TypeConverter = ntcConverter;

						gridResults[l+1,2] = new SourceGrid.Cells.Cell(((float)rDLResult.rVdlUnfTenth[l + (intCounter - 1) * 11]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
						gridResults[l + 1, 2].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 2].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 2].Editor).TypeConverter = ntcConverter;

						gridResults[l+1,3] = new SourceGrid.Cells.Cell(((float)rDLResult.rPdlUnfTenth[l + (intCounter - 1) * 11]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
						gridResults[l + 1, 3].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 3].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 3].Editor).TypeConverter = ntcConverter;
					} 
					else 
					{
						// STND checks with add'l loads: DL, EV, WS
						double rAccDL = rDLResult.rMdlUnfTenth[l + (intCounter - 1)*11] + rDLResult.rMevUnfTenth[l + (intCounter - 1)*11] + rDLResult.rMdwUnfTenth[l + (intCounter - 1)*11];
						gridResults[l+1,1] = new SourceGrid.Cells.Cell(((float)rAccDL).Convert(Moment.FootKips, m_oCulvertData.ProjectInfo.MomentLarge), typeof(System.Single));
						gridResults[l + 1, 1].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 1].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 1].Editor).TypeConverter = ntcConverter;

						double rAccEH = rDLResult.rVdlUnfTenth[l + (intCounter - 1) * 11] + rDLResult.rVevUnfTenth[l + (intCounter - 1) * 11] + rDLResult.rVdwUnfTenth[l + (intCounter - 1) * 11];
						gridResults[l+1,2] = new SourceGrid.Cells.Cell(((float)rAccEH).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
						gridResults[l + 1, 2].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 2].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 2].Editor).TypeConverter = ntcConverter;

						double rAccWA = rDLResult.rPdlUnfTenth[l + (intCounter - 1) * 11] + rDLResult.rPevUnfTenth[l + (intCounter - 1) * 11] + rDLResult.rPdwUnfTenth[l + (intCounter - 1) * 11];
						gridResults[l+1,3] = new SourceGrid.Cells.Cell(((float)rAccWA).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
						gridResults[l + 1, 3].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 3].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 3].Editor).TypeConverter = ntcConverter;
					}
				} 
				else if (cmbLoadType.Text == "Unfactored Earth Horizontal Load (EH)") 
				{
					// Outside STND, the EH rows come from the sp arrays alone.
					if (!m_oCulvertData.IsSpecificationSTND()) 
					{
						gridResults[l+1,1] = new SourceGrid.Cells.Cell(((float)rDLResult.rMspUnfTenth[l + (intCounter - 1) * 11]).Convert(Moment.FootKips, m_oCulvertData.ProjectInfo.MomentLarge), typeof(System.Single));
						gridResults[l + 1, 1].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 1].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 1].Editor).TypeConverter = ntcConverter;

						gridResults[l+1,2] = new SourceGrid.Cells.Cell(((float)rDLResult.rVspUnfTenth[l + (intCounter - 1) * 11]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
						gridResults[l + 1, 2].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 2].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 2].Editor).TypeConverter = ntcConverter;

						gridResults[l+1,3] = new SourceGrid.Cells.Cell(((float)rDLResult.rPspUnfTenth[l + (intCounter - 1) * 11]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
						gridResults[l + 1, 3].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 3].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 3].Editor).TypeConverter = ntcConverter;
					} 
					else 
					{
						// STND DSC-I: EH; checks, EH = SP and LS
						double rAccEH = rDLResult.rMspUnfTenth[l + (intCounter - 1) * 11] + rDLResult.rMlsUnfTenth[l + (intCounter - 1) * 11];
						gridResults[l+1,1] = new SourceGrid.Cells.Cell(((float)rAccEH).Convert(Moment.FootKips, m_oCulvertData.ProjectInfo.MomentLarge), typeof(System.Single));
						gridResults[l + 1, 1].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 1].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 1].Editor).TypeConverter = ntcConverter;

						double rAccVEH = rDLResult.rVspUnfTenth[l + (intCounter - 1) * 11] + rDLResult.rVlsUnfTenth[l + (intCounter - 1) * 11];
						gridResults[l+1,2] = new SourceGrid.Cells.Cell(((float)rAccVEH).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
						gridResults[l + 1, 2].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 2].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 2].Editor).TypeConverter = ntcConverter;

						double rAccPEH = rDLResult.rPspUnfTenth[l + (intCounter - 1) * 11] + rDLResult.rPlsUnfTenth[l + (intCounter - 1) * 11];
						gridResults[l+1,3] = new SourceGrid.Cells.Cell(((float)rAccPEH).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
						gridResults[l + 1, 3].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 3].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 3].Editor).TypeConverter = ntcConverter;
					}
				} 
				else if (cmbLoadType.Text == "Unfactored Water Pressure (WA)") 
				{
					// WA reads the same three wp arrays under every specification.
					gridResults[l+1,1] = new SourceGrid.Cells.Cell(((float)rDLResult.rMwpUnfTenth[l + (intCounter - 1) * 11]).Convert(Moment.FootKips, m_oCulvertData.ProjectInfo.MomentLarge), typeof(System.Single));
					gridResults[l + 1, 1].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 1].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 1].Editor).TypeConverter = ntcConverter;

					gridResults[l+1,2] = new SourceGrid.Cells.Cell(((float)rDLResult.rVwpUnfTenth[l + (intCounter - 1) * 11]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
					gridResults[l + 1, 2].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 2].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 2].Editor).TypeConverter = ntcConverter;

					gridResults[l+1,3] = new SourceGrid.Cells.Cell(((float)rDLResult.rPwpUnfTenth[l + (intCounter - 1) * 11]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
					gridResults[l + 1, 3].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 3].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 3].Editor).TypeConverter = ntcConverter;
				} 
				else if (cmbLoadType.Text == "Unfactored Earth Vertical Load (EV)") 
				{
					// EV, WS and LS are listed only under LRFD, so this branch and the next two
					// are reached only for LRFD projects.
					gridResults[l+1,1] = new SourceGrid.Cells.Cell(((float)rDLResult.rMevUnfTenth[l + (intCounter - 1) * 11]).Convert(Moment.FootKips, m_oCulvertData.ProjectInfo.MomentLarge), typeof(System.Single));
					gridResults[l + 1, 1].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 1].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 1].Editor).TypeConverter = ntcConverter;

					gridResults[l+1,2] = new SourceGrid.Cells.Cell(((float)rDLResult.rVevUnfTenth[l + (intCounter - 1) * 11]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
					gridResults[l + 1, 2].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 2].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 2].Editor).TypeConverter = ntcConverter;

					gridResults[l+1,3] = new SourceGrid.Cells.Cell(((float)rDLResult.rPevUnfTenth[l + (intCounter - 1) * 11]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
					gridResults[l + 1, 3].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 3].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 3].Editor).TypeConverter = ntcConverter;
				} 
				else if (cmbLoadType.Text == "Unfactored Wearing Surface (WS)") 
				{
					gridResults[l+1,1] = new SourceGrid.Cells.Cell(((float)rDLResult.rMdwUnfTenth[l + (intCounter - 1) * 11]).Convert(Moment.FootKips, m_oCulvertData.ProjectInfo.MomentLarge), typeof(System.Single));
					gridResults[l + 1, 1].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 1].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 1].Editor).TypeConverter = ntcConverter;

					gridResults[l+1,2] = new SourceGrid.Cells.Cell(((float)rDLResult.rVdwUnfTenth[l + (intCounter - 1) * 11]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
					gridResults[l + 1, 2].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 2].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 2].Editor).TypeConverter = ntcConverter;

					gridResults[l+1,3] = new SourceGrid.Cells.Cell(((float)rDLResult.rPdwUnfTenth[l + (intCounter - 1) * 11]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
					gridResults[l + 1, 3].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 3].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 3].Editor).TypeConverter = ntcConverter;
				} 
				else if (cmbLoadType.Text == "Unfactored Live Load Surcharge (LS)") 
				{
					gridResults[l+1,1] = new SourceGrid.Cells.Cell(((float)rDLResult.rMlsUnfTenth[l + (intCounter - 1) * 11]).Convert(Moment.FootKips, m_oCulvertData.ProjectInfo.MomentLarge), typeof(System.Single));
					gridResults[l + 1, 1].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 1].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 1].Editor).TypeConverter = ntcConverter;

					gridResults[l+1,2] = new SourceGrid.Cells.Cell(((float)rDLResult.rVlsUnfTenth[l + (intCounter - 1) * 11]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
					gridResults[l + 1, 2].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 2].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 2].Editor).TypeConverter = ntcConverter;

					gridResults[l+1,3] = new SourceGrid.Cells.Cell(((float)rDLResult.rPlsUnfTenth[l + (intCounter - 1) * 11]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
					gridResults[l + 1, 3].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 3].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 3].Editor).TypeConverter = ntcConverter;
				} 
				else if (cmbLoadType.Text == "Unfactored Live Load (LL)") 
				{
					// The positive and negative live-load envelopes fill columns 1 to 6 in header
					// order.
					if (!rDLResult.BypassLL) 
					{
						gridResults[l+1,1] = new SourceGrid.Cells.Cell(((float)llResult.rMllposUnfTenth[l + (intCounter - 1) * 12]).Convert(Moment.FootKips, m_oCulvertData.ProjectInfo.MomentLarge), typeof(System.Single));
						gridResults[l + 1, 1].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 1].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 1].Editor).TypeConverter = ntcConverter;

						gridResults[l+1,2] = new SourceGrid.Cells.Cell(((float)llResult.rMllnegUnfTenth[l + (intCounter - 1) * 12]).Convert(Moment.FootKips, m_oCulvertData.ProjectInfo.MomentLarge), typeof(System.Single));
						gridResults[l + 1, 2].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 2].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 2].Editor).TypeConverter = ntcConverter;

						gridResults[l+1,3] = new SourceGrid.Cells.Cell(((float)llResult.rVllposUnfTenth[l + (intCounter - 1) * 12]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
						gridResults[l + 1, 3].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 3].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 3].Editor).TypeConverter = ntcConverter;

						gridResults[l+1,4] = new SourceGrid.Cells.Cell(((float)llResult.rVllnegUnfTenth[l + (intCounter - 1) * 12]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
						gridResults[l + 1, 4].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 4].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 4].Editor).TypeConverter = ntcConverter;

						gridResults[l+1,5] = new SourceGrid.Cells.Cell(((float)llResult.rPllposUnfTenth[l + (intCounter - 1) * 12]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
						gridResults[l + 1, 5].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 5].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 5].Editor).TypeConverter = ntcConverter;

						gridResults[l+1,6] = new SourceGrid.Cells.Cell(((float)llResult.rPllnegUnfTenth[l + (intCounter - 1) * 12]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
						gridResults[l + 1, 6].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 6].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 6].Editor).TypeConverter = ntcConverter;
					} 
					else 
					{
						// With BypassLL set, all six LL cells show zero, so the table keeps its
						// 7-column shape.
						gridResults[l + 1, 1] = new SourceGrid.Cells.Cell(0.0F.Convert(Moment.FootKips, m_oCulvertData.ProjectInfo.MomentLarge), typeof(System.Single));
						gridResults[l + 1, 1].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 1].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 1].Editor).TypeConverter = ntcConverter;

						gridResults[l + 1, 2] = new SourceGrid.Cells.Cell(0.0F.Convert(Moment.FootKips, m_oCulvertData.ProjectInfo.MomentLarge), typeof(System.Single));
						gridResults[l + 1, 2].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 2].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 2].Editor).TypeConverter = ntcConverter;

						gridResults[l + 1, 3] = new SourceGrid.Cells.Cell(0.0F.Convert(Moment.FootKips, m_oCulvertData.ProjectInfo.MomentLarge), typeof(System.Single));
						gridResults[l + 1, 3].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 3].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 3].Editor).TypeConverter = ntcConverter;

						gridResults[l + 1, 4] = new SourceGrid.Cells.Cell(0.0F.Convert(Moment.FootKips, m_oCulvertData.ProjectInfo.MomentLarge), typeof(System.Single));
						gridResults[l + 1, 4].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 4].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 4].Editor).TypeConverter = ntcConverter;

						gridResults[l + 1, 5] = new SourceGrid.Cells.Cell(0.0F.Convert(Moment.FootKips, m_oCulvertData.ProjectInfo.MomentLarge), typeof(System.Single));
						gridResults[l + 1, 5].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 5].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 5].Editor).TypeConverter = ntcConverter;

						gridResults[l + 1, 6] = new SourceGrid.Cells.Cell(0.0F.Convert(Moment.FootKips, m_oCulvertData.ProjectInfo.MomentLarge), typeof(System.Single));
						gridResults[l + 1, 6].View = new SourceGrid.Cells.Views.Cell();
						gridResults[l + 1, 6].Editor.EnableEdit = false;
						((ValidatorTypeConverter)gridResults[l + 1, 6].Editor).TypeConverter = ntcConverter;
					}
				} 
				else if (cmbLoadType.Text == "Load Factor Design") 
				{
					// Load Factor Design reads the LFD arrays. It is the only combination LRFD
					// projects and load-factor STND or AREMA projects can select.
					gridResults[l+1, 1] = new SourceGrid.Cells.Cell(((float)loadComboResult.rMposLFDTenth[l + (intCounter - 1) * 12]).Convert(Moment.FootKips, m_oCulvertData.ProjectInfo.MomentLarge), typeof(System.Single));
					gridResults[l + 1, 1].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 1].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 1].Editor).TypeConverter = ntcConverter;

					gridResults[l+1, 2] = new SourceGrid.Cells.Cell(((float)loadComboResult.rMnegLFDTenth[l + (intCounter - 1) * 12]).Convert(Moment.FootKips, m_oCulvertData.ProjectInfo.MomentLarge), typeof(System.Single));
					gridResults[l + 1, 2].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 2].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 2].Editor).TypeConverter = ntcConverter;

					gridResults[l+1, 3] = new SourceGrid.Cells.Cell(((float)loadComboResult.rVposLFDTenth[l + (intCounter - 1) * 12]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
					gridResults[l + 1, 3].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 3].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 3].Editor).TypeConverter = ntcConverter;

					gridResults[l+1, 4] = new SourceGrid.Cells.Cell(((float)loadComboResult.rVnegLFDTenth[l + (intCounter - 1) * 12]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
					gridResults[l + 1, 4].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 4].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 4].Editor).TypeConverter = ntcConverter;

					gridResults[l+1, 5] = new SourceGrid.Cells.Cell(((float)loadComboResult.rPposLFDTenth[l + (intCounter - 1) * 12]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
					gridResults[l + 1, 5].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 5].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 5].Editor).TypeConverter = ntcConverter;

					gridResults[l+1, 6] = new SourceGrid.Cells.Cell(((float)loadComboResult.rPnegLFDTenth[l + (intCounter - 1) * 12]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
					gridResults[l + 1, 6].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 6].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 6].Editor).TypeConverter = ntcConverter;
				} 
				else if (cmbLoadType.Text == "Service Load Design") 
				{
					// Reached only for STND or AREMA projects whose design method is service load.
					gridResults[l+1, 1] = new SourceGrid.Cells.Cell(((float)loadComboResult.rMposSLDTenth[l + (intCounter - 1) * 12]).Convert(Moment.FootKips, m_oCulvertData.ProjectInfo.MomentLarge), typeof(System.Single));
					gridResults[l + 1, 1].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 1].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 1].Editor).TypeConverter = ntcConverter;

					gridResults[l+1, 2] = new SourceGrid.Cells.Cell(((float)loadComboResult.rMnegSLDTenth[l + (intCounter - 1) * 12]).Convert(Moment.FootKips, m_oCulvertData.ProjectInfo.MomentLarge), typeof(System.Single));
					gridResults[l + 1, 2].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 2].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 2].Editor).TypeConverter = ntcConverter;

					gridResults[l+1, 3] = new SourceGrid.Cells.Cell(((float)loadComboResult.rVposSLDTenth[l + (intCounter - 1) * 12]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
					gridResults[l + 1, 3].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 3].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 3].Editor).TypeConverter = ntcConverter;

					gridResults[l+1, 4] = new SourceGrid.Cells.Cell(((float)loadComboResult.rVnegSLDTenth[l + (intCounter - 1) * 12]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
					gridResults[l + 1, 4].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 4].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 4].Editor).TypeConverter = ntcConverter;

					gridResults[l+1, 5] = new SourceGrid.Cells.Cell(((float)loadComboResult.rPposSLDTenth[l + (intCounter - 1) * 12]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
					gridResults[l + 1, 5].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 5].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 5].Editor).TypeConverter = ntcConverter;

					gridResults[l+1, 6] = new SourceGrid.Cells.Cell(((float)loadComboResult.rPnegSLDTenth[l + (intCounter - 1) * 12]).Convert(Force.Kips, m_oCulvertData.ProjectInfo.ForceLarge), typeof(System.Single));
					gridResults[l + 1, 6].View = new SourceGrid.Cells.Views.Cell();
					gridResults[l + 1, 6].Editor.EnableEdit = false;
					((ValidatorTypeConverter)gridResults[l + 1, 6].Editor).TypeConverter = ntcConverter;
				}
			}


			// Redraws the grid once, after every cell has been replaced.
			gridResults.Refresh();
		}

		/// <summary>
		/// A close by the user is cancelled and the form is hidden instead. The same instance, with
		/// its selections and table, can then be shown again. Closes for any other reason go ahead.
		/// </summary>
		private void frmResultsGrid_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel=true; 
				Hide();
			}
		}


		/// <summary>
		/// A new truck changes the key for the live-load and combination lookups. The dead-load
		/// lookup depends on fill depth only.
		/// </summary>
		private void cmbTruck_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!m_blnLoading)
				FillGrid();
		}
	}
}

/*
 * Keeps the reinforcement form's grids consistent as the user edits cells. It uses seven
 * SourceGrid controllers, each holding the owning form so it can read and write that form's grids
 * and culvert data. The reinforcement controller checks spacing, applies mesh sheet rules chosen
 * by the sheet count and lap combo boxes, and recomputes the area columns of the edited row
 * through CalculateAreaProvided. Each wall and slab controller recomputes column 4 from columns 2
 * and 3, chains the later rows, and then calls the form's matching Read method to copy the grid
 * back.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells;
using Renledex;


namespace SolmeVan
{
	/// <summary>
    /// Summary description for frmReinforcement.
	/// </summary>
	public partial class frmReinforcement : System.Windows.Forms.Form
    {

 #region GridReinforcement_events

		/// <summary>
		/// Reacts to edits in gridReinforcement and must be built with the owning form, since every
		/// step reads that form's grid, combo boxes and m_oCulvertData. The steps run in order: the
		/// base handling, then spacing checks, then mesh grouping, then area output, all for the
		/// edited row only.
		/// </summary>
		private class GridValueChangedEvent : SourceGrid.Cells.Controllers.ControllerBase
		{
			private frmReinforcement mFrm;
			public GridValueChangedEvent( frmReinforcement frm ) 
			{
		
				mFrm = frm;
			}
			
			public override void OnValueChanged( SourceGrid.CellContext sender, EventArgs e )
			{
                // get current form string
                string FormID = mFrm.m_oCulvertData.Reinforcement.SpecType;
				
				base.OnValueChanged( sender, e );
                #region calculate groupbox 2
                int units;
                // The converter flag is true only when Units casts to zero, and every later unit
                // conversion in this method goes through this converter.
                if ((int)mFrm.m_oCulvertData.Units != 0)
                    units = 0;
                else
                    units = 1;
                Renledex.Converter c = new Renledex.Converter(units != 0);
				
                object val = mFrm.gridReinforcement[sender.Position.Row, 2].Value;
                int si =0;
                // For mesh, the column 2 size is scaled by 100 and rounded to an integer, so 0.25
                // becomes 25. Rebar sizes are taken as whole numbers.
                if (mFrm.m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
                    si = Convert.ToInt32(Convert.ToDouble(val) * 100);
                else
                    si = Convert.ToInt32(
				Convert.ToSingle(mFrm.gridReinforcement[sender.Position.Row, 2].Value));			
                // Spacing is divided by in_to_mm before it is compared with the limits and passed
                // to the area calculation. The cast unboxes a float, so a cell holding a double or
                // an int throws InvalidCastException.
                float s = (float)mFrm.gridReinforcement[sender.Position.Row, 3].Value / (float)c.in_to_mm;
                float sn = 0;
                // Column 5 is read only for mesh, and an empty cell counts as zero.
                if (mFrm.m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
                    sn = (float)(mFrm.gridReinforcement[sender.Position.Row, 5].Value ?? 0.0f) / (float)c.in_to_mm;

                float Ai;

                // A spacing below the minimum is replaced in column 3 by the minimum for the
                // current units, and the calculation continues with s set to 2.
                if ( s < 1.96 ) 
                {
                    if (mFrm.m_oCulvertData.Units == UnitTypes.US)
                    {
                        MessageBox.Show("Spacing cannot be less than 2 inches.", "Invalid Data",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                        mFrm.gridReinforcement[sender.Position.Row, 3].Value = 2.0f;
                    }
                    else
                    {
                        MessageBox.Show("Spacing cannot be less than 50 mm.", "Invalid Data",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
						mFrm.gridReinforcement[sender.Position.Row, 3].Value = 50.0f;
					}
					s = 2;
				}
                else if (mFrm.m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh && Math.Min(s, sn) < 3.92)
                {
                    object val2 = mFrm.gridReinforcement[sender.Position.Row, 4].Value ?? 0.0f;
                    if ((float)val2 > 0)
                    {
                        if (mFrm.m_oCulvertData.Units == UnitTypes.US)
                        {
                            MessageBox.Show("Spacing cannot be less than 4 inches when nesting.", "Invalid Data",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                            mFrm.gridReinforcement[sender.Position.Row, 3].Value = 4.0f;
                            mFrm.gridReinforcement[sender.Position.Row, 5].Value = 4.0f;
                        }
                        else
                        {
                            MessageBox.Show("Spacing cannot be less than 100 mm when nesting.", "Invalid Data",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                            mFrm.gridReinforcement[sender.Position.Row, 3].Value = 100.0f;
                            mFrm.gridReinforcement[sender.Position.Row, 5].Value = 100.0f;
                        }
                    }
                }
                if (mFrm.m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
                {
                    // FlagFourtyPercent runs over the whole grid first. The row label in column 1
                    // is then passed to the grouping calls. Interior rules run only when
                    // cmbNumIntSheets is at index 0, while some exterior rule runs for every
                    // exterior sheet count.
                    mFrm.FlagFourtyPercent(ref mFrm.gridReinforcement);
                    string Name = (string)mFrm.gridReinforcement[sender.Position.Row, 1].Value;
                    if (mFrm.cmbNumIntSheets.SelectedIndex == 0)
                    {
                        if (mFrm.cmbIntSheetLaps.SelectedIndex == 1)
                        {
                            // With lap index 1, the B1 label is passed to SetRowToSmallerOf along
                            // with the two A labels. For inverted three-sided designs the call is
                            // repeated with A100 labelled AS3.
                            mFrm.SetRowToSmallerOf(mFrm, Name, "B1 (AS4)", "A100 (AS2)", "A200 (AS3)");
                            if (mFrm.CulvertDataObject.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                                mFrm.SetRowToSmallerOf(mFrm, Name, "B1 (AS4)", "A100 (AS3)", "A200 (AS3)");
                        }
                        else
                        {
                            // Without that lap choice the labels go to SetGroupEqual twice: first
                            // all three with flags true, false, then the two A rows with false,
                            // true.
                            mFrm.SetGroupEqual(mFrm, sender.Position.Row, Name, true, false, "B1 (AS4)", "A100 (AS2)", "A200 (AS3)");
                            mFrm.SetGroupEqual(mFrm, sender.Position.Row, Name, false, true, "A100 (AS2)", "A200 (AS3)");
                        }
                    }
                    if (mFrm.cmbNumExtSheets.SelectedIndex == 0)
                    {
                        if (mFrm.cmbExtSheetLaps.SelectedIndex == 1)
                        {
                            // The A300 and A1 pair and the A400 and A2 pair are grouped before
                            // SetRowToSmallerOf is called for B2.
                            mFrm.SetGroupEqual(mFrm, sender.Position.Row, Name, true, true, "A300 (AS7)", "A1 (AS1)");
                            mFrm.SetGroupEqual(mFrm, sender.Position.Row, Name, true, true, "A400 (AS8)", "A2 (AS1)");
                            mFrm.SetRowToSmallerOf(mFrm, Name, "B2 (AS1)", "A300 (AS7)", "A400 (AS8)");
                        }
                        else
                        {
                            mFrm.SetGroupEqual(mFrm, sender.Position.Row, Name, true, false, "A300 (AS7)", "A400 (AS8)", "A1 (AS1)", "A2 (AS1)", "B2 (AS1)");
                            mFrm.SetGroupEqual(mFrm, sender.Position.Row, Name, false, true, "A1 (AS1)", "A2 (AS1)", "B2 (AS1)");
                        }
                    }
                    else
                    {
                        // For other exterior sheet counts, only the pairings or the A1, A2 and B2
                        // group are passed on, and B2 is never passed to SetRowToSmallerOf.
                        if (mFrm.cmbExtSheetLaps.SelectedIndex == 1)
                        {
                            mFrm.SetGroupEqual(mFrm, sender.Position.Row, Name, true, true, "A300 (AS7)", "A1 (AS1)");
                            mFrm.SetGroupEqual(mFrm, sender.Position.Row, Name, true, true, "A400 (AS8)", "A2 (AS1)");
                        }
                        else
                        {
                            mFrm.SetGroupEqual(mFrm, sender.Position.Row, Name, false, true, "A1 (AS1)", "A2 (AS1)", "B2 (AS1)");
                        }
                    }
                }
                if (mFrm.m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                {
                    // A rebar row gets one area from size and spacing with a count of 1. It is
                    // converted by in2ft_to_mm2m into column 4, which for mesh is an input column
                    // instead.
                    Ai = mFrm.m_oCulvertData.CalculateAreaProvided(si, s, 1, FormID);
                    mFrm.gridReinforcement[sender.Position.Row, 4].Value = (float)(Ai * c.in2ft_to_mm2m);
                }
                else
                {
                    string temp = (string)mFrm.gridReinforcement[sender.Position.Row, 1].Value;
                    // Only the first word of the label is compared, so a label such as "C100
                    // (AS5)" matches "C100".
                    temp = temp.Split(' ')[0];
                    // handle top and bottom separately
                    if (temp != "C100" && temp != "C200" && temp != "CE1" && temp != "C1" && temp != "CE200" && temp != "CE100")
                    {
                        // Column 6 is unboxed as an int and used as the count for both the main
                        // area and the column 4 area.
                        int Nw = (int)mFrm.gridReinforcement[sender.Position.Row, 6].Value;                        
                        Ai = mFrm.m_oCulvertData.CalculateAreaProvided(si, s, Nw, FormID);
                        // compute side reinforcement
                        
                        int sni = (int)((float)mFrm.gridReinforcement[sender.Position.Row, 4].Value * 100);
                        sn = (float)mFrm.gridReinforcement[sender.Position.Row, 5].Value / (float)c.in_to_mm;
                            
                        // The column 4 and 5 layer adds to the area only when its spacing is
                        // positive. Its result is added in the units CalculateAreaProvided
                        // returns, before any conversion.
                        if (sn > 0 && sn > 0) Ai += (float)mFrm.m_oCulvertData.CalculateAreaProvided(sni, sn, Nw, FormID);
                        // Column 7 holds the main area plus the column 4 and 5 area.
                        mFrm.gridReinforcement[sender.Position.Row, 7].Value = (float)(Ai * c.in2ft_to_mm2m);

                        int ni = (int)((float)mFrm.gridReinforcement[sender.Position.Row, 8].Value * 100);
                        float sn2 = (float)mFrm.gridReinforcement[sender.Position.Row, 9].Value / (float)c.in_to_mm;

                        // A further layer from columns 8 and 9 is written to column 10 only when
                        // both its size and spacing are positive. Otherwise column 10 is set to
                        // zero.
                        if (ni > 0 && sn2 > 0)
                        {
                            Ai = mFrm.m_oCulvertData.CalculateAreaProvided(ni, sn2, 1, FormID);
                            mFrm.gridReinforcement[sender.Position.Row, 10].Value = (float)(Ai * c.in2ft_to_mm2m);
                            // Column 7 is divided back by the same factor so the sum stays in
                            // unconverted units. For example, main 0.20 plus side 0.10 plus this
                            // 0.15 gives 0.45, which is then converted once.
                            Ai += (float)mFrm.gridReinforcement[sender.Position.Row, 7].Value / (float)c.in2ft_to_mm2m;
                        }
                        else
                            mFrm.gridReinforcement[sender.Position.Row, 10].Value = 0.0f;

                        // Column 11 is the total. When the further layer is skipped, Ai still
                        // holds only the column 7 sum, so column 11 equals column 7.
                        mFrm.gridReinforcement[sender.Position.Row, 11].Value = (float)(Ai * c.in2ft_to_mm2m);
                    }
                    else
                    {
                        Ai = mFrm.m_oCulvertData.CalculateAreaProvided(si, s, 1, FormID);
                        mFrm.gridReinforcement[sender.Position.Row, 11].Value = (float)(Ai * c.in2ft_to_mm2m);
                    }
                }
                #endregion
			}
				
        }

        #region CellValueChanged For All Walls
        /// <summary>
        /// Handles edits in gridExtWall. Column 4 of a row is column 2 plus column 3, and each
        /// later row's column 3 starts at the previous row's column 4.
        /// </summary>
        private class ExteriorWallGridValueChangedEvent : SourceGrid.Cells.Controllers.ControllerBase
        {
            private frmReinforcement mFrm;
            public ExteriorWallGridValueChangedEvent(frmReinforcement frm)
            {

                mFrm = frm;
            }

            public override void OnValueChanged(SourceGrid.CellContext sender, EventArgs e)
            {
                base.OnValueChanged(sender, e);

                // Each cast unboxes a float, so a cell holding any other type throws.
                float x = (float)mFrm.gridExtWall[sender.Position.Row, 2].Value;
                mFrm.gridExtWall[sender.Position.Row, 4].Value = 
                        x + (float)mFrm.gridExtWall[sender.Position.Row, 3].Value;

                // Rows after the edited one are rechained. For example, column 2 values 5, 5, 5
                // with the first column 3 at 0 give column 4 values 5, 10, 15. If the edited row
                // index is not below numExtWallZones, the loop is skipped and only that row
                // changes. The loop runs to RowsCount, not to the zone count.
                if (sender.Position.Row < mFrm.numExtWallZones.Value)
                    for (int row = sender.Position.Row + 1; row < mFrm.gridExtWall.RowsCount; row++)
                    {
                        mFrm.gridExtWall[row, 3].Value = (float)mFrm.gridExtWall[row - 1, 4].Value;
                        mFrm.gridExtWall[row, 4].Value = (float)mFrm.gridExtWall[row, 3].Value + (float)mFrm.gridExtWall[row, 2].Value;
                    }
                // The grid is read back only after every row has been recomputed, so the data sees
                // the whole chain.
                mFrm.ReadExteriorWallExteriorCellGrid();
            }
        }

        /// <summary>
        /// Applies the same row chaining to gridIntWall, bounded by numIntWallZones, and ends with
        /// ReadInteriorWallExteriorCellGrid.
        /// </summary>
        private class InteriorWallGridValueChangedEvent : SourceGrid.Cells.Controllers.ControllerBase
        {
            private frmReinforcement mFrm;
            public InteriorWallGridValueChangedEvent(frmReinforcement frm)
            {

                mFrm = frm;
            }

            public override void OnValueChanged(SourceGrid.CellContext sender, EventArgs e)
            {
                base.OnValueChanged(sender, e);

                float x = (float)mFrm.gridIntWall[sender.Position.Row, 2].Value;
                mFrm.gridIntWall[sender.Position.Row, 4].Value =
                        x + (float)mFrm.gridIntWall[sender.Position.Row, 3].Value;
                        

                // Editing a row at or beyond the zone count leaves the later rows' columns 3 and 4
                // as they were.
                if (sender.Position.Row < mFrm.numIntWallZones.Value)
                    for (int row = sender.Position.Row + 1; row < mFrm.gridIntWall.RowsCount; row++)
                    {
                        mFrm.gridIntWall[row, 3].Value = (float)mFrm.gridIntWall[row - 1, 4].Value;
                        mFrm.gridIntWall[row, 4].Value = (float)mFrm.gridIntWall[row, 3].Value + (float)mFrm.gridIntWall[row, 2].Value;
                    }
                mFrm.ReadInteriorWallExteriorCellGrid();
            }
        }
        #endregion

        #region CellValueChanged For All Slab
        /// <summary>
        /// Applies the same row chaining to gridTopSlabExteriorCell, with the propagation guard
        /// taken from numTopSlabExteriorCellZones.
        /// </summary>
        private class TopSlabExteriorCellGridValueChangedEvent : SourceGrid.Cells.Controllers.ControllerBase
        {
            private frmReinforcement mFrm;
            public TopSlabExteriorCellGridValueChangedEvent(frmReinforcement frm)
            {
                mFrm = frm;
            }

            public override void OnValueChanged(SourceGrid.CellContext sender, EventArgs e)
            {
                base.OnValueChanged(sender, e);

                float x = (float)mFrm.gridTopSlabExteriorCell[sender.Position.Row, 2].Value;
                mFrm.gridTopSlabExteriorCell[sender.Position.Row, 4].Value =
                        x + (float)mFrm.gridTopSlabExteriorCell[sender.Position.Row, 3].Value;

                // Each pass reads column 4 of the row just updated, so the rows must be visited in
                // ascending order.
                if (sender.Position.Row < mFrm.numTopSlabExteriorCellZones.Value)
                    for (int row = sender.Position.Row + 1; row < mFrm.gridTopSlabExteriorCell.RowsCount; row++)
                    {
                        mFrm.gridTopSlabExteriorCell[row, 3].Value = (float)mFrm.gridTopSlabExteriorCell[row - 1, 4].Value;
                        mFrm.gridTopSlabExteriorCell[row, 4].Value = (float)mFrm.gridTopSlabExteriorCell[row, 3].Value + (float)mFrm.gridTopSlabExteriorCell[row, 2].Value;
                    }

                // Called after the chain so the top slab exterior data matches the recomputed
                // grid.
                mFrm.ReadTopSlabExteriorCellGrid();
            }
        }

        /// <summary>
        /// Applies the same row chaining to gridBottomSlabExteriorCell, guarded by
        /// numBottomSlabExteriorCellZones.
        /// </summary>
        private class BottomSlabExteriorCellGridValueChangedEvent : SourceGrid.Cells.Controllers.ControllerBase
        {
            private frmReinforcement mFrm;
            public BottomSlabExteriorCellGridValueChangedEvent(frmReinforcement frm)
            {

                mFrm = frm;
            }

            public override void OnValueChanged(SourceGrid.CellContext sender, EventArgs e)
            {
                base.OnValueChanged(sender, e);

                float x = (float)mFrm.gridBottomSlabExteriorCell[sender.Position.Row, 2].Value;
                mFrm.gridBottomSlabExteriorCell[sender.Position.Row, 4].Value =
                        x + (float)mFrm.gridBottomSlabExteriorCell[sender.Position.Row, 3].Value;

                if (sender.Position.Row < mFrm.numBottomSlabExteriorCellZones.Value)
                    for (int row = sender.Position.Row + 1; row < mFrm.gridBottomSlabExteriorCell.RowsCount; row++)
                    {
                        mFrm.gridBottomSlabExteriorCell[row, 3].Value = (float)mFrm.gridBottomSlabExteriorCell[row - 1, 4].Value;
                        mFrm.gridBottomSlabExteriorCell[row, 4].Value = (float)mFrm.gridBottomSlabExteriorCell[row, 3].Value + (float)mFrm.gridBottomSlabExteriorCell[row, 2].Value;
                    }

                // Copies the chained bottom slab exterior grid back through
                // ReadBottomSlabExteriorCellGrid.
                mFrm.ReadBottomSlabExteriorCellGrid();
            }
        }

        /// <summary>
        /// Applies the same row chaining to gridBottomSlabInteriorCell, guarded by
        /// numBottomSlabInteriorCellZones.
        /// </summary>
        private class BottomSlabInteriorCellGridValueChangedEvent : SourceGrid.Cells.Controllers.ControllerBase
        {
            private frmReinforcement mFrm;
            public BottomSlabInteriorCellGridValueChangedEvent(frmReinforcement frm)
            {

                mFrm = frm;
            }

            public override void OnValueChanged(SourceGrid.CellContext sender, EventArgs e)
            {
                base.OnValueChanged(sender, e);

                float x = (float)mFrm.gridBottomSlabInteriorCell[sender.Position.Row, 2].Value;
                mFrm.gridBottomSlabInteriorCell[sender.Position.Row, 4].Value =
                        x + (float)mFrm.gridBottomSlabInteriorCell[sender.Position.Row, 3].Value;
                        

                if (sender.Position.Row < mFrm.numBottomSlabInteriorCellZones.Value)
                    for (int row = sender.Position.Row + 1; row < mFrm.gridBottomSlabInteriorCell.RowsCount; row++)
                    {
                        mFrm.gridBottomSlabInteriorCell[row, 3].Value = (float)mFrm.gridBottomSlabInteriorCell[row - 1, 4].Value;
                        mFrm.gridBottomSlabInteriorCell[row, 4].Value = (float)mFrm.gridBottomSlabInteriorCell[row, 3].Value + (float)mFrm.gridBottomSlabInteriorCell[row, 2].Value;
                    }
                // Copies the chained bottom slab interior grid back through
                // ReadBottomSlabInteriorCellGrid.
                mFrm.ReadBottomSlabInteriorCellGrid();
            }
        }

        /// <summary>
        /// Applies the same row chaining to gridTopSlabInteriorCell, guarded by
        /// numTopSlabInteriorCellZones.
        /// </summary>
        private class TopSlabInteriorCellGridValueChangedEvent : SourceGrid.Cells.Controllers.ControllerBase
        {
            private frmReinforcement mFrm;
            public TopSlabInteriorCellGridValueChangedEvent(frmReinforcement frm)
            {

                mFrm = frm;
            }

            public override void OnValueChanged(SourceGrid.CellContext sender, EventArgs e)
            {
                base.OnValueChanged(sender, e);

                float x = (float)mFrm.gridTopSlabInteriorCell[sender.Position.Row, 2].Value;
                mFrm.gridTopSlabInteriorCell[sender.Position.Row, 4].Value =
                        x + (float)mFrm.gridTopSlabInteriorCell[sender.Position.Row, 3].Value;
                        

                if (sender.Position.Row < mFrm.numTopSlabInteriorCellZones.Value)
                    for (int row = sender.Position.Row + 1; row < mFrm.gridTopSlabInteriorCell.RowsCount; row++)
                    {
                        mFrm.gridTopSlabInteriorCell[row, 3].Value = (float)mFrm.gridTopSlabInteriorCell[row - 1, 4].Value;
                        mFrm.gridTopSlabInteriorCell[row, 4].Value = (float)mFrm.gridTopSlabInteriorCell[row, 3].Value + (float)mFrm.gridTopSlabInteriorCell[row, 2].Value;
                    }
                // Copies the chained top slab interior grid back through
                // ReadTopSlabInteriorCellGrid.
                mFrm.ReadTopSlabInteriorCellGrid();
            }
        }
        #endregion

        #endregion
    }
}

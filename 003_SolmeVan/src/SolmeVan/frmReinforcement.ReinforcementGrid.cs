/*
 * Builds the reinforcement dialog's bar-mark grid from the culvert data and, when OK is clicked,
 * checks the shear steel zones and numeric text boxes, then writes the form's choices back into
 * m_oCulvertData. FillReinforcementGrid lays out two header rows, with a column set that depends
 * on rebar versus mesh, the unit system and design mode, and then adds one row for each bar mark
 * found in the bar schedule. btnOK_Click runs the validation first and then a fixed sequence of
 * Read methods. In that sequence ReadGrid finds each grid row by the mark text in column 1 and
 * hands it to RetrieveBar, which reads fixed column indexes into a CBarMark. The grid layout built
 * here and the column indexes read back must therefore stay in step.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Renledex;
using Renledex.Reinforcement;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using SourceGrid.Cells.Controllers;

namespace SolmeVan
{
    /// <summary>
    /// Summary description for frmReinforcement.
    /// </summary>
    public partial class frmReinforcement : Form
    {
        /// <summary>
        /// Builds the grid from scratch on each call. Rebar gets 5 columns and mesh gets 12; design
        /// mode adds one more AsReq'd column at the end. Column 0 holds the location caption and
        /// column 1 the mark. Data rows come from FillRow calls, one for each bar location that the
        /// bar schedule reports as present.
        /// </summary>
        private void FillReinforcementGrid()
        {
            //-Declare Local Variables
            var oBarMark = new CBarMark();
            string Label;
            // Running column index, advanced only by the second, row 1 header call of each pair.
            // Both header lines of a column therefore share one index.
            int Column = 0;

            //-Set Grid Properties
            ((System.Windows.Forms.Panel) gridReinforcement).BorderStyle = BorderStyle.Fixed3D; //-BorderStyle is a grid property

            // The grid starts with just the two header rows; FillRow adds the data rows below
            // them. In ReadGrid, row 1 is the second header line, whose column 1 text "Mark"
            // matches no case.
            gridReinforcement.RowsCount = 2;
            // The counts must equal the headers added below. For rebar these are Location, Mark,
            // Bar Size, Spacing and AsProv, which makes 5. For mesh these are Location, Mark, Base
            // Size, Spacing, Nest Size, Spacing, Layers, As Base, Adder Size, Spacing, As Adder
            // and Total AsProv, which makes 12.
            if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                gridReinforcement.ColumnsCount = 5; //-This is control specific
            else
                gridReinforcement.ColumnsCount = 12;
            // The AsReq'd column appended at the end in design mode needs one extra column.
            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
                gridReinforcement.ColumnsCount++;
            ((GridVirtual) gridReinforcement).FixedRows = 1;
            ((GridVirtual) gridReinforcement).FixedColumns = 1;

            //-Setup Column Headers
            ColumnHeader(0, Column, "Location", 125);
            // Column is used, then post-incremented, so this second-line caption lands in the same
            // column as the "Location" caption (index 0). The next pair then starts at index 1.
            ColumnHeader(1, Column++, "", 125);
            ColumnHeader(0, Column, "Mat", 75);
            ColumnHeader(1, Column++, "Mark", 75);
            // Column 2 is the bar size for rebar or the base wire size for mesh. RetrieveBar reads
            // it as an integer for rebar and as a value times 100 for mesh.
            if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                Label = "Bar Size";
            else
                Label = "Base Size";
            ColumnHeader(0, Column, Label, 60);
            ColumnHeader(1, Column++, "", 60);
            ColumnHeader(0, Column, "Spacing", 55);
            // Only the unit caption changes with the unit system; the column order is the same for
            // US and metric data.
            if (m_oCulvertData.Units == UnitTypes.US)
                ColumnHeader(1, Column++, "(in)", 55);
            else
                ColumnHeader(1, Column++, "(mm)", 55);
            // For mesh, the nest size and nest spacing take columns 4 and 5, which RetrieveBar
            // reads as NestSize and NestSpacing.
            if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
            {
                ColumnHeader(0, Column, "Nest Size", 60);
                ColumnHeader(1, Column++, "", 60);
                ColumnHeader(0, Column, "Spacing", 60);
                if (m_oCulvertData.Units == UnitTypes.US)
                    ColumnHeader(1, Column++, "(in)", 60);
                else
                    ColumnHeader(1, Column++, "(mm)", 60);
            }
            // Mesh puts Layers at column 6, which RetrieveBar reads as NumberOfLayers, and "As
            // Base w/ Nest" at column 7, which is not read back. Rebar puts AsProv at column 4,
            // its last data column.
            if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
            {
                ColumnHeader(0, Column, "Layers", 45);
                ColumnHeader(1, Column++, "#", 45);
                ColumnHeader(0, Column, "As Base", 50);
                ColumnHeader(1, Column++, "w/ Nest", 50);
            }
            else
            {
                ColumnHeader(0, Column, "AsProv", 50);
                if (m_oCulvertData.Units == UnitTypes.US)
                    ColumnHeader(1, Column++, "(in^2/ft)", 50);
                else
                    ColumnHeader(1, Column++, "(mm^2/m)", 50);
            }
            // The mesh adder size and spacing take columns 8 and 9, which RetrieveBar reads. "As
            // Adder" (10) and "Total AsProv" (11) are not read back.
            if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
            {
                ColumnHeader(0, Column, "Adder Size", 65);
                ColumnHeader(1, Column++, "", 65);
                ColumnHeader(0, Column, "Spacing", 55);
                if (m_oCulvertData.Units == UnitTypes.US)
                    ColumnHeader(1, Column++, "(in)", 55);
                else
                    ColumnHeader(1, Column++, "(mm)", 55);

                ColumnHeader(0, Column, "As", 50);
                ColumnHeader(1, Column++, "Adder", 50);
                ColumnHeader(0, Column, "Total AsProv", 75);
                if (m_oCulvertData.Units == UnitTypes.US)
                    ColumnHeader(1, Column++, "(in^2/ft)", 75);
                else
                    ColumnHeader(1, Column++, "(mm^2/m)", 75);
            }
            // AsReq'd is added last, so it takes index 5 for rebar or 12 for mesh and shifts no
            // other column.
            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
            {
                ColumnHeader(0, Column, "AsReq'd", 60);
                if (m_oCulvertData.Units == UnitTypes.US)
                    ColumnHeader(1, Column++, "(in^2/ft)", 60);
                else
                    ColumnHeader(1, Column++, "(mm^2/m)", 60);
            }

            //-Fill Rows
            if (m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.TopSlabInsideFace, ref oBarMark))
            {
                // In an inverted three-sided culvert the top slab bar locations are captioned as
                // bottom slab ones, with the bottom slab suffix. ReadGrid relies on this: it maps
                // "A100 (AS3)" and "A300 (AS8)" back to the top slab locations. Changing a suffix
                // here means changing the matching case there.
                if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
                    FillRow(m_oCulvertData, oBarMark, "Top Slab Inside", " (AS2)");
                else
                    FillRow(m_oCulvertData, oBarMark, "Bottom Slab Inside", " (AS3)");
            }
            if (m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.BottomSlabInsideFace, ref oBarMark))
            {
                FillRow(m_oCulvertData, oBarMark, "Bottom Slab Inside", " (AS3)");
            }
            if (m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.TopSlabOutsideFace, ref oBarMark))
            {
                if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
                    FillRow(m_oCulvertData, oBarMark, "Top Slab Outside", " (AS7)");
                else
                    FillRow(m_oCulvertData, oBarMark, "Bottom Slab Outside", " (AS8)");
            }
            if (m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.BottomSlabOutsideFace, ref oBarMark))
            {
                FillRow(m_oCulvertData, oBarMark, "Bottom Slab Outside", " (AS8)");
            }
            if (m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.CornerTopBar, ref oBarMark))
            {
                if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
                    FillRow(m_oCulvertData, oBarMark, "Top Corner", " (AS1)");
                else
                    FillRow(m_oCulvertData, oBarMark, "Bottom Corner", " (AS1)");
            }
            if (m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.CornerBottomBar, ref oBarMark))
                FillRow(m_oCulvertData, oBarMark, "Bottom Corner", " (AS1)");
            if (m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.ExteriorWallInsideFace, ref oBarMark))
                FillRow(m_oCulvertData, oBarMark, "Ext. Wall Inside", " (AS4)");
            if (m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.ExteriorWallOutsideFace, ref oBarMark))
                FillRow(m_oCulvertData, oBarMark, "Ext. Wall Outside", " (AS1)");
            if (m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.InteriorWall, ref oBarMark))
                FillRow(m_oCulvertData, oBarMark, "Interior Wall", "");
            // The longitudinal row is found by the mark name "C1" rather than by a location type.
            // ReadGrid matches its text as "C1 (AS6)" or "CE1 (AS6)".
            if (m_oCulvertData.BarSchedule.GetBarMark("C1", ref oBarMark))
                FillRow(m_oCulvertData, oBarMark, "Longitudinal", " (AS6)");
            if (m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalTopSlabInsideFace, ref oBarMark))
            {
                if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
                    FillRow(m_oCulvertData, oBarMark, "Top Distribution", " (AS5)");
                else
                    FillRow(m_oCulvertData, oBarMark, "Bottom Distribution", "");
            }
            if (m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalBottomSlabInsideFace, ref oBarMark))
                FillRow(m_oCulvertData, oBarMark, "Bottom Distribution", "");
            ((GridVirtual) gridReinforcement).AutoStretchColumnsToFitWidth = true;
        }

        /// <summary>
        /// Copies one edited grid row back into oBarMark and stores it in the bar schedule. The
        /// column indexes must match the layout built by FillReinforcementGrid: 2 and 3 for both
        /// types, and also 4, 5, 6, 8 and 9 for mesh. blnReturn tells whether the matching
        /// longitudinal bar mark was found, and only then is oLongitudinalBarMark used.
        /// </summary>
        private void RetrieveBar(CBarMark oBarMark, CBarMark oLongitudinalBarMark, bool blnReturn, int iRow)
        {
            if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
            {
                oBarMark.Size = Convert.ToInt32(gridReinforcement[iRow, 2].Value);
                // Spacing is divided by oUnits.in_to_mm before it is stored. With a factor of
                // 25.4, for example, a grid value of 152.4 is stored as 6.
                oBarMark.Spacing = Convert.ToSingle(gridReinforcement[iRow, 3].Value) / (float) oUnits.in_to_mm;
            }
            else
            {
                // Mesh sizes are stored as the grid value times 100, as an integer.
                // Convert.ToInt32 rounds to the nearest value rather than truncating. A grid value
                // of 2.9, which as a float times 100 gives 290.0000095, is therefore stored as 290
                // and not 289.
                oBarMark.Size = Convert.ToInt32(Convert.ToSingle(gridReinforcement[iRow, 2].Value) * 100.0);
                oBarMark.Spacing = Convert.ToSingle(gridReinforcement[iRow, 3].Value) / (float) oUnits.in_to_mm;
                oBarMark.NestSize = Convert.ToInt32(Convert.ToSingle(gridReinforcement[iRow, 4].Value) * 100.0);
                oBarMark.NestSpacing = Convert.ToSingle(gridReinforcement[iRow, 5].Value) / (float) oUnits.in_to_mm;
                oBarMark.NumberOfLayers = Convert.ToInt32(gridReinforcement[iRow, 6].Value);
                // Column 7 ("As Base w/ Nest") is skipped, so the adder size comes from column 8
                // and the adder spacing from column 9.
                oBarMark.AdderSize = Convert.ToInt32(Convert.ToSingle(gridReinforcement[iRow, 8].Value) * 100.0);
                oBarMark.AdderSpacing = Convert.ToDouble(gridReinforcement[iRow, 9].Value) / (float) oUnits.in_to_mm;
                // The layer count typed for a mesh row is copied to its longitudinal bar mark, but
                // only when that mark was found and has a positive Quantity. The longitudinal mark
                // is updated before the main mark.
                if (blnReturn && oLongitudinalBarMark.Quantity > 0)
                {
                    oLongitudinalBarMark.NumberOfLayers = oBarMark.NumberOfLayers;
                    m_oCulvertData.BarSchedule.UpdateBarMark(oLongitudinalBarMark);
                }
            }
            // Both rebar and mesh rows end by writing the edited bar mark back into the schedule.
            m_oCulvertData.BarSchedule.UpdateBarMark(oBarMark);
        }

        /// <summary>
        /// Returns true when the input is invalid, and false when it is valid or there are no zones
        /// to check. The six cell grids are read first, and then the last zone in each list is
        /// compared with the clear span for slabs or the clear height for walls. The method stops
        /// at the first failure, so only one message is shown, and btnOK_Click then returns without
        /// closing the dialog.
        /// </summary>
        private bool ReadShearReinforcement()
        {
            bool flag = false;
            // These reads must come before the checks below, which look only at the zone lists
            // held in m_oCulvertData.
            ReadTopSlabExteriorCellGrid();
            ReadTopSlabInteriorCellGrid();
            ReadBottomSlabExteriorCellGrid();
            ReadBottomSlabInteriorCellGrid();
            ReadExteriorWallExteriorCellGrid();
            ReadInteriorWallExteriorCellGrid();
            var shearsteelzone = default(SHEARSTEELZONE);
            // Only the last zone's EndDistance is compared, so the check expects that zone to
            // reach the farthest. An empty list is skipped and not indexed.
            if (m_oCulvertData.ShearSteelZonesTopSlabExteriorCells.Count > 0)
            {
                shearsteelzone = (SHEARSTEELZONE) m_oCulvertData.ShearSteelZonesTopSlabExteriorCells[m_oCulvertData.ShearSteelZonesTopSlabExteriorCells.Count - 1];
                if (shearsteelzone.EndDistance > m_oCulvertData.ClearSpan)
                {
                    MessageBox.Show("Top slab exterior cell shear steel zones are longer than the clear span. Please modify the zones appropriately before clicking OK.", "Invalid Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    flag = true;
                    return flag;
                }
            }
            if (m_oCulvertData.ShearSteelZonesExteriorWalls.Count > 0)
            {
                shearsteelzone = (SHEARSTEELZONE)m_oCulvertData.ShearSteelZonesExteriorWalls[m_oCulvertData.ShearSteelZonesExteriorWalls.Count - 1];
                if (shearsteelzone.EndDistance > m_oCulvertData.ClearHeight)
                {
                    MessageBox.Show("Exterior wall shear steel zones are longer than the clear height. Please modify the zones appropriately before clicking OK.", "Invalid Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    flag = true;
                    return flag;
                }
            }
            // Interior wall zones are checked only when there are at least 2 boxes. For a single
            // box, any stored interior wall zones are ignored here.
            if (m_oCulvertData.ShearSteelZonesInteriorWalls.Count > 0 && m_oCulvertData.NumberOfBoxes > 1)
            {
                shearsteelzone = (SHEARSTEELZONE)m_oCulvertData.ShearSteelZonesInteriorWalls[m_oCulvertData.ShearSteelZonesInteriorWalls.Count - 1];
                if (shearsteelzone.EndDistance > m_oCulvertData.ClearHeight)
                {
                    MessageBox.Show("Interior wall shear steel zones are longer than the clear height. Please modify the zones appropriately before clicking OK.", "Invalid Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    flag = true;
                    return flag;
                }
            }
            // Interior cell slab zones are checked only for 3 or more boxes. With 2 boxes, for
            // example, the interior wall is checked but the top slab interior cells are not.
            if (m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count > 0 && m_oCulvertData.NumberOfBoxes > 2)
            {
                shearsteelzone = (SHEARSTEELZONE)m_oCulvertData.ShearSteelZonesTopSlabInteriorCells[m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count - 1];
                if (shearsteelzone.EndDistance > m_oCulvertData.ClearSpan)
                {
                    MessageBox.Show("Top slab interior cell shear steel zones are longer than the Clear Span. Please modify the zones appropriately before clicking OK.", "Invalid Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    flag = true;
                    return flag;
                }
            }
            // Bottom slab zones count only with a full bottom slab. With any other
            // BottomSlabSupport value both bottom slab checks are skipped.
            if (m_oCulvertData.ShearSteelZonesBottomSlabExteriorCells.Count > 0 && m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
            {
                shearsteelzone = (SHEARSTEELZONE)m_oCulvertData.ShearSteelZonesBottomSlabExteriorCells[m_oCulvertData.ShearSteelZonesBottomSlabExteriorCells.Count - 1];
                if (shearsteelzone.EndDistance > m_oCulvertData.ClearSpan)
                {
                    MessageBox.Show("Bottom slab exterior cell shear steel zones are longer than the clear span. Please modify the zones appropriately before clicking OK.", "Invalid Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    flag = true;
                    return flag;
                }
            }
            if (m_oCulvertData.ShearSteelZonesBottomSlabInteriorCells.Count > 0 && m_oCulvertData.NumberOfBoxes > 2 && m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
            {
                shearsteelzone = (SHEARSTEELZONE)m_oCulvertData.ShearSteelZonesBottomSlabInteriorCells[m_oCulvertData.ShearSteelZonesBottomSlabInteriorCells.Count - 1];
                if (shearsteelzone.EndDistance > m_oCulvertData.ClearSpan)
                {
                    MessageBox.Show("Bottom slab interior cell shear steel zones are longer than the clear span. Please modify the zones appropriately before clicking OK.", "Invalid Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    flag = true;
                    return flag;
                }
            }
            // Reached only when every applicable check passed, so flag is still false here.
            return flag;
        }

        /// <summary>
        /// Index 0 of cmbReinfType means rebar. Any other index, including -1 when nothing is
        /// selected, means mesh (WWR). The choice is written both as a string on Reinforcement and
        /// as an enum on ReinforcementLib. btnOK_Click later replaces Reinforcement with a new
        /// ReinforcementLibrary built from ReinforcementLib.
        /// </summary>
        private void ReadReinforcementType()
        {
            if (cmbReinfType.SelectedIndex == 0)
            {
                m_oCulvertData.Reinforcement.ReinforcementType = "REBAR";
                m_oCulvertData.ReinforcementLib.ReinType = Renledex.Reinforcement.Types.Rebar;
            }
            else
            {
                m_oCulvertData.Reinforcement.ReinforcementType = "MESH";
                m_oCulvertData.ReinforcementLib.ReinType = Renledex.Reinforcement.Types.WWR;
            }
        }

        /// <summary>
        /// Index 0 of cmbReinfUnits gives US and index 1 gives Metric. Every other index, including
        /// -1 when nothing is selected, falls through to Canada.
        /// </summary>
        private void ReadReinforcementUnits()
        {
            if (cmbReinfUnits.SelectedIndex == 0)
            {
                m_oCulvertData.Reinforcement.SpecType = "US";
                m_oCulvertData.ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.US;
            }
            else if (cmbReinfUnits.SelectedIndex == 1)
            {
                m_oCulvertData.Reinforcement.SpecType = "METRIC";
                m_oCulvertData.ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.Metric;
            }
            else
            {
                m_oCulvertData.Reinforcement.SpecType = "CAN";
                m_oCulvertData.ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.Canada;
            }
        }

        /// <summary>
        /// In analysis mode, copies the edited bar marks from the grid into the bar schedule,
        /// matching each row by its column 1 text. In any other mode the grid is not read. Instead,
        /// the reinforcement type, mesh type and steel yield are set from the combo boxes.
        /// </summary>
        private void ReadGrid()
        {
            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode)
            {
                // The warning is only informational: reading continues and the highlighted values
                // are still stored.
                if (FourtyPercentFlag)
                    MessageBox.Show("ASTM specifies that the smaller wire must have an area of 40 percent or more of the area of the larger wire.\n\nValues exceeding this limit are highlighted in red.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                var oBarMark = new CBarMark();
                var oLongitudinalBarMark = new CBarMark();
                bool blnLongitudinal;
                // Starts at row 1, which is the second header line. Its "Mark" text falls to the
                // default case, so only data rows take effect.
                for (int iRow = 1; iRow < gridReinforcement.RowsCount; iRow++)
                {
                    // A null cell value gives a null string, which falls to the default case.
                    string Mark = (string) gridReinforcement[iRow, 1].Value;
                    switch (Mark)
                    {
                        case "A100 (AS2)":
                        case "AE100 (AS2)":
                            m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.TopSlabInsideFace, ref oBarMark);
                            blnLongitudinal = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalTopSlabInsideFace, ref oLongitudinalBarMark);
                            RetrieveBar(oBarMark, oLongitudinalBarMark, blnLongitudinal, iRow);
                            break;
                        // An AS3 suffix on the A100 mark comes from an inverted three-sided
                        // culvert, where the top slab inside bar is captioned as the bottom slab.
                        // It is therefore still read into TopSlabInsideFace.
                        case "A100 (AS3)":
                        case "AE100 (AS3)":
                            m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.TopSlabInsideFace, ref oBarMark);
                            blnLongitudinal = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalTopSlabInsideFace, ref oLongitudinalBarMark);
                            RetrieveBar(oBarMark, oLongitudinalBarMark, blnLongitudinal, iRow);
                            break;
                        case "A200 (AS3)":
                        case "AE200 (AS3)":
                            m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.BottomSlabInsideFace, ref oBarMark);
                            blnLongitudinal = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalBottomSlabInsideFace, ref oLongitudinalBarMark);
                            RetrieveBar(oBarMark, oLongitudinalBarMark, blnLongitudinal, iRow);
                            break;
                        case "A300 (AS7)":
                        case "AE300 (AS7)":
                            m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.TopSlabOutsideFace, ref oBarMark);
                            blnLongitudinal = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalTopSlabOutsideFace, ref oLongitudinalBarMark);
                            RetrieveBar(oBarMark, oLongitudinalBarMark, blnLongitudinal, iRow);
                            break;
                        // The same inversion applies to the A300 mark: with an AS8 suffix it is
                        // still read into TopSlabOutsideFace.
                        case "A300 (AS8)":
                        case "AE300 (AS8)":
                            m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.TopSlabOutsideFace, ref oBarMark);
                            blnLongitudinal = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalTopSlabOutsideFace, ref oLongitudinalBarMark);
                            RetrieveBar(oBarMark, oLongitudinalBarMark, blnLongitudinal, iRow);
                            break;
                        case "A400 (AS8)":
                        case "AE400 (AS8)":
                            m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.BottomSlabOutsideFace, ref oBarMark);
                            blnLongitudinal = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalBottomSlabOutsideFace, ref oLongitudinalBarMark);
                            RetrieveBar(oBarMark, oLongitudinalBarMark, blnLongitudinal, iRow);
                            break;
                        case "A1 (AS1)":
                        case "AE1 (AS1)":
                            m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.CornerTopBar, ref oBarMark);
                            blnLongitudinal = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalTopCorner, ref oLongitudinalBarMark);
                            RetrieveBar(oBarMark, oLongitudinalBarMark, blnLongitudinal, iRow);
                            break;
                        case "A2 (AS1)":
                        case "AE2 (AS1)":
                            m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.CornerBottomBar, ref oBarMark);
                            blnLongitudinal = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalBottomCorner, ref oLongitudinalBarMark);
                            RetrieveBar(oBarMark, oLongitudinalBarMark, blnLongitudinal, iRow);
                            break;
                        case "B1 (AS4)":
                        case "BE1 (AS4)":
                            m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.ExteriorWallInsideFace, ref oBarMark);
                            blnLongitudinal = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalExtWallInsideFace, ref oLongitudinalBarMark);
                            RetrieveBar(oBarMark, oLongitudinalBarMark, blnLongitudinal, iRow);
                            break;
                        case "B2 (AS1)":
                        case "BE2 (AS1)":
                            m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.ExteriorWallOutsideFace, ref oBarMark);
                            blnLongitudinal = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalExtWallOutsideFace, ref oLongitudinalBarMark);
                            RetrieveBar(oBarMark, oLongitudinalBarMark, blnLongitudinal, iRow);
                            break;
                        // The interior wall row is filled with an empty suffix, so its text is the
                        // bare mark.
                        case "B3":
                        case "BE3":
                            m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.InteriorWall, ref oBarMark);
                            blnLongitudinal = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalIntWall, ref oLongitudinalBarMark);
                            RetrieveBar(oBarMark, oLongitudinalBarMark, blnLongitudinal, iRow);
                            break;
                        case "C1 (AS6)":
                        case "CE1 (AS6)":
                            // Longitudinal rows are written back only when the user defined the
                            // longitudinal steel. Otherwise the grid edits for these rows are
                            // ignored.
                            if (m_oCulvertData.UserDefinedLongitudinalSteel)
                            {
                                for (int iMark = 0; iMark < m_oCulvertData.BarSchedule.Quantity; iMark++)
                                {
                                    // oBarMark is reassigned to the schedule's own entry. Later
                                    // rows that look up a mark by location overwrite it again
                                    // through ref.
                                    oBarMark = m_oCulvertData.BarSchedule.GetBarMark(iMark);
                                    if (oBarMark.Mark == "C1" || oBarMark.Mark == "CE1")
                                    {
                                        if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                                        {
                                            oBarMark.Size = Convert.ToInt32(gridReinforcement[iRow, 2].Value);
                                            oBarMark.Spacing = Convert.ToSingle(gridReinforcement[iRow, 3].Value) / (float) oUnits.in_to_mm;
                                        }
                                        else
                                        {
                                            oBarMark.Size = Convert.ToInt32(Convert.ToSingle(gridReinforcement[iRow, 2].Value) * 100f);
                                            oBarMark.Spacing = Convert.ToSingle(gridReinforcement[iRow, 3].Value) / (float) oUnits.in_to_mm;
                                        }
                                        // The edited bar mark replaces the entry at iMark by
                                        // removing it and adding it again through
                                        // AddUniqueBarMark, with its own LocationType and the
                                        // culvert's Trucks.
                                        m_oCulvertData.BarSchedule.RemoveBarMark(iMark);
                                        m_oCulvertData.BarSchedule.AddUniqueBarMark(oBarMark, oBarMark.LocationType, m_oCulvertData.Trucks);
                                    }
                                }
                            }
                            break;
                        case "C100 (AS5)":
                        case "CE100 (AS5)":
                        // The forms without a suffix match the "Bottom Distribution" row.
                        // FillReinforcementGrid gives that row an empty suffix in inverted
                        // designs.
                        case "C100":
                        case "CE100":
                            if (m_oCulvertData.UserDefinedLongitudinalSteel)
                            {
                                for (int iMark = 0; iMark < m_oCulvertData.BarSchedule.Quantity; iMark++)
                                {
                                    oBarMark = m_oCulvertData.BarSchedule.GetBarMark(iMark);
                                    if (oBarMark.Mark == "C100" || oBarMark.Mark == "CE100")
                                    {
                                        if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                                        {
                                            oBarMark.Size = Convert.ToInt32(gridReinforcement[iRow, 2].Value);
                                            oBarMark.Spacing = Convert.ToSingle(gridReinforcement[iRow, 3].Value) / (float) oUnits.in_to_mm;
                                        }
                                        else
                                        {
                                            oBarMark.Size = Convert.ToInt32(Convert.ToSingle(gridReinforcement[iRow, 2].Value) * 100f);
                                            oBarMark.Spacing = Convert.ToSingle(gridReinforcement[iRow, 3].Value) / (float) oUnits.in_to_mm;
                                        }
                                        m_oCulvertData.BarSchedule.RemoveBarMark(iMark);
                                        m_oCulvertData.BarSchedule.AddUniqueBarMark(oBarMark, oBarMark.LocationType, m_oCulvertData.Trucks);
                                    }
                                }
                            }
                            break;
                        // C200 rows carry no suffix, because the bottom distribution row is always
                        // filled with an empty one.
                        case "C200":
                        case "CE200":
                            if (m_oCulvertData.UserDefinedLongitudinalSteel)
                            {
                                for (int iMark = 0; iMark < m_oCulvertData.BarSchedule.Quantity; iMark++)
                                {
                                    oBarMark = m_oCulvertData.BarSchedule.GetBarMark(iMark);
                                    if (oBarMark.Mark == "C200" || oBarMark.Mark == "CE200")
                                    {
                                        if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                                        {
                                            oBarMark.Size = Convert.ToInt32(gridReinforcement[iRow, 2].Value);
                                            oBarMark.Spacing = Convert.ToSingle(gridReinforcement[iRow, 3].Value) / (float) oUnits.in_to_mm;
                                        }
                                        else
                                        {
                                            oBarMark.Size = Convert.ToInt32(Convert.ToSingle(gridReinforcement[iRow, 2].Value) * 100f);
                                            oBarMark.Spacing = Convert.ToSingle(gridReinforcement[iRow, 3].Value) / (float) oUnits.in_to_mm;
                                        }
                                        m_oCulvertData.BarSchedule.RemoveBarMark(iMark);
                                        m_oCulvertData.BarSchedule.AddUniqueBarMark(oBarMark, oBarMark.LocationType, m_oCulvertData.Trucks);
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                // These comparisons use the previously stored ReinforcementType, so they must run
                // before the new type is assigned below. The yield is reset only on a switch.
                // Picking rebar over stored mesh gives 60; picking mesh over stored rebar gives 65
                // for mesh combo index 0 and 70 otherwise.
                if (cmbReinfType.SelectedIndex == 0 && m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
                    m_oCulvertData.SteelYield = 60f;
                else if (cmbReinfType.SelectedIndex == 1 && m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                {
                    if (cmbMeshType.SelectedIndex == 0)
                        m_oCulvertData.SteelYield = 65f;
                    else
                        m_oCulvertData.SteelYield = 70f;
                }
                // Index 0 stores Rebar, and any other index stores Mesh.
                if (cmbReinfType.SelectedIndex == 0)
                    m_oCulvertData.ReinforcementType = ReinforcementTypes.Rebar;
                else
                    m_oCulvertData.ReinforcementType = ReinforcementTypes.Mesh;
                // For mesh, the yield is reset only when the mesh type changes, again compared
                // against the stored MeshType before it is overwritten. A change from W to index 1
                // gives 70, and a change from Welded to index 0 gives 65.
                if (cmbReinfType.SelectedIndex == 1)
                {
                    if (cmbMeshType.SelectedIndex == 1 && m_oCulvertData.MeshType == Renledex.Reinforcement.Mesh.MeshTypes.W)
                    {
                        m_oCulvertData.SteelYield = 70f;
                    }
                    else if (cmbMeshType.SelectedIndex == 0 && m_oCulvertData.MeshType == Renledex.Reinforcement.Mesh.MeshTypes.Welded)
                        m_oCulvertData.SteelYield = 65f;
                }
                // The mesh type is stored even when rebar was chosen. Index 0 gives W and any
                // other index gives Welded.
                if (cmbMeshType.SelectedIndex == 0)
                    m_oCulvertData.MeshType = Renledex.Reinforcement.Mesh.MeshTypes.W;
                else
                    m_oCulvertData.MeshType = Renledex.Reinforcement.Mesh.MeshTypes.Welded;
            }
        }

        /// <summary>
        /// Validates everything that can fail before storing any setting: first the shear zones,
        /// then the two numeric text boxes. Each failure shows a message and returns with the
        /// dialog still open. After that, the Read methods copy the form's state into
        /// m_oCulvertData in a fixed order, and the dialog closes with OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // A true result means a zone check failed and its message has already been shown.
            if (ReadShearReinforcement()) return;
            double dMaxCrossWireSpacing;
            // TryParse uses the current culture's number format, so the decimal separator follows
            // the system settings.
            if (!double.TryParse(txtMaxCrossWireSpacing.Text, out dMaxCrossWireSpacing))
            {
                MessageBox.Show("Max cross wire spacing must be a number. Please correct it before clicking OK.", "Invalid Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            double dBaseReinfArea = m_oCulvertData.BaseReinfArea;
            if (txtBoxBaseReinf.Text != "" && !double.TryParse(txtBoxBaseReinf.Text, out dBaseReinfArea))
            {
                MessageBox.Show("Base reinforcement area must be a number. Please correct it before clicking OK.", "Invalid Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // ReadReinforcementType and ReadReinforcementUnits set ReinforcementLib before the
            // Reinforcement object is rebuilt from it further down.
            ReadReinforcementType();                        //-Grab Reinforcement Type
            ReadReinforcementUnits();                       //-Grab Reinforcement Units
            ReadCornerBars();                               //-Adjust Corner bar for meshes
            ReadLongitudinalSteel();                        //-Store Long. Steel data
            ReadExteriorMeshLayout();                       //-Stores Exterior Mesh Layout
            ReadInteriorMeshLayout();                       //-Stores Interior Mesh Layout
            ReadMeshOptimization();                         //-Stores Mesh Optimization Options
            // ReadGrid runs after the other reads. In design mode it compares the combo boxes with
            // the stored ReinforcementType and MeshType before overwriting them.
            ReadGrid();                                     //-Grabs all the bar marks
            m_oCulvertData.AdjustSteelLayoutInSmallBoxes = cbAdjSteelLayout.Checked;
            // Rebuilt after ReinforcementLib received the type and unit selections, so the new
            // library reflects this dialog's choices.
            m_oCulvertData.Reinforcement = new ReinforcementLibrary(m_oCulvertData.ReinforcementLib);
            // culvert minimum as reinforcement option
            m_oCulvertData.DistributeMinReinfPerFace = chkLegacyReinf.Checked;
            // An empty box keeps the current BaseReinfArea. Other text was parsed and checked
            // before any setting was stored.
            m_oCulvertData.BaseReinfArea = dBaseReinfArea;
            m_oCulvertData.UseIndivMemberThicknessForMinSteel = chkBoxUseMemberThickness.Checked;
            // The max cross wire spacing text was parsed and checked before any setting was
            // stored.
            m_oCulvertData.MaxCrossWireSpacing = dMaxCrossWireSpacing;
            // Setting DialogResult to OK before Close lets the caller tell accepted changes from a
            // cancelled dialog.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void frmReinforcement_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Acts on cmbReinfType's selected index rather than on any state of the sender. For index
        /// 0 it marks the reinforcement as rebar and disables the mesh properties group; for other
        /// indexes it does nothing.
        /// </summary>
        private void radRebar_CheckedChanged(object sender, EventArgs e)
        {
            if (cmbReinfType.SelectedIndex == 0)
            {
                m_oCulvertData.Reinforcement.ReinforcementType = "REBAR";
                grpMeshProperties.Enabled = false;
            }
        }

        /// <summary>
        /// The counterpart for index 1: it marks the reinforcement as mesh and enables the mesh
        /// properties group. Other indexes leave both unchanged.
        /// </summary>
        private void radMesh_CheckedChanged(object sender, EventArgs e)
        {
            if (cmbReinfType.SelectedIndex == 1)
            {
                m_oCulvertData.Reinforcement.ReinforcementType = "MESH";
                grpMeshProperties.Enabled = true;
            }
        }
    }
}

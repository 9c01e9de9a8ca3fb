/*
 * Keeps the reinforcement grid consistent with itself and with the stored culvert data, and
 * handles the form's control events. Grid rows are found by scanning the mark text in column 1.
 * Columns 2 to 6 are read as base bar size, base spacing, nest bar size, nest spacing and number
 * of rebar sets. SetRowToSmallerOf and SetGroupEqual copy those cells from one row to others.
 * FlagFourtyPercent gathers bar sizes per mark and then calls FlagFourtyPercentCells for each
 * main/cross pair; both share FourtyPercentFlag, which ends true if any pair turned a cell red.
 * Most event handlers compare a control with the matching m_oCulvertData value and turn a label or
 * control blue when they differ. Some handlers also write the new choice back into m_oCulvertData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SourceGrid;
using System.Diagnostics;

using Renledex.Reinforcement.Mesh;

namespace SolmeVan
{
    /// <summary>
    /// Form where the user can view and change reinforcement properties
    /// </summary>
    public partial class frmReinforcement : Form
    {
        /// <summary>
        /// This method will help dependent rows that need to be changed
        /// to the same value as something else.
        /// </summary>
        /// <param name="mFrm">This Form</param>
        /// <param name="MatMark">The material mark being edited</param>
        /// <param name="Dependent">The material mark that's value needs to be changed</param>
        /// <param name="Independent1">One of the dependent value's possible
        ///     independant rows.  This value will change the "Dependent" row if
        ///     it is smaller than "Independent2".</param>
        /// <param name="Independent2">One of the dependent value's possible
        ///     independant rows.  This value will change the "Dependent" row if
        ///     it is smaller than "Independent1".</param>
        private void SetRowToSmallerOf(frmReinforcement mFrm, string MatMark,
                string Dependent, string Independent1, string Independent2)
        {
            // The spec type is read once and passed to every area calculation, so both independent
            // rows are measured under the same bar specification.
            string sBarType = mFrm.m_oCulvertData.Reinforcement.SpecType;
            // Only an edit to one of the two independent marks triggers the copy. Editing the
            // dependent mark, or any other mark, leaves the grid unchanged.
            if (MatMark == Independent1 || MatMark == Independent2)
            {
                // The row variables start at 0, and the scan below starts at row 1, so a row value
                // of 0 means that mark was not found.
                float areaIndependent1 = 0;
                int nIndependent1Row = 0;
                float areaIndependent2 = 0;
                int nIndependent2Row = 0;

                // Row 0 is skipped. If a mark appears on more than one row, the last matching row
                // wins, because later matches overwrite the saved row and area.
                for (int rowFound = 1; rowFound < mFrm.gridReinforcement.RowsCount; rowFound++)
                {
                    if ((string)mFrm.gridReinforcement[rowFound, 1].Value == Independent1)
                    {
                        // The size cell is scaled by 100 and rounded to an int before being passed
                        // on, e.g. 0.5 becomes 50. The spacing cell is divided by the in_to_mm
                        // factor.
                        int nBaseBarSize = Convert.ToInt32(
                            Convert.ToSingle(mFrm.gridReinforcement[rowFound, 2].Value) * 100);
                        float BaseSpacing = Convert.ToSingle(
                            mFrm.gridReinforcement[rowFound, 3].Value) / (float)oUnits.in_to_mm;
                        int nNestBarSize = Convert.ToInt32(
                            Convert.ToSingle(mFrm.gridReinforcement[rowFound, 4].Value) * 100);
                        float NestSpacing = Convert.ToSingle(
                            mFrm.gridReinforcement[rowFound, 5].Value) / (float)oUnits.in_to_mm;
                        // One set count feeds both the base and the nest area calculation for this
                        // row.
                        int nNumRebarSets = Convert.ToInt32(mFrm.gridReinforcement[rowFound, 6].Value);

                        nIndependent1Row = rowFound;
                        // The row's total area is the base-bar area plus the nest-bar area, each
                        // calculated with the same set count and spec type.
                        areaIndependent1 =
                            mFrm.m_oCulvertData.CalculateAreaProvided(nBaseBarSize, BaseSpacing, nNumRebarSets, sBarType) +
                            mFrm.m_oCulvertData.CalculateAreaProvided(nNestBarSize, NestSpacing, nNumRebarSets, sBarType);
                    }
                    else if ((string)mFrm.gridReinforcement[rowFound, 1].Value == Independent2)
                    {
                        // Mirrors the Independent1 branch. Because this is an else-if, a row whose
                        // mark equals both independents is only ever counted as Independent1.
                        int nBaseBarSize = Convert.ToInt32(
                            Convert.ToSingle(mFrm.gridReinforcement[rowFound, 2].Value) * 100);
                        float BaseSpacing = Convert.ToSingle(
                            mFrm.gridReinforcement[rowFound, 3].Value) / (float)oUnits.in_to_mm;
                        int nNestBarSize = Convert.ToInt32(
                            Convert.ToSingle(mFrm.gridReinforcement[rowFound, 4].Value) * 100);
                        float NestSpacing = Convert.ToSingle(
                            mFrm.gridReinforcement[rowFound, 5].Value) / (float)oUnits.in_to_mm;
                        int nNumRebarSets = Convert.ToInt32(mFrm.gridReinforcement[rowFound, 6].Value);

                        nIndependent2Row = rowFound;
                        areaIndependent2 =
                            mFrm.m_oCulvertData.CalculateAreaProvided(nBaseBarSize, BaseSpacing, nNumRebarSets, sBarType) +
                            mFrm.m_oCulvertData.CalculateAreaProvided(nNestBarSize, NestSpacing, nNumRebarSets, sBarType);
                    }
                }

                //Set the dependent row to the smaller row
                if (nIndependent1Row != 0 && nIndependent2Row != 0)
                {
                    //Figure out which row to use.
                    int nRowToCopy = ((areaIndependent1 <= areaIndependent2) ? nIndependent1Row : nIndependent2Row);
                    // With both rows present, the smaller total area is copied, and a tie goes to
                    // Independent1. For example, areas 0.40 and 0.31 copy Independent2's row.
                    for (int rowFound = 1; rowFound < mFrm.gridReinforcement.RowsCount; rowFound++)
                    {
                        if ((string)mFrm.gridReinforcement[rowFound, 1].Value == Dependent)
                        {
                            // Copies the five data columns 2 through 6 inclusive. Every row whose
                            // mark equals Dependent is overwritten, not just the first one.
                            for (int nDataFields = 2; nDataFields <= 6; nDataFields++)
                            {
                                mFrm.gridReinforcement[rowFound, nDataFields].Value = mFrm.gridReinforcement[nRowToCopy, nDataFields].Value;
                            }// for nDataFields
                        }
                    }
                }
                else if (nIndependent1Row != 0)
                {
                    // Only Independent1's row was found, so it is copied without any area
                    // comparison.
                    for (int rowFound = 1; rowFound < mFrm.gridReinforcement.RowsCount; rowFound++)
                    {
                        if ((string)mFrm.gridReinforcement[rowFound, 1].Value == Dependent)
                        {
                            int nRowToCopy = nIndependent1Row;
                            for (int nDataFields = 2; nDataFields <= 6; nDataFields++)
                            {
                                mFrm.gridReinforcement[rowFound, nDataFields].Value = mFrm.gridReinforcement[nRowToCopy, nDataFields].Value;
                            }// for nDataFields
                        }
                    }
                }
                else
                {
                    // Reached whenever Independent1's row was not found. Cells are copied from
                    // whatever row nIndependent2Row holds.
                    for (int rowFound = 1; rowFound < mFrm.gridReinforcement.RowsCount; rowFound++)
                    {
                        if ((string)mFrm.gridReinforcement[rowFound, 1].Value == Dependent)
                        {
                            int nRowToCopy = nIndependent2Row;
                            for (int nDataFields = 2; nDataFields <= 6; nDataFields++)
                            {
                                mFrm.gridReinforcement[rowFound, nDataFields].Value = mFrm.gridReinforcement[nRowToCopy, nDataFields].Value;
                            }// for nDataFields
                        }
                    }
                }
            }
        }// method SetRowToSmallerOf

        /// <summary>
        /// Creates set of equal rebar sizes and spacings for a list of given Marks
        /// </summary>
        /// <param name="mFrm">This Form</param>
        /// <param name="CurrentRow">Used to not copy over the current row</param>
        /// <param name="MatMark">The material mark being edited</param>
        /// <param name="Base">Should the Base Rebar Size and Spacing be copied</param>
        /// <param name="Nest">Should the Nest Rebar Size and Spacing be copied</param>
        /// <param name="GroupOfMarks">A param array of all Material Marks that need to have the same reinforcing</param>
        private void SetGroupEqual(frmReinforcement mFrm, int CurrentRow,
                        string MatMark, bool Base, bool Nest, params string[] GroupOfMarks)
        {
            // Array.IndexOf returns -1 when the edited mark is not in the group. In that case no
            // row is touched.
            if (Array.IndexOf(GroupOfMarks, MatMark) > -1)
            {
                for (int rowFound = 1; rowFound < mFrm.gridReinforcement.RowsCount; rowFound++)
                {
                    // Each grid row is tested against every mark in the group. Any row matching
                    // any member, other than the source row, receives a copy.
                    for (int nGroupItem = 0; nGroupItem < GroupOfMarks.Count(); nGroupItem++)
                    {
                        // Excluding CurrentRow stops the source row from being written over with
                        // its own cells.
                        if ((string)mFrm.gridReinforcement[rowFound, 1].Value == GroupOfMarks[nGroupItem] && CurrentRow != rowFound)
                        {
                            // Base copies columns 2, 3 and 6, and Nest copies 4, 5 and 6. The set
                            // count in column 6 is copied when either flag is true. With both
                            // flags false, the loops run but nothing changes.
                            if (Base)
                            {
                                mFrm.gridReinforcement[rowFound, 2].Value = mFrm.gridReinforcement[CurrentRow, 2].Value;
                                mFrm.gridReinforcement[rowFound, 3].Value = mFrm.gridReinforcement[CurrentRow, 3].Value;
                                mFrm.gridReinforcement[rowFound, 6].Value = mFrm.gridReinforcement[CurrentRow, 6].Value;
                            }
                            if (Nest)
                            {
                                mFrm.gridReinforcement[rowFound, 4].Value = mFrm.gridReinforcement[CurrentRow, 4].Value;
                                mFrm.gridReinforcement[rowFound, 5].Value = mFrm.gridReinforcement[CurrentRow, 5].Value;
                                mFrm.gridReinforcement[rowFound, 6].Value = mFrm.gridReinforcement[CurrentRow, 6].Value;
                            }
                        }
                    }
                }
            }
        }// method SetGroupEqual

        /// <summary>
        /// Checks to see if any reinforcement from the user is between 40% and 0.1% of the other bars size 
        /// in the same direction
        /// </summary>
        /// <param name="ReinforcementGrid">Grid that have the reinforcement data</param>
        /// <remarks>Sets FourtyPercentFlag</remarks>
        /// <history>
        /// 07/25/2011  Transform string to enum
        /// </history>
        private void FlagFourtyPercent(ref SourceGrid.Grid ReinforcementGrid)
        {
            // The flag is reset so the result reflects only this pass. FlagFourtyPercentCells can
            // only set it to true, never back to false.
            FourtyPercentFlag = false;
            //Save all passed in data
            //Need an int first points to base size, second is not nest size
            int[] pnSizes = new int[13];
            // Each array has 13 slots indexed by the BarList integer value. Marks absent from the
            // grid leave 0 in their slots, and FlagFourtyPercentCells treats a size of 0 as
            // nothing to compare.
            int[] pnNestSizes = new int[13];
            //Saves the row it was found at
            int[] pnRowFound = new int[13];

            //Save the maximum longitudinal bar size
            int nMaxLongitudinalBarSize = 0;

            //skip over the elements in the constructor
            //Walk through the reinforcement grid to set up all our variables
            for (int rowFound = 2; rowFound < ReinforcementGrid.RowsCount; rowFound++)
            {
                // Scanning starts at row 2. The mark is cut at its first space, so "B1 (AS4)"
                // becomes "B1", which can then equal a BarList member name.
                string sMatMark = (string)ReinforcementGrid[rowFound, 1].Value;
                //Remove the units after the material mark
                sMatMark = sMatMark.Split(' ')[0];
                // Compares the trimmed mark with the names of BarList values 0 to 12. An int with
                // no named member converts to its digits, so it cannot match a mark.
                for (int nBarList = 0; nBarList < 13; nBarList++)
                {
                    if (((BarList)nBarList).ToString() == sMatMark)
                    {
                        //Save as number.  It gets multiplied by 100 for conversion
                        pnSizes[nBarList] = Convert.ToInt32(
                            (float)(ReinforcementGrid[rowFound, 2].Value ?? (float)0) * 100);
                        pnNestSizes[nBarList] = Convert.ToInt32(
                            (float)(ReinforcementGrid[rowFound, 4].Value ?? (float)0) * 100);
                        //Save the row
                        pnRowFound[nBarList] = rowFound;
                        // A trimmed mark can equal only one enum name, so the search stops at the
                        // first match.
                        break;
                    }
                }// for loop

                // For B1, B2, B3 and A400 both the base and the nest size count toward the
                // maximum. For A1 and A2, below, only the base size counts.
                if( sMatMark == "B1" || sMatMark == "B2" || sMatMark == "B3" || sMatMark == "A400") //Main longitudinal bars
                {
                    //Save the maxmium bar size
                    nMaxLongitudinalBarSize = Math.Max(nMaxLongitudinalBarSize, Convert.ToInt32(
                            (float)(ReinforcementGrid[rowFound, 2].Value ?? (float)0) * 100));
                    nMaxLongitudinalBarSize = Math.Max(nMaxLongitudinalBarSize, Convert.ToInt32(
                            (float)(ReinforcementGrid[rowFound, 4].Value ?? (float)0) * 100));
                }
                else if (sMatMark == "A1" || sMatMark == "A2") //Transverse bars, exterior sidewalls
                {
                    //Save the maxmium bar size
                    nMaxLongitudinalBarSize = Math.Max(nMaxLongitudinalBarSize, Convert.ToInt32(
                            (float)(ReinforcementGrid[rowFound, 2].Value ?? (float)0) * 100));

                }
            }// for loop all rows

            // The flag is cleared again just before the pairwise checks. Only those checks decide
            // its final value.
            FourtyPercentFlag = false;
            //Walk through the reinforcement grid checking compatable bar sizes
            FlagFourtyPercentCells(ref ReinforcementGrid, pnSizes, pnNestSizes, pnRowFound, BarList.A100, BarList.C100);
            // Each call compares one main mark's sizes with its cross mark's base size and colors
            // the main row's size cells to match the result.
            FlagFourtyPercentCells(ref ReinforcementGrid, pnSizes, pnNestSizes, pnRowFound, BarList.A200, BarList.C200);
            // The cross mark for A300 depends on whether the mark stored at index 12 was found in
            // the grid. CE1 is used when it was, and C1 otherwise.
            if (pnRowFound[12] != 0)
                FlagFourtyPercentCells(ref ReinforcementGrid, pnSizes, pnNestSizes, pnRowFound, BarList.A300, BarList.CE1);
            else
                FlagFourtyPercentCells(ref ReinforcementGrid, pnSizes, pnNestSizes, pnRowFound, BarList.A300, BarList.C1);

            //A400
            FlagFourtyPercentCells(ref ReinforcementGrid, pnSizes, pnNestSizes, pnRowFound, BarList.A400, BarList.C1);
            //Compare exterior sidewall steel
            FlagFourtyPercentCells(ref ReinforcementGrid, pnSizes, pnNestSizes, pnRowFound, BarList.A1, BarList.C1);
            //Compare interior sidewall steel
            FlagFourtyPercentCells(ref ReinforcementGrid, pnSizes, pnNestSizes, pnRowFound, BarList.A2, BarList.C1);
            //Compare top slab steel
            FlagFourtyPercentCells(ref ReinforcementGrid, pnSizes, pnNestSizes, pnRowFound, BarList.B1, BarList.C1);
            //Compare bottom slab steel
            FlagFourtyPercentCells(ref ReinforcementGrid, pnSizes, pnNestSizes, pnRowFound, BarList.B2, BarList.C1);
            // This comparison runs only when the mark at index 8 has a row in the grid.
            if (pnRowFound[8] != 0)
                FlagFourtyPercentCells(ref ReinforcementGrid, pnSizes, pnNestSizes, pnRowFound, (BarList)8, BarList.C1);


            //Redraw the grid so all our setups are visible
            gridReinforcement.Refresh();
        }// method FlagFourtyPercent

        /// <summary>
        /// Helper method containing some common code for testing for 40% rule
        /// </summary>
        /// <param name="ReinforcementGrid">The grid to check</param>
        /// <param name="BaseSize">Size of the base reinforcement</param>
        /// <param name="NestSize">Size of the nest reinforcement</param>
        /// <param name="RowFound">Which rows to check</param>
        /// <param name="Main">Which is the main bar</param>
        /// <param name="Cross">Which is the cross bar</param>
        private void FlagFourtyPercentCells(ref SourceGrid.Grid ReinforcementGrid,
                                            int[] BaseSize, int[] NestSize, int[] RowFound,
                                            BarList Main, BarList Cross)
        {
            //The >0.1% check is built into the requirement that it is in the gray boxes
            if ((0.4 * BaseSize[(int)Main] > BaseSize[(int)Cross] || 0.4 * BaseSize[(int)Cross] > BaseSize[(int)Main]) && BaseSize[(int)Main] != 0 && BaseSize[(int)Cross] != 0)
            {
                ((SourceGrid.Cells.ICellVirtual)ReinforcementGrid[RowFound[(int)Main], 2]).View.ForeColor = Color.Red;
                // Red means one base size is under 40% of the other, and a zero size on either
                // side skips the red flag. For example, main 100 and cross 30 gives 40 > 30, so
                // the cell is red. Main 60 and cross 30 gives 24 < 30 and 12 < 60, so it is black.
                FourtyPercentFlag = true;
            }
            else
            {
                ((SourceGrid.Cells.ICellVirtual)ReinforcementGrid[RowFound[(int)Main], 2]).View.ForeColor = Color.Black;
            }
            // The nest size of the main mark is compared against the cross mark's base size, using
            // the same 40% test and the same rule that a zero size skips the flag.
            if ((0.4 * NestSize[(int)Main] > BaseSize[(int)Cross] || 0.4 * BaseSize[(int)Cross] > NestSize[(int)Main]) && NestSize[(int)Main] != 0 && BaseSize[(int)Cross] != 0)
            {
                ((SourceGrid.Cells.ICellVirtual)ReinforcementGrid[RowFound[(int)Main], 4]).View.ForeColor = Color.Red;
                FourtyPercentFlag = true;
            }
            else
            {
                ((SourceGrid.Cells.ICellVirtual)ReinforcementGrid[RowFound[(int)Main], 4]).View.ForeColor = Color.Black;
            }
        }// method FlagFourtyPercentCells

        #region UI Event Handlers

        /// <summary>
        /// Turns the checkbox blue when it differs from the stored flag, then stores the new state
        /// and rebuilds the distribution-steel rows.
        /// </summary>
        private void chkUserDefinedLongitudinalSteel_CheckedChanged(object sender, EventArgs e)
        {
            // This comparison must come before the assignment below, because after it the two
            // values always match. Nothing here sets the color back to black.
            if (chkUserDefinedLongitudinalSteel.Checked != m_oCulvertData.UserDefinedLongitudinalSteel)
                chkUserDefinedLongitudinalSteel.ForeColor = Color.Blue;
            // The stored flag is updated before SetReinforcementGridDistributionSteel is called,
            // because that method reads m_oCulvertData.UserDefinedLongitudinalSteel rather than
            // the checkbox.
            m_oCulvertData.UserDefinedLongitudinalSteel = chkUserDefinedLongitudinalSteel.Checked;

            //enable/disable the combo box for the default distribution steel based off user provided input
            cmbLongitudinalSteel.Enabled = !chkUserDefinedLongitudinalSteel.Checked;
            //Enable disable the grid based off user provided input
            SetReinforcementGridDistributionSteel();
        }// method chkUserDefinedLongitudinalSteel_CheckedChanged()

        #region Grid Listener Events

        /// <summary>
        /// Applies editability and coloring to the distribution-steel rows. It picks those rows by
        /// exact mark text, including the bracketed suffixes.
        /// </summary>
        private void SetReinforcementGridDistributionSteel()
        {
            string MatMark;

            // New view objects are created on each call, and one instance is shared by every cell
            // it is assigned to in this pass.
            SourceGrid.Cells.Views.Cell disabledTextView = new SourceGrid.Cells.Views.Cell();
            disabledTextView.ForeColor = System.Drawing.Color.LightGray;

            SourceGrid.Cells.Views.Cell normalTextView = new SourceGrid.Cells.Views.Cell();
            normalTextView.ForeColor = System.Drawing.Color.Black;

            SourceGrid.Cells.Views.ComboBox disableComboBoxView = new SourceGrid.Cells.Views.ComboBox();
            disableComboBoxView.ForeColor = System.Drawing.Color.LightGray;

            SourceGrid.Cells.Views.Cell disabledComboBoxView = new SourceGrid.Cells.Views.ComboBox();
            disabledComboBoxView.ForeColor = System.Drawing.Color.Black;

            SourceGrid.Cells.Views.Cell mainViewBackgroundOnly = new SourceGrid.Cells.Views.Cell();
            mainViewBackgroundOnly.BackColor = System.Drawing.Color.LightGray;

            // Unlike the other scans in this class, this loop starts at row 0, so the text in row
            // 0, column 1 is also tested.
            for (int nReinfComponent = 0; nReinfComponent < gridReinforcement.RowsCount; nReinfComponent++)
            {
                //MatMark is the first field on each row.
                MatMark = (string)gridReinforcement[nReinfComponent, 1].Value;
                //Toggles the distribution steel
                if (MatMark == "CE1 (AS6)" || MatMark == "C1 (AS6)" || MatMark == "CE100 (AS5)" ||
                    MatMark == "C100 (AS5)" || MatMark == "C200" || MatMark == "CE200" || MatMark == "C100" || MatMark == "CE100")
                {
                    // Whether these cells can be edited follows the stored user-defined flag, so
                    // the stored flag must already hold the latest checkbox state.
                    gridReinforcement[nReinfComponent, 2].Editor.EnableEdit = m_oCulvertData.UserDefinedLongitudinalSteel;
                    gridReinforcement[nReinfComponent, 3].Editor.EnableEdit = m_oCulvertData.UserDefinedLongitudinalSteel;
                    gridReinforcement[nReinfComponent, 3].Editor.EnableEdit = m_oCulvertData.UserDefinedLongitudinalSteel;
                    // In mesh mode, columns 4 to 10 of each matched row are replaced with new
                    // empty string cells on a light gray background. This discards whatever cells
                    // and editors were there before.
                    if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
                    {
                        gridReinforcement[nReinfComponent, 4] = new SourceGrid.Cells.Cell("", typeof(string));
                        gridReinforcement[nReinfComponent, 4].View = mainViewBackgroundOnly;
                        gridReinforcement[nReinfComponent, 5] = new SourceGrid.Cells.Cell("", typeof(string));
                        gridReinforcement[nReinfComponent, 5].View = mainViewBackgroundOnly;
                        gridReinforcement[nReinfComponent, 6] = new SourceGrid.Cells.Cell("", typeof(string));
                        gridReinforcement[nReinfComponent, 6].View = mainViewBackgroundOnly;
                        gridReinforcement[nReinfComponent, 7] = new SourceGrid.Cells.Cell("", typeof(string));
                        gridReinforcement[nReinfComponent, 7].View = mainViewBackgroundOnly;
                        gridReinforcement[nReinfComponent, 8] = new SourceGrid.Cells.Cell("", typeof(string));
                        gridReinforcement[nReinfComponent, 8].View = mainViewBackgroundOnly;
                        gridReinforcement[nReinfComponent, 9] = new SourceGrid.Cells.Cell("", typeof(string));
                        gridReinforcement[nReinfComponent, 9].View = mainViewBackgroundOnly;
                        gridReinforcement[nReinfComponent, 10] = new SourceGrid.Cells.Cell("", typeof(string));
                        gridReinforcement[nReinfComponent, 10].View = mainViewBackgroundOnly;
                    }

                    // The text color in columns 2 and 3 shows the same flag: black when the user
                    // defines the steel, light gray otherwise.
                    if (m_oCulvertData.UserDefinedLongitudinalSteel)
                    {
                        gridReinforcement[nReinfComponent, 2].View = normalTextView;
                        gridReinforcement[nReinfComponent, 3].View = normalTextView;
                    }// if UserDefinedLongitudinalSteel
                    else
                    {
                        gridReinforcement[nReinfComponent, 2].View = disabledTextView;
                        gridReinforcement[nReinfComponent, 3].View = disabledTextView;
                    }// else !UserDefinedLongitudinalSteel
                }
            }// for nReinfComponent—all rows
            //Redraw the grid so all our setups are visible
            gridReinforcement.Refresh();
        }// method SetReinforcementGridDistributionSteel()

        /// <summary>
        /// Method to disable the grid rows that do not apply to a staggered one-layer sheet layout
        /// </summary>
        private void UpdateGridForLayout()
        {
            // A single gray-background view is shared by every cell disabled in this call.
            SourceGrid.Cells.Views.Cell disabledTextView = new SourceGrid.Cells.Views.Cell();
            disabledTextView.BackColor = System.Drawing.Color.Gray;

            // Disabling happens only for index 1 of the laps combo together with index 0 of the
            // sheet-count combo. Nothing in this method re-enables those cells.
            if (cmbIntSheetLaps.SelectedIndex == 1)
            {//"Staggered"
                if (cmbNumIntSheets.SelectedIndex == 0 )//"One Layer"
                {//Disable this set
                    for (int rowFound = 1; rowFound < gridReinforcement.RowsCount; rowFound++)
                    {
                        if ((string)gridReinforcement[rowFound, 1].Value == "B1 (AS4)")
                        {
                            for (int datacol = 2; datacol <= 6; datacol++)
                            {
                                gridReinforcement[rowFound, datacol].Editor.EnableEdit = false;
                                gridReinforcement[rowFound, datacol].View = disabledTextView;
                            }
                            // Only the first row carrying this mark is disabled, because the
                            // search stops at the first match.
                            break;
                        }
                    }
                }
            }
            if (cmbExtSheetLaps.SelectedIndex == 1)
            {//"Staggered"
                if (cmbNumExtSheets.SelectedIndex == 0)//"One Layer"
                {//Disable this set
                    for (int rowFound = 1; rowFound < gridReinforcement.RowsCount; rowFound++)
                    {
                        if ((string)gridReinforcement[rowFound, 1].Value == "B2 (AS1)")
                        {
                            for (int datacol = 2; datacol <= 6; datacol++)
                            {
                                gridReinforcement[rowFound, datacol].Editor.EnableEdit = false;
                                gridReinforcement[rowFound, datacol].View = disabledTextView;
                            }
                            break;
                        }
                    }
                }
            }
            //Redraw the grid so all our setups are visible
            gridReinforcement.Refresh();
        }// method UpdateGridForLayout()

        #endregion

        #endregion

        private void txtBoxBaseReinf_Leave(object sender, System.EventArgs e)
        {
            // Hands the box to ControlLeave for formatting with 2 decimals, then colors it blue if
            // the text no longer equals the stored base reinforcement area.
            TextEdit.CTextEdit.ControlLeave(txtBoxBaseReinf, TextEdit.FieldTypes.Real,
                    (m_oCulvertData.Units == UnitTypes.US) ? 2 : 2);
            txtBoxBaseReinf.ForeColor = SetTextboxColor(txtBoxBaseReinf.Text, m_oCulvertData.BaseReinfArea);
        }

        private void txtBoxBaseReinf_TextChanged(object sender, EventArgs e)
        {

        }// method txtBoxBaseReinf_TextChanged

        private void txtBoxBaseReinf_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Passes the key event, together with the current text and selection, to
            // EditPositiveReal so it can judge the keystroke.
            TextEdit.CTextEdit.EditPositiveReal(e, txtBoxBaseReinf.Text, txtBoxBaseReinf.SelectedText);
        }// method txtBoxBaseReinf_KeyPress

        private void cmbReinfType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The label is compared against the stored type before that value is overwritten
            // below. Black means the selection matches what was stored, and blue means it was
            // changed.
            if (((cmbReinfType.SelectedIndex == 0) && (m_oCulvertData.Reinforcement.ReinforcementType == "REBAR")) ||
                ((cmbReinfType.SelectedIndex == 1) && (m_oCulvertData.Reinforcement.ReinforcementType == "MESH")))
                label12.ForeColor = System.Drawing.Color.Black;
            else
                label12.ForeColor = System.Drawing.Color.Blue;

            // Rebar offers three unit systems and mesh offers two. The units list is rebuilt here,
            // so its selection has to be set again below.
            if (cmbReinfType.SelectedIndex == 0)
            {
                m_oCulvertData.Reinforcement.ReinforcementType = "REBAR";
                grpMeshProperties.Enabled = false;
                cmbReinfUnits.Items.Clear();
                cmbReinfUnits.Items.Add("US Customary");
                cmbReinfUnits.Items.Add("Metric");
                cmbReinfUnits.Items.Add("Canadian");
            }
            if (cmbReinfType.SelectedIndex == 1)
            {
                m_oCulvertData.Reinforcement.ReinforcementType = "MESH";
                grpMeshProperties.Enabled = true;
                cmbReinfUnits.Items.Clear();
                cmbReinfUnits.Items.Add("US Customary");
                cmbReinfUnits.Items.Add("Metric");
            }

            // Setting SelectedIndex here raises cmbReinfUnits_SelectedIndexChanged when the index
            // changes, and that handler writes SpecType. For example, a "CAN" spec with the
            // three-item rebar list selects index 2. With only two items, it falls back to 0.
            if (m_oCulvertData.Reinforcement.SpecType == "US")
                cmbReinfUnits.SelectedIndex = 0;
            else if (m_oCulvertData.Reinforcement.SpecType == "METRIC" || m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh) //Mesh only supports two
                cmbReinfUnits.SelectedIndex = 1;
            else
            {//Direct comparison failed, initialize some defaults based off prior available data
                if (cmbReinfUnits.Items.Count > 2)
                    cmbReinfUnits.SelectedIndex = 2;
                else
                    cmbReinfUnits.SelectedIndex = 0;
            }

        }// method cmbReinfType_SelectedIndexChanged

        private void cmbReinfUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The label is compared against the stored spec type before the assignment below
            // replaces it.
            if ((cmbReinfUnits.SelectedIndex == 0 && m_oCulvertData.Reinforcement.SpecType == "US") ||
                (cmbReinfUnits.SelectedIndex == 1 && m_oCulvertData.Reinforcement.SpecType == "METRIC") ||
                (cmbReinfUnits.SelectedIndex == 2 && m_oCulvertData.Reinforcement.SpecType == "CAN"))
                label13.ForeColor = System.Drawing.Color.Black;
            else
                label13.ForeColor = System.Drawing.Color.Blue;

            // Index 0 maps to "US" and index 1 to "METRIC". Any other index stores "CAN".
            if (cmbReinfUnits.SelectedIndex == 0)
                m_oCulvertData.Reinforcement.SpecType = "US";
            else if (cmbReinfUnits.SelectedIndex == 1)
                m_oCulvertData.Reinforcement.SpecType = "METRIC";
            else
                m_oCulvertData.Reinforcement.SpecType = "CAN";
        }// method cmbReinfUnits_SelectedIndexChanged

        private void grpList_Enter(object sender, EventArgs e)
        {

        }// method grpList_Enter

        private void chkIncludeShearSteel_CheckedChanged(object sender, EventArgs e)
        {
            // The flag is stored first, then grids are enabled according to the culvert layout.
            // For example, with 2 boxes the interior wall grid is enabled but the interior slab
            // grids are not. Unchecking disables all six grids whatever the layout.
            m_oCulvertData.IncludeShearSteel = chkIncludeShearSteel.Checked;
            if (m_oCulvertData.IncludeShearSteel)
            {
                EnableTopSlabExteriorGrid();
                EnableExteriorWallGrid();              
                if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                    EnableBottomSlabExteriorGrid();
              
                if (m_oCulvertData.NumberOfBoxes > 1)
                    EnableInteriorWallGrid();
                if (m_oCulvertData.NumberOfBoxes > 2)
                {
                    EnableTopSlabInteriorGrid();                  
                    if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                        EnableBottomSlabInteriorGrid();
                   
                }
            }
            else
            {
                DisableTopSlabExteriorGrid();
                DisableTopSlabInteriorGrid();
                DisableExtWallGrid();
                DisableIntWallGrid();
                DisableBottomSlabExteriorGrid();
                DisableBottomSlabInteriorGrid();
            }
        }

        private void txtMaxCrossWireSpacing_Enter(object sender, EventArgs e)
        {
            // Gives the text box to ControlEnter when it gains focus, so ControlLeave can process
            // it when focus leaves.
            TextEdit.CTextEdit.ControlEnter(txtMaxCrossWireSpacing);
        }

        private void txtMaxCrossWireSpacing_Leave(object sender, EventArgs e)
        {
            // Formats the text with 2 decimals, then colors the box blue if the value differs from
            // the stored maximum cross-wire spacing.
            TextEdit.CTextEdit.ControlLeave(txtMaxCrossWireSpacing,TextEdit.FieldTypes.Real,
                    (m_oCulvertData.Units == UnitTypes.US) ? 2 : 2);
            txtMaxCrossWireSpacing.ForeColor = SetTextboxColor(txtMaxCrossWireSpacing.Text, m_oCulvertData.MaxCrossWireSpacing);
        }

        private void txtMaxCrossWireSpacing_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Passes each key press to EditPositiveReal, along with the current text and
            // selection.
            TextEdit.CTextEdit.EditPositiveReal(e, txtMaxCrossWireSpacing.Text, txtMaxCrossWireSpacing.SelectedText);
        }

        private void txtMaxCrossWireSpacing_TextChanged(object sender, EventArgs e)
        {

        }

        private void frmReinforcement_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // The selected tab picks which help page is launched. Tab 0 opens the flexural steel
            // page, and any other tab opens the shear steel page.
            if (tabControl1.SelectedIndex == 0)
            {
                //Show flexural steel
                string ConfluenceUrl = @"https://help.example/wiki/reinforcement/transverse-and-longitudinal";
                Process Process = new Process();
                ProcessStartInfo ProcessInfo = new ProcessStartInfo(ConfluenceUrl);
                Process.StartInfo = ProcessInfo;
                Process.Start();
            }
            else
            {
                //Show shear steel
                string ConfluenceUrl = @"https://help.example/wiki/reinforcement/shear";
                Process Process = new Process();
                ProcessStartInfo ProcessInfo = new ProcessStartInfo(ConfluenceUrl);
                Process.StartInfo = ProcessInfo;
                Process.Start();
            }
        }

        private void cmbNumIntSheets_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Two layers add a third option, "No Laps". The count check keeps the option from
            // being added a second time.
            if (cmbNumIntSheets.SelectedIndex == 1)
            {//Two Layers
                if (cmbIntSheetLaps.Items.Count == 2)
                    cmbIntSheetLaps.Items.Add("No Laps");
            }
            else
            {  //One layer
                //If the user selects no laps and then uses "One Layer", we need to change this to one of the valid options
                if (cmbIntSheetLaps.SelectedIndex == 2)
                    cmbIntSheetLaps.SelectedIndex = 0;

                //Remove the option for NoLaps
                if (cmbIntSheetLaps.Items.Contains("No Laps"))
                    cmbIntSheetLaps.Items.Remove("No Laps");
            }
        }

        private void cmbLongitudinalSteel_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void cmbCornerBars_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 means top and bottom corner bars, 1 top only, 2 bottom only, and 3 neither.
            // The label turns black when the selection matches the stored pair. The stored values
            // themselves are not changed here.
            if ((cmbCornerBars.SelectedIndex == 0 && m_oCulvertData.IncludeBottomCornerBars && m_oCulvertData.IncludeTopCornerBars) ||
                (cmbCornerBars.SelectedIndex == 1 && !m_oCulvertData.IncludeBottomCornerBars && m_oCulvertData.IncludeTopCornerBars) ||
                (cmbCornerBars.SelectedIndex == 2 && m_oCulvertData.IncludeBottomCornerBars && !m_oCulvertData.IncludeTopCornerBars) ||
                (cmbCornerBars.SelectedIndex == 3 && !m_oCulvertData.IncludeBottomCornerBars && !m_oCulvertData.IncludeTopCornerBars))
                label9.ForeColor = System.Drawing.Color.Black;
            else
                label9.ForeColor = System.Drawing.Color.Blue;
        }

        private void cmbMeshType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The label is black only when index 0 is selected and the stored mesh type is
            // FabricMesh. Every other combination makes it blue.
            if ((cmbMeshType.SelectedIndex == 0 && m_oCulvertData.MeshType == MeshTypes.FabricMesh) ||
                (cmbMeshType.SelectedIndex == 0 && m_oCulvertData.MeshType == MeshTypes.FabricMesh))
                label2.ForeColor = System.Drawing.Color.Black;
            else
                label2.ForeColor = System.Drawing.Color.Blue;
        }

        private void cmbOptimization_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((cmbMeshType.SelectedIndex == 0 && m_oCulvertData.MeshOptimization == MeshOptimization.BELNETECValues) ||
                (cmbMeshType.SelectedIndex == 2 && m_oCulvertData.MeshOptimization == MeshOptimization.AreaRatio) ||
                (cmbMeshType.SelectedIndex == 1 && m_oCulvertData.MeshOptimization == MeshOptimization.WeightRatio))
                label3.ForeColor = System.Drawing.Color.Black;
            else
                label3.ForeColor = System.Drawing.Color.Blue;
        }

        private void chkLegacyReinf_CheckedChanged(object sender, EventArgs e)
        {
            // This and the similar checkbox handlers below only recolor the control against its
            // stored value. None of them writes the new state into m_oCulvertData.
            if (chkLegacyReinf.Checked != m_oCulvertData.DistributeMinReinfPerFace)
                chkLegacyReinf.ForeColor = Color.Blue;
            else
                chkLegacyReinf.ForeColor = Color.Black;
        }

        private void chkBoxUseMemberThickness_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBoxUseMemberThickness.Checked != m_oCulvertData.UseIndivMemberThicknessForMinSteel)
                chkBoxUseMemberThickness.ForeColor = Color.Blue;
            else
                chkBoxUseMemberThickness.ForeColor = Color.Black;
        }

        private Color SetTextboxColor(string text_in, double value)
        {
            if (Convert.ToDouble(text_in) != value)
                return Color.Blue;

            return Color.Black;
        }// method SetTextboxColor

        private void cbAdjSteelLayout_CheckedChanged(object sender, EventArgs e)
        {
            if (cbAdjSteelLayout.Checked != m_oCulvertData.AdjustSteelLayoutInSmallBoxes)
                cbAdjSteelLayout.ForeColor = Color.Blue;
            else
                cbAdjSteelLayout.ForeColor = Color.Black;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer-owned components are disposed only when disposing is true. base.Dispose is
            // called in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }// class: frmReinforcement
}// namespace: SolmeVan

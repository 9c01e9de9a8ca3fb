/*
 * Sets up the reinforcement dialog from the shared culvert project (m_oCulvertData) and keeps its
 * shear steel zone lists in step with the zone count controls. On load it builds the unit
 * converter oUnits, fills the option lists and the reinforcement grid, enables or locks controls
 * for analysis or design mode, and relabels the slab zone groups for inverted three-sided
 * culverts. FillRow appends one grid row per bar mark, with a column layout that depends on rebar
 * versus mesh and on design mode; it reads oUnits, so load must build the converter before any row
 * is filled. Each zone count handler trims or extends its zone list on the project and then
 * refills the matching zone grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevAge.ComponentModel.Converter;
using SourceGrid.Cells.Views;
using SourceGrid.Cells.Controllers;
using BELNETEC.BrDR.Sys.Units;

namespace SolmeVan
{
    #region frmReinforcement
    public partial class frmReinforcement : Form
    {
        #region frmReinforcement_Load
        /// <summary>
        /// Runs once when the form opens. The order matters: the converter comes first because
        /// FillRow scales every spacing and area with it, and the grid is filled before its cells
        /// are recoloured and before analysis-mode checks read them.
        /// </summary>
        private void frmReinforcement_Load(object sender, EventArgs e)
        {
            // The flag passed is true only when the project uses US units, so every later factor
            // (in_to_mm, in2ft_to_mm2m) follows the project's unit system.
            oUnits = new Renledex.Converter(m_oCulvertData.Units == UnitTypes.US);

            LoadReinforcementType();
            LoadMesh();
            LoadShearSteel();
            LoadCornerBars();
            LoadInteriorMeshLayout();
            LoadExteriorMeshLayout();
            LoadLongitudinalSteel();

            // A project with no stored value gets true, and the value is written back to the
            // project. The cast on the next line depends on this, because it would throw on a
            // null.
            m_oCulvertData.AdjustSteelLayoutInSmallBoxes = m_oCulvertData.AdjustSteelLayoutInSmallBoxes ?? true;
            cbAdjSteelLayout.Checked = (bool)m_oCulvertData.AdjustSteelLayoutInSmallBoxes;

            // In analysis mode the user edits the bar list directly, so only the longitudinal
            // steel override stays open and the design-only choices are locked. In design mode the
            // reverse holds and the list group is disabled.
            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode)
            {
                chkUserDefinedLongitudinalSteel.Enabled = true;
                cmbReinfType.Enabled = false;
                cmbReinfUnits.Enabled = false;
                grpIntMeshConfig.Enabled = false;
                grpExtMeshConfig.Enabled = false;
                cmbOptimization.Enabled = false;
                grpMeshProperties.Enabled = false;
            }
            else
            {
                grpList.Enabled = false;
            }

            // Under AREMA the legacy box is greyed out but still shows the project's
            // DistributeMinReinfPerFace value, because the Checked assignment below runs in either
            // case.
            if (m_oCulvertData.IsSpecificationAREMA()) this.chkLegacyReinf.Enabled = false;
            if (m_oCulvertData.DistributeMinReinfPerFace) this.chkLegacyReinf.Checked = true;
            else this.chkLegacyReinf.Checked = false;

            FillReinforcementGrid();

            // Walks every cell the fill just created. Design mode greys the text to match the
            // disabled list; analysis mode keeps it black. A cell added after this loop would not
            // get this colour.
            for (int i = 0; i < this.gridReinforcement.RowsCount; i++)
            {
                for (int j = 0; j < this.gridReinforcement.ColumnsCount; j++)
                {
                    if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
                    {
                        this.gridReinforcement[i, j].View.ForeColor = Color.LightGray;
                    }
                    else
                    {
                        this.gridReinforcement[i, j].View.ForeColor = Color.Black;
                    }
                }
            }

            // The analysis-only follow-up runs after the grid exists, because each step reads or
            // rewrites its cells.
            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode)
            {
                //If we are in analysis mode, set the distribution steel based on value entered in main interface
                SetReinforcementGridDistributionSteel();

                // Only mesh rows have cross wires, so the layout sync and the 40 percent wire
                // check apply to mesh alone.
                if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
                {
                    //If we are in analysis mode, make sure column axis matches row axis
                    UpdateGridForLayout();

                    // FlagFourtyPercent marks offending cells and sets FourtyPercentFlag. A single
                    // warning box is shown no matter how many cells are marked.
                    FlagFourtyPercent(ref gridReinforcement);

                    if (FourtyPercentFlag)
                        MessageBox.Show("ASTM specifies that the smaller wire must have an area of " +
                            "40 percent or more of the area of the larger wire." + "\n\n" +
                            "Values exceeding this limit are highlighted in red.", "Warning",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            // N2 gives two decimals with group separators in the current culture, for example
            // 1234.5 shows as 1,234.50.
            txtBoxBaseReinf.Text = string.Format("{0:N2}", m_oCulvertData.BaseReinfArea);

            txtMaxCrossWireSpacing.Text = string.Format("{0:N2}", m_oCulvertData.MaxCrossWireSpacing);

            // The minimum steel thickness box is always shown here, and its tick mirrors
            // UseIndivMemberThicknessForMinSteel.
            this.chkBoxUseMemberThickness.Visible = true;
            if (m_oCulvertData.UseIndivMemberThicknessForMinSteel) this.chkBoxUseMemberThickness.Checked = true;
            else this.chkBoxUseMemberThickness.Checked = false;

            // For an inverted three-sided culvert the geometry is flipped, so the group boxes
            // named for the top slab show bottom slab text and the reverse. Only the captions
            // change; each group still edits its own top or bottom zone list.
            if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
            {
                // Set ShearSteelZone names                
                this.grpTopSlabExteriorCell.Text = "Bottom Slab Exterior Cell";
                this.grpTopSlabInteriorCell.Text = "Bottom Slab Interior Cell";
                this.grpBottomSlabExteriorCell.Text = "Top Slab Exterior Cell";
                this.grpBottomSlabInteriorCell.Text = "Top Slab Interior Cell";
            }
            else
            {
                this.grpTopSlabExteriorCell.Text = "Top Slab Exterior Cell";
                this.grpTopSlabInteriorCell.Text = "Top Slab Interior Cell";
                this.grpBottomSlabExteriorCell.Text = "Bottom Slab Exterior Cell";
                this.grpBottomSlabInteriorCell.Text = "Bottom Slab Interior Cell";
            }

        }
        #endregion
        #region FillRow
        /// <summary>
        /// Appends one row and fills it from left to right, advancing Column after each cell. Rebar
        /// rows have 5 cells: location, mark, size, spacing, area. Mesh rows have 12: location,
        /// mark, size, spacing, cross size, cross spacing, layers, area, adder size, adder spacing,
        /// adder area, total. Design mode adds the required-area cell at the end. The column
        /// headers must follow the same order. The m_oCulvertData parameter hides the form field of
        /// the same name, but oUnits is still the form's field.
        /// </summary>
        private void FillRow(CulvertProject m_oCulvertData, CBarMark oBarMark, string Location, string Mark)
        {
            //Add the row, updating row count
            this.gridReinforcement.RowsCount = this.gridReinforcement.RowsCount + 1;

            //store the row index, first item in the column
            int Column = 0;
            // The row count was raised just above, so the new row is the last index.
            int Row = this.gridReinforcement.RowsCount - 1;

            int[] RebarDiameters;

            // Size choices for the rebar drop-down depend on the project's SpecType string. Any
            // value other than "US" or "METRIC" gets the eight-entry list.
            if (m_oCulvertData.Reinforcement.SpecType == "US")
            {
                RebarDiameters = new int[9] { 3, 4, 5, 6, 7, 8, 9, 10, 11 };
            }
            else if (m_oCulvertData.Reinforcement.SpecType == "METRIC")
            {
                RebarDiameters = new int[9] { 10, 13, 16, 19, 22, 25, 29, 32, 36 };
            }
            else
            {
                RebarDiameters = new int[8] { 10, 15, 20, 25, 30, 35, 45, 55 };
            }

            // A mesh row may have only one or two layers, as offered by the drop-down.
            int[] NumberOfLayers = new int[2] { 1, 2 };

            //Setup a validation type converters
            DevAge.ComponentModel.Converter.NumberTypeConverter SteelAreaConverter;
            // Each converter sets how a cell validates and shows its number. Mesh wire sizes
            // always show two decimals, for example 2.9 as "2.90".
            SteelAreaConverter = new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(float));
            DevAge.ComponentModel.Converter.NumberTypeConverter SteelSpacingConverter;
            SteelSpacingConverter = new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(float));
            DevAge.ComponentModel.Converter.NumberTypeConverter MeshConverter;
            MeshConverter = new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(float));
            MeshConverter.Format = "#0.00";

            // US projects show areas and spacings to four decimals. Other projects show whole
            // numbers, so 304.8 displays as "305".
            if (m_oCulvertData.Units == UnitTypes.US)
            {
                SteelAreaConverter.Format = "###0.0000";
                SteelSpacingConverter.Format = "###0.0000";
            }
            else
            {
                SteelAreaConverter.Format = "###0";
                SteelSpacingConverter.Format = "###0";
            }

            // A single grey view object is shared by all calculated cells in this row. It is
            // applied only while the grid is enabled.
            SourceGrid.Cells.Views.Cell oModifier = new SourceGrid.Cells.Views.Cell();
            oModifier.BackColor = Color.LightGray;

            //Create a handler for value changed events. We use this to recalculate area provided.
            GridValueChangedEvent ValueChanged = new GridValueChangedEvent(this);

            // The location cell uses a header view and cannot be edited.
            this.gridReinforcement[Row, Column] = new SourceGrid.Cells.Cell(Location, typeof(string));
            this.gridReinforcement[Row, Column].View = new SourceGrid.Cells.Views.Header();
            this.gridReinforcement[Row, Column].Editor.EnableEdit = false;
            Column++;

            //Adding layer to outer most cell, combining Mark and Layer Name
            this.gridReinforcement[Row, Column] = new SourceGrid.Cells.Cell(oBarMark.Mark + Mark, typeof(string));
            this.gridReinforcement[Row, Column].View = new SourceGrid.Cells.Views.Header();
            this.gridReinforcement[Row, Column].Editor.EnableEdit = false;
            Column++;

            // Rebar sizes are picked from the list chosen above. Mesh wire sizes are typed in as
            // decimals: the stored Size is divided by 100, so a stored 290 shows as 2.90.
            if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
            {
                //Rebar dropdown box in size column
                SourceGrid.Cells.Editors.ComboBox Size = new SourceGrid.Cells.Editors.ComboBox(typeof(int), RebarDiameters, true);
                Size.EditableMode = SourceGrid.EditableMode.Focus | SourceGrid.EditableMode.SingleClick;
                this.gridReinforcement[Row, Column] = new SourceGrid.Cells.Cell(oBarMark.Size, Size);
            }
            else
            {
                //Steel Wire input box in size column
                this.gridReinforcement[Row, Column] = new SourceGrid.Cells.Cell((float)(oBarMark.Size / 100d), typeof(float));
                this.gridReinforcement[Row, Column].View = new SourceGrid.Cells.Views.Cell();
                this.gridReinforcement[Row, Column].Editor.EditableMode = SourceGrid.EditableMode.Focus | SourceGrid.EditableMode.SingleClick | SourceGrid.EditableMode.AnyKey | SourceGrid.EditableMode.DoubleClick;
                ((DevAge.ComponentModel.Validator.ValidatorTypeConverter)(this.gridReinforcement[Row, Column].Editor)).TypeConverter = MeshConverter;
            }
            // The change controller is attached in both branches, so editing a size in either mode
            // triggers the recalculation.
            this.gridReinforcement[Row, Column].AddController(ValueChanged);
            Column++;

            //Spacing Input box in spacing column
            this.gridReinforcement[Row, Column] = new SourceGrid.Cells.Cell(oBarMark.Spacing * (float)oUnits.in_to_mm, typeof(float));
            this.gridReinforcement[Row, Column].View = new SourceGrid.Cells.Views.Cell();
            this.gridReinforcement[Row, Column].Editor.EditableMode = SourceGrid.EditableMode.Focus | SourceGrid.EditableMode.SingleClick | SourceGrid.EditableMode.AnyKey | SourceGrid.EditableMode.DoubleClick;
            ((DevAge.ComponentModel.Validator.ValidatorTypeConverter)(this.gridReinforcement[Row, Column].Editor)).TypeConverter = SteelSpacingConverter;
            this.gridReinforcement[Row, Column].AddController(ValueChanged);
            Column++;

            // Cross wire cells use the bar mark's NestSize and NestSpacing, with the same
            // divide-by-100 and spacing scaling as the main wire.
            if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
            {
                //Steel Wire input box for cross wire size
                this.gridReinforcement[Row, Column] = new SourceGrid.Cells.Cell((float)(oBarMark.NestSize / 100d), typeof(float));
                this.gridReinforcement[Row, Column].View = new SourceGrid.Cells.Views.Cell();
                this.gridReinforcement[Row, Column].Editor.EditableMode = SourceGrid.EditableMode.Focus | SourceGrid.EditableMode.SingleClick | SourceGrid.EditableMode.AnyKey | SourceGrid.EditableMode.DoubleClick;
                ((DevAge.ComponentModel.Validator.ValidatorTypeConverter)(this.gridReinforcement[Row, Column].Editor)).TypeConverter = MeshConverter;
                this.gridReinforcement[Row, Column].AddController(ValueChanged);
                Column++;

                //Spacing Input box for cross wire spacing
                this.gridReinforcement[Row, Column] = new SourceGrid.Cells.Cell((float)oBarMark.NestSpacing * (float)oUnits.in_to_mm, typeof(float));
                this.gridReinforcement[Row, Column].View = new SourceGrid.Cells.Views.Cell();
                this.gridReinforcement[Row, Column].Editor.EditableMode = SourceGrid.EditableMode.Focus | SourceGrid.EditableMode.SingleClick | SourceGrid.EditableMode.AnyKey | SourceGrid.EditableMode.DoubleClick;
                ((DevAge.ComponentModel.Validator.ValidatorTypeConverter)(this.gridReinforcement[Row, Column].Editor)).TypeConverter = SteelSpacingConverter;
                this.gridReinforcement[Row, Column].AddController(ValueChanged);
                Column++;
            }

            // The layer drop-down exists only for mesh. This is why the rebar row has no layers
            // column.
            if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
            {
                //Number of layers drop down in number of layers column
                SourceGrid.Cells.Editors.ComboBox Layers = new SourceGrid.Cells.Editors.ComboBox(typeof(int), NumberOfLayers, true);
                Layers.EditableMode = SourceGrid.EditableMode.Focus | SourceGrid.EditableMode.SingleClick;
                this.gridReinforcement[Row, Column] = new SourceGrid.Cells.Cell(oBarMark.NumberOfLayers, Layers);
                this.gridReinforcement[Row, Column].View = new SourceGrid.Cells.Views.ComboBox();
                this.gridReinforcement[Row, Column].AddController(ValueChanged);
                Column++;
            }

            //Area provided in area provided column
            float AreaT = (m_oCulvertData.CalculateAreaProvided(oBarMark.Size, oBarMark.Spacing, oBarMark.NumberOfLayers, m_oCulvertData.Reinforcement.SpecType) +
                m_oCulvertData.CalculateAreaProvided(oBarMark.NestSize, (float)oBarMark.NestSpacing, oBarMark.NumberOfLayers, m_oCulvertData.Reinforcement.SpecType)) * (float)oUnits.in2ft_to_mm2m;
            this.gridReinforcement[Row, Column] = new SourceGrid.Cells.Cell(AreaT, typeof(float));
            this.gridReinforcement[Row, Column].Editor.EnableEdit = false;
            ((DevAge.ComponentModel.Validator.ValidatorTypeConverter)(this.gridReinforcement[Row, Column].Editor)).TypeConverter = SteelAreaConverter;
            // Calculated cells get the grey background only when the grid is enabled. Otherwise
            // they keep the default view.
            if (this.gridReinforcement.Enabled)
            {
                this.gridReinforcement[Row, Column].View = oModifier;
            }
            Column++;
            // Adder columns exist only for mesh and come after the main area cell, so rebar and
            // mesh rows differ in width from this point.
            if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
            {
                //Steel Wire input box in size column
                this.gridReinforcement[Row, Column] = new SourceGrid.Cells.Cell((float)(oBarMark.AdderSize / 100d), typeof(float));
                this.gridReinforcement[Row, Column].View = new SourceGrid.Cells.Views.Cell();
                this.gridReinforcement[Row, Column].Editor.EditableMode = SourceGrid.EditableMode.Focus | SourceGrid.EditableMode.SingleClick | SourceGrid.EditableMode.AnyKey | SourceGrid.EditableMode.DoubleClick;
                ((DevAge.ComponentModel.Validator.ValidatorTypeConverter)(this.gridReinforcement[Row, Column].Editor)).TypeConverter = MeshConverter;
                this.gridReinforcement[Row, Column].AddController(ValueChanged);
                Column++;

                //Spacing Input box in spacing column
                this.gridReinforcement[Row, Column] = new SourceGrid.Cells.Cell((float)(oBarMark.AdderSpacing * oUnits.in_to_mm), typeof(float));
                this.gridReinforcement[Row, Column].View = new SourceGrid.Cells.Views.Cell();
                this.gridReinforcement[Row, Column].Editor.EditableMode = SourceGrid.EditableMode.Focus | SourceGrid.EditableMode.SingleClick | SourceGrid.EditableMode.AnyKey | SourceGrid.EditableMode.DoubleClick;
                ((DevAge.ComponentModel.Validator.ValidatorTypeConverter)(this.gridReinforcement[Row, Column].Editor)).TypeConverter = SteelSpacingConverter;
                this.gridReinforcement[Row, Column].AddController(ValueChanged);
                Column++;

                //Area provided in area provided column
                float AreaAdderT = 0;
                // An AdderSize of 0 means no adder. CalculateAreaProvided is skipped and the adder
                // area stays 0.
                if (oBarMark.AdderSize != 0)
                    AreaAdderT = m_oCulvertData.CalculateAreaProvided(oBarMark.AdderSize, oBarMark.AdderSpacing,
                        oBarMark.NumberOfLayers, m_oCulvertData.Reinforcement.SpecType) * (float)oUnits.in2ft_to_mm2m;
                this.gridReinforcement[Row, Column] = new SourceGrid.Cells.Cell(AreaAdderT, typeof(float));
                this.gridReinforcement[Row, Column].Editor.EnableEdit = false;
                ((DevAge.ComponentModel.Validator.ValidatorTypeConverter)(this.gridReinforcement[Row, Column].Editor)).TypeConverter = SteelAreaConverter;
                if (this.gridReinforcement.Enabled)
                {
                    this.gridReinforcement[Row, Column].View = oModifier;
                }
                Column++;

                //Area provided total in area provided column
                this.gridReinforcement[Row, Column] = new SourceGrid.Cells.Cell(AreaT + AreaAdderT, typeof(float));
                this.gridReinforcement[Row, Column].Editor.EnableEdit = false;
                ((DevAge.ComponentModel.Validator.ValidatorTypeConverter)(this.gridReinforcement[Row, Column].Editor)).TypeConverter = SteelAreaConverter;
                if (this.gridReinforcement.Enabled)
                {
                    this.gridReinforcement[Row, Column].View = oModifier;
                }
                Column++;
            }

            // Only design mode has a required area to show, so this cell appears only in that mode
            // and is always the row's last column.
            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
            {
                //Area required in as required column
                this.gridReinforcement[Row, Column] = new SourceGrid.Cells.Cell(oBarMark.AsRequired * (float)oUnits.in2ft_to_mm2m, typeof(float));
                this.gridReinforcement[Row, Column].Editor.EnableEdit = false;
                ((DevAge.ComponentModel.Validator.ValidatorTypeConverter)(this.gridReinforcement[Row, Column].Editor)).TypeConverter = SteelAreaConverter;
                if (this.gridReinforcement.Enabled)
                {
                    this.gridReinforcement[Row, Column].View = oModifier;
                }
                Column++;
            }
        }
        #endregion
        #region ColumnHeader
        /// <summary>
        /// Puts a header cell at the given position and sets the width of that whole column.
        /// Because width is per column, the last call for a column decides its width. Sorting is
        /// switched off, so a header click does not reorder the rows.
        /// </summary>
        private void ColumnHeader(int Row, int Column, string Header, int Width)
        {
            SourceGrid.Cells.ColumnHeader HeaderColumn = new SourceGrid.Cells.ColumnHeader(Header);
            HeaderColumn.AutomaticSortEnabled = false;
            HeaderColumn.View = new SourceGrid.Cells.Views.Header();
            this.gridReinforcement[Row, Column] = HeaderColumn;
            this.gridReinforcement.Columns[Column].Width = Width;
        }
        #endregion

        #region ShearSteelZones_ValueChanged
        /// <summary>
        /// Resizes the top slab interior zone list to the spinner's value and refreshes its grid.
        /// When the count already matches, nothing changes and the grid is not refilled.
        /// </summary>
        private void numTopSlabInteriorCellZones_ValueChanged_1(object sender, EventArgs e)
        {
            // Lowering the count removes zones from the end, so the first zones and their
            // distances stay as they were.
            if (this.numTopSlabInteriorCellZones.Value < m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count)
            {
                while (m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count > (int)this.numTopSlabInteriorCellZones.Value)
                {
                    m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.RemoveAt(this.m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count - 1);
                }
                this.FillTopSlabInteriorCellGrid();
            }
            else if (this.numTopSlabInteriorCellZones.Value > this.m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count)
            {
                // The seed gives the end distance where the new zones begin: the last existing
                // zone, or a zero zone when the list is empty.
                SHEARSTEELZONE oShearSteelZone = new SHEARSTEELZONE();
                if (this.m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count > 0)
                {
                    oShearSteelZone = (SHEARSTEELZONE)this.m_oCulvertData.ShearSteelZonesTopSlabInteriorCells[this.m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count - 1];
                }
                else
                {
                    oShearSteelZone.Area = 0;
                    oShearSteelZone.EndDistance = 0;
                    oShearSteelZone.Length = 0;
                    oShearSteelZone.StartDistance = 0;
                }
                // Each added zone has length 1 and starts where the previous one ends, so the
                // zones stay contiguous. For example, if the last zone ends at 6 and the count
                // rises from 2 to 4, the new zones are 6–7 and 7–8. Starting from an empty list,
                // the first zone is 0–1.
                while (this.m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count < (int)this.numTopSlabInteriorCellZones.Value)
                {
                    SHEARSTEELZONE _NewCtl = new SHEARSTEELZONE();
                    _NewCtl.Area = 0;
                    _NewCtl.Length = 1;
                    _NewCtl.StartDistance = oShearSteelZone.EndDistance;
                    _NewCtl.EndDistance = _NewCtl.StartDistance + _NewCtl.Length;
                    m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Add(_NewCtl);
                    oShearSteelZone = _NewCtl;
                }
                this.FillTopSlabInteriorCellGrid();
            }
        }
        /// <summary>
        /// Resizes the bottom slab interior zone list the same way: trim from the end, or append
        /// contiguous length-1 zones after the last end distance, then refill its grid.
        /// </summary>
        private void numBottomSlabInteriorCellZones_ValueChanged(object sender, EventArgs e)
        {
            if (this.numBottomSlabInteriorCellZones.Value < m_oCulvertData.ShearSteelZonesBottomSlabInteriorCells.Count)
            {
                while (m_oCulvertData.ShearSteelZonesBottomSlabInteriorCells.Count > (int)this.numBottomSlabInteriorCellZones.Value)
                {
                    m_oCulvertData.ShearSteelZonesBottomSlabInteriorCells.RemoveAt(this.m_oCulvertData.ShearSteelZonesBottomSlabInteriorCells.Count - 1);
                }
                this.FillBottomSlabInteriorCellGrid();
            }
            else if (this.numBottomSlabInteriorCellZones.Value > this.m_oCulvertData.ShearSteelZonesBottomSlabInteriorCells.Count)
            {
                SHEARSTEELZONE oShearSteelZone = new SHEARSTEELZONE();
                if (this.m_oCulvertData.ShearSteelZonesBottomSlabInteriorCells.Count > 0)
                {
                    oShearSteelZone = (SHEARSTEELZONE)this.m_oCulvertData.ShearSteelZonesBottomSlabInteriorCells[this.m_oCulvertData.ShearSteelZonesBottomSlabInteriorCells.Count - 1];
                }
                else
                {
                    oShearSteelZone.Area = 0;
                    oShearSteelZone.EndDistance = 0;
                    oShearSteelZone.Length = 0;
                    oShearSteelZone.StartDistance = 0;
                }
                // The decimal spinner value is cast to int for the loop, so the list ends up with
                // exactly that many zones.
                while (this.m_oCulvertData.ShearSteelZonesBottomSlabInteriorCells.Count < (int)this.numBottomSlabInteriorCellZones.Value)
                {
                    SHEARSTEELZONE _NewCtl = new SHEARSTEELZONE();
                    _NewCtl.Area = 0;
                    _NewCtl.Length = 1;
                    _NewCtl.StartDistance = oShearSteelZone.EndDistance;
                    _NewCtl.EndDistance = _NewCtl.StartDistance + _NewCtl.Length;
                    m_oCulvertData.ShearSteelZonesBottomSlabInteriorCells.Add(_NewCtl);
                    oShearSteelZone = _NewCtl;
                }
                this.FillBottomSlabInteriorCellGrid();
            }
        }
        /// <summary>
        /// Resizes the top slab exterior zone list under the same rules: remove from the end, or
        /// chain new zero-area zones of length 1.
        /// </summary>
        private void numTopSlabExteriorCellZones_ValueChanged(object sender, EventArgs e)
        {
            if (this.numTopSlabExteriorCellZones.Value < m_oCulvertData.ShearSteelZonesTopSlabExteriorCells.Count)
            {
                while (m_oCulvertData.ShearSteelZonesTopSlabExteriorCells.Count > (int)this.numTopSlabExteriorCellZones.Value)
                {
                    m_oCulvertData.ShearSteelZonesTopSlabExteriorCells.RemoveAt(this.m_oCulvertData.ShearSteelZonesTopSlabExteriorCells.Count - 1);
                }
                this.FillTopSlabExteriorCellGrid();
            }
            else if (this.numTopSlabExteriorCellZones.Value > this.m_oCulvertData.ShearSteelZonesTopSlabExteriorCells.Count)
            {
                SHEARSTEELZONE oShearSteelZone = new SHEARSTEELZONE();
                if (this.m_oCulvertData.ShearSteelZonesTopSlabExteriorCells.Count > 0)
                {
                    oShearSteelZone = (SHEARSTEELZONE)this.m_oCulvertData.ShearSteelZonesTopSlabExteriorCells[this.m_oCulvertData.ShearSteelZonesTopSlabExteriorCells.Count - 1];
                }
                else
                {
                    oShearSteelZone.Area = 0;
                    oShearSteelZone.EndDistance = 0;
                    oShearSteelZone.Length = 0;
                    oShearSteelZone.StartDistance = 0;
                }
                // Chaining from the seed keeps each new StartDistance equal to the previous
                // EndDistance.
                while (this.m_oCulvertData.ShearSteelZonesTopSlabExteriorCells.Count < (int)this.numTopSlabExteriorCellZones.Value)
                {
                    SHEARSTEELZONE _NewCtl = new SHEARSTEELZONE();
                    _NewCtl.Area = 0;
                    _NewCtl.Length = 1;
                    _NewCtl.StartDistance = oShearSteelZone.EndDistance;
                    _NewCtl.EndDistance = _NewCtl.StartDistance + _NewCtl.Length;
                    m_oCulvertData.ShearSteelZonesTopSlabExteriorCells.Add(_NewCtl);
                    oShearSteelZone = _NewCtl;
                }
                this.FillTopSlabExteriorCellGrid();
            }
        }
        /// <summary>
        /// Resizes the bottom slab exterior zone list and refills its grid. Added zones begin at 0
        /// only when the list was empty.
        /// </summary>
        private void numBottomSlabExteriorCellZones_ValueChanged(object sender, EventArgs e)
        {
            if (this.numBottomSlabExteriorCellZones.Value < m_oCulvertData.ShearSteelZonesBottomSlabExteriorCells.Count)
            {
                while (m_oCulvertData.ShearSteelZonesBottomSlabExteriorCells.Count > (int)this.numBottomSlabExteriorCellZones.Value)
                {
                    m_oCulvertData.ShearSteelZonesBottomSlabExteriorCells.RemoveAt(this.m_oCulvertData.ShearSteelZonesBottomSlabExteriorCells.Count - 1);
                }
                this.FillBottomSlabExteriorCellGrid();
            }
            else if (this.numBottomSlabExteriorCellZones.Value > this.m_oCulvertData.ShearSteelZonesBottomSlabExteriorCells.Count)
            {
                SHEARSTEELZONE oShearSteelZone = new SHEARSTEELZONE();
                if (this.m_oCulvertData.ShearSteelZonesBottomSlabExteriorCells.Count > 0)
                {
                    oShearSteelZone = (SHEARSTEELZONE)this.m_oCulvertData.ShearSteelZonesBottomSlabExteriorCells[this.m_oCulvertData.ShearSteelZonesBottomSlabExteriorCells.Count - 1];
                }
                else
                {
                    oShearSteelZone.Area = 0;
                    oShearSteelZone.EndDistance = 0;
                    oShearSteelZone.Length = 0;
                    oShearSteelZone.StartDistance = 0;
                }
                while (this.m_oCulvertData.ShearSteelZonesBottomSlabExteriorCells.Count < (int)this.numBottomSlabExteriorCellZones.Value)
                {
                    SHEARSTEELZONE _NewCtl = new SHEARSTEELZONE();
                    _NewCtl.Area = 0;
                    _NewCtl.Length = 1;
                    _NewCtl.StartDistance = oShearSteelZone.EndDistance;
                    _NewCtl.EndDistance = _NewCtl.StartDistance + _NewCtl.Length;
                    m_oCulvertData.ShearSteelZonesBottomSlabExteriorCells.Add(_NewCtl);
                    oShearSteelZone = _NewCtl;
                }
                this.FillBottomSlabExteriorCellGrid();
            }
        }
        /// <summary>
        /// Resizes the exterior wall zone list to the spinner's value. New zones have zero area
        /// until the user fills them in on the refreshed grid.
        /// </summary>
        private void numExtWallZones_ValueChanged(object sender, EventArgs e)
        {
            if (this.numExtWallZones.Value < m_oCulvertData.ShearSteelZonesExteriorWalls.Count)
            {
                while (m_oCulvertData.ShearSteelZonesExteriorWalls.Count > (int)this.numExtWallZones.Value)
                {
                    m_oCulvertData.ShearSteelZonesExteriorWalls.RemoveAt(this.m_oCulvertData.ShearSteelZonesExteriorWalls.Count - 1);
                }
                this.FillExteriorWallGrid();
            }
            else if (this.numExtWallZones.Value > this.m_oCulvertData.ShearSteelZonesExteriorWalls.Count)
            {
                SHEARSTEELZONE oShearSteelZone = new SHEARSTEELZONE();
                if (this.m_oCulvertData.ShearSteelZonesExteriorWalls.Count > 0)
                {
                    oShearSteelZone = (SHEARSTEELZONE)this.m_oCulvertData.ShearSteelZonesExteriorWalls[this.m_oCulvertData.ShearSteelZonesExteriorWalls.Count - 1];
                }
                else
                {
                    oShearSteelZone.Area = 0;
                    oShearSteelZone.EndDistance = 0;
                    oShearSteelZone.Length = 0;
                    oShearSteelZone.StartDistance = 0;
                }
                // Each appended zone becomes the seed for the next, so adding three zones after an
                // end distance of 2 gives 2–3, 3–4 and 4–5.
                while (this.m_oCulvertData.ShearSteelZonesExteriorWalls.Count < (int)this.numExtWallZones.Value)
                {
                    SHEARSTEELZONE _NewCtl = new SHEARSTEELZONE();
                    _NewCtl.Area = 0;
                    _NewCtl.Length = 1;
                    _NewCtl.StartDistance = oShearSteelZone.EndDistance;
                    _NewCtl.EndDistance = _NewCtl.StartDistance + _NewCtl.Length;
                    m_oCulvertData.ShearSteelZonesExteriorWalls.Add(_NewCtl);
                    oShearSteelZone = _NewCtl;
                }
                this.FillExteriorWallGrid();
            }
        }
        /// <summary>
        /// Resizes the interior wall zone list. Shrinking discards the trailing zones with their
        /// areas, and growing appends zones with length 1 and area 0.
        /// </summary>
        private void numIntWallZones_ValueChanged(object sender, EventArgs e)
        {
            if (this.numIntWallZones.Value < m_oCulvertData.ShearSteelZonesInteriorWalls.Count)
            {
                while (m_oCulvertData.ShearSteelZonesInteriorWalls.Count > (int)this.numIntWallZones.Value)
                {
                    m_oCulvertData.ShearSteelZonesInteriorWalls.RemoveAt(this.m_oCulvertData.ShearSteelZonesInteriorWalls.Count - 1);
                }
                this.FillInteriorWallGrid();
            }
            else if (this.numIntWallZones.Value > this.m_oCulvertData.ShearSteelZonesInteriorWalls.Count)
            {
                SHEARSTEELZONE oShearSteelZone = new SHEARSTEELZONE();
                if (this.m_oCulvertData.ShearSteelZonesInteriorWalls.Count > 0)
                {
                    oShearSteelZone = (SHEARSTEELZONE)this.m_oCulvertData.ShearSteelZonesInteriorWalls[this.m_oCulvertData.ShearSteelZonesInteriorWalls.Count - 1];
                }
                else
                {
                    oShearSteelZone.Area = 0;
                    oShearSteelZone.EndDistance = 0;
                    oShearSteelZone.Length = 0;
                    oShearSteelZone.StartDistance = 0;
                }
                while (this.m_oCulvertData.ShearSteelZonesInteriorWalls.Count < (int)this.numIntWallZones.Value)
                {
                    SHEARSTEELZONE _NewCtl = new SHEARSTEELZONE();
                    _NewCtl.Area = 0;
                    _NewCtl.Length = 1;
                    _NewCtl.StartDistance = oShearSteelZone.EndDistance;
                    _NewCtl.EndDistance = _NewCtl.StartDistance + _NewCtl.Length;
                    m_oCulvertData.ShearSteelZonesInteriorWalls.Add(_NewCtl);
                    oShearSteelZone = _NewCtl;
                }
                // The grid is rebuilt from the list after appending, so the new zones appear at
                // once.
                this.FillInteriorWallGrid();
            }
        }
        #endregion
    }
    #endregion
}

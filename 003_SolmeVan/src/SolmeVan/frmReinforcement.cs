/*
 * Edits the reinforcement settings of the CulvertProject held in m_oCulvertData. Each Load method
 * fills a combo box with fixed labels and selects the index matching the project's current value,
 * and the paired Read method maps the selected index back onto the project, so the order of
 * Items.Add calls in a Load method is the mapping its Read method relies on. The shear steel zone
 * grids work the same way: FillTopSlabExteriorCellGrid multiplies stored zone values by oUnits
 * factors for display, and each Read…Grid method divides the edited cells by the same factors and
 * rebuilds the project's zone list.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Views;
using DevAge.ComponentModel.Converter;

namespace SolmeVan {
    public partial class frmReinforcement : Form {
        // *************************************************************************
        #region === PRIVATE VARIABLES ==========================
        private CulvertProject m_oCulvertData = new CulvertProject();
        /// <summary>
        /// Supplies the display conversion factors and unit labels used by the grid methods, so it
        /// must refer to a converter before any Fill or Read grid method runs.
        /// </summary>
        Renledex.Converter oUnits;
        bool FourtyPercentFlag;
        private System.ComponentModel.IContainer components = null;
        #endregion

        // *************************************************************************
        #region === CONSTRUCTORS
        #endregion

        // *************************************************************************
        #region === PROPERTIES ================================

        public CulvertProject CulvertDataObject {
            // Returns the live project object, not a copy, so the Read methods' writes are visible
            // to whoever supplied it.
            get {
                return m_oCulvertData;
            }
            set {
                // Replaces the object every Load and Read method works on; the Load methods need
                // to run again afterwards for the controls to show the new project.
                m_oCulvertData = value;
            }
        }

        #endregion

        public frmReinforcement() {
            InitializeComponent();
        }

        #region USER DEFINED SUBS

        /// <summary>
        /// Example: a Mesh project with SpecType "US" selects index 0, while a Mesh project with
        /// any other SpecType selects index 1. For Rebar, "US" gives 0, "METRIC" gives 1 and
        /// anything else gives 2 (Canadian).
        /// </summary>
        private void LoadReinforcementType() {
            cmbReinfType.Items.Clear();
            cmbReinfType.Items.Add("Rebar");
            cmbReinfType.Items.Add("Mesh");

            // Any type other than Rebar is shown as Mesh (index 1).
            if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar) {
                cmbReinfType.SelectedIndex = 0;      // Rebar
            }
            else {
                cmbReinfType.SelectedIndex = 1;      // Mesh
            }

            cmbReinfUnits.Items.Clear();
            cmbReinfUnits.Items.Add("US Customary");
            cmbReinfUnits.Items.Add("Metric");
            // The third unit option exists only for rebar, so for mesh the combo holds two items.
            if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar) {
                cmbReinfUnits.Items.Add("Canadian");
            }

            if (m_oCulvertData.Reinforcement.SpecType == "US") {
                cmbReinfUnits.SelectedIndex = 0;      // US
            }
            else if (m_oCulvertData.Reinforcement.SpecType == "METRIC" || m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh) {
                cmbReinfUnits.SelectedIndex = 1;      // Metric
            }
            else {
                cmbReinfUnits.SelectedIndex = 2;      // Canadian
            }

        }

        /// <summary>
        /// Combines the two corner bar flags into one four-way choice; ReadCornerBars applies the
        /// inverse mapping.
        /// </summary>
        private void LoadCornerBars() {

            cmbCornerBars.Items.Clear();
            cmbCornerBars.Items.Add("All Corner Bars");

            // The partial and "none" choices are offered only when WallJointLocation differs from
            // its enum default, so in the default case the list holds just "All Corner Bars".
            if (m_oCulvertData.WallJointLocation != default(WallJointLocations)) {
                cmbCornerBars.Items.Add("Only Top Corner Bars");
                cmbCornerBars.Items.Add("Only Bottom Corner Bars");
                cmbCornerBars.Items.Add("No Corner Bars");
            }

            // Both flags set gives 0, top only gives 1, bottom only gives 2, and neither gives 3.
            if (m_oCulvertData.IncludeTopCornerBars && m_oCulvertData.IncludeBottomCornerBars) {
                cmbCornerBars.SelectedIndex = 0;
            }
            else if (m_oCulvertData.IncludeTopCornerBars) {
                cmbCornerBars.SelectedIndex = 1;
            }
            else if (m_oCulvertData.IncludeBottomCornerBars) {
                cmbCornerBars.SelectedIndex = 2;
            }
            else {
                cmbCornerBars.SelectedIndex = 3;
            }

            // In analysis mode the whole corner bar group is disabled, so the loaded choice is
            // shown but cannot be changed.
            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode) {
                grpCornerBars.Enabled = false;
            }
        }

        /// <summary>
        /// Indices follow the order added in LoadCornerBars; any other index, including -1 when
        /// nothing is selected, clears both flags.
        /// </summary>
        private void ReadCornerBars() {
            if (cmbCornerBars.SelectedIndex == 0) {
                m_oCulvertData.IncludeBottomCornerBars = true;
                m_oCulvertData.IncludeTopCornerBars = true;
            }
            else if (cmbCornerBars.SelectedIndex == 1) {
                m_oCulvertData.IncludeBottomCornerBars = false;
                m_oCulvertData.IncludeTopCornerBars = true;
            }
            else if (cmbCornerBars.SelectedIndex == 2) {
                m_oCulvertData.IncludeBottomCornerBars = true;
                m_oCulvertData.IncludeTopCornerBars = false;
            }
            else {
                m_oCulvertData.IncludeBottomCornerBars = false;
                m_oCulvertData.IncludeTopCornerBars = false;
            }
        }

        /// <summary>
        /// The sheet count must be selected before the lap list is built, because whether "No Laps"
        /// is offered depends on it.
        /// </summary>
        private void LoadInteriorMeshLayout() {
            cmbNumIntSheets.Items.Clear();
            cmbNumIntSheets.Items.Add("2 Sheets");
            cmbNumIntSheets.Items.Add("4 Sheets");

            if (m_oCulvertData.SheetCountInt == Renledex.Reinforcement.Mesh.SheetCount.TwoSheets) {
                cmbNumIntSheets.SelectedIndex = 0;
            }
            else {
                cmbNumIntSheets.SelectedIndex = 1;
            }

            cmbIntSheetLaps.Items.Clear();
            cmbIntSheetLaps.Items.Add("Slab Laps");
            cmbIntSheetLaps.Items.Add("Wall Laps");

            // "No Laps" is added only for the four-sheet layout, so with two sheets the lap list
            // holds two items.
            if (cmbNumIntSheets.SelectedIndex == 1) {
                cmbIntSheetLaps.Items.Add("No Laps");
            }

            // LapLoc.None maps to index 2, Slab to 0, and every other value to 1 (Wall).
            if (m_oCulvertData.LapLocInt == Renledex.Reinforcement.Mesh.LapLoc.None) {
                cmbIntSheetLaps.SelectedIndex = 2;
            }
            else if (m_oCulvertData.LapLocInt == Renledex.Reinforcement.Mesh.LapLoc.Slab) {
                cmbIntSheetLaps.SelectedIndex = 0;
            }
            else {
                cmbIntSheetLaps.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Any sheet index other than 0 is stored as four sheets.
        /// </summary>
        private void ReadInteriorMeshLayout() {
            if (cmbNumIntSheets.SelectedIndex == 0) {
                m_oCulvertData.SheetCountInt = Renledex.Reinforcement.Mesh.SheetCount.TwoSheets;
            }
            else {
                m_oCulvertData.SheetCountInt = Renledex.Reinforcement.Mesh.SheetCount.FourSheets;
            }

            if (cmbIntSheetLaps.SelectedIndex == 0) {
                m_oCulvertData.LapLocInt = Renledex.Reinforcement.Mesh.LapLoc.Slab;
            }
            else if (cmbIntSheetLaps.SelectedIndex == 1) {
                m_oCulvertData.LapLocInt = Renledex.Reinforcement.Mesh.LapLoc.Wall;
            }
            else {
                m_oCulvertData.LapLocInt = Renledex.Reinforcement.Mesh.LapLoc.None;
            }
        }

        /// <summary>
        /// Mirrors the interior layout, except that the exterior lap list never offers "No Laps".
        /// </summary>
        private void LoadExteriorMeshLayout() {
            cmbNumExtSheets.Items.Clear();
            cmbNumExtSheets.Items.Add("2 Sheets");
            cmbNumExtSheets.Items.Add("4 Sheets");

            if (m_oCulvertData.SheetCountExt == Renledex.Reinforcement.Mesh.SheetCount.TwoSheets) {
                cmbNumExtSheets.SelectedIndex = 0;
            }
            else {
                cmbNumExtSheets.SelectedIndex = 1;
            }

            cmbExtSheetLaps.Items.Clear();
            cmbExtSheetLaps.Items.Add("Slab Laps");
            cmbExtSheetLaps.Items.Add("Wall Laps");

            // Any LapLocExt other than Slab, including None, is shown as Wall Laps (index 1).
            if (m_oCulvertData.LapLocExt == Renledex.Reinforcement.Mesh.LapLoc.Slab) {
                cmbExtSheetLaps.SelectedIndex = 0;
            }
            else {
                cmbExtSheetLaps.SelectedIndex = 1;
            }
        }

        private void ReadExteriorMeshLayout() {
            if (cmbNumExtSheets.SelectedIndex == 0) {
                m_oCulvertData.SheetCountExt = Renledex.Reinforcement.Mesh.SheetCount.TwoSheets;
            }
            else {
                m_oCulvertData.SheetCountExt = Renledex.Reinforcement.Mesh.SheetCount.FourSheets;
            }

            if (cmbExtSheetLaps.SelectedIndex == 0) {
                m_oCulvertData.LapLocExt = Renledex.Reinforcement.Mesh.LapLoc.Slab;
            }
            else {
                m_oCulvertData.LapLocExt = Renledex.Reinforcement.Mesh.LapLoc.Wall;
            }
        }

        /// <summary>
        /// Reads through the CulvertDataObject property, which returns the same object as
        /// m_oCulvertData. Index order follows LoadMesh: 0 is None, 1 ("Nesting") is KoreanNesting,
        /// and any other index ("Adder Sheets") is FourSheets.
        /// </summary>
        private void ReadMeshOptimization() {
            if (this.cmbOptimization.SelectedIndex == 0) {
                this.CulvertDataObject.MeshOptimization = Renledex.Reinforcement.Mesh.MeshOptimization.None;
            }
            else if (this.cmbOptimization.SelectedIndex == 1) {
                this.CulvertDataObject.MeshOptimization = Renledex.Reinforcement.Mesh.MeshOptimization.KoreanNesting;
            }
            else {
                this.CulvertDataObject.MeshOptimization = Renledex.Reinforcement.Mesh.MeshOptimization.FourSheets;
            }
        }

        /// <summary>
        /// Fills the mesh type and optimization combos; only the optimization choice has a matching
        /// Read method here.
        /// </summary>
        private void LoadMesh() {
            cmbMeshType.Items.Clear();
            cmbMeshType.Items.Add("Smooth (W)");
            cmbMeshType.Items.Add("Deformed (D)");

            // Any mesh type other than Smooth is shown as Deformed (index 1).
            if (m_oCulvertData.MeshType == Renledex.Reinforcement.Mesh.MeshTypes.Smooth) {
                cmbMeshType.SelectedIndex = 0;
            }
            else {
                cmbMeshType.SelectedIndex = 1;
            }

            cmbOptimization.Items.Clear();
            cmbOptimization.Items.Add("None");
            cmbOptimization.Items.Add("Nesting");
            cmbOptimization.Items.Add("Adder Sheets");

            if (m_oCulvertData.MeshOptimization == Renledex.Reinforcement.Mesh.MeshOptimization.None) {
                cmbOptimization.SelectedIndex = 0;
            }
            else if (m_oCulvertData.MeshOptimization == Renledex.Reinforcement.Mesh.MeshOptimization.KoreanNesting) {
                cmbOptimization.SelectedIndex = 1;
            }
            else {
                cmbOptimization.SelectedIndex = 2;
            }
        }

        private void LoadLongitudinalSteel() {
            chkUserDefinedLongitudinalSteel.Checked = m_oCulvertData.UserDefinedLongitudinalSteel;
            // In analysis mode the method combo is usable only while the user-defined box is
            // unchecked; outside analysis mode the checkbox itself is disabled and the combo's
            // enabled state is left as it was.
            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode) {
                cmbLongitudinalSteel.Enabled = !chkUserDefinedLongitudinalSteel.Checked;
            }
            else {
                chkUserDefinedLongitudinalSteel.Enabled = false;
            }

            cmbLongitudinalSteel.Items.Clear();
            cmbLongitudinalSteel.Items.Add("Follow Specification for Steel Area");
            cmbLongitudinalSteel.Items.Add("Always use % of Cross Section Area");
            cmbLongitudinalSteel.Items.Add("Always use Shrinkage/Temperature Steel");

            // FollowSpec gives 0, UsePercentage gives 1, and any other method is shown as index 2.
            if (m_oCulvertData.LongitudinalSteelCalcMethod == LongitudinalSteelCalcMethods.FollowSpec) {
                cmbLongitudinalSteel.SelectedIndex = 0;
            }
            else if (m_oCulvertData.LongitudinalSteelCalcMethod == LongitudinalSteelCalcMethods.UsePercentage) {
                cmbLongitudinalSteel.SelectedIndex = 1;
            }
            else {
                cmbLongitudinalSteel.SelectedIndex = 2;
            }
        }

        /// <summary>
        /// Index 0 and 1 map to FollowSpec and UsePercentage; every other index, including -1,
        /// stores UseShrinkTemp.
        /// </summary>
        private void ReadLongitudinalSteel() {
            if (cmbLongitudinalSteel.SelectedIndex == 0) {
                m_oCulvertData.LongitudinalSteelCalcMethod = LongitudinalSteelCalcMethods.FollowSpec;
            }
            else if (cmbLongitudinalSteel.SelectedIndex == 1) {
                m_oCulvertData.LongitudinalSteelCalcMethod = LongitudinalSteelCalcMethods.UsePercentage;
            }
            else {
                m_oCulvertData.LongitudinalSteelCalcMethod = LongitudinalSteelCalcMethods.UseShrinkTemp;
            }
        }

        /// <summary>
        /// The zone list is cleared and rebuilt from the grid, so the grid must already show every
        /// zone to be kept. Rows are read from 1 because row 0 holds headers, and the count comes
        /// from numTopSlabExteriorCellZones rather than from the grid, so the grid needs at least
        /// that many data rows.
        /// </summary>
        private void ReadTopSlabExteriorCellGrid() {
            SHEARSTEELZONE oTemp = new SHEARSTEELZONE();

            m_oCulvertData.ShearSteelZonesTopSlabExteriorCells.Clear();
            for (int i = 0; i < numTopSlabExteriorCellZones.Value; i++) {
                // A new zone object for each row, so no two list entries share an instance.
                oTemp = new SHEARSTEELZONE();
                // Each cell value is unboxed as float, so the cell must hold a float; the Fill
                // method creates these cells with float values. Dividing by the factor undoes the
                // display conversion: with a factor of 2, a shown value of 6.0 is stored as 3.0.
                oTemp.Area = ((float)gridTopSlabExteriorCell[i + 1, 1].Value / (float)oUnits.in2ft_to_mm2m);
                oTemp.Length = ((float)gridTopSlabExteriorCell[i + 1, 2].Value / (float)oUnits.ft_to_m);
                // Start and end are read back even though the Fill method makes those columns
                // read-only, so their stored values round-trip through the displayed units.
                oTemp.StartDistance = ((float)gridTopSlabExteriorCell[i + 1, 3].Value / (float)oUnits.ft_to_m);
                oTemp.EndDistance = ((float)gridTopSlabExteriorCell[i + 1, 4].Value / (float)oUnits.ft_to_m);
                m_oCulvertData.ShearSteelZonesTopSlabExteriorCells.Add(oTemp);
            }
        }

        /// <summary>
        /// Same row-by-row rebuild as ReadTopSlabExteriorCellGrid, reading gridExtWall up to
        /// numExtWallZones rows into ShearSteelZonesExteriorWalls.
        /// </summary>
        private void ReadExteriorWallExteriorCellGrid() {
            SHEARSTEELZONE oTemp = new SHEARSTEELZONE();

            m_oCulvertData.ShearSteelZonesExteriorWalls.Clear();
            for (int i = 0; i < numExtWallZones.Value; i++) {
                oTemp = new SHEARSTEELZONE();
                // Column 1 holds area and uses the area factor; columns 2 to 4 use the length
                // factor.
                oTemp.Area = ((float)gridExtWall[i + 1, 1].Value / (float)oUnits.in2ft_to_mm2m);
                oTemp.Length = ((float)gridExtWall[i + 1, 2].Value / (float)oUnits.ft_to_m);
                oTemp.StartDistance = ((float)gridExtWall[i + 1, 3].Value / (float)oUnits.ft_to_m);
                oTemp.EndDistance = ((float)gridExtWall[i + 1, 4].Value / (float)oUnits.ft_to_m);
                m_oCulvertData.ShearSteelZonesExteriorWalls.Add(oTemp);
            }
        }

        /// <summary>
        /// Same rebuild pattern, reading gridIntWall up to numIntWallZones rows into
        /// ShearSteelZonesInteriorWalls.
        /// </summary>
        private void ReadInteriorWallExteriorCellGrid() {
            SHEARSTEELZONE oTemp = new SHEARSTEELZONE();

            m_oCulvertData.ShearSteelZonesInteriorWalls.Clear();
            for (int i = 0; i < numIntWallZones.Value; i++) {
                oTemp = new SHEARSTEELZONE();
                oTemp.Area = ((float)gridIntWall[i + 1, 1].Value / (float)oUnits.in2ft_to_mm2m);
                oTemp.Length = ((float)gridIntWall[i + 1, 2].Value / (float)oUnits.ft_to_m);
                oTemp.StartDistance = ((float)gridIntWall[i + 1, 3].Value / (float)oUnits.ft_to_m);
                oTemp.EndDistance = ((float)gridIntWall[i + 1, 4].Value / (float)oUnits.ft_to_m);
                m_oCulvertData.ShearSteelZonesInteriorWalls.Add(oTemp);
            }
        }

        /// <summary>
        /// Same rebuild pattern, reading gridTopSlabInteriorCell up to numTopSlabInteriorCellZones
        /// rows into ShearSteelZonesTopSlabInteriorCells.
        /// </summary>
        private void ReadTopSlabInteriorCellGrid() {
            SHEARSTEELZONE oTemp = new SHEARSTEELZONE();

            m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Clear();
            for (int i = 0; i < numTopSlabInteriorCellZones.Value; i++) {
                oTemp = new SHEARSTEELZONE();
                oTemp.Area = ((float)gridTopSlabInteriorCell[i + 1, 1].Value / (float)oUnits.in2ft_to_mm2m);
                oTemp.Length = ((float)gridTopSlabInteriorCell[i + 1, 2].Value / (float)oUnits.ft_to_m);
                oTemp.StartDistance = ((float)gridTopSlabInteriorCell[i + 1, 3].Value / (float)oUnits.ft_to_m);
                oTemp.EndDistance = ((float)gridTopSlabInteriorCell[i + 1, 4].Value / (float)oUnits.ft_to_m);
                m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Add(oTemp);
            }
        }

        /// <summary>
        /// Same rebuild pattern, reading gridBottomSlabExteriorCell up to
        /// numBottomSlabExteriorCellZones rows into ShearSteelZonesBottomSlabExteriorCells.
        /// </summary>
        private void ReadBottomSlabExteriorCellGrid() {
            SHEARSTEELZONE oTemp = new SHEARSTEELZONE();

            m_oCulvertData.ShearSteelZonesBottomSlabExteriorCells.Clear();
            for (int i = 0; i < numBottomSlabExteriorCellZones.Value; i++) {
                oTemp = new SHEARSTEELZONE();
                oTemp.Area = ((float)gridBottomSlabExteriorCell[i + 1, 1].Value / (float)oUnits.in2ft_to_mm2m);
                oTemp.Length = ((float)gridBottomSlabExteriorCell[i + 1, 2].Value / (float)oUnits.ft_to_m);
                oTemp.StartDistance = ((float)gridBottomSlabExteriorCell[i + 1, 3].Value / (float)oUnits.ft_to_m);
                oTemp.EndDistance = ((float)gridBottomSlabExteriorCell[i + 1, 4].Value / (float)oUnits.ft_to_m);
                m_oCulvertData.ShearSteelZonesBottomSlabExteriorCells.Add(oTemp);
            }
        }

        /// <summary>
        /// Same rebuild pattern, reading gridBottomSlabInteriorCell up to
        /// numBottomSlabInteriorCellZones rows into ShearSteelZonesBottomSlabInteriorCells.
        /// </summary>
        private void ReadBottomSlabInteriorCellGrid() {
            SHEARSTEELZONE oTemp = new SHEARSTEELZONE();

            m_oCulvertData.ShearSteelZonesBottomSlabInteriorCells.Clear();
            for (int i = 0; i < numBottomSlabInteriorCellZones.Value; i++) {
                oTemp = new SHEARSTEELZONE();
                oTemp.Area = ((float)gridBottomSlabInteriorCell[i + 1, 1].Value / (float)oUnits.in2ft_to_mm2m);
                oTemp.Length = ((float)gridBottomSlabInteriorCell[i + 1, 2].Value / (float)oUnits.ft_to_m);
                oTemp.StartDistance = ((float)gridBottomSlabInteriorCell[i + 1, 3].Value / (float)oUnits.ft_to_m);
                oTemp.EndDistance = ((float)gridBottomSlabInteriorCell[i + 1, 4].Value / (float)oUnits.ft_to_m);
                m_oCulvertData.ShearSteelZonesBottomSlabInteriorCells.Add(oTemp);
            }
        }

        /// <summary>
        /// Rebuilds the top slab exterior grid from the project's zone list: one header row, then
        /// one row per zone with a zone number, two editable columns and two shaded read-only
        /// columns.
        /// </summary>
        private void FillTopSlabExteriorCellGrid() {
            SHEARSTEELZONE oTemp = new SHEARSTEELZONE();
            // numConverter formats lengths and distances with two decimals; numConverter2 formats
            // area.
            NumberTypeConverter numConverter = new NumberTypeConverter(typeof(float));
            NumberTypeConverter numConverter2 = new NumberTypeConverter(typeof(float));

            numConverter.Format = "###0.00";

            // Area shows two decimals for US units and whole numbers otherwise.
            if (m_oCulvertData.Units == UnitTypes.US) {
                numConverter2.Format = "###0.00";
            }
            else {
                numConverter2.Format = "###0";
            }

            // One controller instance, created with this form, is shared by all editable cells so
            // their value changes reach the form.
            TopSlabExteriorCellGridValueChangedEvent changeHandlerTSEC = new TopSlabExteriorCellGridValueChangedEvent(this);
            // One shared view shades the read-only start and end cells light gray.
            SourceGrid.Cells.Views.Cell backCellModel = new SourceGrid.Cells.Views.Cell();
            backCellModel.BackColor = System.Drawing.Color.LightGray;

            gridTopSlabExteriorCell.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;

            // One row per zone plus the header row; an empty zone list leaves only the header.
            gridTopSlabExteriorCell.RowsCount = m_oCulvertData.ShearSteelZonesTopSlabExteriorCells.Count + 1;
            gridTopSlabExteriorCell.ColumnsCount = 5;
            // The fixed first row and column keep the headers and zone numbers from scrolling.
            gridTopSlabExteriorCell.FixedRows = 1;
            gridTopSlabExteriorCell.FixedColumns = 1;

            // Add column headers on row 0
            SourceGrid.Cells.ColumnHeader header1 = new SourceGrid.Cells.ColumnHeader("Zone");
            // Sorting is switched off so that row order stays aligned with list order, which the
            // Read methods depend on when they rebuild the list by row index.
            header1.AutomaticSortEnabled = false;
            header1.View = new SourceGrid.Cells.Views.Header();
            gridTopSlabExteriorCell[0, 0] = header1;
            gridTopSlabExteriorCell.Columns[0].Width = 40; // explicitly resizing the column-width:
            // The unit label comes from oUnits, so the heading follows the same conversion as the
            // values below it.
            SourceGrid.Cells.ColumnHeader header2 = new SourceGrid.Cells.ColumnHeader("Steel Area(" + oUnits.in2ft_mm2m);
            header2.AutomaticSortEnabled = false;
            header2.View = new SourceGrid.Cells.Views.Header();
            gridTopSlabExteriorCell[0, 1] = header2;
            gridTopSlabExteriorCell.Columns[1].Width = 110; // explicitly resizing the column-width:
            SourceGrid.Cells.ColumnHeader header3 = new SourceGrid.Cells.ColumnHeader("Length(" + oUnits.ft_m);
            header3.AutomaticSortEnabled = false;
            header3.View = new SourceGrid.Cells.Views.Header();
            gridTopSlabExteriorCell[0, 2] = header3;
            gridTopSlabExteriorCell.Columns[2].Width = 60; // explicitly resizing the column-width:
            SourceGrid.Cells.ColumnHeader header4 = new SourceGrid.Cells.ColumnHeader("Start(" + oUnits.ft_m);
            header4.AutomaticSortEnabled = false;
            header4.View = new SourceGrid.Cells.Views.Header();
            gridTopSlabExteriorCell[0, 3] = header4;
            gridTopSlabExteriorCell.Columns[3].Width = 60; // explicitly resizing the column-width:
            SourceGrid.Cells.ColumnHeader header5 = new SourceGrid.Cells.ColumnHeader("End(" + oUnits.ft_m);
            header5.AutomaticSortEnabled = false;
            header5.View = new SourceGrid.Cells.Views.Header();
            gridTopSlabExteriorCell[0, 4] = header5;
            gridTopSlabExteriorCell.Columns[4].Width = 60; // explicitly resizing the column-width:

            // Fill in the data
            for (int i = 0; i < m_oCulvertData.ShearSteelZonesTopSlabExteriorCells.Count; i++) {
                oTemp = new SHEARSTEELZONE();
                // The list element is cast to SHEARSTEELZONE, so any element of another type would
                // throw here.
                oTemp = (SHEARSTEELZONE)m_oCulvertData.ShearSteelZonesTopSlabExteriorCells[i];
                // Zone numbers are 1-based, matching the row index.
                gridTopSlabExteriorCell[i + 1, 0] = new SourceGrid.Cells.Cell(i + 1, typeof(int));

                gridTopSlabExteriorCell[i + 1, 0].View = new SourceGrid.Cells.Views.Header();
                gridTopSlabExteriorCell[i + 1, 0].Editor.EnableEdit = false;

                // Stored values are multiplied by the same factor the Read method later divides
                // by: with a factor of 2, a stored area of 3.0 is shown as 6.0.
                gridTopSlabExteriorCell[i + 1, 1] = new SourceGrid.Cells.Cell(oTemp.Area * (float)oUnits.in2ft_to_mm2m, typeof(float));
                gridTopSlabExteriorCell[i + 1, 1].View = new SourceGrid.Cells.Views.Cell();
                // Editing starts on focus, single click, any key or F2.
                gridTopSlabExteriorCell[i + 1, 1].Editor.EditableMode = SourceGrid.EditableMode.Focus | SourceGrid.EditableMode.SingleClick | SourceGrid.EditableMode.AnyKey | SourceGrid.EditableMode.F2Key;
                (gridTopSlabExteriorCell[i + 1, 1].Editor).TypeConverter = numConverter2;
                // Only the area and length cells get the change controller, so only edits to those
                // two columns raise it.
                gridTopSlabExteriorCell[i + 1, 1].AddController(changeHandlerTSEC);

                gridTopSlabExteriorCell[i + 1, 2] = new SourceGrid.Cells.Cell(oTemp.Length * (float)oUnits.ft_to_m, typeof(float));
                gridTopSlabExteriorCell[i + 1, 2].View = new SourceGrid.Cells.Views.Cell();
                gridTopSlabExteriorCell[i + 1, 2].Editor.EditableMode = SourceGrid.EditableMode.Focus | SourceGrid.EditableMode.SingleClick | SourceGrid.EditableMode.AnyKey | SourceGrid.EditableMode.F2Key;
                (gridTopSlabExteriorCell[i + 1, 2].Editor).TypeConverter = numConverter;
                gridTopSlabExteriorCell[i + 1, 2].AddController(changeHandlerTSEC);

                gridTopSlabExteriorCell[i + 1, 3] = new SourceGrid.Cells.Cell(oTemp.StartDistance * (float)oUnits.ft_to_m, typeof(float));
                // Start and end are display-only here; they cannot be edited in the grid.
                gridTopSlabExteriorCell[i + 1, 3].Editor.EnableEdit = false;
                (gridTopSlabExteriorCell[i + 1, 3].Editor).TypeConverter = numConverter;
                gridTopSlabExteriorCell[i + 1, 3].View = backCellModel;

                gridTopSlabExteriorCell[i + 1, 4] = new SourceGrid.Cells.Cell(oTemp.EndDistance * (float)oUnits.ft_to_m, typeof(float));
                gridTopSlabExteriorCell[i + 1, 4].Editor.EnableEdit = false;
                (gridTopSlabExteriorCell[i + 1, 4].Editor).TypeConverter = numConverter;
                gridTopSlabExteriorCell[i + 1, 4].View = backCellModel;
            }

        }

        #endregion

    }
}

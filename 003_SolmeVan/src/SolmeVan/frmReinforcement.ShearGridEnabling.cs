/*
 * Builds and greys out the shear-steel zone grids on the reinforcement form, one grid per slab or
 * wall region. LoadShearSteel copies the culvert data's zone counts into the zone-count spinners,
 * rebuilds each grid from its zone list, then disables the regions that the shear-steel flag, box
 * count and bottom-slab support rule out. The Fill methods turn each stored zone into a grid row,
 * scaling values into display units. The Disable and Enable pairs toggle a region's group box and
 * recolour its cells. The zone-count handler grows or shrinks a zone list to match its spinner and
 * then refills that grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using SourceGrid.Cells.Controllers;

namespace SolmeVan
{
	public partial class frmReinforcement : System.Windows.Forms.Form
    {
        /// <summary>
        /// Rebuilds the bottom-slab exterior grid from scratch: a header row plus one row per
        /// stored zone, five columns (zone number, area, length, start, end). Only area and length
        /// are editable. Start and end are shown read-only on a light grey background. Stored
        /// values are multiplied by unit factors for display, so the grid always shows converted
        /// units while the list keeps its own.
        /// </summary>
        private void FillBottomSlabExteriorCellGrid()
        {
            int i;
            SHEARSTEELZONE oZone = default(SHEARSTEELZONE);
            SourceGrid.Cells.Cell oCell;

            // apa always shows two decimals and serves the length, start and end columns.
            // oDecimalConv serves the steel area column, and its format depends on the unit
            // system.
            DevAge.ComponentModel.Converter.NumberTypeConverter apa = new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(float));
            DevAge.ComponentModel.Converter.NumberTypeConverter oDecimalConv = new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(float));
            apa.Format = "###0.00";

            // US units show the area with two decimals, for example 0.4 becomes "0.40". Any other
            // unit system rounds the area to a whole number, for example 846.7 becomes "847".
            if (m_oCulvertData.Units == UnitTypes.US)
                oDecimalConv.Format = "###0.00";
            else
                oDecimalConv.Format = "###0";

            // A single controller instance is shared by every editable cell in this grid, and each
            // call builds a new one along with the new cells.
            BottomSlabExteriorCellGridValueChangedEvent evtValueChanged = new BottomSlabExteriorCellGridValueChangedEvent(this);
            // Every start and end cell in this grid shares this one view object. A colour change
            // made through any one of those cells therefore applies to all of them, which is what
            // the Disable and Enable loops depend on.
            SourceGrid.Cells.Views.Cell rowBkGrdCellView = new SourceGrid.Cells.Views.Cell();
            rowBkGrdCellView.BackColor = Color.LightGray;

            gridBottomSlabExteriorCell.BorderStyle = BorderStyle.Fixed3D;
            // Row 0 holds the headers, so a list with N zones gives N+1 rows. An empty list leaves
            // only the header row.
            gridBottomSlabExteriorCell.RowsCount = 1 + m_oCulvertData.ShearSteelZonesBottomSlabExteriorCells.Count;
            gridBottomSlabExteriorCell.ColumnsCount = 5;
            // Freezing the first row and column keeps the headers and the zone numbers in view
            // while scrolling.
            gridBottomSlabExteriorCell.FixedRows = 1;
            gridBottomSlabExteriorCell.FixedColumns = 1;

            // Column headers
            SourceGrid.Cells.ColumnHeader oHeader;
            oHeader = new SourceGrid.Cells.ColumnHeader("Zone");
            oHeader.AutomaticSortEnabled = false;
            oHeader.View = new SourceGrid.Cells.Views.Header();
            gridBottomSlabExteriorCell[0, 0] = oHeader;
            gridBottomSlabExteriorCell.Columns[0].Width = 40;

            // The unit label comes from oUnits, so the header text follows the active unit system.
            oHeader = new SourceGrid.Cells.ColumnHeader("Steel Area(" + oUnits.in2ft_mm2m);
            oHeader.AutomaticSortEnabled = false;
            oHeader.View = new SourceGrid.Cells.Views.Header();
            gridBottomSlabExteriorCell[0, 1] = oHeader;
            gridBottomSlabExteriorCell.Columns[1].Width = 110;

            oHeader = new SourceGrid.Cells.ColumnHeader("Length(" + oUnits.ft_m);
            oHeader.AutomaticSortEnabled = false;
            oHeader.View = new SourceGrid.Cells.Views.Header();
            gridBottomSlabExteriorCell[0, 2] = oHeader;
            gridBottomSlabExteriorCell.Columns[2].Width = 60;

            oHeader = new SourceGrid.Cells.ColumnHeader("Start(" + oUnits.ft_m);
            oHeader.AutomaticSortEnabled = false;
            oHeader.View = new SourceGrid.Cells.Views.Header();
            gridBottomSlabExteriorCell[0, 3] = oHeader;
            gridBottomSlabExteriorCell.Columns[3].Width = 60;

            oHeader = new SourceGrid.Cells.ColumnHeader("End(" + oUnits.ft_m);
            oHeader.AutomaticSortEnabled = false;
            oHeader.View = new SourceGrid.Cells.Views.Header();
            gridBottomSlabExteriorCell[0, 4] = oHeader;
            gridBottomSlabExteriorCell.Columns[4].Width = 60;

            // Grid row i+1 shows list element i, because row 0 is the header.
            for (i = 0; i < m_oCulvertData.ShearSteelZonesBottomSlabExteriorCells.Count; i++)
            {
                oZone = default(SHEARSTEELZONE);
                oZone = (SHEARSTEELZONE)m_oCulvertData.ShearSteelZonesBottomSlabExteriorCells[i];

                // The zone number is 1-based and uses a header-style view so it reads as a row
                // label. It cannot be edited.
                gridBottomSlabExteriorCell[i + 1, 0] = new SourceGrid.Cells.Cell(i + 1, typeof(int));
                gridBottomSlabExteriorCell[i + 1, 0].View = new SourceGrid.Cells.Views.Header();
                gridBottomSlabExteriorCell[i + 1, 0].Editor.EnableEdit = false;

                // Area is scaled by in2ft_to_mm2m for display. Focus, any key, single click or
                // double click each open the editor.
                oCell = new SourceGrid.Cells.Cell(oZone.Area * (float)oUnits.in2ft_to_mm2m, typeof(float));
                oCell.View = new SourceGrid.Cells.Views.Cell();
                oCell.Editor.EditableMode = EditableMode.Focus | EditableMode.AnyKey | EditableMode.DoubleClick | EditableMode.SingleClick;
                oCell.Editor.TypeConverter = oDecimalConv;
                oCell.AddController(evtValueChanged);
                gridBottomSlabExteriorCell[i + 1, 1] = oCell;

                // Length is scaled by ft_to_m and is editable in the same ways as the area cell.
                oCell = new SourceGrid.Cells.Cell(oZone.Length * (float)oUnits.ft_to_m, typeof(float));
                oCell.View = new SourceGrid.Cells.Views.Cell();
                oCell.Editor.EditableMode = EditableMode.Focus | EditableMode.AnyKey | EditableMode.DoubleClick | EditableMode.SingleClick;
                oCell.Editor.TypeConverter = apa;
                oCell.AddController(evtValueChanged);
                gridBottomSlabExteriorCell[i + 1, 2] = oCell;

                // Start and end are read-only display values scaled by ft_to_m. They come from the
                // zone and are never typed in.
                oCell = new SourceGrid.Cells.Cell(oZone.StartDistance * (float)oUnits.ft_to_m, typeof(float));
                oCell.Editor.EnableEdit = false;
                oCell.Editor.TypeConverter = apa;
                oCell.View = rowBkGrdCellView;
                gridBottomSlabExteriorCell[i + 1, 3] = oCell;

                // End uses the same shared grey view and read-only editor as start.
                oCell = new SourceGrid.Cells.Cell(oZone.EndDistance * (float)oUnits.ft_to_m, typeof(float));
                oCell.Editor.EnableEdit = false;
                oCell.Editor.TypeConverter = apa;
                oCell.View = rowBkGrdCellView;
                gridBottomSlabExteriorCell[i + 1, 4] = oCell;
            }
        }

        /// <summary>
        /// Same layout and rules as the bottom-slab exterior grid, but built from the top-slab
        /// interior zone list with its own value-changed controller. The zone-count handler calls
        /// this after it changes that list, so every rebuild shows the list exactly as it stands.
        /// </summary>
        private void FillTopSlabInteriorCellGrid()
        {
            int i;
            SHEARSTEELZONE oZone = default(SHEARSTEELZONE);
            SourceGrid.Cells.Cell oCell;

            DevAge.ComponentModel.Converter.NumberTypeConverter apa = new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(float));
            DevAge.ComponentModel.Converter.NumberTypeConverter oDecimalConv = new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(float));
            apa.Format = "###0.00";

            if (m_oCulvertData.Units == UnitTypes.US)
                oDecimalConv.Format = "###0.00";
            else
                oDecimalConv.Format = "###0";

            TopSlabInteriorCellGridValueChangedEvent evtValueChanged = new TopSlabInteriorCellGridValueChangedEvent(this);
            SourceGrid.Cells.Views.Cell rowBkGrdCellView = new SourceGrid.Cells.Views.Cell();
            rowBkGrdCellView.BackColor = Color.LightGray;

            gridTopSlabInteriorCell.BorderStyle = BorderStyle.Fixed3D;
            gridTopSlabInteriorCell.RowsCount = 1 + m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count;
            gridTopSlabInteriorCell.ColumnsCount = 5;
            gridTopSlabInteriorCell.FixedRows = 1;
            gridTopSlabInteriorCell.FixedColumns = 1;

            // Column headers
            SourceGrid.Cells.ColumnHeader oHeader;
            oHeader = new SourceGrid.Cells.ColumnHeader("Zone");
            oHeader.AutomaticSortEnabled = false;
            oHeader.View = new SourceGrid.Cells.Views.Header();
            gridTopSlabInteriorCell[0, 0] = oHeader;
            gridTopSlabInteriorCell.Columns[0].Width = 40;

            oHeader = new SourceGrid.Cells.ColumnHeader("Steel Area(" + oUnits.in2ft_mm2m);
            oHeader.AutomaticSortEnabled = false;
            oHeader.View = new SourceGrid.Cells.Views.Header();
            gridTopSlabInteriorCell[0, 1] = oHeader;
            gridTopSlabInteriorCell.Columns[1].Width = 110;

            oHeader = new SourceGrid.Cells.ColumnHeader("Length(" + oUnits.ft_m);
            oHeader.AutomaticSortEnabled = false;
            oHeader.View = new SourceGrid.Cells.Views.Header();
            gridTopSlabInteriorCell[0, 2] = oHeader;
            gridTopSlabInteriorCell.Columns[2].Width = 60;

            oHeader = new SourceGrid.Cells.ColumnHeader("Start(" + oUnits.ft_m);
            oHeader.AutomaticSortEnabled = false;
            oHeader.View = new SourceGrid.Cells.Views.Header();
            gridTopSlabInteriorCell[0, 3] = oHeader;
            gridTopSlabInteriorCell.Columns[3].Width = 60;

            oHeader = new SourceGrid.Cells.ColumnHeader("End(" + oUnits.ft_m);
            oHeader.AutomaticSortEnabled = false;
            oHeader.View = new SourceGrid.Cells.Views.Header();
            gridTopSlabInteriorCell[0, 4] = oHeader;
            gridTopSlabInteriorCell.Columns[4].Width = 60;

            for (i = 0; i < m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count; i++)
            {
                oZone = default(SHEARSTEELZONE);
                oZone = (SHEARSTEELZONE)m_oCulvertData.ShearSteelZonesTopSlabInteriorCells[i];

                gridTopSlabInteriorCell[i + 1, 0] = new SourceGrid.Cells.Cell(i + 1, typeof(int));
                gridTopSlabInteriorCell[i + 1, 0].View = new SourceGrid.Cells.Views.Header();
                gridTopSlabInteriorCell[i + 1, 0].Editor.EnableEdit = false;

                oCell = new SourceGrid.Cells.Cell(oZone.Area * (float)oUnits.in2ft_to_mm2m, typeof(float));
                oCell.View = new SourceGrid.Cells.Views.Cell();
                oCell.Editor.EditableMode = EditableMode.Focus | EditableMode.AnyKey | EditableMode.DoubleClick | EditableMode.SingleClick;
                oCell.Editor.TypeConverter = oDecimalConv;
                oCell.AddController(evtValueChanged);
                gridTopSlabInteriorCell[i + 1, 1] = oCell;

                oCell = new SourceGrid.Cells.Cell(oZone.Length * (float)oUnits.ft_to_m, typeof(float));
                oCell.View = new SourceGrid.Cells.Views.Cell();
                oCell.Editor.EditableMode = EditableMode.Focus | EditableMode.AnyKey | EditableMode.DoubleClick | EditableMode.SingleClick;
                oCell.Editor.TypeConverter = apa;
                oCell.AddController(evtValueChanged);
                gridTopSlabInteriorCell[i + 1, 2] = oCell;

                oCell = new SourceGrid.Cells.Cell(oZone.StartDistance * (float)oUnits.ft_to_m, typeof(float));
                oCell.Editor.EnableEdit = false;
                oCell.Editor.TypeConverter = apa;
                oCell.View = rowBkGrdCellView;
                gridTopSlabInteriorCell[i + 1, 3] = oCell;

                oCell = new SourceGrid.Cells.Cell(oZone.EndDistance * (float)oUnits.ft_to_m, typeof(float));
                oCell.Editor.EnableEdit = false;
                oCell.Editor.TypeConverter = apa;
                oCell.View = rowBkGrdCellView;
                gridTopSlabInteriorCell[i + 1, 4] = oCell;
            }
        }

        /// <summary>
        /// Loads all shear-steel input from m_oCulvertData into the form. It sets each spinner
        /// before filling its grid, then applies the disabling rules. Only Disable methods are
        /// called here, so a region that passes the rules keeps whatever enabled state its group
        /// box already had.
        /// </summary>
        private void LoadShearSteel()
        {
            chkIncludeShearSteel.Checked = m_oCulvertData.IncludeShearSteel;

            // Clear span and clear height are converted with ft_to_m and formatted with "f2", so
            // 12.5 displays as "12.50" followed by the length unit label.
            lblClearSpan.Text = "Clear Span: " + (m_oCulvertData.ClearSpan * oUnits.ft_to_m).ToString("f2") + " "
                + oUnits.ft_m + ", Clear Height: " + (m_oCulvertData.ClearHeight * oUnits.ft_to_m).ToString("f2") + " "
                + oUnits.ft_m;

            // Setting a spinner to the current list count leaves the handler's count comparison
            // equal, so a value-changed handler like the one below neither adds nor removes zones.
            // A count outside the spinner's Minimum and Maximum makes the assignment throw.
            numTopSlabExteriorCellZones.Value = m_oCulvertData.ShearSteelZonesTopSlabExteriorCells.Count;
            FillTopSlabExteriorCellGrid();

            // The same spinner-then-fill order repeats for each of the remaining five regions.
            numTopSlabInteriorCellZones.Value = m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count;
            FillTopSlabInteriorCellGrid();

            numBottomSlabExteriorCellZones.Value = m_oCulvertData.ShearSteelZonesBottomSlabExteriorCells.Count;
            FillBottomSlabExteriorCellGrid();

            numBottomSlabInteriorCellZones.Value = m_oCulvertData.ShearSteelZonesBottomSlabInteriorCells.Count;
            FillBottomSlabInteriorCellGrid();

            numExtWallZones.Value = m_oCulvertData.ShearSteelZonesExteriorWalls.Count;
            FillExteriorWallGrid();

            numIntWallZones.Value = m_oCulvertData.ShearSteelZonesInteriorWalls.Count;
            FillInteriorWallGrid();

            // The next bunch of code handle when the user can and cannot input shear steel zone data
            if (!m_oCulvertData.IncludeShearSteel)
            {
                DisableTopSlabExteriorGrid();
                DisableTopSlabInteriorGrid();
                DisableExtWallGrid();
                DisableIntWallGrid();
                DisableBottomSlabExteriorGrid();
                DisableBottomSlabInteriorGrid();
            }
            else
            {
                // For example, two boxes on a full bottom slab keep interior walls and bottom-slab
                // exterior enabled. The same layout disables top-slab interior and bottom-slab
                // interior, because both need three or more boxes. A single box also disables
                // interior walls.
                if (m_oCulvertData.NumberOfBoxes < 2)
                    DisableIntWallGrid();

                if (m_oCulvertData.NumberOfBoxes < 3)
                    DisableTopSlabInteriorGrid();

                // Bottom slab exterior zones apply only when the bottom slab is FullBottomSlab.
                if (m_oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab)
                    DisableBottomSlabExteriorGrid();

                // Bottom slab interior zones need both three or more boxes and FullBottomSlab support.
                if (m_oCulvertData.NumberOfBoxes < 3 || m_oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab)
                    DisableBottomSlabInteriorGrid();
            }
        }

        /// <summary>
        /// Greys out the bottom-slab interior region. The group box is disabled to block input, and
        /// the cell text and read-only column colours are changed so the grid looks inactive.
        /// </summary>
        private void DisableBottomSlabInteriorGrid()
        {
            grpBottomSlabInteriorCell.Enabled = false;

            //GridBackColor
            int i, j;
            // The loop covers every cell, header row included, so the header text turns grey as
            // well.
            for (i = 0; i < gridBottomSlabInteriorCell.RowsCount; i++)
            {
                for (j = 0; j < gridBottomSlabInteriorCell.ColumnsCount; j++)
                {
                    gridBottomSlabInteriorCell[i, j].View.ForeColor = Color.LightGray;

                    // Rows after the header in columns 3 and 4 hold the start and end cells. Their
                    // grey background becomes white so they blend with the disabled look. In grids
                    // built by the Fill methods above, these cells share one view, so the first
                    // change already applies to all of them.
                    if (i > 0 && (j == 3 || j == 4))
                    {
                        gridBottomSlabInteriorCell[i, j].View.BackColor = Color.White;
                    }
                }
            }

            // Refresh repaints the grid, because view colour changes are not otherwise shown at
            // once.
            gridBottomSlabInteriorCell.Refresh();
        }

        /// <summary>
        /// Same steps as the bottom-slab interior version, applied to the bottom-slab exterior
        /// group and grid.
        /// </summary>
        private void DisableBottomSlabExteriorGrid()
        {
            grpBottomSlabExteriorCell.Enabled = false;

            //GridBackColor
            int i, j;
            for (i = 0; i < gridBottomSlabExteriorCell.RowsCount; i++)
            {
                for (j = 0; j < gridBottomSlabExteriorCell.ColumnsCount; j++)
                {
                    gridBottomSlabExteriorCell[i, j].View.ForeColor = Color.LightGray;

                    if (i > 0 && (j == 3 || j == 4))
                    {
                        gridBottomSlabExteriorCell[i, j].View.BackColor = Color.White;
                    }
                }
            }

            gridBottomSlabExteriorCell.Refresh();
        }

        /// <summary>
        /// Same greying steps, applied to the top-slab interior group and grid. A later call to
        /// FillTopSlabInteriorCellGrid creates new views with default colours, so the greying
        /// covers only the cells that exist at the time of this call.
        /// </summary>
        private void DisableTopSlabInteriorGrid()
        {
            grpTopSlabInteriorCell.Enabled = false;

            //GridBackColor
            int i, j;
            for (i = 0; i < gridTopSlabInteriorCell.RowsCount; i++)
            {
                for (j = 0; j < gridTopSlabInteriorCell.ColumnsCount; j++)
                {
                    gridTopSlabInteriorCell[i, j].View.ForeColor = Color.LightGray;

                    if (i > 0 && (j == 3 || j == 4))
                    {
                        gridTopSlabInteriorCell[i, j].View.BackColor = Color.White;
                    }
                }
            }

            gridTopSlabInteriorCell.Refresh();
        }

        /// <summary>
        /// Same greying steps for the top-slab exterior group and grid.
        /// </summary>
        private void DisableTopSlabExteriorGrid()
        {
            grpTopSlabExteriorCell.Enabled = false;

            //GridBackColor
            int i, j;
            for (i = 0; i < gridTopSlabExteriorCell.RowsCount; i++)
            {
                for (j = 0; j < gridTopSlabExteriorCell.ColumnsCount; j++)
                {
                    gridTopSlabExteriorCell[i, j].View.ForeColor = Color.LightGray;

                    if (i > 0 && (j == 3 || j == 4))
                    {
                        gridTopSlabExteriorCell[i, j].View.BackColor = Color.White;
                    }
                }
            }

            gridTopSlabExteriorCell.Refresh();
        }

        /// <summary>
        /// Same greying steps for the exterior wall group and grid.
        /// </summary>
        private void DisableExtWallGrid()
        {
            grpExtWall.Enabled = false;

            //GridBackColor
            int i, j;
            for (i = 0; i < gridExtWall.RowsCount; i++)
            {
                for (j = 0; j < gridExtWall.ColumnsCount; j++)
                {
                    gridExtWall[i, j].View.ForeColor = Color.LightGray;

                    if (i > 0 && (j == 3 || j == 4))
                    {
                        gridExtWall[i, j].View.BackColor = Color.White;
                    }
                }
            }

            gridExtWall.Refresh();
        }

        /// <summary>
        /// Same greying steps for the interior wall group and grid.
        /// </summary>
        private void DisableIntWallGrid()
        {
            grpInteriorWall.Enabled = false;

            //GridBackColor
            int i, j;
            for (i = 0; i < gridIntWall.RowsCount; i++)
            {
                for (j = 0; j < gridIntWall.ColumnsCount; j++)
                {
                    gridIntWall[i, j].View.ForeColor = Color.LightGray;

                    if (i > 0 && (j == 3 || j == 4))
                    {
                        gridIntWall[i, j].View.BackColor = Color.White;
                    }
                }
            }

            gridIntWall.Refresh();
        }

        /// <summary>
        /// Reverses DisableTopSlabExteriorGrid: it re-enables the group box, restores black text on
        /// every cell, and gives the start and end columns back their light grey read-only
        /// background.
        /// </summary>
        private void EnableTopSlabExteriorGrid()
        {
            grpTopSlabExteriorCell.Enabled = true;

            int i, j;
            for (i = 0; i < gridTopSlabExteriorCell.RowsCount; i++)
            {
                for (j = 0; j < gridTopSlabExteriorCell.ColumnsCount; j++)
                {
                    gridTopSlabExteriorCell[i, j].View.ForeColor = Color.Black;

                    // Only rows after the header in columns 3 and 4 are recoloured, matching the
                    // cells the Fill methods build as read-only.
                    if (i > 0 && (j == 3 || j == 4))
                    {
                        gridTopSlabExteriorCell[i, j].View.BackColor = Color.LightGray;
                    }
                }
            }

            gridTopSlabExteriorCell.Refresh();
        }

        /// <summary>
        /// Same restoring steps for the bottom-slab exterior region.
        /// </summary>
        private void EnableBottomSlabExteriorGrid()
        {
            grpBottomSlabExteriorCell.Enabled = true;

            int i, j;
            for (i = 0; i < gridBottomSlabExteriorCell.RowsCount; i++)
            {
                for (j = 0; j < gridBottomSlabExteriorCell.ColumnsCount; j++)
                {
                    gridBottomSlabExteriorCell[i, j].View.ForeColor = Color.Black;

                    if (i > 0 && (j == 3 || j == 4))
                    {
                        gridBottomSlabExteriorCell[i, j].View.BackColor = Color.LightGray;
                    }
                }
            }

            gridBottomSlabExteriorCell.Refresh();
        }

        /// <summary>
        /// Same restoring steps for the top-slab interior region.
        /// </summary>
        private void EnableTopSlabInteriorGrid()
        {
            grpTopSlabInteriorCell.Enabled = true;

            int i, j;
            for (i = 0; i < gridTopSlabInteriorCell.RowsCount; i++)
            {
                for (j = 0; j < gridTopSlabInteriorCell.ColumnsCount; j++)
                {
                    gridTopSlabInteriorCell[i, j].View.ForeColor = Color.Black;

                    if (i > 0 && (j == 3 || j == 4))
                    {
                        gridTopSlabInteriorCell[i, j].View.BackColor = Color.LightGray;
                    }
                }
            }

            gridTopSlabInteriorCell.Refresh();
        }

        /// <summary>
        /// Same restoring steps for the exterior wall region.
        /// </summary>
        private void EnableExteriorWallGrid()
        {
            grpExtWall.Enabled = true;

            int i, j;
            for (i = 0; i < gridExtWall.RowsCount; i++)
            {
                for (j = 0; j < gridExtWall.ColumnsCount; j++)
                {
                    gridExtWall[i, j].View.ForeColor = Color.Black;

                    if (i > 0 && (j == 3 || j == 4))
                    {
                        gridExtWall[i, j].View.BackColor = Color.LightGray;
                    }
                }
            }

            gridExtWall.Refresh();
        }

        /// <summary>
        /// Same restoring steps for the interior wall region.
        /// </summary>
        private void EnableInteriorWallGrid()
        {
            grpInteriorWall.Enabled = true;

            int i, j;
            for (i = 0; i < gridIntWall.RowsCount; i++)
            {
                for (j = 0; j < gridIntWall.ColumnsCount; j++)
                {
                    gridIntWall[i, j].View.ForeColor = Color.Black;

                    if (i > 0 && (j == 3 || j == 4))
                    {
                        gridIntWall[i, j].View.BackColor = Color.LightGray;
                    }
                }
            }

            gridIntWall.Refresh();
        }

        /// <summary>
        /// Same restoring steps for the bottom-slab interior region.
        /// </summary>
        private void EnableBottomSlabInteriorGrid()
        {
            grpBottomSlabInteriorCell.Enabled = true;

            int i, j;
            for (i = 0; i < gridBottomSlabInteriorCell.RowsCount; i++)
            {
                for (j = 0; j < gridBottomSlabInteriorCell.ColumnsCount; j++)
                {
                    gridBottomSlabInteriorCell[i, j].View.ForeColor = Color.Black;

                    if (i > 0 && (j == 3 || j == 4))
                    {
                        gridBottomSlabInteriorCell[i, j].View.BackColor = Color.LightGray;
                    }
                }
            }

            gridBottomSlabInteriorCell.Refresh();
        }

        /// <summary>
        /// Keeps the top-slab interior zone list the same length as its spinner. Zones are removed
        /// from the end or new ones appended, then the grid is rebuilt. When the spinner equals the
        /// list count, neither branch runs and the grid is left as it is.
        /// </summary>
        private void numTopSlabInteriorCellZones_ValueChanged(object sender, EventArgs e)
        {
            // Shrinking removes zones from the end, so the first zones and their start and end
            // distances stay unchanged. For example, going from 4 to 2 zones drops zones 3 and 4.
            if (numTopSlabInteriorCellZones.Value < m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count)
            {
                while (m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count > (int)numTopSlabInteriorCellZones.Value)
                {
                    m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.RemoveAt(m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count - 1);
                }
                FillTopSlabInteriorCellGrid();
            }
            else if (numTopSlabInteriorCellZones.Value > m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count)
            {
                // New zones chain on from the last existing zone. With an empty list, a zeroed
                // seed zone makes the first new zone start at 0.
                SHEARSTEELZONE oPrevZone = new SHEARSTEELZONE();
                if (m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count > 0)
                {
                    oPrevZone = (SHEARSTEELZONE)m_oCulvertData.ShearSteelZonesTopSlabInteriorCells[(m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count) - 1];
                }
                else
                {
                    oPrevZone.Area = 0.0f;
                    oPrevZone.EndDistance = 0.0f;
                    oPrevZone.Length = 0.0f;
                    oPrevZone.StartDistance = 0.0f;
                }
                // The spinner value is a decimal, so it is cast to int for the count comparison.
                while (m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Count < (int)numTopSlabInteriorCellZones.Value)
                {
                    // Each new zone has no steel area and a length of 1 in the stored units, the
                    // same units the grid scales by ft_to_m.
                    SHEARSTEELZONE oZone = new SHEARSTEELZONE();
                    oZone.Area = 0.0f;
                    oZone.Length = 1f;

                    // Each new zone starts where the previous one ends. For example, if the last
                    // zone ends at 5 and the count goes from 2 to 4, the new zones span 5 to 6 and
                    // 6 to 7. From an empty list, they span 0 to 1, 1 to 2, and so on.
                    oZone.StartDistance = oPrevZone.EndDistance;
                    oZone.EndDistance = oZone.StartDistance + oZone.Length;

                    m_oCulvertData.ShearSteelZonesTopSlabInteriorCells.Add(oZone);
                    oPrevZone = oZone;
                }
                // Rebuilding the grid shows the new rows and gives them fresh editable cells wired
                // to the value-changed controller.
                FillTopSlabInteriorCellGrid();
            }
        }
    }
}

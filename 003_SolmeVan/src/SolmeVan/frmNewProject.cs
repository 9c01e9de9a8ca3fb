/*
 * A modal dialog for starting a culvert project, either from one of six templates (single cell
 * with four sides, single cell with three sides, or two cells, each in rebar or mesh) or by
 * loading an earlier job file, with a thumbnail of the chosen cross-section. The constructor
 * stores the project, then builds a truck-loads form whose name comes from the project's file
 * name. Each template radio reconfigures the shared project object, gives it that form's default
 * truck set, and redraws the sketch. OpenFile swaps in a freshly read project and fills in members
 * that older files lack. After OK, the caller reads the result through CulvertDataObject.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using Renledex.Interfaces;
using Renledex.Foundation;
using Renledex.Reinforcement;
using Renledex.Section;

namespace SolmeVan
{
	/// <summary>
	/// Summary description for frmNewProject.
	/// </summary>
	public  class frmNewProject : System.Windows.Forms.Form
	{
		#region Local Variables
        private CCulvertAnalysis CulvertAnalysis;
        /// <summary>
        /// The project being edited. OpenFile replaces it with a new object, so after a load it is
        /// no longer the instance handed to the constructor. Read it back through
        /// CulvertDataObject.
        /// </summary>
        private CulvertProject m_oCulvertData = new CulvertProject();
        /// <summary>
        /// Rebuilt against the current project each time a template is picked. The false argument
        /// is passed every time.
        /// </summary>
        private frmRebarSizeSpacing ReinforcementSizeSpacing;
        /// <summary>
        /// Supplies the default truck set for each template: NewProjects_OneCell,
        /// NewProjects_TwoCell or NewProjects_ThreeSided.
        /// </summary>
        public frmMovingLoads TruckLoadsfrm;

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblPreviousJobFile;
        private System.Windows.Forms.Button btnSelectFile;
        private System.Windows.Forms.RadioButton radPreviousJob;
        private System.Windows.Forms.RadioButton radSingleCellPrecast;
        private System.Windows.Forms.OpenFileDialog ofdNew;
        private System.Windows.Forms.Panel pnlSectionView;
        private System.Windows.Forms.RadioButton radTwoCellPrecast;
        private System.Windows.Forms.RadioButton radSingleCellVBottom;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radTwoCellPrecastMesh;
        private System.Windows.Forms.RadioButton radSingleCellPrecastNoBottomSlabMesh;
        private System.Windows.Forms.RadioButton radSingleCellPrecastMesh;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton radSingleCellPrecastNoBottomSlab;

        /// <summary>
        /// True until the section panel's first Paint, so the Paint handler draws the sketch only
        /// once.
        /// </summary>
        private bool m_bLoading = true;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Constructors
		/// <summary>
		/// The ref parameters are only copied into fields. A later OpenFile does not write back to
		/// the caller's variable.
		/// </summary>
		public frmNewProject(ref CCulvertAnalysis culvertAnalysis, ref CulvertProject culvertData)
		{
			m_oCulvertData = culvertData;
            CulvertAnalysis = culvertAnalysis;
			
			//Required designer support.

			InitializeComponent();
            
            // FileName must be non-null here. Everything from the first dot on is cut before the
            // suffix is added, so "Box1.etc" becomes "Box1_Trucks" and "a.b.etc" becomes
            // "a_Trucks".
            string fileName = m_oCulvertData.FileName;
            if (fileName.Contains("."))
                fileName = fileName.Remove(fileName.IndexOf('.'));
            fileName += "_Trucks";
            TruckLoadsfrm = new frmMovingLoads(ref m_oCulvertData, fileName, m_oCulvertData.vehicleLocation);
		}
		#endregion

		#region Disposer
        /// <summary>
        /// Checking the default radio fires its CheckedChanged handler, which builds the
        /// single-cell rebar template before this first draw.
        /// </summary>
        private void frmNewProject_Load(object sender, EventArgs e)
        {
            radSingleCellPrecast.Checked = true;
            DrawThumbnailSketch();
        }
		#endregion Disposer

        #region Event Handlers

        /// <summary>
        /// Cancel needs no handler because the designer gives btnCancel its own DialogResult.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// CulvertDataObject and m_oCulvertData are the same object. The template is built first,
        /// so the truck set and the reinforcement form both see the new geometry.
        /// </summary>
        private void radSingleCellPrecast_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radSingleCellPrecast.Checked)
            {
                CulvertDataObject.NewSingleCellPrecastCulvert(ReinforcementTypes.Rebar);
                CulvertDataObject.Trucks = TruckLoadsfrm.NewProjects_OneCell();
                ReinforcementSizeSpacing = new frmRebarSizeSpacing(ref m_oCulvertData,false);
                
                CulvertDataObject.Reinforcement = m_oCulvertData.Reinforcement;
                btnSelectFile.Enabled = false;
                lblPreviousJobFile.Enabled = false;
                DrawThumbnailSketch();
            }
        }

        private void radTwoCellPrecast_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radTwoCellPrecast.Checked)
            {
                CulvertDataObject.Reinforcement = m_oCulvertData.Reinforcement;
                CulvertDataObject.NewTwoCellPrecastCulvert(ReinforcementTypes.Rebar);
                CulvertDataObject.Trucks = TruckLoadsfrm.NewProjects_TwoCell();
                ReinforcementSizeSpacing = new frmRebarSizeSpacing(ref m_oCulvertData,false);
                btnSelectFile.Enabled = false;
                lblPreviousJobFile.Enabled = false;
                DrawThumbnailSketch();
            }
        }

        private void radSingleCellPrecastNoBottomSlab_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radSingleCellPrecastNoBottomSlab.Checked)
            {
                CulvertDataObject.Reinforcement = m_oCulvertData.Reinforcement;
                CulvertDataObject.NewSingleCellNoBottomSlabCulvert(ReinforcementTypes.Rebar);
                CulvertDataObject.Trucks = TruckLoadsfrm.NewProjects_ThreeSided();
                ReinforcementSizeSpacing = new frmRebarSizeSpacing(ref m_oCulvertData,false);
                btnSelectFile.Enabled = false;
                lblPreviousJobFile.Enabled = false;
                DrawThumbnailSketch();
            }
        }

        /// <summary>
        /// Re-selecting this option reloads a file picked earlier, so switching back from a
        /// template restores that job. With no file picked, the panel is only blanked. The
        /// Invalidate does not redraw the sketch, because the Paint handler draws only while
        /// m_bLoading is true.
        /// </summary>
        private void radPreviousJob_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radPreviousJob.Checked)
            {
                btnSelectFile.Enabled = true;
                lblPreviousJobFile.Enabled = true;
                if (lblPreviousJobFile.Text != "")
                {
                    OpenFile(lblPreviousJobFile.Text);
                    DrawThumbnailSketch();
                }
                else
                {
                    pnlSectionView.Invalidate();
                    pnlSectionView.BackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// Choosing Cancel leaves the project and the label unchanged. Otherwise the file is loaded
        /// before its path is shown in the label.
        /// </summary>
        private void btnSelectFile_Click(object sender, System.EventArgs e)
        {
            ofdNew.Filter = "SolmeVan files (*.etc)|*.etc";
            ofdNew.FilterIndex = 1;
            ofdNew.InitialDirectory = Application.ExecutablePath;
            ofdNew.Title = "Choose SolmeVan Data File";
            if (ofdNew.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                string sFileName = ofdNew.FileName;
                OpenFile(sFileName);
                lblPreviousJobFile.Text = ofdNew.FileName;
                DrawThumbnailSketch();
            }

        }

        /// <summary>
        /// A missing file does nothing and keeps the current project. The first 8 bytes are read as
        /// a double to tell the formats apart: NaN means a BinaryFormatter stream, and any other
        /// value is a version number for the ReadData format. Both branches reopen the file so
        /// reading starts at byte zero. A deserialization failure is shown in a message box and
        /// then rethrown to the caller.
        /// </summary>
        private void OpenFile(string sFileName)
        {
            if (System.IO.File.Exists(sFileName))
            {
                this.Cursor = Cursors.WaitCursor;
                m_oCulvertData = new CulvertProject();
                System.IO.FileStream fsFile = new System.IO.FileStream(sFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.BinaryReader br = new System.IO.BinaryReader(fsFile);
                // The cast to float keeps NaN as NaN, so the IsNaN test below still works.
                float fVersion = (float)br.ReadDouble();
                br.Close();
                fsFile.Close();

                if (double.IsNaN(fVersion))
                {
                    fsFile = new System.IO.FileStream(sFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    try
                    {
                        BinaryFormatter aFormatter = new BinaryFormatter { Binder = new ProjectFileBinder() };
                        m_oCulvertData = ((CulvertProject)(aFormatter.Deserialize(fsFile)));
                    }
                    catch (System.Runtime.Serialization.SerializationException serException)
                    {
                        MessageBox.Show("Failed to deserialize. Reason: " + serException.Message);
                        throw;
                    }
                    finally
                    {
                        fsFile.Close();
                    }
                }
                else
                {
                    fsFile = new System.IO.FileStream(sFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    br = new System.IO.BinaryReader(fsFile);
                    m_oCulvertData.ReadData(br);
                    br.Close();
                    fsFile.Close();
                }
                // A NaN version compares false, so serialized projects skip this step. Files below
                // 3.0 give every bar mark the first analysis truck's key, which needs at least one
                // analysis truck or First() throws.
                if (fVersion < 3.0)
                    foreach (CBarMark aBarMark in m_oCulvertData.BarSchedule.m_oBarMark)
                        aBarMark.Truck = m_oCulvertData.Trucks.AnalysisTrucks.First().Key;
                // Older projects have no reinforcement library, so one is derived from the string
                // fields: "REBAR" gives Rebar and anything else Mesh. "US" and "METRIC" map to
                // their specifications, and any other value maps to BarMark. If Reinforcement is
                // also null, the new library keeps its defaults.
                if (m_oCulvertData.ReinforcementLib == null)
                {
                    m_oCulvertData.ReinforcementLib = new Renledex.Reinforcement.ReinforcementLibrary();
                    if (m_oCulvertData.Reinforcement != null)
                    {
                        if (m_oCulvertData.Reinforcement.ReinforcementType == "REBAR")
                            m_oCulvertData.ReinforcementLib.ReinType = Renledex.Reinforcement.Types.Rebar;
                        else
                            m_oCulvertData.ReinforcementLib.ReinType = Renledex.Reinforcement.Types.Mesh;

                        if (m_oCulvertData.Reinforcement.SpecType == "US")
                            m_oCulvertData.ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.US;
                        else if (m_oCulvertData.Reinforcement.SpecType == "METRIC")
                            m_oCulvertData.ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.Metric;
                        else
                            m_oCulvertData.ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.BarMark;
                    }
                }

                if (m_oCulvertData.ProjectInfo == null)                
                {                    
                    m_oCulvertData.ProjectInfo = new Renledex.ProjectInformation();                
                }


                // This needs ProjectInfo, so it must come after the null check above.
                if (m_oCulvertData.StripFooting == null)
                {
                    m_oCulvertData.StripFooting = new Renledex.Foundation.StripFooting(m_oCulvertData.ProjectInfo, (ITextReport)null);
                }
                // Reinforcement is always rebuilt from the library, which overwrites whatever the
                // file stored.
                m_oCulvertData.Reinforcement = new ReinforcementLibrary(m_oCulvertData.ReinforcementLib);
                // The loaded file's path is dropped in favour of the new-project caption text.
                m_oCulvertData.FilePath = "SolmeVan - New Project";
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Draws onto the panel through CreateGraphics, outside any Paint event, so the sketch is
        /// not kept across repaints and each change needs another call. Sizes are in feet: inch
        /// values are divided by 12.
        /// </summary>
        private void DrawThumbnailSketch()
        {
            System.Drawing.Graphics dGraph = pnlSectionView.CreateGraphics();
            SolidBrush aSolid = new SolidBrush(Color.Black);
            Pen bPen = new Pen(Color.Blue);
            dGraph.Clear(Color.White);
            
            float fLeftWidth;
            float fRightWidth;
            float fBotSlabThickness = 1; //default thickness
            float fTopSlabThickness = 1;
            float fExtWallWidth = 1;
            float fIntWallWidth = 1;
            // A minimum of zero (within 1e-5) falls back to the 1 ft default; for example, 12 in
            // gives 1 ft and 18 in gives 1.5 ft.
            if (Math.Abs(m_oCulvertData.OptionalMinValueBottomSlab) > .00001)
                fBotSlabThickness = m_oCulvertData.OptionalMinValueBottomSlab / 12;
            if (Math.Abs(m_oCulvertData.OptionalMinValueTopSlab) > .00001)
                fTopSlabThickness = m_oCulvertData.OptionalMinValueTopSlab / 12;
            if (Math.Abs(m_oCulvertData.OptionalMinValueExteriorWall) > .00001)
                fExtWallWidth = m_oCulvertData.OptionalMinValueExteriorWall / 12;
            if (Math.Abs(m_oCulvertData.OptionalMinValueInteriorWall) > .00001)
                fIntWallWidth = m_oCulvertData.OptionalMinValueInteriorWall / 12;
     
            // Without a full bottom slab, the outline ends at the wall bottoms.
            if (m_oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab)
                fBotSlabThickness = 0;

            // Pixel margins: 5 px on each side horizontally, and 10 px in total vertically (see
            // ScalingFactorY).
            fLeftWidth = 5;
            fRightWidth = 5;
            int i, j;
            // For example, 2 cells with a 10 ft span and 1 ft walls give 2*10 + 1*1 + 2*1 = 23 ft.
            // A 9 ft clear height with 1 ft slabs gives a total height of 11 ft.
            float fTotalWidth = m_oCulvertData.NumberOfBoxes * m_oCulvertData.ClearSpan +
                          (m_oCulvertData.NumberOfBoxes - 1) * fIntWallWidth +
                          2*fExtWallWidth;
            
            float fTotalHeight = m_oCulvertData.ClearHeight +
                          fBotSlabThickness + fTopSlabThickness;
            float ScalingFactorX = Math.Abs((pnlSectionView.Width - fLeftWidth -
                                    fRightWidth) / fTotalWidth);
            float ScalingFactorY = Math.Abs((pnlSectionView.Height - 10) / fTotalHeight);
            float ScalingFactor; 
            // The smaller scale keeps both directions inside the panel. For the 93x82 panel and
            // the 23x11 ft example, X = 83/23 ≈ 3.61 and Y = 72/11 ≈ 6.55, so 3.61 px/ft is used.
            if (ScalingFactorX < ScalingFactorY)
                ScalingFactor = ScalingFactorX;
            else
                ScalingFactor = ScalingFactorY;

            Point pMinCorner = new Point();
            // pMinCorner is the bottom-left corner of the centred section; screen Y grows
            // downward, so it is the centre plus half the height. Example: X = 46 - 3.61*23/2 ≈ 4,
            // Y = 41 + 3.61*11/2 ≈ 60.
            pMinCorner.X = (int)((pnlSectionView.Width / 2) - ScalingFactor * fTotalWidth / 2);
            pMinCorner.Y = (int)(pnlSectionView.Height / 2 + ScalingFactor * fTotalHeight / 2);

            Point pGraph = new Point();
            // Full slab: the outer rectangle, plus one closed nine-point polygon per cell tracing
            // its opening with top and bottom haunches.
            if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
            {
                Rectangle rectBorder = new Rectangle();
                rectBorder.X = pMinCorner.X;
                rectBorder.Y = pMinCorner.Y - (int)(ScalingFactor * fTotalHeight);
                rectBorder.Width = (int)(ScalingFactor * fTotalWidth);
                rectBorder.Height = (int)(ScalingFactor * fTotalHeight);
                dGraph.DrawRectangle(bPen, rectBorder);
                Point[] graphPoint = new Point[9];
                float fBottomHaunchCornerY;

                // The haunch width is divided by (1 - added bottom thickness / half span). With 6
                // in haunch, 6 in added and a 10 ft span: 0.5 / (1 - 0.5/5) ≈ 0.556 ft. ClearSpan
                // must be non-zero.
                float fBottomHaunchCornerX = m_oCulvertData.BottomHaunchX /
                                                12 / (1 - m_oCulvertData.AddedThicknessForBottomSlab /
                                                12 / (m_oCulvertData.ClearSpan / 2));
                fBottomHaunchCornerY = -fBottomHaunchCornerX + m_oCulvertData.BottomHaunchY / 12 +
                                   m_oCulvertData.AddedThicknessForBottomSlab / 12;
                // The points run from the left wall (0 and 1), across the top haunches (2 to 4),
                // down the right wall (5), through the bottom haunch (6) to mid-span (7), then
                // back to the left bottom haunch (8).
                for (i = 0; i < m_oCulvertData.NumberOfBoxes; i++)
                {
                    pGraph.X = pMinCorner.X + (int)(ScalingFactor * (fExtWallWidth + i * m_oCulvertData.ClearSpan + i * fIntWallWidth));
                    pGraph.Y = pMinCorner.Y - (int)(ScalingFactor * (fBotSlabThickness + m_oCulvertData.BottomHaunchY / 12 + m_oCulvertData.AddedThicknessForBottomSlab / 12));
                    graphPoint[0] = pGraph;
                    
                    pGraph.Y = pGraph.Y - (int)(ScalingFactor * (m_oCulvertData.ClearHeight - m_oCulvertData.TopHaunchY / 12 - m_oCulvertData.BottomHaunchY / 12 - m_oCulvertData.AddedThicknessForBottomSlab / 12));
                    graphPoint[1] = pGraph;
                    pGraph.X = pGraph.X + (int)(ScalingFactor * m_oCulvertData.TopHaunchX / 12);
                    pGraph.Y = pGraph.Y - (int)(ScalingFactor * m_oCulvertData.TopHaunchY / 12);
                    graphPoint[2] = pGraph;
                    // Point 3 of the last cell is measured back from the overall right edge
                    // instead of stepped from point 2.
                    if (i != m_oCulvertData.NumberOfBoxes - 1)
                        pGraph.X = pGraph.X + (int)(ScalingFactor * (m_oCulvertData.ClearSpan - 2 * m_oCulvertData.TopHaunchX / 12));
                    else
                        pGraph.X = pMinCorner.X + (int)(ScalingFactor * (fTotalWidth - fExtWallWidth - m_oCulvertData.TopHaunchX / 12));
                    graphPoint[3] = pGraph;
                    pGraph.X = pGraph.X + (int)(ScalingFactor * m_oCulvertData.TopHaunchX / 12);
                    pGraph.Y = pGraph.Y + (int)(ScalingFactor * m_oCulvertData.TopHaunchY / 12);
                    graphPoint[4] = pGraph;
                    pGraph.Y = pGraph.Y + (int)(ScalingFactor * (m_oCulvertData.ClearHeight - m_oCulvertData.BottomHaunchY / 12 - m_oCulvertData.TopHaunchY / 12 - m_oCulvertData.AddedThicknessForBottomSlab / 12));
                    graphPoint[5] = pGraph;
                    pGraph.X = pGraph.X - (int)(ScalingFactor * fBottomHaunchCornerX);
                    pGraph.Y = pGraph.Y + (int)(ScalingFactor * (m_oCulvertData.AddedThicknessForBottomSlab / 12 + m_oCulvertData.BottomHaunchY / 12 - fBottomHaunchCornerY));
                    graphPoint[6] = pGraph;
                    pGraph.X = pGraph.X - (int)(ScalingFactor * (m_oCulvertData.ClearSpan / 2 - m_oCulvertData.BottomHaunchX / 12));
                    pGraph.Y = pGraph.Y + (int)(ScalingFactor * m_oCulvertData.AddedThicknessForBottomSlab / 12);
                    graphPoint[7] = pGraph;
                    pGraph.X = pGraph.X - (int)(ScalingFactor * (m_oCulvertData.ClearSpan / 2 - fBottomHaunchCornerX));
                    pGraph.Y = pGraph.Y - (int)(ScalingFactor * fBottomHaunchCornerY);
                    graphPoint[8] = pGraph;

                    dGraph.DrawPolygon(bPen, graphPoint);
                }
            }
            else
            {
                // Without a bottom slab, one polygon holds 4 outer corners plus 6 points per cell,
                // so 1 cell needs 10 points. The corners run bottom-left, top-left, top-right,
                // bottom-right. Then the cells are visited right to left, cutting each
                // open-bottomed cell out of the outline.
                Point[] graphPoint = new Point[4 + 6 * m_oCulvertData.NumberOfBoxes];
                pGraph.X = pMinCorner.X;
                pGraph.Y = pMinCorner.Y;
                graphPoint[0] = pGraph;
                pGraph.X = (int)(pGraph.X);
                pGraph.Y = pMinCorner.Y - (int)(ScalingFactor * fTotalHeight);
                graphPoint[1] = pGraph;
                pGraph.X = pMinCorner.X + (int)(ScalingFactor * fTotalWidth);
                pGraph.Y = pMinCorner.Y - (int)(ScalingFactor * fTotalHeight);
                graphPoint[2] = pGraph;
                pGraph.X = pMinCorner.X + (int)(ScalingFactor * fTotalWidth);
                pGraph.Y = pMinCorner.Y;
                graphPoint[3] = pGraph;
                

                j = 4;

                // Per cell: bottom of the right wall, up to the haunch, the haunch to the ceiling,
                // across the ceiling, down the left haunch, then the bottom of the left wall.
                for (i = m_oCulvertData.NumberOfBoxes - 1; i >= 0; i--)
                {
                    pGraph.X = pMinCorner.X + (int)(ScalingFactor * (fExtWallWidth + (i + 1) * m_oCulvertData.ClearSpan + i * fIntWallWidth));
                    pGraph.Y = pMinCorner.Y;
                    graphPoint[j] = pGraph;
                    j++;

                    pGraph.X = pMinCorner.X + (int)(ScalingFactor * (fExtWallWidth + (i + 1) * m_oCulvertData.ClearSpan + i * fIntWallWidth));
                    pGraph.Y = pMinCorner.Y - (int)(ScalingFactor * (m_oCulvertData.ClearHeight - m_oCulvertData.TopHaunchY / 12d));
                    graphPoint[j] = pGraph;
                    j++;

                    pGraph.X = pMinCorner.X + (int)(ScalingFactor * (fExtWallWidth - m_oCulvertData.TopHaunchX / 12d + (i + 1) * m_oCulvertData.ClearSpan + i * fIntWallWidth));
                    pGraph.Y = pMinCorner.Y - (int)(ScalingFactor * m_oCulvertData.ClearHeight);
                    graphPoint[j] = pGraph;
                    j++;

                    pGraph.X = pMinCorner.X + (int)(ScalingFactor * (fExtWallWidth + m_oCulvertData.TopHaunchX / 12d + i * m_oCulvertData.ClearSpan + i * fIntWallWidth));
                    pGraph.Y = pMinCorner.Y - (int)(ScalingFactor * (m_oCulvertData.ClearHeight));
                    graphPoint[j] = pGraph;
                    j++;

                    pGraph.X = pMinCorner.X + (int)(ScalingFactor * ( fExtWallWidth + i * m_oCulvertData.ClearSpan + i * fIntWallWidth));
                    pGraph.Y = pMinCorner.Y - (int)(ScalingFactor * (m_oCulvertData.ClearHeight - m_oCulvertData.TopHaunchY / 12d));
                    graphPoint[j] = pGraph;
                    j++;

                    pGraph.X = pMinCorner.X + (int)(ScalingFactor * (fExtWallWidth + i * m_oCulvertData.ClearSpan + i * fIntWallWidth));
                    pGraph.Y = pMinCorner.Y;
                    graphPoint[j] = pGraph;
                    j++;
                }
                dGraph.DrawPolygon(bPen, graphPoint);
            }
        }

        /// <summary>
        /// The sketch drawn during Load happens before the panel is shown and is not kept, so the
        /// first Paint redraws it. Later repaints rely on explicit DrawThumbnailSketch calls.
        /// </summary>
        private void pnlSectionView_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (m_bLoading)
                DrawThumbnailSketch();

            m_bLoading = false;
        }

        /// <summary>
        /// The mesh handlers act on m_oCulvertData directly and leave Reinforcement as the template
        /// set it.
        /// </summary>
        private void radSingleCellPrecastMesh_CheckedChanged(object sender, EventArgs e)
        {
            if (radSingleCellPrecastMesh.Checked)
            {
                m_oCulvertData.NewSingleCellPrecastCulvert(ReinforcementTypes.Mesh);
                m_oCulvertData.Trucks = TruckLoadsfrm.NewProjects_OneCell();
                ReinforcementSizeSpacing = new frmRebarSizeSpacing(ref m_oCulvertData, false);
                
                btnSelectFile.Enabled = false;
                lblPreviousJobFile.Enabled = false;
                DrawThumbnailSketch();
            }
        }

        private void radSingleCellPrecastNoBottomSlabMesh_CheckedChanged(object sender, EventArgs e)
        {
            if (radSingleCellPrecastNoBottomSlabMesh.Checked)
            {
                m_oCulvertData.NewSingleCellNoBottomSlabCulvert(ReinforcementTypes.Mesh);
                m_oCulvertData.Trucks = TruckLoadsfrm.NewProjects_ThreeSided();
                ReinforcementSizeSpacing = new frmRebarSizeSpacing(ref m_oCulvertData, false);

                btnSelectFile.Enabled = false;
                lblPreviousJobFile.Enabled = false;
                DrawThumbnailSketch();
            }
        }

        private void radTwoCellPrecastMesh_CheckedChanged(object sender, EventArgs e)
        {
            if (radTwoCellPrecastMesh.Checked)
            {
                m_oCulvertData.NewTwoCellPrecastCulvert(ReinforcementTypes.Mesh);
                m_oCulvertData.Trucks = TruckLoadsfrm.NewProjects_TwoCell();
                ReinforcementSizeSpacing = new frmRebarSizeSpacing(ref m_oCulvertData, false);

                btnSelectFile.Enabled = false;
                lblPreviousJobFile.Enabled = false;
                DrawThumbnailSketch();
            }
        }

		#endregion Event Handlers

		#region Propertys

        /// <summary>
        /// After OK, this returns either the template project or, after a load, the object OpenFile
        /// created.
        /// </summary>
        public CulvertProject CulvertDataObject
        {
            get { return m_oCulvertData; }
            set { m_oCulvertData = value; }
        }

        #endregion Propertys

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNewProject));
            
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.radTwoCellPrecastMesh = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.radTwoCellPrecast = new System.Windows.Forms.RadioButton();
            this.radSingleCellPrecastNoBottomSlabMesh = new System.Windows.Forms.RadioButton();
            this.radSingleCellPrecastNoBottomSlab = new System.Windows.Forms.RadioButton();
            this.radSingleCellPrecastMesh = new System.Windows.Forms.RadioButton();
            this.pnlSectionView = new System.Windows.Forms.Panel();
            this.lblPreviousJobFile = new System.Windows.Forms.Label();
            this.btnSelectFile = new System.Windows.Forms.Button();
            this.radPreviousJob = new System.Windows.Forms.RadioButton();
            this.radSingleCellPrecast = new System.Windows.Forms.RadioButton();
            this.ofdNew = new System.Windows.Forms.OpenFileDialog();
            this.radSingleCellVBottom = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(223, 261);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(304, 261);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.radTwoCellPrecastMesh);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.radTwoCellPrecast);
            this.groupBox1.Controls.Add(this.radSingleCellPrecastNoBottomSlabMesh);
            this.groupBox1.Controls.Add(this.radSingleCellPrecastNoBottomSlab);
            this.groupBox1.Controls.Add(this.radSingleCellPrecastMesh);
            this.groupBox1.Controls.Add(this.pnlSectionView);
            this.groupBox1.Controls.Add(this.lblPreviousJobFile);
            this.groupBox1.Controls.Add(this.btnSelectFile);
            this.groupBox1.Controls.Add(this.radPreviousJob);
            this.groupBox1.Controls.Add(this.radSingleCellPrecast);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(367, 243);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select Culvert Project Type";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(175, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Rebar";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 77);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(87, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Two Cell Precast";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(217, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Mesh";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 54);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(149, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Single Cell Precast w/ 3 Sides";
            // 
            // radTwoCellPrecastMesh
            // 
            this.radTwoCellPrecastMesh.AutoSize = true;
            this.radTwoCellPrecastMesh.Location = new System.Drawing.Point(226, 77);
            this.radTwoCellPrecastMesh.Name = "radTwoCellPrecastMesh";
            this.radTwoCellPrecastMesh.Size = new System.Drawing.Size(14, 13);
            this.radTwoCellPrecastMesh.TabIndex = 12;
            this.radTwoCellPrecastMesh.TabStop = true;
            this.radTwoCellPrecastMesh.UseVisualStyleBackColor = true;
            this.radTwoCellPrecastMesh.CheckedChanged += new System.EventHandler(this.radTwoCellPrecastMesh_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(149, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Single Cell Precast w/ 4 Sides";
            // 
            // radTwoCellPrecast
            // 
            this.radTwoCellPrecast.AutoSize = true;
            this.radTwoCellPrecast.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.radTwoCellPrecast.Location = new System.Drawing.Point(186, 77);
            this.radTwoCellPrecast.Name = "radTwoCellPrecast";
            this.radTwoCellPrecast.Size = new System.Drawing.Size(14, 13);
            this.radTwoCellPrecast.TabIndex = 7;
            this.radTwoCellPrecast.UseVisualStyleBackColor = true;
            this.radTwoCellPrecast.CheckedChanged += new System.EventHandler(this.radTwoCellPrecast_CheckedChanged);
            // 
            // radSingleCellPrecastNoBottomSlabMesh
            // 
            this.radSingleCellPrecastNoBottomSlabMesh.AutoSize = true;
            this.radSingleCellPrecastNoBottomSlabMesh.Location = new System.Drawing.Point(226, 54);
            this.radSingleCellPrecastNoBottomSlabMesh.Name = "radSingleCellPrecastNoBottomSlabMesh";
            this.radSingleCellPrecastNoBottomSlabMesh.Size = new System.Drawing.Size(14, 13);
            this.radSingleCellPrecastNoBottomSlabMesh.TabIndex = 11;
            this.radSingleCellPrecastNoBottomSlabMesh.TabStop = true;
            this.radSingleCellPrecastNoBottomSlabMesh.UseVisualStyleBackColor = true;
            this.radSingleCellPrecastNoBottomSlabMesh.CheckedChanged += new System.EventHandler(this.radSingleCellPrecastNoBottomSlabMesh_CheckedChanged);
            // 
            // radSingleCellPrecastNoBottomSlab
            // 
            this.radSingleCellPrecastNoBottomSlab.AutoSize = true;
            this.radSingleCellPrecastNoBottomSlab.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.radSingleCellPrecastNoBottomSlab.Location = new System.Drawing.Point(186, 54);
            this.radSingleCellPrecastNoBottomSlab.Name = "radSingleCellPrecastNoBottomSlab";
            this.radSingleCellPrecastNoBottomSlab.Size = new System.Drawing.Size(14, 13);
            this.radSingleCellPrecastNoBottomSlab.TabIndex = 6;
            this.radSingleCellPrecastNoBottomSlab.TabStop = true;
            this.radSingleCellPrecastNoBottomSlab.UseVisualStyleBackColor = true;
            this.radSingleCellPrecastNoBottomSlab.CheckedChanged += new System.EventHandler(this.radSingleCellPrecastNoBottomSlab_CheckedChanged);
            // 
            // radSingleCellPrecastMesh
            // 
            this.radSingleCellPrecastMesh.AutoSize = true;
            this.radSingleCellPrecastMesh.Location = new System.Drawing.Point(226, 31);
            this.radSingleCellPrecastMesh.Name = "radSingleCellPrecastMesh";
            this.radSingleCellPrecastMesh.Size = new System.Drawing.Size(14, 13);
            this.radSingleCellPrecastMesh.TabIndex = 10;
            this.radSingleCellPrecastMesh.TabStop = true;
            this.radSingleCellPrecastMesh.UseVisualStyleBackColor = true;
            this.radSingleCellPrecastMesh.CheckedChanged += new System.EventHandler(this.radSingleCellPrecastMesh_CheckedChanged);
            // 
            // pnlSectionView
            // 
            this.pnlSectionView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSectionView.Location = new System.Drawing.Point(267, 10);
            this.pnlSectionView.Name = "pnlSectionView";
            this.pnlSectionView.Size = new System.Drawing.Size(93, 82);
            this.pnlSectionView.TabIndex = 5;
            this.pnlSectionView.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlSectionView_Paint);
            // 
            // lblPreviousJobFile
            // 
            this.lblPreviousJobFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblPreviousJobFile.Location = new System.Drawing.Point(36, 189);
            this.lblPreviousJobFile.Name = "lblPreviousJobFile";
            this.lblPreviousJobFile.Size = new System.Drawing.Size(274, 42);
            this.lblPreviousJobFile.TabIndex = 4;
            // 
            // btnSelectFile
            // 
            this.btnSelectFile.Location = new System.Drawing.Point(36, 161);
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Size = new System.Drawing.Size(75, 25);
            this.btnSelectFile.TabIndex = 3;
            this.btnSelectFile.Text = "Select a File";
            this.btnSelectFile.UseVisualStyleBackColor = true;
            this.btnSelectFile.Click += new System.EventHandler(this.btnSelectFile_Click);
            // 
            // radPreviousJob
            // 
            this.radPreviousJob.AutoSize = true;
            this.radPreviousJob.Location = new System.Drawing.Point(6, 133);
            this.radPreviousJob.Name = "radPreviousJob";
            this.radPreviousJob.Size = new System.Drawing.Size(205, 17);
            this.radPreviousJob.TabIndex = 2;
            this.radPreviousJob.Text = "Initialize using the file of a previous job";
            this.radPreviousJob.UseVisualStyleBackColor = true;
            this.radPreviousJob.CheckedChanged += new System.EventHandler(this.radPreviousJob_CheckedChanged);
            // 
            // radSingleCellPrecast
            // 
            this.radSingleCellPrecast.AutoSize = true;
            this.radSingleCellPrecast.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.radSingleCellPrecast.Location = new System.Drawing.Point(186, 31);
            this.radSingleCellPrecast.Name = "radSingleCellPrecast";
            this.radSingleCellPrecast.Size = new System.Drawing.Size(14, 13);
            this.radSingleCellPrecast.TabIndex = 0;
            this.radSingleCellPrecast.UseVisualStyleBackColor = true;
            this.radSingleCellPrecast.CheckedChanged += new System.EventHandler(this.radSingleCellPrecast_CheckedChanged);
            // 
            // radSingleCellVBottom
            // 
            this.radSingleCellVBottom.AutoSize = true;
            this.radSingleCellVBottom.Location = new System.Drawing.Point(12, 328);
            this.radSingleCellVBottom.Name = "radSingleCellVBottom";
            this.radSingleCellVBottom.Size = new System.Drawing.Size(175, 17);
            this.radSingleCellVBottom.TabIndex = 9;
            this.radSingleCellVBottom.TabStop = true;
            this.radSingleCellVBottom.Text = "Single Cell Precast w/ V-Bottom";
            this.radSingleCellVBottom.UseVisualStyleBackColor = true;
            this.radSingleCellVBottom.Visible = false;
            // 
            // frmNewProject
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(386, 295);
            this.Controls.Add(this.radSingleCellVBottom);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNewProject";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Project";
            this.Load += new System.EventHandler(this.frmNewProject_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Component Designer generated code
    }
}

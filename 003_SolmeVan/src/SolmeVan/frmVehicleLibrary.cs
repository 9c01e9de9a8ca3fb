/*
 * Shows a browsable library of vehicle definition files (*.etv) from a folder and displays the
 * selected vehicle's axles, loads and tire dimensions in disabled controls, with scaled plan and
 * profile sketches. On load the folder comes from the private.ini settings file, falling back to a
 * folder under the user's Documents; Browse can switch to another folder. Each folder change
 * refills the list and selects the first entry. Selecting an entry reads that file into m_oTruck,
 * and UpdateForm then fills the text boxes, grids and drawings from it. Opened from the loads
 * form, OK sets fixed rating factors on the current vehicle and hands it to that form. Opened from
 * the library tab, New and Edit buttons open a properties dialog and relist the folder when it
 * returns OK.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SolmeVan
{
	/// <summary>
	/// Summary description for frmVehicleLibrary.
	/// </summary>
	public class frmVehicleLibrary : System.Windows.Forms.Form
	{
        /// <summary>
        /// Loads form that receives the chosen vehicle in btnOK_Click; the constructor assigns it
        /// only when the form is not opened from the library tab.
        /// </summary>
        public frmMovingLoads TruckLoadsfrm;
        /// <summary>
        /// Selects between the two modes: true gives browse, add and edit only; false lets OK hand
        /// a vehicle to TruckLoadsfrm.
        /// </summary>
        private bool FromLibrary;
        /// <summary>
        /// Starting folder for the Browse dialog. It comes from the project when one is given,
        /// otherwise from the settings file.
        /// </summary>
        private string LibraryLocation;
        private CulvertProject m_oCulvertData;
        /// <summary>
        /// Vehicle currently shown. A new instance is read from file on each selection or edit, so
        /// it always reflects the last file opened, or is blank if none was.
        /// </summary>
        public Evvivex.CTruck m_oTruck = new Evvivex.CTruck();
        /// <summary>
        /// Folder whose *.etv files fill the list. File paths are built by plain concatenation with
        /// the entry name, so this value is expected to end with a path separator; Browse and the
        /// default location both append one.
        /// </summary>
        private string m_strFolderPath;
        /// <summary>
        /// Chooses US or metric captions in the Load handler and the display conversions in the
        /// grid and form update methods.
        /// </summary>
        private UnitTypes units;
        private Button btnCancel;
        private Button btnOK;
        private TextBox txtFolder;
        private Button btnBrowse;
        private FolderBrowserDialog fbdBrowse;
        private ListBox lstFiles;
        private GroupBox groupBox8;
        private GroupBox groupBox9;
        private GroupBox groupBox1;
        private GroupBox groupBox4;

        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private SourceGrid.Grid gridAxleSpacings;
        private NumericUpDown numNoOfAxles;
        private GroupBox groupBox7;
        private SourceGrid.Grid gridAxleWeights;
        private Label lblNoOfAxles;
        private GroupBox groupBox6;
        private Panel pnlTireContactArea;
        private Label label10;
        private TextBox txtTreadLength;
        private Label label9;
        private TextBox txtTreadWidth;
        private Label label8;
        private TextBox txtGageWidth;
        private Panel pnlProfileView;
        private Panel pnlPlanView;
        private GroupBox groupBox5;
        private RadioButton radCombineTruckOrTandemOrLane;
        private RadioButton radCombineTruckPlusLaneOrTandemPlusLane;
        private GroupBox groupBox10;
        private Label label7;
        private TextBox txtTandemAxleSpacing;
        private Label label6;
        private TextBox txtTandemAxle2Weight;
        private CheckBox chkIncludeTandem;
        private Label label5;
        private TextBox txtTandemAxle1Weight;
        private GroupBox groupBox11;
        private Label label4;
        private TextBox txtPShear;
        private Label label3;
        private TextBox txtPMoment;
        private Label label2;
        private TextBox txtUniformLaneLoad;
        private TextBox txtVehicleName;
        private Label label1;
        private CheckBox chkPermitVehicle;
        /// <summary>
        /// Red warning shown when the loads form rejects the vehicle as a duplicate name; hidden
        /// again once the vehicle name text changes.
        /// </summary>
        private Label label11;
		private Button btnAddTruck;
        private SaveFileDialog sfdSave;
		private Button btnEditTruck;
		private Button button1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// A null project means units and library location are read from private.ini instead. A
        /// Default Units value that is empty or "US Customary" gives US units; any other value
        /// gives metric.
        /// </summary>
        public frmVehicleLibrary(frmMovingLoads frmMovingTruckLoads, CulvertProject culvertData, bool FromLibraryTab)
        {
            FromLibrary = FromLibraryTab;

            if (culvertData != null)
            {
                LibraryLocation = culvertData.vehicleLocation;
                m_oCulvertData = culvertData;
                units = culvertData.Units;
            }
            else
            {
                string strUserDataPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                strUserDataPath += @"\Renledex Software\Renledex Culvert\";
                Ini.IniFile RenledexIni = new Ini.IniFile(strUserDataPath + "private.ini");

                if (RenledexIni.ReadValue("Options", "Default Units") == "")
                    units = UnitTypes.US;
                else if(RenledexIni.ReadValue("Options", "Default Units") == "US Customary")
                    units = UnitTypes.US;
                else
                    units = UnitTypes.Metric;

                LibraryLocation = RenledexIni.ReadValue("Options", "Vehicle Library File Location");
            }

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // In library-tab mode only one closing button is needed, so OK is hidden and Cancel is
            // relabelled to act as it.
            if (!FromLibraryTab)
            {
                TruckLoadsfrm = frmMovingTruckLoads;
                btnOK.Visible = true;
                btnCancel.Text = "Cancel";
            }
            else
            {
                btnOK.Visible = false;
                btnCancel.Text = "OK";
            }
        }

		/// <summary>
		/// The project handed to the vehicle properties dialogs opened by New Truck and Edit Truck.
		/// </summary>
		public CulvertProject CulvertDataObject
		{
            get { return m_oCulvertData; }
			set { m_oCulvertData = value; }
		}
        
        /// <summary>
        /// Works on whatever vehicle was last loaded by list selection. The fixed type, load
        /// factors and override flags replace any values read from file before the vehicle is
        /// passed on.
        /// </summary>
        public void btnOK_Click(object sender, System.EventArgs e)
        {
            if (!FromLibrary)
            {
                m_oTruck.Type = Evvivex.TruckTypes.Design;
                m_oTruck.LoadFactorType = Evvivex.TruckLoadFactors.Strength_I;
                m_oTruck.Inv_Rating = true;
                m_oTruck.Op_Rating = true;
                m_oTruck.InvLoadFactor = 1.75;
                m_oTruck.Legal_LoadFactor = 1.75;
                m_oTruck.Permit_LoadFactor = 1.35;
                m_oTruck.OpLoadFactor = 1.35;
                m_oTruck.DLA_specify = 0.0;
                m_oTruck.DLA_override = false;
                m_oTruck.MPF = 1.0;
                m_oTruck.OverrideMPF = false;

                // A false result keeps the dialog open and shows the duplicate-name warning, so
                // the user can pick a different vehicle.
                bool bAdded = TruckLoadsfrm.AddNewTruckToList(m_oTruck);
                m_oTruck.IncludeInAnalysis = true;

                if (!bAdded) label11.Visible = true;

                if (!bAdded)
                    return;

                // The dialog result is OK only when the list holds at least one file; an empty
                // folder reports Cancel.
                if (lstFiles.Items.Count > 0)
                    this.DialogResult = DialogResult.OK;
                else
                    this.DialogResult = DialogResult.Cancel;

				if (bAdded)
					this.Close();
            }
            else
                this.Close();
        }

		/// <summary>
		/// Opens the properties dialog with no existing vehicle. The folder is relisted only when
		/// that dialog returns OK, so a newly saved file appears.
		/// </summary>
		private void btnAddTruck_Click(object sender, System.EventArgs e)
		{
			frmVehicleProperties frm = new frmVehicleProperties(null, m_oCulvertData, false, false, null);

			if(frm.ShowDialog() == DialogResult.OK)
				LoadFileListBox();
		}

		/// <summary>
		/// After a folder is chosen, every property control is blanked and the grids are cut to
		/// their header row. This keeps stale data from the previous folder off the screen before
		/// the new list is loaded.
		/// </summary>
		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			fbdBrowse.SelectedPath = LibraryLocation;

			if(fbdBrowse.ShowDialog() == DialogResult.OK)
			{
				//Clear the form
				txtVehicleName.Text = "";
				// numNoOfAxles starts at its default minimum of zero, so zero is accepted here.
				numNoOfAxles.Value = 0;//0 axles is okay while searching for files 
				gridAxleSpacings.RowsCount = 1;
				gridAxleWeights.RowsCount = 1;
				txtGageWidth.Text = "";
				txtTreadLength.Text = "";
				txtTreadWidth.Text = "";
				chkIncludeTandem.Checked = false;
				txtTandemAxle1Weight.Text = "";
				txtTandemAxle2Weight.Text = "";
				txtTandemAxleSpacing.Text = "";
				txtUniformLaneLoad.Text = "";
				txtPMoment.Text = "";
				txtPShear.Text = "";

				// The trailing separator lets file paths be formed later as folder + name +
				// ".etv".
				m_strFolderPath = fbdBrowse.SelectedPath + @"\";
				txtFolder.Text = m_strFolderPath;

				//Erase the plan and profile views
					Graphics h_Graphics = pnlPlanView.CreateGraphics();
					h_Graphics.Clear(Color.White);

					h_Graphics.Dispose();

					Graphics p_Graphics = pnlProfileView.CreateGraphics();
					p_Graphics.Clear(Color.White);

					p_Graphics.Dispose();

				// Choosing the first entry raises SelectedIndexChanged, which loads and displays
				// that vehicle; an empty folder leaves the cleared form as is.
				LoadFileListBox();
				if(lstFiles.Items.Count > 0)
					lstFiles.SelectedIndex = 0;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Reads the selected file into a fresh m_oTruck and opens the properties dialog in edit
		/// mode (third argument true). The folder is relisted only if the user saves with OK.
		/// </summary>
		private void btnEditTruck_Click(object sender, System.EventArgs e)
		{
			if(lstFiles.SelectedIndex > -1)
			{
				string strName = (string)lstFiles.Items[lstFiles.SelectedIndex];

				m_oTruck = new Evvivex.CTruck();

				//Open the vehicle file
				FileStream FStream = new FileStream(m_strFolderPath + strName + ".etv", System.IO.FileMode.Open, System.IO.FileAccess.Read);
				BinaryReader BReader = new BinaryReader(FStream);

				//Read in the data
				m_oTruck.ReadData(BReader);
				BReader.Close();
				FStream.Close();

					frmVehicleProperties frm = new frmVehicleProperties(null, m_oCulvertData, true, false, m_oTruck);
					
					if(frm.ShowDialog() == DialogResult.OK)
						LoadFileListBox();
			}
		}

		/// <summary>
		/// New and Edit are offered only in library-tab mode. The metric branch replaces the US
		/// unit captions set by the designer, and the remaining code resolves and prepares the
		/// library folder.
		/// </summary>
		private void frmVehicleLibrary_Load(object sender, System.EventArgs e)
		{
			if(!FromLibrary)
			{
				btnAddTruck.Visible = false;
				btnEditTruck.Visible = false;
			}
			else
			{
				btnAddTruck.Visible = true;
				btnEditTruck.Visible = true;
			}

            if (units == UnitTypes.Metric)
            {
                groupBox7.Text = "Axle Weights,kN";
                groupBox6.Text = "Tire Contact Area,mm";
                label8.Text = "Gage Width,m:";
                label7.Text = "Axle Spacing,m:";
                label6.Text = "Axle 2 Weight,kN:";
                label5.Text = "Axle 1 Weight,kN:";
                label4.Text = "P-Shear,kN:";
                label3.Text = "P-Moment,kN:";
                label2.Text = "Uniform Load,kN/m:";
                groupBox3.Text = "Axle Spacings,m";
            }

            string strUserDataPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            strUserDataPath += @"\Renledex Software\Renledex Culvert\";

            // The settings folder is created first so the ini file below has somewhere to live.
            if (!Directory.Exists(strUserDataPath))
                Directory.CreateDirectory(strUserDataPath);

            Ini.IniFile RenledexIni = new Ini.IniFile(strUserDataPath + "private.ini");

            m_strFolderPath = RenledexIni.ReadValue("Options", "Vehicle Library File Location");

            // An empty or missing configured folder is replaced by a Vehicle Library folder under
            // Documents. The fallback is written back to private.ini, so the message appears only
            // once for that setting.
            if (m_strFolderPath == "" || !Directory.Exists(m_strFolderPath))
            {
                MessageBox.Show("Vehicle Library could not be found - invalid drive location. Defaulting to local documents folder.");

                m_strFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Renledex Software\Renledex Culvert\Vehicle Library\";

                RenledexIni.WriteValue("Options", "Vehicle Library File Location", m_strFolderPath);
            }


            // Covers both the fallback path and a configured path that was just resolved. A
            // failure to create it is reported but not rethrown, and the listing below still runs
            // against that path.
            if (!Directory.Exists(m_strFolderPath))
            {
                try
                {
                    Directory.CreateDirectory(m_strFolderPath);
                }
                catch(Exception excp)
                {
                    string strMsg = string.Format("Could not create vehicle library folder: {0}\r\n" + excp.Message, m_strFolderPath);
                    MessageBox.Show(strMsg);
                }
            }

			txtFolder.Text = m_strFolderPath;

			LoadFileListBox();
			if(lstFiles.Items.Count > 0)
				lstFiles.SelectedIndex = 0;
		}

		/// <summary>
		/// Lists the folder's *.etv files without their extension; for example "Truck1.etv" becomes
		/// "Truck1". Clearing the list first can raise SelectedIndexChanged with index -1, which
		/// that handler ignores.
		/// </summary>
		private void LoadFileListBox()
		{
			lstFiles.Items.Clear();
			string strName;

			//Load in the files from the folder
			DirectoryInfo diInput = new DirectoryInfo(m_strFolderPath);
			FileInfo[] aryFiles = diInput.GetFiles("*.etv");

            foreach (FileInfo file in aryFiles)
            {
                strName = file.Name;
                strName = strName.Remove(strName.Length - 4, 4);
                lstFiles.Items.Add(strName);
            }

		}
		#region Private/Public Methods

		/// <summary>
		/// Re-reads the file on every selection change rather than caching vehicles, then refreshes
		/// all controls and both sketches.
		/// </summary>
		private void lstFiles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lstFiles.SelectedIndex < 0)
				return;

			string strName = (string)lstFiles.Items[lstFiles.SelectedIndex];

			m_oTruck = new Evvivex.CTruck();

			//Open the vehicle file
            FileStream FStream = new FileStream(m_strFolderPath + strName + ".etv", System.IO.FileMode.Open, System.IO.FileAccess.Read);
			BinaryReader BReader = new BinaryReader(FStream);

			//Read in the data
            m_oTruck.ReadData(BReader);
			BReader.Close();
			FStream.Close();

			UpdateForm();
		}

		/// <summary>
		/// Skips drawing when nothing is selected, since UpdateViews would draw whatever m_oTruck
		/// holds. Each UpdateViews call redraws both the plan and profile panels.
		/// </summary>
		private void pnlPlanView_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if(lstFiles.SelectedIndex >= 0)
				UpdateViews();
		}

		private void pnlProfileView_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if(lstFiles.SelectedIndex >= 0)
				UpdateViews();
		}

		/// <summary>
		/// Draws a fixed, unscaled schematic of one tire footprint with its Length, Width and CL
		/// Axle labels; it does not read the selected vehicle. With the designer's 80×102 panel the
		/// rectangle is X 20, Y 34, width 40 (80−20−20) and height 43 (2·102/3 − 25), so its bottom
		/// is at 77.
		/// </summary>
		private void pnlTireContactArea_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Font LabelFont = new Font("Arial", 8);
			SolidBrush sbBlack = new SolidBrush(Color.Black);

			Pen pBlackSolid = new Pen(Color.Black);
			Pen pBlackDashed = new Pen(Color.Black);
			pBlackDashed.DashPattern = new float[] {6, 2, 3, 2};

			Graphics g_Graphics = pnlTireContactArea.CreateGraphics();
			g_Graphics.Clear(Color.White);

			int nTruckXOffset = 20; //Start a little bit in
			int nTruckYOffset = 20; //Start a little bit down
			int nCALineLength = 15; //Length of line for CL Axle
			int nMarginOffset = 25; //Strings are this length from the bottom of the panel

			Rectangle rTruck = new Rectangle();
			rTruck.X = nTruckXOffset;
			rTruck.Y = pnlTireContactArea.Height / 3;
			rTruck.Width = pnlTireContactArea.Width - nTruckXOffset - nTruckYOffset;
			rTruck.Height = (2 * pnlTireContactArea.Height / 3) - nMarginOffset;

			//Print the tire contact area
			g_Graphics.FillRectangle(sbBlack, rTruck);

			//Draw and print L dimension
			g_Graphics.DrawLine(pBlackSolid, rTruck.X, rTruck.Bottom + 2, rTruck.X, rTruck.Bottom + 8);
            // Tick marks at both ends of the footprint plus a line between them form the length
            // dimension below the rectangle; the label sits 8 px under the bottom and is centred
            // on the panel.
            g_Graphics.DrawLine(pBlackSolid, rTruck.X + rTruck.Width, rTruck.Bottom + 2, rTruck.X + rTruck.Width, rTruck.Bottom + 8);

            g_Graphics.DrawLine(pBlackSolid, rTruck.X, rTruck.Bottom + 5, rTruck.X + rTruck.Width, rTruck.Bottom + 5);

			string strName = "Length";

			SizeF sfStringDim = new SizeF();
			sfStringDim = g_Graphics.MeasureString(strName, LabelFont);

			g_Graphics.DrawString(strName, LabelFont, sbBlack, (pnlTireContactArea.Width / 2) - (sfStringDim.Width) / 2, rTruck.Bottom + 8);

			//Draw and print W dimension
			g_Graphics.DrawLine(pBlackSolid, rTruck.X - 2, rTruck.Y, rTruck.X - 8, rTruck.Y);
            g_Graphics.DrawLine(pBlackSolid, rTruck.X - 2, rTruck.Y + rTruck.Height, rTruck.X- 8, rTruck.Y + rTruck.Height);

            g_Graphics.DrawLine(pBlackSolid, rTruck.X - 5, rTruck.Y, rTruck.X - 5, rTruck.Y + rTruck.Height);;

			//measure the string
            
			strName = "Width";

			sfStringDim = g_Graphics.MeasureString(strName, LabelFont);


			Point pText = new Point(); 

			pText.X = 1;
			// The text is rotated, so its measured width becomes its vertical extent. Adding half
			// the width to the rectangle's mid-height centres the label along the width dimension.
			pText.Y = rTruck.Bottom - rTruck.Height / 2 + (int)sfStringDim.Width / 2;

			// Translating before rotating 270° makes the text run bottom-to-top from its anchor
			// point; the two transforms are undone in reverse order so the later drawing uses
			// plain coordinates.
			g_Graphics.TranslateTransform(pText.X, pText.Y);

			g_Graphics.RotateTransform(270);

			g_Graphics.DrawString(strName, LabelFont, sbBlack, 0, 0);

			g_Graphics.RotateTransform(-270);
			g_Graphics.TranslateTransform(-pText.X, -pText.Y);

			//Draw and print CL Axle note
            g_Graphics.DrawLine(pBlackDashed, rTruck.X + (rTruck.Width / 2), rTruck.Y, rTruck.X + (rTruck.Width / 2), nCALineLength);

			strName = "CL Axle";

			sfStringDim = g_Graphics.MeasureString(strName, LabelFont);

			g_Graphics.DrawString(strName, LabelFont, sbBlack, rTruck.X + (rTruck.Width / 2) - (sfStringDim.Width) / 2, 2);
		}
        #endregion
        #region Private/Public Methods
		/// <summary>
		/// The converter is created with a flag that is true only for US units. Zero axles return
		/// early, which leaves the grid as the caller left it.
		/// </summary>
		private void SetupAxleSpacingsGrid()
		{
            int nUnitIndex;

            if (units == UnitTypes.US)
                nUnitIndex = 0;
            else
                nUnitIndex = 1;

            Renledex.Converter oConverter = new Renledex.Converter(nUnitIndex == 0);

			if(m_oTruck.AxleCount == 0)
				return;

			gridAxleSpacings.RowsCount = 1;

			gridAxleSpacings.BorderStyle = BorderStyle.Fixed3D;

			// One header row plus one row per spacing: a 3-axle truck gives 3 rows, which hold the
			// header, "1-2" and "2-3".
			gridAxleSpacings.RowsCount = m_oTruck.AxleCount;
			gridAxleSpacings.Rows[0].Height = 25;
			gridAxleSpacings.ColumnsCount = 3;
			gridAxleSpacings.FixedRows = 1;
			gridAxleSpacings.FixedColumns = 1;

			gridAxleSpacings[0, 0] = new SourceGrid.Cells.ColumnHeader("Axles");
			gridAxleSpacings.Columns[0].Width = 45;
			
			gridAxleSpacings[0, 1] = new SourceGrid.Cells.ColumnHeader("Min");
			gridAxleSpacings.Columns[1].Width =60;
			
			gridAxleSpacings[0, 2] = new SourceGrid.Cells.ColumnHeader("Max");
			gridAxleSpacings.Columns[2].Width =60;

			// Starts at 1 because spacing row i shows axle i's values and is labelled from axle i
			// to i+1 in one-based numbering. For example, row 1 ("1-2") reads GetAxle(1).
			for(int i = 1; i < m_oTruck.AxleCount; i++)
			{
				Evvivex.AXLE oAxle = new Evvivex.AXLE();
				oAxle = m_oTruck.GetAxle(i);

                string strAxleNo = string.Format("{0}-{1}", i, i + 1);

                gridAxleSpacings[i, 0] = new SourceGrid.Cells.ColumnHeader(strAxleNo);
                gridAxleSpacings[i, 1] = new SourceGrid.Cells.Header(oAxle.rAxleDistanceAdj * oConverter.ft_to_m);
                gridAxleSpacings[i, 2] = new SourceGrid.Cells.Header(oAxle.rAxleSpacingMax * oConverter.ft_to_m);

			}
		}

		/// <summary>
		/// Unlike the spacing grid, this has no zero-axle guard: with no axles only the header row
		/// is built. Row i+1 shows the weight of axle index i, converted through the converter's
		/// k_to_kN factor.
		/// </summary>
		private void SetupAxleWeightsGrid()
		{
            int nUnitIndex;

            if (units == UnitTypes.US)
                nUnitIndex = 0;
            else
                nUnitIndex = 1;

            Renledex.Converter oConverter = new Renledex.Converter(nUnitIndex == 0);

			gridAxleWeights.RowsCount = 1;

			gridAxleWeights.BorderStyle = BorderStyle.Fixed3D;

			gridAxleWeights.RowsCount = m_oTruck.AxleCount + 1;
			gridAxleWeights.Rows[0].Height = 25;
			gridAxleWeights.ColumnsCount = 2;
			gridAxleWeights.FixedRows = 1;
			gridAxleWeights.FixedColumns = 1;

			gridAxleWeights[0, 0] = new SourceGrid.Cells.ColumnHeader("Axle #");
			gridAxleWeights.Columns[0].Width = 45;
			
			gridAxleWeights[0, 1] = new SourceGrid.Cells.ColumnHeader("Weight");
			gridAxleWeights.Columns[1].Width =60;

			for(int i = 0; i < m_oTruck.AxleCount; i++)
			{
				Evvivex.AXLE oAxle = new Evvivex.AXLE();
				oAxle = m_oTruck.GetAxle(i);

				gridAxleWeights[i+1, 0] = new SourceGrid.Cells.ColumnHeader(i+1);
				gridAxleWeights[i+1, 1] = new SourceGrid.Cells.Header(oAxle.rAxleWeight * oConverter.k_to_kN);
			}
		}
        
		#endregion
        #region Form Control Events

        /// <summary>
        /// The name box is disabled, so its text changes only when another vehicle is displayed or
        /// Browse blanks it; either way the earlier duplicate-name warning no longer applies.
        /// </summary>
        private void txtVehicleName_TextChanged(object sender, EventArgs e)
        {
			if(label11.Visible == true)
				label11.Visible = false;
        }
        #endregion
        #region Private/Public Methods
		/// <summary>
		/// The scalar fields go through the converter's formatting helpers with two decimals, which
		/// give display strings in the chosen units. UpdateViews is called last so the sketches
		/// match the grids.
		/// </summary>
		private void UpdateForm()
		{
            int nUnitIndex;

            if (units == UnitTypes.US)
                nUnitIndex = 0;
            else
                nUnitIndex = 1;

            Renledex.Converter oConverter = new Renledex.Converter(nUnitIndex == 0);

			//Fill in the textboxes
			txtVehicleName.Text = m_oTruck.Name;
			numNoOfAxles.Value = m_oTruck.AxleCount;

            //Fill in Axle spacings and Axle Weights Grids
            SetupAxleSpacingsGrid();
            SetupAxleWeightsGrid();

			txtUniformLaneLoad.Text = oConverter.dKlffKnmm(m_oTruck.LaneLoad, 2);
			txtPMoment.Text = oConverter.dKlfKnm(m_oTruck.PMoment,2);
			txtPShear.Text = oConverter.dKlfKnm(m_oTruck.PShear, 2);

			chkIncludeTandem.Checked = m_oTruck.IncludeTandem;
			txtTandemAxle1Weight.Text = oConverter.dKKn(m_oTruck.TandemAxle1,2);
			txtTandemAxle2Weight.Text = oConverter.dKKn(m_oTruck.TandemAxle2,2);
			txtTandemAxleSpacing.Text = oConverter.dFtM(m_oTruck.TandemAxleSpacing,2);

			txtGageWidth.Text = oConverter.dFtM(m_oTruck.GageWidth,2);
			txtTreadLength.Text = oConverter.dInMm(m_oTruck.TreadLength,2,0);
			txtTreadWidth.Text = oConverter.dInMm(m_oTruck.TreadWidth,2,0);

			// Any combination option other than truck-plus-lane selects the "Truck or Tandem or
			// Lane" button.
			if(m_oTruck.VehicleComboOption == Evvivex.VehicleComboOptions.TruckPlusLaneORTandemPlusLane)
				radCombineTruckPlusLaneOrTandemPlusLane.Checked = true;
			else
				radCombineTruckOrTandemOrLane.Checked = true;

			UpdateViews();
		}

        /// <summary>
        /// Draws the plan view (wheel footprints per axle) and the profile view (axle weight bars)
        /// of m_oTruck directly onto the two panels. Both views use the same horizontal scale and
        /// centre, so each axle's weight bar sits above that axle's centre line in the plan view.
        /// </summary>
        private void UpdateViews()
        {
            System.Drawing.Font LabelFont = new Font("Arial", 9);
            System.Drawing.Font StringFont = new Font("Arial", 8);
            SolidBrush sbBlack = new SolidBrush(Color.Black);

            //Draw plan and profile views
            Pen pLine = new Pen(Color.Blue);
            Pen pBlackDashed = new Pen(Color.Black);
            pBlackDashed.DashPattern = new float[] { 8, 3, 4, 3 };
            Pen pBlackDashed2 = new Pen(Color.Black);
            pBlackDashed2.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            //Get the overall truck length and width
            float flTruckLength = m_oTruck.TreadLength / 12;

            for (int i = 0; i < m_oTruck.AxleCount; i++)
            {
                Evvivex.AXLE oAxle = new Evvivex.AXLE();
                oAxle = m_oTruck.GetAxle(i);

                flTruckLength = flTruckLength + oAxle.rAxleDistanceAdj;
            }

            float flTruckWidth = m_oTruck.GageWidth + (m_oTruck.TreadWidth / 12);

            //Draw the plan view
            Graphics g_Graphics = pnlPlanView.CreateGraphics();
            g_Graphics.Clear(Color.White);

            SizeF sfStringDim = new SizeF();

            sfStringDim = g_Graphics.MeasureString("Plan View", LabelFont);

            g_Graphics.DrawString("Plan View", LabelFont, sbBlack,
                (pnlPlanView.Width - sfStringDim.Width)/ 2, pnlPlanView.Height - sfStringDim.Height - 2);

            //Calculate the factors
            float flStringHeight = sfStringDim.Height + 10;//Leave a margin to print the string

            float flVerticalMargin = 10; //Leave a little margin at the top
            float flHorizontalLeftMargin = 20; //Leave a little margin to the left
            float flHorizontalRightMargin = 20; //Leave a little margin to the right


            // The scale is the smaller of the two fits, so the whole truck fits both ways. For
            // example, the 277×165 panel with a 30 ft truck gives 237/30 ≈ 7.9 px/ft across. A 6.8
            // ft width with a string margin of about 24 gives (165−10−24)/6.8 ≈ 19.3 px/ft down.
            // The 7.9 value is therefore used.
            float flFactorX = Math.Abs((pnlPlanView.Width - flHorizontalLeftMargin - flHorizontalRightMargin) / flTruckLength);
            float flFactorY = Math.Abs((pnlPlanView.Height - flVerticalMargin - flStringHeight) / flTruckWidth);

            float flAbsFactor;

            if (flFactorX < flFactorY)
                flAbsFactor = flFactorX;
            else
                flAbsFactor = flFactorY;

            //Print the center line
            Point pOutPoint = new Point();
            // The left and right margins are equal, so X is simply the panel centre; Y is shifted
            // up to keep clear of the caption.
            pOutPoint.X = pnlPlanView.Width / 2 - (int)flHorizontalLeftMargin + (int)flHorizontalRightMargin;
            pOutPoint.Y = (pnlPlanView.Height / 2) + (int)flVerticalMargin - (int)flStringHeight;

			g_Graphics.DrawLine(pBlackDashed, pOutPoint.X - (int)((flAbsFactor * flTruckLength)/2), pOutPoint.Y,
				pOutPoint.X + (int)((flAbsFactor * flTruckLength)/2), pOutPoint.Y);

            Point pCurPoint = new Point();

            // Starts at the bottom-left corner of the scaled truck outline. The loop walks from
            // the last axle to the first, drawing the last axle at the left.
            pCurPoint.X = pOutPoint.X - (int)((flAbsFactor * flTruckLength) / 2);//Place truck
            pCurPoint.Y = pOutPoint.Y + (int)((flAbsFactor * flTruckWidth) / 2);//Place truck

            //Print the wheels
            for (int i = m_oTruck.AxleCount - 1; i >= 0; i--)//Last axle is always full dim - start there
            {
                // Each earlier axle moves right by the adjusted distance stored on the axle after
                // it. This matches the spacing grid, where axle i+1 holds the gap between axles i
                // and i+1.
                if (i != m_oTruck.AxleCount - 1)//Last axle is always full dim - no need to move it
                {
                    Evvivex.AXLE oAxle = new Evvivex.AXLE();
                    oAxle = m_oTruck.GetAxle(i + 1);

                    pCurPoint.X = pCurPoint.X + (int)(flAbsFactor * oAxle.rAxleDistanceAdj);
                }

                // Draws the lower wheel, then moves up by the gage width for the upper wheel. A
                // dashed line joins the two wheels at mid-tread, which marks the axle centre.
                g_Graphics.FillRectangle(sbBlack, pCurPoint.X, pCurPoint.Y - (flAbsFactor * m_oTruck.TreadWidth / 12), (flAbsFactor * m_oTruck.TreadLength / 12), (flAbsFactor * m_oTruck.TreadWidth / 12));

                pCurPoint.Y = pCurPoint.Y - (int)(flAbsFactor * m_oTruck.GageWidth); //Next wheel

                g_Graphics.FillRectangle(sbBlack, pCurPoint.X, pCurPoint.Y - (flAbsFactor * m_oTruck.TreadWidth / 12), (flAbsFactor * m_oTruck.TreadLength / 12), (flAbsFactor * m_oTruck.TreadWidth / 12));

				//Print the center lines
				g_Graphics.DrawLine(pBlackDashed2, 
					pCurPoint.X + (int)((flAbsFactor * m_oTruck.TreadLength / 24)), pCurPoint.Y,
					pCurPoint.X + (int)((flAbsFactor * m_oTruck.TreadLength / 24)), pCurPoint.Y + (int)((flAbsFactor * m_oTruck.GageWidth)));

				string strAxleNo = string.Format("{0}", i+1);

				SizeF sfStr = new SizeF();
				sfStr = g_Graphics.MeasureString(strAxleNo, StringFont);

				Point ptAxleNoOut = new Point();
				ptAxleNoOut.X = pCurPoint.X + (int)((flAbsFactor * m_oTruck.TreadLength / 24)) - (int)(sfStr.Width/2);
				ptAxleNoOut.Y = pOutPoint.Y + (int)((flAbsFactor * flTruckWidth) / 2);

				g_Graphics.DrawString(strAxleNo, StringFont, sbBlack, ptAxleNoOut);

                // The Y position is reset to the bottom edge so the next axle's lower wheel starts
                // from the same baseline.
                pCurPoint.Y = pOutPoint.Y + (int)((flAbsFactor * flTruckWidth) / 2); //Reset
            }

            //Release the graphics device
            g_Graphics.Dispose();

            //Draw the profile view
            Graphics p_Graphics = pnlProfileView.CreateGraphics();
            p_Graphics.Clear(Color.White);

            sfStringDim = new SizeF();

            sfStringDim = p_Graphics.MeasureString("Profile View", LabelFont);

            p_Graphics.DrawString("Profile View", LabelFont, sbBlack,
                (pnlProfileView.Width - sfStringDim.Width) / 2, pnlProfileView.Height - sfStringDim.Height - 2);

            //Calculate the factors
            flStringHeight = sfStringDim.Height + 10;//Leave a margin to print the string

            //Calculate the maximum axle weight for scaling
            float flMaxAxle = 0;

            // The heaviest axle sets the vertical scale, so the tallest bar fills the space left
            // after the margins, the 5 px base and the 10 px allowance for the triangles.
            for (int i = 0; i < m_oTruck.AxleCount; i++)
            {
                Evvivex.AXLE oAxle = new Evvivex.AXLE();
                oAxle = m_oTruck.GetAxle(i);

                if (oAxle.rAxleWeight > flMaxAxle)
                    flMaxAxle = oAxle.rAxleWeight;
            }
			
			flVerticalMargin = 30; //Leave a little margin at the top - more since there is more drawing
            flHorizontalLeftMargin = 20; //Leave a little margin to the left
            flHorizontalRightMargin = 20; //Leave a little margin to the right

            // The plan-view scale is reused here so horizontal axle positions match between the
            // two panels.
            flFactorX = flAbsFactor;
			flFactorY = Math.Abs((pnlProfileView.Height - flVerticalMargin - flStringHeight - 5 - 10)/ flMaxAxle);//Need one more space for the base and more for the triangles

			//Find the center point
			pOutPoint = new Point();
            pOutPoint.X = pnlProfileView.Width / 2 - (int)flHorizontalLeftMargin + (int)flHorizontalRightMargin;
            pOutPoint.Y = (pnlProfileView.Height / 2) + (int)flVerticalMargin - (int)flStringHeight;

			//Print the base
			p_Graphics.FillRectangle(sbBlack, flHorizontalLeftMargin, pnlProfileView.Height - flStringHeight - 5, pnlProfileView.Width - flHorizontalLeftMargin - flHorizontalRightMargin, 5);

			//Print the triangles and weights
			pCurPoint = new Point();
            pCurPoint.Y = (int)(pnlProfileView.Height - flStringHeight - 5);
            // Starts half a tread length in from the left end of the truck. This lines up with the
            // plan view's first drawn centre line, because both panels share the same width and
            // centre formula.
            pCurPoint.X = pOutPoint.X - (int)(flFactorX * ((flTruckLength / 2) - (m_oTruck.TreadLength / 24)));//Place truck

            for (int i = m_oTruck.AxleCount - 1; i >= 0; i--)//Last axle is always full dim - start there
            {
                Evvivex.AXLE oAxle = new Evvivex.AXLE();
                oAxle = m_oTruck.GetAxle(i);

                if (i != m_oTruck.AxleCount - 1)//Last axle is always full dim - no need to move it
                {
                    Evvivex.AXLE oPrevAxle = new Evvivex.AXLE();
                    oPrevAxle = m_oTruck.GetAxle(i + 1);

                    pCurPoint.X = pCurPoint.X + (int)(flFactorX * oPrevAxle.rAxleDistanceAdj);
                }

				// Each axle gets a downward-pointing triangle whose tip rests on the base and
				// whose top edge sits 15 px higher. A 4 px bar rises from that top edge, with a
				// height equal to the axle weight times the vertical scale.
				Point ptOrigin = new Point(pCurPoint.X - (int)(5.0), pCurPoint.Y - 15);
				Point ptPeak = new Point(pCurPoint.X + (int)(5.0), pCurPoint.Y - 15);
				
				Point[] points = {pCurPoint, ptOrigin, ptPeak};

				p_Graphics.FillPolygon(sbBlack, points);

				//Print the axles
				p_Graphics.FillRectangle(sbBlack, 
					pCurPoint.X - (int)(2.0),
					ptPeak.Y - (flFactorY*oAxle.rAxleWeight), 
					(int)(4.0),
					(flFactorY*oAxle.rAxleWeight));


				//Print the axle numbers
				string strAxleNo = string.Format("{0}", i+1);

				SizeF sfStr = new SizeF();
				sfStr = p_Graphics.MeasureString(strAxleNo, StringFont);

				Point ptAxleNoOut = new Point();
				ptAxleNoOut.X = pCurPoint.X - (int)sfStr.Width/2;
				// Axle numbers are placed along the top edge of the panel, centred over each bar.
				ptAxleNoOut.Y = 5;

				p_Graphics.DrawString(strAxleNo, StringFont, sbBlack, ptAxleNoOut);
            }

            //Release the graphics device
            p_Graphics.Dispose();
        }    
        #endregion
		/// <summary>
		/// Opens the library help page with the shell's default handler for the link, normally the
		/// web browser.
		/// </summary>
		private void frmVehicleLibrary_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			// show help in browser
            string sURL = "https://help.example/wiki/spaces/ECKB/pages/391839768/Vehicle+Library";

            System.Diagnostics.Process prc = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(sURL);

            prc.StartInfo = psi;
            prc.Start();
		}

		/// <summary>
		/// Same approach as the help button, but for the truck database page.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			// show help in browser
            string sURL = "https://help.example/wiki/spaces/ECKB/pages/726532226/Truck+Database";

            System.Diagnostics.Process prc = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(sURL);

            prc.StartInfo = psi;
            prc.Start();
		}

        /// <summary>
        /// Standard form disposal: the designer component container is released only on explicit
        /// disposal, then the base form cleans up its controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer-generated layout. Every vehicle property control is created disabled, so the
        /// form only displays data. The duplicate-name warning and the New/Edit buttons start
        /// hidden, and the Load handler decides whether New and Edit are shown. Cancel is the
        /// form's cancel button and OK its accept button.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVehicleLibrary));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.fbdBrowse = new System.Windows.Forms.FolderBrowserDialog();
            this.lstFiles = new System.Windows.Forms.ListBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.chkPermitVehicle = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.gridAxleSpacings = new SourceGrid.Grid();
            this.numNoOfAxles = new System.Windows.Forms.NumericUpDown();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.gridAxleWeights = new SourceGrid.Grid();
            this.lblNoOfAxles = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.pnlTireContactArea = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.txtTreadLength = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtTreadWidth = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtGageWidth = new System.Windows.Forms.TextBox();
            this.pnlProfileView = new System.Windows.Forms.Panel();
            this.pnlPlanView = new System.Windows.Forms.Panel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.radCombineTruckOrTandemOrLane = new System.Windows.Forms.RadioButton();
            this.radCombineTruckPlusLaneOrTandemPlusLane = new System.Windows.Forms.RadioButton();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtTandemAxleSpacing = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtTandemAxle2Weight = new System.Windows.Forms.TextBox();
            this.chkIncludeTandem = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtTandemAxle1Weight = new System.Windows.Forms.TextBox();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPShear = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPMoment = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtUniformLaneLoad = new System.Windows.Forms.TextBox();
            this.txtVehicleName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.btnAddTruck = new System.Windows.Forms.Button();
            this.btnEditTruck = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox8.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numNoOfAxles)).BeginInit();
            this.groupBox7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(1030, 523);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(949, 523);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtFolder
            // 
            this.txtFolder.Enabled = false;
            this.txtFolder.Location = new System.Drawing.Point(9, 19);
            this.txtFolder.Multiline = true;
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new System.Drawing.Size(997, 25);
            this.txtFolder.TabIndex = 2;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(1012, 19);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 25);
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lstFiles
            // 
            this.lstFiles.FormattingEnabled = true;
            this.lstFiles.Location = new System.Drawing.Point(9, 17);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.Size = new System.Drawing.Size(164, 394);
            this.lstFiles.TabIndex = 4;
            this.lstFiles.SelectedIndexChanged += new System.EventHandler(this.lstFiles_SelectedIndexChanged);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.txtFolder);
            this.groupBox8.Controls.Add(this.btnBrowse);
            this.groupBox8.Location = new System.Drawing.Point(12, 12);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(1093, 57);
            this.groupBox8.TabIndex = 7;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Folder";
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.lstFiles);
            this.groupBox9.Location = new System.Drawing.Point(12, 75);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(185, 417);
            this.groupBox9.TabIndex = 4;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Vehicle Library Files";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox4);
            this.groupBox1.Controls.Add(this.groupBox5);
            this.groupBox1.Controls.Add(this.groupBox10);
            this.groupBox1.Controls.Add(this.groupBox11);
            this.groupBox1.Controls.Add(this.txtVehicleName);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(203, 75);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(904, 417);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Vehicle Properties";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.chkPermitVehicle);
            this.groupBox4.Controls.Add(this.groupBox2);
            this.groupBox4.Controls.Add(this.groupBox6);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.txtGageWidth);
            this.groupBox4.Controls.Add(this.pnlProfileView);
            this.groupBox4.Controls.Add(this.pnlPlanView);
            this.groupBox4.Location = new System.Drawing.Point(14, 45);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(693, 362);
            this.groupBox4.TabIndex = 14;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Truck";
            // 
            // chkPermitVehicle
            // 
            this.chkPermitVehicle.AutoSize = true;
            this.chkPermitVehicle.Enabled = false;
            this.chkPermitVehicle.Location = new System.Drawing.Point(246, 275);
            this.chkPermitVehicle.Name = "chkPermitVehicle";
            this.chkPermitVehicle.Size = new System.Drawing.Size(93, 17);
            this.chkPermitVehicle.TabIndex = 9;
            this.chkPermitVehicle.Text = "Permit Vehicle";
            this.chkPermitVehicle.UseVisualStyleBackColor = true;
            this.chkPermitVehicle.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Controls.Add(this.numNoOfAxles);
            this.groupBox2.Controls.Add(this.groupBox7);
            this.groupBox2.Controls.Add(this.lblNoOfAxles);
            this.groupBox2.Location = new System.Drawing.Point(16, 21);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(379, 204);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Axles";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.gridAxleSpacings);
            this.groupBox3.Location = new System.Drawing.Point(166, 45);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(198, 150);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Axle Spacings,ft";
            // 
            // gridAxleSpacings
            // 
            this.gridAxleSpacings.EnableSort = false;
            this.gridAxleSpacings.Location = new System.Drawing.Point(6, 19);
            this.gridAxleSpacings.Name = "gridAxleSpacings";
            this.gridAxleSpacings.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.gridAxleSpacings.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.gridAxleSpacings.Size = new System.Drawing.Size(185, 125);
            this.gridAxleSpacings.TabIndex = 6;
            this.gridAxleSpacings.TabStop = true;
            this.gridAxleSpacings.ToolTipText = "";
            // 
            // numNoOfAxles
            // 
            this.numNoOfAxles.Enabled = false;
            this.numNoOfAxles.Location = new System.Drawing.Point(79, 19);
            this.numNoOfAxles.Name = "numNoOfAxles";
            this.numNoOfAxles.Size = new System.Drawing.Size(58, 20);
            this.numNoOfAxles.TabIndex = 4;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.gridAxleWeights);
            this.groupBox7.Location = new System.Drawing.Point(15, 45);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(137, 150);
            this.groupBox7.TabIndex = 4;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Axle Weights,k";
            // 
            // gridAxleWeights
            // 
            this.gridAxleWeights.EnableSort = false;
            this.gridAxleWeights.Location = new System.Drawing.Point(6, 19);
            this.gridAxleWeights.Name = "gridAxleWeights";
            this.gridAxleWeights.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.gridAxleWeights.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.gridAxleWeights.Size = new System.Drawing.Size(125, 125);
            this.gridAxleWeights.TabIndex = 5;
            this.gridAxleWeights.TabStop = true;
            this.gridAxleWeights.ToolTipText = "";
            // 
            // lblNoOfAxles
            // 
            this.lblNoOfAxles.AutoSize = true;
            this.lblNoOfAxles.Location = new System.Drawing.Point(6, 21);
            this.lblNoOfAxles.Name = "lblNoOfAxles";
            this.lblNoOfAxles.Size = new System.Drawing.Size(67, 13);
            this.lblNoOfAxles.TabIndex = 3;
            this.lblNoOfAxles.Text = "No. of Axles:";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.pnlTireContactArea);
            this.groupBox6.Controls.Add(this.label10);
            this.groupBox6.Controls.Add(this.txtTreadLength);
            this.groupBox6.Controls.Add(this.label9);
            this.groupBox6.Controls.Add(this.txtTreadWidth);
            this.groupBox6.Location = new System.Drawing.Point(16, 231);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(221, 125);
            this.groupBox6.TabIndex = 11;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Tire Contact Area,in";
            // 
            // pnlTireContactArea
            // 
            this.pnlTireContactArea.Location = new System.Drawing.Point(131, 12);
            this.pnlTireContactArea.Name = "pnlTireContactArea";
            this.pnlTireContactArea.Size = new System.Drawing.Size(80, 102);
            this.pnlTireContactArea.TabIndex = 0;
            this.pnlTireContactArea.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlTireContactArea_Paint);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 48);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(38, 13);
            this.label10.TabIndex = 6;
            this.label10.Text = "Width:";
            // 
            // txtTreadLength
            // 
            this.txtTreadLength.Enabled = false;
            this.txtTreadLength.Location = new System.Drawing.Point(55, 19);
            this.txtTreadLength.Name = "txtTreadLength";
            this.txtTreadLength.Size = new System.Drawing.Size(70, 20);
            this.txtTreadLength.TabIndex = 2;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 22);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(43, 13);
            this.label9.TabIndex = 6;
            this.label9.Text = "Length:";
            // 
            // txtTreadWidth
            // 
            this.txtTreadWidth.Enabled = false;
            this.txtTreadWidth.Location = new System.Drawing.Point(55, 45);
            this.txtTreadWidth.Name = "txtTreadWidth";
            this.txtTreadWidth.Size = new System.Drawing.Size(70, 20);
            this.txtTreadWidth.TabIndex = 7;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(243, 238);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(76, 13);
            this.label8.TabIndex = 1;
            this.label8.Text = "Gage Width,ft:";
            // 
            // txtGageWidth
            // 
            this.txtGageWidth.Enabled = false;
            this.txtGageWidth.Location = new System.Drawing.Point(325, 235);
            this.txtGageWidth.Name = "txtGageWidth";
            this.txtGageWidth.Size = new System.Drawing.Size(70, 20);
            this.txtGageWidth.TabIndex = 0;
            // 
            // pnlProfileView
            // 
            this.pnlProfileView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlProfileView.Location = new System.Drawing.Point(410, 19);
            this.pnlProfileView.Name = "pnlProfileView";
            this.pnlProfileView.Size = new System.Drawing.Size(277, 120);
            this.pnlProfileView.TabIndex = 8;
            this.pnlProfileView.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlProfileView_Paint);
            // 
            // pnlPlanView
            // 
            this.pnlPlanView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlPlanView.Location = new System.Drawing.Point(410, 145);
            this.pnlPlanView.Name = "pnlPlanView";
            this.pnlPlanView.Size = new System.Drawing.Size(277, 165);
            this.pnlPlanView.TabIndex = 7;
            this.pnlPlanView.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlPlanView_Paint);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.radCombineTruckOrTandemOrLane);
            this.groupBox5.Controls.Add(this.radCombineTruckPlusLaneOrTandemPlusLane);
            this.groupBox5.Location = new System.Drawing.Point(713, 281);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(183, 74);
            this.groupBox5.TabIndex = 13;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Combine";
            // 
            // radCombineTruckOrTandemOrLane
            // 
            this.radCombineTruckOrTandemOrLane.AutoSize = true;
            this.radCombineTruckOrTandemOrLane.Enabled = false;
            this.radCombineTruckOrTandemOrLane.Location = new System.Drawing.Point(12, 42);
            this.radCombineTruckOrTandemOrLane.Name = "radCombineTruckOrTandemOrLane";
            this.radCombineTruckOrTandemOrLane.Size = new System.Drawing.Size(146, 17);
            this.radCombineTruckOrTandemOrLane.TabIndex = 8;
            this.radCombineTruckOrTandemOrLane.TabStop = true;
            this.radCombineTruckOrTandemOrLane.Text = "Truck or Tandem or Lane";
            this.radCombineTruckOrTandemOrLane.UseVisualStyleBackColor = true;
            // 
            // radCombineTruckPlusLaneOrTandemPlusLane
            // 
            this.radCombineTruckPlusLaneOrTandemPlusLane.AutoSize = true;
            this.radCombineTruckPlusLaneOrTandemPlusLane.Enabled = false;
            this.radCombineTruckPlusLaneOrTandemPlusLane.Location = new System.Drawing.Point(12, 19);
            this.radCombineTruckPlusLaneOrTandemPlusLane.Name = "radCombineTruckPlusLaneOrTandemPlusLane";
            this.radCombineTruckPlusLaneOrTandemPlusLane.Size = new System.Drawing.Size(167, 17);
            this.radCombineTruckPlusLaneOrTandemPlusLane.TabIndex = 7;
            this.radCombineTruckPlusLaneOrTandemPlusLane.TabStop = true;
            this.radCombineTruckPlusLaneOrTandemPlusLane.Text = "Truck+Lane or Tandem+Lane";
            this.radCombineTruckPlusLaneOrTandemPlusLane.UseVisualStyleBackColor = true;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.label7);
            this.groupBox10.Controls.Add(this.txtTandemAxleSpacing);
            this.groupBox10.Controls.Add(this.label6);
            this.groupBox10.Controls.Add(this.txtTandemAxle2Weight);
            this.groupBox10.Controls.Add(this.chkIncludeTandem);
            this.groupBox10.Controls.Add(this.label5);
            this.groupBox10.Controls.Add(this.txtTandemAxle1Weight);
            this.groupBox10.Location = new System.Drawing.Point(713, 45);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(183, 123);
            this.groupBox10.TabIndex = 12;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Tandem";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(9, 95);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(81, 13);
            this.label7.TabIndex = 7;
            this.label7.Text = "Axle Spacing,ft:";
            // 
            // txtTandemAxleSpacing
            // 
            this.txtTandemAxleSpacing.Enabled = false;
            this.txtTandemAxleSpacing.Location = new System.Drawing.Point(107, 91);
            this.txtTandemAxleSpacing.Name = "txtTandemAxleSpacing";
            this.txtTandemAxleSpacing.Size = new System.Drawing.Size(70, 20);
            this.txtTandemAxleSpacing.TabIndex = 6;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 69);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(85, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "Axle 2 Weight,k:";
            // 
            // txtTandemAxle2Weight
            // 
            this.txtTandemAxle2Weight.Enabled = false;
            this.txtTandemAxle2Weight.Location = new System.Drawing.Point(107, 65);
            this.txtTandemAxle2Weight.Name = "txtTandemAxle2Weight";
            this.txtTandemAxle2Weight.Size = new System.Drawing.Size(70, 20);
            this.txtTandemAxle2Weight.TabIndex = 4;
            // 
            // chkIncludeTandem
            // 
            this.chkIncludeTandem.AutoSize = true;
            this.chkIncludeTandem.Enabled = false;
            this.chkIncludeTandem.Location = new System.Drawing.Point(6, 19);
            this.chkIncludeTandem.Name = "chkIncludeTandem";
            this.chkIncludeTandem.Size = new System.Drawing.Size(103, 17);
            this.chkIncludeTandem.TabIndex = 0;
            this.chkIncludeTandem.Text = "Include Tandem";
            this.chkIncludeTandem.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 43);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(85, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Axle 1 Weight,k:";
            // 
            // txtTandemAxle1Weight
            // 
            this.txtTandemAxle1Weight.Enabled = false;
            this.txtTandemAxle1Weight.Location = new System.Drawing.Point(107, 39);
            this.txtTandemAxle1Weight.Name = "txtTandemAxle1Weight";
            this.txtTandemAxle1Weight.Size = new System.Drawing.Size(70, 20);
            this.txtTandemAxle1Weight.TabIndex = 2;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.label4);
            this.groupBox11.Controls.Add(this.txtPShear);
            this.groupBox11.Controls.Add(this.label3);
            this.groupBox11.Controls.Add(this.txtPMoment);
            this.groupBox11.Controls.Add(this.label2);
            this.groupBox11.Controls.Add(this.txtUniformLaneLoad);
            this.groupBox11.Location = new System.Drawing.Point(713, 174);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(183, 100);
            this.groupBox11.TabIndex = 11;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Lane Load";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(57, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "P-Shear,k:";
            // 
            // txtPShear
            // 
            this.txtPShear.Enabled = false;
            this.txtPShear.Location = new System.Drawing.Point(107, 71);
            this.txtPShear.Name = "txtPShear";
            this.txtPShear.Size = new System.Drawing.Size(70, 20);
            this.txtPShear.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "P-Moment,k:";
            // 
            // txtPMoment
            // 
            this.txtPMoment.Enabled = false;
            this.txtPMoment.Location = new System.Drawing.Point(107, 45);
            this.txtPMoment.Name = "txtPMoment";
            this.txtPMoment.Size = new System.Drawing.Size(70, 20);
            this.txtPMoment.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(87, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Uniform Load,klf:";
            // 
            // txtUniformLaneLoad
            // 
            this.txtUniformLaneLoad.Enabled = false;
            this.txtUniformLaneLoad.Location = new System.Drawing.Point(107, 19);
            this.txtUniformLaneLoad.Name = "txtUniformLaneLoad";
            this.txtUniformLaneLoad.Size = new System.Drawing.Size(70, 20);
            this.txtUniformLaneLoad.TabIndex = 0;
            // 
            // txtVehicleName
            // 
            this.txtVehicleName.Enabled = false;
            this.txtVehicleName.Location = new System.Drawing.Point(96, 19);
            this.txtVehicleName.Name = "txtVehicleName";
            this.txtVehicleName.Size = new System.Drawing.Size(100, 20);
            this.txtVehicleName.TabIndex = 10;
            this.txtVehicleName.TextChanged += new System.EventHandler(this.txtVehicleName_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Vehicle Name:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.Color.Red;
            this.label11.Location = new System.Drawing.Point(756, 523);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(187, 26);
            this.label11.TabIndex = 9;
            this.label11.Text = "Cannot add vehicle -\r\nA vehicle with this name already exists";
            this.label11.Visible = false;
            // 
            // btnAddTruck
            // 
            this.btnAddTruck.Location = new System.Drawing.Point(15, 499);
            this.btnAddTruck.Name = "btnAddTruck";
            this.btnAddTruck.Size = new System.Drawing.Size(88, 23);
            this.btnAddTruck.TabIndex = 10;
            this.btnAddTruck.Text = "New Truck";
            this.btnAddTruck.UseVisualStyleBackColor = true;
            this.btnAddTruck.Visible = false;
            this.btnAddTruck.Click += new System.EventHandler(this.btnAddTruck_Click);
            // 
            // btnEditTruck
            // 
            this.btnEditTruck.Location = new System.Drawing.Point(109, 498);
            this.btnEditTruck.Name = "btnEditTruck";
            this.btnEditTruck.Size = new System.Drawing.Size(88, 23);
            this.btnEditTruck.TabIndex = 11;
            this.btnEditTruck.Text = "Edit Truck";
            this.btnEditTruck.UseVisualStyleBackColor = true;
            this.btnEditTruck.Visible = false;
            this.btnEditTruck.Click += new System.EventHandler(this.btnEditTruck_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(15, 528);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(182, 23);
            this.button1.TabIndex = 12;
            this.button1.Text = "Truck Database";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // frmVehicleLibrary
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1117, 560);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnEditTruck);
            this.Controls.Add(this.btnAddTruck);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox9);
            this.Controls.Add(this.groupBox8);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmVehicleLibrary";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Vehicle Library";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmVehicleLibrary_HelpButtonClicked);
            this.Load += new System.EventHandler(this.frmVehicleLibrary_Load);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numNoOfAxles)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
	}
}

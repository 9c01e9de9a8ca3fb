namespace SolmeVan
{
    partial class frmReinforcement
    {
        private void InitializeComponent()
        {

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReinforcement));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.gridReinforcement = new SourceGrid.Grid();
            this.grpList = new System.Windows.Forms.GroupBox();
            this.chkUserDefinedLongitudinalSteel = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtBoxBaseReinf = new System.Windows.Forms.TextBox();
            this.lblBaseReinf = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbLongitudinalSteel = new System.Windows.Forms.ComboBox();
            this.grpMeshProperties = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtMaxCrossWireSpacing = new System.Windows.Forms.TextBox();
            this.cmbOptimization = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbMeshType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.grpExtMeshConfig = new System.Windows.Forms.GroupBox();
            this.cmbExtSheetLaps = new System.Windows.Forms.ComboBox();
            this.cmbNumExtSheets = new System.Windows.Forms.ComboBox();
            this.grpIntMeshConfig = new System.Windows.Forms.GroupBox();
            this.cmbIntSheetLaps = new System.Windows.Forms.ComboBox();
            this.cmbNumIntSheets = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkBoxUseMemberThickness = new System.Windows.Forms.CheckBox();
            this.chkLegacyReinf = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.grpCornerBars = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cmbCornerBars = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.cmbReinfUnits = new System.Windows.Forms.ComboBox();
            this.cmbReinfType = new System.Windows.Forms.ComboBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel6 = new System.Windows.Forms.Panel();
            this.chkIncludeShearSteel = new System.Windows.Forms.CheckBox();
            this.grpExtWall = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.numExtWallZones = new System.Windows.Forms.NumericUpDown();
            this.gridExtWall = new SourceGrid.Grid();
            this.grpBottomSlabInteriorCell = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.numBottomSlabInteriorCellZones = new System.Windows.Forms.NumericUpDown();
            this.gridBottomSlabInteriorCell = new SourceGrid.Grid();
            this.lblClearSpan = new System.Windows.Forms.Label();
            this.grpTopSlabExteriorCell = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.numTopSlabExteriorCellZones = new System.Windows.Forms.NumericUpDown();
            this.gridTopSlabExteriorCell = new SourceGrid.Grid();
            this.grpTopSlabInteriorCell = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.numTopSlabInteriorCellZones = new System.Windows.Forms.NumericUpDown();
            this.gridTopSlabInteriorCell = new SourceGrid.Grid();
            this.grpInteriorWall = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.numIntWallZones = new System.Windows.Forms.NumericUpDown();
            this.gridIntWall = new SourceGrid.Grid();
            this.grpBottomSlabExteriorCell = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.numBottomSlabExteriorCellZones = new System.Windows.Forms.NumericUpDown();
            this.gridBottomSlabExteriorCell = new SourceGrid.Grid();
            this.cbAdjSteelLayout = new System.Windows.Forms.CheckBox();
            this.grpList.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.grpMeshProperties.SuspendLayout();
            this.grpExtMeshConfig.SuspendLayout();
            this.grpIntMeshConfig.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.grpCornerBars.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel6.SuspendLayout();
            this.grpExtWall.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numExtWallZones)).BeginInit();
            this.grpBottomSlabInteriorCell.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBottomSlabInteriorCellZones)).BeginInit();
            this.grpTopSlabExteriorCell.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTopSlabExteriorCellZones)).BeginInit();
            this.grpTopSlabInteriorCell.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTopSlabInteriorCellZones)).BeginInit();
            this.grpInteriorWall.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numIntWallZones)).BeginInit();
            this.grpBottomSlabExteriorCell.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBottomSlabExteriorCellZones)).BeginInit();
            this.SuspendLayout();

            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(761, 582);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(680, 582);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "Recalculate";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // gridReinforcement
            // 
            this.gridReinforcement.ClipboardMode = ((SourceGrid.ClipboardMode)((SourceGrid.ClipboardMode.Copy | SourceGrid.ClipboardMode.Cut | SourceGrid.ClipboardMode.Paste | SourceGrid.ClipboardMode.Delete)));
            this.gridReinforcement.EnableSort = true;
            this.gridReinforcement.Location = new System.Drawing.Point(6, 19);
            this.gridReinforcement.Name = "gridReinforcement";
            this.gridReinforcement.OptimizeMode = ((SourceGrid.CellOptimizeMode)(SourceGrid.CellOptimizeMode.ForRows));
            this.gridReinforcement.SelectionMode = ((SourceGrid.GridSelectionMode)(SourceGrid.GridSelectionMode.Row));
            this.gridReinforcement.Size = new System.Drawing.Size(785, 302);
            this.gridReinforcement.TabIndex = 4;
            this.gridReinforcement.TabStop = true;
            this.gridReinforcement.ToolTipText = "";
            // 
            // grpList
            // 
            this.grpList.Controls.Add(this.gridReinforcement);
            this.grpList.Location = new System.Drawing.Point(6, 205);
            this.grpList.Name = "grpList";
            this.grpList.Size = new System.Drawing.Size(799, 327);
            this.grpList.TabIndex = 5;
            this.grpList.TabStop = false;
            this.grpList.Text = "Reinforcement List";
            this.grpList.Enter += new System.EventHandler(this.grpList_Enter);
            // 
            // chkUserDefinedLongitudinalSteel
            // 
            this.chkUserDefinedLongitudinalSteel.AutoSize = true;
            this.chkUserDefinedLongitudinalSteel.Location = new System.Drawing.Point(5, 18);
            this.chkUserDefinedLongitudinalSteel.Name = "chkUserDefinedLongitudinalSteel";
            this.chkUserDefinedLongitudinalSteel.Size = new System.Drawing.Size(175, 17);
            this.chkUserDefinedLongitudinalSteel.TabIndex = 5;
            this.chkUserDefinedLongitudinalSteel.Text = "User Defined Longitudinal Steel";
            this.chkUserDefinedLongitudinalSteel.UseVisualStyleBackColor = true;
            this.chkUserDefinedLongitudinalSteel.CheckedChanged += new System.EventHandler(this.chkUserDefinedLongitudinalSteel_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(129, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "in2/ft";
            // 
            // txtBoxBaseReinf
            // 
            this.txtBoxBaseReinf.Location = new System.Drawing.Point(71, 19);
            this.txtBoxBaseReinf.Name = "txtBoxBaseReinf";
            this.txtBoxBaseReinf.Size = new System.Drawing.Size(57, 20);
            this.txtBoxBaseReinf.TabIndex = 3;
            this.txtBoxBaseReinf.TextChanged += new System.EventHandler(this.txtBoxBaseReinf_TextChanged);
            this.txtBoxBaseReinf.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBoxBaseReinf_KeyPress);
            this.txtBoxBaseReinf.Leave += new System.EventHandler(this.txtBoxBaseReinf_Leave);
            // 
            // lblBaseReinf
            // 
            this.lblBaseReinf.AutoSize = true;
            this.lblBaseReinf.Location = new System.Drawing.Point(6, 22);
            this.lblBaseReinf.Name = "lblBaseReinf";
            this.lblBaseReinf.Size = new System.Drawing.Size(59, 13);
            this.lblBaseReinf.TabIndex = 2;
            this.lblBaseReinf.Text = "Base Area:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbLongitudinalSteel);
            this.groupBox1.Controls.Add(this.chkUserDefinedLongitudinalSteel);
            this.groupBox1.Location = new System.Drawing.Point(6, 67);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(246, 74);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Longitudinal Steel";
            // 
            // cmbLongitudinalSteel
            // 
            this.cmbLongitudinalSteel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLongitudinalSteel.FormattingEnabled = true;
            this.cmbLongitudinalSteel.Location = new System.Drawing.Point(4, 40);
            this.cmbLongitudinalSteel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmbLongitudinalSteel.Name = "cmbLongitudinalSteel";
            this.cmbLongitudinalSteel.Size = new System.Drawing.Size(236, 21);
            this.cmbLongitudinalSteel.TabIndex = 6;
            this.cmbLongitudinalSteel.SelectedIndexChanged += new System.EventHandler(this.cmbLongitudinalSteel_SelectedIndexChanged);
            // 
            // grpMeshProperties
            // 
            this.grpMeshProperties.Controls.Add(this.label8);
            this.grpMeshProperties.Controls.Add(this.txtMaxCrossWireSpacing);
            this.grpMeshProperties.Controls.Add(this.cmbOptimization);
            this.grpMeshProperties.Controls.Add(this.label3);
            this.grpMeshProperties.Controls.Add(this.cmbMeshType);
            this.grpMeshProperties.Controls.Add(this.label2);
            this.grpMeshProperties.Controls.Add(this.grpExtMeshConfig);
            this.grpMeshProperties.Controls.Add(this.grpIntMeshConfig);
            this.grpMeshProperties.Location = new System.Drawing.Point(439, 9);
            this.grpMeshProperties.Name = "grpMeshProperties";
            this.grpMeshProperties.Size = new System.Drawing.Size(366, 190);
            this.grpMeshProperties.TabIndex = 8;
            this.grpMeshProperties.TabStop = false;
            this.grpMeshProperties.Text = "Mesh Properties";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 131);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(167, 13);
            this.label8.TabIndex = 34;
            this.label8.Text = "Maximum Cross Wire Spacing (in):";
            // 
            // txtMaxCrossWireSpacing
            // 
            this.txtMaxCrossWireSpacing.Location = new System.Drawing.Point(182, 128);
            this.txtMaxCrossWireSpacing.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtMaxCrossWireSpacing.Name = "txtMaxCrossWireSpacing";
            this.txtMaxCrossWireSpacing.Size = new System.Drawing.Size(60, 20);
            this.txtMaxCrossWireSpacing.TabIndex = 33;
            this.txtMaxCrossWireSpacing.TextChanged += new System.EventHandler(this.txtMaxCrossWireSpacing_TextChanged);
            this.txtMaxCrossWireSpacing.Enter += new System.EventHandler(this.txtMaxCrossWireSpacing_Enter);
            this.txtMaxCrossWireSpacing.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMaxCrossWireSpacing_KeyPress);
            this.txtMaxCrossWireSpacing.Leave += new System.EventHandler(this.txtMaxCrossWireSpacing_Leave);
            // 
            // cmbOptimization
            // 
            this.cmbOptimization.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOptimization.FormattingEnabled = true;
            this.cmbOptimization.Location = new System.Drawing.Point(234, 19);
            this.cmbOptimization.Name = "cmbOptimization";
            this.cmbOptimization.Size = new System.Drawing.Size(121, 21);
            this.cmbOptimization.TabIndex = 31;
            this.cmbOptimization.SelectedIndexChanged += new System.EventHandler(this.cmbOptimization_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(161, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 13);
            this.label3.TabIndex = 30;
            this.label3.Text = "Optimization:";
            // 
            // cmbMeshType
            // 
            this.cmbMeshType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMeshType.FormattingEnabled = true;
            this.cmbMeshType.Location = new System.Drawing.Point(46, 19);
            this.cmbMeshType.Name = "cmbMeshType";
            this.cmbMeshType.Size = new System.Drawing.Size(109, 21);
            this.cmbMeshType.TabIndex = 29;
            this.cmbMeshType.SelectedIndexChanged += new System.EventHandler(this.cmbMeshType_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 28;
            this.label2.Text = "Type:";
            // 
            // grpExtMeshConfig
            // 
            this.grpExtMeshConfig.Controls.Add(this.cmbExtSheetLaps);
            this.grpExtMeshConfig.Controls.Add(this.cmbNumExtSheets);
            this.grpExtMeshConfig.Location = new System.Drawing.Point(191, 45);
            this.grpExtMeshConfig.Name = "grpExtMeshConfig";
            this.grpExtMeshConfig.Size = new System.Drawing.Size(169, 76);
            this.grpExtMeshConfig.TabIndex = 27;
            this.grpExtMeshConfig.TabStop = false;
            this.grpExtMeshConfig.Text = "Exterior sheets";
            // 
            // cmbExtSheetLaps
            // 
            this.cmbExtSheetLaps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbExtSheetLaps.FormattingEnabled = true;
            this.cmbExtSheetLaps.Location = new System.Drawing.Point(5, 43);
            this.cmbExtSheetLaps.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmbExtSheetLaps.Name = "cmbExtSheetLaps";
            this.cmbExtSheetLaps.Size = new System.Drawing.Size(158, 21);
            this.cmbExtSheetLaps.TabIndex = 3;
            // 
            // cmbNumExtSheets
            // 
            this.cmbNumExtSheets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNumExtSheets.FormattingEnabled = true;
            this.cmbNumExtSheets.Location = new System.Drawing.Point(5, 18);
            this.cmbNumExtSheets.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmbNumExtSheets.Name = "cmbNumExtSheets";
            this.cmbNumExtSheets.Size = new System.Drawing.Size(158, 21);
            this.cmbNumExtSheets.TabIndex = 2;
            // 
            // grpIntMeshConfig
            // 
            this.grpIntMeshConfig.Controls.Add(this.cmbIntSheetLaps);
            this.grpIntMeshConfig.Controls.Add(this.cmbNumIntSheets);
            this.grpIntMeshConfig.Location = new System.Drawing.Point(9, 45);
            this.grpIntMeshConfig.Name = "grpIntMeshConfig";
            this.grpIntMeshConfig.Size = new System.Drawing.Size(176, 76);
            this.grpIntMeshConfig.TabIndex = 26;
            this.grpIntMeshConfig.TabStop = false;
            this.grpIntMeshConfig.Text = "Interior sheets";
            // 
            // cmbIntSheetLaps
            // 
            this.cmbIntSheetLaps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIntSheetLaps.FormattingEnabled = true;
            this.cmbIntSheetLaps.Location = new System.Drawing.Point(5, 43);
            this.cmbIntSheetLaps.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmbIntSheetLaps.Name = "cmbIntSheetLaps";
            this.cmbIntSheetLaps.Size = new System.Drawing.Size(163, 21);
            this.cmbIntSheetLaps.TabIndex = 1;
            // 
            // cmbNumIntSheets
            // 
            this.cmbNumIntSheets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNumIntSheets.FormattingEnabled = true;
            this.cmbNumIntSheets.Location = new System.Drawing.Point(5, 18);
            this.cmbNumIntSheets.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmbNumIntSheets.Name = "cmbNumIntSheets";
            this.cmbNumIntSheets.Size = new System.Drawing.Size(163, 21);
            this.cmbNumIntSheets.TabIndex = 0;
            this.cmbNumIntSheets.SelectedIndexChanged += new System.EventHandler(this.cmbNumIntSheets_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbAdjSteelLayout);
            this.groupBox2.Controls.Add(this.chkBoxUseMemberThickness);
            this.groupBox2.Controls.Add(this.chkLegacyReinf);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.lblBaseReinf);
            this.groupBox2.Controls.Add(this.txtBoxBaseReinf);
            this.groupBox2.Location = new System.Drawing.Point(258, 67);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(173, 132);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Minimum Reinforcement";
            // 
            // chkBoxUseMemberThickness
            // 
            this.chkBoxUseMemberThickness.AutoSize = true;
            this.chkBoxUseMemberThickness.Location = new System.Drawing.Point(9, 68);
            this.chkBoxUseMemberThickness.Name = "chkBoxUseMemberThickness";
            this.chkBoxUseMemberThickness.Size = new System.Drawing.Size(167, 17);
            this.chkBoxUseMemberThickness.TabIndex = 6;
            this.chkBoxUseMemberThickness.Text = "Use Indiv. Member Thickness";
            this.chkBoxUseMemberThickness.UseVisualStyleBackColor = true;
            this.chkBoxUseMemberThickness.Visible = false;
            this.chkBoxUseMemberThickness.CheckedChanged += new System.EventHandler(this.chkBoxUseMemberThickness_CheckedChanged);
            // 
            // chkLegacyReinf
            // 
            this.chkLegacyReinf.AutoSize = true;
            this.chkLegacyReinf.Location = new System.Drawing.Point(9, 45);
            this.chkLegacyReinf.Name = "chkLegacyReinf";
            this.chkLegacyReinf.Size = new System.Drawing.Size(164, 17);
            this.chkLegacyReinf.TabIndex = 5;
            this.chkLegacyReinf.Text = "Maximize Min. Reinforcement";
            this.chkLegacyReinf.UseVisualStyleBackColor = true;
            this.chkLegacyReinf.CheckedChanged += new System.EventHandler(this.chkLegacyReinf_CheckedChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(824, 564);
            this.tabControl1.TabIndex = 13;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.grpCornerBars);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.grpList);
            this.tabPage1.Controls.Add(this.grpMeshProperties);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(816, 538);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Transverse & Longitudinal Reinforcement";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // grpCornerBars
            // 
            this.grpCornerBars.Controls.Add(this.label9);
            this.grpCornerBars.Controls.Add(this.cmbCornerBars);
            this.grpCornerBars.Location = new System.Drawing.Point(7, 147);
            this.grpCornerBars.Name = "grpCornerBars";
            this.grpCornerBars.Size = new System.Drawing.Size(245, 52);
            this.grpCornerBars.TabIndex = 13;
            this.grpCornerBars.TabStop = false;
            this.grpCornerBars.Text = "Corner Bars";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 20);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(45, 13);
            this.label9.TabIndex = 1;
            this.label9.Text = "Include:";
            // 
            // cmbCornerBars
            // 
            this.cmbCornerBars.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCornerBars.FormattingEnabled = true;
            this.cmbCornerBars.Location = new System.Drawing.Point(53, 18);
            this.cmbCornerBars.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmbCornerBars.Name = "cmbCornerBars";
            this.cmbCornerBars.Size = new System.Drawing.Size(187, 21);
            this.cmbCornerBars.TabIndex = 0;
            this.cmbCornerBars.SelectedIndexChanged += new System.EventHandler(this.cmbCornerBars_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.cmbReinfUnits);
            this.groupBox3.Controls.Add(this.cmbReinfType);
            this.groupBox3.Location = new System.Drawing.Point(6, 9);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(427, 50);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Reinforcement Type";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(215, 21);
            this.label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(34, 13);
            this.label13.TabIndex = 5;
            this.label13.Text = "Units:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 21);
            this.label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(34, 13);
            this.label12.TabIndex = 4;
            this.label12.Text = "Type:";
            // 
            // cmbReinfUnits
            // 
            this.cmbReinfUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbReinfUnits.FormattingEnabled = true;
            this.cmbReinfUnits.Location = new System.Drawing.Point(254, 19);
            this.cmbReinfUnits.Name = "cmbReinfUnits";
            this.cmbReinfUnits.Size = new System.Drawing.Size(168, 21);
            this.cmbReinfUnits.TabIndex = 3;
            this.cmbReinfUnits.SelectedIndexChanged += new System.EventHandler(this.cmbReinfUnits_SelectedIndexChanged);
            // 
            // cmbReinfType
            // 
            this.cmbReinfType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbReinfType.DropDownWidth = 223;
            this.cmbReinfType.FormattingEnabled = true;
            this.cmbReinfType.Location = new System.Drawing.Point(46, 19);
            this.cmbReinfType.Name = "cmbReinfType";
            this.cmbReinfType.Size = new System.Drawing.Size(155, 21);
            this.cmbReinfType.TabIndex = 1;
            this.cmbReinfType.SelectedIndexChanged += new System.EventHandler(this.cmbReinfType_SelectedIndexChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.AutoScroll = true;
            this.tabPage2.Controls.Add(this.panel6);

            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(816, 525);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Shear Reinforcement";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.chkIncludeShearSteel);
            this.panel6.Controls.Add(this.grpExtWall);
            this.panel6.Controls.Add(this.grpBottomSlabInteriorCell);
            this.panel6.Controls.Add(this.lblClearSpan);
            this.panel6.Controls.Add(this.grpTopSlabExteriorCell);
            this.panel6.Controls.Add(this.grpTopSlabInteriorCell);
            this.panel6.Controls.Add(this.grpInteriorWall);
            this.panel6.Controls.Add(this.grpBottomSlabExteriorCell);
            this.panel6.Location = new System.Drawing.Point(6, 6);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(804, 781);
            this.panel6.TabIndex = 17;
            // 
            // chkIncludeShearSteel
            // 
            this.chkIncludeShearSteel.AutoSize = true;
            this.chkIncludeShearSteel.Location = new System.Drawing.Point(3, 3);
            this.chkIncludeShearSteel.Name = "chkIncludeShearSteel";
            this.chkIncludeShearSteel.Size = new System.Drawing.Size(119, 17);
            this.chkIncludeShearSteel.TabIndex = 8;
            this.chkIncludeShearSteel.Text = "Include Shear Steel";
            this.chkIncludeShearSteel.UseVisualStyleBackColor = true;
            this.chkIncludeShearSteel.CheckedChanged += new System.EventHandler(this.chkIncludeShearSteel_CheckedChanged);
            // 
            // grpExtWall
            // 
            this.grpExtWall.Controls.Add(this.label10);
            this.grpExtWall.Controls.Add(this.numExtWallZones);
            this.grpExtWall.Controls.Add(this.gridExtWall);
            this.grpExtWall.Location = new System.Drawing.Point(3, 277);
            this.grpExtWall.Name = "grpExtWall";
            this.grpExtWall.Size = new System.Drawing.Size(353, 245);
            this.grpExtWall.TabIndex = 14;
            this.grpExtWall.TabStop = false;
            this.grpExtWall.Text = "Exterior Wall";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 21);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(92, 13);
            this.label10.TabIndex = 2;
            this.label10.Text = "Number of Zones:";
            // 
            // numExtWallZones
            // 
            this.numExtWallZones.Location = new System.Drawing.Point(104, 19);
            this.numExtWallZones.Name = "numExtWallZones";
            this.numExtWallZones.Size = new System.Drawing.Size(50, 20);
            this.numExtWallZones.TabIndex = 1;
            this.numExtWallZones.ValueChanged += new System.EventHandler(this.numExtWallZones_ValueChanged);
            // 
            // gridExtWall
            // 
            this.gridExtWall.EnableSort = true;
            this.gridExtWall.Location = new System.Drawing.Point(6, 45);
            this.gridExtWall.Name = "gridExtWall";
            this.gridExtWall.OptimizeMode = ((SourceGrid.CellOptimizeMode)(SourceGrid.CellOptimizeMode.ForRows));
            this.gridExtWall.SelectionMode = ((SourceGrid.GridSelectionMode)(SourceGrid.GridSelectionMode.Row));
            this.gridExtWall.Size = new System.Drawing.Size(340, 192);
            this.gridExtWall.TabIndex = 0;
            this.gridExtWall.TabStop = true;
            this.gridExtWall.ToolTipText = "";
            // 
            // grpBottomSlabInteriorCell
            // 
            this.grpBottomSlabInteriorCell.Controls.Add(this.label4);
            this.grpBottomSlabInteriorCell.Controls.Add(this.numBottomSlabInteriorCellZones);
            this.grpBottomSlabInteriorCell.Controls.Add(this.gridBottomSlabInteriorCell);
            this.grpBottomSlabInteriorCell.Location = new System.Drawing.Point(362, 531);
            this.grpBottomSlabInteriorCell.Name = "grpBottomSlabInteriorCell";
            this.grpBottomSlabInteriorCell.Size = new System.Drawing.Size(353, 242);
            this.grpBottomSlabInteriorCell.TabIndex = 12;
            this.grpBottomSlabInteriorCell.TabStop = false;
            this.grpBottomSlabInteriorCell.Text = "Bottom Slab Interior Cell";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(92, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Number of Zones:";
            // 
            // numBottomSlabInteriorCellZones
            // 
            this.numBottomSlabInteriorCellZones.Location = new System.Drawing.Point(104, 16);
            this.numBottomSlabInteriorCellZones.Name = "numBottomSlabInteriorCellZones";
            this.numBottomSlabInteriorCellZones.Size = new System.Drawing.Size(50, 20);
            this.numBottomSlabInteriorCellZones.TabIndex = 1;
            this.numBottomSlabInteriorCellZones.ValueChanged += new System.EventHandler(this.numBottomSlabInteriorCellZones_ValueChanged);
            // 
            // gridBottomSlabInteriorCell
            // 
            this.gridBottomSlabInteriorCell.EnableSort = true;
            this.gridBottomSlabInteriorCell.Location = new System.Drawing.Point(6, 44);
            this.gridBottomSlabInteriorCell.Name = "gridBottomSlabInteriorCell";
            this.gridBottomSlabInteriorCell.OptimizeMode = ((SourceGrid.CellOptimizeMode)(SourceGrid.CellOptimizeMode.ForRows));
            this.gridBottomSlabInteriorCell.SelectionMode = ((SourceGrid.GridSelectionMode)(SourceGrid.GridSelectionMode.Row));
            this.gridBottomSlabInteriorCell.Size = new System.Drawing.Size(340, 192);
            this.gridBottomSlabInteriorCell.TabIndex = 0;
            this.gridBottomSlabInteriorCell.TabStop = true;
            this.gridBottomSlabInteriorCell.ToolTipText = "";
            // 
            // lblClearSpan
            // 
            this.lblClearSpan.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblClearSpan.Location = new System.Drawing.Point(362, 3);
            this.lblClearSpan.Name = "lblClearSpan";
            this.lblClearSpan.Size = new System.Drawing.Size(353, 20);
            this.lblClearSpan.TabIndex = 13;
            this.lblClearSpan.Text = "label5";
            this.lblClearSpan.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblClearSpan.Visible = false;
            // 
            // grpTopSlabExteriorCell
            // 
            this.grpTopSlabExteriorCell.Controls.Add(this.label7);
            this.grpTopSlabExteriorCell.Controls.Add(this.numTopSlabExteriorCellZones);
            this.grpTopSlabExteriorCell.Controls.Add(this.gridTopSlabExteriorCell);
            this.grpTopSlabExteriorCell.Location = new System.Drawing.Point(3, 26);
            this.grpTopSlabExteriorCell.Name = "grpTopSlabExteriorCell";
            this.grpTopSlabExteriorCell.Size = new System.Drawing.Size(353, 245);
            this.grpTopSlabExteriorCell.TabIndex = 9;
            this.grpTopSlabExteriorCell.TabStop = false;
            this.grpTopSlabExteriorCell.Text = "Top Slab Exterior Cell";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 21);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(92, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "Number of Zones:";
            // 
            // numTopSlabExteriorCellZones
            // 
            this.numTopSlabExteriorCellZones.Location = new System.Drawing.Point(104, 19);
            this.numTopSlabExteriorCellZones.Name = "numTopSlabExteriorCellZones";
            this.numTopSlabExteriorCellZones.Size = new System.Drawing.Size(50, 20);
            this.numTopSlabExteriorCellZones.TabIndex = 1;
            this.numTopSlabExteriorCellZones.ValueChanged += new System.EventHandler(this.numTopSlabExteriorCellZones_ValueChanged);
            // 
            // gridTopSlabExteriorCell
            // 
            this.gridTopSlabExteriorCell.EnableSort = true;
            this.gridTopSlabExteriorCell.Location = new System.Drawing.Point(6, 45);
            this.gridTopSlabExteriorCell.Name = "gridTopSlabExteriorCell";
            this.gridTopSlabExteriorCell.OptimizeMode = ((SourceGrid.CellOptimizeMode)(SourceGrid.CellOptimizeMode.ForRows));
            this.gridTopSlabExteriorCell.SelectionMode = ((SourceGrid.GridSelectionMode)(SourceGrid.GridSelectionMode.Row));
            this.gridTopSlabExteriorCell.Size = new System.Drawing.Size(340, 192);
            this.gridTopSlabExteriorCell.TabIndex = 0;
            this.gridTopSlabExteriorCell.TabStop = true;
            this.gridTopSlabExteriorCell.ToolTipText = "";
            // 
            // grpTopSlabInteriorCell
            // 
            this.grpTopSlabInteriorCell.Controls.Add(this.label6);
            this.grpTopSlabInteriorCell.Controls.Add(this.numTopSlabInteriorCellZones);
            this.grpTopSlabInteriorCell.Controls.Add(this.gridTopSlabInteriorCell);
            this.grpTopSlabInteriorCell.Location = new System.Drawing.Point(3, 528);
            this.grpTopSlabInteriorCell.Name = "grpTopSlabInteriorCell";
            this.grpTopSlabInteriorCell.Size = new System.Drawing.Size(353, 245);
            this.grpTopSlabInteriorCell.TabIndex = 10;
            this.grpTopSlabInteriorCell.TabStop = false;
            this.grpTopSlabInteriorCell.Text = "Top Slab Interior Cell";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 21);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(92, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Number of Zones:";
            // 
            // numTopSlabInteriorCellZones
            // 
            this.numTopSlabInteriorCellZones.Location = new System.Drawing.Point(104, 19);
            this.numTopSlabInteriorCellZones.Name = "numTopSlabInteriorCellZones";
            this.numTopSlabInteriorCellZones.Size = new System.Drawing.Size(50, 20);
            this.numTopSlabInteriorCellZones.TabIndex = 1;
            this.numTopSlabInteriorCellZones.ValueChanged += new System.EventHandler(this.numTopSlabInteriorCellZones_ValueChanged_1);
            // 
            // gridTopSlabInteriorCell
            // 
            this.gridTopSlabInteriorCell.EnableSort = true;
            this.gridTopSlabInteriorCell.Location = new System.Drawing.Point(6, 45);
            this.gridTopSlabInteriorCell.Name = "gridTopSlabInteriorCell";
            this.gridTopSlabInteriorCell.OptimizeMode = ((SourceGrid.CellOptimizeMode)(SourceGrid.CellOptimizeMode.ForRows));
            this.gridTopSlabInteriorCell.SelectionMode = ((SourceGrid.GridSelectionMode)(SourceGrid.GridSelectionMode.Row));
            this.gridTopSlabInteriorCell.Size = new System.Drawing.Size(340, 192);
            this.gridTopSlabInteriorCell.TabIndex = 0;
            this.gridTopSlabInteriorCell.TabStop = true;
            this.gridTopSlabInteriorCell.ToolTipText = "";
            // 
            // grpInteriorWall
            // 
            this.grpInteriorWall.Controls.Add(this.label11);
            this.grpInteriorWall.Controls.Add(this.numIntWallZones);
            this.grpInteriorWall.Controls.Add(this.gridIntWall);
            this.grpInteriorWall.Location = new System.Drawing.Point(362, 277);
            this.grpInteriorWall.Name = "grpInteriorWall";
            this.grpInteriorWall.Size = new System.Drawing.Size(353, 245);
            this.grpInteriorWall.TabIndex = 15;
            this.grpInteriorWall.TabStop = false;
            this.grpInteriorWall.Text = "InteriorWall";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 21);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(92, 13);
            this.label11.TabIndex = 2;
            this.label11.Text = "Number of Zones:";
            // 
            // numIntWallZones
            // 
            this.numIntWallZones.Location = new System.Drawing.Point(104, 19);
            this.numIntWallZones.Name = "numIntWallZones";
            this.numIntWallZones.Size = new System.Drawing.Size(50, 20);
            this.numIntWallZones.TabIndex = 1;
            this.numIntWallZones.ValueChanged += new System.EventHandler(this.numIntWallZones_ValueChanged);
            // 
            // gridIntWall
            // 
            this.gridIntWall.EnableSort = true;
            this.gridIntWall.Location = new System.Drawing.Point(6, 45);
            this.gridIntWall.Name = "gridIntWall";
            this.gridIntWall.OptimizeMode = ((SourceGrid.CellOptimizeMode)(SourceGrid.CellOptimizeMode.ForRows));
            this.gridIntWall.SelectionMode = ((SourceGrid.GridSelectionMode)(SourceGrid.GridSelectionMode.Row));
            this.gridIntWall.Size = new System.Drawing.Size(340, 192);
            this.gridIntWall.TabIndex = 0;
            this.gridIntWall.TabStop = true;
            this.gridIntWall.ToolTipText = "";
            // 
            // grpBottomSlabExteriorCell
            // 
            this.grpBottomSlabExteriorCell.Controls.Add(this.label5);
            this.grpBottomSlabExteriorCell.Controls.Add(this.numBottomSlabExteriorCellZones);
            this.grpBottomSlabExteriorCell.Controls.Add(this.gridBottomSlabExteriorCell);
            this.grpBottomSlabExteriorCell.Location = new System.Drawing.Point(362, 26);
            this.grpBottomSlabExteriorCell.Name = "grpBottomSlabExteriorCell";
            this.grpBottomSlabExteriorCell.Size = new System.Drawing.Size(353, 245);
            this.grpBottomSlabExteriorCell.TabIndex = 11;
            this.grpBottomSlabExteriorCell.TabStop = false;
            this.grpBottomSlabExteriorCell.Text = "Bottom Slab Exterior Cell";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(92, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Number of Zones:";
            // 
            // numBottomSlabExteriorCellZones
            // 
            this.numBottomSlabExteriorCellZones.Location = new System.Drawing.Point(104, 19);
            this.numBottomSlabExteriorCellZones.Name = "numBottomSlabExteriorCellZones";
            this.numBottomSlabExteriorCellZones.Size = new System.Drawing.Size(50, 20);
            this.numBottomSlabExteriorCellZones.TabIndex = 1;
            this.numBottomSlabExteriorCellZones.ValueChanged += new System.EventHandler(this.numBottomSlabExteriorCellZones_ValueChanged);
            // 
            // gridBottomSlabExteriorCell
            // 
            this.gridBottomSlabExteriorCell.EnableSort = true;
            this.gridBottomSlabExteriorCell.Location = new System.Drawing.Point(6, 47);
            this.gridBottomSlabExteriorCell.Name = "gridBottomSlabExteriorCell";
            this.gridBottomSlabExteriorCell.OptimizeMode = ((SourceGrid.CellOptimizeMode)(SourceGrid.CellOptimizeMode.ForRows));
            this.gridBottomSlabExteriorCell.SelectionMode = ((SourceGrid.GridSelectionMode)(SourceGrid.GridSelectionMode.Row));
            this.gridBottomSlabExteriorCell.Size = new System.Drawing.Size(340, 192);
            this.gridBottomSlabExteriorCell.TabIndex = 0;
            this.gridBottomSlabExteriorCell.TabStop = true;
            this.gridBottomSlabExteriorCell.ToolTipText = "";
            // 
            // cbAdjSteelLayout
            // 
            this.cbAdjSteelLayout.AutoSize = true;
            this.cbAdjSteelLayout.Location = new System.Drawing.Point(9, 91);
            this.cbAdjSteelLayout.Name = "cbAdjSteelLayout";
            this.cbAdjSteelLayout.Size = new System.Drawing.Size(155, 17);
            this.cbAdjSteelLayout.TabIndex = 7;
            this.cbAdjSteelLayout.Text = "Adj. Small Box Steel Layout";
            this.cbAdjSteelLayout.UseVisualStyleBackColor = true;
            this.cbAdjSteelLayout.CheckedChanged += new System.EventHandler(this.cbAdjSteelLayout_CheckedChanged);
            // 
            // frmReinforcement
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(844, 616);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReinforcement";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Reinforcement";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmReinforcement_HelpButtonClicked);
            this.Load += new System.EventHandler(this.frmReinforcement_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmReinforcement_Paint);
            this.grpList.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grpMeshProperties.ResumeLayout(false);
            this.grpMeshProperties.PerformLayout();
            this.grpExtMeshConfig.ResumeLayout(false);
            this.grpIntMeshConfig.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.grpCornerBars.ResumeLayout(false);
            this.grpCornerBars.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.grpExtWall.ResumeLayout(false);
            this.grpExtWall.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numExtWallZones)).EndInit();
            this.grpBottomSlabInteriorCell.ResumeLayout(false);
            this.grpBottomSlabInteriorCell.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBottomSlabInteriorCellZones)).EndInit();
            this.grpTopSlabExteriorCell.ResumeLayout(false);
            this.grpTopSlabExteriorCell.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTopSlabExteriorCellZones)).EndInit();
            this.grpTopSlabInteriorCell.ResumeLayout(false);
            this.grpTopSlabInteriorCell.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTopSlabInteriorCellZones)).EndInit();
            this.grpInteriorWall.ResumeLayout(false);
            this.grpInteriorWall.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numIntWallZones)).EndInit();
            this.grpBottomSlabExteriorCell.ResumeLayout(false);
            this.grpBottomSlabExteriorCell.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBottomSlabExteriorCellZones)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private SourceGrid.Grid gridReinforcement;
        private System.Windows.Forms.GroupBox grpList;
        private System.Windows.Forms.Label lblBaseReinf;
        private System.Windows.Forms.CheckBox chkLegacyReinf;
        private System.Windows.Forms.TextBox txtBoxBaseReinf;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbMeshType;
        private System.Windows.Forms.CheckBox chkUserDefinedLongitudinalSteel;
        private System.Windows.Forms.GroupBox grpMeshProperties;
        private System.Windows.Forms.ComboBox cmbOptimization;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox grpExtMeshConfig;
        private System.Windows.Forms.GroupBox grpIntMeshConfig;
        private System.Windows.Forms.ComboBox cmbNumIntSheets;
        private System.Windows.Forms.ComboBox cmbExtSheetLaps;
        private System.Windows.Forms.ComboBox cmbNumExtSheets;
        private System.Windows.Forms.ComboBox cmbIntSheetLaps;
        private System.Windows.Forms.ComboBox cmbLongitudinalSteel;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtMaxCrossWireSpacing;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox grpCornerBars;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cmbCornerBars;
        private System.Windows.Forms.CheckBox chkBoxUseMemberThickness;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox cmbReinfType;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cmbReinfUnits;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.GroupBox grpExtWall;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown numExtWallZones;
        private SourceGrid.Grid gridExtWall;
        private System.Windows.Forms.GroupBox grpBottomSlabInteriorCell;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numBottomSlabInteriorCellZones;
        private SourceGrid.Grid gridBottomSlabInteriorCell;
        private System.Windows.Forms.Label lblClearSpan;
        private System.Windows.Forms.GroupBox grpTopSlabExteriorCell;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numTopSlabExteriorCellZones;
        private SourceGrid.Grid gridTopSlabExteriorCell;
        private System.Windows.Forms.GroupBox grpTopSlabInteriorCell;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numTopSlabInteriorCellZones;
        private SourceGrid.Grid gridTopSlabInteriorCell;
        private System.Windows.Forms.GroupBox grpInteriorWall;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown numIntWallZones;
        private SourceGrid.Grid gridIntWall;
        private System.Windows.Forms.GroupBox grpBottomSlabExteriorCell;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numBottomSlabExteriorCellZones;
        private SourceGrid.Grid gridBottomSlabExteriorCell;
        private System.Windows.Forms.CheckBox chkIncludeShearSteel;
        private System.Windows.Forms.CheckBox cbAdjSteelLayout;
    }
}

namespace SolmeVan
{
    partial class frmMovingLoads
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMovingLoads));
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.Btn_LoadConfig = new System.Windows.Forms.Button();
            this.Btn_SaveConfig = new System.Windows.Forms.Button();
            this.AnalysisTruckList = new System.Windows.Forms.CheckedListBox();
            this.Btn_Properties = new System.Windows.Forms.Button();
            this.Btn_Delete = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.VehicleDesignAndRatingParams = new System.Windows.Forms.GroupBox();
            this.txtMPF = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.chkOverrideMPF = new System.Windows.Forms.CheckBox();
            this.txtDLA = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cmbDLA = new System.Windows.Forms.ComboBox();
            this.lblDLA = new System.Windows.Forms.Label();
            this.cmbDesignLoadCombo = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtOpLoadFactor = new System.Windows.Forms.TextBox();
            this.lblRatingLoadFactor2 = new System.Windows.Forms.Label();
            this.txtInvFactor = new System.Windows.Forms.TextBox();
            this.lblLoadRatingFactor1 = new System.Windows.Forms.Label();
            this.lblLoadRating = new System.Windows.Forms.Label();
            this.cmbVehicleType = new System.Windows.Forms.ComboBox();
            this.lblVehicleType = new System.Windows.Forms.Label();
            this.Btn_AddNewTruck = new System.Windows.Forms.Button();
            this.numMaxNumberOfLanes = new System.Windows.Forms.NumericUpDown();
            this.chkIncludeLaneLoad = new System.Windows.Forms.CheckBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbNumLanes = new System.Windows.Forms.ComboBox();
            this.lblNumLanes = new System.Windows.Forms.Label();
            this.cmbTrafficDirection = new System.Windows.Forms.ComboBox();
            this.txtTrafficDirction = new System.Windows.Forms.Label();
            this.btnApply = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.VehicleDesignAndRatingParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxNumberOfLanes)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(452, 384);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(290, 384);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 1;
            this.button2.Text = "Recalculate";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Btn_LoadConfig
            // 
            this.Btn_LoadConfig.Location = new System.Drawing.Point(6, 211);
            this.Btn_LoadConfig.Name = "Btn_LoadConfig";
            this.Btn_LoadConfig.Size = new System.Drawing.Size(128, 23);
            this.Btn_LoadConfig.TabIndex = 2;
            this.Btn_LoadConfig.Text = "Load Configuration";
            this.Btn_LoadConfig.UseVisualStyleBackColor = true;
            this.Btn_LoadConfig.Click += new System.EventHandler(this.button3_Click);
            // 
            // Btn_SaveConfig
            // 
            this.Btn_SaveConfig.Location = new System.Drawing.Point(140, 211);
            this.Btn_SaveConfig.Name = "Btn_SaveConfig";
            this.Btn_SaveConfig.Size = new System.Drawing.Size(128, 23);
            this.Btn_SaveConfig.TabIndex = 3;
            this.Btn_SaveConfig.Text = "Save Configuration";
            this.Btn_SaveConfig.UseVisualStyleBackColor = true;
            this.Btn_SaveConfig.Click += new System.EventHandler(this.button4_Click);
            // 
            // AnalysisTruckList
            // 
            this.AnalysisTruckList.CheckOnClick = true;
            this.AnalysisTruckList.FormattingEnabled = true;
            this.AnalysisTruckList.Location = new System.Drawing.Point(6, 77);
            this.AnalysisTruckList.Name = "AnalysisTruckList";
            this.AnalysisTruckList.Size = new System.Drawing.Size(128, 109);
            this.AnalysisTruckList.TabIndex = 4;
            this.AnalysisTruckList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
            this.AnalysisTruckList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkedListBox1_MouseClick);
            this.AnalysisTruckList.SelectedIndexChanged += new System.EventHandler(this.checkedListBox1_SelectedIndexChanged);
            // 
            // Btn_Properties
            // 
            this.Btn_Properties.Location = new System.Drawing.Point(6, 48);
            this.Btn_Properties.Name = "Btn_Properties";
            this.Btn_Properties.Size = new System.Drawing.Size(63, 23);
            this.Btn_Properties.TabIndex = 5;
            this.Btn_Properties.Text = "Properties";
            this.Btn_Properties.UseVisualStyleBackColor = true;
            this.Btn_Properties.Click += new System.EventHandler(this.button5_Click);
            // 
            // Btn_Delete
            // 
            this.Btn_Delete.Enabled = false;
            this.Btn_Delete.Location = new System.Drawing.Point(75, 48);
            this.Btn_Delete.Name = "Btn_Delete";
            this.Btn_Delete.Size = new System.Drawing.Size(59, 23);
            this.Btn_Delete.TabIndex = 6;
            this.Btn_Delete.Text = "Delete";
            this.Btn_Delete.UseVisualStyleBackColor = true;
            this.Btn_Delete.Click += new System.EventHandler(this.button6_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.VehicleDesignAndRatingParams);
            this.groupBox1.Controls.Add(this.Btn_Delete);
            this.groupBox1.Controls.Add(this.Btn_SaveConfig);
            this.groupBox1.Controls.Add(this.Btn_AddNewTruck);
            this.groupBox1.Controls.Add(this.AnalysisTruckList);
            this.groupBox1.Controls.Add(this.Btn_LoadConfig);
            this.groupBox1.Controls.Add(this.Btn_Properties);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(515, 246);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Moving Truck Loads";
            // 
            // VehicleDesignAndRatingParams
            // 
            this.VehicleDesignAndRatingParams.Controls.Add(this.txtMPF);
            this.VehicleDesignAndRatingParams.Controls.Add(this.label9);
            this.VehicleDesignAndRatingParams.Controls.Add(this.chkOverrideMPF);
            this.VehicleDesignAndRatingParams.Controls.Add(this.txtDLA);
            this.VehicleDesignAndRatingParams.Controls.Add(this.label8);
            this.VehicleDesignAndRatingParams.Controls.Add(this.cmbDLA);
            this.VehicleDesignAndRatingParams.Controls.Add(this.lblDLA);
            this.VehicleDesignAndRatingParams.Controls.Add(this.cmbDesignLoadCombo);
            this.VehicleDesignAndRatingParams.Controls.Add(this.label4);
            this.VehicleDesignAndRatingParams.Controls.Add(this.txtOpLoadFactor);
            this.VehicleDesignAndRatingParams.Controls.Add(this.lblRatingLoadFactor2);
            this.VehicleDesignAndRatingParams.Controls.Add(this.txtInvFactor);
            this.VehicleDesignAndRatingParams.Controls.Add(this.lblLoadRatingFactor1);
            this.VehicleDesignAndRatingParams.Controls.Add(this.lblLoadRating);
            this.VehicleDesignAndRatingParams.Controls.Add(this.cmbVehicleType);
            this.VehicleDesignAndRatingParams.Controls.Add(this.lblVehicleType);
            this.VehicleDesignAndRatingParams.Enabled = false;
            this.VehicleDesignAndRatingParams.Location = new System.Drawing.Point(150, 19);
            this.VehicleDesignAndRatingParams.Name = "VehicleDesignAndRatingParams";
            this.VehicleDesignAndRatingParams.Size = new System.Drawing.Size(352, 186);
            this.VehicleDesignAndRatingParams.TabIndex = 7;
            this.VehicleDesignAndRatingParams.TabStop = false;
            this.VehicleDesignAndRatingParams.Text = "Vehicle Design and Rating Parameters";
            this.VehicleDesignAndRatingParams.Enter += new System.EventHandler(this.VehicleDesignAndRatingParams_Enter);
            // 
            // txtMPF
            // 
            this.txtMPF.Location = new System.Drawing.Point(268, 145);
            this.txtMPF.Name = "txtMPF";
            this.txtMPF.Size = new System.Drawing.Size(76, 20);
            this.txtMPF.TabIndex = 13;
            this.txtMPF.TextChanged += new System.EventHandler(this.txtMPF_TextChanged);
            this.txtMPF.Enter += new System.EventHandler(this.txtMPF_Enter);
            this.txtMPF.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMPF_KeyPress);
            this.txtMPF.Leave += new System.EventHandler(this.txtMPF_Leave);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(5, 147);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(32, 13);
            this.label9.TabIndex = 13;
            this.label9.Text = "MPF:";
            // 
            // chkOverrideMPF
            // 
            this.chkOverrideMPF.AutoSize = true;
            this.chkOverrideMPF.Location = new System.Drawing.Point(144, 146);
            this.chkOverrideMPF.Name = "chkOverrideMPF";
            this.chkOverrideMPF.Size = new System.Drawing.Size(91, 17);
            this.chkOverrideMPF.TabIndex = 12;
            this.chkOverrideMPF.Text = "Override MPF";
            this.chkOverrideMPF.UseVisualStyleBackColor = true;
            this.chkOverrideMPF.CheckedChanged += new System.EventHandler(this.chkOverrideMPF_CheckedChanged);
            // 
            // txtDLA
            // 
            this.txtDLA.Location = new System.Drawing.Point(268, 117);
            this.txtDLA.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtDLA.Name = "txtDLA";
            this.txtDLA.Size = new System.Drawing.Size(76, 20);
            this.txtDLA.TabIndex = 12;
            this.txtDLA.Leave += new System.EventHandler(this.txtDLA_Leave);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(246, 117);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(18, 13);
            this.label8.TabIndex = 11;
            this.label8.Text = "%:";
            // 
            // cmbDLA
            // 
            this.cmbDLA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDLA.FormattingEnabled = true;
            this.cmbDLA.Location = new System.Drawing.Point(144, 115);
            this.cmbDLA.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmbDLA.Name = "cmbDLA";
            this.cmbDLA.Size = new System.Drawing.Size(98, 21);
            this.cmbDLA.TabIndex = 10;
            this.cmbDLA.SelectedIndexChanged += new System.EventHandler(this.cmbDLA_SelectedIndexChanged);
            // 
            // lblDLA
            // 
            this.lblDLA.AutoSize = true;
            this.lblDLA.Location = new System.Drawing.Point(5, 117);
            this.lblDLA.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDLA.Name = "lblDLA";
            this.lblDLA.Size = new System.Drawing.Size(74, 13);
            this.lblDLA.TabIndex = 9;
            this.lblDLA.Text = "DLA / Impact:";
            // 
            // cmbDesignLoadCombo
            // 
            this.cmbDesignLoadCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDesignLoadCombo.FormattingEnabled = true;
            this.cmbDesignLoadCombo.Location = new System.Drawing.Point(144, 84);
            this.cmbDesignLoadCombo.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmbDesignLoadCombo.Name = "cmbDesignLoadCombo";
            this.cmbDesignLoadCombo.Size = new System.Drawing.Size(200, 21);
            this.cmbDesignLoadCombo.TabIndex = 8;
            this.cmbDesignLoadCombo.SelectedIndexChanged += new System.EventHandler(this.cmbDesignLoadCombo_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 87);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(131, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Design Load Combination:";
            // 
            // txtOpLoadFactor
            // 
            this.txtOpLoadFactor.Location = new System.Drawing.Point(268, 56);
            this.txtOpLoadFactor.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtOpLoadFactor.Name = "txtOpLoadFactor";
            this.txtOpLoadFactor.Size = new System.Drawing.Size(76, 20);
            this.txtOpLoadFactor.TabIndex = 6;
            this.txtOpLoadFactor.Leave += new System.EventHandler(this.txtOpLoadFactor_Leave);
            // 
            // lblRatingLoadFactor2
            // 
            this.lblRatingLoadFactor2.AutoSize = true;
            this.lblRatingLoadFactor2.Location = new System.Drawing.Point(228, 58);
            this.lblRatingLoadFactor2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblRatingLoadFactor2.Name = "lblRatingLoadFactor2";
            this.lblRatingLoadFactor2.Size = new System.Drawing.Size(36, 13);
            this.lblRatingLoadFactor2.TabIndex = 5;
            this.lblRatingLoadFactor2.Text = "Oper.:";
            // 
            // txtInvFactor
            // 
            this.txtInvFactor.Location = new System.Drawing.Point(144, 56);
            this.txtInvFactor.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtInvFactor.Name = "txtInvFactor";
            this.txtInvFactor.Size = new System.Drawing.Size(76, 20);
            this.txtInvFactor.TabIndex = 4;
            this.txtInvFactor.Leave += new System.EventHandler(this.txtInvFactor_Leave);
            // 
            // lblLoadRatingFactor1
            // 
            this.lblLoadRatingFactor1.AutoSize = true;
            this.lblLoadRatingFactor1.Location = new System.Drawing.Point(115, 58);
            this.lblLoadRatingFactor1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblLoadRatingFactor1.Name = "lblLoadRatingFactor1";
            this.lblLoadRatingFactor1.Size = new System.Drawing.Size(28, 13);
            this.lblLoadRatingFactor1.TabIndex = 3;
            this.lblLoadRatingFactor1.Text = "Inv.:";
            // 
            // lblLoadRating
            // 
            this.lblLoadRating.AutoSize = true;
            this.lblLoadRating.Location = new System.Drawing.Point(5, 58);
            this.lblLoadRating.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblLoadRating.Name = "lblLoadRating";
            this.lblLoadRating.Size = new System.Drawing.Size(106, 13);
            this.lblLoadRating.TabIndex = 2;
            this.lblLoadRating.Text = "Load Rating Factors:";
            // 
            // cmbVehicleType
            // 
            this.cmbVehicleType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVehicleType.FormattingEnabled = true;
            this.cmbVehicleType.Location = new System.Drawing.Point(144, 27);
            this.cmbVehicleType.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmbVehicleType.Name = "cmbVehicleType";
            this.cmbVehicleType.Size = new System.Drawing.Size(200, 21);
            this.cmbVehicleType.TabIndex = 1;
            this.cmbVehicleType.SelectedIndexChanged += new System.EventHandler(this.cmbVehicleType_SelectedIndexChanged);
            // 
            // lblVehicleType
            // 
            this.lblVehicleType.AutoSize = true;
            this.lblVehicleType.Location = new System.Drawing.Point(5, 29);
            this.lblVehicleType.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblVehicleType.Name = "lblVehicleType";
            this.lblVehicleType.Size = new System.Drawing.Size(72, 13);
            this.lblVehicleType.TabIndex = 0;
            this.lblVehicleType.Text = "Vehicle Type:";
            // 
            // Btn_AddNewTruck
            // 
            this.Btn_AddNewTruck.Location = new System.Drawing.Point(6, 19);
            this.Btn_AddNewTruck.Name = "Btn_AddNewTruck";
            this.Btn_AddNewTruck.Size = new System.Drawing.Size(128, 23);
            this.Btn_AddNewTruck.TabIndex = 6;
            this.Btn_AddNewTruck.Text = "Add Truck To Analysis";
            this.Btn_AddNewTruck.UseVisualStyleBackColor = true;
            this.Btn_AddNewTruck.Click += new System.EventHandler(this.button7_Click);
            // 
            // numMaxNumberOfLanes
            // 
            this.numMaxNumberOfLanes.Location = new System.Drawing.Point(277, 81);
            this.numMaxNumberOfLanes.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.numMaxNumberOfLanes.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMaxNumberOfLanes.Name = "numMaxNumberOfLanes";
            this.numMaxNumberOfLanes.Size = new System.Drawing.Size(46, 20);
            this.numMaxNumberOfLanes.TabIndex = 6;
            this.numMaxNumberOfLanes.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMaxNumberOfLanes.ValueChanged += new System.EventHandler(this.numMaxNumberOfLanes_ValueChanged);
            // 
            // chkIncludeLaneLoad
            // 
            this.chkIncludeLaneLoad.AutoSize = true;
            this.chkIncludeLaneLoad.Location = new System.Drawing.Point(9, 28);
            this.chkIncludeLaneLoad.Name = "chkIncludeLaneLoad";
            this.chkIncludeLaneLoad.Size = new System.Drawing.Size(115, 17);
            this.chkIncludeLaneLoad.TabIndex = 11;
            this.chkIncludeLaneLoad.Text = "Include Lane Load";
            this.chkIncludeLaneLoad.UseVisualStyleBackColor = true;
            this.chkIncludeLaneLoad.CheckedChanged += new System.EventHandler(this.chkIncludeLaneLoad_CheckedChanged);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.numMaxNumberOfLanes);
            this.groupBox2.Controls.Add(this.cmbNumLanes);
            this.groupBox2.Controls.Add(this.lblNumLanes);
            this.groupBox2.Controls.Add(this.chkIncludeLaneLoad);
            this.groupBox2.Controls.Add(this.cmbTrafficDirection);
            this.groupBox2.Controls.Add(this.txtTrafficDirction);
            this.groupBox2.Location = new System.Drawing.Point(9, 264);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBox2.Size = new System.Drawing.Size(518, 114);
            this.groupBox2.TabIndex = 15;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Moving Load Analysis Options";
            // 
            // cmbNumLanes
            // 
            this.cmbNumLanes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNumLanes.FormattingEnabled = true;
            this.cmbNumLanes.Location = new System.Drawing.Point(127, 80);
            this.cmbNumLanes.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmbNumLanes.Name = "cmbNumLanes";
            this.cmbNumLanes.Size = new System.Drawing.Size(146, 21);
            this.cmbNumLanes.TabIndex = 13;
            this.cmbNumLanes.SelectedIndexChanged += new System.EventHandler(this.cmbNumLanes_SelectedIndexChanged);
            // 
            // lblNumLanes
            // 
            this.lblNumLanes.AutoSize = true;
            this.lblNumLanes.Location = new System.Drawing.Point(7, 83);
            this.lblNumLanes.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblNumLanes.Name = "lblNumLanes";
            this.lblNumLanes.Size = new System.Drawing.Size(117, 13);
            this.lblNumLanes.TabIndex = 12;
            this.lblNumLanes.Text = "Max. Number of Lanes:";
            // 
            // cmbTrafficDirection
            // 
            this.cmbTrafficDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTrafficDirection.FormattingEnabled = true;
            this.cmbTrafficDirection.Location = new System.Drawing.Point(127, 51);
            this.cmbTrafficDirection.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmbTrafficDirection.Name = "cmbTrafficDirection";
            this.cmbTrafficDirection.Size = new System.Drawing.Size(146, 21);
            this.cmbTrafficDirection.TabIndex = 1;
            this.cmbTrafficDirection.SelectedIndexChanged += new System.EventHandler(this.cmbTrafficDirection_SelectedIndexChanged);
            // 
            // txtTrafficDirction
            // 
            this.txtTrafficDirction.AutoSize = true;
            this.txtTrafficDirction.Location = new System.Drawing.Point(7, 54);
            this.txtTrafficDirction.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.txtTrafficDirction.Name = "txtTrafficDirction";
            this.txtTrafficDirction.Size = new System.Drawing.Size(85, 13);
            this.txtTrafficDirction.TabIndex = 0;
            this.txtTrafficDirction.Text = "Traffic Direction:";
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(371, 384);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 16;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // frmMovingLoads
            // 
            this.AcceptButton = this.button2;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(537, 418);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMovingLoads";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Moving Loads";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmMovingLoads_HelpButtonClicked);
            this.groupBox1.ResumeLayout(false);
            this.VehicleDesignAndRatingParams.ResumeLayout(false);
            this.VehicleDesignAndRatingParams.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxNumberOfLanes)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Collections.Generic.List<Evvivex.CTruck> TruckList_Cancel = new System.Collections.Generic.List<Evvivex.CTruck>();
        public Evvivex.TruckLibrary Trucks;
        public CulvertProject culvertData;
        
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button Btn_LoadConfig;
        private System.Windows.Forms.Button Btn_SaveConfig;
        private System.Windows.Forms.CheckedListBox AnalysisTruckList;
        private System.Windows.Forms.Button Btn_Properties;
        private System.Windows.Forms.Button Btn_Delete;
        private System.Windows.Forms.GroupBox groupBox1;
        public bool EditMode = false;
        private System.Windows.Forms.Button Btn_AddNewTruck;
        private System.Windows.Forms.GroupBox VehicleDesignAndRatingParams;
        private System.Windows.Forms.NumericUpDown numMaxNumberOfLanes;
        private System.Windows.Forms.CheckBox chkIncludeLaneLoad;
        private System.Windows.Forms.CheckBox chkOverrideMPF;
        private System.Windows.Forms.TextBox txtMPF;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cmbDLA;
        private System.Windows.Forms.Label lblDLA;
        private System.Windows.Forms.ComboBox cmbDesignLoadCombo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtOpLoadFactor;
        private System.Windows.Forms.Label lblRatingLoadFactor2;
        private System.Windows.Forms.TextBox txtInvFactor;
        private System.Windows.Forms.Label lblLoadRatingFactor1;
        private System.Windows.Forms.Label lblLoadRating;
        private System.Windows.Forms.ComboBox cmbVehicleType;
        private System.Windows.Forms.Label lblVehicleType;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtDLA;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox cmbNumLanes;
        private System.Windows.Forms.Label lblNumLanes;
        private System.Windows.Forms.ComboBox cmbTrafficDirection;
        private System.Windows.Forms.Label txtTrafficDirction;
        private System.Windows.Forms.Button btnApply;
    }
}

namespace SolmeVan
{
    partial class frmResultsGrid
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmResultsGrid));
            this.btnClose = new System.Windows.Forms.Button();
            this.gridResults = new SourceGrid.Grid();
            this.cmbFillDepth = new System.Windows.Forms.ComboBox();
            this.lblFillDepth = new System.Windows.Forms.Label();
            this.cmbMember = new System.Windows.Forms.ComboBox();
            this.lblMember = new System.Windows.Forms.Label();
            this.cmbLoadType = new System.Windows.Forms.ComboBox();
            this.lblLoadType = new System.Windows.Forms.Label();
            this.cmbTruck = new System.Windows.Forms.ComboBox();
            this.lblTruck = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(856, 372);
            this.btnClose.Margin = new System.Windows.Forms.Padding(4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 31);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // gridResults
            // 
            this.gridResults.ClipboardMode = SourceGrid.ClipboardMode.All;
            this.gridResults.EnableSort = true;
            this.gridResults.Location = new System.Drawing.Point(16, 64);
            this.gridResults.Margin = new System.Windows.Forms.Padding(4);
            this.gridResults.Name = "gridResults";
            this.gridResults.OptimizeMode = SourceGrid.CellOptimizeMode.ForColumns;
            this.gridResults.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.gridResults.Size = new System.Drawing.Size(939, 300);
            this.gridResults.TabIndex = 1;
            this.gridResults.TabStop = true;
            this.gridResults.ToolTipText = "";
            // 
            // cmbFillDepth
            // 
            this.cmbFillDepth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFillDepth.FormattingEnabled = true;
            this.cmbFillDepth.Location = new System.Drawing.Point(16, 31);
            this.cmbFillDepth.Margin = new System.Windows.Forms.Padding(4);
            this.cmbFillDepth.Name = "cmbFillDepth";
            this.cmbFillDepth.Size = new System.Drawing.Size(99, 24);
            this.cmbFillDepth.TabIndex = 2;
            this.cmbFillDepth.SelectedIndexChanged += new System.EventHandler(this.cmbFillDepth_SelectedIndexChanged);
            // 
            // lblFillDepth
            // 
            this.lblFillDepth.AutoSize = true;
            this.lblFillDepth.Location = new System.Drawing.Point(16, 11);
            this.lblFillDepth.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFillDepth.Name = "lblFillDepth";
            this.lblFillDepth.Size = new System.Drawing.Size(87, 17);
            this.lblFillDepth.TabIndex = 3;
            this.lblFillDepth.Text = "Fill Depth, ft:";
            // 
            // cmbMember
            // 
            this.cmbMember.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMember.FormattingEnabled = true;
            this.cmbMember.Location = new System.Drawing.Point(420, 31);
            this.cmbMember.Margin = new System.Windows.Forms.Padding(4);
            this.cmbMember.Name = "cmbMember";
            this.cmbMember.Size = new System.Drawing.Size(269, 24);
            this.cmbMember.TabIndex = 4;
            this.cmbMember.SelectedIndexChanged += new System.EventHandler(this.cmbMember_SelectedIndexChanged);
            // 
            // lblMember
            // 
            this.lblMember.AutoSize = true;
            this.lblMember.Location = new System.Drawing.Point(416, 11);
            this.lblMember.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMember.Name = "lblMember";
            this.lblMember.Size = new System.Drawing.Size(63, 17);
            this.lblMember.TabIndex = 5;
            this.lblMember.Text = "Member:";
            // 
            // cmbLoadType
            // 
            this.cmbLoadType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLoadType.FormattingEnabled = true;
            this.cmbLoadType.Location = new System.Drawing.Point(699, 31);
            this.cmbLoadType.Margin = new System.Windows.Forms.Padding(4);
            this.cmbLoadType.Name = "cmbLoadType";
            this.cmbLoadType.Size = new System.Drawing.Size(255, 24);
            this.cmbLoadType.TabIndex = 6;
            this.cmbLoadType.SelectedIndexChanged += new System.EventHandler(this.cmbLoadType_SelectedIndexChanged);
            // 
            // lblLoadType
            // 
            this.lblLoadType.AutoSize = true;
            this.lblLoadType.Location = new System.Drawing.Point(695, 11);
            this.lblLoadType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLoadType.Name = "lblLoadType";
            this.lblLoadType.Size = new System.Drawing.Size(80, 17);
            this.lblLoadType.TabIndex = 7;
            this.lblLoadType.Text = "Load Type:";
            // 
            // cmbTruck
            // 
            this.cmbTruck.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTruck.FormattingEnabled = true;
            this.cmbTruck.Location = new System.Drawing.Point(124, 31);
            this.cmbTruck.Margin = new System.Windows.Forms.Padding(4);
            this.cmbTruck.Name = "cmbTruck";
            this.cmbTruck.Size = new System.Drawing.Size(287, 24);
            this.cmbTruck.TabIndex = 8;
            this.cmbTruck.SelectedIndexChanged += new System.EventHandler(this.cmbTruck_SelectedIndexChanged);
            // 
            // lblTruck
            // 
            this.lblTruck.AutoSize = true;
            this.lblTruck.Location = new System.Drawing.Point(120, 11);
            this.lblTruck.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTruck.Name = "lblTruck";
            this.lblTruck.Size = new System.Drawing.Size(48, 17);
            this.lblTruck.TabIndex = 9;
            this.lblTruck.Text = "Truck:";
            // 
            // frmResultsGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(972, 418);
            this.Controls.Add(this.lblTruck);
            this.Controls.Add(this.cmbTruck);
            this.Controls.Add(this.lblLoadType);
            this.Controls.Add(this.cmbLoadType);
            this.Controls.Add(this.lblMember);
            this.Controls.Add(this.cmbMember);
            this.Controls.Add(this.lblFillDepth);
            this.Controls.Add(this.cmbFillDepth);
            this.Controls.Add(this.gridResults);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmResultsGrid";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Results Grid";
            this.Load += new System.EventHandler(this.frmResultsGrid_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnClose;
        private SourceGrid.Grid gridResults;
        private System.Windows.Forms.ComboBox cmbFillDepth;
        private System.Windows.Forms.Label lblFillDepth;
        private System.Windows.Forms.ComboBox cmbMember;
        private System.Windows.Forms.Label lblMember;
        private System.Windows.Forms.ComboBox cmbLoadType;
        private System.Windows.Forms.Label lblLoadType;
        private System.Windows.Forms.ComboBox cmbTruck;
        private System.Windows.Forms.Label lblTruck;




        
    }
}

/*
 * Shows a dialog that copies the shear, moment, P-M diagram and load factor values of a
 * CulvertProject into text boxes formatted to three decimals, lets the user edit them, and writes
 * them back as floats. Most boxes have KeyPress, Enter and Leave handlers that pass input through
 * CTextEdit helpers. Those handlers then color the text blue when it differs from the stored value
 * and black when it matches. The project must be assigned through CulvertDataObject before the
 * form loads, because the Load handler reads it. OK (labelled Recalculate) and Apply both save
 * every field and close, returning OK or Ignore, while Cancel closes without saving.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Diagnostics;
using TextEdit;

namespace SolmeVan
{
	public class frmLoadAndResistanceFactorsSTND : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox grpLoadFactors;
		private System.Windows.Forms.TextBox txtLoadFactorsBetaD;
		private System.Windows.Forms.TextBox txtLoadFactorsGamma;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.TextBox txtBetaLGroupI;
		private System.Windows.Forms.TextBox txtBetaLGroupIB;
		private System.Windows.Forms.GroupBox grpResistanceFactors;
		private System.Windows.Forms.TextBox txtPMDiagramInteriorWall;
		private System.Windows.Forms.TextBox txtPMDiagramExteriorWall;
		private System.Windows.Forms.TextBox txtPMDiagramSlabs;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.TextBox txtMoment;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.TextBox txtShear;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnApply;

		/// <summary>
		/// Holds the project being edited. The default instance is replaced when a caller assigns
		/// CulvertDataObject, and SaveAllValues writes the edited values into whatever instance is
		/// held here at that moment.
		/// </summary>
		private SolmeVan.CulvertProject m_oCulvertData = new CulvertProject();
		private System.Windows.Forms.TextBox txtLoadFactorsBeta1A;
        private System.Windows.Forms.Label lblBeta1A;

		private System.ComponentModel.IContainer components = null;

		public frmLoadAndResistanceFactorsSTND()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Get and set both work on m_oCulvertData. Assign it before the form is shown so the Load
		/// handler displays the intended project rather than the default one.
		/// </summary>
		public SolmeVan.CulvertProject CulvertDataObject
		{
			get { return m_oCulvertData; }
			set { m_oCulvertData = value; }
		}

		/// <summary>
		/// Runs on the form's Load event. Each value is shown with the "f3" format, e.g. a stored
		/// 0.9 appears as "0.900". These strings are what the color checks in the Enter and Leave
		/// handlers later compare against the stored values.
		/// </summary>
		private void frmLoadAndResistanceFactorsSTND_Load(object sender, System.EventArgs e)
		{
			this.txtShear.Text = m_oCulvertData.ResistanceFactorShear.ToString("f3");
			this.txtMoment.Text = m_oCulvertData.ResistanceFactorMoment.ToString("f3");

			this.txtPMDiagramSlabs.Text = this.m_oCulvertData.PMDiagramSlabs.ToString("f3");
			this.txtPMDiagramExteriorWall.Text = this.m_oCulvertData.PMDiagramExteriorWalls.ToString("f3");
			this.txtPMDiagramInteriorWall.Text = this.m_oCulvertData.PMDiagramInteriorWalls.ToString("f3");

			this.txtLoadFactorsBetaD.Text = this.m_oCulvertData.LoadFactorBetaD.ToString("f3");
            // The box named txtLoadFactorsBeta1A shows and saves LoadFactorGamma1A, matching the
            // "Gamam-1A" label beside it.
            this.txtLoadFactorsBeta1A.Text = this.m_oCulvertData.LoadFactorGamma1A.ToString("f3");
            this.txtLoadFactorsGamma.Text = this.m_oCulvertData.LoadFactorGamma.ToString("f3");
			this.txtBetaLGroupI.Text = this.m_oCulvertData.LoadFactorBetaLGroupI.ToString("f3");
			this.txtBetaLGroupIB.Text = this.m_oCulvertData.LoadFactorBetaLGroupIB.ToString("f3");

            // The Gamma-1A box and its label are enabled only when the project uses the AREMA
            // specification. The value is still loaded above and still saved by SaveAllValues
            // either way.
            bool bShow = this.m_oCulvertData.IsSpecificationAREMA();
            this.lblBeta1A.Enabled = bShow;
            this.txtLoadFactorsBeta1A.Enabled = bShow;
        }

		/// <summary>
		/// Saves before closing, so the caller sees the new values when ShowDialog returns
		/// DialogResult.OK.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			SaveAllValues();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void SaveAllValues()
		{
			this.m_oCulvertData.ResistanceFactorShear = (float)System.Convert.ToDouble((this.txtShear.Text));
			this.m_oCulvertData.ResistanceFactorMoment = (float)System.Convert.ToDouble((this.txtMoment.Text));

			this.m_oCulvertData.PMDiagramSlabs = (float)System.Convert.ToDouble(this.txtPMDiagramSlabs.Text);
			this.m_oCulvertData.PMDiagramExteriorWalls = (float)System.Convert.ToDouble(this.txtPMDiagramExteriorWall.Text);
			this.m_oCulvertData.PMDiagramInteriorWalls = (float)System.Convert.ToDouble(this.txtPMDiagramInteriorWall.Text);

			this.m_oCulvertData.LoadFactorGamma = (float)System.Convert.ToDouble(this.txtLoadFactorsGamma.Text);
			this.m_oCulvertData.LoadFactorBetaD = (float)System.Convert.ToDouble(this.txtLoadFactorsBetaD.Text);
            // Written back even while the box is disabled. In that case it still holds the text
            // set by the Load handler.
            this.m_oCulvertData.LoadFactorGamma1A = (float)System.Convert.ToDouble(this.txtLoadFactorsBeta1A.Text);

			this.m_oCulvertData.LoadFactorBetaLGroupI = (float)System.Convert.ToDouble(this.txtBetaLGroupI.Text);
			this.m_oCulvertData.LoadFactorBetaLGroupIB = (float)System.Convert.ToDouble(this.txtBetaLGroupIB.Text);
		}

		/// <summary>
		/// Each Enter handler first calls ControlEnter, then runs the same ControlLeave step (Real,
		/// 3 decimals) and recoloring as the matching Leave handler. This way the box's color
		/// reflects its current text as soon as it gains focus. The other fields repeat this
		/// Enter/KeyPress/Leave pattern against their own project property.
		/// </summary>
		private void txtShear_Enter(object sender, System.EventArgs e)
		{
			CTextEdit.ControlEnter(txtShear);
			CTextEdit.ControlLeave(txtShear, FieldTypes.Real, 3);
			txtShear.ForeColor = SetTextColor(txtShear.Text, m_oCulvertData.ResistanceFactorShear);
		}

		/// <summary>
		/// Resistance-factor boxes filter keystrokes with EditReal, whereas the load-factor boxes
		/// below use EditPositiveReal.
		/// </summary>
		private void txtShear_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			CTextEdit.EditReal(e, txtShear.Text, txtShear.SelectedText);
		}

		private void txtShear_Leave(object sender, System.EventArgs e)
		{
			CTextEdit.ControlLeave(txtShear, FieldTypes.Real, 3);
			txtShear.ForeColor = SetTextColor(txtShear.Text, m_oCulvertData.ResistanceFactorShear);
		}

		private void txtMoment_Enter(object sender, System.EventArgs e)
		{
			CTextEdit.ControlEnter(txtMoment);
			CTextEdit.ControlLeave(txtMoment, FieldTypes.Real, 3);
			txtMoment.ForeColor = SetTextColor(txtMoment.Text, m_oCulvertData.ResistanceFactorMoment);
		}

		private void txtMoment_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			CTextEdit.EditReal(e, txtMoment.Text, txtMoment.SelectedText);
		}

		private void txtMoment_Leave(object sender, System.EventArgs e)
		{
			CTextEdit.ControlLeave(txtMoment, FieldTypes.Real, 3);
			txtMoment.ForeColor = SetTextColor(txtMoment.Text, m_oCulvertData.ResistanceFactorMoment);
		}

		private void txtPMDiagramSlabs_Enter(object sender, System.EventArgs e)
		{
			CTextEdit.ControlEnter(txtPMDiagramSlabs);
			CTextEdit.ControlLeave(txtPMDiagramSlabs, FieldTypes.Real, 3);
			txtPMDiagramSlabs.ForeColor = SetTextColor(txtPMDiagramSlabs.Text, m_oCulvertData.PMDiagramSlabs);
		}

		private void txtPMDiagramSlabs_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			CTextEdit.EditReal(e, txtPMDiagramSlabs.Text, txtPMDiagramSlabs.SelectedText);
		}

		private void txtPMDiagramSlabs_Leave(object sender, System.EventArgs e)
		{
			CTextEdit.ControlLeave(txtPMDiagramSlabs, FieldTypes.Real, 3);
			txtPMDiagramSlabs.ForeColor = SetTextColor(txtPMDiagramSlabs.Text, m_oCulvertData.PMDiagramSlabs);
		}

		private void txtPMDiagramExteriorWall_Enter(object sender, System.EventArgs e)
		{
			CTextEdit.ControlEnter(txtPMDiagramExteriorWall);
			CTextEdit.ControlLeave(txtPMDiagramExteriorWall, FieldTypes.Real, 3);
			txtPMDiagramExteriorWall.ForeColor = SetTextColor(txtPMDiagramExteriorWall.Text, m_oCulvertData.PMDiagramExteriorWalls);
		}

		private void txtPMDiagramExteriorWall_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			CTextEdit.EditReal(e, txtPMDiagramExteriorWall.Text, txtPMDiagramExteriorWall.SelectedText);
		}

		private void txtPMDiagramExteriorWall_Leave(object sender, System.EventArgs e)
		{
			CTextEdit.ControlLeave(txtPMDiagramExteriorWall, FieldTypes.Real, 3);
			txtPMDiagramExteriorWall.ForeColor = SetTextColor(txtPMDiagramExteriorWall.Text, m_oCulvertData.PMDiagramExteriorWalls);
		}

		private void txtPMDiagramInteriorWall_Enter(object sender, System.EventArgs e)
		{
			CTextEdit.ControlEnter(txtPMDiagramInteriorWall);
			CTextEdit.ControlLeave(txtPMDiagramInteriorWall, FieldTypes.Real, 3);
			txtPMDiagramInteriorWall.ForeColor = SetTextColor(txtPMDiagramInteriorWall.Text, m_oCulvertData.PMDiagramInteriorWalls);
		}

		private void txtPMDiagramInteriorWall_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			CTextEdit.EditReal(e, txtPMDiagramInteriorWall.Text, txtPMDiagramInteriorWall.SelectedText);
		}

		private void txtPMDiagramInteriorWall_Leave(object sender, System.EventArgs e)
		{
			CTextEdit.ControlLeave(txtPMDiagramInteriorWall, FieldTypes.Real, 3);
			txtPMDiagramInteriorWall.ForeColor = SetTextColor(txtPMDiagramInteriorWall.Text, m_oCulvertData.PMDiagramInteriorWalls);
		}

		private void txtLoadFactorsGamma_Enter(object sender, System.EventArgs e)
		{
			CTextEdit.ControlEnter(txtLoadFactorsGamma);
			CTextEdit.ControlLeave(txtLoadFactorsGamma, FieldTypes.Real, 3);
			txtLoadFactorsGamma.ForeColor = SetTextColor(txtLoadFactorsGamma.Text, m_oCulvertData.LoadFactorGamma);
		}

		/// <summary>
		/// First of the load-factor key handlers using EditPositiveReal; Beta-D, Gamma-1A and both
		/// Beta-L boxes follow the same call.
		/// </summary>
		private void txtLoadFactorsGamma_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			CTextEdit.EditPositiveReal(e, txtLoadFactorsGamma.Text, txtLoadFactorsGamma.SelectedText);
		}

		private void txtLoadFactorsGamma_Leave(object sender, System.EventArgs e)
		{
			CTextEdit.ControlLeave(txtLoadFactorsGamma, FieldTypes.Real, 3);
			txtLoadFactorsGamma.ForeColor = SetTextColor(txtLoadFactorsGamma.Text, m_oCulvertData.LoadFactorGamma);
		}

		private void txtLoadFactorsBetaD_Enter(object sender, System.EventArgs e)
		{
			CTextEdit.ControlEnter(txtLoadFactorsBetaD);
			CTextEdit.ControlLeave(txtLoadFactorsBetaD, FieldTypes.Real, 3);
			txtLoadFactorsBetaD.ForeColor = SetTextColor(txtLoadFactorsBetaD.Text, m_oCulvertData.LoadFactorBetaD);
		}

		private void txtLoadFactorsBetaD_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			CTextEdit.EditPositiveReal(e, txtLoadFactorsBetaD.Text, txtLoadFactorsBetaD.SelectedText);
		}

		private void txtLoadFactorsBetaD_Leave(object sender, System.EventArgs e)
		{
			CTextEdit.ControlLeave(txtLoadFactorsBetaD, FieldTypes.Real, 3);
			txtLoadFactorsBetaD.ForeColor = SetTextColor(txtLoadFactorsBetaD.Text, m_oCulvertData.LoadFactorBetaD);
		}

		/// <summary>
		/// The designer wires this box only to KeyPress and Leave, so its color is refreshed when
		/// focus leaves but not when it enters.
		/// </summary>
		private void txtLoadFactorsBeta1A_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			CTextEdit.EditPositiveReal(e, txtLoadFactorsBeta1A.Text, txtLoadFactorsBeta1A.SelectedText);
		}

		private void txtLoadFactorsBeta1A_Leave(object sender, System.EventArgs e)
		{
			CTextEdit.ControlLeave(txtLoadFactorsBeta1A, FieldTypes.Real, 3);
			txtLoadFactorsBeta1A.ForeColor = SetTextColor(txtLoadFactorsBeta1A.Text, m_oCulvertData.LoadFactorGamma1A);
		}

		private void txtBetaLGroupI_Enter(object sender, System.EventArgs e)
		{
			CTextEdit.ControlEnter(txtBetaLGroupI);
			CTextEdit.ControlLeave(txtBetaLGroupI, FieldTypes.Real, 3);
			txtBetaLGroupI.ForeColor = SetTextColor(txtBetaLGroupI.Text, m_oCulvertData.LoadFactorBetaLGroupI);
		}

		private void txtBetaLGroupI_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			CTextEdit.EditPositiveReal(e, txtBetaLGroupI.Text, txtBetaLGroupI.SelectedText);
		}

		private void txtBetaLGroupI_Leave(object sender, System.EventArgs e)
		{
			CTextEdit.ControlLeave(txtBetaLGroupI, FieldTypes.Real, 3);
			txtBetaLGroupI.ForeColor = SetTextColor(txtBetaLGroupI.Text, m_oCulvertData.LoadFactorBetaLGroupI);
		}

		private void txtBetaLGroupIB_Enter(object sender, System.EventArgs e)
		{
			CTextEdit.ControlEnter(txtBetaLGroupIB);
			CTextEdit.ControlLeave(txtBetaLGroupIB, FieldTypes.Real, 3);
			txtBetaLGroupIB.ForeColor = SetTextColor(txtBetaLGroupIB.Text, m_oCulvertData.LoadFactorBetaLGroupIB);
		}

		private void txtBetaLGroupIB_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			CTextEdit.EditPositiveReal(e, txtBetaLGroupIB.Text, txtBetaLGroupIB.SelectedText);
		}

		private void txtBetaLGroupIB_Leave(object sender, System.EventArgs e)
		{
			CTextEdit.ControlLeave(txtBetaLGroupIB, FieldTypes.Real, 3);
			txtBetaLGroupIB.ForeColor = SetTextColor(txtBetaLGroupIB.Text, m_oCulvertData.LoadFactorBetaLGroupIB);
		}

		/// <summary>
		/// Opens the help page by starting a new Process whose ProcessStartInfo holds the help
		/// address. It runs when the title-bar help button is clicked, which HelpButton = true
		/// makes visible.
		/// </summary>
		private void frmLoadAndResistanceFactorsSTND_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string url = "https://help.culvertsoft.example/wiki/spaces/ECKB/pages/391806993/Load+and+Resistance+Factors";
			Process p = new Process();
			ProcessStartInfo info = new ProcessStartInfo(url);
			p.StartInfo = info;
			p.Start();
		}

		private Color SetTextColor(string text_in, double value)
		{
			if (System.Convert.ToDouble(text_in) != value)
				return Color.Blue;

			return Color.Black;
		}

		/// <summary>
		/// Saves the same way as OK but closes with DialogResult.Ignore. This lets the caller tell
		/// Apply apart from OK (Recalculate) and from Cancel, which the designer maps to
		/// DialogResult.Cancel without any save.
		/// </summary>
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			SaveAllValues();

			this.DialogResult = DialogResult.Ignore;
			this.Close();
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// When called with disposing true, disposes the designer's component container if one was
		/// created. It then lets the base form release its own resources and child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLoadAndResistanceFactorsSTND));
            this.grpLoadFactors = new System.Windows.Forms.GroupBox();
            this.txtLoadFactorsBeta1A = new System.Windows.Forms.TextBox();
            this.lblBeta1A = new System.Windows.Forms.Label();
            this.txtLoadFactorsBetaD = new System.Windows.Forms.TextBox();
            this.txtLoadFactorsGamma = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.txtBetaLGroupI = new System.Windows.Forms.TextBox();
            this.txtBetaLGroupIB = new System.Windows.Forms.TextBox();
            this.grpResistanceFactors = new System.Windows.Forms.GroupBox();
            this.txtPMDiagramInteriorWall = new System.Windows.Forms.TextBox();
            this.txtPMDiagramExteriorWall = new System.Windows.Forms.TextBox();
            this.txtPMDiagramSlabs = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.txtMoment = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.txtShear = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.grpLoadFactors.SuspendLayout();
            this.grpResistanceFactors.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpLoadFactors
            // 
            this.grpLoadFactors.Controls.Add(this.txtLoadFactorsBeta1A);
            this.grpLoadFactors.Controls.Add(this.lblBeta1A);
            this.grpLoadFactors.Controls.Add(this.txtLoadFactorsBetaD);
            this.grpLoadFactors.Controls.Add(this.txtLoadFactorsGamma);
            this.grpLoadFactors.Controls.Add(this.label21);
            this.grpLoadFactors.Controls.Add(this.label20);
            this.grpLoadFactors.Controls.Add(this.label18);
            this.grpLoadFactors.Controls.Add(this.label19);
            this.grpLoadFactors.Controls.Add(this.label23);
            this.grpLoadFactors.Controls.Add(this.txtBetaLGroupI);
            this.grpLoadFactors.Controls.Add(this.txtBetaLGroupIB);
            this.grpLoadFactors.Location = new System.Drawing.Point(225, 13);
            this.grpLoadFactors.Margin = new System.Windows.Forms.Padding(4);
            this.grpLoadFactors.Name = "grpLoadFactors";
            this.grpLoadFactors.Padding = new System.Windows.Forms.Padding(4);
            this.grpLoadFactors.Size = new System.Drawing.Size(283, 220);
            this.grpLoadFactors.TabIndex = 1;
            this.grpLoadFactors.TabStop = false;
            this.grpLoadFactors.Text = "Load Factors";
            // 
            // txtLoadFactorsBeta1A
            // 
            this.txtLoadFactorsBeta1A.Location = new System.Drawing.Point(89, 55);
            this.txtLoadFactorsBeta1A.Margin = new System.Windows.Forms.Padding(4);
            this.txtLoadFactorsBeta1A.Name = "txtLoadFactorsBeta1A";
            this.txtLoadFactorsBeta1A.Size = new System.Drawing.Size(92, 22);
            this.txtLoadFactorsBeta1A.TabIndex = 36;
            this.txtLoadFactorsBeta1A.Leave += new System.EventHandler(this.txtLoadFactorsBeta1A_Leave);
            this.txtLoadFactorsBeta1A.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLoadFactorsBeta1A_KeyPress);
            // 
            // lblBeta1A
            // 
            this.lblBeta1A.AutoSize = true;
            this.lblBeta1A.Location = new System.Drawing.Point(8, 59);
            this.lblBeta1A.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBeta1A.Name = "lblBeta1A";
            this.lblBeta1A.Size = new System.Drawing.Size(83, 17);
            this.lblBeta1A.TabIndex = 37;
            this.lblBeta1A.Text = "Gamam-1A:";
            // 
            // txtLoadFactorsBetaD
            // 
            this.txtLoadFactorsBetaD.Location = new System.Drawing.Point(89, 85);
            this.txtLoadFactorsBetaD.Margin = new System.Windows.Forms.Padding(4);
            this.txtLoadFactorsBetaD.Name = "txtLoadFactorsBetaD";
            this.txtLoadFactorsBetaD.Size = new System.Drawing.Size(92, 22);
            this.txtLoadFactorsBetaD.TabIndex = 1;
            this.txtLoadFactorsBetaD.Enter += new System.EventHandler(this.txtLoadFactorsBetaD_Enter);
            this.txtLoadFactorsBetaD.Leave += new System.EventHandler(this.txtLoadFactorsBetaD_Leave);
            this.txtLoadFactorsBetaD.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLoadFactorsBetaD_KeyPress);
            // 
            // txtLoadFactorsGamma
            // 
            this.txtLoadFactorsGamma.Location = new System.Drawing.Point(89, 23);
            this.txtLoadFactorsGamma.Margin = new System.Windows.Forms.Padding(4);
            this.txtLoadFactorsGamma.Name = "txtLoadFactorsGamma";
            this.txtLoadFactorsGamma.Size = new System.Drawing.Size(92, 22);
            this.txtLoadFactorsGamma.TabIndex = 0;
            this.txtLoadFactorsGamma.Enter += new System.EventHandler(this.txtLoadFactorsGamma_Enter);
            this.txtLoadFactorsGamma.Leave += new System.EventHandler(this.txtLoadFactorsGamma_Leave);
            this.txtLoadFactorsGamma.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLoadFactorsGamma_KeyPress);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(8, 89);
            this.label21.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(56, 17);
            this.label21.TabIndex = 35;
            this.label21.Text = "Beta-D:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(8, 27);
            this.label20.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(61, 17);
            this.label20.TabIndex = 34;
            this.label20.Text = "Gamma:";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(180, 135);
            this.label18.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(64, 17);
            this.label18.TabIndex = 33;
            this.label18.Text = "Group IB";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(83, 135);
            this.label19.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(55, 17);
            this.label19.TabIndex = 32;
            this.label19.Text = "Group I";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(3, 158);
            this.label23.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(54, 17);
            this.label23.TabIndex = 22;
            this.label23.Text = "Beta-L:";
            // 
            // txtBetaLGroupI
            // 
            this.txtBetaLGroupI.Location = new System.Drawing.Point(66, 155);
            this.txtBetaLGroupI.Margin = new System.Windows.Forms.Padding(4);
            this.txtBetaLGroupI.Name = "txtBetaLGroupI";
            this.txtBetaLGroupI.Size = new System.Drawing.Size(92, 22);
            this.txtBetaLGroupI.TabIndex = 2;
            this.txtBetaLGroupI.Enter += new System.EventHandler(this.txtBetaLGroupI_Enter);
            this.txtBetaLGroupI.Leave += new System.EventHandler(this.txtBetaLGroupI_Leave);
            this.txtBetaLGroupI.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBetaLGroupI_KeyPress);
            // 
            // txtBetaLGroupIB
            // 
            this.txtBetaLGroupIB.Location = new System.Drawing.Point(167, 155);
            this.txtBetaLGroupIB.Margin = new System.Windows.Forms.Padding(4);
            this.txtBetaLGroupIB.Name = "txtBetaLGroupIB";
            this.txtBetaLGroupIB.Size = new System.Drawing.Size(92, 22);
            this.txtBetaLGroupIB.TabIndex = 3;
            this.txtBetaLGroupIB.Enter += new System.EventHandler(this.txtBetaLGroupIB_Enter);
            this.txtBetaLGroupIB.Leave += new System.EventHandler(this.txtBetaLGroupIB_Leave);
            this.txtBetaLGroupIB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBetaLGroupIB_KeyPress);
            // 
            // grpResistanceFactors
            // 
            this.grpResistanceFactors.Controls.Add(this.txtPMDiagramInteriorWall);
            this.grpResistanceFactors.Controls.Add(this.txtPMDiagramExteriorWall);
            this.grpResistanceFactors.Controls.Add(this.txtPMDiagramSlabs);
            this.grpResistanceFactors.Controls.Add(this.label31);
            this.grpResistanceFactors.Controls.Add(this.label30);
            this.grpResistanceFactors.Controls.Add(this.label29);
            this.grpResistanceFactors.Controls.Add(this.label28);
            this.grpResistanceFactors.Controls.Add(this.txtMoment);
            this.grpResistanceFactors.Controls.Add(this.label26);
            this.grpResistanceFactors.Controls.Add(this.label27);
            this.grpResistanceFactors.Controls.Add(this.txtShear);
            this.grpResistanceFactors.Location = new System.Drawing.Point(14, 13);
            this.grpResistanceFactors.Margin = new System.Windows.Forms.Padding(4);
            this.grpResistanceFactors.Name = "grpResistanceFactors";
            this.grpResistanceFactors.Padding = new System.Windows.Forms.Padding(4);
            this.grpResistanceFactors.Size = new System.Drawing.Size(203, 220);
            this.grpResistanceFactors.TabIndex = 0;
            this.grpResistanceFactors.TabStop = false;
            this.grpResistanceFactors.Text = "Resistsance Factors (phi)";
            // 
            // txtPMDiagramInteriorWall
            // 
            this.txtPMDiagramInteriorWall.Location = new System.Drawing.Point(85, 186);
            this.txtPMDiagramInteriorWall.Margin = new System.Windows.Forms.Padding(4);
            this.txtPMDiagramInteriorWall.Name = "txtPMDiagramInteriorWall";
            this.txtPMDiagramInteriorWall.Size = new System.Drawing.Size(92, 22);
            this.txtPMDiagramInteriorWall.TabIndex = 4;
            this.txtPMDiagramInteriorWall.Enter += new System.EventHandler(this.txtPMDiagramInteriorWall_Enter);
            this.txtPMDiagramInteriorWall.Leave += new System.EventHandler(this.txtPMDiagramInteriorWall_Leave);
            this.txtPMDiagramInteriorWall.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPMDiagramInteriorWall_KeyPress);
            // 
            // txtPMDiagramExteriorWall
            // 
            this.txtPMDiagramExteriorWall.Location = new System.Drawing.Point(85, 154);
            this.txtPMDiagramExteriorWall.Margin = new System.Windows.Forms.Padding(4);
            this.txtPMDiagramExteriorWall.Name = "txtPMDiagramExteriorWall";
            this.txtPMDiagramExteriorWall.Size = new System.Drawing.Size(92, 22);
            this.txtPMDiagramExteriorWall.TabIndex = 3;
            this.txtPMDiagramExteriorWall.Enter += new System.EventHandler(this.txtPMDiagramExteriorWall_Enter);
            this.txtPMDiagramExteriorWall.Leave += new System.EventHandler(this.txtPMDiagramExteriorWall_Leave);
            this.txtPMDiagramExteriorWall.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPMDiagramExteriorWall_KeyPress);
            // 
            // txtPMDiagramSlabs
            // 
            this.txtPMDiagramSlabs.Location = new System.Drawing.Point(85, 122);
            this.txtPMDiagramSlabs.Margin = new System.Windows.Forms.Padding(4);
            this.txtPMDiagramSlabs.Name = "txtPMDiagramSlabs";
            this.txtPMDiagramSlabs.Size = new System.Drawing.Size(92, 22);
            this.txtPMDiagramSlabs.TabIndex = 2;
            this.txtPMDiagramSlabs.Enter += new System.EventHandler(this.txtPMDiagramSlabs_Enter);
            this.txtPMDiagramSlabs.Leave += new System.EventHandler(this.txtPMDiagramSlabs_Leave);
            this.txtPMDiagramSlabs.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPMDiagramSlabs_KeyPress);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(44, 98);
            this.label31.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(90, 17);
            this.label31.TabIndex = 12;
            this.label31.Text = "P-M Diagram";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(8, 190);
            this.label30.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(62, 17);
            this.label30.TabIndex = 11;
            this.label30.Text = "Int. Wall:";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(8, 158);
            this.label29.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(66, 17);
            this.label29.TabIndex = 10;
            this.label29.Text = "Ext. Wall:";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(8, 124);
            this.label28.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(47, 17);
            this.label28.TabIndex = 9;
            this.label28.Text = "Slabs:";
            // 
            // txtMoment
            // 
            this.txtMoment.Location = new System.Drawing.Point(85, 59);
            this.txtMoment.Margin = new System.Windows.Forms.Padding(4);
            this.txtMoment.Name = "txtMoment";
            this.txtMoment.Size = new System.Drawing.Size(92, 22);
            this.txtMoment.TabIndex = 1;
            this.txtMoment.Enter += new System.EventHandler(this.txtMoment_Enter);
            this.txtMoment.Leave += new System.EventHandler(this.txtMoment_Leave);
            this.txtMoment.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMoment_KeyPress);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(8, 63);
            this.label26.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(62, 17);
            this.label26.TabIndex = 8;
            this.label26.Text = "Moment:";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(8, 27);
            this.label27.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(50, 17);
            this.label27.TabIndex = 6;
            this.label27.Text = "Shear:";
            // 
            // txtShear
            // 
            this.txtShear.Location = new System.Drawing.Point(85, 23);
            this.txtShear.Margin = new System.Windows.Forms.Padding(4);
            this.txtShear.Name = "txtShear";
            this.txtShear.Size = new System.Drawing.Size(92, 22);
            this.txtShear.TabIndex = 0;
            this.txtShear.Enter += new System.EventHandler(this.txtShear_Enter);
            this.txtShear.Leave += new System.EventHandler(this.txtShear_Leave);
            this.txtShear.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtShear_KeyPress);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(198, 241);
            this.btnOK.Margin = new System.Windows.Forms.Padding(4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 31);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "Recalculate";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(413, 241);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 31);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(306, 241);
            this.btnApply.Margin = new System.Windows.Forms.Padding(4);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(100, 31);
            this.btnApply.TabIndex = 3;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // frmLoadAndResistanceFactorsSTND
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(520, 283);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpResistanceFactors);
            this.Controls.Add(this.grpLoadFactors);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLoadAndResistanceFactorsSTND";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Load and Resistance Factors";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmLoadAndResistanceFactorsSTND_HelpButtonClicked);
            this.Load += new System.EventHandler(this.frmLoadAndResistanceFactorsSTND_Load);
            this.grpLoadFactors.ResumeLayout(false);
            this.grpLoadFactors.PerformLayout();
            this.grpResistanceFactors.ResumeLayout(false);
            this.grpResistanceFactors.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

	}
}

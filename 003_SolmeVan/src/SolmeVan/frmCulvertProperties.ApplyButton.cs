using System;
using System.Drawing;
using System.Windows.Forms;
using TextEdit;
using Settings = SolmeVan.Properties.Settings;

namespace SolmeVan
{
    public partial class frmCulvertProperties : Form
    {
        /// <summary>
        /// Event triggered when 'Apply' button is clicked on the dialog box.
        /// </summary>
        /// <param name="sender"> Object that called the event.</param>
        /// <param name="e"> Eventargs passed in this function.</param>
        /// <example>This example demonstartes the user clicking 'Apply' button on the dialog box.
        ///          It validates the data on the dialog box for any discrepancies.
        ///          If there are no discrepancies, it closes the dialog box. Discrepancies are shown on
        ///          labels or warning messages based on the severity of the discrepancy
        /// </example>

        private void btnApply_Click(object sender, EventArgs e)
        {
            // The entered values are read first, then the type, skew, fixity and fill-depth
            // settings are applied, and only after that are the limits checked.
            ReadDataFromTextBoxes(sender, e);

            SsolmeVanTypeAndBoundaryConditions();

            SetEndSkews();

            SetMemberFixities();

            SetFillDepthRange();

            // NYSDOT projects get a limit of 6 and all other agencies 3. The minimum equals the
            // maximum, so the tolerance is symmetric.
            float maxApproach = m_oCulvertData.Agency == AgencyType.NYSDOT ? 6 : 3;
            float minApproach = maxApproach;

            float maxTolerance = m_oCulvertData.Agency == AgencyType.NYSDOT ? 6 : 3;
            float minTolerance = maxTolerance;

            bool hasErrors = CheckInputsForErrors(maxTolerance, minTolerance, maxApproach, minApproach);

            if (hasErrors == false)
            {
                // The dialog closes only when every check passes. Otherwise it stays open so the
                // user can correct the entries, and Ignore is the result that marks accepted
                // settings.
                this.DialogResult = System.Windows.Forms.DialogResult.Ignore;
                this.Close();
            }
        }

        private void txtConcreteStrength_TextChanged(object sender, EventArgs e)
        {
        }

        private void txtFssLimit_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtFssLimit.Text)) txtFssLimit.Text = "0.0";

            if (Convert.ToDouble(txtFssLimit.Text) != m_oCulvertData.FssLimit) this.txtFssLimit.ForeColor = Color.Blue;
        }

        private void cmbMaxSteelRatio_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(cmbMaxSteelRatio.Text)) cmbMaxSteelRatio.Text = "0.0";

            if (Convert.ToDouble(cmbMaxSteelRatio.Text) != m_oCulvertData.MaxReinforcementCoeff) this.cmbMaxSteelRatio.ForeColor = Color.Blue;
        }

        private void txtSteelAllowStress_Leave_1(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtSteelAllowStress.Text)) txtSteelAllowStress.Text = "0.0";

            if (Convert.ToDouble(txtSteelAllowStress.Text) != Convert.ToDouble(m_oCulvertData.SteelAllowStress)) this.txtSteelAllowStress.ForeColor = Color.Blue;
        }

        private void txtSoilPoissons_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtSoilPoissons.Text)) txtSoilPoissons.Text = "0.0";

            if (Convert.ToDouble(txtSoilPoissons.Text) != m_oCulvertData.SoilPoissons) this.txtSoilPoissons.ForeColor = Color.Blue;
        }

        private void cmbWallJointBC_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 maps to Moment and index 1 to MomentAndShear. The label is blue while the
            // selection differs from the stored release and black when it matches.
            if (m_oCulvertData.WallJointRelease != WallJointReleases.Moment && cmbWallJointBC.SelectedIndex == 0) this.lblWallJointBC.ForeColor = Color.Blue;
            else if (m_oCulvertData.WallJointRelease != WallJointReleases.MomentAndShear && cmbWallJointBC.SelectedIndex == 1) this.lblWallJointBC.ForeColor = Color.Blue;
            else this.lblWallJointBC.ForeColor = Color.Black;
        }

        private void cmbWallJointDeflection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Here index 0 maps to Restrained and index 1 to Free.
            if (m_oCulvertData.WallJointDeflection != WallJointDeflectionss.Restrained && cmbWallJointDeflection.SelectedIndex == 0) this.lblWallJointDeflection.ForeColor = Color.Blue;
            else if (m_oCulvertData.WallJointDeflection != WallJointDeflectionss.Free && cmbWallJointDeflection.SelectedIndex == 1) this.lblWallJointDeflection.ForeColor = Color.Blue;
            else this.lblWallJointDeflection.ForeColor = Color.Black;
        }

        private void cmbGamma3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "User Defined" lets the user type the factor. Any other choice derives it from the
            // category, and the index is cast to Gamma3Types, so the list order must match the
            // enum order.
            if (cmbGamma3.SelectedItem.ToString() == "User Defined")
            {
                txtGamma3.Enabled = true;
            }
            else
            {
                txtGamma3.Enabled = false;
                txtGamma3.Text = CulvertProject.GetGammaFactor3(
                    (Gamma3Types)cmbGamma3.SelectedIndex).ToString();
            }
        }

        private void txtJointLoc_Enter(object sender, EventArgs e)
        {
            CTextEdit.ControlEnter(this.txtJointLoc);
        }

        private void txtJointLoc_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            CTextEdit.EditPositiveReal((System.Windows.Forms.KeyPressEventArgs)e, this.txtJointLoc.Text, this.txtJointLoc.SelectedText);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

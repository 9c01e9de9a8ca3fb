/*
 * Handles the focus, keystroke and leave events for the text boxes on a culvert property form, and
 * moves each typed value into the shared m_oCulvertData object. For most boxes the Enter handler
 * calls CTextEdit.ControlEnter and the KeyPress handler passes each key through EditPositiveReal.
 * The Leave handler does the real work, in a fixed order: a blank box becomes "0.0", the text
 * turns blue when its number differs from the stored field, ControlLeave is called, and the text
 * is parsed again, divided by an oUnits factor where one applies, and written back. Geometry
 * fields then redraw through DrawViews or DrawSectionView so the pictures match the data. The
 * form's help button opens a web page chosen by the selected tab.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using devDept.Eyeshot;
using devDept.Graphics;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using TextEdit;
using Renledex;
namespace SolmeVan
{
    public partial class frmCulvertProperties : System.Windows.Forms.Form
    {
        /// <summary>
        /// Stores the second gamma factor as a plain number with no unit division. ControlLeave
        /// always gets the integer argument 2 here, whatever the unit system.
        /// </summary>
        private void txtGammaFactor2_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtGammaFactor2.Text))
                txtGammaFactor2.Text = "0.0";
            // The parsed number is compared with the value already held, so leaving the box with
            // the number unchanged leaves its colour as it was. Nothing in this file sets a blue
            // box back to another colour.
            if (System.Convert.ToDouble(txtGammaFactor2.Text) != m_oCulvertData.GammaFactor2)
                // dirty
                txtGammaFactor2.ForeColor = System.Drawing.Color.Blue;
            // ControlLeave runs before the text is read again on the next line, so whatever
            // ControlLeave leaves in the box is the value that gets stored.
            TextEdit.CTextEdit.ControlLeave(txtGammaFactor2, TextEdit.FieldTypes.Real, 2);

            m_oCulvertData.GammaFactor2 = (float)System.Convert.ToDouble(txtGammaFactor2.Text);
        }
        // Interior cover bottom slab
        private void txtIntCoverBottomSlab_Enter(object sender, System.EventArgs e)
        {
            // Enter handlers only hand their own box to ControlEnter. No culvert data is read or
            // changed on focus.
            TextEdit.CTextEdit.ControlEnter(txtIntCoverBottomSlab);
        }
        private void txtIntCoverBottomSlab_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // The current text and the current selection are passed along with the key event, so
            // EditPositiveReal can judge the key against what the box would hold after it. Any
            // decision to drop the key travels back through e.
            TextEdit.CTextEdit.EditPositiveReal(e, txtIntCoverBottomSlab.Text, txtIntCoverBottomSlab.SelectedText);
        }
        /// <summary>
        /// When the design type is Inverted_Three_Sided, this bottom-slab box edits
        /// CoverInteriorTop instead of CoverInteriorBottom. In that case it writes the same field
        /// as the top-slab box, and whichever box was left last sets the value.
        /// </summary>
        private void txtIntCoverBottomSlab_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtIntCoverBottomSlab.Text))
                txtIntCoverBottomSlab.Text = "0.0";
            // This design-type test picks the field used for the colour check. The same test at
            // the store step picks the field that is written, so the two always refer to the same
            // field.
            if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
            { // not inverted culvert
                if (System.Convert.ToDouble(txtIntCoverBottomSlab.Text) != m_oCulvertData.CoverInteriorBottom)
                    txtIntCoverBottomSlab.ForeColor = System.Drawing.Color.Blue;
            }
            else
            {// inverted culvert
                if (System.Convert.ToDouble(txtIntCoverBottomSlab.Text) != m_oCulvertData.CoverInteriorTop)
                    txtIntCoverBottomSlab.ForeColor = System.Drawing.Color.Blue;
            }
            // The integer argument is 4 when Units equals UnitTypes.US and 0 otherwise. Both enums
            // are cast to int before they are compared.
            TextEdit.CTextEdit.ControlLeave(txtIntCoverBottomSlab, TextEdit.FieldTypes.Real, (int)((int)(m_oCulvertData.Units) == (int)(UnitTypes.US) ? 4 : 0));

            // The typed number is divided by oUnits.in_to_mm before it is stored. For example, if
            // in_to_mm held 10, a typed 25 would store 2.5.
            if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided) // not inverted culvert
                m_oCulvertData.CoverInteriorBottom = (float)System.Convert.ToDouble(txtIntCoverBottomSlab.Text) / (float)oUnits.in_to_mm;
            else // inverted culvert
                m_oCulvertData.CoverInteriorTop = (float)System.Convert.ToDouble(txtIntCoverBottomSlab.Text) / (float)oUnits.in_to_mm;


        }
        private void txtIntCoverTopSlab_Enter(object sender, System.EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtIntCoverTopSlab);
        }
        private void txtIntCoverTopSlab_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtIntCoverTopSlab.Text, txtIntCoverTopSlab.SelectedText);
        }
        /// <summary>
        /// Always writes CoverInteriorTop, whatever the design type. This differs from the
        /// bottom-slab handler, which switches fields for inverted culverts.
        /// </summary>
        private void txtIntCoverTopSlab_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtIntCoverTopSlab.Text))
                txtIntCoverTopSlab.Text = "0.0";
            if (System.Convert.ToDouble(txtIntCoverTopSlab.Text) != m_oCulvertData.CoverInteriorTop)
                txtIntCoverTopSlab.ForeColor = System.Drawing.Color.Blue;
            TextEdit.CTextEdit.ControlLeave(txtIntCoverTopSlab, TextEdit.FieldTypes.Real, (int)((int)(m_oCulvertData.Units) == (int)(UnitTypes.US) ? 4 : 0));
            // Stores the number divided by in_to_mm and does not redraw, so the views keep their
            // old picture until another handler calls DrawViews.
            m_oCulvertData.CoverInteriorTop = (float)System.Convert.ToDouble(txtIntCoverTopSlab.Text) / (float)oUnits.in_to_mm;
        }
        // Interior cover interior walls
        private void txtInteriorCover_Enter(object sender, System.EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtInteriorCover);
        }
        private void txtInteriorCover_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtInteriorCover.Text, txtInteriorCover.SelectedText);
        }
        /// <summary>
        /// Handles the cover for the interior walls. It stores into CoverInterior with the same
        /// blank guard, colour check and in_to_mm division as the slab cover boxes.
        /// </summary>
        private void txtInteriorCover_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtInteriorCover.Text))
                txtInteriorCover.Text = "0.0";

            if (System.Convert.ToDouble(txtInteriorCover.Text) != m_oCulvertData.CoverInterior)
                txtInteriorCover.ForeColor = System.Drawing.Color.Blue;
            TextEdit.CTextEdit.ControlLeave(txtInteriorCover, TextEdit.FieldTypes.Real, (int)((int)(m_oCulvertData.Units) == (int)(UnitTypes.US) ? 4 : 0));

            // Stores the value without redrawing any view.
            m_oCulvertData.CoverInterior = (float)System.Convert.ToDouble(txtInteriorCover.Text) / (float)oUnits.in_to_mm;


        }
        private void txtInteriorWall_Enter(object sender, System.EventArgs e)
        {
            // The handler names say InteriorWall, but every one of them works on the
            // txtInteriorWallThickness box.
            TextEdit.CTextEdit.ControlEnter(txtInteriorWallThickness);
        }
        private void txtInteriorWall_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtInteriorWallThickness.Text, txtInteriorWallThickness.SelectedText);
        }
        /// <summary>
        /// The value goes to OptionalMinValueInteriorWall in DesignMode and to
        /// InteriorWallThickness in any other ProgramOperation. The mode is tested twice, once for
        /// the colour and once for the store, and it cannot change between the two tests inside
        /// this handler.
        /// </summary>
        private void txtInteriorWall_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtInteriorWallThickness.Text))
                txtInteriorWallThickness.Text = "0.0";
            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
            {
                if (System.Convert.ToDouble(txtInteriorWallThickness.Text) != m_oCulvertData.OptionalMinValueInteriorWall)
                    txtInteriorWallThickness.ForeColor = System.Drawing.Color.Blue;
            }
            else
            {
                if (System.Convert.ToDouble(txtInteriorWallThickness.Text) != m_oCulvertData.InteriorWallThickness)
                    txtInteriorWallThickness.ForeColor = System.Drawing.Color.Blue;
            }
            // Same unit-dependent integer argument as the cover boxes: 4 for US and 0 otherwise.
            TextEdit.CTextEdit.ControlLeave(txtInteriorWallThickness, TextEdit.FieldTypes.Real, (int)((int)(m_oCulvertData.Units) == (int)(UnitTypes.US) ? 4 : 0));
            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
            {
                m_oCulvertData.OptionalMinValueInteriorWall = (float)System.Convert.ToDouble(txtInteriorWallThickness.Text) / (float)oUnits.in_to_mm;
            }
            else
            {
                m_oCulvertData.InteriorWallThickness = (float)System.Convert.ToDouble(txtInteriorWallThickness.Text) / (float)oUnits.in_to_mm;
            }
            // The redraw runs after the store, so the views use the new thickness. It runs in both
            // modes, even when only the optional minimum value changed.
            DrawViews();

        }
        /// <summary>
        /// The joint location has no ControlLeave call in this file. Its value is stored as a
        /// double with no float cast and no unit division, and only the section view is redrawn.
        /// </summary>
        private void txtJointLoc_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtJointLoc.Text))
                txtJointLoc.Text = "0.0";

            if (System.Convert.ToDouble(txtJointLoc.Text) != m_oCulvertData.WallJointLocationValue)
                txtJointLoc.ForeColor = System.Drawing.Color.Blue;
            // The parsed double is stored exactly as parsed, with no rounding through float.
            m_oCulvertData.WallJointLocationValue = System.Convert.ToDouble(txtJointLoc.Text);

            // Only DrawSectionView is called, unlike the geometry handlers that call DrawViews, so
            // other views keep their old picture.
            DrawSectionView();

        }
        /// <summary>
        /// Left empty, so typing does nothing until Leave commits the value.
        /// </summary>
        private void txtJointLoc_TextChanged(object sender, System.EventArgs e)
        {
        }
        private void txtLeftEndSkew_Enter(object sender, System.EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtLeftEndSkew);
        }
        private void txtLeftEndSkew_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtLeftEndSkew.Text, txtLeftEndSkew.SelectedText);
        }
        /// <summary>
        /// The left end skew is the only value in the handler that can be refused. A refused entry
        /// resets the box and keeps the stored angle.
        /// </summary>
        private void txtLeftEndSkew_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtLeftEndSkew.Text))
                txtLeftEndSkew.Text = "0.0";

            // The colour is set before the range check, so a box whose entry is later refused may
            // already be blue.
            if (System.Convert.ToDouble(txtLeftEndSkew.Text) != m_oCulvertData.LeftEndSkewAngle)
                txtLeftEndSkew.ForeColor = System.Drawing.Color.Blue;
            TextEdit.CTextEdit.ControlLeave(txtLeftEndSkew, TextEdit.FieldTypes.Real, 2);

            // The text is parsed once into a float, and that same number is used for both the
            // range test and the store.
            float rSkewAngle = (float)System.Convert.ToDouble(txtLeftEndSkew.Text);
            // Refuses exactly 0 and anything 180 or above. The non-short-circuit | evaluates both
            // comparisons but gives the same result as ||. For example, 90 is stored and drawn,
            // 180 and 200 are refused, and 0.01 passes.
            if (rSkewAngle == 0 | rSkewAngle >= 180)
            {
                MessageBox.Show("Left end skew angle must be greater than 0 degrees" + " and less than 180 degrees");
                // Puts the stored angle back in the box with two decimals, so a stored 45 shows as
                // "45.00". On this path the stored value is not changed and nothing is redrawn.
                txtLeftEndSkew.Text = m_oCulvertData.LeftEndSkewAngle.ToString("F2");
            }
            else
            {
                // Only an accepted angle reaches the data and the redraw.
                m_oCulvertData.LeftEndSkewAngle = rSkewAngle;
                DrawViews();
            }

        }
        private void txtLength_Enter(object sender, System.EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtLength);
        }
        private void txtLength_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtLength.Text, txtLength.SelectedText);
        }
        /// <summary>
        /// The length uses ft_to_m instead of in_to_mm. Its integer argument is 4 for US and 2
        /// otherwise, unlike the slab boxes, which use 0.
        /// </summary>
        private void txtLength_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtLength.Text))
                txtLength.Text = "0.0";

            if (System.Convert.ToDouble(txtLength.Text) != m_oCulvertData.Length)
                txtLength.ForeColor = System.Drawing.Color.Blue;
            TextEdit.CTextEdit.ControlLeave(txtLength, TextEdit.FieldTypes.Real, (int)((int)(m_oCulvertData.Units) == (int)(UnitTypes.US) ? 4 : 2));

            // For example, if ft_to_m held 2, a typed 10 would store 5, and DrawViews then redraws
            // with that length.
            m_oCulvertData.Length = (float)System.Convert.ToDouble(txtLength.Text) / (float)oUnits.ft_to_m;
            DrawViews();

        }
        private void txtMinFillDepth_Enter(object sender, System.EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtMinFillDepth);
        }
        private void txtMinFillDepth_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtMinFillDepth.Text, txtMinFillDepth.SelectedText);
        }
        /// <summary>
        /// The minimum fill depth is divided by ft_to_m, gets the fixed integer argument 2 whatever
        /// the units, and causes no redraw.
        /// </summary>
        private void txtMinFillDepth_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtMinFillDepth.Text))
                txtMinFillDepth.Text = "0.0";

            if (System.Convert.ToDouble(txtMinFillDepth.Text) != m_oCulvertData.MinFillDepth)
                txtMinFillDepth.ForeColor = System.Drawing.Color.Blue;
            TextEdit.CTextEdit.ControlLeave(txtMinFillDepth, TextEdit.FieldTypes.Real, 2);

            m_oCulvertData.MinFillDepth = (float)System.Convert.ToDouble(txtMinFillDepth.Text) / (float)oUnits.ft_to_m;
        }
        private void txtName_Leave(object sender, System.EventArgs e)
        {
            // The name is copied exactly as typed, including empty or whitespace-only text. There
            // is no parsing and no colour change.
            m_oCulvertData.CulvertName = txtName.Text;
        }
        private void txtReinforcingDiameter_Enter(object sender, System.EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtReinforcingDiameter);
        }
        private void txtReinforcingDiameter_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtReinforcingDiameter.Text, txtReinforcingDiameter.SelectedText);
        }
        /// <summary>
        /// The reinforcing diameter follows the slab cover pattern: a unit-dependent argument of 4
        /// or 0, division by in_to_mm, and no redraw.
        /// </summary>
        private void txtReinforcingDiameter_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtReinforcingDiameter.Text))
                txtReinforcingDiameter.Text = "0.0";

            if (System.Convert.ToDouble(txtReinforcingDiameter.Text) != m_oCulvertData.ReinforcingDiameter)
                txtReinforcingDiameter.ForeColor = System.Drawing.Color.Blue;
            TextEdit.CTextEdit.ControlLeave(txtReinforcingDiameter, TextEdit.FieldTypes.Real, (int)((int)(m_oCulvertData.Units) == (int)(UnitTypes.US) ? 4 : 0));

            m_oCulvertData.ReinforcingDiameter = (float)System.Convert.ToDouble(txtReinforcingDiameter.Text) / (float)oUnits.in_to_mm;
        }
        private void txtRightEndSkew_Enter(object sender, System.EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtRightEndSkew);
        }
        private void txtRightEndSkew_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtRightEndSkew.Text, txtRightEndSkew.SelectedText);
        }
        /// <summary>
        /// Mirrors the left-skew handler for the right end, with the same refusal of 0 and anything
        /// 180 or above.
        /// </summary>
        private void txtRightEndSkew_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtRightEndSkew.Text))
                txtRightEndSkew.Text = "0.0";

            if (System.Convert.ToDouble(txtRightEndSkew.Text) != m_oCulvertData.RightEndSkewAngle)
                txtRightEndSkew.ForeColor = System.Drawing.Color.Blue;
            TextEdit.CTextEdit.ControlLeave(txtRightEndSkew, TextEdit.FieldTypes.Real, 2);

            // Parsed once into a float and used for both the range test and the store.
            var rSkewAngle = (float)System.Convert.ToDouble(txtRightEndSkew.Text);
            // For example, 120 passes and is stored, while 0 or 180 shows the message and restores
            // the box.
            if (rSkewAngle == 0 | rSkewAngle >= 180)
            {
                MessageBox.Show("Right end skew angle must be greater than 0 degrees" + " and less than 180 degrees");
                // Restores the previous right skew with two decimals and leaves RightEndSkewAngle
                // unchanged.
                txtRightEndSkew.Text = m_oCulvertData.RightEndSkewAngle.ToString("F2");
            }
            else
            {
                // The store and the redraw happen only when the angle is inside the range.
                m_oCulvertData.RightEndSkewAngle = rSkewAngle;
                DrawViews();
            }

        }
        private void txtSandLtWtFrFactor_Enter(object sender, System.EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtSandLtWtFrFactor);
        }
        private void txtSandLtWtFrFactor_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtSandLtWtFrFactor.Text, txtSandLtWtFrFactor.SelectedText);
        }
        /// <summary>
        /// The sand-lightweight factor has no units: it is stored as typed, narrowed to float, with
        /// the fixed integer argument 2.
        /// </summary>
        private void txtSandLtWtFrFactor_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtSandLtWtFrFactor.Text))
                txtSandLtWtFrFactor.Text = "0.0";

            if (System.Convert.ToDouble(txtSandLtWtFrFactor.Text) != m_oCulvertData.SandLtWtFrFactor)
                txtSandLtWtFrFactor.ForeColor = System.Drawing.Color.Blue;
            TextEdit.CTextEdit.ControlLeave(txtSandLtWtFrFactor, TextEdit.FieldTypes.Real, 2);

            m_oCulvertData.SandLtWtFrFactor = (float)(System.Convert.ToDouble(txtSandLtWtFrFactor.Text));

        }
        private void txtShearSteelYield_Enter(object sender, System.EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtShearSteelYield);
        }
        private void txtShearSteelYield_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtShearSteelYield.Text, txtShearSteelYield.SelectedText);
        }
        /// <summary>
        /// The shear steel yield gets the integer argument 0 whatever the units, and is divided by
        /// ksi_to_mpa before it is stored.
        /// </summary>
        private void txtShearSteelYield_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtShearSteelYield.Text))
                txtShearSteelYield.Text = "0.0";

            if (System.Convert.ToDouble(txtShearSteelYield.Text) != m_oCulvertData.ShearSteelYield)
                txtShearSteelYield.ForeColor = System.Drawing.Color.Blue;
            TextEdit.CTextEdit.ControlLeave(txtShearSteelYield, TextEdit.FieldTypes.Real, 0);

            m_oCulvertData.ShearSteelYield = (float)System.Convert.ToDouble(txtShearSteelYield.Text) / (float)oUnits.ksi_to_mpa;
        }
        private void txtSlopeFactorUserDefined_Enter(object sender, System.EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtSlopeFactorUserDefined);
        }
        private void txtSlopeFactorUserDefined_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtSlopeFactorUserDefined.Text, txtSlopeFactorUserDefined.SelectedText);
        }
        /// <summary>
        /// The user-defined slope factor has no units and is stored as typed, narrowed to float. It
        /// does not redraw.
        /// </summary>
        private void txtSlopeFactorUserDefined_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtSlopeFactorUserDefined.Text))
                txtSlopeFactorUserDefined.Text = "0.0";

            if (System.Convert.ToDouble(txtSlopeFactorUserDefined.Text) != m_oCulvertData.SlopeFactorUserDefined)
                txtSlopeFactorUserDefined.ForeColor = System.Drawing.Color.Blue;
            TextEdit.CTextEdit.ControlLeave(txtSlopeFactorUserDefined, TextEdit.FieldTypes.Real, 2);

            m_oCulvertData.SlopeFactorUserDefined = (float)(System.Convert.ToDouble(txtSlopeFactorUserDefined.Text));
        }
        private void txtSoilDensity_Enter(object sender, System.EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtSoilDensity);
        }
        private void txtSoilDensity_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtSoilDensity.Text, txtSoilDensity.SelectedText);
        }
        /// <summary>
        /// Soil density is the only box here whose unit-dependent argument is 3 for US; otherwise
        /// it is 0. It is divided by kcf_to_kgm3.
        /// </summary>
        private void txtSoilDensity_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtSoilDensity.Text))
                txtSoilDensity.Text = "0.0";

            if (System.Convert.ToDouble(txtSoilDensity.Text) != m_oCulvertData.SoilDensity)
                txtSoilDensity.ForeColor = System.Drawing.Color.Blue;
            TextEdit.CTextEdit.ControlLeave(txtSoilDensity, TextEdit.FieldTypes.Real, (int)((int)(m_oCulvertData.Units) == (int)(UnitTypes.US) ? 3 : 0));

            m_oCulvertData.SoilDensity = (float)System.Convert.ToDouble(txtSoilDensity.Text) / (float)oUnits.kcf_to_kgm3;
        }
        private void txtSteelAllowStress_Enter(object sender, System.EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtSteelAllowStress);
        }
        private void txtSteelAllowStress_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtSteelAllowStress.Text, txtSteelAllowStress.SelectedText);
        }
        /// <summary>
        /// The allowable steel stress skips the colour check, so its box never turns blue in this
        /// handler. It is still divided by ksi_to_mpa before it is stored.
        /// </summary>
        private void txtSteelAllowStress_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtSteelAllowStress.Text))
                txtSteelAllowStress.Text = "0.0";

            TextEdit.CTextEdit.ControlLeave(txtSteelAllowStress, TextEdit.FieldTypes.Real, 2);

            m_oCulvertData.SteelAllowStress = (float)System.Convert.ToDouble(txtSteelAllowStress.Text) / (float)oUnits.ksi_to_mpa;

        }
        private void txtSteelElasticity_Enter(object sender, System.EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtSteelElasticity);
        }
        private void txtSteelElasticity_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtSteelElasticity.Text, txtSteelElasticity.SelectedText);
        }
        /// <summary>
        /// The steel elasticity gets the integer argument 0 and is divided by ksi_to_mpa, the same
        /// as the shear yield.
        /// </summary>
        private void txtSteelElasticity_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtSteelElasticity.Text))
                txtSteelElasticity.Text = "0.0";

            if (System.Convert.ToDouble(txtSteelElasticity.Text) != m_oCulvertData.SteelElasticity)
                txtSteelElasticity.ForeColor = System.Drawing.Color.Blue;
            TextEdit.CTextEdit.ControlLeave(txtSteelElasticity, TextEdit.FieldTypes.Real, 0);

            m_oCulvertData.SteelElasticity = (float)System.Convert.ToDouble(txtSteelElasticity.Text) / (float)oUnits.ksi_to_mpa;
        }
        private void txtSteelYield_Enter(object sender, System.EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtSteelYield);
        }
        private void txtSteelYield_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtSteelYield.Text, txtSteelYield.SelectedText);
        }
        /// <summary>
        /// The steel yield gets the fixed integer argument 2 and is divided by ksi_to_mpa.
        /// </summary>
        private void txtSteelYield_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtSteelYield.Text))
                txtSteelYield.Text = "0.0";

            if (System.Convert.ToDouble(txtSteelYield.Text) != m_oCulvertData.SteelYield)
                txtSteelYield.ForeColor = System.Drawing.Color.Blue;
            TextEdit.CTextEdit.ControlLeave(txtSteelYield, TextEdit.FieldTypes.Real, 2);

            m_oCulvertData.SteelYield = (float)System.Convert.ToDouble(txtSteelYield.Text) / (float)oUnits.ksi_to_mpa;
        }
        private void txtTopHaunch_Enter(object sender, System.EventArgs e)
        {
            // The TopHaunch handlers all work on the txtTopHaunchX box, which holds the horizontal
            // haunch size.
            TextEdit.CTextEdit.ControlEnter(txtTopHaunchX);
        }
        private void txtTopHaunch_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtTopHaunchX.Text, txtTopHaunchX.SelectedText);
        }
        /// <summary>
        /// The horizontal haunch is divided by in_to_mm and then capped against ClearSpan before it
        /// is stored and drawn.
        /// </summary>
        private void txtTopHaunch_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtTopHaunchX.Text))
                txtTopHaunchX.Text = "0.0";

            if (System.Convert.ToDouble(txtTopHaunchX.Text) != m_oCulvertData.TopHaunchX)
                txtTopHaunchX.ForeColor = System.Drawing.Color.Blue;

            TextEdit.CTextEdit.ControlLeave(txtTopHaunchX, TextEdit.FieldTypes.Real, (int)((int)(m_oCulvertData.Units) == (int)(UnitTypes.US) ? 4 : 0));


            // The division is done in float and then widened to double, so rTemp carries float
            // precision.
            double rTemp = (float)System.Convert.ToDouble(txtTopHaunchX.Text) / (float)oUnits.in_to_mm;
            // Caps the value at ClearSpan times 12, halved. For example, ClearSpan 10 gives a cap
            // of 60, so a converted 75 stores 60 and a converted 40 stores 40. The box text is not
            // rewritten, so it can still show the uncapped entry.
            rTemp = System.Math.Min(rTemp, (m_oCulvertData.ClearSpan * 12d) / 2d);
            m_oCulvertData.TopHaunchX = (float)rTemp;
            DrawViews();

        }
        private void txtTopHaunchY_Enter(object sender, System.EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtTopHaunchY);
        }
        private void txtTopHaunchY_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtTopHaunchY.Text, txtTopHaunchY.SelectedText);
        }
        /// <summary>
        /// The vertical haunch works like the horizontal one, but its cap comes from ClearHeight.
        /// </summary>
        private void txtTopHaunchY_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtTopHaunchY.Text))
                txtTopHaunchY.Text = "0.0";

            if (System.Convert.ToDouble(txtTopHaunchY.Text) != m_oCulvertData.TopHaunchY)
                txtTopHaunchY.ForeColor = System.Drawing.Color.Blue;

            TextEdit.CTextEdit.ControlLeave(txtTopHaunchY, TextEdit.FieldTypes.Real, (int)((int)(m_oCulvertData.Units) == (int)(UnitTypes.US) ? 4 : 0));



            double rTemp = (float)System.Convert.ToDouble(txtTopHaunchY.Text) / (float)oUnits.in_to_mm;
            // For example, ClearHeight 6 gives a cap of 36, so a converted 50 is stored as 36 and
            // then drawn.
            rTemp = System.Math.Min(rTemp, (m_oCulvertData.ClearHeight * 12d) / 2d);
            m_oCulvertData.TopHaunchY = (float)rTemp;
            DrawViews();

        }
        private void txtTopSlab_Enter(object sender, System.EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtTopSlabThickness);
        }
        private void txtTopSlab_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtTopSlabThickness.Text, txtTopSlabThickness.SelectedText);
        }
        /// <summary>
        /// The top slab uses the same DesignMode split as the interior wall:
        /// OptionalMinValueTopSlab in DesignMode and TopSlabThickness in any other mode.
        /// </summary>
        private void txtTopSlab_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtTopSlabThickness.Text))
                txtTopSlabThickness.Text = "0.0";

            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
            {
                if (System.Convert.ToDouble(txtTopSlabThickness.Text) != m_oCulvertData.OptionalMinValueTopSlab)
                    txtTopSlabThickness.ForeColor = System.Drawing.Color.Blue;
            }
            else
            {
                if (System.Convert.ToDouble(txtTopSlabThickness.Text) != m_oCulvertData.TopSlabThickness)
                    txtTopSlabThickness.ForeColor = System.Drawing.Color.Blue;
            }
            TextEdit.CTextEdit.ControlLeave(txtTopSlabThickness, TextEdit.FieldTypes.Real, (int)((int)(m_oCulvertData.Units) == (int)(UnitTypes.US) ? 4 : 0));
            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
            {
                m_oCulvertData.OptionalMinValueTopSlab = (float)System.Convert.ToDouble(txtTopSlabThickness.Text) / (float)oUnits.in_to_mm;
            }
            else
            {
                m_oCulvertData.TopSlabThickness = (float)System.Convert.ToDouble(txtTopSlabThickness.Text) / (float)oUnits.in_to_mm;
            }
            // Redraws in both modes after the store, so the views use whichever field was just
            // written.
            DrawViews();


        }
        private void txtUserDefinedExposure_Enter(object sender, System.EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtUserDefinedExposure);
        }
        private void txtUserDefinedExposure_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtUserDefinedExposure.Text, txtUserDefinedExposure.SelectedText);
        }
        /// <summary>
        /// Writes the m_rMaxCrackWidthCHBDCUserDefined field directly, divided by in_to_mm. There
        /// is no colour check and no redraw.
        /// </summary>
        private void txtUserDefinedExposure_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtUserDefinedExposure.Text))
                txtUserDefinedExposure.Text = "0.0";

            TextEdit.CTextEdit.ControlLeave(txtUserDefinedExposure, TextEdit.FieldTypes.Real, 2);

            m_oCulvertData.m_rMaxCrackWidthCHBDCUserDefined = (float)System.Convert.ToDouble(txtUserDefinedExposure.Text) / (float)oUnits.in_to_mm;
        }
        private void txtUserDefinedHorzMax_Enter(object sender, System.EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtUserDefinedHorzMax);
        }
        private void txtUserDefinedHorzMax_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtUserDefinedHorzMax.Text, txtUserDefinedHorzMax.SelectedText);
        }
        /// <summary>
        /// The user-defined horizontal maximum has no units and is stored as typed, narrowed to
        /// float, with the integer argument 2.
        /// </summary>
        private void txtUserDefinedHorzMax_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtUserDefinedHorzMax.Text))
                txtUserDefinedHorzMax.Text = "0.0";

            if (System.Convert.ToDouble(txtUserDefinedHorzMax.Text) != m_oCulvertData.InstallTypeHorzMaxUserDefined)
                txtUserDefinedHorzMax.ForeColor = System.Drawing.Color.Blue;
            TextEdit.CTextEdit.ControlLeave(txtUserDefinedHorzMax, TextEdit.FieldTypes.Real, 2);

            m_oCulvertData.InstallTypeHorzMaxUserDefined = (float)(System.Convert.ToDouble(txtUserDefinedHorzMax.Text));
        }
        private void txtUserDefinedHorzMin_Enter(object sender, System.EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtUserDefinedHorzMin);
        }
        private void txtUserDefinedHorzMin_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtUserDefinedHorzMin.Text, txtUserDefinedHorzMin.SelectedText);
        }
        /// <summary>
        /// Same pattern as the horizontal maximum, for InstallTypeHorzMinUserDefined. Nothing here
        /// compares it with the maximum.
        /// </summary>
        private void txtUserDefinedHorzMin_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtUserDefinedHorzMin.Text))
                txtUserDefinedHorzMin.Text = "0.0";

            if (System.Convert.ToDouble(txtUserDefinedHorzMin.Text) != m_oCulvertData.InstallTypeHorzMinUserDefined)
                txtUserDefinedHorzMin.ForeColor = System.Drawing.Color.Blue;
            TextEdit.CTextEdit.ControlLeave(txtUserDefinedHorzMin, TextEdit.FieldTypes.Real, 2);

            m_oCulvertData.InstallTypeHorzMinUserDefined = (float)(System.Convert.ToDouble(txtUserDefinedHorzMin.Text));
        }
        private void txtUserDefinedVert_Enter(object sender, System.EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtUserDefinedVert);
        }
        private void txtUserDefinedVert_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtUserDefinedVert.Text, txtUserDefinedVert.SelectedText);
        }
        /// <summary>
        /// Same pattern again, for the user-defined vertical value InstallTypeVertUserDefined.
        /// </summary>
        private void txtUserDefinedVert_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtUserDefinedVert.Text))
                txtUserDefinedVert.Text = "0.0";



            if (System.Convert.ToDouble(txtUserDefinedVert.Text) != m_oCulvertData.InstallTypeVertUserDefined)
                txtUserDefinedVert.ForeColor = System.Drawing.Color.Blue;
            TextEdit.CTextEdit.ControlLeave(txtUserDefinedVert, TextEdit.FieldTypes.Real, 2);

            m_oCulvertData.InstallTypeVertUserDefined = (float)(System.Convert.ToDouble(txtUserDefinedVert.Text));

        }
        /// <summary>
        /// Left empty; the bottom slab value is not touched on text change.
        /// </summary>
        private void txtBottomSlabThickness_TextChanged(object sender, System.EventArgs e)
        {

        }
        private void frmCulvertProperties_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Tab index 0 opens the physical dimensions page. Every other index, whichever tab it
            // is, opens the material properties page.
            if (tabctlCulvertProperties.SelectedIndex == 0)
            {
                // physical dimensions
                const string sHelpLink = "https://help.example/culvert/pages/physical-dimensions";
                // Builds a Process from a ProcessStartInfo that holds only the page address, then
                // starts it. The Process object is not kept after the call.
                Process oProcess = new Process();
                ProcessStartInfo oProcessStartInfo = new ProcessStartInfo(sHelpLink);
                oProcess.StartInfo = oProcessStartInfo;
                oProcess.Start();
            }
            else
            {
                // material properties
                const string sHelpLink = "https://help.example/culvert/pages/material-properties";
                // Same launch sequence as above, with the material properties address.
                Process oProcess = new Process();
                ProcessStartInfo oProcessStartInfo = new ProcessStartInfo(sHelpLink);
                oProcess.StartInfo = oProcessStartInfo;
                oProcess.Start();
            }


        }

        /// <summary>
        /// Left empty; the clear span is not changed while typing.
        /// </summary>
        private void txtClearSpan_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Left empty, like the other TextChanged handlers. The interior wall value is committed
        /// only when the box is left.
        /// </summary>
        private void txtInteriorWallThickness_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Left empty; the top slab cover is stored only by its Leave handler.
        /// </summary>
        private void txtIntCoverTopSlab_TextChanged(object sender, EventArgs e)
        {

        }
    }
}

/*
 * Moves culvert input between the form's controls and m_oCulvertData in both directions. Most Set
 * methods push stored values into combo boxes, radio buttons and text boxes, formatting them
 * through oUnits for display. Checking a radio button from code also raises its CheckedChanged
 * handler, which records the choice in m_oCulvertData and fills, locks or unlocks the matching
 * text box. ReadDataFromTextBoxes, SsolmeVanTypeAndBoundaryConditions and SetMemberFixities go the
 * other way, turning text and combo indices back into stored values. Several combo indices and
 * enum values are cast to each other directly, so list item order must match enum order.
 */
using System;
using System.Windows.Forms;

using BELNETEC.BrDR.Domain;

namespace SolmeVan
{
    public partial class frmCulvertProperties : System.Windows.Forms.Form
    {

        /// <summary>
        /// CheckedChanged fires for the radio being cleared as well as the one being set, so every
        /// handler here acts only when its own button is now checked. Choosing B2 locks the
        /// vertical box and shows the value Table_7_13 returns for B2, formatted to two decimals.
        /// </summary>
        private void optB2InstallVert_CheckedChanged(object sender, System.EventArgs e)
        {
            if (optB2InstallVert.Checked)
            {
                m_oCulvertData.InstallTypeVert = Renledex.DesignCodes.CHBDC_CSA_S6_06.InstallationTypesBoxSection.B2;
                txtUserDefinedVert.Enabled = false;
                double tmpVert;
                double tmpHorzMin;
                double tmpHorzMax;
                // Table_7_13 returns three values through out parameters, but only the vertical
                // one is used; the horizontal minimum and maximum are discarded here.
                Renledex.DesignCodes.CHBDC_CSA_S6_06.Table_7_13(Renledex.DesignCodes.CHBDC_CSA_S6_06.InstallationTypesBoxSection.B2, out tmpVert, out tmpHorzMin, out tmpHorzMax);

                txtUserDefinedVert.Text = tmpVert.ToString("f2");
            }
        }


        /// <summary>
        /// Selecting the fixed exposure class locks the crack-width box and shows the Table_8_6
        /// value for that class instead of the stored user value.
        /// </summary>
        private void optOtherExposures_CheckedChanged(object sender, System.EventArgs e)
        {
            if (optOtherExposures.Checked)
            {
                m_oCulvertData.m_eExposureTypeCHBDC = Renledex.DesignCodes.CHBDC_CSA_S6_06.ExposureTypes.Other;
                txtUserDefinedExposure.Enabled = false;
                // The table value is scaled by 0.03937 before going to oUnits.dInMm, whereas the
                // user-defined path passes m_rMaxCrackWidthCHBDCUserDefined unscaled, so the two
                // sources are held in different scales.
                double tmpE3 = Renledex.DesignCodes.CHBDC_CSA_S6_06.Table_8_6(Renledex.DesignCodes.CHBDC_CSA_S6_06.ExposureTypes.Other) * 0.03937;
                txtUserDefinedExposure.Text = oUnits.dInMm(tmpE3, 4, 2);
            }
        }


        /// <summary>
        /// Switching to user-defined exposure unlocks the box and reloads the last stored user
        /// crack width, so text left by a fixed choice is replaced rather than kept.
        /// </summary>
        private void optUserDefinedExposure_CheckedChanged(object sender, System.EventArgs e)
        {
            if (optUserDefinedExposure.Checked)
            {
                m_oCulvertData.m_eExposureTypeCHBDC = Renledex.DesignCodes.CHBDC_CSA_S6_06.ExposureTypes.UserDefined;
                txtUserDefinedExposure.Enabled = true;
                txtUserDefinedExposure.Text = oUnits.dInMm((double)m_oCulvertData.m_rMaxCrackWidthCHBDCUserDefined, 4, 2);
            }
        }



        /// <summary>
        /// Unlocks both horizontal boxes and shows the stored user minimum and maximum; the fixed
        /// choices would have left table values in them.
        /// </summary>
        private void optUserDefinedHorz_CheckedChanged(object sender, System.EventArgs e)
        {
            if (optUserDefinedHorz.Checked)
            {
                m_oCulvertData.InstallTypeHorz = Renledex.DesignCodes.CHBDC_CSA_S6_06.InstallationTypesBoxSection.UserDefined;
                txtUserDefinedHorzMin.Enabled = true;
                txtUserDefinedHorzMax.Enabled = true;
                txtUserDefinedHorzMin.Text = m_oCulvertData.InstallTypeHorzMinUserDefined.ToString("f2");
                txtUserDefinedHorzMax.Text = m_oCulvertData.InstallTypeHorzMaxUserDefined.ToString("f2");
            }
        }


        /// <summary>
        /// Unlocks the vertical box and replaces any table value shown there with the stored
        /// user-defined vertical value.
        /// </summary>
        private void optUserDefinedVert_CheckedChanged(object sender, System.EventArgs e)
        {
            if (optUserDefinedVert.Checked)
            {
                m_oCulvertData.InstallTypeVert = Renledex.DesignCodes.CHBDC_CSA_S6_06.InstallationTypesBoxSection.UserDefined;
                txtUserDefinedVert.Enabled = true;
                txtUserDefinedVert.Text = m_oCulvertData.InstallTypeVertUserDefined.ToString("f2");
            }
        }


        /// <summary>
        /// Redraws the plan view whenever the panel is painted, including on resize or
        /// invalidation, so the drawing always reflects current m_oCulvertData.
        /// </summary>
        private void pnlPlanView_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            DrawPlanView();
        }


        /// <summary>
        /// Redraws the section view on every paint of its panel.
        /// </summary>
        private void pnlSectionView_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            DrawSectionView();
        }


        /// <summary>
        /// The same text box serves all three exposure choices; a fixed class locks it and shows a
        /// constant whose value depends on the specification: a plain factor for LRFD, and a number
        /// passed through oUnits.dKinKnmm for the others.
        /// </summary>
        private void radExposureFactorClass1_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radExposureFactorClass1.Checked)
            {
                m_oCulvertData.ExposureFactorType = ExposureFactorTypes.Class1OrModerate;
                txtExposureFactorUserDefined.Enabled = false;
                if (m_oCulvertData.IsSpecificationLRFD())
                    txtExposureFactorUserDefined.Text = "1.00";
                else
                    txtExposureFactorUserDefined.Text = oUnits.dKinKnmm(170, 2);
            }
        }


        /// <summary>
        /// Mirrors the class 1 handler with the second class's constants; the stored user value is
        /// left untouched so it survives switching back.
        /// </summary>
        private void radExposureFactorClass2_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radExposureFactorClass2.Checked)
            {
                m_oCulvertData.ExposureFactorType = ExposureFactorTypes.Class2OrSevere;
                txtExposureFactorUserDefined.Enabled = false;
                
                if (m_oCulvertData.IsSpecificationLRFD())
                    txtExposureFactorUserDefined.Text = "0.75";
                else
                    txtExposureFactorUserDefined.Text = oUnits.dKinKnmm(130, 2);
            }
        }


        /// <summary>
        /// Unlocks the box and shows whichever stored user value belongs to the active
        /// specification: the LRFD field as a plain two-decimal number, the STND field through the
        /// unit conversion.
        /// </summary>
        private void radExposureFactorUserDefined_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radExposureFactorUserDefined.Checked)
            {
                m_oCulvertData.ExposureFactorType = ExposureFactorTypes.UserDefined;
                txtExposureFactorUserDefined.Enabled = true;
                if (m_oCulvertData.IsSpecificationLRFD())
                    txtExposureFactorUserDefined.Text = m_oCulvertData.ExposureFactorUserDefinedValueLRFD.ToString("f2");
                else
                    txtExposureFactorUserDefined.Text = oUnits.dKinKnmm(m_oCulvertData.ExposureFactorUserDefinedValueSTND, 2);
            }
        }


        /// <summary>
        /// Fixed fill choices lock the Fe box and show a constant; FeFactorUserDefined keeps its
        /// stored value so returning to user-defined restores it.
        /// </summary>
        private void radFeFactorCompactedFill_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radFeFactorCompactedFill.Checked)
            {
                m_oCulvertData.FeFactorType = FeFactorTypes.CompactedFill;
                txtFeFactorUserDefined.Enabled = false;
                txtFeFactorUserDefined.Text = "1.15";
            }
        }


        /// <summary>
        /// Same pattern as compacted fill with the uncompacted constant.
        /// </summary>
        private void radFeFactorUncompactedFill_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radFeFactorUncompactedFill.Checked)
            {
                m_oCulvertData.FeFactorType = FeFactorTypes.UncompactedFill;
                txtFeFactorUserDefined.Enabled = false;
                txtFeFactorUserDefined.Text = "1.40";
            }
        }


        /// <summary>
        /// Unlocks the Fe box and restores the stored user value, formatted to two decimals.
        /// </summary>
        private void radFeFactorUserDefined_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radFeFactorUserDefined.Checked)
            {
                m_oCulvertData.FeFactorType = FeFactorTypes.UserDefined;
                txtFeFactorUserDefined.Enabled = true;
                txtFeFactorUserDefined.Text = m_oCulvertData.FeFactorUserDefined.ToString("f2");
            }
        }


        /// <summary>
        /// The granular constant differs by specification: one value for LRFD, another otherwise.
        /// </summary>
        private void radSlopeFactorTypeGranular_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radSlopeFactorTypeGranular.Checked)
            {
                m_oCulvertData.SlopeFactorType = SlopeFactorTypes.Granular;
                txtSlopeFactorUserDefined.Enabled = false;
                if (m_oCulvertData.IsSpecificationLRFD())
                    txtSlopeFactorUserDefined.Text = "1.15";
                else
                    txtSlopeFactorUserDefined.Text = "1.75";
            }
        }


        /// <summary>
        /// The other-soil constant is the same for every specification.
        /// </summary>
        private void radSlopeFactorTypeOther_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radSlopeFactorTypeOther.Checked)
            {
                m_oCulvertData.SlopeFactorType = SlopeFactorTypes.Other;
                txtSlopeFactorUserDefined.Enabled = false;
                txtSlopeFactorUserDefined.Text = "1.00";
            }
        }


        /// <summary>
        /// Unlocks the slope-factor box and restores the stored user value; SetLLDF forces this
        /// branch for LRFD 2013 or later.
        /// </summary>
        private void radSlopeFactorUserDefined_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radSlopeFactorUserDefined.Checked)
            {
                m_oCulvertData.SlopeFactorType = SlopeFactorTypes.UserDefined;
                txtSlopeFactorUserDefined.Enabled = true;
                txtSlopeFactorUserDefined.Text = m_oCulvertData.SlopeFactorUserDefined.ToString("f2");
            }
        }


        private void ReadDataFromTextBoxes(object sender, System.EventArgs e)
        {
            //process them all regardless of which is doesn't matter
            txtName_Leave(sender, e);
            txtClearSpan_Leave(sender, e);
            txtClearHeight_Leave(sender, e);
            txtLength_Leave(sender, e);
            txtFillDepth_Leave(sender, e);
            txtMinFillDepth_Leave(sender, e);
            txtFillDepthIncrement_Leave(sender, e);
            txtTopSlab_Leave(sender, e);
            txtBottomSlab_Leave(sender, e);
            txtExteriorWall_Leave(sender, e);
            txtAddedThicknessBottomSlab_Leave(sender, e);
            txtTopHaunch_Leave(sender, e);
            txtTopHaunchY_Leave(sender, e);
            txtBottomHaunch_Leave(sender, e);
            txtBottomHaunchY_Leave(sender, e);
            txtCulvertSkewAngle_Leave(sender, e);

            if (string.IsNullOrWhiteSpace(txtBridgeWidth.Text))
                txtBridgeWidth.Text = "0.0";
            // The entered width is divided by oUnits.ft_to_m before it is stored; the concrete
            // fields below follow the same pattern with their own oUnits factors.
            m_oCulvertData.BridgeWidth = Convert.ToSingle(txtBridgeWidth.Text) / (float)oUnits.ft_to_m;

            // to avoid exceptions inthe next lines
            if (string.IsNullOrWhiteSpace(txtConcreteStrength.Text))
                txtConcreteStrength.Text = "0.0";
            if (string.IsNullOrWhiteSpace(txtConcreteDensity.Text))
                txtConcreteDensity.Text = "0.0";
            if (string.IsNullOrWhiteSpace(txtConcreteStrength2.Text))
                txtConcreteStrength2.Text = "0.0";
            if (string.IsNullOrWhiteSpace(txtConcreteDensity2.Text))
                txtConcreteDensity2.Text = "0.0";
            // user defined Fss limit
            if (string.IsNullOrWhiteSpace(txtFssLimit.Text))
                txtFssLimit.Text = "0.0";

            // Bottom and top concrete are read from separate box pairs,
            // txtConcreteStrength/Density for the bottom and the "2" boxes for the top.
            m_oCulvertData.ConcreteStrength_Bot = (float)Convert.ToDouble(txtConcreteStrength.Text) / (float)oUnits.ksi_to_mpa;
            m_oCulvertData.ConcreteDensity_Bot = (float)Convert.ToDouble(txtConcreteDensity.Text) / (float)oUnits.kcf_to_kgm3;

            m_oCulvertData.ConcreteStrength_Top = (float)Convert.ToDouble(txtConcreteStrength2.Text) / (float)oUnits.ksi_to_mpa;
            m_oCulvertData.ConcreteDensity_Top = (float)Convert.ToDouble(txtConcreteDensity2.Text) / (float)oUnits.kcf_to_kgm3;

            // user defined Fss limit
            m_oCulvertData.FssLimit = Convert.ToDouble(txtFssLimit.Text);

            txtConcreteElasticity_Leave(sender, e);
            txtSteelElasticity_Leave(sender, e);
            
            txtSteelYield_Leave(sender, e);
            txtSteelAllowStress_Leave(sender, e);
            // The exposure box holds a fixed constant unless the user-defined radio is checked, so
            // it is only read back in that case.
            if (radExposureFactorUserDefined.Checked)
                txtExposureFactorUserDefined_Leave(sender, e);

            txtExtCoverBottomSlab_Leave(sender, e);
            txtExtCoverTopSlab_Leave(sender, e);
            txtExtCoverWalls_Leave(sender, e);
            txtInteriorCover_Leave(sender, e);
            txtIntCoverTopSlab_Leave(sender, e);
            txtIntCoverBottomSlab_Leave(sender, e);

            txtSoilDensity_Leave(sender, e);

            txtGammaFactor1_Leave(sender, e);
            txtGammaFactor2_Leave(sender, e);
            txtFrFactor1_Leave(sender, e);
            txtFrFactor2_Leave(sender, e);
            txtFrFactor3_Leave(sender, e);
            txtSandLtWtFrFactor_Leave(sender, e);
            txtAllLtWtFrFactor_Leave(sender, e);
            txtJointLoc_Leave(sender, e);

            // End skews are read only for cast-in-place culverts, the same condition under which
            // SetEndSkews checks them.
            if (m_oCulvertData.CulvertType == CulvertTypes.CastInPlace)
            {
                txtLeftEndSkew_Leave(sender, e);
                txtRightEndSkew_Leave(sender, e);
            }

            // empty strings permitted
            if (string.IsNullOrWhiteSpace(txtSoilPoissons.Text))
                txtSoilPoissons.Text = "0.0";

            if (string.IsNullOrWhiteSpace(cmbMaxSteelRatio.Text))
                cmbMaxSteelRatio.Text = "0.0";

            if (string.IsNullOrWhiteSpace(txtGamma3.Text))
                txtGamma3.Text = "0.0";

            // Parsed after the blank checks above, so an emptied box stores 0; a Poisson ratio of
            // 0 is later replaced by 0.5 when SetMaterialProperties runs.
            m_oCulvertData.SoilPoissons = Convert.ToDouble(txtSoilPoissons.Text);
            m_oCulvertData.MaxReinforcementCoeff = Convert.ToDouble(cmbMaxSteelRatio.Text);
            // The combo index is cast straight to Gamma3Types, relying on the list order matching
            // the enum; with nothing selected the index is -1 and that value is stored.
            m_oCulvertData.Gamma3Type = (Gamma3Types)cmbGamma3.SelectedIndex;
            m_oCulvertData.GammaFactor3UserDefined = (float)Convert.ToDouble(txtGamma3.Text);
        }


        /// <summary>
        /// Turns the design-type, support and wall-joint combos into stored enums. The index order
        /// must match the items added in SetDesignTypeComboBoxes: 0 four-sided, 1 three-sided, 2
        /// inverted three-sided; any other index, including -1, falls to vertical box.
        /// </summary>
        private void SsolmeVanTypeAndBoundaryConditions()
        {
            if (cmbDesignType.SelectedIndex == 0)
            {
                // 4-sided
                m_oCulvertData.CulvertDesignType = CulvertDesignTypes.Four_Sided;
                m_oCulvertData.BottomSlabSupport = BottomSlabSupportTypes.FullBottomSlab;
            }
            else if (cmbDesignType.SelectedIndex == 1)
            {
                // 3-sided
                m_oCulvertData.CulvertDesignType = CulvertDesignTypes.Three_Sided;
                // For three-sided culverts, support index 0 gives pinned supports with both nodes
                // fixed in place, 1 gives pinned supports with the left node on rollers, and
                // anything else gives fixed supports, leaving LeftNodeOnRollers at its previous
                // value.
                if (cmbSupportTypes.SelectedIndex == 0)
                {
                    m_oCulvertData.BottomSlabSupport = BottomSlabSupportTypes.NoBottomSlabPinnedSupports;
                    m_oCulvertData.LeftNodeOnRollers = false;
                }
                else if (cmbSupportTypes.SelectedIndex == 1)
                {
                    m_oCulvertData.BottomSlabSupport = BottomSlabSupportTypes.NoBottomSlabPinnedSupports;
                    m_oCulvertData.LeftNodeOnRollers = true;
                }
                else
                {
                    m_oCulvertData.BottomSlabSupport = BottomSlabSupportTypes.NoBottomSlabFixedSupports;
                }
            }
            else if (cmbDesignType.SelectedIndex == 2)
            {
                // inverted three sided
                m_oCulvertData.CulvertDesignType = CulvertDesignTypes.Inverted_Three_Sided;
                m_oCulvertData.BottomSlabSupport = BottomSlabSupportTypes.NoBottomSlabPinnedSupports;
                m_oCulvertData.LeftNodeOnRollers = false;
            }
            else
            {
                m_oCulvertData.CulvertDesignType = CulvertDesignTypes.VerticalBox;
                m_oCulvertData.BottomSlabSupport = BottomSlabSupportTypes.FullBottomSlab;
            }
            // Index 0 means restrained deflection; every other index, including no selection,
            // means free.
            if (cmbWallJointDeflection.SelectedIndex == 0)
            {
                m_oCulvertData.WallJointDeflection = WallJointDeflectionss.Restrained;
            }
            else
            {
                m_oCulvertData.WallJointDeflection = WallJointDeflectionss.Free;
            }
            // Index 0 releases moment only; every other index releases moment and shear.
            if (cmbWallJointBC.SelectedIndex == 0)
            {
                m_oCulvertData.WallJointRelease = WallJointReleases.Moment;
            }
            else
            {
                m_oCulvertData.WallJointRelease = WallJointReleases.MomentAndShear;
            }
        }


        /// <summary>
        /// Fills the design-type list only when OnInitialize is true; later calls assume the four
        /// items are already there and just reselect. Assigning SelectedIndex raises the combo's
        /// change event even when called from code.
        /// </summary>
        private void SetDesignTypeComboBoxes(bool OnInitialize)
        {
            if (OnInitialize)
            {
                cmbDesignType.Items.Clear();
                cmbDesignType.Items.Add("Four-Sided");
                cmbDesignType.Items.Add("Three-Sided");
                cmbDesignType.Items.Add("Inv. Three-Sided");
                cmbDesignType.Items.Add("Vertical box");
            }

            if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Four_Sided)
                cmbDesignType.SelectedIndex = 0;
            else if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Three_Sided)
                cmbDesignType.SelectedIndex = 1;
            else if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                cmbDesignType.SelectedIndex = 2;
            else
                cmbDesignType.SelectedIndex = 3;

            // The design type can be changed only in design mode; in analysis mode the combo and
            // its label are greyed out.
            cmbDesignType.Enabled = m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode;
            label11.Enabled = m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode;
        }


        /// <summary>
        /// Warns when cast-in-place end skews make the two culvert ends cross. Skipped when both
        /// skews are 90, where the ends are square. Each end's position is projected at the two
        /// outer faces, split at the centre of the first cell; the culvert is impossible if either
        /// face's first-end position falls below its other-end position.
        /// </summary>
        private void SetEndSkews()
        {
            if ((m_oCulvertData.CulvertType == CulvertTypes.CastInPlace) & ((m_oCulvertData.LeftEndSkewAngle != 90) | (m_oCulvertData.RightEndSkewAngle != 90)))
            {
                float tempWallTh;
                float tempMidWallTh;
                // Analysis mode uses the actual wall thicknesses, design mode the optional minimum
                // values; both are divided by 12 before being combined with ClearSpan.
                if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode)
                {
                    tempWallTh = m_oCulvertData.ExteriorWallThickness / 12;
                }
                else
                {
                    tempWallTh = m_oCulvertData.OptionalMinValueExteriorWall / 12;
                }
                if (m_oCulvertData.NumberOfBoxes > 1)
                {
                    if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode)
                    {
                        tempMidWallTh = m_oCulvertData.InteriorWallThickness / 12;
                    }
                    else
                    {
                        tempMidWallTh = m_oCulvertData.OptionalMinValueInteriorWall / 12;
                    }
                }
                else
                {
                    tempMidWallTh = 0;
                }
                // Example: 2 boxes, ClearSpan 10, interior wall 1 and exterior wall 1 after
                // dividing, gives 2*10 + 1*1 + 2*1 = 23.
                var overAllSpan = m_oCulvertData.NumberOfBoxes * m_oCulvertData.ClearSpan + (m_oCulvertData.NumberOfBoxes - 1) * tempMidWallTh + 2 * tempWallTh;
                // first left hand skew angle from chainage
                float dMaxFill;
                float dMinFill;
                float dMaxFill2;
                float dMinFill2;
                dMaxFill = m_oCulvertData.Length / 2;
                dMaxFill2 = dMaxFill;
                // With the example above, span_ratio1 = (10/2 + 1)/23 ≈ 0.261 and span_ratio2 ≈
                // 0.739, splitting the overall span at the middle of the first cell.
                var span_ratio1 = (m_oCulvertData.ClearSpan / 2 + tempWallTh) / overAllSpan;
                var span_ratio2 = 1 - span_ratio1;
                // Example: Length 40, left skew 45 (tan 1): dMaxFill = 20 + 23*0.261 = 26 and
                // dMaxFill2 = 20 - 23*0.739 = 3.
                dMaxFill += overAllSpan * span_ratio1 / (float)System.Math.Tan(System.Math.PI * m_oCulvertData.LeftEndSkewAngle / 180);
                dMaxFill2 -= overAllSpan * span_ratio2 / (float)System.Math.Tan(System.Math.PI * m_oCulvertData.LeftEndSkewAngle / 180);

                dMinFill = dMinFill2 = -m_oCulvertData.Length / 2;
                // With a right skew of 45 as well: dMinFill = -20 + 6 = -14 and dMinFill2 = -20 -
                // 17 = -37, so neither comparison below holds and no warning appears.
                dMinFill += overAllSpan * span_ratio1 / (float)System.Math.Tan(System.Math.PI * m_oCulvertData.RightEndSkewAngle / 180);
                dMinFill2 -= overAllSpan * span_ratio2 / (float)System.Math.Tan(System.Math.PI * m_oCulvertData.RightEndSkewAngle / 180);

                // Only a message is shown; the skew values stay stored as entered.
                if ((dMaxFill < dMinFill) | (dMaxFill2 < dMinFill2))
                {
                    MessageBox.Show("End skews create impossible culvert.", "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }


        /// <summary>
        /// In range mode, swaps max and min if they were entered the wrong way round, e.g. min 12
        /// and max 4 become min 4 and max 12. With a single fill depth nothing is touched.
        /// </summary>
        private void SetFillDepthRange()
        {
            if (m_oCulvertData.UseRangeOfFillDepths)
            {
                // compare max and min and switch them, if need be.
                if (m_oCulvertData.MinFillDepth > m_oCulvertData.MaxFillDepth)
                {
                    var tempVal = m_oCulvertData.MaxFillDepth;
                    m_oCulvertData.MaxFillDepth = m_oCulvertData.MinFillDepth;
                    m_oCulvertData.MinFillDepth = tempVal;
                }
            }
        }


        /// <summary>
        /// In range mode the main box shows MaxFillDepth; otherwise it shows FillDepth and the min
        /// and increment controls are disabled. This method never re-enables them, and it writes
        /// their text in both modes.
        /// </summary>
        private void SetFillDepths()
        {
            if (m_oCulvertData.UseRangeOfFillDepths)
            {
                lblFillDepth.Text = "Max. Fill Depth:";
                txtFillDepth.Text = oUnits.dFtM(m_oCulvertData.MaxFillDepth, 2);
            }
            else
            {
                lblFillDepth.Text = "Fill Depth:";
                txtFillDepth.Text = oUnits.dFtM(m_oCulvertData.FillDepth, 2);
                // disable elements
                lblMinFillDepth.Enabled = false;
                txtMinFillDepth.Enabled = false;
                lblFillDepthIncrement.Enabled = false;
                txtFillDepthIncrement.Enabled = false;
            }
            txtMinFillDepth.Text = oUnits.dFtM(m_oCulvertData.MinFillDepth, 2);
            txtFillDepthIncrement.Text = oUnits.dFtM(m_oCulvertData.FillDepthIncrement, 2);
        }


        /// <summary>
        /// Loads every material setting into the controls. SetLLDF runs first so the slope-factor
        /// radios are settled before the rest. Radio buttons are set by assigning Checked, which
        /// raises the handlers above and lets them fill the related text boxes.
        /// </summary>
        private void SetMaterialProperties()
        {
            SetLLDF();
            //_________________________________
            //concrete material properties
            //_________________________________
            if (m_oCulvertData.IsSpecificationCHBDC())
            {
                //concrete type
                cmbConcreteType.Items.Clear();
                cmbConcreteType.Items.Add("Normal-Density");
                cmbConcreteType.Items.Add("Semi-Low-Density");
                cmbConcreteType.Items.Add("Low-Density");
            }

            // This adds to the list without clearing it, so for a specification that is both CHBDC
            // and LRFD 7th or later it would follow the three CHBDC items; otherwise it is
            // appended to whatever the list already holds.
            if (m_oCulvertData.IsSpecificationLRFD7thorLater())
            {
                cmbConcreteType.Items.Add("Lightweight");

                if (m_oCulvertData.ConcreteType == ConcreteTypes.Lightweight)
                    lblConcreteType.Text = "Lightweight";
                else
                    lblConcreteType.Text = "Normal Weight";
            }

            // The concrete type enum value is used directly as the list index, so the items above
            // must line up with ConcreteTypes; an index past the item count raises
            // ArgumentOutOfRangeException.
            cmbConcreteType.SelectedIndex = (int)m_oCulvertData.ConcreteType;

            // The removable-concrete group is usable only when WallJointLocation is not its zero
            // value.
            grpRemovableConcrete.Enabled = ((int)m_oCulvertData.WallJointLocation != 0);

            //environment
            if (m_oCulvertData.ExposureFactorType == ExposureFactorTypes.Class1OrModerate)
                radExposureFactorClass1.Checked = true;
            else if (m_oCulvertData.ExposureFactorType == ExposureFactorTypes.Class2OrSevere)
                radExposureFactorClass2.Checked = true;
            else if (m_oCulvertData.ExposureFactorType == ExposureFactorTypes.UserDefined)
            {
                // The text is set again after Checked. If the radio was already checked, its
                // handler did not fire. For non-LRFD specs, the value is shown unit-converted, as
                // the handler does.
                radExposureFactorUserDefined.Checked = true;
                if (m_oCulvertData.IsSpecificationLRFD())
                    txtExposureFactorUserDefined.Text = m_oCulvertData.ExposureFactorUserDefinedValueLRFD.ToString("f2");
                else
                    txtExposureFactorUserDefined.Text = oUnits.dKinKnmm(m_oCulvertData.ExposureFactorUserDefinedValueSTND, 2);
            }

            // STND and AREMA reuse the class 1 and 2 radios with exposure-condition wording and
            // relabel the user box as a z value in oUnits.kin_kNmm.
            if (m_oCulvertData.IsSpecificationSTND() || m_oCulvertData.IsSpecificationAREMA())
            {
                radExposureFactorClass1.Text = "Moderate Exposure Conditions";
                radExposureFactorClass2.Text = "Severe Exposure Conditions";
                lblExposureFactorUserDefined.Text = "z, " + oUnits.kin_kNmm + ":";
            }

            // Any Fe type other than the two fill types is treated as user-defined; the text is
            // set again for the same reason as the exposure factor.
            if (m_oCulvertData.FeFactorType == FeFactorTypes.CompactedFill)
                radFeFactorCompactedFill.Checked = true;
            else if (m_oCulvertData.FeFactorType == FeFactorTypes.UncompactedFill)
                radFeFactorUncompactedFill.Checked = true;
            else
            {
                radFeFactorUserDefined.Checked = true;
                txtFeFactorUserDefined.Text = m_oCulvertData.FeFactorUserDefined.ToString("f2");
            }

            //csa
            if (m_oCulvertData.InstallTypeVert == Renledex.DesignCodes.CHBDC_CSA_S6_06.InstallationTypesBoxSection.B1)
                optB1InstallVert.Checked = true;
            else if (m_oCulvertData.InstallTypeVert == Renledex.DesignCodes.CHBDC_CSA_S6_06.InstallationTypesBoxSection.B2)
                optB2InstallVert.Checked = true;
            else
            {
                optUserDefinedVert.Checked = true;
                txtUserDefinedVert.Text = m_oCulvertData.InstallTypeVertUserDefined.ToString("f2");
            }

            // The horizontal group follows the same rule, restoring both stored user minimum and
            // maximum.
            if (m_oCulvertData.InstallTypeHorz == Renledex.DesignCodes.CHBDC_CSA_S6_06.InstallationTypesBoxSection.B1)
                optB1InstallHorz.Checked = true;
            else if (m_oCulvertData.InstallTypeHorz == Renledex.DesignCodes.CHBDC_CSA_S6_06.InstallationTypesBoxSection.B2)
                optB2InstallHorz.Checked = true;
            else
            {
                optUserDefinedHorz.Checked = true;
                txtUserDefinedHorzMin.Text = m_oCulvertData.InstallTypeHorzMinUserDefined.ToString("f2");
                txtUserDefinedHorzMax.Text = m_oCulvertData.InstallTypeHorzMaxUserDefined.ToString("f2");
            }


            // cracking width
            if (m_oCulvertData.m_eExposureTypeCHBDC == Renledex.DesignCodes.CHBDC_CSA_S6_06.ExposureTypes.Aggressive)
                optAggressiveExposure.Checked = true;
            else if (m_oCulvertData.m_eExposureTypeCHBDC == Renledex.DesignCodes.CHBDC_CSA_S6_06.ExposureTypes.Other)
                optOtherExposures.Checked = true;
            else
            {
                optUserDefinedExposure.Checked = true;
                txtUserDefinedExposure.Text = oUnits.dInMm(m_oCulvertData.m_rMaxCrackWidthCHBDCUserDefined, 4, 2);
            }
            txtFssLimit.Text = m_oCulvertData.FssLimit.ToString("f2");

            //concrete strength
            txtConcreteStrength.Text = oUnits.dKsiMpa(m_oCulvertData.ConcreteStrength_Bot, 3, 2);
            txtConcreteDensity.Text = oUnits.dKcfKgm3(m_oCulvertData.ConcreteDensity_Bot, 3, 0);
            txtDensityEc.Text = oUnits.dKcfKgm3(m_oCulvertData.ConcreteDensityEc_Bot, 3, 0);
            txtConcreteElasticity.Text = oUnits.dKsiMpa(m_oCulvertData.ConcreteElasticity_Bot, 0);

            txtConcreteStrength2.Text = oUnits.dKsiMpa(m_oCulvertData.ConcreteStrength_Top, 3, 2);
            txtConcreteDensity2.Text = oUnits.dKcfKgm3(m_oCulvertData.ConcreteDensity_Top, 3, 0);
            txtDensityEc_top.Text = oUnits.dKcfKgm3(m_oCulvertData.ConcreteDensityEc_Top, 3, 0);
            txtConcreteElasticity2.Text = oUnits.dKsiMpa(m_oCulvertData.ConcreteElasticity_Top, 0);

            //steel
            txtSteelYield.Text = oUnits.dKsiMpa(m_oCulvertData.SteelYield, 2, 1);
            txtSteelAllowStress.Text = oUnits.dKsiMpa(m_oCulvertData.SteelAllowStress, 2, 1);
            txtSteelElasticity.Text = oUnits.dKsiMpa(m_oCulvertData.SteelElasticity, 0);

            //cover
            txtInteriorCover.Text = oUnits.dInMm(m_oCulvertData.CoverInterior, 4, 0);
            txtExtCoverTopSlab.Text = oUnits.dInMm(m_oCulvertData.CoverExteriorTopSlab, 4, 0);
            txtIntCoverTopSlab.Text = oUnits.dInMm(m_oCulvertData.CoverInteriorTop, 4, 0);
            txtExtCoverWalls.Text = oUnits.dInMm(m_oCulvertData.CoverExteriorWalls, 4, 0);

            // An inverted three-sided culvert shows the top-slab cover values in the bottom-slab
            // boxes, matching the top/bottom swap in SetMemberFixities.
            if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
            {
                txtExtCoverBottomSlab.Text = oUnits.dInMm(m_oCulvertData.CoverExteriorTopSlab, 4, 0);
                txtIntCoverBottomSlab.Text = oUnits.dInMm(m_oCulvertData.CoverInteriorTop, 4, 0);
            }
            else
            {
                txtExtCoverBottomSlab.Text = oUnits.dInMm(m_oCulvertData.CoverExteriorBottomSlab, 4, 0);
                txtIntCoverBottomSlab.Text = oUnits.dInMm(m_oCulvertData.CoverInteriorBottom, 4, 0);
            }

            //soil density 
            txtSoilDensity.Text = oUnits.dKcfKgm3(m_oCulvertData.SoilDensity, 3, 0);

            //shear steel properties
            txtReinforcingDiameter.Text = oUnits.dInMm(m_oCulvertData.ReinforcingDiameter, 4, 0);
            txtShearSteelYield.Text = oUnits.dKsiMpa(m_oCulvertData.ShearSteelYield, 2, 1);

            txtGammaFactor1.Text = m_oCulvertData.GammaFactor1.ToString("f2");
            txtGammaFactor2.Text = m_oCulvertData.GammaFactor2.ToString("f2");
            txtFrFactor1.Text = m_oCulvertData.FrFactor1.ToString("f2");
            txtFrFactor2.Text = m_oCulvertData.FrFactor2.ToString("f2");
            txtFrFactor3.Text = m_oCulvertData.FrFactor3.ToString("f2");
            txtSandLtWtFrFactor.Text = m_oCulvertData.SandLtWtFrFactor.ToString("f2");
            txtAllLtWtFrFactor.Text = m_oCulvertData.AllLtWtFrFactor.ToString("f2");
            cmbMaxSteelRatio.Text = m_oCulvertData.MaxReinforcementCoeff.ToString("f2");

            // user-defined gamma3
            cmbGamma3.SelectedIndex = (int)m_oCulvertData.Gamma3Type;
            txtGamma3.Text = m_oCulvertData.GammaFactor3UserDefined.ToString("f2");
            // The user gamma box is unlocked only when the selected item's text is exactly "User
            // Defined".
            txtGamma3.Enabled = (cmbGamma3.SelectedItem.ToString() == "User Defined");
            // Load factor design hides the allowable steel stress; every other design method shows
            // it.
            if (m_oCulvertData.DesignMethod == DesignMethodTypes.LoadFactor)
            {
                lblSteelAllowStress.Visible = false;
                txtSteelAllowStress.Visible = false;
            }
            else
            {
                lblSteelAllowStress.Visible = true;
                txtSteelAllowStress.Visible = true;
            }

            // A Poisson ratio of 0 is replaced by 0.5 in the stored data itself, not just on
            // screen, and is shown with default formatting.
            if (m_oCulvertData.SoilPoissons == 0) m_oCulvertData.SoilPoissons = 0.5;
            txtSoilPoissons.Text = m_oCulvertData.SoilPoissons.ToString();
        }


        /// <summary>
        /// For LRFD 2013 or later the slope factor is forced to user-defined and the two fixed
        /// radios are disabled; earlier specifications restore the stored choice. This method does
        /// not re-enable the fixed radios.
        /// </summary>
        private void SetLLDF()
        {
            if (m_oCulvertData.IsSpecificationLRFD_2013orLater())
            {
                radSlopeFactorTypeGranular.Enabled = false;
                radSlopeFactorTypeOther.Enabled = false;
                radSlopeFactorUserDefined.Checked = true;
                txtSlopeFactorUserDefined.Text = m_oCulvertData.SlopeFactorUserDefined.ToString("f2");
            }
            else
            {
                if (m_oCulvertData.SlopeFactorType == SlopeFactorTypes.Granular)
                    radSlopeFactorTypeGranular.Checked = true;
                else if (m_oCulvertData.SlopeFactorType == SlopeFactorTypes.Other)
                    radSlopeFactorTypeOther.Checked = true;
                else
                {
                    radSlopeFactorUserDefined.Checked = true;
                    txtSlopeFactorUserDefined.Text = m_oCulvertData.SlopeFactorUserDefined.ToString("f2");
                }
            }
        }


        /// <summary>
        /// Any index other than 0, including -1 for no selection, maps to code 1. For inverted
        /// three-sided culverts the top-slab combo drives the bottom slab and the bottom-slab combo
        /// drives the top slab; the wall codes are read the same way in both cases.
        /// </summary>
        private void SetMemberFixities()
        {
            // 0 = fix(ed), 1 = pin(ed)
            // need to reverse for inverted culverts
            if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
            {
                m_oCulvertData.FixityCodeBottomSlab = (FixityCodeTypes)(cmbTopSlab.SelectedIndex == 0 ? 0 : 1);
                m_oCulvertData.FixityCodeTopSlab = (FixityCodeTypes)(cmbBotSlab.SelectedIndex == 0 ? 0 : 1);
                m_oCulvertData.FixityCodeExteriorWall = (FixityCodeTypes)(cmbExtWall.SelectedIndex == 0 ? 0 : 1);
                m_oCulvertData.FixityCodeInteriorWall = (FixityCodeTypes)(cmbIntWall.SelectedIndex == 0 ? 0 : 1);
            }
            else
            {
                m_oCulvertData.FixityCodeTopSlab = (FixityCodeTypes)(cmbTopSlab.SelectedIndex == 0 ? 0 : 1);
                m_oCulvertData.FixityCodeBottomSlab = (FixityCodeTypes)(cmbBotSlab.SelectedIndex == 0 ? 0 : 1);
                m_oCulvertData.FixityCodeExteriorWall = (FixityCodeTypes)(cmbExtWall.SelectedIndex == 0 ? 0 : 1);
                m_oCulvertData.FixityCodeInteriorWall = (FixityCodeTypes)(cmbIntWall.SelectedIndex == 0 ? 0 : 1);
            }
        }

    }

}

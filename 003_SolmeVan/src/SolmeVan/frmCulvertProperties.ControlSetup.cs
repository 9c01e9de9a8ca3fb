/*
 * Loads one culvert's settings from m_oCulvertData into the property dialog, sets which controls
 * are enabled, visible and labelled, and writes edited text-box values back. The Set* methods read
 * the shared m_oCulvertData and, except for SetVisibilityForDesignType, change only controls. Each
 * Leave handler follows the same order: a blank box becomes "0.0", a value that differs from the
 * stored one turns blue, CTextEdit.ControlLeave reformats the text, and the number is stored,
 * usually after dividing by an oUnits factor. Geometry edits then call DrawViews.
 * SetWallJointRadioButtons depends on the item order that SetWallJointProperties gives
 * cmbJointLocation.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace SolmeVan
{
    public partial class frmCulvertProperties : Form
    {
        #region Methods
        /// <summary>
        /// Fills the physical-dimension boxes from m_oCulvertData: lengths through oUnits.dFtM,
        /// thicknesses and haunches through oUnits.dInMm. Design mode shows the OptionalMinValue*
        /// minimums and analysis mode shows the actual thicknesses. For an Inverted_Three_Sided
        /// culvert, every bottom-slab and bottom-haunch box shows the matching top value. This
        /// mirrors the Leave handlers below, which write bottom-box edits into the top fields for
        /// that type.
        /// </summary>
        void SetPhysicalDimensions()
        {
            this.txtName.Text = m_oCulvertData.CulvertName;
            // NumericUpDown.Value throws if the value is outside the control's Minimum..Maximum,
            // so NumberOfBoxes must already be within the range set for numNoOfBoxes.
            this.numNoOfBoxes.Value = m_oCulvertData.NumberOfBoxes;
            // Skew angles are shown in the stored units with two decimals; oUnits does no
            // conversion on them.
            this.txtCulvertSkewAngle.Text = m_oCulvertData.CulvertSkewAngle.ToString("f2");
            this.txtLeftEndSkew.Text = m_oCulvertData.LeftEndSkewAngle.ToString("f2");
            this.txtRightEndSkew.Text = m_oCulvertData.RightEndSkewAngle.ToString("f2");
            this.chkUseRangeOfFillDepths.Checked = m_oCulvertData.UseRangeOfFillDepths;
            this.txtClearSpan.Text = oUnits.dFtM((double)m_oCulvertData.ClearSpan, 4, 2);
            this.txtClearHeight.Text = oUnits.dFtM((double)m_oCulvertData.ClearHeight, 4, 2);
            this.txtLength.Text = oUnits.dFtM((double)m_oCulvertData.Length, 4, 2);
            this.txtBridgeWidth.Text = oUnits.dFtM((double)m_oCulvertData.BridgeWidth, 2, 2);
            // In design mode the thickness boxes edit the minimum values; txtBottomSlab_Leave uses
            // the same mode test to choose which field receives the edit.
            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
            {
                this.txtTopSlabThickness.Text = oUnits.dInMm((double)m_oCulvertData.OptionalMinValueTopSlab, 4, 0);
                this.txtBottomSlabThickness.Text = m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided ?
                    oUnits.dInMm(m_oCulvertData.OptionalMinValueTopSlab, 4, 0) : oUnits.dInMm(m_oCulvertData.OptionalMinValueBottomSlab, 4, 0);
                this.txtExteriorWallThickness.Text = oUnits.dInMm((double)m_oCulvertData.OptionalMinValueExteriorWall, 4, 0);
                this.txtInteriorWallThickness.Text = oUnits.dInMm((double)m_oCulvertData.OptionalMinValueInteriorWall, 4, 0);
            }
            else
            {
                this.txtTopSlabThickness.Text = oUnits.dInMm((double)m_oCulvertData.TopSlabThickness, 4, 0);
                this.txtBottomSlabThickness.Text = m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided ? 
                    oUnits.dInMm(m_oCulvertData.TopSlabThickness, 4, 0) : oUnits.dInMm(m_oCulvertData.BottomSlabThickness, 4, 0);
                this.txtExteriorWallThickness.Text = oUnits.dInMm((double)m_oCulvertData.ExteriorWallThickness, 4, 0);
                this.txtInteriorWallThickness.Text = oUnits.dInMm((double)m_oCulvertData.InteriorWallThickness, 4, 0);
            }
            this.txtAddedThicknessBottomSlab.Text = oUnits.dInMm((double)m_oCulvertData.AddedThicknessForBottomSlab, 4, 0);
            this.txtTopHaunchX.Text = oUnits.dInMm((double)m_oCulvertData.TopHaunchX, 4, 0);
            this.txtBottomHaunchX.Text = m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided ?
                    oUnits.dInMm(m_oCulvertData.TopHaunchX, 4, 0) : oUnits.dInMm(m_oCulvertData.BottomHaunchX, 4, 0);
            this.txtTopHaunchY.Text = oUnits.dInMm((double)m_oCulvertData.TopHaunchY, 4, 0);
            this.txtBottomHaunchY.Text = m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided ?
                    oUnits.dInMm(m_oCulvertData.TopHaunchY, 4, 0) : oUnits.dInMm(m_oCulvertData.BottomHaunchY, 4, 0);
        }
        /// <summary>
        /// Changes the layout only for a CHBDC specification: it hides the five factor groups and
        /// shows the arch-factor and crack-width groups. For any other specification the method
        /// changes nothing, so the groups keep their designer settings.
        /// </summary>
        void SetStuffForCHBDC()
        {
            if (m_oCulvertData.IsSpecificationCHBDC())
            {
                grpFrFactors.Visible = false;
                grpMcrFactor.Visible = false;
                grpExposureFactor.Visible = false;
                grpFeFactor.Visible = false;
                grpSlopeFactor.Visible = false;
                grpHorizArchFactor.Visible = true;
                grpVertArchFactor.Visible = true;
                grpCrackWidth.Visible = true;
            }
        }
        /// <summary>
        /// cmbSupportTypes is filled only when OnInitialize is true; later calls just reselect and
        /// re-enable. Its item indices are 0 Pin-Pin, 1 Pin-Roller, 2 Fixed-Fixed. This method
        /// never selects index 2.
        /// </summary>
        void SetSupportTypeComboBox(bool OnInitialize)
        {
            if (OnInitialize)
            {
                this.cmbSupportTypes.Items.Clear();
                this.cmbSupportTypes.Items.Add("Pin-Pin"); // 0
                this.cmbSupportTypes.Items.Add("Pin-Roller"); // 1
                this.cmbSupportTypes.Items.Add("Fixed-Fixed"); // 2
            }
            // A culvert with BottomSlabSupport 0, or one of type Inverted_Three_Sided, is fixed at
            // Pin-Roller. Both the combo and its text box are locked so the user cannot pick
            // another support.
            if (m_oCulvertData.BottomSlabSupport == 0 || m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
            {
                this.cmbSupportTypes.SelectedIndex = 1;
                this.cmbSupportTypes.Enabled = false;
                this.txtSuppotTypes.Enabled = false;
            }
            else
            {
                // Otherwise LeftNodeOnRollers alone decides the choice: true gives Pin-Roller (1)
                // and false gives Pin-Pin (0).
                if (m_oCulvertData.LeftNodeOnRollers)
                    this.cmbSupportTypes.SelectedIndex = 1;
                else
                    this.cmbSupportTypes.SelectedIndex = 0;
                this.cmbSupportTypes.Enabled = true;
                this.txtSuppotTypes.Enabled = true;
            }
        }
        /// <summary>
        /// Relabels units only for Metric. For any other unit system the designer's label text
        /// stays as it is, so those labels must already read in US units.
        /// </summary>
        void SetText()
        {
            if (m_oCulvertData.Units == UnitTypes.Metric)
            {
                this.lblClearSpan.Text = "Clear Span, m:";
                this.lblClearHeight.Text = "Clear Height, m:";
                this.lblLength.Text = "Length, m:";
                this.lblBridgeWidth.Text = "Bridge Width, m:";
                this.grpSlabAndWallDimensions.Text = "Slab and Wall Dimensions, mm";
                this.grpHaunchDimensions.Text = "Haunch Dimensions, mm";
                this.grpFillDepth.Text = "Fill Depth, m";
                this.grpCrackWidth.Text = "Maximum Crack Width, mm";
                this.lblConcreteStrength.Text = "Strength, f'c, MPa:";
                this.lblConcreteDensity.Text = "Density, kg/m3:";
                this.lblConcreteElasticity.Text = "Elasticity, Ec, MPa:";
                this.grpReinforcementCover.Text = "Reinforcement Cover, mm";
                this.lblSteelYield.Text = "Yield, fy, MPa:";
                this.lblSteelAllowStress.Text = "Allow Stress, MPa:";
                this.lblSteelElasticity.Text = "Elasticity, Es, MPa:";
                this.lblReinforcingDiameter.Text = "Reinforcing Diameter, mm:";
                this.lblShearSteelYield.Text = "Shear Steel Yield, MPa:";
                this.lblSoilDensity.Text = "Density, kg/m3:";
            }
        }
        /// <summary>
        /// Switches the slab, haunch and cover controls by support and design type. This method
        /// also writes to the data: when BottomSlabSupport is 0 it resets
        /// m_oCulvertData.LeftNodeOnRollers to false.
        /// </summary>
        void SetVisibilityForDesignType()
        {
            if (m_oCulvertData.BottomSlabSupport != 0)
            {
                // bF is true only for Three_Sided and bT is always its opposite. A Three_Sided
                // culvert therefore gets top-slab controls on and bottom-slab controls off. Any
                // other type with BottomSlabSupport not 0, such as Inverted_Three_Sided, gets the
                // reverse.
                bool bF = m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Three_Sided ? true : false;
                bool bT = bF == true ? false : true;
                this.lblBottomThickness.Enabled = bT;
                this.txtBottomSlabThickness.Enabled = bT;
                this.lblBottomHaunch.Enabled = bT;
                this.txtBottomHaunchX.Enabled = bT;
                this.txtBottomHaunchY.Enabled = bT;
                this.label29.Enabled = bT;
                this.label24.Enabled = bT;
                this.label23.Enabled = bT;
                this.txtBottomHaunchY.Enabled = bT;
                this.cmbBotSlab.Enabled = bT;
                this.label16.Enabled = bT;
                this.label2.Enabled = bT;
                this.txtExtCoverBottomSlab.Enabled = bT;
                this.txtIntCoverBottomSlab.Enabled = bT;
                // In this branch the wall-joint combo and the added-bottom-slab-thickness controls
                // are disabled whatever bF is.
                this.cmbWallJoint.Enabled = false;
                this.lblTopThickness.Enabled = bF;
                this.txtTopSlabThickness.Enabled = bF;
                this.lblTopHaunch.Enabled = bF;
                this.txtTopHaunchX.Enabled = bF;
                this.txtTopHaunchY.Enabled = bF;
                this.label28.Enabled = bF;
                this.label13.Enabled = bF;
                this.label12.Enabled = bF;
                this.txtTopHaunchY.Enabled = bF;
                this.cmbTopSlab.Enabled = bF;
                this.label15.Enabled = bF;
                this.label6.Enabled = bF;
                this.txtExtCoverTopSlab.Enabled = bF;
                this.txtIntCoverTopSlab.Enabled = bF;
                this.lblAddedThicknessBottomSlab.Enabled = false;
                this.txtAddedThicknessBottomSlab.Enabled = false;
                // The fill-depth group follows the top-slab state, so it is enabled only for
                // Three_Sided.
                this.grpFillDepth.Enabled = bF;
            }
            else
            {
                // BottomSlabSupport 0 turns every slab, haunch and cover control back on. Only the
                // two slab fixity combos depend on mode: they stay disabled in analysis mode, as
                // SetWallSlabProperties also does.
                m_oCulvertData.LeftNodeOnRollers = false;
                this.lblBottomThickness.Enabled = true;
                this.txtBottomSlabThickness.Enabled = true;
                this.lblAddedThicknessBottomSlab.Enabled = true;
                this.txtAddedThicknessBottomSlab.Enabled = true;
                this.lblBottomHaunch.Enabled = true;
                this.txtBottomHaunchX.Enabled = true;
                this.txtBottomHaunchY.Enabled = true;
                this.label24.Enabled = true;
                this.label23.Enabled = true;
                this.label29.Enabled = true;
                if (!(m_oCulvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode))
                {
                    this.cmbBotSlab.Enabled = true;
                    this.cmbTopSlab.Enabled = true;
                }
                else
                {
                    this.cmbBotSlab.Enabled = false;
                    this.cmbTopSlab.Enabled = false;
                }
                this.label16.Enabled = true;
                this.label2.Enabled = true;
                this.txtExtCoverBottomSlab.Enabled = true;
                this.txtIntCoverBottomSlab.Enabled = true;
                this.cmbWallJoint.Enabled = true;
                this.lblTopThickness.Enabled = true;
                this.txtTopSlabThickness.Enabled = true;
                this.lblTopHaunch.Enabled = true;
                this.txtTopHaunchX.Enabled = true;
                this.txtTopHaunchY.Enabled = true;
                this.label28.Enabled = true;
                this.label13.Enabled = true;
                this.label12.Enabled = true;
                this.txtTopHaunchY.Enabled = true;
                this.label15.Enabled = true;
                this.label6.Enabled = true;
                this.txtExtCoverTopSlab.Enabled = true;
                this.txtIntCoverTopSlab.Enabled = true;
                this.grpFillDepth.Enabled = true;
            }
        }
        /// <summary>
        /// Only disables. In analysis mode the box count and both end-skew inputs are locked.
        /// Design mode leaves them as they are, so this method does not undo the lock in
        /// SetVisibilityForPrecast.
        /// </summary>
        void SetVisibilityForMode()
        {
            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode)
            {
                this.numNoOfBoxes.Enabled = false;
                this.lblNoOfBoxes.Enabled = false;
                this.lblRightEndSkew.Enabled = false;
                this.txtRightEndSkew.Enabled = false;
                this.lblLeftEndSkew.Enabled = false;
                this.txtLeftEndSkew.Enabled = false;
            }
        }
        /// <summary>
        /// A single-box culvert has no interior wall, so its thickness and fixity inputs are
        /// disabled. With two or more boxes the thickness is editable. The fixity combo stays
        /// locked in analysis mode, which matches SetWallSlabProperties.
        /// </summary>
        void SetVisibilityForNumberOfCells()
        {
            if (m_oCulvertData.NumberOfBoxes == 1)
            {
                this.lblInteriorThcikness.Enabled = false;
                this.txtInteriorWallThickness.Enabled = false;
                label31.Enabled = false;
                cmbIntWall.Enabled = false;
            }
            else
            {
                this.lblInteriorThcikness.Enabled = true;
                this.txtInteriorWallThickness.Enabled = true;
                label31.Enabled = true;
                if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode)
                    cmbIntWall.Enabled = false;
                else
                    cmbIntWall.Enabled = true;
            }
        }
        /// <summary>
        /// For precast culverts both end-skew inputs are disabled. Other culvert types keep
        /// whatever state earlier calls left.
        /// </summary>
        void SetVisibilityForPrecast()
        {
            if (m_oCulvertData.CulvertType == CulvertTypes.Precast)
            {
                this.lblLeftEndSkew.Enabled = false;
                this.txtLeftEndSkew.Enabled = false;
                this.lblRightEndSkew.Enabled = false;
                this.txtRightEndSkew.Enabled = false;
            }
        }
        /// <summary>
        /// Enables the cracking-factor groups by specification edition. The branches are exclusive:
        /// LRFD 5th enables only grpFrFactors and disables the first factor. A 2013-or-later
        /// edition enables grpMcrFactor and grpFrFactors and disables the second factor. Any other
        /// specification leaves both groups as they are.
        /// </summary>
        void SetVisibilityForSpecification()
        {
            if (m_oCulvertData.IsSpecificationLRFD5th())
            {
                grpFrFactors.Enabled = true;
                lblFrFactor1.Enabled = false;
                txtFrFactor1.Enabled = false;
            }
            else if (m_oCulvertData.IsSpecificationLRFD_2013orLater())
            {
                grpMcrFactor.Enabled = true;
                grpFrFactors.Enabled = true;
                lblFrFactor2.Enabled = false;
                txtFrFactor2.Enabled = false;
                // This test is reached only after the 2013-or-later test passes. For 7th or later
                // it hides the Fr panel and label, shows lblConcreteType and hides
                // cmbConcreteType.
                if (m_oCulvertData.IsSpecificationLRFD7thorLater())
                {
                    pnlFrFactor.Visible = false;
                    lblFrFactor.Visible = false;
                    lblConcreteType.Visible = true;
                    cmbConcreteType.Visible = false;
                }
            }
            // Bridge width is hidden for every specification, even though SetPhysicalDimensions
            // and txtBridgeWidth_Leave still fill and read it.
            lblBridgeWidth.Visible = false;
            txtBridgeWidth.Visible = false;
        }
        /// <summary>
        /// Builds the wall-joint controls from WallJointLocation, WallJointRelease and
        /// WallJointDeflection. OnInitialize guards only the joint-distance text and the first
        /// enable states. All three combos are cleared and refilled on every call, so calling this
        /// again does not duplicate their items.
        /// </summary>
        void SetWallJointProperties(bool OnInitialize)
        {
            if (OnInitialize)
            {
                // On the first call the wall-joint combo is locked for Three_Sided, and the joint
                // boundary-condition combo starts enabled. Later branches may disable it again.
                this.txtJointLoc.Text = m_oCulvertData.WallJointLocationValue.ToString("f2");
                if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Three_Sided)
                    cmbWallJoint.Enabled = false;
                else
                    cmbWallJoint.Enabled = true;
                cmbWallJointBC.Enabled = true;
                lblWallJointBC.Enabled = true;
            }
            // The item order here defines the indices used below and in SetWallJointRadioButtons:
            // 0 None, 1 Top, 2 Bottom, 3 Dist. from Centerline, 4 Top and Bottom.
            cmbJointLocation.Items.Clear();
            cmbJointLocation.Items.Add("None");
            cmbJointLocation.Items.Add("Top");
            cmbJointLocation.Items.Add("Bottom");
            cmbJointLocation.Items.Add("Dist. from Centerline");
            cmbJointLocation.Items.Add("Top and Bottom");
            // Every joint location except None retitles groupBox5 "Concrete - Bottom"; None uses
            // "Concrete". Only the distance choice shows the distance box and its label.
            if (m_oCulvertData.WallJointLocation == WallJointLocations.Top)
            {
                this.cmbJointLocation.SelectedIndex = 1;
                this.txtJointLoc.Visible = false;
                this.label35.Visible = false;
                this.groupBox5.Text = "Concrete - Bottom";
            }
            else if (m_oCulvertData.WallJointLocation == WallJointLocations.Bottom)
            {
                this.cmbJointLocation.SelectedIndex = 2;
                this.txtJointLoc.Visible = false;
                this.label35.Visible = false;
                this.groupBox5.Text = "Concrete - Bottom";
            }
            else if (m_oCulvertData.WallJointLocation == WallJointLocations.TopAndBottom)
            {
                this.cmbJointLocation.SelectedIndex = 4;
                this.txtJointLoc.Visible = false;
                this.label35.Visible = false;
                this.groupBox5.Text = "Concrete - Bottom";
            }
            else if (m_oCulvertData.WallJointLocation == WallJointLocations.None)
            {
                // With no joint there is no release to set, so the boundary-condition combo and
                // its label are disabled. This applies on later calls too, where OnInitialize
                // would not re-enable them.
                this.cmbJointLocation.SelectedIndex = 0;
                this.txtJointLoc.Visible = false;
                this.label35.Visible = false;
                this.groupBox5.Text = "Concrete";
                cmbWallJointBC.Enabled = false;
                lblWallJointBC.Enabled = false;
            }
            else
            {
                // Every location not matched above falls here and is shown as the
                // centerline-distance choice (index 3).
                this.cmbJointLocation.SelectedIndex = 3;
                this.txtJointLoc.Visible = true;
                this.label35.Visible = true;
                this.groupBox5.Text = "Concrete - Bottom";
            }
            cmbWallJointBC.Items.Clear();
            cmbWallJointBC.Items.Add("Moment");
            cmbWallJointBC.Items.Add("Moment and Shear");
            // A joint at both top and bottom locks the boundary-condition combo. Its selection is
            // still set from WallJointRelease below.
            if (m_oCulvertData.WallJointLocation == WallJointLocations.TopAndBottom)
            {
                cmbWallJointBC.Enabled = false;
            }
            // Moment selects index 0; any other release value selects "Moment and Shear" (1).
            if (m_oCulvertData.WallJointRelease == WallJointReleases.Moment)
                cmbWallJointBC.SelectedIndex = 0;
            else
                cmbWallJointBC.SelectedIndex = 1;
            // The joint-location inputs can be edited only in design mode, whatever joint was
            // chosen.
            cmbJointLocation.Enabled = m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode;
            txtJointLoc.Enabled = m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode;
            label35.Enabled = m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode;
            cmbWallJointDeflection.Items.Clear();
            cmbWallJointDeflection.Items.Add("Restrained");
            cmbWallJointDeflection.Items.Add("Free");
            // Deflection applies only to a joint at a set distance from the centerline. For every
            // other location the combo is locked on "Free" (1). For the distance choice,
            // Restrained maps to 0 and any other value to 1.
            if (this.cmbJointLocation.SelectedIndex == 3)
            {
                this.lblWallJointDeflection.Enabled = m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode;
                this.cmbWallJointDeflection.Enabled = m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode;
                cmbWallJointDeflection.SelectedIndex = (m_oCulvertData.WallJointDeflection == WallJointDeflectionss.Restrained) ? 0 : 1;
            }
            else
            {
                this.lblWallJointDeflection.Enabled = false;
                this.cmbWallJointDeflection.Enabled = false;
                cmbWallJointDeflection.SelectedIndex = 1;
            }
        }
        /// <summary>
        /// The indices follow the item order filled by SetWallJointProperties, so that method must
        /// have filled the combo first. Only Top, Bottom, Top and Bottom, and Other get their own
        /// index; every other location selects index 0.
        /// </summary>
        void SetWallJointRadioButtons()
        {
            // Resets only the selection and the distance box's visibility. Unlike
            // SetWallJointProperties, it leaves groupBox5's title and all enable states unchanged.
            if (m_oCulvertData.WallJointLocation == WallJointLocations.Top)
            {
                cmbJointLocation.SelectedIndex = 1;
                this.txtJointLoc.Visible = false;
                this.label35.Visible = false;
            }
            else if (m_oCulvertData.WallJointLocation == WallJointLocations.Bottom)
            {
                cmbJointLocation.SelectedIndex = 2;
                this.txtJointLoc.Visible = false;
                this.label35.Visible = false;
            }
            else if (m_oCulvertData.WallJointLocation == WallJointLocations.TopAndBottom)
            {
                cmbJointLocation.SelectedIndex = 4;
                this.txtJointLoc.Visible = false;
                this.label35.Visible = false;
            }
            else if (m_oCulvertData.WallJointLocation == WallJointLocations.Other)
            {
                cmbJointLocation.SelectedIndex = 3;
                this.txtJointLoc.Visible = true;
                this.label35.Visible = true;
            }
            else
            {
                cmbJointLocation.SelectedIndex = 0;
                this.txtJointLoc.Visible = false;
                this.label35.Visible = false;
            }
        }
        /// <summary>
        /// Each of the four fixity combos gets the same two items, 0 Fixed and 1 Variable. They are
        /// refilled on every call, so items never accumulate.
        /// </summary>
        void SetWallSlabProperties()
        {
            this.cmbTopSlab.Items.Clear();
            cmbTopSlab.Items.Add("Fixed");
            cmbTopSlab.Items.Add("Variable");
            this.cmbBotSlab.Items.Clear();
            cmbBotSlab.Items.Add("Fixed");
            cmbBotSlab.Items.Add("Variable");
            this.cmbExtWall.Items.Clear();
            cmbExtWall.Items.Add("Fixed");
            cmbExtWall.Items.Add("Variable");
            this.cmbIntWall.Items.Clear();
            cmbIntWall.Items.Add("Fixed");
            cmbIntWall.Items.Add("Variable");
            // Analysis mode forces all four members to Fixed and locks the combos, whatever fixity
            // codes are stored.
            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode)
            {
                this.cmbTopSlab.SelectedIndex = 0;
                this.cmbBotSlab.SelectedIndex = 0;
                this.cmbExtWall.SelectedIndex = 0;
                this.cmbIntWall.SelectedIndex = 0;
                this.cmbTopSlab.Enabled = false;
                this.cmbBotSlab.Enabled = false;
                this.cmbExtWall.Enabled = false;
                this.cmbIntWall.Enabled = false;
            }
            else
            {
                // A fixity code of 0 shows Fixed; any non-zero code shows Variable.
                this.cmbTopSlab.SelectedIndex = m_oCulvertData.FixityCodeTopSlab == 0 ? 0 : 1;
                this.cmbBotSlab.SelectedIndex = m_oCulvertData.FixityCodeBottomSlab == 0 ? 0 : 1;
                this.cmbExtWall.SelectedIndex = m_oCulvertData.FixityCodeExteriorWall == 0 ? 0 : 1;
                this.cmbIntWall.SelectedIndex = m_oCulvertData.FixityCodeInteriorWall == 0 ? 0 : 1;
            }
        }
        #endregion

        #region Physical Dimensions Tab
        private void tabpagPhysicalDimensions_Click(object sender, EventArgs e)
        {

        }
        private void tabpagPhysicalDimensions_Enter(object sender, EventArgs e)
        {

        }
        #endregion

        #region Events
        private void tabpagMaterialProperties_Enter(object sender, EventArgs e)
        {

        }
        private void txtAddedThicknessBottomSlab_Enter(object sender, EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtAddedThicknessBottomSlab);
        }
        private void txtAddedThicknessBottomSlab_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtAddedThicknessBottomSlab.Text, txtAddedThicknessBottomSlab.SelectedText);
        }
        /// <summary>
        /// Writes the added bottom-slab thickness back. The blue test compares the typed number
        /// with the stored value before the store below replaces it, so blue marks a change from
        /// the value the data held.
        /// </summary>
        private void txtAddedThicknessBottomSlab_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtAddedThicknessBottomSlab.Text))
                txtAddedThicknessBottomSlab.Text = "0.0";
            if (System.Convert.ToDouble(txtAddedThicknessBottomSlab.Text) != (double)m_oCulvertData.AddedThicknessForBottomSlab)
                txtAddedThicknessBottomSlab.ForeColor = System.Drawing.Color.Blue;

            // ControlLeave reformats the text with 4 decimals in US units and 0 otherwise, the
            // same counts SetPhysicalDimensions passes to dInMm.
            TextEdit.CTextEdit.ControlLeave(this.txtAddedThicknessBottomSlab, TextEdit.FieldTypes.Real, m_oCulvertData.Units == UnitTypes.US ? 4 : 0);
            // The value is read from the reformatted text, so the stored number carries only the
            // rounding shown. It is then divided by oUnits.in_to_mm before storing.
            m_oCulvertData.AddedThicknessForBottomSlab = (float)System.Convert.ToDouble(txtAddedThicknessBottomSlab.Text) / (float)oUnits.in_to_mm;
            // The thickness changes the section drawing, so the views are redrawn.
            DrawViews();
        }
        private void txtAllLtWtFrFactor_Enter(object sender, EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtAllLtWtFrFactor);
        }
        private void txtAllLtWtFrFactor_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtAllLtWtFrFactor.Text, txtAllLtWtFrFactor.SelectedText);
        }
        /// <summary>
        /// This factor has no unit: it is stored exactly as typed with two decimals and does not
        /// trigger a redraw.
        /// </summary>
        private void txtAllLtWtFrFactor_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtAllLtWtFrFactor.Text))
                txtAllLtWtFrFactor.Text = "0.0";
            if (System.Convert.ToDouble(txtAllLtWtFrFactor.Text) != (double)m_oCulvertData.AllLtWtFrFactor)
                txtAllLtWtFrFactor.ForeColor = System.Drawing.Color.Blue;
            TextEdit.CTextEdit.ControlLeave(this.txtAllLtWtFrFactor, TextEdit.FieldTypes.Real, 2);
            m_oCulvertData.AllLtWtFrFactor = (float)System.Convert.ToDouble(txtAllLtWtFrFactor.Text);
        }
        private void txtBottomHaunch_Enter(object sender, EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtBottomHaunchX);
        }
        private void txtBottomHaunch_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtBottomHaunchX.Text, txtBottomHaunchX.SelectedText);
        }
        /// <summary>
        /// Handles the bottom haunch's horizontal size. For Inverted_Three_Sided the bottom box
        /// edits TopHaunchX, matching what SetPhysicalDimensions shows in it. The blue test
        /// therefore compares against the field that will be written.
        /// </summary>
        private void txtBottomHaunch_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtBottomHaunchX.Text))
                txtBottomHaunchX.Text = "0.0";
            if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
            {
                if (System.Convert.ToDouble(txtBottomHaunchX.Text) != (double)m_oCulvertData.BottomHaunchX)
                    txtBottomHaunchX.ForeColor = System.Drawing.Color.Blue;
            }
            else
            {
                if (System.Convert.ToDouble(txtBottomHaunchX.Text) != (double)m_oCulvertData.TopHaunchX)
                    txtBottomHaunchX.ForeColor = System.Drawing.Color.Blue;
            }

            TextEdit.CTextEdit.ControlLeave(this.txtBottomHaunchX, TextEdit.FieldTypes.Real, m_oCulvertData.Units == UnitTypes.US ? 4 : 0);

            // The number is cast to float before the division, so the result has float precision
            // even though dVal is a double.
            double dVal = (float)System.Convert.ToDouble(txtBottomHaunchX.Text) / (float)oUnits.in_to_mm;
            // Caps the haunch at ClearSpan * 12 / 2. For example, a ClearSpan of 10 caps the
            // stored value at 60, and any larger entry is stored as 60. The text box is not
            // rewritten here, so it can still show the larger typed value.
            dVal = Math.Min(dVal, m_oCulvertData.ClearSpan * 12d / 2d);
            if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
                m_oCulvertData.BottomHaunchX = (float)dVal;
            else m_oCulvertData.TopHaunchX = (float)dVal;
            DrawViews();
        }
        private void txtBottomHaunchY_Enter(object sender, EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtBottomHaunchY);
        }
        private void txtBottomHaunchY_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtBottomHaunchY.Text, txtBottomHaunchY.SelectedText);
        }
        /// <summary>
        /// Same pattern as the horizontal haunch, but written to BottomHaunchY, or to TopHaunchY
        /// for Inverted_Three_Sided.
        /// </summary>
        private void txtBottomHaunchY_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtBottomHaunchY.Text))
                txtBottomHaunchY.Text = "0.0";
            if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
            {
                if (System.Convert.ToDouble(txtBottomHaunchY.Text) != (double)m_oCulvertData.BottomHaunchY)
                    txtBottomHaunchY.ForeColor = System.Drawing.Color.Blue;
            }
            else
            {
                if (System.Convert.ToDouble(txtBottomHaunchY.Text) != (double)m_oCulvertData.TopHaunchY)
                    txtBottomHaunchY.ForeColor = System.Drawing.Color.Blue;
            }

            TextEdit.CTextEdit.ControlLeave(this.txtBottomHaunchY, TextEdit.FieldTypes.Real, m_oCulvertData.Units == UnitTypes.US ? 4 : 0);

            double dVal = (float)System.Convert.ToDouble(txtBottomHaunchY.Text) / (float)oUnits.in_to_mm;
            // The vertical cap uses ClearHeight: a ClearHeight of 8 caps the stored value at 8 *
            // 12 / 2 = 48.
            dVal = Math.Min(dVal, m_oCulvertData.ClearHeight * 12d / 2d);
            if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
                m_oCulvertData.BottomHaunchY = (float)dVal;
            else m_oCulvertData.TopHaunchY = (float)dVal;
            DrawViews();
        }
        private void txtBottomSlab_Enter(object sender, EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtBottomSlabThickness);
        }
        private void txtBottomSlab_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtBottomSlabThickness.Text, txtBottomSlabThickness.SelectedText);
        }
        /// <summary>
        /// Writes one of four fields depending on the mode and the design type. Design mode writes
        /// a minimum (OptionalMinValue*) and analysis mode writes an actual thickness.
        /// Inverted_Three_Sided writes the top-slab field and any other type writes the bottom-slab
        /// field.
        /// </summary>
        private void txtBottomSlab_Leave(object sender, EventArgs e)
        {
            // Unlike the other Leave handlers, the colour starts as Black and is always assigned.
            // An entry equal to the stored value therefore turns the text back to black instead of
            // leaving an earlier blue.
            System.Drawing.Color color = System.Drawing.Color.Black;

            if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
            {
                if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
                {
                    if (string.IsNullOrWhiteSpace(txtBottomSlabThickness.Text))
                        txtBottomSlabThickness.Text = "0.0";
                    if (System.Convert.ToDouble(txtBottomSlabThickness.Text) != (double)m_oCulvertData.OptionalMinValueBottomSlab)
                        color = System.Drawing.Color.Blue;
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(txtBottomSlabThickness.Text))
                        txtBottomSlabThickness.Text = "0.0";
                    if (System.Convert.ToDouble(txtBottomSlabThickness.Text) != (double)m_oCulvertData.BottomSlabThickness)
                        color = System.Drawing.Color.Blue;
                }
            }
            else
            {
                if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
                {
                    if (string.IsNullOrWhiteSpace(txtBottomSlabThickness.Text))
                        txtBottomSlabThickness.Text = "0.0";
                    if (System.Convert.ToDouble(txtBottomSlabThickness.Text) != (double)m_oCulvertData.OptionalMinValueTopSlab)
                        color = System.Drawing.Color.Blue;
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(txtBottomSlabThickness.Text))
                        txtBottomSlabThickness.Text = "0.0";
                    if (System.Convert.ToDouble(txtBottomSlabThickness.Text) != (double)m_oCulvertData.TopSlabThickness)
                        color = System.Drawing.Color.Blue;
                }
            }
            // The colour is applied before ControlLeave reformats the text, and the comparison
            // used the text before that reformatting.
            txtBottomSlabThickness.ForeColor = color;

            TextEdit.CTextEdit.ControlLeave(txtBottomSlabThickness, TextEdit.FieldTypes.Real, m_oCulvertData.Units == UnitTypes.US ? 4 : 0);
            // The box gets "0.0" again if it is blank after ControlLeave, so the conversions below
            // always receive a number.
            if (string.IsNullOrWhiteSpace(txtBottomSlabThickness.Text)) txtBottomSlabThickness.Text = "0.0";
            // The target field follows the same mode and design-type split as the colour test
            // above, so the colour and the stored value always refer to the same field.
            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
            {
                if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
                    m_oCulvertData.OptionalMinValueBottomSlab = (float)System.Convert.ToDouble(txtBottomSlabThickness.Text) / (float)oUnits.in_to_mm;
                else m_oCulvertData.OptionalMinValueTopSlab = (float)System.Convert.ToDouble(txtBottomSlabThickness.Text) / (float)oUnits.in_to_mm;
            }
            else
            {
                if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
                    m_oCulvertData.BottomSlabThickness = (float)System.Convert.ToDouble(txtBottomSlabThickness.Text) / (float)oUnits.in_to_mm;
                else m_oCulvertData.TopSlabThickness = (float)System.Convert.ToDouble(txtBottomSlabThickness.Text) / (float)oUnits.in_to_mm;
            }
            DrawViews();
        }
        private void txtBridgeWidth_Enter(object sender, EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtBridgeWidth);
        }
        private void txtBridgeWidth_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtBridgeWidth.Text, txtBridgeWidth.SelectedText);
        }
        /// <summary>
        /// Bridge width is always reformatted to two decimals and divided by oUnits.ft_to_m. It
        /// does not trigger a redraw, since no view uses it here.
        /// </summary>
        private void txtBridgeWidth_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtBridgeWidth.Text))
                txtBridgeWidth.Text = "0.0";
            if (System.Convert.ToDouble(txtBridgeWidth.Text) != (double)m_oCulvertData.BridgeWidth)
                txtBridgeWidth.ForeColor = System.Drawing.Color.Blue;

            TextEdit.CTextEdit.ControlLeave(this.txtBridgeWidth, TextEdit.FieldTypes.Real, 2);
            m_oCulvertData.BridgeWidth = (float)System.Convert.ToDouble(txtBridgeWidth.Text) / (float)oUnits.ft_to_m;
        }
        private void txtClearHeight_Enter(object sender, EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtClearHeight);
        }
        private void txtClearHeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtClearHeight.Text, txtClearHeight.SelectedText);
        }
        private void txtClearHeight_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtClearHeight.Text))
                txtClearHeight.Text = "0.0";
            if (System.Convert.ToDouble(txtClearHeight.Text) != (double)m_oCulvertData.ClearHeight)
                txtClearHeight.ForeColor = System.Drawing.Color.Blue;

            // Clear height keeps 4 decimals in US units and 2 otherwise, and is divided by
            // oUnits.ft_to_m. The haunch caps read this stored ClearHeight the next time a
            // vertical haunch is edited.
            TextEdit.CTextEdit.ControlLeave(this.txtClearHeight, TextEdit.FieldTypes.Real, m_oCulvertData.Units == UnitTypes.US ? 4 : 2);
            // A haunch that is already stored is not re-capped when the clear height shrinks; the
            // cap applies only when a haunch box is left.
            m_oCulvertData.ClearHeight = (float)System.Convert.ToDouble(txtClearHeight.Text) / (float)oUnits.ft_to_m;
            DrawViews();
        }
        private void txtClearSpan_Enter(object sender, EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtClearSpan);
        }
        private void txtClearSpan_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtClearSpan.Text, txtClearSpan.SelectedText);
        }
        /// <summary>
        /// Same pattern as clear height. The stored ClearSpan becomes the limit for the next
        /// horizontal haunch edit.
        /// </summary>
        private void txtClearSpan_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtClearSpan.Text))
                txtClearSpan.Text = "0.0";
            if (System.Convert.ToDouble(txtClearSpan.Text) != (double)m_oCulvertData.ClearSpan)
                txtClearSpan.ForeColor = System.Drawing.Color.Blue;

            TextEdit.CTextEdit.ControlLeave(this.txtClearSpan, TextEdit.FieldTypes.Real, m_oCulvertData.Units == UnitTypes.US ? 4 : 2);
            m_oCulvertData.ClearSpan = (float)System.Convert.ToDouble(txtClearSpan.Text) / (float)oUnits.ft_to_m;
            DrawViews();
        }
        /// <summary>
        /// Only the Enter and KeyPress handlers for concrete density are defined in this file.
        /// </summary>
        private void txtConcreteDensity_Enter(object sender, EventArgs e)
        {
            TextEdit.CTextEdit.ControlEnter(txtConcreteDensity);
        }
        private void txtConcreteDensity_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextEdit.CTextEdit.EditPositiveReal(e, txtConcreteDensity.Text, txtConcreteDensity.SelectedText);
        }
        #endregion
    }
}

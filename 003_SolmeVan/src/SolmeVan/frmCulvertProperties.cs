/*
 * Edits one culvert project through a tabbed dialog whose selection handlers write choices into
 * the shared CulvertProject in m_oCulvertData and turn a label blue when a choice differs from the
 * stored value. Pressing OK runs ReadDataFromTextBoxes and four setup calls. CheckInputsForErrors
 * then walks a fixed sequence of checks over the model and stops at the first failure with a
 * message and focus on the matching box. The dialog closes with DialogResult.OK only when no check
 * reports an error. Choosing a design type resets support, joint and fill-depth settings before
 * refreshing the dependent combo boxes, visibility and drawn views.
 */
namespace SolmeVan
{
	public partial class frmCulvertProperties : System.Windows.Forms.Form
	{
		/// <summary>
		/// Used only to show the thresholds in validation messages in the active unit system,
		/// through dInMm, dFtM and the in_mm and ft_m unit labels.
		/// </summary>
		private Renledex.Converter oUnits;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TabControl tabctlCulvertProperties;
		private System.Windows.Forms.TabPage tabpagPhysicalDimensions;
		private System.Windows.Forms.TabPage tabpagMaterialProperties;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown numNoOfBoxes;
		private System.Windows.Forms.Label lblNoOfBoxes;
		private System.Windows.Forms.TextBox txtClearSpan;
		private System.Windows.Forms.Label lblClearSpan;
		private System.Windows.Forms.TextBox txtLength;
		private System.Windows.Forms.Label lblLength;
		private System.Windows.Forms.TextBox txtFillDepth;
		private System.Windows.Forms.Label lblFillDepth;
		private System.Windows.Forms.TextBox txtClearHeight;
		private System.Windows.Forms.Label lblClearHeight;
		private System.Windows.Forms.GroupBox grpSlabAndWallDimensions;
		/// <summary>
		/// Every handler and the OK path here reads and writes this field. The CulvertDataObject
		/// property returns it or replaces it, so a project set by the caller is what the dialog
		/// edits and validates.
		/// </summary>
		private CulvertProject m_oCulvertData = new CulvertProject();
		private System.Windows.Forms.Label lblInteriorThcikness;
		private System.Windows.Forms.TextBox txtExteriorWallThickness;
		private System.Windows.Forms.Label lblExtThickness;
		private System.Windows.Forms.TextBox txtBottomSlabThickness;
		private System.Windows.Forms.Label lblBottomThickness;
		private System.Windows.Forms.TextBox txtTopSlabThickness;
		private System.Windows.Forms.Label lblTopThickness;
		private System.Windows.Forms.TextBox txtInteriorWallThickness;
		private System.Windows.Forms.Label lblBottomHaunch;
		private System.Windows.Forms.TextBox txtBottomHaunchX;
		private System.Windows.Forms.TextBox txtTopHaunchX;
		private System.Windows.Forms.Label lblTopHaunch;
		private System.Windows.Forms.TextBox txtAddedThicknessBottomSlab;
		private System.Windows.Forms.Label lblAddedThicknessBottomSlab;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Panel pnlPlanView;
		private System.Windows.Forms.Panel pnlSectionView;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.TextBox txtLeftEndSkew;
		private System.Windows.Forms.Label lblLeftEndSkew;
		private System.Windows.Forms.TextBox txtCulvertSkewAngle;
		private System.Windows.Forms.Label lblCulvertSkew;
		private System.Windows.Forms.Label lblRightEndSkew;
		private System.Windows.Forms.TextBox txtRightEndSkew;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.ComboBox cmbConcreteType;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox txtConcreteElasticity;
		private System.Windows.Forms.Label lblConcreteElasticity;
		private System.Windows.Forms.TextBox txtConcreteDensity;
		private System.Windows.Forms.Label lblConcreteDensity;
		private System.Windows.Forms.TextBox txtConcreteStrength;
		private System.Windows.Forms.Label lblConcreteStrength;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.TextBox txtSteelElasticity;
		private System.Windows.Forms.Label lblSteelElasticity;
		private System.Windows.Forms.TextBox txtSteelYield;
		private System.Windows.Forms.Label lblSteelYield;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.Label lblSoilDensity;
		private System.Windows.Forms.TextBox txtSoilDensity;
		private System.Windows.Forms.GroupBox grpExposureFactor;
		private System.Windows.Forms.RadioButton radExposureFactorUserDefined;
		private System.Windows.Forms.RadioButton radExposureFactorClass2;
		private System.Windows.Forms.RadioButton radExposureFactorClass1;
		private System.Windows.Forms.Label lblExposureFactorUserDefined;
		private System.Windows.Forms.TextBox txtExposureFactorUserDefined;
		private System.Windows.Forms.GroupBox grpFillDepth;
		private System.Windows.Forms.CheckBox chkUseRangeOfFillDepths;
		private System.Windows.Forms.Label lblFillDepthIncrement;
		private System.Windows.Forms.TextBox txtFillDepthIncrement;
		private System.Windows.Forms.TextBox txtMinFillDepth;
		private System.Windows.Forms.Label lblMinFillDepth;
		private System.Windows.Forms.TextBox txtShearSteelYield;
		private System.Windows.Forms.Label lblShearSteelYield;
		private System.Windows.Forms.TextBox txtReinforcingDiameter;
		private System.Windows.Forms.Label lblReinforcingDiameter;
		private System.Windows.Forms.GroupBox grpFeFactor;
		private System.Windows.Forms.TextBox txtFeFactorUserDefined;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.RadioButton radFeFactorUserDefined;
		private System.Windows.Forms.RadioButton radFeFactorUncompactedFill;
		private System.Windows.Forms.RadioButton radFeFactorCompactedFill;
		private System.Windows.Forms.GroupBox grpSlopeFactor;
		private System.Windows.Forms.RadioButton radSlopeFactorTypeOther;
		private System.Windows.Forms.RadioButton radSlopeFactorTypeGranular;
		private System.Windows.Forms.TextBox txtSlopeFactorUserDefined;
		private System.Windows.Forms.RadioButton radSlopeFactorUserDefined;
		private System.Windows.Forms.GroupBox grpFrFactors;
		private System.Windows.Forms.TextBox txtFrFactor3;
		private System.Windows.Forms.TextBox txtFrFactor2;
		private System.Windows.Forms.TextBox txtFrFactor1;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label lblFrFactor2;
		private System.Windows.Forms.Label lblFrFactor1;
		private System.Windows.Forms.Label lblFrFactor;
		private System.Windows.Forms.GroupBox grpMcrFactor;
		private System.Windows.Forms.TextBox txtGammaFactor2;
		private System.Windows.Forms.TextBox txtGammaFactor1;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.TextBox txtBottomHaunchY;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.TextBox txtTopHaunchY;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.GroupBox grpVertArchFactor;
		private System.Windows.Forms.TextBox txtUserDefinedVert;
		private System.Windows.Forms.RadioButton optUserDefinedVert;
		private System.Windows.Forms.RadioButton optB2InstallVert;
		private System.Windows.Forms.RadioButton optB1InstallVert;
		private System.Windows.Forms.GroupBox grpHorizArchFactor;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.TextBox txtUserDefinedHorzMax;
		private System.Windows.Forms.TextBox txtUserDefinedHorzMin;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.RadioButton optUserDefinedHorz;
		private System.Windows.Forms.RadioButton optB2InstallHorz;
		private System.Windows.Forms.RadioButton optB1InstallHorz;
		private System.Windows.Forms.TextBox txtBridgeWidth;
		private System.Windows.Forms.Label lblBridgeWidth;
		private System.Windows.Forms.GroupBox grpCrackWidth;
		private System.Windows.Forms.TextBox txtUserDefinedExposure;
		private System.Windows.Forms.RadioButton optUserDefinedExposure;
		private System.Windows.Forms.RadioButton optOtherExposures;
		private System.Windows.Forms.RadioButton optAggressiveExposure;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label lblConcreteType;
		private System.Windows.Forms.Panel pnlFrFactor;
		private System.Windows.Forms.TextBox txtAllLtWtFrFactor;
		private System.Windows.Forms.TextBox txtSandLtWtFrFactor;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.ComboBox cmbDesignType;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.GroupBox cmbWallJoint;
		private System.Windows.Forms.TextBox txtJointLoc;
		private System.Windows.Forms.ComboBox cmbSupportTypes;
		private System.Windows.Forms.Label txtSuppotTypes;
		private System.Windows.Forms.GroupBox grpHaunchDimensions;
		private System.Windows.Forms.ComboBox cmbIntWall;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.ComboBox cmbExtWall;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.ComboBox cmbBotSlab;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.ComboBox cmbTopSlab;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.GroupBox grpReinforcementCover;
		private System.Windows.Forms.TextBox txtIntCoverTopSlab;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtIntCoverBottomSlab;
		private System.Windows.Forms.TextBox txtInteriorCover;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox txtExtCoverWalls;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox txtExtCoverBottomSlab;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox txtExtCoverTopSlab;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.ComboBox cmbJointLocation;
		private System.Windows.Forms.GroupBox grpRemovableConcrete;
		private System.Windows.Forms.TextBox txtConcreteElasticity2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtConcreteDensity2;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.TextBox txtConcreteStrength2;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.TextBox txtFssLimit;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblSoilPoissons;
		private System.Windows.Forms.TextBox txtSoilPoissons;
		private System.Windows.Forms.ComboBox cmbWallJointDeflection;
		private System.Windows.Forms.Label lblWallJointDeflection;
		private System.Windows.Forms.TextBox cmbMaxSteelRatio;
		private System.Windows.Forms.Label lblMaxSteelRatio;
		private System.Windows.Forms.TextBox txtSteelAllowStress;
		private System.Windows.Forms.Label lblSteelAllowStress;
		private System.Windows.Forms.ComboBox cmbWallJointBC;
		private System.Windows.Forms.Label lblWallJointBC;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.TextBox txtGamma3;
		private System.Windows.Forms.ComboBox cmbGamma3;
		private System.Windows.Forms.TextBox txtDensityEc;
		private System.Windows.Forms.Label lblDensityEc;
		private System.Windows.Forms.TextBox txtDensityEc_top;
		private System.Windows.Forms.Label lblDensityEc_top;

		public frmCulvertProperties()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Exposes the project the dialog edits. Assigning it replaces the default instance created
		/// with the field.
		/// </summary>
		public SolmeVan.CulvertProject CulvertDataObject
		{
			get
			{
				return m_oCulvertData;
			}
			set
			{
				m_oCulvertData = value;
			}
		}

		/// <summary>
		/// The five calls run before validation because CheckInputsForErrors reads only
		/// m_oCulvertData, not the text boxes. If a check fails, the form stays open and nothing
		/// those calls did is undone.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			ReadDataFromTextBoxes(sender, e);
			SsolmeVanTypeAndBoundaryConditions();
			SetEndSkews();
			SetMemberFixities();
			SetFillDepthRange();

			// Start of checking for minimum slab and wall thickness
			// for SOLNORA, section thickness based on 6 in.
			// for everything else, section thickness based on 3 in.

			float rCalcExtThick = m_oCulvertData.Agency == AgencyType.SOLNORA ? 6 : 3;
			// All four minimums hold the same value: 6 when the agency is SOLNORA, otherwise 3,
			// shown in inches or millimetres through dInMm. For example, a SOLNORA top slab of 5
			// fails the analysis-mode check and 6 passes.
			float rCalcIntThick = rCalcExtThick;
			float rCalcBotThick = m_oCulvertData.Agency == AgencyType.SOLNORA ? 6 : 3; ;
			float rCalcTopThick = rCalcBotThick;

			// Returns true when a check fails or the user cancels a warning. Because all four
			// thresholds are equal, each member is checked against the same minimum.
			bool bError = CheckInputsForErrors(rCalcTopThick, rCalcExtThick, rCalcBotThick, rCalcIntThick);

			// On error the form stays open with focus on the offending box, so the user can
			// correct it and press OK again.
			if (bError == false)
			{
				DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
			// End of checking for minimum slab and wall thickness
			// *****************************   end of btnOK_Click     ***************************** //
		}

		// returns TRUE if an error has been found, FALSE otherwise
		private bool CheckInputsForErrors(double rCalcExtThick, double rCalcIntThick, double rCalcBotThick, double rCalcTopThick)
		{
			// The first failing check shows its message, moves focus to the related box and
			// returns true, so later checks never run. In analysis mode the entered thickness is
			// compared. In design mode only a member whose fixity is Fixed has its
			// OptionalMinValue compared, and a member with any other fixity is not checked.
			if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode)
			{
				if (m_oCulvertData.TopSlabThickness < rCalcTopThick)
				{
					string strMessage = $"Top Slab Thickness must be greater than or equal to {oUnits.dInMm(rCalcTopThick, 2, 1)} {oUnits.in_mm}.";
					System.Windows.Forms.MessageBox.Show(strMessage, "Invalid Data", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
					txtTopSlabThickness.Focus();
					return true;
				}
			}
			else if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode && m_oCulvertData.FixityCodeTopSlab == FixityCodeTypes.Fixed)
			{
				// The design-mode test reads OptionalMinValueTopSlab, yet focus still goes to
				// txtTopSlabThickness.
				if (m_oCulvertData.OptionalMinValueTopSlab < rCalcTopThick)
				{
					string strMessage = $"Top Slab Minimum Value must be greater than or equal to {oUnits.dInMm(rCalcTopThick, 2, 1)} {oUnits.in_mm}.";
					System.Windows.Forms.MessageBox.Show(strMessage, "Invalid Data", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
					txtTopSlabThickness.Focus();
					return true;
				}
			}

			// The bottom slab is checked only with a full bottom slab. Picking either three-sided
			// type in cmbDesignType sets NoBottomSlabPinnedSupports, so those types skip both
			// bottom slab checks.
			if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
			{
				if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode)
				{
					if (m_oCulvertData.BottomSlabThickness < rCalcBotThick)
					{
						string strMessage = $"Bottom Slab Thickness must be greater than or equal to {oUnits.dInMm(rCalcBotThick, 2, 1)} {oUnits.in_mm}.";
						System.Windows.Forms.MessageBox.Show(strMessage, "Invalid Data", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
						txtBottomSlabThickness.Focus();
						return true;
					}
				}
				else if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode && m_oCulvertData.FixityCodeBottomSlab == FixityCodeTypes.Fixed)
				{
					if (m_oCulvertData.OptionalMinValueBottomSlab < rCalcBotThick)
					{
						string strMessage = $"Bottom Slab Minimum Value must be greater than or equal to {oUnits.dInMm(rCalcBotThick, 2, 1)} {oUnits.in_mm}.";
						System.Windows.Forms.MessageBox.Show(strMessage, "Invalid Data", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
						txtBottomSlabThickness.Focus();
						return true;
					}
				}
			}
			// *
			// * Minimum Fill depth for AREMA
			// * 	
			if (m_oCulvertData.IsSpecificationAREMA())
			{
				// With a range of fill depths, either end below 1.5 triggers the warning, so a
				// minimum of 1.0 with a maximum of 4.0 warns. Pressing OK accepts the value and
				// continues with the remaining checks. Only Cancel returns true.
				if (m_oCulvertData.UseRangeOfFillDepths == true)
				{
					if (Evvivex.CMathLib.LESS_THAN(m_oCulvertData.MinFillDepth, 1.5f) || Evvivex.CMathLib.LESS_THAN(m_oCulvertData.MaxFillDepth, 1.5f))
					{
						string strMessage = $"Minimum fill depth is {oUnits.dFtM(1.5, 2)} {oUnits.ft_m} for AREMA\nPress OK to continue with the current values\nPress Cancel to return and change the values";
						if (System.Windows.Forms.MessageBox.Show(strMessage, "Warning", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Cancel)
						{
							txtFillDepth.Focus();
							return true;
						}
					}
				}
				else
				{
					// Without a range, only the single FillDepth is compared with 1.5. OK and
					// Cancel behave as in the range case.
					if (Evvivex.CMathLib.LESS_THAN(m_oCulvertData.FillDepth, 1.5f))
					{
						string strMessage = $"Minimum fill depth is {oUnits.dFtM(1.5, 2)} {oUnits.ft_m} for AREMA\nPress OK to continue with the current value\nPress Cancel to return and change the value";
						if (System.Windows.Forms.MessageBox.Show(strMessage, "Warning", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Cancel)
						{
							txtFillDepth.Focus();
							return true;
						}
					}
				}
			}

			// * Box Geometry *
			if (m_oCulvertData.ClearSpan == 0)
			{
				// Only an exact zero is caught here, and true is returned only when the warning
				// box reports OK.
				string strMessage = "Clear span must be larger than 0 ft.";
				if (System.Windows.Forms.MessageBox.Show(strMessage, "Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK)
				{
					txtClearSpan.Focus();
					return true;
				}
			}

			if (m_oCulvertData.ClearHeight == 0)
			{
				string strMessage = "Clear height must be larger than 0 ft.";
				// Same pattern as the clear span check: an exact zero with an OK-only box that
				// returns true on OK.
				if (System.Windows.Forms.MessageBox.Show(strMessage, "Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK)
				{
					txtClearHeight.Focus();
					return true;
				}
			}

			// * Material Properties *
			if (m_oCulvertData.ConcreteStrength_Bot == 0)
			{
				// Only ConcreteStrength_Bot is tested for zero. The second concrete strength box
				// is not checked here.
				string strMessage = "f'c must be larger than 0 ksi";
				if (System.Windows.Forms.MessageBox.Show(strMessage, "Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK)
				{
					txtConcreteStrength.Focus();
					return true;
				}
			}

			if (m_oCulvertData.SteelElasticity == 0)
			{
				string strMessage = "Elasticity of steel must be larger than 0 ksi";
				// Zero steel elasticity is rejected the same way as zero concrete strength.
				if (System.Windows.Forms.MessageBox.Show(strMessage, "Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK)
				{
					txtSteelElasticity.Focus();
					return true;
				}
			}

			// * Culvert Type *
			if (m_oCulvertData.CulvertType == CulvertTypes.Precast && m_oCulvertData.Length > 60)
			{
				// The limit applies only to precast culverts, with a strict greater-than, so a
				// length of 60 passes and 60.5 fails. It is formatted with dFtM for display.
				string strMessage = $"Precast culvert length cannot be longer than {oUnits.dFtM(60, 0, 1)} {oUnits.ft_m}.";
				System.Windows.Forms.MessageBox.Show(strMessage, "Invalid Data", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				txtLength.Focus();
				return true;
			}

			// Interior walls exist only with more than one box, so a single-box culvert skips both
			// interior checks whatever thickness is entered.
			if (m_oCulvertData.NumberOfBoxes > 1)
			{
				if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode)
				{
					if (m_oCulvertData.InteriorWallThickness < rCalcIntThick)
					{
						string strMessage = $"Interior Wall Thickness must be greater than or equal to {oUnits.dInMm(rCalcIntThick, 2, 1)} {oUnits.in_mm}.";
						System.Windows.Forms.MessageBox.Show(strMessage, "Invalid Data", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
						txtInteriorWallThickness.Focus();
						return true;
					}
				}
				else if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode && m_oCulvertData.FixityCodeInteriorWall == FixityCodeTypes.Fixed)
				{
					if (m_oCulvertData.OptionalMinValueInteriorWall < rCalcIntThick)
					{
						string strMessage = $"Interior Wall Minimum Thickness must be greater than or equal to {oUnits.dInMm(rCalcIntThick, 2, 1)} {oUnits.in_mm}.";
						System.Windows.Forms.MessageBox.Show(strMessage, "Invalid Data", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
						txtInteriorWallThickness.Focus();
						return true;
					}
				}
			}

			// Exterior walls are checked in every configuration, using the same analysis/design
			// split as the slabs.
			if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode)
			{
				if (m_oCulvertData.ExteriorWallThickness < rCalcExtThick)
				{
					string strMessage = $"Exterior Wall Thickness must be greater than or equal to {oUnits.dInMm(rCalcExtThick, 2, 1)} {oUnits.in_mm}.";
					System.Windows.Forms.MessageBox.Show(strMessage, "Invalid Data", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
					txtExteriorWallThickness.Focus();
					return true;
				}
			}
			else if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode && m_oCulvertData.FixityCodeExteriorWall == FixityCodeTypes.Fixed)
			{
				if (m_oCulvertData.OptionalMinValueExteriorWall < rCalcExtThick)
				{
					string strMessage = $"Exterior Wall Minimum Thickness must be greater than or equal to {oUnits.dInMm(rCalcExtThick, 2, 1)} {oUnits.in_mm}.";
					System.Windows.Forms.MessageBox.Show(strMessage, "Invalid Data", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
					txtExteriorWallThickness.Focus();
					return true;
				}
			}

			// * Wall Location *
			if (m_oCulvertData.WallJointLocation == WallJointLocations.Other)
			{
				// The limit is ClearHeight * 12 / 2 and applies to the absolute value, so it holds
				// on both sides of zero. A clear height of 8 gives a limit of 48: a joint value of
				// 50 fails and -40 passes.
				if (System.Math.Abs(m_oCulvertData.WallJointLocationValue) > (m_oCulvertData.ClearHeight * 12 / 2))
				{
					string strMessage = "Wall joint is not in a valid location";
					System.Windows.Forms.MessageBox.Show(strMessage, "Invalid Data", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
					txtJointLoc.Focus();
					return true;
				}
			}

			// Reached when every check passed or each AREMA fill-depth warning was accepted with
			// OK.
			return false;
		}

		/// <summary>
		/// Switches the fill-depth inputs between a single depth and a range, storing the choice in
		/// the model as soon as the box changes.
		/// </summary>
		private void chkUseRangeOfFillDepths_CheckedChanged(object sender, System.EventArgs e)
		{
			// The comparison runs before the model is updated, so blue marks a change from the
			// stored value. This handler never turns the label back to black.
			if (chkUseRangeOfFillDepths.Checked != m_oCulvertData.UseRangeOfFillDepths)
			{
				chkUseRangeOfFillDepths.ForeColor = System.Drawing.Color.Blue;
			}
			m_oCulvertData.UseRangeOfFillDepths = chkUseRangeOfFillDepths.Checked;

			if (m_oCulvertData.UseRangeOfFillDepths == true)
			{
				// The model holds fill depths in feet. ToFormattedString converts them to metres
				// for display when the project is metric.
				var uLength = Renledex.Units.Length.ft;
				if (m_oCulvertData.Units == UnitTypes.Metric)
				{
					uLength = Renledex.Units.Length.m;
				}

				lblFillDepth.Text = "Max. Fill Depth:";
				// With a range, txtFillDepth shows the maximum, and any text typed there before
				// the switch is replaced by the stored MaxFillDepth.
				txtFillDepth.Text = Renledex.FloatExtensionMethods.ToFormattedString(m_oCulvertData.MaxFillDepth, "f2", Renledex.Units.Length.ft, uLength, "");

				// The minimum and increment boxes are usable only while a range is selected.
				lblMinFillDepth.Enabled = true;
				txtMinFillDepth.Enabled = true;
				lblFillDepthIncrement.Enabled = true;
				txtFillDepthIncrement.Enabled = true;
			}
			else
			{
				var uLength = Renledex.Units.Length.ft;
				if (m_oCulvertData.Units == UnitTypes.Metric)
				{
					uLength = Renledex.Units.Length.m;
				}

				lblFillDepth.Text = "Fill Depth:";
				// Without a range, the box returns to the single FillDepth, and the minimum and
				// increment inputs are disabled.
				txtFillDepth.Text = Renledex.FloatExtensionMethods.ToFormattedString(m_oCulvertData.FillDepth, "f2", Renledex.Units.Length.ft, uLength, "");

				lblMinFillDepth.Enabled = false;
				txtMinFillDepth.Enabled = false;
				lblFillDepthIncrement.Enabled = false;
				txtFillDepthIncrement.Enabled = false;
			}
		}

		/// <summary>
		/// Reflects the bottom slab fixity choice in the labels only. It does not assign
		/// FixityCodeBottomSlab.
		/// </summary>
		private void cmbBotSlab_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 corresponds to Fixed and any other index to Variable, which is why the
			// thickness label becomes "Min. Thickness:" for a variable slab.
			if (cmbBotSlab.SelectedIndex == 0)
			{
				// Unlike the other handlers, this one turns the label back to black when the
				// selection returns to the stored fixity.
				if (m_oCulvertData.FixityCodeBottomSlab != FixityCodeTypes.Fixed)
					label29.ForeColor = System.Drawing.Color.Blue;
				else
					label29.ForeColor = System.Drawing.Color.Black;

				lblBottomThickness.Text = "Thickness:";
			}
			else
			{
				if (m_oCulvertData.FixityCodeBottomSlab != FixityCodeTypes.Variable)
					label29.ForeColor = System.Drawing.Color.Blue;
				else
					label29.ForeColor = System.Drawing.Color.Black;

				lblBottomThickness.Text = "Min. Thickness:";
			}
		}

		/// <summary>
		/// Stores the concrete type and adjusts the shear resistance factor for lightweight
		/// concrete under the active specification.
		/// </summary>
		private void cmbConcreteType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Blue marks a change from the stored type. The comparison runs before the assignment
			// below, which overwrites it.
			if (cmbConcreteType.SelectedIndex != (int)m_oCulvertData.ConcreteType)
			{
				label14.ForeColor = System.Drawing.Color.Blue;
			}

			// The cast assumes the combo box items are listed in the same order as ConcreteTypes.
			m_oCulvertData.ConcreteType = (ConcreteTypes)cmbConcreteType.SelectedIndex;

			// Types ordered after NormalWeight take 0.70 under LRFD 5th, 0.80 under 6th and 0.90
			// under 7th or later. No branch assigns a factor for normal weight, so switching back
			// keeps the current value.
			if (m_oCulvertData.IsSpecificationLRFD5th() && m_oCulvertData.ConcreteType > ConcreteTypes.NormalWeight)
				m_oCulvertData.ResistanceFactorShear = (float).70;
			else if (m_oCulvertData.IsSpecificationLRFD6th() && m_oCulvertData.ConcreteType > ConcreteTypes.NormalWeight)
				m_oCulvertData.ResistanceFactorShear = (float).80;
			else if (m_oCulvertData.IsSpecificationLRFD7thorLater() && m_oCulvertData.ConcreteType > ConcreteTypes.NormalWeight)
				m_oCulvertData.ResistanceFactorShear = (float).90;
			else if (m_oCulvertData.IsSpecificationSTND() || m_oCulvertData.IsSpecificationAREMA())
			{
				// Under STND or AREMA, AllLightweight takes 0.75 and SandLightweight 0.85. Any
				// other type leaves the factor unchanged.
				if (m_oCulvertData.ConcreteType == ConcreteTypes.AllLightweight)
					m_oCulvertData.ResistanceFactorShear = (float).75;
				else if (m_oCulvertData.ConcreteType == ConcreteTypes.SandLightweight)
					m_oCulvertData.ResistanceFactorShear = (float).85;
			}
		}

		/// <summary>
		/// Maps the design type index to a design type and bottom support, enables or disables the
		/// wall joint and fill-depth groups, then refreshes the dependent controls.
		/// </summary>
		private void cmbDesignType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index order is 0 four-sided, 1 three-sided, 2 inverted three-sided, 3 vertical box.
			// Any other index leaves the model unchanged, but the refresh calls below still run.
			if (cmbDesignType.SelectedIndex == 0) // 4-Sided Frame 
			{
				if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Four_Sided)
					label11.ForeColor = System.Drawing.Color.Blue;

				// A four-sided frame always gets a full bottom slab, which brings the bottom slab
				// thickness checks back into force.
				m_oCulvertData.BottomSlabSupport = BottomSlabSupportTypes.FullBottomSlab;
				m_oCulvertData.CulvertDesignType = CulvertDesignTypes.Four_Sided;
				cmbWallJoint.Enabled = true;
				grpFillDepth.Enabled = true;
			}
			else if (cmbDesignType.SelectedIndex == 1) // 3-Sided Frame 
			{
				if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Three_Sided)
					label11.ForeColor = System.Drawing.Color.Blue;

				// Without a bottom slab, the wall joint location is forced to None and its group
				// disabled. This also bypasses the joint location check in CheckInputsForErrors.
				m_oCulvertData.BottomSlabSupport = BottomSlabSupportTypes.NoBottomSlabPinnedSupports;
				m_oCulvertData.CulvertDesignType = CulvertDesignTypes.Three_Sided;
				m_oCulvertData.WallJointLocation = WallJointLocations.None;
				cmbWallJoint.Enabled = false;
				grpFillDepth.Enabled = true;
			}
			else if (cmbDesignType.SelectedIndex == 2) // Inverted 3-Sided Frame
			{
				if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
					label11.ForeColor = System.Drawing.Color.Blue;

				// The inverted frame clears and disables all fill-depth inputs, in addition to the
				// three-sided support and joint settings.
				m_oCulvertData.BottomSlabSupport = BottomSlabSupportTypes.NoBottomSlabPinnedSupports;
				m_oCulvertData.CulvertDesignType = CulvertDesignTypes.Inverted_Three_Sided;
				m_oCulvertData.WallJointLocation = WallJointLocations.None;
				cmbWallJoint.Enabled = false;
				grpFillDepth.Enabled = false;

				// The range boxes are zeroed before unchecking, so the range fields hold zero
				// either way.
				txtMinFillDepth.Text = "0.00";
				txtFillDepthIncrement.Text = "0.00";
				// Unchecking raises CheckedChanged only if the box was checked. That handler
				// updates the model and rewrites txtFillDepth from FillDepth, so the fill depth
				// is zeroed on the next line, after this one, for the zero to stick.
				chkUseRangeOfFillDepths.Checked = false;
				txtFillDepth.Text = "0.00";
			}
			else if (cmbDesignType.SelectedIndex == 3) // Vertical Box
			{
				if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.VerticalBox)
					label11.ForeColor = System.Drawing.Color.Blue;

				// The vertical box keeps a full bottom slab but disables both the wall joint and
				// fill-depth groups. Unlike the three-sided types, it leaves WallJointLocation
				// untouched.
				m_oCulvertData.BottomSlabSupport = BottomSlabSupportTypes.FullBottomSlab;
				m_oCulvertData.CulvertDesignType = CulvertDesignTypes.VerticalBox;
				cmbWallJoint.Enabled = false;
				grpFillDepth.Enabled = false;
			}

			// These calls run after the model is updated, so the combo boxes, visibility, wall
			// joint settings and drawings are rebuilt from the new design type.
			SetDesignTypeComboBoxes(false);
			SetSupportTypeComboBox(true);
			SetVisibilityForDesignType();
			SetWallJointProperties(false);
			DrawViews();
		}

		/// <summary>
		/// Same pattern as the bottom slab handler, for the exterior wall: it recolors label30 and
		/// relabels the thickness box without writing FixityCodeExteriorWall.
		/// </summary>
		private void cmbExtWall_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cmbExtWall.SelectedIndex == 0)
			{
				if (m_oCulvertData.FixityCodeExteriorWall != FixityCodeTypes.Fixed)
					label30.ForeColor = System.Drawing.Color.Blue;
				else
					label30.ForeColor = System.Drawing.Color.Black;
				lblExtThickness.Text = "Thickness:";
			}
			else
			{
				if (m_oCulvertData.FixityCodeExteriorWall != FixityCodeTypes.Variable)
					label30.ForeColor = System.Drawing.Color.Blue;
				else
					label30.ForeColor = System.Drawing.Color.Black;
				lblExtThickness.Text = "Min. Thickness:";
			}
		}

		/// <summary>
		/// Same pattern again, for the interior wall: it compares against FixityCodeInteriorWall
		/// and relabels lblInteriorThcikness without changing the model.
		/// </summary>
		private void cmbIntWall_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cmbIntWall.SelectedIndex == 0)
			{
				if (m_oCulvertData.FixityCodeInteriorWall != FixityCodeTypes.Fixed)
					label31.ForeColor = System.Drawing.Color.Blue;
				else
					label31.ForeColor = System.Drawing.Color.Black;
				lblInteriorThcikness.Text = "Thickness:";
			}
			else
			{
				if (m_oCulvertData.FixityCodeInteriorWall != FixityCodeTypes.Variable)
					label31.ForeColor = System.Drawing.Color.Blue;
				else
					label31.ForeColor = System.Drawing.Color.Black;
				lblInteriorThcikness.Text = "Min. Thickness:";
			}
		}
	}
}

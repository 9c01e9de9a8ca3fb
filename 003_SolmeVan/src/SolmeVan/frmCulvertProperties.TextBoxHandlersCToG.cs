/*
 * Focus and keystroke handlers for the culvert form's concrete, cover, wall, fill-depth and
 * load-factor text boxes, each of which pushes an edited value into m_oCulvertData. Every box
 * follows the same path: Enter hands the control to CTextEdit.ControlEnter, KeyPress filters
 * keystrokes through a CTextEdit edit routine, and Leave does the rest. Leave fills an empty box
 * with "0.0", turns the text blue when it differs from the stored value, reformats through
 * CTextEdit.ControlLeave, then parses and stores the value, usually divided by a factor from
 * oUnits. Density and strength boxes also derive elastic modulus text from the active design
 * specification. Geometry boxes call DrawViews so the drawings follow the new value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Renledex;
using TextEdit;

namespace SolmeVan
{
    public partial class frmCulvertProperties : Form
    {
		/// <summary>
		/// Stores the bottom concrete density. Unless the OK button is the sender, it also sets the
		/// concrete type and copies the text into the Ec density box.
		/// </summary>
		private void txtConcreteDensity_Leave(object sender, EventArgs e)
		{
			if (string.IsNullOrWhiteSpace(txtConcreteDensity.Text)) txtConcreteDensity.Text = "0.0";
			// The typed number is compared against the model value before that value is
			// overwritten below, so this blue change marking must stay ahead of the assignment.
			if (Convert.ToDouble(txtConcreteDensity.Text) != m_oCulvertData.ConcreteDensity_Bot)
				txtConcreteDensity.ForeColor = Color.Blue;

			// ControlLeave runs before the parse on the next line, so the value stored is whatever
			// text ControlLeave leaves in the box. Its last argument is 3 for US units and 0
			// otherwise.
			CTextEdit.ControlLeave(txtConcreteDensity, FieldTypes.Real, m_oCulvertData.Units == UnitTypes.US ? 3 : 0);
			// The parsed text is divided by oUnits.kcf_to_kgm3 before storing. The density test
			// below works on this stored value, not on the typed text.
			m_oCulvertData.ConcreteDensity_Bot = (float)Convert.ToDouble(txtConcreteDensity.Text) / (float)oUnits.kcf_to_kgm3;

			// Button.ToString yields the type name, ", Text: " and the caption. This test
			// therefore skips the dependent updates when the handler is called with the OK button
			// as sender.
			if (sender.ToString() != "System.Windows.Forms.Button, Text: OK")
			{
				// The CHBDC branch is empty, so under that specification the concrete type label
				// and ConcreteType keep whatever they held.
				if (m_oCulvertData.IsSpecificationCHBDC())
				{
				}
				else if (m_oCulvertData.IsSpecificationLRFD7thorLater())
				{
					// Under LRFD 7th or later, a stored density under 0.135 marks the concrete
					// lightweight. For example, 0.120 gives Lightweight, while 0.145 and 0.135
					// itself both give Normal Weight.
					if (m_oCulvertData.ConcreteDensity_Bot < 0.135)
					{
						lblConcreteType.Text = "Lightweight";
						m_oCulvertData.ConcreteType = ConcreteTypes.Lightweight;
					}
					else
					{
						lblConcreteType.Text = "Normal Weight";
						m_oCulvertData.ConcreteType = ConcreteTypes.NormalWeight;
					}
				}
				else { }

				// Copies the density into the Ec density box. Assigning Text does not raise Leave,
				// so the modulus is recomputed only once txtDensityEc_Leave runs for that box.
				txtDensityEc.Text = txtConcreteDensity.Text;
			}
		}

		/// <summary>
		/// Stores the bottom density used for the elastic modulus. Unless the OK button is the
		/// sender, it rewrites txtConcreteElasticity from the formula of the active specification.
		/// </summary>
		private void txtDensityEc_Leave(object sender, EventArgs e)
		{
			if (string.IsNullOrWhiteSpace(txtDensityEc.Text)) txtDensityEc.Text = "0.0";
			if (Convert.ToDouble(txtDensityEc.Text) != m_oCulvertData.ConcreteDensityEc_Bot) txtDensityEc.ForeColor = Color.Blue;

			CTextEdit.ControlLeave(txtDensityEc, FieldTypes.Real, m_oCulvertData.Units == UnitTypes.US ? 3 : 0);
			m_oCulvertData.ConcreteDensityEc_Bot = (float)Convert.ToDouble(txtDensityEc.Text) / (float)oUnits.kcf_to_kgm3;

			// As in txtConcreteDensity_Leave, nothing below runs when the OK button is the sender.
			// Clicking OK therefore stores the density without refreshing the modulus text.
			if (sender.ToString() != "System.Windows.Forms.Button, Text: OK")
			{
				// Each formula below reads ConcreteDensityEc_Bot rather than ConcreteDensity_Bot,
				// so this box, not the main density box, drives the modulus shown here.
				float fElasticity;
				if (m_oCulvertData.IsSpecificationCHBDC())
				{
					// CHBDC form: 3000 times the square root of the strength after KSI_MPA, plus
					// 6900, in MPa. With 35 MPa that gives 3000 × 5.916 + 6900 ≈ 24648.
					fElasticity = (3000f * m_oCulvertData.ConcreteStrength_Bot.KSI_MPA().Sqrt() + 6900); // in MPa
					// The result is scaled by (density after KCF_KGPM3 / 2300)^1.5. A density of
					// 2300 leaves it unchanged, and 2000 scales it by about 0.81.
					fElasticity *= (m_oCulvertData.ConcreteDensityEc_Bot.KCF_KGPM3() / 2300f).Power(1.5f);
				}
				else if (m_oCulvertData.IsSpecificationLRFD7thorLater())
				{
					// LRFD 7th or later: 120000 × w² × f'c^0.33 on the stored values. With w =
					// 0.145 and f'c = 4 this gives 120000 × 0.021025 × 1.58 ≈ 3986.
					fElasticity = 120000f * (float)Math.Pow(m_oCulvertData.ConcreteDensityEc_Bot, 2) * (float)Math.Pow(m_oCulvertData.ConcreteStrength_Bot, 0.33);
				}
				else
				{
					// Any other specification: 33000 × w^1.5 × √f'c. With w = 0.145 and f'c = 4
					// this gives 33000 × 0.0552 × 2 ≈ 3644.
					fElasticity = 33000f * (float)Math.Pow(m_oCulvertData.ConcreteDensityEc_Bot, 1.5) * (float)Math.Pow(m_oCulvertData.ConcreteStrength_Bot, 0.5);
				}

				// Only the text box is written here, rounded to a whole number.
				// ConcreteElasticity_Bot is set when txtConcreteElasticity_Leave later parses this
				// text.
				txtConcreteElasticity.Text = fElasticity.ToString("f0");
			}
		}

		/// <summary>
		/// ControlEnter receives the box as it gains focus, pairing with the ControlLeave call made
		/// by the matching Leave handler.
		/// </summary>
		private void txtConcreteDensity2_Enter(object sender, EventArgs e)
		{
			CTextEdit.ControlEnter(txtConcreteDensity2);
		}

		private void txtConcreteDensity2_KeyPress(object sender, KeyPressEventArgs e)
		{
			CTextEdit.EditPositiveReal(e, txtConcreteDensity2.Text, txtConcreteDensity2.SelectedText);
		}

		/// <summary>
		/// Top-slab counterpart of txtConcreteDensity_Leave, writing ConcreteDensity_Top instead of
		/// the bottom density.
		/// </summary>
		private void txtConcreteDensity2_Leave(object sender, EventArgs e)
		{
			if (string.IsNullOrWhiteSpace(txtConcreteDensity2.Text)) txtConcreteDensity2.Text = "0.0";

			if (Convert.ToDouble(txtConcreteDensity2.Text) != m_oCulvertData.ConcreteDensity_Top)
				txtConcreteDensity2.ForeColor = Color.Blue;

			CTextEdit.ControlLeave(txtConcreteDensity2, FieldTypes.Real, m_oCulvertData.Units == UnitTypes.US ? 3 : 0);
			m_oCulvertData.ConcreteDensity_Top = (float)Convert.ToDouble(txtConcreteDensity2.Text) / (float)oUnits.kcf_to_kgm3;

			if (sender.ToString() != "System.Windows.Forms.Button, Text: OK")
			{
				if (m_oCulvertData.IsSpecificationCHBDC())
				{
				}
				else if (m_oCulvertData.IsSpecificationLRFD7thorLater())
				{
					// Uses the same 0.135 threshold as the bottom density. Both handlers write the
					// same label and ConcreteType, so whichever density box is left last decides
					// them.
					if (m_oCulvertData.ConcreteDensity_Top < 0.135)
					{
						lblConcreteType.Text = "Lightweight";
						m_oCulvertData.ConcreteType = ConcreteTypes.Lightweight;
					}
					else
					{
						lblConcreteType.Text = "Normal Weight";
						m_oCulvertData.ConcreteType = ConcreteTypes.NormalWeight;
					}
				}
				else { }
			}

			// Unlike the bottom handler, this copy sits outside the OK-button test.
			// txtDensityEc_top therefore follows the top density on every call, including calls
			// from OK.
			txtDensityEc_top.Text = txtConcreteDensity2.Text;
		}

		/// <summary>
		/// Stores ConcreteDensityEc_Top from txtDensityEc_top. Unless the OK button is the sender,
		/// it recomputes the top modulus with the same three formulas as txtDensityEc_Leave,
		/// reading the top strength and density.
		/// </summary>
		private void lblDensityEc_top_Leave(object sender, EventArgs e)
		{
			if (string.IsNullOrWhiteSpace(txtDensityEc_top.Text)) txtDensityEc_top.Text = "0.0";
			if (Convert.ToDouble(txtDensityEc_top.Text) != m_oCulvertData.ConcreteDensityEc_Top)
				lblDensityEc_top.ForeColor = Color.Blue;

			CTextEdit.ControlLeave(txtDensityEc_top, FieldTypes.Real, m_oCulvertData.Units == UnitTypes.US ? 3 : 0);
			// Divided by oUnits.kcf_to_kgm3 like the other densities, so the formulas below work
			// on the stored value rather than the typed text.
			m_oCulvertData.ConcreteDensityEc_Top = (float)Convert.ToDouble(txtDensityEc_top.Text) / (float)oUnits.kcf_to_kgm3;

			if (sender.ToString() != "System.Windows.Forms.Button, Text: OK")
			{
				float fElasticity;
				if (m_oCulvertData.IsSpecificationCHBDC())
				{
					fElasticity = (3000f * m_oCulvertData.ConcreteStrength_Top.KSI_MPA().Sqrt() + 6900); // in MPa
					fElasticity *= (m_oCulvertData.ConcreteDensityEc_Top.KCF_KGPM3() / 2300f).Power(1.5f);
				}
				else if (m_oCulvertData.IsSpecificationLRFD7thorLater())
				{
					fElasticity = 120000f * (float)Math.Pow(m_oCulvertData.ConcreteDensityEc_Top, 2) * (float)Math.Pow(m_oCulvertData.ConcreteStrength_Top, 0.33);
				}
				else
				{
					fElasticity = 33000f * (float)Math.Pow(m_oCulvertData.ConcreteDensityEc_Top, 1.5) * (float)Math.Pow(m_oCulvertData.ConcreteStrength_Top, 0.5);
				}

				// Unlike the bottom Ec handler, the result is both shown and stored in
				// ConcreteElasticity_Top. The stored value is the unrounded formula result, while
				// the text shows it rounded to a whole number.
				txtConcreteElasticity2.Text = fElasticity.ToString("f0");
				m_oCulvertData.ConcreteElasticity_Top = (float)Convert.ToDouble(fElasticity);
			}
		}

		private void txtConcreteElasticity_Enter(object sender, EventArgs e)
		{
			CTextEdit.ControlEnter(txtConcreteElasticity);
		}

		private void txtConcreteElasticity_KeyPress(object sender, KeyPressEventArgs e)
		{
			CTextEdit.EditPositiveReal(e, txtConcreteElasticity.Text, txtConcreteElasticity.SelectedText);
		}

		/// <summary>
		/// Stores the bottom elastic modulus: the parsed text divided by oUnits.ksi_to_mpa goes
		/// into ConcreteElasticity_Bot.
		/// </summary>
		private void txtConcreteElasticity_Leave(object sender, EventArgs e)
		{
			if (string.IsNullOrWhiteSpace(txtConcreteElasticity.Text)) txtConcreteElasticity.Text = "0.0";

			if (Convert.ToDouble(txtConcreteElasticity.Text) != m_oCulvertData.ConcreteElasticity_Bot)
				txtConcreteElasticity.ForeColor = Color.Blue;
			// The last argument is 0 in both unit systems, unlike the density and strength boxes,
			// which vary it by unit system.
			CTextEdit.ControlLeave(txtConcreteElasticity, FieldTypes.Real, 0);
			m_oCulvertData.ConcreteElasticity_Bot = (float)Convert.ToDouble(txtConcreteElasticity.Text) / (float)oUnits.ksi_to_mpa;
		}

		/// <summary>
		/// Top counterpart of txtConcreteElasticity_Leave. It parses whatever modulus text
		/// txtConcreteStrength2_Leave or lblDensityEc_top_Leave last wrote, once the user leaves
		/// this box.
		/// </summary>
		private void txtConcreteElasticity2_Leave(object sender, EventArgs e)
		{
			if (string.IsNullOrWhiteSpace(txtConcreteElasticity2.Text)) txtConcreteElasticity2.Text = "0.0";

			if (Convert.ToDouble(txtConcreteElasticity2.Text) != m_oCulvertData.ConcreteElasticity_Top)
				txtConcreteElasticity2.ForeColor = Color.Blue;
			CTextEdit.ControlLeave(txtConcreteElasticity2, FieldTypes.Real, 0);
			m_oCulvertData.ConcreteElasticity_Top = (float)Convert.ToDouble(txtConcreteElasticity2.Text) / (float)oUnits.ksi_to_mpa;
		}

		private void txtConcreteStrength_Enter(object sender, EventArgs e)
		{
			CTextEdit.ControlEnter(txtConcreteStrength);
		}

		private void txtConcreteStrength_KeyPress(object sender, KeyPressEventArgs e)
		{
			CTextEdit.EditPositiveReal(e, txtConcreteStrength.Text, txtConcreteStrength.SelectedText);
		}

		/// <summary>
		/// Stores the bottom strength. Unlike the density handlers, it recomputes the elastic
		/// modulus on every call, OK button included, and both displays and stores the result.
		/// </summary>
		private void txtConcreteStrength_Leave(object sender, EventArgs e)
		{
			if (string.IsNullOrWhiteSpace(txtConcreteStrength.Text)) txtConcreteStrength.Text = "0.0";

			if (Convert.ToDouble(txtConcreteStrength.Text) != m_oCulvertData.ConcreteStrength_Bot)
				txtConcreteStrength.ForeColor = Color.Blue;
			CTextEdit.ControlLeave(txtConcreteStrength, FieldTypes.Real, m_oCulvertData.Units == UnitTypes.US ? 3 : 2);
			// The stored strength is the text divided by oUnits.ksi_to_mpa, and the formulas below
			// read that stored value.
			m_oCulvertData.ConcreteStrength_Bot = (float)Convert.ToDouble(txtConcreteStrength.Text) / (float)oUnits.ksi_to_mpa;
			float fElasticity;
			float fElasticity_in_ksi;
			// These formulas read ConcreteDensity_Bot, not the separate ConcreteDensityEc_Bot that
			// txtDensityEc_Leave uses.
			if (m_oCulvertData.IsSpecificationCHBDC())
			{
				fElasticity = (3000f * m_oCulvertData.ConcreteStrength_Bot.KSI_MPA().Sqrt() + 6900); // in MPa
				fElasticity *= (m_oCulvertData.ConcreteDensity_Bot.KCF_KGPM3() / 2300f).Power(1.5f);
				// In the CHBDC branch the displayed value is the formula result as is, with no
				// conversion factor applied.
				fElasticity_in_ksi = fElasticity;
			}
			else if (m_oCulvertData.IsSpecificationLRFD7thorLater())
			{
				fElasticity = 120000f * (float)Math.Pow(m_oCulvertData.ConcreteDensity_Bot, 2) * (float)Math.Pow(m_oCulvertData.ConcreteStrength_Bot,  0.33);
				// In the other two branches the display is the result multiplied by
				// oUnits.ksi_to_mpa, while the model keeps the unmultiplied result.
				// txtConcreteElasticity_Leave divides by the same factor, so leaving the box
				// untouched returns the stored value, apart from the whole-number rounding.
				fElasticity_in_ksi = fElasticity * (float)oUnits.ksi_to_mpa;
			}
			else
			{
				fElasticity = 33000f * (float)Math.Pow(m_oCulvertData.ConcreteDensity_Bot, 1.5) * (float)Math.Pow(m_oCulvertData.ConcreteStrength_Bot, 0.5);
				fElasticity_in_ksi = fElasticity * (float)oUnits.ksi_to_mpa;
			}
			txtConcreteElasticity.Text = fElasticity_in_ksi.ToString("f0");
			// The model takes the formula result before the display multiplication and rounding
			// applied to the text.
			m_oCulvertData.ConcreteElasticity_Bot = (float)Convert.ToDouble(fElasticity);
		}

		private void txtConcreteStrength2_Enter(object sender, EventArgs e)
		{
			CTextEdit.ControlEnter(txtConcreteStrength2);
		}

		private void txtConcreteStrength2_KeyPress(object sender, KeyPressEventArgs e)
		{
			CTextEdit.EditPositiveReal(e, txtConcreteStrength2.Text, txtConcreteStrength2.SelectedText);
		}

		/// <summary>
		/// Top-slab counterpart of txtConcreteStrength_Leave. It reads ConcreteDensity_Top and
		/// writes ConcreteStrength_Top and ConcreteElasticity_Top.
		/// </summary>
		private void txtConcreteStrength2_Leave(object sender, EventArgs e)
		{
			if (string.IsNullOrWhiteSpace(txtConcreteStrength2.Text)) txtConcreteStrength2.Text = "0.0";

			if (Convert.ToDouble(txtConcreteStrength2.Text) != m_oCulvertData.ConcreteStrength_Top)
				txtConcreteStrength2.ForeColor = Color.Blue;
			CTextEdit.ControlLeave(txtConcreteStrength2, FieldTypes.Real, m_oCulvertData.Units == UnitTypes.US ? 3 : 2);
			m_oCulvertData.ConcreteStrength_Top = (float)Convert.ToDouble(txtConcreteStrength2.Text) / (float)oUnits.ksi_to_mpa;
			float fElasticity;
			float fElasticity_in_ksi;
			if (m_oCulvertData.IsSpecificationCHBDC())
			{
				fElasticity = (3000f * m_oCulvertData.ConcreteStrength_Top.KSI_MPA().Sqrt() + 6900); // in MPa
				fElasticity *= (m_oCulvertData.ConcreteDensity_Top.KCF_KGPM3() / 2300f).Power(1.5f);
				fElasticity_in_ksi = fElasticity;
			}
			else if (m_oCulvertData.IsSpecificationLRFD7thorLater())
			{
				fElasticity = 120000f * (float)Math.Pow(m_oCulvertData.ConcreteDensity_Top, 2) * (float)Math.Pow(m_oCulvertData.ConcreteStrength_Top, 0.33);
				fElasticity_in_ksi = fElasticity * (float)oUnits.ksi_to_mpa;
			}
			else
			{
				fElasticity = 33000f * (float)Math.Pow(m_oCulvertData.ConcreteDensity_Top, 1.5) * (float)Math.Pow(m_oCulvertData.ConcreteStrength_Top, 0.5);
				fElasticity_in_ksi = fElasticity * (float)oUnits.ksi_to_mpa;
			}
			txtConcreteElasticity2.Text = fElasticity_in_ksi.ToString("f0");
			m_oCulvertData.ConcreteElasticity_Top = (float)Convert.ToDouble(fElasticity);
		}

		private void txtCulvertSkewAngle_Enter(object sender, EventArgs e)
        {
            CTextEdit.ControlEnter(txtCulvertSkewAngle);
        }

        /// <summary>
        /// This is the only KeyPress handler here that filters through EditReal instead of
        /// EditPositiveReal.
        /// </summary>
        private void txtCulvertSkewAngle_KeyPress(object sender, KeyPressEventArgs e)
        {
            CTextEdit.EditReal(e, txtCulvertSkewAngle.Text, txtCulvertSkewAngle.SelectedText);
        }

        private void txtCulvertSkewAngle_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtCulvertSkewAngle.Text)) txtCulvertSkewAngle.Text = "0.0";

            if (Convert.ToDouble(txtCulvertSkewAngle.Text) != m_oCulvertData.CulvertSkewAngle)
                txtCulvertSkewAngle.ForeColor = Color.Blue;
            CTextEdit.ControlLeave(txtCulvertSkewAngle, FieldTypes.Real, 2);
            // The skew angle is stored without any unit factor. DrawViews then redraws the form's
            // views with the new angle.
            m_oCulvertData.CulvertSkewAngle = (float)Convert.ToDouble(txtCulvertSkewAngle.Text);
            DrawViews(); 
        }

        private void txtExposureFactorUserDefined_Enter(object sender, EventArgs e)
        {
            CTextEdit.ControlEnter(txtExposureFactorUserDefined);
        }

        private void txtExposureFactorUserDefined_KeyPress(object sender, KeyPressEventArgs e)
        {
            CTextEdit.EditPositiveReal(e, txtExposureFactorUserDefined.Text, txtExposureFactorUserDefined.SelectedText);
        }

        private void txtExposureFactorUserDefined_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtExposureFactorUserDefined.Text)) txtExposureFactorUserDefined.Text = "0.0";
            CTextEdit.ControlLeave(txtExposureFactorUserDefined, FieldTypes.Real, 2);
            // This box has no blue change marking, and the specification decides where the value
            // goes. Under LRFD it is stored as typed; otherwise it is divided by
            // oUnits.kin_to_kNmm into ExposureFactorUserDefinedValueSTND.
            if (m_oCulvertData.IsSpecificationLRFD())
                m_oCulvertData.ExposureFactorUserDefinedValueLRFD = (float)Convert.ToDouble(txtExposureFactorUserDefined.Text);
            else
                m_oCulvertData.ExposureFactorUserDefinedValueSTND = (float)Convert.ToDouble(txtExposureFactorUserDefined.Text) / (float)oUnits.kin_to_kNmm;
        }

        private void txtExtCoverBottomSlab_Enter(object sender, EventArgs e)
        {
            CTextEdit.ControlEnter(txtExtCoverBottomSlab);
        }

        private void txtExtCoverBottomSlab_KeyPress(object sender, KeyPressEventArgs e)
        {
            CTextEdit.EditPositiveReal(e, txtExtCoverBottomSlab.Text, txtExtCoverBottomSlab.SelectedText);
        }

        private void txtExtCoverBottomSlab_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtExtCoverBottomSlab.Text)) txtExtCoverBottomSlab.Text = "0.0";

            // For an Inverted_Three_Sided culvert, this bottom-slab box edits
            // CoverExteriorTopSlab, and its change test compares against that same field.
            if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
            {
                if (Convert.ToDouble(txtExtCoverBottomSlab.Text) != m_oCulvertData.CoverExteriorBottomSlab)
                    txtExtCoverBottomSlab.ForeColor = Color.Blue;
                CTextEdit.ControlLeave(txtExtCoverBottomSlab, FieldTypes.Real, m_oCulvertData.Units == UnitTypes.US ? 4 : 0);
                m_oCulvertData.CoverExteriorBottomSlab = (float)Convert.ToDouble(txtExtCoverBottomSlab.Text) / (float)oUnits.in_to_mm;
            }
            else
            {
                if (Convert.ToDouble(txtExtCoverBottomSlab.Text) != m_oCulvertData.CoverExteriorTopSlab)
                    txtExtCoverBottomSlab.ForeColor = Color.Blue;
                CTextEdit.ControlLeave(txtExtCoverBottomSlab, FieldTypes.Real, m_oCulvertData.Units == UnitTypes.US ? 4 : 0);
                m_oCulvertData.CoverExteriorTopSlab = (float)Convert.ToDouble(txtExtCoverBottomSlab.Text) / (float)oUnits.in_to_mm;
            }
        }

        private void txtExtCoverTopSlab_Enter(object sender, EventArgs e)
        {
            CTextEdit.ControlEnter(txtExtCoverTopSlab);
        }

        private void txtExtCoverTopSlab_KeyPress(object sender, KeyPressEventArgs e)
        {
            CTextEdit.EditPositiveReal(e, txtExtCoverTopSlab.Text, txtExtCoverTopSlab.SelectedText);
        }

        private void txtExtCoverTopSlab_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtExtCoverTopSlab.Text)) txtExtCoverTopSlab.Text = "0.0";

            if (Convert.ToDouble(txtExtCoverTopSlab.Text) != m_oCulvertData.CoverExteriorTopSlab)
                txtExtCoverTopSlab.ForeColor = Color.Blue;
            CTextEdit.ControlLeave(txtExtCoverTopSlab, FieldTypes.Real, m_oCulvertData.Units == UnitTypes.US ? 4 : 0);
            // In the Inverted_Three_Sided case the top-slab box stores nothing, because the
            // bottom-slab box then writes CoverExteriorTopSlab. The text is still coloured and
            // reformatted.
            if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
                m_oCulvertData.CoverExteriorTopSlab = (float)Convert.ToDouble(txtExtCoverTopSlab.Text) / (float)oUnits.in_to_mm;
        }

        private void txtExtCoverWalls_Enter(object sender, EventArgs e)
        {
            CTextEdit.ControlEnter(txtExtCoverWalls);
        }

        private void txtExtCoverWalls_KeyPress(object sender, KeyPressEventArgs e)
        {
            CTextEdit.EditPositiveReal(e, txtExtCoverWalls.Text, txtExtCoverWalls.SelectedText);
        }

        private void txtExtCoverWalls_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtExtCoverWalls.Text)) txtExtCoverWalls.Text = "0.0";

            if (Convert.ToDouble(txtExtCoverWalls.Text) != m_oCulvertData.CoverExteriorWalls)
                txtExtCoverWalls.ForeColor = Color.Blue;
            CTextEdit.ControlLeave(txtExtCoverWalls, FieldTypes.Real, m_oCulvertData.Units == UnitTypes.US ? 4 : 0);
            // Like the other cover boxes, the value is divided by oUnits.in_to_mm before storing,
            // with 4 for US units and 0 otherwise passed to ControlLeave.
            m_oCulvertData.CoverExteriorWalls = (float)Convert.ToDouble(txtExtCoverWalls.Text) / (float)oUnits.in_to_mm;
        }

        private void txtExteriorWall_Enter(object sender, EventArgs e)
        {
            // The txtExteriorWall_ handlers act on txtExteriorWallThickness.
            CTextEdit.ControlEnter(txtExteriorWallThickness);
        }

        private void txtExteriorWall_KeyPress(object sender, KeyPressEventArgs e)
        {
            CTextEdit.EditPositiveReal(e, txtExteriorWallThickness.Text, txtExteriorWallThickness.SelectedText);
        }

        private void txtExteriorWall_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtExteriorWallThickness.Text)) txtExteriorWallThickness.Text = "0.0";

            // In DesignMode the box holds OptionalMinValueExteriorWall; in any other program
            // operation it holds ExteriorWallThickness. Both branches divide by oUnits.in_to_mm.
            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
            {
                if (Convert.ToDouble(txtExteriorWallThickness.Text) != m_oCulvertData.OptionalMinValueExteriorWall)
                    txtExteriorWallThickness.ForeColor = Color.Blue;
                CTextEdit.ControlLeave(txtExteriorWallThickness, FieldTypes.Real, m_oCulvertData.Units == UnitTypes.US ? 4 : 0);
                m_oCulvertData.OptionalMinValueExteriorWall = (float)Convert.ToDouble(txtExteriorWallThickness.Text) / (float)oUnits.in_to_mm;
            }
            else
            {
                if (Convert.ToDouble(txtExteriorWallThickness.Text) != m_oCulvertData.ExteriorWallThickness)
                    txtExteriorWallThickness.ForeColor = Color.Blue;
                CTextEdit.ControlLeave(txtExteriorWallThickness, FieldTypes.Real, m_oCulvertData.Units == UnitTypes.US ? 4 : 0);
                m_oCulvertData.ExteriorWallThickness = (float)Convert.ToDouble(txtExteriorWallThickness.Text) / (float)oUnits.in_to_mm;
            }
            // Runs after either branch, so the views reflect the new wall value whichever field
            // took it.
            DrawViews();
        }

        private void txtFeFactorUserDefined_Enter(object sender, EventArgs e)
        {
            CTextEdit.ControlEnter(txtFeFactorUserDefined);
        }

        private void txtFeFactorUserDefined_KeyPress(object sender, KeyPressEventArgs e)
        {
            CTextEdit.EditPositiveReal(e, txtFeFactorUserDefined.Text, txtFeFactorUserDefined.SelectedText);
        }

        private void txtFeFactorUserDefined_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtFeFactorUserDefined.Text)) txtFeFactorUserDefined.Text = "0.0";

            if (Convert.ToDouble(txtFeFactorUserDefined.Text) != m_oCulvertData.FeFactorUserDefined)
                txtFeFactorUserDefined.ForeColor = Color.Blue;
            CTextEdit.ControlLeave(txtFeFactorUserDefined, FieldTypes.Real, 0);
            // The Fe factor is stored as typed with no unit factor, and 0 is passed to
            // ControlLeave.
            m_oCulvertData.FeFactorUserDefined = (float)Convert.ToDouble(txtFeFactorUserDefined.Text);
        }

        private void txtFillDepth_Enter(object sender, EventArgs e)
        {
            CTextEdit.ControlEnter(txtFillDepth);
        }

        private void txtFillDepth_KeyPress(object sender, KeyPressEventArgs e)
        {
            CTextEdit.EditPositiveReal(e, txtFillDepth.Text, txtFillDepth.SelectedText);
        }

        private void txtFillDepth_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtFillDepth.Text)) txtFillDepth.Text = "0.0";

            // With UseRangeOfFillDepths set, this box holds MaxFillDepth; otherwise it holds
            // FillDepth. The flag is read again for the store, so the change test and the
            // assignment use the same field.
            if (m_oCulvertData.UseRangeOfFillDepths)
            {
                if (Convert.ToDouble(txtFillDepth.Text) != m_oCulvertData.MaxFillDepth)
                    txtFillDepth.ForeColor = Color.Blue;
            }
            else if (Convert.ToDouble(txtFillDepth.Text) != m_oCulvertData.FillDepth)
                txtFillDepth.ForeColor = Color.Blue; 
            CTextEdit.ControlLeave(txtFillDepth, FieldTypes.Real, 2);
            if (m_oCulvertData.UseRangeOfFillDepths)
                m_oCulvertData.MaxFillDepth = (float)Convert.ToDouble(txtFillDepth.Text) / (float)oUnits.ft_to_m;
            else
                m_oCulvertData.FillDepth = (float)Convert.ToDouble(txtFillDepth.Text) / (float)oUnits.ft_to_m;
            // DrawViews follows, so the drawing shows the new depth.
            DrawViews();
        }

        private void txtFillDepthIncrement_Enter(object sender, EventArgs e)
        {
            CTextEdit.ControlEnter(txtFillDepthIncrement);
        }

        private void txtFillDepthIncrement_KeyPress(object sender, KeyPressEventArgs e)
        {
            CTextEdit.EditPositiveReal(e, txtFillDepthIncrement.Text, txtFillDepthIncrement.SelectedText);
        }

        private void txtFillDepthIncrement_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtFillDepthIncrement.Text)) txtFillDepthIncrement.Text = "0.0";

            if (Convert.ToDouble(txtFillDepthIncrement.Text) != m_oCulvertData.FillDepthIncrement)
                txtFillDepthIncrement.ForeColor = Color.Blue;
            CTextEdit.ControlLeave(txtFillDepthIncrement, FieldTypes.Real, 2);
            // The increment is divided by oUnits.ft_to_m like the fill depth, but no redraw
            // follows.
            m_oCulvertData.FillDepthIncrement = (float)Convert.ToDouble(txtFillDepthIncrement.Text) / (float)oUnits.ft_to_m;
        }

        private void txtFrFactor1_Enter(object sender, EventArgs e)
        {
            CTextEdit.ControlEnter(txtFrFactor1);
        }

        private void txtFrFactor1_KeyPress(object sender, KeyPressEventArgs e)
        {
            CTextEdit.EditPositiveReal(e, txtFrFactor1.Text, txtFrFactor1.SelectedText);
        }

        private void txtFrFactor1_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtFrFactor1.Text)) txtFrFactor1.Text = "0.0";

            if (Convert.ToDouble(txtFrFactor1.Text) != m_oCulvertData.FrFactor1)
                txtFrFactor1.ForeColor = Color.Blue;
            CTextEdit.ControlLeave(txtFrFactor1, FieldTypes.Real, 2);
            // The Fr and Gamma factor boxes follow the bare pattern: no unit factor, 2 passed to
            // ControlLeave, and no dependent updates.
            m_oCulvertData.FrFactor1 = (float)Convert.ToDouble(txtFrFactor1.Text);
        }

        private void txtFrFactor2_Enter(object sender, EventArgs e)
        {
            CTextEdit.ControlEnter(txtFrFactor2);
        }

        private void txtFrFactor2_KeyPress(object sender, KeyPressEventArgs e)
        {
            CTextEdit.EditPositiveReal(e, txtFrFactor2.Text, txtFrFactor2.SelectedText);
        }

        private void txtFrFactor2_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtFrFactor2.Text)) txtFrFactor2.Text = "0.0";

            if (Convert.ToDouble(txtFrFactor2.Text) != m_oCulvertData.FrFactor2)
                txtFrFactor2.ForeColor = Color.Blue;
            CTextEdit.ControlLeave(txtFrFactor2, FieldTypes.Real, 2);
            // Same bare pattern, storing FrFactor2 as typed.
            m_oCulvertData.FrFactor2 = (float)Convert.ToDouble(txtFrFactor2.Text);
        }

        private void txtFrFactor3_Enter(object sender, EventArgs e)
        {
            CTextEdit.ControlEnter(txtFrFactor3);
        }

        private void txtFrFactor3_KeyPress(object sender, KeyPressEventArgs e)
        {
            CTextEdit.EditPositiveReal(e, txtFrFactor3.Text, txtFrFactor3.SelectedText);
        }

        private void txtFrFactor3_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtFrFactor3.Text)) txtFrFactor3.Text = "0.0";

            if (Convert.ToDouble(txtFrFactor3.Text) != m_oCulvertData.FrFactor3)
                txtFrFactor3.ForeColor = Color.Blue;
            CTextEdit.ControlLeave(txtFrFactor3, FieldTypes.Real, 2);
            // Same bare pattern, storing FrFactor3 as typed.
            m_oCulvertData.FrFactor3 = (float)Convert.ToDouble(txtFrFactor3.Text);
        }

        private void txtGammaFactor1_Enter(object sender, EventArgs e)
        {
            CTextEdit.ControlEnter(txtGammaFactor1);
        }

        private void txtGammaFactor1_KeyPress(object sender, KeyPressEventArgs e)
        {
            CTextEdit.EditPositiveReal(e, txtGammaFactor1.Text, txtGammaFactor1.SelectedText);
        }

        private void txtGammaFactor1_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtGammaFactor1.Text)) txtGammaFactor1.Text = "0.0";

            if (Convert.ToDouble(txtGammaFactor1.Text) != m_oCulvertData.GammaFactor1)
                txtGammaFactor1.ForeColor = Color.Blue;
            CTextEdit.ControlLeave(txtGammaFactor1, FieldTypes.Real, 2);
            // Same bare pattern, storing GammaFactor1 as typed.
            m_oCulvertData.GammaFactor1 = (float)Convert.ToDouble(txtGammaFactor1.Text);
        }

        private void txtGammaFactor2_Enter(object sender, EventArgs e)
        {
            // The second gamma box uses the same Enter and KeyPress calls as the boxes above.
            CTextEdit.ControlEnter(txtGammaFactor2);
        }

        private void txtGammaFactor2_KeyPress(object sender, KeyPressEventArgs e)
        {
            CTextEdit.EditPositiveReal(e, txtGammaFactor2.Text, txtGammaFactor2.SelectedText);
        }
    }
}

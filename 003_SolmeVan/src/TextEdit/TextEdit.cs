///////////////////////////////////////////
// class TextEdit for WinForms Edit Controls
///////////////////////////////////////////
using System;
using System.Windows.Forms;
using System.Text;

namespace TextEdit {
	/// <summary>
	/// Keystroke filters and focus handlers for WinForms text boxes holding several kinds of field:
	/// plain text, integers, reals, scientific notation, survey stations written with a '+', and
	/// bearings as dotted degrees.minutes.seconds or decimal degrees. Each Edit method is called
	/// from a KeyPress handler with the control's current text and current selection. Setting
	/// e.Handled to true stops the typed character from reaching the box; leaving it alone lets it
	/// through. ControlEnter selects the whole text on entry. ControlLeave rewrites the text on
	/// exit into a canonical form, chosen by a FieldTypes value and a count of decimals. The
	/// filters only check which characters already occur, never the caret position, so the
	/// leave-time rewrite is what parses and reformats the value.
	/// </summary>
	public enum FieldTypes :Int32 { String, Integer, Real, Notation, Station, BearingDDMMSS, BearingDecimal }

	/// <summary>
	/// Groups the key filters and the leave-time formatter. Every method is static and no state is
	/// kept between calls.
	/// </summary>
	public class CTextEdit {
		private CTextEdit() {
			// Can't instantiate me
		}///end CTextEdit constructor
		///////////////////////////////////////////
		//         CTextEdit.EditReal
		///////////////////////////////////////////
		public static void EditReal(KeyPressEventArgs e, string sText, string sSelText) {
			// Backspace is matched first so it never reaches the digits-only rule at the end.
			// Enter (13) is swallowed in every numeric filter.
			if ((e.KeyChar == (char)0x08)) {
				//backspace is always allowed
			}
			else if ((e.KeyChar == (char)13)) e.Handled = true;
			else if ((e.KeyChar == '-')) {
				// A minus is accepted only into an empty box or over a selection covering the
				// whole text, so in either case it becomes the first character. With a partial
				// selection or none it is refused.
				if (((sText.Length > 0) && (sText.Length != sSelText.Length))) e.Handled = true;
			}
			else if ((e.KeyChar == '.')) {
				// A period is refused only when the text already has one and nothing is selected.
				// With an empty box or a selection holding the existing period, the key passes.
				if ((sText.Length > 0)) {
					if ((sText.IndexOf('.') >= 0)) {
						if ((sSelText.Length > 0)) {
							if ((sSelText.IndexOf('.') >= 0)) return;
						}
						else e.Handled = true;
					}
				}
			}
			else if (!((e.KeyChar >= '0') && (e.KeyChar <= '9'))) e.Handled = true;
		}///end EditReal()
		///////////////////////////////////////////
		//        CTextEdit.EditString
		///////////////////////////////////////////
		public static void EditString(KeyPressEventArgs e, string sText, string sSelText) {
			// Unlike the numeric filters, every character passes here except tab, Enter, double
			// quote and ampersand.
			switch (e.KeyChar) {
				case (char)(0x08):
					break;
				case (char)(0x09): //tab
					e.Handled = true;
					break;
				case (char)13:
					e.Handled = true;
					break;
				case '"':
					e.Handled = true;
					break;
				case '&':
					e.Handled = true;
					break;
			}
		}///end EditString()
		///////////////////////////////////////////
		//	    CTextEdit.EditInteger
		///////////////////////////////////////////
		public static void EditInteger(KeyPressEventArgs e, string sText, string sSelText) {
			if ((e.KeyChar == (char)0x08)) {
				//backspace is always allowed
			}
			else if ((e.KeyChar == (char)13)) e.Handled = true;
			else if ((e.KeyChar == '-')) {
				// Same minus rule as EditReal. The period is refused outright, so only digits, a
				// leading sign and backspace get through.
				if (((sText.Length > 0) && (sText.Length != sSelText.Length))) e.Handled = true;
			}
			else if (e.KeyChar == '.') e.Handled = true;
			else if (!((e.KeyChar >= '0') && (e.KeyChar <= '9'))) e.Handled = true;
		}///end EditInteger()
		///////////////////////////////////////////
		//	    CTextEdit.EditPositiveInteger
		///////////////////////////////////////////
		public static void EditPositiveInteger(KeyPressEventArgs e, string sText, string sSelText) {
			// There is no minus branch, so '-' reaches the final test and is refused as a
			// non-digit.
			if ((e.KeyChar == (char)0x08)) {
				//backspace is always allowed
			}
			else if ((e.KeyChar == (char)13)) e.Handled = true;
			else if (e.KeyChar == '.') e.Handled = true;
			else if (!((e.KeyChar >= '0') && (e.KeyChar <= '9'))) e.Handled = true;
		}///end EditPositiveInteger()
		///////////////////////////////////////////
		//		CTextEdit.EditPositiveReal
		///////////////////////////////////////////
		public static void EditPositiveReal(KeyPressEventArgs e, string sText, string sSelText) {
			if ((e.KeyChar == (char)0x08)) {
				//backspace is always allowed
			}
			else if ((e.KeyChar == (char)13)) e.Handled = true;
			else if ((e.KeyChar == '.')) {
				// Same period rule as EditReal. A minus is refused as a non-digit, which keeps the
				// value unsigned.
				if ((sText.Length > 0)) {
					if ((sText.IndexOf('.') >= 0)) {
						if ((sSelText.Length > 0)) {
							if ((sSelText.IndexOf('.') >= 0)) return;
						}
						else e.Handled = true;
					}
				}
			}
			else if (!((e.KeyChar >= '0') && (e.KeyChar <= '9'))) e.Handled = true;
		}///end EditPositiveReal()
		///////////////////////////////////////////
		//          CTextEdit.EditNotation
		///////////////////////////////////////////
		public static void EditNotation(KeyPressEventArgs e, string sText, string sSelText) {
			if ((e.KeyChar == (char)0x08)) {
				//backspace is always allowed
			}
			else if ((e.KeyChar == (char)13)) e.Handled = true;
			else if ((e.KeyChar == '+')) {
				// A '+' is allowed in an empty box and refused while no exponent letter is
				// present. Once an e or E exists, it is refused only if a '+' is already there and
				// nothing is selected. For example, "2.5e" accepts '+', while "2.5e+" refuses
				// another.
				if ((sText.Length > 0)) {
					if ((sText.IndexOf('e') >= 0) || (sText.IndexOf('E') >= 0)) {
						if(sText.IndexOf('+') >= 0) {
							if ((sSelText.Length > 0)) {
								if ((sSelText.IndexOf('+') >= 0)) return;
							}
							else e.Handled = true;
						}
					}
					else e.Handled = true;
				}
			}
			else if ((e.KeyChar == '-')) {
				// Before any exponent letter, the minus follows the EditReal rule: it is allowed
				// only into an empty box or over a full selection.
				if ((sText.Length > 0)) {
					if ((sText.IndexOf('e') >= 0) || (sText.IndexOf('E') >= 0)) {
						// The search starts at index 1 so a leading sign on the mantissa is not
						// counted. For "-2e" a typed '-' is allowed; for "-2e-" with no selection
						// another is refused.
						if (sText.IndexOf('-', 1) > 0) {
							if ((sSelText.Length > 0)) {
								if ((sSelText.IndexOf('-', 1) > 0)) return;
							}
							else e.Handled = true;
						}
					}
					else if((sText.Length != sSelText.Length)) e.Handled = true;
				}
			}
			else if ((e.KeyChar == '.')) {
				if ((sText.Length > 0)) {
					if ((sText.IndexOf('.') >= 0)) {
						if ((sSelText.Length > 0)) {
							if ((sSelText.IndexOf('.') >= 0)) return;
						}
						else e.Handled = true;
					}
				}
			}
			else if ((e.KeyChar == 'E') || (e.KeyChar == 'e')) {
				// A second e or E is refused when nothing is selected. A selection holding the
				// existing letter lets the new one replace it.
				if ((sText.Length > 0)) {
					if ((sText.IndexOf('E') >= 0) || (sText.IndexOf('e') >= 0)) {
						if ((sSelText.Length > 0)) {
							if ((sSelText.IndexOf('E') >= 0) || (sSelText.IndexOf('e') >= 0)) return;
						}
						else e.Handled = true;
					}
				}
			}
			else if (!((e.KeyChar >= '0') && (e.KeyChar <= '9'))) e.Handled = true;
		}///end EditNotation()
		///////////////////////////////////////////
		//     CTextEdit.EditPositiveNotation
		///////////////////////////////////////////
		public static void EditPositiveNotation(KeyPressEventArgs e, string sText, string sSelText) {
			if ((e.KeyChar == (char)0x08)) {
				//backspace is always allowed
			}
			else if ((e.KeyChar == (char)13)) e.Handled = true;
			else if ((e.KeyChar == '+')) {
				// Same '+' rule as EditNotation.
				if ((sText.Length > 0)) {
					if ((sText.IndexOf('e') >= 0) || (sText.IndexOf('E') >= 0)) {
						if (sText.IndexOf('+') >= 0) {
							if ((sSelText.Length > 0)) {
								if ((sSelText.IndexOf('+') >= 0)) return;
							}
							else e.Handled = true;
						}
					}
					else e.Handled = true;
				}
			}
			else if ((e.KeyChar == '-')) {
				// A minus is refused in an empty box and before any exponent letter, so it can
				// appear only after e or E as the exponent sign. A second one is refused when
				// nothing is selected.
				if ((sText.Length > 0)) {
					if ((sText.IndexOf('e') >= 0) || (sText.IndexOf('E') >= 0)) {
						if (sText.IndexOf('-') >= 0) {
							if ((sSelText.Length > 0)) {
								if ((sSelText.IndexOf('-') >= 0)) return;
							}
							else e.Handled = true;
						}
					}
					else e.Handled = true;
				}
				else e.Handled = true;
			}
			else if ((e.KeyChar == '.')) {
				// Same period rule as EditReal.
				if ((sText.Length > 0)) {
					if ((sText.IndexOf('.') >= 0)) {
						if ((sSelText.Length > 0)) {
							if ((sSelText.IndexOf('.') >= 0)) return;
						}
						else e.Handled = true;
					}
				}
			}
			else if ((e.KeyChar == 'E') || (e.KeyChar == 'e')) {
				// Same exponent-letter rule as EditNotation.
				if ((sText.Length > 0)) {
					if ((sText.IndexOf('E') >= 0) || (sText.IndexOf('e') >= 0)) {
						if ((sSelText.Length > 0)) {
							if ((sSelText.IndexOf('E') >= 0) || (sSelText.IndexOf('e') >= 0)) return;
						}
						else e.Handled = true;
					}
				}
			}
			else if (!((e.KeyChar >= '0') && (e.KeyChar <= '9'))) e.Handled = true;
		}///end EditPositiveNotation()
		///////////////////////////////////////////
		//		CTextEdit.EditStation()
		///////////////////////////////////////////
		public static void EditStation(KeyPressEventArgs e, string sText, string sSelText) {
			if ((e.KeyChar == (char)0x08)) {
				//backspace is always allowed
			}
			else if ((e.KeyChar == (char)13)) e.Handled = true;
			else if ((e.KeyChar == '+')) {
				// The '+' splits a station into its leading part and remainder, and it is refused
				// in an empty box. When no '+' exists yet, it is also refused once a period is
				// present: "12" accepts '+', but "12.5" does not. With a '+' already present, a
				// new one is refused without a selection; a selection that holds a '+' and no
				// period lets it through.
				if ((sText.Length > 0)) {
					if ((sText.IndexOf('+') >= 0)) {
						if ((sSelText.Length > 0)) {
							if ((sSelText.IndexOf('+') >= 0) && (sSelText.IndexOf('.') < 0)) return;
						}
						else e.Handled = true;
					}
					else {
						if ((sText.IndexOf('.') >= 0)) {
							e.Handled = true;
						}
					}
				}
				else {
					e.Handled = true;
				}
			}
			else if ((e.KeyChar == '.')) {
				// Same period rule as EditReal.
				if ((sText.Length > 0)) {
					if ((sText.IndexOf('.') >= 0)) {
						if ((sSelText.Length > 0)) {
							if ((sSelText.IndexOf('.') >= 0)) return;
						}
						else e.Handled = true;
					}
				}
			}
			else if (!((e.KeyChar >= '0') && (e.KeyChar <= '9'))) e.Handled = true;
		}///end EditStation()
		///////////////////////////////////////////
		//		CTextEdit.EditBearing()
		///////////////////////////////////////////
		public static void EditBearing(KeyPressEventArgs e, string sText, string sSelText) {
			// Counts periods already in the text, checking one character at a time.
			Int32 iNumPeriods = 0;

			if ((e.KeyChar == (char)0x08)) {
				//backspace is always allowed
			}
			else if ((e.KeyChar == (char)13)) e.Handled = true;
			else if (e.KeyChar == '.') {
				// Up to two periods are allowed, for the DD.MM.SS form: "12.30" accepts a period,
				// "12.30.15" refuses one. The selection is ignored here.
				if (sText.Length > 0) {
					Int32 k;
					for (int j = 0; j < sText.Length; j++) {
						// IndexOf with a count of 1 examines only position j, so k is either j or
						// -1 and the loop counts every period.
						k = sText.IndexOf('.', j, 1);
						if (k >= 0) iNumPeriods++;
					}
					if (iNumPeriods > 1) e.Handled = true; //more than one decimal
				}
			}
			else if (!((e.KeyChar >= '0') && (e.KeyChar <= '9'))) e.Handled = true;
		}///end EditBearing()
		///////////////////////////////////////////
		//		CTextEdit.ControlEnter
		///////////////////////////////////////////
		public static void ControlEnter(TextBox ctrl) {
			// Selecting the whole text on entry makes the next keystroke replace it. That is also
			// the case the minus rules in the filters accept.
			ctrl.SelectionStart = 0;
			ctrl.SelectionLength = ctrl.TextLength;
		}///end ControlEnter
		///////////////////////////////////////////
		//		CTextEdit.ControlLeave
		///////////////////////////////////////////
		public static void ControlLeave(TextBox ctrl, FieldTypes f, int iDecimal) {
			// fMin and fMaj start at zero because the dotted bearing branches add them as carries
			// even when no carry happened.
			float fNumber = 0.0f;
			float fTemp = 0.0f;
			Int32 iNumber = 0;
			String sNumber;
			Int32 iNumPeriods = 0;
			Int32 k;
			// These hold the positions of the first two periods of a bearing; -1 means not found.
			Int32 iFirst = -1, iSecond = -1;
			float fDec;
			String sDec;
			float fMin = 0.0f;
			String sMin;
			float fMaj = 0.0f;
			String sMaj;
			StringBuilder sb;

			// Each parse that fails on format, including an empty box, yields zero silently. Only
			// overflow raises a message box.
			switch (f) {
				case FieldTypes.String:
					//do nothing
					break;
				case FieldTypes.Integer:
					// Text that does not parse as an integer is written back as 0.
					try { iNumber = Convert.ToInt32(ctrl.Text); }
					catch (OverflowException) {
						MessageBox.Show("Internal Error: The conversion from string-to-float overflowed.");
						iNumber = 0;
					}
					catch (FormatException) {
						iNumber = 0;
					}
					catch (ArgumentNullException) {
						iNumber = 0;
					}
					//write back out
					ctrl.Text = iNumber.ToString();
					//remove whitespace
					ctrl.Text.Trim();
					break;
				case FieldTypes.Real:
					try { fNumber = Convert.ToSingle(ctrl.Text); }
					catch (OverflowException) {
						MessageBox.Show("Internal Error: The conversion from string-to-float overflowed.");
						fNumber = 0.0f;
					}
					catch (FormatException) {
						fNumber = 0.0f;
					}
					catch (ArgumentNullException) {
						fNumber = 0.0f;
					}

					//write back out
					switch (iDecimal) {
						// With 0 decimals the text is left exactly as typed, not replaced by the
						// parsed value. Counts 1 to 4 give fixed decimals: "3.14159" with 2
						// becomes "3.14", and an empty box becomes "0.00".
						case 0:
							//do nothing
							break;
						case 1:
							ctrl.Text = fNumber.ToString("f1");
							break;
						case 2:
							ctrl.Text = fNumber.ToString("f2");
							break;
						case 3:
							ctrl.Text = fNumber.ToString("f3");
							break;
						case 4:
							ctrl.Text = fNumber.ToString("f4");
							break;
						// Any other count shows a message and leaves the text unchanged.
						default:
							MessageBox.Show("Internal Error: # of digits in format code not supported.");
							break;
					}
					break;
				case FieldTypes.Notation:
					//don't touch it - it is what it is
					break;
				case FieldTypes.Station:
					// Text that already contains '+' keeps everything before it verbatim and
					// reformats only the part after it.
					if (ctrl.Text.IndexOf('+') >= 0) {
						sb = new StringBuilder(ctrl.Text.Substring(0, ctrl.Text.IndexOf('+')));
						sNumber = ctrl.Text.Substring(ctrl.Text.IndexOf('+') + 1);
						try { fNumber = Convert.ToSingle(sNumber); }
						catch (OverflowException) {
							MessageBox.Show("Internal Error: The conversion from string-to-float overflowed.");
							fNumber = 0.0f;
						}
						catch (FormatException) {
							fNumber = 0.0f;
						}
						catch (ArgumentNullException) {
							fNumber = 0.0f;
						}
						//write back out
						sb.Append('+');
						// Remainders under ten get a leading zero so the part after '+' keeps two
						// integer digits. For example, "12+5.3" with 2 decimals becomes
						// "12+05.30".
						if (fNumber < 10.0f) sb.Append('0');
						switch (iDecimal) {
							case 0:
								// With 0 decimals the float's default formatting is used, so a
								// fraction is still kept.
								sb.Append(fNumber.ToString());
								break;
							case 1:
								sb.Append(fNumber.ToString("f1"));
								break;
							case 2:
								sb.Append(fNumber.ToString("f2"));
								break;
							case 3:
								sb.Append(fNumber.ToString("f3"));
								break;
							case 4:
								sb.Append(fNumber.ToString("f4"));
								break;
							default:
								MessageBox.Show("Internal Error: # of digits in format code not supported.");
								break;
						}
						ctrl.Text = sb.ToString();
					}
					else {
						//convert from decimal to proper station
						try { fNumber = Convert.ToSingle(ctrl.Text); }
						catch (OverflowException) {
							MessageBox.Show("Internal Error: The conversion from string-to-float overflowed.");
							fNumber = 0.0f;
						}
						catch (FormatException) {
							fNumber = 0.0f;
						}
						catch (ArgumentNullException) {
							fNumber = 0.0f;
						}
						// A plain number is split into hundreds and remainder. 1234.5 gives 12 and
						// 34.5, written "12+34.50" with 2 decimals; 1205 with 0 decimals gives
						// "12+05".
						fTemp = (float)System.Math.Floor(((Double)fNumber) / 100.0);
						fNumber = fNumber - fTemp * 100;
						sb = new StringBuilder(fTemp.ToString());
						sb.Append('+');
						if (fNumber < 10.0f) sb.Append('0');
						switch (iDecimal) {
							case 0:
								sb.Append(fNumber.ToString());
								break;
							case 1:
								sb.Append(fNumber.ToString("f1"));
								break;
							case 2:
								sb.Append(fNumber.ToString("f2"));
								break;
							case 3:
								sb.Append(fNumber.ToString("f3"));
								break;
							case 4:
								sb.Append(fNumber.ToString("f4"));
								break;
							default:
								MessageBox.Show("Internal Error: # of digits in format code not supported.");
								break;
						}
						ctrl.Text = sb.ToString();
					}
					break;
				case FieldTypes.BearingDDMMSS:
					//count the number of periods
					for (int j = 0; j < ctrl.Text.Length; j++) {
						// Each IndexOf tests a single position. iFirst and iSecond end at the
						// first two periods, and any later periods are only counted.
						k = ctrl.Text.IndexOf('.', j, 1);
						if (k >= 0) {
							iNumPeriods++;
							if (iNumPeriods == 1) iFirst = k;
							else if (iNumPeriods == 2) iSecond = k;
						}
					}
					//this is in the DDMMSS format.  Check the bounds of the decimals and correct;
					if (iNumPeriods <= 1) {
						// With at most one period, the text is read as decimal degrees and
						// converted to degrees, minutes and whole seconds.
						try { fNumber = Convert.ToSingle(ctrl.Text); }
						catch (OverflowException) {
							MessageBox.Show("Internal Error: The conversion from string-to-float overflowed.");
							fNumber = 0.0f;
						}
						catch (FormatException) {
							fNumber = 0.0f;
						}
						catch (ArgumentNullException) {
							fNumber = 0.0f;
						}
						// For example, 12.5 gives 12 degrees; the fraction 0.5 times 60 is 30
						// minutes with 0 seconds, written "12.30.00".
						fMaj = (float)Math.Floor(fNumber);
						fNumber = fNumber - fMaj;
						fNumber = fNumber * 60.0f;
						fMin = (float)Math.Floor(fNumber);
						fDec = fNumber - fMin;
						// Seconds are rounded to whole numbers, which can yield 60. The two
						// carries below push that into minutes and then into degrees.
						fDec = (float)Math.Round(fDec * 60.0f);
						if (fDec >= 60.0f) {
							fDec -= 60.0f;
							fMin += 1.0f;
						}
						if (fMin >= 60.0f) {
							fMin -= 60.0f;
							fMaj += 1.0f;
						}
						sb = new StringBuilder(fMaj.ToString());
						sb.Append('.');
						// Minutes and seconds under ten are padded to two digits.
						if (fMin < 10.0f) sb.Append('0');
						sb.Append(fMin.ToString());
						sb.Append('.');
						if (fDec < 10.0f) sb.Append('0');
						sb.Append(fDec.ToString());
						ctrl.Text = sb.ToString();
					}
					else {
						// With two or more periods the text is split at the first two. Everything
						// after the second, including any further periods, is parsed as the
						// seconds.
						sMaj = ctrl.Text.Substring(0, iFirst);
						sMin = ctrl.Text.Substring(iFirst + 1, iSecond - iFirst - 1);
						sDec = ctrl.Text.Substring(iSecond + 1);

						//convert to float, and do any needed maintenance on the values
						//starting with the floating decimal number
						try { fNumber = Convert.ToSingle(sDec); }
						catch (OverflowException) {
							MessageBox.Show("Internal Error: The conversion from string-to-float overflowed.");
							fNumber = 0.0f;
						}
						catch (FormatException) {
							fNumber = 0.0f;
						}
						catch (ArgumentNullException) {
							fNumber = 0.0f;
						}
						// Seconds of 60 or more carry whole minutes into fMin, and the minutes
						// then carry into degrees the same way. For example, "10.75.90" gives 30
						// seconds and 1 carried minute; 76 minutes become 16 with 1 carried
						// degree, giving "11.16.30".
						if (fNumber >= 60.0f) {
							fMin = (float)Math.Floor(fNumber / 60.0);
							fDec = fNumber - fMin * 60.0f;
						}
						else {
							fDec = fNumber;
						}
						//then onto the minutes
						try { fNumber = Convert.ToSingle(sMin); }
						catch (OverflowException) {
							MessageBox.Show("Internal Error: The conversion from string-to-float overflowed.");
							fNumber = 0.0f;
						}
						catch (FormatException) {
							fNumber = 0.0f;
						}
						catch (ArgumentNullException) {
							fNumber = 0.0f;
						}
						// fMin is still zero here when the seconds did not carry.
						fNumber += fMin;
						if (fNumber >= 60.0f) {
							fMaj = (float)Math.Floor(fNumber / 60.0);
							fMin = fNumber - fMaj * 60.0f;
						}
						else {
							fMin = fNumber;
						}
						//now finally the major number
						try { fNumber = Convert.ToSingle(sMaj); }
						catch (OverflowException) {
							MessageBox.Show("Internal Error: The conversion from string-to-float overflowed.");
							fNumber = 0.0f;
						}
						catch (FormatException) {
							fNumber = 0.0f;
						}
						catch (ArgumentNullException) {
							fNumber = 0.0f;
						}
						// fMaj holds only the carried degrees until the degree part is added here.
						fMaj += fNumber;
						sb = new StringBuilder(fMaj.ToString());
						sb.Append('.');
						if (fMin < 10.0f) sb.Append('0');
						sb.Append(fMin.ToString());
						sb.Append('.');
						if (fDec < 10.0f) sb.Append('0');
						sb.Append(fDec.ToString());
						ctrl.Text = sb.ToString();
					}
					break;
				case FieldTypes.BearingDecimal:
					//count the number of periods
					for (int j = 0; j < ctrl.Text.Length; j++) {
						k = ctrl.Text.IndexOf('.', j, 1);
						if (k >= 0) {
							iNumPeriods++;
							if (iNumPeriods == 1) iFirst = k;
							else if (iNumPeriods == 2) iSecond = k;
						}
					}
					//convert this back to a decimal format here, but still adjust for
					//		the bounds of the decimals
					if (iNumPeriods <= 1) {
						// Text with at most one period is taken as decimal degrees and only
						// formatted below.
						try { fNumber = Convert.ToSingle(ctrl.Text); }
						catch (OverflowException) {
							MessageBox.Show("Internal Error: The conversion from string-to-float overflowed.");
							fNumber = 0.0f;
						}
						catch (FormatException) {
							fNumber = 0.0f;
						}
						catch (ArgumentNullException) {
							fNumber = 0.0f;
						}
					}
					else {
						// Dotted degrees.minutes.seconds are normalised with the same carries as
						// in BearingDDMMSS, then folded into decimal degrees.
						sMaj = ctrl.Text.Substring(0, iFirst);
						sMin = ctrl.Text.Substring(iFirst + 1, iSecond - iFirst - 1);
						sDec = ctrl.Text.Substring(iSecond + 1);

						//convert to float, and do any needed maintenance on the values
						//starting with the floating decimal number
						try { fNumber = Convert.ToSingle(sDec); }
						catch (OverflowException) {
							MessageBox.Show("Internal Error: The conversion from string-to-float overflowed.");
							fNumber = 0.0f;
						}
						catch (FormatException) {
							fNumber = 0.0f;
						}
						catch (ArgumentNullException) {
							fNumber = 0.0f;
						}
						if (fNumber >= 60.0f) {
							fMin = (float)Math.Floor(fNumber / 60.0);
							fDec = fNumber - fMin * 60.0f;
						}
						else {
							fDec = fNumber;
						}
						//then onto the minutes
						try { fNumber = Convert.ToSingle(sMin); }
						catch (OverflowException) {
							MessageBox.Show("Internal Error: The conversion from string-to-float overflowed.");
							fNumber = 0.0f;
						}
						catch (FormatException) {
							fNumber = 0.0f;
						}
						catch (ArgumentNullException) {
							fNumber = 0.0f;
						}
						fNumber += fMin;
						if (fNumber >= 60.0f) {
							fMaj = (float)Math.Floor(fNumber / 60.0);
							fMin = fNumber - fMaj * 60.0f;
						}
						else {
							fMin = fNumber;
						}
						//now finally the major number
						try { fNumber = Convert.ToSingle(sMaj); }
						catch (OverflowException) {
							MessageBox.Show("Internal Error: The conversion from string-to-float overflowed.");
							fNumber = 0.0f;
						}
						catch (FormatException) {
							fNumber = 0.0f;
						}
						catch (ArgumentNullException) {
							fNumber = 0.0f;
						}
						fMaj += fNumber;
						// For example, "10.30.36" gives 10 + (30 + 36/60)/60 = 10.51.
						fNumber = fMaj + (fMin + (fDec / 60.0f)) / 60.0f;
					}
					//now we write it back out
					switch (iDecimal) {
						// With 0 decimals the text stays as typed, so in that case a dotted
						// bearing is not converted to decimal.
						case 0:
							//do nothing
							break;
						case 1:
							ctrl.Text = fNumber.ToString("f1");
							break;
						case 2:
							ctrl.Text = fNumber.ToString("f2");
							break;
						case 3:
							ctrl.Text = fNumber.ToString("f3");
							break;
						case 4:
							ctrl.Text = fNumber.ToString("f4");
							break;
						default:
							MessageBox.Show("Internal Error: # of digits in format code not supported.");
							break;
					}
					break;
			}///end switch (f.)
		}///end CTextEdit.ControlLeave
	}
}///end TextEdit namespace

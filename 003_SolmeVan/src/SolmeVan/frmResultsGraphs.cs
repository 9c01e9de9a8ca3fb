/*
 * Shows how internal force varies along one culvert member and prints the same graph inside a
 * title block. The graph is chosen with drop-downs for fill depth, member, load type and result
 * type. Load fills those drop-downs from the CulvertProject in m_oCulvertData, and UpdateView
 * rebuilds them. A selection change either refills a dependent list or invalidates the panel. Each
 * paint calls DrawOutput, which gets the member's 11 stations from GetXAxis, pulls arrays through
 * RetrieveResultsLibraries, RetrieveLLResults and FillDataList, sizes the axes with GetGraphScale,
 * and draws. The combo texts are the keys shared by all these methods, so a label must be spelled
 * the same everywhere it is tested.
 */
#pragma warning disable CS8632
#pragma warning disable CS8321
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Printing;
using System.Printing.Interop;
using System.Drawing.Printing;
using System.Reflection;
using Renledex;
using SolmeVan.Culvert_Loads;
using Renledex.Units;

namespace SolmeVan
{
	/// <summary>
	/// Load reads the project to build its lists, so CulvertDataObject must be set before the form
	/// is shown. The results library and the globals come in through the constructor.
	/// </summary>
	public class frmResultsGraphs : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblLoadType;
		private System.Windows.Forms.ComboBox cmbLoadType;
		private System.Windows.Forms.Label lblMember;
		private System.Windows.Forms.ComboBox cmbMember;
		private System.Windows.Forms.ComboBox cmbResultType;
		private System.Windows.Forms.Label lblResultType;
		private System.Windows.Forms.Panel pnlGraph;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.Label lblOutput;
		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.PrintDialog printDialog1;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
		/// <summary>
		/// Copied from the project's BottomSlabSupport at the end of Load and in UpdateView.
		/// </summary>
		private BottomSlabSupportTypes m_eBottomSlabSupport;
		private System.Windows.Forms.ComboBox cmbFillDepth;
		private System.Windows.Forms.Label lblFillDepth;
		#region Data
		/// <summary>
		/// Starts as an empty project until the owner replaces it through CulvertDataObject. Every
		/// list and every lookup in this form reads whatever object is assigned at that moment.
		/// </summary>
		CulvertProject m_oCulvertData = new CulvertProject();
		/// <summary>
		/// Supplies the unfactored, live-load and load-combination arrays. These are looked up by
		/// fill depth and truck name, and they feed every curve except combined seismic.
		/// </summary>
		ResultsLibrary ResultsLib;
		/// <summary>
		/// Its Results member supplies the combined seismic arrays to FillDataList. Both the
		/// constructor and UpdateView replace it.
		/// </summary>
		GlobalVariables gv;
		#endregion
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Properties
		/// <summary>
		/// Assigning a new project does not refresh the drop-downs. Showing the form (which runs
		/// Load) or calling UpdateView rebuilds them from it.
		/// </summary>
		public CulvertProject CulvertDataObject{ get { return m_oCulvertData; } set { m_oCulvertData = value; } }
		#endregion

		/// <summary>
		/// Only stores the two references and builds the controls. The drop-downs stay empty until
		/// Load or UpdateView fills them.
		/// </summary>
		public frmResultsGraphs(ResultsLibrary rlib, GlobalVariables gvnew)
		{
			ResultsLib = rlib;
			gv = gvnew;
			InitializeComponent();
		}
		/// <summary>
		/// Prints only if the user confirms the dialog, and names the job "ProjectName - Task".
		/// Print raises printDocument1_PrintPage, which draws the page.
		/// </summary>
		public  void PrintDocument()
		{
			if(printDialog1.ShowDialog() == DialogResult.OK)
			{
				printDocument1.DocumentName = m_oCulvertData.ProjectName + " - " + m_oCulvertData.Task;
				printDocument1.Print();
			}
		}
		/// <summary>
		/// InitializeComponent binds the preview dialog to printDocument1, so the preview is
		/// rendered by the same printDocument1_PrintPage handler.
		/// </summary>
		public void PrintPreview() { printPreviewDialog1.ShowDialog(); }
		/// <summary>
		/// Rebuilds every drop-down from the current project and then redraws. Unlike Load, it
		/// clears each list first, so it can run again after the project or the results change.
		/// </summary>
		public void UpdateView(GlobalVariables gvnew)
		{
			gv = gvnew;
			Point pNew = new Point();
			// Without a fill-depth range, the fill-depth pair is hidden and the other label and
			// combo pairs move left into the freed space. Each label sits 3 pixels left of its
			// combo.
			if(m_oCulvertData.UseRangeOfFillDepths == false)
			{
				lblFillDepth.Visible = false;
				cmbFillDepth.Visible = false;

				pNew = lblMember.Location;
				pNew.X = 9;
				lblMember.Location = pNew;
				pNew = cmbMember.Location;
				pNew.X = 12;
				cmbMember.Location = pNew;

				pNew = lblLoadType.Location;
				pNew.X = 218;
				lblLoadType.Location = pNew;
				pNew = cmbLoadType.Location;
				pNew.X = 221;
				cmbLoadType.Location = pNew;

				pNew = lblResultType.Location;
				pNew.X = 423;
				lblResultType.Location = pNew;
				pNew = cmbResultType.Location;
				pNew.X = 426;
				cmbResultType.Location = pNew;
			}
			else
			{
				// With a range, the fill-depth pair takes the left edge and every other pair
				// shifts right by the same 81 pixels (9 to 90, 218 to 299, 423 to 504).
				lblFillDepth.Visible = true;
				cmbFillDepth.Visible = true;

				pNew = lblFillDepth.Location;
				pNew.X = 9;
				lblFillDepth.Location = pNew;
				pNew = cmbFillDepth.Location;
				pNew.X = 12;
				cmbFillDepth.Location = pNew;

				pNew = lblMember.Location;
				pNew.X = 90;
				lblMember.Location = pNew;
				pNew = cmbMember.Location;
				pNew.X = 93;
				cmbMember.Location = pNew;

				pNew = lblLoadType.Location;
				pNew.X = 299;
				lblLoadType.Location = pNew;
				pNew = cmbLoadType.Location;
				pNew.X = 302;
				cmbLoadType.Location = pNew;

				pNew = lblResultType.Location;
				pNew.X = 504;
				lblResultType.Location = pNew;
				pNew = cmbResultType.Location;
				pNew.X = 507;
				cmbResultType.Location = pNew;
			}

			//cmbMember
			cmbMember.Items.Clear();
			// Member names depend on the cell count, and only 1 to 4 cells are handled; any other
			// count leaves the list empty, and the later SelectedIndex = 0 then throws. Inverted
			// three-sided designs get no top slab entry. A bottom slab entry appears for a full
			// bottom slab or an inverted design. GetXAxis maps these exact strings to member
			// indices.
			if(m_oCulvertData.NumberOfBoxes == 1)
			{
				cmbMember.Items.Add("Exterior walls");
				if(m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Top slab");
				if(m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab || m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Bottom slab");
			}
			else if(m_oCulvertData.NumberOfBoxes == 2)
			{
				cmbMember.Items.Add("Exterior walls");
				if(m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Top slabs");
				cmbMember.Items.Add("Interior wall");
				if(m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab || m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Bottom slabs");
			}
			else if(m_oCulvertData.NumberOfBoxes == 3)
			{
				cmbMember.Items.Add("Exterior walls");
				if(m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Top slab for exterior cells");
				cmbMember.Items.Add("Interior walls");
				if(m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab || m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Bottom slab for exterior cells");
				if(m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Top slab for interior cell");
				if(m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab || m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Bottom slab for interior cell");
			}
			else if(m_oCulvertData.NumberOfBoxes == 4)
			{
				cmbMember.Items.Add("Exterior walls");
				if(m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Top slab for exterior cells");
				cmbMember.Items.Add("Interior wall for exterior cells");
				if(m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab || m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Bottom slab for exterior cells");
				if(m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Top slab for interior cells");
				cmbMember.Items.Add("Interior wall for interior cells");
				if(m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab || m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Bottom slab for interior cells");
			}			

			m_eBottomSlabSupport = m_oCulvertData.BottomSlabSupport;

			//cmbLoadType
			cmbLoadType.Items.Clear();
			// cmbLoadType_SelectedIndexChanged and FillDataList match these items by text, so
			// their order here only changes what the user sees. EV, WS and LS are listed only for
			// LRFD projects.
			cmbLoadType.Items.Add("Unfactored Dead Load (DL)");
			cmbLoadType.Items.Add("Unfactored Earth Horizontal Load (EH)");
			cmbLoadType.Items.Add("Unfactored Water Pressure (WA)");
			if(m_oCulvertData.IsSpecificationLRFD())
			{
				cmbLoadType.Items.Add("Unfactored Earth Vertical Load (EV)");
				cmbLoadType.Items.Add("Unfactored Wearing Surface (WS)");
				cmbLoadType.Items.Add("Unfactored Live Load Surcharge (LS)");
			}
			// Seismic entries appear only when Seismic.NeedToRun accepts the project's settings.
			// The horizontal and vertical entries depend on the force direction. The combined
			// entry is added whenever seismic runs.
			if(SolmeVan.Culvert_Loads.Seismic.NeedToRun(m_oCulvertData.IncludeSeismic, m_oCulvertData.ClearSpan))
			{
				if(SolmeVan.Culvert_Loads.Seismic.IncludeHorizontal(m_oCulvertData.SeismicForceDirection))
				{
					cmbLoadType.Items.Add("Unfactored Horizontal Seismic (EQ)");
				}
				if(SolmeVan.Culvert_Loads.Seismic.IncludeVertical(m_oCulvertData.SeismicForceDirection))
				{
					cmbLoadType.Items.Add("Unfactored Vertical Seismic (EQ)");
				}
				cmbLoadType.Items.Add("Unfactored Combined Seismic (EQ)");
			}
			cmbLoadType.Items.Add("Unfactored Live Load (LL)");
			// AREMA and STND projects get the one design combination that matches DesignMethod, or
			// none if it is neither LoadFactor nor ServiceLoad. Every other specification always
			// gets Load Factor Design.
			if(m_oCulvertData.IsSpecificationAREMA() || m_oCulvertData.IsSpecificationSTND())
			{
				if(m_oCulvertData.DesignMethod == DesignMethodTypes.LoadFactor) cmbLoadType.Items.Add("Load Factor Design");
				else if(m_oCulvertData.DesignMethod == DesignMethodTypes.ServiceLoad) cmbLoadType.Items.Add("Service Load Design");
			}
			else 
			{
				cmbLoadType.Items.Add("Load Factor Design");
			}
			// After Clear the lists have no selection, so selecting index 0 raises
			// SelectedIndexChanged. The load-type handler then refills cmbResultType and selects
			// its first entry before the next statement runs; that statement would throw on an
			// empty list.
			cmbMember.SelectedIndex = 0;
			cmbLoadType.SelectedIndex = 0;
			cmbResultType.SelectedIndex = 0;

			if(m_oCulvertData.UseRangeOfFillDepths == true)
			{
				// The depth list is in feet and is displayed in feet or metres to match the
				// project units. RetrieveResultsLibraries and DrawOutput unbox the selected item
				// with a float cast, so every item added here must be a boxed float.
				Length oRange = Length.Feet;
				if(m_oCulvertData.Units == UnitTypes.Metric) oRange = Length.Meter;
				cmbFillDepth.Items.Clear();
				ArrayList alTemp = new ArrayList();
				alTemp = m_oCulvertData.BuildFillDepthArrayList();
				for(int i=0; i<alTemp.Count; ++i)
				{
					this.cmbFillDepth.Items.Add( ((float)alTemp[i]).Convert(Renledex.Units.Length.Feet, oRange) );
				}
				// Selecting the first depth raises cmbFillDepth_SelectedIndexChanged, which writes
				// that depth back into the project's FillDepth.
				cmbFillDepth.SelectedIndex = 0;
			}

			// Draws straight onto the panel once the lists are set. Any exception thrown while
			// drawing is swallowed, so a failed lookup leaves the panel as it was or only partly
			// drawn.
			try { DrawOutput(pnlGraph.CreateGraphics(), pnlGraph.Width, pnlGraph.Height, 0, 0); }
			catch { }
		}

		/// <summary>
		/// Same steps as PrintDocument. InitializeComponent hides this button, so the handler runs
		/// only if the button is made visible elsewhere.
		/// </summary>
		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			if(printDialog1.ShowDialog() == DialogResult.OK)
			{
				printDocument1.DocumentName = m_oCulvertData.ProjectName + " - " + m_oCulvertData.Task;
				printDocument1.Print();
			}
		}

		/// <summary>
		/// The combo shows depths in the project's large length unit, and converting back to feet
		/// keeps FillDepth in feet like the list it came from. RetrieveLLResults reads FillDepth
		/// rather than the combo, so this write keeps the live-load envelope in step with the
		/// selection.
		/// </summary>
		private void cmbFillDepth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			double dFillDepth = Convert.ToDouble(cmbFillDepth.SelectedItem);
			m_oCulvertData.FillDepth = (float)dFillDepth.Convert(m_oCulvertData.ProjectInfo.LengthLarge, Length.Feet);
			m_oCulvertData.ProgramOperation = ProgramOperationTypes.AnalysisMode;
			CCulvert oCulvert = new CCulvert();
			TrafficDirectionTypes eTrafficDirection = m_oCulvertData.TrafficDirection;
			if(m_oCulvertData.IsSpecificationLRFD() && m_oCulvertData.AutomaticallyAccountForSkewEffects == true)
			{
				if(m_oCulvertData.CulvertSkewAngle > 15) m_oCulvertData.TrafficDirection = TrafficDirectionTypes.Perpendicular;
				else m_oCulvertData.TrafficDirection = TrafficDirectionTypes.Parallel;
			}
			m_oCulvertData.TrafficDirection = eTrafficDirection;

			// Only marks the panel dirty; the redraw happens in pnlGraph_Paint.
			pnlGraph.Invalidate();
		}

		/// <summary>
		/// Unfactored static loads and vertical seismic get plain Moment, Shear and Axial Force.
		/// Live load, horizontal and combined seismic and the design combinations get +, - and +/-
		/// variants of each. DrawOutput picks curves by whether the text contains '+' or '-', and
		/// FillDataList matches exact strings, so these labels must change together. Every load
		/// type that Load and UpdateView add has a branch here; one without a branch would leave
		/// the list empty and make the final selection throw.
		/// </summary>
		private void cmbLoadType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			cmbResultType.Items.Clear();
			if(cmbLoadType.Text == "Unfactored Dead Load (DL)")
			{
				cmbResultType.Items.Add("Moment");
				cmbResultType.Items.Add("Shear");
				cmbResultType.Items.Add("Axial Force");
			}
			else if(cmbLoadType.Text == "Unfactored Earth Horizontal Load (EH)")
			{
				cmbResultType.Items.Add("Moment");
				cmbResultType.Items.Add("Shear");
				cmbResultType.Items.Add("Axial Force");
			}
			else if(cmbLoadType.Text == "Unfactored Water Pressure (WA)")
			{
				cmbResultType.Items.Add("Moment");
				cmbResultType.Items.Add("Shear");
				cmbResultType.Items.Add("Axial Force");
			}
			else if(cmbLoadType.Text == "Unfactored Earth Vertical Load (EV)")
			{
				cmbResultType.Items.Add("Moment");
				cmbResultType.Items.Add("Shear");
				cmbResultType.Items.Add("Axial Force");
			}
			else if(cmbLoadType.Text == "Unfactored Wearing Surface (WS)")
			{
				cmbResultType.Items.Add("Moment");
				cmbResultType.Items.Add("Shear");
				cmbResultType.Items.Add("Axial Force");
			}
			else if(cmbLoadType.Text == "Unfactored Live Load Surcharge (LS)")
			{
				cmbResultType.Items.Add("Moment");
				cmbResultType.Items.Add("Shear");
				cmbResultType.Items.Add("Axial Force");
			}
			else if(cmbLoadType.Text == "Unfactored Live Load (LL)")
			{
				cmbResultType.Items.Add("+Moment");
				cmbResultType.Items.Add("-Moment");
				cmbResultType.Items.Add("+/-Moment");
				cmbResultType.Items.Add("+Axial Force");
				cmbResultType.Items.Add("-Axial Force");
				cmbResultType.Items.Add("+/-Axial Force");
				cmbResultType.Items.Add("+Shear");
				cmbResultType.Items.Add("-Shear");
				cmbResultType.Items.Add("+/-Shear");
			}
			else if(cmbLoadType.Text == "Unfactored Horizontal Seismic (EQ)")
			{
				cmbResultType.Items.Add("+Moment");
				cmbResultType.Items.Add("-Moment");
				cmbResultType.Items.Add("+/-Moment");
				cmbResultType.Items.Add("+Axial Force");
				cmbResultType.Items.Add("-Axial Force");
				cmbResultType.Items.Add("+/-Axial Force");
				cmbResultType.Items.Add("+Shear");
				cmbResultType.Items.Add("-Shear");
				cmbResultType.Items.Add("+/-Shear");
			}
			else if(cmbLoadType.Text == "Unfactored Vertical Seismic (EQ)")
			{
				cmbResultType.Items.Add("Moment");
				cmbResultType.Items.Add("Shear");
				cmbResultType.Items.Add("Axial Force");
			}
			else if(cmbLoadType.Text == "Unfactored Combined Seismic (EQ)")
			{
				cmbResultType.Items.Add("+Moment");
				cmbResultType.Items.Add("-Moment");
				cmbResultType.Items.Add("+/-Moment");
				cmbResultType.Items.Add("+Axial Force");
				cmbResultType.Items.Add("-Axial Force");
				cmbResultType.Items.Add("+/-Axial Force");
				cmbResultType.Items.Add("+Shear");
				cmbResultType.Items.Add("-Shear");
				cmbResultType.Items.Add("+/-Shear");
			}
			else if(cmbLoadType.Text == "Load Factor Design")
			{
				cmbResultType.Items.Add("+Moment");
				cmbResultType.Items.Add("-Moment");
				cmbResultType.Items.Add("+/-Moment");
				cmbResultType.Items.Add("+Axial Force");
				cmbResultType.Items.Add("-Axial Force");
				cmbResultType.Items.Add("+/-Axial Force");
				cmbResultType.Items.Add("+Shear");
				cmbResultType.Items.Add("-Shear");
				cmbResultType.Items.Add("+/-Shear");
			}
			else if(cmbLoadType.Text == "Service Load Design")
			{
				cmbResultType.Items.Add("+Moment");
				cmbResultType.Items.Add("-Moment");
				cmbResultType.Items.Add("+/-Moment");
				cmbResultType.Items.Add("+Axial Force");
				cmbResultType.Items.Add("-Axial Force");
				cmbResultType.Items.Add("+/-Axial Force");
				cmbResultType.Items.Add("+Shear");
				cmbResultType.Items.Add("-Shear");
				cmbResultType.Items.Add("+/-Shear");
			}
			cmbResultType.SelectedIndex = 0;
		}

		/// <summary>
		/// A member change needs no list updates, only a repaint.
		/// </summary>
		private void cmbMember_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			pnlGraph.Invalidate();
		}

		/// <summary>
		/// The result type also decides which live-load and combination arrays are read, so the
		/// whole graph is rebuilt on repaint.
		/// </summary>
		private void cmbResultType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			pnlGraph.Invalidate();
		}

		/// <summary>
		/// Draws one graph into a viewport of ViewportWidth by ViewportHeight, with its top-left
		/// corner shifted by the two margin arguments. The panel passes its own size with zero
		/// offsets; printing passes a 650 by 250 box placed on the page. Every fixed margin and
		/// offset below is in the same device units as the viewport. Each data array holds 11
		/// stations, and X from GetXAxis gives their positions along the member.
		/// </summary>
		private void DrawOutput(Graphics dc, int ViewportWidth, int ViewportHeight, int ViewportLeftMargin, int ViewportTopMargin)
		{
			// Refreshed on every draw so the caption follows a change of project units.
			lblFillDepth.Text = m_oCulvertData.Units == UnitTypes.Metric ? "Fill Depth, m" : "Fill Depth, ft";

			// Uses the selected depth converted back to feet, or the project's FillDepth when no
			// item is selected. This value only affects the design-combination lookups in
			// FillDataList.
			float rFillDepth = cmbFillDepth.SelectedItem == null ? m_oCulvertData.FillDepth : (float)Convert.ToDouble((float)cmbFillDepth.SelectedItem).Convert(m_oCulvertData.ProjectInfo.LengthLarge, Length.Feet);
			int iUnits;
			// The Converter gets true for non-metric projects and false for metric ones. Its
			// factors and unit strings label the axes below.
			if(m_oCulvertData.Units == UnitTypes.Metric) iUnits = 0; else iUnits = 1;
			Converter oUnits = new Converter(iUnits==1 ? true : false);
			int MemberIndex;
			float Increment, TotalLength;
			float[] X;
			// Reads cmbMember's text, so a member must already be selected. MemberIndex then
			// chooses the slice of every result array used below.
			GetXAxis(cmbMember.Text, out MemberIndex, out Increment, out TotalLength, out X);
			ResultsLibrary.DL_AnalysisResultsValue rlibUnf;
			RetrieveResultsLibraries(oUnits, out rlibUnf);
			float[] LLPos, LLNeg;
			// The live-load envelope follows the result-type text and the project's FillDepth, not
			// rFillDepth.
			RetrieveLLResults(MemberIndex, out LLPos, out LLNeg);
			// The two calls differ only in the envelope half and WantPositive, so a '+/-' result
			// yields an upper and a lower curve. Plain results, and single-sign seismic results,
			// produce the same array twice.
			float[] DataListPos = FillDataList(cmbLoadType.Text, MemberIndex, cmbResultType.Text, rFillDepth, rlibUnf, gv.Results, LLPos, true);
			float[] DataListNeg = FillDataList(cmbLoadType.Text, MemberIndex, cmbResultType.Text, rFillDepth, rlibUnf, gv.Results, LLNeg, false);

			Font mainFont = new Font("Arial", 7, FontStyle.Regular);
			Font xMemberFont = new Font("Arial", 10, FontStyle.Bold);
			Font keyFont = new Font("Arial", 10.0f, FontStyle.Regular);

			//set up the margins
			float rTopMargin = 40.0f;
			// Plot margins inside the viewport. The top leaves room for the title drawn 5 pixels
			// down, and the bottom leaves room for tick labels and the captions drawn 20 pixels
			// below.
			float rBottomMargin = 50.0f;
			float rLeftMargin = 60;
			float rRightMargin = 20;

			//create my pens
			Pen cdbgDashedBlue = new Pen(Color.Blue);
			Pen cdbgBlack = new Pen(Color.Black);

			//create my brushes
			SolidBrush cdbsBlack = new SolidBrush(Color.Black);

			float ScaleX, ScaleY, iMaxYValue, iMinYValue;
			// GetGraphScale takes its minimum from the first array and its maximum from the
			// second. A '+/-' result spans both curves, a '-' result uses only the negative curve,
			// and everything else uses only the positive one. '+/-' is tested first because it
			// also contains '-'.
			if(cmbResultType.Text.Contains("+/-")) GetGraphScale(DataListNeg, DataListPos, ViewportWidth, rTopMargin, rLeftMargin, rRightMargin, rBottomMargin, TotalLength, ViewportHeight, out ScaleX, out ScaleY, out iMaxYValue, out iMinYValue);
			else if(cmbResultType.Text.Contains("-")) GetGraphScale(DataListNeg, DataListNeg, ViewportWidth, rTopMargin, rLeftMargin, rRightMargin, rBottomMargin, TotalLength, ViewportHeight, out ScaleX, out ScaleY, out iMaxYValue, out iMinYValue);
			else GetGraphScale(DataListPos, DataListPos, ViewportWidth, rTopMargin, rLeftMargin, rRightMargin, rBottomMargin, TotalLength, ViewportHeight, out ScaleX, out ScaleY, out iMaxYValue, out iMinYValue);

			Point XYStart = new Point();
			XYStart.X = (int)rLeftMargin;
			// XYStart is the graph origin. With data on both sides, the axis sits |iMinYValue|
			// times ScaleY above the bottom margin. For example, a 524-high viewport with
			// iMinYValue -4 and ScaleY 25.5 gives Y = 524 + (int)(-50 - 102) = 372. All-positive
			// data put the axis on the bottom margin, all-negative data on the top margin, and
			// all-zero data at mid-height.
			if(iMaxYValue>0 && iMinYValue<0) XYStart.Y = ViewportHeight + (int)(-rBottomMargin + iMinYValue * ScaleY);
			else if(iMaxYValue>0) XYStart.Y = ViewportHeight - (int)rBottomMargin;
			else if(iMinYValue<0) XYStart.Y = (int)rTopMargin;
			else XYStart.Y = ViewportHeight/2;
			// The layout arithmetic above treats the viewport as if it started at (0,0); the
			// offsets are added only now.
			XYStart.X = XYStart.X + ViewportLeftMargin;
			XYStart.Y = XYStart.Y + ViewportTopMargin;

			//actually make the graph
			Point LineStart = new Point();
			Point LineEnd = new Point();

			//Draw the X axis.  We always want the x=0 on the graph.
			LineStart.X = XYStart.X;
			LineStart.Y = XYStart.Y;
			// The axis covers the member's whole TotalLength at ScaleX pixels per length unit.
			LineEnd.X = XYStart.X + (int)(ScaleX * TotalLength);
			LineEnd.Y = XYStart.Y;
			dc.DrawLine(cdbgBlack, LineStart, LineEnd);

			// One tick per whole length unit, starting at 1. The loop stops early once a tick
			// would pass the right margin. Labels multiply the station number by the converter's
			// ft_to_m factor and show two decimals.
			int NumTicks = (int)TotalLength + 1;
			string strValue;
			SizeF sizeStr = new SizeF();

			//draw the ticks along the x axis
			for(int i=1; i <= NumTicks; ++i)
			{
				LineStart.X = XYStart.X + (int)(ScaleX * i);
				LineStart.Y = XYStart.Y - 5;
				LineEnd.X = LineStart.X;
				LineEnd.Y = XYStart.Y + 5;
				if(LineStart.X > ViewportWidth - (int)rRightMargin + ViewportLeftMargin) break;
				dc.DrawLine(cdbgBlack, LineStart, LineEnd);

				strValue = string.Format("{0:f2}", (float)i * oUnits.ft_to_m);
				sizeStr = dc.MeasureString(strValue, mainFont);
				dc.DrawString(strValue, mainFont, cdbsBlack, LineEnd.X-sizeStr.Width/2.0f, LineEnd.Y);
			}

			//draw the Y axis.  We can have positive and negative numbers, so we will draw the regardless.
			LineStart.X = XYStart.X;
			// Runs the full plotting height between the margins, wherever the origin lies.
			LineStart.Y = ViewportHeight - (int)rBottomMargin + ViewportTopMargin;
			LineEnd.X = XYStart.X;
			LineEnd.Y = (int)rTopMargin + ViewportTopMargin;
			dc.DrawLine(cdbgBlack, LineStart, LineEnd);
			int iSpacing = 1;
			// Ticks go every unit, or every 5 units when the rounded range exceeds 24. For
			// example, bounds -4 and 30 span 34, so positive ticks fall at 5, 10, and so on up to
			// 30.
			if(Math.Abs(iMaxYValue - iMinYValue) > 24) iSpacing = 5;
			float rConvert = 1;
			strValue = cmbResultType.Text;
			// Tick labels are scaled by the converter factor for the result type; shear and axial
			// force share one factor.
			if(strValue.Contains("Moment")) rConvert = (float)oUnits.k_to_kN;
			else if(strValue.Contains("Shear")) rConvert = (float)oUnits.klf_to_kNm;
			else if(strValue.Contains("Axial Force")) rConvert = (float)oUnits.klf_to_kNm;
			//first do the positive side
			if(iMaxYValue>0)
			{
				// Ticks climb from the origin until they pass iMaxYValue or rise above the top
				// margin.
				for(int i = iSpacing; i<=iMaxYValue; i = i + iSpacing)
				{
					LineStart.X = XYStart.X - 5;
					LineStart.Y = XYStart.Y - (int)(ScaleY * i);
					LineEnd.X = XYStart.X + 5;
					LineEnd.Y = LineStart.Y;
					if(LineStart.Y < (int)rTopMargin + ViewportTopMargin) break;
					dc.DrawLine(cdbgBlack, LineStart, LineEnd);
					strValue = string.Format("{0:f2}", i*rConvert);
					sizeStr = dc.MeasureString(strValue, mainFont);
					dc.DrawString(strValue, mainFont, cdbsBlack, LineStart.X - sizeStr.Width, (float)LineStart.Y);
				}
			}
			//now the reverse side
			if(iMinYValue<0)
			{
				// Mirrors the positive side below the origin. The loop bound is |iMinYValue|
				// converted to an integer, and labels print the positive magnitude after a leading
				// minus.
				for(int i = iSpacing; i <= Convert.ToInt32(Math.Abs(iMinYValue)); i = i + iSpacing)
				{
					LineStart.X = XYStart.X - 5;
					LineStart.Y = XYStart.Y + (int)(ScaleY * i);
					LineEnd.X = XYStart.X + 5;
					LineEnd.Y = LineStart.Y;
					if(LineStart.Y > ViewportHeight - (int)rBottomMargin + ViewportTopMargin) break;
					dc.DrawLine(cdbgBlack, LineStart, LineEnd);
					strValue = string.Format("-{0:f2}", i*rConvert);
					sizeStr = dc.MeasureString(strValue, mainFont);
					dc.DrawString(strValue, mainFont, cdbsBlack, LineStart.X - sizeStr.Width, (float)LineStart.Y);
				}
			}

			//now draw the data
			for(int i=0; i<10; ++i)
			{
				if(cmbResultType.Text.Contains("+"))
				{
					LineStart.X = XYStart.X + (int)(ScaleX * X[i]);
					LineStart.Y = XYStart.Y - (int)(ScaleY * DataListPos[i]);
					LineEnd.X = XYStart.X + (int)(ScaleX * X[i+1]);
					LineEnd.Y = XYStart.Y - (int)(ScaleY * DataListPos[i+1]);
					dc.DrawLine(cdbgDashedBlue, LineStart, LineEnd);
				}
				if(cmbResultType.Text.Contains("-"))
				{
					LineStart.X = XYStart.X + (int)(ScaleX * X[i]);
					LineStart.Y = XYStart.Y - (int)(ScaleY * DataListNeg[i]);
					LineEnd.X = XYStart.X + (int)(ScaleX * X[i+1]);
					LineEnd.Y = XYStart.Y - (int)(ScaleY * DataListNeg[i+1]);
					dc.DrawLine(cdbgDashedBlue, LineStart, LineEnd);
				}
				if(!cmbResultType.Text.Contains("+") && !cmbResultType.Text.Contains("-"))
				{
					LineStart.X = XYStart.X + (int)(ScaleX * X[i]);
					LineStart.Y = XYStart.Y - (int)(ScaleY * DataListPos[i]);
					LineEnd.X = XYStart.X + (int)(ScaleX * X[i+1]);
					LineEnd.Y = XYStart.Y - (int)(ScaleY * DataListPos[i+1]);
					dc.DrawLine(cdbgDashedBlue, LineStart, LineEnd);
				}
			}			

			// Title combining the three combo texts, centred across the viewport width 5 pixels
			// below its top.
			strValue = cmbMember.Text + " - " + cmbLoadType.Text + " (" + cmbResultType.Text + ")";
			sizeStr = dc.MeasureString(strValue, xMemberFont);
			LineStart.X = (int)(ViewportWidth/2.0 - sizeStr.Width/2.0) + ViewportLeftMargin;
			LineStart.Y = 5 + ViewportTopMargin;
			dc.DrawString(strValue, xMemberFont, cdbsBlack, LineStart);

			// The Y caption is anchored at the left edge, half its width below mid-height, and
			// rotated 270 degrees so it reads upward. Translating first makes the rotation pivot
			// on the anchor. The rotation and translation are then undone in reverse order, so
			// later drawing uses the original transform.
			strValue = cmbResultType.Text;
			if(strValue.Contains("Moment")) strValue += string.Format("({0}/{1})", oUnits.kft_kNm, oUnits.ft_m);
			else if(strValue.Contains("Shear")) strValue += string.Format("({0})", oUnits.kFt_kNm);
			else if(strValue.Contains("Axial Force")) strValue += string.Format("({0})", oUnits.kFt_kNm);
			sizeStr = dc.MeasureString(strValue, keyFont);
			LineStart.X = 5 + ViewportLeftMargin;
			LineStart.Y = (int)(ViewportHeight / 2 + sizeStr.Width/2.0f) + ViewportTopMargin;
			dc.TranslateTransform((float)LineStart.X, (float)LineStart.Y);
			dc.RotateTransform(270);
			dc.DrawString(strValue, keyFont, cdbsBlack, 0.0f, 0.0f);
			dc.RotateTransform(-270);
			dc.TranslateTransform((float)(0-LineStart.X), (float)(0-LineStart.Y));

			// Length caption placed 20 pixels below the X axis.
			strValue = string.Format("Length({0})", oUnits.ft_m);
			sizeStr = dc.MeasureString(strValue, keyFont);
			LineStart.X = XYStart.X + (int)(((float)ViewportWidth - rTopMargin - rBottomMargin)/2.0 - sizeStr.Width/2.0);
			LineStart.Y = XYStart.Y + 20;
			dc.DrawString(strValue, keyFont, cdbsBlack, LineStart);

			string strLower, strUpper;
			string strMbr = cmbMember.Text;
			// Walls are labelled bottom to top and slabs left to right. Only "Exterior walls" and
			// names containing capitalised "Interior" count as walls; slab names use lowercase
			// "interior", so the case-sensitive search does not match them.
			if(strMbr == "Exterior walls" || strMbr.IndexOf("Interior")>=0)
			{
				strLower = "Bottom";
				strUpper = "Top";
			}
			else
			{
				strLower = "Left";
				strUpper = "Right";
			}
			// End labels sit 20 pixels below the bottom margin: one at the origin, and one
			// right-aligned to the end of the X axis.
			LineStart.X = XYStart.X;
			LineStart.Y = ViewportHeight - (int)rBottomMargin + ViewportTopMargin + 20;
			dc.DrawString(strLower, keyFont, cdbsBlack, LineStart);
			sizeStr = dc.MeasureString(strUpper, keyFont);
			LineStart.X = XYStart.X + (int)(ScaleX * TotalLength) - (int)sizeStr.Width;
			dc.DrawString(strUpper, keyFont, cdbsBlack, LineStart);
		}
		/// <summary>
		/// Maps a member name to its MemberIndex and TotalLength. It also fills X[0..10] with
		/// stations Increment apart, running from one supporting member's centreline to the
		/// other's. For exterior walls with ClearHeight 8 and both slab thicknesses 12 (1 after the
		/// division): Increment = (8 + 0.5 + 0.5) / 10 = 0.9, X runs 0.5 to 9.5, and TotalLength =
		/// 10. An unmatched name keeps MemberIndex 1, zero lengths and an all-zero X.
		/// </summary>
		private void GetXAxis(string Text, out int MemberIndex, out float Increment, out float TotalLength, out float[] X)
		{
			X = new float[11];
			MemberIndex = 1;
			Increment = 0f;
			TotalLength = 0f;
			// Thickness values are scaled by 1/12 before they are added to ClearHeight and
			// ClearSpan.
			float rBottomSlabThickness = (float)m_oCulvertData.BottomSlabThickness/12f;
			float rTopSlabThickness = (float)m_oCulvertData.TopSlabThickness/12f;
			float rExteriorWallThickness = (float)m_oCulvertData.ExteriorWallThickness/12f;
			float rInteriorWallThickness = (float)m_oCulvertData.InteriorWallThickness/12f;

			if(Text == "Exterior walls")
			{
				MemberIndex = 1;
				Increment = (m_oCulvertData.ClearHeight + rTopSlabThickness/2f + rBottomSlabThickness/2f)/10f;
				TotalLength = m_oCulvertData.ClearHeight + rTopSlabThickness + rBottomSlabThickness;
				for(int i=0; i<11; ++i) X[i] = rBottomSlabThickness/2f + Increment * (float)i;
			}
			else if(Text == "Top slab" || (Text == "Bottom slab" && m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided))
			{
				// Inverted three-sided designs list no top slab, so their bottom slab reuses index
				// 2, the index a top slab gets otherwise. A single-cell slab spans between two
				// exterior wall centrelines.
				MemberIndex = 2;
				Increment = (rExteriorWallThickness + m_oCulvertData.ClearSpan)/10f;
				TotalLength = rExteriorWallThickness + m_oCulvertData.ClearSpan + rExteriorWallThickness;
				for(int i=0; i<11; ++i) X[i] = rExteriorWallThickness/2f + Increment * (float)i;
			}
			else if(Text == "Top slabs" || Text == "Top slab for exterior cells" || (Text == "Bottom slabs" && m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided) || cmbMember.Text == "Bottom slab for exterior cells" && m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
			{
				// End-cell slabs of multi-cell culverts span from an exterior wall centreline to
				// an interior wall centreline, so Increment uses half of each thickness.
				MemberIndex = 2;
				Increment = (rExteriorWallThickness/2f + rInteriorWallThickness/2f + m_oCulvertData.ClearSpan)/10f;
				TotalLength = rExteriorWallThickness + m_oCulvertData.ClearSpan + rInteriorWallThickness;
				for(int i=0; i<11; ++i) X[i] = rExteriorWallThickness/2f + Increment * (float)i;
			}
			else if(Text == "Interior wall" || Text == "Interior walls" || Text == "Interior wall for exterior cells")
			{
				// Index 3 covers the single interior wall of two cells, the interior walls of
				// three cells, and the outer interior walls of four cells. Index 6 is the middle
				// wall of four cells.
				MemberIndex = 3;
				Increment = (m_oCulvertData.ClearHeight + rTopSlabThickness/2f + rBottomSlabThickness/2f)/10f;
				TotalLength = m_oCulvertData.ClearHeight + rTopSlabThickness + rBottomSlabThickness;
				for(int i=0; i<11; ++i) X[i] = rBottomSlabThickness/2f + Increment * (float)i;
			}
			else if(Text == "Bottom slab" && m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
			{
				// Conventional bottom slabs use index 4 for end cells and 7 for interior cells.
				// Their stations match the top slab of the same cell.
				MemberIndex = 4;
				Increment = (rExteriorWallThickness + m_oCulvertData.ClearSpan)/10f;
				TotalLength = rExteriorWallThickness + m_oCulvertData.ClearSpan + rExteriorWallThickness;
				for(int i=0; i<11; ++i) X[i] = rExteriorWallThickness/2f + Increment * (float)i;
			}
			else if((Text == "Bottom slabs" || Text == "Bottom slab for exterior cells") && m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
			{
				MemberIndex = 4;
				Increment = (rExteriorWallThickness/2f + rInteriorWallThickness/2f + m_oCulvertData.ClearSpan)/10f;
				TotalLength = rExteriorWallThickness + m_oCulvertData.ClearSpan + rInteriorWallThickness;
				for(int i=0; i<11; ++i) X[i] = rExteriorWallThickness/2f + Increment * (float)i;
			}
			else if(Text == "Top slab for interior cell" || Text == "Top slab for interior cells" || Text == "Bottom slab for interior cell" && m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided || Text == "Bottom slab for interior cells" && m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
			{
				// Index 5 is the top slab of interior cells, and also the interior-cell bottom
				// slab for inverted designs. With interior walls of 1 and ClearSpan 10:
				// TotalLength = 12, Increment = 1.1, and X runs 0.5 to 11.5.
				MemberIndex = 5;
				Increment = (rInteriorWallThickness + m_oCulvertData.ClearSpan)/10f;
				TotalLength = 2f * rInteriorWallThickness + m_oCulvertData.ClearSpan;
				for(int i=0; i<11; ++i) X[i] = rInteriorWallThickness/2f + Increment * (float)i;
			}
			else if((Text == "Bottom slab for interior cell" || Text == "Bottom slab for interior cells") && m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
			{
				MemberIndex = 7;
				Increment = (rInteriorWallThickness + m_oCulvertData.ClearSpan)/10f;
				TotalLength = 2f * rInteriorWallThickness + m_oCulvertData.ClearSpan;
				for(int i=0; i<11; ++i) X[i] = rInteriorWallThickness/2f + Increment * (float)i;
			}
			else if(Text == "Interior wall for interior cells")
			{
				MemberIndex = 6;
				Increment = (m_oCulvertData.ClearHeight + rTopSlabThickness/2f + rBottomSlabThickness/2f)/10f;
				TotalLength = m_oCulvertData.ClearHeight + rTopSlabThickness + rBottomSlabThickness;
				for(int i=0; i<11; ++i) X[i] = rBottomSlabThickness/2f + Increment * (float)i;
			}
		}

		/// <summary>
		/// Picks the fill depth the same way DrawOutput does: the selected range value converted to
		/// feet, or else the project's FillDepth. It then fetches the unfactored arrays for that
		/// depth from the results library, passing the metric flag and the converter along.
		/// </summary>
		private void RetrieveResultsLibraries(Converter oUnits, out ResultsLibrary.DL_AnalysisResultsValue UnfResults)
		{
			float rFillDepth = m_oCulvertData.FillDepth;
			if(cmbFillDepth.SelectedItem != null)
			{
				if(m_oCulvertData.UseRangeOfFillDepths == true)
				{
					rFillDepth = (float)cmbFillDepth.SelectedItem;
					double dTemp = Convert.ToDouble(rFillDepth);
					rFillDepth = (float)dTemp.Convert(m_oCulvertData.ProjectInfo.LengthLarge, Length.Feet);
				}
			}
			UnfResults = new ResultsLibrary.DL_AnalysisResultsValue();
			ResultsLib.RetrieveDictionaryEntry(rFillDepth, m_oCulvertData.Units == UnitTypes.Metric, oUnits, out UnfResults);
		}

		/// <summary>
		/// Builds a live-load envelope for one member. For every truck entry at the project's fill
		/// depth, it folds that truck's values into Pos with Max and into Neg with Min. Both arrays
		/// start at zero and stay zero when no entry matches. The result-type text decides whether
		/// moment, shear or axial arrays are read.
		/// </summary>
		private void RetrieveLLResults(int MemberIndex, out float[] Pos, out float[] Neg)
		{
			Pos = new float[11];
			Neg = new float[11];
			foreach(KeyValuePair<ResultsLibrary.TruckAndFill, ResultsLibrary.LL_AnalysisResultsValue> truck in ResultsLib.AnalysisResults_LL)
			{
				// Exact comparison against the depth rounded to two places; entries at any other
				// depth are skipped.
				if(truck.Key.FillDepth != Math.Round((double)m_oCulvertData.FillDepth,2)) continue;
				ResultsLibrary.LL_AnalysisResultsValue llResults;
				ResultsLib.RetrieveDictionaryEntry(truck.Key.truckName, (double)m_oCulvertData.FillDepth, out llResults);
				if(cmbResultType.Text.Contains("Moment"))
				{
					for(int i=0; i<11; ++i)
					{
						// Live-load arrays hold 12 entries per member, while unfactored arrays
						// hold 11. So member 3 starts at index 24 here but at 22 in FillDataList.
						// A null array leaves the running value untouched.
						if(llResults.rMllposUnfTenth != null) Pos[i] = (float)llResults.rMllposUnfTenth[i + (MemberIndex-1)*12].Max((double)Pos[i]);
						if(llResults.rMllnegUnfTenth != null) Neg[i] = (float)llResults.rMllnegUnfTenth[i + (MemberIndex-1)*12].Min((double)Neg[i]);
					}
				}
				else if(cmbResultType.Text.Contains("Shear"))
				{
					for(int i=0; i<11; ++i)
					{
						if(llResults.rVllposUnfTenth != null) Pos[i] = (float)llResults.rVllposUnfTenth[i + (MemberIndex-1)*12].Max((double)Pos[i]);
						if(llResults.rVllnegUnfTenth != null) Neg[i] = (float)llResults.rVllnegUnfTenth[i + (MemberIndex-1)*12].Min((double)Neg[i]);
					}
				}
				else if(cmbResultType.Text.Contains("Axial Force"))
				{
					for(int i=0; i<11; ++i)
					{
						if(llResults.rVllnegUnfTenth != null) Pos[i] = (float)llResults.rPllposUnfTenth[i + (MemberIndex-1)*12].Max((double)Pos[i]);
						if(llResults.rPllnegUnfTenth != null) Neg[i] = (float)llResults.rPllnegUnfTenth[i + (MemberIndex-1)*12].Min((double)Neg[i]);
					}
				}
			}
		}
		/// <summary>
		/// Returns the 11 station values to plot. Unfactored loads copy a slice of the matching
		/// array at offset (MemberIndex - 1) * 11. Seismic '+/-' results pick the Pos or Neg array
		/// from WantPositive. Live load returns the envelope half passed in LL. Design combinations
		/// fold every matching truck's arrays with Max or Min. Text that matches no branch returns
		/// all zeros.
		/// </summary>
		private float[] FillDataList(string Load,int MemberIndex, string Force, float FillDepth, ResultsLibrary.DL_AnalysisResultsValue UnfResults, GlobalVariables.AnalysisResults Results, float[] LL, bool WantPositive)
		{
			float[] dataList = new float[11];
			if(Load == "Unfactored Dead Load (DL)") 
			{
				if(Force == "Moment")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rMdlUnfTenth[i + (MemberIndex-1)*11];
				}
				else if(cmbResultType.Text == "Shear")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rVdlUnfTenth[i + (MemberIndex-1)*11];
				}
				else if(cmbResultType.Text == "Axial Force")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rPdlUnfTenth[i + (MemberIndex-1)*11];
				}
			}
			else if(Load == "Unfactored Earth Horizontal Load (EH)")
			{
				if(Force == "Moment")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rMspUnfTenth[i + (MemberIndex-1)*11];
				}
				else if(Force == "Shear")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rVspUnfTenth[i + (MemberIndex-1)*11];
				}
				else if(Force == "Axial Force")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rPspUnfTenth[i + (MemberIndex-1)*11];
				}
			}
			else if(Load == "Unfactored Water Pressure (WA)")
			{
				if(Force == "Moment")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rMwpUnfTenth[i + (MemberIndex-1)*11];
				}
				else if(Force == "Shear")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rVwpUnfTenth[i + (MemberIndex-1)*11];
				}
				else if(Force == "Axial Force")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rPwpUnfTenth[i + (MemberIndex-1)*11];
				}
			}
			else if(Load == "Unfactored Earth Vertical Load (EV)")
			{
				if(Force == "Moment")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rMevUnfTenth[i + (MemberIndex-1)*11];
				}
				else if(Force == "Shear")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rVevUnfTenth[i + (MemberIndex-1)*11];
				}
				else if(Force == "Axial Force")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rPevUnfTenth[i + (MemberIndex-1)*11];
				}
			}
			else if(Load == "Unfactored Wearing Surface (WS)")
			{
				if(Force == "Moment")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rMdwUnfTenth[i + (MemberIndex-1)*11];
				}
				else if(Force == "Shear")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rVdwUnfTenth[i + (MemberIndex-1)*11];
				}
				else if(Force == "Axial Force")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rPdwUnfTenth[i + (MemberIndex-1)*11];
				}
			}
			else if(Load == "Unfactored Live Load Surcharge (LS)")
			{
				if(Force == "Moment")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rMlsUnfTenth[i + (MemberIndex-1)*11];
				}
				else if(Force == "Shear")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rVlsUnfTenth[i + (MemberIndex-1)*11];
				}
				else if(Force == "Axial Force")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rPlsUnfTenth[i + (MemberIndex-1)*11];
				}
			}
			else if(Load == "Unfactored Horizontal Seismic (EQ)")
			{
				// A '+/-' result is served by two calls: WantPositive true takes the Pos_lat array
				// and false takes the Neg_lat array. A single-sign result ignores WantPositive, so
				// both calls return the same array.
				if(Force == "-Moment" || (Force == "+/-Moment" && WantPositive == false))
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rMeqUnfTenthNeg_lat[i + (MemberIndex-1)*11];
				}
				else if(Force == "+Moment" || (Force == "+/-Moment" && WantPositive == true))
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rMeqUnfTenthPos_lat[i + (MemberIndex-1)*11];
				}
				else if(Force == "-Shear" || (Force == "+/-Shear" && WantPositive == false))
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rVeqUnfTenthNeg_lat[i + (MemberIndex-1)*11];
				}
				else if(Force == "+Shear" || (Force == "+/-Shear" && WantPositive == true))
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rVeqUnfTenthPos_lat[i + (MemberIndex-1)*11];
				}
				else if(Force == "-Axial Force" || (Force == "+/-Axial Force" && WantPositive == false))
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rPeqUnfTenthNeg_lat[i + (MemberIndex-1)*11];
				}
				else if(Force == "+Axial Force" || (Force == "+/-Axial Force" && WantPositive == true))
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rPeqUnfTenthPos_lat[i + (MemberIndex-1)*11];
				}
			}
			else if(Load == "Unfactored Vertical Seismic (EQ)")
			{
				// Vertical seismic offers only plain results, and each one reads a Neg_vert array.
				if(Force == "Moment")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rMeqUnfTenthNeg_vert[i + (MemberIndex-1)*11];
				}
				else if(Force == "Shear")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rVeqUnfTenthNeg_vert[i + (MemberIndex-1)*11];
				}
				else if(Force == "Axial Force")
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)UnfResults.rPeqUnfTenthNeg_vert[i + (MemberIndex-1)*11];
				}
			}
			else if(Load == "Unfactored Combined Seismic (EQ)")
			{
				// These arrays come from gv.Results rather than the results library. Sign
				// selection works as for horizontal seismic.
				if(Force == "-Moment" || (Force == "+/-Moment" && WantPositive == false))
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)Results.rMeqUnfTenthNeg[i + (MemberIndex-1)*11];
				}
				else if(Force == "+Moment" || (Force == "+/-Moment" && WantPositive == true))
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)Results.rMeqUnfTenthPos[i + (MemberIndex-1)*11];
				}
				else if(Force == "-Shear" || (Force == "+/-Shear" && WantPositive == false))
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)Results.rVeqUnfTenthNeg[i + (MemberIndex-1)*11];
				}
				else if(Force == "+Shear" || (Force == "+/-Shear" && WantPositive == true))
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)Results.rVeqUnfTenthPos[i + (MemberIndex-1)*11];
				}
				else if(Force == "-Axial Force" || (Force == "+/-Axial Force" && WantPositive == false))
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)Results.rPeqUnfTenthNeg[i + (MemberIndex-1)*11];
				}
				else if(Force == "+Axial Force" || (Force == "+/-Axial Force" && WantPositive == true))
				{
					for(int i=0; i<11; ++i) dataList[i] = (float)Results.rPeqUnfTenthPos[i + (MemberIndex-1)*11];
				}
			}
			else if(Load == "Unfactored Live Load (LL)")
			{
				// DrawOutput already passes LLPos or LLNeg to match WantPositive.
				for(int i=0; i<11; ++i) dataList[i] = LL[i];
			}
			else if(Load == "Load Factor Design")
			{
				ResultsLibrary.LoadComboArrays rlibLFD = new ResultsLibrary.LoadComboArrays();
				// When live-load entries exist, every truck at this fill depth (rounded to two
				// places) contributes, starting from zeros. Its values are folded with Max for the
				// positive call and Min for the negative call. Combination arrays use 12 entries
				// per member, like the live-load arrays.
				if(ResultsLib.AnalysisResults_LL.Count > 0)
				{
					foreach(KeyValuePair<ResultsLibrary.TruckAndFill, ResultsLibrary.LL_AnalysisResultsValue> truck in ResultsLib.AnalysisResults_LL)
					{
						if(truck.Key.FillDepth != Math.Round((double)FillDepth,2)) continue;
						ResultsLib.RetrieveDictionaryEntry(truck.Key.truckName, (double)FillDepth, out rlibLFD);
						if(cmbResultType.Text.Contains("Moment") && (WantPositive==true)) for(int i=0; i<11; ++i) dataList[i] = (float)rlibLFD.rMposLFDTenth[i + (MemberIndex-1)*12].Max((double)dataList[i]);
						else if(cmbResultType.Text.Contains("Moment") && (WantPositive==false)) for(int i=0; i<11; ++i) dataList[i] = (float)rlibLFD.rMnegLFDTenth[i + (MemberIndex-1)*12].Min((double)dataList[i]);
						else if(cmbResultType.Text.Contains("Shear") && (WantPositive==true)) for(int i=0; i<11; ++i) dataList[i] = (float)rlibLFD.rVposLFDTenth[i + (MemberIndex-1)*12].Max((double)dataList[i]);
						else if(cmbResultType.Text.Contains("Shear") && (WantPositive==false)) for(int i=0; i<11; ++i) dataList[i] = (float)rlibLFD.rVnegLFDTenth[i + (MemberIndex-1)*12].Min((double)dataList[i]);
						else if(cmbResultType.Text.Contains("Axial Force") && (WantPositive==true)) for(int i=0; i<11; ++i) dataList[i] = (float)rlibLFD.rPposLFDTenth[i + (MemberIndex-1)*12].Max((double)dataList[i]);
						else if(cmbResultType.Text.Contains("Axial Force") && (WantPositive==false)) for(int i=0; i<11; ++i) dataList[i] = (float)rlibLFD.rPnegLFDTenth[i + (MemberIndex-1)*12].Min((double)dataList[i]);
					}
				}
				else
				{
					// With no live-load entries, a single lookup uses the name of the last truck
					// flagged IncludeInAnalysis, because later matches overwrite earlier ones.
					string sTruckName = "";
					foreach(KeyValuePair<string,Evvivex.CTruck> truck in m_oCulvertData.Trucks.AnalysisTrucks)
					{
						if(truck.Value.IncludeInAnalysis) sTruckName = truck.Value.Name;
					}
					double dFillDepth = m_oCulvertData.FillDepth;
					if(m_oCulvertData.UseRangeOfFillDepths == true)
					{
						dFillDepth = m_oCulvertData.MinFillDepth;
						while(dFillDepth <= m_oCulvertData.MaxFillDepth)
						{
							if(dFillDepth == FillDepth) break;
							dFillDepth += m_oCulvertData.FillDepthIncrement;
						}
					}
					ResultsLib.RetrieveDictionaryEntry(sTruckName, (double)FillDepth, out rlibLFD);
					if(cmbResultType.Text.Contains("Moment") && (WantPositive==true)) for(int i=0; i<11; ++i) dataList[i] = (float)rlibLFD.rMposLFDTenth[i + (MemberIndex-1)*12].Max((double)dataList[i]);
					else if(cmbResultType.Text.Contains("Moment") && (WantPositive==false)) for(int i=0; i<11; ++i) dataList[i] = (float)rlibLFD.rMnegLFDTenth[i + (MemberIndex-1)*12].Min((double)dataList[i]);
					else if(cmbResultType.Text.Contains("Shear") && (WantPositive==true)) for(int i=0; i<11; ++i) dataList[i] = (float)rlibLFD.rVposLFDTenth[i + (MemberIndex-1)*12].Max((double)dataList[i]);
					else if(cmbResultType.Text.Contains("Shear") && (WantPositive==false)) for(int i=0; i<11; ++i) dataList[i] = (float)rlibLFD.rVnegLFDTenth[i + (MemberIndex-1)*12].Min((double)dataList[i]);
					else if(cmbResultType.Text.Contains("Axial Force") && (WantPositive==true)) for(int i=0; i<11; ++i) dataList[i] = (float)rlibLFD.rPposLFDTenth[i + (MemberIndex-1)*12].Max((double)dataList[i]);
					else if(cmbResultType.Text.Contains("Axial Force") && (WantPositive==false)) for(int i=0; i<11; ++i) dataList[i] = (float)rlibLFD.rPnegLFDTenth[i + (MemberIndex-1)*12].Min((double)dataList[i]);
				}
			}
			else if(Load == "Service Load Design")
			{
				// Reads the same LoadComboArrays fields as Load Factor Design, but only through
				// live-load truck entries. With none at this depth the result stays all zeros.
				foreach(KeyValuePair<ResultsLibrary.TruckAndFill, ResultsLibrary.LL_AnalysisResultsValue> truck in ResultsLib.AnalysisResults_LL)
				{
					if(truck.Key.FillDepth != Math.Round((double)FillDepth,2)) continue;
					ResultsLibrary.LoadComboArrays rlibServ;
					ResultsLib.RetrieveDictionaryEntry(truck.Key.truckName, (double)FillDepth, out rlibServ);
					if(cmbResultType.Text.Contains("Moment") && (WantPositive==true)) for(int i=0; i<11; ++i) dataList[i] = (float)rlibServ.rMposLFDTenth[i + (MemberIndex-1)*12].Max((double)dataList[i]);
					else if(cmbResultType.Text.Contains("Moment") && (WantPositive==false)) for(int i=0; i<11; ++i) dataList[i] = (float)rlibServ.rMnegLFDTenth[i + (MemberIndex-1)*12].Min((double)dataList[i]);
					else if(cmbResultType.Text.Contains("Shear") && (WantPositive==true)) for(int i=0; i<11; ++i) dataList[i] = (float)rlibServ.rVposLFDTenth[i + (MemberIndex-1)*12].Max((double)dataList[i]);
					else if(cmbResultType.Text.Contains("Shear") && (WantPositive==false)) for(int i=0; i<11; ++i) dataList[i] = (float)rlibServ.rVnegLFDTenth[i + (MemberIndex-1)*12].Min((double)dataList[i]);
					else if(cmbResultType.Text.Contains("Axial Force") && (WantPositive==true)) for(int i=0; i<11; ++i) dataList[i] = (float)rlibServ.rPposLFDTenth[i + (MemberIndex-1)*12].Max((double)dataList[i]);
					else if(cmbResultType.Text.Contains("Axial Force") && (WantPositive==false)) for(int i=0; i<11; ++i) dataList[i] = (float)rlibServ.rPnegLFDTenth[i + (MemberIndex-1)*12].Min((double)dataList[i]);
				}
			}
			return dataList;
		}
		/// <summary>
		/// Finds the extremes over 11 stations, makes the range include zero, and moves each
		/// nonzero bound outward by one before truncating. It then derives pixels per unit.
		/// Example: maximum 12.4 and minimum -3.2 give bounds 13 and -4. With a 1058 by 524
		/// viewport, margins 40/50/60/20 and TotalLength 12: ScaleX = (1058 - 80) / 12 = 81.5 and
		/// ScaleY = (524 - 90) / 17, about 25.5.
		/// </summary>
		private void GetGraphScale(float [] MinVals, float[] MaxVals, float ViewportWidth, float rTopMargin, float rLeftMargin, float rRightMargin, float rBottomMargin, float rTotalLength, float ViewportHeight, out float ScaleX, out float ScaleY, out float iMaxYValue, out float iMinYValue)
		{
			float iMaxMax = MaxVals[0];
			float iMinMin = MinVals[0];
			for(int i=1; i<11; ++i)
			{
				iMaxMax = MaxVals[i] > iMaxMax ? MaxVals[i] : iMaxMax;
				iMinMin = MinVals[i] < iMinMin ? MinVals[i] : iMinMin;
			}

			//use on one axis or the other.  We don't want both.
			if(iMinMin > 0 && iMaxMax > 0) iMinMin = 0;
			if(iMinMin < 0 && iMaxMax < 0) iMaxMax = 0;

			iMinYValue = 0;
			iMaxYValue = 0;
			// The bounds are floats holding whole numbers. A value already on a whole number still
			// moves out by one, so 5.0 becomes 6.
			if(iMinMin < 0) iMinYValue = (int)(iMinMin - 1);
			else if(iMinMin > 0) iMinYValue = (int)(iMinMin + 1);
			if(iMaxMax < 0) iMaxYValue = (int)(iMaxMax - 1);
			else if(iMaxMax > 0) iMaxYValue = (int)(iMaxMax + 1);

			ScaleX = Math.Abs(((float)ViewportWidth - rLeftMargin - rRightMargin)/rTotalLength);
			// When all data are zero, both bounds stay 0 and ScaleY falls back to 10 pixels per
			// unit.
			if(iMaxYValue != iMinYValue)ScaleY = Math.Abs( ((float)ViewportHeight - rBottomMargin - rTopMargin)/(iMaxYValue - iMinYValue));
			else if(iMaxYValue != 0.0f) ScaleY = Math.Abs( ((float)ViewportHeight - rBottomMargin - rTopMargin)/(iMaxYValue));
			else if(iMinYValue != 0.0f) ScaleY = Math.Abs( ((float)ViewportHeight - rBottomMargin - rTopMargin)/(iMinYValue));
			else ScaleY = 10.0f;
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on an explicit Dispose call, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolmeVan.frmResultsGraphs));
			this.lblLoadType = new System.Windows.Forms.Label();
			this.cmbLoadType = new System.Windows.Forms.ComboBox();
			this.lblMember = new System.Windows.Forms.Label();
			this.cmbMember = new System.Windows.Forms.ComboBox();
			this.cmbResultType = new System.Windows.Forms.ComboBox();
			this.lblResultType = new System.Windows.Forms.Label();
			this.pnlGraph = new System.Windows.Forms.Panel();
			this.btnPrint = new System.Windows.Forms.Button();
			this.lblOutput = new System.Windows.Forms.Label();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.btnClose = new System.Windows.Forms.Button();
			this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
			this.cmbFillDepth = new System.Windows.Forms.ComboBox();
			this.lblFillDepth = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblLoadType
			// 
			this.lblLoadType.AutoSize = true;
			this.lblLoadType.Location = new System.Drawing.Point(399, 11);
			this.lblLoadType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblLoadType.Name = "lblLoadType";
			this.lblLoadType.Size = new System.Drawing.Size(80, 17);
			this.lblLoadType.TabIndex = 0;
			this.lblLoadType.Text = "Load Type:";
			// 
			// cmbLoadType
			// 
			this.cmbLoadType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLoadType.FormattingEnabled = true;
			this.cmbLoadType.Location = new System.Drawing.Point(403, 31);
			this.cmbLoadType.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.cmbLoadType.Name = "cmbLoadType";
			this.cmbLoadType.Size = new System.Drawing.Size(264, 24);
			this.cmbLoadType.TabIndex = 2;
			this.cmbLoadType.SelectedIndexChanged += new System.EventHandler(this.cmbLoadType_SelectedIndexChanged);
			// 
			// lblMember
			// 
			this.lblMember.AutoSize = true;
			this.lblMember.Location = new System.Drawing.Point(120, 11);
			this.lblMember.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblMember.Name = "lblMember";
			this.lblMember.Size = new System.Drawing.Size(63, 17);
			this.lblMember.TabIndex = 2;
			this.lblMember.Text = "Member:";
			// 
			// cmbMember
			// 
			this.cmbMember.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbMember.FormattingEnabled = true;
			this.cmbMember.Location = new System.Drawing.Point(124, 31);
			this.cmbMember.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.cmbMember.Name = "cmbMember";
			this.cmbMember.Size = new System.Drawing.Size(269, 24);
			this.cmbMember.TabIndex = 1;
			this.cmbMember.SelectedIndexChanged += new System.EventHandler(this.cmbMember_SelectedIndexChanged);
			// 
			// cmbResultType
			// 
			this.cmbResultType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbResultType.FormattingEnabled = true;
			this.cmbResultType.Location = new System.Drawing.Point(676, 31);
			this.cmbResultType.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.cmbResultType.Name = "cmbResultType";
			this.cmbResultType.Size = new System.Drawing.Size(145, 24);
			this.cmbResultType.TabIndex = 3;
			this.cmbResultType.SelectedIndexChanged += new System.EventHandler(this.cmbResultType_SelectedIndexChanged);
			// 
			// lblResultType
			// 
			this.lblResultType.AutoSize = true;
			this.lblResultType.Location = new System.Drawing.Point(672, 11);
			this.lblResultType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblResultType.Name = "lblResultType";
			this.lblResultType.Size = new System.Drawing.Size(88, 17);
			this.lblResultType.TabIndex = 4;
			this.lblResultType.Text = "Result Type:";
			// 
			// pnlGraph
			// 
			this.pnlGraph.BackColor = System.Drawing.SystemColors.Window;
			this.pnlGraph.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlGraph.Location = new System.Drawing.Point(16, 64);
			this.pnlGraph.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.pnlGraph.Name = "pnlGraph";
			this.pnlGraph.Size = new System.Drawing.Size(1058, 524);
			this.pnlGraph.TabIndex = 6;
			this.pnlGraph.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlGraph_Paint);
			this.pnlGraph.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlGraph_MouseMove);
			// 
			// btnPrint
			// 
			this.btnPrint.Location = new System.Drawing.Point(16, 596);
			this.btnPrint.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(100, 31);
			this.btnPrint.TabIndex = 8;
			this.btnPrint.Text = "Print";
			this.btnPrint.UseVisualStyleBackColor = true;
			this.btnPrint.Visible = false;
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// lblOutput
			// 
			this.lblOutput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblOutput.Location = new System.Drawing.Point(571, 602);
			this.lblOutput.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblOutput.Name = "lblOutput";
			this.lblOutput.Size = new System.Drawing.Size(139, 29);
			this.lblOutput.TabIndex = 9;
			this.lblOutput.Visible = false;
			// 
			// printDocument1
			// 
			this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			// 
			// printDialog1
			// 
			this.printDialog1.Document = this.printDocument1;
			this.printDialog1.UseEXDialog = true;
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(975, 596);
			this.btnClose.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(100, 31);
			this.btnClose.TabIndex = 7;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Visible = false;
			// 
			// printPreviewDialog1
			// 
			this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
			this.printPreviewDialog1.Document = this.printDocument1;
			this.printPreviewDialog1.Enabled = true;
			this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
			this.printPreviewDialog1.Name = "printPreviewDialog1";
			this.printPreviewDialog1.ShowIcon = false;
			this.printPreviewDialog1.Visible = false;
			// 
			// cmbFillDepth
			// 
			this.cmbFillDepth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFillDepth.FormatString = "F2";
			this.cmbFillDepth.FormattingEnabled = true;
			this.cmbFillDepth.Location = new System.Drawing.Point(16, 31);
			this.cmbFillDepth.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.cmbFillDepth.Name = "cmbFillDepth";
			this.cmbFillDepth.Size = new System.Drawing.Size(99, 24);
			this.cmbFillDepth.TabIndex = 10;
			this.cmbFillDepth.SelectedIndexChanged += new System.EventHandler(this.cmbFillDepth_SelectedIndexChanged);
			// 
			// lblFillDepth
			// 
			this.lblFillDepth.AutoSize = true;
			this.lblFillDepth.Location = new System.Drawing.Point(12, 11);
			this.lblFillDepth.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblFillDepth.Name = "lblFillDepth";
			this.lblFillDepth.Size = new System.Drawing.Size(83, 17);
			this.lblFillDepth.TabIndex = 11;
			this.lblFillDepth.Text = "Fill Depth,ft:";
			// 
			// frmResultsGraphs
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ScrollBar;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(1091, 638);
			this.ControlBox = false;
			this.Controls.Add(this.lblFillDepth);
			this.Controls.Add(this.cmbFillDepth);
			this.Controls.Add(this.lblOutput);
			this.Controls.Add(this.btnPrint);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.pnlGraph);
			this.Controls.Add(this.lblResultType);
			this.Controls.Add(this.cmbResultType);
			this.Controls.Add(this.cmbMember);
			this.Controls.Add(this.lblMember);
			this.Controls.Add(this.cmbLoadType);
			this.Controls.Add(this.lblLoadType);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.Name = "frmResultsGraphs";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Results Graphs";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.frmResultsGraphs_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Runs when the form first loads and fills the lists without clearing them, so it relies
		/// on the empty combos left by InitializeComponent; later refreshes go through UpdateView.
		/// Only the no-range layout is moved here; with a range, the InitializeComponent positions
		/// stay.
		/// </summary>
		private void frmResultsGraphs_Load(object sender, System.EventArgs e)
		{
			if(m_oCulvertData.UseRangeOfFillDepths == false)
			{
				lblFillDepth.Visible = false;
				cmbFillDepth.Visible = false;
				Point pNew = new Point();
				pNew = lblMember.Location;
				pNew.X = 9;
				lblMember.Location = pNew;
				pNew = cmbMember.Location;
				pNew.X = 12;
				cmbMember.Location = pNew;
				pNew = lblLoadType.Location;
				pNew.X = 218;
				lblLoadType.Location = pNew;
				pNew = cmbLoadType.Location;
				pNew.X = 221;
				cmbLoadType.Location = pNew;
				pNew = lblResultType.Location;
				pNew.X = 423;
				lblResultType.Location = pNew;
				pNew = cmbResultType.Location;
				pNew.X = 426;
				cmbResultType.Location = pNew;
			}

			//cmbMember
			if(m_oCulvertData.NumberOfBoxes == 1)
			{
				cmbMember.Items.Add("Exterior walls");
				if(m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Top slab");
				if(m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab || m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Bottom slab");
			}
			else if(m_oCulvertData.NumberOfBoxes == 2)
			{
				cmbMember.Items.Add("Exterior walls");
				if(m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Top slabs");
				cmbMember.Items.Add("Interior wall");
				if(m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab || m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Bottom slabs");
			}
			else if(m_oCulvertData.NumberOfBoxes == 3)
			{
				cmbMember.Items.Add("Exterior walls");
				if(m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Top slab for exterior cells");
				cmbMember.Items.Add("Interior walls");
				if(m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab || m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Bottom slab for exterior cells");
				if(m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Top slab for interior cell");
				if(m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab || m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Bottom slab for interior cell");
			}
			else if(m_oCulvertData.NumberOfBoxes == 4)
			{
				cmbMember.Items.Add("Exterior walls");
				if(m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Top slab for exterior cells");
				cmbMember.Items.Add("Interior wall for exterior cells");
				if(m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab || m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Bottom slab for exterior cells");
				if(m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Top slab for interior cells");
				cmbMember.Items.Add("Interior wall for interior cells");
				if(m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab || m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided) cmbMember.Items.Add("Bottom slab for interior cells");
			}			

			//cmbLoadType
			cmbLoadType.Items.Add("Unfactored Dead Load (DL)");
			cmbLoadType.Items.Add("Unfactored Earth Horizontal Load (EH)");
			cmbLoadType.Items.Add("Unfactored Water Pressure (WA)");
			if(m_oCulvertData.IsSpecificationLRFD())
			{
				cmbLoadType.Items.Add("Unfactored Earth Vertical Load (EV)");
				cmbLoadType.Items.Add("Unfactored Wearing Surface (WS)");
				cmbLoadType.Items.Add("Unfactored Live Load Surcharge (LS)");
			}
			// Here Live Load comes before the seismic entries, while UpdateView lists it after
			// them. Handlers match by text, so only the displayed order differs.
			cmbLoadType.Items.Add("Unfactored Live Load (LL)");
			if(SolmeVan.Culvert_Loads.Seismic.NeedToRun(m_oCulvertData.IncludeSeismic, m_oCulvertData.ClearSpan))
			{
				if(SolmeVan.Culvert_Loads.Seismic.IncludeHorizontal(m_oCulvertData.SeismicForceDirection))
				{
					cmbLoadType.Items.Add("Unfactored Horizontal Seismic (EQ)");
				}
				if(SolmeVan.Culvert_Loads.Seismic.IncludeVertical(m_oCulvertData.SeismicForceDirection))
				{
					cmbLoadType.Items.Add("Unfactored Vertical Seismic (EQ)");
				}
				cmbLoadType.Items.Add("Unfactored Combined Seismic (EQ)");
			}
			if(m_oCulvertData.IsSpecificationAREMA() || m_oCulvertData.IsSpecificationSTND())
			{
				if(m_oCulvertData.DesignMethod == DesignMethodTypes.LoadFactor) cmbLoadType.Items.Add("Load Factor Design");
				else if(m_oCulvertData.DesignMethod == DesignMethodTypes.ServiceLoad) cmbLoadType.Items.Add("Service Load Design");
			}
			else 
			{
				cmbLoadType.Items.Add("Load Factor Design");
			}
			// The fill-depth combo is filled and selected before the others. Its change handler
			// therefore sets the project's FillDepth before the first paint reads it.
			if(m_oCulvertData.UseRangeOfFillDepths == true)
			{
				Length oRange = Length.Feet;
				if(m_oCulvertData.Units == UnitTypes.Metric) oRange = Length.Meter;
				ArrayList alTemp = new ArrayList();
				alTemp = m_oCulvertData.BuildFillDepthArrayList();
				for(int i=0; i<alTemp.Count; ++i)
				{
					this.cmbFillDepth.Items.Add( ((float)alTemp[i]).Convert(Length.Feet, oRange) );
				}
				cmbFillDepth.SelectedIndex = 0;
			}
			// Selecting the load type fills cmbResultType, which must happen before
			// cmbResultType's index is set.
			cmbMember.SelectedIndex = 0;
			cmbLoadType.SelectedIndex = 0;
			cmbResultType.SelectedIndex = 0;


			m_eBottomSlabSupport = m_oCulvertData.BottomSlabSupport;
		}

		private void pnlGraph_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		/// <summary>
		/// Every Invalidate from the selection handlers ends here. The whole panel is redrawn at
		/// its full size with no offset.
		/// </summary>
		private void pnlGraph_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			DrawOutput(pnlGraph.CreateGraphics(), pnlGraph.Width, pnlGraph.Height, 0, 0);
		}

		#region Print Preview

		/// <summary>
		/// Draws a single page: a border inset in the printable area, the licensee title, a corner
		/// box for sheet, designer, checker and date, and the project details. It then adds footers
		/// built from assembly attributes, and finally the graph below the title block. A drawing
		/// failure in the graph is swallowed, so the rest of the page still prints. HasMorePages
		/// false ends the job after this page.
		/// </summary>
		private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			Graphics dc = e.Graphics;
			Font txtFont = new Font("Lucida Console", 9, FontStyle.Regular);
			Font titleFont = new Font("Arial", 16, FontStyle.Bold);
			Font subTitleFont = new Font("Arial", 10, FontStyle.Regular);
			Font projInfoFont = new Font("Arial", 12, FontStyle.Regular);
			Font footnoteFont = new Font("Arial", 6, FontStyle.Regular);
			Pen boxPen = new Pen(Color.Black);
			Brush txtBrush = Brushes.Black;
			
			Point pt = new Point();
			if(txtFont.Name != "Lucida Console") txtFont = new Font("Courier New", 9, FontStyle.Regular);

			string str;

			//Draw box
			Rectangle box = new Rectangle(50, 35, ((int)e.PageSettings.PrintableArea.Width-100), ((int)e.PageSettings.PrintableArea.Height-70));
			dc.DrawRectangle(boxPen, box);

			//Add my preferred title block to this printout.
			pt.X = box.Left;
			pt.Y = box.Top;
			str = m_oCulvertData.Licensee;
			dc.DrawString(str, titleFont, txtBrush, pt);

			// A 175 by 85 box in the top-right corner. Its lines stack one subTitleFont height
			// apart.
			Rectangle boxTitle = new Rectangle(box.Right - 175, box.Top, 175, 85);
			dc.DrawRectangle(boxPen, boxTitle);
			
			str = "Sht_____of_____";
			pt.X = boxTitle.Left;
			pt.Y = boxTitle.Top;
			dc.DrawString(str, subTitleFont, txtBrush, pt);
			pt.Y = pt.Y + subTitleFont.Height;

			str = string.Format("By:{0}", this.m_oCulvertData.Designer);
			dc.DrawString(str, subTitleFont, txtBrush, pt);
			pt.Y = pt.Y + subTitleFont.Height;

			str = "Ck:________";
			dc.DrawString(str, subTitleFont, txtBrush, pt);
			pt.Y = pt.Y + subTitleFont.Height;

			// Shows the time of printing in the current culture's default date format.
			DateTime d = DateTime.Now;
			str = string.Format("{0}", d);
			dc.DrawString(str, subTitleFont, txtBrush, pt);
			pt.Y = pt.Y + subTitleFont.Height;

			str = string.Format("p. 1 of 1");
			dc.DrawString(str, subTitleFont, txtBrush, pt);

			pt.X = box.Left;
			pt.Y = box.Top;
			// Two rules end at the corner box's left edge: one under the title at 1.1 title-font
			// heights, and one level with the box's bottom.
			dc.DrawLine(boxPen, box.Left, box.Top + (int)(1.1*titleFont.Height), boxTitle.Left, box.Top + (int)(1.1*titleFont.Height));
			dc.DrawLine(boxPen, box.Left, boxTitle.Bottom, boxTitle.Left, boxTitle.Bottom);

			// Project, task and job number stack down the left. Client and file name follow on the
			// job-number line, 200 and 400 units further right.
			pt.Y = pt.Y + (int)(1.2 * titleFont.Height);
			str = string.Format("Project  : {0}", m_oCulvertData.ProjectName);
			dc.DrawString(str, projInfoFont, txtBrush, pt);
			pt.Y = pt.Y + projInfoFont.Height;
			str = string.Format("Task     : {0}", m_oCulvertData.Task);
			dc.DrawString(str, projInfoFont, txtBrush, pt);
			str = string.Format("Job No.  : {0}", m_oCulvertData.JobNo);
			pt.Y = pt.Y + projInfoFont.Height;
			dc.DrawString(str, projInfoFont, txtBrush, pt);
			
			pt.X = pt.X + 200;
			str = string.Format("Client: {0}", m_oCulvertData.Client);
			dc.DrawString(str, projInfoFont, txtBrush, pt);

			pt.X = pt.X + 200;
			str = string.Format("File: {0}", m_oCulvertData.FileName);
			dc.DrawString(str, projInfoFont, txtBrush, pt);

			// Left footer: product name, an optional description, and the major.minor version with
			// the minor padded to two digits (3.5 prints as 3.05). It is drawn on the border's
			// bottom edge.
			object [] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false);
			if (attributes.Length == 0) str = ""; else str = ((System.Reflection.AssemblyProductAttribute)attributes[0]).Product;
			attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyDescriptionAttribute), false);
			if (attributes.Length == 0) str = str + ""; else str = str + " - " + ((System.Reflection.AssemblyDescriptionAttribute)attributes[0]).Description;
			str = str + ", version " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString("00");

			pt.X = box.X; pt.Y = box.Bottom;
			dc.DrawString(str, footnoteFont, txtBrush, pt);

			attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), false);
			if (attributes.Length == 0) str = ""; else str = ((System.Reflection.AssemblyCopyrightAttribute)attributes[0]).Copyright;
			attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCompanyAttribute), false);
			if (attributes.Length == 0) str = str + ""; else str = str + " " + ((System.Reflection.AssemblyCompanyAttribute)attributes[0]).Company + "(vendor.example)";

			SizeF size = new SizeF();
			size = dc.MeasureString(str, footnoteFont);
			pt.X = box.Right - (int)size.Width;
			dc.DrawString(str, footnoteFont, txtBrush, pt);

			try 
			{ 
				// The graph box starts 20 units inside the border's left edge and 20 below the
				// corner box. Its position becomes DrawOutput's viewport offsets, and its size
				// becomes the viewport.
				Rectangle boxGraph = new Rectangle();
				boxGraph.X = box.Left + 20;
				boxGraph.Y = boxTitle.Bottom + 20;
				boxGraph.Width = 650;
				boxGraph.Height = 250;
				DrawOutput(dc, boxGraph.Width, boxGraph.Height, boxGraph.X, boxGraph.Y);
				dc.DrawRectangle(boxPen, boxGraph);
			}
			catch {}
			e.HasMorePages = false;
		}

		/// <summary>
		/// Public counterpart of printDocument1_PrintPage that draws the same page on a
		/// PrintPageEventArgs supplied by the caller. With SkipPage it draws nothing and only sets
		/// HasMorePages to true, so printing goes on to the next page.
		/// </summary>
		public void PrintPages(ref PrintPageEventArgs e, ref bool FinishedDoc, bool SkipPage)
		{
			Graphics dc = e.Graphics;
			Font txtFont = new Font("Lucida Console", 9, FontStyle.Regular);
			Font titleFont = new Font("Arial", 16, FontStyle.Bold);
			Font subTitleFont = new Font("Arial", 10, FontStyle.Regular);
			Font projInfoFont = new Font("Arial", 12, FontStyle.Regular);
			Font footnoteFont = new Font("Arial", 6, FontStyle.Regular);
			Pen boxPen = new Pen(Color.Black);
			Brush txtBrush = Brushes.Black;
			
			Point pt = new Point();

			if(SkipPage) 
			{
				e.HasMorePages = true;
				return;
			}

			if(txtFont.Name != "Lucida Console") txtFont = new Font("Courier New", 9, FontStyle.Regular);

			string str;

			//Draw box
			Rectangle box = new Rectangle(50, 35, ((int)e.PageSettings.PrintableArea.Width-100), ((int)e.PageSettings.PrintableArea.Height-70));
			dc.DrawRectangle(boxPen, box);

			//Add my preferred title block to this printout.
			pt.X = box.Left;
			pt.Y = box.Top;
			str = m_oCulvertData.Licensee;
			dc.DrawString(str, titleFont, txtBrush, pt);

			Rectangle boxTitle = new Rectangle(box.Right - 175, box.Top, 175, 85);
			dc.DrawRectangle(boxPen, boxTitle);
			
			str = "Sht_____of_____";
			pt.X = boxTitle.Left;
			pt.Y = boxTitle.Top;
			dc.DrawString(str, subTitleFont, txtBrush, pt);
			pt.Y = pt.Y + subTitleFont.Height;

			str = string.Format("By:{0}", this.m_oCulvertData.Designer);
			dc.DrawString(str, subTitleFont, txtBrush, pt);
			pt.Y = pt.Y + subTitleFont.Height;

			str = "Ck:________";
			dc.DrawString(str, subTitleFont, txtBrush, pt);
			pt.Y = pt.Y + subTitleFont.Height;

			DateTime d = DateTime.Now;
			str = string.Format("{0}", d);
			dc.DrawString(str, subTitleFont, txtBrush, pt);
			pt.Y = pt.Y + subTitleFont.Height;

			str = string.Format("p. 1 of 1");
			dc.DrawString(str, subTitleFont, txtBrush, pt);

			pt.X = box.Left;
			pt.Y = box.Top;
			dc.DrawLine(boxPen, box.Left, box.Top + (int)(1.1*titleFont.Height), boxTitle.Left, box.Top + (int)(1.1*titleFont.Height));
			dc.DrawLine(boxPen, box.Left, boxTitle.Bottom, boxTitle.Left, boxTitle.Bottom);

			pt.Y = pt.Y + (int)(1.2 * titleFont.Height);
			str = string.Format("Project  : {0}", m_oCulvertData.ProjectName);
			dc.DrawString(str, projInfoFont, txtBrush, pt);
			pt.Y = pt.Y + projInfoFont.Height;
			str = string.Format("Task     : {0}", m_oCulvertData.Task);
			dc.DrawString(str, projInfoFont, txtBrush, pt);
			str = string.Format("Job No.  : {0}", m_oCulvertData.JobNo);
			pt.Y = pt.Y + projInfoFont.Height;
			dc.DrawString(str, projInfoFont, txtBrush, pt);
			
			pt.X = pt.X + 200;
			str = string.Format("Client: {0}", m_oCulvertData.Client);
			dc.DrawString(str, projInfoFont, txtBrush, pt);

			pt.X = pt.X + 200;
			str = string.Format("File: {0}", m_oCulvertData.FileName);
			dc.DrawString(str, projInfoFont, txtBrush, pt);

			object [] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false);
			if (attributes.Length == 0) str = ""; else str = ((System.Reflection.AssemblyProductAttribute)attributes[0]).Product;
			attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyDescriptionAttribute), false);
			if (attributes.Length == 0) str = str + ""; else str = str + " - " + ((System.Reflection.AssemblyDescriptionAttribute)attributes[0]).Description;
			str = str + ", version " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString("00");

			pt.X = box.X; pt.Y = box.Bottom;
			dc.DrawString(str, footnoteFont, txtBrush, pt);

			attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), false);
			if (attributes.Length == 0) str = ""; else str = ((System.Reflection.AssemblyCopyrightAttribute)attributes[0]).Copyright;
			attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCompanyAttribute), false);
			if (attributes.Length == 0) str = str + ""; else str = str + " " + ((System.Reflection.AssemblyCompanyAttribute)attributes[0]).Company + "(vendor.example)";

			SizeF size = new SizeF();
			size = dc.MeasureString(str, footnoteFont);
			pt.X = box.Right - (int)size.Width;
			dc.DrawString(str, footnoteFont, txtBrush, pt);

			try 
			{ 
				Rectangle boxGraph = new Rectangle();
				boxGraph.X = box.Left + 20;
				boxGraph.Y = boxTitle.Bottom + 20;
				boxGraph.Width = 650;
				boxGraph.Height = 250;
				// Unlike printDocument1_PrintPage, HasMorePages is not set after drawing, so the
				// value the caller passed in decides whether more pages follow.
				DrawOutput(dc, boxGraph.Width, boxGraph.Height, boxGraph.X, boxGraph.Y);
				dc.DrawRectangle(boxPen, boxGraph);
			}
			catch {}
        }
		#endregion
	}
}

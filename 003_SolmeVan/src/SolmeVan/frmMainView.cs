/*
 * Draws a culvert's cross section, plan outline and slab reinforcement views on a zoomable,
 * scrolling panel, and prints the same views as numbered pages with a border, title block, header
 * and footer. Each Draw…View method takes a graphics surface, a target rectangle and a printing
 * flag. It reads the project in m_oCulvertData, the wall and slab thicknesses from
 * m_oCulvertAnalysis and the bar marks from the project's bar schedule, fits the geometry into the
 * rectangle with one scale factor, then draws outlines, bars and rotated dimension labels.
 * DrawOutput decides which views make up each page. The panel's Paint handler calls it with page 0
 * to stack every page, while the print handlers call it with the page counter m_iPagesPrinted plus
 * one; PrintDocument and PrintPreview reset that counter before a job starts. A static helper
 * scans analysis results for the lowest inventory and operating ratings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SolmeVan.Critical_Sections;
using Renledex;
using Evvivex;

namespace SolmeVan
{
	/// <summary>
	/// Summary description for frmMainView.
	/// </summary>
	public partial class frmMainView : Form
	{
		/// <summary>
		/// Number of pages already produced in the current print or preview job. Both page handlers
		/// pass this value plus one to DrawOutput as the page to draw and show it in the title
		/// block. They reset it to 0 after the last page, so the next job starts again at page 1.
		/// </summary>
		private int m_iPagesPrinted;
		/// <summary>
		/// Source of the computed exterior, interior, top and bottom thicknesses (gv.AnalysisModel)
		/// that every drawing method reads. The owner can replace it through CulvertAnalysisObject,
		/// and the next paint or print uses the new object.
		/// </summary>
		private CCulvertAnalysis m_oCulvertAnalysis = new CCulvertAnalysis(null);
		/// <summary>
		/// The project being drawn: spans, heights, length, skews, units, support type, covers and
		/// the bar schedule all come from here. It can be replaced through CulvertDataObject.
		/// </summary>
		private CulvertProject m_oCulvertData = new CulvertProject();
		public ResultsLibrary ResultsLib = new ResultsLibrary();
		/// <summary>
		/// Zoom in percent, applied as a scale transform by the panel's Paint handler. A float
		/// defaults to 0, so the value stays 0 until Load sets it to 100. The Ctrl+wheel handler
		/// afterwards keeps it strictly between 1 and 1000.
		/// </summary>
		private float rScale;

		private PrintDialog printDialog1;
		private PrintDocument printDocument1;
		private PrintPreviewDialog printPreviewDialog1;
		private Panel pnlOutput;
		private Panel pnlMainViewDraw;

		/// Required designer variable.
		private IContainer components = null;

		/// <summary>
		/// InitializeComponent creates the print dialog, print document, preview dialog and both
		/// panels, and hooks pnlMainViewDraw's Paint event to pnlOutput_Paint. Everything else in
		/// the form reads these fields, so it must run first.
		/// </summary>
		public frmMainView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			MouseWheel += frmMainView_MouseWheel;
		}


		public CCulvertAnalysis CulvertAnalysisObject
		{
			get
			{
				return m_oCulvertAnalysis;
			}
			set
			{
				m_oCulvertAnalysis = value;
			}
		}

		public CulvertProject CulvertDataObject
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
		/// Returns in IR the smallest inventory rating and in OR the smallest operating rating over
		/// the critical sections of every analysis truck that is not IsZero and is marked
		/// IncludeInAnalysis. Each section contributes the lower of its moment and shear value for
		/// each rating. Both outputs start at 10000, so if no section matches they come back as
		/// 10000, which a caller can tell apart from a real rating.
		/// </summary>
		public static void GetControllingRatings(CulvertProject CulvertProj, ResultsLibrary Results, out double IR, out double OR)
		{
			IR = 10000;
			OR = 10000;

			// The truck filter is applied before any results are scanned, so results belonging to
			// an excluded or zero truck never lower the ratings.
			foreach (KeyValuePair<string, CTruck> trk in CulvertProj.Trucks.AnalysisTrucks)
			{
				if (!trk.Value.IsZero()
				    && trk.Value.IncludeInAnalysis)
				{
					// Every truck-and-fill key is searched, and a section is matched to the truck
					// by Name alone. The same section list is therefore scanned once per
					// qualifying truck.
					foreach (KeyValuePair<ResultsLibrary.TruckAndFill, ArrayList> kvp in Results.CriticleSectionResults)
					{
						foreach (CriticalSection cs in kvp.Value)
						{
							if (cs.TruckName == trk.Value.Name)
							{
								CriticalSection sw = cs;
								// Example: a section with InvLoadRatingMoment 1.2 and
								// InvLoadRatingShear 0.9 gives temp 0.9, and IR drops to 0.9
								// unless it is already lower. The operating pair is reduced the
								// same way into OR.
								double temp = Math.Min(sw.InvLoadRatingMoment, sw.InvLoadRatingShear);
								IR = Math.Min(IR, temp);
								double temp2 = Math.Min(sw.OperLoadRatingMoment, sw.OperLoadRatingShear);
								OR = Math.Min(OR, temp2);
							}
						}
					}
				}
			}
		}

		public void AddScrollWheelMessageFilter()
		{
		}

		public void frmMainView_MouseWheel(object sender, MouseEventArgs e)
		{
		}

		/// <summary>
		/// Ctrl+wheel zoom for the drawing. Each notch changes rScale by 10 points. e.Delta is
		/// divided by SystemInformation.MouseWheelScrollDelta in integer arithmetic, so a delta
		/// smaller than one notch adds 0 and changes nothing. Two notches up from 100 give 120, one
		/// notch down gives 90. Without Ctrl held this handler does nothing.
		/// </summary>
		public void pnlOutput_MouseWheel(object sender, MouseEventArgs e)
		{
			if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
			{
				// The new value is tested before it is applied, so rScale stays strictly between 1
				// and 1000. A step that would reach or pass either bound is ignored rather than
				// clamped, so at 995 a further notch up leaves the zoom at 995.
				if (rScale + 10*(e.Delta/SystemInformation.MouseWheelScrollDelta) > 1 &&
				    rScale + 10*(e.Delta/SystemInformation.MouseWheelScrollDelta) < 1000)
				{
					rScale = rScale + 10*(e.Delta/SystemInformation.MouseWheelScrollDelta);
					// The form caption shows the new zoom percentage as a plain number.
					Text = rScale.ToString();
					// The drawing panel measures 816 by 3000 at 100 percent and is resized in
					// proportion. At 110 percent it becomes 898 by 3300, because Convert.ToInt32
					// rounds 897.6 to the nearest integer.
					pnlMainViewDraw.Width = Convert.ToInt32(816*(rScale/100));
					pnlMainViewDraw.Height = Convert.ToInt32(3000*(rScale/100));
					// Centers the drawing panel inside the output panel when it is narrower than
					// the output panel; when it is wider, iLeft goes to 0 and the drawing panel
					// starts at the left edge. Example: output 1000 wide and drawing 898 wide give
					// iLeft = 51.
					var iLeft = (pnlOutput.Width - pnlMainViewDraw.Width)/2;
					if (iLeft < 0)
						iLeft = 0;

					// AutoScrollPosition.X is zero or negative, so adding it keeps the drawing
					// panel's left position in step with the current horizontal scroll of the
					// output panel.
					pnlMainViewDraw.Left = iLeft + pnlOutput.AutoScrollPosition.X;
					// Both panels are invalidated so the drawing repaints at the new scale and the
					// uncovered background of the output panel is redrawn.
					pnlMainViewDraw.Invalidate();
					pnlOutput.Invalidate();

					// Setting AutoScrollMinSize to the new drawing size makes the output panel's
					// scroll range follow the enlarged or reduced drawing.
					pnlOutput.AutoScrollMinSize = new Size((int) pnlMainViewDraw.Width, (int) pnlMainViewDraw.Height);
				}
			}
		}

		/// <summary>
		/// Prints only when the user confirms the print dialog with OK. The page counter must be
		/// reset before Print, because printDocument1_PrintPage reads it both to choose the page to
		/// draw and to number that page.
		/// </summary>
		public void PrintDocument()
		{
			if (printDialog1.ShowDialog() == DialogResult.OK)
			{
				m_iPagesPrinted = 0;
				// The document name shown by the print system is "ProjectName - Task".
				printDocument1.DocumentName = m_oCulvertData.ProjectName + " - " + m_oCulvertData.Task;
				printDocument1.Print();
			}
		}

		public void PrintPreview()
		{
			// The preview dialog uses the same printDocument1 (set in InitializeComponent), so the
			// counter is reset here as well. ShowDialog then drives printDocument1_PrintPage once
			// per page.
			m_iPagesPrinted = 0;
			printPreviewDialog1.ShowDialog();
		}

		public void RemoveScrollWheelMessageFilter()
		{
		}

		/// <summary>
		/// Draws one box length in its own frame, titled Bottom Slab Corner Reinf., showing the
		/// CornerBottomBar mark: its bars spaced along the length and centered on it, a dimension
		/// chain on the left (first offset, run of bars, remaining distance) and a rotated count
		/// label. A single box shows the full box between two walls and, for non-U marks, mirrors
		/// the bars and dimensions on the right. Several boxes show one box with a broken right
		/// edge. Nothing but the frame and title is drawn unless the mark exists with more than one
		/// bar.
		/// </summary>
		private void DrawBottomSlabCornerReinView(Graphics dc, Rectangle rectBottomSlabCornerReinf, bool IsPrinting)
		{
			var ft = 0;
			if (m_oCulvertData.Units != UnitTypes.US)
				ft = 0;
			else
				ft = 1;
			// Converter gets true only for UnitTypes.US, and every dimension string in this view
			// is formatted through it with two decimals.
			var dimConvert = new Converter(ft == 1);

			var sz = new SizeF(0, 0);
			var pt = new Point(0, 0);
			var start = new Point(0, 0);
			var end = new Point(0, 0);

			var fntNormal = new Font("Arial", 9, FontStyle.Regular);
			Brush brSolid = Brushes.Black;

			float cht, leftMarg, rightMarg, TopMarg, BottomMarg, widthContent;
			// The wall thicknesses from the analysis model are divided by 12 so they add directly
			// to ClearSpan and Length. Each /24 below is half of that unit and gives half a bar
			// diameter or half a bar length.
			var tWid = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcExtThick/12;
			var iWid = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcIntThick/12;
			var cntBox = new Rectangle();
			Brush bkgndBrush;
			var penDash = new Pen(Color.Black);
			penDash.DashStyle = DashStyle.Dash;
			var penSolid = new Pen(Color.Black);
			int ii;
			bool fnd;
			var bBarMark = new CBarMark();
			int CoverPix;
			float labelLength, StartPos;
			var penBlue = new Pen(Color.Black);
			string lab;
			var fntSmall = new Font("Arial", 7, FontStyle.Regular);
			var penThinBlue = new Pen(Color.Blue);
			int textPos, CLOfRein;
			int barCount;
			var BarDiameter = 0.0f;
			// When printing, the fill is white and the outline and dashed pens are widened to 1.5.
			// On screen the fill is light gray and the pens keep their default width.
			if (IsPrinting)
			{
				bkgndBrush = Brushes.White;
				penSolid.Width = 1.5f;
				penDash.Width = 1.5f;
			}
			else
				bkgndBrush = Brushes.LightGray;

			// The title is centered horizontally along the bottom edge of the rectangle, 2 pixels
			// above it; sz then also feeds the title allowance cht below.
			sz = dc.MeasureString("Bottom Slab Corner Reinf.", fntNormal);
			pt.X = rectBottomSlabCornerReinf.Left + (int) ((rectBottomSlabCornerReinf.Width - sz.Width)/2);
			pt.Y = (int) (rectBottomSlabCornerReinf.Bottom - sz.Height - 2);
			dc.DrawString("Bottom Slab Corner Reinf.", fntNormal, brSolid, pt.X, pt.Y);

			//top,bottom,left and right margins
			cht = 1.5f*sz.Height + 40; //b/c of title
			// cht keeps room under the drawing for the title plus 40. The 40-pixel side margins
			// leave space for the dimension lines and labels drawn outside the outline. BottomMarg
			// is set but does not enter the scale.
			leftMarg = 40;
			rightMarg = 40;
			TopMarg = 40;
			BottomMarg = 40;


			//figure up the width
			if (m_oCulvertData.NumberOfBoxes == 1)
				widthContent = m_oCulvertData.ClearSpan + 2*tWid;
			else
				widthContent = m_oCulvertData.ClearSpan + tWid + iWid;

			//figure up the height
			var heightContent = m_oCulvertData.Length;

			//now determine the proportionality, width or height 
			//we base it off...
			var widthProp = Math.Abs((rectBottomSlabCornerReinf.Width - rightMarg - leftMarg)/widthContent);
			// widthContent covers one box: ClearSpan plus two exterior walls for a single box, or
			// ClearSpan plus one exterior and one interior wall with several boxes. The smaller of
			// the two ratios becomes ScaleFactor so the outline fits both ways. Example: rectangle
			// 375 by 700, title 14 high (cht 61), widthContent 11.5, Length 40: width ratio
			// 295/11.5 ≈ 25.7, height ratio 599/40 ≈ 15, so 15 pixels per unit.
			var heightProp = Math.Abs((rectBottomSlabCornerReinf.Height - TopMarg - cht)/heightContent);
			float ScaleFactor;
			if (widthProp < heightProp)
				ScaleFactor = widthProp;
			else
				ScaleFactor = heightProp;

			//initial offset
			pt.X = (int) (rectBottomSlabCornerReinf.Width/2 - ScaleFactor*widthContent/2) + rectBottomSlabCornerReinf.Left;
			// pt is the bottom-left corner of the scaled outline, centered in the rectangle. Every
			// later point is measured from pt, with Y decreasing as the distance along the length
			// grows.
			pt.Y = rectBottomSlabCornerReinf.Top +
			       (int) (rectBottomSlabCornerReinf.Height/2 + ScaleFactor*heightContent/2);
			// A single box is drawn as a filled and outlined rectangle ScaleFactor × widthContent
			// wide and ScaleFactor × Length tall.
			if (m_oCulvertData.NumberOfBoxes == 1)
			{
				cntBox.X = pt.X;
				cntBox.Y = pt.Y - (int) (ScaleFactor*m_oCulvertData.Length);
				cntBox.Width = (int) (ScaleFactor*widthContent);
				cntBox.Height = (int) (ScaleFactor*m_oCulvertData.Length);
				dc.FillRectangle(bkgndBrush, cntBox);
				dc.DrawRectangle(penSolid, cntBox);
			}
			else
			{
				// With several boxes, an 11-point outline replaces the rectangle. Its right edge
				// runs 5 pixels beyond the content and 15 pixels past both ends, with a small jog
				// of 5 and 10 pixels at mid-length; the last point closes back at pt.
				var triVertices = new Point[11];

				start.X = pt.X;
				start.Y = pt.Y;
				triVertices[0] = start;
				start.Y = pt.Y - (int) (ScaleFactor*m_oCulvertData.Length);
				triVertices[1] = start;
				start.X = pt.X + (int) (ScaleFactor*widthContent) + 5;
				triVertices[2] = start;
				start.Y = start.Y - 15;
				triVertices[3] = start;
				start.Y = pt.Y - (int) (ScaleFactor*heightContent/2) - 8;
				triVertices[4] = start;
				start.X = start.X - 5;
				start.Y = start.Y + 5;
				triVertices[5] = start;
				start.X = start.X + 10;
				start.Y = start.Y + 6;
				triVertices[6] = start;
				start.X = start.X - 5;
				start.Y = start.Y + 5;
				triVertices[7] = start;
				start.Y = pt.Y + 15;
				triVertices[8] = start;
				start.Y = pt.Y;
				triVertices[9] = start;
				start.X = pt.X;
				start.Y = pt.Y;
				triVertices[10] = start;

				dc.FillPolygon(bkgndBrush, triVertices);
				dc.DrawPolygon(penSolid, triVertices);
			}

			//draw the center line of the exterior wall
			start.X = pt.X + (int) (ScaleFactor*tWid);
			// Two dashed lines run the full scaled length: one tWid in from the left edge, and one
			// a further ClearSpan to the right.
			start.Y = pt.Y;
			end.X = start.X;
			end.Y = start.Y - (int) (ScaleFactor*m_oCulvertData.Length);
			dc.DrawLine(penDash, start, end);

			//draw the center line of the interior wall
			start.X = start.X + (int) (ScaleFactor*m_oCulvertData.ClearSpan);
			end.X = start.X;
			dc.DrawLine(penDash, start, end);


			//corner reinforcement*********************************************************************************
			fnd = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.CornerBottomBar, ref bBarMark);
			if (fnd)
			{
				if (bBarMark.Quantity > 1)
				{
					// The bar diameter comes from the rebar table or the mesh table, chosen by the
					// project's reinforcement type, and is looked up by mark size and spec type.
					if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
						BarDiameter = (float) ReinforcementLibrary.BarDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
					else
						BarDiameter = (float) ReinforcementLibrary.MeshDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);

					// CLOfRein is half the bar diameter in pixels, at least 1. CoverPix, the
					// distance from the outer face to the bar line, is the exterior wall cover
					// plus half a diameter. If the scale makes it no larger than CLOfRein, it is
					// raised to CLOfRein + 1.
					if ((int) (ScaleFactor*BarDiameter/24) < 1)
						CLOfRein = 1;
					else
						CLOfRein = (int) (ScaleFactor*BarDiameter/24);

					CoverPix = (int) (ScaleFactor*(m_oCulvertData.CoverExteriorWalls/12 + BarDiameter/24));
					if (CoverPix <= CLOfRein)
						CoverPix = CLOfRein + 1;

					//determine the quantity based on shape
					if (bBarMark.Shape == BarShapeTypes.UShaped)
					{
						// A U-shaped mark keeps its full Quantity as the number of positions
						// drawn. Every other shape is halved with integer division, so an L-shaped
						// Quantity of 18 gives 9 positions and 17 gives 8.
						barCount = bBarMark.Quantity;
					}
					else
						barCount = bBarMark.Quantity/2;

					fnd = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.CornerBottomBar, ref bBarMark);

					//figure up the labelLength...
					labelLength = (barCount - 1)*bBarMark.Spacing/12;
					// labelLength is the distance from the first to the last bar, and StartPos
					// puts that run centered on the length. Example: 9 bars at Spacing 12 over
					// Length 40 give labelLength 8 and StartPos 16, with bars at 16 through 24.
					StartPos = (float) heightContent/2 - labelLength/2;
					//draw the lead in line...
					start.X = pt.X - 15;
					end.X = pt.X - 5;
					start.Y = pt.Y;
					end.Y = pt.Y;
					// The left dimension starts here: a tick at the near end (pt.Y), a tick at the
					// first bar, and a vertical line between them, 10 pixels left of the outline.
					dc.DrawLine(penBlue, start, end);

					//draw the first one
					start.X = pt.X - 15;
					end.X = pt.X - 5;
					start.Y = pt.Y - (int) (ScaleFactor*StartPos);
					end.Y = pt.Y - (int) (ScaleFactor*StartPos);
					dc.DrawLine(penBlue, start, end);
					//perp line
					start.X = pt.X - 10;
					end.X = pt.X - 10;
					start.Y = pt.Y;
					end.Y = pt.Y - (int) (ScaleFactor*StartPos);
					dc.DrawLine(penBlue, start, end);
					//build the string label...
					lab = string.Format("{0:D} {1} Bars @ {2}", barCount, bBarMark.Mark, dimConvert.dFtInMstr(bBarMark.Spacing/12, 2));
					sz = dc.MeasureString(lab, fntSmall);
					// This label text is measured only to find textPos, the lower end on screen of
					// the rotated count label centered on the length. The first offset label is
					// kept clear of it.
					textPos = pt.Y - (int) (ScaleFactor*heightContent/2) + (int) (sz.Width/2);
					//build the string labeloff
					lab = dimConvert.dFtInMstr(StartPos, 2);
					sz = dc.MeasureString(lab, fntSmall);
					start.X = pt.X - 30;
					start.Y = pt.Y - (int) (ScaleFactor*StartPos/2) + (int) (sz.Width/2);
					// If the offset label's upper end would reach the count label, the offset
					// label is moved down so that its top sits 5 pixels below the count label's
					// lower end.
					if (start.Y - (int) sz.Width <= textPos)
						start.Y = textPos + (int) sz.Width + 5;
					// Translating to start and rotating 270 degrees makes the text read upward
					// from start. The rotation is undone before the translation so later drawing
					// uses the original coordinates; swapping the two undo steps would shift every
					// later line.
					dc.TranslateTransform(start.X, start.Y);
					dc.RotateTransform(270);
					dc.DrawString(lab, fntSmall, brSolid, 0, 0);
					dc.RotateTransform(-270);
					dc.TranslateTransform((0 - start.X), (0 - start.Y));

					// The right-side copy of the first dimension appears only for a single box
					// with a non-U mark. In that case bars are drawn from both walls; with several
					// boxes the right edge is the broken outline.
					if (m_oCulvertData.NumberOfBoxes == 1 && bBarMark.Shape != BarShapeTypes.UShaped)
					{
						//draw the lead in line...
						start.X = pt.X + (int) (ScaleFactor*widthContent) + 5;
						end.X = pt.X + (int) (ScaleFactor*widthContent) + 15;
						start.Y = pt.Y;
						end.Y = pt.Y;
						dc.DrawLine(penBlue, start, end);

						//draw the first one
						start.X = pt.X + (int) (ScaleFactor*widthContent) + 5;
						end.X = pt.X + (int) (ScaleFactor*widthContent) + 15;
						start.Y = pt.Y - (int) (ScaleFactor*StartPos);
						end.Y = pt.Y - (int) (ScaleFactor*StartPos);
						dc.DrawLine(penBlue, start, end);
						//perp line
						start.X = pt.X + (int) (ScaleFactor*widthContent) + 10;
						end.X = pt.X + (int) (ScaleFactor*widthContent) + 10;
						start.Y = pt.Y;
						end.Y = pt.Y - (int) (ScaleFactor*StartPos);
						dc.DrawLine(penBlue, start, end);
						//build the string labeloff
						start.X = pt.X + (int) (ScaleFactor*widthContent) + 18;
						// The right offset label reuses lab and sz from the left one, so both
						// sides show the same first offset with the same collision rule.
						start.Y = pt.Y - (int) (ScaleFactor*StartPos/2) + (int) (sz.Width/2);
						if (start.Y - (int) sz.Width <= textPos)
							start.Y = textPos + (int) sz.Width + 5;
						dc.TranslateTransform(start.X, start.Y);
						dc.RotateTransform(270);
						dc.DrawString(lab, fntSmall, brSolid, 0, 0);
						dc.RotateTransform(-270);
						dc.TranslateTransform((0 - start.X), (0 - start.Y));
					}


					//draw the reinforcing....
					start.X = pt.X - 10;
					start.Y = pt.Y - (int) (ScaleFactor*StartPos);
					// Each pass draws one bar line at StartPos, from CoverPix inside the left face
					// rightward by CenterLength for a U mark or HorizLegLength otherwise, both
					// divided by 12. It then advances StartPos by one spacing.
					for (ii = 0; ii < barCount; ii++)
					{
						//start out with the first corner bar
						start.X = pt.X + CoverPix;
						start.Y = pt.Y - (int) (ScaleFactor*StartPos);
						if (bBarMark.Shape == BarShapeTypes.UShaped)
							end.X = start.X + (int) (ScaleFactor*bBarMark.CenterLength/12);
						else
							end.X = start.X + (int) (ScaleFactor*bBarMark.HorizLegLength/12);
						end.Y = start.Y;
						dc.DrawLine(penThinBlue, start, end);
						// For a single box with a non-U mark, each pass also draws a bar of the
						// same leg length from CoverPix inside the right face leftward.
						if (m_oCulvertData.NumberOfBoxes == 1 && bBarMark.Shape != BarShapeTypes.UShaped)
						{
							//now draw the second corner bar
							start.X = pt.X + (int) (ScaleFactor*widthContent) - CoverPix;
							end.X = start.X - (int) (ScaleFactor*bBarMark.HorizLegLength/12);
							dc.DrawLine(penThinBlue, start, end);
						}
						StartPos = StartPos + bBarMark.Spacing/12;
					}
					// The loop leaves StartPos one spacing past the last bar, so one spacing is
					// subtracted and StartPos becomes the last bar position: 24 in the 9-bar
					// example.
					StartPos = StartPos - bBarMark.Spacing/12;

					end.X = pt.X - 10;
					// This line spans the run from the first bar (Length/2 − labelLength/2) to the
					// last one, 10 pixels left of the outline.
					end.Y = pt.Y - (int) (ScaleFactor*(heightContent/2 - labelLength/2)); //beginning
					start.X = pt.X - 10;
					start.Y = pt.Y - (int) (ScaleFactor*StartPos); //end
					dc.DrawLine(penBlue, end, start);

					//draw the guide line to it...
					dc.DrawLine(penBlue, pt.X - 15, start.Y, pt.X - 5, start.Y);
					// Ticks at the last bar and at the far end, joined by a vertical line, form
					// the remaining-distance dimension.
					dc.DrawLine(penBlue, pt.X - 15, pt.Y - (int) (ScaleFactor*heightContent), pt.X - 5,
						pt.Y - (int) (ScaleFactor*heightContent));
					dc.DrawLine(penBlue, pt.X - 10, start.Y, pt.X - 10, pt.Y - (int) (ScaleFactor*heightContent));
					// The same last-bar and far-end dimension is mirrored on the right for a
					// single box with a non-U mark.
					if (m_oCulvertData.NumberOfBoxes == 1 && bBarMark.Shape != BarShapeTypes.UShaped)
					{
						//now draw the second corner bar
						start.X = pt.X + (int) (ScaleFactor*widthContent) + 10;
						end.X = start.X;
						dc.DrawLine(penBlue, end, start);

						//draw the guide line to it...
						dc.DrawLine(penBlue, pt.X + (int) (ScaleFactor*widthContent) + 5, start.Y,
							pt.X + (int) (ScaleFactor*widthContent) + 15, start.Y);
						dc.DrawLine(penBlue, pt.X + (int) (ScaleFactor*widthContent) + 5, pt.Y - (int) (ScaleFactor*heightContent),
							pt.X + (int) (ScaleFactor*widthContent) + 15, pt.Y - (int) (ScaleFactor*heightContent));
						dc.DrawLine(penBlue, pt.X + (int) (ScaleFactor*widthContent) + 10, start.Y,
							pt.X + (int) (ScaleFactor*widthContent) + 10, pt.Y - (int) (ScaleFactor*heightContent));
					}

					//build the string labeloff
					lab = string.Format("{0:D} {1} Bars @ {2}", barCount, bBarMark.Mark, dimConvert.dFtInMstr(bBarMark.Spacing/12, 2));
					sz = dc.MeasureString(lab, fntSmall);
					// Here textPos is the upper end of the count label on screen (center minus
					// half its width). The far offset label must stay below it.
					textPos = pt.Y - (int) (ScaleFactor*heightContent/2) - (int) (sz.Width/2);

					// The far offset is Length minus the last bar position: 40 − 24 = 16 in the
					// example.
					lab = dimConvert.dFtInMstr(heightContent - StartPos, 2);
					sz = dc.MeasureString(lab, fntSmall);
					start.X = pt.X - 30;
					start.Y = pt.Y - (int) (ScaleFactor*heightContent) + (int) (ScaleFactor*(heightContent - StartPos)/2) +
					          (int) (sz.Width/2);
					// If the far label's lower end reaches or passes the count label's upper end,
					// the far label is moved up so that it ends 5 pixels above.
					if (start.Y >= textPos)
						start.Y = textPos - 5;
					dc.TranslateTransform(start.X, start.Y);
					dc.RotateTransform(270);
					dc.DrawString(lab, fntSmall, brSolid, 0, 0);
					dc.RotateTransform(-270);
					dc.TranslateTransform((0 - start.X), (0 - start.Y));
					if (m_oCulvertData.NumberOfBoxes == 1 && bBarMark.Shape != BarShapeTypes.UShaped)
					{
						start.X = pt.X + (int) (ScaleFactor*widthContent) + 18;
						start.Y = pt.Y - (int) (ScaleFactor*heightContent) + (int) (ScaleFactor*(heightContent - StartPos)/2) +
						          (int) (sz.Width/2);
						if (start.Y >= textPos)
							start.Y = textPos - 5;
						dc.TranslateTransform(start.X, start.Y);
						dc.RotateTransform(270);
						dc.DrawString(lab, fntSmall, brSolid, 0, 0);
						dc.RotateTransform(-270);
						dc.TranslateTransform((0 - start.X), (0 - start.Y));
					}
					// The count label, "<count> <mark> Bars @ <spacing>", is drawn last, centered
					// on the length 30 pixels left of the outline. It is mirrored 18 pixels right
					// of the outline under the same single-box, non-U condition.
					lab = string.Format("{0:D} {1} Bars @ {2}", barCount, bBarMark.Mark, dimConvert.dFtInMstr(bBarMark.Spacing/12, 2));
					sz = dc.MeasureString(lab, fntSmall);
					start.X = pt.X - 30;
					start.Y = pt.Y - (int) (ScaleFactor*heightContent/2) + (int) (sz.Width/2);
					dc.TranslateTransform(start.X, start.Y);
					dc.RotateTransform(270);
					dc.DrawString(lab, fntSmall, brSolid, 0, 0);
					dc.RotateTransform(-270);
					dc.TranslateTransform((0 - start.X), (0 - start.Y));
					if (m_oCulvertData.NumberOfBoxes == 1 && bBarMark.Shape != BarShapeTypes.UShaped)
					{
						start.X = pt.X + (int) (ScaleFactor*widthContent) + 18;
						start.Y = pt.Y - (int) (ScaleFactor*heightContent/2) + (int) (sz.Width/2);
						dc.TranslateTransform(start.X, start.Y);
						dc.RotateTransform(270);
						dc.DrawString(lab, fntSmall, brSolid, 0, 0);
						dc.RotateTransform(-270);
						dc.TranslateTransform((0 - start.X), (0 - start.Y));
					}
				}
			}
		}

		/// <summary>
		/// Draws the BottomSlabOutsideFace mark in the same one-box frame used by the corner views
		/// (same title placement, margins, scale rule, outline and face lines). Every one of
		/// Quantity bars is drawn as a straight line spaced along the length, and each bar is
		/// centered across the culvert width. A left dimension chain and a rotated count label
		/// finish the view. Nothing beyond the frame appears unless the mark exists with at least
		/// one bar.
		/// </summary>
		private void DrawBottomSlabExteriorReinfView(Graphics dc, Rectangle rectBottomSlabExtReinf, bool IsPrinting)
		{
			int ft;
			if (m_oCulvertData.Units != UnitTypes.US)
				ft = 0;
			else
				ft = 1;
			// Dimension strings use the US formatter only when the project units are UnitTypes.US.
			var dimConvert = new Converter(ft == 1);

			var sz = new SizeF(0, 0);
			var pt = new Point(0, 0);
			var start = new Point(0, 0);
			var end = new Point(0, 0);

			var fntNormal = new Font("Arial", 9, FontStyle.Regular);
			Brush brSolid = Brushes.Black;

			float cht, leftMarg, rightMarg, TopMarg, BottomMarg, widthContent;
			// The thicknesses are scaled by 1/12 so they combine with ClearSpan and Length in the
			// width and scale calculations below.
			var tWid = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcExtThick/12;
			var iWid = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcIntThick/12;
			var cntBox = new Rectangle();
			Brush bkgndBrush;
			var penDash = new Pen(Color.Black);
			penDash.DashStyle = DashStyle.Dash;
			var penSolid = new Pen(Color.Black);
			int ii;
			bool fnd;
			var bBarMark = new CBarMark();
			int CoverPix;
			float labelLength, StartPos;
			var penBlue = new Pen(Color.Black);
			string lab;
			var fntSmall = new Font("Arial", 7, FontStyle.Regular);
			var penThinBlue = new Pen(Color.Blue);
			int textPos;

			// The printing flag switches the fill from light gray to white and thickens the
			// outline and dashed pens.
			if (IsPrinting)
			{
				bkgndBrush = Brushes.White;
				penSolid.Width = 1.5f;
				penDash.Width = 1.5f;
			}
			else
				bkgndBrush = Brushes.LightGray;
				
			// The title is centered at the bottom of the rectangle; its measured height also sets
			// cht below.
			sz = dc.MeasureString("Bottom Slab Ext. Reinf.", fntNormal);
			pt.X = rectBottomSlabExtReinf.Left + (int) ((rectBottomSlabExtReinf.Width - sz.Width)/2);
			pt.Y = (int) (rectBottomSlabExtReinf.Bottom - sz.Height - 2);
			dc.DrawString("Bottom Slab Ext. Reinf.", fntNormal, brSolid, pt.X, pt.Y);

			//top,bottom,left and right margins
			cht = 1.5f*sz.Height + 40; //b/c of title
			// These margins match the corner views, so the bottom slab pages line up with the top
			// slab pages when printed side by side.
			leftMarg = 40;
			rightMarg = 40;
			TopMarg = 40;
			BottomMarg = 40;


			//figure up the width
			if (m_oCulvertData.NumberOfBoxes == 1)
				widthContent = m_oCulvertData.ClearSpan + 2*tWid;
			else
				widthContent = m_oCulvertData.ClearSpan + tWid + iWid;

			//figure up the height
			var heightContent = m_oCulvertData.Length;

			//now determine the proportionality, width or height 
			//we base it off...
			var widthProp = Math.Abs((rectBottomSlabExtReinf.Width - rightMarg - leftMarg)/widthContent);
			// The smaller ratio wins, as in the other slab views, so neither the one-box width nor
			// the culvert length overflows the rectangle.
			var heightProp = Math.Abs((rectBottomSlabExtReinf.Height - TopMarg - cht)/heightContent);
			float ScaleFactor;
			if (widthProp < heightProp)
				ScaleFactor = widthProp;
			else
				ScaleFactor = heightProp;

			//initial offset
			pt.X = (int) (rectBottomSlabExtReinf.Width/2 - ScaleFactor*widthContent/2) + rectBottomSlabExtReinf.Left;
			// pt is the bottom-left of the centered outline; bar positions count upward from pt.Y
			// along the length.
			pt.Y = rectBottomSlabExtReinf.Top + (int) (rectBottomSlabExtReinf.Height/2 + ScaleFactor*heightContent/2);

			// One box is a plain rectangle; with several boxes the broken-edge outline shows a
			// single box.
			if (m_oCulvertData.NumberOfBoxes == 1)
			{
				cntBox.X = pt.X;
				cntBox.Y = pt.Y - (int) (ScaleFactor*m_oCulvertData.Length);
				cntBox.Width = (int) (ScaleFactor*widthContent);
				cntBox.Height = (int) (ScaleFactor*m_oCulvertData.Length);
				dc.FillRectangle(bkgndBrush, cntBox);
				dc.DrawRectangle(penSolid, cntBox);
			}
			else
			{
				var triVertices = new Point[11];

				start.X = pt.X;
				start.Y = pt.Y;
				triVertices[0] = start;
				start.Y = pt.Y - (int) (ScaleFactor*m_oCulvertData.Length);
				triVertices[1] = start;
				start.X = pt.X + (int) (ScaleFactor*widthContent) + 5;
				triVertices[2] = start;
				start.Y = start.Y - 15;
				triVertices[3] = start;
				start.Y = pt.Y - (int) (ScaleFactor*heightContent/2) - 8;
				triVertices[4] = start;
				start.X = start.X - 5;
				start.Y = start.Y + 5;
				triVertices[5] = start;
				start.X = start.X + 10;
				start.Y = start.Y + 6;
				triVertices[6] = start;
				start.X = start.X - 5;
				start.Y = start.Y + 5;
				triVertices[7] = start;
				start.Y = pt.Y + 15;
				triVertices[8] = start;
				start.Y = pt.Y;
				triVertices[9] = start;
				start.X = pt.X;
				start.Y = pt.Y;
				triVertices[10] = start;

				dc.FillPolygon(bkgndBrush, triVertices);
				dc.DrawPolygon(penSolid, triVertices);
			}
			//draw the center line of the exterior wall
			start.X = pt.X + (int) (ScaleFactor*tWid);
			start.Y = pt.Y;
			end.X = start.X;
			end.Y = start.Y - (int) (ScaleFactor*m_oCulvertData.Length);
			dc.DrawLine(penDash, start, end);

			//draw the center line of the interior wall
			start.X = start.X + (int) (ScaleFactor*m_oCulvertData.ClearSpan);
			end.X = start.X;
			dc.DrawLine(penDash, start, end);

			// Bottom slab ext. reinf*********************************************************************************
			// ext. reinf bars outside invent dim.
			fnd = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.BottomSlabOutsideFace, ref bBarMark);
			if (fnd)
			{
				if (bBarMark.Quantity > 0)
				{
					// CoverPix is the left offset that centers a bar of Length across the width:
					// widthContent/2 minus half the bar length. Example: width 11.5 with a bar
					// Length of 120 (10 after /12) gives 5.75 − 5 = 0.75, times the scale. With
					// several boxes the center is taken over the full culvert width (two exterior
					// walls, every span, every interior wall), so the bar starts further right.
					if (m_oCulvertData.NumberOfBoxes == 1)
						CoverPix =
							(int) (ScaleFactor*(widthContent/2 - bBarMark.Length/24));
					else
						CoverPix =
							(int)
							(ScaleFactor*((2*tWid + m_oCulvertData.ClearSpan*m_oCulvertData.NumberOfBoxes +
							               iWid*(m_oCulvertData.NumberOfBoxes - 1))/2 - bBarMark.Length/24));

					//figure up the labelLength...
					labelLength = (bBarMark.Quantity - 1)*bBarMark.Spacing/12;
					// All Quantity bars are placed along the length here, centered. Example: 21
					// bars at Spacing 18 over Length 40 span (21 − 1) × 18/12 = 30, starting at 20
					// − 15 = 5.
					StartPos = (float) heightContent/2 - labelLength/2;
					//draw the lead in line...
					start.X = pt.X - 15;
					end.X = pt.X - 5;
					start.Y = pt.Y;
					end.Y = pt.Y;
					// The lead tick at the near end, a tick at the first bar and the vertical line
					// between them form the first offset dimension on the left.
					dc.DrawLine(penBlue, start, end);

					//draw the first one
					start.X = pt.X - 15;
					end.X = pt.X - 5;
					start.Y = pt.Y - (int) (ScaleFactor*StartPos);
					end.Y = pt.Y - (int) (ScaleFactor*StartPos);
					dc.DrawLine(penBlue, start, end);
					//perp line
					start.X = pt.X - 10;
					end.X = pt.X - 10;
					start.Y = pt.Y;
					end.Y = pt.Y - (int) (ScaleFactor*StartPos);
					dc.DrawLine(penBlue, start, end);
					//build the string label...
					lab = string.Format("{0:D} {1} Bars @ {2}", bBarMark.Quantity/2, bBarMark.Mark,
						dimConvert.dFtInMstr(bBarMark.Spacing/12, 2));
					// This string, built with Quantity/2, is only measured to set textPos. The
					// count label finally drawn on the view uses the full Quantity.
					sz = dc.MeasureString(lab, fntSmall);
					textPos = pt.Y - (int) (ScaleFactor*heightContent/2) + (int) (sz.Width/2);
					//build the string labeloff
					lab = dimConvert.dFtInMstr(StartPos, 2);
					// The first offset label shows StartPos and is pushed 5 pixels below the count
					// label if the two would overlap.
					sz = dc.MeasureString(lab, fntSmall);
					start.X = pt.X - 30;
					start.Y = pt.Y - (int) (ScaleFactor*StartPos/2) + (int) (sz.Width/2);
					if (start.Y - (int) sz.Width <= textPos)
						start.Y = textPos + (int) sz.Width + 5;
					dc.TranslateTransform(start.X, start.Y);
					dc.RotateTransform(270);
					dc.DrawString(lab, fntSmall, brSolid, 0, 0);
					dc.RotateTransform(-270);
					dc.TranslateTransform((0 - start.X), (0 - start.Y));


					//draw the reinforcing....
					start.X = pt.X - 10;
					start.Y = pt.Y - (int) (ScaleFactor*StartPos);
					// With one box each bar is drawn Length long starting CoverPix from the left
					// edge. With several boxes it runs from CoverPix to the right edge of this
					// one-box view.
					for (ii = 0; ii < bBarMark.Quantity; ii++)
					{
						if (m_oCulvertData.NumberOfBoxes == 1)
							dc.DrawLine(penThinBlue, pt.X + CoverPix, pt.Y - (int) (ScaleFactor*StartPos),
								pt.X + CoverPix + (int) (ScaleFactor*bBarMark.Length/12),
								pt.Y - (int) (ScaleFactor*StartPos));
						else
							dc.DrawLine(penThinBlue, pt.X + CoverPix, pt.Y - (int) (ScaleFactor*StartPos),
								pt.X + (int) (ScaleFactor*widthContent), pt.Y - (int) (ScaleFactor*StartPos));
						StartPos = StartPos + bBarMark.Spacing/12;
					}
					// The loop overshoots by one spacing; subtracting it makes StartPos the last
					// bar. In the 21-bar example that is 35, leaving 5 to the far end.
					StartPos = StartPos - bBarMark.Spacing/12;

					end.X = pt.X - 10;
					end.Y = pt.Y - (int) (ScaleFactor*StartPos);
					// start still holds the first bar position, 10 pixels left of the outline, so
					// this line spans from the first bar to the last.
					dc.DrawLine(penBlue, start, end);

					//draw the guide line to it...
					dc.DrawLine(penBlue, pt.X - 15, end.Y, pt.X - 5, end.Y);
					// Ticks at the far end and at the last bar, joined by a line, form the
					// remaining-distance dimension.
					dc.DrawLine(penBlue, pt.X - 15, pt.Y - (int) (ScaleFactor*heightContent), pt.X - 5,
						pt.Y - (int) (ScaleFactor*heightContent));
					dc.DrawLine(penBlue, pt.X - 10, end.Y, pt.X - 10, pt.Y - (int) (ScaleFactor*heightContent));


					//build the string labeloff
					lab = string.Format("{0:D} {1} Bars @ {2}", bBarMark.Quantity/2, bBarMark.Mark,
						dimConvert.dFtInMstr(bBarMark.Spacing/12, 2));
					sz = dc.MeasureString(lab, fntSmall);
					// textPos now marks the count label's upper end, the limit for the far offset
					// label.
					textPos = pt.Y - (int) (ScaleFactor*heightContent/2) - (int) (sz.Width/2);

					// The far offset label shows Length minus the last bar position, and is lifted
					// to 5 pixels above the count label if they would overlap.
					lab = dimConvert.dFtInMstr(heightContent - StartPos, 2);
					sz = dc.MeasureString(lab, fntSmall);
					start.X = pt.X - 30;
					start.Y = pt.Y - (int) (ScaleFactor*heightContent) + (int) (ScaleFactor*(heightContent - StartPos)/2) +
					          (int) (sz.Width/2);
					if (start.Y >= textPos)
						start.Y = textPos - 5;
					dc.TranslateTransform(start.X, start.Y);
					dc.RotateTransform(270);
					dc.DrawString(lab, fntSmall, brSolid, 0, 0);
					dc.RotateTransform(-270);
					dc.TranslateTransform((0 - start.X), (0 - start.Y));

					// The centered count label shows the full Quantity, the mark name and the
					// spacing converted with Spacing/12.
					lab = string.Format("{0:D} {1} Bars @ {2}", bBarMark.Quantity, bBarMark.Mark,
						dimConvert.dFtInMstr(bBarMark.Spacing/12, 2));
					sz = dc.MeasureString(lab, fntSmall);
					start.X = pt.X - 30;
					start.Y = pt.Y - (int) (ScaleFactor*heightContent/2) + (int) (sz.Width/2);
					dc.TranslateTransform(start.X, start.Y);
					dc.RotateTransform(270);
					dc.DrawString(lab, fntSmall, brSolid, 0, 0);
					dc.RotateTransform(-270);
					dc.TranslateTransform((0 - start.X), (0 - start.Y));
				}
			}
		}

		/// <summary>
		/// Draws the BottomSlabInsideFace mark in the one-box frame, with the same layout as the
		/// outside-face view. All Quantity bars are centered along the length, and each bar is
		/// centered across the width (taken over the full culvert width with several boxes). A left
		/// dimension chain and a rotated count label complete it. Nothing beyond the frame appears
		/// unless the mark exists with at least one bar.
		/// </summary>
		private void DrawBottomSlabInteriorReinfView(Graphics dc, Rectangle rectBottomSlabIntReinf, bool IsPrinting)
		{
			int ft;
			if (m_oCulvertData.Units != UnitTypes.US)
				ft = 0;
			else
				ft = 1;
			var dimConvert = new Converter(ft == 1);

			var sz = new SizeF(0, 0);
			var pt = new Point(0, 0);
			var start = new Point(0, 0);
			var end = new Point(0, 0);

			var fntNormal = new Font("Arial", 9, FontStyle.Regular);
			Brush brSolid = Brushes.Black;

			float cht, leftMarg, rightMarg, TopMarg, BottomMarg, widthContent;
			// As in the sibling views, thickness/12 puts the walls in the same unit as spans and
			// lengths.
			var tWid = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcExtThick/12;
			var iWid = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcIntThick/12;
			var cntBox = new Rectangle();
			Brush bkgndBrush;
			var penDash = new Pen(Color.Black);
			penDash.DashStyle = DashStyle.Dash;
			var penSolid = new Pen(Color.Black);
			int ii;
			bool fnd;
			var bBarMark = new CBarMark();
			int CoverPix;
			float labelLength, StartPos;
			var penBlue = new Pen(Color.Black);
			string lab;
			var fntSmall = new Font("Arial", 7, FontStyle.Regular);
			var penThinBlue = new Pen(Color.Blue);
			int textPos;
			// Printing uses a white fill and 1.5-wide outline and dashed pens; the screen uses
			// light gray.
			if (IsPrinting)
			{
				bkgndBrush = Brushes.White;
				penSolid.Width = 1.5f;
				penDash.Width = 1.5f;
			}
			else
				bkgndBrush = Brushes.LightGray;

			// The title is centered at the bottom of the rectangle; its height feeds the allowance
			// cht.
			sz = dc.MeasureString("Bottom Slab Int. Reinf.", fntNormal);
			pt.X = rectBottomSlabIntReinf.Left + (int) ((rectBottomSlabIntReinf.Width - sz.Width)/2);
			pt.Y = (int) (rectBottomSlabIntReinf.Bottom - sz.Height - 2);
			dc.DrawString("Bottom Slab Int. Reinf.", fntNormal, brSolid, pt.X, pt.Y);

			//top,bottom,left and right margins
			cht = 1.5f*sz.Height + 40; //b/c of title
			leftMarg = 40;
			rightMarg = 40;
			TopMarg = 40;
			BottomMarg = 40;


			//figure up the width
			if (m_oCulvertData.NumberOfBoxes == 1)
				widthContent = m_oCulvertData.ClearSpan + 2*tWid;
			else
				widthContent = m_oCulvertData.ClearSpan + tWid + iWid;

			//figure up the height
			var heightContent = m_oCulvertData.Length;

			//now determine the proportionality, width or height 
			//we base it off...
			var widthProp = Math.Abs((rectBottomSlabIntReinf.Width - rightMarg - leftMarg)/widthContent);
			// ScaleFactor is the smaller of the width and length ratios, so the one-box outline
			// fits the rectangle both ways.
			var heightProp = Math.Abs((rectBottomSlabIntReinf.Height - TopMarg - cht)/heightContent);
			float ScaleFactor;
			if (widthProp < heightProp)
				ScaleFactor = widthProp;
			else
				ScaleFactor = heightProp;

			//initial offset
			pt.X = (int) (rectBottomSlabIntReinf.Width/2 - ScaleFactor*widthContent/2) + rectBottomSlabIntReinf.Left;
			// pt, the bottom-left corner of the centered outline, is the origin for every point
			// that follows.
			pt.Y = rectBottomSlabIntReinf.Top + (int) (rectBottomSlabIntReinf.Height/2 + ScaleFactor*heightContent/2);

			// One box is drawn as a rectangle. Several boxes use the 11-point outline with its
			// extended, jogged right edge.
			if (m_oCulvertData.NumberOfBoxes == 1)
			{
				cntBox.X = pt.X;
				cntBox.Y = pt.Y - (int) (ScaleFactor*m_oCulvertData.Length);
				cntBox.Width = (int) (ScaleFactor*widthContent);
				cntBox.Height = (int) (ScaleFactor*m_oCulvertData.Length);
				dc.FillRectangle(bkgndBrush, cntBox);
				dc.DrawRectangle(penSolid, cntBox);
			}
			else
			{
				var triVertices = new Point[11];

				start.X = pt.X;
				start.Y = pt.Y;
				triVertices[0] = start;
				start.Y = pt.Y - (int) (ScaleFactor*m_oCulvertData.Length);
				triVertices[1] = start;
				start.X = pt.X + (int) (ScaleFactor*widthContent) + 5;
				triVertices[2] = start;
				start.Y = start.Y - 15;
				triVertices[3] = start;
				start.Y = pt.Y - (int) (ScaleFactor*heightContent/2) - 8;
				triVertices[4] = start;
				start.X = start.X - 5;
				start.Y = start.Y + 5;
				triVertices[5] = start;
				start.X = start.X + 10;
				start.Y = start.Y + 6;
				triVertices[6] = start;
				start.X = start.X - 5;
				start.Y = start.Y + 5;
				triVertices[7] = start;
				start.Y = pt.Y + 15;
				triVertices[8] = start;
				start.Y = pt.Y;
				triVertices[9] = start;
				start.X = pt.X;
				start.Y = pt.Y;
				triVertices[10] = start;

				dc.FillPolygon(bkgndBrush, triVertices);
				dc.DrawPolygon(penSolid, triVertices);
			}

			//draw the center line of the exterior wall
			start.X = pt.X + (int) (ScaleFactor*tWid);
			// Face lines are dashed: one tWid in from the left, the second one ClearSpan further
			// right.
			start.Y = pt.Y;
			end.X = start.X;
			end.Y = start.Y - (int) (ScaleFactor*m_oCulvertData.Length);
			dc.DrawLine(penDash, start, end);

			//draw the center line of the interior wall
			start.X = start.X + (int) (ScaleFactor*m_oCulvertData.ClearSpan);
			end.X = start.X;
			dc.DrawLine(penDash, start, end);

			// Bottom slab int. reinf*********************************************************************************
			// int. reinf bars outside invent dim.
			fnd = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.BottomSlabInsideFace, ref bBarMark);
			if (fnd)
			{
				if (bBarMark.Quantity > 0)
				{
					//figure up the labelLength...
					labelLength = (bBarMark.Quantity - 1)*bBarMark.Spacing/12;
					// StartPos centers the run of Quantity bars on the length, e.g. 11 bars at
					// Spacing 12 over Length 30 start at 15 − 5 = 10. CoverPix is computed next;
					// neither value depends on the other, so their order is free.
					StartPos = (float) heightContent/2 - labelLength/2;
					// CoverPix centers a bar of Length across the width, over one box for a single
					// box or over the whole culvert for several boxes.
					if (m_oCulvertData.NumberOfBoxes == 1)
						CoverPix =
							(int) (ScaleFactor*(widthContent/2 - bBarMark.Length/24));
					else
						CoverPix =
							(int)
							(ScaleFactor*((2*tWid + m_oCulvertData.ClearSpan*m_oCulvertData.NumberOfBoxes +
							               iWid*(m_oCulvertData.NumberOfBoxes - 1))/2 - bBarMark.Length/24));

					//draw the lead in line...
					start.X = pt.X - 15;
					end.X = pt.X - 5;
					start.Y = pt.Y;
					end.Y = pt.Y;
					// The left dimension begins with ticks at the near end and at the first bar
					// and the vertical line between them.
					dc.DrawLine(penBlue, start, end);

					//draw the first one
					start.X = pt.X - 15;
					end.X = pt.X - 5;
					start.Y = pt.Y - (int) (ScaleFactor*StartPos);
					end.Y = pt.Y - (int) (ScaleFactor*StartPos);
					dc.DrawLine(penBlue, start, end);
					//perp line
					start.X = pt.X - 10;
					end.X = pt.X - 10;
					start.Y = pt.Y;
					end.Y = pt.Y - (int) (ScaleFactor*StartPos);
					dc.DrawLine(penBlue, start, end);
					//build the string label...
					lab = string.Format("{0:D} {1} Bars @ {2}", bBarMark.Quantity/2, bBarMark.Mark,
						dimConvert.dFtInMstr(bBarMark.Spacing/12, 2));
					// The Quantity/2 string is measured only to place textPos for the collision
					// test; the drawn count label uses the full Quantity.
					sz = dc.MeasureString(lab, fntSmall);
					textPos = pt.Y - (int) (ScaleFactor*heightContent/2) + (int) (sz.Width/2);
					//build the string labeloff
					lab = dimConvert.dFtInMstr(StartPos, 2);
					sz = dc.MeasureString(lab, fntSmall);
					start.X = pt.X - 30;
					start.Y = pt.Y - (int) (ScaleFactor*StartPos/2) + (int) (sz.Width/2);
					// If the first offset label would reach the count label, it is moved to start
					// 5 pixels below it.
					if (start.Y - (int) sz.Width <= textPos)
						start.Y = textPos + (int) sz.Width + 5;
					dc.TranslateTransform(start.X, start.Y);
					dc.RotateTransform(270);
					dc.DrawString(lab, fntSmall, brSolid, 0, 0);
					dc.RotateTransform(-270);
					dc.TranslateTransform((0 - start.X), (0 - start.Y));


					//draw the reinforcing....
					start.X = pt.X - 10;
					start.Y = pt.Y - (int) (ScaleFactor*StartPos);
					// Every bar is drawn at its StartPos: Length long from CoverPix for one box,
					// or from CoverPix to the right edge for several boxes, then StartPos moves on
					// by one spacing.
					for (ii = 0; ii < bBarMark.Quantity; ii++)
					{
						if (m_oCulvertData.NumberOfBoxes == 1)
							dc.DrawLine(penThinBlue, pt.X + CoverPix, pt.Y - (int) (ScaleFactor*StartPos),
								pt.X + CoverPix + (int) (ScaleFactor*bBarMark.Length/12),
								pt.Y - (int) (ScaleFactor*StartPos));
						else
							dc.DrawLine(penThinBlue, pt.X + CoverPix, pt.Y - (int) (ScaleFactor*StartPos),
								pt.X + (int) (ScaleFactor*widthContent), pt.Y - (int) (ScaleFactor*StartPos));
						StartPos = StartPos + bBarMark.Spacing/12;
					}
					// StartPos is pulled back by one spacing to the last bar drawn: 20 in the
					// 11-bar example, leaving 10 to the far end.
					StartPos = StartPos - bBarMark.Spacing/12;

					end.X = pt.X - 10;
					end.Y = pt.Y - (int) (ScaleFactor*StartPos);
					// This line runs from the first bar to the last, 10 pixels left of the
					// outline, followed by ticks and a line up to the far end.
					dc.DrawLine(penBlue, start, end);

					//draw the guide line to it...
					dc.DrawLine(penBlue, pt.X - 15, end.Y, pt.X - 5, end.Y);
					dc.DrawLine(penBlue, pt.X - 15, pt.Y - (int) (ScaleFactor*heightContent), pt.X - 5,
						pt.Y - (int) (ScaleFactor*heightContent));
					dc.DrawLine(penBlue, pt.X - 10, end.Y, pt.X - 10, pt.Y - (int) (ScaleFactor*heightContent));

					//build the string labeloff
					lab = string.Format("{0:D} {1} Bars @ {2}", bBarMark.Quantity/2, bBarMark.Mark,
						dimConvert.dFtInMstr(bBarMark.Spacing/12, 2));
					sz = dc.MeasureString(lab, fntSmall);
					// textPos now marks the upper end of the count label.
					textPos = pt.Y - (int) (ScaleFactor*heightContent/2) - (int) (sz.Width/2);
					// The far offset label shows Length minus the last bar position, and is moved
					// 5 pixels above the count label if they would meet.
					lab = dimConvert.dFtInMstr(heightContent - StartPos, 2);
					sz = dc.MeasureString(lab, fntSmall);
					start.X = pt.X - 30;
					start.Y = pt.Y - (int) (ScaleFactor*heightContent) + (int) (ScaleFactor*(heightContent - StartPos)/2) +
					          (int) (sz.Width/2);
					if (start.Y >= textPos)
						start.Y = textPos - 5;
					dc.TranslateTransform(start.X, start.Y);
					dc.RotateTransform(270);
					dc.DrawString(lab, fntSmall, brSolid, 0, 0);
					dc.RotateTransform(-270);
					dc.TranslateTransform((0 - start.X), (0 - start.Y));
					// The count label with the full Quantity is drawn last, centered on the
					// length, 30 pixels left of the outline.
					lab = string.Format("{0:D} {1} Bars @ {2}", bBarMark.Quantity, bBarMark.Mark, dimConvert.dFtInMstr(bBarMark.Spacing / 12, 2));
					sz = dc.MeasureString(lab, fntSmall);
					start.X = pt.X - 30;
					start.Y = pt.Y - (int) (ScaleFactor*heightContent/2) + (int) (sz.Width/2);
					dc.TranslateTransform(start.X, start.Y);
					dc.RotateTransform(270);
					dc.DrawString(lab, fntSmall, brSolid, 0, 0);
					dc.RotateTransform(-270);
					dc.TranslateTransform((0 - start.X), (0 - start.Y));
				}
			}
		}

		/// <summary>
		/// Draws the full-width outline along the culvert length. It is a four-sided skewed shape
		/// when a cast-in-place culvert has an end angle other than 90, and a rectangle otherwise,
		/// with the two wall-face lines of every box. Only the rectangle case adds Length and width
		/// dimensions. The title reads "Plan View", or "Typical Section" for a VerticalBox design;
		/// DrawSectionView swaps the same two titles the other way.
		/// </summary>
		private
			void
			DrawPlanView(Graphics dc, Rectangle rectPlanView, bool IsPrinting)
		{
			int ft;
			if (m_oCulvertData.Units != UnitTypes.US)
				ft = 0;
			else
				ft = 1;
			// Dimension text is formatted in the US style only for UnitTypes.US.
			var dimConvert = new Converter(ft == 1);

			// In this view penSolid is gray and frames the rectangle, penDash is a plain solid
			// black pen for dimensions, penSld is the dashed pen for wall faces, and penS draws
			// the outline.
			var penSolid = new Pen(Color.Gray);
			var penDash = new Pen(Color.Black);

			var sz = new SizeF(0, 0);
			var fntNormal = new Font("Arial", 9, FontStyle.Regular);

			var fntSmall = new Font("Arial", 7, FontStyle.Regular);
			var pt = new Point(0, 0);
			var start = new Point(0, 0);
			var end = new Point(0, 0);
			Brush brSolid = Brushes.Black;
			float cht, leftMarg, rightMarg, TopMarg, BottomMarg, widthContent;
			var tWid = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcExtThick/12;
			var iWid = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcIntThick/12;
			float heightContent, widthProp, heightProp;
			float ScaleFactor;
			string lab;
			Brush bkgndBrush;
			var cntBox = new Rectangle();
			var penSld = new Pen(Color.Black);
			penSld.DashStyle = DashStyle.Dash;
			var penS = new Pen(Color.Black);
			int ii;
			// Printing switches to a white fill and 1.5-wide outline and face pens.
			if (IsPrinting)
			{
				bkgndBrush = Brushes.White;
				penS.Width = 1.5f;
				penSld.Width = 1.5f;
			}
			else
				bkgndBrush = Brushes.LightGray;

			// The whole target rectangle is framed in gray before anything else is drawn.
			dc.DrawRectangle(penSolid, rectPlanView);
			// The title is centered along the bottom of the rectangle; its height feeds cht.
			if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.VerticalBox)
			{
				sz = dc.MeasureString("Plan View", fntNormal);
				pt.X = rectPlanView.Left + (int) ((rectPlanView.Width - sz.Width)/2);
				pt.Y = (int) (rectPlanView.Bottom - sz.Height - 2);
				dc.DrawString("Plan View", fntNormal, brSolid, pt);
			}
			else
			{
				sz = dc.MeasureString("Typical Section", fntNormal);
				pt.X = rectPlanView.Left + (int) ((rectPlanView.Width - sz.Width)/2);
				pt.Y = (int) (rectPlanView.Bottom - sz.Height - 2);
				dc.DrawString("Typical Section", fntNormal, brSolid, pt);
			}

			//top,bottom,left and right margins
			cht = 1.5f*sz.Height + 20; //b/c of title
			// Margins are 10 except on the right, where 30 leaves room for the Length dimension;
			// cht keeps room for the title plus 20.
			TopMarg = 10;
			BottomMarg = 10;
			leftMarg = 10;
			rightMarg = 30;


			//figure up the width
			widthContent = m_oCulvertData.NumberOfBoxes*m_oCulvertData.ClearSpan + (m_oCulvertData.NumberOfBoxes - 1)*iWid + 2*tWid;

			//figure up the height
			heightContent = m_oCulvertData.Length;

			// widthContent is the full width: every span, the interior walls between them and two
			// exterior walls. Three spans of 10 with 0.75 walls give 30 + 1.5 + 1.5 = 33. For a
			// skewed cast-in-place culvert, heightContent grows by widthContent/2 times the cosine
			// of each end's skew, so the slanted ends fit inside the rectangle.
			if (m_oCulvertData.CulvertType == CulvertTypes.CastInPlace &&
			    !(m_oCulvertData.LeftEndSkewAngle == 90 && m_oCulvertData.RightEndSkewAngle == 90))
			{
				// Above 90 degrees the cosine is taken of π minus the angle, which gives the same
				// positive amount as the mirrored angle below 90. 60 and 120 degrees both add 33/2
				// × 0.5 = 8.25 per end.
				if (m_oCulvertData.RightEndSkewAngle > 90)
				{
					heightContent = heightContent +
					                widthContent/2*
					                (float)
					                Math.Cos(Math.PI - (Math.PI/180)*m_oCulvertData.RightEndSkewAngle);
				}
				else if (m_oCulvertData.RightEndSkewAngle < 90)
				{
					heightContent = heightContent +
					                widthContent/2*
					                (float) Math.Cos(m_oCulvertData.RightEndSkewAngle*Math.PI/(double) (180));
				}
				// The left end is treated like the right one. An angle of exactly 90 adds nothing
				// at either end.
				if (m_oCulvertData.LeftEndSkewAngle > 90)
				{
					heightContent = heightContent +
					                widthContent/2*
					                (float)
					                Math.Cos(Math.PI - (Math.PI/180)*m_oCulvertData.LeftEndSkewAngle);
				}
				else if (m_oCulvertData.LeftEndSkewAngle < 90)
				{
					heightContent = heightContent +
					                widthContent/2*
					                (float) Math.Cos(m_oCulvertData.LeftEndSkewAngle*Math.PI/(double) (180));
				}
			}

			//now determine the proportionality, width or height 
			//we base it off...
			widthProp = Math.Abs((rectPlanView.Width - rightMarg - leftMarg)/widthContent);
			// ScaleFactor is the smaller of the two ratios, so both the width and the
			// skew-lengthened height fit.
			heightProp = Math.Abs((rectPlanView.Height - TopMarg - cht)/heightContent);
			if (widthProp < heightProp)
				ScaleFactor = widthProp;
			else
				ScaleFactor = heightProp;

			//initial offset
			pt.X = (int) (rectPlanView.Width/2 - ScaleFactor*widthContent/2) + rectPlanView.Left -
			       (int) ((rightMarg - leftMarg)/2);
			// pt is the bottom-left of the content, centered and then shifted left by half the
			// margin difference (10) and up by half of cht − TopMarg, so the drawing sits in the
			// space the margins and title leave.
			pt.Y = rectPlanView.Top + (int) (rectPlanView.Height/2 + ScaleFactor*heightContent/2) -
			       (int) ((cht - TopMarg)/2);
			// Skewed case: the outline becomes a four-point polygon built step by step from pt,
			// and the wall faces are clipped between its two slanted edges.
			if (m_oCulvertData.CulvertType == CulvertTypes.CastInPlace &&
			    !(m_oCulvertData.LeftEndSkewAngle == 90 && m_oCulvertData.RightEndSkewAngle == 90))
			{
				//skew it...
				var triVertices = new Point[4];

				// Vertex 0 is the left corner at pt, raised by the full width times the cosine of
				// the right skew when that skew is under 90.
				if (m_oCulvertData.RightEndSkewAngle < 90)
					pt.Y = pt.Y -
					       (int)
					       (ScaleFactor*
					        (widthContent*
					         (float) Math.Cos(m_oCulvertData.RightEndSkewAngle*Math.PI/(double) (180))));
				triVertices[0] = pt;
				// Vertex 1 lies ScaleFactor × Length above vertex 0, then moves by half-width
				// cosine offsets for each end: up for a right skew above 90 or a left skew below
				// 90, down in the other two cases.
				pt.Y = pt.Y - (int) (ScaleFactor*m_oCulvertData.Length);
				if (m_oCulvertData.RightEndSkewAngle > 90)
					pt.Y = pt.Y -
					       (int)
					       (ScaleFactor*
					        (widthContent/2*
					         (float)
					         Math.Cos(Math.PI - (Math.PI/180)*m_oCulvertData.RightEndSkewAngle)));
				else if (m_oCulvertData.RightEndSkewAngle < 90)
					pt.Y = pt.Y +
					       (int)
					       (ScaleFactor*
					        (widthContent/2*
					         (float) Math.Cos(m_oCulvertData.RightEndSkewAngle*Math.PI/(double) (180))));
				if (m_oCulvertData.LeftEndSkewAngle > 90)
					pt.Y = pt.Y +
					       (int)
					       (ScaleFactor*
					        (widthContent/2*
					         (float)
					         Math.Cos(Math.PI - (Math.PI/180)*m_oCulvertData.LeftEndSkewAngle)));
				else if (m_oCulvertData.LeftEndSkewAngle < 90)
					pt.Y = pt.Y -
					       (int)
					       (ScaleFactor*
					        (widthContent/2*
					         (float) Math.Cos(m_oCulvertData.LeftEndSkewAngle*Math.PI/(double) (180))));
				// Vertex 2 is the full width to the right of vertex 1, raised by the full width
				// times the left skew's cosine above 90, or lowered by it below 90. Sin(π/2 − θ)
				// equals cos θ.
				triVertices[1] = pt;
				start.X = pt.X;
				start.Y = pt.Y;
				start.X = start.X + (int) (ScaleFactor*widthContent);
				if (m_oCulvertData.LeftEndSkewAngle > 90)
					start.Y = start.Y -
					          (int)
					          (ScaleFactor*
					           (widthContent*
					            (float)
					            Math.Cos(Math.PI - m_oCulvertData.LeftEndSkewAngle*Math.PI/(double) (180))));
				else if (m_oCulvertData.LeftEndSkewAngle < 90)
					start.Y = start.Y +
					          (int)
					          (ScaleFactor*
					           (widthContent*
					            (float)
                                Math.Sin(Math.PI/2 - m_oCulvertData.LeftEndSkewAngle*Math.PI/(double) (180))));
                // Vertex 3 is ScaleFactor × Length below vertex 2, moved by the same half-width
                // offsets used for vertex 1.
                triVertices[2] = start;

				// get m and b values for the equation of the line
				// y = mx+b for the lower boundary
				float m, b;
				// m and b describe, in pixel coordinates, the straight line through vertices 1 and
				// 2. A vertical difference under 2 pixels is treated as flat (m = 0) so rounding
				// does not tilt it.
				if ((Math.Abs((int) (start.Y - pt.Y)) < 2))
					m = 0;
				else
					m = ((start.Y - pt.Y)/(float) (start.X - pt.X));
				// With m = 0, b is simply vertex 1's Y, and the clipped face lines all end at that
				// height.
				b = pt.Y - m * pt.X;

				pt.X = start.X;
				pt.Y = start.Y;
				pt.Y = pt.Y + (int) (ScaleFactor*m_oCulvertData.Length);
				if (m_oCulvertData.RightEndSkewAngle > 90)
					pt.Y = pt.Y -
					       (int)
					       (ScaleFactor*
					        (widthContent/2*
					         (float)
					         Math.Cos(Math.PI - (Math.PI/180)*m_oCulvertData.RightEndSkewAngle)));
				else if (m_oCulvertData.RightEndSkewAngle < 90)
					pt.Y = pt.Y +
					       (int)
					       (ScaleFactor*
					        (widthContent/2*
					         (float) Math.Cos(((Math.PI/180)*m_oCulvertData.RightEndSkewAngle))));
				if (m_oCulvertData.LeftEndSkewAngle > 90)
					pt.Y = pt.Y +
					       (int)
					       (ScaleFactor*
					        (widthContent/2*
					         (float)
					         Math.Cos(Math.PI - (Math.PI/180)*m_oCulvertData.LeftEndSkewAngle)));
				else if (m_oCulvertData.LeftEndSkewAngle < 90)
					pt.Y = pt.Y -
					       (int)
					       (ScaleFactor*
					        (widthContent/2*
					         (float) Math.Cos(((Math.PI/180)*m_oCulvertData.LeftEndSkewAngle))));
				triVertices[3] = pt;

				// The polygon is filled with the background brush and then outlined, so the face
				// lines drawn next appear on top of it.
				dc.FillPolygon(bkgndBrush, triVertices);
				dc.DrawPolygon(penS, triVertices);

				// get 'm' and 'b' values for linear equation y = mx + b for upper bondary
				// with a known X value
				start.X = ((int) (rectPlanView.Width/2 - ScaleFactor*widthContent/2) + rectPlanView.Left -
				           (int) ((rightMarg - leftMarg)/2));
				// start is rebuilt as vertex 0 by repeating its formula. pt still holds vertex 3,
				// so mTop and bTop describe the line through vertices 0 and 3.
				start.Y = rectPlanView.Top + (int) (rectPlanView.Height/2 + ScaleFactor*heightContent/2) -
				          (int) ((cht - TopMarg)/2);
				if (m_oCulvertData.RightEndSkewAngle < 90)
					start.Y = start.Y -
					          (int)
					          (ScaleFactor*
					           (widthContent*
					            (float) Math.Cos(m_oCulvertData.RightEndSkewAngle*Math.PI/(double) (180))));
				float mTop, bTop;
				// The same 2-pixel flat rule applies to this second edge.
				if ((Math.Abs((int) (start.Y - pt.Y)) < 2))
					mTop = 0;
				else
					mTop = ((start.Y - pt.Y)/(float) (start.X - pt.X));
				bTop = pt.Y - mTop * pt.X;

				// For each box, two face lines are drawn: at tWid + ii spans + ii interior walls,
				// and one span further. Each runs from the 0–3 edge to the 1–2 edge by evaluating
				// both line equations at that x. Example: tWid 0.75, span 10, iWid 0.75, box index
				// 1: faces at 11.5 and 21.5 units from the left edge.
				for (ii = 0; ii < m_oCulvertData.NumberOfBoxes; ii++)
				{
					start.X = ((int) (rectPlanView.Width/2 - ScaleFactor*widthContent/2) + rectPlanView.Left -
					           (int) ((rightMarg - leftMarg)/2));
					start.X = start.X + (int) (ScaleFactor*(tWid + ii*m_oCulvertData.ClearSpan + ii*iWid));
					// The Y values come from the edge equations, so on a skewed shape each face
					// line ends exactly on the slanted edges.
					start.Y = (int) (mTop*start.X + bTop);
					end.Y = (int) (m * start.X + b);
					end.X = start.X;
					// Inverted_Three_Sided designs draw the face lines solid, every other design
					// dashed.
					if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
						dc.DrawLine(penSld, start, end);
					else
						dc.DrawLine(penS, start, end);
					start.X = start.X + (int) (ScaleFactor*m_oCulvertData.ClearSpan);
					start.Y = (int) (mTop*start.X + bTop);
					end.Y = (int) (m * start.X + b);
					end.X = start.X;
					if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
						dc.DrawLine(penSld, start, end);
					else
						dc.DrawLine(penS, start, end);
				}
			}
			else
			{
				//draw it square...
				var tCube = new Rectangle();

				// Square case: a filled, outlined rectangle ScaleFactor × widthContent wide and
				// ScaleFactor × Length tall.
				tCube.X = pt.X;
				tCube.Y = pt.Y - (int) (ScaleFactor*m_oCulvertData.Length);
				tCube.Width = (int) (ScaleFactor*widthContent);
				tCube.Height = (int) (ScaleFactor*m_oCulvertData.Length);
				dc.FillRectangle(bkgndBrush, tCube);
				dc.DrawRectangle(penS, tCube);
				//draw the exterior lines...
				for (ii = 0; ii < m_oCulvertData.NumberOfBoxes; ii++)
				{
					// Each box gets two full-length face lines at the same x positions as in the
					// skewed case.
					start.X = pt.X;
					start.X = start.X + (int) (ScaleFactor*(tWid + ii*m_oCulvertData.ClearSpan + ii*iWid));
					start.Y = pt.Y;
					end.Y = pt.Y - (int) (ScaleFactor*m_oCulvertData.Length);
					end.X = start.X;
					if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
						dc.DrawLine(penSld, start, end);
					else
						dc.DrawLine(penS, start, end);
					start.X = start.X + (int) (ScaleFactor*m_oCulvertData.ClearSpan);
					end.X = start.X;
					if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
						dc.DrawLine(penSld, start, end);
					else
						dc.DrawLine(penS, start, end);
				}
				//figure up the indent to show the length
				start.X = pt.X + (int) (ScaleFactor*widthContent) + 10;
				// Length dimension, 10 pixels right of the outline: dots at both ends joined by a
				// line, with 10-pixel ticks at each end.
				start.Y = pt.Y;
				dc.FillEllipse(brSolid, start.X - 2, start.Y - 2, 4, 4);
				dc.DrawEllipse(penDash, start.X - 2, start.Y - 2, 4, 4);
				end.X = start.X;
				end.Y = pt.Y - (int) (ScaleFactor*heightContent);
				dc.FillEllipse(brSolid, end.X - 2, end.Y - 2, 4, 4);
				dc.DrawEllipse(penDash, end.X - 2, end.Y - 2, 4, 4);
				dc.DrawLine(penDash, start, end);

				//draw some guide lines...
				start.X = pt.X + (int) (ScaleFactor*widthContent) + 5;
				start.Y = pt.Y - (int) (ScaleFactor*heightContent);
				end.X = start.X + 10;
				end.Y = start.Y;
				dc.DrawLine(penDash, start, end);
				start.Y = pt.Y;
				end.Y = start.Y;
				dc.DrawLine(penDash, start, end);

				//build the string label...
				lab = dimConvert.dFtInMstr(m_oCulvertData.Length, 2);
				// The Length label is rotated to read upward, 14 pixels right of the outline and
				// centered on the length by adding half its width.
				sz = dc.MeasureString(lab, fntSmall);
				start.X = pt.X + (int) (ScaleFactor*widthContent) + 14;
				start.Y = pt.Y - (int) (ScaleFactor*heightContent/2) + (int) (sz.Width/2);
				dc.TranslateTransform(start.X, start.Y);
				dc.RotateTransform(270);
				dc.DrawString(lab, fntSmall, brSolid, 0, 0);
				dc.RotateTransform(-270);
				dc.TranslateTransform((0 - start.X), (0 - start.Y));
				//now the width
				start.X = pt.X;
				// Width dimension, 10 pixels below the outline: dots at both corners, a connecting
				// line, and 10-pixel ticks crossing each end.
				start.Y = pt.Y + 10;
				dc.FillEllipse(brSolid, start.X - 2, start.Y - 2, 4, 4);
				dc.DrawEllipse(penDash, start.X - 2, start.Y - 2, 4, 4);
				end.X = pt.X + (int) (ScaleFactor*widthContent);
				end.Y = start.Y;
				dc.FillEllipse(brSolid, end.X - 2, end.Y - 2, 4, 4);
				dc.DrawEllipse(penDash, end.X - 2, end.Y - 2, 4, 4);
				dc.DrawLine(penDash, start, end);
				dc.DrawLine(penDash, start.X, start.Y - 5, start.X, start.Y + 5);
				dc.DrawLine(penDash, end.X, end.Y - 5, end.X, end.Y + 5);

				//build the string label...
				lab = dimConvert.dFtInMstr(widthContent, 2);
				sz = dc.MeasureString(lab, fntSmall);
				// The width label shows the full widthContent and is centered under the outline,
				// 15 pixels below it.
				start.X = pt.X + (int) (ScaleFactor*widthContent/2) - (int) sz.Width/2;
				start.Y = pt.Y + 15;
				dc.DrawString(lab, fntSmall, brSolid, start);
			}
		}

		/// <summary>
		/// Draws the cross section. It first draws the outline with each opening and its haunches
		/// and any wall joints. For precast and cast-in-place culverts it then draws every bar mark
		/// found, faces A through P: transverse bars as lines, longitudinal bars as small dots.
		/// Height and width dimensions follow. For an Inverted_Three_Sided design without a full
		/// bottom slab the outline is flipped top to bottom, and most later bar and dimension
		/// points are flipped with the same mapping.
		/// </summary>
		private void DrawSectionView(Graphics dc, Rectangle rectSectionView, bool IsPrinting)
		{
			int ft;
			if (m_oCulvertData.Units != UnitTypes.US)
				ft = 0;
			else
				ft = 1;
			// Every dimension label in the section is formatted by this Converter, in the US style
			// for UnitTypes.US.
			var dimConvert = new Converter(ft == 1);

			var penSolid = new Pen(Color.Gray);
			var penBlue = new Pen(Color.Blue);

			var penDash = new Pen(Color.Black);

			var sz = new SizeF(0, 0);
			var fntNormal = new Font("Arial", 9, FontStyle.Regular);
			var fntSmall = new Font("Arial", 7, FontStyle.Regular);
			var pt = new Point(0, 0);
			var start = new Point(0, 0);
			var end = new Point(0, 0);
			Brush brSolid = Brushes.Black;
			Brush brWhite = Brushes.White;
			Brush brBlue = Brushes.Blue;
			float cht, leftMarg, rightMarg, TopMarg, BottomMarg, widthContent;
			// The top and bottom slab thicknesses join the wall thicknesses, all divided by 12 to
			// match ClearSpan and ClearHeight.
			var botWid = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcBotThick/12;
			var topWid = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcTopThick/12;
			var tWid = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcExtThick/12;
			var iWid = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcIntThick/12;
			float heightContent, widthProp, heightProp;
			float ScaleFactor;
			string lab;
			int ii;
			var exteriorHeight = 0;
			// Ylower and Yupper receive the largest and smallest outline Y once an inverted
			// outline is flipped. Otherwise they keep their infinite starting values; every read
			// of them sits inside an Inverted_Three_Sided test.
			double Ylower = Double.NegativeInfinity;
			double Yupper = Double.PositiveInfinity;
			float rebarDiameter;
			Brush bkgndBrush;

			var penS = new Pen(Color.Black);

			var penSld = new Pen(Color.Black);
			penSld.DashStyle = DashStyle.Dash;

			// Printing widens the outline and dashed pens and switches the fill to white.
			if (IsPrinting)
			{
				bkgndBrush = Brushes.White;
				penS.Width = 1.5f;
				penSld.Width = 1.5f;
			}
			else
				bkgndBrush = Brushes.LightGray;

			var bBarMark = new CBarMark();
			var cntBox = new Rectangle();

			// The section frame is drawn in gray around the whole target rectangle.
			dc.DrawRectangle(penSolid, rectSectionView);
			// The titles are the reverse of DrawPlanView: "Plan View" for a VerticalBox design,
			// "Typical Section" otherwise.
			if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.VerticalBox)
			{
				sz = dc.MeasureString("Typical Section", fntNormal);
				pt.X = rectSectionView.Left + (int) ((rectSectionView.Width - sz.Width)/2);
				pt.Y = (int) (rectSectionView.Bottom - sz.Height - 2);
				dc.DrawString("Typical Section", fntNormal, brSolid, pt.X, pt.Y);
			}
			else
			{
				sz = dc.MeasureString("Plan View", fntNormal);
				pt.X = rectSectionView.Left + (int) ((rectSectionView.Width - sz.Width)/2);
				pt.Y = (int) (rectSectionView.Bottom - sz.Height - 2);
				dc.DrawString("Plan View", fntNormal, brSolid, pt);
			}

			//top,bottom,left and right margins
			cht = 1.5f*sz.Height + 30; //b/c of title
			// Margins of 10 on three sides and 30 on the right (for the height dimension), plus
			// cht for the title and 30, limit the drawable area.
			TopMarg = 10;
			BottomMarg = 10;
			leftMarg = 10;
			rightMarg = 30;


			//figure up the width
			widthContent = m_oCulvertData.NumberOfBoxes*m_oCulvertData.ClearSpan + (m_oCulvertData.NumberOfBoxes - 1)*iWid + 2*tWid;

			//figure up the height
			heightContent = m_oCulvertData.ClearHeight + botWid + topWid;

			//now determine the proportionality, width or height 
			//we base it off...
			widthProp = Math.Abs((rectSectionView.Width - rightMarg - leftMarg)/widthContent);
			// heightContent is ClearHeight plus both slab thicknesses, and the smaller ratio sets
			// ScaleFactor. Example: 2 spans of 8, walls 0.75, ClearHeight 6, slabs 0.67 each give
			// width 18.25 and height about 7.33.
			heightProp = Math.Abs((rectSectionView.Height - TopMarg - cht)/heightContent);

			if (widthProp < heightProp)
				ScaleFactor = widthProp;
			else
				ScaleFactor = heightProp;

			//initial offset
			pt.X = (int) (rectSectionView.Width/2 - ScaleFactor*widthContent/2) + rectSectionView.Left -
			       (int) ((rightMarg - leftMarg)/2);
			// pt is the bottom-left of the section, offset like the plan view so the drawing sits
			// clear of the right margin and the title.
			pt.Y = rectSectionView.Top + (int) (rectSectionView.Height/2 + ScaleFactor*heightContent/2) -
			       (int) ((cht - TopMarg)/2);
			// With a full bottom slab, the section is a filled rectangle with each opening cut out
			// as a white 9-point polygon.
			if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
			{
				//draw it square...

				cntBox.X = pt.X;
				cntBox.Y = pt.Y - (int) (ScaleFactor*heightContent);
				cntBox.Width = (int) (ScaleFactor*widthContent);
				cntBox.Height = (int) (ScaleFactor*heightContent);
				dc.FillRectangle(bkgndBrush, cntBox);
				dc.DrawRectangle(penS, cntBox);

				// A single 9-point array is reused for every opening. Each box overwrites all nine
				// points before its polygon is drawn.
				var triVertices = new Point[9];
				for (ii = 0; ii < m_oCulvertData.NumberOfBoxes; ii++)
				{
					start.X = pt.X + (int) (ScaleFactor*(tWid + ii*m_oCulvertData.ClearSpan + ii*iWid));
					// Opening vertices relative to pt: 0 on the left face, above the bottom slab,
					// bottom haunch and added thickness; 1 up that face to the start of the top
					// haunch; 2 along the top haunch; 3 across to the right top haunch; 4 down it;
					// 5 down the right face; 6 in along the bottom haunch; 7 at mid-span,
					// AddedThicknessForBottomSlab lower; 8 back at the left bottom haunch. The
					// polygon then closes to 0.
					start.Y = pt.Y - (int) (ScaleFactor*(botWid + m_oCulvertData.BottomHaunchY/12 + m_oCulvertData.AddedThicknessForBottomSlab/12));
					triVertices[0] = start;
					start.Y = start.Y - (int) (ScaleFactor*(m_oCulvertData.ClearHeight - m_oCulvertData.TopHaunchY/12 - m_oCulvertData.BottomHaunchY/12 - m_oCulvertData.AddedThicknessForBottomSlab/12));
					triVertices[1] = start;
					start.X = start.X + (int) (ScaleFactor*m_oCulvertData.TopHaunchX/12);
					start.Y = start.Y - (int) (ScaleFactor*m_oCulvertData.TopHaunchY/12);
					triVertices[2] = start;
					// For the last box, vertex 3 is measured back from the right exterior face
					// rather than across the span, which keeps the rounding of the left-to-right
					// sums from leaving a gap at the outer wall.
					if (ii != m_oCulvertData.NumberOfBoxes - 1)
						start.X = start.X + (int) (ScaleFactor*(m_oCulvertData.ClearSpan - 2*(m_oCulvertData.TopHaunchX/12)));
					else
						start.X = pt.X + (int) (ScaleFactor*(widthContent - tWid - m_oCulvertData.TopHaunchX/12));
					triVertices[3] = start;
					start.X = start.X + (int) (ScaleFactor*m_oCulvertData.TopHaunchX/12);
					start.Y = start.Y + (int) (ScaleFactor*m_oCulvertData.TopHaunchY/12);
					triVertices[4] = start;
					start.Y = start.Y + (int) (ScaleFactor*(m_oCulvertData.ClearHeight - m_oCulvertData.BottomHaunchY/12 - m_oCulvertData.TopHaunchY/12 - m_oCulvertData.AddedThicknessForBottomSlab/12));
					triVertices[5] = start;
					start.X = start.X - (int) (ScaleFactor*m_oCulvertData.BottomHaunchX/12);
					start.Y = start.Y + (int) (ScaleFactor*(m_oCulvertData.BottomHaunchY/12));
					triVertices[6] = start;
					// Vertices 7 and 8 each move half a span minus the bottom haunch width, so 7
					// sits at mid-span and 8 returns to where the left bottom haunch begins.
					start.X = start.X - (int) (ScaleFactor*(m_oCulvertData.ClearSpan/2 - m_oCulvertData.BottomHaunchX/12));
					start.Y = start.Y + (int) (ScaleFactor*m_oCulvertData.AddedThicknessForBottomSlab/12);
					triVertices[7] = start;
					start.X = start.X - (int) (ScaleFactor*(m_oCulvertData.ClearSpan/2 - m_oCulvertData.BottomHaunchX/12));
					start.Y = start.Y - (int) (ScaleFactor*m_oCulvertData.AddedThicknessForBottomSlab/12);
					triVertices[8] = start;
					dc.FillPolygon(brWhite, triVertices);
					dc.DrawPolygon(penS, triVertices);
				}
				// exteriorHeight keeps the Y of the last opening's closing vertex, about pt.Y
				// minus the scaled bottom slab and added thickness. The joint marks after the bar
				// drawing measure their top level from it.
				exteriorHeight = start.Y;
				// Wall joints draw a line across each wall thickness at the chosen height: Top at
				// the top haunch level, Bottom at the bottom haunch level, Other at the midpoint
				// between them raised by WallJointLocationValue/12.
				if (m_oCulvertData.WallJointLocation != WallJointLocations.None)
				{
					var wallJointLocationBottom = pt.Y - (int)(ScaleFactor * (botWid + m_oCulvertData.BottomHaunchY / 12));
					var wallJointLocationTop = start.Y - (int)(ScaleFactor * (m_oCulvertData.ClearHeight - m_oCulvertData.TopHaunchY / 12));
					var wallJointLocationMid = (int)((wallJointLocationBottom + wallJointLocationTop) / 2.0) - (int)(ScaleFactor * m_oCulvertData.WallJointLocationValue / 12.0);
					int wallJoint;

					if (m_oCulvertData.WallJointLocation == WallJointLocations.Other)
						wallJoint = wallJointLocationMid;
					else if (m_oCulvertData.WallJointLocation == WallJointLocations.Bottom)
						wallJoint = wallJointLocationBottom;
					else
						wallJoint = wallJointLocationTop;

					// The loop runs once, and for TopAndBottom a second time: the first pass draws
					// at the top level, then wallJoint switches to the bottom level and the next
					// pass breaks out after drawing.
					while (true)
					{
						// Each 3-point polygon returns to its first point, so it renders as one
						// segment across a wall: here the right exterior wall, from its inner face
						// outward by tWid.
						Point[] WallJointPoints = new Point[3];
						WallJointPoints[0] = new Point(pt.X + (int)(ScaleFactor * (tWid + m_oCulvertData.NumberOfBoxes * m_oCulvertData.ClearSpan + (m_oCulvertData.NumberOfBoxes - 1) * iWid)), wallJoint);
						WallJointPoints[1] = new Point((int)WallJointPoints[0].X + (int)(ScaleFactor * tWid), wallJoint);
						WallJointPoints[2] = WallJointPoints[0];

						dc.DrawPolygon(penS, WallJointPoints);

						// Interior wall ii starts at tWid + ii spans + (ii − 1) interior walls,
						// and the segment spans its thickness iWid.
						for (ii = 1; ii < m_oCulvertData.NumberOfBoxes; ii++)
						{
							Point[] WallJointPointsInt = new Point[3];
							WallJointPointsInt[0] = new Point(pt.X + (int)(ScaleFactor * (tWid + ii * m_oCulvertData.ClearSpan + (ii - 1) * iWid)), wallJoint);
							WallJointPointsInt[1] = new Point((int)WallJointPointsInt[0].X + (int)(ScaleFactor * iWid), wallJoint);
							WallJointPointsInt[2] = WallJointPointsInt[0];

							dc.DrawPolygon(penS, WallJointPointsInt);
						}

						// The left exterior wall's segment runs from its inner face tWid back to
						// the outer edge.
						Point[] WallJointPointsExt = new Point[3];
						WallJointPointsExt[0] = new Point(pt.X + (int)(ScaleFactor * tWid), wallJoint);
						WallJointPointsExt[1] = new Point((int)WallJointPointsExt[0].X - (int)(ScaleFactor * tWid), wallJoint);
						WallJointPointsExt[2] = WallJointPointsExt[0];

						dc.DrawPolygon(penS, WallJointPointsExt);

						if (m_oCulvertData.WallJointLocation == WallJointLocations.TopAndBottom && wallJoint == wallJointLocationTop)
							wallJoint = wallJointLocationBottom;
						else
							break;
					}
				}
			}
			else
			{
				// draw it square...
				var triVertices = new Point[4 + (6*m_oCulvertData.NumberOfBoxes)];


				// Without a full bottom slab, the outline is one polygon: the four outer corners
				// first, then six points per box.
				start.X = pt.X;
				start.Y = pt.Y;
				triVertices[0] = start;
				start.Y = pt.Y - (int) (ScaleFactor*heightContent);
				triVertices[1] = start;
				start.X = pt.X + (int) (ScaleFactor*widthContent);
				start.Y = pt.Y - (int) (ScaleFactor*heightContent);
				triVertices[2] = start;
				start.X = pt.X + (int) (ScaleFactor*widthContent);
				start.Y = pt.Y;
				triVertices[3] = start;
				// counter is the next free slot after the four corners. The array holds exactly 4
				// + 6 × boxes points, for example 16 for two boxes, so each box must add exactly
				// six points.
				int counter = 4;
				//draw the interfor boxes...
				for (ii = m_oCulvertData.NumberOfBoxes - 1; ii >= 0; ii--)
				{
					// Boxes are walked from the last to the first. Each goes up its right face
					// from the base, across both top haunches and the soffit, and down its left
					// face back to the base, so every opening stays open at the bottom edge.
					start.X = pt.X + (int) (ScaleFactor*(tWid + (ii + 1)*m_oCulvertData.ClearSpan + ii*iWid));
					start.Y = pt.Y;
					triVertices[counter] = start;
					counter++;
					start.X = pt.X + (int) (ScaleFactor*(tWid + (ii + 1)*m_oCulvertData.ClearSpan + ii*iWid));
					start.Y = pt.Y - (int) (ScaleFactor*(m_oCulvertData.ClearHeight - m_oCulvertData.TopHaunchY/12));
					triVertices[counter] = start;
					counter++;
					start.X = pt.X + (int) (ScaleFactor*(tWid - m_oCulvertData.TopHaunchX/12 + (ii + 1)*m_oCulvertData.ClearSpan + ii*iWid));
					start.Y = pt.Y - (int) (ScaleFactor*m_oCulvertData.ClearHeight);
					triVertices[counter] = start;
					counter++;
					start.X = pt.X + (int) (ScaleFactor*(tWid + m_oCulvertData.TopHaunchX/12 + ii*m_oCulvertData.ClearSpan + ii*iWid));
					start.Y = pt.Y - (int) (ScaleFactor*m_oCulvertData.ClearHeight);
					triVertices[counter] = start;
					counter++;

					start.X = pt.X + (int) (ScaleFactor*(tWid + ii*m_oCulvertData.ClearSpan + ii*iWid));
					start.Y = pt.Y - (int) (ScaleFactor*(m_oCulvertData.ClearHeight - m_oCulvertData.TopHaunchY/12));
					triVertices[counter] = start;
					counter++;
					start.X = pt.X + (int) (ScaleFactor*(tWid + ii*m_oCulvertData.ClearSpan + ii*iWid));
					start.Y = pt.Y;
					triVertices[counter] = start;
					counter++;
				}
				// For an inverted design, the outline is mirrored vertically within its own band,
				// and Ylower and Yupper are kept for flipping the bars and dimensions drawn later.
				if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
				{
					// Get highest and lowest Y coodinate
					Ylower = Double.NegativeInfinity;
					Yupper = Double.PositiveInfinity;
					// Ylower is the largest Y (lowest on screen) and Yupper the smallest, found
					// over every outline point.
					foreach (Point p in triVertices)
					{
						if (p.Y < Yupper)
						{
							Yupper = p.Y;
						}
						if (p.Y > Ylower)
						{
							Ylower = p.Y;
						}
					}

					var size = triVertices.Count();
					var inverse = new Point[size];

					for (var mm = 0; mm < size; mm++)
					{
						// Each Y maps to Yupper + (Ylower − Y). Example: outline from 100 to 300;
						// a point at 120 maps to 100 + 180 = 280, and the band keeps its place on
						// the page.
						var diff = Ylower - triVertices[mm].Y;
						inverse[mm] = new Point(triVertices[mm].X, (int) (Yupper +
						                                                  diff));
					}
					triVertices = inverse;
				}

				// The flipped or unflipped outline is filled with the background brush and then
				// outlined with penS.
				dc.FillPolygon(bkgndBrush, triVertices);
				dc.DrawPolygon(penS, triVertices);
			}
			// Bars are drawn only for precast and cast-in-place types, in a fixed order A through
			// P. coverPixels carries over between steps: each longitudinal step adds one pixel to
			// the value left by the transverse step just before it, so its dots sit just inside
			// that bar line. Reordering steps, or a transverse mark that is missing, changes where
			// the dots land.
			if (m_oCulvertData.CulvertType == CulvertTypes.Precast || m_oCulvertData.CulvertType == CulvertTypes.CastInPlace)
			{
				bool good;
				var coverPixels = 0;
				var coverPixels2 = 0;
				var coverPixels3 = 0;
				var coverDivider = 0.0f;

				// A  -  ExteriorWallOutsideFace
				good = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.ExteriorWallOutsideFace, ref bBarMark);
				// A: exterior wall outside face. It needs a mark with at least two bars.
				if (good)
				{
					if (bBarMark.Quantity > 1)
					{
						float rebarHeight;
						// Rebar uses the mark's Length as the bar height. Mesh uses the clear
						// height × 12 plus both slab thicknesses, less both exterior slab covers.
						if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
						{
							rebarDiameter = (float) ReinforcementLibrary.BarDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							rebarHeight = bBarMark.Length;
						}
						else
						{
							rebarDiameter = (float)ReinforcementLibrary.MeshDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							rebarHeight = ((m_oCulvertData.ClearHeight * 12f) + m_oCulvertData.TopSlabThickness + m_oCulvertData.BottomSlabThickness - m_oCulvertData.CoverExteriorTopSlab - m_oCulvertData.CoverExteriorBottomSlab);

						}

						// Cover plus half a diameter, at least 2 pixels, puts the bar line inside
						// each outer wall face.
						coverPixels = (int) (ScaleFactor*(m_oCulvertData.CoverExteriorWalls/12 + rebarDiameter/24));
						if (coverPixels < 2) coverPixels = 2;

						// With WallJointLocation Other, the wall bar is split around the joint at
						// the center of heightContent raised by WallJointLocationValue/12. The
						// upper piece runs from 2/12 above the joint to half a top slab below the
						// top; the lower piece runs from half a bottom slab above the base to 2/12
						// below the joint.
						if (m_oCulvertData.WallJointLocation == WallJointLocations.Other)
						{
							int mid = pt.Y - (int)(ScaleFactor * ((heightContent / 2) + m_oCulvertData.WallJointLocationValue / 12.0 + 2.0f / 12));
							start.Y = mid;

							// Each end is mapped through the inverted flip separately, so the bar
							// keeps its place relative to the flipped outline.
							if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
							{
								double differenceStart = Ylower - start.Y;
								start.Y = (int)(Yupper + differenceStart);
							}

							end.Y = pt.Y - (int)(ScaleFactor * (heightContent - topWid / 2));

							if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
						    {
						        double differenceEnd = Ylower - end.Y;
						        end.Y = (int)(Yupper + differenceEnd);
						    }
						}
						else
						{
							// Otherwise the bar is rebarHeight long, centered on the section
							// height. Example: height 7.33 with rebarHeight 84 (7 after /12) runs
							// from about 0.17 to 7.17 above pt.
							start.Y = pt.Y - (int)(ScaleFactor * ((heightContent / 2) - (rebarHeight / 24)));

							if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
							{
								double differenceStart = Ylower - start.Y;
								start.Y = (int)(Yupper + differenceStart);
							}

							end.Y = pt.Y - (int)(ScaleFactor * ((heightContent / 2) + (rebarHeight / 24)));

							if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
							{
								double differenceEnd = Ylower - end.Y;
								end.Y = (int)(Yupper + differenceEnd);
							}
						}

						// The same vertical line is drawn at both exterior walls, each coverPixels
						// in from its outer face.
						start.X = pt.X + coverPixels;
						end.X = start.X;
						dc.DrawLine(penBlue, start, end);
						start.X = pt.X + (int) (ScaleFactor*widthContent) - coverPixels;
						end.X = start.X;
						dc.DrawLine(penBlue, start, end);
						// The lower piece of a split bar is drawn at the same two x positions.
						if (m_oCulvertData.WallJointLocation == WallJointLocations.Other)
						{
							start.Y = pt.Y - (int)(ScaleFactor * botWid / 2);

							if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
							{
								double differenceStart = Ylower - start.Y;
								start.Y = (int)(Yupper + differenceStart);
							}

							end.Y = pt.Y - (int)(ScaleFactor * ((heightContent / 2) + m_oCulvertData.WallJointLocationValue / 12.0 - 2.0f / 12));

							if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
							{
								double differenceEnd = Ylower - end.Y;
								end.Y = (int)(Yupper + differenceEnd);
							}

							start.X = pt.X + coverPixels;
							end.X = start.X;
							dc.DrawLine(penBlue, start, end);
							start.X = pt.X + (int) (ScaleFactor*widthContent) - coverPixels;
							end.X = start.X;
							dc.DrawLine(penBlue, start, end);
						}
						// increment the cover distance...
						coverPixels = coverPixels + (int) (ScaleFactor*rebarDiameter/24);
					}
				}
				// B - LongitudinalExtWallOutsideFace
				good = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalExtWallOutsideFace, ref bBarMark);
				// B: longitudinal bars on the exterior wall outside faces, drawn as dots. It needs
				// at least two bars.
				if (good)
				{
					if (bBarMark.Quantity > 1)
					{
						int bars = 0;
						// Rebar uses Quantity. Mesh counts twice the rounded wall height over the
						// spacing: (72 + 8 + 8 − 2 − 2 − 1)/6 ≈ 13.8 rounds to 14, giving 28.
						if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
						{
							rebarDiameter = (float)ReinforcementLibrary.BarDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							bars = bBarMark.Quantity;
						}
						else
						{
							rebarDiameter = (float)ReinforcementLibrary.MeshDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							bars = 2 * Convert.ToInt32((((m_oCulvertData.ClearHeight * 12f) + m_oCulvertData.TopSlabThickness + m_oCulvertData.BottomSlabThickness - m_oCulvertData.CoverExteriorTopSlab - m_oCulvertData.CoverExteriorBottomSlab - 1) / bBarMark.Spacing));
						}

						// The dot column sits one pixel further in than step A's bar line, and
						// each dot is a 2 × 2 box (coverPixels2 = 1).
						coverPixels = coverPixels + 1;
						coverPixels2 = 1;
						// The count is split over the two walls and NumberOfSets: 20 bars in 1 set
						// give 10 dots per wall. coverDivider first holds the run between the end
						// dots (9 at Spacing 12), then the height of the first dot, so the run is
						// centered: 7 − 4.5 = 2.5 on a section 14 high.
						coverDivider = (bars/(2*bBarMark.NumberOfSets) - 1)*bBarMark.Spacing/12;
						coverDivider = heightContent/2 - coverDivider/2;
						for (ii = 0; ii < bars/(2*bBarMark.NumberOfSets); ii++)
						{
							cntBox.X = pt.X + coverPixels - coverPixels2;
							cntBox.Y = pt.Y - (int) (ScaleFactor*coverDivider) - coverPixels2;
							// Only the Y of each dot is flipped for an inverted design; the X
							// positions are unaffected.
							if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
							{
								double differenceY = Ylower - cntBox.Y;
								cntBox.Y = (int)(Yupper + differenceY);
							}
							cntBox.Height = 2*coverPixels2;
							cntBox.Width = 2*coverPixels2;
							dc.FillEllipse(brBlue, cntBox);
							dc.DrawEllipse(penBlue, cntBox);
							// The mirrored dot on the right wall shares the Y and sits coverPixels
							// in from the right outer face.
							cntBox.X = pt.X + (int) (ScaleFactor*widthContent) - coverPixels - coverPixels2;
							dc.FillEllipse(brBlue, cntBox);
							dc.DrawEllipse(penBlue, cntBox);
							//now the next one...
							coverDivider = coverDivider + bBarMark.Spacing/12;
						}
						//increment the counting variables
						if ((int) (ScaleFactor*rebarDiameter/24) < 3)
							coverPixels = coverPixels + 2;
						else
							coverPixels = coverPixels + (int) (ScaleFactor*rebarDiameter/24);
					}
				}
				//C - TopSlabOutsideFace
				good = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.TopSlabOutsideFace, ref bBarMark);
				// C: top slab outside face, a single line across the width. One bar is enough.
				if (good)
				{
					if (bBarMark.Quantity > 0)
					{
						float rebarLength;
						// Rebar uses the mark's Length. Mesh uses one span × 12, two exterior
						// walls, and the other boxes each with a span and an interior wall, less
						// two exterior wall covers.
						if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
						{
							rebarDiameter = (float)ReinforcementLibrary.BarDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							rebarLength = bBarMark.Length;
						}
						else
						{
							rebarDiameter = (float)ReinforcementLibrary.MeshDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							rebarLength = m_oCulvertData.ClearSpan * 12f + 2f * (m_oCulvertData.ExteriorWallThickness) + ((m_oCulvertData.NumberOfBoxes - 1) * ((m_oCulvertData.ClearSpan * 12f) + m_oCulvertData.InteriorWallThickness)) - 2f * m_oCulvertData.CoverExteriorWalls;
						}

						// coverPixels restarts from the top slab cover, replacing the value left
						// by steps A and B.
						coverPixels = (int) (ScaleFactor*(m_oCulvertData.CoverExteriorTopSlab/12 + rebarDiameter/24));
						if (coverPixels < 2) coverPixels = 2;

						// The line is centered across the width, from widthContent/2 −
						// rebarLength/24 to widthContent/2 + rebarLength/24, and sits coverPixels
						// below the top edge.
						start.X = pt.X + (int) (ScaleFactor*(widthContent/2 - rebarLength/24));
						start.Y = pt.Y - (int) (ScaleFactor*heightContent) + coverPixels;
						if ((m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided))
						{
							double difference = Ylower - start.Y;
							start.Y = (int)(Yupper + difference);
						}

						end.X = pt.X + (int) (ScaleFactor*(widthContent/2 + rebarLength/24));
						end.Y = start.Y;
						dc.DrawLine(penBlue, start, end);

						// increment the cover distance...
						coverPixels = coverPixels + (int) (ScaleFactor*rebarDiameter/24);
					}
				}
				//D - LongitudinalTopSlabOutsideFace
				good = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalTopSlabOutsideFace , ref bBarMark);
				// D: longitudinal top slab outside-face dots. One bar is enough.
				if (good)
				{
					// The dots run across the width just inside step C's line: bars/NumberOfSets
					// of them, centered and spaced by Spacing.
					if (bBarMark.Quantity > 0)
					{
						int bars = 0;
						// For mesh, the dot count is the full inside width, with interior walls,
						// plus one exterior wall, divided by the spacing and rounded.
						if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
						{
							rebarDiameter = (float)ReinforcementLibrary.BarDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							bars = bBarMark.Quantity;
						}
						else
						{
							rebarDiameter = (float)ReinforcementLibrary.MeshDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							bars = Convert.ToInt32((m_oCulvertData.ClearSpan * 12f + (m_oCulvertData.NumberOfBoxes - 1) * (m_oCulvertData.ClearSpan * 12f + m_oCulvertData.InteriorWallThickness) + m_oCulvertData.ExteriorWallThickness ) / bBarMark.Spacing);
						}

						// One pixel beyond step C's line; each dot is 2 × 2.
						coverPixels = coverPixels + 1;
						coverPixels2 = 1;
						// With 12 bars in 2 sets at Spacing 12, 6 dots span 5 units and start at
						// widthContent/2 − 2.5.
						coverDivider = (bars/bBarMark.NumberOfSets - 1)*bBarMark.Spacing/12;
						coverDivider = widthContent/2 - coverDivider/2;
						for (ii = 0; ii < bars/bBarMark.NumberOfSets; ii++)
						{
							cntBox.X = pt.X + (int) (ScaleFactor*coverDivider) - coverPixels2;
							cntBox.Y = pt.Y - (int) (ScaleFactor*heightContent) + (int) coverPixels -
							           coverPixels2;
							if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
							{
							    double differenceY = Ylower - cntBox.Y;
							    cntBox.Y = (int)(Yupper + differenceY);
							}
							cntBox.Height = 2*coverPixels2;
							cntBox.Width = 2*coverPixels2;
							dc.FillEllipse(brBlue, cntBox);
							dc.DrawEllipse(penBlue, cntBox);
							//now the next one...
							coverDivider = coverDivider + bBarMark.Spacing/12;
						}
						// Step D ends by moving coverPixels on by at least 2 pixels. The next step
						// restarts it, so this value is not read again.
						if ((int) (ScaleFactor*rebarDiameter/24) < 3)
							coverPixels = coverPixels + 2;
						else
							coverPixels = coverPixels + (int) (ScaleFactor*rebarDiameter/24);
					}
				}
				//E - BottomSlabOutsideFace
				good = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.BottomSlabOutsideFace, ref bBarMark);
				// E: bottom slab outside face, the same as step C but measured up from the base
				// using the bottom slab cover.
				if (good)
				{
					// One bar is enough; mesh length uses the same full-width formula as step C.
					if (bBarMark.Quantity > 0)
					{
						float rebarLength;
						if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
						{
							rebarDiameter = (float) ReinforcementLibrary.BarDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							rebarLength = bBarMark.Length;
						}
						else
						{
							rebarDiameter = (float)ReinforcementLibrary.MeshDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							rebarLength = (m_oCulvertData.ClearSpan * 12f + 2f * (m_oCulvertData.ExteriorWallThickness) + ((m_oCulvertData.NumberOfBoxes - 1) * ((m_oCulvertData.ClearSpan * 12f) + m_oCulvertData.InteriorWallThickness))) - 2f * m_oCulvertData.CoverExteriorWalls;
						}

						coverPixels = (int) (ScaleFactor*(m_oCulvertData.CoverExteriorBottomSlab/12 + rebarDiameter/24));
						if (coverPixels < 2) coverPixels = 2;

						start.X = pt.X + (int) (ScaleFactor*(widthContent/2 - rebarLength/24));
						// The line sits coverPixels above the base, pt.Y, before any inverted
						// flip.
						start.Y = pt.Y - coverPixels;
						if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
						{
							double difference = Ylower - start.Y;
							start.Y = (int)(Yupper + difference);
						}
							
						end.X = pt.X + (int) (ScaleFactor*(widthContent/2 + rebarLength/24));
						end.Y = start.Y;
						dc.DrawLine(penBlue, start, end);
						// Increment the cover distance...
						coverPixels = coverPixels + (int) (ScaleFactor*rebarDiameter/24);
					}
				}
				//F - LongitudinalBottomSlabOutsideFace
				good = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalBottomSlabOutsideFace, ref bBarMark);
				// F: longitudinal bottom slab outside-face dots, one pixel inside step E's line.
				if (good)
				{
					// For mesh, the count is the inside width plus one exterior wall over the
					// spacing, rounded, as in step D.
					if (bBarMark.Quantity > 0)
					{
						int bars = 0;
						if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
						{
							rebarDiameter = (float)ReinforcementLibrary.BarDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							bars = bBarMark.Quantity;
						}
						else
						{
							rebarDiameter = (float)ReinforcementLibrary.MeshDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							bars = Convert.ToInt32((m_oCulvertData.ClearSpan * 12f + (m_oCulvertData.NumberOfBoxes - 1) * (m_oCulvertData.ClearSpan * 12f + m_oCulvertData.InteriorWallThickness) + m_oCulvertData.ExteriorWallThickness ) / bBarMark.Spacing);
						}

						coverPixels = coverPixels + 1;
						coverPixels2 = 1;
						coverDivider = (bars/bBarMark.NumberOfSets - 1)*bBarMark.Spacing/12;
						coverDivider = widthContent/2 - coverDivider/2;
						for (ii = 0; ii < bars/bBarMark.NumberOfSets; ii++)
						{
							cntBox.X = pt.X + (int) (ScaleFactor*coverDivider) - coverPixels2;
							// Each dot sits coverPixels plus one above the base, centered on its X
							// by subtracting coverPixels2.
							cntBox.Y = pt.Y - coverPixels - coverPixels2;
							if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
							{
								double differenceY = Ylower - cntBox.Y;
								cntBox.Y = (int)(Yupper + differenceY);
							}
							cntBox.Height = 2*coverPixels2;
							cntBox.Width = 2*coverPixels2;
							dc.FillEllipse(brBlue, cntBox);
							dc.DrawEllipse(penBlue, cntBox);
							//now the next one...
							coverDivider = coverDivider + bBarMark.Spacing/12;
						}
						// Step F ends by moving coverPixels on by the bar radius, at least 2
						// pixels.
						if ((int) (ScaleFactor*rebarDiameter/24) < 3)
							coverPixels = coverPixels + 2;
						else
							coverPixels = coverPixels + (int) (ScaleFactor*rebarDiameter/24);
					}
				}
				//G - CornerTopBar
				good = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.CornerTopBar, ref bBarMark);
				// G: top corner bars, drawn only for rebar projects with at least one bar.
				if (good && m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
				{
					if (bBarMark.Quantity > 0)
					{
						if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar) rebarDiameter = (float)ReinforcementLibrary.BarDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType); else rebarDiameter = (float)ReinforcementLibrary.MeshDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);

						// The horizontal offset uses the exterior wall cover and the vertical
						// offset the top slab cover, each plus half a diameter and at least 2
						// pixels.
						coverPixels = (int) (ScaleFactor*(m_oCulvertData.CoverExteriorWalls/12 + rebarDiameter/24));
						if (coverPixels < 2) coverPixels = 2;
						coverPixels2 = (int) (ScaleFactor*(m_oCulvertData.CoverExteriorTopSlab/12 + rebarDiameter/24));
						if (coverPixels2 < 2) coverPixels2 = 2;

						// The left corner bar starts at the inside corner of the covers, below the
						// top edge.
						start.X = pt.X + coverPixels;
						start.Y = pt.Y + coverPixels2 - (int) (ScaleFactor*heightContent);
						if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
						{
							double differenceY = Ylower - start.Y;
							start.Y = (int)(Yupper + differenceY);
						}


						// The horizontal leg runs right by CenterLength for a U-shaped mark,
						// otherwise by HorizLegLength, both divided by 12.
						if (bBarMark.Shape == BarShapeTypes.UShaped)
							end.X = start.X + (int) (ScaleFactor*bBarMark.CenterLength/12);
						else
							end.X = start.X + (int) (ScaleFactor*bBarMark.HorizLegLength/12);
						end.Y = start.Y;

						dc.DrawLine(penBlue, start, end);

						end.X = start.X;
						// The vertical leg runs VertLegLength/12 down the left wall from the same
						// corner point.
						end.Y = pt.Y + coverPixels2 - (int) (ScaleFactor*heightContent) + (int) (ScaleFactor*bBarMark.VertLegLength/12);
						if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
						{
							double differenceY = Ylower - end.Y;
							end.Y = (int)(Yupper + differenceY);
						}

						dc.DrawLine(penBlue, start, end);

						// the other half...
						start.X = pt.X - coverPixels + (int) (ScaleFactor*widthContent);
						// The right corner mirrors the left one from the right outer face.
						start.Y = pt.Y + coverPixels2 - (int) (ScaleFactor*heightContent);
						if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
						{
							double differenceY = Ylower - start.Y;
							start.Y = (int)(Yupper + differenceY);
						}
							
						if (bBarMark.Shape == BarShapeTypes.UShaped)
							end.X = start.X - (int) (ScaleFactor*bBarMark.CenterLength/12);
						else
							end.X = start.X - (int) (ScaleFactor*bBarMark.HorizLegLength/12);
						end.Y = start.Y;
						// A U-shaped mark's horizontal leg already spans from the left corner, so
						// at the right corner only the vertical leg is drawn.
						if (bBarMark.Shape != BarShapeTypes.UShaped) dc.DrawLine(penBlue, start, end);

						end.X = start.X;
						end.Y = pt.Y + coverPixels2 - (int) (ScaleFactor*heightContent) + (int) (ScaleFactor*bBarMark.VertLegLength/12);
						if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
						{
							double differenceY = Ylower - end.Y;
							end.Y = (int)(Yupper + differenceY);
						}

						dc.DrawLine(penBlue, start, end);
					}
				}
				//H - CornerBottomBar
				good = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.CornerBottomBar, ref bBarMark);
				// H: bottom corner bars, drawn only for rebar projects with at least two bars.
				if (good && m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
				{
					if (bBarMark.Quantity > 1)
					{
						if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar) rebarDiameter = (float) ReinforcementLibrary.BarDiameter(bBarMark.Size,
							m_oCulvertData.Reinforcement.SpecType); else rebarDiameter = (float)ReinforcementLibrary.MeshDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);

						coverPixels = (int) (ScaleFactor*(m_oCulvertData.CoverExteriorWalls/12 + rebarDiameter/24));
						if (coverPixels < 2) coverPixels = 2;
						// The vertical offset here uses the bottom slab cover, kept in
						// coverPixels3; coverPixels holds the wall cover.
						coverPixels3 = (int) (ScaleFactor*(m_oCulvertData.CoverExteriorBottomSlab/12 + rebarDiameter/24));
						if (coverPixels3 < 2) coverPixels3 = 2;

						// The corner point sits coverPixels in from the left face and coverPixels3
						// above the base.
						start.X = pt.X + coverPixels;
						start.Y = pt.Y - coverPixels3;
						if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
						{
							double differenceY = Ylower - start.Y;
							start.Y = (int)(Yupper + differenceY);
						}
							
						if (bBarMark.Shape == BarShapeTypes.UShaped)
							end.X = start.X + (int) (ScaleFactor*bBarMark.CenterLength/12);
						else
							end.X = start.X + (int) (ScaleFactor*bBarMark.HorizLegLength/12);
						end.Y = start.Y;
						dc.DrawLine(penBlue, start, end);

						end.X = start.X;
						// The vertical leg runs up the wall by VertLegLength/12 from the bottom
						// corner point.
						end.Y = pt.Y - coverPixels3 - (int) (ScaleFactor*bBarMark.VertLegLength/12);
						if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
						{
							double differenceY = Ylower - end.Y;
							end.Y = (int)(Yupper + differenceY);
						}

						dc.DrawLine(penBlue, start, end);

						// the other half...
						start.X = pt.X - coverPixels + (int) (ScaleFactor*widthContent);
						// The right bottom corner is mirrored from the right outer face, with the
						// same rule for U-shaped marks.
						start.Y = pt.Y - coverPixels3;
						if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
						{
							double differenceY = Ylower - start.Y;
							start.Y = (int)(Yupper + differenceY);
						}
							
						if (bBarMark.Shape == BarShapeTypes.UShaped)
							end.X = start.X - (int) (ScaleFactor*bBarMark.CenterLength/12);
						else
							end.X = start.X - (int) (ScaleFactor*bBarMark.HorizLegLength/12);
						end.Y = start.Y;
						// For a U-shaped mark, the right horizontal leg is skipped and only the
						// vertical leg is drawn.
						if (bBarMark.Shape != BarShapeTypes.UShaped) dc.DrawLine(penBlue, start, end);

						end.X = start.X;
						end.Y = pt.Y - coverPixels3 - (int) (ScaleFactor*bBarMark.VertLegLength/12);
						if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
						{
							double differenceY = Ylower - end.Y;
							end.Y = (int)(Yupper + differenceY);
						}

						dc.DrawLine(penBlue, start, end);
					}
				}
				//I - TopSlabInsideFace
				good = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.TopSlabInsideFace, ref bBarMark);
				// I: top slab inside face, a single line. One bar is enough.
				if (good)
				{
					// Mesh length is the inside width including interior walls plus two interior
					// covers; rebar uses the mark's Length.
					if (bBarMark.Quantity > 0)
					{
						float rebarLength;
						if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
						{
							rebarDiameter = (float)ReinforcementLibrary.BarDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							rebarLength = bBarMark.Length;
						}
						else
						{
							rebarDiameter = (float)ReinforcementLibrary.MeshDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							rebarLength = m_oCulvertData.ClearSpan * 12f + (m_oCulvertData.NumberOfBoxes - 1) * (m_oCulvertData.ClearSpan * 12f + m_oCulvertData.InteriorWallThickness) + 2f * m_oCulvertData.CoverInterior;
						}

						// coverPixels restarts from CoverInteriorTop plus half a diameter, at
						// least 2 pixels.
						coverPixels = (int) (ScaleFactor*(m_oCulvertData.CoverInteriorTop/12 + rebarDiameter/24));
						if (coverPixels < 2) coverPixels = 2;

						// coverDivider is the left end that centers the bar across the width:
						// widthContent/2 − rebarLength/24.
						coverDivider = widthContent/2 - rebarLength/24;
						start.X = pt.X + (int) (ScaleFactor*coverDivider);
						// The line sits coverPixels above the soffit, which lies at botWid +
						// ClearHeight above the base.
						start.Y = pt.Y - (int) (ScaleFactor*(botWid + m_oCulvertData.ClearHeight)) - coverPixels;
						if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
						{
							double differenceY = Ylower - start.Y;
							start.Y = (int)(Yupper + differenceY);
						}
						// The bar is drawn rebarLength/12 long from its centered left end.
						end.X = start.X + (int) (ScaleFactor*rebarLength/12);
						end.Y = start.Y;

						dc.DrawLine(penBlue, start, end);

						// increment the cover distance...
						coverPixels = coverPixels + (int) (ScaleFactor*rebarDiameter/24);
					}
				}
				//J - LongitudinalTopSlabInsideFace
				good = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalTopSlabInsideFace, ref bBarMark);
				// J: longitudinal top slab inside-face dots. One bar is enough.
				if (good)
				{
					// For mesh, the count is the inside width including interior walls over the
					// spacing, rounded.
					if (bBarMark.Quantity > 0)
					{
						int bars = 0;
						if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
						{
							rebarDiameter = (float)ReinforcementLibrary.BarDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							bars = bBarMark.Quantity;
						}
						else
						{
							rebarDiameter = (float)ReinforcementLibrary.MeshDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							bars = Convert.ToInt32((m_oCulvertData.ClearSpan * 12f + (m_oCulvertData.NumberOfBoxes - 1) * (m_oCulvertData.ClearSpan * 12f + m_oCulvertData.InteriorWallThickness)) / bBarMark.Spacing);
						}

						// The dots sit one pixel above step I's line and are centered across the
						// width at Spacing.
						coverPixels = coverPixels + 1;
						coverPixels2 = 1;
						coverDivider = (bars/bBarMark.NumberOfSets - 1)*bBarMark.Spacing/12;
						coverDivider = widthContent/2 - coverDivider/2;
						for (ii = 0; ii < bars/bBarMark.NumberOfSets; ii++)
						{
							cntBox.X = pt.X + (int) (ScaleFactor*coverDivider) - coverPixels2;
							// Dot Y: the soffit, minus coverPixels, minus the dot half-size, so
							// each dot is centered on its row.
							cntBox.Y = pt.Y - (int) (ScaleFactor*(botWid + m_oCulvertData.ClearHeight)) - coverPixels -
							           coverPixels2;
							if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
							{
							    double differenceY = Ylower - cntBox.Y;
							    cntBox.Y = (int)(Yupper + differenceY);
							}
							cntBox.Height = 2*coverPixels2;
							cntBox.Width = 2*coverPixels2;
							dc.FillEllipse(brBlue, cntBox);
							dc.DrawEllipse(penBlue, cntBox);
							//now the next one...
							coverDivider = coverDivider + bBarMark.Spacing/12;
						}
						if ((int) (ScaleFactor*rebarDiameter/24) < 3)
							coverPixels = coverPixels + 2;
						else
							coverPixels = coverPixels + (int) (ScaleFactor*rebarDiameter/24);
					}
				}
				//K - BottomSlabInsideFace
				good = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.BottomSlabInsideFace, ref bBarMark);
				// K: bottom slab inside face, placed coverPixels below the top of the bottom slab
				// (pt.Y − botWid scaled).
				if (good)
				{
					if (bBarMark.Quantity > 0)
					{
						float rebarLength;
						if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
						{
						    rebarDiameter = (float)ReinforcementLibrary.BarDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
						    rebarLength = bBarMark.Length;
						}
						else
						{
							rebarDiameter = (float)ReinforcementLibrary.MeshDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
						    rebarLength = m_oCulvertData.ClearSpan * 12f + (m_oCulvertData.NumberOfBoxes - 1) * (m_oCulvertData.ClearSpan * 12f + m_oCulvertData.InteriorWallThickness) + 2f * m_oCulvertData.CoverInterior;
						}

						// coverPixels restarts from CoverInteriorBottom plus half a diameter, at
						// least 2 pixels.
						coverPixels = (int) (ScaleFactor*(m_oCulvertData.CoverInteriorBottom/12 + rebarDiameter/24));
						if (coverPixels < 2) coverPixels = 2;

						coverDivider = widthContent/2 - rebarLength/24;
						start.X = pt.X + (int) (ScaleFactor*coverDivider);
						// Adding coverPixels moves the line down into the bottom slab from its top
						// surface.
						start.Y = pt.Y - (int) (ScaleFactor*botWid) + coverPixels;
						 
						end.X = start.X + (int) (ScaleFactor*rebarLength/12);
						end.Y = start.Y;

						dc.DrawLine(penBlue, start, end);

						// increment the cover distance...
						coverPixels = coverPixels + (int) (ScaleFactor*rebarDiameter/24);
					}
				}
				//L - LongitudinalBottomSlabInsideFace
				good = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalBottomSlabInsideFace, ref bBarMark);
				// L: longitudinal bottom slab inside-face dots, one pixel further down than step
				// K's line.
				if (good)
				{
					if (bBarMark.Quantity > 0)
					{
						int bars = 0;
						if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
						{
							rebarDiameter = (float)ReinforcementLibrary.BarDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							bars = bBarMark.Quantity;
						}
						else
						{
							rebarDiameter = (float)ReinforcementLibrary.MeshDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							bars = Convert.ToInt32((m_oCulvertData.ClearSpan * 12f + (m_oCulvertData.NumberOfBoxes - 1) * (m_oCulvertData.ClearSpan * 12f + m_oCulvertData.InteriorWallThickness)) / bBarMark.Spacing);
						}

						// Same centering as the other slab dots: bars/NumberOfSets dots at Spacing
						// around the mid-width.
						coverPixels = coverPixels + 1;
						coverPixels2 = 1;
						coverDivider = (bars/bBarMark.NumberOfSets - 1)*bBarMark.Spacing/12;
						coverDivider = widthContent/2 - coverDivider/2;
						for (ii = 0; ii < bars/bBarMark.NumberOfSets; ii++)
						{
							cntBox.X = pt.X + (int) (ScaleFactor*coverDivider) - coverPixels2;
							// Dot Y: top of the bottom slab, plus coverPixels, minus the dot
							// half-size.
							cntBox.Y = pt.Y - (int) (ScaleFactor*botWid) + coverPixels - coverPixels2;
							cntBox.Height = 2*coverPixels2;
							cntBox.Width = 2*coverPixels2;
							dc.FillEllipse(brBlue, cntBox);
							dc.DrawEllipse(penBlue, cntBox);
							//now the next one...
							coverDivider = coverDivider + bBarMark.Spacing/12;
						}
						if ((int) (ScaleFactor*rebarDiameter/24) < 3)
							coverPixels = coverPixels + 2;
						else
							coverPixels = coverPixels + (int) (ScaleFactor*rebarDiameter/24);
					}
				}
				//M - ExteriorWallInsideFace
				good = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.ExteriorWallInsideFace, ref bBarMark);
				// M: exterior wall inside faces, lines coverPixels inside each wall's inner face.
				// It needs at least two bars.
				if (good)
				{
					if (bBarMark.Quantity > 1)
					{
						float rebarHeight;
						if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
						{
							rebarDiameter = (float)ReinforcementLibrary.BarDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							rebarHeight = bBarMark.Length;
						}
						else
						{
							rebarDiameter = (float)ReinforcementLibrary.MeshDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							// Mesh height is the clear height × 12 plus both interior covers;
							// rebar uses the mark's Length.
							rebarHeight = m_oCulvertData.ClearHeight * 12f + m_oCulvertData.CoverInteriorTop + m_oCulvertData.CoverInteriorBottom;
						}
						// coverPixels restarts from the interior cover plus half a diameter, at
						// least 2 pixels.
						coverPixels = (int) (ScaleFactor*(m_oCulvertData.CoverInterior/12 + rebarDiameter/24));
						if (coverPixels < 2) coverPixels = 2;

						// coverDivider is the bar's lower end, half the bar height below
						// mid-height, so the bar is centered on heightContent.
						coverDivider = heightContent/2 - rebarHeight/24;

						// The left line lies coverPixels left of the left wall's inner face at
						// tWid, inside that wall.
						start.X = pt.X - coverPixels + (int) (ScaleFactor*tWid);
						end.X = start.X;

						// A joint at Other splits this bar exactly as in step A, 2/12 above and
						// below the joint level.
						if (m_oCulvertData.WallJointLocation == WallJointLocations.Other)
						{
							int mid = pt.Y - (int)(ScaleFactor * ((heightContent / 2) + m_oCulvertData.WallJointLocationValue / 12.0 + 2.0f / 12));
							start.Y = mid;

							if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
							{
								double differenceStart = Ylower - start.Y;
								start.Y = (int)(Yupper + differenceStart);
							}

							end.Y = pt.Y - (int)(ScaleFactor * (heightContent - topWid / 2));

							if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
							{
								double differenceEnd = Ylower - end.Y;
								end.Y = (int)(Yupper + differenceEnd);
							}
						}
						else
						{
							// Unsplit, the bar runs from coverDivider upward by rebarHeight/12.
							start.Y = pt.Y - (int)(ScaleFactor * coverDivider);

							if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
							{
								double differenceStart = Ylower - start.Y;
								start.Y = (int)(Yupper + differenceStart);
							}

							end.Y = pt.Y - (int)(ScaleFactor * coverDivider) - (int)(ScaleFactor * rebarHeight / 12);

							if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
							{
								double differenceEnd = Ylower - end.Y;
								end.Y = (int)(Yupper + differenceEnd);
							}
						}
						dc.DrawLine(penBlue, start, end);
						// The right line is mirrored: coverPixels right of the right wall's inner
						// face at widthContent − tWid.
						start.X = pt.X + coverPixels + (int) (ScaleFactor*(widthContent - tWid));
						end.X = start.X;
						dc.DrawLine(penBlue, start, end);
						// The lower piece of a split bar runs from half a bottom slab above the
						// base to 2/12 below the joint, at both walls.
						if (m_oCulvertData.WallJointLocation == WallJointLocations.Other)
						{
							start.X = pt.X - coverPixels + (int)(ScaleFactor * tWid);
							end.X = start.X;
							start.Y = pt.Y - (int)(ScaleFactor * botWid / 2);
							end.Y = pt.Y - (int)(ScaleFactor * ((heightContent / 2) + m_oCulvertData.WallJointLocationValue / 12.0 - 2.0f / 12));
							dc.DrawLine(penBlue, start, end);

							start.X = pt.X + coverPixels + (int)(ScaleFactor * (widthContent - tWid));
							end.X = start.X;
							dc.DrawLine(penBlue, start, end);
						}
						// increment the cover distance...
						coverPixels = coverPixels + (int) (ScaleFactor*rebarDiameter/24);
					}
				}
				//N - LongitudinalExtWallInsideFace
				good = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalExtWallInsideFace, ref bBarMark);
				// N: longitudinal exterior wall inside-face dots. It needs at least two bars.
				if (good)
				{
					if (bBarMark.Quantity > 1)
					{
						int bars = 0;
						if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
						{
							rebarDiameter = (float)ReinforcementLibrary.BarDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							bars = bBarMark.Quantity;
						}
						else
						{
							rebarDiameter = (float)ReinforcementLibrary.MeshDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
							// For mesh, the count is twice the rounded inside height over the
							// spacing, as in step B but with interior covers.
							bars = 2 * Convert.ToInt32((m_oCulvertData.ClearHeight * 12f + m_oCulvertData.CoverInteriorTop + m_oCulvertData.CoverInteriorBottom - 1) / bBarMark.Spacing);
						}

						// The dots sit one pixel further into the wall than step M's lines.
						coverPixels = coverPixels + 1;
						coverPixels2 = 1;
						// Per wall, bars/(2 × NumberOfSets) dots are centered on the height at
						// Spacing, as in step B.
						coverDivider = (bars/(2*bBarMark.NumberOfSets) - 1)*bBarMark.Spacing/12;
						coverDivider = heightContent/2 - coverDivider/2;
						for (ii = 0; ii < bars/(2*bBarMark.NumberOfSets); ii++)
						{
							// The left dot column lies left of the left inner face; the right
							// column (set below) mirrors it right of the right inner face.
							cntBox.X = pt.X + (int) (ScaleFactor*tWid) - coverPixels - coverPixels2;
							cntBox.Y = pt.Y - (int) (ScaleFactor*coverDivider) - coverPixels2;
							if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
							{
							    double differenceY = Ylower - cntBox.Y;
							    cntBox.Y = (int)(Yupper + differenceY);
							}
							cntBox.Height = 2*coverPixels2;
							cntBox.Width = 2*coverPixels2;
							dc.FillEllipse(brBlue, cntBox);
							dc.DrawEllipse(penBlue, cntBox);
							cntBox.X = pt.X + (int) (ScaleFactor*(widthContent - tWid)) + coverPixels - coverPixels2;
							dc.FillEllipse(brBlue, cntBox);
							dc.DrawEllipse(penBlue, cntBox);
							//now the next one...
							coverDivider = coverDivider + bBarMark.Spacing/12;
						}
					}
				}
				// Interior walls exist only with more than one box. For each of the NumberOfBoxes
				// − 1 walls, both faces get InteriorWall lines and LongitudinalIntWall dots,
				// looked up again for each wall.
				if (m_oCulvertData.NumberOfBoxes > 1)
					for (ii = 0; ii < m_oCulvertData.NumberOfBoxes - 1; ii++)
					{
						//O - InteriorWall
						good = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.InteriorWall, ref bBarMark);
						// O: interior wall faces. It needs at least two bars.
						if (good)
						{
							if (bBarMark.Quantity > 1)
							{
								float rebarHeight;
								if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
								{
									rebarDiameter = (float)ReinforcementLibrary.BarDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
									rebarHeight = bBarMark.Length;
								}
								else
								{
									rebarDiameter = (float)ReinforcementLibrary.MeshDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
									rebarHeight = m_oCulvertData.ClearHeight * 12f + m_oCulvertData.CoverInteriorTop + m_oCulvertData.CoverInteriorBottom;
								}

								// coverPixels is recomputed for every wall from the interior cover
								// plus half a diameter. This step applies no 2-pixel minimum.
								coverPixels = (int) (ScaleFactor*(m_oCulvertData.CoverInterior/12 + rebarDiameter/24));
								coverDivider = heightContent/2 - rebarHeight/24;
								// The left face of interior wall ii is at tWid + (ii + 1) spans +
								// ii interior walls, and the line sits coverPixels right of it.
								// Example: span 8, walls 0.75: the first interior wall's faces are
								// at 8.75 and 9.5.
								start.X = pt.X + coverPixels + (int) (ScaleFactor*(tWid + (ii + 1)*m_oCulvertData.ClearSpan + ii*iWid));
								start.Y = pt.Y - (int) (ScaleFactor*coverDivider);
								if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
								{
								    double differenceStart = Ylower - start.Y;
								    start.Y = (int)(Yupper + differenceStart);
								}
							    end.X = start.X;
								// The bar is centered on heightContent and spans rebarHeight/12,
								// as in step M.
								end.Y = pt.Y - (int) (ScaleFactor*coverDivider) - (int) (ScaleFactor*rebarHeight/12);
								if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
								{
								    double differenceEnd = Ylower - end.Y;
								    end.Y = (int)(Yupper + differenceEnd);
								}

								dc.DrawLine(penBlue, start, end);
								// The right face's line lies coverPixels left of that face, one
								// iWid further right.
								start.X = pt.X - coverPixels + (int) (ScaleFactor*(tWid + (ii + 1)*m_oCulvertData.ClearSpan + (ii + 1)*iWid));
								end.X = start.X;
								dc.DrawLine(penBlue, start, end);
								// increment the cover distance...
								coverPixels = coverPixels + (int) (ScaleFactor*rebarDiameter/24);
							}
						}
						//P - LongitudinalIntWall
						good = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalIntWall, ref bBarMark);
						// P: longitudinal interior wall dots. It needs at least two bars.
						if (good)
						{
							if (bBarMark.Quantity > 1)
							{
								int bars = 0;
								if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
								{
									rebarDiameter = (float)ReinforcementLibrary.BarDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
									bars = bBarMark.Quantity;
								}
								else
								{
									rebarDiameter = (float)ReinforcementLibrary.MeshDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
									// For mesh, the count is twice the rounded inside height over
									// the spacing.
									bars = 2*Convert.ToInt32((m_oCulvertData.ClearHeight*12f + m_oCulvertData.CoverInteriorTop + m_oCulvertData.CoverInteriorBottom - 1) / bBarMark.Spacing);
								}

								coverPixels = coverPixels + 1;
								coverPixels2 = 1;
								// The count is shared by both faces of every interior wall and
								// every set: 24 bars with 3 boxes (2 interior walls) and 1 set
								// give 24/(2 × 2 × 1) = 6 dots per face, centered on the height.
								coverDivider = (bars/
								                (2*(m_oCulvertData.NumberOfBoxes - 1)*bBarMark.NumberOfSets) - 1)*bBarMark.Spacing/12;
								coverDivider = heightContent/2 - coverDivider/2;
								for (var jj = 0;
								     jj < bars/(2*(m_oCulvertData.NumberOfBoxes - 1)*bBarMark.NumberOfSets);
								     jj++)
								{
									// The left-face dots sit one pixel inside step O's line,
									// within the wall.
									cntBox.X = pt.X + coverPixels - coverPixels2 +
									           (int) (ScaleFactor*(tWid + (ii + 1)*m_oCulvertData.ClearSpan + ii*iWid));
									cntBox.Y = pt.Y - (int) (ScaleFactor*coverDivider) - coverPixels2;
									if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
									{
									    double differenceY = Ylower - cntBox.Y;
									    cntBox.Y = (int)(Yupper + differenceY);
									}
									cntBox.Height = 2*coverPixels2;
									cntBox.Width = 2*coverPixels2;
									dc.FillEllipse(brBlue, cntBox);
									dc.DrawEllipse(penBlue, cntBox);
									// The right-face dots mirror them inside the wall's right
									// face.
									cntBox.X = pt.X - coverPixels - coverPixels2 +
									           (int) (ScaleFactor*(tWid + (ii + 1)*m_oCulvertData.ClearSpan + (ii + 1)*iWid));
									dc.FillEllipse(brBlue, cntBox);
									dc.DrawEllipse(penBlue, cntBox);
									//now the next one...
									coverDivider = coverDivider + bBarMark.Spacing/12;
								}
							}
						}
					}
			}


			// Wall joints are then marked over the bars by a white rectangle 2 pixels high, drawn
			// with a 3-pixel pen from the left edge and ScaleFactor × (ClearSpan + 2) wide. The
			// white band covers the bar lines at each joint level.
			if (m_oCulvertData.WallJointLocation != WallJointLocations.None)
				{
					// The bottom level is the top of the bottom slab plus the bottom haunch.
					var wallJointLocationBottom = pt.Y - (int)(ScaleFactor * (botWid + m_oCulvertData.BottomHaunchY / 12));
					// The top level is measured down from exteriorHeight by the clear height less
					// the top haunch.
					var wallJointLocationTop = exteriorHeight - (int)(ScaleFactor * (m_oCulvertData.ClearHeight - m_oCulvertData.TopHaunchY / 12));
					// For Other, the joint lies WallJointLocationValue/12 above the midpoint of
					// the two levels; the other choices replace this value below.
					var wallJointLocationMid = m_oCulvertData.WallJointLocation == WallJointLocations.Other ? m_oCulvertData.WallJointLocationValue / 12.0: 0;

					// Top and TopAndBottom put the joint ClearHeight/2 − TopHaunchY/12 above the
					// midpoint between the bottom and top levels.
					if (m_oCulvertData.WallJointLocation == WallJointLocations.Top || m_oCulvertData.WallJointLocation == WallJointLocations.TopAndBottom)
				    {
                        wallJointLocationMid = m_oCulvertData.ClearHeight/2.0 -
                                                  m_oCulvertData.TopHaunchY/12.0;
					int wallJoint = (int)((wallJointLocationBottom + wallJointLocationTop) / 2.0) - (int)(ScaleFactor * wallJointLocationMid);

				        // The white pen covers the bar lines at the joint level so they appear
				        // broken there.
				        Pen pen6 = new Pen(Color.White) {Width = 3.0f};
                        dc.DrawRectangle(pen6, (float)(pt.X), (int) (wallJoint), (ScaleFactor * (m_oCulvertData.ClearSpan + 2)), 2);
				    }
                    // Bottom and TopAndBottom put the joint ClearHeight/2 − BottomHaunchY/12 −
                    // 0.10 below the midpoint, because the negated value is subtracted.
                    if (m_oCulvertData.WallJointLocation == WallJointLocations.Bottom || m_oCulvertData.WallJointLocation == WallJointLocations.TopAndBottom)
				    {
                        wallJointLocationMid = -1.0*(m_oCulvertData.ClearHeight/2.0 - m_oCulvertData.BottomHaunchY/12.0 - 0.10);
                        int wallJoint = (int)((wallJointLocationBottom + wallJointLocationTop) / 2.0) - (int)(ScaleFactor * wallJointLocationMid);

                        Pen pen6 = new Pen(Color.White) { Width = 3.0f };
                        dc.DrawRectangle(pen6, (float)(pt.X), (int) (wallJoint), (ScaleFactor * (m_oCulvertData.ClearSpan + 2)), 2);
                    }
				    // Other draws a single band at the level set from WallJointLocationValue.
				    if (m_oCulvertData.WallJointLocation == WallJointLocations.Other)
				    {
				        int wallJoint = (int) ((wallJointLocationBottom + wallJointLocationTop)/2.0) -
				                        (int) (ScaleFactor*wallJointLocationMid);

				        Pen pen6 = new Pen(Color.White) {Width = 3.0f};
				        dc.DrawRectangle(pen6, (float) (pt.X), (int) (wallJoint), (ScaleFactor*(m_oCulvertData.ClearSpan + 2)), 2);
				    }
				}

			//now draw the dimensions with circle ends...
			start.X = pt.X + (int) (ScaleFactor*(widthContent)) + 10;
			// The height dimension is drawn 10 pixels right of the section: dots at the base and
			// the top joined by a line, each end flipped for an inverted design.
			start.Y = pt.Y;
			if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
			{
			    double difference = Ylower - start.Y;
			    start.Y = (int)(Yupper + difference);
			}
			dc.FillEllipse(brSolid, start.X - 2, start.Y - 2, 4, 4);
			dc.DrawEllipse(penDash, start.X - 2, start.Y - 2, 4, 4);
			end.X = start.X;
			// The top dot sits at the full scaled heightContent above the base.
			end.Y = pt.Y - (int) (ScaleFactor*(heightContent));
			if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
			{
			    double difference = Ylower - end.Y;
			    end.Y = (int)(Yupper + difference);
			}
			dc.FillEllipse(brSolid, end.X - 2, end.Y - 2, 4, 4);
			dc.DrawEllipse(penDash, end.X - 2, end.Y - 2, 4, 4);
			dc.DrawLine(penDash, start, end);

			//add the guide arrow...
			start.X = pt.X + (int) (ScaleFactor*(widthContent)) + 5;
			// 10-pixel ticks 5 pixels beyond the section mark the top and the base.
			start.Y = pt.Y - (int) (ScaleFactor*(heightContent));
			if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
			{
			    double difference = Ylower - start.Y;
			    start.Y = (int)(Yupper + difference);
			}
			end.X = start.X + 10;
			end.Y = start.Y;
			dc.DrawLine(penDash, start, end);
			start.X = pt.X + (int) (ScaleFactor*(widthContent)) + 5;
			start.Y = pt.Y;
			if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
			{
			    double difference = Ylower - start.Y;
			    start.Y = (int)(Yupper + difference);
			}
			end.X = start.X + 10;
			end.Y = start.Y;
			dc.DrawLine(penDash, start, end); //dot...

			// A full bottom slab adds a tick and a dot at the top of the bottom slab, splitting
			// the dimension into slab and clear parts.
			if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
			{
				start.X = pt.X + (int) (ScaleFactor*(widthContent)) + 5;
				start.Y = pt.Y - (int) (ScaleFactor*(botWid));
				end.X = start.X + 10;
				end.Y = start.Y;
				dc.DrawLine(penDash, start, end); //dot...
				start.X = pt.X + (int) (ScaleFactor*(widthContent)) + 10;
				dc.FillEllipse(brSolid, start.X - 2, start.Y - 2, 4, 4);
				dc.DrawEllipse(penDash, start.X - 2, start.Y - 2, 4, 4);
			}

			//now the next one...
			start.X = pt.X + (int) (ScaleFactor*(widthContent)) + 5;
			// A tick and a dot at the underside of the top slab separate the top slab thickness
			// from the clear height.
			start.Y = pt.Y - (int) (ScaleFactor*heightContent) + (int) (ScaleFactor*(topWid));
			if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
			{
			    double difference = Ylower - start.Y;
			    start.Y = (int)(Yupper + difference);
			}
			end.X = start.X + 10;
			end.Y = start.Y;
			dc.DrawLine(penDash, start, end);
			start.X = pt.X + (int) (ScaleFactor*(widthContent)) + 10;
			dc.FillEllipse(brSolid, start.X - 2, start.Y - 2, 4, 4);
			dc.DrawEllipse(penDash, start.X - 2, start.Y - 2, 4, 4);

			//build the string label...
			lab = dimConvert.dFtInMstr(m_oCulvertData.ClearHeight, 2);
			// The ClearHeight label is rotated 270 degrees, 14 pixels right of the section. With a
			// full bottom slab it is centered on the full height; otherwise it is centered on the
			// clear height from the base and flipped for an inverted design.
			sz = dc.MeasureString(lab, fntSmall);
			start.X = pt.X + (int) (ScaleFactor*(widthContent)) + 14;
			if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
				start.Y = pt.Y - (int) (ScaleFactor*heightContent/2) + (int) (sz.Width/2);
			else
			{
			    var differenceY = pt.Y - (int) (ScaleFactor*m_oCulvertData.ClearHeight/2) + (int) (sz.Width/2);
			    if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
			    {
			        double difference = Ylower - differenceY;
			        start.Y = (int)(Yupper + difference);
			    }
			    else
			        start.Y = differenceY;
			}
			dc.TranslateTransform(start.X, start.Y);
			dc.RotateTransform(270);
			dc.DrawString(lab, fntSmall, brSolid, 0, 0);
			dc.RotateTransform(-270);
			dc.TranslateTransform((0 - start.X), (0 - start.Y));
			// With a full bottom slab, the bottom slab thickness gets its own label centered on
			// that slab.
			if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
			{
				//bottom
				lab = dimConvert.dFtInMstr(botWid, 2);
				sz = dc.MeasureString(lab, fntSmall);
				start.X = pt.X + (int) (ScaleFactor*(widthContent)) + 14;
				start.Y = pt.Y - (int) (ScaleFactor*botWid/2) + (int) (sz.Width/2);
				dc.TranslateTransform(start.X, start.Y);
				dc.RotateTransform(270);
				dc.DrawString(lab, fntSmall, brSolid, 0, 0);
				dc.RotateTransform(-270);
				dc.TranslateTransform((0 - start.X), (0 - start.Y));
			}
			//top...
			lab = dimConvert.dFtInMstr(topWid, 2);
			// The top slab thickness label is centered on the top slab, flipped for an inverted
			// design; it is positioned with the width sz measured for the previous label.
			start.X = pt.X + (int) (ScaleFactor*(widthContent)) + 14;
			var differenceYAbove  = pt.Y - (int) (ScaleFactor*heightContent) + (int) (ScaleFactor*(topWid/2)) + (int) (sz.Width/2);
			if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
			{
			    double difference = Ylower - differenceYAbove;
			    start.Y = (int)(Yupper + difference);
			}
			else
		        start.Y = differenceYAbove;
			dc.TranslateTransform(start.X, start.Y);
			dc.RotateTransform(270);
			dc.DrawString(lab, fntSmall, brSolid, 0, 0);
			dc.RotateTransform(-270);
			dc.TranslateTransform((0 - start.X), (0 - start.Y));

			//draw the arrow on the width...
			start.X = pt.X;
			// The width dimension lies 10 pixels below the section: dots at both outer edges and
			// at each exterior wall's inner face, with ticks from 5 to 15 pixels below.
			start.Y = pt.Y + 10;
			dc.FillEllipse(brSolid, start.X - 2, start.Y - 2, 4, 4);
			dc.DrawEllipse(penDash, start.X - 2, start.Y - 2, 4, 4);
			end.X = pt.X + (int) (ScaleFactor*widthContent);
			end.Y = start.Y;
			dc.FillEllipse(brSolid, end.X - 2, end.Y - 2, 4, 4);
			dc.DrawEllipse(penDash, end.X - 2, end.Y - 2, 4, 4);
			dc.DrawLine(penDash, start, end);
			start.X = pt.X;
			start.Y = pt.Y + 5;
			end.X = pt.X;
			end.Y = start.Y + 10;
			dc.DrawLine(penDash, start, end);
			start.X = pt.X + (int) (ScaleFactor*widthContent);
			start.Y = pt.Y + 5;
			end.X = start.X;
			end.Y = start.Y + 10;
			dc.DrawLine(penDash, start, end);
			start.X = pt.X + (int) (ScaleFactor*tWid);
			start.Y = pt.Y + 5;
			end.X = start.X;
			end.Y = start.Y + 10;
			dc.DrawLine(penDash, start, end);
			start.Y = pt.Y + 10;
			dc.FillEllipse(brSolid, start.X - 2, start.Y - 2, 4, 4);
			dc.DrawEllipse(penDash, start.X - 2, start.Y - 2, 4, 4);
			start.X = pt.X + (int) (ScaleFactor*(widthContent - tWid));
			start.Y = pt.Y + 5;
			end.X = start.X;
			end.Y = start.Y + 10;
			dc.DrawLine(penDash, start, end);
			start.Y = pt.Y + 10;
			dc.FillEllipse(brSolid, start.X - 2, start.Y - 2, 4, 4);
			dc.DrawEllipse(penDash, start.X - 2, start.Y - 2, 4, 4);

			//build the string label...
			lab = dimConvert.dFtInMstr(widthContent - (2*tWid), 2);
			// The middle label is widthContent minus two exterior walls, so with several boxes it
			// includes every interior wall. It is centered 15 pixels below the section.
			sz = dc.MeasureString(lab, fntSmall);
			start.X = pt.X + (int) (ScaleFactor*widthContent/2) - (int) (sz.Width/2);
			start.Y = pt.Y + 15;
			dc.DrawString(lab, fntSmall, brSolid, start);
			// The exterior wall thickness label is drawn centered under the left wall and again
			// under the right wall.
			lab = dimConvert.dFtInMstr(tWid, 2);
			sz = dc.MeasureString(lab, fntSmall);
			start.X = pt.X + (int) (ScaleFactor*tWid/2) - (int) (sz.Width/2);
			dc.DrawString(lab, fntSmall, brSolid, start);
			start.X = pt.X + (int) (ScaleFactor*(widthContent - (tWid/2))) - (int) (sz.Width/2);
			dc.DrawString(lab, fntSmall, brSolid, start);
		}

		/// <summary>
		/// Draws the CornerTopBar mark in the one-box frame, with the same dimension layout as the
		/// bottom corner view. For an Inverted_Three_Sided design the title reads "Bottom Slab
		/// Corner Reinf.", the face lines are solid rather than dashed, and the count label
		/// replaces the mark names AE1 and A1 with AE2 and A2. Nothing beyond the frame appears
		/// unless the mark exists with at least one bar.
		/// </summary>
		private void DrawTopSlabCornerReinfView(Graphics dc, Rectangle rectTopSlabCornerReinf, bool IsPrinting)
		{
			int ft;
			if (m_oCulvertData.Units != UnitTypes.US)
				ft = 0;
			else
				ft = 1;
			var dimConvert = new Converter(ft == 1);

			var sz = new SizeF(0, 0);
			var pt = new Point(0, 0);
			var start = new Point(0, 0);
			var end = new Point(0, 0);

			var fntNormal = new Font("Arial", 9, FontStyle.Regular);
			Brush brSolid = Brushes.Black;

			float cht, leftMarg, rightMarg, TopMarg, BottomMarg, widthContent;
			var tWid = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcExtThick/12;
			var iWid = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcIntThick/12;
			var cntBox = new Rectangle();
			Brush bkgndBrush;
			var penDash = new Pen(Color.Black);
			penDash.DashStyle = DashStyle.Dash;
			var penSolid = new Pen(Color.Black);
			int ii;
			bool fnd;
			var bBarMark = new CBarMark();
			int CoverPix;
			float labelLength, StartPos;
			var penBlue = new Pen(Color.Black);
			string lab;
			var fntSmall = new Font("Arial", 7, FontStyle.Regular);
			var penThinBlue = new Pen(Color.Blue);
			int textPos, CLOfRein;
			int barCount;
			var BarDiameter = 0.0f;
			if (IsPrinting)
			{
				bkgndBrush = Brushes.White;
				penSolid.Width = 1.5f;
				penDash.Width = 1.5f;
			}
			else
				bkgndBrush = Brushes.LightGray;

			// The title text depends on the design type; either way it is centered at the bottom
			// of the rectangle and its height sets cht.
			if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
			{
				sz = dc.MeasureString("Top Slab Corner Reinf.", fntNormal);
				pt.X = rectTopSlabCornerReinf.Left + (int) ((rectTopSlabCornerReinf.Width - sz.Width)/2);
				pt.Y = (int) (rectTopSlabCornerReinf.Bottom - sz.Height - 2);
				dc.DrawString("Top Slab Corner Reinf.", fntNormal, brSolid, pt.X, pt.Y);
			}
			else
			{
				sz = dc.MeasureString("Bottom Slab Corner Reinf.", fntNormal);
				pt.X = rectTopSlabCornerReinf.Left + (int) ((rectTopSlabCornerReinf.Width - sz.Width) / 2);
				pt.Y = (int)(rectTopSlabCornerReinf.Bottom - sz.Height - 2);
				dc.DrawString("Bottom Slab Corner Reinf.", fntNormal, brSolid, pt.X, pt.Y);
			}

			//top,bottom,left and right margins
			cht = 1.5f*sz.Height + 40; //b/c of title
			leftMarg = 40;
			rightMarg = 40;
			TopMarg = 40;
			BottomMarg = 40;

			//figure up the width
			if (m_oCulvertData.NumberOfBoxes == 1)
				widthContent = m_oCulvertData.ClearSpan + 2*tWid;
			else
				widthContent = m_oCulvertData.ClearSpan + tWid + iWid;

			//figure up the height
			var heightContent = m_oCulvertData.Length;

			//now determine the proportionality, width or height 
			//we base it off...
			var widthProp = Math.Abs((rectTopSlabCornerReinf.Width - rightMarg - leftMarg)/widthContent);
			// Same fit rule as the other slab views: one box wide by Length long, scaled by the
			// smaller ratio.
			var heightProp = Math.Abs((rectTopSlabCornerReinf.Height - TopMarg - cht)/heightContent);
			float ScaleFactor;
			if (widthProp < heightProp)
				ScaleFactor = widthProp;
			else
				ScaleFactor = heightProp;

			//initial offset
			pt.X = (int) (rectTopSlabCornerReinf.Width/2 - ScaleFactor*widthContent/2) + rectTopSlabCornerReinf.Left;
			pt.Y = rectTopSlabCornerReinf.Top +
			       (int) (rectTopSlabCornerReinf.Height/2 + ScaleFactor*heightContent/2);
			// One box gives a rectangle; several boxes give the broken-edge outline with its
			// mid-length jog.
			if (m_oCulvertData.NumberOfBoxes == 1)
			{
				cntBox.X = pt.X;
				cntBox.Y = pt.Y - (int) (ScaleFactor*m_oCulvertData.Length);
				cntBox.Width = (int) (ScaleFactor*widthContent);
				cntBox.Height = (int) (ScaleFactor*m_oCulvertData.Length);
				dc.FillRectangle(bkgndBrush, cntBox);
				dc.DrawRectangle(penSolid, cntBox);
			}
			else
			{
				var triVertices = new Point[11];

				start.X = pt.X;
				start.Y = pt.Y;
				triVertices[0] = start;
				start.Y = pt.Y - (int) (ScaleFactor*m_oCulvertData.Length);
				triVertices[1] = start;
				start.X = pt.X + (int) (ScaleFactor*widthContent) + 5;
				triVertices[2] = start;
				start.Y = start.Y - 15;
				triVertices[3] = start;
				start.Y = pt.Y - (int) (ScaleFactor*heightContent/2) - 8;
				triVertices[4] = start;
				start.X = start.X - 5;
				start.Y = start.Y + 5;
				triVertices[5] = start;
				start.X = start.X + 10;
				start.Y = start.Y + 6;
				triVertices[6] = start;
				start.X = start.X - 5;
				start.Y = start.Y + 5;
				triVertices[7] = start;
				start.Y = pt.Y + 15;
				triVertices[8] = start;
				start.Y = pt.Y;
				triVertices[9] = start;
				start.X = pt.X;
				start.Y = pt.Y;
				triVertices[10] = start;

				dc.FillPolygon(bkgndBrush, triVertices);
				dc.DrawPolygon(penSolid, triVertices);
			}
			//draw the center line of the exterior wall
			start.X = pt.X + (int) (ScaleFactor*tWid);
			start.Y = pt.Y;
			end.X = start.X;
			end.Y = start.Y - (int) (ScaleFactor*m_oCulvertData.Length);
			// Face lines are solid for an inverted design and dashed otherwise, one tWid and one
			// further span in from the left.
			if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
				dc.DrawLine(penDash, start, end);
			else
				dc.DrawLine(penSolid, start, end);

			//draw the center line of the interior wall
			start.X = start.X + (int) (ScaleFactor*m_oCulvertData.ClearSpan);
			end.X = start.X;
			if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
				dc.DrawLine(penDash, start, end);
			else
				dc.DrawLine(penSolid, start, end);


			// t and corner reinforcing*********************************************************************************
			fnd = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.CornerTopBar, ref bBarMark);
			// Only a CornerTopBar mark with at least one bar is drawn here; the bottom corner view
			// needs two.
			if (fnd)
			{
				if (bBarMark.Quantity > 0)
				{
					if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
						BarDiameter = (float) ReinforcementLibrary.BarDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);
					else
						BarDiameter = (float) ReinforcementLibrary.MeshDiameter(bBarMark.Size, m_oCulvertData.Reinforcement.SpecType);

					// CLOfRein is at least 1 pixel, and CoverPix is cover plus half a diameter,
					// kept above CLOfRein.
					if ((int) (ScaleFactor*BarDiameter/24) < 1)
						CLOfRein = 1;
					else
						CLOfRein = (int) (ScaleFactor*BarDiameter/24);

					CoverPix = (int) (ScaleFactor*(m_oCulvertData.CoverExteriorWalls/12 + BarDiameter/24));
					if (CoverPix <= CLOfRein)
						CoverPix = CLOfRein + 1;

					//determine the quantity based on shape
					if (bBarMark.Shape == BarShapeTypes.LShaped)
					{
						// Only L-shaped marks are halved here (Quantity 18 gives 9). U-shaped and
						// other shapes keep the full Quantity. The bottom corner view halves every
						// shape except U, so the two views agree for U and L marks and differ for
						// other shapes.
						barCount = bBarMark.Quantity/2;
					}
					else
						barCount = bBarMark.Quantity;

					fnd = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.CornerTopBar, ref bBarMark);

					//figure up the labelLength...
					labelLength = (barCount - 1)*(float) bBarMark.Spacing/12;
					// Centering example: 9 positions at Spacing 12 over Length 40 run from 16 to
					// 24.
					StartPos = (float) heightContent/2 - labelLength/2;

					//draw the lead in line...
					start.X = pt.X - 15;
					end.X = pt.X - 5;
					start.Y = pt.Y;
					end.Y = pt.Y;
					dc.DrawLine(penBlue, start, end);

					//draw the first one
					start.X = pt.X - 15;
					end.X = pt.X - 5;
					start.Y = pt.Y - (int) (ScaleFactor*StartPos);
					end.Y = pt.Y - (int) (ScaleFactor*StartPos);
					dc.DrawLine(penBlue, start, end);
					//perp line
					start.X = pt.X - 10;
					end.X = pt.X - 10;
					start.Y = pt.Y;
					end.Y = pt.Y - (int) (ScaleFactor*StartPos);
					dc.DrawLine(penBlue, start, end);
					//build the string label...
					lab = string.Format("{0:D} {1} Bars @ {2}", barCount, bBarMark.Mark, dimConvert.dFtInMstr(bBarMark.Spacing/12, 2));
					sz = dc.MeasureString(lab, fntSmall);
					// textPos marks the lower end of the centered count label; the first offset
					// label is placed below it if the two would meet.
					textPos = pt.Y - (int) (ScaleFactor*heightContent/2) + (int) (sz.Width/2);


					//build the string labeloff
					lab = dimConvert.dFtInMstr(StartPos, 2);
					sz = dc.MeasureString(lab, fntSmall);
					start.X = pt.X - 30;
					start.Y = pt.Y - (int) (ScaleFactor*StartPos/2) + (int) (sz.Width/2);
					// An overlapping first offset label moves to start 5 pixels below the count
					// label.
					if (start.Y - (int) sz.Width <= textPos)
						start.Y = textPos + (int) sz.Width + 5;
					dc.TranslateTransform(start.X, start.Y);
					dc.RotateTransform(270);
					dc.DrawString(lab, fntSmall, brSolid, 0, 0);
					dc.RotateTransform(-270);
					dc.TranslateTransform((0 - start.X), (0 - start.Y));


					// For a single box and a non-U mark, the first offset dimension and label are
					// repeated on the right side.
					if (m_oCulvertData.NumberOfBoxes == 1 && bBarMark.Shape != BarShapeTypes.UShaped)
					{
						//draw the lead in line...
						start.X = pt.X + (int) (ScaleFactor*widthContent) + 5;
						end.X = pt.X + (int) (ScaleFactor*widthContent) + 15;
						start.Y = pt.Y;
						end.Y = pt.Y;
						dc.DrawLine(penBlue, start, end);

						//draw the first one
						start.X = pt.X + (int) (ScaleFactor*widthContent) + 5;
						end.X = pt.X + (int) (ScaleFactor*widthContent) + 15;
						start.Y = pt.Y - (int) (ScaleFactor*StartPos);
						end.Y = pt.Y - (int) (ScaleFactor*StartPos);
						dc.DrawLine(penBlue, start, end);
						//perp line
						start.X = pt.X + (int) (ScaleFactor*widthContent) + 10;
						end.X = pt.X + (int) (ScaleFactor*widthContent) + 10;
						start.Y = pt.Y;
						end.Y = pt.Y - (int) (ScaleFactor*StartPos);
						dc.DrawLine(penBlue, start, end);


						//build the string labeloff
						start.X = pt.X + (int) (ScaleFactor*widthContent) + 18;
						start.Y = pt.Y - (int) (ScaleFactor*StartPos/2) + (int) (sz.Width/2);
						if (start.Y - (int) sz.Width <= textPos)
							start.Y = textPos + (int) sz.Width + 5;
						dc.TranslateTransform(start.X, start.Y);
						dc.RotateTransform(270);
						dc.DrawString(lab, fntSmall, brSolid, 0, 0);
						dc.RotateTransform(-270);
						dc.TranslateTransform((0 - start.X), (0 - start.Y));
					}
					//draw the reinforcing....
					start.X = pt.X - 10;
					start.Y = pt.Y - (int) (ScaleFactor*StartPos);
					// Each position draws a bar CoverPix inside the left face, of CenterLength for
					// U marks or HorizLegLength otherwise; single-box non-U marks also get the
					// mirrored bar from the right face.
					for (ii = 0; ii < barCount; ii++)
					{
						//start out with the first corner bar
						start.X = pt.X + CoverPix;
						start.Y = pt.Y - (int) (ScaleFactor*StartPos);
						if (bBarMark.Shape == BarShapeTypes.UShaped)
							end.X = start.X + (int) (ScaleFactor*bBarMark.CenterLength/12);
						else
							end.X = start.X + (int) (ScaleFactor*bBarMark.HorizLegLength/12);
						end.Y = start.Y;
						dc.DrawLine(penThinBlue, start, end);
						if (m_oCulvertData.NumberOfBoxes == 1 && bBarMark.Shape != BarShapeTypes.UShaped)
						{
							//now draw the second corner bar
							start.X = pt.X + (int) (ScaleFactor*widthContent) - CoverPix;
							end.X = start.X - (int) (ScaleFactor*bBarMark.HorizLegLength/12);
							dc.DrawLine(penThinBlue, start, end);
						}
						StartPos = StartPos + bBarMark.Spacing/12;
					}

					// StartPos steps back one spacing to the last position drawn, 24 in the
					// example.
					StartPos = StartPos - bBarMark.Spacing/12;

					end.X = pt.X - 10;
					end.Y = pt.Y - (int) (ScaleFactor*(heightContent/2 - labelLength/2)); //beginning
					start.X = pt.X - 10;
					start.Y = pt.Y - (int) (ScaleFactor*StartPos); //end
					// The run line joins the last and first positions, then ticks and a line mark
					// the distance to the far end.
					dc.DrawLine(penBlue, start, end);

					//draw the guide line to it...
					dc.DrawLine(penBlue, pt.X - 15, start.Y, pt.X - 5, start.Y);
					dc.DrawLine(penBlue, pt.X - 15, pt.Y - (int) (ScaleFactor*heightContent), pt.X - 5,
						pt.Y - (int) (ScaleFactor*heightContent));
					dc.DrawLine(penBlue, pt.X - 10, start.Y, pt.X - 10, pt.Y - (int) (ScaleFactor*heightContent));
					if (m_oCulvertData.NumberOfBoxes == 1 && bBarMark.Shape != BarShapeTypes.UShaped)
					{
						//now draw the second corner bar
						start.X = pt.X + (int) (ScaleFactor*widthContent) + 10;
						end.X = start.X;
						dc.DrawLine(penBlue, start, end);

						dc.DrawLine(penBlue, pt.X + (int) (ScaleFactor*widthContent) + 5, start.Y,
							pt.X + (int) (ScaleFactor*widthContent) + 15, start.Y);
						dc.DrawLine(penBlue, pt.X + (int) (ScaleFactor*widthContent) + 5, pt.Y - (int) (ScaleFactor*heightContent),
							pt.X + (int) (ScaleFactor*widthContent) + 15, pt.Y - (int) (ScaleFactor*heightContent));
						dc.DrawLine(penBlue, pt.X + (int) (ScaleFactor*widthContent) + 10, start.Y,
							pt.X + (int) (ScaleFactor*widthContent) + 10, pt.Y - (int) (ScaleFactor*heightContent));
					}

					//build the string labeloff
					lab = string.Format("{0:D} {1} Bars @ {2}", barCount, bBarMark.Mark, dimConvert.dFtInMstr(bBarMark.Spacing/12, 2));
					sz = dc.MeasureString(lab, fntSmall);
					// textPos now holds the count label's upper end for the far offset check.
					textPos = pt.Y - (int) (ScaleFactor*heightContent/2) - (int) (sz.Width/2);

					// The far offset is Length − 24 = 16 in the example, lifted 5 pixels above the
					// count label if it would overlap.
					lab = dimConvert.dFtInMstr(heightContent - StartPos, 2);
					sz = dc.MeasureString(lab, fntSmall);
					start.X = pt.X - 30;
					start.Y = pt.Y - (int) (ScaleFactor*heightContent) + (int) (ScaleFactor*(heightContent - StartPos)/2) +
					          (int) (sz.Width/2);
					if (start.Y >= textPos)
						start.Y = textPos - 5;
					dc.TranslateTransform(start.X, start.Y);
					dc.RotateTransform(270);
					dc.DrawString(lab, fntSmall, brSolid, 0, 0);
					dc.RotateTransform(-270);
					dc.TranslateTransform((0 - start.X), (0 - start.Y));
					if (m_oCulvertData.NumberOfBoxes == 1 && bBarMark.Shape != BarShapeTypes.UShaped)
					{
						//build the string labeloff
						start.X = pt.X + (int) (ScaleFactor*widthContent) + 18;
						start.Y = pt.Y - (int) (ScaleFactor*heightContent) + (int) (ScaleFactor*(heightContent - StartPos)/2) +
						          (int) (sz.Width/2);
						if (start.Y >= textPos)
							start.Y = textPos - 5;
						dc.TranslateTransform(start.X, start.Y);
						dc.RotateTransform(270);
						dc.DrawString(lab, fntSmall, brSolid, 0, 0);
						dc.RotateTransform(-270);
						dc.TranslateTransform((0 - start.X), (0 - start.Y));
					}

					// In an inverted design the label swaps exactly two mark names; every other
					// mark prints unchanged, and the bar mark itself is not modified.
					var labelMark = bBarMark.Mark;
					if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
					{
						labelMark = labelMark == "AE1" ? "AE2" : labelMark;
						labelMark = labelMark == "A1" ? "A2" : labelMark;
					}
					//build the string
					lab = string.Format("{0:D} {1} Bars @ {2}", barCount, labelMark, dimConvert.dFtInMstr(bBarMark.Spacing/12, 2));
					sz = dc.MeasureString(lab, fntSmall);
					// The count label is centered on the length 30 pixels left of the outline,
					// with a mirrored copy 18 pixels right for a single box with a non-U mark.
					start.X = pt.X - 30;
					start.Y = pt.Y - (int) (ScaleFactor*heightContent/2) + (int) (sz.Width/2);
					dc.TranslateTransform(start.X, start.Y);
					dc.RotateTransform(270);
					dc.DrawString(lab, fntSmall, brSolid, 0, 0);
					dc.RotateTransform(-270);
					dc.TranslateTransform((0 - start.X), (0 - start.Y));

					if (m_oCulvertData.NumberOfBoxes == 1 && bBarMark.Shape != BarShapeTypes.UShaped)
					{
						start.X = pt.X + (int) (ScaleFactor*widthContent) + 18;
						start.Y = pt.Y - (int) (ScaleFactor*heightContent/2) + (int) (sz.Width/2);
						dc.TranslateTransform(start.X, start.Y);
						dc.RotateTransform(270);
						dc.DrawString(lab, fntSmall, brSolid, 0, 0);
						dc.RotateTransform(-270);
						dc.TranslateTransform((0 - start.X), (0 - start.Y));
					}
				}
			}
		}

		/// <summary>
		/// Draws the TopSlabOutsideFace mark in the one-box frame: bars spaced along the length and
		/// centered on it, each centered across the width, with a left dimension chain and a count
		/// label. The number drawn is Quantity/NumberOfSets, so 40 bars in 2 sets give 20. An
		/// inverted design renames the title and the marks AE300 and A300 to AE400 and A400, and
		/// draws the face lines solid.
		/// </summary>
		private void DrawTopSlabExtReinfView(Graphics dc, Rectangle rectTopSlabExtReinf, bool IsPrinting)
		{
			int ft;
			if (m_oCulvertData.Units != UnitTypes.US)
				ft = 0;
			else
				ft = 1;
			var dimConvert = new Converter(ft == 1);

			var sz = new SizeF(0, 0);
			var pt = new Point(0, 0);
			var start = new Point(0, 0);
			var end = new Point(0, 0);

			var fntNormal = new Font("Arial", 9, FontStyle.Regular);
			Brush brSolid = Brushes.Black;

			float cht, leftMarg, rightMarg, TopMarg, BottomMarg, widthContent;
			var tWid = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcExtThick/12;
			var iWid = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcIntThick/12;
			var cntBox = new Rectangle();
			Brush bkgndBrush;
			var penDash = new Pen(Color.Black);
			penDash.DashStyle = DashStyle.Dash;
			var penSolid = new Pen(Color.Black);
			int ii;
			bool fnd;
			var bBarMark = new CBarMark();
			int CoverPix;
			float labelLength, StartPos;
			var penBlue = new Pen(Color.Black);
			string lab;
			var fntSmall = new Font("Arial", 7, FontStyle.Regular);
			var penThinBlue = new Pen(Color.Blue);
			int textPos;
			if (IsPrinting)
			{
				bkgndBrush = Brushes.White;
				penSolid.Width = 1.5f;
				penDash.Width = 1.5f;
			}
			else
				bkgndBrush = Brushes.LightGray;

			// The title switches to "Bottom Slab Ext. Reinf." for an inverted design and is
			// centered at the bottom of the rectangle.
			if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
			{
				sz = dc.MeasureString("Top Slab Ext. Reinf.", fntNormal);
				pt.X = rectTopSlabExtReinf.Left + (int) ((rectTopSlabExtReinf.Width - sz.Width)/2);
				pt.Y = (int) (rectTopSlabExtReinf.Bottom - sz.Height - 2);
				dc.DrawString("Top Slab Ext. Reinf.", fntNormal, brSolid, pt.X, pt.Y);
			}
			else
			{
				sz = dc.MeasureString("Bottom Slab Ext. Reinf.", fntNormal);
				pt.X = rectTopSlabExtReinf.Left + (int) ((rectTopSlabExtReinf.Width - sz.Width) / 2);
				pt.Y = (int)(rectTopSlabExtReinf.Bottom - sz.Height - 2);
				dc.DrawString("Bottom Slab Ext. Reinf.", fntNormal, brSolid, pt.X, pt.Y);
			}

			//top,bottom,left and right margins
			cht = 1.5f*sz.Height + 40; //b/c of title
			leftMarg = 40;
			rightMarg = 40;
			TopMarg = 40;
			BottomMarg = 40;
			//figure up the width
			if (m_oCulvertData.NumberOfBoxes == 1)
				widthContent = m_oCulvertData.ClearSpan + 2*tWid;
			else
				widthContent = m_oCulvertData.ClearSpan + tWid + iWid;

			//figure up the height
			var heightContent = m_oCulvertData.Length;

			//now determine the proportionality, width or height 
			//we base it off...
			var widthProp = Math.Abs((rectTopSlabExtReinf.Width - rightMarg - leftMarg)/widthContent);
			// The one-box width and the culvert length are fitted with the smaller ratio, as in
			// the other slab views.
			var heightProp = Math.Abs((rectTopSlabExtReinf.Height - TopMarg - cht)/heightContent);
			float ScaleFactor;
			if (widthProp < heightProp)
				ScaleFactor = widthProp;
			else
				ScaleFactor = heightProp;

			//initial offset
			pt.X = (int) (rectTopSlabExtReinf.Width/2 - ScaleFactor*widthContent/2) + rectTopSlabExtReinf.Left;
			pt.Y = rectTopSlabExtReinf.Top + (int) (rectTopSlabExtReinf.Height/2 + ScaleFactor*heightContent/2);

			// A rectangle for one box, or the 11-point broken outline for several.
			if (m_oCulvertData.NumberOfBoxes == 1)
			{
				cntBox.X = pt.X;
				cntBox.Y = pt.Y - (int) (ScaleFactor*m_oCulvertData.Length);
				cntBox.Width = (int) (ScaleFactor*widthContent);
				cntBox.Height = (int) (ScaleFactor*m_oCulvertData.Length);
				dc.FillRectangle(bkgndBrush, cntBox);
				dc.DrawRectangle(penSolid, cntBox);
			}
			else
			{
				var triVertices = new Point[11];

				start.X = pt.X;
				start.Y = pt.Y;
				triVertices[0] = start;
				start.Y = pt.Y - (int) (ScaleFactor*m_oCulvertData.Length);
				triVertices[1] = start;
				start.X = pt.X + (int) (ScaleFactor*widthContent) + 5;
				triVertices[2] = start;
				start.Y = start.Y - 15;
				triVertices[3] = start;
				start.Y = pt.Y - (int) (ScaleFactor*heightContent/2) - 8;
				triVertices[4] = start;
				start.X = start.X - 5;
				start.Y = start.Y + 5;
				triVertices[5] = start;
				start.X = start.X + 10;
				start.Y = start.Y + 6;
				triVertices[6] = start;
				start.X = start.X - 5;
				start.Y = start.Y + 5;
				triVertices[7] = start;
				start.Y = pt.Y + 15;
				triVertices[8] = start;
				start.Y = pt.Y;
				triVertices[9] = start;
				start.X = pt.X;
				start.Y = pt.Y;
				triVertices[10] = start;

				dc.FillPolygon(bkgndBrush, triVertices);
				dc.DrawPolygon(penSolid, triVertices);
			}
			//draw the center line of the exterior wall
			start.X = pt.X + (int) (ScaleFactor*tWid);
			start.Y = pt.Y;
			end.X = start.X;
			end.Y = start.Y - (int) (ScaleFactor*m_oCulvertData.Length);
			// The face lines are solid for an inverted design, dashed otherwise.
			if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
				dc.DrawLine(penDash, start, end);
			else
				dc.DrawLine(penSolid, start, end);

			//draw the center line of the interior wall
			start.X = start.X + (int) (ScaleFactor*m_oCulvertData.ClearSpan);
			end.X = start.X;
			if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
				dc.DrawLine(penDash, start, end);
			else
				dc.DrawLine(penSolid, start, end);

			// t slab ext. reinf*********************************************************************************
			// ext. reinf bars outside invent dim.
			fnd = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.TopSlabOutsideFace, ref bBarMark);
			// Only a TopSlabOutsideFace mark with at least one bar is drawn.
			if (fnd)
			{
				if (bBarMark.Quantity > 0)
				{
					// CoverPix centers a bar of Length across one box, or across the full culvert
					// width with several boxes, where the bar is cut at this view's right edge.
					if (m_oCulvertData.NumberOfBoxes == 1)
						CoverPix =
							(int) (ScaleFactor*(widthContent/2 - bBarMark.Length/24));
					else
						CoverPix =
							(int)
							(ScaleFactor*((2*tWid + m_oCulvertData.ClearSpan*m_oCulvertData.NumberOfBoxes +
							               iWid*(m_oCulvertData.NumberOfBoxes - 1))/2 - bBarMark.Length/24));

					//figure up the labelLength...
					labelLength = (bBarMark.Quantity/bBarMark.NumberOfSets - 1)*(float) bBarMark.Spacing/12;
					// Positions per set are Quantity/NumberOfSets with integer division. Example:
					// 40 bars, 2 sets, Spacing 12 over Length 40: 20 positions spanning 19,
					// starting at 20 − 9.5 = 10.5.
					StartPos = (float) heightContent/2 - labelLength/2;
					//draw the lead in line...
					start.X = pt.X - 15;
					end.X = pt.X - 5;
					start.Y = pt.Y;
					end.Y = pt.Y;
					dc.DrawLine(penBlue, start, end);

					//draw the first one
					start.X = pt.X - 15;
					end.X = pt.X - 5;
					start.Y = pt.Y - (int) (ScaleFactor*StartPos);
					end.Y = pt.Y - (int) (ScaleFactor*StartPos);
					dc.DrawLine(penBlue, start, end);
					//perp line
					start.X = pt.X - 10;
					end.X = pt.X - 10;
					start.Y = pt.Y;
					end.Y = pt.Y - (int) (ScaleFactor*StartPos);
					dc.DrawLine(penBlue, start, end);
					//build the string label...
					lab = string.Format("{0:D} {1} Bars @ {2}", bBarMark.Quantity/bBarMark.NumberOfSets, bBarMark.Mark,
						dimConvert.dFtInMstr(bBarMark.Spacing/12, 2));
					// The per-set count string is measured only to set textPos for the first
					// offset label's collision test.
					sz = dc.MeasureString(lab, fntSmall);
					textPos = pt.Y - (int) (ScaleFactor*heightContent/2) + (int) (sz.Width/2);
					//build the string labeloff
					lab = dimConvert.dFtInMstr(StartPos, 2);
					sz = dc.MeasureString(lab, fntSmall);
					start.X = pt.X - 30;
					start.Y = pt.Y - (int) (ScaleFactor*StartPos/2) + (int) (sz.Width/2);
					if (start.Y - (int) sz.Width <= textPos)
						start.Y = textPos + (int) sz.Width + 5;
					dc.TranslateTransform(start.X, start.Y);
					dc.RotateTransform(270);
					dc.DrawString(lab, fntSmall, brSolid, 0, 0);
					dc.RotateTransform(-270);
					dc.TranslateTransform((0 - start.X), (0 - start.Y));


					//draw the reinforcing....
					start.X = pt.X - 10;
					start.Y = pt.Y - (int) (ScaleFactor*StartPos);
					// Each of Quantity/NumberOfSets positions draws one bar line, Length long from
					// CoverPix for one box or to the right edge for several.
					for (ii = 0; ii < bBarMark.Quantity/bBarMark.NumberOfSets; ii++)
					{
						if (m_oCulvertData.NumberOfBoxes == 1)
							dc.DrawLine(penThinBlue, pt.X + CoverPix, pt.Y - (int) (ScaleFactor*StartPos),
								pt.X + CoverPix + (int) (ScaleFactor*bBarMark.Length/12),
								pt.Y - (int) (ScaleFactor*StartPos));
						else
							dc.DrawLine(penThinBlue, pt.X + CoverPix, pt.Y - (int) (ScaleFactor*StartPos),
								pt.X + (int) (ScaleFactor*widthContent), pt.Y - (int) (ScaleFactor*StartPos));
						StartPos = StartPos + bBarMark.Spacing/12;
					}
					// StartPos returns to the last position: 29.5 in the example, leaving 10.5 to
					// the far end.
					StartPos = StartPos - bBarMark.Spacing/12;

					end.X = pt.X - 10;
					end.Y = pt.Y - (int) (ScaleFactor*StartPos);
					dc.DrawLine(penBlue, start, end);

					//draw the guide line to it...
					dc.DrawLine(penBlue, pt.X - 15, end.Y, pt.X - 5, end.Y);
					dc.DrawLine(penBlue, pt.X - 15, pt.Y - (int) (ScaleFactor*heightContent), pt.X - 5,
						pt.Y - (int) (ScaleFactor*heightContent));
					dc.DrawLine(penBlue, pt.X - 10, end.Y, pt.X - 10, pt.Y - (int) (ScaleFactor*heightContent));

					// The label name is swapped for the inverted design only; the bar mark's own
					// Mark is unchanged.
					var labelMark = bBarMark.Mark;
					if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
					{
						labelMark = labelMark == "AE300" ? "AE400" : labelMark;
						labelMark = labelMark == "A300" ? "A400" : labelMark;
					}

					//build the string labeloff
					lab = string.Format("{0:D} {1} Bars @ {2}", bBarMark.Quantity/bBarMark.NumberOfSets, labelMark,
						dimConvert.dFtInMstr(bBarMark.Spacing/12, 2));
					sz = dc.MeasureString(lab, fntSmall);
					// textPos is the count label's upper end, the limit for the far offset label.
					textPos = pt.Y - (int) (ScaleFactor*heightContent/2) - (int) (sz.Width/2);

					// The far offset label is lifted 5 pixels above the count label if it would
					// overlap.
					lab = dimConvert.dFtInMstr(heightContent - StartPos, 2);
					sz = dc.MeasureString(lab, fntSmall);
					start.X = pt.X - 30;
					start.Y = pt.Y - (int) (ScaleFactor*heightContent) + (int) (ScaleFactor*(heightContent - StartPos)/2) +
					          (int) (sz.Width/2);
					if (start.Y >= textPos)
						start.Y = textPos - 5;
					dc.TranslateTransform(start.X, start.Y);
					dc.RotateTransform(270);
					dc.DrawString(lab, fntSmall, brSolid, 0, 0);
					dc.RotateTransform(-270);
					dc.TranslateTransform((0 - start.X), (0 - start.Y));

					// The centered count label uses the per-set count and the possibly swapped
					// mark name.
					lab = string.Format("{0:D} {1} Bars @ {2}", bBarMark.Quantity/bBarMark.NumberOfSets, labelMark,
						dimConvert.dFtInMstr(bBarMark.Spacing/12, 2));
					sz = dc.MeasureString(lab, fntSmall);
					start.X = pt.X - 30;
					start.Y = pt.Y - (int) (ScaleFactor*heightContent/2) + (int) (sz.Width/2);
					dc.TranslateTransform(start.X, start.Y);
					dc.RotateTransform(270);
					dc.DrawString(lab, fntSmall, brSolid, 0, 0);
					dc.RotateTransform(-270);
					dc.TranslateTransform((0 - start.X), (0 - start.Y));
				}
			}
		}

		/// <summary>
		/// Draws the TopSlabInsideFace mark in the one-box frame, with the same layout and per-set
		/// count (Quantity/NumberOfSets) as the outside-face view. For an inverted design the title
		/// becomes "Bottom Slab Int. Reinf.", the face lines are solid, and the marks A100 and
		/// AE100 are labeled A200 and AE200.
		/// </summary>
		private void DrawTopSlabIntReinfView(Graphics dc, Rectangle rectTopSlabIntReinf, bool IsPrinting)
		{
			int ft;
			if (m_oCulvertData.Units != UnitTypes.US)
				ft = 0;
			else
				ft = 1;
			var dimConvert = new Converter(ft == 1);

			var sz = new SizeF(0, 0);
			var pt = new Point(0, 0);
			var start = new Point(0, 0);
			var end = new Point(0, 0);

			var fntNormal = new Font("Arial", 9, FontStyle.Regular);
			Brush brSolid = Brushes.Black;

			float cht, leftMarg, rightMarg, TopMarg, BottomMarg, widthContent;
			var tWid = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcExtThick/12;
			var iWid = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcIntThick/12;
			var cntBox = new Rectangle();
			Brush bkgndBrush;
			var penDash = new Pen(Color.Black);
			penDash.DashStyle = DashStyle.Dash;
			var penSolid = new Pen(Color.Black);
			int ii;
			bool fnd;
			var bBarMark = new CBarMark();
			int CoverPix;
			float labelLength, StartPos;
			var penBlue = new Pen(Color.Black);
			string lab;
			var fntSmall = new Font("Arial", 7, FontStyle.Regular);
			var penThinBlue = new Pen(Color.Blue);
			int textPos;
			if (IsPrinting)
			{
				bkgndBrush = Brushes.White;
				penSolid.Width = 1.5f;
				penDash.Width = 1.5f;
			}
			else
				bkgndBrush = Brushes.LightGray;

			// The title depends on the design type and is centered along the bottom of the
			// rectangle.
			if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
			{
				sz = dc.MeasureString("Top Slab Int. Reinf.", fntNormal);
				pt.X = rectTopSlabIntReinf.Left + (int) ((rectTopSlabIntReinf.Width - sz.Width)/2);
				pt.Y = (int) (rectTopSlabIntReinf.Bottom - sz.Height - 2);
				dc.DrawString("Top Slab Int. Reinf.", fntNormal, brSolid, pt.X, pt.Y);
			}
			else
			{
				sz = dc.MeasureString("Bottom Slab Int. Reinf.", fntNormal);
				pt.X = rectTopSlabIntReinf.Left + (int) ((rectTopSlabIntReinf.Width - sz.Width) / 2);
				pt.Y = (int)(rectTopSlabIntReinf.Bottom - sz.Height - 2);
				dc.DrawString("Bottom Slab Int. Reinf.", fntNormal, brSolid, pt.X, pt.Y);
			}

			//top,bottom,left and right margins
			cht = 1.5f*sz.Height + 40; //b/c of title
			leftMarg = 40;
			rightMarg = 40;
			TopMarg = 40;
			BottomMarg = 40;


			//figure up the width
			if (m_oCulvertData.NumberOfBoxes == 1)
				widthContent = m_oCulvertData.ClearSpan + 2*tWid;
			else
				widthContent = m_oCulvertData.ClearSpan + tWid + iWid;

			//figure up the height
			var heightContent = m_oCulvertData.Length;

			//now determine the proportionality, width or height 
			//we base it off...
			var widthProp = Math.Abs((rectTopSlabIntReinf.Width - rightMarg - leftMarg)/widthContent);
			// ScaleFactor is the smaller of the width and length ratios, keeping the view inside
			// its rectangle.
			var heightProp = Math.Abs((rectTopSlabIntReinf.Height - TopMarg - cht)/heightContent);
			float ScaleFactor;
			if (widthProp < heightProp)
				ScaleFactor = widthProp;
			else
				ScaleFactor = heightProp;

			//initial offset
			pt.X = (int) (rectTopSlabIntReinf.Width/2 - ScaleFactor*widthContent/2) + rectTopSlabIntReinf.Left;
			pt.Y = rectTopSlabIntReinf.Top + (int) (rectTopSlabIntReinf.Height/2 + ScaleFactor*heightContent/2);

			if (m_oCulvertData.NumberOfBoxes == 1)
			{
				cntBox.X = pt.X;
				cntBox.Y = pt.Y - (int) (ScaleFactor*m_oCulvertData.Length);
				cntBox.Width = (int) (ScaleFactor*widthContent);
				cntBox.Height = (int) (ScaleFactor*m_oCulvertData.Length);
				dc.FillRectangle(bkgndBrush, cntBox);
				dc.DrawRectangle(penSolid, cntBox);
			}
			else
			{
				var triVertices = new Point[11];

				start.X = pt.X;
				start.Y = pt.Y;
				triVertices[0] = start;
				start.Y = pt.Y - (int) (ScaleFactor*m_oCulvertData.Length);
				triVertices[1] = start;
				start.X = pt.X + (int) (ScaleFactor*widthContent) + 5;
				triVertices[2] = start;
				start.Y = start.Y - 15;
				triVertices[3] = start;
				start.Y = pt.Y - (int) (ScaleFactor*heightContent/2) - 8;
				triVertices[4] = start;
				start.X = start.X - 5;
				start.Y = start.Y + 5;
				triVertices[5] = start;
				start.X = start.X + 10;
				start.Y = start.Y + 6;
				triVertices[6] = start;
				start.X = start.X - 5;
				start.Y = start.Y + 5;
				triVertices[7] = start;
				start.Y = pt.Y + 15;
				triVertices[8] = start;
				start.Y = pt.Y;
				triVertices[9] = start;
				start.X = pt.X;
				start.Y = pt.Y;
				triVertices[10] = start;

				dc.FillPolygon(bkgndBrush, triVertices);
				dc.DrawPolygon(penSolid, triVertices);
			}
			//draw the center line of the exterior wall
			start.X = pt.X + (int) (ScaleFactor*tWid);
			start.Y = pt.Y;
			end.X = start.X;
			end.Y = start.Y - (int) (ScaleFactor*m_oCulvertData.Length);
			// Solid face lines for an inverted design, dashed for every other design.
			if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
				dc.DrawLine(penDash, start, end);
			else
				dc.DrawLine(penSolid, start, end);

			//draw the center line of the interior wall
			start.X = start.X + (int) (ScaleFactor*m_oCulvertData.ClearSpan);
			end.X = start.X;
			if (m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided)
				dc.DrawLine(penDash, start, end);
			else
				dc.DrawLine(penSolid, start, end);

			// t slab int. reinf*********************************************************************************
			// int. reinf bars outside invent dim.
			fnd = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.TopSlabInsideFace, ref bBarMark);
			// Only a TopSlabInsideFace mark with at least one bar is drawn.
			if (fnd)
			{
				if (bBarMark.Quantity > 0)
				{
					//figure up the labelLength...
					labelLength = (bBarMark.Quantity/bBarMark.NumberOfSets - 1)*(float) bBarMark.Spacing/12;
					// StartPos centers the per-set run on the length, e.g. 11 positions at Spacing
					// 12 over Length 30 start at 10.
					StartPos = (float) heightContent/2 - labelLength/2;
					// CoverPix centers a bar of Length across one box, or across the full width
					// when there are several boxes.
					if (m_oCulvertData.NumberOfBoxes == 1)
						CoverPix =
							(int) (ScaleFactor*(widthContent/2 - bBarMark.Length/24));
					else
						CoverPix =
							(int)
							(ScaleFactor*((2*tWid + m_oCulvertData.ClearSpan*m_oCulvertData.NumberOfBoxes +
							               iWid*(m_oCulvertData.NumberOfBoxes - 1))/2 - bBarMark.Length/24));

					//draw the lead in line...
					start.X = pt.X - 15;
					end.X = pt.X - 5;
					start.Y = pt.Y;
					end.Y = pt.Y;
					dc.DrawLine(penBlue, start, end);

					//draw the first one
					start.X = pt.X - 15;
					end.X = pt.X - 5;
					start.Y = pt.Y - (int) (ScaleFactor*StartPos);
					end.Y = pt.Y - (int) (ScaleFactor*StartPos);
					dc.DrawLine(penBlue, start, end);
					// The count string is measured here, before the vertical line is drawn, only
					// to set textPos for the first offset label.
					lab = string.Format("{0:D} {1} Bars @ {2}", bBarMark.Quantity/bBarMark.NumberOfSets, bBarMark.Mark,
						dimConvert.dFtInMstr(bBarMark.Spacing/12, 2));
					sz = dc.MeasureString(lab, fntSmall);
					// textPos is the lower end of the centered count label.
					textPos = pt.Y - (int) (ScaleFactor*heightContent/2) + (int) (sz.Width/2);
					//perp line
					start.X = pt.X - 10;
					end.X = pt.X - 10;
					start.Y = pt.Y;
					end.Y = pt.Y - (int) (ScaleFactor*StartPos);
					dc.DrawLine(penBlue, start, end);
					//build the string labeloff
					lab = dimConvert.dFtInMstr(StartPos, 2);
					sz = dc.MeasureString(lab, fntSmall);
					start.X = pt.X - 30;
					start.Y = pt.Y - (int) (ScaleFactor*StartPos/2) + (int) (sz.Width/2);
					if (start.Y - (int) sz.Width <= textPos)
						start.Y = textPos + (int) sz.Width + 5;
					dc.TranslateTransform(start.X, start.Y);
					dc.RotateTransform(270);
					dc.DrawString(lab, fntSmall, brSolid, 0, 0);
					dc.RotateTransform(-270);
					dc.TranslateTransform((0 - start.X), (0 - start.Y));


					//draw the reinforcing....
					start.X = pt.X - 10;
					start.Y = pt.Y - (int) (ScaleFactor*StartPos);
					// One bar line per position, spaced by Spacing/12 along the length.
					for (ii = 0; ii < bBarMark.Quantity/bBarMark.NumberOfSets; ii++)
					{
						if (m_oCulvertData.NumberOfBoxes == 1)
							dc.DrawLine(penThinBlue, pt.X + CoverPix, pt.Y - (int) (ScaleFactor*StartPos),
								pt.X + CoverPix + (int) (ScaleFactor*bBarMark.Length/12),
								pt.Y - (int) (ScaleFactor*StartPos));
						else
							dc.DrawLine(penThinBlue, pt.X + CoverPix, pt.Y - (int) (ScaleFactor*StartPos),
								pt.X + (int) (ScaleFactor*widthContent), pt.Y - (int) (ScaleFactor*StartPos));
						StartPos = StartPos + bBarMark.Spacing/12;
					}
					// StartPos steps back to the last position drawn, 20 in the 11-position
					// example.
					StartPos = StartPos - bBarMark.Spacing/12;

					end.X = pt.X - 10;
					end.Y = pt.Y - (int) (ScaleFactor*StartPos);
					dc.DrawLine(penBlue, start, end);

					//draw the guide line to it...
					dc.DrawLine(penBlue, pt.X - 15, end.Y, pt.X - 5, end.Y);
					dc.DrawLine(penBlue, pt.X - 15, pt.Y - (int) (ScaleFactor*heightContent), pt.X - 5,
						pt.Y - (int) (ScaleFactor*heightContent));
					dc.DrawLine(penBlue, pt.X - 10, end.Y, pt.X - 10, pt.Y - (int) (ScaleFactor*heightContent));

					//build the string labeloff
					lab = string.Format("{0:D} {1} Bars @ {2}", bBarMark.Quantity/bBarMark.NumberOfSets, bBarMark.Mark,
						dimConvert.dFtInMstr(bBarMark.Spacing/12, 2));
					sz = dc.MeasureString(lab, fntSmall);
					// textPos switches to the count label's upper end for the far offset label.
					textPos = pt.Y - (int) (ScaleFactor*heightContent/2) - (int) (sz.Width/2);
					lab = dimConvert.dFtInMstr(heightContent - StartPos, 2);
					sz = dc.MeasureString(lab, fntSmall);
					start.X = pt.X - 30;
					start.Y = pt.Y - (int) (ScaleFactor*heightContent) + (int) (ScaleFactor*(heightContent - StartPos)/2) +
					          (int) (sz.Width/2);
					if (start.Y >= textPos)
						start.Y = textPos - 5;
					dc.TranslateTransform(start.X, start.Y);
					dc.RotateTransform(270);
					dc.DrawString(lab, fntSmall, brSolid, 0, 0);
					dc.RotateTransform(-270);
					dc.TranslateTransform((0 - start.X), (0 - start.Y));

					// The inverted design swaps two specific mark names for the label only.
					var labelMark = bBarMark.Mark;
					if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
					{
						labelMark = labelMark == "A100" ? "A200" : labelMark;
						labelMark = labelMark == "AE100" ? "AE200" : labelMark;
					}
					// The count label is drawn last, centered on the length 30 pixels left of the
					// outline.
					lab = string.Format("{0:D} {1} Bars @ {2}", bBarMark.Quantity/bBarMark.NumberOfSets, labelMark,
						dimConvert.dFtInMstr(bBarMark.Spacing/12, 2));
					sz = dc.MeasureString(lab, fntSmall);
					start.X = pt.X - 30;
					start.Y = pt.Y - (int) (ScaleFactor*heightContent/2) + (int) (sz.Width/2);
					dc.TranslateTransform(start.X, start.Y);
					dc.RotateTransform(270);
					dc.DrawString(lab, fntSmall, brSolid, 0, 0);
					dc.RotateTransform(-270);
					dc.TranslateTransform((0 - start.X), (0 - start.Y));
				}
			}
		}

		private void frmMainView_Activated(object sender, EventArgs e)
		{
		}

		private void frmMainView_Deactivate(object sender, EventArgs e)
		{
		}

		private void frmMainView_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Every close request is cancelled, so this view cannot be closed by the user (the
			// designer also hides its control box) and stays available for repainting and
			// printing.
			e.Cancel = true;
		}

		private void frmMainView_Load(object sender, EventArgs e)
		{
			// Load hooks the output panel's wheel to the zoom handler and sets the starting zoom
			// to 100 percent. Until this runs, rScale is 0.
			MouseWheel += frmMainView_MouseWheel;
			pnlOutput.MouseWheel += pnlOutput_MouseWheel;
			rScale = 100;
			// The initial scroll range of 400 by 3200 lets the stacked pages be scrolled before
			// any zoom step resizes the drawing panel.
			pnlOutput.AutoScrollMinSize = new Size(400, 3200);
		}

		private void pnlOutput_Paint(object sender, PaintEventArgs e)
		{
			// Paint handler for pnlMainViewDraw (hooked in InitializeComponent). It scales by the
			// zoom and draws every page (page 0) on screen.
			Graphics dc = e.Graphics;
			dc.ScaleTransform(rScale/100, rScale/100);
			// AutoScrollPosition is zero or negative, so using it as the offset moves the drawing
			// up and left as the panel scrolls.
			var offset = new Size(pnlMainViewDraw.AutoScrollPosition);
			DrawOutput(dc, offset, 0, false);
		}

		/// <summary>
		/// The views in page order: section and plan, the corner bars (left out with a full bottom
		/// slab whose top corner bar is U-shaped), the top slab bars and, with a full bottom slab,
		/// the bottom slab bars. A printed page draws its own views, 750 wide under the title
		/// block; the screen (page 0) draws them all, one page under the other.
		/// </summary>
		private void DrawOutput(Graphics dc, Size offset, int page, bool IsPrinting)
		{
			// A full bottom slab adds the bottom slab page. A CornerTopBar mark that exists and is
			// U-shaped drops the corner page in that case; with no such mark the corner page is
			// kept.
			bool fullBottomSlab = m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab;
			var cornerMark = new CBarMark();
			bool uShapedCorner = m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.CornerTopBar, ref cornerMark) &&
			                     cornerMark.Shape == BarShapeTypes.UShaped;
			// Each list entry is one page, and its index plus one is the page number the print
			// handlers request. This list and the page counts in the print handlers must change
			// together.
			var pages = new List<Action<Graphics, Rectangle, bool>[]> {new Action<Graphics, Rectangle, bool>[] {DrawSectionView, DrawPlanView}};
			if (!fullBottomSlab)
				pages.Add(new Action<Graphics, Rectangle, bool>[] {DrawTopSlabCornerReinfView});
			else if (!uShapedCorner)
				pages.Add(new Action<Graphics, Rectangle, bool>[] {DrawTopSlabCornerReinfView, DrawBottomSlabCornerReinView});
			pages.Add(new Action<Graphics, Rectangle, bool>[] {DrawTopSlabExtReinfView, DrawTopSlabIntReinfView});
			if (fullBottomSlab)
				pages.Add(new Action<Graphics, Rectangle, bool>[] {DrawBottomSlabExteriorReinfView, DrawBottomSlabInteriorReinfView});

			// On screen a 10-pixel gap is added at the top and left; printing uses the offset
			// exactly as given, (50, 120) from the print handlers.
			var top = offset.Height + (IsPrinting ? 0 : 10);
			var left = offset.Width + (IsPrinting ? 0 : 10);
			for (var i = 0; i < pages.Count; i++)
			{
				// A printed page draws only its own entry. A page number past the end of the list
				// draws no views, only the frame added by the caller.
				if (page != 0 && page != i + 1)
					continue;
				// The section and plan stand one above the other, the bar views side by side.
				var width = 750/pages[i].Length;
				for (var j = 0; j < pages[i].Length; j++)
					pages[i][j](dc, i == 0 ? new Rectangle(left, top + j*420, 750, 400) : new Rectangle(left + j*width, top, width, 700), IsPrinting);
				// Each page advances top by 840 (first page) or 720. On screen the first page
				// starts at 10, the second at 850 and the third at 1570.
				top += (i == 0 ? 820 : 700) + 20;
			}
		}

		private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
		{
			// Prints one page per call: counts the pages, draws the views for the next page at
			// offset (50, 120), adds the border, title block, header and footer, then tells the
			// print system whether another page follows.
			Graphics dc = e.Graphics;
			var offset = new Size(50, 120);
			Pen penBlack = Pens.Black;
			Brush brSolid = Brushes.Black;
			var pt = new Point(0, 0);
			var fntTitle = new Font("Arial", 16, FontStyle.Bold);
			var fontSize = 10.0f;
			// At a horizontal resolution of 1200 DPI, the title block and header fonts drop from
			// 10 to 8.5 points.
			if (dc.DpiX == 1200)
				fontSize = 8.5f;
			var fntBlock = new Font("Arial", fontSize, FontStyle.Regular);
			var fntHeader = new Font("Arial", fontSize, FontStyle.Regular);
			var fntFooter = new Font("Arial", 6, FontStyle.Regular);
			string lab;
			int numPages;
			Rectangle rectBorder, rectSheet;
			object[] attributes;
			SizeF szFooter;

			//figure up the number of pages
			if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
			{
				// A full bottom slab gives 4 pages, or 3 when the top corner mark is U-shaped;
				// otherwise 3. These counts match the page lists DrawOutput builds.
				numPages = 4;
				var cornerMark = new CBarMark();
				if (m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.CornerTopBar, ref cornerMark))
				{
					if (cornerMark.Shape == BarShapeTypes.UShaped)
						numPages = numPages - 1;
				}
			}
			else
				numPages = 3;
			// Skewed cast-in-place culverts and mesh projects take their count from the bar
			// schedule's Quantity instead: 2 pages, one more above 30, and one per 47 (rounded up)
			// beyond 92. Quantity 100 gives 2 + 1 + ceil(8/47) = 4. Pages beyond DrawOutput's list
			// print only the frame and text.
			if ((m_oCulvertData.CulvertType == CulvertTypes.CastInPlace &&
			     !(m_oCulvertData.LeftEndSkewAngle == 90 && m_oCulvertData.RightEndSkewAngle == 90)) ||
			    m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
			{
				numPages = 2;
				if (m_oCulvertData.BarSchedule.Quantity > 30)
					numPages = numPages + 1;
				if (m_oCulvertData.BarSchedule.Quantity > 92)
				{
					var extraPages = (m_oCulvertData.BarSchedule.Quantity - 92f)/47f;
					numPages = numPages + (int) Math.Ceiling(extraPages);
				}
			}

			// The counter is advanced after drawing, so the first call draws page 1 and the title
			// block reads "p. 1 of N".
			DrawOutput(dc, offset, m_iPagesPrinted + 1, true);
			m_iPagesPrinted = m_iPagesPrinted + 1;

			//the border and title block
			rectBorder = new Rectangle(50, 35, (int) e.PageSettings.PrintableArea.Width - 100, (int) e.PageSettings.PrintableArea.Height - 70);
			dc.DrawRectangle(penBlack, rectBorder);
			pt.X = rectBorder.Left;
			pt.Y = rectBorder.Top;
			dc.DrawString(m_oCulvertData.Licensee, fntTitle, brSolid, pt);
			// A 175 × 85 box at the top right holds blank sheet and check fields, the designer,
			// the current date and time, and the page number.
			rectSheet = new Rectangle(rectBorder.Right - 175, rectBorder.Top, 175, 85);
			dc.DrawRectangle(penBlack, rectSheet);
			lab = "Sht_____of_____";
			pt.X = rectSheet.Left;
			pt.Y = rectSheet.Top;
			dc.DrawString(lab, fntBlock, brSolid, pt);
			pt.Y = pt.Y + fntBlock.Height;
			lab = string.Format("By:{0}", m_oCulvertData.Designer);
			dc.DrawString(lab, fntBlock, brSolid, pt);
			pt.Y = pt.Y + fntBlock.Height;
			lab = "Ck:________";
			dc.DrawString(lab, fntBlock, brSolid, pt);
			pt.Y = pt.Y + fntBlock.Height;
			lab = string.Format("{0}", DateTime.Now);
			dc.DrawString(lab, fntBlock, brSolid, pt);
			pt.Y = pt.Y + fntBlock.Height;
			lab = string.Format("p. {0:D} of {1:d}", m_iPagesPrinted, numPages);
			dc.DrawString(lab, fntBlock, brSolid, pt);

			pt.X = rectBorder.Left;
			pt.Y = rectBorder.Top;
			// Rules under the title and under the sheet box frame the header lines: project and
			// task with the client beside, then the job number with the file name beside.
			dc.DrawLine(penBlack, rectBorder.Left, rectBorder.Top + (int) (1.1*fntTitle.Height), rectSheet.Left,
				rectBorder.Top + (int) (1.1*fntTitle.Height));
			dc.DrawLine(penBlack, rectBorder.Left, rectSheet.Bottom, rectSheet.Left, rectSheet.Bottom);
			pt.Y = pt.Y + (int) (1.2*fntTitle.Height);
			lab = string.Format("Project  : {0}", m_oCulvertData.ProjectName);
			dc.DrawString(lab, fntHeader, brSolid, pt);
			pt.Y = pt.Y + fntHeader.Height;
			lab = string.Format("Task     : {0}", m_oCulvertData.Task);
			dc.DrawString(lab, fntHeader, brSolid, pt);
			pt.X = pt.X + 300;
			lab = string.Format("Client: {0}", m_oCulvertData.Client);
			dc.DrawString(lab, fntHeader, brSolid, pt);
			pt.X = rectBorder.Left;
			pt.Y = pt.Y + fntHeader.Height;
			lab = string.Format("Job No.  : {0}", m_oCulvertData.JobNo);
			dc.DrawString(lab, fntHeader, brSolid, pt);
			pt.X = pt.X + 200;
			lab = string.Format("File: {0}", m_oCulvertData.FileName);
			dc.DrawString(lab, fntHeader, brSolid, pt);

			//the footer
			attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof (AssemblyProductAttribute), false);
			if (attributes.Length == 0)
				lab = "";
			else
				lab = ((AssemblyProductAttribute) attributes[0]).Product;
			attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof (AssemblyDescriptionAttribute), false);
			if (attributes.Length == 0)
				lab = lab ?? "";
			else
				lab = lab + " - " + ((AssemblyDescriptionAttribute) attributes[0]).Description;
			lab = lab + ", version " + Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." +
			      Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString("00");
			pt.X = rectBorder.X;
			pt.Y = rectBorder.Bottom;
			dc.DrawString(lab, fntFooter, brSolid, pt);
			attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof (AssemblyCopyrightAttribute), false);
			if (attributes.Length == 0)
				lab = "";
			else
				lab = ((AssemblyCopyrightAttribute) attributes[0]).Copyright;
			attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof (AssemblyCompanyAttribute), false);
			if (attributes.Length == 0)
				lab = lab ?? "";
			else
				lab = lab + " " + ((AssemblyCompanyAttribute) attributes[0]).Company + "(vendor.example)";
			szFooter = dc.MeasureString(lab, fntFooter);
			pt.X = rectBorder.Right - (int) szFooter.Width;
			dc.DrawString(lab, fntFooter, brSolid, pt);

			// After the last page the counter returns to 0, so a later print or preview starts
			// again at page 1.
			if (m_iPagesPrinted == numPages)
			{
				e.HasMorePages = false;
				m_iPagesPrinted = 0;
			}
			else
				e.HasMorePages = true;
		}

		/// <summary>
		/// Same page layout and page count as printDocument1_PrintPage, for a caller that drives
		/// printing itself. After the last page it resets the counter and sets FinishedDoc to true,
		/// leaving HasMorePages as it came in; on earlier pages it sets HasMorePages to true.
		/// </summary>
		public void PrintPages(ref PrintPageEventArgs e, ref bool FinishedDoc)
		{
			Graphics dc = e.Graphics;
			var offset = new Size(50, 120);
			Pen penBlack = Pens.Black;
			Brush brSolid = Brushes.Black;
			var pt = new Point(0, 0);
			var fntTitle = new Font("Arial", 16, FontStyle.Bold);
			var fontSize = 10.0f;
			if (dc.DpiX == 1200)
				fontSize = 8.5f;
			var fntBlock = new Font("Arial", fontSize, FontStyle.Regular);
			var fntHeader = new Font("Arial", fontSize, FontStyle.Regular);
			var fntFooter = new Font("Arial", 6, FontStyle.Regular);
			string lab;
			int numPages;
			Rectangle rectBorder, rectSheet;
			object[] attributes;
			SizeF szFooter;

			//figure up the number of pages
			if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
			{
				numPages = 4;
				var cornerMark = new CBarMark();
				if (m_oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.CornerTopBar, ref cornerMark))
				{
					if (cornerMark.Shape == BarShapeTypes.UShaped)
						numPages = numPages - 1;
				}
			}
			else
				numPages = 3;
			if ((m_oCulvertData.CulvertType == CulvertTypes.CastInPlace &&
			     !(m_oCulvertData.LeftEndSkewAngle == 90 && m_oCulvertData.RightEndSkewAngle == 90)) ||
			    m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
			{
				numPages = 2;
				if (m_oCulvertData.BarSchedule.Quantity > 30)
					numPages = numPages + 1;
				if (m_oCulvertData.BarSchedule.Quantity > 92)
				{
					var extraPages = (m_oCulvertData.BarSchedule.Quantity - 92f)/47f;
					numPages = numPages + (int) Math.Ceiling(extraPages);
				}
			}

			// As in printDocument1_PrintPage, the page is drawn before the counter moves, so the
			// counter must start at 0 for a new document.
			DrawOutput(dc, offset, m_iPagesPrinted + 1, true);
			m_iPagesPrinted = m_iPagesPrinted + 1;

			//the border and title block
			rectBorder = new Rectangle(50, 35, (int) e.PageSettings.PrintableArea.Width - 100, (int) e.PageSettings.PrintableArea.Height - 70);
			dc.DrawRectangle(penBlack, rectBorder);
			pt.X = rectBorder.Left;
			pt.Y = rectBorder.Top;
			dc.DrawString(m_oCulvertData.Licensee, fntTitle, brSolid, pt);
			rectSheet = new Rectangle(rectBorder.Right - 175, rectBorder.Top, 175, 85);
			dc.DrawRectangle(penBlack, rectSheet);
			lab = "Sht_____of_____";
			pt.X = rectSheet.Left;
			pt.Y = rectSheet.Top;
			dc.DrawString(lab, fntBlock, brSolid, pt);
			pt.Y = pt.Y + fntBlock.Height;
			lab = string.Format("By:{0}", m_oCulvertData.Designer);
			dc.DrawString(lab, fntBlock, brSolid, pt);
			pt.Y = pt.Y + fntBlock.Height;
			lab = "Ck:________";
			dc.DrawString(lab, fntBlock, brSolid, pt);
			pt.Y = pt.Y + fntBlock.Height;
			lab = string.Format("{0}", DateTime.Now);
			dc.DrawString(lab, fntBlock, brSolid, pt);
			pt.Y = pt.Y + fntBlock.Height;
			lab = string.Format("p. {0:D} of {1:d}", m_iPagesPrinted, numPages);
			dc.DrawString(lab, fntBlock, brSolid, pt);

			pt.X = rectBorder.Left;
			pt.Y = rectBorder.Top;
			dc.DrawLine(penBlack, rectBorder.Left, rectBorder.Top + (int) (1.1*fntTitle.Height), rectSheet.Left,
				rectBorder.Top + (int) (1.1*fntTitle.Height));
			dc.DrawLine(penBlack, rectBorder.Left, rectSheet.Bottom, rectSheet.Left, rectSheet.Bottom);
			pt.Y = pt.Y + (int) (1.2*fntTitle.Height);
			lab = string.Format("Project  : {0}", m_oCulvertData.ProjectName);
			dc.DrawString(lab, fntHeader, brSolid, pt);
			pt.Y = pt.Y + fntHeader.Height;
			lab = string.Format("Task     : {0}", m_oCulvertData.Task);
			dc.DrawString(lab, fntHeader, brSolid, pt);
			pt.X = pt.X + 300;
			lab = string.Format("Client: {0}", m_oCulvertData.Client);
			dc.DrawString(lab, fntHeader, brSolid, pt);
			pt.X = rectBorder.Left;
			pt.Y = pt.Y + fntHeader.Height;
			lab = string.Format("Job No.  : {0}", m_oCulvertData.JobNo);
			dc.DrawString(lab, fntHeader, brSolid, pt);
			pt.X = pt.X + 200;
			lab = string.Format("File: {0}", m_oCulvertData.FileName);
			dc.DrawString(lab, fntHeader, brSolid, pt);

			//the footer
			attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof (AssemblyProductAttribute), false);
			if (attributes.Length == 0)
				lab = "";
			else
				lab = ((AssemblyProductAttribute) attributes[0]).Product;
			attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof (AssemblyDescriptionAttribute), false);
			if (attributes.Length == 0)
				lab = lab ?? "";
			else
				lab = lab + " - " + ((AssemblyDescriptionAttribute) attributes[0]).Description;
			lab = lab + ", version " + Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." +
			      Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString("00");
			pt.X = rectBorder.X;
			pt.Y = rectBorder.Bottom;
			dc.DrawString(lab, fntFooter, brSolid, pt);
			attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof (AssemblyCopyrightAttribute), false);
			if (attributes.Length == 0)
				lab = "";
			else
				lab = ((AssemblyCopyrightAttribute) attributes[0]).Copyright;
			attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof (AssemblyCompanyAttribute), false);
			if (attributes.Length == 0)
				lab = lab ?? "";
			else
				lab = lab + " " + ((AssemblyCompanyAttribute) attributes[0]).Company + "(vendor.example)";
			szFooter = dc.MeasureString(lab, fntFooter);
			pt.X = rectBorder.Right - (int) szFooter.Width;
			dc.DrawString(lab, fntFooter, brSolid, pt);

			// Reaching numPages ends the document for this caller and readies the counter for the
			// next one.
			if (m_iPagesPrinted == numPages)
			{
				m_iPagesPrinted = 0;
				FinishedDoc = true;
			}
			else
				e.HasMorePages = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The designer's components are released only on an explicit Dispose (disposing true);
			// the base form then releases its own resources.
			if (disposing && components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMainView));
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
			this.pnlOutput = new System.Windows.Forms.Panel();
			this.pnlMainViewDraw = new System.Windows.Forms.Panel();
			this.pnlOutput.SuspendLayout();
			this.SuspendLayout();
			// 
			// printDialog1
			// 
			this.printDialog1.Document = this.printDocument1;
			this.printDialog1.UseEXDialog = true;
			// 
			// printDocument1
			// 
			this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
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
			// pnlOutput
			// 
			this.pnlOutput.BackColor = System.Drawing.SystemColors.ScrollBar;
			this.pnlOutput.Controls.Add(this.pnlMainViewDraw);
			this.pnlOutput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlOutput.Location = new System.Drawing.Point(0, 0);
			this.pnlOutput.Name = "pnlOutput";
			this.pnlOutput.Size = new System.Drawing.Size(693, 345);
			this.pnlOutput.TabIndex = 0;
			// 
			// pnlMainViewDraw
			// 
			this.pnlMainViewDraw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
			this.pnlMainViewDraw.AutoScroll = true;
			this.pnlMainViewDraw.BackColor = System.Drawing.SystemColors.Window;
			this.pnlMainViewDraw.Location = new System.Drawing.Point(-43, 27);
			this.pnlMainViewDraw.Name = "pnlMainViewDraw";
			this.pnlMainViewDraw.Size = new System.Drawing.Size(816, 318);
			this.pnlMainViewDraw.TabIndex = 0;
			this.pnlMainViewDraw.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlOutput_Paint);
			// 
			// frmMainView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(693, 345);
			this.ControlBox = false;
			this.Controls.Add(this.pnlOutput);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmMainView";
			this.Text = "Main View";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Activated += new System.EventHandler(this.frmMainView_Activated);
			this.Deactivate += new System.EventHandler(this.frmMainView_Deactivate);
			this.Load += new System.EventHandler(this.frmMainView_Load);
			this.pnlOutput.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}

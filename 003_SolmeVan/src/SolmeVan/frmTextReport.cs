/*
 * Builds the text report as a list of lines and hands it to frmTextOutput to show and print. The
 * lines run in a fixed order: the project's input under CULVERT, MATERIALS and LOADS headings with
 * the truck list, then one results table per truck and fill depth, then the reinforcement summary
 * and the ratings summary, each after a page break marker. Truck letters from GetTruckKey label
 * the trucks and order the tables. Export writes the same lines to a file, and the print and
 * preview commands each wire a fresh PrintDocument to the base class's PrintPages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evvivex;
using Renledex;
using SolmeVan.Critical_Sections;

namespace SolmeVan
{
	/// <summary>
	/// The text report window: the project's input, the results at the critical sections of each
	/// truck and fill depth, the reinforcement and the ratings summary, as plain text that can be
	/// printed or exported.
	/// </summary>
	public class frmTextReport : frmTextOutput
	{
		public frmTextReport(frmMain MainForm, CulvertProject data, ResultsLibrary results)
			: base(data, results, "frmTextReport", "Text Report")
		{
		}

		/// <summary>
		/// A one-letter key for each analysis truck, by its name, in the order of the truck list:
		/// the tables print "(A) HL-93" and the report lists the keys.
		/// </summary>
		public static Dictionary<string, string> GetTruckKey(CulvertProject culvertProj)
		{
			var keys = new Dictionary<string, string>();
			// Each new name gets the letter of the count so far: names HL-93, HS20, HL-93 give A
			// and B, and the 27th distinct name wraps back to A because the count is taken modulo
			// 26.
			foreach (CTruck truck in culvertProj.Trucks.AnalysisTrucks.Values)
				if (!keys.ContainsKey(truck.Name))
					keys.Add(truck.Name, ((char)('A' + keys.Count % 26)).ToString());
			return keys;
		}

		/// <summary>
		/// Ratings are inventory and operating rating factors; the railway specification (AREMA)
		/// rates no such factors, so its tables show NC.
		/// </summary>
		public static bool DoesThisSpecificationHaveRatings(CulvertProject culvertProj)
		{
			return !culvertProj.IsSpecificationAREMA();
		}

		/// <summary>
		/// The ratings table of the ratings summary window, with the report's heading when
		/// RatingSummaryHeader is false.
		/// </summary>
		public static List<string> TextReport_RatingsSummary(Dictionary<string, string> TruckKey, CulvertProject culvertProj, ResultsLibrary Results, bool RatingSummaryHeader)
		{
			return frmRatingsSummary.CreateRatingsSummary(TruckKey, culvertProj, Results, RatingSummaryHeader);
		}

		protected override IEnumerable<string> CreateOutput()
		{
			var cp = m_oCulvertData;
			var cv = new Converter(cp.Units == UnitTypes.US);
			var keys = GetTruckKey(cp);
			var lines = new List<string>
			{
				"TEXT REPORT",
				"===========",
				" ",
				"Project: " + cp.ProjectName, "Culvert: " + cp.CulvertName, "Job No.: " + cp.JobNo,
				"Client: " + cp.Client, "Designer: " + cp.Designer, "Task: " + cp.Task, "File: " + cp.FileName,
				" ",
				"Specification: " + cp.Specification + "    " + (cp.ProgramOperation == ProgramOperationTypes.DesignMode ? "Design Mode" : "Analysis Mode"),
				" ",
				"CULVERT",
				"-------",
				Row("Number of cells", cp.NumberOfBoxes.ToString(), ""),
				Row("Clear span", cv.dFtM(cp.ClearSpan, 2, 3), cv.ft_m),
				Row("Clear height", cv.dFtM(cp.ClearHeight, 2, 3), cv.ft_m),
				Row("Top slab thickness", cv.dInMm(cp.TopSlabThickness, 2, 0), cv.in_mm),
				Row("Bottom slab thickness", cv.dInMm(cp.BottomSlabThickness, 2, 0), cv.in_mm),
				Row("Exterior wall thickness", cv.dInMm(cp.ExteriorWallThickness, 2, 0), cv.in_mm),
				Row("Interior wall thickness", cv.dInMm(cp.InteriorWallThickness, 2, 0), cv.in_mm),
				Row("Top haunch (horizontal x vertical)", cv.dInMm(cp.TopHaunchX, 2, 0) + " x " + cv.dInMm(cp.TopHaunchY, 2, 0), cv.in_mm),
				Row("Bottom haunch (horizontal x vertical)", cv.dInMm(cp.BottomHaunchX, 2, 0) + " x " + cv.dInMm(cp.BottomHaunchY, 2, 0), cv.in_mm),
				Row("Length", cv.dFtM(cp.Length, 2, 3), cv.ft_m),
				Row("Skew angle", cp.CulvertSkewAngle.ToString("0.0"), "deg"),
				Row("Bottom slab support", cp.BottomSlabSupport.ToString(), ""),
				" ",
				"MATERIALS",
				"---------",
				Row("Concrete strength f'c", cv.dKsiMpa(cp.ConcreteStrength_Bot, 2, 1), cv.ksi_mpa),
				Row("Concrete density", cv.dKcfKgm3(cp.ConcreteDensity_Bot, 3, 0), cv.kcf_kgm3),
				Row("Reinforcement yield strength fy", cv.dKsiMpa(cp.SteelYield, 2, 1), cv.ksi_mpa),
				Row("Reinforcement", cp.ReinforcementType.ToString(), ""),
				Row("Cover, top slab / bottom slab / walls", cv.dInMm(cp.CoverExteriorTopSlab, 2, 0) + " / " + cv.dInMm(cp.CoverExteriorBottomSlab, 2, 0) + " / " + cv.dInMm(cp.CoverExteriorWalls, 2, 0), cv.in_mm),
				" ",
				"LOADS",
				"-----",
				Row("Soil density", cv.dKcfKgm3(cp.SoilDensity, 3, 0), cv.kcf_kgm3),
				Row("Fill depth" + (cp.UseRangeOfFillDepths ? "s" : ""), cp.UseRangeOfFillDepths
					? cv.dFtM(cp.MinFillDepth, 2, 3) + " to " + cv.dFtM(cp.MaxFillDepth, 2, 3) + " by " + cv.dFtM(cp.FillDepthIncrement, 2, 3)
					: cv.dFtM(cp.FillDepth, 2, 3), cv.ft_m),
				Row("Future wearing surface unit weight", cv.dKcfKgm3(cp.FutureWearingSurface, 3, 0), cv.kcf_kgm3),
				Row("Surcharge depth", cv.dFtM(cp.SurchargeDepth, 2, 3), cv.ft_m),
				" ",
				"Trucks:"
			};
			// Trucks whose IsZero is true are left out of this list but still hold a letter, so
			// the letters shown can skip one.
			foreach (CTruck truck in cp.Trucks.AnalysisTrucks.Values)
				if (!truck.IsZero())
					lines.Add(string.Format("  ({0}) {1,-20} {2,-8} {3}", keys[truck.Name], truck.Name, truck.Type,
						truck.IncludeInAnalysis ? "included in the analysis" : "not included"));

			// The marker shows as a blank line on screen and makes the printout start a new page.
			lines.Add("page break");
			lines.Add("RESULTS AT THE CRITICAL SECTIONS");
			lines.Add("================================");
			string moment = cv.kft_kNm + "/" + cv.ft_m, force = cv.kFt_kNm;
			// Only pairs whose truck name has a letter are listed, sorted by that letter and then
			// by fill depth, so each truck's tables sit together from the shallowest fill up.
			foreach (KeyValuePair<ResultsLibrary.TruckAndFill, ArrayList> pair in ResultsLib.CriticleSectionResults
				.Where(p => keys.ContainsKey(p.Key.truckName)).OrderBy(p => keys[p.Key.truckName]).ThenBy(p => p.Key.FillDepth))
			{
				lines.Add(" ");
				lines.Add(string.Format("Truck: ({0}) {1}    Fill depth: {2} {3}", keys[pair.Key.truckName], pair.Key.truckName, cv.dFtM(pair.Key.FillDepth, 2, 3), cv.ft_m));
				lines.Add(string.Format("{0,-10}{1,-6}{2,10}{3,10}{4,10}{5,10}{6,10}{7,9}{8,9}{9,9}{10,9}", "Member", "Loc", "Mu", "Pu", "Vu", "Mr", "As prov", "RF Mom", "", "RF Shr", ""));
				lines.Add(string.Format("{0,-10}{1,-6}{2,10}{3,10}{4,10}{5,10}{6,10}{7,9}{8,9}{9,9}{10,9}", "", "", moment, force, force, moment, cv.in2ft_mm2m, "INV", "OP", "INV", "OP"));
				// Moments, axial forces and shears are multiplied by the Converter's factors and
				// printed to two decimals; the four ratings go through Rating.
				foreach (CriticalSection cs in pair.Value)
					lines.Add(string.Format("{0,-10}{1,-6}{2,10:0.00}{3,10:0.00}{4,10:0.00}{5,10:0.00}{6,10}{7,9}{8,9}{9,9}{10,9}", cs.MemberString, cs.Location,
						cs.DesignMoment * cv.k_to_kN, cs.AxialForce * cv.klf_to_kNm, cs.DesignShear * cv.klf_to_kNm, cs.ResistingMoment * cv.k_to_kN,
						cv.dIn2ftMm2m(cs.AsProv, 3, 0), Rating(cs.InvLoadRatingMoment, cp), Rating(cs.OperLoadRatingMoment, cp),
						Rating(cs.InvLoadRatingShear, cp), Rating(cs.OperLoadRatingShear, cp)));
			}

			// The two summaries come from the same builders as their own windows; false asks for
			// the report's heading on the ratings table.
			lines.Add("page break");
			lines.AddRange(frmReinfSummary.CreateReinforcementSummary(cp));
			lines.Add("page break");
			lines.AddRange(TextReport_RatingsSummary(keys, cp, ResultsLib, false));
			return lines;
		}

		private static string Row(string label, string value, string unit)
		{
			// Pads the label to 40 characters: Row("Skew angle", "15.0", "deg") gives Skew angle,
			// then 30 spaces, then ": 15.0 deg".
			return string.Format("{0,-40}: {1} {2}", label, value, unit);
		}

		private static string Rating(float rating, CulvertProject cp)
		{
			// A rating over 100, or any rating under a specification without ratings, prints as
			// NC: 150 gives NC and 1.234 gives 1.23.
			return rating > 100 || !DoesThisSpecificationHaveRatings(cp) ? "NC" : rating.ToString("0.00");
		}

		/// <summary>
		/// Writes the report as plain text; page breaks become blank lines.
		/// </summary>
		public void ExportTextReport(string fileName)
		{
			// Writes the lines last built by UpdateForm, which the form's Load event runs; before
			// that the list is empty, and so is the file.
			File.WriteAllLines(fileName, m_oOutput.Select(line => line == "page break" ? "" : line));
		}

		private PrintDocument CreatePrintDocument()
		{
			var document = new PrintDocument { DocumentName = Text };
			// Each PrintPage event draws one page. PrintPages sets HasMorePages while lines
			// remain, and at the end resets its page count, so the next print starts again from
			// the first line.
			document.PrintPage += (sender, e) =>
			{
				bool finished = false;
				PrintPages(ref e, ref finished, false);
			};
			return document;
		}

		public void PrintDocument()
		{
			// A new document is made per call, and the report is printed only when the dialog
			// returns OK.
			using (var dlgPrint = new PrintDialog { UseEXDialog = true, Document = CreatePrintDocument() })
				if (dlgPrint.ShowDialog() == DialogResult.OK)
					dlgPrint.Document.Print();
		}

		public void PrintPreview()
		{
			// The preview draws its pages through the same PrintPage handler, and because
			// PrintPages resets at the last page, printing afterwards starts again from page 1.
			using (var preview = new PrintPreviewDialog { Document = CreatePrintDocument() })
				preview.ShowDialog();
		}
	}
}

using System.Collections.Generic;
using Renledex;

namespace SolmeVan
{
	/// <summary>
	/// The reinforcement summary window: the bar schedule that the analysis left in the project.
	/// </summary>
	public class frmReinfSummary : frmTextOutput
	{
		public frmReinfSummary(frmMain MainForm, CulvertProject data, ResultsLibrary results)
			: base(data, results, "frmReinfSummary", "Reinforcement Summary")
		{
		}

		protected override IEnumerable<string> CreateOutput()
		{
			return CreateReinforcementSummary(m_oCulvertData);
		}

		/// <summary>
		/// One row per bar mark: size, spacing, length, and the steel area required and provided.
		/// </summary>
		public static List<string> CreateReinforcementSummary(CulvertProject culvertProj)
		{
			var cv = new Converter(culvertProj.Units == UnitTypes.US);
			var lines = new List<string> { " ", "REINFORCEMENT SUMMARY", "=====================", " " };
			if (culvertProj.BarSchedule == null || culvertProj.BarSchedule.Quantity == 0)
			{
				lines.Add("No reinforcement has been designed.");
				return lines;
			}
			lines.Add(string.Format("{0,-7}{1,-34}{2,5}{3,11}{4,11}{5,12}{6,12}", "Mark", "Location", "Size",
				"Spa," + cv.in_mm, "Len," + cv.in_mm, "As req", "As prov"));
			lines.Add(string.Format("{0,-7}{1,-34}{2,5}{3,11}{4,11}{5,12}{6,12}", "", "", "", "", "", cv.in2ft_mm2m, cv.in2ft_mm2m));
			for (int i = 0; i < culvertProj.BarSchedule.Quantity; i++)
			{
				CBarMark mark = culvertProj.BarSchedule.GetBarMark(i);
				lines.Add(string.Format("{0,-7}{1,-34}{2,5}{3,11}{4,11}{5,12}{6,12}", mark.Mark, mark.LocationType, mark.Size,
					cv.dInMm(mark.Spacing, 2, 0), cv.dInMm(mark.Length, 2, 0), cv.dIn2ftMm2m(mark.AsRequired, 3, 0), cv.dIn2ftMm2m(mark.AsProvided, 3, 0)));
			}
			return lines;
		}
	}
}

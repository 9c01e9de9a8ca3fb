using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace SolmeVan
{
	/// <summary>
	/// An MDI child of frmMain that shows lines of text in a fixed-width font and prints them page
	/// by page; a "page break" line shows as a blank line and starts a new printed page. The text
	/// report and the reinforcement summary differ only in the lines they build.
	/// </summary>
	public abstract class frmTextOutput : Form
	{
		protected ResultsLibrary ResultsLib;
		protected CulvertProject m_oCulvertData;
		protected readonly List<string> m_oOutput = new List<string>();
		private readonly TextBox txtOutput;
		private int m_iPagesPrinted;
		private int m_iPreviousOutputArrayIndex;

		protected frmTextOutput(CulvertProject data, ResultsLibrary results, string name, string title)
		{
			m_oCulvertData = data;
			ResultsLib = results;
			Name = name;
			Text = title;
			ShowIcon = false;
			txtOutput = new TextBox { Name = "txtOutput", Multiline = true, ReadOnly = true, WordWrap = false, ScrollBars = ScrollBars.Both,
				Dock = DockStyle.Fill, BackColor = SystemColors.Window, Font = new Font(FontFamily.GenericMonospace, 9f) };
			Controls.Add(txtOutput);
			Load += (sender, e) => UpdateForm();
		}

		public CulvertProject CulvertDataObject { get { return m_oCulvertData; } set { m_oCulvertData = value; } }
		public CCulvert CulvertResultsObject { get; set; }
		public CCulvertAnalysis CulvertAnalysisObject { get; set; }

		protected abstract IEnumerable<string> CreateOutput();

		public void UpdateForm()
		{
			m_oOutput.Clear();
			m_oOutput.AddRange(CreateOutput());
			txtOutput.Lines = m_oOutput.Select(line => line == "page break" ? "" : line).ToArray();
		}

		// The text box scrolls with the wheel itself, so there is no filter to add or remove.
		public void AddScrollWheelMessageFilter() { }
		public void RemoveScrollWheelMessageFilter() { }

		/// <summary>
		/// Prints one page per call from where the last page stopped. With SkipPage nothing is
		/// drawn and another page is asked for, so the output starts on a fresh page.
		/// </summary>
		public void PrintPages(ref PrintPageEventArgs e, ref bool FinishedDoc, bool SkipPage)
		{
			if (SkipPage) { e.HasMorePages = true; return; }
			if (m_iPagesPrinted == 0) m_iPreviousOutputArrayIndex = 0;

			Font font = new Font(FontFamily.GenericMonospace, 9f);
			float lineHeight = font.GetHeight(e.Graphics), x = e.MarginBounds.Left, y = e.MarginBounds.Top;
			e.Graphics.DrawString(string.Format("{0} - {1}   p. {2}", Text, m_oCulvertData.FileName, m_iPagesPrinted + 1), font, Brushes.Black, x, y);
			y += 2 * lineHeight;

			int i = m_iPreviousOutputArrayIndex;
			for (; i < m_oOutput.Count && y + lineHeight <= e.MarginBounds.Bottom; i++, y += lineHeight)
			{
				if (m_oOutput[i] == "page break") { i++; break; }
				e.Graphics.DrawString(m_oOutput[i], font, Brushes.Black, x, y);
			}
			m_iPreviousOutputArrayIndex = i;
			m_iPagesPrinted++;

			if (i >= m_oOutput.Count)
			{
				m_iPagesPrinted = 0;
				FinishedDoc = true;
			}
			else e.HasMorePages = true;
		}
	}
}

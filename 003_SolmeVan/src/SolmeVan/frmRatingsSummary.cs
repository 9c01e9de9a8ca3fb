/*
 * Shows a ratings summary as a text report and can also print it. On load and on UpdateForm,
 * FillOutputArrayLists rebuilds m_oOutput as a list of text lines: either a fixed "no trucks"
 * notice or the table from CreateRatingsSummary, then three blank lines. The Paint handler of
 * pnlRatingsSummary draws those lines in a monospaced font sized by rScale and resizes the scroll
 * area of pnlOutput to fit. Ctrl plus the mouse wheel changes rScale. PrintPages is called once
 * per print page and keeps its position in m_oOutput between calls through m_iPagesPrinted and
 * m_iPreviousOutputArrayIndex.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using Renledex;
using Evvivex;
using SolmeVan.Critical_Sections;

using System.Drawing.Printing;

namespace SolmeVan
{
	/// <summary>
	/// Borderless, maximized form. The outer panel pnlOutput scrolls, and the inner panel
	/// pnlRatingsSummary is the white page the report is drawn on.
	/// </summary>
	public class frmRatingsSummary : System.Windows.Forms.Form
	{
        /// <summary>
        /// Set by FillOutputArrayLists to the height of the unscaled 9 pt report font.
        /// </summary>
        public int lineSpacing;
        public CulvertProject m_oCulvertData;
        public CulvertProject CulvertDataObject { get { return m_oCulvertData;} set { m_oCulvertData = value; } }
        public CCulvert CulvertResultsObject { get { return m_oCulvert; } set { m_oCulvert = value; } }
        public CCulvertAnalysis CulvertAnalysisObject { get { return m_oCulvertAnalysis; } set { m_oCulvertAnalysis = value; } }
        public ResultsLibrary ResultsLib = new ResultsLibrary();
        private CCulvert m_oCulvert = new CCulvert();
        public Dictionary<string, int> DesignErrors;

        private System.Windows.Forms.Panel pnlOutput;
        private System.Windows.Forms.Panel pnlRatingsSummary;

		private int m_iScrollOffsetY = 0;
        /// <summary>
        /// Report lines as strings. A line equal to "page break" is drawn blank on screen and ends
        /// a page when printing.
        /// </summary>
        private ArrayList m_oOutput = new ArrayList();
        private CCulvertAnalysis m_oCulvertAnalysis = new CCulvertAnalysis(null);
        private Ini.IniFile m_oIniFile;
		private System.ComponentModel.Container components = null;
		private frmMain Main;
		/// <summary>
		/// Length in characters of the longest line in m_oOutput, found by FillOutputArrayLists.
		/// </summary>
		private int HorizLength;
		/// <summary>
		/// Zoom percentage, where 100 is normal size. The wheel handler changes it in steps of 10
		/// and keeps it between 10 and 400.
		/// </summary>
		private float rScale;
        /// <summary>
        /// Print state that carries over between PrintPages calls: the number of pages already
        /// printed and the index of the first line of the next page.
        /// </summary>
        private int m_iPagesPrinted;
        private int m_iPreviousOutputArrayIndex;

		/// <summary>
		/// Stores the project, the main form and the results before InitializeComponent, so Load
		/// can read them. It also hooks the wheel events that give focus and zoom, and starts at
		/// 100 percent.
		/// </summary>
		public frmRatingsSummary(frmMain MainForm, CulvertProject data, ResultsLibrary results)
		{
            m_oCulvertData = data;
			Main = MainForm;
            ResultsLib = results;
            InitializeComponent();
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(frmRatingsSummary_MouseWheel);

            pnlOutput.MouseWheel += new System.Windows.Forms.MouseEventHandler(pnlOutput_MouseWheel);
         
			rScale=100;

		}
        /// <summary>
        /// Moves focus to pnlOutput so the following wheel messages reach that panel, which scrolls
        /// or zooms.
        /// </summary>
        public void frmRatingsSummary_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.pnlOutput.Focus();
        }
		public void pnlOutput_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{

			if ((System.Windows.Forms.Control.ModifierKeys & Keys.Control) == Keys.Control) // Control key
			{
				// e.Delta / MouseWheelScrollDelta is integer division, so each full notch (120)
				// moves the zoom by 10 and a partial delta moves it by 0. For example, from 100
				// one notch up gives 110. The test rejects a result of 0, so 10 is the smallest
				// zoom.
				if ((rScale + 10 * (e.Delta / SystemInformation.MouseWheelScrollDelta)>1) && (rScale + 10 * (e.Delta / SystemInformation.MouseWheelScrollDelta)<1000))
				{
					rScale=rScale + 10 * (e.Delta / SystemInformation.MouseWheelScrollDelta);
                	// Only values up to 400 are shown in the status bar. One notch up from 400
                	// gives 410, which passes the range test and is then pulled back to 400
                	// without a status update.
                	if ((rScale) < 401) 
					Main.UpdateStatusBar(Convert.ToString(rScale));
                    
					else rScale=400;
					
					// Page width grows in proportion to the zoom. At 150 percent it is 816 * 1.5 =
					// 1224 pixels.
					pnlRatingsSummary.Width = Convert.ToInt32(816 * (rScale/100));
					// Centers the page inside the outer panel. When the page is wider than the
					// panel the offset is clamped to 0, so the page starts at the left edge.
					int iWidth = (pnlOutput.Width - pnlRatingsSummary.Width)/2;
					
					if (iWidth < 0) iWidth = 0;
					
					// AutoScrollPosition.X is zero or negative, so adding it keeps the page placed
					// correctly while the panel is scrolled sideways.
					pnlRatingsSummary.Left = iWidth + pnlOutput.AutoScrollPosition.X;
					pnlRatingsSummary.Invalidate();
					pnlOutput.Invalidate();
				}	
			}

		}
		private void frmRatingsSummary_Load(object sender, System.EventArgs e)
		{
            // Builds the report lines once the form loads. m_oCulvertData must already be set at
            // that point.
            this.FillOutputArrayLists(m_oCulvertData.Trucks, ResultsLib);

		}

		private void frmRatingsSummary_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

		}

		private void frmRatingsSummary_Activated(object sender, System.EventArgs e)
		{
		}

		private void frmRatingsSummary_Deactivate(object sender, System.EventArgs e)
		{
		}

        /// <summary>
        /// Runs only the designer setup. m_oCulvertData and Main stay unset, so they must be
        /// assigned, for example through CulvertDataObject, before Load or a zoom.
        /// </summary>
        public frmRatingsSummary()
		{		
			InitializeComponent();


		}

		/// <summary>
		/// Shifts the drawing by the scroll offset of the sending panel before drawing every report
		/// line.
		/// </summary>
		private void pnlRatingsSummary_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			System.Drawing.Size oscrollPosition = new System.Drawing.Size(pnlOutput.AutoScrollPosition);
			Point oscrollPositionPoint = ((System.Windows.Forms.Panel)sender).AutoScrollPosition;
			e.Graphics.TranslateTransform(oscrollPositionPoint.X,oscrollPositionPoint.Y);

			DrawOutput(g);
		}


        /// <summary>
        /// Draws every line of m_oOutput from top to bottom at x = 10 and returns the total height
        /// it used through AutoScrollMinSize.
        /// </summary>
        private void DrawOutput(Graphics dc)
        {
            Point Location = new Point();

            // The font size follows the zoom, so at 150 percent it is 9 * 1.5 = 13.5 pt.
            Font LcFont = new Font("Lucida Console", 9f * rScale / 100, System.Drawing.FontStyle.Regular);
            Brush fontBrush = System.Drawing.Brushes.Black;
            Brush highlightBrush = System.Drawing.Brushes.Red;

            // If Lucida Console is not installed, GDI+ substitutes another family and Name no
            // longer matches. Courier New is then used so the fixed-width columns still line up.
            if (LcFont.Name != "Lucida Console")
            {
                LcFont = new Font("Courier New", 9f * rScale / 100, System.Drawing.FontStyle.Regular);
            }

            Location.X = 10;

            for (int j = 0; j < this.m_oOutput.Count; j++)
            {
                string Line = (string)this.m_oOutput[j];

                // The marker keeps its line slot on screen but shows as a blank line.
                if (Line == "page break") Line = " ";

                bool Highlighted = false;
                int lineLength = Line.Count();
                // A line is drawn red when it has a "*" that is followed by a space and not
                // preceded by another "*", or when its last character is "*". For example, "RF
                // 0.85 * x" is red and "** x" is not. The loop stops one character early so Line[i
                // + 1] stays in range, and lines shorter than two characters are never red.
                for (int i = 0; i < lineLength - 1; i++)
                {
                    string prevLetter = " ";
                    if (i > 0) prevLetter = System.Convert.ToString(Line[i - 1]);

                    string Letter = System.Convert.ToString(Line[i]);
                    string nextLetter = System.Convert.ToString(Line[i + 1]);

                    if ((Letter == "*") && (nextLetter == " ") && (prevLetter != "*"))
                    {
                        Highlighted = true;
                        break;

                    }
                    else if (i == lineLength - 2)
                    {
                        if (nextLetter == "*")
                        {
                            Highlighted = true;
                            break;
                        }
                    }
                }

                if (Highlighted == false)
                    dc.DrawString(Line, LcFont, fontBrush, Location);
                else
                    dc.DrawString(Line, LcFont, highlightBrush, Location);
                // Lines are stacked using the height of the scaled font, so the total height grows
                // with the zoom.
                Location.Y = Location.Y + LcFont.Height;
            }
            // Runs on every paint, so the scroll range always matches the current zoom's page
            // width and total line height.
            pnlOutput.AutoScrollMinSize = new Size((int)((float)pnlRatingsSummary.Width), Location.Y);
        
        }



		/// <summary>
		/// Builds the same line list as FillOutputArrayLists, except the table lines come from
		/// frmTextReport.TextReport_RatingsSummary.
		/// </summary>
		private void FillOutputArrayLists_Old(Evvivex.TruckLibrary truckLibrary, ResultsLibrary resultsLibrary)	
		{
			int num;
            if (m_oCulvertData.Units != UnitTypes.US) num = 0;
			else num = 1;
			
			Converter Convert = new Converter(num != 0);
			
            m_oOutput.Clear();
			
            string RatingsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal); 
            RatingsPath += "\\Renledex Software\\Renledex Culvert\\";

            if (!System.IO.Directory.Exists(RatingsPath))
                System.IO.Directory.CreateDirectory(RatingsPath);

            m_oIniFile = new Ini.IniFile(RatingsPath + "private.ini");


            Dictionary<string, string> TruckKey = frmTextReport.GetTruckKey(m_oCulvertData);

            if (m_oCulvertData.Trucks.AnalysisTrucks.ContainsKey("Zero") && m_oCulvertData.Trucks.AnalysisTrucks.Count <= 1)
            {
                List<string> Lines = new List<string>();
                Lines.Add(" ");
                Lines.Add("RATINGS SUMMARY");
                Lines.Add("================");
                Lines.Add(" ");
                Lines.Add("No trucks are present in the design.");

                this.m_oOutput.AddRange(Lines);
            }
            else
            {this.m_oOutput.AddRange(frmTextReport.TextReport_RatingsSummary(TruckKey, m_oCulvertData, resultsLibrary, true));}

            this.m_oOutput.Add("");
            this.m_oOutput.Add("");
            this.m_oOutput.Add("");

			Font PrintFont = new System.Drawing.Font("Lucida Console",9f,System.Drawing.FontStyle.Regular);
			m_iScrollOffsetY = (m_oOutput.Count + 1) * PrintFont.Height;
			pnlOutput.AutoScrollMinSize = new System.Drawing.Size(400, m_iScrollOffsetY);
			lineSpacing = PrintFont.Height;
			HorizLength = 0;

			foreach (string st in m_oOutput)
			{
				int TempHorizLength=0; 
				string str = st;
				for (int s = 0; s < str.Length; s++)
				{
					char CurrentLetter = str[s];
					TempHorizLength++;

				}
				if (TempHorizLength > HorizLength)
					HorizLength = TempHorizLength;
			}
    	}

        /// <summary>
        /// Clears and rebuilds m_oOutput from m_oCulvertData and the given results, then resets the
        /// scroll size and the line measurements. Callers repaint the panel to show the result.
        /// </summary>
        private void FillOutputArrayLists(Evvivex.TruckLibrary truckLibrary, ResultsLibrary resultsLibrary)
        {
            int num;
            if (m_oCulvertData.Units != UnitTypes.US) num = 0;
            else num = 1;

            Converter Convert = new Converter(num != 0);

            m_oOutput.Clear();

            // Makes sure a folder exists under the user's Documents folder, then opens an ini file
            // there into m_oIniFile.
            string RatingsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            RatingsPath += "\\Renledex Software\\Renledex Culvert\\";

            if (!System.IO.Directory.Exists(RatingsPath))
                System.IO.Directory.CreateDirectory(RatingsPath);

            m_oIniFile = new Ini.IniFile(RatingsPath + "private.ini");


            // Maps each truck name to the short key that CreateRatingsSummary prints in front of
            // that name.
            Dictionary<string, string> TruckKey = frmTextReport.GetTruckKey(m_oCulvertData);

            // The notice is shown when the only analysis truck is the one keyed "Zero". Any other
            // truck produces the table.
            if (m_oCulvertData.Trucks.AnalysisTrucks.ContainsKey("Zero") && m_oCulvertData.Trucks.AnalysisTrucks.Count <= 1)
            {
                List<string> Lines = new List<string>();
                Lines.Add(" ");
                Lines.Add("RATINGS SUMMARY");
                Lines.Add("================");
                Lines.Add(" ");
                Lines.Add("No trucks are present in the design.");

                this.m_oOutput.AddRange(Lines); 
            }
            else
            {this.m_oOutput.AddRange(CreateRatingsSummary(TruckKey, m_oCulvertData, resultsLibrary, true));}

            // Three blank lines pad the end of the report.
            this.m_oOutput.Add("");
            this.m_oOutput.Add("");
            this.m_oOutput.Add("");

            Font PrintFont = new System.Drawing.Font("Lucida Console", 9f, System.Drawing.FontStyle.Regular);
            // First scroll height, using the unscaled font. For example, 40 lines with a 12-pixel
            // font give (40 + 1) * 12 = 492. DrawOutput replaces it on the next paint.
            m_iScrollOffsetY = (m_oOutput.Count + 1) * PrintFont.Height;
            pnlOutput.AutoScrollMinSize = new System.Drawing.Size(400, m_iScrollOffsetY);
            lineSpacing = PrintFont.Height;
            HorizLength = 0;

            // Finds the character count of the longest line. Each pass counts one string's
            // characters.
            foreach (string st in m_oOutput)
            {
                int TempHorizLength = 0;
                string str = st;
                for (int s = 0; s < str.Length; s++)
                {
                    char CurrentLetter = str[s];
                    TempHorizLength++;

                }
                if (TempHorizLength > HorizLength)
                    HorizLength = TempHorizLength;
            }
        }

        /// <summary>
        /// Prints one page per call. The caller passes SkipPage to skip drawing; otherwise the page
        /// is drawn. When the last page is drawn, FinishedDoc becomes true and the page counter is
        /// reset; otherwise HasMorePages is set so another call follows.
        /// </summary>
        public void PrintPages(ref PrintPageEventArgs e, ref bool FinishedDoc, bool SkipPage)
        {
            Graphics Dc = e.Graphics;
            Point GLoc = new Point();
            Font PrintFont = new Font("Lucida Console", 9f, System.Drawing.FontStyle.Regular);
            Brush TextBrush = Brushes.Black;
            string sOut;
            int TotalPages, TempStart;
            Size Margins = new Size(20, 30);
            // Lines per page excluding the headings. For example, a page height of 1100 with a
            // 12-unit font gives (1100 - 60) / 12 - 5 = 81.
            int lpp = (e.PageBounds.Height - 2 * Margins.Height) / PrintFont.Height;
            lpp -= 5; //this is to calculate the number of output lines to a page, 5 is due to the headings in the page.
            // X position of the right-hand heading column, 150 units left of the right margin.
            int hLoc = e.PageBounds.Right - Margins.Width - 150; //for the right hand specification

            //lines per page is how many lines printed per page

            if (!SkipPage)
            {
                // Counts pages before printing. A new page starts at each "page break" marker
                // except one at the very end, and after every lpp text lines unless the next line
                // is already a marker, which would otherwise leave an empty page.
                int TempLines = 0;
                TotalPages = 1;
                for (int i = 0; i < m_oOutput.Count; i++)
                {
                    if ((string)m_oOutput[i] == "page break")
                    {
                        TotalPages++;
                        TempLines = 0;
                        if (i == m_oOutput.Count - 1) TotalPages--;
                    }
                    else
                    {
                        TempLines++;
                        if (TempLines == lpp)
                        {
                            if (i != m_oOutput.Count - 1)
                            {
                                if ((string)m_oOutput[i + 1] != "page break")
                                {
                                    TotalPages++;
                                    TempLines = 0;
                                    if (i == m_oOutput.Count - 1) TotalPages--;
                                }
                            }
                            else
                            {
                                TotalPages++;
                                TempLines = 0;
                                if (i == m_oOutput.Count - 1) TotalPages--;
                            }
                        }
                    }
                }

                if (m_iPagesPrinted == 0) m_iPreviousOutputArrayIndex = 0;

                // Same font fallback as on screen, so printed columns stay aligned.
                if (PrintFont.Name != "Lucida Console")
                {
                    PrintFont = new Font("Courier New", 9F, FontStyle.Regular);
                }

                //print the first line
                GLoc.X = Margins.Width;
                GLoc.Y = Margins.Height;

                GLoc.X = hLoc;
                sOut = "Sht:____of____"; 
                Dc.DrawString(sOut, PrintFont, TextBrush, GLoc);
                GLoc.Y = GLoc.Y + PrintFont.Height;
                GLoc.X = Margins.Width;

                // Product name from the assembly attributes, followed by the major.minor.build
                // version. The name is empty when the attribute is absent.
                object[] rcV = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false); //version
                if (rcV.Length == 0) sOut = ""; else sOut = ((System.Reflection.AssemblyProductAttribute)rcV[0]).Product;
                sOut = sOut + " v" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." +
                    System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString("") + "." +
                    System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build.ToString("") + " ";
                Dc.DrawString(sOut, PrintFont, TextBrush, GLoc);

                GLoc.X = hLoc;
                sOut = string.Format("By:{0} Chk:____", m_oCulvertData.Designer);
                Dc.DrawString(sOut, PrintFont, TextBrush, GLoc);
                GLoc.Y = GLoc.Y + PrintFont.Height;
                GLoc.X = Margins.Width;

                object[] version = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), false);
                if (version.Length == 0) sOut = ""; else sOut = ((System.Reflection.AssemblyCopyrightAttribute)version[0]).Copyright;

                object[] version1 = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCompanyAttribute), false);
                if (version1.Length == 0)
                    sOut = sOut ?? "";
                else
                    sOut = sOut + " " + ((System.Reflection.AssemblyCompanyAttribute)version1[0]).Company + "(www.RenledexSoftware.example)";

                Dc.DrawString(sOut, PrintFont, TextBrush, GLoc);

                GLoc.X = hLoc;
                DateTime Dt = DateTime.Now;
                // Current local date and time in the default culture format.
                sOut = $"{Dt}";
                Dc.DrawString(sOut, PrintFont, TextBrush, GLoc);
                GLoc.Y = GLoc.Y + PrintFont.Height;
                GLoc.X = Margins.Width;

                //print the second line
                sOut = $"Filename: {m_oCulvertData.FileName}";
                Dc.DrawString(sOut, PrintFont, TextBrush, GLoc);

                //print the right side of the page
                GLoc.X = hLoc;
                // This page's number out of the total counted above.
                sOut = $"Culvert p. {m_iPagesPrinted + 1} of {TotalPages}";
                Dc.DrawString(sOut, PrintFont, TextBrush, GLoc);

                GLoc.Y = GLoc.Y + PrintFont.Height;
                GLoc.X = Margins.Width;
                // Last line index for this page, clamped to the end of the list.
                TempStart = m_iPreviousOutputArrayIndex + lpp;

                if (TempStart > m_oOutput.Count - 1) TempStart = m_oOutput.Count - 1;
                GLoc.X = Margins.Width;

                for (int i = m_iPreviousOutputArrayIndex; i <= TempStart; i++)
                {
                    sOut = (string)m_oOutput[i];

                    if (sOut != "page break")
                    {
                        Dc.DrawString(sOut, PrintFont, TextBrush, GLoc);
                        GLoc.Y = GLoc.Y + PrintFont.Height;
                    }
                    else
                    {
                        // A marker ends the page early. Recording its index makes the next page
                        // start just after it, so the marker is used up.
                        TempStart = i;
                        //FormFeed (^L)
                        break;
                    }
                }
                // The next call starts after the last line handled here.
                m_iPreviousOutputArrayIndex = TempStart + 1;
                m_iPagesPrinted++;

                if (m_iPagesPrinted >= TotalPages || !(m_iPreviousOutputArrayIndex < m_oOutput.Count - 1))
                {
                    m_iPagesPrinted = 0;
                    FinishedDoc = true;
                }
                else e.HasMorePages = true;
            }
            else e.HasMorePages = true;
        }


        public void UpdateForm()
        {
            // Rebuilds the lines from the current project. They appear at the panel's next
            // repaint.
            FillOutputArrayLists(m_oCulvertData.Trucks, ResultsLib);
        }

        public void RemoveScrollWheelMessageFilter()
        {
        }

        //-----------------------------
        public void AddScrollWheelMessageFilter()
        {
        }

        /// <summary>
        /// For each non-zero truck that is included in the analysis, finds the critical section
        /// with the lowest inventory flexure rating and the one with the lowest inventory shear
        /// rating. It then formats one fixed-width row for that truck under a three-line column
        /// heading. RatingSummaryHeader chooses between the report title and the sub-table title.
        /// </summary>
        public static List<string> CreateRatingsSummary(Dictionary<string, string> TruckKey, CulvertProject culvertProj, ResultsLibrary Results, bool RatingSummaryHeader)
        {
            List<string> lOutput = new List<string>();


            lOutput.Add(" ");
            if (!RatingSummaryHeader)
            {
                lOutput.Add("Summary of Ratings Table:");
                lOutput.Add("-------------------------");
            }
            else
            {
                lOutput.Add("RATINGS SUMMARY");
                lOutput.Add("================");
            }
            lOutput.Add("                              Flexure                                     Shear");
            lOutput.Add("             ------------------------------------------   -------------------------------------------");
            lOutput.Add("Truck         RF(INV)    RF(OP)    Controlling Point        RF(INV)    RF(OP)    Controlling Point   ");
            lOutput.Add("             ------------------------------------------   -------------------------------------------");

            foreach (KeyValuePair<string, CTruck> TruckPair in culvertProj.Trucks.AnalysisTrucks)
            {
                CTruck oTruck = TruckPair.Value;

                if (!oTruck.IsZero())
                {
                    if (oTruck.IncludeInAnalysis)
                    {
                        // The start values are larger than any expected rating, so the first
                        // matching section replaces them.
                        double InvestMoment = 10000;
                        double InvestShear = 10000;
                        int intShear = 0;
                        int intMoment = 0;
                        ResultsLibrary.TruckAndFill currentTruckAndFillMoment = new ResultsLibrary.TruckAndFill();
                        ResultsLibrary.TruckAndFill currentTruckAndFillShear = new ResultsLibrary.TruckAndFill();

                        // Each results entry maps a truck-and-fill key to a list of critical
                        // sections. The winner is remembered as that key plus its position in the
                        // list, because the same position is read back below.
                        foreach (var SumPair in Results.CriticleSectionResults)
                        {
                            //Find all the minimum values 
                            int index = -1;
                            foreach (CriticalSection oCriticalSection in SumPair.Value)
                            {
                                index = index + 1;
                                if (oCriticalSection.TruckName == oTruck.Name)
                                {
                                    CriticalSection current = oCriticalSection;
                                    double invFlexureRating = current.InvLoadRatingMoment;
                                    double invShearRating = current.InvLoadRatingShear;

                                    // Strict comparison, so when ratings tie the first section
                                    // found is kept.
                                    if (InvestMoment > invFlexureRating)
                                    {
                                        InvestMoment = invFlexureRating;
                                        intMoment = index;
                                        currentTruckAndFillMoment.truckName = oCriticalSection.TruckName;
                                        currentTruckAndFillMoment.FillDepth = current.FillDepth;
                                    }
                                    if (InvestShear > invShearRating)
                                    {
                                        InvestShear = invShearRating;
                                        intShear = index;
                                        currentTruckAndFillShear.truckName = oCriticalSection.TruckName;
                                        currentTruckAndFillShear.FillDepth = oCriticalSection.FillDepth;
                                    }
                                }
                            }
                        }

                        // Reads the winning flexure section back by its key and position to get
                        // its member, location and both ratings.
                        ArrayList alEntries = Results.CriticleSectionResults[currentTruckAndFillMoment];
                        CriticalSection currentCriticalRF = (CriticalSection)alEntries[intMoment];
                        string sTempFillStr = currentTruckAndFillMoment.FillDepth.ToString("#0.00");

                        int LimstateFlex = currentCriticalRF.MemberNumber; //was limstate
                        string SectFlex = currentCriticalRF.Location;

                        string InvLoadFlex = currentCriticalRF.InvLoadRatingMoment.ToString("##0.00");
                        string OperLoadFlex = currentCriticalRF.OperLoadRatingMoment.ToString("##0.00");

                        CriticalSection currentCriticalRFShear = (CriticalSection)Results.CriticleSectionResults[currentTruckAndFillShear][intShear];
                        string sTempFillStrShear = currentTruckAndFillShear.FillDepth.ToString("#0.00");

                        int LimstateShear = currentCriticalRFShear.MemberNumber; //was limstate
                        string SectShear = currentCriticalRFShear.Location; //this would be what is printed on the summary sheet

                        string InvLoadShear = currentCriticalRFShear.InvLoadRatingShear.ToString("##0.00");
                        string OperLoadShear = currentCriticalRFShear.OperLoadRatingShear.ToString("##0.00");

                        // For this design type, members 2 and 5 are labeled as 4 and 7.
                        // GetControllingLocationName then names 4 "Bottom Slab" and gives 7 its
                        // default "Int Wall" label.
                        if (culvertProj.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                        {
                            if (LimstateFlex == 2) LimstateFlex = 4;
                            else if (LimstateFlex == 5) LimstateFlex = 7;

                            if (LimstateShear == 2) LimstateShear = 4;
                            else if (LimstateShear == 5) LimstateShear = 7;
                        }

                        // Ratings above 100 are printed as "  NC  ", six characters wide to match
                        // the padded number columns.
                        if (currentCriticalRF.InvLoadRatingMoment > 100)
                            InvLoadFlex = "  NC  ";

                        if (currentCriticalRF.OperLoadRatingMoment > 100)
                            OperLoadFlex = "  NC  ";

                        if (currentCriticalRFShear.InvLoadRatingShear > 100)
                            InvLoadShear = "  NC  ";

                        if (currentCriticalRFShear.OperLoadRatingShear > 100)
                            OperLoadShear = "  NC  ";

                        //if the specification has no ratings, then all ratings are NC
                        if (frmTextReport.DoesThisSpecificationHaveRatings(culvertProj) == false)
                        {
                            InvLoadFlex = "  NC  ";
                            OperLoadFlex = "  NC  ";
                            InvLoadShear = "  NC  ";
                            OperLoadShear = "  NC  ";
                        }

                        // Pads the fill strings to 5 characters, the section names to 4, and the
                        // ratings to 6. For example, "0.85" becomes "  0.85".
                        while (sTempFillStr.Count() < 5)
                            sTempFillStr = " " + sTempFillStr;

                        while (sTempFillStrShear.Count() < 5)
                            sTempFillStrShear = " " + sTempFillStrShear;

                        //culvert section is at values 3, and 4
                        while (SectFlex.Count() < 4)
                            SectFlex = SectFlex + " ";

                        while (SectShear.Count() < 4)
                            SectShear = SectShear + " ";

                        while (InvLoadFlex.Count() < 6)
                            InvLoadFlex = " " + InvLoadFlex;

                        while (InvLoadShear.Count() < 6)
                            InvLoadShear = " " + InvLoadShear;

                        while (OperLoadFlex.Count() < 6)
                            OperLoadFlex = " " + OperLoadFlex;

                        while (OperLoadShear.Count() < 6)
                            OperLoadShear = " " + OperLoadShear;


                        string sTruckName = oTruck.Name;
                        //we want to print the Special name instead of the truck name
                        string sTruckKey = TruckKey[oTruck.Name];

                        string str = $"({sTruckKey}) ";
                        // Truck name cut or padded to exactly 8 characters. For example, "HS20"
                        // becomes "HS20    ".
                        for (int i = 0; i < 8; i++)
                        {
                            if (i < sTruckName.Count())
                                str = str + sTruckName.ElementAt(i);
                            else
                                str = str + " ";
                        }

                        // Columns default to NC and a blank location. Inventory ratings fill the
                        // inventory columns and the locations; operating ratings fill their own
                        // columns and fill the locations only when inventory is off.
                        string sFmove = "NC";
                        string sDes = "NC";
                        string sDi = "NC";
                        string sDd = "NC";
                        string schtung = "             ";
                        string schter = "             ";
                        if (oTruck.Inv_Rating)
                        {
                            sFmove = InvLoadFlex.ToString();
                            sDi = InvLoadShear.ToString();
                            schtung = GetControllingLocationName(LimstateFlex, SectFlex);
                            schter = GetControllingLocationName(LimstateShear, SectShear);
                        }
                        if (oTruck.Op_Rating)
                        {
                            sDes = OperLoadFlex.ToString();
                            sDd = OperLoadShear.ToString();
                            if (!oTruck.Inv_Rating)
                            {
                                schtung = GetControllingLocationName(LimstateFlex, SectFlex);
                                schter = GetControllingLocationName(LimstateShear, SectShear);
                            }
                        }


                        string sLine1 = string.Format("{0}{1}     {2}      {3}", new object[]
                        {
                            str,
                            sFmove,
                            sDes,
                            schtung
                        });

                        string sLine2 = string.Format("     {0}     {1}      {2}", new object[]
                        {
                            sDi,
                            sDd,
                            schter
                        });

                        // Flexure and shear halves are joined into a single line per truck.
                        lOutput.Add(sLine1 + sLine2);
                    }
                }
            }



            return lOutput;
        }

        /// <summary>
        /// Turns a member number into a label, followed by the section text and padding. For
        /// example, member 2 with section "A   " gives "Top Slab, A       ". Members 5 and 6 get no
        /// trailing padding, and any number outside 1 to 6 is labeled "Int Wall".
        /// </summary>
        private static string GetControllingLocationName(int mem, string section)
        {
            string str;

            string ConSect = "";
            if (mem == 1)
            {
                str = "Ext Wall, ";
                ConSect = "    ";
            }
            else if (mem == 2)
            {
                str = "Top Slab, ";
                ConSect = "    ";
            }
            else if (mem == 3)
            {
                str = "Int Wall, ";
                ConSect = "    ";
            }
            else if (mem == 4)
            {
                str = "Bottom Slab, ";
                ConSect = " ";
            }
            else if ((mem == 5))
            {
                str = "Int Top Slab, ";
            }
            else if ((mem == 6))
            {
                str = "Int Bot Slab, ";
            }
            else
            {
                str = "Int Wall, ";
                ConSect = "    ";
            }
            return str + section + ConSect;
        }





		/// <summary>
		/// Frees the designer component container, if one was created, before the base form
		/// cleanup.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
        /// pnlOutput fills the form, and pnlRatingsSummary sits inside it, anchored top and bottom,
        /// with the Paint handler attached. The form has no border and opens maximized.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlOutput = new System.Windows.Forms.Panel();
            this.pnlRatingsSummary = new System.Windows.Forms.Panel();
            this.pnlOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlOutput
            // 
            this.pnlOutput.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.pnlOutput.Controls.Add(this.pnlRatingsSummary);
            this.pnlOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOutput.Location = new System.Drawing.Point(0, 0);
            this.pnlOutput.Margin = new System.Windows.Forms.Padding(5);
            this.pnlOutput.Name = "pnlOutput";
            this.pnlOutput.Size = new System.Drawing.Size(1842, 940);
            this.pnlOutput.TabIndex = 0;

            // 
            // pnlRatingsSummary
            // 
            this.pnlRatingsSummary.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.pnlRatingsSummary.AutoScroll = true;
            this.pnlRatingsSummary.BackColor = System.Drawing.SystemColors.Window;
            this.pnlRatingsSummary.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.pnlRatingsSummary.Location = new System.Drawing.Point(386, 33);
            this.pnlRatingsSummary.Margin = new System.Windows.Forms.Padding(5);
            this.pnlRatingsSummary.Name = "pnlRatingsSummary";
            this.pnlRatingsSummary.Size = new System.Drawing.Size(1088, 1600);
            this.pnlRatingsSummary.TabIndex = 0;
            this.pnlRatingsSummary.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlRatingsSummary_Paint);
            // 
            // frmRatingsSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1842, 940);
            this.ControlBox = false;
            this.Controls.Add(this.pnlOutput);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRatingsSummary";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ratings Summary";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.frmRatingsSummary_Activated);
            this.Deactivate += new System.EventHandler(this.frmRatingsSummary_Deactivate);
            this.Load += new System.EventHandler(this.frmRatingsSummary_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmRatingsSummary_Paint);
            this.pnlOutput.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}

/*
 * Handles the main window's project life cycle: restoring and saving window placement and a
 * four-entry recent-files list in a per-user INI file, opening culvert project files, and starting
 * a new project. Every route that opens a project (startup file, Open dialog, recent-file items)
 * ends in OpenFile(string), which reads the file and hands the data to LoadCulvertData.
 * LoadCulvertData runs the analysis, opens the views and enables the project commands. Closing
 * prompts to save when the document is dirty, writes settings, and ends the process unless
 * m_bNewFile marks the close as part of NewProject. The two print handlers set the shared print
 * flags that printDocument1's page events read.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SolmeVan
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shows an BELNETECWare BrDR system error as a warning. The event's debug message follows
        /// the fixed heading.
        /// </summary>
        private static void SysError_ErrorEvent(Object sender, BELNETEC.BrDR.Sys.Error.SysErrorEventArgs e)
        {
            // The debug message is appended after a fixed "Save Failed." line, so the dialog
            // always reads as a failed save whatever raised the event.
            string sMsg = String.Format("Save Failed.\r\n" + e.GetDebugMessage());
            MessageBox.Show(sMsg, "BELNETECWare Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Another handler has already cancelled the close, so nothing is prompted or written.
            if (e.Cancel) { return; }

            // See if Data needs to be saved.
            if ((m_blnDocumentIsDirty) && (MdiChildren.Length > 0))
            {
                DialogResult oDlgResult;
                // The prompt appears only when the data is dirty and at least one child view is
                // open; with no views open, unsaved changes are dropped without asking.
                oDlgResult = MessageBox.Show("Save changes to " + m_oCulvertData.FileName + "?",
                                "Save File", MessageBoxButtons.YesNoCancel);
                // No clears the dirty flag so later checks do not prompt again; Cancel sets
                // e.Cancel and returns before any settings are written or children closed, which
                // NewProject detects because the form stays visible.
                if (oDlgResult == DialogResult.Yes) SaveFile();
                else if (oDlgResult == DialogResult.No) m_blnDocumentIsDirty = false;
                else if (oDlgResult == DialogResult.Cancel) { e.Cancel = true; return; }
            }

            //  -------------------  Save Changed Application settings  --------------------
            string IniPath =
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            // Same folder as frmMain_Load and LoadMRUArrayList use; all three must agree or saved
            // placement and recent files will not be found.
            IniPath = IniPath + "\\Renledex Software\\Renledex Culvert\\";
            Ini.IniFile iniFile = new Ini.IniFile(IniPath + "private.ini");

            if (this.WindowState == FormWindowState.Maximized)
            {
                // When maximized, only the state is written, so the last normal size and location
                // already in the file are kept and restored on the next start.
                iniFile.WriteValue("Windowplacement", "WindowState", "Maximized");
            }
            else
            {
                iniFile.WriteValue("Windowplacement", "WindowState", "Normal");
                iniFile.WriteValue("Windowplacement", "SizeWidth", this.Size.Width.ToString());
                iniFile.WriteValue("Windowplacement", "SizeHeight", this.Size.Height.ToString());
                iniFile.WriteValue("Windowplacement", "LocationX", this.Location.X.ToString());
                iniFile.WriteValue("Windowplacement", "LocationY", this.Location.Y.ToString());
            }

            // -------------- Save to history list.
            UpdateMRUList();

            // Runs the base closing logic with the same arguments, so any other subscribers to the
            // older Closing event still get to cancel.
            base.OnClosing(e);

            foreach (Form childForm in MdiChildren)
            {
                 // Each child close is posted to the message queue rather than called directly, so
                 // it runs after this handler returns instead of inside it.
                 this.BeginInvoke(new MethodInvoker(childForm.Close));
            }

            // A close started by NewProject sets m_bNewFile, so the process stays alive and
            // NewProject can start a fresh program; any other close ends the process here with
            // exit code 0.
            if (!m_bNewFile) 
                {
                    Program.ApplicationExit();
                    Environment.Exit(0);
                }
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // -------------------  Load Application settings  ---------------------
            String IniPath =
                Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            IniPath = IniPath + "\\Renledex Software\\Renledex Culvert\\";
            // The folder is created on first run so the INI file can later be written; the MRU
            // list is read right after from the same file.
            if (!Directory.Exists(IniPath)) Directory.CreateDirectory(IniPath);

            Ini.IniFile iniFile = new Ini.IniFile(IniPath + "private.ini");
            LoadMRUArrayList();

            // Check to see if a new version is available.
            CheckForUpdate(false, false);

            string sValue;
            Point oPoint = new Point();
            Size oSize = new Size();

            // An empty value, as on first run, keeps the designer's current location; a value that
            // is not an integer makes Convert.ToInt32 throw.
            sValue = iniFile.ReadValue("Windowplacement", "LocationX");
            if (sValue != "") oPoint.X = Convert.ToInt32(sValue); else { oPoint.X = this.Location.X; }
            // Negative coordinates are clamped to 0, so a saved X of -20 puts the window at the
            // left edge instead of partly off-screen.
            if (oPoint.X < 0) oPoint.X = 0;
            sValue = iniFile.ReadValue("Windowplacement", "LocationY");
            if (sValue != "") oPoint.Y = Convert.ToInt32(sValue); else { oPoint.Y = this.Location.Y; }
            if (oPoint.Y < 0) oPoint.Y = 0;
            this.Location = oPoint;

            sValue = iniFile.ReadValue("Windowplacement", "SizeWidth");
            if (sValue != "") oSize.Width = Convert.ToInt32(sValue); else { oSize.Width = this.Size.Width; }
            // Size is held to at least 370 by 160; a saved width of 200 becomes 370.
            if (oSize.Width < 370) oSize.Width = 370;
            sValue = iniFile.ReadValue("Windowplacement", "SizeHeight");
            if (sValue != "") oSize.Height = Convert.ToInt32(sValue); else { oSize.Height = this.Size.Height; }
            if (oSize.Height < 160) oSize.Height = 160;
            this.Size = oSize;

            sValue = iniFile.ReadValue("Windowplacement", "WindowState");
            // Only the exact string "Normal" restores a normal window; an empty or any other
            // value, including first run, opens maximized.
            if (sValue == "Normal") this.WindowState = FormWindowState.Normal;
            else this.WindowState = FormWindowState.Maximized;

            // If FileName exists Then open it.
            if ((m_strStartupFile != "") && (m_strStartupFile != null))
            {
                // A startup file given to the form takes priority over any data already assigned
                // to m_oCulvertData.
                OpenFile(m_strStartupFile);
            }
            else if (m_oCulvertData != null)
            {
                // Preloaded data whose FilePath is not on disk sets m_bStartUpFile, which makes
                // LoadCulvertData leave the Save menu item disabled so it cannot overwrite a
                // missing path.
                if (File.Exists(m_oCulvertData.FilePath))
                    m_bStartUpFile = false;
                else
                    m_bStartUpFile = true;


                LoadCulvertData();
            }
        }

        private void jobInformationToolStripButton_Click(object sender, EventArgs e)
        {
            ShowJobInformation();
        }

        private void jobInformationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowJobInformation();
        }

        private void liveLoadsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowMovingLoads();
        }

        private void loadAndResistanceFactorsToolStripButton_Click(object sender, EventArgs e)
        {
            ShowLoadAndResistanceFactors();
        }

        private void loadAndResistanceFactorsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowLoadAndResistanceFactors();
        }

        /// <summary>
        /// Resets the dirty flag, normalizes the project, runs the analysis, opens every view and
        /// then enables the commands that need a loaded project; it assumes m_oCulvertData is not
        /// null.
        /// </summary>
        private void LoadCulvertData()
        {
            this.Cursor = Cursors.WaitCursor;

            m_blnDocumentIsDirty = false;

            // Any Length above 60 forces the cast-in-place culvert type; 61 switches, 60 does not.
            if (m_oCulvertData.Length > 60)
            {
                m_oCulvertData.CulvertType = CulvertTypes.CastInPlace;
            }

            if (m_oCulvertData.Wall == null)
            {
                // Older or incomplete data may lack a wall object, so one is created before its
                // reinforcement library is assigned.
                m_oCulvertData.Wall = new Renledex.Foundation.LRFD_6th_RetainingWall();
            }
            // The wall receives the result of DeepCopy rather than the project's own library
            // object, and this happens on every load.
            m_oCulvertData.Wall.ReinLibrary = m_oCulvertData.ReinforcementLib.DeepCopy();

            // Analysis runs before the views are shown, so ratings, summaries, report and results
            // open on fresh output.
            RunAnalysis();

            this.Text = "Renledex Culvert - " + m_oCulvertData.FileName;
            UpdateMRUFileMenu();

            ShowMainView();
            ShowRatingsSummary();
            ShowReinforcementSummary();
            ShowTextReport();
            ShowResults();
            Show3DRendering(false);
            ShowMainView();

            inputToolStripMenuItem.Enabled = true;
            resultsToolStripMenuItem.Enabled = true;
            windowToolStripMenuItem.Enabled = true;
            closeToolStripMenuItem.Enabled = true;
            closeProjectToolStripMenuItem.Enabled = true;
            saveAsToolStripMenuItem.Enabled = true;
            // Save stays off when the data came from a path that does not exist; OpenFile(string)
            // turns it back on after a real file is read.
            saveToolStripMenuItem.Enabled = (m_bStartUpFile == true) ? false : true;
            exportTextReportToolStripMenuItem.Enabled = true;
            // The export button and menu item both belong to the BELNETECWare export.
            exportBELNETECWareToolStripButton.Enabled = true;
            exportBELNETECWareToolStripMenuItem.Enabled = true;
            printToolStripMenuItem.Enabled = true;
            printPreviewToolStripMenuItem.Enabled = true;
            saveToolStripButton.Enabled = true;
            printToolStripButton.Enabled = true;
            projectSettingsToolStripButton.Enabled = true;
            culvertPropertiesToolStripButton.Enabled = true;
            StaticLoadsToolStripButton.Enabled = true;
            wingwallToolStripButton.Enabled = true;
            wingToolStripMenuItem.Enabled = true;
            loadsToolStripButton.Enabled = true;
            analysisOptionsToolStripButton.Enabled = true;
            textReportToolStripMenuItem.Enabled = true;
            reinfSummaryToolStripMenuItem.Enabled = true;
            resultsGridToolStripMenuItem.Enabled = true;
            reinforcementToolStripButton.Enabled = true;
            reinforcementToolStripMenuItem.Enabled = true;
            // The strip-footing commands are left to CheckActivateStripFooting, which decides from
            // the current data instead of being enabled here.
            CheckActivateStripFooting(m_oCulvertData);
            loadAndResistanceFactorsToolStripButton.Enabled = true;
            loadAndResistanceFactorsToolStripMenuItem.Enabled = true;

            // Check if loads button should be disabled if inverted three sided.
            this.loadsToolStripButton.Enabled = ((m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided) ||
                (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.VerticalBox)) ? false : true;
            // These two overwrite the earlier unconditional enable of the loads button: both are
            // off for the Inverted_Three_Sided and VerticalBox design types and on for every other
            // type.
            this.liveLoadsToolStripMenuItem.Enabled =
                ((m_oCulvertData.CulvertDesignType
                == CulvertDesignTypes.Inverted_Three_Sided) ||
                (m_oCulvertData.CulvertDesignType
                == CulvertDesignTypes.VerticalBox)) ? false : true;

            this.Cursor = Cursors.Default;

            // An empty string is passed once loading is complete.
            UpdateStatusBar("");
        }

        //  --------------  MRU Array List Methods  -----------------

        private void LoadMRUArrayList()
        {
            string IniPath =
                Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            IniPath = IniPath + "\\Renledex Software\\Renledex Culvert\\";
            Ini.IniFile iniFile = new Ini.IniFile(IniPath + "private.ini");

            // The list is rebuilt from the INI file on each call, so entries never accumulate
            // across calls.
            m_oMRUFileList.Clear();

            // Most Recent Used items
            string sValue = iniFile.ReadValue("MRUList", "MRU1");
            // Keys are read in order MRU1 to MRU4, so the list keeps that order and holds at most
            // four paths; an entry whose file no longer exists is skipped and blanked in the INI
            // so it stays gone.
            if (sValue != "") { if (File.Exists(sValue)) m_oMRUFileList.Add(sValue); else iniFile.WriteValue("MRUList", "MRU1", ""); }

            sValue = iniFile.ReadValue("MRUList", "MRU2");
            if (sValue != "") { if (File.Exists(sValue)) m_oMRUFileList.Add(sValue); else iniFile.WriteValue("MRUList", "MRU2", ""); }

            sValue = iniFile.ReadValue("MRUList", "MRU3");
            if (sValue != "") { if (File.Exists(sValue)) m_oMRUFileList.Add(sValue); else iniFile.WriteValue("MRUList", "MRU3", ""); }

            sValue = iniFile.ReadValue("MRUList", "MRU4");
            if (sValue != "") { if (File.Exists(sValue)) m_oMRUFileList.Add(sValue); else iniFile.WriteValue("MRUList", "MRU4", ""); }
        }

        private void loadsToolStripButton_Click(object sender, EventArgs e)
        {
            // The toolbar Loads button opens the moving-loads view, as the Live Loads menu item
            // does, while the Loads menu item opens ShowLoads.
            ShowMovingLoads();
        }

        private void loadsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowLoads();
        }

        private void mainViewToolStripButton_Click(object sender, EventArgs e)
        {
            ShowMainView();
        }

        private void mainViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowMainView();
        }

        private void NewProject()
        {
            // Set before closing so frmMain_FormClosing skips the process exit.
            m_bNewFile = true;
            this.Close();
            // If the close was cancelled, for example with Cancel at the save prompt, the form is
            // still alive; the flag is reset so a later normal close exits the process again.
            if (!this.IsDisposed && this.Visible)
            {
                m_bNewFile = false;
                return;
            }
            // A new program session starts with no file; if StartProgram reports false the
            // application message loops are shut down.
            if (!Program.StartProgram(null))
            {
                System.Windows.Forms.Application.Exit();
            }
        }

        private void newToolStripButton_Click(object sender, EventArgs e)
        {
            NewProject();
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewProject();
        }

        private void OpenFile()
        {
            string strFileName;

            // -------- See if Data needs to be saved.
            if ((m_blnDocumentIsDirty) && (MdiChildren.Length > 0))
            {
                // Yes saves first, No continues and drops changes, and Cancel leaves the current
                // project open.
                DialogResult oDlgResult;
                oDlgResult = MessageBox.Show("Save changes to " + m_oCulvertData.FileName + "?",
                                "Save File", MessageBoxButtons.YesNoCancel);
                if (oDlgResult == DialogResult.Yes)
                {
                    SaveFile();
                }
                else if (oDlgResult == DialogResult.Cancel)
                {
                    return;
                }
            }

            // -------- Close all MdiChildren.
            if (MdiChildren.Length > 0) CloseProject();

            // -------- Show Open File dialog
            ofdMain.Filter = "Renledex Culvert files (*.etc*)|*.etc*";
            // The filter matches any extension beginning with .etc.
            ofdMain.FilterIndex = 1;
            // ExecutablePath is the full path of the program file, not just its folder.
            ofdMain.InitialDirectory = Application.ExecutablePath;
            ofdMain.Title = "Open Renledex Culvert Data File";

            // Any result other than Cancel is taken as a chosen file.
            if (ofdMain.ShowDialog() != DialogResult.Cancel)
            {
                strFileName = ofdMain.FileName;
                OpenFile(strFileName);
                // ReinfLibrary is taken from whatever m_oCulvertData holds after the open attempt.
                ReinfLibrary = m_oCulvertData.ReinforcementLib;
            }
        }

        private void OpenFile(string sFileName)
        {
            // -------- Open file if it exists.
            if (File.Exists(sFileName))
            {
                // A path that does not exist is ignored without a message; recent-file handlers
                // check existence first to show their own error.
                m_oCulvertData = CulvertProject.ReadFromFile(sFileName);
                // The MRU list is updated before loading, so a file that fails in LoadCulvertData
                // is still in the list.
                UpdateMRUArrayList(sFileName);
                LoadCulvertData();

                // Enable the save button as you just opened a file.
                saveToolStripButton.Enabled = true;
                // Re-enables Save after LoadCulvertData, overriding the m_bStartUpFile check
                // there, since the file was just read from disk.
                saveToolStripMenuItem.Enabled = true;
            }
        }

        private void openToolStripButton_Click(object sender, EventArgs e)
        {
            OpenFile();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFile();
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowOptions();
        }

        private void printPreviewToolStripButton_Click(object sender, EventArgs e)
        {
            ShowPrintPreview();
        }

        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowPrintPreview();
        }

        private void printToolStripButton_Click(object sender, EventArgs e)
        {
            // The button is disabled for the whole print sequence so a second click cannot start
            // another run; it is re-enabled at the end whether or not anything printed.
            printToolStripButton.Enabled = false;

            // A red out-of-date label is the only test that the analysis is stale.
            if (lblAnalysisOutOfDate.ForeColor == System.Drawing.Color.Red)
            {
                MessageBox.Show("Analysis is out of date. Please run analysis before printing.");
            }
            else
            {
                frmPrintOptions frm = new frmPrintOptions();

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    //We have not printed anything
                    //so, well, we obviously have not finished printing.
                    FinishedPrintingMV = false;
                    // Every section starts unfinished so printDocument1's page events begin with
                    // the first selected section.
                    FinishedPrintingTR = false;
                    FinishedRating = false;
                    FinishedPrintingRS = false;
                    FinishedPrintingRG = false;
                    MoveOntoNextPrintingPage = false;

                    //See what we are going to print.
                    PrintMainView = frm.PrintMainView;
                    // The choices from the options form decide which sections the page events
                    // print.
                    PrintRating = frm.PrintRatingsSummary;
                    PrintReinforcementSummary = frm.PrintReinforcementSummary;
                    PrintTextReport = frm.PrintTextReport;
                    PrintResultsGraphs = frm.PrintResultsGraphs;

                    PrintDialog dlgPrint = new PrintDialog();
                    dlgPrint.UseEXDialog = true;
                    // Print is only started when the user confirms the printer dialog; cancelling
                    // either dialog leaves the flags set but prints nothing.
                    if (dlgPrint.ShowDialog() == DialogResult.OK)
                    {
                        //Set the printer to be the one selected in the print dialog box.
                        this.printDocument1.PrinterSettings = dlgPrint.PrinterSettings;
                        //Print.
                        this.printDocument1.Print();
                    }
                }
            }

            printToolStripButton.Enabled = true;
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same flow as the toolbar handler; it also disables the toolbar print button while
            // running, and it leaves MoveOntoNextPrintingPage unchanged.
            printToolStripButton.Enabled = false;

            if (lblAnalysisOutOfDate.ForeColor == System.Drawing.Color.Red)
            {
                MessageBox.Show("Analysis is out of date. Please run analysis before printing.");
            }
            else
            {
                frmPrintOptions frm = new frmPrintOptions();

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    //We have not printed anything
                    //so, well, we obviously have not finished printing.
                    FinishedPrintingMV = false;
                    FinishedPrintingTR = false;
                    FinishedRating = false;
                    FinishedPrintingRS = false;
                    FinishedPrintingRG = false;

                    //See what we are going to print.
                    PrintMainView = frm.PrintMainView;
                    PrintReinforcementSummary = frm.PrintReinforcementSummary;
                    PrintTextReport = frm.PrintTextReport;
                    PrintResultsGraphs = frm.PrintResultsGraphs;
                    PrintRating = frm.PrintRatingsSummary;

                    PrintDialog dlgPrint = new PrintDialog();
                    dlgPrint.UseEXDialog = true;
                    if (dlgPrint.ShowDialog() == DialogResult.OK)
                    {
                        //Set the printer to be the one selected in the print dialog box.
                        this.printDocument1.PrinterSettings = dlgPrint.PrinterSettings;
                        //Print.
                        this.printDocument1.Print();
                    }
                }
            }

            printToolStripButton.Enabled = true;
        }

        /// <summary>
        /// The parameter hides the field of the same name, so all checks read the project passed
        /// in; the message picks its branch from reinforcement type and mesh optimization, and its
        /// last line from the design specification.
        /// </summary>
        private void ProduceErrorMessage(CulvertProject m_oCulvertData)
        {
            // Rebar designs report a size/spacing failure; the final reason depends on the spec:
            // spacing for LRFD, crack width for CHBDC, stress for any other.
            if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
            {
                string sErrorMessage =
                    "No design solution found." +
                    "\nUnable to determine rebar size/spacing for design." + "\n";
                if (m_oCulvertData.IsSpecificationLRFD())
                    sErrorMessage += "Rebar spacing too large.";
                else if (m_oCulvertData.IsSpecificationCHBDC())
                    sErrorMessage += "Crack width too large.";
                else
                    sErrorMessage += "Rebar stress too high.";
                MessageBox.Show(sErrorMessage, "Invalid Design",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (m_oCulvertData.MeshOptimization ==
                Renledex.Reinforcement.Mesh.MeshOptimization.None)
            {
                // Mesh without optimization adds a hint to try optimizing before giving the
                // spec-based reason.
                string sErrorMessage =
                    "No design solution found." +
                    "\nUnable to determine wire size/spacing for design." + "\n" +
                    "Try optimizing mesh." + "\n";
                if (m_oCulvertData.IsSpecificationLRFD())
                    sErrorMessage += "Wire spacing too large.";
                else if (m_oCulvertData.IsSpecificationCHBDC())
                    sErrorMessage += "Crack width too large.";
                else
                    sErrorMessage += "Wire stress too high.";
                MessageBox.Show(sErrorMessage, "Invalid Design",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // Optimized mesh reaches this branch, where the wording says the service analysis
                // may be wrong and each reason is only possible.
                string sErrorMessage =
                   "No design solution found." +
                   "\nService analysis may be incorrect." + "\n";
                if (m_oCulvertData.IsSpecificationLRFD())
                    sErrorMessage += "Wire spacing may be too large.";
                else if (m_oCulvertData.IsSpecificationCHBDC())
                    sErrorMessage += "Crack width may be too large.";
                else
                    sErrorMessage += "Wire stress may be too high.";
                MessageBox.Show(sErrorMessage, "Invalid Design",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void projectSettingsToolStripButton_Click(object sender, EventArgs e)
        {
            ShowProjectSettings();
        }

        private void projectSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowProjectSettings();
        }

        private void qCDocumentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowQCDocument();
        }

        private void recent1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item text is the file path itself; a missing file shows an error and the
            // menu is rebuilt, not opened.
            if (File.Exists(recent1ToolStripMenuItem.Text)) OpenFile(recent1ToolStripMenuItem.Text);
            else
            {
                MessageBox.Show(recent1ToolStripMenuItem.Text + " Not Found!",
                    "Renledex Culvert File Error", MessageBoxButtons.OK);
                UpdateMRUFileMenu();
            }
        }
        private void recent2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same rule as the first recent item, for the second menu slot.
            if (File.Exists(recent2ToolStripMenuItem.Text)) OpenFile(recent2ToolStripMenuItem.Text);
            else
            {
                MessageBox.Show(recent2ToolStripMenuItem.Text + " Not Found!",
                    "Renledex Culvert File Error", MessageBoxButtons.OK);
                UpdateMRUFileMenu();
            }
        }
        private void recent3ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same rule as the first recent item, for the third menu slot.
            if (File.Exists(recent3ToolStripMenuItem.Text)) OpenFile(recent3ToolStripMenuItem.Text);
            else
            {
                MessageBox.Show(recent3ToolStripMenuItem.Text + " Not Found!",
                    "Renledex Culvert File Error", MessageBoxButtons.OK);
                UpdateMRUFileMenu();
            }
        }
        private void recent4ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same rule as the first recent item, for the fourth menu slot.
            if (File.Exists(recent4ToolStripMenuItem.Text)) OpenFile(recent4ToolStripMenuItem.Text);
            else
            {
                MessageBox.Show(recent4ToolStripMenuItem.Text + " Not Found!",
                    "Renledex Culvert File Error", MessageBoxButtons.OK);
                UpdateMRUFileMenu();
            }
        }

        private void reinforcementSizeSpacingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowBarSizeSpacing();
        }

        private void reinforcementToolStripButton_Click(object sender, EventArgs e)
        {
            ShowReinforcement();
        }

        private void reinforcementToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowReinforcement();
        }

        private void resultsGridToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowResultsGrid();
        }
    }
}

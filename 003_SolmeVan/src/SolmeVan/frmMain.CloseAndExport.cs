/*
 * Handles the main window's close, exit, export and debug-loading commands for the culvert project
 * and maps bar sizes to identifiers. CloseProject and the exception-handler loader toggle the same
 * large set of menu items and toolbar buttons: the first disables them once no project is open,
 * and the second re-enables them after loading a project. The handlers share m_oCulvertData,
 * m_blnDocumentIsDirty and the MDI child list, so a project must be loaded before the save, export
 * or close paths touch its file name.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using System.Xml.XPath;
using System.Printing;





namespace SolmeVan
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns the window to its no-project state by clearing the tabs, closing every MDI
        /// child, resetting the title and status bar, and disabling the project-only commands.
        /// </summary>
        private void CloseProject()
        {
            // The tab control is hidden while its pages are removed and shown again at the end of
            // the method.
            tabctrlMain.Visible = false;
            foreach (TabPage oTabPage in tabctrlMain.TabPages)
                tabctrlMain.TabPages.Remove(oTabPage);

            int i;
            // The count is taken before the loop because closing a child removes it from
            // MdiChildren, so the array shrinks on each pass.
            int iCount = MdiChildren.Length;

            for (i = 0; i < iCount; i++)
            {
                // Index 0 is always used since each close shifts the remaining children down; with
                // three children the loop closes the first child three times over a list of 3, 2,
                // then 1.
                Form f = MdiChildren[0];
                f.Activate();
                f.Close();
            }

            this.Text = "Contoso Culvert";
            inputToolStripMenuItem.Enabled = false;
            resultsToolStripMenuItem.Enabled = false;
            windowToolStripMenuItem.Enabled = false;
            closeToolStripMenuItem.Enabled = false;
            closeProjectToolStripMenuItem.Enabled = false;
            saveAsToolStripMenuItem.Enabled = false;
            saveToolStripMenuItem.Enabled = false;
            exportTextReportToolStripMenuItem.Enabled = false;
            exportBELNETECWareToolStripButton.Enabled = false;
            exportBELNETECWareToolStripMenuItem.Enabled = false;
            printToolStripMenuItem.Enabled = false;
            printPreviewToolStripMenuItem.Enabled = false;
            
            saveToolStripButton.Enabled = false;
            saveToolStripMenuItem.Enabled = false;
            printToolStripButton.Enabled = false;
            projectSettingsToolStripButton.Enabled = false;
            culvertPropertiesToolStripButton.Enabled = false;
            StaticLoadsToolStripButton.Enabled = false;
            wingwallToolStripButton.Enabled = false;
            wingToolStripMenuItem.Enabled = false;
            loadsToolStripButton.Enabled = false;
            analysisOptionsToolStripButton.Enabled = false;
            textReportToolStripMenuItem.Enabled = false;
            reinfSummaryToolStripMenuItem.Enabled = false;
            loadAndResistanceFactorsToolStripButton.Enabled = false;
            loadAndResistanceFactorsToolStripMenuItem.Enabled = false;
            reinforcementToolStripButton.Enabled = false;
            reinforcementToolStripMenuItem.Enabled = false;
            resultsGridToolStripMenuItem.Enabled = false;
            toolStripStatusSpecification.Text = "";
            toolStripStatusOperationMode.Text = "";

            tabctrlMain.Visible = true;
        }

        /// <summary>
        /// Asks about saving only when there are unsaved changes and at least one child window is
        /// open. Yes saves and then closes, No closes without saving, and Cancel leaves the project
        /// open.
        /// </summary>
        private void closeProjectToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (m_blnDocumentIsDirty && this.MdiChildren.Length > 0)
            {
               DialogResult dlgResult = MessageBox.Show("Save changes to " + m_oCulvertData.FileName + "?",
                    "Save File", MessageBoxButtons.YesNoCancel);

               if (dlgResult == DialogResult.Yes)
                { SaveFile(); }
               else if (dlgResult == DialogResult.Cancel)
                { return; }
            }

            CloseProject();
        }
        
        /// <summary>
        /// Closes just the active child window and leaves the project and its menus as they are.
        /// </summary>
        private void closeToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (this.MdiChildren.Length > 0)
            {
               Form f = this.ActiveMdiChild;
               f.Close();
            }
        }

        private void contactTechnicalSupportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://support.example/hc/en-us/requests/new");
        }

        /// <summary>
        /// Converts bar sizes 3 to 11, 14 and 18 to the values 12 through 22 in ascending order, so
        /// a bar size of 5 gives 14 and 18 gives 22. Any size outside that list, such as 12 or 0,
        /// returns 0.
        /// </summary>
        private int ConvertBarSizeToRebarId(int barSize)
        {
            switch (barSize)
            {
                case 3:
                    return 12;
                case 4:
                    return 13;
                case 5:
                    return 14;
                case 6:
                    return 15;
                case 7:
                    return 16;
                case 8:
                    return 17;
                case 9:
                    return 18;
                case 10:
                    return 19;
                case 11:
                    return 20;
                case 14:
                    return 21;
                case 18:
                    return 22;
                default:
                    return 0;
            }
        }

        private void culvertPropertiesToolStripButton_Click(object sender, System.EventArgs e)
        {
            ShowCulvertProperties();
        }

        private void culvertPropertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowCulvertProperties();
        }

        /// <summary>
        /// The debug menu is shown only when IfDebug is set.
        /// </summary>
        private void debugMenuSetup()
        {
            this.debugToolStripMenuItem.Visible = IfDebug;
        }

        private void detailingOptionsToolStripButton_Click(object sender, System.EventArgs e)
        {
            ShowDetailingOptions();
        }
        
        private void detailingOptionsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ShowDetailingOptions();
        }
        
        /// <summary>
        /// Loads a project through the exception opener dialog. It replaces any open project, runs
        /// the analysis, opens the input, summary, report, result and 3D views, and enables the
        /// commands that CloseProject disables.
        /// </summary>
        private void exceptionHandlerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExceptionOpener opener = new ExceptionOpener();

            // ShowDialog returns a nullable bool here, so comparing with true treats both false
            // and null as a cancel.
            if (opener.ShowDialog() == true)
            {
                // An open project is closed first so that its windows and tabs do not stay open
                // alongside the loaded one.
                if (this.MdiChildren.Length > 0)
                    CloseProject();

                // The "as" cast leaves m_oCulvertData null when the loaded data is not a
                // CulvertProject.
                this.m_oCulvertData = (opener.Data.ExcepData.data as CulvertProject);
                
                this.RunAnalysis();

                this.Text = "Contoso Culvert - " + m_oCulvertData.FileName;

                this.ShowMainView();
                this.ShowRatingsSummary();
                this.ShowReinforcementSummary();
                this.ShowTextReport();

                this.ShowResults();
                this.Show3DRendering(false);

                this.ShowMainView();

                inputToolStripMenuItem.Enabled = true;
                resultsToolStripMenuItem.Enabled = true;
                windowToolStripMenuItem.Enabled = true;
                closeToolStripMenuItem.Enabled = true;
                closeProjectToolStripMenuItem.Enabled = true;
                saveAsToolStripMenuItem.Enabled = true;
                saveToolStripMenuItem.Enabled = true;
                exportTextReportToolStripMenuItem.Enabled = true;
                exportBELNETECWareToolStripMenuItem.Enabled = true;
                exportBELNETECWareToolStripButton.Enabled = true;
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

                // Strip-footing commands are switched on or off by the loaded project rather than
                // being enabled here unconditionally.
                CheckActivateStripFooting(m_oCulvertData);

                loadAndResistanceFactorsToolStripButton.Enabled = true;
                loadAndResistanceFactorsToolStripMenuItem.Enabled = true;

                this.Cursor = Cursors.Default;

                UpdateStatusBar("");
            }
        }

        /// <summary>
        /// The form is closed first and the application is then asked to exit.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Close();
            Application.Exit();
        }
        
        private void exportBELNETECWareToolStripButton_Click(object sender, EventArgs e)
        {
            ExportToBELNETECWare();
        }

        private void exportBELNETECWareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportToBELNETECWare();
        }

        /// <summary>
        /// The report is exported only if a child window named "frmTextReport" is open. If none is,
        /// the command does nothing, and the loop prompts once for each matching window.
        /// </summary>
        private void exportTextReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.MdiChildren.Length > 0)
            {
                for (int i = 0; i < this.MdiChildren.Length; i++)
                {
                    Form frmChecking = this.MdiChildren[i];
                    if (frmChecking.Name == "frmTextReport")
                    {
                        this.sfdMain.Filter = "Text file (*.txt)|*.txt";
                        this.sfdMain.FilterIndex = 1;
                        this.sfdMain.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                        this.sfdMain.Title = "Export Text Report";

                        // The suggested name drops the last four characters of the project file
                        // name, so "Bridge.abc" becomes "Bridge.txt".
                        this.sfdMain.FileName = m_oCulvertData.FileName.Remove(m_oCulvertData.FileName.Length - 4) + ".txt";

                        // Any result other than Cancel writes the report, and the open report
                        // window does the writing itself.
                        if (this.sfdMain.ShowDialog() != DialogResult.Cancel)
                        {
                            string strFileName = this.sfdMain.FileName;

                            frmTextReport oTextReport = (frmTextReport)this.MdiChildren[i];
                            oTextReport.ExportTextReport(strFileName);
                        }
                    }
                }
            }
        }
    }
}

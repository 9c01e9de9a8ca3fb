/*
 * Runs the main window of a culvert program. It holds the open culvert project, keeps one tab per
 * MDI child window, updates status-bar text for operation mode, specification and analysis state,
 * and enables the strip footing command only for suitable culverts and specifications. It also
 * fills reinforcement export records (welded-wire bar marks and slab or wall reinforcement
 * profiles) from the project. Each of these comes in an object-property form and an
 * interface-getter form, and both convert inch inputs to millimetres when the project is not in US
 * units. It then reads a remote XML version feed, compares it to the running assembly's version,
 * and offers an update window whose callback opens only absolute http or https links. The status
 * bar and export helpers read m_oCulvertData, so it must be set before they run.
 */
#region Imported Types

using BELNETEC.BrDR.Domain.Bridge;
using BELNETEC.BrDR.Domain.Library;
using SolmeVan.Properties;
using Renledex;
using Renledex.Interface;
using Renledex.Reinforcement;
using Renledex.Reinforcement.Mesh;
using static SolmeVan.GlobalVariables.Reinforcement;
using DoCulvertBarMarkDef = BELNETEC.BrDR.Domain.Bridge.DoCulvertBarMarkDef;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using Abosys;
using ElreFen;
using System.Xml;
using System.Diagnostics;

#endregion

namespace SolmeVan
{
    /// <summary>
    /// Main Form; Instantiates the following: Analysis
    /// </summary>
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region Data Members

        //Form
        bool m_blnDemoMode = Settings.Default.DemoMode;
        /// <summary>
        /// The open culvert project, set by the project constructor. It is passed to the vehicle
        /// library dialog and read by the status bar and every export helper below, each of which
        /// dereferences it without a null check.
        /// </summary>
        public CulvertProject m_oCulvertData;

        //Tag
        bool m_blnDocumentIsDirty = false;

        private bool m_bNewFile = false;
        /// <summary>
        /// Only the constructor that receives a project object sets this to true; the path
        /// constructor leaves it false and records the path in m_strStartupFile instead.
        /// </summary>
        private bool m_bStartUpFile = false;
        private string m_strStartupFile;
        CCulvert m_oCulvert = new CCulvert();
        CCulvertAnalysis m_oCulvertAnalysis = new CCulvertAnalysis(null);
        /// <summary>
        /// The recent-file list is an untyped ArrayList, so entries must be cast back by whoever
        /// reads them.
        /// </summary>
        ArrayList m_oMRUFileList = new ArrayList();

        // new results library
        Renledex.Reinforcement.ReinforcementLibrary ReinfLibrary = new Renledex.Reinforcement.ReinforcementLibrary();
        ResultsLibrary Results = new ResultsLibrary();

        //Print
        bool PrintMainView;
        bool PrintTextReport;
        bool PrintRating;
        bool PrintResultsGraphs;
        bool PrintReinforcementSummary;
        /// <summary>
        /// Each Print* flag above pairs by section abbreviation with a Finished* flag here: MV, TR,
        /// RS, RG and Rating.
        /// </summary>
        bool FinishedPrintingMV;
        bool FinishedPrintingTR;
        bool FinishedRating;
        bool FinishedPrintingRS;
        bool FinishedPrintingRG;
        bool MoveOntoNextPrintingPage;

        //3D
        frm3DRenderingEyeshot eyeshotFrm;
        #endregion
        #region Controls
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuMain;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inputToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem projectSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem culvertPropertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem analysisOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resultsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem textReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem windowToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStrip toolMain;
        private System.Windows.Forms.ToolStripButton newToolStripButton;
        private System.Windows.Forms.ToolStripButton openToolStripButton;
        private System.Windows.Forms.ToolStripButton saveToolStripButton;
        private System.Windows.Forms.ToolStripButton printToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton projectSettingsToolStripButton;
        private System.Windows.Forms.ToolStripButton culvertPropertiesToolStripButton;
        private System.Windows.Forms.ToolStripButton loadsToolStripButton;
        private System.Windows.Forms.ToolStripButton analysisOptionsToolStripButton;
        private System.Windows.Forms.SaveFileDialog sfdMain;
        private System.Windows.Forms.OpenFileDialog ofdMain;
        private System.Windows.Forms.ToolStripMenuItem viewResultsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem view3DRenderingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadAndResistanceFactorsToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton loadAndResistanceFactorsToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem reinforcementToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton reinforcementToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.ToolStripMenuItem recent1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem recent2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem recent3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem recent4ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator recentSeparatorToolStripMenuItem;
        private System.Windows.Forms.TabControl tabctrlMain;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem closeProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mainViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem exportTextReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resultsGridToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem userManualToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem qCDocumentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem liveLoadsToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusSpecification;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusOperationMode;
        private System.Windows.Forms.StatusStrip statusStripMain;
        private System.Windows.Forms.ToolStripProgressBar toolStripStatusProgress;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripMenuItem librariesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reinforcementSizeSpacingToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton StaticLoadsToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem vehiclesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stripFootingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem debugToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exceptionHandlerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contactTechnicalSupportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chaangeLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportBELNETECWareToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton exportBELNETECWareToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton wingwallToolStripButton;
        private System.Windows.Forms.ToolStripButton stripfootingToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btn3DModel;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private System.Windows.Forms.ToolStripMenuItem reinfSummaryToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel lblAnalysisOutOfDate;
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Builds the window for a file path given at launch; this constructor only stores the path
        /// and does not open it.
        /// </summary>
        public frmMain(string SelectedFile)
        {
            InitializeComponent();
            debugMenuSetup();
            this.m_strStartupFile = SelectedFile;
            // MouseWheel is not offered in the Windows Forms designer's event list, so the wheel
            // handler is attached in code. It must come after InitializeComponent, which creates
            // tabctrlMain.
            tabctrlMain.MouseWheel += new System.Windows.Forms.MouseEventHandler(tabctrlMain_MouseWheel);
        }
        /// <summary>
        /// Builds the window around a project object already in memory and flags it as a startup
        /// file, which the path constructor does not do.
        /// </summary>
        public frmMain(CulvertProject culvertData)
        {
            InitializeComponent();
            debugMenuSetup();
            this.m_oCulvertData = culvertData;
            this.m_bStartUpFile = true;
            tabctrlMain.MouseWheel += new System.Windows.Forms.MouseEventHandler(tabctrlMain_MouseWheel);
        }
        #endregion
        #region Properties
        public bool IfDebug
        {
            // Always reports false; the getter reads no build or runtime setting.
            get { return false; }
        }
        #endregion
        #region Events
        #region Child Level
        /// <summary>
        /// Keeps one tab per MDI child through a two-way link: the child's Tag holds its TabPage
        /// and the page's Tag holds the child. The first activation of a child creates its page,
        /// and later activations only select it. The tab strip is hidden whenever no child is
        /// active.
        /// </summary>
        private void ChildFormActivated(object sender, System.EventArgs e)
        {
            if (this.ActiveMdiChild == null)
            {
                this.tabctrlMain.Visible = false;
            }
            else
            {
                // A null Tag marks a child seen for the first time. If a child's Tag holds
                // something other than a TabPage, the else branch finds no page and leaves the
                // current selection unchanged.
                if (this.ActiveMdiChild.Tag == null)
                {
                    //Add a tabstrip page
                    TabPage oPage = new TabPage();
                    // Setting Parent is what adds the page to the tab control's collection.
                    oPage.Parent = this.tabctrlMain;
                    oPage.Text = this.ActiveMdiChild.Text;
                    oPage.Tag = this.ActiveMdiChild;
                    this.ActiveMdiChild.Tag = oPage;
                    // The closing handler is attached only when the page is created, so repeated
                    // activations of the same child do not subscribe it again.
                    this.ActiveMdiChild.FormClosing +=new FormClosingEventHandler(ChildFormClosing);

                    //Make it visible
                    oPage.Show();
                    this.tabctrlMain.SelectedTab = oPage;
                }
                else
                {
                    // The as-cast gives null rather than throwing when Tag is not a TabPage, which
                    // the check on the next line relies on.
                    TabPage oPage = this.ActiveMdiChild.Tag as TabPage;
                    if (oPage != null) this.tabctrlMain.SelectedTab = oPage;
                }
                // Reached in both branches, so any active child makes the tab strip visible again
                // after it was hidden.
                this.tabctrlMain.Visible = true;
            }
        }
        private void ChildFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        #endregion

        private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ShowAbout();
        }

        private void cascadeToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            LayoutMdi(MdiLayout.Cascade);
        }
        /// <summary>
        /// The toolbar button and the menu item both route to ShowAnalysisOptions, so changes
        /// belong there rather than in either handler.
        /// </summary>
        private void analysisOptionsToolStripButton_Click(object sender, System.EventArgs e)
        {
            ShowAnalysisOptions();
        }

        private void analysisOptionsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ShowAnalysisOptions();
        }
        /// <summary>
        /// Opens the version-history page by starting a process whose start info is only the web
        /// address, with no arguments or working folder.
        /// </summary>
        private void chaangeLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string url = "https://culvert-docs.example/wiki/Version+History";

            // Start a new process
            Process process = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo(url);
            process.StartInfo = startInfo;

            process.Start();
        }

        /// <summary>
        /// Enables the strip footing button and menu item only when every check passes. The checks
        /// run in order, and the first one that fails sets the same tooltip on both controls. For
        /// example, a full bottom slab under a pre-6th specification shows the specification
        /// message, because that check comes first.
        /// </summary>
        private void CheckActivateStripFooting(CulvertProject culv)
        {
            // Both controls start disabled with the default tooltip. This way a project that no
            // longer qualifies cannot keep an earlier enabled state or an earlier reason message.
            this.stripfootingToolStripButton.Enabled = false;
            this.stripFootingToolStripMenuItem.Enabled = false;
            this.stripfootingToolStripButton.ToolTipText = "Strip Footing";
            this.stripFootingToolStripMenuItem.ToolTipText = "Strip Footing";

            if (!culv.IsSpecificationLRFD6th()) // only for LRFD 6th and beyond
            {
                const string ToolTipMessage = "Not valid for the current specification";
                this.stripfootingToolStripButton.ToolTipText = ToolTipMessage;
                this.stripFootingToolStripMenuItem.ToolTipText = ToolTipMessage;
            }
            else if (culv.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab) // not allowed for full slab
            {
                const string ToolTipMessage = "Not valid for four sided culverts";
                this.stripfootingToolStripButton.ToolTipText = ToolTipMessage;
                this.stripFootingToolStripMenuItem.ToolTipText = ToolTipMessage;
            }
            else if (culv.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
            {
                const string ToolTipMessage = "Not valid for inverted three sided culverts";
                this.stripfootingToolStripButton.ToolTipText = ToolTipMessage;
                this.stripFootingToolStripMenuItem.ToolTipText = ToolTipMessage;
            }
            else if (culv.CulvertDesignType == CulvertDesignTypes.VerticalBox) // no vertical elements with vertical culvert
            {
                const string ToolTipMessage = "Not valid for vertical culverts";
                this.stripfootingToolStripButton.ToolTipText = ToolTipMessage;
                this.stripFootingToolStripMenuItem.ToolTipText = ToolTipMessage;
            }
            else if (culv.BottomSlabSupport == BottomSlabSupportTypes.NoBottomSlabFixedSupports)
            {
                const string ToolTipMessage = "Not valid for fixed connections on base of walls";
                this.stripfootingToolStripButton.ToolTipText = ToolTipMessage;
                this.stripFootingToolStripMenuItem.ToolTipText = ToolTipMessage;
            }
            else
            {
                // Reached only when IsSpecificationLRFD6th is true and the culvert meets all of
                // these: no full bottom slab, neither inverted three-sided nor vertical box, and
                // no fixed supports at the wall base.
                this.stripfootingToolStripButton.Enabled = true;
                this.stripFootingToolStripMenuItem.Enabled = true;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Opens the vehicle library as a modal dialog on the current project; the call returns
        /// only after the dialog closes.
        /// </summary>
        public void ShowVehicleLibrary()
        {
            frmVehicleLibrary vehicleLibrary = new frmVehicleLibrary(null, m_oCulvertData, true);
            vehicleLibrary.ShowDialog();
        }
        /// <summary>
        /// Refreshes the zoom, operation mode and specification labels from m_oCulvertData, which
        /// must be set.
        /// </summary>
        public void UpdateStatusBar(string zoom)
        {
            // An empty zoom string leaves the zoom label as it was, so callers can refresh only
            // the other two labels. Passing "150" gives "Zoom: 150 %".
            if (zoom != "") { toolStripStatusLabel1.Text = "Zoom: " + zoom + " %"; }

            // Every operation mode other than analysis mode is shown as design mode.
            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.AnalysisMode)
            {
                toolStripStatusOperationMode.Text = "Analysis Mode"; ;
            }
            else
            {
                toolStripStatusOperationMode.Text = "Design Mode";
            }

            // Each known specification maps to a fixed short label; any value not listed falls
            // through to the dashes in the last branch.
            if (m_oCulvertData.Specification == SpecificationTypes.LRFD)
            {
                toolStripStatusSpecification.Text = "LRFD 5th Ed";
            }
            else if (m_oCulvertData.Specification == SpecificationTypes.LRFD6thEdition)
            {
                toolStripStatusSpecification.Text = "LRFD 6th Ed";
            }
            else if (m_oCulvertData.Specification == SpecificationTypes.LRFD2013Interims)
            {
                toolStripStatusSpecification.Text = "LRFD 2013 Interims";
            }
            else if (m_oCulvertData.Specification == SpecificationTypes.LRFD7thEdition)
            {
                toolStripStatusSpecification.Text = "LRFD 7th Ed";
            }
            else if (m_oCulvertData.Specification == SpecificationTypes.LRFD8thEdition)
            {
                toolStripStatusSpecification.Text = "LRFD 8th Ed";
            }
            else if (m_oCulvertData.Specification == SpecificationTypes.LRFD9thEdition)
            {
                toolStripStatusSpecification.Text = "LRFD 9th Ed";
            }
            else if (m_oCulvertData.Specification == SpecificationTypes.Standard)
            {
                toolStripStatusSpecification.Text = "STND";
            }
            else if (m_oCulvertData.Specification == SpecificationTypes.AREMA)
            {
                toolStripStatusSpecification.Text = "AREMA 2012";
            }
            else if (m_oCulvertData.Specification == SpecificationTypes.AREMA2017)
            {
                toolStripStatusSpecification.Text = "AREMA 2017";
            }
            else if (m_oCulvertData.Specification == SpecificationTypes.CSA_S6_06)
            {
                toolStripStatusSpecification.Text = "CSA-S6-06";
            }
            else
            {
                toolStripStatusSpecification.Text = "----";
            }
        }
        /// <summary>
        /// Shows the analysis state in the status bar as green text when it is current and red when
        /// it is out of date.
        /// </summary>
        public void SetAnalysisFlag(bool AnalysisUpToDate)
        {
            if (AnalysisUpToDate)
            {
                this.lblAnalysisOutOfDate.Text = "Analysis is up to date";
                this.lblAnalysisOutOfDate.ForeColor = System.Drawing.Color.Green;
            }
            else
            {
                this.lblAnalysisOutOfDate.Text = "Analysis is out of date";
                this.lblAnalysisOutOfDate.ForeColor = System.Drawing.Color.Red;
            }
        }
        #endregion

        #region Methods; BELNETECWare

        /// <summary>
        /// Fills a welded-wire bar mark on the object-model record with its name, shape type, steel
        /// material, length and wire type. Its override wire properties are computed from sheetSize
        /// rather than taken from the library. Inputs are in inches. For non-US projects each
        /// length is multiplied by in_to_mm and stored with a different unit code than in the US
        /// branch.
        /// </summary>
        private void BELNETECWareCreateMeshBarMark(ref DoCulvertBarMarkDef doCulvertBarkMarkDef, string markName, double length, int sheetSize, double sheetSpacing, DoSteelReinforcementMaterial doSteelReinforcementMaterial, IReadOnlyList<DoLibWeldedWireReinforcement> doLibWWRLibrary, WWRSheetZone sheetZone, MeshTypes meshType)
        {
            // The converter is built with true when Units is the enum's zero value. Only in_to_mm,
            // in2_to_mm2, lb_to_kg and ft_to_m are read from it below.
            var unitsFlag = m_oCulvertData.Units == 0 ? 1 : 0;
            var convert = new Converter(unitsFlag != 0);

            doCulvertBarkMarkDef.Name.SetValue(markName);
            doCulvertBarkMarkDef.BarShapeType.SetValue(52306); // indicates this mark is a wwr mark
            doCulvertBarkMarkDef.SetSteelReinforcement(doSteelReinforcementMaterial);

            if (m_oCulvertData.Units == UnitTypes.US)
            {
                doCulvertBarkMarkDef.DimA.SetValue(length, 22);
            }
            else
            {
                doCulvertBarkMarkDef.DimA.SetValue(length * convert.in_to_mm, 24);
            }

            // set values
            doCulvertBarkMarkDef.WwrOverrideInd.SetValue(true);

            // The wire type follows the project's mesh type: Wires maps to one type id, and any
            // other mesh type maps to the other.
            if (m_oCulvertData.MeshType == MeshTypes.Wires)
            {
                doCulvertBarkMarkDef.WwrOverrideWireType.SetValue(57801);
            }
            else
            {
                doCulvertBarkMarkDef.WwrOverrideWireType.SetValue(57802);
            }

            // The 20000.0 literal keeps the division in floating point, so an int sheetSize such
            // as 500 does not truncate to 0. Here sheetSize / 10000 is the diameter: 500 gives
            // radius 0.025, diameter 0.05, area about 0.0019635, and load about 0.0019635 ×
            // 492.218 / 144 ≈ 0.00671.
            var radius = sheetSize / 20000.0;
            var areaIn2 = Math.PI * radius * radius;
            var load = areaIn2 * 492.218 / 144.0;

            // don't pull anything from the library
            if (m_oCulvertData.Units == UnitTypes.US)
            {
                // US projects store the computed diameter, area, load and spacing directly,
                // without conversion.
                doCulvertBarkMarkDef.WwrOverrideNominalDiameter.SetValue(2.0 * radius, 22);
                doCulvertBarkMarkDef.WwrOverrideNominalArea.SetValue(areaIn2, 61);
                doCulvertBarkMarkDef.WwrOverrideNominalLoad.SetValue(load, 82);
                doCulvertBarkMarkDef.WwrOverrideCenterToCenterSpacing.SetValue(sheetSpacing, 22);
            }
            else
            {
                // Metric projects convert each value separately: diameter and spacing by in_to_mm,
                // area by in2_to_mm2, and load by lb_to_kg divided by ft_to_m, each with its own
                // unit code.
                doCulvertBarkMarkDef.WwrOverrideNominalDiameter.SetValue(2.0 * radius * convert.in_to_mm, 24);
                doCulvertBarkMarkDef.WwrOverrideNominalArea.SetValue(areaIn2 * convert.in2_to_mm2, 62);
                doCulvertBarkMarkDef.WwrOverrideNominalLoad.SetValue(load * convert.lb_to_kg / convert.ft_to_m, 83);
                doCulvertBarkMarkDef.WwrOverrideCenterToCenterSpacing.SetValue(sheetSpacing * convert.in_to_mm, 24);
            }
        }
        /// <summary>
        /// Interface-based counterpart of the method above. It writes the same fields through
        /// getters and type ids, and sets a rebar id and the given steel reinforcement id instead
        /// of a material object. It returns the mark's object id.
        /// </summary>
        private int BELNETECWareCreateMeshBarMark(ref IDoCulvertBarMarkDef DoCulvertBarkMarkDef, string markName, double length, int sheetSize, double sheetSpacing, int reinfId)
        {
            var unitsFlag = m_oCulvertData.Units == 0 ? 1 : 0;
            var convert = new Converter(unitsFlag != 0);

            DoCulvertBarkMarkDef.GetName().SetValue(markName);
            DoCulvertBarkMarkDef.GetBarShapeType().SetCurrentTypeId(52306); // indicates this mark is a wwr mark

            // The rebar id is fixed at 2 whatever the inputs.
            var endRet = DoCulvertBarkMarkDef.SetRebarId(2);
            DoCulvertBarkMarkDef.SetStlReinfId(reinfId);

            if (m_oCulvertData.Units == UnitTypes.US)
            {
                DoCulvertBarkMarkDef.GetDimA().SetValue(length, 22);
            }
            else
            {
                DoCulvertBarkMarkDef.GetDimA().SetValue(length * convert.in_to_mm, 24);
            }

            DoCulvertBarkMarkDef.GetWwrOverrideInd().SetValue(true);

            // tell it what kind of wire sheet to look up
            if (m_oCulvertData.MeshType == MeshTypes.Wires)
                DoCulvertBarkMarkDef.GetWwrOverrideWireType().SetCurrentTypeId(57801);
            else
                DoCulvertBarkMarkDef.GetWwrOverrideWireType().SetCurrentTypeId(57802);

            // Same derivation as in the other overload, so sheetSize 500 again gives radius 0.025
            // inches before any metric conversion.
            var radius = sheetSize / 20000.0;
            var areaIn2 = Math.PI * radius * radius;
            var load = areaIn2 * 492.218 / 144.0;

            // don't pull anything from the library
            if (m_oCulvertData.Units == UnitTypes.US)
            {
                DoCulvertBarkMarkDef.GetWwrOverrideNominalDiameter().SetValue(2.0 * radius, 22);
                DoCulvertBarkMarkDef.GetWwrOverrideNominalArea().SetValue(areaIn2, 61);
                DoCulvertBarkMarkDef.GetWwrOverrideNominalLoad().SetValue(load, 82);
                DoCulvertBarkMarkDef.GetWwrOverrideCenterToCenterSpacing().SetValue(sheetSpacing, 22);
            }
            else
            {
                DoCulvertBarkMarkDef.GetWwrOverrideNominalDiameter().SetValue(2.0 * radius * convert.in_to_mm, 24);
                DoCulvertBarkMarkDef.GetWwrOverrideNominalArea().SetValue(areaIn2 * convert.in2_to_mm2, 62);
                DoCulvertBarkMarkDef.GetWwrOverrideNominalLoad().SetValue(load * convert.lb_to_kg / convert.ft_to_m, 83);
                DoCulvertBarkMarkDef.GetWwrOverrideCenterToCenterSpacing().SetValue(sheetSpacing * convert.in_to_mm, 24);
            }

            var markId = DoCulvertBarkMarkDef.GetObjectId();

            return markId;
        }
        // USED BY WINGWALLS and STRIP FOOTINGS
        private void BELNETECWareCreateSlabMesh(ref IDoCulvdefRcboxSegReinprof DoCulvdefRcboxSegReinprof, double slabCover, double spacing, double startDist, int cellNumber, bool exteriorMesh = false)
        {
            // Interface form of the slab profile setup. Clear cover, spacing and start distance
            // arrive in inches and are converted to millimetres for non-US projects.
            var unitsFlag = m_oCulvertData.Units == 0 ? 1 : 0;
            var convert = new Converter(unitsFlag != 0);

            if (m_oCulvertData.Units == UnitTypes.US)
            {
                DoCulvdefRcboxSegReinprof.GetSlabClearCover().SetValue(slabCover, 22);
                DoCulvdefRcboxSegReinprof.GetBarSpacing().SetValue(spacing, 22);
                DoCulvdefRcboxSegReinprof.GetStartDist().SetValue(startDist, 22);
            }
            else
            {
                DoCulvdefRcboxSegReinprof.GetSlabClearCover().SetValue(slabCover * convert.in_to_mm, 24);
                DoCulvdefRcboxSegReinprof.GetBarSpacing().SetValue(spacing * convert.in_to_mm, 24);
                DoCulvdefRcboxSegReinprof.GetStartDist().SetValue(startDist * convert.in_to_mm, 24);
            }

            // Interior meshes use one measured-from type and record cellNumber. Exterior meshes
            // use the other type and leave the cell/wall number untouched, so cellNumber has no
            // effect when exteriorMesh is true.
            if (!exteriorMesh)
            {
                DoCulvdefRcboxSegReinprof.GetMeasuredFromType().SetCurrentTypeId(50702);
                DoCulvdefRcboxSegReinprof.GetCellWallNumber().SetValue(cellNumber);
            }
            else
            {
                DoCulvdefRcboxSegReinprof.GetMeasuredFromType().SetCurrentTypeId(50701);
            }

            // Every profile written here is marked as not centered and not fully developed at
            // either end.
            DoCulvdefRcboxSegReinprof.GetCenteredInd().SetValue(false);
            DoCulvdefRcboxSegReinprof.GetFullyDevelopedStartInd().SetValue(false);
            DoCulvdefRcboxSegReinprof.GetFullyDevelopedEndInd().SetValue(false);
        }
        // USED BY WINGWALLS and STRIP FOOTINGS
        private void BELNETECWareCreateSlabMesh(ref DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile doCulvdefRcboxSegReinprof, double slabCover, double spacing, double startDist, int cellNumber, bool exteriorMesh = false)
        {
            // Object-model form of the interface slab setup above. It does the same conversions
            // and makes the same measured-from choice, but writes through properties with SetValue
            // instead of type ids.
            var unitsFlag = m_oCulvertData.Units == 0 ? 1 : 0;
            var convert = new Converter(unitsFlag != 0);

            if (m_oCulvertData.Units == UnitTypes.US)
            {
                doCulvdefRcboxSegReinprof.SlabClearCover.SetValue(slabCover, 22);
                doCulvdefRcboxSegReinprof.BarSpacing.SetValue(spacing, 22);
                doCulvdefRcboxSegReinprof.StartDistance.SetValue(startDist, 22);
            }
            else
            {
                doCulvdefRcboxSegReinprof.SlabClearCover.SetValue(slabCover * convert.in_to_mm, 24);
                doCulvdefRcboxSegReinprof.BarSpacing.SetValue(spacing * convert.in_to_mm, 24);
                doCulvdefRcboxSegReinprof.StartDistance.SetValue(startDist * convert.in_to_mm, 24);
            }

            // As in the interface form, cellNumber is written only for interior meshes.
            if (!exteriorMesh)
            {
                doCulvdefRcboxSegReinprof.MeasuredFromType.SetValue(50702);
                doCulvdefRcboxSegReinprof.CellWallNumber.SetValue(cellNumber);
            }
            else
            {
                doCulvdefRcboxSegReinprof.MeasuredFromType.SetValue(50701);
            }

            doCulvdefRcboxSegReinprof.CenteredInd.SetValue(false);
            doCulvdefRcboxSegReinprof.FullyDevelopedStartInd.SetValue(false);
            doCulvdefRcboxSegReinprof.FullyDevelopedEndInd.SetValue(false);
        }
        // USED BY MAIN SLAB
        private void BELNETECWareCreateWallMesh(ref DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile doCulvdefRcboxSegReinprof, double wallCover, double spacing, double startDist, bool rightSide, int wallNumber)
        {
            // Sets up a wall profile: wall clear cover instead of slab cover, the same
            // inch-to-millimetre conversion for non-US projects, and a bar mark location chosen by
            // side.
            var unitsFlag = m_oCulvertData.Units == 0 ? 1 : 0;
            var convert = new Converter(unitsFlag != 0);

            if (m_oCulvertData.Units == UnitTypes.US)
            {
                doCulvdefRcboxSegReinprof.WallClearCover.SetValue(wallCover, 22);
                doCulvdefRcboxSegReinprof.BarSpacing.SetValue(spacing, 22);
                doCulvdefRcboxSegReinprof.StartDistance.SetValue(startDist, 22);
            }
            else
            {
                doCulvdefRcboxSegReinprof.WallClearCover.SetValue(wallCover * convert.in_to_mm, 24);
                doCulvdefRcboxSegReinprof.BarSpacing.SetValue(spacing * convert.in_to_mm, 24);
                doCulvdefRcboxSegReinprof.StartDistance.SetValue(startDist * convert.in_to_mm, 24);
            }


            // rightSide picks one of two location type ids. wallNumber is written in both cases,
            // and the measured-from type is always the one the slab setup uses for exterior
            // meshes.
            if (rightSide)
                doCulvdefRcboxSegReinprof.BarMarkLocationType.SetValue(51110);
            else
                doCulvdefRcboxSegReinprof.BarMarkLocationType.SetValue(51109);

            doCulvdefRcboxSegReinprof.CellWallNumber.SetValue(wallNumber);
            doCulvdefRcboxSegReinprof.MeasuredFromType.SetValue(50701);
            doCulvdefRcboxSegReinprof.CenteredInd.SetValue(false);
            doCulvdefRcboxSegReinprof.FullyDevelopedStartInd.SetValue(false);
            doCulvdefRcboxSegReinprof.FullyDevelopedEndInd.SetValue(false);
        }
        // USED BY MAIN SLAB
        private void BELNETECWareCreateWallMesh(ref IDoCulvdefRcboxSegReinprof DoCulvdefRcboxSegReinprof, double wallCover, double spacing, double startDist, bool rightSide, int wallNumber)
        {
            // Interface form of the wall setup above, writing the same values through getters and
            // SetCurrentTypeId.
            var unitsFlag = m_oCulvertData.Units == 0 ? 1 : 0;
            var convert = new Converter(unitsFlag != 0);

            if (m_oCulvertData.Units == UnitTypes.US)
            {
                DoCulvdefRcboxSegReinprof.GetWallClearCover().SetValue(wallCover, 22);
                DoCulvdefRcboxSegReinprof.GetBarSpacing().SetValue(spacing, 22);
                DoCulvdefRcboxSegReinprof.GetStartDist().SetValue(startDist, 22);
            }
            else
            {
                DoCulvdefRcboxSegReinprof.GetWallClearCover().SetValue(wallCover * convert.in_to_mm, 24);
                DoCulvdefRcboxSegReinprof.GetBarSpacing().SetValue(spacing * convert.in_to_mm, 24);
                DoCulvdefRcboxSegReinprof.GetStartDist().SetValue(startDist * convert.in_to_mm, 24);
            }


            if (rightSide)
                DoCulvdefRcboxSegReinprof.GetBarMarkLocationType().SetCurrentTypeId(51110);
            else
                DoCulvdefRcboxSegReinprof.GetBarMarkLocationType().SetCurrentTypeId(51109);

            DoCulvdefRcboxSegReinprof.GetCellWallNumber().SetValue(wallNumber);
            DoCulvdefRcboxSegReinprof.GetMeasuredFromType().SetCurrentTypeId(50701);
            DoCulvdefRcboxSegReinprof.GetCenteredInd().SetValue(false);
            DoCulvdefRcboxSegReinprof.GetFullyDevelopedStartInd().SetValue(false);
            DoCulvdefRcboxSegReinprof.GetFullyDevelopedEndInd().SetValue(false);
        }
        /// <summary>
        /// Declares a native entry point in BrRCom.dll with the stdcall convention, taking the
        /// option values object by reference plus a boolean.
        /// </summary>
        [DllImport("BrRCom.dll", EntryPoint = "ControlOptionsSetValue", CallingConvention = CallingConvention.StdCall)]
        static extern void ControlOptionsSetValue(ref IDoControlOptionValues doControlOptionValues, bool bvalue);

        #endregion

        #region Methods; Check for Update

        //Communication
        public void ProceedWithUpdate(string url)
        {
            // Runs through the update window's UpdateEvent with the link from the version feed.
            // Anything that is not an absolute URI with an http or https scheme, such as a
            // relative path or a file URI, is dropped silently.
            Uri updateUri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out updateUri) ||
                (updateUri.Scheme != Uri.UriSchemeHttp && updateUri.Scheme != Uri.UriSchemeHttps))
            {
                return;
            }
            // The normalised AbsoluteUri, not the raw string passed in, is what gets started.
            System.Diagnostics.Process.Start(updateUri.AbsoluteUri);
        }
        private void checkForUpdateToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // The menu command asks for both outcome messages, unlike a quiet check that would
            // pass false.
            CheckForUpdate(true, true);
        }
        /// <summary>
        /// Reads the remote version XML and takes the version and url text inside each element
        /// named by minTagName; later elements overwrite earlier values. It then compares the
        /// result with the running assembly's version and shows an update window when the remote
        /// one is newer. Any failure while reading or parsing leaves latestversion null.
        /// </summary>
        private void CheckForUpdate(bool InformNoNew, bool InformNoAccess)
        {
            string myUri = "http://software-updates.example/SoftwareVersion.xml";
            string minTagName = "RenledexCulvert";
            Version latestversion = null;
            string url = "";
            XmlTextReader reader = null;

            try
            {
                // This assignment changes the allowed TLS versions for the whole process, not only
                // for this request.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                reader = new XmlTextReader(myUri);
                // With Ignore, a document type declaration in the feed is skipped and not
                // processed.
                reader.DtdProcessing = DtdProcessing.Ignore;
                string elementName = "";

                while (reader.Read())
                {
                    if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == minTagName))
                    {
                        // Walks the nodes up to the closing tag of the same element. elementName
                        // remembers the last start tag, so the text node that follows is assigned
                        // to version or url.
                        while (!((reader.NodeType == XmlNodeType.EndElement) && (reader.Name == minTagName)))
                        {
                            if (reader.NodeType == XmlNodeType.Element) elementName = reader.Name;
                            else
                            {
                                // Text under any element name other than version or url falls
                                // through the switch and is ignored.
                                if ((reader.NodeType == XmlNodeType.Text) && (reader.HasValue))
                                {
                                    switch (elementName)
                                    {
                                        case "version":
                                            // A version string that Version cannot parse throws,
                                            // which ends the reading and keeps whatever values
                                            // were set before.
                                            latestversion = new Version(reader.Value);
                                            break;
                                        case "url":
                                            url = reader.Value;
                                            break;
                                    }
                                }
                            }
                            // Advances inside the element; once the end tag is reached, the outer
                            // Read moves past it.
                            reader.Read();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The reader is closed both after a normal read and after an exception.
                if (reader != null)
                    reader.Close();
            }

            Version SoftwareVersion = Assembly.GetExecutingAssembly().GetName().Version;
            if (SoftwareVersion.CompareTo(latestversion) < 0)
            {
                winUpdateWindow winUpdate = new winUpdateWindow();
                winUpdate.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                winUpdate.UpdateMode = true;
                winUpdate.SoftwareID = "RenledexCulvert";
                // UpdateEvent is wired to ProceedWithUpdate, which opens the link only if it
                // passes the scheme check.
                winUpdate.UpdateEvent += ProceedWithUpdate;
                winUpdate.UpdateURL = url;
                winUpdate.UpdateData();
                winUpdate.Topmost = true;
                winUpdate.Show();
            }

            // These messages appear only when InformNoNew is true. A failed read reports no server
            // access, and an equal or older remote version reports that the software is current. A
            // newer version shows the window and neither message.
            if (latestversion == null & InformNoNew)
            {
                System.Windows.MessageBox.Show("Could not access server.", "Renledex Culvert", System.Windows.MessageBoxButton.OK,
                System.Windows.MessageBoxImage.Asterisk);
            }
            else if (SoftwareVersion.CompareTo(latestversion) >= 0 & InformNoNew)
            {
                System.Windows.MessageBox.Show("Software is up to date.", "Renledex Culvert", System.Windows.MessageBoxButton.OK,
                System.Windows.MessageBoxImage.Asterisk);
            }
        }
        #endregion

    }
}

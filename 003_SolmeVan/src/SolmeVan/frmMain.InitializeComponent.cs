using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolmeVan
{
    public partial class frmMain
    {
        /// <summary>
        /// The main window's controls: the menus, the toolbar (text buttons), the tab strip of the
        /// open windows, the status bar, the file dialogs and the print document. Each menu item and
        /// toolbar button runs the handler named after it.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ToolStripMenuItem Item(string text, EventHandler click) => new ToolStripMenuItem(text, null, click);
            ToolStripButton Button(string text, EventHandler click) => new ToolStripButton(text, null, click) { DisplayStyle = ToolStripItemDisplayStyle.Text };
            ToolStripMenuItem Menu(string text, params ToolStripItem[] items)
            {
                var menu = new ToolStripMenuItem(text);
                menu.DropDownItems.AddRange(items);
                return menu;
            }

            newToolStripMenuItem = Item("&New...", newToolStripMenuItem_Click);
            openToolStripMenuItem = Item("&Open...", openToolStripMenuItem_Click);
            closeToolStripMenuItem = Item("&Close Window", closeToolStripMenuItem_Click);
            closeProjectToolStripMenuItem = Item("Close &Project", closeProjectToolStripMenuItem_Click);
            saveToolStripMenuItem = Item("&Save", saveToolStripMenuItem_Click);
            saveAsToolStripMenuItem = Item("Save &As...", saveAsToolStripMenuItem_Click);
            exportTextReportToolStripMenuItem = Item("Export &Text Report...", exportTextReportToolStripMenuItem_Click);
            exportBELNETECWareToolStripMenuItem = Item("Export to &BELNETECWare...", exportBELNETECWareToolStripMenuItem_Click);
            printToolStripMenuItem = Item("&Print...", printToolStripMenuItem_Click);
            printPreviewToolStripMenuItem = Item("Print Pre&view", printPreviewToolStripMenuItem_Click);
            recentSeparatorToolStripMenuItem = new ToolStripSeparator();
            recent1ToolStripMenuItem = Item("", recent1ToolStripMenuItem_Click);
            recent2ToolStripMenuItem = Item("", recent2ToolStripMenuItem_Click);
            recent3ToolStripMenuItem = Item("", recent3ToolStripMenuItem_Click);
            recent4ToolStripMenuItem = Item("", recent4ToolStripMenuItem_Click);
            exitToolStripMenuItem = Item("E&xit", exitToolStripMenuItem_Click);
            fileToolStripMenuItem = Menu("&File", newToolStripMenuItem, openToolStripMenuItem, closeToolStripMenuItem, closeProjectToolStripMenuItem,
                saveToolStripMenuItem, saveAsToolStripMenuItem, exportTextReportToolStripMenuItem, exportBELNETECWareToolStripMenuItem,
                printToolStripMenuItem, printPreviewToolStripMenuItem, recentSeparatorToolStripMenuItem,
                recent1ToolStripMenuItem, recent2ToolStripMenuItem, recent3ToolStripMenuItem, recent4ToolStripMenuItem, exitToolStripMenuItem);

            projectSettingsToolStripMenuItem = Item("Project &Settings...", projectSettingsToolStripMenuItem_Click);
            culvertPropertiesToolStripMenuItem = Item("&Culvert Properties...", culvertPropertiesToolStripMenuItem_Click);
            loadsToolStripMenuItem = Item("S&tatic Loads...", loadsToolStripMenuItem_Click);
            liveLoadsToolStripMenuItem = Item("&Live Loads...", liveLoadsToolStripMenuItem_Click);
            loadAndResistanceFactorsToolStripMenuItem = Item("Load and &Resistance Factors...", loadAndResistanceFactorsToolStripMenuItem_Click);
            reinforcementToolStripMenuItem = Item("Rein&forcement...", reinforcementToolStripMenuItem_Click);
            analysisOptionsToolStripMenuItem = Item("&Analysis Options...", analysisOptionsToolStripMenuItem_Click);
            inputToolStripMenuItem = Menu("&Input", projectSettingsToolStripMenuItem, culvertPropertiesToolStripMenuItem, loadsToolStripMenuItem,
                liveLoadsToolStripMenuItem, loadAndResistanceFactorsToolStripMenuItem, reinforcementToolStripMenuItem, analysisOptionsToolStripMenuItem,
                Item("&Detailing Options...", detailingOptionsToolStripMenuItem_Click), Item("&Job Information...", jobInformationToolStripMenuItem_Click));
            inputToolStripMenuItem.Click += inputToolStripMenuItem_Click;

            mainViewToolStripMenuItem = Item("&Main View", mainViewToolStripMenuItem_Click);
            textReportToolStripMenuItem = Item("&Text Report", textReportToolStripMenuItem_Click);
            reinfSummaryToolStripMenuItem = Item("Reinforcement &Summary", reinfSummaryToolStripMenuItem_Click);
            viewResultsToolStripMenuItem = Item("Results &Graphs", viewResultsToolStripMenuItem_Click);
            resultsGridToolStripMenuItem = Item("Results G&rid", resultsGridToolStripMenuItem_Click);
            view3DRenderingToolStripMenuItem = Item("&3D Rendering", view3DRenderingToolStripMenuItem_Click);
            toolStripMenuItem3 = Item("Save 3D View as &Bitmap...", toolStripMenuItem3_Click);
            wingToolStripMenuItem = Item("&Wing Wall...", wingToolStripMenuItem_Click);
            stripFootingToolStripMenuItem = Item("Strip &Footing...", stripFootingToolStripMenuItem_Click);
            resultsToolStripMenuItem = Menu("&Results", mainViewToolStripMenuItem, textReportToolStripMenuItem, reinfSummaryToolStripMenuItem,
                viewResultsToolStripMenuItem, resultsGridToolStripMenuItem, view3DRenderingToolStripMenuItem, toolStripMenuItem3,
                wingToolStripMenuItem, stripFootingToolStripMenuItem);

            reinforcementSizeSpacingToolStripMenuItem = Item("&Reinforcement Size/Spacing...", reinforcementSizeSpacingToolStripMenuItem_Click);
            vehiclesToolStripMenuItem = Item("&Vehicles...", vehiclesToolStripMenuItem_Click);
            optionsToolStripMenuItem = Item("&Options...", optionsToolStripMenuItem_Click);
            librariesToolStripMenuItem = Menu("&Libraries", reinforcementSizeSpacingToolStripMenuItem, vehiclesToolStripMenuItem, optionsToolStripMenuItem);

            windowToolStripMenuItem = Menu("&Window", Item("&Cascade", cascadeToolStripMenuItem_Click),
                Item("Tile &Horizontal", tileHorizontalToolStripMenuItem_Click), Item("Tile &Vertical", tileVerticalToolStripMenuItem_Click));

            aboutToolStripMenuItem = Item("&About...", aboutToolStripMenuItem_Click);
            userManualToolStripMenuItem = Item("&User Manual", userManualToolStripMenuItem_Click);
            qCDocumentToolStripMenuItem = Item("&QC Document", qCDocumentToolStripMenuItem_Click);
            contactTechnicalSupportToolStripMenuItem = Item("Contact Technical &Support", contactTechnicalSupportToolStripMenuItem_Click);
            chaangeLogToolStripMenuItem = Item("&Change Log", chaangeLogToolStripMenuItem_Click);
            checkForUpdateToolStripMenuItem = Item("Check for &Update", checkForUpdateToolStripMenuItem_Click_1);
            helpToolStripMenuItem = Menu("&Help", aboutToolStripMenuItem, userManualToolStripMenuItem, qCDocumentToolStripMenuItem,
                contactTechnicalSupportToolStripMenuItem, chaangeLogToolStripMenuItem, checkForUpdateToolStripMenuItem);

            exceptionHandlerToolStripMenuItem = Item("Open &Exception File...", exceptionHandlerToolStripMenuItem_Click);
            debugToolStripMenuItem = Menu("&Debug", exceptionHandlerToolStripMenuItem);

            menuMain = new MenuStrip { MdiWindowListItem = windowToolStripMenuItem };
            menuMain.Items.AddRange(new ToolStripItem[] { fileToolStripMenuItem, inputToolStripMenuItem, resultsToolStripMenuItem,
                librariesToolStripMenuItem, windowToolStripMenuItem, helpToolStripMenuItem, debugToolStripMenuItem });
            menuMain.ItemClicked += menuMain_ItemClicked;

            newToolStripButton = Button("New", newToolStripButton_Click);
            openToolStripButton = Button("Open", openToolStripButton_Click);
            saveToolStripButton = Button("Save", saveToolStripButton_Click);
            printToolStripButton = Button("Print", printToolStripButton_Click);
            projectSettingsToolStripButton = Button("Settings", projectSettingsToolStripButton_Click);
            culvertPropertiesToolStripButton = Button("Culvert", culvertPropertiesToolStripButton_Click);
            StaticLoadsToolStripButton = Button("Static Loads", toolStripButton1_Click);
            loadsToolStripButton = Button("Live Loads", loadsToolStripButton_Click);
            loadAndResistanceFactorsToolStripButton = Button("Factors", loadAndResistanceFactorsToolStripButton_Click);
            reinforcementToolStripButton = Button("Reinforcement", reinforcementToolStripButton_Click);
            analysisOptionsToolStripButton = Button("Analysis Options", analysisOptionsToolStripButton_Click);
            exportBELNETECWareToolStripButton = Button("Export", exportBELNETECWareToolStripButton_Click);
            wingwallToolStripButton = Button("Wing Wall", wingwallToolStripButton_Click);
            stripfootingToolStripButton = Button("Strip Footing", stripfootingToolStripButton_Click);
            btn3DModel = Button("3D", btn3DModel_Click);
            toolMain = new ToolStrip();
            toolMain.Items.AddRange(new ToolStripItem[] { newToolStripButton, openToolStripButton, saveToolStripButton, printToolStripButton,
                projectSettingsToolStripButton, culvertPropertiesToolStripButton, StaticLoadsToolStripButton, loadsToolStripButton,
                loadAndResistanceFactorsToolStripButton, reinforcementToolStripButton, analysisOptionsToolStripButton,
                exportBELNETECWareToolStripButton, wingwallToolStripButton, stripfootingToolStripButton, btn3DModel });

            toolStripStatusLabel1 = new ToolStripStatusLabel();
            toolStripStatusSpecification = new ToolStripStatusLabel();
            toolStripStatusOperationMode = new ToolStripStatusLabel();
            lblAnalysisOutOfDate = new ToolStripStatusLabel();
            toolStripStatusProgress = new ToolStripProgressBar { Visible = false };
            statusStripMain = new StatusStrip();
            statusStripMain.Items.AddRange(new ToolStripItem[] { toolStripStatusLabel1, toolStripStatusSpecification, toolStripStatusOperationMode,
                lblAnalysisOutOfDate, toolStripStatusProgress });

            tabctrlMain = new TabControl { Dock = DockStyle.Top, Height = 24, Visible = false };
            tabctrlMain.KeyDown += tabctrlMain_KeyDown;
            tabctrlMain.KeyUp += tabctrlMain_KeyUp;
            tabctrlMain.SelectedIndexChanged += tabctrlMain_SelectedIndexChanged;

            sfdMain = new SaveFileDialog();
            ofdMain = new OpenFileDialog();
            printDocument1 = new System.Drawing.Printing.PrintDocument();
            printDocument1.PrintPage += printDocument1_PrintPage;

            Controls.Add(tabctrlMain);
            Controls.Add(toolMain);
            Controls.Add(menuMain);
            Controls.Add(statusStripMain);
            MainMenuStrip = menuMain;
            IsMdiContainer = true;
            ClientSize = new Size(1024, 720);
            Text = "Renledex Culvert";
            Load += frmMain_Load;
            FormClosing += frmMain_FormClosing;
        }
    }
}

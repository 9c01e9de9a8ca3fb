/*
 * Opens the main form's dialogs and MDI child windows and refreshes them after edits, as part of
 * the frmMain partial class. The dialogs for factors, loads, project settings and reinforcement
 * each edit a DeepCopy of m_oCulvertData. When a result is committed, the edited object is copied
 * back into the field. An OK result then reruns the analysis through UpdateAnalysisAndChildForms.
 * Document windows such as the drawing view, text report and summaries are single-instance MDI
 * children: each is found by Form.Name and activated if already open, or else created, wired to
 * ChildFormActivated and maximized. UpdateAnalysisAndChildForms is the shared refresh point: it
 * adjusts the bar schedule to the bottom slab support, runs the analysis and pushes new data
 * copies into every open child window.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Diagnostics;
using System.Reflection;
using Microsoft.CSharp;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Renledex;
using Renledex.Units;
using Renledex.Enums;
using Renledex.Force;
using Renledex.Foundation;
using Evvivex;
using SolmeVan.Results;


namespace SolmeVan
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region Methods

        /// <summary>
        /// Picks the factors dialog by the first specification test that matches, in the order
        /// LRFD, Standard, AREMA, and falls back to the CHBDC dialog for anything else. Every
        /// branch follows one contract: the dialog edits a DeepCopy, so Cancel leaves
        /// m_oCulvertData untouched. Any other result takes the edited object back and marks the
        /// document dirty. Only OK reruns the analysis and calls SetAnalysisFlag(true); other
        /// non-Cancel results call SetAnalysisFlag(false) instead.
        /// </summary>
        private void ShowLoadAndResistanceFactors()
        {
            // Paired with AddScrollWheel at the end of the method; no branch returns early, so
            // both calls run whichever dialog is shown.
            RemoveScrollWheel();
            
            if (m_oCulvertData.IsSpecificationLRFD())
            {
                frmLoadAndResistanceFactorsLRFD frmLoadAndResistanceFactors = new frmLoadAndResistanceFactorsLRFD();
                // The dialog works on its own copy, so edits made before a Cancel never reach the
                // main document.
                frmLoadAndResistanceFactors.CulvertDataObject = m_oCulvertData.DeepCopy();

                DialogResult result = frmLoadAndResistanceFactors.ShowDialog();

                if (result != DialogResult.Cancel)
                {
                    // The edited object is taken back through DeepCopy rather than by holding a
                    // reference to the dialog's property.
                    m_oCulvertData = frmLoadAndResistanceFactors.CulvertDataObject.DeepCopy();

                    // OK triggers a full reanalysis; a result that is neither OK nor Cancel keeps
                    // the edits but skips the analysis and passes false to SetAnalysisFlag.
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        UpdateAnalysisAndChildForms();
                        SetAnalysisFlag(true);
                    }
                    else
                        SetAnalysisFlag(false);

                    this.m_blnDocumentIsDirty = true;
                }
            }
            else if (m_oCulvertData.IsSpecificationSTND())
            {
                frmLoadAndResistanceFactorsSTND frmLoadAndResistanceFactors = new frmLoadAndResistanceFactorsSTND();
                frmLoadAndResistanceFactors.CulvertDataObject = m_oCulvertData.DeepCopy();

                DialogResult result = frmLoadAndResistanceFactors.ShowDialog();

                if (result != DialogResult.Cancel)
                {
                    m_oCulvertData = frmLoadAndResistanceFactors.CulvertDataObject.DeepCopy();

                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        UpdateAnalysisAndChildForms();
                        SetAnalysisFlag(true);
                    }
                    else
                        SetAnalysisFlag(false);

                    this.m_blnDocumentIsDirty = true;
                }
            }
            else if (m_oCulvertData.IsSpecificationAREMA())
            {
                frmLoadAndResistanceFactorsAREMA frmLoadAndResistanceFactors = new frmLoadAndResistanceFactorsAREMA();
                frmLoadAndResistanceFactors.CulvertDataObject = m_oCulvertData.DeepCopy();
                // Only the AREMA dialog also receives load combinations, and they are read from
                // the live m_oCulvertData rather than from the copy just assigned.
                frmLoadAndResistanceFactors.SetLoadCombinations(m_oCulvertData.AREMALoadCombinations);

                DialogResult result = frmLoadAndResistanceFactors.ShowDialog();

                if (result != DialogResult.Cancel)
                {
                    m_oCulvertData = frmLoadAndResistanceFactors.CulvertDataObject.DeepCopy();

                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        UpdateAnalysisAndChildForms();
                        SetAnalysisFlag(true);
                    }
                    else
                        SetAnalysisFlag(false);

                    this.m_blnDocumentIsDirty = true;
                }
            }
            else
            {
                // CHBDC specification
                frmLoadAndResistanceFactorsCHBDC frmLoadAndResistanceFactors = new frmLoadAndResistanceFactorsCHBDC();
                frmLoadAndResistanceFactors.CulvertDataObject = m_oCulvertData.DeepCopy();

                DialogResult result = frmLoadAndResistanceFactors.ShowDialog();

                if (result != DialogResult.Cancel)
                {
                    m_oCulvertData = frmLoadAndResistanceFactors.CulvertDataObject.DeepCopy();

                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        UpdateAnalysisAndChildForms();
                        SetAnalysisFlag(true);
                    }
                    else
                        SetAnalysisFlag(false);

                    this.m_blnDocumentIsDirty = true;
                }
            }
            
            AddScrollWheel();
        }

        /// <summary>
        /// Edits static loads with the same copy-in, copy-back contract as the factors dialog, and
        /// forwards m_blnDemoMode to the dialog.
        /// </summary>
        private void ShowLoads()
        {
            RemoveScrollWheel();

            frmStaticLoads frmStaticLoads = new frmStaticLoads();
            frmStaticLoads.DemoMode = m_blnDemoMode;
            frmStaticLoads.CulvertDataObject = m_oCulvertData.DeepCopy();

            DialogResult result = frmStaticLoads.ShowDialog();

            // Cancel discards the dialog's copy. Any other result commits it and marks the
            // document dirty, but only OK runs UpdateAnalysisAndChildForms.
            if (result != DialogResult.Cancel)
            {
                m_oCulvertData = frmStaticLoads.CulvertDataObject.DeepCopy();

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    UpdateAnalysisAndChildForms();
                    SetAnalysisFlag(true);
                }
                else
                {
                    SetAnalysisFlag(false);
                }

                this.m_blnDocumentIsDirty = true;
            }

            AddScrollWheel();
        }

        /// <summary>
        /// Shows the drawing view as a single MDI child. An open window named frmMainView is
        /// activated and the method returns; otherwise a new one is built.
        /// </summary>
        private void ShowMainView()
        {
            if (this.MdiChildren.Length != 0)
            {
                for (int i = 0; i < this.MdiChildren.Length; i++)
                {
                    Form openForm = this.MdiChildren[i];

                    if (openForm.Name == "frmMainView")
                    {
                        openForm.Activate();
                        return;
                    }
                }
            }

            frmMainView frmMainView = new frmMainView();
            // The view gets a copy of the culvert data but the same analysis object and results
            // library the main form holds. UpdateAnalysisAndChildForms later reassigns both the
            // data and the analysis on this window.
            frmMainView.CulvertDataObject = m_oCulvertData.DeepCopy();
            frmMainView.CulvertAnalysisObject = m_oCulvertAnalysis;
            frmMainView.ResultsLib = Results;

            frmMainView.MdiParent = this;
            // ChildFormActivated runs whenever this child becomes the active MDI window.
            frmMainView.Activated += ChildFormActivated;
            frmMainView.Show();
            // Maximized after Show, the same order used by every MDI child created in this class.
            frmMainView.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Opens the moving loads dialog with the culvert data passed by reference and a truck file
        /// base name derived from the project file name.
        /// </summary>
        private void ShowMovingLoads()
        {
            RemoveScrollWheel();

            string path1 = m_oCulvertData.FileName;
            // Everything from the first dot onward is dropped before the suffix is appended. For
            // example, Job.cul becomes Job_Trucks, and a name without a dot just gains the suffix.
            if (path1.Contains("."))
                path1 = path1.Remove(path1.IndexOf('.'));
            path1 += "_Trucks";

            // Because the field is passed by ref, the dialog's constructor is able to replace
            // m_oCulvertData itself. The saved vehicleLocation is passed as a separate argument.
            frmMovingLoads movingLoadsForm = new frmMovingLoads(ref this.m_oCulvertData, path1, m_oCulvertData.vehicleLocation);
            DialogResult result = movingLoadsForm.ShowDialog();

            // For any non-Cancel result the document is marked dirty and the dialog's culvertData
            // becomes the main data through DeepCopy. Only OK reruns the analysis.
            if (result != DialogResult.Cancel)
            {
                this.m_blnDocumentIsDirty = true;
                m_oCulvertData = movingLoadsForm.culvertData.DeepCopy();

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    UpdateAnalysisAndChildForms();
                    SetAnalysisFlag(true);
                }
                else
                {
                    SetAnalysisFlag(false);
                }
            }

            AddScrollWheel();
        }

        /// <summary>
        /// Shows the options dialog. OK reruns the analysis and refreshes child windows, but
        /// neither the dirty flag nor the analysis flag is touched, since no culvert data goes in
        /// or out.
        /// </summary>
        private void ShowOptions()
        {
            RemoveScrollWheel();

            frmOptions opts = new frmOptions();
            if (opts.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                UpdateAnalysisAndChildForms();
            }

            AddScrollWheel();
        }

        /// <summary>
        /// Prints the active MDI child when it is the drawing view, text report or results graphs,
        /// dispatching on Form.Name. Any other active child, such as the summaries, is ignored.
        /// </summary>
        private void ShowPrintDocument()
        {
            if (this.MdiChildren.Length != 0)
            {
                if (this.ActiveMdiChild.Name == "frmMainView")
                {
                    frmMainView frmDrawingView = (frmMainView)this.ActiveMdiChild;
                    frmDrawingView.PrintDocument();
                }
                else if (this.ActiveMdiChild.Name == "frmTextReport")
                {
                    frmTextReport frmTextReport = (frmTextReport)this.ActiveMdiChild;

                    frmTextReport.PrintDocument();
                }
                else if (this.ActiveMdiChild.Name == "frmResultsGraphs")
                {
                    frmResultsGraphs frmGraphView = (frmResultsGraphs)this.ActiveMdiChild;
                    frmGraphView.PrintDocument();
                }
            }
        }

        /// <summary>
        /// Same Name-based dispatch as ShowPrintDocument, calling PrintPreview instead of
        /// PrintDocument.
        /// </summary>
        private void ShowPrintPreview()
        {
            if (this.MdiChildren.Length != 0)
            {
                if (this.ActiveMdiChild.Name == "frmMainView")
                {
                    frmMainView frmDrawingView = (frmMainView)this.ActiveMdiChild;

                    frmDrawingView.PrintPreview();
                }
                else if (this.ActiveMdiChild.Name == "frmTextReport")
                {
                    frmTextReport frmTextReport = (frmTextReport)this.ActiveMdiChild;

                    frmTextReport.PrintPreview();
                }
                else if (this.ActiveMdiChild.Name == "frmResultsGraphs")
                {
                    frmResultsGraphs frmGraphView = (frmResultsGraphs)this.ActiveMdiChild;
                    frmGraphView.PrintPreview();
                }
            }
        }

        /// <summary>
        /// Edits project settings. Only on OK does it commit them and apply follow-on changes that
        /// depend on the new culvert type, units and specification; it then reruns the analysis,
        /// sets the analysis flag and marks the document dirty. Any other result discards the
        /// dialog's copy.
        /// </summary>
        private void ShowProjectSettings()
        {
            RemoveScrollWheel();

            frmProjectSettings frmProjectSettings = new frmProjectSettings();
            frmProjectSettings.CulvertDataObject = m_oCulvertData.DeepCopy();

            if (frmProjectSettings.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Resistance factors are reset only when the culvert type changes, so factors the
                // user entered survive other project setting edits. Outside the Standard
                // specification, cast-in-place with a full bottom slab gets 1.0 for moment and
                // 0.90 for shear, and other cast-in-place cases get 0.95 and 0.90. Under the
                // Standard specification, cast-in-place gets 0.90 and 0.85.
                if (m_oCulvertData.CulvertType != frmProjectSettings.CulvertDataObject.CulvertType)
                {
                    // Update culvert type load and resistance factors
                    if (frmProjectSettings.CulvertDataObject.CulvertType == CulvertTypes.CastInPlace &&
                        frmProjectSettings.CulvertDataObject.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab &&
                        !frmProjectSettings.CulvertDataObject.IsSpecificationSTND())
                    {
                        // Cast-in-place with full bottom slab support
                        frmProjectSettings.CulvertDataObject.ResistanceFactorMoment = 1.0f;
                        frmProjectSettings.CulvertDataObject.ResistanceFactorShear = 0.90f;
                    }
                    else if (frmProjectSettings.CulvertDataObject.CulvertType == CulvertTypes.CastInPlace &&
                     frmProjectSettings.CulvertDataObject.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab &&
                     !frmProjectSettings.CulvertDataObject.IsSpecificationSTND())
                    {
                        // Cast-in-place with no bottom slab
                        frmProjectSettings.CulvertDataObject.ResistanceFactorMoment = 0.95f;
                        frmProjectSettings.CulvertDataObject.ResistanceFactorShear = 0.90f;
                    }
                    else if (frmProjectSettings.CulvertDataObject.CulvertType == CulvertTypes.CastInPlace &&
                        frmProjectSettings.CulvertDataObject.IsSpecificationSTND())
                    {
                        // Cast-in-place Standard Spec
                        frmProjectSettings.CulvertDataObject.ResistanceFactorMoment = 0.90f;
                        frmProjectSettings.CulvertDataObject.ResistanceFactorShear = 0.85f;
                    }

                }

                // The type comparison above works against the untouched field because the dialog
                // edited a copy; only here is the edited object, with any reset factors,
                // committed. A change to a type other than cast-in-place matches no branch and
                // keeps the previous factors.
                m_oCulvertData = frmProjectSettings.CulvertDataObject.DeepCopy();

                // ProjectInfo.ProjectUnits mirrors the Units setting: US maps to U and every other
                // unit type maps to M. ShowStripFooting repeats the same mapping.
                if (m_oCulvertData.Units == UnitTypes.US)
                    m_oCulvertData.ProjectInfo.ProjectUnits = Renledex.Enums.Units.U;
                else
                    m_oCulvertData.ProjectInfo.ProjectUnits = Renledex.Enums.Units.M;

                // The wing wall menu item and toolbar button are switched together. They are
                // enabled only when the LRFD 6th check or the 7th-or-later check passes. Every
                // other specification disables both and sets a tooltip saying the feature is
                // unavailable.
                if (m_oCulvertData.IsSpecificationLRFD6th() || m_oCulvertData.IsSpecificationLRFD7thorLater())
                {
                    // Enable wing wall calcs only if 6th edition or later is selected
                    this.wingToolStripMenuItem.Enabled = true;
                    this.wingToolStripMenuItem.ToolTipText = "Wing Wall";
                    this.wingwallToolStripButton.Enabled = true;
                    this.wingwallToolStripButton.ToolTipText = "Wing Wall";
                }
                else
                {
                    this.wingToolStripMenuItem.Enabled = false;
                    this.wingToolStripMenuItem.ToolTipText = "Not available in selected specification";
                    this.wingwallToolStripButton.Enabled = false;
                    this.wingwallToolStripButton.ToolTipText = "Not available in selected specification";
                }

                // Called with the already committed data, so strip footing availability follows
                // the new settings.
                CheckActivateStripFooting(m_oCulvertData);

                // update retaining wall according to specification
                if (m_oCulvertData.IsSpecificationCHBDC() || m_oCulvertData.IsSpecificationLRFD6th() || m_oCulvertData.IsSpecificationLRFD7thorLater())
                {
                    // The retaining wall is rebuilt as CHBDC_RetainingWall for CHBDC and as
                    // LRFD_6th_RetainingWall for both LRFD checks, even when the specification did
                    // not change. Only the fields copied below carry over from the old wall;
                    // anything else on the new object keeps whatever its constructor sets.
                    RetainingWall copy;
                    if (m_oCulvertData.IsSpecificationCHBDC())
                    {
                        copy = new CHBDC_RetainingWall();
                    }
                    else
                    {
                        copy = new LRFD_6th_RetainingWall();
                    }
                    copy.crossSection = m_oCulvertData.Wall.crossSection;

                    copy.backFill = m_oCulvertData.Wall.backFill;
                    copy.frontFill = m_oCulvertData.Wall.frontFill;
                    copy.footTopBarCover = m_oCulvertData.Wall.footTopBarCover;
                    copy.footTopRein = m_oCulvertData.Wall.footTopRein;
                    copy.footBotBarCover = m_oCulvertData.Wall.footBotBarCover;
                    copy.footBotRein = m_oCulvertData.Wall.footBotRein;
                    copy.stemBarCover = m_oCulvertData.Wall.stemBarCover;
                    copy.stemRein = m_oCulvertData.Wall.stemRein;
                    copy.stemSTRein = m_oCulvertData.Wall.stemSTRein;
                    copy.footSTRein = m_oCulvertData.Wall.footSTRein;
                    copy.lateralBackfillTheory = m_oCulvertData.Wall.lateralBackfillTheory;
                    copy.lateralFrontfillTheory = m_oCulvertData.Wall.lateralFrontfillTheory;
                    copy.EquivFluid = m_oCulvertData.Wall.EquivFluid;

                    // The old wall object is replaced only after every listed field has been
                    // copied from it.
                    m_oCulvertData.Wall = copy;
                }

                UpdateAnalysisAndChildForms();
                SetAnalysisFlag(true);
                this.m_blnDocumentIsDirty = true;
            }

            AddScrollWheel();
        }

        /// <summary>
        /// Looks for the QC PDF in the directory of the executing assembly and opens it through
        /// Process.Start. If the file is absent, a message box shows the full path that was
        /// checked.
        /// </summary>
        private void ShowQCDocument()
        {
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Renledex Culvert QC Document.pdf";
            if (File.Exists(path))
            {
                Process.Start(path);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Cannot locate file " + path, "QC Document Not Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Edits reinforcement on a copy. Only OK commits it, reruns the analysis, sets the
        /// analysis flag and marks the document dirty.
        /// </summary>
        private void ShowReinforcement()
        {
            RemoveScrollWheel();

            frmReinforcement frmReinforcement = new frmReinforcement();
            frmReinforcement.CulvertDataObject = m_oCulvertData.DeepCopy();

            if (frmReinforcement.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                m_oCulvertData = frmReinforcement.CulvertDataObject.DeepCopy();
                UpdateAnalysisAndChildForms();
                SetAnalysisFlag(true);
                this.m_blnDocumentIsDirty = true;
            }

            AddScrollWheel();
        }

        /// <summary>
        /// Shows the results graphs as a single MDI child, built from the results library and
        /// m_oCulvertAnalysis.gv.
        /// </summary>
        private void ShowResults()
        {
            if (this.MdiChildren.Length != 0)
            {
                for (int i = 0; i < this.MdiChildren.Length; i++)
                {
                    Form openForm = this.MdiChildren[i];

                    if (openForm.Name == "frmResultsGraphs")
                    {
                        openForm.Activate();
                        return;
                    }
                }
            }
            // Any exception while building or showing the window is reported in a message box with
            // its message, and the method then returns.
            try
            {
                frmResultsGraphs frmGraphView = new frmResultsGraphs(this.Results, this.m_oCulvertAnalysis.gv);
                frmGraphView.CulvertDataObject = m_oCulvertData.DeepCopy();
                frmGraphView.MdiParent = this;
                frmGraphView.Activated += ChildFormActivated;
                frmGraphView.Show();
                frmGraphView.WindowState = FormWindowState.Maximized;
            }
            catch (Exception ex)
            {
                var error = string.Format("Error in Results Graph window.\r\n{0}", ex.Message);
                MessageBox.Show(error, "Results Graph Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
        }

        /// <summary>
        /// Shows the results grid modally with the m_oCulvertData field itself rather than a
        /// DeepCopy. The dialog result is ignored, so nothing is reanalyzed or marked dirty
        /// afterwards.
        /// </summary>
        private void ShowResultsGrid()
        {
            RemoveScrollWheel();

            frmResultsGrid frmResultsGrid = new frmResultsGrid();

            frmResultsGrid.ResultsLib = this.Results;
            frmResultsGrid.m_oCulvertData = this.m_oCulvertData;
            frmResultsGrid.ShowDialog();

            AddScrollWheel();
        }

        private void ShowShearSteel()
        {
        }

        /// <summary>
        /// Builds the strip footing load cases from the analysis reactions and shows them in a WPF
        /// window. Unlike the other modal views, it does not wrap the dialog in RemoveScrollWheel
        /// and AddScrollWheel. Its result is not checked, and no reanalysis or dirty flag follows.
        /// </summary>
        private void ShowStripFooting()
        {
            // Sets the project units first, using the same US-to-U, otherwise-M mapping as
            // ShowProjectSettings.
            if (m_oCulvertData.Units == UnitTypes.US)
                m_oCulvertData.ProjectInfo.ProjectUnits = Renledex.Enums.Units.U;
            else
                m_oCulvertData.ProjectInfo.ProjectUnits = Renledex.Enums.Units.M;

            winStripFooting frmStripFooting = new winStripFooting();
            // loadCondtions is a two-level map: the formatted fill depth label leads to the truck
            // label, which leads to the point loads for that pair.
            frmStripFooting.loadCondtions = new Dictionary<string, Dictionary<string, ObservableCollection<PointLoad>>>();
            // Display length unit. Fill depths are treated as feet and converted to feet or meters
            // according to the project units.
            Renledex.Units.Length unit;
            if (m_oCulvertData.Units == UnitTypes.US)
            {
                unit = Renledex.Units.Length.Feet;
            }
            else
            {
                unit = Renledex.Units.Length.Meters;
            }

            foreach (float iFillDepth in Results.AnalysisFillDepths)
            {
                // The key text embeds the converted depth, the large length label and three
                // trailing spaces. Two fill depths that format to the same text would make Add
                // throw, since Dictionary keys must be unique.
                string fillDepthKey = "Fill Depth = " + ((double)iFillDepth).ToFormattedString(frmStripFooting.ProjectInfo.stringFormat, Renledex.Units.Length.Feet, unit) + " " + frmStripFooting.ProjectInfo.LengthLarge_Str + "   ";
                frmStripFooting.loadCondtions.Add(fillDepthKey, new Dictionary<string, ObservableCollection<PointLoad>>());
                // Trucks not flagged IncludeInAnalysis get no entry at all under this fill depth.
                foreach (var truck in m_oCulvertData.Trucks.AnalysisTrucks)
                {
                    if (!truck.Value.IncludeInAnalysis)
                    {
                        continue;
                    }
                    
                    
                    string key = "Truck = " + truck.Key;
                    frmStripFooting.loadCondtions[fillDepthKey].Add(key, new ObservableCollection<PointLoad>());
                    // A null result leaves the truck's key in place with an empty load list.
                    ReactionForces rf = Results.RetrieveReactionForces(truck.Key, iFillDepth);
                    if (rf != null)
                    {
                        int numStripFootingReactions = m_oCulvertData.NumberOfBoxes + 1;
                        for (int i = 1; i <= 1; i++)
                        {
                            // Reactions are read at the first key of VerticalReactionsDictionary.
                            // That same key indexes HorizontalReactionsDictionary, which must
                            // contain it or the indexer throws KeyNotFoundException.
                            int xMember = rf.VerticalReactionsDictionary.ElementAt(i - 1).Key;
                            // One point load is added for each load case (DC, DW, EV, EH, LS, WA,
                            // LL) whose horizontal or vertical reaction is nonzero, and the
                            // vertical component is negated. For example, a vertical DL reaction
                            // of 12.0 with a horizontal value of 0 becomes a DC load with
                            // xComponent 0 and yComponent -12.0. A case where both values are 0 is
                            // skipped.
                            if(rf.HorizontalReactionsDictionary[xMember].DL != 0 || rf.VerticalReactionsDictionary[xMember].DL != 0)
                            frmStripFooting.loadCondtions[fillDepthKey][key].Add(new PointLoad() { xComponent = rf.HorizontalReactionsDictionary[xMember].DL, yComponent = -rf.VerticalReactionsDictionary[xMember].DL , Label= "DC"});
                            if (rf.HorizontalReactionsDictionary[xMember].DW != 0 || rf.VerticalReactionsDictionary[xMember].DW != 0)
                                frmStripFooting.loadCondtions[fillDepthKey][key].Add(new PointLoad() { xComponent = rf.HorizontalReactionsDictionary[xMember].DW, yComponent = -rf.VerticalReactionsDictionary[xMember].DW , Label = "DW"});
                            if (rf.HorizontalReactionsDictionary[xMember].EV != 0 || rf.VerticalReactionsDictionary[xMember].EV != 0)
                                frmStripFooting.loadCondtions[fillDepthKey][key].Add(new PointLoad() { xComponent = rf.HorizontalReactionsDictionary[xMember].EV, yComponent = -rf.VerticalReactionsDictionary[xMember].EV , Label = "EV_rigBur"});
                            if (rf.HorizontalReactionsDictionary[xMember].EH != 0 || rf.VerticalReactionsDictionary[xMember].EH != 0)
                                frmStripFooting.loadCondtions[fillDepthKey][key].Add(new PointLoad() { xComponent = rf.HorizontalReactionsDictionary[xMember].EH, yComponent = -rf.VerticalReactionsDictionary[xMember].EH , Label = "EH_atRest"});
                            if (rf.HorizontalReactionsDictionary[xMember].LS != 0 || rf.VerticalReactionsDictionary[xMember].LS != 0)
                                frmStripFooting.loadCondtions[fillDepthKey][key].Add(new PointLoad() { xComponent = rf.HorizontalReactionsDictionary[xMember].LS, yComponent = -rf.VerticalReactionsDictionary[xMember].LS, Label ="LS"});
                            if (rf.HorizontalReactionsDictionary[xMember].WA != 0 || rf.VerticalReactionsDictionary[xMember].WA != 0)
                                frmStripFooting.loadCondtions[fillDepthKey][key].Add(new PointLoad() { xComponent = rf.HorizontalReactionsDictionary[xMember].WA, yComponent = -rf.VerticalReactionsDictionary[xMember].WA , Label = "WA" });
                            if (rf.HorizontalReactionsDictionary[xMember].LL != 0 || rf.VerticalReactionsDictionary[xMember].LL != 0)
                                frmStripFooting.loadCondtions[fillDepthKey][key].Add(new PointLoad() { xComponent = rf.HorizontalReactionsDictionary[xMember].LL, yComponent = -rf.VerticalReactionsDictionary[xMember].LL, Label = "LL"});
                        }
                    }

                }
            }
            // WPF windows opened from a Windows Forms application need this call to receive
            // keyboard input correctly.
            ElementHost.EnableModelessKeyboardInterop(frmStripFooting);
            frmStripFooting.WindowState = System.Windows.WindowState.Maximized;
            // The window receives the culvert's StripFooting object, and that object gets a
            // back-reference to the window through _window before the dialog opens.
            frmStripFooting.StripFooting = m_oCulvertData.StripFooting;
            m_oCulvertData.StripFooting._window = frmStripFooting;

            frmStripFooting.ProjectInfo = m_oCulvertData.ProjectInfo;
            frmStripFooting.ShowDialog();
        }

        /// <summary>
        /// Shows the text report as a single MDI child. Its constructor receives the live culvert
        /// data and results, and CulvertDataObject is then set to a copy.
        /// </summary>
        private void ShowTextReport()
        {
            if (this.MdiChildren.Length != 0)
            {
                for (int i = 0; i < this.MdiChildren.Length; i++)
                {
                    Form openForm = this.MdiChildren[i];

                    if (openForm.Name == "frmTextReport")
                    {
                        openForm.Activate();
                        return;
                    }
                }
            }

            frmTextReport frmTextReport = new frmTextReport(this, m_oCulvertData, Results);
            frmTextReport.CulvertDataObject = m_oCulvertData.DeepCopy();
            // m_oCulvert and m_oCulvertAnalysis are handed over as they are;
            // UpdateAnalysisAndChildForms reassigns both on this window after each analysis.
            frmTextReport.CulvertResultsObject = m_oCulvert;
            frmTextReport.CulvertAnalysisObject = m_oCulvertAnalysis;

            frmTextReport.MdiParent = this;
            frmTextReport.Activated += ChildFormActivated;
            frmTextReport.Show();
            frmTextReport.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Same find-or-create pattern for the reinforcement summary, keyed on the Name
        /// frmReinfSummary.
        /// </summary>
        private void ShowReinforcementSummary()
        {
            if (this.MdiChildren.Length != 0)
            {
                for (int i = 0; i < this.MdiChildren.Length; i++)
                {
                    Form openForm = this.MdiChildren[i];

                    if (openForm.Name == "frmReinfSummary")
                    {
                        openForm.Activate();
                        return;
                    }
                }
            }

            var frmReinfSumm = new frmReinfSummary(this, this.m_oCulvertData, this.Results);
            frmReinfSumm.CulvertDataObject = m_oCulvertData.DeepCopy();
            frmReinfSumm.CulvertResultsObject = m_oCulvert;
            frmReinfSumm.CulvertAnalysisObject = m_oCulvertAnalysis;

            frmReinfSumm.MdiParent = this;
            frmReinfSumm.Activated += ChildFormActivated;
            frmReinfSumm.Show();
            frmReinfSumm.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Same find-or-create pattern for the ratings summary, keyed on the Name
        /// frmRatingsSummary.
        /// </summary>
        private void ShowRatingsSummary()
        {
            if (this.MdiChildren.Length != 0)
            {
                for (int i = 0; i < this.MdiChildren.Length; i++)
                {
                    Form openForm = this.MdiChildren[i];

                    if (openForm.Name == "frmRatingsSummary")
                    {
                        openForm.Activate();
                        return;
                    }
                }
            }

            frmRatingsSummary frmRatingsSum = new frmRatingsSummary(this, m_oCulvertData, Results);
            frmRatingsSum.CulvertDataObject = m_oCulvertData.DeepCopy();
            frmRatingsSum.CulvertResultsObject = m_oCulvert;
            frmRatingsSum.CulvertAnalysisObject = m_oCulvertAnalysis;

            frmRatingsSum.MdiParent = this;
            frmRatingsSum.Activated += ChildFormActivated;
            frmRatingsSum.Show();
            frmRatingsSum.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Identical to ShowTextReport except that a newly created report ends minimized. An
        /// already open report is only activated, not minimized.
        /// </summary>
        private void ShowTextReport_NewProj()
        {
            if (this.MdiChildren.Length != 0)
            {
                for (int i = 0; i < this.MdiChildren.Length; i++)
                {
                    Form openForm = this.MdiChildren[i];

                    if (openForm.Name == "frmTextReport")
                    {
                        openForm.Activate();
                        return;
                    }
                }
            }

            frmTextReport frmTextReport = new frmTextReport(this, m_oCulvertData, Results);
            frmTextReport.CulvertDataObject = m_oCulvertData.DeepCopy();
            frmTextReport.CulvertResultsObject = m_oCulvert;
            frmTextReport.CulvertAnalysisObject = m_oCulvertAnalysis;

            frmTextReport.MdiParent = this;
            frmTextReport.Activated += ChildFormActivated;
            frmTextReport.Show();
            frmTextReport.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Opens the online user manual by starting a process on a fixed web address.
        /// </summary>
        private void ShowUserManual()
        {
            const string url = "https://manual.culvertdocs.example/l/c/user-manual";

            Process process = new Process();
            ProcessStartInfo Proc = new ProcessStartInfo(url);
            process.StartInfo = Proc;
            process.Start();
        }

        #endregion

        #region Events
        /// <summary>
        /// The toolbar button and the menu item below both open the strip footing view.
        /// </summary>
        private void stripfootingToolStripButton_Click(object sender, EventArgs e)
        {
            ShowStripFooting();
        }

        private void stripFootingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowStripFooting();
        }

        private void tabctrlMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (tabctrlMain.TabCount > 0)
            {
                if (tabctrlMain.SelectedTab.Tag != null)
                {
                    string sFormName = ((Form)tabctrlMain.SelectedTab.Tag).Name;

                    switch (sFormName)
                    {
                        case "frmTextReport":
                            break;

                        case "frmMainView":
                            break;
                    }
                }
            }
        }

        private void tabctrlMain_KeyUp(object sender, KeyEventArgs e)
        {
            if (tabctrlMain.TabCount > 0)
            {
                if (tabctrlMain.SelectedTab.Tag != null)
                {
                    string sFormName = ((Form)tabctrlMain.SelectedTab.Tag).Name;

                    switch (sFormName)
                    {
                        case "frmTextReport":
                            break;

                        case "frmMainView":
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Forwards wheel events from the tab control to the form stored in the selected tab's Tag.
        /// This happens only for the 3D rendering and drawing view forms, matched by Name; other
        /// tabs ignore the wheel.
        /// </summary>
        private void tabctrlMain_MouseWheel(object sender, MouseEventArgs e)
        {
            if (tabctrlMain.TabCount > 0)
            {
                if (tabctrlMain.SelectedTab.Tag != null)
                {
                    string sFormName = ((Form)tabctrlMain.SelectedTab.Tag).Name;

                    switch (sFormName)
                    {
                        case "frm3DRendering":
                            ((frm3DRenderingEyeshot)tabctrlMain.SelectedTab.Tag).frm3DRenderingEyeshot_MouseWheel(sender, e);
                            break;

                        case "frmMainView":
                            ((frmMainView)tabctrlMain.SelectedTab.Tag).frmMainView_MouseWheel(sender, e);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the active MDI child in step with the tab control by activating the form held in
        /// the selected tab's Tag.
        /// </summary>
        private void tabctrlMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabctrlMain.SelectedTab != null)
            {
                (tabctrlMain.SelectedTab.Tag as System.Windows.Forms.Form).Activate();
            }
        }

        /// <summary>
        /// The toolbar button and the menu item below both open the text report.
        /// </summary>
        private void textReportStripButton_Click(object sender, EventArgs e)
        {
            ShowTextReport();
        }

        private void textReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowTextReport();
        }        

        /// <summary>
        /// Arranges all MDI children with the chosen tiling.
        /// </summary>
        private void tileHorizontalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileHorizontal);
        }

        private void tileVerticalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileVertical);
        }

        /// <summary>
        /// This toolbar button opens the static loads dialog.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            ShowLoads();
        }

        /// <summary>
        /// Central refresh after any committed change. It normalizes the bar schedule to the bottom
        /// slab support, clears the slab thickness when there is no full slab, runs the analysis
        /// and pushes the new state into each open child window. A null m_oCulvertData returns
        /// before anything else, including the cursor change.
        /// </summary>
        private void UpdateAnalysisAndChildForms()
        {
            if (m_oCulvertData == null)
                return;

            // The wait cursor is restored only at the end of the method.
            this.Cursor = Cursors.WaitCursor;



            // With a full bottom slab the marks A200, A2 and, for wider spans, A400 are ensured. A
            // mark counts as missing when GetBarMark fails or returns a Quantity of 0. A missing
            // mark is added through AddUniqueBarMark with bar size 4, spacing 12.0 and quantity 0.
            if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
            {
                CBarMark barMark = new CBarMark();
                bool success = this.m_oCulvertData.BarSchedule.GetBarMark("A200", ref barMark);

                // A found mark with zero quantity is handled the same as one that was not found.
                if (barMark.Quantity == 0)
                    success = false;

                if (!success)
                {
                    barMark = new CBarMark();
                    barMark.Mark = "A200";
                    barMark.LocationType = BarLocationTypes.BottomSlabInsideFace;
                    barMark.Size = 4;
                    barMark.Spacing = 12.0f;
                    barMark.Quantity = 0;
                    m_oCulvertData.BarSchedule.AddUniqueBarMark(barMark, barMark.LocationType, m_oCulvertData.Trucks);
                }

                // A400 is checked only when ClearSpan is at least 5.0. For example, 4.5 skips it,
                // while 5.0 or 6.0 ensures it exists. A smaller span does not remove an A400 that
                // is already there.
                if (m_oCulvertData.ClearSpan >= 5.0f)
                {
                    barMark = new CBarMark();
                    success = this.m_oCulvertData.BarSchedule.GetBarMark("A400", ref barMark);

                    if (barMark.Quantity == 0)
                        success = false;

                    if (!success)
                    {
                        barMark = new CBarMark();
                        barMark.Mark = "A400";
                        barMark.LocationType = BarLocationTypes.BottomSlabOutsideFace;
                        barMark.Size = 4;
                        barMark.Spacing = 12.0f;
                        barMark.Quantity = 0;
                        m_oCulvertData.BarSchedule.AddUniqueBarMark(barMark, barMark.LocationType, m_oCulvertData.Trucks);
                    }
                }

                barMark = new CBarMark();
                success = this.m_oCulvertData.BarSchedule.GetBarMark("A2", ref barMark);

                if (barMark.Quantity == 0)
                    success = false;

                if (!success)
                {
                    barMark = new CBarMark();
                    barMark.Mark = "A2";
                    barMark.LocationType = BarLocationTypes.CornerBottomBar;
                    barMark.Size = 4;
                    barMark.Spacing = 12.0f;
                    barMark.Quantity = 0;
                    m_oCulvertData.BarSchedule.AddUniqueBarMark(barMark, barMark.LocationType, m_oCulvertData.Trucks);
                }
            }
            else
            {
                // Without a full bottom slab, A200 and A400, which are the bottom slab inside and
                // outside face marks set up above, are removed whenever they are found.
                CBarMark barMark = new CBarMark();

                bool success = this.m_oCulvertData.BarSchedule.GetBarMark("A200", ref barMark);
                if (success) this.m_oCulvertData.BarSchedule.RemoveBarMark(barMark);

                barMark = new CBarMark();
                success = this.m_oCulvertData.BarSchedule.GetBarMark("A400", ref barMark);
                if (success) this.m_oCulvertData.BarSchedule.RemoveBarMark(barMark);

                // A2 is kept only for NoBottomSlabFixedSupports; every other support without a
                // full slab removes it.
                if (m_oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.NoBottomSlabFixedSupports)
                {
                    barMark = new CBarMark();
                    success = this.m_oCulvertData.BarSchedule.GetBarMark("A2", ref barMark);
                    if (success) this.m_oCulvertData.BarSchedule.RemoveBarMark(barMark);
                }
            }

            // Bottom slab thickness is forced to 0 for every support type other than a full slab,
            // before the analysis runs.
            if (m_oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab)
                m_oCulvertData.BottomSlabThickness = 0;

            RunAnalysis();

            // Child windows are refreshed only after RunAnalysis, so each receives m_oCulvertData
            // and m_oCulvertAnalysis as they stand after it.
            for (int i = 0; i < this.MdiChildren.Length; i++)
            {
                Form openForm = this.MdiChildren[i];

                // Each window type, matched by Name, gets a fresh DeepCopy of the data. The report
                // and summary windows also get m_oCulvert and m_oCulvertAnalysis and rebuild
                // through UpdateForm before Refresh.
                if (openForm.Name == "frmTextReport")
                {
                    frmTextReport frmTextReport = (frmTextReport)this.MdiChildren[i];
                    frmTextReport.CulvertDataObject = m_oCulvertData.DeepCopy();
                    frmTextReport.CulvertResultsObject = m_oCulvert;
                    frmTextReport.CulvertAnalysisObject = m_oCulvertAnalysis;
                    frmTextReport.UpdateForm();
                    frmTextReport.Refresh();
                }
                else if (openForm.Name == "frmRatingsSummary")
                {
                    frmRatingsSummary frmRatingsSum = (frmRatingsSummary)this.MdiChildren[i];
                    frmRatingsSum.CulvertDataObject = m_oCulvertData.DeepCopy();
                    frmRatingsSum.CulvertResultsObject = m_oCulvert;
                    frmRatingsSum.CulvertAnalysisObject = m_oCulvertAnalysis;
                    frmRatingsSum.UpdateForm();
                    frmRatingsSum.Refresh();
                }
                else if (openForm.Name == "frmReinfSummary")
                {
                    frmReinfSummary frmReinSum = (frmReinfSummary)this.MdiChildren[i];
                    frmReinSum.CulvertDataObject = m_oCulvertData.DeepCopy();
                    frmReinSum.CulvertResultsObject = m_oCulvert;
                    frmReinSum.CulvertAnalysisObject = m_oCulvertAnalysis;
                    frmReinSum.UpdateForm();
                    frmReinSum.Refresh();
                }
                else if (openForm.Name == "frmMainView")
                {
                    // The drawing view only needs new data and analysis; Refresh repaints it.
                    frmMainView frmDrawingView = (frmMainView)this.MdiChildren[i];
                    frmDrawingView.CulvertDataObject = m_oCulvertData.DeepCopy();
                    frmDrawingView.CulvertAnalysisObject = m_oCulvertAnalysis;

                    frmDrawingView.Refresh();
                }
                else if (openForm.Name == "frmResultsGraphs")
                {
                    frmResultsGraphs frmGraphView = (frmResultsGraphs)this.MdiChildren[i];
                    frmGraphView.CulvertDataObject = m_oCulvertData.DeepCopy();
                    // The graphs are rebuilt from the gv value of the new analysis.
                    frmGraphView.UpdateView(m_oCulvertAnalysis.gv);

                    frmGraphView.Refresh();
                }
                else if (openForm.Name == "frm3DRendering")
                {
                    // Open 3D rendering windows are closed instead of updated. Tab pages from
                    // index 5 upward are removed in reverse so earlier indices stay valid; for
                    // example, with 7 tabs, indices 6 and 5 go and 5 tabs remain.
                    MdiChildren[i].Close();
                    for(int k = tabctrlMain.TabPages.Count - 1; k >= 5; k--)
                        tabctrlMain.TabPages.RemoveAt(k);
                }
            }
            // The status bar text is cleared and the default cursor restored once every child has
            // been handled.
            UpdateStatusBar("");
            this.Cursor = Cursors.Default;
        }
        #endregion
    }
}

/*
 * Runs the culvert analysis over every truck-and-fill load case, saves the project file, and opens
 * the modal dialogs that edit the project. RunAnalysis passes each load case to the analysis by
 * setting FillDepth, Truck and TrafficDirection on the shared m_oCulvertData, then builds a fresh
 * CCulvert and CCulvertAnalysis and stores the outcome in Results. In design mode there can be
 * three passes over the same cases: an optional sizing pass that picks member thicknesses, a pass
 * that designs steel with those thicknesses pinned, and a pass run in analysis mode that checks
 * the designed section. The dialog methods hand each dialog a deep copy of m_oCulvertData and copy
 * it back only on an accepting result, then mark the document dirty. They also take the active
 * child's scroll-wheel message filter off while the modal window is open and put it back
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Xaml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Printing;
using System.Windows.Media.Media3D;
using System.Windows.Annotations;
using System.Windows.Documents.DocumentStructures;
using System.Windows.Shapes;
using Renledex.Reinforcement;


namespace SolmeVan
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Fills Results and the project's bar schedule, and in design mode also sets member
        /// thicknesses. It works through m_oCulvertData, m_oCulvert and m_oCulvertAnalysis, which
        /// it overwrites; after it returns, m_oCulvertAnalysis holds the object from the last case
        /// analysed. It drives toolStripStatusProgress, so it needs a live form.
        /// </summary>
        private void RunAnalysis()
        {

            // With no wall joint, the top concrete properties are overwritten with the bottom
            // values, so the whole section is analysed with one set of concrete properties.
            if (m_oCulvertData.WallJointLocation == WallJointLocations.None)
            {
                m_oCulvertData.ConcreteDensity_Top = m_oCulvertData.ConcreteDensity_Bot;
                m_oCulvertData.ConcreteDensityEc_Top = m_oCulvertData.ConcreteDensityEc_Bot;
                m_oCulvertData.ConcreteStrength_Top = m_oCulvertData.ConcreteStrength_Bot;
                m_oCulvertData.ConcreteElasticity_Top = m_oCulvertData.ConcreteElasticity_Bot;
            }

            toolStripStatusProgress.Visible = true;
            toolStripStatusProgress.Value = 0;

            int intCounter = 0;
            // Starts true. It turns false as soon as any AnalyzeCulvert call returns error code 0,
            // and mesh sheet creation also receives it by ref. In design mode a false value leads
            // to ProduceErrorMessage at the end.
            bool blnPeriApprov = true;

            Results.ClearAllResults();

            // Undone by RevertLoadFactorMultipliers near the end, so every analysis in between
            // sees the factored values.
            m_oCulvertData.ApplyLoadFactorMultipliers();

            CBarSchedule oBarSchedule;
            Dictionary<int, CulvertProject.TruckAndFill> d;

            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
            {
                // Compares the two type settings by their string forms. On a mismatch,
                // ReinforcementLib is replaced by a new library whose type is set from
                // ReinforcementType.
                if (Convert.ToString(m_oCulvertData.ReinforcementType) != Convert.ToString(m_oCulvertData.ReinforcementLib.ReinType))
                {
                    m_oCulvertData.ReinforcementLib = new Renledex.Reinforcement.ReinforcementLibrary();
                    if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
                        m_oCulvertData.ReinforcementLib.ReinType = Renledex.Reinforcement.Types.MESH;
                    else
                        m_oCulvertData.ReinforcementLib.ReinType = Renledex.Reinforcement.Types.REBAR;
                }

                string str = "REBAR";
                if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh) str = "MESH";

                // Reinforcement keeps its type as the string "MESH" or "REBAR". When that string
                // differs from the chosen type, the library is replaced and reset to defaults for
                // its spec type.
                if (str != m_oCulvertData.Reinforcement.ReinforcementType)
                {
                    m_oCulvertData.Reinforcement = new ReinforcementLibrary();
                    if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh) m_oCulvertData.Reinforcement.ReinforcementType = "MESH";
                    else m_oCulvertData.Reinforcement.ReinforcementType = "REBAR";
                    m_oCulvertData.Reinforcement.SetToDefaultValues(m_oCulvertData.Reinforcement.SpecType);
                }
            }


            oBarSchedule = new CBarSchedule();



            m_oCulvertData.Trucks.AddZeroTruck();

            // Each entry of d is one load case, made of a truck name and a fill depth. Every loop
            // below walks d in the same order and looks the truck up by name in AnalysisTrucks.
            d = m_oCulvertData.BuildTruckAndFillPairs(ref Results);

            // Design mode can make up to three passes over d. For example, 4 load cases give a
            // Maximum of 12. Each increment below checks Value + 1 < Maximum, so the bar stops one
            // step short of Maximum and never goes past it.
            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
                toolStripStatusProgress.Maximum = d.Count * 3;
            else
                toolStripStatusProgress.Maximum = d.Count;

            intCounter = (d.Count + 1);

            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
            {
                intCounter *= 3;

                // The sizing pass runs only if at least one member is Variable. The bottom slab
                // counts only with a full bottom slab, and the interior wall only with more than
                // one box. && binds tighter than ||, so each pair is tested on its own.
                if (m_oCulvertData.FixityCodeBottomSlab == FixityCodeTypes.Variable && m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab
                    || m_oCulvertData.FixityCodeInteriorWall == FixityCodeTypes.Variable && m_oCulvertData.NumberOfBoxes > 1
                    || m_oCulvertData.FixityCodeExteriorWall == FixityCodeTypes.Variable
                    || m_oCulvertData.FixityCodeTopSlab == FixityCodeTypes.Variable)
                {
                    // Running maxima of the calculated thickness of each member across all load
                    // cases, starting at zero.
                    float fltBotThick = 0.0f;
                    float fltTopThick = 0.0f;
                    float fltExtThick = 0.0f;
                    float fltIntThick = 0.0f;

                    foreach (KeyValuePair<int, CulvertProject.TruckAndFill> kvpTruckAndFill in d)
                    {
                        // The load case reaches the analysis only through these properties of the
                        // shared project, so they must be set before AnalyzeCulvert.
                        m_oCulvertData.FillDepth = kvpTruckAndFill.Value.FillDepth;
                        m_oCulvertData.Truck = m_oCulvertData.Trucks.AnalysisTrucks[kvpTruckAndFill.Value.TruckName];

                        // The original direction is put back after the analysis, so the skew
                        // override does not outlive this case. Under LRFD with automatic skew, a
                        // skew of 20 gives Perpendicular, while a skew of exactly 15 gives
                        // Parallel.
                        TrafficDirectionTypes oldTD = m_oCulvertData.TrafficDirection;

                        if (m_oCulvertData.IsSpecificationLRFD() == true && m_oCulvertData.AutomaticallyAccountForSkewEffects)
                        {
                            if (m_oCulvertData.CulvertSkewAngle > 15)
                                m_oCulvertData.TrafficDirection = TrafficDirectionTypes.Perpendicular;
                            else
                                m_oCulvertData.TrafficDirection = TrafficDirectionTypes.Parallel;
                        }

                        m_oCulvert = new CCulvert();

                        // The three default lists are copied before the analysis object is built
                        // and reassigned from the copies afterwards. The analysis therefore sees
                        // the values that were there before the constructor ran.
                        double[] originalSpacingArray = m_oCulvertData.Reinforcement.DefaultBarSpacingList.ToArray();
                        int[] originalSizeArray = m_oCulvertData.Reinforcement.DefaultBarSizeList.ToArray();
                        double[] originalSteelAreaArray = m_oCulvertData.Reinforcement.DefaultSteelAreaList.ToArray();

                        m_oCulvertAnalysis = new CCulvertAnalysis(null);

                        m_oCulvertData.Reinforcement.DefaultSteelAreaList = originalSteelAreaArray.ToList();
                        m_oCulvertData.Reinforcement.DefaultBarSpacingList = originalSpacingArray.ToList();
                        m_oCulvertData.Reinforcement.DefaultBarSizeList = originalSizeArray.ToList();

                        m_oCulvertAnalysis.AnalyzeCulvert(m_oCulvertData, m_oCulvert, ref Results, out int errorCode);

                        if (errorCode == 0) blnPeriApprov = false;

                        m_oCulvertData.TrafficDirection = oldTD;

                        // Keeps the largest calculated top thickness together with the fill and
                        // truck that produced it. Because the test is strict, the first case wins
                        // a tie. A member whose calculated value never exceeds zero keeps the fill
                        // and truck it had before.
                        if ((float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcTopThick > fltTopThick)
                        {
                            fltTopThick = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcTopThick;
                            m_oCulvertData.TopSlabFillDepth = m_oCulvertData.FillDepth;
                            m_oCulvertData.TopSlabTruck = kvpTruckAndFill.Value.TruckName;
                        }

                        if ((float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcExtThick > fltExtThick)
                        {
                            fltExtThick = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcExtThick;
                            m_oCulvertData.ExteriorWallFillDepth = m_oCulvertData.FillDepth;
                            m_oCulvertData.ExteriorWallTruck = kvpTruckAndFill.Value.TruckName;
                        }

                        if ((float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcBotThick > fltBotThick)
                        {
                            fltBotThick = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcBotThick;
                            m_oCulvertData.BottomSlabFillDepth = m_oCulvertData.FillDepth;
                            m_oCulvertData.BottomSlabTruck = kvpTruckAndFill.Value.TruckName;
                        }

                        if ((float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcIntThick > fltIntThick)
                        {
                            fltIntThick = (float)m_oCulvertAnalysis.gv.AnalysisModel.rCalcIntThick;
                            m_oCulvertData.InteriorWallFillDepth = m_oCulvertData.FillDepth;
                            m_oCulvertData.InteriorWallTruck = kvpTruckAndFill.Value.TruckName;
                        }

                        if (toolStripStatusProgress.Value + 1 < toolStripStatusProgress.Maximum)
                            toolStripStatusProgress.Value += 1;                                                
                    }

                    // The chosen thickness is the larger of the calculated maximum and the user's
                    // optional minimum. For example, a calculated 7.5 and a minimum of 8 give 8.
                    m_oCulvertData.TopSlabThickness = Math.Max(fltTopThick, m_oCulvertData.OptionalMinValueTopSlab);
                    m_oCulvertData.ExteriorWallThickness = Math.Max(fltExtThick, m_oCulvertData.OptionalMinValueExteriorWall);

                    // Without a full bottom slab the bottom thickness is 0, and with a single box
                    // the interior wall thickness is 0, whatever was calculated.
                    if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                        m_oCulvertData.BottomSlabThickness = Math.Max(fltBotThick, m_oCulvertData.OptionalMinValueBottomSlab);
                    else
                        m_oCulvertData.BottomSlabThickness = 0.0f;

                    if (m_oCulvertData.NumberOfBoxes > 1)
                        m_oCulvertData.InteriorWallThickness = Math.Max(fltIntThick, m_oCulvertData.OptionalMinValueInteriorWall);
                    else
                        m_oCulvertData.InteriorWallThickness = 0.0f;
                }

                // Runs whether or not the sizing pass ran. A Fixed member takes its optional
                // minimum, raised to at least 3.0, replacing any value from sizing. For example, a
                // minimum of 2.5 becomes 3.0.
                if (m_oCulvertData.FixityCodeTopSlab == FixityCodeTypes.Fixed)
                    m_oCulvertData.TopSlabThickness = Math.Max(m_oCulvertData.OptionalMinValueTopSlab, 3.0f);

                if (m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab && m_oCulvertData.FixityCodeBottomSlab == FixityCodeTypes.Fixed)
                    m_oCulvertData.BottomSlabThickness = Math.Max(m_oCulvertData.OptionalMinValueBottomSlab, 3.0f);

                if (m_oCulvertData.FixityCodeExteriorWall == FixityCodeTypes.Fixed)
                    m_oCulvertData.ExteriorWallThickness = Math.Max(m_oCulvertData.OptionalMinValueExteriorWall, 3.0f);

                if (m_oCulvertData.NumberOfBoxes > 1 && m_oCulvertData.FixityCodeInteriorWall == FixityCodeTypes.Fixed)
                    m_oCulvertData.InteriorWallThickness = Math.Max(m_oCulvertData.OptionalMinValueInteriorWall, 3.0f);

                // The user's fixity codes and minima are saved here. Every member is then pinned
                // as Fixed, with a minimum equal to the thickness just chosen, so the later passes
                // keep these thicknesses. All of them are restored once the passes finish.
                float origMinValueTopSlab = m_oCulvertData.OptionalMinValueTopSlab;
                float origMinValueBottomSlab = m_oCulvertData.OptionalMinValueBottomSlab;
                float origMinValueExteriorWall = m_oCulvertData.OptionalMinValueExteriorWall;
                float origMinValueInteriorWall = m_oCulvertData.OptionalMinValueInteriorWall;
                FixityCodeTypes origTopSlab = m_oCulvertData.FixityCodeTopSlab;
                FixityCodeTypes origBottomSlab = m_oCulvertData.FixityCodeBottomSlab;
                FixityCodeTypes origExteriorWall = m_oCulvertData.FixityCodeExteriorWall;
                FixityCodeTypes origInteriorWall = m_oCulvertData.FixityCodeInteriorWall;

                m_oCulvertData.FixityCodeTopSlab = FixityCodeTypes.Fixed;
                m_oCulvertData.OptionalMinValueTopSlab = m_oCulvertData.TopSlabThickness;
                m_oCulvertData.FixityCodeBottomSlab = FixityCodeTypes.Fixed;
                m_oCulvertData.OptionalMinValueBottomSlab = m_oCulvertData.BottomSlabThickness;
                m_oCulvertData.FixityCodeExteriorWall = FixityCodeTypes.Fixed;
                m_oCulvertData.OptionalMinValueExteriorWall = m_oCulvertData.ExteriorWallThickness;
                m_oCulvertData.FixityCodeInteriorWall = FixityCodeTypes.Fixed;
                m_oCulvertData.OptionalMinValueInteriorWall = m_oCulvertData.InteriorWallThickness;

                // Each case of the next pass overwrites these arrays with deep copies of the
                // master size and spacing lists. After the loop they hold the last case's values,
                // which feed mesh sheet creation in the third pass.
                int[] aryBarSizes = new int[0];
                double[] aryBarSpacings = new double[0];

                // The steel design pass. For each case it records the controlling case and adds to
                // the local bar schedule with the flag set to true, unlike the later passes.
                foreach (KeyValuePair<int, CulvertProject.TruckAndFill> kvpTruckAndFill in d)
                {
                    m_oCulvertData.FillDepth = kvpTruckAndFill.Value.FillDepth;
                    m_oCulvertData.Truck = m_oCulvertData.Trucks.AnalysisTrucks[kvpTruckAndFill.Value.TruckName];

                    TrafficDirectionTypes oldTD = m_oCulvertData.TrafficDirection;

                    if (m_oCulvertData.IsSpecificationLRFD() == true && m_oCulvertData.AutomaticallyAccountForSkewEffects)
                    {
                        if (m_oCulvertData.CulvertSkewAngle > 15)
                            m_oCulvertData.TrafficDirection = TrafficDirectionTypes.Perpendicular;
                        else
                            m_oCulvertData.TrafficDirection = TrafficDirectionTypes.Parallel;
                    }

                    m_oCulvert = new CCulvert();
                    double[] originalSpacingArray = m_oCulvertData.Reinforcement.DefaultBarSpacingList.ToArray();
                    int[] originalSizeArray = m_oCulvertData.Reinforcement.DefaultBarSizeList.ToArray();
                    double[] originalSteelAreaArray = m_oCulvertData.Reinforcement.DefaultSteelAreaList.ToArray();

                    m_oCulvertAnalysis = new CCulvertAnalysis(null);

                    m_oCulvertData.Reinforcement.DefaultSteelAreaList = originalSteelAreaArray.ToList();
                    m_oCulvertData.Reinforcement.DefaultBarSpacingList = originalSpacingArray.ToList();
                    m_oCulvertData.Reinforcement.DefaultBarSizeList = originalSizeArray.ToList();

                    m_oCulvertAnalysis.AnalyzeCulvert(m_oCulvertData, m_oCulvert, ref Results, out int errorCode);

                    if (errorCode == 0) blnPeriApprov = false;

                    // Deep copies keep these arrays separate from the analysis objects built in
                    // the next pass.
                    aryBarSizes = m_oCulvertAnalysis.gv.Steel.iMasterRebarSizeList.DeepCopy();
                    aryBarSpacings = m_oCulvertAnalysis.gv.Steel.rMasterRebarSpacingList.DeepCopy();
                    Results.SaveControlingCase(m_oCulvertData, m_oCulvert);
                    m_oCulvertData.TrafficDirection = oldTD;

                    UpdateBarSchedule(ref oBarSchedule, m_oCulvertData, m_oCulvert, true);

                    if (toolStripStatusProgress.Value + 1 < toolStripStatusProgress.Maximum)
                        toolStripStatusProgress.Value += 1;
                }


                // The pass-two schedule becomes the project's bar schedule. The local schedule is
                // then cleared, so the third pass builds its own.
                m_oCulvertData.BarSchedule.Copy(oBarSchedule);
                oBarSchedule.Clear();


                // The third pass runs in analysis mode to check the designed section. The mode is
                // set back to DesignMode before the final checks, so the error message test below
                // still sees design mode.
                m_oCulvertData.ProgramOperation = ProgramOperationTypes.AnalysisMode;

                foreach (KeyValuePair<int, CulvertProject.TruckAndFill> kvpTruckAndFill in d)
                {

                    m_oCulvertData.FillDepth = kvpTruckAndFill.Value.FillDepth;
                    m_oCulvertData.Truck = m_oCulvertData.Trucks.AnalysisTrucks[kvpTruckAndFill.Value.TruckName];

                    TrafficDirectionTypes oldTD = m_oCulvertData.TrafficDirection;

                    if (m_oCulvertData.IsSpecificationLRFD() == true && m_oCulvertData.AutomaticallyAccountForSkewEffects)
                    {
                        if (m_oCulvertData.CulvertSkewAngle > 15)
                            m_oCulvertData.TrafficDirection = TrafficDirectionTypes.Perpendicular;
                        else
                            m_oCulvertData.TrafficDirection = TrafficDirectionTypes.Parallel;
                    }

                    m_oCulvert = new CCulvert();
                    m_oCulvertAnalysis = new CCulvertAnalysis(null);
                    // For mesh, the master sizes and spacings from the last pass-two case are
                    // placed on the new analysis object before the mesh sheets are built. The wire
                    // lengths and weights are then copied over.
                    if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
                    {
                        m_oCulvertAnalysis.gv.Steel.iMasterRebarSizeList = aryBarSizes;
                        m_oCulvertAnalysis.gv.Steel.rMasterRebarSpacingList = aryBarSpacings;
                        Reinforcement.Mesh.CreateMeshSheets(ref m_oCulvertAnalysis.gv, m_oCulvertData, ref blnPeriApprov);
                        Reinforcement.General.CopyWireLengthsAndWeights(ref m_oCulvertData, Results, ref m_oCulvertAnalysis.gv, m_oCulvertAnalysis);
                    }

                    m_oCulvertAnalysis.AnalyzeCulvert(m_oCulvertData, m_oCulvert, ref Results, out int errorCode);

                    if (errorCode == 0) blnPeriApprov = false;

                    // Only this pass stores the full per-case analysis results. The sizing and
                    // design passes save only the controlling case.
                    Results.SaveCulvertAnalysisResults(m_oCulvertAnalysis, m_oCulvertData, m_oCulvert);
                    m_oCulvertData.TrafficDirection = oldTD;

                    UpdateBarSchedule(ref oBarSchedule, m_oCulvertData, m_oCulvert, false);

                    if (toolStripStatusProgress.Value + 1 < toolStripStatusProgress.Maximum)
                        toolStripStatusProgress.Value += 1;
                }

                // Merged into the project with Copy_NoAsReq, rather than the Copy used after pass
                // two.
                m_oCulvertData.BarSchedule.Copy_NoAsReq(oBarSchedule);

                m_oCulvertData.ProgramOperation = ProgramOperationTypes.DesignMode;

                // Puts back the fixity codes and minima saved before the pinning, so the user's
                // inputs survive the run.
                m_oCulvertData.FixityCodeTopSlab = origTopSlab;
                m_oCulvertData.OptionalMinValueTopSlab = origMinValueTopSlab;
                m_oCulvertData.FixityCodeBottomSlab = origBottomSlab;
                m_oCulvertData.OptionalMinValueBottomSlab = origMinValueBottomSlab;
                m_oCulvertData.FixityCodeExteriorWall = origExteriorWall;
                m_oCulvertData.OptionalMinValueExteriorWall = origMinValueExteriorWall;
                m_oCulvertData.FixityCodeInteriorWall = origInteriorWall;
                m_oCulvertData.OptionalMinValueInteriorWall = origMinValueInteriorWall;
            }
            else
            {
                // Analysis mode makes a single pass. It uses a local CCulvert, so m_oCulvert is
                // not changed here.
                foreach (KeyValuePair<int, CulvertProject.TruckAndFill> kvpTruckAndFill in d)
                {

                    m_oCulvertData.FillDepth = kvpTruckAndFill.Value.FillDepth;
                    m_oCulvertData.Truck = m_oCulvertData.Trucks.AnalysisTrucks[kvpTruckAndFill.Value.TruckName];

                    TrafficDirectionTypes oldTD = m_oCulvertData.TrafficDirection;

                    if (m_oCulvertData.IsSpecificationLRFD() == true && m_oCulvertData.AutomaticallyAccountForSkewEffects)
                    {
                        if (m_oCulvertData.CulvertSkewAngle > 15)
                            m_oCulvertData.TrafficDirection = TrafficDirectionTypes.Perpendicular;
                        else
                            m_oCulvertData.TrafficDirection = TrafficDirectionTypes.Parallel;
                    }

                    CCulvert oCulvert = new CCulvert();
                    m_oCulvertAnalysis = new CCulvertAnalysis(null);
                    if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
                    {
                        // Mesh sheets come from the user's input rather than from a design. Wire
                        // lengths and weights are copied both before and after the analysis.
                        Reinforcement.Mesh.CreateMeshSheetsFromUser(m_oCulvertData, ref m_oCulvertAnalysis.gv);
                        Reinforcement.General.CopyWireLengthsAndWeights(ref m_oCulvertData, Results, ref m_oCulvertAnalysis.gv, m_oCulvertAnalysis);
                    }

                    m_oCulvertAnalysis.AnalyzeCulvert(m_oCulvertData, oCulvert, ref Results, out int errorCode);

                    if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
                        Reinforcement.General.CopyWireLengthsAndWeights(ref m_oCulvertData, Results, ref m_oCulvertAnalysis.gv, m_oCulvertAnalysis);

                    Results.SaveCulvertAnalysisResults(m_oCulvertAnalysis, m_oCulvertData, oCulvert);

                    if (errorCode == 0) blnPeriApprov = false;


                    Results.SaveControlingCase(m_oCulvertData, oCulvert);

                    m_oCulvertData.TrafficDirection = oldTD;

                    UpdateBarSchedule(ref oBarSchedule, m_oCulvertData, oCulvert, false);

                    if (toolStripStatusProgress.Value + 1 < toolStripStatusProgress.Maximum)
                        toolStripStatusProgress.Value += 1;
                }

                m_oCulvertData.BarSchedule.Copy(oBarSchedule);

            }


            // Uses the master lists of whichever analysis object ran last, that is the last load
            // case of the final pass.
            m_oCulvertData.ArrangeBarsAfterDesign(m_oCulvertAnalysis.gv.Steel.iMasterRebarSizeList, m_oCulvertAnalysis.gv.Steel.rMasterRebarSpacingList);

            if (m_oCulvertData.ReinforcementType == ReinforcementTypes.Mesh)
                Reinforcement.BarSchedule.SetCornerBarLegLenths(ref m_oCulvertAnalysis.gv, m_oCulvertData, m_oCulvertAnalysis, Results);

            m_oCulvertData.RevertLoadFactorMultipliers();

            m_oCulvertData.CutBarForWallJoints();

            // The error message is shown only in design mode.
            if (m_oCulvertData.ProgramOperation == ProgramOperationTypes.DesignMode)
            {
                if (blnPeriApprov == false) ProduceErrorMessage(m_oCulvertData);
            }

            toolStripStatusProgress.Visible = false;
        }


        /// <summary>
        /// Replaces the form's current project with the one read from FileName, then runs the full
        /// analysis and returns the shared Results object. It needs a constructed form because
        /// RunAnalysis updates the progress bar.
        /// </summary>
        public ResultsLibrary TESTING_RunAnalysis(string FileName)
        {

            m_oCulvertData = CulvertProject.ReadFromFile(FileName);

            RunAnalysis();

            return Results;

        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileAs();
        }

        /// <summary>
        /// Stamps the project with the assembly version, written as Major plus Minor/100. For
        /// example, version 2.7 is stored as "2.07".
        /// </summary>
        private void SaveFile()
        {
            Version Ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            float VerNum = Ver.Major + (float)Ver.Minor / 100;
            m_oCulvertData.VersionNumber = Convert.ToString(VerNum);

            // A project with the old ".etc" extension gets ".etcx" on both its path and its name.
            // Usually no file exists at the new path yet, so the save then falls through to Save
            // As.
            if (System.IO.Path.GetExtension(m_oCulvertData.FilePath) == ".etc")
            {
                m_oCulvertData.FilePath = System.IO.Path.ChangeExtension(m_oCulvertData.FilePath, ".etcx");
                m_oCulvertData.FileName = System.IO.Path.ChangeExtension(m_oCulvertData.FileName, ".etcx");
            }

            string strFilePath;
            strFilePath = m_oCulvertData.FilePath;

            // Writes in place only when the path is non-empty and the file already exists.
            // Otherwise the user is asked for a location. The dirty flag is cleared before
            // writing.
            if (strFilePath != "" && System.IO.File.Exists(strFilePath))
            {
                m_blnDocumentIsDirty = false;
                m_oCulvertData.WriteFile(strFilePath);
            }
            else
            {
                SaveFileAs();
            }


        }

        /// <summary>
        /// Asks for a target file and writes the project there. A Cancel leaves the path, name,
        /// title and dirty flag unchanged.
        /// </summary>
        private void SaveFileAs()
        {
            sfdMain.Filter = "Renledex Culvert files (*.etcx)|*.etcx";

            string strFileName;

            Version Ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            float VerNum = Ver.Major + (float)Ver.Minor / 100;
            m_oCulvertData.VersionNumber = Convert.ToString(VerNum);

            sfdMain.FilterIndex = 1;
            // Set to the executable's full path, which includes the file name, not only its
            // folder.
            sfdMain.InitialDirectory = System.Windows.Forms.Application.ExecutablePath;
            sfdMain.Title = "Save Renledex Culvert Data File";
            sfdMain.FileName = m_oCulvertData.FileName;

            if (sfdMain.ShowDialog() != DialogResult.Cancel)
            {
                strFileName = sfdMain.FileName;
                m_oCulvertData.FilePath = strFileName;

                m_oCulvertData.WriteFile(strFileName);

                m_oCulvertData.FilePath = strFileName;

                // The stored name is the last segment after a backslash. For example,
                // "C:\\jobs\\a.etcx" gives "a.etcx".
                string[] strPathParts = strFileName.Split(new char[1] { '\\' });
                m_oCulvertData.FileName = strPathParts[strPathParts.GetUpperBound(0)];

                string title = "Renledex Culvert";

                this.Text = String.Format(title + " - {0}", m_oCulvertData.FileName);
                m_blnDocumentIsDirty = false;
                // The chosen file goes into the recent-files list and menu, and Save is enabled
                // now that a path exists.
                UpdateMRUArrayList(strFileName);
                UpdateMRUFileMenu();

                saveToolStripButton.Enabled = true;
                saveToolStripMenuItem.Enabled = true;
            }
        }

        private void saveToolStripButton_Click(object sender, EventArgs e)
        {
            SaveFile();
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFile();
        }

        private void shearSteelToolStripButton_Click(object sender, EventArgs e)
        {


        }

        private void shearSteelToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void inputToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// To show the view, it first looks for a child named "frm3DRendering" and re-shows the
        /// first match. Only if none exists does it create a new one. To hide the view, it hides
        /// the first match and does not close it; with no match, nothing happens.
        /// </summary>
        private void Show3DRendering(bool enabled)
        {
            if (enabled)
            {
                if (MdiChildren.Length != 0)
                {
                    for (int i = 0; i <= MdiChildren.Length - 1; i++)
                    {
                        if (MdiChildren[i].Name == "frm3DRendering")
                        {
                            MdiChildren[i].ShowInTaskbar = true;
                            MdiChildren[i].Enabled = enabled;
                            MdiChildren[i].Visible = true;

                            return;
                        }
                    }
                }

                frm3DRenderingEyeshot oChildFormOpenGl = new frm3DRenderingEyeshot();
                eyeshotFrm = oChildFormOpenGl;
                // The new view receives a deep copy of the project but the same analysis object as
                // this form, not a copy.
                oChildFormOpenGl.CulvertDataObject = CopyExtensions.DeepCopy<CulvertProject>(m_oCulvertData);
                oChildFormOpenGl.CulvertAnalysisObject = this.m_oCulvertAnalysis;
                oChildFormOpenGl.MdiParent = this;
                oChildFormOpenGl.Activated += new EventHandler(ChildFormActivated);
                oChildFormOpenGl.Show();
                oChildFormOpenGl.WindowState = FormWindowState.Maximized;
            }
            else
            {
                if (MdiChildren.Length != 0)
                {
                    for(int i = 0; i <= MdiChildren.Length - 1; i++)
                    {
                        if (MdiChildren[i].Name == "frm3DRendering")
                        {
                            MdiChildren[i].ShowInTaskbar = false;
                            MdiChildren[i].Visible = false;

                            return;
                        }
                    }
                }
            }
        }

        private void ShowAbout()
        {
            winAbout oAbout = new winAbout();
            oAbout.ShowDialog();
        }

        /// <summary>
        /// An accepting result copies the edited data back and marks the document dirty. Only OK
        /// also refreshes the analysis views and sets the analysis flag to true; any other
        /// non-Cancel result sets the flag to false.
        /// </summary>
        private void ShowAnalysisOptions()
        {
            // The filter is removed while the modal dialog is open and added back afterwards on
            // every path, including Cancel.
            RemoveScrollWheel();

            frmAnalysisOptions oForm = new frmAnalysisOptions();

            oForm.CulvertDataObject = CopyExtensions.DeepCopy<CulvertProject>(m_oCulvertData);

            DialogResult oReturn = oForm.ShowDialog();

            if (oReturn != DialogResult.Cancel)
            {
                m_oCulvertData = CopyExtensions.DeepCopy<CulvertProject>(oForm.CulvertDataObject);

                if (oReturn == DialogResult.OK)
                {
                    UpdateAnalysisAndChildForms();
                    SetAnalysisFlag(true);
                }
                else
                {
                    SetAnalysisFlag(false);
                }

                m_blnDocumentIsDirty = true;
            }

            AddScrollWheel();
        }

        /// <summary>
        /// Opens the WPF size and spacing window on ReinfLibrary. Only a true result from
        /// ShowDialog applies the changes, and nothing at all changes when there is no project
        /// loaded.
        /// </summary>
        private void ShowBarSizeSpacing()
        {
            RemoveScrollWheel();

            winSizeSpacing oForm = new winSizeSpacing(ReinfLibrary);

            // Lets the WPF window get keyboard input while hosted by a Windows Forms application.
            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(oForm);

            var result = oForm.ShowDialog();
            if (result == true)
            {
                if (m_oCulvertData != null)
                {
                    ReinfLibrary = CopyExtensions.DeepCopy<Renledex.Reinforcement.ReinforcementLibrary>(oForm.ReinforcementLibrary);


                    // The wall keeps its own deep copy of the library, always typed as REBAR
                    // whatever the main reinforcement type.
                    if (m_oCulvertData.Wall != null)
                    {
                        m_oCulvertData.Wall.ReinLibrary = CopyExtensions.DeepCopy<Renledex.Reinforcement.ReinforcementLibrary>(oForm.ReinforcementLibrary);
                        m_oCulvertData.Wall.ReinLibrary.ReinType = Renledex.Reinforcement.Types.REBAR;
                    }

                    // ReinforcementLib and ReinfLibrary now refer to the same instance, so the
                    // type and spec set below apply to both.
                    m_oCulvertData.ReinforcementLib = ReinfLibrary;

                    // Any type string other than "REBAR" gives MESH. "US" and "METRIC" map to
                    // their specs, and any other string gives EPOXY.
                    if (m_oCulvertData.Reinforcement.ReinforcementType == "REBAR")
                        m_oCulvertData.ReinforcementLib.ReinType = Renledex.Reinforcement.Types.REBAR;
                    else
                        m_oCulvertData.ReinforcementLib.ReinType = Renledex.Reinforcement.Types.MESH;

                    if (m_oCulvertData.Reinforcement.SpecType == "US")
                        m_oCulvertData.ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.US;
                    else if (m_oCulvertData.Reinforcement.SpecType == "METRIC")
                        m_oCulvertData.ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.METRIC;
                    else
                        m_oCulvertData.ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.EPOXY;
                    
                    // Reinforcement is rebuilt from the library just chosen, so both reinforcement
                    // settings of the project agree.
                    m_oCulvertData.Reinforcement = new ReinforcementLibrary(ReinfLibrary);

                    UpdateAnalysisAndChildForms();

                    m_blnDocumentIsDirty = true;
                }
            }

            AddScrollWheel();

        }


        /// <summary>
        /// Edits a deep copy of the project. The dialog's copy is adjusted before it replaces
        /// m_oCulvertData.
        /// </summary>
        private void ShowCulvertProperties()
        {
            RemoveScrollWheel();

            frmCulvertProperties oForm = new frmCulvertProperties();

            oForm.CulvertDataObject = CopyExtensions.DeepCopy<CulvertProject>(m_oCulvertData);

            DialogResult oReturn = oForm.ShowDialog();

            if (oReturn != DialogResult.Cancel)
            {
                if (oForm.CulvertDataObject.CulvertType == CulvertTypes.Precast)
                {
                    // The resistance factors are reset only when a Precast culvert's bottom support
                    // actually changes, so factors the user entered otherwise are kept. A full
                    // bottom slab gives 1.0 for moment; other supports give 0.95. Shear is 0.9 in
                    // both cases.
                    if (m_oCulvertData.BottomSlabSupport != oForm.CulvertDataObject.BottomSlabSupport)
                    {
                        if (oForm.CulvertDataObject.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                        {
                            oForm.CulvertDataObject.ResistanceFactorMoment = 1.0f;
                            oForm.CulvertDataObject.ResistanceFactorShear = 0.9f;
                        }
                        else
                        {
                            oForm.CulvertDataObject.ResistanceFactorMoment = 0.95f;
                            oForm.CulvertDataObject.ResistanceFactorShear = 0.9f;
                        }
                    }
                }

                // Runs on the dialog's copy, before that copy becomes the project.
                CheckActivateStripFooting(oForm.CulvertDataObject);

                m_oCulvertData = CopyExtensions.DeepCopy<CulvertProject>(oForm.CulvertDataObject);

                // Inverted three-sided and vertical box designs have their analysis trucks cleared
                // and the loads button disabled. All other designs re-enable the button.
                if (m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided || m_oCulvertData.CulvertDesignType == CulvertDesignTypes.VerticalBox)
                {
                    m_oCulvertData.Trucks.ClearAnalysisTrucks();
                    loadsToolStripButton.Enabled = false;
                }
                else
                    loadsToolStripButton.Enabled = true;

                // OK refreshes the views and sets the analysis flag to true; any other non-Cancel
                // result sets it to false. Both mark the document dirty.
                if (oReturn == DialogResult.OK)
                {
                    UpdateAnalysisAndChildForms();
                    SetAnalysisFlag(true);
                }
                else
                {
                    SetAnalysisFlag(false);
                }

                m_blnDocumentIsDirty = true;
            }

            AddScrollWheel();
        }

        /// <summary>
        /// Only OK applies the edited copy. Any other result leaves the project untouched.
        /// </summary>
        private void ShowDetailingOptions()
        {
            RemoveScrollWheel();

            frmDetailingOptions oForm = new frmDetailingOptions();

            oForm.CulvertDataObject = CopyExtensions.DeepCopy<CulvertProject>(m_oCulvertData);

            if (oForm.ShowDialog() == DialogResult.OK)
            {
                m_oCulvertData = CopyExtensions.DeepCopy<CulvertProject>(oForm.CulvertDataObject);

                UpdateAnalysisAndChildForms();

                m_blnDocumentIsDirty = true;
            }

            AddScrollWheel();
        }

        /// <summary>
        /// Job information changes only refresh the text and summary reports; the analysis is not
        /// re-run.
        /// </summary>
        private void ShowJobInformation()
        {
            RemoveScrollWheel();

            frmJobInformation oForm = new frmJobInformation();
            oForm.CulvertDataObject = CopyExtensions.DeepCopy<CulvertProject>(m_oCulvertData);

            if (oForm.ShowDialog() == DialogResult.OK)
            {
                m_oCulvertData = CopyExtensions.DeepCopy<CulvertProject>(oForm.CulvertDataObject);

                UpdateTextReport();
                UpdateReinforcementSummary();
                UpdateRatingsSummary();
                m_blnDocumentIsDirty = true;
            }

            AddScrollWheel();
        }

        /// <summary>
        /// Chooses the active child by its Name and casts it to the matching form type. Only these
        /// four kinds of child have their scroll-wheel filter removed; any other active child is
        /// left alone.
        /// </summary>
        private void RemoveScrollWheel()
        {
            if (MdiChildren.Length != 0)
            {
                if (ActiveMdiChild.Name == "frmMainView")
                {
                    frmMainView f = (frmMainView)ActiveMdiChild;

                    f.RemoveScrollWheelMessageFilter();
                }
                else if (ActiveMdiChild.Name == "frmTextReport")
                {
                    frmTextReport f = (frmTextReport)ActiveMdiChild;

                    f.RemoveScrollWheelMessageFilter();
                }
                else if (ActiveMdiChild.Name == "frmReinfSummary")
                {
                    frmReinfSummary f = (frmReinfSummary)ActiveMdiChild;
                    
                    f.RemoveScrollWheelMessageFilter();
                }
                else if (ActiveMdiChild.Name == "frmRatingsSummary")
                {
                    frmRatingsSummary f = (frmRatingsSummary)ActiveMdiChild;

                    f.RemoveScrollWheelMessageFilter();
                }


            }
        }


        /// <summary>
        /// Mirrors RemoveScrollWheel for the same four kinds of child. It is called after each
        /// dialog closes, so the filter removed before the dialog is put back.
        /// </summary>
        private void AddScrollWheel()
        {
            if (MdiChildren.Length != 0)
            {
                if (ActiveMdiChild.Name == "frmMainView")
                {
                    frmMainView f = (frmMainView)ActiveMdiChild;

                    f.AddScrollWheelMessageFilter();
                }
                else if (ActiveMdiChild.Name == "frmTextReport")
                {
                    frmTextReport f = (frmTextReport)ActiveMdiChild;

                    f.AddScrollWheelMessageFilter();
                }
                else if (ActiveMdiChild.Name == "frmReinfSummary")
                {
                    frmReinfSummary f = (frmReinfSummary)ActiveMdiChild;

                    f.AddScrollWheelMessageFilter();
                }
                else if (ActiveMdiChild.Name == "frmRatingsSummary")
                {
                    frmRatingsSummary f = (frmRatingsSummary)ActiveMdiChild;

                    f.AddScrollWheelMessageFilter();
                }


            }
        }

       
    }
}

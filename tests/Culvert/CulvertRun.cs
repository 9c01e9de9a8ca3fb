using System;
using System.Collections.Generic;
using System.Linq;
using Evvivex;

namespace SolmeVan.Tests.Culvert
{
    /// <summary>
    /// Projects as the start screen makes them, and the calls frmMain.RunAnalysis makes on them.
    /// </summary>
    static class CulvertRun
    {
        /// <summary>
        /// A precast box under an HL-93 truck, with the load-time defaults of a project file.
        /// </summary>
        public static CulvertProject Project(int cells, float fill, ProgramOperationTypes mode)
        {
            var cp = new CulvertProject();
            cp.OnDeserializing_Method();
            if (cells == 1) cp.NewSingleCellPrecastCulvert(ReinforcementTypes.Rebar);
            else cp.NewTwoCellPrecastCulvert(ReinforcementTypes.Rebar);
            cp.NumberOfBoxes = cells;
            cp.Trucks = new TruckLibrary();
            // as frmVehicleProperties adds a new design truck
            var truck = new CTruck("HL-93")
            {
                Type = global::Evvivex.TruckTypes.Design, LoadFactorType = TruckLoadFactors.Strength_I, Inv_Rating = true, Op_Rating = true,
                InvLoadFactor = 1.75, OpLoadFactor = 1.35, Legal_LoadFactor = 1.75, Permit_LoadFactor = 1.35, MPF = 1.0, IncludeInAnalysis = true
            };
            cp.Trucks.AddAnalysisTruck(truck);
            cp.FillDepth = cp.MaxFillDepth = fill;
            cp.ProgramOperation = mode;
            cp.SetOnDeserializedValues();
            return cp;
        }

        /// <summary>
        /// frmMain.RunAnalysis without its window: the sizing, bar design and check passes in
        /// design mode, one pass in analysis mode. Returns the analysis and culvert of each pair
        /// of the last pass.
        /// </summary>
        public static List<(CCulvertAnalysis analysis, CCulvert culvert, int error)> Analyse(CulvertProject cp, ResultsLibrary results, out bool noDesignSolution)
        {
            results.ClearAllResults();
            cp.ApplyLoadFactorMultipliers();
            var schedule = new CBarSchedule();
            cp.Trucks.AddZeroTruck();
            var pairs = cp.BuildTruckAndFillPairs(ref results);
            List<(CCulvertAnalysis analysis, CCulvert culvert, int error)> runs;
            bool failed = false;
            Func<List<(CCulvertAnalysis analysis, CCulvert culvert, int error)>> pass = () => pairs.Values.Select(pair =>
            {
                cp.FillDepth = pair.FillDepth;
                cp.Truck = cp.Trucks.AnalysisTrucks[pair.TruckName];
                var culvert = new CCulvert();
                var analysis = new CCulvertAnalysis(null);
                analysis.AnalyzeCulvert(cp, culvert, ref results, out int error);
                failed |= error == 0;
                return (analysis, culvert, error);
            }).ToList();

            bool designMode = cp.ProgramOperation == ProgramOperationTypes.DesignMode;
            if (designMode)
            {
                var sizing = pass();
                cp.TopSlabThickness = (float)sizing.Max(r => r.analysis.gv.AnalysisModel.rCalcTopThick);
                cp.BottomSlabThickness = (float)sizing.Max(r => r.analysis.gv.AnalysisModel.rCalcBotThick);
                cp.ExteriorWallThickness = (float)sizing.Max(r => r.analysis.gv.AnalysisModel.rCalcExtThick);
                cp.InteriorWallThickness = cp.NumberOfBoxes > 1 ? (float)sizing.Max(r => r.analysis.gv.AnalysisModel.rCalcIntThick) : 0;
                var fixity = (cp.FixityCodeTopSlab, cp.FixityCodeBottomSlab, cp.FixityCodeExteriorWall, cp.FixityCodeInteriorWall);
                var minimum = (cp.OptionalMinValueTopSlab, cp.OptionalMinValueBottomSlab, cp.OptionalMinValueExteriorWall, cp.OptionalMinValueInteriorWall);
                cp.FixityCodeTopSlab = cp.FixityCodeBottomSlab = cp.FixityCodeExteriorWall = cp.FixityCodeInteriorWall = FixityCodeTypes.Fixed;
                cp.OptionalMinValueTopSlab = cp.TopSlabThickness;
                cp.OptionalMinValueBottomSlab = cp.BottomSlabThickness;
                cp.OptionalMinValueExteriorWall = cp.ExteriorWallThickness;
                cp.OptionalMinValueInteriorWall = cp.InteriorWallThickness;

                foreach (var run in pass())
                {
                    results.SaveControlingCase(cp, run.culvert);
                    UpdateBarSchedule(schedule, cp, run.culvert, true);
                }
                cp.BarSchedule.Copy(schedule);
                schedule.Clear();
                cp.ProgramOperation = ProgramOperationTypes.AnalysisMode;
                runs = Check(cp, results, schedule, pass);
                cp.BarSchedule.Copy_NoAsReq(schedule);
                cp.ProgramOperation = ProgramOperationTypes.DesignMode;
                (cp.FixityCodeTopSlab, cp.FixityCodeBottomSlab, cp.FixityCodeExteriorWall, cp.FixityCodeInteriorWall) = fixity;
                (cp.OptionalMinValueTopSlab, cp.OptionalMinValueBottomSlab, cp.OptionalMinValueExteriorWall, cp.OptionalMinValueInteriorWall) = minimum;
            }
            else
            {
                runs = Check(cp, results, schedule, pass);
                cp.BarSchedule.Copy(schedule);
            }
            CCulvertAnalysis last = runs.Last().analysis;
            cp.ArrangeBarsAfterDesign(last.gv.Steel.iMasterRebarSizeList, last.gv.Steel.rMasterRebarSpacingList);
            cp.RevertLoadFactorMultipliers();
            cp.CutBarForWallJoints();
            noDesignSolution = failed && designMode;
            return runs;
        }

        static List<(CCulvertAnalysis analysis, CCulvert culvert, int error)> Check(CulvertProject cp, ResultsLibrary results, CBarSchedule schedule,
            Func<List<(CCulvertAnalysis analysis, CCulvert culvert, int error)>> pass)
        {
            var runs = pass();
            foreach (var run in runs)
            {
                results.SaveCulvertAnalysisResults(run.analysis, cp, run.culvert);
                results.SaveControlingCase(cp, run.culvert);
                UpdateBarSchedule(schedule, cp, run.culvert, false);
            }
            return runs;
        }

        /// <summary>
        /// The marks frmMain keeps from the bar design pass; the cut bars of that pass are dropped.
        /// </summary>
        static readonly string[] DesignMarks = { "A100", "AE100", "A200", "AE200", "A300", "AE300", "A400", "AE400", "A1", "AE1", "A2", "AE2",
                                                 "B1", "BE1", "B2", "BE2", "B3", "BE3", "C1", "CE1", "C100", "CE100", "C200", "CE200" };

        static void UpdateBarSchedule(CBarSchedule schedule, CulvertProject cp, CCulvert culvert, bool filterCutBars)
        {
            foreach (CBarMark mark in culvert.BarSchedule.m_oBarMark)
            {
                mark.Truck = cp.Truck.Name;
                mark.FillDepth = cp.FillDepth;
                if (!filterCutBars || DesignMarks.Contains(mark.Mark))
                    schedule.AddUniqueBarMark(mark);
            }
        }
    }
}

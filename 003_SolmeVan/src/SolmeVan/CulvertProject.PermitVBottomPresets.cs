/*
 * Two preset routines put a CulvertProject into a fixed starting design by assigning a long,
 * grouped list of project, geometry, material, detailing, load-factor and option fields; any field
 * not named in a routine keeps whatever value it had before. NewSingleCellPrecastPermit also
 * empties and rebuilds the shared m_oTruck as an eight-axle vehicle and returns it.
 * NewSingleCellPrecastVBottom leaves m_oTruck as it was and returns nothing. Both clear the four
 * shear-steel zone collections and the bar schedule, and both rebuild Reinforcement from
 * ReinforcementLib only after ReinforcementLib's type and specification are set. Most values match
 * between the presets; the comments below point out where they differ.
 */
using Evvivex;
using Renledex.Reinforcement;
using Renledex.Reinforcement.Mesh;

namespace SolmeVan
{
    /// <summary>
    /// Top object containing all of the data for a culvert design project 
    /// </summary>
    public partial class CulvertProject
    {
        #region PROJECT RELATED MEMBERS
        /// <summary>
        /// Create a new single cell box culvert with haunches and permit loads.
        /// </summary>
        public CTruck NewSingleCellPrecastPermit()
        {
            //PROJECT RELATED MEMBERS
            m_sFilePath = "";
            m_sFileName = "";
            // The project name gets the bracketed placeholder, and the path, file name and job
            // text fields are reset along with it, so no details from the previous job remain.
            m_sProjectName = "[New Job]";
            m_sTask = "";
            m_sClient = "";
            m_sJobNo = "";
            m_sDesigner = "";

            // Specification, units, design method, culvert type and operating mode are identical
            // in both presets.
            m_eSpecification = SpecificationTypes.LRFD6thEdition;
            m_eUnits = UnitTypes.US;
            m_eDesignMethod = DesignMethodTypes.LoadFactor;
            m_eCulvertType = CulvertTypes.Precast;
            m_eProgramOperation = ProgramOperationTypes.DesignMode;
            m_eAgencyType = AgencyType.Normal;
            m_eReinforcementType = ReinforcementTypes.Rebar;
            // The mesh settings are assigned even though the reinforcement type is Rebar, so a
            // later switch to mesh starts from these choices: an unlapped interior sheet, an
            // exterior sheet lapped at Lap50, single sheets on both faces, and optimization by
            // sheet count.
            MeshType = MeshTypes.Gr65;
            LapLocInt = LapLoc.Unlapped;
            SheetCountInt = SheetCount.SingleSheet;
            LapLocExt = LapLoc.Lap50;
            SheetCountExt = SheetCount.SingleSheet;
            MeshOptimization = MeshOptimization.SheetCount;

            //GEOMETRY RELATED MEBMERS
            m_sCulvertName = "BoxCulvertWithPermit";
            // One cell with a 12 by 12 clear opening, 2.5 of fill and a length of 6. The V-bottom
            // preset uses a 16 by 8 opening, 1.99 of fill and a length of 8.
            m_iNoBoxes = 1;
            m_rClearSpan = 12.0f;
            m_rClearHeight = 12.0f;
            m_rFillDepth = 2.5f;
            m_rLength = 6.0f;
            m_rOptionalMinTopSlab = 0f;
            m_rOptionalMinBottomSlab = 0f;
            // Only the exterior wall gets a nonzero optional minimum here (10). The V-bottom
            // preset sets all four optional minimums to 0.
            m_rOptionalMinExteriorWall = 10f;
            m_rOptionalMinInteriorWall = 0f;
            // No added bottom-slab thickness here. The V-bottom preset sets this to 5.0.
            m_rAddedThicknessForBottomSlab = 0.0f;
            // All four haunch dimensions are 8 in this preset and 0 in the V-bottom preset. Both
            // presets set m_bConsiderHuanchesInAnalysis to true and m_bUseHaunchesInAnalysisModel
            // to false.
            m_rTopHaunchX = 8;
            m_rTopHaunchY = 8;
            m_rBottomHaunchX = 8;
            m_rBottomHaunchY = 8;
            m_rCulvertSkewAngle = 0;
            // The culvert skew is 0 while both end skew angles are 90. The V-bottom preset uses
            // the same three values.
            m_rLeftEndSkewAngle = 90;
            m_rRightEndSkewAngle = 90;
            m_eBottomSlabSupport = BottomSlabSupportTypes.FullBottomSlab;

            //DEFAULT MATERIALS MEMBERS
            m_rTopSlabThickness = 0;
            m_rBottomSlabThickness = 0;
            m_rExteriorWallThickness = 0;
            m_rInteriorWallThickness = 0;
            // The top and bottom concrete get identical strength, density and elasticity.
            // Elasticity is stored as a fixed number and is not derived from strength here, so
            // changing only the strength leaves 4287 in place. The V-bottom preset uses 4135 with
            // the same strength and density.
            ConcreteStrength_Bot = 5.0f;
            ConcreteDensity_Bot = 0.15f;
            ConcreteElasticity_Bot = 4287.0f;
            ConcreteStrength_Top = 5.0f;
            ConcreteDensity_Top = 0.15f;
            ConcreteElasticity_Top = 4287.0f;
            m_eConcreteType = ConcreteTypes.NormalWeight;
            m_rAggregateMaximumSize = 0.75f;
            m_rSteelYield = 60f;
            m_rSteelAllowStress = 24f;
            m_rSteelElasticity = 29000f;
            EpoxyType = BarEpoxyTypes.TopBarsOnly;
            // Soil density is 0.125 here and 0.12 in the V-bottom preset.
            m_rSoilDensity = 0.125f;

            //DETAILING INFO
            m_rCoverExteriorTopSlab = 2.0f;
            m_rCoverExteriorBottomSlab = 1.0f;
            m_rCoverExteriorWalls = 1.0f;
            m_rCoverInterior = 1.0f;
            m_rCoverInteriorTop = 1.0f;
            m_rCoverInteriorBot = 1.0f;
            m_eExposureFactorType = ExposureFactorTypes.Class1OrModerate;
            // Both user-defined exposure values are filled, one for LRFD and one for STND, even
            // though the selected exposure type is Class1OrModerate rather than a user-defined
            // type.
            m_rExposureFactorUserDefinedValueLRFD = 1.0f;
            m_rExposureFactorUserDefinedValueSTND = 170f;
            m_rShearSteelYield = 60.0f;
            m_rReinforcingDiameter = 1.0f;
            m_eSlopeFactorType = SlopeFactorTypes.Granular;
            // The user-defined slope factor is 1.75 here and 1.15 in the V-bottom preset. The Fe
            // type is UncompactedFill here and CompactedFill there.
            m_rSlopeFactorUserDefined = 1.75f;
            m_eFeFactorType = FeFactorTypes.UncompactedFill;
            m_rFeFactorUserDefined = 1.15f;
            m_eFixityCodeTopSlab = FixityCodeTypes.Variable;
            m_eFixityCodeBottomSlab = FixityCodeTypes.Variable;
            m_eFixityCodeExteriorWall = FixityCodeTypes.Variable;
            m_eFixityCodeInteriorWall = FixityCodeTypes.Variable;
            m_bIndividualTopAndBottomSlabDesign = true;
            m_bIndividualInteriorAndExteriorWallDesign = true;

            //DESIGN BASIS INFO
            m_bConsiderHuanchesInAnalysis = true;
            m_bCheckStressesAtZeroFill = false;
            m_bIncludeInfluenceLinePrintout = false;
            m_eLiveLoadDeflectionCriteria = LiveLoadDeflectionCriteriaTypes.One_800th;
            // m_eTruckType stays HL93 even though this routine fills m_oTruck with a custom
            // eight-axle vehicle further down.
            m_eTruckType = TruckTypes.HL93;
            m_rWheelLoadsForSpecialLoad = 0f;
            m_rWheelLoadsForOverloadTruck = 0f;
            m_rOverstressFactor = 1.0f;
            // The lane load magnitude is stored, but the lane-load flag is off. The truck's own
            // LaneLoad is also set to 0.
            m_bIncludeLaneLoad = false;
            m_rLaneLoad = 0.64f;
            m_iMaxNumberOfLanes = 1;
            m_bDesignMaxNumberOfLanes = true;
            m_bConsiderMilitaryLiveLoad = false;
            m_bNeglectDepthsGreaterThan8FeetOrSpanLength = true;
            m_bUse2FeetOfSurcharge = true;
            // m_rSurchargeDepth is assigned only in this preset. The V-bottom routine sets
            // m_bUse2FeetOfSurcharge but leaves the depth at its previous value.
            m_rSurchargeDepth = 2.0f;
            // The wearing-surface value is 0.029 here and 0.0 in the V-bottom preset.
            m_rFWS = 0.029f;
            m_rAddUniformDeadLoad = 0f;
            m_rConcLoad1Distance = 0f;
            m_rConcLoad1Magnitude = 0f;
            m_rConcLoad2Distance = 0f;
            m_rConcLoad2Magnitude = 0f;
            m_rConcLoad3Distance = 0f;
            m_rConcLoad3Magnitude = 0f;
            // Equivalent fluid pressures are 56 and 28 here and 60 and 30 in the V-bottom preset.
            // Internal water pressure is considered here but not there.
            m_rSoilEquivalentFluidPressureMax = 56f;
            m_rSoilEquivalentFluidPressureMin = 28f;
            m_bConsiderInternalWaterPressure = true;
            m_eTrafficDir = TrafficDirectionTypes.Parallel;
            m_eCornerBarCombination = CornerBarsCombinationsTypes.DontCombine;
            m_rLoadFactorStrengthIDC = 1.25f;
            m_rLoadFactorStrengthIDW = 1.5f;
            m_rLoadFactorStrengthIEH = 1.35f;
            m_rLoadFactorStrengthIEV = 1.3f;
            m_rLoadFactorStrengthILL = 1.75f;
            m_rLoadFactorStrengthIIDC = 1.25f;
            m_rLoadFactorStrengthIIDW = 1.5f;
            m_rLoadFactorStrengthIIEH = 1.35f;
            m_rLoadFactorStrengthIIEV = 1.3f;
            // Strength II live load is 1.72 here and 1.35 in the V-bottom preset.
            m_rLoadFactorStrengthIILL = 1.72f;
            m_rResistanceFactorShear = 0.9f;
            m_rResistanceFactorMoment = 1.0f;
            // With automatic factors on, the maximum and minimum DC, DW, EV and EH pairs below are
            // still stored explicitly, identically in both presets.
            m_bLoadAndResistanceFactorsAutomatic = true;
            m_rLoadFactorDCMaximum = 1.25f;
            m_rLoadFactorDCMinimum = 0.9f;
            m_rLoadFactorDWMaximum = 1.5f;
            m_rLoadFactorDWMinimum = 0.65f;
            m_rLoadFactorEVMaximum = 1.3f;
            m_rLoadFactorEVMinimum = 0.9f;
            m_rLoadFactorEHMaximum = 1.35f;
            m_rLoadFactorEHMinimum = 0.675f;
            m_rLoadFactorWAMaximum = 1.0f;
            m_rLoadModifierDuctility = 1.0f;
            // Non-earth redundancy is 1.05 here and 1.00 in the V-bottom preset. Earth redundancy
            // is 1.05 in both.
            m_rLoadModifierRedundancy_nonEarth = 1.05f;
            m_rLoadModifierImportance = 1.0f;
            m_rPMDiagramSlabs = 0.85f;
            m_rPMDiagramInteriorWalls = 0.7f;
            m_rPMDiagramExteriorWalls = 0.8f;
            // Gamma and the beta factors are set even though the specification chosen above is
            // LRFD, so switching the design basis later finds them already filled.
            m_rLoadFactorGamma = 1.3f;
            m_rLoadFactorBetaD = 1.0f;
            m_rLoadFactorBetaLGroupI = 1.67f;
            m_rLoadFactorBetaLGroupIB = 1.0f;
            // The fill-depth range is off, but its bounds are kept. Stepping 0.5 from 0.0 gives 0,
            // 0.5, 1.0 and 1.5 below the 1.99 maximum.
            m_bUseRangeOfFillDepths = false;
            m_rMaxFillDepth = 1.99f;
            m_rMinFillDepth = 0.0f;
            m_rFillDepthIncrement = 0.5f;
            // All four per-member fill depths are reset to 0.
            m_rBottomSlabFillDepth = 0;
            m_rTopSlabFillDepth = 0;
            m_rExteriorWallFillDepth = 0f;
            m_rInteriorWallFillDepth = 0f;
            m_bAutomaticallyAccountForSkewEffects = false;
            m_bIncludeImpactOnBottomSlab = true;
            // Intermediate results are displayed here and not in the V-bottom preset.
            m_bDisplayIntermediateResults = true;
            m_bDisplayVariableDepthResults = false;
            LiveLoadDistributionLimit = LimitLLDistributionToCulvertLengthOptions.None;
            m_bUserDefinedLongitudinalSteel = false;
            m_rLiveLoadDeflectionCriteriaUserDefined = 800.0f;
            // The K factor of 2 and slenderness checking are the same in both presets.
            m_rKFactor = 2;
            m_bCheckSlenderness = true;
            // The moving-load axle increment is 20 in both presets.
            m_iAxleIncrementForMovingLoadAnalysis = 20;
            m_bIncludeShearSteel = false;
            m_bUseHaunchesInAnalysisModel = false;
            m_bAlwaysIncludeDistSteel = false;
            m_bCombineAxleOverlaps = true;
            m_rAsMaxUsedInVcCalcs = 2.0f;
            // The three settings starting here differ from the V-bottom preset. Max moment with
            // max shear is false here and true there, the critical section is extended here and
            // not there, and the condition factor is 0.95 here and 1.0 there.
            m_bUseMaxMomentWithMaxShear = false;
            m_bAlwaysDistributeWheelLoad = false;
            m_bLeftNodeOnRollers = false;
            m_bExtendCriticalSection = true;
            m_rConditionFactor = 0.95f;
            m_rSystemFactor = 1.0f;
            m_bIgnoreAxialThrust = false;
            m_rLoadModifierRedundancy_Earth = 1.05f;
            m_rPMDiagramPhiFactorComp = 0.75f;
            m_rPMDiagramPhiFactorTens = 0.9f;
            m_eLongSteelCalcMethod = LongitudinalSteelCalcMethods.FollowSpec;
            m_bAlwaysCheckIterativeBetaMethod = false;

            //SHEAR STEEL ZONES
            this.m_oShearSteelZonesBottomSlabExteriorCells.Clear();
            this.m_oShearSteelZonesBottomSlabInteriorCells.Clear();
            this.m_oShearSteelZonesTopSlabExteriorCells.Clear();
            this.m_oShearSteelZonesTopSlabInteriorCells.Clear();

            //REINFORCEMENT LIBRARY
            this.Reinforcement.ReinforcementType = "REBAR";
            ReinforcementLib.ReinType = Renledex.Reinforcement.Types.Rebar;
            this.Reinforcement.SpecType = "US";
            ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.US;
            this.Reinforcement = new ReinforcementLibrary(this.ReinforcementLib);
            // The bar schedule is cleared after the library is rebuilt, so no bars from a previous
            // project remain.
            this.BarSchedule.Clear();

            //VEHICLE INFO
            m_oTruck.Name = "CT-Permit-204";
            // Existing axles are removed first. Without this, the eight axles below would be
            // appended to the previous vehicle's axles.
            m_oTruck.ClearAxles();

            // A fresh AXLE object is created for each axle before its fields are set. The lead
            // axle weighs 15 with distance 0, and each of the next seven weighs 27, for a total of
            // 15 + 7 × 27 = 204.
            AXLE oAxle = new AXLE();
            oAxle.rAxleWeight = 15.0f;
            oAxle.rAxleDistanceAdj = 0.0f;
            oAxle.rAxleSpacingMax = 0.0f;
            m_oTruck.AddAxle( oAxle );

            // Every axle's rAxleSpacingMax equals its rAxleDistanceAdj. After the lead axle, the
            // distances are 11, 4, 4, 24, 4, 4 and 4, which sum to 55. This gives a group of three
            // axles, a 24 gap, then a group of four.
            oAxle = new AXLE();
            oAxle.rAxleWeight = 27.0f;
            oAxle.rAxleDistanceAdj = 11.0f;
            oAxle.rAxleSpacingMax = 11.0f;
            m_oTruck.AddAxle( oAxle );

            oAxle = new AXLE();
            oAxle.rAxleWeight = 27.0f;
            oAxle.rAxleDistanceAdj = 4.0f;
            oAxle.rAxleSpacingMax = 4.0f;
            m_oTruck.AddAxle( oAxle );

            oAxle = new AXLE();
            oAxle.rAxleWeight = 27.0f;
            oAxle.rAxleDistanceAdj = 4.0f;
            oAxle.rAxleSpacingMax = 4.0f;
            m_oTruck.AddAxle( oAxle );

            // The 24 distance on this axle is the single large gap between the three-axle group
            // and the four-axle group.
            oAxle = new AXLE();
            oAxle.rAxleWeight = 27.0f;
            oAxle.rAxleDistanceAdj = 24.0f;
            oAxle.rAxleSpacingMax = 24.0f;
            m_oTruck.AddAxle( oAxle );

            oAxle = new AXLE();
            oAxle.rAxleWeight = 27.0f;
            oAxle.rAxleDistanceAdj = 4.0f;
            oAxle.rAxleSpacingMax = 4.0f;
            m_oTruck.AddAxle( oAxle );

            oAxle = new AXLE();
            oAxle.rAxleWeight = 27.0f;
            oAxle.rAxleDistanceAdj = 4.0f;
            oAxle.rAxleSpacingMax = 4.0f;
            m_oTruck.AddAxle( oAxle );

            oAxle = new AXLE();
            oAxle.rAxleWeight = 27.0f;
            oAxle.rAxleDistanceAdj = 4.0f;
            oAxle.rAxleSpacingMax = 4.0f;
            m_oTruck.AddAxle( oAxle );

            // Gage, tread width and tread length describe the wheel footprint. Pass-through moment
            // and shear are zeroed.
            m_oTruck.GageWidth = 6.0f;
            m_oTruck.LaneLoad = 0.0f;
            m_oTruck.TreadWidth = 20.0f;
            m_oTruck.TreadLength = 10.0f;
            m_oTruck.PMoment = 0;
            m_oTruck.PShear = 0;
            // The tandem axle values 25, 25 and 4 are stored, but IncludeTandem is false.
            m_oTruck.IncludeTandem = false ;
            m_oTruck.TandemAxle1 = 25 ;
            m_oTruck.TandemAxle2 = 25 ;
            m_oTruck.TandemAxleSpacing = 4 ;
            // The combination option is set to TruckORTandemORLane.
            m_oTruck.VehicleComboOption = VehicleComboOptions.TruckORTandemORLane;

            //FHWA ETC EXPANSION
            LL_ParadigmShift = 2.0;
            WallJointLocation = WallJointLocations.None;
            WallJointLocationValue = 0.0;
            CulvertDesignType = CulvertDesignTypes.Four_Sided;
            ACI350_Flexure = new ACI_350();
            FssLimit = 1.0;
            BuoyancyCheck = false;
            WaterPressure = WaterPressureDirections.None;
            InteriorPressureHead = 0.0;
            ExteriorPressureHead = 0.0;
            SoilPoissons = 0.5;
            TransverseAxleDistribution = LiveLoadDistributionCombinationMethods.DoNotCombine;
            MaxCrossWireSpacing = 8.0;

            // Returns the project's own m_oTruck field after its eight axles and wheel data have
            // been set.
            return m_oTruck;
        }
        #endregion

        #region NEW SINGLE CELL PRECAST V-BOTTOM MEMBERS
        /// <summary>
        /// Create a new single cell Precast V-Bottom culvert with an added bottom slab thickness.
        /// </summary>
        public void NewSingleCellPrecastVBottom()
        {
            //PROJECT RELATED MEMBERS
            m_sFilePath = "";
            m_sFileName = "";
            m_sProjectName = "[New Job]";
            m_sTask = "";
            m_sClient = "";
            m_sJobNo = "";
            m_sDesigner = "";

            m_eSpecification = SpecificationTypes.LRFD6thEdition;
            m_eUnits = UnitTypes.US;
            m_eDesignMethod = DesignMethodTypes.LoadFactor;
            m_eCulvertType = CulvertTypes.Precast;
            m_eProgramOperation = ProgramOperationTypes.DesignMode;
            m_eAgencyType = AgencyType.Normal;
            m_eReinforcementType = ReinforcementTypes.Rebar;
            MeshType = MeshTypes.Gr65;
            LapLocInt = LapLoc.Unlapped;
            SheetCountInt = SheetCount.SingleSheet;
            LapLocExt = LapLoc.Lap50;
            SheetCountExt = SheetCount.SingleSheet;
            MeshOptimization = MeshOptimization.SheetCount;

            //GEOMETRY RELATED MEBMERS
            m_sCulvertName = "VBoxCulvert";
            // One cell with a 16 by 8 clear opening, 1.99 of fill and a length of 8. The fill
            // equals m_rMaxFillDepth set further down.
            m_iNoBoxes = 1;
            m_rClearSpan = 16.0f;
            m_rClearHeight = 8.0f;
            m_rFillDepth = 1.99f;
            m_rLength = 8.0f;
            m_rOptionalMinTopSlab = 0f;
            m_rOptionalMinBottomSlab = 0f;
            m_rOptionalMinExteriorWall = 0f;
            m_rOptionalMinInteriorWall = 0f;
            // The 5.0 added bottom-slab thickness is this preset's distinguishing value. Haunches
            // are all 0 and the bottom-slab support is full.
            m_rAddedThicknessForBottomSlab = 5.0f;
            m_rTopHaunchX = 0;
            m_rTopHaunchY = 0;
            m_rBottomHaunchX = 0;
            m_rBottomHaunchY = 0;
            m_rCulvertSkewAngle = 0;
            m_rLeftEndSkewAngle = 90;
            m_rRightEndSkewAngle = 90;
            m_eBottomSlabSupport = BottomSlabSupportTypes.FullBottomSlab;

            //DEFAULT MATERIALS MEMBERS
            m_rTopSlabThickness = 0;
            m_rBottomSlabThickness = 0;
            m_rExteriorWallThickness = 0;
            m_rInteriorWallThickness = 0;
            ConcreteStrength_Bot = 5.0f;
            ConcreteDensity_Bot = 0.15f;
            // Both top and bottom concrete elasticity use 4135 here, against 4287 in the permit
            // preset, with the same strength of 5.0.
            ConcreteElasticity_Bot = 4135.0f;
            ConcreteStrength_Top = 5.0f;
            ConcreteDensity_Top = 0.15f;
            ConcreteElasticity_Top = 4135.0f;
            m_eConcreteType = ConcreteTypes.NormalWeight;
            m_rAggregateMaximumSize = 0.75f;
            m_rSteelYield = 60f;
            m_rSteelAllowStress = 24f;
            m_rSteelElasticity = 29000f;
            EpoxyType = BarEpoxyTypes.TopBarsOnly;
            // Soil density is 0.12.
            m_rSoilDensity = 0.12f;

            //DETAILING INFO
            m_rCoverExteriorTopSlab = 2.0f;
            m_rCoverExteriorBottomSlab = 1.0f;
            m_rCoverExteriorWalls = 1.0f;
            m_rCoverInterior = 1.0f;
            m_rCoverInteriorTop = 1.0f;
            m_rCoverInteriorBot = 1.0f;
            m_eExposureFactorType = ExposureFactorTypes.Class1OrModerate;
            m_rExposureFactorUserDefinedValueLRFD = 1.0f;
            m_rExposureFactorUserDefinedValueSTND = 170f;
            m_rShearSteelYield = 60.0f;
            m_rReinforcingDiameter = 1.0f;
            m_eSlopeFactorType = SlopeFactorTypes.Granular;
            // The user-defined slope factor is 1.15, matching the Fe factor value, and the Fe type
            // is CompactedFill.
            m_rSlopeFactorUserDefined = 1.15f;
            m_eFeFactorType = FeFactorTypes.CompactedFill;
            m_rFeFactorUserDefined = 1.15f;
            m_eFixityCodeTopSlab = FixityCodeTypes.Variable;
            m_eFixityCodeBottomSlab = FixityCodeTypes.Variable;
            m_eFixityCodeExteriorWall = FixityCodeTypes.Variable;
            m_eFixityCodeInteriorWall = FixityCodeTypes.Variable;
            m_bIndividualTopAndBottomSlabDesign = true;
            m_bIndividualInteriorAndExteriorWallDesign = true;

            //DESIGN BASIS INFO
            m_bConsiderHuanchesInAnalysis = true;
            m_bCheckStressesAtZeroFill = false;
            m_bIncludeInfluenceLinePrintout = false;
            m_eLiveLoadDeflectionCriteria = LiveLoadDeflectionCriteriaTypes.One_800th;
            m_eTruckType = TruckTypes.HL93;
            m_rWheelLoadsForSpecialLoad = 0f;
            m_rWheelLoadsForOverloadTruck = 0f;
            m_rOverstressFactor = 1.0f;
            m_bIncludeLaneLoad = false;
            m_rLaneLoad = 0.64f;
            m_iMaxNumberOfLanes = 1;
            m_bDesignMaxNumberOfLanes = true;
            m_bConsiderMilitaryLiveLoad = false;
            m_bNeglectDepthsGreaterThan8FeetOrSpanLength = true;
            // The two-foot surcharge flag is on, but m_rSurchargeDepth is not assigned in this
            // routine, so it keeps its previous value. The wearing-surface value is 0.
            m_bUse2FeetOfSurcharge = true;
            m_rFWS = 0.0f;
            m_rAddUniformDeadLoad = 0f;
            m_rConcLoad1Distance = 0f;
            m_rConcLoad1Magnitude = 0f;
            m_rConcLoad2Distance = 0f;
            m_rConcLoad2Magnitude = 0f;
            m_rConcLoad3Distance = 0f;
            m_rConcLoad3Magnitude = 0f;
            // Equivalent fluid pressures of 60 and 30 are used, and internal water pressure is not
            // considered.
            m_rSoilEquivalentFluidPressureMax = 60f;
            m_rSoilEquivalentFluidPressureMin = 30f;
            m_bConsiderInternalWaterPressure = false;
            m_eTrafficDir = TrafficDirectionTypes.Parallel;
            m_eCornerBarCombination = CornerBarsCombinationsTypes.DontCombine;
            m_rLoadFactorStrengthIDC = 1.25f;
            m_rLoadFactorStrengthIDW = 1.5f;
            m_rLoadFactorStrengthIEH = 1.35f;
            m_rLoadFactorStrengthIEV = 1.3f;
            m_rLoadFactorStrengthILL = 1.75f;
            m_rLoadFactorStrengthIIDC = 1.25f;
            m_rLoadFactorStrengthIIDW = 1.5f;
            m_rLoadFactorStrengthIIEH = 1.35f;
            m_rLoadFactorStrengthIIEV = 1.3f;
            m_rLoadFactorStrengthIILL = 1.35f;
            m_rResistanceFactorShear = 0.9f;
            m_rResistanceFactorMoment = 1.0f;
            m_bLoadAndResistanceFactorsAutomatic = true;
            m_rLoadFactorDCMaximum = 1.25f;
            m_rLoadFactorDCMinimum = 0.9f;
            m_rLoadFactorDWMaximum = 1.5f;
            m_rLoadFactorDWMinimum = 0.65f;
            m_rLoadFactorEVMaximum = 1.3f;
            m_rLoadFactorEVMinimum = 0.9f;
            m_rLoadFactorEHMaximum = 1.35f;
            m_rLoadFactorEHMinimum = 0.675f;
            m_rLoadFactorWAMaximum = 1.0f;
            m_rLoadModifierDuctility = 1.0f;
            m_rLoadModifierRedundancy_nonEarth = 1.00f;
            m_rLoadModifierImportance = 1.0f;
            m_rPMDiagramSlabs = 0.85f;
            m_rPMDiagramInteriorWalls = 0.7f;
            m_rPMDiagramExteriorWalls = 0.8f;
            m_rLoadFactorGamma = 1.3f;
            m_rLoadFactorBetaD = 1.0f;
            m_rLoadFactorBetaLGroupI = 1.67f;
            m_rLoadFactorBetaLGroupIB = 1.0f;
            m_bUseRangeOfFillDepths = false;
            m_rMaxFillDepth = 1.99f;
            m_rMinFillDepth = 0.0f;
            m_rFillDepthIncrement = 0.5f;
            m_rBottomSlabFillDepth = 0;
            m_rTopSlabFillDepth = 0;
            m_rExteriorWallFillDepth = 0f;
            m_rInteriorWallFillDepth = 0f;
            m_bAutomaticallyAccountForSkewEffects = false;
            m_bIncludeImpactOnBottomSlab = true;
            // Intermediate results are not displayed in this preset.
            m_bDisplayIntermediateResults = false;
            m_bDisplayVariableDepthResults = false;
            LiveLoadDistributionLimit = LimitLLDistributionToCulvertLengthOptions.None;
            m_bUserDefinedLongitudinalSteel = false;
            m_rLiveLoadDeflectionCriteriaUserDefined = 800.0f;
            m_rKFactor = 2;
            m_bCheckSlenderness = true;
            m_iAxleIncrementForMovingLoadAnalysis = 20;
            m_bIncludeShearSteel = false;
            m_bUseHaunchesInAnalysisModel = false;
            m_bAlwaysIncludeDistSteel = false;
            m_bCombineAxleOverlaps = true;
            m_rAsMaxUsedInVcCalcs = 2.0f;
            // Max moment is used with max shear, the critical section is not extended, and the
            // condition factor is 1.0. All three differ from the permit preset.
            m_bUseMaxMomentWithMaxShear = true;
            m_bAlwaysDistributeWheelLoad = false;
            m_bLeftNodeOnRollers = false;
            m_bExtendCriticalSection = false;
            m_rConditionFactor = 1.0f;
            m_rSystemFactor = 1.0f;
            m_bIgnoreAxialThrust = false;
            m_rLoadModifierRedundancy_Earth = 1.05f;
            m_rPMDiagramPhiFactorComp = 0.75f;
            m_rPMDiagramPhiFactorTens = 0.9f;
            m_eLongSteelCalcMethod = LongitudinalSteelCalcMethods.FollowSpec;
            m_bAlwaysCheckIterativeBetaMethod = false;

            //SHEAR STEEL ZONES
            this.m_oShearSteelZonesBottomSlabExteriorCells.Clear();
            this.m_oShearSteelZonesBottomSlabInteriorCells.Clear();
            this.m_oShearSteelZonesTopSlabExteriorCells.Clear();
            this.m_oShearSteelZonesTopSlabInteriorCells.Clear();

            //REINFORCEMENT LIBRARY
            this.Reinforcement.ReinforcementType = "REBAR";
            ReinforcementLib.ReinType = Renledex.Reinforcement.Types.Rebar;
            this.Reinforcement.SpecType = "US";
            ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.US;
            this.Reinforcement = new ReinforcementLibrary(this.ReinforcementLib);
            // No vehicle data follows, so m_oTruck and its axles keep whatever the project held
            // before this call.
            this.BarSchedule.Clear();

            //FHWA ETC EXPANSION
            LL_ParadigmShift = 2.0;
            WallJointLocation = WallJointLocations.None;
            WallJointLocationValue = 0.0;
            CulvertDesignType = CulvertDesignTypes.Four_Sided;
            ACI350_Flexure = new ACI_350();
            FssLimit = 1.0;
            BuoyancyCheck = false;
            WaterPressure = WaterPressureDirections.None;
            InteriorPressureHead = 0.0;
            ExteriorPressureHead = 0.0;
            SoilPoissons = 0.5;
            TransverseAxleDistribution = LiveLoadDistributionCombinationMethods.DoNotCombine;
            MaxCrossWireSpacing = 8.0;
        }
        #endregion
    }
}

using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using SolmeVan.Critical_Sections;
using Renledex.Reinforcement.Mesh;
using System.Linq;

namespace SolmeVan 
{
	public partial class CulvertProject
	{
		// Defaults for a Two Cell Precast Structure
		// The following Variables will always be initialized:
		//     m_bUseRangeOfFillDepths
		//     m_rMaxFillDepth
		//     m_rMinFillDepth
		//     m_rFillDepthIncrement
		//     m_rBottomSlabFillDepth
		//     m_rTopSlabFillDepth
		//     m_rExteriorWallFillDepth
		//     m_rInteriorWallFillDepth

		public void NewTwoCellPrecastCulvert(ReinforcementTypes ReinforcementType) 
		{
			// Default Names to Empty
			m_sFilePath = "";
			m_sFileName = "";
			m_sProjectName = "[New Job]";
			m_sTask = "";
			m_sClient = "";
			m_sJobNo = "";
			m_sDesigner = "";

			// Default Specification and Units (Since most of Our Engineers Use LRFD, make LRFD the default. Best Comparison)
			m_eSpecification = SpecificationTypes.LRFD6thEdition;
			m_eUnits = UnitTypes.US;
			m_eDesignMethod = DesignMethodTypes.LoadFactor;
			m_eCulvertType = CulvertTypes.Precast;
			m_eProgramOperation = ProgramOperationTypes.DesignMode;          // The Default Program Operation Is Design Mode
			m_eAgencyType = AgencyType.Normal;
			m_eReinforcementType = ReinforcementType;

			MeshType = MeshTypes.American;
			// Interior laps default to the top and exterior laps to the bottom, each with a single
			// sheet.
			LapLocInt = LapLoc.Top;
			SheetCountInt = SheetCount.One;
			LapLocExt = LapLoc.Bottom;
			SheetCountExt = SheetCount.One;
			MeshOptimization = Renledex.Reinforcement.Mesh.MeshOptimization.Steel;

			m_sCulvertName = "TwoCellBoxCulvert";
			// Two cells. This must agree with m_sCulvertName and the interior wall settings that
			// follow.
			m_iNoBoxes = 2;		                                               

			// Default Dimensions
			m_rClearSpan = 7.0F;
			m_rClearHeight = 5.0F;
			m_rFillDepth = 1.99F;

			// 4/12/07 - Default Is Now A 5' Unit Length ...
			m_rLength = 5.0F;

			// Optional Minimum Thicknesses (Default to Zero - Meaning That They Are Not Active)
			m_rOptionalMinTopSlab = 0;
			m_rOptionalMinBottomSlab = 0;
			m_rOptionalMinExteriorWall = 0;
			m_rOptionalMinInteriorWall = 0;
			m_rAddedThicknessForBottomSlab = 0;

			// Default Haunches
			m_rTopHaunchX = 8.0F;
			m_rTopHaunchY = 8.0F;		                                     
			m_rBottomHaunchX = 8.0F;
			m_rBottomHaunchY = 8.0F;

			// Default Culvert Skew and EnIt Skew
			m_rCulvertSkewAngle = 0;
			m_rLeftEndSkewAngle = 90.0F;
			m_rRightEndSkewAngle = 90.0F;

			// Default Slab Type
			m_eBottomSlabSupport = BottomSlabSupportTypes.FullBottomSlab;

			// Default Slab and Wall Thicknesses
			m_rTopSlabThickness = 0;
			m_rBottomSlabThickness = 0;
			m_rExteriorWallThickness = 0;
			m_rInteriorWallThickness = 0;

			// Default Material Properties

			// We Always Start The Program With Consistent Units
			// 8/14/09 Change - Start With US Units ...
			ConcreteStrength_Bot = 5.0F;
			ConcreteDensity_Bot = 0.15F;
			// Matches the usual modulus formula for these inputs. 33000 x 0.15^1.5 x sqrt(5.0) =
			// 33000 x 0.0581 x 2.236, which is about 4287 ksi. If strength or density changes,
			// this value must be updated by hand. The same applies to the top-slab set.
			ConcreteElasticity_Bot = 4287.0F;

			ConcreteStrength_Top = 5.0F;
			ConcreteDensity_Top = 0.15F;
			ConcreteElasticity_Top = 4287.0F;

			m_eConcreteType = ConcreteTypes.NormalWeight;

			// Default Aggregate Max Size
			m_rAggregateMaximumSize = 0.75F;

			// Default Steel Properties (US Units - 60 ksi on Steel Yield)
			// Note:  The Steel Allowable Stress and the Steel Elasticity
			//        Is Only Used For The SP Mode ...
			if (ReinforcementType == ReinforcementTypes.Rebar) m_rSteelYield = 60f;
			else m_rSteelYield = 70f;

			m_rSteelAllowStress = 24.0F;
			m_rSteelElasticity = 29000.0F;

			EpoxyType = BarEpoxyTypes.TopBarsOnly;

			// Default The Soil Weight To 120 pcf
			m_rSoilDensity = 0.120F;

			// Default Cover At All Parts Of The Culvert ...
			m_rCoverExteriorTopSlab = 2.0F;
			m_rCoverExteriorBottomSlab = 1.0F;
			m_rCoverExteriorWalls = 1.0F;
			m_rCoverInterior = 1.0F;
			m_rCoverInteriorTop = 1.0F;
			m_rCoverInteriorBot = 1.0F;

			// Default Exposure Factor Type
			m_eExposureFactorType = ExposureFactorTypes.Class1OrModerate;
			m_rExposureFactorUserDefinedValueLRFD = 1.0F;
			m_rExposureFactorUserDefinedValueSTND = 170.0F;

			// Default Shear Steel Yield
			m_rShearSteelYield = 60.0F;
			m_rReinforcingDiameter = 1.0F;

			// Default Deterrence Of Lateral Earth Movement Type ...
			m_eSlopeFactorType = SlopeFactorTypes.Granular;
			m_rSlopeFactorUserDefined = 1.15F;

			// DEFAULT COMPACTION GRADE TYPES
			m_eFeFactorType = FeFactorTypes.CompactedFill;
			m_rFeFactorUserDefined = 1.15F;

			m_eFixityCodeTopSlab = FixityCodeTypes.Variable;
			m_eFixityCodeBottomSlab = FixityCodeTypes.Variable;
			m_eFixityCodeExteriorWall = FixityCodeTypes.Variable;
			m_eFixityCodeInteriorWall = FixityCodeTypes.Variable;

			// Default To Individual Top and Bottom Slab Design
			m_bIndividualTopAndBottomSlabDesign = true;

			m_bIndividualInteriorAndExteriorWallDesign = true;

			// Default To Including Haunch Stiffness In The Analysis Model
			m_bConsiderHuanchesInAnalysis = true;

			// Default Not To Check Serviceability Criteria At Zero Fill (i.e. Moving Load Case)
			m_bCheckStressesAtZeroFill = false;
			m_bIncludeInfluenceLinePrintout = false;

			// Default Deflection Limitations ...
			m_eLiveLoadDeflectionCriteria = LiveLoadDeflectionCriteriaTypes.One_800th;

			// Default Live Loadings ...
			m_eTruckType = TruckTypes.HL93;
			m_rWheelLoadsForSpecialLoad = 0;

			// Don't overload trucks by default
			m_rWheelLoadsForOverloadTruck = 0;
			
			m_rOverstressFactor = 1.0F;

			// Default Lane Loading ...
			m_bIncludeLaneLoad = false;
			// Entered in the same kip-based units as the densities. It only takes effect once
			// m_bIncludeLaneLoad is true.
			m_rLaneLoad = 0.640F;

			// Default Number Of Live Load Lanes ...
			m_iMaxNumberOfLanes = 1;
			m_bDesignMaxNumberOfLanes = true;

			// No Military Live Load By Default ..
			m_bConsiderMilitaryLiveLoad = false;

			// Check Depths Greater Than 8 feet or the Length of the Span, Whichever Is Smaller
			m_bNeglectDepthsGreaterThan8FeetOrSpanLength = true;

			// Default Use 2 Feet Of Surcharge ...
			m_bUse2FeetOfSurcharge = true;
			// Goes with m_bUse2FeetOfSurcharge just above. Both default to a 2 ft depth.
			m_rSurchargeDepth = 2.0F;

			// Default To No Future Wearing Surface
			m_rFWS = 0;

			// Default To No Added Uniform Dead Load
			m_rAddUniformDeadLoad = 0;

			// Default To No Concentrated Load
			m_rConcLoad1Distance = 0; m_rConcLoad1Magnitude = 0;
			m_rConcLoad2Distance = 0; m_rConcLoad2Magnitude = 0;
			m_rConcLoad3Distance = 0; m_rConcLoad3Magnitude = 0;

			// Use Max And Min Soil Pressures ( i.e. Internal And External Pressures Are Different )
			m_rSoilEquivalentFluidPressureMax = 60.0F;
			m_rSoilEquivalentFluidPressureMin = 30.0F;

			// Don't Consider Internal Water Pressure
			m_bConsiderInternalWaterPressure = false;

			// Default Traffic Type ...
			m_eTrafficDir = TrafficDirectionTypes.Parallel;

			// Default Corner Bar Combination ...
			m_eCornerBarCombination = CornerBarsCombinationsTypes.DontCombine;

			// Default LRFD Load Factors (Use US Defaults)
			m_rLoadFactorStrengthIDC = 1.25F;
			m_rLoadFactorStrengthIDW = 1.50F;
			m_rLoadFactorStrengthIEH = 1.35F;
			m_rLoadFactorStrengthIEV = 1.30F;
			m_rLoadFactorStrengthILL = 1.75F;

			m_rLoadFactorStrengthIIDC = 1.25F;
			m_rLoadFactorStrengthIIDW = 1.50F;
			m_rLoadFactorStrengthIIEH = 1.35F;
			m_rLoadFactorStrengthIIEV = 1.30F;
			m_rLoadFactorStrengthIILL = 1.35F;

			m_rResistanceFactorShear = 0.9F;
			m_rResistanceFactorMoment = 1.00F;

			// Default To Use The Max / Min Load Factors ...
			m_bLoadAndResistanceFactorsAutomatic = true;

			// Enforce Maximum / Minimum Load Factors 
			m_rLoadFactorDCMaximum = 1.25F;
			m_rLoadFactorDCMinimum = 0.90F;

			m_rLoadFactorDWMaximum = 1.50F;
			m_rLoadFactorDWMinimum = 0.65F;

			m_rLoadFactorEVMaximum = 1.30F;
			m_rLoadFactorEVMinimum = 0.90F;

			m_rLoadFactorEHMaximum = 1.35F;
			m_rLoadFactorEHMinimum = 0.675F;

			m_rLoadFactorWAMaximum = 1.00F;

			// Added For 7th Edition OF LRFD As LOAD MODIFIERS (added 2016.01.21)
			m_rLoadModifierDuctility = 1.0F;
			m_rLoadModifierRedundancy_nonEarth = 1.0F;
			m_rLoadModifierImportance = 1.0F;

			// Added For 7th Edition of LRFD (Slabs, Interior Walls, Exterior Walls) - 2016.04.14
			// Note: Gamma is also Equal to 1.3 - To eliminate the use of the Beta Factor
			// Note: Beta D = 1.0
			// Note: Case 1
			m_rPMDiagramSlabs = 0.85F;
			m_rPMDiagramInteriorWalls = 0.70F;
			m_rPMDiagramExteriorWalls = 0.80F;
			m_rLoadFactorGamma = 1.3F;
			m_rLoadFactorBetaD = 1.0F;
			m_rLoadFactorBetaLGroupI = 1.67F;
			m_rLoadFactorBetaLGroupIB = 1.00F;

			// Default Range Of Fill Depths
			m_bUseRangeOfFillDepths = false;
			// Matches m_rFillDepth above (1.99). Keep the two equal when changing the default fill
			// depth.
			m_rMaxFillDepth = 1.99F;
			m_rMinFillDepth = 0.0F;
			m_rFillDepthIncrement = 0.5F;

			// Element Fill Depths m_rMaxFillDepth (Will Always Be Initialized)
			m_rBottomSlabFillDepth = 0.0F;
			m_rTopSlabFillDepth = 0.0F;
			m_rExteriorWallFillDepth = 0.0F;
			m_rInteriorWallFillDepth = 0.0F;

			// Default Degree Of Skew ...
			m_bAutomaticallyAccountForSkewEffects = false;

			// Always Generate Impact On The Bottom Slab
			m_bIncludeImpactOnBottomSlab = true;

			// Default Not To Display Intermediate Results
			m_bDisplayIntermediateResults = false;

			// Default Not To Display Depth Results
			m_bDisplayVariableDepthResults = false;

			// Default Live Load Distribution Limit Option
			LiveLoadDistributionLimit = LimitLLDistributionToCulvertLengthOptions.None;

			// Default User Defined Longitudinal Steel Option
			m_bUserDefinedLongitudinalSteel = false;

			// 5/12/05 Change - Ability To Define Deflection Factor
			m_rLiveLoadDeflectionCriteriaUserDefined = 800F;
			m_rKFactor = 2.0F;

			// Default Check Slenderness to True
			m_bCheckSlenderness = true;

			// Default Moving Load Stepping Increment As Was Previously Set ...
			m_iAxleIncrementForMovingLoadAnalysis = 20;     // LRFD Allows it to be as Small as D/4

			// Default To Not Including Shear Steel
			m_bIncludeShearSteel = false;

			// 6/21/06 Change - Default To Not Including A Non Uniform Model
			// Note:  The Default Is Changed When A NonUniform Shape Is Created
			m_bUseHaunchesInAnalysisModel = false;

			// 7/14/06 Change - Default Distribution Steel Input To Standard LRFD Method ...
			m_bAlwaysIncludeDistSteel = false;

			// Default To Always Combining Axle Load Overlaps ...
			m_bCombineAxleOverlaps = true;

			// Don't Use Asd In Vc By Default ...
			m_rAsMaxUsedInVcCalcs = 2.0F;

			// Always Start With M With V Moment Only
			m_bUseMaxMomentWithMaxShear = true;

			// Always start without 2 - 4 foot regions at the end zones having wheel load distribution (i.e. no <edge of slab> requirement)
			m_bAlwaysDistributeWheelLoad = false;

			// Left Node is Initialized As Fully Fixed, as opposed to on rollers (moves freely, but keeps an angle of twist of 0)
			m_bLeftNodeOnRollers = false;

			// Code version 8.2.0 made extending the critical sections optional; as opposed to the default being true
			m_bExtendCriticalSection = false;


            // Factors of 1.00 leave resistance unchanged until the user sets them.
            m_rConditionFactor = 1.00f;
            m_rSystemFactor = 1.00f;

			//Structural Analysis Theory - 9.03.0
			m_bIgnoreAxialThrust = false;

			//LRFD 9th Edition - 9.04.0
			m_rLoadModifierRedundancy_Earth = 1.05f;
			//PM Diagram
			m_rPMDiagramPhiFactorComp = 0.75f;
			m_rPMDiagramPhiFactorTens = 0.90f;

			//LRFD 9th Edition New Long. Steel Calcs - 9.04.0
			m_eLongSteelCalcMethod = LongitudinalSteelCalcMethods.FollowSpec;
			m_bAlwaysCheckIterativeBetaMethod = false;

			// Remove The Small Shear Steel Zone Problem
			m_oShearSteelZonesBottomSlabExteriorCells.Clear();
			m_oShearSteelZonesBottomSlabInteriorCells.Clear();
			m_oShearSteelZonesTopSlabExteriorCells.Clear();
			m_oShearSteelZonesTopSlabInteriorCells.Clear();

			// Initialize the Library ... This Will Define The US Reinforcement Library
			if (ReinforcementType == ReinforcementTypes.Rebar)
			{
				Reinforcement.ReinforcementType = "REBAR";
				ReinforcementLib.ReinType = Renledex.Reinforcement.Types.REBAR;
			}
			else
			{
				Reinforcement.ReinforcementType = "MESH";
				ReinforcementLib.ReinType = Renledex.Reinforcement.Types.MESH;
			}
			Reinforcement.SpecType = "US";
			ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.STANDARD;

			// The library is built from ReinforcementLib, so ReinType and ReinSpec must be
			// assigned above before this line. Construction replaces the instance whose
			// ReinforcementType and SpecType were just set.
			Reinforcement = new ReinforcementLibrary(ReinforcementLib);

			// Clears bars left from a previous project in the same instance.
			BarSchedule.Clear();

			// LLPF
			LL_ParadigmShift = 2.0;

            // MONSTER VERSION PROJECT

            WallJointLocation = WallJointLocations.None;
            WallJointLocationValue = 0;

            CulvertDesignType = CulvertDesignTypes.Four_Sided;

            // Replaces any ACI 350 settings left from a previous project.
            ACI350_Flexure = new ACI_350();

            FssLimit = 1.0;
    
			BuoyancyCheck = false;
            WaterPressure = WaterPressureDirections.None;
			InteriorPressureHead = 0;
			ExteriorPressureHead = 0;
			// 0.5 is also the value given to files that lack this setting.
			SoilPoissons = 0.5;

			TransverseAxleDistribution = LiveLoadDistributionCombinationMethods.DoNotCombine;

			MaxCrossWireSpacing = 8.0;

		}

		// Defaults for settings that older project files do not contain
		[OnDeserializing()]
		public void OnDeserializing_Method(StreamingContext context) 
		{
            WallJointLocation = WallJointLocations.None;
            WallJointDeflection = WallJointDeflectionss.Free;
            WallJointRelease = WallJointReleases.Moment;

			BuoyancyCheck = false;
			PressureHead = 0.0;
			SoilPoissons = 0.5;
			FssLimit = 1.0;

			// EQ NEW - 02-09-2020
			LoadFactorEQ = 1.0f;

			groundInterface  = Culvert_Loads.SlipInterface.No_slip;

            FFGSmethod = FreeFieldGroundStrainCalculationMethod.Calculated;
            FFGSuserdefined = 0.0;
            groundShearModulus = 1460;
            peakGroundAccel = 0.42;

			ACI350_Flexure = new ACI_350();
			ACI350_Shear = new ACI_350();
            ACI350_Flexure.ApplyEnvironmentalFactors = false;
            ACI350_Shear.ApplyEnvironmentalFactors = false;

            TransverseAxleDistribution = LiveLoadDistributionCombinationMethods.DoNotCombine;

            LoadFactorMultiplier_DesignMode = 1.0;
            LoadFactorMultiplier_AnalysisMode = 1.0;
			ApplyLSwithoutLL = false;

            // Files that lack this setting load with interior water pressure. A new project starts
            // with none.
            WaterPressure = WaterPressureDirections.Interior;

            UseTable12_5_5forPM = false;

			// MONSTER VERSION - 06-12-2020
				EpoxyType           = BarEpoxyTypes.None;
				IncludeBottomCornerBars = true;
				IncludeTopCornerBars    = true;

			AlwaysCalculateDeflection = false;

            MaxReinforcementCoeff = 0.75;

            // EERA - 06-07-2020
				FoundationModel = FoundationModels.Uniform;
				SubgradeModulus = 250;

			MaxCrossWireSpacing = 8.0; //default is 8, change in LibraryInit()
			UseMdimensionForBarLengths = false;

			// Field Specific - 08-03-2020
			IncludeAdditionalHorizontalLoad = false;
			AdditionalHorizontalLoadMagnitude = 0.0;
			AdditionalHorizontalLoadType = AdditionalUniformLoadTypes.Dead;

			IncludeAdditionalVerticalLoad = false;
			AdditionalVerticalLoadMagnitude = 0.0;
			AdditionalVerticalLoadType = AdditionalUniformLoadTypes.Dead;

			// 2020-12-23 - Backwards Compatibility for older file versions
			ShearSteelZonesExteriorWalls = new ArrayList();
			ShearSteelZonesInteriorWalls = new ArrayList();
			LoadFactorLegal = 1.75f;

            // v9.04.00
            FlexureCriticalSectionLocation = FlexureCriticalSectionLocations.FaceOfSupport;
            ShearCriticalSectionLocation = ShearCriticalSectionLocations.dvBeyondSupport;

            // v9.08.02
            GammaEQ = 0.5f;

            // 2021-04-01 - v9.09.00
            NumberOfSpringSupports = 11;
            // A new instance on each load, so loaded projects never share a limits or
            // evaluation-points object.
            Limits = new DesignLimits();

            ApproachSlab = false;
            AdditionalEvalPoints = new AnalysisPoints();

            EarthPressureType = EarthPressureCalculations.EquivalentFluidPressure;
            Ka = 0.33;
            Ko = 0.50;

            LoadFactorGamma1A = 1.8f;

            // Legacy truck migration. This only has an effect when Trucks already holds trucks at
            // this point. A null StrengthI or StrengthII means that truck has nothing left to
            // migrate.
            if (Trucks != null)
			{
                for(int i = 0; i < Trucks.AnalysisTrucks.Count; i++)
                {
                    // ElementAt walks the collection from the start on every call, so each pass is
                    // linear. The loop reads Count again on every pass.
                    var strengthLoadCase = Trucks.AnalysisTrucks.ElementAt(i).Value.StrengthI;
                    var strengthIILoadCase = Trucks.AnalysisTrucks.ElementAt(i).Value.StrengthII;

                    if (strengthLoadCase != null)
                    {
                        // A false flag leaves LoadFactorType unchanged but is still cleared below.
                        // If both flags are true, the StrengthII block runs second and Strength_II
                        // wins.
                        if (strengthLoadCase == true)
                        {
                            Trucks.AnalysisTrucks.ElementAt(i).Value.LoadFactorType = Evvivex.TruckLoadFactors.Strength_I;
                        }

                        // Clear the legacy value once it has been migrated
                        Trucks.AnalysisTrucks.ElementAt(i).Value.StrengthI = null;
                    }

                    if (strengthIILoadCase != null)
                    {
                        if (strengthIILoadCase == true)
                        {
                            Trucks.AnalysisTrucks.ElementAt(i).Value.LoadFactorType = Evvivex.TruckLoadFactors.Strength_II;
                        }

                        // Clear the legacy value once it has been migrated
                        Trucks.AnalysisTrucks.ElementAt(i).Value.StrengthII = null;
                    }
                }
            }
        }
        /// <summary>
        /// Applies load-time defaults by a direct call, without a StreamingContext. The two method
        /// bodies are separate copies. When a new setting gets a load-time default, decide for each
        /// method whether it belongs there.
        /// </summary>
        public void OnDeserializing_Method()
        {
            WallJointLocation = WallJointLocations.None;
            WallJointDeflection = WallJointDeflectionss.Free;
            WallJointRelease = WallJointReleases.Moment;

            BuoyancyCheck = false;
            PressureHead = 0.0;
            SoilPoissons = 0.5;
            FssLimit = 1.0;

            // EQ NEW - 02-09-2020
            LoadFactorEQ = 1.0f;

            groundInterface = Culvert_Loads.SlipInterface.No_slip;
            groundShearModulus = 1460;

            FFGSmethod = FreeFieldGroundStrainCalculationMethod.Calculated;
            FFGSuserdefined = 0.0;
            peakGroundAccel = 0.42;

            ACI350_Flexure = new ACI_350();
            ACI350_Shear = new ACI_350();
            ACI350_Flexure.ApplyEnvironmentalFactors = false;
            ACI350_Shear.ApplyEnvironmentalFactors = false;

            TransverseAxleDistribution = LiveLoadDistributionCombinationMethods.DoNotCombine;

            LoadFactorMultiplier_DesignMode = 1.0;
            LoadFactorMultiplier_AnalysisMode = 1.0;
            ApplyLSwithoutLL = false;

            WaterPressure = WaterPressureDirections.None;

            UseTable12_5_5forPM = false;

            // MONSTER VERSION - 06-12-2020
            EpoxyType = BarEpoxyTypes.None;
            IncludeBottomCornerBars = true;
            IncludeTopCornerBars = true;
            AlwaysCalculateDeflection = false;

            MaxReinforcementCoeff = 0.75;

            // EERA - 06-07-2020
            FoundationModel = FoundationModels.Uniform;
            SubgradeModulus = 250;

            MaxCrossWireSpacing = 8.0; //default is 8, change in LibraryInit()
            UseMdimensionForBarLengths = false;

            // Field Specific - 08-03-2020
            IncludeAdditionalHorizontalLoad = false;
            AdditionalHorizontalLoadMagnitude = 0.0;
            AdditionalHorizontalLoadType = AdditionalUniformLoadTypes.Dead;

            IncludeAdditionalVerticalLoad = false;
            AdditionalVerticalLoadMagnitude = 0.0;
            AdditionalVerticalLoadType = AdditionalUniformLoadTypes.Dead;

            // 2020-12-23 - Backwards Compatibility for older file versions
            ShearSteelZonesExteriorWalls = new ArrayList();
            ShearSteelZonesInteriorWalls = new ArrayList();
            LoadFactorLegal = 1.75f;

            JointTested = false;

            // v9.04.00
            FlexureCriticalSectionLocation = FlexureCriticalSectionLocations.FaceOfSupport;
            ShearCriticalSectionLocation = ShearCriticalSectionLocations.dvBeyondSupport;

            // v9.08.02
            m_rLoadFactorEQCHBDC = 1f;
            GammaEQ = 0.5f;
            SeismicCombination = SeismicForceCombinations.OneHundredAndOneHundred;

            // 2021-04-01 - v9.09.00
            NumberOfSpringSupports = 11;
            Limits = new DesignLimits();

            ApproachSlab = false;
            AdditionalEvalPoints = new AnalysisPoints();

            EarthPressureType = EarthPressureCalculations.EquivalentFluidPressure;
            Ka = 0.33;
            Ko = 0.50;

            // Same legacy truck migration as the attributed overload. If both flags are true, the
            // StrengthII block runs last and Strength_II wins.
            if (Trucks != null)
            {
                for (int i = 0; i < Trucks.AnalysisTrucks.Count; i++)
                {
                    var strengthLoadCase = Trucks.AnalysisTrucks.ElementAt(i).Value.StrengthI;
                    var strengthIILoadCase = Trucks.AnalysisTrucks.ElementAt(i).Value.StrengthII;

                    if (strengthLoadCase != null)
                    {
                        if (strengthLoadCase == true)
                        {
                            Trucks.AnalysisTrucks.ElementAt(i).Value.LoadFactorType = Evvivex.TruckLoadFactors.Strength_I;
                        }

                        // Clear the legacy value once it has been migrated
                        Trucks.AnalysisTrucks.ElementAt(i).Value.StrengthI = null;
                    }

                    if (strengthIILoadCase != null)
                    {
                        if (strengthIILoadCase == true)
                        {
                            Trucks.AnalysisTrucks.ElementAt(i).Value.LoadFactorType = Evvivex.TruckLoadFactors.Strength_II;
                        }

                        // Clear the legacy value once it has been migrated
                        Trucks.AnalysisTrucks.ElementAt(i).Value.StrengthII = null;
                    }
                }
            }
        }
    }
}

/*
 * Holds the default design inputs of a culvert project and exposes them as properties, most of
 * them plain get/set wrappers over m_-prefixed backing fields. Field initializers run first, then
 * the constructor body assigns a default to nearly every backing field, so a new project starts as
 * a single 16 by 8 box under 1.99 of fill, in US units, with LRFD 6th edition and an HL93 truck. A
 * few getters derive their value instead of returning a field: haunch sizes depend on the bottom
 * slab support type, and the exposure factor depends on the specification family. The Fe factor,
 * gamma 3 and horizontal arching factors each depend on an enum that picks a fixed value, a table
 * lookup or a user-entered value. User-defined backing fields keep their values while the enum
 * points elsewhere, so switching the enum back brings the stored value back.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using Renledex;
using Evvivex;
using static Renledex.DesignCodes.CHBDC_CSA_S6_06;
using Renledex.Reinforcement;
using Renledex.Reinforcement.Mesh;
using SolmeVan.LoadCombinations;
using SolmeVan.Culvert_Loads;
using SolmeVan.Critical_Sections;

namespace SolmeVan
{
    /// <summary>
    /// This class contains information about the file in the pipe Culvert design program
    /// </summary>
    public partial class CulvertProject
    {
        /// <summary>
        /// Public field rather than a property; each new project starts with an empty list.
        /// </summary>
        public List<ControllingCase> ControlingCases = new List<ControllingCase>();
        /// <summary>
        /// Both arrays have exactly two elements, and both elements are zero until something
        /// assigns them.
        /// </summary>
        public int[] legh = new int[2];
        public int[] legv = new int[2];
        public double AREMAWaterLC = 1.0;
        /// <summary>
        /// Filled by calling the static DefaultAREMALoadCombinations during field initialization,
        /// which runs before the constructor body.
        /// </summary>
        public List<AremaLoadCombo> AREMALoadCombinations = DefaultAREMALoadCombinations();
        public ReinforcementLibrary Reinforcement = new ReinforcementLibrary();
        /// <summary>
        /// Names the Renledex.Reinforcement type explicitly. The constructor assigns it a new
        /// instance again, so the object built by this initializer is replaced before construction
        /// finishes.
        /// </summary>
        public Renledex.Reinforcement.ReinforcementLibrary ReinforcementLib = new Renledex.Reinforcement.ReinforcementLibrary();
        /// <summary>
        /// The constructor also reassigns Trucks, so this initializer's instance is replaced in the
        /// same way.
        /// </summary>
        public TruckLibrary Trucks = new TruckLibrary();
        /// <summary>
        /// Both manual wall flags start false, and the constructor leaves them at that.
        /// </summary>
        public bool wallManualFlexure = false;
        public bool wallManualST = false;

        /// <summary>
        /// Sets the defaults for a new project by plain assignment, with no branching. It runs
        /// after the field initializers, so a value assigned here wins over an initializer for the
        /// same field, as with m_iNoBoxes, Trucks and ReinforcementLib. Derived values such as
        /// ExposureFactor, FeFactor and the arching factors are not stored here. Their getters
        /// compute them later from the type enums and user values set in this body.
        /// </summary>
        public CulvertProject()
        {
            Trucks = new TruckLibrary();
            ReinforcementLib = new Renledex.Reinforcement.ReinforcementLibrary();
            m_sFilePath = "";
            m_sFileName = "";
            m_sProjectName = "[New Job]";
            m_sTask = "";
            m_sClient = "";
            m_sJobNo = "";
            m_sDesigner = "";
            // Specification, units, design method, culvert type and operation mode are all set
            // here. ExposureFactor later reads the specification through IsSpecificationLRFD to
            // choose its branch.
            m_eSpecification = SpecificationTypes.LRFD6thEdition;
            m_eUnits = UnitTypes.US;
            m_eDesignMethod = DesignMethodTypes.LoadFactor;
            m_eCulvertType = CulvertTypes.Precast;
            m_eProgramOperation = ProgramOperationTypes.DesignMode;
            LastRunOfMultipleFillDepths = false;
            m_eAgencyType = AgencyType.Normal;
            m_eReinforcementType = ReinforcementTypes.Rebar;
            m_sCulvertName = "BoxCulvert";
            m_iNoBoxes = 1;
            m_rClearSpan = (float)16.0;
            m_rClearHeight = (float)8.0;
            // The same 1.99 is used for m_rMaxFillDepth below, paired with m_rMinFillDepth 0 and
            // an increment of 0.5.
            m_rFillDepth = (float)1.99;
            m_rLength = 12;
            // The optional minimum thicknesses and all four haunch dimensions start at zero.
            // BottomHaunchX and BottomHaunchY read as 0 whenever the bottom slab is not full,
            // whatever is stored.
            m_rOptionalMinTopSlab = (float)0.0;
            m_rOptionalMinBottomSlab = (float)0.0;
            m_rOptionalMinExteriorWall = (float)0.0;
            m_rOptionalMinInteriorWall = (float)0.0;
            m_rAddedThicknessForBottomSlab = (float)0.0;
            m_rTopHaunchX = (float)0.0;
            m_rTopHaunchY = (float)0.0;
            m_rBottomHaunchX = (float)0.0;
            m_rBottomHaunchY = (float)0.0;
            m_rCulvertSkewAngle = (float)0.0;
            m_rLeftEndSkewAngle = (float)90.0;
            m_rRightEndSkewAngle = (float)90.0;
            m_eBottomSlabSupport = BottomSlabSupportTypes.FullBottomSlab;
            // All four member thicknesses start at 0.
            m_rTopSlabThickness = (float)0.0;
            m_rBottomSlabThickness = (float)0.0;
            m_rExteriorWallThickness = (float)0.0;
            m_rInteriorWallThickness = (float)0.0;
            // Bottom and top concrete get identical defaults: strength 4.0, density 0.150 and
            // elasticity 4135. The two sets only differ once one of them is changed.
            ConcreteStrength_Bot = (float)4.0;
            ConcreteDensity_Bot = (float)0.150;
            ConcreteElasticity_Bot = (float)4135;
            ConcreteStrength_Top = 4f;
            ConcreteDensity_Top = (float)0.150;
            ConcreteElasticity_Top = (float)4135;
            m_eConcreteType = ConcreteTypes.NormalWeight;
            m_rAggregateMaximumSize = (float)0.75;
            // Reinforcing defaults are yield 60, allowable stress 24 and elasticity 29000.
            // m_rShearSteelYield below also starts at 60.
            m_rSteelYield = (float)60.0;
            m_rSteelAllowStress = (float)24.0;
            m_rSteelElasticity = (float)29000.0;
            EpoxyType = BarEpoxyTypes.TopBarsOnly;
            m_rSoilDensity = (float)0.12;
            // Exterior cover on the top slab defaults to 2.0, twice the 1.0 used for every other
            // cover.
            m_rCoverExteriorTopSlab = (float)2.0;
            m_rCoverExteriorBottomSlab = (float)1.0;
            m_rCoverExteriorWalls = (float)1.0;
            m_rCoverInterior = (float)1.0;
            m_rCoverInteriorTop = (float)1.0;
            m_rCoverInteriorBot = (float)1.0;
            // Both user-defined exposure values equal what ExposureFactor returns for
            // Class1OrModerate in each family: 1.0 under LRFD and 170 otherwise. Selecting any
            // other type without editing them yields the Class1OrModerate number.
            m_eExposureFactorType = ExposureFactorTypes.Class1OrModerate;
            m_rExposureFactorUserDefinedValueLRFD = (float)1.0;
            m_rExposureFactorUserDefinedValueSTND = (float)170;
            m_rShearSteelYield = (float)60.0;
            m_rReinforcingDiameter = (float)1.0;
            // The user-defined slope and Fe factors both start at 1.15. That is the value FeFactor
            // returns for CompactedFill, which is also the default Fe type.
            m_eSlopeFactorType = SlopeFactorTypes.Granular;
            m_rSlopeFactorUserDefined = (float)1.15;
            m_eFeFactorType = FeFactorTypes.CompactedFill;
            m_rFeFactorUserDefined = (float)1.15;
            // All four members start with Variable fixity.
            m_eFixityCodeTopSlab = FixityCodeTypes.Variable;
            m_eFixityCodeBottomSlab = FixityCodeTypes.Variable;
            m_eFixityCodeExteriorWall = FixityCodeTypes.Variable;
            m_eFixityCodeInteriorWall = FixityCodeTypes.Variable;
            m_bIndividualTopAndBottomSlabDesign = true;
            m_bIndividualInteriorAndExteriorWallDesign = true;
            // Backs the Obsolete nullable ConsiderHaunchesInAnalysis property. The field is
            // spelled differently from the property, so search for both spellings when tracing it.
            m_bConsiderHuanchesInAnalysis = true;
            m_bCheckStressesAtZeroFill = false;
            m_bIncludeInfluenceLinePrintout = false;
            // One_800th is the default criterion; m_rLiveLoadDeflectionCriteriaUserDefined is set
            // to 800 further down.
            m_eLiveLoadDeflectionCriteria = LiveLoadDeflectionCriteriaTypes.One_800th;
            // HL93 is the default truck. The special and overload wheel loads both start at 0, and
            // the overstress factor starts at 1.
            m_eTruckType = TruckTypes.HL93;
            m_rWheelLoadsForSpecialLoad = 0f;
            m_rWheelLoadsForOverloadTruck = 0f;
            m_rOverstressFactor = 1f;
            m_bIncludeLaneLoad = true;
            m_rLaneLoad = (float)0.64;
            m_iMaxNumberOfLanes = 1;
            m_bDesignMaxNumberOfLanes = true;
            m_bConsiderMilitaryLiveLoad = false;
            m_rDepthMeasuredFromTopOfSlab = 0f;
            m_bNeglectDepthsGreaterThan8FeetOrSpanLength = true;
            m_bUse2FeetOfSurcharge = true;
            m_rSurchargeDepth = 2F;
            m_rFWS = 0F;
            m_rAddUniformDeadLoad = 0F;
            // Each of the three concentrated loads is a distance and magnitude pair, and all six
            // values start at zero.
            m_rConcLoad1Distance = 0F;
            m_rConcLoad1Magnitude = 0F;
            m_rConcLoad2Distance = 0F;
            m_rConcLoad2Magnitude = 0F;
            m_rConcLoad3Distance = 0F;
            m_rConcLoad3Magnitude = 0F;
            // Equivalent fluid pressure starts with a maximum of 60 and a minimum of 30.
            m_rSoilEquivalentFluidPressureMax = 60F;
            m_rSoilEquivalentFluidPressureMin = 30F;
            m_bConsiderInternalWaterPressure = false; //v5.7.4 is not backwards compatible, but that's ok, since it was using a 
            //bool to represent water pressure direction, now I use enums, and that's backwards compatible
            m_eCornerBarCombination = CornerBarsCombinationsTypes.DontCombine;
            m_rLoadFactorStrengthIDC = (float)1.25;
            m_rLoadFactorStrengthIDW = (float)1.50;
            m_rLoadFactorStrengthIEH = (float)1.35;
            m_rLoadFactorStrengthIEV = (float)1.30;
            m_rLoadFactorStrengthILL = (float)1.75;
            m_rLoadFactorStrengthIIDC = (float)1.25;
            m_rLoadFactorStrengthIIDW = (float)1.50;
            m_rLoadFactorStrengthIIEH = (float)1.35;
            m_rLoadFactorStrengthIIEV = (float)1.30;
            m_rLoadFactorStrengthIILL = (float)1.35;
            m_rResistanceFactorShear = (float)0.90;
            m_rResistanceFactorMoment = 1f;
            m_bLoadAndResistanceFactorsAutomatic = true;
            // Each maximum/minimum pair brackets one load factor. For example, DC runs from 0.9 to
            // 1.25 and EH from 0.675 to 1.35, while WA only has a maximum of 1.
            m_rLoadFactorDCMaximum = (float)1.25;
            m_rLoadFactorDCMinimum = (float)0.9;
            m_rLoadFactorDWMaximum = (float)1.50;
            m_rLoadFactorDWMinimum = (float)0.65;
            m_rLoadFactorEVMaximum = (float)1.3;
            m_rLoadFactorEVMinimum = (float)0.9;
            m_rLoadFactorEHMaximum = (float)1.35;
            m_rLoadFactorEHMinimum = (float)0.675;
            m_rLoadFactorWAMaximum = (float)1;
            // Ductility, importance and non-earth redundancy modifiers are 1. The earth redundancy
            // modifier, set further down, is 1.05.
            m_rLoadModifierDuctility = (float)1;
            m_rLoadModifierRedundancy_nonEarth = (float)1;
            m_rLoadModifierImportance = (float)1;
            // P-M diagram factors differ by member: 0.85 for slabs, 0.80 for exterior walls and
            // 0.70 for interior walls. The CHBDC set below repeats the same three numbers.
            m_rPMDiagramSlabs = (float)0.85;
            m_rPMDiagramInteriorWalls = (float)0.70;
            m_rPMDiagramExteriorWalls = (float)0.80;
            m_rLoadFactorGamma = (float)1.3;
            m_rLoadFactorBetaD = (float)1.0;
            m_rLoadFactorBetaLGroupI = (float)1.67; // for HS20 and sliding footprints, use 1.35
            m_rLoadFactorBetaLGroupIB = (float)1.0;
            // A range of fill depths is off by default; the range fields below still get values (0
            // to 1.99 in steps of 0.5).
            m_bUseRangeOfFillDepths = false;
            m_rMaxFillDepth = (float)1.99;
            m_rMinFillDepth = (float)0.0;
            m_rFillDepthIncrement = (float)0.5;
            m_rBottomSlabFillDepth = (float)0.0;
            m_rTopSlabFillDepth = (float)0.0;
            m_rExteriorWallFillDepth = (float)0.0;
            m_rInteriorWallFillDepth = (float)0.0;
            m_oTruck = new CTruck();
            // Lane width 10 and lane separation 4, with traffic parallel by default.
            m_rLaneWidth = (float)10;
            m_rLaneSep = 4f;
            m_eTrafficDir = TrafficDirectionTypes.Parallel;
            m_bAutomaticallyAccountForSkewEffects = false;
            m_bIncludeImpactOnBottomSlab = true;
            m_bDisplayIntermediateResults = false;
            m_bDisplayVariableDepthResults = false;
            m_eLiveLoadDistributionLimit = LimitLLDistributionToCulvertLengthOptions.None;
            m_bLimitDistributionWidthToCulvertLengthFillLessThanTwoFeet = false;
            m_bLimitDistributionWidthToCulvertLengthFillGreaterThanTwoFeet = false;
            m_bUserDefinedLongitudinalSteel = false;
            m_rLiveLoadDeflectionCriteriaUserDefined = (float)800;
            m_rKFactor = (float)2.0;
            m_bCheckSlenderness = true;
            // Interior mesh defaults to no laps and exterior mesh to a center lap. Both use uneven
            // sheet counts and short-direction optimization.
            MeshType = MeshTypes.Electro;
            LapLocInt = LapLoc.NoLaps;
            SheetCountInt = SheetCount.Uneven;
            LapLocExt = LapLoc.Center;
            SheetCountExt = SheetCount.Uneven;
            MeshOptimization = MeshOptimization.ShortDirection;
            m_iAxleIncrementForMovingLoadAnalysis = (int)20;
            m_bIncludeShearSteel = false;
            m_bUseHaunchesInAnalysisModel = false;
            m_bAlwaysIncludeDistSteel = false;
            // Four shear steel zone lists, one per slab and cell position, start empty. ArrayList
            // stores entries as object, so code reading them must cast each entry.
            m_oShearSteelZonesTopSlabExteriorCells = new ArrayList();
            m_oShearSteelZonesTopSlabInteriorCells = new ArrayList();
            m_oShearSteelZonesBottomSlabExteriorCells = new ArrayList();
            m_oShearSteelZonesBottomSlabInteriorCells = new ArrayList();
            // Assigned to the field behind the Obsolete nullable CombineAxleOverlaps property.
            m_bCombineAxleOverlaps = true;  //v5.7.3
            m_rAsMaxUsedInVcCalcs = (float)2.0;
            m_bUseMaxMomentWithMaxShear = true;
            m_bAlwaysDistributeWheelLoad = false;
            m_bLeftNodeOnRollers = false;
            // Backs the Obsolete nullable ExtendCriticalSection property.
            m_bExtendCriticalSection = false;
            m_rConditionFactor = 1.0F;
            m_rSystemFactor = 1.0F;
            m_bIgnoreAxialThrust = false;
            m_rLoadModifierRedundancy_Earth = 1.05F;
            // The P-M phi factors start at 0.75 for compression and 0.9 for tension.
            m_rPMDiagramPhiFactorComp = 0.75F;
            m_rPMDiagramPhiFactorTens = 0.9F;
            m_eLongSteelCalcMethod = LongitudinalSteelCalcMethods.FollowSpec; //Not Backward compatible, backwards default uses iterative method
            m_bAlwaysCheckIterativeBetaMethod = false;
            m_bIncludeLLSurcharge = false;
            m_rTrackWidth = 8.5F;
            // Lateral pressure coefficients start at 1.0 for the maximum and 0.33 for the minimum.
            m_rLateralPressureCoefficientMax = 1.0F;
            m_rLateralPressureCoefficientMin = (float)0.33;
            m_bComputeLLSurchargeHt = false;
            m_bUseLRFDEq12_10_4_2_4a_1 = false;
            m_rNuMult = 1F;
            // Gamma factors 1 and 2 start at 1.6 and 1.1. m_rGammaFactor3 gets 0.75, but
            // GetGammaFactor3 reads Gamma3Type and GammaFactor3UserDefined, not this field.
            m_rGammaFactor1 = 1.6F;
            m_rGammaFactor2 = 1.1F;
            m_rGammaFactor3 = (float)0.75;
            // Fr factors start at 0.24, 0.37 and 0.20. Sand-lightweight and all-lightweight values
            // follow at 0.20 and 0.17.
            m_rFrFactor1 = (float)0.24;
            m_rFrFactor2 = (float)0.37;
            m_rFrFactor3 = (float)0.20;
            m_rSandLtWtFrFactor = (float)0.20;
            m_rAllLtWtFrFactor = (float)0.17;
            m_bIncludeBottomDistSteel = true;
            m_bUseLRFD5_14_5_3 = false;
            m_bIgnoreFatigue = false;
            // Both installation types start at B1, so HorizontalArchingFactorMax and
            // HorizontalArchingFactorMin come from Table_7_13. The user-defined horizontal minimum
            // 0.3 and maximum 0.5 are only read when the horizontal type is UserDefined.
            m_eInstallTypeVert = InstallationTypesBoxSection.B1;
            m_rInstallTypeVertUserDefined = 1.2f;
            m_eInstallTypeHorz = InstallationTypesBoxSection.B1;
            m_rInstallTypeHorzMinUserDefined = 0.3f;
            m_rInstallTypeHorzMaxUserDefined = 0.5f;
            
            // All six CHBDC fatigue factors start at 1.0.
            m_rLoadFactorLLFatigueCHBDC = (float)1.0;
            m_rLoadFactorWAFatigueCHBDC = (float)1.0;
            m_rLoadFactorDCFatigueCHBDC = (float)1.0;
            m_rLoadFactorDWFatigueCHBDC = (float)1.0;
            m_rLoadFactorEVFatigueCHBDC = (float)1.0; //only includes EV2
            m_rLoadFactorEHFatigueCHBDC = (float)1.0;
            // The CHBDC maximum/minimum pairs are separate from the LRFD pairs above. For example,
            // DC runs from 0.95 to 1.1 here versus 0.9 to 1.25 there.
            m_rLoadFactorDCMaximumCHBDC = (float)1.1;
            m_rLoadFactorDCMinimumCHBDC = (float)0.95;
            m_rLoadFactorDWMaximumCHBDC = (float)1.50;
            m_rLoadFactorDWMinimumCHBDC = (float)0.65;
            m_rLoadFactorEVMaximumCHBDC = (float)1.25;
            m_rLoadFactorEVMinimumCHBDC = (float)0.8;
            m_rLoadFactorEHMaximumCHBDC = (float)1.25;
            m_rLoadFactorEHMinimumCHBDC = (float)0.8;
            m_rLoadFactorWAMaximumCHBDC = (float)1.1;
            m_rLoadFactorLLMaximumCHBDC = (float)1.7;
            m_rLoadFactorEQCHBDC = (float)1;
            // CHBDC resistance factors are 0.9 for steel and 0.8 for concrete.
            m_rResistanceFactorSteelCHBDC = (float)0.9;
            m_rResistanceFactorConcreteCHBDC = (float)0.8;
            m_rPMDiagramSlabsCHBDC = (float)0.85;
            m_rPMDiagramInteriorWallsCHBDC = (float)0.7;
            m_rPMDiagramExteriorWallsCHBDC = (float)0.8;
            BridgeWidth = (float)30;
            Ecu = (float)0.003;
            m_eExposureTypeCHBDC = ExposureTypes.Aggressive;
            // Calls the MM_IN extension method on the float literal 0.25 and stores whatever it
            // returns.
            m_rMaxCrackWidthCHBDCUserDefined = 0.25f.MM_IN();
            // A new empty dictionary and a new ProjectInformation, so a fresh project has no
            // report section entries.
            ShowTxtReportSections = new Dictionary<string, bool>();
            ProjectInfo = new ProjectInformation();
            IncludeMinMinLoadCombination = false;
            IncludeAREMA1ACombination = false;
            LoadFactorGamma1A = 1.8f;
            LoadFactorEQ = 1f;
            //SEISMIC PREFERENCES
            groundInterface = SlipInterface.No_slip; //v5.6.0, 5.6.1 }
            groundShearModulus = 4000; //v5.6.0, 5.6.1 }
            peakGroundAccel = 0.3; //v5.6.0, 5.6.1 }
            SoilPoissons = 0.5; //v5.6.0, 5.6.1 }
            FFGSmethod = FreeFieldGroundStrainCalculationMethod.Calculated; //v5.6.0, 5.6.1 }
            FFGSuserdefined = 0; //v5.6.1 }
            LL_ParadigmShift = 2;//v5.6.1 }
            //DESIGN LIMITATIONS                                   //v5.6.0 
            Limits = new DesignLimits();
            //AdditionalEvalPoints
            AdditionalEvalPoints = new AnalysisPoints();//v5.6.0 }

        }

        #region PUBLIC PROPERTIES

        /// <summary>
        /// The constructor does not assign this property's backing field, so a new project keeps
        /// whatever value that field is declared with.
        /// </summary>
        public bool AlwaysCalculateDeflection
        {
            get { return m_bAlwaysCalculateDeflection; }
            set { m_bAlwaysCalculateDeflection = value; }
        }

        public float AddedThicknessForBottomSlab
        {
            get { return m_rAddedThicknessForBottomSlab; }
            set { m_rAddedThicknessForBottomSlab = value; }
        }

        public float AddedUniformDeadLoad
        {
            get { return m_rAddUniformDeadLoad; }
            set { m_rAddUniformDeadLoad = value; }
        }

        public AgencyType Agency
        {
            get { return m_eAgencyType; }
            set { m_eAgencyType = value; }
        }

        public float AggregateMaximumSize
        {
            get { return m_rAggregateMaximumSize; }
            set { m_rAggregateMaximumSize = value; }
        }

        public float AllLtWtFrFactor
        {
            get { return m_rAllLtWtFrFactor; }
            set { m_rAllLtWtFrFactor = value; }
        }

        public bool AlwaysCheckIterativeBetaMethod
        {
            get { return m_bAlwaysCheckIterativeBetaMethod; }
            set { m_bAlwaysCheckIterativeBetaMethod = value; }
        }

        public bool AlwaysDistributeWheelLoad
        {
            get { return m_bAlwaysDistributeWheelLoad; }
            set { m_bAlwaysDistributeWheelLoad = value; }
        }

        public bool AlwaysIncludeDistributionSteel
        {
            get { return m_bAlwaysIncludeDistSteel; }
            set { m_bAlwaysIncludeDistSteel = value; }   //v4.5
        }

        /// <summary>
        /// The constructor default is 2.0.
        /// </summary>
        public float AsMaxUsedInVcCalcs
        {
            get { return m_rAsMaxUsedInVcCalcs; }
            set { m_rAsMaxUsedInVcCalcs = value; }
        }

        public bool AutomaticallyAccountForSkewEffects
        {
            get { return m_bAutomaticallyAccountForSkewEffects; }
            set { m_bAutomaticallyAccountForSkewEffects = value; }
        }  //v4.5.4

        /// <summary>
        /// Accepts any int without a range check; the constructor default is 20.
        /// </summary>
        public int AxleIncrementForMovingLoadAnalysis
        {
            get { return m_iAxleIncrementForMovingLoadAnalysis; }
            set { m_iAxleIncrementForMovingLoadAnalysis = value; }
        }

        /// <summary>
        /// The private initializer sets m_oBarSchedule to a new CBarSchedule, so this getter
        /// returns an object unless null is assigned through the setter.
        /// </summary>
        public CBarSchedule BarSchedule
        {
            get { return m_oBarSchedule; }
            set { m_oBarSchedule = value; }
        }

        /// <summary>
        /// A plain field with no support-type check, unlike BottomHaunchX and BottomHaunchY.
        /// </summary>
        public float BottomHaunch
        {
            get { return m_rBottomHaunch; }
            set { m_rBottomHaunch = value; }
        }

        public float BottomHaunchX
        {
            get
            {
                // Returns 0 unless BottomSlabSupport is FullBottomSlab. The setter always stores
                // the value, so a value entered earlier reappears when support is set back to
                // FullBottomSlab.
                if (BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                    return m_rBottomHaunchX;
                else
                    return (float)0;
            }
            set { m_rBottomHaunchX = value; }
        }

        public float BottomHaunchY
        {
            get
            {
                // Same rule as BottomHaunchX. For example, a stored 6 reads as 0 under any other
                // support type and reads as 6 again once support is FullBottomSlab.
                if (BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                    return m_rBottomHaunchY;
                else
                    return (float)0;
            }
            set { m_rBottomHaunchY = value; }
        }

        public float BottomSlabFillDepth
        {
            get { return m_rBottomSlabFillDepth; }
            set { m_rBottomSlabFillDepth = value; }
        }

        /// <summary>
        /// Changing this changes what BottomHaunchX and BottomHaunchY return without touching their
        /// stored values.
        /// </summary>
        public BottomSlabSupportTypes BottomSlabSupport
        {
            get { return m_eBottomSlabSupport; }
            set { m_eBottomSlabSupport = value; }
        }

        public float BottomSlabThickness
        {
            get { return m_rBottomSlabThickness; }
            set { m_rBottomSlabThickness = value; }
        }

        public bool CheckSlenderness
        {
            get { return m_bCheckSlenderness; }
            set { m_bCheckSlenderness = value; }
        }

        public bool CheckStressesAtZeroFill
        {
            get { return m_bCheckStressesAtZeroFill; }
            set { m_bCheckStressesAtZeroFill = value; }
        }

        public float ClearHeight
        {
            get { return m_rClearHeight; }
            set { m_rClearHeight = value; }
        }

        public float ClearSpan
        {
            get { return m_rClearSpan; }
            set { m_rClearSpan = value; }
        }

        public string Client
        {
            get { return m_sClient; }
            set { m_sClient = value; }
        }
        /// <summary>
        /// Marked Obsolete with a message, so any use compiles with a warning naming
        /// LiveLoadDistributionCombinationMethods. The bool? type lets it hold null as well as true
        /// or false.
        /// </summary>
        [Obsolete("Moved to LiveLoadDistributionCombinationMethods enum, v4.7.0")]
        public bool? CombineAxleOverlaps
        {
            get { return m_bCombineAxleOverlaps; }
            set { m_bCombineAxleOverlaps = value; }
        }
        /// <summary>
        /// The constructor does not assign m_bCombineAxleOverlapsTransverse, unlike
        /// m_bCombineAxleOverlaps, which starts true.
        /// </summary>
        [Obsolete("Moved to LiveLoadDistributionCombinationMethods enum, v4.7.0")]
        public bool? CombineAxleOverlapsTransverse
        {
            get { return m_bCombineAxleOverlapsTransverse; }
            set { m_bCombineAxleOverlapsTransverse = value; }
        }

        public bool ComputeLLSurchargeHt
        {
            get { return m_bComputeLLSurchargeHt; }
            set { m_bComputeLLSurchargeHt = value; }
        }

        public float ConcentratedLoad1Distance
        {
            get { return m_rConcLoad1Distance; }
            set { m_rConcLoad1Distance = value; }
        }

        public float ConcentratedLoad1Magnitude
        {
            get { return m_rConcLoad1Magnitude; }
            set { m_rConcLoad1Magnitude = value; }
        }

        public float ConcentratedLoad2Distance
        {
            get { return m_rConcLoad2Distance; }
            set { m_rConcLoad2Distance = value; }
        }

        public float ConcentratedLoad2Magnitude
        {
            get { return m_rConcLoad2Magnitude; }
            set { m_rConcLoad2Magnitude = value; }
        }

        public float ConcentratedLoad3Distance
        {
            get { return m_rConcLoad3Distance; }
            set { m_rConcLoad3Distance = value; }
        }

        public float ConcentratedLoad3Magnitude
        {
            get { return m_rConcLoad3Magnitude; }
            set { m_rConcLoad3Magnitude = value; }
        }

        public ConcreteTypes ConcreteType
        {
            get { return m_eConcreteType; }
            set { m_eConcreteType = value; }
        }

        /// <summary>
        /// The constructor does not assign this property's field, unlike m_eConcreteType, which
        /// defaults to NormalWeight.
        /// </summary>
        public ConcreteTypes ConcreteTypeRemovableSlab
        {
            get { return m_eConcreteTypeRemovableSlab; }
            set { m_eConcreteTypeRemovableSlab = value; }
        }

        public float ConditionFactor
        {
            get { return m_rConditionFactor; }
            set { m_rConditionFactor = value; }
        }
        /// <summary>
        /// Obsolete; its backing field starts true in the constructor.
        /// </summary>
        [Obsolete("moved to FlexureCriticalSectionLocation and ShearCriticalSectionLocations, v5.7.0")]
        public bool? ConsiderHaunchesInAnalysis
        {
            get { return m_bConsiderHuanchesInAnalysis; }
            set { m_bConsiderHuanchesInAnalysis = value; }
        }
        /// <summary>
        /// Obsolete; IsThereInternalWater and IsThereExternalWater read WaterPressure, not this
        /// flag.
        /// </summary>
        [Obsolete("started using water direction enum")]
        public bool? ConsiderInternalWaterPressure
        {
            get { return m_bConsiderInternalWaterPressure; }
            set { m_bConsiderInternalWaterPressure = value; }
        }

        public bool ConsiderMilitaryLiveLoad
        {
            get { return m_bConsiderMilitaryLiveLoad; }
            set { m_bConsiderMilitaryLiveLoad = value; }
        }

        public CornerBarsCombinationsTypes CornerBarsCombination
        {
            get { return m_eCornerBarCombination; }
            set { m_eCornerBarCombination = value; }
        }

        public float CoverExteriorBottomSlab
        {
            get { return m_rCoverExteriorBottomSlab; }
            set { m_rCoverExteriorBottomSlab = value; }
        }

        public float CoverExteriorTopSlab
        {
            get { return m_rCoverExteriorTopSlab; }
            set { m_rCoverExteriorTopSlab = value; }
        }

        public float CoverExteriorWalls
        {
            get { return m_rCoverExteriorWalls; }
            set { m_rCoverExteriorWalls = value; }
        }

        public float CoverInterior
        {
            get { return m_rCoverInterior; }
            set { m_rCoverInterior = value; }
        }

        public float CoverInteriorBottom
        {
            get { return m_rCoverInteriorBot; }
            set { m_rCoverInteriorBot = value; }
        }

        public float CoverInteriorTop
        {
            get { return m_rCoverInteriorTop; }
            set { m_rCoverInteriorTop = value; }
        }

        public string CulvertName
        {
            get { return m_sCulvertName; }
            set { m_sCulvertName = value; }
        }

        public float CulvertSkewAngle
        {
            get { return m_rCulvertSkewAngle; }
            set { m_rCulvertSkewAngle = value; }
        }

        public CulvertTypes CulvertType
        {
            get { return m_eCulvertType; }
            set { m_eCulvertType = value; }
        }
        /// <summary>
        /// Marked Obsolete without a message, so uses compile with a plain warning.
        /// </summary>
        [Obsolete]
        public float DepthMeasuredFromTopOfSlab
        {
            get { return m_rDepthMeasuredFromTopOfSlab; }
            set { m_rDepthMeasuredFromTopOfSlab = value; }
        }

        public string Designer
        {
            get { return m_sDesigner; }
            set { m_sDesigner = value; }
        }

        public bool DesignMaxNumberOfLanes
        {
            get { return m_bDesignMaxNumberOfLanes; }
            set { m_bDesignMaxNumberOfLanes = value; }
        }

        public DesignMethodTypes DesignMethod
        {
            get { return m_eDesignMethod; }
            set { m_eDesignMethod = value; }
        }

        public bool DisplayIntermediateResults
        {
            get { return m_bDisplayIntermediateResults; }
            set { m_bDisplayIntermediateResults = value; }
        }

        public bool DisplayVariableDepthResults
        {
            get { return m_bDisplayVariableDepthResults; }
            set { m_bDisplayVariableDepthResults = value; }
        }

        public float ExposureFactor
        {
            get
            {
                float ef;
                // Read-only. It chooses by specification family first and by exposure type second,
                // so the same type gives values on different scales: Class2OrSevere gives 0.75
                // under LRFD but 130 otherwise.
                if (IsSpecificationLRFD())
                {
                    // Any type other than Class1OrModerate and Class2OrSevere falls through to the
                    // LRFD user-defined value.
                    if (m_eExposureFactorType == ExposureFactorTypes.Class1OrModerate)
                        ef = (float)1.0f;
                    else if (m_eExposureFactorType == ExposureFactorTypes.Class2OrSevere)
                        ef = (float)0.75f;
                    else
                        ef = m_rExposureFactorUserDefinedValueLRFD;
                }
                else
                {
                    // The non-LRFD branch reads its own user-defined field, so the LRFD and STND
                    // entries are kept apart and neither overwrites the other.
                    if (m_eExposureFactorType == ExposureFactorTypes.Class1OrModerate)
                        ef = (float)170.0f;
                    else if (m_eExposureFactorType == ExposureFactorTypes.Class2OrSevere)
                        ef = (float)130.0f;
                    else
                        ef = m_rExposureFactorUserDefinedValueSTND;
                }
                return ef;
            }
        }

        /// <summary>
        /// True for Interior or Both. Exterior and any other direction fall through to false.
        /// </summary>
        public bool IsThereInternalWater() //v5.7.3
        {
            if (WaterPressure == WaterPressureDirections.Both)
                return true;
            else if (WaterPressure == WaterPressureDirections.Interior)
                return true;
            return false;
        }
        /// <summary>
        /// True for Exterior or Both. Interior and any other direction fall through to false, so
        /// Both makes this method and IsThereInternalWater both true.
        /// </summary>
        public bool IsThereExternalWater() //v5.7.3
        {
            if (WaterPressure == WaterPressureDirections.Both)
                return true;
            else if (WaterPressure == WaterPressureDirections.Exterior)
                return true;
            return false;
        }

        public ExposureFactorTypes ExposureFactorType
        {
            get { return m_eExposureFactorType; }
            set { m_eExposureFactorType = value; }
        }

        public float ExposureFactorUserDefinedValueLRFD
        {
            get { return m_rExposureFactorUserDefinedValueLRFD; }
            set { m_rExposureFactorUserDefinedValueLRFD = value; }
        }

        public float ExposureFactorUserDefinedValueSTND
        {
            get { return m_rExposureFactorUserDefinedValueSTND; }
            set { m_rExposureFactorUserDefinedValueSTND = value; }
        }
        /// <summary>
        /// Obsolete; its backing field starts false in the constructor.
        /// </summary>
        [Obsolete("moved to FlexureCriticalSectionLocation and ShearCriticalSectionLocations, v5.7.0")]
        public bool? ExtendCriticalSection
        {
            get { return m_bExtendCriticalSection; }
            set { m_bExtendCriticalSection = value; }
        }

        public float ExteriorWallFillDepth
        {
            get { return m_rExteriorWallFillDepth; }
            set { m_rExteriorWallFillDepth = value; }
        }

        public float ExteriorWallThickness
        {
            get { return m_rExteriorWallThickness; }
            set { m_rExteriorWallThickness = value; }
        }

        public float FeFactor
        {
            get
            {
                float fe;
                // Read-only. CompactedFill gives 1.15 and UncompactedFill gives 1.40; any other
                // type returns FeFactorUserDefined.
                if (m_eFeFactorType == FeFactorTypes.CompactedFill)
                    fe = (float)1.15;
                else if (m_eFeFactorType == FeFactorTypes.UncompactedFill)
                    fe = (float)1.40;
                else
                    fe = m_rFeFactorUserDefined;
                return fe;
            }
        }

        /// <summary>
        /// Setting the type does not clear FeFactorUserDefined. The stored user value is read only
        /// when the type is neither compacted nor uncompacted.
        /// </summary>
        public FeFactorTypes FeFactorType
        {
            get { return m_eFeFactorType; }
            set { m_eFeFactorType = value; }
        }

        public float FeFactorUserDefined
        {
            get { return m_rFeFactorUserDefined; }
            set { m_rFeFactorUserDefined = value; }
        }

        public string FileName
        {
            get { return m_sFileName; }
            set { m_sFileName = value; }
        }

        public string FilePath
        {
            get { return m_sFilePath; }
            set { m_sFilePath = value; }
        }

        /// <summary>
        /// No validation on set; the constructor default is 1.99.
        /// </summary>
        public float FillDepth
        {
            get { return m_rFillDepth; }
            set { m_rFillDepth = value; }
        }

        /// <summary>
        /// No check for zero or negative values; the constructor default is 0.5.
        /// </summary>
        public float FillDepthIncrement
        {
            get { return m_rFillDepthIncrement; }
            set { m_rFillDepthIncrement = value; }
        }

        public FixityCodeTypes FixityCodeBottomSlab
        {
            get { return m_eFixityCodeBottomSlab; }
            set { m_eFixityCodeBottomSlab = value; }
        }

        public FixityCodeTypes FixityCodeExteriorWall
        {
            get { return m_eFixityCodeExteriorWall; }
            set { m_eFixityCodeExteriorWall = value; }
        }

        public FixityCodeTypes FixityCodeInteriorWall
        {
            get { return m_eFixityCodeInteriorWall; }
            set { m_eFixityCodeInteriorWall = value; }
        }

        public FixityCodeTypes FixityCodeTopSlab
        {
            get { return m_eFixityCodeTopSlab; }
            set { m_eFixityCodeTopSlab = value; }
        }

        public float FrFactor1
        {
            get { return m_rFrFactor1; }
            set { m_rFrFactor1 = value; }
        }

        public float FrFactor2
        {
            get { return m_rFrFactor2; }
            set { m_rFrFactor2 = value; }
        }

        public float FrFactor3
        {
            get { return m_rFrFactor3; }
            set { m_rFrFactor3 = value; }
        }

        /// <summary>
        /// Exposes m_rFWS under a spelled-out name; the default is 0.
        /// </summary>
        public float FutureWearingSurface
        {
            get { return m_rFWS; }
            set { m_rFWS = value; }
        }

        public float GammaFactor1
        {
            get { return m_rGammaFactor1; }
            set { m_rGammaFactor1 = value; }
        }

        public float GammaFactor2
        {
            get { return m_rGammaFactor2; }
            set { m_rGammaFactor2 = value; }
        }
        /// <summary>
        /// Obsolete. It reads m_rGammaFactor3, which defaults to 0.75, but GetGammaFactor3 and
        /// GetGammaFactor3String never read that field.
        /// </summary>
        [Obsolete]
        public float? GammaFactor3 //v5.5.0
        {
            get { return m_rGammaFactor3; }
            set { m_rGammaFactor3 = value; }
        }

        public double GetGammaFactor3()
        {
            // Maps Gamma3Type to a fixed factor and falls back to GammaFactor3UserDefined for any
            // unlisted type. For example, ASTM_A706_Grade80 gives 0.80, while ASTM_A615_Grade60
            // and ASTM_A1035_Grade100 both give 0.67.
            if (Gamma3Type == Gamma3Types.ASTM_A615_Grade60)
                return 0.67d;
            else if (Gamma3Type == Gamma3Types.ASTM_A615_Grade75)
                return 0.75d;
            else if (Gamma3Type == Gamma3Types.ASTM_A615_Grade80)
                return 0.76d;
            else if (Gamma3Type == Gamma3Types.ASTM_A706_Grade60)
                return 0.75d;
            else if (Gamma3Type == Gamma3Types.ASTM_A706_Grade80)
                return 0.80d;
            else if (Gamma3Type == Gamma3Types.ASTM_A1035_Grade100)
                return 0.67d;
            else
                return GammaFactor3UserDefined;
        }

        /// <summary>
        /// Same six cases as the instance method. A static method has no instance, so it cannot
        /// read GammaFactor3UserDefined, and any unlisted type returns 0.67 instead.
        /// </summary>
        public static double GetGammaFactor3(Gamma3Types gamma3)
        {
            if (gamma3 == Gamma3Types.ASTM_A615_Grade60)
                return 0.67d;
            else if (gamma3 == Gamma3Types.ASTM_A615_Grade75)
                return 0.75d;
            else if (gamma3 == Gamma3Types.ASTM_A615_Grade80)
                return 0.76d;
            else if (gamma3 == Gamma3Types.ASTM_A706_Grade60)
                return 0.75d;
            else if (gamma3 == Gamma3Types.ASTM_A706_Grade80)
                return 0.80d;
            else if (gamma3 == Gamma3Types.ASTM_A1035_Grade100)
                return 0.67d;
            else
                return 0.67d;
        }
        /// <summary>
        /// Text label for the same six cases, falling back to "user defined". This matches the
        /// instance method's fallback, so the three methods must list the same types when one of
        /// them changes.
        /// </summary>
        public string GetGammaFactor3String()
        {
            if (Gamma3Type == Gamma3Types.ASTM_A615_Grade60)
                return "ASTM A615, Grade 60";
            else if (Gamma3Type == Gamma3Types.ASTM_A615_Grade75)
                return "ASTM A615, Grade 75";
            else if (Gamma3Type == Gamma3Types.ASTM_A615_Grade80)
                return "ASTM A615, Grade 80";
            else if (Gamma3Type == Gamma3Types.ASTM_A706_Grade60)
                return "ASTM A706, Grade 60";
            else if (Gamma3Type == Gamma3Types.ASTM_A706_Grade80)
                return "ASTM A706, Grade 80";
            else if (Gamma3Type == Gamma3Types.ASTM_A1035_Grade100)
                return "ASTM A1035, Grade 100";
            else
                return "user defined";
        }

        public double HorizontalArchingFactorMax
        {
            get
            {
                double arching;
                // UserDefined returns the stored horizontal maximum, 0.5 by default. Any other
                // type calls Table_7_13, imported by the using static of CHBDC_CSA_S6_06, and
                // keeps only its third output. The float values are widened to double on return.
                if (m_eInstallTypeHorz == InstallationTypesBoxSection.UserDefined)
                {
                    arching = m_rInstallTypeHorzMaxUserDefined;
                }
                else
                {
                    // The first two outputs are discarded; only the third, received into arching,
                    // is returned.
                    Table_7_13(m_eInstallTypeHorz, out double Fv_max, out double Fv_min, out arching);
                }
                return arching;
            }
        }
        public double HorizontalArchingFactorMin
        {
            get
            {
                double arching;
                // Mirrors the maximum getter. UserDefined returns the stored minimum, 0.3 by
                // default.
                if (m_eInstallTypeHorz == InstallationTypesBoxSection.UserDefined)
                {
                    arching = m_rInstallTypeHorzMinUserDefined;
                }
                else
                {
                    // Keeps the second Table_7_13 output rather than the third. Outputs are
                    // matched by position, so the out variable names in the two calls do not tell
                    // which output is which.
                    Table_7_13(m_eInstallTypeHorz, out double Fv_max, out arching, out double Fh_max);
                }
                return arching;
            }
        }

        #endregion
        
        #region PRIVATE VARIABLES

        /// <summary>
        /// Initialized to 1 here, and the constructor assigns 1 again.
        /// </summary>
        private int m_iNoBoxes = 1;
        /// <summary>
        /// Gives BarSchedule an object from construction onward.
        /// </summary>
        private CBarSchedule m_oBarSchedule = new CBarSchedule();

        #endregion
    }
	
}

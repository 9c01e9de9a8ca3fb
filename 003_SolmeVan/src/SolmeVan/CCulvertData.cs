/*
 * Holds every input of one box culvert job and moves it to and from disk in two formats. WriteFile
 * and one branch of ReadFromFile use BinaryFormatter on the whole object, while WriteData and
 * ReadData stream a fixed field order headed by a version number. ReadFromFile picks the branch by
 * testing whether the file's first double is NaN. Older data is brought forward in layers:
 * version-gated blocks in ReadData, then ConvertToNewVersion, then the two deserialization hooks,
 * then final adjustments in ReadFromFile. Computed getters turn enum choices into numbers, and
 * ConvertToProject copies same-named public members into a CulvertProject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using System.Windows.Forms;
using SolmeVan.Culvert_Loads;
using Renledex;
using Renledex.DesignCodes;
using Renledex.Foundation;
using Renledex.Reinforcement;
using Renledex.Reinforcement.Mesh;
using Evvivex;

namespace SolmeVan
{
    /// <summary>
    /// [Serializable] lets BinaryFormatter store every instance field, private ones included, under
    /// its field name. Renaming, retyping or deleting a field therefore changes what files saved by
    /// WriteFile can restore. The obsolete fields below still receive values from such files, and
    /// OnDeserialized_Method converts them after loading. Field initializers do not run during
    /// BinaryFormatter deserialization, so OnDeserializing_Method assigns the defaults that a
    /// stream may not contain.
    /// </summary>
    [Serializable]
    public class CCulvertData
    {
        #region [ PRIVATE DATA MEMBERS ]

        /// <summary>
        /// Full path of the file last loaded; ReadFromFile sets it to exactly the path it was
        /// given.
        /// </summary>
        private string m_sFilePath = "";
        /// <summary>
        /// Holds only the last backslash-separated segment of the loaded path, which ReadFromFile
        /// sets. ToString passes it to File.Exists, and a bare name like this is resolved against
        /// the current directory, not against FilePath.
        /// </summary>
        private string m_sFileName = "";

        /// <summary>
        /// WriteData never writes this dictionary or the other public fields such as
        /// ControlingCases, Trucks, ReinforcementLib, Wall, StripFooting, the CHBDC factors and the
        /// mesh options other than MeshType. Only the BinaryFormatter path of WriteFile saves them.
        /// A culvert read through ReadData starts from the field initializers for these members,
        /// and ReadFromFile afterwards supplies Wall and StripFooting when they are null.
        /// </summary>
        public Dictionary<string, bool> ShowTxtReportSections = new Dictionary<string, bool>();

        public List<ControllingCase> ControlingCases = new List<ControllingCase>();
        public int[] legh = new int[2];
        public int[] legv = new int[2];
        /// <summary>
        /// Legacy library whose ReinforcementType and SpecType are strings such as "REBAR" and
        /// "US". After every load, ReadFromFile replaces it with a library built from
        /// ReinforcementLib. Anything set only on this object and not mirrored in ReinforcementLib
        /// is therefore lost on the next load, even though WriteFile saves it.
        /// </summary>
        public ReinforcementLibrary Reinforcement = new ReinforcementLibrary();
        /// <summary>
        /// Enum-based library holding ReinType and ReinSpec, and the one ReadFromFile rebuilds
        /// Reinforcement from. A deserialized stream that lacks it gets one derived from the legacy
        /// strings. ConvertToNewVersion also sets its type and spec from m_eReinforcementType and
        /// m_eUnits on every streamed load.
        /// </summary>
        public Renledex.Reinforcement.ReinforcementLibrary ReinforcementLib = new Renledex.Reinforcement.ReinforcementLibrary();
        /// <summary>
        /// Vehicle library. ConvertToNewVersion registers the legacy m_oTruck here at the end of
        /// every ReadData. For files below version 3, ReadFromFile then stamps every bar mark with
        /// the key of the first analysis truck, which depends on that registration having already
        /// happened.
        /// </summary>
        public TruckLibrary Trucks = new TruckLibrary();
        public bool wallManualFlexure = false;
        public bool wallManualST = false;
        /// <summary>
        /// Bar marks in schedule order. ReadData clears the schedule before refilling it, so a
        /// reused instance keeps no marks from an earlier read. WriteData writes the count followed
        /// by each mark. For mesh reinforcement, ReadData may remap each mark's Size according to
        /// the stored file version.
        /// </summary>
        private CBarSchedule m_oBarSchedule = new CBarSchedule();

        public double BaseReinfArea;
        public string BottomSlabTruck;
        public string TopSlabTruck;
        public string ExteriorWallTruck;
        public string InteriorWallTruck;
        public float BridgeWidth = 30f;
        public CulvertDesignTypes CulvertDesignType;
        public bool DistributeMinReinfPerFace;
        public bool DistributionSlab;
        public float Ecu = 0.003f;
        public bool IncludeWallHinges;
        public string liveloadLocation;
        public string vehicleLocation;
        /// <summary>
        /// ConvertToNewVersion sets this back to 2.0 on every ReadData load, so any other value is
        /// kept only through the BinaryFormatter path.
        /// </summary>
        public double LL_ParadigmShift = 2.0;
        public double Mdim_1factor;
        public double Mdim_2factor;
        public bool OverlappingAxles;
        public ProjectInformation ProjectInfo = new ProjectInformation();
        public StripFooting StripFooting;
        public bool UseIndivMemberThicknessForMinSteel;
        public string VersionNumber;
        public RetainingWall Wall;
        public FoundationModels FoundationModel;
        public double SubgradeModulus;

        //Project Information
        private string m_sProjectName = "[New Job]";
        private string m_sTask = "";
        private string m_sClient = "";
        private string m_sJobNo = "";
        private string m_sDesigner = "";

        //Program Options
        private SpecificationTypes m_eSpecification = SpecificationTypes.LRFD6thEdition;
        private UnitTypes m_eUnits = UnitTypes.US;
        private DesignMethodTypes m_eDesignMethod = DesignMethodTypes.LoadFactor;
        private CulvertTypes m_eCulvertType = CulvertTypes.Precast;
        private ProgramOperationTypes m_eProgramOperation = ProgramOperationTypes.DesignMode;

        public bool LastRunOfMultipleFillDepths = false;

        private AgencyType m_eAgencyType = AgencyType.Normal;
        /// <summary>
        /// In the streamed layout this value comes after the bar schedule. ReadData needs it to
        /// decide whether to remap mesh sizes, so the remap sits after this value is read rather
        /// than beside the bar schedule read. ConvertToNewVersion also turns it into the types of
        /// both reinforcement libraries.
        /// </summary>
        private ReinforcementTypes m_eReinforcementType = ReinforcementTypes.Rebar;

        //Geometry and configuration
        private string m_sCulvertName = "BoxCulvert";
        /// <summary>
        /// Box count. Width adds NumberOfBoxes clear spans and NumberOfBoxes − 1 interior walls,
        /// and NumberOfWalls returns NumberOfBoxes + 1. One box therefore gives two walls and no
        /// interior wall in the width. Zero boxes would make Width subtract one interior wall
        /// thickness.
        /// </summary>
        private int m_iNoBoxes = 1;
        /// <summary>
        /// ClearSpan, ClearHeight and Length are multiplied by 12 wherever they meet a thickness or
        /// haunch size: in Width, Height, TotalLength and the wall-joint calculations. Thicknesses
        /// and haunch legs are added as they are. The two groups are therefore held in units that
        /// differ by a factor of 12, and new arithmetic mixing them has to apply the same factor.
        /// </summary>
        private float m_rClearSpan = 16.0f;
        private float m_rClearHeight = 8.0f;
        private float m_rFillDepth = 1.99f;
        private float m_rLength = 12.0f;
        private float m_rOptionalMinTopSlab = 0.0f;
        private float m_rOptionalMinBottomSlab = 0.0f;
        private float m_rOptionalMinExteriorWall = 0.0f;
        private float m_rOptionalMinInteriorWall = 0.0f;
        private float m_rAddedThicknessForBottomSlab = 0.0f;
        /// <summary>
        /// Single haunch size per slab from the streamed layout. ReadData reads it, and
        /// ConvertToNewVersion copies it into both the X and the Y field of the same haunch, so
        /// after a ReadData load every haunch has equal legs. WriteData writes only this single
        /// value, never the X/Y pair.
        /// </summary>
        private float m_rTopHaunch;
        private float m_rBottomHaunch;
        /// <summary>
        /// Separate horizontal and vertical haunch legs. WallJointLocationValue and
        /// WallJointElevation subtract or add the Y legs around the clear wall height. The bottom
        /// pair is read through properties that report zero unless the bottom slab is full.
        /// </summary>
        private float m_rTopHaunchX = 0.0f;
        private float m_rTopHaunchY = 0.0f;
        private float m_rBottomHaunchX = 0.0f;
        private float m_rBottomHaunchY = 0.0f;
        private float m_rCulvertSkewAngle = 0.0f;
        /// <summary>
        /// End angles where 90 means a square end. TotalLength turns each end's departure from 90
        /// degrees into extra length, so the defaults add nothing. Angles the same distance either
        /// side of 90 add the same length because the absolute value is taken.
        /// </summary>
        private float m_rLeftEndSkewAngle = 90.0f;
        private float m_rRightEndSkewAngle = 90.0f;
        private BottomSlabSupportTypes m_eBottomSlabSupport = BottomSlabSupportTypes.FullBottomSlab;

        // Material Properties
        private float m_rTopSlabThickness = 0.0f;
        private float m_rBottomSlabThickness = 0.0f;
        private float m_rExteriorWallThickness = 0.0f;
        private float m_rInteriorWallThickness = 0.0f;
        /// <summary>
        /// Single concrete strength, density and elasticity from the streamed layout. WriteData
        /// writes these, not the _Top and _Bot fields. ConvertToNewVersion copies each into both
        /// _Top and _Bot, so a WriteData/ReadData round trip leaves top and bottom concrete
        /// identical.
        /// </summary>
        private float m_rConcreteStrength;
        public float m_rConcreteDensity;
        public float m_rConcreteElasticity;
        public float ConcreteStrength_Bot = 4.0f;       //[KSI]
        public float ConcreteDensity_Bot = 0.15f;       //[KCF]
        public float ConcreteElasticity_Bot = 4135f;
        public float ConcreteStrength_Top = 4.0f;       //[KSI]
        public float ConcreteDensity_Top = 0.15f;       //[KCF]
        public float ConcreteElasticity_Top = 4135f;
        private ConcreteTypes m_eConcreteType = ConcreteTypes.NormalWeight;
        private ConcreteTypes m_eConcreteTypeRemovableSlab;
        private float m_rAggregateMaximumSize = 0.75f;

        /// <summary>
        /// Two exterior walls plus one wall between each pair of adjacent boxes: 1 box gives 2
        /// walls, 3 boxes give 4.
        /// </summary>
        public int NumberOfWalls() { return NumberOfBoxes + 1; }
        /// <summary>
        /// True for the five LRFD members listed and false for every other SpecificationTypes
        /// value, including CSA_S6_06. An LRFD member added to the enum but not to this list would
        /// make ExposureFactor and SlopeFactor return their non-LRFD constants for it.
        /// </summary>
        public bool IsSpecificationLRFD()
        {
            if (Specification == SpecificationTypes.LRFD) return true;
            else if (Specification == SpecificationTypes.LRFD6thEdition) return true;
            else if (Specification == SpecificationTypes.LRFD2013Interims) return true;
            else if (Specification == SpecificationTypes.LRFD7thEdition) return true;
            else if (Specification == SpecificationTypes.LRFD8thEdition) return true;
            
            return false;
        }
        /// <summary>
        /// True only for CSA_S6_06. No single value makes both this and IsSpecificationLRFD true,
        /// so code that branches on both can treat them as exclusive.
        /// </summary>
        public bool IsSpecificationCHBDC()
        {if (Specification == SpecificationTypes.CSA_S6_06) return true;
            return false;}

        private float m_rSteelYield = 60.0f;            //[KSI]
        private float m_rSteelAllowStress = 24.0f;      //[KSI] per LRFD
        private float m_rSteelElasticity = 29000f;      //[KSI]                                    
        private float m_rSoilDensity = 0.12f;           //[KCF]

        //Soil Properties       
        private float m_rCoverExteriorTopSlab = 2.0f;
        private float m_rCoverExteriorBottomSlab = 1.0f;
        private float m_rCoverExteriorWalls = 1.0f;     
        /// <summary>
        /// Single interior cover. Files at version 2.13 or below hold no separate top value, so
        /// ReadData copies this into CoverInteriorTop. CoverInteriorBot is read only from files
        /// above 2.02 and otherwise keeps its initializer.
        /// </summary>
        private float m_rCoverInterior = 1.0f;
        private float m_rCoverInteriorTop = 1.0f;
        private float m_rCoverInteriorBot = 1.0f;

        //Factors
        private ExposureFactorTypes m_eExposureFactorType = ExposureFactorTypes.Class1OrModerate;
        private float m_rExposureFactorUserDefinedValueLRFD = 1.0f;
        private float m_rExposureFactorUserDefinedValueSTND = 170.0f;
        private float m_rShearSteelYield = 60.0f;       //[KSI]
        private float m_rReinforcingDiameter = 1.0f;    //eg. distance from center of rebar in even number of layers * Sqrt(2)
        /// <summary>
        /// SlopeFactor reads this. Only a member other than Granular and Other uses
        /// m_rSlopeFactorUserDefined, and that one user value serves both LRFD and non-LRFD
        /// specifications.
        /// </summary>
        private SlopeFactorTypes m_eSlopeFactorType = SlopeFactorTypes.Granular;
        private float m_rSlopeFactorUserDefined = 1.15f;
        /// <summary>
        /// FeFactor maps CompactedFill and UncompactedFill to constants whatever the specification;
        /// any other member uses m_rFeFactorUserDefined. That field's initializer equals the
        /// compacted constant, so switching to the user option starts from the same number.
        /// </summary>
        private FeFactorTypes m_eFeFactorType = FeFactorTypes.CompactedFill;
        private float m_rFeFactorUserDefined = 1.15f;
        
        //Analysis Methods
        private FixityCodeTypes m_eFixityCodeTopSlab = FixityCodeTypes.Variable;
        private FixityCodeTypes m_eFixityCodeBottomSlab = FixityCodeTypes.Variable;
        private FixityCodeTypes m_eFixityCodeExteriorWall = FixityCodeTypes.Variable;
        private FixityCodeTypes m_eFixityCodeInteriorWall = FixityCodeTypes.Variable;
        private bool m_bIndividualTopAndBottomSlabDesign = true;
        private bool m_bIndividualInteriorAndExteriorWallDesign = true;
        private bool m_bConsiderHuanchesInAnalysis = true;
        private bool m_bCheckStressesAtZeroFill = false;
        private bool m_bIncludeInfluenceLinePrintout = false;
        /// <summary>
        /// LiveLoadDeflectionCriteria resolves this type to 800, 1000 or the user-defined value;
        /// only the type and the user value are stored, never the result.
        /// </summary>
        private LiveLoadDeflectionCriteriaTypes m_eLiveLoadDeflectionCriteria = LiveLoadDeflectionCriteriaTypes.One_800th;

        //Live load
        private TruckTypes m_eTruckType = TruckTypes.HL93;
        private float m_rWheelLoadsForSpecialLoad = 0.0f;       //[KSI]
        private float m_rWheelLoadsForOverloadTruck = 0.0f;     //[KSI]
        private float m_rOverstressFactor = 1.0f;               //For LRFD, this value is unitless, typically 1.0 or 1.3.  STD = 1.0
        private bool m_bIncludeLaneLoad = true;
        private float m_rLaneLoad = 0.640f;                     //[KLF] Default Value        
        private int m_iMaxNumberOfLanes = 1;
        private bool m_bDesignMaxNumberOfLanes = true;
        private bool m_bConsiderMilitaryLiveLoad = false;
        private TrafficDirectionTypes m_eTrafficDir = TrafficDirectionTypes.Parallel;
        private bool m_bAlwaysDistributeWheelLoad = false;
        /// <summary>
        /// Legacy live-load choices that ConvertToNewVersion copies onto m_oTruck after each
        /// ReadData: the Strength II flag, the MPF override and the DLA override. Only the streamed
        /// layout stores them. m_bUseStrengthII sits in the block read above version 1, and the
        /// overrides sit in the block read above 2.11.
        /// </summary>
        private bool m_bUseStrengthII;
        private bool m_bOverrideMPF;
        private float m_rUserDefinedMPF;
        private bool m_bOverrideDLA;
        private float m_rUserDefinedDLA;
        /// <summary>
        /// Enums that replace the obsolete nullable booleans. OnDeserialized_Method derives them
        /// from those booleans when both are non-null. WriteData goes the other way and writes
        /// booleans computed from these enums whenever the old fields are null.
        /// </summary>
        private LimitLLDistributionToCulvertLengthOptions m_eLiveLoadDistributionLimit;
        private LiveLoadDistributionCombinationMethods m_eLongitudinalAxleDistribution;
        private LiveLoadDistributionCombinationMethods m_eTransverseAxleDistribution;

        //Depths
        [Obsolete()] private float m_rDepthMeasuredFromTopOfSlab = 0.0f;
        private bool m_bNeglectDepthsGreaterThan8FeetOrSpanLength = true;
        /// <summary>
        /// For old files the flag and the depth are linked. When the stored version is 1.8 or
        /// below, ReadData sets the depth to 2 or 0 from this flag and then forces the flag true.
        /// Files at 2.09 or below also end with the flag true.
        /// </summary>
        private bool m_bUse2FeetOfSurcharge = true;
        private float m_rSurchargeDepth = 2.0f;

        //Dead Loads
        private float m_rFWS = 0.0f;
        public float AddedUniformDeadLoad { get { return m_rAddUniformDeadLoad; } set { m_rAddUniformDeadLoad = value; } }
        private float m_rAddUniformDeadLoad = 0.0f;
        private float m_rConcLoad1Distance = 0.0f;
        private float m_rConcLoad1Magnitude = 0.0f;
        private float m_rConcLoad2Distance = 0.0f;
        private float m_rConcLoad2Magnitude = 0.0f;
        private float m_rConcLoad3Distance = 0.0f;
        private float m_rConcLoad3Magnitude = 0.0f;
        private float m_rSoilEquivalentFluidPressureMax = 60.0f;
        private float m_rSoilEquivalentFluidPressureMin = 30.0f;
        private bool m_bConsiderInternalWaterPressure = false;
        private CornerBarsCombinationsTypes m_eCornerBarCombination = CornerBarsCombinationsTypes.DontCombine;        
        
        //Load & Resistance factors
        private float m_rLoadFactorStrengthIDC = 1.25f;
        private float m_rLoadFactorStrengthIDW = 1.50f;
        private float m_rLoadFactorStrengthIEH = 1.35f;
        private float m_rLoadFactorStrengthIEV = 1.30f;
        private float m_rLoadFactorStrengthILL = 1.75f;
        private float m_rLoadFactorStrengthIIDC = 1.25f;
        private float m_rLoadFactorStrengthIIDW = 1.50f;
        private float m_rLoadFactorStrengthIIEH = 1.35f;
        private float m_rLoadFactorStrengthIIEV = 1.30f;
        private float m_rLoadFactorStrengthIILL = 1.35f;
        private float m_rResistanceFactorShear = 0.9f;
        private float m_rResistanceFactorMoment = 1.0f;
        private bool m_bLoadAndResistanceFactorsAutomatic = true;

        //4.0 version - LRFD 5 factors
        private float m_rLoadFactorDCMaximum = 1.25f;
        private float m_rLoadFactorDCMinimum = 0.90f;
        private float m_rLoadFactorDWMaximum = 1.50f;
        private float m_rLoadFactorDWMinimum = 0.65f;
        private float m_rLoadFactorEVMaximum = 1.30f;
        private float m_rLoadFactorEVMinimum = 0.90f;        
        private float m_rLoadFactorEHMaximum = 1.35f;
        private float m_rLoadFactorEHMinimum = 0.675f; 
        private float m_rLoadFactorWAMaximum = 1.0f;
        private float m_rLoadModifierDuctility = 1.0f;
        private float m_rLoadModifierRedundancy_nonEarth = 1.0f;
        private float m_rLoadModifierImportance = 1.0f;
        private float m_rPMDiagramSlabs = 0.85f;
        private float m_rPMDiagramInteriorWalls = 0.7f;
        private float m_rPMDiagramExteriorWalls = 0.8f;
        private float m_rLoadFactorGamma = 1.3f;
        private float m_rLoadFactorBetaD = 1.0f;
        private float m_rLoadFactorBetaLGroupI = 1.67f;
        private float m_rLoadFactorBetaLGroupIB = 1.0f;

        //Multiple Depths
        private bool m_bUseRangeOfFillDepths = false;
        private float m_rMaxFillDepth = 1.99f;
        private float m_rMinFillDepth = 0.0f;
        private float m_rFillDepthIncrement = 0.50f;
        private float m_rBottomSlabFillDepth = 0.0f;
        private float m_rTopSlabFillDepth = 0.0f;
        private float m_rExteriorWallFillDepth = 0.0f;
        private float m_rInteriorWallFillDepth = 0.0f;

        //Truck
        private CTruck m_oTruck = new CTruck();

        //v3.9 HL-93 Lane Params
        private float m_rLaneWidth = 10.0f;
        private float m_rLaneSep = 4.0f;

        //v4.0 Other Analysis Parameters
        private bool m_bAutomaticallyAccountForSkewEffects = false;
        private bool m_bIncludeImpactOnBottomSlab = true;
        private bool m_bDisplayIntermediateResults = false;
        private bool m_bDisplayVariableDepthResults = false;
        //CHANGED BACK TO NULLABLE FOR BACKWARDS COMPATABILITY
        [Obsolete("Moved to LimitLLDistributionToCulvertLengthOptions enum, v4.7.0")] private bool? m_bLimitDistributionWidthToCulvertLengthFillLessThanTwoFeet = false;
        [Obsolete("Moved to LimitLLDistributionToCulvertLengthOptions enum, v4.7.0")] private bool? m_bLimitDistributionWidthToCulvertLengthFillGreaterThanTwoFeet = false;

        private bool m_bUserDefinedLongitudinalSteel = false;
        private float m_rLiveLoadDeflectionCriteriaUserDefined = 800.0f;
        private float m_rKFactor = 2.0f;
        private bool m_bCheckSlenderness = true;
        
        //Mesh Params
        public MeshTypes MeshType = MeshTypes.Andrews;
        public LapLoc LapLocInt = LapLoc.LapIntAndExt;
        public SheetCount SheetCountInt = SheetCount.Regular;
        public LapLoc LapLocExt = LapLoc.LapExtOnly;
        public SheetCount SheetCountExt = SheetCount.Regular;
        public MeshOptimization MeshOptimization = MeshOptimization.None;
        [Obsolete("Moved to LapLocInt enum, v4.0")]
        public bool noIntLaps;

        private int m_iAxleIncrementForMovingLoadAnalysis = 20;
        private bool m_bIncludeShearSteel = false;
        private bool m_bUseHaunchesInAnalysisModel = false;
        private bool m_bUseHaunchesInShearMomEqns;
        private bool m_HaunchesInWalls;
        private bool m_bAlwaysIncludeDistSteel = false;
        private bool m_bAlwaysCalculateDeflection;

        /// <summary>
        /// Each list holds SHEARSTEELZONE items. WriteData casts every element to that type, so any
        /// other object in a list makes it throw InvalidCastException. Each zone is streamed as
        /// four doubles in the order Area, EndDistance, Length, StartDistance, and ReadData
        /// consumes them in that order.
        /// </summary>
        private ArrayList m_oShearSteelZonesTopSlabExteriorCells = new ArrayList();
        private ArrayList m_oShearSteelZonesTopSlabInteriorCells = new ArrayList();
        private ArrayList m_oShearSteelZonesBottomSlabExteriorCells = new ArrayList();
        private ArrayList m_oShearSteelZonesBottomSlabInteriorCells = new ArrayList();

        /// <summary>
        /// Obsolete axle-overlap flags. When both are non-null after deserialization, they become
        /// LongitudinalAxleDistribution and TransverseAxleDistribution and are then set to null.
        /// Only the longitudinal flag has a slot in the streamed layout.
        /// </summary>
        [Obsolete()] private bool? m_bCombineAxleOverlaps = true;
        [Obsolete()] private bool? m_bCombineAxleOverlapsTransverse;
        private float m_rAsMaxUsedInVcCalcs = 2.0f;
        private bool m_bUseMaxMomentWithMaxShear = true;
        
        private bool m_bLeftNodeOnRollers = false;
        private bool m_bExtendCriticalSection = false;
        private float m_rConditionFactor = 1.0f;
        private float m_rSystemFactor = 1.0f;
        private bool m_bIgnoreAxialThrust = false;
        /// <summary>
        /// Earth-load redundancy modifier, read only from streamed files above 2.16. ReadFromFile
        /// replaces a zero value with 1, as it does for the non-earth modifier, so neither modifier
        /// is 0 after ReadFromFile returns.
        /// </summary>
        private float m_rLoadModifierRedundancy_Earth = 1.05f;
        private float m_rPMDiagramPhiFactorComp = 0.75f;
        private float m_rPMDiagramPhiFactorTens = 0.90f;
        private LongitudinalSteelCalcMethods m_eLongSteelCalcMethod = LongitudinalSteelCalcMethods.FollowSpec;
        private bool m_bAlwaysCheckIterativeBetaMethod = false;
        private bool m_bIncludeLLSurcharge = false;
        private float m_rTrackWidth = 8.5f;
        private float m_rLateralPressureCoefficientMax = 1.0f;
        private float m_rLateralPressureCoefficientMin = 0.33f;
        private bool m_bComputeLLSurchargeHt = false;
        private bool m_bUseLRFDEq12_10_4_2_4a_1 = false;
        private float m_rNuMult = 1.0f;
        private float m_rGammaFactor1 = 1.6f;
        private float m_rGammaFactor2 = 1.1f;
        private float m_rGammaFactor3 = 0.75f;
        private float m_rFrFactor1 = 0.24f; //kip/in^2
        private float m_rFrFactor2 = 0.37f;
        private float m_rFrFactor3 = 0.20f;
        private float m_rSandLtWtFrFactor = 0.20f;
        private float m_rAllLtWtFrFactor = 0.17f;
        private bool m_bIncludeBottomDistSteel = true;
        private bool m_bUseLRFD5_14_5_3 = false;
        public bool m_bIgnoreFatigue = false;

        /// <summary>
        /// CHBDC installation types. VerticalArchingFactor and the two horizontal arching factors
        /// take their values from CHBDC_CSA_S6_06.Table_7_13 for these members. They switch to the
        /// user-defined floats below only for UserDefined.
        /// </summary>
        private CHBDC_CSA_S6_06.InstallationTypesBoxSection m_eInstallTypeVert = CHBDC_CSA_S6_06.InstallationTypesBoxSection.B1;
        private float m_rInstallTypeVertUserDefined = 1.2f;
        private CHBDC_CSA_S6_06.InstallationTypesBoxSection m_eInstallTypeHorz = CHBDC_CSA_S6_06.InstallationTypesBoxSection.B1;
        private float m_rInstallTypeHorzMinUserDefined = 0.3f;
        private float m_rInstallTypeHorzMaxUserDefined = 0.5f;

        /// <summary>
        /// CHBDC load and resistance factors are public fields outside the streamed layout, so only
        /// WriteFile preserves them. ConvertToProject copies them only when CulvertProject has
        /// public fields with the same names.
        /// </summary>
        public float m_rLoadFactorLLFatigueCHBDC = 1.00f;
        public float m_rLoadFactorWAFatigueCHBDC = 1.00f;
        public float m_rLoadFactorDCFatigueCHBDC = 1.00f;
        public float m_rLoadFactorDWFatigueCHBDC = 1.00f;
        public float m_rLoadFactorEVFatigueCHBDC = 1.00f;
        public float m_rLoadFactorEHFatigueCHBDC = 1.00f;
        public float m_rLoadFactorDCMaximumCHBDC = 1.10f;
        public float m_rLoadFactorDCMinimumCHBDC = 0.95f;
        public float m_rLoadFactorDWMaximumCHBDC = 1.50f;
        public float m_rLoadFactorDWMinimumCHBDC = 0.65f;
        public float m_rLoadFactorEVMaximumCHBDC = 1.25f;
        public float m_rLoadFactorEVMinimumCHBDC = 0.80f;
        public float m_rLoadFactorEHMaximumCHBDC = 1.25f;
        public float m_rLoadFactorEHMinimumCHBDC = 0.80f;
        public float m_rLoadFactorWAMaximumCHBDC = 1.10f;
        public float m_rLoadFactorLLMaximumCHBDC = 1.70f;
        public float m_rResistanceFactorSteelCHBDC = 0.90f;
        public float m_rResistanceFactorConcreteCHBDC = 0.80f;
        public float m_rPMDiagramSlabsCHBDC = 0.85f;
        public float m_rPMDiagramInteriorWallsCHBDC = 0.7f;
        public float m_rPMDiagramExteriorWallsCHBDC = 0.8f;

        public CHBDC_CSA_S6_06.ExposureTypes m_eExposureTypeCHBDC = CHBDC_CSA_S6_06.ExposureTypes.Aggressive;
        /// <summary>
        /// Stored already converted through MM_IN, the same conversion MaximumCrackWidthCHBDC
        /// applies to table values, so both branches of that getter return one unit.
        /// </summary>
        public float m_rMaxCrackWidthCHBDCUserDefined = 0.25f.MM_IN();


        #region V4.3 - Adjusted or Deprecated features
        [Obsolete()]
        private bool m_bSteelEpoxyCoated;    //<- PLEASE DO NOT USE!!
        [Obsolete("use EpoxyType", true)]
        public bool SteelEpoxyCoated { get { return m_bSteelEpoxyCoated; } set { m_bSteelEpoxyCoated = value; } }

        [Obsolete()]
        public float DepthMeasuredFromTopOfSlab { get { return m_rDepthMeasuredFromTopOfSlab; } set { m_rDepthMeasuredFromTopOfSlab = value; } }

        [Obsolete()] public bool? CombineAxleOverlaps { get { return m_bCombineAxleOverlaps; } set { m_bCombineAxleOverlaps = value; } }
        [Obsolete()] public bool? CombineAxleOverlapsTransverse { get { return m_bCombineAxleOverlapsTransverse; } set { m_bCombineAxleOverlapsTransverse = value; } }

        
        [Obsolete("Moved to LimitLLDistributionToCulvertLengthOptions enum, v4.7.0")]
        public bool? LimitDistributionWidthToCulvertLengthFillGreaterThanTwoFeet { get { return m_bLimitDistributionWidthToCulvertLengthFillGreaterThanTwoFeet; } set { m_bLimitDistributionWidthToCulvertLengthFillGreaterThanTwoFeet = value; } }
        [Obsolete("Moved to LimitLLDistributionToCulvertLengthOptions enum, v4.7.0")]
        public bool? LimitDistributionWidthToCulvertLengthFillLessThanTwoFeet { get { return m_bLimitDistributionWidthToCulvertLengthFillLessThanTwoFeet; } set { m_bLimitDistributionWidthToCulvertLengthFillLessThanTwoFeet = value; } }
        #endregion        

        #region V5.0 - WALL JOINT LOCATION
        //Prestressed wall panels can be located "At Top of Wall", "At Bottom of Wall" or "Middle of Wall"
        //Stipulated in A11.7.2.1
        public WallJointLocations WallJointLocation;
        /// <summary>
        /// Backing value used only when WallJointLocation is neither Top nor Bottom. For those two,
        /// the getter computes the offset and ignores whatever was set.
        /// </summary>
        double _wallJointLocationValue;
        public double WallJointLocationValue
        {
            get
            {
                // The result is an offset from mid-height of the clear wall between the haunches.
                // Example: ClearHeight 8 gives 96. With TopHaunchY and BottomHaunchY of 6 the
                // clear wall is 84, so Top returns +42 and Bottom returns −42. That places the
                // joint at the start of the top or the bottom haunch.
                switch (WallJointLocation)
                {
                    case WallJointLocations.Top:
                        return (ClearHeight * 12d - TopHaunchY - BottomHaunchY) / 2;
                    case WallJointLocations.Bottom:
                        return -(ClearHeight * 12d - TopHaunchY - BottomHaunchY) / 2;
                    default:
                        return _wallJointLocationValue;
                }
            }
            set
            {
                _wallJointLocationValue = value;
            }
        }
        #endregion

        #region V5.4 - Buoyancy (Floatation) Check
        public bool BuoyancyCheck = false;
        #endregion

        #region V5.5 - Culvert water pressure
        public double PressureHead = 0.0;
        #endregion

        #region V5.6 - soil Passive pressure
        //Poisson's ratio of engineered soil, that can be used to estimate lateral earth pressures coefficients
        public double SoilPoissons = 0.5;
        #endregion  
      
        #region v5.8 (5.7.9.8.1)
        public double FssLimit; //defines minimum allowable slip resistance
        #endregion

        #region v5.9 
        //User definable load factors
        private float m_rLoadFactorEQ = 1.0f;
        #endregion

        #region v5.10 seismic analysis
        public bool seismicAnalysis = false;
        #endregion

        #region v5.11 
        public SlipInterface groundInterface = SlipInterface.No_slip;
        #endregion

        public double groundShearModulus = 4000d;
        public double peakGroundAccel = 0.3;

        /// <summary>
        /// Both ACI_350 settings are created only by OnDeserializing_Method. An instance built with
        /// new or filled by ReadData keeps null here until something assigns them.
        /// </summary>
        public ACI_350 ACI350_Flexure;

        public ACI_350 ACI350_Shear;

        /// <summary>
        /// Both multipliers are 0 on a new instance and set to 1 by OnDeserializing_Method.
        /// OnDeserialized_Method resets them to 1 when a stream stores zero for both.
        /// </summary>
        public double LoadFactorMultiplier_DesignMode;
        public double LoadFactorMultiplier_AnalysisMode;
        public bool ApplyLSwithoutLL = false;

        public WaterPressureDirections WaterPressure;

        public bool UseTable12_5_5forPM = false;

        public BarEpoxyTypes EpoxyType = BarEpoxyTypes.TopBarsOnly;
        public bool IncludeBottomCornerBars;
        public bool IncludeTopCornerBars;
        
        public double MaxReinforcementCoeff;
        public string reinforcementLocation;
        #endregion
        
        /// <summary>
        /// Static, so one counter is shared by all instances, and neither BinaryFormatter nor
        /// WriteData stores it.
        /// </summary>
        public static int iFileNameCounter;
        /// <summary>
        /// Sums bottom slab thickness, bottom haunch leg, half the clear wall and the signed joint
        /// offset. Example: bottom slab 10, haunch legs 6, ClearHeight 8, giving a clear wall of
        /// 84. Top gives 10 + 6 + 42 + 42 = 100, Bottom gives 10 + 6 + 42 − 42 = 16, and a custom
        /// offset of 0 gives 58.
        /// </summary>
        internal double WallJointElevation()
        {
            //the elevation is measures at the center
            double clr = ClearHeight * 12d - TopHaunchY - BottomHaunchY;
            double elevation = (BottomSlabThickness + BottomHaunchY + (clr / 2) + WallJointLocationValue);
            return elevation;
        }

        /// <summary>
        /// Each end adds |tan(angle − 90°)| times half the culvert width to the barrel length,
        /// which is converted with ×12. Example: Width 212, left end 90 and right end 60. The left
        /// end adds 0, the right adds |tan(−30°)| × 106 ≈ 61.2, and Length 12 adds 144, giving
        /// about 205.2.
        /// </summary>
        internal double TotalLength()
        {
            //valid for both LHS and RHS skew, angles measures from 90 degs.
            double l_LHS = Math.Tan((LeftEndSkewAngle - 90) / 180 * Math.PI) * Width() / 2;
            double r_RHS = Math.Tan((RightEndSkewAngle - 90) / 180 * Math.PI) * Width() / 2;
            return Math.Abs(l_LHS) + Math.Abs(r_RHS) + (Length * 12);
        }

        /// <summary>
        /// the culvert width
        /// </summary>
        /// <returns></returns>
        internal double Width()
        {
            // Adds two exterior walls, NumberOfBoxes clear spans converted with ×12, and one
            // interior wall between each pair of boxes. Example: exterior 8, interior 7, two boxes
            // of 10 give 16 + 240 + 7 = 263.
            var val = 2 * ExteriorWallThickness;
            val += NumberOfBoxes * ClearSpan * 12;
            val += (NumberOfBoxes - 1) * InteriorWallThickness;
            return val;
        }

        /// <summary>
        /// Culvert height
        /// </summary>
        /// <returns></returns>
        internal double Height()
        {
            // Clear height converted with ×12 plus both slab thicknesses. Haunch legs are not
            // added; the wall-joint calculations treat them as part of the clear height. Example:
            // ClearHeight 8 with slabs of 10 and 9 gives 96 + 10 + 9 = 115.
            return (ClearHeight * 12) + BottomSlabThickness + TopSlabThickness;
        }

        #region [ PUBLIC DATA MEMBERS ]

        public float AddedThicknessForBottomSlab
        {
            get { return m_rAddedThicknessForBottomSlab; }
            set { m_rAddedThicknessForBottomSlab = value; }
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
            set { m_bAlwaysIncludeDistSteel = value; }
        }

        //Rename upon compatibility break
        public bool AlwaysCalculateDeflection
        {
            get { return m_bAlwaysCalculateDeflection; }
            set { m_bAlwaysCalculateDeflection = value; }
        }

        public float AsMaxUsedInVcCalcs
        {
            get { return m_rAsMaxUsedInVcCalcs; }
            set { m_rAsMaxUsedInVcCalcs = value; }
        }

        public bool AutomaticallyAccountForSkewEffects
        {
            get { return m_bAutomaticallyAccountForSkewEffects; }
            set { m_bAutomaticallyAccountForSkewEffects = value; }
        }

        public int AxleIncrementForMovingLoadAnalysis
        {
            get { return m_iAxleIncrementForMovingLoadAnalysis; }
            set { m_iAxleIncrementForMovingLoadAnalysis = value; }
        }

        public CBarSchedule BarSchedule
        {
            get { return m_oBarSchedule; }
            set { m_oBarSchedule = value; }
        }

        public float BottomHaunch
        {
            get { return m_rBottomHaunch; }
            set { m_rBottomHaunch = value; }
        }

        public float BottomHaunchX
        {
            get
            {
                // Both bottom haunch legs read as 0 unless BottomSlabSupport is FullBottomSlab.
                // The stored values are kept and return if the support type is switched back.
                // WallJointLocationValue and WallJointElevation go through the Y getter, so they
                // see no bottom haunch for other support types.
                if (BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                    return m_rBottomHaunchX;
                else
                    return 0f;
            }
            set { m_rBottomHaunchX = value; }
        }

        public float BottomHaunchY
        {
            get
            {
                if (BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                    return m_rBottomHaunchY;
                else
                    return 0f;
            }
            set { m_rBottomHaunchY = value; }
        }

        public float BottomSlabFillDepth
        {
            get { return m_rBottomSlabFillDepth; }
            set { m_rBottomSlabFillDepth = value; }
        }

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

        #region ClientInfo

        public string Client
        {
            get { return m_sClient; }
            set { m_sClient = value; }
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

        public ConcreteTypes ConcreteTypeRemovableSlab
        {
            get { return m_eConcreteTypeRemovableSlab; }
            set { m_eConcreteTypeRemovableSlab = value; }
        }
        #endregion // ClientInfo

        public float ConditionFactor
        {
            get { return m_rConditionFactor; }
            set { m_rConditionFactor = value; }
        }        

        public bool ConsiderHaunchesInAnalysis
        {
            get { return m_bConsiderHuanchesInAnalysis; }
            set { m_bConsiderHuanchesInAnalysis = value; }

        }

        public bool ConsiderInternalWaterPressure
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

        /// <summary>
        /// Read-only result; the streamed layout stores the type and both user values, never this
        /// number. Example: Class2OrSevere gives 0.75 under an LRFD specification and 130 under any
        /// other. A third member uses whichever user value matches the specification family.
        /// </summary>
        public float ExposureFactor
        {
            get
            {
                var val = 0.0f;
                if (IsSpecificationLRFD())
                {
                    if (m_eExposureFactorType == ExposureFactorTypes.Class1OrModerate) val = 1.0f;
                    else if (m_eExposureFactorType == ExposureFactorTypes.Class2OrSevere) val = 0.75f;
                    else val = m_rExposureFactorUserDefinedValueLRFD;
                }
                else
                {
                    if (m_eExposureFactorType == ExposureFactorTypes.Class1OrModerate) val = 170.0f;
                    else if (m_eExposureFactorType == ExposureFactorTypes.Class2OrSevere) val = 130.0f;
                    else val = m_rExposureFactorUserDefinedValueSTND;
                }

                return val;
            }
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

        public bool ExtendCriticalSection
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
                var val = 0.0f;
                // Independent of the specification: CompactedFill gives 1.15, UncompactedFill
                // gives 1.4, and anything else returns the user value.
                if (m_eFeFactorType == FeFactorTypes.CompactedFill) val = 1.15f;
                else if (m_eFeFactorType == FeFactorTypes.UncompactedFill) val = 1.4f;
                else val = m_rFeFactorUserDefined;
                return val;
            }
        }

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


        public float FillDepth
        {
            get { return m_rFillDepth; }
            set { m_rFillDepth = value; }
        }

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

        public float GammaFactor3
        {
            get { return m_rGammaFactor3; }
            set { m_rGammaFactor3 = value; }
        }

        public double HorizontalArchingFactorMax
        {
            get
            {
                double val;

                // The user-defined branch returns the stored max float. Otherwise Table_7_13 fills
                // three out parameters and this getter keeps the third. HorizontalArchingFactorMin
                // keeps the second and VerticalArchingFactor the first, so swapping out arguments
                // would exchange these factors without any error.
                if (m_eInstallTypeHorz == CHBDC_CSA_S6_06.InstallationTypesBoxSection.UserDefined)
                    val = m_rInstallTypeHorzMaxUserDefined;
                else
                {
                    double t1, t2;
                    CHBDC_CSA_S6_06.Table_7_13(m_eInstallTypeHorz, out t1, out t2, out val);
                }
                return val;
            }
        }

        public double HorizontalArchingFactorMin
        {
            get
            {
                double val;

                if (m_eInstallTypeHorz == CHBDC_CSA_S6_06.InstallationTypesBoxSection.UserDefined)
                    val = m_rInstallTypeHorzMinUserDefined;
                else
                {
                    double t1, t2;
                    CHBDC_CSA_S6_06.Table_7_13(m_eInstallTypeHorz, out t1, out val, out t2);
                }
                return val;
            }
        }

        public bool IgnoreAxialThrust
        {
            get { return m_bIgnoreAxialThrust; }
            set { m_bIgnoreAxialThrust = value; }
        }

        public bool IncludeBottomDistSteel
        {
            get { return m_bIncludeBottomDistSteel; }
            set { m_bIncludeBottomDistSteel = value; }
        }

        public bool IncludeImpactOnBottomSlab
        {
            get { return m_bIncludeImpactOnBottomSlab; }
            set { m_bIncludeImpactOnBottomSlab = value; }
        }

        public bool IncludeInfluenceLinePrintout
        {
            get { return m_bIncludeInfluenceLinePrintout; }
            set { m_bIncludeInfluenceLinePrintout = value; }
        }

        public bool IncludeLaneLoad
        {
            get { return m_bIncludeLaneLoad; }
            set { m_bIncludeLaneLoad = value; }
        }

        public bool IncludeLLSurcharge
        {
            get { return m_bIncludeLLSurcharge; }
            set { m_bIncludeLLSurcharge = value; }
        }

        public bool IncludeShearSteel
        {
            get { return m_bIncludeShearSteel; }
            set { m_bIncludeShearSteel = value; }
        }

        public bool IndividualInteriorAndExteriorWallDesign
        {
            get { return m_bIndividualInteriorAndExteriorWallDesign; }
            set { m_bIndividualInteriorAndExteriorWallDesign = value; }
        }

        public bool IndividualTopAndBottomSlabDesign
        {
            get { return m_bIndividualTopAndBottomSlabDesign; }
            set { m_bIndividualTopAndBottomSlabDesign = value; }
        }

        public CHBDC_CSA_S6_06.InstallationTypesBoxSection InstallTypeHorz
        {
            get { return m_eInstallTypeHorz; }
            set { m_eInstallTypeHorz = value; }
        }

        public float InstallTypeHorzMaxUserDefined
        {
            get { return m_rInstallTypeHorzMaxUserDefined; }
            set { m_rInstallTypeHorzMaxUserDefined = value; }
        }

        public float InstallTypeHorzMinUserDefined
        {
            get { return m_rInstallTypeHorzMinUserDefined; }
            set { m_rInstallTypeHorzMinUserDefined = value; }
        }

        public CHBDC_CSA_S6_06.InstallationTypesBoxSection InstallTypeVert
        {
            get { return m_eInstallTypeVert; }
            set { m_eInstallTypeVert = value; }
        }

        public float InstallTypeVertUserDefined
        {
            get { return m_rInstallTypeVertUserDefined; }
            set { m_rInstallTypeVertUserDefined = value; }
        }

        public float InteriorWallFillDepth
        {
            get { return m_rInteriorWallFillDepth; }
            set { m_rInteriorWallFillDepth = value; }
        }

        public float InteriorWallThickness
        {
            get { return m_rInteriorWallThickness; }
            set { m_rInteriorWallThickness = value; }
        }

        public string JobNo
        {
            get { return m_sJobNo; }
            set { m_sJobNo = value; }
        }

        public float KFactor
        {
            get { return m_rKFactor; }
            set { m_rKFactor = value; }
        }

        public float LaneLoad
        {
            get { return m_rLaneLoad; }
            set { m_rLaneLoad = value; }
        }

        public float LaneSep
        {
            get { return m_rLaneSep; }
            set { m_rLaneSep = value; }
        }

        public float LaneWidth
        {
            get { return m_rLaneWidth; }
            set { m_rLaneWidth = value; }
        }

        public float LateralPressureCoefficientMax
        {
            get { return m_rLateralPressureCoefficientMax; }
            set { m_rLateralPressureCoefficientMax = value; }
        }

        public float LateralPressureCoefficientMin
        {
            get { return m_rLateralPressureCoefficientMin; }
            set { m_rLateralPressureCoefficientMin = value; }
        }

        public float LeftEndSkewAngle
        {
            get { return m_rLeftEndSkewAngle; }
            set { m_rLeftEndSkewAngle = value; }
        }

        public bool LeftNodeOnRollers
        {
            get { return m_bLeftNodeOnRollers; }
            set { m_bLeftNodeOnRollers = value; }
        }

        public float Length
        {
            get { return m_rLength; }
            set { m_rLength = value; }
        }

        public string Licensee
        {
            // Read from the application's settings at each call rather than stored. Neither
            // WriteFile nor WriteData saves it, and ConvertToProject can copy it only into a
            // same-named readable and writable property.
            get { return Properties.Settings.Default.CompanyName; }
        }

        public LimitLLDistributionToCulvertLengthOptions LiveLoadDistributionLimit
        {
            get { return m_eLiveLoadDistributionLimit; }
            set { m_eLiveLoadDistributionLimit = value; }
        }

        public LiveLoadDistributionCombinationMethods LongitudinalAxleDistribution
        {
            get { return m_eLongitudinalAxleDistribution; }
            set { m_eLongitudinalAxleDistribution = value; }
        }

        public LiveLoadDistributionCombinationMethods TransverseAxleDistribution
        {
            get { return m_eTransverseAxleDistribution; }
            set { m_eTransverseAxleDistribution = value; }
        }

        public float LiveLoadDeflectionCriteria
        {
            get
            {
                var val = 0.0f;
                // Returns 800 for One_800th, 1000 for One_1000th and the user value for anything
                // else; the getter has no setter, so callers change it through the type and the
                // user value.
                if (m_eLiveLoadDeflectionCriteria == LiveLoadDeflectionCriteriaTypes.One_800th) val = 800;
                else if (m_eLiveLoadDeflectionCriteria == LiveLoadDeflectionCriteriaTypes.One_1000th) val = 1000;
                else val = m_rLiveLoadDeflectionCriteriaUserDefined;
                return val;
            }
        }

        public LiveLoadDeflectionCriteriaTypes LiveLoadDeflectionCriteriaType
        {
            get { return m_eLiveLoadDeflectionCriteria; }
            set { m_eLiveLoadDeflectionCriteria = value; }
        }

        public float LiveLoadDeflectionCriteriaValueUserDefined
        {
            get { return m_rLiveLoadDeflectionCriteriaUserDefined; }
            set { m_rLiveLoadDeflectionCriteriaUserDefined = value; }
        }

        public bool LoadAndResistanceFactorsAutomatic
        {
            get { return m_bLoadAndResistanceFactorsAutomatic; }
            set { m_bLoadAndResistanceFactorsAutomatic = value; }
        }

        public float LoadFactorBetaD
        {
            get { return m_rLoadFactorBetaD; }
            set { m_rLoadFactorBetaD = value; }
        }

        public float LoadFactorBetaLGroupI
        {
            get { return m_rLoadFactorBetaLGroupI; }
            set { m_rLoadFactorBetaLGroupI = value; }
        }

        public float LoadFactorBetaLGroupIB
        {
            get { return m_rLoadFactorBetaLGroupIB; }
            set { m_rLoadFactorBetaLGroupIB = value; }
        }

        public float LoadFactorDCMaximum
        {
            get { return m_rLoadFactorDCMaximum; }
            set { m_rLoadFactorDCMaximum = value; }
        }

        public float LoadFactorDCMinimum
        {
            get { return m_rLoadFactorDCMinimum; }
            set { m_rLoadFactorDCMinimum = value; }
        }

        public float LoadFactorDWMaximum
        {
            get { return m_rLoadFactorDWMaximum; }
            set { m_rLoadFactorDWMaximum = value; }
        }

        public float LoadFactorDWMinimum
        {
            get { return m_rLoadFactorDWMinimum; }
            set { m_rLoadFactorDWMinimum = value; }
        }

        public float LoadFactorEHMaximum
        {
            get { return m_rLoadFactorEHMaximum; }
            set { m_rLoadFactorEHMaximum = value; }
        }

        public float LoadFactorEHMinimum
        {
            get { return m_rLoadFactorEHMinimum; }
            set { m_rLoadFactorEHMinimum = value; }
        }

        public float LoadFactorEQ 
        { get { return m_rLoadFactorEQ; } set { m_rLoadFactorEQ = value; } }

        public float LoadFactorEVMaximum
        {
            get { return m_rLoadFactorEVMaximum; }
            set { m_rLoadFactorEVMaximum = value; }
        }

        public float LoadFactorEVMinimum
        {
            get { return m_rLoadFactorEVMinimum; }
            set { m_rLoadFactorEVMinimum = value; }
        }

        public float LoadFactorGamma
        {
            get { return m_rLoadFactorGamma; }
            set { m_rLoadFactorGamma = value; }
        }

        public float LoadFactorStrengthIDC
        {
            get { return m_rLoadFactorStrengthIDC; }
            set { m_rLoadFactorStrengthIDC = value; }
        }

        public float LoadFactorStrengthIDW
        {
            get { return m_rLoadFactorStrengthIDW; }
            set { m_rLoadFactorStrengthIDW = value; }
        }

        public float LoadFactorStrengthIEH
        {
            get { return m_rLoadFactorStrengthIEH; }
            set { m_rLoadFactorStrengthIEH = value; }
        }

        public float LoadFactorStrengthIEV
        {
            get { return m_rLoadFactorStrengthIEV; }
            set { m_rLoadFactorStrengthIEV = value; }
        }

        public float LoadFactorStrengthIIDC
        {
            get { return m_rLoadFactorStrengthIIDC; }
            set { m_rLoadFactorStrengthIIDC = value; }
        }

        public float LoadFactorStrengthIIDW
        {
            get { return m_rLoadFactorStrengthIIDW; }
            set { m_rLoadFactorStrengthIIDW = value; }
        }

        public float LoadFactorStrengthIIEH
        {
            get { return m_rLoadFactorStrengthIIEH; }
            set { m_rLoadFactorStrengthIIEH = value; }
        }

        public float LoadFactorStrengthIIEV
        {
            get { return m_rLoadFactorStrengthIIEV; }
            set { m_rLoadFactorStrengthIIEV = value; }
        }

        public float LoadFactorStrengthIILL
        {
            get { return m_rLoadFactorStrengthIILL; }
            set { m_rLoadFactorStrengthIILL = value; }
        }

        public float LoadFactorStrengthILL
        {
            get { return m_rLoadFactorStrengthILL; }
            set { m_rLoadFactorStrengthILL = value; }
        }

        public float LoadFactorWAMaximum
        {
            get { return m_rLoadFactorWAMaximum; }
            set { m_rLoadFactorWAMaximum = value; }
        }

        public float LoadModifierDuctility
        {
            get { return m_rLoadModifierDuctility; }
            set { m_rLoadModifierDuctility = value; }
        }

        public float LoadModifierImportance
        {
            get { return m_rLoadModifierImportance; }
            set { m_rLoadModifierImportance = value; }
        }

        public float LoadModifierRedundancy_Earth
        {
            get { return m_rLoadModifierRedundancy_Earth; }
            set { m_rLoadModifierRedundancy_Earth = value; }
        }

        public float LoadModifierRedundancy_nonEarth
        {
            get { return m_rLoadModifierRedundancy_nonEarth; }
            set { m_rLoadModifierRedundancy_nonEarth = value; }
        }

        public LongitudinalSteelCalcMethods LongitudinalSteelCalcMethod
        {
            get { return m_eLongSteelCalcMethod; }
            set { m_eLongSteelCalcMethod = value; }
        }

        public float MaxFillDepth
        {
            get { return m_rMaxFillDepth; }
            set { m_rMaxFillDepth = value; }
        }

        public double MaximumCrackWidthCHBDC
        {
            get
            {
                double val;

                // For non-user exposure types, Table_8_6 is looked up at each call, so a change to
                // m_eExposureTypeCHBDC takes effect immediately. The user-defined field is
                // returned as stored.
                if (m_eExposureTypeCHBDC == CHBDC_CSA_S6_06.ExposureTypes.UserDefined)
                    val = m_rMaxCrackWidthCHBDCUserDefined;
                else
                    val = CHBDC_CSA_S6_06.Table_8_6(m_eExposureTypeCHBDC).MM_IN();

                return val;
            }
        }

        public int MaxNumberOfLanes
        {
            get { return m_iMaxNumberOfLanes; }
            set { m_iMaxNumberOfLanes = value; }
        }

        public float MinFillDepth
        {
            get { return m_rMinFillDepth; }
            set { m_rMinFillDepth = value; }
        }

        public bool NeglectDepthsGreaterThan8FeetOrSpanLength
        {
            get { return m_bNeglectDepthsGreaterThan8FeetOrSpanLength; }
            set { m_bNeglectDepthsGreaterThan8FeetOrSpanLength = value; }
        }

        public int NumberOfBoxes
        {
            get { return m_iNoBoxes; }
            set { m_iNoBoxes = value; }
        }

        public float NuMultiplier
        {
            get { return m_rNuMult; }
            set { m_rNuMult = value; }
        }

        public float OptionalMinValueBottomSlab
        {
            get { return m_rOptionalMinBottomSlab; }
            set { m_rOptionalMinBottomSlab = value; }
        }

        public float OptionalMinValueExteriorWall
        {
            get { return m_rOptionalMinExteriorWall; }
            set { m_rOptionalMinExteriorWall = value; }
        }

        public float OptionalMinValueInteriorWall
        {
            get { return m_rOptionalMinInteriorWall; }
            set { m_rOptionalMinInteriorWall = value; }
        }

        public float OptionalMinValueTopSlab
        {
            get { return m_rOptionalMinTopSlab; }
            set { m_rOptionalMinTopSlab = value; }
        }

        public float OverstressFactor
        {
            get { return m_rOverstressFactor; }
            set { m_rOverstressFactor = value; }
        }

        public float PMDiagramExteriorWalls
        {
            get { return m_rPMDiagramExteriorWalls; }
            set { m_rPMDiagramExteriorWalls = value; }
        }

        public float PMDiagramInteriorWalls
        {
            get { return m_rPMDiagramInteriorWalls; }
            set { m_rPMDiagramInteriorWalls = value; }
        }

        public float PMDiagramPhiFactorComp
        {
            get { return m_rPMDiagramPhiFactorComp; }
            set { m_rPMDiagramPhiFactorComp = value; }
        }

        public float PMDiagramPhiFactorTens
        {
            get { return m_rPMDiagramPhiFactorTens; }
            set { m_rPMDiagramPhiFactorTens = value; }
        }

        public float PMDiagramSlabs
        {
            get { return m_rPMDiagramSlabs; }
            set { m_rPMDiagramSlabs = value; }
        }

        public ProgramOperationTypes ProgramOperation
        {
            get { return m_eProgramOperation; }
            set { m_eProgramOperation = value; }
        }

        public string ProjectName
        {
            get { return m_sProjectName; }
            set { m_sProjectName = value; }
        }

        public ReinforcementTypes ReinforcementType
        {
            get { return m_eReinforcementType; }
            set { m_eReinforcementType = value; }
        }

        public float ReinforcingDiameter
        {
            get { return m_rReinforcingDiameter; }
            set { m_rReinforcingDiameter = value; }
        }

        public float ResistanceFactorMoment
        {
            get { return m_rResistanceFactorMoment; }
            set { m_rResistanceFactorMoment = value; }
        }

        public float ResistanceFactorShear
        {
            get { return m_rResistanceFactorShear; }
            set { m_rResistanceFactorShear = value; }
        }

        public float RightEndSkewAngle
        {
            get { return m_rRightEndSkewAngle; }
            set { m_rRightEndSkewAngle = value; }
        }

        public float SandLtWtFrFactor
        {
            get { return m_rSandLtWtFrFactor; }
            set { m_rSandLtWtFrFactor = value; }
        }

        public float ShearSteelYield
        {
            get { return m_rShearSteelYield; }
            set { m_rShearSteelYield = value; }
        }

        public ArrayList ShearSteelZonesBottomSlabExteriorCells
        {
            get { return m_oShearSteelZonesBottomSlabExteriorCells; }
            set { m_oShearSteelZonesBottomSlabExteriorCells = value; }
        }

        public ArrayList ShearSteelZonesBottomSlabInteriorCells
        {
            get { return m_oShearSteelZonesBottomSlabInteriorCells; }
            set { m_oShearSteelZonesBottomSlabInteriorCells = value; }
        }

        public ArrayList ShearSteelZonesTopSlabExteriorCells
        {
            get { return m_oShearSteelZonesTopSlabExteriorCells; }
            set { m_oShearSteelZonesTopSlabExteriorCells = value; }
        }

        public ArrayList ShearSteelZonesTopSlabInteriorCells
        {
            get { return m_oShearSteelZonesTopSlabInteriorCells; }
            set { m_oShearSteelZonesTopSlabInteriorCells = value; }
        }

        public float SlopeFactor
        {
            get
            {
                var val = 0.0f;
                // Granular gives 1.15 under LRFD and 1.75 otherwise, Other gives 1 under both, and
                // any further member returns the shared user value.
                if (IsSpecificationLRFD())
                {
                    if (SlopeFactorType == SlopeFactorTypes.Granular) val = 1.15f;
                    else if (SlopeFactorType == SlopeFactorTypes.Other) val = 1;
                    else val = m_rSlopeFactorUserDefined;
                }
                else
                {
                    if (SlopeFactorType == SlopeFactorTypes.Granular) val = 1.75f;
                    else if (SlopeFactorType == SlopeFactorTypes.Other) val = 1;
                    else val = m_rSlopeFactorUserDefined;
                }
                return val;
            }
        }

        public SlopeFactorTypes SlopeFactorType
        {
            get { return m_eSlopeFactorType; }
            set { m_eSlopeFactorType = value; }
        }

        public float SlopeFactorUserDefined
        {
            get { return m_rSlopeFactorUserDefined; }
            set { m_rSlopeFactorUserDefined = value; }
        }

        public float SoilDensity
        {
            get { return m_rSoilDensity; }
            set { m_rSoilDensity = value; }
        }

        public float SoilEquivalentFluidPressureMax
        {
            get { return m_rSoilEquivalentFluidPressureMax; }
            set { m_rSoilEquivalentFluidPressureMax = value; }
        }

        public float SoilEquivalentFluidPressureMin
        {
            get { return m_rSoilEquivalentFluidPressureMin; }
            set { m_rSoilEquivalentFluidPressureMin = value; }
        }

        public SpecificationTypes Specification
        {
            get { return m_eSpecification; }
            set { m_eSpecification = value; }
        }

        public float SteelAllowStress
        {
            get { return m_rSteelAllowStress; }
            set { m_rSteelAllowStress = value; }
        }

        public float SteelElasticity
        {
            get { return m_rSteelElasticity; }
            set { m_rSteelElasticity = value; }
        }

        public float SteelYield
        {
            get { return m_rSteelYield; }
            set { m_rSteelYield = value; }
        }

        public float SurchargeDepth
        {
            get { return m_rSurchargeDepth; }
            set { m_rSurchargeDepth = value; }
        }

        public float SystemFactor
        {
            get { return m_rSystemFactor; }
            set { m_rSystemFactor = value; }
        }

        public string Task
        {
            get { return m_sTask; }
            set { m_sTask = value; }
        }

        public float TopHaunch
        {
            get { return m_rTopHaunch; }
            set { m_rTopHaunch = value; }
        }

        public float TopHaunchX
        {
            get { return m_rTopHaunchX; }
            set { m_rTopHaunchX = value; }
        }

        public float TopHaunchY
        {
            get { return m_rTopHaunchY; }
            set { m_rTopHaunchY = value; }
        }

        public float TopSlabFillDepth
        {
            get { return m_rTopSlabFillDepth; }
            set { m_rTopSlabFillDepth = value; }
        }

        public float TopSlabThickness
        {
            get { return m_rTopSlabThickness; }
            set { m_rTopSlabThickness = value; }
        }

        public float TrackWidth
        {
            get { return m_rTrackWidth; }
            set { m_rTrackWidth = value; }
        }

        public TrafficDirectionTypes TrafficDirection
        {
            get { return m_eTrafficDir; }
            set { m_eTrafficDir = value; }
        }

        public CTruck Truck
        {
            get { return m_oTruck; }
            set { m_oTruck = value; }
        }

        public TruckTypes TruckType
        {
            get { return m_eTruckType; }
            set { m_eTruckType = value; }
        }

        public UnitTypes Units
        {
            get { return m_eUnits; }
            set { m_eUnits = value; }
        }

        public bool Use2FeetOfSurcharge
        {
            get { return m_bUse2FeetOfSurcharge; }
            set { m_bUse2FeetOfSurcharge = value; }
        }

        public bool UseHaunchesInAnalysisModel
        {
            get { return m_bUseHaunchesInAnalysisModel; }
            set { m_bUseHaunchesInAnalysisModel = value; }
        }

        public bool UseHaunchesInShearMomEquations
        {
            get { return m_bUseHaunchesInShearMomEqns; }
            set { m_bUseHaunchesInShearMomEqns = value; }
        }

        public bool UseHaunchesInWalls
        {
            get { return m_HaunchesInWalls; }
            set { m_HaunchesInWalls = value; }
        }

        public bool UseLRFD5_14_5_3
        {
            get { return m_bUseLRFD5_14_5_3; }
            set { m_bUseLRFD5_14_5_3 = value; }
        }

        public bool UseLRFDEq12_10_4_2_4a_1
        {
            get { return m_bUseLRFDEq12_10_4_2_4a_1; }
            set { m_bUseLRFDEq12_10_4_2_4a_1 = value; }
        }

        public bool UseMaxMomentWithMaxShear
        {
            get { return m_bUseMaxMomentWithMaxShear; }
            set { m_bUseMaxMomentWithMaxShear = value; }
        }

        public bool UseRangeOfFillDepths
        {
            get { return m_bUseRangeOfFillDepths; }
            set { m_bUseRangeOfFillDepths = value; }
        }

        public bool UserDefinedLongitudinalSteel
        {
            get { return m_bUserDefinedLongitudinalSteel; }
            set { m_bUserDefinedLongitudinalSteel = value; }
        }

        public double VerticalArchingFactor
        {
            get
            {
                double val;
                if (m_eInstallTypeVert == CHBDC_CSA_S6_06.InstallationTypesBoxSection.UserDefined)
                    val = m_rInstallTypeVertUserDefined;
                else
                {
                    double v1, v2;
                    CHBDC_CSA_S6_06.Table_7_13(m_eInstallTypeVert, out val, out v1, out v2);
                }
                return val;
            }
        }

        public float WheelLoadForOverloadTruck
        {
            get { return m_rWheelLoadsForOverloadTruck; }
            set { m_rWheelLoadsForOverloadTruck = value; }
        }

        public float WheelLoadForSpecialLoad
        {
            get { return m_rWheelLoadsForSpecialLoad; }
            set { m_rWheelLoadsForSpecialLoad = value; }
        }

        /// <summary>
        /// Builds a CulvertProject by reflection instead of listing members. Every public field
        /// with a same-named public field on CulvertProject is copied first. Then every public
        /// property whose CulvertProject counterpart can be both read and written is copied.
        /// Members without a counterpart are skipped, and a counterpart of an incompatible type
        /// makes SetValue throw ArgumentException.
        /// </summary>
        public CulvertProject ConvertToProject()
        {
            var project = new CulvertProject();
            var type = project.GetType();

            var thisFields = GetType().GetFields();
            var thisProperties = GetType().GetProperties();

            //for every member in this culvert data that is in common with the project file, 
            //and write down
            foreach (var field in thisFields)
            {
                // GetFields and GetField see public fields only, so private m_ fields travel
                // solely through their public properties. Reference-type values such as lists and
                // libraries are assigned rather than cloned, so the project and this object share
                // them afterwards.
                var matchingField = type.GetField(field.Name);
                if(matchingField != null)
                    matchingField.SetValue(project, field.GetValue(this));
            }

            //for every property in this culvert data that is in common with the project file, 
            //and can be read/ writed
            foreach (var prop in thisProperties)
            {
                // The readable/writable check applies to the CulvertProject property. A computed
                // getter here, such as ExposureFactor, is copied only if the project exposes a
                // settable property of that name. Obsolete properties are included, because
                // reflection access does not consult ObsoleteAttribute.
                var matchingProp = type.GetProperty(prop.Name);
                if (matchingProp != null && matchingProp.CanRead && matchingProp.CanWrite) 
                    matchingProp.SetValue(project, prop.GetValue(this));
            }
            return project;
        }

        /// <summary>
        /// Loads a culvert from either storage format. The first eight bytes are read as a double:
        /// NaN selects BinaryFormatter deserialization, and any other value selects ReadData, whose
        /// layout starts with the finite version WriteData writes. Both branches then share the
        /// same post-processing: truck stamping for old files, reinforcement library rebuild,
        /// null-object defaults, redundancy guards, file name and a retaining-wall adjustment.
        /// </summary>
        public static CCulvertData ReadFromFile(string fileName)
        {
            #region some meta

            // A missing file returns null rather than throwing, so callers have to test the result
            // before using it.
            if (!File.Exists(fileName)) return null;

            var fileCulvert = new CCulvertData();
            var readFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);

            //get the version number of the file 
            var reader = new BinaryReader(readFile);
            // This is the version double that WriteData writes first, narrowed to float and
            // compared with 3 further down. A file shorter than eight bytes makes ReadDouble throw
            // EndOfStreamException. The reader and stream are closed at once, and each branch
            // reopens the file from the start.
            var fileVersion = (float)reader.ReadDouble();
            reader.Close(); readFile.Close();

            #endregion

            #region if the version number is not a number, then deserialize the object

            if (double.IsNaN(fileVersion))
            {
                readFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                try
                {
                    // ProjectFileBinder is installed as the Binder, so type names recorded in the
                    // stream are resolved through it during deserialization instead of by the
                    // default lookup.
                    var bf = new BinaryFormatter { Binder = new ProjectFileBinder() };
                    fileCulvert = (CCulvertData)bf.Deserialize(readFile);
                }
                catch (Exception e)
                {
                    // The reason is shown in a message box and the exception is still rethrown, so
                    // callers must handle a failed load themselves; the finally block closes the
                    // stream either way.
                    MessageBox.Show("Failed to deserialize. Reason: " + e.Message);
                    throw;
                }
                finally
                {
                    readFile.Close();
                }
            }
            else
            {
                // A freshly constructed CCulvertData reads the streamed layout. Any field the file
                // lacks keeps its initializer value, unlike the BinaryFormatter branch, where
                // initializers do not run.
                readFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                reader = new BinaryReader(readFile);
                fileCulvert.ReadData(reader);
                reader.Close(); readFile.Close();
            }

            #endregion

            #region bar schedule relies on being "Aware" of the truck

            // Only streamed files can arrive here with a version below 3, because NaN compares
            // false with 3 and BinaryFormatter files skip this. First() needs at least one
            // analysis truck. ReadData's call to ConvertToNewVersion has already added m_oTruck to
            // Trucks by this point.
            if (fileVersion < 3)
                foreach (CBarMark bm in fileCulvert.BarSchedule.m_oBarMark)
                    bm.Truck = fileCulvert.Trucks.AnalysisTrucks.First().Key;

            #endregion

            #region make new library

            // Only a deserialized stream without the enum library reaches this. The library is
            // rebuilt from the string-based one: "REBAR" maps to Rebar and anything else to Mesh,
            // while "US" and "METRIC" map to their specifications and any other string to UB. If
            // Reinforcement is null too, the new library keeps its defaults.
            if (fileCulvert.ReinforcementLib == null)
            {
                fileCulvert.ReinforcementLib = new Renledex.Reinforcement.ReinforcementLibrary();
                if (fileCulvert.Reinforcement != null)
                {
                    if (fileCulvert.Reinforcement.ReinforcementType == "REBAR")
                        fileCulvert.ReinforcementLib.ReinType = Types.Rebar;
                    else fileCulvert.ReinforcementLib.ReinType = Types.Mesh;

                    if (fileCulvert.Reinforcement.SpecType == "US")
                        fileCulvert.ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.US;
                    else if (fileCulvert.Reinforcement.SpecType == "METRIC")
                        fileCulvert.ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.Metric;
                    else fileCulvert.ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.UB;
                }
            }

            #endregion

            #region if new file then initial some stuffs, but save these things in project file not per dll.

            // ProjectInfo is handled first because the new StripFooting is constructed from it.
            // StripFooting is always null after a ReadData load, since it has no initializer and
            // the streamed layout does not hold it.
            if (fileCulvert.ProjectInfo == null)
            {
                fileCulvert.ProjectInfo = new ProjectInformation();
            }
            if (fileCulvert.StripFooting == null)
            {
                fileCulvert.StripFooting = new StripFooting(fileCulvert.ProjectInfo, null);
            }

            #endregion

            #region after reading the file, 

            // Runs on every load, so Reinforcement always mirrors ReinforcementLib afterwards, and
            // whatever the stored Reinforcement held beyond that is replaced.
            fileCulvert.Reinforcement = new ReinforcementLibrary(fileCulvert.ReinforcementLib);

            // Zero modifiers, as left by a stream that never stored them, are forced to 1.
            if (fileCulvert.LoadModifierRedundancy_Earth == 0) fileCulvert.LoadModifierRedundancy_Earth = 1;
            if (fileCulvert.LoadModifierRedundancy_nonEarth == 0) fileCulvert.LoadModifierRedundancy_nonEarth = 1;

            fileCulvert.FilePath = fileName;
            // Keeps the text after the last backslash. A path with forward slashes or no separator
            // is stored whole. Example: "Jobs\Box1.dat" gives "Box1.dat".
            var fileArray = fileName.Split('\\');
            fileCulvert.FileName = fileArray[fileArray.GetUpperBound(0)];

            #endregion

            #region if wall data is null, then we are reading the version 1 file

            // Every ReadData load lands here too, because Wall has no initializer and the streamed
            // layout does not hold it.
            if (fileCulvert.Wall == null)            
                fileCulvert.Wall =new LRFD_6th_RetainingWall();
            
            fileCulvert.Wall.FrontfillIncluded = false;
            // Moves front fill into backfill: the burial depth in excess of the footing thickness
            // is added to backfill depth and taken off both burial depth and stem height. Example:
            // burial 4 and footing 1.5 give front fill 2.5, so backfill grows by 2.5, burial
            // becomes 1.5 and the stem shrinks by 2.5. Burial then equals footing thickness, so
            // reloading the saved result computes 0 unless those depths were edited.
            var frontFill = fileCulvert.Wall.depthBurial - fileCulvert.Wall.thicknessFoot;
            fileCulvert.Wall.depthBackfill += frontFill;
            fileCulvert.Wall.depthBurial-=frontFill;
            fileCulvert.Wall.heightStem -= frontFill;
            #endregion

            reader.Dispose();
            readFile.Dispose();
            return fileCulvert;
        }

        /// <summary>
        /// Formats decimal feet as feet-and-inches text and leaves the inch part to
        /// ConvertDecimalInchesToInchesString. The two methods call each other: this one for inputs
        /// under a foot, that one for 12 inches or more. Example: 7.5 gives 7'-6".
        /// </summary>
        public string ConvertDecimalFeetToFeetInchesString(float rLength)
        {
            var sInches = "";
            // Under one foot the text holds inches only, so 0.5 gives 6" and 0.25 gives 3".
            if (rLength < 1)
            {
                sInches = ConvertDecimalInchesToInchesString(rLength*12);
            }
            else
            {
                var iIntFeet = (int) rLength;
                rLength -= iIntFeet;
                // A remainder of 0.99 ft or more rounds up to the next whole foot with 0".
                // Example: 12.995 gives 13'-0", while 12.985 leaves 0.985 ft = 11.82 in, which
                // prints as 12'-11 13/16".
                if (rLength >= 0.99f)
                {
                    iIntFeet += 1;
                    sInches = "0\"";
                }
                else sInches = ConvertDecimalInchesToInchesString(rLength*12);

                // Feet and a hyphen are prefixed to the inch text, so a whole number such as 5.0
                // prints 5'-0".
                sInches = iIntFeet + "'-" + sInches;
            }
            return sInches;
        }

        /// <summary>
        /// Formats decimal inches as whole inches plus the nearest sixteenth, and defers to the
        /// feet formatter from 12 inches up.
        /// </summary>
        public string ConvertDecimalInchesToInchesString(float rLength)
        {
            var sResult = "";

            if (rLength >= 12) { sResult = ConvertDecimalFeetToFeetInchesString(rLength/12); }
            else
            {
                var iIntInch = (int) rLength;
                rLength -= iIntInch;

                // Each bucket is centred on a sixteenth, with its edges at the odd thirty-seconds,
                // so the fraction rounds to the nearest sixteenth. Example: 3.30 leaves 0.30,
                // which is below 0.34375 and prints 3 5/16". A remainder under 0.03125 prints no
                // fraction.
                if (rLength < .03125)
                {
                    sResult = "";
                }
                else if (rLength < .09375) { sResult = " 1/16"; }
                else if (rLength < .15625) { sResult = " 1/8"; }
                else if (rLength < .21875) { sResult = " 3/16"; }
                else if (rLength < .28125) { sResult = " 1/4"; }
                else if (rLength < .34375) { sResult = " 5/16"; }
                else if (rLength < .40625) { sResult = " 3/8"; }
                else if (rLength < .46875) { sResult = " 7/16"; }
                else if (rLength < .53125) { sResult = " 1/2"; }
                else if (rLength < .59375) { sResult = " 9/16"; }
                else if (rLength < .65625) { sResult = " 5/8"; }
                else if (rLength < .71875) { sResult = " 11/16"; }
                else if (rLength < .78125) { sResult = " 3/4"; }
                else if (rLength < .84375) { sResult = " 13/16"; }
                else if (rLength < .90625) { sResult = " 7/8"; }
                else if (rLength < .96875) { sResult = " 15/16"; }
                else
                {
                    // A remainder of 0.96875 or more rounds up to the next whole inch with no
                    // fraction, so 0.98 prints 1" and 11.99 prints 12".
                    sResult = "";
                    iIntInch += 1;
                }

                // With no whole inches, a fraction prints alone with its leading space, such as "
                // 1/2"", and zero with no fraction prints 0". Otherwise the whole number comes
                // before the fraction.
                if (iIntInch == 0 && sResult != "") sResult += "\"";
                else sResult = iIntInch + sResult + @"""";
            }
            return sResult;
        }

        /// <summary>
        /// Maps the single-value fields of the streamed layout onto the newer structure. Concrete
        /// and haunch values are split into top/bottom and X/Y, the legacy truck becomes an
        /// analysis truck, and both reinforcement libraries take their type and spec from stored
        /// enums. ReadData calls it as its last step, so these overwrites happen on every streamed
        /// load and never on the BinaryFormatter path.
        /// </summary>
        public void ConvertToNewVersion()
        {
            ConcreteStrength_Top = m_rConcreteStrength;
            ConcreteStrength_Bot = m_rConcreteStrength;

            ConcreteDensity_Top = m_rConcreteDensity;
            ConcreteDensity_Bot = m_rConcreteDensity;

            ConcreteElasticity_Top = m_rConcreteElasticity;
            ConcreteElasticity_Bot = m_rConcreteElasticity;

            m_rTopHaunchX = m_rTopHaunch;
            m_rTopHaunchY = m_rTopHaunch;
            m_rBottomHaunchX = m_rBottomHaunch;
            m_rBottomHaunchY = m_rBottomHaunch;

            #region LLs

            //3.0 version only ran HL_93 analysis.  
            //4.0 version, need to handle users choice.  Will be a difference in analysis result based on this.


            string matchingKey = Truck.Name;

            //vehicle loads
            var newTruck = Truck;
            newTruck.IncludeInAnalysis = true;
            
            
            // The MPF and DLA settings come from the fields read in the block above version 2.11.
            // Older files leave them at false and 0, since those fields have no initializers.
            newTruck.MPF = m_rUserDefinedMPF;
            newTruck.OverrideMPF = m_bOverrideMPF;
            
            // Rating load factors and both rating flags get fixed values for every converted
            // truck; the streamed layout holds no slots for them.
            newTruck.Legal_LoadFactor = 1.75;
            newTruck.Permit_LoadFactor = 1.35;
            newTruck.InvLoadFactor = 1.75;
            newTruck.OpLoadFactor = 1.35;

            newTruck.Inv_Rating = true;
            newTruck.Op_Rating = true;

            newTruck.DLA_override = m_bOverrideDLA;
            newTruck.DLA_specify = m_rUserDefinedDLA;

            newTruck.LaneLoad = m_rLaneLoad;

            // Exactly one of StrengthI and StrengthII ends up true, and TruckType follows it: a
            // stored Strength II flag gives a "Permit" truck, otherwise the truck is "Design".
            if (m_bUseStrengthII)
            {
                newTruck.StrengthII = true;
                newTruck.StrengthI = false;                
                newTruck.TruckType = "Permit";
            }
            else
            {
                newTruck.StrengthI = true;
                newTruck.StrengthII = false;                
                newTruck.TruckType = "Design";
            }            
            
            Trucks.AddAnalysisTruck(newTruck);
            #endregion LLs

            #region Reinforcement

            // Both libraries are set together so they agree: Rebar gives "REBAR" and Types.Rebar,
            // and any other reinforcement type gives "MESH" and Types.Mesh.
            if (m_eReinforcementType == ReinforcementTypes.Rebar)
            {
                Reinforcement.ReinforcementType = "REBAR";
                ReinforcementLib.ReinType = Types.Rebar;
            }
            else
            {
                Reinforcement.ReinforcementType = "MESH";
                ReinforcementLib.ReinType = Types.Mesh;
            }

            // US units give the US spec, and every other unit type is treated as metric. The UB
            // spec that ReadFromFile's string fallback can choose is never produced by this
            // method.
            if (m_eUnits == UnitTypes.US)
            {
                Reinforcement.SpecType = "US";
                ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.US;
            }
            else
            {
                Reinforcement.SpecType = "METRIC";
                ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.Metric;
            }
            #endregion

            #region V5.1, BOSS transition

            LL_ParadigmShift = 2.0;
            #endregion
        }

        /// <summary>
        /// Runs before BinaryFormatter restores the stored fields. Each value assigned here is what
        /// remains for a stream without that field, and a stream that has the field overwrites it.
        /// Several of these defaults differ from the initializers that new or ReadData-loaded
        /// instances get, for example EpoxyType None instead of TopBarsOnly and peakGroundAccel
        /// 0.42 instead of 0.3.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializing_Method(StreamingContext context)
        {
            // With None, WallJointLocationValue returns the stored offset, which stays 0 unless
            // the stream supplies one.
            WallJointLocation = WallJointLocations.None; //v5
            BuoyancyCheck = false;
            PressureHead = 0;
            SoilPoissons = 0.5;
            FssLimit = 1.0;
            LoadFactorEQ = 1.0f; //5.9 LL surcharge uses EQ load factor
            seismicAnalysis = false; //v5.10, true if seismic analysis is opted
            groundInterface = SlipInterface.No_slip;//new v5.11
            // 0.292 × 5000 = 1460, against an initializer of 4000 for new instances.
            groundShearModulus = 0.292 * 5000;//new v5.11, for backwards compatiblity, Table C3.1-2 in kip/in2 (for GMax 5000, Cohesionless saturated silty)
            peakGroundAccel = 0.42;//6B 14.6, Figure 14.6.4-2
            
            // Both ACI 350 settings are created with ApplyEnvironmentalFactors off for any stream
            // that does not store them.
            ACI350_Flexure = new ACI_350() { ApplyEnvironmentalFactors = false };
            ACI350_Shear = new ACI_350() { ApplyEnvironmentalFactors = false };

            // Seeding the transverse flag with false lets OnDeserialized_Method convert a stream
            // that stores only the longitudinal CombineAxleOverlaps flag, because that conversion
            // needs both flags non-null. The transverse distribution then becomes DoNotCombine.
            CombineAxleOverlapsTransverse = false;

            LoadFactorMultiplier_DesignMode = 1.0;
            LoadFactorMultiplier_AnalysisMode = 1;
            ApplyLSwithoutLL = false;

            WaterPressure = WaterPressureDirections.Interior;

            UseTable12_5_5forPM = false;

            // OnDeserialized_Method can still change this to TopBarsOnly when the obsolete epoxy
            // flag was stored true.
            EpoxyType = BarEpoxyTypes.None;
            IncludeBottomCornerBars = true;
            IncludeTopCornerBars = true;

            AlwaysCalculateDeflection = false;  

            MaxReinforcementCoeff = 0.75;
    
            // FoundationModel and SubgradeModulus have no initializers, so a new instance holds
            // the enum's zero value and 0 until they are assigned; this hook gives deserialized
            // ones Uniform and 250.
            FoundationModel = FoundationModels.Uniform;
            SubgradeModulus = 250d;
        }
        #endregion

        #region [ PUBLIC METHODS ]

        /// <summary>
        /// Reads the streamed layout field by field, in exactly the order WriteData writes it. A
        /// change to either method has to be mirrored in the other, or every later value is
        /// misread. Blocks that later versions added are guarded by comparisons with the stored
        /// version, so older files skip data they never held and those fields keep their current
        /// values. IOException and ObjectDisposedException propagate to the caller.
        /// </summary>
        public void ReadData(BinaryReader br)
        {
            try
            {
                var thisAssembly = Assembly.GetExecutingAssembly();
                var thisAssemblyVersion = thisAssembly.GetName().Version;
                var thisFileVersion = thisAssemblyVersion.Major + thisAssemblyVersion.Minor / 100f;

                // The stored version is read as a double and narrowed to float, and all later
                // gates compare against float literals. VersionNumber keeps it as text. Because
                // the writer stores Major + Minor / 100 of its assembly version, assembly version
                // 4.3 is saved and shown as 4.03.
                var dataFileVersion = (float)br.ReadDouble();
                VersionNumber = Convert.ToString(dataFileVersion);

                m_sProjectName = br.ReadString();
                m_sTask = br.ReadString();
                m_sClient = br.ReadString();
                m_sJobNo = br.ReadString();
                m_sDesigner = br.ReadString();
                // Enums are stored as their integer values, so reordering or renumbering any of
                // these enum types changes the meaning of every existing file.
                m_eSpecification = (SpecificationTypes)br.ReadInt32();
                m_eUnits = (UnitTypes)br.ReadInt32();
                m_eDesignMethod = (DesignMethodTypes)br.ReadInt32();
                m_eCulvertType = (CulvertTypes)br.ReadInt32();
                m_eProgramOperation = (ProgramOperationTypes)br.ReadInt32();
                m_eAgencyType = (AgencyType)br.ReadInt32();
                m_sCulvertName = br.ReadString();
                m_iNoBoxes = br.ReadInt32();
                // Doubles are narrowed to float to match the fields. WriteData widens them again,
                // and a float widened to double and narrowed back is unchanged, so values survive
                // a round trip.
                m_rClearSpan = (float)br.ReadDouble();
                m_rClearHeight = (float)br.ReadDouble();
                m_rFillDepth = (float)br.ReadDouble();
                m_rLength = (float)br.ReadDouble();
                m_rOptionalMinTopSlab = (float)br.ReadDouble();
                m_rOptionalMinBottomSlab = (float)br.ReadDouble();
                m_rOptionalMinExteriorWall = (float)br.ReadDouble();
                m_rOptionalMinInteriorWall = (float)br.ReadDouble();
                m_rAddedThicknessForBottomSlab = (float)br.ReadDouble();
                m_rTopHaunch = (float)br.ReadDouble();
                m_rBottomHaunch = (float)br.ReadDouble();
                m_rCulvertSkewAngle = (float)br.ReadDouble();
                m_rLeftEndSkewAngle = (float)br.ReadDouble();
                m_rRightEndSkewAngle = (float)br.ReadDouble();
                m_eBottomSlabSupport = (BottomSlabSupportTypes)br.ReadInt32();
                m_rTopSlabThickness = (float)br.ReadDouble();
                m_rBottomSlabThickness = (float)br.ReadDouble();
                m_rExteriorWallThickness = (float)br.ReadDouble();
                m_rInteriorWallThickness = (float)br.ReadDouble();
                m_rConcreteStrength = (float)br.ReadDouble();
                m_rConcreteDensity = (float)br.ReadDouble();
                m_rConcreteElasticity = (float)br.ReadDouble();
                m_eConcreteType = (ConcreteTypes)br.ReadInt32();
                m_rSteelYield = (float)br.ReadDouble();
                m_rSteelAllowStress = (float)br.ReadDouble();
                m_rSteelElasticity = (float)br.ReadDouble();
                m_bSteelEpoxyCoated = br.ReadBoolean();
                m_rSoilDensity = (float)br.ReadDouble();
                m_rCoverExteriorTopSlab = (float)br.ReadDouble();
                m_rCoverExteriorBottomSlab = (float)br.ReadDouble();
                m_rCoverExteriorWalls = (float)br.ReadDouble();
                m_rCoverInterior = (float)br.ReadDouble();
                m_eExposureFactorType = (ExposureFactorTypes)br.ReadInt32();
                m_rExposureFactorUserDefinedValueLRFD = (float)br.ReadDouble();
                m_rExposureFactorUserDefinedValueSTND = (float)br.ReadDouble();
                m_eFixityCodeTopSlab = (FixityCodeTypes)br.ReadInt32();
                m_eFixityCodeBottomSlab = (FixityCodeTypes)br.ReadInt32();
                m_eFixityCodeExteriorWall = (FixityCodeTypes)br.ReadInt32();
                m_eFixityCodeInteriorWall = (FixityCodeTypes)br.ReadInt32();
                m_bIndividualTopAndBottomSlabDesign = br.ReadBoolean();
                m_bIndividualInteriorAndExteriorWallDesign = br.ReadBoolean();
                m_bConsiderHuanchesInAnalysis = br.ReadBoolean();
                m_bCheckStressesAtZeroFill = br.ReadBoolean();
                m_bIncludeInfluenceLinePrintout = br.ReadBoolean();
                m_eLiveLoadDeflectionCriteria = (LiveLoadDeflectionCriteriaTypes)br.ReadInt32();
                m_eTruckType = (TruckTypes)br.ReadInt32();
                m_rWheelLoadsForSpecialLoad = (float)br.ReadDouble();
                m_rWheelLoadsForOverloadTruck = (float)br.ReadDouble();
                m_rOverstressFactor = (float)br.ReadDouble();
                m_bIncludeLaneLoad = br.ReadBoolean();
                m_rLaneLoad = (float)br.ReadDouble();
                m_bConsiderMilitaryLiveLoad = br.ReadBoolean();
                m_rDepthMeasuredFromTopOfSlab = (float)br.ReadDouble();
                m_bNeglectDepthsGreaterThan8FeetOrSpanLength = br.ReadBoolean();
                m_bUse2FeetOfSurcharge = br.ReadBoolean();
                m_rFWS = (float)br.ReadDouble();
                m_rConcLoad1Distance = (float)br.ReadDouble();
                m_rConcLoad1Magnitude = (float)br.ReadDouble();
                m_rConcLoad2Distance = (float)br.ReadDouble();
                m_rConcLoad2Magnitude = (float)br.ReadDouble();
                m_rConcLoad3Distance = (float)br.ReadDouble();
                m_rConcLoad3Magnitude = (float)br.ReadDouble();
                m_rSoilEquivalentFluidPressureMax = (float)br.ReadDouble();
                m_rSoilEquivalentFluidPressureMin = (float)br.ReadDouble();
                m_bConsiderInternalWaterPressure = br.ReadBoolean();
                m_eCornerBarCombination = (CornerBarsCombinationsTypes)br.ReadInt32();
                m_rLoadFactorStrengthIDC = (float)br.ReadDouble();
                m_rLoadFactorStrengthIDW = (float)br.ReadDouble();
                m_rLoadFactorStrengthIEH = (float)br.ReadDouble();
                m_rLoadFactorStrengthIEV = (float)br.ReadDouble();
                m_rLoadFactorStrengthILL = (float)br.ReadDouble();
                m_rLoadFactorStrengthIIDC = (float)br.ReadDouble();
                m_rLoadFactorStrengthIIDW = (float)br.ReadDouble();
                m_rLoadFactorStrengthIIEH = (float)br.ReadDouble();
                m_rLoadFactorStrengthIIEV = (float)br.ReadDouble();
                m_rLoadFactorStrengthIILL = (float)br.ReadDouble();
                m_rResistanceFactorShear = (float)br.ReadDouble();
                m_rResistanceFactorMoment = (float)br.ReadDouble();
                m_bLoadAndResistanceFactorsAutomatic = br.ReadBoolean();

                #region Read Bar Schedule Read  >> csv444

                int bm_Count, i;
                CBarMark oBarMark = new CBarMark();
                bm_Count = br.ReadInt32();
                // Clearing first keeps marks from an earlier read out of the schedule. The count
                // comes first, and each CBarMark then reads itself, using the file version to
                // choose its own layout.
                m_oBarSchedule.Clear();
                for (i = 0; i < bm_Count; i++)
                {
                    oBarMark = new CBarMark();
                    oBarMark.ReadData(br, dataFileVersion);
                    m_oBarSchedule.AddBarMark(oBarMark);
                }
                #endregion

                #region V2.2 Changes
                // Above version 1: the Strength II choice, the fill-depth range, the legacy truck
                // and the traffic direction. Files at 1 or below keep the initializers, for
                // example UseRangeOfFillDepths false.
                if (dataFileVersion > 1)
                {
                    m_bUseStrengthII = br.ReadBoolean();
                    m_bUseRangeOfFillDepths = br.ReadBoolean();
                    m_rMaxFillDepth = (float)br.ReadDouble();
                    m_rMinFillDepth = (float)br.ReadDouble();
                    m_rFillDepthIncrement = (float)br.ReadDouble();
                    // The truck reads its own fields from the same reader, so its layout has to
                    // stay in step with CTruck.WriteData as called from WriteData.
                    m_oTruck.ReadData(br);
                    m_eTrafficDir = (TrafficDirectionTypes)br.ReadInt32();
                }
                #endregion

                #region v3.2 changes
                // Above 1.11: skew handling and display options; older files keep the
                // initializers, such as IncludeImpactOnBottomSlab true.
                if (dataFileVersion > 1.11f)
                {
                    m_bAutomaticallyAccountForSkewEffects = br.ReadBoolean();
                    m_bIncludeImpactOnBottomSlab = br.ReadBoolean();
                    m_bDisplayIntermediateResults = br.ReadBoolean();
                    m_bDisplayVariableDepthResults = br.ReadBoolean();
                }
                #endregion

                #region v3.8 changes
                // Only shows a message; reading continues in the same field order.
                if (dataFileVersion < 1.1f)
                {
                    MessageBox.Show("This is an SolmeVan Beta V1 file. The vehicle properties have " +
                                    "changed significantly and are not backward compatible.\n\nThe HL-93 truck will be " +
                                    "selected by default. To edit the vehicle or choose a new truck from the library, " +
                                    "go to the Loads dialog box.", @"SolmeVan Beta V1 File", MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                }
                #endregion

                #region v4.0
                // Above 1.8: surcharge depth and everything through the shear zones. WriteData
                // writes these under two separate regions but back to back, so one gate covers
                // both. The else branch converts files that predate them.
                if (dataFileVersion > 1.8f)
                {
                    m_rSurchargeDepth = (float)br.ReadDouble();
                    m_bLimitDistributionWidthToCulvertLengthFillLessThanTwoFeet = br.ReadBoolean();
                    m_bLimitDistributionWidthToCulvertLengthFillGreaterThanTwoFeet = br.ReadBoolean();
                    m_iMaxNumberOfLanes = br.ReadInt32();
                    m_bDesignMaxNumberOfLanes = br.ReadBoolean();
                    m_rReinforcingDiameter = (float)br.ReadDouble();
                    m_rShearSteelYield = (float)br.ReadDouble();
                    m_eSlopeFactorType = (SlopeFactorTypes)br.ReadInt32();
                    m_rSlopeFactorUserDefined = (float)br.ReadDouble();
                    m_eFeFactorType = (FeFactorTypes)br.ReadInt32();
                    m_rFeFactorUserDefined = (float)br.ReadDouble();
                    m_rLoadFactorDCMaximum = (float)br.ReadDouble();
                    m_rLoadFactorDCMinimum = (float)br.ReadDouble();
                    m_rLoadFactorDWMaximum = (float)br.ReadDouble();
                    m_rLoadFactorDWMinimum = (float)br.ReadDouble();
                    m_rLoadFactorEHMaximum = (float)br.ReadDouble();
                    m_rLoadFactorEHMinimum = (float)br.ReadDouble();
                    m_rLoadFactorEVMaximum = (float)br.ReadDouble();
                    m_rLoadFactorEVMinimum = (float)br.ReadDouble();
                    m_rLoadFactorWAMaximum = (float)br.ReadDouble();
                    m_rLoadModifierDuctility = (float)br.ReadDouble();
                    m_rLoadModifierImportance = (float)br.ReadDouble();
                    m_rLoadModifierRedundancy_nonEarth = (float)br.ReadDouble();
                    m_eReinforcementType = (ReinforcementTypes)br.ReadInt32();

                    #region Rebar Conversion Look up
                    // For mesh schedules each mark's Size is rewritten according to the stored
                    // version; rebar schedules are left exactly as read.
                    if (m_eReinforcementType == ReinforcementTypes.Mesh)
                    {
                        for (i = 0; i < m_oBarSchedule.Quantity; i++)
                        {
                            oBarMark = m_oBarSchedule.GetBarMark(i);
                            // The branches are tried oldest first: below 2.14 uses the first
                            // table, below 2.41 the second, below 2.53 multiplies by 10, and 2.53
                            // or later leaves Size alone. Example: Size 10 becomes 550 at version
                            // 2.10 and at 2.30, becomes 100 at 2.50, and stays 10 at 2.60.
                            if (dataFileVersion < 2.14f)
                            {
                                // Any Size not listed in this table, including 0 and anything
                                // above 32, becomes 0.
                                if (oBarMark.Size == 32) oBarMark.Size = 4500;
                                else if (oBarMark.Size == 31) oBarMark.Size = 3400;
                                else if (oBarMark.Size == 30) oBarMark.Size = 3100;
                                else if (oBarMark.Size == 29) oBarMark.Size = 2500;
                                else if (oBarMark.Size == 28) oBarMark.Size = 2300;
                                else if (oBarMark.Size == 27) oBarMark.Size = 2000;
                                else if (oBarMark.Size == 26) oBarMark.Size = 1800;
                                else if (oBarMark.Size == 25) oBarMark.Size = 1600;
                                else if (oBarMark.Size == 24) oBarMark.Size = 1500;
                                else if (oBarMark.Size == 23) oBarMark.Size = 1400;
                                else if (oBarMark.Size == 22) oBarMark.Size = 1200;
                                else if (oBarMark.Size == 21) oBarMark.Size = 1100;
                                else if (oBarMark.Size == 20) oBarMark.Size = 1050;
                                else if (oBarMark.Size == 19) oBarMark.Size = 1000;
                                else if (oBarMark.Size == 18) oBarMark.Size = 950;
                                else if (oBarMark.Size == 17) oBarMark.Size = 900;
                                else if (oBarMark.Size == 16) oBarMark.Size = 850;
                                else if (oBarMark.Size == 15) oBarMark.Size = 800;
                                else if (oBarMark.Size == 14) oBarMark.Size = 750;
                                else if (oBarMark.Size == 13) oBarMark.Size = 700;
                                else if (oBarMark.Size == 12) oBarMark.Size = 650;
                                else if (oBarMark.Size == 11) oBarMark.Size = 600;
                                else if (oBarMark.Size == 10) oBarMark.Size = 550;
                                else if (oBarMark.Size == 9) oBarMark.Size = 500;
                                else if (oBarMark.Size == 8) oBarMark.Size = 450;
                                else if (oBarMark.Size == 7) oBarMark.Size = 400;
                                else if (oBarMark.Size == 6) oBarMark.Size = 350;
                                else if (oBarMark.Size == 5) oBarMark.Size = 300;
                                else if (oBarMark.Size == 4) oBarMark.Size = 290;
                                else if (oBarMark.Size == 3) oBarMark.Size = 250;
                                else if (oBarMark.Size == 2) oBarMark.Size = 210;
                                else if (oBarMark.Size == 1) oBarMark.Size = 200;
                                else oBarMark.Size = 0;
                            }
                            else if (dataFileVersion < 2.41f)
                            {
                                // Any Size outside 1 to 68 becomes 0.
                                if (oBarMark.Size == 1) oBarMark.Size = 200;
                                else if (oBarMark.Size == 2) oBarMark.Size = 210;
                                else if (oBarMark.Size == 3) oBarMark.Size = 250;
                                else if (oBarMark.Size == 4) oBarMark.Size = 290;
                                else if (oBarMark.Size == 5) oBarMark.Size = 300;
                                else if (oBarMark.Size == 6) oBarMark.Size = 350;
                                else if (oBarMark.Size == 7) oBarMark.Size = 400;
                                else if (oBarMark.Size == 8) oBarMark.Size = 450;
                                else if (oBarMark.Size == 9) oBarMark.Size = 500;
                                else if (oBarMark.Size == 10) oBarMark.Size = 550;
                                else if (oBarMark.Size == 11) oBarMark.Size = 600;
                                else if (oBarMark.Size == 12) oBarMark.Size = 650;
                                else if (oBarMark.Size == 13) oBarMark.Size = 700;
                                else if (oBarMark.Size == 14) oBarMark.Size = 750;
                                else if (oBarMark.Size == 15) oBarMark.Size = 800;
                                else if (oBarMark.Size == 16) oBarMark.Size = 850;
                                else if (oBarMark.Size == 17) oBarMark.Size = 900;
                                else if (oBarMark.Size == 18) oBarMark.Size = 950;
                                else if (oBarMark.Size == 19) oBarMark.Size = 1000;
                                else if (oBarMark.Size == 20) oBarMark.Size = 1050;
                                else if (oBarMark.Size == 21) oBarMark.Size = 1100;
                                else if (oBarMark.Size == 22) oBarMark.Size = 1150;
                                else if (oBarMark.Size == 23) oBarMark.Size = 1200;
                                else if (oBarMark.Size == 24) oBarMark.Size = 1250;
                                else if (oBarMark.Size == 25) oBarMark.Size = 1300;
                                else if (oBarMark.Size == 26) oBarMark.Size = 1350;
                                else if (oBarMark.Size == 27) oBarMark.Size = 1400;
                                else if (oBarMark.Size == 28) oBarMark.Size = 1450;
                                else if (oBarMark.Size == 29) oBarMark.Size = 1500;
                                else if (oBarMark.Size == 30) oBarMark.Size = 1550;
                                else if (oBarMark.Size == 31) oBarMark.Size = 1600;
                                else if (oBarMark.Size == 32) oBarMark.Size = 1650;
                                else if (oBarMark.Size == 33) oBarMark.Size = 1700;
                                else if (oBarMark.Size == 34) oBarMark.Size = 1750;
                                else if (oBarMark.Size == 35) oBarMark.Size = 1800;
                                else if (oBarMark.Size == 36) oBarMark.Size = 1850;
                                else if (oBarMark.Size == 37) oBarMark.Size = 1900;
                                else if (oBarMark.Size == 38) oBarMark.Size = 1950;
                                else if (oBarMark.Size == 39) oBarMark.Size = 2000;
                                else if (oBarMark.Size == 40) oBarMark.Size = 2050;
                                else if (oBarMark.Size == 41) oBarMark.Size = 2100;
                                else if (oBarMark.Size == 42) oBarMark.Size = 2150;
                                else if (oBarMark.Size == 43) oBarMark.Size = 2200;
                                else if (oBarMark.Size == 44) oBarMark.Size = 2250;
                                else if (oBarMark.Size == 45) oBarMark.Size = 2300;
                                else if (oBarMark.Size == 46) oBarMark.Size = 2350;
                                else if (oBarMark.Size == 47) oBarMark.Size = 2400;
                                else if (oBarMark.Size == 48) oBarMark.Size = 2450;
                                else if (oBarMark.Size == 49) oBarMark.Size = 2500;
                                else if (oBarMark.Size == 50) oBarMark.Size = 2550;
                                else if (oBarMark.Size == 51) oBarMark.Size = 2600;
                                else if (oBarMark.Size == 52) oBarMark.Size = 2650;
                                else if (oBarMark.Size == 53) oBarMark.Size = 2700;
                                else if (oBarMark.Size == 54) oBarMark.Size = 2750;
                                else if (oBarMark.Size == 55) oBarMark.Size = 2800;
                                else if (oBarMark.Size == 56) oBarMark.Size = 2850;
                                else if (oBarMark.Size == 57) oBarMark.Size = 2900;
                                else if (oBarMark.Size == 58) oBarMark.Size = 2950;
                                else if (oBarMark.Size == 59) oBarMark.Size = 3000;
                                else if (oBarMark.Size == 60) oBarMark.Size = 3050;
                                else if (oBarMark.Size == 61) oBarMark.Size = 3100;
                                else if (oBarMark.Size == 62) oBarMark.Size = 3150;
                                else if (oBarMark.Size == 63) oBarMark.Size = 3200;
                                else if (oBarMark.Size == 64) oBarMark.Size = 3250;
                                else if (oBarMark.Size == 65) oBarMark.Size = 3300;
                                else if (oBarMark.Size == 66) oBarMark.Size = 3350;
                                else if (oBarMark.Size == 67) oBarMark.Size = 3400;
                                else if (oBarMark.Size == 68) oBarMark.Size = 4500;
                                else oBarMark.Size = 0;
                            }
                            else if (dataFileVersion < 2.53f)
                            {
                                // Example: Size 45 at version 2.50 becomes 450.
                                oBarMark.Size *= 10;
                            }
                        }
                    }
                    #endregion

                    // These come after the remap because the stream places them after the
                    // reinforcement type that the remap needs.
                    m_rPMDiagramExteriorWalls = (float)br.ReadDouble();
                    m_rPMDiagramInteriorWalls = (float)br.ReadDouble();
                    m_rPMDiagramSlabs = (float)br.ReadDouble();
                    m_rLoadFactorBetaD = (float)br.ReadDouble();
                    m_rLoadFactorBetaLGroupI = (float)br.ReadDouble();
                    m_rLoadFactorBetaLGroupIB = (float)br.ReadDouble();
                    m_rLoadFactorGamma = (float)br.ReadDouble();
                    m_bUserDefinedLongitudinalSteel = br.ReadBoolean();
                    m_rLiveLoadDeflectionCriteriaUserDefined = (float)br.ReadDouble();
                    m_rKFactor = (float)br.ReadDouble();
                    m_bCheckSlenderness = br.ReadBoolean();
                    MeshType = (MeshTypes)br.ReadInt32();
                    m_iAxleIncrementForMovingLoadAnalysis = br.ReadInt32();
                    m_bIncludeShearSteel = br.ReadBoolean();
                    m_bUseHaunchesInAnalysisModel = br.ReadBoolean();

                    SHEARSTEELZONE oShearZone;
                    oShearZone = new SHEARSTEELZONE();
                    // The four shear-zone lists are each cleared and refilled from their own
                    // count, in the order bottom exterior, bottom interior, top exterior, top
                    // interior, which matches WriteData.
                    bm_Count = br.ReadInt32();
                    m_oShearSteelZonesBottomSlabExteriorCells.Clear();
                    for (i = 0; i < bm_Count; i++)
                    {   
                        // Object-initializer assignments run in written order, so the four doubles
                        // are consumed as Area, EndDistance, Length, StartDistance, the order
                        // WriteData writes them.
                        oShearZone = new SHEARSTEELZONE()
                        {
                        Area = (float)br.ReadDouble(),
                        EndDistance = (float)br.ReadDouble(),
                        Length = (float)br.ReadDouble(),
                        StartDistance = (float)br.ReadDouble(),
                        };
                        m_oShearSteelZonesBottomSlabExteriorCells.Add(oShearZone);
                    }
                    bm_Count = br.ReadInt32();
                    m_oShearSteelZonesBottomSlabInteriorCells.Clear();
                    for (i = 0; i < bm_Count; i++)
                    {   
                        oShearZone = new SHEARSTEELZONE()
                        {
                        Area = (float)br.ReadDouble(),
                        EndDistance = (float)br.ReadDouble(),
                        Length = (float)br.ReadDouble(),
                        StartDistance = (float)br.ReadDouble(),
                        };
                        m_oShearSteelZonesBottomSlabInteriorCells.Add(oShearZone);
                    }
                    bm_Count = br.ReadInt32();
                    m_oShearSteelZonesTopSlabExteriorCells.Clear();
                    for (i = 0; i < bm_Count; i++)
                    {   
                        oShearZone = new SHEARSTEELZONE()
                        {
                        Area = (float)br.ReadDouble(),
                        EndDistance = (float)br.ReadDouble(),
                        Length = (float)br.ReadDouble(),
                        StartDistance = (float)br.ReadDouble(),
                        };
                        m_oShearSteelZonesTopSlabExteriorCells.Add(oShearZone);
                    }
                    bm_Count = br.ReadInt32();
                    m_oShearSteelZonesTopSlabInteriorCells.Clear();
                    for (i = 0; i < bm_Count; i++)
                    {   
                        oShearZone = new SHEARSTEELZONE()
                        {
                        Area = (float)br.ReadDouble(),
                        EndDistance = (float)br.ReadDouble(),
                        Length = (float)br.ReadDouble(),
                        StartDistance = (float)br.ReadDouble(),
                        };
                        m_oShearSteelZonesTopSlabInteriorCells.Add(oShearZone);
                    }
                }
                else
                {
                    //boolean = true, surcharge depth = 2
                    //boolean = false, surcharge depth = 0
                    if (m_bUse2FeetOfSurcharge) m_rSurchargeDepth = 2.0f;
                    else m_rSurchargeDepth = 0.0f;
                    // Old files stored only the flag: true becomes a surcharge depth of 2 and
                    // false becomes 0, after which the flag is forced true. The depth has to be
                    // derived before the flag is overwritten, or it would always be 2.
                    m_bUse2FeetOfSurcharge = true;

                    //load factors name change
                    m_rLoadFactorDCMaximum = m_rLoadFactorStrengthIDC;
                    // With the DC line above, the Strength I DC, DW, EH and EV values seed the
                    // maximum factors for files that predate them.
                    m_rLoadFactorDWMaximum = m_rLoadFactorStrengthIDW;
                    m_rLoadFactorEHMaximum = m_rLoadFactorStrengthIEH;
                    m_rLoadFactorEVMaximum = m_rLoadFactorStrengthIEV;
                }
                #endregion

                #region v4.3
                // From here on each small block is read only when the stored version exceeds its
                // threshold. WriteData writes all of them unconditionally in this same order.
                if (dataFileVersion > 2.01f)
                {
                    m_bAlwaysIncludeDistSteel = br.ReadBoolean();
                    m_bCombineAxleOverlaps = br.ReadBoolean();
                }

                if (dataFileVersion > 2.02f)
                {
                    m_rAggregateMaximumSize = (float)br.ReadDouble();
                    m_rCoverInteriorBot = (float)br.ReadDouble();
                }

                if (dataFileVersion > 2.06f)
                {
                    m_rAsMaxUsedInVcCalcs = (float)br.ReadDouble();
                }

                if (dataFileVersion > 2.09f)
                {
                    m_bUseMaxMomentWithMaxShear = br.ReadBoolean();
                    m_bLeftNodeOnRollers = br.ReadBoolean();
                    m_bExtendCriticalSection = br.ReadBoolean();
                }
                else
                {
                    // Files at 2.09 or below force the surcharge flag true here as well, whatever
                    // the conversion above produced.
                    m_bUse2FeetOfSurcharge = true;
                }

                if (dataFileVersion > 2.11f)
                {
                    m_rConditionFactor = (float)br.ReadDouble();
                    m_rSystemFactor = (float)br.ReadDouble();
                    m_bOverrideMPF = br.ReadBoolean();
                    m_rUserDefinedMPF = (float)br.ReadDouble();
                    m_bOverrideDLA = br.ReadBoolean();
                    m_rUserDefinedDLA = (float)br.ReadDouble();
                }
                // Above 2.13 the uniform added dead load and a separate top interior cover are
                // stored.
                if (dataFileVersion > 2.13f)
                {
                    m_rAddUniformDeadLoad = (float)br.ReadDouble();
                    m_rCoverInteriorTop = (float)br.ReadDouble();
                }
                else
                {
                    // Without a stored top interior cover, the single interior cover is used for
                    // the top face.
                    m_rCoverInteriorTop = m_rCoverInterior;
                }

                if (dataFileVersion > 2.14f)
                {
                    m_bIgnoreAxialThrust = br.ReadBoolean();
                }

                if (dataFileVersion > 2.15f)
                {
                    m_bAlwaysDistributeWheelLoad = br.ReadBoolean();
                }

                if (dataFileVersion > 2.16f)
                {
                    m_rLoadModifierRedundancy_Earth = (float)br.ReadDouble();
                    m_rPMDiagramPhiFactorComp = (float)br.ReadDouble();
                    m_rPMDiagramPhiFactorTens = (float)br.ReadDouble();
                    m_eLongSteelCalcMethod = (LongitudinalSteelCalcMethods)br.ReadInt32();
                    m_bAlwaysCheckIterativeBetaMethod = br.ReadBoolean();
                    m_bIncludeLLSurcharge = br.ReadBoolean();
                    m_rTrackWidth = (float)br.ReadDouble();
                    m_rLateralPressureCoefficientMax = (float)br.ReadDouble();
                    m_rLateralPressureCoefficientMin = (float)br.ReadDouble();
                }

                if (dataFileVersion > 2.19f)
                {
                    m_bComputeLLSurchargeHt = br.ReadBoolean();
                    m_bUseLRFDEq12_10_4_2_4a_1 = br.ReadBoolean();
                    m_rNuMult = (float)br.ReadDouble();
                }

                // The last gated block; files at 2.56 or below keep the Gamma and Fr initializers.
                if (dataFileVersion > 2.56f)
                {
                    m_rGammaFactor1 = (float)br.ReadDouble();
                    m_rGammaFactor2 = (float)br.ReadDouble();
                    m_rGammaFactor3 = (float)br.ReadDouble();
                    m_rFrFactor1 = (float)br.ReadDouble();
                    m_rFrFactor2 = (float)br.ReadDouble();
                    m_rFrFactor3 = (float)br.ReadDouble();
                    m_rSandLtWtFrFactor = (float)br.ReadDouble();
                    m_rAllLtWtFrFactor = (float)br.ReadDouble();
                    m_bIncludeBottomDistSteel = br.ReadBoolean();
                    m_bUseLRFD5_14_5_3 = br.ReadBoolean();
                }
                #endregion
                // This has to stay after every read, because it copies and overwrites values that
                // were just read, such as the concrete and haunch fields.
                ConvertToNewVersion();
            }
            catch (IOException e)
            {
                throw (e);
            }
            catch (ObjectDisposedException e1)
            {
                throw (e1);
            }
        }

        public override string ToString()
        {
            // After ReadFromFile, m_sFileName holds only the last path segment, so File.Exists
            // resolves it against the current directory. When the file is found there the
            // extension is dropped; otherwise the stored name is returned as it is. Example:
            // "Box1.dat" present in the current directory prints "Box1".
            if (File.Exists(m_sFileName))
            {
                var sFileNameOnly = Path.GetFileNameWithoutExtension(m_sFileName);
                return sFileNameOnly;
            }
            return m_sFileName;
        }

        /// <summary>
        /// Writes the streamed layout in the order ReadData reads it, with no version gates. Every
        /// block is always written, and the leading version tells ReadData which blocks to expect.
        /// Fields outside this list, such as the _Top/_Bot concrete values, Trucks and the newer
        /// public options, are not saved by this path.
        /// </summary>
        public void WriteData(BinaryWriter bw)
        {
            try
            {
                var thisAssembly = Assembly.GetExecutingAssembly();
                var thisAssemblyVersion = thisAssembly.GetName().Version;
                // The version written is Major + Minor / 100 of the executing assembly, so 4.3
                // becomes 4.03 and 5.11 becomes 5.11. ReadData's thresholds compare against
                // numbers in this form, and a minor number of 100 would add a whole 1.0.
                var thisFileVersion = thisAssemblyVersion.Major + thisAssemblyVersion.Minor / 100f;

                // Written as a double although computed as a float. ReadFromFile and ReadData
                // narrow it back to float, so both recover the same value.
                bw.Write((double)thisFileVersion);
                bw.Write(m_sProjectName);
                bw.Write(m_sTask);
                bw.Write(m_sClient);
                bw.Write(m_sJobNo);
                bw.Write(m_sDesigner);
                bw.Write((int)m_eSpecification);
                bw.Write((int)m_eUnits);
                bw.Write((int)m_eDesignMethod);
                bw.Write((int)m_eCulvertType);
                bw.Write((int)m_eProgramOperation);
                bw.Write((int)m_eAgencyType);
                bw.Write((string)m_sCulvertName);
                bw.Write((int)m_iNoBoxes);
                bw.Write((double)m_rClearSpan);
                bw.Write((double)m_rClearHeight);
                bw.Write((double)m_rFillDepth);
                bw.Write((double)m_rLength);
                bw.Write((double)m_rOptionalMinTopSlab);
                bw.Write((double)m_rOptionalMinBottomSlab);
                bw.Write((double)m_rOptionalMinExteriorWall);
                bw.Write((double)m_rOptionalMinInteriorWall);
                bw.Write((double)m_rAddedThicknessForBottomSlab);
                bw.Write((double)m_rTopHaunch);
                bw.Write((double)m_rBottomHaunch);
                bw.Write((double)m_rCulvertSkewAngle);
                bw.Write((double)m_rLeftEndSkewAngle);
                bw.Write((double)m_rRightEndSkewAngle);
                bw.Write((int)m_eBottomSlabSupport);
                bw.Write((double)m_rTopSlabThickness);
                bw.Write((double)m_rBottomSlabThickness);
                bw.Write((double)m_rExteriorWallThickness);
                bw.Write((double)m_rInteriorWallThickness);
                bw.Write((double)m_rConcreteStrength);
                bw.Write((double)m_rConcreteDensity);
                bw.Write((double)m_rConcreteElasticity);
                bw.Write((int)m_eConcreteType);
                bw.Write((double)m_rSteelYield);
                bw.Write((double)m_rSteelAllowStress);
                bw.Write((double)m_rSteelElasticity);
                bw.Write((bool)m_bSteelEpoxyCoated);
                bw.Write((double)m_rSoilDensity);
                bw.Write((double)m_rCoverExteriorTopSlab);
                bw.Write((double)m_rCoverExteriorBottomSlab);
                bw.Write((double)m_rCoverExteriorWalls);
                bw.Write((double)m_rCoverInterior);
                bw.Write((int)m_eExposureFactorType);
                bw.Write((double)m_rExposureFactorUserDefinedValueLRFD);
                bw.Write((double)m_rExposureFactorUserDefinedValueSTND);
                bw.Write((int)m_eFixityCodeTopSlab);
                bw.Write((int)m_eFixityCodeBottomSlab);
                bw.Write((int)m_eFixityCodeExteriorWall);
                bw.Write((int)m_eFixityCodeInteriorWall);
                bw.Write((bool)m_bIndividualTopAndBottomSlabDesign);
                bw.Write((bool)m_bIndividualInteriorAndExteriorWallDesign);
                bw.Write((bool)m_bConsiderHuanchesInAnalysis);
                bw.Write((bool)m_bCheckStressesAtZeroFill);
                bw.Write((bool)m_bIncludeInfluenceLinePrintout);
                bw.Write((int)m_eLiveLoadDeflectionCriteria);
                bw.Write((int)m_eTruckType);
                bw.Write((double)m_rWheelLoadsForSpecialLoad);
                bw.Write((double)m_rWheelLoadsForOverloadTruck);
                bw.Write((double)m_rOverstressFactor);
                bw.Write((bool)m_bIncludeLaneLoad);
                bw.Write((double)m_rLaneLoad);
                bw.Write((bool)m_bConsiderMilitaryLiveLoad);
                bw.Write((double)m_rDepthMeasuredFromTopOfSlab);
                bw.Write((bool)m_bNeglectDepthsGreaterThan8FeetOrSpanLength);
                bw.Write((bool)m_bUse2FeetOfSurcharge);
                bw.Write((double)m_rFWS);
                bw.Write((double)m_rConcLoad1Distance);
                bw.Write((double)m_rConcLoad1Magnitude);
                bw.Write((double)m_rConcLoad2Distance);
                bw.Write((double)m_rConcLoad2Magnitude);
                bw.Write((double)m_rConcLoad3Distance);
                bw.Write((double)m_rConcLoad3Magnitude);
                bw.Write((double)m_rSoilEquivalentFluidPressureMax);
                bw.Write((double)m_rSoilEquivalentFluidPressureMin);
                bw.Write((bool)m_bConsiderInternalWaterPressure);
                bw.Write((int)m_eCornerBarCombination);
                bw.Write((double)m_rLoadFactorStrengthIDC);
                bw.Write((double)m_rLoadFactorStrengthIDW);
                bw.Write((double)m_rLoadFactorStrengthIEH);
                bw.Write((double)m_rLoadFactorStrengthIEV);
                bw.Write((double)m_rLoadFactorStrengthILL);
                bw.Write((double)m_rLoadFactorStrengthIIDC);
                bw.Write((double)m_rLoadFactorStrengthIIDW);
                bw.Write((double)m_rLoadFactorStrengthIIEH);
                bw.Write((double)m_rLoadFactorStrengthIIEV);
                bw.Write((double)m_rLoadFactorStrengthIILL);
                bw.Write((double)m_rResistanceFactorShear);
                bw.Write((double)m_rResistanceFactorMoment);
                bw.Write((bool)m_bLoadAndResistanceFactorsAutomatic);

                #region Write Bar Schedule >> csv444

                int i;
                CBarMark bm = new CBarMark();
                // The count goes first so that ReadData knows how many marks follow; each mark
                // then writes its own fields.
                bw.Write((int)m_oBarSchedule.Quantity);
                for (i = 0; i < m_oBarSchedule.Quantity; i++)
                {
                    bm = m_oBarSchedule.GetBarMark(i);
                    bm.WriteData(bw);
                }
                #endregion

                #region v2.2 changes
                bw.Write((bool)m_bUseStrengthII);
                bw.Write((bool)m_bUseRangeOfFillDepths);
                bw.Write((double)m_rMaxFillDepth);
                bw.Write((double)m_rMinFillDepth);
                bw.Write((double)m_rFillDepthIncrement);
                m_oTruck.WriteData(bw);
                bw.Write((int)m_eTrafficDir);
                #endregion

                #region v3.2.0.
                bw.Write((bool)m_bAutomaticallyAccountForSkewEffects);
                bw.Write((bool)m_bIncludeImpactOnBottomSlab);
                bw.Write((bool)m_bDisplayIntermediateResults);
                bw.Write((bool)m_bDisplayVariableDepthResults);
                #endregion

                #region v3.3
                bw.Write((double)m_rSurchargeDepth);
                // When the obsolete flag is null, as after OnDeserialized_Method converted it, the
                // boolean comes from the enum: AllFillDepths or FillsLessThan2ft gives true for
                // this under-two-feet flag. Example: FillsGreaterThan2ft writes false here and
                // true on the next line.
                bw.Write((bool)(m_bLimitDistributionWidthToCulvertLengthFillLessThanTwoFeet ?? (m_eLiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.AllFillDepths || m_eLiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.FillsLessThan2ft)));
                bw.Write((bool)(m_bLimitDistributionWidthToCulvertLengthFillGreaterThanTwoFeet ?? (m_eLiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.AllFillDepths || m_eLiveLoadDistributionLimit == LimitLLDistributionToCulvertLengthOptions.FillsGreaterThan2ft)));
                bw.Write((int)m_iMaxNumberOfLanes);
                bw.Write((bool)m_bDesignMaxNumberOfLanes);
                #endregion

                #region v4.0
                bw.Write((double)m_rReinforcingDiameter);
                bw.Write((double)m_rShearSteelYield);
                bw.Write((int)m_eSlopeFactorType);
                bw.Write((double)m_rSlopeFactorUserDefined);
                bw.Write((int)m_eFeFactorType);
                bw.Write((double)m_rFeFactorUserDefined);
                bw.Write((double)m_rLoadFactorDCMaximum);
                bw.Write((double)m_rLoadFactorDCMinimum);
                bw.Write((double)m_rLoadFactorDWMaximum);
                bw.Write((double)m_rLoadFactorDWMinimum);
                bw.Write((double)m_rLoadFactorEHMaximum);
                bw.Write((double)m_rLoadFactorEHMinimum);
                bw.Write((double)m_rLoadFactorEVMaximum);
                bw.Write((double)m_rLoadFactorEVMinimum);
                bw.Write((double)m_rLoadFactorWAMaximum);
                bw.Write((double)m_rLoadModifierDuctility);
                bw.Write((double)m_rLoadModifierImportance);
                bw.Write((double)m_rLoadModifierRedundancy_nonEarth);
                bw.Write((int)m_eReinforcementType);
                bw.Write((double)m_rPMDiagramExteriorWalls);
                bw.Write((double)m_rPMDiagramInteriorWalls);
                bw.Write((double)m_rPMDiagramSlabs);
                bw.Write((double)m_rLoadFactorBetaD);
                bw.Write((double)m_rLoadFactorBetaLGroupI);
                bw.Write((double)m_rLoadFactorBetaLGroupIB);
                bw.Write((double)m_rLoadFactorGamma);
                bw.Write((bool)m_bUserDefinedLongitudinalSteel);
                bw.Write((double)m_rLiveLoadDeflectionCriteriaUserDefined);
                bw.Write((double)m_rKFactor);
                bw.Write((bool)m_bCheckSlenderness);
                bw.Write((int)MeshType);
                bw.Write((int)m_iAxleIncrementForMovingLoadAnalysis);
                bw.Write((bool)m_bIncludeShearSteel);
                bw.Write((bool)m_bUseHaunchesInAnalysisModel);

                SHEARSTEELZONE oShear;
                oShear = new SHEARSTEELZONE();
                // Each list is written as a count followed by four doubles per zone. The order of
                // the lists and of the four values must match ReadData.
                bw.Write((int)m_oShearSteelZonesBottomSlabExteriorCells.Count);
                for (i = 0; i < m_oShearSteelZonesBottomSlabExteriorCells.Count; i++)
                {   
                    oShear = (SHEARSTEELZONE)m_oShearSteelZonesBottomSlabExteriorCells[i];
                    bw.Write((double)oShear.Area);
                    bw.Write((double)oShear.EndDistance);
                    bw.Write((double)oShear.Length);
                    bw.Write((double)oShear.StartDistance);
                }
                bw.Write((int)m_oShearSteelZonesBottomSlabInteriorCells.Count);
                for (i = 0; i < m_oShearSteelZonesBottomSlabInteriorCells.Count; i++)
                {   
                    oShear = (SHEARSTEELZONE)m_oShearSteelZonesBottomSlabInteriorCells[i];
                    bw.Write((double)oShear.Area);
                    bw.Write((double)oShear.EndDistance);
                    bw.Write((double)oShear.Length);
                    bw.Write((double)oShear.StartDistance);
                }
                bw.Write((int)m_oShearSteelZonesTopSlabExteriorCells.Count);
                for (i = 0; i < m_oShearSteelZonesTopSlabExteriorCells.Count; i++)
                {   
                    oShear = (SHEARSTEELZONE)m_oShearSteelZonesTopSlabExteriorCells[i];
                    bw.Write((double)oShear.Area);
                    bw.Write((double)oShear.EndDistance);
                    bw.Write((double)oShear.Length);
                    bw.Write((double)oShear.StartDistance);
                }
                bw.Write((int)m_oShearSteelZonesTopSlabInteriorCells.Count);
                for (i = 0; i < m_oShearSteelZonesTopSlabInteriorCells.Count; i++)
                {   
                    oShear = (SHEARSTEELZONE)m_oShearSteelZonesTopSlabInteriorCells[i];
                    bw.Write((double)oShear.Area);
                    bw.Write((double)oShear.EndDistance);
                    bw.Write((double)oShear.Length);
                    bw.Write((double)oShear.StartDistance);
                }
                #endregion

                #region v4.2
                bw.Write((bool)m_bAlwaysIncludeDistSteel);
                // A null obsolete flag is replaced by whether LongitudinalAxleDistribution
                // combines, so any method other than DoNotCombine writes true. The transverse
                // setting has no slot in this layout.
                bw.Write((bool)(m_bCombineAxleOverlaps ?? (m_eLongitudinalAxleDistribution != LiveLoadDistributionCombinationMethods.DoNotCombine)));
                bw.Write((double)m_rAggregateMaximumSize);
                bw.Write((double)m_rCoverInteriorBot);
                bw.Write((double)m_rAsMaxUsedInVcCalcs);
                bw.Write((bool)m_bUseMaxMomentWithMaxShear);
                bw.Write((bool)m_bLeftNodeOnRollers);
                bw.Write((bool)m_bExtendCriticalSection);
                bw.Write((double)m_rConditionFactor);
                bw.Write((double)m_rSystemFactor);
                bw.Write((bool)m_bOverrideMPF);
                bw.Write((double)m_rUserDefinedMPF);
                bw.Write((bool)m_bOverrideDLA);
                bw.Write((double)m_rUserDefinedDLA);
                bw.Write((double)m_rAddUniformDeadLoad);
                bw.Write((double)m_rCoverInteriorTop);
                #endregion

                #region v4.3
                bw.Write((bool)m_bIgnoreAxialThrust);
                bw.Write((bool)m_bAlwaysDistributeWheelLoad);
                bw.Write((double)m_rLoadModifierRedundancy_Earth);
                bw.Write((double)m_rPMDiagramPhiFactorComp);
                bw.Write((double)m_rPMDiagramPhiFactorTens);
                bw.Write((int)m_eLongSteelCalcMethod);
                bw.Write((bool)m_bAlwaysCheckIterativeBetaMethod);
                bw.Write((bool)m_bIncludeLLSurcharge);
                bw.Write((double)m_rTrackWidth);
                bw.Write((double)m_rLateralPressureCoefficientMax);
                bw.Write((double)m_rLateralPressureCoefficientMin);
                bw.Write((bool)m_bComputeLLSurchargeHt);
                bw.Write((bool)m_bUseLRFDEq12_10_4_2_4a_1);
                bw.Write((double)m_rNuMult);
                bw.Write((double)m_rGammaFactor1);
                bw.Write((double)m_rGammaFactor2);
                bw.Write((double)m_rGammaFactor3);
                bw.Write((double)m_rFrFactor1);
                bw.Write((double)m_rFrFactor2);
                bw.Write((double)m_rFrFactor3);
                bw.Write((double)m_rSandLtWtFrFactor);
                bw.Write((double)m_rAllLtWtFrFactor);
                bw.Write((bool)m_bIncludeBottomDistSteel);
                bw.Write((bool)m_bUseLRFD5_14_5_3);
                #endregion
            }
            catch (IOException e)
            {
                throw e;
            }
            catch (ObjectDisposedException e1)
            {
                throw e1;
            }
        }

        /// <summary>
        /// Saves the whole object with BinaryFormatter, the format read by ReadFromFile's NaN
        /// branch. If serialization fails it shows a message and returns false. FileMode.Create
        /// truncates an existing file first, so a failure leaves whatever had been written. The
        /// stream is opened outside the try, so an error while opening propagates instead of
        /// returning false.
        /// </summary>
        public bool WriteFile(string FileName)
        {
            var dataStream = new FileStream(FileName, FileMode.Create);
            var binFormatter = new BinaryFormatter();
            try
            {
                // Serialization follows every field, so each referenced object, such as Trucks,
                // Wall and the bar schedule, must itself be serializable; otherwise this throws
                // and the method returns false.
                binFormatter.Serialize(dataStream, this);
            }
            catch (Exception e)
            {
                MessageBox.Show("Failed to serialize. Reason: " + e.Message);
                return false;
            }
            finally
            {
                dataStream.Close();
            }
            return true;
        }

        /// <summary>
        /// Runs after BinaryFormatter has restored all stored fields. It converts obsolete fields
        /// into their replacements, forces WallJointLocation None for three-sided and inverted
        /// three-sided designs, and repairs zero factors. Each conversion clears its old field, so
        /// saving and reloading does not convert it a second time.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized_Method(StreamingContext context)
        {
            //4.3
            if (m_bSteelEpoxyCoated)
            {
                // A stored true epoxy flag becomes EpoxyType TopBarsOnly, overriding the None
                // seeded before deserialization, and the flag is cleared.
                EpoxyType = BarEpoxyTypes.TopBarsOnly;
                m_bSteelEpoxyCoated = false;
            }

            //4.5
            if (noIntLaps)
            {
                // A stored true noIntLaps becomes LapLocInt noIntLaps and is then cleared.
                LapLocInt = LapLoc.noIntLaps;
                noIntLaps = false;
            }

            //4.6
            if (CulvertDesignType == CulvertDesignTypes.Three_Sided || CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided) WallJointLocation = WallJointLocations.None;

            //4.7
            if (m_bLimitDistributionWidthToCulvertLengthFillGreaterThanTwoFeet != null &&
                m_bLimitDistributionWidthToCulvertLengthFillLessThanTwoFeet != null)
            {
                // Both true gives AllFillDepths, only the over-two-feet flag gives
                // FillsGreaterThan2ft, only the under-two-feet flag gives FillsLessThan2ft, and
                // neither gives None. This runs only when both flags are non-null; files saved
                // after a conversion hold null and skip it.
                if (m_bLimitDistributionWidthToCulvertLengthFillGreaterThanTwoFeet == true &&
                    m_bLimitDistributionWidthToCulvertLengthFillLessThanTwoFeet == true)
                    LiveLoadDistributionLimit = LimitLLDistributionToCulvertLengthOptions.AllFillDepths;
                else if (m_bLimitDistributionWidthToCulvertLengthFillGreaterThanTwoFeet == true)
                    LiveLoadDistributionLimit = LimitLLDistributionToCulvertLengthOptions.FillsGreaterThan2ft;
                else if (m_bLimitDistributionWidthToCulvertLengthFillLessThanTwoFeet == true)
                    LiveLoadDistributionLimit = LimitLLDistributionToCulvertLengthOptions.FillsLessThan2ft;
                else LiveLoadDistributionLimit = LimitLLDistributionToCulvertLengthOptions.None;

                //Set old to null to prevent memory bloating
                m_bLimitDistributionWidthToCulvertLengthFillGreaterThanTwoFeet = null;
                m_bLimitDistributionWidthToCulvertLengthFillLessThanTwoFeet = null;
            }
            // Goes through the obsolete properties. For each direction false maps to DoNotCombine
            // and true to CombineMaxOf2Distributions, and both flags are then cleared to null.
            if (CombineAxleOverlaps != null && CombineAxleOverlapsTransverse != null)
            {
                if (CombineAxleOverlaps == false)
                    LongitudinalAxleDistribution = LiveLoadDistributionCombinationMethods.DoNotCombine;
                else LongitudinalAxleDistribution = LiveLoadDistributionCombinationMethods.CombineMaxOf2Distributions;
                if (CombineAxleOverlapsTransverse == false)
                    TransverseAxleDistribution = LiveLoadDistributionCombinationMethods.DoNotCombine;
                else TransverseAxleDistribution = LiveLoadDistributionCombinationMethods.CombineMaxOf2Distributions;

                //Set old to null to prevent memory bloating
                CombineAxleOverlaps = null;
                CombineAxleOverlapsTransverse = null;
            }

            // All eleven factors are reset only when every one of them is zero, as in a stream
            // that never stored them. A single nonzero factor leaves zeros in the others as they
            // are.
            if (DoAllLoadFactorsEqualZero())
            {
                LoadFactorDCMaximum = 1.25f;
                LoadFactorDCMinimum = 0.9f;
                LoadFactorDWMaximum = 1.5f;
                LoadFactorDWMinimum = 0.65f;
                LoadFactorEHMaximum = 1.35f;
                LoadFactorEHMinimum = 0.65f;
                LoadFactorEVMaximum = 1.3f;
                LoadFactorEVMinimum = 0.9f;
                LoadFactorStrengthILL = 1.75f;
                LoadFactorStrengthIILL = 1.35f;
                LoadFactorWAMaximum = 1.0f;
            }

            // A stored zero EQ factor becomes 1.
            if (LoadFactorEQ == 0) LoadFactorEQ = 1;

            // The multipliers are reset only when both are zero; a single zero next to a nonzero
            // value is kept.
            if (LoadFactorMultiplier_AnalysisMode == 0 && LoadFactorMultiplier_DesignMode == 0)
            {
                LoadFactorMultiplier_DesignMode = 1.0;
                LoadFactorMultiplier_AnalysisMode = 1.0;
            }
        }

        /// <summary>
        /// True only when all eleven checked factors are exactly zero. It ignores the Strength I
        /// DC/DW/EH/EV values, the EQ factor and the resistance factors.
        /// </summary>
        private bool DoAllLoadFactorsEqualZero()
        {
            if (LoadFactorDCMaximum == 0 && LoadFactorDCMinimum == 0 &&
            LoadFactorDWMaximum == 0 && LoadFactorDWMinimum == 0 &&
            LoadFactorEHMaximum == 0 && LoadFactorEHMinimum == 0 &&
            LoadFactorEVMaximum == 0 && LoadFactorEVMinimum == 0 &&
            LoadFactorWAMaximum == 0 && LoadFactorStrengthILL == 0 && LoadFactorStrengthIILL == 0)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}

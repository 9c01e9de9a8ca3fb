/*
 * Holds the whole input state of one culvert project as a flat set of fields: geometry, materials,
 * load and resistance factors, code options, live-load and seismic settings, report choices and
 * project identity. Nothing here computes anything; callers read and write the values directly.
 * The [Serializable] mark lets a formatter that honours it save and restore every instance field,
 * public or private, as one object graph. Fields marked [Obsolete] still exist and still
 * serialize; only code that names them gets a compiler warning. The only members with bodies are
 * two obsolete properties that pass values straight to and from nullable backing fields.
 */
using System;
using Renledex;
using Renledex.Reinforcement.Mesh;
using Renledex.Foundation;
using Evvivex;
using static Renledex.DesignCodes.CHBDC_CSA_S6_06;
using SolmeVan.Critical_Sections;
using System.Collections;
using System.Collections.Generic;
using SolmeVan.Culvert_Loads;

namespace SolmeVan
{
    [Serializable]
    public partial class CulvertProject
    {
        #region Fields
        /// <summary>
        /// The fields in this region are public and mutable, with no checks on assignment. Any
        /// range or consistency rule, such as a positive strength or a non-negative depth, has to
        /// be kept by whoever writes them. Until they are assigned, each holds its type's default:
        /// 0, false or null.
        /// </summary>
        public Gamma3Types Gamma3Type;
        public double GammaFactor3UserDefined;
        /// <summary>
        /// Being static, this counter is shared by every CulvertProject in the process rather than
        /// belonging to one project. An instance-based formatter does not save or restore it, so
        /// its value carries over from whatever ran earlier in the same process.
        /// </summary>
        public static int iFileNameCounter;
        /// <summary>
        /// These are two independent references that stay null until assigned. Code that reads
        /// either one must handle null, and nothing here stops both from pointing at the same
        /// object.
        /// </summary>
        public ACI_350 ACI350_Flexure;
        public ACI_350 ACI350_Shear;
        public bool ApplyLSwithoutLL;
        public double BaseReinfArea;

        public string BottomSlabTruck;
        public float BridgeWidth;
        public bool BuoyancyCheck;

        /// <summary>
        /// These material values are float, while many newer settings are double. A double such as
        /// 0.1 stored here must be cast, and it becomes the nearest float, about 0.100000001.
        /// Comparing it with the original double for equality will therefore fail.
        /// </summary>
        public float ConcreteDensity_Bot;
        public float ConcreteDensity_Top;
        public float ConcreteDensityEc_Bot;
        public float ConcreteDensityEc_Top;
        public float ConcreteElasticity_Bot;
        public float ConcreteElasticity_Top;
        public float ConcreteStrength_Bot;
        public float ConcreteStrength_Top;
        public CulvertDesignTypes CulvertDesignType;

        public bool DistributeMinReinfPerFace;
        public bool DistributionSlab;

        public float Ecu;
        public BarEpoxyTypes EpoxyType;

        public string ExteriorWallTruck;
        public double FssLimit;
        public SolmeVan.Culvert_Loads.SlipInterface groundInterface;
        public double groundShearModulus;

        public bool IncludeBottomCornerBars;
        public bool IncludeTopCornerBars;
        public bool IncludeWallHinges;
        public string InteriorWallTruck;
        public LapLoc LapLocExt;
        public LapLoc LapLocInt;
        public bool LastRunOfMultipleFillDepths;
        public string liveloadLocation; //for graphics->database
        public double LL_ParadigmShift;
        public double LoadFactorMultiplier_AnalysisMode;

        public double LoadFactorMultiplier_DesignMode;
        public bool m_bIgnoreFatigue;
        public ExposureTypes m_eExposureTypeCHBDC;
        public float m_rConcreteDensity;
        public float m_rConcreteElasticity;
        public float m_rLoadFactorDCFatigueCHBDC;
        public float m_rLoadFactorDCMaximumCHBDC;
        public float m_rLoadFactorEQCHBDC;

        public FoundationModels FoundationModel;
        public double SubgradeModulus;
        public int NumberOfSpringSupports;

        public bool JointTested;
        public bool IncludeBNSFLoadCombinations;
        /// <summary>
        /// These are nullable, so they have three states. Null is distinct from false and is the
        /// default whenever nothing assigns them, so readers need to decide how to treat null, for
        /// example with ?? false.
        /// </summary>
        public bool? IncludeMinMinLoadCombination;
        public bool? AdjustSteelLayoutInSmallBoxes;

        /// <summary>
        /// The field remains an ordinary bool in the stored state. Reading or writing it compiles,
        /// with a warning.
        /// </summary>
        [Obsolete("Now included in AREMALoadCombinations")]
        public bool IncludeAREMA1ACombination;

        public float m_rLoadFactorDCMinimumCHBDC;
        public float m_rLoadFactorDWFatigueCHBDC;
        public float m_rLoadFactorDWMaximumCHBDC;
        public float m_rLoadFactorDWMinimumCHBDC;
        public float m_rLoadFactorEHFatigueCHBDC;
        public float m_rLoadFactorEHMaximumCHBDC;
        public float m_rLoadFactorEHMinimumCHBDC;
        public float m_rLoadFactorEVFatigueCHBDC;
        public float m_rLoadFactorEVMaximumCHBDC;
        public float m_rLoadFactorEVMinimumCHBDC;
        public float m_rLoadFactorLLFatigueCHBDC;
        public float m_rLoadFactorLLMaximumCHBDC;
        public float m_rLoadFactorWAFatigueCHBDC;
        public float m_rLoadFactorWAMaximumCHBDC;
        public float m_rMaxCrackWidthCHBDCUserDefined;
        public float m_rPMDiagramExteriorWallsCHBDC;
        public float m_rPMDiagramInteriorWallsCHBDC;
        public float m_rPMDiagramSlabsCHBDC;
        public float m_rResistanceFactorConcreteCHBDC;
        public float m_rResistanceFactorSteelCHBDC;
        public double Mdim_1factor;
        public double Mdim_2factor;
        public MeshOptimization MeshOptimization;

        public MeshTypes MeshType;
        /// <summary>
        /// Nothing in these declarations copies this flag into LapLocInt. The two are stored
        /// independently.
        /// </summary>
        [Obsolete("Moved to LapLocInt enum, v4.0")]
        public bool noIntLaps;

        public bool OverlappingAxles;

        public double peakGroundAccel;

        [Obsolete("Moved to InteriorPressureHead and ExteriorPressureHead")]
        public double? PressureHead;

        public double InteriorPressureHead;
        public double ExteriorPressureHead;
        public ProjectInformation ProjectInfo;
        public string reinforcementLocation;
        /// <summary>
        /// Both of these obsolete settings are nullable and default to null. The current seismic
        /// fields further down are non-nullable, so they never hold null.
        /// </summary>
        [Obsolete]
        public bool? seismicAnalysis;
        [Obsolete]
        public SeismicMotionDirections? SeismicMotion;

        //Soil Pressure
        public EarthPressureCalculations EarthPressureType;

        public double Ka;

        public double Ko;

        public NeglectLiveLoadOptions NeglectLL;

        /// <summary>
        /// A non-nullable enum field that is never assigned holds the value 0. That is the member
        /// defined as 0, or an unnamed 0 if the enum defines no such member.
        /// </summary>
        public SeismicMotionDirections SeismicForceDirection;

        public IncludeSeismicAnalysis IncludeSeismic;

        public SeismicForceCombinations SeismicCombination;

        public FreeFieldGroundStrainCalculationMethod FFGSmethod;

        public double FFGSuserdefined;

        public FreeFieldGroundDispCalculationMethod FFGDmethod;

        public double FFGDuserDefined;

        public SheetCount SheetCountExt;
        public SheetCount SheetCountInt;
        public DesignLimits Limits;
        /// <summary>
        /// This stays null until a dictionary is assigned. Once it exists, the indexer throws
        /// KeyNotFoundException for a section name that was never added, so TryGetValue or
        /// ContainsKey is needed when a key may be absent.
        /// </summary>
        public Dictionary<string, bool> ShowTxtReportSections;
        public double SoilPoissons;

        public StripFooting StripFooting;

        public string TopSlabTruck;
        public bool UseIndivMemberThicknessForMinSteel;
        public bool UseTable12_5_5forPM;

        public string vehicleLocation;

        public string VersionNumber;
        public double MaxReinforcementCoeff;
        public RetainingWall Wall;
        public WallJointLocations WallJointLocation;
        public WallJointDeflectionss WallJointDeflection;
        public WallJointReleases WallJointRelease;

        public WaterPressureDirections WaterPressure;
        public HaunchDepthForCriticalSections UseHaunchDepthAtCriticalSections;

        public AnalysisPoints AdditionalEvalPoints;

        public InvertedThreeSidedLoads InvertedLoads;

        /// <summary>
        /// These six nullable doubles can hold null, which is separate from a load or eccentricity
        /// of 0. They are still saved and restored with the rest of the instance.
        /// </summary>
        [Obsolete("Moved to InvertedLoads, v6")]
        public double? WallLoad_DL;

        [Obsolete("Moved to InvertedLoads, v6")]
        public double? WallLoadEcc_DL;

        [Obsolete("Moved to InvertedLoads, v6")]
        public double? WallLoad_LL;

        [Obsolete("Moved to InvertedLoads, v6")]
        public double? WallLoadEcc_LL;

        [Obsolete("Moved to InvertedLoads, v6")]
        public double? WallLoad_WS;

        [Obsolete("Moved to InvertedLoads, v6")]
        public double? WallLoadEcc_WS;

        /// <summary>
        /// Each additional load is described by three separate fields: a type, a magnitude and an
        /// include flag. Setting one of them does not change the others, so a magnitude can be
        /// nonzero while its include flag is false.
        /// </summary>
        public AdditionalUniformLoadTypes AdditionalHorizontalLoadType;
        public AdditionalUniformLoadTypes AdditionalVerticalLoadType;

        public double AdditionalHorizontalLoadMagnitude;
        public double AdditionalVerticalLoadMagnitude;

        public bool IncludeAdditionalHorizontalLoad;
        public bool IncludeAdditionalVerticalLoad;

        public FlexureCriticalSectionLocations FlexureCriticalSectionLocation;
        public ShearCriticalSectionLocations ShearCriticalSectionLocation;

        //Output limits on engineering analysis report
        public bool UseDesignAW;

        public bool UseRatingAW;
        /// <summary>
        /// These are private, so only members of this class can read or write them. They are still
        /// part of the serialized state.
        /// </summary>
        private double _wallJointLocationValue;
        private bool m_bUseMdimensionForSpliceLengths;

        #endregion Fields
        public bool ApproachSlab;

        public double MaxCrossWireSpacing;

        #region private fields

        /// <summary>
        /// This region holds private state that outside code cannot reach directly. Like the public
        /// fields, every one of these takes part in serialization because none is marked
        /// [NonSerialized].
        /// </summary>
        private bool m_bAlwaysCheckIterativeBetaMethod;

        private bool m_bAlwaysDistributeWheelLoad;

        private bool m_bAlwaysIncludeDistSteel;

        private bool m_bAutomaticallyAccountForSkewEffects;

        private bool m_bCheckSlenderness;

        private bool m_bCheckStressesAtZeroFill;

        /// <summary>
        /// These obsolete flags are nullable and default to null. None of the assignments shown
        /// copies them into the distribution-method enum fields declared further down.
        /// </summary>
        [Obsolete("Moved to LiveLoadDistributionCombinationMethods enum, v4.7.0")]
        private bool? m_bCombineAxleOverlaps;

        [Obsolete("Moved to LiveLoadDistributionCombinationMethods enum, v4.7.0")]
        private bool? m_bCombineAxleOverlapsTransverse;

        private bool m_bComputeLLSurchargeHt;

        [Obsolete("moved to FlexureCriticalSectionLocation and ShearCriticalSectionLocations, v5.7.0")]
        private bool? m_bConsiderHuanchesInAnalysis;

        [Obsolete]
        private bool? m_bConsiderInternalWaterPressure;

        private bool m_bConsiderMilitaryLiveLoad;

        private bool m_bDesignMaxNumberOfLanes;

        private bool m_bDisplayIntermediateResults;

        private bool m_bDisplayVariableDepthResults;

        [Obsolete("moved to FlexureCriticalSectionLocation and ShearCriticalSectionLocations, v5.7.0")]
        private bool? m_bExtendCriticalSection;

        private bool m_bIgnoreAxialThrust;

        private bool m_bIncludeBottomDistSteel;

        private bool m_bIncludeImpactOnBottomSlab;

        [Obsolete]
        private bool m_bIncludeInfluenceLinePrintout;

        private bool m_bIncludeLaneLoad;

        private bool m_bIncludeLLSurcharge;

        private bool m_bIncludeShearSteel;

        private bool m_bIndividualInteriorAndExteriorWallDesign;

        private bool m_bIndividualTopAndBottomSlabDesign;

        private bool m_bLeftNodeOnRollers;

        [Obsolete("Moved to LimitLLDistributionToCulvertLengthOptions enum, v4.7.0")]
        private bool? m_bLimitDistributionWidthToCulvertLengthFillGreaterThanTwoFeet;

        [Obsolete("Moved to LimitLLDistributionToCulvertLengthOptions enum, v4.7.0")]
        private bool? m_bLimitDistributionWidthToCulvertLengthFillLessThanTwoFeet;

        private bool m_bLoadAndResistanceFactorsAutomatic;

        [Obsolete]
        private bool? m_bNeglectDepthsGreaterThan8FeetOrSpanLength;

        private bool m_bOverrideDLA;

        private bool m_bOverrideMPF;

        [Obsolete]
        private bool m_bSteelEpoxyCoated;

        private bool m_bUse2FeetOfSurcharge;

        private bool m_bUseHaunchesInAnalysisModel;

        [Obsolete]
        private bool? m_bUseHaunchesInShearMomEqns;

        private bool m_bUseLRFD5_14_5_3;

        private bool m_bUseLRFDEq12_10_4_2_4a_1;

        private bool m_bUseMaxMomentWithMaxShear;

        private bool m_bUseRangeOfFillDepths;

        private bool m_bUserDefinedLongitudinalSteel;

        private bool m_bUseStrengthII;

        //Input Data
        private LimitLLDistributionToCulvertLengthOptions m_eLiveLoadDistributionLimit;

        private AgencyType m_eAgencyType;

        private BottomSlabSupportTypes m_eBottomSlabSupport;

        private ConcreteTypes m_eConcreteType;

        private ConcreteTypes m_eConcreteTypeRemovableSlab;

        private CornerBarsCombinationsTypes m_eCornerBarCombination;

        private CulvertTypes m_eCulvertType;

        private DesignMethodTypes m_eDesignMethod;

        private ExposureFactorTypes m_eExposureFactorType;

        private FeFactorTypes m_eFeFactorType;

        private FixityCodeTypes m_eFixityCodeBottomSlab;
        private FixityCodeTypes m_eFixityCodeExteriorWall;
        private FixityCodeTypes m_eFixityCodeInteriorWall;
        private FixityCodeTypes m_eFixityCodeTopSlab;

        /// <summary>
        /// The horizontal and vertical installation types are stored separately. The user-defined
        /// horizontal minimum and maximum are plain floats, and nothing here enforces minimum ≤
        /// maximum.
        /// </summary>
        private InstallationTypesBoxSection m_eInstallTypeHorz;
        private InstallationTypesBoxSection m_eInstallTypeVert;

        private LiveLoadDeflectionCriteriaTypes m_eLiveLoadDeflectionCriteria;

        private LongitudinalSteelCalcMethods m_eLongSteelCalcMethod;

        private ProgramOperationTypes m_eProgramOperation;

        private ReinforcementTypes m_eReinforcementType;

        private SlopeFactorTypes m_eSlopeFactorType;

        private SpecificationTypes m_eSpecification;

        private TrafficDirectionTypes m_eTrafficDir;

        private TruckTypes m_eTruckType;

        private UnitTypes m_eUnits;

        private LiveLoadDistributionCombinationMethods m_eTransverseAxleDistribution;
        private LiveLoadDistributionCombinationMethods m_eLongitudinalAxleDistribution;

        private bool m_HaunchesInWalls;

        private int m_iAxleIncrementForMovingLoadAnalysis;

        private int m_iMaxNumberOfLanes;

        /// <summary>
        /// These are non-generic ArrayLists. Elements come back typed as object and must be cast on
        /// read, and a wrong element type surfaces only then, as an InvalidCastException. Each list
        /// is null until it is created.
        /// </summary>
        private ArrayList m_oShearSteelZonesBottomSlabExteriorCells;
        private ArrayList m_oShearSteelZonesBottomSlabInteriorCells;
        private ArrayList m_oShearSteelZonesTopSlabExteriorCells;
        private ArrayList m_oShearSteelZonesTopSlabInteriorCells;
        private ArrayList m_oShearSteelZonesExteriorWalls;
        private ArrayList m_oShearSteelZonesInteriorWalls;
        private CTruck m_oTruck;

        private float m_rAddedThicknessForBottomSlab;

        private float m_rAddUniformDeadLoad;

        private float m_rAggregateMaximumSize;

        private float m_rAllLtWtFrFactor;

        private float m_rAsMaxUsedInVcCalcs;

        private float m_rBottomHaunch;
        private float m_rBottomHaunchX;
        private float m_rBottomHaunchY;
        private float m_rBottomSlabFillDepth;
        private float m_rBottomSlabThickness;
        private bool m_bAlwaysCalculateDeflection;
        private float m_rClearHeight;

        private float m_rClearSpan;

        /// <summary>
        /// Exactly three concentrated loads can be held, each as a distance and magnitude pair in
        /// separate fields. A fourth has no slot, and an unused pair simply stays at 0.
        /// </summary>
        private float m_rConcLoad1Distance;
        private float m_rConcLoad1Magnitude;
        private float m_rConcLoad2Distance;
        private float m_rConcLoad2Magnitude;
        private float m_rConcLoad3Distance;
        private float m_rConcLoad3Magnitude;

        private float m_rConcreteStrength;
        private float m_rConditionFactor;
        private float m_rCoverExteriorBottomSlab;
        private float m_rCoverExteriorTopSlab;
        private float m_rCoverExteriorWalls;
        private float m_rCoverInterior;
        private float m_rCoverInteriorBot;
        private float m_rCoverInteriorTop;

        private float m_rCulvertSkewAngle;

        [Obsolete]
        private float m_rDepthMeasuredFromTopOfSlab;

        private float m_rExposureFactorUserDefinedValueLRFD;

        private float m_rExposureFactorUserDefinedValueSTND;

        private float m_rExteriorWallFillDepth;
        private float m_rExteriorWallThickness;
        private float m_rFeFactorUserDefined;

        private float m_rFillDepth;
        /// <summary>
        /// The fill-depth increment, the minimum and the maximum are independent floats. Nothing
        /// here enforces minimum ≤ maximum or a positive increment.
        /// </summary>
        private float m_rFillDepthIncrement;
        private float m_rFrFactor1;
        private float m_rFrFactor2;
        private float m_rFrFactor3;
        private float m_rFWS;

        private float m_rGammaFactor1;
        private float m_rGammaFactor2;

        [Obsolete]
        private float? m_rGammaFactor3;
        private float m_rInstallTypeHorzMaxUserDefined;
        private float m_rInstallTypeHorzMinUserDefined;
        private float m_rInstallTypeVertUserDefined;
        private float m_rInteriorWallFillDepth;
        private float m_rInteriorWallThickness;
        private float m_rKFactor;

        private float m_rLaneLoad;

        private float m_rLaneSep;

        private float m_rLaneWidth;
        private float m_rLateralPressureCoefficientMax;
        private float m_rLateralPressureCoefficientMin;

        private float m_rLeftEndSkewAngle;

        private float m_rLength;

        private float m_rLiveLoadDeflectionCriteriaUserDefined;

        private float m_rLoadFactorBetaD;
        private float m_rLoadFactorGamma1A;

        private float m_rLoadFactorBetaLGroupI;
        private float m_rLoadFactorBetaLGroupIB;

        //------BELNETEC 2011 - new load factors------------------
        private float m_rLoadFactorDCMaximum;

        private float m_rLoadFactorDCMinimum;
        private float m_rLoadFactorDWMaximum;
        private float m_rLoadFactorDWMinimum;
        private float m_rLoadFactorEHMaximum;
        private float m_rLoadFactorEHMinimum;
        private float m_rLoadFactorEQ;

        // transient variables for reporting only
        public float GammaEQ;

        private float m_rLoadFactorEVMaximum;
        private float m_rLoadFactorEVMinimum;
        private float m_rLoadFactorGamma;

        private float m_rLoadFactorStrengthIDC;
        private float m_rLoadFactorStrengthIDW;
        private float m_rLoadFactorStrengthIEH;
        private float m_rLoadFactorStrengthIEV;

        private float m_rLoadFactorStrengthIIDC;
        private float m_rLoadFactorStrengthIIDW;
        private float m_rLoadFactorStrengthIIEH;
        private float m_rLoadFactorStrengthIIEV;

        private float m_rLoadFactorStrengthIILL;
        private float m_rLoadFactorLegal;

        private float m_rLoadFactorStrengthILL;

        private float m_rLoadFactorWAMaximum;
        private float m_rLoadModifierDuctility;
        private float m_rLoadModifierImportance;
        /// <summary>
        /// The load modifier for redundancy is kept as two separate values, one for earth loads and
        /// one for all other loads, and they can differ.
        /// </summary>
        private float m_rLoadModifierRedundancy_Earth;
        private float m_rLoadModifierRedundancy_nonEarth;

        private float m_rMaxFillDepth;

        private float m_rMinFillDepth;

        private float m_rNuMult;
        private float m_rOptionalMinBottomSlab;
        private float m_rOptionalMinExteriorWall;
        private float m_rOptionalMinInteriorWall;
        private float m_rOptionalMinTopSlab;

        private float m_rOverstressFactor;

        private float m_rPMDiagramExteriorWalls;

        private float m_rPMDiagramInteriorWalls;

        private float m_rPMDiagramPhiFactorComp;

        private float m_rPMDiagramPhiFactorTens;

        private float m_rPMDiagramSlabs;

        private float m_rReinforcingDiameter;

        private float m_rResistanceFactorMoment;

        private float m_rResistanceFactorShear;

        private float m_rRightEndSkewAngle;

        private float m_rSandLtWtFrFactor;

        private float m_rShearSteelYield;

        private float m_rSlopeFactorUserDefined;

        private float m_rSoilDensity;

        private float m_rSoilEquivalentFluidPressureMax;
        private float m_rSoilEquivalentFluidPressureMin;

        [Obsolete]
        private float m_rSteelAllowStress;

        private float m_rSteelElasticity;

        private float m_rSteelYield;

        private float m_rSurchargeDepth;
        private float m_rSystemFactor;

        private float m_rTopHaunch;
        private float m_rTopHaunchX;
        private float m_rTopHaunchY;
        private float m_rTopSlabFillDepth;
        private float m_rTopSlabThickness;
        private float m_rTrackWidth;

        private float m_rUserDefinedDLA;

        private float m_rUserDefinedMPF;

        private float m_rWheelLoadsForOverloadTruck;

        private float m_rWheelLoadsForSpecialLoad;

        /// <summary>
        /// These strings default to null rather than empty. Code that builds paths or report text
        /// from them should guard with string.IsNullOrEmpty.
        /// </summary>
        private string m_sClient;

        private string m_sCulvertName;

        private string m_sDesigner;

        private string m_sFileName;

        private string m_sFilePath;

        private string m_sJobNo;

        private string m_sProjectName;

        private string m_sTask;

        #endregion private fields

        /// <summary>
        /// This obsolete property wraps the private nullable field unchanged. Callers get a
        /// compiler warning but can still get and set the value.
        /// </summary>
        [Obsolete("Moved to LimitLLDistributionToCulvertLengthOptions enum, v4.7.0")]
        public bool? LimitDistributionWidthToCulvertLengthFillGreaterThanTwoFeet
        {
            // The stored bool? is returned as-is, so a value that was never set comes back as
            // null, not false.
            get { return m_bLimitDistributionWidthToCulvertLengthFillGreaterThanTwoFeet; }
            // Any value is stored without checks, including null.
            set { m_bLimitDistributionWidthToCulvertLengthFillGreaterThanTwoFeet = value; }
        }

        [Obsolete("Moved to LimitLLDistributionToCulvertLengthOptions enum, v4.7.0")]
        public bool? LimitDistributionWidthToCulvertLengthFillLessThanTwoFeet
        {
            // The getter behaves like the one above: an unset value returns null, not false.
            get { return m_bLimitDistributionWidthToCulvertLengthFillLessThanTwoFeet; }
            // Assigning null clears the value, and no other field is updated along with it.
            set { m_bLimitDistributionWidthToCulvertLengthFillLessThanTwoFeet = value; }
        }
    }
}

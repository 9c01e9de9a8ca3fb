/*
 * Holds a block of the project's settings as properties over private backing fields, and loads a
 * saved project from disk. Most properties read and write one field directly; a few compute their
 * value from a selected type, choosing either a fixed constant, a code table lookup or a stored
 * user-defined value. ReadFromFile chooses a reader by file extension and, for binary files, by
 * the leading double: NaN means a BinaryFormatter object graph, and any other value means the
 * field-by-field ReadData format. Every successfully loaded project except an error report then
 * passes through the same normalization steps. Those steps fill in missing libraries, footing,
 * wall and AREMA combinations, and rewrite settings that older files stored differently.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using SolmeVan.LoadCombinations;
using Renledex;
using Renledex.DesignCodes;
using Renledex.Reinforcement;
using Evvivex;

namespace SolmeVan
{
    public partial class CulvertProject
    {
        public bool IgnoreAxialThrust
        { get { return m_bIgnoreAxialThrust; } set { m_bIgnoreAxialThrust = value; } }
        public bool IncludeBottomDistSteel
        { get { return m_bIncludeBottomDistSteel; } set { m_bIncludeBottomDistSteel = value; } }
        public bool IncludeImpactOnBottomSlab
        { get { return m_bIncludeImpactOnBottomSlab; } set { m_bIncludeImpactOnBottomSlab = value; } }
        public bool IncludeInfluenceLinePrintout
        { get { return m_bIncludeInfluenceLinePrintout; } set { m_bIncludeInfluenceLinePrintout = value; } }
        public bool IncludeLaneLoad
        { get { return m_bIncludeLaneLoad; } set { m_bIncludeLaneLoad = value; } }
        public bool IncludeLLSurcharge
        { get { return m_bIncludeLLSurcharge; } set { m_bIncludeLLSurcharge = value; } }
        public bool IncludeShearSteel
        { get { return m_bIncludeShearSteel; } set { m_bIncludeShearSteel = value; } }
        public bool IndividualInteriorAndExteriorWallDesign
        { get { return m_bIndividualInteriorAndExteriorWallDesign; } set { m_bIndividualInteriorAndExteriorWallDesign = value; } }
        public bool IndividualTopAndBottomSlabDesign
        { get { return m_bIndividualTopAndBottomSlabDesign; } set { m_bIndividualTopAndBottomSlabDesign = value; } }
        public CHBDC_CSA_S6_06.InstallationTypesBoxSection InstallTypeHorz
        { get { return m_eInstallTypeHorz; } set { m_eInstallTypeHorz = value; } }
        public float InstallTypeHorzMaxUserDefined
        { get { return m_rInstallTypeHorzMaxUserDefined; } set { m_rInstallTypeHorzMaxUserDefined = value; } }
        public float InstallTypeHorzMinUserDefined
        { get { return m_rInstallTypeHorzMinUserDefined; } set { m_rInstallTypeHorzMinUserDefined = value; } }
        public CHBDC_CSA_S6_06.InstallationTypesBoxSection InstallTypeVert
        { get { return m_eInstallTypeVert; } set { m_eInstallTypeVert = value; } }
        public float InstallTypeVertUserDefined
        { get { return m_rInstallTypeVertUserDefined; } set { m_rInstallTypeVertUserDefined = value; } }
        public float InteriorWallFillDepth
        { get { return m_rInteriorWallFillDepth; } set { m_rInteriorWallFillDepth = value; } }
        public float InteriorWallThickness
        { get { return m_rInteriorWallThickness; } set { m_rInteriorWallThickness = value; } }
        public string JobNo
        { get { return m_sJobNo; } set { m_sJobNo = value; } }
        public float KFactor
        { get { return m_rKFactor; } set { m_rKFactor = value; } }
        public float LaneLoad
        { get { return m_rLaneLoad; } set { m_rLaneLoad = value; } }
        public float LaneSep
        { get { return m_rLaneSep; } set { m_rLaneSep = value; } }
        public float LaneWidth
        { get { return m_rLaneWidth; } set { m_rLaneWidth = value; } }
        public float LateralPressureCoefficientMax
        { get { return m_rLateralPressureCoefficientMax; } set { m_rLateralPressureCoefficientMax = value; } }
        public float LateralPressureCoefficientMin
        { get { return m_rLateralPressureCoefficientMin; } set { m_rLateralPressureCoefficientMin = value; } }
        public float LeftEndSkewAngle
        { get { return m_rLeftEndSkewAngle; } set { m_rLeftEndSkewAngle = value; } }
        public bool LeftNodeOnRollers
        { get { return m_bLeftNodeOnRollers; } set { m_bLeftNodeOnRollers = value; } }
        public float Length
        { get { return m_rLength; } set { m_rLength = value; } }
        /// <summary>
        /// Read-only, and not stored in the project: each read returns the CompanyName from the
        /// application settings, so every project opened on one installation shows the same
        /// licensee.
        /// </summary>
        public string Licensee { get { return Properties.Settings.Default.CompanyName; } }
        /// <summary>
        /// Read-only denominator of the deflection limit, derived from
        /// LiveLoadDeflectionCriteriaType. For example, One_800th yields 800 and One_1000th yields
        /// 1000. Every other type returns the user-defined value, which is therefore only
        /// meaningful when the type is not one of the two fixed choices.
        /// </summary>
        public float LiveLoadDeflectionCriteria
        {
            get
            {
                if (m_eLiveLoadDeflectionCriteria == LiveLoadDeflectionCriteriaTypes.One_800th)
                {
                    return 800.0f;
                }
                else if (m_eLiveLoadDeflectionCriteria == LiveLoadDeflectionCriteriaTypes.One_1000th)
                {
                    return 1000.0f;
                }
                else
                {
                    return m_rLiveLoadDeflectionCriteriaUserDefined;
                }
            }
        }
        /// <summary>
        /// Setting this type changes what LiveLoadDeflectionCriteria returns. The user-defined
        /// value is kept even while a fixed type is selected.
        /// </summary>
        public LiveLoadDeflectionCriteriaTypes LiveLoadDeflectionCriteriaType
        { get { return m_eLiveLoadDeflectionCriteria; } set { m_eLiveLoadDeflectionCriteria = value; } }
        public float LiveLoadDeflectionCriteriaValueUserDefined
        { get { return m_rLiveLoadDeflectionCriteriaUserDefined; } set { m_rLiveLoadDeflectionCriteriaUserDefined = value; } }
        public bool LoadAndResistanceFactorsAutomatic
        { get { return m_bLoadAndResistanceFactorsAutomatic; } set { m_bLoadAndResistanceFactorsAutomatic = value; } }
        public float LoadFactorBetaD
        { get { return m_rLoadFactorBetaD; } set { m_rLoadFactorBetaD = value; } }
        public float LoadFactorGamma1A
        { get { return m_rLoadFactorGamma1A; } set { m_rLoadFactorGamma1A = value; } }
        public float LoadFactorBetaLGroupI
        { get { return m_rLoadFactorBetaLGroupI; } set { m_rLoadFactorBetaLGroupI = value; } }
        public float LoadFactorBetaLGroupIB
        { get { return m_rLoadFactorBetaLGroupIB; } set { m_rLoadFactorBetaLGroupIB = value; } }
        public float LoadFactorDCMaximum
        { get { return m_rLoadFactorDCMaximum; } set { m_rLoadFactorDCMaximum = value; } }
        public float LoadFactorDCMinimum
        { get { return m_rLoadFactorDCMinimum; } set { m_rLoadFactorDCMinimum = value; } }
        public float LoadFactorDWMaximum
        { get { return m_rLoadFactorDWMaximum; } set { m_rLoadFactorDWMaximum = value; } }
        public float LoadFactorDWMinimum
        { get { return m_rLoadFactorDWMinimum; } set { m_rLoadFactorDWMinimum = value; } }
        public float LoadFactorEHMaximum
        { get { return m_rLoadFactorEHMaximum; } set { m_rLoadFactorEHMaximum = value; } }
        public float LoadFactorEHMinimum
        { get { return m_rLoadFactorEHMinimum; } set { m_rLoadFactorEHMinimum = value; } }
        public float LoadFactorEQ
        { get { return m_rLoadFactorEQ; } set { m_rLoadFactorEQ = value; } }
        public float LoadFactorEVMaximum
        { get { return m_rLoadFactorEVMaximum; } set { m_rLoadFactorEVMaximum = value; } }
        public float LoadFactorEVMinimum
        { get { return m_rLoadFactorEVMinimum; } set { m_rLoadFactorEVMinimum = value; } }
        public float LoadFactorGamma
        { get { return m_rLoadFactorGamma; } set { m_rLoadFactorGamma = value; } }
        public float LoadFactorStrengthIDC
        { get { return m_rLoadFactorStrengthIDC; } set { m_rLoadFactorStrengthIDC = value; } }
        public float LoadFactorStrengthIDW
        { get { return m_rLoadFactorStrengthIDW; } set { m_rLoadFactorStrengthIDW = value; } }
        public float LoadFactorStrengthIEH
        { get { return m_rLoadFactorStrengthIEH; } set { m_rLoadFactorStrengthIEH = value; } }
        public float LoadFactorStrengthIEV
        { get { return m_rLoadFactorStrengthIEV; } set { m_rLoadFactorStrengthIEV = value; } }
        public float LoadFactorStrengthIIDC
        { get { return m_rLoadFactorStrengthIIDC; } set { m_rLoadFactorStrengthIIDC = value; } }
        public float LoadFactorStrengthIIDW
        { get { return m_rLoadFactorStrengthIIDW; } set { m_rLoadFactorStrengthIIDW = value; } }
        public float LoadFactorStrengthIIEH
        { get { return m_rLoadFactorStrengthIIEH; } set { m_rLoadFactorStrengthIIEH = value; } }
        public float LoadFactorStrengthIIEV
        { get { return m_rLoadFactorStrengthIIEV; } set { m_rLoadFactorStrengthIIEV = value; } }
        public float LoadFactorStrengthIILL
        { get { return m_rLoadFactorStrengthIILL; } set { m_rLoadFactorStrengthIILL = value; } }
        public float LoadFactorLegal
        { get { return m_rLoadFactorLegal; } set { m_rLoadFactorLegal = value; } }
        public float LoadFactorStrengthILL
        { get { return m_rLoadFactorStrengthILL; } set { m_rLoadFactorStrengthILL = value; } }
        public float LoadFactorWAMaximum
        { get { return m_rLoadFactorWAMaximum; } set { m_rLoadFactorWAMaximum = value; } }
        public float LoadModifierDuctility
        { get { return m_rLoadModifierDuctility; } set { m_rLoadModifierDuctility = value; } }
        public float LoadModifierImportance
        { get { return m_rLoadModifierImportance; } set { m_rLoadModifierImportance = value; } }
        public float LoadModifierRedundancy_Earth
        { get { return m_rLoadModifierRedundancy_Earth; } set { m_rLoadModifierRedundancy_Earth = value; } }
        public float LoadModifierRedundancy_nonEarth
        { get { return m_rLoadModifierRedundancy_nonEarth; } set { m_rLoadModifierRedundancy_nonEarth = value; } }
        public LongitudinalSteelCalcMethods LongitudinalSteelCalcMethod
        { get { return m_eLongSteelCalcMethod; } set { m_eLongSteelCalcMethod = value; } }
        public float MaxFillDepth
        { get { return m_rMaxFillDepth; } set { m_rMaxFillDepth = value; } }
        /// <summary>
        /// For a UserDefined exposure, the stored value is returned as is. Any other exposure type
        /// is looked up in Table_8_6 and passed through MM_IN. The user-defined value gets no such
        /// conversion, so it must already be held in the units the trailing comment names.
        /// </summary>
        public double MaximumCrackWidthCHBDC
        {
            get
            {
                if (m_eExposureTypeCHBDC == CHBDC_CSA_S6_06.ExposureTypes.UserDefined)
                {
                    return m_rMaxCrackWidthCHBDCUserDefined;
                }
                else
                {
                    return CHBDC_CSA_S6_06.Table_8_6(m_eExposureTypeCHBDC).MM_IN();
                }
            }
        } //inches
        public int MaxNumberOfLanes
        { get { return m_iMaxNumberOfLanes; } set { m_iMaxNumberOfLanes = value; } }
        public float MinFillDepth
        { get { return m_rMinFillDepth; } set { m_rMinFillDepth = value; } }
        [Obsolete]
        public bool? NeglectDepthsGreaterThan8FeetOrSpanLength
        { get { return m_bNeglectDepthsGreaterThan8FeetOrSpanLength; } set { m_bNeglectDepthsGreaterThan8FeetOrSpanLength = value; } }
        public int NumberOfBoxes
        { get { return m_iNoBoxes; } set { m_iNoBoxes = value; } }
        public float NuMultiplier
        { get { return m_rNuMult; } set { m_rNuMult = value; } }
        public float OptionalMinValueBottomSlab
        { get { return m_rOptionalMinBottomSlab; } set { m_rOptionalMinBottomSlab = value; } }
        public float OptionalMinValueExteriorWall
        { get { return m_rOptionalMinExteriorWall; } set { m_rOptionalMinExteriorWall = value; } }
        public float OptionalMinValueInteriorWall
        { get { return m_rOptionalMinInteriorWall; } set { m_rOptionalMinInteriorWall = value; } }
        public float OptionalMinValueTopSlab
        { get { return m_rOptionalMinTopSlab; } set { m_rOptionalMinTopSlab = value; } }
        public float OverstressFactor
        { get { return m_rOverstressFactor; } set { m_rOverstressFactor = value; } }
        public float PMDiagramExteriorWalls
        { get { return m_rPMDiagramExteriorWalls; } set { m_rPMDiagramExteriorWalls = value; } }
        public float PMDiagramInteriorWalls
        { get { return m_rPMDiagramInteriorWalls; } set { m_rPMDiagramInteriorWalls = value; } }
        public float PMDiagramPhiFactorComp
        { get { return m_rPMDiagramPhiFactorComp; } set { m_rPMDiagramPhiFactorComp = value; } }
        public float PMDiagramPhiFactorTens
        { get { return m_rPMDiagramPhiFactorTens; } set { m_rPMDiagramPhiFactorTens = value; } }
        public float PMDiagramSlabs
        { get { return m_rPMDiagramSlabs; } set { m_rPMDiagramSlabs = value; } }
        public bool UseMdimensionForBarLengths
        { get { return m_bUseMdimensionForSpliceLengths; } set { m_bUseMdimensionForSpliceLengths = value; } }
        public ProgramOperationTypes ProgramOperation
        { get { return m_eProgramOperation; } set { m_eProgramOperation = value; } }
        public string ProjectName
        { get { return m_sProjectName; } set { m_sProjectName = value; } }
        public ReinforcementTypes ReinforcementType
        { get { return m_eReinforcementType; } set { m_eReinforcementType = value; } }
        public float ReinforcingDiameter
        { get { return m_rReinforcingDiameter; } set { m_rReinforcingDiameter = value; } }
        public float ResistanceFactorMoment
        { get { return m_rResistanceFactorMoment; } set { m_rResistanceFactorMoment = value; } }
        public float ResistanceFactorShear
        { get { return m_rResistanceFactorShear; } set { m_rResistanceFactorShear = value; } }
        public float RightEndSkewAngle
        { get { return m_rRightEndSkewAngle; } set { m_rRightEndSkewAngle = value; } }
        public float SandLtWtFrFactor
        { get { return m_rSandLtWtFrFactor; } set { m_rSandLtWtFrFactor = value; } }
        public float ShearSteelYield
        { get { return m_rShearSteelYield; } set { m_rShearSteelYield = value; } }
        public ArrayList ShearSteelZonesBottomSlabExteriorCells
        { get { return m_oShearSteelZonesBottomSlabExteriorCells; } set { m_oShearSteelZonesBottomSlabExteriorCells = value; } }
        public ArrayList ShearSteelZonesBottomSlabInteriorCells
        { get { return m_oShearSteelZonesBottomSlabInteriorCells; } set { m_oShearSteelZonesBottomSlabInteriorCells = value; } }
        public ArrayList ShearSteelZonesTopSlabExteriorCells
        { get { return m_oShearSteelZonesTopSlabExteriorCells; } set { m_oShearSteelZonesTopSlabExteriorCells = value; } }
        public ArrayList ShearSteelZonesTopSlabInteriorCells
        { get { return m_oShearSteelZonesTopSlabInteriorCells; } set { m_oShearSteelZonesTopSlabInteriorCells = value; } }
        public ArrayList ShearSteelZonesExteriorWalls
        { get { return m_oShearSteelZonesExteriorWalls; } set { m_oShearSteelZonesExteriorWalls = value; } }
        public ArrayList ShearSteelZonesInteriorWalls
        { get { return m_oShearSteelZonesInteriorWalls; } set { m_oShearSteelZonesInteriorWalls = value; } }
        /// <summary>
        /// Depends on two settings, the specification checked by IsSpecificationLRFD and
        /// SlopeFactorType. For example, Granular under LRFD gives 1.15, while Granular under any
        /// other specification gives 1.75. Other gives 1.0 under both. Any remaining type returns
        /// SlopeFactorUserDefined.
        /// </summary>
        public float SlopeFactor
        {
            get
            {
                if (IsSpecificationLRFD())
                {
                    if (SlopeFactorType == SlopeFactorTypes.Granular)
                    {
                        return 1.15f;
                    }
                    else if (SlopeFactorType == SlopeFactorTypes.Other)
                    {
                        return 1.0f;
                    }
                    else
                    {
                        return m_rSlopeFactorUserDefined;
                    }
                }
                else
                {
                    if (SlopeFactorType == SlopeFactorTypes.Granular)
                    {
                        return 1.75f;
                    }
                    else if (SlopeFactorType == SlopeFactorTypes.Other)
                    {
                        return 1.0f;
                    }
                    else
                    {
                        return m_rSlopeFactorUserDefined;
                    }
                }

            }
        }
        public SlopeFactorTypes SlopeFactorType
        { get { return m_eSlopeFactorType; } set { m_eSlopeFactorType = value; } }
        public float SlopeFactorUserDefined
        { get { return m_rSlopeFactorUserDefined; } set { m_rSlopeFactorUserDefined = value; } }
        public float SoilDensity
        { get { return m_rSoilDensity; } set { m_rSoilDensity = value; } }
        public float SoilEquivalentFluidPressureMax
        { get { return m_rSoilEquivalentFluidPressureMax; } set { m_rSoilEquivalentFluidPressureMax = value; } }
        public float SoilEquivalentFluidPressureMin
        { get { return m_rSoilEquivalentFluidPressureMin; } set { m_rSoilEquivalentFluidPressureMin = value; } }
        public SpecificationTypes Specification
        { get { return m_eSpecification; } set { m_eSpecification = value; } }
        [System.Obsolete]
        public float SteelAllowStress
        { get { return m_rSteelAllowStress; } set { m_rSteelAllowStress = value; } }
        public float SteelElasticity
        { get { return m_rSteelElasticity; } set { m_rSteelElasticity = value; } }
        /// <summary>
        /// The error flag on this Obsolete attribute makes any code that references the property
        /// fail to compile. The message points to EpoxyType instead.
        /// </summary>
        [Obsolete("use EpoxyType", true)]
        public bool SteelEpoxyCoated
        { get { return m_bSteelEpoxyCoated; } set { m_bSteelEpoxyCoated = value; } }
        public float SteelYield
        { get { return m_rSteelYield; } set { m_rSteelYield = value; } }
        public float SurchargeDepth
        { get { return m_rSurchargeDepth; } set { m_rSurchargeDepth = value; } }
        public float SystemFactor
        { get { return m_rSystemFactor; } set { m_rSystemFactor = value; } }
        public string Task
        { get { return m_sTask; } set { m_sTask = value; } }
        public float TopHaunch
        { get { return m_rTopHaunch; } set { m_rTopHaunch = value; } }
        public float TopHaunchX
        { get { return m_rTopHaunchX; } set { m_rTopHaunchX = value; } }
        public float TopHaunchY
        { get { return m_rTopHaunchY; } set { m_rTopHaunchY = value; } }
        public float TopSlabFillDepth
        { get { return m_rTopSlabFillDepth; } set { m_rTopSlabFillDepth = value; } }
        public float TopSlabThickness
        { get { return m_rTopSlabThickness; } set { m_rTopSlabThickness = value; } }
        public float TrackWidth
        { get { return m_rTrackWidth; } set { m_rTrackWidth = value; } }
        public TrafficDirectionTypes TrafficDirection
        { get { return m_eTrafficDir; } set { m_eTrafficDir = value; } }
        public CTruck Truck
        { get { return m_oTruck; } set { m_oTruck = value; } }
        [System.Obsolete]
        public TruckTypes TruckType
        { get { return m_eTruckType; } set { m_eTruckType = value; } }
        public UnitTypes Units
        { get { return m_eUnits; } set { m_eUnits = value; } }
        public bool Use2FeetOfSurcharge
        { get { return m_bUse2FeetOfSurcharge; } set { m_bUse2FeetOfSurcharge = value; } }
        public bool UseHaunchesInAnalysisModel
        { get { return m_bUseHaunchesInAnalysisModel; } set { m_bUseHaunchesInAnalysisModel = value; } }
        [System.Obsolete]
        public bool? UseHaunchesInShearMomEquations
        { get { return m_bUseHaunchesInShearMomEqns; } set { m_bUseHaunchesInShearMomEqns = value; } }
        public bool UseHaunchesInWalls
        { get { return m_HaunchesInWalls; } set { m_HaunchesInWalls = value; } }
        public bool UseLRFD5_14_5_3
        { get { return m_bUseLRFD5_14_5_3; } set { m_bUseLRFD5_14_5_3 = value; } }
        public bool UseLRFDEq12_10_4_2_4a_1
        { get { return m_bUseLRFDEq12_10_4_2_4a_1; } set { m_bUseLRFDEq12_10_4_2_4a_1 = value; } }
        public bool UseMaxMomentWithMaxShear
        { get { return m_bUseMaxMomentWithMaxShear; } set { m_bUseMaxMomentWithMaxShear = value; } }
        public bool UseRangeOfFillDepths
        { get { return m_bUseRangeOfFillDepths; } set { m_bUseRangeOfFillDepths = value; } }
        public bool UserDefinedLongitudinalSteel
        { get { return m_bUserDefinedLongitudinalSteel; } set { m_bUserDefinedLongitudinalSteel = value; } }
        /// <summary>
        /// For a UserDefined vertical installation type, the stored float is returned, widened to
        /// double. Otherwise Table_7_13 yields three values for the type. Only the first is
        /// returned, and gamma and other are discarded.
        /// </summary>
        public double VerticalArchingFactor
        {
            get
            {
                if (m_eInstallTypeVert == CHBDC_CSA_S6_06.InstallationTypesBoxSection.UserDefined)
                {
                    return m_rInstallTypeVertUserDefined;
                }
                else
                {
                    double vout, gamma, other;
                    CHBDC_CSA_S6_06.Table_7_13(m_eInstallTypeVert, out vout, out gamma, out other);
                    return vout;
                }
            }
        }

        /// <summary>
        /// For Top and Bottom, the getter ignores the stored value and derives an offset of equal
        /// size and opposite sign. For example, ClearHeight 8 with TopHaunchY 6 and BottomHaunchY 6
        /// gives (96 - 12) / 2 = 42 for Top and -42 for Bottom. Every other location returns the
        /// stored value.
        /// </summary>
        public double WallJointLocationValue
        {
            get
            {
                switch (WallJointLocation)
                {
                    case WallJointLocations.Top : return (ClearHeight * 12.0 - TopHaunchY - BottomHaunchY) / 2;
                    case WallJointLocations.Bottom : return -(ClearHeight * 12.0 - TopHaunchY - BottomHaunchY) / 2;
                    default : return _wallJointLocationValue;
                }
            }
            // The setter always stores the value, even while Top or Bottom is selected. The stored
            // value only becomes visible again once WallJointLocation changes to another location.
            set
            {
                _wallJointLocationValue = value;
            }
        }

        public float WheelLoadForOverloadTruck
        { get { return m_rWheelLoadsForOverloadTruck; } set { m_rWheelLoadsForOverloadTruck = value; } }
        public float WheelLoadForSpecialLoad
        { get { return m_rWheelLoadsForSpecialLoad; } set { m_rWheelLoadsForSpecialLoad = value; } }
        public LimitLLDistributionToCulvertLengthOptions LiveLoadDistributionLimit
        { get { return m_eLiveLoadDistributionLimit; } set { m_eLiveLoadDistributionLimit = value; } }
        public LiveLoadDistributionCombinationMethods TransverseAxleDistribution
        { get { return m_eTransverseAxleDistribution; } set { m_eTransverseAxleDistribution = value; } }
        public LiveLoadDistributionCombinationMethods LongitudinalAxleDistribution
        { get { return m_eLongitudinalAxleDistribution; } set { m_eLongitudinalAxleDistribution = value; } }
        
        /// <summary>
        /// Uses a static counter shared by every project in the process. The counter is incremented
        /// before use, so the first call returns "SolmeVan1.etc" and later calls count up from
        /// there. The disk is not checked for an existing file of that name.
        /// </summary>
        public static string GetNewFileName()
        {
            iFileNameCounter++;
            return "SolmeVan" + iFileNameCounter.ToString() + ".etc";
        }

        /// <summary>
        /// Returns null when the file does not exist, and returns the early error-report result
        /// unnormalized. Deserialization failures are shown in a message box and then rethrown to
        /// the caller.
        /// </summary>
        public static CulvertProject ReadFromFile(string fileName)
        {
            if (!File.Exists(fileName))
                return null;

            // This default instance is replaced by the .aec and BinaryFormatter branches. It
            // survives only when ReadData fills it, or when the deserialized object is of neither
            // expected type.
            CulvertProject culvert = new CulvertProject();

            // ver drives the bar mark repair further down, which runs only when ver is below 3.0.
            // It is set to 3.0 for .aec files, so they skip that repair. In the BinaryFormatter
            // branch ver is NaN, and NaN < 3.0 is false, so those files skip it too.
            float ver = 0;

            // EndsWith is case-sensitive here, so a file named with ".AEC" falls through to the
            // binary readers.
            if (fileName.EndsWith(".aec"))
            {
                culvert = ReadAECFile(fileName);
                ver = 3.0f;
            }
            else
            {
                FileStream fsI = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                BinaryReader reader = new BinaryReader(fsI);

                // An error report is a BinaryFormatter stream wrapping the project. The project is
                // taken from its projectFile and returned straight away, so none of the
                // normalization below is applied. The `as` cast gives null if projectFile is not a
                // CulvertProject.
                if (fileName.EndsWith(".eer")) //is an error report
                {
                    Debugger.Break();

                    //read culvert data from error report
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bin =
                        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new ProjectFileBinder() };

                    Renledex.Interface.ErrorReport err = (Renledex.Interface.ErrorReport)bin.Deserialize(fsI);
                    culvert = err.projectFile as CulvertProject;
                    reader.Close();
                    fsI.Close();

                    return culvert;
                }
                else
                {
                    // Only the first 8 bytes are read, as a double, to tell the formats apart. The
                    // stream is then closed, and both branches below reopen the file so their
                    // reader starts again at byte 0.
                    ver = (float)reader.ReadDouble();
                    reader.Close();
                    fsI.Close();

                    // A NaN leading value is taken as marking a BinaryFormatter object graph
                    // rather than a numeric format version.
                    if (double.IsNaN(ver))
                    {
                        fsI = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                        try
                        {
                            // The binder set here lets ProjectFileBinder resolve the type names
                            // stored in the stream during deserialization.
                            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bin = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new ProjectFileBinder() };
                            var obj = bin.Deserialize(fsI);
                            // A CCulvertData graph is converted into a project and then gets the
                            // same post-load value setup as the ReadData path. Any other object
                            // type leaves the default instance from above in place.
                            if (obj is CulvertProject) culvert = (CulvertProject)obj;
                            else if (obj is CCulvertData)
                            {
                                culvert = ((CCulvertData)obj).ConvertToProject();
                                culvert.SsolmeVanDataToProjValues();
                                culvert.SetOnDeserializedValues();
                            }
                        }
                        catch (Exception e)
                        {
                            // The message box gives the user the reason, and the rethrow still
                            // hands the exception to the caller. The finally block closes the
                            // stream on both outcomes.
                            System.Windows.Forms.MessageBox.Show("Failed to deserialize. Reason: " + e.Message);
                            throw;
                        }
                        finally
                        {
                            fsI.Close();
                        }
                    }
                    else
                    {
                        fsI = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                        reader = new BinaryReader(fsI);

                        // The calls keep the order the serialization callbacks would use: the
                        // deserializing hook runs before ReadData fills the fields, and
                        // SetOnDeserializedValues runs after.
                        culvert.OnDeserializing_Method();

                        culvert.ReadData(reader);

                        culvert.SetOnDeserializedValues();
                        
                        reader.Close();
                        fsI.Close();
                    }
                    // reader and fsI here are whichever objects were last assigned in the branch
                    // taken. They are already closed, so Dispose only releases them a second time.
                    reader.Dispose();
                    fsI.Dispose();
                }
            }

            // For files from the ReadData path with a version below 3.0, each bar mark is given
            // the key of the first analysis truck. First() needs at least one analysis truck to
            // exist.
            if (ver < 3.0)
            {
                //fix barmarks

                foreach (CBarMark mark in culvert.BarSchedule.m_oBarMark)
                {
                    mark.Truck = culvert.Trucks.AnalysisTrucks.First().Key;
                }
            }

            // A file without a reinforcement library gets one rebuilt from the legacy
            // Reinforcement strings. "REBAR" maps to plain rebar and any other type to epoxied.
            // "US" and "METRIC" map directly, and anything else maps to GenericMetric. If
            // Reinforcement is also null, the new library keeps its defaults.
            if (culvert.ReinforcementLib == null)
            {
                culvert.ReinforcementLib = new Renledex.Reinforcement.ReinforcementLibrary();
                if (culvert.Reinforcement != null)
                {
                    if (culvert.Reinforcement.ReinforcementType == "REBAR") culvert.ReinforcementLib.ReinType = Renledex.Reinforcement.Types.REBAR;
                    else culvert.ReinforcementLib.ReinType = Renledex.Reinforcement.Types.REBAR_EPOXIED;

                    if (culvert.Reinforcement.SpecType == "US") culvert.ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.US;
                    else if (culvert.Reinforcement.SpecType == "METRIC") culvert.ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.METRIC;
                    else culvert.ReinforcementLib.ReinSpec = Renledex.Reinforcement.Specification.GenericMetric;
                }
            }

            // ProjectInfo must exist before the footing below is created, because the new
            // StripFooting is built with it.
            if (culvert.ProjectInfo == null)
            {
                culvert.ProjectInfo = new Renledex.ProjectInformation();
            }

            if (culvert.StripFooting == null)
            {
                culvert.StripFooting = new Renledex.Foundation.StripFooting(culvert.ProjectInfo, null);
            }

            // Reinforcement is replaced on every load with a library built from ReinforcementLib,
            // whether or not one was read from the file.
            culvert.Reinforcement = new ReinforcementLibrary(culvert.ReinforcementLib);

            //fix old files
            if (culvert.LoadModifierRedundancy_Earth == 0) culvert.LoadModifierRedundancy_Earth = 1;
            // As with the earth modifier on the line above, a stored zero is read as an unset
            // value and replaced with 1.
            if (culvert.LoadModifierRedundancy_nonEarth == 0) culvert.LoadModifierRedundancy_nonEarth = 1;

            //set new stuff
            culvert.FilePath = fileName;
            // Splits the path on backslashes only, so a path without one yields the whole string
            // as FileName, and forward slashes are not split.
            string[] split = fileName.Split('\\');
            culvert.FileName = split[split.GetUpperBound(0)];

            if (culvert.Wall == null) culvert.Wall = new Renledex.Foundation.LRFD_6th_RetainingWall();
            // Front fill is turned off on every load, whatever the file held.
            culvert.Wall.FrontfillIncluded = false;
            // Moves any burial depth beyond the footing thickness into the backfill and shortens
            // the stem by the same amount. For example, depthBurial 3 with thicknessFoot 1 gives
            // an adjustment of 2: backfill grows by 2, burial becomes 1 and the stem loses 2. A
            // second load then computes an adjustment of 0, so repeated loads leave the wall
            // unchanged.
            var burialAdjust = culvert.Wall.depthBurial - culvert.Wall.thicknessFoot;
            culvert.Wall.depthBackfill += burialAdjust;
            culvert.Wall.depthBurial -= burialAdjust;
            culvert.Wall.heightStem -= burialAdjust;
            // Haunch depth at critical sections is remapped: All becomes Flexure and Shear becomes
            // None. The order matters, because the result of the first line is Flexure, which the
            // second line does not catch.
            if (culvert.UseHaunchDepthAtCriticalSections == HaunchDepthForCriticalSections.All) culvert.UseHaunchDepthAtCriticalSections = HaunchDepthForCriticalSections.Flexure;
            if (culvert.UseHaunchDepthAtCriticalSections == HaunchDepthForCriticalSections.Shear) culvert.UseHaunchDepthAtCriticalSections = HaunchDepthForCriticalSections.None;

            // A joint at both top and bottom that releases moment and shear is reduced to
            // releasing moment only.
            if(culvert.WallJointLocation == WallJointLocations.TopAndBottom && culvert.WallJointRelease == WallJointReleases.MomentAndShear)
                culvert.WallJointRelease = WallJointReleases.Moment;

            if (culvert.AREMALoadCombinations == null)
                culvert.AREMALoadCombinations = DefaultAREMALoadCombinations();

            // The legacy boolean is turned into enabling the Group1A entry, then cleared so that a
            // later save does not carry it forward. First() expects a Group1A entry, which the
            // default list includes.
            if (culvert.IncludeAREMA1ACombination)
            {
                culvert.AREMALoadCombinations.Where(w => w.Group == AremaLoadGroups.Group1A).First().Enabled = true;
                culvert.IncludeAREMA1ACombination = false;
            }

            // Files that lack this nullable setting get true.
            if (!culvert.AdjustSteelLayoutInSmallBoxes.HasValue) culvert.AdjustSteelLayoutInSmallBoxes = true;

            return culvert;
        }

        /// <summary>
        /// The AREMA load groups of a new project, and of a file that has none: group 1 alone is on.
        /// </summary>
        private static List<AremaLoadCombo> DefaultAREMALoadCombinations()
        {
            // A fresh list is built on each call. ReadFromFile then changes the Enabled flags on
            // the returned entries, and that change does not reach other projects.
            return new List<AremaLoadCombo>()
            {
                new AremaLoadCombo(AremaLoadGroups.Group1, true, 1.4, 2.33, 0, 1.4),
                new AremaLoadCombo(AremaLoadGroups.Group1A, false, 1.8, 1.8, 0, 1.8),
                new AremaLoadCombo(AremaLoadGroups.Group2, false, 1.4, 0, 0, 1.4),
                new AremaLoadCombo(AremaLoadGroups.Group3, false, 1.4, 1.4, 0, 1.4),
                new AremaLoadCombo(AremaLoadGroups.Group4, false, 1.4, 1.4, 0, 1.4),
                new AremaLoadCombo(AremaLoadGroups.Group5, false, 1.4, 0, 0, 1.4),
                new AremaLoadCombo(AremaLoadGroups.Group6, false, 1.4, 1.4, 0, 1.4),
                new AremaLoadCombo(AremaLoadGroups.Group7, false, 1, 0, 1, 1),
                new AremaLoadCombo(AremaLoadGroups.Group8, false, 1.4, 1.4, 0, 1.4),
                new AremaLoadCombo(AremaLoadGroups.Group9, false, 1.2, 0, 0, 1.2),
                new AremaLoadCombo(AremaLoadGroups.Group10, false, 1, 0, 0, 1)
            };
        }


    }
}

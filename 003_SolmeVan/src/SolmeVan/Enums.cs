/*
 * Declares the SolmeVan option sets and catalogues as enums, plus CSType, a static class of
 * integer constants for critical-section numbering. The types hold no logic, but several must stay
 * in step by value. BarList repeats SteelIndex's thirteen bar names in three blocks whose starting
 * offsets are the values of MeshKLocations. WireSizes and WireSizesOld share names but not
 * numbers. Every enum except MeshKLocations and LicenseTypes takes values from 0 in declaration
 * order, so reordering or inserting members changes what a stored or cast integer means.
 */
using System;

namespace SolmeVan
{
    public enum ConcreteTypes
    {
        NormalWeight,
        SandLightweight,
        AllLightweight,
        Lightweight
    }

    public enum UnitTypes
    {
        US,
        Metric
    }

    /// <summary>
    /// Values run from LRFD at 0 to LRFD9thEdition at 9. Inserting a member anywhere but the end
    /// shifts every later member's number.
    /// </summary>
    public enum SpecificationTypes
    {
        LRFD,
        Standard,
        AREMA,
        LRFD6thEdition,
        LRFD2013Interims,
        CSA_S6_06,
        LRFD7thEdition,
        AREMA2017,
        LRFD8thEdition,
        LRFD9thEdition
    }

    public enum ProgramOperationTypes
    {
        DesignMode,
        AnalysisMode
    }

    public enum MemberType
    {
        TopSlab,
        BottomSlab,
        ExtWall,
        IntWall
    }

    public enum WallJointReleases
    {
        Moment,
        MomentAndShear
    }

   public enum ReinforcementTypes
    {
        Rebar,
        Mesh
    }

   /// <summary>
   /// Three blocks of thirteen names in the same order as SteelIndex: plain at 0 to 12, _Adder at
   /// 13 to 25 and _Nest at 26 to 38. For example, B1 is 7 in SteelIndex, so B1_Adder is 7 + 13 =
   /// 20 and B1_Nest is 7 + 26 = 33. Reordering one block without the others breaks that offset.
   /// </summary>
   public enum BarList
   {
       A1,
       A100,
       A300,
       A2,
       A200,
       A400,
       B2,
       B1,
       B3,
       C1,
       C100,
       C200,
       CE1,

       A1_Adder,
       A100_Adder,
       A300_Adder,
       A2_Adder,
       A200_Adder,
       A400_Adder,
       B2_Adder,
       B1_Adder,
       B3_Adder,
       C1_Adder,
       C100_Adder,
       C200_Adder,
       CE1_Adder,

       A1_Nest,
       A100_Nest,
       A300_Nest,
       A2_Nest,
       A200_Nest,
       A400_Nest,
       B2_Nest,
       B1_Nest,
       B3_Nest,
       C1_Nest,
       C100_Nest,
       C200_Nest,
       CE1_Nest,

       /// <summary>
       /// Null is 39, the first value past the three blocks. It is an ordinary member, not a C#
       /// null, and default(BarList) is A1, not Null.
       /// </summary>
       Null,
   }

   /// <summary>
   /// Numbers match WireSizes only through W11 (21). After that this enum skips half sizes, so W12
   /// is 22 here but 23 in WireSizes, and W45 is 32 here but 68 there. Converting between the two
   /// by integer cast lands on a different size from W12 up; converting by name works only for
   /// names both declare.
   /// </summary>
   public enum WireSizesOld
    {
        None,
        W2,
        W2_1,
        W2_5,
        W2_9,
        W3,
        W3_5,
        W4,
        W4_5,
        W5,
        W5_5,
        W6,
        W6_5,
        W7,
        W7_5,
        W8,
        W8_5,
        W9,
        W9_5,
        W10,
        W10_5,
        W11,
        W12,
        W14,
        W15,
        W16,
        W18,
        W20,
        W23,
        W25,
        W31,
        W34,
        W45
    }

   /// <summary>
   /// Runs from None at 0 through whole and half sizes up to W34 at 67, then W45 at 68 with nothing
   /// between.
   /// </summary>
   public enum WireSizes
    {
        None,
        W2,
        W2_1,
        W2_5,
        W2_9,
        W3,
        W3_5,
        W4,
        W4_5,
        W5,
        W5_5,
        W6,
        W6_5,
        W7,
        W7_5,
        W8,
        W8_5,
        W9,
        W9_5,
        W10,
        W10_5,
        W11,
        W11_5,
        W12,
        W12_5,
        W13,
        W13_5,
        W14,
        W14_5,
        W15,
        W15_5,
        W16,
        W16_5,
        W17,
        W17_5,
        W18,
        W18_5,
        W19,
        W19_5,
        W20,
        W20_5,
        W21,
        W21_5,
        W22,
        W22_5,
        W23,
        W23_5,
        W24,
        W24_5,
        W25,
        W25_5,
        W26,
        W26_5,
        W27,
        W27_5,
        W28,
        W28_5,
        W29,
        W29_5,
        W30,
        W30_5,
        W31,
        W31_5,
        W32,
        W32_5,
        W33,
        W33_5,
        W34,
        W45
    }

   /// <summary>
   /// Same names in the same order as the first block of BarList, so a SteelIndex value equals the
   /// matching plain BarList value, 0 to 12.
   /// </summary>
   public enum SteelIndex
   {
       A1,
       A100,
       A300,
       A2,
       A200,
       A400,
       B2,
       B1,
       B3,
       C1,
       C100,
       C200,
       CE1,
   }

   public enum BarShapeTypes
    {
        Straight,
        LShaped,
        UShaped
    }

    public enum BarLocationTypes
    {
        CornerTopBar,
        CornerBottomBar,
        TopSlabInsideFace,
        BottomSlabInsideFace,
        TopSlabOutsideFace,
        BottomSlabOutsideFace,
        ExteriorWallInsideFace,
        ExteriorWallOutsideFace,
        InteriorWall,
        LongitudinalExtWallInsideFace,
        LongitudinalExtWallOutsideFace,
        LongitudinalIntWall,
        LongitudinalTopSlabOutsideFace,
        LongitudinalBottomSlabOutsideFace,
        LongitudinalTopSlabInsideFace,
        LongitudinalBottomSlabInsideFace,
        LongitudinalTopCorner,
        LongitudinalBottomCorner
    }

   public enum ShearCalculationMethods
    {
        IterativeBeta,
        ConstantBeta,
        BoxCulvert,
        Standard,
    }

    public enum CulvertTypes
    {
        Precast,
        CastInPlace,
    }

    public enum BarEpoxyTypes
    {
        None,
        All,
        TopBarsOnly,
        AllTopSlab
    }

    public enum LongitudinalSteelCalcMethods
    {
        FollowSpec,
        UsePercentage,
        UseShrinkTemp
    }

    public enum FoundationModels
    {
        Uniform,
        Trapezoidal,
        Flexible
    }

    public enum LimitLLDistributionToCulvertLengthOptions
    {
        None,
        AllFillDepths,
        FillsLessThan2ft,
        FillsGreaterThan2ft
    }

    public enum LiveLoadDeflectionCriteriaTypes
    {
        One_800th,
        One_1000th,
        UserDefined
    }

    public enum Gamma3Types
    {
        ASTM_A615_Grade60,
        ASTM_A615_Grade75,
        ASTM_A615_Grade80,
        ASTM_A706_Grade60,
        ASTM_A706_Grade80,
        ASTM_A1035_Grade100,
        UserDefined
    }

    public enum CornerBarsCombinationsTypes
    {
        DontCombine,
        CombineA1A2,
        CombineA1A2B2
    }

    public enum DesignMethodTypes
    {
        LoadFactor,
        ServiceLoad
    }

    public enum CulvertDesignTypes
    {
        Four_Sided,
        Three_Sided,
        Inverted_Three_Sided,
        VerticalBox
    }

    public enum EarthPressureCalculations
    {
        EquivalentFluidPressure,
        Active,
        AtRest
    }

    public enum ExposureFactorTypes
    {
        Class1OrModerate,
        Class2OrSevere,
        UserDefined
    }

    public enum IncludeSeismicAnalysis
    {
        Never,
        Always,
        IfClearSpanGreaterThan20
    }

    public enum FreeFieldGroundDispCalculationMethod
    {
        Calculated,
        UserDefined
    }

    public enum FreeFieldGroundStrainCalculationMethod
    {
        Calculated,
        UserDefined
    }

    /// <summary>
    /// Both is 3, which equals Vertical | Horizontal (1 | 2) numerically, but the enum has no Flags
    /// attribute, so Both is a member of its own.
    /// </summary>
    public enum SeismicMotionDirections
    {
        None,
        Vertical,
        Horizontal,
        Both
    }

    /// <summary>
    /// Any use raises a compiler warning. Evvivex.TruckTypes has the same name, so a file
    /// importing both namespaces must qualify it.
    /// </summary>
    [Obsolete]
    public enum TruckTypes
    {
        /// <summary>
        /// A TruckTypes field left unset reads as HL93 (0); None is last, at 11.
        /// </summary>
        HL93,
        HS25,
        H25,
        HS20,
        H20,
        HS15,
        H15,
        HS10,
        H10,
        Special,
        NYSDOTPermit,
        None
    }

    public enum SlopeFactorTypes
    {
        Granular,
        Other,
        UserDefined
    }

    public enum FeFactorTypes
    {
        CompactedFill,
        UncompactedFill,
        UserDefined
    }

    /// <summary>
    /// Here None is last (3), so an unset field of this type reads as Interior (0), not None.
    /// </summary>
    public enum WaterPressureDirections
    {
        Interior,
        Exterior,
        Both,
        None
    }

    public enum FixityCodeTypes
    {
        Fixed,
        Variable
    }

    public enum TrafficDirectionTypes
    {
        Parallel,
        Perpendicular
    }

    public enum AdditionalUniformLoadTypes
    {
        Dead,
        Live,
        Earth,
        Water
    }

    public enum SeismicForceCombinations
    {
        OneHundredAndOneHundred,
        ThirtyAndOneHundred
    }

    public enum ShearCriticalSectionLocations
    {
        FaceOfSupport,
        dvBeyondSupport,
        EndOfHaunch,
        dvBeyondHaunch
    }

    public enum FlexureCriticalSectionLocations
    {
        FaceOfSupport,
        DepthOfMember,
        EndOfHaunch
    }

    /// <summary>
    /// Adder and Nest equal the first values of the _Adder and _Nest blocks in BarList (A1_Adder is
    /// 13, A1_Nest is 26).
    /// </summary>
    public enum MeshKLocations
    {
        Adder = 13,
        Nest = 26,
    }

    /// <summary>
    /// FullNonExpiring takes 1 from Unlicensed's 0. TimeLimited is set to 10, so 2 to 9 name no
    /// member.
    /// </summary>
    public enum LicenseTypes
    {
        Unlicensed = 0,
        FullNonExpiring,
        TimeLimited = 10,
    }

    public enum ControllingCase
    {
        Flexure,
        CrackControl,
        MinimumSteel,
        Fatigue,
    }

    public enum AgencyType
    {
        Normal,
        NYSDOT,
        SDDOT,
        IowaDOT,
        NevadaDOT,
        ACPA,
        ASTM_1433,
        ASTM_1577,
        MnDOT,
        WSDOT,
        SOLNORA
    }

    public enum BottomSlabSupportTypes
    {
        FullBottomSlab,
        NoBottomSlabPinnedSupports,
        NoBottomSlabFixedSupports
    }

    /// <summary>
    /// TopAndBottom is 4, not Top | Bottom: 1 | 2 gives 3, which is Other.
    /// </summary>
    public enum WallJointLocations
    {
        None,
        Top,
        Bottom,
        Other,
        TopAndBottom
    }

    public enum WallJointDeflectionss
    {
        Restrained,
        Free
    }

    public enum LiveLoadDistributionCombinationMethods
    {
        DoNotCombine,
        CombineMaxOf2Distributions,
        CombineAllOverlappingDistributions
    }

    public enum HaunchDepthForCriticalSections
    {
        None,
        All,
        Flexure,
        Shear
    }

    /// <summary>
    /// Critical sections after the first, as IndexIntoCriticalSectionArray numbers them: 2 the
    /// middle of the member, 3 the far end, 4 the far end again for members 1, 2 and 4.
    /// </summary>
    public static class CSType
    {
        /// <summary>
        /// Being const, these values are copied into any other assembly that reads them, so
        /// changing one needs that assembly rebuilt too.
        /// </summary>
        public const int TopOfBottomSlab = 2;
        public const int BeginSkewBottomSlab = 3;
        public const int EndSkewBottomSlab = 4;
    }
}

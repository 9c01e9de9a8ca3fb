/*
 * Groups the program's shared design state into eight nested holder classes, each created once by
 * the GlobalVariables constructor and exposed as a public, mutable field. Any code holding the
 * same GlobalVariables object therefore reads and writes the same values. The holders have no
 * logic, except WWRSheetZone. Their scalars start at zero or false, and their arrays get fixed
 * lengths at construction, so readers see zeros until something writes and writers must stay
 * inside those lengths. WWRSheetZone records the main and cross wire of one sheet zone: its
 * constructor copies size and spacing from lookup arrays by enum value, and its properties turn
 * size and spacing into area.
 */
using System;
using System.Collections.Generic;

namespace SolmeVan
{
    /// <summary>
    /// Container whose constructor fills every group field, so none is null right after
    /// construction; assigning a new object to a field later swaps that whole group for every
    /// reader sharing this instance.
    /// </summary>
    public class GlobalVariables
    {
        public AnalysisResults Results;
        public CriticleSections CriticleSec;
        public AnalysisModelParameters AnalysisModel;
        public AnalysisVaribles Analysis;
        public Reinforcement Steel;
        public Concrete Conc;
        public Soil Fill;
        public AppliedLoading Load;

        public GlobalVariables()
        {
            // Each group is built on its own from field initializers only, so the order of these
            // assignments has no effect on the values they start with.
            this.Results = new AnalysisResults();
            this.CriticleSec = new CriticleSections();
            this.AnalysisModel = new AnalysisModelParameters();
            this.Analysis = new AnalysisVaribles();
            this.Steel = new Reinforcement();
            this.Conc = new Concrete();
            this.Fill = new Soil();
            this.Load = new AppliedLoading();
        }

        /// <summary>
        /// Design locations k of the mesh design loop, numbered as the bar list slots k - 1.
        /// </summary>
        public enum VertexNum { SlopeInside = 3, Haunch, BottomInside, BottomOutside, MiddleInside, SlopeOutside = 9 }

        /// <summary>
        /// Plain storage for geometry, thickness, skew and factor values; apart from rThickMax and
        /// the char-built strings, every field starts at its default of zero until some caller
        /// assigns it.
        /// </summary>
        public class AnalysisModelParameters
        {
            public double cj;
            /// <summary>
            /// Fixed at four entries, so only indexes 0 to 3 are valid; each starts at 0.0.
            /// </summary>
            public double[] rThickMax = new double[4];
            public double sm31;
            public double sp31;
            public double rCLLength;
            public double rCLLengthIn;
            public double rDesignHeight;
            public double rDesignSpan;
            public double rFishBot;
            public double rTotOutWidth;
            public double rTotOutWidthFt;
            public uint uEdgeBeamWarn;
            /// <summary>
            /// new string(new char[3]) yields a string of three '\0' characters with Length 3, and
            /// every test against this field sees those characters until a real value is assigned.
            /// </summary>
            public string sEdgeBeamReqd = new string(new char[3]);
            public int iTotMembers;
            public double fac;
            public double rMemberThick;
            public double rMinBotThick;
            public double rMinExtThick;
            public double rMinIntThick;
            public double rMinTopThick;
            public double rCalcBotThick;
            public double rCalcBotThickFt;
            public double rCalcExtThick;
            public double rCalcExtThickFt;
            public double rCalcIntThick;
            public double rCalcTopThick;
            public double rCalcTopThickFt;
            public double rHalfCalcExtThick;
            public double rHalfCalcIntThick;
            public double rSlabThickInc;
            public double rWallThickInc;
            /// <summary>
            /// Each sFixed string holds one '\0' character, and sFixityFlag below holds three,
            /// until reassigned.
            /// </summary>
            public string sFixedBotThick = new string(new char[1]);
            public string sFixedExtThick = new string(new char[1]);
            public string sFixedIntThick = new string(new char[1]);
            public string sFixedTopThick = new string(new char[1]);
            public string sFixityFlag = new string(new char[3]);
            public double rDefaultBotThick;
            public double rDefaultExtThick;
            public double rDefaultIntThick;
            public double rDefaultTopThick;
            /// <summary>
            /// The skew angles and their cos, cot and sin counterparts are independent fields;
            /// nothing in this class keeps them consistent, so a caller changing skewl or skewr
            /// must also refresh the matching trig values.
            /// </summary>
            public double skewl;
            public double skewr;
            public double cosl;
            public double cosr;
            public double cotl;
            public double cotr;
            public double sinl;
            public double sinr;
            public double rLeftEndSkew;
            public double rRightEndSkew;
            public double rCenterlineSkew;
            /// <summary>
            /// These factor fields default to 0.0, so any product that uses them before assignment
            /// also comes out zero.
            /// </summary>
            public double rAlpha1;
            public double rBeta1;
            public double rPhiMoment;
            public double rPhiShear;
            public double rBetad;
            public double rBetaDSTND;
            public double rBetaLIbSTND;
            public double rBetaLISTND;
            public double rDs;
            public double rDsBot;
        }
        /// <summary>
        /// Result storage only: every array is allocated at construction, with lengths 84 (12 * 7),
        /// 77 (11 * 7) or 28 (4 * 7), and any index past those bounds throws
        /// IndexOutOfRangeException.
        /// </summary>
        public class AnalysisResults
        {
            public double rFlexuralCap;
            public double rCorrAxialForce;
            public double rCorrMomentShr;
            public double rDesignShear;
            public double rExpFactor;
            public double rAllowMoment;
            public double fmonly;
            public double rLLDeflectionRatio;
            public double rMaxDeflection;
            public double rMaxLaneDeflection;
            public double rMaxTandemDeflection;
            public double rMcrCalc;
            public double rMcrk;
            public double rMb;
            public double rDesignMoment;
            public double rPb;
            public double rPo;
            public double rPureFlexure;
            public double rZFactor;
            /// <summary>
            /// A uint rather than a bool, so it can hold values other than 0 and 1; it starts at 0.
            /// </summary>
            public uint uTenthPointPrintout;

            // Unfactored Moment
            public double[] rMllnegUnfLaneTenth = new double[12 * 7];
            /// <summary>
            /// Each array ending in D has the same 84-element length as the array before it, so one
            /// index addresses a matching slot in both.
            /// </summary>
            public double[] rMllnegUnfLaneTenthD = new double[12 * 7];
            public double[] rMllnegUnfTandemTenth = new double[12 * 7];
            public double[] rMllnegUnfTandemTenthD = new double[12 * 7];
            public double[] rMllnegUnfTruckTenth = new double[12 * 7];
            public double[] rMllnegUnfTruckTenthD = new double[12 * 7];
            /// <summary>
            /// Same 84-element length as the lane, tandem and truck arrays above, so a value formed
            /// from those arrays at one index fits at that same index here.
            /// </summary>
            public double[] rMllnegUnfTenth = new double[12 * 7];
            public double[] rMllposUnfLaneTenth = new double[12 * 7];
            public double[] rMllposUnfLaneTenthD = new double[12 * 7];
            public double[] rMllposUnfTandemTenth = new double[12 * 7];
            public double[] rMllposUnfTandemTenthD = new double[12 * 7];
            public double[] rMllposUnfTruckTenth = new double[12 * 7];
            public double[] rMllposUnfTruckTenthD = new double[12 * 7];
            public double[] rMllposUnfTenth = new double[12 * 7];

            // Unfactored Axial
            public double[] rPllnegUnfLaneTenth = new double[12 * 7];
            /// <summary>
            /// The axial arrays repeat the moment arrays' layout exactly: same names apart from the
            /// leading letter, same 84-element length.
            /// </summary>
            public double[] rPllnegUnfLaneTenthD = new double[12 * 7];
            public double[] rPllnegUnfTandemTenth = new double[12 * 7];
            public double[] rPllnegUnfTandemTenthD = new double[12 * 7];
            public double[] rPllnegUnfTruckTenth = new double[12 * 7];
            public double[] rPllnegUnfTruckTenthD = new double[12 * 7];
            public double[] rPllnegUnfTenth = new double[12 * 7];
            public double[] rPllposUnfLaneTenth = new double[12 * 7];
            public double[] rPllposUnfLaneTenthD = new double[12 * 7];
            public double[] rPllposUnfTandemTenth = new double[12 * 7];
            public double[] rPllposUnfTandemTenthD = new double[12 * 7];
            public double[] rPllposUnfTruckTenth = new double[12 * 7];
            public double[] rPllposUnfTruckTenthD = new double[12 * 7];
            public double[] rPllposUnfTenth = new double[12 * 7];

            // Unfactored Shear
            public double[] rVllnegUnfLaneTenth = new double[12 * 7];
            /// <summary>
            /// The shear arrays follow the same layout and 84-element length as the moment and
            /// axial arrays.
            /// </summary>
            public double[] rVllnegUnfLaneTenthD = new double[12 * 7];
            public double[] rVllnegUnfTandemTenth = new double[12 * 7];
            public double[] rVllnegUnfTandemTenthD = new double[12 * 7];
            public double[] rVllnegUnfTruckTenth = new double[12 * 7];
            public double[] rVllnegUnfTruckTenthD = new double[12 * 7];
            public double[] rVllnegUnfTenth = new double[12 * 7];
            public double[] rVllposUnfLaneTenth = new double[12 * 7];
            public double[] rVllposUnfLaneTenthD = new double[12 * 7];
            public double[] rVllposUnfTandemTenth = new double[12 * 7];
            public double[] rVllposUnfTandemTenthD = new double[12 * 7];
            public double[] rVllposUnfTruckTenth = new double[12 * 7];
            public double[] rVllposUnfTruckTenthD = new double[12 * 7];
            public double[] rVllposUnfTenth = new double[12 * 7];

            // Design Live Loads
            public double[] rMnegLFDTenth = new double[12 * 7];
            /// <summary>
            /// The design arrays also hold 84 elements, matching the unfactored live-load arrays
            /// index for index.
            /// </summary>
            public double[] rMnegSLDTenth = new double[12 * 7];
            public double[] rMposLFDTenth = new double[12 * 7];
            public double[] rMposSLDTenth = new double[12 * 7];
            public double[] rPnegLFDTenth = new double[12 * 7];
            public double[] rPnegSLDTenth = new double[12 * 7];
            public double[] rPposLFDTenth = new double[12 * 7];
            public double[] rPposSLDTenth = new double[12 * 7];
            public double[] rVnegLFDTenth = new double[12 * 7];
            public double[] rVnegSLDTenth = new double[12 * 7];
            public double[] rVposLFDTenth = new double[12 * 7];
            public double[] rVposSLDTenth = new double[12 * 7];

            // Unfactored Dead Loads
            public double[] rMdlUnfTenth = new double[11 * 7];
            /// <summary>
            /// These arrays hold 77 elements, seven fewer than the 84-element live-load arrays, so
            /// an index valid there is out of range here once it passes 76.
            /// </summary>
            public double[] rMdwUnfTenth = new double[11 * 7];
            public double[] rMevUnfTenth = new double[11 * 7];
            public double[] rMlsUnfTenth = new double[11 * 7];
            public double[] rMawUnfTenth = new double[11 * 7];
            public double[] rMspUnfTenth = new double[11 * 7];
            public double[] rMwpUnfTenth = new double[11 * 7];
            public double[] rMgwUnfTenth = new double[11 * 7];
            /// <summary>
            /// Six arrays per effect, covering the Pos/Neg pair and its _lat and _vert variants,
            /// all 77 elements long like the other dead-load arrays.
            /// </summary>
            public double[] rMeqUnfTenthPos = new double[11 * 7];
            public double[] rMeqUnfTenthNeg = new double[11 * 7];
            public double[] rMeqUnfTenthPos_lat = new double[11 * 7];
            public double[] rMeqUnfTenthNeg_lat = new double[11 * 7];
            public double[] rMeqUnfTenthPos_vert = new double[11 * 7];
            public double[] rMeqUnfTenthNeg_vert = new double[11 * 7];

            /// <summary>
            /// The axial dead-load arrays mirror the moment set above, field for field and length
            /// for length.
            /// </summary>
            public double[] rPdlUnfTenth = new double[11 * 7];
            public double[] rPdwUnfTenth = new double[11 * 7];
            public double[] rPevUnfTenth = new double[11 * 7];
            public double[] rPlsUnfTenth = new double[11 * 7];
            public double[] rPawUnfTenth = new double[11 * 7];
            public double[] rPspUnfTenth = new double[11 * 7];
            public double[] rPwpUnfTenth = new double[11 * 7];
            public double[] rPgwUnfTenth = new double[11 * 7];
            public double[] rPeqUnfTenthPos = new double[11 * 7];
            public double[] rPeqUnfTenthNeg = new double[11 * 7];
            public double[] rPeqUnfTenthPos_lat = new double[11 * 7];
            public double[] rPeqUnfTenthNeg_lat = new double[11 * 7];
            public double[] rPeqUnfTenthPos_vert = new double[11 * 7];
            public double[] rPeqUnfTenthNeg_vert = new double[11 * 7];

            /// <summary>
            /// The shear dead-load arrays mirror the moment and axial sets, again 77 elements each.
            /// </summary>
            public double[] rVdlUnfTenth = new double[11 * 7];
            public double[] rVdwUnfTenth = new double[11 * 7];
            public double[] rVevUnfTenth = new double[11 * 7];
            public double[] rVlsUnfTenth = new double[11 * 7];
            public double[] rVawUnfTenth = new double[11 * 7];
            public double[] rVspUnfTenth = new double[11 * 7];
            public double[] rVwpUnfTenth = new double[11 * 7];
            public double[] rVgwUnfTenth = new double[11 * 7];
            public double[] rVeqUnfTenthPos = new double[11 * 7];
            public double[] rVeqUnfTenthNeg = new double[11 * 7];
            public double[] rVeqUnfTenthPos_lat = new double[11 * 7];
            public double[] rVeqUnfTenthNeg_lat = new double[11 * 7];
            public double[] rVeqUnfTenthPos_vert = new double[11 * 7];
            public double[] rVeqUnfTenthNeg_vert = new double[11 * 7];

            /// <summary>
            /// Same 77-element length as the dead-load arrays, so these share their index range
            /// rather than the 84-element live-load one.
            /// </summary>
            public double[] fmomn = new double[11 * 7];
            public double[] fmomp = new double[11 * 7];
            public double[] fshrn = new double[11 * 7];
            public double[] fshrp = new double[11 * 7];
            public double[] fpldn = new double[11 * 7];
            public double[] fpldp = new double[11 * 7];
            public double[] faldmn = new double[11 * 7];
            public double[] faldmp = new double[11 * 7];
            public double[] xmomn = new double[11 * 7];
            public double[] xmomp = new double[11 * 7];
            public double[] xpldn = new double[11 * 7];
            public double[] xpldp = new double[11 * 7];

            // Unfactored summary moments
            public double[] rMdcSumUnfLFD = new double[4 * 7];
            /// <summary>
            /// The summary arrays shrink to 28 elements, so an index taken from the 77- or
            /// 84-element arrays cannot be reused here unchanged.
            /// </summary>
            public double[] rMlsSumUnfLFD = new double[4 * 7];
            public double[] rMawSumUnfLFD = new double[4 * 7];
            public double[] rMehSumUnfLFD = new double[4 * 7];
            public double[] rMdwSumUnfLFD = new double[4 * 7];
            public double[] rMevSumUnfLFD = new double[4 * 7];
            public double[] rMwaSumUnfLFD = new double[4 * 7];
            public double[] rMllSumUnfLFD = new double[4 * 7];

            // Unfactored summary shears
            public double[] rVdcSumUnfLFD = new double[4 * 7];
            /// <summary>
            /// Shear summaries match the moment summaries one for one, each with 28 elements.
            /// </summary>
            public double[] rVlsSumUnfLFD = new double[4 * 7];
            public double[] rVawSumUnfLFD = new double[4 * 7];
            public double[] rVehSumUnfLFD = new double[4 * 7];
            public double[] rVdwSumUnfLFD = new double[4 * 7];
            public double[] rVevSumUnfLFD = new double[4 * 7];
            public double[] rVwaSumUnfLFD = new double[4 * 7];
            public double[] rVllSumUnfLFD = new double[4 * 7];

            // Unfactored live load summaries
            public double[] rMllSumUnfSLD = new double[4 * 7];
            /// <summary>
            /// These four also hold 28 elements, aligning index for index with the other summary
            /// arrays.
            /// </summary>
            public double[] rVllSumUnfSLD = new double[4 * 7];
            public double[] rMnonllSumUnfSLD = new double[4 * 7];
            public double[] rVnonllSumUnfSLD = new double[4 * 7];

            // Design live load summaries
            public double[] rMdesignLFD = new double[4 * 7];
            /// <summary>
            /// The design summaries share the same 28-element length, so one index addresses the
            /// same slot across all summary arrays.
            /// </summary>
            public double[] rMdesignSLD = new double[4 * 7];
            public double[] rVdesignLFD = new double[4 * 7];
            public double[] rVdesignSLD = new double[4 * 7];

            /// <summary>
            /// A single 28-element array standing on its own between the design and allowable
            /// groups.
            /// </summary>
            public double[] rMuVdesignLFD = new double[4 * 7];

            /// <summary>
            /// These three arrays and the others below use the 28-element layout, so they can be
            /// filled in the same loop as the summaries.
            /// </summary>
            public double[] rMuAllow = new double[4 * 7];
            public double[] rMuCorr = new double[4 * 7];
            public double[] rMuMApplied = new double[4 * 7];

            public double[] rMuPureFlexure = new double[4 * 7];
            public double[] rCompStressApplied = new double[4 * 7];

            /// <summary>
            /// Both default to 0.0 per slot until written.
            /// </summary>
            public double[] rMbal = new double[4 * 7];
            public double[] rMcr = new double[4 * 7];

            /// <summary>
            /// famn and famp pair a negative and positive form at the same 28-element length.
            /// </summary>
            public double[] famn = new double[4 * 7];
            public double[] famp = new double[4 * 7];

            public double[] fsloc = new double[4 * 7];

            public double[] pcj = new double[4 * 7];

            /// <summary>
            /// Like every array here, this starts with all 28 slots at 0.0.
            /// </summary>
            public double[] rP0Eccent = new double[4 * 7];

            public double[] rPbal = new double[4 * 7];
            public double[] rPdesignLFD = new double[4 * 7];
            public double[] rPdesignSLD = new double[4 * 7];
            public double[] rPuPCorr = new double[4 * 7];

            /// <summary>
            /// The three stress arrays share one length, so allowable and applied values at the
            /// same index can be compared directly.
            /// </summary>
            public double[] rVcstressAllow = new double[4 * 7];
            public double[] rVstressAllow = new double[4 * 7];
            public double[] rVstressApplied = new double[4 * 7];

            /// <summary>
            /// The last result array, also 28 elements.
            /// </summary>
            public double[] rVuVApplied = new double[4 * 7];
        }
        /// <summary>
        /// Holds loop counters, mode flags and shear arrays for the analysis run; all start at
        /// zero, false or the zero enum value.
        /// </summary>
        public class AnalysisVaribles
        {
            [Obsolete("removed in v4.0")]
            public int iz;
            public bool bDeflectionCheckReqd;
            /// <summary>
            /// An enum field defaults to the underlying value 0 of ShearCalculationMethods until
            /// set, whether or not a member with that value is defined.
            /// </summary>
            public ShearCalculationMethods eShearCalcMethod;
            public int iDesignLoop;
            public int iMainLoopFlag;
            public int iResetStorage;
            public int lessdt;
            public double rPhiFactor;
            public double rThickInc;
            /// <summary>
            /// Declared as bool, unlike the uint flag fields around it, so it holds only true or
            /// false and starts false.
            /// </summary>
            public bool uBypassLiveLoad;
            /// <summary>
            /// The uint flags start at 0 and cannot go negative, so subtracting past zero wraps
            /// around instead of producing a negative number.
            /// </summary>
            public uint uCheckStressZeroFill;
            public uint uEdgeBeamReqd;
            public uint uFixedBotThick;
            public uint uFixedExtThick;
            public uint uFixedIntThick;
            public uint uFixedTopThick;
            public uint uIndIntExtDesign;
            public uint uIndTopBotDesign;
            public uint uInfluenceLinePrintout;
            public uint uMemberDepthChanged;
            public uint uOverstressWarn;
            public uint uShearCheck;
            public uint uSpanHeightWarn;
            /// <summary>
            /// Both arrays hold 28 elements, the same length as the 4 * 7 arrays in AnalysisResults
            /// and CriticleSections.
            /// </summary>
            public double[] rBetaShear = new double[4 * 7];
            public double[] rThetaShear = new double[4 * 7];
            /// <summary>
            /// Starts as six '\0' characters (Length 6) until a value is assigned.
            /// </summary>
            public string sAnalysisDesignFlag = new string(new char[6]);
        }
        /// <summary>
        /// Load magnitudes, factors and flags; every number starts at 0.0, and the two strings
        /// start as four '\0' characters each.
        /// </summary>
        public class AppliedLoading
        {
            public double rDCmax;
            public double rDCmin;
            public double rDWmax;
            public double rDWmin;
            public double rEHmax;
            public double rEHmin;
            public double rEVmax;
            public double rEVmin;
            public double rWAmax;
            public double InventoryLF;
            public double OperatingLF;
            /// <summary>
            /// Three numbered location and magnitude pairs stored as separate fields, not as an
            /// array, so code reading them must name each pair.
            /// </summary>
            public double rAddConcDL1Loc;
            public double rAddConcDL1Mag;
            public double rAddConcDL2Loc;
            public double rAddConcDL2Mag;
            public double rAddConcDL3Loc;
            public double rAddConcDL3Mag;
            public double rAddUniformDL;
            public double rTopLLSurcharge;
            public double rBotLLSurcharge;
            public double rAWDepth;
            public double rAWMagnitude;
            public double rFWS;
            public double rLiveLoadSurcharge;
            public double rLLI;
            public double rLLII;
            public double rLegal;
            /// <summary>
            /// Earth and non-Earth load modifiers are kept apart, with a max and a min for each,
            /// giving four independent fields.
            /// </summary>
            public double rLoadModMax_Earth;
            public double rLoadModMin_Earth;
            public double rLoadModMax_nonEarth;
            public double rLoadModMin_nonEarth;
            /// <summary>
            /// Both strings start with Length 4 of '\0' characters, not as null.
            /// </summary>
            public string sSpecialTruckFlag = new string(new char[4]);
            public string sTruckName = new string(new char[4]);
            public double rTandemImpactFactor;
            public double rTruckImpactFactor;
            public double zerom2;
            public double zerom4;
        }
        /// <summary>
        /// Concrete values, all scalar and all starting at 0.0.
        /// </summary>
        public class Concrete
        {
            /// <summary>
            /// cover stands alongside the six side-specific rCover fields, and nothing in this
            /// class ties it to them.
            /// </summary>
            public double cover;
            public double rCoverBot;
            public double rCoverExt;
            public double rCoverInt;
            public double rCoverIntBot;
            public double rCoverIntTop;
            public double rCoverTop;
            public double rConcUnitWt;
            public double rConcVolumePerFt;
            public double rConcDensModFactor;
            public double rEc;
            public double rEcu;
            public double rFc;
            /// <summary>
            /// rFcSqrt is stored, not computed from rFc, so changing rFc leaves it stale until it
            /// is set again.
            /// </summary>
            public double rFcSqrt;
            public double rAlpha1;
            public double rAten;
            public double rVcstressMax;
            public double rVcstressMin;
            public double rVcstressOver;
            public double rVcstressRed;
            public double rModularRatio;
        }
        /// <summary>
        /// Critical-section data: three 28-element arrays and many numbered scalars, all starting
        /// at zero.
        /// </summary>
        public class CriticleSections
        {
            public double rDesignShearStress;
            /// <summary>
            /// The moment and shear location arrays share the 28-element layout, so one index
            /// refers to the same slot in both.
            /// </summary>
            public double[] rCritSecLocMom = new double[4 * 7];
            public double[] rCritSecLocShr = new double[4 * 7];
            public double vu;
            public double rFcAllow;
            public double rFcDesign;
            /// <summary>
            /// The numbered dn, ds, k, n, fk and fn members are separate scalars rather than
            /// arrays, so each must be read or written by its own name and none can be looped over.
            /// </summary>
            public double dn1;
            public double dn2;
            public double dn3;
            public double dn4;
            public double dn5;
            public double dn6;
            public double dn7;
            public double dn8;
            public double dn9;
            public double dn10;
            public double dn11;
            public double dn12;
            public double ds1;
            public double ds2;
            public double ds3;
            public double ds4;
            public double ds5;
            public double ds6;
            public double ds7;
            public double ds8;
            public int k1;
            public int k2;
            public int k3;
            public int k4;
            public int k5;
            public int k6;
            public int k7;
            public int k8;
            public int k9;
            public int k10;
            public int n1;
            public int n10;
            public int n2;
            public int n3;
            public int n4;
            public int n5;
            public int n6;
            public int n7;
            public int n8;
            public int n9;
            public double fk10;
            public double fk2;
            public double fk3;
            public double fk6;
            public double fk7;
            public double fk9;
            public double fn1;
            public double fn4;
            public double fn5;
            public double fn8;
            /// <summary>
            /// A third 28-element array, aligned by index with the two location arrays above.
            /// </summary>
            public double[] rDsCritSec = new double[4 * 7];
        }
        /// <summary>
        /// Reinforcement values, working counters, fixed-length lookup arrays and the list of sheet
        /// zones; scalars start at zero or false, and arrays are allocated here.
        /// </summary>
        public class Reinforcement
        {
            public int k;
            public double rAs;
            public double hafbar; // half bar size
            public int iCurrBarSize;
            public double as1;
            public double asn;
            public double bdi; // Bar Diameter Inches
            public int lcf;
            public int lci;
            public int ncut; // number of bars that have crossed the critical perpindicular bar in a cut bar group
            public double rAsMaxAllow;
            public double rAsMaxReq;
            public double rEconSteelRatio;
            public double rBarSpacingAsMaxReqd;
            public double rAsMinAlt;
            public double rBalSteelRatio;
            public double rClassCSpliceLength;
            public double rEs;
            public double rEtl;
            public double rFaRebar;
            public double rFsMax;
            public double rFss;
            public double rFyRebar;
            public double rLd;
            public double rLdMin;
            public double rMaxSteelRatio;
            /// <summary>
            /// Both requirement flags are bools and start false.
            /// </summary>
            public bool uA300BarsReqd;
            public bool uA400BarsReqd;
            public uint uCutBarsReqd;
            public uint uBarSchedPrintout;
            public uint uCutBarsSymmetrical;
            public uint uLongBarWarn;
            public int iNC100Bars;
            public int iNC1Bars;
            public int iNC200Bars;
            public int iNCE1Bars;
            public int iwt;
            public int iWtBarsPerFt;
            public int lspa1;
            public int lspa2;
            public int lspa3;
            public int lspa4;
            public int lspb1;
            public int lspb3;
            public int lspc1;
            public int lspc10;
            public int lspc20;
            public int lspce1;
            public int inch1;
            public int inch1a;
            public int inch2;
            public int inch3;
            public int inch3a;
            public int inch4;
            public int inchc;
            public int inchc1;
            public int inchc2;
            public int inchce;
            public double dnf;
            public double dnl;
            public double extlt;
            public double extrt;
            public double flegh;
            public int lensf;
            public int lensi;
            public double x1;
            public double x2;
            public int kin;
            public int lens1;
            public int lens2;
            public int lens3;
            public int lens4;
            /// <summary>
            /// legv and legh each hold two ints, so only indexes 0 and 1 are valid.
            /// </summary>
            public int[] legv = new int[2];
            public int[] legh = new int[2];
            /// <summary>
            /// Both master lists hold 39 entries, so one index in range 0 to 38 reaches a slot in
            /// each.
            /// </summary>
            public int[] iMasterRebarSizeList = new int[39];
            /// <summary>
            /// The 13-element arrays share one length, so a single index from 0 to 12 addresses the
            /// same slot in all of them.
            /// </summary>
            public double[] rAllowBarSpacing = new double[13];
            public double[] rAllowBarStress = new double[13];
            public double[] rAsCalc = new double[13];
            public double[] minSteel = new double[13];
            public double[] rBarScheduleWeights = new double[13];
            public double[] rBarStressMoment = new double[13];
            public double[] rBarStressThrust = new double[13];
            public double[] rClassCSpliceLengths = new double[13];
            public double[] rMasterRebarSpacingList = new double[39];
            public double[] rMaxBarStress = new double[13];
            public double[] rMaxCrackWidth = new double[13];
            /// <summary>
            /// These 28-element arrays line up with the 4 * 7 arrays in the other holders.
            /// </summary>
            public double[] rAvMin = new double[4 * 7];
            public double[] rAvProvided = new double[4 * 7];
            public double[] rAvRequired = new double[4 * 7];
            public double[] rAvSpacing = new double[4 * 7];
            public double[] rSteelAreaPerFt = new double[4 * 7];
            public double[] rVsstressAllow = new double[4 * 7];

            /// <summary>
            /// Six arrays of 12 elements each, one fewer than the 13-element arrays above.
            /// </summary>
            public double[] fcov = new double[12];
            public double[] fdl = new double[12];
            public double[] fdm = new double[12];
            public double[] fdp = new double[12];
            public double[] fdt = new double[12];
            public double[] fll = new double[12];
            public double[] rAsMcr = new double[4 * 7];
            public double[] rAsMin = new double[4 * 7];
            public double[] rAsflex = new double[4 * 7];
            public double[] ServiceSteel = new double[4 * 7];
            public double[] fatigueSteel = new double[4 * 7];
            /// <summary>
            /// Seven string references, all null until assigned, unlike barp1 to barp3, which start
            /// as four '\0' characters.
            /// </summary>
            public string[] barp = new string[7];
            public string barp1 = new string(new char[4]);
            public string barp2 = new string(new char[4]);
            public string barp3 = new string(new char[4]);

            /// <summary>
            /// As enum defaults, the zero values are Interior, Top and Base, and a zone built with
            /// the parameterless constructor carries these.
            /// </summary>
            public enum ShType { Interior, Exterior };
            public enum ShLoc { Top, Bottom, Left, Right, TopCorner, BottomCorner, TopAndBottom, LeftAndRight, IntLeftAndRight, ExtLeftAndRight };
            public enum ShClass { Base, Adder, Nested };

            /// <summary>
            /// Marked [Serializable] so runtime serialization can store a zone's fields.
            /// </summary>
            [Serializable]
            public class WWRSheetZone
            {
                /// <summary>
                /// Mark and CrossMark hold the enum names of the wires after folding in the
                /// constructor; CrossMark stays null when there is no cross wire.
                /// </summary>
                public string Mark;
                public int Size;
                public double Spacing;
                public string CrossMark;
                public int CrossWireSize;
                public double CrossWireSpacing;
                public ShType Type;
                public ShLoc Location;
                public ShClass Class;
                public string SpecType;
                public double HLegLenth;
                public double VLegLenth;
                public double Length;
                public double Weight;
                public double CrossWireWeight;
                public double TotalWeight;
                public bool LastZoneOfSheet;

                /// <summary>
                /// Leaves every field at its default: strings null, numbers 0, LastZoneOfSheet
                /// false, and the enums at Interior, Top and Base.
                /// </summary>
                public WWRSheetZone()
                {

                }

                /// <summary>
                /// Copies size and spacing from the parallel SizeList and SpacingList at the enum
                /// value of each wire, so both arrays need more entries than that value; SpecType
                /// is not set here.
                /// </summary>
                public WWRSheetZone(ShType TypeIn, ShLoc LocationIn, ShClass ClassIn, int[] SizeList, double[] SpacingList, BarList Wire, BarList CrossWire)
                {
                    this.Type = TypeIn;
                    this.Location = LocationIn;
                    this.Class = ClassIn;
                    this.LastZoneOfSheet = false;

                    // Reads the arrays before folding Wire, so the full enum value chooses the
                    // entry while only the folded value feeds the mark.
                    this.Size = SizeList[(int)Wire];
                    this.Spacing = SpacingList[(int)Wire];
                    // Folds values 13 to 25 and 26 to 38 back onto 0 to 12; for example, value 30
                    // becomes 4, value 20 becomes 7 and value 12 is unchanged. A value above 38
                    // would still fold to more than 12.
                    if ((int)Wire > 25) Wire -= 26;
                    else if ((int)Wire > 12) Wire -= 13;
                    // Enum ToString gives the member name for the folded value, or its digits when
                    // no member has that value.
                    this.Mark = Wire.ToString();
                    // Only a cross wire other than BarList.Null is looked up and folded the same
                    // way as the main wire; otherwise size and spacing are zero and CrossMark
                    // stays null.
                    if (CrossWire != BarList.Null)
                    {
                        this.CrossWireSize = SizeList[(int)CrossWire];
                        this.CrossWireSpacing = SpacingList[(int)CrossWire];
                        if ((int)CrossWire > 25) CrossWire -= 26;
                        else if ((int)CrossWire > 12) CrossWire -= 13;
                        this.CrossMark = CrossWire.ToString();
                    }
                    else
                    {
                        this.CrossWireSize = 0;
                        this.CrossWireSpacing = 0;
                    }                   
                    // Lengths and weights start at zero, and nothing in this class computes them.
                    this.HLegLenth = 0;
                    this.VLegLenth = 0;
                    this.Length = 0;
                    this.Weight = 0;
                    this.CrossWireWeight = 0;
                    this.TotalWeight = 0;
                }

                /// <summary>
                /// Returns area scaled by 12 over spacing. A spacing above 100 means two layers:
                /// 100 is removed to get the real spacing, and the result is divided by the layer
                /// count.
                /// </summary>
                private double CalcArea(int Size, double SpacingIn)
                {
                    double Spacing;
                    int nLayers;
                    // A value like 106 therefore means spacing 6 with two layers, and 100 itself
                    // counts as one layer at spacing 100.
                    if (SpacingIn > 100)
                    {
                        Spacing = SpacingIn - 100;
                        nLayers = 2;
                    }
                    else
                    {
                        Spacing = SpacingIn;
                        nLayers = 1;
                    }
 
                    // Size is in hundredths, so 290 is passed as 2.90. With Spacing 6, the result
                    // is Area(2.90) / 1 / 6 * 12 = 2 × Area(2.90); with Spacing 106, it is
                    // Area(2.90) / 2 / 6 * 12 = Area(2.90). SpecType must equal "US" exactly,
                    // because any other value, including null, takes the metric branch.
                    if (SpecType == "US") return Renledex.Reinforcement.Mesh.UScustomary.Area(Size / 100.0) / nLayers / Spacing * 12;
                    else return Renledex.Reinforcement.Mesh.Metric.Area(Size / 100.0) / nLayers / Spacing * 12;
                }

                /// <summary>
                /// Both areas are recalculated on every read, so they always follow the current
                /// size, spacing and SpecType.
                /// </summary>
                public double BaseArea { get { return CalcArea(Size, Spacing); } }
                public double CrossArea { get { return CalcArea(CrossWireSize, CrossWireSpacing); } }
                /// <summary>
                /// Judges layers from the main wire's Spacing only; CrossWireSpacing is not
                /// consulted.
                /// </summary>
                public int NumLayers { get { if (Spacing > 100) return 2; else return 1; } }

                public override string ToString()
                {
                    // Prints the raw Spacing, so a two-layer value such as 106 shows as 106, and
                    // sizes show in hundredths after W; a null CrossMark prints as blanks.
                    return $"{Mark,-5} - Main: W{Size / 100.0,-4} @ {Spacing,2} in || Cross: {CrossMark,-4} - W{CrossWireSize / 100.0,-5} @ {CrossWireSpacing,2} in || {Type,6} | {Location} | {Class,-6}";
                }
            }

            /// <summary>
            /// Each Reinforcement instance starts with its own empty zone list.
            /// </summary>
            public List<WWRSheetZone> SheetList = new List<WWRSheetZone>();
        }
        /// <summary>
        /// Soil, fill and water pressure values, all scalar and all starting at 0.0.
        /// </summary>
        public class Soil
        {
            public double rFe;
            public double rFillDepth;
            public double rFillDepthSpecialLL;
            public double rDesignFillDepth;
            public double rSoilUnitWeight;
            public double rGammaHMaxCHBDC;
            public double rGammaHMinCHBDC;
            /// <summary>
            /// rIntWaterPressure is a separate field from the top and bottom interior pressures
            /// below, and nothing here keeps them in step.
            /// </summary>
            public double rIntWaterPressure;
            public double rMaxSoilPressure;
            public double rMinSoilPressure;
            public double rSoilPressRatio;
            public double rTopHorizSoilLoad;
            public double rBotHorizSoilLoad;
            /// <summary>
            /// Each top or bottom pressure has a matching Loc field, giving four value and location
            /// pairs across the interior and exterior sets.
            /// </summary>
            public double rTopIntWaterPressure;
            public double rBotIntWaterPressure;
            public double rTopIntWaterPressureLoc;
            public double rBotIntWaterPressureLoc;
            public double rTopExtWaterPressure;
            public double rBotExtWaterPressure;
            public double rTopExtWaterPressureLoc;
            public double rBotExtWaterPressureLoc;
            public double zfill;
        }
    }
}

/*
 * Rates each critical section of a box culvert's members and records the result on the culvert. It
 * also picks the controlling steel case, clears live-load result arrays, picks bar size and
 * spacing, checks which members exist, and totals steel, shipping weight and piece heights.
 * RateCriticalSections walks every valid member and each of its critical sections. For each one it
 * copies that section's stored values from the shared gv arrays into gv scalar fields, computes
 * moment and shear capacity for the active specification, gets load-rating totals, and adds a
 * CriticalSection object to the culvert. Order matters throughout, because each called method
 * reads gv fields that earlier steps wrote.
 */
using System;
using SolmeVan.Critical_Sections;
using Renledex;

namespace SolmeVan
{
    public partial class CCulvertAnalysis
    {
        /// <summary>
        /// Produces one CriticalSection per valid member and section under the project's design
        /// method (load factor or service load), and adds it to oCulvert. Results is passed by ref
        /// but is never read or written here. Every value comes from per-section arrays in gv,
        /// indexed through IndexIntoCriticalSectionArray, so those arrays must already hold
        /// analysis results for this culvert.
        /// </summary>
        public void RateCriticalSections(CulvertProject oCulvertData, CCulvert oCulvert, ref ResultsLibrary Results)
        {
            // Set to 1 when any checked section exceeds its capacity or allowable stress. It is
            // only turned into gv.Analysis.uOverstressWarn after all members are done.
            int iWarnFlag = 0;
            // Indexed by iPrevMem - 1. Members 5, 6 and 7 map back to 2, 3 and 4, so they reuse
            // the top slab, interior wall and bottom slab labels.
            string[] sMemberName = {"EXT WALL", "TOP SLAB", "INT WALL", "BOT SLAB"};
            // Half the reinforcing bar diameter, stored in gv.Steel before any depth or capacity
            // routine runs.
            gv.Steel.hafbar = oCulvertData.ReinforcingDiameter/2f;
            // Runs before the loop, which then reads per-section steel areas from
            // gv.Steel.rSteelAreaPerFt.
            CalculateSteelAreaPerFt(oCulvertData);

            // Get LF and RF based on Condition Factor and System Factor for strength limit state
            double rLFStrengthEval = oCulvertData.ConditionFactor * oCulvertData.SystemFactor;
            // The service factor uses the condition factor alone, while the strength factor also
            // multiplies in the system factor. Example: condition 0.95 and system 0.85 give
            // strength 0.8075, which is raised to 0.85 below; service stays 0.95.
            double rLFServiceEval = oCulvertData.ConditionFactor;
            // Per BrD5.4 Section 2.1.1, System Factor cannot be less than 0.85
            rLFStrengthEval = Math.Max(rLFStrengthEval, 0.85);
            // Both evaluation factors get the same 0.85 floor, so neither can fall below it
            // whatever the inputs are.
            rLFServiceEval  = Math.Max(rLFServiceEval, 0.85);

            // Members are numbered from 1. ValidCurrentMember drops members that do not exist for
            // the number of boxes or the culvert type, so the same loop covers every layout.
            for (var iCurrMem = 1; iCurrMem <= gv.AnalysisModel.iTotMembers; iCurrMem++)
                if (ValidCurrentMember(iCurrMem, oCulvertData.NumberOfBoxes, oCulvertData.CulvertDesignType))
                {
                    // Passed to DetermineControllingcaseForCriticalSection, which indexes it by
                    // section number 1 to 4. Its entries stay zero here, so that lookup always
                    // reads gv.Steel.minSteel[0].
                    var bars = new int[5];
                    // The section count and iPrevMem are set once per member. iPrevMem folds
                    // members above 4 back by 3, for example 7 becomes 4, to pick the member
                    // label.
                    for (int iCritSec = NumberOfCriticalSections(iCurrMem),
                         iPrevMem = (iCurrMem > 4 ? (iCurrMem - 3) : iCurrMem),
                         iCritStart = 1;
                         iCritStart <= iCritSec;
                         iCritStart++)
                    {
                        // Must run before either design-method branch, because both read
                        // rDsCritSec for the current section from gv.
                        DepthToReinforcemnt.SetDsForCriticalSection(iCurrMem, iCritStart, oCulvertData, ref gv);
                    
                        // The load-factor path computes capacities. The service-load path further
                        // down only checks stresses against stored allowables.
                        if (oCulvertData.DesignMethod == DesignMethodTypes.LoadFactor)
                        {
                            // Flat index shared by every per-section array in gv for this member
                            // and section pair.
                            int iIndex = IndexIntoCriticalSectionArray(iCurrMem, iCritStart);

                            double rDv;
                            double rVuCritDv;
                            double rAvCritDv;

                            // Get critical Mu and Vu for current member and critical section
                            var fLocalMomentDv  = (double) (gv.CriticleSec.rCritSecLocMom[iIndex]);
                            // Local moment and shear at this section, passed on to the depth
                            // routines and to SetLFDCriticalSection.
                            var fLocalShearDv   = (double) (gv.CriticleSec.rCritSecLocShr[iIndex]);

                            // Get values at current location
                            gv.AnalysisModel.rDs          = gv.CriticleSec.rDsCritSec[iIndex];
                            gv.AnalysisModel.rDsBot       = gv.AnalysisModel.rDs + gv.AnalysisModel.rFishBot;
                            gv.Results.rDesignMoment      = gv.Results.rMuMApplied[iIndex];
                            gv.Results.rCorrAxialForce    = gv.Results.rPuPCorr[iIndex];
                            gv.Results.rDesignShear       = gv.Results.rVuVApplied[iIndex];
                            gv.Results.rCorrMomentShr     = gv.Results.rMuCorr[iIndex];
                            gv.Results.rPo                = gv.Results.rP0Eccent[iIndex];
                            gv.Steel.rAs                  = gv.Steel.rSteelAreaPerFt[iIndex];
                            gv.Results.rFlexuralCap       = gv.Results.rMuPureFlexure[iIndex];
                            // The stored rBetaShear and rThetaShear values go into rVuCritDv and
                            // rAvCritDv. Both are passed by ref to ComputeAllowableShear and then
                            // recorded in the section.
                            rVuCritDv                     = gv.Analysis.rBetaShear[iIndex];
                            rAvCritDv                     = gv.Analysis.rThetaShear[iIndex];

                            // Compute Flexural Capacity for LRFD or GS or BELNETEC Procedure
                            // and Shear Capacity for LRFD, GS, BELNETEC ALLOWABLE Stress Procedures
                            double rV1;
                            double rV2;
                            // Three branches set the phi factor and the effective shear depth rDv:
                            // LRFD, then CHBDC, then the standard specification for everything
                            // else.
                            if (oCulvertData.IsSpecificationLRFD())
                            {
                                // Must run before gv.Results.rAllowMoment is copied into rMuAllow
                                // further down.
                                ComputeAllowableMomentLRFD(oCulvertData);

                                // Steel force divided by alpha1 times f'c over a 12-inch strip.
                                // Example: As 0.5, fy 60, alpha1 0.85, f'c 5 gives 30 / 0.85 / 5 /
                                // 12 ≈ 0.588. In analysis mode it reads the stored area for this
                                // section directly; otherwise it uses the current gv.Steel.rAs.
                                double rBdAshear;
                                // Use new Sect 5.7.3.4.1-2 of BELNETEC VS 2019, Interim 2021
                                if (gv.Analysis.sAnalysisDesignFlag != "ANALYZ")
                                    rBdAshear = gv.Steel.rAs*gv.Steel.rFyRebar/gv.Conc.rAlpha1/
                                                gv.Conc.rFc/12.0;
                                else
                                    rBdAshear = gv.Steel.rSteelAreaPerFt[iIndex]*gv.Steel.rFyRebar/
                                                gv.Conc.rAlpha1/gv.Conc.rFc/12.0;

                                // Compute effective shear depth if at end of member, else use ds
                                if (uLRFDDvFlag[iIndex] == 1)
                                {
                                    // Members 4 and 7 take the bottom-slab routine and members 2
                                    // and 5 the top-slab routine. All others, the walls, take the
                                    // wall routine, which needs only rBdAshear and gv.
                                    if ((iCurrMem == 4) || (iCurrMem == 7))
                                        rDv = DepthToReinforcemnt.SetDv_BottomSlabs(fLocalShearDv, rBdAshear, oCulvertData, ref gv, iCurrMem, iCritStart);                                    
                                    else if ((iCurrMem == 2) || (iCurrMem == 5))
                                        rDv = DepthToReinforcemnt.SetDv_TopSlabs(iCurrMem, iCritStart, fLocalShearDv, rBdAshear, oCulvertData, ref gv);
                                    else
                                        rDv = DepthToReinforcemnt.SetDv_Walls(rBdAshear, ref gv);
                                }
                                else
                                {
                                    // When the flag is not 1, dv comes from ds recalculated at the
                                    // dv location.
                                    rDv = DepthToReinforcemnt.RecalculateDsAtDvLocation(fLocalShearDv, oCulvertData, gv, iCurrMem, iCritStart);
                                }
                            }
                            else if (oCulvertData.IsSpecificationCHBDC())
                            {
                                // Uses the same member routing as the LRFD branch, but passes 0.0
                                // wherever the LRFD branch passes rBdAshear.
                                ComputeAllowableMomentCHBDC(oCulvertData);

                                // Compute effective shear depth if at end of member, else use ds
                                if (uLRFDDvFlag[iIndex] == 1)
                                {
                                    if ((iCurrMem == 4) || (iCurrMem == 7))
                                        rDv = DepthToReinforcemnt.SetDv_BottomSlabs(fLocalShearDv, 0.0, oCulvertData, ref gv, iCurrMem, iCritStart );                                        
                                    else if ((iCurrMem == 2) || (iCurrMem == 5))
                                        rDv = DepthToReinforcemnt.SetDv_TopSlabs(iCurrMem, iCritStart, fLocalShearDv, 0.0, oCulvertData, ref gv);
                                    else
                                        rDv = DepthToReinforcemnt.SetDv_Walls(0.0, ref gv);
                                }
                                else
                                {
                                    rDv = DepthToReinforcemnt.RecalculateDsAtDvLocation(fLocalShearDv, oCulvertData, gv, iCurrMem, iCritStart);
                                }

                                // CHBDC uses fixed phi factors of 1.0
                                gv.Analysis.rPhiFactor = 1.0;
                                gv.AnalysisModel.rPhiShear = 1.0;
                            }
                            else
                            {
                                // Under the standard specification, dv is simply ds, and the
                                // flexure phi becomes the active phi factor. The shear phi is left
                                // as it already is in gv.
                                ComputeAllowableMomentSTND(oCulvertData);

                                rDv = gv.AnalysisModel.rDs;
                                gv.Analysis.rPhiFactor = gv.AnalysisModel.rPhiMoment;
                            }

                            // compute phiMn for new code
                            gv.Results.rFlexuralCap = gv.Results.rPureFlexure;
                            // Copies the remaining stored per-section values that
                            // ComputeAllowableShear and SetLFDCriticalSection use.
                            gv.Results.rPb = gv.Results.rPbal[iIndex];
                            gv.CriticleSec.rDesignShearStress = gv.Results.rVstressApplied[iIndex];
                            // Writes the allowable moment from the specification branch into the
                            // section array and then reads it straight back, so rAllowMoment keeps
                            // its value.
                            gv.Results.rMuAllow[iIndex] = gv.Results.rAllowMoment;
                            gv.Results.rAllowMoment = gv.Results.rMuAllow[iIndex];
                            // These values are the starting points passed by ref to
                            // ComputeAllowableShear, which may replace them before they are
                            // recorded.
                            rV1 = gv.Results.rVcstressAllow[iIndex];
                            rV2 = gv.Steel.rVsstressAllow[iIndex];
                            double rAv = gv.Steel.rAvProvided[iIndex];
                            double rAvMin = gv.Steel.rAvMin[iIndex];
                            double rAvSpacing = gv.Steel.rAvSpacing[iIndex];
                            double rAs2 = gv.Steel.rAsMin[iIndex];
                            
                            gv.Results.rMcrCalc = gv.Results.rMcr[iIndex];

                            uint iFlag = 0;
                            // The final false argument and iFlag are passed as shown. After this
                            // call, rV1 and rV2 hold the concrete and steel shear stresses used
                            // below.
                            ComputeAllowableShear(oCulvertData, iCurrMem, iCritStart, rDv, ref iFlag, ref rAv, ref rAvMin,
                                ref rAvSpacing, ref rVuCritDv, ref rAvCritDv, ref rV1, ref rV2, false);

                            // Factored shear capacity (Vc + Vs)
                            double rVTotal = rV1 + rV2;
                            // Turns the factored total stress into a force over a 12-inch strip of
                            // depth dv, divided by 1000. Example: phi 0.9, total stress 100, dv 10
                            // gives 0.9 × 100 × 12 × 10 / 1000 = 10.8.
                            double rV1_kips = gv.AnalysisModel.rPhiShear * rVTotal * 12.0 * rDv / 1000.0;
                            // Section 2 of member 1 and of member 4 is left out of the overstress
                            // check when gv.Results.fmonly is zero or negative. Every other
                            // section is checked.
                            if (!((iCurrMem == 1) && (iCritStart == 2) && (gv.Results.fmonly <= 0.0)) && 
                                !((iCurrMem == 4) && (iCritStart == 2) && (gv.Results.fmonly <= 0.0)))
                            {
                                // The 0.000001 floor stops near-zero demands from raising the
                                // warning.
                                if ((gv.Results.rDesignShear > rV1_kips) && gv.Results.rDesignShear > 0.000001)
                                    iWarnFlag = 1;
                                if ((Math.Abs(gv.Results.rDesignMoment) > gv.Results.rAllowMoment) &&
                                    (Math.Abs(gv.Results.rDesignMoment) > 0.000001))
                                    iWarnFlag = 1;
                            }

                            // The factored shear capacity is kept in gv.CriticleSec.vu for later
                            // readers.
                            gv.CriticleSec.vu = rV1_kips;
                            //
                            rV1  *= 12.0 * rDv / 1000.0;
                            // rV1 and rV2 get the same 12 × dv / 1000 conversion but without phi,
                            // so the values recorded are unfactored forces. rVTotal is still a
                            // stress.
                            rV2  *= 12.0 * rDv / 1000.0;

                            // Create Critical Section Object
                            var oCritSec = new CriticalSection();
                            // Only section numbers 1 to 4 build a section. Any other number adds
                            // nothing to the culvert.
                            bool bCriticalSectionCaseExists = false;
                            // Save Critical Section Data
                            if (iCritStart == 1)
                            {
                                // Computes rating totals for this section from the gv state loaded
                                // above and both evaluation factors. Each section branch makes the
                                // same call.
                                LoadRating.General.ComputeLoadRating(oCulvertData, gv, iCurrMem, iCritStart, 
                                    rLFStrengthEval, rLFServiceEval, out double dScalarTotal, out double dAdj1Total,
                                    out double dAdj2Total, out double dAdj3Total);

                                // Location label for the first section: members 1 and 3 get BOT,
                                // and every other member gets LT.
                                var sLoc = ""; // bottom for walls, left for slabs
                                 
                                switch (iCurrMem)
                                {
                                    case 1:
                                    case 3:
                                        sLoc = "BOT";
                                        break;
                                    default:
                                        sLoc = "LT";
                                        break;
                                }

                                // The end sections (1, 3 on members other than 1, 2 and 4, and 4)
                                // are recorded with PosDesignMoment true. The interior sections
                                // (2, and 3 on members 1, 2 and 4) use false.
                                oCritSec.SetLFDCriticalSection(iCurrMem, gv,
                                    sMemberName[iPrevMem - 1], sLoc, oCulvertData.UseMaxMomentWithMaxShear, 
                                    fLocalMomentDv, fLocalShearDv,
                                    rVTotal, rDv, rVuCritDv, rAvCritDv, rAs2, rV1, rV2, rAv, rAvMin,
                                    rAvSpacing, dScalarTotal, dAdj1Total, dAdj2Total, dAdj3Total, PosDesignMoment: true);

                                bCriticalSectionCaseExists = true;
                            }
                            else if (iCritStart == 2)
                            {
                                LoadRating.General.ComputeLoadRating(oCulvertData, gv, iCurrMem, iCritStart,
                                    rLFStrengthEval, rLFServiceEval, out double dScalarTotal, out double dAdj1Total,
                                    out double dAdj2Total, out double dAdj3Total);
                                
                                // Section 2 is always labelled MID, whatever the member.
                                oCritSec.SetLFDCriticalSection(iCurrMem, gv,
                                    sMemberName[iPrevMem - 1], "MID", oCulvertData.UseMaxMomentWithMaxShear,
                                    fLocalMomentDv, fLocalShearDv,
                                    rVTotal, rDv, rVuCritDv, rAvCritDv, rAs2, rV1, rV2, rAv, rAvMin,
                                    rAvSpacing, dScalarTotal, dAdj1Total, dAdj2Total, dAdj3Total, PosDesignMoment: false);

                                bCriticalSectionCaseExists = true;
                            }
                            else if (iCritStart == 3)
                            {
                                // For members 1, 2 and 4, section 3 is an interior point labelled
                                // "MID-". For other members it is the far end, labelled like
                                // section 4 with PosDesignMoment true.
                                if (iCurrMem == 1 || iCurrMem == 2 || iCurrMem == 4)
                                {
                                    // Members 1, 2 and 4 get this MID- case.
                                    LoadRating.General.ComputeLoadRating(oCulvertData, gv, iCurrMem, iCritStart,
                                            rLFStrengthEval, rLFServiceEval, out double dScalarTotal, out double dAdj1Total,
                                            out double dAdj2Total, out double dAdj3Total);

                                    oCritSec.SetLFDCriticalSection(iCurrMem, gv,
                                        sMemberName[iPrevMem - 1], "MID-", oCulvertData.UseMaxMomentWithMaxShear,
                                        fLocalMomentDv, fLocalShearDv,
                                        rVTotal, rDv, rVuCritDv, rAvCritDv, rAs2, rV1, rV2, rAv, rAvMin,
                                        rAvSpacing, dScalarTotal, dAdj1Total, dAdj2Total, dAdj3Total, PosDesignMoment: false);

                                    bCriticalSectionCaseExists = true;
                                } 
                                else
                                {                                
                                    // Uses the same TOP/RT labelling as section 4.
                                    LoadRating.General.ComputeLoadRating(oCulvertData, gv, iCurrMem, iCritStart, 
                                        rLFStrengthEval, rLFServiceEval, out double dScalarTotal, out double dAdj1Total,
                                        out double dAdj2Total, out double dAdj3Total);
                                    var sLoc = ""; // top for walls, right for slabs
                                    switch (iCurrMem)
                                    {
                                        case 1:
                                        case 3:
                                            sLoc = "TOP";
                                            break;
                                        default:
                                            sLoc = "RT";
                                            break;
                                    }

                                    oCritSec.SetLFDCriticalSection(iCurrMem, gv,
                                    sMemberName[iPrevMem - 1], sLoc, oCulvertData.UseMaxMomentWithMaxShear, 
                                    fLocalMomentDv, fLocalShearDv,
                                    rVTotal, rDv, rVuCritDv, rAvCritDv, rAs2, rV1, rV2, rAv, rAvMin,
                                    rAvSpacing, dScalarTotal, dAdj1Total, dAdj2Total, dAdj3Total, PosDesignMoment: true);

                                    bCriticalSectionCaseExists = true;
                                }
                            }
                            else if (iCritStart == 4)
                            {
                                // The last section uses the same location labels as the far-end
                                // case of section 3.
                                LoadRating.General.ComputeLoadRating(oCulvertData, gv, iCurrMem, iCritStart,
                                            rLFStrengthEval, rLFServiceEval, out double dScalarTotal, out double dAdj1Total,
                                            out double dAdj2Total, out double dAdj3Total);

                                var sLoc = ""; // top for walls, right for slabs
                                switch (iCurrMem)
                                {
                                    case 1:
                                    case 3:
                                        sLoc = "TOP";
                                        break;
                                    default:
                                        sLoc = "RT";
                                        break;
                                }

                                oCritSec.SetLFDCriticalSection(iCurrMem, gv,
                                sMemberName[iPrevMem - 1], sLoc, oCulvertData.UseMaxMomentWithMaxShear, 
                                fLocalMomentDv, fLocalShearDv,
                                rVTotal, rDv, rVuCritDv, rAvCritDv, rAs2, 
                                rV1, rV2, rAv, rAvMin, rAvSpacing,
                                dScalarTotal, dAdj1Total, dAdj2Total, dAdj3Total, PosDesignMoment: true);

                                bCriticalSectionCaseExists = true;
                            }

                            if (bCriticalSectionCaseExists)
                            {
                                // The controlling case is set only after the section's data is
                                // filled, and then the section is added to the culvert.
                                oCritSec.ControlingCase = DetermineControllingcaseForCriticalSection(
                                    iCurrMem, iCritStart, bars);
                                oCulvert.AddCriticalSection(oCritSec);
                            }
                        }

                        // Checked separately from the load-factor block, so only the branch
                        // matching DesignMethod runs.
                        if (oCulvertData.DesignMethod == DesignMethodTypes.ServiceLoad)
                        {
                            var iIndex = IndexIntoCriticalSectionArray(iCurrMem, iCritStart);
                            double rVstressAllow = gv.Results.rVstressAllow[iIndex];
                            gv.Results.rDesignMoment = gv.Results.rMuMApplied[iIndex];
                            gv.Results.rCorrAxialForce = gv.Results.rPuPCorr[iIndex];
                            gv.Results.rDesignShear = gv.Results.rVuVApplied[iIndex];
                            gv.CriticleSec.rDesignShearStress = gv.Results.rVstressApplied[iIndex];
                            gv.CriticleSec.rFcDesign = gv.Results.rCompStressApplied[iIndex];
                            gv.Steel.rAs = gv.Steel.rSteelAreaPerFt[iIndex];
                            gv.AnalysisModel.rDs = gv.CriticleSec.rDsCritSec[iIndex];
                            // Standard cracked-section working-stress terms: rho = As / (12 ds), k
                            // = √(2nρ + (nρ)²) − nρ, and j = 1 − k/3. Example: As 0.6, ds 10, n 8
                            // gives ρ 0.005, nρ 0.04, k ≈ 0.2457 and j ≈ 0.918.
                            var rPhon = gv.Steel.rAs/gv.AnalysisModel.rDs/12.0;
                            var rNn = rPhon*gv.Conc.rModularRatio;
                            var rKn = Math.Sqrt(2.0*rNn + rNn*rNn) - rNn;
                            gv.AnalysisModel.cj = 1.0 - rKn/3.0;
                            // Only section 2 of member 1 is skipped here, under the same fmonly
                            // condition; member 4 is still checked.
                            if (!((iCurrMem == 1) && (iCritStart == 2) && (gv.Results.fmonly <= 0.0)))
                            {
                                // Warns when the applied compressive stress exceeds rFcAllow or
                                // the applied shear stress exceeds the stored allowable.
                                if (gv.CriticleSec.rFcDesign > gv.CriticleSec.rFcAllow ||
                                                    gv.CriticleSec.rDesignShearStress > rVstressAllow)
                                    iWarnFlag = 1;
                            }

                            // Service-load sections use the same location labels as the
                            // load-factor path. Their objects have no controlling case assigned
                            // before they are added.
                            if (iCritStart == 1)
                            {
                                LoadRating.General.ComputeLoadRating(oCulvertData, gv, iCurrMem, iCritStart, 
                                    rLFStrengthEval, rLFServiceEval, out double dScalarTotal, out double dAdj1Total,
                                    out double dAdj2Total, out double dAdj3Total);

                                var sLoc = ""; // bottom for walls, left for slabs
                                switch (iCurrMem)
                                {
                                    case 1:
                                    case 3:
                                        sLoc = "BOT";
                                        break;
                                    default:
                                        sLoc = "LT";
                                        break;
                                }

                                var oCriticalSection = new CriticalSection();
                                oCriticalSection.SetSLDCriticalSection(iCurrMem, gv, sMemberName[iPrevMem - 1], sLoc, rVstressAllow, 
                                    dScalarTotal, dAdj1Total, dAdj2Total, dAdj3Total);
                                oCulvert.AddCriticalSection(oCriticalSection);
                            }
                            else if (iCritStart == 2)
                            {
                                LoadRating.General.ComputeLoadRating(oCulvertData, gv, iCurrMem, iCritStart, 
                                    rLFStrengthEval, rLFServiceEval, out double dScalarTotal, out double dAdj1Total,
                                    out double dAdj2Total, out double dAdj3Total);

                                var oCriticalSection = new CriticalSection();
                                oCriticalSection.SetSLDCriticalSection(iCurrMem, gv, sMemberName[iPrevMem - 1], "MID", rVstressAllow, 
                                    dScalarTotal, dAdj1Total, dAdj2Total, dAdj3Total);
                                oCulvert.AddCriticalSection(oCriticalSection);
                            }
                            else if (iCritStart == 3)
                            {
                                if (iCurrMem == 1 || iCurrMem == 2 || iCurrMem == 4)
                                {
                                    LoadRating.General.ComputeLoadRating(oCulvertData, gv, iCurrMem, iCritStart, 
                                        rLFStrengthEval, rLFServiceEval, out double dScalarTotal, out double dAdj1Total,
                                        out double dAdj2Total, out double dAdj3Total);

                                    var oCriticalSection = new CriticalSection();
                                    oCriticalSection.SetSLDCriticalSection(iCurrMem, gv, sMemberName[iPrevMem - 1], 
                                        "MID-", rVstressAllow, dScalarTotal, dAdj1Total, dAdj2Total, dAdj3Total);
                                    oCulvert.AddCriticalSection(oCriticalSection);
                                }
                                else
                                { 
                                    LoadRating.General.ComputeLoadRating(oCulvertData, gv, iCurrMem, iCritStart, 
                                        rLFStrengthEval, rLFServiceEval, out double dScalarTotal, out double dAdj1Total,
                                        out double dAdj2Total, out double dAdj3Total);

                                    var sLoc = ""; // top for walls, right for slabs
                                    switch (iCurrMem)
                                    {
                                        case 1:
                                        case 3:
                                            sLoc = "TOP";
                                            break;
                                        default:
                                            sLoc = "RT";
                                            break;
                                    }

                                    var oCriticalSection = new CriticalSection();
                                    oCriticalSection.SetSLDCriticalSection(iCurrMem, gv, sMemberName[iPrevMem - 1], sLoc, rVstressAllow, 
                                        dScalarTotal, dAdj1Total, dAdj2Total, dAdj3Total);
                                    oCulvert.AddCriticalSection(oCriticalSection);
                                }
                            }
                            else if (iCritStart == 4)
                            {
                                LoadRating.General.ComputeLoadRating(oCulvertData, gv, iCurrMem, iCritStart, 
                                    rLFStrengthEval, rLFServiceEval, out double dScalarTotal, out double dAdj1Total,
                                    out double dAdj2Total, out double dAdj3Total);
                                var sLoc = ""; // top for walls, right for slabs
                                switch (iCurrMem)
                                {
                                    case 1:
                                    case 3:
                                        sLoc = "TOP";
                                        break;
                                    default:
                                        sLoc = "RT";
                                        break;
                                }

                                var oCriticalSection = new CriticalSection();
                                oCriticalSection.SetSLDCriticalSection(iCurrMem, gv, sMemberName[iPrevMem - 1], sLoc, rVstressAllow, 
                                    dScalarTotal, dAdj1Total, dAdj2Total, dAdj3Total);
                                oCulvert.AddCriticalSection(oCriticalSection);
                            }
                        }
                    }
                }

            // The warning is raised only if at least one of the four fixed thickness flags (top,
            // bottom, exterior, interior) is nonzero. When all four are zero, an overstress leaves
            // uOverstressWarn unchanged.
            if (iWarnFlag == 1)
            {
                if ((!((gv.Analysis.uFixedTopThick == 0) && (gv.Analysis.uFixedBotThick == 0) && (gv.Analysis.uFixedExtThick == 0))) ||
                    (gv.Analysis.uFixedIntThick != 0)) gv.Analysis.uOverstressWarn = 1;
            }
        }

        /// <summary>
        /// Starts from the strength flexure steel. Nonzero service steel then takes over, even when
        /// it is smaller. Minimum steel and then fatigue steel take over only when strictly larger,
        /// so a tie keeps the earlier case. Example: strength 0.5, service 0.4, minimum 0.45 and
        /// fatigue 0.3 give MinimumSteel.
        /// </summary>
        public ControllingCase DetermineControllingcaseForCriticalSection(int iCurrMem, int iCritSec, int[] bars)
        {
            var iIndex = IndexIntoCriticalSectionArray(iCurrMem, iCritSec);

            double strengthSteel = gv.Steel.rAsflex[iIndex];
            // The minimum-steel array is indexed by the bar entry for this section, not by the
            // flat section index.
            double minimumSteel = gv.Steel.minSteel[bars[iCritSec]];
            double serviceSteel = gv.Steel.ServiceSteel[iIndex];
            double fatigueSteel = gv.Steel.fatigueSteel[iIndex];
            ControllingCase loadCase = ControllingCase.Flexure;

            double maxSteel = strengthSteel;
            // Any positive service requirement replaces the strength result without a size
            // comparison.
            if (serviceSteel > 0.0)
            {
                maxSteel = serviceSteel;
                loadCase = ControllingCase.CrackControl;
            }

            if (minimumSteel > maxSteel)
            {
                maxSteel = minimumSteel;
                loadCase = ControllingCase.MinimumSteel;
            }

            if (fatigueSteel > maxSteel)
            {
                maxSteel = fatigueSteel;
                loadCase = ControllingCase.Fatigue;
            }

            return loadCase;
        }

        /// <summary>
        /// Zeroes the first 84 entries of every lane live-load moment, axial and shear array,
        /// including the D variants, plus the maximum lane deflection. This must run before lane
        /// results are gathered again.
        /// </summary>
        public void ResetLaneLoads()
        {
            for (var i = 0; i < 84; i++)
            {
                gv.Results.rMllposUnfLaneTenth[i] = 0.0;
                gv.Results.rMllnegUnfLaneTenth[i] = 0.0;
                gv.Results.rPllnegUnfLaneTenth[i] = 0.0;
                gv.Results.rPllposUnfLaneTenth[i] = 0.0;
                gv.Results.rVllnegUnfLaneTenth[i] = 0.0;
                gv.Results.rVllposUnfLaneTenth[i] = 0.0;
                gv.Results.rMllposUnfLaneTenthD[i] = 0.0;
                gv.Results.rMllnegUnfLaneTenthD[i] = 0.0;
                gv.Results.rPllnegUnfLaneTenthD[i] = 0.0;
                gv.Results.rPllposUnfLaneTenthD[i] = 0.0;
                gv.Results.rVllnegUnfLaneTenthD[i] = 0.0;
                gv.Results.rVllposUnfLaneTenthD[i] = 0.0;
            }

            gv.Results.rMaxLaneDeflection = 0.0;
        }

        /// <summary>
        /// Same as the lane reset for tandem arrays. It also clears this class's own rMaxTandemDefl
        /// field as well as the gv value.
        /// </summary>
        public void ResetTandemLoads()
        {
            for (var i = 0; i < 84; i++)
            {
                gv.Results.rMllposUnfTandemTenth[i] = 0.0;
                gv.Results.rMllnegUnfTandemTenth[i] = 0.0;
                gv.Results.rPllnegUnfTandemTenth[i] = 0.0;
                gv.Results.rPllposUnfTandemTenth[i] = 0.0;
                gv.Results.rVllnegUnfTandemTenth[i] = 0.0;
                gv.Results.rVllposUnfTandemTenth[i] = 0.0;
                gv.Results.rMllposUnfTandemTenthD[i] = 0.0;
                gv.Results.rMllnegUnfTandemTenthD[i] = 0.0;
                gv.Results.rPllnegUnfTandemTenthD[i] = 0.0;
                gv.Results.rPllposUnfTandemTenthD[i] = 0.0;
                gv.Results.rVllnegUnfTandemTenthD[i] = 0.0;
                gv.Results.rVllposUnfTandemTenthD[i] = 0.0;
            }

            gv.Results.rMaxTandemDeflection = 0.0;
            rMaxTandemDefl = 0;
        }

        /// <summary>
        /// Same as the lane reset for truck arrays. The deflection cleared is
        /// gv.Results.rMaxDeflection.
        /// </summary>
        public void ResetTruckLoads()
        {
            for (var i = 0; i < 84; i++)
            {
                gv.Results.rMllposUnfTruckTenth[i] = 0.0;
                gv.Results.rMllnegUnfTruckTenth[i] = 0.0;
                gv.Results.rPllnegUnfTruckTenth[i] = 0.0;
                gv.Results.rPllposUnfTruckTenth[i] = 0.0;
                gv.Results.rVllnegUnfTruckTenth[i] = 0.0;
                gv.Results.rVllposUnfTruckTenth[i] = 0.0;
                gv.Results.rMllposUnfTruckTenthD[i] = 0.0;
                gv.Results.rMllnegUnfTruckTenthD[i] = 0.0;
                gv.Results.rPllnegUnfTruckTenthD[i] = 0.0;
                gv.Results.rPllposUnfTruckTenthD[i] = 0.0;
                gv.Results.rVllnegUnfTruckTenthD[i] = 0.0;
                gv.Results.rVllposUnfTruckTenthD[i] = 0.0;
            }

            gv.Results.rMaxDeflection = 0.0;
        }

        /// <summary>
        ///     Sets the rSpacing to the calculated spacing based upon current As requirement
        ///     and using preferred rebar size or welded wire.
        /// </summary>
        /// <param name="oCulvertData"></param>
        /// <param name="iIndex"></param>
        /// <param name="rSpacing">The calculated spacing including any closures.</param>
        /// <param name="iSize">It takes in the input size and returns the final size.</param>
        public void SelectSizeSpacing(CulvertProject oCulvertData, int iIndex, ref double rSpacing, ref int iSize)
        {
            // iFlag becomes 1 for a plain spacing and 2 for a welded-wire entry. The final spacing
            // adds back 100 × (iFlag − 1), so a welded-wire entry of 106 is checked as 6 but
            // returned as 106.
            int iFlag = 0;
            double closure = 0.0;
            bool bFound = false;
            // Walks the default lists in order and stops at the first entry whose area covers
            // gv.Steel.rAsCalc[iIndex], whose spacing falls within the limits, and whose bar size
            // is in range.
            for (var i = 0; i < oCulvertData.Reinforcement.DefaultSteelAreaList.Count; i++)
            {
                if (oCulvertData.Reinforcement.DefaultSteelAreaList[i] >= gv.Steel.rAsCalc[iIndex])
                {
                    if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    {
                        closure = oCulvertData.Reinforcement.DefaultBarSpacingList[i];
                        iFlag = 1;
                    }
                    else
                    {
                        if (oCulvertData.Reinforcement.DefaultBarSpacingList[i] > 100) // Welded wire
                        {
                            closure = oCulvertData.Reinforcement.DefaultBarSpacingList[i] - 100;
                            iFlag = 2;
                        }
                        else
                        {
                            closure = oCulvertData.Reinforcement.DefaultBarSpacingList[i];
                            iFlag = 1;
                        }
                    }

                    // Get Maximum Bar Spacing depending on Design Specification BELNETEC or CHBDC
                    // CHBDC has a maximum spacing of 250 mm for Reinforcement Bar Spacing, see Spec Table D8-1
                    double rMaximumBarSpacing = oCulvertData.ReinforcementLib.MaximumBarSpacing;
                    // For CHBDC the maximum spacing is capped at 250 mm, converted to inches with
                    // MM_IN.
                    if (oCulvertData.IsSpecificationCHBDC())
                        rMaximumBarSpacing = Math.Min(rMaximumBarSpacing, (250.0).MM_IN());

                    if ((closure >= oCulvertData.ReinforcementLib.MinimumBarSpacing) &&
                        (closure <= rMaximumBarSpacing))
                    {
                        // Written before the size check, so when nothing is accepted
                        // gv.Steel.iCurrBarSize holds the last candidate examined.
                        gv.Steel.iCurrBarSize = oCulvertData.Reinforcement.DefaultBarSizeList[i];
                        if ((gv.Steel.iCurrBarSize >= oCulvertData.Reinforcement.iMinBarSize) &&
                            (gv.Steel.iCurrBarSize <= oCulvertData.Reinforcement.iMaxBarSize))
                        {
                            bFound = true;
                            break;
                        }
                    }
                }
            }

            // When no entry qualifies, rSpacing and iSize keep the values the caller passed in.
            if (!bFound)
                return;

            rSpacing = closure + 100.0 * (iFlag - 1);
            iSize = gv.Steel.iCurrBarSize;
        }

        /// <summary>
        ///     True for a valid member.
        ///     False for an invalid member.
        /// </summary>
        /// <param name="mem"></param>
        /// <param name="nCells"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool ValidCurrentMember(int mem, int nCells, CulvertDesignTypes type)
        {
            // Member rules: one box has no member 3; fewer than four boxes have no member 6; fewer
            // than three have no 5 or 7; both three-sided types have no 4 or 7. Example: a two-box
            // standard culvert keeps members 1 to 4, and a three-box one keeps 1 to 5 and 7.
            if (nCells == 1 && mem == 3) return false;
            if (nCells < 4 && mem == 6) return false;
            if (type == CulvertDesignTypes.Three_Sided && (mem == 4 || mem == 7))
                return false;
            if (type == CulvertDesignTypes.Inverted_Three_Sided && (mem == 4 || mem == 7))
                return false;
            if (nCells < 3 && (mem == 5 || mem == 7)) return false;
            return true;
        }

        /// <summary>
        /// Adds TotalWeight for bar marks 0 to Quantity − 1, casting each entry to CBarMark. An
        /// empty schedule gives 0.
        /// </summary>
        public static double CalculateTotalWeightOfSteel(CulvertProject culvertProj)
        {
            var weightOfSteel = 0.0;
            for (var i = 0; i < culvertProj.BarSchedule.Quantity; i++)
            {
                var oBarMark = (CBarMark) culvertProj.BarSchedule.GetBarMark(i);
                weightOfSteel += oBarMark.TotalWeight;
            }

            return weightOfSteel;
        }

        /// <summary>
        /// Returns a (top, bottom) weight pair. Concrete volume times density is scaled by 1000 and
        /// then bar schedule weights are added, with wall portions split by the wall joint
        /// position.
        /// </summary>
        public (double, double) CalculateShippingWeight(CulvertProject cp)
        {
            /*
             *  Conservative weight calculation used for shipping weight only.
             *
             *  Assumptions - top slab, haunches, and exterior walls are made of top concrete
             *              - floorslabs and interior walls are made of bottom concrete
             *              - steel weight is combination of both top and bottom concrete
             */
            double topWeight = 0.0;
            double botWeight = 0.0;

            // Overall slab width: the exterior wall thickness plus the design span times the
            // number of boxes.
            var cT = gv.AnalysisModel.rCalcExtThickFt + gv.AnalysisModel.rDesignSpan * cp.NumberOfBoxes;

            // Top and Bottom Slab weight
            topWeight += cT * gv.AnalysisModel.rCalcTopThickFt * cp.Length * cp.ConcreteDensity_Top;
            botWeight += cT * gv.AnalysisModel.rCalcBotThickFt * cp.Length * cp.ConcreteDensity_Bot;

            // Haunch weights
            topWeight += (cp.TopHaunchX / 12.0) * (cp.TopHaunchY / 12.0) * cp.Length * cp.ConcreteDensity_Top;
            // Haunch dimensions are in inches, so each is divided by 12 before multiplying by
            // length and density.
            botWeight += (cp.BottomHaunchX / 12.0) * (cp.BottomHaunchY / 12.0) * cp.Length * cp.ConcreteDensity_Bot;

            // Exterior and Interior Wall Weight
            double tLocTop = 0.0;
            double tLocBot = 0.0;
            // tLocTop and tLocBot are the shares of wall height given to the top and bottom
            // pieces. A WallJointLocation outside these four cases leaves both at zero, so walls
            // then add no weight.
            if (cp.WallJointLocation == WallJointLocations.Bottom) // Are ALL walls fabricated top down?
                tLocTop = 1.0;
            else if (cp.WallJointLocation == WallJointLocations.Top ||
                     cp.WallJointLocation == WallJointLocations.None) // Are ALL walls fabricated bottom up?
                tLocBot = 1.0;
            else if (cp.WallJointLocation == WallJointLocations.Other) // How many walls fabricated top down or bottom up?
            {
                // Wall joint is not at midpoint of wall, calculate amount of wall on top and bottom
                var tMidpoint = cp.ClearHeight / 2.0;
                // The joint offset in inches moves the joint from mid-height. Example: clear
                // height 8 ft and offset 6 give 4.5 / 8 = 0.5625 to the bottom piece and 0.4375 to
                // the top.
                var tWallJointLocation = tMidpoint + cp.WallJointLocationValue / 12.0;

                tLocBot = tWallJointLocation / cp.ClearHeight;
                tLocTop = 1.0 - tLocBot;
            }

            // Exterior Walls
            topWeight += tLocTop * cp.ClearHeight * gv.AnalysisModel.rCalcExtThickFt
                         * cp.Length * cp.ConcreteDensity_Top * 2.0;
            // There are NumberOfBoxes − 1 interior walls. Their thickness is in inches, while the
            // exterior thickness is already in feet.
            topWeight += tLocTop * cp.ClearHeight * (gv.AnalysisModel.rCalcIntThick / 12.0)
                                * cp.Length * cp.ConcreteDensity_Top * (cp.NumberOfBoxes - 1);
            botWeight += tLocBot * cp.ClearHeight * gv.AnalysisModel.rCalcExtThickFt * cp.Length *
                         cp.ConcreteDensity_Bot * 2.0;
            botWeight += tLocBot * cp.ClearHeight * (gv.AnalysisModel.rCalcIntThick / 12.0) * cp.Length *
                         cp.ConcreteDensity_Bot * (cp.NumberOfBoxes - 1);

            // Kips to lbs
            botWeight *= 1000;
            // Only the concrete totals are scaled. The bar schedule weights added next are taken
            // as they are.
            topWeight *= 1000;

            // Exterior top slab bar weight (like top deck)
            topWeight += gv.Steel.rBarScheduleWeights[0];
            // Bar schedule entries 0, 1, 2 and 10 go wholly to the top piece.
            topWeight += gv.Steel.rBarScheduleWeights[1];
            topWeight += gv.Steel.rBarScheduleWeights[2];
            topWeight += gv.Steel.rBarScheduleWeights[10];

            // Interior top slab bar weight (like bot deck) + interior sidewalls (if any)
            botWeight += gv.Steel.rBarScheduleWeights[3];
            // Entries 3, 4, 5 and 11 go wholly to the bottom piece.
            botWeight += gv.Steel.rBarScheduleWeights[4];
            botWeight += gv.Steel.rBarScheduleWeights[5];
            botWeight += gv.Steel.rBarScheduleWeights[11];

            // Exterior wall bar weight
            topWeight += tLocTop * gv.Steel.rBarScheduleWeights[6];
            // Wall and welded-wire entries 6, 7 and 8 are split using the same height shares as
            // the wall concrete.
            botWeight += tLocBot * gv.Steel.rBarScheduleWeights[6];

            // Interior wall bar weight
            topWeight += tLocTop * gv.Steel.rBarScheduleWeights[7];
            botWeight += tLocBot * gv.Steel.rBarScheduleWeights[7];

            // Min shear welded wire weight
            topWeight += tLocTop * gv.Steel.rBarScheduleWeights[8];
            botWeight += tLocBot * gv.Steel.rBarScheduleWeights[8];

            return (topWeight, botWeight);
        }

        /// <summary>
        /// Returns (top, bottom) piece heights in feet: each slab thickness plus the wall height
        /// that piece carries. Example: clear height 8 and offset 6 give top thickness + 3.5 and
        /// bottom thickness + 4.5.
        /// </summary>
        public (double, double) CalculateFabricatedHeight(CulvertProject cp)
        {
            // Calculate the total height for the joint height section
            if (cp.WallJointLocation == WallJointLocations.Other)
            {
                // Wall joint is not at midpoint of wall, calculate amount of wall on top and bottom
                var tMidpoint = cp.ClearHeight / 2.0;

                var tOnTop = gv.AnalysisModel.rCalcTopThickFt + tMidpoint - cp.WallJointLocationValue / 12.0;
                var tOnBot = gv.AnalysisModel.rCalcBotThickFt + tMidpoint + cp.WallJointLocationValue / 12.0;

                return (tOnTop, tOnBot);
            }
            else
            {
                var thick = gv.AnalysisModel.rCalcTopThickFt;
                var thick2 = gv.AnalysisModel.rCalcBotThickFt;

                // A Top joint puts the whole clear height on the bottom piece and a Bottom joint
                // puts it on the top piece. Any other value, including None, returns the slab
                // thicknesses only.
                if (cp.WallJointLocation == WallJointLocations.Top)
                    thick2 += cp.ClearHeight; // wall fabricated bottom up
                else if (cp.WallJointLocation == WallJointLocations.Bottom) thick += cp.ClearHeight; // top-down

                return (thick, thick2);
            }
        }
    }
}

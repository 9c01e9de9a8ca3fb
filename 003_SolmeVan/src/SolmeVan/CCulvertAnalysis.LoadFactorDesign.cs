/*
 * Runs the load factor design over every member of the analysis model, from 1 to iTotMembers,
 * skipping members that ValidCurrentMember rejects. Members 2 and 5 go through the top slab
 * branch, 4 and 7 through the bottom slab branch, 1 through the external wall branch, and 3 and 6
 * through the internal wall branch; any other member number matches no branch and nothing is done
 * for it. For each critical section L, a branch copies the design moment, the axial force with its
 * sign flipped, the shear and the moment-with-shear from result arrays into gv.Results, and sets
 * the effective depth rDs. It then calls CheckSlenderness (when requested), MemberLoadFactorDesign
 * and CheckMinSteelLFD, which run after those values are in place. After the sections, a branch
 * may raise or lower the calculated thickness and set uMemberDepthChanged.
 */
using System;
using System.Linq;
using SolmeVan;

namespace SolmeVan
{
    public partial class CCulvertAnalysis
    {
        /// <summary>
        /// Returns nothing. Its results are the values it leaves behind: the calculated thicknesses
        /// rCalcTopThick, rCalcBotThick, rCalcExtThick and rCalcIntThick, lessdt, rBetad, and
        /// uMemberDepthChanged. It only ever sets uMemberDepthChanged to 1 and never clears it.
        /// </summary>
        public void LoadFactorDesign(CulvertProject oCulvertData)
        {
            // Reset to false before each member's section loop and passed by ref, so
            // MemberLoadFactorDesign can carry a value from one section of a member to the next.
            // This method never reads it.
            bool IterationComplete = false;
            // Start of this member's block of 11 slots in the unfactored tenth-point moment
            // arrays. Wall branches add rcouter - 1 to it. For example, member 3 gives 22, and
            // with rcouter 6 the slot read is 27.
            int iElemCodeOffset;

            // Picks slot 1, 6 or 11 within a member's block of 11. Only the wall branches set it
            // and only they read it, for the rBetad ratio.
            int rcouter = 1;

            // The member loop starts at 1 and includes iTotMembers. If that count does not fit in
            // an int, the checked conversion throws instead of wrapping.
            var loopTo = gv.AnalysisModel.iTotMembers;
            for (int iCurrentMember = 1, loopTo1 = checked((int)loopTo); iCurrentMember <= loopTo1; iCurrentMember++)
            {
                // Members rejected for this number of boxes and design type are skipped whole.
                // Their thickness and lessdt are left untouched.
                if (ValidCurrentMember(iCurrentMember, oCulvertData.NumberOfBoxes, oCulvertData.CulvertDesignType))
                {
                    // Example: member 2 gives (2 - 1) * 11 = 11. This offset is 11 per member,
                    // while the tenth-point indices below use 12 per member.
                    iElemCodeOffset = (iCurrentMember - 1) * 11;
                    // Dependent on no. of elements per member
                    int iMaxIndexIntoCriticalSectionArray = NumberOfCriticalSections(iCurrentMember);
                    // The top slab branch runs only when the top thickness is not fixed, or when
                    // the fixity flag is anything other than "VAR".
                    if (iCurrentMember == 2 | iCurrentMember == 5) // Top Slab
                    {
                        // get corner steel to fit
                        // get shear and moment from elem 1 end 2, elem 6 end 1, elem 3 end 1 and elem 5 end 2

                        if (gv.Analysis.uFixedTopThick == 0u | gv.AnalysisModel.sFixityFlag != "VAR")
                        {
                            // Each pass starts from the current calculated top thickness. Callees
                            // may increase rMemberThick, and the check after each section carries
                            // that increase back.
                            gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcTopThick;
                            // Only member 2 resets lessdt. Member 5 inherits whatever member 2 and
                            // its callees left, but member 5 is never thinned below, so that value
                            // only reaches later code.
                            if (iCurrentMember == 2)
                                gv.Analysis.lessdt = 0;

                            IterationComplete = false;

                            // Runs once per critical section. If NumberOfCriticalSections returns
                            // 0 or less, the body is skipped and only the thinning check runs.
                            for (int L = 1, loopTo2 = checked((int)iMaxIndexIntoCriticalSectionArray); L <= loopTo2; L++)
                            {
                                // Maps this member and section to the slot used in the
                                // rMdesignLFD, rPdesignLFD, rVdesignLFD and rMuVdesignLFD arrays.
                                int IAxialIndex = IndexIntoCriticalSectionArray(iCurrentMember, L);
                                switch (L)
                                {
                                    // Section 1 takes the moment and shear as stored and uses the
                                    // top cover for rDs. The axial force is negated in every case,
                                    // so a stored -50 becomes 50.
                                    case 1:
                                        {
                                            // get M, P, V, M&V
                                            gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverTop;
                                            gv.Results.rDesignMoment = gv.Results.rMdesignLFD[IAxialIndex];
                                            gv.Results.rCorrAxialForce = -gv.Results.rPdesignLFD[IAxialIndex];
                                            gv.Results.rDesignShear = gv.Results.rVdesignLFD[IAxialIndex];
                                            gv.Results.rCorrMomentShr = gv.Results.rMuVdesignLFD[IAxialIndex];
                                        }

                                        break;
                                    // Section 2 differs from section 1 in two ways: it uses the
                                    // interior top cover, and it takes the shear as an absolute
                                    // value, so -12 becomes 12.
                                    case 2:
                                        {
                                            // get -M&+V, -P&+V
                                            gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverIntTop;
                                            gv.Results.rDesignMoment = gv.Results.rMdesignLFD[IAxialIndex];
                                            gv.Results.rCorrAxialForce = -gv.Results.rPdesignLFD[IAxialIndex];
                                            gv.Results.rDesignShear = Math.Abs(gv.Results.rVdesignLFD[IAxialIndex]);
                                            gv.Results.rCorrMomentShr = gv.Results.rMuVdesignLFD[IAxialIndex];
                                        }

                                        break;
                                    // Section 3 is chosen by member, because members 2 and 5 take
                                    // their moment from different arrays.
                                    case 3:
                                        {
                                            switch (iCurrentMember)
                                            {
                                                case 2:
                                                    {
                                                        // The index into the tenth-point negative arrays
                                                        // uses 12 slots per member. For member 2 it is 5 +
                                                        // 12 = 17.
                                                        int IAxialIndexMN = checked(5 + (iCurrentMember - 1) * 12);
                                                        gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverTop;
                                                        // Only a negative moment is kept: a tenth-point
                                                        // value of 8 becomes 0, while -8 stays -8. The axial
                                                        // force comes from the same tenth-point slot, but
                                                        // the shear still comes from rVdesignLFD at
                                                        // IAxialIndex.
                                                        gv.Results.rDesignMoment = Math.Min(0.0d, gv.Results.rMnegLFDTenth[IAxialIndexMN]);
                                                        gv.Results.rCorrAxialForce = -gv.Results.rPnegLFDTenth[IAxialIndexMN];
                                                        gv.Results.rDesignShear = Math.Abs(gv.Results.rVdesignLFD[IAxialIndex]);
                                                        gv.Results.rCorrMomentShr = gv.Results.rMuVdesignLFD[IAxialIndex];

                                                        break;
                                                    }

                                                // For member 5, section 3 is designed like section 4
                                                // of either top member: regular arrays, top cover,
                                                // and the shear negated, so 12 becomes -12.
                                                case 5:
                                                    {
                                                        gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverTop;
                                                        gv.Results.rDesignMoment = gv.Results.rMdesignLFD[IAxialIndex];
                                                        gv.Results.rCorrAxialForce = -gv.Results.rPdesignLFD[IAxialIndex];
                                                        gv.Results.rDesignShear = -gv.Results.rVdesignLFD[IAxialIndex];
                                                        gv.Results.rCorrMomentShr = gv.Results.rMuVdesignLFD[IAxialIndex];

                                                        break;
                                                    }
                                            }

                                            break;
                                        }

                                    // Section 4 uses the top cover and the negated shear. Any
                                    // section beyond 4 matches no case and keeps the values set
                                    // for the previous section.
                                    case 4:
                                        {
                                            gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverTop;
                                            gv.Results.rDesignMoment = gv.Results.rMdesignLFD[IAxialIndex];
                                            gv.Results.rCorrAxialForce = -gv.Results.rPdesignLFD[IAxialIndex];
                                            gv.Results.rDesignShear = -gv.Results.rVdesignLFD[IAxialIndex];
                                            gv.Results.rCorrMomentShr = gv.Results.rMuVdesignLFD[IAxialIndex];

                                            break;
                                        }
                                }

                                // The slenderness check runs after this section's forces and rDs
                                // are set, and before the member design.
                                if (oCulvertData.CheckSlenderness)
                                    CheckSlenderness(oCulvertData, iCurrentMember);

                                // Gets the section number L so it can tell the sections apart,
                                // plus the shared IterationComplete flag.
                                MemberLoadFactorDesign(oCulvertData, iCurrentMember, L, ref IterationComplete);

                                // The string comparison is exact, so minimum steel is checked only
                                // when the fixity flag is precisely "FIX".
                                if (gv.AnalysisModel.sFixityFlag == "FIX")
                                    CheckMinSteelLFD(oCulvertData, iCurrentMember, L);
                                // rMemberThick started equal to rCalcTopThick, so this is true
                                // only if a step in this section raised rMemberThick or lowered
                                // rCalcTopThick. The larger value is kept, the change is flagged,
                                // and lessdt is cleared, which prevents thinning unless a later
                                // section sets it back to 3.
                                if (gv.AnalysisModel.rCalcTopThick < gv.AnalysisModel.rMemberThick)
                                {
                                    gv.AnalysisModel.rCalcTopThick = gv.AnalysisModel.rMemberThick;
                                    gv.Analysis.uMemberDepthChanged = 1u;
                                    gv.Analysis.lessdt = 0;
                                }
                            }

                            // Inside this branch the member is 2 or 5, and member 5 is excluded.
                            // So thinning happens only for member 2 with lessdt equal to 3, while
                            // the thickness is above the default and iDesignLoop is below 7.
                            if ((iCurrentMember != 2 | gv.Analysis.lessdt == 3) && iCurrentMember != 5 && gv.AnalysisModel.rCalcTopThick > gv.AnalysisModel.rDefaultTopThick && gv.Analysis.iDesignLoop < 7)
                            {
                                // Example: a thickness of 12 with fac 1 and an increment of 0.5
                                // gives 11.5. If the default is 11.75, the next line clamps it
                                // back to 11.75.
                                gv.AnalysisModel.rCalcTopThick = checked(gv.AnalysisModel.rCalcTopThick - gv.AnalysisModel.fac * gv.AnalysisModel.rSlabThickInc);
                                if (gv.AnalysisModel.rCalcTopThick < gv.AnalysisModel.rDefaultTopThick)
                                    gv.AnalysisModel.rCalcTopThick = gv.AnalysisModel.rDefaultTopThick;
                                // The change is flagged even when the clamp leaves only a small
                                // reduction.
                                gv.Analysis.uMemberDepthChanged = 1u;
                            }
                        }
                    }

                    else if (iCurrentMember == 4 | iCurrentMember == 7)
                    {
                        // Bottom Slab
                        // get corner steel to fit
                        // get shear and moment from elem 1 end 2, elem 6 end 1, elem 3 end 1 and elem 5 end 2

                        if (gv.Analysis.uFixedBotThick == 0u | gv.AnalysisModel.sFixityFlag != "VAR")
                        {
                            // Members 4 and 7 are designed only for a full bottom slab. With any
                            // other support type, both are skipped and their thickness stays as it
                            // was.
                            if (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                            {
                                // Computed once per member from the thickness at entry, and not
                                // updated if the thickness grows during the loop. Example: an
                                // added thickness of 6, a calculated bottom thickness of 12 and a
                                // span of 144 give 6 - 6 * 12 / 144 / 2 = 5.75.
                                gv.AnalysisModel.rFishBot = oCulvertData.AddedThicknessForBottomSlab - oCulvertData.AddedThicknessForBottomSlab * gv.AnalysisModel.rCalcBotThick / gv.AnalysisModel.rDesignSpan / 2.0d;
                                // Each bottom slab pass starts from the current calculated bottom
                                // thickness. Only member 4 resets lessdt, just as only member 2
                                // does for the top slab.
                                gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcBotThick;
                                if (iCurrentMember == 4)
                                    gv.Analysis.lessdt = 0;

                                // As with the top slab, IterationComplete starts false for each
                                // bottom member so the section calls share one flag.
                                IterationComplete = false;

                                // One pass per critical section of this bottom member. The slot
                                // for each section comes from IndexIntoCriticalSectionArray.
                                for (int L = 1, loopTo3 = checked((int)iMaxIndexIntoCriticalSectionArray); L <= loopTo3; L++)
                                {
                                    // Picks the slot in the rMdesignLFD, rPdesignLFD, rVdesignLFD
                                    // and rMuVdesignLFD arrays for this bottom member and section.
                                    int IAxialIndex = IndexIntoCriticalSectionArray(iCurrentMember, L);
                                    switch (L)
                                    {
                                        case 1:
                                            {
                                                // get M, P, V, M&V
                                                gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverBot;
                                                // rDsBot adds rFishBot to the cover-based depth. It
                                                // is set in section 1, member 7's section 3 and
                                                // section 4; section 2 and member 4's section 3
                                                // leave it as last assigned.
                                                gv.AnalysisModel.rDsBot = gv.AnalysisModel.rDs + gv.AnalysisModel.rFishBot;
                                                gv.Results.rDesignMoment = gv.Results.rMdesignLFD[IAxialIndex];
                                                gv.Results.rCorrAxialForce = -gv.Results.rPdesignLFD[IAxialIndex];
                                                gv.Results.rDesignShear = gv.Results.rVdesignLFD[IAxialIndex];
                                                gv.Results.rCorrMomentShr = gv.Results.rMuVdesignLFD[IAxialIndex];

                                                break;
                                            }

                                        // Section 2 uses the interior bottom cover and takes the
                                        // shear as an absolute value, the same pattern as the top
                                        // slab's section 2.
                                        case 2:
                                            {
                                                // get -M&+V, -P&+V
                                                gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverIntBot;
                                                gv.Results.rDesignMoment = gv.Results.rMdesignLFD[IAxialIndex];
                                                gv.Results.rCorrAxialForce = -gv.Results.rPdesignLFD[IAxialIndex];
                                                gv.Results.rDesignShear = Math.Abs(gv.Results.rVdesignLFD[IAxialIndex]);
                                                gv.Results.rCorrMomentShr = gv.Results.rMuVdesignLFD[IAxialIndex];

                                                break;
                                            }

                                        case 3:
                                            {
                                                switch (iCurrentMember)
                                                {
                                                    case 4:
                                                        {
                                                            // For member 4 this is 5 + 36 = 41. Unlike member
                                                            // 2's section 3, the shear here also comes from the
                                                            // tenth-point negative array, as an absolute value.
                                                            int IAxialIndexMN = checked(5 + (iCurrentMember - 1) * 12);
                                                            gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverBot;
                                                            // A positive tenth-point moment is replaced by 0, so
                                                            // only a negative moment is designed at this
                                                            // section.
                                                            gv.Results.rDesignMoment = Math.Min(0.0d, gv.Results.rMnegLFDTenth[IAxialIndexMN]);
                                                            gv.Results.rCorrAxialForce = -gv.Results.rPnegLFDTenth[IAxialIndexMN];
                                                            gv.Results.rDesignShear = Math.Abs(gv.Results.rVnegLFDTenth[IAxialIndexMN]);
                                                            gv.Results.rCorrMomentShr = gv.Results.rMuVdesignLFD[IAxialIndex];

                                                            break;
                                                        }

                                                    case 7:
                                                        {
                                                            // Member 7's section 3 uses the same arrays, bottom
                                                            // cover, rDsBot and negated shear as section 4.
                                                            gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverBot;
                                                            gv.AnalysisModel.rDsBot = gv.AnalysisModel.rDs + gv.AnalysisModel.rFishBot;
                                                            gv.Results.rDesignMoment = gv.Results.rMdesignLFD[IAxialIndex];
                                                            gv.Results.rCorrAxialForce = -gv.Results.rPdesignLFD[IAxialIndex];
                                                            gv.Results.rDesignShear = -gv.Results.rVdesignLFD[IAxialIndex];
                                                            gv.Results.rCorrMomentShr = gv.Results.rMuVdesignLFD[IAxialIndex];

                                                            break;
                                                        }
                                                }

                                                break;
                                            }

                                        // Section 4 uses the bottom cover, adds rFishBot into
                                        // rDsBot, and negates the stored shear.
                                        case 4:
                                            {
                                                gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverBot;
                                                gv.AnalysisModel.rDsBot = gv.AnalysisModel.rDs + gv.AnalysisModel.rFishBot;
                                                gv.Results.rDesignMoment = gv.Results.rMdesignLFD[IAxialIndex];
                                                gv.Results.rCorrAxialForce = -gv.Results.rPdesignLFD[IAxialIndex];
                                                gv.Results.rDesignShear = -gv.Results.rVdesignLFD[IAxialIndex];
                                                gv.Results.rCorrMomentShr = gv.Results.rMuVdesignLFD[IAxialIndex];

                                                break;
                                            }
                                    }

                                    // As in the top slab, the slenderness check, the member design
                                    // and the minimum steel check run in this order after the
                                    // section's values are set.
                                    if (oCulvertData.CheckSlenderness)
                                        CheckSlenderness(oCulvertData, iCurrentMember);

                                    MemberLoadFactorDesign(oCulvertData, iCurrentMember, L, ref IterationComplete);

                                    if (gv.AnalysisModel.sFixityFlag == "FIX")
                                        CheckMinSteelLFD(oCulvertData, iCurrentMember, L);
                                    // If a step in this section raised rMemberThick or lowered
                                    // rCalcBotThick, the larger value is kept, the change is
                                    // flagged, and lessdt is cleared.
                                    if (gv.AnalysisModel.rCalcBotThick < gv.AnalysisModel.rMemberThick)
                                    {
                                        gv.AnalysisModel.rCalcBotThick = gv.AnalysisModel.rMemberThick;
                                        gv.Analysis.uMemberDepthChanged = 1u;
                                        gv.Analysis.lessdt = 0;
                                    }
                                }

                                // As for the top slab, only member 4 can be thinned, and only with
                                // lessdt equal to 3, a thickness above the default, and
                                // iDesignLoop below 7.
                                if ((iCurrentMember != 4 | gv.Analysis.lessdt == 3) && iCurrentMember != 7 && gv.AnalysisModel.rCalcBotThick > gv.AnalysisModel.rDefaultBotThick && gv.Analysis.iDesignLoop < 7)
                                {
                                    // Uses the slab increment scaled by fac, and the next line
                                    // clamps the result at the default bottom thickness.
                                    gv.AnalysisModel.rCalcBotThick = checked(gv.AnalysisModel.rCalcBotThick - gv.AnalysisModel.fac * gv.AnalysisModel.rSlabThickInc);
                                    if (gv.AnalysisModel.rCalcBotThick < gv.AnalysisModel.rDefaultBotThick)
                                        gv.AnalysisModel.rCalcBotThick = gv.AnalysisModel.rDefaultBotThick;
                                    gv.Analysis.uMemberDepthChanged = 1u;
                                }
                            }
                        }
                    }

                    else if (iCurrentMember == 1)
                    {
                        // External Walls
                        // get corner steel to fit
                        // get shear and moment from elem 3 end 1, elem 2 end 1 and elem 6 end 1
                        // get moment from from elem 3 end 2, elem 2 end 2, elem 6 end 2

                        if (gv.Analysis.uFixedExtThick == 0u | gv.AnalysisModel.sFixityFlag != "VAR")
                        {
                            // Starts from the calculated external wall thickness and resets lessdt
                            // for member 1 before its sections run.
                            gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcExtThick;
                            gv.Analysis.lessdt = 0;
                            IterationComplete = false;

                            // Unlike the slabs, each wall section also sets rcouter and computes
                            // rBetad before the member design.
                            for (int L = 1, loopTo4 = checked((int)iMaxIndexIntoCriticalSectionArray); L <= loopTo4; L++)
                            {
                                int IAxialIndex = IndexIntoCriticalSectionArray(iCurrentMember, L);
                                switch (L)
                                {
                                    // Section 1 uses the exterior cover, takes moment and shear as
                                    // stored, and reads the unfactored moments from slot 1 of the
                                    // member's block.
                                    case 1:
                                        {
                                            gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverExt;
                                            gv.Results.rDesignMoment = gv.Results.rMdesignLFD[IAxialIndex];
                                            gv.Results.rCorrAxialForce = -gv.Results.rPdesignLFD[IAxialIndex];
                                            gv.Results.rDesignShear = gv.Results.rVdesignLFD[IAxialIndex];
                                            gv.Results.rCorrMomentShr = gv.Results.rMuVdesignLFD[IAxialIndex];
                                            rcouter = 1;

                                            break;
                                        }
                                    // Section 2 uses the interior cover and the absolute shear,
                                    // and reads slot 6.
                                    case 2:
                                        {
                                            gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverInt;
                                            gv.Results.rDesignMoment = gv.Results.rMdesignLFD[IAxialIndex];
                                            gv.Results.rCorrAxialForce = -gv.Results.rPdesignLFD[IAxialIndex];
                                            gv.Results.rDesignShear = Math.Abs(gv.Results.rVdesignLFD[IAxialIndex]);
                                            gv.Results.rCorrMomentShr = gv.Results.rMuVdesignLFD[IAxialIndex];
                                            rcouter = 6;

                                            break;
                                        }

                                    // Any section from 3 up lands here with the exterior cover.
                                    // Section 3 uses the tenth-point negative arrays; later
                                    // sections use the regular arrays with slot 11.
                                    default:
                                        {
                                            gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverExt;
                                            if (L == 3)
                                            {
                                                // For member 1 the offset is 0, so the two
                                                // tenth-point indices are 4 and 5.
                                                int IAxialIndexMN = checked(4 + (iCurrentMember - 1) * 12);   // 4 is -M + V
                                                int IAxialIndexPN = checked(5 + (iCurrentMember - 1) * 12);  // 5 is -M&P

                                                gv.Results.rDesignMoment = gv.Results.rMnegLFDTenth[IAxialIndexMN];
                                                gv.Results.rCorrAxialForce = -gv.Results.rPnegLFDTenth[IAxialIndexMN];
                                                // Keeps the more negative of the two moments, and
                                                // takes the axial force from the same entry.
                                                // Example: -30 at index 4 and -40 at index 5 select
                                                // -40 and its axial force. If the two are equal,
                                                // index 4 is kept.
                                                if (gv.Results.rMnegLFDTenth[IAxialIndexMN] > gv.Results.rMnegLFDTenth[IAxialIndexPN])
                                                {
                                                    gv.Results.rDesignMoment = gv.Results.rMnegLFDTenth[IAxialIndexPN];
                                                    gv.Results.rCorrAxialForce = -gv.Results.rPnegLFDTenth[IAxialIndexPN];
                                                }

                                                // Only the moment and axial force come from the
                                                // tenth-point arrays; the shear is the absolute
                                                // value from rVdesignLFD.
                                                gv.Results.rDesignShear = Math.Abs(gv.Results.rVdesignLFD[IAxialIndex]);
                                                gv.Results.rCorrMomentShr = gv.Results.rMuVdesignLFD[IAxialIndex];
                                                rcouter = 6;
                                            }
                                            else
                                            {
                                                // Section 4 and any later section take stored values
                                                // with the shear negated, and read slot 11.
                                                gv.Results.rDesignMoment = gv.Results.rMdesignLFD[IAxialIndex];
                                                gv.Results.rCorrAxialForce = -gv.Results.rPdesignLFD[IAxialIndex];
                                                gv.Results.rDesignShear = -gv.Results.rVdesignLFD[IAxialIndex];
                                                gv.Results.rCorrMomentShr = gv.Results.rMuVdesignLFD[IAxialIndex];
                                                rcouter = 11;
                                            }

                                            break;
                                        }
                                }

                                // rBetad is the share of this section's design moment due to the
                                // unfactored rMdl, rMev and rMdw moments at slot rcouter - 1 +
                                // iElemCodeOffset, factored as each specification requires.
                                // Example (STND or AREMA): gamma 1.3, rBetaDSTND 1.0, a summed
                                // moment of 20 and a design moment of 52 give 26 / 52 = 0.5.
                                if (oCulvertData.IsSpecificationSTND() | oCulvertData.IsSpecificationAREMA())
                                {
                                    if (oCulvertData.LoadFactorGamma * gv.AnalysisModel.rBetaDSTND *
                                        (gv.Results.rMdlUnfTenth[rcouter - 1 + iElemCodeOffset] + gv.Results.rMevUnfTenth[rcouter - 1 + iElemCodeOffset] + gv.Results.rMdwUnfTenth[rcouter - 1 + iElemCodeOffset]) == 0.0d)
                                        gv.AnalysisModel.rBetad = 0.0d;
                                    else
                                        gv.AnalysisModel.rBetad = Math.Abs(oCulvertData.LoadFactorGamma * gv.AnalysisModel.rBetaDSTND *
                                            (gv.Results.rMdlUnfTenth[rcouter - 1 + iElemCodeOffset] + gv.Results.rMevUnfTenth[rcouter - 1 + iElemCodeOffset] + gv.Results.rMdwUnfTenth[rcouter - 1 + iElemCodeOffset]) / gv.Results.rDesignMoment);
                                }
                                else if (oCulvertData.IsSpecificationCHBDC())
                                {
                                    // For CHBDC, each of the three moments gets its own maximum
                                    // load factor before summing. A zero sum sets rBetad to 0
                                    // instead of dividing.
                                    if (oCulvertData.m_rLoadFactorDCMaximumCHBDC * gv.Results.rMdlUnfTenth[rcouter - 1 + iElemCodeOffset] + oCulvertData.m_rLoadFactorEVMaximumCHBDC * gv.Results.rMevUnfTenth[rcouter - 1 + iElemCodeOffset] + oCulvertData.m_rLoadFactorDWMaximumCHBDC * gv.Results.rMdwUnfTenth[rcouter - 1 + iElemCodeOffset] == 0)
                                        gv.AnalysisModel.rBetad = 0;
                                    else
                                        gv.AnalysisModel.rBetad = Math.Abs((oCulvertData.m_rLoadFactorDCMaximumCHBDC * gv.Results.rMdlUnfTenth[rcouter - 1 + iElemCodeOffset] + oCulvertData.m_rLoadFactorEVMaximumCHBDC * gv.Results.rMevUnfTenth[rcouter - 1 + iElemCodeOffset] + oCulvertData.m_rLoadFactorDWMaximumCHBDC * gv.Results.rMdwUnfTenth[rcouter - 1 + iElemCodeOffset]) / gv.Results.rDesignMoment);
                                }

                                else
                                {
                                    // For any other specification, the same weighted sum uses the
                                    // rDCmax, rEVmax and rDWmax factors from gv.Load.
                                    if (gv.Load.rDCmax * gv.Results.rMdlUnfTenth[rcouter - 1 + iElemCodeOffset] + gv.Load.rEVmax * gv.Results.rMevUnfTenth[rcouter - 1 + iElemCodeOffset] + gv.Load.rDWmax * gv.Results.rMdwUnfTenth[rcouter - 1 + iElemCodeOffset] == 0.0d)
                                        gv.AnalysisModel.rBetad = 0.0d;
                                    else
                                        gv.AnalysisModel.rBetad = Math.Abs((gv.Load.rDCmax * gv.Results.rMdlUnfTenth[rcouter - 1 + iElemCodeOffset] + gv.Load.rEVmax * gv.Results.rMevUnfTenth[rcouter - 1 + iElemCodeOffset] + gv.Load.rDWmax * gv.Results.rMdwUnfTenth[rcouter - 1 + iElemCodeOffset]) / gv.Results.rDesignMoment);
                                }

                                // Caps the ratio at 1, so 60 / 40 = 1.5 becomes 1. A nonzero
                                // numerator over a zero design moment gives infinity in double
                                // arithmetic, and this cap turns it into 1.
                                gv.AnalysisModel.rBetad = Math.Min(1.0d, gv.AnalysisModel.rBetad);

                                // Runs after rBetad is set. The slab branches never set rBetad, so
                                // there it keeps whatever value was last assigned.
                                if (oCulvertData.CheckSlenderness)
                                    CheckSlenderness(oCulvertData, iCurrentMember);
                                // At section 2, a negative moment is raised to 0, for example -15
                                // becomes 0, while 20 stays 20. This happens after rBetad and the
                                // slenderness check have used the unclipped moment.
                                if (L == 2)
                                    gv.Results.rDesignMoment = Math.Max(gv.Results.rDesignMoment, 0.0d);

                                // The member design sees the clipped moment at section 2 and the
                                // section's rBetad, rDs and forces.
                                MemberLoadFactorDesign(oCulvertData, iCurrentMember, L, ref IterationComplete);
                                // As in the slabs, minimum steel is checked only for the exact
                                // "FIX" flag.
                                if (gv.AnalysisModel.sFixityFlag == "FIX")
                                    CheckMinSteelLFD(oCulvertData, iCurrentMember, L);
                                // If a step in this section raised rMemberThick or lowered
                                // rCalcExtThick, the larger value is kept and lessdt is cleared.
                                if (gv.AnalysisModel.rCalcExtThick < gv.AnalysisModel.rMemberThick)
                                {
                                    gv.AnalysisModel.rCalcExtThick = gv.AnalysisModel.rMemberThick;
                                    gv.Analysis.uMemberDepthChanged = 1u;
                                    gv.Analysis.lessdt = 0;
                                }
                            }

                            // The external wall is thinned only when lessdt equals 4, not 3 as for
                            // the slabs and internal walls. Since lessdt was reset at the start of
                            // member 1, a callee must set it to 4, and no later thickness raise
                            // may clear it again.
                            if (gv.Analysis.lessdt == 4 && gv.AnalysisModel.rCalcExtThick > gv.AnalysisModel.rDefaultExtThick && gv.Analysis.iDesignLoop < 7)
                            {
                                // Uses the wall increment scaled by fac, and the next line clamps
                                // the result at the default external thickness.
                                gv.AnalysisModel.rCalcExtThick = checked(gv.AnalysisModel.rCalcExtThick - gv.AnalysisModel.fac * gv.AnalysisModel.rWallThickInc);
                                if (gv.AnalysisModel.rCalcExtThick < gv.AnalysisModel.rDefaultExtThick)
                                    gv.AnalysisModel.rCalcExtThick = gv.AnalysisModel.rDefaultExtThick;
                                gv.Analysis.uMemberDepthChanged = 1u;
                            }
                        }
                    }

                    else if (iCurrentMember == 3 | iCurrentMember == 6)
                    {
                        // Internal Walls
                        // get corner steel to fit
                        // get shear and moment from elem 2 end 2, elem 6 end 2 and average of next 2 elements end 1
                        // get moment from from elem 2 end 1 and elem 6 end 1

                        if (gv.Analysis.uFixedIntThick == 0u | gv.AnalysisModel.sFixityFlag != "VAR")
                        {
                            // A single-box culvert skips members 3 and 6 entirely.
                            if (oCulvertData.NumberOfBoxes != 1)
                            {
                                // rDs is set once here with the interior cover for all sections,
                                // and recomputed only when the thickness is raised below.
                                gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcIntThick;
                                gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverInt;
                                // Unlike the slabs, lessdt is reset for both internal members, 3
                                // and 6.
                                gv.Analysis.lessdt = 0;
                                IterationComplete = false;
                                var loopTo5 = checked((int)iMaxIndexIntoCriticalSectionArray);
                                for (int L = 1; L <= loopTo5; L++)
                                {
                                    int IAxialIndex = IndexIntoCriticalSectionArray(iCurrentMember, L);
                                    switch (L)
                                    {
                                        // Sections 1 to 3 read slots 1, 6 and 11. They take shear
                                        // as stored, as an absolute value, and negated,
                                        // respectively.
                                        case 1:
                                            {
                                                gv.Results.rDesignMoment = gv.Results.rMdesignLFD[IAxialIndex];
                                                gv.Results.rCorrAxialForce = -gv.Results.rPdesignLFD[IAxialIndex];
                                                gv.Results.rDesignShear = gv.Results.rVdesignLFD[IAxialIndex];
                                                gv.Results.rCorrMomentShr = gv.Results.rMuVdesignLFD[IAxialIndex];
                                                rcouter = 1;
                                                break;
                                            }
                                        case 2:
                                            {
                                                gv.Results.rDesignMoment = gv.Results.rMdesignLFD[IAxialIndex];
                                                gv.Results.rCorrAxialForce = -gv.Results.rPdesignLFD[IAxialIndex];
                                                gv.Results.rDesignShear = Math.Abs(gv.Results.rVdesignLFD[IAxialIndex]);
                                                gv.Results.rCorrMomentShr = gv.Results.rMuVdesignLFD[IAxialIndex];
                                                rcouter = 6;
                                                break;
                                            }

                                        // There is no case above 3, so any further section keeps
                                        // section 3's forces and rcouter.
                                        case 3:
                                            {
                                                gv.Results.rDesignMoment = gv.Results.rMdesignLFD[IAxialIndex];
                                                gv.Results.rCorrAxialForce = -gv.Results.rPdesignLFD[IAxialIndex];
                                                gv.Results.rDesignShear = -gv.Results.rVdesignLFD[IAxialIndex];
                                                gv.Results.rCorrMomentShr = gv.Results.rMuVdesignLFD[IAxialIndex];
                                                rcouter = 11;
                                                break;
                                            }
                                    }

                                    if (oCulvertData.IsSpecificationSTND() | oCulvertData.IsSpecificationAREMA())
                                    {
                                        // Same ratio as the external wall's STND or AREMA form,
                                        // held in a local so it is computed once.
                                        double addSTND = oCulvertData.LoadFactorGamma * gv.AnalysisModel.rBetaDSTND *
                                                         (gv.Results.rMdlUnfTenth[rcouter - 1 + iElemCodeOffset] + gv.Results.rMevUnfTenth[rcouter - 1 + iElemCodeOffset] + gv.Results.rMdwUnfTenth[rcouter - 1 + iElemCodeOffset]);
                                        if (addSTND == 0.0d)
                                            gv.AnalysisModel.rBetad = 0.0d;
                                        else
                                            gv.AnalysisModel.rBetad = Math.Abs(addSTND / gv.Results.rDesignMoment);
                                    }
                                    else if (oCulvertData.IsSpecificationCHBDC())
                                    {
                                        // Same CHBDC weighting as the external wall, with a
                                        // separate load factor on each of the three unfactored
                                        // moments.
                                        double addCHBDC = oCulvertData.m_rLoadFactorDCMaximumCHBDC * gv.Results.rMdlUnfTenth[rcouter - 1 + iElemCodeOffset] + oCulvertData.m_rLoadFactorEVMaximumCHBDC * gv.Results.rMevUnfTenth[rcouter - 1 + iElemCodeOffset] + oCulvertData.m_rLoadFactorDWMaximumCHBDC * gv.Results.rMdwUnfTenth[rcouter - 1 + iElemCodeOffset];

                                        if (addCHBDC == 0.0d)
                                            gv.AnalysisModel.rBetad = 0.0d;
                                        else
                                            gv.AnalysisModel.rBetad = Math.Abs(addCHBDC / gv.Results.rDesignMoment);
                                    }    
                                    else
                                    {
                                        // Same weighting as the external wall for other
                                        // specifications, using the maxima in gv.Load.
                                        double add2 = gv.Load.rDCmax * gv.Results.rMdlUnfTenth[rcouter - 1 + iElemCodeOffset] + gv.Load.rEVmax * gv.Results.rMevUnfTenth[rcouter - 1 + iElemCodeOffset] + gv.Load.rDWmax * gv.Results.rMdwUnfTenth[rcouter - 1 + iElemCodeOffset];
                                        if (add2 == 0.0d)
                                            gv.AnalysisModel.rBetad = 0.0d;
                                        else
                                            gv.AnalysisModel.rBetad = Math.Abs(add2 / gv.Results.rDesignMoment);
                                    }

                                    // Capped at 1 as for the external wall. The internal wall does
                                    // not clip negative moments at section 2.
                                    gv.AnalysisModel.rBetad = Math.Min(1.0d, gv.AnalysisModel.rBetad);

                                    // The same call order as the other branches: slenderness,
                                    // member design, then the minimum steel check for "FIX".
                                    if (oCulvertData.CheckSlenderness)
                                        CheckSlenderness(oCulvertData, iCurrentMember);
                                    MemberLoadFactorDesign(oCulvertData, iCurrentMember, L, ref IterationComplete);
                                    if (gv.AnalysisModel.sFixityFlag == "FIX")
                                        CheckMinSteelLFD(oCulvertData, iCurrentMember, L);
                                    // rDs is also recomputed here, because the loop body does not
                                    // set it and later sections must use the larger thickness.
                                    if (gv.AnalysisModel.rCalcIntThick < gv.AnalysisModel.rMemberThick)
                                    {
                                        gv.AnalysisModel.rCalcIntThick = gv.AnalysisModel.rMemberThick;
                                        gv.AnalysisModel.rDs = gv.AnalysisModel.rMemberThick - gv.Conc.rCoverInt;
                                        gv.Analysis.uMemberDepthChanged = 1u;
                                        gv.Analysis.lessdt = 0;
                                    }
                                }

                                // Within this branch the member is 3 or 6, and member 6 is
                                // excluded. So only member 3 is thinned, with lessdt equal to 3, a
                                // thickness above the default, and iDesignLoop below 7.
                                if ((iCurrentMember != 3 | gv.Analysis.lessdt == 3) && iCurrentMember != 6 && gv.AnalysisModel.rCalcIntThick > gv.AnalysisModel.rDefaultIntThick && gv.Analysis.iDesignLoop < 7)
                                {
                                    // Example: an internal thickness of 10 with fac 2 and a wall
                                    // increment of 0.5 drops to 9, then is clamped at the default
                                    // if that is higher.
                                    gv.AnalysisModel.rCalcIntThick = checked(gv.AnalysisModel.rCalcIntThick - gv.AnalysisModel.fac * gv.AnalysisModel.rWallThickInc);
                                    if (gv.AnalysisModel.rCalcIntThick < gv.AnalysisModel.rDefaultIntThick)
                                        gv.AnalysisModel.rCalcIntThick = gv.AnalysisModel.rDefaultIntThick;
                                    gv.Analysis.uMemberDepthChanged = 1u;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}

/*
 * Runs the live-load stage of a culvert frame analysis for one design truck and fill depth. It
 * picks an impact factor and a skew reduction for the specification, then runs the shared
 * moving-load engine for the truck, an optional tandem and an optional lane load, copying each
 * pass's envelopes into the gv.Results arrays. For LRFD with 2.0 or more of fill, each vehicle
 * pass is rerun at zero fill and merged point by point. Truck or tandem results are then summed or
 * enveloped with the lane results, and ground reactions and a results snapshot are pushed into the
 * ResultsLibrary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using SAC2;
using gv = SolmeVan.GlobalVariables;
using Evvivex;
using MovingLoads;
using Renledex;
using System.Windows;
using SolmeVan.Results;

namespace SolmeVan
{
    public partial class CCulvertAnalysis
    {
        /// <summary>
        /// Returns nothing and works only through side effects: gv.Results, the Results library and
        /// instance fields such as oTruckPositions, rImpactFactor, rDesignDistWidth and
        /// rMaxTruckDefl. BottomOfWallNodes only feeds the ground reaction calls, while
        /// WallJointNodes and MemberLocations only go to the engine. The order is fixed: truck,
        /// then tandem, then lane, then combination, because the combination step reads all three
        /// sets of arrays. oMovingAnalysis is reused by every pass, so each pass resets it first
        /// and reads its fields before the next pass overwrites them.
        /// </summary>
        private void CalculateLiveLoads(InputData CulvertInputs, AnalysisModel AnalysisModel, CulvertProject oCulvertData, Dictionary<MemberType, List<int>> MemberLocations,
            ref ResultsLibrary Results, int[] BottomOfWallNodes, List<int> WallJointNodes)
        {
            // Skew reduction factor handed to the engine, where 1 means no reduction; every branch
            // below assigns it.
            float rTruckEff;
            // Holds the two-axle tandem built later; used only when IncludeTandem is set.
            CTruck oTruck = new CTruck();
            // Set false once here, then passed by ref to every engine call; it is not reset
            // between the truck, tandem and rerun passes.
            oCulvertData.OverlappingAxles = false;
            int iNMem;
            int j;
            CMovingTruck oMovTruck;
            // Keeps the real design fill depth while a zero-fill rerun temporarily overwrites
            // gv.Fill.rDesignFillDepth.
            double rSaveFillDepth;
            // Snapshot of rImpactFactor taken before each zero-fill rerun, because ImpactFactor
            // may change that shared field during the rerun.
            float rOriginalImpactFactor;
            // Truck width and lane separation given to the engine for the deflection case and to
            // the lane-load analysis.
            float rTruckWidthForDefl;
            float rLaneSepForDefl;

            // Connection, joint and box counts are only forwarded to the engine calls; the first
            // two come from dimension 0 of the CON and XYZ arrays.
            int iNoconnections = CulvertInputs.CON.GetLength(0);
            int iNoJoints = CulvertInputs.XYZ.GetLength(0);
            int iNoBoxes = oCulvertData.NumberOfBoxes;

            // These four lists are appended in step, one item per stored truck position, so index
            // k in each list refers to the same position. Clearing them here means they only
            // describe this call.
            oDisplayTrucks.Clear(); oTruckPositions.Clear(); oBotSlabDistLoads.Clear(); oMaxLoad.Clear(); oCorrMaxLoad.Clear();
            // Drops the display trucks already stored for this truck name and fill depth before
            // new ones are added.
            Results.ClearDisplayTrucks(oCulvertData.Truck.Name, oCulvertData.FillDepth);

            // CHBDC starts with a neutral multiplier of 1.0; the deflection width and lane
            // separation set here are overwritten again further down for CHBDC.
            if (oCulvertData.IsSpecificationCHBDC())
            {
                rImpactFactor = 1.0F;
                gv.Load.rTruckImpactFactor = gv.Load.rTandemImpactFactor = -1;  //We'll get the CHBDC impact factor later....
                // 3.0 passed through M_FT becomes the CHBDC deflection truck width; other
                // specifications use the lane width instead.
                rTruckWidthForDefl = (float)DoubleExtensionMethods.M_FT(3.0);
                rLaneSepForDefl = oCulvertData.LaneSep;
            }
            else
            {
                // For other specifications, rImpactFactor is whatever ImpactFactor leaves in it;
                // this branch does not assign it directly.
                ImpactFactor(oCulvertData);
                rTruckWidthForDefl = oCulvertData.LaneWidth;
                rLaneSepForDefl = oCulvertData.LaneSep;
            }

            // Only STND and AREMA with automatic skew get a factor below 1; every other path sets
            // 1.
            if (oCulvertData.AutomaticallyAccountForSkewEffects)
            {
                if (oCulvertData.IsSpecificationSTND() || oCulvertData.IsSpecificationAREMA())
                {
                    float rSkewAngle;
                    rSkewAngle = (float)gv.AnalysisModel.rCenterlineSkew;
                    // The angle is capped at 60 degrees, so the factor never falls below cos 60 =
                    // 0.5.
                    if (gv.AnalysisModel.rCenterlineSkew > 60.0)
                        rSkewAngle = 60.0F;
                    // Example: a skew of 30 gives cos 30 ≈ 0.866, and a skew of 75 is capped to 60
                    // and gives 0.5. A skew of 0 gives 1.
                    rTruckEff = (float)Math.Cos((rSkewAngle * Math.PI / 180.0));
                    // Short spans get no reduction. With a skew of 30, sin 30 = 0.5 and the limit
                    // is 6 / 0.5 = 12, so a design span of 10 resets the factor to 1 while a span
                    // of 15 keeps 0.866. The limit uses the uncapped skew.
                    if (gv.AnalysisModel.rCenterlineSkew > 0)
                    {
                        if (gv.AnalysisModel.rDesignSpan <= (6.0 / Math.Sin(gv.AnalysisModel.rCenterlineSkew * Math.PI / 180.0)))
                        {
                            rTruckEff = 1;
                        }
                    }
                }
                else
                {
                    rTruckEff = 1;
                }
            }
            else
            {
                rTruckEff = 1;
            }
            // Stored on the project for later stages: 2.0 by default, replaced by 1.49 for AREMA.
            oCulvertData.LL_ParadigmShift = 2.0;
            if (oCulvertData.IsSpecificationAREMA())
                oCulvertData.LL_ParadigmShift = 1.49; //For AREMA.
            #region Moving Truck Options and AddNewDictionaryEntry
            // Ten slots suffice. The truck pass fills up to five (four envelopes plus deflection),
            // and the tandem pass continues with up to five more, so the highest index is 9.
            ResultsLibrary.MovingTruckResults[] oMoveTruckReults = new ResultsLibrary.MovingTruckResults[10];

            // Clears the engine before its first run; every later engine run is also preceded by
            // ResetData.
            oMovingAnalysis.ResetData();
#pragma warning disable CS0618 // Type or member is obsolete
            if (oCulvertData.IsSpecificationCHBDC())
            {
                // For CHBDC, the deflection lane separation is the truck width minus the gage
                // width.
                rLaneSepForDefl = rTruckWidthForDefl - oCulvertData.Truck.GageWidth;
                // Without an override, the clause function returns the dynamic increment from the
                // axle count and the fill depth passed through FT_M, and the multiplier is that
                // increment plus 1.
                if (oCulvertData.Truck.DLA_override == false)
                {
                    gv.Load.rTruckImpactFactor = (float)Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_3_8_4_5_2(oCulvertData.Truck.AxleCount, DoubleExtensionMethods.FT_M(gv.Fill.rDesignFillDepth));
                    rImpactFactor = (float)gv.Load.rTruckImpactFactor + 1.0F;
                }
                else
                {
                    // The override is a percentage: DLA_specify = 25 gives 1 + 25 / 100 = 1.25,
                    // and that same 1.25 goes to both gv factors.
                    rImpactFactor = 1 + (float)oCulvertData.Truck.DLA_specify / 100F;
                    gv.Load.rTruckImpactFactor = rImpactFactor;
                    gv.Load.rTandemImpactFactor = rImpactFactor;
                }
            }
            // Main truck pass at the design fill depth using same-lane combination. Afterwards the
            // engine holds the governing positions and envelopes that the following blocks read,
            // and TruckMPF is set through the out parameter.
            oMovingAnalysis.MovingLoadAnalysisCulvert(CulvertInputs, AnalysisModel, oCulvertData, this, oCulvertData.Truck, (float)gv.Fill.rDesignFillDepth, rImpactFactor,
                rLaneSepForDefl, rTruckEff, oCulvertData.TrafficDirection, iNoconnections, iNoBoxes, iNoJoints, WallJointNodes, MemberLocations, LoadCombinationMethod.SameLane,
                ref oCulvertData.OverlappingAxles, ref Results, out TruckMPF);
#pragma warning restore CS0618 // Type or member is obsolete
            // Distribution widths and traffic direction are copied to fields now, because the
            // later passes reset the engine and overwrite them.
            rDesignDistWidth = oMovingAnalysis.m_rDistWidth;
            rDesignDistWidthNeg = oMovingAnalysis.m_rDistWidthNeg;
            eTrafficDirection = oCulvertData.TrafficDirection;

            // i_DictEntry is the next free slot of oMoveTruckReults. iFirstTruckEntry is
            // reassigned after each envelope entry, so after the four blocks it holds 3 (the
            // negative shear slot); the deflection slot never changes it.
            int i_DictEntry = 0; int iFirstTruckEntry = -1;
            oMovTruck = new CMovingTruck();
            oMovTruck.Name = oCulvertData.Truck.Name;
            // Governing position for positive moment. Each following block repeats the same steps
            // for one envelope: copy the engine's truck, push it and its loads onto the four
            // display lists, then fill one MovingTruckResults slot.
            oMovTruck.Copy(oMovingAnalysis.m_oTruckPosMom);
            oTruckPositions.Add(oMovTruck);
            oBotSlabDistLoads.Add(oMovingAnalysis.m_rBotSlabLoadPosMom);
            // Moment envelopes are divided by 12, both in the display lists and in the dictionary
            // slot; shear envelopes are stored as the engine returns them.
            oMaxLoad.Add(oMovingAnalysis.m_rMaxPosCulvertMom / 12);
            oCorrMaxLoad.Add(oMovingAnalysis.m_rMaxPosCulvertMomCorr);

            //Add to the dictionary
            ResultsLibrary.MovingTruckResults oMovTruckData = new ResultsLibrary.MovingTruckResults();
            oMovTruckData.Truck = oMovTruck;
            oMovTruckData.BotSlabDistLoad = oMovingAnalysis.m_rBotSlabLoadPosMom;
            oMovTruckData.MaxLoad = oMovingAnalysis.m_rMaxPosCulvertMom / 12;
            oMovTruckData.CorrMaxLoad = oMovingAnalysis.m_rMaxPosCulvertMomCorr;
            oMoveTruckReults[i_DictEntry] = oMovTruckData;
            iFirstTruckEntry = i_DictEntry;
            i_DictEntry += 1;

            // Second slot: the governing position for negative moment.
            oMovTruck = new CMovingTruck();
            oMovTruck.Name = oCulvertData.Truck.Name;
            oMovTruck.Copy(oMovingAnalysis.m_oTruckNegMom);
            oTruckPositions.Add(oMovTruck);
            oBotSlabDistLoads.Add(oMovingAnalysis.m_rBotSlabLoadNegMom);
            oMaxLoad.Add(oMovingAnalysis.m_rMaxNegCulvertMom / 12);
            oCorrMaxLoad.Add(oMovingAnalysis.m_rMaxNegCulvertMomCorr);

            //Add to the dictionary
            ResultsLibrary.MovingTruckResults oMovTruckData2 = new ResultsLibrary.MovingTruckResults();
            // At or above 1000000, the slot keeps the truck but stores zero loads. The display
            // lists above already received the raw values.
            if (oMovingAnalysis.m_rMaxNegCulvertMom < 1000000)
            { //Do not add the unrealistic value when a truck does not fit.
                oMovTruckData2.Truck = oMovTruck;
                oMovTruckData2.BotSlabDistLoad = oMovingAnalysis.m_rBotSlabLoadNegMom;
                oMovTruckData2.MaxLoad = oMovingAnalysis.m_rMaxNegCulvertMom / 12;
                oMovTruckData2.CorrMaxLoad = oMovingAnalysis.m_rMaxNegCulvertMomCorr;
            }
            else
            {
                oMovTruckData2.Truck = oMovTruck;
                oMovTruckData2.BotSlabDistLoad = 0;
                oMovTruckData2.MaxLoad = 0;
                oMovTruckData2.CorrMaxLoad = 0;
            }
            oMoveTruckReults[i_DictEntry] = oMovTruckData2;
            iFirstTruckEntry = i_DictEntry;
            i_DictEntry += 1;

            // Positive shear position and envelope, not divided by 12.
            oMovTruck = new CMovingTruck();
            oMovTruck.Name = oCulvertData.Truck.Name;
            oMovTruck.Copy(oMovingAnalysis.m_oTruckPosShr);
            oTruckPositions.Add(oMovTruck);
            oBotSlabDistLoads.Add(oMovingAnalysis.m_rBotSlabLoadPosShr);
            oMaxLoad.Add(oMovingAnalysis.m_rMaxPosCulvertShr);
            oCorrMaxLoad.Add(oMovingAnalysis.m_rMaxPosCulvertShrCorr);

            //Add to the dictionary
            ResultsLibrary.MovingTruckResults oMovTruckData3 = new ResultsLibrary.MovingTruckResults();
            oMovTruckData3.Truck = oMovTruck;
            oMovTruckData3.BotSlabDistLoad = oMovingAnalysis.m_rBotSlabLoadPosShr;
            oMovTruckData3.MaxLoad = oMovingAnalysis.m_rMaxPosCulvertShr;
            oMovTruckData3.CorrMaxLoad = oMovingAnalysis.m_rMaxPosCulvertShrCorr;
            oMoveTruckReults[i_DictEntry] = oMovTruckData3;
            iFirstTruckEntry = i_DictEntry;
            i_DictEntry += 1;

            // Negative shear, the last slot that iFirstTruckEntry points to.
            oMovTruck = new CMovingTruck();
            oMovTruck.Name = oCulvertData.Truck.Name;
            oMovTruck.Copy(oMovingAnalysis.m_oTruckNegShr);
            oTruckPositions.Add(oMovTruck);
            oBotSlabDistLoads.Add(oMovingAnalysis.m_rBotSlabLoadNegShr);
            oMaxLoad.Add(oMovingAnalysis.m_rMaxNegCulvertShr);
            oCorrMaxLoad.Add(oMovingAnalysis.m_rMaxNegCulvertShrCorr);

            //Add to the dictionary
            ResultsLibrary.MovingTruckResults oMovTruckData4 = new ResultsLibrary.MovingTruckResults();
            oMovTruckData4.Truck = oMovTruck;
            oMovTruckData4.BotSlabDistLoad = oMovingAnalysis.m_rBotSlabLoadNegShr;
            oMovTruckData4.MaxLoad = oMovingAnalysis.m_rMaxNegCulvertShr;
            oMovTruckData4.CorrMaxLoad = oMovingAnalysis.m_rMaxNegCulvertShrCorr;
            oMoveTruckReults[i_DictEntry] = oMovTruckData4;
            iFirstTruckEntry = i_DictEntry;
            i_DictEntry += 1;

            // The deflection slot exists only when the deflection check is on. It stores
            // MaxDeflection instead of loads, and 99.99 is pushed onto both load lists so the four
            // display lists keep equal lengths.
            if (gv.Analysis.bDeflectionCheckReqd)
            {
                oMovTruck = new CMovingTruck();
                oMovTruck.Name = oCulvertData.Truck.Name;
                oMovTruck.Copy(oMovingAnalysis.m_oTruckMaxDefl);
                oTruckPositions.Add(oMovTruck);
                oBotSlabDistLoads.Add(oMovingAnalysis.m_rBotSlabLoadMaxDefl);
                // Truck deflection is kept in a field for later use.
                rMaxTruckDefl = oMovingAnalysis.m_rMaxDeflCulvert;
                oMaxLoad.Add(99.99F);
                oCorrMaxLoad.Add(99.99F);

                //Add to the dictionary
                ResultsLibrary.MovingTruckResults oMovTruckData5 = new ResultsLibrary.MovingTruckResults();
                oMovTruckData5.Truck = oMovTruck;
                oMovTruckData5.BotSlabDistLoad = oMovingAnalysis.m_rBotSlabLoadMaxDefl;
                oMovTruckData5.MaxDeflection = oMovingAnalysis.m_rMaxDeflCulvert;
                oMoveTruckReults[i_DictEntry] = oMovTruckData5;
                //Do not assign this as a truck stored.
                i_DictEntry += 1;
            }
            // Registers the slot-3 truck under this truck name and fill depth. false marks it as
            // the truck; the tandem pass passes true.
            if (iFirstTruckEntry > -1) Results.AddNewDictionaryEntry(oCulvertData.Truck.Name, oCulvertData.FillDepth, oMoveTruckReults[iFirstTruckEntry].Truck, false);
            // When a tandem is included, the array is registered later, after the tandem slots are
            // filled, so one entry holds both vehicles.
            if (oCulvertData.Truck.IncludeTandem == false) Results.AddNewDictionaryEntry(oCulvertData.Truck.Name, oCulvertData.FillDepth, oMoveTruckReults);

            //Save the Truck Results used in the global variables
            for (iNMem = 1; iNMem <= gv.AnalysisModel.iTotMembers; iNMem++)
            {
                // Only members accepted by ValidCurrentMember for this box count and design type
                // are written; other slots keep their earlier values.
                if (ValidCurrentMember(iNMem, oCulvertData.NumberOfBoxes, oCulvertData.CulvertDesignType))
                {
                    for (j = 1; j <= 11; j++)
                    {
                        // Eleven points per member go into a block of 12 in the flat arrays.
                        // Member 3, point 11 maps to 10 + 24 = 34, and index 35 of that block is
                        // not written here.
                        int iCur = j - 1 + (iNMem - 1) * 12;
                        gv.Results.rMllposUnfTruckTenth[iCur] = oMovingAnalysis.m_rMPosCulvert[iNMem - 1, j - 1] / 12;
                        gv.Results.rMllnegUnfTruckTenth[iCur] = oMovingAnalysis.m_rMNegCulvert[iNMem - 1, j - 1] / 12;
                        gv.Results.rVllposUnfTruckTenth[iCur] = oMovingAnalysis.m_rVPosCulvert[iNMem - 1, j - 1];
                        gv.Results.rVllnegUnfTruckTenth[iCur] = oMovingAnalysis.m_rVNegCulvert[iNMem - 1, j - 1];
                        // Axial values are swapped and negated: the positive array takes the
                        // negated negative envelope, and the negative array takes the negated
                        // positive envelope.
                        gv.Results.rPllposUnfTruckTenth[iCur] = -oMovingAnalysis.m_rPNegCulvert[iNMem - 1, j - 1];
                        gv.Results.rPllnegUnfTruckTenth[iCur] = -oMovingAnalysis.m_rPPosCulvert[iNMem - 1, j - 1];
                        // The D arrays start as exact copies of the unfactored arrays, and the
                        // zero-fill rerun updates both together.
                        gv.Results.rMllposUnfTruckTenthD[iCur] = gv.Results.rMllposUnfTruckTenth[iCur];
                        gv.Results.rMllnegUnfTruckTenthD[iCur] = gv.Results.rMllnegUnfTruckTenth[iCur];
                        gv.Results.rVllposUnfTruckTenthD[iCur] = gv.Results.rVllposUnfTruckTenth[iCur];
                        gv.Results.rVllnegUnfTruckTenthD[iCur] = gv.Results.rVllnegUnfTruckTenth[iCur];
                        gv.Results.rPllposUnfTruckTenthD[iCur] = gv.Results.rPllposUnfTruckTenth[iCur];
                        gv.Results.rPllnegUnfTruckTenthD[iCur] = gv.Results.rPllnegUnfTruckTenth[iCur];
                    }
                    // Only member 2 supplies the deflection result, read from its entry in
                    // m_rDeflCulvert.
                    if (iNMem == 2 && gv.Analysis.bDeflectionCheckReqd)
                    {
                        gv.Results.rMaxDeflection = oMovingAnalysis.m_rDeflCulvert[iNMem - 1];
                    }
                }
            }
            //Add Live Load Ground REactions
            Results.AddMaxLLGroundReaction(ReactionForces.ForceTypes.LL_Truck, oCulvertData, BottomOfWallNodes, gv.Results.rVllposUnfTruckTenth, gv.Results.rVllnegUnfTruckTenth, gv.Results.rPllposUnfTruckTenth, gv.Results.rPllnegUnfTruckTenth);

            // Keeps the truck multiplier so it can be restored after the zero-fill rerun.
            rOriginalImpactFactor = rImpactFactor;

            //Add an analysis where the fill depth kept between 0 and 1.9999 below the pavement
            if ((double)gv.Fill.rDesignFillDepth >= 2.0 && oCulvertData.IsSpecificationLRFD())
            {
                // Zero-fill rerun, run only for LRFD with a fill of 2.0 or more. The global fill
                // depth is 0 for the duration of the pass and is restored afterwards, so anything
                // reading gv.Fill during the pass sees 0.
                rSaveFillDepth = gv.Fill.rDesignFillDepth;
                gv.Fill.rDesignFillDepth = ((double)0);
                // Only LRFD 2013 or later recomputes the multiplier for zero fill; older LRFD
                // reruns with the value already in rImpactFactor.
                if (oCulvertData.IsSpecificationLRFD_2013orLater()) ImpactFactor(oCulvertData);
                oMovingAnalysis.ResetData();
#pragma warning disable CS0618 // Type or member is obsolete
                // Same arguments as the main pass, except the fill depth and possibly the impact
                // factor.
                oMovingAnalysis.MovingLoadAnalysisCulvert(CulvertInputs, AnalysisModel, oCulvertData, this, oCulvertData.Truck, (float)gv.Fill.rDesignFillDepth, rImpactFactor, rLaneSepForDefl, rTruckEff,
                    oCulvertData.TrafficDirection, iNoconnections, iNoBoxes, iNoJoints, WallJointNodes, MemberLocations, LoadCombinationMethod.SameLane,
                    ref oCulvertData.OverlappingAxles, ref Results, out TruckMPF);
#pragma warning restore CS0618 // Type or member is obsolete
                // Merge rule: a point takes the rerun value only when its magnitude is smaller
                // than the stored one. Example: with a stored 40, a rerun value of 30 or -30
                // replaces it, but 45 leaves 40. The matching D entry follows each replacement.
                for (iNMem = 1; iNMem <= gv.AnalysisModel.iTotMembers; iNMem++)
                {
                    if (ValidCurrentMember(iNMem, oCulvertData.NumberOfBoxes, oCulvertData.CulvertDesignType))
                    {
                        for (j = 1; j <= 11; j++)
                        {
                            int iCur = j - 1 + (iNMem - 1) * 12;
                            // Uses the same division by 12 as the first pass, so both sides of the
                            // comparison are on one scale.
                            if (Math.Abs(oMovingAnalysis.m_rMPosCulvert[iNMem - 1, j - 1] / 12) < Math.Abs(gv.Results.rMllposUnfTruckTenth[iCur]))
                            { gv.Results.rMllposUnfTruckTenth[iCur] = oMovingAnalysis.m_rMPosCulvert[iNMem - 1, j - 1] / 12; gv.Results.rMllposUnfTruckTenthD[iCur] = gv.Results.rMllposUnfTruckTenth[iCur]; }
                            if (Math.Abs(oMovingAnalysis.m_rMNegCulvert[iNMem - 1, j - 1] / 12) < Math.Abs(gv.Results.rMllnegUnfTruckTenth[iCur]))
                            { gv.Results.rMllnegUnfTruckTenth[iCur] = oMovingAnalysis.m_rMNegCulvert[iNMem - 1, j - 1] / 12; gv.Results.rMllnegUnfTruckTenthD[iCur] = gv.Results.rMllnegUnfTruckTenth[iCur]; }
                            if (Math.Abs(oMovingAnalysis.m_rVPosCulvert[iNMem - 1, j - 1]) < Math.Abs(gv.Results.rVllposUnfTruckTenth[iCur]))
                            { gv.Results.rVllposUnfTruckTenth[iCur] = oMovingAnalysis.m_rVPosCulvert[iNMem - 1, j - 1]; gv.Results.rVllposUnfTruckTenthD[iCur] = gv.Results.rVllposUnfTruckTenth[iCur]; }
                            if (Math.Abs(oMovingAnalysis.m_rVNegCulvert[iNMem - 1, j - 1]) < Math.Abs(gv.Results.rVllnegUnfTruckTenth[iCur]))
                            { gv.Results.rVllnegUnfTruckTenth[iCur] = oMovingAnalysis.m_rVNegCulvert[iNMem - 1, j - 1]; gv.Results.rVllnegUnfTruckTenthD[iCur] = gv.Results.rVllnegUnfTruckTenth[iCur]; }
                            // Axial comparisons use the same swapped, negated values as the first
                            // pass.
                            if (Math.Abs(-oMovingAnalysis.m_rPNegCulvert[iNMem - 1, j - 1]) < Math.Abs(gv.Results.rPllposUnfTruckTenth[iCur]))
                            { gv.Results.rPllposUnfTruckTenth[iCur] = -oMovingAnalysis.m_rPNegCulvert[iNMem - 1, j - 1]; gv.Results.rPllposUnfTruckTenthD[iCur] = gv.Results.rPllposUnfTruckTenth[iCur]; }
                            if (Math.Abs(-oMovingAnalysis.m_rPPosCulvert[iNMem - 1, j - 1]) < Math.Abs(gv.Results.rPllnegUnfTruckTenth[iCur]))
                            { gv.Results.rPllnegUnfTruckTenth[iCur] = -oMovingAnalysis.m_rPPosCulvert[iNMem - 1, j - 1]; gv.Results.rPllnegUnfTruckTenthD[iCur] = gv.Results.rPllnegUnfTruckTenth[iCur]; }
                        }
                        if (iNMem == 2 && gv.Analysis.bDeflectionCheckReqd)
                        {
                            // Deflection follows the same smaller-magnitude rule.
                            if (Math.Abs(oMovingAnalysis.m_rDeflCulvert[iNMem - 1]) < Math.Abs(gv.Results.rMaxDeflection))
                                gv.Results.rMaxDeflection = oMovingAnalysis.m_rDeflCulvert[iNMem - 1];
                        }
                    }
                }
                // Ground reactions are sent again with the merged arrays, after the earlier call
                // that used the first-pass arrays.
                Results.AddMaxLLGroundReaction(ReactionForces.ForceTypes.LL_Truck, oCulvertData, BottomOfWallNodes, gv.Results.rVllposUnfTruckTenth, gv.Results.rVllnegUnfTruckTenth, gv.Results.rPllposUnfTruckTenth, gv.Results.rPllnegUnfTruckTenth);

                // Fill depth and multiplier are restored before the tandem pass so it starts from
                // the design values.
                gv.Fill.rDesignFillDepth = rSaveFillDepth;
                rImpactFactor = rOriginalImpactFactor;
                // Removes the last display truck, plus one more for perpendicular traffic. This
                // relies on the rerun having appended that many entries to oDisplayTrucks.
                oDisplayTrucks.RemoveAt(oDisplayTrucks.Count - 1);
                if (oCulvertData.TrafficDirection == TrafficDirectionTypes.Perpendicular) oDisplayTrucks.RemoveAt(oDisplayTrucks.Count - 1);
            }

            // Tandem pass: a two-axle vehicle built from the tandem weights, with the first axle
            // at distance 0 and the second at TandemAxleSpacing.
            if (oCulvertData.Truck.IncludeTandem)
            {
                // Empties oTruck so it holds only the tandem axles added next.
                oTruck.ClearAxles();
                AXLE oAxle = new AXLE();
                oAxle.rAxleWeight = oCulvertData.Truck.TandemAxle1;
                oAxle.rAxleDistanceAdj = 0.0F;
                oTruck.AddAxle(oAxle);
                oAxle.rAxleWeight = oCulvertData.Truck.TandemAxle2;
                oAxle.rAxleDistanceAdj = oCulvertData.Truck.TandemAxleSpacing;
                oTruck.AddAxle(oAxle);
                // CHBDC without an override gets the tandem's own multiplier from its axle count;
                // with an override, the truck's multiplier is reused. rLaneSepForDefl is
                // recomputed with the same formula as before.
                if (oCulvertData.IsSpecificationCHBDC() && oCulvertData.Truck.DLA_override == false)
                {
                    gv.Load.rTandemImpactFactor = (float)Renledex.DesignCodes.CHBDC_CSA_S6_06.Clause_3_8_4_5_2(oTruck.AxleCount, DoubleExtensionMethods.FT_M(gv.Fill.rDesignFillDepth));
                    rImpactFactor = (float)gv.Load.rTandemImpactFactor + 1.0F;
                    rLaneSepForDefl = rTruckWidthForDefl - oCulvertData.Truck.GageWidth;
                }
                // Tandem slots continue right after the truck slots, starting at index 4 without
                // the deflection check and 5 with it.
                int i_DictTempEntry = i_DictEntry;
                bool bTandemStored = false;
                // TandemIndex is reset, then set to the first tandem slot whose copied truck has
                // at least one axle; bTandemStored keeps later slots from moving it.
                ResultsLibrary.TandemIndex = -1;
                oMovingAnalysis.ResetData();
#pragma warning disable CS0618 // Type or member is obsolete
                // Runs the engine with the tandem oTruck instead of the project truck; TandemMPF
                // receives the out value.
                oMovingAnalysis.MovingLoadAnalysisCulvert(CulvertInputs, AnalysisModel, oCulvertData, this, oTruck, (float)gv.Fill.rDesignFillDepth, rImpactFactor, rLaneSepForDefl, rTruckEff,
                    oCulvertData.TrafficDirection, iNoconnections, iNoBoxes, iNoJoints, WallJointNodes, MemberLocations, LoadCombinationMethod.SameLane,
                    ref oCulvertData.OverlappingAxles, ref Results, out TandemMPF);
#pragma warning restore CS0618 // Type or member is obsolete
                i_DictEntry = i_DictTempEntry;

                iFirstTruckEntry = -1;
                oMovTruck = new CMovingTruck();
                oMovTruck.Name = oCulvertData.Truck.Name;
                oMovTruck.Copy(oMovingAnalysis.m_oTruckPosMom);
                oTruckPositions.Add(oMovTruck);
                oBotSlabDistLoads.Add(oMovingAnalysis.m_rBotSlabLoadPosMom);
                oMaxLoad.Add(oMovingAnalysis.m_rMaxPosCulvertMom / 12);
                oCorrMaxLoad.Add(oMovingAnalysis.m_rMaxPosCulvertMomCorr);

                //Add to the dictionary
                oMovTruckData = new ResultsLibrary.MovingTruckResults();
                oMovTruckData.Truck = oMovTruck;
                oMovTruckData.BotSlabDistLoad = oMovingAnalysis.m_rBotSlabLoadPosMom;
                oMovTruckData.MaxLoad = oMovingAnalysis.m_rMaxPosCulvertMom / 12;
                oMovTruckData.CorrMaxLoad = oMovingAnalysis.m_rMaxPosCulvertMomCorr;
                oMoveTruckReults[i_DictEntry] = oMovTruckData;
                // Example: without the deflection check, if the positive moment copy has axles,
                // TandemIndex becomes 4.
                if (oMovTruck.AxleCount > 0 && bTandemStored == false) { ResultsLibrary.TandemIndex = i_DictEntry; bTandemStored = true; }
                iFirstTruckEntry = i_DictEntry;
                i_DictEntry += 1;

                oMovTruck = new CMovingTruck();
                oMovTruck.Name = oCulvertData.Truck.Name;
                oMovTruck.Copy(oMovingAnalysis.m_oTruckNegMom);
                oTruckPositions.Add(oMovTruck);
                oBotSlabDistLoads.Add(oMovingAnalysis.m_rBotSlabLoadNegMom);
                oMaxLoad.Add(oMovingAnalysis.m_rMaxNegCulvertMom / 12);
                oCorrMaxLoad.Add(oMovingAnalysis.m_rMaxNegCulvertMomCorr);

                //Add to the dictionary
                oMovTruckData2 = new ResultsLibrary.MovingTruckResults();
                // Same size check as for the truck: values at or above 1000000 give a slot with
                // zero loads.
                if (oMovingAnalysis.m_rMaxNegCulvertMom < 1000000)
                { //Do not add the unrealistic value when a truck does not fit.
                    oMovTruckData2.Truck = oMovTruck;
                    oMovTruckData2.BotSlabDistLoad = oMovingAnalysis.m_rBotSlabLoadNegMom;
                    oMovTruckData2.MaxLoad = oMovingAnalysis.m_rMaxNegCulvertMom / 12;
                    oMovTruckData2.CorrMaxLoad = oMovingAnalysis.m_rMaxNegCulvertMomCorr;
                }
                else
                { //Wheel did not fit. Add the results in as blank
                    oMovTruckData2.Truck = oMovTruck;
                    oMovTruckData2.BotSlabDistLoad = 0.0F;
                    oMovTruckData2.MaxLoad = 0.0F;
                    oMovTruckData2.CorrMaxLoad = 0.0F;
                }
                oMoveTruckReults[i_DictEntry] = oMovTruckData2;
                if (oMovTruck.AxleCount > 0 && bTandemStored == false) { ResultsLibrary.TandemIndex = i_DictEntry; bTandemStored = true; }
                iFirstTruckEntry = i_DictEntry;
                i_DictEntry += 1;

                oMovTruck = new CMovingTruck();
                oMovTruck.Name = oCulvertData.Truck.Name;
                oMovTruck.Copy(oMovingAnalysis.m_oTruckPosShr);
                oTruckPositions.Add(oMovTruck);
                oBotSlabDistLoads.Add(oMovingAnalysis.m_rBotSlabLoadPosShr);
                oMaxLoad.Add(oMovingAnalysis.m_rMaxPosCulvertShr);
                oCorrMaxLoad.Add(oMovingAnalysis.m_rMaxPosCulvertShrCorr);

                //Add to the dictionary
                oMovTruckData3 = new ResultsLibrary.MovingTruckResults();
                oMovTruckData3.Truck = oMovTruck;
                oMovTruckData3.BotSlabDistLoad = oMovingAnalysis.m_rBotSlabLoadPosShr;
                oMovTruckData3.MaxLoad = oMovingAnalysis.m_rMaxPosCulvertShr;
                oMovTruckData3.CorrMaxLoad = oMovingAnalysis.m_rMaxPosCulvertShrCorr;
                oMoveTruckReults[i_DictEntry] = oMovTruckData3;
                if (oMovTruck.AxleCount > 0 && bTandemStored == false) { ResultsLibrary.TandemIndex = i_DictEntry; bTandemStored = true; }
                iFirstTruckEntry = i_DictEntry;
                i_DictEntry += 1;

                oMovTruck = new CMovingTruck();
                oMovTruck.Name = oCulvertData.Truck.Name;
                oMovTruck.Copy(oMovingAnalysis.m_oTruckNegShr);
                oTruckPositions.Add(oMovTruck);
                oBotSlabDistLoads.Add(oMovingAnalysis.m_rBotSlabLoadNegShr);
                oMaxLoad.Add(oMovingAnalysis.m_rMaxNegCulvertShr);
                oCorrMaxLoad.Add(oMovingAnalysis.m_rMaxNegCulvertShrCorr);

                //Add to the dictionary
                oMovTruckData4 = new ResultsLibrary.MovingTruckResults();
                oMovTruckData4.Truck = oMovTruck;
                oMovTruckData4.BotSlabDistLoad = oMovingAnalysis.m_rBotSlabLoadNegShr;
                oMovTruckData4.MaxLoad = oMovingAnalysis.m_rMaxNegCulvertShr;
                oMovTruckData4.CorrMaxLoad = oMovingAnalysis.m_rMaxNegCulvertShrCorr;
                oMoveTruckReults[i_DictEntry] = oMovTruckData4;
                if (oMovTruck.AxleCount > 0 && bTandemStored == false) { ResultsLibrary.TandemIndex = i_DictEntry; bTandemStored = true; }
                iFirstTruckEntry = i_DictEntry;
                i_DictEntry += 1;

                // Tandem deflection goes to rMaxTandemDefl; this slot never sets TandemIndex.
                if (gv.Analysis.bDeflectionCheckReqd)
                {
                    oMovTruck = new CMovingTruck();
                    oMovTruck.Name = oCulvertData.Truck.Name;
                    oMovTruck.Copy(oMovingAnalysis.m_oTruckMaxDefl);
                    oTruckPositions.Add(oMovTruck);
                    oBotSlabDistLoads.Add(oMovingAnalysis.m_rBotSlabLoadMaxDefl);
                    rMaxTandemDefl = oMovingAnalysis.m_rMaxDeflCulvert;
                    oMaxLoad.Add(99.99F);
                    oCorrMaxLoad.Add(99.99F);

                    //Add to the dictionary
                    ResultsLibrary.MovingTruckResults oMovTruckData5 = new ResultsLibrary.MovingTruckResults();
                    oMovTruckData5.Truck = oMovTruck;
                    oMovTruckData5.BotSlabDistLoad = oMovingAnalysis.m_rBotSlabLoadMaxDefl;
                    oMovTruckData5.MaxDeflection = oMovingAnalysis.m_rMaxDeflCulvert;
                    oMoveTruckReults[i_DictEntry] = oMovTruckData5;
                    //Do not assign this as a truck stored.
                    i_DictEntry += 1;
                }
                // Registered with true for the tandem; the whole array, truck and tandem slots
                // together, is then registered once.
                if (iFirstTruckEntry > -1) Results.AddNewDictionaryEntry(oCulvertData.Truck.Name, oCulvertData.FillDepth, oMoveTruckReults[iFirstTruckEntry].Truck, true);
                Results.AddNewDictionaryEntry(oCulvertData.Truck.Name, oCulvertData.FillDepth, oMoveTruckReults);

                #region MemberResultValues
                //Save the Truck Results used in the global variables
                for (iNMem = 1; iNMem <= gv.AnalysisModel.iTotMembers; iNMem++)
                {
                    // Copies the tandem envelopes into the tandem arrays, using the same index
                    // layout and axial sign swap as the truck copy.
                    if (ValidCurrentMember(iNMem, oCulvertData.NumberOfBoxes, oCulvertData.CulvertDesignType))
                    {
                        for (j = 1; j <= 11; j++)
                        {
                            int iCur = j - 1 + (iNMem - 1) * 12;
                            gv.Results.rMllposUnfTandemTenth[iCur] = oMovingAnalysis.m_rMPosCulvert[iNMem - 1, j - 1] / 12;
                            gv.Results.rMllnegUnfTandemTenth[iCur] = oMovingAnalysis.m_rMNegCulvert[iNMem - 1, j - 1] / 12;
                            gv.Results.rVllposUnfTandemTenth[iCur] = oMovingAnalysis.m_rVPosCulvert[iNMem - 1, j - 1];
                            gv.Results.rVllnegUnfTandemTenth[iCur] = oMovingAnalysis.m_rVNegCulvert[iNMem - 1, j - 1];
                            gv.Results.rPllposUnfTandemTenth[iCur] = -oMovingAnalysis.m_rPNegCulvert[iNMem - 1, j - 1];
                            gv.Results.rPllnegUnfTandemTenth[iCur] = -oMovingAnalysis.m_rPPosCulvert[iNMem - 1, j - 1];
                            gv.Results.rMllposUnfTandemTenthD[iCur] = gv.Results.rMllposUnfTandemTenth[iCur];
                            gv.Results.rMllnegUnfTandemTenthD[iCur] = gv.Results.rMllnegUnfTandemTenth[iCur];
                            gv.Results.rVllposUnfTandemTenthD[iCur] = gv.Results.rVllposUnfTandemTenth[iCur];
                            gv.Results.rVllnegUnfTandemTenthD[iCur] = gv.Results.rVllnegUnfTandemTenth[iCur];
                            gv.Results.rPllposUnfTandemTenthD[iCur] = gv.Results.rPllposUnfTandemTenth[iCur];
                            gv.Results.rPllnegUnfTandemTenthD[iCur] = gv.Results.rPllnegUnfTandemTenth[iCur];
                        }
                        // Tandem deflection is kept only for single-box culverts, regardless of
                        // the deflection check flag. It is the larger of member 2's value and
                        // whatever rMaxTandemDeflection already held.
                        if (iNMem == 2 && oCulvertData.NumberOfBoxes == 1)
                        {
                            gv.Results.rMaxTandemDeflection = Math.Max(oMovingAnalysis.m_rDeflCulvert[iNMem - 1], gv.Results.rMaxTandemDeflection);
                        }
                    }
                }
                #endregion
                //Add Live Load Ground REactions
                Results.AddMaxLLGroundReaction(ReactionForces.ForceTypes.LL_Tandem, oCulvertData, BottomOfWallNodes, gv.Results.rVllposUnfTandemTenth, gv.Results.rVllnegUnfTandemTenth, gv.Results.rPllposUnfTandemTenth, gv.Results.rPllnegUnfTandemTenth);

                // Captures the current multiplier; for CHBDC without an override this is now the
                // tandem value, and that is what gets restored after the rerun.
                rOriginalImpactFactor = rImpactFactor;

                //v2.0J8 Add an analysis where the fill depth kept between 0 and 1.9999 below the pavement
                if ((double)gv.Fill.rDesignFillDepth >= 2.0 && oCulvertData.IsSpecificationLRFD())
                {
                    // Same zero-fill rerun and smaller-magnitude merge as for the truck, applied
                    // to the tandem arrays.
                    rSaveFillDepth = gv.Fill.rDesignFillDepth;
                    gv.Fill.rDesignFillDepth = ((double)0);
                    // Only LRFD 2013 or later recomputes the impact factor for the
                    // tandem rerun.
                    if (oCulvertData.IsSpecificationLRFD_2013orLater()) ImpactFactor(oCulvertData); //Just in case the impact factor would have changed
                    oMovingAnalysis.ResetData();
#pragma warning disable CS0618 // Type or member is obsolete
                    oMovingAnalysis.MovingLoadAnalysisCulvert(CulvertInputs, AnalysisModel, oCulvertData, this, oTruck, (float)gv.Fill.rDesignFillDepth, rImpactFactor, rLaneSepForDefl, rTruckEff, oCulvertData.TrafficDirection,
                        iNoconnections, iNoBoxes, iNoJoints, WallJointNodes, MemberLocations, LoadCombinationMethod.SameLane,
                        ref oCulvertData.OverlappingAxles, ref Results, out TandemMPF);
#pragma warning restore CS0618 // Type or member is obsolete
                    for (iNMem = 1; iNMem <= gv.AnalysisModel.iTotMembers; iNMem++)
                    {
                        if (ValidCurrentMember(iNMem, oCulvertData.NumberOfBoxes, oCulvertData.CulvertDesignType))
                        {
                            for (j = 1; j <= 11; j++)
                            {
                                int iCur = j - 1 + (iNMem - 1) * 12;
                                if (Math.Abs(oMovingAnalysis.m_rMPosCulvert[iNMem - 1, j - 1] / 12) < Math.Abs(gv.Results.rMllposUnfTandemTenth[iCur]))
                                { gv.Results.rMllposUnfTandemTenth[iCur] = oMovingAnalysis.m_rMPosCulvert[iNMem - 1, j - 1] / 12; gv.Results.rMllposUnfTandemTenthD[iCur] = gv.Results.rMllposUnfTandemTenth[iCur]; }
                                if (Math.Abs(oMovingAnalysis.m_rMNegCulvert[iNMem - 1, j - 1] / 12) < Math.Abs(gv.Results.rMllnegUnfTandemTenth[iCur]))
                                { gv.Results.rMllnegUnfTandemTenth[iCur] = oMovingAnalysis.m_rMNegCulvert[iNMem - 1, j - 1] / 12; gv.Results.rMllnegUnfTandemTenthD[iCur] = gv.Results.rMllnegUnfTandemTenth[iCur]; }
                                if (Math.Abs(oMovingAnalysis.m_rVPosCulvert[iNMem - 1, j - 1]) < Math.Abs(gv.Results.rVllposUnfTandemTenth[iCur]))
                                { gv.Results.rVllposUnfTandemTenth[iCur] = oMovingAnalysis.m_rVPosCulvert[iNMem - 1, j - 1]; gv.Results.rVllposUnfTandemTenthD[iCur] = gv.Results.rVllposUnfTandemTenth[iCur]; }
                                if (Math.Abs(oMovingAnalysis.m_rVNegCulvert[iNMem - 1, j - 1]) < Math.Abs(gv.Results.rVllnegUnfTandemTenth[iCur]))
                                { gv.Results.rVllnegUnfTandemTenth[iCur] = oMovingAnalysis.m_rVNegCulvert[iNMem - 1, j - 1]; gv.Results.rVllnegUnfTandemTenthD[iCur] = gv.Results.rVllnegUnfTandemTenth[iCur]; }
                                if (Math.Abs(-oMovingAnalysis.m_rPNegCulvert[iNMem - 1, j - 1]) < Math.Abs(gv.Results.rPllposUnfTandemTenth[iCur]))
                                { gv.Results.rPllposUnfTandemTenth[iCur] = -oMovingAnalysis.m_rPNegCulvert[iNMem - 1, j - 1]; gv.Results.rPllposUnfTandemTenthD[iCur] = gv.Results.rPllposUnfTandemTenth[iCur]; }
                                if (Math.Abs(-oMovingAnalysis.m_rPPosCulvert[iNMem - 1, j - 1]) < Math.Abs(gv.Results.rPllnegUnfTandemTenth[iCur]))
                                { gv.Results.rPllnegUnfTandemTenth[iCur] = -oMovingAnalysis.m_rPPosCulvert[iNMem - 1, j - 1]; gv.Results.rPllnegUnfTandemTenthD[iCur] = gv.Results.rPllnegUnfTandemTenth[iCur]; }
                            }
                            // The tandem deflection merge is limited to single-box culverts, as in
                            // the first tandem pass.
                            if (iNMem == 2 && oCulvertData.NumberOfBoxes == 1)
                            {
                                if (Math.Abs(oMovingAnalysis.m_rDeflCulvert[iNMem - 1]) < Math.Abs(gv.Results.rMaxTandemDeflection))
                                    gv.Results.rMaxTandemDeflection = oMovingAnalysis.m_rDeflCulvert[iNMem - 1];
                            }
                        }
                    }
                    //Add Live Load Ground REactions
                    Results.AddMaxLLGroundReaction(ReactionForces.ForceTypes.LL_Tandem, oCulvertData, BottomOfWallNodes, gv.Results.rVllposUnfTandemTenth, gv.Results.rVllnegUnfTandemTenth, gv.Results.rPllposUnfTandemTenth, gv.Results.rPllnegUnfTandemTenth);

                    // Restoring here leaves rImpactFactor at the tandem value when the method
                    // ends, for CHBDC without an override.
                    gv.Fill.rDesignFillDepth = rSaveFillDepth;
                    rImpactFactor = rOriginalImpactFactor;  //Might get changed in new Analysis
                    // Same display trimming as after the truck rerun.
                    oDisplayTrucks.RemoveAt(oDisplayTrucks.Count - 1);
                    if (oCulvertData.TrafficDirection == TrafficDirectionTypes.Perpendicular) oDisplayTrucks.RemoveAt(oDisplayTrucks.Count - 1);
                }
            }

            // The lane pass uses its own engine method, with the width and lane separation
            // prepared above and no impact factor argument.
            if (oCulvertData.IncludeLaneLoad)
            {
                oMovingAnalysis.ResetData();
#pragma warning disable CS0618 // Type or member is obsolete
                oMovingAnalysis.LaneLoadAnalysisCulvert(CulvertInputs, AnalysisModel, oCulvertData, this, oCulvertData.Truck, rTruckEff, (float)gv.Fill.rDesignFillDepth,
                    rTruckWidthForDefl, rLaneSepForDefl, oCulvertData.TrafficDirection, iNoconnections, iNoBoxes, iNoJoints, MemberLocations);
#pragma warning restore CS0618 // Type or member is obsolete
                // Lane distribution width and applied lane load are copied to fields before the
                // engine is read further.
                rDesignDistWidthLane = oMovingAnalysis.m_rDistWidthLane;
                rDesignLaneLoad = oMovingAnalysis.m_rAppliedLaneLoad;

                // Lane envelopes go into the lane arrays with the same layout and axial sign
                // handling as the vehicle passes.
                for (iNMem = 1; iNMem <= gv.AnalysisModel.iTotMembers; iNMem++)
                {
                    if (ValidCurrentMember(iNMem, oCulvertData.NumberOfBoxes, oCulvertData.CulvertDesignType))
                    {
                        for (j = 1; j <= 11; j++)
                        {
                            int iCur = j - 1 + (iNMem - 1) * 12;
                            gv.Results.rMllposUnfLaneTenth[iCur] = oMovingAnalysis.m_rMPosCulvert[iNMem - 1, j - 1] / 12;
                            gv.Results.rMllnegUnfLaneTenth[iCur] = oMovingAnalysis.m_rMNegCulvert[iNMem - 1, j - 1] / 12;
                            gv.Results.rVllposUnfLaneTenth[iCur] = oMovingAnalysis.m_rVPosCulvert[iNMem - 1, j - 1];
                            gv.Results.rVllnegUnfLaneTenth[iCur] = oMovingAnalysis.m_rVNegCulvert[iNMem - 1, j - 1];
                            gv.Results.rPllposUnfLaneTenth[iCur] = -oMovingAnalysis.m_rPNegCulvert[iNMem - 1, j - 1];
                            gv.Results.rPllnegUnfLaneTenth[iCur] = -oMovingAnalysis.m_rPPosCulvert[iNMem - 1, j - 1];
                            gv.Results.rMllposUnfLaneTenthD[iCur] = gv.Results.rMllposUnfLaneTenth[iCur];
                            gv.Results.rMllnegUnfLaneTenthD[iCur] = gv.Results.rMllnegUnfLaneTenth[iCur];
                            gv.Results.rVllposUnfLaneTenthD[iCur] = gv.Results.rVllposUnfLaneTenth[iCur];
                            gv.Results.rVllnegUnfLaneTenthD[iCur] = gv.Results.rVllnegUnfLaneTenth[iCur];
                            gv.Results.rPllposUnfLaneTenthD[iCur] = gv.Results.rPllposUnfLaneTenth[iCur];
                            gv.Results.rPllnegUnfLaneTenthD[iCur] = gv.Results.rPllnegUnfLaneTenth[iCur];
                        }
                        // For a single-box culvert, lane deflection is the larger magnitude of
                        // entries 1 and 0 of m_rDeflCulvert, so it is never negative.
                        if (iNMem == 2 && oCulvertData.NumberOfBoxes == 1)
                        {
                            gv.Results.rMaxLaneDeflection = Math.Max(Math.Abs(oMovingAnalysis.m_rDeflCulvert[iNMem - 1]), Math.Abs(oMovingAnalysis.m_rDeflCulvert[iNMem - 2]));
                        }
                    }
                }
            }
            //Add Live Load Ground Reactions
            Results.AddMaxLLGroundReaction(ReactionForces.ForceTypes.LL_Lane, oCulvertData, BottomOfWallNodes, gv.Results.rVllposUnfLaneTenth, gv.Results.rVllnegUnfLaneTenth, gv.Results.rPllposUnfLaneTenth, gv.Results.rPllnegUnfLaneTenth);
            //#Update 5.0.0: Sum results considering truck + Lane or Tandem + Lane
            if (oCulvertData.Truck.VehicleComboOption == VehicleComboOptions.TruckPlusLaneORTandemPlusLane)
            {
                // Truck-plus-lane or tandem-plus-lane: each point first takes the governing
                // vehicle, then adds the lane value. Example: truck 30, tandem 35 and lane 10 give
                // 45; on the negative side, truck -20, tandem -25 and lane -8 give -33.
                for (iNMem = 1; iNMem <= gv.AnalysisModel.iTotMembers; iNMem++)
                {
                    if (ValidCurrentMember(iNMem, oCulvertData.NumberOfBoxes, oCulvertData.CulvertDesignType))
                    {
                        for (j = 1; j <= 11; j++)
                        {
                            int iCur = j - 1 + (iNMem - 1) * 12;
                            //Post: After the two truck analyses we have to figure out the governing results over each section.
                            if (oCulvertData.Truck.IncludeTandem)
                            {
                                // Positive arrays take the larger value and negative arrays the
                                // smaller, so each keeps the more extreme value of its own sign.
                                gv.Results.rMllposUnfTenth[iCur] = Math.Max(gv.Results.rMllposUnfTruckTenth[iCur], gv.Results.rMllposUnfTandemTenth[iCur]);
                                gv.Results.rMllnegUnfTenth[iCur] = Math.Min(gv.Results.rMllnegUnfTruckTenth[iCur], gv.Results.rMllnegUnfTandemTenth[iCur]);
                                gv.Results.rVllposUnfTenth[iCur] = Math.Max(gv.Results.rVllposUnfTruckTenth[iCur], gv.Results.rVllposUnfTandemTenth[iCur]);
                                gv.Results.rVllnegUnfTenth[iCur] = Math.Min(gv.Results.rVllnegUnfTruckTenth[iCur], gv.Results.rVllnegUnfTandemTenth[iCur]);
                                gv.Results.rPllposUnfTenth[iCur] = Math.Max(gv.Results.rPllposUnfTruckTenth[iCur], gv.Results.rPllposUnfTandemTenth[iCur]);
                                gv.Results.rPllnegUnfTenth[iCur] = Math.Min(gv.Results.rPllnegUnfTruckTenth[iCur], gv.Results.rPllnegUnfTandemTenth[iCur]);
                            }
                            else
                            {
                                // Without a tandem, the truck arrays are used unchanged.
                                gv.Results.rMllposUnfTenth[iCur] = gv.Results.rMllposUnfTruckTenth[iCur];
                                gv.Results.rMllnegUnfTenth[iCur] = gv.Results.rMllnegUnfTruckTenth[iCur];
                                gv.Results.rVllposUnfTenth[iCur] = gv.Results.rVllposUnfTruckTenth[iCur];
                                gv.Results.rVllnegUnfTenth[iCur] = gv.Results.rVllnegUnfTruckTenth[iCur];
                                gv.Results.rPllposUnfTenth[iCur] = gv.Results.rPllposUnfTruckTenth[iCur];
                                gv.Results.rPllnegUnfTenth[iCur] = gv.Results.rPllnegUnfTruckTenth[iCur];
                            }
                            //Add the lane loads to the truck load results
                            gv.Results.rMllposUnfTenth[iCur] += gv.Results.rMllposUnfLaneTenth[iCur];
                            gv.Results.rMllnegUnfTenth[iCur] += gv.Results.rMllnegUnfLaneTenth[iCur];
                            gv.Results.rVllposUnfTenth[iCur] += gv.Results.rVllposUnfLaneTenth[iCur];
                            gv.Results.rVllnegUnfTenth[iCur] += gv.Results.rVllnegUnfLaneTenth[iCur];
                            gv.Results.rPllposUnfTenth[iCur] += gv.Results.rPllposUnfLaneTenth[iCur];
                            gv.Results.rPllnegUnfTenth[iCur] += gv.Results.rPllnegUnfLaneTenth[iCur];
                        }
                        // The tandem may raise the deflection first; then a quarter of it plus the
                        // lane deflection is compared. Example: 0.4 with lane 0.2 gives 0.25 × 0.4
                        // + 0.2 = 0.3, so 0.4 stays; lane 0.35 gives 0.45, which governs.
                        if (iNMem == 2 && gv.Analysis.bDeflectionCheckReqd) 
                        {
                            if (oCulvertData.Truck.IncludeTandem) gv.Results.rMaxDeflection = Math.Max(gv.Results.rMaxDeflection, gv.Results.rMaxTandemDeflection);
                            gv.Results.rMaxDeflection = Math.Max(gv.Results.rMaxDeflection, gv.Results.rMaxDeflection * 0.25 + gv.Results.rMaxLaneDeflection);
                        }
                    }
                }
            }
            else
            {
                // Here the lane result is not added but enveloped with the vehicle: a vehicle
                // value of 35 and a lane value of 40 give 40. Without a lane load, the vehicle
                // values stand.
                for (iNMem = 1; iNMem <= gv.AnalysisModel.iTotMembers; iNMem++)
                {
                    if (ValidCurrentMember(iNMem, oCulvertData.NumberOfBoxes, oCulvertData.CulvertDesignType))
                    {
                        for (j = 1; j <= 11; j++)
                        {
                            int iCur = j - 1 + (iNMem - 1) * 12;
                            //Post: After the two truck analyses we have to figure out the governing results over each section.
                            if (oCulvertData.Truck.IncludeTandem)
                            {
                                gv.Results.rMllposUnfTenth[iCur] = Math.Max(gv.Results.rMllposUnfTruckTenth[iCur], gv.Results.rMllposUnfTandemTenth[iCur]);
                                gv.Results.rMllnegUnfTenth[iCur] = Math.Min(gv.Results.rMllnegUnfTruckTenth[iCur], gv.Results.rMllnegUnfTandemTenth[iCur]);
                                gv.Results.rVllposUnfTenth[iCur] = Math.Max(gv.Results.rVllposUnfTruckTenth[iCur], gv.Results.rVllposUnfTandemTenth[iCur]);
                                gv.Results.rVllnegUnfTenth[iCur] = Math.Min(gv.Results.rVllnegUnfTruckTenth[iCur], gv.Results.rVllnegUnfTandemTenth[iCur]);
                                gv.Results.rPllposUnfTenth[iCur] = Math.Max(gv.Results.rPllposUnfTruckTenth[iCur], gv.Results.rPllposUnfTandemTenth[iCur]);
                                gv.Results.rPllnegUnfTenth[iCur] = Math.Min(gv.Results.rPllnegUnfTruckTenth[iCur], gv.Results.rPllnegUnfTandemTenth[iCur]);
                            }
                            else
                            {
                                gv.Results.rMllposUnfTenth[iCur] = gv.Results.rMllposUnfTruckTenth[iCur];
                                gv.Results.rMllnegUnfTenth[iCur] = gv.Results.rMllnegUnfTruckTenth[iCur];
                                gv.Results.rVllposUnfTenth[iCur] = gv.Results.rVllposUnfTruckTenth[iCur];
                                gv.Results.rVllnegUnfTenth[iCur] = gv.Results.rVllnegUnfTruckTenth[iCur];
                                gv.Results.rPllposUnfTenth[iCur] = gv.Results.rPllposUnfTruckTenth[iCur];
                                gv.Results.rPllnegUnfTenth[iCur] = gv.Results.rPllnegUnfTruckTenth[iCur];
                            }
                            // Lane values are mixed in only when the lane pass ran in this call.
                            if (oCulvertData.IncludeLaneLoad)
                            {
                                gv.Results.rMllposUnfTenth[iCur] = Math.Max(gv.Results.rMllposUnfTenth[iCur], gv.Results.rMllposUnfLaneTenth[iCur]);
                                gv.Results.rMllnegUnfTenth[iCur] = Math.Min(gv.Results.rMllnegUnfTenth[iCur], gv.Results.rMllnegUnfLaneTenth[iCur]);
                                gv.Results.rVllposUnfTenth[iCur] = Math.Max(gv.Results.rVllposUnfTenth[iCur], gv.Results.rVllposUnfLaneTenth[iCur]);
                                gv.Results.rVllnegUnfTenth[iCur] = Math.Min(gv.Results.rVllnegUnfTenth[iCur], gv.Results.rVllnegUnfLaneTenth[iCur]);
                                // These index expressions equal iCur.
                                gv.Results.rPllposUnfTenth[iCur] = Math.Max(gv.Results.rPllposUnfTenth[iCur], gv.Results.rPllposUnfLaneTenth[((iNMem - 1) * 12) + j - 1]);
                                gv.Results.rPllnegUnfTenth[((iNMem - 1) * 12) + j - 1] = Math.Min(gv.Results.rPllnegUnfTenth[((iNMem - 1) * 12) + j - 1], gv.Results.rPllnegUnfLaneTenth[((iNMem - 1) * 12) + j - 1]);
                            }
                        }
                        if (iNMem == 2 && gv.Analysis.bDeflectionCheckReqd) 
                        {
                            // Deflection is the largest of the truck, tandem and lane values, with
                            // no quarter factor.
                            if (oCulvertData.Truck.IncludeTandem) gv.Results.rMaxDeflection = Math.Max(gv.Results.rMaxDeflection, gv.Results.rMaxTandemDeflection);
                            gv.Results.rMaxDeflection = Math.Max(gv.Results.rMaxDeflection, gv.Results.rMaxLaneDeflection);
                        }
                    }
                }
            }
            #endregion
            // Ground reactions are combined according to the vehicle combination option, after
            // each vehicle set was added above.
            Results.SumMaxLLGroundReaction(oCulvertData.Truck.VehicleComboOption, oCulvertData, BottomOfWallNodes);
            //Add Memory
            ResultsLibrary.LL_AnalysisResultsValue oLL_AnalysisResults = new ResultsLibrary.LL_AnalysisResultsValue();
            // Snapshot of the truck, lane, tandem and combined arrays, registered under the truck
            // name and fill depth.
            oLL_AnalysisResults.rMllposUnfTruckTenth = gv.Results.rMllposUnfTruckTenth;
            oLL_AnalysisResults.rMllnegUnfTruckTenth = gv.Results.rMllnegUnfTruckTenth;
            oLL_AnalysisResults.rVllposUnfTruckTenth = gv.Results.rVllposUnfTruckTenth;
            oLL_AnalysisResults.rVllnegUnfTruckTenth = gv.Results.rVllnegUnfTruckTenth;
            oLL_AnalysisResults.rPllposUnfTruckTenth = gv.Results.rPllposUnfTruckTenth;
            oLL_AnalysisResults.rPllnegUnfTruckTenth = gv.Results.rPllnegUnfTruckTenth;
            oLL_AnalysisResults.rMllposUnfTruckTenthD = gv.Results.rMllposUnfTruckTenthD;
            oLL_AnalysisResults.rMllnegUnfTruckTenthD = gv.Results.rMllnegUnfTruckTenthD;
            oLL_AnalysisResults.rVllposUnfTruckTenthD = gv.Results.rVllposUnfTruckTenthD;
            oLL_AnalysisResults.rVllnegUnfTruckTenthD = gv.Results.rVllnegUnfTruckTenthD;
            oLL_AnalysisResults.rPllposUnfTruckTenthD = gv.Results.rPllposUnfTruckTenthD;
            oLL_AnalysisResults.rPllnegUnfTruckTenthD = gv.Results.rPllnegUnfTruckTenthD;
            oLL_AnalysisResults.rMllposUnfLaneTenth = gv.Results.rMllposUnfLaneTenth;
            oLL_AnalysisResults.rMllnegUnfLaneTenth = gv.Results.rMllnegUnfLaneTenth;
            oLL_AnalysisResults.rVllposUnfLaneTenth = gv.Results.rVllposUnfLaneTenth;
            oLL_AnalysisResults.rVllnegUnfLaneTenth = gv.Results.rVllnegUnfLaneTenth;
            oLL_AnalysisResults.rPllposUnfLaneTenth = gv.Results.rPllposUnfLaneTenth;
            oLL_AnalysisResults.rPllnegUnfLaneTenth = gv.Results.rPllnegUnfLaneTenth;
            oLL_AnalysisResults.rMllposUnfLaneTenthD = gv.Results.rMllposUnfLaneTenthD;
            oLL_AnalysisResults.rMllnegUnfLaneTenthD = gv.Results.rMllnegUnfLaneTenthD;
            oLL_AnalysisResults.rVllposUnfLaneTenthD = gv.Results.rVllposUnfLaneTenthD;
            oLL_AnalysisResults.rVllnegUnfLaneTenthD = gv.Results.rVllnegUnfLaneTenthD;
            oLL_AnalysisResults.rPllposUnfLaneTenthD = gv.Results.rPllposUnfLaneTenthD;
            oLL_AnalysisResults.rPllnegUnfLaneTenthD = gv.Results.rPllnegUnfLaneTenthD;
            oLL_AnalysisResults.rMllposUnfTandemTenth = gv.Results.rMllposUnfTandemTenth;
            oLL_AnalysisResults.rMllnegUnfTandemTenth = gv.Results.rMllnegUnfTandemTenth;
            oLL_AnalysisResults.rVllposUnfTandemTenth = gv.Results.rVllposUnfTandemTenth;
            oLL_AnalysisResults.rVllnegUnfTandemTenth = gv.Results.rVllnegUnfTandemTenth;
            oLL_AnalysisResults.rPllposUnfTandemTenth = gv.Results.rPllposUnfTandemTenth;
            oLL_AnalysisResults.rPllnegUnfTandemTenth = gv.Results.rPllnegUnfTandemTenth;
            oLL_AnalysisResults.rMllposUnfTandemTenthD = gv.Results.rMllposUnfTandemTenthD;
            oLL_AnalysisResults.rMllnegUnfTandemTenthD = gv.Results.rMllnegUnfTandemTenthD;
            oLL_AnalysisResults.rVllposUnfTandemTenthD = gv.Results.rVllposUnfTandemTenthD;
            oLL_AnalysisResults.rVllnegUnfTandemTenthD = gv.Results.rVllnegUnfTandemTenthD;
            oLL_AnalysisResults.rPllposUnfTandemTenthD = gv.Results.rPllposUnfTandemTenthD;
            oLL_AnalysisResults.rPllnegUnfTandemTenthD = gv.Results.rPllnegUnfTandemTenthD;
            oLL_AnalysisResults.rMllposUnfTenth = gv.Results.rMllposUnfTenth;
            oLL_AnalysisResults.rMllnegUnfTenth = gv.Results.rMllnegUnfTenth;
            oLL_AnalysisResults.rVllposUnfTenth = gv.Results.rVllposUnfTenth;
            oLL_AnalysisResults.rVllnegUnfTenth = gv.Results.rVllnegUnfTenth;
            oLL_AnalysisResults.rPllposUnfTenth = gv.Results.rPllposUnfTenth;
            oLL_AnalysisResults.rPllnegUnfTenth = gv.Results.rPllnegUnfTenth;
            // Registered last, so the snapshot includes the combined arrays computed above.
            Results.AddNewDictionaryEntry(oCulvertData.Truck.Name, oCulvertData.FillDepth, oLL_AnalysisResults);
        }
    }
}

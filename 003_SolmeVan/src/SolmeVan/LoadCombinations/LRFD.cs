/*
 * Turns unfactored member results into load-combination envelopes for box culverts. The results
 * are moment, axial and shear values held in the arrays of gv.Results. SumServiceLoadCombos walks
 * every valid member and each of its 11 live-load slots. For each slot it runs the three service
 * combinations, and under load factor design it then runs the strength, optional min/min, seismic
 * and vertical-box combinations. Every combination writes its signed totals into the shared
 * working arrays (fmomp/fmomn, fpldp/fpldn, fshrp/fshrn) at the 11-per-member index. It then folds
 * them into running envelopes at the 12-per-member index: the SLD arrays for service and the LFD
 * arrays for load factor. The first service combination and the first load factor combination
 * reset those envelopes when gv.Analysis.iResetStorage is 1 or less, so the call order inside each
 * slot must be kept.
 */
using System;
using System.Linq;
using SolmeVan;
using SolmeVan.Culvert_Loads;
using Evvivex;

namespace SolmeVan.LoadCombinations
{
    /// <summary>
    /// Stateless helper class; every method reads and writes the arrays reached through the
    /// GlobalVariables instance passed by ref, so all results live in gv and in the ResultsLibrary
    /// dictionaries.
    /// </summary>
    public static class LRFD
    {
        /// <summary>
        /// Entry point for both design methods: service envelopes are always built, and the load
        /// factor envelopes are built in the same pass only when DesignMethod is LoadFactor. On
        /// return, the f* working arrays hold the last combination evaluated for each slot, not an
        /// envelope.
        /// </summary>
        public static void SumServiceLoadCombos(CulvertProject oCulvertData, ref GlobalVariables gv, ref ResultsLibrary Results)
        {
            #region COMBINE SERVICE LOADING

            // Members are numbered from 1, which is why every index below subtracts 1 before
            // scaling by the block size.
            for (int iCurrMem = 1; iCurrMem <= gv.AnalysisModel.iTotMembers; iCurrMem++)
            {
                // Members rejected for the current box count and design type are skipped, so their
                // slots in every array keep whatever values they held before.
                if (CCulvertAnalysis.ValidCurrentMember(iCurrMem, oCulvertData.NumberOfBoxes, oCulvertData.CulvertDesignType))
                {
                    //Sum load combinations for each live load case
                    //  though the analysis is elastic, the results are all stored in Unfact arrays
                    //      these arrays are listed below
                    //      rMdlUnfTenth - DC
                    //      rMdwUnfTenth - DW
                    //      rMspUnfTenth - EH
                    //      rMevUnfTenth - EV
                    //      rMlsUnfTenth - LS
                    //      rMwpUnfTenth - WA
                    //      rMgwUnfTenth - GW
                    //      rMllposUnfTenth - LL+
                    //      rMllnegUnfTenth - LL-
                    //      rMawUnfTenth - AW

                    for (int L = 0; L < 11; L++)
                    {
                        // Two layouts share the same slot number L: index11 addresses blocks of 11
                        // per member, index12 blocks of 12. For member 3 and L = 4 that gives
                        // index11 = 4 + 2*11 = 26 and index12 = 4 + 2*12 = 28. Because L stops at
                        // 10, the twelfth slot of each 12-block is never touched by this loop.
                        int index11 = L + (iCurrMem - 1) * 11;
                        int index12 = L + (iCurrMem - 1) * 12;

                        // Order matters: combination 1 may reset the SLD envelope, and 2 and 3
                        // only compare against it. The load factor pass that follows overwrites
                        // the same f* working values, so anything reading the service totals must
                        // do so before it runs.
                        ServiceLoadCombination_1(ref gv, index11, index12, oCulvertData.DesignMethod);
                        ServiceLoadCombination_2(ref gv, index11, index12, oCulvertData.DesignMethod);
                        ServiceLoadCombination_3(ref gv, index11, index12, oCulvertData.DesignMethod);

                        //  For load factor design combination final limit state loads
                        if (oCulvertData.DesignMethod == DesignMethodTypes.LoadFactor)
                            SumLoadFactorCombos(oCulvertData, ref gv, L, iCurrMem, ref Results);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Service combination with DC, EV, DW, water (wp) and live load, where only the EH (sp)
        /// component is scaled by gv.Fill.rSoilPressRatio and every other term has factor 1.
        /// Positive and negative totals differ only in using LL+ or LL- from the 12-slot live-load
        /// arrays. For example, with DC 10, EV 5, EH 8, ratio 0.5 and LL+ 3 (other terms 0), the
        /// positive moment is 10 + 5 + 4 + 3 = 22.
        /// </summary>
        private static void ServiceLoadCombination_1(ref GlobalVariables gv, int index11, int index12, DesignMethodTypes method)
        {
            //  this is a service limit state
            //  have to apply the environmental factor to only the soil component
            //  load combination with 1.00LL+IM limit state used for flexture, construction of stirrups for shear
            gv.Results.fmomp[index11] = gv.Results.rMdlUnfTenth[index11]
                + gv.Results.rMevUnfTenth[index11]
                + gv.Results.rMdwUnfTenth[index11]
                + gv.Fill.rSoilPressRatio * gv.Results.rMspUnfTenth[index11]
                + gv.Results.rMwpUnfTenth[index11]
                + gv.Results.rMllposUnfTenth[index12];
            // The axial total mirrors the moment formula term for term, using the rP arrays, so
            // fpldp is the thrust that goes with fmomp.
            gv.Results.fpldp[index11] = gv.Results.rPdlUnfTenth[index11]
                + gv.Results.rPevUnfTenth[index11]
                + gv.Results.rPdwUnfTenth[index11]
                + gv.Fill.rSoilPressRatio * gv.Results.rPspUnfTenth[index11]
                + gv.Results.rPwpUnfTenth[index11]
                + gv.Results.rPllposUnfTenth[index12];

            //  service design method
            if (method == DesignMethodTypes.LoadFactor)
            {
                // The x* arrays are written only under LoadFactor. Combinations 2 and 3 write them
                // again, so after all three have run they hold the values of combination 3.
                gv.Results.xmomp[index11] = gv.Results.fmomp[index11];
                gv.Results.xpldp[index11] = gv.Results.fpldp[index11];
            }

            // Same sum as the positive moment with LL- in place of LL+, so a negative live-load
            // moment pulls this total down.
            gv.Results.fmomn[index11] = gv.Results.rMdlUnfTenth[index11]
                + gv.Results.rMevUnfTenth[index11]
                + gv.Results.rMdwUnfTenth[index11]
                + gv.Fill.rSoilPressRatio * gv.Results.rMspUnfTenth[index11]
                + gv.Results.rMwpUnfTenth[index11]
                + gv.Results.rMllnegUnfTenth[index12];
            gv.Results.fpldn[index11] = gv.Results.rPdlUnfTenth[index11]
                + gv.Results.rPevUnfTenth[index11]
                + gv.Results.rPdwUnfTenth[index11]
                + gv.Fill.rSoilPressRatio * gv.Results.rPspUnfTenth[index11]
                + gv.Results.rPwpUnfTenth[index11]
                + gv.Results.rPllnegUnfTenth[index12];
            //  service design method
            if (method == DesignMethodTypes.LoadFactor)
            {
                gv.Results.xmomn[index11] = gv.Results.fmomn[index11];
                gv.Results.xpldn[index11] = gv.Results.fpldn[index11];
            }

            // Shear takes the same six terms as moment and axial, again with only the live-load
            // term switching between positive and negative.
            gv.Results.fshrp[index11] = gv.Results.rVdlUnfTenth[index11]
                + gv.Results.rVevUnfTenth[index11]
                + gv.Results.rVdwUnfTenth[index11]
                + gv.Fill.rSoilPressRatio * gv.Results.rVspUnfTenth[index11]
                + gv.Results.rVwpUnfTenth[index11]
                + gv.Results.rVllposUnfTenth[index12];
            gv.Results.fshrn[index11] = gv.Results.rVdlUnfTenth[index11]
                + gv.Results.rVevUnfTenth[index11]
                + gv.Results.rVdwUnfTenth[index11]
                + gv.Fill.rSoilPressRatio * gv.Results.rVspUnfTenth[index11]
                + gv.Results.rVwpUnfTenth[index11]
                + gv.Results.rVllnegUnfTenth[index12];
            //  next is done for flexural resistance during service limit state, not final limit state
            gv.Results.faldmp[index11] = gv.Results.fmomp[index11];
            // faldmp and faldmn keep the service moments of whichever service combination ran last
            // for this slot.
            gv.Results.faldmn[index11] = gv.Results.fmomn[index11];

            // A reset value of 1 or less seeds the SLD envelope straight from this combination,
            // discarding values from earlier calls. Larger values keep accumulating the maximum
            // and minimum across calls.
            if (gv.Analysis.iResetStorage <= 1)
            {
                gv.Results.rMposSLDTenth[index12] = gv.Results.fmomp[index11];
                gv.Results.rMnegSLDTenth[index12] = gv.Results.fmomn[index11];
                gv.Results.rPposSLDTenth[index12] = gv.Results.fpldp[index11];
                gv.Results.rPnegSLDTenth[index12] = gv.Results.fpldn[index11];
                gv.Results.rVposSLDTenth[index12] = gv.Results.fshrp[index11];
                gv.Results.rVnegSLDTenth[index12] = gv.Results.fshrn[index11];
            }
            else
            {
                // Moments use <= and >=, so an equal total still replaces the stored one and
                // brings its own axial value with it. Axial is stored only alongside the moment
                // that controls, never enveloped on its own.
                if (gv.Results.rMposSLDTenth[index12] <= gv.Results.fmomp[index11])
                {
                    gv.Results.rMposSLDTenth[index12] = gv.Results.fmomp[index11];
                    gv.Results.rPposSLDTenth[index12] = gv.Results.fpldp[index11];
                }
                if (gv.Results.rMnegSLDTenth[index12] >= gv.Results.fmomn[index11])
                {
                    gv.Results.rMnegSLDTenth[index12] = gv.Results.fmomn[index11];
                    gv.Results.rPnegSLDTenth[index12] = gv.Results.fpldn[index11];
                }
                // Shear envelopes use strict comparisons and carry no paired value; a tie leaves
                // the earlier entry in place.
                if (gv.Results.rVposSLDTenth[index12] < gv.Results.fshrp[index11])
                    gv.Results.rVposSLDTenth[index12] = gv.Results.fshrp[index11];
                if (gv.Results.rVnegSLDTenth[index12] > gv.Results.fshrn[index11])
                    gv.Results.rVnegSLDTenth[index12] = gv.Results.fshrn[index11];
            }
        }

        /// <summary>
        /// Service combination with full EH (sp), lateral surcharge (ls) and groundwater (gw) and
        /// no live load or water term. The positive and negative totals are therefore identical
        /// sums.
        /// </summary>
        private static void ServiceLoadCombination_2(ref GlobalVariables gv, int index11, int index12, DesignMethodTypes method)
        {
            //  this is a service limit state
            //  Service limit state load combinations
            gv.Results.fmomp[index11] = gv.Results.rMdlUnfTenth[index11]
                + gv.Results.rMevUnfTenth[index11]
                + gv.Results.rMdwUnfTenth[index11]
                + gv.Results.rMspUnfTenth[index11]
                + gv.Results.rMlsUnfTenth[index11]
                + gv.Results.rMgwUnfTenth[index11];
            // Axial uses the same six terms as the moment above.
            gv.Results.fpldp[index11] = gv.Results.rPdlUnfTenth[index11]
                + gv.Results.rPevUnfTenth[index11]
                + gv.Results.rPdwUnfTenth[index11]
                + gv.Results.rPspUnfTenth[index11]
                + gv.Results.rPlsUnfTenth[index11]
                + gv.Results.rPgwUnfTenth[index11];

            //  service design method
            if (method == DesignMethodTypes.LoadFactor)
            {
                gv.Results.xmomp[index11] = gv.Results.fmomp[index11];
                gv.Results.xpldp[index11] = gv.Results.fpldp[index11];
            }

            // Repeats the positive sum exactly, so fmomn equals fmomp here; the combination enters
            // both the positive and the negative envelope with one value.
            gv.Results.fmomn[index11] = gv.Results.rMdlUnfTenth[index11]
                + gv.Results.rMevUnfTenth[index11]
                + gv.Results.rMdwUnfTenth[index11]
                + gv.Results.rMspUnfTenth[index11]
                + gv.Results.rMlsUnfTenth[index11]
                + gv.Results.rMgwUnfTenth[index11];
            gv.Results.fpldn[index11] = gv.Results.rPdlUnfTenth[index11]
                + gv.Results.rPevUnfTenth[index11]
                + gv.Results.rPdwUnfTenth[index11]
                + gv.Results.rPspUnfTenth[index11]
                + gv.Results.rPlsUnfTenth[index11]
                + gv.Results.rPgwUnfTenth[index11];

            //  service design method
            if (method == DesignMethodTypes.LoadFactor)
            {
                gv.Results.xmomn[index11] = gv.Results.fmomn[index11];
                gv.Results.xpldn[index11] = gv.Results.fpldn[index11];
            }

            gv.Results.fshrp[index11] = gv.Results.rVdlUnfTenth[index11]
                + gv.Results.rVevUnfTenth[index11]
                + gv.Results.rVdwUnfTenth[index11]
                + gv.Results.rVspUnfTenth[index11]
                + gv.Results.rVlsUnfTenth[index11]
                + gv.Results.rVgwUnfTenth[index11];
            gv.Results.fshrn[index11] = gv.Results.rVdlUnfTenth[index11]
                + gv.Results.rVevUnfTenth[index11]
                + gv.Results.rVdwUnfTenth[index11]
                + gv.Results.rVspUnfTenth[index11]
                + gv.Results.rVlsUnfTenth[index11]
                + gv.Results.rVgwUnfTenth[index11];

            //  next is done for flexural resistance during service limit state, not final limit state
            gv.Results.faldmp[index11] = gv.Results.fmomp[index11];
            gv.Results.faldmn[index11] = gv.Results.fmomn[index11];

            // There is no reset branch here. This update relies on ServiceLoadCombination_1 having
            // seeded the SLD arrays for this slot earlier in the same pass.
            if (gv.Results.rMposSLDTenth[index12] <= gv.Results.fmomp[index11])
            {
                gv.Results.rMposSLDTenth[index12] = gv.Results.fmomp[index11];
                gv.Results.rPposSLDTenth[index12] = gv.Results.fpldp[index11];
            }
            if (gv.Results.rMnegSLDTenth[index12] >= gv.Results.fmomn[index11])
            {
                gv.Results.rMnegSLDTenth[index12] = gv.Results.fmomn[index11];
                gv.Results.rPnegSLDTenth[index12] = gv.Results.fpldn[index11];
            }
            if (gv.Results.rVposSLDTenth[index12] < gv.Results.fshrp[index11])
                gv.Results.rVposSLDTenth[index12] = gv.Results.fshrp[index11];
            if (gv.Results.rVnegSLDTenth[index12] > gv.Results.fshrn[index11])
                gv.Results.rVnegSLDTenth[index12] = gv.Results.fshrn[index11];
        }

        /// <summary>
        /// Service combination that adds live load to the terms of combination 2: DC, EV, DW, EH,
        /// LS and GW at factor 1, plus LL+ or LL-. Water is not included.
        /// </summary>
        private static void ServiceLoadCombination_3(ref GlobalVariables gv, int index11, int index12, DesignMethodTypes method)
        {
            //  this is a service limit state
            gv.Results.fmomp[index11] = gv.Results.rMdlUnfTenth[index11]
                + gv.Results.rMevUnfTenth[index11]
                + gv.Results.rMdwUnfTenth[index11]
                + gv.Results.rMspUnfTenth[index11]
                + gv.Results.rMlsUnfTenth[index11]
                + gv.Results.rMllposUnfTenth[index12]
                + gv.Results.rMgwUnfTenth[index11];
            gv.Results.fpldp[index11] = gv.Results.rPdlUnfTenth[index11]
                + gv.Results.rPevUnfTenth[index11]
                + gv.Results.rPdwUnfTenth[index11]
                + gv.Results.rPspUnfTenth[index11]
                + gv.Results.rPlsUnfTenth[index11]
                + gv.Results.rPllposUnfTenth[index12]
                + gv.Results.rPgwUnfTenth[index11];

            //  service design method
            if (method == DesignMethodTypes.LoadFactor)
            {
                gv.Results.xmomp[index11] = gv.Results.fmomp[index11];
                gv.Results.xpldp[index11] = gv.Results.fpldp[index11];
            }

            // Only the live-load term differs from the positive sum; all other terms are shared.
            gv.Results.fmomn[index11] = gv.Results.rMdlUnfTenth[index11]
                + gv.Results.rMevUnfTenth[index11]
                + gv.Results.rMdwUnfTenth[index11]
                + gv.Results.rMspUnfTenth[index11]
                + gv.Results.rMlsUnfTenth[index11]
                + gv.Results.rMllnegUnfTenth[index12]
                + gv.Results.rMgwUnfTenth[index11];
            gv.Results.fpldn[index11] = gv.Results.rPdlUnfTenth[index11]
                + gv.Results.rPevUnfTenth[index11]
                + gv.Results.rPdwUnfTenth[index11]
                + gv.Results.rPspUnfTenth[index11]
                + gv.Results.rPlsUnfTenth[index11]
                + gv.Results.rPllnegUnfTenth[index12]
                + gv.Results.rPgwUnfTenth[index11];

            //  service design method
            if (method == DesignMethodTypes.LoadFactor)
            {
                gv.Results.xmomn[index11] = gv.Results.fmomn[index11];
                gv.Results.xpldn[index11] = gv.Results.fpldn[index11];
            }

            gv.Results.fshrp[index11] = gv.Results.rVdlUnfTenth[index11]
                + gv.Results.rVevUnfTenth[index11]
                + gv.Results.rVdwUnfTenth[index11]
                + gv.Results.rVspUnfTenth[index11]
                + gv.Results.rVlsUnfTenth[index11]
                + gv.Results.rVllposUnfTenth[index12]
                + gv.Results.rVgwUnfTenth[index11];
            gv.Results.fshrn[index11] = gv.Results.rVdlUnfTenth[index11]
                + gv.Results.rVevUnfTenth[index11]
                + gv.Results.rVdwUnfTenth[index11]
                + gv.Results.rVspUnfTenth[index11]
                + gv.Results.rVlsUnfTenth[index11]
                + gv.Results.rVllnegUnfTenth[index12]
                + gv.Results.rVgwUnfTenth[index11];

            //  next is done for flexural resistance during service limit state, not final limit state
            gv.Results.faldmp[index11] = gv.Results.fmomp[index11];
            gv.Results.faldmn[index11] = gv.Results.fmomn[index11];

            // Same envelope rules as the other service combinations: ties replace for moments,
            // strict comparison for shears, and no reset in this combination.
            if (gv.Results.rMposSLDTenth[index12] <= gv.Results.fmomp[index11])
            {
                gv.Results.rMposSLDTenth[index12] = gv.Results.fmomp[index11];
                gv.Results.rPposSLDTenth[index12] = gv.Results.fpldp[index11];
            }
            if (gv.Results.rMnegSLDTenth[index12] >= gv.Results.fmomn[index11])
            {
                gv.Results.rMnegSLDTenth[index12] = gv.Results.fmomn[index11];
                gv.Results.rPnegSLDTenth[index12] = gv.Results.fpldn[index11];
            }
            if (gv.Results.rVposSLDTenth[index12] < gv.Results.fshrp[index11])
                gv.Results.rVposSLDTenth[index12] = gv.Results.fshrp[index11];
            if (gv.Results.rVnegSLDTenth[index12] > gv.Results.fshrn[index11])
                gv.Results.rVnegSLDTenth[index12] = gv.Results.fshrn[index11];
        }

        /// <summary>
        /// Runs the load factor combinations for one slot. nn is the live-load slot and iCurrMem is
        /// the 1-based member.
        /// </summary>
        private static void SumLoadFactorCombos(CulvertProject oCulvertData, ref GlobalVariables gv, int nn, int iCurrMem, ref ResultsLibrary Results)
        {       
            //  this is used to increment for each LL case
            int index = nn + (iCurrMem - 1) * 11;
            // Same index arithmetic as in SumServiceLoadCombos, so index equals the caller's
            // index11 for this slot.
            int index12 = nn + (iCurrMem - 1) * 12;

            #region LOAD FACTOR DESIGN - SUM LOAD COMBINATIONS FOR EACH LOAD CASE
            //  this applies to both InAir and Buried computer models

            //  first, the LL Factor is set
            double LLLF;
            // When both nullable Strength flags are set, StrengthI alone decides: true selects
            // rLLI and anything else selects rLLII.
            if (oCulvertData.Truck.StrengthI != null && oCulvertData.Truck.StrengthII != null)
            {
                if (oCulvertData.Truck.StrengthI == true)
                    LLLF = gv.Load.rLLI;
                else
                    LLLF = gv.Load.rLLII;
            }
            else
            {
                // Fallback when either flag is null: Strength_I gives rLLI, Strength_II gives
                // rLLII, and any other LoadFactorType gives rLegal.
                LLLF = (oCulvertData.Truck.LoadFactorType == TruckLoadFactors.Strength_I) ? gv.Load.rLLI :
                        (oCulvertData.Truck.LoadFactorType == TruckLoadFactors.Strength_II) ? gv.Load.rLLII : gv.Load.rLegal;
            }                   

            // Combination 1 must run first because it alone can reset the LFD envelope and
            // dictionary entries; 2 and 3 only compare against what it stored.
            LoadFactorCombination_1(oCulvertData, ref gv, index, index12, LLLF, nn, iCurrMem, ref Results);
            LoadFactorCombination_2(oCulvertData, ref gv, index, index12, LLLF, nn, iCurrMem, ref Results);
            LoadFactorCombination_3(oCulvertData, ref gv, index, index12, LLLF, nn, iCurrMem, ref Results);

            // The min/min combination runs only when the project asks for it, and it uses no
            // live-load factor.
            if (oCulvertData.IncludeMinMinLoadCombination == true)
                LoadFactorCombination_6(oCulvertData, ref gv, index, index12, nn, iCurrMem, ref Results);

            // The seismic combination and the vertical-box combination that follows update the LFD
            // envelope directly. They add no dictionary entries, so an extreme they set is not
            // recorded in Results.
            if(Seismic.NeedToRun(oCulvertData.IncludeSeismic, oCulvertData.ClearSpan))
                LoadFactorCombination_4(oCulvertData, ref gv, index, index12);
            
            //  Added to account for additional number of loads in the Vertical Box design
            if (oCulvertData.CulvertDesignType == CulvertDesignTypes.VerticalBox && oCulvertData.JointTested)
                LoadFactorCombination_5(ref gv, index, index12, ref Results);            

            #endregion
        }

        /// <summary>
        /// Strength combination with maximum gravity factors (case 1A), then an optional
        /// environmental durability scaling of the moments (case 1B). Its results are saved as the
        /// first load factor combination, which may reset the envelope.
        /// </summary>
        private static void LoadFactorCombination_1(CulvertProject oCulvertData, ref GlobalVariables gv, int index, int index12, double LLLF, int nn, int member, ref ResultsLibrary Results)
        {
            //  Strength I Considering Gravity Loads (per LRFD spec)
            //  Strength 1 combination of unfactored load components for EH
            double EParth;
            // The EH factor comes from the earth pressure type. Type 0 scales rEHmax by the soil
            // pressure ratio; for example, a ratio of 0.5 and rEHmax of 1.5 give 0.75. Any other
            // type uses rEHmin.
            if ((int)oCulvertData.EarthPressureType == 0)
                EParth = gv.Fill.rSoilPressRatio * gv.Load.rEHmax;
            else
                EParth = gv.Load.rEHmin;

            // Under the LRFD 5th specification the EH factor is always rEHmin, whatever the earth
            // pressure type.
            if (oCulvertData.IsSpecificationLRFD5th()) EParth = gv.Load.rEHmin;

            //  apply load case 1A
            double DClocal = gv.Results.rMdlUnfTenth[index];
            double DWlocal = gv.Results.rMdwUnfTenth[index];
            double WAlocal = gv.Results.rMwpUnfTenth[index];
            // SMlocal carries the sp (EH) result and is passed as the helper's EH argument, while
            // EHlocal carries the ev (EV) result and fills its EV argument.
            double SMlocal = gv.Results.rMspUnfTenth[index];
            double EHlocal = gv.Results.rMevUnfTenth[index];
            double LLlocalpos = gv.Results.rMllposUnfTenth[index12];
            double LLlocalneg = gv.Results.rMllnegUnfTenth[index12];
            //  apply load modifiers and load factors
            (gv.Results.fmomn[index], gv.Results.fmomp[index]) = MaxVerticalMaxOutwardLimitState(gv,
                DClocal, DWlocal, WAlocal, SMlocal, EHlocal, LLlocalpos, LLlocalneg, LLLF, EParth);

            //  axial loads
            DClocal = gv.Results.rPdlUnfTenth[index];
            // The axial totals reuse the same EParth and LLLF, so moment, axial and shear of one
            // combination share one set of factors.
            DWlocal = gv.Results.rPdwUnfTenth[index];
            WAlocal = gv.Results.rPwpUnfTenth[index];
            SMlocal = gv.Results.rPspUnfTenth[index];
            EHlocal = gv.Results.rPevUnfTenth[index];
            LLlocalpos = gv.Results.rPllposUnfTenth[index12];
            LLlocalneg = gv.Results.rPllnegUnfTenth[index12];
            (gv.Results.fpldn[index], gv.Results.fpldp[index]) = MaxVerticalMaxOutwardLimitState(gv,
                DClocal, DWlocal, WAlocal, SMlocal, EHlocal, LLlocalpos, LLlocalneg, LLLF, EParth);

            //  shear loads
            DClocal = gv.Results.rVdlUnfTenth[index];
            // The shear pair is assigned last, so fshrn and fshrp hold this combination's factored
            // shears when SaveLoadCombinationResults runs.
            DWlocal = gv.Results.rVdwUnfTenth[index];
            WAlocal = gv.Results.rVwpUnfTenth[index];
            SMlocal = gv.Results.rVspUnfTenth[index];
            EHlocal = gv.Results.rVevUnfTenth[index];
            LLlocalpos = gv.Results.rVllposUnfTenth[index12];
            LLlocalneg = gv.Results.rVllnegUnfTenth[index12];
            (gv.Results.fshrn[index], gv.Results.fshrp[index]) = MaxVerticalMaxOutwardLimitState(gv,
                DClocal, DWlocal, WAlocal, SMlocal, EHlocal, LLlocalpos, LLlocalneg, LLLF, EParth);

            //  apply load case 1B
            double[] iarray = new double[3];
            // Both arrays stay as three zeros unless environmental factors apply, so the
            // dictionary entries written on save then carry zeros.
            double[] yarray = new double[3];

            // Case 1B recomputes the combination from absolute component values. That gives a
            // magnitude for the durability analysis without changing the signed totals already
            // stored.
            if (oCulvertData.ACI350_Flexure.ApplyEnvironmentalFactors)
            {
                // Taking Abs of every component makes the recomputed fmomp and fmomn non-negative
                // whenever all modifiers and factors are non-negative. These locals shadow nothing
                // in gv; they feed only the analysis calls below.
                DClocal = System.Math.Abs(gv.Results.rMdlUnfTenth[index]);
                DWlocal = System.Math.Abs(gv.Results.rMdwUnfTenth[index]);
                WAlocal = System.Math.Abs(gv.Results.rMwpUnfTenth[index]);
                EHlocal = System.Math.Abs(gv.Results.rMevUnfTenth[index]);
                SMlocal = System.Math.Abs(gv.Results.rMspUnfTenth[index]);
                LLlocalpos = System.Math.Abs(gv.Results.rMllposUnfTenth[index12]);
                LLlocalneg = System.Math.Abs(gv.Results.rMllnegUnfTenth[index12]);

                (double fmomn, double fmomp) = MaxVerticalMaxOutwardLimitState(gv,
                    DClocal, DWlocal, WAlocal, SMlocal, EHlocal, LLlocalpos, LLlocalneg, LLLF, EParth);

                // Eta is a weighted sum of the absolute components using only load modifiers (LLLF
                // on live load), not the dead-load factors. It is passed with the factored moment,
                // so the analysis receives both an unfactored-style weight and the factored total.
                double Eta = gv.Load.rLoadModMax_nonEarth * (DClocal + DWlocal + WAlocal + LLLF * LLlocalpos)
                            + gv.Load.rLoadModMax_Earth * EHlocal
                            + gv.Load.rLoadModMin_Earth * SMlocal;

                // Only the first element of the returned array rescales the stored signed positive
                // moment; the whole array is kept for the dictionary entry.
                iarray = oCulvertData.ACI350_Flexure.EnvironmentalDuribilityAnalysis(oCulvertData.SteelYield, Eta, fmomp);

                //  Mu = Eta(gama1*DC + gama2*DW + gama3*LL*IM + WA + EH + SM)
                gv.Results.fmomp[index] *= iarray[0];

                // Same weighting as for the positive side but with LL-, so the negative moment's
                // analysis sees its own live-load magnitude.
                Eta = gv.Load.rLoadModMax_nonEarth * (DClocal + DWlocal + WAlocal + LLLF * LLlocalneg)
                            + gv.Load.rLoadModMax_Earth * EHlocal
                            + gv.Load.rLoadModMin_Earth * SMlocal;

                // yarray belongs to the negative moment and is passed as the negative
                // environmental factors on save.
                yarray = oCulvertData.ACI350_Flexure.EnvironmentalDuribilityAnalysis(oCulvertData.SteelYield, Eta, fmomn);

                gv.Results.fmomn[index] *= yarray[0];
            }

            // true marks this as the first load factor combination, which resets the envelope and
            // dictionary entries when iResetStorage is 1 or less.
            SaveLoadCombinationResults(true, ref gv, ref Results, index12, index, oCulvertData.Truck.Name, oCulvertData.FillDepth, nn, member, iarray, yarray);
        }

        /// <summary>
        /// Strength combination with minimum dead loads and maximum inward loads (case IIA), with
        /// no live load. It uses either the AW or the LS result as the lateral surcharge term, then
        /// applies optional environmental scaling (case IIB).
        /// </summary>
        private static void LoadFactorCombination_2(CulvertProject oCulvertData, ref GlobalVariables gv, int index, int index12, double LLLF, int nn, int member, ref ResultsLibrary Results)
        {
            double DClocal, DWlocal, GWlocal, EHlocal, EVlocal, LSlocal;
            double LSlocalM, LSlocalV, LSlocalP;

            // apply load case IIA
            if (oCulvertData.UseDesignAW)
            {
                // UseDesignAW switches the surcharge source for moment, shear and axial together,
                // so all three stay consistent.
                LSlocalM = gv.Results.rMawUnfTenth[index];
                LSlocalV = gv.Results.rVawUnfTenth[index];
                LSlocalP = gv.Results.rPawUnfTenth[index];
            }
            else
            {
                LSlocalM = gv.Results.rMlsUnfTenth[index];
                LSlocalV = gv.Results.rVlsUnfTenth[index];
                LSlocalP = gv.Results.rPlsUnfTenth[index];

            }

            DClocal = gv.Results.rMdlUnfTenth[index];
            DWlocal = gv.Results.rMdwUnfTenth[index];
            GWlocal = gv.Results.rMgwUnfTenth[index];
            EHlocal = gv.Results.rMspUnfTenth[index];   //SM, soil at culvert, for Strength II load factor is 1.0
            EVlocal = gv.Results.rMevUnfTenth[index];
            LSlocal = LSlocalM;

            //  apply load modifiers and load factors
            (gv.Results.fmomn[index], gv.Results.fmomp[index]) = MinVerticalMaxInwardLimitState(gv,
                DClocal, DWlocal, GWlocal, EHlocal, EVlocal, LSlocal, LLLF);

            //  shear loads
            DClocal = gv.Results.rVdlUnfTenth[index];
            // Shears are combined before axials here; both write separate arrays, so the order
            // does not change any result.
            DWlocal = gv.Results.rVdwUnfTenth[index];
            GWlocal = gv.Results.rVgwUnfTenth[index];
            EHlocal = gv.Results.rVspUnfTenth[index];
            EVlocal = gv.Results.rVevUnfTenth[index];
            LSlocal = LSlocalV;
            (gv.Results.fshrn[index], gv.Results.fshrp[index]) = MinVerticalMaxInwardLimitState(gv,
                DClocal, DWlocal, GWlocal, EHlocal, EVlocal, LSlocal, LLLF);

            //  axial loads
            DClocal = gv.Results.rPdlUnfTenth[index];
            DWlocal = gv.Results.rPdwUnfTenth[index];
            GWlocal = gv.Results.rPgwUnfTenth[index];
            EHlocal = gv.Results.rPspUnfTenth[index];
            EVlocal = gv.Results.rPevUnfTenth[index];
            // The helper returns the same value twice, so fpldn equals fpldp and fmomn equals
            // fmomp for this combination.
            LSlocal = LSlocalP;
            (gv.Results.fpldn[index], gv.Results.fpldp[index]) = MinVerticalMaxInwardLimitState(gv,
                DClocal, DWlocal, GWlocal, EHlocal, EVlocal, LSlocal, LLLF);

            //  apply load case IIB
            double[] iarray = new double[3];
            double[] yarray = new double[3];
            // Case IIB mirrors case IA's environmental branch, again using absolute values of each
            // component.
            if (oCulvertData.ACI350_Flexure.ApplyEnvironmentalFactors)
            {
                DClocal = System.Math.Abs(gv.Results.rMdlUnfTenth[index]);
                DWlocal = System.Math.Abs(gv.Results.rMdwUnfTenth[index]);
                GWlocal = System.Math.Abs(gv.Results.rMgwUnfTenth[index]);
                EVlocal = System.Math.Abs(gv.Results.rMevUnfTenth[index]);
                EHlocal = System.Math.Abs(gv.Results.rMspUnfTenth[index]);
                if (oCulvertData.UseDesignAW) LSlocal = System.Math.Abs(gv.Results.rMawUnfTenth[index]);
                else LSlocal = System.Math.Abs(gv.Results.rMlsUnfTenth[index]);

                (double fmomn, double fmomp) = MinVerticalMaxInwardLimitState(gv,
                    DClocal, DWlocal, GWlocal, EHlocal, EVlocal, LSlocal, LLLF);

                // Dead loads take the minimum non-earth modifier and EH the maximum earth
                // modifier. Surcharge and groundwater take the maximum non-earth modifier and EV
                // the minimum earth modifier, matching the factor choices in
                // MinVerticalMaxInwardLimitState.
                double Eta = gv.Load.rLoadModMin_nonEarth * (DClocal + DWlocal)
                    + gv.Load.rLoadModMax_Earth * EHlocal
                    + gv.Load.rLoadModMax_nonEarth * (LSlocal + GWlocal)
                    + gv.Load.rLoadModMin_Earth * EVlocal;

                // Because the helper returns equal values, iarray and yarray come from the same
                // moment and Eta; they differ only if the analysis itself is not deterministic.
                iarray = oCulvertData.ACI350_Flexure.EnvironmentalDuribilityAnalysis(oCulvertData.SteelYield, Eta, fmomp);
                //  Mu = Eta(gama1*DC + gama2*DW + gama3*LL*IM + WA + EH + SM)
                gv.Results.fmomp[index] *= iarray[0];
                yarray = oCulvertData.ACI350_Flexure.EnvironmentalDuribilityAnalysis(oCulvertData.SteelYield, Eta, fmomn);
                gv.Results.fmomn[index] *= yarray[0];
            }

            // Saved with false, so this combination only replaces envelope values it exceeds and
            // never resets them.
            SaveLoadCombinationResults(false, ref gv, ref Results, index12, index, oCulvertData.Truck.Name, oCulvertData.FillDepth, nn, member, iarray, yarray);
        }

        /// <summary>
        /// Strength combination with maximum vertical and maximum inward loads: dead loads,
        /// surcharge (AW or LS), live load, groundwater and earth (case IIIA). Optional
        /// environmental scaling follows (case IIIB).
        /// </summary>
        private static void LoadFactorCombination_3(CulvertProject oCulvertData, ref GlobalVariables gv, int index, int index12, double LLLF, int nn, int member, ref ResultsLibrary Results)
        {
            double DClocal, DWlocal, GWlocal, LLlocalpos, LLlocalneg, EHlocal, EVlocal, LSlocal;
            double LSlocalM, LSlocalV, LSlocalP;
            if (oCulvertData.UseDesignAW)
            {
                LSlocalM = gv.Results.rMawUnfTenth[index];
                LSlocalV = gv.Results.rVawUnfTenth[index];
                LSlocalP = gv.Results.rPawUnfTenth[index];
            }
            else
            {
                LSlocalM = gv.Results.rMlsUnfTenth[index];
                LSlocalV = gv.Results.rVlsUnfTenth[index];
                LSlocalP = gv.Results.rPlsUnfTenth[index];
            }

            // As in combination 2, EHlocal takes the sp result and EVlocal the ev result; the
            // helper's EH and EV arguments follow that pairing.
            DClocal = gv.Results.rMdlUnfTenth[index];
            DWlocal = gv.Results.rMdwUnfTenth[index];
            GWlocal = gv.Results.rMgwUnfTenth[index];
            EHlocal = gv.Results.rMspUnfTenth[index];
            EVlocal = gv.Results.rMevUnfTenth[index];
            LSlocal = LSlocalM;
            // Live load enters through LL+ and LL-, so unlike combination 2 the positive and
            // negative totals differ here.
            LLlocalpos = gv.Results.rMllposUnfTenth[index12];
            LLlocalneg = gv.Results.rMllnegUnfTenth[index12];

            //  apply load case IIIA
            (gv.Results.fmomn[index], gv.Results.fmomp[index]) = MaxVerticalMaxInwardLimitState(gv,
                DClocal, DWlocal, GWlocal, EHlocal, EVlocal, LSlocal, LLlocalpos, LLlocalneg, LLLF);

            //  shear loads
            DClocal = gv.Results.rVdlUnfTenth[index];
            DWlocal = gv.Results.rVdwUnfTenth[index];
            GWlocal = gv.Results.rVgwUnfTenth[index];
            EHlocal = gv.Results.rVspUnfTenth[index];
            EVlocal = gv.Results.rVevUnfTenth[index];
            LSlocal = LSlocalV;
            LLlocalpos = gv.Results.rVllposUnfTenth[index12];
            LLlocalneg = gv.Results.rVllnegUnfTenth[index12];
            (gv.Results.fshrn[index], gv.Results.fshrp[index]) = MaxVerticalMaxInwardLimitState(gv,
                DClocal, DWlocal, GWlocal, EHlocal, EVlocal, LSlocal, LLlocalpos, LLlocalneg, LLLF);

            //  axial loads
            DClocal = gv.Results.rPdlUnfTenth[index];
            DWlocal = gv.Results.rPdwUnfTenth[index];
            GWlocal = gv.Results.rPgwUnfTenth[index];
            EHlocal = gv.Results.rPspUnfTenth[index];
            EVlocal = gv.Results.rPevUnfTenth[index];
            LSlocal = LSlocalP;
            LLlocalpos = gv.Results.rPllposUnfTenth[index12];
            LLlocalneg = gv.Results.rPllnegUnfTenth[index12];
            (gv.Results.fpldn[index], gv.Results.fpldp[index]) = MaxVerticalMaxInwardLimitState(gv,
                DClocal, DWlocal, GWlocal, EHlocal, EVlocal, LSlocal, LLlocalpos, LLlocalneg, LLLF);

            //  apply load case IIIB
            double[] iarray = new double[3];
            double[] yarray = new double[3];
            double Eta;
            // The negative moment is processed before the positive one in this branch. Each uses
            // its own Eta and analysis call, so the order does not affect the results.
            if (oCulvertData.ACI350_Flexure.ApplyEnvironmentalFactors)
            {
                DClocal = System.Math.Abs(gv.Results.rMdlUnfTenth[index]);
                DWlocal = System.Math.Abs(gv.Results.rMdwUnfTenth[index]);
                GWlocal = System.Math.Abs(gv.Results.rMgwUnfTenth[index]);
                if (oCulvertData.UseDesignAW) LSlocal = System.Math.Abs(gv.Results.rMawUnfTenth[index]);
                else LSlocal = System.Math.Abs(gv.Results.rMlsUnfTenth[index]);

                LLlocalpos = System.Math.Abs(gv.Results.rMllposUnfTenth[index12]);
                LLlocalneg = System.Math.Abs(gv.Results.rMllnegUnfTenth[index12]);
                EVlocal = System.Math.Abs(gv.Results.rMevUnfTenth[index]);
                EHlocal = System.Math.Abs(gv.Results.rMspUnfTenth[index]);

                (double fmomn, double fmomp) = MaxVerticalMaxInwardLimitState(gv,
                    DClocal, DWlocal, GWlocal, EHlocal, EVlocal, LSlocal, LLlocalpos, LLlocalneg, LLLF);

                // LLLF scales both surcharge and live load in Eta, the same way
                // MaxVerticalMaxInwardLimitState factors them. Earth terms take the maximum earth
                // modifier.
                Eta = gv.Load.rLoadModMax_nonEarth * (DClocal + DWlocal + LLLF * LSlocal + LLLF * LLlocalneg + GWlocal)
                    + gv.Load.rLoadModMax_Earth * (EVlocal + EHlocal);

                yarray = oCulvertData.ACI350_Flexure.EnvironmentalDuribilityAnalysis(oCulvertData.SteelYield, Eta, fmomn);
                //  Mu = Eta (gama1*DC + gama2*DW + gama3*LL*IM + WA + EH + SM)
                gv.Results.fmomn[index] *= yarray[0];

                // Recomputed with LL+ for the positive moment; every other term matches the
                // negative Eta.
                Eta = gv.Load.rLoadModMax_nonEarth * (DClocal + DWlocal + LLLF * LSlocal + LLLF * LLlocalpos + GWlocal)
                    + gv.Load.rLoadModMax_Earth * (EVlocal + EHlocal);

                iarray = oCulvertData.ACI350_Flexure.EnvironmentalDuribilityAnalysis(oCulvertData.SteelYield, Eta, fmomp);

                gv.Results.fmomp[index] *= iarray[0];
            }

            // Saved with false like combination 2: no reset, only new extremes are recorded.
            SaveLoadCombinationResults(false, ref gv, ref Results, index12, index, oCulvertData.Truck.Name, oCulvertData.FillDepth, nn, member, iarray, yarray);
        }

        /// <summary>
        /// Extreme-event (seismic) combination for moment, shear and axial. Live load and surcharge
        /// are scaled by GammaEQ and the earthquake results by LoadFactorEQ; all other components
        /// enter unfactored.
        /// </summary>
        private static void LoadFactorCombination_4(CulvertProject oCulvertData, ref GlobalVariables gv, int index, int index12)
        {
            //  Extreme Event Limit States
            double LFEQlocal = oCulvertData.LoadFactorEQ;

            // GammaEQ multiplies only the live-load and surcharge terms below; DC, DW, EH, EV, WA
            // and GW are not scaled.
            double GAMAEQlocal = oCulvertData.GammaEQ;
            double DClocal, DWlocal, LSlocal, LLlocalpos, LLlocalneg, EHlocal, EVlocal, WAlocal, GWlocal, EQlocalpos, EQlocalneg;

            //  apply load case VII(a)
            DClocal = gv.Results.rMdlUnfTenth[index];
            EHlocal = gv.Results.rMspUnfTenth[index];
            EVlocal = gv.Results.rMevUnfTenth[index];
            // Both live-load signs are scaled, so ExtremeEventLimitStates can build positive and
            // negative variants.
            LLlocalpos = GAMAEQlocal * gv.Results.rMllposUnfTenth[index12];
            LLlocalneg = GAMAEQlocal * gv.Results.rMllnegUnfTenth[index12];
            if (oCulvertData.UseDesignAW)
                LSlocal = GAMAEQlocal * gv.Results.rMawUnfTenth[index];
            else
                LSlocal = GAMAEQlocal * gv.Results.rMlsUnfTenth[index];

            WAlocal = gv.Results.rMwpUnfTenth[index];
            GWlocal = gv.Results.rMgwUnfTenth[index];
            // The earthquake effect comes from separate positive and negative result arrays, each
            // multiplied by LoadFactorEQ.
            EQlocalpos = LFEQlocal * gv.Results.rMeqUnfTenthPos[index];
            EQlocalneg = LFEQlocal * gv.Results.rMeqUnfTenthNeg[index];

            //apply load modifiers and load factors and resolve controlling positive and negative unit load.
            DWlocal = gv.Results.rMdwUnfTenth[index];
            (gv.Results.fmomn[index], gv.Results.fmomp[index]) = ExtremeEventLimitStates(DClocal, DWlocal, EHlocal, EVlocal, LSlocal, WAlocal, GWlocal, LLlocalpos, LLlocalneg, EQlocalpos, EQlocalneg);

            //  apply load case VII(b)
            DClocal = gv.Results.rVdlUnfTenth[index];
            EHlocal = gv.Results.rVspUnfTenth[index];
            EVlocal = gv.Results.rVevUnfTenth[index];
            LLlocalpos = GAMAEQlocal * gv.Results.rVllposUnfTenth[index12];
            LLlocalneg = GAMAEQlocal * gv.Results.rVllnegUnfTenth[index12];
            if (oCulvertData.UseDesignAW) LSlocal = GAMAEQlocal * gv.Results.rVawUnfTenth[index];
            else LSlocal = GAMAEQlocal * gv.Results.rVlsUnfTenth[index];

            WAlocal = gv.Results.rVwpUnfTenth[index];
            GWlocal = gv.Results.rVgwUnfTenth[index];
            EQlocalpos = LFEQlocal * gv.Results.rVeqUnfTenthPos[index];
            EQlocalneg = LFEQlocal * gv.Results.rVeqUnfTenthNeg[index];

            //apply load modifiers and load factors and resolve controlling positive and negative unit load.
            DWlocal = gv.Results.rVdwUnfTenth[index];
            (gv.Results.fshrn[index], gv.Results.fshrp[index]) = ExtremeEventLimitStates(DClocal, DWlocal, EHlocal, EVlocal, LSlocal, WAlocal, GWlocal, LLlocalpos, LLlocalneg, EQlocalpos, EQlocalneg);

            //  apply load case VII(c)
            DClocal = gv.Results.rPdlUnfTenth[index];
            EHlocal = gv.Results.rPspUnfTenth[index];
            EVlocal = gv.Results.rPevUnfTenth[index];
            LLlocalpos = GAMAEQlocal * gv.Results.rPllposUnfTenth[index12];
            LLlocalneg = GAMAEQlocal * gv.Results.rPllnegUnfTenth[index12];
            if (oCulvertData.UseDesignAW) LSlocal = GAMAEQlocal * gv.Results.rPawUnfTenth[index];
            else LSlocal = GAMAEQlocal * gv.Results.rPlsUnfTenth[index];

            WAlocal = gv.Results.rPwpUnfTenth[index];
            GWlocal = gv.Results.rPgwUnfTenth[index];
            EQlocalpos = LFEQlocal * gv.Results.rPeqUnfTenthPos[index];
            EQlocalneg = LFEQlocal * gv.Results.rPeqUnfTenthNeg[index];

            //apply load modifiers and load factors and resolve controlling positive and negative unit load.
            DWlocal = gv.Results.rPdwUnfTenth[index];
            (gv.Results.fpldn[index], gv.Results.fpldp[index]) = ExtremeEventLimitStates(DClocal, DWlocal, EHlocal, EVlocal, LSlocal, WAlocal, GWlocal, LLlocalpos, LLlocalneg, EQlocalpos, EQlocalneg);

            // Updates the LFD envelope directly with strict comparisons. It relies on combination
            // 1 having seeded it, and it records no dictionary entry.
            if (gv.Results.rMposLFDTenth[index12] < gv.Results.fmomp[index])
            {
                gv.Results.rMposLFDTenth[index12] = gv.Results.fmomp[index];
                gv.Results.rPposLFDTenth[index12] = gv.Results.fpldp[index];
            }
            if (gv.Results.rMnegLFDTenth[index12] > gv.Results.fmomn[index])
            {
                gv.Results.rMnegLFDTenth[index12] = gv.Results.fmomn[index];
                gv.Results.rPnegLFDTenth[index12] = gv.Results.fpldn[index];
            }
            if (gv.Results.rVposLFDTenth[index12] < gv.Results.fshrp[index])
                gv.Results.rVposLFDTenth[index12] = gv.Results.fshrp[index];
            if (gv.Results.rVnegLFDTenth[index12] > gv.Results.fshrn[index])
                gv.Results.rVnegLFDTenth[index12] = gv.Results.fshrn[index];
        }

        /// <summary>
        /// Builds four seismic variants and keeps the largest positive and the smallest negative
        /// total. Example with DC 10, DW 2, EH 3, EV 5, LS 1, WA 0.5, GW 0, LL+ 4, LL- -6, EQ+ 2,
        /// EQ- -3: the positives are 27, 23, 22.5 and 26.5, giving 27; the negatives are 12, 18,
        /// 17.5 and 11.5, giving 11.5.
        /// </summary>
        private static (double fmomn, double fmomp) ExtremeEventLimitStates(double DC, double DW, double EH, double EV, double LS, double WA, double GW, double LLpos, double LLneg, double EQpos, double EQneg)
        {
            double fmomp = DC + DW + EH + EV + LLpos + LS + GW + EQpos;
            double fmomn = DC + DW + EH + EV + LLneg + LS + GW + EQneg;
            double fmomp2 = DC + DW + EH + EV + LS + GW + EQpos;
            double fmomn2 = DC + DW + EH + EV + LS + GW + EQneg;
            // The third and fourth variants swap surcharge and groundwater for water (WA); the
            // first and second omit WA.
            double fmomp3 = DC + DW + EV + EH + WA + EQpos;
            double fmomn3 = DC + DW + EV + EH + WA + EQneg;
            double fmomp4 = DC + DW + EV + EH + LLpos + WA + EQpos;
            double fmomn4 = DC + DW + EV + EH + LLneg + WA + EQneg;

            // Negative keeps the minimum and positive the maximum, so the result never ends up
            // below or above any single variant respectively.
            double fmomn5 = Math.Min(fmomn, Math.Min(fmomn2, Math.Min(fmomn3, fmomn4)));
            double fmomp5 = Math.Max(fmomp, Math.Max(fmomp2, Math.Max(fmomp3, fmomp4)));

            return (fmomn5, fmomp5);
        }

        /// <summary>
        /// Maximum vertical and maximum outward combination. Non-earth terms take the maximum
        /// non-earth modifier and maximum factors, EV the maximum earth modifier and EV factor, and
        /// EH the minimum earth modifier times the caller's EHLF. Only the live-load term differs
        /// between the two results.
        /// </summary>
        private static (double fmomn, double fmomp) MaxVerticalMaxOutwardLimitState(GlobalVariables gv, double DC, double DW, double WA, double EH, double EV, double LLpos, double LLneg, double LLLF, double EHLF)
        {

            double nonEarthCase = gv.Load.rLoadModMax_nonEarth * (gv.Load.rDCmax * DC + gv.Load.rDWmax * DW + gv.Load.rWAmax * WA + LLLF * LLpos);
            double mixCase = gv.Load.rLoadModMax_Earth * gv.Load.rEVmax * EV;
            double earthCase = gv.Load.rLoadModMin_Earth * EHLF * EH;
            // Example with every modifier and factor 1 except LLLF 2 and EHLF 0.5, DC 10, EV 5, EH
            // 6, LL+ 3, LL- -4: fmomp = (10 + 6) + 5 + 3 = 24 and fmomn = (10 - 8) + 5 + 3 = 10.
            double fmomp = nonEarthCase + mixCase + earthCase;

            // The mixed and earth terms are reused from the positive case, so the two results
            // differ by exactly rLoadModMax_nonEarth * LLLF * (LLneg - LLpos).
            nonEarthCase = gv.Load.rLoadModMax_nonEarth * (gv.Load.rDCmax * DC + gv.Load.rDWmax * DW + gv.Load.rWAmax * WA + LLLF * LLneg);
            double fmomn = nonEarthCase + mixCase + earthCase;

            return (fmomn, fmomp);
        }

        /// <summary>
        /// Minimum vertical and maximum inward combination with no live load. Dead loads take the
        /// minimum modifier and factors, EH the maximum earth factor and modifier, surcharge takes
        /// LLLF and groundwater rWAmax under the maximum non-earth modifier, and EV the minimum
        /// earth factor and modifier.
        /// </summary>
        private static (double fmomn, double fmomp) MinVerticalMaxInwardLimitState(GlobalVariables gv, double DC, double DW, double GW, double EH, double EV, double LS, double LLLF)
        {
            double nonEarthCase = gv.Load.rLoadModMin_nonEarth * (gv.Load.rDCmin * DC + gv.Load.rDWmin * DW);
            double mixCase = gv.Load.rLoadModMax_Earth * gv.Load.rEHmax * EH;
            double earthCase = gv.Load.rLoadModMax_nonEarth * (LLLF * LS + gv.Load.rWAmax * GW);
            double somethincase = gv.Load.rLoadModMin_Earth * gv.Load.rEVmin * EV;
            double fmomp = nonEarthCase + mixCase + earthCase + somethincase;

            // With no signed live-load term there is only one total, returned as both the negative
            // and the positive value.
            double fmomn = fmomp;

            return (fmomn, fmomp);
        }

        /// <summary>
        /// Maximum vertical and maximum inward combination: all non-earth terms, including
        /// surcharge and live load under LLLF, use the maximum modifier and factors. EV and EH both
        /// take maximum earth factors.
        /// </summary>
        private static (double fmomn, double fmomp) MaxVerticalMaxInwardLimitState(GlobalVariables gv, double DC, double DW, double GW, double EH, double EV, double LS, double LLpos, double LLneg, double LLLF)
        {
            double nonEarthCase = gv.Load.rLoadModMax_nonEarth * (gv.Load.rDCmax * DC + gv.Load.rDWmax * DW + LLLF * LS + LLLF * LLpos + gv.Load.rWAmax * GW);
            double earthCase = gv.Load.rLoadModMax_Earth * (gv.Load.rEVmax * EV + gv.Load.rEHmax * EH);
            double fmomp = nonEarthCase + earthCase;

            nonEarthCase = gv.Load.rLoadModMax_nonEarth * (gv.Load.rDCmax * DC + gv.Load.rDWmax * DW + LLLF * LS + LLLF * LLneg + gv.Load.rWAmax * GW);
            // The earth term is shared, so the two results differ only by rLoadModMax_nonEarth *
            // LLLF * (LLneg - LLpos).
            double fmomn = nonEarthCase + earthCase;

            return (fmomn, fmomp);
        }

        /// <summary>
        /// Minimum vertical and maximum outward combination used by combination 6. Dead loads take
        /// minimum factors, WA the maximum, and EV the minimum factor while EH takes the caller's
        /// EHLF, both under the minimum earth modifier. It returns one value in both positions.
        /// </summary>
        private static (double fmomn, double fmomp) MinVerticalMaxOutwardLimitState(GlobalVariables gv, double DC, double DW, double WA, double EH, double EV, double EHLF)
        {
            double nonEarthCase = gv.Load.rLoadModMin_nonEarth * (gv.Load.rDCmin * DC + gv.Load.rDWmin * DW);
            double mixCase = gv.Load.rLoadModMax_nonEarth * (gv.Load.rWAmax * WA);
            double earthCase = gv.Load.rLoadModMin_Earth * (gv.Load.rEVmin * EV + EHLF * EH);
            double fmomp = nonEarthCase + mixCase + earthCase;
            double fmomn = fmomp;

            return (fmomn, fmomp);
        }

        /// <summary>
        /// Folds one strength combination's working values into the LFD envelope at index12 and
        /// records flexure dictionary entries in Results. It resets only when FirstLoadCombo is
        /// true and iResetStorage is 1 or less; in every other case it keeps running extremes.
        /// </summary>
        private static void SaveLoadCombinationResults(bool FirstLoadCombo, ref GlobalVariables gv, ref ResultsLibrary Results,
            int index12, int index,
            string TruckName, double FillDepth, int nn, int member, double[] PosEnvFactios, double[] NegEnvFactors)
        {
            //  fmomp and fmomn are the calculated moments (at a section) for this load combination
            //  rMposLFD and rMnegLFD are the positive and negative moments for a global location

            //  rVposLFD and rVnegLFD are the positive and negative shears for a global location

            #region APPLY LOAD FACTOR STRENGTH
            //  these are definitive comparisons, actual load combinations and calculations are done above
            if (FirstLoadCombo && gv.Analysis.iResetStorage <= 1)
            {
                // The reset overwrites all six envelope values unconditionally, discarding
                // anything stored from earlier calls.
                gv.Results.rMposLFDTenth[index12] = gv.Results.fmomp[index];
                gv.Results.rMnegLFDTenth[index12] = gv.Results.fmomn[index];
                gv.Results.rPposLFDTenth[index12] = gv.Results.fpldp[index];
                gv.Results.rPnegLFDTenth[index12] = gv.Results.fpldn[index];
                gv.Results.rVposLFDTenth[index12] = gv.Results.fshrp[index];
                gv.Results.rVnegLFDTenth[index12] = gv.Results.fshrn[index];

                // On reset both positive and negative dictionary entries are written, tagged with
                // truck name, fill depth, live-load slot and member.
                Results.AddNewDictionaryEntry_PosFlexure(TruckName, FillDepth, nn, member,
                    PosEnvFactios);
                Results.AddNewDictionaryEntry_NegFlexure(TruckName, FillDepth, nn, member,
                    NegEnvFactors);
            }
            else
            {
                // Strict comparison: a later combination equal to the stored moment neither
                // replaces it nor adds a dictionary entry, so the earlier combination's factors
                // stay attached.
                if (gv.Results.rMposLFDTenth[index12] < gv.Results.fmomp[index])
                {
                    gv.Results.rMposLFDTenth[index12] = gv.Results.fmomp[index];
                    gv.Results.rPposLFDTenth[index12] = gv.Results.fpldp[index];
                    Results.AddNewDictionaryEntry_PosFlexure(TruckName, FillDepth, nn, member, 
                        PosEnvFactios);
                }

                if (gv.Results.rMnegLFDTenth[index12] > gv.Results.fmomn[index])
                {
                    gv.Results.rMnegLFDTenth[index12] = gv.Results.fmomn[index];
                    gv.Results.rPnegLFDTenth[index12] = gv.Results.fpldn[index];
                    Results.AddNewDictionaryEntry_NegFlexure(TruckName, FillDepth, nn, member, 
                        NegEnvFactors);
                }

                // Shear extremes carry no axial pair and no dictionary entry.
                if (gv.Results.rVposLFDTenth[index12] < gv.Results.fshrp[index])
                    gv.Results.rVposLFDTenth[index12] = gv.Results.fshrp[index];
                if (gv.Results.rVnegLFDTenth[index12] > gv.Results.fshrn[index])
                    gv.Results.rVnegLFDTenth[index12] = gv.Results.fshrn[index];
            }
            #endregion LOAD FACTOR STRENGTH
        }

        /// <summary>
        /// Vertical-box combination using only dead load and water, each with maximum factors under
        /// the maximum non-earth modifier. It has no live-load term, so each negative value equals
        /// the positive one.
        /// </summary>
        private static void LoadFactorCombination_5(ref GlobalVariables gv, int index, int index12, ref ResultsLibrary Results)
        {
            //added for vertical box culverts
            gv.Results.fmomp[index] = gv.Load.rLoadModMax_nonEarth * (gv.Load.rDCmax * gv.Results.rMdlUnfTenth[index] + gv.Load.rWAmax * gv.Results.rMwpUnfTenth[index]);
            gv.Results.fmomn[index] = gv.Results.fmomp[index];
            gv.Results.fshrp[index] = gv.Load.rLoadModMax_nonEarth * (gv.Load.rDCmax * gv.Results.rVdlUnfTenth[index] + gv.Load.rWAmax * gv.Results.rVwpUnfTenth[index]);
            gv.Results.fshrn[index] = gv.Results.fshrp[index];
            gv.Results.fpldp[index] = gv.Load.rLoadModMax_nonEarth * (gv.Load.rDCmax * gv.Results.rPdlUnfTenth[index] + gv.Load.rWAmax * gv.Results.rPwpUnfTenth[index]);
            gv.Results.fpldn[index] = gv.Results.fpldp[index];

            // Uses strict comparisons and records no dictionary entry; it relies on combination 1
            // having seeded the envelope.
            if (gv.Results.rMposLFDTenth[index12] < gv.Results.fmomp[index])
            {
                gv.Results.rMposLFDTenth[index12] = gv.Results.fmomp[index];
                gv.Results.rPposLFDTenth[index12] = gv.Results.fpldp[index];
            }
            if (gv.Results.rMnegLFDTenth[index12] > gv.Results.fmomn[index])
            {
                gv.Results.rMnegLFDTenth[index12] = gv.Results.fmomn[index];
                gv.Results.rPnegLFDTenth[index12] = gv.Results.fpldn[index];
            }
            if (gv.Results.rVposLFDTenth[index12] < gv.Results.fshrp[index])
                gv.Results.rVposLFDTenth[index12] = gv.Results.fshrp[index];
            if (gv.Results.rVnegLFDTenth[index12] > gv.Results.fshrn[index])
                gv.Results.rVnegLFDTenth[index12] = gv.Results.fshrn[index];
        }

        /// <summary>
        /// Min/min combination with minimum dead-load factors, maximum water and outward earth
        /// (cases VA to VC), followed by optional environmental scaling. Like combination 2 it has
        /// no live-load term, so positive and negative totals are equal.
        /// </summary>
        private static void LoadFactorCombination_6(CulvertProject oCulvertData, ref GlobalVariables gv, int index, int index12, int nn, int member, ref ResultsLibrary Results)
        {
            //  Additional load combination that includes plus and minus moments in the load factor combination
            //  apply load case VA
            double DClocal, DWlocal, EHlocal, WAlocal, SMlocal;
            double EParth;
            double[] iarray = new double[3];
            double[] yarray = new double[3];

            // Same EH factor rules as combination 1: type 0 scales rEHmax by the soil pressure
            // ratio, otherwise rEHmin, and rEHmin always applies under the LRFD 5th specification.
            if ((int)oCulvertData.EarthPressureType == 0)
                EParth = gv.Fill.rSoilPressRatio * gv.Load.rEHmax;
            else
                EParth = gv.Load.rEHmin;

            if (oCulvertData.IsSpecificationLRFD5th()) EParth = gv.Load.rEHmin;

            DClocal = gv.Results.rMdlUnfTenth[index];
            DWlocal = gv.Results.rMdwUnfTenth[index];
            WAlocal = gv.Results.rMwpUnfTenth[index];
            // As in combination 1, SMlocal (sp) feeds the helper's EH argument and EHlocal (ev)
            // its EV argument.
            SMlocal = gv.Results.rMspUnfTenth[index];
            EHlocal = gv.Results.rMevUnfTenth[index];

            (gv.Results.fmomn[index], gv.Results.fmomp[index]) = MinVerticalMaxOutwardLimitState(gv, DClocal, DWlocal, WAlocal, SMlocal, EHlocal, EParth);

            //  apply load case VB
            DClocal = gv.Results.rVdlUnfTenth[index];
            DWlocal = gv.Results.rVdwUnfTenth[index];
            WAlocal = gv.Results.rVwpUnfTenth[index];
            SMlocal = gv.Results.rVspUnfTenth[index];
            EHlocal = gv.Results.rVevUnfTenth[index];

            (gv.Results.fshrn[index], gv.Results.fshrp[index]) = MinVerticalMaxOutwardLimitState(gv, DClocal, DWlocal, WAlocal, SMlocal, EHlocal, EParth);

            //  apply load case VC
            DClocal = gv.Results.rPdlUnfTenth[index];
            DWlocal = gv.Results.rPdwUnfTenth[index];
            WAlocal = gv.Results.rPwpUnfTenth[index];
            SMlocal = gv.Results.rPspUnfTenth[index];
            EHlocal = gv.Results.rPevUnfTenth[index];

            (gv.Results.fpldn[index], gv.Results.fpldp[index]) = MinVerticalMaxOutwardLimitState(gv, DClocal, DWlocal, WAlocal, SMlocal, EHlocal, EParth);

            #region APPLY LOAD FACTOR FOR ENVIRONMENTAL CONDITION
            // The environmental branch recomputes from absolute component values, as in the other
            // strength combinations.
            if (oCulvertData.ACI350_Flexure.ApplyEnvironmentalFactors)
            {
                DClocal = System.Math.Abs(gv.Results.rMdlUnfTenth[index]);
                DWlocal = System.Math.Abs(gv.Results.rMdwUnfTenth[index]);
                EHlocal = System.Math.Abs(gv.Results.rMevUnfTenth[index]);
                WAlocal = System.Math.Abs(gv.Results.rMwpUnfTenth[index]);
                SMlocal = System.Math.Abs(gv.Results.rMspUnfTenth[index]);

                (double fmomn, double fmomp) = MinVerticalMaxOutwardLimitState(gv, DClocal, DWlocal, WAlocal, SMlocal, EHlocal, EParth);

                // Dead loads take the minimum non-earth modifier, water the maximum, and both
                // earth components the minimum earth modifier, matching the factors used in
                // MinVerticalMaxOutwardLimitState.
                double Eta = gv.Load.rLoadModMin_nonEarth * (DClocal + DWlocal)
                    + gv.Load.rLoadModMax_nonEarth * WAlocal
                    + gv.Load.rLoadModMin_Earth * (EHlocal + SMlocal);

                iarray = oCulvertData.ACI350_Flexure.EnvironmentalDuribilityAnalysis(oCulvertData.SteelYield, Eta, fmomn);
                //  Mu = Eta(gama1*DC + gama2*DW + gama3*LL*IM + WA + EH + SM)                
                gv.Results.fmomn[index] *= iarray[0];

                // Etai is built from the same expression as Eta, so the two analyses differ only
                // in which moment they receive.
                double Etai = gv.Load.rLoadModMin_nonEarth * (DClocal + DWlocal)
                    + gv.Load.rLoadModMax_nonEarth * WAlocal
                    + gv.Load.rLoadModMin_Earth * (EHlocal + SMlocal);

                yarray = oCulvertData.ACI350_Flexure.EnvironmentalDuribilityAnalysis(oCulvertData.SteelYield, Etai, fmomp);
                gv.Results.fmomp[index] *= yarray[0];
            }
            #endregion LOAD FACTOR

            // Here iarray belongs to the negative moment and yarray to the positive one. Passing
            // yarray first keeps the positive dictionary entry paired with the array that scaled
            // fmomp.
            SaveLoadCombinationResults(false, ref gv, ref Results, index12, index, 
                oCulvertData.Truck.Name, oCulvertData.FillDepth, nn, member, yarray, iarray);
        }

        /// <summary>
        /// Public pass-throughs that let tests call the private combinations with chosen indices
        /// and factors. They write to gv and Results exactly as the real pass does.
        /// </summary>
        public static void TESTING_LoadFactorCombination_1(CulvertProject oCulvertData, ref GlobalVariables gv, int index, int index12, double rLLFactor, int nn, int member, ref ResultsLibrary Results)
        {
            LoadFactorCombination_1(oCulvertData, ref gv, index, index12, rLLFactor, nn, member, ref Results);
        }
        public static void TESTING_LoadFactorCombination_2(CulvertProject oCulvertData, ref GlobalVariables gv, int index, int index12, double rLLFactor, int nn, int member, ref ResultsLibrary Results)
        {
            LoadFactorCombination_2(oCulvertData, ref gv, index, index12, rLLFactor, nn, member, ref Results);
        }
        public static void TESTING_LoadFactorCombination_3(CulvertProject oCulvertData, ref GlobalVariables gv, int index, int index12, double rLLFactor, int nn, int member, ref ResultsLibrary Results)
        {
            LoadFactorCombination_3(oCulvertData, ref gv, index, index12, rLLFactor, nn, member, ref Results);

        }

        public static void TESTING_LoadFactorCombination_4(CulvertProject oCulvertData, ref GlobalVariables gv, int index, int index12)
        {
            LoadFactorCombination_4(oCulvertData, ref gv, index, index12);
        }

        /// <summary>
        /// The service wrappers fix the method to LoadFactor, so the x* arrays are also written
        /// when these are called.
        /// </summary>
        public static void TESTING_ServiceLoadCombination_1(ref GlobalVariables gv, int index11, int index12)
        {
            ServiceLoadCombination_1(ref gv, index11, index12, DesignMethodTypes.LoadFactor);
        }
        public static void TESTING_ServiceLoadCombination_2(ref GlobalVariables gv, int index11, int index12)
        {
            ServiceLoadCombination_2(ref gv, index11, index12, DesignMethodTypes.LoadFactor);
        }
    }
}

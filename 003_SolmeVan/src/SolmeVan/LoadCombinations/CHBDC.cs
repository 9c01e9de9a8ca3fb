/*
 * Builds moment, thrust and shear envelopes for culvert members by combining the unfactored
 * load-effect arrays held in gv.Results. SumServiceLoadCombos visits every valid member and each
 * of its 11 section points. At each point it runs service combinations 1, 2 and 4, and for load
 * factor design also five factored combinations and an optional seismic one. Each combination
 * writes its sums into scratch arrays at index11 and folds them into the running service (SLD) or
 * factored (LFD) envelope at index12. Combination 1 of each family must run first, because only it
 * can overwrite the envelope (when gv.Analysis.iResetStorage is 1 or less); later combinations
 * only keep larger or more negative values.
 */
using SolmeVan.Culvert_Loads;

namespace SolmeVan.LoadCombinations
{
    /// <summary>
    /// The class keeps no state of its own. Inputs come from CulvertProject factors and from
    /// gv.Results arrays, and every result is written back into gv.Results rather than returned, so
    /// callers read outcomes from the shared GlobalVariables they pass in.
    /// </summary>
    public static class CHBDC
    {
        /// <summary>
        ///  Local Method to Sum Load Factor Design Combinations
        /// </summary>
        /// <param name="oCulvertData"></param>
        /// <param name="gv"></param>
        /// <param name="index11"></param>
        /// <param name="index12"></param>
        static private void SumLoadFactorCombos(CulvertProject oCulvertData, ref GlobalVariables gv, int index11, int index12)
        {
            // The factored combinations run in a fixed order. Combination 1 may reset the LFD
            // envelope; combinations 2 to 5 and the seismic one only merge into it. If combination
            // 1 moved later, its reset could discard maxima already found by the others at this
            // index12 slot. The seismic step follows only when Seismic.NeedToRun accepts the
            // project's IncludeSeismic flag and ClearSpan.
            LoadFactorCombination_1(oCulvertData, ref gv, index11, index12);
            LoadFactorCombination_2(oCulvertData, ref gv, index11, index12);
            LoadFactorCombination_3(oCulvertData, ref gv, index11, index12);
            LoadFactorCombination_4(oCulvertData, ref gv, index11, index12);
            // Each call below overwrites the same fmomp, fpldp, fmomn, fpldn, fshrp and fshrn
            // scratch slots, so only the envelope arrays carry information from one combination to
            // the next.
            LoadFactorCombination_5(oCulvertData, ref gv, index11, index12);
            
            // Seismic Load Combination
            if (Seismic.NeedToRun(oCulvertData.IncludeSeismic, oCulvertData.ClearSpan))
                LoadFactorCombination_Seismic(oCulvertData, ref gv, index11, index12);
        }

        /// <summary>
        /// LOAD FACTOR COMBINATION #1
        /// </summary>
        /// <param name="CP"></param>
        /// <param name="gv"></param>
        /// <param name="index11"></param>
        /// <param name="index12"></param>
        static private void LoadFactorCombination_1(CulvertProject CP, ref GlobalVariables gv, int index11, int index12)
        {
            // WelFact stays 1 everywhere in this method, so the sp term with the EH minimum factor
            // is always added. WafFact switches the wp term with the WA maximum factor in or out,
            // separately for each result.
            double WelFact = 1;
            double WafFact = 0;

            // Positive moment and its paired thrust include the water term only when the water
            // moment here is zero or positive. For example, rMwpUnfTenth = -4 gives WafFact 0, so
            // a negative water moment does not lower the positive result. The thrust follows the
            // moment's sign test, not the sign of rPwpUnfTenth.
            if (gv.Results.rMwpUnfTenth[index11] >= 0) WafFact = 1;
            // Live load is read at index12 while every other effect is read at index11, so the
            // live-load arrays share the 12-slots-per-member stride of the envelopes. This
            // combination uses the maximum DC, EV, DW, WA and LL factors and the minimum EH
            // factor.
            gv.Results.fmomp[index11] = CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rMdlUnfTenth[index11] + CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rMevUnfTenth[index11] + CP.m_rLoadFactorDWMaximumCHBDC *
                                           gv.Results.rMdwUnfTenth[index11] + WafFact * CP.m_rLoadFactorWAMaximumCHBDC * gv.Results.rMwpUnfTenth[index11] + CP.m_rLoadFactorLLMaximumCHBDC *
                                           gv.Results.rMllposUnfTenth[index12] + WelFact * CP.m_rLoadFactorEHMinimumCHBDC * gv.Results.rMspUnfTenth[index11];
            gv.Results.fpldp[index11] = CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rPdlUnfTenth[index11] + CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rPevUnfTenth[index11] + CP.m_rLoadFactorDWMaximumCHBDC *
                                           gv.Results.rPdwUnfTenth[index11] + WafFact * CP.m_rLoadFactorWAMaximumCHBDC * gv.Results.rPwpUnfTenth[index11] + CP.m_rLoadFactorLLMaximumCHBDC *
                                           gv.Results.rPllposUnfTenth[index12] + WelFact * CP.m_rLoadFactorEHMinimumCHBDC * gv.Results.rPspUnfTenth[index11];

            WelFact = 1;
            // For negative moment and thrust the water term is always added, whatever its sign.
            // With rMwpUnfTenth = +4 the negative moment still gains +4 times the WA factor.
            WafFact = 1;
            gv.Results.fmomn[index11] = CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rMdlUnfTenth[index11] + CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rMevUnfTenth[index11] + CP.m_rLoadFactorDWMaximumCHBDC *
                                           gv.Results.rMdwUnfTenth[index11] + WafFact * CP.m_rLoadFactorWAMaximumCHBDC * gv.Results.rMwpUnfTenth[index11] + CP.m_rLoadFactorLLMaximumCHBDC *
                                           gv.Results.rMllnegUnfTenth[index12] + WelFact * CP.m_rLoadFactorEHMinimumCHBDC * gv.Results.rMspUnfTenth[index11];
            gv.Results.fpldn[index11] = CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rPdlUnfTenth[index11] + CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rPevUnfTenth[index11] + CP.m_rLoadFactorDWMaximumCHBDC *
                                           gv.Results.rPdwUnfTenth[index11] + WafFact * CP.m_rLoadFactorWAMaximumCHBDC * gv.Results.rPwpUnfTenth[index11] + CP.m_rLoadFactorLLMaximumCHBDC *
                                           gv.Results.rPllnegUnfTenth[index12] + WelFact * CP.m_rLoadFactorEHMinimumCHBDC * gv.Results.rPspUnfTenth[index11];

            // Shear Values
            WelFact = 1;
            WafFact = 0;
            // Shear uses the sign of the water shear itself: rVwpUnfTenth of zero or more puts
            // water into positive shear.
            if (gv.Results.rVwpUnfTenth[index11] >= 0) WafFact = 1;
            gv.Results.fshrp[index11] = CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rVdlUnfTenth[index11] + CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rVevUnfTenth[index11] + CP.m_rLoadFactorDWMaximumCHBDC *
                                           gv.Results.rVdwUnfTenth[index11] + WafFact * CP.m_rLoadFactorWAMaximumCHBDC * gv.Results.rVwpUnfTenth[index11] + CP.m_rLoadFactorLLMaximumCHBDC *
                                           gv.Results.rVllposUnfTenth[index12] + WelFact * CP.m_rLoadFactorEHMinimumCHBDC * gv.Results.rVspUnfTenth[index11];

            WelFact = 1;
            WafFact = 1;
            // Negative shear takes the opposite choice, adding water only when rVwpUnfTenth is
            // below zero. With rVwp = -3 water enters fshrn but not fshrp; with +3 it enters fshrp
            // only. A value of exactly 0 goes to positive shear, where it adds nothing anyway.
            if (gv.Results.rVwpUnfTenth[index11] >= 0) WafFact = 0;
            gv.Results.fshrn[index11] = CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rVdlUnfTenth[index11] + CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rVevUnfTenth[index11] + CP.m_rLoadFactorDWMaximumCHBDC *
                                           gv.Results.rVdwUnfTenth[index11] + WafFact * CP.m_rLoadFactorWAMaximumCHBDC * gv.Results.rVwpUnfTenth[index11] + CP.m_rLoadFactorLLMaximumCHBDC *
                                           gv.Results.rVllnegUnfTenth[index12] + WelFact * CP.m_rLoadFactorEHMinimumCHBDC * gv.Results.rVspUnfTenth[index11];

            // IF NOT RESETING STORAGE
            if (gv.Analysis.iResetStorage <= 1)
            {
                // When iResetStorage is 1 or less, this combination writes the LFD envelope at
                // index12 outright and discards what the slot held. That is why it must come
                // before combinations 2 to 5, which only compare against existing values.
                gv.Results.rMposLFDTenth[index12] = gv.Results.fmomp[index11];
                gv.Results.rMnegLFDTenth[index12] = gv.Results.fmomn[index11];
                gv.Results.rPposLFDTenth[index12] = gv.Results.fpldp[index11];
                gv.Results.rPnegLFDTenth[index12] = gv.Results.fpldn[index11];
                gv.Results.rVposLFDTenth[index12] = gv.Results.fshrp[index11];
                gv.Results.rVnegLFDTenth[index12] = gv.Results.fshrn[index11];
            }
            else
            {
                // Otherwise the values are merged. A positive moment replaces the envelope only if
                // strictly larger, and the thrust stored beside it is copied from the same
                // combination rather than maximised on its own. Example: stored 50, fmomp 55 gives
                // moment 55 with fpldp; fmomp 50 changes nothing, so on a tie the earlier thrust
                // stays.
                if (gv.Results.rMposLFDTenth[index12] < gv.Results.fmomp[index11])
                {
                    gv.Results.rMposLFDTenth[index12] = gv.Results.fmomp[index11];
                    gv.Results.rPposLFDTenth[index12] = gv.Results.fpldp[index11];
                }
                // Negative moment is enveloped toward the most negative value. Stored -30 and
                // fmomn -35 replaces both the moment and its paired thrust with this combination's
                // values.
                if (gv.Results.rMnegLFDTenth[index12] > gv.Results.fmomn[index11])
                {
                    gv.Results.rMnegLFDTenth[index12] = gv.Results.fmomn[index11];
                    gv.Results.rPnegLFDTenth[index12] = gv.Results.fpldn[index11];
                }
                // Shear envelopes are compared on their own, with no thrust carried along.
                if (gv.Results.rVposLFDTenth[index12] < gv.Results.fshrp[index11]) gv.Results.rVposLFDTenth[index12] = gv.Results.fshrp[index11];
                if (gv.Results.rVnegLFDTenth[index12] > gv.Results.fshrn[index11]) gv.Results.rVnegLFDTenth[index12] = gv.Results.fshrn[index11];
            }
        }

        /// <summary>
        /// LOAD FACTOR COMBINATION #2
        /// </summary>
        /// <param name="CP"></param>
        /// <param name="gv"></param>
        /// <param name="index11"></param>
        /// <param name="index12"></param>
        static private void LoadFactorCombination_2(CulvertProject CP, ref GlobalVariables gv, int index11, int index12)
        {
            // ArchingRatio is HorizontalArchingFactorMax / HorizontalArchingFactorMin; for example
            // 1.2 / 0.8 = 1.5. It scales the EH maximum term on the sp arrays. With a zero
            // minimum, double division gives infinity (NaN for 0/0) rather than an exception, and
            // that value flows into every sum below and into the envelope comparisons.
            double ArchingRatio = CP.HorizontalArchingFactorMax / CP.HorizontalArchingFactorMin;
            double WelFact = 1;
                        
            // Combination 2 uses the maximum DC, EV, DW and LL factors and the EH maximum factor
            // times ArchingRatio. It has no water term. Live load again comes from index12 with
            // its own positive and negative arrays.
            gv.Results.fmomp[index11] = CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rMdlUnfTenth[index11] + CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rMevUnfTenth[index11] + CP.m_rLoadFactorDWMaximumCHBDC * gv.Results.rMdwUnfTenth[index11] + CP.m_rLoadFactorLLMaximumCHBDC * gv.Results.rMllposUnfTenth[index12] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rMspUnfTenth[index11];
            gv.Results.fpldp[index11] = CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rPdlUnfTenth[index11] + CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rPevUnfTenth[index11] + CP.m_rLoadFactorDWMaximumCHBDC * gv.Results.rPdwUnfTenth[index11] + CP.m_rLoadFactorLLMaximumCHBDC * gv.Results.rPllposUnfTenth[index12] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rPspUnfTenth[index11];

            WelFact = 1;
            // Only the live-load array differs between the positive and negative moment sums; the
            // dead, earth and sp parts are the same in both.
            gv.Results.fmomn[index11] = CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rMdlUnfTenth[index11] + CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rMevUnfTenth[index11] + CP.m_rLoadFactorDWMaximumCHBDC * gv.Results.rMdwUnfTenth[index11] + CP.m_rLoadFactorLLMaximumCHBDC * gv.Results.rMllnegUnfTenth[index12] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rMspUnfTenth[index11];
            gv.Results.fpldn[index11] = CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rPdlUnfTenth[index11] + CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rPevUnfTenth[index11] + CP.m_rLoadFactorDWMaximumCHBDC * gv.Results.rPdwUnfTenth[index11] + CP.m_rLoadFactorLLMaximumCHBDC * gv.Results.rPllnegUnfTenth[index12] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rPspUnfTenth[index11];

            WelFact = 1;
            gv.Results.fshrp[index11] = CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rVdlUnfTenth[index11] + CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rVevUnfTenth[index11] + CP.m_rLoadFactorDWMaximumCHBDC * gv.Results.rVdwUnfTenth[index11] + CP.m_rLoadFactorLLMaximumCHBDC * gv.Results.rVllposUnfTenth[index12] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rVspUnfTenth[index11];
            
            WelFact = 1;
            gv.Results.fshrn[index11] = CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rVdlUnfTenth[index11] + CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rVevUnfTenth[index11] + CP.m_rLoadFactorDWMaximumCHBDC * gv.Results.rVdwUnfTenth[index11] + CP.m_rLoadFactorLLMaximumCHBDC * gv.Results.rVllnegUnfTenth[index12] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rVspUnfTenth[index11];

            // This combination never resets; it only merges. The envelope slot must already hold
            // values, normally from combination 1 in this pass, before these strict comparisons
            // run.
            if (gv.Results.rMposLFDTenth[index12] < gv.Results.fmomp[index11])
            {
                gv.Results.rMposLFDTenth[index12] = gv.Results.fmomp[index11];
                gv.Results.rPposLFDTenth[index12] = gv.Results.fpldp[index11];
            }
            if (gv.Results.rMnegLFDTenth[index12] > gv.Results.fmomn[index11])
            {
                gv.Results.rMnegLFDTenth[index12] = gv.Results.fmomn[index11];
                gv.Results.rPnegLFDTenth[index12] = gv.Results.fpldn[index11];
            }
            if (gv.Results.rVposLFDTenth[index12] < gv.Results.fshrp[index11]) gv.Results.rVposLFDTenth[index12] = gv.Results.fshrp[index11];
            if (gv.Results.rVnegLFDTenth[index12] > gv.Results.fshrn[index11]) gv.Results.rVnegLFDTenth[index12] = gv.Results.fshrn[index11];
        }

        /// <summary>
        /// LOAD FACTOR COMBINATION #3
        /// </summary>
        /// <param name="CP"></param>
        /// <param name="gv"></param>
        /// <param name="index11"></param>
        /// <param name="index12"></param>
        static private void LoadFactorCombination_3(CulvertProject CP, ref GlobalVariables gv, int index11, int index12)
        {
            // Combination 3 uses the minimum DC, EV and DW factors with the EH maximum factor
            // times ArchingRatio. It has neither live load nor a water term.
            double WelFact = 1;
            double WafFact = 0;
            double ArchingRatio = CP.HorizontalArchingFactorMax / CP.HorizontalArchingFactorMin;

            // The positive and negative expressions are identical, so fmomp equals fmomn and fshrp
            // equals fshrn. One value is offered to both the maximum and the minimum envelopes.
            gv.Results.fmomp[index11] = CP.m_rLoadFactorDCMinimumCHBDC * gv.Results.rMdlUnfTenth[index11] + CP.m_rLoadFactorEVMinimumCHBDC * gv.Results.rMevUnfTenth[index11] +
                                        CP.m_rLoadFactorDWMinimumCHBDC * gv.Results.rMdwUnfTenth[index11] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rMspUnfTenth[index11];
            gv.Results.fpldp[index11] = CP.m_rLoadFactorDCMinimumCHBDC * gv.Results.rPdlUnfTenth[index11] + CP.m_rLoadFactorEVMinimumCHBDC * gv.Results.rPevUnfTenth[index11] + CP.m_rLoadFactorDWMinimumCHBDC *
                                        gv.Results.rPdwUnfTenth[index11] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rPspUnfTenth[index11];

            WelFact = 1;
            WafFact = 1;
            gv.Results.fmomn[index11] = CP.m_rLoadFactorDCMinimumCHBDC * gv.Results.rMdlUnfTenth[index11] + CP.m_rLoadFactorEVMinimumCHBDC * gv.Results.rMevUnfTenth[index11] +
                                        CP.m_rLoadFactorDWMinimumCHBDC * gv.Results.rMdwUnfTenth[index11] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rMspUnfTenth[index11];
            gv.Results.fpldn[index11] = CP.m_rLoadFactorDCMinimumCHBDC * gv.Results.rPdlUnfTenth[index11] + CP.m_rLoadFactorEVMinimumCHBDC * gv.Results.rPevUnfTenth[index11] +
                                        CP.m_rLoadFactorDWMinimumCHBDC * gv.Results.rPdwUnfTenth[index11] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rPspUnfTenth[index11];

            WelFact = 1;
            WafFact = 0;
            gv.Results.fshrp[index11] = CP.m_rLoadFactorDCMinimumCHBDC * gv.Results.rVdlUnfTenth[index11] + CP.m_rLoadFactorEVMinimumCHBDC * gv.Results.rVevUnfTenth[index11] +
                                        CP.m_rLoadFactorDWMinimumCHBDC * gv.Results.rVdwUnfTenth[index11] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rVspUnfTenth[index11];

            WelFact = 1;
            WafFact = 1;
            gv.Results.fshrn[index11] = CP.m_rLoadFactorDCMinimumCHBDC * gv.Results.rVdlUnfTenth[index11] + CP.m_rLoadFactorEVMinimumCHBDC * gv.Results.rVevUnfTenth[index11] +
                                        CP.m_rLoadFactorDWMinimumCHBDC * gv.Results.rVdwUnfTenth[index11] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rVspUnfTenth[index11];

            // The merge rules match combination 2: strict comparisons, with thrust kept paired to
            // the governing moment.
            if (gv.Results.rMposLFDTenth[index12] < gv.Results.fmomp[index11])
            {
                gv.Results.rMposLFDTenth[index12] = gv.Results.fmomp[index11];
                gv.Results.rPposLFDTenth[index12] = gv.Results.fpldp[index11];
            }
            if (gv.Results.rMnegLFDTenth[index12] > gv.Results.fmomn[index11])
            {
                gv.Results.rMnegLFDTenth[index12] = gv.Results.fmomn[index11];
                gv.Results.rPnegLFDTenth[index12] = gv.Results.fpldn[index11];
            }
            if (gv.Results.rVposLFDTenth[index12] < gv.Results.fshrp[index11]) gv.Results.rVposLFDTenth[index12] = gv.Results.fshrp[index11];
            if (gv.Results.rVnegLFDTenth[index12] > gv.Results.fshrn[index11]) gv.Results.rVnegLFDTenth[index12] = gv.Results.fshrn[index11];
        }

        /// <summary>
        /// LOAD FACTOR COMBINATION #4
        /// </summary>
        /// <param name="CP"></param>
        /// <param name="gv"></param>
        /// <param name="index11"></param>
        /// <param name="index12"></param>
        static private void LoadFactorCombination_4(CulvertProject CP, ref GlobalVariables gv, int index11, int index12)
        {
            // Combination 4 drops the positive/negative live-load pair. Instead it adds one ls
            // term with the LL maximum factor, read at index11 rather than index12. Dead, earth
            // and sp terms use the maximum factors, with ArchingRatio on the EH term.
            double WelFact = 1;
            double WafFact = 1;
            double ArchingRatio = CP.HorizontalArchingFactorMax / CP.HorizontalArchingFactorMin;

            gv.Results.fmomp[index11] = CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rMdlUnfTenth[index11] + CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rMevUnfTenth[index11] +
                                        CP.m_rLoadFactorDWMaximumCHBDC * gv.Results.rMdwUnfTenth[index11] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rMspUnfTenth[index11] +
                                        CP.m_rLoadFactorLLMaximumCHBDC * gv.Results.rMlsUnfTenth[index11];
            gv.Results.fpldp[index11] = CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rPdlUnfTenth[index11] + CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rPevUnfTenth[index11] +
                                        CP.m_rLoadFactorDWMaximumCHBDC * gv.Results.rPdwUnfTenth[index11] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rPspUnfTenth[index11] +
                                        CP.m_rLoadFactorLLMaximumCHBDC * gv.Results.rPlsUnfTenth[index11];

            WelFact = 1;
            WafFact = 1;
            // The negative sum repeats the positive one term for term, so both envelopes see the
            // same moment and thrust from this combination.
            gv.Results.fmomn[index11] = CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rMdlUnfTenth[index11] + CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rMevUnfTenth[index11] +
                                        CP.m_rLoadFactorDWMaximumCHBDC * gv.Results.rMdwUnfTenth[index11] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rMspUnfTenth[index11] +
                                        CP.m_rLoadFactorLLMaximumCHBDC * gv.Results.rMlsUnfTenth[index11];
            gv.Results.fpldn[index11] = CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rPdlUnfTenth[index11] + CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rPevUnfTenth[index11] +
                                        CP.m_rLoadFactorDWMaximumCHBDC * gv.Results.rPdwUnfTenth[index11] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rPspUnfTenth[index11] +
                                        CP.m_rLoadFactorLLMaximumCHBDC * gv.Results.rPlsUnfTenth[index11];

            WelFact = 1;
            WafFact = 1;
            gv.Results.fshrp[index11] = CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rVdlUnfTenth[index11] + CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rVevUnfTenth[index11] +
                                        CP.m_rLoadFactorDWMaximumCHBDC * gv.Results.rVdwUnfTenth[index11] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rVspUnfTenth[index11] +
                                        CP.m_rLoadFactorLLMaximumCHBDC * gv.Results.rVlsUnfTenth[index11];

            WelFact = 1;
            WafFact = 1;
            gv.Results.fshrn[index11] = CP.m_rLoadFactorDCMaximumCHBDC * gv.Results.rVdlUnfTenth[index11] + CP.m_rLoadFactorEVMaximumCHBDC * gv.Results.rVevUnfTenth[index11] +
                                        CP.m_rLoadFactorDWMaximumCHBDC * gv.Results.rVdwUnfTenth[index11] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rVspUnfTenth[index11] +
                                        CP.m_rLoadFactorLLMaximumCHBDC * gv.Results.rVlsUnfTenth[index11];

            // It only merges, like combinations 2 and 3; it never resets.
            if (gv.Results.rMposLFDTenth[index12] < gv.Results.fmomp[index11])
            {
                gv.Results.rMposLFDTenth[index12] = gv.Results.fmomp[index11];
                gv.Results.rPposLFDTenth[index12] = gv.Results.fpldp[index11];
            }
            if (gv.Results.rMnegLFDTenth[index12] > gv.Results.fmomn[index11])
            {
                gv.Results.rMnegLFDTenth[index12] = gv.Results.fmomn[index11];
                gv.Results.rPnegLFDTenth[index12] = gv.Results.fpldn[index11];
            }
            if (gv.Results.rVposLFDTenth[index12] < gv.Results.fshrp[index11]) gv.Results.rVposLFDTenth[index12] = gv.Results.fshrp[index11];
            if (gv.Results.rVnegLFDTenth[index12] > gv.Results.fshrn[index11]) gv.Results.rVnegLFDTenth[index12] = gv.Results.fshrn[index11];
        }

        /// <summary>
        /// LOAD FACTOR COMBINATION #5
        /// </summary>
        /// <param name="CP"></param>
        /// <param name="gv"></param>
        /// <param name="index11"></param>
        /// <param name="index12"></param>
        static private void LoadFactorCombination_5(CulvertProject CP, ref GlobalVariables gv, int index11, int index12)
        {
            // Combination 5 is combination 4 with the minimum DC, EV and DW factors in place of
            // the maximum ones. The ls term and the ArchingRatio-scaled EH term are unchanged.
            double WelFact = 1;
            double WafFact = 0;
            double ArchingRatio = CP.HorizontalArchingFactorMax / CP.HorizontalArchingFactorMin;

            // As in combination 4, the positive and negative expressions match, so fmomp equals
            // fmomn and fshrp equals fshrn here.
            gv.Results.fmomp[index11] = CP.m_rLoadFactorDCMinimumCHBDC * gv.Results.rMdlUnfTenth[index11] + CP.m_rLoadFactorEVMinimumCHBDC * gv.Results.rMevUnfTenth[index11] +
                                        CP.m_rLoadFactorDWMinimumCHBDC * gv.Results.rMdwUnfTenth[index11] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rMspUnfTenth[index11] +
                                        CP.m_rLoadFactorLLMaximumCHBDC * gv.Results.rMlsUnfTenth[index11];
            gv.Results.fpldp[index11] = CP.m_rLoadFactorDCMinimumCHBDC * gv.Results.rPdlUnfTenth[index11] + CP.m_rLoadFactorEVMinimumCHBDC * gv.Results.rPevUnfTenth[index11] +
                                        CP.m_rLoadFactorDWMinimumCHBDC * gv.Results.rPdwUnfTenth[index11] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rPspUnfTenth[index11] +
                                        CP.m_rLoadFactorLLMaximumCHBDC * gv.Results.rPlsUnfTenth[index11];

            WelFact = 1;
            WafFact = 1;
            gv.Results.fmomn[index11] = CP.m_rLoadFactorDCMinimumCHBDC * gv.Results.rMdlUnfTenth[index11] + CP.m_rLoadFactorEVMinimumCHBDC * gv.Results.rMevUnfTenth[index11] +
                                        CP.m_rLoadFactorDWMinimumCHBDC * gv.Results.rMdwUnfTenth[index11] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rMspUnfTenth[index11] +
                                        CP.m_rLoadFactorLLMaximumCHBDC * gv.Results.rMlsUnfTenth[index11];
            gv.Results.fpldn[index11] = CP.m_rLoadFactorDCMinimumCHBDC * gv.Results.rPdlUnfTenth[index11] + CP.m_rLoadFactorEVMinimumCHBDC * gv.Results.rPevUnfTenth[index11] +
                                        CP.m_rLoadFactorDWMinimumCHBDC * gv.Results.rPdwUnfTenth[index11] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rPspUnfTenth[index11] +
                                        CP.m_rLoadFactorLLMaximumCHBDC * gv.Results.rPlsUnfTenth[index11];

            WelFact = 1;
            WafFact = 0;
            gv.Results.fshrp[index11] = CP.m_rLoadFactorDCMinimumCHBDC * gv.Results.rVdlUnfTenth[index11] + CP.m_rLoadFactorEVMinimumCHBDC * gv.Results.rVevUnfTenth[index11] +
                                        CP.m_rLoadFactorDWMinimumCHBDC * gv.Results.rVdwUnfTenth[index11] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rVspUnfTenth[index11] +
                                        CP.m_rLoadFactorLLMaximumCHBDC * gv.Results.rVlsUnfTenth[index11];

            WelFact = 1;
            WafFact = 1;
            gv.Results.fshrn[index11] = CP.m_rLoadFactorDCMinimumCHBDC * gv.Results.rVdlUnfTenth[index11] + CP.m_rLoadFactorEVMinimumCHBDC * gv.Results.rVevUnfTenth[index11] +
                                        CP.m_rLoadFactorDWMinimumCHBDC * gv.Results.rVdwUnfTenth[index11] + WelFact * CP.m_rLoadFactorEHMaximumCHBDC * ArchingRatio * gv.Results.rVspUnfTenth[index11] +
                                        CP.m_rLoadFactorLLMaximumCHBDC * gv.Results.rVlsUnfTenth[index11];

            if (gv.Results.rMposLFDTenth[index12] < gv.Results.fmomp[index11])
            {
                gv.Results.rMposLFDTenth[index12] = gv.Results.fmomp[index11];
                gv.Results.rPposLFDTenth[index12] = gv.Results.fpldp[index11];
            }
            if (gv.Results.rMnegLFDTenth[index12] > gv.Results.fmomn[index11])
            {
                gv.Results.rMnegLFDTenth[index12] = gv.Results.fmomn[index11];
                gv.Results.rPnegLFDTenth[index12] = gv.Results.fpldn[index11];
            }
            if (gv.Results.rVposLFDTenth[index12] < gv.Results.fshrp[index11]) gv.Results.rVposLFDTenth[index12] = gv.Results.fshrp[index11];
            if (gv.Results.rVnegLFDTenth[index12] > gv.Results.fshrn[index11]) gv.Results.rVnegLFDTenth[index12] = gv.Results.fshrn[index11];
        }

        /// <summary>
        /// LOAD FACTOR COMBINATION FOR SEISMIC LOADING
        /// </summary>
        /// <param name="oCulvertData"></param>
        /// <param name="gv"></param>
        /// <param name="index11"></param>
        /// <param name="index12"></param>
        static private void LoadFactorCombination_Seismic(CulvertProject oCulvertData, ref GlobalVariables gv, int index11, int index12)
        {
            // The seismic combination uses the maximum DC and EV factors, the EH minimum factor
            // without ArchingRatio, and the EQ factor. It has no DW, live-load or water term.
            // Positive results read the Pos seismic arrays and negative results the Neg arrays,
            // all at index11.
            gv.Results.fmomp[index11] = oCulvertData.m_rLoadFactorDCMaximumCHBDC * gv.Results.rMdlUnfTenth[index11]
                                      + oCulvertData.m_rLoadFactorEVMaximumCHBDC * gv.Results.rMevUnfTenth[index11]
                                      + oCulvertData.m_rLoadFactorEHMinimumCHBDC * gv.Results.rMspUnfTenth[index11]
                                      + oCulvertData.m_rLoadFactorEQCHBDC * gv.Results.rMeqUnfTenthPos[index11];

            gv.Results.fpldp[index11] = oCulvertData.m_rLoadFactorDCMaximumCHBDC * gv.Results.rPdlUnfTenth[index11]
                                      + oCulvertData.m_rLoadFactorEVMaximumCHBDC * gv.Results.rPevUnfTenth[index11]
                                      + oCulvertData.m_rLoadFactorEHMinimumCHBDC * gv.Results.rPspUnfTenth[index11]
                                      + oCulvertData.m_rLoadFactorEQCHBDC * gv.Results.rPeqUnfTenthPos[index11];

            gv.Results.fshrp[index11] = oCulvertData.m_rLoadFactorDCMaximumCHBDC * gv.Results.rVdlUnfTenth[index11]
                                      + oCulvertData.m_rLoadFactorEVMaximumCHBDC * gv.Results.rVevUnfTenth[index11]
                                      + oCulvertData.m_rLoadFactorEHMinimumCHBDC * gv.Results.rVspUnfTenth[index11]
                                      + oCulvertData.m_rLoadFactorEQCHBDC * gv.Results.rVeqUnfTenthPos[index11];

            // Only the seismic array differs between the positive and negative sums, so any gap
            // between fmomp and fmomn here comes entirely from rMeqUnfTenthPos versus
            // rMeqUnfTenthNeg.
            gv.Results.fmomn[index11] = oCulvertData.m_rLoadFactorDCMaximumCHBDC * gv.Results.rMdlUnfTenth[index11]
                                      + oCulvertData.m_rLoadFactorEVMaximumCHBDC * gv.Results.rMevUnfTenth[index11]
                                      + oCulvertData.m_rLoadFactorEHMinimumCHBDC * gv.Results.rMspUnfTenth[index11]
                                      + oCulvertData.m_rLoadFactorEQCHBDC * gv.Results.rMeqUnfTenthNeg[index11];

            gv.Results.fpldn[index11] = oCulvertData.m_rLoadFactorDCMaximumCHBDC * gv.Results.rPdlUnfTenth[index11]
                                      + oCulvertData.m_rLoadFactorEVMaximumCHBDC * gv.Results.rPevUnfTenth[index11]
                                      + oCulvertData.m_rLoadFactorEHMinimumCHBDC * gv.Results.rPspUnfTenth[index11]
                                      + oCulvertData.m_rLoadFactorEQCHBDC * gv.Results.rPeqUnfTenthNeg[index11];

            gv.Results.fshrn[index11] = oCulvertData.m_rLoadFactorDCMaximumCHBDC * gv.Results.rVdlUnfTenth[index11]
                                      + oCulvertData.m_rLoadFactorEVMaximumCHBDC * gv.Results.rVevUnfTenth[index11]
                                      + oCulvertData.m_rLoadFactorEHMinimumCHBDC * gv.Results.rVspUnfTenth[index11]
                                      + oCulvertData.m_rLoadFactorEQCHBDC * gv.Results.rVeqUnfTenthNeg[index11];

            // It only merges, so a seismic result enters the LFD envelope only where it beats
            // every earlier factored combination at this slot under the strict comparisons.
            if (gv.Results.rMposLFDTenth[index12] < gv.Results.fmomp[index11])
            {
                gv.Results.rMposLFDTenth[index12] = gv.Results.fmomp[index11];
                gv.Results.rPposLFDTenth[index12] = gv.Results.fpldp[index11];
            }
            if (gv.Results.rMnegLFDTenth[index12] > gv.Results.fmomn[index11])
            {
                gv.Results.rMnegLFDTenth[index12] = gv.Results.fmomn[index11];
                gv.Results.rPnegLFDTenth[index12] = gv.Results.fpldn[index11];
            }
            if (gv.Results.rVposLFDTenth[index12] < gv.Results.fshrp[index11]) gv.Results.rVposLFDTenth[index12] = gv.Results.fshrp[index11];
            if (gv.Results.rVnegLFDTenth[index12] > gv.Results.fshrn[index11]) gv.Results.rVnegLFDTenth[index12] = gv.Results.fshrn[index11];
        }

        /// <summary>
        /// Service Load Combinations
        /// </summary>
        /// <param name="CP"></param>
        /// <param name="gv"></param>
        public static void SumServiceLoadCombos(CulvertProject CP, ref GlobalVariables gv)
        {
            // iESD is a double used as a whole-number member counter; it is cast to int for the
            // validity check and the index arithmetic.
            double iESD;
            int iz;

            // ArchingRatio is computed once per call and passed to service combinations 2 and 4.
            // The factored combinations compute their own copy from the same two properties.
            double ArchingRatio = CP.HorizontalArchingFactorMax / CP.HorizontalArchingFactorMin;

            // Members are numbered from 1 to iTotMembers inclusive, which is why the index
            // arithmetic subtracts 1.
            for (iESD = 1; iESD <= gv.AnalysisModel.iTotMembers; iESD++)
            {
                // Members that CCulvertAnalysis.ValidCurrentMember rejects for this box count and
                // design type are skipped, and their envelope slots keep whatever they held
                // before.
                if (!CCulvertAnalysis.ValidCurrentMember((int) iESD, CP.NumberOfBoxes, CP.CulvertDesignType)) continue;

                // Each member has 11 section points, iz = 0 to 10.
                for (iz = 0; iz < 11; iz++)
                {
                    // index11 addresses unfactored effects and scratch results, 11 slots per
                    // member. index12 addresses envelopes and live-load arrays, 12 per member.
                    // Example: member 3 at iz 4 gives index11 = 4 + 2*11 = 26 and index12 = 4 +
                    // 2*12 = 28. This loop touches only the first 11 of each member's 12 index12
                    // slots.
                    int index11 = iz + ((int) iESD - 1) * 11;
                    int index12 = iz + ((int) iESD - 1) * 12;

                    // Service combination 1 may reset the SLD envelope, so it must run before 2
                    // and 4, which only merge. All three write the same scratch slots, so after
                    // them the scratch arrays hold combination 4's values.
                    ServiceLoadCombination_1(ref gv, index11, index12, CP.DesignMethod);
                    ServiceLoadCombination_2(ref gv, ArchingRatio, index11, index12, CP.DesignMethod);
                    ServiceLoadCombination_4(ref gv, ArchingRatio, index11, index12, CP.DesignMethod);

                    // Only load factor design builds the LFD envelope. Under this method the x and
                    // fald arrays hold service combination 4's values. The factored combinations
                    // that follow then overwrite the f scratch arrays with their own results.
                    if (CP.DesignMethod == DesignMethodTypes.LoadFactor)
                        SumLoadFactorCombos(CP, ref gv, index11, index12);

                }
            }
        }

        /// <summary>
        /// Service Load Combination #1
        /// </summary>
        /// <param name="gv"></param>
        /// <param name="index11"></param>
        /// <param name="index12"></param>
        private static void ServiceLoadCombination_1(ref GlobalVariables gv, int index11, int index12, DesignMethodTypes method)
        {
            //--positive moment and thrust
            gv.Results.fmomp[index11] = gv.Results.rMdlUnfTenth[index11] + gv.Results.rMevUnfTenth[index11] +
                                        gv.Results.rMdwUnfTenth[index11] +
                                        gv.Results.rMspUnfTenth[index11] + gv.Results.rMwpUnfTenth[index11] +
                                        gv.Results.rMllposUnfTenth[index12];
            // Service combination 1 is the unfactored sum of the dl, ev, dw, sp and wp effects at
            // index11 plus live load at index12. This thrust uses the positive live-load array,
            // matching the positive moment above.
            gv.Results.fpldp[index11] = gv.Results.rPdlUnfTenth[index11] + gv.Results.rPevUnfTenth[index11] +
                                        gv.Results.rPdwUnfTenth[index11] +
                                        gv.Results.rPspUnfTenth[index11] + gv.Results.rPwpUnfTenth[index11] +
                                        gv.Results.rPllposUnfTenth[index12];

            // For load factor design the service moment and thrust are copied into the x arrays,
            // because the f arrays are later overwritten by the factored sums. Each service
            // combination replaces this copy in turn.
            if (method == DesignMethodTypes.LoadFactor)
            {
                gv.Results.xmomp[index11] = gv.Results.fmomp[index11];
                gv.Results.xpldp[index11] = gv.Results.fpldp[index11];
            }

            //--negative moment and thrust
            gv.Results.fmomn[index11] = gv.Results.rMdlUnfTenth[index11] + gv.Results.rMevUnfTenth[index11] +
                                        gv.Results.rMdwUnfTenth[index11] +
                                        gv.Results.rMspUnfTenth[index11] + gv.Results.rMwpUnfTenth[index11] +
                                        gv.Results.rMllnegUnfTenth[index12];
            // The negative-side thrust uses rPllnegUnfTenth to stay paired with the
            // negative-moment sum above.
            gv.Results.fpldn[index11] = gv.Results.rPdlUnfTenth[index11] + gv.Results.rPevUnfTenth[index11] +
                                        gv.Results.rPdwUnfTenth[index11] +
                                        gv.Results.rPspUnfTenth[index11] + gv.Results.rPwpUnfTenth[index11] +
                                        gv.Results.rPllnegUnfTenth[index12];
            
            if (method == DesignMethodTypes.LoadFactor)
            {
                gv.Results.xmomn[index11] = gv.Results.fmomn[index11];
                gv.Results.xpldn[index11] = gv.Results.fpldn[index11];
            }

            //--shear
            gv.Results.fshrp[index11] = gv.Results.rVdlUnfTenth[index11] + gv.Results.rVevUnfTenth[index11] +
                                        gv.Results.rVdwUnfTenth[index11] +
                                        gv.Results.rVspUnfTenth[index11] + gv.Results.rVwpUnfTenth[index11] +
                                        gv.Results.rVllposUnfTenth[index12];
            // Positive and negative shear differ only in which live-load shear array they add.
            gv.Results.fshrn[index11] = gv.Results.rVdlUnfTenth[index11] + gv.Results.rVevUnfTenth[index11] +
                                        gv.Results.rVdwUnfTenth[index11] +
                                        gv.Results.rVspUnfTenth[index11] + gv.Results.rVwpUnfTenth[index11] +
                                        gv.Results.rVllnegUnfTenth[index12];

            
            //--for liveloadless check

            gv.Results.faldmp[index11] = gv.Results.fmomp[index11];
            // faldmp and faldmn keep the service moments outside the scratch arrays. Like the x
            // arrays, they are overwritten by each service combination.
            gv.Results.faldmn[index11] = gv.Results.fmomn[index11];

            // When iResetStorage is 1 or less, the SLD envelope at index12 is overwritten
            // outright. Combinations 2 and 4 then merge against these values.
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
                // Service moment merges use <= and >=, so on a tie this combination's thrust
                // replaces the stored one. The factored envelope uses strict comparisons instead.
                // Service shear keeps strict comparisons.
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
            
        }

        /// <summary>
        /// Service Load Combination #2
        /// </summary>
        /// <param name="gv"></param>
        /// <param name="ArchingRatio"></param>
        /// <param name="index11"></param>
        /// <param name="index12"></param>
        private static void ServiceLoadCombination_2(ref GlobalVariables gv, double ArchingRatio, int index11, int index12, DesignMethodTypes method)
        {
            //--positive moment and thrust
            gv.Results.fmomp[index11] = gv.Results.rMdlUnfTenth[index11] + gv.Results.rMevUnfTenth[index11] +
                                        gv.Results.rMdwUnfTenth[index11] +
                                        ArchingRatio * gv.Results.rMspUnfTenth[index11] +
                                        gv.Results.rMllposUnfTenth[index12];
            // Service combination 2 drops the water term and scales the sp effect by ArchingRatio.
            // For example, rMspUnfTenth = 10 with a ratio of 1.5 contributes 15 to the moment.
            gv.Results.fpldp[index11] = gv.Results.rPdlUnfTenth[index11] + gv.Results.rPevUnfTenth[index11] +
                                        gv.Results.rPdwUnfTenth[index11] +
                                        ArchingRatio * gv.Results.rPspUnfTenth[index11] +
                                        gv.Results.rPllposUnfTenth[index12];

            // for load factor design
            if (method == DesignMethodTypes.LoadFactor)
            {
                gv.Results.xmomp[index11] = gv.Results.fmomp[index11];
                gv.Results.xpldp[index11] = gv.Results.fpldp[index11];
            }

            //--negative moment and thrust
            gv.Results.fmomn[index11] = gv.Results.rMdlUnfTenth[index11] + gv.Results.rMevUnfTenth[index11] +
                                        gv.Results.rMdwUnfTenth[index11] +
                                        ArchingRatio * gv.Results.rMspUnfTenth[index11] +
                                        gv.Results.rMllnegUnfTenth[index12];
            // The negative thrust pairs with the negative-moment sum through rPllnegUnfTenth; the
            // ArchingRatio scaling is the same on both sides.
            gv.Results.fpldn[index11] = gv.Results.rPdlUnfTenth[index11] + gv.Results.rPevUnfTenth[index11] +
                                        gv.Results.rPdwUnfTenth[index11] +
                                        ArchingRatio * gv.Results.rPspUnfTenth[index11] +
                                        gv.Results.rPllnegUnfTenth[index12];

            if (method == DesignMethodTypes.LoadFactor)
            {
                gv.Results.xmomn[index11] = gv.Results.fmomn[index11];
                gv.Results.xpldn[index11] = gv.Results.fpldn[index11];
            }


            //--shear
            gv.Results.fshrp[index11] = gv.Results.rVdlUnfTenth[index11] + gv.Results.rVevUnfTenth[index11] +
                                        gv.Results.rVdwUnfTenth[index11] +
                                        ArchingRatio * gv.Results.rVspUnfTenth[index11] +
                                        gv.Results.rVllposUnfTenth[index12];
            // Shear receives the same ArchingRatio scaling on its sp term as moment and thrust.
            gv.Results.fshrn[index11] = gv.Results.rVdlUnfTenth[index11] + gv.Results.rVevUnfTenth[index11] +
                                        gv.Results.rVdwUnfTenth[index11] +
                                        ArchingRatio * gv.Results.rVspUnfTenth[index11] +
                                        gv.Results.rVllnegUnfTenth[index12];

            gv.Results.faldmp[index11] = gv.Results.fmomp[index11];
            gv.Results.faldmn[index11] = gv.Results.fmomn[index11];

            // It only merges, never resets, using the same tie rule as combination 1's merge path:
            // on equal moments, this combination's thrust wins.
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
        /// Service Load Combination #4
        /// </summary>
        /// <param name="gv"></param>
        /// <param name="ArchingRatio"></param>
        /// <param name="index11"></param>
        /// <param name="index12"></param>
        private static void ServiceLoadCombination_4(ref GlobalVariables gv, double ArchingRatio, int index11, int index12, DesignMethodTypes method)
        {
            //--positive moment and thrust
            gv.Results.fmomp[index11] = gv.Results.rMdlUnfTenth[index11] + gv.Results.rMevUnfTenth[index11] 
                                     + gv.Results.rMdwUnfTenth[index11]
                                     + ArchingRatio * gv.Results.rMspUnfTenth[index11] + gv.Results.rMlsUnfTenth[index11];

            // Service combination 4 replaces live load with the ls effect at index11 and has no
            // water term; the sp effect is scaled by ArchingRatio.
            gv.Results.fpldp[index11] = gv.Results.rPdlUnfTenth[index11] + gv.Results.rPevUnfTenth[index11] 
                                     + gv.Results.rPdwUnfTenth[index11] 
                                     + ArchingRatio * gv.Results.rPspUnfTenth[index11] + gv.Results.rPlsUnfTenth[index11];

            if (method == DesignMethodTypes.LoadFactor)
            {
                gv.Results.xmomp[index11] = gv.Results.fmomp[index11];
                gv.Results.xpldp[index11] = gv.Results.fpldp[index11];
            }

            //--negative moment and thrust, results in the opposite direction
            gv.Results.fmomn[index11] = gv.Results.rMdlUnfTenth[index11] + gv.Results.rMevUnfTenth[index11] 
                                     + gv.Results.rMdwUnfTenth[index11] 
                                     + ArchingRatio * gv.Results.rMspUnfTenth[index11] + gv.Results.rMlsUnfTenth[index11];

            // The negative sums repeat the positive ones exactly, so both SLD envelopes receive
            // the same moment, thrust and shear from this combination.
            gv.Results.fpldn[index11] = gv.Results.rPdlUnfTenth[index11] + gv.Results.rPevUnfTenth[index11] 
                                     + gv.Results.rPdwUnfTenth[index11] 
                                     + ArchingRatio * gv.Results.rPspUnfTenth[index11] + gv.Results.rPlsUnfTenth[index11];

            if (method == DesignMethodTypes.LoadFactor)
            {
                gv.Results.xmomn[index11] = gv.Results.fmomn[index11];
                gv.Results.xpldn[index11] = gv.Results.fpldn[index11];
            }

            //--Shear force
            gv.Results.fshrp[index11] = gv.Results.rVdlUnfTenth[index11] + gv.Results.rVevUnfTenth[index11] 
                                     + gv.Results.rVdwUnfTenth[index11] 
                                     + ArchingRatio * gv.Results.rVspUnfTenth[index11] + gv.Results.rVlsUnfTenth[index11];
            gv.Results.fshrn[index11] = gv.Results.rVdlUnfTenth[index11] + gv.Results.rVevUnfTenth[index11] 
                                     + gv.Results.rVdwUnfTenth[index11] 
                                     + ArchingRatio * gv.Results.rVspUnfTenth[index11] + gv.Results.rVlsUnfTenth[index11];

            //--for liveloadless check
            gv.Results.faldmp[index11] = gv.Results.fmomp[index11];
            gv.Results.faldmn[index11] = gv.Results.fmomn[index11];

            //--find maximums
            if (gv.Results.rMposSLDTenth[index12] <= gv.Results.fmomp[index11])
            {
                // A tie replaces the stored thrust, so combination 4's thrust governs whenever its
                // moment equals the stored envelope value.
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
        /// These entry points skip the member loop and ValidCurrentMember. The caller supplies
        /// index11 and index12 directly and sets iResetStorage to choose whether combination 1
        /// resets or merges. Passing DesignMethodTypes.LoadFactor makes the x arrays get written
        /// too.
        /// </summary>
        public static void TESTING_ServiceLoadCombination1(ref GlobalVariables gv, int index11, int index12)
        {
            ServiceLoadCombination_1(ref gv, index11, index12, DesignMethodTypes.LoadFactor);
        }

        /// <summary>
        /// Here the caller supplies ArchingRatio instead of having it derived from the project's
        /// arching factors.
        /// </summary>
        public static void TESTING_ServiceLoadCombination2(ref GlobalVariables gv, double ArchingRatio, int index11, int index12)
        {
            ServiceLoadCombination_2(ref gv, ArchingRatio, index11, index12, DesignMethodTypes.LoadFactor);
        }

        public static void TESTING_ServiceLoadCombination4(ref GlobalVariables gv, double ArchingRatio, int index11, int index12)
        {
            ServiceLoadCombination_4(ref gv, ArchingRatio, index11, index12, DesignMethodTypes.LoadFactor);
        }

        /// <summary>
        /// It calls the factored combination directly. Combination 1 still honours iResetStorage;
        /// combinations 2 to 5 only merge, so their envelope slot must be filled before the call.
        /// </summary>
        public static void TESTING_LoadFactorCombination_1(CulvertProject CP, ref GlobalVariables gv, int index11, int index12)
        {
            LoadFactorCombination_1(CP, ref gv, index11, index12);
        }

        public static void TESTING_LoadFactorCombination_2(CulvertProject CP, ref GlobalVariables gv, int index11, int index12)
        {
            LoadFactorCombination_2(CP, ref gv, index11, index12);
        }

         public static void TESTING_LoadFactorCombination_3(CulvertProject CP, ref GlobalVariables gv, int index11, int index12)
        {
            LoadFactorCombination_3(CP, ref gv, index11, index12);
        }

         public static void TESTING_LoadFactorCombination_4(CulvertProject CP, ref GlobalVariables gv, int index11, int index12)
        {
            LoadFactorCombination_4(CP, ref gv, index11, index12);
        }

         public static void TESTING_LoadFactorCombination_5(CulvertProject CP, ref GlobalVariables gv, int index11, int index12)
        {
            LoadFactorCombination_5(CP, ref gv, index11, index12);
        }
    }
}


/*
 * Turns the unfactored member results held in gv.Results into service and factored load effects at
 * 11 points along each valid culvert member. For each point, SumServiceLoadCombos runs the steps
 * in a fixed order. ServiceLoadCombination first writes plain sums into the f- and x- scratch
 * arrays. Under the load factor method, SumLoadFactorCombos then overwrites the f- arrays with the
 * governing AREMA group. SaveLoadCombinationResults copies or envelopes both sets into the LFD and
 * SLD result arrays, and BNSF can then push the LFD envelopes further. AremaLoadCombo supplies the
 * per-group multipliers read by LoadCombinations.
 */
using System;
using System.Collections.Generic;


namespace SolmeVan.LoadCombinations
{
    /// <summary>
    /// One load group's factors. LoadCombinations multiplies the combined dead, live, earth
    /// pressure and earthquake effects by these values and skips the entry when Enabled is false.
    /// </summary>
    [Serializable]
    public class AremaLoadCombo
    {
        /// <summary>
        /// Leaves Enabled false and every multiplier at 0, so a default entry adds nothing until
        /// its properties are set.
        /// </summary>
        public AremaLoadCombo() { }
        
        public AremaLoadCombo(AremaLoadGroups group, Boolean isEnabled, Double dead, Double live, Double earthquake, Double earth)
        {
            Group = group;
            Enabled = isEnabled;
            Dead = dead;
            Live = live;
            Earthquake = earthquake;
            EarthPressure = earth;
        }

        #region Public Properties



        /// <summary>
        /// LoadCombinations finds groups by list position, not by this value, so the list order
        /// must match the group each slot stands for.
        /// </summary>
        public AremaLoadGroups Group { get; set; }

        public Boolean Enabled { get; set; }

        public Double Dead { get; set; }

        public Double Live { get; set; }

        /// <summary>
        /// LoadCombinations reads this only from list entry 7; it is ignored in every other entry.
        /// </summary>
        public Double Earthquake { get; set; }

        public Double EarthPressure { get; set; }

        #endregion
    }

    /// <summary>
    /// AREMA-style combination of one member point's load effects. Every method reads and writes
    /// gv.Results arrays in place through the ref parameter.
    /// </summary>
    internal class AREMA
    {
        #region Public Methods

        /// <summary>
        /// Visits members 1 to iTotMembers and skips any that CCulvertAnalysis.ValidCurrentMember
        /// rejects for the current box count and design type. Each point is fully combined and
        /// stored before the next point starts.
        /// </summary>
        public static void SumServiceLoadCombos(CulvertProject oCulvertData, ref GlobalVariables gv)
        {
            for (Int32 i = 1; i <= gv.AnalysisModel.iTotMembers; i++)
            {
                if (CCulvertAnalysis.ValidCurrentMember(i, oCulvertData.NumberOfBoxes, oCulvertData.CulvertDesignType))
                {
                    // Results are laid out with 11 slots per member in the f-/x- and unfactored
                    // arrays and 12 slots per member in the live-load and stored-result arrays.
                    // For example, member 2 at point 3 gives index11 = 3 + 11 = 14 and index12 = 3
                    // + 12 = 15.
                    for (Int32 k = 0; k < 11; k++)
                    {
                        Int32 index11 = k + ((i - 1) * 11);
                        Int32 index12 = k + ((i - 1) * 12);

                        // Must run first: it fills the x- service arrays and faldmp/faldmn, which
                        // the load factor step leaves untouched. Under the load factor method its
                        // f- values are only scratch that gets overwritten.
                        ServiceLoadCombination(ref gv, oCulvertData.DesignMethod, index11, index12);

                        if (oCulvertData.DesignMethod == DesignMethodTypes.LoadFactor)
                            SumLoadFactorCombos(oCulvertData, ref gv, index11, index12);

                        // Runs before the BNSF step because BNSF compares its own values against
                        // the LFD arrays this call has just written.
                        SaveLoadCombinationResults(index11, index12, ref gv);

                        if (oCulvertData.IncludeBNSFLoadCombinations)
                        {
                            BNSF.SumLoadFactorCombos(oCulvertData, ref gv, index11, index12);
                        }
                    }
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Computes the factored positive and negative moment, axial and shear at one point and
        /// stores each result in the matching f- array. The six cases share one pattern. The earth
        /// pressure and surcharge terms are scaled by 1 or by lp, depending on their combined sign.
        /// Water is kept only in the direction of the case. The live and earthquake terms are read
        /// from the positive or negative arrays.
        /// </summary>
        private static void SumLoadFactorCombos(CulvertProject cp, ref GlobalVariables gv, Int32 index11, Int32 index12)
        {
            // The water load case inside LoadCombinations is added only for a vertical box whose
            // joint has been tested.
            bool jointTest = (cp.CulvertDesignType == CulvertDesignTypes.VerticalBox && cp.JointTested) ? true : false;
            // Reduction factor for lateral earth pressure. Under the AREMA specification it is the
            // ratio of the minimum to the maximum coefficient, for example 0.3 / 0.5 = 0.6;
            // otherwise it is the fill's soil pressure ratio.
            double lp = cp.IsSpecificationAREMA() ? cp.LateralPressureCoefficientMin / cp.LateralPressureCoefficientMax : gv.Fill.rSoilPressRatio;
            double f;

            double dl = gv.Results.rMdlUnfTenth[index11];
            double ev = gv.Results.rMevUnfTenth[index11];
            double dw = gv.Results.rMdwUnfTenth[index11];

            #region Positive Moment

            // For the maximum, the full earth pressure and surcharge effect is used when it adds
            // to the result (sum >= 0). When it reduces the result, it is scaled by lp, so a sum
            // of -4 with lp = 0.6 adds only -2.4.
            f = (gv.Results.rMspUnfTenth[index11] + gv.Results.rMlsUnfTenth[index11] >= 0) ? 1 : lp;

            double sp = f * gv.Results.rMspUnfTenth[index11];
            double ls = f * gv.Results.rMlsUnfTenth[index11];
            // Uses the larger of the two water effects and never lets it go below zero. For
            // example, -3 and 2 give 2 here and -3 in the negative case.
            double wa = Math.Max(0, Math.Max(gv.Results.rMwpUnfTenth[index11], gv.Results.rMgwUnfTenth[index11]));
            double ll = gv.Results.rMllposUnfTenth[index12];
            double eq = gv.Results.rMeqUnfTenthPos[index11];

            // Passing true makes LoadCombinations keep the largest group result.
            gv.Results.fmomp[index11] = LoadCombinations(cp.AREMALoadCombinations, dl, ev, dw, sp, ls, wa, eq, ll, true, jointTest, cp.AREMAWaterLC);

            #endregion

            #region Negative Moment

            // Reverses the positive case: a positive earth pressure effect is now the one that
            // gets reduced by lp.
            f = (gv.Results.rMspUnfTenth[index11] + gv.Results.rMlsUnfTenth[index11] >= 0) ? lp : 1;
            sp = f * gv.Results.rMspUnfTenth[index11];
            ls = f * gv.Results.rMlsUnfTenth[index11];
            // Only the water effect that makes the minimum more negative is kept, capped at zero.
            wa = Math.Min(0, Math.Min(gv.Results.rMwpUnfTenth[index11], gv.Results.rMgwUnfTenth[index11]));
            ll = gv.Results.rMllnegUnfTenth[index12];
            eq = gv.Results.rMeqUnfTenthNeg[index11];

            gv.Results.fmomn[index11] = LoadCombinations(cp.AREMALoadCombinations, dl, ev, dw, sp, ls, wa, eq, ll, false, jointTest, cp.AREMAWaterLC);

            #endregion

            #region Positve Axial

            // Axial and shear have their own dead-load terms, so dl, ev and dw are reloaded here
            // and before the shear cases.
            dl = gv.Results.rPdlUnfTenth[index11];
            ev = gv.Results.rPevUnfTenth[index11];
            dw = gv.Results.rPdwUnfTenth[index11];
            f = (gv.Results.rPspUnfTenth[index11] + gv.Results.rPlsUnfTenth[index11] >= 0) ? 1 : lp;

            sp = f * gv.Results.rPspUnfTenth[index11];
            ls = f * gv.Results.rPlsUnfTenth[index11];
            wa = Math.Max(0, Math.Max(gv.Results.rPwpUnfTenth[index11], gv.Results.rPgwUnfTenth[index11]));
            ll = gv.Results.rPllposUnfTenth[index12];
            eq = gv.Results.rPeqUnfTenthPos[index11];

            gv.Results.fpldp[index11] = LoadCombinations(cp.AREMALoadCombinations, dl, ev, dw, sp, ls, wa, eq, ll, true, jointTest, cp.AREMAWaterLC);

            #endregion

            #region Negative Axial

            f = (gv.Results.rPspUnfTenth[index11] + gv.Results.rPlsUnfTenth[index11] >= 0) ? lp : 1;
            sp = f * gv.Results.rPspUnfTenth[index11];
            ls = f * gv.Results.rPlsUnfTenth[index11];
            wa = Math.Min(0, Math.Min(gv.Results.rPwpUnfTenth[index11], gv.Results.rPgwUnfTenth[index11]));
            ll = gv.Results.rPllnegUnfTenth[index12];
            eq = gv.Results.rPeqUnfTenthNeg[index11];

            gv.Results.fpldn[index11] = LoadCombinations(cp.AREMALoadCombinations, dl, ev, dw, sp, ls, wa, eq, ll, false, jointTest, cp.AREMAWaterLC);

            #endregion

            #region Positve Shear

            dl = gv.Results.rVdlUnfTenth[index11];
            ev = gv.Results.rVevUnfTenth[index11];
            dw = gv.Results.rVdwUnfTenth[index11];
            f = (gv.Results.rVspUnfTenth[index11] + gv.Results.rVlsUnfTenth[index11] >= 0) ? 1 : lp;

            sp = f * gv.Results.rVspUnfTenth[index11];
            ls = f * gv.Results.rVlsUnfTenth[index11];
            wa = Math.Max(0, Math.Max(gv.Results.rVwpUnfTenth[index11], gv.Results.rVgwUnfTenth[index11]));
            ll = gv.Results.rVllposUnfTenth[index12];
            eq = gv.Results.rVeqUnfTenthPos[index11];

            gv.Results.fshrp[index11] = LoadCombinations(cp.AREMALoadCombinations, dl, ev, dw, sp, ls, wa, eq, ll, true, jointTest, cp.AREMAWaterLC);

            #endregion

            #region Negative Shear

            f = (gv.Results.rVspUnfTenth[index11] + gv.Results.rVlsUnfTenth[index11] >= 0) ? lp : 1;
            sp = f * gv.Results.rVspUnfTenth[index11];
            ls = f * gv.Results.rVlsUnfTenth[index11];
            wa = Math.Min(0, Math.Min(gv.Results.rVwpUnfTenth[index11], gv.Results.rVgwUnfTenth[index11]));
            ll = gv.Results.rVllnegUnfTenth[index12];
            eq = gv.Results.rVeqUnfTenthNeg[index11];

            gv.Results.fshrn[index11] = LoadCombinations(cp.AREMALoadCombinations, dl, ev, dw, sp, ls, wa, eq, ll, false, jointTest, cp.AREMAWaterLC);

            #endregion
        }

        /// <summary>
        /// Returns the largest result over the enabled groups when findMax is true, and the
        /// smallest otherwise. The list must hold at least 11 entries, because indexes 0 to 10 are
        /// read directly. Dead multipliers apply to DL+EV+DW, live multipliers to LL+LS, and the
        /// earth pressure multiplier to EH. For example, factors 1.4/1.7/1.3 with dead 5, live 2
        /// and EH 3 give 7 + 3.4 + 3.9 = 14.3. The order of evaluation does not change the result.
        /// </summary>
        private static Double LoadCombinations(List<AremaLoadCombo> LoadComboInfo, Double DL, Double EV, Double DW, Double EH, Double LS, Double WA, Double EQ, Double LL, Boolean findMax, Boolean jointTest, Double WALoadFactor)
        {

            double DeadMultiplier, LiveMultiplier, EarthPressureMultiplier, EarthQuakeMultiplier, i;
            double value;

            double DeadLoad = DL + EV + DW;
            double LiveLoad = LL + LS;

            // When entry 0 is disabled, the running value starts at 0, which then takes part in
            // every later Max or Min. A maximum therefore cannot fall below 0 and a minimum cannot
            // rise above 0.
            if (LoadComboInfo[0].Enabled)
            {
                DeadMultiplier = LoadComboInfo[0].Dead;
                LiveMultiplier = LoadComboInfo[0].Live;
                EarthPressureMultiplier = LoadComboInfo[0].EarthPressure;

                value = DeadMultiplier * DeadLoad + LiveMultiplier * LiveLoad + EarthPressureMultiplier * EH;
            }
            else
                value = 0;

            if (LoadComboInfo[1].Enabled)
            {
                DeadMultiplier = LoadComboInfo[1].Dead;
                LiveMultiplier = LoadComboInfo[1].Live;
                EarthPressureMultiplier = LoadComboInfo[1].EarthPressure;

                i = DeadMultiplier * DeadLoad + LiveMultiplier * LiveLoad + EarthPressureMultiplier * EH;

                value = (findMax == true) ? Math.Max(value, i) : Math.Min(value, i);
            }

            // Entries 2, 5, 9 and 10 leave out live load and use only their dead and earth
            // pressure multipliers.
            if (LoadComboInfo[2].Enabled)
            {
                DeadMultiplier = LoadComboInfo[2].Dead;
                EarthPressureMultiplier = LoadComboInfo[2].EarthPressure;

                i = DeadMultiplier * DeadLoad + EarthPressureMultiplier * EH;

                value = (findMax == true) ? Math.Max(value, i) : Math.Min(value, i);            
            }

            if (LoadComboInfo[5].Enabled)
            {
                DeadMultiplier = LoadComboInfo[5].Dead;
                EarthPressureMultiplier = LoadComboInfo[5].EarthPressure;

                i = DeadMultiplier * DeadLoad + EarthPressureMultiplier * EH;

                value = (findMax == true) ? Math.Max(value, i) : Math.Min(value, i);            
            }

            if (LoadComboInfo[3].Enabled)
            {
                DeadMultiplier = LoadComboInfo[3].Dead;
                LiveMultiplier = LoadComboInfo[3].Live;
                EarthPressureMultiplier = LoadComboInfo[3].EarthPressure;

                i = DeadMultiplier * DeadLoad + LiveMultiplier * LiveLoad + EarthPressureMultiplier * EH;

                value = (findMax == true) ? Math.Max(value, i) : Math.Min(value, i);            
            }

            if (LoadComboInfo[4].Enabled)
            {
                DeadMultiplier = LoadComboInfo[4].Dead;
                LiveMultiplier = LoadComboInfo[4].Live;
                EarthPressureMultiplier = LoadComboInfo[4].EarthPressure;

                i = DeadMultiplier * DeadLoad + LiveMultiplier * LiveLoad + EarthPressureMultiplier * EH;

                value = (findMax == true) ? Math.Max(value, i) : Math.Min(value, i);            
            }

            if (LoadComboInfo[6].Enabled)
            {
                DeadMultiplier = LoadComboInfo[6].Dead;
                LiveMultiplier = LoadComboInfo[6].Live;
                EarthPressureMultiplier = LoadComboInfo[6].EarthPressure;

                i = DeadMultiplier * DeadLoad + LiveMultiplier * LiveLoad + EarthPressureMultiplier * EH;

                value = (findMax == true) ? Math.Max(value, i) : Math.Min(value, i);            
            }

            if (LoadComboInfo[8].Enabled)
            {
                DeadMultiplier = LoadComboInfo[8].Dead;
                LiveMultiplier = LoadComboInfo[8].Live;
                EarthPressureMultiplier = LoadComboInfo[8].EarthPressure;

                i = DeadMultiplier * DeadLoad + LiveMultiplier * LiveLoad + EarthPressureMultiplier * EH;

                value = (findMax == true) ? Math.Max(value, i) : Math.Min(value, i);            
            }

            // Entry 7 is the only group that adds the earthquake effect, on top of dead and earth
            // pressure.
            if (LoadComboInfo[7].Enabled)
            {
                DeadMultiplier = LoadComboInfo[7].Dead;
                EarthPressureMultiplier = LoadComboInfo[7].EarthPressure;
                EarthQuakeMultiplier = LoadComboInfo[7].Earthquake;

                i = DeadMultiplier * DeadLoad + EarthPressureMultiplier * EH + EarthQuakeMultiplier * EQ;

                value = (findMax == true) ? Math.Max(value, i) : Math.Min(value, i);            
            }

            if (LoadComboInfo[9].Enabled)
            {
                DeadMultiplier = LoadComboInfo[9].Dead;
                EarthPressureMultiplier = LoadComboInfo[9].EarthPressure;

                i = DeadMultiplier * DeadLoad + EarthPressureMultiplier * EH;

                value = (findMax == true) ? Math.Max(value, i) : Math.Min(value, i);            
            }

            if (LoadComboInfo[10].Enabled)
            {
                DeadMultiplier = LoadComboInfo[10].Dead;
                EarthPressureMultiplier = LoadComboInfo[10].EarthPressure;

                i = DeadMultiplier * DeadLoad + EarthPressureMultiplier * EH;

                value = (findMax == true) ? Math.Max(value, i) : Math.Min(value, i);            
            }


            if (jointTest == true)
            {
                // The water case factors DL alone plus WA; EV and DW are not included. For
                // example, WALoadFactor 1.5 with DL 4 and WA 2 gives 9.
                double water_load = WALoadFactor * (DL + WA);
                value = (findMax == true) ? Math.Max(value, water_load) : Math.Min(value, water_load);
            }

            return value;
        }

        /// <summary>
        /// Builds unfactored service sums for one point. Each sum adds all dead terms, the earth
        /// pressure and surcharge pair scaled by f, the water term scaled by b, and the positive or
        /// negative live load. The method parameter is not read.
        /// </summary>
        private static void ServiceLoadCombination(ref GlobalVariables gv, DesignMethodTypes method, Int32 index11, Int32 index12)
        {
            #region LFD Moment Combinations

            // f starts at the soil pressure ratio and becomes 1 when the moment-based earth
            // pressure and surcharge sum is non-negative. The positive axial sum reuses this
            // moment-based f.
            double f = gv.Fill.rSoilPressRatio;
            double b = 0;
            if (gv.Results.rMspUnfTenth[index11] + gv.Results.rMlsUnfTenth[index11] >= 0)
                f = 1;
            // b is 1 only for a non-negative water moment, so water is added to the positive sums
            // only when it acts in that direction. The negative block below does the reverse.
            if (gv.Results.rMwpUnfTenth[index11] >= 0)
                b = 1;
            gv.Results.fmomp[index11] = gv.Results.rMdlUnfTenth[index11] + gv.Results.rMevUnfTenth[index11] + gv.Results.rMdwUnfTenth[index11] + f * gv.Results.rMspUnfTenth[index11] + f * gv.Results.rMlsUnfTenth[index11] + b * gv.Results.rMwpUnfTenth[index11] + gv.Results.rMllposUnfTenth[index12];
            gv.Results.fpldp[index11] = gv.Results.rPdlUnfTenth[index11] + gv.Results.rPevUnfTenth[index11] + gv.Results.rPdwUnfTenth[index11] + f * gv.Results.rPspUnfTenth[index11] + f * gv.Results.rPlsUnfTenth[index11] + b * gv.Results.rPwpUnfTenth[index11] + gv.Results.rPllposUnfTenth[index12];

            // Keeps the service moment and axial values in the x- arrays.
            // SaveLoadCombinationResults later stores these as SLD values, after the f- arrays may
            // have been replaced by factored ones.
            gv.Results.xmomp[index11] = gv.Results.fmomp[index11];
            gv.Results.xpldp[index11] = gv.Results.fpldp[index11];

            f = 1; b = 1;
            if (gv.Results.rMspUnfTenth[index11] + gv.Results.rMlsUnfTenth[index11] >= 0)
                f = gv.Fill.rSoilPressRatio;
            if (gv.Results.rMwpUnfTenth[index11] >= 0)
                b = 0;
            gv.Results.fmomn[index11] = gv.Results.rMdlUnfTenth[index11] + gv.Results.rMevUnfTenth[index11] + gv.Results.rMdwUnfTenth[index11] + f * gv.Results.rMspUnfTenth[index11] + f * gv.Results.rMlsUnfTenth[index11] + b * gv.Results.rMwpUnfTenth[index11] + gv.Results.rMllnegUnfTenth[index12];
            gv.Results.fpldn[index11] = gv.Results.rPdlUnfTenth[index11] + gv.Results.rPevUnfTenth[index11] + gv.Results.rPdwUnfTenth[index11] + f * gv.Results.rPspUnfTenth[index11] + f * gv.Results.rPlsUnfTenth[index11] + b * gv.Results.rPwpUnfTenth[index11] + gv.Results.rPllnegUnfTenth[index12];
            gv.Results.xmomn[index11] = gv.Results.fmomn[index11];
            gv.Results.xpldn[index11] = gv.Results.fpldn[index11];

            // Shear picks its own f and b from the shear terms and does not reuse the moment-based
            // choice.
            f = gv.Fill.rSoilPressRatio; b = 0;
            if (gv.Results.rVspUnfTenth[index11] + gv.Results.rVlsUnfTenth[index11] >= 0)
                f = 1;
            if (gv.Results.rVwpUnfTenth[index11] >= 0)
                b = 1;
            gv.Results.fshrp[index11] = gv.Results.rVdlUnfTenth[index11] + gv.Results.rVevUnfTenth[index11] + gv.Results.rVdwUnfTenth[index11] + f * gv.Results.rVspUnfTenth[index11] + f * gv.Results.rVlsUnfTenth[index11] + b * gv.Results.rVwpUnfTenth[index11] + gv.Results.rVllposUnfTenth[index12];

            f = b = 1;
            // The negative-shear test checks only the sign of rVspUnfTenth, not the sign of its
            // sum with rVlsUnfTenth.
            if (gv.Results.rVspUnfTenth[index11] >= 0)
                f = gv.Fill.rSoilPressRatio;
            if (gv.Results.rVwpUnfTenth[index11] >= 0)
                b = 0;
            gv.Results.fshrn[index11] = gv.Results.rVdlUnfTenth[index11] + gv.Results.rVevUnfTenth[index11] + gv.Results.rVdwUnfTenth[index11] + f * gv.Results.rVspUnfTenth[index11] + f * gv.Results.rVlsUnfTenth[index11] + b * gv.Results.rVwpUnfTenth[index11] + gv.Results.rVllnegUnfTenth[index12];

            // Taken from the service moments before any load factor overwrite, so these arrays
            // always hold service values.
            gv.Results.faldmp[index11] = gv.Results.fmomp[index11];
            gv.Results.faldmn[index11] = gv.Results.fmomn[index11];

            #endregion
        }

        /// <summary>
        /// Moves the point's f- and x- results into the LFD and SLD arrays at index12, either by
        /// overwriting or by keeping a running envelope.
        /// </summary>
        private static void SaveLoadCombinationResults(Int32 index11, Int32 index12, ref GlobalVariables gv)
        {
            
            // When iResetStorage is 0 or 1, the stored values are overwritten outright, which
            // starts a new envelope for this point.
            if (gv.Analysis.iResetStorage <= 1)
            {
                gv.Results.rMposLFDTenth[index12] = gv.Results.fmomp[index11];
                gv.Results.rMnegLFDTenth[index12] = gv.Results.fmomn[index11];
                gv.Results.rPposLFDTenth[index12] = gv.Results.fpldp[index11];
                gv.Results.rPnegLFDTenth[index12] = gv.Results.fpldn[index11];
                gv.Results.rVposLFDTenth[index12] = gv.Results.fshrp[index11];
                gv.Results.rVnegLFDTenth[index12] = gv.Results.fshrn[index11];

                gv.Results.rMposSLDTenth[index12] = gv.Results.xmomp[index11];
                gv.Results.rMnegSLDTenth[index12] = gv.Results.xmomn[index11];
                gv.Results.rPposSLDTenth[index12] = gv.Results.xpldp[index11];
                gv.Results.rPnegSLDTenth[index12] = gv.Results.xpldn[index11];
                gv.Results.rVposSLDTenth[index12] = gv.Results.fshrp[index11];
                gv.Results.rVnegSLDTenth[index12] = gv.Results.fshrn[index11];
            }
            else
            {
                // A larger positive moment replaces the stored one. Its axial value and the SLD
                // moment and axial values are replaced with it, so they stay from the same pass as
                // the governing moment rather than each holding its own extreme.
                if (gv.Results.rMposLFDTenth[index12] < gv.Results.fmomp[index11])
                {
                    gv.Results.rMposLFDTenth[index12] = gv.Results.fmomp[index11];
                    gv.Results.rPposLFDTenth[index12] = gv.Results.fpldp[index11];

                    gv.Results.rMposSLDTenth[index12] = gv.Results.xmomp[index11];
                    gv.Results.rPposSLDTenth[index12] = gv.Results.xpldp[index11];
                }

                // The negative envelope keeps the most negative moment, with its axial and SLD
                // values replaced together in the same way.
                if (gv.Results.rMnegLFDTenth[index12] > gv.Results.fmomn[index11])
                {
                    gv.Results.rMnegLFDTenth[index12] = gv.Results.fmomn[index11];
                    gv.Results.rPnegLFDTenth[index12] = gv.Results.fpldn[index11];

                    gv.Results.rMnegSLDTenth[index12] = gv.Results.xmomn[index11];
                    gv.Results.rPnegSLDTenth[index12] = gv.Results.xpldn[index11];
                }

                // The shear SLD arrays take the same f- shear value as LFD, because
                // ServiceLoadCombination has no separate x- copy for shear.
                if (gv.Results.rVposLFDTenth[index12] < gv.Results.fshrp[index11])
                {
                    gv.Results.rVposLFDTenth[index12] = gv.Results.fshrp[index11];
                    gv.Results.rVposSLDTenth[index12] = gv.Results.fshrp[index11];
                }

                if (gv.Results.rVnegLFDTenth[index12] > gv.Results.fshrn[index11])
                {
                    gv.Results.rVnegLFDTenth[index12] = gv.Results.fshrn[index11];
                    gv.Results.rVnegSLDTenth[index12] = gv.Results.fshrn[index11];
                }
            }
        }

        #endregion
    }
}

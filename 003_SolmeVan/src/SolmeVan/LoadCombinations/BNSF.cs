/*
 * Applies four more factored combinations at one member point and folds each into the LFD result
 * arrays that AREMA.SaveLoadCombinationResults has already filled at index12. Every combination
 * has the same form: LoadFactorGamma times the sum of rBetaDSTND times the dead terms plus a
 * scaled earth pressure term, plus a live factor times the live load. The four differ in the
 * coefficient used, whether rMlsUnfTenth-type terms are included, and whether live load is
 * present. Only the LFD envelopes change; the SLD arrays are not touched.
 */
using System;



namespace SolmeVan.LoadCombinations
{
    /// <summary>
    /// All state lives in the GlobalVariables passed by ref, so the class keeps no fields of its
    /// own.
    /// </summary>
    public static class BNSF
    {
        #region Public Methods

        /// <summary>
        /// The four combinations run in sequence against the same stored envelope. Each can only
        /// raise the positive values or lower the negative ones, so their order does not change the
        /// final result.
        /// </summary>
        public static void SumLoadFactorCombos(CulvertProject oCulvertData, ref GlobalVariables gv, Int32 index11, Int32 index12)
        {
            LoadCombination_1(oCulvertData, ref gv, index11, index12);
            LoadCombination_2(oCulvertData, ref gv, index11, index12);
            LoadCombination_3(oCulvertData, ref gv, index11, index12);
            LoadCombination_4(oCulvertData, ref gv, index11, index12);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Uses the minimum lateral pressure coefficient and scales only the rMspUnfTenth-type
        /// earth term, leaving out the rMlsUnfTenth-type terms.
        /// </summary>
        private static void LoadCombination_1(CulvertProject oCulvertData, ref GlobalVariables gv, Int32 index11, Int32 index12)
        {
            #region BNSF Load Combination 1 (Moment/Shear) Pos

            Double s = oCulvertData.LateralPressureCoefficientMin;
            // The live factor is rBetaLISTND for Strength_I trucks and rBetaLIbSTND for any other
            // load factor type.
            Double f = (oCulvertData.Truck.LoadFactorType == Evvivex.TruckLoadFactors.Strength_I) ? gv.AnalysisModel.rBetaLISTND : gv.AnalysisModel.rBetaLIbSTND;

            // For example, gamma 1.3, rBetaDSTND 1.0, dead terms summing to 10, s 0.5,
            // rMspUnfTenth 4, f 2 and live 3 give 1.3 * (10 + 2 + 6) = 23.4. The positive and
            // negative results differ only in which live-load array they read.
            Double fmomp = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rMdlUnfTenth[index11] + gv.Results.rMevUnfTenth[index11] + gv.Results.rMdwUnfTenth[index11] + s * gv.Results.rMspUnfTenth[index11]) + f * gv.Results.rMllposUnfTenth[index12]);
            Double fpldp = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rPdlUnfTenth[index11] + gv.Results.rPevUnfTenth[index11] + gv.Results.rPdwUnfTenth[index11] + s * gv.Results.rPspUnfTenth[index11]) + f * gv.Results.rPllposUnfTenth[index12]);
            // Moment/Shear Neg
            Double fmomn = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rMdlUnfTenth[index11] + gv.Results.rMevUnfTenth[index11] + gv.Results.rMdwUnfTenth[index11] + s * gv.Results.rMspUnfTenth[index11]) + f * gv.Results.rMllnegUnfTenth[index12]);
            Double fpldn = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rPdlUnfTenth[index11] + gv.Results.rPevUnfTenth[index11] + gv.Results.rPdwUnfTenth[index11] + s * gv.Results.rPspUnfTenth[index11]) + f * gv.Results.rPllnegUnfTenth[index12]);

            // Shear Pos
            Double fshrp = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rVdlUnfTenth[index11] + gv.Results.rVevUnfTenth[index11] + gv.Results.rVdwUnfTenth[index11] + s * gv.Results.rVspUnfTenth[index11]) + f * gv.Results.rVllposUnfTenth[index12]);
            // Shear Neg
            Double fshrn = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rVdlUnfTenth[index11] + gv.Results.rVevUnfTenth[index11] + gv.Results.rVdwUnfTenth[index11] + s * gv.Results.rVspUnfTenth[index11]) + f * gv.Results.rVllnegUnfTenth[index12]);

            // Index11 results are read, but the results are written only at index12.
            StoreLoadCombinationResults(ref gv, fmomp, fpldp, fmomn, fpldn, fshrp, fshrn, index12);

            #endregion
        }

        private static void LoadCombination_2(CulvertProject oCulvertData, ref GlobalVariables gv, Int32 index11, Int32 index12)
        {
            #region BNSF Load Combination 2 (Moment/Shear) Pos

            // Same as combination 1, except the coefficient multiplies the sum of both earth
            // terms, rMspUnfTenth plus rMlsUnfTenth and the matching P and V terms.
            Double s = oCulvertData.LateralPressureCoefficientMin;
            Double f = (oCulvertData.Truck.LoadFactorType == Evvivex.TruckLoadFactors.Strength_I) ? gv.AnalysisModel.rBetaLISTND : gv.AnalysisModel.rBetaLIbSTND;

            Double fmomp = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rMdlUnfTenth[index11] + gv.Results.rMevUnfTenth[index11] + gv.Results.rMdwUnfTenth[index11] + s * (gv.Results.rMspUnfTenth[index11] + gv.Results.rMlsUnfTenth[index11])) + f * gv.Results.rMllposUnfTenth[index12]);
            Double fpldp = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rPdlUnfTenth[index11] + gv.Results.rPevUnfTenth[index11] + gv.Results.rPdwUnfTenth[index11] + s * (gv.Results.rPspUnfTenth[index11] + gv.Results.rPlsUnfTenth[index11])) + f * gv.Results.rPllposUnfTenth[index12]);
            // Moment/Shear Neg
            Double fmomn = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rMdlUnfTenth[index11] + gv.Results.rMevUnfTenth[index11] + gv.Results.rMdwUnfTenth[index11] + s * (gv.Results.rMspUnfTenth[index11] + gv.Results.rMlsUnfTenth[index11])) + f * gv.Results.rMllnegUnfTenth[index12]);
            Double fpldn = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rPdlUnfTenth[index11] + gv.Results.rPevUnfTenth[index11] + gv.Results.rPdwUnfTenth[index11] + s * (gv.Results.rPspUnfTenth[index11] + gv.Results.rPlsUnfTenth[index11])) + f * gv.Results.rPllnegUnfTenth[index12]);

            // Shear Pos
            Double fshrp = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rVdlUnfTenth[index11] + gv.Results.rVevUnfTenth[index11] + gv.Results.rVdwUnfTenth[index11] + s * (gv.Results.rVspUnfTenth[index11] + gv.Results.rVlsUnfTenth[index11])) + f * gv.Results.rVllposUnfTenth[index12]);
            // Shear Neg
            Double fshrn = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rVdlUnfTenth[index11] + gv.Results.rVevUnfTenth[index11] + gv.Results.rVdwUnfTenth[index11] + s * (gv.Results.rVspUnfTenth[index11] + gv.Results.rVlsUnfTenth[index11])) + f * gv.Results.rVllnegUnfTenth[index12]);

            StoreLoadCombinationResults(ref gv, fmomp, fpldp, fmomn, fpldn, fshrp, fshrn, index12);

            #endregion
        }

        /// <summary>
        /// Same form as combination 2, with the maximum lateral pressure coefficient in place of
        /// the minimum.
        /// </summary>
        private static void LoadCombination_3(CulvertProject oCulvertData, ref GlobalVariables gv, Int32 index11, Int32 index12)
        {
            #region BNSF Load Combination 3 (Moment/Shear) Pos

            Double s = oCulvertData.LateralPressureCoefficientMax;
            Double f = (oCulvertData.Truck.LoadFactorType == Evvivex.TruckLoadFactors.Strength_I) ? gv.AnalysisModel.rBetaLISTND : gv.AnalysisModel.rBetaLIbSTND;

            Double fmomp = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rMdlUnfTenth[index11] + gv.Results.rMevUnfTenth[index11] + gv.Results.rMdwUnfTenth[index11] + s * (gv.Results.rMspUnfTenth[index11] + gv.Results.rMlsUnfTenth[index11])) + f * gv.Results.rMllposUnfTenth[index12]);
            Double fpldp = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rPdlUnfTenth[index11] + gv.Results.rPevUnfTenth[index11] + gv.Results.rPdwUnfTenth[index11] + s * (gv.Results.rPspUnfTenth[index11] + gv.Results.rPlsUnfTenth[index11])) + f * gv.Results.rPllposUnfTenth[index12]);
            // Moment/Shear Neg
            Double fmomn = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rMdlUnfTenth[index11] + gv.Results.rMevUnfTenth[index11] + gv.Results.rMdwUnfTenth[index11] + s * (gv.Results.rMspUnfTenth[index11] + gv.Results.rMlsUnfTenth[index11])) + f * gv.Results.rMllnegUnfTenth[index12]);
            Double fpldn = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rPdlUnfTenth[index11] + gv.Results.rPevUnfTenth[index11] + gv.Results.rPdwUnfTenth[index11] + s * (gv.Results.rPspUnfTenth[index11] + gv.Results.rPlsUnfTenth[index11])) + f * gv.Results.rPllnegUnfTenth[index12]);

            // Shear Pos
            Double fshrp = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rVdlUnfTenth[index11] + gv.Results.rVevUnfTenth[index11] + gv.Results.rVdwUnfTenth[index11] + s * (gv.Results.rVspUnfTenth[index11] + gv.Results.rVlsUnfTenth[index11])) + f * gv.Results.rVllposUnfTenth[index12]);
            // Shear Neg
            Double fshrn = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rVdlUnfTenth[index11] + gv.Results.rVevUnfTenth[index11] + gv.Results.rVdwUnfTenth[index11] + s * (gv.Results.rVspUnfTenth[index11] + gv.Results.rVlsUnfTenth[index11])) + f * gv.Results.rVllnegUnfTenth[index12]);

            StoreLoadCombinationResults(ref gv, fmomp, fpldp, fmomn, fpldn, fshrp, fshrn, index12);

            #endregion
        }

        /// <summary>
        /// Uses the maximum coefficient with no live load term.
        /// </summary>
        private static void LoadCombination_4(CulvertProject oCulvertData, ref GlobalVariables gv, Int32 index11, Int32 index12)
        {
            #region BNSF Load Combination 4 (Moment/Shear) Pos

            Double s = oCulvertData.LateralPressureCoefficientMax;
            Double f = (oCulvertData.Truck.LoadFactorType == Evvivex.TruckLoadFactors.Strength_I) ? gv.AnalysisModel.rBetaLISTND : gv.AnalysisModel.rBetaLIbSTND;

            // With no live term, the positive and negative values are identical. They can move
            // whichever envelope they exceed.
            Double fmomp = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rMdlUnfTenth[index11] + gv.Results.rMevUnfTenth[index11] + gv.Results.rMdwUnfTenth[index11] + s * (gv.Results.rMspUnfTenth[index11] + gv.Results.rMlsUnfTenth[index11])));
            Double fpldp = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rPdlUnfTenth[index11] + gv.Results.rPevUnfTenth[index11] + gv.Results.rPdwUnfTenth[index11] + s * (gv.Results.rPspUnfTenth[index11] + gv.Results.rPlsUnfTenth[index11])));
            // Moment/Shear Neg
            Double fmomn = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rMdlUnfTenth[index11] + gv.Results.rMevUnfTenth[index11] + gv.Results.rMdwUnfTenth[index11] + s * (gv.Results.rMspUnfTenth[index11] + gv.Results.rMlsUnfTenth[index11])));
            Double fpldn = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rPdlUnfTenth[index11] + gv.Results.rPevUnfTenth[index11] + gv.Results.rPdwUnfTenth[index11] + s * (gv.Results.rPspUnfTenth[index11] + gv.Results.rPlsUnfTenth[index11])));

            // Shear Pos
            Double fshrp = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rVdlUnfTenth[index11] + gv.Results.rVevUnfTenth[index11] + gv.Results.rVdwUnfTenth[index11] + s * (gv.Results.rVspUnfTenth[index11] + gv.Results.rVlsUnfTenth[index11])));
            // Shear Neg
            Double fshrn = oCulvertData.LoadFactorGamma * (gv.AnalysisModel.rBetaDSTND * (gv.Results.rVdlUnfTenth[index11] + gv.Results.rVevUnfTenth[index11] + gv.Results.rVdwUnfTenth[index11] + s * (gv.Results.rVspUnfTenth[index11] + gv.Results.rVlsUnfTenth[index11])));

            StoreLoadCombinationResults(ref gv, fmomp, fpldp, fmomn, fpldn, fshrp, fshrn, index12);

            #endregion
        }

        /// <summary>
        /// Updates the stored LFD envelopes only where a new value is more extreme. Each axial
        /// value is replaced together with its moment, so the stored axial stays from the
        /// combination that governs the moment. For example, a stored 50 and a new 62 replace both
        /// the moment and the axial; a new 45 leaves both unchanged.
        /// </summary>
        private static void StoreLoadCombinationResults(ref GlobalVariables gv, Double fmomp, Double fpldp, Double fmomn, Double fpldn, Double fshrp, Double fshrn, Int32 index12)
        {
            if (gv.Results.rMposLFDTenth[index12] < fmomp)
            {
                gv.Results.rMposLFDTenth[index12] = fmomp;
                gv.Results.rPposLFDTenth[index12] = fpldp;
            }

            if (gv.Results.rMnegLFDTenth[index12] > fmomn)
            {
                gv.Results.rMnegLFDTenth[index12] = fmomn;
                gv.Results.rPnegLFDTenth[index12] = fpldn;
            }

            // Shear has no paired value, so only the shear envelope itself changes.
            if (gv.Results.rVposLFDTenth[index12] < fshrp)
                gv.Results.rVposLFDTenth[index12] = fshrp;

            if (gv.Results.rVnegLFDTenth[index12] > fshrn)
                gv.Results.rVnegLFDTenth[index12] = fshrn;
        }

        #endregion

        #region Methods Used For Testing

        /// <summary>
        /// Each wrapper runs one private combination directly. It writes into gv's LFD arrays just
        /// as SumLoadFactorCombos would.
        /// </summary>
        public static void TESTING_LoadCombination1(CulvertProject CP, ref GlobalVariables gv, Int32 index11, Int32 index12) { LoadCombination_1(CP, ref gv, index11, index12); }
        public static void TESTING_LoadCombination2(CulvertProject CP, ref GlobalVariables gv, Int32 index11, Int32 index12) { LoadCombination_2(CP, ref gv, index11, index12); }
        public static void TESTING_LoadCombination3(CulvertProject CP, ref GlobalVariables gv, Int32 index11, Int32 index12) { LoadCombination_3(CP, ref gv, index11, index12); }
        public static void TESTING_LoadCombination4(CulvertProject CP, ref GlobalVariables gv, Int32 index11, Int32 index12) { LoadCombination_4(CP, ref gv, index11, index12); }

        #endregion
    }
}

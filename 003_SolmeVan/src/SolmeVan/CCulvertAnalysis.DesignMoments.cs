/*
 * Turns moment and axial results stored at tenth points along each frame member into design values
 * at that member's critical sections. For each valid member it finds the two tenth points that
 * bracket the start and end critical distances held in gv.Steel and interpolates between them. At
 * the section typed TopOfBottomSlab it keeps the larger of the 0.4 and 0.5 points. Members 1, 2
 * and 4 also fill EndSkewBottomSlab and move BeginSkewBottomSlab to the 0.4/0.5 points. When the
 * load-factor method is selected, the same is done for factored results and for each unfactored
 * load component. Results go into the shared gv.Results and gv.CriticleSec arrays, then the
 * load-combination arrays are handed to the ResultsLibrary entry for this truck and fill depth.
 */
#region

using System;

#endregion

namespace SolmeVan {
    public partial class CCulvertAnalysis {
        /// <summary>
        /// Reads the tenth-point arrays in gv.Results, so they must be filled before this runs. It
        /// also changes shared state beyond its outputs: gv.Steel.dnf and dnl are left reduced to a
        /// fraction of a tenth, and the c1 field may be left at 1.0 for LRFD.
        /// </summary>
        private void ComputeDesignMoments(CulvertProject cp, ref ResultsLibrary Results) {
            // Declared outside the member loop but filled only once, after every member has been
            // processed.
            ResultsLibrary.LoadComboArrays arrs;
            for ( var i = 1; i <= gv.AnalysisModel.iTotMembers; i++ ) {
                // Offset into the arrays that store 11 values per member (tenth points 0 to 10),
                // such as the unfactored component moments and faldmp/faldmn; member 3 starts at
                // 22.
                var I5 = (i - 1) * 11;
                // Offset into the arrays that store 12 values per member, such as the factored
                // SLD/LFD and live-load tenth-point arrays; member 3 starts at 24, and its point
                // 10 is at 34.
                var indexOffset = (i - 1) * 12;
                // The default section type receives the results interpolated near the member start
                // (from dnf). index3 first receives the end results (from dnl), and index2
                // receives the 0.4/0.5 point results.
                var index = IndexIntoCriticalSectionArray(i);
                var index2 = IndexIntoCriticalSectionArray(i, CSType.TopOfBottomSlab);
                var index3 = IndexIntoCriticalSectionArray(i, CSType.BeginSkewBottomSlab);
                var index4 = IndexIntoCriticalSectionArray(i, CSType.EndSkewBottomSlab);
                // The indexes above are computed for every member, but nothing is read or written
                // for members rejected here.
                if (!ValidCurrentMember(i, cp.NumberOfBoxes, cp.CulvertDesignType)) {
                    continue;
                }

                // Runs before gv.Steel.dnf and dnl are read below, so any change it makes to them
                // is reflected in the bracketing points.
                AdjustCriticalSectionForHaunches(i, cp);
                // k1 is the first tenth point at or beyond the start distance dnf; with dnf =
                // 0.25, k1 = ceil(2.5) = 3 and k2 = 4.
                gv.CriticleSec.k1 = (int)Math.Ceiling(gv.Steel.dnf * 10.0);
                gv.CriticleSec.k2 = gv.CriticleSec.k1 + 1;
                // k3 counts back from the member end; with dnl = 0.25, k3 = 11 - floor(2.5) = 9
                // and k4 = 8.
                gv.CriticleSec.k3 = 11 - (int)Math.Floor(gv.Steel.dnl * 10.0);
                gv.CriticleSec.k4 = gv.CriticleSec.k3 - 1;
                // With dnf = 0.25, i2 = 2 and k = 3, so points 0.2 and 0.3 bracket the section.
                // When dnf is 0, k1 is 0, and the test keeps i2 = 0 and k = 1 instead of -1 and 0.
                var i2 = gv.CriticleSec.k1 > 0 ? gv.CriticleSec.k1 - 1 : gv.CriticleSec.k1;
                var k = gv.CriticleSec.k1 > 0 ? gv.CriticleSec.k2 - 1 : gv.CriticleSec.k2;
                // With dnl = 0.25, i3 = 8 and i4 = 7, so points 0.8 and 0.7 bracket the section at
                // 0.75 of the length.
                var i3 = gv.CriticleSec.k3 - 1;
                var i4 = gv.CriticleSec.k4 - 1;
                // index5 to index8 address the 11-per-member arrays, and index9 to index12 address
                // the 12-per-member arrays, for the same four tenth points.
                var index5 = i2 + I5;
                var index6 = k + I5;
                var index7 = i3 + I5;
                var index8 = i4 + I5;
                var index9 = i2 + indexOffset;
                var index10 = k + indexOffset;
                var index11 = i3 + indexOffset;
                var index12 = i4 + indexOffset;
                // Subtracts tenths until dnf is at most 0.1, leaving its offset past the lower
                // bracketing point; 0.25 becomes 0.15, then 0.05. The reduced value is written
                // back to gv.Steel.dnf and stays there after this method.
                while (gv.Steel.dnf > 0.1) {
                    gv.Steel.dnf -= 0.1;
                }

                // Same reduction for the end distance; dnl = 0.25 becomes 0.05.
                while (gv.Steel.dnl > 0.1) {
                    gv.Steel.dnl -= 0.1;
                }

                // The weight (0.1 - dnf) / 0.1 gives 0.5 for a reduced dnf of 0.05. The interior
                // bracketing point (k) is passed first and the point nearer the member start (i2)
                // second, the same order used for every start interpolation below.
                gv.Results.rMdesignSLD[index] = Interpolate(gv.Results.rMnegSLDTenth[index10],
                    gv.Results.rMnegSLDTenth[index9], (0.1 - gv.Steel.dnf) / 0.1);
                // Six unfactored components are interpolated separately and then summed into one
                // non-live-load total for the section.
                var unfRes1 = Interpolate(gv.Results.rMdlUnfTenth[index6], gv.Results.rMdlUnfTenth[index5],
                    (0.1 - gv.Steel.dnf) / 0.1);
                var unfRes2 = Interpolate(gv.Results.rMevUnfTenth[index6], gv.Results.rMevUnfTenth[index5],
                    (0.1 - gv.Steel.dnf) / 0.1);
                var unfRes3 = Interpolate(gv.Results.rMdwUnfTenth[index6], gv.Results.rMdwUnfTenth[index5],
                    (0.1 - gv.Steel.dnf) / 0.1);
                var unfRes4 = Interpolate(gv.Results.rMspUnfTenth[index6], gv.Results.rMspUnfTenth[index5],
                    (0.1 - gv.Steel.dnf) / 0.1);
                var unfRes5 = Interpolate(gv.Results.rMlsUnfTenth[index6], gv.Results.rMlsUnfTenth[index5],
                    (0.1 - gv.Steel.dnf) / 0.1);
                var unfRes6 = Interpolate(gv.Results.rMwpUnfTenth[index6], gv.Results.rMwpUnfTenth[index5],
                    (0.1 - gv.Steel.dnf) / 0.1);
                gv.Results.rMnonllSumUnfSLD[index] = unfRes1 + unfRes2 + unfRes3 + unfRes4 + unfRes5 + unfRes6;
                // Live load at the start uses the negative live-load array, which has 12 entries
                // per member, so it takes index10/index9 rather than index6/index5.
                gv.Results.rMllSumUnfSLD[index] = Interpolate(gv.Results.rMllnegUnfTenth[index10],
                    gv.Results.rMllnegUnfTenth[index9], (0.1 - gv.Steel.dnf) / 0.1);
                // Axial force is not interpolated; it is taken at point 0 of the member.
                gv.Results.rPdesignSLD[index] = gv.Results.rPnegSLDTenth[indexOffset];
                // End section: the interior point i4 is passed first and i3, nearer the end,
                // second, weighted by the reduced dnl.
                gv.Results.rMdesignSLD[index3] = Interpolate(gv.Results.rMnegSLDTenth[index12],
                    gv.Results.rMnegSLDTenth[index11], (0.1 - gv.Steel.dnl) / 0.1);
                // End axial force comes from point 10 of this member's 12-entry block.
                gv.Results.rPdesignSLD[index3] = gv.Results.rPnegSLDTenth[10 + indexOffset];
                unfRes1 = Interpolate(gv.Results.rMdlUnfTenth[index8], gv.Results.rMdlUnfTenth[index7],
                    (0.1 - gv.Steel.dnl) / 0.1);
                unfRes2 = Interpolate(gv.Results.rMevUnfTenth[index8], gv.Results.rMevUnfTenth[index7],
                    (0.1 - gv.Steel.dnl) / 0.1);
                unfRes3 = Interpolate(gv.Results.rMdwUnfTenth[index8], gv.Results.rMdwUnfTenth[index7],
                    (0.1 - gv.Steel.dnl) / 0.1);
                unfRes4 = Interpolate(gv.Results.rMspUnfTenth[index8], gv.Results.rMspUnfTenth[index7],
                    (0.1 - gv.Steel.dnl) / 0.1);
                unfRes5 = Interpolate(gv.Results.rMlsUnfTenth[index8], gv.Results.rMlsUnfTenth[index7],
                    (0.1 - gv.Steel.dnl) / 0.1);
                unfRes6 = Interpolate(gv.Results.rMwpUnfTenth[index8], gv.Results.rMwpUnfTenth[index7],
                    (0.1 - gv.Steel.dnl) / 0.1);
                gv.Results.rMnonllSumUnfSLD[index3] = unfRes1 + unfRes2 + unfRes3 + unfRes4 + unfRes5 + unfRes6;
                gv.Results.rMllSumUnfSLD[index3] = Interpolate(gv.Results.rMllnegUnfTenth[index12],
                    gv.Results.rMllnegUnfTenth[index11], (0.1 - gv.Steel.dnl) / 0.1);
                // Starts the TopOfBottomSlab section at the 0.4 point; moment, axial force,
                // unfactored sum and live load are all taken from the same point.
                gv.Results.rMdesignSLD[index2] = gv.Results.rMposSLDTenth[4 + indexOffset];
                gv.Results.rPdesignSLD[index2] = gv.Results.rPposSLDTenth[4 + indexOffset];
                gv.Results.rMnonllSumUnfSLD[index2] = gv.Results.rMdlUnfTenth[4 + I5] + gv.Results.rMevUnfTenth[4 + I5] +
                                                      gv.Results.rMdwUnfTenth[4 + I5] + gv.Results.rMspUnfTenth[4 + I5] +
                                                      gv.Results.rMlsUnfTenth[4 + I5] + gv.Results.rMwpUnfTenth[4 + I5];
                gv.Results.rMllSumUnfSLD[index2] = gv.Results.rMllposUnfTenth[4 + indexOffset];
                // If point 5 has the larger positive moment (for example 30 at point 4 and 32 at
                // point 5), all four values switch to point 5 together, so the axial force and
                // components stay matched to the chosen moment.
                if (gv.Results.rMposSLDTenth[4 + indexOffset] < gv.Results.rMposSLDTenth[5 + indexOffset]) {
                    gv.Results.rMdesignSLD[index2] = gv.Results.rMposSLDTenth[5 + indexOffset];
                    gv.Results.rPdesignSLD[index2] = gv.Results.rPposSLDTenth[5 + indexOffset];
                    gv.Results.rMnonllSumUnfSLD[index2] = gv.Results.rMdlUnfTenth[5 + I5] + gv.Results.rMevUnfTenth[5 + I5] +
                                                          gv.Results.rMdwUnfTenth[5 + I5] + gv.Results.rMspUnfTenth[5 + I5] +
                                                          gv.Results.rMlsUnfTenth[5 + I5] + gv.Results.rMwpUnfTenth[5 + I5];
                    gv.Results.rMllSumUnfSLD[index2] = gv.Results.rMllposUnfTenth[5 + indexOffset];
                }

                // Only members 1, 2 and 4 fill a fourth section; the other members keep the end
                // values in index3.
                switch(i) {
                    case 1:
                    case 2:
                    case 4: {
                            var interp = 0.1 - gv.Steel.dnl;
                            // index4 receives the same end interpolation that index3 received
                            // above, so those end values are kept before index3 is overwritten.
                            gv.Results.rMdesignSLD[index4] = Interpolate(gv.Results.rMnegSLDTenth[index12],
                                gv.Results.rMnegSLDTenth[index11], interp / 0.1);
                            gv.Results.rPdesignSLD[index4] = gv.Results.rPnegSLDTenth[10 + indexOffset];
                            unfRes1 = Interpolate(gv.Results.rMdlUnfTenth[index8], gv.Results.rMdlUnfTenth[index7],
                                interp / 0.1);
                            unfRes2 = Interpolate(gv.Results.rMevUnfTenth[index8], gv.Results.rMevUnfTenth[index7],
                                interp / 0.1);
                            unfRes3 = Interpolate(gv.Results.rMdwUnfTenth[index8], gv.Results.rMdwUnfTenth[index7],
                                interp / 0.1);
                            unfRes4 = Interpolate(gv.Results.rMspUnfTenth[index8], gv.Results.rMspUnfTenth[index7],
                                interp / 0.1);
                            unfRes5 = Interpolate(gv.Results.rMlsUnfTenth[index8], gv.Results.rMlsUnfTenth[index7],
                                interp / 0.1);
                            unfRes6 = Interpolate(gv.Results.rMwpUnfTenth[index8], gv.Results.rMwpUnfTenth[index7],
                                interp / 0.1);
                            gv.Results.rMnonllSumUnfSLD[index4] = unfRes1 + unfRes2 + unfRes3 + unfRes4 + unfRes5 +
                                                                  unfRes6;
                            gv.Results.rMllSumUnfSLD[index4] = Interpolate(gv.Results.rMllnegUnfTenth[index12],
                                gv.Results.rMllnegUnfTenth[index11], interp / 0.1);
                            // index3 is repointed to the negative moment at the 0.4 point,
                            // replacing the end values written earlier for this member.
                            gv.Results.rMdesignSLD[index3] = gv.Results.rMnegSLDTenth[4 + indexOffset];
                            gv.Results.rPdesignSLD[index3] = gv.Results.rPnegSLDTenth[4 + indexOffset];
                            gv.Results.rMnonllSumUnfSLD[index3] = gv.Results.rMdlUnfTenth[4 + I5] +
                                                                  gv.Results.rMevUnfTenth[4 + I5] +
                                                                  gv.Results.rMdwUnfTenth[4 + I5] +
                                                                  gv.Results.rMspUnfTenth[4 + I5] +
                                                                  gv.Results.rMlsUnfTenth[4 + I5] +
                                                                  gv.Results.rMwpUnfTenth[4 + I5];
                            gv.Results.rMllSumUnfSLD[index3] = gv.Results.rMllnegUnfTenth[4 + indexOffset];
                            // Members 2 and 4 stop at the 0.4 point; only member 1 also considers
                            // point 5.
                            if (i != 1) {
                                break;
                            }

                            // Point 5 replaces point 4 only when its negative moment is strictly
                            // smaller; with -20 at point 4 and -25 at point 5, point 5 is used.
                            if (gv.Results.rMnegSLDTenth[4 + indexOffset] <= gv.Results.rMnegSLDTenth[5 + indexOffset]) {
                                break;
                            }

                            gv.Results.rMdesignSLD[index3] = gv.Results.rMnegSLDTenth[5 + indexOffset];
                            gv.Results.rPdesignSLD[index3] = gv.Results.rPnegSLDTenth[5 + indexOffset];
                            gv.Results.rMnonllSumUnfSLD[index3] = gv.Results.rMdlUnfTenth[5 + I5] +
                                                                  gv.Results.rMevUnfTenth[5 + I5] +
                                                                  gv.Results.rMdwUnfTenth[5 + I5] +
                                                                  gv.Results.rMspUnfTenth[5 + I5] +
                                                                  gv.Results.rMlsUnfTenth[5 + I5] +
                                                                  gv.Results.rMwpUnfTenth[5 + I5];
                            gv.Results.rMllSumUnfSLD[index3] = gv.Results.rMllnegUnfTenth[5 + indexOffset];
                            break;
                        }
                }

                // Indexes 4 and 5 have no member offset, so every iteration reads member 1's
                // points and keeps the smaller moment, along with its axial force.
                gv.AnalysisModel.sm31 = gv.Results.rMnegSLDTenth[4];
                gv.AnalysisModel.sp31 = gv.Results.rPnegSLDTenth[4];
                if (gv.Results.rMnegSLDTenth[5] < gv.AnalysisModel.sm31) {
                    gv.AnalysisModel.sm31 = gv.Results.rMnegSLDTenth[5];
                    gv.AnalysisModel.sp31 = gv.Results.rPnegSLDTenth[5];
                }

                // famp/famn use the 11-per-member indexes (index5 to index8) with the same weights
                // as the moments.
                gv.Results.famp[index] = Interpolate(gv.Results.faldmp[index6], gv.Results.faldmp[index5],
                    (0.1 - gv.Steel.dnf) / 0.1);
                gv.Results.famn[index] = Interpolate(gv.Results.faldmn[index6], gv.Results.faldmn[index5],
                    (0.1 - gv.Steel.dnf) / 0.1);
                gv.Results.famp[index3] = Interpolate(gv.Results.faldmp[index8], gv.Results.faldmp[index7],
                    (0.1 - gv.Steel.dnl) / 0.1);
                gv.Results.famn[index3] = Interpolate(gv.Results.faldmn[index8], gv.Results.faldmn[index7],
                    (0.1 - gv.Steel.dnl) / 0.1);
                // The TopOfBottomSlab section takes point 5 directly, with no comparison against
                // point 4.
                gv.Results.famp[index2] = gv.Results.faldmp[5 + I5];
                gv.Results.famn[index2] = gv.Results.faldmn[5 + I5];
                switch(i) {
                    case 1:
                    case 2:
                    case 4:
                        // As with the moments, members 1, 2 and 4 overwrite index3 with a midspan
                        // value, here from point 5.
                        gv.Results.famp[index3] = gv.Results.faldmp[5 + I5];
                        gv.Results.famn[index3] = gv.Results.faldmn[5 + I5];
                        break;
                }

                // Everything from here to the end of the loop body runs only for the load-factor
                // method, so the LFD arrays are left as they were for other methods.
                if (cp.DesignMethod == DesignMethodTypes.LoadFactor) {
                    gv.Results.rMdesignLFD[index] = Interpolate(gv.Results.rMnegLFDTenth[index10],
                        gv.Results.rMnegLFDTenth[index9], (0.1 - gv.Steel.dnf) / 0.1);
                    gv.Results.rPdesignLFD[index] = gv.Results.rPnegLFDTenth[indexOffset];
                    gv.Results.rMdesignLFD[index3] = Interpolate(gv.Results.rMnegLFDTenth[index12],
                        gv.Results.rMnegLFDTenth[index11], (0.1 - gv.Steel.dnl) / 0.1);
                    gv.Results.rPdesignLFD[index3] = gv.Results.rPnegLFDTenth[10 + indexOffset];
                    // Same larger-of-0.4-or-0.5 rule as the service-load values, using the
                    // factored positive moments.
                    gv.Results.rMdesignLFD[index2] = gv.Results.rMposLFDTenth[4 + indexOffset];
                    gv.Results.rPdesignLFD[index2] = gv.Results.rPposLFDTenth[4 + indexOffset];
                    if (gv.Results.rMposLFDTenth[4 + indexOffset] < gv.Results.rMposLFDTenth[5 + indexOffset]) {
                        gv.Results.rMdesignLFD[index2] = gv.Results.rMposLFDTenth[5 + indexOffset];
                        gv.Results.rPdesignLFD[index2] = gv.Results.rPposLFDTenth[5 + indexOffset];
                    }
                    else {
                        // Reached only when point 4 is at least point 5. In that case the moment
                        // location is set to 0.4 of the design height or span times 12; a
                        // rDesignHeight of 10 gives 48. When point 5 wins, rCritSecLocMom is not
                        // changed here.
                        var i6 = NumberOfCriticalSections(i);
                        switch(i) {
                            case 1:
                            case 3:
                            case 6:
                                gv.CriticleSec.rCritSecLocMom[index2] = 0.4 * gv.AnalysisModel.rDesignHeight * 12.0;
                                // The index3 location is set too only when the member has four
                                // critical sections.
                                if (i6 == 4) {
                                    gv.CriticleSec.rCritSecLocMom[index3] = 0.4 * gv.AnalysisModel.rDesignHeight * 12.0;
                                }

                                break;
                            case 2:
                            case 4:
                            case 5:
                            case 7:
                                gv.CriticleSec.rCritSecLocMom[index2] = 0.4 * gv.AnalysisModel.rDesignSpan * 12.0;
                                if (i6 == 4) {
                                    gv.CriticleSec.rCritSecLocMom[index3] = 0.4 * gv.AnalysisModel.rDesignSpan * 12.0;
                                }

                                break;
                        }
                    }

                    switch(i) {
                        case 1:
                        case 2:
                        case 4: {
                                gv.Results.rMdesignLFD[index4] = Interpolate(gv.Results.rMnegLFDTenth[index12],
                                    gv.Results.rMnegLFDTenth[index11], (0.1 - gv.Steel.dnl) / 0.1);
                                gv.Results.rPdesignLFD[index4] = gv.Results.rPnegLFDTenth[10 + indexOffset];
                                // As on the service side, index4 keeps the factored end values and
                                // index3 is repointed to the 0.4 point, with point 5 substituted
                                // under the condition below.
                                gv.Results.rMdesignLFD[index3] = gv.Results.rMnegLFDTenth[4 + indexOffset];
                                gv.Results.rPdesignLFD[index3] = gv.Results.rPnegLFDTenth[4 + indexOffset];
                                if (gv.Results.rMnegLFDTenth[4 + indexOffset] > gv.Results.rMposLFDTenth[5 + indexOffset]) {
                                    gv.Results.rMdesignLFD[index3] = gv.Results.rMnegLFDTenth[5 + indexOffset];
                                    gv.Results.rPdesignLFD[index3] = gv.Results.rPnegLFDTenth[5 + indexOffset];
                                }

                                break;
                            }
                    }

                    // Unlike the service-load total, each unfactored component is stored
                    // separately at the start section. eh is fed from rMspUnfTenth, wa from
                    // rMwpUnfTenth and dc from rMdlUnfTenth.
                    gv.Results.rMdcSumUnfLFD[index] = Interpolate(gv.Results.rMdlUnfTenth[index6],
                        gv.Results.rMdlUnfTenth[index5], (0.1 - gv.Steel.dnf) / 0.1);
                    gv.Results.rMevSumUnfLFD[index] = Interpolate(gv.Results.rMevUnfTenth[index6],
                        gv.Results.rMevUnfTenth[index5], (0.1 - gv.Steel.dnf) / 0.1);
                    gv.Results.rMdwSumUnfLFD[index] = Interpolate(gv.Results.rMdwUnfTenth[index6],
                        gv.Results.rMdwUnfTenth[index5], (0.1 - gv.Steel.dnf) / 0.1);
                    gv.Results.rMehSumUnfLFD[index] = Interpolate(gv.Results.rMspUnfTenth[index6],
                        gv.Results.rMspUnfTenth[index5], (0.1 - gv.Steel.dnf) / 0.1);
                    gv.Results.rMwaSumUnfLFD[index] = Interpolate(gv.Results.rMwpUnfTenth[index6],
                        gv.Results.rMwpUnfTenth[index5], (0.1 - gv.Steel.dnf) / 0.1);
                    gv.Results.rMlsSumUnfLFD[index] = Interpolate(gv.Results.rMlsUnfTenth[index6],
                        gv.Results.rMlsUnfTenth[index5], (0.1 - gv.Steel.dnf) / 0.1);
                    gv.Results.rMawSumUnfLFD[index] = Interpolate(gv.Results.rMawUnfTenth[index6],
                        gv.Results.rMawUnfTenth[index5], (0.1 - gv.Steel.dnf) / 0.1);
                    gv.Results.rMllSumUnfLFD[index] = Interpolate(gv.Results.rMllnegUnfTenth[index10],
                        gv.Results.rMllnegUnfTenth[index9], (0.1 - gv.Steel.dnf) / 0.1);
                    // Same component split at the end section, using the end bracketing points and
                    // dnl.
                    gv.Results.rMdcSumUnfLFD[index3] = Interpolate(gv.Results.rMdlUnfTenth[index8],
                        gv.Results.rMdlUnfTenth[index7], (0.1 - gv.Steel.dnl) / 0.1);
                    gv.Results.rMevSumUnfLFD[index3] = Interpolate(gv.Results.rMevUnfTenth[index8],
                        gv.Results.rMevUnfTenth[index7], (0.1 - gv.Steel.dnl) / 0.1);
                    gv.Results.rMdwSumUnfLFD[index3] = Interpolate(gv.Results.rMdwUnfTenth[index8],
                        gv.Results.rMdwUnfTenth[index7], (0.1 - gv.Steel.dnl) / 0.1);
                    gv.Results.rMehSumUnfLFD[index3] = Interpolate(gv.Results.rMspUnfTenth[index8],
                        gv.Results.rMspUnfTenth[index7], (0.1 - gv.Steel.dnl) / 0.1);
                    gv.Results.rMwaSumUnfLFD[index3] = Interpolate(gv.Results.rMwpUnfTenth[index8],
                        gv.Results.rMwpUnfTenth[index7], (0.1 - gv.Steel.dnl) / 0.1);
                    gv.Results.rMlsSumUnfLFD[index3] = Interpolate(gv.Results.rMlsUnfTenth[index8],
                        gv.Results.rMlsUnfTenth[index7], (0.1 - gv.Steel.dnl) / 0.1);
                    gv.Results.rMawSumUnfLFD[index3] = Interpolate(gv.Results.rMawUnfTenth[index8],
                        gv.Results.rMawUnfTenth[index7], (0.1 - gv.Steel.dnl) / 0.1);
                    gv.Results.rMllSumUnfLFD[index3] = Interpolate(gv.Results.rMllnegUnfTenth[index12],
                        gv.Results.rMllnegUnfTenth[index11], (0.1 - gv.Steel.dnl) / 0.1);
                    // c1 is a field, not a local. For LRFD it is set to 1.0 here and stays 1.0
                    // after the method returns; for other specifications it keeps whatever value
                    // it already had.
                    if (cp.IsSpecificationLRFD()) {
                        c1 = 1.0;
                    }

                    // At the 0.4 point, c1 scales only the eh, ls and aw components; dc, ev, dw
                    // and wa are used as stored.
                    gv.Results.rMdcSumUnfLFD[index2] = gv.Results.rMdlUnfTenth[4 + I5];
                    gv.Results.rMevSumUnfLFD[index2] = gv.Results.rMevUnfTenth[4 + I5];
                    gv.Results.rMdwSumUnfLFD[index2] = gv.Results.rMdwUnfTenth[4 + I5];
                    gv.Results.rMehSumUnfLFD[index2] = c1 * gv.Results.rMspUnfTenth[4 + I5];
                    gv.Results.rMwaSumUnfLFD[index2] = gv.Results.rMwpUnfTenth[4 + I5];
                    gv.Results.rMlsSumUnfLFD[index2] = c1 * gv.Results.rMlsUnfTenth[4 + I5];
                    gv.Results.rMawSumUnfLFD[index2] = c1 * gv.Results.rMawUnfTenth[4 + I5];
                    gv.Results.rMllSumUnfLFD[index2] = gv.Results.rMllposUnfTenth[4 + indexOffset];
                    switch(i) {
                        case 1:
                        case 2:
                        case 4:
                            // Members 1, 2 and 4 copy the end components into index4 before index3
                            // is reset to the 0.4 point.
                            gv.Results.rMdcSumUnfLFD[index4] = Interpolate(gv.Results.rMdlUnfTenth[index8],
                                gv.Results.rMdlUnfTenth[index7], (0.1 - gv.Steel.dnl) / 0.1);
                            gv.Results.rMevSumUnfLFD[index4] = Interpolate(gv.Results.rMevUnfTenth[index8],
                                gv.Results.rMevUnfTenth[index7], (0.1 - gv.Steel.dnl) / 0.1);
                            gv.Results.rMdwSumUnfLFD[index4] = Interpolate(gv.Results.rMdwUnfTenth[index8],
                                gv.Results.rMdwUnfTenth[index7], (0.1 - gv.Steel.dnl) / 0.1);
                            gv.Results.rMehSumUnfLFD[index4] = Interpolate(gv.Results.rMspUnfTenth[index8],
                                gv.Results.rMspUnfTenth[index7], (0.1 - gv.Steel.dnl) / 0.1);
                            gv.Results.rMwaSumUnfLFD[index4] = Interpolate(gv.Results.rMwpUnfTenth[index8],
                                gv.Results.rMwpUnfTenth[index7], (0.1 - gv.Steel.dnl) / 0.1);
                            gv.Results.rMlsSumUnfLFD[index4] = Interpolate(gv.Results.rMlsUnfTenth[index8],
                                gv.Results.rMlsUnfTenth[index7], (0.1 - gv.Steel.dnl) / 0.1);
                            gv.Results.rMawSumUnfLFD[index4] = Interpolate(gv.Results.rMawUnfTenth[index8],
                                gv.Results.rMawUnfTenth[index7], (0.1 - gv.Steel.dnl) / 0.1);
                            gv.Results.rMllSumUnfLFD[index4] = Interpolate(gv.Results.rMllnegUnfTenth[index12],
                                gv.Results.rMllnegUnfTenth[index11], (0.1 - gv.Steel.dnl) / 0.1);
                            gv.Results.rMdcSumUnfLFD[index3] = gv.Results.rMdlUnfTenth[4 + I5];
                            gv.Results.rMevSumUnfLFD[index3] = gv.Results.rMevUnfTenth[4 + I5];
                            gv.Results.rMdwSumUnfLFD[index3] = gv.Results.rMdwUnfTenth[4 + I5];
                            gv.Results.rMehSumUnfLFD[index3] = c1 * gv.Results.rMspUnfTenth[4 + I5];
                            gv.Results.rMwaSumUnfLFD[index3] = gv.Results.rMwpUnfTenth[4 + I5];
                            gv.Results.rMlsSumUnfLFD[index3] = c1 * gv.Results.rMlsUnfTenth[4 + I5];
                            gv.Results.rMawSumUnfLFD[index3] = c1 * gv.Results.rMawUnfTenth[4 + I5];
                            gv.Results.rMllSumUnfLFD[index3] = gv.Results.rMllnegUnfTenth[4 + indexOffset];
                            // Compares the sum of five components (dc, ev, dw, eh, wa) at points 4
                            // and 5. If point 5's sum is smaller, all five switch to point 5
                            // together; ls, aw and ll are chosen separately below.
                            if (gv.Results.rMdcSumUnfLFD[index3] + gv.Results.rMevSumUnfLFD[index3] +
                                gv.Results.rMdwSumUnfLFD[index3] + gv.Results.rMehSumUnfLFD[index3] +
                                gv.Results.rMwaSumUnfLFD[index3] > gv.Results.rMdlUnfTenth[5 + I5] +
                                gv.Results.rMevUnfTenth[5 + I5] + gv.Results.rMdwUnfTenth[5 + I5] +
                                c1 * gv.Results.rMspUnfTenth[5 + I5] + gv.Results.rMwpUnfTenth[5 + I5]) {
                                gv.Results.rMdcSumUnfLFD[index3] = gv.Results.rMdlUnfTenth[5 + I5];
                                gv.Results.rMevSumUnfLFD[index3] = gv.Results.rMevUnfTenth[5 + I5];
                                gv.Results.rMdwSumUnfLFD[index3] = gv.Results.rMdwUnfTenth[5 + I5];
                                gv.Results.rMehSumUnfLFD[index3] = c1 * gv.Results.rMspUnfTenth[5 + I5];
                                gv.Results.rMwaSumUnfLFD[index3] = gv.Results.rMwpUnfTenth[5 + I5];
                            }

                            // index2 takes point 5's five components as a set when their sum is
                            // larger, the opposite of the index3 rule above.
                            if (gv.Results.rMdcSumUnfLFD[index2] + gv.Results.rMevSumUnfLFD[index2] +
                                gv.Results.rMdwSumUnfLFD[index2] + gv.Results.rMehSumUnfLFD[index2] +
                                gv.Results.rMwaSumUnfLFD[index2] < gv.Results.rMdlUnfTenth[5 + I5] +
                                gv.Results.rMevUnfTenth[5 + I5] + gv.Results.rMdwUnfTenth[5 + I5] +
                                c1 * gv.Results.rMspUnfTenth[5 + I5] + gv.Results.rMwpUnfTenth[5 + I5]) {
                                gv.Results.rMdcSumUnfLFD[index2] = gv.Results.rMdlUnfTenth[5 + I5];
                                gv.Results.rMevSumUnfLFD[index2] = gv.Results.rMevUnfTenth[5 + I5];
                                gv.Results.rMdwSumUnfLFD[index2] = gv.Results.rMdwUnfTenth[5 + I5];
                                gv.Results.rMehSumUnfLFD[index2] = c1 * gv.Results.rMspUnfTenth[5 + I5];
                                gv.Results.rMwaSumUnfLFD[index2] = gv.Results.rMwpUnfTenth[5 + I5];
                            }

                            // ls is chosen on its own: the larger c1-scaled value for index2, and
                            // the smaller for index3.
                            if (gv.Results.rMlsSumUnfLFD[index2] < c1 * gv.Results.rMlsUnfTenth[5 + I5]) {
                                gv.Results.rMlsSumUnfLFD[index2] = c1 * gv.Results.rMlsUnfTenth[5 + I5];
                            }

                            if (c1 * gv.Results.rMlsUnfTenth[4 + I5] > c1 * gv.Results.rMlsUnfTenth[5 + I5]) {
                                gv.Results.rMlsSumUnfLFD[index3] = c1 * gv.Results.rMlsUnfTenth[5 + I5];
                            }

                            // aw follows the same rule as ls: larger for index2, smaller for
                            // index3.
                            if (gv.Results.rMawSumUnfLFD[index2] < c1 * gv.Results.rMawUnfTenth[5 + I5]) {
                                gv.Results.rMawSumUnfLFD[index2] = c1 * gv.Results.rMawUnfTenth[5 + I5];
                            }

                            if (c1 * gv.Results.rMawUnfTenth[4 + I5] > c1 * gv.Results.rMawUnfTenth[5 + I5]) {
                                gv.Results.rMawSumUnfLFD[index3] = c1 * gv.Results.rMawUnfTenth[5 + I5];
                            }

                            // Live load uses the negative array for index3 (smaller kept) and the
                            // positive array for index2 (larger kept).
                            if (gv.Results.rMllnegUnfTenth[4 + indexOffset] > gv.Results.rMllnegUnfTenth[5 + indexOffset]) {
                                gv.Results.rMllSumUnfLFD[index3] = gv.Results.rMllnegUnfTenth[5 + indexOffset];
                            }

                            if (gv.Results.rMllposUnfTenth[4 + indexOffset] < gv.Results.rMllposUnfTenth[5 + indexOffset]) {
                                gv.Results.rMllSumUnfLFD[index2] = gv.Results.rMllposUnfTenth[5 + indexOffset];
                            }

                            break;
                    }

                    // Saves the c1 value from above so the soil-pressure recheck can use its own
                    // factor; it is restored at the end of this block.
                    var num = c1;
                    c1 = 1.0;
                    // For members 2, 4, 5 and 7 under the STND, AREMA or CHBDC specifications,
                    // point 5's eh component is scaled by rSoilPressRatio; a ratio of 0.5 halves
                    // it. All other cases use 1.0.
                    if ((i == 2 || i == 4 || i == 5 || i == 7) &&
                        ((cp.IsSpecificationSTND() || cp.IsSpecificationAREMA()) || cp.IsSpecificationCHBDC())) {
                        c1 = gv.Fill.rSoilPressRatio;
                    }

                    // This recheck runs for every member. It can move index2 to point 5 even after
                    // point 4 was kept above, because point 5 is now scaled by the new c1 while
                    // the stored index2 values carry the earlier scaling.
                    if (gv.Results.rMdcSumUnfLFD[index2] + gv.Results.rMevSumUnfLFD[index2] + gv.Results.rMdwSumUnfLFD[index2] +
                        gv.Results.rMehSumUnfLFD[index2] + gv.Results.rMwaSumUnfLFD[index2] < gv.Results.rMdlUnfTenth[5 + I5] +
                        gv.Results.rMevUnfTenth[5 + I5] + gv.Results.rMdwUnfTenth[5 + I5] + c1 * gv.Results.rMspUnfTenth[5 + I5] +
                        gv.Results.rMwpUnfTenth[5 + I5]) {
                        gv.Results.rMdcSumUnfLFD[index2] = gv.Results.rMdlUnfTenth[5 + I5];
                        gv.Results.rMevSumUnfLFD[index2] = gv.Results.rMevUnfTenth[5 + I5];
                        gv.Results.rMdwSumUnfLFD[index2] = gv.Results.rMdwUnfTenth[5 + I5];
                        gv.Results.rMehSumUnfLFD[index2] = c1 * gv.Results.rMspUnfTenth[5 + I5];
                        gv.Results.rMwaSumUnfLFD[index2] = gv.Results.rMwpUnfTenth[5 + I5];
                    }

                    // ls, aw and live load are rechecked against point 5 separately, as above,
                    // using the new c1.
                    if (gv.Results.rMlsSumUnfLFD[index2] < c1 * gv.Results.rMlsUnfTenth[5 + I5]) {
                        gv.Results.rMlsSumUnfLFD[index2] = c1 * gv.Results.rMlsUnfTenth[5 + I5];
                    }

                    if (gv.Results.rMawSumUnfLFD[index2] < c1 * gv.Results.rMawUnfTenth[5 + I5]) {
                        gv.Results.rMawSumUnfLFD[index2] = c1 * gv.Results.rMawUnfTenth[5 + I5];
                    }

                    if (gv.Results.rMllposUnfTenth[4 + indexOffset] < gv.Results.rMllposUnfTenth[5 + indexOffset]) {
                        gv.Results.rMllSumUnfLFD[index2] = gv.Results.rMllposUnfTenth[5 + indexOffset];
                    }

                    // Restores c1 so the next member and later callers see the value set before
                    // the recheck.
                    c1 = num;
                }
            }

            {
                // Starts from the default struct, then sets each array field from gv.Results, so
                // fields not assigned here keep their default values.
                arrs = default(ResultsLibrary.LoadComboArrays);
                arrs.rMnegLFDTenth = gv.Results.rMnegLFDTenth;
                arrs.rMnegSLDTenth = gv.Results.rMnegSLDTenth;
                arrs.rMposLFDTenth = gv.Results.rMposLFDTenth;
                arrs.rMposSLDTenth = gv.Results.rMposSLDTenth;
                arrs.rPnegLFDTenth = gv.Results.rPnegLFDTenth;
                arrs.rPposLFDTenth = gv.Results.rPposLFDTenth;
                arrs.rVnegLFDTenth = gv.Results.rVnegLFDTenth;
                arrs.rVnegSLDTenth = gv.Results.rVnegSLDTenth;
                arrs.rVposLFDTenth = gv.Results.rVposLFDTenth;
                arrs.rVposSLDTenth = gv.Results.rVposSLDTenth;
                arrs.uTenthPointPrintout = gv.Results.uTenthPointPrintout;
                arrs.rPposSLDTenth = gv.Results.rPposSLDTenth;
                arrs.rPnegSLDTenth = gv.Results.rPnegSLDTenth;
                arrs.rMdesignLFD = gv.Results.rMdesignLFD;
                arrs.rPdesignLFD = gv.Results.rPdesignLFD;
                arrs.rVdesignLFD = gv.Results.rVdesignLFD;
                arrs.rMuVdesignLFD = gv.Results.rMuVdesignLFD;
                arrs.rMdcSumUnfLFD = gv.Results.rMdcSumUnfLFD;
                arrs.rMdwSumUnfLFD = gv.Results.rMdwSumUnfLFD;
                arrs.rMevSumUnfLFD = gv.Results.rMevSumUnfLFD;
                arrs.rMehSumUnfLFD = gv.Results.rMehSumUnfLFD;
                arrs.rMwaSumUnfLFD = gv.Results.rMwaSumUnfLFD;
                arrs.rMlsSumUnfLFD = gv.Results.rMlsSumUnfLFD;
                arrs.rMawSumUnfLFD = gv.Results.rMawSumUnfLFD;
                arrs.rMllSumUnfLFD = gv.Results.rMllSumUnfLFD;
                arrs.rVdcSumUnfLFD = gv.Results.rVdcSumUnfLFD;
                arrs.rVdwSumUnfLFD = gv.Results.rVdwSumUnfLFD;
                arrs.rVevSumUnfLFD = gv.Results.rVevSumUnfLFD;
                arrs.rVehSumUnfLFD = gv.Results.rVehSumUnfLFD;
                arrs.rVwaSumUnfLFD = gv.Results.rVwaSumUnfLFD;
                arrs.rVlsSumUnfLFD = gv.Results.rVlsSumUnfLFD;
                arrs.rVawSumUnfLFD = gv.Results.rVawSumUnfLFD;
                arrs.rVllSumUnfLFD = gv.Results.rVllSumUnfLFD;
                // One entry per call, keyed by the project's truck name and its fill depth
                // converted to double, built from the gv.Results arrays after all members are
                // processed.
                Results.AddNewDictionaryEntry(cp.Truck.Name, (double)cp.FillDepth, arrs);
            }
        }
    }
}

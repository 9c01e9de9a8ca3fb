/*
 * Turns the design results held in a shared GlobalVariables object into a culvert bar schedule of
 * CBarMark entries, and loads an existing schedule back into that object's master size and spacing
 * arrays. GenerateBarSchedule derives skew trigonometry, then calls the bar-group generators in a
 * fixed order. Each generator picks a master-list slot through gv.Steel.k (read at index k - 1,
 * adder at +13, nest at +26), decodes mesh spacings above 100 as two layers, sizes the bars, takes
 * the weight left in gv.Steel.iwt by CalculateBarWeights and adds marks. SetCornerBarLegLenths
 * fills the corner-bar legs that GenerateAnBars and GenerateUBars read.
 */
using System;
using System.Collections.Generic;

namespace SolmeVan.Reinforcement
{
    /// <summary>
    /// Static and stateless: every value that passes between these methods travels through gv
    /// (mostly gv.Steel and gv.AnalysisModel) or through the CCulvert schedule, so the order of
    /// calls decides the result.
    /// </summary>
    public static class BarSchedule
    {
        /// <summary>
        /// Builds a fresh schedule. It resets the steel flags, decides whether the small-box layout
        /// applies, caches skew sines, cosines, cotangents and tangents, converts the centreline
        /// length to inches and then runs the generators. The order matters: GenerateAn00Bars sets
        /// gv.Steel.extlt/extrt and, through CutAn00Bars, gv.Steel.ncut, which the second
        /// GenerateCBars pass and GenerateUBars read.
        /// </summary>
        public static void GenerateBarSchedule(CulvertProject oCulvertData, ref GlobalVariables gv, ref CCulvert oCulvert)
        {
            // All flags are reset on each run. GenerateAn00Bars raises uLongBarWarn when the
            // transverse bar length is over 720 in.
            gv.Steel.uLongBarWarn = 0;
            // uCutBarsReqd starts at 1 and is cleared below only when both ends are square. The
            // A200, A300 and A400 cut bars are made only while it is non-zero.
            gv.Steel.uCutBarsReqd = 1;
            gv.Steel.uCutBarsSymmetrical = 0;
            gv.Steel.uA300BarsReqd = true;
            gv.Steel.uA400BarsReqd = true; // by default A400 and A300 bars are always required, but we need to nullify them for small culverts IF requested by user
            int adjust = 0; // used to adjust layout on very small culverts

            // adjust reaches GenerateBBars as ib2, where the value 1 suppresses the B2 mark.
            // ClearHeight is taken in feet here, since the generators multiply it by 12.
            if (oCulvertData.AdjustSteelLayoutInSmallBoxes == true)
            {
                if (oCulvertData.ClearHeight < 6.0)
                    adjust = 1;  // no exterior wall outside face bars
            }

            // Omit A300 and A400 bars for small single boxes only if selected by user
            bool bSmallStructure = false;
            // A small structure needs three things: the user option is on, there is one box, and
            // the clear span is under 5.0. Such a box gets U-shaped corner bars from GenerateUBars
            // and no A300 or A400 bars.
            if (oCulvertData.AdjustSteelLayoutInSmallBoxes == true)
            {
                if (oCulvertData.NumberOfBoxes == 1)
                {
                    if (oCulvertData.ClearSpan < 5.0)
                    {
                        bSmallStructure = true;
                        gv.Steel.uA300BarsReqd = false;
                        gv.Steel.uA400BarsReqd = false;
                    }
                }
            }

            // A skew of 90 is a square end; the cotangent, and with it the end offset, is near
            // zero there. With both ends square there are no shortened bars along the ends.
            if (gv.AnalysisModel.rLeftEndSkew == 90 && gv.AnalysisModel.rRightEndSkew == 90)
            {
                gv.Steel.uCutBarsReqd = 0;
            }

            // Equal skews mark the layout as symmetrical, and this includes two square ends.
            // CutAn00Bars then makes one set of cut bars and doubles its count to serve both ends,
            // and the G and S generators emit one mark for both ends.
            if (gv.AnalysisModel.rLeftEndSkew == gv.AnalysisModel.rRightEndSkew)
            {
                gv.Steel.uCutBarsSymmetrical = 1;
            }

            // The angles are copied and then converted from degrees to radians in place, so skewl
            // and skewr hold radians after this point.
            gv.AnalysisModel.skewl = gv.AnalysisModel.rLeftEndSkew;
            gv.AnalysisModel.skewr = gv.AnalysisModel.rRightEndSkew;
            gv.AnalysisModel.skewl = gv.AnalysisModel.skewl * (Math.PI / 180.0);
            gv.AnalysisModel.skewr = gv.AnalysisModel.skewr * (Math.PI / 180.0);
            // Absolute values keep the cached trig values non-negative for skews above 90.
            // Example: a 60 degree end gives cot 0.577, cos 0.5 and sin 0.866. At exactly 90 the
            // cotangent and cosine come out as tiny floating-point values near zero rather than
            // exact zeros.
            gv.AnalysisModel.cotl = Math.Abs(1.0 / Math.Tan(gv.AnalysisModel.skewl));
            gv.AnalysisModel.cotr = Math.Abs(1.0 / Math.Tan(gv.AnalysisModel.skewr));
            gv.AnalysisModel.cosl = Math.Abs(Math.Cos(gv.AnalysisModel.skewl));
            gv.AnalysisModel.cosr = Math.Abs(Math.Cos(gv.AnalysisModel.skewr));
            gv.AnalysisModel.sinl = Math.Abs(Math.Sin(gv.AnalysisModel.skewl));
            gv.AnalysisModel.sinr = Math.Abs(Math.Sin(gv.AnalysisModel.skewr));
            // tanl and tanr stay 0 for a square end, because the floating-point tangent of 90
            // degrees is a huge finite number. CutAn00Bars uses them to step down the length of
            // the cut bars.
            double tanl = 0;
            double tanr = 0;
            if (gv.AnalysisModel.rLeftEndSkew != 90.0)
            {
                tanl = Math.Abs(Math.Tan(gv.AnalysisModel.skewl));
            }

            if (gv.AnalysisModel.rRightEndSkew != 90.0)
            {
                tanr = Math.Abs(Math.Tan(gv.AnalysisModel.skewr));
            }

            // rCLLength is in feet; from here on the generators work in inches. The GenerateCBars
            // pass that follows, with bGenerateBars false, adds no marks but still runs the length
            // logic. It can subtract the end cover from rCLLengthIn and it leaves lengths and
            // splice values in gv.Steel. It runs before GenerateAn00Bars sets extlt/extrt for this
            // run, so it works with whatever those fields already hold.
            gv.AnalysisModel.rCLLengthIn = gv.AnalysisModel.rCLLength * 12.0;

            // Generate bars
            GenerateCBars(oCulvertData, ref gv, ref oCulvert, false);
            // Makes the transverse slab bars and their cut bars. Along the way it sets extlt,
            // extrt, x1, x2 and ncut, which later steps read.
            GenerateAn00Bars(oCulvertData, ref gv, ref oCulvert, tanl, tanr);
            if (bSmallStructure)
            {
                int ialtn;
                // GenerateUBars always sets ialtn to 1, so on this path the L-shaped A1/A2 bars of
                // GenerateAnBars are never produced.
                GenerateUBars(out ialtn, oCulvertData, ref gv, ref oCulvert, oCulvertData.IncludeTopCornerBars, oCulvertData.IncludeBottomCornerBars);
                if (ialtn != 1)
                    GenerateAnBars(oCulvertData, ref gv, ref oCulvert);
            }
            else
                GenerateAnBars(oCulvertData, ref gv, ref oCulvert);

            // adjust = 1, which happens for small-box layout with clear height under 6, omits the
            // B2 outside-face wall mark.
            GenerateBBars(oCulvertData, ref gv, ref oCulvert, adjust);
            // The second pass adds the C1, CE1, C100 and C200 marks using the extlt/extrt just set
            // by GenerateAn00Bars. It also recomputes their length from rCLLengthIn as it stands
            // now.
            GenerateCBars(oCulvertData, ref gv, ref oCulvert, true);

            // G bars are made only for cast-in-place single boxes with at least one skewed end.
            if (oCulvertData.CulvertType == CulvertTypes.CastInPlace)
            {
                if (oCulvertData.NumberOfBoxes == 1)  // only for single boxes
                {
                    if (gv.AnalysisModel.rRightEndSkew != 90.0 || gv.AnalysisModel.rLeftEndSkew != 90.0)
                        GenerateGBars(oCulvertData, ref gv, ref oCulvert);
                }
            }

            // S dowels are made for any cast-in-place culvert, single or multi-box, with at least
            // one skewed end.
            if (oCulvertData.CulvertType == CulvertTypes.CastInPlace)
            {
                if (gv.AnalysisModel.rRightEndSkew != 90.0 || gv.AnalysisModel.rLeftEndSkew != 90.0)
                    GenerateSBars(oCulvertData, ref gv, ref oCulvert);
            }

        }// close GenerateBarSchedule

        /// <summary>
        /// Works in the reverse direction: walks every mark in the project's schedule and writes
        /// its size, nest, adder and spacing into gv.Steel's master lists, which the generators
        /// then read. Marks not named in the switch, such as G, S or numbered cut marks, are
        /// ignored. An epoxy twin such as AE100 lands in the same slot as its plain mark.
        /// </summary>
        public static void ConvertBarSchedule(CulvertProject oCulvertData, ref GlobalVariables gv)
        {
            CBarSchedule oBarSchedule = oCulvertData.BarSchedule;
            // Marks are read by index from 0 to Quantity - 1. When two marks map to the same slot,
            // the later one overwrites the earlier.
            for (int i = 0; i < oBarSchedule.Quantity; i++)
            {
                CBarMark oBarMark = oBarSchedule.GetBarMark(i);

                switch (oBarMark.Mark)
                {
                    case "A100":
                    case "AE100":
                        ConvertBar(ref gv, oCulvertData, BarList.A100, oBarMark);
                        break;

                    case "A200":
                    case "AE200":
                        ConvertBar(ref gv, oCulvertData, BarList.A200, oBarMark);
                        break;

                    case "A300":
                    case "AE300":
                        ConvertBar(ref gv, oCulvertData, BarList.A300, oBarMark);
                        break;

                    case "A400":
                    case "AE400":
                        ConvertBar(ref gv, oCulvertData, BarList.A400, oBarMark);
                        break;

                    case "A1":
                    case "AE1":
                        ConvertBar(ref gv, oCulvertData, BarList.A1, oBarMark);
                        break;

                    case "A2":
                    case "AE2":
                        ConvertBar(ref gv, oCulvertData, BarList.A2, oBarMark);
                        break;

                    case "B1":
                    case "BE1":
                        ConvertBar(ref gv, oCulvertData, BarList.B1, oBarMark);
                        break;

                    case "B2":
                    case "BE2":
                        ConvertBar(ref gv, oCulvertData, BarList.B2, oBarMark);
                        break;

                    case "B3":
                    case "BE3":
                        ConvertBar(ref gv, oCulvertData, BarList.B3, oBarMark);
                        break;

                    // C1 and CE1 each have their own slot. Whichever of the pair is read fills its
                    // own slot fully through ConvertBar and copies only size and main spacing into
                    // the other. With both present, the later mark in the schedule decides the
                    // shared main values.
                    case "C1":
                    case "CE1":
                        if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                        {
                            // Rebar branch: the spacing is copied unchanged, with no layer
                            // encoding.
                            if (oBarMark.Mark == "C1")
                            {
                                ConvertBar(ref gv, oCulvertData, BarList.C1, oBarMark);
                                gv.Steel.iMasterRebarSizeList[(int)BarList.CE1] = oBarMark.Size;
                                gv.Steel.rMasterRebarSpacingList[(int)BarList.CE1] = oBarMark.Spacing;
                            }
                            else
                            {
                                ConvertBar(ref gv, oCulvertData, BarList.CE1, oBarMark);
                                gv.Steel.iMasterRebarSizeList[(int)BarList.C1] = oBarMark.Size;
                                gv.Steel.rMasterRebarSpacingList[(int)BarList.C1] = oBarMark.Spacing;

                            }
                        }
                        else
                        {
                            if (oBarMark.Mark == "C1")
                            {
                                ConvertBar(ref gv, oCulvertData, BarList.C1, oBarMark);
                                gv.Steel.iMasterRebarSizeList[(int)BarList.CE1] = oBarMark.Size;
                                // For mesh with more than one layer the stored spacing is plus
                                // 100, the encoding the generators decode: a two-layer 4 in
                                // spacing becomes 104.
                                if (oBarMark.NumberOfLayers > 1)
                                    gv.Steel.rMasterRebarSpacingList[(int)BarList.CE1] = oBarMark.Spacing + 100;
                                else
                                    gv.Steel.rMasterRebarSpacingList[(int)BarList.CE1] = oBarMark.Spacing;
                            }
                            else
                            {
                                ConvertBar(ref gv, oCulvertData, BarList.CE1, oBarMark);
                                gv.Steel.iMasterRebarSizeList[(int)BarList.C1] = oBarMark.Size;
                                if (oBarMark.NumberOfLayers > 1)
                                    gv.Steel.rMasterRebarSpacingList[(int)BarList.C1] = oBarMark.Spacing + 100;
                                else
                                    gv.Steel.rMasterRebarSpacingList[(int)BarList.C1] = oBarMark.Spacing;

                            }
                        }
                        break;

                    // C100 and C200 are written inline instead of through ConvertBar, so no bottom
                    // counterpart slot is filled. For mesh, the plus-100 encoding is chosen from
                    // the value already in slot 1 (the A100 spacing), not from this mark's layer
                    // count. The outcome therefore depends on whether an A100 mark has been
                    // converted earlier in the loop.
                    case "C100":
                    case "CE100":
                        {
                            // These are the same offsets ConvertBar uses: adder at +13, nest at
                            // +26.
                            const int MasterListOffset = 26;
                            const int MasterListOffsetAdder = 13;

                            gv.Steel.iMasterRebarSizeList[(int)BarList.C100] = oBarMark.Size;
                            gv.Steel.iMasterRebarSizeList[(int)BarList.C100 + MasterListOffset] = oBarMark.NestSize;
                            gv.Steel.iMasterRebarSizeList[(int)BarList.C100 + MasterListOffsetAdder] = oBarMark.AdderSize;
                            gv.Steel.rMasterRebarSpacingList[(int)BarList.C100 + MasterListOffsetAdder] = oBarMark.AdderSpacing;
                            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                            {
                                // This is a chained assignment, so the nest slot gets the same
                                // spacing as the main slot.
                                gv.Steel.rMasterRebarSpacingList[(int)BarList.C100 + MasterListOffset] = gv.Steel.rMasterRebarSpacingList[(int)BarList.C100] = oBarMark.Spacing;
                            }
                            else
                            {
                                if (gv.Steel.rMasterRebarSpacingList[1] > 100.0)
                                    gv.Steel.rMasterRebarSpacingList[(int)BarList.C100 + MasterListOffset] = gv.Steel.rMasterRebarSpacingList[(int)BarList.C100] = oBarMark.Spacing + 100.0;
                                else
                                    gv.Steel.rMasterRebarSpacingList[(int)BarList.C100 + MasterListOffset] = gv.Steel.rMasterRebarSpacingList[(int)BarList.C100] = oBarMark.Spacing;
                            }
                        }
                        break;

                    case "C200":
                    case "CE200":
                        {
                            // Same layout as the C100 case, applied to the C200 slot.
                            const int MasterListOffset = 26;
                            const int MasterListOffsetAdder = 13;

                            gv.Steel.iMasterRebarSizeList[(int)BarList.C200] = oBarMark.Size;
                            gv.Steel.iMasterRebarSizeList[(int)BarList.C200 + MasterListOffset] = oBarMark.NestSize;
                            gv.Steel.iMasterRebarSizeList[(int)BarList.C200 + MasterListOffsetAdder] = oBarMark.AdderSize;
                            gv.Steel.rMasterRebarSpacingList[(int)BarList.C200 + MasterListOffsetAdder] = oBarMark.AdderSpacing;
                            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                            {
                                gv.Steel.rMasterRebarSpacingList[(int)BarList.C200 + MasterListOffset] = gv.Steel.rMasterRebarSpacingList[(int)BarList.C200] = oBarMark.Spacing;
                            }
                            else
                            {
                                if (gv.Steel.rMasterRebarSpacingList[1] > 100.0)
                                    gv.Steel.rMasterRebarSpacingList[(int)BarList.C200 + MasterListOffset] = gv.Steel.rMasterRebarSpacingList[(int)BarList.C200] = oBarMark.Spacing + 100.0;
                                else
                                    gv.Steel.rMasterRebarSpacingList[(int)BarList.C200 + MasterListOffset] = gv.Steel.rMasterRebarSpacingList[(int)BarList.C200] = oBarMark.Spacing;
                            }
                        }
                        break;

                } // switch   
            } // for i

        } //close ConvertBarSchedule

        /// <summary>
        /// Copies one mark into the master slots at index (int)Bar: size, nest size (+26), adder
        /// size and adder spacing (+13), and the main spacing. The loop runs at most twice. When
        /// interior/exterior design is combined and the bottom slab is full, the same values are
        /// also copied into the paired bottom slot (A100 to A200, A300 to A400, A1 to A2), and the
        /// second pass ends at the else branch.
        /// </summary>
        private static void ConvertBar(ref GlobalVariables gv, CulvertProject oCulvertData, BarList Bar, CBarMark oBarMark)
        {

            do
            {
                gv.Steel.iMasterRebarSizeList[(int)Bar] = oBarMark.Size;
                gv.Steel.iMasterRebarSizeList[(int)Bar + 26] = oBarMark.NestSize;
                // The adder size and adder spacing are copied without any layer encoding.
                gv.Steel.iMasterRebarSizeList[(int)Bar + 13] = oBarMark.AdderSize;
                gv.Steel.rMasterRebarSpacingList[(int)Bar + 13] = oBarMark.AdderSpacing;

                if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                {
                    // For rebar the nest spacing simply mirrors the main spacing.
                    gv.Steel.rMasterRebarSpacingList[(int)Bar + 26] = gv.Steel.rMasterRebarSpacingList[(int)Bar] = oBarMark.Spacing;
                }
                else
                {
                    // For mesh, more than one layer adds 100 to the spacing, e.g. 6 in over two
                    // layers is stored as 106. Nest spacing is written only when NestSize is above
                    // 0, so a zero nest size leaves the slot's previous nest spacing in place.
                    if (oBarMark.NumberOfLayers > 1)
                    {
                        gv.Steel.rMasterRebarSpacingList[(int)Bar] = oBarMark.Spacing + 100.0;
                        if (oBarMark.NestSize > 0)
                            gv.Steel.rMasterRebarSpacingList[(int)Bar + 26] = oBarMark.NestSpacing + 100.0;
                    }
                    else
                    {
                        gv.Steel.rMasterRebarSpacingList[(int)Bar] = oBarMark.Spacing;
                        if (oBarMark.NestSize > 0)
                            gv.Steel.rMasterRebarSpacingList[(int)Bar + 26] = oBarMark.NestSpacing;
                    }
                }

                // the matching bottom bar is only converted for a full bottom slab without separate interior/exterior design
                if (gv.Analysis.uIndIntExtDesign != 0 ||
                    oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab)
                {
                    break;
                }

                // Bar is rewritten in place so the next iteration fills the bottom slot. Any bar
                // other than these three stops after one pass, and so does the bottom bar on its
                // own pass.
                if (Bar == BarList.A100)
                {
                    Bar = BarList.A200;
                }
                else if (Bar == BarList.A300)
                {
                    Bar = BarList.A400;
                }
                else if (Bar == BarList.A1)
                {
                    Bar = BarList.A2;
                }
                else
                {
                    break;
                }

            } while (true);

        }// close ConvertBar

        // ---------------------------------------------------------------------------------

        private static void GenerateCBars(CulvertProject oCulvertData, ref GlobalVariables gv, ref CCulvert oCulvert, bool bGenerateBars)
        {

            // Makes the longitudinal bars that run along the culvert: C1 (k = 10), an extra CE1 on
            // the top outside face when epoxy applies there (k = 13), C100 (k = 11) and C200 (k =
            // 12, full bottom slab only). Only the C1 part computes a length and piece count; the
            // later blocks reuse gv.Steel.lensf/lensi and nc from it. nlayers starts at 1 and is
            // replaced by the mesh decoding below.
            int nlayers = 1; // Initial estimate

            double spacing;
            // cl is the centreline length less the mean of the two end offsets.
            double cl = gv.AnalysisModel.rCLLengthIn - (gv.Steel.extlt + gv.Steel.extrt) * 0.5;  // Compute for outside bars (l&r ext hal.)
            // outext becomes the larger of the two offsets.
            double outext = gv.Steel.extlt;

            // both lt and rt are still original values here
            if (gv.Steel.extlt < gv.Steel.extrt)
                outext = gv.Steel.extrt;

            // Double skew check
            double d = (gv.AnalysisModel.rRightEndSkew - 90.0) * (gv.AnalysisModel.rLeftEndSkew - 90.0);
            // The cover is 2 in per end, divided by the sine of each skew. This gives 4.0 for two
            // square ends and about 5.66 for two 45 degree ends. It is stored in gv.Conc, which
            // the code below reuses.
            gv.Conc.cover = 2.0 / gv.AnalysisModel.sinl + 2.0 / gv.AnalysisModel.sinr;
            double cb;
            // d = (right - 90) x (left - 90). It is positive when both skews lie on the same side
            // of 90, and zero or negative when they lie on opposite sides or either end is square.
            if (d <= 0.0)
            {
                // Opposite-side or square case: cb = rCLLengthIn + (extlt + extrt) / 2 - cover.
                cb = cl + (gv.Steel.extlt + gv.Steel.extrt) - gv.Conc.cover;
            }
            else
            {
                // Same-side case: only the larger offset is added, so cb = cl + max(extlt, extrt)
                // - cover.
                cb = cl + outext - gv.Conc.cover;
            }

            // First piece estimate against a 720 in limit. Adding 0.9 before truncating rounds up
            // unless the fraction is under 0.1. Example: cb = 1000 gives 2.29, so nc = 2; cb = 750
            // gives 1.94, so nc = 1 and the loop below must add a piece.
            int nc = (int)(cb / 720.0 + 0.9);
            if (nc < 1)
                nc = 1;

            int barsets, mult;
            if (nc <= 1)
            {
                // Applies only to a single piece with unequal skews. Here rCLLengthIn itself is
                // reduced by the cover, and cb becomes that reduced length.
                if (gv.AnalysisModel.rLeftEndSkew != gv.AnalysisModel.rRightEndSkew)
                {
                    //for skewed structures, we compute length to outside corners and shorten by cover distance
                    double cw;
                    if (d <= 0.0)
                    {
                        // Double skew
                        cw = cl - gv.Conc.cover;
                    }
                    else
                    {
                        // Single skew
                        cw = gv.Steel.extlt + gv.Steel.extrt + cl - outext - gv.Conc.cover;
                    }

                    // This changes the shared field for the rest of the run. GenerateAn00Bars,
                    // GenerateAnBars and GenerateBBars then count and measure from the shortened
                    // length.
                    gv.AnalysisModel.rCLLengthIn -= gv.Conc.cover;
                    cw = cw / 12.0;
                    cb = gv.AnalysisModel.rCLLengthIn;
                }
            }

            // k = 10 selects master slot 9 for C1.
            gv.Steel.k = 10;    // Main box bar 'C1'

            // Mesh spacings above 100 encode two layers: 106 decodes to a spacing of 6 with
            // nlayers 2. Rebar spacings are used as stored. The same decoding repeats for every
            // bar group in this file.
            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
            {
                spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
            }
            else
            {
                if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] > 100)
                {
                    spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] - 100;
                    nlayers = 2;
                }
                else
                {
                    spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                    nlayers = 1;
                }
            }

            // Runs after k is set and before rClassCSpliceLength is read below. Every later block
            // keeps this order: set k, call this, then read the splice.
            Development.CalculateDevelopmentLength(oCulvertData, ref gv);

            double lensicb;
            // Adds pieces until each is at most 720 in, with piece length = (cb + (pieces - 1) x
            // splice) / pieces + 0.5. Example: cb = 750 with a 40 in splice gives 750.5 for one
            // piece, which is too long, so nc = 2 gives (750 + 40) / 2 + 0.5 = 395.5. Precast
            // boxes take rCLLengthIn - 1 as a single length and leave at once, whatever its size.
            do
            {
                mult = nc;
                lensicb = (cb + (double)(mult - 1) * gv.Steel.rClassCSpliceLength) / (double)mult + 0.5;
                if (oCulvertData.CulvertType == CulvertTypes.Precast)
                    lensicb = gv.AnalysisModel.rCLLengthIn - 1.0;

                if (lensicb > 720.0 && oCulvertData.CulvertType != CulvertTypes.Precast)
                {
                    nc++;
                }
                else
                {
                    break;
                }
            } while (true);

            // The piece length goes into the shared lensf/lensi (feet plus inches, recombined as
            // lensf x 12 + lensi). Every later C mark uses it for Length and weight.
            General.ConvertLengthtoFeetInch(lensicb, ref gv.Steel.lensf, ref gv.Steel.lensi);

            // barsets is not used for weights here; nc carries the piece count, and barsets only
            // supplies the CE mark's number.
            barsets = 1; // one set per piece
            General.ConvertLengthtoFeetInch(gv.Steel.rClassCSpliceLength, ref gv.Steel.lspc1, ref gv.Steel.inchc);
            // iNC1Bars goes in the count position and nc in the set position, so Quantity below is
            // bars per piece times pieces. On the first pass the call is skipped, and iNC1Bars
            // keeps whatever it already held.
            if (bGenerateBars)
                General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lensf, gv.Steel.lensi, nlayers, ref gv.Steel.iNC1Bars, ref nc);

            int nti = gv.Steel.iNC1Bars * nc;

            cl = Math.Abs(cl);

            // Add to schedule...
            if (bGenerateBars)
            {
                CBarMark oBarMark = new CBarMark();

                oBarMark.LocationType = BarLocationTypes.LongitudinalIntWall;

                // EpoxyBarMark picks plain or epoxy from the location, the project's epoxy option
                // and its fill depth. The mark name then follows the result.
                oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                oBarMark.Mark = oBarMark.EpoxyCoated ? "CE1" : "C1";

                oBarMark.Quantity = nti;
                oBarMark.NumberOfSets = nc;
                oBarMark.NumberOfLayers = nlayers;
                oBarMark.Size = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];
                oBarMark.AsRequired = (float)gv.Steel.rAsCalc[gv.Steel.k - 1];
                oBarMark.AsProvided = (float)oCulvertData.CalculateAreaPerFtMesh(BarList.C1, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
                // The nest and adder suffixes are added when the C1 slot + 26 or + 13 holds a
                // non-zero size. No sheet label is set first for C1.
                oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[(int)BarList.C1 + 26] != 0 ? " w/ nest" : "";
                oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[(int)BarList.C1 + 13] != 0 ? " w/ adder" : "";
                oBarMark.Shape = BarShapeTypes.Straight;
                oBarMark.Spacing = (float)spacing;
                // The length is recombined from the shared feet and inches, giving whole-inch
                // totals such as 395.5 in read back as 32 ft 11.5 in.
                oBarMark.Length = (float)(gv.Steel.lensf * 12.0 + gv.Steel.lensi);
                oBarMark.SpliceLength = (float)gv.Steel.rClassCSpliceLength;
                oBarMark.TotalWeight = gv.Steel.iwt;
                oBarMark.Truck = oCulvertData.Truck.Name;

                // The C marks go in through AddUniqueBarMark with their location and the project's
                // truck set. The A, B and G marks use AddBarMark instead.
                oCulvert.BarSchedule.AddUniqueBarMark(oBarMark, oBarMark.LocationType, oCulvertData.Trucks);
            }

            // Epoxy-coated at land fill with topbarsonly or all topslab options, for sheet 0
            if (EpoxyBarMark(BarLocationTypes.LongitudinalTopSlabOutsideFace, oCulvertData.EpoxyType, oCulvertData.FillDepth))
            {
                // Only spacing, layers and splice are refreshed for CE1. Length and nc stay as the
                // C1 block left them.
                gv.Steel.k = 13; // CE1 (extra bars at roof outside)
                if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                {
                    spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                }
                else
                {
                    if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] > 100)
                    {
                        spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] - 100;
                        nlayers = 2;
                    }
                    else
                    {
                        spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                        nlayers = 1;
                    }
                }
                // Called again with k = 13, so the splice recorded for CE1 belongs to that slot.
                Development.CalculateDevelopmentLength(oCulvertData, ref gv);

                barsets = 1;
                General.ConvertLengthtoFeetInch(gv.Steel.rClassCSpliceLength, ref gv.Steel.lspce1, ref gv.Steel.inchce);
                if (bGenerateBars)
                    General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lensf, gv.Steel.lensi, nlayers, ref gv.Steel.iNCE1Bars, ref nc);

                // On the first pass iNCE1Bars is not refreshed, so nti comes from its existing
                // value.
                nti = gv.Steel.iNCE1Bars * nc;

                cl = Math.Abs(cl);
                if (bGenerateBars)
                {
                    CBarMark oBarMark = new CBarMark();

                    oBarMark.LocationType = BarLocationTypes.LongitudinalTopSlabOutsideFace;

                    // barsets is 1 here, so this mark is always named CE1. Its EpoxyCoated flag is
                    // left unset.
                    oBarMark.Mark = "CE" + barsets;

                    oBarMark.Quantity = nti;
                    oBarMark.NumberOfSets = nc;
                    oBarMark.NumberOfLayers = nlayers;
                    oBarMark.Size = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];
                    oBarMark.AsRequired = (float)gv.Steel.rAsCalc[gv.Steel.k - 1];
                    oBarMark.AsProvided = (float)oCulvertData.CalculateAreaPerFtMesh(BarList.CE1, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

                    // The label is L&R when the exterior mesh has two sheets lapped at the top,
                    // otherwise Top. The interior-face marks below test the interior settings
                    // instead.
                    oBarMark.SheetsContributing = (oCulvertData.SheetCountExt == Renledex.Reinforcement.Mesh.SheetCount.Two && oCulvertData.LapLocExt == Renledex.Reinforcement.Mesh.LapLoc.Top) ? "L&R" : "Top";
                    oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[(int)BarList.CE1 + 26] != 0 ? " w/ nest" : "";
                    oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[(int)BarList.CE1 + 13] != 0 ? " w/ adder" : "";

                    oBarMark.Shape = BarShapeTypes.Straight;
                    oBarMark.Spacing = (float)spacing;
                    oBarMark.Length = (float)(gv.Steel.lensf * 12.0 + gv.Steel.lensi);
                    oBarMark.SpliceLength = (float)gv.Steel.rClassCSpliceLength;
                    oBarMark.TotalWeight = gv.Steel.iwt;
                    oBarMark.Truck = oCulvertData.Truck.Name;   

                    oCulvert.BarSchedule.AddUniqueBarMark(oBarMark, oBarMark.LocationType, oCulvertData.Trucks);
                }
            }

            // C100 reuses the C1 length and piece count; only spacing, layers and splice change.
            gv.Steel.k = 11;    // 'C100'
            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
            {
                spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
            }
            else
            {
                if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] > 100)
                {
                    spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] - 100;
                    nlayers = 2;
                }
                else
                {
                    spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                    nlayers = 1;
                }
            }

            Development.CalculateDevelopmentLength(oCulvertData, ref gv);

            General.ConvertLengthtoFeetInch(gv.Steel.rClassCSpliceLength, ref gv.Steel.lspc10, ref gv.Steel.inchc1);

            // Skipped on the first pass, leaving iNC100Bars as it was.
            if (bGenerateBars)
                General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lensf, gv.Steel.lensi, nlayers, ref gv.Steel.iNC100Bars, ref nc);

            nti = gv.Steel.iNC100Bars * nc;

            if (bGenerateBars)
            {
                CBarMark oBarMark = new CBarMark();

                oBarMark.LocationType = BarLocationTypes.LongitudinalTopSlabInsideFace;

                oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                // AsProvided below is asked for BarList.C100 whether the mark is named C100 or
                // CE100.
                oBarMark.Mark = oBarMark.EpoxyCoated ? "CE100" : "C100";
                oBarMark.Quantity = nti;
                oBarMark.NumberOfSets = nc;
                oBarMark.NumberOfLayers = nlayers;
                oBarMark.Size = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];
                oBarMark.AsRequired = (float)gv.Steel.rAsCalc[gv.Steel.k - 1];
                oBarMark.AsProvided = (float)oCulvertData.CalculateAreaPerFtMesh(BarList.C100, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

                oBarMark.SheetsContributing = (oCulvertData.SheetCountInt == Renledex.Reinforcement.Mesh.SheetCount.Two && oCulvertData.LapLocInt  == Renledex.Reinforcement.Mesh.LapLoc.Top) ? "L&R" : "Top";
                oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[(int)BarList.C100 + 26] != 0 ? " w/ nest" : "";
                oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[(int)BarList.C100 + 13] != 0 ? " w/ adder" : "";

                oBarMark.Shape = BarShapeTypes.Straight;
                oBarMark.Spacing = (float)spacing;
                oBarMark.Length = (float)(gv.Steel.lensf * 12.0 + gv.Steel.lensi);
                oBarMark.SpliceLength = (float)gv.Steel.rClassCSpliceLength;
                oBarMark.TotalWeight = gv.Steel.iwt;
                oBarMark.Truck = oCulvertData.Truck.Name;

                oCulvert.BarSchedule.AddUniqueBarMark(oBarMark, oBarMark.LocationType, oCulvertData.Trucks);
            }

            gv.Steel.k = 12;    // 'C200'
            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
            {
                spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
            }
            else
            {
                if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] > 100)
                {
                    spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] - 100;
                    nlayers = 2;
                }
                else
                {
                    spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                    nlayers = 1;
                }
            }
            Development.CalculateDevelopmentLength(oCulvertData, ref gv);
            // C200 exists only with a full bottom slab. Without one, the development-length call
            // above still runs, but no weight or mark is made.
            if (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
            {
                General.ConvertLengthtoFeetInch(gv.Steel.rClassCSpliceLength, ref gv.Steel.lspc20, ref gv.Steel.inchc2);
                if (bGenerateBars)
                    General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lensf, gv.Steel.lensi, nlayers, ref gv.Steel.iNC200Bars, ref nc);

                nti = gv.Steel.iNC200Bars * nc;

                if (bGenerateBars)
                {
                    CBarMark oBarMark = new CBarMark();

                    oBarMark.LocationType = BarLocationTypes.LongitudinalBottomSlabInsideFace;

                    oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                    oBarMark.Mark = oBarMark.EpoxyCoated ? "CE200" : "C200";
                    oBarMark.Quantity = nti;
                    oBarMark.NumberOfSets = nc;
                    oBarMark.NumberOfLayers = nlayers;
                    oBarMark.Size = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];
                    oBarMark.AsRequired = (float)gv.Steel.rAsCalc[gv.Steel.k - 1];
                    oBarMark.AsProvided = (float)oCulvertData.CalculateAreaPerFtMesh(BarList.C200, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

                    // Bottom inside face: the fallback label is Bot rather than Top.
                    oBarMark.SheetsContributing = (oCulvertData.SheetCountInt == Renledex.Reinforcement.Mesh.SheetCount.Two && oCulvertData.LapLocInt == Renledex.Reinforcement.Mesh.LapLoc.Top) ? "L&R" : "Bot";
                    oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[(int)BarList.C200 + 26] != 0 ? " w/ nest" : "";
                    oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[(int)BarList.C200 + 13] != 0 ? " w/ adder" : "";

                    oBarMark.Shape = BarShapeTypes.Straight;
                    oBarMark.Spacing = (float)spacing;
                    oBarMark.Length = (float)(gv.Steel.lensf * 12.0 + gv.Steel.lensi);
                    oBarMark.SpliceLength = (float)gv.Steel.rClassCSpliceLength;
                    oBarMark.TotalWeight = gv.Steel.iwt;
                    oBarMark.Truck = oCulvertData.Truck.Name;

                    oCulvert.BarSchedule.AddUniqueBarMark(oBarMark, oBarMark.LocationType, oCulvertData.Trucks);
                }
            }

        }// close GenerateCBars

        /// <summary>
        /// Decides epoxy coating for a location. None is never coated and All always is. AllTopSlab
        /// coats TopSlabOutsideFace, CornerTopBar, LongitudinalTopCorner and
        /// LongitudinalTopSlabOutsideFace, plus the two top inside faces. TopBarsOnly coats those
        /// first four only when Fill is below 2.0.
        /// </summary>
        public static bool EpoxyBarMark(BarLocationTypes loc, BarEpoxyTypes type, double Fill)
        {
            if (type == BarEpoxyTypes.None)
                return false;

            if (type == BarEpoxyTypes.All)
                return true;

            // The fill test belongs to TopBarsOnly alone. With Fill at 2.0 or more control skips
            // the else-if, which tests another type, and returns false.
            if (type == BarEpoxyTypes.TopBarsOnly && Fill < 2.0)
            {
                if (loc == BarLocationTypes.TopSlabOutsideFace)
                    return true;
                if (loc == BarLocationTypes.CornerTopBar)
                    return true;
                if (loc == BarLocationTypes.LongitudinalTopCorner)
                    return true;
                if (loc == BarLocationTypes.LongitudinalTopSlabOutsideFace)
                    return true;
            }
            else if (type == BarEpoxyTypes.AllTopSlab)
            {
                if (loc == BarLocationTypes.TopSlabOutsideFace)
                    return true;
                if (loc == BarLocationTypes.CornerTopBar)
                    return true;
                if (loc == BarLocationTypes.LongitudinalTopCorner)
                    return true;
                if (loc == BarLocationTypes.LongitudinalTopSlabOutsideFace)
                    return true;
                if (loc == BarLocationTypes.LongitudinalTopSlabInsideFace)
                    return true;
                if (loc == BarLocationTypes.TopSlabInsideFace)
                    return true;
            }

            // Every other location, and every epoxy type not matched above, is uncoated.
            return false;
        }

        /// <summary>
        /// Makes the transverse slab bars: A100 top inside (k = 2), A200 bottom inside (k = 5, full
        /// bottom slab), A300 top outside (k = 3, unless turned off) and A400 bottom outside (k =
        /// 6, full bottom slab and not turned off). Each is followed by CutAn00Bars. A200 through
        /// A400 reuse the A100 length saved in lcf/lci, because CutAn00Bars overwrites lensf/lensi.
        /// </summary>
        private static void GenerateAn00Bars(CulvertProject oCulvertData, ref GlobalVariables gv, ref CCulvert oCulvert, double tanl, double tanr)
        {
            CBarMark oBarMark;
            double spacing;
            int nlayers;
            int barsets;
            int tmp1; double tmp2;

            // Default bar length: the outside width less exterior cover at both faces.
            double gb1 = gv.AnalysisModel.rTotOutWidth - 2.0 * gv.Conc.rCoverExt;

            nlayers = 1;

            gv.Steel.k = 2;    // A100

            int ibartype = 0; // indicating normal bars (not skewed in two different directions)

            // Lengthwise offset of each skewed end across the full width, width x cot(skew). For
            // example 144 in at 60 degrees gives about 83.1 in, and it is near zero for a square
            // end. Later generators read these fields.
            gv.Steel.extlt = gv.AnalysisModel.rTotOutWidth * gv.AnalysisModel.cotl;  // Outside leg, Left end
            gv.Steel.extrt = gv.AnalysisModel.rTotOutWidth * gv.AnalysisModel.cotr;  // Outside leg, Right end

            // The full-width bar count is based on cl, for example 600 - (83.1 + 83.1) / 2 = 516.9
            // in.
            double cl = gv.AnalysisModel.rCLLengthIn - (gv.Steel.extlt + gv.Steel.extrt) * 0.5;  // Compute for outside bars (l&r ext hal.)

            // A non-positive cl means the end offsets overlap. ibartype 1 is passed on to
            // CutAn00Bars as main, which then measures from x1 and x2 as well.
            if (cl <= 0.0)  //double skew
            {
                ibartype = 1; // indicating skewed in two different directions
                cl = -cl;     // but changing the sign
                // x1 is the centreline length plus half the two offsets. The derived x1 and x2 are
                // stored in gv.Steel because CutAn00Bars reuses them.
                double x1 = gv.AnalysisModel.rCLLengthIn + (gv.Steel.extlt + gv.Steel.extrt) * 0.5;
                gv.Steel.x1 = (x1 - gv.Steel.extrt) * tanl;
                gv.Steel.x2 = (x1 - gv.Steel.extlt) * tanr;
                gb1 = (gv.Steel.x1 + gv.Steel.x2) * 0.5 - 2.0 / gv.AnalysisModel.cosl - 2.0 / gv.AnalysisModel.cosr;  //  measured along the two centerlines of the parallelegram...  2.0... stands for 'cover'
            }

            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
            {
                // Slot 1 is the A100 spacing, matching k = 2.
                spacing = gv.Steel.rMasterRebarSpacingList[1];
            }
            else
            {
                if (gv.Steel.rMasterRebarSpacingList[1] > 100.0)
                {
                    spacing = gv.Steel.rMasterRebarSpacingList[1] - 100.0;
                    nlayers = 2;
                }
                else
                {
                    spacing = gv.Steel.rMasterRebarSpacingList[1];
                    nlayers = 1;
                }
            }

            // Full-width bar count, rounded up unless the fraction is under 0.1. For example cl =
            // 516.9 at 6 in spacing gives 86.15 + 0.9 = 87.05, so nc = 87. The count is never
            // below 1.
            int nc = (int)(cl / spacing + 0.9);
            if (nc < 1)
                nc = 1;

            // When top and bottom are not designed separately, the A100 count is doubled and barp1
            // takes barp[6]; otherwise it takes barp[0]. CutAn00Bars compares barp1 with "TOP "
            // and barp2 with "(INS" to pick the location of cut bars, so these assignments decide
            // where those bars go.
            if (gv.Analysis.uIndTopBotDesign == 0)
            {
                nc *= 2;
                gv.Steel.barp1 = gv.Steel.barp[6];
            }
            else
                gv.Steel.barp1 = gv.Steel.barp[0];

            gv.Steel.barp2 = gv.Steel.barp[2];

            double gi = gb1; // bar length across the slab, in inches

            // Check length 
            if (gi > 720.0)
            {
                // Over 720 in only the warning flag is raised; the bar keeps its full length and
                // no splice is added.
                gv.Steel.uLongBarWarn = 1;
            }

            General.ConvertLengthtoFeetInch(gi, ref gv.Steel.lensf, ref gv.Steel.lensi);

            // lcf/lci keep this length so the A200, A300 and A400 blocks can restore it after
            // CutAn00Bars has written its own lengths into lensf/lensi.
            gv.Steel.lcf = gv.Steel.lensf;
            gv.Steel.lci = gv.Steel.lensi;


            // nc and barsets go in by reference. The values left after the call are what the mark
            // records, and gv.Steel.iwt holds the weight used for TotalWeight.
            barsets = 0;
            General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lensf, gv.Steel.lensi, nlayers, ref nc, ref barsets);

            // The development length is refreshed after the weights, so the splice recorded
            // belongs to k = 2.
            Development.CalculateDevelopmentLength(oCulvertData, ref gv);
            General.ConvertLengthtoFeetInch(gv.Steel.rClassCSpliceLength, ref gv.Steel.lspa1, ref gv.Steel.inch1a);

            // Add to schedule...
            oBarMark = new CBarMark();

            oBarMark.LocationType = BarLocationTypes.TopSlabInsideFace;

            oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

            oBarMark.Mark = oBarMark.EpoxyCoated ? "AE100" : "A100";
            oBarMark.Quantity = nc;
            oBarMark.NumberOfSets = barsets;
            oBarMark.NumberOfLayers = nlayers;
            oBarMark.Size = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];

            oBarMark.AsProvided = (float)oCulvertData.CalculateAreaPerFtMesh(BarList.A100, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

            // The label is L&R when the interior mesh has two sheets lapped at the top, else Top.
            // The suffixes test the nest (27) and adder (14) slots.
            oBarMark.SheetsContributing = oCulvertData.SheetCountInt == Renledex.Reinforcement.Mesh.SheetCount.Two && oCulvertData.LapLocInt == Renledex.Reinforcement.Mesh.LapLoc.Top ? "L&R" : "Top";
            oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[27] != 0 ? " w/ nest" : "";  // the nest for A100 is at index 27
            oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[14] != 0 ? " w/ adder" : "";  // the adder for A100 is at index 14
          
            oBarMark.AsRequired = (float)gv.Steel.rAsCalc[gv.Steel.k - 1];   // Required area from primary design (because this needs to be documented on the sketch)
            oBarMark.Shape = BarShapeTypes.Straight;
            oBarMark.Spacing = (float)spacing;
            oBarMark.Length = (float)(gv.Steel.lensf * 12.0 + gv.Steel.lensi);
            oBarMark.SpliceLength = (float)gv.Steel.rClassCSpliceLength;
            oBarMark.TotalWeight = gv.Steel.iwt;
            oBarMark.Truck = oCulvertData.Truck.Name;

            // The adder and nest details are copied straight from slots 14 and 27.
            // ConvertMeshSpacing splits the stored nest spacing, and only its double output is
            // kept.
            oBarMark.AdderSize = gv.Steel.iMasterRebarSizeList[14];
            oBarMark.AdderSpacing = gv.Steel.rMasterRebarSpacingList[14];
            oBarMark.NestSize = gv.Steel.iMasterRebarSizeList[27];
            oCulvertData.ConvertMeshSpacing(gv.Steel.rMasterRebarSpacingList[27], out tmp2, out tmp1);
            oBarMark.NestSpacing = tmp2;
            
            // The A marks go in through AddBarMark, not AddUniqueBarMark.
            oCulvert.BarSchedule.AddBarMark(oBarMark);

            // Called even when uCutBarsReqd is 0. CutAn00Bars skips square ends itself, so two
            // square ends still give no cut marks. It reads k = 2 and the barp1/barp2 set above,
            // and it sets gv.Steel.ncut for later use.
            CutAn00Bars(oCulvertData, ref gv, ref oCulvert, ibartype, 100, tanl, tanr);

            // For full bottom slab (only) computations of same bars of different thickness
            gv.Steel.k = 5;    // bottom slab inside face ('An00('  A200)
            if (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
            {

                // barp2 = barp[2] and barp1 = barp[1] place the A200 cut bars when CutAn00Bars
                // maps them to a location.
                gv.Steel.barp2 = gv.Steel.barp[2];
                gv.Steel.barp1 = gv.Steel.barp[1];

                if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                {
                    spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                }
                else
                {
                    if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] > 100.0)
                    {
                        spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] - 100.0;
                        nlayers = 2;
                    }
                    else
                    {
                        spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                        nlayers = 1;
                    }
                }

                // The same cl is used as for A100, but the A200 count is not doubled for combined
                // top/bottom design.
                nc = (int)(cl / spacing + 0.9);
                if (nc < 1)
                    nc = 1;

                // Restores the A100 length saved before CutAn00Bars changed lensf/lensi.
                gv.Steel.lensf = gv.Steel.lcf;
                gv.Steel.lensi = gv.Steel.lci;

                // barsets is not reset here, so it enters with the value the A100 weight call
                // left.
                General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lensf, gv.Steel.lensi, nlayers, ref nc, ref barsets);

                Development.CalculateDevelopmentLength(oCulvertData, ref gv);
                General.ConvertLengthtoFeetInch(gv.Steel.rClassCSpliceLength, ref gv.Steel.lspa2, ref gv.Steel.inch2);

                // Add to schedule...
                oBarMark = new CBarMark();

                oBarMark.LocationType = BarLocationTypes.BottomSlabInsideFace;

                oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                oBarMark.Mark = oBarMark.EpoxyCoated ? "AE200" : "A200";

                oBarMark.Quantity = nc;
                oBarMark.NumberOfSets = barsets;
                oBarMark.NumberOfLayers = nlayers;
                oBarMark.Size = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];
                oBarMark.AsRequired = (float)gv.Steel.rAsCalc[gv.Steel.k - 1];
                oBarMark.AsProvided = (float)oCulvertData.CalculateAreaPerFtMesh(BarList.A200, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

                // The label uses the interior sheet settings, with Bot as the fallback. The
                // suffixes test slots 30 and 17.
                oBarMark.SheetsContributing = (oCulvertData.SheetCountInt == Renledex.Reinforcement.Mesh.SheetCount.Two && oCulvertData.LapLocInt == Renledex.Reinforcement.Mesh.LapLoc.Top) ? "L&R" : "Bot";
                oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[30] != 0 ? " w/ nest" : "";  // the nest for A200 is at index 30
                oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[17] != 0 ? " w/ adder" : "";  // the adder for A200 is at index 17

                oBarMark.Shape = BarShapeTypes.Straight;
                oBarMark.Spacing = (float)spacing;
                oBarMark.Length = (float)(gv.Steel.lensf * 12.0 + gv.Steel.lensi);
                oBarMark.SpliceLength = (float)gv.Steel.rClassCSpliceLength;
                oBarMark.TotalWeight = gv.Steel.iwt;
                oBarMark.Truck = oCulvertData.Truck.Name;

                oBarMark.AdderSize = gv.Steel.iMasterRebarSizeList[17];
                oBarMark.AdderSpacing = gv.Steel.rMasterRebarSpacingList[17];
                oBarMark.NestSize = gv.Steel.iMasterRebarSizeList[30];
                oCulvertData.ConvertMeshSpacing(gv.Steel.rMasterRebarSpacingList[30], out tmp2, out tmp1);
                oBarMark.NestSpacing = tmp2;

                oCulvert.BarSchedule.AddBarMark(oBarMark);

                // Cut A200 bars are made only when at least one end is skewed.
                if (gv.Steel.uCutBarsReqd != 0)
                {
                    CutAn00Bars(oCulvertData, ref gv, ref oCulvert, ibartype, 200, tanl, tanr);
                }

            }

            // generate A300
            gv.Steel.k = 3;    // bars at top slab external face ('An00('  A300)

            // GenerateBarSchedule clears this for small single boxes when the user option is on.
            if (gv.Steel.uA300BarsReqd == true)
            {
                if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                {
                    spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                }
                else
                {
                    if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] > 100.0)
                    {
                        spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] - 100.0;
                        nlayers = 2;
                    }
                    else
                    {
                        spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                        nlayers = 1;
                    }
                }
              
                nc = (int)(cl / spacing + 0.9);
                if (nc < 1)
                    nc = 1;

                // Doubled like A100 when top and bottom are designed together.
                if (gv.Analysis.uIndTopBotDesign == 0)
                {
                    nc *= 2;
                }

                // barp2 = barp[3] is the value that sends the A300 and A400 cut bars to an
                // outside-face location in CutAn00Bars.
                gv.Steel.barp2 = gv.Steel.barp[3];
                if (gv.Analysis.uIndTopBotDesign == 0)
                {
                    gv.Steel.barp1 = gv.Steel.barp[6];
                }
                if (gv.Analysis.uIndTopBotDesign != 0)
                {
                    gv.Steel.barp1 = gv.Steel.barp[0];
                }

                // Restores the A100 length, which A200's CutAn00Bars may have replaced.
                gv.Steel.lensf = gv.Steel.lcf;
                gv.Steel.lensi = gv.Steel.lci;

                barsets = 0;
                General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lensf, gv.Steel.lensi, nlayers, ref nc, ref barsets);

                Development.CalculateDevelopmentLength(oCulvertData, ref gv);
                General.ConvertLengthtoFeetInch(gv.Steel.rClassCSpliceLength, ref gv.Steel.lspa3, ref gv.Steel.inch3a);

                // Add to schedule...
                if (gv.Analysis.uIndTopBotDesign == 0)
                {
                    // barp1 is set again after the weight call so that it is in place when
                    // CutAn00Bars runs below.
                    gv.Steel.barp1 = gv.Steel.barp[6];
                }
                if (gv.Analysis.uIndTopBotDesign != 0)
                {
                    gv.Steel.barp1 = gv.Steel.barp[0];
                }

                oBarMark = new CBarMark();

                oBarMark.LocationType = BarLocationTypes.TopSlabOutsideFace;

                oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                oBarMark.Mark = oBarMark.EpoxyCoated ? "AE300" : "A300";

                oBarMark.Quantity = nc;
                oBarMark.NumberOfSets = barsets;
                oBarMark.NumberOfLayers = nlayers;
                oBarMark.Size = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];
                oBarMark.AsRequired = (float)gv.Steel.rAsCalc[gv.Steel.k - 1];
                oBarMark.AsProvided = (float)oCulvertData.CalculateAreaPerFtMesh(BarList.A300, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
                    
                // Outside-face marks take their label from the exterior sheet settings.
                oBarMark.SheetsContributing = (oCulvertData.SheetCountExt == Renledex.Reinforcement.Mesh.SheetCount.Two && oCulvertData.LapLocExt == Renledex.Reinforcement.Mesh.LapLoc.Top) ? "L&R" : "Top";
                oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[28] != 0 ? " w/ nest" : "";  // the nest for A300 is at index 28
                oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[15] != 0 ? " w/ adder" : "";  // the adder for A300 is at index 15

                oBarMark.Shape = BarShapeTypes.Straight;
                oBarMark.Spacing = (float)spacing;
                oBarMark.Length = (float)(gv.Steel.lensf * 12.0 + gv.Steel.lensi);
                oBarMark.SpliceLength = (float)gv.Steel.rClassCSpliceLength;
                oBarMark.TotalWeight = gv.Steel.iwt;
                oBarMark.Truck = oCulvertData.Truck.Name;

                oBarMark.AdderSize = gv.Steel.iMasterRebarSizeList[15];
                oBarMark.AdderSpacing = gv.Steel.rMasterRebarSpacingList[15];
                oBarMark.NestSize = gv.Steel.iMasterRebarSizeList[28];
                oCulvertData.ConvertMeshSpacing(gv.Steel.rMasterRebarSpacingList[28], out tmp2, out tmp1);
                oBarMark.NestSpacing = tmp2;

                oCulvert.BarSchedule.AddBarMark(oBarMark);

                if (gv.Steel.uCutBarsReqd != 0)
                {
                    // Uses k = 3 and barp[3], so these cut bars land on TopSlabOutsideFace or
                    // BottomSlabOutsideFace depending on barp1.
                    CutAn00Bars(oCulvertData, ref gv, ref oCulvert, ibartype, 300, tanl, tanr);
                }
            }

            // generate A400
            gv.Steel.k = 6;    //  bars at bottom slab external face ('An00('  A400)

            // A400 needs both a full bottom slab and uA400BarsReqd. Its count is not doubled.
            if (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
            {
                if (gv.Steel.uA400BarsReqd == true)
                {
                    if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    {
                        spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                    }
                    else
                    {
                        if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] > 100.0)
                        {
                            spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] - 100.0;
                            nlayers = 2;
                        }
                        else
                        {
                            spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                            nlayers = 1;
                        }
                    }

                    nc = (int)(cl / spacing + 0.9);
                    if (nc < 1)
                        nc = 1;

                    // barp2 as for A300 and barp1 as for A200. CutAn00Bars reads this pair to
                    // place the A400 cut bars.
                    gv.Steel.barp2 = gv.Steel.barp[3];
                    gv.Steel.barp1 = gv.Steel.barp[1];

                    gv.Steel.lensf = gv.Steel.lcf;
                    gv.Steel.lensi = gv.Steel.lci;
                    barsets = 0;
                    General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lensf, gv.Steel.lensi, nlayers, ref nc, ref barsets);

                    Development.CalculateDevelopmentLength(oCulvertData, ref gv);
                    General.ConvertLengthtoFeetInch(gv.Steel.rClassCSpliceLength, ref gv.Steel.lspa4, ref gv.Steel.inch4);

                    // Add to schedule...
                    oBarMark = new CBarMark();

                    oBarMark.LocationType = BarLocationTypes.BottomSlabOutsideFace;

                    oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                    oBarMark.Mark = oBarMark.EpoxyCoated ? "AE400" : "A400";
                    oBarMark.Quantity = nc;
                    oBarMark.NumberOfSets = barsets;
                    oBarMark.NumberOfLayers = nlayers;
                    oBarMark.Size = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];
                    oBarMark.AsRequired = (float)gv.Steel.rAsCalc[gv.Steel.k - 1];
                    oBarMark.AsProvided = (float)oCulvertData.CalculateAreaPerFtMesh(BarList.A400, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

                    // Exterior sheet settings with Bot as the fallback; nest slot 31, adder slot
                    // 18.
                    oBarMark.SheetsContributing = (oCulvertData.SheetCountExt == Renledex.Reinforcement.Mesh.SheetCount.Two && oCulvertData.LapLocExt == Renledex.Reinforcement.Mesh.LapLoc.Top) ? "L&R" : "Bot";
                    oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[31] != 0 ? " w/ nest" : "";  // the nest for A400 is at index 31
                    oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[18] != 0 ? " w/ adder" : "";  // the adder for A400 is at index 18

                    oBarMark.Shape = BarShapeTypes.Straight;
                    oBarMark.Spacing = (float)spacing;
                    oBarMark.Length = (float)(gv.Steel.lensf * 12.0 + gv.Steel.lensi);
                    oBarMark.SpliceLength = (float)gv.Steel.rClassCSpliceLength;
                    oBarMark.TotalWeight = gv.Steel.iwt;
                    oBarMark.Truck = oCulvertData.Truck.Name;

                    oBarMark.AdderSize = gv.Steel.iMasterRebarSizeList[18];
                    oBarMark.AdderSpacing = gv.Steel.rMasterRebarSpacingList[18];
                    oBarMark.NestSize = gv.Steel.iMasterRebarSizeList[31];
                    oCulvertData.ConvertMeshSpacing(gv.Steel.rMasterRebarSpacingList[31], out tmp2, out tmp1);
                    oBarMark.NestSpacing = tmp2;


                    oCulvert.BarSchedule.AddBarMark(oBarMark);

                    if (gv.Steel.uCutBarsReqd != 0)
                    {
                        CutAn00Bars(oCulvertData, ref gv, ref oCulvert, ibartype, 400, tanl, tanr);
                    }
                }
            }

        }// close GenerateAn00Bars

        // ---------------------------------------------------------------------------------

        private static void GenerateAnBars(CulvertProject oCulvertData, ref GlobalVariables gv, ref CCulvert oCulvert)
        {
            // Makes the L-shaped corner bars: A1 at the top corners (k = 1) and A2 at the bottom
            // corners (k = 4), with lengths from gv.Steel.legh/legv. Weights are computed even
            // when an Include flag is off, so lensf/lensi/iwt change either way and only the mark
            // is skipped.
            CBarMark oBarMark;
            int barsets;

            int nlayers = 1;

            gv.Steel.k = 1;    // bar in corner 1 - A1 top

            double spacing;
            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
            {
                spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
            }
            else
            {
                if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] > 100.0)
                {
                    spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] - 100.0;
                    nlayers = 2;
                }
                else
                {
                    spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                    nlayers = 1;
                }
            }
         
            // Counted along the whole centreline length, rounded up unless the fraction is under
            // 0.1. The count is doubled for the two corners and again when top and bottom are
            // designed together. For example 600 in at 6 in gives 100, then 200, then 400.
            int nc = (int)(gv.AnalysisModel.rCLLengthIn / spacing + 0.9);
            nc *= 2;  // corner bars at both top corners
            if (gv.Analysis.uIndTopBotDesign == 0)
                nc *= 2;

            int ibgl1 = 0;
            int ibin1 = 0;
            int igvl1feet = 0;
            int igvl1in = 0;

            General.ConvertLengthtoFeetInch(gv.Steel.legh[0], ref ibgl1, ref ibin1);
            General.ConvertLengthtoFeetInch(gv.Steel.legv[0], ref igvl1feet, ref igvl1in);

            // The bar length is the sum of the two legs: legh 48 + legv 30 = 78 in.
            double gii = (gv.Steel.legh[0] + gv.Steel.legv[0]); 

            General.ConvertLengthtoFeetInch(gii, ref gv.Steel.lensf, ref gv.Steel.lensi);

            barsets = 0;
            General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lensf, gv.Steel.lensi, nlayers, ref nc, ref barsets);

            // IncludeTopCornerBars controls only the mark, not the weight calculation above.
            if (oCulvertData.IncludeTopCornerBars)
            {
                oBarMark = new CBarMark();

                oBarMark.LocationType = BarLocationTypes.CornerTopBar;

                oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                oBarMark.Mark = oBarMark.EpoxyCoated ? "AE1" : "A1";

                oBarMark.Quantity = nc;
                oBarMark.NumberOfSets = barsets;
                oBarMark.NumberOfLayers = nlayers;
                oBarMark.Size = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];
                oBarMark.AsRequired = (float)gv.Steel.rAsCalc[gv.Steel.k - 1];
                oBarMark.AsProvided = (float)oCulvertData.CalculateAreaPerFtMesh(BarList.A1, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
              
                oBarMark.SheetsContributing = (oCulvertData.SheetCountExt == Renledex.Reinforcement.Mesh.SheetCount.Two && oCulvertData.LapLocExt == Renledex.Reinforcement.Mesh.LapLoc.Top) ? "L&R" : "Top";
                oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[26] != 0 ? " w/ nest" : "";  // the nest for A1 is at index 26
                oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[13] != 0 ? " w/ adder" : "";  // the adder for A1 is at index 13

                oBarMark.Shape = BarShapeTypes.LShaped;
                oBarMark.Spacing = (float)spacing;
                oBarMark.Length = (float)(gv.Steel.lensf * 12.0 + gv.Steel.lensi);

                // The raw leg lengths are recorded for the L shape. No SpliceLength is set on
                // corner marks.
                oBarMark.HorizLegLength = gv.Steel.legh[0];
                oBarMark.VertLegLength = gv.Steel.legv[0]; 

                oBarMark.TotalWeight = gv.Steel.iwt;
                oBarMark.Truck = oCulvertData.Truck.Name;

                oBarMark.AdderSize = gv.Steel.iMasterRebarSizeList[13];
                oBarMark.AdderSpacing = gv.Steel.rMasterRebarSpacingList[13];
                oBarMark.NestSize = gv.Steel.iMasterRebarSizeList[26];
                int tmp1; double tmp2;
                oCulvertData.ConvertMeshSpacing(gv.Steel.rMasterRebarSpacingList[26], out tmp2, out tmp1);
                oBarMark.NestSpacing = tmp2;

                oCulvert.BarSchedule.AddBarMark(oBarMark);
           }

            // generate corner 2 ('An'): bottom corner bar A2
            gv.Steel.k = 4;

            // Determine number of bars required...
            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
            {
                // Slot 3 holds the A2 spacing, matching k = 4.
                spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
            }
            else
            {
                if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] > 100.0)
                {
                    spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] - 100.0;
                    nlayers = 2;
                }
                else
                {
                    spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                    nlayers = 1;
                }
            }
            
            // The A2 count is doubled for the two corners only, with no top/bottom doubling.
            nc = (int)(gv.AnalysisModel.rCLLengthIn / spacing + 0.9);
            nc *= 2;

            General.ConvertLengthtoFeetInch(gv.Steel.legh[1], ref ibgl1, ref ibin1);       
            General.ConvertLengthtoFeetInch(gv.Steel.legv[1], ref igvl1feet, ref igvl1in);

            // The A2 length is the sum of the bottom legs from slot 1 of legh/legv.
            gii = (gv.Steel.legh[1] + gv.Steel.legv[1]);
            
            General.ConvertLengthtoFeetInch(gii, ref gv.Steel.lensf, ref gv.Steel.lensi);
            barsets = 0;
            General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lensf, gv.Steel.lensi, nlayers, ref nc, ref barsets);

            if (oCulvertData.IncludeBottomCornerBars)
            {
                // Pinned supports without a bottom slab get no A2 mark. When ComputeLengthA1Bars
                // runs with k = 4, it also zeroes both A2 legs for that support type.
                if (oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.NoBottomSlabPinnedSupports)  // FullBottomslab or bot slab supported by earth cover
                {
                    oBarMark = new CBarMark();

                    oBarMark.LocationType = BarLocationTypes.CornerBottomBar;

                    oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                    oBarMark.Mark = oBarMark.EpoxyCoated ? "AE2" : "A2";

                    oBarMark.Quantity = nc;
                    oBarMark.NumberOfSets = barsets;
                    oBarMark.NumberOfLayers = nlayers;
                    oBarMark.Size = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];
                    oBarMark.AsRequired = (float)gv.Steel.rAsCalc[gv.Steel.k - 1];
                    oBarMark.AsProvided = (float)oCulvertData.CalculateAreaPerFtMesh(BarList.A2, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
                 
                    oBarMark.SheetsContributing = (oCulvertData.SheetCountExt == Renledex.Reinforcement.Mesh.SheetCount.Two && oCulvertData.LapLocExt == Renledex.Reinforcement.Mesh.LapLoc.Top) ? "L&R" : "Bot";
                    oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[29] != 0 ? " w/ nest" : "";  // the nest for A2 is at index 29
                    oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[16] != 0 ? " w/ adder" : "";  // the adder for A2 is at index 16

                    oBarMark.Shape = BarShapeTypes.LShaped;
                    oBarMark.Spacing = (float)spacing;
                    oBarMark.Length = (float)(gv.Steel.lensf * 12.0 + gv.Steel.lensi);
                    
                    oBarMark.HorizLegLength = gv.Steel.legh[1];
                    oBarMark.VertLegLength = gv.Steel.legv[1]; 

                    oBarMark.TotalWeight = gv.Steel.iwt;
                    oBarMark.Truck = oCulvertData.Truck.Name;

                    oBarMark.AdderSize = gv.Steel.iMasterRebarSizeList[16];
                    oBarMark.AdderSpacing = gv.Steel.rMasterRebarSpacingList[16];
                    oBarMark.NestSize = gv.Steel.iMasterRebarSizeList[29];
                    int tmp1; double tmp2;
                    oCulvertData.ConvertMeshSpacing(gv.Steel.rMasterRebarSpacingList[29], out tmp2, out tmp1);
                    oBarMark.NestSpacing = tmp2;

                    oCulvert.BarSchedule.AddBarMark(oBarMark);
                }// end if bottom needs support
            }

        }// close GenerateAnBars

        // -----------------------------------------------------------------------------------  

        /// <summary>
        /// Generates the B1, B2 and B3 wall bars
        /// </summary>
        private static void GenerateBBars(CulvertProject oCulvertData, ref GlobalVariables gv, ref CCulvert oCulvert, int ib2)
        {
            // Makes B1 in every case, B2 only when ib2 is not 1, and B3 only for more than one
            // box. Counts run along rCLLengthIn, which the first GenerateCBars pass may have
            // shortened. The k values 8, 7 and 9 select slots 7, 6 and 8.
            CBarMark oBarMark;
            int barsets;
            int tmp1; double tmp2;

            gv.Steel.k = 8;

            // Determine number of bars required...
            double spacing;
            int nlayers = 1;
            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
            {
                spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
            }
            else
            {

                if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] > 100.0)
                {
                    spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] - 100.0;
                    nlayers = 2;
                }
                else
                {
                    spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                    nlayers = 1;
                }
            }
            // 600 in at 6 in spacing gives 100 bars per face line before the doubling below.
            int nc = (int)(gv.AnalysisModel.rCLLengthIn / spacing + 0.9);
            nc *= 2;  //B bars are all Mesh - so it needs to be counted double

            // The B1 length is the clear height plus 6 in; for example 8 ft gives (8 + 0.5) x 12 =
            // 102 in.
            double gi = ((oCulvertData.ClearHeight + 0.5) * 12);

            General.ConvertLengthtoFeetInch(gi, ref gv.Steel.lensf, ref gv.Steel.lensi);

            barsets = 0;

            General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lensf, gv.Steel.lensi, nlayers, ref nc, ref barsets);

            // The splice for B1 is refreshed after the weights. Its lspb1/inch1 split is kept in
            // gv.Steel.
            Development.CalculateDevelopmentLength(oCulvertData, ref gv);
            General.ConvertLengthtoFeetInch(gv.Steel.rClassCSpliceLength, ref gv.Steel.lspb1, ref gv.Steel.inch1);

            oBarMark = new CBarMark();

            oBarMark.LocationType = BarLocationTypes.ExteriorWallInsideFace;

            oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

            oBarMark.Mark = (oBarMark.EpoxyCoated) ? "BE1" : "B1";
            oBarMark.Quantity = nc;
            oBarMark.NumberOfSets = barsets;
            oBarMark.NumberOfLayers = nlayers;
            oBarMark.Size = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];
            oBarMark.AsRequired = (float)gv.Steel.rAsCalc[gv.Steel.k - 1];
            oBarMark.AsProvided = (float)oCulvertData.CalculateAreaPerFtMesh(BarList.B1, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
                     
            // Sheet label: Top when B1 (slot 7) has the A100 size (slot 1), otherwise Bot. It is
            // T&B whenever A200 (slot 4) also has the A100 size, whatever B1 is. Either is
            // replaced by L&R when the interior mesh is one sheet, or two sheets lapped at the
            // top.
            string temp = (gv.Steel.iMasterRebarSizeList[7] == gv.Steel.iMasterRebarSizeList[1]) ? "Top" : "Bot";
            temp = (gv.Steel.iMasterRebarSizeList[4] == gv.Steel.iMasterRebarSizeList[1]) ? "T&B" : temp;
            oBarMark.SheetsContributing = ((oCulvertData.SheetCountInt == Renledex.Reinforcement.Mesh.SheetCount.Two && oCulvertData.LapLocInt == Renledex.Reinforcement.Mesh.LapLoc.Top) || oCulvertData.SheetCountInt == Renledex.Reinforcement.Mesh.SheetCount.One) ? "L&R" : temp;
            oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[33] != 0 ? " w/ nest" : "";
            oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[20] != 0 ? " w/ adder" : "";

            oBarMark.Shape = BarShapeTypes.Straight;
            oBarMark.Spacing = (float)spacing;
            oBarMark.Length = (float)(gv.Steel.lensf * 12.0 + gv.Steel.lensi);
            oBarMark.SpliceLength = (float)gv.Steel.rClassCSpliceLength;
            // iwt is cast to float here; the A and C marks assign it directly.
            oBarMark.TotalWeight = (float)gv.Steel.iwt;
            oBarMark.Truck = oCulvertData.Truck.Name;

            oBarMark.AdderSize = gv.Steel.iMasterRebarSizeList[20];
            oBarMark.AdderSpacing = gv.Steel.rMasterRebarSpacingList[20];
            oBarMark.NestSize = gv.Steel.iMasterRebarSizeList[33];
            oCulvertData.ConvertMeshSpacing(gv.Steel.rMasterRebarSpacingList[33], out tmp2, out tmp1);
            oBarMark.NestSpacing = tmp2;

            oCulvert.BarSchedule.AddBarMark(oBarMark);

            // Generate exterior wall outside face (B2)
            if (ib2 != 1)
            {
                // B2 makes no development-length call, so its SpliceLength is the value the B1
                // call left.
                gv.Steel.k = 7;

                // Determine number of bars required...
                if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                {
                    spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                }
                else
                {
                    if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] > 100.0)
                    {
                        spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] - 100.0;
                        nlayers = 2;
                    }
                    else
                    {
                        spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                        nlayers = 1;
                    }
                }
                nc = (int)(gv.AnalysisModel.rCLLengthIn / spacing + 0.9);
                nc *= 2;  //B bars are all Mesh - so it needs to be counted double

          
                // The B2 length is the bare clear height, 6 in shorter than B1.
                double gih = (oCulvertData.ClearHeight * 12.0);    // Length of member

                General.ConvertLengthtoFeetInch(gih, ref gv.Steel.lensf, ref gv.Steel.lensi);  // this is then used by the calculation below

                barsets = 0;
                General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lensf, gv.Steel.lensi, nlayers, ref nc, ref barsets);

                oBarMark = new CBarMark();

                oBarMark.LocationType = BarLocationTypes.ExteriorWallOutsideFace;

                oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                oBarMark.Mark = (oBarMark.EpoxyCoated) ? "BE2" : "B2";
                oBarMark.Quantity = nc;
                oBarMark.NumberOfSets = barsets;
                oBarMark.NumberOfLayers = nlayers;
                oBarMark.Size = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];
                oBarMark.AsRequired = (float)gv.Steel.rAsCalc[gv.Steel.k - 1];
                oBarMark.AsProvided = (float)oCulvertData.CalculateAreaPerFtMesh(BarList.B2, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

                // Same labelling rule as B1, comparing B2 (slot 6) and A400 (slot 5) with A300
                // (slot 2). The L&R test still uses the interior sheet settings.
                temp = (gv.Steel.iMasterRebarSizeList[6] == gv.Steel.iMasterRebarSizeList[2]) ? "Top" : "Bot";
                temp = (gv.Steel.iMasterRebarSizeList[5] == gv.Steel.iMasterRebarSizeList[2]) ? "T&B" : temp;
                oBarMark.SheetsContributing = ((oCulvertData.SheetCountInt == Renledex.Reinforcement.Mesh.SheetCount.Two && oCulvertData.LapLocInt == Renledex.Reinforcement.Mesh.LapLoc.Top) || oCulvertData.SheetCountInt == Renledex.Reinforcement.Mesh.SheetCount.One) ? "L&R" : temp;
                oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[32] != 0 ? " w/ nest" : "";
                oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[19] != 0 ? " w/ adder" : "";

                oBarMark.Shape = BarShapeTypes.Straight;
                oBarMark.Spacing = (float)spacing;
                oBarMark.Length = (float)(gv.Steel.lensf * 12.0 + gv.Steel.lensi);
                oBarMark.SpliceLength = (float)gv.Steel.rClassCSpliceLength;
                oBarMark.TotalWeight = (float)gv.Steel.iwt;
                oBarMark.Truck = oCulvertData.Truck.Name;

                oBarMark.AdderSize = gv.Steel.iMasterRebarSizeList[19];
                oBarMark.AdderSpacing = gv.Steel.rMasterRebarSpacingList[19];
                oBarMark.NestSize = gv.Steel.iMasterRebarSizeList[32];
                oCulvertData.ConvertMeshSpacing(gv.Steel.rMasterRebarSpacingList[32], out tmp2, out tmp1);
                oBarMark.NestSpacing = tmp2;

                oCulvert.BarSchedule.AddBarMark(oBarMark);

            }// end of generating Ext wall outside face

            gv.Steel.k = 9;    // B3
            // B3 only for multi-box culverts; a single box has no interior wall.
            if (oCulvertData.NumberOfBoxes > 1)
            {
                // Determine number of bars required...
                if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                {
                    spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                }
                else
                {

                    if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] > 100.0)
                    {
                        spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] - 100.0;
                        nlayers = 2;
                    }
                    else
                    {
                        spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                        nlayers = 1;
                    }
                }

                // Each interior wall has two faces. With 3 boxes there are 2 walls, so a per-line
                // count of 100 becomes 400.
                int nc2 = (int)(gv.AnalysisModel.rCLLengthIn / spacing + 0.9);
                nc2 *= (2 * (oCulvertData.NumberOfBoxes - 1));
                // Determine length of bar

                gi = oCulvertData.ClearHeight * 12.0 + gv.AnalysisModel.rCalcTopThick + gv.AnalysisModel.rCalcBotThick - gv.Conc.rCoverTop - gv.Conc.rCoverBot;

                // The length just computed spans the clear height plus both slab thicknesses less
                // top and bottom cover. For example 96 + 10 + 12 - 2 - 3 = 113 in.
                General.ConvertLengthtoFeetInch(gi, ref gv.Steel.lensf, ref gv.Steel.lensi);

                barsets = 0;
                General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lensf, gv.Steel.lensi, nlayers, ref nc2, ref barsets);

                Development.CalculateDevelopmentLength(oCulvertData, ref gv);
                General.ConvertLengthtoFeetInch(gv.Steel.rClassCSpliceLength, ref gv.Steel.lspb3, ref gv.Steel.inch3);

                oBarMark = new CBarMark();

                oBarMark.LocationType = BarLocationTypes.InteriorWall;

                oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                oBarMark.Mark = (oBarMark.EpoxyCoated) ? "BE3" : "B3";
                oBarMark.Quantity = nc2;
                oBarMark.NumberOfSets = barsets;
                oBarMark.NumberOfLayers = nlayers;
                oBarMark.Size = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];
                oBarMark.AsRequired = (float)gv.Steel.rAsCalc[gv.Steel.k - 1];
                oBarMark.AsProvided = (float)oCulvertData.CalculateAreaPerFtMesh(BarList.B3, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

                // Same rule as B1, with B3 (slot 8) compared against A100 and A200 against A100.
                temp = (gv.Steel.iMasterRebarSizeList[8] == gv.Steel.iMasterRebarSizeList[1]) ? "Top" : "Bot";
                temp = (gv.Steel.iMasterRebarSizeList[4] == gv.Steel.iMasterRebarSizeList[1]) ? "T&B" : temp;
                oBarMark.SheetsContributing = ((oCulvertData.SheetCountInt == Renledex.Reinforcement.Mesh.SheetCount.Two && oCulvertData.LapLocInt == Renledex.Reinforcement.Mesh.LapLoc.Top) || oCulvertData.SheetCountInt == Renledex.Reinforcement.Mesh.SheetCount.One) ? "L&R" : temp;
                oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[34] != 0 ? " w/ nest" : "";
                oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[21] != 0 ? " w/ adder" : "";

                oBarMark.Shape = BarShapeTypes.Straight;
                oBarMark.Spacing = (float)spacing;
                oBarMark.Length = (float)(gv.Steel.lensf * 12.0 + gv.Steel.lensi);
                oBarMark.SpliceLength = (float)gv.Steel.rClassCSpliceLength;
                oBarMark.TotalWeight = (float)gv.Steel.iwt;
                oBarMark.Truck = oCulvertData.Truck.Name;

                oBarMark.AdderSize = gv.Steel.iMasterRebarSizeList[21];
                oBarMark.AdderSpacing = gv.Steel.rMasterRebarSpacingList[21];
                oBarMark.NestSize = gv.Steel.iMasterRebarSizeList[34];
                oCulvertData.ConvertMeshSpacing(gv.Steel.rMasterRebarSpacingList[34], out tmp2, out tmp1);
                oBarMark.NestSpacing = tmp2;

                oCulvert.BarSchedule.AddBarMark(oBarMark);

            }// end of B3 bars - multiple boxes only

        }// close GenerateBBars

        // -----------------------------------------------------------------------------------       

        private static void GenerateGBars(CulvertProject oCulvertData, ref GlobalVariables gv, ref CCulvert oCulvert)
        {
            // Adds size-5 edge-beam bars along the skewed ends of the bottom slab, but only when
            // gv.Analysis.uEdgeBeamReqd is set. A symmetrical layout gets one G1 covering both
            // ends, starting from 8 bars; otherwise G1 goes to the left and G2 to the right,
            // starting from 4 bars each. Bars longer than 720 in are split in two with 10 in added
            // to each half, and their count doubles. The method ends by setting uEdgeBeamWarn
            // whether or not a mark was made.
            CBarMark oBarMark;
            int nlayers = 1;

            // Bottom slab edge beam bars at the left end
            int nc = 4;

            // With edge beams and a symmetrical layout, one mark serves both ends, so the count
            // doubles.
            if (gv.Analysis.uEdgeBeamReqd != 0 && gv.Steel.uCutBarsSymmetrical != 0)
            {
                nc *= 2;
            }
            int gk = 5; // Bar size 5

            // The length runs along the skewed edge: (outside width - 4 in) / sin(left skew). For
            // example 144 in at 45 degrees gives 140 / 0.707 = 198 in.
            double gg = gv.AnalysisModel.rTotOutWidth / gv.AnalysisModel.sinl - 4.0 / gv.AnalysisModel.sinl;
            // Over 720 in, a 900 in bar becomes two pieces of 460 in each, and the count doubles.
            if (gg > 720.0)
            {
                if (gk == 5)
                {
                    gg = gg / 2.0 + 10.0;
                }
                nc *= 2;
            }
            General.ConvertLengthtoFeetInch(gg, ref gv.Steel.lens1, ref gv.Steel.lens2);

            int multiplied; // number of bar sets

            // Without uEdgeBeamReqd no left-end weight or mark is produced, although lens1/lens2
            // were already set.
            if (gv.Analysis.uEdgeBeamReqd != 0)
            {
                multiplied = 0;
                General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lens1, gv.Steel.lens2, nlayers, ref nc, ref multiplied);

                if (gv.Analysis.uEdgeBeamReqd != 0 && gv.Steel.uCutBarsSymmetrical != 0)
                {
                    // Sets are bars over 8 in the symmetrical case and bars over 4 otherwise,
                    // never below 1. For example 8 bars give 1 set and 16 split bars give 2.
                    multiplied = nc / 8;
                }

                if (multiplied < 1) // Correct number of bar sets
                    multiplied = 1;

                if (gv.Analysis.uEdgeBeamReqd != 0 && gv.Steel.uCutBarsSymmetrical != 0)
                {
                    // Add symmetrical edge beam to schedule...
                    oBarMark = new CBarMark();

                    oBarMark.LocationType = BarLocationTypes.BottomSlabInsideFace;

                    oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                    oBarMark.Mark = (oBarMark.EpoxyCoated) ? "GE1" : "G1";
                    oBarMark.Quantity = nc;
                    oBarMark.NumberOfSets = multiplied;
                    oBarMark.NumberOfLayers = nlayers;
                    oBarMark.Size = gk;
                    oBarMark.Shape = BarShapeTypes.Straight;
                    oBarMark.Length = (float)(gv.Steel.lens1 * 12.0 + gv.Steel.lens2);
                    oBarMark.TotalWeight = gv.Steel.iwt;
                    oBarMark.Truck = oCulvertData.Truck.Name;

                    oCulvert.BarSchedule.AddBarMark(oBarMark);
                }
                else
                {
                    multiplied = nc / 4;
                    if (multiplied < 1)
                        multiplied = 1;

                    // Add edge beam to schedule...
                    oBarMark = new CBarMark();

                    oBarMark.LocationType = BarLocationTypes.BottomSlabInsideFace;

                    oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                    oBarMark.Mark = (oBarMark.EpoxyCoated) ? "GE1" : "G1";
                    oBarMark.Quantity = nc;
                    oBarMark.NumberOfSets = multiplied;
                    oBarMark.NumberOfLayers = nlayers;
                    oBarMark.Size = gk;
                    oBarMark.Shape = BarShapeTypes.Straight;
                    oBarMark.Length = (float)(gv.Steel.lens1 * 12.0 + gv.Steel.lens2);
                    oBarMark.TotalWeight = gv.Steel.iwt;
                    oBarMark.Truck = oCulvertData.Truck.Name;

                    oCulvert.BarSchedule.AddBarMark(oBarMark);
                }
            }

            // Edge beam bars at the right end (the symmetrical scheme above covers both ends)
            if (gv.Analysis.uEdgeBeamReqd == 0 || gv.Steel.uCutBarsSymmetrical == 0)
            {
                // The right end is handled when the layout is not symmetrical or when edge beams
                // are off. With edge beams off, j becomes 1 but the block below adds nothing. The
                // right skew is not tested here, so a square right end uses sinr = 1, giving width
                // - 4.
                int j = 2;
                if (gv.Analysis.uEdgeBeamReqd == 0)
                    j = 1;

                nc = 4; // Two edge beams for 'G2' (if skewed)
                gk = 5; // Bar size 5


                // (width - 4) / sin(right skew); for example 144 in at 60 degrees gives 140 /
                // 0.866 = 161.7 in.
                gg = gv.AnalysisModel.rTotOutWidth / gv.AnalysisModel.sinr - 4.0 / gv.AnalysisModel.sinr;
                if (gg > 720.0)
                {
                    if (gk == 5)
                    {
                        gg = gg / 2.0 + 10.0;
                    }
                    nc *= 2;
                }

                General.ConvertLengthtoFeetInch(gg, ref gv.Steel.lens3, ref gv.Steel.lens4);

                if (gv.Analysis.uEdgeBeamReqd != 0)
                {
                    multiplied = 0;
                    General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lens3, gv.Steel.lens4, nlayers, ref nc, ref multiplied);

                    // Four bars per set, with at least one set.
                    multiplied = nc / 4;
                    if (multiplied < 1)
                        multiplied = 1;

                    // Add edge beam to schedule...
                    oBarMark = new CBarMark();

                    oBarMark.LocationType = BarLocationTypes.BottomSlabInsideFace;

                    oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                    // The mark is G2 or GE2, since j is 2 whenever this block runs.
                    oBarMark.Mark = ((oBarMark.EpoxyCoated) ? "GE" : "G") + (j);
                    oBarMark.Quantity = nc;
                    oBarMark.NumberOfSets = multiplied;
                    oBarMark.NumberOfLayers = nlayers;
                    oBarMark.Size = gk;
                    oBarMark.Shape = BarShapeTypes.Straight;
                    oBarMark.Length = (float)(gv.Steel.lens3 * 12.0 + gv.Steel.lens4);
                    oBarMark.TotalWeight = gv.Steel.iwt;
                    oBarMark.Truck = oCulvertData.Truck.Name;

                    oCulvert.BarSchedule.AddBarMark(oBarMark);
                }
            }

            // Set on every call, whether or not a G mark was added.
            gv.AnalysisModel.uEdgeBeamWarn = 1;

        }// close GenerateGBars

        // -----------------------------------------------------------------------------------   

        /// <summary>
        /// Generate bottom slab dowels
        /// </summary>
        private static void GenerateSBars(CulvertProject oCulvertData, ref GlobalVariables gv, ref CCulvert oCulvert)
        {
            // Places dowels at the skewed ends of a cast-in-place bottom slab: size 8 with 8 bars
            // for one box, or size 6 with 16 bars for several. The left end gives S1, which is
            // doubled and sent through AddBarMark in a symmetrical layout and otherwise goes
            // through AddUniqueBarMark. The right end gives S2 unless the symmetrical S1 already
            // covers it. barsets is forced to 1 after each weight call.
            CBarMark oBarMark;
            int nlayers = 1;
            int barsets;

            // Bottom slab dowels
            if (oCulvertData.CulvertType == CulvertTypes.CastInPlace) // CIP slab (only)
            {
                int size;
                int nc2;
                if (oCulvertData.NumberOfBoxes == 1)
                {
                    size = 8;
                    nc2 = 8;
                }
                else
                {
                    size = 6;
                    nc2 = 16;
                }

                // The left dowels are skipped for a square left end.
                if (gv.AnalysisModel.rLeftEndSkew != 90.0)
                {
                    int k = 1;   // bar mark number
                    if (gv.Steel.uCutBarsSymmetrical != 0)
                    {
                        nc2 = nc2 * 2;
                    }

                    // Same edge length as the G bars: (width - 4) / sin(left skew).
                    double gm = gv.AnalysisModel.rTotOutWidth / gv.AnalysisModel.sinl - 4.0 / gv.AnalysisModel.sinl;

                    General.ConvertLengthtoFeetInch(gm, ref gv.Steel.lens1, ref gv.Steel.lens2);

                    barsets = 0;
                    General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lens1, gv.Steel.lens2, nlayers, ref nc2, ref barsets);

                    // Both branches build the same mark. Only the schedule call differs:
                    // AddBarMark for the symmetrical case, AddUniqueBarMark otherwise.
                    if (gv.Steel.uCutBarsSymmetrical != 0)
                    {
                        // Symmetrical scheme - one mark for both ends... Add to schedule...
                        barsets = 1;
                        oBarMark = new CBarMark();

                        oBarMark.LocationType = BarLocationTypes.BottomSlabInsideFace;

                        oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                        oBarMark.Mark = ((oBarMark.EpoxyCoated) ? "SE" : "S") + k;
                        oBarMark.Quantity = nc2;
                        oBarMark.NumberOfSets = barsets;
                        oBarMark.NumberOfLayers = nlayers;
                        oBarMark.Size = size;
                        oBarMark.Shape = BarShapeTypes.Straight;
                        oBarMark.Length = (float)(gv.Steel.lens1 * 12.0 + gv.Steel.lens2);
                        oBarMark.TotalWeight = gv.Steel.iwt;
                        oBarMark.Truck = oCulvertData.Truck.Name;

                        oCulvert.BarSchedule.AddBarMark(oBarMark);

                    }
                    else
                    {
                        barsets = 1;
                        oBarMark = new CBarMark();

                        oBarMark.LocationType = BarLocationTypes.BottomSlabInsideFace;

                        oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                        oBarMark.Mark = ((oBarMark.EpoxyCoated) ? "SE" : "S") + k;
                        oBarMark.Quantity = nc2;
                        oBarMark.NumberOfSets = barsets;
                        oBarMark.NumberOfLayers = nlayers;
                        oBarMark.Size = size;
                        oBarMark.Shape = BarShapeTypes.Straight;
                        oBarMark.Length = (float)(gv.Steel.lens1 * 12.0 + gv.Steel.lens2);
                        oBarMark.TotalWeight = gv.Steel.iwt;
                        oBarMark.Truck = oCulvertData.Truck.Name;

                        oCulvert.BarSchedule.AddUniqueBarMark(oBarMark);
                    }
                }

                // the symmetrical scheme above already covers the right end
                if (gv.AnalysisModel.rRightEndSkew != 90.0 && (gv.AnalysisModel.rLeftEndSkew == 90.0 || gv.Steel.uCutBarsSymmetrical == 0))
                {
                    // The right end is handled when it is skewed and the left mark did not already
                    // cover it: either the left end is square or the layout is not symmetrical.
                    int k = 2;

                    // (width - 4) / sin(right skew); for example 144 in at 60 degrees gives about
                    // 161.7 in.
                    double gm1 = gv.AnalysisModel.rTotOutWidth / gv.AnalysisModel.sinr - 4.0 / gv.AnalysisModel.sinr;
                    General.ConvertLengthtoFeetInch(gm1, ref gv.Steel.lens3, ref gv.Steel.lens4);

                    barsets = 0;
                    General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lens3, gv.Steel.lens4, nlayers, ref nc2, ref barsets);

                    barsets = 1;
                    oBarMark = new CBarMark();

                    oBarMark.LocationType = BarLocationTypes.BottomSlabInsideFace;

                    oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                    oBarMark.Mark = ((oBarMark.EpoxyCoated) ? "SE" : "S") + k;
                    oBarMark.Quantity = nc2;
                    oBarMark.NumberOfSets = barsets;
                    oBarMark.NumberOfLayers = nlayers;
                    oBarMark.Size = size;
                    oBarMark.Shape = BarShapeTypes.Straight;
                    oBarMark.Length = (float)(gv.Steel.lens3 * 12.0 + gv.Steel.lens4);
                    oBarMark.TotalWeight = gv.Steel.iwt;
                    oBarMark.Truck = oCulvertData.Truck.Name;

                    oCulvert.BarSchedule.AddUniqueBarMark(oBarMark);
                }
            }

            // Set on every call, even for a non-cast-in-place culvert that adds nothing here.
            gv.AnalysisModel.uEdgeBeamWarn = 1;

        }// close GenerateSBars

        // ----------------------------------------------------------------------------------- 

        private static void GenerateUBars(out int ialtn, CulvertProject oCulvertData, ref GlobalVariables gv, ref CCulvert oCulvert, bool UbarTop, bool UbarBot)
        {
            // Small-box alternative to GenerateAnBars. It makes one U-shaped A1 top bar from one
            // horizontal and two vertical legs, plus a U-shaped A2 bottom bar when top and bottom
            // are designed separately. For each skewed end it adds L-shaped bars whose horizontal
            // leg shrinks bar by bar. It needs ncut and extlt/extrt from GenerateAn00Bars and
            // legh/legv from ComputeLengthA1Bars, and it always sets ialtn to 1.
            CBarMark oBarMark;
            int barsets;
            double gc; // spacing
            int nlayers = 1;

            // Same cl as GenerateAn00Bars: the centreline length less half of each end offset.
            double cl = gv.AnalysisModel.rCLLengthIn - (gv.Steel.extlt + gv.Steel.extrt) * 0.5;  // Compute for outside bars (l&r ext hal.)

            gv.Steel.k = 1;    // top corner bar
            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
            {
                gc = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
            }
            else
            {
                if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] > 100.0)
                {
                    gc = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] - 100.0;
                    nlayers = 2;
                }
                else
                {
                    gc = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                    nlayers = 1;
                }
            }
            // Rounded up unless the fraction is under 0.1, and doubled for combined top/bottom
            // design.
            int nc = (int)(cl / gc + 0.9);
            if (gv.Analysis.uIndTopBotDesign == 0)
                nc *= 2;

            int j = 1; // bar mark number
            int ibgl1 = 0;
            int ibin1 = 0;
            int igvl1feet = 0;
            int igvl1in = 0;

            General.ConvertLengthtoFeetInch(gv.Steel.legh[0], ref ibgl1, ref ibin1);
            General.ConvertLengthtoFeetInch(gv.Steel.legv[0], ref igvl1feet, ref igvl1in);

            double gi = (gv.Steel.legh[0] + gv.Steel.legv[0] + gv.Steel.legv[0]);  // center leg plus two legs
            General.ConvertLengthtoFeetInch(gi, ref gv.Steel.lensf, ref gv.Steel.lensi);

            barsets = 0;
            // Called before the mark is chosen, so iwt, nc and barsets are ready for whichever
            // block below runs.
            General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lensf, gv.Steel.lensi, nlayers, ref nc, ref barsets);

            // With separate top/bottom design, the top U mark takes the exterior sheet label. With
            // combined design, the next block takes the interior label and reruns the length and
            // weight calls before recording Length.
            if (gv.Analysis.uIndTopBotDesign != 0)
            {
                oBarMark = new CBarMark();

                oBarMark.LocationType = BarLocationTypes.CornerTopBar;

                oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                oBarMark.Mark = ((oBarMark.EpoxyCoated) ? "AE" : "A") + j;
                oBarMark.Quantity = nc;
                oBarMark.NumberOfSets = barsets;
                oBarMark.NumberOfLayers = nlayers;
                oBarMark.Size = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];
                oBarMark.AsRequired = (float)gv.Steel.rAsCalc[gv.Steel.k - 1];
                oBarMark.AsProvided = (float)oCulvertData.CalculateAreaPerFtMesh(BarList.A1, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

                oBarMark.SheetsContributing = (oCulvertData.SheetCountExt == Renledex.Reinforcement.Mesh.SheetCount.Two && oCulvertData.LapLocExt == Renledex.Reinforcement.Mesh.LapLoc.Top) ? "L&R" : "Top";
                oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[26] != 0 ? " w/ nest" : "";  // the nest for A1 is at index 26
                oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[13] != 0 ? " w/ adder" : "";  // the adder for A1 is at index 13

                oBarMark.Shape = BarShapeTypes.UShaped;
                oBarMark.Spacing = (float)gc;
                oBarMark.Length = (float)(gv.Steel.lensf * 12.0 + gv.Steel.lensi);
                // CenterLength takes the horizontal leg. HorizLegLength takes the vertical leg
                // value, and VertLegLength takes it too unless UbarTop (IncludeTopCornerBars) is
                // off, in which case it is 0.
                oBarMark.CenterLength = (float)(ibgl1 * 12.0 + ibin1);
                oBarMark.VertLegLength = UbarTop ? (float)(igvl1feet * 12.0 + igvl1in) : 0f;
                oBarMark.HorizLegLength = (float)(igvl1feet * 12.0 + igvl1in);
                oBarMark.TotalWeight = gv.Steel.iwt;

                oCulvert.BarSchedule.AddBarMark(oBarMark);
            }

            if (gv.Analysis.uIndTopBotDesign == 0)
            {
                oBarMark = new CBarMark();

                oBarMark.LocationType = BarLocationTypes.CornerTopBar;

                oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                oBarMark.Mark = ((oBarMark.EpoxyCoated) ? "AE" : "A") + j;
                oBarMark.Quantity = nc;
                oBarMark.NumberOfSets = barsets;
                oBarMark.NumberOfLayers = nlayers;
                oBarMark.Size = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];
                oBarMark.AsRequired = (float)gv.Steel.rAsCalc[gv.Steel.k - 1];
                oBarMark.AsProvided = (float)oCulvertData.CalculateAreaPerFtMesh(BarList.A1, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
                oBarMark.SheetsContributing = (oCulvertData.SheetCountInt == Renledex.Reinforcement.Mesh.SheetCount.Two && oCulvertData.LapLocInt == Renledex.Reinforcement.Mesh.LapLoc.Top) ? "L&R" : "Top";
                oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[26] != 0 ? " w/ nest" : "";
                oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[13] != 0 ? " w/ adder" : "";

                oBarMark.Shape = BarShapeTypes.UShaped;
                oBarMark.Spacing = (float)gc;

                General.ConvertLengthtoFeetInch(gi, ref gv.Steel.lensf, ref gv.Steel.lensi);
                // The weight call runs a second time with the nc and barsets the first call left.
                General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lensf, gv.Steel.lensi, nlayers, ref nc, ref barsets);

                oBarMark.Length = (float)(gv.Steel.lensf * 12.0 + gv.Steel.lensi);
                oBarMark.CenterLength = (float)(ibgl1 * 12.0 + ibin1);
                oBarMark.VertLegLength = UbarTop ? (float)(igvl1feet * 12.0 + igvl1in) : 0f;
                oBarMark.HorizLegLength = (float)(igvl1feet * 12.0 + igvl1in);
                oBarMark.TotalWeight = gv.Steel.iwt;

                oCulvert.BarSchedule.AddBarMark(oBarMark);
            }

            // Shortened top corner bars along the skewed ends
            for (int side = 1; side <= gv.Steel.ncut; side++)
            {
                // ncut is 1 in the symmetrical layout, so only side 1 is visited and its bars are
                // doubled to serve both ends. A square end is skipped, which also keeps the step
                // below from dividing by an offset near zero.
                if (side == 1 && gv.AnalysisModel.rLeftEndSkew == 90.0)
                    continue;
                if (side == 2 && gv.AnalysisModel.rRightEndSkew == 90.0)
                    continue;

                gv.Steel.k = 1;
                if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                {
                    gc = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                }
                else
                {
                    if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] > 100.0)
                    {
                        gc = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] - 100.0;
                        nlayers = 2;
                    }
                    else
                    {
                        gc = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                        nlayers = 1;
                    }
                }

                // Mark numbers start at 10 for the left end and 30 for the right. j is incremented
                // before use, so the first marks are A11 and A31.
                if (side == 1)
                    j = 10;
                if (side == 2)
                    j = 30;

                // step = width x spacing / offset, which is spacing x tan(skew) because the offset
                // is width x cot(skew). For example 6 in at 60 degrees gives about 10.4 in.
                double step = 0.0; // reduction of the horizontal leg from bar to bar
                if (side == 1)
                    step = gv.AnalysisModel.rTotOutWidth * gc / gv.Steel.extlt;
                if (side == 2)
                    step = gv.AnalysisModel.rTotOutWidth * gc / gv.Steel.extrt;

                // Horizontal legs drop by step until they are below 22 in. With legh 60 and step
                // 10.4, bars get 49.6, 39.2 and 28.8 in, and the loop stops at 18.4.
                double hleg = gv.Steel.legh[0] - step;
                while (hleg >= 22.0)
                {
                    General.ConvertLengthtoFeetInch(hleg, ref ibgl1, ref ibin1);
                    General.ConvertLengthtoFeetInch(gv.Steel.legv[0], ref igvl1feet, ref igvl1in);
                    gi = hleg + gv.Steel.legv[0];
                    General.ConvertLengthtoFeetInch(gi, ref gv.Steel.lensf, ref gv.Steel.lensi);

                    nc = 1;
                    // hleg is decreased here, but gi and the feet/inch split were already taken
                    // from the old value, so each mark keeps the length from before the decrease.
                    hleg -= step;
                    // One bar per length, doubled when it stands for both ends and again for
                    // combined top/bottom design.
                    if (gv.Steel.ncut == 1)
                        nc *= 2;
                    if (gv.Analysis.uIndTopBotDesign == 0)
                        nc *= 2;

                    barsets = 0;
                    General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lensf, gv.Steel.lensi, nlayers, ref nc, ref barsets);
                    j++;

                    // Marks are added only for cast-in-place boxes. For precast culverts, weights
                    // are still computed and mark numbers still advance.
                    if (oCulvertData.CulvertType == CulvertTypes.CastInPlace && (gv.Steel.ncut == 1 || gv.Steel.ncut == 2))
                    {
                        oBarMark = new CBarMark();

                        oBarMark.LocationType = BarLocationTypes.CornerTopBar;

                        oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                        oBarMark.Mark = ((oBarMark.EpoxyCoated) ? "AE" : "A") + j;
                        oBarMark.Quantity = nc;
                        oBarMark.NumberOfSets = barsets;
                        oBarMark.NumberOfLayers = nlayers;
                        oBarMark.Size = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];
                        oBarMark.AsRequired = (float)gv.Steel.rAsCalc[gv.Steel.k - 1];
                        oBarMark.AsProvided = (float)oCulvertData.CalculateAreaPerFtMesh(BarList.A1, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

                        oBarMark.SheetsContributing = (oCulvertData.SheetCountInt == Renledex.Reinforcement.Mesh.SheetCount.Two && oCulvertData.LapLocInt == Renledex.Reinforcement.Mesh.LapLoc.Top) ? "L&R" : "Top";
                        oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[26] != 0 ? " w/ nest" : "";
                        oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[13] != 0 ? " w/ adder" : "";

                        oBarMark.Shape = BarShapeTypes.LShaped;
                        oBarMark.Spacing = (float)gc;
                        oBarMark.Length = (float)(gv.Steel.lensf * 12.0 + gv.Steel.lensi);
                        oBarMark.HorizLegLength = (float)(ibgl1 * 12.0 + ibin1);
                        // The vertical leg is zeroed when UbarTop is off, as for the main U mark.
                        oBarMark.VertLegLength = UbarTop ? (float)(igvl1feet * 12.0 + igvl1in) : 0f;
                        oBarMark.TotalWeight = gv.Steel.iwt;

                        oCulvert.BarSchedule.AddBarMark(oBarMark);
                    }
                }
            }

            // The bottom U bar and its cut bars exist only when top and bottom are designed
            // separately. With combined design, the top marks above were already doubled.
            if (gv.Analysis.uIndTopBotDesign != 0)
            {
                gv.Steel.k = 4; // bottom corner bar

                // Determine number of bars required...
                if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                {
                    gc = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                }
                else
                {
                    if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] > 100.0)
                    {
                        gc = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] - 100.0;
                        nlayers = 2;
                    }
                    else
                    {
                        gc = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                        nlayers = 1;
                    }
                }

                // The bottom count is not doubled; j = 2 names the mark A2.
                nc = (int)(cl / gc + 0.9);
                j = 2;

                General.ConvertLengthtoFeetInch(gv.Steel.legh[1], ref ibgl1, ref ibin1);
                General.ConvertLengthtoFeetInch(gv.Steel.legv[1], ref igvl1feet, ref igvl1in);

                // Same U shape as the top bar: one horizontal leg plus two vertical legs from slot
                // 1.
                gi = (gv.Steel.legh[1] + gv.Steel.legv[1] + gv.Steel.legv[1]);
                General.ConvertLengthtoFeetInch(gi, ref gv.Steel.lensf, ref gv.Steel.lensi);

                barsets = 0;
                General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lensf, gv.Steel.lensi, nlayers, ref nc, ref barsets);

                // Pinned supports without a bottom slab get no bottom U mark, although its weight
                // was computed.
                if (oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.NoBottomSlabPinnedSupports) // FullBottomslab or bot slab supported by earth cover
                {
                    oBarMark = new CBarMark();

                    oBarMark.LocationType = BarLocationTypes.CornerBottomBar;

                    oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                    oBarMark.Mark = ((oBarMark.EpoxyCoated) ? "AE" : "A") + j;
                    oBarMark.Quantity = nc;
                    oBarMark.NumberOfSets = barsets;
                    oBarMark.NumberOfLayers = nlayers;
                    oBarMark.Size = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];
                    oBarMark.AsRequired = (float)gv.Steel.rAsCalc[gv.Steel.k - 1];
                    oBarMark.AsProvided = (float)oCulvertData.CalculateAreaPerFtMesh(BarList.A2, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

                    oBarMark.SheetsContributing = (oCulvertData.SheetCountExt == Renledex.Reinforcement.Mesh.SheetCount.Two && oCulvertData.LapLocExt == Renledex.Reinforcement.Mesh.LapLoc.Top) ? "L&R" : "Bot";
                    oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[29] != 0 ? " w/ nest" : "";  // the nest for A2 is at index 29
                    oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[16] != 0 ? " w/ adder" : "";  // the adder for A2 is at index 16

                    oBarMark.Shape = BarShapeTypes.UShaped;
                    oBarMark.Spacing = (float)gc;
                    oBarMark.Length = (float)(gv.Steel.lensf * 12.0 + gv.Steel.lensi);
                    oBarMark.CenterLength = (float)(ibgl1 * 12.0 + ibin1);
                    oBarMark.VertLegLength = UbarBot ? (float)(igvl1feet * 12.0 + igvl1in) : 0f;
                    oBarMark.HorizLegLength = (float)(igvl1feet * 12.0 + igvl1in);
                    oBarMark.TotalWeight = gv.Steel.iwt;

                    oCulvert.BarSchedule.AddBarMark(oBarMark);

                }// end if bottom needs support

                // Shortened bottom corner bars along the skewed ends
                for (int side = 1; side <= gv.Steel.ncut; side++)
                {
                    if (side == 1 && gv.AnalysisModel.rLeftEndSkew == 90.0)
                        continue;
                    if (side == 2 && gv.AnalysisModel.rRightEndSkew == 90.0)
                        continue;

                    gv.Steel.k = 4;
                    if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    {
                        gc = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                    }
                    else
                    {
                        if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] > 100.0)
                        {
                            gc = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] - 100.0;
                            nlayers = 2;
                        }
                        else
                        {
                            gc = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                            nlayers = 1;
                        }
                    }

                    // Bottom cut marks start at A51 for the left end and A71 for the right.
                    if (side == 1)
                        j = 50;
                    if (side == 2)
                        j = 70;

                    double step = 0.0;
                    if (side == 1)
                        step = gv.AnalysisModel.rTotOutWidth * gc / gv.Steel.extlt;
                    if (side == 2)
                        step = gv.AnalysisModel.rTotOutWidth * gc / gv.Steel.extrt;

                    // The same shortening step as the top cut bars, starting from the bottom
                    // horizontal leg.
                    double hleg = gv.Steel.legh[1] - step;
                    while (hleg >= 22.0)
                    {
                        General.ConvertLengthtoFeetInch(hleg, ref ibgl1, ref ibin1);
                        General.ConvertLengthtoFeetInch(gv.Steel.legv[1], ref igvl1feet, ref igvl1in);
                        gi = hleg + gv.Steel.legv[1];
                        General.ConvertLengthtoFeetInch(gi, ref gv.Steel.lensf, ref gv.Steel.lensi);

                        // Only the symmetrical doubling applies here. There is no top/bottom
                        // doubling and no cast-in-place test, and hleg is reduced only after the
                        // mark is built.
                        nc = 1;
                        if (gv.Steel.ncut == 1)
                            nc *= 2;

                        barsets = 0;
                        General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lensf, gv.Steel.lensi, nlayers, ref nc, ref barsets);
                        j++;

                        if (gv.Steel.ncut == 1 || gv.Steel.ncut == 2)
                        {
                            oBarMark = new CBarMark();

                            oBarMark.LocationType = BarLocationTypes.CornerBottomBar;

                            oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                            oBarMark.Mark = ((oBarMark.EpoxyCoated) ? "AE" : "A") + j;
                            oBarMark.Quantity = nc;
                            oBarMark.NumberOfSets = barsets;
                            oBarMark.NumberOfLayers = nlayers;
                            oBarMark.Size = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];
                            oBarMark.AsRequired = (float)gv.Steel.rAsCalc[gv.Steel.k - 1];
                            oBarMark.AsProvided = (float)oCulvertData.CalculateAreaPerFtMesh(BarList.A2, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

                            oBarMark.SheetsContributing = (oCulvertData.SheetCountExt == Renledex.Reinforcement.Mesh.SheetCount.Two && oCulvertData.LapLocExt == Renledex.Reinforcement.Mesh.LapLoc.Top) ? "L&R" : "Bot";
                            oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[29] != 0 ? " w/ nest" : "";
                            oBarMark.SheetsContributing += gv.Steel.iMasterRebarSizeList[16] != 0 ? " w/ adder" : "";

                            oBarMark.Shape = BarShapeTypes.LShaped;
                            oBarMark.Spacing = (float)gc;
                            oBarMark.Length = (float)(gv.Steel.lensf * 12.0 + gv.Steel.lensi);
                            oBarMark.HorizLegLength = (float)(ibgl1 * 12.0 + ibin1);
                            oBarMark.VertLegLength = UbarBot ? (float)(igvl1feet * 12.0 + igvl1in) : 0f;
                            oBarMark.TotalWeight = gv.Steel.iwt;

                            oCulvert.BarSchedule.AddBarMark(oBarMark);
                        }

                        hleg -= step;
                    }
                }
            }

            // ialtn = 1 tells GenerateBarSchedule to skip GenerateAnBars.
            ialtn = 1;

        }// close GenerateUbars 

        // ----------------------------------------------------------------------------------- 

        /// <summary>
        /// Generates the shortened An00 bars along the skewed ends
        /// </summary>
        private static void CutAn00Bars(CulvertProject oCulvertData, ref GlobalVariables gv, ref CCulvert oCulvert, int main, int namd, double tanl, double tanr)
        {
            // Works on the bar group chosen by the caller's gv.Steel.k and labelled by
            // barp1/barp2. namd is the base mark number (100, 200, 300 or 400), and main = 1
            // switches the start length to the x1/x2 form. For each skewed end it cuts groups of
            // bars, each group shorter by barsPerGroup steps, and adds a mark while the length is
            // at least 24 in.
            CBarMark oBarMark;
            double spacing;
            int nlayers = 1;

            // ncut is stored in gv because GenerateUBars later loops over it for its own cut bars.
            gv.Steel.ncut = 2;  // one set of cut bars at each end
            if (gv.Steel.uCutBarsSymmetrical != 0)
                gv.Steel.ncut = 1;

            for (int side = 1; side <= gv.Steel.ncut; side++)
            {
                // Square ends are skipped, which also avoids a zero tangent step in the division
                // below.
                if (side == 1 && gv.AnalysisModel.rLeftEndSkew == 90.0)
                    continue;
                if (side == 2 && gv.AnalysisModel.rRightEndSkew == 90.0)
                    continue;

                double ext;
                double secant;
                double tanSkew;
                int markNumber;
                if (side == 1)
                {
                    // The left end uses the base mark number and the right end base + 50. For
                    // example, A100 cut marks become A101, A102 and so on for the left end and
                    // A151 onward for the right.
                    ext = gv.Steel.extlt;
                    secant = 1.0 / gv.AnalysisModel.cosl;
                    gv.Steel.barp3 = gv.Steel.barp[4];
                    if (gv.Steel.uCutBarsSymmetrical != 0)
                        gv.Steel.barp3 = gv.Steel.barp[6];
                    tanSkew = tanl;
                    markNumber = namd;
                }
                else
                {
                    ext = gv.Steel.extrt;
                    secant = 1.0 / gv.AnalysisModel.cosr;
                    gv.Steel.barp3 = gv.Steel.barp[5];
                    tanSkew = tanr;
                    markNumber = namd + 50;
                }

                // The spacing comes from whichever slot the caller's k selects, so k must be set
                // before the call.
                if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                {
                    spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                }
                else
                {
                    if (gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] > 100.0)
                    {
                        spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] - 100.0;
                        nlayers = 2;
                    }
                    else
                    {
                        spacing = gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1];
                        nlayers = 1;
                    }
                }

                // Each successive bar is shorter by spacing x tan(skew); 6 in at 60 degrees gives
                // 10.39 in.
                double step = spacing * tanSkew;  // length reduction from bar to bar
                // barsPerGroup bars share one mark: nc = secant x 15 / step, truncated, with at
                // least 1. At 60 degrees the secant is 2, so 30 / 10.39 = 2.89 gives 2 bars per
                // group.
                int nc = (int)(secant * 15.0 / step);
                if (nc == 0)
                    nc = 1;
                double barsPerGroup = nc;

                // The count doubles for combined top/bottom design and again when one set serves
                // both ends. barsPerGroup keeps the undoubled value, which is used for the length
                // steps.
                if (gv.Analysis.uIndTopBotDesign == 0)
                    nc *= 2;
                if (gv.Steel.uCutBarsSymmetrical != 0)
                    nc *= 2;

                // The start length is the outside width less one exterior cover and 2 x secant.
                // With 2 in cover at 60 degrees this is 144 - 2 - 4 = 138 in. When main is 1 the
                // start comes from x1 and x2 instead.
                double gl = gv.AnalysisModel.rTotOutWidth - gv.Conc.rCoverExt - 2.0 * secant;
                if (main == 1)
                    gl = (gv.Steel.x1 + gv.Steel.x2) * 0.5 - gv.Conc.rCoverExt - 2.0 * secant;

                // Groups fit into the end offset: 83.1 / 2 / 6 = 6.9 gives 6 groups.
                int ngroups = (int)(ext / barsPerGroup / spacing);
                for (int group = 1; group <= ngroups; group++)
                {
                    // Each group is shorter by step x barsPerGroup, here 20.78 in. That gives
                    // 117.2, 96.4, 75.7, 54.9 and 34.1 in, which get marks A101 to A105, while the
                    // sixth group at 13.3 in is under 24 and is dropped.
                    gl -= step * barsPerGroup;
                    // A lone group of two bars that would fall under 24 in gets one step back and
                    // half the count, so half as many bars are scheduled at the longer length.
                    if (ngroups == 1 && barsPerGroup == 2.0 && gl < 24.0)
                    {
                        gl += step;
                        nc /= 2;
                    }

                    if (gl >= 24.0)
                    {
                        markNumber++;
                        General.ConvertLengthtoFeetInch(gl, ref gv.Steel.lensf, ref gv.Steel.lensi);

                        int barsets = 0;
                        General.CalculateBarWeights(ref gv, oCulvertData, gv.Steel.lensf, gv.Steel.lensi, nlayers, ref nc, ref barsets);

                        oBarMark = new CBarMark();

                        // The location comes from the labels the caller set. barp1 "TOP " means
                        // top slab and anything else bottom; barp2 "(INS" means inside face and
                        // anything else outside.
                        if (gv.Steel.barp1 == "TOP ")
                        {
                            if (gv.Steel.barp2 == "(INS")
                                oBarMark.LocationType = BarLocationTypes.TopSlabInsideFace;
                            else
                                oBarMark.LocationType = BarLocationTypes.TopSlabOutsideFace;
                        }
                        else
                        {
                            if (gv.Steel.barp2 == "(INS")
                                oBarMark.LocationType = BarLocationTypes.BottomSlabInsideFace;
                            else
                                oBarMark.LocationType = BarLocationTypes.BottomSlabOutsideFace;
                        }

                        oBarMark.EpoxyCoated = EpoxyBarMark(oBarMark.LocationType, oCulvertData.EpoxyType, oCulvertData.FillDepth);

                        // The mark number rises only when a mark is actually added, so skipped
                        // short groups leave no gaps.
                        oBarMark.Mark = ((oBarMark.EpoxyCoated) ? "AE" : "A") + markNumber;
                        oBarMark.Quantity = nc;
                        oBarMark.NumberOfSets = barsets;
                        oBarMark.NumberOfLayers = nlayers;
                        oBarMark.Size = gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1];
                        oBarMark.AsRequired = (float)gv.Steel.rAsCalc[gv.Steel.k - 1];
                        oBarMark.Shape = BarShapeTypes.Straight;
                        oBarMark.Spacing = (float)spacing;
                        oBarMark.Length = (float)(gv.Steel.lensf * 12.0 + gv.Steel.lensi);
                        oBarMark.TotalWeight = gv.Steel.iwt;
                        // The truck name here comes from gv.Load.sTruckName, whereas the other
                        // marks use oCulvertData.Truck.Name. AsProvided and SpliceLength are not
                        // set on cut marks.
                        oBarMark.Truck = gv.Load.sTruckName;

                        oCulvert.BarSchedule.AddBarMark(oBarMark);
                    }
                }
            }

        }// close CutAn00Bars

        // ----------------------------------------------------------------------------------- 

        /// <summary>
        /// Computes the horizontal and vertical leg lengths of the top (k = 1) or bottom (k = 4) corner bars
        /// </summary>
        public static void ComputeLengthA1Bars(ref GlobalVariables gv, CulvertProject oCulvertData, CCulvertAnalysis CA, ResultsLibrary ResultsLib)
        {
            // Slab depth and haunch depend on gv.Steel.k, and any k other than 1 or 4 leaves both
            // at 0. Results are whole inches in legh/legv, at index 0 for the top and 1 for the
            // bottom. gv.Steel.kin is 0 for the horizontal-leg development call and 1 for the
            // vertical-leg call, and it ends at 0.
            double slabDepth = 0.0;
            double haunch = 0.0;
            if (gv.Steel.k == 1)
            {
                slabDepth = gv.AnalysisModel.rCalcTopThick - gv.Conc.rCoverTop;
                haunch = oCulvertData.TopHaunchX;
            }
            if (gv.Steel.k == 4)
            {
                slabDepth = gv.AnalysisModel.rCalcBotThick - gv.Conc.rCoverBot;
                haunch = oCulvertData.BottomHaunchX;
            }

            // k = 1 gives 1 + 0 = 1, and k = 4 gives 1 + 3 / 3 = 2 with integer division.
            int corner = 1 + (gv.Steel.k - 1) / 3;  // 1 = top, 2 = bottom

            gv.Steel.kin = 0;
            Development.CalculateDevelopmentLength(oCulvertData, ref gv);

            // Horizontal leg
            double hleg = gv.AnalysisModel.rCalcExtThick - gv.Conc.rCoverExt + gv.Steel.rClassCSpliceLength;
            // The base horizontal leg, set just above, is the exterior wall thickness less cover
            // plus the splice. Only single boxes can lengthen it below.
            if (oCulvertData.NumberOfBoxes == 1)
            {
                double extension = slabDepth;
                double barExtension;
                if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    barExtension = 12.0 * ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], oCulvertData.Reinforcement.SpecType);
                else
                    barExtension = 12.0 * ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], oCulvertData.Reinforcement.SpecType);
                // The extension past the zero-moment point is the largest of slab depth, 12 bar
                // diameters and one sixteenth of the clear span; a 10 ft span gives 7.5 in.
                extension = Math.Max(extension, barExtension);

                double spanExtension = 0.0625 * oCulvertData.ClearSpan * 12.0;
                extension = Math.Max(extension, spanExtension);

                // zerom4 and zerom2 are set by SetCornerBarLegLenths as fractions of the span.
                double zeroMoment = gv.Steel.k == 4 ? gv.Load.zerom4 : gv.Load.zerom2;
                // flegh = half the wall less cover + zero-moment fraction x design span in inches
                // + extension + 0.9. For example zerom 0.24, a 12 ft span, a 12 in wall, 2 in
                // cover and a 10 in extension give 6 - 2 + 34.56 + 10 + 0.9 = 49.46 in.
                gv.Steel.flegh = 0.5 * gv.AnalysisModel.rCalcExtThick - gv.Conc.rCoverExt + zeroMoment * gv.AnalysisModel.rDesignSpan * 12.0 + extension + 0.9;

                // Under 5 ft of clear span, the leg covers the whole clear span plus both walls
                // less cover, replacing the estimate.
                if (oCulvertData.ClearSpan < 5.0)
                    gv.Steel.flegh = oCulvertData.ClearSpan * 12.0 + (gv.AnalysisModel.rCalcExtThick - gv.Conc.rCoverExt) * 2.0;

                // The longer of the two horizontal estimates is kept.
                if (gv.Steel.flegh > hleg)
                    hleg = gv.Steel.flegh;
            }
            // Truncating hleg + 0.51 rounds up from .49: 47.5 becomes 48 and 47.4 becomes 47.
            gv.Steel.legh[corner - 1] = (int)Math.Truncate(hleg + 0.51);

            // With the M-dimension option, the horizontal leg is replaced by CalculateMdimension
            // times 12. The M dimension is taken for the project schedule's TopSlabOutsideFace
            // mark when k is 1, or its BottomSlabOutsideFace mark when k is 4.
            if (oCulvertData.UseMdimensionForBarLengths)
            {
                CBarMark oBarMark = new CBarMark();
                if (gv.Steel.k == 1)
                    oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.TopSlabOutsideFace, ref oBarMark);
                if (gv.Steel.k == 4)
                    oCulvertData.BarSchedule.GetBarMark(BarLocationTypes.BottomSlabOutsideFace, ref oBarMark);

                bool bFlag;
                double value;
                double mdim = 12.0 * oCulvertData.CalculateMdimension(oBarMark, CA, ResultsLib, out bFlag, out value, false);
                gv.Steel.legh[corner - 1] = (int)Math.Truncate(mdim + 0.51);
            }

            // Vertical leg
            gv.Steel.kin = 1;
            // The development length is recomputed with kin = 1 for the vertical leg, and kin is
            // reset so later callers see 0.
            Development.CalculateDevelopmentLength(oCulvertData, ref gv);
            gv.Steel.kin = 0;

            // Vertical leg: slab depth below cover plus splice, plus the haunch for cast-in-place
            // boxes.
            double vleg = slabDepth + gv.Steel.rClassCSpliceLength;
            if (oCulvertData.CulvertType == CulvertTypes.CastInPlace)
                vleg += haunch;

            // Under 6 ft of clear height: half the clear height in inches (x 6) plus slab depth
            // plus half the splice.
            if (oCulvertData.ClearHeight < 6.0)
                vleg = oCulvertData.ClearHeight * 6.0 + slabDepth + gv.Steel.rClassCSpliceLength / 2.0;

            // A top corner without a full bottom slab gets a different leg. It is half the clear
            // height plus slab depth plus an extension, where the extension is the largest of wall
            // thickness less cover, 15 bar diameters and 5 percent of the clear height. The leg is
            // at least rLd and at most the clear height plus slab depth less 2 in.
            if (oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab && gv.Steel.k == 1)
            {
                double extension = gv.AnalysisModel.rCalcExtThick - gv.Conc.rCoverExt;
                double barExtension;
                if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    barExtension = 15.0 * ReinforcementLibrary.BarDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], oCulvertData.Reinforcement.SpecType);
                else
                    barExtension = 15.0 * ReinforcementLibrary.MeshDiameter(gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1], oCulvertData.Reinforcement.SpecType);
                if (extension < barExtension)
                    extension = barExtension;

                double heightExtension = 0.05 * oCulvertData.ClearHeight * 12.0;
                if (extension < heightExtension)
                    extension = heightExtension;

                vleg = oCulvertData.ClearHeight * 12.0 / 2.0 + slabDepth + extension;
                if (vleg < gv.Steel.rLd)
                    vleg = gv.Steel.rLd;

                double maxLeg = oCulvertData.ClearHeight * 12.0 + slabDepth - 2.0;
                if (vleg > maxLeg)
                    vleg = maxLeg;
            }

            // For short boxes of that kind the leg runs the whole height: clear height + slab
            // depth - 2.
            if (oCulvertData.ClearHeight < 6.0 && oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab && gv.Steel.k == 1)
                vleg = oCulvertData.ClearHeight * 12.0 + slabDepth - 2.0;

            // Same rounding as the horizontal leg: truncate after adding 0.51.
            gv.Steel.legv[corner - 1] = (int)Math.Truncate(vleg + 0.51);

            // Without a full bottom slab the A2 horizontal leg is zero; with pinned supports both
            // A2 legs are zero.
            if (oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab && gv.Steel.k == 4)
            {
                gv.Steel.legh[1] = 0;
                if (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.NoBottomSlabPinnedSupports)
                    gv.Steel.legv[1] = 0;
            }

            // With combined top/bottom design the top legs are copied into the bottom slot. A
            // later call with k = 4 overwrites them.
            if (gv.Steel.k == 1)
            {
                if (gv.Analysis.uIndTopBotDesign == 0)
                {
                    gv.Steel.legh[1] = gv.Steel.legh[0];
                    gv.Steel.legv[1] = gv.Steel.legv[0];
                }
            }

        }// close ComputeLengthA1Bars

        /// <summary>
        /// Sets the corner bar leg lengths from the inflection points of the negative moments
        /// </summary>
        public static void SetCornerBarLegLenths(ref GlobalVariables gv, CulvertProject oCulvertData, CCulvertAnalysis CA, ResultsLibrary Results)
        {
            // Scans every truck marked for analysis at every analysis fill depth. It keeps the
            // largest inflection distance, in tenth-points, over the top and bottom ranges of
            // rMnegLFDTenth, with a second range each for multi-box culverts. The maxima become
            // zerom2 and zerom4, which ComputeLengthA1Bars reads, so they are set before it is
            // called. Then it refreshes nested and adder A1/A2 sheet zones.
            ResultsLibrary.LoadComboArrays oCombo = default(ResultsLibrary.LoadComboArrays);
            // Maxima start at 0, so with no truck included or no sign change they stay 0 and the
            // zero-moment term in ComputeLengthA1Bars vanishes.
            double maxTop = 0.0;
            double maxBot = 0.0;

            foreach (KeyValuePair<string, Evvivex.CTruck> truck in oCulvertData.Trucks.AnalysisTrucks)
            {
                if (truck.Value.IncludeInAnalysis)
                {
                    foreach (float fill in Results.AnalysisFillDepths)
                    {
                        Results.RetrieveDictionaryEntry(truck.Key, Convert.ToDouble(fill), out oCombo);

                        // Ranges 12 to 22 and 48 to 58 feed the top value, and 36 to 46 and 72 to
                        // 82 feed the bottom. FindMaxInflection reads indices from left through
                        // right + 1.
                        double inflection = FindMaxInflection(oCombo.rMnegLFDTenth, 12, 22);
                        maxTop = Math.Max(maxTop, inflection);
                        if (oCulvertData.NumberOfBoxes > 1)
                        {
                            inflection = FindMaxInflection(oCombo.rMnegLFDTenth, 48, 58);
                            maxTop = Math.Max(maxTop, inflection);
                        }

                        inflection = FindMaxInflection(oCombo.rMnegLFDTenth, 36, 46);
                        maxBot = Math.Max(maxBot, inflection);
                        if (oCulvertData.NumberOfBoxes > 1)
                        {
                            inflection = FindMaxInflection(oCombo.rMnegLFDTenth, 72, 82);
                            maxBot = Math.Max(maxBot, inflection);
                        }
                    }
                }
            }

            // Tenth-points become a fraction of the span: 2.4 becomes 0.24.
            gv.Load.zerom2 = maxTop / 10.0;
            gv.Load.zerom4 = maxBot / 10.0;

            // In ANALYZ mode without a full bottom slab only the top corner is computed. With
            // combined design, that call also copies its legs into the bottom slot.
            if (gv.Analysis.sAnalysisDesignFlag == "ANALYZ" && oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab)
            {
                gv.Steel.k = 1;
                ComputeLengthA1Bars(ref gv, oCulvertData, CA, Results);
            }
            else
            {
                gv.Steel.k = 1;
                ComputeLengthA1Bars(ref gv, oCulvertData, CA, Results);
                gv.Steel.k = 4;
                ComputeLengthA1Bars(ref gv, oCulvertData, CA, Results);
            }

            // Update the nested and adder sheets of the corner bars
            foreach (GlobalVariables.Reinforcement.WWRSheetZone oZone in gv.Steel.SheetList)
            {
                // Only nested and adder zones whose mark is A1 or A2 are touched; every other zone
                // keeps its values.
                if (oZone.Class == GlobalVariables.Reinforcement.ShClass.Nested || oZone.Class == GlobalVariables.Reinforcement.ShClass.Adder)
                {
                    int corner;
                    if (ReinforcementLibrary.IsMarkA1(oZone.Mark))
                        corner = 0;
                    else if (ReinforcementLibrary.IsMarkA2(oZone.Mark))
                        corner = 1;
                    else
                        continue;

                    // The zone gets the freshly computed legs, and its length is their sum.
                    oZone.HLegLenth = gv.Steel.legh[corner];
                    oZone.VLegLenth = gv.Steel.legv[corner];
                    oZone.Length = oZone.HLegLenth + oZone.VLegLenth;

                    // Bars along the culvert: Length x 12 divided by the zone spacing, rounded up,
                    // so a Length of 40 at a spacing of 6 gives 80. The weight is unit mesh weight
                    // x length x layers x count, rounded up.
                    int count = (int)Math.Ceiling(oCulvertData.Length * 12f / oZone.Spacing);
                    oZone.Weight = (float)Math.Ceiling((float)ReinforcementLibrary.MeshWeight(oZone.Size, oCulvertData.Reinforcement.SpecType) * oZone.Length * oZone.NumLayers * count);
                }
            }

        }// close SetCornerBarLegLenths

        /// <summary>
        /// Finds where the moment changes sign between tenth-points left and right + 1, by linear
        /// interpolation. A negative-to-positive change gives the distance from left: -4 at 14 and
        /// 6 at 15 with left 12 gives 4 / 10 + 2 = 2.4. A positive-to-negative change gives the
        /// distance back from right.
        /// </summary>
        private static double FindMaxInflection(double[] rMnegLFDTenth, int left, int right)
        {
            double fromLeft = 0.0;
            double fromRight = 0.0;
            // Later crossings overwrite earlier ones in each direction, so the last crossing of
            // each kind counts.
            for (int i = left; i < right + 1; i++)
            {
                if (rMnegLFDTenth[i + 1] > 0.0 && rMnegLFDTenth[i] < 0.0)
                    fromLeft = -rMnegLFDTenth[i] / (rMnegLFDTenth[i + 1] - rMnegLFDTenth[i]) + i - left;

                // The crossing lies at i + M[i] / (M[i] - M[i+1]), and subtracting it from right
                // gives the distance from the right end.
                if (rMnegLFDTenth[i + 1] < 0.0 && rMnegLFDTenth[i] > 0.0)
                    fromRight = right - i + rMnegLFDTenth[i] / (rMnegLFDTenth[i + 1] - rMnegLFDTenth[i]);
            }
            // The larger of the two distances is returned, or 0 when no sign change is found.
            return Math.Max(fromLeft, fromRight);
        }


    }//CLASS
}//NAMESPACE

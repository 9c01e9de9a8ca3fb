/*
 * Fills the LFD design-shear, concurrent-moment and per-load-case unfactored shear result arrays
 * at each critical-section slot, reading values from the tenth-point result arrays already held in
 * gv.Results. Slots come from IndexIntoCriticalSectionArray for member groups 1 to 4 always, and
 * for groups 5 to 7 only when nCells is at least 3. The slot locals are reassigned before each
 * group. End slots are filled through Interpolate from two array entries and a fraction built from
 * gv.CriticleSec fields, and middle slots are copied from one fixed entry. Every tenth-point array
 * and every CriticleSec field read here must be set before the call.
 */
using System;

namespace SolmeVan
{
    public partial class CCulvertAnalysis
    {
        /// <summary>
        /// Returns nothing and writes only into existing result arrays. The body itself only
        /// assigns, so a second call with unchanged inputs stores the same values again. nCells
        /// gates groups 5 to 7. When nCells is below 3, those slots keep whatever they held before.
        /// No index is range-checked: any CriticleSec field that lands outside an array after its
        /// offset is added throws IndexOutOfRangeException.
        /// </summary>
        private void ComputeLFDShears(int nCells)
        {
            // jL and kL are k1 and k2 shifted down by one, so k2 = 2 gives kL = 1. This -1 begins
            // the offset series -1, +11, +23, +35, +47, +59, +71, spaced 12 apart, that later
            // groups add when reading the LFD and live-load arrays. The other unfactored arrays
            // use -1, +10, +21, +32, +43, +54, +65, spaced 11 apart.
            int jL = gv.CriticleSec.k1 - 1;
            // kL pairs with n2 - 1 and the fraction fk2 - ds2 for every group-1 value at slot
            // fLneg. jL pairs with n1 - 1 and fn1 - ds1 for every value at slot fRpos.
            int kL = gv.CriticleSec.k2 - 1; 
            // The four group-1 slots are looked up once here and reused by every output array
            // below, so all arrays get their group-1 values at the same four positions. fLneg and
            // fRpos are interpolated ends, and fRneg and fLpos are copies of entry 5.
            int fLneg = IndexIntoCriticalSectionArray(1, 1);
            int fRneg = IndexIntoCriticalSectionArray(1, 2);
            int fLpos = IndexIntoCriticalSectionArray(1, 3);
            int fRpos = IndexIntoCriticalSectionArray(1, 4);

            // Fill Left wall Outter Shear Forces Vneg

            gv.Results.rVdesignLFD[fLneg] =  // => Neg  LEFT
                Interpolate(gv.Results.rVposLFDTenth[kL], gv.Results.rVposLFDTenth[gv.CriticleSec.n2 - 1],
                            gv.CriticleSec.fk2 - gv.CriticleSec.ds2);
            // The condition computes a + (b - a) * f inline for both moment envelopes. Here a is
            // the entry at kL, b the entry at n2 - 1, and f = fk2 - ds2. It takes the neg envelope
            // only when its magnitude is strictly larger. Example: neg a = -10, b = -30, f = 0.25
            // gives -15, and pos a = 8, b = 12 gives 9. Since 15 > 9, the neg branch runs. A tie
            // goes to the pos branch.
            if (Math.Abs((gv.Results.rMnegLFDTenth[gv.CriticleSec.n2 - 1] - gv.Results.rMnegLFDTenth[kL]) * (gv.CriticleSec.fk2 - gv.CriticleSec.ds2) + gv.Results.rMnegLFDTenth[kL])
                > Math.Abs((gv.Results.rMposLFDTenth[gv.CriticleSec.n2 - 1] - gv.Results.rMposLFDTenth[kL]) * (gv.CriticleSec.fk2 - gv.CriticleSec.ds2) + gv.Results.rMposLFDTenth[kL]))
            {
                // The stored moment uses the same two entries and fraction as the test, so slot
                // fLneg gets its value from the envelope that won. No Math.Abs is applied to what
                // Interpolate returns, so its sign is kept.
                gv.Results.rMuVdesignLFD[fLneg] =
                    Interpolate(gv.Results.rMnegLFDTenth[kL], gv.Results.rMnegLFDTenth[gv.CriticleSec.n2 - 1],
                            gv.CriticleSec.fk2 - gv.CriticleSec.ds2);
            }
            else
            {
                // Reached when the pos magnitude is equal or larger, which also covers the case
                // where both inline values are zero.
                gv.Results.rMuVdesignLFD[fLneg] =
                Interpolate(gv.Results.rMposLFDTenth[kL], gv.Results.rMposLFDTenth[gv.CriticleSec.n2 - 1],
                            gv.CriticleSec.fk2 - gv.CriticleSec.ds2);
            }

            // Fill Left wall Inner Shear Forces Vneg

            gv.Results.rVdesignLFD[fRneg] = gv.Results.rVposLFDTenth[5];
            // The two middle shear slots are copied straight from entry 5 with no interpolation,
            // so they do not depend on any CriticleSec field. The pos array goes to fRneg and the
            // neg array to fLpos.
            gv.Results.rVdesignLFD[fLpos] = gv.Results.rVnegLFDTenth[5];
            // Each middle moment comes from the same envelope as the shear stored in its slot, pos
            // with pos and neg with neg. No magnitude test is applied, unlike at the ends.
            gv.Results.rMuVdesignLFD[fRneg] = gv.Results.rMposLFDTenth[5];
            // Entry 5 is read directly for the group-1 middle moments, so these values do not
            // shift when kL, jL or any fraction changes.
            gv.Results.rMuVdesignLFD[fLpos] = gv.Results.rMnegLFDTenth[5];

            // Fill Left wall Outter Shear Forces Vpos
            if (Math.Abs(gv.Results.rVposLFDTenth[10]) > Math.Abs(gv.Results.rVnegLFDTenth[10]))
            {
                // The right end picks its envelope by comparing the two shear arrays' magnitudes
                // at entry 10, not by moment values as the left end does. Example: pos 12 and neg
                // -15 give 12 < 15, so the else branch with the neg arrays runs. When the pos
                // shear is strictly larger, both the shear and the moment for fRpos come from the
                // pos arrays.
                gv.Results.rVdesignLFD[fRpos] =
               Interpolate(gv.Results.rVposLFDTenth[jL], gv.Results.rVposLFDTenth[gv.CriticleSec.n1 - 1],
                   gv.CriticleSec.fn1 - gv.CriticleSec.ds1);
                // The moment follows the shear's envelope choice in both branches, so the pair
                // stored at fRpos always comes from one envelope.
                gv.Results.rMuVdesignLFD[fRpos] =
                   Interpolate(gv.Results.rMposLFDTenth[jL], gv.Results.rMposLFDTenth[gv.CriticleSec.n1 - 1],
                       gv.CriticleSec.fn1 - gv.CriticleSec.ds1);
            }
            else
            {
                // Taken when the neg shear magnitude at entry 10 is equal or larger, including a
                // tie. Both shear and moment then use the neg arrays between jL and n1 - 1 at
                // fraction fn1 - ds1.
                gv.Results.rVdesignLFD[fRpos] =
                Interpolate(gv.Results.rVnegLFDTenth[jL], gv.Results.rVnegLFDTenth[gv.CriticleSec.n1 - 1],
                    gv.CriticleSec.fn1 - gv.CriticleSec.ds1);
                gv.Results.rMuVdesignLFD[fRpos] =
                    Interpolate(gv.Results.rMnegLFDTenth[jL], gv.Results.rMnegLFDTenth[gv.CriticleSec.n1 - 1],
                        gv.CriticleSec.fn1 - gv.CriticleSec.ds1);
            }


            // From here the unfactored per-case arrays are filled for the same four slots. Each
            // output reads its own source array, and the pairs are not always same-named:
            // rVehSumUnfLFD reads rVspUnfTenth, and rVwaSumUnfLFD reads rVwpUnfTenth.
            gv.Results.rVdcSumUnfLFD[fLneg] =
                Interpolate(gv.Results.rVdlUnfTenth[kL], gv.Results.rVdlUnfTenth[gv.CriticleSec.n2 - 1],
                            gv.CriticleSec.fk2 - gv.CriticleSec.ds2);
            // Like every left-end unfactored value in group 1, this uses entries kL and n2 - 1
            // with fk2 - ds2, the same inputs as the factored shear at fLneg.
            gv.Results.rVevSumUnfLFD[fLneg] =
                Interpolate(gv.Results.rVevUnfTenth[kL], gv.Results.rVevUnfTenth[gv.CriticleSec.n2 - 1],
                            gv.CriticleSec.fk2 - gv.CriticleSec.ds2);
            // Changing kL, n2 or either fraction field moves all of these left-end values
            // together, because they share one index pair and one fraction.
            gv.Results.rVdwSumUnfLFD[fLneg] =
                Interpolate(gv.Results.rVdwUnfTenth[kL], gv.Results.rVdwUnfTenth[gv.CriticleSec.n2 - 1],
                            gv.CriticleSec.fk2 - gv.CriticleSec.ds2);
            // Source rVspUnfTenth feeds output rVehSumUnfLFD here and again at every slot of every
            // group below.
            gv.Results.rVehSumUnfLFD[fLneg] = Interpolate(gv.Results.rVspUnfTenth[kL], gv.Results.rVspUnfTenth[gv.CriticleSec.n2 - 1],
                            gv.CriticleSec.fk2 - gv.CriticleSec.ds2);
            // Source rVwpUnfTenth feeds output rVwaSumUnfLFD, a pairing repeated through all
            // groups.
            gv.Results.rVwaSumUnfLFD[fLneg] =
                Interpolate(gv.Results.rVwpUnfTenth[kL], gv.Results.rVwpUnfTenth[gv.CriticleSec.n2 - 1],
                            gv.CriticleSec.fk2 - gv.CriticleSec.ds2);

            // Fill Left wall Inner Shear Forces (Summation of uniform VDL, design left and right are the same)
            gv.Results.rVdcSumUnfLFD[fRneg] = gv.Results.rVdcSumUnfLFD[fLpos] = gv.Results.rVdlUnfTenth[5];
            // As with the dead-load line above, the chained assignment stores one entry-5 value in
            // both middle slots. It runs right to left, so the source is read once. No sign-based
            // envelope choice applies to these unfactored cases.
            gv.Results.rVevSumUnfLFD[fRneg] = gv.Results.rVevSumUnfLFD[fLpos] = gv.Results.rVevUnfTenth[5];
            gv.Results.rVdwSumUnfLFD[fRneg] = gv.Results.rVdwSumUnfLFD[fLpos] = gv.Results.rVdwUnfTenth[5];
            gv.Results.rVehSumUnfLFD[fRneg] = gv.Results.rVehSumUnfLFD[fLpos] = gv.Results.rVspUnfTenth[5];
            // After this block, fRneg and fLpos hold identical unfactored values for every case,
            // unlike the factored middle slots, which differ by envelope.
            gv.Results.rVwaSumUnfLFD[fRneg] = gv.Results.rVwaSumUnfLFD[fLpos] = gv.Results.rVwpUnfTenth[5];

            // Outer Shear Forces Vpos
            gv.Results.rVdcSumUnfLFD[fRpos] =
                   Interpolate(gv.Results.rVdlUnfTenth[jL], gv.Results.rVdlUnfTenth[gv.CriticleSec.n1 - 1],
                               gv.CriticleSec.fn1 - gv.CriticleSec.ds1);
            // Right-end unfactored values use jL, n1 - 1 and fn1 - ds1 with no envelope test. The
            // factored shear at fRpos, by contrast, switched arrays based on entry 10.
            gv.Results.rVevSumUnfLFD[fRpos] =
                   Interpolate(gv.Results.rVevUnfTenth[jL], gv.Results.rVevUnfTenth[gv.CriticleSec.n1 - 1],
                               gv.CriticleSec.fn1 - gv.CriticleSec.ds1);
            gv.Results.rVdwSumUnfLFD[fRpos] =
                   Interpolate(gv.Results.rVdwUnfTenth[jL], gv.Results.rVdwUnfTenth[gv.CriticleSec.n1 - 1],
                               gv.CriticleSec.fn1 - gv.CriticleSec.ds1);
            // The right-end earth-horizontal value again reads rVspUnfTenth, matching the left
            // end.
            gv.Results.rVehSumUnfLFD[fRpos] = Interpolate(gv.Results.rVspUnfTenth[jL], gv.Results.rVspUnfTenth[gv.CriticleSec.n1 - 1],
                               gv.CriticleSec.fn1 - gv.CriticleSec.ds1);
            // This finishes the per-case right ends for group 1. The rVls, rVaw and live-load
            // arrays are handled in their own block next.
            gv.Results.rVwaSumUnfLFD[fRpos] =
                   Interpolate(gv.Results.rVwpUnfTenth[jL], gv.Results.rVwpUnfTenth[gv.CriticleSec.n1 - 1],
                               gv.CriticleSec.fn1 - gv.CriticleSec.ds1);


            // L/2 earth pressure and surchage loadings
            gv.Results.rVlsSumUnfLFD[fLneg] = Interpolate(gv.Results.rVlsUnfTenth[kL], gv.Results.rVlsUnfTenth[gv.CriticleSec.n2 - 1], gv.CriticleSec.fk2 - gv.CriticleSec.ds2);
            // The rVls arrays follow the same layout: interpolated ends and entry-5 middles. They
            // are written slot by slot rather than chained, and the result is the same value in
            // both middle slots.
            gv.Results.rVlsSumUnfLFD[fRneg] = gv.Results.rVlsUnfTenth[5];
            gv.Results.rVlsSumUnfLFD[fLpos] = gv.Results.rVlsUnfTenth[5];
            // The right end of rVls uses jL, n1 - 1 and fn1 - ds1, the same as the other
            // unfactored right ends in this group.
            gv.Results.rVlsSumUnfLFD[fRpos] = Interpolate(gv.Results.rVlsUnfTenth[jL], gv.Results.rVlsUnfTenth[gv.CriticleSec.n1 - 1], gv.CriticleSec.fn1 - gv.CriticleSec.ds1);
            // rVaw uses exactly the indices and fractions of rVls for all four slots.
            gv.Results.rVawSumUnfLFD[fLneg] = Interpolate(gv.Results.rVawUnfTenth[kL], gv.Results.rVawUnfTenth[gv.CriticleSec.n2 - 1], gv.CriticleSec.fk2 - gv.CriticleSec.ds2);
            gv.Results.rVawSumUnfLFD[fRneg] = gv.Results.rVawUnfTenth[5];
            gv.Results.rVawSumUnfLFD[fLpos] = gv.Results.rVawUnfTenth[5];
            gv.Results.rVawSumUnfLFD[fRpos] = Interpolate(gv.Results.rVawUnfTenth[jL], gv.Results.rVawUnfTenth[gv.CriticleSec.n1 - 1], gv.CriticleSec.fn1 - gv.CriticleSec.ds1);
            // The live-load shear at the left end always reads the pos live-load array, with no
            // magnitude test.
            gv.Results.rVllSumUnfLFD[fLneg] = Interpolate(gv.Results.rVllposUnfTenth[kL], gv.Results.rVllposUnfTenth[gv.CriticleSec.n2 - 1], gv.CriticleSec.fk2 - gv.CriticleSec.ds2);
            // The middle live-load slots split by envelope: fRneg takes the pos array and fLpos
            // the neg array at entry 5. This matches the crossover used for the factored design
            // shear.
            gv.Results.rVllSumUnfLFD[fRneg] = gv.Results.rVllposUnfTenth[5];
            // This makes the live-load middle values the only unfactored middles in group 1 that
            // can differ between fRneg and fLpos.
            gv.Results.rVllSumUnfLFD[fLpos] = gv.Results.rVllnegUnfTenth[5];
            // The right-end live-load envelope is chosen like the factored shear's, by a strict
            // magnitude comparison at entry 10. The live-load arrays' own entry-10 values decide
            // it, so this choice and the factored one can differ.
            if (Math.Abs(gv.Results.rVllposUnfTenth[10]) > Math.Abs(gv.Results.rVllnegUnfTenth[10]))
            {
                // Pos live-load array used when its entry-10 magnitude is strictly larger; the
                // interpolation inputs are jL, n1 - 1 and fn1 - ds1.
                gv.Results.rVllSumUnfLFD[fRpos] = Interpolate(gv.Results.rVllposUnfTenth[jL], gv.Results.rVllposUnfTenth[gv.CriticleSec.n1 - 1], gv.CriticleSec.fn1 - gv.CriticleSec.ds1);
            }
            else
            {
                // A tie or a larger neg magnitude selects the neg live-load array.
                gv.Results.rVllSumUnfLFD[fRpos] = Interpolate(gv.Results.rVllnegUnfTenth[jL], gv.Results.rVllnegUnfTenth[gv.CriticleSec.n1 - 1], gv.CriticleSec.fn1 - gv.CriticleSec.ds1);
            }

            // The slot variables are reassigned for group 2, and group-1 positions are not written
            // again. Reads now use +11 into the LFD and live-load arrays and +10 into the others,
            // with middle entries 17 and 16. For example, k3 = 3 reads entry 14 of an LFD array
            // but entry 13 of rVdlUnfTenth.
            fLneg = IndexIntoCriticalSectionArray(2, 1);
            fRneg = IndexIntoCriticalSectionArray(2, 2);
            fLpos = IndexIntoCriticalSectionArray(2, 3);
            fRpos = IndexIntoCriticalSectionArray(2, 4);

            // Fill Top Slab Left Outter Shear Forces Vneg

            gv.Results.rVdesignLFD[fLneg] =
                Interpolate(gv.Results.rVposLFDTenth[gv.CriticleSec.k3 + 11],
                    gv.Results.rVposLFDTenth[gv.CriticleSec.n3 + 11],
                    gv.CriticleSec.fk3 - gv.CriticleSec.ds3);

            // Top Slab Right Outter Shear Forces Vneg
            gv.Results.rVdesignLFD[fRneg] = gv.Results.rVposLFDTenth[17];

            // Top Slab Right Outter Shear Forces Vpos
            gv.Results.rVdesignLFD[fLpos] = gv.Results.rVnegLFDTenth[17];

            // Top Slab Left Outter Shear Forces Vpos
            gv.Results.rVdesignLFD[fRpos] =
                Interpolate(gv.Results.rVnegLFDTenth[gv.CriticleSec.k4 + 11],
                    gv.Results.rVnegLFDTenth[gv.CriticleSec.n4 + 11],
                    gv.CriticleSec.fn4 - gv.CriticleSec.ds4);

            // Fill LFD moments

            if (Math.Abs((gv.Results.rMnegLFDTenth[gv.CriticleSec.n3 + 11] - gv.Results.rMnegLFDTenth[gv.CriticleSec.k3 + 11]) * (gv.CriticleSec.fk3 - gv.CriticleSec.ds3) + gv.Results.rMnegLFDTenth[gv.CriticleSec.k3 + 11])
                > Math.Abs((gv.Results.rMposLFDTenth[gv.CriticleSec.n3 + 11] - gv.Results.rMposLFDTenth[gv.CriticleSec.k3 + 11]) * (gv.CriticleSec.fk3 - gv.CriticleSec.ds3) + gv.Results.rMposLFDTenth[gv.CriticleSec.k3 + 11]))
            {
                // Chosen when the inline value a + (b - a) * f is strictly larger in magnitude for
                // the neg array than for the pos array. Here a and b are the entries at k3 + 11
                // and n3 + 11, and f = fk3 - ds3. These are the same entries and fraction that fed
                // the left-end design shear just before.
                gv.Results.rMuVdesignLFD[fLneg] =
                   Interpolate(gv.Results.rMnegLFDTenth[gv.CriticleSec.k3 + 11],
                                   gv.Results.rMnegLFDTenth[gv.CriticleSec.n3 + 11],
                                   gv.CriticleSec.fk3 - gv.CriticleSec.ds3);
            }
            else
            {
                // Equal magnitudes land here, so the pos envelope wins a tie, as in every moment
                // test in this method.
                gv.Results.rMuVdesignLFD[fLneg] =
               Interpolate(gv.Results.rMposLFDTenth[gv.CriticleSec.k3 + 11],
                               gv.Results.rMposLFDTenth[gv.CriticleSec.n3 + 11],
                               gv.CriticleSec.fk3 - gv.CriticleSec.ds3);
            }
            // The middle moments are copied from entry 17, pos to fRneg and neg to fLpos, matching
            // the middle shear copies for this group.
            gv.Results.rMuVdesignLFD[fRneg] = gv.Results.rMposLFDTenth[17];
            // Entry 17 is eleven plus six, the same position past the base offset as entry 5 in
            // group 1 (-1 plus six).
            gv.Results.rMuVdesignLFD[fLpos] = gv.Results.rMnegLFDTenth[17];
            // The right-end moment test uses the k4 and n4 entries with fraction fn4 - ds4, the
            // same inputs as the right-end design shear. That shear always reads the neg array
            // with no magnitude test, while this moment still chooses by magnitude.
            if (Math.Abs((gv.Results.rMnegLFDTenth[gv.CriticleSec.n4 + 11] - gv.Results.rMnegLFDTenth[gv.CriticleSec.k4 + 11]) * (gv.CriticleSec.fn4 - gv.CriticleSec.ds4) + gv.Results.rMnegLFDTenth[gv.CriticleSec.k4 + 11])
                > Math.Abs((gv.Results.rMposLFDTenth[gv.CriticleSec.n4 + 11] - gv.Results.rMposLFDTenth[gv.CriticleSec.k4 + 11]) * (gv.CriticleSec.fn4 - gv.CriticleSec.ds4) + gv.Results.rMposLFDTenth[gv.CriticleSec.k4 + 11]))
            {
                // Example: neg entries -20 and -40 with fn4 - ds4 = 0.5 give -30 inline, and pos
                // entries 5 and 15 give 10. Since 30 > 10, the neg moment is stored.
                gv.Results.rMuVdesignLFD[fRpos] =
                 Interpolate(gv.Results.rMnegLFDTenth[gv.CriticleSec.k4 + 11],
                                gv.Results.rMnegLFDTenth[gv.CriticleSec.n4 + 11],
                                gv.CriticleSec.fn4 - gv.CriticleSec.ds4);
            }
            else
            {
                // Pos branch, reached on a tie or when the pos value has the larger magnitude.
                gv.Results.rMuVdesignLFD[fRpos] =
                Interpolate(gv.Results.rMposLFDTenth[gv.CriticleSec.k4 + 11],
                               gv.Results.rMposLFDTenth[gv.CriticleSec.n4 + 11],
                               gv.CriticleSec.fn4 - gv.CriticleSec.ds4);
            }

            // Left Top Slab Dead Load

            gv.Results.rVdcSumUnfLFD[fLneg] =
                 Interpolate(gv.Results.rVdlUnfTenth[gv.CriticleSec.k3 + 10],
                    gv.Results.rVdlUnfTenth[gv.CriticleSec.n3 + 10],
                    gv.CriticleSec.fk3 - gv.CriticleSec.ds3);
            // Group-2 unfactored left ends read at offset +10, one less than the +11 of the
            // factored arrays. This fits middle entries spaced 11 apart here (5, 16, 27, 38, 49,
            // 60, 71) against 12 apart for the LFD arrays (5, 17, 29, 41, 53, 65, 77).
            gv.Results.rVevSumUnfLFD[fLneg] =
                Interpolate(gv.Results.rVevUnfTenth[gv.CriticleSec.k3 + 10],
                   gv.Results.rVevUnfTenth[gv.CriticleSec.n3 + 10],
                   gv.CriticleSec.fk3 - gv.CriticleSec.ds3);
            // The same k3 + 10, n3 + 10 and fk3 - ds3 are used for every left-end unfactored case
            // in this group.
            gv.Results.rVdwSumUnfLFD[fLneg] =
               Interpolate(gv.Results.rVdwUnfTenth[gv.CriticleSec.k3 + 10],
                  gv.Results.rVdwUnfTenth[gv.CriticleSec.n3 + 10],
                  gv.CriticleSec.fk3 - gv.CriticleSec.ds3);
            // As in group 1, the earth-horizontal output draws from rVspUnfTenth.
            gv.Results.rVehSumUnfLFD[fLneg] =
               Interpolate(gv.Results.rVspUnfTenth[gv.CriticleSec.k3 + 10],
                  gv.Results.rVspUnfTenth[gv.CriticleSec.n3 + 10],
                  gv.CriticleSec.fk3 - gv.CriticleSec.ds3);
            // The water output reads rVwpUnfTenth with the group-2 left-end inputs.
            gv.Results.rVwaSumUnfLFD[fLneg] =
               Interpolate(gv.Results.rVwpUnfTenth[gv.CriticleSec.k3 + 10],
                  gv.Results.rVwpUnfTenth[gv.CriticleSec.n3 + 10],
                  gv.CriticleSec.fk3 - gv.CriticleSec.ds3);

            // Top Slab Right Outter Shear Forces Vneg

            gv.Results.rVdcSumUnfLFD[fRneg] = gv.Results.rVdlUnfTenth[16];
            // Middle slot fRneg takes entry 16 for each case. Unlike group 1, fRneg and fLpos are
            // set in separate blocks, but they read the same entry and end up equal.
            gv.Results.rVevSumUnfLFD[fRneg] = gv.Results.rVevUnfTenth[16];
            // Entry 16 is ten plus six, one below the LFD middle entry 17 for this group.
            gv.Results.rVdwSumUnfLFD[fRneg] = gv.Results.rVdwUnfTenth[16];
            gv.Results.rVehSumUnfLFD[fRneg] = gv.Results.rVspUnfTenth[16];
            gv.Results.rVwaSumUnfLFD[fRneg] = gv.Results.rVwpUnfTenth[16];

            // Top Slab Right Outter Shear Forces Vpos
            gv.Results.rVdcSumUnfLFD[fLpos] = gv.Results.rVdlUnfTenth[16];
            // These lines repeat the entry-16 reads for slot fLpos, so each unfactored case holds
            // the same value in both middle slots.
            gv.Results.rVevSumUnfLFD[fLpos] = gv.Results.rVevUnfTenth[16];
            gv.Results.rVdwSumUnfLFD[fLpos] = gv.Results.rVdwUnfTenth[16];
            gv.Results.rVehSumUnfLFD[fLpos] = gv.Results.rVspUnfTenth[16];
            // This completes the group-2 middle slots for the five main unfactored cases.
            gv.Results.rVwaSumUnfLFD[fLpos] = gv.Results.rVwpUnfTenth[16];

            // Top Slab Left Outter Shear Forces Vpos
            gv.Results.rVdcSumUnfLFD[fRpos] =
                 Interpolate(gv.Results.rVdlUnfTenth[gv.CriticleSec.k4 + 10],
                    gv.Results.rVdlUnfTenth[gv.CriticleSec.n4 + 10],
                    gv.CriticleSec.fn4 - gv.CriticleSec.ds4);
            // Right-end unfactored values use k4 + 10 and n4 + 10 with fn4 - ds4: the same
            // CriticleSec fields as the factored right end, offset by one less.
            gv.Results.rVevSumUnfLFD[fRpos] =
                Interpolate(gv.Results.rVevUnfTenth[gv.CriticleSec.k4 + 10],
                   gv.Results.rVevUnfTenth[gv.CriticleSec.n4 + 10],
                   gv.CriticleSec.fn4 - gv.CriticleSec.ds4);
            // The same right-end inputs are reused for each case, with no envelope test.
            gv.Results.rVdwSumUnfLFD[fRpos] =
                Interpolate(gv.Results.rVdwUnfTenth[gv.CriticleSec.k4 + 10],
                   gv.Results.rVdwUnfTenth[gv.CriticleSec.n4 + 10],
                   gv.CriticleSec.fn4 - gv.CriticleSec.ds4);
            // The earth-horizontal right end again reads rVspUnfTenth.
            gv.Results.rVehSumUnfLFD[fRpos] =
                Interpolate(gv.Results.rVspUnfTenth[gv.CriticleSec.k4 + 10],
                   gv.Results.rVspUnfTenth[gv.CriticleSec.n4 + 10],
                   gv.CriticleSec.fn4 - gv.CriticleSec.ds4);
            // The water right end reads rVwpUnfTenth with k4 + 10, n4 + 10 and fn4 - ds4.
            gv.Results.rVwaSumUnfLFD[fRpos] =
                Interpolate(gv.Results.rVwpUnfTenth[gv.CriticleSec.k4 + 10],
                   gv.Results.rVwpUnfTenth[gv.CriticleSec.n4 + 10],
                   gv.CriticleSec.fn4 - gv.CriticleSec.ds4);

            // Top Slab L/2 earth pressure and surchage loadings
            gv.Results.rVlsSumUnfLFD[fLneg] =
                Interpolate(gv.Results.rVlsUnfTenth[gv.CriticleSec.k3 + 10],
                   gv.Results.rVlsUnfTenth[gv.CriticleSec.n3 + 10],
                   gv.CriticleSec.fk3 - gv.CriticleSec.ds3);

            // Top Slab Right Outter Shear Forces Vneg
            gv.Results.rVlsSumUnfLFD[fRneg] = gv.Results.rVlsUnfTenth[16];

            // Top Slab Right Outter Shear Forces Vpos
            gv.Results.rVlsSumUnfLFD[fLpos] = gv.Results.rVlsUnfTenth[16];

            // Top Slab Left Outter Shear Forces Vpos
            gv.Results.rVlsSumUnfLFD[fRpos] =
                Interpolate(gv.Results.rVlsUnfTenth[gv.CriticleSec.k4 + 10],
                   gv.Results.rVlsUnfTenth[gv.CriticleSec.n4 + 10],
                   gv.CriticleSec.fn4 - gv.CriticleSec.ds4);

            // rVaw follows the rVls layout for group 2. The ends are interpolated from the k3/n3
            // and k4/n4 pairs at +10, and both middles come from entry 16.
            gv.Results.rVawSumUnfLFD[fLneg] =
                Interpolate(gv.Results.rVawUnfTenth[gv.CriticleSec.k3 + 10],
                             gv.Results.rVawUnfTenth[gv.CriticleSec.n3 + 10],
                             gv.CriticleSec.fk3 - gv.CriticleSec.ds3);
            // Middle slots for rVaw are both entry 16, as for rVls.
            gv.Results.rVawSumUnfLFD[fRneg] = gv.Results.rVawUnfTenth[16];
            gv.Results.rVawSumUnfLFD[fLpos] = gv.Results.rVawUnfTenth[16];
            gv.Results.rVawSumUnfLFD[fRpos] = Interpolate(gv.Results.rVawUnfTenth[gv.CriticleSec.k4 + 10],
                             gv.Results.rVawUnfTenth[gv.CriticleSec.n4 + 10],
                             gv.CriticleSec.fn4 - gv.CriticleSec.ds4);
            // The live-load arrays use the factored offsets (+11, middle 17), not the +10 of the
            // other unfactored arrays. The left end reads the pos array and the right end the neg
            // array, with no magnitude test in this group.
            gv.Results.rVllSumUnfLFD[fLneg] = Interpolate(gv.Results.rVllposUnfTenth[gv.CriticleSec.k3 + 11],
                            gv.Results.rVllposUnfTenth[gv.CriticleSec.n3 + 11],
                            gv.CriticleSec.fk3 - gv.CriticleSec.ds3);
            // The middle live-load values cross over as in group 1: pos to fRneg, neg to fLpos.
            gv.Results.rVllSumUnfLFD[fRneg] = gv.Results.rVllposUnfTenth[17];
            gv.Results.rVllSumUnfLFD[fLpos] = gv.Results.rVllnegUnfTenth[17];
            // The right end reads rVllnegUnfTenth unconditionally, unlike group 1, where entry 10
            // decided between pos and neg.
            gv.Results.rVllSumUnfLFD[fRpos] = Interpolate(gv.Results.rVllnegUnfTenth[gv.CriticleSec.k4 + 11],
                            gv.Results.rVllnegUnfTenth[gv.CriticleSec.n4 + 11],
                            gv.CriticleSec.fn4 - gv.CriticleSec.ds4);

            // Group 3 sets only three slots. fRpos is not reassigned and still holds the group-2
            // index, but nothing in this group writes to it. The offsets become +23 and +21, with
            // middle entries 29 and 27.
            fLneg = IndexIntoCriticalSectionArray(3, 1);
            fRneg = IndexIntoCriticalSectionArray(3, 2);
            fLpos = IndexIntoCriticalSectionArray(3, 3);


            // The left end reads the k6/n6 pair with fraction fk6 - ds6. That pair and fraction
            // are reused for every fLneg value in this group.
            gv.Results.rVdesignLFD[fLneg] =  // => Neg  left wall bottom half
                Interpolate(gv.Results.rVposLFDTenth[gv.CriticleSec.k6 + 23], gv.Results.rVposLFDTenth[gv.CriticleSec.n6 + 23],
                            gv.CriticleSec.fk6 - gv.CriticleSec.ds6);
            // Only one middle copy exists in this group: fRneg takes entry 29 of the pos shear
            // array. fLpos holds a second interpolated end instead of a middle value.
            gv.Results.rVdesignLFD[fRneg] = gv.Results.rVposLFDTenth[29];  // => Neg  right wall
            // fLpos is interpolated from the neg shear array using the k5/n5 pair and fn5 - ds5.
            // In groups 3, 5, 6 and 7, fLpos takes the role that fRpos has in groups 1, 2 and 4.
            gv.Results.rVdesignLFD[fLpos] =  // => pos  left wall bottom half
                Interpolate(gv.Results.rVnegLFDTenth[gv.CriticleSec.k5 + 23], gv.Results.rVnegLFDTenth[gv.CriticleSec.n5 + 23],
                            gv.CriticleSec.fn5 - gv.CriticleSec.ds5);

            // Left wall bottom half moment envelopes
            if (Math.Abs((gv.Results.rMnegLFDTenth[gv.CriticleSec.n6 + 23] - gv.Results.rMnegLFDTenth[gv.CriticleSec.k6 + 23]) * (gv.CriticleSec.fk6 - gv.CriticleSec.ds6) + gv.Results.rMnegLFDTenth[gv.CriticleSec.k6 + 23])
                > Math.Abs((gv.Results.rMposLFDTenth[gv.CriticleSec.n6 + 23] - gv.Results.rMposLFDTenth[gv.CriticleSec.k6 + 23]) * (gv.CriticleSec.fk6 - gv.CriticleSec.ds6) + gv.Results.rMposLFDTenth[gv.CriticleSec.k6 + 23]))
            {
                // The neg moment is kept when its inline value at k6 + 23 and n6 + 23 with fk6 -
                // ds6 is strictly larger in magnitude than the pos value.
                gv.Results.rMuVdesignLFD[fLneg] =
                 Interpolate(gv.Results.rMnegLFDTenth[gv.CriticleSec.k6 + 23],
                                 gv.Results.rMnegLFDTenth[gv.CriticleSec.n6 + 23],
                                 gv.CriticleSec.fk6 - gv.CriticleSec.ds6);
            }
            else
            {
                // The pos moment is kept on a tie or when the pos magnitude is larger.
                gv.Results.rMuVdesignLFD[fLneg] =
                 Interpolate(gv.Results.rMposLFDTenth[gv.CriticleSec.k6 + 23],
                                 gv.Results.rMposLFDTenth[gv.CriticleSec.n6 + 23],
                                 gv.CriticleSec.fk6 - gv.CriticleSec.ds6);
            }
            // Only the pos moment at entry 29 is stored for the middle slot, matching the single
            // middle shear copy.
            gv.Results.rMuVdesignLFD[fRneg] = gv.Results.rMposLFDTenth[29];
            // The second end test, for fLpos, uses the k5/n5 pair at +23 and fn5 - ds5, the same
            // inputs as the fLpos shear.
            if (Math.Abs((gv.Results.rMnegLFDTenth[gv.CriticleSec.n5 + 23] - gv.Results.rMnegLFDTenth[gv.CriticleSec.k5 + 23]) * (gv.CriticleSec.fn5 - gv.CriticleSec.ds5) + gv.Results.rMnegLFDTenth[gv.CriticleSec.k5 + 23])
                > Math.Abs((gv.Results.rMposLFDTenth[gv.CriticleSec.n5 + 23] - gv.Results.rMposLFDTenth[gv.CriticleSec.k5 + 23]) * (gv.CriticleSec.fn5 - gv.CriticleSec.ds5) + gv.Results.rMposLFDTenth[gv.CriticleSec.k5 + 23]))
            {
                // Neg moment for fLpos, chosen when its interpolated magnitude is strictly larger.
                gv.Results.rMuVdesignLFD[fLpos] =
                 Interpolate(gv.Results.rMnegLFDTenth[gv.CriticleSec.k5 + 23],
                                 gv.Results.rMnegLFDTenth[gv.CriticleSec.n5 + 23],
                                 gv.CriticleSec.fn5 - gv.CriticleSec.ds5);
            }
            else
            {
                // Pos moment for fLpos on a tie or a larger pos magnitude.
                gv.Results.rMuVdesignLFD[fLpos] =
                 Interpolate(gv.Results.rMposLFDTenth[gv.CriticleSec.k5 + 23],
                                 gv.Results.rMposLFDTenth[gv.CriticleSec.n5 + 23],
                                 gv.CriticleSec.fn5 - gv.CriticleSec.ds5);
            }

            // Shear forces left wall Bottom half
            gv.Results.rVdcSumUnfLFD[fLneg] =
                Interpolate(gv.Results.rVdlUnfTenth[gv.CriticleSec.k6 + 21],
                   gv.Results.rVdlUnfTenth[gv.CriticleSec.n6 + 21],
                   gv.CriticleSec.fk6 - gv.CriticleSec.ds6);
            // Unfactored group-3 values use offset +21 and middle entry 27, two less than the LFD
            // +23 and 29. For example, k6 = 4 reads entry 25 here and entry 27 in the LFD arrays.
            gv.Results.rVevSumUnfLFD[fLneg] =
                Interpolate(gv.Results.rVevUnfTenth[gv.CriticleSec.k6 + 21],
                   gv.Results.rVevUnfTenth[gv.CriticleSec.n6 + 21],
                   gv.CriticleSec.fk6 - gv.CriticleSec.ds6);
            // The same k6 + 21, n6 + 21 and fk6 - ds6 serve every left-end unfactored case in this
            // group.
            gv.Results.rVdwSumUnfLFD[fLneg] =
                Interpolate(gv.Results.rVdwUnfTenth[gv.CriticleSec.k6 + 21],
                   gv.Results.rVdwUnfTenth[gv.CriticleSec.n6 + 21],
                   gv.CriticleSec.fk6 - gv.CriticleSec.ds6);
            // The earth-horizontal output reads rVspUnfTenth, as in the earlier groups.
            gv.Results.rVehSumUnfLFD[fLneg] =
                Interpolate(gv.Results.rVspUnfTenth[gv.CriticleSec.k6 + 21],
                   gv.Results.rVspUnfTenth[gv.CriticleSec.n6 + 21],
                   gv.CriticleSec.fk6 - gv.CriticleSec.ds6);
            // The water output reads rVwpUnfTenth with the group-3 left-end inputs.
            gv.Results.rVwaSumUnfLFD[fLneg] =
                Interpolate(gv.Results.rVwpUnfTenth[gv.CriticleSec.k6 + 21],
                   gv.Results.rVwpUnfTenth[gv.CriticleSec.n6 + 21],
                   gv.CriticleSec.fk6 - gv.CriticleSec.ds6);

            // left wall bottom half Right Outter Shear Forces Vneg
            gv.Results.rVdcSumUnfLFD[fRneg] = gv.Results.rVdlUnfTenth[27];
            // Middle slot fRneg takes entry 27 for each unfactored case. fLpos is not a middle
            // slot in this group and is interpolated below.
            gv.Results.rVevSumUnfLFD[fRneg] = gv.Results.rVevUnfTenth[27];
            gv.Results.rVdwSumUnfLFD[fRneg] = gv.Results.rVdwUnfTenth[27];
            gv.Results.rVehSumUnfLFD[fRneg] = gv.Results.rVspUnfTenth[27];
            gv.Results.rVwaSumUnfLFD[fRneg] = gv.Results.rVwpUnfTenth[27];

            // left wall bottom half Top Shear Forces Vpos
            gv.Results.rVdcSumUnfLFD[fLpos] =
                Interpolate(gv.Results.rVdlUnfTenth[gv.CriticleSec.k5 + 21],
                   gv.Results.rVdlUnfTenth[gv.CriticleSec.n5 + 21],
                   gv.CriticleSec.fn5 - gv.CriticleSec.ds5);
            // fLpos unfactored values use k5 + 21, n5 + 21 and fn5 - ds5, with no envelope test.
            gv.Results.rVevSumUnfLFD[fLpos] =
                Interpolate(gv.Results.rVevUnfTenth[gv.CriticleSec.k5 + 21],
                   gv.Results.rVevUnfTenth[gv.CriticleSec.n5 + 21],
                   gv.CriticleSec.fn5 - gv.CriticleSec.ds5);
            // The same fLpos inputs apply to each remaining case.
            gv.Results.rVdwSumUnfLFD[fLpos] =
                Interpolate(gv.Results.rVdwUnfTenth[gv.CriticleSec.k5 + 21],
                   gv.Results.rVdwUnfTenth[gv.CriticleSec.n5 + 21],
                   gv.CriticleSec.fn5 - gv.CriticleSec.ds5);
            // The earth-horizontal fLpos value reads rVspUnfTenth.
            gv.Results.rVehSumUnfLFD[fLpos] =
                Interpolate(gv.Results.rVspUnfTenth[gv.CriticleSec.k5 + 21],
                   gv.Results.rVspUnfTenth[gv.CriticleSec.n5 + 21],
                   gv.CriticleSec.fn5 - gv.CriticleSec.ds5);
            // The water fLpos value reads rVwpUnfTenth.
            gv.Results.rVwaSumUnfLFD[fLpos] =
                Interpolate(gv.Results.rVwpUnfTenth[gv.CriticleSec.k5 + 21],
                   gv.Results.rVwpUnfTenth[gv.CriticleSec.n5 + 21],
                   gv.CriticleSec.fn5 - gv.CriticleSec.ds5);

            // left wall bottom half L/2 earth pressure and surchage loadings
            gv.Results.rVlsSumUnfLFD[fLneg] =
                Interpolate(gv.Results.rVlsUnfTenth[gv.CriticleSec.k6 + 21],
                   gv.Results.rVlsUnfTenth[gv.CriticleSec.n6 + 21],
                   gv.CriticleSec.fk6 - gv.CriticleSec.ds6);

            // left wall bottom half Right Outter Shear Forces Vneg
            gv.Results.rVlsSumUnfLFD[fRneg] = gv.Results.rVlsUnfTenth[27];

            // left wall bottom half Top Shear Forces Vpos
            gv.Results.rVlsSumUnfLFD[fLpos] =
                Interpolate(gv.Results.rVlsUnfTenth[gv.CriticleSec.k5 + 21],
                   gv.Results.rVlsUnfTenth[gv.CriticleSec.n5 + 21],
                   gv.CriticleSec.fn5 - gv.CriticleSec.ds5);

            // rVaw copies the rVls pattern for group 3: k6/n6 at fLneg, entry 27 at fRneg, and
            // k5/n5 at fLpos.
            gv.Results.rVawSumUnfLFD[fLneg] =
                Interpolate(gv.Results.rVawUnfTenth[gv.CriticleSec.k6 + 21],
                             gv.Results.rVawUnfTenth[gv.CriticleSec.n6 + 21],
                             gv.CriticleSec.fk6 - gv.CriticleSec.ds6);
            // The single middle value for rVaw is entry 27.
            gv.Results.rVawSumUnfLFD[fRneg] = gv.Results.rVawUnfTenth[27];
            // fLpos for rVaw uses k5 + 21, n5 + 21 and fn5 - ds5.
            gv.Results.rVawSumUnfLFD[fLpos] = Interpolate(gv.Results.rVawUnfTenth[gv.CriticleSec.k5 + 21],
                             gv.Results.rVawUnfTenth[gv.CriticleSec.n5 + 21],
                             gv.CriticleSec.fn5 - gv.CriticleSec.ds5);
            // The live-load left end reads the pos array at +23, like the factored arrays rather
            // than the other unfactored ones.
            gv.Results.rVllSumUnfLFD[fLneg] = Interpolate(gv.Results.rVllposUnfTenth[gv.CriticleSec.k6 + 23],
                            gv.Results.rVllposUnfTenth[gv.CriticleSec.n6 + 23],
                            gv.CriticleSec.fk6 - gv.CriticleSec.ds6);
            // The middle live-load value comes from entry 29 of the pos array, matching the
            // factored middle shear.
            gv.Results.rVllSumUnfLFD[fRneg] = gv.Results.rVllposUnfTenth[29];
            // fLpos reads the neg live-load array with the k5/n5 pair. No magnitude test is
            // applied.
            gv.Results.rVllSumUnfLFD[fLpos] = Interpolate(gv.Results.rVllnegUnfTenth[gv.CriticleSec.k5 + 23],
                            gv.Results.rVllnegUnfTenth[gv.CriticleSec.n5 + 23],
                            gv.CriticleSec.fn5 - gv.CriticleSec.ds5);

            // Group 4 sets all four slots again, restoring the two-end, two-middle layout of
            // groups 1 and 2. The offsets are +35 for the LFD and live-load arrays and +32 for the
            // others, with middle entries 41 and 38.
            fLneg = IndexIntoCriticalSectionArray(4, 1);
            fRneg = IndexIntoCriticalSectionArray(4, 2);
            fLpos = IndexIntoCriticalSectionArray(4, 3);
            fRpos = IndexIntoCriticalSectionArray(4, 4);

            // Fill right wall shear forces

            gv.Results.rVdesignLFD[fLneg] =
                 Interpolate(gv.Results.rVposLFDTenth[gv.CriticleSec.k7 + 35], gv.Results.rVposLFDTenth[gv.CriticleSec.n7 + 35],
                             gv.CriticleSec.fk7 - gv.CriticleSec.ds7);

            // right wall top half Left Outter Shear Forces Vneg
            gv.Results.rVdesignLFD[fRneg] = gv.Results.rVposLFDTenth[41];
            // Both middle shears come from entry 41: pos to fRneg, neg to fLpos.
            gv.Results.rVdesignLFD[fLpos] = gv.Results.rVnegLFDTenth[41];

            // right wall top half Right Outter Shear Forces Vpos
            gv.Results.rVdesignLFD[fRpos] =
                Interpolate(gv.Results.rVnegLFDTenth[gv.CriticleSec.k8 + 35], gv.Results.rVnegLFDTenth[gv.CriticleSec.n8 + 35],
                            gv.CriticleSec.fn8 - gv.CriticleSec.ds8);

            // The left-end moment test for group 4 uses k7 + 35, n7 + 35 and fk7 - ds7, the inputs
            // of the fLneg shear above. It prefers neg only on a strictly larger magnitude.
            if (Math.Abs((gv.Results.rMnegLFDTenth[gv.CriticleSec.n7 + 35] - gv.Results.rMnegLFDTenth[gv.CriticleSec.k7 + 35]) * (gv.CriticleSec.fk7 - gv.CriticleSec.ds7) + gv.Results.rMnegLFDTenth[gv.CriticleSec.k7 + 35])
                > Math.Abs((gv.Results.rMposLFDTenth[gv.CriticleSec.n7 + 35] - gv.Results.rMposLFDTenth[gv.CriticleSec.k7 + 35]) * (gv.CriticleSec.fk7 - gv.CriticleSec.ds7) + gv.Results.rMposLFDTenth[gv.CriticleSec.k7 + 35]))
            {
                // Neg envelope moment stored for fLneg.
                gv.Results.rMuVdesignLFD[fLneg] =
                 Interpolate(gv.Results.rMnegLFDTenth[gv.CriticleSec.k7 + 35], gv.Results.rMnegLFDTenth[gv.CriticleSec.n7 + 35],
                             gv.CriticleSec.fk7 - gv.CriticleSec.ds7);


            }
            else
            {
                // Pos envelope moment stored for fLneg on a tie or a larger pos magnitude.
                gv.Results.rMuVdesignLFD[fLneg] =
                 Interpolate(gv.Results.rMposLFDTenth[gv.CriticleSec.k7 + 35], gv.Results.rMposLFDTenth[gv.CriticleSec.n7 + 35],
                             gv.CriticleSec.fk7 - gv.CriticleSec.ds7);
            }
            // The middle moments cross over like the shears: pos entry 41 to fRneg.
            gv.Results.rMuVdesignLFD[fRneg] = gv.Results.rMposLFDTenth[41];
            // Neg entry 41 goes to fLpos.
            gv.Results.rMuVdesignLFD[fLpos] = gv.Results.rMnegLFDTenth[41];
            // The right-end moment test uses the k8/n8 pair at +35 and fn8 - ds8. The right-end
            // shear above reads the neg array unconditionally, so only the moment here depends on
            // a magnitude test.
            if (Math.Abs((gv.Results.rMnegLFDTenth[gv.CriticleSec.n8 + 35] - gv.Results.rMnegLFDTenth[gv.CriticleSec.k8 + 35]) * (gv.CriticleSec.fn8 - gv.CriticleSec.ds8) + gv.Results.rMnegLFDTenth[gv.CriticleSec.k8 + 35])
                > Math.Abs((gv.Results.rMposLFDTenth[gv.CriticleSec.n8 + 35] - gv.Results.rMposLFDTenth[gv.CriticleSec.k8 + 35]) * (gv.CriticleSec.fn8 - gv.CriticleSec.ds8) + gv.Results.rMposLFDTenth[gv.CriticleSec.k8 + 35]))
            {
                // Neg moment for fRpos when its magnitude is strictly larger.
                gv.Results.rMuVdesignLFD[fRpos] =
                 Interpolate(gv.Results.rMnegLFDTenth[gv.CriticleSec.k8 + 35], gv.Results.rMnegLFDTenth[gv.CriticleSec.n8 + 35],
                             gv.CriticleSec.fn8 - gv.CriticleSec.ds8);
            }
            else
            {
                // Pos moment for fRpos on a tie or a larger pos magnitude.
                gv.Results.rMuVdesignLFD[fRpos] =
                           Interpolate(gv.Results.rMposLFDTenth[gv.CriticleSec.k8 + 35], gv.Results.rMposLFDTenth[gv.CriticleSec.n8 + 35],
                                       gv.CriticleSec.fn8 - gv.CriticleSec.ds8);
            }

            // right wall top half shears
            gv.Results.rVdcSumUnfLFD[fLneg] =
                Interpolate(gv.Results.rVdlUnfTenth[gv.CriticleSec.k7 + 32],
                   gv.Results.rVdlUnfTenth[gv.CriticleSec.n7 + 32],
                   gv.CriticleSec.fk7 - gv.CriticleSec.ds7);
            // Unfactored values for group 4 use +32, three less than the LFD offset. For example,
            // k7 = 2 gives entry 34 here against 37 in rVposLFDTenth.
            gv.Results.rVevSumUnfLFD[fLneg] =
                 Interpolate(gv.Results.rVevUnfTenth[gv.CriticleSec.k7 + 32],
                    gv.Results.rVevUnfTenth[gv.CriticleSec.n7 + 32],
                    gv.CriticleSec.fk7 - gv.CriticleSec.ds7);
            // The same k7 + 32, n7 + 32 and fk7 - ds7 are reused for each left-end case.
            gv.Results.rVdwSumUnfLFD[fLneg] =
                Interpolate(gv.Results.rVdwUnfTenth[gv.CriticleSec.k7 + 32],
                   gv.Results.rVdwUnfTenth[gv.CriticleSec.n7 + 32],
                   gv.CriticleSec.fk7 - gv.CriticleSec.ds7);
            // The earth-horizontal output reads rVspUnfTenth.
            gv.Results.rVehSumUnfLFD[fLneg] =
                Interpolate(gv.Results.rVspUnfTenth[gv.CriticleSec.k7 + 32],
                   gv.Results.rVspUnfTenth[gv.CriticleSec.n7 + 32],
                   gv.CriticleSec.fk7 - gv.CriticleSec.ds7);
            // The water output reads rVwpUnfTenth.
            gv.Results.rVwaSumUnfLFD[fLneg] =
                 Interpolate(gv.Results.rVwpUnfTenth[gv.CriticleSec.k7 + 32],
                    gv.Results.rVwpUnfTenth[gv.CriticleSec.n7 + 32],
                    gv.CriticleSec.fk7 - gv.CriticleSec.ds7);
            // right wall top half Left Outter Shear Forces Vneg

            gv.Results.rVdcSumUnfLFD[fRneg] = gv.Results.rVdcSumUnfLFD[fLpos] = gv.Results.rVdlUnfTenth[38];
            // Chained assignments put the same entry-38 value into both middle slots, as in group
            // 1.
            gv.Results.rVevSumUnfLFD[fRneg] = gv.Results.rVevSumUnfLFD[fLpos] = gv.Results.rVevUnfTenth[38];
            gv.Results.rVdwSumUnfLFD[fRneg] = gv.Results.rVdwSumUnfLFD[fLpos] = gv.Results.rVdwUnfTenth[38];
            gv.Results.rVehSumUnfLFD[fRneg] = gv.Results.rVehSumUnfLFD[fLpos] = gv.Results.rVspUnfTenth[38];
            // Entry 38 is thirty-two plus six, three below the LFD middle entry 41.
            gv.Results.rVwaSumUnfLFD[fRneg] = gv.Results.rVwaSumUnfLFD[fLpos] = gv.Results.rVwpUnfTenth[38];

            // right wall top half Right Outter Shear Forces Vpos
            gv.Results.rVdcSumUnfLFD[fRpos] =
                 Interpolate(gv.Results.rVdlUnfTenth[gv.CriticleSec.k8 + 32],
                    gv.Results.rVdlUnfTenth[gv.CriticleSec.n8 + 32],
                    gv.CriticleSec.fn8 - gv.CriticleSec.ds8);
            // Right-end unfactored values use k8 + 32, n8 + 32 and fn8 - ds8, with no envelope
            // test.
            gv.Results.rVevSumUnfLFD[fRpos] =
                 Interpolate(gv.Results.rVevUnfTenth[gv.CriticleSec.k8 + 32],
                    gv.Results.rVevUnfTenth[gv.CriticleSec.n8 + 32],
                    gv.CriticleSec.fn8 - gv.CriticleSec.ds8);
            // The same right-end inputs apply to each case.
            gv.Results.rVdwSumUnfLFD[fRpos] =
                Interpolate(gv.Results.rVdwUnfTenth[gv.CriticleSec.k8 + 32],
                   gv.Results.rVdwUnfTenth[gv.CriticleSec.n8 + 32],
                   gv.CriticleSec.fn8 - gv.CriticleSec.ds8);
            // The earth-horizontal right end reads rVspUnfTenth.
            gv.Results.rVehSumUnfLFD[fRpos] =
                Interpolate(gv.Results.rVspUnfTenth[gv.CriticleSec.k8 + 32],
                   gv.Results.rVspUnfTenth[gv.CriticleSec.n8 + 32],
                   gv.CriticleSec.fn8 - gv.CriticleSec.ds8);
            // The water right end reads rVwpUnfTenth.
            gv.Results.rVwaSumUnfLFD[fRpos] =
                 Interpolate(gv.Results.rVwpUnfTenth[gv.CriticleSec.k8 + 32],
                             gv.Results.rVwpUnfTenth[gv.CriticleSec.n8 + 32],
                             gv.CriticleSec.fn8 - gv.CriticleSec.ds8);

            // right wall top half L/2 earth pressure and surchage loadings
            gv.Results.rVlsSumUnfLFD[fLneg] =
                Interpolate(gv.Results.rVlsUnfTenth[gv.CriticleSec.k7 + 32],
                   gv.Results.rVlsUnfTenth[gv.CriticleSec.n7 + 32],
                   gv.CriticleSec.fk7 - gv.CriticleSec.ds7);
            // Both rVls middles come from entry 38, set separately but equal.
            gv.Results.rVlsSumUnfLFD[fRneg] = gv.Results.rVlsUnfTenth[38];
            gv.Results.rVlsSumUnfLFD[fLpos] = gv.Results.rVlsUnfTenth[38];
            // The rVls right end reuses the k8/n8 pair at +32.
            gv.Results.rVlsSumUnfLFD[fRpos] =
                Interpolate(gv.Results.rVlsUnfTenth[gv.CriticleSec.k8 + 32],
                   gv.Results.rVlsUnfTenth[gv.CriticleSec.n8 + 32],
                   gv.CriticleSec.fn8 - gv.CriticleSec.ds8);

            // rVaw matches rVls for group 4: ends at +32 and middles from entry 38.
            gv.Results.rVawSumUnfLFD[fLneg] =
                Interpolate(gv.Results.rVawUnfTenth[gv.CriticleSec.k7 + 32],
                             gv.Results.rVawUnfTenth[gv.CriticleSec.n7 + 32],
                             gv.CriticleSec.fk7 - gv.CriticleSec.ds7);
            gv.Results.rVawSumUnfLFD[fRneg] = gv.Results.rVawUnfTenth[38];
            gv.Results.rVawSumUnfLFD[fLpos] = gv.Results.rVawUnfTenth[38];
            // The rVaw right end uses k8 + 32, n8 + 32 and fn8 - ds8.
            gv.Results.rVawSumUnfLFD[fRpos] = Interpolate(gv.Results.rVawUnfTenth[gv.CriticleSec.k8 + 32],
                             gv.Results.rVawUnfTenth[gv.CriticleSec.n8 + 32],
                             gv.CriticleSec.fn8 - gv.CriticleSec.ds8);

            // Live load for group 4 reads the pos array at the left end and the neg array at the
            // right end. The middle slots get crossover copies from entry 41, all at the factored
            // +35 offset.
            gv.Results.rVllSumUnfLFD[fLneg] = Interpolate(gv.Results.rVllposUnfTenth[gv.CriticleSec.k7 + 35],
                            gv.Results.rVllposUnfTenth[gv.CriticleSec.n7 + 35],
                            gv.CriticleSec.fk7 - gv.CriticleSec.ds7);
            // The pos live-load middle goes to fRneg.
            gv.Results.rVllSumUnfLFD[fRneg] = gv.Results.rVllposUnfTenth[41];
            // The neg live-load middle goes to fLpos.
            gv.Results.rVllSumUnfLFD[fLpos] = gv.Results.rVllnegUnfTenth[41];
            // The right end reads the neg live-load array unconditionally.
            gv.Results.rVllSumUnfLFD[fRpos] = Interpolate(gv.Results.rVllnegUnfTenth[gv.CriticleSec.k8 + 35],
                            gv.Results.rVllnegUnfTenth[gv.CriticleSec.n8 + 35],
                            gv.CriticleSec.fn8 - gv.CriticleSec.ds8);

            // Groups 5, 6 and 7 are written only when nCells is 3 or more. With nCells at 2 or
            // below, their slots in every output array are left as they were, and
            // IndexIntoCriticalSectionArray is not called for them.
            if (nCells >= 3)
            {
                // Group 5 uses three slots. fRpos still holds the group-4 index but is not written
                // here. The offsets are +47 and +43, with middle entries 53 and 49.
                fLneg = IndexIntoCriticalSectionArray(5, 1);
                fRneg = IndexIntoCriticalSectionArray(5, 2);
                fLpos = IndexIntoCriticalSectionArray(5, 3);

                // The left end pairs the k9/n9 entries with the fraction fk9 - ds4. Every group-5
                // fLneg value below reuses that exact fraction, so changing ds4 moves them as well
                // as the group-2 right ends.
                gv.Results.rVdesignLFD[fLneg] =
                    Interpolate(gv.Results.rVposLFDTenth[gv.CriticleSec.k9 + 47], gv.Results.rVposLFDTenth[gv.CriticleSec.n9 + 47],
                                gv.CriticleSec.fk9 - gv.CriticleSec.ds4);

                // right wall bottom half Left Outter Shear Forces Vneg
                gv.Results.rVdesignLFD[fRneg] = gv.Results.rVposLFDTenth[53];

                // right wall bottom half Right Outter Shear Forces Vpos
                gv.Results.rVdesignLFD[fLpos] =
                    Interpolate(gv.Results.rVnegLFDTenth[gv.CriticleSec.k4 + 47], gv.Results.rVnegLFDTenth[gv.CriticleSec.n4 + 47],
                                gv.CriticleSec.fn4 - gv.CriticleSec.ds4);

                // The magnitude test for the group-5 left-end moment uses the same k9 + 47, n9 +
                // 47 and fk9 - ds4 as the shear.
                if (Math.Abs((gv.Results.rMnegLFDTenth[gv.CriticleSec.n9 + 47] - gv.Results.rMnegLFDTenth[gv.CriticleSec.k9 + 47]) * (gv.CriticleSec.fk9 - gv.CriticleSec.ds4) + gv.Results.rMnegLFDTenth[gv.CriticleSec.k9 + 47])
                > Math.Abs((gv.Results.rMposLFDTenth[gv.CriticleSec.n9 + 47] - gv.Results.rMposLFDTenth[gv.CriticleSec.k9 + 47]) * (gv.CriticleSec.fk9 - gv.CriticleSec.ds4) + gv.Results.rMposLFDTenth[gv.CriticleSec.k9 + 47]))
                {
                    // Neg moment for fLneg when its magnitude is strictly larger.
                    gv.Results.rMuVdesignLFD[fLneg] =
                     Interpolate(gv.Results.rMnegLFDTenth[gv.CriticleSec.k9 + 47], gv.Results.rMnegLFDTenth[gv.CriticleSec.n9 + 47],
                                 gv.CriticleSec.fk9 - gv.CriticleSec.ds4);
                }
                else
                {
                    // Pos moment for fLneg on a tie or a larger pos magnitude.
                    gv.Results.rMuVdesignLFD[fLneg] =
                             Interpolate(gv.Results.rMposLFDTenth[gv.CriticleSec.k9 + 47], gv.Results.rMposLFDTenth[gv.CriticleSec.n9 + 47],
                                         gv.CriticleSec.fk9 - gv.CriticleSec.ds4);
                }
                // Only the pos middle moment, entry 53, is stored, alongside the single middle
                // shear.
                gv.Results.rMuVdesignLFD[fRneg] = gv.Results.rMposLFDTenth[53];
                // The fLpos moment test reads the k4/n4 pair at +47 with fn4 - ds4, the same
                // inputs as the fLpos shear.
                if (Math.Abs((gv.Results.rMnegLFDTenth[gv.CriticleSec.n4 + 47] - gv.Results.rMnegLFDTenth[gv.CriticleSec.k4 + 47]) * (gv.CriticleSec.fn4 - gv.CriticleSec.ds4) + gv.Results.rMnegLFDTenth[gv.CriticleSec.k4 + 47])
                > Math.Abs((gv.Results.rMposLFDTenth[gv.CriticleSec.n4 + 47] - gv.Results.rMposLFDTenth[gv.CriticleSec.k4 + 47]) * (gv.CriticleSec.fn4 - gv.CriticleSec.ds4) + gv.Results.rMposLFDTenth[gv.CriticleSec.k4 + 47]))
                {
                    // Neg moment for fLpos when strictly larger in magnitude.
                    gv.Results.rMuVdesignLFD[fLpos] =
                     Interpolate(gv.Results.rMnegLFDTenth[gv.CriticleSec.k4 + 47], gv.Results.rMnegLFDTenth[gv.CriticleSec.n4 + 47],
                                 gv.CriticleSec.fn4 - gv.CriticleSec.ds4);
                }
                else
                {
                    // Pos moment for fLpos on a tie or a larger pos magnitude.
                    gv.Results.rMuVdesignLFD[fLpos] =
                               Interpolate(gv.Results.rMposLFDTenth[gv.CriticleSec.k4 + 47], gv.Results.rMposLFDTenth[gv.CriticleSec.n4 + 47],
                                           gv.CriticleSec.fn4 - gv.CriticleSec.ds4);
                }
                // The unfactored group-5 left end uses a +43 offset, four less than the LFD +47.
                // For example, k9 = 3 reads entry 46 here and 50 in the LFD arrays.
                gv.Results.rVdcSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVdlUnfTenth[gv.CriticleSec.k9 + 43],
                       gv.Results.rVdlUnfTenth[gv.CriticleSec.n9 + 43],
                       gv.CriticleSec.fk9 - gv.CriticleSec.ds4);
                // The same k9 + 43, n9 + 43 and fk9 - ds4 feed each left-end case.
                gv.Results.rVevSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVevUnfTenth[gv.CriticleSec.k9 + 43],
                       gv.Results.rVevUnfTenth[gv.CriticleSec.n9 + 43],
                       gv.CriticleSec.fk9 - gv.CriticleSec.ds4);
                gv.Results.rVdwSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVdwUnfTenth[gv.CriticleSec.k9 + 43],
                       gv.Results.rVdwUnfTenth[gv.CriticleSec.n9 + 43],
                       gv.CriticleSec.fk9 - gv.CriticleSec.ds4);
                // The earth-horizontal output reads rVspUnfTenth.
                gv.Results.rVehSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVspUnfTenth[gv.CriticleSec.k9 + 43],
                       gv.Results.rVspUnfTenth[gv.CriticleSec.n9 + 43],
                       gv.CriticleSec.fk9 - gv.CriticleSec.ds4);
                // The water output reads rVwpUnfTenth.
                gv.Results.rVwaSumUnfLFD[fLneg] =
                     Interpolate(gv.Results.rVwpUnfTenth[gv.CriticleSec.k9 + 43],
                                 gv.Results.rVwpUnfTenth[gv.CriticleSec.n9 + 43],
                                 gv.CriticleSec.fk9 - gv.CriticleSec.ds4);

                // right wall bottom half Dead Loads
                gv.Results.rVdcSumUnfLFD[fRneg] = gv.Results.rVdlUnfTenth[49];
                // Middle slot fRneg reads entry 49 for every unfactored case.
                gv.Results.rVevSumUnfLFD[fRneg] = gv.Results.rVevUnfTenth[49];
                gv.Results.rVdwSumUnfLFD[fRneg] = gv.Results.rVdwUnfTenth[49];
                gv.Results.rVehSumUnfLFD[fRneg] = gv.Results.rVspUnfTenth[49];
                gv.Results.rVwaSumUnfLFD[fRneg] = gv.Results.rVwpUnfTenth[49];

                // The fLpos unfactored values reuse the k4/n4 pair, here at +43, with fn4 - ds4.
                gv.Results.rVdcSumUnfLFD[fLpos] =
                     Interpolate(gv.Results.rVdlUnfTenth[gv.CriticleSec.k4 + 43],
                                 gv.Results.rVdlUnfTenth[gv.CriticleSec.n4 + 43],
                                 gv.CriticleSec.fn4 - gv.CriticleSec.ds4);
                // The same fLpos inputs apply to each remaining case.
                gv.Results.rVevSumUnfLFD[fLpos] =
                     Interpolate(gv.Results.rVevUnfTenth[gv.CriticleSec.k4 + 43],
                                 gv.Results.rVevUnfTenth[gv.CriticleSec.n4 + 43],
                                 gv.CriticleSec.fn4 - gv.CriticleSec.ds4);
                gv.Results.rVdwSumUnfLFD[fLpos] =
                    Interpolate(gv.Results.rVdwUnfTenth[gv.CriticleSec.k4 + 43],
                       gv.Results.rVdwUnfTenth[gv.CriticleSec.n4 + 43],
                       gv.CriticleSec.fn4 - gv.CriticleSec.ds4);
                // The earth-horizontal fLpos value reads rVspUnfTenth.
                gv.Results.rVehSumUnfLFD[fLpos] =
                    Interpolate(gv.Results.rVspUnfTenth[gv.CriticleSec.k4 + 43],
                       gv.Results.rVspUnfTenth[gv.CriticleSec.n4 + 43],
                       gv.CriticleSec.fn4 - gv.CriticleSec.ds4);
                gv.Results.rVwaSumUnfLFD[fLpos] =
                     Interpolate(gv.Results.rVwpUnfTenth[gv.CriticleSec.k4 + 43],
                                 gv.Results.rVwpUnfTenth[gv.CriticleSec.n4 + 43],
                                 gv.CriticleSec.fn4 - gv.CriticleSec.ds4);

                // left wall top half L/2 earth pressure and surchage loadings
                gv.Results.rVlsSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVlsUnfTenth[gv.CriticleSec.k9 + 43],
                       gv.Results.rVlsUnfTenth[gv.CriticleSec.n9 + 43],
                       gv.CriticleSec.fk9 - gv.CriticleSec.ds4);
                // The single rVls middle value is entry 49.
                gv.Results.rVlsSumUnfLFD[fRneg] = gv.Results.rVlsUnfTenth[49];
                // rVls at fLpos uses k4 + 43, n4 + 43 and fn4 - ds4.
                gv.Results.rVlsSumUnfLFD[fLpos] =
                    Interpolate(gv.Results.rVlsUnfTenth[gv.CriticleSec.k4 + 43],
                       gv.Results.rVlsUnfTenth[gv.CriticleSec.n4 + 43],
                       gv.CriticleSec.fn4 - gv.CriticleSec.ds4);

                // rVaw copies the rVls indices for group 5.
                gv.Results.rVawSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVawUnfTenth[gv.CriticleSec.k9 + 43],
                                 gv.Results.rVawUnfTenth[gv.CriticleSec.n9 + 43],
                                 gv.CriticleSec.fk9 - gv.CriticleSec.ds4);
                // The rVaw middle is entry 49.
                gv.Results.rVawSumUnfLFD[fRneg] = gv.Results.rVawUnfTenth[49];
                gv.Results.rVawSumUnfLFD[fLpos] = Interpolate(gv.Results.rVawUnfTenth[gv.CriticleSec.k4 + 43],
                                 gv.Results.rVawUnfTenth[gv.CriticleSec.n4 + 43],
                                 gv.CriticleSec.fn4 - gv.CriticleSec.ds4);

                // Live load at +47 reads the pos array for fLneg.
                gv.Results.rVllSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVllposUnfTenth[gv.CriticleSec.k9 + 47],
                                gv.Results.rVllposUnfTenth[gv.CriticleSec.n9 + 47],
                                gv.CriticleSec.fk9 - gv.CriticleSec.ds4);
                // Entry 53 of the pos live-load array goes to fRneg.
                gv.Results.rVllSumUnfLFD[fRneg] = gv.Results.rVllposUnfTenth[53];
                // The neg live-load array at k4 + 47 and n4 + 47 goes to fLpos, with no magnitude
                // test.
                gv.Results.rVllSumUnfLFD[fLpos] = Interpolate(gv.Results.rVllnegUnfTenth[gv.CriticleSec.k4 + 47],
                                gv.Results.rVllnegUnfTenth[gv.CriticleSec.n4 + 47],
                                gv.CriticleSec.fn4 - gv.CriticleSec.ds4);


                // Group 6 again uses three slots, with offsets +59 and +54 and middle entries 65
                // and 60. The k6/n6 and k5/n5 pairs and their fractions are the same ones used in
                // group 3.
                fLneg = IndexIntoCriticalSectionArray(6, 1);
                fRneg = IndexIntoCriticalSectionArray(6, 2);
                fLpos = IndexIntoCriticalSectionArray(6, 3);

                // This uses the same fraction fk6 - ds6 as group 3, so changing fk6 or ds6 moves
                // the group-3 and group-6 left-end values together.
                gv.Results.rVdesignLFD[fLneg] =  // => Neg  left wall top half
                    Interpolate(gv.Results.rVposLFDTenth[gv.CriticleSec.k6 + 59], gv.Results.rVposLFDTenth[gv.CriticleSec.n6 + 59],
                                gv.CriticleSec.fk6 - gv.CriticleSec.ds6);
                // A single middle copy, entry 65, as in groups 3 and 5.
                gv.Results.rVdesignLFD[fRneg] = gv.Results.rVposLFDTenth[65];  // => Neg  right wall
                // fLpos is interpolated with the k5/n5 pair and fn5 - ds5, the group-3 inputs at a
                // larger offset.
                gv.Results.rVdesignLFD[fLpos] =  // => pos  left wall top half
                    Interpolate(gv.Results.rVnegLFDTenth[gv.CriticleSec.k5 + 59], gv.Results.rVnegLFDTenth[gv.CriticleSec.n5 + 59],
                                gv.CriticleSec.fn5 - gv.CriticleSec.ds5);

                // Left wall top half moment envelopes
                if ((Math.Abs((gv.Results.rMnegLFDTenth[gv.CriticleSec.n6 + 59] - gv.Results.rMnegLFDTenth[gv.CriticleSec.k6 + 59]) * (gv.CriticleSec.fk6 - gv.CriticleSec.ds6) + gv.Results.rMnegLFDTenth[gv.CriticleSec.k6 + 59])
                > Math.Abs((gv.Results.rMposLFDTenth[gv.CriticleSec.n6 + 59] - gv.Results.rMposLFDTenth[gv.CriticleSec.k6 + 59]) * (gv.CriticleSec.fk6 - gv.CriticleSec.ds6) + gv.Results.rMposLFDTenth[gv.CriticleSec.k6 + 59])))
                {
                    // Neg moment for fLneg when its inline interpolated magnitude at k6 + 59 and
                    // n6 + 59 is strictly larger.
                    gv.Results.rMuVdesignLFD[fLneg] =
                     Interpolate(gv.Results.rMnegLFDTenth[gv.CriticleSec.k6 + 59],
                                     gv.Results.rMnegLFDTenth[gv.CriticleSec.n6 + 59],
                                     gv.CriticleSec.fk6 - gv.CriticleSec.ds6);
                }
                else
                {
                    // Pos moment for fLneg on a tie or a larger pos magnitude.
                    gv.Results.rMuVdesignLFD[fLneg] =
                     Interpolate(gv.Results.rMposLFDTenth[gv.CriticleSec.k6 + 59],
                                     gv.Results.rMposLFDTenth[gv.CriticleSec.n6 + 59],
                                     gv.CriticleSec.fk6 - gv.CriticleSec.ds6);
                }
                // The middle moment is the pos entry 65 only.
                gv.Results.rMuVdesignLFD[fRneg] = gv.Results.rMposLFDTenth[65];
                // The fLpos moment test uses k5 + 59, n5 + 59 and fn5 - ds5.
                if (Math.Abs((gv.Results.rMnegLFDTenth[gv.CriticleSec.n5 + 59] - gv.Results.rMnegLFDTenth[gv.CriticleSec.k5 + 59]) * (gv.CriticleSec.fn5 - gv.CriticleSec.ds5) + gv.Results.rMnegLFDTenth[gv.CriticleSec.k5 + 59])
                > Math.Abs((gv.Results.rMposLFDTenth[gv.CriticleSec.n5 + 59] - gv.Results.rMposLFDTenth[gv.CriticleSec.k5 + 59]) * (gv.CriticleSec.fn5 - gv.CriticleSec.ds5) + gv.Results.rMposLFDTenth[gv.CriticleSec.k5 + 59]))
                {
                    // Neg moment for fLpos when strictly larger in magnitude.
                    gv.Results.rMuVdesignLFD[fLpos] =
                     Interpolate(gv.Results.rMnegLFDTenth[gv.CriticleSec.k5 + 59],
                                     gv.Results.rMnegLFDTenth[gv.CriticleSec.n5 + 59],
                                     gv.CriticleSec.fn5 - gv.CriticleSec.ds5);
                }
                else
                {
                    // Pos moment for fLpos on a tie or a larger pos magnitude.
                    gv.Results.rMuVdesignLFD[fLpos] =
                     Interpolate(gv.Results.rMposLFDTenth[gv.CriticleSec.k5 + 59],
                                     gv.Results.rMposLFDTenth[gv.CriticleSec.n5 + 59],
                                     gv.CriticleSec.fn5 - gv.CriticleSec.ds5);
                }

                // Shear forces left wall top half
                gv.Results.rVdcSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVdlUnfTenth[gv.CriticleSec.k6 + 54],
                       gv.Results.rVdlUnfTenth[gv.CriticleSec.n6 + 54],
                       gv.CriticleSec.fk6 - gv.CriticleSec.ds6);
                // The unfactored offset +54 is five less than +59. For example, k6 = 2 reads entry
                // 56 here and 61 in the LFD arrays.
                gv.Results.rVevSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVevUnfTenth[gv.CriticleSec.k6 + 54],
                       gv.Results.rVevUnfTenth[gv.CriticleSec.n6 + 54],
                       gv.CriticleSec.fk6 - gv.CriticleSec.ds6);
                // The same left-end inputs are reused for each case.
                gv.Results.rVdwSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVdwUnfTenth[gv.CriticleSec.k6 + 54],
                       gv.Results.rVdwUnfTenth[gv.CriticleSec.n6 + 54],
                       gv.CriticleSec.fk6 - gv.CriticleSec.ds6);
                // The earth-horizontal output reads rVspUnfTenth.
                gv.Results.rVehSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVspUnfTenth[gv.CriticleSec.k6 + 54],
                       gv.Results.rVspUnfTenth[gv.CriticleSec.n6 + 54],
                       gv.CriticleSec.fk6 - gv.CriticleSec.ds6);
                // The water output reads rVwpUnfTenth.
                gv.Results.rVwaSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVwpUnfTenth[gv.CriticleSec.k6 + 54],
                       gv.Results.rVwpUnfTenth[gv.CriticleSec.n6 + 54],
                       gv.CriticleSec.fk6 - gv.CriticleSec.ds6);

                // left wall top half Right Outter Shear Forces Vneg
                gv.Results.rVdcSumUnfLFD[fRneg] = gv.Results.rVdlUnfTenth[60];
                // Middle slot fRneg reads entry 60 for each unfactored case.
                gv.Results.rVevSumUnfLFD[fRneg] = gv.Results.rVevUnfTenth[60];
                gv.Results.rVdwSumUnfLFD[fRneg] = gv.Results.rVdwUnfTenth[60];
                gv.Results.rVehSumUnfLFD[fRneg] = gv.Results.rVspUnfTenth[60];
                gv.Results.rVwaSumUnfLFD[fRneg] = gv.Results.rVwpUnfTenth[60];

                // left wall top half Top Shear Forces Vpos
                gv.Results.rVdcSumUnfLFD[fLpos] =
                    Interpolate(gv.Results.rVdlUnfTenth[gv.CriticleSec.k5 + 54],
                       gv.Results.rVdlUnfTenth[gv.CriticleSec.n5 + 54],
                       gv.CriticleSec.fn5 - gv.CriticleSec.ds5);
                // fLpos unfactored values use k5 + 54, n5 + 54 and fn5 - ds5.
                gv.Results.rVevSumUnfLFD[fLpos] =
                    Interpolate(gv.Results.rVevUnfTenth[gv.CriticleSec.k5 + 54],
                       gv.Results.rVevUnfTenth[gv.CriticleSec.n5 + 54],
                       gv.CriticleSec.fn5 - gv.CriticleSec.ds5);
                gv.Results.rVdwSumUnfLFD[fLpos] =
                    Interpolate(gv.Results.rVdwUnfTenth[gv.CriticleSec.k5 + 54],
                       gv.Results.rVdwUnfTenth[gv.CriticleSec.n5 + 54],
                       gv.CriticleSec.fn5 - gv.CriticleSec.ds5);
                // The earth-horizontal fLpos value reads rVspUnfTenth.
                gv.Results.rVehSumUnfLFD[fLpos] =
                    Interpolate(gv.Results.rVspUnfTenth[gv.CriticleSec.k5 + 54],
                       gv.Results.rVspUnfTenth[gv.CriticleSec.n5 + 54],
                       gv.CriticleSec.fn5 - gv.CriticleSec.ds5);
                // The water fLpos value reads rVwpUnfTenth.
                gv.Results.rVwaSumUnfLFD[fLpos] =
                    Interpolate(gv.Results.rVwpUnfTenth[gv.CriticleSec.k5 + 54],
                       gv.Results.rVwpUnfTenth[gv.CriticleSec.n5 + 54],
                       gv.CriticleSec.fn5 - gv.CriticleSec.ds5);

                // left wall top half L/2 earth pressure and surchage loadings
                gv.Results.rVlsSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVlsUnfTenth[gv.CriticleSec.k6 + 54],
                       gv.Results.rVlsUnfTenth[gv.CriticleSec.n6 + 54],
                       gv.CriticleSec.fk6 - gv.CriticleSec.ds6);

                // left wall top half Right Outter Shear Forces Vneg
                gv.Results.rVlsSumUnfLFD[fRneg] = gv.Results.rVlsUnfTenth[60];

                // left wall top half Top Shear Forces Vpos
                gv.Results.rVlsSumUnfLFD[fLpos] =
                    Interpolate(gv.Results.rVlsUnfTenth[gv.CriticleSec.k5 + 54],
                       gv.Results.rVlsUnfTenth[gv.CriticleSec.n5 + 54],
                       gv.CriticleSec.fn5 - gv.CriticleSec.ds5);

                // rVaw follows rVls for group 6: k6/n6 at fLneg, entry 60 at fRneg, and k5/n5 at
                // fLpos.
                gv.Results.rVawSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVawUnfTenth[gv.CriticleSec.k6 + 54],
                                 gv.Results.rVawUnfTenth[gv.CriticleSec.n6 + 54],
                                 gv.CriticleSec.fk6 - gv.CriticleSec.ds6);
                // The rVaw middle is entry 60.
                gv.Results.rVawSumUnfLFD[fRneg] = gv.Results.rVawUnfTenth[60];
                gv.Results.rVawSumUnfLFD[fLpos] = Interpolate(gv.Results.rVawUnfTenth[gv.CriticleSec.k5 + 54],
                                 gv.Results.rVawUnfTenth[gv.CriticleSec.n5 + 54],
                                 gv.CriticleSec.fn5 - gv.CriticleSec.ds5);
                // Live load reads at the factored +59 offset: pos for fLneg, pos entry 65 for
                // fRneg, and neg for fLpos.
                gv.Results.rVllSumUnfLFD[fLneg] = Interpolate(gv.Results.rVllposUnfTenth[gv.CriticleSec.k6 + 59],
                                gv.Results.rVllposUnfTenth[gv.CriticleSec.n6 + 59],
                                gv.CriticleSec.fk6 - gv.CriticleSec.ds6);
                // The middle live-load value is the pos array at entry 65.
                gv.Results.rVllSumUnfLFD[fRneg] = gv.Results.rVllposUnfTenth[65];
                // The neg live-load array at k5 + 59 and n5 + 59 goes to fLpos, with no magnitude
                // test.
                gv.Results.rVllSumUnfLFD[fLpos] = Interpolate(gv.Results.rVllnegUnfTenth[gv.CriticleSec.k5 + 59],
                                gv.Results.rVllnegUnfTenth[gv.CriticleSec.n5 + 59],
                                gv.CriticleSec.fn5 - gv.CriticleSec.ds5);

                // Group 7 uses offsets +71 and +65, with middle entries 77 and 71. The left end
                // uses the k10/n10 pair with fraction fk10 - ds8, and fLpos uses the k8/n8 pair
                // with fn8 - ds8, so ds8 enters both ends.
                fLneg = IndexIntoCriticalSectionArray(7, 1);
                fRneg = IndexIntoCriticalSectionArray(7, 2);
                fLpos = IndexIntoCriticalSectionArray(7, 3);

                // Every group-7 fLneg value below reuses this k10/n10 pair and the fraction fk10 -
                // ds8.
                gv.Results.rVdesignLFD[fLneg] =
                    Interpolate(gv.Results.rVposLFDTenth[gv.CriticleSec.k10 + 71], gv.Results.rVposLFDTenth[gv.CriticleSec.n10 + 71],
                                gv.CriticleSec.fk10 - gv.CriticleSec.ds8);

                // Bottom Slab Left Outter Shear Forces Vneg
                gv.Results.rVdesignLFD[fRneg] = gv.Results.rVposLFDTenth[77];

                // Bottom Slab Right Outter Shear Forces Vpos
                gv.Results.rVdesignLFD[fLpos] =
                    Interpolate(gv.Results.rVnegLFDTenth[gv.CriticleSec.k8 + 71], gv.Results.rVnegLFDTenth[gv.CriticleSec.n8 + 71],
                                gv.CriticleSec.fn8 - gv.CriticleSec.ds8);

                // Fill LFD moments
                if ((Math.Abs((gv.Results.rMnegLFDTenth[gv.CriticleSec.n10 + 71] - gv.Results.rMnegLFDTenth[gv.CriticleSec.k10 + 71]) * (gv.CriticleSec.fk10 - gv.CriticleSec.ds8) + gv.Results.rMnegLFDTenth[gv.CriticleSec.k10 + 71])
                > Math.Abs((gv.Results.rMposLFDTenth[gv.CriticleSec.n10 + 71] - gv.Results.rMposLFDTenth[gv.CriticleSec.k10 + 71]) * (gv.CriticleSec.fk10 - gv.CriticleSec.ds8) + gv.Results.rMposLFDTenth[gv.CriticleSec.k10 + 71])))
                {
                    // Neg moment for fLneg when its inline interpolated magnitude is strictly
                    // larger than the pos one.
                    gv.Results.rMuVdesignLFD[fLneg] =
                       Interpolate(gv.Results.rMnegLFDTenth[gv.CriticleSec.k10 + 71],
                                       gv.Results.rMnegLFDTenth[gv.CriticleSec.n10 + 71],
                                       gv.CriticleSec.fk10 - gv.CriticleSec.ds8);
                }
                else
                {
                    // Pos moment for fLneg on a tie or a larger pos magnitude.
                    gv.Results.rMuVdesignLFD[fLneg] =
                    Interpolate(gv.Results.rMposLFDTenth[gv.CriticleSec.k10 + 71],
                                   gv.Results.rMposLFDTenth[gv.CriticleSec.n10 + 71],
                                   gv.CriticleSec.fk10 - gv.CriticleSec.ds8);
                }

                // Bottom Slab Right Outter Shear Forces Vneg
                gv.Results.rMuVdesignLFD[fRneg] = gv.Results.rMposLFDTenth[77];
                // The fLpos moment test uses k8 + 71, n8 + 71 and fn8 - ds8, the inputs of the
                // fLpos shear.
                if ((Math.Abs((gv.Results.rMnegLFDTenth[gv.CriticleSec.n8 + 71] - gv.Results.rMnegLFDTenth[gv.CriticleSec.k8 + 71]) * (gv.CriticleSec.fn8 - gv.CriticleSec.ds8) + gv.Results.rMnegLFDTenth[gv.CriticleSec.k8 + 71])
                > Math.Abs((gv.Results.rMposLFDTenth[gv.CriticleSec.n8 + 71] - gv.Results.rMposLFDTenth[gv.CriticleSec.k8 + 71]) * (gv.CriticleSec.fn8 - gv.CriticleSec.ds8) + gv.Results.rMposLFDTenth[gv.CriticleSec.k8 + 71])))
                {
                    // Neg moment for fLpos when strictly larger in magnitude.
                    gv.Results.rMuVdesignLFD[fLpos] =
                               Interpolate(gv.Results.rMnegLFDTenth[gv.CriticleSec.k8 + 71], gv.Results.rMnegLFDTenth[gv.CriticleSec.n8 + 71],
                                           gv.CriticleSec.fn8 - gv.CriticleSec.ds8);
                }
                else
                {
                    // Pos moment for fLpos on a tie or a larger pos magnitude.
                    gv.Results.rMuVdesignLFD[fLpos] =
                               Interpolate(gv.Results.rMposLFDTenth[gv.CriticleSec.k8 + 71], gv.Results.rMposLFDTenth[gv.CriticleSec.n8 + 71],
                                           gv.CriticleSec.fn8 - gv.CriticleSec.ds8);
                }

                // Fill Bottom Slab shears

                gv.Results.rVdcSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVdlUnfTenth[gv.CriticleSec.k10 + 65],
                       gv.Results.rVdlUnfTenth[gv.CriticleSec.n10 + 65],
                       gv.CriticleSec.fk10 - gv.CriticleSec.ds8);
                // The unfactored offset +65 is six less than +71. For example, k10 = 2 reads entry
                // 67 here and 73 in the LFD arrays.
                gv.Results.rVevSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVevUnfTenth[gv.CriticleSec.k10 + 65],
                       gv.Results.rVevUnfTenth[gv.CriticleSec.n10 + 65],
                       gv.CriticleSec.fk10 - gv.CriticleSec.ds8);
                gv.Results.rVdwSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVdwUnfTenth[gv.CriticleSec.k10 + 65],
                       gv.Results.rVdwUnfTenth[gv.CriticleSec.n10 + 65],
                       gv.CriticleSec.fk10 - gv.CriticleSec.ds8);
                // The earth-horizontal output reads rVspUnfTenth.
                gv.Results.rVehSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVspUnfTenth[gv.CriticleSec.k10 + 65],
                       gv.Results.rVspUnfTenth[gv.CriticleSec.n10 + 65],
                       gv.CriticleSec.fk10 - gv.CriticleSec.ds8);
                // The water output reads rVwpUnfTenth.
                gv.Results.rVwaSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVwpUnfTenth[gv.CriticleSec.k10 + 65],
                       gv.Results.rVwpUnfTenth[gv.CriticleSec.n10 + 65],
                       gv.CriticleSec.fk10 - gv.CriticleSec.ds8);

                // Bottom Slab Left Outter Shear Forces Vneg
                gv.Results.rVdcSumUnfLFD[fRneg] = gv.Results.rVdlUnfTenth[71];
                // The unfactored middle entry is 71. That is the same number as the LFD offset for
                // this group but not the same position, since the LFD middle entry is 77.
                gv.Results.rVevSumUnfLFD[fRneg] = gv.Results.rVevUnfTenth[71];
                gv.Results.rVdwSumUnfLFD[fRneg] = gv.Results.rVdwUnfTenth[71];
                gv.Results.rVehSumUnfLFD[fRneg] = gv.Results.rVspUnfTenth[71];
                gv.Results.rVwaSumUnfLFD[fRneg] = gv.Results.rVwpUnfTenth[71];

                // Bottom Slab Right Outter Shear Forces Vpos
                gv.Results.rVdcSumUnfLFD[fLpos] =
                    Interpolate(gv.Results.rVdlUnfTenth[gv.CriticleSec.k8 + 65],
                       gv.Results.rVdlUnfTenth[gv.CriticleSec.n8 + 65],
                       gv.CriticleSec.fn8 - gv.CriticleSec.ds8);
                // fLpos unfactored values use k8 + 65, n8 + 65 and fn8 - ds8.
                gv.Results.rVevSumUnfLFD[fLpos] =
                    Interpolate(gv.Results.rVevUnfTenth[gv.CriticleSec.k8 + 65],
                       gv.Results.rVevUnfTenth[gv.CriticleSec.n8 + 65],
                       gv.CriticleSec.fn8 - gv.CriticleSec.ds8);
                gv.Results.rVdwSumUnfLFD[fLpos] =
                    Interpolate(gv.Results.rVdwUnfTenth[gv.CriticleSec.k8 + 65],
                       gv.Results.rVdwUnfTenth[gv.CriticleSec.n8 + 65],
                       gv.CriticleSec.fn8 - gv.CriticleSec.ds8);
                // The earth-horizontal fLpos value reads rVspUnfTenth.
                gv.Results.rVehSumUnfLFD[fLpos] =
                    Interpolate(gv.Results.rVspUnfTenth[gv.CriticleSec.k8 + 65],
                       gv.Results.rVspUnfTenth[gv.CriticleSec.n8 + 65],
                       gv.CriticleSec.fn8 - gv.CriticleSec.ds8);
                // The water fLpos value reads rVwpUnfTenth.
                gv.Results.rVwaSumUnfLFD[fLpos] =
                    Interpolate(gv.Results.rVwpUnfTenth[gv.CriticleSec.k8 + 65],
                       gv.Results.rVwpUnfTenth[gv.CriticleSec.n8 + 65],
                       gv.CriticleSec.fn8 - gv.CriticleSec.ds8);

                // Fill L/2 earth pressure and surchage loadings
                gv.Results.rVlsSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVlsUnfTenth[gv.CriticleSec.k10 + 65],
                       gv.Results.rVlsUnfTenth[gv.CriticleSec.n10 + 65],
                       gv.CriticleSec.fk10 - gv.CriticleSec.ds8);

                // Bottom Slab Left Outter Shear Forces Vneg
                gv.Results.rVlsSumUnfLFD[fRneg] = gv.Results.rVlsUnfTenth[71];

                // Bottom Slab Right Outter Shear Forces Vpos
                gv.Results.rVlsSumUnfLFD[fLpos] =
                    Interpolate(gv.Results.rVlsUnfTenth[gv.CriticleSec.k8 + 65],
                       gv.Results.rVlsUnfTenth[gv.CriticleSec.n8 + 65],
                       gv.CriticleSec.fn8 - gv.CriticleSec.ds8);

                // rVaw follows rVls for group 7: k10/n10 at fLneg, entry 71 at fRneg, and k8/n8 at
                // fLpos.
                gv.Results.rVawSumUnfLFD[fLneg] =
                    Interpolate(gv.Results.rVawUnfTenth[gv.CriticleSec.k10 + 65],
                                 gv.Results.rVawUnfTenth[gv.CriticleSec.n10 + 65],
                                 gv.CriticleSec.fk10 - gv.CriticleSec.ds8);
                // The rVaw middle is entry 71.
                gv.Results.rVawSumUnfLFD[fRneg] = gv.Results.rVawUnfTenth[71];
                // rVaw at fLpos uses k8 + 65, n8 + 65 and fn8 - ds8.
                gv.Results.rVawSumUnfLFD[fLpos] = Interpolate(gv.Results.rVawUnfTenth[gv.CriticleSec.k8 + 65],
                                 gv.Results.rVawUnfTenth[gv.CriticleSec.n8 + 65],
                                 gv.CriticleSec.fn8 - gv.CriticleSec.ds8);

                // Live load reads at the factored +71 offset, with the pos array at the left end.
                gv.Results.rVllSumUnfLFD[fLneg] = Interpolate(gv.Results.rVllposUnfTenth[gv.CriticleSec.k10 + 71],
                                gv.Results.rVllposUnfTenth[gv.CriticleSec.n10 + 71],
                                gv.CriticleSec.fk10 - gv.CriticleSec.ds8);
                // The pos live-load entry 77 fills the single middle slot.
                gv.Results.rVllSumUnfLFD[fRneg] = gv.Results.rVllposUnfTenth[77];
                // The neg live-load array at k8 + 71 and n8 + 71 fills fLpos. This is the last
                // write of the method.
                gv.Results.rVllSumUnfLFD[fLpos] = Interpolate(gv.Results.rVllnegUnfTenth[gv.CriticleSec.k8 + 71],
                                gv.Results.rVllnegUnfTenth[gv.CriticleSec.n8 + 71],
                                gv.CriticleSec.fn8 - gv.CriticleSec.ds8);
            }
        }
    }
}

/*
 * Fills three result arrays on gv.Results (rVdesignSLD, rVnonllSumUnfSLD and rVllSumUnfSLD) with
 * shears for a set of numbered sections, each with three or four positions, read from per-point
 * tables that must already hold values. The slot for each value comes from
 * IndexIntoCriticalSectionArray(section, position). End positions are linearly interpolated
 * between two table entries using counts and fractions from gv.CriticleSec, while middle positions
 * read one entry directly. The positive/negative SLD tables and the live-load tables advance 12
 * entries per section, while the six component tables advance 11. Sections 1 to 4 are always
 * filled, and sections 5 to 7 only when nCells is at least 3.
 */
using System;
namespace SolmeVan
{
    /// <summary>
    /// CCulvertAnalysis.cs
    /// </summary>
    public partial class CCulvertAnalysis
    {        
        /// <summary>
        /// Uses nCells only to decide whether sections 5 to 7 are filled, and returns nothing. It
        /// reads gv.CriticleSec and the tables in gv.Results and overwrites the matching slots of
        /// the three result arrays. Every computed index must fall inside its table. In section 1,
        /// a count of zero gives index -1, and an oversized count runs past the end; either throws
        /// IndexOutOfRangeException partway through. Slots assigned before the throw keep their new
        /// values, and later slots keep whatever they held before.
        /// </summary>
        private void ComputeSLDShears(int nCells)
        {
            // index, i, j and h hold the result-array slots for positions 1 to 4 of the section
            // being filled. They are reassigned at the start of each section. h is only reassigned
            // in sections 1 and 4, the two that have a fourth position.
            int i;
            int j; 
            int index;
            
            // k and l turn the 1-based counts k1 and k2 into zero-based table indices for section
            // 1. Later sections add their own offsets inline instead, so these two locals apply to
            // section 1 only.
            int k = gv.CriticleSec.k1 - 1;
            int l = gv.CriticleSec.k2 - 1;

            // In section 1, position 1 is interpolated from the k2/n2 pair. Positions 2 and 3 read
            // entry 5 directly. Position 4 is interpolated from the k1/n1 pair.
            index = IndexIntoCriticalSectionArray(1, 1);
            i = IndexIntoCriticalSectionArray(1, 2);
            j = IndexIntoCriticalSectionArray(1, 3);
            // Each interpolated slot below computes (t[n] - t[k]) * (f - ds) + t[k] for one table
            // t, moving from entry k toward entry n by the fraction f - ds. Example: t[k]=20,
            // t[n]=10, f=0.4 and ds=0.1 give (10 - 20) * 0.3 + 20 = 17. A fraction of 0 returns
            // t[k] and 1 returns t[n]. Nothing clamps the fraction, so values outside 0 to 1
            // extrapolate past the two entries.
            int h = IndexIntoCriticalSectionArray(1, 4);

            // section 1

            gv.Results.rVdesignSLD[index] = (gv.Results.rVposSLDTenth[(gv.CriticleSec.n2 - 1)] - gv.Results.rVposSLDTenth[(gv.CriticleSec.k2 - 1)]) * (gv.CriticleSec.fk2 - gv.CriticleSec.ds2) + gv.Results.rVposSLDTenth[(gv.CriticleSec.k2 - 1)];
            // Position 2 reads the positive table and position 3 the negative table at the same
            // entry, without interpolation, so the two slots can differ in both sign and size.
            gv.Results.rVdesignSLD[i] = gv.Results.rVposSLDTenth[5];
            gv.Results.rVdesignSLD[j] = gv.Results.rVnegSLDTenth[5];
            // Position 4 uses a single table for the whole interpolation, chosen by comparing
            // magnitudes at entry 10. The positive table wins only when its absolute value there
            // is strictly larger, so a tie selects the negative table. Example: pos[10]=-8 and
            // neg[10]=5 gives 8 > 5, so the positive table is used even though its value at entry
            // 10 is negative.
            if ((System.Math.Abs(gv.Results.rVposSLDTenth[10]) > System.Math.Abs(gv.Results.rVnegSLDTenth[10])))
                gv.Results.rVdesignSLD[h] = (gv.Results.rVposSLDTenth[(gv.CriticleSec.n1 - 1)] - gv.Results.rVposSLDTenth[(k)]) * (gv.CriticleSec.fn1 - gv.CriticleSec.ds1) + gv.Results.rVposSLDTenth[(k)];
            else
                gv.Results.rVdesignSLD[h] = (gv.Results.rVnegSLDTenth[(gv.CriticleSec.n1 - 1)] - gv.Results.rVnegSLDTenth[(k)]) * (gv.CriticleSec.fn1 - gv.CriticleSec.ds1) + gv.Results.rVnegSLDTenth[(k)];

            // Adds six component tables, each interpolated with the same k2/n2 pair and fraction
            // fk2 - ds2 as position 1 of the design array. Because the interpolation is linear
            // with a shared fraction, the result equals interpolating the sum of the six tables. l
            // is the same zero-based index as k2 - 1 above.
            gv.Results.rVnonllSumUnfSLD[index] = (gv.Results.rVdlUnfTenth[(gv.CriticleSec.n2 - 1)] - gv.Results.rVdlUnfTenth[(l)]) * (gv.CriticleSec.fk2 - gv.CriticleSec.ds2) + gv.Results.rVdlUnfTenth[(l)] +
                (gv.Results.rVevUnfTenth[(gv.CriticleSec.n2 - 1)] - gv.Results.rVevUnfTenth[(l)]) * (gv.CriticleSec.fk2 - gv.CriticleSec.ds2) + gv.Results.rVevUnfTenth[(l)] +
                (gv.Results.rVdwUnfTenth[(gv.CriticleSec.n2 - 1)] - gv.Results.rVdwUnfTenth[(l)]) * (gv.CriticleSec.fk2 - gv.CriticleSec.ds2) + gv.Results.rVdwUnfTenth[(l)] +
                (gv.Results.rVspUnfTenth[(gv.CriticleSec.n2 - 1)] - gv.Results.rVspUnfTenth[(l)]) * (gv.CriticleSec.fk2 - gv.CriticleSec.ds2) + gv.Results.rVspUnfTenth[(l)] +
                (gv.Results.rVlsUnfTenth[(gv.CriticleSec.n2 - 1)] - gv.Results.rVlsUnfTenth[(l)]) * (gv.CriticleSec.fk2 - gv.CriticleSec.ds2) + gv.Results.rVlsUnfTenth[(l)] +
                (gv.Results.rVwpUnfTenth[(gv.CriticleSec.n2 - 1)] - gv.Results.rVwpUnfTenth[(l)]) * (gv.CriticleSec.fk2 - gv.CriticleSec.ds2) + gv.Results.rVwpUnfTenth[(l)];
            // Position 2 adds the six component tables at entry 5 directly. The component tables
            // have a single version each, with no positive/negative split.
            gv.Results.rVnonllSumUnfSLD[i] = gv.Results.rVdlUnfTenth[5] +
                gv.Results.rVevUnfTenth[5] +
                gv.Results.rVdwUnfTenth[5] +
                gv.Results.rVspUnfTenth[5] +
                gv.Results.rVlsUnfTenth[5] +
                gv.Results.rVwpUnfTenth[5];
            // Position 3 copies position 2 instead of reading other tables, so the assignment
            // above must run first. Otherwise this slot receives the previous contents of slot i.
            gv.Results.rVnonllSumUnfSLD[j] = gv.Results.rVnonllSumUnfSLD[i];

            // Position 4 always interpolates the six components with the k1/n1 pair and fraction
            // fn1 - ds1. Unlike the design and live-load arrays, no magnitude comparison at entry
            // 10 decides anything here.
            gv.Results.rVnonllSumUnfSLD[h] = (gv.Results.rVdlUnfTenth[(gv.CriticleSec.n1 - 1)] - gv.Results.rVdlUnfTenth[(k)]) * (gv.CriticleSec.fn1 - gv.CriticleSec.ds1) + gv.Results.rVdlUnfTenth[(k)] +
                (gv.Results.rVevUnfTenth[(gv.CriticleSec.n1 - 1)] - gv.Results.rVevUnfTenth[(k)]) * (gv.CriticleSec.fn1 - gv.CriticleSec.ds1) + gv.Results.rVevUnfTenth[(k)] +
                (gv.Results.rVdwUnfTenth[(gv.CriticleSec.n1 - 1)] - gv.Results.rVdwUnfTenth[(k)]) * (gv.CriticleSec.fn1 - gv.CriticleSec.ds1) + gv.Results.rVdwUnfTenth[(k)] +
                (gv.Results.rVspUnfTenth[(gv.CriticleSec.n1 - 1)] - gv.Results.rVspUnfTenth[(k)]) * (gv.CriticleSec.fn1 - gv.CriticleSec.ds1) + gv.Results.rVspUnfTenth[(k)] +
                (gv.Results.rVlsUnfTenth[(gv.CriticleSec.n1 - 1)] - gv.Results.rVlsUnfTenth[(k)]) * (gv.CriticleSec.fn1 - gv.CriticleSec.ds1) + gv.Results.rVlsUnfTenth[(k)] +
                (gv.Results.rVwpUnfTenth[(gv.CriticleSec.n1 - 1)] - gv.Results.rVwpUnfTenth[(k)]) * (gv.CriticleSec.fn1 - gv.CriticleSec.ds1) + gv.Results.rVwpUnfTenth[(k)];

            // The live-load array follows the design array's pattern using rVllposUnfTenth and
            // rVllnegUnfTenth. These tables share the 12-entry section spacing of the SLD tables,
            // not the 11-entry spacing of the component tables.
            gv.Results.rVllSumUnfSLD[index] = (gv.Results.rVllposUnfTenth[(gv.CriticleSec.n2 - 1)] - gv.Results.rVllposUnfTenth[(l)]) * (gv.CriticleSec.fk2 - gv.CriticleSec.ds2) + gv.Results.rVllposUnfTenth[(l)];
            // Position 2 takes the positive and position 3 the negative live-load table at entry
            // 5, matching the design array's positions 2 and 3.
            gv.Results.rVllSumUnfSLD[i] = gv.Results.rVllposUnfTenth[5];
            gv.Results.rVllSumUnfSLD[j] = gv.Results.rVllnegUnfTenth[5];

            // This makes the same strict-magnitude choice as for the design array, but decides it
            // separately from the live-load tables at entry 10. The design and live-load slots for
            // position 4 can therefore interpolate tables of opposite sign.
            if ((System.Math.Abs(gv.Results.rVllposUnfTenth[10]) > System.Math.Abs(gv.Results.rVllnegUnfTenth[10])))
                gv.Results.rVllSumUnfSLD[h] = (gv.Results.rVllposUnfTenth[(gv.CriticleSec.n1 - 1)] - gv.Results.rVllposUnfTenth[(k)]) * (gv.CriticleSec.fn1 - gv.CriticleSec.ds1) + gv.Results.rVllposUnfTenth[(k)];
            else
                gv.Results.rVllSumUnfSLD[h] = (gv.Results.rVllnegUnfTenth[(gv.CriticleSec.n1 - 1)] - gv.Results.rVllnegUnfTenth[(k)]) * (gv.CriticleSec.fn1 - gv.CriticleSec.ds1) + gv.Results.rVllnegUnfTenth[(k)];

            // section 2

            index = IndexIntoCriticalSectionArray(2, 1);
            // Section 2 has three positions. h is not reassigned, so it still holds section 1's
            // fourth slot, and nothing in this section writes to it.
            i = IndexIntoCriticalSectionArray(2, 2);
            j = IndexIntoCriticalSectionArray(2, 3);

            // SLD and live-load tables use count + 11 here, which is 12 entries past section 1's
            // count - 1. The component tables below use count + 10, which is 11 entries past.
            // Example: k3=2 reads SLD entry 13 but component entry 12.
            gv.Results.rVdesignSLD[index] = (gv.Results.rVposSLDTenth[(gv.CriticleSec.n3 + 11)] - gv.Results.rVposSLDTenth[(gv.CriticleSec.k3 + 11)]) * (gv.CriticleSec.fk3 - gv.CriticleSec.ds3) + gv.Results.rVposSLDTenth[(gv.CriticleSec.k3 + 11)];
            // Entry 17 is section 1's entry 5 shifted by the 12-entry spacing, and only the
            // positive table is read for position 2.
            gv.Results.rVdesignSLD[i] = gv.Results.rVposSLDTenth[17];
            // Position 3 is interpolated here rather than read directly. It uses the negative
            // table with the k4/n4 pair and fraction fn4 - ds4, with no magnitude check.
            gv.Results.rVdesignSLD[j] = (gv.Results.rVnegSLDTenth[(gv.CriticleSec.n4 + 11)] - gv.Results.rVnegSLDTenth[(gv.CriticleSec.k4 + 11)]) * (gv.CriticleSec.fn4 - gv.CriticleSec.ds4) + gv.Results.rVnegSLDTenth[(gv.CriticleSec.k4 + 11)];

            // The six component tables are interpolated at offset +10 with k3/n3 and fk3 - ds3,
            // the same pair and fraction as position 1 of the design array.
            gv.Results.rVnonllSumUnfSLD[index] = (gv.Results.rVdlUnfTenth[(gv.CriticleSec.n3 + 10)] - gv.Results.rVdlUnfTenth[(gv.CriticleSec.k3 + 10)]) * (gv.CriticleSec.fk3 - gv.CriticleSec.ds3) + gv.Results.rVdlUnfTenth[(gv.CriticleSec.k3 + 10)] +
                (gv.Results.rVevUnfTenth[(gv.CriticleSec.n3 + 10)] - gv.Results.rVevUnfTenth[(gv.CriticleSec.k3 + 10)]) * (gv.CriticleSec.fk3 - gv.CriticleSec.ds3) + gv.Results.rVevUnfTenth[(gv.CriticleSec.k3 + 10)] +
                (gv.Results.rVdwUnfTenth[(gv.CriticleSec.n3 + 10)] - gv.Results.rVdwUnfTenth[(gv.CriticleSec.k3 + 10)]) * (gv.CriticleSec.fk3 - gv.CriticleSec.ds3) + gv.Results.rVdwUnfTenth[(gv.CriticleSec.k3 + 10)] +
                (gv.Results.rVspUnfTenth[(gv.CriticleSec.n3 + 10)] - gv.Results.rVspUnfTenth[(gv.CriticleSec.k3 + 10)]) * (gv.CriticleSec.fk3 - gv.CriticleSec.ds3) + gv.Results.rVspUnfTenth[(gv.CriticleSec.k3 + 10)] +
                (gv.Results.rVlsUnfTenth[(gv.CriticleSec.n3 + 10)] - gv.Results.rVlsUnfTenth[(gv.CriticleSec.k3 + 10)]) * (gv.CriticleSec.fk3 - gv.CriticleSec.ds3) + gv.Results.rVlsUnfTenth[(gv.CriticleSec.k3 + 10)] +
                (gv.Results.rVwpUnfTenth[(gv.CriticleSec.n3 + 10)] - gv.Results.rVwpUnfTenth[(gv.CriticleSec.k3 + 10)]) * (gv.CriticleSec.fk3 - gv.CriticleSec.ds3) + gv.Results.rVwpUnfTenth[(gv.CriticleSec.k3 + 10)];
            // Entry 16 is entry 5 shifted by the 11-entry component spacing, not 17 as in the SLD
            // tables.
            gv.Results.rVnonllSumUnfSLD[i] = gv.Results.rVdlUnfTenth[16] +
                gv.Results.rVevUnfTenth[16] +
                gv.Results.rVdwUnfTenth[16] +
                gv.Results.rVspUnfTenth[16] +
                gv.Results.rVlsUnfTenth[16] +
                gv.Results.rVwpUnfTenth[16];
            // Position 3 is interpolated here rather than copied from position 2. It uses the
            // k4/n4 pair and fn4 - ds4 fraction of the design array's position 3, at the component
            // offset +10.
            gv.Results.rVnonllSumUnfSLD[j] = (gv.Results.rVdlUnfTenth[(gv.CriticleSec.n4 + 10)] - gv.Results.rVdlUnfTenth[(gv.CriticleSec.k4 + 10)]) * (gv.CriticleSec.fn4 - gv.CriticleSec.ds4) + gv.Results.rVdlUnfTenth[(gv.CriticleSec.k4 + 10)] +
                (gv.Results.rVevUnfTenth[(gv.CriticleSec.n4 + 10)] - gv.Results.rVevUnfTenth[(gv.CriticleSec.k4 + 10)]) * (gv.CriticleSec.fn4 - gv.CriticleSec.ds4) + gv.Results.rVevUnfTenth[(gv.CriticleSec.k4 + 10)] +
                (gv.Results.rVdwUnfTenth[(gv.CriticleSec.n4 + 10)] - gv.Results.rVdwUnfTenth[(gv.CriticleSec.k4 + 10)]) * (gv.CriticleSec.fn4 - gv.CriticleSec.ds4) + gv.Results.rVdwUnfTenth[(gv.CriticleSec.k4 + 10)] +
                (gv.Results.rVspUnfTenth[(gv.CriticleSec.n4 + 10)] - gv.Results.rVspUnfTenth[(gv.CriticleSec.k4 + 10)]) * (gv.CriticleSec.fn4 - gv.CriticleSec.ds4) + gv.Results.rVspUnfTenth[(gv.CriticleSec.k4 + 10)] +
                (gv.Results.rVlsUnfTenth[(gv.CriticleSec.n4 + 10)] - gv.Results.rVlsUnfTenth[(gv.CriticleSec.k4 + 10)]) * (gv.CriticleSec.fn4 - gv.CriticleSec.ds4) + gv.Results.rVlsUnfTenth[(gv.CriticleSec.k4 + 10)] +
                (gv.Results.rVwpUnfTenth[(gv.CriticleSec.n4 + 10)] - gv.Results.rVwpUnfTenth[(gv.CriticleSec.k4 + 10)]) * (gv.CriticleSec.fn4 - gv.CriticleSec.ds4) + gv.Results.rVwpUnfTenth[(gv.CriticleSec.k4 + 10)];

            // The live-load slots mirror the design slots. Position 1 uses the positive table with
            // k3/n3, position 2 uses entry 17, and position 3 uses the negative table with k4/n4,
            // all at the 12-entry offsets.
            gv.Results.rVllSumUnfSLD[index] = (gv.Results.rVllposUnfTenth[(gv.CriticleSec.n3 + 11)] - gv.Results.rVllposUnfTenth[(gv.CriticleSec.k3 + 11)]) * (gv.CriticleSec.fk3 - gv.CriticleSec.ds3) + gv.Results.rVllposUnfTenth[(gv.CriticleSec.k3 + 11)];
            gv.Results.rVllSumUnfSLD[i] = gv.Results.rVllposUnfTenth[17];
            gv.Results.rVllSumUnfSLD[j] = (gv.Results.rVllnegUnfTenth[(gv.CriticleSec.n4 + 11)] - gv.Results.rVllnegUnfTenth[(gv.CriticleSec.k4 + 11)]) * (gv.CriticleSec.fn4 - gv.CriticleSec.ds4) + gv.Results.rVllnegUnfTenth[(gv.CriticleSec.k4 + 11)];

            // section 3

            index = IndexIntoCriticalSectionArray(3, 1);
            // Section 3 assigns its pairs opposite to their numbering. Position 1 uses k6/n6 with
            // fk6 - ds6, and position 3 uses k5/n5 with fn5 - ds5.
            i = IndexIntoCriticalSectionArray(3, 2);
            j = IndexIntoCriticalSectionArray(3, 3);

            // Offset +23 is section 2's +11 plus the 12-entry spacing.
            gv.Results.rVdesignSLD[index] = (gv.Results.rVposSLDTenth[(gv.CriticleSec.n6 + 23)] - gv.Results.rVposSLDTenth[(gv.CriticleSec.k6 + 23)]) * (gv.CriticleSec.fk6 - gv.CriticleSec.ds6) + gv.Results.rVposSLDTenth[(gv.CriticleSec.k6 + 23)];
            // Entry 29 = 17 + 12 and is read from the positive table only.
            gv.Results.rVdesignSLD[i] = gv.Results.rVposSLDTenth[29];
            // Position 3 interpolates the negative table at offset +23 with k5/n5, again without a
            // magnitude comparison.
            gv.Results.rVdesignSLD[j] = (gv.Results.rVnegSLDTenth[(gv.CriticleSec.n5 + 23)] - gv.Results.rVnegSLDTenth[(gv.CriticleSec.k5 + 23)]) * (gv.CriticleSec.fn5 - gv.CriticleSec.ds5) + gv.Results.rVnegSLDTenth[(gv.CriticleSec.k5 + 23)];

            // Component offset +21 is section 2's +10 plus the 11-entry spacing.
            gv.Results.rVnonllSumUnfSLD[index] = (gv.Results.rVdlUnfTenth[(gv.CriticleSec.n6 + 21)] - gv.Results.rVdlUnfTenth[(gv.CriticleSec.k6 + 21)]) * (gv.CriticleSec.fk6 - gv.CriticleSec.ds6) + gv.Results.rVdlUnfTenth[(gv.CriticleSec.k6 + 21)] +
                (gv.Results.rVevUnfTenth[(gv.CriticleSec.n6 + 21)] - gv.Results.rVevUnfTenth[(gv.CriticleSec.k6 + 21)]) * (gv.CriticleSec.fk6 - gv.CriticleSec.ds6) + gv.Results.rVevUnfTenth[(gv.CriticleSec.k6 + 21)] +
                (gv.Results.rVdwUnfTenth[(gv.CriticleSec.n6 + 21)] - gv.Results.rVdwUnfTenth[(gv.CriticleSec.k6 + 21)]) * (gv.CriticleSec.fk6 - gv.CriticleSec.ds6) + gv.Results.rVdwUnfTenth[(gv.CriticleSec.k6 + 21)] +
                (gv.Results.rVspUnfTenth[(gv.CriticleSec.n6 + 21)] - gv.Results.rVspUnfTenth[(gv.CriticleSec.k6 + 21)]) * (gv.CriticleSec.fk6 - gv.CriticleSec.ds6) + gv.Results.rVspUnfTenth[(gv.CriticleSec.k6 + 21)] +
                (gv.Results.rVlsUnfTenth[(gv.CriticleSec.n6 + 21)] - gv.Results.rVlsUnfTenth[(gv.CriticleSec.k6 + 21)]) * (gv.CriticleSec.fk6 - gv.CriticleSec.ds6) + gv.Results.rVlsUnfTenth[(gv.CriticleSec.k6 + 21)] +
                (gv.Results.rVwpUnfTenth[(gv.CriticleSec.n6 + 21)] - gv.Results.rVwpUnfTenth[(gv.CriticleSec.k6 + 21)]) * (gv.CriticleSec.fk6 - gv.CriticleSec.ds6) + gv.Results.rVwpUnfTenth[(gv.CriticleSec.k6 + 21)];
            // Entry 27 = 16 + 11 in the component layout.
            gv.Results.rVnonllSumUnfSLD[i] = gv.Results.rVdlUnfTenth[27] +
                gv.Results.rVevUnfTenth[27] +
                gv.Results.rVdwUnfTenth[27] +
                gv.Results.rVspUnfTenth[27] +
                gv.Results.rVlsUnfTenth[27] +
                gv.Results.rVwpUnfTenth[27];
            // Position 3 uses the k5/n5 pair and fn5 - ds5 fraction at component offset +21,
            // matching the design array's position 3.
            gv.Results.rVnonllSumUnfSLD[j] = (gv.Results.rVdlUnfTenth[(gv.CriticleSec.n5 + 21)] - gv.Results.rVdlUnfTenth[(gv.CriticleSec.k5 + 21)]) * (gv.CriticleSec.fn5 - gv.CriticleSec.ds5) + gv.Results.rVdlUnfTenth[(gv.CriticleSec.k5 + 21)] +
                (gv.Results.rVevUnfTenth[(gv.CriticleSec.n5 + 21)] - gv.Results.rVevUnfTenth[(gv.CriticleSec.k5 + 21)]) * (gv.CriticleSec.fn5 - gv.CriticleSec.ds5) + gv.Results.rVevUnfTenth[(gv.CriticleSec.k5 + 21)] +
                (gv.Results.rVdwUnfTenth[(gv.CriticleSec.n5 + 21)] - gv.Results.rVdwUnfTenth[(gv.CriticleSec.k5 + 21)]) * (gv.CriticleSec.fn5 - gv.CriticleSec.ds5) + gv.Results.rVdwUnfTenth[(gv.CriticleSec.k5 + 21)] +
                (gv.Results.rVspUnfTenth[(gv.CriticleSec.n5 + 21)] - gv.Results.rVspUnfTenth[(gv.CriticleSec.k5 + 21)]) * (gv.CriticleSec.fn5 - gv.CriticleSec.ds5) + gv.Results.rVspUnfTenth[(gv.CriticleSec.k5 + 21)] +
                (gv.Results.rVlsUnfTenth[(gv.CriticleSec.n5 + 21)] - gv.Results.rVlsUnfTenth[(gv.CriticleSec.k5 + 21)]) * (gv.CriticleSec.fn5 - gv.CriticleSec.ds5) + gv.Results.rVlsUnfTenth[(gv.CriticleSec.k5 + 21)] +
                (gv.Results.rVwpUnfTenth[(gv.CriticleSec.n5 + 21)] - gv.Results.rVwpUnfTenth[(gv.CriticleSec.k5 + 21)]) * (gv.CriticleSec.fn5 - gv.CriticleSec.ds5) + gv.Results.rVwpUnfTenth[(gv.CriticleSec.k5 + 21)];

            // The live-load slots follow the design slots of this section at offset +23, with
            // entry 29 for position 2.
            gv.Results.rVllSumUnfSLD[index] = (gv.Results.rVllposUnfTenth[(gv.CriticleSec.n6 + 23)] - gv.Results.rVllposUnfTenth[(gv.CriticleSec.k6 + 23)]) * (gv.CriticleSec.fk6 - gv.CriticleSec.ds6) + gv.Results.rVllposUnfTenth[(gv.CriticleSec.k6 + 23)];
            gv.Results.rVllSumUnfSLD[i] = gv.Results.rVllposUnfTenth[29];
            gv.Results.rVllSumUnfSLD[j] = (gv.Results.rVllnegUnfTenth[(gv.CriticleSec.n5 + 23)] - gv.Results.rVllnegUnfTenth[(gv.CriticleSec.k5 + 23)]) * (gv.CriticleSec.fn5 - gv.CriticleSec.ds5) + gv.Results.rVllnegUnfTenth[(gv.CriticleSec.k5 + 23)];

            // section 4

            index = IndexIntoCriticalSectionArray(4, 1);
            // Section 4 again has four positions, so h is reassigned below and all four slots are
            // written.
            i = IndexIntoCriticalSectionArray(4, 2);
            j = IndexIntoCriticalSectionArray(4, 3);
            h = IndexIntoCriticalSectionArray(4, 4);

            // Offset +35 continues the 12-entry spacing (+23 + 12), and position 1 is interpolated
            // from the positive table with k7/n7 and fk7 - ds7.
            gv.Results.rVdesignSLD[index] = (gv.Results.rVposSLDTenth[(gv.CriticleSec.n7 + 35)] - gv.Results.rVposSLDTenth[(gv.CriticleSec.k7 + 35)]) * (gv.CriticleSec.fk7 - gv.CriticleSec.ds7) + gv.Results.rVposSLDTenth[(gv.CriticleSec.k7 + 35)];
            // Entry 41 = 29 + 12. As in section 1, positions 2 and 3 read the positive and
            // negative tables at this same entry.
            gv.Results.rVdesignSLD[i] = gv.Results.rVposSLDTenth[41];
            gv.Results.rVdesignSLD[j] = gv.Results.rVnegSLDTenth[41];
            // Position 4 always uses the negative table with k8/n8 and fn8 - ds8. Section 1's
            // magnitude comparison has no counterpart in this section.
            gv.Results.rVdesignSLD[h] = (gv.Results.rVnegSLDTenth[(gv.CriticleSec.n8 + 35)] - gv.Results.rVnegSLDTenth[(gv.CriticleSec.k8 + 35)]) * (gv.CriticleSec.fn8 - gv.CriticleSec.ds8) + gv.Results.rVnegSLDTenth[(gv.CriticleSec.k8 + 35)];

            // Component offset +32 = +21 + 11, interpolated with k7/n7 and fk7 - ds7.
            gv.Results.rVnonllSumUnfSLD[index] = (gv.Results.rVdlUnfTenth[(gv.CriticleSec.n7 + 32)] - gv.Results.rVdlUnfTenth[(gv.CriticleSec.k7 + 32)]) * (gv.CriticleSec.fk7 - gv.CriticleSec.ds7) + gv.Results.rVdlUnfTenth[(gv.CriticleSec.k7 + 32)] +
                (gv.Results.rVevUnfTenth[(gv.CriticleSec.n7 + 32)] - gv.Results.rVevUnfTenth[(gv.CriticleSec.k7 + 32)]) * (gv.CriticleSec.fk7 - gv.CriticleSec.ds7) + gv.Results.rVevUnfTenth[(gv.CriticleSec.k7 + 32)] +
                (gv.Results.rVdwUnfTenth[(gv.CriticleSec.n7 + 32)] - gv.Results.rVdwUnfTenth[(gv.CriticleSec.k7 + 32)]) * (gv.CriticleSec.fk7 - gv.CriticleSec.ds7) + gv.Results.rVdwUnfTenth[(gv.CriticleSec.k7 + 32)] +
                (gv.Results.rVspUnfTenth[(gv.CriticleSec.n7 + 32)] - gv.Results.rVspUnfTenth[(gv.CriticleSec.k7 + 32)]) * (gv.CriticleSec.fk7 - gv.CriticleSec.ds7) + gv.Results.rVspUnfTenth[(gv.CriticleSec.k7 + 32)] +
                (gv.Results.rVlsUnfTenth[(gv.CriticleSec.n7 + 32)] - gv.Results.rVlsUnfTenth[(gv.CriticleSec.k7 + 32)]) * (gv.CriticleSec.fk7 - gv.CriticleSec.ds7) + gv.Results.rVlsUnfTenth[(gv.CriticleSec.k7 + 32)] +
                (gv.Results.rVwpUnfTenth[(gv.CriticleSec.n7 + 32)] - gv.Results.rVwpUnfTenth[(gv.CriticleSec.k7 + 32)]) * (gv.CriticleSec.fk7 - gv.CriticleSec.ds7) + gv.Results.rVwpUnfTenth[(gv.CriticleSec.k7 + 32)];
            // Entry 38 = 27 + 11 in the component layout.
            gv.Results.rVnonllSumUnfSLD[i] = gv.Results.rVdlUnfTenth[38] +
                gv.Results.rVevUnfTenth[38] +
                gv.Results.rVdwUnfTenth[38] +
                gv.Results.rVspUnfTenth[38] +
                gv.Results.rVlsUnfTenth[38] +
                gv.Results.rVwpUnfTenth[38];
            // Position 3 copies position 2, as in section 1, so it has to stay after the
            // assignment above.
            gv.Results.rVnonllSumUnfSLD[j] = gv.Results.rVnonllSumUnfSLD[i];
            // Position 4 interpolates the six components with k8/n8 and fn8 - ds8 at offset +32.
            gv.Results.rVnonllSumUnfSLD[h] = (gv.Results.rVdlUnfTenth[(gv.CriticleSec.n8 + 32)] - gv.Results.rVdlUnfTenth[(gv.CriticleSec.k8 + 32)]) * (gv.CriticleSec.fn8 - gv.CriticleSec.ds8) + gv.Results.rVdlUnfTenth[(gv.CriticleSec.k8 + 32)] +
                (gv.Results.rVevUnfTenth[(gv.CriticleSec.n8 + 32)] - gv.Results.rVevUnfTenth[(gv.CriticleSec.k8 + 32)]) * (gv.CriticleSec.fn8 - gv.CriticleSec.ds8) + gv.Results.rVevUnfTenth[(gv.CriticleSec.k8 + 32)] +
                (gv.Results.rVdwUnfTenth[(gv.CriticleSec.n8 + 32)] - gv.Results.rVdwUnfTenth[(gv.CriticleSec.k8 + 32)]) * (gv.CriticleSec.fn8 - gv.CriticleSec.ds8) + gv.Results.rVdwUnfTenth[(gv.CriticleSec.k8 + 32)] +
                (gv.Results.rVspUnfTenth[(gv.CriticleSec.n8 + 32)] - gv.Results.rVspUnfTenth[(gv.CriticleSec.k8 + 32)]) * (gv.CriticleSec.fn8 - gv.CriticleSec.ds8) + gv.Results.rVspUnfTenth[(gv.CriticleSec.k8 + 32)] +
                (gv.Results.rVlsUnfTenth[(gv.CriticleSec.n8 + 32)] - gv.Results.rVlsUnfTenth[(gv.CriticleSec.k8 + 32)]) * (gv.CriticleSec.fn8 - gv.CriticleSec.ds8) + gv.Results.rVlsUnfTenth[(gv.CriticleSec.k8 + 32)] +
                (gv.Results.rVwpUnfTenth[(gv.CriticleSec.n8 + 32)] - gv.Results.rVwpUnfTenth[(gv.CriticleSec.k8 + 32)]) * (gv.CriticleSec.fn8 - gv.CriticleSec.ds8) + gv.Results.rVwpUnfTenth[(gv.CriticleSec.k8 + 32)];

            // Position 1 of the live-load array uses the positive table with k7/n7 at offset +35.
            gv.Results.rVllSumUnfSLD[index] = (gv.Results.rVllposUnfTenth[(gv.CriticleSec.n7 + 35)] - gv.Results.rVllposUnfTenth[(gv.CriticleSec.k7 + 35)]) * (gv.CriticleSec.fk7 - gv.CriticleSec.ds7) + gv.Results.rVllposUnfTenth[(gv.CriticleSec.k7 + 35)];
            // Positions 2 and 3 read the positive and negative live-load tables at entry 41.
            gv.Results.rVllSumUnfSLD[i] = gv.Results.rVllposUnfTenth[41];
            gv.Results.rVllSumUnfSLD[j] = gv.Results.rVllnegUnfTenth[41];
            // Position 4 uses the negative live-load table with k8/n8, with no magnitude check,
            // matching the design array's position 4 in this section.
            gv.Results.rVllSumUnfSLD[h] = (gv.Results.rVllnegUnfTenth[(gv.CriticleSec.n8 + 35)] - gv.Results.rVllnegUnfTenth[(gv.CriticleSec.k8 + 35)]) * (gv.CriticleSec.fn8 - gv.CriticleSec.ds8) + gv.Results.rVllnegUnfTenth[(gv.CriticleSec.k8 + 35)];

            // Sections 5 to 7 are filled only when nCells is 3 or more. For smaller values their
            // slots in all three arrays keep their previous contents, and no table entry past
            // section 4's range is read.
            if (nCells >= 3)
            {
                // section 5

                index = IndexIntoCriticalSectionArray(5, 1);
                // Section 5 continues with offset +47 for the SLD and live-load tables and +43 for
                // the component tables.
                i = IndexIntoCriticalSectionArray(5, 2);
                j = IndexIntoCriticalSectionArray(5, 3);

                // Position 1 interpolates with k9/n9 but subtracts ds4 from fk9. Position 3 reuses
                // section 2's k4/n4 pair and fn4 - ds4 fraction. Changing any of k4, n4, fn4 or
                // ds4 therefore moves results in both section 2 and section 5.
                gv.Results.rVdesignSLD[index] = (gv.Results.rVposSLDTenth[(gv.CriticleSec.n9 + 47)] - gv.Results.rVposSLDTenth[(gv.CriticleSec.k9 + 47)]) * (gv.CriticleSec.fk9 - gv.CriticleSec.ds4) + gv.Results.rVposSLDTenth[(gv.CriticleSec.k9 + 47)];
                // Entry 53 = 41 + 12.
                gv.Results.rVdesignSLD[i] = gv.Results.rVposSLDTenth[53];
                // Position 3 interpolates the negative table at offset +47 with the k4/n4 pair
                // shared with section 2.
                gv.Results.rVdesignSLD[j] = (gv.Results.rVnegSLDTenth[(gv.CriticleSec.n4 + 47)] - gv.Results.rVnegSLDTenth[(gv.CriticleSec.k4 + 47)]) * (gv.CriticleSec.fn4 - gv.CriticleSec.ds4) + gv.Results.rVnegSLDTenth[(gv.CriticleSec.k4 + 47)];

                // Component offset +43 = +32 + 11, using the same fk9 - ds4 fraction as the design
                // slot.
                gv.Results.rVnonllSumUnfSLD[index] = (gv.Results.rVdlUnfTenth[(gv.CriticleSec.n9 + 43)] - gv.Results.rVdlUnfTenth[(gv.CriticleSec.k9 + 43)]) * (gv.CriticleSec.fk9 - gv.CriticleSec.ds4) + gv.Results.rVdlUnfTenth[(gv.CriticleSec.k9 + 43)] +
                    (gv.Results.rVevUnfTenth[(gv.CriticleSec.n9 + 43)] - gv.Results.rVevUnfTenth[(gv.CriticleSec.k9 + 43)]) * (gv.CriticleSec.fk9 - gv.CriticleSec.ds4) + gv.Results.rVevUnfTenth[(gv.CriticleSec.k9 + 43)] +
                    (gv.Results.rVdwUnfTenth[(gv.CriticleSec.n9 + 43)] - gv.Results.rVdwUnfTenth[(gv.CriticleSec.k9 + 43)]) * (gv.CriticleSec.fk9 - gv.CriticleSec.ds4) + gv.Results.rVdwUnfTenth[(gv.CriticleSec.k9 + 43)] +
                    (gv.Results.rVspUnfTenth[(gv.CriticleSec.n9 + 43)] - gv.Results.rVspUnfTenth[(gv.CriticleSec.k9 + 43)]) * (gv.CriticleSec.fk9 - gv.CriticleSec.ds4) + gv.Results.rVspUnfTenth[(gv.CriticleSec.k9 + 43)] +
                    (gv.Results.rVlsUnfTenth[(gv.CriticleSec.n9 + 43)] - gv.Results.rVlsUnfTenth[(gv.CriticleSec.k9 + 43)]) * (gv.CriticleSec.fk9 - gv.CriticleSec.ds4) + gv.Results.rVlsUnfTenth[(gv.CriticleSec.k9 + 43)] +
                    (gv.Results.rVwpUnfTenth[(gv.CriticleSec.n9 + 43)] - gv.Results.rVwpUnfTenth[(gv.CriticleSec.k9 + 43)]) * (gv.CriticleSec.fk9 - gv.CriticleSec.ds4) + gv.Results.rVwpUnfTenth[(gv.CriticleSec.k9 + 43)];
                // Entry 49 = 38 + 11 in the component layout.
                gv.Results.rVnonllSumUnfSLD[i] = gv.Results.rVdlUnfTenth[49] +
                    gv.Results.rVevUnfTenth[49] +
                    gv.Results.rVdwUnfTenth[49] +
                    gv.Results.rVspUnfTenth[49] +
                    gv.Results.rVlsUnfTenth[49] +
                    gv.Results.rVwpUnfTenth[49];
                // Position 3 uses k4/n4 and fn4 - ds4 at component offset +43.
                gv.Results.rVnonllSumUnfSLD[j] = (gv.Results.rVdlUnfTenth[(gv.CriticleSec.n4 + 43)] - gv.Results.rVdlUnfTenth[(gv.CriticleSec.k4 + 43)]) * (gv.CriticleSec.fn4 - gv.CriticleSec.ds4) + gv.Results.rVdlUnfTenth[(gv.CriticleSec.k4 + 43)] +
                    (gv.Results.rVevUnfTenth[(gv.CriticleSec.n4 + 43)] - gv.Results.rVevUnfTenth[(gv.CriticleSec.k4 + 43)]) * (gv.CriticleSec.fn4 - gv.CriticleSec.ds4) + gv.Results.rVevUnfTenth[(gv.CriticleSec.k4 + 43)] +
                    (gv.Results.rVdwUnfTenth[(gv.CriticleSec.n4 + 43)] - gv.Results.rVdwUnfTenth[(gv.CriticleSec.k4 + 43)]) * (gv.CriticleSec.fn4 - gv.CriticleSec.ds4) + gv.Results.rVdwUnfTenth[(gv.CriticleSec.k4 + 43)] +
                    (gv.Results.rVspUnfTenth[(gv.CriticleSec.n4 + 43)] - gv.Results.rVspUnfTenth[(gv.CriticleSec.k4 + 43)]) * (gv.CriticleSec.fn4 - gv.CriticleSec.ds4) + gv.Results.rVspUnfTenth[(gv.CriticleSec.k4 + 43)] +
                    (gv.Results.rVlsUnfTenth[(gv.CriticleSec.n4 + 43)] - gv.Results.rVlsUnfTenth[(gv.CriticleSec.k4 + 43)]) * (gv.CriticleSec.fn4 - gv.CriticleSec.ds4) + gv.Results.rVlsUnfTenth[(gv.CriticleSec.k4 + 43)] +
                    (gv.Results.rVwpUnfTenth[(gv.CriticleSec.n4 + 43)] - gv.Results.rVwpUnfTenth[(gv.CriticleSec.k4 + 43)]) * (gv.CriticleSec.fn4 - gv.CriticleSec.ds4) + gv.Results.rVwpUnfTenth[(gv.CriticleSec.k4 + 43)];

                // The live-load slots repeat the design pattern of this section: k9/n9 with fk9 -
                // ds4, then entry 53, then k4/n4 with fn4 - ds4.
                gv.Results.rVllSumUnfSLD[index] = (gv.Results.rVllposUnfTenth[(gv.CriticleSec.n9 + 47)] - gv.Results.rVllposUnfTenth[(gv.CriticleSec.k9 + 47)]) * (gv.CriticleSec.fk9 - gv.CriticleSec.ds4) + gv.Results.rVllposUnfTenth[(gv.CriticleSec.k9 + 47)];
                gv.Results.rVllSumUnfSLD[i] = gv.Results.rVllposUnfTenth[53];
                gv.Results.rVllSumUnfSLD[j] = (gv.Results.rVllnegUnfTenth[(gv.CriticleSec.n4 + 47)] - gv.Results.rVllnegUnfTenth[(gv.CriticleSec.k4 + 47)]) * (gv.CriticleSec.fn4 - gv.CriticleSec.ds4) + gv.Results.rVllnegUnfTenth[(gv.CriticleSec.k4 + 47)];

                // section 6

                index = IndexIntoCriticalSectionArray(6, 1);
                // Section 6 reuses section 3's pairs, k6/n6 with fk6 - ds6 for position 1 and
                // k5/n5 with fn5 - ds5 for position 3. They are shifted to offset +59 for the SLD
                // and live-load tables and +54 for the component tables.
                i = IndexIntoCriticalSectionArray(6, 2);
                j = IndexIntoCriticalSectionArray(6, 3);

                // Offset +59 = +47 + 12.
                gv.Results.rVdesignSLD[index] = (gv.Results.rVposSLDTenth[(gv.CriticleSec.n6 + 59)] - gv.Results.rVposSLDTenth[(gv.CriticleSec.k6 + 59)]) * (gv.CriticleSec.fk6 - gv.CriticleSec.ds6) + gv.Results.rVposSLDTenth[(gv.CriticleSec.k6 + 59)];
                // Entry 65 = 53 + 12.
                gv.Results.rVdesignSLD[i] = gv.Results.rVposSLDTenth[65];
                gv.Results.rVdesignSLD[j] = (gv.Results.rVnegSLDTenth[(gv.CriticleSec.n5 + 59)] - gv.Results.rVnegSLDTenth[(gv.CriticleSec.k5 + 59)]) * (gv.CriticleSec.fn5 - gv.CriticleSec.ds5) + gv.Results.rVnegSLDTenth[(gv.CriticleSec.k5 + 59)];

                // Component offset +54 = +43 + 11.
                gv.Results.rVnonllSumUnfSLD[index] = (gv.Results.rVdlUnfTenth[(gv.CriticleSec.n6 + 54)] - gv.Results.rVdlUnfTenth[(gv.CriticleSec.k6 + 54)]) * (gv.CriticleSec.fk6 - gv.CriticleSec.ds6) + gv.Results.rVdlUnfTenth[(gv.CriticleSec.k6 + 54)] +
                    (gv.Results.rVevUnfTenth[(gv.CriticleSec.n6 + 54)] - gv.Results.rVevUnfTenth[(gv.CriticleSec.k6 + 54)]) * (gv.CriticleSec.fk6 - gv.CriticleSec.ds6) + gv.Results.rVevUnfTenth[(gv.CriticleSec.k6 + 54)] +
                    (gv.Results.rVdwUnfTenth[(gv.CriticleSec.n6 + 54)] - gv.Results.rVdwUnfTenth[(gv.CriticleSec.k6 + 54)]) * (gv.CriticleSec.fk6 - gv.CriticleSec.ds6) + gv.Results.rVdwUnfTenth[(gv.CriticleSec.k6 + 54)] +
                    (gv.Results.rVspUnfTenth[(gv.CriticleSec.n6 + 54)] - gv.Results.rVspUnfTenth[(gv.CriticleSec.k6 + 54)]) * (gv.CriticleSec.fk6 - gv.CriticleSec.ds6) + gv.Results.rVspUnfTenth[(gv.CriticleSec.k6 + 54)] +
                    (gv.Results.rVlsUnfTenth[(gv.CriticleSec.n6 + 54)] - gv.Results.rVlsUnfTenth[(gv.CriticleSec.k6 + 54)]) * (gv.CriticleSec.fk6 - gv.CriticleSec.ds6) + gv.Results.rVlsUnfTenth[(gv.CriticleSec.k6 + 54)] +
                    (gv.Results.rVwpUnfTenth[(gv.CriticleSec.n6 + 54)] - gv.Results.rVwpUnfTenth[(gv.CriticleSec.k6 + 54)]) * (gv.CriticleSec.fk6 - gv.CriticleSec.ds6) + gv.Results.rVwpUnfTenth[(gv.CriticleSec.k6 + 54)];
                // Entry 60 = 49 + 11 in the component layout.
                gv.Results.rVnonllSumUnfSLD[i] = gv.Results.rVdlUnfTenth[60] +
                    gv.Results.rVevUnfTenth[60] +
                    gv.Results.rVdwUnfTenth[60] +
                    gv.Results.rVspUnfTenth[60] +
                    gv.Results.rVlsUnfTenth[60] +
                    gv.Results.rVwpUnfTenth[60];
                gv.Results.rVnonllSumUnfSLD[j] = (gv.Results.rVdlUnfTenth[(gv.CriticleSec.n5 + 54)] - gv.Results.rVdlUnfTenth[(gv.CriticleSec.k5 + 54)]) * (gv.CriticleSec.fn5 - gv.CriticleSec.ds5) + gv.Results.rVdlUnfTenth[(gv.CriticleSec.k5 + 54)] +
                    (gv.Results.rVevUnfTenth[(gv.CriticleSec.n5 + 54)] - gv.Results.rVevUnfTenth[(gv.CriticleSec.k5 + 54)]) * (gv.CriticleSec.fn5 - gv.CriticleSec.ds5) + gv.Results.rVevUnfTenth[(gv.CriticleSec.k5 + 54)] +
                    (gv.Results.rVdwUnfTenth[(gv.CriticleSec.n5 + 54)] - gv.Results.rVdwUnfTenth[(gv.CriticleSec.k5 + 54)]) * (gv.CriticleSec.fn5 - gv.CriticleSec.ds5) + gv.Results.rVdwUnfTenth[(gv.CriticleSec.k5 + 54)] +
                    (gv.Results.rVspUnfTenth[(gv.CriticleSec.n5 + 54)] - gv.Results.rVspUnfTenth[(gv.CriticleSec.k5 + 54)]) * (gv.CriticleSec.fn5 - gv.CriticleSec.ds5) + gv.Results.rVspUnfTenth[(gv.CriticleSec.k5 + 54)] +
                    (gv.Results.rVlsUnfTenth[(gv.CriticleSec.n5 + 54)] - gv.Results.rVlsUnfTenth[(gv.CriticleSec.k5 + 54)]) * (gv.CriticleSec.fn5 - gv.CriticleSec.ds5) + gv.Results.rVlsUnfTenth[(gv.CriticleSec.k5 + 54)] +
                    (gv.Results.rVwpUnfTenth[(gv.CriticleSec.n5 + 54)] - gv.Results.rVwpUnfTenth[(gv.CriticleSec.k5 + 54)]) * (gv.CriticleSec.fn5 - gv.CriticleSec.ds5) + gv.Results.rVwpUnfTenth[(gv.CriticleSec.k5 + 54)];

                // The live-load slots follow the design slots of this section at offset +59, with
                // entry 65 for position 2.
                gv.Results.rVllSumUnfSLD[index] = (gv.Results.rVllposUnfTenth[(gv.CriticleSec.n6 + 59)] - gv.Results.rVllposUnfTenth[(gv.CriticleSec.k6 + 59)]) * (gv.CriticleSec.fk6 - gv.CriticleSec.ds6) + gv.Results.rVllposUnfTenth[(gv.CriticleSec.k6 + 59)];
                gv.Results.rVllSumUnfSLD[i] = gv.Results.rVllposUnfTenth[65];
                gv.Results.rVllSumUnfSLD[j] = (gv.Results.rVllnegUnfTenth[(gv.CriticleSec.n5 + 59)] - gv.Results.rVllnegUnfTenth[(gv.CriticleSec.k5 + 59)]) * (gv.CriticleSec.fn5 - gv.CriticleSec.ds5) + gv.Results.rVllnegUnfTenth[(gv.CriticleSec.k5 + 59)];

                // section 7

                index = IndexIntoCriticalSectionArray(7, 1);
                // Section 7 takes position 1 from k10/n10 with fk10 - ds8. Position 3 uses section
                // 4's k8/n8 pair with fn8 - ds8. The offsets are +71 for the SLD and live-load
                // tables and +65 for the component tables.
                i = IndexIntoCriticalSectionArray(7, 2);
                j = IndexIntoCriticalSectionArray(7, 3);
                
                // Offset +71 = +59 + 12, and the fraction subtracts ds8, which section 4's
                // position 4 also uses.
                gv.Results.rVdesignSLD[index] = (gv.Results.rVposSLDTenth[(gv.CriticleSec.n10 + 71)] - gv.Results.rVposSLDTenth[(gv.CriticleSec.k10 + 71)]) * (gv.CriticleSec.fk10 - gv.CriticleSec.ds8) + gv.Results.rVposSLDTenth[(gv.CriticleSec.k10 + 71)];
                // Entry 77 = 65 + 12.
                gv.Results.rVdesignSLD[i] = gv.Results.rVposSLDTenth[77];
                // Position 3 interpolates the negative table with k8/n8 and fn8 - ds8 at offset
                // +71.
                gv.Results.rVdesignSLD[j] = (gv.Results.rVnegSLDTenth[(gv.CriticleSec.n8 + 71)] - gv.Results.rVnegSLDTenth[(gv.CriticleSec.k8 + 71)]) * (gv.CriticleSec.fn8 - gv.CriticleSec.ds8) + gv.Results.rVnegSLDTenth[(gv.CriticleSec.k8 + 71)];

                // Component offset +65 = +54 + 11, using the fk10 - ds8 fraction of the design
                // slot.
                gv.Results.rVnonllSumUnfSLD[index] = (gv.Results.rVdlUnfTenth[(gv.CriticleSec.n10 + 65)] - gv.Results.rVdlUnfTenth[(gv.CriticleSec.k10 + 65)]) * (gv.CriticleSec.fk10 - gv.CriticleSec.ds8) + gv.Results.rVdlUnfTenth[(gv.CriticleSec.k10 + 65)] +
                    (gv.Results.rVevUnfTenth[(gv.CriticleSec.n10 + 65)] - gv.Results.rVevUnfTenth[(gv.CriticleSec.k10 + 65)]) * (gv.CriticleSec.fk10 - gv.CriticleSec.ds8) + gv.Results.rVevUnfTenth[(gv.CriticleSec.k10 + 65)] +
                    (gv.Results.rVdwUnfTenth[(gv.CriticleSec.n10 + 65)] - gv.Results.rVdwUnfTenth[(gv.CriticleSec.k10 + 65)]) * (gv.CriticleSec.fk10 - gv.CriticleSec.ds8) + gv.Results.rVdwUnfTenth[(gv.CriticleSec.k10 + 65)] +
                    (gv.Results.rVspUnfTenth[(gv.CriticleSec.n10 + 65)] - gv.Results.rVspUnfTenth[(gv.CriticleSec.k10 + 65)]) * (gv.CriticleSec.fk10 - gv.CriticleSec.ds8) + gv.Results.rVspUnfTenth[(gv.CriticleSec.k10 + 65)] +
                    (gv.Results.rVlsUnfTenth[(gv.CriticleSec.n10 + 65)] - gv.Results.rVlsUnfTenth[(gv.CriticleSec.k10 + 65)]) * (gv.CriticleSec.fk10 - gv.CriticleSec.ds8) + gv.Results.rVlsUnfTenth[(gv.CriticleSec.k10 + 65)] +
                    (gv.Results.rVwpUnfTenth[(gv.CriticleSec.n10 + 65)] - gv.Results.rVwpUnfTenth[(gv.CriticleSec.k10 + 65)]) * (gv.CriticleSec.fk10 - gv.CriticleSec.ds8) + gv.Results.rVwpUnfTenth[(gv.CriticleSec.k10 + 65)];
                // Entry 71 = 60 + 11 in the component layout. The same number appears above as the
                // SLD offset, but here it indexes the 11-entry layout.
                gv.Results.rVnonllSumUnfSLD[i] = gv.Results.rVdlUnfTenth[71] +
                    gv.Results.rVevUnfTenth[71] +
                    gv.Results.rVdwUnfTenth[71] +
                    gv.Results.rVspUnfTenth[71] +
                    gv.Results.rVlsUnfTenth[71] +
                    gv.Results.rVwpUnfTenth[71];
                // Position 3 uses k8/n8 and fn8 - ds8 at component offset +65.
                gv.Results.rVnonllSumUnfSLD[j] = (gv.Results.rVdlUnfTenth[(gv.CriticleSec.n8 + 65)] - gv.Results.rVdlUnfTenth[(gv.CriticleSec.k8 + 65)]) * (gv.CriticleSec.fn8 - gv.CriticleSec.ds8) + gv.Results.rVdlUnfTenth[(gv.CriticleSec.k8 + 65)] +
                    (gv.Results.rVevUnfTenth[(gv.CriticleSec.n8 + 65)] - gv.Results.rVevUnfTenth[(gv.CriticleSec.k8 + 65)]) * (gv.CriticleSec.fn8 - gv.CriticleSec.ds8) + gv.Results.rVevUnfTenth[(gv.CriticleSec.k8 + 65)] +
                    (gv.Results.rVdwUnfTenth[(gv.CriticleSec.n8 + 65)] - gv.Results.rVdwUnfTenth[(gv.CriticleSec.k8 + 65)]) * (gv.CriticleSec.fn8 - gv.CriticleSec.ds8) + gv.Results.rVdwUnfTenth[(gv.CriticleSec.k8 + 65)] +
                    (gv.Results.rVspUnfTenth[(gv.CriticleSec.n8 + 65)] - gv.Results.rVspUnfTenth[(gv.CriticleSec.k8 + 65)]) * (gv.CriticleSec.fn8 - gv.CriticleSec.ds8) + gv.Results.rVspUnfTenth[(gv.CriticleSec.k8 + 65)] +
                    (gv.Results.rVlsUnfTenth[(gv.CriticleSec.n8 + 65)] - gv.Results.rVlsUnfTenth[(gv.CriticleSec.k8 + 65)]) * (gv.CriticleSec.fn8 - gv.CriticleSec.ds8) + gv.Results.rVlsUnfTenth[(gv.CriticleSec.k8 + 65)] +
                    (gv.Results.rVwpUnfTenth[(gv.CriticleSec.n8 + 65)] - gv.Results.rVwpUnfTenth[(gv.CriticleSec.k8 + 65)]) * (gv.CriticleSec.fn8 - gv.CriticleSec.ds8) + gv.Results.rVwpUnfTenth[(gv.CriticleSec.k8 + 65)];

                // The live-load slots repeat this section's design pattern: k10/n10 with fk10 -
                // ds8, then entry 77, then k8/n8 with fn8 - ds8.
                gv.Results.rVllSumUnfSLD[index] = (gv.Results.rVllposUnfTenth[(gv.CriticleSec.n10 + 71)] - gv.Results.rVllposUnfTenth[(gv.CriticleSec.k10 + 71)]) * (gv.CriticleSec.fk10 - gv.CriticleSec.ds8) + gv.Results.rVllposUnfTenth[(gv.CriticleSec.k10 + 71)];
                gv.Results.rVllSumUnfSLD[i] = gv.Results.rVllposUnfTenth[77];
                gv.Results.rVllSumUnfSLD[j] = (gv.Results.rVllnegUnfTenth[(gv.CriticleSec.n8 + 71)] - gv.Results.rVllnegUnfTenth[(gv.CriticleSec.k8 + 71)]) * (gv.CriticleSec.fn8 - gv.CriticleSec.ds8) + gv.Results.rVllnegUnfTenth[(gv.CriticleSec.k8 + 71)];
            }
        }
    }
}

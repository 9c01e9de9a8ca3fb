/*
 * Picks the governing required steel area and its forces for each of nine reinforcement slots,
 * then drives the bar design steps that fill gv.Steel and the project. For each slot SelectBars
 * takes the largest rSteelAreaPerFt among several critical sections found with
 * IndexIntoCriticalSectionArray. It copies that section's rMdesignSLD, rPdesignSLD,
 * rMnonllSumUnfSLD and rMllSumUnfSLD, plus a thickness and a cover, into the parallel fdm, fdp,
 * fdl, fll, fdt and fcov arrays. The largest of slots 0, 2, 3 and 5 supplies the crack analysis
 * inputs. Minimum steel, A1 bar lengths, slot overrides, distribution steel, rating and totals
 * then follow in a fixed order, all sharing the gv state. A sAnalysisDesignFlag of "ANALYZ"
 * switches between checking stored bars and choosing new ones.
 */
#region

using System;
using System.Windows.Forms;
using SolmeVan.Reinforcement;

#endregion

namespace SolmeVan
{
    public partial class CCulvertAnalysis
    {
        #region Methods

        /// <summary>
        /// Runs the whole bar selection sequence for one culvert. It reads analysis results from
        /// gv.Results and writes bar data into gv.Steel, oCulvertData and Results, so those results
        /// must already exist when it is called. iSuccess carries the outcome of the crack analysis
        /// step.
        /// </summary>
        private void SelectBars(CulvertProject oCulvertData, CCulvert oCulvert, ref ResultsLibrary Results, out int iSuccess)
        {
            // Both crack analysis branches below assign iSuccess, and exactly one of them runs, so
            // this 1 is always replaced before return. The assignment is still needed because the
            // compiler cannot see that the two flag tests cover every case.
            iSuccess = 1;
            // These index locals are reassigned block by block, so a name such as iWallCritical
            // points at a different critical section in each slot below. Read each value only
            // within the block that set it.
            int iWallCritical;
            int iWallOuter;
            int iWallOuterTrib;
            int iWallInner;
            int iWallInnerTrib;
            int iWallInnerHalf;
            int iWallInt;

            // In design mode the first 13 entries of the size, spacing and stress arrays are
            // cleared, so slots not filled later read as zero. gv.Steel.k is a shared field used
            // as the loop counter and ends at 14; later code sets it again before each
            // ComputeLengthA1Bars call.
            if (gv.Analysis.sAnalysisDesignFlag != "ANALYZ")
            {
                gv.Steel.k = 1;
                while (gv.Steel.k <= 13)
                {
                    gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1] = 0;
                    gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] = 0.0;
                    gv.Steel.rAllowBarStress[gv.Steel.k - 1] = 0.0;
                    gv.Steel.rMaxBarStress[gv.Steel.k - 1] = 0.0;
                    gv.Steel.rBarStressMoment[gv.Steel.k - 1] = 0.0;
                    gv.Steel.k++;
                }
            }

            // Slot 0 takes the larger steel area of two sections. fdt[0] and fcov[0] are preset to
            // the top thickness and top cover, the same values the second branch writes; the first
            // branch replaces them with exterior values.
            iWallCritical = IndexIntoCriticalSectionArray(2, 1);
            iWallInner = IndexIntoCriticalSectionArray(1, 4);
            gv.Steel.rAsCalc[0] = Math.Max(gv.Steel.rSteelAreaPerFt[iWallCritical], gv.Steel.rSteelAreaPerFt[iWallInner]);
            gv.Steel.fdt[0] = gv.AnalysisModel.rCalcTopThick;
            // Each fcov entry is a cover value minus gv.Steel.hafbar; for example, a cover of 2.0
            // and a hafbar of 0.25 give 1.75.
            gv.Steel.fcov[0] = gv.Conc.rCoverTop - gv.Steel.hafbar;

            // The iWallInner test comes first, so when both areas are equal the inner section's
            // forces, exterior thickness and exterior cover are used.
            if (gv.Steel.rAsCalc[0] == gv.Steel.rSteelAreaPerFt[iWallInner])
            {
                gv.Steel.fdm[0] = gv.Results.rMdesignSLD[iWallInner];
                gv.Steel.fdp[0] = gv.Results.rPdesignSLD[iWallInner];
                gv.Steel.fdt[0] = gv.AnalysisModel.rCalcExtThick;
                gv.Steel.fcov[0] = gv.Conc.rCoverExt - gv.Steel.hafbar;
                gv.Steel.fdl[0] = gv.Results.rMnonllSumUnfSLD[iWallInner];
                gv.Steel.fll[0] = gv.Results.rMllSumUnfSLD[iWallInner];
            }
            else if (gv.Steel.rAsCalc[0] == gv.Steel.rSteelAreaPerFt[iWallCritical])
            {
                gv.Steel.fdm[0] = gv.Results.rMdesignSLD[iWallCritical];
                gv.Steel.fdp[0] = gv.Results.rPdesignSLD[iWallCritical];
                gv.Steel.fdt[0] = gv.AnalysisModel.rCalcTopThick;
                gv.Steel.fcov[0] = gv.Conc.rCoverTop - gv.Steel.hafbar;
                gv.Steel.fdl[0] = gv.Results.rMnonllSumUnfSLD[iWallCritical];
                gv.Steel.fll[0] = gv.Results.rMllSumUnfSLD[iWallCritical];
            }

            // Slot 1 uses the interior top cover whichever section supplies the area.
            iWallCritical = IndexIntoCriticalSectionArray(2, 2);
            iWallInnerTrib = IndexIntoCriticalSectionArray(5, 2);
            gv.Steel.rAsCalc[1] = Math.Max(gv.Steel.rSteelAreaPerFt[iWallCritical], gv.Steel.rSteelAreaPerFt[iWallInnerTrib]);
            gv.Steel.fdt[1] = gv.AnalysisModel.rCalcTopThick;
            gv.Steel.fcov[1] = gv.Conc.rCoverIntTop - gv.Steel.hafbar;

            // Only when both areas are equal are the four force values taken as separate maxima of
            // the two sections, so the result may mix values from both. Otherwise the section
            // holding the larger area supplies all four.
            if (gv.Steel.rAsCalc[1] == gv.Steel.rSteelAreaPerFt[iWallCritical] && gv.Steel.rAsCalc[1] == gv.Steel.rSteelAreaPerFt[iWallInnerTrib])
            {
                gv.Steel.fdm[1] = Math.Max(gv.Results.rMdesignSLD[iWallCritical], gv.Results.rMdesignSLD[iWallInnerTrib]);
                gv.Steel.fdp[1] = Math.Max(gv.Results.rPdesignSLD[iWallCritical], gv.Results.rPdesignSLD[iWallInnerTrib]);
                gv.Steel.fdl[1] = Math.Max(gv.Results.rMnonllSumUnfSLD[iWallCritical], gv.Results.rMnonllSumUnfSLD[iWallInnerTrib]);
                gv.Steel.fll[1] = Math.Max(gv.Results.rMllSumUnfSLD[iWallCritical], gv.Results.rMllSumUnfSLD[iWallInnerTrib]);
            }
            else if (gv.Steel.rAsCalc[1] == gv.Steel.rSteelAreaPerFt[iWallInnerTrib])
            {
                gv.Steel.fdm[1] = gv.Results.rMdesignSLD[iWallInnerTrib];
                gv.Steel.fdp[1] = gv.Results.rPdesignSLD[iWallInnerTrib];
                gv.Steel.fdl[1] = gv.Results.rMnonllSumUnfSLD[iWallInnerTrib];
                gv.Steel.fll[1] = gv.Results.rMllSumUnfSLD[iWallInnerTrib];
            }
            else
            {
                gv.Steel.fdm[1] = gv.Results.rMdesignSLD[iWallCritical];
                gv.Steel.fdp[1] = gv.Results.rPdesignSLD[iWallCritical];
                gv.Steel.fdl[1] = gv.Results.rMnonllSumUnfSLD[iWallCritical];
                gv.Steel.fll[1] = gv.Results.rMllSumUnfSLD[iWallCritical];
            }

            // Slot 2 compares four sections and always uses the top thickness and top cover.
            iWallCritical = IndexIntoCriticalSectionArray(2, 4);
            iWallInt = IndexIntoCriticalSectionArray(2, 3);
            iWallInnerTrib = IndexIntoCriticalSectionArray(5, 1);
            iWallInnerHalf = IndexIntoCriticalSectionArray(5, 3);

            gv.Steel.rAsCalc[2] = Math.Max(Math.Max(Math.Max(gv.Steel.rSteelAreaPerFt[iWallCritical], gv.Steel.rSteelAreaPerFt[iWallInnerTrib]), gv.Steel.rSteelAreaPerFt[iWallInnerHalf]), gv.Steel.rSteelAreaPerFt[iWallInt]);
            gv.Steel.fdt[2] = gv.AnalysisModel.rCalcTopThick;
            gv.Steel.fcov[2] = gv.Conc.rCoverTop - gv.Steel.hafbar;

            // These four checks are independent ifs rather than an else chain, so on a tie each
            // matching check overwrites the previous one and the last match wins. For example, if
            // the iWallCritical and iWallInnerHalf areas are both 0.31 and largest, the
            // iWallInnerHalf forces remain.
            if (gv.Steel.rAsCalc[2] == gv.Steel.rSteelAreaPerFt[iWallCritical])
            {
                gv.Steel.fdm[2] = gv.Results.rMdesignSLD[iWallCritical];
                gv.Steel.fdp[2] = gv.Results.rPdesignSLD[iWallCritical];
                gv.Steel.fdl[2] = gv.Results.rMnonllSumUnfSLD[iWallCritical];
                gv.Steel.fll[2] = gv.Results.rMllSumUnfSLD[iWallCritical];
            }
            if (gv.Steel.rAsCalc[2] == gv.Steel.rSteelAreaPerFt[iWallInt])
            {
                gv.Steel.fdm[2] = gv.Results.rMdesignSLD[iWallInt];
                gv.Steel.fdp[2] = gv.Results.rPdesignSLD[iWallInt];
                gv.Steel.fdl[2] = gv.Results.rMnonllSumUnfSLD[iWallInt];
                gv.Steel.fll[2] = gv.Results.rMllSumUnfSLD[iWallInt];
            }
            if (gv.Steel.rAsCalc[2] == gv.Steel.rSteelAreaPerFt[iWallInnerTrib])
            {
                gv.Steel.fdm[2] = gv.Results.rMdesignSLD[iWallInnerTrib];
                gv.Steel.fdp[2] = gv.Results.rPdesignSLD[iWallInnerTrib];
                gv.Steel.fdl[2] = gv.Results.rMnonllSumUnfSLD[iWallInnerTrib];
                gv.Steel.fll[2] = gv.Results.rMllSumUnfSLD[iWallInnerTrib];
            }
            if (gv.Steel.rAsCalc[2] == gv.Steel.rSteelAreaPerFt[iWallInnerHalf])
            {
                gv.Steel.fdm[2] = gv.Results.rMdesignSLD[iWallInnerHalf];
                gv.Steel.fdp[2] = gv.Results.rPdesignSLD[iWallInnerHalf];
                gv.Steel.fdl[2] = gv.Results.rMnonllSumUnfSLD[iWallInnerHalf];
                gv.Steel.fll[2] = gv.Results.rMllSumUnfSLD[iWallInnerHalf];
            }

            // Slot 3 follows the slot 0 pattern. The bottom thickness and cover are preset, then
            // replaced with exterior values when iWallOuter holds the larger area; that test comes
            // first, so iWallOuter also wins a tie.
            iWallCritical = IndexIntoCriticalSectionArray(4, 1);
            iWallOuter = IndexIntoCriticalSectionArray(1, 1);
            gv.Steel.rAsCalc[3] = Math.Max(gv.Steel.rSteelAreaPerFt[iWallOuter], gv.Steel.rSteelAreaPerFt[iWallCritical]);
            gv.Steel.fdt[3] = gv.AnalysisModel.rCalcBotThick;
            gv.Steel.fcov[3] = gv.Conc.rCoverBot - gv.Steel.hafbar;

            if (gv.Steel.rAsCalc[3] == gv.Steel.rSteelAreaPerFt[iWallOuter])
            {
                gv.Steel.fdm[3] = gv.Results.rMdesignSLD[iWallOuter];
                gv.Steel.fdp[3] = gv.Results.rPdesignSLD[iWallOuter];
                gv.Steel.fdt[3] = gv.AnalysisModel.rCalcExtThick;
                gv.Steel.fcov[3] = gv.Conc.rCoverExt - gv.Steel.hafbar;
                gv.Steel.fdl[3] = gv.Results.rMnonllSumUnfSLD[iWallOuter];
                gv.Steel.fll[3] = gv.Results.rMllSumUnfSLD[iWallOuter];
            }
            else if (gv.Steel.rAsCalc[3] == gv.Steel.rSteelAreaPerFt[iWallCritical])
            {
                gv.Steel.fdm[3] = gv.Results.rMdesignSLD[iWallCritical];
                gv.Steel.fdp[3] = gv.Results.rPdesignSLD[iWallCritical];
                gv.Steel.fdt[3] = gv.AnalysisModel.rCalcBotThick;
                gv.Steel.fcov[3] = gv.Conc.rCoverBot - gv.Steel.hafbar;
                gv.Steel.fdl[3] = gv.Results.rMnonllSumUnfSLD[iWallCritical];
                gv.Steel.fll[3] = gv.Results.rMllSumUnfSLD[iWallCritical];
            }

            // Slot 4 uses the interior bottom cover. Of the two independent checks, the
            // iWallOuterTrib one runs last, so it wins a tie.
            iWallCritical = IndexIntoCriticalSectionArray(4, 2);
            iWallOuterTrib = IndexIntoCriticalSectionArray(7, 2);
            gv.Steel.rAsCalc[4] = Math.Max(gv.Steel.rSteelAreaPerFt[iWallCritical], gv.Steel.rSteelAreaPerFt[iWallOuterTrib]);
            gv.Steel.fdt[4] = gv.AnalysisModel.rCalcBotThick;
            gv.Steel.fcov[4] = gv.Conc.rCoverIntBot - gv.Steel.hafbar;

            if (gv.Steel.rAsCalc[4] == gv.Steel.rSteelAreaPerFt[iWallCritical])
            {
                gv.Steel.fdm[4] = gv.Results.rMdesignSLD[iWallCritical];
                gv.Steel.fdp[4] = gv.Results.rPdesignSLD[iWallCritical];
                gv.Steel.fdl[4] = gv.Results.rMnonllSumUnfSLD[iWallCritical];
                gv.Steel.fll[4] = gv.Results.rMllSumUnfSLD[iWallCritical];
            }
            if (gv.Steel.rAsCalc[4] == gv.Steel.rSteelAreaPerFt[iWallOuterTrib])
            {
                gv.Steel.fdm[4] = gv.Results.rMdesignSLD[iWallOuterTrib];
                gv.Steel.fdp[4] = gv.Results.rPdesignSLD[iWallOuterTrib];
                gv.Steel.fdl[4] = gv.Results.rMnonllSumUnfSLD[iWallOuterTrib];
                gv.Steel.fll[4] = gv.Results.rMllSumUnfSLD[iWallOuterTrib];
            }

            // Slot 5 reads entry 20 of rSteelAreaPerFt directly, alongside two indexed sections.
            iWallInner = IndexIntoCriticalSectionArray(4, 4);
            iWallOuterTrib = IndexIntoCriticalSectionArray(7, 1);
            iWallOuter = IndexIntoCriticalSectionArray(7, 3);

            gv.Steel.rAsCalc[5] = Math.Max(Math.Max(gv.Steel.rSteelAreaPerFt[iWallInner], gv.Steel.rSteelAreaPerFt[iWallOuterTrib]), gv.Steel.rSteelAreaPerFt[20]);
            gv.Steel.fdt[5] = gv.AnalysisModel.rCalcBotThick;
            gv.Steel.fcov[5] = gv.Conc.rCoverBot - gv.Steel.hafbar;

            // The three checks are independent, so the last matching one sets fdm[5], fdp[5],
            // fdl[5] and fll[5]. These fields are written only when a check matches.
            if (gv.Steel.rAsCalc[5] == gv.Steel.rSteelAreaPerFt[iWallInner])
            {
                gv.Steel.fdm[5] = gv.Results.rMdesignSLD[iWallInner];
                gv.Steel.fdp[5] = gv.Results.rPdesignSLD[iWallInner];
                gv.Steel.fdl[5] = gv.Results.rMnonllSumUnfSLD[iWallInner];
                gv.Steel.fll[5] = gv.Results.rMllSumUnfSLD[iWallInner];
            }
            if (gv.Steel.rAsCalc[5] == gv.Steel.rSteelAreaPerFt[iWallOuterTrib])
            {
                gv.Steel.fdm[5] = gv.Results.rMdesignSLD[iWallOuterTrib];
                gv.Steel.fdp[5] = gv.Results.rPdesignSLD[iWallOuterTrib];
                gv.Steel.fdl[5] = gv.Results.rMnonllSumUnfSLD[iWallOuterTrib];
                gv.Steel.fll[5] = gv.Results.rMllSumUnfSLD[iWallOuterTrib];
            }
            if (gv.Steel.rAsCalc[5] == gv.Steel.rSteelAreaPerFt[iWallOuter])
            {
                gv.Steel.fdm[5] = gv.Results.rMdesignSLD[iWallOuter];
                gv.Steel.fdp[5] = gv.Results.rPdesignSLD[iWallOuter];
                gv.Steel.fdl[5] = gv.Results.rMnonllSumUnfSLD[iWallOuter];
                gv.Steel.fll[5] = gv.Results.rMllSumUnfSLD[iWallOuter];
            }

            // Slots 6 and 7 each come from a single section, so area, forces, exterior thickness
            // and a cover are copied without comparison. Slot 6 uses the exterior cover and slot 7
            // the interior cover.
            iWallCritical = IndexIntoCriticalSectionArray(1, 3);
            gv.Steel.rAsCalc[6] = gv.Steel.rSteelAreaPerFt[iWallCritical];
            gv.Steel.fdm[6] = gv.Results.rMdesignSLD[iWallCritical];
            gv.Steel.fdp[6] = gv.Results.rPdesignSLD[iWallCritical];
            gv.Steel.fdt[6] = gv.AnalysisModel.rCalcExtThick;
            gv.Steel.fcov[6] = gv.Conc.rCoverExt - gv.Steel.hafbar;
            gv.Steel.fdl[6] = gv.Results.rMnonllSumUnfSLD[iWallCritical];
            gv.Steel.fll[6] = gv.Results.rMllSumUnfSLD[iWallCritical];

            iWallCritical = IndexIntoCriticalSectionArray(1, 2);
            gv.Steel.rAsCalc[7] = gv.Steel.rSteelAreaPerFt[iWallCritical];
            gv.Steel.fdm[7] = gv.Results.rMdesignSLD[iWallCritical];
            gv.Steel.fdp[7] = gv.Results.rPdesignSLD[iWallCritical];
            gv.Steel.fdt[7] = gv.AnalysisModel.rCalcExtThick;
            gv.Steel.fcov[7] = gv.Conc.rCoverInt - gv.Steel.hafbar;
            gv.Steel.fdl[7] = gv.Results.rMnonllSumUnfSLD[iWallCritical];
            gv.Steel.fll[7] = gv.Results.rMllSumUnfSLD[iWallCritical];

            // Slot 8 compares four sections using the interior thickness and cover. As in slot 2
            // the checks are independent, so the last matching section, here iWallInnerTrib, wins
            // a tie.
            iWallCritical = IndexIntoCriticalSectionArray(3, 2);
            iWallInnerTrib = IndexIntoCriticalSectionArray(6, 2);
            iWallInt = IndexIntoCriticalSectionArray(3, 3);
            iWallOuter = IndexIntoCriticalSectionArray(3, 1);

            gv.Steel.rAsCalc[8] = Math.Max(Math.Max(Math.Max(gv.Steel.rSteelAreaPerFt[iWallCritical], gv.Steel.rSteelAreaPerFt[iWallOuter]), gv.Steel.rSteelAreaPerFt[iWallInt]), gv.Steel.rSteelAreaPerFt[iWallInnerTrib]);
            gv.Steel.fdt[8] = gv.AnalysisModel.rCalcIntThick;
            gv.Steel.fcov[8] = gv.Conc.rCoverInt - gv.Steel.hafbar;
            if (gv.Steel.rAsCalc[8] == gv.Steel.rSteelAreaPerFt[iWallCritical])
            {
                gv.Steel.fdm[8] = gv.Results.rMdesignSLD[iWallCritical];
                gv.Steel.fdp[8] = gv.Results.rPdesignSLD[iWallCritical];
                gv.Steel.fdl[8] = gv.Results.rMnonllSumUnfSLD[iWallCritical];
                gv.Steel.fll[8] = gv.Results.rMllSumUnfSLD[iWallCritical];
            }
            if (gv.Steel.rAsCalc[8] == gv.Steel.rSteelAreaPerFt[iWallOuter])
            {
                gv.Steel.fdm[8] = gv.Results.rMdesignSLD[iWallOuter];
                gv.Steel.fdp[8] = gv.Results.rPdesignSLD[iWallOuter];
                gv.Steel.fdl[8] = gv.Results.rMnonllSumUnfSLD[iWallOuter];
                gv.Steel.fll[8] = gv.Results.rMllSumUnfSLD[iWallOuter];
            }
            if (gv.Steel.rAsCalc[8] == gv.Steel.rSteelAreaPerFt[iWallInt])
            {
                gv.Steel.fdm[8] = gv.Results.rMdesignSLD[iWallInt];
                gv.Steel.fdp[8] = gv.Results.rPdesignSLD[iWallInt];
                gv.Steel.fdl[8] = gv.Results.rMnonllSumUnfSLD[iWallInt];
                gv.Steel.fll[8] = gv.Results.rMllSumUnfSLD[iWallInt];
            }
            if (gv.Steel.rAsCalc[8] == gv.Steel.rSteelAreaPerFt[iWallInnerTrib])
            {
                gv.Steel.fdm[8] = gv.Results.rMdesignSLD[iWallInnerTrib];
                gv.Steel.fdp[8] = gv.Results.rPdesignSLD[iWallInnerTrib];
                gv.Steel.fdl[8] = gv.Results.rMnonllSumUnfSLD[iWallInnerTrib];
                gv.Steel.fll[8] = gv.Results.rMllSumUnfSLD[iWallInnerTrib];
            }

            // Runs after all nine slots are filled and before the maximum below is taken. Any
            // change it makes to the gv.Steel slots through the ref parameter therefore feeds into
            // rAsMaxReq and the crack inputs.
            SolmeVan.Reinforcement.General.SameDesignTopBotSlab(ref gv);

            // rAsMaxReq is the largest of slots 0, 2, 3 and 5 only; slots 1, 4, 6, 7 and 8 take no
            // part.
            gv.Steel.rAsMaxReq = Math.Max(Math.Max(Math.Max(gv.Steel.rAsCalc[0], gv.Steel.rAsCalc[2]), gv.Steel.rAsCalc[3]), gv.Steel.rAsCalc[5]);

            // The four locals start at zero and are replaced by the slot that supplies rAsMaxReq.
            // The checks run in the order 0, 2, 3, 5 and each one overwrites, so a tie goes to the
            // later slot. With rAsCalc values 0.30, 0.25, 0.42 and 0.42 for slots 0, 2, 3 and 5,
            // slot 5's values are used.
            double w = 0.0;
            double fc = 0.0;
            double fp = 0.0;
            double fz = 0.0;
            if (gv.Steel.rAsMaxReq == gv.Steel.rAsCalc[0])
            {
                // fp receives the fdm value and fc the fdp value. The design crack routines take
                // them in the order w, fc, fp, fz, so keep this pairing when editing either side.
                fp = gv.Steel.fdm[0];
                fc = gv.Steel.fdp[0];
                w = gv.Steel.fdt[0];
                fz = gv.Steel.fcov[0];
            }
            if (gv.Steel.rAsMaxReq == gv.Steel.rAsCalc[2])
            {
                fp = gv.Steel.fdm[2];
                fc = gv.Steel.fdp[2];
                w = gv.Steel.fdt[2];
                fz = gv.Steel.fcov[2];
            }
            if (gv.Steel.rAsMaxReq == gv.Steel.rAsCalc[3])
            {
                fp = gv.Steel.fdm[3];
                fc = gv.Steel.fdp[3];
                w = gv.Steel.fdt[3];
                fz = gv.Steel.fcov[3];
            }
            if (gv.Steel.rAsMaxReq == gv.Steel.rAsCalc[5])
            {
                fp = gv.Steel.fdm[5];
                fc = gv.Steel.fdp[5];
                w = gv.Steel.fdt[5];
                fz = gv.Steel.fcov[5];
            }
            // rFsMax scales gv.Steel.rFyRebar by the project's FssLimit factor; for example, 0.6
            // and 60.0 give 36.0. It is set before the crack steps that follow.
            gv.Steel.rFsMax = oCulvertData.FssLimit * gv.Steel.rFyRebar;

            // Called in both modes, after the governing values are chosen and before crack
            // analysis.
            MinimumCircumferenceSteel(oCulvertData);

            // The two flag tests are complementary, so exactly one crack routine runs and its
            // iSuccess replaces the initial 1. Analysis mode checks the existing bars. Design mode
            // also passes the governing w, fc, fp and fz and picks the rebar or mesh routine by
            // ReinforcementType.
            if (gv.Analysis.sAnalysisDesignFlag == "ANALYZ")
            {
                CrackAnalysisOnly(oCulvertData, out iSuccess);
            }

            if (gv.Analysis.sAnalysisDesignFlag != "ANALYZ")
            {
                if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                    CrackAnalysisAndFillList(oCulvertData, w, fc, fp, fz, out iSuccess);
                else
                    CrackAnalysisAndFillListMesh(oCulvertData, w, fc, fp, fz, out iSuccess);
            }

            // Longitudinal minimum steel is computed in both modes, after the crack step.
            MinimumLongitudinalSteel(oCulvertData);

            // ComputeLengthA1Bars receives its starting value through the shared gv.Steel.k rather
            // than a parameter, so k is set right before each call. In analysis mode, with a
            // bottom support other than a full slab or fixed supports, only k = 1 runs; every
            // other case also runs k = 4.
            if (gv.Analysis.sAnalysisDesignFlag == "ANALYZ" &&
                oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab &&
                oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.NoBottomSlabFixedSupports)
            {
                gv.Steel.k = 1;
                BarSchedule.ComputeLengthA1Bars(ref gv, oCulvertData, this, Results);
            }
            else
            {
                gv.Steel.k = 1;
                BarSchedule.ComputeLengthA1Bars(ref gv, oCulvertData, this, Results);
                gv.Steel.k = 4;
                BarSchedule.ComputeLengthA1Bars(ref gv, oCulvertData, this, Results);
            }

            // legh and legv are copied back to the project after the A1 bar lengths are computed,
            // so these copies reflect that step.
            oCulvertData.legh = gv.Steel.legh;
            oCulvertData.legv = gv.Steel.legv;

            // For a single box, slots 2 and 5 get 99.99 as their allowed spacing and stress. In
            // analysis mode their stress, moment and crack width results are also zeroed.
            if (oCulvertData.NumberOfBoxes == 1)
            {
                gv.Steel.rAllowBarSpacing[5] = 99.99;
                gv.Steel.rAllowBarStress[5] = 99.99;
                gv.Steel.rAllowBarSpacing[2] = 99.99;
                gv.Steel.rAllowBarStress[2] = 99.99;
                if (gv.Analysis.sAnalysisDesignFlag == "ANALYZ")
                {
                    gv.Steel.rBarStressMoment[5] = 0.0;
                    gv.Steel.rMaxBarStress[5] = 0.0;
                    gv.Steel.rMaxCrackWidth[5] = 0.0;
                    gv.Steel.rBarStressMoment[2] = 0.0;
                    gv.Steel.rMaxBarStress[2] = 0.0;
                    gv.Steel.rMaxCrackWidth[2] = 0.0;
                }

                // In design mode with a ClearSpan of at least 5.0, slots 2 and 5 get fixed or
                // searched bars. Below 5.0 the later block clears them instead, and the two span
                // tests never both hold.
                if (oCulvertData.ClearSpan >= 5.0 && gv.Analysis.sAnalysisDesignFlag != "ANALYZ")
                {
                    // For NYSDOT the choice is fixed and no list search is done: size 4 at 12.0
                    // for rebar, otherwise 700 at 4.0. Both slots get an rAsCalc of 0.2.
                    if (oCulvertData.Agency == AgencyType.NYSDOT)
                    {
                        if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                        {
                            gv.Steel.iMasterRebarSizeList[2] = 4;
                            gv.Steel.rMasterRebarSpacingList[2] = 12.0;
                            gv.Steel.iMasterRebarSizeList[5] = 4;
                            gv.Steel.rMasterRebarSpacingList[5] = 12.0;
                        }
                        else
                        {
                            gv.Steel.iMasterRebarSizeList[2] = 700;
                            gv.Steel.rMasterRebarSpacingList[2] = 4.0;
                            gv.Steel.iMasterRebarSizeList[5] = 700;
                            gv.Steel.rMasterRebarSpacingList[5] = 4.0;
                        }
                        gv.Steel.rAsCalc[2] = 0.2;
                        gv.Steel.rAsCalc[5] = 0.2;
                    }
                    else
                    {
                        // For other agencies the required area is raised to minSteel[2] when the
                        // design is Inverted_Three_Sided or WallJointLocation is nonzero.
                        // Otherwise it is replaced by minSteel[2], even if the computed area was
                        // larger.
                        if (oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided ||
                            oCulvertData.WallJointLocation != 0)
                            gv.Steel.rAsCalc[2] = Math.Max(gv.Steel.minSteel[2], gv.Steel.rAsCalc[2]);
                        else
                            gv.Steel.rAsCalc[2] = gv.Steel.minSteel[2];

                        double nominalSpacingInMasterUnits;
                        int Mesh_Required;
                        double maxSpacing;
                        // First-fit search over DefaultSteelAreaList, which shares its index with
                        // DefaultBarSpacingList and DefaultBarSizeList, so list order decides the
                        // pick. An entry is taken only if its area meets the requirement and its
                        // spacing lies between the library minimum and maximum. Its bar size must
                        // also lie within iMinBarSize and iMaxBarSize. If nothing passes, slot 2
                        // keeps the values set earlier.
                        for (int i = 0; i < oCulvertData.Reinforcement.DefaultSteelAreaList.Count; i++)
                        {
                            if (oCulvertData.Reinforcement.DefaultSteelAreaList[i] >= gv.Steel.rAsCalc[2])
                            {
                                if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                                {
                                    nominalSpacingInMasterUnits = oCulvertData.Reinforcement.DefaultBarSpacingList[i];
                                    Mesh_Required = 1;
                                }
                                else
                                {
                                    // For mesh, a listed spacing above 100 marks a two-layer
                                    // entry. For example, 104 becomes a nominal spacing of 4 with
                                    // Mesh_Required set to 2, and the spacing limits are checked
                                    // against 4.
                                    if (oCulvertData.Reinforcement.DefaultBarSpacingList[i] > 100)
                                    {
                                        nominalSpacingInMasterUnits = oCulvertData.Reinforcement.DefaultBarSpacingList[i] - 100;
                                        Mesh_Required = 2;
                                    }
                                    else
                                    {
                                        nominalSpacingInMasterUnits = oCulvertData.Reinforcement.DefaultBarSpacingList[i];
                                        Mesh_Required = 1;
                                    }
                                }

                                if (nominalSpacingInMasterUnits >= oCulvertData.ReinforcementLib.MinimumBarSpacing)
                                {
                                    maxSpacing = oCulvertData.ReinforcementLib.MaximumBarSpacing;
                                    // Under CHBDC the upper limit becomes the smaller of the
                                    // library maximum and MM_IN(250.0).
                                    if (oCulvertData.IsSpecificationCHBDC())
                                        maxSpacing = Math.Min(maxSpacing, Renledex.DoubleExtensionMethods.MM_IN(250.0));
                                    if (nominalSpacingInMasterUnits <= maxSpacing)
                                    {
                                        // iCurrBarSize is written for every candidate that reaches
                                        // this point, so after a failed search it holds the last
                                        // rejected size.
                                        gv.Steel.iCurrBarSize = oCulvertData.Reinforcement.DefaultBarSizeList[i];
                                        if (gv.Steel.iCurrBarSize >= oCulvertData.Reinforcement.iMinBarSize && gv.Steel.iCurrBarSize <= oCulvertData.Reinforcement.iMaxBarSize)
                                        {
                                            // Found valid candidate, no tests exceeded
                                            gv.Steel.rMasterRebarSpacingList[2] = nominalSpacingInMasterUnits + (100 * (Mesh_Required - 1));
                                            // The stored spacing adds 100 back for two-layer mesh.
                                            // A listed 104 is therefore stored as 104 again, while
                                            // the limits were checked against 4.
                                            gv.Steel.iMasterRebarSizeList[2] = gv.Steel.iCurrBarSize;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // Slot 5 repeats the slot 2 rule and search, using minSteel[5] and writing
                        // to index 5.
                        if (oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided ||
                            oCulvertData.WallJointLocation != 0)
                            gv.Steel.rAsCalc[5] = Math.Max(gv.Steel.minSteel[5], gv.Steel.rAsCalc[5]);
                        else
                            gv.Steel.rAsCalc[5] = gv.Steel.minSteel[5];

                        for (int i = 0; i < oCulvertData.Reinforcement.DefaultSteelAreaList.Count; i++)
                        {
                            if (oCulvertData.Reinforcement.DefaultSteelAreaList[i] >= gv.Steel.rAsCalc[5])
                            {
                                if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                                {
                                    nominalSpacingInMasterUnits = oCulvertData.Reinforcement.DefaultBarSpacingList[i];
                                    Mesh_Required = 1;
                                }
                                else
                                {
                                    if (oCulvertData.Reinforcement.DefaultBarSpacingList[i] > 100)
                                    {
                                        nominalSpacingInMasterUnits = oCulvertData.Reinforcement.DefaultBarSpacingList[i] - 100;
                                        Mesh_Required = 2;
                                    }
                                    else
                                    {
                                        nominalSpacingInMasterUnits = oCulvertData.Reinforcement.DefaultBarSpacingList[i];
                                        Mesh_Required = 1;
                                    }
                                }

                                if (nominalSpacingInMasterUnits >= oCulvertData.ReinforcementLib.MinimumBarSpacing)
                                {
                                    maxSpacing = oCulvertData.ReinforcementLib.MaximumBarSpacing;
                                    if (oCulvertData.IsSpecificationCHBDC())
                                        maxSpacing = Math.Min(maxSpacing, Renledex.DoubleExtensionMethods.MM_IN(250.0));
                                    if (nominalSpacingInMasterUnits <= maxSpacing)
                                    {
                                        gv.Steel.iCurrBarSize = oCulvertData.Reinforcement.DefaultBarSizeList[i];
                                        if (gv.Steel.iCurrBarSize >= oCulvertData.Reinforcement.iMinBarSize && gv.Steel.iCurrBarSize <= oCulvertData.Reinforcement.iMaxBarSize)
                                        {
                                            // Found valid candidate, no tests exceeded
                                            gv.Steel.rMasterRebarSpacingList[5] = nominalSpacingInMasterUnits + (100 * (Mesh_Required - 1));
                                            gv.Steel.iMasterRebarSizeList[5] = gv.Steel.iCurrBarSize;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Short spans in design mode get no bars and no required area in slots 2 and 5.
                if (oCulvertData.ClearSpan < 5.0 && gv.Analysis.sAnalysisDesignFlag != "ANALYZ")
                {
                    gv.Steel.iMasterRebarSizeList[2] = 0;
                    gv.Steel.rMasterRebarSpacingList[2] = 0.0;
                    gv.Steel.iMasterRebarSizeList[5] = 0;
                    gv.Steel.rMasterRebarSpacingList[5] = 0.0;
                    gv.Steel.rAsCalc[2] = 0.0;
                    gv.Steel.rAsCalc[5] = 0.0;
                }
            }

            // Without a full bottom slab, design mode clears the slot 5 size and spacing and the
            // slot 3 allowed stress, moment and maximum stress. This runs after the single-box
            // block, so it overrides any slot 5 bar chosen there.
            if (oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab && gv.Analysis.sAnalysisDesignFlag != "ANALYZ")
            {
                gv.Steel.iMasterRebarSizeList[5] = 0;
                gv.Steel.rAllowBarStress[3] = 0.0;
                gv.Steel.rBarStressMoment[3] = 0.0;
                gv.Steel.rMaxBarStress[3] = 0.0;
                gv.Steel.rMasterRebarSpacingList[5] = 0.0;
            }

            // Distribution steel is computed after the slot overrides above, so it sees the
            // cleared slots.
            DistributionSteel(oCulvertData);

            // With pinned supports the slot 3 size and spacing are cleared in both modes, after
            // DistributionSteel has already run.
            if (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.NoBottomSlabPinnedSupports)
            {
                gv.Steel.iMasterRebarSizeList[3] = 0;
                gv.Steel.rMasterRebarSpacingList[3] = 0.0;
            }

            // Rating runs on the final bar choices and writes into Results. Quantity totals
            // follow, computed for rebar or for mesh according to ReinforcementType.
            RateCriticalSections(oCulvertData, oCulvert, ref Results);

            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                CalculateConcBarTotals(oCulvertData);
            else
                CalculateConcMeshTotals(oCulvertData);
        }

        #endregion
    }
}

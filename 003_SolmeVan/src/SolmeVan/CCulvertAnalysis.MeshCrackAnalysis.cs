/*
 * Chooses mesh reinforcement size and spacing for each design location of a culvert section,
 * checks it for service cracking under the specification the project selects, and prepares
 * per-critical-section results for bar selection. CrackAnalysisAndFillListMesh first scans the
 * default steel table for an entry that covers rAsMaxReq, which fixes rBarSpacingAsMaxReqd. It
 * then steps gv.Steel.k through the locations, trying either the design-wire list at that fixed
 * spacing or the default table at each entry's own spacing, and writes size, spacing, stresses,
 * crack width and allowable spacing into arrays indexed by k - 1. CalculateRebarStress returns its
 * stress through gv.Steel.rFss, so that field is read right after each call. DesignAnalysisSummary
 * copies per-section results into scalar gv fields and then calls SelectBars and the optional
 * printouts. All methods share gv, so rAsCalc, fdt, fdm, fdp and fcov must already hold values
 * before the crack analysis runs.
 */
using System;
using SolmeVan.Reinforcement;
using SolmeVan.Properties;
using Renledex;
using Renledex.DesignCodes;
using System.Linq;
namespace SolmeVan
{
    // CCulvertAnalysis Class: Analyzes a Culvert definition.
	public partial class CCulvertAnalysis
	{
		/// <summary>
		/// Designs each location in turn. xdt, xdp, xdm and xdd are used as passed only by the
		/// first table scan; after that they are reloaded per location from fdt, fdp, fdm and fcov.
		/// iSuccess starts at 1. It becomes 0 when the first scan finds nothing, and the method
		/// then returns at once. It also becomes 0 when any later location finds no passing choice,
		/// but the remaining locations are still designed and recorded.
		/// </summary>
		private void CrackAnalysisAndFillListMesh(CulvertProject oCulvertData, double xdt, double xdp, double xdm, double xdd, out int iSuccess)
		{
			double a = 0.0;
			double b = 0.0;
			double bs = default(double);
			double bsi = 0.0;
			double c = 0.0;
			// d is assigned only in CHBDC branches, so for every other specification it stays 0.0
			// and rMaxCrackWidth is stored as 0.
			double d = 0.0;
			double db = 0.0;
			double e = 0.0;
			double fcs = 0.0;
			double fs = 0.0;
			double fy = 0.0;
			double hy = 0.0;
            double xl = 0.0;
			short k = 0;
			bool l = false;
            short mm = 0;
			// 99.99 serves as the starting allowable spacing, as the value used when the stress is
			// near zero, and as the cap on every stored allowable spacing.
			double yfc = 99.99;
            bool found = false;
            // Starts true, so the first location designed (k = 1) always uses the wire list,
            // whatever the skip and wireDesign rules below would say about it.
            bool wireDesign = true;
            iSuccess = 1;
			// The area, spacing and size lists are read in parallel at index k - 1, so they must
			// be at least as long as DefaultSteelAreaList. The first entry that passes every check
			// ends the scan, so list order sets preference.
			for (k = 1; k <= oCulvertData.Reinforcement.DefaultSteelAreaList.Count; k++)
			{
				// Only entries whose area covers rAsMaxReq are considered in this scan; smaller
				// ones are skipped without any further work.
				if (oCulvertData.Reinforcement.DefaultSteelAreaList[k - 1] >= gv.Steel.rAsMaxReq)
				{
					// Spacing values above 100 encode two layers, and the real spacing is the
					// value less 100. For example, 106 means 6 with mm = 2, and 6 means 6 with mm
					// = 1.
					if (oCulvertData.Reinforcement.DefaultBarSpacingList[k - 1] > 100.0)
					{
						bs = oCulvertData.Reinforcement.DefaultBarSpacingList[k - 1] - 100.0;
						mm = 2;
					}
					else
					{
						bs = oCulvertData.Reinforcement.DefaultBarSpacingList[k - 1];
						mm = 1;
					}
					// Written before the range checks. When the scan breaks on a passing entry,
					// this field keeps that entry's spacing, and wire design later uses it as the
					// fixed spacing for every location.
					gv.Steel.rBarSpacingAsMaxReqd = bs;
					// Both spacing limits and both bar-size limits are inclusive; an entry equal
					// to a limit passes.
					if (bs >= oCulvertData.ReinforcementLib.MinimumBarSpacing)
					{
						if (bs <= oCulvertData.ReinforcementLib.MaximumBarSpacing)
						{
							gv.Steel.iCurrBarSize = oCulvertData.Reinforcement.DefaultBarSizeList[k - 1];
							if (!(gv.Steel.iCurrBarSize < oCulvertData.Reinforcement.iMinBarSize))
							{
								if (!(gv.Steel.iCurrBarSize > oCulvertData.Reinforcement.iMaxBarSize))
								{
									db = ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType);
									if (oCulvertData.IsSpecificationCHBDC())
									{
                                        // CHBDC uses the full cover passed in plus half the mesh
                                        // diameter.
                                        xl = xdd + ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType) / 2.0;
									}
									else
									{
                                        // Other specifications cap the cover at 2.0 before adding
                                        // half the diameter. For example, xdd 3.0 and diameter
                                        // 0.25 give 2.0 + 0.125 = 2.125.
                                        xl = System.Math.Min(xdd, 2.0) + ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType) / 2.0;
									}
                                    if (oCulvertData.IsSpecificationCHBDC())
                                    {
                                        // a scales the candidate area by the CHBDC steel factor
                                        // and rFyRebar, over rAlpha1, the concrete factor, rFc and
                                        // a width of 12. b is a / rBeta1 and is subtracted in the
                                        // second rAten limit.
                                        a = oCulvertData.Reinforcement.DefaultSteelAreaList[k - 1] * oCulvertData.m_rResistanceFactorSteelCHBDC * gv.Steel.rFyRebar / (gv.AnalysisModel.rAlpha1 * oCulvertData.m_rResistanceFactorConcreteCHBDC * gv.Conc.rFc * 12.0);
                                        b = a / gv.AnalysisModel.rBeta1;
                                        // rAten is the smaller of 2.5·xl·bs and one third of (xdt
                                        // less cover, half a diameter and b) times bs.
                                        gv.Conc.rAten = System.Math.Min(2.5 * xl * bs, (xdt - xdd - ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType) * 0.5 - b) / 3.0 * bs);
                                    }
                                    else
                                    { 
                                        // Example: xl 2.125 and bs 4 give rAten = 2 × 2.125 × 4 =
                                        // 17.0.
                                        gv.Conc.rAten = 2.0 * xl * bs;
                                    }
									// STND and AREMA derive the allowable stress from
									// rZFactor·1000 over the cube root of xl·rAten, capped at
									// rFsMax. With xl 2.125 and rAten 17, the product 36.125 has a
									// cube root near 3.31.
									if ((oCulvertData.IsSpecificationSTND()) || (oCulvertData.IsSpecificationAREMA()))
									{
                                        if (oCulvertData.CulvertType == CulvertTypes.CastInPlace)
										{
											// Only cast-in-place culverts divide by this factor,
											// which grows with xl relative to 0.7·rDs.
											e = 1.0 + xl / 0.7 / gv.AnalysisModel.rDs;
											bsi = gv.Results.rZFactor * 1000.0 / e / Math.Pow(xl * gv.Conc.rAten, 0.3333);
										}
										else
										{
											bsi = gv.Results.rZFactor * 1000.0 / Math.Pow(xl * gv.Conc.rAten, 0.3333);
										}
										if (bsi > gv.Steel.rFsMax)
										{
											bsi = gv.Steel.rFsMax;
										}
									}
									else
									{
                                        // All other specifications use a fixed fraction FssLimit
                                        // of rFyRebar as the allowable stress.
                                        bsi = oCulvertData.FssLimit * gv.Steel.rFyRebar;
									}
									// bdi is stored in gv ahead of the stress calls; two-layer
									// entries use the library's effective two-layer diameter
									// instead of the single-mesh diameter.
									if (mm == 1)
									{
										gv.Steel.bdi = ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType);
									}
									else
									{
										gv.Steel.bdi = ReinforcementLibrary.GetEffectiveMeshDiameterForTwoLayers(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType);
									}
									// The candidate's own table area is the steel area handed to
									// the stress calculation.
									fcs = oCulvertData.Reinforcement.DefaultSteelAreaList[k - 1];
                                    if (oCulvertData.IsSpecificationCHBDC())
                                    {
                                        // For CHBDC the true-flag call runs first and its rFss is
                                        // saved in c, because the false-flag call next overwrites
                                        // rFss. c is later passed as the last argument of
                                        // Clause_8_12_3_2, so these two calls must stay in this
                                        // order.
                                        CalculateRebarStress(oCulvertData, true, xdt, xdp, xdm, xdd, fcs);
                                        c = gv.Steel.rFss;
                                    }
									CalculateRebarStress(oCulvertData, false, xdt, xdp, xdm, xdd, fcs);
									// e is recomputed here from xl and xdt - xl for the spacing
									// formula, independent of the cast-in-place factor above.
									e = 1.0 + xl / (0.7 * (xdt - xl));
									// A stress of 0.01 or less gives the maximum allowable
									// spacing, and for CHBDC a crack width of 0.
									if (gv.Steel.rFss <= 0.01) // Changed for 8.1
									{
										yfc = 99.99;
									}
									else
									{
										// The clamps write back into gv.Steel.rFss. The acceptance
										// tests and the stored rMaxBarStress therefore see the
										// clamped value: 60000 for LRFD 5th and rFsMax for LRFD
										// 6th.
										if (oCulvertData.IsSpecificationLRFD5th())
										{
											gv.Steel.rFss = System.Math.Min(gv.Steel.rFss, 60000.0);
										}
										else if (oCulvertData.IsSpecificationLRFD6th())
										{
											gv.Steel.rFss = System.Math.Min(gv.Steel.rFss, gv.Steel.rFsMax);
										}
										// Allowable spacing = 700·rExpFactor / (e · stress in ksi)
										// - 2·xl. For example, rExpFactor 1, e 1.5, rFss 30000 and
										// xl 2.125 give 700/45 - 4.25 ≈ 11.31.
										yfc = 700.0 * gv.Results.rExpFactor / (e * (gv.Steel.rFss / 1000.0)) - 2.0     * xl;
									}
                                    if (oCulvertData.IsSpecificationCHBDC())
                                    {
                                        if (gv.Steel.rFss <= 0.01)
                                        {
                                            d = 0.0;
                                        }
                                        else
                                        {
                                            // Inputs are converted to millimetres, mm² and MPa for
                                            // the clause function, and the resulting width is
                                            // converted back to inches.
                                            d = CHBDC_CSA_S6_06.Clause_8_12_3_2(ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType).IN_MM(), oCulvertData.Reinforcement.DefaultSteelAreaList[k - 1].IN2_MM2(), gv.Conc.rAten.IN2_MM2(), gv.Steel.rFss.PSI_MPA(), oCulvertData.SteelElasticity.KSI_MPA(), c.PSI_MPA()).MM_IN();
                                        }
                                    }
                                    // Acceptance differs by specification. CHBDC needs a crack
                                    // width below MaximumCrackWidthCHBDC; STND and AREMA need
                                    // stress below bsi; LRFD 7th or later needs both stress below
                                    // bsi and bs within yfc; any other specification needs only bs
                                    // within yfc.
                                    if (oCulvertData.IsSpecificationCHBDC())
                                    {
                                        if (d < oCulvertData.MaximumCrackWidthCHBDC)
                                        {
                                            found = true;
                                            break;
                                        }
                                    }
                                    else if (oCulvertData.IsSpecificationSTND() || oCulvertData.IsSpecificationAREMA())
									{
										if (gv.Steel.rFss < bsi)
										{
											found = true;
											break;
										}
									}
                                    else if (oCulvertData.IsSpecificationLRFD7thorLater())
                                    {
                                        if (gv.Steel.rFss < bsi && bs <= yfc)
                                        {
                                            found = true;
                                            break;
                                        }
                                    }
									else
									{
										if (bs <= yfc)
										{
											found = true;
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			// Without a passing entry no location is designed, and none of the per-location arrays
			// are touched.
			if (!found)
			{
				iSuccess = 0;
				return;
			}
			// gv.Steel.k is the 1-based design location; every per-location array is indexed at k
			// - 1.
			gv.Steel.k = 1;
		// ********** MAIN LOOP **********
            while (true)
            {
                // Wire design holds the spacing at rBarSpacingAsMaxReqd and varies size and layer
                // count over sDesignWires, in list order.
                if (wireDesign)
                {
                    // found and l are cleared per location. mm defaults to 1 in case the wire list
                    // is empty.
                    mm = 1;
                    l = false;
                    found = false;
                    foreach (ReinforcementLibrary.AnalysisWire wire in oCulvertData.Reinforcement.sDesignWires)            
                    {                                                                
                        gv.Steel.iCurrBarSize = wire.iSize;
                        mm = wire.iLayers;
                        // CALCULATE ICURRBARSIZE BASED ON ARRAY OF APPROPRIATE REBAR SIZE
                        fs = mm * ReinforcementLibrary.MeshArea(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType) * 12.0 / gv.Steel.rBarSpacingAsMaxReqd;
                        // These steps round fs to the nearest hundredth: 0.093 + 0.005 = 0.098,
                        // then 9.8, truncated to 9, then 0.09. fy only holds the truncated value.
                        fs += 0.005;
                        fs = fs * 100.0;
                        fy = (int)fs; // break fs into integer and real parts
                        fs = fy;
                        fs = fs / 100.0;                    
                        // Wires whose rounded area falls short of rAsCalc for this location are
                        // skipped and do not set l.
                        if (gv.Steel.rAsCalc[gv.Steel.k - 1] <= fs)
                        {
                            if (oCulvertData.IsSpecificationCHBDC())
                            {
                                hy = gv.Steel.fcov[gv.Steel.k - 1] + ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType) / 2.0;
                            }
                            else
                            {
                                // Same as xl in the first scan, but uses this location's cover
                                // fcov[k - 1].
                                hy = Math.Min(gv.Steel.fcov[gv.Steel.k - 1], 2.0) + ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType) / 2.0;
                            }
                            if (oCulvertData.IsSpecificationCHBDC())
                            {
                                a = fs * oCulvertData.m_rResistanceFactorSteelCHBDC * gv.Steel.rFyRebar / (gv.AnalysisModel.rAlpha1 * oCulvertData.m_rResistanceFactorConcreteCHBDC * gv.Conc.rFc * 12.0);
                                b = a / gv.AnalysisModel.rBeta1;
                                // Same rAten rule as the first scan, now with the rounded wire
                                // area, this location's fdt and fcov, and the fixed spacing.
                                gv.Conc.rAten = System.Math.Min(2.5 * hy * gv.Steel.rBarSpacingAsMaxReqd, (gv.Steel.fdt[gv.Steel.k - 1] - gv.Steel.fcov[gv.Steel.k - 1] - ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType) * 0.5 - b) / 3.0 * gv.Steel.rBarSpacingAsMaxReqd);
                            }
                            else
                            {
                                gv.Conc.rAten = 2.0 * hy * gv.Steel.rBarSpacingAsMaxReqd;
                            }
                        
                            // Unlike the first scan, no cast-in-place factor is applied here, and
                            // every specification starts from this formula.
                            bsi = gv.Results.rZFactor * 1000.0 / Math.Pow(hy * gv.Conc.rAten, 0.3333);
                            if (bsi > gv.Steel.rFsMax)
                            {
                                bsi = gv.Steel.rFsMax;
                            }
                            // When gv.Analysis.iz is 1, the allowable stress is never below 24000.
                            if ((gv.Analysis.iz == 1) && (bsi < 24000.0))
                            {
                                bsi = 24000.0;
                            }
                            // For LRFD 7th or later this replaces the value from the lines above,
                            // including the 24000 floor.
                            if (oCulvertData.IsSpecificationLRFD7thorLater())
                            {
                                bsi = oCulvertData.FssLimit * gv.Steel.rFyRebar;
                            }
                            // The parameters are overwritten with this location's values. They
                            // feed the stress calls and are later stored as rBarStressMoment and
                            // rBarStressThrust.
                            xdm = gv.Steel.fdm[gv.Steel.k - 1];
                            xdp = gv.Steel.fdp[gv.Steel.k - 1];
                            xdt = gv.Steel.fdt[gv.Steel.k - 1];
                            xdd = gv.Steel.fcov[gv.Steel.k - 1];

                            if (mm == 1)
                            {
                                gv.Steel.bdi = ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType);
                            }
                            else
                            {
                                gv.Steel.bdi = ReinforcementLibrary.GetEffectiveMeshDiameterForTwoLayers(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType);
                            }
                            // The rounded wire area, not the table area, is passed to the stress
                            // calls.
                            fcs = fs;
                            if (oCulvertData.IsSpecificationCHBDC())
                            {
                                CalculateRebarStress(oCulvertData, true, xdt, xdp, xdm, xdd, fcs);
                                c = gv.Steel.rFss;
                            }

                            CalculateRebarStress(oCulvertData, false, xdt, xdp, xdm, xdd, fcs);
                            e = 1.0 + hy / (0.7 * (xdt - hy));                                        
                                if (gv.Steel.rFss <= 0.01)
                                {
                                    yfc = 99.99;
                                }
                                else
                                {
                                    if (oCulvertData.IsSpecificationLRFD5th())
                                    {
                                        gv.Steel.rFss = System.Math.Min(gv.Steel.rFss, 60000.0);
                                    }
                                    else if (oCulvertData.IsSpecificationLRFD6th())
                                    {
                                        gv.Steel.rFss = System.Math.Min(gv.Steel.rFss, gv.Steel.rFsMax);
                                    }
                                    yfc = 700.0 * gv.Results.rExpFactor / (e * (gv.Steel.rFss / 1000.0)) - 2.0 * hy;
                                }
                            if (oCulvertData.IsSpecificationCHBDC())
                            {
                                if (gv.Steel.rFss <= 0.01)
                                {
                                    d = 0.0;
                                }
                                else
                                {
                                    d = CHBDC_CSA_S6_06.Clause_8_12_3_2(ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType).IN_MM(), fcs.IN2_MM2(), gv.Conc.rAten.IN2_MM2(), gv.Steel.rFss.PSI_MPA(), oCulvertData.SteelElasticity.KSI_MPA(), c.PSI_MPA()).MM_IN();
                                }
                            }
                            // l is set when a checked wire fails. For LRFD 7th or later it is set
                            // only when the stress passes but the spacing exceeds yfc; a wire that
                            // fails on stress marks nothing. l is not cleared when a later wire
                            // passes.
                            if (oCulvertData.IsSpecificationCHBDC())
                            {
                                if (d < oCulvertData.MaximumCrackWidthCHBDC)
                                {
                                    found = true;
                                    break;
                                }
                                l = true;
                            }
                            else if (oCulvertData.IsSpecificationSTND() || oCulvertData.IsSpecificationAREMA())
                            {
                                if (gv.Steel.rFss < bsi)
                                {
                                    found = true;
                                    break;
                                }
                                l = true;
                            }
                            else if (oCulvertData.IsSpecificationLRFD7thorLater())
                            {
                                if (gv.Steel.rFss < bsi)
                                {
                                    if (gv.Steel.rBarSpacingAsMaxReqd <= yfc)
                                    {
                                        found = true;
                                        break;
                                    }
                                    l = true;
                                }
                            }
                            else
                            {
                                if (gv.Steel.rBarSpacingAsMaxReqd <= yfc)
                                {
                                    found = true;
                                    break;
                                }
                                l = true;
                            }
                        }
                    }

                    // When no wire passes, the recorded results come from the last wire tried,
                    // with its size capped at iMaxBarSize.
                    if (!found)
                    {
                        if (gv.Steel.iCurrBarSize > oCulvertData.Reinforcement.iMaxBarSize)
                        {
                          gv.Steel.iCurrBarSize = oCulvertData.Reinforcement.iMaxBarSize;
                        }

                        iSuccess = 0;
                    }

			        // ServiceSteel entries for this location only grow. Each entry takes the
			        // larger of its current value and the area the last wire would give at the
			        // allowable spacing yfc, plus 0.005. For example, mm 1, area 0.031 and yfc 6
			        // give 0.062 + 0.005 = 0.067. Negative indices from ConvertKtoIndex are
			        // skipped.
			        if (l)
			        {
			            int[] arr = ConvertKtoIndex(gv.Steel.k);
                        foreach(int index in arr)
                        {
                            if (index >= 0)
                            {
                                xl = mm * ReinforcementLibrary.MeshArea(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType) * 12.0 / yfc + 0.005;
                                gv.Steel.ServiceSteel[index] = Math.Max(gv.Steel.ServiceSteel[index], xl);
                            }
                        }
                
			        }
			        // The stored spacing uses the same +100 two-layer encoding as
			        // DefaultBarSpacingList.
			        if (mm == 1)
			        {
				        gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] = gv.Steel.rBarSpacingAsMaxReqd;
			        }
			        else
			        {
				        gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] = gv.Steel.rBarSpacingAsMaxReqd + 100.0;
			        }
			        gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1] = gv.Steel.iCurrBarSize;
			        // Stresses are stored divided by 1000, in ksi.
			        gv.Steel.rAllowBarStress[gv.Steel.k - 1] = bsi / 1000.0;
			        gv.Steel.rMaxBarStress[gv.Steel.k - 1] = gv.Steel.rFss / 1000.0;
			        gv.Steel.rMaxCrackWidth[gv.Steel.k - 1] = d;
			        gv.Steel.rBarStressMoment[gv.Steel.k - 1] = xdm;
			        // The thrust is stored with its sign reversed from xdp.
			        gv.Steel.rBarStressThrust[gv.Steel.k - 1] = -xdp;
			        if (yfc > 99.99)
			        {
				        yfc = 99.99;
			        }
			        gv.Steel.rAllowBarSpacing[gv.Steel.k - 1] = yfc;
                    // Resets bs so that a following bar-design location with no qualifying table
                    // entry records a spacing of 0.
                    bs = 0.0;
                }
                else
                {
                    // Bar design tries each table entry at its own spacing bs, requiring only this
                    // location's rAsCalc. rBarSpacingAsMaxReqd is left unchanged.
                    l = false;
                    found = false;
			        for (k = 1; k <= oCulvertData.Reinforcement.DefaultSteelAreaList.Count; k++)
			        {
				        // Same decode and range checks as the first scan, but the area threshold
				        // here is rAsCalc[k - 1].
				        if (oCulvertData.Reinforcement.DefaultSteelAreaList[k - 1] >= gv.Steel.rAsCalc[gv.Steel.k - 1])
				        {
					        if (oCulvertData.Reinforcement.DefaultBarSpacingList[k - 1] > 100.0)
					        {
						        bs = oCulvertData.Reinforcement.DefaultBarSpacingList[k - 1] - 100.0;
						        mm = 2;
					        }
					        else
					        {
                                bs = oCulvertData.Reinforcement.DefaultBarSpacingList[k - 1];
                                mm = 1;
					        }
                            if (bs >= oCulvertData.ReinforcementLib.MinimumBarSpacing)
					        {
                                if (bs <= oCulvertData.ReinforcementLib.MaximumBarSpacing)
						        {
                                    gv.Steel.iCurrBarSize = oCulvertData.Reinforcement.DefaultBarSizeList[k - 1];
                                    if (!(gv.Steel.iCurrBarSize < oCulvertData.Reinforcement.iMinBarSize))
							        {
                                        if (!(gv.Steel.iCurrBarSize > oCulvertData.Reinforcement.iMaxBarSize))
								        {
                                            if (oCulvertData.IsSpecificationCHBDC())
                                            {
                                                hy = gv.Steel.fcov[gv.Steel.k - 1] + ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType) / 2.0;
                                            }
                                            else
                                            {
                                                hy = System.Math.Min(gv.Steel.fcov[gv.Steel.k - 1], 2.0) + ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType) / 2.0;
                                            }
                                            if (oCulvertData.IsSpecificationCHBDC())
                                            {
                                                a = oCulvertData.Reinforcement.DefaultSteelAreaList[k - 1] * oCulvertData.m_rResistanceFactorSteelCHBDC * gv.Steel.rFyRebar / (gv.AnalysisModel.rAlpha1 * oCulvertData.m_rResistanceFactorConcreteCHBDC * gv.Conc.rFc * 12.0);
                                                b = a / gv.AnalysisModel.rBeta1;
                                                gv.Conc.rAten = System.Math.Min(2.5 * hy * bs, (gv.Steel.fdt[gv.Steel.k - 1] - gv.Steel.fcov[gv.Steel.k - 1] - ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType) * 0.5 - b) / 3.0 * bs);
                                            }
                                            else
                                            {
                                                gv.Conc.rAten = 2.0 * hy * bs;
                                            }
                                            // Allowable stress follows the wire branch: no
                                            // cast-in-place factor, capped at rFsMax, floored at
                                            // 24000 when iz is 1, and replaced for LRFD 7th or
                                            // later.
                                            bsi = gv.Results.rZFactor * 1000.0 / System.Math.Pow(hy * gv.Conc.rAten, 0.3333);
									        if (bsi > gv.Steel.rFsMax)
									        {
										        bsi = gv.Steel.rFsMax;
									        }
									        if ((gv.Analysis.iz == 1) && (bsi < 24000.0))
									        {
										        bsi = 24000.0;
									        }
                                            if (oCulvertData.IsSpecificationLRFD7thorLater())
                                            {
                                                bsi = oCulvertData.FssLimit * gv.Steel.rFyRebar;
                                            }
									        xdm = gv.Steel.fdm[gv.Steel.k - 1];
									        xdp = gv.Steel.fdp[gv.Steel.k - 1];
									        xdt = gv.Steel.fdt[gv.Steel.k - 1];
									        xdd = gv.Steel.fcov[gv.Steel.k - 1];
									        if (mm == 1)
									        {
										        gv.Steel.bdi = ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType);
									        }
									        else
									        {
										        gv.Steel.bdi = ReinforcementLibrary.GetEffectiveMeshDiameterForTwoLayers(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType);
									        }
                                            // The table area of the candidate is passed to the
                                            // stress calls here, not a rounded one.
                                            fcs = oCulvertData.Reinforcement.DefaultSteelAreaList[k - 1];
                                            if (oCulvertData.IsSpecificationCHBDC())
                                            {
                                                CalculateRebarStress(oCulvertData, true, xdt, xdp, xdm, xdd, fcs);
                                                c = gv.Steel.rFss;
                                            }

                                            CalculateRebarStress(oCulvertData, false, xdt, xdp, xdm, xdd, fcs);
                                            e = 1.0 + hy / (0.7 * (xdt - hy));
                                            if (gv.Steel.rFss <= 0.01) // Changed for 8.1
                                            {
                                                yfc = 99.99;
                                            }
                                            else
                                            {
                                                if (oCulvertData.IsSpecificationLRFD5th())
                                                {
                                                    gv.Steel.rFss = Math.Min(gv.Steel.rFss, 60000.0);
                                                }
                                                else if (oCulvertData.IsSpecificationLRFD6th())
                                                {
                                                    gv.Steel.rFss = Math.Min(gv.Steel.rFss, gv.Steel.rFsMax);
                                                }
                                                yfc = 700.0 * gv.Results.rExpFactor / (e * (gv.Steel.rFss / 1000.0)) - 2.0 * hy;
                                            }
                                            if (oCulvertData.IsSpecificationCHBDC())
                                            {
                                                if (gv.Steel.rFss <= 0.01)
                                                {
                                                    d = 0.0;
                                                }
                                                else
                                                {
                                                    d = CHBDC_CSA_S6_06.Clause_8_12_3_2(ReinforcementLibrary.MeshDiameter(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType).IN_MM(), oCulvertData.Reinforcement.DefaultSteelAreaList[k - 1].IN2_MM2(), gv.Conc.rAten.IN2_MM2(), gv.Steel.rFss.PSI_MPA(), oCulvertData.SteelElasticity.KSI_MPA(), c.PSI_MPA()).MM_IN();
                                                }
                                            }
                                            // Same acceptance rules as the first scan. A failing
                                            // candidate sets l.
                                            if (oCulvertData.IsSpecificationCHBDC())
                                            {
                                                if (d < oCulvertData.MaximumCrackWidthCHBDC)
                                                {
                                                    found = true;
                                                    break;
                                                }
                                                l = true;
                                            }
                                            else if (oCulvertData.IsSpecificationSTND() || oCulvertData.IsSpecificationAREMA())
                                            {
                                                if (gv.Steel.rFss < bsi)
                                                {
                                                    found = true;
                                                    break;
                                                }
                                                l = true;
                                            }
                                            else if (oCulvertData.IsSpecificationLRFD7thorLater())
                                            {
                                                // Here LRFD 7th or later sets l when the stress
                                                // fails, and a candidate that passes stress but
                                                // fails spacing marks nothing. This is the opposite
                                                // of the wire branch.
                                                if (gv.Steel.rFss < bsi)
                                                {
                                                    if (bs <= yfc)
                                                    {
                                                        found = true;
                                                        break;
                                                    }
                                                }
                                                else
                                                {
                                                    l = true;
                                                }
                                            }
                                            else
                                            {
                                                if (bs <= yfc)
                                                {
                                                    found = true;
                                                    break;
                                                }
                                                else
                                                {
                                                    l = true;
                                                }
                                            }
								        }
							        }
						        }
					        }
				        }
			        }
                    // Unlike the wire branch, the bar size is not capped on failure. Results from
                    // the last candidate tried are still recorded.
                    if (!found)
                    {
			            iSuccess = 0; // ERROR EXIT
                    }
			        if (l)
			        {
                        int[] arr = ConvertKtoIndex(gv.Steel.k);
                        foreach (int index in arr)
                        {
                            if (index >= 0)
                            {

                                // Uses the candidate spacing bs rather than yfc for the service
                                // steel area.
                                xl = mm * ReinforcementLibrary.MeshArea(gv.Steel.iCurrBarSize, oCulvertData.Reinforcement.SpecType) * 12.0 / bs + 0.005;
                                gv.Steel.ServiceSteel[index] = Math.Max(gv.Steel.ServiceSteel[index], xl);
                            }
                        }
			        }
			        // Spacing is re-encoded with +100 for two layers, as in the wire branch.
			        if (mm == 1)
			        {
				        gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] = bs;
			        }
			        else
			        {
				        gv.Steel.rMasterRebarSpacingList[gv.Steel.k - 1] = bs + 100.0;
			        }
			        gv.Steel.iMasterRebarSizeList[gv.Steel.k - 1] = gv.Steel.iCurrBarSize;
			        gv.Steel.rAllowBarStress[gv.Steel.k - 1] = bsi / 1000.0;
			        gv.Steel.rMaxBarStress[gv.Steel.k - 1] = gv.Steel.rFss / 1000.0;
			        gv.Steel.rMaxCrackWidth[gv.Steel.k - 1] = d;
			        gv.Steel.rBarStressMoment[gv.Steel.k - 1] = xdm;
			        gv.Steel.rBarStressThrust[gv.Steel.k - 1] = -xdp;
			        if (yfc > 99.99)
			        {
				        yfc = 99.99;
			        }
			        gv.Steel.rAllowBarSpacing[gv.Steel.k - 1] = yfc;
                }

                // move on to the next location to design
                while (true)
                {
                    // Advances to the next location; the skip rules below can pass over several
                    // locations in one visit.
                    gv.Steel.k++;
                    // Locations run up to 9; reaching 10 ends the method with whatever iSuccess
                    // has accumulated.
                    if (gv.Steel.k >= 10)
                    {
                        return;
                    }

                    // With a bottom slab support setting, the bottom inside and outside locations
                    // are not designed.
                    if (oCulvertData.BottomSlabSupport != 0)
                    {
                        if (gv.Steel.k == (int)GlobalVariables.VertexNum.BottomInside)
                        {
                            continue;
                        }
                        if (gv.Steel.k == (int)GlobalVariables.VertexNum.BottomOutside)
                        {
                            continue;
                        }
                    }
                    // Single-box culverts skip the slope inside, bottom outside and slope outside
                    // locations.
                    if (oCulvertData.NumberOfBoxes == 1)
                    {
                        if (gv.Steel.k == (int)GlobalVariables.VertexNum.SlopeInside)
                        {
                            continue;
                        }
                        if (gv.Steel.k == (int)GlobalVariables.VertexNum.BottomOutside)
                        {
                            continue;
                        }
                        if (gv.Steel.k == (int)GlobalVariables.VertexNum.SlopeOutside)
                        {
                            continue;
                        }
                    }
                    // The middle inside location is designed only when ClearHeight is at least
                    // 6.0.
                    if (gv.Steel.k == (int)GlobalVariables.VertexNum.MiddleInside && oCulvertData.ClearHeight < 6.0)
                    {
                        continue;
                    }
                    // These four locations use the wire list; every other location that is
                    // designed searches the default table.
                    wireDesign = (gv.Steel.k == (int)GlobalVariables.VertexNum.Haunch) || (gv.Steel.k == (int)GlobalVariables.VertexNum.SlopeInside) || (gv.Steel.k == (int)GlobalVariables.VertexNum.BottomOutside) || (gv.Steel.k == (int)GlobalVariables.VertexNum.MiddleInside);
                    break;
                }
            }
		}

		// This function is used to help the code below know the number of critical sections 
		private int NumberOfCriticalSections(int mem)
		{
			// This function will return the number of critical sections in the mem section.
			if (mem == 1)
				return 4;
			else if (mem == 2)
				return 4;
			else if (mem == 4)
				return 4;
			else
				return 3;
		}

		// Returns the array address from the member and critical section index values
		public static int IndexIntoCriticalSectionArray(int mem, int critSec = 1)
		{
			// Members occupy slots 0 to 6 within each block of 7 per critical section. For
			// example, member 3, section 2 gives 2 + 7 = 9, and member 7, section 4 gives 27.
			return (mem - 1) + ((critSec - 1) * 7);
		}

		// This function parses out the pertinent info after the orig pgm calcs everything
		private void DesignAnalysisSummary(CulvertProject oCulvertData, CCulvert oCulvert, ref ResultsLibrary Results, out int iSuccess)
		{
			// index is reused for each member and critical section pair.
			int mem = 0;
			int index = 0;
			// Copy these parameters. 
			gv.CriticleSec.rFcAllow = 0.4 * gv.Conc.rFc;

            // Member numbers are 1-based and run up to iTotMembers. ValidCurrentMember filters
            // them by box count and design type.
            for (mem = 1; mem <= gv.AnalysisModel.iTotMembers; mem++)
			{
                if (ValidCurrentMember(mem, oCulvertData.NumberOfBoxes, oCulvertData.CulvertDesignType))
                {
                    // set the member thickness
                    if (mem == 1)
                        gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcExtThick;
                    // The non-short-circuit | on bools gives the same result as ||. Members 2 and
                    // 5, 3 and 6, and 4 and 7 share a thickness.
                    if ((mem == 2) | (mem == 5))
                        gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcTopThick;
                    if ((mem == 3) | (mem == 6))
                        gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcIntThick;
                    if ((mem == 4) | (mem == 7))
                        gv.AnalysisModel.rMemberThick = gv.AnalysisModel.rCalcBotThick;

                    // for each member get the number of critical sections to evaluate
                    // for this member.
                    int ncritSec = NumberOfCriticalSections(mem);

                    // for each of these critical sections we want to copy the following params to the OG names, then 
                    // move forward with the analysis. THen when done with the analysis we will drop down and pull the data
                    // out for the next iteration. 
                    for (int critSec = 1; critSec <= ncritSec; critSec++)
                    {

                        // find the right index into these arrays
                        index = IndexIntoCriticalSectionArray(mem, critSec);

                        // Each pass overwrites the same scalar fields. After both loops they hold
                        // the values of the last valid member's last critical section.
                        if (oCulvertData.DesignMethod == DesignMethodTypes.LoadFactor)
                        {
                            gv.Results.rDesignMoment = gv.Results.rMuMApplied[index];
                            gv.Results.rCorrAxialForce = gv.Results.rPuPCorr[index];
                            gv.Results.rDesignShear = gv.Results.rVuVApplied[index];
                            gv.Results.rCorrMomentShr = gv.Results.rMuCorr[index];
                            gv.Results.rPo = gv.Results.rP0Eccent[index];
                            gv.Results.rFlexuralCap = gv.Results.rMuPureFlexure[index];
                            gv.Results.rPb = gv.Results.rPbal[index];
                            gv.Steel.rAs = gv.Steel.rSteelAreaPerFt[index];
                            gv.CriticleSec.rDesignShearStress = gv.Results.rVstressApplied[index];
                            gv.Results.rAllowMoment = gv.Results.rMuAllow[index];

                        }

                        // Service-load design also copies rDs and cj. Design methods other than
                        // these two copy nothing.
                        if (oCulvertData.DesignMethod == DesignMethodTypes.ServiceLoad)
                        {
                            gv.Results.rDesignMoment = gv.Results.rMuMApplied[index];
                            gv.Results.rCorrAxialForce = gv.Results.rPuPCorr[index];
                            gv.Results.rDesignShear = gv.Results.rVuVApplied[index];
                            gv.Results.rCorrMomentShr = gv.Results.rMuCorr[index];
                            gv.CriticleSec.rDesignShearStress = gv.Results.rVstressApplied[index];
                            gv.CriticleSec.rFcDesign = gv.Results.rCompStressApplied[index];
                            gv.Steel.rAs = gv.Steel.rSteelAreaPerFt[index];
                            gv.AnalysisModel.rDs = gv.CriticleSec.rDsCritSec[index];
                            gv.AnalysisModel.cj = gv.Results.pcj[index];
                        }
                    }

                }
            }

           // iSuccess comes only from SelectBars; the copying loop above never fails.
           SelectBars(oCulvertData, oCulvert, ref Results, out iSuccess);

            // The bar schedule and tenth-point steps run only when their printout flags are
            // nonzero, and they do not change iSuccess.
            if (gv.Steel.uBarSchedPrintout != 0)
            {
               Reinforcement.BarSchedule.GenerateBarSchedule(oCulvertData, ref gv, ref oCulvert);
            }
            if (gv.Results.uTenthPointPrintout != 0)
            {
                 DisplayPVMTenthPts(oCulvertData.NumberOfBoxes, oCulvertData.CulvertDesignType, oCulvertData.DesignMethod);
            }
		}

        

        /// <summary>
        /// Reverses the sign of the positive and negative P tenth-point arrays in place for each
        /// valid member. Only the array set matching the design method is changed. Calling it twice
        /// restores the original signs.
        /// </summary>
        private void DisplayPVMTenthPts(int nCells, CulvertDesignTypes CulvertType, DesignMethodTypes method)
        {
            if (method == DesignMethodTypes.ServiceLoad)
            {
                for (int mem = 1; mem <= gv.AnalysisModel.iTotMembers; mem++)
                {
                    if (ValidCurrentMember(mem, nCells, CulvertType))
                    {
                        for (int ten = 0; ten < 11; ten++)
                        {
                            // Eleven points (0 to 10) per member in blocks of 12. For example,
                            // member 2, point 10 is index 22.
                            int index = ten + (mem - 1) * 12;
                            gv.Results.rPposSLDTenth[index] = (-gv.Results.rPposSLDTenth[index]);
                            gv.Results.rPnegSLDTenth[index] = (-gv.Results.rPnegSLDTenth[index]);
                        }
                    }
                }
            }
            if (method == DesignMethodTypes.LoadFactor)
            {
                for (int mem = 1; mem <= gv.AnalysisModel.iTotMembers; mem++)
                {
                    if (ValidCurrentMember(mem, nCells, CulvertType))
                    {
                        for (int ten = 0; ten < 11; ten++)
                        {
                            int index = ten + (mem - 1) * 12;
                            gv.Results.rPposLFDTenth[index] = (-gv.Results.rPposLFDTenth[index]);
                            gv.Results.rPnegLFDTenth[index] = (-gv.Results.rPnegLFDTenth[index]);
                        }
                    }
                }
            }
        }
        
	}

}

/*
 * Computes the allowable bending moment of a culvert wall or slab strip from its axial force, by
 * one of two design methods. Both read section, concrete and steel values from the shared gv
 * object, including gv.Results.rCorrAxialForce, so those must be filled in before either method is
 * called. Both write back rAllowMoment, rPureFlexure and usually rPhiFactor. The LRFD method
 * either uses a closed-form expression or interpolates along a straight-line interaction diagram
 * built from a few key points. The STND method builds a simpler three-point diagram. Throughout,
 * the 12.0 factor acts as the width of the strip.
 */
namespace SolmeVan
{
	public partial class CCulvertAnalysis
	{
		private void ComputeAllowableMomentLRFD(CulvertProject oCulvertData)
		{
			double rAuxiliar;
			if (oCulvertData.UseLRFDEq12_10_4_2_4a_1)
			{
				gv.Analysis.rPhiFactor = gv.AnalysisModel.rPhiMoment;
				// rAuxiliar is the compression block depth: the concrete must balance the scaled
				// axial force plus the steel force As·fy.
				rAuxiliar = ((oCulvertData.NuMultiplier * gv.Results.rCorrAxialForce * 1000.0) + gv.Steel.rAs * gv.Steel.rFyRebar) / (gv.Conc.rAlpha1 * 12.0 * gv.Conc.rFc);
				// The first term is the factored steel couple about the block centroid. The second
				// is the axial force acting about mid-thickness: (h − a)/2 inches, so the 12 is
				// doubled to 24.
				gv.Results.rAllowMoment = gv.Analysis.rPhiFactor * gv.Steel.rAs * gv.Steel.rFyRebar * (gv.AnalysisModel.rDs - rAuxiliar / 2.0) / 12000.0 + oCulvertData.NuMultiplier * gv.Results.rCorrAxialForce * (gv.AnalysisModel.rMemberThick - rAuxiliar) / 24.0;

				rAuxiliar = (gv.Steel.rAs * gv.Steel.rFyRebar) / (gv.Conc.rAlpha1 * gv.Conc.rFc * 12.0);
				// This is the pure flexure capacity with no axial force. It uses the block depth
				// for steel force alone.
				gv.Results.rPureFlexure = gv.AnalysisModel.rPhiMoment * gv.Steel.rAs * gv.Steel.rFyRebar * (gv.AnalysisModel.rDs - 0.5 * rAuxiliar) / 12000.0;
			}
			else
			{
				double rAxialStrTension, rAxialStrCompression, rMomentStrCompression, rMomentStrTension;

				//   'balanced strain
				rAuxiliar = gv.AnalysisModel.rBeta1 * (gv.Conc.rEcu * gv.Steel.rEs * gv.AnalysisModel.rDs) / (gv.Conc.rEcu * gv.Steel.rEs + gv.Steel.rFyRebar);
				// Moments are taken about mid-thickness: the concrete force acts at (h − a)/2 and
				// the steel at ds − h/2.
				rMomentStrCompression = (gv.Conc.rAlpha1 * gv.Conc.rFc * 12.0 * rAuxiliar * (gv.AnalysisModel.rMemberThick - rAuxiliar) * 0.5 + gv.Steel.rAs * gv.Steel.rFyRebar * (gv.AnalysisModel.rDs - 0.5 * gv.AnalysisModel.rMemberThick)) / 12000.0;
				rAxialStrCompression = (gv.Conc.rAlpha1 * gv.Conc.rFc * 12.0 * rAuxiliar - gv.Steel.rAs * gv.Steel.rFyRebar) / 1000.0;

				//   'tesile strain
				rAuxiliar = gv.AnalysisModel.rBeta1 * (gv.Conc.rEcu * gv.AnalysisModel.rDs) / (gv.Conc.rEcu + gv.Steel.rEtl);
				rMomentStrTension = (gv.Conc.rAlpha1 * gv.Conc.rFc * 12.0 * rAuxiliar * (gv.AnalysisModel.rMemberThick - rAuxiliar) * 0.5 + gv.Steel.rAs * gv.Steel.rFyRebar * (gv.AnalysisModel.rDs - 0.5 * gv.AnalysisModel.rMemberThick)) / 12000.0;
				rAxialStrTension = (gv.Conc.rAlpha1 * gv.Conc.rFc * 12.0 * rAuxiliar - gv.Steel.rAs * gv.Steel.rFyRebar) / 1000.0;

				//   'compute pure compression strength
				gv.Results.rPo = (gv.Conc.rAlpha1 * gv.Conc.rFc * (12.0 * gv.AnalysisModel.rMemberThick - gv.Steel.rAs) + gv.Steel.rAs * gv.Steel.rFyRebar) / 1000.0;

				rAuxiliar = (gv.Steel.rAs * gv.Steel.rFyRebar) / (gv.Conc.rAlpha1 * gv.Conc.rFc * 12.0);
				gv.Results.rPureFlexure = gv.Steel.rAs * gv.Steel.rFyRebar * (gv.AnalysisModel.rDs - 0.5 * rAuxiliar) / 12000.0;

				// For a compression-controlled force, the moment falls linearly from the balanced
				// point to zero at Po. For example, Po=100, Pb=40, Mb=20 and N=70 give 20·30/60 =
				// 10 before phi.
				if (gv.Results.rCorrAxialForce >= rAxialStrCompression)
				{
					gv.Analysis.rPhiFactor = oCulvertData.PMDiagramPhiFactorComp;
					// When Table 12.5.5 applies, phi is 0.9 for cast-in-place, 0.95 for a full
					// bottom slab, and 1 otherwise. The other branches repeat this rule.
					if (oCulvertData.UseTable12_5_5forPM)
					{
						if (oCulvertData.CulvertType == CulvertTypes.CastInPlace)
						{
							gv.Analysis.rPhiFactor = 0.9;
						}
						else
						{
							if (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
								gv.Analysis.rPhiFactor = 0.95;
							else
								gv.Analysis.rPhiFactor = 1;
						}
					}
					// This guard avoids division by zero when Po equals the balanced axial
					// strength.
					if (gv.Results.rPo - rAxialStrCompression != 0)
						gv.Results.rAllowMoment = gv.Analysis.rPhiFactor * rMomentStrCompression * (gv.Results.rPo - gv.Results.rCorrAxialForce) / (gv.Results.rPo - rAxialStrCompression);
					else
						gv.Results.rAllowMoment = gv.Analysis.rPhiFactor * rMomentStrCompression;
				}
				else if (gv.Results.rCorrAxialForce <= rAxialStrTension)
				{
					// Below the tension-limit axial force, the moment is interpolated between
					// unfactored pure flexure at zero axial force and the tension-limit point.
					gv.Analysis.rPhiFactor = oCulvertData.PMDiagramPhiFactorTens;
					if (oCulvertData.UseTable12_5_5forPM)
					{
						if (oCulvertData.CulvertType == CulvertTypes.CastInPlace)
						{
							gv.Analysis.rPhiFactor = 0.9;
						}
						else
						{
							if (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
								gv.Analysis.rPhiFactor = 0.95;
							else
								gv.Analysis.rPhiFactor = 1;
						}
					}
					//hesapluyor 
					if (rAxialStrTension != 0)
					{
						gv.Results.rAllowMoment = (rMomentStrTension - gv.Results.rPureFlexure) * (gv.Results.rCorrAxialForce / rAxialStrTension) + gv.Results.rPureFlexure;
						gv.Results.rAllowMoment *= gv.Analysis.rPhiFactor;
					}
					else
						gv.Results.rAllowMoment = gv.Analysis.rPhiFactor * gv.Results.rPureFlexure;
				}
				else
				{
					// Between the tension-limit and balanced points, the moment is interpolated
					// linearly on the axial force. This branch runs only when the two points have
					// different axial strengths.
					if (rAxialStrCompression - rAxialStrTension != 0)
					{
						gv.Results.rAllowMoment = (rMomentStrTension - rMomentStrCompression) * ((gv.Results.rCorrAxialForce - rAxialStrCompression) / (rAxialStrTension - rAxialStrCompression)) + rMomentStrCompression;
						if (oCulvertData.UseTable12_5_5forPM)
						{
							if (oCulvertData.CulvertType == CulvertTypes.CastInPlace)
							{
								gv.Analysis.rPhiFactor = 0.9;
							}
							else
							{
								if (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
									gv.Analysis.rPhiFactor = 0.95;
								else
									gv.Analysis.rPhiFactor = 1;
							}
						}
						else
						{
							// Without the table, phi rises linearly from the compression phi by up
							// to 0.15 toward the tension end. For example, halfway with a
							// compression phi of 0.75 gives 0.825. When the two moments coincide,
							// the axial-force ratio is used instead.
							if (rMomentStrTension - rMomentStrCompression != 0)
								gv.Analysis.rPhiFactor = (gv.Results.rAllowMoment - rMomentStrCompression) / (rMomentStrTension - rMomentStrCompression) * 0.15 + oCulvertData.PMDiagramPhiFactorComp;
							else
								gv.Analysis.rPhiFactor = (gv.Results.rCorrAxialForce - rAxialStrCompression) / (rAxialStrTension - rAxialStrCompression) * 0.15 + oCulvertData.PMDiagramPhiFactorComp;
						}

						//hesapluyor
						gv.Results.rAllowMoment *= gv.Analysis.rPhiFactor;
					}
					else
					{
						// In this case the two points have equal axial strength, so the
						// tension-limit moment is used directly.
						gv.Analysis.rPhiFactor = oCulvertData.PMDiagramPhiFactorTens;
						if (oCulvertData.UseTable12_5_5forPM)
						{
							if (oCulvertData.CulvertType == CulvertTypes.CastInPlace)
							{
								gv.Analysis.rPhiFactor = 0.9;
							}
							else
							{
								if (oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
									gv.Analysis.rPhiFactor = 0.95;
								else
									gv.Analysis.rPhiFactor = 1;
							}
						}

						gv.Results.rAllowMoment = gv.Analysis.rPhiFactor * rMomentStrTension;
					}
				}

				// Pure flexure is factored only here, because the interpolations above need its
				// unfactored value.
				gv.Results.rPureFlexure *= gv.AnalysisModel.rPhiMoment;

				// When axial thrust is ignored, the diagram result is overwritten by factored pure
				// flexure.
				if (oCulvertData.IgnoreAxialThrust)
				{
					gv.Results.rAllowMoment = gv.Results.rPureFlexure;
					gv.Analysis.rPhiFactor = gv.AnalysisModel.rPhiMoment;
				}
			}
		}

		private void ComputeAllowableMomentSTND(CulvertProject oCulvertData)
		{
			// Pure compression here uses a fixed 0.70 factor and a 0.85 stress block, not alpha1.
			gv.Results.rPo = 0.70 * (0.85 * gv.Conc.rFc * (12.0 * gv.AnalysisModel.rMemberThick - gv.Steel.rAs) + gv.Steel.rAs * gv.Steel.rFyRebar) / 1000.0;

			double rAuxiliar;
			double rB = gv.Conc.rEcu * gv.Steel.rEs / (gv.Conc.rEcu * gv.Steel.rEs + gv.Steel.rFyRebar) * gv.AnalysisModel.rBeta1 * gv.AnalysisModel.rDs;
			// Outside AREMA, rPhiFactor keeps whatever value gv.Analysis already holds.
			if (oCulvertData.IsSpecificationAREMA()) gv.Analysis.rPhiFactor = 0.9;
			gv.Results.rPb = gv.Analysis.rPhiFactor * (0.85 * gv.Conc.rFc * 12.0 * rB - gv.Steel.rAs * gv.Steel.rFyRebar) / 1000.0;
			gv.Results.rMb = gv.Analysis.rPhiFactor * (0.85 * gv.Conc.rFc * 12.0 * rB * (gv.AnalysisModel.rMemberThick - rB) * 0.5 + gv.Steel.rAs * gv.Steel.rFyRebar * (gv.AnalysisModel.rDs - 0.5 * gv.AnalysisModel.rMemberThick)) / 12000.0;

			rAuxiliar = gv.Steel.rAs * gv.Steel.rFyRebar / 0.85 / gv.Conc.rFc / 12.0;
			gv.Results.rPureFlexure = gv.AnalysisModel.rPhiMoment * gv.Steel.rAs * gv.Steel.rFyRebar * (gv.AnalysisModel.rDs - 0.5 * rAuxiliar) / 12000.0;

			if (!oCulvertData.IgnoreAxialThrust)
			{
				// For finite values, exactly one of these three comparisons holds. Above Pb the
				// moment drops linearly to zero at Po; below Pb it runs from pure flexure at zero
				// axial force to Mb.
				if (gv.Results.rCorrAxialForce == gv.Results.rPb)
					gv.Results.rAllowMoment = gv.Results.rMb;
				if (gv.Results.rCorrAxialForce > gv.Results.rPb)
					gv.Results.rAllowMoment = (gv.Results.rPo - gv.Results.rCorrAxialForce) * gv.Results.rMb / (gv.Results.rPo - gv.Results.rPb);
				if (gv.Results.rCorrAxialForce < gv.Results.rPb)
					gv.Results.rAllowMoment = (gv.Results.rMb - gv.Results.rPureFlexure) * gv.Results.rCorrAxialForce / gv.Results.rPb + gv.Results.rPureFlexure;
			}
			else
			{
				// With thrust ignored, the moment is pure flexure, already factored by rPhiMoment.
				gv.Results.rAllowMoment = gv.Results.rPureFlexure;
			}
		}
	}
}

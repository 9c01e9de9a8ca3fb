/*
 * Copies critical-section depths from gv.CriticleSec into gv.Steel.dnf and gv.Steel.dnl for a
 * numbered member, choosing the set by the project's flexure critical-section location, and
 * supplies two linear interpolation helpers. Member numbers outside those tested leave both values
 * as they were.
 */
using System;
using System.Windows.Forms;

namespace SolmeVan
{
    /// <summary>
    /// Summary description for CCulvertAnalysis.
    /// </summary>
    public partial class CCulvertAnalysis
    {
        private void AdjustCriticalSectionForHaunches(int iCurrMem, CulvertProject oCulvertData)
        {
            // At the face of support only dn1 to dn4 are used; any other location uses dn5 to
            // dn12.
            if (oCulvertData.FlexureCriticalSectionLocation == FlexureCriticalSectionLocations.FaceOfSupport)
            {		
                if (iCurrMem == 1 || iCurrMem == 3 || iCurrMem == 6) 
                {
                    gv.Steel.dnf = gv.CriticleSec.dn2;
                    gv.Steel.dnl = gv.CriticleSec.dn1;
                }
                if (iCurrMem == 2 || iCurrMem == 4) gv.Steel.dnf = gv.CriticleSec.dn3;		
                if (iCurrMem == 2 || iCurrMem == 4 || iCurrMem == 5 || iCurrMem == 7) gv.Steel.dnl = gv.CriticleSec.dn4;
                if (iCurrMem == 5 || iCurrMem == 7) gv.Steel.dnf = gv.CriticleSec.dn4;
                // These single-box overrides must stay after the general assignments, since they
                // replace the dnl set above; for member 2 with one box, dnl becomes dn3 instead of
                // dn4.
                if (oCulvertData.NumberOfBoxes == 1 && iCurrMem == 2) gv.Steel.dnl = gv.CriticleSec.dn3;
                if (oCulvertData.NumberOfBoxes == 1 && iCurrMem == 4) gv.Steel.dnl = gv.CriticleSec.dn3;
            }
            else
            {            
                if (iCurrMem == 1)
                {
                    gv.Steel.dnf = gv.CriticleSec.dn8;
                    gv.Steel.dnl = gv.CriticleSec.dn6;
                }

                if (iCurrMem == 3 || iCurrMem == 6)
                {
                    gv.Steel.dnf = gv.CriticleSec.dn10;
                    gv.Steel.dnl = gv.CriticleSec.dn7;
                }

                if (iCurrMem == 2) gv.Steel.dnf = gv.CriticleSec.dn5;
                if (iCurrMem == 2 || iCurrMem == 5) gv.Steel.dnl = gv.CriticleSec.dn11;
                if (iCurrMem == 5) gv.Steel.dnf = gv.CriticleSec.dn11;
                if (iCurrMem == 4) gv.Steel.dnf = gv.CriticleSec.dn9;
                if (iCurrMem == 4 || iCurrMem == 7) gv.Steel.dnl = gv.CriticleSec.dn12;
                if (iCurrMem == 7) gv.Steel.dnf = gv.CriticleSec.dn12;
                // Same single-box override as above, giving members 2 and 4 the same depth at both
                // ends (dn5 and dn9).
                if (oCulvertData.NumberOfBoxes == 1 && iCurrMem == 2) gv.Steel.dnl = gv.CriticleSec.dn5;
                if (oCulvertData.NumberOfBoxes == 1 && iCurrMem == 4) gv.Steel.dnl = gv.CriticleSec.dn9;
            }
        }

	    // interpolate between Y1 & Y2 result
        private double Interpolate( double Y1, double Y2, double perIncrease)
        {
            // Starting at Y1 means a NaN fraction, which fails every comparison below, returns Y1.
            double pInterpIncrease = Y1;
            if (Y1 == Y2)
            {
                pInterpIncrease = Y1;
            }
            else if (0.0f <= perIncrease && perIncrease <= 1.0f)
            {
                pInterpIncrease = ((Y2 - Y1) * perIncrease) + Y1;
            }
            else if (perIncrease < 0.0f)
            {
                // A negative fraction is mirrored, so -0.3 gives the same result as 0.3.
                pInterpIncrease = ((Y2 - Y1) * Math.Abs(perIncrease)) + Y1;
            }
            else if (perIncrease > 1.0f)
            {
                // Above 1 the line is extended past Y2; with Y1=10, Y2=20 and 1.5 the result is
                // 10*0.5+20=25.
                pInterpIncrease = ((Y2 - Y1) * (perIncrease - 1)) + Y2;
            }
            return pInterpIncrease;
        }

        private double Interpolate(double Y1, double Y2, double X1, double X2, double relLoc)
        {		
            //This function is to interpolate within the the culvert spans. 
            //Here, the X2 is maximum culvert span length during the design
            //relLoc is the location of culvert live load placement length relative to the span considered

            double pLiveLoadInterpIncrease;
            double pLiveLoadInterpIncreaseSlope,pLiveLoadInterpIncreaseIntercept;
            // Outside the X1 to X2 range no extrapolation is done and Y1 is returned.
            if (X1 <= relLoc && relLoc <= X2)
            {
                pLiveLoadInterpIncreaseSlope = (Y2 - Y1) / (X2 - X1);
                pLiveLoadInterpIncreaseIntercept = Y1 - (pLiveLoadInterpIncreaseSlope * X1);
                // Equal to Y1 + (relLoc - X1) * slope; with Y1=1, Y2=2, X1=0, X2=10 and relLoc=5,
                // the slope is 0.1 and the result 1.5.
                pLiveLoadInterpIncrease = (pLiveLoadInterpIncreaseSlope * relLoc) + pLiveLoadInterpIncreaseIntercept;
            }
            else
            {
                pLiveLoadInterpIncrease = Y1;
            }
            return pLiveLoadInterpIncrease;
        }

    }
}

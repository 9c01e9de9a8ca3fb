using System;
using SolmeVan.Structural_Model;

namespace SolmeVan.Critical_Sections
{
    public class CriticalSection
    {
        public double FillDepth;

        public string TruckName;

        public string MomDesignString;
        public string ShearDesignString;

        public int MemberNumber;

        public float MemberThickness;

        public string MemberString;

        public string Location;
        public float DesignMoment;
        public float AxialForce;
        public float DesignShear;

        public float ResistingMoment;

        //PSL
        public float Ds;
        public float Ma;
        public float PhiVn;

        public float DesignCompStress;
        public float AllowCompStress;

        public float DesignShearStress;
        public float AllowShearStress;

        public float AsProv;

        public string LoadRatingFlag;
        public float InvLoadRatingMoment;
        public float OperLoadRatingMoment;

        //LFD
        public float VcAllow;
        public float VsAllow;

        public float AvRequired;

        public float AvProvided;

        public float AvMin;

        public float AvSpacing;

        public float AsMin;

        public float Mcr;

        public float PhiMoment;

        public float InvLoadRatingShear;
        public float OperLoadRatingShear;

        //Simplified shear analysis
        public float CritDistMoment;
        public float CritDistShear;
        public float CorrMomentShear;

        public float Dv; // in

        //General shear analysis
        public float BetaShear; // dimensionless
        public float ThetaShear; //deg

        public float CorrThrustShear; // for general shear analysis
        public ShearCalculationMethods ShearCalcMethod;
        public ControllingCase ControlingCase;



        /// <summary>
        /// Everything is stored as float. Ratings become 1000 when the float design moment or shear
        /// is exactly zero.
        /// </summary>
        public void SetSLDCriticalSection(int iCurrMem, GlobalVariables gv, string btype, string location, double Va, double rInventoryRatingMoment, double rOperatingRatingMoment, double rInventoryRatingShear, double rOperatingRatingShear)
        {
            MemberNumber = iCurrMem;
            MemberThickness = (float)gv.AnalysisModel.rMemberThick;
            MemberString = btype;
            Location = location; // EC5.8.8
            DesignMoment = (float)gv.Results.rDesignMoment; // EC5.8.20
            AxialForce = (float)gv.Results.rCorrAxialForce; // EC5.8.21
            DesignShear = (float)gv.Results.rDesignShear; // EC5.8.22


            DesignCompStress = (float)gv.CriticleSec.rFcDesign; // EC5.8.23
            AllowCompStress = (float)gv.CriticleSec.rFcAllow; // EC5.8.24

            DesignShearStress = (float)gv.CriticleSec.rDesignShearStress; // EC5.8.25
            AllowShearStress = (float)Va; // EC5.8.26

            AsProv = (float)gv.Steel.rAs; // EC5.8.27


            // The zero test applies to the float value already cast above.
            InvLoadRatingMoment = DesignMoment == 0 ? 1000f : (float)rInventoryRatingMoment; // EC5.8.32
            OperLoadRatingMoment = DesignMoment == 0 ? 1000f : (float)rOperatingRatingMoment; // EC5.8.33

            InvLoadRatingShear = DesignShear == 0 ? 1000f : (float)rInventoryRatingShear; // EC5.8.33
            OperLoadRatingShear = DesignShear == 0 ? 1000f : (float)rOperatingRatingShear; // EC5.8.33

        }

        public void SetLFDCriticalSection(int iCurrMem, GlobalVariables gv, string btype, string location, bool UseMaxMomentWithMaxShear, double rDistMomLoc, double rDistShrLoc, double Va, double rDv, double rBeta, double rTheta, double rAsMinReqd, double rVcAll, double rVsAll, double rAvProvd, double rAvMinReqd, double rAvMaxSpacing, double rInventoryRatingMoment, double rOperatingRatingMoment, double rInventoryRatingShear, double rOperatingRatingShear, bool PosDesignMoment)
        {
            MemberNumber = iCurrMem;
            MemberThickness = (float)gv.AnalysisModel.rMemberThick;
            MemberString = btype;
            Location = location; // EC5.8.8
            CritDistMoment = (float)rDistMomLoc;
            CritDistShear = (float)rDistShrLoc;
            //Capped results log the INTERNAL TENSION - a careful look at how capping was done shows this is trivially negative if caped at some positive number - ie we have some internal tension
            //and trivially positive if the VISIBLE THEOREITICALL NEGATIVE MOMENT is smaller than the cap.
            //This could be due to RC beam theroy or Simplified... its not clear.
            //It should always be negative. Hence the correciton step.
            DesignMoment = PosDesignMoment ? (float)Math.Min(gv.Results.rDesignMoment, 0) : (float)gv.Results.rDesignMoment;
            // With PosDesignMoment, DesignMoment above is clamped to zero or below. A positive gv
            // moment therefore stores 0, which then sets both moment ratings to 1000 and
            // MomDesignString to "#".
            AxialForce = (float)gv.Results.rCorrAxialForce; // EC5.8.21
            DesignShear = (float)gv.Results.rDesignShear; // EC5.8.22
            // This reads the unclamped rDesignMoment, so it can be positive while DesignMoment is
            // 0.
            CorrMomentShear = UseMaxMomentWithMaxShear ? (float)gv.Results.rDesignMoment : (float)gv.Results.rCorrMomentShr;
            CorrThrustShear = (float)gv.Results.rCorrAxialForce;
            ShearCalcMethod = gv.Analysis.eShearCalcMethod;

            ResistingMoment = (float)gv.Results.rFlexuralCap;

            Ds = (float)gv.AnalysisModel.rDs;

            Ma = (float)gv.Results.rAllowMoment;
            PhiMoment = (float)gv.Analysis.rPhiFactor;

            PhiVn = (float)gv.CriticleSec.vu; // LFD.22

            DesignShearStress = (float)gv.CriticleSec.rDesignShearStress; // EC5.8.25
            AllowShearStress = (float)Va; // EC5.8.26

            Dv = (float)rDv;
            BetaShear = (float)rBeta;
            ThetaShear = (float)rTheta;

            AsProv = (float)gv.Steel.rAs; // EC5.8.27

            AsMin = (float)rAsMinReqd;

            Mcr = (float)gv.Results.rMcrCalc;

            VcAllow = (float)rVcAll;
            VsAllow = (float)rVsAll;
            AvProvided = (float)rAvProvd;
            AvMin = (float)rAvMinReqd;
            AvSpacing = (float)rAvMaxSpacing;


            // These tests use the clamped float DesignMoment, not the gv value.
            InvLoadRatingMoment = DesignMoment != 0 ? (float)rInventoryRatingMoment : 1000f;
            OperLoadRatingMoment = DesignMoment != 0 ? (float)rOperatingRatingMoment : 1000f;

            //Left these notations and allowed them to cap at 1000 since its a best practice, but an argument can be made that removing this would be prefferable. 
            MomDesignString = DesignMoment != 0 ? "" : "#";


            // Shear is not clamped, so only an exactly zero float shear takes 1000 and "#".
            InvLoadRatingShear = DesignShear != 0 ? (float)rInventoryRatingShear : 1000f;
            OperLoadRatingShear = DesignShear != 0 ? (float)rOperatingRatingShear : 1000f;

            //Left these notations and allowed them to cap at 1000 since its a best practice, but an argument can be made that removing this would be prefferable. 
            ShearDesignString = DesignShear != 0 ? "" : "#";
        }
    }
}

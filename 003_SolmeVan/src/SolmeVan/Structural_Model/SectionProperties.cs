namespace SolmeVan.Structural_Model
{
    public static class SectionProperties
    {
        /// <summary>
        /// Returns a fixed 18 by 4 table that does not depend on the culvert geometry. Beams 1 to 4
        /// take two rows each and beams 5 to 14 one row each. The last two columns of each row hold
        /// either 0 and 0 or 1 and 2.
        /// </summary>
        public static int[,] CreatePointer()
        {
            int[,] Pointer = new int[18, 4];
            //Element No, K22 indx, R22 indx, R12 indx
            Pointer[0, 0] = 1; Pointer[0, 1] = 1; Pointer[0, 2] = 0; Pointer[0, 3] = 0;//Beam1
            Pointer[1, 0] = 1; Pointer[1, 1] = 0; Pointer[1, 2] = 1; Pointer[1, 3] = 2;

            Pointer[2, 0] = 0; Pointer[2, 1] = 0; Pointer[2, 2] = 0; Pointer[2, 3] = 0;//Beam2
            Pointer[3, 0] = 0; Pointer[3, 1] = 1; Pointer[3, 2] = 1; Pointer[3, 3] = 2;

            Pointer[4, 0] = 3; Pointer[4, 1] = 3; Pointer[4, 2] = 0; Pointer[4, 3] = 0;//Beam3
            Pointer[5, 0] = 3; Pointer[5, 1] = 2; Pointer[5, 2] = 1; Pointer[5, 3] = 2;

            Pointer[6, 0] = 2; Pointer[6, 1] = 2; Pointer[6, 2] = 0; Pointer[6, 3] = 0;//Beam4
            Pointer[7, 0] = 2; Pointer[7, 1] = 3; Pointer[7, 2] = 1; Pointer[7, 3] = 2;

            Pointer[8, 0] = 4; Pointer[8, 1] = 4; Pointer[8, 2] = 0; Pointer[8, 3] = 0;//Beam5

            Pointer[9, 0] = 5; Pointer[9, 1] = 5; Pointer[9, 2] = 0; Pointer[9, 3] = 0;//Beam 6

            Pointer[10, 0] = 6; Pointer[10, 1] = 6; Pointer[10, 2] = 0; Pointer[10, 3] = 0;//Beam 7

            Pointer[11, 0] = 7; Pointer[11, 1] = 7; Pointer[11, 2] = 0; Pointer[11, 3] = 0;//Beam 8

            Pointer[12, 0] = 6; Pointer[12, 1] = 4; Pointer[12, 2] = 1; Pointer[12, 3] = 2;//Beam 9
        
            Pointer[13, 0] = 7; Pointer[13, 1] = 5; Pointer[13, 2] = 1; Pointer[13, 3] = 2;//Beam 10

            Pointer[14, 0] = 8; Pointer[14, 1] = 8; Pointer[14, 2] = 0; Pointer[14, 3] = 0;//Beam 11

            Pointer[15, 0] = 9; Pointer[15, 1] = 9; Pointer[15, 2] = 0; Pointer[15, 3] = 0;//Beam 12

            Pointer[16, 0] = 4; Pointer[16, 1] = 8; Pointer[16, 2] = 1; Pointer[16, 3] = 2;//Beam 13

            Pointer[17, 0] = 5; Pointer[17, 1] = 9; Pointer[17, 2] = 1; Pointer[17, 3] = 2;//Beam 14

            return Pointer;
        }
        public static double[,] CreateData(CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis)
        {
            double rBotHaunchX = CulvertData.BottomHaunchX;
            double rBotHaunchY = CulvertData.BottomHaunchY;

            // Without a full bottom slab, the support drops the bottom haunch, so sections 7, 8 and 13 to 16
            // take the plain slab and wall thicknesses.
            if (CulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab)
            {
                rBotHaunchX = 0;
                rBotHaunchY = 0;
            }

            double[,] SecProp = new double[10,8]; double [] tArr = new double[10]; 
            tArr[0] = CulvertAnalysis.gv.AnalysisModel.rCalcTopThick;//Thickness at Section 1 and 2
            tArr[1] = CulvertAnalysis.gv.AnalysisModel.rCalcTopThick + CulvertData.TopHaunchY;//Thickness at Section 3 and 4
            tArr[2] = CulvertAnalysis.gv.AnalysisModel.rCalcBotThick;//Thickness at Section 5 and 6
            tArr[3] = CulvertAnalysis.gv.AnalysisModel.rCalcBotThick + rBotHaunchY;//Thickness at Section 7 and 8
            tArr[4] = CulvertAnalysis.gv.AnalysisModel.rCalcExtThick;//Thickness at Section 9 and 10
            tArr[5] = CulvertAnalysis.gv.AnalysisModel.rCalcIntThick;//Thickness at Section 11 and 12
            tArr[6] = CulvertAnalysis.gv.AnalysisModel.rCalcExtThick + rBotHaunchX;//Thickness at Section 13 and 14
            // The bottom haunch width is added twice here, and the top haunch width twice at index
            // 9, against once for the exterior wall.
            tArr[7] = CulvertAnalysis.gv.AnalysisModel.rCalcIntThick + rBotHaunchX * 2;//Thickness at Section 15 and 16
            tArr[8] = CulvertAnalysis.gv.AnalysisModel.rCalcExtThick + CulvertData.TopHaunchX;//Thickness at Section 17 and 18;
            tArr[9] = CulvertAnalysis.gv.AnalysisModel.rCalcIntThick + CulvertData.TopHaunchX * 2;//Thickness at Section 19 and 20

            // Each row describes a strip 12 wide. For t = 10: the first term is 10 * 1728 / 12 =
            // 1440, the cubic term is 1000, their sum is 2440, the area is 120 and the depth is
            // 10.
            for (int i = 0; i < 10; i++)
            {
                double t = tArr[i]; //thickness of the section under consideration
                SecProp[i, 0] = (1.0/12) * t * System.Math.Pow(12, 3);//Moment of inertia about local y-axis
                SecProp[i, 1] = 1.0 * System.Math.Pow(t, 3);//Warping constant
                SecProp[i, 2] = SecProp[i, 0] + SecProp[i, 1];//Modified moment of inertia for shear deformation
                SecProp[i, 3] = 0;//Curvature at end1 is neglected
                SecProp[i, 4] = 0;//Curvature at end2 is neglected
                SecProp[i, 5] = 12 * t;//Area of cross section
                SecProp[i, 6] = t;//Depth of cross section
                SecProp[i, 7] = 12;//Width of cross section
            }

            return SecProp;
        }
    }
}

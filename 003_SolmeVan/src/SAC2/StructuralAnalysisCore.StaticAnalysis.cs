using System;

namespace SAC2
{
	public partial class StructuralAnalysisCore
	{
		#region "Structural Analysis Core: StaticLoads"

        /// <summary>
        /// Reads the model from InputsFolder, builds and factors the stiffness, then solves. Any
        /// previous contents of Results are replaced by a new StaticOutput. Exceptions thrown by
        /// the release checks reach the caller.
        /// </summary>
        public void RunAnalysisStaticLoads(string InputsFolder, ref StaticOutput Results)
        {
            /*
              * ********************************************************************************************
              * 
              * Step No. 1:             Initialisation: Structural Plot, Data Input, Data Print, Error Checks
              * 
              * 
              * *********************************************************************************************
              * */

            InputData InputData = new InputData();
            AnalysisStaticLoads AnalysisStaticLoads = new AnalysisStaticLoads();

            // The build step below writes segment end positions back into InputData.MemSections,
            // so InputData does not keep the raw section table after the build.
            ReadInputData(ref InputData, ref AnalysisStaticLoads, InputsFolder);

            /*
              * ********************************************************************************************
              * 
              * Step No. 2:             Build Structure: Hatij,Kglobal Matrix
              * 
              * 
              * *********************************************************************************************
              * */

            AnalysisModel AnalysisModel = new AnalysisModel();

            // The build must finish before the solve, because the solve reads the Cholesky factor,
            // khat_old, khat_T and T from AnalysisModel.
            ThreeD_Frame_Build_AnalysisModel(InputData, ref AnalysisModel);

            // DoWork
            Results = ThreeD_Frame_Static_Analysis(InputData, AnalysisStaticLoads, AnalysisModel);
		}

		/// <summary>
		/// The order of steps matters. Segment lengths must be filled in before LocalStiffness.
		/// khat_old must be copied before releases and rigid ends change khat. Springs must be
		/// added before the Cholesky factor is taken.
		/// </summary>
		public void ThreeD_Frame_Build_AnalysisModel(InputData inputData, ref AnalysisModel AnalysisModel)
		{
//------------  Direction Cosines Calculation ------------------
            // start by allocating memory to direction cosines: 
			// two direction cosines matrix; 
			int nels = inputData.CON.GetLength(0);
			// Each element gets one 3x1 column in the third index, so DC[.,0,i] belongs to element
			// i.
			double[,,] DC = new double[3,1,nels];
			double[,,] DS = new double[3,1,nels];

			DirectionCosines(inputData.XYZ, inputData.CON, nels, ref DC, ref DS);

			// -------------  Element Length (ok) -------------------
			
			AnalysisModel.DC = DC;
			AnalysisModel.DS = DS;
            // If the start and end nodes are the same point the length is 0, and the direction
            // cosines and transformation terms for that element become NaN.
            AnalysisModel.Length = ElementLength(inputData.XYZ,inputData.CON, nels);

//-------------- Axial Release Deformations -------------
//This main code block only modifies the MemSection data by adding length per corresponding member when one of the ends 
//of member of MemSection has Axial Release, ie. Pointer=0
                
            double[,,] KHAT;
			double[,,] dummyArray1, dummyArray2;
			int m;
			int k;
			int j;
            // Modifying lengths in MemSection from 0 to Member Length if Axial Release needs to be applied to the respective end in CON matrix
            for (int i = 0; i < nels; i = i + 1)
            {
                int SectionNos;
                // CON column 4 is the MemSections row where this element's segment list starts.
                // Column 0 of that row holds the segment count, and the segments sit on the rows
                // that follow.
                SectionNos = inputData.CON[i, 4];
                // Going through the MemSection rows of this element
                for (k = Convert.ToInt16(inputData.MemSections[SectionNos, 0]), j = 0; j < k; j++)
                {
					// If we find any axial releases, we set it to the member length
                    if (inputData.MemSections[SectionNos + j + 1, 1] <= 0)
                    {
                        // An end position of zero or less becomes the full member length, for
                        // example Xs = 0, Xe = 0 on a 4.0 member gives a segment from 0 to 4.0.
                        // This must run before LocalStiffness, which uses Xe - Xs as the segment
                        // length. A second build sees the filled-in values and leaves them as they
                        // are.
                        inputData.MemSections[SectionNos + j + 1, 1] = AnalysisModel.Length[i];
                    }
                }
            }
//--------- Create ID Matrix to assign displacement arrangement -----------
            AnalysisModel.ID = IDmatrix(inputData.restraints);
//-------------------- Transformation Matrix:   Local to Global -----------------------
            AnalysisModel.T = TransformationMatrix_BetaAngle(inputData.XYZ, inputData.CON, AnalysisModel.Length, nels);
//---------------- Local Stiffness Matrix: ( to be omitted when 'KHAT' is supplied in the Input Data) -----------------
            KHAT = new double[12, 12, nels];
            // This array receives a separate copy of khat before any release or rigid-end change.
            dummyArray2 = new double[12, 12, nels];
            dummyArray1 = new double[6, 6, nels];
            // khat gets the 12x12 stiffness and dummyArray1 the 6x6 flexibility of each element.
            LocalStiffness(inputData, AnalysisModel.Length, nels, ref KHAT, ref dummyArray1);

			AnalysisModel.khat = KHAT;
	        AnalysisModel.dtilde = dummyArray1;
            //' Keep copy of unrelease or unmodified khat in khat_old before Moments Released modification has to be done
            Equate(ref dummyArray2, KHAT, 12, 12, nels);

            // khat_old must be a different array from KHAT. The next steps edit
            // AnalysisModel.khat, which is the same array as KHAT, in place. The solve later uses
            // khat_old to modify the fixed-end forces.
            AnalysisModel.khat_old = dummyArray2;
            //------------------ Moments Released kij Modification -----------------------
            m = Check_Releases_Legal(inputData.Releases, inputData.CON, nels);
            // This changes khat in place. It must come before GlobalStiffness and before khat_T so
            // that both assembly and member forces include releases and rigid ends.
            Release_RigidEnd_Modification_K(inputData.Releases, inputData.RigidEndLength, inputData.CON, nels, ref AnalysisModel.khat);
//--------------------------  Global Stiffness (ok) ------------------------
            AnalysisModel.Kglobal = GlobalStiffness(inputData.CON, AnalysisModel.ID, AnalysisModel.T, AnalysisModel.khat, nels);
            
			// Uncoupled Spring Kinf (in global directions) are added to node DOFs where ID >0
            // this modifies the stifness matrix 
			if (inputData.restraints.UncoupledSprings_Choice)
            {
                // Springs must be in Kglobal before the Cholesky step below, because the solve
                // works from the factor.
                AnalysisModel.Kglobal = AddUncoupledSpringStiffness(inputData.restraints, AnalysisModel.ID, AnalysisModel.Kglobal);
            }

            if (inputData.restraints.CoupledSprings_Choice)
            {
                // Unlike the uncoupled springs, this adds full 6x6 blocks, off-diagonal terms
                // included.
                AnalysisModel.Kglobal = AddCoupledSpringStiffness(inputData.restraints, AnalysisModel.ID, AnalysisModel.Kglobal);
            }

            //--------------------- Khat_T = k * T  (ok) -------------------
			AnalysisModel.khat_T = new double[12,12,nels];
            // khat_T = khat·T maps global end displacements straight to local end forces. It is
            // built from the released khat, so member forces include release and rigid-end
            // effects.
            for (int i = 0; i < nels; i = i + 1)
            {
				double[,] temp_khat = Slice(AnalysisModel.khat, 12, 12, i);
				double[,] temp_T = Slice(AnalysisModel.T, 12, 12, i);

                double[,] temp_khat_T = mmMultiply(temp_khat, temp_T, 12, 12, 12, 12);

                SliceInsertion(ref AnalysisModel.khat_T, temp_khat_T, 12, 12, i);
            }
            //--------------------  Kglobal Decomposition --------------------------
            AnalysisModel.Kglobal_transformed = Cholesky(AnalysisModel.Kglobal);            
		}
#endregion

        #region Building Model Members
        //'---------------------------------------------------------------------
//' PROCEDURE:   DirectionCosines
//'
//' PURPOSE:     Calculate Element Global Direction Cosines
//'
//' INPUTS:      Global X, Y, Z Nodal Data, Connectivity Between Elements & Nodes
//'
//' OUTPUTS:     Single 2D Direction Cosine Vector
//'
//'---------------------------------------------------------------------
        public void DirectionCosines(double[,] XYZ, int[,] CON, int nels, ref double[,,] DC, ref double[,,] DS)
		{
			
			// DC holds the unit direction of the chord. DS holds the ratio of each projected
			// length to the full length. Example: dX = 3, dY = 4, dZ = 0 gives len 5, DC (0.6,
			// 0.8, 0) and DS (0.8, 0.6, 1.0).
			for (int i = 0; i < nels; i++)
			{
				int startNode = CON[i, 0];
				int endNode = CON[i, 1];
				// Difference in X-Y-Z coordinate values for each member
				double dX = XYZ[endNode, 0] - XYZ[startNode, 0];
				double dY = XYZ[endNode, 1] - XYZ[startNode, 1];
				double dZ = XYZ[endNode, 2] - XYZ[startNode, 2];
				// Length of member
				double len = Math.Sqrt(dX*dX + dY*dY + dZ*dZ);
				DC[0, 0, i] = dX/len;
				DC[1, 0, i] = dY/len;
				DC[2, 0, i] = dZ/len;

				double d12 = Math.Sqrt(dX*dX + dY*dY);
				double d13 = Math.Sqrt(dX*dX + dZ*dZ);
				double d23 = Math.Sqrt(dY*dY + dZ*dZ);

				DS[0, 0, i] = d23/len;
				// Cos(beta) - d23/length 	
				DS[1, 0, i] = d13/len;
				// Cos(Deta) - d13/length 	
				DS[2, 0, i] = d12/len;
				// Cos(Alpa) - d12/length 	
			}
		}

        /// <summary>
        /// The components are divided by the 3D length. Example: DX = 3, DY = 4, DZ = 12 gives
        /// (3/13, 4/13, 12/13).
        /// </summary>
        public double[] ElementDC(int i, int j, double[,] XYZ)
        {
            double[] eldc = new double[3];

            double DX = XYZ[j, 0] - XYZ[i, 0];
            double DY = XYZ[j, 1] - XYZ[i, 1];
            double DZ = XYZ[j, 2] - XYZ[i, 2];

            double D12;
            D12 = Math.Sqrt(DX * DX + DY * DY + DZ * DZ);

            eldc[0] = DX / D12;
            eldc[1] = DY / D12;
            eldc[2] = DZ / D12;

            return eldc;
        }


        //'---------------------------------------------------------------------
//' PROCEDURE:   ElementLength
//'
//' PURPOSE:     Calculate 2D Element Lengths
//'
//' INPUTS:      Global X,Y Nodal Data, Connectivity Between Elements & Nodes,
//'              Number of Elements
//'
//' OUTPUTS:     Single 2D Member Length Vector
//'
//'---------------------------------------------------------------------
        public double[] ElementLength(double[,] XYZ, int[,] CON, int nels)
		{
			// This is the full 3D length, for example (0,0,0) to (3,4,12) gives 13.
			double[] Length = new double[nels];
			
			for (int i = 0; i < nels; i++)
			{
				int startNode = CON[i, 0];
				int endNode = CON[i, 1];
				double dX = XYZ[endNode, 0] - XYZ[startNode, 0];
				double dY = XYZ[endNode, 1] - XYZ[startNode, 1];
				double dZ = XYZ[endNode, 2] - XYZ[startNode, 2];
				Length[i] = Math.Sqrt(dX*dX + dY*dY + dZ*dZ);
			}
			return Length;
		}


        //
        //'---------------------------------------------------------------------
//' PROCEDURE:   IDmatrix
//'
//' PURPOSE:     Assign Node Displacements Unique Numbers & Those of Zero
//'              Avoid Calculating the Nodal Displacement (Boundary
//'              condition)
//'
//' INPUTS:      Global Node Restraints
//'
//' OUTPUTS:     2D array showing the type of DOF for each node
//''---------------------------------------------------------------------
        public int[,] IDmatrix(InputData.Restraints restraints)
		{
			// Count rows and columns
			int nr = restraints.DOF.GetLength(0);
			// Rows are nodes and columns are DOFs per node. Code 1 means restrained (ID 0), code 0
			// means free (numbered from 1). Code -n gives the same number as node n (1-based) in
			// the same column. Any other positive code leaves 0, which is treated as restrained
			// after the shift.
			int nc = restraints.DOF.GetLength(1);
			int[,] ID = new int[nr, nc];
			int dof = 0;
            
			// Assign serial numbers to degrees of freedom
			for (int i = 0; i < nr; i++)
			{
				for (int j = 0; j < nc; j++)
				{
					if (restraints.DOF[i, j] == 1)
					{
						// If restrained, assign 0
						ID[i, j] = 0;
					}
					else if (restraints.DOF[i, j] == 0)
					{
						// If free then assign unique number
						dof = dof + 1;
						// Free DOFs are numbered node by node, so with six DOFs per node and node
						// 0 all free, node 0 gets 1 to 6.
						ID[i, j] = dof;

					}
				}
			}


			// This portion of the code looks to see if we have any coupled spring nodes
			// if it finds any, it replaces them with the unique number
			for (int j = 0; j < nr; j = j + 1)
			{
				for (int k = 0; k < nc; k = k + 1)
				{
					// Copying happens before the shift, so a coupled pair ends with the same
					// 0-based index. Their stiffness and loads then add into one equation.
					if (restraints.DOF[j, k] < 0)
					{
						// if coupled, then will be the same as DOF numbered
						int temp = restraints.DOF[j, k] * -1;
						int temp1 = ID[temp - 1, k];
                        ID[j, k] = ID[temp - 1, k];
					}
				}
			}

            //' Adjust ID values to proper array indexes. Start arrays from 0 instead of 1
            for (int i = 0; i < nr; i++)
            {
                // After the shift, restrained entries become -1, the marker that assembly, springs
                // and loads skip. Free numbers 1 to 6 become indices 0 to 5.
                for (int j = 0; j < nc; j++)
                    ID[i, j] -= 1;
            }


			return ID;
		}
		//
        //'---------------------------------------------------------------------
//' PROCEDURE:   LocalStiffness
//'
//' PURPOSE:     Calculate 2D Local Stiffness Matrix: khat
//'
//' INPUTS:      Number of Elements
//'
//' OUTPUTS:     3D array for Local Stiffnes KHAT
//'              3D array for flexibility matrix DHAT
//''---------------------------------------------------------------------
        public void LocalStiffness(InputData inputData, double[] Length, int nels, ref double[,,] khat, ref double[,,] dtilde)
        {
            //' dHat = integral [Ei(1/Ai * dIx/dx + 1/Iyi * dIy/dx * z^2 + 1/Izi * dIz/dx * y^2)]

            int inr;
            int j;

            // For each element this sums segment integrals into the 6x6 flexibility of the j end
            // relative to the i end, inverts it, and spreads it to 12x12 with L. With zero
            // segments, dHat stays all zero and cannot be inverted.
            for (int i = 0; i < nels; i = i + 1)
            {
                int SectionNos;
                SectionNos = inputData.CON[i, 4]; //' Section number for the element involved

                // Convert.ToInt16 rounds the stored count to the nearest integer and throws
                // OverflowException above 32767.
                inr = Convert.ToInt16(inputData.MemSections[SectionNos, 0]);

				//' Flexibility submatrix for the element
                double[,] dHat = new double[6, 6];
                
                for (j = 0; j < inr; j++)
                {
					//' Section number for each section element
                    double Xs;
                    double Xe;
                    int SecNo;
                    int MatPtn;

					//'Section number outlined in MemSections matrix for individual X position of associated member

                    Xs = inputData.MemSections[SectionNos + 1 + j, 0];
                    Xe = inputData.MemSections[SectionNos + 1 + j, 1];
                    SecNo = Convert.ToInt16(inputData.MemSections[SectionNos + 1 + j, 2]);
                    // The material pointer is a row of MatProp: column 0 holds E and column 1
                    // Poisson's ratio.
                    MatPtn = Convert.ToInt16(inputData.MemSections[SectionNos + 1 + j, 3]); //'Material pointer for earch member element

                    
                    double E = inputData.MatProp[MatPtn, 0]; //'Elastic Modulus
                    double PR = inputData.MatProp[MatPtn, 1]; //'Poisson's Ratio
                    // Example: E = 200000 and PR = 0.3 give G = 200000 / 2.6 ≈ 76923.
                    double G = E / (2 * (1 + PR)); //' Shear Modulus:G from equation

                    // A segment stored with an end of zero or less already has Xe set to the
                    // member length by the build step.
                    double len = Xe - Xs; //'Length of the member section for this section

					int pointerInertiaY = inputData.secProps.Pointer[SecNo, 2];
					int pointerInertiaZ = inputData.secProps.Pointer[SecNo, 3];
					int tempPointerInertiaY = pointerInertiaY;
					int tempPointerInertiaZ = pointerInertiaZ;

					//' in dummy loops, the inertiay and inertiaz equations are not used.
					//' as these pointers will be zero, we need to change it to something with a value, then we won't have problems with the matrix index
					if (pointerInertiaY == 0)
                        tempPointerInertiaY = 1;

					if (pointerInertiaZ == 0)
                        tempPointerInertiaZ = 1;

					//' area , inertia y and inertia z will all be the same for each section, no matter the start/end location
					//' as long as the data for this section hasn't changed, it should be the same anyways.

                    int ptrArea = inputData.secProps.Pointer[SecNo, 0];
                    int ptrIxx = inputData.secProps.Pointer[SecNo, 1];

                    // Section property pairs read through both pointers
                    double inertiaY1 = inputData.secProps.Data[ptrArea, 0];
                    double inertiaY2 = inputData.secProps.Data[ptrIxx, 0];
                    double inertiaZ1 = inputData.secProps.Data[ptrArea, 1];
                    double inertiaZ2 = inputData.secProps.Data[ptrIxx, 1];
                    double torsion1 = inputData.secProps.Data[ptrArea, 2];
                    double torsion2 = inputData.secProps.Data[ptrIxx, 2];
                    double shearAreaY1 = inputData.secProps.Data[ptrArea, 3];
                    double shearAreaY2 = inputData.secProps.Data[ptrIxx, 3];
                    double shearAreaZ1 = inputData.secProps.Data[ptrArea, 4];
                    double shearAreaZ2 = inputData.secProps.Data[ptrIxx, 4];
                    double area1 = inputData.secProps.Data[ptrArea, 5];
                    double area2 = inputData.secProps.Data[ptrIxx, 5];

                    //' Matrix area:: dHat(1, 1)
                    dHat[0, 0] = dHat[0, 0] + Integral_1(Xs, Xe, 1, 0, 0, 0, 1, E, new Func<double, double, double, double, double>(Area), area1, area2, len);

                    //' Torsion:: dHat(4, 4)
                    dHat[3, 3] = dHat[3, 3] + Integral_1(Xs, Xe, 1, 0, 0, 0, 1, G, new Func<double, double, double, double, double>(Torsion), torsion1, torsion2, len);

                    //' Bending about local z:: dHat(2, 2)
                    double bending = Integral_1(Xs, Xe, 1, 0, 0, 2, 1, E, new Func<double, double, double, double, double, double>(InertiaZ), inertiaZ1, inertiaZ2, len, tempPointerInertiaZ);

                    //' Shear in local y, skipped when a shear area is zero
                    double shearArea;
                    if (shearAreaY1 == 0 || shearAreaY2 == 0)
                        shearArea = 0;
                    else
                        shearArea = Integral_1(Xs, Xe, 1, 0, 0, 0, 1, G, new Func<double, double, double, double, double>(ShearAreaY), shearAreaY1, shearAreaY2, len);

                    // dHat[1,1] is the local y translation flexibility: bending about z plus shear
                    // in y. It couples with the moment about z through dHat[1,5].
                    dHat[1, 1] = dHat[1, 1] + (bending + shearArea);

                    //' Matrix area_divided_by_IzzK1:: dHat(2, 6)
                    dHat[1, 5] = dHat[1, 5] + Integral_1(Xs, Xe, 1, 0, 0, 1, 1, E, new Func<double, double, double, double, double, double>(InertiaZ), inertiaZ1, inertiaZ2, len, tempPointerInertiaZ);

                    //' Matrix area_divided_by_IzzK1:: dHat(6, 2)
                    dHat[5, 1] = dHat[1, 5];

                    //' Bending about local y:: dHat(3, 3)
                    bending = Integral_1(Xs, Xe, 1, 0, 0, 2, 1, E, new Func<double, double, double, double, double, double>(InertiaY), inertiaY1, inertiaY2, len, tempPointerInertiaY);

                    //' Shear in local z, skipped when a shear area is zero
                    if (shearAreaZ1 == 0 || shearAreaZ2 == 0)
                        shearArea = 0;
                    else
                        shearArea = Integral_1(Xs, Xe, 1, 0, 0, 0, 1, G, new Func<double, double, double, double, double>(ShearAreaZ), shearAreaZ1, shearAreaZ2, len);

                    dHat[2, 2] = dHat[2, 2] + (bending + shearArea);

                    //' Matrix area_divided_by_IyyK1:: dHat(3, 5)
                    dHat[2, 4] = dHat[2, 4] - Integral_1(Xs, Xe, 1, 0, 0, 1, 1, E, new Func<double, double, double, double, double, double>(InertiaY), inertiaY1, inertiaY2, len, tempPointerInertiaY);

                    //' Matrix area_divided_by_IyyK1:: dHat(5, 3)
                    dHat[4, 2] = dHat[2, 4];

                    //' Matrix area_divided_by_IyyK0:: dHat(5, 5)
                    dHat[4, 4] = dHat[4, 4] + Integral_1(Xs, Xe, 1, 0, 0, 0, 1, E, new Func<double, double, double, double, double, double>(InertiaY), inertiaY1, inertiaY2, len, tempPointerInertiaY);

                    //' Matrix area_divided_by_IzzK0:: dHat(6, 6)
                    dHat[5, 5] = dHat[5, 5] + Integral_1(Xs, Xe, 1, 0, 0, 0, 1, E, new Func<double, double, double, double, double, double>(InertiaZ), inertiaZ1, inertiaZ2, len, tempPointerInertiaZ);
                }

                //' Equilibrium matrix L for the element

                double[,] L = new double[12, 6];
                // L turns the six j-end forces into all twelve end forces. The i-end forces are
                // the negated j-end forces, plus the moment of the j-end shears over the length.
                // Example: Length 4 and Fy_j = 10 put -40 into Mz at the i end.
                for (int j1 = 0; j1 < 12; j1++)
                {
                    for (int j2 = 0; j2 < 6; j2++)
                    {
                        if (j1 == j2)
                            L[j1, j2] = -1;
                        else if (j1 == (j2 + 6))
                            L[j1, j2] = 1;
                        else
                            L[j1, j2] = 0;
                    }
                }
                L[5, 1] = -Length[i];
                L[4, 2] = Length[i];

                //'/**************************************************/
//'    ltranspose_logic = transpose(L)
//'
//'**********************************************
                double[,] Lt = new double[6, 12];
                Lt = Transpose(L);

                //'**********************************************
//'    khat_logic[element] = L * invert(sum) * ltranspose_logic     'where N1 represents the no. of the first node & N2 the 2nd one for this member or element
//'**********************************************

				//  d_hat = Dhat_logic[element] = invert(sum)
				//  l = transpose(l)
                double[,] new_d_hat = new double[6, 6];
                // dHat must be nonsingular, so every diagonal term needs at least one segment with
                // positive length and nonzero properties.
                new_d_hat = Inverse(dHat);

                double[,] new_khat = new double[12, 12];
                new_khat = mmMultiply(L, new_d_hat, 12, 6, 6, 6);
                // khat = L·dHat⁻¹·Lᵀ is symmetric with rank 6, because the six rigid-body motions
                // produce no force.
                new_khat = mmMultiply(new_khat, Lt, 12, 6, 6, 12);

				// return results to Local Stiffness
				// note the use of i as the index, as this is the i'th element for each khat or dhat.  Will always be less than nels
    			SliceInsertion(ref khat, new_khat, 12, 12, i);

				// dtilde stores the flexibility itself, not its inverse.
				SliceInsertion(ref dtilde, dHat, 6, 6, i);

			}
        }



        //'---------------------------------------------------------------------
//' PROCEDURE:   Check_Releases_Legal
//'
//' PURPOSE:     Check if the releases are legal
//'
//' INPUTS:      
//'
//' OUTPUTS:     None
//''---------------------------------------------------------------------

        public int Check_Releases_Legal(int[,] Release, int[,] CON, int nels)
        {
            //'****************************************************
            //'     CHECK IF RELEASES ARE -LEGAL!!!
            //'****************************************************
            int Number_Of_Bust = 0;

            // The release row is 1-based: CON column 2, sign ignored, selects row |n| - 1. Columns
            // 0 to 5 are the i end (axial, shear y, shear z, torsion, moment y, moment z) and
            // columns 6 to 11 the j end. Only a value of exactly 1 counts as a release here.
            for (int i = 0; i < nels; i++)
            {
                //' Check the release number and what the constants are
                int ReleaseNo = CON[i, 2];

                //' Check the release constant in this case
                if (ReleaseNo != 0)
                {
                    //'Check for legality:  This is not 100% foolproof, but this is a -LOT- of work!
                    //'                      for full proofing!!!

                    ReleaseNo = Math.Abs(ReleaseNo);

                    // Releasing the same force at both ends leaves that motion with no stiffness.
                    // After condensing axial at i, k[6,6] = EA/L - (EA/L)²/(EA/L) = 0, so the
                    // second condensation would divide by zero.
                    if (Release[ReleaseNo - 1, 0] == 1 && Release[ReleaseNo - 1, 6] == 1)
                    {
                        throw new ArgumentOutOfRangeException("Release", ReleaseNo,
                            "Axial releases at both ends is not allowed for element number " + i.ToString());
                    }
                    if (Release[ReleaseNo - 1, 1] == 1 && Release[ReleaseNo - 1, 7] == 1)
                    {
                        throw new ArgumentOutOfRangeException("Release", ReleaseNo,
                            "Shear releases at both ends in local y is not allowed for element number " + i.ToString());
                    }
                    
                    if (Release[ReleaseNo - 1, 2] == 1 && Release[ReleaseNo - 1, 8] == 1)
                    {
                        throw new ArgumentOutOfRangeException("Release", ReleaseNo,
                            "Shear releases at both ends in local z is not allowed for element number " + i.ToString());
                    }

                    if (Release[ReleaseNo - 1, 3] == 1 && Release[ReleaseNo - 1, 9] == 1)
                    {
                        throw new ArgumentOutOfRangeException("Release", ReleaseNo,
                            "Torsion releases at both ends is not allowed for element number " + i.ToString());
                    }

                    // A shear release in y combined with moment-z releases at both ends leaves
                    // local y translation with no stiffness, the same zero-pivot case.
                    if (Release[ReleaseNo - 1, 1] == 1 && Release[ReleaseNo - 1, 5] == 1 && Release[ReleaseNo - 1, 11] == 1)
                    {
                        throw new ArgumentOutOfRangeException("Release", ReleaseNo,
                            "Shear release about local y axis at one iend and moment release about local z axis at both ends is not allowed " +
                            "for element number " + i.ToString());
                    }

                    if (Release[ReleaseNo - 1, 7] == 1 && Release[ReleaseNo - 1, 5] == 1 && Release[ReleaseNo - 1, 11] == 1)
                    {
                        throw new ArgumentOutOfRangeException("Release", ReleaseNo,
                            "Shear release about local y axis at one jend and moment release about local z axis at both ends is not allowed " +
                            "for element number " + i.ToString());
                    }

                    if (Release[ReleaseNo - 1, 2] == 1 && Release[ReleaseNo - 1, 4] == 1 && Release[ReleaseNo - 1, 10] == 1)
                    {
                        throw new ArgumentOutOfRangeException("Release", ReleaseNo,
                            "Shear release about local z axis at one iend and moment release about local y axis at bnoth " +
                            "ends is not allowed for element number " + i.ToString());
                    }

                    if (Release[ReleaseNo - 1, 8] == 1 && Release[ReleaseNo - 1, 4] == 1 && Release[ReleaseNo - 1, 10] == 1)
                    {
                        throw new ArgumentOutOfRangeException("Release", ReleaseNo,
                            "Shear release about local z axis at one jend and moment release about local y axis at bnoth " +
                            "ends is not allowed for element number " + i.ToString());
                    }
                }
            }

            // This is always 0, because illegal combinations are reported by throwing.
            return Number_Of_Bust;

        }

        //'---------------------------------------------------------------------
//' PROCEDURE:   Release_RigidEnd_Modification_K
//'
//' PURPOSE:     Modifies GLOBAL khat 12 x 12 (2D = 6 x 6) element stiffness matrix of an element
//'              with any releases. Use Modify_Release_K subroutine to modify khat for each release.
//'              khat here is a copy of khat_old. Release and rigid end zone modifications are carried
//'              out sequentially.
//'
//' INPUTS:      Release no.
//'              khat 12X12 which is GLOBAL 12 X 12 element global stiffness matrix
//'
//' OUTPUTS:     khat 12X12 None
//''---------------------------------------------------------------------



        public void Release_RigidEnd_Modification_K(int[,] Releases, double[,] RigidEnd, int[,] CON, int nels,
                                            ref double[,,] KHAT)
        {
            // CON column 2 is the 1-based release row, whose sign sets the order. CON column 3 is
            // the 1-based rigid-end row. A value of 0 in either means none.
            for (int i = 0; i < nels; i++)
            {
                int Rel_N = CON[i, 2];
                int RigByElNo = CON[i, 3];

                // Elements with neither releases nor rigid ends keep khat exactly as built.
                if (!(Rel_N == 0 && RigByElNo == 0))
                {
                    double[,] khat = new double[12, 12];
                    khat = Slice(KHAT, 12, 12, i);

                    // modifying khat matrix
                    if (Rel_N == 0 && RigByElNo != 0)
                        //'if either START or END of piece is not rigid end, and no releases, then just modify the Rigid End zones only
                        Modify_RigidEndZone_K(ref khat, RigByElNo, RigidEnd);
                    else if (Rel_N != 0 && RigByElNo == 0)
                        //'if either START or END of piece is not rigid end, but there ARE releases, then just modify the releases only
                        Modify_Release_K(ref khat, Rel_N, Releases);
                    else if (Rel_N != 0 && RigByElNo != 0)
                    {
                        //' if both releases and rigid end zones exist, a negative release number applies the releases first, otherwise the rigid end zones first
                        if (Rel_N < 0)
                        {
                            // The order changes the result, because condensation and the Aᵀ·k·A
                            // product do not commute. A negative release number applies releases
                            // first, a positive one rigid zones first.
                            Rel_N = 0 - Rel_N;
                            Modify_Release_K(ref khat, Rel_N, Releases);
                            Modify_RigidEndZone_K(ref khat, RigByElNo, RigidEnd);

                        }
                        else
                        {
                            Modify_RigidEndZone_K(ref khat, RigByElNo, RigidEnd);
                            Modify_Release_K(ref khat, Rel_N, Releases);
                        }
                    }

                    // The result is written back into the same slice, so KHAT is changed in place.
                    SliceInsertion(ref KHAT, khat, 12, 12, i);
                }
            }
        }


        //'---------------------------------------------------------------------
//' PROCEDURE:   Modify_Release_K
//'
//' PURPOSE:     Modifies GLOBAL khat 12 x 12 (2D = 6 x 6) element stiffness matrix of an element with release
//'
//' INPUTS:      Release no.
//'              khat 12X12 which is GLOBAL 12 X 12 element global stiffness matrix
//'
//' OUTPUTS:     khat 12X12 None
//''---------------------------------------------------------------------

        public void Modify_Release_K(ref double[,] khat, int releaseno, int[,] Releases)
        {
            //' khat is 12 X 12 element global stiffness matrix

            //' Since the release can occur at any end of a member
            //' it is handled by a loop
            //' Loop from k to 12 since end 'I' here corresponds to locations 1 to 6 and end j to 7 to 12
            //' Note that for k=1 or k=7, release constant j*k = 1 or 7 handles the release


            for (int j = 0; j < 12; j++)
            {
                //' Array eleofrel contains the values for the releases at end I
                //' For eg: if m_relcons(3,1)=3 means release N at I end for node 3
                //'         Hence , we express the specific release constant as
                int relconvar = Releases[releaseno - 1, j];

                //' Release present condition check
                if (relconvar != 0)
                {
                    // Releases are condensed one DOF at a time in column order 0 to 11, each
                    // working on the previous result: k'[l,m] = k[l,m] - k[l,p]·k[p,m]/k[p,p]. Row
                    // and column p end up zero. Example: [[2,1],[1,2]] condensed on 0 gives
                    // k'[1,1] = 2 - 1·1/2 = 1.5.
                    double[,] khatmod1 = new double[12, 12];
                    // Working on a copy makes every term read the values from before this step
                    // while khatmod2 is filled.
                    Equate(ref khatmod1, khat, 12, 12);

                    //' Logic: new_khat = khat(lfromm) - (khat(lfromjreleaseconstant) * khat(jreleaseconstantfromm) / khat(jreleaseconstant)
                    double[,] khatmod2 = new double[12, 12];
                    // The pivot index is relconvar·j, so a release flag of 1 condenses DOF j
                    // itself.
                    for (int lfromm = 0; lfromm < 12; lfromm++)
                    {
                        for (int mfromm = 0; mfromm < 12; mfromm++)
                        {
                            //' Note that we have to use jth term since every end will have a different release (index j1) constant
                            khatmod2[lfromm, mfromm] = khatmod1[lfromm, mfromm] - (khatmod1[lfromm, relconvar * j] * khatmod1[relconvar * j, mfromm] / khatmod1 [relconvar * j, relconvar * j]);
                            if (lfromm == mfromm)
                            {
                                //' if Stiffness matrix khat has ail(axial release at i-end) of '9' (involves un-released = 9 formulation) or 
                                //'  (ajl = 1, an involves released i-end) or its diagonal #'s are automatically causing some #'s which 
                                //' should be zero to become -ive or non-zero.
                                if (khat[lfromm, mfromm] == 0)
                                    lfromm = mfromm;
                            }
                        }
                    }

                    // The condensed matrix becomes the input for the next released DOF.
                    Equate(ref khat, khatmod2, 12, 12);
                }
            }
        }

        //'---------------------------------------------------------------------
//' PROCEDURE:   Modify_RigidEndZone_K
//'
//' PURPOSE:     Modifies GLOBAL khat 12 x 12 (2D = 6 x 6) element stiffness matrix of an element with rigid End zones
//'
//' INPUTS:      RigidEnd no.
//'              khat 12X12 which is GLOBAL 12 X 12 element global stiffness matrix, of an element
//'
//' OUTPUTS:     khat 12X12 None
//''---------------------------------------------------------------------

        public void Modify_RigidEndZone_K(ref double[,] khat, int n, double[,] RigidEnd)
        {
            //' Rigid end lengths at the start (a) and end (b) of the element
            double a = RigidEnd[n - 1, 0];
            double b = RigidEnd[n - 1, 1];

            // A2 maps node displacements to the displacements at the ends of the flexible part:
            // v_i' = v_i + a·θz_i and w_i' = w_i - a·θy_i. The j end has opposite signs because
            // its zone lies behind the j node. Example: a = 0.5 and θz = 0.01 shift v by 0.005.
            double[,] A2 = new double[12, 12];
            for (int i = 0; i < 12; i++)
            {
                for (int j = 0; j < 12; j++)
                {
                    A2[i, j] = ((i == j) ? 1 : 0);
                }
            }
            A2[1, 5] = a;
            A2[2, 4] = -a;
            A2[7, 11] = -b;
            A2[8, 10] = b;
            
            
            double[,] PartialSliceOfTranposed = new double[12, 12];
            PartialSliceOfTranposed = Transpose(A2);

            // k' = A2ᵀ·k·A2 keeps the matrix symmetric. The rigid-end row n is 1-based.
            khat = mmMultiply(PartialSliceOfTranposed, khat, 12, 12, 12, 12);
            khat = mmMultiply (khat, A2, 12, 12, 12, 12);


        }

        //'---------------------------------------------------------------------
//' PROCEDURE:   TransformationMatrix_BetaAngle
//'
//' PURPOSE:     Calculates the element transformation matrix based on the direction cosines (T for khat etc).
//'
//' INPUTS:      Nodal coordinates, connectivity and element lengths
//'
//' OUTPUTS:     T 12X12 Element Transformation Matrix for each element
//''---------------------------------------------------------------------



        public double[,,] TransformationMatrix_BetaAngle(double[,] XYZ, int[,] CON, double[] Length, int nels)
        {
            double[,] partialSliceOfTransform = new double[3, 3];
            
            //' Transformation matrix for each element is 12x12 (2D = 6x6)
            //' Since 'nels' elements, number of matrices = 'nels'
            double[,,] T = new double[12, 12, nels];

            // One 3x3 rotation, whose rows are the local axes in global components, is repeated in
            // the four diagonal blocks: i translations, i rotations, j translations and j
            // rotations.
            for (int n = 0; n < nels; n++)
            {
                // The reset is needed because the vertical branch writes only three entries and
                // the array is reused for every element.
                Zero(ref partialSliceOfTransform, 3, 3);

                double d1 = Length[n];

                int startNode = CON[n, 0];
                int endNode = CON[n, 1];

                double x1 = XYZ[startNode, 0];
                double y1 = XYZ[startNode, 1];
                double z1 = XYZ[startNode, 2];

                double x2 = XYZ[endNode, 0];
                double y2 = XYZ[endNode, 1];
                double z2 = XYZ[endNode, 2];

                //' Only for vertical columns
                if ((x1 == x2) && (y1 == y2))
                {
                    //' Vertical columns below main Zclip height
                    if (z2 > z1)
                    {
                        // Upward column: local x = +Z, local y = +Y, local z = -X.
                        partialSliceOfTransform[0, 2] = 1;
                        //' C37 cell
                        partialSliceOfTransform[1, 1] = 1;
                        //' C44 cell
                        partialSliceOfTransform[2, 0] = -1;
                        //' C48 cell
                    }
                    //' Vertical columns above main Zclip height
                    else
                    {
                        // Downward column: local x = -Z, local y = +Y, local z = +X.
                        partialSliceOfTransform[0, 2] = -1;
                        //' C57 cell
                        partialSliceOfTransform[1, 1] = 1;
                        //' C64 cell
                        partialSliceOfTransform[2, 0] = 1;
                        //' C68 cell
                    }
                }
                else
                {
                    double cx = (x2 - x1) / d1;
                    double cy = (y2 - y1) / d1;
                    double cz = (z2 - z1) / d1;
                    // d2 is the horizontal part of the unit direction, and it is nonzero here
                    // because vertical members were handled above. Example: cx = 0.6, cy = 0, cz =
                    // 0.8 gives d2 = 0.6.
                    double d2 = Math.Sqrt(cx * cx + cy * cy);

                    //' Everything except vertical columns
                    if ((x1 != x2) && (y1 != y2) && (z1 != z2))
                    {
                        // This branch is taken only when all three coordinate differences are
                        // nonzero. A member that slopes in one vertical plane, or lies flat, uses
                        // the branch below.
                        double beta = Math.Atan2(cy, cx);

                        partialSliceOfTransform[0, 0] = cx;
                        // C25 cell
                        partialSliceOfTransform[0, 1] = cy;
                        // C26 cell
                        partialSliceOfTransform[0, 2] = cz;
                        // C27 cell

                        partialSliceOfTransform[1, 0] = (-cx * cz * Math.Sin(beta) - cy * Math.Cos(beta)) / d2;
                        // C29 cell
                        partialSliceOfTransform[1, 1] = (-cy * cz * Math.Sin(beta) + cx * Math.Cos(beta)) / d2;
                        // C30 cell
                        partialSliceOfTransform[1, 2] = Math.Sin(beta) * d2;
                        // C31 cell

                        partialSliceOfTransform[2, 0] = (-cx * cz * Math.Cos(beta) + cy * Math.Sin(beta)) / d2;
                        // C33 cell
                        partialSliceOfTransform[2, 1] = (-cy * cz * Math.Cos(beta) - cx * Math.Sin(beta)) / d2;
                        // C34 cell
                        partialSliceOfTransform[2, 2] = Math.Cos(beta) * d2;
                        // C35 cell
                    }
                    else
                    {
                        //' Everything else are beams
                        double cx_ = -cy / d2;
                        // Local y is horizontal and perpendicular to the member, and local z = x ×
                        // y. A member along X gives the identity. For cx = 0.6, cz = 0.8 the rows
                        // are (0.6, 0, 0.8), (0, 1, 0) and (-0.8, 0, 0.6).
                        double cy_ = cx / d2;
                        double cz_ = 0;
                        double cx__ = -cx * cz / d2;
                        double cy__ = -cy * cz / d2;
                        double cz__ = d2;

                        partialSliceOfTransform[0, 0] = cx;
                        // C25 cell
                        partialSliceOfTransform[0, 1] = cy;
                        // C26 cell
                        partialSliceOfTransform[0, 2] = cz;
                        // C27 cell

                        partialSliceOfTransform[1, 0] = cx_;
                        // C29 cell
                        partialSliceOfTransform[1, 1] = cy_;
                        // C30 cell
                        partialSliceOfTransform[1, 2] = cz_;
                        // C31 cell

                        partialSliceOfTransform[2, 0] = cx__;
                        // C33 cell
                        partialSliceOfTransform[2, 1] = cy__;
                        // C34 cell
                        partialSliceOfTransform[2, 2] = cz__;
                        // C35 cell
                    }
                }

                //' insert transformation into 'T' the 3rd dimension for each member: so if there are 10 members, nels=10
                PartialSliceInsertion(ref T, partialSliceOfTransform, 0, 0, n);
                PartialSliceInsertion(ref T, partialSliceOfTransform, 3, 3, n);
                PartialSliceInsertion(ref T, partialSliceOfTransform, 6, 6, n);
                PartialSliceInsertion(ref T, partialSliceOfTransform, 9, 9, n);

            }
            return T;
        }


        //'---------------------------------------------------------------------
//' PROCEDURE:   TransformationMatrix_kNodes
//'
//' PURPOSE:     Calculates the element transformation matrix based on the direction cosines (T for khat etc)
//'              This is one of the methods of finding transformation matrix supplied in Logic.
//' INPUTS:      Array containing the direction cosines of an element
//'
//' OUTPUTS:     R 12X12 Element Transformation Matrix, N 3Dof Element Transformation Matrices
//''---------------------------------------------------------------------

        public double[,,] TransformationMatrix_kNodes(int[,] CON, double[,] XYZ, int nels)
        {
            double[,,] T = new double[12, 12, nels];
            

   //'----------------------------------------------------------------------------
   //'  Element rotation matrix for 3 DOF (pin ended)  Element_Rotation_Matrix_3DOF
   //'----------------------------------------------------------------------------
            for (int i = 0; i < nels; i++)
            {
                int kk = CON[i, 0];
                int jj = CON[i, 1];
                // In this method, CON column 2 is read as the index of a third node, which fixes
                // the local x-y plane through vect2.
                int m = CON[i, 2];

                double[] vect1 = new double[3];
                vect1 = ElementDC(kk, jj, XYZ);

                double[] vect2 = new double[3];
                vect2 = ElementDC(kk, m, XYZ);

                double[] vect3 = new double[3];
                vect3 = CrossProduct(vect1, vect2);

                double[] zprime = new double[3];
                zprime = CrossProduct(vect3, vect1);


                double[,] TLOGIC = new double[12, 12];

                for (int j1 = 0; j1 < 12; j1 = j1 + 3)
                {
                    for (int j2 = 0; j2 < 3; j2++)
                    {
                        TLOGIC[j2 + j1, j1] = vect1[j2];
                        TLOGIC[j2 + j1, j1 + 1] = zprime[j2];
                        TLOGIC[j2 + j1, j1 + 2] = vect3[j2];
                    }
                }

                // The axes were written as columns, so transposing leaves vect1, zprime and vect3
                // as the rows of each 3x3 block.
                TLOGIC = Transpose(TLOGIC);
                
                SliceInsertion(ref T, TLOGIC, 12, 12, i);
            }

            return T;
        }

        //'---------------------------------------------------------------------
//' PROCEDURE:   Assemble_Global_k
//'
//' PURPOSE:     Assembles all the Global khats of various elements to for Kglobal (the structural stiffness matrix).
//'              '0' assigned to restrained DOF, in case of Springs, ID contains the unique number
//'              if the nodes has springs on
//'
//' INPUTS:      Global ID matrix. Transform the element matrix khat[i] & load vector to global matrices in global coordinates.
//'
//' OUTPUTS:     Global Structure Stiffness Matrix Kglobal Structure
//''---------------------------------------------------------------------
        public double[,] GlobalStiffness(int[,] CON, int[,] ID, double[,,] T, double[,,] khat, int nels)
        {
            //' find the number of DOFs
            int dofno = 0;
            // dofno is the highest 0-based equation index, so the matrix is (dofno + 1) square. If
            // every DOF is restrained it stays 0 and the result is a single zero entry.
            int nr = ID.GetLength(0);
            int nc = ID.GetLength(1);
            for (int i = 0; i < nr; i++)
            {
                for (int j = 0; j < nc; j++)
                {
                    if (ID[i, j] > dofno)
                        dofno = ID[i, j];
                }
            }


            double[,] A1 = new double[12, 12];
            double[,] TSlice = new double[12, 12];
            double[,] TSliceTransposed = new double[12, 12];

            double[,] Kglobal = new double[dofno + 1, dofno + 1];

            for (int i = 0; i < nels; i++)
            {
                //'     T [n] = T_logic [n]
                //find A1[n] = T transpose element no. 'n' * khat [n] * T transpose element no. 'n'
                double[,] f1 = new double[12, 12];
                double[,] f2 = new double[12, 12];

                // slice out the 2D array of this element, work on it

                TSlice = Slice(T, 12, 12, i);
                TSliceTransposed = Transpose(TSlice);
                f1 = Slice(khat, 12, 12, i);
                                
                f2 = mmMultiply(TSliceTransposed, f1, 12, 12, 12, 12);

                // A1 = Tᵀ·khat·T is the element stiffness in global axes.
                A1 = mmMultiply(f2, TSlice, 12, 12, 12, 12);

                // check with element connectivity start and end nodes
                int s1 = CON[i, 0];
                int e1 = CON[i, 1];


                // modify matrix equation for separate degrees of freedom
                //
                int[] locid = new int[12];
                // locid maps the 12 element DOFs, i end first, to global equation numbers.
                for (int row = 0; row < 6; row++)
                {
                    locid[row] = ID[s1, row];
                    locid[row + 6] = ID[e1, row];
                }

                for (int a = 0; a < 12; a++)
                {
                    for (int b = 0; b < 12; b++)
                    {
                        int v = locid[a];
                        int vv = locid[b];

                        // Restrained (-1) rows and columns are dropped. Coupled DOFs share an
                        // index, so their terms add together.
                        if ((v != -1) && (vv != -1))
                        {
                            double elementstiffness = A1[a, b];

                            // k global
                            Kglobal[v, vv] = Kglobal[v, vv] + elementstiffness;
                        }

                    }
                }

            }

            return Kglobal;
        }

        //'---------------------------------------------------------------------
//' PROCEDURE:   AddUncoupledSpringStiffness
//'
//' PURPOSE:     Add individual uncoupled spring stiffness at certain global DOFs
//'
//' INPUTS:      None
//'
//' OUTPUTS:     None
//''---------------------------------------------------------------------
        public double[,] AddUncoupledSpringStiffness(InputData.Restraints restraints, int[,] ID, double[,] Kglobal)
        {
            // In each row, column 0 is the node (an ID row) and columns 1 to 6 are spring
            // constants. Springs go on the diagonal only, and restrained DOFs are skipped.
            int nr = restraints.Uncoupled_Spring.GetLength(0);
            for (int i = 0; i < nr; i++)
            {
                //'Store global node number with uncoupled springs
                int nd = Convert.ToInt16(restraints.Uncoupled_Spring[i, 0]);
                //' Global node, Kx, Ky, Kz, K . . . .etc.
                for (int j = 0; j < 6; j++)
                {
                    //' Six DOFs at the node . . .
                    //' Check that the contents of nodal id is positive. If it is, then add that member's
                    //' nodal stiffness to the global stiffness matrix
                    if (ID[nd, j] != -1)
                        Kglobal[ID[nd, j], ID[nd, j]] = Kglobal[ID[nd, j], ID[nd, j]] + restraints.Uncoupled_Spring[i, j + 1];
                }
            }

            return Kglobal;
        }

        //'---------------------------------------------------------------------
//' PROCEDURE:   AddCoupledSpringStiffness
//'
//' PURPOSE:     Add individual coupled spring stiffness at certain global DOFs
//'
//' INPUTS:      None
//'
//' OUTPUTS:     None
//''---------------------------------------------------------------------
        public double[,] AddCoupledSpringStiffness(InputData.Restraints restraints, int[,] ID, double[,] Kglobal)
        {
            int nr_CoupledSprings = restraints.CoupledSprings_Nodes.GetLength(0);

            // In each row, column 0 is the node. Column 1 equal to 0 selects Stiffness_1, and any
            // other value selects Stiffness_2.
            for (int i = 0; i < nr_CoupledSprings; i++)
            {
                //' Read in the spring number, node for spring, and stiffness matrix
                int nd = restraints.CoupledSprings_Nodes[i, 0];
                int ss = restraints.CoupledSprings_Nodes[i, 1];


                //' global ID = slice of ID that has global nodes
                int[] GidSlice = new int[6];
                for (int j = 0; j < 6; j++)
                    GidSlice[j] = ID[nd, j];

                //' ccid = ID pointer to some stiffness matrix with coupled springs
                int[] ccid = new int[6];
                Equate(ref ccid, GidSlice, 6);
                for (int j = 0; j < 6; j++)
                    ccid[j] = GidSlice[j];


                //' this simply puts Global ID into Kglobal so that structure is fully coupled
                for (int j = 0; j < 6; j++)
                {
                    for (int j1 = 0; j1 < 6; j1++)
                    {
                        int ccidj = ccid[j];
                        int ccidj1 = ccid[j1];
                        // A term is added only when both of its DOFs are free, so a restrained DOF
                        // drops its whole row and column of the spring.
                        if (ccidj != -1 && ccidj1 != -1)
                        {
                            //' check that the number from the ccid matrix is not > -1 . . .if it is then add
                            //' the spring stiffness to either the first or second stiffness matrix, depending on whether SS = 0 or 1
                            if (ss == 0)
                                Kglobal[ccidj, ccidj1] = Kglobal[ccidj, ccidj1] + restraints.Stiffness_1[j, j1];
                            else
                                Kglobal[ccidj, ccidj1] = Kglobal[ccidj, ccidj1] + restraints.Stiffness_2[j, j1];
                        }
                    }
                }
            }

            return Kglobal;
        }


        #endregion


        //'---------------------------------------------------------------------
//' PROCEDURE:   ThreeD_Frame_Static_Analysis
//'
//' PURPOSE:     DIAGNOSTICS & OUTER LOOPS FOR STATIC ANALYSIS OF A THREE-DIM FRAME
//'
//' INPUTS:      Input data class and AnalysisStaticLoads.
//'
//' OUTPUTS:     OutputData Classes which contain as outputs forces, reactions and deformations.
//''---------------------------------------------------------------------

        public StaticOutput ThreeD_Frame_Static_Analysis(InputData inputData, AnalysisStaticLoads AnalysisStaticLoads, AnalysisModel AnalysisModel)
		{
			StaticOutput output = new StaticOutput();
		
            //' Find the number of DOF
            int nels = inputData.CON.GetLength(0);
            int nr = AnalysisModel.ID.GetLength(0);
            int nc = AnalysisModel.ID.GetLength(1);
            // This uses the same count as GlobalStiffness, so the load vectors match the size of
            // Kglobal.
            int dofno = 0; // number of not-restrained DOF's
            for (int i = 0; i < nr; i++)
            {
                for (int j = 0; j < nc; j++)
                {
                    if (AnalysisModel.ID[i, j] > dofno)
                        dofno = AnalysisModel.ID[i, j];
                }
            }

            //' Force vector from applied nodal loads
            double[] ForceVec = new double[dofno + 1];
            ForceVector(AnalysisStaticLoads.NodalLoads, AnalysisModel.ID, dofno, nr, nc, ref ForceVec);

            //' Load vector from Load effects caused by the member loads
            //' FixedEndForces
            double[,,] fF = new double[12, 1, nels];
            MemberLoads[] memberFF = new MemberLoads[nels];

            // fF holds the 12x1 local fixed-end forces of each element, worked out from the
            // unmodified stiffness.
            fF = FixedEndForces(inputData, AnalysisStaticLoads, AnalysisModel, nels, ref memberFF);

			//'--------------- Release and RigidEnd modification to FEF ----------
            
			//'To get accurate E_forces, FEF must be modified with the releases and rigid end zone deformations,
			//'ie. the loads created with non-modified K matrix must be transformed to new geometry.
            
			// '---- To do this, FEF must be multiplied with a T ----
			//'         This also ads elastic deformations to the displacement matrix.

            Release_RigidEnd_Modification_FEF(inputData.CON, inputData.Releases, inputData.RigidEndLength, AnalysisModel.khat_old, nels, ref fF);
            //' Transform FEF vector into global co-ordinates

            double[] FEF_Global = new double[dofno + 1];
            
            // This must follow the release and rigid-end modification of fF, so the global loads
            // carry those effects.
            FixedEndForceGlobal(inputData.CON, AnalysisModel.ID, AnalysisModel.T, fF, nels, dofno, dofno, ref FEF_Global);

            // TotalForceMatrix = ForceMatrix + FEF_Global
            double[] TotalForceMatrix = new double[dofno + 1];
            // Both vectors are indexed by equation number and have dofno + 1 entries.
            TotalForceMatrix = VectorAdd(ForceVec, FEF_Global);
            
            output.ForceTotal = TotalForceMatrix;

            //'----------------------------------------------------------------------------
            //'     Displacement matrix allocation
            //'---------------------------------------------------------------------------
            //'  Forced DOF addition: This sub alters the Kglobal matrix a bit to include forced 
            //'                       displacements. Net_Deflx, NetDefly and NetDeflplot have default
            //'                       values of 'zero'. So when forces are zero, this happens
            //'                       If any of these 3 loadcase names are experiemnces, the Kglobal
            //'                       is changed and the Fglobal is also, but this is in the Axial,
            //'                       Vertical and Lateral direction!  Note:  'X, Y and Z' are referred
            //'                       to as 'Vertical, Lateral and Axial respectively'

            Add_ImposedDeflection(AnalysisStaticLoads, AnalysisModel.ID, ref AnalysisModel.Kglobal, ref TotalForceMatrix);

            // ---- Solve Disp matrix by backsubstitution & the Cholesky Replace Method ----

            double[] disp = new double[dofno + 1];
            // This solves against the factor computed at build time.
            disp = LinearSolveOnCholesky(AnalysisModel.Kglobal_transformed, TotalForceMatrix);
            output.Displacement = TabulateDisplacements(AnalysisModel.ID, disp, nr, nc);

            //'--------------------   Calculate Member Forces -------------------
            // ' E_force (for all load cases) is based on the local coordinates system including the effects of releases and
            // '  rigid end zones

            output.FElement = ElementForces(inputData.CON, AnalysisModel.khat_T, fF, output.Displacement, nels);

            // ' F reactions
            output.Reaction = Reactions(inputData.CON, inputData.restraints, AnalysisStaticLoads.NodalLoads, AnalysisModel.T, output.FElement, nels);

			return output;
		}

        //'---------------------------------------------------------------------
//' PROCEDURE:   ForceVector
//'
//' PURPOSE:     Assembles Force/Load Vector (from externally applied nodal loads)
//'
//' INPUTS:      None
//'
//' OUTPUTS:     ForceVec - Force/Load Vector (from externally applied nodal loads)
//''---------------------------------------------------------------------

        public void ForceVector(double[,] nodalLoads, int[,] ID,
                    int dofno, int nr, int nc, ref double[] ForceVec)
        {
            // Loads on restrained DOFs are skipped here. Coupled DOFs share an index, so their
            // loads add. Example: a load of 10 at node 3 DOF 1 with ID[3,1] = 7 adds 10 to
            // ForceVec[7].
            for (int i = 0; i < nr; i++)
            {
                for (int j = 0; j < nc; j++)
                {
                    if (ID[i, j] != -1)
                    {
                        int k = ID[i, j];
                        ForceVec[k] = ForceVec[k] + nodalLoads[i, j];
                    }
                }
            }
        }
    }
}

/*
 * Fills per-member critical-section entries of a shared steel-area array from the master rebar
 * size and spacing lists in gv.Steel, with one public method per member kind: exterior and
 * interior walls, and exterior and interior top and bottom slabs. Every public method branches on
 * oCulvertData.ReinforcementType, either inline or through a _Rebar/_Mesh helper pair. The rebar
 * path divides ReinforcementLibrary.BarArea of a listed size by its spacing and multiplies by 12,
 * while the mesh path asks oCulvertData.CalculateAreaPerFtMesh for a named BarList entry. Slot
 * positions come from CCulvertAnalysis.IndexIntoCriticalSectionArray with section numbers 1 to 4.
 * Many writes are gated on a positive spacing, so a gated slot whose spacing is zero or negative
 * keeps whatever value the caller left in the array.
 */
namespace SolmeVan.Critical_Sections
{
    /// <summary>
    /// Holds no fields; all state lives in the array passed in and the objects read from. The array
    /// is passed by ref, but the methods here only assign its elements and never replace the array
    /// itself.
    /// </summary>
    public static class SteelAreaPerFoot
    {
        /// <summary>
        /// Fills sections 1 to 4 of exterior wall member iCurrMem through the rebar or mesh helper,
        /// then may also set the entry at iCurrMem + 13. The adjustment runs after the helper, so
        /// it sees any entries this call wrote. The three entries it touches are addressed directly
        /// from iCurrMem, not through IndexIntoCriticalSectionArray.
        /// </summary>
        public static void ExteriorWalls(CulvertProject oCulvertData, GlobalVariables gv, ref double[] rTempSteelAreaPerFt, int iCurrMem)
        {
            // Any ReinforcementType other than Rebar takes the mesh path, so the mesh helper is
            // the default for every non-rebar value.
            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                ExteriorWalls_Rebar(oCulvertData, gv, ref rTempSteelAreaPerFt, iCurrMem);
            else
                ExteriorWalls_Mesh(oCulvertData, gv, ref rTempSteelAreaPerFt, iCurrMem);

            // Only for ClearHeight below 6 (exactly 6 skips this), the entry at iCurrMem + 13
            // takes the larger of the entries at iCurrMem - 1 and iCurrMem + 20. iCurrMem must be
            // at least 1 and iCurrMem + 20 must fit in the array, or the indexing throws
            // IndexOutOfRangeException.
            if (oCulvertData.ClearHeight < 6)
            {
                // Example: 0.40 at iCurrMem - 1 and 0.62 at iCurrMem + 20 write 0.62; on a tie the
                // else branch copies the same value, so the result does not depend on which branch
                // runs.
                if (rTempSteelAreaPerFt[iCurrMem - 1] > rTempSteelAreaPerFt[iCurrMem + 20])
                    rTempSteelAreaPerFt[iCurrMem + 13] = rTempSteelAreaPerFt[iCurrMem - 1];
                else
                    rTempSteelAreaPerFt[iCurrMem + 13] = rTempSteelAreaPerFt[iCurrMem + 20];
            }
        }

        /// <summary>
        /// Rebar case for exterior walls: each section's value is BarArea of the size at a
        /// master-list position, divided by the spacing at that position, times 12. A section is
        /// written only when that spacing is positive. For example, a bar area of 0.31 at spacing 6
        /// gives 0.31 / 6 * 12 = 0.62.
        /// </summary>
        private static void ExteriorWalls_Rebar(CulvertProject oCulvertData, GlobalVariables gv, ref double[] rTempSteelAreaPerFt, int iCurrMem)
        {
            //Extra[1, 1] = CorVertSteel                      'Vertical Steel, Exte Corner, Inside Face
            int rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 1);
            // iIndex is reassigned before each section, so each block reads only the list position
            // chosen for it; the size and spacing lists must share the same position order.
            int iIndex;
            // Section 1 reads list position 3 only when the design is neither Three_Sided nor
            // Inverted_Three_Sided and bottom corner bars are included. Every other combination
            // falls back to position 6, the same position section 3 uses, so those two sections
            // then match.
            if (oCulvertData.CulvertDesignType != CulvertDesignTypes.Three_Sided && oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided && oCulvertData.IncludeBottomCornerBars)
                iIndex = 3;
            else
                iIndex = 6;
            // The positive-spacing test also keeps the division from running with a zero spacing;
            // when it fails, this section's entry is left as it was.
            if (gv.Steel.rMasterRebarSpacingList[iIndex] > 0) // "H", "N"
                rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iIndex], oCulvertData.Reinforcement.SpecType) / gv.Steel.rMasterRebarSpacingList[iIndex] * 12;

            // Extra[1, 2] = CorHorSteel                      'Horizon Steel, Exte Corner, Inside Face
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 2);
            iIndex = 7;
            // Section 2 always reads position 7, independent of the corner-bar flags and the
            // design type.
            if (gv.Steel.rMasterRebarSpacingList[iIndex] > 0) // "I"
                rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iIndex], oCulvertData.Reinforcement.SpecType) / gv.Steel.rMasterRebarSpacingList[iIndex] * 12;

            // Extra[1, 3] = VersExterSteel                    'Vertical Steel, Exte Wall, Inside Face
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 3);
            iIndex = 6;
            // Section 3 always reads position 6, so it is the baseline that sections 1 and 4 fall
            // back to when their corner bars are not in use.
            if (gv.Steel.rMasterRebarSpacingList[iIndex] > 0) // "H"
                rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iIndex], oCulvertData.Reinforcement.SpecType) / gv.Steel.rMasterRebarSpacingList[iIndex] * 12;

            // Extra[1, 4] = CorVertSteel                      'Vertical Steel, Inte Corner, Inside Face
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 4);
            // With top corner bars section 4 reads position 0, otherwise position 6; without them
            // sections 3 and 4 receive the same value.
            iIndex = (oCulvertData.IncludeTopCornerBars) ? 0 : 6;
            if (gv.Steel.rMasterRebarSpacingList[iIndex] > 0) // "A", "H"
                rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iIndex], oCulvertData.Reinforcement.SpecType) / gv.Steel.rMasterRebarSpacingList[iIndex] * 12;
        }

        /// <summary>
        /// Mesh counterpart of ExteriorWalls_Rebar: the same spacing positions gate each section,
        /// but values come from CalculateAreaPerFtMesh with a BarList entry. Section 1 tests only
        /// IncludeBottomCornerBars here, not the design type that the rebar path also checks.
        /// </summary>
        private static void ExteriorWalls_Mesh(CulvertProject oCulvertData, GlobalVariables gv, ref double[] rTempSteelAreaPerFt, int iCurrMem)
        {
            //Extra[1, 1] = CorVertSteel                      'Vertical Steel, Exte Corner, Inside Face
            int rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 1);
            // With bottom corner bars, section 1 uses A2, gated on position 3; otherwise it uses
            // B2, gated on position 6, like section 3.
            if (oCulvertData.IncludeBottomCornerBars)
            {
                if (gv.Steel.rMasterRebarSpacingList[3] > 0) // "F", A2
                    rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh (BarList.A2, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
            }
            else
            {
                if (gv.Steel.rMasterRebarSpacingList[6] > 0) // "H", B2
                    rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.B2, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
            }

            // Extra[1, 2] = CorHorSteel                      'Horizon Steel, Exte Corner, Inside Face
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 2);
            // Section 2 uses B1 gated on position 7; no fallback, so a non-positive spacing leaves
            // the entry unchanged.
            if (gv.Steel.rMasterRebarSpacingList[7] > 0) // "I", B1
                rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.B1, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

            // Extra[1, 3] = VersExterSteel                    'Vertical Steel, Exte Wall, Inside Face
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 3);
            // Section 3 uses B2 gated on position 6, the same bar and test as the cornerless cases
            // of sections 1 and 4.
            if (gv.Steel.rMasterRebarSpacingList[6] > 0) // "H", B2
                rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.B2, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

            // Extra[1, 4] = CorVertSteel                      'Vertical Steel, Inte Corner, Inside Face
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 4);
            // With top corner bars, section 4 uses A1 gated on position 0; otherwise it uses B2
            // gated on position 6.
            if (oCulvertData.IncludeTopCornerBars)
            {
                if (gv.Steel.rMasterRebarSpacingList[0] > 0) // "A", A1
                    rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A1, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
            }
            else
            {
                if (gv.Steel.rMasterRebarSpacingList[6] > 0) // "H", B2
                    rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.B2, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
            }
        }

        /// <summary>
        /// Interior walls take one value per member. That value, the rebar area from position 8 or
        /// mesh bar B3, is gated on position 8's spacing and written into sections 1, 2 and 3 at
        /// once. Section 4 is not written here.
        /// </summary>
        public static void InteriorWalls(CulvertProject oCulvertData, GlobalVariables gv, ref double[] rTempSteelAreaPerFt, int iCurrMem)
        {
            // Extra [1, 1] = CorVertSteel                      'Vertical Steel, Exte Corner, Inside Face
            int rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 1);

            // Extra [1, 2] = CorVertSteel                      'Vertical Steel, Exte Corner, Outside Face
            int rTempIndex2 = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 2);

            // Extra [1, 3] = CorVertSteel                      'Vertical Steel, Exte Corner, Rear Face
            int rTempIndex3 = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 3);

            // The chained assignment evaluates the right side once and stores that value into all
            // three slots, so they always match after a successful write; when the spacing test
            // fails, none of the three changes.
            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
            {
                if (gv.Steel.rMasterRebarSpacingList[8] > 0) // iLetterIndex = 8 or "J"
                    rTempSteelAreaPerFt[rTempIndex] = rTempSteelAreaPerFt[rTempIndex2] = rTempSteelAreaPerFt[rTempIndex3] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[8], oCulvertData.Reinforcement.SpecType) / gv.Steel.rMasterRebarSpacingList[8] * 12;
            }
            else
            {
                // The mesh branch is gated on the same position 8 spacing as the rebar branch,
                // even though the area itself comes from CalculateAreaPerFtMesh.
                if (gv.Steel.rMasterRebarSpacingList[8] > 0) // iLetterIndex = 8 or "J"
                    rTempSteelAreaPerFt[rTempIndex] = rTempSteelAreaPerFt[rTempIndex2] = rTempSteelAreaPerFt[rTempIndex3] = oCulvertData.CalculateAreaPerFtMesh(BarList.B3, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
            }
        }

        /// <summary>
        /// Chooses the rebar or mesh exterior top slab helper; any non-Rebar type goes to the mesh
        /// helper.
        /// </summary>
        public static void ExteriorTopSlabs(CulvertProject oCulvertData, GlobalVariables gv, ref double[] rTempSteelAreaPerFt, int iCurrMem)
        {
            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                ExteriorTopSlabs_Rebar(oCulvertData, gv, ref rTempSteelAreaPerFt, iCurrMem);
            else
                ExteriorTopSlabs_Mesh(oCulvertData, gv, ref rTempSteelAreaPerFt, iCurrMem);
        }

        /// <summary>
        /// Rebar exterior top slab: sections 1 to 3 come from position 0 or 2, then 1, then 2.
        /// Section 4 either copies section 1 for a single box or repeats the position-2 value.
        /// </summary>
        private static void ExteriorTopSlabs_Rebar(CulvertProject oCulvertData, GlobalVariables gv, ref double[] rTempSteelAreaPerFt, int iCurrMem)
        {
            // specType is read once and reused for every BarArea call in this method.
            string specType = oCulvertData.Reinforcement.SpecType;

            //Extra[1, 1] = CorTopSteel                      'Top Steel, Exte Corner, Inside Face
            int rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 1);
            // Section 1's slot is remembered so section 4 can copy it for a single-box culvert;
            // the copy relies on section 1 being handled first.
            int rTempCornerIndex = rTempIndex;
            // With top corner bars section 1 reads position 0; without them it reads position 2,
            // the same as section 3, so the two match.
            int iIndex = (oCulvertData.IncludeTopCornerBars) ? 0 : 2;
            if (gv.Steel.rMasterRebarSpacingList[iIndex] > 0) // "A", "C"
                rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iIndex], specType) / gv.Steel.rMasterRebarSpacingList[iIndex] * 12;

            // Extra[1, 2] = ExterTopSteel                      'Top Steel, Exte Wall, Inside Face
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 2);
            // Section 2 always reads position 1.
            iIndex = 1;
            if (gv.Steel.rMasterRebarSpacingList[iIndex] > 0) // "B"
                rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iIndex], specType) / gv.Steel.rMasterRebarSpacingList[iIndex] * 12;

            // Extra[1, 3] = InteTopSteel                      'Top Steel, Center, Inside Face
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 3);
            // Section 3 always reads position 2.
            iIndex = 2;
            if (gv.Steel.rMasterRebarSpacingList[iIndex] > 0) // "C"
                rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iIndex], specType) / gv.Steel.rMasterRebarSpacingList[iIndex] * 12;

            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 4);
            // NumberOfBoxes == 1 copies section 1 whatever it holds, including a prior value kept
            // when section 1's spacing test failed. Any other box count recomputes section 4 from
            // position 2 under its own spacing test.
            if (oCulvertData.NumberOfBoxes == 1)
                rTempSteelAreaPerFt[rTempIndex] = rTempSteelAreaPerFt[rTempCornerIndex];
            else
            {
                iIndex = 2;
                if (gv.Steel.rMasterRebarSpacingList[iIndex] > 0) // "C"
                    rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iIndex], specType) / gv.Steel.rMasterRebarSpacingList[iIndex] * 12;
            }
        }

        /// <summary>
        /// Mesh exterior top slab: unlike the other sections, section 1 is written with no spacing
        /// test, using A1 with top corner bars and A300 otherwise. Section 4 follows the same
        /// single-box copy rule as the rebar helper.
        /// </summary>
        private static void ExteriorTopSlabs_Mesh(CulvertProject oCulvertData, GlobalVariables gv, ref double[] rTempSteelAreaPerFt, int iCurrMem)
        {
            //Extra[1, 1] = CorTopSteel                      'Top Steel, Exte Corner, Inside Face
            int rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 1);
            // Kept for the single-box copy into section 4, which must come after section 1 is set.
            int rTempCornerIndex = rTempIndex;
            if (oCulvertData.IncludeTopCornerBars)
                rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A1, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
            else
                rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A300, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

            // Extra[1, 2] = ExterTopSteel                      'Top Steel, Exte Wall, Inside Face
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 2);
            // Section 2 uses A100 gated on position 1.
            if (gv.Steel.rMasterRebarSpacingList[1] > 0) // ("B", A100)
                rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A100, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

            // Extra[1, 3] = InteTopSteel                      'Top Steel, Center, Inside Face
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 3);
            // Section 3 uses A300 gated on position 2, the same bar section 1 uses without top
            // corner bars.
            if (gv.Steel.rMasterRebarSpacingList[2] > 0) // "C", A300
                rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A300, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 4);
            // For a single box, section 4 copies section 1, which in this helper is always freshly
            // written; for more boxes it uses A300 gated on position 2.
            if (oCulvertData.NumberOfBoxes == 1)
                rTempSteelAreaPerFt[rTempIndex] = rTempSteelAreaPerFt[rTempCornerIndex];
            else
            {
                if (gv.Steel.rMasterRebarSpacingList[2] > 0) // "C", A300
                    rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A300, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
            }
        }

        /// <summary>
        /// Chooses the rebar or mesh exterior bottom slab helper; any non-Rebar type goes to the
        /// mesh helper.
        /// </summary>
        public static void ExteriorBottomSlabs(CulvertProject oCulvertData, GlobalVariables gv, ref double[] rTempSteelAreaPerFt, int iCurrMem)
        {
            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                ExteriorBottomSlabs_Rebar(oCulvertData, gv, ref rTempSteelAreaPerFt, iCurrMem);
            else
                ExteriorBottomSlabs_Mesh(oCulvertData, gv, ref rTempSteelAreaPerFt, iCurrMem);
        }

        /// <summary>
        /// Rebar exterior bottom slab: each section has a primary list position and falls back to a
        /// second position when the primary spacing is not positive. Because of the fallbacks,
        /// every section is written on every call, unlike the top-slab helpers.
        /// </summary>
        private static void ExteriorBottomSlabs_Rebar(CulvertProject oCulvertData, GlobalVariables gv, ref double[] rTempSteelAreaPerFt, int iCurrMem)
        {
            string specType = oCulvertData.Reinforcement.SpecType;

            // Extra[1, 1] = CorBottomSteel                      'Bottom Steel, Exte Corner, Inside Face      ************************* "F", "A" or "E" ******************************
            int rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 1);
            // Positions 3 and 0 are the corner's primary and fallback when bottom corner bars are
            // used. Position 5 serves the corner without them and is also the center section's
            // primary.
            int iLetterIndex1 = 3;
            int iLetterIndex2 = 0;
            int iLetterIndex3 = 5;

            // With bottom corner bars section 1 uses position 3, falling back to position 0.
            // Example: spacing 0 at position 3, and area 0.44 at spacing 8 at position 0, give
            // 0.44 / 8 * 12 = 0.66.
            if (oCulvertData.IncludeBottomCornerBars)
            {
                if (gv.Steel.rMasterRebarSpacingList[iLetterIndex1] > 0) // "F"
                    rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iLetterIndex1], specType) / gv.Steel.rMasterRebarSpacingList[iLetterIndex1] * 12;
                else
                    rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iLetterIndex2], specType) / gv.Steel.rMasterRebarSpacingList[iLetterIndex2] * 12;
            }
            else
            {
                // Without bottom corner bars section 1 reads position 5 directly, with no spacing
                // test.
                rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iLetterIndex3], specType) / gv.Steel.rMasterRebarSpacingList[iLetterIndex3] * 12;
            }

            // Extra[1, 2] = ExterBottomSteel                      'Bottom Steel, Exte Wall, Inside Face        ************************* "E" or "A" ***********************************
            int iLetterIndex4 = 4;
            // Section 2 prefers position 4 and falls back to position 1 when position 4's spacing
            // is not positive.
            int iLetterIndex5 = 1;
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 2);
            if (gv.Steel.rMasterRebarSpacingList[iLetterIndex4] > 0)
                rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iLetterIndex4], specType) / gv.Steel.rMasterRebarSpacingList[iLetterIndex4] * 12;
            else
                rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iLetterIndex5], specType) / gv.Steel.rMasterRebarSpacingList[iLetterIndex5] * 12;

            // Extra[1, 3] = CenterBottomSteel                ' Bottom Steel, Center, Inside Face        ************************** "B" or "E" *************************************
            int iLetterIndex6 = 2;
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 3);
            // Section 3 prefers position 5, the same source as the cornerless section 1, and falls
            // back to position 2.
            if (gv.Steel.rMasterRebarSpacingList[iLetterIndex3] > 0) // "E"
                rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iLetterIndex3], specType) / gv.Steel.rMasterRebarSpacingList[iLetterIndex3] * 12;
            else
                rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iLetterIndex6], specType) / gv.Steel.rMasterRebarSpacingList[iLetterIndex6] * 12;

            // Extra[1, 4] = CorBottomSteel                      'Bottom Steel, Exte Corner, Inside Face       ************************** "F", "A" or "E" ***************************
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 4);
            // Section 4 repeats section 1's corner-bar choice only for a single box. With more
            // boxes, or without bottom corner bars, it reads position 5 directly.
            if (oCulvertData.IncludeBottomCornerBars && oCulvertData.NumberOfBoxes == 1)
            {
                if (gv.Steel.rMasterRebarSpacingList[iLetterIndex1] > 0) // "F"
                    rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iLetterIndex1], specType) / gv.Steel.rMasterRebarSpacingList[iLetterIndex1] * 12;
                else
                    rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iLetterIndex2], specType) / gv.Steel.rMasterRebarSpacingList[iLetterIndex2] * 12;
            }
            else
            {
                rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iLetterIndex3], specType) / gv.Steel.rMasterRebarSpacingList[iLetterIndex3] * 12;
            }
        }

        /// <summary>
        /// Mesh exterior bottom slab follows the rebar branching with bars A2 or A1 for corners
        /// with bottom corner bars and A400 otherwise. Sections 1 and 4 are always written.
        /// Sections 2 and 3 are written only when positions 4 and 5 hold a positive spacing, with
        /// no fallback bar.
        /// </summary>
        private static void ExteriorBottomSlabs_Mesh(CulvertProject oCulvertData, GlobalVariables gv, ref double[] rTempSteelAreaPerFt, int iCurrMem)
        {
            // Extra[1, 1] = CorBottomSteel                      'Bottom Steel, Exte Corner, Inside Face      ************************* "F", "A" or "E" ******************************
            int rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 1);
            // Position 3's spacing picks A2 over A1; the A1 branch runs with no spacing test of
            // its own.
            if (oCulvertData.IncludeBottomCornerBars)
            {
                if (gv.Steel.rMasterRebarSpacingList[3] > 0) // "F", A2
                    rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A2, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
                else
                    rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A1, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
            }
            else
            {
                // Without bottom corner bars section 1 writes A400 with no spacing test.
                rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A400, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
            }

            // Extra[1, 2] = ExterBottomSteel                      'Bottom Steel, Exte Wall, Inside Face        ************************* "E" or "A" ***********************************
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 2);
            // Section 2 uses A200 gated on position 4. Unlike the rebar path there is no fallback,
            // so a non-positive spacing leaves the entry as it was.
            if (gv.Steel.rMasterRebarSpacingList[4] > 0) // "E", A200
                rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A200, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

            // Extra[1, 3] = CenterBottomSteel                ' Bottom Steel, Center, Inside Face        ************************** "B" or "E" *************************************
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 3);
            // The A400 area is gated here on spacing index 5, as the other A400 sections are.
            if (gv.Steel.rMasterRebarSpacingList[5] > 0) // "E", A400
                rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A400, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

            // Extra[1, 4] = CorBottomSteel                      'Bottom Steel, Exte Corner, Inside Face       ************************** "F", "A" or "E" ***************************
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 4);
            // Same rule as the rebar helper: the corner-bar choice applies to section 4 only for a
            // single box.
            if (oCulvertData.IncludeBottomCornerBars && oCulvertData.NumberOfBoxes == 1)
            {
                if (gv.Steel.rMasterRebarSpacingList[3] > 0) // "F", A2
                    rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A2, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
                else
                    rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A1, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
            }
            else
            {
                // With more than one box, or without bottom corner bars, section 4 writes A400
                // with no spacing test.
                rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A400, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
            }
        }

        /// <summary>
        /// Chooses the rebar or mesh interior top slab helper; any non-Rebar type goes to the mesh
        /// helper.
        /// </summary>
        public static void InteriorTopSlabs(CulvertProject oCulvertData, GlobalVariables gv, ref double[] rTempSteelAreaPerFt, int iCurrMem)
        {
            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                InteriorTopSlabs_Rebar(oCulvertData, gv, ref rTempSteelAreaPerFt, iCurrMem);
            else
                InteriorTopSlabs_Mesh(oCulvertData, gv, ref rTempSteelAreaPerFt, iCurrMem);
        }

        /// <summary>
        /// Interior top slab rebar fills only sections 1 to 3: sections 1 and 3 both come from
        /// position 2, and section 2 comes from position 1. Section 4 is left untouched, and each
        /// write needs a positive spacing.
        /// </summary>
        private static void InteriorTopSlabs_Rebar(CulvertProject oCulvertData, GlobalVariables gv, ref double[] rTempSteelAreaPerFt, int iCurrMem)
        {
            string specType = oCulvertData.Reinforcement.SpecType;

            // Extra[1, 1] = CorTopSteel                      'Top Steel, Exte Corner, Inside Face   
            int rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 1);
            // Interior top slabs have no corner-bar variant, so section 1 reads position 2
            // regardless of IncludeTopCornerBars.
            int iLetterIndex = 2;
            if (gv.Steel.rMasterRebarSpacingList[iLetterIndex] > 0) // "C"
                rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iLetterIndex], specType) / gv.Steel.rMasterRebarSpacingList[iLetterIndex] * 12;

            // Extra[1, 2] = ExterTopSteel                      'Top Steel, Exte Wall, Inside Face 
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 2);
            iLetterIndex = 1;
            if (gv.Steel.rMasterRebarSpacingList[iLetterIndex] > 0) // "B"
                rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iLetterIndex], specType) / gv.Steel.rMasterRebarSpacingList[iLetterIndex] * 12;

            // Extra[1, 3] = InteTopSteel                      'Top Steel, Center, Inside Face
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 3);
            iLetterIndex = 2;
            if (gv.Steel.rMasterRebarSpacingList[iLetterIndex] > 0) // "C"
                rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iLetterIndex], specType) / gv.Steel.rMasterRebarSpacingList[iLetterIndex] * 12;
        }

        /// <summary>
        /// Mesh interior top slab uses the same layout: A300 for sections 1 and 3, gated on
        /// position 2, and A100 for section 2, gated on position 1. Section 4 is not written.
        /// </summary>
        private static void InteriorTopSlabs_Mesh(CulvertProject oCulvertData, GlobalVariables gv, ref double[] rTempSteelAreaPerFt, int iCurrMem)
        {
            // Extra[1, 1] = CorTopSteel                      'Top Steel, Exte Corner, Inside Face
            int rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 1);
            if (gv.Steel.rMasterRebarSpacingList[2] > 0) // "C", A300
                rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A300, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

            // Extra[1, 2] = ExterTopSteel                      'Top Steel, Exte Wall, Inside Face
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 2);
            if (gv.Steel.rMasterRebarSpacingList[1] > 0) // "B"
                rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A100, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

            // Extra[1, 3] = InteTopSteel                      'Top Steel, Center, Inside Face
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 3);
            if (gv.Steel.rMasterRebarSpacingList[2] > 0) // "C"
                rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A300, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
        }

        /// <summary>
        /// Chooses the rebar or mesh interior bottom slab helper; any non-Rebar type goes to the
        /// mesh helper.
        /// </summary>
        public static void InteriorBottomSlabs(CulvertProject oCulvertData, GlobalVariables gv, ref double[] rTempSteelAreaPerFt, int iCurrMem)
        {
            if (oCulvertData.ReinforcementType == ReinforcementTypes.Rebar)
                InteriorBottomSlabs_Rebar(oCulvertData, gv, ref rTempSteelAreaPerFt, iCurrMem);
            else
                InteriorBottomSlabs_Mesh(oCulvertData, gv, ref rTempSteelAreaPerFt, iCurrMem);
        }

        /// <summary>
        /// Interior bottom slab rebar: sections 1, 3 and 4 all come from position 5, and section 2
        /// from position 4. Each section is written only when its spacing is positive, with no
        /// fallback position.
        /// </summary>
        private static void InteriorBottomSlabs_Rebar(CulvertProject oCulvertData, GlobalVariables gv, ref double[] rTempSteelAreaPerFt, int iCurrMem)
        {
            string specType = oCulvertData.Reinforcement.SpecType;

            //Extra[1, 1] = CorBottomSteel                      'Bottom Steel, Exte Corner, Inside Face
            int rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 1);
            int iLetterIndex = 5;
            if (gv.Steel.rMasterRebarSpacingList[iLetterIndex] > 0) // "E"
                rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iLetterIndex], specType) / gv.Steel.rMasterRebarSpacingList[iLetterIndex] * 12;

            // Extra[1, 2] = ExterBottomSteel                      'Bottom Steel, Exte Wall, Inside Face
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 2);
            iLetterIndex = 4;
            if (gv.Steel.rMasterRebarSpacingList[iLetterIndex] > 0) // "D"
                rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iLetterIndex], specType) / gv.Steel.rMasterRebarSpacingList[iLetterIndex] * 12;

            // Extra[1, 3] = CenterBottomSteel                ' Bottom Steel, Center, Inside Face
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 3);
            iLetterIndex = 5;
            if (gv.Steel.rMasterRebarSpacingList[iLetterIndex] > 0) // "E"
                rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iLetterIndex], specType) / gv.Steel.rMasterRebarSpacingList[iLetterIndex] * 12;
            // Extra[1, 4] = CorBottomSteel                      'Bottom Steel, Exte Corner, Inside Face
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 4);
            // iLetterIndex still holds 5 from section 3; reassigning it before this test would
            // change section 4's source.
            if (gv.Steel.rMasterRebarSpacingList[iLetterIndex] > 0) // "E"
                rTempSteelAreaPerFt[rTempIndex] = ReinforcementLibrary.BarArea(gv.Steel.iMasterRebarSizeList[iLetterIndex], specType) / gv.Steel.rMasterRebarSpacingList[iLetterIndex] * 12;
        }

        /// <summary>
        /// Mesh interior bottom slab: A400 for sections 1, 3 and 4, gated on position 5, and A200
        /// for section 2, gated on position 4. Unlike the exterior bottom slab helper, every
        /// section here is gated.
        /// </summary>
        private static void InteriorBottomSlabs_Mesh(CulvertProject oCulvertData, GlobalVariables gv, ref double[] rTempSteelAreaPerFt, int iCurrMem)
        {
            // Extra[1, 1] = CorBottomSteel                      'Bottom Steel, Exte Corner, Inside Face
            int rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 1);
            if (gv.Steel.rMasterRebarSpacingList[5] > 0) // "ESpacing", A400
                rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A400, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

            // Extra[1, 2] = ExterBottomSteel                      'Bottom Steel, Exte Wall, Inside Face
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 2);
            if (gv.Steel.rMasterRebarSpacingList[4] > 0) // "D", A200
                rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A200, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

            // Extra[1, 3] = CenterBottomSteel                ' Bottom Steel, Center, Inside Face
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 3);
            if (gv.Steel.rMasterRebarSpacingList[5] > 0) // "E", A400
                rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A400, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);

            // Extra[1, 4] = CorBottomSteel                      'Bottom Steel, Exte Corner, Inside Face
            rTempIndex = CCulvertAnalysis.IndexIntoCriticalSectionArray(iCurrMem, 4);
            // Section 4 uses the same bar and test as sections 1 and 3, so after a successful
            // write all three hold the same value.
            if (gv.Steel.rMasterRebarSpacingList[5] > 0) // "E", A400
                rTempSteelAreaPerFt[rTempIndex] = oCulvertData.CalculateAreaPerFtMesh(BarList.A400, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
        }
    }
}

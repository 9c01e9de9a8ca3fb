/*
 * Builds the section table for the frame and, while doing so, writes into column 4 of each
 * connectivity row the index of that member's first entry in the table. Groups are handled in the
 * order exterior walls, interior walls, top slab, bottom slab, all sharing one running index.
 * ConvertToArray stacks the groups in that same order, so the stored indices point at the right
 * rows. Each group gives a fixed sequence of section codes to its members in the order the member
 * list holds them, so these sequences must follow the order in which ElementConnectivity created
 * the members. Materials 0 and 1 are the bottom and top rows of the matrix built by
 * MaterialProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVan.Structural_Model
{
    /// <summary>
    /// Generated the element section types for the structural model.
    /// </summary>
    public static class ElementSections
    {
        /// <summary>
        /// Generates the element section types.
        /// </summary>
        public static double[,] Create(CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis, Dictionary<MemberType, List<int>> MemberTypes, bool DeflectionCheck, ref int[,] connectivity)
        {
            // Running row count of the section table; each member that gets a section moves it on
            // by two.
            var index = 0;
            // Walls pass material 0 for their lower part and 1 for their upper part; the top slab
            // uses 1 and the bottom slab 0.
            var extWall = ExtWallSections(CulvertData, CulvertAnalysis, MemberTypes[MemberType.ExtWall], 0, 1, ref index, ref connectivity);
            var intWall = IntWallSections(CulvertData, CulvertAnalysis, MemberTypes[MemberType.IntWall], 0, 1, ref index, ref connectivity);
            var top = TopSlabSections(CulvertData, CulvertAnalysis, MemberTypes[MemberType.TopSlab], 1, DeflectionCheck, ref index, ref connectivity);
            var bottom = BottomSlabSections(CulvertData, CulvertAnalysis, MemberTypes[MemberType.BottomSlab], 0, ref index, ref connectivity);
            return ConvertToArray(extWall, intWall, top, bottom);
        }

        /// <summary>
        /// Runs the pattern exactly twice. Without haunches, each pass gives code 8 once, or twice
        /// when WallJointLocation is Other, always with the bottom material. With haunches, each
        /// pass gives in order: 10 and 12 (full bottom slab only), 8 when a middle zone exists, a
        /// second 8 on the top material when the joint location is Other, and then 16 and 14.
        /// </summary>
        private static List<double[]> ExtWallSections(CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis, List<int> ExtWallMembers, int BotMaterial, int TopMaterial, ref int index, ref int[,] connectivity)
        {
            var sections = new List<double[]>();
            var currMaterial = BotMaterial;

            var elemIndex = 0;

            for (int i = 0; i < 2; i++) //Rows (top and bottom)
            {
                if (!CulvertData.UseHaunchesInWalls) //Use constant section depth for wall
                {
                    AddEntry(currMaterial, 8, ExtWallMembers, ref connectivity, ref sections, ref index, ref elemIndex);

                    if (CulvertData.WallJointLocation == WallJointLocations.Other)
                        AddEntry(currMaterial, 8, ExtWallMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                }
                else //Use haunched sections
                {
                    // Reset on every pass because the previous pass may have switched to the top
                    // material.
                    currMaterial = BotMaterial;

                    if (CulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                    {
                        AddEntry(currMaterial, 10, ExtWallMembers, ref connectivity, ref sections, ref index, ref elemIndex);                        
                        AddEntry(currMaterial, 12, ExtWallMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                    }
                    
                    // Height left between the haunches, with ClearHeight scaled by 12. Example:
                    // ClearHeight 8 gives 96, and haunches of 12 and 12 leave 72, so a middle
                    // section is added; a result of zero or less adds none.
                    double midHaunchZone = CulvertData.ClearHeight * 12 - CulvertData.BottomHaunchY - CulvertData.TopHaunchY;

                    if (midHaunchZone > 0)
                    {
                        AddEntry(currMaterial, 8, ExtWallMembers, ref connectivity, ref sections, ref index, ref elemIndex);

                        if (CulvertData.WallJointLocation == WallJointLocations.Other)
                        {
                            currMaterial = TopMaterial;
                            AddEntry(currMaterial, 8, ExtWallMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                        }
                    }

                    // These two use the current material, which is the top one only if the Other
                    // branch ran in this pass; otherwise it is the bottom one.
                    AddEntry(currMaterial, 16, ExtWallMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                    AddEntry(currMaterial, 14, ExtWallMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                }
            }

            return sections;
        }

        /// <summary>
        /// Follows ExtWallSections step for step, with codes 9, 11, 13, 17 and 15 in place of 8,
        /// 10, 12, 16 and 14, and also runs exactly two passes.
        /// </summary>
        private static List<double[]> IntWallSections(CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis, List<int> IntWallMembers, int BotMaterial, int TopMaterial, ref int index, ref int[,] connectivity)
        {
            var sections = new List<double[]>();
            var currMaterial = BotMaterial;

            var elemIndex = 0;

            for (int i = 0; i < 2; i++) //Rows (top and bottom)
            {
                if (!CulvertData.UseHaunchesInWalls) //Use constant section depth for wall
                {
                    AddEntry(currMaterial,9, IntWallMembers, ref connectivity, ref sections, ref index, ref elemIndex);

                    if (CulvertData.WallJointLocation == WallJointLocations.Other)
                        AddEntry(currMaterial, 9, IntWallMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                }
                else //Use haunched sections
                {
                    currMaterial = BotMaterial;

                    if (CulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                    {
                        AddEntry(currMaterial, 11, IntWallMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                        AddEntry(currMaterial, 13, IntWallMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                    }

                    double midHaunchZone = CulvertData.ClearHeight * 12 - CulvertData.BottomHaunchY - CulvertData.TopHaunchY;

                    if (midHaunchZone > 0)
                    {
                        AddEntry(currMaterial, 9, IntWallMembers, ref connectivity, ref sections, ref index, ref elemIndex);

                        if (CulvertData.WallJointLocation == WallJointLocations.Other)
                        {
                            currMaterial = TopMaterial;
                            AddEntry(currMaterial, 9, IntWallMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                        }
                    }

                    AddEntry(currMaterial, 17, IntWallMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                    AddEntry(currMaterial, 15, IntWallMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                }
            }

            return sections;
        }

        /// <summary>
        /// Repeats once per box. Without haunches a box gets code 2, plus a second 2 when
        /// deflectionCheck is set. With haunches it gets 0, 1, 2, an optional second 2, 3 and 0.
        /// Example: two haunched boxes with deflectionCheck ask for 12 members and add 24 rows.
        /// </summary>
        private static List<double[]> TopSlabSections(CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis, List<int> TopSlabMembers, int material, bool deflectionCheck, ref int index, ref int[,] connectivity)
        {
            var sections = new List<double[]>();
            var elemIndex = 0;

            for (int i = 0; i < CulvertData.NumberOfBoxes; i++)
            {
                if (!CulvertData.UseHaunchesInAnalysisModel)
                {
                    AddEntry(material, 2, TopSlabMembers, ref connectivity, ref sections, ref index, ref elemIndex);

                    if (deflectionCheck)
                        AddEntry(material, 2, TopSlabMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                }
                else
                {
                    AddEntry(material, 0, TopSlabMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                    AddEntry(material, 1, TopSlabMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                    AddEntry(material, 2, TopSlabMembers, ref connectivity, ref sections, ref index, ref elemIndex);

                    if (deflectionCheck)
                        AddEntry(material, 2, TopSlabMembers, ref connectivity, ref sections, ref index, ref elemIndex);

                    AddEntry(material, 3, TopSlabMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                    AddEntry(material, 0, TopSlabMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                }
            }

            return sections;
        }

        /// <summary>
        /// Repeats once per box and, like the top slab, switches on UseHaunchesInAnalysisModel.
        /// When the bottom slab has no members, as with no full slab, every call does nothing and
        /// this group stays empty.
        /// </summary>
        private static List<double[]> BottomSlabSections(CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis, List<int> BottomSlabMembers, int material, ref int index, ref int[,] connectivity)
        {
            var sections = new List<double[]>();
            var elemIndex = 0;

            for (int i = 0; i < CulvertData.NumberOfBoxes; i++)
            {
                if (!CulvertData.UseHaunchesInAnalysisModel)
                {
                    if (CulvertData.FoundationModel != FoundationModels.Flexible)
                        AddEntry(material, 6, BottomSlabMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                    else
                    {
                        // With a flexible foundation this asks for one code 6 entry per member of
                        // the whole bottom slab, so the first box takes them all and the calls for
                        // later boxes fall through the count check in AddEntry.
                        for (int j = 0, nMembers = BottomSlabMembers.Count(); j < nMembers; j++)
                            AddEntry(material, 6, BottomSlabMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                    }
                }
                else
                {
                    AddEntry(material, 4, BottomSlabMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                    AddEntry(material, 5, BottomSlabMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                    
                    if (CulvertData.FoundationModel != FoundationModels.Flexible)
                        AddEntry(material, 6, BottomSlabMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                    else
                    {
                        // Leaves room for the four haunch entries 4, 5, 7 and 4. Example: one box
                        // with 10 bottom members gets 4, 5, six 6s, 7 and 4.
                        for (int j = 0, nMembers = BottomSlabMembers.Count() - 4; j < nMembers; j++)
                            AddEntry(material, 6, BottomSlabMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                    }

                    AddEntry(material, 7, BottomSlabMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                    AddEntry(material, 4, BottomSlabMembers, ref connectivity, ref sections, ref index, ref elemIndex);
                }
            }

            return sections;
        }

        /// <summary>
        /// Gives the next unassigned member of the list, if any, the current index, then appends
        /// two rows: a fixed {1, 0, 0, 0} row and a row holding -1, the section code and the
        /// material. Example: the first exterior wall member gets index 0 and rows 0 and 1, and the
        /// second gets 2. Once the list is used up, calls do nothing, so a group may ask for more
        /// entries than it has members.
        /// </summary>
        private static void AddEntry(int material, int section, List<int> Members, ref int[,] connectivity, ref List<double[]> secs, ref int index, ref int elemIndex)
        {
            if (Members.Count() > elemIndex)
            {
                connectivity[Members[elemIndex], 4] = index;
                elemIndex++;

                var sect = new double[] { 1, 0, 0, 0 };
                secs.Add(sect);
                index++;

                sect = new double[] { 0, -1, section, material };
                secs.Add(sect);
                index++;
            }
        }

        /// <summary>
        /// Stacks the four groups in the order Create filled them, so each index written into
        /// connectivity column 4 lands on its pair of rows.
        /// </summary>
        private static double[,] ConvertToArray(List<double[]> ExtWall, List<double[]> IntWall, List<double[]> Top, List<double[]> Bottom)
        {
            var nExtWall = ExtWall.Count();
            var nIntWall = IntWall.Count();
            var nTop = Top.Count();
            var nBottom = Bottom.Count();

            var nEntries = nExtWall + nIntWall + nTop + nBottom;
            var sections = new double[nEntries, 4];

            var memberCount = 0;

            for (int i = 0; i < nExtWall; i++)
            {
                for (int j = 0; j < 4; j++)
                    sections[i + memberCount, j] = ExtWall[i][j];
            }

            memberCount += nExtWall;

            for (int i = 0; i < nIntWall; i++)
            {
                for (int j = 0; j < 4; j++)
                    sections[i + memberCount, j] = IntWall[i][j];
            }

            memberCount += nIntWall;

            for (int i = 0; i < nTop; i++)
            {
                for (int j = 0; j < 4; j++)
                    sections[i + memberCount, j] = Top[i][j];
            }

            memberCount += nTop;

            for (int i = 0; i < nBottom; i++)
            {
                for (int j = 0; j < 4; j++)
                    sections[i + memberCount, j] = Bottom[i][j];
            }

            return sections;
        }
    }
}

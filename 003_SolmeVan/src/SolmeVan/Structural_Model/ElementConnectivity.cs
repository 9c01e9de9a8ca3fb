/*
 * Builds the member connectivity table for the culvert frame from the wall, top slab and bottom
 * slab joint lists. Wall members come first, then the top slab, then the bottom slab. One shared
 * counter numbers them in that order, and ConvertToArray stacks the groups in the same order, so
 * each member number stored in the MemberTypes dictionary equals its row in the returned table.
 * Each row holds the start and end joint in columns 0 and 1; the other columns stay zero here, and
 * ElementSections later writes a section index into column 4.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVan.Structural_Model
{ 
    /// <summary>
    /// Generates the element connectivity (joint -> joint) for the structural model.
    /// </summary>
    public static class ElementConnectivity
    {
        /// <summary>
        /// Generates the element connectivity
        /// </summary>
        /// <param name="CulvertData">primary culvert data object</param>
        public static int[,] Create(CulvertProject CulvertData, double[,] NodalCoords, List<int> WallNodes, List<int> TopSlabNodes, List<int> BottomSlabNodes, out Dictionary<MemberType, List<int>> MemberTypes)
        {
            // Shared by the three builders through ref, so the call order below decides which
            // member numbers each group gets.
            var memberCount = 0;
            MemberTypes = new Dictionary<MemberType, List<int>>();
            var Wall = WallMembers(CulvertData.NumberOfBoxes, NodalCoords, WallNodes, ref memberCount, ref MemberTypes);
            var TopSlab = TopSlabMembers(TopSlabNodes, ref memberCount, ref MemberTypes);
            var BottomSlab = BottomSlabMembers(CulvertData.BottomSlabSupport, BottomSlabNodes, ref memberCount, ref MemberTypes);
            return ConvertToArray(Wall, TopSlab, BottomSlab);
        }


        /// <summary>
        /// Links each pair of neighbouring joints in list order, so n top slab joints give n - 1
        /// members. With fewer than two joints there are no members, but an empty TopSlab entry is
        /// still recorded.
        /// </summary>
        private static List<int[]> TopSlabMembers(List<int> TopSlabNodes, ref int memberCount, ref Dictionary<MemberType, List<int>> MemberTypes)
        {
            var TopSlab = new List<int[]>();
            var topMembers = new List<int>();

            for (int i = 1; i < TopSlabNodes.Count(); i++)
            {
                // Five columns to match the width of the final table; only the two joint columns
                // are set.
                var slabConnect = new int[5];
                slabConnect[0] = TopSlabNodes[i - 1];
                slabConnect[1] = TopSlabNodes[i];

                TopSlab.Add(slabConnect);
                topMembers.Add(memberCount);
                memberCount++;
            }

            MemberTypes.Add(MemberType.TopSlab, topMembers);
            return TopSlab;
        }

        private static List<int[]> BottomSlabMembers(BottomSlabSupportTypes type, List<int> BottomSlabNodes, ref int memberCount, ref Dictionary<MemberType, List<int>> MemberTypes)
        {
            var BottomSlab = new List<int[]>();
            var botMembers = new List<int>();

            // Any other support type gives no bottom slab members, but the empty BottomSlab entry
            // is still added so that lookups by that key find it.
            if (type == BottomSlabSupportTypes.FullBottomSlab)
            {
                for (int i = 1; i < BottomSlabNodes.Count(); i++)
                {
                    var slabConnect = new int[5];
                    slabConnect[0] = BottomSlabNodes[i - 1];
                    slabConnect[1] = BottomSlabNodes[i];

                    BottomSlab.Add(slabConnect);
                    botMembers.Add(memberCount);
                    memberCount++;
                }
            }

            MemberTypes.Add(MemberType.BottomSlab, botMembers);
            return BottomSlab;
        }

        /// <summary>
        /// Walks WallNodes, which must list joints column by column starting at x 0.0, and links
        /// consecutive joints whose x coordinates are exactly equal. Example with columns at x 0
        /// (a, b, c) and x 10 (d, e, f): a-b and b-c are made; at d the x is 10, so the inner loop
        /// stops, nRow moves on to e, lastXCoord becomes 10, and then d-e and e-f follow, four
        /// members in all.
        /// </summary>
        private static List<int[]> WallMembers(int nCells, double[,] NodalCoords, List<int> WallNodes, ref int memberCount, ref Dictionary<MemberType, List<int>> MemberTypes)
        {
            List<int[]> Wall = new List<int[]>();
            var intMembers = new List<int>();
            var extMembers = new List<int>();

            var nWallColumns = nCells + 1;
            var rightEdge = 0.0;
            var leftEdge = NodalCoords[WallNodes.Last(), 0];
            var lastXCoord = rightEdge;

            var nRow = 1;

            for (int i = 0; i < nWallColumns; i++)
            {
                while (NodalCoords[WallNodes[nRow], 0] == lastXCoord && NodalCoords[WallNodes[nRow - 1], 0] == NodalCoords[WallNodes[nRow], 0])
                {
                    var wallConnect = new int[5];
                    wallConnect[0] = WallNodes[nRow - 1];
                    wallConnect[1] = WallNodes[nRow];

                    Wall.Add(wallConnect);

                    // Columns at x 0.0 or at the x of the final wall joint count as exterior; all
                    // others count as interior.
                    if (lastXCoord == rightEdge || lastXCoord == leftEdge)
                        extMembers.Add(memberCount);
                    else
                        intMembers.Add(memberCount);

                    memberCount++;
                    
                    nRow++;

                    if (nRow >= WallNodes.Count())
                        break;
                }

                // Steps past the joint that opened the next column, so the next pair compared lies
                // wholly inside that column.
                nRow++;
                
                if (nRow >= WallNodes.Count())
                    break;
                
                lastXCoord = NodalCoords[WallNodes[nRow], 0];
            }

            MemberTypes.Add(MemberType.IntWall, intMembers);
            MemberTypes.Add(MemberType.ExtWall, extMembers);
            return Wall;
        }

        /// <summary>
        /// Copies only columns 0 and 1 of each entry, keeping the wall, top, bottom order in which
        /// Create numbered the members.
        /// </summary>
        private static int[,] ConvertToArray(List<int[]> Wall, List<int[]> TopSlab, List<int[]> BottomSlab)
        {
            var nWallMembers = Wall.Count();
            var nTopMembers = TopSlab.Count();
            var nBotMembers = BottomSlab.Count();

            var nMembers = nWallMembers + nTopMembers + nBotMembers;
            var connectivity = new int[nMembers, 5];

            var memberCount = 0;

            for (int i = 0; i < nWallMembers; i++)
            {
                for (int j = 0; j < 2; j++)
                    connectivity[i + memberCount, j] = Wall[i][j];
            }

            memberCount += nWallMembers;

            for (int i = 0; i < nTopMembers; i++)
            {
                for (int j = 0; j < 2; j++)
                    connectivity[i + memberCount, j] = TopSlab[i][j];
            }

            memberCount += nTopMembers;

            for (int i = 0; i < nBotMembers; i++)
            {
                for (int j = 0; j < 2; j++)
                    connectivity[i + memberCount, j] = BottomSlab[i][j];
            }

            return connectivity;
        }
    }
}

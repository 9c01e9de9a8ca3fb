using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVan.Structural_Model
{
    /// <summary>
    /// Generates the joint coordinates of the frame model, in inches on member centre lines: x from
    /// the left exterior wall, y from the bottom slab (or the wall bases without one), z = 0.
    /// Joints 2c and 2c + 1 are the bottom and top of wall c, counted from the left; the joints
    /// inside the walls, then the top slab, then the bottom slab follow. The members that
    /// ElementConnectivity builds on them take the sections of ElementSections in order.
    /// </summary>
    public static class NodalCoordinates
    {
        /// <param name="WallNodes">each wall from bottom to top, walls from left to right</param>
        /// <param name="TopSlabNodes">from left to right, wall tops included</param>
        /// <param name="BottomSlabNodes">from left to right, wall bases included</param>
        public static double[,] Create(CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis, bool DeflectionCheck,
                                       out List<int> TopOfWallNodes, out List<int> BottomOfWallNodes, out List<int> WallJointNodes,
                                       out List<int> WallNodes, out List<int> TopSlabNodes, out List<int> BottomSlabNodes)
        {
            var model = CulvertAnalysis.gv.AnalysisModel;
            int nCells = CulvertData.NumberOfBoxes;
            double span = CulvertData.ClearSpan * 12;
            double tTop = model.rCalcTopThick;
            bool bottomSlab = CulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab;
            double tBot = bottomSlab ? model.rCalcBotThick : 0;
            double height = tBot / 2 + CulvertData.ClearHeight * 12 + tTop / 2;

            var wallThick = new double[nCells + 1];
            var wallX = new double[nCells + 1];
            for (int c = 0; c <= nCells; c++)
            {
                wallThick[c] = c == 0 || c == nCells ? model.rCalcExtThick : model.rCalcIntThick;
                wallX[c] = c == 0 ? 0 : wallX[c - 1] + (wallThick[c - 1] + wallThick[c]) / 2 + span;
            }

            var coords = new List<double[]>();
            TopOfWallNodes = new List<int>();
            BottomOfWallNodes = new List<int>();
            for (int c = 0; c <= nCells; c++)
            {
                BottomOfWallNodes.Add(coords.Count);
                coords.Add(new[] { wallX[c], 0.0 });
                TopOfWallNodes.Add(coords.Count);
                coords.Add(new[] { wallX[c], height });
            }

            // Wall joints: a haunch end and wall face below the top slab and above the bottom
            // slab when the walls are haunched, and the wall joint where it is not at either end.
            double hyTop = CulvertData.TopHaunchY, hyBot = CulvertData.BottomHaunchY;
            double straightBottom = tBot / 2 + hyBot, straightTop = height - tTop / 2 - hyTop;
            var wallYs = new List<double>();
            if (CulvertData.UseHaunchesInWalls && bottomSlab)
                wallYs.AddRange(new[] { tBot / 2, straightBottom });
            double jointY = tBot / 2 + hyBot + (CulvertData.ClearHeight * 12 - hyTop - hyBot) / 2 + CulvertData.WallJointLocationValue;
            if (CulvertData.WallJointLocation == WallJointLocations.Other)
                wallYs.Add(jointY);
            if (CulvertData.UseHaunchesInWalls)
                wallYs.AddRange(new[] { straightTop, height - tTop / 2 });

            WallNodes = new List<int>();
            WallJointNodes = new List<int>();
            for (int c = 0; c <= nCells; c++)
            {
                WallNodes.Add(BottomOfWallNodes[c]);
                foreach (double y in wallYs)
                {
                    // A wall with no straight part between its haunches has one joint there.
                    if (Math.Abs(coords[WallNodes.Last()][1] - y) < 1e-9)
                        continue;
                    WallNodes.Add(coords.Count);
                    coords.Add(new[] { wallX[c], y });
                }
                WallNodes.Add(TopOfWallNodes[c]);

                int[] column = WallNodes.Skip(WallNodes.IndexOf(BottomOfWallNodes[c])).ToArray();
                Func<double, int> nodeAt = y => column.Where(n => Math.Abs(coords[n][1] - y) < 1e-9).DefaultIfEmpty(-1).First();
                int top = nodeAt(straightTop), bottom = nodeAt(straightBottom);
                switch (CulvertData.WallJointLocation)
                {
                    case WallJointLocations.Top: WallJointNodes.Add(top >= 0 ? top : TopOfWallNodes[c]); break;
                    case WallJointLocations.Bottom: WallJointNodes.Add(bottom >= 0 ? bottom : BottomOfWallNodes[c]); break;
                    case WallJointLocations.TopAndBottom:
                        WallJointNodes.Add(bottom >= 0 ? bottom : BottomOfWallNodes[c]);
                        WallJointNodes.Add(top >= 0 ? top : TopOfWallNodes[c]);
                        break;
                    case WallJointLocations.Other: WallJointNodes.Add(nodeAt(jointY)); break;
                }
            }

            // Slab joints in each cell: the wall faces and haunch ends with haunches, and the
            // middle of the clear span for the deflection check.
            TopSlabNodes = SlabNodes(coords, TopOfWallNodes, height, wallX, wallThick, span,
                CulvertData.UseHaunchesInAnalysisModel ? CulvertData.TopHaunchX : (double?)null, DeflectionCheck, 0);
            BottomSlabNodes = new List<int>();
            if (bottomSlab)
            {
                int perCell = CulvertData.FoundationModel == FoundationModels.Flexible ? Math.Max(CulvertData.NumberOfSpringSupports, 2) - 1 : 0;
                BottomSlabNodes = SlabNodes(coords, BottomOfWallNodes, 0, wallX, wallThick, span,
                    CulvertData.UseHaunchesInAnalysisModel && perCell == 0 ? CulvertData.BottomHaunchX : (double?)null, false, perCell);
            }

            var XYZ = new double[coords.Count, 3];
            for (int i = 0; i < coords.Count; i++)
            {
                XYZ[i, 0] = coords[i][0];
                XYZ[i, 1] = coords[i][1];
            }
            return XYZ;
        }

        /// <summary>
        /// With equalParts above 0 each cell is cut into that many equal members instead.
        /// </summary>
        private static List<int> SlabNodes(List<double[]> coords, List<int> wallNodes, double y, double[] wallX, double[] wallThick,
                                           double span, double? haunchX, bool midSpan, int equalParts)
        {
            var nodes = new List<int> { wallNodes[0] };
            for (int c = 0; c < wallX.Length - 1; c++)
            {
                var xs = new List<double>();
                double left = wallX[c] + wallThick[c] / 2, right = wallX[c + 1] - wallThick[c + 1] / 2;
                if (equalParts > 0)
                    for (int i = 1; i < equalParts; i++)
                        xs.Add(wallX[c] + (wallX[c + 1] - wallX[c]) * i / equalParts);
                else
                {
                    if (haunchX != null) xs.AddRange(new[] { left, left + haunchX.Value });
                    if (midSpan) xs.Add(left + span / 2);
                    if (haunchX != null) xs.AddRange(new[] { right - haunchX.Value, right });
                }
                foreach (double x in xs)
                {
                    nodes.Add(coords.Count);
                    coords.Add(new[] { x, y });
                }
                nodes.Add(wallNodes[c + 1]);
            }
            return nodes;
        }
    }
}

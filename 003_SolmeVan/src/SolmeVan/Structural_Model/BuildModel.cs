/*
 * Builds the frame-analysis input for a box culvert from the project data, and groups the
 * resulting elements into design members. Create runs the generators in order: nodal coordinates
 * come first, because connectivity, restraints, springs, releases and sections all read the node
 * array or the node lists it returns. The two member-map methods build coordinates and
 * connectivity again and group element indices under keys 1 to 7: walls under 1, 3 and 6, top slab
 * under 2 and 5, bottom slab under 4 and 7. They then turn a per-member point count into local
 * evaluation fractions for each element. The remaining helpers answer geometric questions about a
 * model: element length, whether an element is vertical, which nodes sit at y = 0, and the largest
 * shear at a wall joint node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SAC2;
using SectionProps = SAC2.SectionProps;

namespace SolmeVan.Structural_Model
{
    public static class BuildModel
    {
        /// <summary>
        /// Assembles one InputData and hands two results back through out parameters. MemberTypes
        /// groups element indices by kind, and WallJointNodes comes from the coordinate generator.
        /// Each generator fills one field, and later steps depend on the fields filled before them.
        /// </summary>
        public static InputData Create(CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis, bool DeflectionCheck, out Dictionary<MemberType, List<int>> MemberTypes, out List<int> WallJointNodes)
        {
            var AnalysisInputs = new InputData();
            List<int> TopSlabNodes2;
            List<int> BottomSlabNodes2;
            List<int> NodesWithSpring;
            List<int> SpringType;
            List<int> SpringNodes;
            
            // This call has to come first, because it returns the node array and also the slab,
            // wall-joint and spring node lists that every later step reads.
            AnalysisInputs.XYZ = NodalCoordinates.Create(CulvertData, CulvertAnalysis, DeflectionCheck, out TopSlabNodes2, out BottomSlabNodes2, out WallJointNodes, out NodesWithSpring,out SpringType,out SpringNodes);
            // Connectivity needs the spring nodes and spring types so it can add spring elements,
            // and it also reports which elements are top slab, bottom slab and so on.
            AnalysisInputs.CON = ElementConnectivity.Create(CulvertData, AnalysisInputs.XYZ, NodesWithSpring, SpringType,SpringNodes, out MemberTypes);
            AnalysisInputs.MatProp = MaterialProperties.Create(CulvertData);
            AnalysisInputs.secProps.Pointer = SectionProperties.CreatePointer();
            AnalysisInputs.secProps.Data = SectionProperties.CreateData(CulvertData, CulvertAnalysis);
            // The node count is taken from the first dimension of XYZ, so the restraint array is
            // sized to the nodes just generated.
            AnalysisInputs.restraints.DOF = Restraints.Create(CulvertData, AnalysisInputs.XYZ.GetLength(0), TopSlabNodes2, BottomSlabNodes2, WallJointNodes);
            // Besides the uncoupled spring data, this fills the two spring-choice fields of the
            // restraints directly through out parameters.
            AnalysisInputs.restraints.Uncoupled_Spring = Restraints.CreateSprings(CulvertData,SpringNodes,AnalysisInputs.XYZ, out AnalysisInputs.restraints.CoupledSprings_Choice, out AnalysisInputs.restraints.UncoupledSprings_Choice);
            // The connectivity array is passed by ref, so releases may rewrite it. That rewritten
            // array is what ElementSections then receives.
            AnalysisInputs.Releases = Releases.Create(CulvertData, AnalysisInputs.XYZ, TopSlabNodes2, BottomSlabNodes2, WallJointNodes, ref AnalysisInputs.CON);
            AnalysisInputs.MemSections = ElementSections.Create(CulvertData, CulvertAnalysis, MemberTypes, DeflectionCheck, ref AnalysisInputs.CON);
            return AnalysisInputs;
        }

        /// <summary>
        /// Produces MemberMap (member key to an ordered list of element indices) and
        /// EvaluationPoints (element index to local fractions along that element). It regenerates
        /// coordinates and connectivity itself instead of taking a model from Create, so both must
        /// come out identical for the element indices to match a model built by Create.
        /// </summary>
        public static void CreateMemberMap(int nPts, CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis, bool DeflectionCheck, out Dictionary<int, List<int>> MemberMap, out Dictionary<int, List<double>> EvaluationPoints)
        {
            Dictionary<MemberType, List<int>> memberTypes;
            List<int> TopSlabNodes2;
            List<int> BottomSlabNodes2;
            List<int> NodesWithSpring;
            List<int> SpringType;
            List<int> SpringNodes;       
            // The wall-joint node list is discarded. Only the slab node lists and the spring data
            // are needed to build connectivity and the slab maps.
            var XYZ = NodalCoordinates.Create(CulvertData, CulvertAnalysis, DeflectionCheck, out BottomSlabNodes2, out TopSlabNodes2, out _, out NodesWithSpring, out SpringType,out  SpringNodes);
            var CON = ElementConnectivity.Create(CulvertData, XYZ, NodesWithSpring, SpringType, SpringNodes, out memberTypes);
            MemberMap = new Dictionary<int, List<int>>();

            // The walls are mapped first. The wall map walks the connectivity array from row 0 and
            // depends on the order in which elements were generated.
            WallMap(XYZ, CON, CulvertData.NumberOfBoxes, ref MemberMap);

            TopSlabMap(XYZ, CON, CulvertData.NumberOfBoxes, TopSlabNodes2, memberTypes, ref MemberMap);

            // Bottom slab keys 4 and 7 are created only for a full bottom slab. Otherwise they are
            // missing, and the evaluation-point loop skips them through its ContainsKey check.
            if (CulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                BottomSlabMap(XYZ, CON, CulvertData.NumberOfBoxes, BottomSlabNodes2, memberTypes, ref MemberMap);
            
            // The foundation model is passed so that, for a flexible foundation, the horizontal
            // members also get their element end points.
            EvaluationPoints = CreateEvaluationPoints(nPts, MemberMap, XYZ, CON,CulvertData.FoundationModel);
        }

        /// <summary>
        /// This is the same pipeline as CreateMemberMap, but each key holds several element lists,
        /// for example the left and right exterior walls together under key 1. Each list is then
        /// normalised on its own length when evaluation points are built.
        /// </summary>
        public static void CreateNonSymmetricMemberMap(int nPts, CulvertProject CulvertData, CCulvertAnalysis CulvertAnalysis, bool DeflectionCheck, out Dictionary<int, List<List<int>>> MemberMap, out Dictionary<int, List<double>> EvaluationPoints)
        {
            Dictionary<MemberType, List<int>> memberTypes;
            List<int> TopSlabNodes2;
            List<int> BottomSlabNodes2;
            List<int> NodesWithSpring;
            List<int> SpringType;
            List<int> SpringNodes;
            var XYZ = NodalCoordinates.Create(CulvertData, CulvertAnalysis, DeflectionCheck, out BottomSlabNodes2, out TopSlabNodes2, out _, out NodesWithSpring, out SpringType, out SpringNodes);
            var CON = ElementConnectivity.Create(CulvertData, XYZ, NodesWithSpring, SpringType, SpringNodes, out memberTypes);
            MemberMap = new Dictionary<int, List<List<int>>>();

            WallMap(XYZ, CON, CulvertData.NumberOfBoxes, ref MemberMap);

            TopSlabMap(XYZ, CON, CulvertData.NumberOfBoxes, TopSlabNodes2, memberTypes, ref MemberMap);

            if (CulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab)
                BottomSlabMap(XYZ, CON, CulvertData.NumberOfBoxes, BottomSlabNodes2, memberTypes, ref MemberMap);
            
            // This overload takes no foundation model, so no element end points are added here.
            EvaluationPoints = CreateEvaluationPoints(nPts, MemberMap, XYZ, CON);
        }
        /// <summary>
        /// Converts a fraction along one element into a fraction along the whole member made of the
        /// elements in MemberMap. It does this by measuring from the first element's i-node and
        /// dividing by the summed element lengths. Example: elements spanning x 0–24 and 24–60 give
        /// 60; for the second element with localLoc 0.5, dx is 36 and the global x is 42, so the
        /// result is 42/60 = 0.7.
        /// </summary>
        public static double ConvertLocatalLocationToGlobal(double localLoc, int SACmem, int ETCelem, List<int> MemberMap, InputData Model)
        {
            // Keys 2, 4, 5 and 7 are the slab members, which are measured along x. Every other key
            // is a wall, measured along y.
            if (ETCelem == 2 || ETCelem == 4 || ETCelem == 5 || ETCelem == 7)
            {
                double AllBarsLength = 0;
                for (int i = 0; i < MemberMap.Count; i++)
                {
                    int mem = MemberMap[i];
                    // Lengths are signed differences, j-node minus i-node, so elements are
                    // expected to run in increasing x.
                    AllBarsLength += Model.XYZ[Model.CON[mem, 1], 0] - Model.XYZ[Model.CON[mem, 0], 0];
                }

                double nodei = Model.XYZ[Model.CON[SACmem, 0], 0];
                double dx = Model.XYZ[Model.CON[SACmem, 1], 0] - nodei;
                // The member start is the i-node of the first listed element, so MemberMap must be
                // ordered from that end.
                double start = Model.XYZ[Model.CON[MemberMap.First(), 0], 0];
                double globalLoc = localLoc * dx + nodei;
                double loc = (globalLoc - start) / AllBarsLength;
                return loc;
            }
            else
            {
                double AllBarsLength = 0;
                for (int i = 0; i < MemberMap.Count; i++)
                    AllBarsLength += Model.XYZ[Model.CON[MemberMap[i], 1], 1] - Model.XYZ[Model.CON[MemberMap[i], 0], 1];

                double nodei = Model.XYZ[Model.CON[SACmem, 0], 1];
                double dx = Model.XYZ[Model.CON[SACmem, 1], 1] - nodei;
                double start = Model.XYZ[Model.CON[MemberMap.First(), 0], 1];
                double globalLoc = localLoc * dx + nodei;
                double loc = (globalLoc - start) / AllBarsLength;
                return loc;
            }
        }
        /// <summary>
        /// Gives the straight-line length between the element's two nodes, using only the x and y
        /// columns. For example, dx 3 and dy 4 give 5.
        /// </summary>
        public static double CalculateMemberLength(int mem, InputData AnalysisInputs)
        {
            var nodei = AnalysisInputs.CON[mem, 0];
            var nodej = AnalysisInputs.CON[mem, 1];
            var xi = AnalysisInputs.XYZ[nodei, 0];
            var xj = AnalysisInputs.XYZ[nodej, 0];
            var yi = AnalysisInputs.XYZ[nodei, 1];
            var yj = AnalysisInputs.XYZ[nodej, 1];

            var dx = xj - xi;
            var dy = yj - yi;
            var Length = Math.Sqrt(dx * dx + dy * dy);
            return Length;
        }

        /// <summary>
        /// The target x is half the exterior thickness plus half of clearSpan multiplied by 12. For
        /// example, clearSpan 10 and thickness 12 give 6 + 60 = 66. The method returns the j-node
        /// of the first top slab element whose j-node lies within 1e-5 of that x. It returns 0 when
        /// nothing matches, which is the same value as node index 0.
        /// </summary>
        public static int WhatNodeIsMidTopSlab(CCulvertAnalysis CulvertAnalysis, InputData Model, double clearSpan, int nCells, List<int> TopSlabMembers)
        {
            var halfClearSpan = clearSpan*12 / 2;
            var midSpan = CulvertAnalysis.gv.AnalysisModel.rCalcExtThick / 2 + halfClearSpan;
            foreach (var mem in TopSlabMembers)
            {
                var xi = Model.XYZ[Model.CON[mem, 1], 0];
                if (Math.Abs(xi - midSpan) < 0.00001)
                    return Model.CON[mem, 1];
            }
            return 0;
        }
        /// <summary>
        /// Scans every element and keeps overwriting the result, so the highest-index element with
        /// both nodes at x = 0 is returned. It returns -1 when there is none.
        /// </summary>
        public static int WhatElementIsTopLeft(InputData Model)
        {
            int elem = -1;
            for (int i = 0; i < Model.CON.GetLength(0); i++)
            {
                if (Model.XYZ[Model.CON[i, 0], 0] == 0 && Model.XYZ[Model.CON[i, 1], 0] == 0)
                    elem = i;
            }
            return elem;
        }
        /// <summary>
        /// Scans from the last element downward and stops at the first one whose two nodes share an
        /// x, which is the highest-index vertical element. The loop stops before index 0, and it
        /// returns -1 if no match is found.
        /// </summary>
        public static int WhatElementIsTopRight(InputData Model)
        {
            int elem = -1;
            for (int i = Model.CON.GetLength(0) - 1; i > 0; i--)
            {
                if (Model.XYZ[Model.CON[i, 0], 0] == Model.XYZ[Model.CON[i, 1], 0])
                {
                    elem = i;
                    break;
                }
            }
            return elem;
        }
        
        /// <summary>
        /// Collects the distinct x positions of the vertical elements and sorts them ascending, so
        /// index 0 is the leftmost wall and the last index the rightmost. For example, walls at
        /// 264, 0 and 132 give [0, 132, 264]. Comparisons use exact equality.
        /// </summary>
        private static List<double> GetWallLocations(double[,] XYZ, int[,] CON)
        {
            var locations = new List<double>();
            for (int i = 0; i < CON.GetLength(0); i++)
            {
                if (XYZ[CON[i, 0], 0] == XYZ[CON[i, 1], 0])
                {
                    if (!locations.Contains(XYZ[CON[i, 0], 0]))
                        locations.Add(XYZ[CON[i, 0], 0]);
                }
            }
                
            locations.Sort();
            return locations;
        }

        /// <summary>
        /// Places nPts equal divisions along each whole member (pos = 0, 1/nPts, …) and gives each
        /// position to the element whose fractional span contains it, converted to a local fraction
        /// of that element. Example: nPts 4 with elements x 0–24 and 24–60 (L_all 60). The first
        /// element spans 0–0.4 and gets 0 and 15/24 = 0.625. The second spans 0.4–1 and gets 6/36,
        /// 21/36 and 1.
        /// </summary>
        private static Dictionary<int, List<double>> CreateEvaluationPoints(int nPts, Dictionary<int,List<int>> MemberMap, double[,] XYZ, int[,] CON, FoundationModels foundationType)
        {
            var evaluationPoints = new Dictionary<int, List<double>>();
            for (int i = 1; i <= 7; i++)
            {
                if (MemberMap.ContainsKey(i))
                {
                    var memList = MemberMap[i];
                    if (i == 2 || i == 4 || i == 5 || i == 7)
                    {
                        // The member length comes from the summed signed x spans, so a member
                        // split into many elements still maps to one 0–1 range.
                        double L_all = 0; //total length of all the bars in the member
                        for (int j = 0; j < memList.Count; j++)
                            L_all += XYZ[CON[memList[j], 1], 0] - XYZ[CON[memList[j], 0], 0];

                        double start = XYZ[CON[memList.First(), 0], 0];
                        double end = XYZ[CON[memList.Last(), 1], 0];

                        foreach (var member in memList)
                        {
                            var startLoc = (XYZ[CON[member, 0], 0] - start) / L_all; //beginning location of the member relative to all of the members in the order that they appear in the array
                            var endLoc = (XYZ[CON[member, 1], 0] - start) / L_all;   //end location of the member relative to all of the members in the order that they appear in the array
                            var L_i = XYZ[CON[member, 1], 0] - XYZ[CON[member, 0], 0];  //length of this particular bar
                            var currentEvalPoints = new List<double>();
                            // Both bounds are inclusive. A division that lands exactly on a shared
                            // node is therefore recorded twice: as 1 on the earlier element and as
                            // 0 on the later one. pos grows by repeated addition, so whether the
                            // last step equals 1 exactly depends on floating-point rounding.
                            for (double pos = 0; pos <= 1; pos += 1 / (double)nPts)
                            {
                                if (startLoc <= pos && pos <= endLoc)
                                {
                                    var posGlobal = pos * L_all + start;
                                    var offset = posGlobal - XYZ[CON[member, 0], 0];
                                    currentEvalPoints.Add(offset / L_i);                //local location of evaluation point
                                }
                            }
                            // For a flexible foundation, every horizontal element is given its end
                            // fractions 0 and 1 if the grid missed them, so forces are always
                            // evaluated at the element ends. The check uses exact equality with 0
                            // and 1.
                            if (foundationType == FoundationModels.Flexible)
                            {
                                if (!currentEvalPoints.Contains(0))
                                    currentEvalPoints.Insert(0, 0);
                                if (!currentEvalPoints.Contains(1))
                                    currentEvalPoints.Add(1);
                            }
                            // Dictionary.Add throws if an element index appears under two keys or
                            // twice in one list, so each element must belong to exactly one
                            // member.
                            evaluationPoints.Add(member, currentEvalPoints);
                        }
                    }
                    else //bars are located using the y coordinate
                    {
                        double L_all = 0; //total length of all the bars in the member
                        for (int j = 0; j < memList.Count; j++)
                            L_all += XYZ[CON[memList[j], 1], 1] - XYZ[CON[memList[j], 0], 1];

                        double start = XYZ[CON[memList.First(), 0], 1];
                        double end = XYZ[CON[memList.Last(), 1], 1];

                        foreach (var member in memList)
                        {
                            var startLoc = (XYZ[CON[member, 0], 1] - start) / L_all; //beginning location of the member relative to all of the members in the order that they appear in the array
                            var endLoc = (XYZ[CON[member, 1], 1] - start) / L_all;   //end location of the member relative to all of the members in the order that they appear in the array
                            var L_i = XYZ[CON[member, 1], 1] - XYZ[CON[member, 0], 1];  //length of this particular bar
                            var currentEvalPoints = new List<double>();
                            for (double pos = 0; pos <= 1; pos += 1 / (double)nPts)
                            {
                                if (startLoc <= pos && pos <= endLoc)
                                {
                                    var posGlobal = pos * L_all + start;
                                    var offset = posGlobal - XYZ[CON[member, 0], 1];
                                    currentEvalPoints.Add(offset / L_i);                //local location of evaluation point
                                }
                            }
                            evaluationPoints.Add(member, currentEvalPoints);
                        }
                    }
                }
            }
            return evaluationPoints;
        }
        /// <summary>
        /// Does the same work for the nested map. Each inner list, for example one exterior wall,
        /// is treated as a separate member with its own start and its own L_all. There is no
        /// foundation argument, so no end points are added.
        /// </summary>
        private static Dictionary<int, List<double>> CreateEvaluationPoints(int nPts, Dictionary<int, List<List<int>>> MemberMap, double[,] XYZ, int[,] CON)
        {
            var evaluationPoints = new Dictionary<int, List<double>>();
            for (int i = 1; i <= 7; i++)
            {
                if (MemberMap.ContainsKey(i))
                {
                    var pier = MemberMap[i];
                    foreach (var memList in pier)
                    {
                        if (i == 2 || i == 4 || i == 5 || i == 7)
                        {
                            double L_all = 0; //total length of all the bars in the member
                            for (int j = 0; j < memList.Count; j++)
                                L_all += XYZ[CON[memList[j], 1], 0] - XYZ[CON[memList[j], 0], 0];

                            double start = XYZ[CON[memList.First(), 0], 0];
                            double end = XYZ[CON[memList.Last(), 1], 0];

                            foreach (var member in memList)
                            {
                                var startLoc = (XYZ[CON[member, 0], 0] - start) / L_all; //beginning location of the member relative to all of the members in the order that they appear in the array
                                var endLoc = (XYZ[CON[member, 1], 0] - start) / L_all;   //end location of the member relative to all of the members in the order that they appear in the array
                                var L_i = XYZ[CON[member, 1], 0] - XYZ[CON[member, 0], 0];  //length of this particular bar
                                var currentEvalPoints = new List<double>();
                                for (double pos = 0; pos <= 1; pos += 1 / (double)nPts)
                                {
                                    if (startLoc <= pos && pos <= endLoc)
                                    {
                                        var posGlobal = pos * L_all + start;
                                        var offset = posGlobal - XYZ[CON[member, 0], 0];
                                        currentEvalPoints.Add(offset / L_i);                //local location of evaluation point
                                    }
                                }
                                evaluationPoints.Add(member, currentEvalPoints);
                            }
                        }
                        else //bars are located using the y coordinate
                        {
                            double L_all = 0; //total length of all the bars in the member
                            for (int j = 0; j < memList.Count; j++)
                                L_all += XYZ[CON[memList[j], 1], 1] - XYZ[CON[memList[j], 0], 1];

                            double start = XYZ[CON[memList.First(), 0], 1];
                            double end = XYZ[CON[memList.Last(), 1], 1];

                            foreach (var member in memList)
                            {
                                var startLoc = (XYZ[CON[member, 0], 1] - start) / L_all; //beginning location of the member relative to all of the members in the order that they appear in the array
                                var endLoc = (XYZ[CON[member, 1], 1] - start) / L_all;   //end location of the member relative to all of the members in the order that they appear in the array
                                var L_i = XYZ[CON[member, 1], 1] - XYZ[CON[member, 0], 1];  //length of this particular bar
                                var currentEvalPoints = new List<double>();
                                for (double pos = 0; pos <= 1; pos += 1 / (double)nPts)
                                {
                                    if (startLoc <= pos && pos <= endLoc)
                                    {
                                        var posGlobal = pos * L_all + start;
                                        var offset = posGlobal - XYZ[CON[member, 0], 1];
                                        currentEvalPoints.Add(offset / L_i);                //local location of evaluation point
                                    }
                                }
                                evaluationPoints.Add(member, currentEvalPoints);
                            }
                        }
                    }
                }
            }
            return evaluationPoints;
        }

        /// <summary>
        /// Relies on the connectivity being ordered so that the left exterior wall elements come
        /// first, starting at row 0, followed directly by the first interior wall and then the
        /// second. Each loop consumes rows while both nodes stay at one x, and row carries over
        /// between walls. Only the left exterior wall is recorded under key 1. Key 3 is recorded
        /// for more than one cell, and key 6 only for four cells.
        /// </summary>
        private static void WallMap(double[,] XYZ, int[,] CON, int nCells, ref Dictionary<int, List<int>> MemberMap)
        {
            int row = 0;
            var outsideWall = new List<int>();
            //map the left exterior wall
            while (XYZ[CON[row, 0], 0] == 0 && XYZ[CON[row, 1], 0] == 0)
            {
                outsideWall.Add(row);
                row++;
            }
            MemberMap.Add(1, outsideWall);
            
            //map the first interior wall
            if (nCells > 1)
            {
                var interiorWall1 = new List<int>();
                // The wall's x is taken from the i-node of the first row not yet used. The loop
                // ends at the first element that leaves that x.
                for (var x = XYZ[CON[row, 0], 0]; XYZ[CON[row, 0], 0] == x && XYZ[CON[row, 1], 0] == x; row++)
                {
                    interiorWall1.Add(row);
                }
                if (nCells > 1)
                    MemberMap.Add(3, interiorWall1);
            }

            //map the second interior wall
            if (nCells == 4)
            {
                var interiorWall2 = new List<int>();
                for (var x = XYZ[CON[row, 0], 0]; XYZ[CON[row, 0], 0] == x && XYZ[CON[row, 1], 0] == x; row++)
                {
                    interiorWall2.Add(row);
                }
                if (nCells > 1)
                    MemberMap.Add(6, interiorWall2);
            }
        }
        private static void WallMap(double[,] XYZ, int[,] CON, int nCells, ref Dictionary<int, List<List<int>>> MemberMap)
        {
            var wallLocations = GetWallLocations(XYZ, CON);
            var numVertWalls = wallLocations.Count;

            //map the exterior walls
            var extWallsList = new List<List<int>>();
            var lExtWall = new List<int>();
            var rExtWall = new List<int>();
            for (int row = 0; row < CON.GetLength(0); row++)
            {
                // The right exterior wall is tested in an else branch, so with one wall line an
                // element is recorded only as left.
                if (XYZ[CON[row, 0], 0] == wallLocations[0] && XYZ[CON[row, 1], 0] == wallLocations[0])
                    lExtWall.Add(row);
                else if (XYZ[CON[row, 0], 0] == wallLocations[numVertWalls - 1] && XYZ[CON[row, 1], 0] == wallLocations[numVertWalls - 1])
                    rExtWall.Add(row);
            }
            extWallsList.Add(lExtWall);
            extWallsList.Add(rExtWall);
            MemberMap.Add(1, extWallsList);

            //map the first interior wall
            if (nCells > 1)
            {
                var intWalls1 = new List<List<int>>();
                var intWall1 = new List<int>();
                var intWall1b = new List<int>();
                for (int row = 0; row < CON.GetLength(0); row++)
                {
                    if (XYZ[CON[row, 0], 0] == wallLocations[1] && XYZ[CON[row, 1], 0] == wallLocations[1])
                        intWall1.Add(row);
                    else if (nCells > 2 && XYZ[CON[row, 0], 0] == wallLocations[numVertWalls - 2] && XYZ[CON[row, 1], 0] == wallLocations[numVertWalls - 2])
                        intWall1b.Add(row);
                }
                intWalls1.Add(intWall1);
                if (intWall1b.Count > 0)
                    intWalls1.Add(intWall1b);
                MemberMap.Add(3, intWalls1);
            }

            //map the second interior wall
            if (nCells == 4)
            {
                var intWalls2 = new List<List<int>>();
                var intWall2 = new List<int>();
                for (int row = 0; row < CON.GetLength(0); row++)
                {
                    if (XYZ[CON[row, 0], 0] == wallLocations[2] && XYZ[CON[row, 1], 0] == wallLocations[2])
                        intWall2.Add(row);
                }
                intWalls2.Add(intWall2);
                MemberMap.Add(6, intWalls2);
            }
        }

        /// <summary>
        /// Walks the top slab elements in list order and groups them by comparing each j-node x
        /// with the x of the wall-top nodes. The first segment runs up to TopOfWallNodes[1] under
        /// key 2. With three or more cells, a second segment runs up to TopOfWallNodes[2] under key
        /// 5. row is shared between the passes, so the second segment starts where the first
        /// stopped. The slab list must be sorted by x and non-empty.
        /// </summary>
        private static void TopSlabMap(double[,] XYZ, int[,] CON, int nCells, List<int> TopOfWallNodes, Dictionary<MemberType, List<int>> MemberTypes, ref Dictionary<int, List<int>> MemberMap)
        {
            var TopSlabMembers = MemberTypes[MemberType.TopSlab];
            var key = 2;
            var row = 0;
            for(int i = 1;i<=2;i=i+1)
            {
                var n1 = TopOfWallNodes[i - 1];
                var n11 = TopOfWallNodes[i];
                var currentSlab = new List<int>();
                var currentNode = XYZ[n11, 0];
                while (XYZ[CON[TopSlabMembers[row], 1], 0] <= currentNode)
                {
                    currentSlab.Add(TopSlabMembers[row]);
                    row++;
                    // Stops the walk at the end of the slab list, so the last segment takes
                    // whatever elements remain within its bound.
                    if (row >= TopSlabMembers.Count())
                        break;
                }
                MemberMap.Add(key, currentSlab);
                // With one or two cells only key 2 is created. With three or four, the loop makes
                // exactly two passes, so only two top slab segments are ever mapped.
                if (nCells < 3) break; //for a single cell, there is one top slab segments for the left side;
                key += 3;
            }
        }

        /// <summary>
        /// Sorts each top slab element into the span between consecutive wall-top nodes, using its
        /// j-node x. The lower bound is strict and the upper bound inclusive, so an element ending
        /// on a wall node belongs to one span only. Outer spans go under key 2 and inner spans
        /// under key 5. For example, with four cells spans 1 and 4 go to key 2 and spans 2 and 3 to
        /// key 5. With two cells, key 2 holds spans 1 and 2 as two lists.
        /// </summary>
        private static void TopSlabMap(double[,] XYZ, int[,] CON, int nCells, List<int> TopOfWallNodes, Dictionary<MemberType, List<int>> MemberTypes, ref Dictionary<int, List<List<int>>> MemberMap)
        {
            var TopSlabMembers = MemberTypes[MemberType.TopSlab];
            var numSlabMembers = TopSlabMembers.Count;
            var lHSlabs = new List<List<int>>();
            var rHSlabs = new List<List<int>>();

            var lHSlab1 = new List<int>();
            var lHSlab2 = new List<int>();
            var rHSlab1 = new List<int>();
            var rHSlab2 = new List<int>();

            for (int row = 0; row < numSlabMembers; row++)
            {
                // The first span has no lower bound and is checked on every element regardless of
                // cell count, so it collects everything up to the second wall-top node.
                if (XYZ[CON[TopSlabMembers[row], 1], 0] <= XYZ[TopOfWallNodes[1], 0])
                    lHSlab1.Add(TopSlabMembers[row]);
                if (nCells == 2)
                {
                    if (XYZ[TopOfWallNodes[1], 0] < XYZ[CON[TopSlabMembers[row], 1], 0] && XYZ[CON[TopSlabMembers[row], 1], 0] <= XYZ[TopOfWallNodes[2], 0])
                        lHSlab2.Add(TopSlabMembers[row]);
                }
                else if (nCells == 3)
                {
                    if (XYZ[TopOfWallNodes[1], 0] < XYZ[CON[TopSlabMembers[row], 1], 0] && XYZ[CON[TopSlabMembers[row], 1], 0] <= XYZ[TopOfWallNodes[2], 0])
                        rHSlab1.Add(TopSlabMembers[row]);
                    else if (XYZ[TopOfWallNodes[2], 0] < XYZ[CON[TopSlabMembers[row], 1], 0] && XYZ[CON[TopSlabMembers[row], 1], 0] <= XYZ[TopOfWallNodes[3], 0])
                        lHSlab2.Add(TopSlabMembers[row]);
                }
                else if(nCells == 4)
                {
                    if (XYZ[TopOfWallNodes[1], 0] < XYZ[CON[TopSlabMembers[row], 1], 0] && XYZ[CON[TopSlabMembers[row], 1], 0] <= XYZ[TopOfWallNodes[2], 0])
                        rHSlab1.Add(TopSlabMembers[row]);
                    else if (XYZ[TopOfWallNodes[2], 0] < XYZ[CON[TopSlabMembers[row], 1], 0] && XYZ[CON[TopSlabMembers[row], 1], 0] <= XYZ[TopOfWallNodes[3], 0])
                        rHSlab2.Add(TopSlabMembers[row]);
                    else if (XYZ[TopOfWallNodes[3], 0] < XYZ[CON[TopSlabMembers[row], 1], 0] && XYZ[CON[TopSlabMembers[row], 1], 0] <= XYZ[TopOfWallNodes[4], 0])
                        lHSlab2.Add(TopSlabMembers[row]);
                }
            }
            lHSlabs.Add(lHSlab1);
            if (lHSlab2.Count > 0)
                lHSlabs.Add(lHSlab2);
            MemberMap.Add(2, lHSlabs);

            // Key 5 is added only with three or more cells, matching the spans that have an inner
            // span to hold.
            if (nCells > 2)
            {
                rHSlabs.Add(rHSlab1);
                if (rHSlab2.Count > 0)
                    rHSlabs.Add(rHSlab2);
                MemberMap.Add(5, rHSlabs);
            }
        }

        /// <summary>
        /// The bottom slab equivalent of the flat top slab map, using keys 4 and 7 and the
        /// bottom-of-wall nodes. With no bottom slab elements, nothing is added, so no bottom keys
        /// appear.
        /// </summary>
        private static void BottomSlabMap(double[,] XYZ, int[,] CON, int nCells, List<int> BottomOfWallNodes, Dictionary<MemberType, List<int>> MemberTypes, ref Dictionary<int, List<int>> MemberMap)
        {
            var BottomSlabMembers = MemberTypes[MemberType.BottomSlab];
            var key = 4;
            var row = 0;
            if (BottomSlabMembers.Count > 0)
            {
                for (int i = 1; i <= 2; i = i + 1)
                {
                    var n1 = BottomOfWallNodes[i - 1];
                    var n11 = BottomOfWallNodes[i];
                    var currentSlab = new List<int>();
                    var currentNode = XYZ[n11, 0];
                    while (XYZ[CON[BottomSlabMembers[row], 1], 0] <= currentNode)
                    {
                        currentSlab.Add(BottomSlabMembers[row]);
                        row++;
                        if (row >= BottomSlabMembers.Count())
                            break;
                    }
                    MemberMap.Add(key, currentSlab);
                    // As with the top slab, fewer than three cells give only key 4, and the
                    // two-pass loop limits the map to keys 4 and 7.
                    if (nCells < 3) break; //for a single cell, there is one bottom slab segments for the left side;
                    key += 3;
                }
            }
        }
        /// <summary>
        /// Sorts bottom slab elements into spans exactly as the nested top slab map does, with
        /// outer spans under key 4 and inner spans under key 7 for three or more cells. MemberTypes
        /// must contain a BottomSlab entry, and key 4 is added even if its lists are empty.
        /// </summary>
        private static void BottomSlabMap(double[,] XYZ, int[,] CON, int nCells, List<int> BottomOfWallNodes, Dictionary<MemberType, List<int>> MemberTypes, ref Dictionary<int, List<List<int>>> MemberMap)
        {
            var BottomSlabMembers = MemberTypes[MemberType.BottomSlab];
            var numSlabMembers = BottomSlabMembers.Count;
            var lHSlabs = new List<List<int>>();
            var rHSlabs = new List<List<int>>();

            var lHSlab1 = new List<int>();
            var lHSlab2 = new List<int>();
            var rHSlab1 = new List<int>();
            var rHSlab2 = new List<int>();

            for (int row = 0; row < numSlabMembers; row++)
            {

                if (XYZ[CON[BottomSlabMembers[row], 1], 0] <= XYZ[BottomOfWallNodes[1], 0])
                    lHSlab1.Add(BottomSlabMembers[row]);
                if (nCells == 2)
                {
                    if (XYZ[BottomOfWallNodes[1], 0] < XYZ[CON[BottomSlabMembers[row], 1], 0] && XYZ[CON[BottomSlabMembers[row], 1], 0] <= XYZ[BottomOfWallNodes[2], 0])
                        lHSlab2.Add(BottomSlabMembers[row]);
                }
                else if (nCells == 3)
                {
                    if (XYZ[BottomOfWallNodes[1], 0] < XYZ[CON[BottomSlabMembers[row], 1], 0] && XYZ[CON[BottomSlabMembers[row], 1], 0] <= XYZ[BottomOfWallNodes[2], 0])
                        rHSlab1.Add(BottomSlabMembers[row]);
                    else if (XYZ[BottomOfWallNodes[2], 0] < XYZ[CON[BottomSlabMembers[row], 1], 0] && XYZ[CON[BottomSlabMembers[row], 1], 0] <= XYZ[BottomOfWallNodes[3], 0])
                        lHSlab2.Add(BottomSlabMembers[row]);
                }
                else if (nCells == 4)
                {
                    if (XYZ[BottomOfWallNodes[1], 0] < XYZ[CON[BottomSlabMembers[row], 1], 0] && XYZ[CON[BottomSlabMembers[row], 1], 0] <= XYZ[BottomOfWallNodes[2], 0])
                        rHSlab1.Add(BottomSlabMembers[row]);
                    else if (XYZ[BottomOfWallNodes[2], 0] < XYZ[CON[BottomSlabMembers[row], 1], 0] && XYZ[CON[BottomSlabMembers[row], 1], 0] <= XYZ[BottomOfWallNodes[3], 0])
                        rHSlab2.Add(BottomSlabMembers[row]);
                    else if (XYZ[BottomOfWallNodes[3], 0] < XYZ[CON[BottomSlabMembers[row], 1], 0] && XYZ[CON[BottomSlabMembers[row], 1], 0] <= XYZ[BottomOfWallNodes[4], 0])
                        lHSlab2.Add(BottomSlabMembers[row]);
                }
            }
            lHSlabs.Add(lHSlab1);
            if (lHSlab2.Count > 0)
                lHSlabs.Add(lHSlab2);
            MemberMap.Add(4, lHSlabs);

            if (nCells > 2)
            {
                rHSlabs.Add(rHSlab1);
                if (rHSlab2.Count > 0)
                    rHSlabs.Add(rHSlab2);
                MemberMap.Add(7, rHSlabs);
            }
        }
        
        /// <summary>
        /// Returns every node whose y is exactly 0, in node-index order, whether or not a wall
        /// element is attached to it.
        /// </summary>
        public static List<int> GetBottomOfWallNodes_ThreeSided(double[,] XYZ)
        {
            var BottomOfWallNodes = new List<int>();
            for (var row = 0; row < XYZ.GetLength(0); row++)
            {
                if (XYZ[row, 1] == 0)
                    BottomOfWallNodes.Add(row);
            }
            return BottomOfWallNodes;
        }
        /// <summary>
        /// Collects the i-node of each vertical element whose i-node lies at y = 0. The result is
        /// in element order, and a node appears once for each vertical element that starts at it.
        /// </summary>
        public static int[] GetBottomOfWallNodes(InputData Model)
        {
            var BottomOfWallNodesList = new List<int>();
            var numMembers = Model.CON.GetLength(0);
            for (var member = 0; member < numMembers; member++)
            {
                if (IsElementVertical(member, Model.CON, Model.XYZ))
                {
                    if(Model.XYZ[Model.CON[member, 0], 1] == 0)
                        BottomOfWallNodesList.Add(Model.CON[member, 0]);
                }
            }

            // The list is copied element by element into an array of the same length, which is the
            // type callers receive.
            var count = BottomOfWallNodesList.Count();
            var BottomOfWallNodes = new int[count];
            for (var i = 0; i < count; i++)
                BottomOfWallNodes[i] = BottomOfWallNodesList.ElementAt(i);
            
            return BottomOfWallNodes;
        }
        /// <summary>
        /// Tests exact x equality. IsMemberVertical makes the same test with a 0.001 tolerance
        /// instead.
        /// </summary>
        private static bool IsElementVertical(int row, int[,] CON, double[,] XYZ)
        {
            var n1 = CON[row, 0];
            var n2 = CON[row, 1];
            if (XYZ[n1, 0] == XYZ[n2, 0])
                return true;
            else
                return false;
        }
        /// <summary>
        /// Each entry is a two-value array: the node index converted to double, then the node's x.
        /// Only nodes with y exactly 0 are included.
        /// </summary>
        public static List<double[]> GetBottomSlabNodes(InputData Model)
        {
            var BottomSlabNodes = new List<double[]>();
            for (var row = 0; row < Model.XYZ.GetLength(0); row++)
            {
                if (Model.XYZ[row, 1] == 0)
                {
                    var nodeInfo = new double[2] {Convert.ToDouble(row), Model.XYZ[row, 0]};
                    BottomSlabNodes.Add(nodeInfo);
                }
            }
            return BottomSlabNodes;
        }

        /// <summary>
        /// Performs a linear scan of the connectivity array. It returns every element that uses the
        /// node at either end, in element order, and an empty list when no element does.
        /// </summary>
        public static List<int> WhichMembersHaveThisNode(int node, int[,] CON)
        {
            var members = new List<int>();
            for (int i = 0; i < CON.GetLength(0); i++)
                if (CON[i, 0] == node || CON[i, 1] == node)
                    members.Add(i);

            return members;
        }

        /// <summary>
        /// Reads the force entry for every element meeting the node and keeps the one with the
        /// largest magnitude, sign included. For example, shears of -5 then 3 return -5.
        /// displacement is the first column of the node's displacement row.
        /// </summary>
        public static void GetForcesAtWallJoint(int node, int[,] CON, double[,] XYZ, StaticOutput AnalysisResults, out double Shear, out double displacement)
        {
            var members = WhichMembersHaveThisNode(node, CON);

            Shear = 0.0;
            displacement = 0.0;
            foreach(var member in members)
            {
                var nodei = CON[member, 0] == node;
                // The node's entry is at index 1 when it is the element's i-node, and six entries
                // later, at 7, when it is the j-node. The middle index is always 0.
                var checkShear = 1;
                if (!nodei) checkShear += 6;
                var currentShear = AnalysisResults.FElement[checkShear, 0, member];
                // A new value replaces the current one only if its magnitude is larger by more
                // than 0.001. On near ties, the element reached first is kept.
                if (Math.Abs(currentShear) - Math.Abs(Shear) > 0.001)
                    Shear = currentShear;
            }
            displacement = AnalysisResults.Displacement[node, 0];
        }

        /// <summary>
        /// Treats an element as vertical when its end x values differ by less than 0.001, which
        /// tolerates small rounding in the generated coordinates.
        /// </summary>
        public static bool IsMemberVertical(int mem, int[,] CON, double[,] XYZ)
        {
            var x = XYZ[CON[mem, 0], 0];
            var y = XYZ[CON[mem, 1], 0];
            if (Math.Abs(x - y) < 0.001)
                return true;
            else
                return false;
        }
    }
}

/*
 * Builds a 3D model of a reinforced concrete box culvert from a CulvertProject, as Eyeshot
 * entities: concrete solids plus reinforcing bars or mesh sheets. The constructor fixes the unit
 * system and a bounding box from the origin to (TotalLength, Height, Width), with X along the
 * barrel, Y up and Z across the width, and every geometry method reads these fields. GetConcrete
 * cuts barrel openings and end-skew wedges from that box and may first split it at a wall joint.
 * GetReinforcement lays out an inner and an outer cage and clips each one against the concrete
 * shrunk by its cover. It uses concrete passed in, or builds it through GetConcrete.
 */
using SolmeVan;
using System;
using System.Collections.Generic;
using Renledex.Reinforcement;
using Renledex.Reinforcement.Mesh;

namespace SolmeVan
{
    /// <summary>
    /// Each instance serves one project. spec, the corner flags and the bounding box are computed
    /// once in the constructor and are not refreshed if the project changes afterwards. All other
    /// dimensions, covers and bar marks are read from the project again on every call.
    /// </summary>
    internal class CulvertModeler
    {

        /// <summary>
        /// Source of every dimension, cover, skew angle, sheet option and bar mark used below, read
        /// at the moment each method runs.
        /// </summary>
        private readonly CulvertProject _culvert;
        /// <summary>
        /// Taken from IncludeBottomCornerBars. When true, the A2 corner bars are drawn. When false,
        /// the wall bars of the bar cage start at WallJointElevation plus cover instead of inside
        /// the bottom slab.
        /// </summary>
        private readonly bool drawBottomCorners;
        /// <summary>
        /// Taken from IncludeTopCornerBars. When true, the A1 corner bars are drawn. When false,
        /// the wall bars of the bar cage stop cover below WallJointElevation instead of inside the
        /// top slab.
        /// </summary>
        private readonly bool drawTopCorners;
        /// <summary>
        /// Unit system stored as an int and cast back to Specification for every
        /// AbstractReinforcement.Diameter call. It keeps its default of 0 when SpecType matches
        /// none of the three strings.
        /// </summary>
        private readonly int spec;
        /// <summary>
        /// Far corner of the bounding box, (TotalLength, Height, Width). GetRearX, the barrel and
        /// skew extrusions and the mesh sheet loops all reach to it.
        /// </summary>
        private devDept.Geometry.Point3D boxMax;
        /// <summary>
        /// Near corner, always the origin. GetFrontX returns X measured from zero, which lines up
        /// with the box only because boxMin.X is 0.
        /// </summary>
        private devDept.Geometry.Point3D boxMin;

        /// <summary>
        /// Both culvert and culvert.Reinforcement are dereferenced at once, so neither may be null.
        /// </summary>
        public CulvertModeler(CulvertProject culvert)
        {

            _culvert = culvert;

            // String == is an ordinal, case-sensitive comparison, so values such as "us" or
            // "Metric" leave spec at 0.
            if (_culvert.Reinforcement.SpecType == "US")
                spec = (int)Specification.USCS;
            else if (_culvert.Reinforcement.SpecType == "METRIC")
                spec = (int)Specification.Metric;
            else if (_culvert.Reinforcement.SpecType == "CAN")
                spec = (int)Specification.Canadian;
            drawBottomCorners = _culvert.IncludeBottomCornerBars;
            drawTopCorners = _culvert.IncludeTopCornerBars;

            // Runs last. The box it stores is read by GetFrontX, GetRearX, CreateBarrel,
            // CreateSkew and CreateSheet, so none of them can give sensible results before
            // construction finishes.
            GetBoundingBox(out boxMin, out boxMax);

        }

        /// <summary>
        /// Rebuilds the concrete on every call: a full box, possibly split at the wall joint, minus
        /// the barrel openings and the end wedges. It returns one solid, or several when the joint
        /// split or a subtraction leaves separate pieces, and puts every piece on layer Concrete.
        /// </summary>
        public devDept.Eyeshot.EntityList GetConcrete()
        {
            // Extents are boxMax minus boxMin on each axis. With boxMin at the origin these are
            // TotalLength, Height and Width.
            devDept.Eyeshot.Entities.Solid baseSolid = devDept.Eyeshot.Entities.Solid.CreateBox(boxMax.X - boxMin.X, boxMax.Y - boxMin.Y, boxMax.Z - boxMin.Z);

            // Either wedge comes back null when its end is square (90 degrees).
            // DifferenceConcreteSolids skips null cutters.
            GetSkews(out devDept.Eyeshot.Entities.Solid frontSkew, out devDept.Eyeshot.Entities.Solid rearSkew);

            // One extruded opening per box, each running the full length in X.
            GetBarrels(out devDept.Eyeshot.EntityList barrels);

            // The split comes first, so the openings and wedges are then subtracted from every
            // piece and both parts of a split culvert are cut the same way.
            var adjustedBaseSolid = AdjustForRemoveableTop(baseSolid);
            var concreteSolid = DifferenceConcreteSolids(adjustedBaseSolid, frontSkew, rearSkew, barrels);
            foreach (var entity in concreteSolid)
            {
                // Overwrites whatever layer the boolean results carried.
                entity.LayerName = "Concrete";
            }

            return concreteSolid;
        }


        /// <summary>
        /// Returns the inner cage followed by the outer cage, both already clipped to the concrete
        /// inset by cover. Passing the result of an earlier GetConcrete avoids repeating its
        /// boolean operations. With null, the concrete is rebuilt here.
        /// </summary>
        public devDept.Eyeshot.EntityList GetReinforcement(devDept.Eyeshot.EntityList concreteEntities = null)
        {
            if (concreteEntities == null)
                concreteEntities = GetConcrete();
            devDept.Eyeshot.EntityList reinforcementList = new devDept.Eyeshot.EntityList();
            // The two cages are built and filtered independently, and nothing here removes
            // overlaps between them.
            reinforcementList.AddRange(GetInnerCage(concreteEntities));
            reinforcementList.AddRange(GetOuterCage(concreteEntities));

            return reinforcementList;
        }

        /// <summary>
        /// if culvert has removeable top wall, split the concrete model at the wall joint
        /// </summary>
        private devDept.Eyeshot.EntityList AdjustForRemoveableTop(devDept.Eyeshot.Entities.Solid baseSolid)
        {
            // The result always holds at least one solid: the whole box, or the pieces left after
            // the cut.
            devDept.Eyeshot.EntityList returnVal = new devDept.Eyeshot.EntityList();

            // The split is made only when the bottom slab support is FullBottomSlab and a wall joint
            // location is set; otherwise the box is returned whole.
            if (_culvert.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab || _culvert.WallJointLocation == WallJointLocations.None)
            {
                returnVal.Add(baseSolid);
            }
            else
            {
                // Joint height above the base: bottom slab, bottom haunch rise, half of the clear
                // height left between the haunches, plus the project's offset. Example:
                // BottomSlabThickness 8, BottomHaunchY 4, TopHaunchY 4 and ClearHeight 6 (72) give
                // 8 + 4 + (72 - 4 - 4) / 2 = 44, before WallJointLocationValue is added.
                var absTravelDistance = _culvert.BottomSlabThickness + _culvert.BottomHaunchY + (_culvert.ClearHeight * 12 - _culvert.BottomHaunchY - _culvert.TopHaunchY) / 2 + _culvert.WallJointLocationValue;
                // Thickness of the slice removed at the joint. The gap runs from half a unit below
                // to half a unit above the joint height.
                var depth = 1.0;
                // The cutter is twice the culvert's length and width and is shifted back by half
                // of each. It then spans -L/2 to 1.5L in X and -W/2 to 1.5W in Z, so it passes
                // fully through the box.
                var removeBox = devDept.Eyeshot.Entities.Solid.CreateBox(2 * _culvert.TotalLength(), depth, 2 * _culvert.Width());
                removeBox.Translate(-_culvert.TotalLength() / 2, absTravelDistance - depth / 2, -_culvert.Width() / 2);
                // Removing the slice separates the box into the concrete below and above the
                // joint.
                var differenceResults = devDept.Eyeshot.Entities.Solid.Difference(baseSolid, removeBox);

                // A null or empty result leaves returnVal empty, and the next check then falls
                // back to the uncut box.
                if (differenceResults != null && differenceResults.GetLength(0) > 0)
                    returnVal.AddRange(differenceResults);
                if (returnVal.Count == 0)
                    returnVal.Add(baseSolid);
            }

            return returnVal;
        }

        /// <summary>
        /// Top-slab inside-face bars: one layer just above the underside of the top slab. It spans
        /// in Z between the centres of the two exterior walls and in X between the skewed ends less
        /// cover. A missing mark gives an empty list.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> CreateA100Bars()
        {
            devDept.Eyeshot.EntityList returnVal = new devDept.Eyeshot.EntityList();
            CBarMark mark = _culvert.BarSchedule.GetBarMark(BarLocationTypes.TopSlabInsideFace);
            if (mark == null || mark.Size < 3) // a size below 3 is an empty slot: no bar
                return returnVal;
            double diameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mark.Size);
            float cover = _culvert.CoverInteriorTop;
            // Bars run in Z from the middle of the left exterior wall to the middle of the right
            // one.
            double startPos = _culvert.ExteriorWallThickness / 2;
            double endPos = _culvert.Width() - _culvert.ExteriorWallThickness / 2;
            // At each Z end, the X range is read off the skewed front and rear faces and inset by
            // cover plus half a bar. Example: cover 2 and diameter 0.5 move the start 2.25 in from
            // the front face.
            double leftBendStart = GetFrontX(startPos) + cover + diameter / 2;
            double leftBendEnd = GetRearX(startPos) - cover - diameter / 2;
            double rightBendStart = GetFrontX(endPos) + cover + diameter / 2;
            double rightBendEnd = GetRearX(endPos) - cover - diameter / 2;
            // Underside of the top slab (Height - TopSlabThickness) raised by cover and half a
            // diameter, so the bar centre lies inside the slab.
            double topElevation = _culvert.Height() - _culvert.TopSlabThickness + cover + diameter / 2;


            // startPos and endPos become the Z of the two rails, and both rails share one
            // elevation.
            returnVal.AddRange(CreateSkewedBars(leftBendStart, leftBendEnd, rightBendStart, rightBendEnd, startPos, endPos, topElevation, diameter, mark.Spacing));
            return returnVal;
        }
        /// <summary>
        /// Top corner bars: one L-shaped set at each side, with a horizontal leg along the top slab
        /// and a vertical leg down the exterior wall, all on layer Corners. GetOuterBarCage calls
        /// this only when drawTopCorners is true.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> CreateA1Bars()
        {
            devDept.Eyeshot.EntityList returnVal = new devDept.Eyeshot.EntityList();
            CBarMark mark = _culvert.BarSchedule.GetBarMark(BarLocationTypes.CornerTopBar);
            if (mark == null || mark.Size < 3) // a size below 3 is an empty slot: no bar
                return returnVal;
            double diameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mark.Size);
            float coverTop = _culvert.CoverExteriorTopSlab;
            float coverWall = _culvert.CoverExteriorWalls;

            // Left side: the corner sits at wall cover plus half a bar from Z = 0, and the
            // horizontal leg runs HorizLegLength inward from there.
            double startPos = coverWall + diameter / 2;
            double endPos = startPos + mark.HorizLegLength;
            double leftBendStart = GetFrontX(startPos) + coverWall + diameter / 2;
            double leftBendEnd = GetRearX(startPos) - coverWall - diameter / 2;
            double rightBendStart = GetFrontX(endPos) + coverWall + diameter / 2;
            double rightBendEnd = GetRearX(endPos) - coverWall - diameter / 2;
            // elevationLeg is the height of the horizontal leg, cover plus half a bar below the
            // top surface. elevationBend is the lower end of the vertical leg, cover plus
            // VertLegLength below the top. Example: Height 100, cover 2, VertLegLength 30 and
            // diameter 0.5 give 97.75 and 68.
            double elevationLeg = _culvert.Height() - coverTop - diameter / 2;
            double elevationBend = _culvert.Height() - coverTop - mark.VertLegLength;

            // By argument order, elevationLeg becomes CreateBentBars' elevationHorz and
            // elevationBend becomes its elevationVert.
            returnVal.AddRange(CreateBentBars(leftBendStart, leftBendEnd, rightBendStart, rightBendEnd, startPos, endPos, elevationLeg, elevationBend, diameter, mark.Spacing));

            // Right side mirrors the left: the corner sits cover plus half a bar in from Width,
            // and the leg runs back toward smaller Z.
            startPos = _culvert.Width() - coverWall - diameter / 2;
            endPos = startPos - mark.HorizLegLength;
            leftBendStart = GetFrontX(startPos) + coverWall + diameter / 2;
            leftBendEnd = GetRearX(startPos) - coverWall - diameter / 2;
            rightBendStart = GetFrontX(endPos) + coverWall + diameter / 2;
            rightBendEnd = GetRearX(endPos) - coverWall - diameter / 2;
            returnVal.AddRange(CreateBentBars(leftBendStart, leftBendEnd, rightBendStart, rightBendEnd, startPos, endPos, elevationLeg, elevationBend, diameter, mark.Spacing));

            foreach (var entity in returnVal)
            {
                // GetOuterCage only relabels entities still on Default, so this layer survives it.
                entity.LayerName = "Corners";
            }
            return returnVal;
        }
        /// <summary>
        /// Bottom-slab inside-face bars: same Z span as the A100 set, at a height just below the
        /// top surface of the bottom slab.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> CreateA200Bars()
        {
            devDept.Eyeshot.EntityList returnVal = new devDept.Eyeshot.EntityList();
            CBarMark mark = _culvert.BarSchedule.GetBarMark(BarLocationTypes.BottomSlabInsideFace);
            if (mark == null || mark.Size < 3) // a size below 3 is an empty slot: no bar
                return returnVal;
            double diameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mark.Size);
            float cover = _culvert.CoverInteriorBottom;
            // Top of the bottom slab, lowered by cover and half a bar so the bar centre lies
            // inside the slab.
            double bottomElevation = _culvert.BottomSlabThickness - cover - diameter / 2;
            double startPos = _culvert.ExteriorWallThickness / 2;
            double endPos = _culvert.Width() - _culvert.ExteriorWallThickness / 2;

            double leftBendStart = GetFrontX(startPos) + cover + diameter / 2;
            double leftBendEnd = GetRearX(startPos) - cover - diameter / 2;
            double rightBendStart = GetFrontX(endPos) + cover + diameter / 2;
            double rightBendEnd = GetRearX(endPos) - cover - diameter / 2;

            returnVal.AddRange(CreateSkewedBars(leftBendStart, leftBendEnd, rightBendStart, rightBendEnd, startPos, endPos, bottomElevation, diameter, mark.Spacing));

            return returnVal;
        }
        /// <summary>
        /// Bottom corner bars, built like CreateA1Bars but measured up from the base instead of
        /// down from the top. GetOuterBarCage calls this only when drawBottomCorners is true.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> CreateA2Bars()
        {
            devDept.Eyeshot.EntityList returnVal = new devDept.Eyeshot.EntityList();
            CBarMark mark = _culvert.BarSchedule.GetBarMark(BarLocationTypes.CornerBottomBar);
            if (mark == null || mark.Size < 3) // a size below 3 is an empty slot: no bar
                return returnVal;
            double diameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mark.Size);
            float coverBottom = _culvert.CoverExteriorBottomSlab;
            float coverWall = _culvert.CoverExteriorWalls;

            double startPos = coverWall + diameter / 2;
            double endPos = startPos + mark.HorizLegLength;
            double leftBendStart = GetFrontX(startPos) + coverWall + diameter / 2;
            double leftBendEnd = GetRearX(startPos) - coverWall - diameter / 2;
            double rightBendStart = GetFrontX(endPos) + coverWall + diameter / 2;
            double rightBendEnd = GetRearX(endPos) - coverWall - diameter / 2;
            // The horizontal leg centre sits cover plus half a bar above the base. The vertical
            // leg ends cover plus VertLegLength above it.
            double elevationLeg = coverBottom + diameter / 2;
            double elevationBend = coverBottom + mark.VertLegLength;

            returnVal.AddRange(CreateBentBars(leftBendStart, leftBendEnd, rightBendStart, rightBendEnd, startPos, endPos, elevationLeg, elevationBend, diameter, mark.Spacing));

            // Right side: the same legs mirrored about the width, with the horizontal leg pointing
            // back toward smaller Z.
            startPos = _culvert.Width() - coverWall - diameter / 2;
            endPos = startPos - mark.HorizLegLength;
            leftBendStart = GetFrontX(startPos) + coverWall + diameter / 2;
            leftBendEnd = GetRearX(startPos) - coverWall - diameter / 2;
            rightBendStart = GetFrontX(endPos) + coverWall + diameter / 2;
            rightBendEnd = GetRearX(endPos) - coverWall - diameter / 2;
            returnVal.AddRange(CreateBentBars(leftBendStart, leftBendEnd, rightBendStart, rightBendEnd, startPos, endPos, elevationLeg, elevationBend, diameter, mark.Spacing));

            foreach (var entity in returnVal)
            {
                entity.LayerName = "Corners";
            }
            return returnVal;
        }
        /// <summary>
        /// Top-slab outside-face bars: one layer cover plus half a bar below the top surface,
        /// spanning the full width less cover at each side.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> CreateA300Bars()
        {
            devDept.Eyeshot.EntityList returnVal = new devDept.Eyeshot.EntityList();
            CBarMark mark = _culvert.BarSchedule.GetBarMark(BarLocationTypes.TopSlabOutsideFace);
            if (mark == null || mark.Size < 3) // a size below 3 is an empty slot: no bar
                return returnVal;
            double diameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mark.Size);
            float cover = _culvert.CoverExteriorTopSlab;
            double topElevation = _culvert.Height() - cover - diameter / 2;

            // The Z ends are inset by cover alone, while the X range and the elevation also allow
            // half a bar.
            double startPos = cover;
            double endPos = _culvert.Width() - cover;

            double leftBendStart = GetFrontX(startPos) + cover + diameter / 2;
            double leftBendEnd = GetRearX(startPos) - cover - diameter / 2;
            double rightBendStart = GetFrontX(endPos) + cover + diameter / 2;
            double rightBendEnd = GetRearX(endPos) - cover - diameter / 2;


            returnVal.AddRange(CreateSkewedBars(leftBendStart, leftBendEnd, rightBendStart, rightBendEnd, startPos, endPos, topElevation, diameter, mark.Spacing));

            return returnVal;
        }
        /// <summary>
        /// Bottom-slab outside-face bars: one layer cover plus half a bar above the base, across
        /// the full width less cover at each side.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> CreateA400Bars()
        {
            devDept.Eyeshot.EntityList returnVal = new devDept.Eyeshot.EntityList();
            CBarMark mark = _culvert.BarSchedule.GetBarMark(BarLocationTypes.BottomSlabOutsideFace);
            if (mark == null || mark.Size < 3) // a size below 3 is an empty slot: no bar
                return returnVal;
            double diameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mark.Size);
            float cover = _culvert.CoverExteriorBottomSlab;
            double bottomElevation = cover + diameter / 2;
            double startPos = cover;
            double endPos = _culvert.Width() - cover;

            double leftBendStart = GetFrontX(startPos) + cover + diameter / 2;
            double leftBendEnd = GetRearX(startPos) - cover - diameter / 2;
            double rightBendStart = GetFrontX(endPos) + cover + diameter / 2;
            double rightBendEnd = GetRearX(endPos) - cover - diameter / 2;

            returnVal.AddRange(CreateSkewedBars(leftBendStart, leftBendEnd, rightBendStart, rightBendEnd, startPos, endPos, bottomElevation, diameter, mark.Spacing));

            return returnVal;
        }

        /// <summary>
        /// Inside-face bars of the two exterior walls. Each wall's bars are laid on a plane of
        /// constant Z, between the skewed ends in X and between two elevations in Y.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> CreateB1Bars()
        {
            devDept.Eyeshot.EntityList returnVal = new devDept.Eyeshot.EntityList();
            CBarMark mark = _culvert.BarSchedule.GetBarMark(BarLocationTypes.ExteriorWallInsideFace);
            if (mark == null || mark.Size < 3) // a size below 3 is an empty slot: no bar
                return returnVal;
            double diameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mark.Size);
            float cover = _culvert.CoverInterior;


            // Left wall: its inner face (ExteriorWallThickness) less cover and half a bar, so the
            // bar centre lies inside the wall.
            double zPos = _culvert.ExteriorWallThickness - cover - diameter / 2;
            double leftBendStart = GetFrontX(zPos) + cover + diameter / 2;
            double leftBendEnd = GetRearX(zPos) - cover - diameter / 2;
            // Bars normally run from mid-depth of the bottom slab to mid-depth of the top slab.
            // With no bottom slab, the start drops to cover above the base. Example: slabs of 8
            // and Height 100 give 4 to 96.
            double bottomElevation = _culvert.BottomSlabThickness == 0 ? cover : _culvert.BottomSlabThickness / 2;
            double topElevation = _culvert.Height() - _culvert.TopSlabThickness / 2;
            // Each flag moves one end only. Without top corners, the top end stops cover below
            // WallJointElevation. Without bottom corners, the bottom end starts cover above it.
            if (!drawTopCorners)
                topElevation = _culvert.WallJointElevation() - cover;
            if (!drawBottomCorners)
                bottomElevation = _culvert.WallJointElevation() + cover;

            returnVal.AddRange(CreateVerticalBars(zPos, leftBendStart, leftBendEnd, bottomElevation, topElevation, diameter, mark.Spacing));

            // Right wall: its inner face, Width - ExteriorWallThickness, plus cover and half a
            // bar, mirroring the left wall.
            zPos = _culvert.Width() - _culvert.ExteriorWallThickness + cover + diameter / 2;
            leftBendStart = GetFrontX(zPos) + cover + diameter / 2;
            leftBendEnd = GetRearX(zPos) - cover - diameter / 2;
            returnVal.AddRange(CreateVerticalBars(zPos, leftBendStart, leftBendEnd, bottomElevation, topElevation, diameter, mark.Spacing));

            return returnVal;
        }

        /// <summary>
        /// Outside-face bars of the exterior walls. They sit cover plus half a bar in from each
        /// side face and run from cover above the base to cover below the top, unless a corner flag
        /// moves an end to the wall joint.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> CreateB2Bars()
        {
            devDept.Eyeshot.EntityList returnVal = new devDept.Eyeshot.EntityList();
            CBarMark mark = _culvert.BarSchedule.GetBarMark(BarLocationTypes.ExteriorWallOutsideFace);
            if (mark == null || mark.Size < 3) // a size below 3 is an empty slot: no bar
                return returnVal;
            double diameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mark.Size);
            float cover = _culvert.CoverExteriorWalls;


            // Left wall at cover plus half a bar from Z = 0. The right wall below mirrors this
            // about Width.
            double zPos = cover + diameter / 2;
            double leftBendStart = GetFrontX(zPos) + cover + diameter / 2;
            double leftBendEnd = GetRearX(zPos) - cover - diameter / 2;
            double bottomElevation = cover;
            double topElevation = _culvert.Height() - cover;
            if (!drawTopCorners)
                topElevation = _culvert.WallJointElevation() - cover;
            if (!drawBottomCorners)
                bottomElevation = _culvert.WallJointElevation() + cover;

            returnVal.AddRange(CreateVerticalBars(zPos, leftBendStart, leftBendEnd, bottomElevation, topElevation, diameter, mark.Spacing));

            zPos = _culvert.Width() - cover - diameter / 2;
            leftBendStart = GetFrontX(zPos) + cover + diameter / 2;
            leftBendEnd = GetRearX(zPos) - cover - diameter / 2;
            returnVal.AddRange(CreateVerticalBars(zPos, leftBendStart, leftBendEnd, bottomElevation, topElevation, diameter, mark.Spacing));

            return returnVal;
        }
        /// <summary>
        /// Both faces of every interior wall. There are NumberOfBoxes - 1 walls, so a single box
        /// yields an empty list.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> CreateB3Bars()
        {
            devDept.Eyeshot.EntityList returnVal = new devDept.Eyeshot.EntityList();
            CBarMark mark = _culvert.BarSchedule.GetBarMark(BarLocationTypes.InteriorWall);
            if (mark == null || mark.Size < 3) // a size below 3 is an empty slot: no bar
                return returnVal;
            double diameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mark.Size);
            float cover = _culvert.CoverInterior;
            for (int ii = 0; ii < _culvert.NumberOfBoxes - 1; ii++)
            {
                // Left face of interior wall ii is ExteriorWallThickness + (ii + 1)(clear span +
                // interior wall) - interior wall, and the bar goes cover plus half a bar inside
                // it. Example: exterior wall 8, ClearSpan 10 (120) and interior wall 6 put wall 0
                // from Z 128 to 134. With cover 2 and diameter 0.5 the bars sit at 130.25 and,
                // from the later formula, 131.75.
                double zPos = _culvert.ExteriorWallThickness + (ii + 1) * (_culvert.ClearSpan * 12 + _culvert.InteriorWallThickness) - _culvert.InteriorWallThickness + cover + diameter / 2;
                double leftBendStart = GetFrontX(zPos) + cover + diameter / 2;
                double leftBendEnd = GetRearX(zPos) - cover - diameter / 2;
                // Same rule as for the exterior walls: mid-depth of the slabs unless a corner flag
                // moves an end to the wall joint.
                double bottomElevation = _culvert.BottomSlabThickness == 0 ? cover : _culvert.BottomSlabThickness / 2;
                double topElevation = _culvert.Height() - _culvert.TopSlabThickness / 2;
                if (!drawTopCorners)
                    topElevation = _culvert.WallJointElevation() - cover;
                if (!drawBottomCorners)
                    bottomElevation = _culvert.WallJointElevation() + cover;

                returnVal.AddRange(CreateVerticalBars(zPos, leftBendStart, leftBendEnd, bottomElevation, topElevation, diameter, mark.Spacing));

                // Right face of the same wall, less cover and half a bar.
                zPos = _culvert.ExteriorWallThickness + (ii + 1) * (_culvert.ClearSpan * 12 + _culvert.InteriorWallThickness) - cover - diameter / 2;
                leftBendStart = GetFrontX(zPos) + cover + diameter / 2;
                leftBendEnd = GetRearX(zPos) - cover - diameter / 2;
                returnVal.AddRange(CreateVerticalBars(zPos, leftBendStart, leftBendEnd, bottomElevation, topElevation, diameter, mark.Spacing));
            }
            return returnVal;
        }


        /// <summary>
        /// Outline of the first opening as an eight-sided polygon in the plane X = boxMin.X. It is
        /// the clear span by clear height rectangle with its four corners cut by the haunches.
        /// GetBarrels extrudes it along X and copies it across the width.
        /// </summary>
        private devDept.Eyeshot.Entities.Region CreateBarrel()
        {
            var leftWallStart = _culvert.ExteriorWallThickness;
            var leftHaunchBottom = _culvert.ExteriorWallThickness + _culvert.BottomHaunchX;
            var leftHaunchTop = _culvert.ExteriorWallThickness + _culvert.ClearSpan * 12 - _culvert.BottomHaunchX;
            // When a haunch dimension is zero, these offsets add a 0.001 step. A square corner
            // becomes a tiny chamfer, so no two consecutive vertices coincide even when both
            // dimensions of a haunch are zero.
            if (_culvert.BottomHaunchX == 0)
            {
                leftHaunchBottom += 0.001f;
                leftHaunchTop -= 0.001f;
            }

            // leftWallEnd is the right side of the opening, E + span. rightWallEnd and
            // rightHaunchTop are the Z ends of the top haunches on the soffit.
            var leftWallEnd = _culvert.ExteriorWallThickness + _culvert.ClearSpan * 12;
            var rightWallEnd = _culvert.ExteriorWallThickness + _culvert.ClearSpan * 12 - _culvert.TopHaunchX;
            var rightHaunchTop = _culvert.ExteriorWallThickness + _culvert.TopHaunchX;
            if (_culvert.TopHaunchX == 0)
            {
                rightHaunchTop += 0.001f;
                rightWallEnd -= 0.001f;
            }



            // Top of the bottom haunches: bottom slab plus haunch rise, where the haunch meets the
            // walls.
            var bottomSubgradeY = _culvert.BottomSlabThickness + _culvert.BottomHaunchY;
            if (_culvert.BottomHaunchY == 0)
            {
                bottomSubgradeY += 0.001f;
            }

            var bottomTopY = _culvert.BottomSlabThickness;

            // Lower end of the top haunches on the walls. topTopY below is the soffit itself,
            // bottom slab plus clear height.
            var topBottomY = _culvert.BottomSlabThickness + _culvert.ClearHeight * 12 - _culvert.TopHaunchY;
            if (_culvert.TopHaunchY == 0)
            {
                topBottomY -= 0.001f;
            }
            var topTopY = _culvert.BottomSlabThickness + _culvert.ClearHeight * 12;

            //Vertices of the barrel outline with its haunches:
            var frontLeftTop = new devDept.Geometry.Point3D(boxMin.X, bottomSubgradeY, leftWallStart);
            var frontLeftBottom = new devDept.Geometry.Point3D(boxMin.X, bottomTopY, leftHaunchBottom);
            var frontRightBottom = new devDept.Geometry.Point3D(boxMin.X, bottomTopY, leftHaunchTop);
            var frontRightTop = new devDept.Geometry.Point3D(boxMin.X, bottomSubgradeY, leftWallEnd);
            var frontRightSubTop = new devDept.Geometry.Point3D(boxMin.X, topBottomY, leftWallEnd);
            var frontRightInteriorBottom = new devDept.Geometry.Point3D(boxMin.X, topTopY, rightWallEnd);
            var frontLeftInteriorTop = new devDept.Geometry.Point3D(boxMin.X, topTopY, rightHaunchTop);
            var frontLeftSubTop = new devDept.Geometry.Point3D(boxMin.X, topBottomY, leftWallStart);

            // Vertex order walks the outline. It starts on the left wall just above the bottom
            // haunch, goes down the haunch to the floor and across, up the right haunch and wall,
            // along the soffit between the top haunches, and back down to the left wall.
            var region = devDept.Eyeshot.Entities.Region.CreatePolygon(new[] { frontLeftTop, frontLeftBottom, frontRightBottom, frontRightTop, frontRightSubTop, frontRightInteriorBottom, frontLeftInteriorTop, frontLeftSubTop });

            return region;
        }

        /// <summary>
        /// L-shaped bars from three rails, each spanning an X range. The vertical-leg end and the
        /// corner share startZ at elevationVert and elevationHorz, and the horizontal-leg end lies
        /// at endZ. LShapedLayoutRegion.LayoutBars turns these rails into bar entities at the given
        /// spacing.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> CreateBentBars(double bendStart, double bendEnd, double legStart, double legEnd, double startZ, double endZ, double elevationHorz, double elevationVert, double diameter, float spacing)
        {
            LShapedLayoutRegion lReinf = new LShapedLayoutRegion
            {
                startRail = new LayoutRail()
                {
                    start = new devDept.Geometry.Point3D(bendStart, elevationVert, startZ),
                    end = new devDept.Geometry.Point3D(bendEnd, elevationVert, startZ)
                },
                bendRail = new LayoutRail()
                {
                    start = new devDept.Geometry.Point3D(bendStart, elevationHorz, startZ),
                    end = new devDept.Geometry.Point3D(bendEnd, elevationHorz, startZ)
                },
                endRail = new LayoutRail()
                {
                    start = new devDept.Geometry.Point3D(legStart, elevationHorz, endZ),
                    end = new devDept.Geometry.Point3D(legEnd, elevationHorz, endZ)
                },
            };
            var bend = lReinf.LayoutBars(diameter, spacing);
            return bend;
        }

        /// <summary>
        /// Mesh sheets for the inner faces of the walls. C-shaped sheets are used when the inner
        /// lap is Right with a sheet count of None or One. Flat sheets are used when the count is
        /// One and the lap is anything else. Every other combination gives an empty list.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> CreateInnerLRSheets()
        {
            devDept.Eyeshot.EntityList retval = new devDept.Eyeshot.EntityList();
            if (_culvert.SheetCountInt == SheetCount.None && _culvert.LapLocInt == LapLoc.Right)
            {
                CBarMark mainExt = _culvert.BarSchedule.GetBarMark(BarLocationTypes.ExteriorWallInsideFace);
                CBarMark transExt = _culvert.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalExtWallInsideFace);
                CBarMark mainInt = _culvert.BarSchedule.GetBarMark(BarLocationTypes.InteriorWall);
                CBarMark transInt = _culvert.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalIntWall);
                CBarMark cornerTop = _culvert.BarSchedule.GetBarMark(BarLocationTypes.CornerTopBar);
                CBarMark cornerBot = _culvert.BarSchedule.GetBarMark(BarLocationTypes.CornerBottomBar);

                // Both exterior-wall marks must exist. Missing interior-wall or corner marks do
                // not stop the build, and missing corner marks give leg lengths of 0.
                if (mainExt == null || transExt == null)
                    return retval;
                // The corner bars' HorizLegLength values become the C-sheet legs. With sheet count
                // None, InteriorMeshWallCSheets replaces them with half the width.
                retval.AddRange(InteriorMeshWallCSheets(mainExt, transExt, mainInt, transInt, cornerTop == null ? 0 : cornerTop.HorizLegLength, cornerBot == null ? 0 : cornerBot.HorizLegLength));
            }
            else
            {
                if (_culvert.SheetCountInt == SheetCount.One)
                {
                    CBarMark mainExt = _culvert.BarSchedule.GetBarMark(BarLocationTypes.ExteriorWallInsideFace);
                    CBarMark transExt = _culvert.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalExtWallInsideFace);
                    CBarMark mainInt = _culvert.BarSchedule.GetBarMark(BarLocationTypes.InteriorWall);
                    CBarMark transInt = _culvert.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalIntWall);
                    CBarMark cornerTop = _culvert.BarSchedule.GetBarMark(BarLocationTypes.CornerTopBar);
                    CBarMark cornerBot = _culvert.BarSchedule.GetBarMark(BarLocationTypes.CornerBottomBar);


                    if (mainExt == null || transExt == null)
                        return retval;
                    if (_culvert.LapLocInt == LapLoc.Right)
                        retval.AddRange(InteriorMeshWallCSheets(mainExt, transExt, mainInt, transInt, cornerTop == null ? 0 : cornerTop.HorizLegLength, cornerBot == null ? 0 : cornerBot.HorizLegLength));
                    else
                        retval.AddRange(InteriorMeshWallFlatSheets(mainExt, transExt, mainInt, transInt));
                }
            }
            return retval;
        }

        /// <summary>
        /// Mesh sheets for the inner faces of the slabs. C-shaped sheets are used when the inner
        /// lap is None with a count of None or One. Flat sheets are used for count One with any
        /// other lap. Otherwise the list is empty. The slab C sheets take the corners'
        /// VertLegLength as their legs.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> CreateInnerTBSheets()
        {
            devDept.Eyeshot.EntityList retval = new devDept.Eyeshot.EntityList();
            if (_culvert.LapLocInt == LapLoc.None && _culvert.SheetCountInt == SheetCount.None)
            {
                CBarMark mainTop = _culvert.BarSchedule.GetBarMark(BarLocationTypes.TopSlabInsideFace);
                CBarMark transTop = _culvert.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalTopSlabInsideFace);
                CBarMark mainBot = _culvert.BarSchedule.GetBarMark(BarLocationTypes.BottomSlabInsideFace);
                CBarMark transBot = _culvert.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalBottomSlabInsideFace);
                CBarMark cornerTop = _culvert.BarSchedule.GetBarMark(BarLocationTypes.CornerTopBar);
                CBarMark cornerBot = _culvert.BarSchedule.GetBarMark(BarLocationTypes.CornerBottomBar);

                retval.AddRange(InteriorMeshSlabCSheets(mainTop, transTop, mainBot, transBot, cornerTop == null ? 0 : cornerTop.VertLegLength, cornerBot == null ? 0 : cornerBot.VertLegLength));
            }
            else
            {
                if (_culvert.SheetCountInt == SheetCount.One)
                {
                    CBarMark mainTop = _culvert.BarSchedule.GetBarMark(BarLocationTypes.TopSlabInsideFace);
                    CBarMark transTop = _culvert.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalTopSlabInsideFace);
                    CBarMark mainBot = _culvert.BarSchedule.GetBarMark(BarLocationTypes.BottomSlabInsideFace);
                    CBarMark transBot = _culvert.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalBottomSlabInsideFace);
                    CBarMark cornerTop = _culvert.BarSchedule.GetBarMark(BarLocationTypes.CornerTopBar);
                    CBarMark cornerBot = _culvert.BarSchedule.GetBarMark(BarLocationTypes.CornerBottomBar);


                    if (_culvert.LapLocInt == LapLoc.None)
                        retval.AddRange(InteriorMeshSlabCSheets(mainTop, transTop, mainBot, transBot, cornerTop == null ? 0 : cornerTop.VertLegLength, cornerBot == null ? 0 : cornerBot.VertLegLength));
                    else
                        retval.AddRange(InteriorMeshSlabFlatSheets(mainTop, transTop, mainBot, transBot));
                }
            }
            return retval;
        }

        /// <summary>
        /// Lays out longitudinal bars for one mark over the regions from
        /// GetLongitudinalBarLocations. A missing mark gives an empty list. A mark type that
        /// function does not handle throws.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> CreateLongitudinalBars(BarLocationTypes longitudinalBarMark)
        {

            devDept.Eyeshot.EntityList returnVal = new devDept.Eyeshot.EntityList();
            CBarMark longitudinalBars = _culvert.BarSchedule.GetBarMark(longitudinalBarMark);
            if (longitudinalBars == null)
                return returnVal;
            double diameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, longitudinalBars.Size);
            // The called method looks up the same mark again and works out the same diameter to
            // place the rails.
            GetLongitudinalBarLocations(longitudinalBarMark, out List<LayoutRegion> regions);
            foreach (var region in regions)
                returnVal.AddRange(region.LayoutBars(diameter, longitudinalBars.Spacing));
            return returnVal;


        }

        /// <summary>
        /// Mesh sheets for the outer wall faces. C sheets are used whenever the outer lap is Right,
        /// whatever the sheet count. Otherwise flat sheets are built only for count One.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> CreateOuterLRSheets()
        {
            devDept.Eyeshot.EntityList retval = new devDept.Eyeshot.EntityList();
            // Both branches need the exterior-wall main and longitudinal marks and return an empty
            // list when either is missing.
            if (_culvert.LapLocExt == LapLoc.Right)
            {
                CBarMark mainExt = _culvert.BarSchedule.GetBarMark(BarLocationTypes.ExteriorWallOutsideFace);
                CBarMark transExt = _culvert.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalExtWallOutsideFace);
                CBarMark cornerTop = _culvert.BarSchedule.GetBarMark(BarLocationTypes.CornerTopBar);
                CBarMark cornerBot = _culvert.BarSchedule.GetBarMark(BarLocationTypes.CornerBottomBar);

                if (mainExt == null || transExt == null)
                    return retval;
                retval.AddRange(ExteriorMeshWallCSheets(mainExt, transExt, cornerTop == null ? 0 : cornerTop.HorizLegLength, cornerBot == null ? 0 : cornerBot.HorizLegLength));
            }
            else
            {
                if (_culvert.SheetCountExt == SheetCount.One)
                {
                    CBarMark mainExt = _culvert.BarSchedule.GetBarMark(BarLocationTypes.ExteriorWallOutsideFace);
                    CBarMark transExt = _culvert.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalExtWallOutsideFace);

                    if (mainExt == null || transExt == null)
                        return retval;
                    retval.AddRange(ExteriorMeshWallFlatSheets(mainExt, transExt));
                }
            }

            return retval;
        }

        /// <summary>
        /// Mesh sheets for the outer slab faces. C sheets are used when the outer lap is None.
        /// Otherwise flat sheets are built only for count One. A null bottom main mark skips the
        /// bottom slab sheets in either case.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> CreateOuterTBSheets()
        {
            devDept.Eyeshot.EntityList retval = new devDept.Eyeshot.EntityList();
            if (_culvert.LapLocExt == LapLoc.None)
            {
                CBarMark mainTop = _culvert.BarSchedule.GetBarMark(BarLocationTypes.TopSlabOutsideFace);
                CBarMark transTop = _culvert.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalTopSlabOutsideFace);
                CBarMark mainBot = _culvert.BarSchedule.GetBarMark(BarLocationTypes.BottomSlabOutsideFace);
                CBarMark transBot = _culvert.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalBottomSlabOutsideFace);
                CBarMark cornerTop = _culvert.BarSchedule.GetBarMark(BarLocationTypes.CornerTopBar);
                CBarMark cornerBot = _culvert.BarSchedule.GetBarMark(BarLocationTypes.CornerBottomBar);

                retval.AddRange(ExteriorMeshSlabCSheets(mainTop, transTop, mainBot, transBot, cornerTop == null ? 0 : cornerTop.VertLegLength, cornerBot == null ? 0 : cornerBot.VertLegLength));
            }
            else
            {
                if (_culvert.SheetCountExt == SheetCount.One)
                {
                    CBarMark mainTop = _culvert.BarSchedule.GetBarMark(BarLocationTypes.TopSlabOutsideFace);
                    CBarMark transTop = _culvert.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalTopSlabOutsideFace);
                    CBarMark mainBot = _culvert.BarSchedule.GetBarMark(BarLocationTypes.BottomSlabOutsideFace);
                    CBarMark transBot = _culvert.BarSchedule.GetBarMark(BarLocationTypes.LongitudinalBottomSlabOutsideFace);


                    retval.AddRange(ExteriorMeshSlabFlatSheets(mainTop, transTop, mainBot, transBot));
                }
            }

            return retval;
        }

        /// <summary>
        /// Builds one mesh sheet as swept solids. y and z list the cross-section path of a main bar
        /// point by point. Main bars repeat that path along X from boxMin.X to boxMax.X, nest bars
        /// fill in between them, and transverse bars run the full length in X at points along the
        /// same path. A zero diameter or spacing turns off that bar group.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> CreateSheet(double mainDiameter, double mainSpacing, double nestDiameter, double nestSpacing, double transDiameter, double transSpacing, double[] y, double[] z)
        {

            devDept.Eyeshot.EntityList returnVal = new devDept.Eyeshot.EntityList();
            // Six main diameters are passed to CreateCompositeCurve for every main and nest path.
            // The transverse bars pass 1 instead.
            double transBend = mainDiameter * 6;
            double x = boxMin.X;
            List<devDept.Geometry.Point2D> plane2DPoints;
            // The > 0 guards also keep each while loop from running forever with a zero spacing.
            if (mainDiameter > 0 && mainSpacing > 0)
            {
                // Includes a bar at boxMax.X when the spacing divides the length exactly. Example:
                // length 120 and spacing 12 give 11 bars, at 0, 12, ..., 120.
                while (x <= boxMax.X)
                {
                    var mainPoints = new List<devDept.Geometry.Point3D>();
                    for (int ii = 0; ii < y.GetLength(0); ii++)
                    {
                        mainPoints.Add(new devDept.Geometry.Point3D(x, y[ii], z[ii]));
                    }
                    var mainComposite = LayoutRail.CreateCompositeCurve(mainPoints, transBend);

                    // The bar section is a circle on the plane through the path start, normal to
                    // its start tangent, swept along the whole path.
                    var mainRegion = devDept.Eyeshot.Entities.Region.CreateCircle(new devDept.Geometry.Plane(mainComposite.StartPoint, mainComposite.StartTangent), mainDiameter / 2);
                    returnVal.Add(mainRegion.SweepAsSolid(mainComposite, 0));
                    x += mainSpacing;
                }
            }

            // Nest bars start half a main spacing in, between the first two main bars, and then
            // step by their own spacing. This offset uses mainSpacing even when the main group was
            // skipped.
            x = boxMin.X + mainSpacing / 2;
            if (nestDiameter > 0 && nestSpacing > 0)
            {
                while (x <= boxMax.X)
                {
                    var nestPoints = new List<devDept.Geometry.Point3D>();
                    for (int ii = 0; ii < y.GetLength(0); ii++)
                    {
                        nestPoints.Add(new devDept.Geometry.Point3D(x, y[ii], z[ii]));
                    }
                    var nestComposite = LayoutRail.CreateCompositeCurve(nestPoints, transBend);

                    var nestRegion = devDept.Eyeshot.Entities.Region.CreateCircle(new devDept.Geometry.Plane(nestComposite.StartPoint, nestComposite.StartTangent), nestDiameter / 2);
                    returnVal.Add(nestRegion.SweepAsSolid(nestComposite, 0));
                    x += nestSpacing;
                }
            }

            plane2DPoints = new List<devDept.Geometry.Point2D>();

            if (transDiameter > 0 && transSpacing > 0)
            {
                for (int ii = 0; ii < y.GetLength(0); ii++)
                {
                    // The 2D path uses (z, y) as its (X, Y). transPoint.X and transPoint.Y are
                    // mapped back to Z and Y when the bars are built.
                    plane2DPoints.Add(new devDept.Geometry.Point2D(z[ii], y[ii]));
                }

                var transPath = new Path2D(plane2DPoints);
                // pathDistance is a fraction of the path length. It starts at the middle and grows
                // by transSpacing / pathLength, and each bar at t also gets a mirror at 1 - t, so
                // the bars are symmetric about the middle. Example: path length 100 and spacing 10
                // give t = 0.5, 0.6, ... up to 1 and their mirrors, 11 bars in all.
                var pathDistance = 0.5;
                var pathLength = transPath.Length();
                while (pathDistance <= 1)
                {
                    var transPoint = transPath.GetPoint(pathDistance);
                    var transCurvePoints = new List<devDept.Geometry.Point3D>() { new devDept.Geometry.Point3D(boxMin.X, transPoint.Y, transPoint.X), new devDept.Geometry.Point3D(boxMax.X, transPoint.Y, transPoint.X) };
                    var transCurveComposite = LayoutRail.CreateCompositeCurve(transCurvePoints, 1);

                    var transRegion = devDept.Eyeshot.Entities.Region.CreateCircle(new devDept.Geometry.Plane(transCurveComposite.StartPoint, transCurveComposite.StartTangent), transDiameter / 2);
                    returnVal.Add(transRegion.SweepAsSolid(transCurveComposite, 0));
                    // The middle bar is placed once, and every later step adds its mirror as well.
                    if (pathDistance != 0.5)
                    {
                        transPoint = transPath.GetPoint(1 - pathDistance);
                        transCurvePoints = new List<devDept.Geometry.Point3D>() { new devDept.Geometry.Point3D(boxMin.X, transPoint.Y, transPoint.X), new devDept.Geometry.Point3D(boxMax.X, transPoint.Y, transPoint.X) };
                        transCurveComposite = LayoutRail.CreateCompositeCurve(transCurvePoints, 1);

                        transRegion = devDept.Eyeshot.Entities.Region.CreateCircle(new devDept.Geometry.Plane(transCurveComposite.StartPoint, transCurveComposite.StartTangent), transDiameter / 2);
                        returnVal.Add(transRegion.SweepAsSolid(transCurveComposite, 0));
                    }
                    pathDistance += transSpacing / pathLength;
                }
            }

            return returnVal;
        }


        /// <summary>
        /// Triangular wedge to cut from one end of the box when that end is skewed, or null when
        /// the end is square. The triangle lies in the Y = 0 plane and is extruded up the full
        /// height.
        /// </summary>
        private devDept.Eyeshot.Entities.Solid CreateSkew(bool frontSide)
        {
            var skewAngle = frontSide ? _culvert.LeftEndSkewAngle : _culvert.RightEndSkewAngle;
            // Offset in X across the full width: the tangent of the angle away from square, in
            // radians, times the width. Example: 120 degrees and width 100 give tan 30° × 100 ≈
            // 57.7. Angles below 90 give a negative length.
            var skewLength = Math.Tan((skewAngle - 90) / 180 * Math.PI) * (boxMax.Z - boxMin.Z);

            // Either test returns null for a square end. The second also catches a zero width.
            if (skewAngle == 90 || skewLength == 0)
                return null;

            GetSkewControlPoints(frontSide, skewAngle, skewLength, out double[] skewX, out double[] skewZ);

            var skewRegion = devDept.Eyeshot.Entities.Region.CreatePolygon(new[] { new devDept.Geometry.Point3D(skewX[0], 0, skewZ[0]), new devDept.Geometry.Point3D(skewX[1], 0, skewZ[1]), new devDept.Geometry.Point3D(skewX[2], 0, skewZ[2]) });
            // Extruded along +Y by the full box height, so the wedge cuts through slabs and walls
            // alike.
            var skewSolid = skewRegion.ExtrudeAsSolid(new devDept.Geometry.Vector3D(0, boxMax.Y - boxMin.Y, 0), 0.001);

            return skewSolid;
        }

        /// <summary>
        /// One horizontal layer of bars: a rail at startZ and a rail at endZ, both at the same
        /// elevation, each running in X between the given ends. LayoutRegion.LayoutBars receives
        /// them with the bar diameter and spacing.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> CreateSkewedBars(double leftStart, double leftEnd, double rightStart, double rightEnd, double startZ, double endZ, double elevation, double diameter, float spacing)
        {
            LayoutRegion region = new LayoutRegion
            {
                startRail = new LayoutRail()
                {
                    start = new devDept.Geometry.Point3D(leftStart, elevation, startZ),
                    end = new devDept.Geometry.Point3D(leftEnd, elevation, startZ)
                },
                endRail = new LayoutRail()
                {
                    start = new devDept.Geometry.Point3D(rightStart, elevation, endZ),
                    end = new devDept.Geometry.Point3D(rightEnd, elevation, endZ)
                },
            };
            var bend = region.LayoutBars(diameter, spacing);
            return bend;
        }

        /// <summary>
        /// Bars on a plane of constant Z: a rail at yStart and a rail at yEnd, both spanning xStart
        /// to xEnd, laid out by LayoutRegion.LayoutBars.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> CreateVerticalBars(double zLocation, double xStart, double xEnd, double yStart, double yEnd, double diameter, float spacing)
        {
            LayoutRegion region = new LayoutRegion
            {
                startRail = new LayoutRail()
                {
                    start = new devDept.Geometry.Point3D(xStart, yStart, zLocation),
                    end = new devDept.Geometry.Point3D(xEnd, yStart, zLocation)
                },
                endRail = new LayoutRail()
                {
                    start = new devDept.Geometry.Point3D(xStart, yEnd, zLocation),
                    end = new devDept.Geometry.Point3D(xEnd, yEnd, zLocation)
                },
            };
            var bend = region.LayoutBars(diameter, spacing);
            return bend;
        }

        /// <summary>
        /// Subtracts the barrels and then the two wedges, one cutter at a time, from every piece of
        /// the current result. A piece whose difference comes back null or empty is kept unchanged.
        /// If a boolean throws, that cutter is abandoned and the pieces from before it are kept,
        /// because retval is replaced only after a full pass.
        /// </summary>
        private devDept.Eyeshot.EntityList DifferenceConcreteSolids(devDept.Eyeshot.EntityList baseSolid, devDept.Eyeshot.Entities.Solid frontSkew, devDept.Eyeshot.Entities.Solid rearSkew, devDept.Eyeshot.EntityList barrels)
        {
            // Starts from the list passed in, not a copy. When no cutter changes anything, that
            // same list object is returned.
            devDept.Eyeshot.EntityList retval = baseSolid;
            devDept.Eyeshot.EntityList subtractList = new devDept.Eyeshot.EntityList();
            subtractList.AddRange(barrels);
            subtractList.Add(frontSkew);
            subtractList.Add(rearSkew);
            foreach (var shape in subtractList)
            {
                // Null entries come from a square end, whose wedge CreateSkew returns as null.
                if (shape == null)
                    continue;
                var subtractedSolid = new devDept.Eyeshot.EntityList();
                try
                {
                    for (int ii = 0; ii < retval.Count; ii++)
                    {
                        var diffResult = devDept.Eyeshot.Entities.Solid.Difference(retval[ii] as devDept.Eyeshot.Entities.Solid, shape as devDept.Eyeshot.Entities.Solid);
                        if (diffResult != null && diffResult.GetLength(0) > 0)
                            subtractedSolid.AddRange(diffResult);
                        else
                            subtractedSolid.Add(retval[ii]);
                    }
                    retval = subtractedSolid;
                }
                catch
                {

                }
            }
            return retval;
        }

        /// <summary>
        /// Outer-face C sheets for the top and bottom slabs. Each main bar runs across the slab,
        /// cover in from its outer face, and turns down (top) or up (bottom) into the walls for the
        /// leg length. Each slab gets two sheets: the main bars with nests, and the adder bars at
        /// their own spacing.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> ExteriorMeshSlabCSheets(CBarMark mainTop, CBarMark transTop, CBarMark mainBot, CBarMark transBot, double topLegLength, double bottomLegLength)
        {
            // With no sheet count, both legs reach Height / 2 + 6 from the outer face instead of
            // the corner-bar leg lengths passed in. Example: Height 100 gives legs of 56.
            if (_culvert.SheetCountExt == SheetCount.None)
            {
                topLegLength = _culvert.Height() / 2 + 6;
                bottomLegLength = _culvert.Height() / 2 + 6;
            }

            var retval = new devDept.Eyeshot.EntityList();
            double topMainDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainTop.Size / 100d);
            double topMainDiameterAdder = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainTop.AdderSize / 100d);
            double topMainDiameterNest = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainTop.NestSize / 100d);
            double topTransDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, transTop.Size / 100d);

            // Top path: leg end, up to the top cover line, across the slab, and back down to the
            // leg end on the far side.
            double[] topPointY = new[] { _culvert.Height() - topLegLength, _culvert.Height() - _culvert.CoverExteriorTopSlab - topMainDiameter / 2, _culvert.Height() - _culvert.CoverExteriorTopSlab - topMainDiameter / 2, _culvert.Height() - topLegLength };


            // The legs stand CoverInterior plus half a bar in from each side face.
            double[] topPointZ = new[] { _culvert.CoverInterior + topMainDiameter / 2, _culvert.CoverInterior + topMainDiameter / 2, _culvert.Width() - _culvert.CoverInterior - topMainDiameter / 2, _culvert.Width() - _culvert.CoverInterior - topMainDiameter / 2 };
            retval.AddRange(CreateSheet(topMainDiameter, mainTop.Spacing, topMainDiameterNest, mainTop.NestSpacing, topTransDiameter, transTop.Spacing, topPointY, topPointZ));
            // The adder sheet reuses the path and the transverse bars but has no nest bars.
            retval.AddRange(CreateSheet(topMainDiameterAdder, mainTop.AdderSpacing, 0, 0, topTransDiameter, transTop.Spacing, topPointY, topPointZ));

            // Bottom slab sheets are built only when a bottom main mark exists, and transBot is
            // used with it.
            if (mainBot != null)
            {
                double bottomMainDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainBot.Size / 100d);
                double bottomMainDiameterAdder = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainBot.AdderSize / 100d);
                double bottomMainDiameterNest = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainBot.NestSize / 100d);
                double bottomTransDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, transBot.Size / 100d);

                // The base level is Height minus the clear height and both slab thicknesses. The
                // path rises from there to the leg end, drops to cover above the base, crosses,
                // and rises again.
                double[] bottomPointY = new[] { _culvert.Height() - _culvert.ClearHeight * 12 - _culvert.TopSlabThickness - _culvert.BottomSlabThickness + bottomLegLength,
                                                    _culvert.Height() - _culvert.ClearHeight * 12 - _culvert.TopSlabThickness - _culvert.BottomSlabThickness + _culvert.CoverExteriorBottomSlab + bottomMainDiameter / 2,
                                                    _culvert.Height() - _culvert.ClearHeight * 12 - _culvert.TopSlabThickness - _culvert.BottomSlabThickness + _culvert.CoverExteriorBottomSlab + bottomMainDiameter / 2,
                                                    _culvert.Height() - _culvert.ClearHeight * 12 - _culvert.TopSlabThickness - _culvert.BottomSlabThickness + bottomLegLength };


                double[] bottomPointZ = new[] { _culvert.CoverInterior + topMainDiameter / 2, _culvert.CoverInterior + topMainDiameter / 2, _culvert.Width() - _culvert.CoverInterior - topMainDiameter / 2, _culvert.Width() - _culvert.CoverInterior - topMainDiameter / 2 };
                retval.AddRange(CreateSheet(bottomMainDiameter, mainBot.Spacing, bottomMainDiameterNest, mainBot.NestSpacing, bottomTransDiameter, transBot.Spacing, bottomPointY, bottomPointZ));
                retval.AddRange(CreateSheet(bottomMainDiameterAdder, mainBot.AdderSpacing, 0, 0, bottomTransDiameter, transBot.Spacing, bottomPointY, bottomPointZ));
            }
            return retval;
        }
        /// <summary>
        /// Straight outer-face sheets for the top and bottom slabs, from wall cover to wall cover,
        /// with no legs.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> ExteriorMeshSlabFlatSheets(CBarMark mainTop, CBarMark transTop, CBarMark mainBot, CBarMark transBot)
        {
            var retval = new devDept.Eyeshot.EntityList();
            double topMainDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainTop.Size / 100d);
            double topMainDiameterAdder = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainTop.Size / 100d);
            double topMainDiameterNest = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainTop.NestSize / 100d);
            double topTransDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, transTop.Size / 100d);

            double[] topPointY = new[] { _culvert.Height() - _culvert.CoverExteriorTopSlab - topMainDiameter / 2,
                                             _culvert.Height() - _culvert.CoverExteriorTopSlab - topMainDiameter / 2 };
            double[] topPointZ = new[] { _culvert.CoverExteriorWalls + topMainDiameter / 2,
                                         _culvert.Width() - _culvert.CoverExteriorWalls - topMainDiameter / 2 };

            retval.AddRange(CreateSheet(topMainDiameter, mainTop.Spacing, topMainDiameterNest, mainTop.NestSpacing, topTransDiameter, transTop.Spacing, topPointY, topPointZ));
            retval.AddRange(CreateSheet(topMainDiameterAdder, mainTop.AdderSpacing, 0, 0, topTransDiameter, transTop.Spacing, topPointY, topPointZ));

            if (mainBot != null)
            {
                double bottomMainDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainBot.Size / 100d);
                double bottomMainDiameterAdder = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainBot.Size / 100d);
                double bottomMainDiameterNest = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainBot.NestSize / 100d);
                double bottomTransDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, transBot.Size / 100d);

                double[] bottomPointY = new[] { _culvert.Height() - _culvert.ClearHeight * 12 - _culvert.TopSlabThickness - _culvert.BottomSlabThickness + _culvert.CoverExteriorBottomSlab + bottomMainDiameter / 2,
                                                _culvert.Height() - _culvert.ClearHeight * 12 - _culvert.TopSlabThickness - _culvert.BottomSlabThickness + _culvert.CoverExteriorBottomSlab + bottomMainDiameter / 2 };
                // The bottom sheet reuses the top sheet's Z ends.
                retval.AddRange(CreateSheet(bottomMainDiameter, mainBot.Spacing, bottomMainDiameterNest, mainBot.NestSpacing, bottomTransDiameter, transBot.Spacing, bottomPointY, topPointZ));
                retval.AddRange(CreateSheet(bottomMainDiameterAdder, mainBot.AdderSpacing, 0, 0, bottomTransDiameter, transBot.Spacing, bottomPointY, topPointZ));
            }
            return retval;
        }
        /// <summary>
        /// Outer-face C sheets for the two exterior walls. Each main bar climbs the wall, cover in
        /// from its outer face, and turns in along the bottom and top slabs for the given leg
        /// lengths.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> ExteriorMeshWallCSheets(CBarMark main, CBarMark trans, double topLegLength, double botLegLength)
        {
            // Without a sheet count, both legs become Width / 2 + 6.
            if (_culvert.SheetCountExt == SheetCount.None)
            {
                topLegLength = _culvert.Width() / 2 + 6;
                botLegLength = _culvert.Width() / 2 + 6;
            }
            var retval = new devDept.Eyeshot.EntityList();
            double mainDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, main.Size / 100d);
            double mainDiameterAdder = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, main.AdderSize / 100d);
            double mainDiameterNest = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, main.NestSize / 100d);
            double transDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, trans.Size / 100d);

            // The bottom turn sits cover above the base level and the top turn cover below the top
            // surface, each moved half a bar inward.
            double[] pointY = new[] { _culvert.Height() - _culvert.TopSlabThickness - _culvert.ClearHeight * 12 - _culvert.BottomSlabThickness + _culvert.CoverExteriorBottomSlab + mainDiameter / 2,
                                     _culvert.Height() - _culvert.TopSlabThickness - _culvert.ClearHeight * 12 - _culvert.BottomSlabThickness + _culvert.CoverExteriorBottomSlab + mainDiameter / 2,
                                     _culvert.Height() - _culvert.CoverExteriorTopSlab - mainDiameter / 2,
                                     _culvert.Height() - _culvert.CoverExteriorTopSlab - mainDiameter / 2};
            // Path order: end of the bottom leg, bottom turn, top turn, end of the top leg. On the
            // left wall the legs point toward +Z.
            double[] pointZ = new[] { _culvert.CoverExteriorWalls + botLegLength + mainDiameter / 2,
                                      _culvert.CoverExteriorWalls + mainDiameter / 2,
                                      _culvert.CoverExteriorWalls + mainDiameter / 2,
                                      _culvert.CoverExteriorWalls + topLegLength + mainDiameter / 2 };
            retval.AddRange(CreateSheet(mainDiameter, main.Spacing, mainDiameterNest, main.NestSpacing, transDiameter, trans.Spacing, pointY, pointZ));
            retval.AddRange(CreateSheet(mainDiameterAdder, main.AdderSpacing, 0, 0, transDiameter, trans.Spacing, pointY, pointZ));

            // The right wall mirrors each Z about Width, so its legs point back toward the left.
            pointZ = new[] { _culvert.Width() - (_culvert.CoverExteriorWalls + botLegLength + mainDiameter / 2),
                                      _culvert.Width() -(_culvert.CoverExteriorWalls + mainDiameter / 2),
                                      _culvert.Width() -(_culvert.CoverExteriorWalls + mainDiameter / 2),
                                      _culvert.Width() - (_culvert.CoverExteriorWalls + topLegLength + mainDiameter / 2 )};
            retval.AddRange(CreateSheet(mainDiameter, main.Spacing, mainDiameterNest, main.NestSpacing, transDiameter, trans.Spacing, pointY, pointZ));
            retval.AddRange(CreateSheet(mainDiameterAdder, main.AdderSpacing, 0, 0, transDiameter, trans.Spacing, pointY, pointZ));

            return retval;
        }

        /// <summary>
        /// Straight outer-face sheets on each exterior wall, at wall cover plus half a bar from
        /// each side face. They run from CoverInterior above the base level to CoverInterior below
        /// the top.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> ExteriorMeshWallFlatSheets(CBarMark main, CBarMark trans)
        {
            var retval = new devDept.Eyeshot.EntityList();
            double mainDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, main.Size / 100d);
            double mainDiameterAdder = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, main.AdderSize / 100d);
            double mainDiameterNest = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, main.NestSize / 100d);
            double transDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, trans.Size / 100d);

            double[] pointY = new[] { _culvert.Height() - _culvert.TopSlabThickness - _culvert.ClearHeight * 12 - _culvert.BottomSlabThickness + _culvert.CoverInterior + mainDiameter / 2,
                                     _culvert.Height() - _culvert.CoverInterior - mainDiameter / 2 };
            double[] pointZ = new[] { _culvert.CoverExteriorWalls + mainDiameter / 2,
                                      _culvert.CoverExteriorWalls + mainDiameter / 2 };
            retval.AddRange(CreateSheet(mainDiameter, main.Spacing, mainDiameterNest, main.NestSpacing, transDiameter, trans.Spacing, pointY, pointZ));
            retval.AddRange(CreateSheet(mainDiameterAdder, main.AdderSpacing, 0, 0, transDiameter, trans.Spacing, pointY, pointZ));

            pointZ = new[] { _culvert.Width() - (_culvert.CoverExteriorWalls + mainDiameter / 2),
                                      _culvert.Width() -(_culvert.CoverExteriorWalls + mainDiameter / 2)};
            retval.AddRange(CreateSheet(mainDiameter, main.Spacing, mainDiameterNest, main.NestSpacing, transDiameter, trans.Spacing, pointY, pointZ));
            retval.AddRange(CreateSheet(mainDiameterAdder, main.AdderSpacing, 0, 0, transDiameter, trans.Spacing, pointY, pointZ));

            return retval;
        }

        /// <summary>
        /// Remove all Sheets and Bar Entites that are outside the culvert boundry.
        /// </summary>
        private devDept.Eyeshot.EntityList FilterReinforcement(devDept.Eyeshot.EntityList reinforcement, devDept.Eyeshot.EntityList concreteEntities)
        {
            // Each concrete piece is shrunk by the cover distances, and reinforcement is kept only
            // where it overlaps these shrunk pieces.
            var newCoverConnrete = RemoveCover(concreteEntities);
            var intersection = new devDept.Eyeshot.EntityList();
            // The foreach casts every entity to Solid, so any non-solid reinforcement entity
            // throws here.
            foreach (devDept.Eyeshot.Entities.Solid reinforcementBar in reinforcement)
            {
                foreach (devDept.Eyeshot.Entities.Solid concreteSolid in newCoverConnrete)
                {
                    // Every bar is intersected with every piece. A bar crossing the joint split
                    // yields a part in each piece, and a bar outside all pieces disappears from
                    // the result.
                    var diffResult = devDept.Eyeshot.Entities.Solid.Intersection(concreteSolid, reinforcementBar);
                    if (diffResult != null && diffResult.GetLength(0) > 0)
                    {
                        // The boolean results take the bar's layer back, so the cage and corner
                        // layers survive the clipping.
                        foreach (devDept.Eyeshot.Entities.Solid shape in diffResult)
                            shape.LayerName = reinforcementBar.LayerName;
                        intersection.AddRange(diffResult);
                    }
                }
            }
            return intersection;
        }

        /// <summary>
        /// One opening solid per box. The polygon from CreateBarrel is extruded the full length in
        /// X, then cloned and moved by clear span plus interior wall thickness for each following
        /// box. A NumberOfBoxes of 0 or less gives an empty list.
        /// </summary>
        private void GetBarrels(out devDept.Eyeshot.EntityList barrels)
        {
            barrels = new devDept.Eyeshot.EntityList();
            var baseRegion = CreateBarrel();

            var barrel = baseRegion.ExtrudeAsSolid(new devDept.Geometry.Vector3D(boxMax.X - boxMin.X, 0, 0), 0.001);

            for (int ii = 0; ii < _culvert.NumberOfBoxes; ii++)
            {
                barrels.Add(barrel);
                if (ii + 1 < _culvert.NumberOfBoxes)
                {
                    // Each box gets its own clone, so moving the next opening does not move the
                    // solid already added.
                    barrel = barrel.Clone() as devDept.Eyeshot.Entities.Solid;
                    barrel.Translate(0, 0, _culvert.ClearSpan * 12 + _culvert.InteriorWallThickness);
                }
            }

        }
        /// <summary>
        /// min is the origin and max is (TotalLength, Height, Width), which fixes X as length, Y as
        /// height and Z as width for the whole class.
        /// </summary>
        private void GetBoundingBox(out devDept.Geometry.Point3D min, out devDept.Geometry.Point3D max)
        {
            var boxWidth = _culvert.TotalLength();
            var boxDepth = _culvert.Width();
            var boxHeight = _culvert.Height();
            min = new devDept.Geometry.Point3D(0, 0, 0);
            max = new devDept.Geometry.Point3D(boxWidth, boxHeight, boxDepth);
        }

        /// <summary>
        /// X of the skewed front face at width position z. The face runs linearly across the width,
        /// and culvertOffset keeps it at X ≥ 0. Example: LeftEndSkewAngle 135 and width 100 give a
        /// skew of 100, so z = 50 returns 50. At 45 degrees the skew is -100 with offset 100, so z
        /// = 0 returns 100 and z = 100 returns 0.
        /// </summary>
        private double GetFrontX(double z)
        {
            var W = _culvert.Width();
            var skewLength = Math.Tan((_culvert.LeftEndSkewAngle - 90) / 180 * Math.PI) * W;
            var culvertOffset = Math.Max(-skewLength, 0);
            return culvertOffset + skewLength / W * z;
        }

        /// <summary>
        /// Inside-face cage built from separate bars. In order it adds the exterior wall inside
        /// faces, the top slab, the interior walls and the bottom slab, then longitudinal bars for
        /// the bottom slab, exterior walls, interior walls and top slab. This cage has no corner
        /// bars.
        /// </summary>
        private devDept.Eyeshot.EntityList GetInnerBarCage()
        {
            devDept.Eyeshot.EntityList reinforcement = new devDept.Eyeshot.EntityList();
            reinforcement.AddRange(CreateB1Bars());

            reinforcement.AddRange(CreateA100Bars());
            reinforcement.AddRange(CreateB3Bars());
            reinforcement.AddRange(CreateA200Bars());

            reinforcement.AddRange(CreateLongitudinalBars(BarLocationTypes.LongitudinalBottomSlabInsideFace));
            reinforcement.AddRange(CreateLongitudinalBars(BarLocationTypes.LongitudinalExtWallInsideFace));
            reinforcement.AddRange(CreateLongitudinalBars(BarLocationTypes.LongitudinalIntWall));
            reinforcement.AddRange(CreateLongitudinalBars(BarLocationTypes.LongitudinalTopSlabInsideFace));

            return reinforcement;
        }

        /// <summary>
        /// Chooses mesh sheets or bars by ReinforcementType, puts every entity on Inner Cage, then
        /// clips the result to the concrete.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> GetInnerCage(devDept.Eyeshot.EntityList concreteEntities)
        {
            devDept.Eyeshot.EntityList reinforcement;
            if (_culvert.ReinforcementType == ReinforcementTypes.Mesh)
                reinforcement = GetInnerMeshCage();
            else
                reinforcement = GetInnerBarCage();

            // Unlike the outer cage, this loop overwrites every layer.
            foreach (var entity in reinforcement)
                entity.LayerName = "Inner Cage";

            reinforcement = FilterReinforcement(reinforcement, concreteEntities);

            return reinforcement;
        }

        private devDept.Eyeshot.EntityList GetInnerMeshCage()
        {
            devDept.Eyeshot.EntityList reinforcement = new devDept.Eyeshot.EntityList();
            // Wall sheets first, then slab sheets. Either list may be empty, depending on the
            // inner lap and sheet count.
            reinforcement.AddRange(CreateInnerLRSheets());
            reinforcement.AddRange(CreateInnerTBSheets());
            return reinforcement;
        }

        /// <summary>
        /// Cover for each longitudinal mark. Any other mark gives 0, though
        /// GetLongitudinalBarLocations throws for those marks after reading it.
        /// </summary>
        private float GetLongitudinalBarCover(BarLocationTypes longitudinalBarMark)
        {
            switch (longitudinalBarMark)
            {
                case BarLocationTypes.LongitudinalExtWallInsideFace:
                case BarLocationTypes.LongitudinalIntWall:
                    return _culvert.CoverInterior;
                case BarLocationTypes.LongitudinalExtWallOutsideFace:
                    return _culvert.CoverExteriorWalls;
                case BarLocationTypes.LongitudinalTopSlabOutsideFace:
                    return _culvert.CoverExteriorTopSlab;
                case BarLocationTypes.LongitudinalBottomSlabOutsideFace:
                    return _culvert.CoverExteriorBottomSlab;
                case BarLocationTypes.LongitudinalTopSlabInsideFace:
                    return _culvert.CoverInteriorTop;
                case BarLocationTypes.LongitudinalBottomSlabInsideFace:
                    return _culvert.CoverInteriorBottom;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Builds the layout regions for one longitudinal mark. Each region has a front rail and a
        /// rear rail, inset 1 unit from the skewed faces, and LayoutBars places the bars between
        /// them. Wall regions span from the top of the bottom slab to the underside of the top
        /// slab. Slab regions span across the width at the cover elevation.
        /// </summary>
        private void GetLongitudinalBarLocations(BarLocationTypes longitudinalBarMark, out List<LayoutRegion> regions)
        {
            regions = new List<LayoutRegion>();
            CBarMark mark = _culvert.BarSchedule.GetBarMark(longitudinalBarMark);
            if (mark == null)
                return;
            double diameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mark.Size);
            float cover = GetLongitudinalBarCover(longitudinalBarMark);
            switch (longitudinalBarMark)
            {
                case BarLocationTypes.LongitudinalIntWall:
                    // Two regions per interior wall, one near each face. A single box gives no
                    // regions.
                    for (int i = 0; i < _culvert.NumberOfBoxes - 1; i++)
                    {
                        var zPos = _culvert.ExteriorWallThickness + (i + 1) * (_culvert.ClearSpan * 12 + _culvert.InteriorWallThickness) - _culvert.InteriorWallThickness + cover + diameter / 2;
                        regions.Add(new LayoutRegion()
                        {
                            startRail = new LayoutRail() { start = new devDept.Geometry.Point3D(GetFrontX(zPos) + 1, _culvert.BottomSlabThickness, zPos), end = new devDept.Geometry.Point3D(GetFrontX(zPos) + 1,  _culvert.Height() - _culvert.TopSlabThickness, zPos) },
                            endRail = new LayoutRail() { start = new devDept.Geometry.Point3D(GetRearX(zPos) - 1, _culvert.BottomSlabThickness, zPos), end = new devDept.Geometry.Point3D(GetRearX(zPos) - 1, _culvert.Height() - _culvert.TopSlabThickness, zPos) },
                        });

                        zPos = _culvert.ExteriorWallThickness + (i + 1) * (_culvert.ClearSpan * 12 + _culvert.InteriorWallThickness) - cover - diameter / 2;
                        regions.Add(new LayoutRegion()
                        {
                            startRail = new LayoutRail() { start = new devDept.Geometry.Point3D(GetFrontX(zPos) + 1, _culvert.BottomSlabThickness, zPos), end = new devDept.Geometry.Point3D(GetFrontX(zPos) + 1, _culvert.Height() - _culvert.TopSlabThickness, zPos) },
                            endRail = new LayoutRail() { start = new devDept.Geometry.Point3D(GetRearX(zPos) - 1, _culvert.BottomSlabThickness, zPos), end = new devDept.Geometry.Point3D(GetRearX(zPos) - 1, _culvert.Height() - _culvert.TopSlabThickness, zPos) },
                        });
                    }
                    break;
                case BarLocationTypes.LongitudinalExtWallInsideFace:
                    // Left exterior wall, inside face less cover and half a bar. zPos2 below
                    // mirrors it about the right wall's inner face.
                    var zPos1 = _culvert.ExteriorWallThickness - cover - diameter / 2;
                    regions.Add(new LayoutRegion()
                    {
                        startRail = new LayoutRail() { start = new devDept.Geometry.Point3D(GetFrontX(zPos1) + 1, _culvert.BottomSlabThickness, zPos1), end = new devDept.Geometry.Point3D(GetFrontX(zPos1) + 1, _culvert.Height() - _culvert.TopSlabThickness, zPos1) },
                        endRail = new LayoutRail() { start = new devDept.Geometry.Point3D(GetRearX(zPos1) - 1, _culvert.BottomSlabThickness, zPos1), end = new devDept.Geometry.Point3D(GetRearX(zPos1) - 1, _culvert.Height() - _culvert.TopSlabThickness, zPos1) },
                    });

                    var zPos2 = _culvert.Width() - _culvert.ExteriorWallThickness + cover + diameter / 2;
                    regions.Add(new LayoutRegion()
                    {
                        startRail = new LayoutRail() { start = new devDept.Geometry.Point3D(GetFrontX(zPos2) + 1, _culvert.BottomSlabThickness, zPos2), end = new devDept.Geometry.Point3D(GetFrontX(zPos2) + 1, _culvert.Height() - _culvert.TopSlabThickness, zPos2) },
                        endRail = new LayoutRail() { start = new devDept.Geometry.Point3D(GetRearX(zPos2) - 1, _culvert.BottomSlabThickness, zPos2), end = new devDept.Geometry.Point3D(GetRearX(zPos2) - 1, _culvert.Height() - _culvert.TopSlabThickness, zPos2) },
                    });
                    break;
                // The rails run across Z from the left wall's inner face to the right wall's inner
                // face, at the top slab underside plus cover and half a bar.
                case BarLocationTypes.LongitudinalTopSlabInsideFace:
                    regions.Add(new LayoutRegion()
                    {
                        startRail = new LayoutRail() { start = new devDept.Geometry.Point3D(GetFrontX(_culvert.ExteriorWallThickness) + 1, _culvert.Height() - _culvert.TopSlabThickness + cover + diameter / 2, _culvert.ExteriorWallThickness), end = new devDept.Geometry.Point3D(GetFrontX(_culvert.Width() - _culvert.ExteriorWallThickness) + 1, _culvert.Height() - _culvert.TopSlabThickness + cover + diameter / 2, _culvert.Width() - _culvert.ExteriorWallThickness) },
                        endRail = new LayoutRail() { start = new devDept.Geometry.Point3D(GetRearX(_culvert.ExteriorWallThickness) - 1, _culvert.Height() - _culvert.TopSlabThickness + cover + diameter / 2, _culvert.ExteriorWallThickness), end = new devDept.Geometry.Point3D(GetRearX(_culvert.Width() - _culvert.ExteriorWallThickness) - 1, _culvert.Height() - _culvert.TopSlabThickness + cover + diameter / 2, _culvert.Width() - _culvert.ExteriorWallThickness) },
                    });
                    break;
                // Same span as the top slab, at the top of the bottom slab less cover and half a
                // bar.
                case BarLocationTypes.LongitudinalBottomSlabInsideFace:
                    regions.Add(new LayoutRegion()
                    {
                        startRail = new LayoutRail() { start = new devDept.Geometry.Point3D(GetFrontX(_culvert.ExteriorWallThickness) + 1, _culvert.BottomSlabThickness - cover - diameter / 2, _culvert.ExteriorWallThickness), end = new devDept.Geometry.Point3D(GetFrontX(_culvert.Width() - _culvert.ExteriorWallThickness) + 1, _culvert.BottomSlabThickness - cover - diameter / 2, _culvert.Width() - _culvert.ExteriorWallThickness) },
                        endRail = new LayoutRail() { start = new devDept.Geometry.Point3D(GetRearX(_culvert.ExteriorWallThickness) - 1, _culvert.BottomSlabThickness - cover - diameter / 2, _culvert.ExteriorWallThickness), end = new devDept.Geometry.Point3D(GetRearX(_culvert.Width() - _culvert.ExteriorWallThickness) - 1, _culvert.BottomSlabThickness - cover - diameter / 2, _culvert.Width() - _culvert.ExteriorWallThickness) },
                    });
                    break;
                // The rails run across Z from cover to Width - cover, at cover plus half a bar
                // below the top.
                case BarLocationTypes.LongitudinalTopSlabOutsideFace:
                    regions.Add(new LayoutRegion()
                    {
                        startRail = new LayoutRail() { start = new devDept.Geometry.Point3D(GetFrontX(cover) + 1, _culvert.Height() - cover - diameter / 2, cover), end = new devDept.Geometry.Point3D(GetFrontX(_culvert.Width() - cover) + 1, _culvert.Height() - cover - diameter / 2, _culvert.Width() - cover) },
                        endRail = new LayoutRail() { start = new devDept.Geometry.Point3D(GetRearX(cover) - 1, _culvert.Height() - cover - diameter / 2, cover), end = new devDept.Geometry.Point3D(GetRearX(_culvert.Width() - cover) - 1, _culvert.Height() - cover - diameter / 2, _culvert.Width() - cover) },
                    });
                    break;
                // One region per outer wall face, cover plus half a bar in from each side. Each
                // runs from cover above the base to cover below the top.
                case BarLocationTypes.LongitudinalExtWallOutsideFace:
                    regions.Add(new LayoutRegion()
                    {
                        startRail = new LayoutRail() { start = new devDept.Geometry.Point3D(GetFrontX(cover + diameter / 2) + 1, cover, cover + diameter / 2), end = new devDept.Geometry.Point3D(GetFrontX(cover + diameter / 2) + 1, _culvert.Height() - cover, cover + diameter / 2) },
                        endRail = new LayoutRail() { start = new devDept.Geometry.Point3D(GetRearX(cover + diameter / 2) - 1, cover, cover + diameter / 2), end = new devDept.Geometry.Point3D(GetRearX(cover + diameter / 2) - 1, _culvert.Height() - cover, cover + diameter / 2) },
                    });
                    regions.Add(new LayoutRegion()
                    {
                        startRail = new LayoutRail() { start = new devDept.Geometry.Point3D(GetFrontX(_culvert.Width() - cover - diameter / 2) + 1, cover, _culvert.Width() - cover - diameter / 2), end = new devDept.Geometry.Point3D(GetFrontX(_culvert.Width() - cover - diameter / 2) + 1, _culvert.Height() - cover, _culvert.Width() - cover - diameter / 2) },
                        endRail = new LayoutRail() { start = new devDept.Geometry.Point3D(GetRearX(_culvert.Width() - cover - diameter / 2) - 1, cover, _culvert.Width() - cover - diameter / 2), end = new devDept.Geometry.Point3D(GetRearX(_culvert.Width() - cover - diameter / 2) - 1 , _culvert.Height() - cover, _culvert.Width() - cover - diameter / 2) },
                    });
                    break;
                case BarLocationTypes.LongitudinalBottomSlabOutsideFace:
                    regions.Add(new LayoutRegion()
                    {
                        startRail = new LayoutRail() { start = new devDept.Geometry.Point3D(GetFrontX(cover) + 1, cover + diameter / 2, cover), end = new devDept.Geometry.Point3D(GetFrontX(_culvert.Width() - cover) + 1, cover + diameter / 2, _culvert.Width() - cover) },
                        endRail = new LayoutRail() { start = new devDept.Geometry.Point3D(GetRearX(cover) - 1, cover + diameter / 2, cover), end = new devDept.Geometry.Point3D(GetRearX(_culvert.Width() - cover) - 1, cover + diameter / 2, _culvert.Width() - cover) },
                    });
                    break;
                default:
                    // Nothing catches this, so an unsupported mark ends CreateLongitudinalBars and
                    // the GetReinforcement call that led to it.
                    throw new Exception($"{longitudinalBarMark} is not a valid mark for CreateLongitudinalBars");
            }
        }

        /// <summary>
        /// Outside-face cage built from separate bars: exterior wall outside faces, top and bottom
        /// slab outside faces, and the corner sets allowed by the flags, then longitudinal bars for
        /// the bottom slab, exterior walls and top slab.
        /// </summary>
        private devDept.Eyeshot.EntityList GetOuterBarCage()
        {
            devDept.Eyeshot.EntityList reinforcement = new devDept.Eyeshot.EntityList();
            reinforcement.AddRange(CreateB2Bars());
            reinforcement.AddRange(CreateA300Bars());
            reinforcement.AddRange(CreateA400Bars());
            if (drawTopCorners)
                reinforcement.AddRange(CreateA1Bars());
            if (drawBottomCorners)
                reinforcement.AddRange(CreateA2Bars());

            reinforcement.AddRange(CreateLongitudinalBars(BarLocationTypes.LongitudinalBottomSlabOutsideFace));
            reinforcement.AddRange(CreateLongitudinalBars(BarLocationTypes.LongitudinalExtWallOutsideFace));
            reinforcement.AddRange(CreateLongitudinalBars(BarLocationTypes.LongitudinalTopSlabOutsideFace));

            return reinforcement;
        }

        /// <summary>
        /// Only entities still on Default move to Outer Cage, so the Corners layer set by the
        /// corner-bar builders is kept.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> GetOuterCage(devDept.Eyeshot.EntityList concreteEntities)
        {
            devDept.Eyeshot.EntityList reinforcement;
            if (_culvert.ReinforcementType == ReinforcementTypes.Mesh)
                reinforcement = GetOuterMeshCage();
            else
                reinforcement = GetOuterBarCage();

            foreach (var entity in reinforcement)
                if (entity.LayerName == "Default")
                    entity.LayerName = "Outer Cage";

            reinforcement = FilterReinforcement(reinforcement, concreteEntities);

            return reinforcement;
        }

        private devDept.Eyeshot.EntityList GetOuterMeshCage()
        {
            devDept.Eyeshot.EntityList reinforcement = new devDept.Eyeshot.EntityList();
            // Wall sheets first, then slab sheets. The outer lap and sheet count decide which
            // shapes appear.
            reinforcement.AddRange(CreateOuterLRSheets());
            reinforcement.AddRange(CreateOuterTBSheets());
            return reinforcement;
        }

        /// <summary>
        /// X of the skewed rear face at width position z, measured back from boxMax.X. Example:
        /// RightEndSkewAngle 135 and width 100 give a skew of 100, so z = 0 lands at boxMax.X - 100
        /// and z = 100 at boxMax.X, matching the rear wedge from GetSkewControlPoints.
        /// </summary>
        private double GetRearX(double z)
        {
            var W = _culvert.Width();
            var skewLength = Math.Tan((_culvert.RightEndSkewAngle - 90) / 180 * Math.PI) * W;
            var culvertOffset = Math.Max(skewLength, 0);
            return boxMax.X - (culvertOffset - skewLength / W * z);
        }

        /// <summary>
        /// Three corners of a wedge in the XZ plane. Two corners lie on the box end and one is
        /// moved along X by dx. Which side of the width holds the moved corner depends on the end
        /// and on whether the angle is above or below 90. For angles below 90, dx is negative, so
        /// the signs used still move that corner into the box.
        /// </summary>
        private void GetSkewControlPoints(bool frontSide, double angle, double dx, out double[] x, out double[] z)
        {
            x = new double[3];
            z = new double[3];
            if (frontSide)
            {
                // Front end, angle above 90: the moved corner is at Z max, so the cut face runs
                // from (0, 0) to (dx, Width), as GetFrontX assumes.
                if (angle > 90)
                {
                    x[0] = x[1] = boxMin.X;
                    x[2] = x[0] + dx;
                    z[0] = boxMin.Z;
                    z[1] = z[2] = boxMax.Z;
                }
                else
                {
                    // Front end, angle below 90: the moved corner is at Z = 0, at X = -dx, which
                    // is positive.
                    x[0] = x[2] = boxMin.X;
                    x[1] = x[0] - dx;
                    z[0] = z[1] = boxMin.Z;
                    z[2] = boxMax.Z;
                }
            }
            else
            {
                if (angle > 90)
                {
                    // Rear end, angle above 90: the moved corner is at Z = 0, dx short of
                    // boxMax.X.
                    x[0] = x[2] = boxMax.X;
                    x[1] = x[0] - dx;
                    z[0] = z[1] = boxMin.Z;
                    z[2] = boxMax.Z;

                }
                else
                {
                    // Rear end, angle below 90: the moved corner is at Z max, and adding the
                    // negative dx moves it back from boxMax.X.
                    x[0] = x[1] = boxMax.X;
                    x[2] = x[0] + dx;
                    z[0] = boxMin.Z;
                    z[1] = z[2] = boxMax.Z;
                }
            }
        }

        private void GetSkews(out devDept.Eyeshot.Entities.Solid frontSkew, out devDept.Eyeshot.Entities.Solid rearSkew)
        {
            frontSkew = CreateSkew(true);
            rearSkew = CreateSkew(false);
        }

        /// <summary>
        /// Inner-face C sheets for the slabs, one per box in the top slab and one per box in the
        /// bottom slab. Each main bar runs across its box just inside the slab face and turns into
        /// the walls at each side for the leg length.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> InteriorMeshSlabCSheets(CBarMark mainTop, CBarMark transTop, CBarMark mainBot, CBarMark transBot, double toplegLength, double botlegLength)
        {
            // Without a sheet count, both legs become Height / 2, with no extra 6 as used for the
            // outer sheets.
            if (_culvert.SheetCountInt == SheetCount.None)
            {
                toplegLength = _culvert.Height() / 2;
                botlegLength = _culvert.Height() / 2;
            }
            var retval = new devDept.Eyeshot.EntityList();
            double topMainDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainTop.Size / 100d);
            double topMainDiameterAdder = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainTop.Size / 100d);
            double topMainDiameterNest = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainTop.NestSize / 100d);
            double topTransDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, transTop.Size / 100d);

            // Top path: leg end below the soffit, up to the underside of the top slab plus
            // CoverInteriorTop and half a bar, across, and back down.
            double[] topPointY = new[] { _culvert.Height() - _culvert.TopSlabThickness - toplegLength,
                                         _culvert.Height() - _culvert.TopSlabThickness + _culvert.CoverInteriorTop + topMainDiameter / 2,
                                         _culvert.Height() - _culvert.TopSlabThickness + _culvert.CoverInteriorTop + topMainDiameter / 2,
                                         _culvert.Height() - _culvert.TopSlabThickness - toplegLength};
            for (int ii = 0; ii < _culvert.NumberOfBoxes; ii++)
            {
                // Z offset of box ii: ii times (clear span + interior wall). Example: span 120 and
                // interior wall 6 give 0, 126 and 252.
                var transOffset = ii * (_culvert.ClearSpan * 12 + _culvert.InteriorWallThickness);
                // For every ii both branches of each conditional are equal, so all boxes share one
                // set of Z ends shifted by transOffset. These are the left wall's inner face less
                // CoverInterior plus half a bar, and the right side of the opening plus
                // CoverInterior and half a bar.
                double[] topPointZ = new[]{ transOffset + _culvert.ExteriorWallThickness - _culvert.CoverInterior + topMainDiameter / 2,
                                ii == 0? transOffset + _culvert.ExteriorWallThickness - _culvert.CoverInterior + topMainDiameter / 2: transOffset + _culvert.ExteriorWallThickness - _culvert.CoverInterior + topMainDiameter / 2,
                                ii == _culvert.NumberOfBoxes - 1? transOffset + _culvert.ExteriorWallThickness + _culvert.ClearSpan * 12 + _culvert.CoverInterior + topMainDiameter / 2: transOffset + _culvert.ExteriorWallThickness + _culvert.ClearSpan * 12 + _culvert.CoverInterior + topMainDiameter / 2,
                                ii == _culvert.NumberOfBoxes - 1?  transOffset + _culvert.ExteriorWallThickness + _culvert.ClearSpan * 12 + _culvert.CoverInterior + topMainDiameter / 2: transOffset + _culvert.ExteriorWallThickness + _culvert.ClearSpan * 12 + _culvert.CoverInterior + topMainDiameter / 2};
                retval.AddRange(CreateSheet(topMainDiameter, mainTop.Spacing, topMainDiameterNest, mainTop.NestSpacing, topTransDiameter, transTop.Spacing, topPointY, topPointZ));
                retval.AddRange(CreateSheet(topMainDiameterAdder, mainTop.AdderSpacing, 0, 0, topTransDiameter, transTop.Spacing, topPointY, topPointZ));
            }

            if (mainBot != null)
            {

                double bottomMainDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainBot.Size / 100d);
                double bottomMainDiameterAdder = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainBot.Size / 100d);
                double bottomMainDiameterNest = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainBot.NestSize / 100d);
                double bottomTransDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, transBot.Size / 100d);

                // The base level is the top of the bottom slab (Height minus clear height and top
                // slab). The path starts leg length above it, drops to CoverInterior plus half a
                // bar below it, crosses, and rises again.
                double[] bottomPointY = new[] { _culvert.Height() - _culvert.ClearHeight * 12 - _culvert.TopSlabThickness + botlegLength,
                                                _culvert.Height() - _culvert.ClearHeight * 12 - _culvert.TopSlabThickness - _culvert.CoverInterior - bottomMainDiameter / 2,
                                                _culvert.Height() - _culvert.ClearHeight * 12 - _culvert.TopSlabThickness - _culvert.CoverInterior - bottomMainDiameter / 2,
                                                _culvert.Height() - _culvert.ClearHeight * 12 - _culvert.TopSlabThickness + botlegLength};

                for (int ii = 0; ii < _culvert.NumberOfBoxes; ii++)
                {
                    var transOffset = ii * (_culvert.ClearSpan * 12 + _culvert.InteriorWallThickness);
                    double[] bottomPointZ = new[]{ transOffset + _culvert.ExteriorWallThickness - _culvert.CoverInterior + bottomMainDiameter / 2,
                                ii == 0? transOffset + _culvert.ExteriorWallThickness - _culvert.CoverInterior + bottomMainDiameter / 2 : transOffset + _culvert.ExteriorWallThickness - _culvert.CoverInterior + bottomMainDiameter / 2,
                                ii == _culvert.NumberOfBoxes - 1? transOffset + _culvert.ExteriorWallThickness + _culvert.ClearSpan * 12 + _culvert.CoverInterior + bottomMainDiameter / 2 : transOffset + _culvert.ExteriorWallThickness + _culvert.ClearSpan * 12 + _culvert.CoverInterior + bottomMainDiameter / 2,
                                ii == _culvert.NumberOfBoxes - 1?  transOffset + _culvert.ExteriorWallThickness + _culvert.ClearSpan * 12 + _culvert.CoverInterior + bottomMainDiameter / 2 : transOffset + _culvert.ExteriorWallThickness + _culvert.ClearSpan * 12 + _culvert.CoverInterior + bottomMainDiameter / 2};
                    retval.AddRange(CreateSheet(bottomMainDiameter, mainBot.Spacing, bottomMainDiameterNest, mainBot.NestSpacing, bottomTransDiameter, transBot.Spacing, bottomPointY, bottomPointZ));
                    retval.AddRange(CreateSheet(bottomMainDiameterAdder, mainBot.AdderSpacing, 0, 0, bottomTransDiameter, transBot.Spacing, bottomPointY, bottomPointZ));
                }
            }
            return retval;
        }
        /// <summary>
        /// Straight inner-face sheets for the slabs, one per box, with the same Z ends as the C
        /// sheets and no legs.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> InteriorMeshSlabFlatSheets(CBarMark mainTop, CBarMark transTop, CBarMark mainBot, CBarMark transBot)
        {
            var retval = new devDept.Eyeshot.EntityList();
            double topMainDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainTop.Size / 100d);
            double topMainDiameterAdder = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainTop.Size / 100d);
            double topMainDiameterNest = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainTop.NestSize / 100d);
            double topTransDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, transTop.Size / 100d);

            double[] topPointY = new[] { _culvert.Height() - _culvert.TopSlabThickness + _culvert.CoverInteriorTop + topMainDiameter / 2,
                                         _culvert.Height() - _culvert.TopSlabThickness + _culvert.CoverInteriorTop + topMainDiameter / 2 };
            for (int ii = 0; ii < _culvert.NumberOfBoxes; ii++)
            {
                var transOffset = ii * (_culvert.ClearSpan * 12 + _culvert.InteriorWallThickness);
                double[] topPointZ = new[]{ transOffset + _culvert.ExteriorWallThickness - _culvert.CoverInterior + topMainDiameter / 2,
                                            transOffset + _culvert.ExteriorWallThickness + _culvert.ClearSpan * 12 + _culvert.CoverInterior + topMainDiameter / 2  };
                retval.AddRange(CreateSheet(topMainDiameter, mainTop.Spacing, topMainDiameterNest, mainTop.NestSpacing, topTransDiameter, transTop.Spacing, topPointY, topPointZ));
                retval.AddRange(CreateSheet(topMainDiameterAdder, mainTop.AdderSpacing, 0, 0, topTransDiameter, transTop.Spacing, topPointY, topPointZ));
            }

            if (mainBot != null)
            {

                double bottomMainDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainBot.Size / 100d);
                double bottomMainDiameterAdder = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainBot.Size / 100d);
                double bottomMainDiameterNest = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainBot.NestSize / 100d);
                double bottomTransDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, transBot.Size / 100d);

                double[] bottomPointY = new[] { _culvert.Height() - _culvert.ClearHeight * 12 - _culvert.TopSlabThickness - _culvert.CoverInterior - bottomMainDiameter / 2,
                                                _culvert.Height() - _culvert.ClearHeight * 12 - _culvert.TopSlabThickness - _culvert.CoverInterior - bottomMainDiameter / 2};

                for (int ii = 0; ii < _culvert.NumberOfBoxes; ii++)
                {
                    var transOffset = ii * (_culvert.ClearSpan * 12 + _culvert.InteriorWallThickness);
                    double[] bottomPointZ = new[]{ transOffset + _culvert.ExteriorWallThickness - _culvert.CoverInterior + bottomMainDiameter / 2,
                                                    transOffset + _culvert.ExteriorWallThickness + _culvert.ClearSpan * 12 + _culvert.CoverInterior + bottomMainDiameter / 2};
                    retval.AddRange(CreateSheet(bottomMainDiameter, mainBot.Spacing, bottomMainDiameterNest, mainBot.NestSpacing, bottomTransDiameter, transBot.Spacing, bottomPointY, bottomPointZ));
                    retval.AddRange(CreateSheet(bottomMainDiameterAdder, mainBot.AdderSpacing, 0, 0, bottomTransDiameter, transBot.Spacing, bottomPointY, bottomPointZ));
                }
            }

            return retval;
        }
        /// <summary>
        /// Inner-face C sheets on both exterior walls and, for more than one box, on both faces of
        /// every interior wall. Each main bar stands on the wall and turns into the bottom and top
        /// slabs for the leg lengths.
        /// </summary>
        private devDept.Eyeshot.EntityList InteriorMeshWallCSheets(CBarMark main, CBarMark trans, CBarMark mainInt, CBarMark transInt, double legLengthTop, double legLengthBot)
        {
            // Without a sheet count, both legs become Width / 2.
            if (_culvert.SheetCountInt == SheetCount.None)
            {
                legLengthTop = _culvert.Width() / 2;
                legLengthBot = _culvert.Width() / 2;
            }
            var retval = new devDept.Eyeshot.EntityList();
            double mainDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, main.Size / 100d);
            double mainDiameterAdder = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, main.AdderSize / 100d);
            double mainDiameterNest = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, main.NestSize / 100d);
            double transDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, trans.Size / 100d);

            // The bottom turn sits CoverInterior plus half a bar below the floor of the opening,
            // and the top turn CoverInteriorTop plus half a bar above the soffit, so both turns
            // lie inside the slabs.
            double[] pointY = new[] { _culvert.Height() - _culvert.TopSlabThickness - _culvert.ClearHeight * 12 - _culvert.CoverInterior - mainDiameter / 2,
                                     _culvert.Height() - _culvert.TopSlabThickness - _culvert.ClearHeight * 12 - _culvert.CoverInterior - mainDiameter / 2,
                                     _culvert.Height() - _culvert.TopSlabThickness + _culvert.CoverInteriorTop + mainDiameter / 2,
                                     _culvert.Height() - _culvert.TopSlabThickness + _culvert.CoverInteriorTop + mainDiameter / 2};
            // Left wall: the vertical part sits at the wall's inner face less cover and half a
            // bar, and the legs reach ExteriorWallThickness plus the leg length into the box.
            double[] pointZ = new[] { _culvert.ExteriorWallThickness + legLengthBot,
                                      _culvert.ExteriorWallThickness - _culvert.CoverInterior - mainDiameter / 2,
                                      _culvert.ExteriorWallThickness - _culvert.CoverInterior - mainDiameter / 2,
                                      _culvert.ExteriorWallThickness + legLengthTop };
            retval.AddRange(CreateSheet(mainDiameter, main.Spacing, mainDiameterNest, main.NestSpacing, transDiameter, trans.Spacing, pointY, pointZ));
            retval.AddRange(CreateSheet(mainDiameterAdder, main.AdderSpacing, 0, 0, transDiameter, trans.Spacing, pointY, pointZ));

            // Right wall: the same sheet mirrored about the right wall's inner face, with the legs
            // pointing toward the left.
            pointZ = new[] { _culvert.Width() - _culvert.ExteriorWallThickness - legLengthBot,
                                      _culvert.Width() - _culvert.ExteriorWallThickness + _culvert.CoverInterior + mainDiameter / 2,
                                      _culvert.Width() - _culvert.ExteriorWallThickness + _culvert.CoverInterior + mainDiameter / 2,
                                      _culvert.Width() - _culvert.ExteriorWallThickness - legLengthTop};
            retval.AddRange(CreateSheet(mainDiameter, main.Spacing, mainDiameterNest, main.NestSpacing, transDiameter, trans.Spacing, pointY, pointZ));
            retval.AddRange(CreateSheet(mainDiameterAdder, main.AdderSpacing, 0, 0, transDiameter, trans.Spacing, pointY, pointZ));

            // Interior wall sheets use mainInt and transInt, which are read only when there is
            // more than one box.
            if (_culvert.NumberOfBoxes > 1)
            {
                mainDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainInt.Size / 100d);
                mainDiameterAdder = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainInt.AdderSize / 100d);
                mainDiameterNest = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainInt.NestSize / 100d);
                transDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, transInt.Size / 100d);


                for (int ii = 0; ii < _culvert.NumberOfBoxes - 1; ii++)
                {
                    // Centre of interior wall ii. Example: exterior wall 8, span 120 and interior
                    // wall 6 give 131 for the first wall, with faces at 128 and 134.
                    var transOffset = _culvert.ExteriorWallThickness + (ii + 1) * (_culvert.ClearSpan * 12 + _culvert.InteriorWallThickness) - _culvert.InteriorWallThickness / 2;
                    // Sheet on the wall's left face: the vertical part sits cover and half a bar
                    // inside the face, and the legs turn back into box ii.
                    pointZ = new[] { transOffset - _culvert.InteriorWallThickness / 2 - legLengthBot - mainDiameter / 2,
                                      transOffset - _culvert.InteriorWallThickness / 2 + _culvert.CoverInterior + mainDiameter / 2,
                                      transOffset - _culvert.InteriorWallThickness / 2 + _culvert.CoverInterior + mainDiameter / 2,
                                      transOffset - _culvert.InteriorWallThickness / 2 - legLengthTop - mainDiameter / 2 };
                    retval.AddRange(CreateSheet(mainDiameter, mainInt.Spacing, mainDiameterNest, mainInt.NestSpacing, transDiameter, transInt.Spacing, pointY, pointZ));
                    retval.AddRange(CreateSheet(mainDiameterAdder, mainInt.AdderSpacing, 0, 0, transDiameter, transInt.Spacing, pointY, pointZ));

                    // Sheet on the wall's right face, mirrored, with the legs turning into box ii
                    // + 1.
                    pointZ = new[] { transOffset + _culvert.InteriorWallThickness / 2 + legLengthBot + mainDiameter / 2,
                                      transOffset + _culvert.InteriorWallThickness / 2 -  _culvert.CoverInterior - mainDiameter / 2,
                                      transOffset + _culvert.InteriorWallThickness / 2 - _culvert.CoverInterior  - mainDiameter / 2,
                                      transOffset + _culvert.InteriorWallThickness / 2 + legLengthTop + mainDiameter / 2 };
                    retval.AddRange(CreateSheet(mainDiameter, mainInt.Spacing, mainDiameterNest, mainInt.NestSpacing, transDiameter, transInt.Spacing, pointY, pointZ));
                    retval.AddRange(CreateSheet(mainDiameterAdder, mainInt.AdderSpacing, 0, 0, transDiameter, transInt.Spacing, pointY, pointZ));

                }
            }

            return retval;
        }

        /// <summary>
        /// Straight inner-face sheets on the walls, at the same Z as the C sheets' vertical parts.
        /// They run from half a bottom slab thickness below the floor of the opening to half a top
        /// slab thickness below the top.
        /// </summary>
        private System.Collections.Generic.IEnumerable<devDept.Eyeshot.Entities.Entity> InteriorMeshWallFlatSheets(CBarMark main, CBarMark trans, CBarMark mainInt, CBarMark transInt)
        {
            var retval = new devDept.Eyeshot.EntityList();
            double mainDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, main.Size / 100d);
            double mainDiameterAdder = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, main.AdderSize / 100d);
            double mainDiameterNest = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, main.NestSize / 100d);
            double transDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, trans.Size / 100d);

            double[] pointY = new[] { _culvert.Height() - _culvert.TopSlabThickness - _culvert.ClearHeight * 12 - _culvert.BottomSlabThickness / 2,
                                     _culvert.Height() - _culvert.TopSlabThickness / 2 };
            double[] pointZ = new[] { _culvert.ExteriorWallThickness - _culvert.CoverInterior - mainDiameter / 2,
                                      _culvert.ExteriorWallThickness - _culvert.CoverInterior - mainDiameter / 2  };
            retval.AddRange(CreateSheet(mainDiameter, main.Spacing, mainDiameterNest, main.NestSpacing, transDiameter, trans.Spacing, pointY, pointZ));
            retval.AddRange(CreateSheet(mainDiameterAdder, main.AdderSpacing, 0, 0, transDiameter, trans.Spacing, pointY, pointZ));

            pointZ = new[] { _culvert.Width() - _culvert.ExteriorWallThickness + _culvert.CoverInterior + mainDiameter / 2,
                                      _culvert.Width() - _culvert.ExteriorWallThickness + _culvert.CoverInterior + mainDiameter / 2};
            retval.AddRange(CreateSheet(mainDiameter, main.Spacing, mainDiameterNest, main.NestSpacing, transDiameter, trans.Spacing, pointY, pointZ));
            retval.AddRange(CreateSheet(mainDiameterAdder, main.AdderSpacing, 0, 0, transDiameter, trans.Spacing, pointY, pointZ));

            if (_culvert.NumberOfBoxes > 1)
            {
                mainDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainInt.Size / 100d);
                mainDiameterAdder = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainInt.AdderSize / 100d);
                mainDiameterNest = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, mainInt.NestSize / 100d);
                transDiameter = AbstractReinforcement.Diameter((Types)_culvert.ReinforcementType, (Specification)spec, transInt.Size / 100d);

                for (int ii = 0; ii < _culvert.NumberOfBoxes - 1; ii++)
                {
                    var transOffset = _culvert.ExteriorWallThickness + (ii + 1) * (_culvert.ClearSpan * 12 + _culvert.InteriorWallThickness) - _culvert.InteriorWallThickness / 2;

                    pointZ = new[] { transOffset - _culvert.InteriorWallThickness / 2 + _culvert.CoverInterior + mainDiameter / 2,
                                      transOffset - _culvert.InteriorWallThickness / 2 + _culvert.CoverInterior + mainDiameter / 2 };
                    retval.AddRange(CreateSheet(mainDiameter, mainInt.Spacing, mainDiameterNest, mainInt.NestSpacing, transDiameter, transInt.Spacing, pointY, pointZ));
                    retval.AddRange(CreateSheet(mainDiameterAdder, mainInt.AdderSpacing, 0, 0, transDiameter, transInt.Spacing, pointY, pointZ));

                    pointZ = new[] { transOffset + _culvert.InteriorWallThickness / 2 - _culvert.CoverInterior - mainDiameter / 2,
                                      transOffset + _culvert.InteriorWallThickness / 2 - _culvert.CoverInterior  - mainDiameter / 2 };
                    retval.AddRange(CreateSheet(mainDiameter, mainInt.Spacing, mainDiameterNest, mainInt.NestSpacing, transDiameter, transInt.Spacing, pointY, pointZ));
                    retval.AddRange(CreateSheet(mainDiameterAdder, mainInt.AdderSpacing, 0, 0, transDiameter, transInt.Spacing, pointY, pointZ));
                }
            }
            return retval;
        }

        /// <summary>
        /// Shrinks each concrete piece to its intersection with a box inset from that piece's own
        /// bounding box. The inset is 1 unit at each end in X, the outside top and bottom slab
        /// covers in Y, and the wall cover on both sides in Z. Because each piece uses its own
        /// bounds, pieces from the joint split are also inset at the joint faces.
        /// </summary>
        private devDept.Eyeshot.EntityList RemoveCover(devDept.Eyeshot.EntityList concreteEntities)
        {
            devDept.Eyeshot.EntityList retval = new devDept.Eyeshot.EntityList();
            foreach (devDept.Eyeshot.Entities.Entity shape in concreteEntities)
            {
                try
                {
                    // The box extents are the piece's extents less the insets on both sides of
                    // each axis.
                    devDept.Eyeshot.Entities.Solid interiorCylindar = devDept.Eyeshot.Entities.Solid.CreateBox(shape.BoxMax.X - shape.BoxMin.X - 2,
                        shape.BoxMax.Y - shape.BoxMin.Y - _culvert.CoverExteriorTopSlab - _culvert.CoverExteriorBottomSlab,
                                                                                                                        shape.BoxMax.Z - shape.BoxMin.Z - _culvert.CoverExteriorWalls * 2);
                    // Moves the box so that its near corner sits the near insets inside the
                    // piece's minimum corner.
                    interiorCylindar.Translate(new devDept.Geometry.Vector3D(shape.BoxMin.X + 1, shape.BoxMin.Y + _culvert.CoverExteriorBottomSlab, shape.BoxMin.Z + _culvert.CoverExteriorWalls));
                    // A piece whose boolean throws is skipped by the empty catch and contributes
                    // no region for reinforcement.
                    retval.AddRange(devDept.Eyeshot.Entities.Solid.Intersection(shape as devDept.Eyeshot.Entities.Solid, interiorCylindar));
                }
                catch { }
            }

            return retval;
        }
    }
}

using static SolmeVan.GlobalVariables.Reinforcement;

namespace SolmeVan.Reinforcement
{
    /// <summary>
    /// Lays out the welded wire sheets of a mesh culvert as zones in gv.Steel.SheetList: for each
    /// main wire of the inside and outside sheets its cross wire, then its adder and nested wires.
    /// </summary>
    public static class Mesh
    {
        /// <summary>
        /// Main wire, cross wire, sheet and location of each zone.
        /// </summary>
        private static readonly (BarList wire, BarList cross, ShType type, ShLoc location)[] Zones =
        {
            (BarList.A100, BarList.C100, ShType.Interior, ShLoc.Top),
            (BarList.A200, BarList.C200, ShType.Interior, ShLoc.Bottom),
            (BarList.B1, BarList.C1, ShType.Interior, ShLoc.ExtLeftAndRight),
            (BarList.B3, BarList.C1, ShType.Interior, ShLoc.IntLeftAndRight),
            (BarList.A300, BarList.CE1, ShType.Exterior, ShLoc.Top),
            (BarList.A400, BarList.CE1, ShType.Exterior, ShLoc.Bottom),
            (BarList.A1, BarList.CE1, ShType.Exterior, ShLoc.TopCorner),
            (BarList.A2, BarList.CE1, ShType.Exterior, ShLoc.BottomCorner),
            (BarList.B2, BarList.CE1, ShType.Exterior, ShLoc.LeftAndRight),
        };

        /// <summary>
        /// The sheets of the wires the design chose, in the master size and spacing lists.
        /// </summary>
        public static void CreateMeshSheets(ref GlobalVariables gv, CulvertProject oCulvertData, ref bool blnPeriApprov)
        {
            CreateSheets(gv, oCulvertData, gv.Steel.iMasterRebarSizeList, gv.Steel.rMasterRebarSpacingList);
        }

        /// <summary>
        /// The sheets of the wires in the user's bar schedule, also written to the master lists.
        /// </summary>
        public static void CreateMeshSheetsFromUser(CulvertProject oCulvertData, ref GlobalVariables gv)
        {
            int[] sizes = gv.Steel.iMasterRebarSizeList;
            double[] spacings = gv.Steel.rMasterRebarSpacingList;
            for (int i = 0; i < oCulvertData.BarSchedule.Quantity; i++)
            {
                CBarMark mark = oCulvertData.BarSchedule.GetBarMark(i);
                BarList bar = ReinforcementLibrary.GetBarListItem(mark.Mark);
                if (bar == BarList.Null) continue;
                sizes[(int)bar] = mark.Size;
                spacings[(int)bar] = mark.NumberOfLayers > 1 ? mark.Spacing + 100 : mark.Spacing;
                sizes[(int)bar + 13] = mark.AdderSize;
                spacings[(int)bar + 13] = mark.AdderSpacing;
                sizes[(int)bar + 26] = mark.NestSize;
                spacings[(int)bar + 26] = mark.NestSpacing;
            }
            CreateSheets(gv, oCulvertData, sizes, spacings);
        }

        private static void CreateSheets(GlobalVariables gv, CulvertProject culvert, int[] sizes, double[] spacings)
        {
            gv.Steel.SheetList.Clear();
            foreach (var zone in Zones)
            {
                ShClass[] classes = { ShClass.Base, ShClass.Adder, ShClass.Nested };
                for (int c = 0; c < classes.Length; c++)
                {
                    BarList wire = zone.wire + 13 * c;
                    if (sizes[(int)wire] <= 0 || spacings[(int)wire] <= 0) continue;
                    var sheetZone = new WWRSheetZone(zone.type, zone.location, classes[c], sizes, spacings, wire,
                        c == 0 && sizes[(int)zone.cross] > 0 ? zone.cross : BarList.Null);
                    sheetZone.SpecType = culvert.Reinforcement.SpecType;
                    gv.Steel.SheetList.Add(sheetZone);
                }
            }
            for (int i = 0; i < gv.Steel.SheetList.Count; i++)
                gv.Steel.SheetList[i].LastZoneOfSheet = i == gv.Steel.SheetList.Count - 1 || gv.Steel.SheetList[i + 1].Type != gv.Steel.SheetList[i].Type;
        }
    }
}

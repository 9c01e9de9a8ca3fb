// Stand-in for the bridge-rating system's COM type library ElreFen (its culvert objects), which can't be had here:
// the reinforcement profiles of a box segment that the export names beside the interfaces of ElreFen/, and the
// object types (coclasses) that those interfaces return.
using abedata;

namespace ElreFen
{
    /// <summary>
    /// Where a bar mark lies in a box segment: cover, spacing, start and the cell or wall it is measured in.
    /// </summary>
    public interface IDoCulvdefRcboxSegReinprof
    {
        bool SetBarMarkDefId(int barMarkDefObjectId);
        DeDouble GetSlabClearCover();
        DeDouble GetWallClearCover();
        DeDouble GetBarSpacing();
        DeDouble GetStartDist();
        DeDouble GetCellWallNumber();
        DeType GetMeasuredFromType();
        DeType GetBarMarkLocationType();
        DeBool GetCenteredInd();
        DeBool GetFullyDevelopedStartInd();
        DeBool GetFullyDevelopedEndInd();
        DeBool GetFullyDevelopedHorzInd();
        DeBool GetFullyDevelopedVertInd();
    }

    public interface IDoCulvdefRcboxSegReinprofList
    {
        DoCulvdefRcboxSegReinprof AddTopSlabTopBars();
        DoCulvdefRcboxSegReinprof AddTopSlabBotBars();
        DoCulvdefRcboxSegReinprof AddBotSlabTopBars();
        DoCulvdefRcboxSegReinprof AddBotSlabBotBars();
        DoCulvdefRcboxSegReinprof AddWall();
        DoCulvdefRcboxSegReinprof AddCorner();
    }

    public interface DoCulvertAlt : IDoCulvertAlt { }
    public interface DoCulvertBarMarkDef : IDoCulvertBarMarkDef { }
    public interface DoCulvertBarMarkDefList : IDoCulvertBarMarkDefList { }
    public interface DoCulvertDefSegmentList : IDoCulvertDefSegmentList { }
    public interface DoCulvertDefRcboxSegCellSet : IDoCulvertDefRcboxSegCellSet { }
    public interface DoCulvertDefRcboxSegWallSet : IDoCulvertDefRcboxSegWallSet { }
    public interface DoRcBoxCulvertDefCellSet : IDoRcBoxCulvertDefCellSet { }
    public interface DoCulvdefRcboxSegReinprof : IDoCulvdefRcboxSegReinprof { }
    public interface DoCulvdefRcboxSegReinprofList : IDoCulvdefRcboxSegReinprofList { }
}

// Mesh layout options. Aliases share values and are ordered as in Units.cs.
namespace Renledex.Reinforcement.Mesh
{
    /// <summary>Where the mesh sheets lap: in the slabs, in the walls, or not at all (four sheets only).</summary>
    public enum LapLoc
    {
        Top = Slab, Wires = Slab, Middle = Slab, Right = Slab, Slab = 0, Lap50 = Slab, Staggered = Slab, LapExtOnly = Slab, LapIntAndExt = Slab,
        LapInCenter = Wall, Wall = 1, Corner = Wall, LapAtCorners = Wall, Center = Wall, Shifted = Wall, Bottom = Wall,
        NoLaps = None, noIntLaps = None, None = 2, Unlapped = None, LapAtOneEnd = None,
    }

    /// <summary>Sheets per layer around the cell.</summary>
    public enum SheetCount
    {
        Two = TwoSheets, Single = TwoSheets, None = TwoSheets, SingleSheet = TwoSheets, TwoSheets = 0, Regular = TwoSheets,
        Double = FourSheets, FourSheets = 1, One = FourSheets, Uneven = FourSheets,
    }

    /// <summary>Smooth (W) or deformed (D) wire.</summary>
    public enum MeshTypes
    {
        W = Smooth, Wires = Smooth, FabricMesh = Smooth, Gr65 = Smooth, Crosswires = Smooth, Smooth = 0, Electro = Smooth, American = Smooth, Andrews = Smooth,
        Deformed = 1, Welded = Deformed,
    }

    /// <summary>None, nesting, or adder sheets.</summary>
    public enum MeshOptimization
    {
        BELNETECValues = None, Steel = None, SheetCount = None, ShortDirection = None, None = 0,
        WeightRatio = KoreanNesting, Weight = KoreanNesting, KoreanNesting = 1,
        FourSheets = 2, AreaRatio = FourSheets,
    }
}

namespace Renledex.Reinforcement.Mesh
{
    /// <summary>
    /// Wire area (in²) from a US W designation, e.g. W2.9 is 0.029 in².
    /// </summary>
    public static class UScustomary
    {
        public static double Area(double size) => size / 100.0;
    }

    /// <summary>
    /// Wire area (in²) from a metric MW designation, the area in mm².
    /// </summary>
    public static class Metric
    {
        public static double Area(double size) => size.MM2_IN2();
    }
}

// Unit enums. Callers name one unit in several ways (FT, ft, Feet, ...): each such alias shares
// the value of the name it stands for, so stored values keep their meaning. ProjectInformation
// shows Enum.ToString() as the unit label, and ToString() returns the name that the runtime's
// binary search over the sorted values meets first; each group is ordered so that it meets the
// canonical name (FT, not feet). Keep that order when adding a name.
namespace Renledex.Units
{
    /// <summary>None is no unit: a conversion from or to it leaves the value as it is.</summary>
    public enum Length
    {
        in_ = IN, inch = IN, inches = IN, IN = 0, RebarLength = IN,
        ft = FT, feet = FT, Feet = FT, FT = 1,
        m = M, Meter = M, Meters = M, M = 2,
        Millimeter = MM, MM = 3, Millimeters = MM,
        None = 4,
    }

    public enum Area
    {
        in2 = IN2, IN2 = 0, Inch2 = IN2, SQ_IN = IN2,
        FT2 = 1, SQ_FT = FT2,
        M2 = 2,
        MM2 = 3, Square_Millimeter = MM2,
    }

    public enum AreaPerLength
    {
        IN2PFT = 0,
        MM2PM = 1,
        SquareMillimeterPerMillimeter = 2,
    }

    public enum Force
    {
        pounds = LB, LB = 0,
        Kip = K, kip = K, K = 1, Kips = K, KiloPound = K, Large = K,
        N = 2,
        KN = 3,
    }

    public enum Moment
    {
        LBIN = 0,
        footpounds = LBFT, LBFT = 1,
        KIPIN = 2,
        kip_ft = KIPFT, KIPFT = 3, kipft = KIPFT, FootKips = KIPFT, Large = KIPFT,
        NM = 4,
        KNM = 5,
    }

    public enum Pressure
    {
        PSI = 0,
        PSF = 1, pounds_ft2 = PSF,
        Kilopound_per_SQin = KSI, KSI = 2,
        KSF = 3,
        KPA = 4, KiloPascal = KPA,
        MPA = 5,
    }

    public enum LineLoad
    {
        PLF = 0,
        KLF = 1,
        NPM = 2,
        KNPM = 3,
        PoundPerInch = 4,
    }

    public enum Density
    {
        PCF = 0,
        PCY = 1,
        KCF = 2,
        KGPM3 = 3, KilogramPerCubicMeter = KGPM3,
    }

    public enum SectionModulus
    {
        IN3 = 0,
        FT3 = 1,
        M3 = 2,
        MM3 = 3,
    }

    public enum MomentofInertia
    {
        IN4 = 0,
        FT4 = 1,
        M4 = 2,
        MM4 = 3,
    }
}

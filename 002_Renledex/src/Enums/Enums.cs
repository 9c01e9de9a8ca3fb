// Project-wide settings. Aliases share values and are ordered as in Units.cs.
namespace Renledex.Enums
{
    public enum Units
    {
        US = USCustomary, U = USCustomary, USCustomary = 0, US_Customary = USCustomary,
        Metric = 1, M = Metric,
    }

    public enum Spec
    {
        BELNETEC_LRFD_6th_2013Interim = 0,
    }
}

// Aliases share values and are ordered as in Units.cs (Types is compared by name with SolmeVan's ReinforcementTypes).
namespace Renledex.Reinforcement
{
    /// <summary>Rebar or welded wire mesh; the values match SolmeVan's ReinforcementTypes.</summary>
    public enum Types
    {
        REBAR = Rebar, Bar = Rebar, Rebar = 0, SingleBars = Rebar, Exposed = Rebar,
        Mesh = 1, MESH = Mesh, WWR = Mesh, Wire = Mesh, Buried = Mesh, REBAR_EPOXIED = Mesh,
    }

    /// <summary>Bar designation system. Mesh has US and Metric only.</summary>
    public enum Specification
    {
        US_Customary = US, USCS = US, STANDARD = US, US = 0,
        METRIC = Metric, Metric = 1,
        Canada = Canadian, Canadian = 2, CSA = Canadian, CANMetric = Canadian, GenericMetric = Canadian, UB = Canadian, EPOXY = Canadian, BarMark = Canadian, AS = Canadian,
    }
}

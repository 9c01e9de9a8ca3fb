using System;
using System.Collections.Generic;
using System.Linq;
using Renledex.Reinforcement;

namespace SolmeVan
{
    /// <summary>
    /// The reinforcement the design chooses from, taken from the project's library of sizes and
    /// spacings, and the bar and wire tables. SpecType is "US", "METRIC" or "CAN"; ReinforcementType
    /// is "REBAR" or "MESH". Bar sizes are bar numbers (4, or 13 and 15 for METRIC and CAN); wire
    /// sizes are the W or MW number times 100 (290 is W2.9). A spacing above 100 means two layers
    /// at spacing - 100. Results are in inches, square inches and pounds per foot.
    /// </summary>
    [Serializable]
    public class ReinforcementLibrary
    {
        [Serializable]
        public struct AnalysisWire
        {
            public int iSize;
            public short iLayers;
        }

        public string SpecType = "US";
        public string ReinforcementType = "REBAR";

        /// <summary>
        /// Parallel lists of every size and spacing, in ascending steel area per foot.
        /// </summary>
        public List<int> DefaultBarSizeList = new List<int>();
        public List<double> DefaultBarSpacingList = new List<double>();
        public List<double> DefaultSteelAreaList = new List<double>();

        /// <summary>
        /// The sizes in ascending order, and for mesh each size and layer count in ascending area.
        /// </summary>
        public List<int> BarSizes = new List<int>();
        public List<AnalysisWire> sDesignWires = new List<AnalysisWire>();
        public int iMinBarSize;
        public int iMaxBarSize;
        public double rMaxBarSpacing;

        public ReinforcementLibrary()
        {
            SetToDefaultValues(SpecType);
        }

        public ReinforcementLibrary(Renledex.Reinforcement.ReinforcementLibrary library)
        {
            ReinforcementType = library.ReinType == Types.Mesh ? "MESH" : "REBAR";
            SpecType = library.ReinSpec == Specification.US ? "US" : library.ReinSpec == Specification.Metric ? "METRIC" : "CAN";
            Fill(library);
        }

        /// <summary>
        /// Every size and spacing of the program's default library for this type and spec.
        /// Mesh has no Canadian sizes, so mesh in any spec but US takes the metric wires.
        /// </summary>
        public void SetToDefaultValues(string spec)
        {
            SpecType = spec;
            var library = new Renledex.Reinforcement.ReinforcementLibrary();
            library.ReinType = ReinforcementType == "MESH" ? Types.Mesh : Types.Rebar;
            library.ReinSpec = ReinforcementType == "MESH" && spec != "US" ? Specification.Metric : Spec(spec);
            Fill(library);
        }

        private void Fill(Renledex.Reinforcement.ReinforcementLibrary library)
        {
            bool mesh = ReinforcementType == "MESH";
            var parts = new List<CustomReinforcement>();
            foreach (CustomReinforcement part in library)
                parts.Add(part);
            Func<CustomReinforcement, int> size = p => mesh ? (int)Math.Round(p._BarSize * 100) : (int)Math.Round(p._BarSize);
            Func<int, double> area = s => mesh ? MeshArea(s, SpecType) : BarArea(s, SpecType);

            var ordered = parts.OrderBy(p => area(size(p)) * p._Layers * 12.0 / p._Spacing).ToList();
            DefaultBarSizeList = ordered.Select(size).ToList();
            DefaultBarSpacingList = ordered.Select(p => p._Layers > 1 ? p._Spacing + 100.0 : p._Spacing).ToList();
            DefaultSteelAreaList = ordered.Select(p => area(size(p)) * p._Layers * 12.0 / p._Spacing).ToList();

            BarSizes = parts.Select(size).Distinct().OrderBy(s => s).ToList();
            sDesignWires = parts.Select(p => new AnalysisWire { iSize = size(p), iLayers = (short)p._Layers }).Distinct()
                .OrderBy(w => area(w.iSize) * w.iLayers).ToList();
            iMinBarSize = BarSizes.Count > 0 ? BarSizes.First() : 0;
            iMaxBarSize = BarSizes.Count > 0 ? BarSizes.Last() : 0;
            rMaxBarSpacing = parts.Count > 0 ? parts.Max(p => p._Spacing) : 0;
        }

        private static Specification Spec(string spec)
        {
            return spec == "US" ? Specification.US : spec == "METRIC" ? Specification.Metric : Specification.Canadian;
        }

        /// <summary>
        /// 0 for a size that is not a bar of the spec, such as an empty slot.
        /// </summary>
        public static double BarDiameter(int size, string spec)
        {
            return Rebar.BarSizes(Spec(spec)).Contains(size) ? Rebar.Diameter(Spec(spec), size) : 0;
        }

        public static double BarArea(int size, string spec)
        {
            return Rebar.BarSizes(Spec(spec)).Contains(size) ? Rebar.Area(Spec(spec), size) : 0;
        }

        /// <summary>
        /// Steel weighs 490 lb/ft³, so a bar weighs 490/144 lb/ft per in² of its nominal diameter.
        /// </summary>
        public static double BarWeight(int size, string spec)
        {
            return Math.PI / 4 * Math.Pow(BarDiameter(size, spec), 2) * 490.0 / 144.0;
        }

        /// <summary>
        /// The wire's W number (US) or area in mm² (otherwise) is size / 100.
        /// </summary>
        public static double MeshArea(int size, string spec)
        {
            return spec == "US" ? Renledex.Reinforcement.Mesh.UScustomary.Area(size / 100.0) : Renledex.Reinforcement.Mesh.Metric.Area(size / 100.0);
        }

        public static double MeshDiameter(int size, string spec)
        {
            return Math.Sqrt(4.0 * MeshArea(size, spec) / Math.PI);
        }

        public static double MeshWeight(int size, string spec)
        {
            return MeshArea(size, spec) * 490.0 / 144.0;
        }

        /// <summary>
        /// Two layers of one wire act as a wire of twice the area.
        /// </summary>
        public static double GetEffectiveMeshDiameterForTwoLayers(int size, string spec)
        {
            return MeshDiameter(size, spec) * Math.Sqrt(2.0);
        }

        /// <summary>
        /// The diameter of a wire with the area of the base wire at this location and its adder
        /// and nested wires (13 and 26 entries further on).
        /// </summary>
        public static double EffectiveMeshDiameter(BarList bar, int[] sizes, string spec)
        {
            double area = 0;
            for (int i = (int)bar; i < sizes.Length && i <= (int)bar + 26; i += 13)
                area += MeshArea(sizes[i], spec);
            return Math.Sqrt(4.0 * area / Math.PI);
        }

        /// <summary>
        /// The base bar of a mark: its own name, or with an epoxy E after the letter ("AE100" is
        /// A100). Any other mark gives BarList.Null.
        /// </summary>
        public static BarList GetBarListItem(string mark)
        {
            if (mark == null) return BarList.Null;
            if (Enum.TryParse(mark, out BarList bar) && (int)bar < (int)BarList.A1_Adder)
                return bar;
            if (mark.Length > 2 && mark[1] == 'E' && Enum.TryParse(mark.Remove(1, 1), out bar) && (int)bar < (int)BarList.A1_Adder)
                return bar;
            return BarList.Null;
        }

        public static bool IsMarkA(string mark) { return GetBarListItem(mark).ToString().StartsWith("A"); }
        public static bool IsMarkA1(string mark) { return GetBarListItem(mark) == BarList.A1; }
        public static bool IsMarkA2(string mark) { return GetBarListItem(mark) == BarList.A2; }
        public static bool IsMarkA100(string mark) { return GetBarListItem(mark) == BarList.A100; }
        public static bool IsMarkA200(string mark) { return GetBarListItem(mark) == BarList.A200; }
        public static bool IsMarkA300(string mark) { return GetBarListItem(mark) == BarList.A300; }
        public static bool IsMarkA400(string mark) { return GetBarListItem(mark) == BarList.A400; }
        public static bool IsMarkB1(string mark) { return GetBarListItem(mark) == BarList.B1; }
        public static bool IsMarkB2(string mark) { return GetBarListItem(mark) == BarList.B2; }
        public static bool IsMarkB3(string mark) { return GetBarListItem(mark) == BarList.B3; }
    }
}

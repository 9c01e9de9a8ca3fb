/*
 * Collects per-node results of a structural analysis in three tables: vertical reactions,
 * horizontal reactions and displacements. Each table holds one Forces value per node, with a field
 * per load type. The Add methods sum contributions into a field, while the AddMax methods keep a
 * governing value instead of a sum; every one of them first creates a zeroed entry for an unseen
 * node. Once all contributions are in, SumAllForces fills the two total fields of every entry in
 * all three tables. The getters return a node's entry, or all zeros when the node is absent.
 */
using System.Collections.Generic;
using System.Linq;

namespace SolmeVan.Results
{
    public class ReactionForces
    {
        /// <summary>
        /// Each table maps a node number to a Forces value; because Forces is a struct, every
        /// method reads a copy, changes it and writes it back under the same key.
        /// </summary>
        public Dictionary<int, Forces> VerticalReactionsDictionary;
        public Dictionary<int, Forces> HorizontalReactionsDictionary;
        public Dictionary<int, Forces> DisplacementsDictionary;

        public ReactionForces()
        {
            VerticalReactionsDictionary = new Dictionary<int, Forces>();
            HorizontalReactionsDictionary = new Dictionary<int, Forces>();
            DisplacementsDictionary = new Dictionary<int, Forces>();
        }
        /// <summary>
        /// Sums force into the field for type; LL_Truck, LL_Tandem, LL_Lane and the two totals have
        /// no branch here, so those types still create the node entry but change nothing. Example:
        /// adding 10 then 5 as DL to node 3 leaves DL at 15.
        /// </summary>
        public void AddHorizontalForce(int node, double force, ForceTypes type)
        {
            if (!HorizontalReactionsDictionary.ContainsKey(node))
                HorizontalReactionsDictionary.Add(node, new Forces());

            Forces f = HorizontalReactionsDictionary[node];
            if (type == ForceTypes.DL)
                f.DL += force;
            else if (type == ForceTypes.DW)
                f.DW += force;
            else if (type == ForceTypes.EH)
                f.EH += force;
            else if (type == ForceTypes.EV)
                f.EV += force;
            else if (type == ForceTypes.LL)
                f.LL += force;
            else if (type == ForceTypes.LS)
                f.LS += force;
            else if (type == ForceTypes.WA)
                f.WA += force;

            HorizontalReactionsDictionary[node] = f;
        }
        /// <summary>
        /// Keeps whichever value has the larger magnitude while preserving its sign: with -8
        /// stored, a new 5 is ignored and a new -12 replaces it. Ties keep the stored value. Unlike
        /// AddHorizontalForce, the three LL parts are tracked here.
        /// </summary>
        public void AddMaxHorizontalForce(int node, double force, ForceTypes type)
        {
            if (!HorizontalReactionsDictionary.ContainsKey(node))
                HorizontalReactionsDictionary.Add(node, new Forces());

            Forces f = HorizontalReactionsDictionary[node];
            if (type == ForceTypes.DL)
                f.DL = System.Math.Abs(force) > System.Math.Abs(f.DL) ? force : f.DL;
            else if (type == ForceTypes.DW)
                f.DW = System.Math.Abs(force) > System.Math.Abs(f.DW) ? force : f.DW;
            else if (type == ForceTypes.EH)
                f.EH = System.Math.Abs(force) > System.Math.Abs(f.EH) ? force : f.EH;
            else if (type == ForceTypes.EV)
                f.EV = System.Math.Abs(force) > System.Math.Abs(f.EV) ? force : f.EV;
            else if (type == ForceTypes.LL)
                f.LL = System.Math.Abs(force) > System.Math.Abs(f.LL) ? force : f.LL;
            else if (type == ForceTypes.LL_Truck)
                f.LL_Truck = System.Math.Abs(force) > System.Math.Abs(f.LL_Truck) ? force : f.LL_Truck;
            else if (type == ForceTypes.LL_Tandem)
                f.LL_Tandem = System.Math.Abs(force) > System.Math.Abs(f.LL_Tandem) ? force : f.LL_Tandem;
            else if (type == ForceTypes.LL_Lane)
                f.LL_Lane = System.Math.Abs(force) > System.Math.Abs(f.LL_Lane) ? force : f.LL_Lane;
            else if (type == ForceTypes.LS)
                f.LS = System.Math.Abs(force) > System.Math.Abs(f.LS) ? force : f.LS;
            else if (type == ForceTypes.WA)
                f.WA = System.Math.Abs(force) > System.Math.Abs(f.WA) ? force : f.WA;

            HorizontalReactionsDictionary[node] = f;
        }
        /// <summary>
        /// Same summing rule as AddHorizontalForce, applied to the vertical table.
        /// </summary>
        public void AddVerticalForce(int node, double force, ForceTypes type)
        {
            if (!VerticalReactionsDictionary.ContainsKey(node))
                VerticalReactionsDictionary.Add(node, new Forces());

            Forces f = VerticalReactionsDictionary[node];
            if (type == ForceTypes.DL)
                f.DL += force;
            else if (type == ForceTypes.DW)
                f.DW += force;
            else if (type == ForceTypes.EH)
                f.EH += force;
            else if (type == ForceTypes.EV)
                f.EV += force;
            else if (type == ForceTypes.LL)
                f.LL += force;
            else if (type == ForceTypes.LS)
                f.LS += force;
            else if (type == ForceTypes.WA)
                f.WA += force;

            VerticalReactionsDictionary[node] = f;
        }
        /// <summary>
        /// Keeps the algebraic maximum rather than the largest magnitude: with 4 stored, -9 is
        /// ignored and 6 replaces it. Since a new entry starts at zero, a field only leaves zero
        /// when a positive value arrives.
        /// </summary>
        public void AddMaxVerticalForce(int node, double force, ForceTypes type)
        {
            if (!VerticalReactionsDictionary.ContainsKey(node))
                VerticalReactionsDictionary.Add(node, new Forces());

            Forces f = VerticalReactionsDictionary[node];
            if (type == ForceTypes.DL)
                f.DL = System.Math.Max(force, f.DL);
            else if (type == ForceTypes.DW)
                f.DW = System.Math.Max(force, f.DW);
            else if (type == ForceTypes.EH)
                f.EH = System.Math.Max(force, f.EH);
            else if (type == ForceTypes.EV)
                f.EV = System.Math.Max(force, f.EV);
            else if (type == ForceTypes.LL)
                f.LL = System.Math.Max(force, f.LL);
            else if (type == ForceTypes.LL_Truck)
                f.LL_Truck = System.Math.Max(force, f.LL_Truck);
            else if (type == ForceTypes.LL_Tandem)
                f.LL_Tandem = System.Math.Max(force, f.LL_Tandem);
            else if (type == ForceTypes.LL_Lane)
                f.LL_Lane = System.Math.Max(force, f.LL_Lane);
            else if (type == ForceTypes.LS)
                f.LS = System.Math.Max(force, f.LS);
            else if (type == ForceTypes.WA)
                f.WA = System.Math.Max(force, f.WA);

            VerticalReactionsDictionary[node] = f;
        }
        /// <summary>
        /// Sums displacement contributions per load type with the same branches as
        /// AddHorizontalForce; the force argument carries the displacement value.
        /// </summary>
        public void AddNodeDisplacement(int node, double force, ForceTypes type)
        {
            if (!DisplacementsDictionary.ContainsKey(node))
                DisplacementsDictionary.Add(node, new Forces());

            Forces f = DisplacementsDictionary[node];
            if (type == ForceTypes.DL)
                f.DL += force;
            else if (type == ForceTypes.DW)
                f.DW += force;
            else if (type == ForceTypes.EH)
                f.EH += force;
            else if (type == ForceTypes.EV)
                f.EV += force;
            else if (type == ForceTypes.LL)
                f.LL += force;
            else if (type == ForceTypes.LS)
                f.LS += force;
            else if (type == ForceTypes.WA)
                f.WA += force;

            DisplacementsDictionary[node] = f;
        }
        /// <summary>
        /// Keeps the signed value of largest magnitude, as AddMaxHorizontalForce does, but has no
        /// branch for the three LL parts, so those types leave the entry unchanged.
        /// </summary>
        public void AddMaxNodeDisplacement(int node, double force, ForceTypes type)
        {
            if (!DisplacementsDictionary.ContainsKey(node))
                DisplacementsDictionary.Add(node, new Forces());

            Forces f = DisplacementsDictionary[node];
            if (type == ForceTypes.DL)
                f.DL = System.Math.Abs(force) > System.Math.Abs(f.DL) ? force : f.DL;
            else if (type == ForceTypes.DW)
                f.DW = System.Math.Abs(force) > System.Math.Abs(f.DW) ? force : f.DW;
            else if (type == ForceTypes.EH)
                f.EH = System.Math.Abs(force) > System.Math.Abs(f.EH) ? force : f.EH;
            else if (type == ForceTypes.EV)
                f.EV = System.Math.Abs(force) > System.Math.Abs(f.EV) ? force : f.EV;
            else if (type == ForceTypes.LL)
                f.LL = System.Math.Abs(force) > System.Math.Abs(f.LL) ? force : f.LL;
            else if (type == ForceTypes.LS)
                f.LS = System.Math.Abs(force) > System.Math.Abs(f.LS) ? force : f.LS;
            else if (type == ForceTypes.WA)
                f.WA = System.Math.Abs(force) > System.Math.Abs(f.WA) ? force : f.WA;

            DisplacementsDictionary[node] = f;
        }
        /// <summary>
        /// Call only after all contributions are added: totals are computed from current field
        /// values and are not refreshed by later Add or AddMax calls.
        /// </summary>
        public void SumAllForces()
        {
            SumAllHorizontalForces();
            SumAllVerticalForces();
            SumAllDisplacements();
        }
        private void SumAllHorizontalForces()
        {
            // Keys are copied into an array first so the loop below does not enumerate the
            // dictionary while writing entries back into it.
            var keys = HorizontalReactionsDictionary.Keys;
            int Count = keys.Count();
            int[] KeysArray = new int[Count];
            for (int i = 0; i < Count; i++)
                KeysArray[i] = keys.ElementAt(i);
            foreach (int joint in KeysArray)
            {
                Forces reactions = HorizontalReactionsDictionary[joint];
                // TotWithoutLL sums DL, DW, EH, EV, LS and WA, and TotWithLL adds LL; LL_Truck,
                // LL_Tandem and LL_Lane are not included. Example: DL 15, EH 3, LL 2 gives
                // TotWithoutLL 18 and TotWithLL 20.
                reactions.TotWithoutLL = reactions.DL + reactions.DW + reactions.EH + reactions.EV + reactions.LS + reactions.WA;
                reactions.TotWithLL = reactions.TotWithoutLL + reactions.LL;
                HorizontalReactionsDictionary[joint] = reactions;
            }
        }
        private void SumAllVerticalForces()
        {
            // Same key copy and total rule as SumAllHorizontalForces, for the vertical table.
            var keys = VerticalReactionsDictionary.Keys;
            int Count = keys.Count();
            int[] KeysArray = new int[Count];
            for (int i = 0; i < Count; i++)
                KeysArray[i] = keys.ElementAt(i);
            foreach (int joint in KeysArray)
            {
                Forces reactions = VerticalReactionsDictionary[joint];
                reactions.TotWithoutLL = reactions.DL + reactions.DW + reactions.EH + reactions.EV + reactions.LS + reactions.WA;
                reactions.TotWithLL = reactions.TotWithoutLL + reactions.LL;
                VerticalReactionsDictionary[joint] = reactions;
            }
        }
        private void SumAllDisplacements()
        {
            var keys = DisplacementsDictionary.Keys;
            int Count = keys.Count();
            int[] KeysArray = new int[Count];
            for (int i = 0; i < Count; i++)
                KeysArray[i] = keys.ElementAt(i);
            foreach (int joint in KeysArray)
            {
                Forces reactions = DisplacementsDictionary[joint];
                // Displacements get the same totals as forces, so TotWithLL here is the summed
                // displacement including LL.
                reactions.TotWithoutLL = reactions.DL + reactions.DW + reactions.EH + reactions.EV + reactions.LS + reactions.WA;
                reactions.TotWithLL = reactions.TotWithoutLL + reactions.LL;
                DisplacementsDictionary[joint] = reactions;
            }
        }
        /// <summary>
        /// Returns a copy of the stored entry; for a node never added it returns a zeroed Forces,
        /// so callers cannot tell a missing node from one with all zero results.
        /// </summary>
        public Forces GetHorizontalReactions(int node)
        {
            if (HorizontalReactionsDictionary.ContainsKey(node))
            {
                return HorizontalReactionsDictionary[node];
            }
            else
                return new Forces();
        }
        /// <summary>
        /// Same lookup as GetHorizontalReactions on the vertical table.
        /// </summary>
        public Forces GetVerticalReactions(int node)
        {
            if (VerticalReactionsDictionary.ContainsKey(node))
            {
                return VerticalReactionsDictionary[node];
            }
            else
                return new Forces();
        }

        public enum ForceOrientations
        {
            Vertical,
            Horizontal
        }
        /// <summary>
        /// Selects which Forces field an Add or AddMax call writes; TotWithLL and TotWithoutLL have
        /// no branch in any of them and are only set by the summing methods.
        /// </summary>
        public enum ForceTypes
        {
            DL,
            DW,
            EV,
            EH,
            LS,
            WA,
            LL,
            TotWithLL,
            TotWithoutLL,
            LL_Truck,
            LL_Lane,
            LL_Tandem
        }
        /// <summary>
        /// Fields default to zero, which is the starting point for sums and for the AddMax
        /// comparisons.
        /// </summary>
        public struct Forces
        {
            public double DL;
            public double DW;
            public double EV;
            public double EH;
            public double LS;
            public double WA;
            public double LL;
            public double LL_Truck;
            public double LL_Tandem;
            public double LL_Lane;
            public double TotWithLL;
            public double TotWithoutLL;
        }
    }
}

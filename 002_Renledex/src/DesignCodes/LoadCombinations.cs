/*
 * Builds load combinations from two trees and enumerates each combination as a dictionary keyed by
 * every item's ToString. The permanent tree has one level per permanent list, and each top-to-leaf
 * path picks exactly one item per level. Siblings on a level share one child list, so AddPL only
 * has to extend the first child. A separate transient tree, reached from the permanent nodes
 * through their transient field, lets each transient list contribute one item or none, in list
 * order. LCEnum records child indices in position, first for the permanent path and then for the
 * transient path, and Current replays those indices from the top node to rebuild each combination.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Renledex.DesignCodes
{
    [Serializable]
    public class LoadCombinations<T> : IEnumerable<Dictionary<string,T>>, IEnumerable
    {
        /// <summary>
        /// Child nodes. NewPremanentLeafs makes all nodes of one permanent level hold the same list
        /// object.
        /// </summary>
        public List<LoadCombinations<T>> leafs;
        /// <summary>
        /// Top node of the transient tree. The private constructor hands permanent nodes the same
        /// reference, which lets Current jump from a permanent leaf into it.
        /// </summary>
        public LoadCombinations<T> transient;
        /// <summary>
        /// Parent node, null at a top node. For permanent nodes below the first level it is the
        /// first node of the level above, because the shared child lists were filled through that
        /// node.
        /// </summary>
        public LoadCombinations<T> root;
        public T data;

        public LoadCombinations()
        {
            leafs = new List<LoadCombinations<T>>();
        }

        public LoadCombinations(LoadCombinations<T> LC)
        {
            data = LC.data;
            leafs = new List<LoadCombinations<T>>();
            // Only transient is deep-copied. Each copied child's root points back to this node,
            // since enumerating the copy steps back through TR.root and PR.root.
            transient = LC.transient == null ? null : new LoadCombinations<T>(LC.transient);
            foreach(var i in LC.leafs) { var c = new LoadCombinations<T>(i); c.root = this; leafs.Add(c); }
        }

        public LoadCombinations(List<List<T>> PL, List<List<T>> TL)
        {

            // Transient must exist before AddPL runs, so the permanent nodes made by the private
            // constructor pick up this reference. With TL null the transient tree stays empty,
            // while PL must not be null.
            if(transient == null) transient = new LoadCombinations<T>();
            if (TL != null)
            {
                foreach (List<T> lstT in TL)
                {
                    AddTL(lstT);
                }
            }

            leafs = new List<LoadCombinations<T>>();
            foreach (List<T> lstT in PL)
            {
                AddPL(lstT);
            }
        }

        private LoadCombinations(T item, LoadCombinations<T> list)
        {
            data = item;
            transient = list.transient;
            root = list;
            leafs = new List<LoadCombinations<T>>();
        }

        /// <summary>
        /// Precondition: PL is non-empty, since leafs[0] is read. t is taken before the loop, so
        /// every sibling ends up holding the first sibling's child list. Later AddPL calls that
        /// descend through leafs[0] therefore extend all siblings at once, e.g. lists [A,B] then
        /// [C,D] give the paths A-C, A-D, B-C and B-D.
        /// </summary>
        private void NewPremanentLeafs(List<T> PL)
        {
            foreach(T a in PL)
            {
                leafs.Add(new LoadCombinations<T>(a, this));
            }

            var t = leafs[0].leafs;
            for(int i = 1; i < leafs.Count; i++)
            {
                leafs[i].leafs = t;
            }
        }
         
        /// <summary>
        /// Descends through first children to the deepest level and adds PL as a new level below
        /// it.
        /// </summary>
        public void AddPL(List<T> PL)
        {
            if(leafs.Count > 0)
            {
                leafs[0].AddPL(PL);
                return;
            }

            NewPremanentLeafs(PL);
        }

        public void AddTL(List<T> TL)
        {
            transient.NewTransientLeafs(TL);
        }

        /// <summary>
        /// Recurses into the existing children before appending TL, so every existing node gains TL
        /// as a new child level while the new nodes stay childless. Example: lists [a,b] then [c,d]
        /// give top children a,b,c,d, with c,d also under a and b. The paths a-c, a-d, a, b-c, b-d,
        /// b, c, d plus the empty path pick at most one item per list, nine in all.
        /// </summary>
        private void NewTransientLeafs(List<T> TL)
        {
            foreach(var i in leafs)
            {
                i.NewTransientLeafs(TL);
            }

            foreach (T a in TL)
            {
                leafs.Add(new LoadCombinations<T>(a, this));
            }
        }

        public int PermLevels()
        {
            return _levels();
        }

        /// <summary>
        /// In the transient tree the first child was added first and so received every later list,
        /// which makes the first-child path the longest.
        /// </summary>
        public int TransLevels()
        {
            return transient._levels();
        }

        private int _levels(int p = 0)
        {
            if (leafs.Count > 0) return leafs[0]._levels(p + 1);  // As _levels increments at every level, just choose to deploy it in the deepest branch and ignore the rest.
            return p;
        }

        public IEnumerator<Dictionary<string, T>> GetEnumerator() { return new LCEnum(this); }
        IEnumerator IEnumerable.GetEnumerator() { return new LCEnum(this); }

        /// <summary>
        /// position lists child indices from the top node, with the first PermLevels entries for
        /// the permanent path and the rest for the transient path. PR and TR are the nodes at the
        /// ends of those two paths.
        /// </summary>
        public class LCEnum : IEnumerator<Dictionary<string, T>>
        {
            LoadCombinations<T> loadCombinations;

            LoadCombinations<T> PR;
            LoadCombinations<T> TR;
            List<int> position;

            public LCEnum(LoadCombinations<T> loadCombinations)
            {
                this.loadCombinations = loadCombinations;
                Reset();
            }

            public bool MoveNext()
            {
                // PR and TR start null, so the first call points them at the two top nodes.
                if (PR == null || TR == null) { PR = loadCombinations; TR = loadCombinations.transient; }

                // First call: descends through first children to the first permanent path and the
                // first, deepest transient path.
                if (position == null)
                {
                    position = new List<int>();
                    while (PR.leafs.Count > 0) { PR = PR.leafs[0]; position.Add(0); }
                    while (TR.leafs.Count > 0) { TR = TR.leafs[0]; position.Add(0); }
                    return true;
                }

                // Termination condition:
                if (position.Count == 0) { return false; }

                // Popping steps back one level. Comparing the remaining count with PermLevels
                // tells which tree the popped index belonged to.
                int last = position.PopLast();

                if (TR.root != null)
                {
                    // The popped index was transient. Move to TR's next sibling and descend to its
                    // first leaf, or, with none left, step up and yield the shorter path ending at
                    // the parent. Stepping up to the transient top yields the combination with no
                    // transient items.
                    if ((position.Count) >= loadCombinations.PermLevels())
                    {
                        if (TR.root.leafs.Count > last + 1)
                        {
                            TR = TR.root.leafs[last + 1];
                            position.Add(last + 1);
                            while (TR.leafs.Count > 0) { position.Add(0); TR = TR.leafs[0]; }
                            return true;
                        }

                        TR = TR.root;
                        return true;
                    }
                }


                // The transient walk is finished, with TR at its top. Advance the permanent path
                // to the next sibling and descend, or with no sibling left step PR up and recurse,
                // which pops the next index up. An empty position ends the walk.
                if (PR.root.leafs.Count > last + 1)
                {
                    PR = PR.root.leafs[last + 1];
                    position.Add(last + 1);
                    while (PR.leafs.Count > 0) { position.Add(0); PR = PR.leafs[0]; }
                    if (position.Count < loadCombinations.PermLevels()) return false;
                    // Restarts the transient walk from its first path for the new permanent
                    // combination.
                    if (TR.root == null) { while (TR.leafs.Count > 0) { position.Add(0); TR = TR.leafs[0]; } return true; }
                    return true;
                }

                PR = PR.root;
                return MoveNext();
                
            }

            public void Reset()
            {
                position = null;
            }

            object IEnumerator.Current { get { return Current; } }
            public Dictionary<string, T> Current
            {
                get
                {
                    // Keys come from data.ToString(), so two items in one combination with the
                    // same string make Dictionary.Add throw.
                    var dic = new Dictionary<string, T>();

                    var L = loadCombinations;
                    for (int i = 0; i < position.Count; i++)
                    {
                        // A node with no children here is a permanent leaf, or the top when there
                        // are no permanent levels. Its transient field leads to the transient top,
                        // so the remaining indices are read there.
                        if(L.leafs.Count == 0)
                        {
                            L = L.transient;
                        }
                        L = L.leafs[position[i]];
                        dic.Add(L.data.ToString(), L.data);
                    }

                    return dic;
                }
            }

            void IDisposable.Dispose() { }
        }
    }
}

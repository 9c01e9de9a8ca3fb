using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Renledex.Reinforcement
{
    /// <summary>
    /// One bar or wire size of a library with its spacings. Changes reset the library being
    /// edited (lib), so its size and spacing pairs are listed anew.
    /// </summary>
    [Serializable]
    public class BarSize
    {
        /// <summary>
        /// The library being edited; each new BarSize sets it to its own library.
        /// </summary>
        public static ReinforcementLibrary lib;

        public Specification reinSpec;
        public Types reinType;
        private double size;
        private bool included;
        private int layers = 1;
        public SpacingCollection Spacings = new SpacingCollection();

        public BarSize() : this(lib, lib.ReinSpec, lib.ReinType, 0) { }
        public BarSize(ReinforcementLibrary library, Specification spec, Types type, double size)
        {
            lib = library;
            reinSpec = spec;
            reinType = type;
            this.size = size;
        }

        public double Size { get { return size; } set { size = value; lib.CollectionUpdated(); } }
        public bool Included { get { return included; } set { included = value; lib.CollectionUpdated(); } }
        public int Layers { get { return layers; } set { layers = value; lib.CollectionUpdated(); } }
        public double Diameter => AbstractReinforcement.Diameter(reinType, reinSpec, size);
        public double Area => AbstractReinforcement.Area(reinType, reinSpec, size);
    }

    [Serializable]
    public class BarSizeCollection : ObservableCollection<BarSize>
    {
        public double MaximumBarSize => this.Max(b => b.Size);
        public double MinimumBarSize => this.Min(b => b.Size);

        /// <summary>
        /// Appends the size, two-layer entries included, so it keeps the next index.
        /// </summary>
        public void AddTo(BarSize size)
        {
            Add(size);
        }
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            BarSize.lib.CollectionUpdated();
        }
    }

    /// <summary>
    /// One size and spacing pair of a library: bar size, diameter (in), bar area (in²), spacing
    /// (in) and layers.
    /// </summary>
    [Serializable]
    public class CustomReinforcement : AbstractReinforcement
    {
        public double _BarSize, _Diameter, _BarArea, _Spacing;
        public int _Layers = 1;

        /// <summary>
        /// Steel area per foot of width (in²/ft).
        /// </summary>
        public double _Area => _BarArea * _Layers * 12 / _Spacing;
        public double BarSize => _BarSize;
        public double Spacing => _Spacing;
        /// <summary>Area (in²), diameter (in) and inside bend diameter (in) of one bar.</summary>
        public double Area() => _BarArea;
        public double Diameter() => _Diameter;
        public double BendDiameter() => Bend(_Diameter);
        public override string ToString() => "#" + _BarSize;
        public int Layers => _Layers;
    }
}

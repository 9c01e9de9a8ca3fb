/*
 * ReinforcementLibrary keeps one BarSizeCollection for each reinforcement type and specification.
 * ReinType and ReinSpec select which collection Sizes, the spacing bounds and the enumerator work
 * on. The constructor fills the rebar and mesh tables with default bars and spacings by switching
 * that selection, then sets it back to US rebar. Changing either selection raises a collection
 * Reset and a PropertyChanged named Sizes. Enumerating expands each included bar size into one
 * CustomReinforcement per spacing, with single-layer entries first and each group ordered by
 * _Area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.ComponentModel;


namespace Renledex.Reinforcement
{
    [Serializable()]
    public class ReinforcementLibrary : System.Collections.Generic.IEnumerable<CustomReinforcement> ,INotifyCollectionChanged, INotifyPropertyChanged
    {
        

        /// <summary>
        /// Public fields. Assigning them directly changes the selection without raising any event,
        /// as the constructor does at its end.
        /// </summary>
        public Specification _reinSpec = Specification.US;
        public  Types _reinType = Types.Rebar;
        /// <summary>
        /// Outer key is the type, inner key the specification.
        /// </summary>
        Dictionary<Types , Dictionary< Specification, BarSizeCollection>> libraries ;
        public ReinforcementLibrary()
        {
            libraries = new Dictionary<Types, Dictionary< Specification, BarSizeCollection>>();
            libraries.Add(Types.Rebar , new Dictionary<Specification, BarSizeCollection>());
            libraries[Types.Rebar].Add(Specification.US, new BarSizeCollection());
            libraries[Types.Rebar].Add(Specification.Metric, new BarSizeCollection());
            libraries[Types.Rebar].Add(Specification.Canadian, new BarSizeCollection());
            // Mesh has no Canadian entry here; Sizes adds an empty one the first time ReinType is
            // Mesh and ReinSpec is Canadian.
            libraries.Add(Types.Mesh, new Dictionary<Specification, BarSizeCollection>());
            libraries[Types.Mesh].Add(Specification.US, new BarSizeCollection());
            libraries[Types.Mesh].Add(Specification.Metric, new BarSizeCollection());
            // Runs with the selection left by the field initializers, US rebar, and ends at metric
            // mesh; the two lines after it restore US rebar. No handler can be attached yet, so
            // the setter calls inside raise nothing.
            AddDefaultValues();
            _reinSpec = Specification.US;
            _reinType = Types.Rebar;
        }
   
        [field: NonSerialized]
        public event NotifyCollectionChangedEventHandler CollectionChanged;


        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
     
  
        public double MaximumBarSize
        {
            get {return Sizes.MaximumBarSize;}
        }
        /// <summary>
        /// Scans every bar in the current Sizes, included or not. With no spacings at all it
        /// returns negative infinity.
        /// </summary>
        public double MaximumBarSpacing
        {
            get
            {
                var temp = double.NegativeInfinity;
                foreach (var size in Sizes)
                {
                    foreach (var spacing in size.Spacings)
                    {
                        if (spacing.Space > temp)
                        {
                            temp = spacing.Space;
                        }
                    }
                } return temp;
            }
        }
     
        public double MinimumBarSize
        {
            get {return Sizes.MinimumBarSize;}
        }
        /// <summary>
        /// Mirrors MaximumBarSpacing and returns positive infinity when there are no spacings.
        /// </summary>
        public double MinimumBarSpacing
        {
            get
            {
                var thatValue = double.PositiveInfinity;
                foreach (var size in Sizes)
                {
                    foreach (var spacing in size.Spacings)
                    {
                        if (spacing.Space < thatValue)
                        {
                            thatValue = spacing.Space;
                        }
                    }
                } return thatValue;
            }
        }
       

        public Specification ReinSpec
        {
            get { return _reinSpec; }
            // The field changes only when the value differs, but the Reset and the Sizes
            // notification are raised on every assignment. No PropertyChanged is raised under the
            // name ReinSpec.
            set
            {
                if (value != _reinSpec)
                {
                    _reinSpec = value;
                }
                CollectionUpdated();
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("Sizes"));
                }
            }
        }
        /// <summary>
        /// whether this library is for rebar or wire mesh
        /// </summary>
        public Types ReinType
        {
            get { return _reinType; }
            // As with ReinSpec, every assignment raises a Reset and a Sizes notification, even
            // when the value is unchanged.
            set
            {
                if (value != _reinType)
                {
                    _reinType = value;
                }
                CollectionUpdated();
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("Sizes"));
                }
            }
        }
        public BarSizeCollection Sizes
        {
            get
            {
                // libraries has entries for Rebar and Mesh only, so the Dictionary indexer throws
                // KeyNotFoundException for any other Types value.
                Dictionary<Specification, BarSizeCollection> byType = libraries[ReinType];
                BarSizeCollection sizes;
                // A missing specification is created empty and stored, so reading Sizes can add to
                // the table.
                if (!byType.TryGetValue(ReinSpec, out sizes))
                {
                    sizes = new BarSizeCollection();
                    byType.Add(ReinSpec, sizes);
                }
                return sizes;
            }
        }
        

        /// <summary>
        /// Each block switches the selection through the public setters and fills whatever Sizes
        /// then returns. index counts the bars added in the block, so Sizes[index] reaches the new
        /// bar when AddTo appends at the end. The first block uses whatever selection is current
        /// when this is called.
        /// </summary>
        public void AddDefaultValues()
        {
            var index = 0;
            foreach (var i in Rebar.BarSizes(ReinSpec))
            {
                var tempBar = new BarSize(this, ReinSpec, ReinType, i);
                tempBar.Included = true;
                Sizes.AddTo(tempBar);
                // j runs from 4 to 18, giving 15 spacings per bar.
                for (int j = 4; j < 19; j = j + 1)
                {
                    Sizes[index].Spacings.Add(new Spacing(j));
                }
                index++;
            }

            ReinSpec = Specification.Canadian;
            var barSizes2 = Rebar.BarSizes(ReinSpec);
            index = 0;
            foreach (var i in barSizes2)
            {
                var tempBar = new BarSize(this, ReinSpec, ReinType, i);
                tempBar.Included = true;
                Sizes.AddTo(tempBar);
                for (int j = 4; j < 19; j = j + 1)
                {
                    // Canadian and metric spacings pass j * 25 through MM_IN: 100, 125, up to 450
                    // before conversion.
                    Sizes[index].Spacings.Add(new Spacing(Renledex.DoubleExtensionMethods.MM_IN(j * 25.0)));
                }
                index++;
            }

            ReinSpec = Specification.Metric;
            var barSizes3 = Rebar.BarSizes(ReinSpec);
            index = 0;
            foreach (var i in barSizes3)
            {
                // Leaves the loop at the first size above 36; any sizes listed after it are not
                // added.
                if (i  > 36)
                {
                    break; // U.S. standards match 10 - 43 and normal bars end at 36 (35.9)
                }
                var tempBar = new BarSize(this,ReinSpec, ReinType, i);
                tempBar.Included = true;
                Sizes.AddTo(tempBar);
                for (int j = 4; j < 19; j = j + 1)
                {
                    Sizes[index].Spacings.Add(new Spacing(Renledex.DoubleExtensionMethods.MM_IN(j * 25.0)));
                }
                index++;
            }

            ReinType = Types.Mesh;
            ReinSpec = Specification.US;
            index = 0;
            // Mesh sizes are i / 10: i = 40, 45, ..., 310 gives 55 sizes, from 4.0 to 31.0.
            for(int i = 40; i < 315; i += 5)
            {
                var tempBar = new BarSize(this,ReinSpec, ReinType, i / 10.0);
                tempBar.Included = true;
                Sizes.AddTo(tempBar);
                var lengthy = 19;
                // Below i = 100 only spacings 2, 4 and 6 are added. From 100 up, spacings run from
                // 2 to 18 in steps of 2, nine values.
                if (i < 100) lengthy = 8;
                for (int j = 2; j < lengthy; j = j + 2)
                {
                    Sizes[index].Spacings.Add(new Spacing(j));
                }
                index++;
                // Sizes 25.0, 27.0, 29.0 and 31.0 each get a second entry with Layers = 2 and all
                // nine spacings, so the US mesh table holds 59 bars.
                if (i == 250 || i == 270 || i == 290 || i==310)
                {
                    // Add a second layer
                    var tempBar2 = new BarSize(this, ReinSpec, ReinType, i / 10.0);
                    tempBar2.Included = true;
                    tempBar2.Layers = 2;
                    Sizes.AddTo(tempBar2);
                    for (int j = 2; j < 19; j = j + 2)
                    {
                        Sizes[index].Spacings.Add(new Spacing(j));
                    }
                    index++;
                }
            }

            ReinSpec = Specification.Metric;
            index = 0;
            for (int i = 40; i < 315; i += 5)
            {
                // Uses the same i values, but as i / 1000 through IN2_MM2, so i = 40 passes 0.040.
                var area = Renledex.DoubleExtensionMethods.IN2_MM2(i/1000.0);
                var tempBar = new BarSize(this, ReinSpec, ReinType, area);
                tempBar.Included = true;
                Sizes.AddTo(tempBar);
                var lengthy = 19;
                if (i < 100) lengthy = 8;
                for (int j = 2; j < lengthy; j = j + 2)
                {
                    Sizes[index].Spacings.Add(new Spacing(Renledex.DoubleExtensionMethods.MM_IN(j * 25.0)));
                }
                index++;

                if (i == 250 || i == 270 || i == 290 || i==310)
                {
                    // Add a second layer
                    area = Renledex.DoubleExtensionMethods.IN2_MM2(i / 1000.0);
                    var tempBar2 = new BarSize(this, ReinSpec, ReinType, area);
                    tempBar2.Included = true;
                    tempBar2.Layers = 2;
                    Sizes.AddTo(tempBar2);
                    for (int j = 2; j < 19; j = j + 2)
                    {
                        Sizes[index].Spacings.Add(new Spacing(Renledex.DoubleExtensionMethods.MM_IN(j * 25.0)));
                    }
                    index++;
                }
            }
        }

        /// <summary>
        /// Always raises a Reset with no item details, so listeners must reread the whole
        /// collection.
        /// </summary>
        public void CollectionUpdated(string name="")
        {
            if (CollectionChanged !=  null)
            {
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }
      
        /// <summary>
        /// The body runs on the first MoveNext and builds both lists fully before yielding
        /// anything, so later changes to Sizes do not alter entries already built. Each enumeration
        /// creates new CustomReinforcement objects.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            var sortedList = new List<CustomReinforcement>();
            var tempMultiLayer = new List<CustomReinforcement>();
            
                    foreach (BarSize size in Sizes)
                    {
                        // Excluded sizes produce nothing. An included size produces one entry per
                        // spacing; a US rebar with 15 spacings gives 15 entries.
                        if (size.Included)
                        {
                            foreach (Spacing spacing in size.Spacings)
                            {

                                    CustomReinforcement part = new CustomReinforcement();
                                    part._BarSize = size.Size;
                                    part._Diameter = AbstractReinforcement.Diameter(size.reinType,size.reinSpec, size.Size);
                                    part._BarArea = AbstractReinforcement.Area(size.reinType, size.reinSpec, size.Size);
                                    part._Spacing = spacing.Space;
                                    part._Layers = size.Layers;
                                // Any layer count other than 1 goes to the second group, which is
                                // yielded after all single-layer entries.
                                if (part._Layers == 1) {
                                    sortedList.Add(part);
                                }
                                else
                                {
                                    tempMultiLayer.Add(part);
                                }
                            }
                        }
                    }
                    // OrderBy is stable, so entries with equal _Area keep their bar and spacing
                    // order.
                    sortedList = sortedList.OrderBy(o => o._Area).ToList<CustomReinforcement>();
                    tempMultiLayer = tempMultiLayer.OrderBy(o => o._Area).ToList<CustomReinforcement>();
                    foreach (CustomReinforcement x in sortedList)
                    {
                        yield return x;
                    }
                    foreach (CustomReinforcement x in tempMultiLayer)
                    {
                        yield return x;
                    }
       }
        /// <summary>
        /// The generic form replays the non-generic enumerator and casts each item with as.
        /// </summary>
        System.Collections.Generic.IEnumerator<CustomReinforcement> System.Collections.Generic.IEnumerable<CustomReinforcement>.GetEnumerator()
        {
            System.Collections.IEnumerator enumer = GetEnumerator();
            while (enumer.MoveNext())
            {
                yield return enumer.Current as CustomReinforcement;
            }
        }
    }
}

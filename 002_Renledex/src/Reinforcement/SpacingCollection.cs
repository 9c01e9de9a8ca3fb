/*
 * Observable list of Spacing items that, after the normal change notification, calls
 * BarSize.lib.CollectionUpdated on each add, remove, replace, move or reset.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Renledex.Reinforcement
{
    [System.Serializable]
    public class SpacingCollection : ObservableCollection<Spacing>
    {
        public SpacingCollection()
        {
            ;
        }
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The base call runs first, so subscribers see the change before the library update.
            base.OnCollectionChanged(e);
            BarSize.lib.CollectionUpdated("");
        }
    }
}

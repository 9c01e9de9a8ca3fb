/*
 * Spacing holds one bar spacing value and reports each assignment to its own listeners and,
 * through BarSize.lib, as a library Reset.
 */
using System;
using System.Linq;
using System.ComponentModel;

namespace Renledex.Reinforcement
{
    [Serializable()]
    public class Spacing : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        private double _spacing = 18;
        /// <summary>
        /// Spacing length
        /// </summary>
        /// <param name="space"></param>
        public Spacing(double space)
        {
            this.Space = space;
        }
        public Spacing()
        {

        }
        public double Space
        {
            get { return _spacing; }
            set {
                if (value != _spacing)
                {

                    _spacing = DoubleExtensionMethods.Max(value, 1);
                }
                // Raised even when the value is unchanged, including from the constructor.
                OnPropertyChanged("Space"); 
            }
        }

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
            // Each assignment, the constructor's included, also raises a collection Reset on the
            // library held in BarSize.lib.
            BarSize.lib.CollectionUpdated();
        }
    }
}

/*
 * Time-varying entity that stores timestamped values and computes its value at any time. It takes
 * the two stored points that bracket that time and passes their values, with the elapsed fraction
 * of the interval, to a replaceable interpolation function. Every constructor except the copy
 * constructor installs StepLow as the default; the copy constructor takes id, label, data and
 * function from its source.
 */
using System;
using System.Collections.Generic;

using Renledex.Time;

namespace Renledex.Entity
{
    [Serializable]
    public class DynamicEntity<T> : AbstractEntity<T>
    {
        public Renledex.Time.List<T> data;
        /// <summary>
        /// Called with the lower value, the upper value and the fraction of the interval elapsed.
        /// </summary>
        public Func<T, T, double, T> interpFunction;

        // Constructors
        public DynamicEntity() : base()
        {
            interpFunction = Math.Interpolation<T>.StepLow;
        }
        public DynamicEntity(DynamicEntity<T> Entity) : base()
        {
            this.id = Entity.id;
            this.label = Entity.label;
            this.data = Entity.data;
            this.interpFunction = Entity.interpFunction;
        }
        public DynamicEntity(UInt64 Id) : base()
        {
            this.id = Id;
            interpFunction = Math.Interpolation<T>.StepLow;
        }
        public DynamicEntity(UInt64 Id, String Label) : base()
        {
            this.id = Id;
            this.label = Label;
            interpFunction = Math.Interpolation<T>.StepLow;
        }
        public DynamicEntity(UInt64 Id, String Label, Renledex.Time.List<T> Data) : base()
        {
            this.id = Id;
            this.label = Label;
            this.data = Data;
            interpFunction = Math.Interpolation<T>.StepLow;
        }
        override public T GetValue(DateTime t)
        {
            // Grab values bracketing time t
            KeyValuePair<DateTime, T>[] Bounds = data.TimeSegment(t);

            // The fraction is elapsed time over interval length in days, e.g. bounds at day 0 and
            // day 4 with t at day 1 give 1/4 = 0.25.
            TimeSpan TotalTime = Bounds[1].Key - Bounds[0].Key;
            TimeSpan TimePassed = t - Bounds[0].Key;

            // Interpolation between values based on time stamps
            return interpFunction(Bounds[0].Value, Bounds[1].Value, TimePassed.TotalDays / TotalTime.TotalDays);
        }
    }
}

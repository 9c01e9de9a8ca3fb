using System;
using System.Collections.Generic;

namespace Renledex.Time
{
    /// <summary>
    /// Values recorded at points in time, kept in time order.
    /// </summary>
    [Serializable]
    public class List<T> : SortedList<DateTime, T>
    {
        /// <summary>
        /// The recorded values on either side of t; before the first or after the last record
        /// both ends are that record.
        /// </summary>
        public KeyValuePair<DateTime, T>[] TimeSegment(DateTime t)
        {
            int i = 0;
            while (i < Count - 1 && Keys[i + 1] <= t)
                i++;
            int j = Keys[i] < t && i < Count - 1 ? i + 1 : i;
            return new[] { new KeyValuePair<DateTime, T>(Keys[i], Values[i]), new KeyValuePair<DateTime, T>(Keys[j], Values[j]) };
        }
    }
}

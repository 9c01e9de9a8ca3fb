using System.Collections.Generic;

namespace Renledex
{
    public static class ListExtensionMethods
    {
        /// <summary>
        /// Removes the last item and returns it.
        /// </summary>
        public static T PopLast<T>(this List<T> list)
        {
            T last = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            return last;
        }
    }
}

using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Renledex
{
    /// <summary>
    /// Compares objects by reference, whatever their own Equals says.
    /// </summary>
    public class ReferenceEqualityComparer : IEqualityComparer<object>
    {
        public new bool Equals(object x, object y) => ReferenceEquals(x, y);
        public int GetHashCode(object obj) => RuntimeHelpers.GetHashCode(obj);
    }
}

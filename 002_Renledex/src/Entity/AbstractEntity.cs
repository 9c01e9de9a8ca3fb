/*
 * Base for entities with an id and label whose value depends on time.
 */
using System;

namespace Renledex.Entity
{
    [Serializable]
    public abstract class AbstractEntity<T>
    {
        public UInt64 id;
        public String label;

        public abstract T GetValue(DateTime t);
    }
}

/*
 * Property attribute that records, as strings, the names of other properties a property depends
 * on; it may be applied several times to one property and is not inherited by overrides.
 */
using System;

namespace Renledex.Entity
{
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public sealed class DependsOnAttribute : Attribute
    {
        public readonly String[] dependsOnPropertyNames;

        /// <summary>
        /// With params, names are listed directly, e.g. [DependsOn("A", "B")].
        /// </summary>
        public DependsOnAttribute(params String[] dependsOnPropertyNames)
        {
            this.dependsOnPropertyNames = dependsOnPropertyNames;
        }

        // This is a positional argument
        public String[] DependsOnPropertyNames
        {
            get { return dependsOnPropertyNames; }
        }

        // This is a named argument
        public int NamedInt { get; set; }
    }
}

/*
 * Accumulates spring reaction forces of a flexible foundation by location, keeping one running
 * total per load type in a Forces value for each location. AddSpringForce creates a zeroed entry
 * the first time a location is seen and adds into it; GetReactions reads it back, returning all
 * zeros for a location never added.
 */
using System;
using System.Collections.Generic;

namespace SolmeVan.Results
{
    [Serializable]
    public class FlexibleFoundation
    {
        /// <summary>
        /// Keys are exact double values, so a location reached by different arithmetic, such as 0.1
        /// + 0.2 versus 0.3, becomes a separate entry.
        /// </summary>
        public Dictionary<double, Forces> SpringReactionsDictionary;

        public FlexibleFoundation()
        {
            SpringReactionsDictionary = new Dictionary<double, Forces>();
        }

        public void AddSpringForce(double location, double force, ForceTypes type)
        {
            if (!SpringReactionsDictionary.ContainsKey(location))
                SpringReactionsDictionary.Add(location, new Forces());

            Forces f = SpringReactionsDictionary[location];
            if (type == ForceTypes.DL)
                f.DL += force;
            else if (type == ForceTypes.DW)
                f.DW += force;
            else if (type == ForceTypes.EH)
                f.EH += force;
            else if (type == ForceTypes.EV)
                f.EV += force;
            else if (type == ForceTypes.LL)
                f.LL += force;
            else if (type == ForceTypes.LS)
                f.LS += force;
            else if (type == ForceTypes.WA)
                f.WA += force;

            // Forces is a struct, so f is a copy; without this write-back the addition would be
            // lost.
            SpringReactionsDictionary[location] = f;
        }
        public Forces GetReactions(double location)
        {
            if (SpringReactionsDictionary.ContainsKey(location))
            {
                return SpringReactionsDictionary[location];
            }
            else
                return new Forces();
        }

        [Serializable]
        public struct Forces
        {
            public double DL;
            public double DW;
            public double EV;
            public double EH;
            public double LS;
            public double WA;
            public double LL;
        }

        [Serializable]
        public enum ForceTypes
        {
            DL,
            DW,
            EV,
            EH,
            LS,
            WA,
            LL,
        }
    }
}

using System;

namespace SolmeVan
{
    /// <summary>
    /// When live load may be neglected for deep fills (LRFD 3.6.1.2.6, Standard 6.4.2).
    /// </summary>
    [Serializable]
    public class NeglectLiveLoadOptions
    {
        /// <summary>
        /// Neglect live load where the fill is more than 8 ft and exceeds the span of a single cell,
        /// or the distance between the faces of the end walls of several cells.
        /// </summary>
        public bool DepthsGreaterThan8FeetOrSpanLength;

        /// <summary>
        /// Spans in feet; designSpan is the centre-line span, so the walls between cells count as
        /// designSpan - clearSpan each.
        /// </summary>
        public bool NeglectLiveLoad(double fillDepth, double clearSpan, double designSpan, int numberOfBoxes)
        {
            if (!DepthsGreaterThan8FeetOrSpanLength || fillDepth <= 8.0)
                return false;
            double span = numberOfBoxes * clearSpan + (numberOfBoxes - 1) * (designSpan - clearSpan);
            return fillDepth > span;
        }
    }
}

/*
 * Lays out evenly spaced straight bars between two rails. Spacing is measured along a rail
 * averaged from the two rails' ends, and each chosen fraction is applied to both rails, so each
 * bar runs from a point on the start rail to the matching point on the end rail. With only two
 * points per path, LayoutRail builds every bar as a single straight sweep.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVan
{
    /// <summary>
    /// general member to represent a straight area in plan that require circular bars to lay out over the surface
    /// </summary>
    public class LayoutRegion : ILayout
    {
        public LayoutRail startRail = new LayoutRail() ;
        public LayoutRail endRail = new LayoutRail();

        public EntityList LayoutBars(double diameter, double spacing)
        {
            // averaging methodology
            LayoutRail average = LayoutRail.Average(startRail, endRail);
            double regionLen = average.Length() / 2;

            // Fractions are mirrored about 0.5: when the whole number of spacings in half the
            // length is odd a bar sits at the centre, otherwise the nearest pair sits half a
            // spacing either side of it; a zero-length average rail yields no bars.
            bool even = ((int)(regionLen / spacing)) % 2 == 1; 
            List<double> barLocations = new List<double>();

            double loc = regionLen;
            if (even)
            {
                barLocations.Add(0.5);
                loc -= spacing;
            }
            else
            {
                loc -= spacing / 2;
            }

            while (loc > 0)
            {
                barLocations.Add(loc / (2 * regionLen));
                barLocations.Add(1.0 - (loc / (2 * regionLen)));

                loc -= spacing;
            }
            List<List<Point3D>> barPaths = LayoutRail.GetBarPath(new List<LayoutRail> { startRail, endRail }, barLocations);
            EntityList barEntities = LayoutRail.CreateEntities(barPaths, diameter);
            return barEntities; 
        }
    }
}

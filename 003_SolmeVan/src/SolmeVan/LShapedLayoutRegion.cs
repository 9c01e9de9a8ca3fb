/*
 * Lays out evenly spaced bars across an L-shaped region described by three straight rails. Bar
 * positions are picked as fractions of the bend rail's length, and each fraction is applied to the
 * start, bend and end rails in turn, so every bar passes through one point on each rail in that
 * order. LayoutRail then turns those three-point paths into bent swept solids.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Collections.Generic;

namespace SolmeVan
{
    public class LShapedLayoutRegion : ILayout
    {
        public LayoutRail startRail = new LayoutRail();
        public LayoutRail bendRail = new LayoutRail();
        public LayoutRail endRail = new LayoutRail();

        public EntityList LayoutBars(double diameter, double spacing)
        {
            LayoutRail critRail = bendRail;
            double regionLen = critRail.Length() / 2;

            // Worked example: a bend rail of length 10 with spacing 2 gives regionLen 5 and
            // (int)2.5 = 2, so the else branch runs and loc steps 4 then 2, adding fractions 0.4,
            // 0.6, 0.2 and 0.8.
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
            List<List<Point3D>> barPaths = LayoutRail.GetBarPath(new List<LayoutRail> { startRail, bendRail, endRail }, barLocations);
            EntityList barEntities = LayoutRail.CreateEntities(barPaths, diameter);
            return barEntities;
        }
    }
}

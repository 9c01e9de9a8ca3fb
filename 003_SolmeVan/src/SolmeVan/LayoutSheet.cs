using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Collections.Generic;

namespace SolmeVan
{
    /// <summary>
    /// general member to represent an arbitrary number of points encapsulating straight AND curved line segments in plan
    /// layout sheet can contain members with a different MeshZone numbers
    /// </summary>
    public class LayoutSheet
    {
        /// <summary>
        /// Always holds one more point than zones; zones[i] covers the run from locations[i] to
        /// locations[i + 1].
        /// </summary>
        private List<Point2D> locations = new List<Point2D>(); //ordered, two-dimensional locations that denote the start and end of each type of member in plan
        private readonly List<MeshZone> zones = new List<MeshZone>(); //zone at each point denoted in locations
        public LayoutSheet(Point2D start)
        {
            locations.Add(start);
        }
        /// <summary>
        /// The zone applies to the stretch ending at end.
        /// </summary>
        public void AddZone(Point2D end, MeshZone zone)
        {
            locations.Add(end);
            zones.Add(zone);
        }
    }
}

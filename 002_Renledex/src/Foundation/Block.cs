using System;
using Renledex.Geometry;
using Renledex.Force;
using Renledex.Material;
using Renledex.LinAlg;

namespace Renledex.Foundation {
    /// <summary>
    /// WaterBlock is a collection of things (Polygon and Water) that when assembled represents the mass of water that is acted upon by weight and pressure loading
    /// </summary>
    [Serializable]
    public class WaterBlock{
        public Polygon polygon;
        public Water waterProps;

        /// <summary>
        /// Constructor for a water block
        /// </summary>
        public WaterBlock() {
            polygon = new Polygon();
            waterProps = new Water();
        }

        /// <summary>
        /// Constructor for a water block
        /// </summary>
        public WaterBlock(Polygon poly, Water Water) {
            polygon = poly;
            waterProps = Water;
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        public WaterBlock(WaterBlock SB) {
            // The copy shares the same Polygon and Water objects as the source, so changing one
            // block's geometry also changes the other.
            polygon = SB.polygon;
            waterProps = SB.waterProps;
        }

        /// <summary>
        /// Calculates the self-weight of the water block and places it in the 'weight' variable. For the time being this force acts at the centroid of the polygon that defines the water block
        /// </summary>
        public void SelfWeight(ref Vector weight, ref Point loc) {
            Double area = polygon.Area();
            polygon.Centroid(ref loc);
            weight.data[0] = 0.0;
            weight.data[2] = 0.0;
            // Self-weight is area times unit weight in Y only, with the X and Z components zeroed.
            // The area's sign follows whatever Polygon.Area returns, and the sign is not changed
            // here.
            weight.data[1] = area * waterProps.unitWeight;
        }

        /// <summary>
        /// Calculates the pressure on any point of the WaterBlock at the elevation provided. Arbitrarily sets the polygon ymax as the water surface
        /// </summary>
        public Double Pressure(Double elevation) {
            // Seeds the search with the first edge, so the polygon needs at least one edge or this
            // indexing throws. Only each edge's first point is compared, which covers every vertex
            // when the edges form a closed loop.
            Double maxY = polygon.edges[0].pts[0].Y;
            foreach (Edge e in polygon.edges) {
                if (e.pts[0].Y >= maxY)
                    maxY = e.pts[0].Y;
            }

            // Depth is measured down from the highest edge start point, which is taken as the
            // water surface. At or above that surface the result is 0, so it is never negative.
            // Example: maxY 10, elevation 4, unit weight 9.81 gives 9.81 * 6 = 58.86.
            if (maxY < elevation)
                return 0;
            else 
                return (-1.0) * waterProps.unitWeight * (elevation - maxY);
        }
    }

    /// <summary>
    /// SoilBlock is a collection of things (Polygon and Soil) that when assembled represents the mass of soil that is acted upon by weight and pressure loading
    /// </summary>
    [Serializable]
    public class SoilBlock {
        public Polygon polygon;
        public Soil soilProps;

        /// <summary>
        /// Constructor for a soil block
        /// </summary>
        public SoilBlock() {
            polygon = new Polygon();
            soilProps = new Soil();
        }

        /// <summary>
        /// Constructor for a soil block
        /// </summary>
        public SoilBlock(Polygon poly, Soil soil) {
            polygon = poly;
            soilProps = soil;
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        public SoilBlock(SoilBlock SB) {
            // The copy shares the Polygon and Soil objects with the source.
            polygon = SB.polygon;
            soilProps = SB.soilProps;
        }

        /// <summary>
        /// Calculates the self-weight of the soil block and places it in the 'weight' variable. For the time being this force acts at the centroid of the polygon that defines the soil block
        /// </summary>
        public void SelfWeight(ref Vector weight, ref Point loc) {
            Double area = polygon.Area();
            polygon.Centroid(ref loc);
            weight.data[0] = 0.0;
            weight.data[2] = 0.0;
            weight.data[1] = area * soilProps.unitWeight;
        }

        /// <summary>
        /// Calculates the pressure on any point of the SoilBlock embedded in a surface defined by Line 'surface'
        /// </summary>
        public DistributedLoad Pressure(LineSegment ls, Geometry.Line surface)
        {
            DistributedLoad dist = new DistributedLoad();
            dist.startLoad.location = ls.pts[0];
            dist.endLoad.location = ls.pts[1];
            // The surface is evaluated at each end's X, so the depth is vertical, not normal to
            // the edge.
            Geometry.Point tempPt = surface.EvalX(dist.startLoad.location.X);
            // The sign flip makes the load negative when the surface lies above the point, so
            // pressure acts downward. Example: surface at Y 5, point at Y 2, unit weight 18 gives
            // -54. A point above the surface gets a positive value; nothing clamps it.
            dist.startLoad.yComponent = -1.0 * (tempPt.Y - dist.startLoad.location.Y) * soilProps.unitWeight;
            tempPt = surface.EvalX(dist.endLoad.location.X);
            dist.endLoad.yComponent = -1.0 * (tempPt.Y - dist.endLoad.location.Y) * soilProps.unitWeight;

            return dist;
        }
    }
}

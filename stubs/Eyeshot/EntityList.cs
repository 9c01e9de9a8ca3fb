// Stand-in for devDept Eyeshot (a commercial 3D/CAD viewport, not served): only the types and members the program uses.
using System.Collections.Generic;
using devDept.Eyeshot.Entities;

namespace devDept.Eyeshot
{
    /// <summary>A list of entities, as Eyeshot's viewport holds them.</summary>
    public class EntityList : List<Entity>
    {
    }
}

namespace devDept.Eyeshot.Entities
{
    /// <summary>Base of every drawable entity.</summary>
    public class Entity
    {
    }
}

namespace devDept.Geometry
{
    /// <summary>A point in the plane.</summary>
    public class Point2D
    {
        public double X, Y;
    }
}

namespace devDept.Graphics
{
    public enum projectionType { Perspective, Orthographic }
}

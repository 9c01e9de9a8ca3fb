/*
 * Holds the state shared by every drawable element: layer, id, type, extents, visibility and
 * highlight flags, and optional material and draw-type overrides. Each setter stores its value and
 * raises a matching flag, which tells a subclass's DrawElement to use the element's value instead
 * of the layer default.
 */
using System;

namespace CYLEBEX
{
    /// <summary>
    /// Base class for elements drawn in the 3d graphics window
    /// </summary>
    public class MyElement
    {
        public bool _added = false;
        public bool _visible = false;
        public bool _highlighted = false;

        public UInt32 _layer;
        public Int64 _id;
        public APP.ElementType _elementtype;
        /// <summary>
        /// Subclasses fill these extents. Element sets them from its vertex coordinates in Init.
        /// </summary>
        public float _xmin, _xmax, _ymin, _ymax, _zmin, _zmax;

        public bool _colorSet = false;
        public bool _specularSet = false;
        public bool _shininessSet = false;
        /// <summary>
        /// The white defaults take effect only once the matching Set flag is raised.
        /// </summary>
        public Vec3 _color = new Vec3(1, 1, 1);
        public Vec3 _specular = new Vec3(1, 1, 1);
        public double _shininess = 1.0;
        public bool _drawTypeSet = false;
        public APP.DrawType _drawType = APP.DrawType.DrawNormal;

        /// <summary>
        /// Empty in the base class, so a plain MyElement draws nothing.
        /// </summary>
        public virtual void DrawElement() { }

        public Int64 GetID() { return _id; }
        public UInt32 GetLayer() { return _layer; }
        public APP.ElementType GetElementType() { return _elementtype; }

        public void SetAdded(bool v) { _added = v; }
        public void SetVisible(bool v) { _visible = v; }
        public bool GetAdded() { return _added; }

        /// <summary>
        /// Each channel is clamped into the range 0 to 1, so SetColor(1.5, -0.2, 0.3) stores (1, 0,
        /// 0.3).
        /// </summary>
        public void SetColor(double r, double g, double b)
        {
            if (r < 0) r = 0;
            if (r > 1) r = 1;
            if (g < 0) g = 0;
            if (g > 1) g = 1;
            if (b < 0) b = 0;
            if (b > 1) b = 1;

            _color.setvals(r, g, b);
            _colorSet = true;
        }
        public void SetSpecular(double r, double g, double b)
        {
            if (r < 0) r = 0;
            if (r > 1) r = 1;
            if (g < 0) g = 0;
            if (g > 1) g = 1;
            if (b < 0) b = 0;
            if (b > 1) b = 1;

            _specular.setvals(r, g, b);
            _specularSet = true;
        }
        public void SetShininess(double s)
        {
            // Only negative values are clamped (to zero), and there is no upper limit.
            if (s < 0) s = 0;

            _shininess = s;
            _shininessSet = true;
        }
        public void SetDrawType(APP.DrawType dtype)
        {
            _drawType = dtype;
            _drawTypeSet = true;
        }

        public void Highlight()
        {
            // DrawElement reads this flag to draw an extra outline in a contrasting colour.
            _highlighted = true;
        }

        public void UnHighlight()
        {
            _highlighted = false;
        }
    }

}

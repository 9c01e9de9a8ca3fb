using System;

namespace CYLEBEX
{
    /// <summary>
    /// A string placed at a point, drawn by APP.DrawText from the font display lists; its
    /// bounding box is the point.
    /// </summary>
    public class Text : MyElement
    {
        private Vec3 _location = new Vec3();
        private Vec3 _rotation = new Vec3();
        private float _size;
        private string _text;

        /// <summary>
        /// coords holds x, y, z; the rotations are degrees about x, y and z in that order.
        /// </summary>
        public void Init(long id, uint layer, float[] coords, string text, float textsize, float rotx, float roty, float rotz, bool do_refresh)
        {
            _elementtype = APP.ElementType.ElementText;
            _location.setvals(coords[0], coords[1], coords[2]);
            _xmin = _xmax = coords[0];
            _ymin = _ymax = coords[1];
            _zmin = _zmax = coords[2];
            _text = text;
            _size = textsize;
            _rotation.setvals(rotx, roty, rotz);
            _id = id;
            _layer = layer;
            _added = do_refresh;
            _visible = do_refresh;
        }

        public void SetSize(float textsize) { _size = textsize; }
        public void SetRotation(float rx, float ry, float rz) { _rotation.setvals(rx, ry, rz); }

        public float GetSize() { return _size; }
        public Vec3 GetRotation() { return _rotation; }
        public Vec3 GetLocation() { return _location; }
        public string GetString() { return _text; }
        public bool GetVisible() { return _visible; }
    }
}

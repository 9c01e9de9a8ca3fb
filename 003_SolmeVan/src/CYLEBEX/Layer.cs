using System;

namespace CYLEBEX
{
    /// <summary>
    /// A drawing layer: its number, the colour, material and draw type its elements fall back to,
    /// and the bounding box of its elements.
    /// </summary>
    public class Layer
    {
        public UInt32 _layer;
        public bool _visible = true;
        public Vec3 _color = new Vec3(1, 1, 1);
        public Vec3 _specular = new Vec3(1, 1, 1);
        public double _shininess = 1.0;
        public APP.DrawType _drawType = APP.DrawType.DrawNormal;

        public bool _bboxSet = false;
        public float _xmin, _xmax, _ymin, _ymax, _zmin, _zmax;

        public Layer(UInt32 layer)
        {
            _layer = layer;
        }

        public void SetColor(float r, float g, float b) { _color.setvals(r, g, b); }
        public void SetSpecular(float r, float g, float b) { _specular.setvals(r, g, b); }
        public void SetShininess(float s) { _shininess = s; }
        public void SetDrawType(APP.DrawType dtype) { _drawType = dtype; }

        /// <summary>
        /// Grows the box to hold the given one; the first call after a reset takes it as it is.
        /// </summary>
        public void UpdateBBox(float xmin, float xmax, float ymin, float ymax, float zmin, float zmax)
        {
            if (!_bboxSet)
            {
                _xmin = xmin; _xmax = xmax;
                _ymin = ymin; _ymax = ymax;
                _zmin = zmin; _zmax = zmax;
                _bboxSet = true;
                return;
            }
            _xmin = Math.Min(_xmin, xmin); _xmax = Math.Max(_xmax, xmax);
            _ymin = Math.Min(_ymin, ymin); _ymax = Math.Max(_ymax, ymax);
            _zmin = Math.Min(_zmin, zmin); _zmax = Math.Max(_zmax, zmax);
        }

        public void ResetBBox()
        {
            _bboxSet = false;
            _xmin = _xmax = _ymin = _ymax = _zmin = _zmax = 0;
        }
    }
}

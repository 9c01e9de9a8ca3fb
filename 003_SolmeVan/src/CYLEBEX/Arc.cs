using System;

namespace CYLEBEX
{
    /// <summary>
    /// A circular arc in the plane z = constant about (x, y, z), from startAngle to endAngle
    /// (radians, counter-clockwise from +x), drawn unlit as short straight lines.
    /// </summary>
    public class Arc : MyElement
    {
        private const int Segments = 32;
        private Vec3 _center = new Vec3();
        private double _radius, _startangle, _endangle;

        /// <summary>
        /// The bounding box holds every drawn point of the arc.
        /// </summary>
        public void Init(long id, uint layer, float x, float y, float z, float radius, float startAngle, float endAngle, bool do_refresh)
        {
            _elementtype = APP.ElementType.ElementCurvedLine;
            _center.setvals(x, y, z);
            _radius = radius;
            _startangle = startAngle;
            _endangle = endAngle;
            _id = id;
            _layer = layer;
            _added = do_refresh;
            _visible = do_refresh;

            _xmin = _xmax = (float)PointX(0);
            _ymin = _ymax = (float)PointY(0);
            _zmin = _zmax = z;
            for (int i = 1; i <= Segments; i++)
            {
                _xmin = Math.Min(_xmin, (float)PointX(i)); _xmax = Math.Max(_xmax, (float)PointX(i));
                _ymin = Math.Min(_ymin, (float)PointY(i)); _ymax = Math.Max(_ymax, (float)PointY(i));
            }
        }

        private double Angle(int i) { return _startangle + (_endangle - _startangle) * i / Segments; }
        private double PointX(int i) { return _center.x() + _radius * Math.Cos(Angle(i)); }
        private double PointY(int i) { return _center.y() + _radius * Math.Sin(Angle(i)); }

        public override void DrawElement()
        {
            if (!APP.GetLayerVisible(_layer) || !_visible)
                return;
            // Negative ids push no pick name, as for the other elements.
            if (_id >= 0)
                GL.glPushName((UInt32)_id);
            Vec3 mycolor = _colorSet ? _color : APP.GetLayerColor(_layer);
            if (_highlighted)
                GL.glColor3d(1.0 - mycolor.x(), 1.0 - mycolor.y(), 1.0 - mycolor.z());
            else
                GL.glColor3d(mycolor.x(), mycolor.y(), mycolor.z());
            GL.glPushAttrib(GL.GL_LIGHTING_BIT);
            GL.glDisable(GL.GL_LIGHTING);
            GL.glBegin(GL.GL_LINES);
            for (int i = 0; i < Segments; i++)
            {
                GL.glVertex3d(PointX(i), PointY(i), _center.z());
                GL.glVertex3d(PointX(i + 1), PointY(i + 1), _center.z());
            }
            GL.glEnd();
            GL.glPopAttrib();
            if (_id >= 0)
                GL.glPopName();
        }
    }
}

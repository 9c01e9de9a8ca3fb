/*
 * Draws a flat reference grid of lines in the plane at a fixed height, spanning rectangular x and
 * z bounds. Init normalises the bounds and the line spacing, SetColor and the visibility setters
 * change what DrawGrid does, and DrawGrid emits nothing while the grid is hidden.
 */
using System;

namespace CYLEBEX
{
    public class Grid
    {
        private float _yheight = 0;
        private float _xmin = -10, _xmax = 10;
        private float _zmin = -10, _zmax = 10;
        private float _resolution = 1;
        private Vec3 _color = new Vec3(0.4, 0.4, 0.4);
        private bool _visible = false;

        public void Init(float y, float xmin, float xmax, float zmin, float zmax, float resolution)
        {
            _yheight = y;
            // Bounds passed in reverse order are swapped, so Init(0, 10, -10, ...) stores -10 as
            // the minimum and 10 as the maximum.
            if (xmin < xmax) { _xmin = xmin; _xmax = xmax; }
            else { _xmin = xmax; _xmax = xmin; }
            if (zmin < zmax) { _zmin = zmin; _zmax = zmax; }
            else { _zmin = zmax; _zmax = zmin; }

            _resolution = resolution;
            float minDist = _xmax - _xmin;
            if ((_zmax - _zmin) < minDist) minDist = _zmax - _zmin;
            // The spacing is capped at the smaller extent. With extents of 20 by 8, a requested
            // resolution of 50 becomes 8.
            if (resolution > minDist) _resolution = minDist;
        }

        public void SetColor(float r, float g, float b)
        {
            if (r < 0) r = 0;
            if (r > 1) r = 1;
            if (g < 0) g = 0;
            if (g > 1) g = 1;
            if (b < 0) b = 0;
            if (b > 1) b = 1;

            _color.setvals(r, g, b);
        }

        public void SetVisible()
        {
            _visible = true;
        }
        public void SetNotVisible()
        {
            _visible = false;
        }

        public void DrawGrid()
        {
            if (!_visible) return;

            GL.glPushAttrib(GLRenderer.GL_LIGHTING_BIT);

            // Lighting is turned off so the grid shows its flat colour, and the pushed attribute
            // restores the previous lighting state afterwards.
            GL.glDisable(GLRenderer.GL_LIGHTING);

            GL.glColor3d(_color.x(), _color.y(), _color.z());
            GL.glBegin(GLRenderer.GL_LINES);
            
            // Lines run from the minimum edge in steps of the spacing, and then one more line is
            // drawn at the maximum edge. With extent 20 and spacing 3, ceil(6.67) = 7 lines are
            // drawn at -10, -7, ..., 8, followed by the edge line at 10.
            int ncol = (int)Math.Ceiling((_xmax - _xmin) / _resolution);
            float x = _xmin;
            for (int i = 0; i < ncol; i++) 
            {
                GL.glVertex3f(x, _yheight, _zmin);
                GL.glVertex3f(x, _yheight, _zmax);
                x += _resolution;
            }
            GL.glVertex3f(_xmax, _yheight, _zmin);
            GL.glVertex3f(_xmax, _yheight, _zmax);

            ncol = (int)Math.Ceiling((_zmax - _zmin) / _resolution);
            x = _zmin;
            for (int i = 0; i < ncol; i++)
            {
                GL.glVertex3f(_xmin, _yheight, x);
                GL.glVertex3f(_xmax, _yheight, x);
                x += _resolution;
            }
            GL.glVertex3f(_xmin, _yheight, _zmax);
            GL.glVertex3f(_xmax, _yheight, _zmax);

            GL.glEnd();

            GL.glPopAttrib();
        }

    }
}

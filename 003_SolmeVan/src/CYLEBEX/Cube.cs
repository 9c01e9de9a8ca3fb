/*
 * Models a rectangular box whose corner sits at a point and which turns about an axis through that
 * corner. Init stores the corner, edge lengths and rotation, and caches world bounds. DrawElement
 * renders the box with OpenGL each frame. Colour and draw type come from the element's own
 * settings or its layer. It then draws a filled pass, an outline pass, or both when highlighted,
 * inside a selection name when the id is not negative.
 */
using System;

namespace CYLEBEX
{
	public class Cube : MyElement
	{
		/// <summary>
		/// Local vertex (0,0,0) maps to _origin, and the rotation pivots about it.
		/// </summary>
		private Vec3 _origin = new Vec3();
		private Vec3 _size = new Vec3();
		private Vec3 _rotaxis = new Vec3();
		private double _rotangle;

		/// <summary>
		/// The bounds come from the eight box corners, each rotated about _origin as when drawn.
		/// Because min and max are taken per axis, negative sizes still give ordered bounds. With
		/// rotdeg 0, x = 1 and sizex = 2, the x bounds are 1..3.
		/// </summary>
		public void Init(long id, uint layer, double x, double y, double z,
			double sizex, double sizey, double sizez, double rotdeg, double rotx, double roty, double rotz, bool do_refresh)
		{
			_elementtype = APP.ElementType.ElementCube;
			_origin.setvals(x, y, z);
			_size.setvals(sizex, sizey, sizez);
			_rotangle = rotdeg;
			_rotaxis.setvals(rotx, roty, rotz);
			_id = id;
			_layer = layer;
			// _added and _visible both follow do_refresh, so DrawElement skips an element built
			// with do_refresh false until _visible becomes true.
			_added = do_refresh;
			_visible = do_refresh;

			Matrix m1 = new Matrix();
			// The bounds matrix gets the angle as a float in radians, while DrawElement passes the
			// double degrees straight to glRotated.
			m1.makeRotate(Trackball.deg2rad((float)rotdeg), rotx, roty, rotz);

			Vec3 v1 = new Vec3();
			v1.setvals(x, y, z);
			Vec3 vt = m1.preMult(v1);
			// Shift that moves corners rotated about the world origin to rotation about _origin.
			double offx = x - vt.x(), offy = y - vt.y(), offz = z - vt.z();
			// Seeding min and max with the first corner means each later corner can only widen the
			// range; the blocks below repeat the same six tests for the other seven corners.
			double newx1 = vt.x(), newx2 = vt.x(), newy1 = vt.y(), newy2 = vt.y(), newz1 = vt.z(), newz2 = vt.z();

			v1.setvals(x + sizex, y, z);
			vt = m1.preMult(v1);
			if (vt.x() < newx1)
				newx1 = vt.x();
			if (vt.x() > newx2)
				newx2 = vt.x();
			if (vt.y() < newy1)
				newy1 = vt.y();
			if (vt.y() > newy2)
				newy2 = vt.y();
			if (vt.z() < newz1)
				newz1 = vt.z();
			if (vt.z() > newz2)
				newz2 = vt.z();

			v1.setvals(x, y + sizey, z);
			vt = m1.preMult(v1);
			if (vt.x() < newx1)
				newx1 = vt.x();
			if (vt.x() > newx2)
				newx2 = vt.x();
			if (vt.y() < newy1)
				newy1 = vt.y();
			if (vt.y() > newy2)
				newy2 = vt.y();
			if (vt.z() < newz1)
				newz1 = vt.z();
			if (vt.z() > newz2)
				newz2 = vt.z();

			v1.setvals(x + sizex, y + sizey, z);
			vt = m1.preMult(v1);
			if (vt.x() < newx1)
				newx1 = vt.x();
			if (vt.x() > newx2)
				newx2 = vt.x();
			if (vt.y() < newy1)
				newy1 = vt.y();
			if (vt.y() > newy2)
				newy2 = vt.y();
			if (vt.z() < newz1)
				newz1 = vt.z();
			if (vt.z() > newz2)
				newz2 = vt.z();

			v1.setvals(x, y, z + sizez);
			vt = m1.preMult(v1);
			if (vt.x() < newx1)
				newx1 = vt.x();
			if (vt.x() > newx2)
				newx2 = vt.x();
			if (vt.y() < newy1)
				newy1 = vt.y();
			if (vt.y() > newy2)
				newy2 = vt.y();
			if (vt.z() < newz1)
				newz1 = vt.z();
			if (vt.z() > newz2)
				newz2 = vt.z();

			v1.setvals(x + sizex, y, z + sizez);
			vt = m1.preMult(v1);
			if (vt.x() < newx1)
				newx1 = vt.x();
			if (vt.x() > newx2)
				newx2 = vt.x();
			if (vt.y() < newy1)
				newy1 = vt.y();
			if (vt.y() > newy2)
				newy2 = vt.y();
			if (vt.z() < newz1)
				newz1 = vt.z();
			if (vt.z() > newz2)
				newz2 = vt.z();

			v1.setvals(x, y + sizey, z + sizez);
			vt = m1.preMult(v1);
			if (vt.x() < newx1)
				newx1 = vt.x();
			if (vt.x() > newx2)
				newx2 = vt.x();
			if (vt.y() < newy1)
				newy1 = vt.y();
			if (vt.y() > newy2)
				newy2 = vt.y();
			if (vt.z() < newz1)
				newz1 = vt.z();
			if (vt.z() > newz2)
				newz2 = vt.z();

			v1.setvals(x + sizex, y + sizey, z + sizez);
			vt = m1.preMult(v1);
			if (vt.x() < newx1)
				newx1 = vt.x();
			if (vt.x() > newx2)
				newx2 = vt.x();
			if (vt.y() < newy1)
				newy1 = vt.y();
			if (vt.y() > newy2)
				newy2 = vt.y();
			if (vt.z() < newz1)
				newz1 = vt.z();
			if (vt.z() > newz2)
				newz2 = vt.z();

			_xmin = (float)(newx1 + offx);
			_xmax = (float)(newx2 + offx);
			_ymin = (float)(newy1 + offy);
			_ymax = (float)(newy2 + offy);
			_zmin = (float)(newz1 + offz);
			_zmax = (float)(newz2 + offz);

			
		}
		public override void DrawElement()
		{
			// The element draws only when both its layer is visible and its own _visible flag is
			// set; a hidden layer hides it whatever _visible says.
			bool do_draw = false;

			if (APP.GetLayerVisible(_layer))
			{

				do_draw = _visible;

			}
			if (do_draw)
			{
				// A non-negative id becomes the OpenGL selection name so picking can report this
				// element; negative ids draw unnamed, and the pop at the end repeats the same test
				// to stay paired.
				if (_id >= 0)
				{
					UInt32 gl_id;
					gl_id = (UInt32)_id;
					GL.glPushName(gl_id);
				}
				Vec3 mycolor;
				if (_colorSet)
				{
					mycolor = _color;
				}
				else
				{
					mycolor = APP.GetLayerColor(_layer);
				}
				APP.DrawType dtype = APP.GetLayerDrawType(_layer);
				// The element's own draw type overrides only a DrawNormal layer, so a layer set to
				// wireframe keeps every element on it in wireframe.
				if (dtype == APP.DrawType.DrawNormal)
				{
					if (_drawTypeSet)
					{
						dtype = _drawType;
					}
				}

				if (dtype == APP.DrawType.DrawNormal)
				{
					GL.glColor3d(mycolor.x(), mycolor.y(), mycolor.z());
					GL.glMatrixMode(GL.GL_MODELVIEW);
					GL.glPushMatrix();
					// Loading identity replaces the current modelview, so the box is placed by
					// _origin and the rotation alone; the push and pop restore the caller's
					// matrix.
					GL.glLoadIdentity();
					GL.glTranslated(_origin.x(), _origin.y(), _origin.z());
					GL.glRotated(_rotangle, _rotaxis.x(), _rotaxis.y(), _rotaxis.z());
					GL.glBegin(GL.GL_QUADS);
					// Each face gets its outward normal. With positive sizes its vertices run
					// counter-clockwise seen from outside, e.g. the +z face goes (0,0,z), (x,0,z),
					// (x,y,z), (0,y,z).
					GL.glNormal3d(0.0, 0.0, 1.0);
					GL.glVertex3d(0.0, 0.0, _size.z());
					GL.glVertex3d(_size.x(), 0.0, _size.z());
					GL.glVertex3d(_size.x(), _size.y(), _size.z());
					GL.glVertex3d(0.0, _size.y(), _size.z());

					GL.glNormal3d(1.0, 0.0, 0.0);
					GL.glVertex3d(_size.x(), 0.0, _size.z());
					GL.glVertex3d(_size.x(), 0.0, 0.0);
					GL.glVertex3d(_size.x(), _size.y(), 0.0);
					GL.glVertex3d(_size.x(), _size.y(), _size.z());

					GL.glNormal3d(0.0, 0.0, -1.0);
					GL.glVertex3d(_size.x(), 0.0, 0.0);
					GL.glVertex3d(0.0, 0.0, 0.0);
					GL.glVertex3d(0.0, _size.y(), 0.0);
					GL.glVertex3d(_size.x(), _size.y(), 0.0);

					GL.glNormal3d(-1.0, 0.0, 0.0);
					GL.glVertex3d(0.0, 0.0, 0.0);
					GL.glVertex3d(0.0, 0.0, _size.z());
					GL.glVertex3d(0.0, _size.y(), _size.z());
					GL.glVertex3d(0.0, _size.y(), 0.0);

					GL.glNormal3d(0.0, 1.0, 0.0);
					GL.glVertex3d(0.0, _size.y(), _size.z());
					GL.glVertex3d(_size.x(), _size.y(), _size.z());
					GL.glVertex3d(_size.x(), _size.y(), 0.0);
					GL.glVertex3d(0.0, _size.y(), 0.0);

					GL.glNormal3d(0.0, -1.0, 0.0);
					GL.glVertex3d(0.0, 0.0, 0.0);
					GL.glVertex3d(_size.x(), 0.0, 0.0);
					GL.glVertex3d(_size.x(), 0.0, _size.z());
					GL.glVertex3d(0.0, 0.0, _size.z());
					GL.glEnd();
					GL.glPopMatrix();
				}
				// Highlighting adds this outline even in DrawNormal, so a highlighted box is drawn
				// twice, surfaces first and then edges over them.
				if (dtype == APP.DrawType.DrawWireFrame || _highlighted)
				{
					// The polygon and lighting groups, and the enable group when highlighted, are
					// pushed in that order and popped in reverse below; pushes and pops must stay
					// matched.
					GL.glPushAttrib(GL.GL_POLYGON_BIT);
					GL.glPolygonMode(GL.GL_FRONT, GL.GL_LINE);
					GL.glPushAttrib(GL.GL_LIGHTING_BIT);
					// With lighting off the lines take the flat glColor, which is why this pass
					// sends no normals.
					GL.glDisable(GL.GL_LIGHTING);
					if (_highlighted)
					{
						double red, green, blue;
						// Each channel is inverted for contrast, but a value in 0.4..0.6 would
						// barely change, so it is pushed to an extreme instead: colour (0.2, 0.5,
						// 0.55) gives red 0.8, green 1.0 and blue 0.0.
						if (mycolor.x() < 0.4 || mycolor.x() > 0.6)
							red = 1.0 - mycolor.x();
						else
							if (mycolor.x() > 0.5)
							red = 0.0;
						else
							red = 1.0;
						if (mycolor.y() < 0.4 || mycolor.y() > 0.6)
							green = 1.0 - mycolor.y();
						else
							if (mycolor.y() > 0.5)
							green = 0.0;
						else
							green = 1.0;
						if (mycolor.z() < 0.4 || mycolor.z() > 0.6)
							blue = 1.0 - mycolor.z();
						else
							if (mycolor.z() > 0.5)
							blue = 0.0;
						else
							blue = 1.0;

						GL.glColor3d(red, green, blue);

						GL.glPushAttrib(GL.GL_ENABLE_BIT);
						// A negative polygon offset pulls the line-mode faces toward the viewer so
						// the depth test does not hide them behind the filled faces drawn just
						// before.
						GL.glEnable(GL.GL_POLYGON_OFFSET_LINE);
						GL.glPolygonOffset(-1.0f, -1.0f);
					}
					else
					{
						GL.glColor3d(mycolor.x(), mycolor.y(), mycolor.z());
					}
					GL.glMatrixMode(GL.GL_MODELVIEW);
					GL.glPushMatrix();
					GL.glLoadIdentity();
					GL.glTranslated(_origin.x(), _origin.y(), _origin.z());
					GL.glRotated(_rotangle, _rotaxis.x(), _rotaxis.y(), _rotaxis.z());
					GL.glBegin(GL.GL_QUADS);
					GL.glVertex3d(0.0, 0.0, _size.z());
					GL.glVertex3d(_size.x(), 0.0, _size.z());
					GL.glVertex3d(_size.x(), _size.y(), _size.z());
					GL.glVertex3d(0.0, _size.y(), _size.z());
					GL.glVertex3d(_size.x(), 0.0, _size.z());
					GL.glVertex3d(_size.x(), 0.0, 0.0);
					GL.glVertex3d(_size.x(), _size.y(), 0.0);
					GL.glVertex3d(_size.x(), _size.y(), _size.z());
					GL.glVertex3d(_size.x(), 0.0, 0.0);
					GL.glVertex3d(0.0, 0.0, 0.0);
					GL.glVertex3d(0.0, _size.y(), 0.0);
					GL.glVertex3d(_size.x(), _size.y(), 0.0);
					GL.glVertex3d(0.0, 0.0, 0.0);
					GL.glVertex3d(0.0, 0.0, _size.z());
					GL.glVertex3d(0.0, _size.y(), _size.z());
					GL.glVertex3d(0.0, _size.y(), 0.0);

					GL.glVertex3d(0.0, _size.y(), _size.z());
					GL.glVertex3d(_size.x(), _size.y(), _size.z());
					GL.glVertex3d(_size.x(), _size.y(), 0.0);
					GL.glVertex3d(0.0, _size.y(), 0.0);
					GL.glVertex3d(0.0, 0.0, 0.0);
					GL.glVertex3d(_size.x(), 0.0, 0.0);
					GL.glVertex3d(_size.x(), 0.0, _size.z());
					GL.glVertex3d(0.0, 0.0, _size.z());
					GL.glEnd();
					if (_highlighted)
					{
						GL.glPopAttrib();

					}
					GL.glPopAttrib();
					GL.glPopAttrib();
					GL.glPopMatrix();
		
				}
				if (_id >= 0)
				{
					GL.glPopName();
				}
			}
		}
	}
}

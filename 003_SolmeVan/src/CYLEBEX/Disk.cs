/*
 * Holds a flat disc or ring placed at a centre and turned about an axis, and draws it with one GLU
 * quadric. Init stores the geometry and sets the quadric's orientation and normals. DrawElement
 * resolves colour and draw type like the other shapes but renders only in DrawNormal, so a
 * wireframe draw type or a highlight adds nothing beyond the selection name.
 */
using System;

namespace CYLEBEX
{
	public class Disk : MyElement
	{
		private Vec3 _center = new Vec3();
		private double _rotangle;
		private Vec3 _rotaxis = new Vec3();
		private double _innerradius;
		private double _outerradius;

		private IntPtr _qobjdisk = GLU.gluNewQuadric();

		public void Init(long id, uint layer, double innerradius, double outerradius, double x, double y, double z, double rotdeg, double rotx, double roty, double rotz, bool do_refresh)
		{
			GLU.gluQuadricOrientation(_qobjdisk, GLU.GLU_OUTSIDE);
			GLU.gluQuadricNormals(_qobjdisk, GLU.GLU_SMOOTH);

			_elementtype = APP.ElementType.ElementDisk;
			_center.setvals(x, y, z);
			_rotangle = rotdeg;
			_rotaxis.setvals(rotx, roty, rotz);
			_id = id;
			_layer = layer;
			_added = do_refresh;
			_visible = do_refresh;
			_innerradius = innerradius;
			_outerradius = outerradius;
		}
		public override void DrawElement()
		{
			bool do_draw = false;

			if (APP.GetLayerVisible(_layer))
			{

				do_draw = _visible;


			}
			if (do_draw)
			{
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
				if (dtype == APP.DrawType.DrawNormal)
				{
					if (_drawTypeSet)
					{
						dtype = _drawType;
					}
				}

				if (dtype == APP.DrawType.DrawNormal)
				{
					GLU.gluQuadricDrawStyle(_qobjdisk, GLU.GLU_FILL);

					GL.glColor3d(mycolor.x(), mycolor.y(), mycolor.z());
					GL.glMatrixMode(GL.GL_MODELVIEW);
					GL.glPushMatrix();
					GL.glLoadIdentity();
					GL.glTranslated(_center.x(), _center.y(), _center.z());
					GL.glRotated(_rotangle, _rotaxis.x(), _rotaxis.y(), _rotaxis.z());
					// The disc lies in its local z = 0 plane before rotation. An inner radius of 0
					// gives a solid disc and a larger one leaves a hole; it uses 32 slices around
					// and 1 ring.
					GLU.gluDisk(_qobjdisk, _innerradius, _outerradius, 32, 1);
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

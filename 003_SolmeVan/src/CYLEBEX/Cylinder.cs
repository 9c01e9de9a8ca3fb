/*
 * Models a capped cylinder whose top and bottom radii may differ. Init stores radii, height,
 * placement and rotation, configures three GLU quadric objects and caches world bounds;
 * DrawElement renders the shape. The body, bottom cap and top cap each have their own quadric, so
 * switching the body to line style leaves the caps' style alone. The element's own rotation is
 * applied in the GLU frame, where height runs along z. A -90 degree turn about x then stands the
 * height along world y, and Init computes bounds in the same order.
 */
using System;


namespace CYLEBEX
{
	public class Cylinder : MyElement
	{
		private Vec3 _location = new Vec3();
		private double _toprad;
		private double _botrad;
		private double _height;
		private Vec3 _rotaxis = new Vec3();
		private double _rotangle;

		/// <summary>
		/// The quadrics are created with each instance; Init configures them and DrawElement reuses
		/// them every frame.
		/// </summary>
		private IntPtr _qobjcyl = GLU.gluNewQuadric();
		private IntPtr _qobjtop = GLU.gluNewQuadric();
		private IntPtr _qobjbot = GLU.gluNewQuadric();

		/// <summary>
		/// rotdeg is in degrees about the axis (rotx, roty, rotz). The bounds come from the eight
		/// corners of the squares around the bottom and top circles. Each corner is turned by
		/// rotdeg, then turned -90 degrees about x, then offset by (x, y, z). With botrad 1, toprad
		/// 0.5 and height 4, the corners span x and y from -1 to 1 and z from 0 to 4 before
		/// rotation.
		/// </summary>
		public void Init(long id, uint layer, double toprad, double botrad, double height, double x, double y, double z, double rotdeg, double rotx, double roty, double rotz, bool do_refresh)
		{
			// Outward orientation and smooth normals are set only here, so the quadrics carry them
			// only once Init has run.
			GLU.gluQuadricOrientation(_qobjcyl, GLU.GLU_OUTSIDE);
			GLU.gluQuadricOrientation(_qobjtop, GLU.GLU_OUTSIDE);
			GLU.gluQuadricOrientation(_qobjbot, GLU.GLU_OUTSIDE);
			GLU.gluQuadricNormals(_qobjcyl, GLU.GLU_SMOOTH);
			GLU.gluQuadricNormals(_qobjtop, GLU.GLU_SMOOTH);
			GLU.gluQuadricNormals(_qobjbot, GLU.GLU_SMOOTH);
			_elementtype = APP.ElementType.ElementCylinder;
			_toprad = toprad;
			_botrad = botrad;
			_location.setvals(x, y, z);
			_height = height;
			_rotangle = rotdeg;
			_rotaxis.setvals(rotx, roty, rotz);
			_id = id;
			_layer = layer;
			_added = do_refresh;
			_visible = do_refresh;

			Matrix m1 = new Matrix();
			m1.makeRotate(Trackball.deg2rad((float)rotdeg), rotx, roty, rotz);
			Matrix m2 = new Matrix();
			// A -90 degree turn about x maps local +z to world +y, matching the glRotated(-90, 1,
			// 0, 0) in DrawElement.
			m2.makeRotate(Trackball.deg2rad(-90.0f), 1.0, 0.0, 0.0);

			Vec3 v1 = new Vec3();
			// The bottom square uses botrad at z 0 and the top square toprad at z height, because
			// gluCylinder puts its base radius at z 0 and its top radius at z height.
			v1.setvals(-botrad, -botrad, 0.0);
			Vec3 vt = m1.preMult(v1);
			Vec3 vt2 = m2.preMult(vt);
			vt2.add(x, y, z);
			double newx1 = vt2.x(), newx2 = vt2.x(), newy1 = vt2.y(), newy2 = vt2.y(), newz1 = vt2.z(), newz2 = vt2.z();

			v1.setvals(-botrad, botrad, 0.0);
			vt = m1.preMult(v1);
			vt2 = m2.preMult(vt);
			vt2.add(x, y, z);
			if (vt2.x() < newx1)
				newx1 = vt2.x();
			if (vt2.x() > newx2)
				newx2 = vt2.x();
			if (vt2.y() < newy1)
				newy1 = vt2.y();
			if (vt2.y() > newy2)
				newy2 = vt2.y();
			if (vt2.z() < newz1)
				newz1 = vt2.z();
			if (vt2.z() > newz2)
				newz2 = vt2.z();

			v1.setvals(botrad, -botrad, 0.0);
			vt = m1.preMult(v1);
			vt2 = m2.preMult(vt);
			vt2.add(x, y, z);
			if (vt2.x() < newx1)
				newx1 = vt2.x();
			if (vt2.x() > newx2)
				newx2 = vt2.x();
			if (vt2.y() < newy1)
				newy1 = vt2.y();
			if (vt2.y() > newy2)
				newy2 = vt2.y();
			if (vt2.z() < newz1)
				newz1 = vt2.z();
			if (vt2.z() > newz2)
				newz2 = vt2.z();

			v1.setvals(botrad, botrad, 0.0);
			vt = m1.preMult(v1);
			vt2 = m2.preMult(vt);
			vt2.add(x, y, z);
			if (vt2.x() < newx1)
				newx1 = vt2.x();
			if (vt2.x() > newx2)
				newx2 = vt2.x();
			if (vt2.y() < newy1)
				newy1 = vt2.y();
			if (vt2.y() > newy2)
				newy2 = vt2.y();
			if (vt2.z() < newz1)
				newz1 = vt2.z();
			if (vt2.z() > newz2)
				newz2 = vt2.z();

			v1.setvals(-toprad, -toprad, height);
			vt = m1.preMult(v1);
			vt2 = m2.preMult(vt);
			vt2.add(x, y, z);
			if (vt2.x() < newx1)
				newx1 = vt2.x();
			if (vt2.x() > newx2)
				newx2 = vt2.x();
			if (vt2.y() < newy1)
				newy1 = vt2.y();
			if (vt2.y() > newy2)
				newy2 = vt2.y();
			if (vt2.z() < newz1)
				newz1 = vt2.z();
			if (vt2.z() > newz2)
				newz2 = vt2.z();

			v1.setvals(-toprad, toprad, height);
			vt = m1.preMult(v1);
			vt2 = m2.preMult(vt);
			vt2.add(x, y, z);
			if (vt2.x() < newx1)
				newx1 = vt2.x();
			if (vt2.x() > newx2)
				newx2 = vt2.x();
			if (vt2.y() < newy1)
				newy1 = vt2.y();
			if (vt2.y() > newy2)
				newy2 = vt2.y();
			if (vt2.z() < newz1)
				newz1 = vt2.z();
			if (vt2.z() > newz2)
				newz2 = vt2.z();

			v1.setvals(toprad, -toprad, height);
			vt = m1.preMult(v1);
			vt2 = m2.preMult(vt);
			vt2.add(x, y, z);
			if (vt2.x() < newx1)
				newx1 = vt2.x();
			if (vt2.x() > newx2)
				newx2 = vt2.x();
			if (vt2.y() < newy1)
				newy1 = vt2.y();
			if (vt2.y() > newy2)
				newy2 = vt2.y();
			if (vt2.z() < newz1)
				newz1 = vt2.z();
			if (vt2.z() > newz2)
				newz2 = vt2.z();

			v1.setvals(toprad, toprad, height);
			vt = m1.preMult(v1);
			vt2 = m2.preMult(vt);
			vt2.add(x, y, z);
			if (vt2.x() < newx1)
				newx1 = vt2.x();
			if (vt2.x() > newx2)
				newx2 = vt2.x();
			if (vt2.y() < newy1)
				newy1 = vt2.y();
			if (vt2.y() > newy2)
				newy2 = vt2.y();
			if (vt2.z() < newz1)
				newz1 = vt2.z();
			if (vt2.z() > newz2)
				newz2 = vt2.z();

			// The centre was added to every corner before comparing, so unlike Cube no offset is
			// needed here.
			_xmin = (float)newx1;
			_xmax = (float)newx2;
			_ymin = (float)newy1;
			_ymax = (float)newy2;
			_zmin = (float)newz1;
			_zmax = (float)newz2;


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

				Vec3 myspecular;
				// Specular and shininess use the same fallback as colour: the element's value if
				// set, otherwise the layer's.
				if (_specularSet)
				{
					myspecular = _specular;
				}
				else
				{
					myspecular = APP.GetLayerSpecular(_layer);
				}
				float myshininess;
				if (_shininessSet)
				{
					myshininess = (float)_shininess;
				}
				else
				{
					myshininess = (float)APP.GetLayerShininess(_layer);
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
					// Saving the lighting group lets this element set its own specular and
					// shininess without changing the material for elements drawn later.
					GL.glPushAttrib(GL.GL_LIGHTING_BIT);
					float[] mcolor = new float[4];
					mcolor[0] = (float)myspecular.x();
					mcolor[1] = (float)myspecular.y();
					mcolor[2] = (float)myspecular.z();
					mcolor[3] = 1.0f;
					GL.glMaterialfv(GL.GL_FRONT, GL.GL_SPECULAR, mcolor);
					GL.glMaterialf(GL.GL_FRONT, GL.GL_SHININESS, myshininess);

					// All three quadrics are reset to fill each frame because the wire pass below
					// switches the body quadric to lines.
					GLU.gluQuadricDrawStyle(_qobjcyl, GLU.GLU_FILL);
					GLU.gluQuadricDrawStyle(_qobjtop, GLU.GLU_FILL);
					GLU.gluQuadricDrawStyle(_qobjbot, GLU.GLU_FILL);
					GL.glColor3d(mycolor.x(), mycolor.y(), mycolor.z());
					GL.glMatrixMode(GL.GL_MODELVIEW);
					GL.glPushMatrix();
					GL.glLoadIdentity();
					GL.glTranslated(_location.x(), _location.y(), _location.z());
					GL.glRotated(-90.0, 1.0, 0.0, 0.0);
					GL.glRotated(_rotangle, _rotaxis.x(), _rotaxis.y(), _rotaxis.z());
					// 20 slices around and 1 stack along the height; gluCylinder leaves the ends
					// open, so the two disks below close them.
					GLU.gluCylinder(_qobjcyl, _botrad, _toprad, _height, 20, 1);
					GL.glPushMatrix();
					// gluDisk faces +z, so the bottom cap is turned 180 degrees about x to face
					// away from the body; the inner push and pop keep that turn from reaching the
					// top cap.
					GL.glRotated(180.0, 1.0, 0.0, 0.0);
					GLU.gluDisk(_qobjbot, 0.0, _botrad, 16, 1);
					GL.glPopMatrix();
					// Moves along the local height axis to the top end, where the cap keeps its +z
					// facing.
					GL.glTranslated(0.0, 0.0, _height);
					GLU.gluDisk(_qobjtop, 0.0, _toprad, 16, 1);
					GL.glPopMatrix();
					GL.glPopAttrib();
				}
				if (dtype == APP.DrawType.DrawWireFrame || _highlighted)
				{
					// Only the body is outlined here, with 16 slices instead of 20; the caps are
					// not drawn in this pass.
					GLU.gluQuadricDrawStyle(_qobjcyl, GLU.GLU_LINE);
					if (_highlighted)
					{
						double red, green, blue;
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

						// This enable group stays pushed across the lighting push and pop below
						// and is released by the highlighted pop after the wire pass, so the stack
						// unwinds in reverse order.
						GL.glPushAttrib(GL.GL_ENABLE_BIT);
						GL.glEnable(GL.GL_POLYGON_OFFSET_LINE);
						GL.glPolygonOffset(-1.0f, -1.0f);
					}
					else
					{
						GL.glColor3d(mycolor.x(), mycolor.y(), mycolor.z());
					}
					GL.glPushAttrib(GL.GL_LIGHTING_BIT);
					GL.glDisable(GL.GL_LIGHTING);
					GL.glMatrixMode(GL.GL_MODELVIEW);
					GL.glPushMatrix();
					GL.glLoadIdentity();
					GL.glTranslated(_location.x(), _location.y(), _location.z());
					GL.glRotated(-90.0, 1.0, 0.0, 0.0);
					GL.glRotated(_rotangle, _rotaxis.x(), _rotaxis.y(), _rotaxis.z());
					GLU.gluCylinder(_qobjcyl, _botrad, _toprad, _height, 16, 1);
					GL.glPopMatrix();
					GL.glPopAttrib();
				}
				if (_highlighted)
				{
					GL.glPopAttrib();
				}


				if (_id >= 0)
				{
					GL.glPopName();
				}
			}
		}
	}
}

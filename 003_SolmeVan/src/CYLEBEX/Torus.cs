/*
 * Models a torus, or an arc of one between two angles, around a centre and a rotation axis. Init
 * stores the shape and caches bounds from a box that encloses the full ring. DrawElement
 * tessellates the surface itself with quad strips, computing each vertex and its normal from a
 * tube angle and a ring angle. Only the DrawNormal draw type produces geometry; otherwise only the
 * selection name is pushed and popped.
 */
using System;


namespace CYLEBEX
{
	public class Torus : MyElement
	{
		private Vec3 _center = new Vec3();
		private double _majorradius;
		private double _minorradius;
		/// <summary>
		/// Start and end of the swept arc in radians; DrawElement turns them into ring steps of
		/// 2π/20.
		/// </summary>
		private double _startangle;
		private double _endangle;
		private Vec3 _rotaxis = new Vec3();
		private double _rotangle;


		/// <summary>
		/// The bounds come from the eight corners of the local box from -(majorradius + minorradius)
		/// to majorradius + minorradius in x and y and -minorradius to minorradius in z, each turned
		/// by the rotation and then moved to the centre (x, y, z). With rotdeg 0, majorradius 2,
		/// minorradius 0.5 and centre (1, 0, 0), this gives x -1.5..3.5, y -2.5..2.5 and z -0.5..0.5.
		/// </summary>
		public void Init(long id, uint layer, double majorradius, double minorradius, double startangle, double endangle, double x, double y, double z, double rotdeg, double rotx, double roty, double rotz, bool do_refresh)
		{
			_id = id;
			_elementtype = APP.ElementType.ElementTorus;
			_majorradius = majorradius;
			_minorradius = minorradius;
			_startangle = startangle;
			_endangle = endangle;
			_center.setvals(x, y, z);
			_rotangle = rotdeg;
			_rotaxis.setvals(rotx, roty, rotz);
			_layer = layer;
			_added = do_refresh;
			_visible = do_refresh;

			Matrix m1 = new Matrix();
			m1.makeRotate(Trackball.deg2rad((float)rotdeg), rotx, roty, rotz);

			// ext is the farthest reach from the centre in the ring plane. The box uses it even
			// when startangle and endangle cover only part of the ring.
			double ext = majorradius + minorradius;
			Vec3 v1 = new Vec3();
			v1.setvals(-ext, -ext, -minorradius);
			Vec3 vt = m1.preMult(v1);
			double newx1 = vt.x(), newx2 = vt.x(), newy1 = vt.y(), newy2 = vt.y(), newz1 = vt.z(), newz2 = vt.z();

			v1.setvals(ext, -ext, -minorradius);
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

			v1.setvals(-ext, ext, -minorradius);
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

			v1.setvals(ext, ext, -minorradius);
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

			v1.setvals(-ext, -ext, minorradius);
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

			v1.setvals(ext, -ext, minorradius);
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

			v1.setvals(-ext, ext, minorradius);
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

			v1.setvals(ext, ext, minorradius);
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

			// The corners were rotated about the local origin, so adding the centre afterwards
			// places the box.
			_xmin = (float)(newx1 + x);
			_xmax = (float)(newx2 + x);
			_ymin = (float)(newy1 + y);
			_ymax = (float)(newy2 + y);
			_zmin = (float)(newz1 + z);
			_zmax = (float)(newz2 + z);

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
					int iphi, itheta;
					int nphi = 20;
					int ntheta = 20;
					int l;
					double pi = Math.PI;
					double twopi = 2.0 * pi;
					double x, y, z;
					double v, w;
					// The angles become step indices with ntheta 20. For example startangle π/2
					// gives stip 5, and endangle π gives etip 11. Indices past 19 wrap through
					// itheta % ntheta and repeat earlier positions.
					int stip = (int)(_startangle / twopi * ntheta);
					// Truncating alone would stop short of endangle when it falls between steps,
					// so the +1 reaches the next step: endangle 1.0 gives 1.0 / 2π × 20 ≈ 3.18,
					// which truncates to 3, then becomes 4, i.e. 72 degrees.
					int etip = (int)(_endangle / twopi * ntheta) + 1;
					

					GL.glColor3d(mycolor.x(), mycolor.y(), mycolor.z());
					GL.glMatrixMode(GL.GL_MODELVIEW);
					GL.glPushMatrix();
					GL.glLoadIdentity();
					GL.glTranslated(_center.x(), _center.y(), _center.z());
					GL.glRotated(_rotangle, _rotaxis.x(), _rotaxis.y(), _rotaxis.z());
                   

                // Each pass draws one quad strip between tube steps iphi and iphi + 1, with 20
                // wrapping to 0, running along the ring from stip to etip.
                for (iphi = 0; iphi < ntheta; iphi++)
					{

						GL.glBegin(GL.GL_QUAD_STRIP);
						for (itheta = stip; itheta <= etip; itheta++)
						{
							// l = 1 then 0 gives each ring position two vertices, one on each edge
							// of the band, as a quad strip needs.
							for (l = 1; l >= 0; l--)
							{
								// w and v count steps: the tube angle is w × 2π / 20 and the ring
								// angle v × 2π / 20, so iphi 0, l 1 and itheta 5 give 27 and 90
								// degrees.
								w = ((iphi + l) % nphi + 0.5);
								v = (itheta % ntheta);

								/*  find normals  */

								x = Math.Cos(w * twopi / nphi)
								   * Math.Cos(v * twopi / ntheta);
								// The normal is the unit direction from the tube's centre circle
								// to the surface point, since cos²w (cos²v + sin²v) + sin²w = 1.
								y = Math.Cos(w * twopi / nphi)
									* Math.Sin(v * twopi / ntheta);
								z = Math.Sin(w * twopi / nphi);
								GL.glNormal3d(x, y, z); /*  pass the normal vector  */

								/* same as above with (majorrad + minorrad * cos...  */
								x = (_majorradius + _minorradius * Math.Cos(w * twopi / nphi))
									* Math.Cos(v * twopi / ntheta);
								// The surface point lies on the centre circle of radius
								// _majorradius plus _minorradius along the normal; with both
								// angles at 0 it would be (R + r, 0, 0).
								y = (_majorradius + _minorradius * Math.Cos(w * twopi / nphi))
									* Math.Sin(v * twopi / ntheta);
								z = _minorradius * Math.Sin(w * twopi / nphi);

								GL.glVertex3d(x, y, z);
								/*  both points at the same time  */
							}
						}   /* itheta */
						GL.glEnd();
					}   /* iphi */
					
                

                  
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

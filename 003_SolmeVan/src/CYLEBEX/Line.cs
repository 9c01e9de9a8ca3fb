/*
 * Stores a straight segment between two points and draws it as one unlit line. Init reads six
 * coordinates and orders each axis pair into the cached bounds. DrawElement picks the element or
 * layer colour, swaps in a contrasting colour when highlighted, and draws in the current modelview
 * with no transform of its own.
 */
using System;

namespace CYLEBEX
{
	public class Line : MyElement
	{
		private Vec3 _startpt = new Vec3();
		private Vec3 _endpt = new Vec3();
		/// <summary>
		/// coords holds the start x, y, z then the end x, y, z, so it needs at least six entries;
		/// (3, 0, 0, 1, 2, 0) gives bounds x 1..3, y 0..2 and z 0..0.
		/// </summary>
		public void Init(long id, uint layer, float[] coords, bool do_refresh)
		{
			_startpt.setvals(coords[0], coords[1], coords[2]);
			_endpt.setvals(coords[3], coords[4], coords[5]);
			if(coords[0] < coords[3])
			{
				_xmin = coords[0];
				_xmax = coords[3];
			}
			else
			{
				_xmin = coords[3];
				_xmax = coords[0];
			}
			if(coords[1] < coords[4])
			{
				_ymin = coords[1];
				_ymax = coords[4];
			}
			else
			{
				_ymin = coords[4];
				_ymax = coords[1];
			}
			if(coords[2] < coords[5])
			{
				_zmin = coords[2];
				_zmax = coords[5];
			}
			else
			{
				_zmin = coords[5];
				_zmax = coords[2];
			}
			_elementtype = APP.ElementType.ElementLine;
			_id = id;
			_layer = layer;
			_added = do_refresh;
			_visible = do_refresh;
			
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

				}
				else
				{
					GL.glColor3d(mycolor.x(), mycolor.y(), mycolor.z());
				}
				// Lighting is pushed and disabled so the line shows its glColor directly, and the
				// pop restores the previous lighting state.
				GL.glPushAttrib(GL.GL_LIGHTING_BIT);
				GL.glDisable(GL.GL_LIGHTING);
				GL.glBegin(GL.GL_LINES);
				GL.glLineWidth(1.0f);
				GL.glVertex3d(_startpt.x(), _startpt.y(), _startpt.z());
				GL.glVertex3d(_endpt.x(), _endpt.y(), _endpt.z());
				GL.glEnd();
				GL.glPopAttrib();
				if (_id >= 0)
				{

					GL.glPopName();
				}
			}
		}
	}
}

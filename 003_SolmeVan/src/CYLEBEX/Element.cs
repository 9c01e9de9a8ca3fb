/*
 * Builds a renderable solid from a flat array of quad corners and draws it with legacy OpenGL
 * immediate-mode calls. Init copies the corners, records the axis-aligned bounding box in the
 * inherited extent fields, and precomputes one normal per quad. DrawElement then reads per-element
 * overrides or layer defaults for colour, specular, shininess and draw type. It draws shaded
 * quads, a wireframe, or both, and a highlighted element gets its outline in a contrasting colour.
 * Init must run before DrawElement, because the coordinate and normal arrays are created there.
 */
using System;

namespace CYLEBEX
{
    /// <summary>
    /// Represents a geometric 3d model in the 3d graphics control window
    /// </summary>
    public class Element : MyElement
    {

        /// <summary>
        /// Holds the corners copied from the caller's array, with every three floats forming one
        /// vertex and every twelve forming one quad.
        /// </summary>
        private float[] _coords;
        /// <summary>
        /// Holds three floats per quad, one unit normal shared by all four of that quad's vertices.
        /// </summary>
        private float[] _normals;
        private UInt32 _numQuads = 0;


        public void Init(Int64 id, 
            UInt32 layer, 
            APP.ElementType etype,
            float[] quads,//xyz starting coordinate followed by 3 more sets of xyz per quad
            bool dorefresh)
        {
            // The quads array must hold at least three values, because the bounding box is seeded
            // from quads[0..2] before the loop runs.
            UInt32 len = (UInt32)quads.Length;
            _coords = new float[len];

            _xmin = quads[0]; _xmax = quads[0];
            _ymin = quads[1]; _ymax = quads[1];
            _zmin = quads[2]; _zmax = quads[2];

            int m;
            for (int k = 0; k < len; k++)
            {
                _coords[k] = quads[k];
                // The index modulo 3 tells which axis a value belongs to, so index 7 (7 % 3 = 1)
                // updates the y extent.
                m = k % 3;
                if (m == 0)
                {
                    if (quads[k] < _xmin) _xmin = quads[k];
                    if (quads[k] > _xmax) _xmax = quads[k];
                }
                else if (m == 1)
                {
                    if (quads[k] < _ymin) _ymin = quads[k];
                    if (quads[k] > _ymax) _ymax = quads[k];
                }
                else
                {
                    if (quads[k] < _zmin) _zmin = quads[k];
                    if (quads[k] > _zmax) _zmax = quads[k];
                }
            }

            // Integer division drops any trailing values that do not make a full quad, so 26
            // floats give 2 quads. Those extra values still count toward the bounding box but are
            // never drawn.
            _numQuads = len / 12;
            len = _numQuads * 3;
            _normals = new float[len];
            for (int k = 0; k < _numQuads; k++)
            {
                // The edge vectors run from corner 0 to corner 1 and from corner 0 to corner 3.
                // For the quad (0,0,0),(1,0,0),(1,1,0),(0,1,0) they are (1,0,0) and (0,1,0), and
                // their cross product gives the normal (0,0,1).
                Vec3 v1 = new Vec3(_coords[k * 12 + 3] - _coords[k * 12],
                    _coords[k * 12 + 4] - _coords[k * 12 + 1],
                    _coords[k * 12 + 5] - _coords[k * 12 + 2]);
                Vec3 v2 = new Vec3(_coords[k * 12 + 9] - _coords[k * 12],
                    _coords[k * 12 + 10] - _coords[k * 12 + 1],
                    _coords[k * 12 + 11] - _coords[k * 12 + 2]);
                Vec3 cross = v1.cross(v2);
                cross.normalize();
                _normals[k*3] = (float)cross.x();
                _normals[k*3 + 1] = (float)cross.y();
                _normals[k*3 + 2] = (float)cross.z();
            }

            _id = id;
            _layer = layer;
            _elementtype = etype;
            // Both the added flag and the visible flag take the value of dorefresh.
            _added = dorefresh;
            _visible = dorefresh;
        }


        public override void DrawElement()
        {
            bool do_show = false;
            // The element is drawn only when its layer is visible and its own visible flag is set.
            if (APP.GetLayerVisible(_layer) == true)
                do_show = _visible;
            if (do_show == true)
            {
                // A negative id skips the selection-name push, and the matching pop at the end is
                // skipped by the same test.
                if (_id >= 0)
                    GL.glPushName((UInt32)_id);

                Vec3 color, specular;
                float shininess;
                APP.DrawType drawType;

                if (_colorSet == true)
                    color = _color;
                else
                    color = APP.GetLayerColor(_layer);

                if (_specularSet == true)
                    specular = _specular;
                else
                    specular = APP.GetLayerSpecular(_layer);

                if (_shininessSet == true)
                    shininess = (float)_shininess;
                else
                    shininess = (float)APP.GetLayerShininess(_layer);

                // The layer's draw type takes priority, and the element's own draw type applies
                // only when the layer says DrawNormal.
                drawType = APP.GetLayerDrawType(_layer);
                if (drawType == APP.DrawType.DrawNormal)
                {
                    if (_drawTypeSet == true)
                        drawType = _drawType;
                }

                if (drawType == APP.DrawType.DrawNormal)
                {                    
                    // Saving the lighting state means the material changes made here do not leak
                    // into elements drawn later.
                    GL.glPushAttrib(GLRenderer.GL_LIGHTING_BIT);

                    float[] spec = {(float)specular.x(), 
                                    (float)specular.y(),
                                    (float)specular.z(),
                                    1.0f};
                    GL.glMaterialfv(GLRenderer.GL_FRONT_AND_BACK, 
                                    GLRenderer.GL_SPECULAR,
                                    spec);
                    GL.glMaterialf(GLRenderer.GL_FRONT_AND_BACK, 
                                GLRenderer.GL_SHININESS,
                                shininess);

                    GL.glBegin(GLRenderer.GL_QUADS);
                    GL.glColor3d(color.x(), color.y(), color.z());
                    int k1 = 0;
                    for (int k = 0; k < _numQuads; k++)
                    {
                        GL.glNormal3f(_normals[k*3],_normals[k*3+1],_normals[k*3+2]);
                        GL.glVertex3f(_coords[k1], _coords[k1 + 1], _coords[k1 + 2]);
                        k1 += 3;
                        GL.glVertex3f(_coords[k1], _coords[k1 + 1], _coords[k1 + 2]);
                        k1 += 3;
                        GL.glVertex3f(_coords[k1], _coords[k1 + 1], _coords[k1 + 2]);
                        k1 += 3;
                        GL.glVertex3f(_coords[k1], _coords[k1 + 1], _coords[k1 + 2]);
                        k1 += 3;
                    }
                    GL.glEnd();

                    GL.glPopAttrib();
                }

                // A highlighted element gets an outline pass even in DrawNormal mode, so it can be
                // drawn both filled and outlined.
                if (drawType == APP.DrawType.DrawWireFrame || _highlighted == true)
                {
                    // Three attribute groups are pushed here (polygon, then lighting, then enable
                    // when highlighted) and popped in reverse order below, so the push and pop
                    // counts must stay paired.
                    GL.glPushAttrib(GLRenderer.GL_POLYGON_BIT);
                    GL.glPolygonMode(GLRenderer.GL_FRONT_AND_BACK, GLRenderer.GL_LINE);

                    GL.glPushAttrib(GLRenderer.GL_LIGHTING_BIT);

                    GL.glDisable(GLRenderer.GL_LIGHTING);
                    if (_highlighted == true)
                    {
                        double bgr, bgg, bgb;

                        // Each colour channel is inverted, unless it lies between 0.4 and 0.6,
                        // where inverting would give nearly the same value. In that range the
                        // channel snaps to the opposite extreme instead. For example, 0.2 becomes
                        // 0.8, 0.55 becomes 0.0, and 0.45 becomes 1.0.
                        if (color.x() < 0.4 || color.x() > 0.6) bgr = 1.0 - color.x();
                        else
                        {
                            if (color.x() > 0.5) bgr = 0.0;
                            else bgr = 1.0;
                        }
                        if (color.y() < 0.4 || color.y() > 0.6) bgg = 1.0 - color.y();
                        else
                        {
                            if (color.y() > 0.5) bgg = 0.0;
                            else bgg = 1.0;
                        }
                        if (color.z() < 0.4 || color.z() > 0.6) bgb = 1.0 - color.z();
                        else
                        {
                            if (color.z() > 0.5) bgb = 0.0;
                            else bgb = 1.0;
                        }
                        GL.glColor3d(bgr, bgg, bgb);

                        GL.glPushAttrib(GLRenderer.GL_ENABLE_BIT);
                        GL.glEnable(GLRenderer.GL_POLYGON_OFFSET_LINE);
                        // The negative offset pulls the outline toward the viewer in depth, so it
                        // stays visible over the filled faces drawn at the same depth.
                        GL.glPolygonOffset(-1.0f, -1.0f);
                    }
                    else
                    {
                        GL.glColor3d(color.x(), color.y(), color.z());
                    }
                        
                    GL.glBegin(GLRenderer.GL_QUADS);
                    int k1 = 0;
                    for (int k = 0; k < _numQuads; k++)
                    {
                        GL.glVertex3f(_coords[k1], _coords[k1 + 1], _coords[k1 + 2]);
                        k1 += 3;
                        GL.glVertex3f(_coords[k1], _coords[k1 + 1], _coords[k1 + 2]);
                        k1 += 3;
                        GL.glVertex3f(_coords[k1], _coords[k1 + 1], _coords[k1 + 2]);
                        k1 += 3;
                        GL.glVertex3f(_coords[k1], _coords[k1 + 1], _coords[k1 + 2]);
                        k1 += 3;
                    }
                    GL.glEnd();
                    if (_highlighted == true)
                    {
                        GL.glPopAttrib(); //this is for enable attribute set just above
                    }
                        
                    GL.glPopAttrib();//lighting attribute set above

                    GL.glPopAttrib();//polygon attribute
                }

                if (_id >= 0)
                {
                    GL.glPopName();
                }
            }
        }

    }

}

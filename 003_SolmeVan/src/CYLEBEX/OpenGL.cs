// P/Invoke declarations of the system's OpenGL (opengl32.dll) and GLU (glu32.dll) libraries: the
// constants and functions the scene calls.
using System;
using System.Runtime.InteropServices;

namespace CYLEBEX
{
    /// <summary>
    /// Each entry point binds by name to the export of opengl32.dll with the platform's default
    /// calling convention, and acts on whichever context is current on the calling thread, so one
    /// must first be made current with wglMakeCurrent.
    /// </summary>
    public class GL
    {
        const string Lib = "opengl32.dll";

        /// <summary>
        /// Primitive modes for glBegin; GL_QUAD_STRIP and GL_POLYGON_BIT share a value without
        /// clashing, as one is a mode and the other a mask bit.
        /// </summary>
        public const uint GL_LINES = 0x0001, GL_QUADS = 0x0007, GL_QUAD_STRIP = 0x0008;
        /// <summary>
        /// Single bits for glPushAttrib and glClear, so several are passed OR'ed together.
        /// </summary>
        public const uint GL_POLYGON_BIT = 0x0008, GL_LIGHTING_BIT = 0x0040, GL_DEPTH_BUFFER_BIT = 0x0100,
            GL_ENABLE_BIT = 0x2000, GL_COLOR_BUFFER_BIT = 0x4000;
        public const uint GL_LEQUAL = 0x0203, GL_FRONT = 0x0404, GL_BACK = 0x0405, GL_FRONT_AND_BACK = 0x0408,
            GL_CCW = 0x0901, GL_CULL_FACE = 0x0B44, GL_LIGHTING = 0x0B50, GL_LIGHT_MODEL_AMBIENT = 0x0B53,
            GL_COLOR_MATERIAL = 0x0B57, GL_DEPTH_TEST = 0x0B71, GL_VIEWPORT = 0x0BA2;
        /// <summary>
        /// GL_LINE is the polygon mode for glPolygonMode, not the GL_LINES primitive; GL_SELECT and
        /// GL_RENDER switch glRenderMode between picking and drawing.
        /// </summary>
        public const uint GL_DIFFUSE = 0x1201, GL_SPECULAR = 0x1202, GL_POSITION = 0x1203, GL_EMISSION = 0x1600,
            GL_SHININESS = 0x1601, GL_AMBIENT_AND_DIFFUSE = 0x1602, GL_MODELVIEW = 0x1700, GL_PROJECTION = 0x1701,
            GL_LINE = 0x1B01, GL_RENDER = 0x1C00, GL_SELECT = 0x1C02, GL_SMOOTH = 0x1D01,
            GL_POLYGON_OFFSET_LINE = 0x2A02, GL_LIGHT1 = 0x4001, GL_LIGHT2 = 0x4002;

        [DllImport(Lib)] public static extern void glBegin(uint mode);
        [DllImport(Lib)] public static extern void glEnd();
        [DllImport(Lib)] public static extern void glCallList(uint list);
        /// <summary>
        /// Reserves range consecutive display list names and returns the first; zero means none
        /// could be reserved.
        /// </summary>
        [DllImport(Lib)] public static extern uint glGenLists(int range);
        [DllImport(Lib)] public static extern void glClear(uint mask);
        [DllImport(Lib)] public static extern void glClearColor(float red, float green, float blue, float alpha);
        [DllImport(Lib)] public static extern void glColor3d(double red, double green, double blue);
        [DllImport(Lib)] public static extern void glColorMaterial(uint face, uint mode);
        [DllImport(Lib)] public static extern void glCullFace(uint mode);
        [DllImport(Lib)] public static extern void glDepthFunc(uint func);
        [DllImport(Lib)] public static extern void glEnable(uint cap);
        [DllImport(Lib)] public static extern void glDisable(uint cap);
        [DllImport(Lib)] public static extern void glFlush();
        [DllImport(Lib)] public static extern void glFrontFace(uint mode);
        /// <summary>
        /// The array must hold every value the query returns: four ints for GL_VIEWPORT.
        /// </summary>
        [DllImport(Lib)] public static extern void glGetIntegerv(uint pname, int[] parameters);
        [DllImport(Lib)] public static extern void glInitNames();
        [DllImport(Lib)] public static extern void glPushName(uint name);
        [DllImport(Lib)] public static extern void glPopName();
        /// <summary>
        /// Arrays go as a pointer to their first element; colours and GL_POSITION take four floats,
        /// where a w of zero makes the light directional.
        /// </summary>
        [DllImport(Lib)] public static extern void glLightfv(uint light, uint pname, float[] parameters);
        [DllImport(Lib)] public static extern void glLightModelfv(uint pname, float[] parameters);
        [DllImport(Lib)] public static extern void glLineWidth(float width);
        [DllImport(Lib)] public static extern void glMaterialf(uint face, uint pname, float param);
        [DllImport(Lib)] public static extern void glMaterialfv(uint face, uint pname, float[] parameters);
        [DllImport(Lib)] public static extern void glMatrixMode(uint mode);
        [DllImport(Lib)] public static extern void glLoadIdentity();
        /// <summary>
        /// Takes 16 doubles in column-major order and multiplies them onto the matrix of the mode
        /// last set by glMatrixMode.
        /// </summary>
        [DllImport(Lib)] public static extern void glMultMatrixd(double[] m);
        [DllImport(Lib)] public static extern void glPushMatrix();
        [DllImport(Lib)] public static extern void glPopMatrix();
        /// <summary>
        /// Each push needs a matching glPopAttrib to restore the groups named by the mask.
        /// </summary>
        [DllImport(Lib)] public static extern void glPushAttrib(uint mask);
        [DllImport(Lib)] public static extern void glPopAttrib();
        [DllImport(Lib)] public static extern void glNormal3d(double nx, double ny, double nz);
        [DllImport(Lib)] public static extern void glNormal3f(float nx, float ny, float nz);
        [DllImport(Lib)] public static extern void glVertex3d(double x, double y, double z);
        [DllImport(Lib)] public static extern void glVertex3f(float x, float y, float z);
        [DllImport(Lib)] public static extern void glPolygonMode(uint face, uint mode);
        [DllImport(Lib)] public static extern void glPolygonOffset(float factor, float units);
        /// <summary>
        /// Leaving GL_SELECT returns the number of hit records written to the select buffer,
        /// negative when it overflowed.
        /// </summary>
        [DllImport(Lib)] public static extern int glRenderMode(uint mode);
        /// <summary>
        /// GL keeps the buffer's address and fills it during later drawing, so the array must stay
        /// at one place in memory until glRenderMode leaves GL_SELECT.
        /// </summary>
        [DllImport(Lib)] public static extern void glSelectBuffer(int size, uint[] buffer);
        [DllImport(Lib)] public static extern void glRotated(double angle, double x, double y, double z);
        [DllImport(Lib)] public static extern void glTranslated(double x, double y, double z);
        [DllImport(Lib)] public static extern void glScalef(float x, float y, float z);
        [DllImport(Lib)] public static extern void glShadeModel(uint mode);
        [DllImport(Lib)] public static extern void glViewport(int x, int y, int width, int height);
    }

    /// <summary>
    /// The renderer's own name for the GL constants: it inherits them all.
    /// </summary>
    public class GLRenderer : GL
    {
    }

    /// <summary>
    /// The quadric calls take the handle from gluNewQuadric, which is zero when none could be made.
    /// </summary>
    public static class GLU
    {
        const string Lib = "glu32.dll";

        public const uint GLU_SMOOTH = 100000, GLU_LINE = 100011, GLU_FILL = 100012, GLU_OUTSIDE = 100020;

        [DllImport(Lib)] public static extern IntPtr gluNewQuadric();
        [DllImport(Lib)] public static extern void gluQuadricDrawStyle(IntPtr quad, uint draw);
        [DllImport(Lib)] public static extern void gluQuadricNormals(IntPtr quad, uint normal);
        [DllImport(Lib)] public static extern void gluQuadricOrientation(IntPtr quad, uint orientation);
        /// <summary>
        /// The cylinder runs along +z from z = 0 to height; the disk lies in the plane z = 0.
        /// </summary>
        [DllImport(Lib)] public static extern void gluCylinder(IntPtr quad, double baseRadius, double topRadius, double height, int slices, int stacks);
        [DllImport(Lib)] public static extern void gluDisk(IntPtr quad, double inner, double outer, int slices, int loops);
        /// <summary>
        /// fovy is in degrees and zNear must be greater than zero.
        /// </summary>
        [DllImport(Lib)] public static extern void gluPerspective(double fovy, double aspect, double zNear, double zFar);
        /// <summary>
        /// viewport points to the four ints read with GL_VIEWPORT; y is in window coordinates
        /// counted up from the bottom edge.
        /// </summary>
        [DllImport(Lib)] public static extern unsafe void gluPickMatrix(double x, double y, double width, double height, int* viewport);
    }

    /// <summary>
    /// The Windows binding of OpenGL to a device context (opengl32.dll).
    /// </summary>
    public static class WGL
    {
        const string Lib = "opengl32.dll";

        /// <summary>
        /// The format value for wglUseFontOutlines that makes filled glyphs rather than outlines.
        /// </summary>
        public const int WGL_FONT_POLYGONS = 1;

        /// <summary>
        /// A context can be made only once the device context has a pixel format; SetLastError
        /// keeps a failure's code for USER.GetLastError.
        /// </summary>
        [DllImport(Lib, SetLastError = true)] public static extern IntPtr wglCreateContext(IntPtr hdc);
        [DllImport(Lib, SetLastError = true)] public static extern int wglMakeCurrent(IntPtr hdc, IntPtr hglrc);
        [DllImport(Lib, SetLastError = true)] public static extern int wglDeleteContext(IntPtr hglrc);
        [DllImport(Lib, SetLastError = true)] public static extern int wglSwapBuffers(IntPtr hdc);
        /// <summary>
        /// The ANSI export: builds count display lists from listBase for characters first to first
        /// + count - 1 of the font selected into hdc, so lpgmf must hold at least count entries.
        /// </summary>
        [DllImport(Lib, EntryPoint = "wglUseFontOutlinesA", SetLastError = true)]
        public static extern int wglUseFontOutlines(IntPtr hdc, uint first, uint count, uint listBase, float deviation, float extrusion, int format, [Out] GDI.GLYPHMETRICSFLOAT[] lpgmf);
    }
}

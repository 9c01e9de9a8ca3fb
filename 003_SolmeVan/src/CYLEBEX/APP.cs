/*
 * Drives an OpenGL viewer on a Win32 window. The first OnPaint creates a double-buffered WGL
 * context, the font display lists, material state and the trackball; every paint after that runs
 * MainDrawFunction, which builds the projection from the trackball and draws the lights, the grid
 * and the stored elements through SecondaryDrawFunction. Public Add, Alter, Set and Remove methods
 * keep a list of MyElement renderables keyed by a numeric id and a layer number, plus Layer
 * records carrying per-layer color, draw type and bounding box. Overall bounds feed FitToWindow
 * and the view presets. Mouse and key handlers either move the trackball or flag a pick, which the
 * next paint resolves in GL selection mode for GetSelectedElement.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Geometry;
using devDept.Graphics;

namespace CYLEBEX
{
	/// <summary>
	/// Holds all viewer state. Every GL call here relies on the context that CreateRenderingContext
	/// makes current, and a WGL context is current only on the thread that made it current, so
	/// these methods must run on that thread.
	/// </summary>
	public class APP
    {
        /// <summary>
        /// Last plain left-click position in window pixels, with y growing downward as in
        /// MouseEventArgs; Pick flips y. Both start at 0, so a first click exactly at (0,0) does
        /// not start a pick.
        /// </summary>
        private double m_cursorx;
        private double m_cursory;

        /// <summary>
        /// Set to 1 before the first initialization runs, so initialization is attempted only once,
        /// even when context creation fails.
        /// </summary>
        public uint m_uint_AttemptedInitialization = 0;
        /// <summary>
        /// Window handle passed to the first OnPaint; InitOpenGL gets the device context from it.
        /// </summary>
        public IntPtr m_IntPtr_HWND = IntPtr.Zero;
        /// <summary>
        /// Device context from GetDC, used for the pixel format, the font outlines and SwapBuffers
        /// on every frame.
        /// </summary>
        public IntPtr m_IntPtr_HDC = IntPtr.Zero;
        /// <summary>
        /// Rendering context handle. It stays Zero when any step of context creation fails, and
        /// OnPaint then skips all drawing.
        /// </summary>
        public IntPtr m_IntPtr_HGLRC = IntPtr.Zero;
        /// <summary>
        /// Incremented once per MainDrawFunction call.
        /// </summary>
        public uint m_uint_FrameCounter = 0;
        /// <summary>
        /// Set from Environment.TickCount at the start of each MainDrawFunction call.
        /// </summary>
        public int m_int_Milliseconds = 0;
        public int m_int_Input = 0;
        /// <summary>
        /// First of 256 consecutive display list ids, one for each character code from 0 to 255,
        /// filled with polygon glyph outlines by InitializeOpenGLFont.
        /// </summary>
        public uint m_uint_FontDisplayListBase_POLYGONS_Verdana = 0;

        /// <summary>
        /// Camera state. Its matrix is multiplied into the projection on every frame, and its
        /// distance and translation are set by the zoom, fit and view methods.
        /// </summary>
        private Trackball m_pTrackball = new Trackball();

        /// <summary>
        /// Window size recorded on each OnPaint; OnMouseMove divides by these to normalize cursor
        /// positions.
        /// </summary>
        private int m_nWindowWidth = 0;
        private int m_nWindowHeight = 0;

        /// <summary>
        /// Receives selection hit records. Its length must match the 1024 passed to glSelectBuffer
        /// in Pick.
        /// </summary>
        private uint[] m_selectBuf = new uint[1024];
        /// <summary>
        /// True when no pick is pending. A plain left click clears it, and MainDrawFunction sets it
        /// again after Pick runs. GetSelectedElement returns -1 while it is false.
        /// </summary>
        private bool m_bHitProcessed = true;
        /// <summary>
        /// First name of the nearest hit from the last Pick, or -1 when nothing was hit or the
        /// selection buffer overflowed.
        /// </summary>
        private int m_nHitObject = -1;

        /// <summary>
        /// Stored in radians; the default of 15 degrees is about 0.2618.
        /// </summary>
        private float m_rotateIncrement = (float)Trackball.deg2rad(15.0f);
        /// <summary>
        /// Pan step passed to Trackball.pan; SetPanIncrement keeps it within 0.05 to 2.5.
        /// </summary>
        private float m_panIncrement = 0.25f;
        /// <summary>
        /// Fraction of the current camera distance added or removed per zoom step; SetZoomIncrement
        /// keeps it within 0.01 to 1.
        /// </summary>
        private float m_zoomIncrement = 0.1f;
        /// <summary>
        /// Modifier state kept by OnKeyDown and OnKeyUp. It decides whether a left drag goes to the
        /// trackball and whether Ctrl+A or Ctrl+Z zoom.
        /// </summary>
        private bool m_bShiftDown = false;
        private bool m_bControlDown = false;
        /// <summary>
        /// Set by a plain left click and consumed by the next MainDrawFunction, which runs Pick
        /// once and then clears it.
        /// </summary>
        private bool m_bPickingMode = false;
        /// <summary>
        /// Clear color used by glClearColor on every frame; black until SetBackgroundColor changes
        /// it.
        /// </summary>
        private Vec3 m_vClearColor = new Vec3(0, 0, 0);

        /// <summary>
        /// Set per layer and per element. In DrawText a layer in wireframe mode forces wireframe,
        /// while a layer in normal mode lets the element's own setting apply.
        /// </summary>
        public enum DrawType
        {
            DrawNormal,
            DrawWireFrame
        };

        /// <summary>
        /// SecondaryDrawFunction sends entries of type ElementText to DrawText and draws every
        /// other type through its own DrawElement.
        /// </summary>
        public enum ElementType
        {
            ElementElement,
            ElementLine,
            ElementText,
            ElementCylinder,
            ElementCube,
            ElementCurvedLine,
            ElementTorus,
            ElementDisk
        };

        public enum LightModeType
        {
            LightModeNoLights,
            LightModeBothOff,
            LightModeSunOn,
            LightModeHeadOn,
            LightModeBothOn
        };

        private static float m_xmin;	//These are stored here, but each layer also
        private static float m_xmax;	//has it's own bounding box to be used for
        private static float m_ymin;	//camera reset positioning so that all displayed
        private static float m_ymax;	//items can be viewed in a readable fashion.
        private static float m_zmin;
        private static float m_zmax;

        //Elements is a vector storing all of the renderables
        private ArrayList m_elements = new ArrayList();

        //Layers stores the layer numbers and the bounding box for each layer
        public static ArrayList m_layers = new ArrayList();
        /// <summary>
        /// False until the first box after a reset is merged. That first merge copies the box
        /// instead of expanding it, so the zeros written by ResetBoundingBoxes never survive as
        /// bounds when the whole scene lies away from the origin.
        /// </summary>
        private static bool m_bFirstBBoxSet = false;

        #region CYLEBEX setup functions

        /// <summary>
        /// Runs ChoosePixelFormat, SetPixelFormat, wglCreateContext and wglMakeCurrent in order,
        /// each only if the one before it succeeded. Any failure shows a message box with the Win32
        /// error code and leaves ref_IntPtr_HGLRC as Zero, which the callers test to detect
        /// failure.
        /// </summary>
        private unsafe void CreateRenderingContext(ref IntPtr ref_IntPtr_HDC, ref IntPtr ref_IntPtr_HGLRC)
        {
            // Cleared first so that every failure path returns Zero.
            ref_IntPtr_HGLRC = IntPtr.Zero;

            GDI.PIXELFORMATDESCRIPTOR pfd = new GDI.PIXELFORMATDESCRIPTOR();
            // 40 is the byte size of PIXELFORMATDESCRIPTOR, which Windows checks before matching
            // the format.
            pfd.nSize = 40;
            pfd.nVersion = 1;
            // Requests a window-drawable, OpenGL-capable, double-buffered format; the double
            // buffer is why MainDrawFunction ends with wglSwapBuffers.
            pfd.dwFlags = (GDI.PFD_DRAW_TO_WINDOW | GDI.PFD_SUPPORT_OPENGL | GDI.PFD_DOUBLEBUFFER);
            // 0 is PFD_TYPE_RGBA.
            pfd.iPixelType = 0;
            // Requests 32-bit color. The zero per-channel, accumulation, stencil and auxiliary
            // fields leave the rest to the driver, which returns the closest supported format.
            pfd.cColorBits = 32;
            pfd.cRedBits = 0;
            pfd.cRedShift = 0;
            pfd.cGreenBits = 0;
            pfd.cGreenShift = 0;
            pfd.cBlueBits = 0;
            pfd.cBlueShift = 0;
            pfd.cAlphaBits = 0;
            pfd.cAlphaShift = 0;
            pfd.cAccumBits = 0;
            pfd.cAccumRedBits = 0;
            pfd.cAccumGreenBits = 0;
            pfd.cAccumBlueBits = 0;
            pfd.cAccumAlphaBits = 0;
            // Requests a 32-bit depth buffer for the depth test that MainDrawFunction enables; the
            // driver may grant less.
            pfd.cDepthBits = 32;
            pfd.cStencilBits = 0;
            pfd.cAuxBuffers = 0;
            pfd.iLayerType = 0;
            pfd.bReserved = 0;
            pfd.dwLayerMask = 0;
            pfd.dwVisibleMask = 0;
            pfd.dwDamageMask = 0;

            int iPixelformat = 0;
            // ChoosePixelFormat takes a pointer. pfd is a local struct, so its address stays valid
            // for the whole call.
            GDI.PIXELFORMATDESCRIPTOR* pfd_ptr = &pfd;
            // Returns the 1-based index of the closest matching format, or 0 on failure.
            iPixelformat = GDI.ChoosePixelFormat(ref_IntPtr_HDC, pfd_ptr);
            if (0 == iPixelformat)
            {
                uint uiErr = USER.GetLastError();
                string String_Win32_Error = "ChoosePixelFormat() FAILED:  Error: " + uiErr;
                USER.MessageBox(IntPtr.Zero, String_Win32_Error, "GetRenderingContext() : ERROR", 0);
            }
            else
            {
                int iRet = 0;
                GDI.PIXELFORMATDESCRIPTOR* ppfd_ptr = &pfd;
                // The format must be set on the device context before wglCreateContext can make a
                // compatible context.
                iRet = GDI.SetPixelFormat(ref_IntPtr_HDC, iPixelformat, ppfd_ptr);
                if (0 == iRet)
                {
                    uint uiErr = USER.GetLastError();
                    string String_Win32_Error = "SetPixelFormat() FAILED.  Error: " + uiErr;
                    USER.MessageBox(IntPtr.Zero, String_Win32_Error, "GetRenderingContext() : ERROR", 0);
                }
                else
                {
                    // The context is created for the same device context that the format was set
                    // on.
                    ref_IntPtr_HGLRC = WGL.wglCreateContext(ref_IntPtr_HDC);
                    if (IntPtr.Zero == ref_IntPtr_HGLRC)
                    {
                        uint uiErr = USER.GetLastError();
                        string String_Win32_Error = "wglCreateContext() FAILED.  Error: " + uiErr;
                        USER.MessageBox(IntPtr.Zero, String_Win32_Error, "GetRenderingContext() : ERROR", 0);
                    }
                    else
                    {
                        int result = 0;
                        // Binds the context to the calling thread. The font lists and all the GL
                        // state set up after this depend on it.
                        result = WGL.wglMakeCurrent(ref_IntPtr_HDC, ref_IntPtr_HGLRC);
                        if (result == 0)
                        {
                            uint uiErr = USER.GetLastError();
                            string String_Win32_Error = "wglMakeCurrent() FAILED.  Error: " + uiErr;
                            USER.MessageBox(IntPtr.Zero, String_Win32_Error, "GetRenderingContext() : ERROR", 0);
                            // A context that cannot be made current is deleted and the handle
                            // reset to Zero, so OnPaint will not try to draw with it.
                            WGL.wglDeleteContext(ref_IntPtr_HGLRC);
                            ref_IntPtr_HGLRC = IntPtr.Zero;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the window's device context through ref_IntPtr_HDC before building the context on
        /// it; the same device context is later used for every buffer swap.
        /// </summary>
        public void InitOpenGL(IntPtr IntPtr_HWND, ref IntPtr ref_IntPtr_HDC, ref IntPtr ref_IntPtr_HGLRC)
        {
            ref_IntPtr_HDC = USER.GetDC(IntPtr_HWND);

            WGL.wglSwapBuffers(ref_IntPtr_HDC);

            //create rendering context and make it current
            CreateRenderingContext(ref ref_IntPtr_HDC, ref ref_IntPtr_HGLRC);

            // Adds a general notice after the specific error that CreateRenderingContext has
            // already shown.
            if (IntPtr.Zero == ref_IntPtr_HGLRC)
            {
                USER.MessageBox(IntPtr.Zero, "Failed to create OpenGL Rendering Context (RC)", "InitOpenGL() : ERROR", 0);
            }
        }

        /// <summary>
        /// Order matters: the context must be created and current before glGenLists in
        /// InitializeOpenGLFont and before any of the GL state calls below.
        /// </summary>
        public void OneTimeInitialize(IntPtr IntPtr_HWND)
        {
            m_IntPtr_HWND = IntPtr_HWND;
            InitOpenGL(m_IntPtr_HWND, ref m_IntPtr_HDC, ref m_IntPtr_HGLRC);

            // Builds the Verdana polygon glyph lists on the window's device context; DrawText
            // depends on them.
            InitializeOpenGLFont(m_IntPtr_HDC);

            // Makes every Trace write flush immediately.
            Trace.AutoFlush = true;

            //Configure materials so that they take their color from the element or layer, smooth shaded.
            GL.glEnable(GL.GL_COLOR_MATERIAL);
            // With color material enabled, each glColor call sets the front ambient and diffuse
            // material, so the colors that DrawText and the elements give through glColor drive
            // the lit shading.
            GL.glColorMaterial(GL.GL_FRONT, GL.GL_AMBIENT_AND_DIFFUSE);
            // One array serves both settings: first a zero emission, then the global ambient
            // color.
            float[] mat_specular = new float[4];
            mat_specular[0] = 0.0f;
            mat_specular[1] = 0.0f;
            mat_specular[2] = 0.0f;
            mat_specular[3] = 1.0f;
            GL.glMaterialfv(GL.GL_FRONT, GL.GL_EMISSION, mat_specular);
            // Smooth shading interpolates lit colors across each polygon.
            GL.glShadeModel(GL.GL_SMOOTH);


            //Global ambient light.
            mat_specular[0] = 0.20f;
            mat_specular[1] = 0.20f;
            mat_specular[2] = 0.20f;
            mat_specular[3] = 1.0f;
            GL.glLightModelfv(GL.GL_LIGHT_MODEL_AMBIENT, mat_specular);
        }

        /// <summary>
        /// Renders one frame: it resolves any pending pick, sets up the camera, draws through
        /// SecondaryDrawFunction, then swaps buffers.
        /// </summary>
        public void MainDrawFunction(int int_WindowWidth, int int_WindowHeight)
        {
            m_uint_FrameCounter++;
            m_int_Milliseconds = Environment.TickCount;

            // A size of 0, as in a minimized window, becomes 1, so the viewport stays valid and
            // the aspect ratio below never divides by zero.
            if (int_WindowWidth <= 0)
                int_WindowWidth = 1;
            if (int_WindowHeight <= 0)
                int_WindowHeight = 1;

            GL.glViewport(0, 0, int_WindowWidth, int_WindowHeight);
            // LEQUAL lets a fragment at exactly the stored depth pass, so geometry drawn later at
            // equal depth still shows.
            GL.glEnable(GL.GL_DEPTH_TEST);
            GL.glDepthFunc(GL.GL_LEQUAL);

            //Culling
            GL.glEnable(GL.GL_CULL_FACE);
            // Back faces are culled, with counter-clockwise winding counting as front.
            // PrintViaSpecifiedFontOpenGLDisplayList restores this winding after drawing text.
            GL.glCullFace(GL.GL_BACK);
            GL.glFrontFace(GL.GL_CCW);


            // Alpha is always 1.
            GL.glClearColor((float)m_vClearColor.x(), (float)m_vClearColor.y(), (float)m_vClearColor.z(), 1.0f);
            GL.glClear(GL.GL_COLOR_BUFFER_BIT | GL.GL_DEPTH_BUFFER_BIT);

            // Pick renders in selection mode, which writes no pixels. Running it here, after the
            // clear, leaves the normal pass below to draw the visible frame. m_bPickingMode is
            // cleared only after a pick has run.
            if (m_bPickingMode)
            {
                if (!m_bHitProcessed)
                {
                    Pick(int_WindowWidth, int_WindowHeight);
                    m_bHitProcessed = true;
                    m_bPickingMode = false;
                }
            }

            // The camera lives in the projection matrix: a 60 degree vertical field of view,
            // aspect width over height (800x600 gives 1.333), near 0.1 and far 4000, then the
            // trackball matrix. Modelview stays identity, so vertices, light positions and text
            // coordinates are given directly in the space where lighting is computed.
            GL.glMatrixMode(GL.GL_PROJECTION);
            GL.glLoadIdentity();
            GLU.gluPerspective(60, (double)int_WindowWidth / (double)int_WindowHeight, 0.1, 4000);
            GL.glMultMatrixd(m_pTrackball.getMatrix().ptr());

            GL.glMatrixMode(GL.GL_MODELVIEW);
            GL.glLoadIdentity();
            SecondaryDrawFunction(int_WindowWidth, int_WindowHeight);
            // Flush, then swap, presents the finished back buffer.
            GL.glFlush();
            WGL.wglSwapBuffers(m_IntPtr_HDC);
        }

        /// <summary>
        /// Renders the scene again in GL_SELECT mode, restricted to a 5x5 pixel region around the
        /// last click, and stores in m_nHitObject the first name of the hit with the smallest
        /// minimum depth. This method only initializes the name stack; the names come from whatever
        /// the drawing code loads onto it.
        /// </summary>
        private unsafe void Pick(int width, int height)
        {
            int[] viewport = new int[4];
            // The selection buffer must be given before entering GL_SELECT mode.
            GL.glSelectBuffer(1024, m_selectBuf);
            GL.glGetIntegerv(GL.GL_VIEWPORT, viewport);
            GL.glRenderMode(GL.GL_SELECT);

            GL.glInitNames();

            GL.glMatrixMode(GL.GL_PROJECTION);
            // The projection is pushed here and popped after drawing, so the pick matrix does not
            // leak into the normal pass.
            GL.glPushMatrix();
            GL.glLoadIdentity();

            fixed (int* vp_ptr = viewport)
            {
                // Window y grows downward and GL y grows upward. With a 600 pixel high viewport, a
                // click at y=100 becomes 500.
                GLU.gluPickMatrix(m_cursorx, viewport[3] - m_cursory, 5, 5, vp_ptr);
            }
            GLU.gluPerspective(60, (double)width / (double)height, 0.1, 5000);
            GL.glMultMatrixd(m_pTrackball.getMatrix().ptr());

            GL.glMatrixMode(GL.GL_MODELVIEW);
            GL.glLoadIdentity();
            SecondaryDrawFunction(width, height);

            GL.glMatrixMode(GL.GL_PROJECTION);
            GL.glPopMatrix();
            GL.glMatrixMode(GL.GL_MODELVIEW);
            GL.glFlush();

            // Leaving selection mode returns the hit count, or a negative value when the buffer
            // overflowed. In that case the loop is skipped and the result is -1.
            int hits = GL.glRenderMode(GL.GL_RENDER);
            int closest = -1;
            if (hits > 0)
            {
                // Each hit record holds a name count, a minimum depth, a maximum depth, then that
                // many names. BufIterator moves past the three header words and the names in turn.
                uint BufIterator = 0;
                uint nearest = UInt32.MaxValue;

                for (int loop = 0; loop < hits; loop++)
                {
                    uint nItemsPickedInThisHit = m_selectBuf[BufIterator++];
                    uint z_min = m_selectBuf[BufIterator++];
                    uint z_max = m_selectBuf[BufIterator++];
                    // Reads the first name without advancing; the loop below then steps over all
                    // the names, starting from that same slot. Example: a record with 2 names at
                    // offset 0 has its header in words 0-2, bottom at word 3, and leaves the
                    // iterator at 5, where the next record begins.
                    uint bottom = m_selectBuf[BufIterator];
                    for (int j = 0; j < (int)nItemsPickedInThisHit; j++)
                    {
                        BufIterator++;
                    }
                    // A smaller depth value is nearer. Ties keep the earlier record, and records
                    // with no names are never chosen, so bottom is only used when it really is a
                    // name.
                    if (nItemsPickedInThisHit > 0 && z_min < nearest)
                    {
                        nearest = z_min;
                        closest = (int)bottom;
                    }
                }
            }
            m_nHitObject = closest;
        }

        public void OneTimeShutdown()
        {
        }
        #endregion


        //Call these two functions on each paint event from the window control
        #region On Paint functions

        public void SetBackgroundColor(float r, float g, float b)
        {
            // Takes effect at the next MainDrawFunction, which passes this color to glClearColor.
            m_vClearColor.setvals(r, g, b);
        }

        /// <summary>
        /// Entry point for each paint. It records the size, initializes once, and draws only when a
        /// context exists.
        /// </summary>
        public void OnPaint(IntPtr IntPtr_HWND, int i32_Width, int i32_Height)
        {

            // Stored before anything else so that OnMouseMove normalizes against the latest size.
            m_nWindowWidth = i32_Width;
            m_nWindowHeight = i32_Height;

            if (0 == m_uint_AttemptedInitialization)
            {
                m_uint_AttemptedInitialization = 1;
                OneTimeInitialize(IntPtr_HWND);
                // The trackball is configured only after GL initialization has been attempted, and
                // only on this first call.
                InitTrackball();
            }
            // When context creation failed, every later paint returns without any GL calls.
            if (IntPtr.Zero != m_IntPtr_HGLRC)
            {
                MainDrawFunction(i32_Width, i32_Height);
            }
        }
        #endregion

        #region OpenGL setup functions

        /// <summary>
        /// Clamps each channel to 0..1 and sets the global ambient light at once, so the context
        /// must be current. Example: (1.5, -0.2, 0.3) becomes (1.0, 0.0, 0.3).
        /// </summary>
        public void SetAmbientLight(float r, float g, float b)
        {
            if (r < 0.0f)
            {
                r = 0.0f;
            }
            if (r > 1.0f)
            {
                r = 1.0f;
            }
            if (g < 0.0f)
            {
                g = 0.0f;
            }
            if (g > 1.0f)
            {
                g = 1.0f;
            }
            if (b < 0.0f)
            {
                b = 0.0f;
            }
            if (b > 1.0f)
            {
                b = 1.0f;
            }

            float[] mat_specular = new float[4];
            mat_specular[0] = r;
            mat_specular[1] = g;
            mat_specular[2] = b;
            mat_specular[3] = 1.0f;
            GL.glLightModelfv(GL.GL_LIGHT_MODEL_AMBIENT, mat_specular);
        }

        /// <summary>
        /// Called once from the first OnPaint. It sets the trackball mode, transform order and
        /// minimum distance, sets a distance of 2000 and stores that state with setReference, then
        /// calls ResetTrackball.
        /// </summary>
        private void InitTrackball()
        {
            m_pTrackball.setOperationalMode(Trackball.OperationalMode.InventorLike);
            m_pTrackball.setTransformOrder(Trackball.TransformOrder.RotateTranslate);
            m_pTrackball.setMinimumDistance(0.1f);
            // 2000 lies well inside the far plane of 4000 used by MainDrawFunction.
            m_pTrackball.setDistance(2000);
            m_pTrackball.setReference();
            ResetTrackball();
        }

        /// <summary>
        /// Delegates to Trackball.reset. It does not call UpdateHeadlight, so the headlight keeps
        /// its previous direction until the camera next moves through a method that does.
        /// </summary>
        public void ResetTrackball()
        {
            m_pTrackball.reset();

        }

        /// <summary>
        /// Only the direction of (x, y, z) is used. Example: (3, 4, 0) normalizes to length 5 and
        /// translates by (0.6, 0.8, 0). A zero vector skips both the reset and the translation.
        /// </summary>
        public void SetCameraPos(float x, float y, float z, float distance)
        {
            Vec3 v = new Vec3(x, y, z);
            double maggy = v.normalize();
            if (maggy > 0.0)
            {
                m_pTrackball.reset();
                m_pTrackball.translate((float)v.x(), (float)v.y(), (float)v.z());
            }
            // Distances below 0.1 are raised to 0.1, the same minimum that InitTrackball gives the
            // trackball.
            if (distance < 0.1f)
            {
                distance = 0.1f;
            }

            m_pTrackball.setDistance(distance);
            // Stores the new position and distance on the trackball with setReference.
            m_pTrackball.setReference();
        }


        private void UpdateTrackball(float mx, float my, uint mbutton)
        {
            m_pTrackball.input(mx, my, mbutton);
        }
        #endregion


        #region Interaction Functions - Mouse and Keyboard
        /// <summary>
        /// First clears m_bPickingMode, so any modified click or non-left button cancels a pick
        /// that has not run yet. In that case m_bHitProcessed stays false, and GetSelectedElement
        /// returns -1 until a later plain left click has been picked.
        /// </summary>
        public void OnMouseDown(MouseEventArgs e)
        {
            m_bPickingMode = false;
            if (!m_bShiftDown && !m_bControlDown)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // A click on the same pixel as the last one starts no new pick, and the
                    // previous result stays.
                    if ((m_cursorx != e.X) || (m_cursory != e.Y))
                    {
                        m_cursorx = e.X;
                        m_cursory = e.Y;
                        m_bPickingMode = true;
                        m_bHitProcessed = false;
                    }
                }
            }
        }

        public void OnMouseMove(MouseEventArgs e)
        {
            //Down in the bottom left corner is (-1, -1, 0).
            //Float those values relative to the window width and height.
            float mx = -1 + 2 * (float)e.X / (float)m_nWindowWidth;
            // The window y is flipped before scaling. With an 800x600 window, e.X=600 gives mx =
            // -1 + 1200/800 = 0.5, and e.Y=150 gives my = -1 + 2*450/600 = 0.5.
            float my = -1 + 2 * (float)(m_nWindowHeight - e.Y) / (float)m_nWindowHeight;
            // With no button held the trackball gets code 0. A left drag sends code 1 with Shift
            // or code 2 with Ctrl, then updates the headlight; a plain left drag and the other
            // buttons are not passed to the trackball.
            if (e.Button == MouseButtons.None)
            {
                m_pTrackball.input(mx, my, 0);
            }
            else
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (m_bShiftDown)
                    {
                        m_pTrackball.input(mx, my, 1);
                        UpdateHeadlight();
                    }
                    else if (m_bControlDown)
                    {
                        m_pTrackball.input(mx, my, 2);
                        UpdateHeadlight();
                    }
                }
            }
        }
        public void OnMouseUp(MouseEventArgs e)
        {
        }

        /// <summary>
        /// Ctrl+A zooms out and Ctrl+Z zooms in. Both rely on the ControlKey press having already
        /// set m_bControlDown.
        /// </summary>
        public void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ShiftKey)
            {
                m_bShiftDown = true;
            }
            else if (e.KeyCode == Keys.ControlKey)
            {
                m_bControlDown = true;
            }
            else if (e.KeyCode == Keys.A)
            {
                if (m_bControlDown)
                {
                    ZoomOut();
                }
            }
            else if (e.KeyCode == Keys.Z)
            {
                if (m_bControlDown)
                {
                    ZoomIn();
                }
            }
        }

        /// <summary>
        /// Releasing Shift or Ctrl clears its flag, which ends trackball dragging and zoom keys for
        /// that modifier.
        /// </summary>
        public void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ShiftKey)
            {
                m_bShiftDown = false;
            }
            else if (e.KeyCode == Keys.ControlKey)
            {
                m_bControlDown = false;
            }
        }


        //Call these to rotate or pan or zoom
        //pretty self explanatory if you look at the API
        public void SetRotateIncrement(float degrees)
        {
            // Converted to radians, as the default is, before any rotate call uses it.
            m_rotateIncrement = (float)Trackball.deg2rad(degrees);
        }

        public void RotateLeft()
        {
            // Left and right rotate about the Y axis by minus or plus the increment; up and down
            // do the same about the X axis.
            m_pTrackball.rotate(-1 * m_rotateIncrement, 0, 1, 0);
            UpdateHeadlight();
        }
        public void RotateRight()
        {
            m_pTrackball.rotate(m_rotateIncrement, 0, 1, 0);
            UpdateHeadlight();
        }
        public void RotateUp()
        {
            m_pTrackball.rotate(-1 * m_rotateIncrement, 1, 0, 0);
            UpdateHeadlight();
        }
        public void RotateDown()
        {
            m_pTrackball.rotate(m_rotateIncrement, 1, 0, 0);
            UpdateHeadlight();
        }

        /// <summary>
        /// Clamps the step to 0.01..1. Example: 5 becomes 1, and 0.001 becomes 0.01.
        /// </summary>
        public void SetZoomIncrement(float increment)
        {
            if (increment < 0.01f)
            {
                increment = 0.01f;
            }
            if (increment > 1.0f)
            {
                increment = 1.0f;
            }
            m_zoomIncrement = increment;
        }
        public void ZoomIn()
        {
            // Moves the distance by a fraction of itself. At distance 2000 with a step of 0.1,
            // ZoomIn adds -200 for 1800 and ZoomOut adds 200 for 2200.
            m_pTrackball.addDistance(-1 * m_zoomIncrement * m_pTrackball.getDistance());
            UpdateHeadlight();
        }
        public void ZoomOut()
        {
            m_pTrackball.addDistance(m_zoomIncrement * m_pTrackball.getDistance());
            UpdateHeadlight();
        }

        /// <summary>
        /// Clamps the pan step to 0.05..2.5; because it is private, callers only get the default
        /// 0.25.
        /// </summary>
        private void SetPanIncrement(float increment)
        {
            if (increment < 0.05f)
            {
                increment = 0.05f;
            }
            if (increment > 2.5f)
            {
                increment = 2.5f;
            }
            m_panIncrement = increment;
        }
        public void PanLeft()
        {
            // Left pans by +increment in x and right by -increment; up pans by -increment in y and
            // down by +increment.
            m_pTrackball.pan(m_panIncrement, 0);
            UpdateHeadlight();
        }
        public void PanRight()
        {
            m_pTrackball.pan(-1 * m_panIncrement, 0);
            UpdateHeadlight();
        }
        public void PanUp()
        {
            m_pTrackball.pan(0, -1 * m_panIncrement);
            UpdateHeadlight();
        }
        public void PanDown()
        {
            m_pTrackball.pan(0, m_panIncrement);
            UpdateHeadlight();
        }
        #endregion

        #region Element Management functions

        /// <summary>
        /// Duplicates are rejected only for positive ids, and false means only that such a
        /// duplicate exists. Ids of 0 or below may repeat, and RemoveDefaultElements clears the id
        /// 0 entries.
        /// </summary>
        public bool AddElement(long id, uint layer, float[] quadlist, bool do_refresh)
        {
            if (id > 0)
            {
                int num_elements = m_elements.Count;
                for (int loop = 0; loop < num_elements; loop++)
                {
                    if (((MyElement)m_elements[loop]).GetID() == id)
                    {
                        return false;
                    }
                }
            }

            // Every entry in m_elements is later cast to MyElement by the other methods.
            Element new_element = new Element();

            // The bounds read below come from this Init call.
            new_element.Init(id, layer, ElementType.ElementElement, quadlist, do_refresh);

            m_elements.Add(new_element);

            // The layer record must exist first, because UpdateBoundingBox only updates records
            // already present in m_layers.
            AddBlankLayer(layer);

            // Widens both the layer box and the overall box by this element's box.
            UpdateBoundingBox(layer, new_element._xmin, new_element._xmax, new_element._ymin, new_element._ymax, new_element._zmin, new_element._zmax);

            return true;
        }

        /// <summary>
        /// Removes every entry with this id, which also rebuilds the bounds, then adds a new one.
        /// When no entry existed it acts as a plain add. Ids of 0 or below change nothing and
        /// return false.
        /// </summary>
        public bool AlterElement(long id, uint layer, float[] quadlist, bool do_refresh)
        {
            if (id > 0)
            {
                RemoveElement(id);
                return AddElement(id, layer, quadlist, do_refresh);
            }
            return false;
        }

        /// <summary>
        /// Applies to every entry sharing the id; ids of 0 or below are ignored. The draw-type
        /// setters below follow the same rule.
        /// </summary>
        public void SetElementColor(long id, float r, float g, float b)
        {
            if (id > 0)
            {
                int num_elements = m_elements.Count;
                for (int loop = 0; loop < num_elements; loop++)
                {
                    if (((MyElement)m_elements[loop]).GetID() == id) //could be more than one since multiple faces used to build one element, so do them all
                    {
                        ((MyElement)m_elements[loop]).SetColor(r, g, b);
                    }
                }
            }
        }
        public void SetElementDrawNormal(long id)
        {
            if (id > 0)
            {
                int num_elements = m_elements.Count;
                for (int loop = 0; loop < num_elements; loop++)
                {
                    if (((MyElement)m_elements[loop]).GetID() == id) //could be more than one since multiple faces used to build one element, so do them all
                    {
                        ((MyElement)m_elements[loop]).SetDrawType(DrawType.DrawNormal);
                    }
                }
            }
        }
        public void SetElementDrawWireframe(long id)
        {
            if (id > 0)
            {
                int num_elements = m_elements.Count;
                for (int loop = 0; loop < num_elements; loop++)
                {
                    if (((MyElement)m_elements[loop]).GetID() == id) //could be more than one since multiple faces used to build one element, so do them all
                    {
                        ((MyElement)m_elements[loop]).SetDrawType(DrawType.DrawWireFrame);
                    }
                }
            }
        }
        /// <summary>
        /// Only entries already marked as added are changed. The others become visible only through
        /// RefreshLayer or RefreshAll.
        /// </summary>
        public void SetElementVisible(long id, bool visible)
        {
            if (id > 0)
            {
                int num_elements = m_elements.Count;
                for (int loop = 0; loop < num_elements; loop++)
                {
                    if (((MyElement)m_elements[loop]).GetID() == id) //could be more than one since multiple faces used to build one element, so do them all
                    {
                        if (((MyElement)m_elements[loop]).GetAdded())
                        {
                            ((MyElement)m_elements[loop]).SetVisible(visible);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks backwards so that RemoveAt does not shift entries not yet visited. Bounds are
        /// rebuilt because merging can only grow them. Layer records stay, even when they are left
        /// empty.
        /// </summary>
        public void RemoveElement(long id)
        {
            if (id < 1)
            {
            }
            else
            {
                int num_elements = m_elements.Count;
                for (int loop = num_elements - 1; loop >= 0; loop--)
                {
                    if (((MyElement)m_elements[loop]).GetID() == id)
                    {
                        m_elements.RemoveAt(loop);
                    }
                }
                ResetBoundingBoxes();
            }
        }

        /// <summary>
        /// Layer records and their colors and draw types are kept; only the elements and the bounds
        /// are cleared.
        /// </summary>
        public void RemoveAllElements()
        {
            int num_elements = m_elements.Count;
            for (int loop = num_elements - 1; loop >= 0; loop--)
            {
                m_elements.RemoveAt(loop);
            }
            ResetBoundingBoxes();
        }

        /// <summary>
        /// Removes only the entries with id 0, which are the ones the add methods let repeat.
        /// </summary>
        public void RemoveDefaultElements()
        {
            int num_elements = m_elements.Count;
            for (int loop = num_elements - 1; loop >= 0; loop--)
            {
                if (((MyElement)m_elements[loop]).GetID() == 0)
                {
                    m_elements.RemoveAt(loop);
                }
            }
            ResetBoundingBoxes();
        }

        //Layers store layer number and bounding box
        public static void UpdateBoundingBox(uint layer, float xmin, float xmax, float ymin, float ymax, float zmin, float zmax)
        {
            // Merges a box into the record for layer and into the overall box. It can only grow
            // them; for example, overall x 0..5 merged with x -2..3 gives -2..5. Shrinking needs
            // ResetBoundingBoxes.
            int num_layers = m_layers.Count;
            for (int loop = 0; loop < num_layers; loop++)
            {
                if (((Layer)m_layers[loop])._layer == layer)
                {
                    ((Layer)m_layers[loop]).UpdateBBox(xmin, xmax, ymin, ymax, zmin, zmax);
                }
            }

            //then do overall bounding box
            if (m_bFirstBBoxSet)
            {
                // Each axis is widened on its own, so the result is the union box.
                if (xmin < m_xmin)
                {
                    m_xmin = xmin;
                }
                if (xmax > m_xmax)
                {
                    m_xmax = xmax;
                }
                if (ymin < m_ymin)
                {
                    m_ymin = ymin;
                }
                if (ymax > m_ymax)
                {
                    m_ymax = ymax;
                }
                if (zmin < m_zmin)
                {
                    m_zmin = zmin;
                }
                if (zmax > m_zmax)
                {
                    m_zmax = zmax;
                }
            }
            else
            {
                // The first box after a reset is copied whole.
                m_xmin = xmin;
                m_xmax = xmax;
                m_ymin = ymin;
                m_ymax = ymax;
                m_zmin = zmin;
                m_zmax = zmax;
                m_bFirstBBoxSet = true;
            }
        }

        /// <summary>
        /// Calls ResetBBox on every layer record.
        /// </summary>
        public static void ResetLayerBoundingBoxes()
        {
            int num_layers = m_layers.Count;
            for (int loop = 0; loop < num_layers; loop++)
            {
                ((Layer)m_layers[loop]).ResetBBox();
            }
        }

        /// <summary>
        /// Rebuilds every box from scratch by replaying all current elements through
        /// UpdateBoundingBox. The replay includes cylinders, tori and disks, whose add methods do
        /// not merge their boxes.
        /// </summary>
        public void ResetBoundingBoxes()
        {
            ResetLayerBoundingBoxes();
            m_bFirstBBoxSet = false;
            // These zeros are placeholders. With the flag false, the first replayed element
            // replaces them; with no elements, all bounds stay 0.
            m_xmin = m_xmax = m_ymin = m_ymax = m_zmin = m_zmax = 0.0f;
            int num_elements = m_elements.Count;
            for (int loop = 0; loop < num_elements; loop++)
            {
                UpdateBoundingBox(((MyElement)m_elements[loop]).GetLayer(), ((MyElement)m_elements[loop])._xmin, ((MyElement)m_elements[loop])._xmax, ((MyElement)m_elements[loop])._ymin, ((MyElement)m_elements[loop])._ymax, ((MyElement)m_elements[loop])._zmin, ((MyElement)m_elements[loop])._zmax);
            }
        }

        public bool AddLine(long id, uint layer, float[] endpoints, bool do_refresh)
        {
            //endpoints is a 2 * 3 array: x1, y1, z1, x2, y2, z2

            if (id > 0)
            {
                // Same duplicate rule as AddElement: only positive ids are checked.
                int num_elements = m_elements.Count;
                for (int loop = 0; loop < num_elements; loop++)
                {
                    if (((MyElement)m_elements[loop]).GetID() == id)
                    {
                        return false;
                    }
                }
            }

            // Init reads six floats from endpoints and computes the box merged below.
            Line new_thing = new Line();

            new_thing.Init(id, layer, endpoints, do_refresh);
            m_elements.Add(new_thing);

            AddBlankLayer(layer);

            UpdateBoundingBox(layer, new_thing._xmin, new_thing._xmax,
                new_thing._ymin, new_thing._ymax, new_thing._zmin, new_thing._zmax);

            return true;
        }

        public bool AlterLine(long id, uint layer, float[] endpoints, bool do_refresh)
        {
            if (id > 0)
            {
                // Same remove-then-add pattern as AlterElement.
                RemoveElement(id);
                return AddLine(id, layer, endpoints, do_refresh);
            }
            return false;
        }

        public void SetLineColor(long id, float r, float g, float b)
        {
            SetElementColor(id, r, g, b);
        }
        public void SetLineVisible(long id, bool visible)
        {
            SetElementVisible(id, visible);
        }
        public void SetLineDrawNormal(long id)
        {
            //not used
        }
        public void SetLineDrawWireframe(long id)
        {
            //not used
        }

        public void RemoveLine(long id)
        {
            RemoveElement(id);
        }

        /// <summary>
        /// Adds the element and its layer record but merges no box. The overall and layer bounds
        /// take this cylinder into account only when ResetBoundingBoxes next rebuilds them.
        /// </summary>
        public bool AddCylinder(long id, uint layer, float toprad, float botrad, float height, float x, float y, float z, float rotdeg, float rotx, float roty, float rotz, bool do_refresh)
        {
            if (id > 0)
            {
                int num_elements = m_elements.Count;
                for (int loop = 0; loop < num_elements; loop++)
                {
                    if (((MyElement)m_elements[loop]).GetID() == id)
                    {
                        return false;
                    }
                }
            }

            Cylinder new_thing = new Cylinder();

            new_thing.Init(id, layer, toprad, botrad, height, x, y, z, rotdeg, rotx, roty, rotz, do_refresh);
            m_elements.Add(new_thing);

            AddBlankLayer(layer);

            return true;
        }

        /// <summary>
        /// Same remove-then-add pattern as AlterElement, so the rebuild during the removal does not
        /// include the new cylinder either.
        /// </summary>
        public bool AlterCylinder(long id, uint layer, float toprad, float botrad, float height, float x, float y, float z, float rotdeg, float rotx, float roty, float rotz, bool do_refresh)
        {
            if (id > 0)
            {
                RemoveElement(id);
                return AddCylinder(id, layer, toprad, botrad, height, x, y, z, rotdeg, rotx, roty, rotz, do_refresh);
            }
            return false;
        }

        public void SetCylinderColor(long id, float r, float g, float b)
        {
            SetElementColor(id, r, g, b);
        }
        public void SetCylinderDrawNormal(long id)
        {
            SetElementDrawNormal(id);
        }
        public void SetCylinderDrawWireframe(long id)
        {
            SetElementDrawWireframe(id);
        }
        public void SetCylinderVisible(long id, bool visible)
        {
            SetElementVisible(id, visible);
        }
        public void RemoveCylinder(long id)
        {
            RemoveElement(id);
        }

        /// <summary>
        /// As with AddCylinder, no box is merged here.
        /// </summary>
        public bool AddTorus(long id, uint layer, float majorradius, float minorradius, float startangle, float endangle, float x, float y, float z, float rotdeg, float rotx, float roty, float rotz, bool do_refresh)
        {
            if (id > 0)
            {
                int num_elements = m_elements.Count;
                for (int loop = 0; loop < num_elements; loop++)
                {
                    if (((MyElement)m_elements[loop]).GetID() == id)
                    {
                        return false;
                    }
                }
            }

            Torus new_thing = new Torus();

            new_thing.Init(id, layer, majorradius, minorradius, startangle, endangle, x, y, z, rotdeg, rotx, roty, rotz, do_refresh);
            m_elements.Add(new_thing);

            AddBlankLayer(layer);

            return true;
        }

        /// <summary>
        /// Passes innerradius before outerradius to Disk.Init, the reverse of this method's
        /// parameter order. No box is merged here.
        /// </summary>
        public bool AddDisk(long id, uint layer, float outerradius, float innerradius, float x, float y, float z, float rotdeg, float rotx, float roty, float rotz, bool do_refresh)
        {
            if (id > 0)
            {
                int num_elements = m_elements.Count;
                for (int loop = 0; loop < num_elements; loop++)
                {
                    if (((MyElement)m_elements[loop]).GetID() == id)
                    {
                        return false;
                    }
                }
            }

            Disk new_thing = new Disk();

            new_thing.Init(id, layer, innerradius, outerradius, x, y, z, rotdeg, rotx, roty, rotz, do_refresh);
            m_elements.Add(new_thing);

            AddBlankLayer(layer);

            return true;
        }

        /// <summary>
        /// Unlike cylinders, cubes merge their box at once, so FitToWindow sees them immediately.
        /// </summary>
        public bool AddCube(long id, uint layer, float x, float y, float z, float sizex, float sizey, float sizez, float rotdeg, float rotx, float roty, float rotz, bool do_refresh)
        {
            if (id > 0)
            {
                int num_elements = m_elements.Count;
                for (int loop = 0; loop < num_elements; loop++)
                {
                    if (((MyElement)m_elements[loop]).GetID() == id)
                    {
                        return false;
                    }
                }
            }

            Cube new_thing = new Cube();

            new_thing.Init(id, layer, x, y, z, sizex, sizey, sizez, rotdeg, rotx, roty, rotz, do_refresh);
            m_elements.Add(new_thing);

            AddBlankLayer(layer);

            UpdateBoundingBox(layer, new_thing._xmin, new_thing._xmax, new_thing._ymin, new_thing._ymax, new_thing._zmin, new_thing._zmax);

            return true;
        }

        public bool AlterCube(long id, uint layer, float x, float y, float z, float sizex, float sizey, float sizez, float rotdeg, float rotx, float roty, float rotz, bool do_refresh)
        {
            if (id > 0)
            {
                RemoveElement(id);
                return AddCube(id, layer, x, y, z, sizex, sizey, sizez, rotdeg, rotx, roty, rotz, do_refresh);
            }
            return false;
        }

        public void SetCubeColor(long id, float r, float g, float b)
        {
            SetElementColor(id, r, g, b);
        }
        public void SetCubeDrawNormal(long id)
        {
            SetElementDrawNormal(id);
        }
        public void SetCubeDrawWireframe(long id)
        {
            SetElementDrawWireframe(id);
        }
        public void SetCubeVisible(long id, bool visible)
        {
            SetElementVisible(id, visible);
        }
        public void RemoveCube(long id)
        {
            RemoveElement(id);
        }

        /// <summary>
        /// Arc element from a center, a radius and start and end angles; its box is merged at once.
        /// </summary>
        public bool AddArc(long id, uint layer, float x, float y, float z, float radius, float startAngle, float endAngle, bool do_refresh)
        {

            if (id > 0)
            {
                int num_elements = m_elements.Count;
                for (int loop = 0; loop < num_elements; loop++)
                {
                    if (((MyElement)m_elements[loop]).GetID() == id)
                    {
                        return false;
                    }
                }
            }

            Arc new_thing = new Arc();

            new_thing.Init(id, layer, x, y, z, radius, startAngle, endAngle, do_refresh);
            m_elements.Add(new_thing);

            AddBlankLayer(layer);

            UpdateBoundingBox(layer, new_thing._xmin, new_thing._xmax,
                new_thing._ymin, new_thing._ymax, new_thing._zmin, new_thing._zmax);

            return true;
        }

        public bool AlterArc(long id, uint layer, float x, float y, float z, float radius, float startAngle, float endAngle, bool do_refresh)
        {
            if (id > 0)
            {
                RemoveElement(id);
                return AddArc(id, layer, x, y, z, radius, startAngle, endAngle, do_refresh);
            }
            return false;
        }

        public void SetArcColor(long id, float r, float g, float b)
        {
            SetElementColor(id, r, g, b);
        }
        public void SetArcVisible(long id, bool visible)
        {
            SetElementVisible(id, visible);
        }
        public void SetArcDrawNormal(long id)
        {
            SetElementDrawNormal(id);
        }
        public void SetArcDrawWireframe(long id)
        {
            SetElementDrawWireframe(id);
        }

        public void RemoveArc(long id)
        {
            RemoveElement(id);
        }
        /// <summary>
        /// Text element at coords with a size and per-axis rotations. It is drawn by DrawText, not
        /// by DrawElement.
        /// </summary>
        public bool AddText(long id, uint layer, float[] coords, string text, float textsize, float rotx, float roty, float rotz, bool do_refresh)
        {
            if (id > 0)
            {
                int num_elements = m_elements.Count;
                for (int loop = 0; loop < num_elements; loop++)
                {
                    if (((MyElement)m_elements[loop]).GetID() == id)
                    {
                        return false;
                    }
                }
            }

            Text new_thing = new Text();

            new_thing.Init(id, layer, coords, text, textsize, rotx, roty, rotz, do_refresh);
            m_elements.Add(new_thing);

            AddBlankLayer(layer);

            UpdateBoundingBox(layer, new_thing._xmin, new_thing._xmax,
                new_thing._ymin, new_thing._ymax, new_thing._zmin, new_thing._zmax);

            return true;
        }

        public bool AlterText(long id, uint layer, float[] coords, string text, float textsize, float rotx, float roty, float rotz, bool do_refresh)
        {
            if (id > 0)
            {
                RemoveElement(id);
                return AddText(id, layer, coords, text, textsize, rotx, roty, rotz, do_refresh);
            }
            return false;
        }

        /// <summary>
        /// The type check guards the cast to Text, so non-text entries sharing the id are skipped.
        /// </summary>
        public void SetTextSize(long id, float textsize)
        {
            if (id > 0)
            {
                int num_elements = m_elements.Count;
                for (int loop = 0; loop < num_elements; loop++)
                {
                    if (((MyElement)m_elements[loop]).GetID() == id) //could be more than one since multiple faces used to build one element, so do them all
                    {
                        if (((MyElement)m_elements[loop]).GetElementType() == ElementType.ElementText)
                        {
                            ((Text)m_elements[loop]).SetSize(textsize);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same guard as SetTextSize. The values reach glRotated in
        /// PrintViaSpecifiedFontOpenGLDisplayList, which reads them as degrees.
        /// </summary>
        public void SetTextRotation(long id, float rx, float ry, float rz)
        {
            if (id > 0)
            {
                int num_elements = m_elements.Count;
                for (int loop = 0; loop < num_elements; loop++)
                {
                    if (((MyElement)m_elements[loop]).GetID() == id) //could be more than one since multiple faces used to build one element, so do them all
                    {
                        if (((MyElement)m_elements[loop]).GetElementType() == ElementType.ElementText)
                        {
                            ((Text)m_elements[loop]).SetRotation(rx, ry, rz);
                        }
                    }
                }
            }
        }

        public void SetTextColor(long id, float r, float g, float b)
        {
            SetElementColor(id, r, g, b);
        }

        //There's no looking at improper ways to draw text, so these aren't used.
        public void SetTextDrawNormal(long id)
        {
            // Still changes the element's draw type, and DrawText honors it when the layer is in
            // normal mode.
            SetElementDrawNormal(id);
        }
        public void SetTextDrawWireframe(long id)
        {
            SetElementDrawWireframe(id);
        }

        public void SetTextVisible(long id, bool visible)
        {
            SetElementVisible(id, visible);
        }

        public void RemoveText(long id)
        {
            RemoveElement(id);
        }

        #endregion

        #region Layer Management Functions

        /// <summary>
        /// For text, DrawText shows the highlight by inverting the color; the other types handle it
        /// in their own drawing.
        /// </summary>
        public void HighlightElement(long id)
        {
            if (id > 0)
            {
                int num_elements = m_elements.Count;
                for (int loop = 0; loop < num_elements; loop++)
                {
                    if (((MyElement)m_elements[loop]).GetID() == id) //could be more than one since multiple faces used to build one element, so do them all
                    {
                        ((MyElement)m_elements[loop]).Highlight();
                    }
                }
            }
        }

        public void UnhighlightElement(long id)
        {
            if (id > 0)
            {
                int num_elements = m_elements.Count;
                for (int loop = 0; loop < num_elements; loop++)
                {
                    if (((MyElement)m_elements[loop]).GetID() == id) //could be more than one since multiple faces used to build one element, so do them all
                    {
                        ((MyElement)m_elements[loop]).UnHighlight();
                    }
                }
            }
        }

        /// <summary>
        /// Clears the highlight on every entry, whatever its id.
        /// </summary>
        public void UnHighlightAll()
        {
            int num_elements = m_elements.Count;
            for (int loop = 0; loop < num_elements; loop++)
            {
                ((MyElement)m_elements[loop]).UnHighlight();
            }
        }

        /// <summary>
        /// Makes sure a record exists for layer. Every path here that adds a record checks first,
        /// so each layer number gets at most one.
        /// </summary>
        static void AddBlankLayer(uint layer)
        {
            int num_layers = m_layers.Count;
            for (int loop = 0; loop < num_layers; loop++)
            {
                if (((Layer)m_layers[loop])._layer == layer)
                {

                    return;
                } //do nothing since layer exists already
            }

            Layer new_thing = new Layer(layer);
            m_layers.Add(new_thing);
        }

        /// <summary>
        /// Removes every record for the layer, scanning backwards so that RemoveAt skips none.
        /// </summary>
        static void RemoveDrawingLayer(uint layer)
        {
            int num_layers = m_layers.Count;
            for (int loop = num_layers - 1; loop >= 0; loop--)
            {
                if (((Layer)m_layers[loop])._layer == layer)
                {
                    m_layers.RemoveAt(loop);
                }
            }
        }

        /// <summary>
        /// Removes the layer's elements, then its record, then rebuilds the bounds from what is
        /// left.
        /// </summary>
        public void RemoveLayer(uint layer)
        {
            //get rid of all elements and the layer

            int num_elements = m_elements.Count;
            for (int loop = num_elements - 1; loop >= 0; loop--)
            {
                if (((MyElement)m_elements[loop]).GetLayer() == layer)
                {
                    m_elements.RemoveAt(loop);
                }
            }

            RemoveDrawingLayer(layer);
            ResetBoundingBoxes();
        }

        /// <summary>
        /// Marks entries of the layer that were not yet added as added and visible. Entries already
        /// added keep their visibility, so hidden ones stay hidden.
        /// </summary>
        public void RefreshLayer(uint layer)
        {
            int num_elements = m_elements.Count;
            for (int loop = 0; loop < num_elements; loop++)
            {
                if (((MyElement)m_elements[loop]).GetLayer() == layer)
                {
                    if (!((MyElement)m_elements[loop]).GetAdded())
                    {
                        ((MyElement)m_elements[loop]).SetAdded(true);
                        ((MyElement)m_elements[loop]).SetVisible(true);
                    }
                }
            }
        }

        /// <summary>
        /// Same as RefreshLayer, for every entry.
        /// </summary>
        public void RefreshAll()
        {
            int num_elements = m_elements.Count;
            for (int loop = 0; loop < num_elements; loop++)
            {
                if (!((MyElement)m_elements[loop]).GetAdded())
                {
                    ((MyElement)m_elements[loop]).SetAdded(true);
                    ((MyElement)m_elements[loop]).SetVisible(true);
                }
            }
        }

        /// <summary>
        /// Sets the visibility of each element on the layer, including those not yet added. The
        /// Layer record's own visible flag, which DrawText checks, is not changed.
        /// </summary>
        public void ToggleLayer(uint layer, bool onoff)
        {
            int num_elements = m_elements.Count;
            for (int loop = 0; loop < num_elements; loop++)
            {
                if (((MyElement)m_elements[loop]).GetLayer() == layer)
                {
                    ((MyElement)m_elements[loop]).SetVisible(onoff);
                }
            }
        }

        /// <summary>
        /// Creating the record first lets color, specular, shininess and draw type be set before
        /// any element uses the layer.
        /// </summary>
        public void SetLayerColor(uint layer, float r, float g, float b)
        {
            AddBlankLayer(layer);
            LayerColor(layer, r, g, b);
        }

        public void SetLayerSpecular(uint layer, float r, float g, float b)
        {
            AddBlankLayer(layer);
            LayerSpecular(layer, r, g, b);
        }

        public void SetLayerShininess(uint layer, float s)
        {
            AddBlankLayer(layer);
            LayerShininess(layer, s);
        }

        /// <summary>
        /// Applies to every record matching the layer; AddBlankLayer keeps that to one.
        /// </summary>
        static void LayerColor(uint layer, float r, float g, float b)
        {
            int num_layers = m_layers.Count;
            for (int loop = 0; loop < num_layers; loop++)
            {
                if (((Layer)m_layers[loop])._layer == layer)
                {
                    ((Layer)m_layers[loop]).SetColor(r, g, b);
                }
            }
        }

        static void LayerSpecular(uint layer, float r, float g, float b)
        {
            int num_layers = m_layers.Count;
            for (int loop = 0; loop < num_layers; loop++)
            {
                if (((Layer)m_layers[loop])._layer == layer)
                {
                    ((Layer)m_layers[loop]).SetSpecular(r, g, b);
                }
            }
        }

        static void LayerShininess(uint layer, float s)
        {
            int num_layers = m_layers.Count;
            for (int loop = 0; loop < num_layers; loop++)
            {
                if (((Layer)m_layers[loop])._layer == layer)
                {
                    ((Layer)m_layers[loop]).SetShininess(s);
                }
            }
        }

        public void SetLayerDrawNormal(uint layer)
        {
            AddBlankLayer(layer);
            SetLayerDrawModeValue(layer, DrawType.DrawNormal);
        }

        public void SetLayerDrawWireframe(uint layer)
        {
            AddBlankLayer(layer);
            SetLayerDrawModeValue(layer, DrawType.DrawWireFrame);
        }

        static void SetLayerDrawModeValue(uint layer, DrawType dtype)
        {
            int num_layers = m_layers.Count;
            for (int loop = 0; loop < num_layers; loop++)
            {
                if (((Layer)m_layers[loop])._layer == layer)
                {
                    ((Layer)m_layers[loop]).SetDrawType(dtype);
                }
            }
        }

        /// <summary>
        /// Returns the first matching record's color, or white when the layer has no record. The
        /// other getters fall back to white specular, shininess 0, normal drawing and visible.
        /// </summary>
        public static Vec3 GetLayerColor(uint layer)
        {
            int num_layers = m_layers.Count;
            for (int loop = 0; loop < num_layers; loop++)
            {
                if (((Layer)m_layers[loop])._layer == layer)
                {
                    return ((Layer)m_layers[loop])._color;
                }
            }
            return new Vec3(1, 1, 1); //probably should never happen
        }

        public static Vec3 GetLayerSpecular(uint layer)
        {
            int num_layers = m_layers.Count;
            for (int loop = 0; loop < num_layers; loop++)
            {
                if (((Layer)m_layers[loop])._layer == layer)
                {
                    return ((Layer)m_layers[loop])._specular;
                }
            }
            return new Vec3(1, 1, 1); //probably should never happen
        }

        public static double GetLayerShininess(uint layer)
        {
            int num_layers = m_layers.Count;
            for (int loop = 0; loop < num_layers; loop++)
            {
                if (((Layer)m_layers[loop])._layer == layer)
                {
                    return ((Layer)m_layers[loop])._shininess;
                }
            }
            return 0.0; //probably should never happen
        }

        public static DrawType GetLayerDrawType(uint layer)
        {
            int num_layers = m_layers.Count;
            for (int loop = 0; loop < num_layers; loop++)
            {
                if (((Layer)m_layers[loop])._layer == layer)
                {
                    return ((Layer)m_layers[loop])._drawType;
                }
            }
            return DrawType.DrawNormal; //probably should never happen
        }

        public static bool GetLayerVisible(uint layer)
        {
            int num_layers = m_layers.Count;
            for (int loop = 0; loop < num_layers; loop++)
            {
                if (((Layer)m_layers[loop])._layer == layer)
                {
                    return ((Layer)m_layers[loop])._visible;
                }
            }
            return true; //probably should never happen
        }

        #endregion

        #region Grid & Text functions

        /// <summary>
        /// Drawn first by SecondaryDrawFunction, before any element.
        /// </summary>
        private Grid m_grid = new Grid();

        /// <summary>
        /// Passes the height, the x and z ranges and the resolution straight to Grid.Init.
        /// </summary>
        public void SetGrid
            (float y_height, float x_min, float x_max,
            float z_min, float z_max, float resolution)
        {
            m_grid.Init(y_height, x_min, x_max, z_min, z_max, resolution);
        }

        public void SetGridColor(float r, float g, float b)
        {
            m_grid.SetColor(r, g, b);
        }
        public void SetGridOn()
        {
            m_grid.SetVisible();
        }
        public void SetGridOff()
        {
            m_grid.SetNotVisible();
        }

        /// <summary>
        /// Sets visibility on every text entry on every layer, whether added or not.
        /// </summary>
        public void ToggleText(bool onoff)
        {
            int num_elements = m_elements.Count;
            for (int loop = 0; loop < num_elements; loop++)
            {
                if (((MyElement)m_elements[loop]).GetElementType() == ElementType.ElementText)
                {
                    ((MyElement)m_elements[loop]).SetVisible(onoff);
                }
            }
        }

        /// <summary>
        /// Same as ToggleText, limited to text on one layer.
        /// </summary>
        public void ToggleTextLayer(uint layer, bool onoff)
        {
            int num_elements = m_elements.Count;
            for (int loop = 0; loop < num_elements; loop++)
            {
                if (((MyElement)m_elements[loop]).GetElementType() == ElementType.ElementText)
                {
                    if (((MyElement)m_elements[loop]).GetLayer() == layer)
                    {
                        ((MyElement)m_elements[loop]).SetVisible(onoff);
                    }
                }
            }
        }

        #endregion

        #region Camera and Header Functions

        /// <summary>
        /// Centers the camera on the overall box and sets the distance from its largest
        /// half-extent. Example: x 0..10, y 0..4, z -2..2 gives center (5, 2, 0), largest
        /// half-extent 5, and distance 1.6 * 5 * sqrt(3), about 13.86. With no boxes since the last
        /// reset, every bound is 0, so the center is the origin and the distance is 0.
        /// </summary>
        public void FitToWindow()
        {
            float midx = (m_xmax + m_xmin) / 2.0f;
            float midy = (m_ymax + m_ymin) / 2.0f;
            float midz = (m_zmax + m_zmin) / 2.0f;
            Matrix tran = m_pTrackball.getTranslation();
            // Row 3 holds the translation. Writing the negated center moves the center of the box
            // to the origin the camera orbits.
            tran.SET_ROW(3, -midx, -midy, -midz, 1.0f);
            m_pTrackball.setTranslation(tran);
            double greater = Math.Abs(m_xmin - midx);
            double temp = Math.Abs(m_xmax - midx);
            if (temp > greater)
            {
                greater = temp;
            }
            temp = Math.Abs(m_ymax - midy);
            if (temp > greater)
            {
                greater = temp;
            }
            temp = Math.Abs(m_ymin - midy);
            if (temp > greater)
            {
                greater = temp;
            }
            temp = Math.Abs(m_zmax - midz);
            if (temp > greater)
            {
                greater = temp;
            }
            temp = Math.Abs(m_zmin - midz);
            if (temp > greater)
            {
                greater = temp;
            }
            // A cube with half-size greater has corners greater*sqrt(3) from its center, so the
            // whole box fits within a sphere of that radius; the 1.6 factor adds margin.
            m_pTrackball.setDistance(1.6 * greater * Math.Sqrt(3));
            // Applies the new translation and distance, then re-aims the headlight.
            m_pTrackball.update();
            UpdateHeadlight();
        }

        /// <summary>
        /// The same 90 degree turn about X as TopView, then FitToWindow.
        /// </summary>
        public void PlanView()
        {
            Matrix rot = new Matrix();
            rot.makeRotate(Trackball.deg2rad(90.0f), 1, 0, 0);
            m_pTrackball.setRotation(rot);
            FitToWindow();
        }
        public void ElevationView()
        {
            Matrix rot = new Matrix();
            // A zero angle gives the same rotation as FrontView.
            rot.makeRotate(Trackball.deg2rad(0.0f), 0, 1, 0);
            m_pTrackball.setRotation(rot);
            FitToWindow();
        }
        public void FrontView()
        {
            Matrix rot = new Matrix();
            rot.makeRotate(Trackball.deg2rad(0.0f), 0, 1, 0);
            m_pTrackball.setRotation(rot);
            FitToWindow();
        }
        public void BackView()
        {
            Matrix rot = new Matrix();
            // Back, left and right turn about Y by 180, 90 and 270 degrees; bottom turns 270
            // degrees about X. Each then refits.
            rot.makeRotate(Trackball.deg2rad(180.0f), 0, 1, 0);
            m_pTrackball.setRotation(rot);
            FitToWindow();
        }
        public void TopView()
        {
            Matrix rot = new Matrix();
            rot.makeRotate(Trackball.deg2rad(90.0f), 1, 0, 0);
            m_pTrackball.setRotation(rot);
            FitToWindow();
        }
        public void BottomView()
        {
            Matrix rot = new Matrix();
            rot.makeRotate(Trackball.deg2rad(270.0f), 1, 0, 0);
            m_pTrackball.setRotation(rot);
            FitToWindow();
        }
        public void LeftView()
        {
            Matrix rot = new Matrix();
            rot.makeRotate(Trackball.deg2rad(90.0f), 0, 1, 0);
            m_pTrackball.setRotation(rot);
            FitToWindow();
        }
        public void RightView()
        {
            Matrix rot = new Matrix();
            rot.makeRotate(Trackball.deg2rad(270.0f), 0, 1, 0);
            m_pTrackball.setRotation(rot);
            FitToWindow();
        }

        /// <summary>
        /// Recenters on the middle of the element's box, keeping distance and rotation. When
        /// several entries share the id, each one recenters in turn and the last one wins.
        /// </summary>
        public void CenterOnElement(long id)
        {
            if (id > 0)
            {
                int num_elements = m_elements.Count;
                for (int loop = 0; loop < num_elements; loop++)
                {
                    if (((MyElement)m_elements[loop]).GetID() == id)
                    {
                        float midx = (((MyElement)m_elements[loop])._xmax + ((MyElement)m_elements[loop])._xmin) / 2.0f;
                        float midy = (((MyElement)m_elements[loop])._ymax + ((MyElement)m_elements[loop])._ymin) / 2.0f;
                        float midz = (((MyElement)m_elements[loop])._zmax + ((MyElement)m_elements[loop])._zmin) / 2.0f;
                        Matrix tran = m_pTrackball.getTranslation();
                        tran.SET_ROW(3, -midx, -midy, -midz, 1.0f);
                        m_pTrackball.setTranslation(tran);
                        m_pTrackball.update();
                        UpdateHeadlight();
                    }
                }
            }
        }

        /// <summary>
        /// Same translation rewrite as FitToWindow, but for a given point and without changing the
        /// distance.
        /// </summary>
        public void SetCameraOrigin(float x, float y, float z)
        {
            Matrix tran = m_pTrackball.getTranslation();
            tran.SET_ROW(3, -x, -y, -z, 1.0f);
            m_pTrackball.setTranslation(tran);
            m_pTrackball.update();
            UpdateHeadlight();
        }

        /// <summary>
        /// Applies to every entry sharing the id; ids of 0 or below are ignored.
        /// </summary>
        public void SetElementSpecular(long id, float r, float g, float b)
        {
            if (id > 0)
            {
                int num_elements = m_elements.Count;
                for (int loop = 0; loop < num_elements; loop++)
                {
                    if (((MyElement)m_elements[loop]).GetID() == id) //could be more than one since multiple faces used to build one element, so do them all
                    {
                        ((MyElement)m_elements[loop]).SetSpecular(r, g, b);
                    }
                }
            }
        }

        public void SetElementShininess(long id, float s)
        {
            if (id > 0)
            {
                int num_elements = m_elements.Count;
                for (int loop = 0; loop < num_elements; loop++)
                {
                    if (((MyElement)m_elements[loop]).GetID() == id) //could be more than one since multiple faces used to build one element, so do them all
                    {
                        ((MyElement)m_elements[loop]).SetShininess(s);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the last pick's first name, -1 when nothing was hit, or -1 while a pick is
        /// pending or cancelled.
        /// </summary>
        public long GetSelectedElement()
        {
            if (m_bHitProcessed)
            {
                return m_nHitObject;
            }
            return -1;
        }

        #endregion

        #region Lighting Functions

        /// <summary>
        /// The sun uses GL_LIGHT1 and the headlight GL_LIGHT2. Both positions are sent with w=0, so
        /// each acts as a directional light along its vector.
        /// </summary>
        private bool m_bLight1On = false;
        private Vec3 m_vLight1Pos = new Vec3(1, 1, 1);
        private Vec3 m_vLight1Col = new Vec3(1, 1, 1);
        private bool m_bLight2On = false;
        private Vec3 m_vLight2Pos = new Vec3(-1, 1, 1);
        private Vec3 m_vLight2Col = new Vec3(1, 1, 1);
        /// <summary>
        /// Only sets the flag; SecondaryDrawFunction applies it on the next frame.
        /// </summary>
        public void SunOn()
        {
            m_bLight1On = true;
        }

        public void SunOff()
        {
            m_bLight1On = false;
        }

        /// <summary>
        /// Aims the headlight at once from the current camera, since it was not tracked while off.
        /// </summary>
        public void HeadlightOn()
        {
            m_bLight2On = true;
            UpdateHeadlight();
        }

        public void HeadlightOff()
        {
            m_bLight2On = false;
        }

        /// <summary>
        /// With w=0 this is a direction. (1, 1, 1) lights surfaces from that diagonal, and its
        /// length does not matter.
        /// </summary>
        public void SetSunPosition(float x, float y, float z)
        {
            m_vLight1Pos.setvals(x, y, z);
        }

        /// <summary>
        /// While the headlight is on, UpdateHeadlight overwrites this on every camera move.
        /// </summary>
        public void SetHeadlightPosition(float x, float y, float z)
        {
            m_vLight2Pos.setvals(x, y, z);
        }

        /// <summary>
        /// Copies rows 0-2 of column 2 of the trackball matrix into the headlight position. It is
        /// called after each camera change and does nothing while the headlight is off.
        /// </summary>
        void UpdateHeadlight()
        {
            if (m_bLight2On)
            {
                Matrix mat = m_pTrackball.getMatrix();
                SetHeadlightPosition((float)mat.getval(0, 2),
                    (float)mat.getval(1, 2), (float)mat.getval(2, 2));
            }
        }

        public void SetSunColor(float r, float g, float b)
        {
            m_vLight1Col.setvals(r, g, b);
        }

        public void SetHeadlightColor(float r, float g, float b)
        {
            m_vLight2Col.setvals(r, g, b);
        }



        #endregion

        #region Called near the end of OnPaint event -- Lights, Grids, Elements, and Text are drawn here
        /// <summary>
        /// Shared by Pick and MainDrawFunction, so selection tests exactly the geometry that is
        /// drawn. Lights are set while the modelview is identity, so their vectors are used as
        /// given.
        /// </summary>
        private void SecondaryDrawFunction(int i32_WindowWidth, int i32_WindowHeight)
        {
            //draw the light
            float[] light_material_params = new float[4];
            if (m_bLight1On)
            {
                light_material_params[0] = (float)m_vLight1Col.x();
                light_material_params[1] = (float)m_vLight1Col.y();
                light_material_params[2] = (float)m_vLight1Col.z();
                light_material_params[3] = 1.0f;
                GL.glLightfv(GL.GL_LIGHT1, GL.GL_DIFFUSE, light_material_params);
                light_material_params[0] = (float)m_vLight1Pos.x();
                light_material_params[1] = (float)m_vLight1Pos.y();
                light_material_params[2] = (float)m_vLight1Pos.z();
                light_material_params[3] = 0.0f;
                // w=0 makes this a directional light.
                GL.glLightfv(GL.GL_LIGHT1, GL.GL_POSITION, light_material_params);
                GL.glEnable(GL.GL_LIGHT1);
            }
            else
            {
                GL.glDisable(GL.GL_LIGHT1);
            }

            //head light
            if (m_bLight2On)
            {
                light_material_params[0] = (float)m_vLight2Col.x();
                light_material_params[1] = (float)m_vLight2Col.y();
                light_material_params[2] = (float)m_vLight2Col.z();
                light_material_params[3] = 1.0f;
                GL.glLightfv(GL.GL_LIGHT2, GL.GL_DIFFUSE, light_material_params);
                light_material_params[0] = (float)m_vLight2Pos.x();
                light_material_params[1] = (float)m_vLight2Pos.y();
                light_material_params[2] = (float)m_vLight2Pos.z();
                light_material_params[3] = 0.0f;
                GL.glLightfv(GL.GL_LIGHT2, GL.GL_POSITION, light_material_params);
                GL.glEnable(GL.GL_LIGHT2);
            }
            else
            {
                GL.glDisable(GL.GL_LIGHT2);
            }

            // Lighting stays on even with both lights off, and then only the global ambient lights
            // surfaces.
            GL.glEnable(GL.GL_LIGHTING);

            // The grid is drawn first, then the elements in insertion order, with text going
            // through DrawText.
            m_grid.DrawGrid();

            int num_elements = m_elements.Count;
            for (int loop = 0; loop < num_elements; loop++)
            {
                if (((MyElement)m_elements[loop]).GetElementType() != ElementType.ElementText)
                {
                    ((MyElement)m_elements[loop]).DrawElement();
                }
                else
                {
                    DrawText((Text)m_elements[loop]);
                }
            }
        }

        /// <summary>
        /// Skips text when either its layer or the element itself is hidden, picks the color and
        /// draw type, then prints the string from the polygon font lists.
        /// </summary>
        public void DrawText(Text t_element)
        {
            bool can_draw = false;
            // A layer that is not visible hides its text, whatever the element's own flag says.
            if (GetLayerVisible(t_element.GetLayer()))
            {
                can_draw = t_element.GetVisible();
            }

            if (can_draw)
            {

                Vec3 element_color;
                // An element's own color, once set, overrides the layer color.
                if (t_element._colorSet)
                {
                    element_color = t_element._color;
                }
                else
                {
                    element_color = GetLayerColor(t_element._layer);
                }

                // Each channel outside 0.4..0.6 is inverted; one inside that band jumps to the far
                // end. Examples: 0.2 becomes 0.8, 0.55 becomes 0, and 0.5 becomes 1, since 0.5 is
                // not greater than 0.5.
                if (t_element._highlighted)
                {
                    double r;
                    if (element_color.x() < .4 || element_color.x() > .6)
                    {
                        r = 1.0 - element_color.x();
                    }//tends to offsets itself to get a remain-visible opposite color
                    else
                    {
                        if (element_color.x() > .5)
                        {
                            r = 0.0;
                        }
                        else
                        {
                            r = 1.0;
                        }
                    }//if it's right in the middle, goes to either high or low

                    double g;
                    if (element_color.y() < .4 || element_color.y() > .6)
                    {
                        g = 1.0 - element_color.y();
                    }
                    else
                    {
                        if (element_color.y() > .5)
                        {
                            g = 0.0;
                        }
                        else
                        {
                            g = 1.0;
                        }
                    }
                    double b;
                    if (element_color.z() < .4 || element_color.z() > .6)
                    {
                        b = 1.0 - element_color.z();
                    }
                    else
                    {
                        if (element_color.z() > .5)
                        {
                            b = 0.0;
                        }
                        else
                        {
                            b = 1.0;
                        }
                    }

                    GL.glColor3d(r, g, b);
                }
                else
                {
                    GL.glColor3d(element_color.x(), element_color.y(), element_color.z());
                }

                Vec3 element_location = t_element.GetLocation();

                // The element's own draw type applies only when the layer draws normally, so a
                // wireframe layer always draws its text as wireframe.
                DrawType drawtype = GetLayerDrawType(t_element._layer);
                if (drawtype == DrawType.DrawNormal)
                {
                    if (t_element._drawTypeSet)
                    {
                        drawtype = t_element._drawType;
                    }
                }
                if (drawtype == DrawType.DrawWireFrame)
                {
                    // Pushing the polygon attributes lets glPopAttrib restore fill mode after the
                    // outline pass.
                    GL.glPushAttrib(GL.GL_POLYGON_BIT);
                    GL.glPolygonMode(GL.GL_FRONT, GL.GL_LINE);
                }

                // Passes the shared glyph list base with the element's location, size, rotation
                // and string.
                PrintViaSpecifiedFontOpenGLDisplayList
                (m_uint_FontDisplayListBase_POLYGONS_Verdana, element_location.x(), element_location.y(),
                    element_location.z(), t_element.GetSize(), t_element.GetRotation(), t_element.GetString());

                if (drawtype == DrawType.DrawWireFrame)
                {
                    GL.glPopAttrib();
                }

                GL.glPopName();
            }

        }


        /// <summary>
        /// Draws a string from consecutive glyph display lists at a world position, rotated about
        /// X, then Y, then Z in degrees, and scaled in x and y.
        /// </summary>
        public void PrintViaSpecifiedFontOpenGLDisplayList(uint uint_FontOpenGLDisplayListBaseIndex,
        double textX, double textY, double textZ, float tscale, Vec3 trotation, string String_Text)
        {
            int number_of_characters_in_string = 0;
            int loop = 0;
            int currentchar = 0;

            GL.glMatrixMode(GL.GL_MODELVIEW);
            GL.glPushMatrix();
            // Loading identity places text by its own coordinates alone; push and pop keep the
            // caller's modelview intact.
            GL.glLoadIdentity();
            GL.glTranslated(textX, textY, textZ);

            GL.glRotated(trotation.x(), 1, 0, 0);
            GL.glRotated(trotation.y(), 0, 1, 0);
            GL.glRotated(trotation.z(), 0, 0, 1);

            // Only x and y are scaled, so the 0.15 extrusion depth of the glyphs stays the same at
            // every size.
            GL.glScalef(tscale, tscale, 1);

            // An empty string draws nothing but still pushes and pops the matrix.
            number_of_characters_in_string = String_Text.Length;
            loop = 0;
            while (loop < number_of_characters_in_string)
            {
                currentchar = (int)String_Text[loop];
                // The list id is the base plus the character code. With base 1000, 'A' (65) calls
                // list 1065. Lists are built only for codes 0-255. Each glyph list moves the
                // origin by its advance, so consecutive calls lay the string out.
                GL.glCallList(uint_FontOpenGLDisplayListBaseIndex + (uint)currentchar);
                loop++;

            }
            GL.glPopMatrix();
            // Restores the counter-clockwise front face that culling in MainDrawFunction relies
            // on.
            GL.glFrontFace(GL.GL_CCW);

        }

        /// <summary>
        /// Selects a 1-point font of the given name into the device context and builds outline
        /// polygon display lists for codes 0-255 starting at the given base. A failure is reported
        /// with the Win32 error code in a message box.
        /// </summary>
        private void CreatePolygonFont(IntPtr ref_IntPtr_HDC, string String_FontName, uint uint_PolygonFontOpenGLDisplayListBase)
        {
            int wglfontret = 0;

            System.Drawing.Font font = new System.Drawing.Font(String_FontName, 1.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            IntPtr fontHd = font.ToHfont();

            GDI.SelectObject(ref_IntPtr_HDC, fontHd);

            GDI.GLYPHMETRICSFLOAT[] lpgmf = new GDI.GLYPHMETRICSFLOAT[256];
            // Chord deviation 0 and extrusion 0.15, as filled polygons; lpgmf receives the metrics
            // of all 256 glyphs.
            wglfontret = WGL.wglUseFontOutlines(ref_IntPtr_HDC, 0, 255, uint_PolygonFontOpenGLDisplayListBase, 0.0f, 0.15f, WGL.WGL_FONT_POLYGONS, lpgmf);
            if (wglfontret == 0)
            {
                uint uiErr = USER.GetLastError();
                string String_Win32_Error = "wglUseFontOutlines Error: " + uiErr;
                USER.MessageBox(IntPtr.Zero, String_Win32_Error, "WGL.GetLastError()", 0);
            }
        }
        /// <summary>
        /// glGenLists(256) reserves a block of consecutive ids and returns the first; the context
        /// must be current for this.
        /// </summary>
        public void InitializeOpenGLFont(IntPtr ref_IntPtr_HDC)
        {

            m_uint_FontDisplayListBase_POLYGONS_Verdana = (uint)GL.glGenLists(256);

            CreatePolygonFont(ref_IntPtr_HDC, "Verdana", m_uint_FontDisplayListBase_POLYGONS_Verdana);

        }
        #endregion
    }
}

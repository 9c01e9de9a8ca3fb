// Stand-in for devDept Eyeshot (a commercial 3D/CAD viewport, not served): the viewport of
// devDept.Eyeshot and its settings. The viewport is an empty WinForms control that keeps the
// entities and layers it is given and draws nothing; the look settings that the designer code
// passes (colours, fonts, mouse buttons, camera) are taken and not kept.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;

namespace devDept.Eyeshot
{
    /// <summary>
    /// A list of entities. In a viewport, an entity added with a layer index goes on that layer.
    /// </summary>
    public class EntityList : List<Entity>
    {
        internal LayerKeyedCollection layers;

        public void Add(Entity entity, string layerName)
        {
            entity.LayerName = layerName;
            Add(entity);
        }

        public void Add(Entity entity, int layerIndex)
        {
            Add(entity, layers[layerIndex].Name);
        }
    }

    public class Layer
    {
        public string Name;
        public Color Color;
        public bool Visible = true;

        public Layer(string name) { Name = name; }
        public Layer(string name, Color color) : this(name) { Color = color; }
    }

    /// <summary>
    /// The viewport's layers; layer 0 is the "Default" layer, which is always there.
    /// </summary>
    public class LayerKeyedCollection : List<Layer>
    {
        public LayerKeyedCollection() { Clear(); }

        public new void Clear()
        {
            base.Clear();
            Add(new Layer("Default"));
        }

        /// <summary>
        /// Adds the layer and returns its index.
        /// </summary>
        public int Add(string name, Color color)
        {
            Add(new Layer(name, color));
            return Count - 1;
        }
    }

    public class ViewportLayout : Control, ISupportInitialize
    {
        public ViewportLayout()
        {
            Entities.layers = Layers;
        }

        public List<Viewport> Viewports { get; } = new List<Viewport>();
        public EntityList Entities { get; } = new EntityList();
        public LayerKeyedCollection Layers { get; } = new LayerKeyedCollection();

        public ToolBar ToolBar { get; } = new ToolBar();
        public Grid Grid { get; } = new Grid();
        public OriginSymbol OriginSymbol { get; } = new OriginSymbol();
        public CoordinateSystemIcon CoordinateSystemIcon { get; } = new CoordinateSystemIcon();
        public ViewCubeIcon ViewCubeIcon { get; } = new ViewCubeIcon();
        public RotateSettings Rotate { get; } = new RotateSettings();
        public PanSettings Pan { get; } = new PanSettings();
        public DisplayModeSettingsRendered Rendered { get; } = new DisplayModeSettingsRendered();

        public displayType DisplayMode { get; set; } = displayType.Rendered;
        public orientationType OrientationMode { get; set; }
        public bool ShowNormals { get; set; }

        /// <summary>
        /// The stand-in holds no licence keys and accepts none; it draws nothing either way.
        /// </summary>
        public void Unlock(string key) { }

        /// <summary>
        /// Both bodies are empty in this stub, so the camera never moves. In Eyeshot, SetView turns
        /// the camera to the named standard view, and ZoomFit frames the visible entities.
        /// </summary>
        public void SetView(viewType view) { }
        public void ZoomFit() { }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class Viewport
    {
        public Viewport(params object[] settings) { }

        public class SavedViewsManager
        {
            public SavedViewsManager(int capacity) { }
        }
    }

    public class ToolBar
    {
        public enum positionType { HorizontalTopCenter }

        public bool Visible { get; set; } = true;

        public ToolBar(params object[] settings) { }
    }

    public class ToolBarButton
    {
        public enum styleType { PushButton, ToggleButton }

        public ToolBarButton(params object[] settings) { }
    }

    public class ZoomWindowToolBarButton : ToolBarButton { public ZoomWindowToolBarButton(params object[] settings) { } }
    public class ZoomToolBarButton : ToolBarButton { public ZoomToolBarButton(params object[] settings) { } }
    public class PanToolBarButton : ToolBarButton { public PanToolBarButton(params object[] settings) { } }
    public class RotateToolBarButton : ToolBarButton { public RotateToolBarButton(params object[] settings) { } }
    public class ZoomFitToolBarButton : ToolBarButton { public ZoomFitToolBarButton(params object[] settings) { } }

    public class Grid
    {
        public bool Visible { get; set; } = true;
        public bool AutoSize { get; set; }
        public double Step { get; set; }

        public Grid(params object[] settings) { }
    }

    public class OriginSymbol
    {
        public bool Visible { get; set; } = true;

        public OriginSymbol(params object[] settings) { }
    }

    public class CoordinateSystemIcon
    {
        public bool Visible { get; set; } = true;

        public CoordinateSystemIcon(params object[] settings) { }
    }

    public class ViewCubeIcon
    {
        public bool Visible { get; set; } = true;

        public ViewCubeIcon(params object[] settings) { }
    }

    public class RotateSettings
    {
        public bool Enabled { get; set; } = true;

        public RotateSettings(params object[] settings) { }
    }

    public class PanSettings
    {
        public bool Enabled { get; set; } = true;

        public PanSettings(params object[] settings) { }
    }

    public class ZoomSettings
    {
        public ZoomSettings(params object[] settings) { }
    }

    public class NavigationSettings
    {
        public NavigationSettings(params object[] settings) { }
    }

    public class MouseButton
    {
        public MouseButton(mouseButtonsZPR button, modifierKeys modifier) { }
    }

    public class Camera
    {
        public enum perspectiveFitType { Accurate }
        public enum navigationType { Examine }

        public Camera(params object[] settings) { }
    }

    public class Legend
    {
    }

    public class DisplayModeSettingsShaded
    {
        public shadowType ShadowMode { get; set; }
        public bool PlanarReflections { get; set; }
    }

    public class DisplayModeSettingsRendered : DisplayModeSettingsShaded
    {
    }

    public enum displayType { Rendered }
    public enum viewType { Top, Trimetric }
    public enum orientationType { UpAxisZ }
    public enum shadowType { None }
    public enum originSymbolStyleType { Ball }
    public enum coordinateSystemPositionType { BottomLeft, TopRight }
    public enum mouseButtonsZPR { Left, Middle }
    public enum modifierKeys { None, Shift, Ctrl }
    public enum rotationType { Trackball }
    public enum rotationCenterType { CursorLocation }
    public enum zoomStyleType { AtCursorLocation }
}

namespace devDept.Graphics
{
    public enum backgroundStyleType { BottomHalfGradient }
    public enum projectionType { Perspective }

    public class BackgroundSettings
    {
        public BackgroundSettings(params object[] settings) { }
    }
}

// Namespaces that the program imports and takes nothing from: each holds one internal marker
// so that the imports resolve.
namespace devDept.Eyeshot.Labels { internal static class Imported { } }
namespace devDept.Eyeshot.Translators { internal static class Imported { } }
namespace devDept.Eyeshot.Graphics { internal static class Imported { } }

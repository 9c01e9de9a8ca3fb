// Stand-in for DevExpress WPF (commercial controls, not served): only the types and members that
// the program uses. DXWindow and DXRibbonWindow are plain windows, the layout control lays its
// items out in stack panels with their labels, and ViewModelBase keeps property values and raises
// PropertyChanged.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/core", "DevExpress.Xpf.Core")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/ribbon", "DevExpress.Xpf.Ribbon")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/layoutcontrol", "DevExpress.Xpf.LayoutControl")]

namespace DevExpress.Xpf.Core
{
    /// <summary>
    /// A plain WPF window in this stub, without the themed window chrome that the DevExpress window
    /// draws.
    /// </summary>
    public class DXWindow : Window
    {
    }
}

namespace DevExpress.Xpf.Ribbon
{
    public class DXRibbonWindow : DevExpress.Xpf.Core.DXWindow
    {
    }
}

namespace DevExpress.Xpf.LayoutControl
{
    public class LayoutGroup : StackPanel
    {
    }

    /// <summary>
    /// In this stub the layout control is only a stack panel, vertical by default, so its items sit
    /// one below another and the DevExpress layout features (sizing, splitting, customization) are
    /// not there.
    /// </summary>
    public class LayoutControl : LayoutGroup
    {
    }

    public enum LayoutItemLabelPosition
    {
        Left,
        Top
    }

    /// <summary>
    /// A labelled content: the label left of or above the content.
    /// </summary>
    public class LayoutItem : HeaderedContentControl
    {
        static LayoutItem()
        {
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            var label = new FrameworkElementFactory(typeof(ContentPresenter));
            label.SetValue(ContentPresenter.ContentSourceProperty, "Header");
            label.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 2, 6, 2));
            label.SetBinding(DockPanel.DockProperty, new System.Windows.Data.Binding("LabelPosition")
            {
                RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent,
                Converter = new DockConverter()
            });
            panel.AppendChild(label);
            panel.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            // The template docks the label left or top by LabelPosition and lets the content fill
            // the rest of the item.
            TemplateProperty.OverrideMetadata(typeof(LayoutItem), new FrameworkPropertyMetadata(new ControlTemplate(typeof(LayoutItem)) { VisualTree = panel }));
        }

        public object Label { get => Header; set => Header = value; }

        public static readonly DependencyProperty LabelPositionProperty = DependencyProperty.Register("LabelPosition", typeof(LayoutItemLabelPosition), typeof(LayoutItem));
        public LayoutItemLabelPosition LabelPosition
        {
            get => (LayoutItemLabelPosition)GetValue(LabelPositionProperty);
            set => SetValue(LabelPositionProperty, value);
        }

        class DockConverter : System.Windows.Data.IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) =>
                (LayoutItemLabelPosition)value == LayoutItemLabelPosition.Top ? Dock.Top : Dock.Left;
            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => throw new NotSupportedException();
        }
    }
}

namespace DevExpress.Mvvm
{
    /// <summary>
    /// View model base: property values kept by name, PropertyChanged on each change, and
    /// OnInitializeInRuntime (or, in a designer, OnInitializeInDesignMode) called on construction.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        protected ViewModelBase()
        {
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                OnInitializeInDesignMode();
            else
                OnInitializeInRuntime();
        }

        protected virtual void OnInitializeInDesignMode() { }
        protected virtual void OnInitializeInRuntime() { }

        protected void RaisePropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        protected void RaisePropertiesChanged(params string[] propertyNames)
        {
            foreach (string name in propertyNames)
                RaisePropertyChanged(name);
        }

        static string NameOf<T>(Expression<Func<T>> expression) => ((MemberExpression)expression.Body).Member.Name;

        protected T GetProperty<T>(Expression<Func<T>> expression) =>
            values.TryGetValue(NameOf(expression), out object value) ? (T)value : default(T);
        protected bool SetProperty<T>(Expression<Func<T>> expression, T value)
        {
            string name = NameOf(expression);
            if (values.TryGetValue(name, out object old) && Equals(old, value))
                return false;
            values[name] = value;
            RaisePropertyChanged(name);
            return true;
        }
        protected bool SetProperty<T>(ref T storage, T value, string propertyName)
        {
            if (Equals(storage, value))
                return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
        protected bool SetProperty<T>(ref T storage, T value, Expression<Func<T>> expression) => SetProperty(ref storage, value, NameOf(expression));
    }
}

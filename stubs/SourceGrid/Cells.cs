// Stand-in for SourceGrid's cells (SourceGrid/DevAge, not served): a cell holds its value, an editor that converts
// the typed text to the value's type (or offers a fixed list), a view with its colours, and the controllers told of
// each edit; header cells show their text and are not edited. DevAge's number converter formats and parses numbers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DevAge.ComponentModel.Converter
{
    public class NumberTypeConverter : TypeConverter
    {
        readonly Type type;
        public NumberTypeConverter(Type type) { this.type = type; }
        public string Format { get; set; }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) =>
            value is string text ? System.Convert.ChangeType(double.Parse(text, NumberStyles.Any, culture ?? CultureInfo.CurrentCulture), type) : base.ConvertFrom(context, culture, value);

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) =>
            destinationType == typeof(string) && value is IFormattable number ? number.ToString(Format, culture ?? CultureInfo.CurrentCulture) : base.ConvertTo(context, culture, value, destinationType);
    }
}

namespace DevAge.ComponentModel.Validator
{
    public class ValidatorTypeConverter
    {
        public ValidatorTypeConverter(Type valueType) { ValueType = valueType; }
        public Type ValueType { get; }
        public TypeConverter TypeConverter { get; set; }

        public string ValueToString(object value) => value == null ? "" : TypeConverter != null ? TypeConverter.ConvertToString(value) : value.ToString();

        public object ObjectToValue(object value)
        {
            if (value == null || ValueType == null || ValueType.IsInstanceOfType(value)) return value;
            if (TypeConverter != null && value is string text) return TypeConverter.ConvertFromString(text);
            return System.Convert.ChangeType(value, ValueType, CultureInfo.CurrentCulture);
        }
    }
}

namespace SourceGrid.Cells.Editors
{
    public class EditorBase : DevAge.ComponentModel.Validator.ValidatorTypeConverter
    {
        public EditorBase(Type valueType) : base(valueType) { }
        public bool EnableEdit { get; set; } = true;
        public EditableMode EditableMode { get; set; } = EditableMode.DoubleClick | EditableMode.AnyKey | EditableMode.F2Key;
    }

    public class ComboBox : EditorBase
    {
        readonly ICollection standardValues;
        /// <summary>
        /// The exclusive flag is ignored: the DataGridView combo cell built from this editor takes
        /// only listed items, so a non-exclusive list still accepts no free text, unlike
        /// SourceGrid.
        /// </summary>
        public ComboBox(Type valueType, ICollection standardValues, bool exclusive) : base(valueType) { this.standardValues = standardValues; }

        internal DataGridViewCell CreateViewCell()
        {
            var cell = new DataGridViewComboBoxCell { ValueType = ValueType, DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton };
            foreach (object item in standardValues) cell.Items.Add(item);
            return cell;
        }
    }
}

namespace SourceGrid.Cells.Views
{
    public class Cell
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
    }

    public class Header : Cell
    {
        public Header() { BackColor = SystemColors.Control; }
    }

    public class ComboBox : Cell { }
}

namespace SourceGrid.Cells.Controllers
{
    public class ControllerBase
    {
        public virtual void OnValueChanged(CellContext sender, EventArgs e) { }
    }
}

namespace SourceGrid.Cells
{
    public interface ICellVirtual
    {
        Views.Cell View { get; set; }
    }

    public class Cell : ICellVirtual
    {
        readonly List<Controllers.ControllerBase> controllers = new List<Controllers.ControllerBase>();
        object value;
        Views.Cell view = new Views.Cell();
        Grid grid;
        Position position;

        public Cell(object value, Type valueType) : this(value, new Editors.EditorBase(valueType)) { }
        public Cell(object value, Editors.EditorBase editor) { this.value = value; Editor = editor; }

        public Editors.EditorBase Editor { get; }
        public Views.Cell View { get => view; set { view = value; grid?.Changed(); } }
        public object Value { get => value; set { this.value = value; grid?.Changed(); } }
        internal object DisplayValue => Editor is Editors.ComboBox ? value : Editor.ValueToString(value);
        internal bool Editable => Editor.EnableEdit && !(view is Views.Header);

        public void AddController(Controllers.ControllerBase controller) => controllers.Add(controller);

        internal void Attach(Grid grid, int row, int column) { this.grid = grid; position = new Position(row, column); }

        /// <summary>An edit of the grid: the text typed (or item chosen) becomes the value, then each controller is told.</summary>
        internal void Edit(object typed)
        {
            object converted;
            try { converted = Editor.ObjectToValue(typed is string text && Editor.ValueType != typeof(string) && text.Trim() == "" ? null : typed); }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException) { return; }
            if (converted == null && Editor.ValueType != typeof(string)) return;
            Value = converted;
            foreach (var controller in controllers)
                controller.OnValueChanged(new CellContext(grid, position, this), EventArgs.Empty);
        }
    }

    public class Header : Cell
    {
        public Header(object value) : base(value, new Editors.EditorBase(value?.GetType() ?? typeof(string)) { EnableEdit = false }) { View = new Views.Header(); }
    }

    public class ColumnHeader : Header
    {
        public ColumnHeader(object value) : base(value) { }
        public bool AutomaticSortEnabled { get; set; }
    }
}

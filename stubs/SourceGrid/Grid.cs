// Stand-in for SourceGrid (the SourceGrid/DevAge WinForms grid control, not served): a Grid on WinForms'
// DataGridView whose cells hold a value, show it through their editor's type converter and view colours, edit it in
// place (text or drop-down list), call their controllers after each edit, and copy the selection to the clipboard.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SourceGrid
{
    public enum GridSelectionMode { Cell, Row, Column }
    public enum CellOptimizeMode { None, ForRows, ForColumns }
    [Flags] public enum EditableMode { None = 0, Focus = 1, SingleClick = 2, DoubleClick = 4, AnyKey = 8, F2Key = 16 }
    [Flags] public enum ClipboardMode { None = 0, Copy = 1, Cut = 2, Paste = 4, Delete = 8, All = Copy | Cut | Paste | Delete }

    public struct Position
    {
        public Position(int row, int column) { Row = row; Column = column; }
        public int Row { get; }
        public int Column { get; }
    }

    public class CellContext
    {
        public CellContext(Grid grid, Position position, Cells.Cell cell) { Grid = grid; Position = position; Cell = cell; }
        public Grid Grid { get; }
        public Position Position { get; }
        public Cells.Cell Cell { get; }
    }

    public class ColumnInfo
    {
        internal int width = 80;
        readonly Grid grid;
        internal ColumnInfo(Grid grid) { this.grid = grid; }
        public int Width { get => width; set { width = value; grid.Arrange(); } }
    }

    public class RowInfo
    {
        internal int height = 20;
        readonly Grid grid;
        internal RowInfo(Grid grid) { this.grid = grid; }
        public int Height { get => height; set { height = value; grid.Arrange(); } }
    }

    /// <summary>The grid's frozen header rows and columns, and whether its columns stretch to its width.</summary>
    public abstract class GridVirtual : Panel
    {
        int fixedRows, fixedColumns;
        bool autoStretch;
        public int FixedRows { get => fixedRows; set { fixedRows = value; Arrange(); } }
        public int FixedColumns { get => fixedColumns; set { fixedColumns = value; Arrange(); } }
        public bool AutoStretchColumnsToFitWidth { get => autoStretch; set { autoStretch = value; Arrange(); } }
        internal abstract void Arrange();
    }

    public class Grid : GridVirtual
    {
        /// <summary>
        /// Key-triggered edits come from this EditOnKeystrokeOrF2 setting for every editable cell,
        /// so a cell whose EditableMode lacks AnyKey or F2Key still opens on a keystroke or F2,
        /// unlike SourceGrid; only Focus, SingleClick and DoubleClick are checked against
        /// EditableMode.
        /// </summary>
        readonly DataGridView view = new DataGridView
        {
            Dock = DockStyle.Fill, VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            AllowUserToResizeRows = false, ColumnHeadersVisible = false, RowHeadersVisible = false,
            BorderStyle = BorderStyle.None, EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2,
            ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable
        };
        Cells.Cell[,] cells = new Cells.Cell[0, 0];
        ClipboardMode clipboardMode;
        GridSelectionMode selectionMode;

        public Grid()
        {
            Controls.Add(view);
            view.CellValueNeeded += (s, e) => e.Value = CellAt(e.RowIndex, e.ColumnIndex)?.DisplayValue;
            view.CellValuePushed += (s, e) => CellAt(e.RowIndex, e.ColumnIndex)?.Edit(e.Value);
            view.CellFormatting += OnCellFormatting;
            view.CellBeginEdit += (s, e) => e.Cancel = !(CellAt(e.RowIndex, e.ColumnIndex)?.Editable ?? false);
            view.CellEnter += (s, e) => BeginEditOn(e.RowIndex, e.ColumnIndex, EditableMode.Focus);
            view.CellClick += (s, e) => BeginEditOn(e.RowIndex, e.ColumnIndex, EditableMode.SingleClick);
            view.CellDoubleClick += (s, e) => BeginEditOn(e.RowIndex, e.ColumnIndex, EditableMode.DoubleClick);
            view.DataError += (s, e) => e.ThrowException = false;
        }

        public ColumnInfo[] Columns { get; private set; } = new ColumnInfo[0];
        public RowInfo[] Rows { get; private set; } = new RowInfo[0];
        public int RowsCount { get => Rows.Length; set => Redim(value, ColumnsCount); }
        public int ColumnsCount { get => Columns.Length; set => Redim(RowsCount, value); }
        /// <summary>
        /// This is only stored: Arrange marks every column NotSortable and
        /// ColumnHeader.AutomaticSortEnabled is never read, so clicking a header never sorts,
        /// unlike SourceGrid.
        /// </summary>
        public bool EnableSort { get; set; }
        public CellOptimizeMode OptimizeMode { get; set; }
        public string ToolTipText { get; set; }

        public ClipboardMode ClipboardMode
        {
            get => clipboardMode;
            set
            {
                clipboardMode = value;
                // Only the Copy flag has an effect; Cut, Paste and Delete do nothing here, whereas
                // SourceGrid acts on them.
                view.ClipboardCopyMode = (value & ClipboardMode.Copy) != 0 ? DataGridViewClipboardCopyMode.EnableWithoutHeaderText : DataGridViewClipboardCopyMode.Disable;
            }
        }

        public GridSelectionMode SelectionMode
        {
            get => selectionMode;
            set
            {
                selectionMode = value;
                view.SelectionMode = value == GridSelectionMode.Row ? DataGridViewSelectionMode.FullRowSelect
                    : value == GridSelectionMode.Column ? DataGridViewSelectionMode.FullColumnSelect : DataGridViewSelectionMode.CellSelect;
            }
        }

        public Cells.Cell this[int row, int column]
        {
            get => cells[row, column];
            set
            {
                cells[row, column] = value;
                if (value != null) value.Attach(this, row, column);
                if (column < view.ColumnCount && row < view.RowCount)
                    view[column, row] = value?.Editor is Cells.Editors.ComboBox combo ? combo.CreateViewCell() : new DataGridViewTextBoxCell();
                view.Invalidate();
            }
        }

        internal void Changed() => view.Invalidate();

        Cells.Cell CellAt(int row, int column) => row >= 0 && column >= 0 && row < RowsCount && column < ColumnsCount ? cells[row, column] : null;

        void BeginEditOn(int row, int column, EditableMode mode)
        {
            var cell = CellAt(row, column);
            if (cell != null && cell.Editable && (cell.Editor.EditableMode & mode) != 0 && !view.IsCurrentCellInEditMode && IsHandleCreated)
                BeginInvoke((Action)(() => { if (view.CurrentCell?.RowIndex == row && view.CurrentCell.ColumnIndex == column) view.BeginEdit(true); }));
        }

        void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var v = CellAt(e.RowIndex, e.ColumnIndex)?.View;
            if (v == null) return;
            if (v.BackColor != Color.Empty) e.CellStyle.BackColor = v.BackColor;
            if (v.ForeColor != Color.Empty) e.CellStyle.ForeColor = v.ForeColor;
        }

        void Redim(int rows, int columns)
        {
            var old = cells;
            cells = new Cells.Cell[rows, columns];
            for (int r = 0; r < Math.Min(rows, old.GetLength(0)); r++)
                for (int c = 0; c < Math.Min(columns, old.GetLength(1)); c++)
                    cells[r, c] = old[r, c];
            Rows = Resize(Rows, rows, () => new RowInfo(this));
            Columns = Resize(Columns, columns, () => new ColumnInfo(this));
            view.RowCount = 0;
            view.ColumnCount = columns;
            view.RowCount = columns == 0 ? 0 : rows;
            for (int r = 0; r < view.RowCount; r++)
                for (int c = 0; c < columns; c++)
                    if (cells[r, c]?.Editor is Cells.Editors.ComboBox combo) view[c, r] = combo.CreateViewCell();
            Arrange();
        }

        static T[] Resize<T>(T[] items, int count, Func<T> create)
        {
            var resized = new T[count];
            for (int i = 0; i < count; i++) resized[i] = i < items.Length ? items[i] : create();
            return resized;
        }

        internal override void Arrange()
        {
            int total = Columns.Sum(column => column.width), shown = view.ClientSize.Width - 2;
            double stretch = AutoStretchColumnsToFitWidth && total > 0 && total < shown ? (double)shown / total : 1;
            for (int c = 0; c < view.ColumnCount; c++)
            {
                view.Columns[c].Width = (int)(Columns[c].width * stretch);
                view.Columns[c].SortMode = DataGridViewColumnSortMode.NotSortable;
                view.Columns[c].Frozen = c < FixedColumns;
            }
            for (int r = 0; r < view.RowCount; r++)
            {
                view.Rows[r].Height = Rows[r].height;
                view.Rows[r].Frozen = r < FixedRows;
            }
            view.Invalidate();
        }
    }
}

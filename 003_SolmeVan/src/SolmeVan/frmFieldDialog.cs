using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TextEdit;

namespace SolmeVan
{
	/// <summary>
	/// A modal dialog of labelled fields, each read from its value when the dialog loads and
	/// written back when it is accepted. Numbers are typed through CTextEdit as in the other
	/// dialogs; a number field that still holds no number keeps the dialog open and is marked.
	/// OK returns OK; with an Apply button the OK button reads Recalculate and Apply returns
	/// Ignore, so the caller keeps the values without a new analysis.
	/// </summary>
	public abstract class frmFieldDialog : Form
	{
		private readonly Panel pnlFields = new Panel { Dock = DockStyle.Fill };
		private readonly List<Control[]> rows = new List<Control[]>();
		private readonly List<Action> loaders = new List<Action>();
		private readonly List<Func<bool>> savers = new List<Func<bool>>();
		private readonly ErrorProvider errNumber = new ErrorProvider();
		protected readonly Button btnOK = new Button { Name = "btnOK", Text = "OK" };
		protected readonly Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
		protected readonly Button btnApply = new Button { Name = "btnApply", Text = "Apply" };
		private readonly FlowLayoutPanel pnlButtons;

		protected frmFieldDialog(string name, string title, bool withApply)
		{
			Name = name;
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = ShowIcon = false;
			StartPosition = FormStartPosition.CenterParent;

			pnlButtons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, Height = 40, Padding = new Padding(6) };
			pnlButtons.Controls.Add(btnCancel);
			if (withApply)
			{
				btnOK.Text = "Recalculate";
				pnlButtons.Controls.Add(btnApply);
				btnApply.Click += (sender, e) => { if (AcceptValues()) DialogResult = DialogResult.Ignore; };
			}
			pnlButtons.Controls.Add(btnOK);
			btnOK.Click += (sender, e) => { if (AcceptValues()) DialogResult = DialogResult.OK; };
			Controls.Add(pnlFields);
			Controls.Add(pnlButtons);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
		}

		/// <summary>
		/// Adds the fields; called on Load, once the caller has handed over what they edit.
		/// </summary>
		protected abstract void AddFields();

		protected override void OnLoad(EventArgs e)
		{
			AddFields();
			LayOutRows();
			foreach (Action load in loaders) load();
			base.OnLoad(e);
		}

		/// <summary>
		/// One row under the other: a label and its field, or a control across the dialog.
		/// </summary>
		private void LayOutRows()
		{
			int labelWidth = 0, width = 320, y = 10;
			foreach (Control[] row in rows)
				if (row.Length == 2) labelWidth = Math.Max(labelWidth, row[0].PreferredSize.Width);
			foreach (Control[] row in rows)
			{
				int x = 10;
				if (row.Length == 2)
				{
					row[0].Location = new Point(x, y + 3);
					x += labelWidth + 8;
				}
				Control field = row[row.Length - 1];
				field.Location = new Point(x, y);
				foreach (Control c in row) pnlFields.Controls.Add(c);
				width = Math.Max(width, x + field.Width + 10);
				y += field.Height + 6;
			}
			ClientSize = new Size(width, y + 4 + pnlButtons.Height);
		}

		/// <summary>
		/// The values are shown and can't be changed; only Cancel closes the dialog.
		/// </summary>
		protected void ReadOnly()
		{
			pnlFields.Enabled = btnOK.Enabled = btnApply.Enabled = false;
		}

		/// <summary>
		/// Writes every field back; false keeps the dialog open.
		/// </summary>
		protected virtual bool AcceptValues()
		{
			bool valid = true;
			foreach (Func<bool> save in savers) valid &= save();
			return valid;
		}

		private void AddRow(string label, Control control)
		{
			control.Name = label;
			rows.Add(control is CheckBox ? new[] { control } : new[] { new Label { Text = label, AutoSize = true }, control });
		}

		/// <summary>
		/// A control across the dialog whose values are written back by save.
		/// </summary>
		protected void AddControl(Control control, Func<bool> save)
		{
			rows.Add(new[] { control });
			savers.Add(save);
		}

		protected void AddHeading(string text)
		{
			rows.Add(new Control[] { new Label { Text = text, AutoSize = true, Font = new Font(Font, FontStyle.Bold), Padding = new Padding(0, 6, 0, 0) } });
		}

		/// <summary>
		/// A number shown as value times factor (the unit conversion of the label) and stored
		/// divided by it.
		/// </summary>
		protected void AddNumber(string label, Func<double> get, Action<double> set, double factor = 1.0, int decimals = 3, bool positive = true)
		{
			var txt = new TextBox { Width = 100 };
			txt.Enter += (sender, e) => CTextEdit.ControlEnter(txt);
			txt.Leave += (sender, e) => CTextEdit.ControlLeave(txt, FieldTypes.Real, decimals);
			txt.KeyPress += (sender, e) =>
			{
				if (positive) CTextEdit.EditPositiveReal(e, txt.Text, txt.SelectedText);
				else CTextEdit.EditReal(e, txt.Text, txt.SelectedText);
			};
			AddRow(label, txt);
			loaders.Add(() => txt.Text = (get() * factor).ToString("f" + decimals));
			savers.Add(() =>
			{
				double value;
				if (!double.TryParse(txt.Text, out value) || (positive && value < 0))
				{
					errNumber.SetError(txt, label + " must be a" + (positive ? " positive" : "") + " number.");
					return false;
				}
				errNumber.SetError(txt, "");
				set(value / factor);
				return true;
			});
		}

		protected void AddText(string label, Func<string> get, Action<string> set, bool password = false)
		{
			var txt = new TextBox { Width = 240, UseSystemPasswordChar = password };
			AddRow(label, txt);
			loaders.Add(() => txt.Text = get());
			savers.Add(() => { set(txt.Text); return true; });
		}

		protected void AddCheck(string label, Func<bool> get, Action<bool> set)
		{
			var chk = new CheckBox { Text = label, AutoSize = true };
			AddRow(label, chk);
			loaders.Add(() => chk.Checked = get());
			savers.Add(() => { set(chk.Checked); return true; });
		}

		/// <summary>
		/// A choice among the given values, shown by their names.
		/// </summary>
		protected void AddChoice<T>(string label, IEnumerable<T> values, Func<T> get, Action<T> set)
		{
			var cmb = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 240 };
			foreach (T value in values) cmb.Items.Add(value);
			AddRow(label, cmb);
			loaders.Add(() => cmb.SelectedItem = get());
			savers.Add(() => { if (cmb.SelectedItem != null) set((T)cmb.SelectedItem); return true; });
		}

		protected void AddChoice<T>(string label, Func<T> get, Action<T> set) where T : struct
		{
			AddChoice(label, (T[])Enum.GetValues(typeof(T)), get, set);
		}
	}
}

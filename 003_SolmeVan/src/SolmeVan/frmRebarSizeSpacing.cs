using System.Linq;
using System.Windows.Forms;

namespace SolmeVan
{
	/// <summary>
	/// The bar (or wire) sizes and spacings that the design picks from, with the steel area of each,
	/// from the project's reinforcement library. When editable, the entries left unchecked are
	/// taken out of the library on OK; otherwise the list is only shown.
	/// </summary>
	public class frmRebarSizeSpacing : frmFieldDialog
	{
		private readonly CulvertProject m_oCulvertData;
		private readonly bool m_bEditable;

		public frmRebarSizeSpacing(ref CulvertProject culvertData, bool editable)
			: base("frmRebarSizeSpacing", "Reinforcement Size and Spacing", false)
		{
			m_oCulvertData = culvertData;
			m_bEditable = editable;
		}

		protected override void AddFields()
		{
			ReinforcementLibrary library = m_oCulvertData.Reinforcement;
			var grdSizes = new DataGridView { Name = "grdSizes", Width = 360, Height = 360, RowHeadersVisible = false, AllowUserToAddRows = false };
			grdSizes.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Use", HeaderText = "Use" });
			grdSizes.Columns.Add("Size", library.ReinforcementType == "MESH" ? "Wire size" : "Bar size");
			grdSizes.Columns.Add("Spacing", "Spacing, in");
			grdSizes.Columns.Add("Layers", "Layers");
			grdSizes.Columns.Add("Area", "Steel area, in²/ft");
			// a spacing over 100 is that spacing less 100 in two layers
			for (int i = 0; i < library.DefaultBarSizeList.Count; i++)
			{
				double spacing = library.DefaultBarSpacingList[i];
				grdSizes.Rows.Add(true, library.DefaultBarSizeList[i], spacing > 100 ? spacing - 100 : spacing, spacing > 100 ? 2 : 1, library.DefaultSteelAreaList[i].ToString("0.000"));
			}
			for (int c = 1; c < grdSizes.Columns.Count; c++) grdSizes.Columns[c].ReadOnly = true;

			AddControl(grdSizes, () =>
			{
				var kept = grdSizes.Rows.Cast<DataGridViewRow>().Where(row => (bool)row.Cells[0].Value).Select(row => row.Index).ToList();
				library.DefaultBarSizeList = kept.Select(i => library.DefaultBarSizeList[i]).ToList();
				library.DefaultBarSpacingList = kept.Select(i => library.DefaultBarSpacingList[i]).ToList();
				library.DefaultSteelAreaList = kept.Select(i => library.DefaultSteelAreaList[i]).ToList();
				return true;
			});
			if (!m_bEditable) ReadOnly();
		}
	}
}

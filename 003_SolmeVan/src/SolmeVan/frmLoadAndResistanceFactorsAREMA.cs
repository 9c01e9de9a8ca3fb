/*
 * Edits the AREMA resistance factors and the load combination table. The grid shows copies of the
 * groups passed to SetLoadCombinations, so grid edits reach the project only when the dialog is
 * accepted and the grid's saver replaces cp.AREMALoadCombinations.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SolmeVan.LoadCombinations;

namespace SolmeVan
{
	/// <summary>
	/// The AREMA resistance factors and the load combination groups with their factors; the
	/// groups edited are those handed over by SetLoadCombinations, written into the project when
	/// the dialog is accepted.
	/// </summary>
	public class frmLoadAndResistanceFactorsAREMA : frmFieldDialog
	{
		private readonly BindingList<AremaLoadCombo> loadCombinations = new BindingList<AremaLoadCombo>();

		public frmLoadAndResistanceFactorsAREMA() : base("frmLoadAndResistanceFactorsAREMA", "Load and Resistance Factors", true) { }

		public CulvertProject CulvertDataObject { get; set; }

		public void SetLoadCombinations(List<AremaLoadCombo> combinations)
		{
			// Clearing first makes a second call replace the rows instead of appending them. Each
			// group is rebuilt through the constructor, so the grid edits new objects, not the
			// caller's.
			loadCombinations.Clear();
			foreach (AremaLoadCombo c in combinations)
				loadCombinations.Add(new AremaLoadCombo(c.Group, c.Enabled, c.Dead, c.Live, c.Earthquake, c.EarthPressure));
		}

		protected override void AddFields()
		{
			CulvertProject cp = CulvertDataObject;
			AddHeading("Resistance factors (phi)");
			// Flexure and shear phi are the same project properties that the LRFD dialog edits.
			AddNumber("Flexure:", () => cp.ResistanceFactorMoment, v => cp.ResistanceFactorMoment = (float)v);
			AddNumber("Shear:", () => cp.ResistanceFactorShear, v => cp.ResistanceFactorShear = (float)v);
			AddNumber("P-M diagram, slabs:", () => cp.PMDiagramSlabs, v => cp.PMDiagramSlabs = (float)v);
			AddNumber("P-M diagram, exterior walls:", () => cp.PMDiagramExteriorWalls, v => cp.PMDiagramExteriorWalls = (float)v);
			AddNumber("P-M diagram, interior walls:", () => cp.PMDiagramInteriorWalls, v => cp.PMDiagramInteriorWalls = (float)v);
			AddNumber("Water load factor:", () => cp.AREMAWaterLC, v => cp.AREMAWaterLC = v);

			AddHeading("Load combinations");
			var grdCombinations = new DataGridView { Name = "grdCombinations", DataSource = loadCombinations, Width = 560, Height = 300,
				AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
			// Group becomes read-only once binding has created the columns. Adding and deleting
			// rows are off, so the list keeps exactly the groups it was given.
			grdCombinations.DataBindingComplete += (sender, e) => grdCombinations.Columns["Group"].ReadOnly = true;
			AddControl(grdCombinations, () =>
			{
				cp.AREMALoadCombinations = loadCombinations.ToList();
				return true;
			});
		}
	}
}

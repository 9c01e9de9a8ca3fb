namespace SolmeVan
{
	/// <summary>
	/// The settings the whole project runs under: specification, units, design or analysis,
	/// culvert type and design method.
	/// </summary>
	public class frmProjectSettings : frmFieldDialog
	{
		public frmProjectSettings() : base("frmProjectSettings", "Project Settings", false) { }

		public CulvertProject CulvertDataObject { get; set; }

		protected override void AddFields()
		{
			CulvertProject cp = CulvertDataObject;
			AddChoice("Specification:", () => cp.Specification, v => cp.Specification = v);
			AddChoice("Units:", () => cp.Units, v => cp.Units = v);
			AddChoice("Program operation:", () => cp.ProgramOperation, v => cp.ProgramOperation = v);
			AddChoice("Culvert type:", () => cp.CulvertType, v => cp.CulvertType = v);
			AddChoice("Design method:", () => cp.DesignMethod, v => cp.DesignMethod = v);
		}
	}
}

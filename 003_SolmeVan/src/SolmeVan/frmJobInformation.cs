namespace SolmeVan
{
	/// <summary>
	/// The job information that heads the reports: project, job number, client, designer, task.
	/// </summary>
	public class frmJobInformation : frmFieldDialog
	{
		public frmJobInformation() : base("frmJobInformation", "Job Information", false) { }

		public CulvertProject CulvertDataObject { get; set; }

		protected override void AddFields()
		{
			CulvertProject cp = CulvertDataObject;
			AddText("Project name:", () => cp.ProjectName, v => cp.ProjectName = v);
			AddText("Job number:", () => cp.JobNo, v => cp.JobNo = v);
			AddText("Client:", () => cp.Client, v => cp.Client = v);
			AddText("Designer:", () => cp.Designer, v => cp.Designer = v);
			AddText("Task:", () => cp.Task, v => cp.Task = v);
		}
	}
}

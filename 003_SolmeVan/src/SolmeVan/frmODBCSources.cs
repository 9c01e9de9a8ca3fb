namespace SolmeVan
{
	/// <summary>
	/// The login to the bridge-rating system's database: user name, password and data source.
	/// </summary>
	public class frmODBCSources : frmFieldDialog
	{
		public frmODBCSources() : base("frmODBCSources", "Bridge Rating Database Login", false) { }

		public string UserName { get; set; } = "";
		public string Password { get; set; } = "";
		public string ODBCSource { get; set; } = "";

		protected override void AddFields()
		{
			AddText("User name:", () => UserName, v => UserName = v);
			AddText("Password:", () => Password, v => Password = v, true);
			AddText("Data source:", () => ODBCSource, v => ODBCSource = v);
		}
	}
}

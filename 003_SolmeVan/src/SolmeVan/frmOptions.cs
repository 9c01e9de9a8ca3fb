using System;
using System.IO;

namespace SolmeVan
{
	/// <summary>
	/// The program's options in the [Options] section of private.ini: default units and the
	/// folders of the vehicle, live load and reinforcement libraries.
	/// </summary>
	public class frmOptions : frmFieldDialog
	{
		public frmOptions() : base("frmOptions", "Options", false) { }

		protected override void AddFields()
		{
			string iniPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Renledex Software\\Renledex Culvert\\";
			if (!Directory.Exists(iniPath)) Directory.CreateDirectory(iniPath);
			var ini = new Ini.IniFile(iniPath + "private.ini");

			AddChoice("Default units:", new[] { "US Customary", "Metric" },
				() => ini.ReadValue("Options", "Default Units") == "Metric" ? "Metric" : "US Customary", v => ini.WriteValue("Options", "Default Units", v));
			foreach (string key in new[] { "Vehicle Library File Location", "Live Load Library File Location", "Reinforcement Library File Location", "Default Reinforcement Library File Location" })
				AddText(key + ":", () => ini.ReadValue("Options", key), v => ini.WriteValue("Options", key, v));
		}
	}
}

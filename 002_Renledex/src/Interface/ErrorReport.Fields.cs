/*
 * Fields of one error report, saved and sent by the report view model. The constructor takes name
 * and version from the calling assembly, replaces the email default and sets customerName to the
 * current user name.
 */
using System;
using System.Reflection;

namespace Renledex.Interface
{
	public partial class ErrorReport
	{
		#region Public Fields
		public string customerEmail = "xxxxx@xxxxxx.xxx";
		public string customerName = "General Customer";
		public string description = "No description provided.";
		public bool emailReponseExpected = false;
        public string errorMessage = "";
		public string programName = "";
		public string programVersion = "";
		#endregion

		#region Constructor
		//-------------------------------------------------------
		public ErrorReport()
		{
			Assembly assembly = Assembly.GetCallingAssembly();
			programName = assembly.GetName().Name;
			programVersion = assembly.GetName().Version.ToString();
			customerEmail = "nore@comunicate";
			customerName = Environment.UserName;
		}
		#endregion
	}
}

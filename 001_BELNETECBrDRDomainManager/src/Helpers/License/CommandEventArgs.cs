using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;

namespace BELNETEC.BrDR.Domain.Manager.Helpers.License
{
	/// <summary>
	/// Delegate CommandEventHandler
	/// </summary>
    public delegate void CommandEventHandler(object sender, CommandEventArgs args);
}

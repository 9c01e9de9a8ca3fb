using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;


namespace BELNETEC.BrDR.Domain.Manager.Helpers.License
{
	/// <summary>
	/// Delegate CancelCommandEventHandler
	/// </summary>
    public delegate void CancelCommandEventHandler(object sender, CancelCommandEventArgs args);
}

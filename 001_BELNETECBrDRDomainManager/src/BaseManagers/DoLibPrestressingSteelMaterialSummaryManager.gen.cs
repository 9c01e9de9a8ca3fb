/*
 * Declares the abstract base for the summary view of prestressing steel materials. Subclasses
 * supply single and full retrieval, both of summaries and of the AbwLibMatlStlPsPayload records
 * behind them. The one concrete helper turns such a payload into a summary object, giving
 * subclasses a shared way to map retrieved payloads.
 */
using System;
using System.Collections.Generic;

using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Report;

using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.Report;

using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;


namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{

public abstract class DoLibPrestressingSteelMaterialSummaryManager : DoManagerBase
{
	#region Retrieve(Int iStlPsId) Method

	public abstract DoLibPrestressingSteelMaterialSummary Retrieve(Int32 iStlPsId);

	#endregion

	#region RetrieveAll() Method

	public abstract IReadOnlyList<DoLibPrestressingSteelMaterialSummary> RetrieveAll();

	#endregion

	#region RetrievePayload(Int iStlPsId) Method

	/// <summary>
	/// This returns the raw payload type that CreateDomainSummaryFromPayload accepts: one payload
	/// for an id, or a list for all of them.
	/// </summary>
	public abstract AbwLibMatlStlPsPayload RetrievePayload(Int32 iStlPsId);

	#endregion

	#region RetrieveAllPayloads() Method

	public abstract IReadOnlyList<AbwLibMatlStlPsPayload> RetrieveAllPayloads();

	#endregion

	#region CreateDomainSummaryFromPayload(PayloadBase payloadBase) Method

	/// <summary>
	/// The cast throws InvalidCastException for any other payload type. A failed Create logs an
	/// error and returns null.
	/// </summary>
	protected DoLibPrestressingSteelMaterialSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
	{
		DoLibPrestressingSteelMaterialSummary doLibPrestressingSteelMaterialSummary = new DoLibPrestressingSteelMaterialSummary();

		AbwLibMatlStlPsPayload abwLibMatlStlPsPayload = (AbwLibMatlStlPsPayload)payloadBase;

		// The summary is built in a single Create call through IDoDataControlSummaryObject. Unlike
		// the full material manager's path, there is no payload cache, reference service, payload
		// map or hook.
		if (!((IDoDataControlSummaryObject)doLibPrestressingSteelMaterialSummary).Create(abwLibMatlStlPsPayload))
		{
			SysError.Add("Failed to create  DoLibPrestressingSteelMaterialSummary class in DoLibPrestressingSteelMaterialSummaryManager!");
			return null;
		}

		return doLibPrestressingSteelMaterialSummary;
	}

	#endregion
}

}

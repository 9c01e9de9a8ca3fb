/*
 * Declares the abstract base for rebar summaries. Subclasses supply retrieval of a summary or
 * payload by rebar id and of all summaries or payloads. The single concrete helper converts one
 * AbwLibRebarPayload into a DoLibRebarSummary through the summary's control interface.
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

public abstract class DoLibRebarSummaryManager : DoManagerBase
{
	#region Retrieve(Int iRebarId) Method

	public abstract DoLibRebarSummary Retrieve(Int32 iRebarId);

	#endregion

	#region RetrieveAll() Method

	public abstract IReadOnlyList<DoLibRebarSummary> RetrieveAll();

	#endregion

	#region RetrievePayload(Int iRebarId) Method

	/// <summary>
	/// The payload type returned here matches the cast in CreateDomainSummaryFromPayload, so
	/// results from this method and from RetrieveAllPayloads can be fed into it.
	/// </summary>
	public abstract AbwLibRebarPayload RetrievePayload(Int32 iRebarId);

	#endregion

	#region RetrieveAllPayloads() Method

	public abstract IReadOnlyList<AbwLibRebarPayload> RetrieveAllPayloads();

	#endregion

	#region CreateDomainSummaryFromPayload(PayloadBase payloadBase) Method

	/// <summary>
	/// The cast throws for any other payload type. A failed Create logs to SysError and returns null.
	/// </summary>
	protected DoLibRebarSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
	{
		DoLibRebarSummary doLibRebarSummary = new DoLibRebarSummary();

		AbwLibRebarPayload abwLibRebarPayload = (AbwLibRebarPayload)payloadBase;

		// A single Create call on IDoDataControlSummaryObject fills the summary from the payload.
		// No cache, map, reference service or hook step is involved.
		if (!((IDoDataControlSummaryObject)doLibRebarSummary).Create(abwLibRebarPayload))
		{
			SysError.Add("Failed to create  DoLibRebarSummary class in DoLibRebarSummaryManager!");
			return null;
		}

		return doLibRebarSummary;
	}

	#endregion
}

}

/*
 * Declares the abstract base for soil material summaries. Subclasses supply retrieval of one or
 * all summaries and of the AbwLibMatlSoilPayload records behind them. The implemented helper maps
 * a single payload to a DoLibSoilMaterialSummary, giving subclasses one conversion step shared by
 * single and list retrieval.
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

public abstract class DoLibSoilMaterialSummaryManager : DoManagerBase
{
	#region Retrieve(Int iSoilId) Method

	public abstract DoLibSoilMaterialSummary Retrieve(Int32 iSoilId);

	#endregion

	#region RetrieveAll() Method

	public abstract IReadOnlyList<DoLibSoilMaterialSummary> RetrieveAll();

	#endregion

	#region RetrievePayload(Int iSoilId) Method

	/// <summary>
	/// Returns the payload type expected by CreateDomainSummaryFromPayload's cast, one for an id
	/// or, through RetrieveAllPayloads, all of them.
	/// </summary>
	public abstract AbwLibMatlSoilPayload RetrievePayload(Int32 iSoilId);

	#endregion

	#region RetrieveAllPayloads() Method

	public abstract IReadOnlyList<AbwLibMatlSoilPayload> RetrieveAllPayloads();

	#endregion

	#region CreateDomainSummaryFromPayload(PayloadBase payloadBase) Method

	/// <summary>
	/// The cast throws on a wrong payload type. A failed Create logs the error and returns null.
	/// </summary>
	protected DoLibSoilMaterialSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
	{
		DoLibSoilMaterialSummary doLibSoilMaterialSummary = new DoLibSoilMaterialSummary();

		AbwLibMatlSoilPayload abwLibMatlSoilPayload = (AbwLibMatlSoilPayload)payloadBase;

		// The summary is filled by one Create call on its IDoDataControlSummaryObject interface,
		// with no cache, payload map or hooks involved.
		if (!((IDoDataControlSummaryObject)doLibSoilMaterialSummary).Create(abwLibMatlSoilPayload))
		{
			SysError.Add("Failed to create  DoLibSoilMaterialSummary class in DoLibSoilMaterialSummaryManager!");
			return null;
		}

		return doLibSoilMaterialSummary;
	}

	#endregion
}

}

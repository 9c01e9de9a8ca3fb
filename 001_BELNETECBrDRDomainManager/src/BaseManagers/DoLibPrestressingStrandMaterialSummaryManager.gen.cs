/*
 * Declares the abstract base for the summary view of prestressing strand materials. Subclasses
 * supply retrieval of one or all summaries and of the AbwLibMatlPsStrandPayload records they are
 * built from. The only implemented helper converts one such payload into a
 * DoLibPrestressingStrandMaterialSummary, so the payload retrieval and the summary construction
 * can be combined by subclasses.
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

public abstract class DoLibPrestressingStrandMaterialSummaryManager : DoManagerBase
{
	#region Retrieve(Int iMatlPsStrandId) Method

	public abstract DoLibPrestressingStrandMaterialSummary Retrieve(Int32 iMatlPsStrandId);

	#endregion

	#region RetrieveAll() Method

	public abstract IReadOnlyList<DoLibPrestressingStrandMaterialSummary> RetrieveAll();

	#endregion

	#region RetrievePayload(Int iMatlPsStrandId) Method

	/// <summary>
	/// Returns the raw payload for an id in the same type that CreateDomainSummaryFromPayload casts
	/// to, so the result can be passed straight into that helper.
	/// </summary>
	public abstract AbwLibMatlPsStrandPayload RetrievePayload(Int32 iMatlPsStrandId);

	#endregion

	#region RetrieveAllPayloads() Method

	public abstract IReadOnlyList<AbwLibMatlPsStrandPayload> RetrieveAllPayloads();

	#endregion

	#region CreateDomainSummaryFromPayload(PayloadBase payloadBase) Method

	/// <summary>
	/// A payload that is not an AbwLibMatlPsStrandPayload throws on the cast. If Create fails, an
	/// error is logged and null is returned.
	/// </summary>
	protected DoLibPrestressingStrandMaterialSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
	{
		DoLibPrestressingStrandMaterialSummary doLibPrestressingStrandMaterialSummary = new DoLibPrestressingStrandMaterialSummary();

		AbwLibMatlPsStrandPayload abwLibMatlPsStrandPayload = (AbwLibMatlPsStrandPayload)payloadBase;

		// Creation happens in one call on the summary's IDoDataControlSummaryObject interface. No
		// payload cache, payload map or reference service is involved, in contrast with the strand
		// material manager's Create.
		if (!((IDoDataControlSummaryObject)doLibPrestressingStrandMaterialSummary).Create(abwLibMatlPsStrandPayload))
		{
			SysError.Add("Failed to create  DoLibPrestressingStrandMaterialSummary class in DoLibPrestressingStrandMaterialSummaryManager!");
			return null;
		}

		return doLibPrestressingStrandMaterialSummary;
	}

	#endregion
}

}

/*
 * Turns a single LRFD factor payload into a lightweight summary domain object. A derived manager
 * supplies the lookups, which return either summaries or raw AbwEventLrfdFactorPayload records by
 * id or as a full list. Summaries are built directly from a payload through
 * IDoDataControlSummaryObject, with no payload cache, external references or relationships.
 */
using FMWareBase;
using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.ProjectInfo;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.BridgeResults;
using BELNETEC.BrDR.Repository.RepoEnums;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Domain.Manager;
using BELNETEC.BrDR.Domain.BridgeResults;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	public abstract class DoAnalysisEventLrfdFactorSummaryManager : DoManagerBase
	{
		#region Fields
		#endregion //Fields
	
		#region Abstract Methods
		public abstract DoAnalysisEventLrfdFactorSummary Retrieve(Int32 iEventLrfdFactorId);
		public abstract IReadOnlyList<DoAnalysisEventLrfdFactorSummary> RetrieveAll();
		public abstract AbwEventLrfdFactorPayload RetrievePayload(Int32 iEventLrfdFactorId);
		public abstract IReadOnlyList<AbwEventLrfdFactorPayload> RetrieveAllPayloads();
		#endregion //Abstract Methods

		/// <summary>
		/// The argument is cast to AbwEventLrfdFactorPayload, so a payload of another type throws
		/// InvalidCastException. If the summary's Create returns false, a SysError message is added
		/// and null is returned.
		/// </summary>
		protected DoAnalysisEventLrfdFactorSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
		{
			DoAnalysisEventLrfdFactorSummary doAnalysisEventLrfdFactorSummary = new DoAnalysisEventLrfdFactorSummary();
			AbwEventLrfdFactorPayload eventLrfdFactorPayload = (AbwEventLrfdFactorPayload)payloadBase;
			if (!((IDoDataControlSummaryObject)doAnalysisEventLrfdFactorSummary).Create(eventLrfdFactorPayload)) {
				SysError.Add("Failed to create  DoAnalysisEventLrfdFactorSummary class in DoAnalysisEventLrfdFactorSummaryManager!");
				return null;
			}
			return doAnalysisEventLrfdFactorSummary;
		}
		#region CustomCode

		#endregion //CustomCode
	}
}

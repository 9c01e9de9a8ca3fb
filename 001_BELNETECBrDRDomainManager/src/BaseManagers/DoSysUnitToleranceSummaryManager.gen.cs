/*
 * Declares the abstract manager for unit tolerance summaries. Subclasses look up summaries and
 * their raw AbwUnitTolerancePayload records, by tolerance id or for every tolerance. The shared
 * helper converts one payload into one DoSysUnitToleranceSummary through the summary data-control
 * interface. It uses no cache or relationship map, so it is lighter than the full-object managers.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using System.IO;
using System.Xml.Schema;

using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Sys;
// Payload cases for owner = ChildObject.
using BELNETEC.BrDR.Payload.Cache;

using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Domain.BridgeBuilder;
using BELNETEC.BrDR.Domain.BridgeResults;
using BELNETEC.BrDR.Domain.FilterExpressions;
using BELNETEC.BrDR.Domain.Messages;
using BELNETEC.BrDR.Domain.ImportExport;
using BELNETEC.BrDR.Domain.BridgeRating;


using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.EqFp4;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Xml;
using BELNETEC.BrDR.Sys.VersionConvert;


namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// Class DoSysUnitToleranceSummaryManager
    /// </summary>
    public abstract class DoSysUnitToleranceSummaryManager : DoManagerBase
    {
		/// <summary>
		/// Retrieve
		/// </summary>
		public abstract DoSysUnitToleranceSummary Retrieve(int iUnitToleranceId);

        /// <summary>
        /// RetrieveAll
        /// </summary>
        public abstract IReadOnlyList<DoSysUnitToleranceSummary> RetrieveAll();
        
        /// <summary>
        /// Retrieve AbwUnitTolerancePayload 
        /// </summary>
        public abstract AbwUnitTolerancePayload RetrievePayload(int iUnitToleranceId);
        
        /// <summary>
        /// Retrieve AbwUnitTolerancePayload for all 
        /// </summary>
        public abstract IReadOnlyList<AbwUnitTolerancePayload> RetrieveAllPayloads();

		/// <summary>
		/// Create Domain Summary object from a payload.
		/// </summary>
		/// <returns>DoSysUnitToleranceSummary</returns>
		protected DoSysUnitToleranceSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
			{
			DoSysUnitToleranceSummary doSysUnitToleranceSummary = new DoSysUnitToleranceSummary();
			// The payload must be an AbwUnitTolerancePayload; a different PayloadBase subtype
			// makes the cast throw.
			AbwUnitTolerancePayload abwUnitTolerancePayload = (AbwUnitTolerancePayload)payloadBase;

			// Create returns false when the summary cannot be filled from this payload.
			if (!((IDoDataControlSummaryObject)doSysUnitToleranceSummary).Create(abwUnitTolerancePayload))
				{
				SysError.Add("Failed to create  DoSysUnitToleranceSummary class in DoSysUnitToleranceSummaryManager!",
					"CreateDomainSummaryFromPayload",
					@"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysUnitToleranceSummaryManager.gen.cs",
					78);
				// After the failure is logged, null is returned, so callers have to guard against
				// a missing summary.
				return null;
				// *** We must be missing a payload item in cache. ***
				}

			return doSysUnitToleranceSummary;
			}
	}
}

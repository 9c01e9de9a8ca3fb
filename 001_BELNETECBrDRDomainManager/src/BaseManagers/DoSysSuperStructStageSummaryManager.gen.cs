/*
 * Declares the abstract manager for superstructure stage summaries. Subclasses supply retrieval of
 * summary objects and of their raw payloads, by stage id or for every stage. This class supplies
 * the shared step that turns one payload into one summary object. A summary is built from a single
 * payload rather than from a payload cache, so no external reference service or relationship map
 * is set up here. Construction runs DoManagerBase's PreInit hook first.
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
    /// Class DoSysSuperStructStageSummaryManager
    /// </summary>
    public abstract class DoSysSuperStructStageSummaryManager : DoManagerBase
    {
		/// <summary>
		/// Retrieve
		/// </summary>
		public abstract DoSysSuperStructStageSummary Retrieve(int iStageId);

        /// <summary>
        /// RetrieveAll
        /// </summary>
        public abstract IReadOnlyList<DoSysSuperStructStageSummary> RetrieveAll();
        
        /// <summary>
        /// Retrieve AbwSysSuperStructStagePayload 
        /// </summary>
        public abstract AbwSysSuperStructStagePayload RetrievePayload(int iStageId);
        
        /// <summary>
        /// Retrieve AbwSysSuperStructStagePayload for all 
        /// </summary>
        public abstract IReadOnlyList<AbwSysSuperStructStagePayload> RetrieveAllPayloads();

		/// <summary>
		/// Create Domain Summary object from a payload.
		/// </summary>
		/// <returns>DoSysSuperStructStageSummary</returns>
		protected DoSysSuperStructStageSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
			{
			// Each call makes a fresh summary; nothing is cached or shared between calls.
			DoSysSuperStructStageSummary doSysSuperStructStageSummary = new DoSysSuperStructStageSummary();
			// The cast throws InvalidCastException if the caller passes any other payload type, so
			// only AbwSysSuperStructStagePayload instances get past this point.
			AbwSysSuperStructStagePayload abwSysSuperStructStagePayload = (AbwSysSuperStructStagePayload)payloadBase;

			// Create fills the summary from the payload through IDoDataControlSummaryObject; a
			// false result means the summary could not be filled.
			if (!((IDoDataControlSummaryObject)doSysSuperStructStageSummary).Create(abwSysSuperStructStagePayload))
				{
				SysError.Add("Failed to create  DoSysSuperStructStageSummary class in DoSysSuperStructStageSummaryManager!",
					"CreateDomainSummaryFromPayload",
					@"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysSuperStructStageSummaryManager.gen.cs",
					78);
				// On failure the error is logged and callers receive null, so every caller must
				// check the result.
				return null;
				// *** We must be missing a payload item in cache. ***
				}

			return doSysSuperStructStageSummary;
			}
	}
}

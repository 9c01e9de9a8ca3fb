/*
 * Declares the abstract manager for unit category summaries. Subclasses fetch summaries and the
 * underlying AbwSysUnitCategoryPayload records, either one by category id or all at once. The one
 * concrete helper maps a single payload onto a new DoSysUnitCategorySummary. It works straight
 * from that payload, without a payload cache, an external reference service or relationship
 * building.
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
    /// Class DoSysUnitCategorySummaryManager
    /// </summary>
    public abstract class DoSysUnitCategorySummaryManager : DoManagerBase
    {
		/// <summary>
		/// Retrieve
		/// </summary>
		public abstract DoSysUnitCategorySummary Retrieve(int iCategoryId);

        /// <summary>
        /// RetrieveAll
        /// </summary>
        public abstract IReadOnlyList<DoSysUnitCategorySummary> RetrieveAll();
        
        /// <summary>
        /// Retrieve AbwSysUnitCategoryPayload 
        /// </summary>
        public abstract AbwSysUnitCategoryPayload RetrievePayload(int iCategoryId);
        
        /// <summary>
        /// Retrieve AbwSysUnitCategoryPayload for all 
        /// </summary>
        public abstract IReadOnlyList<AbwSysUnitCategoryPayload> RetrieveAllPayloads();

		/// <summary>
		/// Create Domain Summary object from a payload.
		/// </summary>
		/// <returns>DoSysUnitCategorySummary</returns>
		protected DoSysUnitCategorySummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
			{
			DoSysUnitCategorySummary doSysUnitCategorySummary = new DoSysUnitCategorySummary();
			// Only AbwSysUnitCategoryPayload is accepted; any other PayloadBase subtype makes the
			// cast throw.
			AbwSysUnitCategoryPayload abwSysUnitCategoryPayload = (AbwSysUnitCategoryPayload)payloadBase;

			// The interface call fills the new summary from the payload and returns false if it
			// cannot.
			if (!((IDoDataControlSummaryObject)doSysUnitCategorySummary).Create(abwSysUnitCategoryPayload))
				{
				SysError.Add("Failed to create  DoSysUnitCategorySummary class in DoSysUnitCategorySummaryManager!",
					"CreateDomainSummaryFromPayload",
					@"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysUnitCategorySummaryManager.gen.cs",
					78);
				// The failure has already been logged by this point, and null is the only signal
				// the caller gets.
				return null;
				// *** We must be missing a payload item in cache. ***
				}

			return doSysUnitCategorySummary;
			}
	}
}

/*
 * Declares the abstract manager for type category summaries. Subclasses implement lookup of
 * summaries and of their raw AbwSysTypeCategoryPayload records, by category id or for every
 * category. This class holds the common conversion from a single payload to a lightweight
 * DoSysTypeCategorySummary, with no cache, reference service or relationship wiring involved.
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
    /// Class DoSysTypeCategorySummaryManager
    /// </summary>
    public abstract class DoSysTypeCategorySummaryManager : DoManagerBase
    {
		/// <summary>
		/// Retrieve
		/// </summary>
		public abstract DoSysTypeCategorySummary Retrieve(int iCategoryId);

        /// <summary>
        /// RetrieveAll
        /// </summary>
        public abstract IReadOnlyList<DoSysTypeCategorySummary> RetrieveAll();
        
        /// <summary>
        /// Retrieve AbwSysTypeCategoryPayload 
        /// </summary>
        public abstract AbwSysTypeCategoryPayload RetrievePayload(int iCategoryId);
        
        /// <summary>
        /// Retrieve AbwSysTypeCategoryPayload for all 
        /// </summary>
        public abstract IReadOnlyList<AbwSysTypeCategoryPayload> RetrieveAllPayloads();

		/// <summary>
		/// Create Domain Summary object from a payload.
		/// </summary>
		/// <returns>DoSysTypeCategorySummary</returns>
		protected DoSysTypeCategorySummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
			{
			DoSysTypeCategorySummary doSysTypeCategorySummary = new DoSysTypeCategorySummary();
			// Passing a payload of any other type makes this cast throw InvalidCastException, so
			// callers must hand in the category payload itself.
			AbwSysTypeCategoryPayload abwSysTypeCategoryPayload = (AbwSysTypeCategoryPayload)payloadBase;

			// The summary is populated through IDoDataControlSummaryObject.Create, which signals
			// failure by returning false.
			if (!((IDoDataControlSummaryObject)doSysTypeCategorySummary).Create(abwSysTypeCategoryPayload))
				{
				SysError.Add("Failed to create  DoSysTypeCategorySummary class in DoSysTypeCategorySummaryManager!",
					"CreateDomainSummaryFromPayload",
					@"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysTypeCategorySummaryManager.gen.cs",
					78);
				// A failed population is logged and reported as null, so callers must test for
				// null before using the summary.
				return null;
				// *** We must be missing a payload item in cache. ***
				}

			return doSysTypeCategorySummary;
			}
	}
}

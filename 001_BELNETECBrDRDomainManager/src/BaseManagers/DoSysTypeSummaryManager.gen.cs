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
    /// Class DoSysTypeSummaryManager
    /// </summary>
    public abstract class DoSysTypeSummaryManager : DoManagerBase
    {
		/// <summary>
		/// Retrieve
		/// </summary>
		public abstract DoSysTypeSummary Retrieve(int iSysType);

        /// <summary>
        /// RetrieveAll
        /// </summary>
        public abstract IReadOnlyList<DoSysTypeSummary> RetrieveAll();
        
        /// <summary>
        /// Retrieve AbwSysTypePayload 
        /// </summary>
        public abstract AbwSysTypePayload RetrievePayload(int iSysType);
        
        /// <summary>
        /// Retrieve AbwSysTypePayload for all 
        /// </summary>
        public abstract IReadOnlyList<AbwSysTypePayload> RetrieveAllPayloads();

		/// <summary>
		/// Create Domain Summary object from a payload.
		/// </summary>
		/// <returns>DoSysTypeSummary</returns>
		protected DoSysTypeSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
			{
			// The payload must be an AbwSysTypePayload or the cast throws.
			DoSysTypeSummary doSysTypeSummary = new DoSysTypeSummary();
			AbwSysTypePayload abwSysTypePayload = (AbwSysTypePayload)payloadBase;

			if (!((IDoDataControlSummaryObject)doSysTypeSummary).Create(abwSysTypePayload))
				{
				SysError.Add("Failed to create  DoSysTypeSummary class in DoSysTypeSummaryManager!",
					"CreateDomainSummaryFromPayload",
					@"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysTypeSummaryManager.gen.cs",
					78);
				return null;
				// *** We must be missing a payload item in cache. ***
				}

			return doSysTypeSummary;
			}
	}
}

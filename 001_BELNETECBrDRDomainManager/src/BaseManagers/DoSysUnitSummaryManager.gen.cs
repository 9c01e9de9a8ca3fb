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
    /// Class DoSysUnitSummaryManager
    /// </summary>
    public abstract class DoSysUnitSummaryManager : DoManagerBase
    {
		/// <summary>
		/// Retrieve
		/// </summary>
		public abstract DoSysUnitSummary Retrieve(int iUnitId);

        /// <summary>
        /// RetrieveAll
        /// </summary>
        public abstract IReadOnlyList<DoSysUnitSummary> RetrieveAll();
        
        /// <summary>
        /// Retrieve AbwSysUnitPayload 
        /// </summary>
        public abstract AbwSysUnitPayload RetrievePayload(int iUnitId);
        
        /// <summary>
        /// Retrieve AbwSysUnitPayload for all 
        /// </summary>
        public abstract IReadOnlyList<AbwSysUnitPayload> RetrieveAllPayloads();

		/// <summary>
		/// Create Domain Summary object from a payload.
		/// </summary>
		/// <returns>DoSysUnitSummary</returns>
		protected DoSysUnitSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
			{
			// The payload must be an AbwSysUnitPayload or the cast throws.
			DoSysUnitSummary doSysUnitSummary = new DoSysUnitSummary();
			AbwSysUnitPayload abwSysUnitPayload = (AbwSysUnitPayload)payloadBase;

			if (!((IDoDataControlSummaryObject)doSysUnitSummary).Create(abwSysUnitPayload))
				{
				SysError.Add("Failed to create  DoSysUnitSummary class in DoSysUnitSummaryManager!",
					"CreateDomainSummaryFromPayload",
					@"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysUnitSummaryManager.gen.cs",
					78);
				return null;
				// *** We must be missing a payload item in cache. ***
				}

			return doSysUnitSummary;
			}
	}
}

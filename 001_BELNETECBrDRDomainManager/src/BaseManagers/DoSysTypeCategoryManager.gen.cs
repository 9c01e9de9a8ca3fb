/*
 * Declares the abstract manager for type categories. Subclasses retrieve one category by id or all
 * of them, and this class supplies the shared step that turns a loaded payload cache into a full
 * DoSysTypeCategory. Unlike the summary managers, the domain object is built from a cache and is
 * then wired with an external reference service and its internal relationships.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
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
    /// Class DoSysTypeCategoryManager
    /// </summary>
    public abstract class DoSysTypeCategoryManager : DoManagerBase
    {
		/// <summary>
		/// Retrieve
		/// </summary>
		public abstract DoSysTypeCategory Retrieve(int iCategoryId);

        /// <summary>
        /// RetrieveAll
        /// </summary>
        public abstract IReadOnlyList<DoSysTypeCategory> RetrieveAll();
        /// <summary>
		/// Create and populate the domain object.
		/// </summary>
		/// <returns>DoSysTypeCategory</returns>
		protected DoSysTypeCategory CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
			{
			// The cache must be an AbwSysTypeCategoryPayloadCache; any other type makes the cast
			// throw.
			AbwSysTypeCategoryPayloadCache cache = (AbwSysTypeCategoryPayloadCache)payloadCache;
			AbwSysTypeCategoryPayloadRecord payloadRecord = cache.SysTypeCategoryPayloadRecord;

			DoSysTypeCategory doSysTypeCategory = new DoSysTypeCategory();
			IDoDataControlObject dataControl = doSysTypeCategory;

			// The object is initialised from the cache together with the record's current payload.
			// On false the error is logged and null is returned rather than a half-built object.
			if (!dataControl.Create(payloadCache,payloadRecord.Current))
				{
				SysError.Add("Failed to create DoSysTypeCategory in DoSysTypeCategoryManager!",
					"CreateDomainFromPayloadCache",
					@"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysTypeCategoryManager.gen.cs",
					72);
				return null;
				}
				
			DoExternalReferenceService extRefService = new DoExternalReferenceService();
			dataControl.SetExternalReferenceService(extRefService);
			// The object fills the map first, and only then is the map passed to
			// CreateInternalRelationships, so these two calls must keep this order.
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			dataControl.PopulateDomainPayloadMap(domainPayloadMap);
			dataControl.CreateInternalRelationships(domainPayloadMap);

			return doSysTypeCategory;
			}
    }
}

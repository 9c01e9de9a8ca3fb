/*
 * Declares the abstract manager for units. Subclasses retrieve a DoSysUnit by id or the full list,
 * and this class provides the common construction of a unit from a loaded AbwSysUnitPayloadCache.
 * That construction initialises the unit from the cache, then attaches an external reference
 * service and builds internal relationships from a freshly populated domain-payload map.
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
    /// Class DoSysUnitManager
    /// </summary>
    public abstract class DoSysUnitManager : DoManagerBase
    {
		/// <summary>
		/// Retrieve
		/// </summary>
		public abstract DoSysUnit Retrieve(int iUnitId);

        /// <summary>
        /// RetrieveAll
        /// </summary>
        public abstract IReadOnlyList<DoSysUnit> RetrieveAll();
        /// <summary>
		/// Create and populate the domain object.
		/// </summary>
		/// <returns>DoSysUnit</returns>
		protected DoSysUnit CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
			{
			// Any cache type other than AbwSysUnitPayloadCache makes this cast throw.
			AbwSysUnitPayloadCache cache = (AbwSysUnitPayloadCache)payloadCache;
			AbwSysUnitPayloadRecord payloadRecord = cache.SysUnitPayloadRecord;

			DoSysUnit doSysUnit = new DoSysUnit();
			IDoDataControlObject dataControl = doSysUnit;

			// The unit is initialised from the whole cache plus the current record; false is
			// logged and converted to null.
			if (!dataControl.Create(payloadCache,payloadRecord.Current))
				{
				SysError.Add("Failed to create DoSysUnit in DoSysUnitManager!",
					"CreateDomainFromPayloadCache",
					@"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysUnitManager.gen.cs",
					72);
				return null;
				}
				
			DoExternalReferenceService extRefService = new DoExternalReferenceService();
			dataControl.SetExternalReferenceService(extRefService);
			// Each call gets a new, empty map that the unit fills before it is used for
			// CreateInternalRelationships.
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			dataControl.PopulateDomainPayloadMap(domainPayloadMap);
			dataControl.CreateInternalRelationships(domainPayloadMap);

			return doSysUnit;
			}
    }
}

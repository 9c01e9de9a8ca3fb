using System;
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
    /// Class DoSysUnitCategoryManager
    /// </summary>
    public abstract class DoSysUnitCategoryManager : DoManagerBase
    {
		/// <summary>
		/// Retrieve
		/// </summary>
		public abstract DoSysUnitCategory Retrieve(int iCategoryId);
		/// <summary>
		/// Looks up a unit category by its name rather than its id.
		/// </summary>
		public abstract DoSysUnitCategory RetrieveByName(String sName);

        /// <summary>
        /// RetrieveAll
        /// </summary>
        public abstract IReadOnlyList<DoSysUnitCategory> RetrieveAll();
		/// <summary>
		/// Determine if a name is unique among the primary names.
		/// </summary>
		/// <returns>Bool</returns>
		public abstract bool IsUniqueName(String sName);
		/// <summary>
		/// This overload takes a category id as well as the name to check.
		/// </summary>
		public abstract bool IsUniqueName(String sName, int iCategoryId);

		/// <summary>
		/// Examine the name passed in and return a name that does not yet exist in the database
		/// If the name passed in is unique then return the same name. If it is not, create another
		/// name until one is found that is unique.
		/// </summary>
		/// <param name="sName">The name to find a unique one for.</param>
		/// <param name="doSysUnitCategory">The descendent checks database to see if it is unique</param>
		/// <returns>A string with a unique name.</returns>
		public abstract string FindUniqueName(string sName, BELNETEC.BrDR.Domain.Sys.DoSysUnitCategory doSysUnitCategory);

		/// <summary>
		/// Create and populate the domain object.
		/// </summary>
		/// <returns>DoSysUnitCategory</returns>
		protected DoSysUnitCategory CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
			{
			// The cache must be an AbwSysUnitCategoryPayloadCache; any other cache type throws
			// InvalidCastException.
			AbwSysUnitCategoryPayloadCache cache = (AbwSysUnitCategoryPayloadCache)payloadCache;
			AbwSysUnitCategoryPayloadRecord payloadRecord = cache.SysUnitCategoryPayloadRecord;

			DoSysUnitCategory doSysUnitCategory = new DoSysUnitCategory();
			IDoDataControlObject dataControl = doSysUnitCategory;

			// The domain object is built from the record's Current values; if that fails the error
			// is logged and null is returned, so callers must check for null.
			if (!dataControl.Create(payloadCache,payloadRecord.Current))
				{
				SysError.Add("Failed to create DoSysUnitCategory in DoSysUnitCategoryManager!",
					"CreateDomainFromPayloadCache",
					@"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysUnitCategoryManager.gen.cs",
					102);
				return null;
				}
				
			// Order matters: the reference service is attached first, then the payload map is
			// populated, then internal relationships are built from that map.
			DoExternalReferenceService extRefService = new DoExternalReferenceService();
			dataControl.SetExternalReferenceService(extRefService);
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			dataControl.PopulateDomainPayloadMap(domainPayloadMap);
			dataControl.CreateInternalRelationships(domainPayloadMap);

			return doSysUnitCategory;
			}
    }
}

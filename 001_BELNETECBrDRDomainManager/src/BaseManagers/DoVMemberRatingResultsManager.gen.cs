/*
 * Declares the abstract manager for member rating results. Subclasses implement retrieval, saving
 * and deletion by id, and this class builds DoVMemberRatingResults objects either from a loaded
 * payload cache or brand new. Both paths initialise the object through IDoDataControlObject,
 * attach an external reference service and build internal relationships from a freshly populated
 * domain-payload map. The new-object path calls none of DoManagerBase's PreCreate,
 * PostCreatePayloadCache or PostCreate hooks, so overriding them has no effect on Create.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Xml.Schema;

using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.BridgeResults;
// Payload cases for owner = ChildObject.
using BELNETEC.BrDR.Payload.Cache;

using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.BridgeResults;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Domain.BridgeBuilder;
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
    /// Class DoVMemberRatingResultsManager
    /// </summary>
    public abstract class DoVMemberRatingResultsManager : DoManagerBase
    {
        /// <summary>
        /// RetrieveAll
        /// </summary>
        public abstract IReadOnlyList<DoVMemberRatingResults> RetrieveAll();
		/// <summary>
		/// Retrieve
		/// </summary>
		public abstract DoVMemberRatingResults Retrieve(int iId);

		/// <summary>
		/// Save
		/// </summary>
		/// <returns>bool</returns>
		public abstract bool Save(DoVMemberRatingResults doVMemberRatingResults);
		
		/// <summary>
		/// Delete an object.
		/// </summary>
		/// <returns>bool</returns>
		public abstract bool Delete(int iId);
		/// <summary>
		/// Create and populate the domain object.
		/// </summary>
		/// <returns>DoVMemberRatingResults</returns>
		protected DoVMemberRatingResults CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
			{
			// The cache must be an AbwVMemberRatingResultsPayloadCache; any other type makes the
			// cast throw.
			AbwVMemberRatingResultsPayloadCache cache = (AbwVMemberRatingResultsPayloadCache)payloadCache;
			AbwVMemberRatingResultsPayloadRecord payloadRecord = cache.VMemberRatingResultsPayloadRecord;

			DoVMemberRatingResults doVMemberRatingResults = new DoVMemberRatingResults();
			IDoDataControlObject dataControl = doVMemberRatingResults;

			// A false result is logged and turned into null, so callers never receive a partly
			// initialised object.
			if (!dataControl.Create(payloadCache,payloadRecord.Current))
				{
				SysError.Add("Failed to create DoVMemberRatingResults in DoVMemberRatingResultsManager!",
					"CreateDomainFromPayloadCache",
					@"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoVMemberRatingResultsManager.gen.cs",
					65);
				return null;
				}
			DoExternalReferenceService extRefService = new DoExternalReferenceService();
			dataControl.SetExternalReferenceService(extRefService);
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			dataControl.PopulateDomainPayloadMap(domainPayloadMap);
			dataControl.CreateInternalRelationships(domainPayloadMap);

			return doVMemberRatingResults;
			}
		/// <summary>
		/// Create a new DoVMemberRatingResults object.
		/// </summary>
		/// <returns>DoVMemberRatingResults</returns>
		public DoVMemberRatingResults Create()
			{
			DoVMemberRatingResults doVMemberRatingResults = new DoVMemberRatingResults();
			AbwVMemberRatingResultsPayloadCache cache = new AbwVMemberRatingResultsPayloadCache();
			// The object held in doAccessPrivilege is the one this method initialises, defaults
			// and returns.
			DoVMemberRatingResults doAccessPrivilege = new DoVMemberRatingResults();
			IDoDataControlObject dataControl = doAccessPrivilege;

			// CreateNew sets the object up against the empty cache's current record, rather than
			// loading existing data as CreateDomainFromPayloadCache does.
			if (!dataControl.CreateNew(cache,cache.VMemberRatingResultsPayloadRecord.Current))
				{
				SysError.Add("Failed to create new DoAccessPrivilege class in DoAccessPrivilegeManager!",
					"Create",
					@"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\DoVMemberRatingResultsManager.cs",
					27);
				return null;
				}
			DoExternalReferenceService extRefService = new DoExternalReferenceService();
			dataControl.SetExternalReferenceService(extRefService);
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			dataControl.PopulateDomainPayloadMap(domainPayloadMap);
			dataControl.CreateInternalRelationships(domainPayloadMap);

			// Defaults use the system-wide default unit id. They are applied after relationships
			// are wired but before PostCreateNewLate, which therefore sees them; no
			// PostCreateNewEarly stage runs on this path.
			doAccessPrivilege.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

			if (!dataControl.PostCreateNewLate())
				{
				SysError.Add("Failed to post create new late DoAccessPrivilege class in DoAccessPrivilegeManager",
					"Create",
					@"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\DoVMemberRatingResultsManager.cs",
					47);
				// Any failed stage ends with null after logging, so callers must test the result.
				return null;
				}

			return doAccessPrivilege;
			}
    }
}

/*
 * Provides creation of LRFD factor domain objects for analysis events, while a derived manager
 * implements retrieval by id, listing, saving and deleting; there are no name lookups or
 * uniqueness checks. Create passes through base-class gates, builds an empty
 * AbwEventLrfdFactorPayloadCache and binds a new DoAnalysisEventLrfdFactor to its current record.
 * It then runs reference, relationship and staged post-create initialisation through
 * IDoDataControlObject. CreateDomainFromPayloadCache performs only the binding and wiring for a
 * cache that already holds data. Both methods signal failure by returning null.
 */
using FMWareBase;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.ProjectInfo;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.BridgeResults;
using BELNETEC.BrDR.Repository.RepoEnums;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Domain.Manager;
using BELNETEC.BrDR.Domain.BridgeResults;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	public abstract class DoAnalysisEventLrfdFactorManager : DoManagerBase
	{
		#region Fields
		#endregion //Fields
	
		#region Abstract Methods
		/// <summary>
		/// Objects are looked up only by the event factor id.
		/// </summary>
		public abstract DoAnalysisEventLrfdFactor Retrieve(int iEventLrfdFactorId);
		public abstract IReadOnlyList<DoAnalysisEventLrfdFactor> RetrieveAll();
		public abstract bool Save(DoAnalysisEventLrfdFactor doAnalysisEventLrfdFactor);
		public abstract bool Delete(int iEventLrfdFactorId);
		#endregion //Abstract Methods
            
		public DoAnalysisEventLrfdFactor Create()
		{
			// When PreCreate, PostCreatePayloadCache or PostCreate returns false, the method
			// returns null and adds no SysError message itself.
			if (!PreCreate()) { return null;}		
			AbwEventLrfdFactorPayloadCache payloadCache = new AbwEventLrfdFactorPayloadCache();
			if (!PostCreatePayloadCache(payloadCache)) { return null;}

			DoAnalysisEventLrfdFactor doAnalysisEventLrfdFactor = new DoAnalysisEventLrfdFactor();
			IDoDataControlObject doDataControlObject = doAnalysisEventLrfdFactor;
			// The payload types are named EventLrfdFactor while the domain type is
			// DoAnalysisEventLrfdFactor. CreateNew binds to the Current payload of the new cache's
			// record.
			if (!doDataControlObject.CreateNew(payloadCache, payloadCache.EventLrfdFactorPayloadRecord.Current)) {
				SysError.Add("Failed to create new DoAnalysisEventLrfdFactor class in DoAnalysisEventLrfdFactorManager!");
				return null;
			}

			DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
			doDataControlObject.SetExternalReferenceService(doExternalReferenceService);
			
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			doDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);
			// The map must be populated first, because relationships are built from it.
			doDataControlObject.CreateInternalRelationships(domainPayloadMap);
			if (!doDataControlObject.PostCreateNewEarly()) {
				SysError.Add("Failed to post create new early DoAnalysisEventLrfdFactor class in DoAnalysisEventLrfdFactorManager");
				return null;}
			// Defaults use BRIDGEWare.DefaultSystemUnitId and sit between PostCreateNewEarly and
			// PostCreateNewLate, so only the late step sees them.
			doAnalysisEventLrfdFactor.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
			if (!doDataControlObject.PostCreateNewLate()) {
				SysError.Add("Failed to post create new late DoAnalysisEventLrfdFactor class in DoAnalysisEventLrfdFactorManager");
				return null;}
			if (!PostCreate(doAnalysisEventLrfdFactor)) { return null;}
			return doAnalysisEventLrfdFactor;
		}
			
		/// <summary>
		/// Casting to AbwEventLrfdFactorPayloadCache throws InvalidCastException for other cache
		/// types and leads to NullReferenceException for null. Unlike Create, this method skips the
		/// base hooks, SetDefaults and both post-create steps.
		/// </summary>
		protected DoAnalysisEventLrfdFactor CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
		{
			AbwEventLrfdFactorPayloadRecord payloadRecord = ((AbwEventLrfdFactorPayloadCache)payloadCache).EventLrfdFactorPayloadRecord;
			DoAnalysisEventLrfdFactor doAnalysisEventLrfdFactor = new DoAnalysisEventLrfdFactor();
			IDoDataControlObject doDataControlObject = doAnalysisEventLrfdFactor;
			if (!doDataControlObject.Create(payloadCache, payloadRecord.Current)) {
				SysError.Add("Failed to create DoAnalysisEventLrfdFactor in DoAnalysisEventLrfdFactorManager!");
				return null;
			}
			DoExternalReferenceService extRefService = new DoExternalReferenceService();
			doDataControlObject.SetExternalReferenceService(extRefService);
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			doDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);
			doDataControlObject.CreateInternalRelationships(domainPayloadMap);
			return doAnalysisEventLrfdFactor;
		}
		#region CustomCode

		#endregion //CustomCode
	}
}

/*
 * Supplies the creation steps for agency bridge design parameter domain objects, while a derived
 * class implements retrieval by id or name, saving, deleting and unique-name checks. Create first
 * asks the base manager's hooks for permission, builds a fresh payload cache and binds a new
 * domain object to the cache record's current payload. It then attaches an external reference
 * service, builds internal relationships from a domain payload map, and runs the early post-create
 * step, defaults and the late post-create step in that order. CreateDomainFromPayloadCache repeats
 * only the binding and wiring for a cache that already holds data. Failures surface as null,
 * usually with a SysError message.
 */
using FMWareBase;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.ProjectInfo;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Repository.RepoEnums;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Domain.Manager;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	public abstract class DoAgencyBridgeDesignParameterManager : DoManagerBase
	{
		#region Fields
		#endregion //Fields
	
		#region Abstract Methods
		/// <summary>
		/// Every abstract member here is public, so callers outside the manager hierarchy can look
		/// up, save and delete parameters directly.
		/// </summary>
		public abstract DoAgencyBridgeDesignParameter Retrieve(int iAgencyBridgeDesignParamId);
		public abstract DoAgencyBridgeDesignParameter RetrieveByName(string sName);
		public abstract IReadOnlyList<DoAgencyBridgeDesignParameter> RetrieveAll();
		public abstract bool Save(DoAgencyBridgeDesignParameter doAgencyBridgeDesignParameter);
		public abstract bool Delete(int iAgencyBridgeDesignParamId);
		public abstract bool IsUniqueName(string sName);
		/// <summary>
		/// This overload takes an id as well as a name, so the check can compare against existing
		/// entries under that id.
		/// </summary>
		public abstract bool IsUniqueName(string sName, int iAgencyBridgeDesignParamId);
		public abstract string FindUniqueName(string sName, DoAgencyBridgeDesignParameter doAgencyBridgeDesignParameter);
		#endregion //Abstract Methods
            
		public DoAgencyBridgeDesignParameter Create()
		{
			// A false result from PreCreate, PostCreatePayloadCache or PostCreate ends creation
			// with null, and no message is added here for those cases.
			if (!PreCreate()) { return null;}		
			AbwAgencyBridgeDesignParamPayloadCache payloadCache = new AbwAgencyBridgeDesignParamPayloadCache();
			if (!PostCreatePayloadCache(payloadCache)) { return null;}

			DoAgencyBridgeDesignParameter doAgencyBridgeDesignParameter = new DoAgencyBridgeDesignParameter();
			IDoDataControlObject doDataControlObject = doAgencyBridgeDesignParameter;
			// CreateNew binds the object to the newly built cache and to the Current payload of
			// its AgencyBridgeDesignParamPayloadRecord. If it fails, nothing further is wired.
			if (!doDataControlObject.CreateNew(payloadCache, payloadCache.AgencyBridgeDesignParamPayloadRecord.Current)) {
				SysError.Add("Failed to create new DoAgencyBridgeDesignParameter class in DoAgencyBridgeDesignParameterManager!");
				return null;
			}

			DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
			// Each created object gets its own external reference service instance, and the same
			// holds in CreateDomainFromPayloadCache.
			doDataControlObject.SetExternalReferenceService(doExternalReferenceService);
			
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			doDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);
			// The map filled by PopulateDomainPayloadMap is the input here, so these two calls
			// must stay in this order.
			doDataControlObject.CreateInternalRelationships(domainPayloadMap);
			if (!doDataControlObject.PostCreateNewEarly()) {
				SysError.Add("Failed to post create new early DoAgencyBridgeDesignParameter class in DoAgencyBridgeDesignParameterManager");
				return null;}
			// SetDefaults runs after the early step and before the late one, using
			// BRIDGEWare.DefaultSystemUnitId.
			doAgencyBridgeDesignParameter.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
			if (!doDataControlObject.PostCreateNewLate()) {
				SysError.Add("Failed to post create new late DoAgencyBridgeDesignParameter class in DoAgencyBridgeDesignParameterManager");
				return null;}
			// The base PostCreate hook gets the fully initialised object last and can still veto
			// it by returning false.
			if (!PostCreate(doAgencyBridgeDesignParameter)) { return null;}
			return doAgencyBridgeDesignParameter;
		}
			
		protected DoAgencyBridgeDesignParameter CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
		{
			// The cast requires an AbwAgencyBridgeDesignParamPayloadCache: any other cache type
			// throws InvalidCastException, and null throws NullReferenceException when the record
			// property is read.
			AbwAgencyBridgeDesignParamPayloadRecord payloadRecord = ((AbwAgencyBridgeDesignParamPayloadCache)payloadCache).AgencyBridgeDesignParamPayloadRecord;
			DoAgencyBridgeDesignParameter doAgencyBridgeDesignParameter = new DoAgencyBridgeDesignParameter();
			IDoDataControlObject doDataControlObject = doAgencyBridgeDesignParameter;
			// Create is used instead of CreateNew, and the method stops after relationships are
			// built. It skips the base hooks, defaults and both post-create steps.
			if (!doDataControlObject.Create(payloadCache, payloadRecord.Current)) {
				SysError.Add("Failed to create DoAgencyBridgeDesignParameter in DoAgencyBridgeDesignParameterManager!");
				return null;
			}
			DoExternalReferenceService extRefService = new DoExternalReferenceService();
			doDataControlObject.SetExternalReferenceService(extRefService);
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			doDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);
			doDataControlObject.CreateInternalRelationships(domainPayloadMap);
			return doAgencyBridgeDesignParameter;
		}
		#region CustomCode

		#endregion //CustomCode
	}
}

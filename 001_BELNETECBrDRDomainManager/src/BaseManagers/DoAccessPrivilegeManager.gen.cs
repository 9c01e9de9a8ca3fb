/*
 * Provides the shared creation steps for access privilege domain objects, while a derived manager
 * supplies lookup, saving, deleting and name checks. Create makes an empty payload cache, binds a
 * new DoAccessPrivilege to the cache's current record, and then runs staged initialisation through
 * the IDoDataControlObject interface. CreateDomainFromPayloadCache wires up an object over an
 * existing cache in the same way, but sets no defaults and runs no post-create steps. Either path
 * reports failure by adding a SysError message and returning null. Create, Retrieve, Save and
 * Delete are protected, so outside callers reach only RetrieveAll and the name checks.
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
	public abstract class DoAccessPrivilegeManager : DoManagerBase
	{
		#region Fields
		#endregion //Fields
	
		#region Abstract Methods
		protected abstract DoAccessPrivilege Retrieve(int iAccessPrivilegeId);
		protected abstract DoAccessPrivilege RetrieveByName(string sName);
		public abstract IReadOnlyList<DoAccessPrivilege> RetrieveAll();
		protected abstract bool Save(DoAccessPrivilege doAccessPrivilege);
		protected abstract bool Delete(int iAccessPrivilegeId);
		public abstract bool IsUniqueName(string sName);
		public abstract bool IsUniqueName(string sName, int iAccessPrivilegeId);
		public abstract string FindUniqueName(string sName, DoAccessPrivilege doAccessPrivilege);
		#endregion //Abstract Methods
            
		protected DoAccessPrivilege Create()
		{
			// If any base hook returns false (PreCreate here, PostCreatePayloadCache and
			// PostCreate below), the method returns null and adds no SysError entry of its own.
			if (!PreCreate()) { return null;}		
			AbwAccessPrivilegePayloadCache payloadCache = new AbwAccessPrivilegePayloadCache();
			if (!PostCreatePayloadCache(payloadCache)) { return null;}

			DoAccessPrivilege doAccessPrivilege = new DoAccessPrivilege();
			IDoDataControlObject doDataControlObject = doAccessPrivilege;
			// The lifecycle calls go through the IDoDataControlObject view of the object.
			// CreateNew binds it to the new cache and to the record's Current payload.
			if (!doDataControlObject.CreateNew(payloadCache, payloadCache.AccessPrivilegePayloadRecord.Current)) {
				SysError.Add("Failed to create new DoAccessPrivilege class in DoAccessPrivilegeManager!");
				return null;
			}

			DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
			doDataControlObject.SetExternalReferenceService(doExternalReferenceService);
			
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			doDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);
			// Relationships are built only after the map is populated, because
			// CreateInternalRelationships reads that same map.
			doDataControlObject.CreateInternalRelationships(domainPayloadMap);
			if (!doDataControlObject.PostCreateNewEarly()) {
				SysError.Add("Failed to post create new early DoAccessPrivilege class in DoAccessPrivilegeManager");
				return null;}
			// Defaults use the system's default unit id and are applied between the early and late
			// post-create steps, so the late step sees an object that already holds them.
			doAccessPrivilege.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
			if (!doDataControlObject.PostCreateNewLate()) {
				SysError.Add("Failed to post create new late DoAccessPrivilege class in DoAccessPrivilegeManager");
				return null;}
			if (!PostCreate(doAccessPrivilege)) { return null;}
			return doAccessPrivilege;
		}
			
		/// <summary>
		/// A cache of another type throws InvalidCastException, and a null cache throws
		/// NullReferenceException when its record is read. Create is used instead of CreateNew, and
		/// PreCreate, SetDefaults, both post-create steps and PostCreate are skipped, so no
		/// defaults are applied.
		/// </summary>
		protected DoAccessPrivilege CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
		{
			AbwAccessPrivilegePayloadRecord payloadRecord = ((AbwAccessPrivilegePayloadCache)payloadCache).AccessPrivilegePayloadRecord;
			DoAccessPrivilege doAccessPrivilege = new DoAccessPrivilege();
			IDoDataControlObject doDataControlObject = doAccessPrivilege;
			if (!doDataControlObject.Create(payloadCache, payloadRecord.Current)) {
				SysError.Add("Failed to create DoAccessPrivilege in DoAccessPrivilegeManager!");
				return null;
			}
			DoExternalReferenceService extRefService = new DoExternalReferenceService();
			doDataControlObject.SetExternalReferenceService(extRefService);
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			doDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);
			doDataControlObject.CreateInternalRelationships(domainPayloadMap);
			return doAccessPrivilege;
		}
		#region CustomCode

		#endregion //CustomCode
	}
}

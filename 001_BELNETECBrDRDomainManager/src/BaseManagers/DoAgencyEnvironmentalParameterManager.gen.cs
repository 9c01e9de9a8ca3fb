/*
 * Holds the common construction path for agency environmental parameter domain objects, while
 * lookups, persistence and unique-name handling are left to a derived manager. Create goes through
 * base-class hooks before and after building an empty payload cache. It then binds a new
 * DoAgencyEnvironmentalParameter to that cache's current record and drives the object through its
 * interface: external references, relationship map, early post-create step, defaults, late
 * post-create step. CreateDomainFromPayloadCache wraps an existing cache with only the binding and
 * wiring steps. Both methods return null on failure, and object-level failures also add a SysError
 * message.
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
	public abstract class DoAgencyEnvironmentalParameterManager : DoManagerBase
	{
		#region Fields
		#endregion //Fields
	
		#region Abstract Methods
		/// <summary>
		/// The id parameter is named for the payload record (AgencyEnvironmentalParam), not the
		/// domain class.
		/// </summary>
		public abstract DoAgencyEnvironmentalParameter Retrieve(int iAgencyEnvironmentalParamId);
		public abstract DoAgencyEnvironmentalParameter RetrieveByName(string sName);
		public abstract IReadOnlyList<DoAgencyEnvironmentalParameter> RetrieveAll();
		public abstract bool Save(DoAgencyEnvironmentalParameter doAgencyEnvironmentalParameter);
		public abstract bool Delete(int iAgencyEnvironmentalParamId);
		public abstract bool IsUniqueName(string sName);
		public abstract bool IsUniqueName(string sName, int iAgencyEnvironmentalParamId);
		/// <summary>
		/// Receives both the proposed name and the domain object, so the implementation can take
		/// that object into account when it picks the returned name.
		/// </summary>
		public abstract string FindUniqueName(string sName, DoAgencyEnvironmentalParameter doAgencyEnvironmentalParameter);
		#endregion //Abstract Methods
            
		public DoAgencyEnvironmentalParameter Create()
		{
			// Base hooks act as gates: when one returns false, Create returns null without
			// recording an error here.
			if (!PreCreate()) { return null;}		
			AbwAgencyEnvironmentalParamPayloadCache payloadCache = new AbwAgencyEnvironmentalParamPayloadCache();
			if (!PostCreatePayloadCache(payloadCache)) { return null;}

			DoAgencyEnvironmentalParameter doAgencyEnvironmentalParameter = new DoAgencyEnvironmentalParameter();
			IDoDataControlObject doDataControlObject = doAgencyEnvironmentalParameter;
			// CreateNew is given the new cache and the Current payload of its
			// AgencyEnvironmentalParamPayloadRecord. A false result is logged to SysError and
			// yields null.
			if (!doDataControlObject.CreateNew(payloadCache, payloadCache.AgencyEnvironmentalParamPayloadRecord.Current)) {
				SysError.Add("Failed to create new DoAgencyEnvironmentalParameter class in DoAgencyEnvironmentalParameterManager!");
				return null;
			}

			DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
			// The external reference service is attached before the relationship map is built,
			// which keeps the same order as CreateDomainFromPayloadCache.
			doDataControlObject.SetExternalReferenceService(doExternalReferenceService);
			
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			doDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);
			// CreateInternalRelationships consumes the map that PopulateDomainPayloadMap has just
			// filled, so swapping these calls would hand it an empty map.
			doDataControlObject.CreateInternalRelationships(domainPayloadMap);
			if (!doDataControlObject.PostCreateNewEarly()) {
				SysError.Add("Failed to post create new early DoAgencyEnvironmentalParameter class in DoAgencyEnvironmentalParameterManager");
				return null;}
			// Defaults come from BRIDGEWare.DefaultSystemUnitId and are set only on this
			// new-object path, between the early and late post-create steps.
			doAgencyEnvironmentalParameter.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
			if (!doDataControlObject.PostCreateNewLate()) {
				SysError.Add("Failed to post create new late DoAgencyEnvironmentalParameter class in DoAgencyEnvironmentalParameterManager");
				return null;}
			// PostCreate is the last gate, and it receives the finished object.
			if (!PostCreate(doAgencyEnvironmentalParameter)) { return null;}
			return doAgencyEnvironmentalParameter;
		}
			
		protected DoAgencyEnvironmentalParameter CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
		{
			// A payloadCache that is not an AbwAgencyEnvironmentalParamPayloadCache throws
			// InvalidCastException, and a null one throws NullReferenceException when the record
			// is read.
			AbwAgencyEnvironmentalParamPayloadRecord payloadRecord = ((AbwAgencyEnvironmentalParamPayloadCache)payloadCache).AgencyEnvironmentalParamPayloadRecord;
			DoAgencyEnvironmentalParameter doAgencyEnvironmentalParameter = new DoAgencyEnvironmentalParameter();
			IDoDataControlObject doDataControlObject = doAgencyEnvironmentalParameter;
			// Create binds to data already in the cache, and this path applies no defaults,
			// post-create steps or base hooks.
			if (!doDataControlObject.Create(payloadCache, payloadRecord.Current)) {
				SysError.Add("Failed to create DoAgencyEnvironmentalParameter in DoAgencyEnvironmentalParameterManager!");
				return null;
			}
			DoExternalReferenceService extRefService = new DoExternalReferenceService();
			doDataControlObject.SetExternalReferenceService(extRefService);
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			doDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);
			doDataControlObject.CreateInternalRelationships(domainPayloadMap);
			return doAgencyEnvironmentalParameter;
		}
		#region CustomCode

		#endregion //CustomCode
	}
}

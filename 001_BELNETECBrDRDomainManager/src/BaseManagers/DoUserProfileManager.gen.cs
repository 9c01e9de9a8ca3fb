/*
 * Supplies creation of user profile domain objects, while a derived manager implements lookup by
 * person id, by profile id or for the default profile, along with saving and deleting. Create goes
 * through base-class gates, builds an empty AbwUserProfilePayloadCache, binds a new DoUserProfile
 * to its current record, and then runs reference wiring, relationship building, the early
 * post-create step, defaults and the late post-create step. CreateDomainFromPayloadCache applies
 * just the binding and wiring to an existing cache. Both return null on failure.
 */
using FMWareBase;
using System;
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
	public abstract class DoUserProfileManager : DoManagerBase
	{
		#region Fields
		#endregion //Fields
	
		#region Abstract Methods
		public abstract DoUserProfile RetrieveByPersonId(Int32 iPersonId);
		public abstract DoUserProfile RetrieveDefaultProfile();
		public abstract DoUserProfile Retrieve(int iProfileId);
		/// <summary>
		/// RetrieveAll is protected, so outside callers fetch profiles one at a time by person, by
		/// id or as the default profile.
		/// </summary>
		protected abstract IReadOnlyList<DoUserProfile> RetrieveAll();
		public abstract bool Save(DoUserProfile doUserProfile);
		public abstract bool Delete(int iProfileId);
		#endregion //Abstract Methods
            
		public DoUserProfile Create()
		{
			// A false return from PreCreate, PostCreatePayloadCache or PostCreate stops creation
			// with null, and this method adds no error message for those cases.
			if (!PreCreate()) { return null;}		
			AbwUserProfilePayloadCache payloadCache = new AbwUserProfilePayloadCache();
			if (!PostCreatePayloadCache(payloadCache)) { return null;}

			DoUserProfile doUserProfile = new DoUserProfile();
			IDoDataControlObject doDataControlObject = doUserProfile;
			// CreateNew binds the profile to the new cache and the Current payload of its
			// UserProfilePayloadRecord. On failure an error is recorded and null is returned.
			if (!doDataControlObject.CreateNew(payloadCache, payloadCache.UserProfilePayloadRecord.Current)) {
				SysError.Add("Failed to create new DoUserProfile class in DoUserProfileManager!");
				return null;
			}

			DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
			doDataControlObject.SetExternalReferenceService(doExternalReferenceService);
			
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			doDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);
			// CreateInternalRelationships depends on the map PopulateDomainPayloadMap has just
			// filled.
			doDataControlObject.CreateInternalRelationships(domainPayloadMap);
			if (!doDataControlObject.PostCreateNewEarly()) {
				SysError.Add("Failed to post create new early DoUserProfile class in DoUserProfileManager");
				return null;}
			// The default unit id is applied after the early step and before the late step.
			doUserProfile.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
			if (!doDataControlObject.PostCreateNewLate()) {
				SysError.Add("Failed to post create new late DoUserProfile class in DoUserProfileManager");
				return null;}
			if (!PostCreate(doUserProfile)) { return null;}
			return doUserProfile;
		}
			
		protected DoUserProfile CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
		{
			// Other cache types throw InvalidCastException at this cast, and a null cache throws
			// NullReferenceException when the record is read.
			AbwUserProfilePayloadRecord payloadRecord = ((AbwUserProfilePayloadCache)payloadCache).UserProfilePayloadRecord;
			DoUserProfile doUserProfile = new DoUserProfile();
			IDoDataControlObject doDataControlObject = doUserProfile;
			// Create binds to existing data. This path then skips defaults, both post-create steps
			// and the base hooks.
			if (!doDataControlObject.Create(payloadCache, payloadRecord.Current)) {
				SysError.Add("Failed to create DoUserProfile in DoUserProfileManager!");
				return null;
			}
			DoExternalReferenceService extRefService = new DoExternalReferenceService();
			doDataControlObject.SetExternalReferenceService(extRefService);
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			doDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);
			doDataControlObject.CreateInternalRelationships(domainPayloadMap);
			return doUserProfile;
		}
		#region CustomCode

		#endregion //CustomCode
	}
}

using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Error;
using System;
using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{


	/// <summary>
	/// Manager class to contain collection of Domain General Preferences.
	/// </summary>
	public abstract class DoGeneralPreferenceManager : DoManagerBase
	{
		#region Data Mambers

		/// <summary>
		/// Keeps a dictionary of Preferences by surrogate id.
		/// </summary>
		protected Dictionary<int, DoGeneralPreference> m_DoGeneralPreferenceMap = new Dictionary<int, DoGeneralPreference>();

		#endregion

		#region Overrides

		/// <summary>
		/// Called after a retrieve; each retrieved preference is indexed by its surrogate id.
		/// </summary>
		protected override void PostRetrieve(Object obj)
		{
			// The casts assume the object is a DoGeneralPreference that implements
			// IDoGeneralPreferenceDataControl; otherwise they throw InvalidCastException.
			DoGeneralPreference aPref = (DoGeneralPreference)obj;
			IDoGeneralPreferenceDataControl aControl = (IDoGeneralPreferenceDataControl)aPref;

			//add to dictionary of instances for quick retrieval by surrogate id    
			if (!m_DoGeneralPreferenceMap.ContainsKey(aControl.GeneralPreferenceId))
			{
				// For a duplicate id, the first instance stored is kept and later ones are
				// ignored, so the map keeps the earliest retrieved object.
				m_DoGeneralPreferenceMap.Add(aControl.GeneralPreferenceId, aPref);
			}
		}

		#endregion

		#region Commands

		/// <summary>
		/// Retrieve a specific Domain General Preference.
		/// </summary>
		/// <param name="iGeneralPreferenceId">surrogate id specifying Preference</param>
		/// <returns>Domain General Preference if its found; otherwise null</returns>
		protected abstract DoGeneralPreference Retrieve(int iGeneralPreferenceId);

		/// <summary>
		/// Retrieve a specific Domain General Preference by name.
		/// </summary>
		/// <param name="sName">name specifying Preference</param>
		/// <returns>Domain General Preference if its found; otherwise null</returns>
		protected abstract DoGeneralPreference RetrieveByName(string sName);

		/// <summary>
		/// Retrieve all Domain General Preference.
		/// </summary>
		/// <returns>Enumeration of all Domain General Preference</returns>
		public abstract IReadOnlyList<DoGeneralPreference> RetrieveAll();

		/// <summary>
		/// Save a Domain General Preference and commits it to database.
		/// </summary>
		/// <param name="doGeneralPreference">specified Domain General Preference</param>
		/// <returns>true if success; false if unable to save</returns>
		protected abstract bool Save(DoGeneralPreference doGeneralPreference);

		/// <summary>
		/// Delete a Domain General Preference.
		/// </summary>
		/// <param name="iGeneralPreferenceId">surrogate id specifying Preference</param>
		/// <returns>true if Preference was deleted</returns>
		protected abstract bool Delete(int iGeneralPreferenceId);

		/// <summary>
		/// Is the name unique for this type of preference?
		/// </summary>
		/// <param name="sName">is this preference's name unique?</param>
		/// <returns>true if its unique</returns>
		public abstract bool IsUniqueName(string sName);

		/// <summary>
		/// Is the name unique for this type of preference?
		/// </summary>
		/// <param name="sName">is this preference's name unique?</param>
		/// <param name="iGeneralPreferenceId">override existing preference with this id</param>
		/// <returns>true if its unique</returns>
		public abstract bool IsUniqueName(string sName, int iGeneralPreferenceId);

		/// <summary>
		/// Find a unique name for the specified preference.
		/// </summary>
		/// <param name="sName">specified Name to check for uniqueness</param>
		/// <param name="doGeneralPreference">specified domain preference</param>
		/// <returns>unique name; null if not found</returns>
		public abstract string FindUniqueName(string sName, DoGeneralPreference doGeneralPreference);

		/// <summary>
		/// Create a new Domain General Preference.
		/// </summary>
		/// <returns>new Domain General Preference; if failure, null</returns>
		protected DoGeneralPreference Create()
		{
			// Unlike the railing and scenario managers, there is no security privilege check
			// before creation here, and the method is protected.
			if (!this.PreCreate())
			{
				return null;
			}

			//create payload cache and initialized with new keys
			var aPayloadCache = new AbwGeneralPreferencePayloadCache();

			// The hook sees the newly keyed cache before any domain object exists.
			if (!this.PostCreatePayloadCache(aPayloadCache))
			{
				return null;
			}

			//create domain from payload cache
			var doGeneralPreference = new DoGeneralPreference();
			IDoDataControlObject aDataControlObject = doGeneralPreference;

			// CreateNew builds the object from the new cache's current record; failure returns
			// null.
			if (!aDataControlObject.CreateNew(aPayloadCache, aPayloadCache.GeneralPreferencePayloadRecord.Current))
			{
				SysError.Add("Failed to create new DoGeneralPreference class in DoGeneralPreferenceManager!");
				return null;
			}
			
			//set common external reference service
			IDoExternalReferenceService externalReferenceService = new DoExternalReferenceService();
			// The service must be attached before the payload map is populated and relationships
			// are created.
			aDataControlObject.SetExternalReferenceService(externalReferenceService);
			
			//populate domain payload map
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			aDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);

			//create internal relationships
			aDataControlObject.CreateInternalRelationships(domainPayloadMap);

			//post create new processing
			if (!aDataControlObject.PostCreateNewEarly())
			{
				SysError.Add("Failed to post create new early DoGeneralPreference class in DoGeneralPreferenceManager");
				return null;
			}

			//allow preferences to set defaults on creation
			doGeneralPreference.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

			//post create new processing
			if (!aDataControlObject.PostCreateNewLate())
			{
				SysError.Add("Failed to post create new late DoGeneralPreference class in DoGeneralPreferenceManager");
				return null;
			}
		
			// Null is returned if the final hook rejects the object, even though it was fully
			// built.
			if (!this.PostCreate(doGeneralPreference))
			{
				return null;
			}

			//return successfully created
			return doGeneralPreference;
		}

		/// <summary>
		/// Retrieve Preference from dictionary by id.
		/// </summary>
		/// <param name="iId">surrogate id specifying Preference</param>
		/// <returns>Retrieved Domain Object; null if fail</returns>
		public DoGeneralPreference GetGeneralPreferenceById(int iId)
		{
			//this dictionary is populated after success retrieves
			// RetrieveAll is called only when the id is not yet in the map, and its result is not
			// used; the value is then read from the map.
			if (!m_DoGeneralPreferenceMap.ContainsKey(iId))
			{
				RetrieveAll();
			}

			if (!m_DoGeneralPreferenceMap.ContainsKey(iId))
			{
				return null;
			}

			return m_DoGeneralPreferenceMap[iId];
		}

		#endregion

		#region Create from Payload Cache

		/// <summary>
		/// Create DoGeneralPreference from payload cache.
		/// </summary>
		protected DoGeneralPreference CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
		{
			// The cast requires the general preference cache type, or it throws
			// InvalidCastException.
			AbwGeneralPreferencePayloadCache aPayloadCache = (AbwGeneralPreferencePayloadCache)payloadCache;
			AbwGeneralPreferencePayloadRecord aPayloadRecord = aPayloadCache.GeneralPreferencePayloadRecord;

			//create domain from database values
			var doGeneralPreference = new DoGeneralPreference();
			IDoDataControlObject aDataControlObject = doGeneralPreference;

			// On failure the error is logged and null is returned; the object is not added to the
			// preference map here.
			if (!aDataControlObject.Create(payloadCache, aPayloadRecord.Current))
			{
				SysError.Add("Failed to create DoGeneralPreference in DoGeneralPreferenceManager!");
				return null;
			}

            //set common external reference service
            IDoExternalReferenceService externalReferenceService = new DoExternalReferenceService();
            // The steps run in the same order as in Create: attach the service, populate the map,
            // then create relationships.
            aDataControlObject.SetExternalReferenceService(externalReferenceService);

            //populate domain payload map
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			aDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);

			//create internal relationships
			aDataControlObject.CreateInternalRelationships(domainPayloadMap);

            //return successful
			return doGeneralPreference;

		}

		#endregion

	}

}

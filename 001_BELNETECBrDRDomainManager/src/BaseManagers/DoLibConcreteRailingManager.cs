/*
 * Base manager for library concrete railing domain objects. Subclasses implement lookup, save,
 * delete and name-uniqueness checks, including variants scoped by barrier type. This class
 * supplies Create for new objects, a lazily built template, and construction from a payload cache.
 * Create runs a fixed chain of steps and stops at the first failure, returning null. Failures
 * inside the domain object are logged to SysError, while the base-class hooks report their own
 * failures.
 */
using System.Collections.Generic;

using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload;
using BELNETEC.brdr.DB.Base;
using BELNETEC.BrDR.Sys.Preference;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Repository.Base;
using BELNETEC.BrDR.Payload.BaseData;
using BELNETEC.BrDR.Sys.Event;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Utl;
using BELNETEC.BrDR.Sys.Unit;
using BELNETEC.BrDR.Sys.ConnectionDB;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Domain.Manager.Service;


namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	/// <summary>
	/// Manager class to contain collection of Domain Library Concrete Railing.
	/// </summary>
	public abstract class DoLibConcreteRailingManager : DoManagerBase
	{
		#region Data Mambers

		/// <summary>
		/// Null until the first GetTemplate call, then reused for the manager's lifetime.
		/// </summary>
		protected DoLibConcreteRailing m_Template;

		#endregion


		#region Commands

		/// <summary>
		/// Uniqueness checks scoped by barrier type; the overload with a railing id lets an
		/// existing railing keep its own name.
		/// </summary>
		public abstract bool IsUniqueNameByType(string sName, int iBarrierTypeId);
		public abstract bool IsUniqueNameByType(string sName, int iBarrierTypeId, int iConcRailingId);
		public abstract string FindUniqueNameByType(string sName, int iBarrierTypeId, DoLibConcreteRailing doLibConcreteRailing);
		public abstract DoLibConcreteRailing Retrieve(int iConcRailingId);
		public abstract DoLibConcreteRailing RetrieveByName(string sName);
		public abstract IReadOnlyList<DoLibConcreteRailing> RetrieveAll();
		public abstract bool Save(DoLibConcreteRailing doLibConcreteRailing);
		public abstract bool Delete(int iConcRailingId);
		public abstract bool IsUniqueName(string sName);
		public abstract bool IsUniqueName(string sName, int iConcRailingId);
		public abstract string FindUniqueName(string sName, DoLibConcreteRailing doLibConcreteRailing);

		/// <summary>
		/// Create a new Domain Library Concrete Railing.
		/// </summary>
		/// <returns>new Domain Library Concrete Railing; if failure, null</returns>
		public DoLibConcreteRailing Create()
		{
			// The privilege check comes first, so a refused user triggers no hook and creates no
			// payload cache; the message names privilege 8 through GetPrivilegeName.
			if (!SysSecurity.CanCreate(8))
			{
				SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " create privilege for DoLibConcreteRailing");
				return null;
			}

			// PreCreate and PostCreatePayloadCache are DoManagerBase hooks; when either returns
			// false, Create returns null without adding a message of its own.
			if (!this.PreCreate())
			{
				return null;
			}

			//create payload cache and initialized with new keys
			AbwLibConcRailingPayloadCache aPayloadCache = new AbwLibConcRailingPayloadCache();

			if (!this.PostCreatePayloadCache(aPayloadCache))
			{
				return null;
			}

			//create domain from payload cache
			var doLibConcreteRailing = new DoLibConcreteRailing();
			IDoDataControlObject aDataControlObject = doLibConcreteRailing;

			// CreateNew is used here, not Create, because the cache was just made and holds new
			// keys rather than stored values.
			if (!aDataControlObject.CreateNew(aPayloadCache, aPayloadCache.LibConcRailingPayloadRecord.Current))
			{
				SysError.Add("Failed to create new DoLibConcreteRailing class in DoLibConcreteRailingManager!");
				return null;
			}
			
			//set common external reference service
			IDoExternalReferenceService externalReferenceService = new DoExternalReferenceService();
			aDataControlObject.SetExternalReferenceService(externalReferenceService);
			
			//populate domain payload map
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			// Filling the map must come before CreateInternalRelationships, which is given the
			// map.
			aDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);

			//create internal relationships
			aDataControlObject.CreateInternalRelationships(domainPayloadMap);

			//post create new processing
			if (!aDataControlObject.PostCreateNewEarly())
			{
				// Reached when early post-create processing fails; SetDefaults and the late step
				// are then skipped.
				SysError.Add("Failed to post create new early DoLibConcreteRailing class in DoLibConcreteRailingManager");
				return null;
			}

			//allow preferences to set defaults on creation
			doLibConcreteRailing.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

			//post create new processing
			if (!aDataControlObject.PostCreateNewLate())
			{
				// This step runs only after SetDefaults has applied
				// BRIDGEWare.DefaultSystemUnitId, so it sees the defaulted values.
				SysError.Add("Failed to post create new late DoLibConcreteRailing class in DoLibConcreteRailingManager");
				return null;
			}
		
			// PostCreate receives the fully built object; if it returns false, the object is
			// dropped and the caller gets null.
			if (!this.PostCreate(doLibConcreteRailing))
			{
				return null;
			}

			//return successfully created
			return doLibConcreteRailing;
		}

		#endregion

		#region DoBase

		/// <summary>
		/// Returns the same cached instance on every call after the first.
		/// </summary>
		public DoLibConcreteRailing GetTemplate()
		{
			if (m_Template != null)
			{
				return m_Template;
			}

			m_Template = new DoLibConcreteRailing();

			((IDoDataControlObject)m_Template).CreateNonPersistent();

			return m_Template;

		}

		#endregion

		#region Create from Payload Cache

		/// <summary>
		/// Create DoLibConcreteRailing from payload cache.
		/// </summary>
		protected DoLibConcreteRailing CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
		{
			// The cast throws InvalidCastException for a cache of any other type.
			AbwLibConcRailingPayloadCache aPayloadCache = (AbwLibConcRailingPayloadCache)payloadCache; 
			AbwLibConcRailingPayloadRecord aPayloadRecord = aPayloadCache.LibConcRailingPayloadRecord; 

			//create domain from database values
			var doLibConcreteRailing = new DoLibConcreteRailing();
			IDoDataControlObject aDataControlObject = doLibConcreteRailing;

			// This path builds from an existing record with Create; unlike Create() above, it
			// makes no privilege check, calls no hooks and applies no defaults.
			if (!aDataControlObject.Create(payloadCache, aPayloadRecord.Current))
			{
				SysError.Add("Failed to create DoLibConcreteRailing in DoLibConcreteRailingManager!");
				return null;
			}

            //set common external reference service
            IDoExternalReferenceService externalReferenceService = new DoExternalReferenceService();
            // Each object gets its own new service instance.
            aDataControlObject.SetExternalReferenceService(externalReferenceService);

            //populate domain payload map
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			aDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);

			//create internal relationships
			aDataControlObject.CreateInternalRelationships(domainPayloadMap);

            //return successful
			return doLibConcreteRailing;

		}

		#endregion

	}

}

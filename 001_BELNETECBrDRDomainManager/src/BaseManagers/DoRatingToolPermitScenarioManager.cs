/*
 * Base manager for rating tool permit scenario domain objects. Subclasses implement retrieve,
 * save, delete and DeleteAll. This class supplies Create for new scenarios, a lazily built
 * template, and construction from a payload cache. Create checks privilege 31, then runs the
 * PreCreate hook and builds a new payload cache with its own hook. Next it creates the object from
 * the record's current row, attaches a service, fills the payload map and builds relationships.
 * Finally it runs early post-create processing, applies defaults in the default system unit, then
 * runs late processing and PostCreate; any failing step returns null.
 */
using System.Collections.Generic;

using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload;
using BELNETEC.brdr.DB.Base;
using BELNETEC.BrDR.Sys.Preference;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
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
	/// Manager class to contain collection of Domain RatingToolPermitScenario.
	/// </summary>
	public abstract class DoRatingToolPermitScenarioManager : DoManagerBase
	{
		#region Data Mambers

		/// <summary>
		/// Null until GetTemplate first runs; afterwards every caller shares this instance.
		/// </summary>
		protected DoRatingToolPermitScenario m_Template;

		#endregion


		#region Commands

		/// <summary>
		/// Removes every scenario at once; the result reports success.
		/// </summary>
		public abstract bool DeleteAll();
		public abstract DoRatingToolPermitScenario Retrieve(int iScenarioId);
		public abstract IReadOnlyList<DoRatingToolPermitScenario> RetrieveAll();
		public abstract bool Save(DoRatingToolPermitScenario doRatingToolPermitScenario);
		public abstract bool Delete(int iScenarioId);

		/// <summary>
		/// Create a new Domain RatingToolPermitScenario.
		/// </summary>
		/// <returns>new Domain RatingToolPermitScenario; if failure, null</returns>
		public DoRatingToolPermitScenario Create()
		{
			// Checked before any hook or object is created; a refused user gets a SysError message
			// naming privilege 31 and a null result.
			if (!SysSecurity.CanCreate(31))
			{
				SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(31) + " create privilege for DoRatingToolPermitScenario");
				return null;
			}

			// When the PreCreate or PostCreatePayloadCache hook returns false, Create returns null
			// without adding a message itself.
			if (!this.PreCreate())
			{
				return null;
			}

			//create payload cache and initialized with new keys
			AbwRatingToolPermScenarioPayloadCache aPayloadCache = new AbwRatingToolPermScenarioPayloadCache();

			if (!this.PostCreatePayloadCache(aPayloadCache))
			{
				return null;
			}

			//create domain from payload cache
			var doRatingToolPermitScenario = new DoRatingToolPermitScenario();
			IDoDataControlObject aDataControlObject = doRatingToolPermitScenario;

			// CreateNew is used because the cache was just made with new keys, unlike Create in
			// CreateDomainFromPayloadCache.
			if (!aDataControlObject.CreateNew(aPayloadCache, aPayloadCache.RatingToolPermScenarioPayloadRecord.Current))
			{
				SysError.Add("Failed to create new DoRatingToolPermitScenario class in DoRatingToolPermitScenarioManager!");
				return null;
			}
			
			//set common external reference service
			IDoExternalReferenceService externalReferenceService = new DoExternalReferenceService();
			aDataControlObject.SetExternalReferenceService(externalReferenceService);
			
			//populate domain payload map
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			// The map must be populated before CreateInternalRelationships, which consumes it.
			aDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);

			//create internal relationships
			aDataControlObject.CreateInternalRelationships(domainPayloadMap);

			//post create new processing
			if (!aDataControlObject.PostCreateNewEarly())
			{
				// An early post-create failure skips SetDefaults and all later steps.
				SysError.Add("Failed to post create new early DoRatingToolPermitScenario class in DoRatingToolPermitScenarioManager");
				return null;
			}

			//allow preferences to set defaults on creation
			doRatingToolPermitScenario.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

			//post create new processing
			if (!aDataControlObject.PostCreateNewLate())
			{
				// Late processing runs only after defaults were applied with
				// BRIDGEWare.DefaultSystemUnitId.
				SysError.Add("Failed to post create new late DoRatingToolPermitScenario class in DoRatingToolPermitScenarioManager");
				return null;
			}
		
			// PostCreate is the last hook; if it returns false the built scenario is discarded.
			if (!this.PostCreate(doRatingToolPermitScenario))
			{
				return null;
			}

			//return successfully created
			return doRatingToolPermitScenario;
		}

		#endregion

		#region DoBase

		/// <summary>
		/// Builds the template once with CreateNonPersistent and then returns that same instance on
		/// later calls.
		/// </summary>
		public DoRatingToolPermitScenario GetTemplate()
		{
			if (m_Template != null)
			{
				return m_Template;
			}

			m_Template = new DoRatingToolPermitScenario();

			((IDoDataControlObject)m_Template).CreateNonPersistent();

			return m_Template;

		}

		#endregion

		#region Create from Payload Cache

		/// <summary>
		/// Create DoRatingToolPermitScenario from payload cache.
		/// </summary>
		protected DoRatingToolPermitScenario CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
		{
			// The cast throws InvalidCastException if the cache is not of this type.
			AbwRatingToolPermScenarioPayloadCache aPayloadCache = (AbwRatingToolPermScenarioPayloadCache)payloadCache; 
			AbwRatingToolPermScenarioPayloadRecord aPayloadRecord = aPayloadCache.RatingToolPermScenarioPayloadRecord; 

			//create domain from database values
			var doRatingToolPermitScenario = new DoRatingToolPermitScenario();
			IDoDataControlObject aDataControlObject = doRatingToolPermitScenario;

			// Loads from an existing record with Create, skipping the privilege check, hooks and
			// defaults used by Create(); on failure it logs and returns null.
			if (!aDataControlObject.Create(payloadCache, aPayloadRecord.Current))
			{
				SysError.Add("Failed to create DoRatingToolPermitScenario in DoRatingToolPermitScenarioManager!");
				return null;
			}

            //set common external reference service
            IDoExternalReferenceService externalReferenceService = new DoExternalReferenceService();
            // Each domain object gets its own new service instance.
            aDataControlObject.SetExternalReferenceService(externalReferenceService);

            //populate domain payload map
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			aDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);

			//create internal relationships
			aDataControlObject.CreateInternalRelationships(domainPayloadMap);

            //return successful
			return doRatingToolPermitScenario;

		}

		#endregion

	}

}

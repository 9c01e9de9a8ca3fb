using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers {
	/// <summary>
	/// Abstract base for grading rule agency managers; subclasses supply lookup, save, delete and
	/// name checks, while this class builds new, template and loaded instances.
	/// </summary>
	public abstract class DoLibTimberGradingRuleAgencyManager : DoManagerBase {
		/// <summary>
		/// Lazily built by GetTemplate and then reused, so every caller shares the same
		/// non-persistent instance.
		/// </summary>
		protected DoLibTimberGradingRuleAgency m_Template;

		/// <summary>
		///    Gets a DoLibTimberGradingRuleAgency from an integer.
		/// </summary>
		/// <returns>DoLibTimberGradingRuleAgency.</returns>
		/// <param name="iTimberGradingRuleAgencyId">the unique id used to look up the instance.</param>
		public abstract DoLibTimberGradingRuleAgency Retrieve( int iTimberGradingRuleAgencyId );

		/// <summary>
		///    Gets a DoLibTimberGradingRuleAgency from a string.
		/// </summary>
		/// <returns>DoLibTimberGradingRuleAgency.</returns>
		/// <param name="sName">The name of the instance to retrieve.</param>
		public abstract DoLibTimberGradingRuleAgency RetrieveByName( string sName );

		/// <summary>
		///    Get all DoLibTimberGradingRuleAgency items.
		/// </summary>
		/// <returns>IReadOnlyList of DoLibTimberGradingRuleAgency.</returns>
		public abstract IReadOnlyList<DoLibTimberGradingRuleAgency> RetrieveAll();

		/// <summary>
		///    Save an instance of DoLibTimberGradingRuleAgency
		/// </summary>
		/// <returns>true if the save was successful</returns>
		public abstract bool Save( DoLibTimberGradingRuleAgency doLibTimberGradingRuleAgency );

		/// <summary>
		///    Delete an instance of DoLibTimberGradingRuleAgency by its id
		/// </summary>
		/// <returns>true if the delete was successful</returns>
		public abstract bool Delete( int iTimberGradingRuleAgencyId );

	/// <summary>
	///    Determine if the given name is unique.
	/// </summary>
	/// <returns>true if the name is not found.</returns>
		public abstract bool IsUniqueName( string sName );

	/// <summary>
	///    Determine if the given name is unique, except for the given id.
	/// </summary>
	/// <returns>true if the name is not found.</returns>
		public abstract bool IsUniqueName( string sName, int iTimberGradingRuleAgencyId );

		/// <summary>
		///    Find a unique name from a base string
		/// </summary>
		/// <returns>a unique name as a string</returns>
		/// <param name="sName">the base string</param>
		public abstract string FindUniqueName(string sName, DoLibTimberGradingRuleAgency doLibTimberGradingRuleAgency );

		/// <summary>
		/// Returns null on any failure; every failure path except a false PreCreate or
		/// PostCreatePayloadCache adds a SysError message here, so callers should check for null
		/// rather than expect an exception.
		/// </summary>
		public DoLibTimberGradingRuleAgency Create() {
			// The permission check runs first so nothing is built for a user without create
			// privilege 8.
			if ( !SysSecurity.CanCreate( 8 ) ) {
				SysError.Add( "User does not have " + SysSecurity.GetPrivilegeName( 8 ) + " create privilege for DoLibTimberGradingRuleAgency" );
				return null;
			}
			// PreCreate and PostCreatePayloadCache are hooks on DoManagerBase; a false from either
			// stops creation without an error message added here.
			if ( !PreCreate() ) {
				return null;
			}
			var rPayloadCache = new AbwLibTimberGradRuleAgncyPayloadCache();
			if ( !PostCreatePayloadCache( rPayloadCache ) ) {
				return null;
			}
			var rDo = new DoLibTimberGradingRuleAgency();
			IDoDataControlObject rDataControlObj = rDo;
			// The new object is bound to the Current record of the fresh payload cache, so the
			// cache must exist before this call.
			if (!rDataControlObj.CreateNew( rPayloadCache, rPayloadCache.LibTimberGradRuleAgncyPayloadRecord.Current )) {
				SysError.Add("Failed to create new DoLibTimberGradingRuleAgency class in DoLibTimberGradingRuleAgencyManager!");
				return null;
			}

      // The external reference service is attached before the relationship map is built, in the
      // same order used when loading.
      var rExternalReferenceService = new DoExternalReferenceService();
      rDataControlObj.SetExternalReferenceService(rExternalReferenceService);

      var rDomainPayloadMap = new DoDomainPayloadMap();
      rDataControlObj.PopulateDomainPayloadMap( rDomainPayloadMap );
      rDataControlObj.CreateInternalRelationships(rDomainPayloadMap);

      // Defaults are set between the early and late post-create steps, so the early step sees an
      // object without defaults and the late step sees one with them.
      if (!rDataControlObj.PostCreateNewEarly()) {
        SysError.Add("Failed to post create new early DoLibTimberGradingRuleAgency class in DoLibTimberGradingRuleAgencyManager");
        return null;
      }
			rDo.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
      if (!rDataControlObj.PostCreateNewLate()) {
        SysError.Add("Failed to post create new late DoLibTimberGradingRuleAgency class in DoLibTimberGradingRuleAgencyManager");
        return null;
      }
			// PostCreate is the last hook and can still reject the fully built object.
			if ( !PostCreate( rDo ) ) {
				return null;
			}
			return rDo;
		}

		/// <summary>
		///    Get an instance to use as a template
		/// </summary>
		/// <returns>DoLibTimberGradingRuleAgency</returns>
		public DoLibTimberGradingRuleAgency GetTemplate() {
			// Once built, the template is returned as is; later changes to it are seen by all
			// callers.
			if ( m_Template != null ) {
				return m_Template;
			}
			m_Template = new DoLibTimberGradingRuleAgency();
			(( IDoDataControlObject ) m_Template).CreateNonPersistent();
			return m_Template;
		}

		/// <summary>
		///		Create a new DoLibTimberGradingRuleAgency and its data from its payload
		///		cache and payload, with no external reference Service.
		/// </summary>
		/// <returns>
		///		The newly created DoLibTimberGradingRuleAgency or null.
		/// </returns>
		/// <param name="payloadCache">The payload cache.</param>
		protected DoLibTimberGradingRuleAgency CreateDomainFromPayloadCache( PayloadCacheBase payloadCache ) {
			// The cast throws if the cache is not an AbwLibTimberGradRuleAgncyPayloadCache, so
			// callers must pass the matching cache type.
			var rPayloadRecordBase = (( AbwLibTimberGradRuleAgncyPayloadCache ) payloadCache).LibTimberGradRuleAgncyPayloadRecord;

			var rDo = new DoLibTimberGradingRuleAgency();
			IDoDataControlObject rDataControlObj = rDo;
			// Create, not CreateNew, binds the object to an existing record; there is no
			// permission check or defaults step on this load path.
			if ( !rDataControlObj.Create( payloadCache, rPayloadRecordBase.Current ) ) {
				SysError.Add( "Failed to create DoLibTimberGradingRuleAgency in DoLibTimberGradingRuleAgencyManager!" );
				return null;
			}

      var rExternalReferenceService = new DoExternalReferenceService();
      rDataControlObj.SetExternalReferenceService(rExternalReferenceService);

			var rDomainPayloadMap = new DoDomainPayloadMap();
			rDataControlObj.PopulateDomainPayloadMap( rDomainPayloadMap );
			rDataControlObj.CreateInternalRelationships(rDomainPayloadMap);

			return rDo;
		}
	}
}

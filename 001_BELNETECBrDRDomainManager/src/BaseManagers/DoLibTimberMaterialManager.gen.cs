using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers {
	/// <summary>
	/// Abstract base for timber material managers; DoLibTimberMaterial is created only through
	/// subtypes, and DoLibTimberSawnMaterial is the only one handled here.
	/// </summary>
	public abstract class DoLibTimberMaterialManager : DoManagerBase {
	  /// <summary>
	  ///    DoLibTimberMaterial template dictionary for the DoLibTimberMaterialManager.
	  /// </summary>
		protected Dictionary<Type, DoLibTimberMaterial> m_TemplateMap = new Dictionary<Type, DoLibTimberMaterial>();

		/// <summary>
		///    Gets a DoLibTimberMaterial from an integer.
		/// </summary>
		/// <returns>DoLibTimberMaterial.</returns>
		/// <param name="iTimberMatlId">the unique id used to look up the instance.</param>
		public abstract DoLibTimberMaterial Retrieve( int iTimberMatlId );

		/// <summary>
		///    Gets a DoLibTimberMaterial from a string.
		/// </summary>
		/// <returns>DoLibTimberMaterial.</returns>
		/// <param name="sName">The name of the instance to retrieve.</param>
		public abstract DoLibTimberMaterial RetrieveByName( string sName );

		/// <summary>
		///    Get all DoLibTimberMaterial items.
		/// </summary>
		/// <returns>IReadOnlyList of DoLibTimberMaterial.</returns>
		public abstract IReadOnlyList<DoLibTimberMaterial> RetrieveAll();

		/// <summary>
		///    Save an instance of DoLibTimberMaterial
		/// </summary>
		/// <returns>true if the save was successful</returns>
		public abstract bool Save( DoLibTimberMaterial doLibTimberMaterial );

		/// <summary>
		///    Delete an instance of DoLibTimberMaterial by its id
		/// </summary>
		/// <returns>true if the delete was successful</returns>
		public abstract bool Delete( int iTimberMatlId );

	/// <summary>
	///    Determine if the given name is unique.
	/// </summary>
	/// <returns>true if the name is not found.</returns>
		public abstract bool IsUniqueName( string sName );

	/// <summary>
	///    Determine if the given name is unique, except for the given id.
	/// </summary>
	/// <returns>true if the name is not found.</returns>
		public abstract bool IsUniqueName( string sName, int iTimberMatlId );

		/// <summary>
		///    Find a unique name from a base string
		/// </summary>
		/// <returns>a unique name as a string</returns>
		/// <param name="sName">the base string</param>
		public abstract string FindUniqueName(string sName, DoLibTimberMaterial doLibTimberMaterial );

		/// <summary>
		/// T picks the subtype to build; any T other than DoLibTimberSawnMaterial adds an error and
		/// returns null.
		/// </summary>
		public T Create<T>() where T : DoLibTimberMaterial {
			// Permission is checked before the subtype is resolved, so an unsupported T with no
			// privilege reports only the privilege error.
			if ( !SysSecurity.CanCreate( 8 ) ) {
				SysError.Add( "User does not have " + SysSecurity.GetPrivilegeName( 8 ) + " create privilege for DoLibTimberMaterial" );
				return default(T);
			}
			if ( !PreCreate() ) {
				return default(T);
			}
			var rPayloadCache = new AbwLibMatlTimberPayloadCache();
			if ( !PostCreatePayloadCache( rPayloadCache ) ) {
				return default(T);
			}
			DoLibTimberMaterial rDo = null;
			// The exact type is compared, so a class derived from DoLibTimberSawnMaterial is
			// rejected rather than built.
			if (typeof(T) == typeof(DoLibTimberSawnMaterial)) {
			  rDo = new DoLibTimberSawnMaterial();
			}
			else {
			  SysError.Add("Unable to create new subtype class " + typeof(T).Name + " in DoLibMatlTimberManager");
			  return default(T);
			}
			IDoDataControlObject rDataControlObj = rDo;
			// All subtypes share one AbwLibMatlTimberPayloadCache; the subtype changes only the
			// domain class, not the payload.
			if (!rDataControlObj.CreateNew( rPayloadCache, rPayloadCache.LibMatlTimberPayloadRecord.Current )) {
				SysError.Add("Failed to create new DoLibTimberMaterial class in DoLibTimberMaterialManager!");
				return default(T);
			}

      var rExternalReferenceService = new DoExternalReferenceService();
      rDataControlObj.SetExternalReferenceService(rExternalReferenceService);

      var rDomainPayloadMap = new DoDomainPayloadMap();
      rDataControlObj.PopulateDomainPayloadMap( rDomainPayloadMap );
      rDataControlObj.CreateInternalRelationships(rDomainPayloadMap);

      if (!rDataControlObj.PostCreateNewEarly()) {
        SysError.Add("Failed to post create new early DoLibTimberMaterial class in DoLibTimberMaterialManager");
        return default(T);
      }
			// Defaults are set between the early and late post-create steps, as in the grading
			// rule agency manager.
			rDo.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
      if (!rDataControlObj.PostCreateNewLate()) {
        SysError.Add("Failed to post create new late DoLibTimberMaterial class in DoLibTimberMaterialManager");
        return default(T);
      }
			if ( !PostCreate( rDo ) ) {
				return default(T);
			}
			// The object cast lets the base-typed rDo be returned as T; it holds because rDo was
			// built from T.
			return (T)(object)rDo;
		}

		/// <summary>
		///    Gets the type of instance asked for.
		/// </summary>
		/// <typeparam name="T">any type in the type abstraction.</typeparam>
		/// <returns>DoLibTimberMaterial.</returns>
		public T GetTemplate<T>() where T : DoLibTimberMaterial {
			// Templates are cached per requested type, so each subtype gets its own shared,
			// non-persistent instance.
			if ( m_TemplateMap.ContainsKey( typeof( T ) ) ) {
				return (T)(object)m_TemplateMap[ typeof( T ) ];
			}
			DoLibTimberMaterial rTemplate = null;
			if ( typeof( T ) == typeof( DoLibTimberSawnMaterial ) ) {
				rTemplate = new DoLibTimberSawnMaterial();
			}      
			else {
				SysError.Add( "Unable to get new subtype template class [" + typeof( T ).Name + "] of the DoLibTimberMaterial class."  );
				return default(T);
			}
			// The template is added to the map before CreateNonPersistent runs, so an exception
			// there leaves a half-built template that later calls return.
			m_TemplateMap.Add(typeof( T ), rTemplate );
			(( IDoDataControlObject ) rTemplate).CreateNonPersistent();
			return (T)(object)rTemplate;
		}

		/// <summary>
		///		Create a new DoLibTimberMaterial and its data from its payload
		///		cache and payload, with no external reference Service.
		/// </summary>
		/// <returns>
		///		The newly created DoLibTimberMaterial or null.
		/// </returns>
		/// <param name="payloadCache">The payload cache.</param>
		protected DoLibTimberMaterial CreateDomainFromPayloadCache( PayloadCacheBase payloadCache ) {
			// The cast throws if the cache is not an AbwLibMatlTimberPayloadCache.
			var rPayloadRecordBase = (( AbwLibMatlTimberPayloadCache ) payloadCache).LibMatlTimberPayloadRecord;

			var rPayload = rPayloadRecordBase.Current;
			Type rSubtype = null;
			// The stored type code picks the subtype; 35801 maps to DoLibTimberSawnMaterial and
			// any other code adds an error and returns null.
			if ( rPayload.LibMatlTimberType == 35801 ) {
				rSubtype = typeof( DoLibTimberSawnMaterial );
			}
			else {
				SysError.Add( "Unable to create new subtype class [" + rPayload.LibMatlTimberType  + "] of the DoLibTimberMaterial class." );
				return null;
			}

			DoLibTimberMaterial rDo = null;
			// A second check that maps the chosen subtype to its class, so each new subtype must
			// be added in both places.
			if ( rSubtype == typeof( DoLibTimberSawnMaterial ) ) {
				rDo = new DoLibTimberSawnMaterial();
			}      
			else {
				SysError.Add( "Unable to create new subtype class [" + rSubtype.Name  + "] of the DoLibTimberMaterial class." );
				return null;
			}

			IDoDataControlObject rDataControlObj = rDo;
			if ( !rDataControlObj.Create( payloadCache, rPayloadRecordBase.Current ) ) {
				SysError.Add( "Failed to create DoLibTimberMaterial in DoLibTimberMaterialManager!" );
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

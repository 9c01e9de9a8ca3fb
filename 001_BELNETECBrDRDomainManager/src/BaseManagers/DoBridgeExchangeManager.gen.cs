namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// 
    /// Declarations of methods available in all Domain Managers.		
    /// Go to the derived manager to write any methods that are unique		
    /// to this Domain Object.	
    /// 
    /// </summary>

    using System;
    using System.Collections.Generic;

    using BELNETEC.BrDR.Domain.Bridge;
    using BELNETEC.BrDR.Payload;
    using BELNETEC.BrDR.Payload.Cache;
    using BELNETEC.BrDR.Payload.Bridge;
    using BELNETEC.BrDR.Payload.Addendum;
    using BELNETEC.BrDR.Sys;
    using BELNETEC.BrDR.Sys.Error;
    using BELNETEC.BrDR.Sys.Gateway;
    using BELNETEC.BrDR.Sys.Security;

    public abstract class DoBridgeExchangeManager : DoManagerBase
    {
        /// <summary>
        /// Abstract lookups are left to the derived manager.
        /// </summary>
        public abstract IReadOnlyList<DoBridgeExchange> RetrieveByBridgeId(int bridgeId);

        public abstract DoBridgeExchange RetrieveLatestExchangeRecord(int iBridgeId);

		/// <summary>
		/// Retrieve data and return a domain object
		/// </summary>
		public abstract DoBridgeExchange Retrieve(int iBridgeExchangeId );

		/// <summary>
		/// Retrieve all data and return a list of domain objects
		/// </summary>
		public abstract IReadOnlyList<DoBridgeExchange> RetrieveAll();

		/// <summary>
		/// Save the DoBridgeExchange.
		/// </summary>

		public abstract bool Save(DoBridgeExchange doBridgeExchange );

		/// <summary>
		/// Delete the DoBridgeExchange.
		/// </summary>
		public abstract bool Delete(int iBridgeExchangeId );

		/// <summary>
		/// Create a new entity in memory only.
		/// </summary>
		public DoBridgeExchange Create()
		{
			// Privilege is checked before any hook or allocation, so a user without create rights
			// never reaches PreCreate or the payload cache. Failure adds an error and returns
			// null.
			if (!SysSecurity.CanCreate( SysPrivilege.pvBridgeExchange ))
			{
				SysError.Add( "User does not have " + SysSecurity.GetPrivilegeName( SysPrivilege.pvBridgeExchange) + " create privilege for DoBridgeExchange" );
				return null;
			} 

			// Allow derived implementation to allow/disallow a create.
			if (!PreCreate() )
			{
				return null;
			}

			AbwBridgeExchangePayloadCache oPayCache = new AbwBridgeExchangePayloadCache();

			// Allow derived implementation to allow/disallow a create.
			if (!PostCreatePayloadCache( oPayCache ) )
			{
				return null;
			}

			// Create, Set Defaults, and Initialize the internally generated Domain Object.
			DoBridgeExchange oDoBridgeExchange = (DoBridgeExchange) new DoBridgeExchange();
            IDoDataControlObject ddco = (IDoDataControlObject)oDoBridgeExchange;
            // The new domain object is bound to the cache's current record. Any later step that
            // fails returns null, and the half-built object and cache are dropped.
            if (!ddco.CreateNew(oPayCache, oPayCache.BridgeExchangePayloadRecord.Current))
			{
				SysError.Add( "Failed to create new DoBridgeExchange class in DoBridgeExchangeManager!"  );
				return null;
			}

            IDoExternalReferenceService extRefService = new DoExternalReferenceService();
            ddco.SetExternalReferenceService(extRefService);

            // The payload map must be populated before internal relationships are built, since
            // CreateInternalRelationships reads from it.
            DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
            ddco.PopulateDomainPayloadMap(domainPayloadMap);
            ddco.CreateInternalRelationships(domainPayloadMap);

			if (!ddco.PostCreateNewEarly())
			{
				SysError.Add( "Failed to post create new early DoBridgeExchange class in DoBridgeExchangeManager"  );
				return null;
			}

			// Defaults come between the early and late post-create steps, so the late step sees
			// the default system unit already applied.
			oDoBridgeExchange.SetDefaults( BRIDGEWare.DefaultSystemUnitId );

            if (!ddco.PostCreateNewLate())
            {
                SysError.Add("Failed to post create new late DoBridgeExchange class in DoBridgeExchangeManager");
                return null;
            }

            // Allow derived manager implementation to allow/disallow a create.
            if (!PostCreate(oDoBridgeExchange) )
			{
				return null;
			}

			return oDoBridgeExchange;
		}

 	    /// <summary>
 	    /// Rebuilds a domain object from stored data instead of making a new one. It uses Create
 	    /// rather than CreateNew and runs no privilege check, hooks, defaults or post-create steps.
 	    /// The cache must be an AbwBridgeExchangePayloadCache, or the cast throws.
 	    /// </summary>
 	    protected DoBridgeExchange CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
		{
			AbwBridgeExchangePayloadRecord oPayloadRecord = ( (AbwBridgeExchangePayloadCache) payloadCache).BridgeExchangePayloadRecord;

			// Create and Initialize Domain Object
			DoBridgeExchange oDoBridgeExchange = new DoBridgeExchange( );
            IDoDataControlObject ddco = (IDoDataControlObject)oDoBridgeExchange;
            if (!ddco.Create(payloadCache, oPayloadRecord.Current))
			{
				SysError.Add( "Failed to create DoBridgeExchange in DoBridgeExchangeManager!" );
				return null;
			}

            IDoExternalReferenceService extRefService = new DoExternalReferenceService();
            ddco.SetExternalReferenceService(extRefService);

            DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
            ddco.PopulateDomainPayloadMap(domainPayloadMap);
            ddco.CreateInternalRelationships(domainPayloadMap);

			return oDoBridgeExchange;
		}
	}
}

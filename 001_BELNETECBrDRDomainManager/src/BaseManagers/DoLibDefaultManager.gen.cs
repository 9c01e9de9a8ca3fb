using System.Collections.Generic;
using System.Linq;
using PLUSManaged;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Data;
using BELNETEC.BrDR.Payload.Cache.Database;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.Persistence;
using BELNETEC.BrDR.Payload.Persistence.Database;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.Interface;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager;


namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
   /// <summary> 
   /// Library DefaultOptionDataClass is the default unit systems (US or SI) and lrfr live load. 
   /// Only ONE record is in the Default Option Table. 
   /// </summary>
	public abstract class DoLibDefaultManager : DoManagerBase
   {
      /// <summary>
      /// Cached result of GetTemplate; built once on first call and reused for the life of this
      /// manager.
      /// </summary>
      protected DoLibDefault m_Template;
      /// <summary> 
      ///  Default Constructor used for base manager class. 
      /// </summary>
      protected DoLibDefaultManager() {  }

      /// <summary>  Until we have a need for multiple library configurations, get the current configuration. </summary>
      public DoLibDefault Retrieve()
      {
         // ElementAt(0) throws if RetrieveAll returns an empty list, so the option table must hold
         // at least one record before Retrieve is called.
         return RetrieveAll().ElementAt(0);
      }

      public abstract System.Collections.Generic.IReadOnlyList<DoLibDefault> RetrieveAll();

      /// <summary>  Creates a new DoLibDefault.  May return null.  </summary>
      /// <returns>A  DoLibDefault. </returns>
      public DoLibDefault Create()
      {
         // Is Create allowed?
         if ( !SysSecurity.CanCreate((int)ePrivilege.OPTION_TABLE_PRIV) )
         {
            // A missing privilege is reported through SysError and null is returned; no exception
            // is thrown.
            SysError.Add( @"User does not have " + SysSecurity.GetPrivilegeName((int)ePrivilege.OPTION_TABLE_PRIV) + " create privilege for DoLibDefault" );
            return null;
         }

         // PreCreate runs before any payload cache exists, so a derived class can veto creation
         // without cleanup.
         if ( !PreCreate() )
         {
            return null;
         }

         // Create the Payload Cache
         AbwLibDefaultPayloadCache payloadCache = new AbwLibDefaultPayloadCache();

         // The derived class may fill or adjust the empty payload cache here, before the domain
         // object reads its current record.
         if ( !PostCreatePayloadCache(payloadCache) )
         {
            return null;
         }

         // Create filled domain class from the payload cache.
         DoLibDefault newDO = new BELNETEC.BrDR.Domain.Library.DoLibDefault();
         IDoDataControlObject controlObject = newDO as IDoDataControlObject;
         // The domain object is bound to the cache's current record; every later step works on
         // this binding.
         if ( !controlObject.CreateNew(payloadCache, payloadCache.LibDefaultPayloadRecord.Current) )
         {
            SysError.Add( @"Failed to create new DoLibDefault class in DoLibDefaultManager!" );
            return null;
         }

         // doLibDefaultData external reference service
         DoExternalReferenceService referenceService = new DoExternalReferenceService();
         // The reference service is set before relationships are built, in case building them
         // needs external lookups.
         controlObject.SetExternalReferenceService(referenceService);

         // Fill instantiated domain and model with internal project control data relationships
         DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
         controlObject.PopulateDomainPayloadMap(domainPayloadMap);
         // The payload map must be fully populated before internal relationships are created from
         // it.
         controlObject.CreateInternalRelationships(domainPayloadMap);

         if ( !controlObject.PostCreateNewEarly() )
         {
            SysError.Add( @"Failed to post create new early DoLibDefault class in DoLibDefaultManager" );
            return null;
         }

         // Defaults are applied between the early and late post-create hooks, so the late hook
         // sees the default unit system already set.
         newDO.SetDefaults( BRIDGEWare.DefaultSystemUnitId );

         if ( !controlObject.PostCreateNewLate() )
         {
            SysError.Add( @"Failed to post create new late DoLibDefault class in DoLibDefaultManager" );
            return null;
         }

         // Every failure path returns null, so callers must check the result rather than catch an
         // exception.
         if ( !PostCreate(newDO) )
         {
            return null;
         }

         return newDO;
      }

      public DoLibDefault GetTemplate()
      {
         // The cast to object forces a plain reference comparison, bypassing any overloaded
         // equality operator on DoLibDefault.
         if ( (object)m_Template != null )
            return m_Template;
         
         // The template is non-persistent, so it is never tied to a payload cache or saved.
         m_Template = new DoLibDefault();
         (m_Template as IDoDataControlObject).CreateNonPersistent();
         return m_Template;
      }

      public abstract bool Save(DoLibDefault doLibDefault);

      /// <summary> 
      ///  Helper function to create a Domain from a Payload Cache.  
      /// </summary>
      protected DoLibDefault CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
      {
      #region Setup
         // The cast throws InvalidCastException if the cache is not an AbwLibDefaultPayloadCache.
         AbwLibDefaultPayloadRecord record = ((AbwLibDefaultPayloadCache)payloadCache).LibDefaultPayloadRecord;
         DoLibDefault newDO = new BELNETEC.BrDR.Domain.Library.DoLibDefault();
         IDoDataControlObject controlObject = newDO as IDoDataControlObject;
         #endregion
         
         // Create
         if ( !controlObject.Create(payloadCache, record.Current) )
         {
            SysError.Add( @"Failed to create DoLibDefault in DoLibDefaultManager!" );
            return null;
         }

         // Ability to set domain's external reference service
         DoExternalReferenceService referenceService = new DoExternalReferenceService();
         controlObject.SetExternalReferenceService(referenceService);

         // Fill instantiated domain and model with internal project control data relationships
         DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
         controlObject.PopulateDomainPayloadMap(domainPayloadMap);
         controlObject.CreateInternalRelationships(domainPayloadMap);

         return newDO;
      }
   }
}

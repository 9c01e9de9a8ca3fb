using System.Collections.Generic;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
   /// <summary>
   /// Base class for DoLibTimberSpeciesManager. This implements template and
   /// create object management strategies.
   /// </summary>
   public abstract class DoLibTimberSpeciesManager : DoManagerBase
   {
      #region Members
      /// <summary>
      /// This class is meant as an Abstract base class to manage
      /// retrieving a DoLibTimberSpecies class instance
      /// from the appropriate repository.  Derived classes will
      /// implement the actual retrieval.  As an abstract class, concrete
      /// instances of this class cannot be instantiated w/o defining the
      /// missing functionality.
      /// </summary>
      protected DoLibTimberSpecies m_Template;
      #endregion

      #region Methods

      /// <summary>
      /// Retrieve the DoLibTimberSpecies instance
      /// given an compatible domain object id to look for.
      /// </summary>
      /// <param name="iTimberSpeciesId">The id of the DoLibTimberSpecies</param>
      /// <returns>
      /// The requested DoLibTimberSpecies or null if the 
      /// DoLibTimberSpecies is not found.
      /// </returns>
      public abstract DoLibTimberSpecies Retrieve(int iTimberSpeciesId);


      /// <summary>
      /// Retrieves the DoLibTimberSpecies by name.
      /// </summary>
      /// <param name="sName"></param>
      /// <returns></returns>
      public abstract DoLibTimberSpecies RetrieveByName(string sName);

      /// <summary>
      /// This method is used to obtain all object of DoLibTimberSpecies.
      /// </summary>
      /// <returns>The fully populated list of DoLibTimberSpecies</returns>
      public abstract IReadOnlyList<DoLibTimberSpecies> RetrieveAll();

      /// <summary>
      /// Save the DoLibTimberSpecies to the persistent store
      /// </summary>
      /// <param name="doLibTimberSpecies"></param>
      /// <returns>success</returns>
      public abstract bool Save(DoLibTimberSpecies doLibTimberSpecies);

      /// <summary>
      /// Deletes this object from persistent store by Id
      /// </summary>
      /// <param name="iTimberSpeciesId">id of the object to be deleted</param>
      /// <returns>success</returns>
      public abstract bool Delete(int iTimberSpeciesId);

      /// <summary>
      /// Determines if the specified Name is unique (used for create or name changes)
      /// </summary>
      /// <param name="sName"></param>
      /// <returns></returns>
      public abstract bool IsUniqueName(string sName);

      /// <summary>
      /// Determines if the specified Name is unique (used for create or name changes)
      /// </summary>
      /// <param name="sName"></param>
      /// <param name="iTimberSpeciesId">Id of the library item that is seeking create or name change - used to get around needing itself requiring uniqueness.</param>
      /// <returns></returns>
      public abstract bool IsUniqueName(string sName, int iTimberSpeciesId);

      /// <summary>
      /// Finds a unique name from the input sName
      /// </summary>
      /// <param name="sName"></param>
      /// <param name="doLibTimberSpecies"></param>
      /// <returns></returns>
      public abstract string FindUniqueName(string sName, DoLibTimberSpecies doLibTimberSpecies);

      /// <summary>
      /// Create a new fully populated DoLibTimberSpecies instance
      /// according to the business rules.
      /// </summary>
      /// <returns>A new instance of DoLibTimberSpecies</returns>
      public DoLibTimberSpecies Create()
      {
         // Verify the user has permission to create
         if (!SysSecurity.CanCreate(8))
         {
            // Failures go to SysError and return null rather than throwing; callers check for null
            // and read the error list.
            SysError.Add(
               "User does not have " +
               SysSecurity.GetPrivilegeName(8) + " create privilege for DoLibTimberSpecies",
               "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberSpeciesManager.gen.cs", 57);
            // The privilege check comes before PreCreate so a denied user triggers no manager side
            // effects.
            return null;
         }

         // preset payload parent
         if (!PreCreate())
         {
            // PreCreate reports its own errors, so none is added here.
            return null;
         }

         // Create a new fully empty payload
         AbwLibTimberSpeciesPayloadCache cache = new AbwLibTimberSpeciesPayloadCache();

         // The hook may change the empty cache before the object binds to it; false abandons
         // creation.
         if (!PostCreatePayloadCache(cache))
         {
            return null;
         }

         // Now that we have a creation template, create the object
         DoLibTimberSpecies dobj = new DoLibTimberSpecies();
         IDoDataControlObject ddco = dobj;
         // CreateNew binds the object to the cache's current primary record; all later steps need
         // this binding.
         if (!ddco.CreateNew(cache, cache.LibTimberSpeciesPayloadRecord.Current))
         {
            SysError.Add(
                "Failed to create new DoLibTimberSpecies class in DoLibTimberSpeciesManager!",
                "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberSpeciesManager.gen.cs", 79);
            return null;
         }

         //Create the external reference service
         DoExternalReferenceService dExternalReferenceService = new DoExternalReferenceService();
         // The service is set before relationships are built, as those steps may use it.
         ddco.SetExternalReferenceService(dExternalReferenceService);

         DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
         ddco.PopulateDomainPayloadMap(doDomainPayloadMap);
         // The map must be populated before relationships read it.
         ddco.CreateInternalRelationships(doDomainPayloadMap);

         // The early hook sees the object's structure before defaults are applied.
         if (!ddco.PostCreateNewEarly())
         {
            SysError.Add(
               "Failed to post create new early DoLibTimberSpecies class in DoLibTimberSpeciesManager",
               "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberSpeciesManager.gen.cs", 97);
            return null;
         }

         // Set defaults
         dobj.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

         // The late hook runs after SetDefaults and can override default values.
         if (!ddco.PostCreateNewLate())
         {
            SysError.Add(
               "Failed to post create new late DoLibTimberSpecies class in DoLibTimberSpeciesManager",
               "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberSpeciesManager.gen.cs", 107);
            return null;
         }

         // The derived manager can veto the finished object; it is dropped without an added error.
         if (!PostCreate(dobj))
         {
            return null;
         }

         // The object is in memory only until Save is called.
         return dobj;
      }

      /// <summary>
      /// Get an instance of DoLibTimberSpecies suitable for seeding a creation dialog fields in the UI
      /// </summary>
      public DoLibTimberSpecies GetTemplate()
      {
         // Cached per manager instance; all callers share and may change the same template.
         if (m_Template != null)
         {
            return m_Template;
         }

         // The template is non-persistent and built with no permission check.
         m_Template = new DoLibTimberSpecies();
         ((IDoDataControlObject)m_Template).CreateNonPersistent();

         return m_Template;
      }

      /// <summary>
      /// Create a new instance based on the input Abw payload caches.
      /// </summary>
      /// <param name="payloadCache">The payload representation required by mapping process - we work on one object at a time.</param>
      /// <returns>A fully populated and mapped DoLibTimberSpecies instance.</returns>
      protected DoLibTimberSpecies CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
      {
         // Any cache type other than this one throws InvalidCastException here.
         AbwLibTimberSpeciesPayloadRecord primaryRecord = ((AbwLibTimberSpeciesPayloadCache)payloadCache).LibTimberSpeciesPayloadRecord;



         DoLibTimberSpecies dobj = new DoLibTimberSpecies();
         IDoDataControlObject ddco = dobj;
         // Create binds an existing stored record; no defaults or post-create hooks run.
         if (!ddco.Create(payloadCache, primaryRecord.Current))
         {
            SysError.Add(
                "Failed to create DoLibTimberSpecies in DoLibTimberSpeciesManager!",
                "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberSpeciesManager.gen.cs", 200);
            return null;
         }

         //Create the external reference service
         DoExternalReferenceService dExternalReferenceService = new DoExternalReferenceService();
         ddco.SetExternalReferenceService(dExternalReferenceService);

         DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
         ddco.PopulateDomainPayloadMap(doDomainPayloadMap);
         // Order matches Create: service, map, relationships.
         ddco.CreateInternalRelationships(doDomainPayloadMap);

         // No permission check is made, since loading is not creating.
         return dobj;
      }
      #endregion
   }
}

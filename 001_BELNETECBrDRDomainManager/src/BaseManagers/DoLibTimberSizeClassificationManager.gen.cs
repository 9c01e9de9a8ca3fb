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
   /// Base class for DoLibTimberSizeClassificationManager. This implements template and
   /// create object management strategies.
   /// </summary>
   public abstract class DoLibTimberSizeClassificationManager : DoManagerBase
   {
      #region Members
      /// <summary>
      /// This class is meant as an Abstract base class to manage
      /// retrieving a DoLibTimberSizeClassification class instance
      /// from the appropriate repository.  Derived classes will
      /// implement the actual retrieval.  As an abstract class, concrete
      /// instances of this class cannot be instantiated w/o defining the
      /// missing functionality.
      /// </summary>
      protected DoLibTimberSizeClassification m_Template;
      #endregion

      #region Methods

      /// <summary>
      /// Retrieve the DoLibTimberSizeClassification instance
      /// given an compatible domain object id to look for.
      /// </summary>
      /// <param name="iTimberSizeClassificationId">The id of the DoLibTimberSizeClassification</param>
      /// <returns>
      /// The requested DoLibTimberSizeClassification or null if the 
      /// DoLibTimberSizeClassification is not found.
      /// </returns>
      public abstract DoLibTimberSizeClassification Retrieve(int iTimberSizeClassificationId);


      /// <summary>
      /// Retrieves the DoLibTimberSizeClassification by name.
      /// </summary>
      /// <param name="sName"></param>
      /// <returns></returns>
      public abstract DoLibTimberSizeClassification RetrieveByName(string sName);

      /// <summary>
      /// This method is used to obtain all object of DoLibTimberSizeClassification.
      /// </summary>
      /// <returns>The fully populated list of DoLibTimberSizeClassification</returns>
      public abstract IReadOnlyList<DoLibTimberSizeClassification> RetrieveAll();

      /// <summary>
      /// Save the DoLibTimberSizeClassification to the persistent store
      /// </summary>
      /// <param name="doLibTimberSizeClassification"></param>
      /// <returns>success</returns>
      public abstract bool Save(DoLibTimberSizeClassification doLibTimberSizeClassification);

      /// <summary>
      /// Deletes this object from persistent store by Id
      /// </summary>
      /// <param name="iTimberSizeClassificationId">id of the object to be deleted</param>
      /// <returns>success</returns>
      public abstract bool Delete(int iTimberSizeClassificationId);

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
      /// <param name="iTimberSizeClassificationId">Id of the library item that is seeking create or name change - used to get around needing itself requiring uniqueness.</param>
      /// <returns></returns>
      public abstract bool IsUniqueName(string sName, int iTimberSizeClassificationId);

      /// <summary>
      /// Finds a unique name from the input sName
      /// </summary>
      /// <param name="sName"></param>
      /// <param name="doLibTimberSizeClassification"></param>
      /// <returns></returns>
      public abstract string FindUniqueName(string sName, DoLibTimberSizeClassification doLibTimberSizeClassification);

      /// <summary>
      /// Create a new fully populated DoLibTimberSizeClassification instance
      /// according to the business rules.
      /// </summary>
      /// <returns>A new instance of DoLibTimberSizeClassification</returns>
      public DoLibTimberSizeClassification Create()
      {
         // Verify the user has permission to create
         if (!SysSecurity.CanCreate(8))
         {
            // Reporting goes through SysError rather than an exception, so callers must treat a
            // null return as failure and read the error list for the cause; no payload or object
            // has been built yet at this point.
            SysError.Add(
               "User does not have " +
               SysSecurity.GetPrivilegeName(8) + " create privilege for DoLibTimberSizeClassification",
               "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberSizeClassificationManager.gen.cs", 57);
            // Permission is checked before PreCreate so that a user without the create privilege
            // causes no side effects in the manager.
            return null;
         }

         // preset payload parent
         if (!PreCreate())
         {
            // PreCreate reports its own failures, so no error is added here; a false result stops
            // creation before any payload cache exists.
            return null;
         }

         // Create a new fully empty payload
         AbwLibTimberSizeClassPayloadCache cache = new AbwLibTimberSizeClassPayloadCache();

         // The hook may adjust the empty cache before the domain object binds to it; a false
         // result abandons the cache, which has not yet been handed to anything.
         if (!PostCreatePayloadCache(cache))
         {
            return null;
         }

         // Now that we have a creation template, create the object
         DoLibTimberSizeClassification dobj = new DoLibTimberSizeClassification();
         IDoDataControlObject ddco = dobj;
         // CreateNew binds the object to the new cache and its current primary record; every later
         // step depends on that binding, so it has to come first.
         if (!ddco.CreateNew(cache, cache.LibTimberSizeClassPayloadRecord.Current))
         {
            SysError.Add(
                "Failed to create new DoLibTimberSizeClassification class in DoLibTimberSizeClassificationManager!",
                "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberSizeClassificationManager.gen.cs", 79);
            return null;
         }

         //Create the external reference service
         DoExternalReferenceService dExternalReferenceService = new DoExternalReferenceService();
         // The reference service has to be attached before relationships are built, as those steps
         // may resolve references through it.
         ddco.SetExternalReferenceService(dExternalReferenceService);

         DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
         // The map is filled before CreateInternalRelationships reads it; swapping these two calls
         // would leave the relationships built from an empty map.
         ddco.PopulateDomainPayloadMap(doDomainPayloadMap);
         ddco.CreateInternalRelationships(doDomainPayloadMap);

         // The early hook runs after relationships exist but before defaults, so it sees the
         // object's structure without default values.
         if (!ddco.PostCreateNewEarly())
         {
            SysError.Add(
               "Failed to post create new early DoLibTimberSizeClassification class in DoLibTimberSizeClassificationManager",
               "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberSizeClassificationManager.gen.cs", 97);
            // On failure the half-built object is dropped and never returned; nothing has been
            // saved at this point.
            return null;
         }

         // Set defaults
         dobj.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

         // The late hook runs after SetDefaults, so it sees and may override the default values
         // for the system unit.
         if (!ddco.PostCreateNewLate())
         {
            SysError.Add(
               "Failed to post create new late DoLibTimberSizeClassification class in DoLibTimberSizeClassificationManager",
               "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberSizeClassificationManager.gen.cs", 107);
            return null;
         }

         // PostCreate is the derived manager's final say; returning false discards the fully built
         // object without adding an error here.
         if (!PostCreate(dobj))
         {
            return null;
         }

         // The returned object exists only in memory; it is persisted only when Save is called.
         return dobj;
      }

      /// <summary>
      /// Get an instance of DoLibTimberSizeClassification suitable for seeding a creation dialog fields in the UI
      /// </summary>
      public DoLibTimberSizeClassification GetTemplate()
      {
         // The template is built once and cached per manager instance, so every caller gets the
         // same shared object and changes made to it are seen by later callers.
         if (m_Template != null)
         {
            return m_Template;
         }

         // CreateNonPersistent gives a UI seed that is not tied to a payload cache, unlike Create,
         // and no permission check is done here.
         m_Template = new DoLibTimberSizeClassification();
         ((IDoDataControlObject)m_Template).CreateNonPersistent();

         return m_Template;
      }

      /// <summary>
      /// Create a new instance based on the input Abw payload caches.
      /// </summary>
      /// <param name="payloadCache">The payload representation required by mapping process - we work on one object at a time.</param>
      /// <returns>A fully populated and mapped DoLibTimberSizeClassification instance.</returns>
      protected DoLibTimberSizeClassification CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
      {
         // The cast throws InvalidCastException if a cache of another type is passed; this method
         // accepts only this type's cache.
         AbwLibTimberSizeClassPayloadRecord primaryRecord = ((AbwLibTimberSizeClassPayloadCache)payloadCache).LibTimberSizeClassPayloadRecord;



         DoLibTimberSizeClassification dobj = new DoLibTimberSizeClassification();
         IDoDataControlObject ddco = dobj;
         // Create is used here rather than CreateNew, so the object wraps an existing stored
         // record, and no defaults or post-create hooks are applied.
         if (!ddco.Create(payloadCache, primaryRecord.Current))
         {
            SysError.Add(
                "Failed to create DoLibTimberSizeClassification in DoLibTimberSizeClassificationManager!",
                "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberSizeClassificationManager.gen.cs", 200);
            // A failed bind gives null plus a logged error, matching the behaviour of Create.
            return null;
         }

         //Create the external reference service
         DoExternalReferenceService dExternalReferenceService = new DoExternalReferenceService();
         ddco.SetExternalReferenceService(dExternalReferenceService);

         DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
         ddco.PopulateDomainPayloadMap(doDomainPayloadMap);
         // Steps run in the same order as in Create: service, then map, then relationships.
         ddco.CreateInternalRelationships(doDomainPayloadMap);

         // Unlike Create, no permission check is made, since this path loads data and does not
         // make a new item.
         return dobj;
      }
      #endregion
   }
}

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
   /// Base class for DoLibWearingSurfaceMaterialManager. This implements template and
   /// create object management strategies.
   /// </summary>
   public abstract class DoLibWearingSurfaceMaterialManager : DoManagerBase
   {
      #region Members
      /// <summary>
      /// This class is meant as an Abstract base class to manage
      /// retrieving a DoLibWearingSurfaceMaterial class instance
      /// from the appropriate repository.  Derived classes will
      /// implement the actual retrieval.  As an abstract class, concrete
      /// instances of this class cannot be instantiated w/o defining the
      /// missing functionality.
      /// </summary>
      protected DoLibWearingSurfaceMaterial m_Template;
      #endregion

      #region Methods

      /// <summary>
      /// Retrieve the DoLibWearingSurfaceMaterial instance
      /// given an compatible domain object id to look for.
      /// </summary>
      /// <param name="iLibMatlWearingSurfaceId">The id of the DoLibWearingSurfaceMaterial</param>
      /// <returns>
      /// The requested DoLibWearingSurfaceMaterial or null if the 
      /// DoLibWearingSurfaceMaterial is not found.
      /// </returns>
      public abstract DoLibWearingSurfaceMaterial Retrieve(int iLibMatlWearingSurfaceId);


      /// <summary>
      /// Retrieves the DoLibWearingSurfaceMaterial by name.
      /// </summary>
      /// <param name="sName"></param>
      /// <returns></returns>
      public abstract DoLibWearingSurfaceMaterial RetrieveByName(string sName);

      /// <summary>
      /// This method is used to obtain all object of DoLibWearingSurfaceMaterial.
      /// </summary>
      /// <returns>The fully populated list of DoLibWearingSurfaceMaterial</returns>
      public abstract IReadOnlyList<DoLibWearingSurfaceMaterial> RetrieveAll();

      /// <summary>
      /// Save the DoLibWearingSurfaceMaterial to the persistent store
      /// </summary>
      /// <param name="doLibWearingSurfaceMaterial"></param>
      /// <returns>success</returns>
      public abstract bool Save(DoLibWearingSurfaceMaterial doLibWearingSurfaceMaterial);

      /// <summary>
      /// Deletes this object from persistent store by Id
      /// </summary>
      /// <param name="iLibMatlWearingSurfaceId">id of the object to be deleted</param>
      /// <returns>success</returns>
      public abstract bool Delete(int iLibMatlWearingSurfaceId);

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
      /// <param name="iLibMatlWearingSurfaceId">Id of the library item that is seeking create or name change - used to get around needing itself requiring uniqueness.</param>
      /// <returns></returns>
      public abstract bool IsUniqueName(string sName, int iLibMatlWearingSurfaceId);

      /// <summary>
      /// Finds a unique name from the input sName
      /// </summary>
      /// <param name="sName"></param>
      /// <param name="doLibWearingSurfaceMaterial"></param>
      /// <returns></returns>
      public abstract string FindUniqueName(string sName, DoLibWearingSurfaceMaterial doLibWearingSurfaceMaterial);

      /// <summary>
      /// Create a new fully populated DoLibWearingSurfaceMaterial instance
      /// according to the business rules.
      /// </summary>
      /// <returns>A new instance of DoLibWearingSurfaceMaterial</returns>
      public DoLibWearingSurfaceMaterial Create()
      {
         // Verify the user has permission to create
         if (!SysSecurity.CanCreate(8))
         {
            // Failures are logged to SysError with a null return; nothing is thrown.
            SysError.Add(
               "User does not have " +
               SysSecurity.GetPrivilegeName(8) + " create privilege for DoLibWearingSurfaceMaterial",
               "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibWearingSurfaceMaterialManager.gen.cs", 57);
            // The check comes before PreCreate so a denied user causes no side effects.
            return null;
         }

         // preset payload parent
         if (!PreCreate())
         {
            // PreCreate logs its own failures; none is added here.
            return null;
         }

         // Create a new fully empty payload
         AbwLibMatlWearingSurfacePayloadCache cache = new AbwLibMatlWearingSurfacePayloadCache();

         // The hook may modify the empty cache before binding; false abandons creation.
         if (!PostCreatePayloadCache(cache))
         {
            return null;
         }

         // Now that we have a creation template, create the object
         DoLibWearingSurfaceMaterial dobj = new DoLibWearingSurfaceMaterial();
         IDoDataControlObject ddco = dobj;
         // Binding to the cache's current primary record must come first, since later steps use
         // it.
         if (!ddco.CreateNew(cache, cache.LibMatlWearingSurfacePayloadRecord.Current))
         {
            SysError.Add(
                "Failed to create new DoLibWearingSurfaceMaterial class in DoLibWearingSurfaceMaterialManager!",
                "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibWearingSurfaceMaterialManager.gen.cs", 79);
            return null;
         }

         //Create the external reference service
         DoExternalReferenceService dExternalReferenceService = new DoExternalReferenceService();
         // The service must be attached before relationships are built.
         ddco.SetExternalReferenceService(dExternalReferenceService);

         DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
         ddco.PopulateDomainPayloadMap(doDomainPayloadMap);
         // The map is filled before relationships read it; the order matters.
         ddco.CreateInternalRelationships(doDomainPayloadMap);

         // Runs before defaults, seeing structure only.
         if (!ddco.PostCreateNewEarly())
         {
            SysError.Add(
               "Failed to post create new early DoLibWearingSurfaceMaterial class in DoLibWearingSurfaceMaterialManager",
               "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibWearingSurfaceMaterialManager.gen.cs", 97);
            return null;
         }

         // Set defaults
         dobj.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

         // Runs after SetDefaults, so it can override the defaults.
         if (!ddco.PostCreateNewLate())
         {
            SysError.Add(
               "Failed to post create new late DoLibWearingSurfaceMaterial class in DoLibWearingSurfaceMaterialManager",
               "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibWearingSurfaceMaterialManager.gen.cs", 107);
            return null;
         }

         // The derived manager may reject the finished object; no error is added here.
         if (!PostCreate(dobj))
         {
            return null;
         }

         // The object is in memory only; Save persists it.
         return dobj;
      }

      /// <summary>
      /// Get an instance of DoLibWearingSurfaceMaterial suitable for seeding a creation dialog fields in the UI
      /// </summary>
      public DoLibWearingSurfaceMaterial GetTemplate()
      {
         // Built once per manager and shared; changes to it are seen by all callers.
         if (m_Template != null)
         {
            return m_Template;
         }

         // The template is non-persistent and needs no create permission.
         m_Template = new DoLibWearingSurfaceMaterial();
         ((IDoDataControlObject)m_Template).CreateNonPersistent();

         return m_Template;
      }

      /// <summary>
      /// Create a new instance based on the input Abw payload caches.
      /// </summary>
      /// <param name="payloadCache">The payload representation required by mapping process - we work on one object at a time.</param>
      /// <returns>A fully populated and mapped DoLibWearingSurfaceMaterial instance.</returns>
      protected DoLibWearingSurfaceMaterial CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
      {
         // Any other cache type throws InvalidCastException.
         AbwLibMatlWearingSurfacePayloadRecord primaryRecord = ((AbwLibMatlWearingSurfacePayloadCache)payloadCache).LibMatlWearingSurfacePayloadRecord;



         DoLibWearingSurfaceMaterial dobj = new DoLibWearingSurfaceMaterial();
         IDoDataControlObject ddco = dobj;
         // Binds an existing record; no defaults or creation hooks are applied.
         if (!ddco.Create(payloadCache, primaryRecord.Current))
         {
            SysError.Add(
                "Failed to create DoLibWearingSurfaceMaterial in DoLibWearingSurfaceMaterialManager!",
                "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibWearingSurfaceMaterialManager.gen.cs", 200);
            return null;
         }

         //Create the external reference service
         DoExternalReferenceService dExternalReferenceService = new DoExternalReferenceService();
         ddco.SetExternalReferenceService(dExternalReferenceService);

         DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
         ddco.PopulateDomainPayloadMap(doDomainPayloadMap);
         // Same order as Create: service, map, relationships.
         ddco.CreateInternalRelationships(doDomainPayloadMap);

         // Loading skips the permission check that Create enforces.
         return dobj;
      }
      #endregion
   }
}

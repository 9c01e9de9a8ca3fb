using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Logger;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Pci.GeometryModel.SDP34;
using BELNETEC.BrDR.Pci.GeometryModelBuilders;
using BELNETEC.BrDR.Pci.GeometryModel.CGeometry;
using BELNETEC.BrDR.Pci.GeometryModel.SDP34.SDP;
using BELNETEC.BrDR.Pci.GeometryModelBuilders.SDP;
using BELNETEC.BrDR.Repository.Library;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.DomainRepositoryMap;
using BELNETEC.BrDR.Domain;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using PLUSManaged;
using PLUSException;
using BELNETEC.BrDR.CommandEngine;
using BELNETEC.BrDR.Delegates.Idrc;
using BELNETEC.BrDR.Delegates.Repository;
using BELNETEC.BrDR.Delegates.Repository.Library;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload.Library;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
   #region - DoLibRebarManager class -
   /// <summary>
   /// This class is the base class for the DoLibRebarManager singleton class.  It contains common code and methods.
   /// </summary>
   public abstract class DoLibRebarManager : DoManagerBase
   {
      /// <summary>
      /// Sort flags accepted by GetSortedDomainCollection. Any other value falls back to ordering
      /// by name, the same as SORT_ORDER_DEFAULT.
      /// </summary>
      public const Int16 SORT_ORDER_DEFAULT = 0;   // Name
      public const Int16 SORT_ORDER_DIAMETER = 1;  // NominalDiameter
      public const Int16 SORT_ORDER_REBAR_ID = 2;  // RebarId
      public const Int16 SORT_ORDER_UNIT_SI_DIAM = 3;  // UnitSiDiam
      public const Int16 SORT_ORDER_UNIT_US_DIAM = 4;  // UnitUsDiam

      /// <summary>
      /// This method retrieves a DoLibRebar class based on the passed in key.
      /// </summary>
      /// <returns>Found DoLibRebar or null</returns>
      protected abstract DoLibRebar Retrieve(int iRebarId);

      /// <summary>
      /// This method retrieves a DoLibRebar class based on the passed in key.
      /// </summary>
      /// <returns>Found DoLibRebar or null</returns>
      protected abstract DoLibRebar RetrieveByName(System.String sName);

      /// <summary>
      /// This method retrieves all DoLibRebar classes based on the passed in parameters.
      /// </summary>
      /// <returns>List of DoLibRebar</returns>
      public abstract IReadOnlyList<DoLibRebar> RetrieveAll();

      /// <summary>
      /// This method saves the passed in DoLibRebar class.
      /// </summary>
      /// <param name="doLibRebar">The DoLibRebar class instance to save.</param>
      /// <returns>Boolean indicating success or failure.</returns>
      protected abstract Boolean Save(DoLibRebar doLibRebar);

      /// <summary>
      /// This method deletes the specified DoLibRebar class from the database.
      /// </summary>
      /// <param name="iRebarId">Key for the class to delete.</param>
      /// <returns>Boolean indicating success or failure</returns>
      protected abstract Boolean Delete(int iRebarId);

      /// <summary>
      /// This method checks for unique name
      /// </summary>
      /// <param name="sName">Name to check</param>
      /// <returns>Boolean indicating success or failure.</returns>
      public abstract bool IsUniqueName(System.String sName);

      /// <summary>
      /// This method checks for unique name
      /// </summary>
      /// <param name="sName">Name to check</param>
      /// <param name="iRebarId">RebarId of the object</param>
      /// <returns>Boolean indicating success or failure.</returns>
      public abstract bool IsUniqueName(System.String sName, int iRebarId);

      /// <summary>
      /// This method makes a unique name
      /// </summary>
      /// <param name="sName">Name to check</param>
      /// <param name="doLibRebar">The DoLibRebar class to check for uniqueness</param>
      /// <returns>The new unique name.</returns>
      public abstract string FindUniqueName(String sName, DoLibRebar doLibRebar);

      /// <summary>
      /// This method gets a sorted collection of DoLibRebar classes from the database with the passed in sort flag.
      /// </summary>
      /// <param name="iSortFlag">The sort order.</param>
      /// <returns>Sorted enumeratble collection</returns>
      public IEnumerable<DoLibRebar> GetSortedDomainCollection(Int16 iSortFlag)
      {
         // The result is a deferred LINQ query over this list, so RetrieveAll runs now but the
         // ordering runs only when the caller enumerates.
         IEnumerable<DoLibRebar> comparableCollection = this.RetrieveAll();
         switch (iSortFlag)
         {
            case SORT_ORDER_DEFAULT:
               return comparableCollection.OrderBy(item => item.Name.GetValue());

            case SORT_ORDER_DIAMETER:
               return comparableCollection.OrderBy(item => item.NominalDiameter.GetValue());

            case SORT_ORDER_REBAR_ID:
               // Orders by the record itself, so DoLibRebar must supply its own comparison; the
               // key in the flag name is not read here. If it does not, enumeration throws.
               return comparableCollection.OrderBy(item => item);

            case SORT_ORDER_UNIT_SI_DIAM:
               // The descending sort on the unit type puts one system first, and the ascending
               // sort in the next case puts the other first. Both then sort by diameter within
               // each system.
               return comparableCollection.OrderByDescending(item => item.SiOrUsType.GetValue()).ThenBy(item => item.NominalDiameter.GetValue());

            case SORT_ORDER_UNIT_US_DIAM:
               return comparableCollection.OrderBy(item => item.SiOrUsType.GetValue()).ThenBy(item => item.NominalDiameter.GetValue());
         }

         // Unknown flags end up here, so callers get a name-ordered list instead of an error.
         return comparableCollection.OrderBy(item => item.Name.GetValue());
      }

      /// <summary>
      /// This method creates a new DoLibRebar class and initializes its base elements.
      /// </summary>
      /// <returns>The new DoLibRebar class instance</returns>
      protected DoLibRebar Create()
      {
         // Check if user has privileges to create the class
         if (!SysSecurity.CanCreate(SysSecurity.CAN_LIBRARY))
         {
            // The privilege check comes before any cache or record is built. A refused user gets
            // null and a logged error, never a half-built record.
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.CAN_LIBRARY) + " create privilege for DoLibRebar");
            return null;
         }

         // Each hook below can veto creation. A false from any of them returns null at once, and
         // whatever was built so far is dropped.
         if (!PreCreate())
            return null;

         // Create an empty cache of the appropriate type to hold db schema free payload(s)
         AbwLibRebarPayloadCache emptyCache = new AbwLibRebarPayloadCache();

         if (!PostCreatePayloadCache(emptyCache))
            return null;

         DoLibRebar newDomainRecord = new DoLibRebar();
         IDoDataControlObject dataRecordMethods = (IDoDataControlObject)newDomainRecord;

         // Binds the new record to the Current payload of an empty cache, so the record starts
         // with no stored data behind it.
         if (!dataRecordMethods.CreateNew(emptyCache, emptyCache.LibRebarPayloadRecord.Current))
         {
            SysError.Add("Failed to create new DoLibRebar class in DoLibRebarManager!");
            return null;
         }

         // External reference service
         DoExternalReferenceService extRefService = new DoExternalReferenceService();
         // Relationships and defaults below are set after the reference service and payload map
         // are in place. The two post-create steps wrap SetDefaults, so they run in that fixed
         // order.
         dataRecordMethods.SetExternalReferenceService(extRefService);

         DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();

         // Populate map that maps domain to payload
         dataRecordMethods.PopulateDomainPayloadMap(domainPayloadMap);

         // Create internal relationships
         dataRecordMethods.CreateInternalRelationships(domainPayloadMap);

         if (!dataRecordMethods.PostCreateNewEarly())
         {
            SysError.Add("Failed to post create new early DoLibRebar class in DoLibRebarManager");
            return null;
         }

         // Defaults use the system-wide unit id. They apply after the early post-create step and
         // before the late one, so late logic sees the defaulted values.
         newDomainRecord.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

         if (!dataRecordMethods.PostCreateNewLate())
         {
            SysError.Add("Failed to post create new late DoLibRebar class in DoLibRebarManager");
            return null;
         }

         if (!PostCreate(newDomainRecord))
            return null;

         return newDomainRecord;
      }

      /// <summary>
      /// This method creates a DoLibRebar class from the passed in data.
      /// </summary>
      /// <param name="payloadCache">The data that defines the record.</param>
      /// <returns>The new DoLibRebar class.</returns>
      protected DoLibRebar CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
      {
         // The cast throws if the cache is of another type; callers must pass the rebar cache.
         AbwLibRebarPayloadRecord payloadRecord = ((AbwLibRebarPayloadCache)payloadCache).LibRebarPayloadRecord;

         DoLibRebar newDomainRecord = new DoLibRebar();
         IDoDataControlObject dataRecordMethods = (IDoDataControlObject)newDomainRecord;

         // Unlike Create, this path runs no privilege check, no pre or post hooks and no
         // SetDefaults. The stored payload supplies the values.
         if (!dataRecordMethods.Create(payloadCache, payloadRecord.Current))
         {
            SysError.Add("Failed to create DoLibRebar in DoLibRebarManager!");
            return null;
         }

         // External reference service
         DoExternalReferenceService extRefService = new DoExternalReferenceService();
         dataRecordMethods.SetExternalReferenceService(extRefService);

         DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();

         // Populate map that maps domain to payload
         dataRecordMethods.PopulateDomainPayloadMap(domainPayloadMap);

         // Create internal relationships
         dataRecordMethods.CreateInternalRelationships(domainPayloadMap);

         return newDomainRecord;
      }

   }
   #endregion SubClass: DoLibRebarManager 
}

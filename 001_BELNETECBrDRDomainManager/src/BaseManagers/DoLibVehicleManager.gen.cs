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
   #region - DoLibVehicleManager class -
   /// <summary>
   /// This class is the base class for the DoLibVehicleManager singleton class.  It contains common code and methods.
   /// </summary>
   public abstract class DoLibVehicleManager : DoManagerBase
   {
      /// <summary>
      /// Holds one shared, non-persistent template, created on the first GetTemplate call.
      /// </summary>
      protected DoLibVehicle m_Template = null;

      /// <summary>
      /// This method retrieves a IReadOnlyList of LRFD vehicles.
      /// </summary>
      /// <returns>A IReadOnlyList</returns>
      public abstract IReadOnlyList<DoLibVehicle> RetrieveLrfdVehicles();

      /// <summary>
      /// This method retrieves the LRFD Pedestrian vehicle.
      /// </summary>
      /// <returns>The DoLibVehicle</returns>
      public abstract DoLibVehicle RetrieveLibVehiclePedestrian();

      /// <summary>
      /// This method finds the library vehicle id based on the passed in domain data.
      /// </summary>
      /// <param name="doLibVehicle">Passed in domain data.</param>
      /// <returns>Library vehicle id.</returns>
      public abstract Int32 FindLibVehicleId(DoLibVehicle doLibVehicle);

      /// <summary>
      /// This method retrieves a DoLibVehicle class based on the passed in key.
      /// </summary>
      /// <returns>Found DoLibVehicle or null</returns>
      public abstract DoLibVehicle Retrieve(int iVehicleId);

      /// <summary>
      /// This method retrieves a DoLibVehicle class based on the passed in key.
      /// </summary>
      /// <returns>Found DoLibVehicle or null</returns>
      public abstract DoLibVehicle RetrieveByName(System.String sName);

      /// <summary>
      /// This method retrieves all DoLibVehicle classes based on the passed in parameters.
      /// </summary>
      /// <returns>List of DoLibVehicle</returns>
      public abstract IReadOnlyList<DoLibVehicle> RetrieveAll();

      /// <summary>
      /// This method saves the passed in DoLibVehicle class.
      /// </summary>
      /// <param name="doLibVehicle">The DoLibVehicle class instance to save.</param>
      /// <returns>Boolean indicating success or failure.</returns>
      public abstract Boolean Save(DoLibVehicle doLibVehicle);

      /// <summary>
      /// This method deletes the specified DoLibVehicle class from the database.
      /// </summary>
      /// <param name="iVehicleId">Key for the class to delete.</param>
      /// <returns>Boolean indicating success or failure</returns>
      public abstract Boolean Delete(int iVehicleId);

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
      /// <param name="iVehicleId">VehicleId of the object</param>
      /// <returns>Boolean indicating success or failure.</returns>
      public abstract bool IsUniqueName(System.String sName, int iVehicleId);

      /// <summary>
      /// This method makes a unique name
      /// </summary>
      /// <param name="sName">Name to check</param>
      /// <param name="doLibVehicle">The DoLibVehicle class to check for uniqueness</param>
      /// <returns>The new unique name.</returns>
      public abstract string FindUniqueName(String sName, DoLibVehicle doLibVehicle);

      /// <summary>
      /// Retrieves the sorted vehicle list.
      /// </summary>
      /// <returns></returns>
      public IEnumerable<DoLibVehicle> RetrieveSortedVehicleList()
      {
         // Copies the list, because RetrieveAll returns a read-only list and List.Sort works in
         // place.
         List<DoLibVehicle> list = RetrieveAll().ToList();
         // List.Sort is not stable, so vehicles with equal names may come back in any order.
         list.Sort(Compare);
         return list;
      }

      /// <summary>
      /// Comparator for sorting
      /// </summary>
      /// <param name="x"></param>
      /// <param name="y"></param>
      /// <returns></returns>
      private int Compare(DoLibVehicle x, DoLibVehicle y)
      {
         String xname = x.Name.GetValue();
         String yname = y.Name.GetValue();
         // String.CompareTo uses the current culture and is case-aware, unlike the
         // case-insensitive name checks for steel shapes. A null name on x throws here.
         int ret = xname.CompareTo(yname);
         return ret;
      }

      /// <summary>
      /// This method creates a new DoLibVehicle class and initializes its base elements.
      /// </summary>
      /// <returns>The new DoLibVehicle class instance</returns>
      public DoLibVehicle Create()
      {
         // Vehicle creation has no library privilege check, unlike rebar and steel shape creation.
         // Only the PreCreate hook can refuse it.
         if (!PreCreate())
            return null;

         // Create an empty cache of the appropriate type to hold db schema free payload(s)
         AbwLibVehiclePayloadCache emptyCache = new AbwLibVehiclePayloadCache();

         if (!PostCreatePayloadCache(emptyCache))
            return null;

         DoLibVehicle newDomainRecord = new DoLibVehicle();
         IDoDataControlObject dataRecordMethods = (IDoDataControlObject)newDomainRecord;

         if (!dataRecordMethods.CreateNew(emptyCache, emptyCache.LibVehiclePayloadRecord.Current))
         {
            SysError.Add("Failed to create new DoLibVehicle class in DoLibVehicleManager!");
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

         if (!dataRecordMethods.PostCreateNewEarly())
         {
            SysError.Add("Failed to post create new early DoLibVehicle class in DoLibVehicleManager");
            return null;
         }

         // Defaults apply between the early and late post-create steps, so late logic sees the
         // defaulted values.
         newDomainRecord.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

         if (!dataRecordMethods.PostCreateNewLate())
         {
            SysError.Add("Failed to post create new late DoLibVehicle class in DoLibVehicleManager");
            return null;
         }

         if (!PostCreate(newDomainRecord))
            return null;

         return newDomainRecord;
      }

      /// <summary>
      /// This method gets a template for the DoLibVehicle type.
      /// </summary>
      ///<returns>The template.</returns>
      public DoLibVehicle GetTemplate()
      {
         // Later calls return the same instance, so changes to it are shared by every caller.
         if (m_Template != null)
            return m_Template;

         m_Template = new DoLibVehicle();
         ((IDoDataControlObject)m_Template).CreateNonPersistent();

         return m_Template;
      }

      /// <summary>
      /// This method creates a DoLibVehicle class from the passed in data.
      /// </summary>
      /// <param name="payloadCache">The data that defines the record.</param>
      /// <returns>The new DoLibVehicle class.</returns>
      protected DoLibVehicle CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
      {
         // The cast throws if the cache is not a vehicle cache.
         AbwLibVehiclePayloadRecord payloadRecord = ((AbwLibVehiclePayloadCache)payloadCache).LibVehiclePayloadRecord;

         DoLibVehicle newDomainRecord = new DoLibVehicle();
         IDoDataControlObject dataRecordMethods = (IDoDataControlObject)newDomainRecord;

         // This rebuilds a record from stored data, so there is no privilege check, no hooks and
         // no SetDefaults; the payload supplies the values.
         if (!dataRecordMethods.Create(payloadCache, payloadRecord.Current))
         {
            SysError.Add("Failed to create DoLibVehicle in DoLibVehicleManager!");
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
   #endregion SubClass: DoLibVehicleManager 
}

/*
 * Declares the contract and the shared build steps for a manager of DoSysSpecification objects
 * keyed by a guid string, and all of its members are public except CreateDomainFromPayloadCache.
 * Subclasses supply lookup, save, delete and name checks. Create builds a new object over a fresh
 * AbwSysSpecificationPayloadCache and runs manager hooks, post-create steps and defaults in a
 * fixed order. CreateDomainFromPayloadCache wraps an already filled cache with none of these. Both
 * paths give the object a new reference service and payload map and signal failure with null.
 */
using System.Collections.Generic;

using BELNETEC.BrDR.Domain.ImportExport;
using BELNETEC.BrDR.Domain.Model;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
   public abstract class DoSysSpecificationManager : DoManagerBase
   {
      /// <summary>
      /// Retrieve and Delete take the specification guid as a string, and so does the second
      /// IsUniqueName overload.
      /// </summary>
      public abstract DoSysSpecification Retrieve(string sSpecificationGuid);
      public abstract DoSysSpecification RetrieveByName(string sName);
      public abstract IReadOnlyList<DoSysSpecification> RetrieveAll();

      public abstract bool Save(DoSysSpecification doSysSpecification);
      public abstract bool Delete(string sSpecificationGuid);

      public abstract bool IsUniqueName(string sName);
      public abstract bool IsUniqueName(string sName, string sSpecificationGuid);
      public abstract string FindUniqueName(string sName, DoSysSpecification doSysSpecification);

      /// <summary>
      /// The chain stops at the first false result and returns null. Manager hooks fail silently
      /// here, while failures of the object's own steps are logged through SysError first.
      /// </summary>
      public DoSysSpecification Create()
      {
         if (!PreCreate()) return null;

         AbwSysSpecificationPayloadCache payloadCache = new AbwSysSpecificationPayloadCache();
         if (!PostCreatePayloadCache(payloadCache)) return null;

         DoSysSpecification doSysSpecification = new DoSysSpecification();
         IDoDataControlObject ddco = doSysSpecification as IDoDataControlObject;
         // CreateNew ties the object to the fresh cache's current record, and only this path
         // continues to defaults and the post-create steps.
         if (!ddco.CreateNew(payloadCache, payloadCache.SysSpecificationPayloadRecord.Current))
         {
            SysError.Add("Failed to create new DoSysSpecification class in DoSysSpecificationManager!", "Create", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysSpecificationManager.gen.cs", 70);
            return null;
         }

         IDoExternalReferenceService extRefService = new DoExternalReferenceService();
         ddco.SetExternalReferenceService(extRefService);
         // The map must be filled before CreateInternalRelationships reads it.
         DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
         ddco.PopulateDomainPayloadMap(doDomainPayloadMap);
         ddco.CreateInternalRelationships(doDomainPayloadMap);

         if (!ddco.PostCreateNewEarly())
         {
            SysError.Add("Failed to post create new early DoSysSpecification class in DoSysSpecificationManager", "Create", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysSpecificationManager.gen.cs", 88);
            return null;
         }

         // SetDefaults sits between the early and late steps, so PostCreateNewEarly runs before
         // the defaults exist and PostCreateNewLate runs after.
         doSysSpecification.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

         if (!ddco.PostCreateNewLate())
         {
            SysError.Add("Failed to post create new late DoSysSpecification class in DoSysSpecificationManager", "Create", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysSpecificationManager.gen.cs", 98);
            return null;
         }

         if (!PostCreate(doSysSpecification)) return null;

         return doSysSpecification;
      }
      /// <summary>
      /// The cast throws InvalidCastException for a cache that is not an
      /// AbwSysSpecificationPayloadCache.
      /// </summary>
      protected DoSysSpecification CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
      {
         AbwSysSpecificationPayloadRecord payloadRecord = ((AbwSysSpecificationPayloadCache)payloadCache).SysSpecificationPayloadRecord;

         DoSysSpecification doSysSpecification = new DoSysSpecification();
         IDoDataControlObject ddco = doSysSpecification as IDoDataControlObject;
         // Create is used here instead of CreateNew, with no hooks, defaults or post-create steps;
         // a failed Create is logged and yields null.
         if (!ddco.Create(payloadCache, payloadRecord.Current))
         {
            SysError.Add("Failed to create DoSysSpecification in DoSysSpecificationManager!", "CreateDomainFromPayloadCache", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysSpecificationManager.gen.cs", 179);
            return null;
         }
         // Each call makes a new reference service and map.
         IDoExternalReferenceService extRefService = new DoExternalReferenceService();
         ddco.SetExternalReferenceService(extRefService);
         DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
         ddco.PopulateDomainPayloadMap(doDomainPayloadMap);
         ddco.CreateInternalRelationships(doDomainPayloadMap);

         return doSysSpecification;
      }
   }
}

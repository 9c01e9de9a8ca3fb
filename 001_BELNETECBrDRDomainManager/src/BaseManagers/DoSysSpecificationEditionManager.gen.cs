/*
 * Declares the contract and the shared build steps for a manager of DoSysSpecificationEdition
 * objects, which are keyed by a guid string rather than an int id. Subclasses supply lookup, save,
 * delete and name checks, and all of these are public here, as is Create. Create builds a new
 * object over a fresh payload cache, with hooks and post-create steps around its defaults.
 * CreateDomainFromPayloadCache wraps a filled cache with none of those steps. Both paths wire in a
 * new reference service and payload map and return null on failure.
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
   public abstract class DoSysSpecificationEditionManager : DoManagerBase
   {
      /// <summary>
      /// Retrieve and Delete take the edition guid as a string, and IsUniqueName has an overload
      /// that also takes one.
      /// </summary>
      public abstract DoSysSpecificationEdition Retrieve(string sSpecificationEditionGuid);
      public abstract DoSysSpecificationEdition RetrieveByName(string sName);
      public abstract IReadOnlyList<DoSysSpecificationEdition> RetrieveAll();

      public abstract bool Save(DoSysSpecificationEdition doSysSpecificationEdition);
      public abstract bool Delete(string sSpecificationEditionGuid);

      public abstract bool IsUniqueName(string sName);
      public abstract bool IsUniqueName(string sName, string sSpecificationEditionGuid);
      public abstract string FindUniqueName(string sName, DoSysSpecificationEdition doSysSpecificationEdition);

      /// <summary>
      /// PreCreate, PostCreatePayloadCache and PostCreate are manager hooks whose false result
      /// returns null unlogged. The three steps of the object itself log to SysError before
      /// returning null.
      /// </summary>
      public DoSysSpecificationEdition Create()
      {
         if (!PreCreate()) return null;

         AbwSysSpecificationEditionPayloadCache payloadCache = new AbwSysSpecificationEditionPayloadCache();
         if (!PostCreatePayloadCache(payloadCache)) return null;

         DoSysSpecificationEdition doSysSpecificationEdition = new DoSysSpecificationEdition();
         IDoDataControlObject ddco = doSysSpecificationEdition as IDoDataControlObject;
         // CreateNew binds the object to the new cache's current record;
         // CreateDomainFromPayloadCache uses Create instead.
         if (!ddco.CreateNew(payloadCache, payloadCache.SysSpecificationEditionPayloadRecord.Current))
         {
            SysError.Add("Failed to create new DoSysSpecificationEdition class in DoSysSpecificationEditionManager!", "Create", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysSpecificationEditionManager.gen.cs", 70);
            return null;
         }

         IDoExternalReferenceService extRefService = new DoExternalReferenceService();
         ddco.SetExternalReferenceService(extRefService);
         // PopulateDomainPayloadMap has to run first, because CreateInternalRelationships builds
         // from the map it fills.
         DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
         ddco.PopulateDomainPayloadMap(doDomainPayloadMap);
         ddco.CreateInternalRelationships(doDomainPayloadMap);

         if (!ddco.PostCreateNewEarly())
         {
            SysError.Add("Failed to post create new early DoSysSpecificationEdition class in DoSysSpecificationEditionManager", "Create", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysSpecificationEditionManager.gen.cs", 88);
            return null;
         }

         // Because defaults are set between the two post-create steps, the late step and
         // PostCreate see them and the early step does not.
         doSysSpecificationEdition.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

         if (!ddco.PostCreateNewLate())
         {
            SysError.Add("Failed to post create new late DoSysSpecificationEdition class in DoSysSpecificationEditionManager", "Create", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysSpecificationEditionManager.gen.cs", 98);
            return null;
         }

         if (!PostCreate(doSysSpecificationEdition)) return null;

         return doSysSpecificationEdition;
      }
      /// <summary>
      /// Passing any cache other than an AbwSysSpecificationEditionPayloadCache throws
      /// InvalidCastException at the cast.
      /// </summary>
      protected DoSysSpecificationEdition CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
      {
         AbwSysSpecificationEditionPayloadRecord payloadRecord = ((AbwSysSpecificationEditionPayloadCache)payloadCache).SysSpecificationEditionPayloadRecord;

         DoSysSpecificationEdition doSysSpecificationEdition = new DoSysSpecificationEdition();
         IDoDataControlObject ddco = doSysSpecificationEdition as IDoDataControlObject;
         // No hooks, defaults or post-create steps run on this path, and null is returned only
         // when Create fails.
         if (!ddco.Create(payloadCache, payloadRecord.Current))
         {
            SysError.Add("Failed to create DoSysSpecificationEdition in DoSysSpecificationEditionManager!", "CreateDomainFromPayloadCache", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysSpecificationEditionManager.gen.cs", 179);
            return null;
         }
         // Each call gets a new reference service and map.
         IDoExternalReferenceService extRefService = new DoExternalReferenceService();
         ddco.SetExternalReferenceService(extRefService);
         DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
         ddco.PopulateDomainPayloadMap(doDomainPayloadMap);
         ddco.CreateInternalRelationships(doDomainPayloadMap);

         return doSysSpecificationEdition;
      }
   }
}

/*
 * Declares the contract and the shared build steps for a manager of DoSysLrfrLoading domain
 * objects, which subclasses complete with retrieval, saving, deletion and name checks. Create
 * makes a new object over a fresh AbwSysLrfrLoadingPayloadCache and wraps the object's post-create
 * steps and defaults in manager hooks. CreateDomainFromPayloadCache wraps a cache that is already
 * filled and runs neither hooks nor defaults. Either path ends by giving the object its own
 * reference service and payload map, and either reports failure as null.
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
   public abstract class DoSysLrfrLoadingManager : DoManagerBase
   {
      /// <summary>
      /// Retrieve, Save and Delete are protected and reachable only from subclasses; RetrieveAll
      /// and the name checks are public.
      /// </summary>
      protected abstract DoSysLrfrLoading Retrieve(int iSysLrfrLoadingId);
      protected abstract DoSysLrfrLoading RetrieveByName(string sName);
      public abstract IReadOnlyList<DoSysLrfrLoading> RetrieveAll();

      protected abstract bool Save(DoSysLrfrLoading doSysLrfrLoading);
      protected abstract bool Delete(int iSysLrfrLoadingId);

      public abstract bool IsUniqueName(string sName);
      public abstract bool IsUniqueName(string sName, int iSysLrfrLoadingId);
      public abstract string FindUniqueName(string sName, DoSysLrfrLoading doSysLrfrLoading);

      /// <summary>
      /// The steps run in a fixed chain, and the first false result returns null. Only failures of
      /// the object's own steps are written to SysError here; a false result from a manager hook
      /// returns null without logging.
      /// </summary>
      protected DoSysLrfrLoading Create()
      {
         if (!PreCreate()) return null;

         AbwSysLrfrLoadingPayloadCache payloadCache = new AbwSysLrfrLoadingPayloadCache();
         if (!PostCreatePayloadCache(payloadCache)) return null;

         DoSysLrfrLoading doSysLrfrLoading = new DoSysLrfrLoading();
         IDoDataControlObject ddco = doSysLrfrLoading as IDoDataControlObject;
         // CreateNew binds the object to the current record of the new cache, and only this path
         // goes on to defaults and the post-create steps.
         if (!ddco.CreateNew(payloadCache, payloadCache.SysLrfrLoadingPayloadRecord.Current))
         {
            SysError.Add("Failed to create new DoSysLrfrLoading class in DoSysLrfrLoadingManager!", "Create", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysLrfrLoadingManager.gen.cs", 70);
            return null;
         }

         IDoExternalReferenceService extRefService = new DoExternalReferenceService();
         ddco.SetExternalReferenceService(extRefService);
         // The map must be filled by PopulateDomainPayloadMap before CreateInternalRelationships
         // reads it.
         DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
         ddco.PopulateDomainPayloadMap(doDomainPayloadMap);
         ddco.CreateInternalRelationships(doDomainPayloadMap);

         if (!ddco.PostCreateNewEarly())
         {
            SysError.Add("Failed to post create new early DoSysLrfrLoading class in DoSysLrfrLoadingManager", "Create", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysLrfrLoadingManager.gen.cs", 88);
            return null;
         }

         // Defaults come between the early and late steps, so only PostCreateNewLate and
         // PostCreate see the defaulted values.
         doSysLrfrLoading.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

         if (!ddco.PostCreateNewLate())
         {
            SysError.Add("Failed to post create new late DoSysLrfrLoading class in DoSysLrfrLoadingManager", "Create", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysLrfrLoadingManager.gen.cs", 98);
            return null;
         }

         if (!PostCreate(doSysLrfrLoading)) return null;

         return doSysLrfrLoading;
      }
      /// <summary>
      /// The cast throws InvalidCastException unless the cache is an AbwSysLrfrLoadingPayloadCache.
      /// </summary>
      protected DoSysLrfrLoading CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
      {
         AbwSysLrfrLoadingPayloadRecord payloadRecord = ((AbwSysLrfrLoadingPayloadCache)payloadCache).SysLrfrLoadingPayloadRecord;

         DoSysLrfrLoading doSysLrfrLoading = new DoSysLrfrLoading();
         IDoDataControlObject ddco = doSysLrfrLoading as IDoDataControlObject;
         // This path uses Create rather than CreateNew and skips hooks, defaults and post-create
         // steps; a failed Create is logged and yields null.
         if (!ddco.Create(payloadCache, payloadRecord.Current))
         {
            SysError.Add("Failed to create DoSysLrfrLoading in DoSysLrfrLoadingManager!", "CreateDomainFromPayloadCache", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysLrfrLoadingManager.gen.cs", 164);
            return null;
         }
         // Each call makes a fresh reference service and map.
         IDoExternalReferenceService extRefService = new DoExternalReferenceService();
         ddco.SetExternalReferenceService(extRefService);
         DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
         ddco.PopulateDomainPayloadMap(doDomainPayloadMap);
         ddco.CreateInternalRelationships(doDomainPayloadMap);

         return doSysLrfrLoading;
      }
   }
}

/*
 * Declares the contract and the shared build steps for a manager of DoSysLrfrLoadGroup domain
 * objects. Subclasses complete it by supplying retrieval, saving, deletion and name checks. Create
 * builds a brand-new object over a fresh payload cache and runs manager hooks and the object's own
 * post-create steps around its defaults. CreateDomainFromPayloadCache wraps an already filled
 * cache and skips the hooks and defaults. Both paths give the object a new external reference
 * service and domain payload map, and both return null on failure.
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
   public abstract class DoSysLrfrLoadGroupManager : DoManagerBase
   {
      /// <summary>
      /// Lookup, save and delete are protected, so only subclasses reach them, while RetrieveAll
      /// and the name checks are public.
      /// </summary>
      protected abstract DoSysLrfrLoadGroup Retrieve(int iSysLrfrLoadGroupId);
      protected abstract DoSysLrfrLoadGroup RetrieveByName(string sName);
      public abstract IReadOnlyList<DoSysLrfrLoadGroup> RetrieveAll();

      protected abstract bool Save(DoSysLrfrLoadGroup doSysLrfrLoadGroup);
      protected abstract bool Delete(int iSysLrfrLoadGroupId);

      public abstract bool IsUniqueName(string sName);
      public abstract bool IsUniqueName(string sName, int iSysLrfrLoadGroupId);
      public abstract string FindUniqueName(string sName, DoSysLrfrLoadGroup doSysLrfrLoadGroup);

      /// <summary>
      /// Each step must succeed before the next runs, and any false result returns null. Only the
      /// failures of the object's own steps are logged here; false results from PreCreate,
      /// PostCreatePayloadCache and PostCreate are not.
      /// </summary>
      protected DoSysLrfrLoadGroup Create()
      {
         if (!PreCreate()) return null;

         AbwSysLrfrLoadGroupPayloadCache payloadCache = new AbwSysLrfrLoadGroupPayloadCache();
         if (!PostCreatePayloadCache(payloadCache)) return null;

         DoSysLrfrLoadGroup doSysLrfrLoadGroup = new DoSysLrfrLoadGroup();
         IDoDataControlObject ddco = doSysLrfrLoadGroup as IDoDataControlObject;
         // This path uses CreateNew, where CreateDomainFromPayloadCache uses Create, and it is the
         // only path that goes on to defaults and the post-create steps.
         if (!ddco.CreateNew(payloadCache, payloadCache.SysLrfrLoadGroupPayloadRecord.Current))
         {
            SysError.Add("Failed to create new DoSysLrfrLoadGroup class in DoSysLrfrLoadGroupManager!", "Create", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysLrfrLoadGroupManager.gen.cs", 70);
            return null;
         }

         IDoExternalReferenceService extRefService = new DoExternalReferenceService();
         ddco.SetExternalReferenceService(extRefService);
         // The object fills the map before its internal relationships are built from it, so these
         // two calls must keep this order.
         DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
         ddco.PopulateDomainPayloadMap(doDomainPayloadMap);
         ddco.CreateInternalRelationships(doDomainPayloadMap);

         if (!ddco.PostCreateNewEarly())
         {
            SysError.Add("Failed to post create new early DoSysLrfrLoadGroup class in DoSysLrfrLoadGroupManager", "Create", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysLrfrLoadGroupManager.gen.cs", 88);
            return null;
         }

         // Defaults are set after the early step and before the late one, so PostCreateNewLate and
         // PostCreate see them while PostCreateNewEarly does not.
         doSysLrfrLoadGroup.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

         if (!ddco.PostCreateNewLate())
         {
            SysError.Add("Failed to post create new late DoSysLrfrLoadGroup class in DoSysLrfrLoadGroupManager", "Create", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysLrfrLoadGroupManager.gen.cs", 98);
            return null;
         }

         if (!PostCreate(doSysLrfrLoadGroup)) return null;

         return doSysLrfrLoadGroup;
      }
      /// <summary>
      /// Passing a cache of any other type than AbwSysLrfrLoadGroupPayloadCache throws
      /// InvalidCastException at the cast.
      /// </summary>
      protected DoSysLrfrLoadGroup CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
      {
         AbwSysLrfrLoadGroupPayloadRecord payloadRecord = ((AbwSysLrfrLoadGroupPayloadCache)payloadCache).SysLrfrLoadGroupPayloadRecord;

         DoSysLrfrLoadGroup doSysLrfrLoadGroup = new DoSysLrfrLoadGroup();
         IDoDataControlObject ddco = doSysLrfrLoadGroup as IDoDataControlObject;
         // No PreCreate, PostCreate, defaults or post-create steps run on this path, and null
         // comes back only when Create fails.
         if (!ddco.Create(payloadCache, payloadRecord.Current))
         {
            SysError.Add("Failed to create DoSysLrfrLoadGroup in DoSysLrfrLoadGroupManager!", "CreateDomainFromPayloadCache", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysLrfrLoadGroupManager.gen.cs", 164);
            return null;
         }
         // A new reference service and map are made for each call.
         IDoExternalReferenceService extRefService = new DoExternalReferenceService();
         ddco.SetExternalReferenceService(extRefService);
         DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
         ddco.PopulateDomainPayloadMap(doDomainPayloadMap);
         ddco.CreateInternalRelationships(doDomainPayloadMap);

         return doSysLrfrLoadGroup;
      }
   }
}

/*
 * Declares a manager for DoSysSuperStructStage objects. Subclasses complete it with lookup by
 * stage id or name, listing, and name-uniqueness checks. It declares no Create, Save or Delete, so
 * its one shared step is CreateDomainFromPayloadCache, which wraps an already loaded cache as a
 * domain object.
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
   public abstract class DoSysSuperStructStageManager : DoManagerBase
   {
      public abstract DoSysSuperStructStage Retrieve(int iStageId);
      public abstract DoSysSuperStructStage RetrieveByName(string sName);
      public abstract IReadOnlyList<DoSysSuperStructStage> RetrieveAll();

      public abstract bool IsUniqueName(string sName);
      public abstract bool IsUniqueName(string sName, int iStageId);
      public abstract string FindUniqueName(string sName, DoSysSuperStructStage doSysSuperStructStage);

      /// <summary>
      /// The cast throws InvalidCastException unless the cache is an
      /// AbwSysSuperStructStagePayloadCache. The object is then built with Create from the cache's
      /// current record, with no hooks or defaults.
      /// </summary>
      protected DoSysSuperStructStage CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
      {
         AbwSysSuperStructStagePayloadRecord payloadRecord = ((AbwSysSuperStructStagePayloadCache)payloadCache).SysSuperStructStagePayloadRecord;

         DoSysSuperStructStage doSysSuperStructStage = new DoSysSuperStructStage();
         IDoDataControlObject ddco = doSysSuperStructStage as IDoDataControlObject;
         // A failed Create is logged and yields null, before any reference service or map is made.
         if (!ddco.Create(payloadCache, payloadRecord.Current))
         {
            SysError.Add("Failed to create DoSysSuperStructStage in DoSysSuperStructStageManager!", "CreateDomainFromPayloadCache", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysSuperStructStageManager.gen.cs", 102);
            return null;
         }
         IDoExternalReferenceService extRefService = new DoExternalReferenceService();
         ddco.SetExternalReferenceService(extRefService);
         // The map is filled by the object before its internal relationships are built from it,
         // and a new map and reference service are made on each call.
         DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
         ddco.PopulateDomainPayloadMap(doDomainPayloadMap);
         ddco.CreateInternalRelationships(doDomainPayloadMap);

         return doSysSuperStructStage;
      }
   }
}

/*
 * Declares a manager for DoSysReport objects that has lookup only: subclasses supply Retrieve and
 * RetrieveAll, and no create, save or delete members are declared. CreateDomainFromPayloadCache
 * turns a loaded report cache into a domain object and wires in a new reference service and
 * payload map.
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
   public abstract class DoSysReportManager : DoManagerBase
   {
      public abstract DoSysReport Retrieve(int iSysReportId);
      public abstract IReadOnlyList<DoSysReport> RetrieveAll();

      /// <summary>
      /// The cast throws InvalidCastException for any cache that is not an
      /// AbwSysReportPayloadCache. A failed Create is logged and yields null, and no defaults or
      /// hooks run.
      /// </summary>
      protected DoSysReport CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
      {
         AbwSysReportPayloadRecord payloadRecord = ((AbwSysReportPayloadCache)payloadCache).SysReportPayloadRecord;

         DoSysReport doSysReport = new DoSysReport();
         IDoDataControlObject ddco = doSysReport as IDoDataControlObject;
         if (!ddco.Create(payloadCache, payloadRecord.Current))
         {
            SysError.Add("Failed to create DoSysReport in DoSysReportManager!", "CreateDomainFromPayloadCache", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysReportManager.gen.cs", 72);
            return null;
         }
         IDoExternalReferenceService extRefService = new DoExternalReferenceService();
         ddco.SetExternalReferenceService(extRefService);
         DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
         ddco.PopulateDomainPayloadMap(doDomainPayloadMap);
         ddco.CreateInternalRelationships(doDomainPayloadMap);

         return doSysReport;
      }
   }
}

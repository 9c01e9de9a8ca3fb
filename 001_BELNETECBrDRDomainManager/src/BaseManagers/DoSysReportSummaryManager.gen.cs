/*
 * Declares a manager for DoSysReportSummary objects, which are built from a single
 * AbwSysReportPayload rather than from a payload cache. Subclasses supply lookups of summaries by
 * id or in full, plus matching payload lookups. CreateDomainSummaryFromPayload is the shared step
 * that calls IDoDataControlSummaryObject.Create with one payload.
 */
using System.Collections.Generic;

using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
   public abstract class DoSysReportSummaryManager : DoManagerBase
   {
      public abstract DoSysReportSummary Retrieve(int iSysReportId);
      public abstract IReadOnlyList<DoSysReportSummary> RetrieveAll();

      public abstract AbwSysReportPayload RetrievePayload(int iSysReportId);
      public abstract IReadOnlyList<AbwSysReportPayload> RetrieveAllPayloads();

      /// <summary>
      /// A failed Create is logged and null is returned.
      /// </summary>
      protected DoSysReportSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
      {
         DoSysReportSummary doSysReportSummary = new DoSysReportSummary();
         // A payload of any other type throws InvalidCastException here.
         AbwSysReportPayload payload = (AbwSysReportPayload)payloadBase;
         if (!(doSysReportSummary as IDoDataControlSummaryObject).Create(payload))
            SysError.Add("Failed to create  DoSysReportSummary class in DoSysReportSummaryManager!", "CreateDomainSummaryFromPayload", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysReportSummaryManager.gen.cs", 78);
            return null;
         return doSysReportSummary;
      }
   }
}

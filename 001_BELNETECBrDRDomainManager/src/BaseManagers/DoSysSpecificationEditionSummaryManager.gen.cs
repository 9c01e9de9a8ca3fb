/*
 * Declares a manager for DoSysSpecificationEditionSummary objects, each built from one
 * AbwSysSpecificationEditionPayload instead of a payload cache. Subclasses supply summary and
 * payload lookups keyed by the edition guid string. CreateDomainSummaryFromPayload is the shared
 * step that passes the payload to IDoDataControlSummaryObject.Create.
 */
using System.Collections.Generic;

using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
   public abstract class DoSysSpecificationEditionSummaryManager : DoManagerBase
   {
      public abstract DoSysSpecificationEditionSummary Retrieve(string sSpecificationEditionGuid);
      public abstract IReadOnlyList<DoSysSpecificationEditionSummary> RetrieveAll();

      /// <summary>
      /// The payload lookups mirror the summary lookups above and take the same guid key.
      /// </summary>
      public abstract AbwSysSpecificationEditionPayload RetrievePayload(string sSpecificationEditionGuid);
      public abstract IReadOnlyList<AbwSysSpecificationEditionPayload> RetrieveAllPayloads();

      /// <summary>
      /// A failed Create is logged and null is returned. The cast
      /// throws on any other payload type.
      /// </summary>
      protected DoSysSpecificationEditionSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
      {
         DoSysSpecificationEditionSummary doSysSpecificationEditionSummary = new DoSysSpecificationEditionSummary();
         AbwSysSpecificationEditionPayload payload = (AbwSysSpecificationEditionPayload)payloadBase;
         if (!(doSysSpecificationEditionSummary as IDoDataControlSummaryObject).Create(payload))
            SysError.Add("Failed to create  DoSysSpecificationEditionSummary class in DoSysSpecificationEditionSummaryManager!", "CreateDomainSummaryFromPayload", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysSpecificationEditionSummaryManager.gen.cs", 78);
            return null;
         return doSysSpecificationEditionSummary;
      }
   }
}

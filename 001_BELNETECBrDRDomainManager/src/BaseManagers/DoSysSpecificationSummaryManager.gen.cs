/*
 * Declares a manager for DoSysSpecificationSummary objects, each built from one
 * AbwSysSpecificationPayload rather than from a payload cache. Subclasses supply summary lookups
 * and payload lookups by specification guid string or in full. CreateDomainSummaryFromPayload is
 * the shared step that calls IDoDataControlSummaryObject.Create with the payload.
 */
using System.Collections.Generic;

using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
   public abstract class DoSysSpecificationSummaryManager : DoManagerBase
   {
      public abstract DoSysSpecificationSummary Retrieve(string sSpecificationGuid);
      public abstract IReadOnlyList<DoSysSpecificationSummary> RetrieveAll();

      /// <summary>
      /// The payload lookups mirror the summary lookups and take the same guid key.
      /// </summary>
      public abstract AbwSysSpecificationPayload RetrievePayload(string sSpecificationGuid);
      public abstract IReadOnlyList<AbwSysSpecificationPayload> RetrieveAllPayloads();

      /// <summary>
      /// A failed Create is logged and null is returned. A payload
      /// of the wrong type throws on the cast.
      /// </summary>
      protected DoSysSpecificationSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
      {
         DoSysSpecificationSummary doSysSpecificationSummary = new DoSysSpecificationSummary();
         AbwSysSpecificationPayload payload = (AbwSysSpecificationPayload)payloadBase;
         if (!(doSysSpecificationSummary as IDoDataControlSummaryObject).Create(payload))
            SysError.Add("Failed to create  DoSysSpecificationSummary class in DoSysSpecificationSummaryManager!", "CreateDomainSummaryFromPayload", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoSysSpecificationSummaryManager.gen.cs", 78);
            return null;
         return doSysSpecificationSummary;
      }
   }
}

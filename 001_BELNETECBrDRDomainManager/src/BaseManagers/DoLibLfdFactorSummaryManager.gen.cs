/*
 * Declares how LFD factor summaries are retrieved, leaving each lookup (by spec-edition
 * association, by id, all of them, and raw payloads) to derived managers. It adds one shared
 * helper that turns a payload into a summary domain object. The class holds no state of its own.
 */
using System.Collections.Generic;
using PLUSManaged;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Data;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.Cache.Database;
using BELNETEC.BrDR.Payload.Persistence;
using BELNETEC.BrDR.Payload.Persistence.Database;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.Interface;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager;


namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
   /// <summary> 
   /// Lfd Summary Data.
   /// </summary>
	public abstract class DoLibLfdFactorSummaryManager : DoManagerBase
   {
      /// <summary> 
      ///  Default Constructor used for base manager class. 
      /// </summary>
      protected DoLibLfdFactorSummaryManager() {  }

      public abstract System.Collections.Generic.IEnumerable<BELNETEC.BrDR.Domain.Library.DoLibLfdFactorSummary> RetrieveAllBySpecEditionAssociation(string sGuid);

      public abstract DoLibLfdFactorSummary Retrieve(int iLfdFactorId);
      public abstract System.Collections.Generic.IReadOnlyList<DoLibLfdFactorSummary> RetrieveAll();

      /// <summary>
      /// Payload-level retrieval sits beside the domain-level Retrieve, so callers can read the raw
      /// record without building a summary object.
      /// </summary>
      public abstract AbwLibLfdFactorPayload RetrievePayload(int iLfdFactorId);
      public abstract System.Collections.Generic.IReadOnlyList<AbwLibLfdFactorPayload> RetrieveAllPayloads();

      protected DoLibLfdFactorSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
      {
         DoLibLfdFactorSummary newDO = new BELNETEC.BrDR.Domain.Library.DoLibLfdFactorSummary();
         // A direct cast: a payload of any other type throws InvalidCastException here rather than
         // yielding null.
         AbwLibLfdFactorPayload payload = (AbwLibLfdFactorPayload)payloadBase;
         // Failure is reported by appending a message to SysError and returning null, so callers
         // must null-check the result.
         if ( !(newDO as IDoDataControlSummaryObject).Create(payload) )
         {
            SysError.Add( @"Failed to create  DoLibLfdFactorSummary class in DoLibLfdFactorSummaryManager!" );
            return null;
         }

         return newDO;
      }
   }
}

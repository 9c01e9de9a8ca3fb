/*
 * Declares how LRFR factor summaries are retrieved, with each lookup left abstract for derived
 * managers. One protected helper builds a summary domain object from a payload and reports failure
 * through SysError. The class has no fields of its own.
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
   /// Lrfr Summary Data.
   /// </summary>
	public abstract class DoLibLrfrFactorSummaryManager : DoManagerBase
   {
      /// <summary> 
      ///  Default Constructor used for base manager class. 
      /// </summary>
      protected DoLibLrfrFactorSummaryManager() {  }

      public abstract System.Collections.Generic.IEnumerable<BELNETEC.BrDR.Domain.Library.DoLibLrfrFactorSummary> RetrieveAllBySpecEditionAssociation(string sGuid);

      public abstract DoLibLrfrFactorSummary Retrieve(int iLrfrFactorId);
      public abstract System.Collections.Generic.IReadOnlyList<DoLibLrfrFactorSummary> RetrieveAll();

      /// <summary>
      /// Returns the payload type rather than a summary, for callers that need the stored record
      /// directly.
      /// </summary>
      public abstract AbwLibLrfrFactorPayload RetrievePayload(int iLrfrFactorId);
      public abstract System.Collections.Generic.IReadOnlyList<AbwLibLrfrFactorPayload> RetrieveAllPayloads();

      protected DoLibLrfrFactorSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
      {
         DoLibLrfrFactorSummary newDO = new BELNETEC.BrDR.Domain.Library.DoLibLrfrFactorSummary();
         // A mismatched payload type fails at this cast with InvalidCastException before Create is
         // reached.
         AbwLibLrfrFactorPayload payload = (AbwLibLrfrFactorPayload)payloadBase;
         // Create decides success, and on failure the method logs to SysError and returns null, so
         // every caller must handle a null summary.
         if ( !(newDO as IDoDataControlSummaryObject).Create(payload) )
         {
            SysError.Add( @"Failed to create  DoLibLrfrFactorSummary class in DoLibLrfrFactorSummaryManager!" );
            return null;
         }

         return newDO;
      }
   }
}

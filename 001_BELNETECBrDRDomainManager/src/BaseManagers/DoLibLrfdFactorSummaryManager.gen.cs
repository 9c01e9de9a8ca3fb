/*
 * Declares how LRFD factor summaries are retrieved and leaves every lookup to derived managers. It
 * supplies one helper that wraps a single payload in a summary domain object. Nothing is cached
 * here, and no fields are kept.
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
   /// Lrfd Summary Data.
   /// </summary>
	public abstract class DoLibLrfdFactorSummaryManager : DoManagerBase
   {
      /// <summary> 
      ///  Default Constructor used for base manager class. 
      /// </summary>
      protected DoLibLrfdFactorSummaryManager() {  }

      /// <summary>
      /// The association key arrives as a string and the result is an IEnumerable, which may be
      /// evaluated only when enumerated rather than when returned.
      /// </summary>
      public abstract System.Collections.Generic.IEnumerable<BELNETEC.BrDR.Domain.Library.DoLibLrfdFactorSummary> RetrieveAllBySpecEditionAssociation(string sGuid);

      public abstract DoLibLrfdFactorSummary Retrieve(int iLrfdFactorId);
      public abstract System.Collections.Generic.IReadOnlyList<DoLibLrfdFactorSummary> RetrieveAll();

      public abstract AbwLibLrfdFactorPayload RetrievePayload(int iLrfdFactorId);
      public abstract System.Collections.Generic.IReadOnlyList<AbwLibLrfdFactorPayload> RetrieveAllPayloads();

      protected DoLibLrfdFactorSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
      {
         DoLibLrfdFactorSummary newDO = new BELNETEC.BrDR.Domain.Library.DoLibLrfdFactorSummary();
         // The cast throws InvalidCastException if a payload of another factor type is passed in;
         // no type check precedes it.
         AbwLibLrfdFactorPayload payload = (AbwLibLrfdFactorPayload)payloadBase;
         // When Create fails, the error goes to SysError and the method returns null instead of a
         // partly built summary.
         if ( !(newDO as IDoDataControlSummaryObject).Create(payload) )
         {
            SysError.Add( @"Failed to create  DoLibLrfdFactorSummary class in DoLibLrfdFactorSummaryManager!" );
            return null;
         }

         return newDO;
      }
   }
}

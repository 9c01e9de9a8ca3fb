using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
   /// <summary>
   /// Base class for DoLibVehicleSummaryManager.
   /// </summary>
   public abstract class DoLibVehicleSummaryManager : DoManagerBase
   {
      #region Methods
      /// <summary>
      /// Retrieve the DoLibVehicleSummary instance
      /// given an compatible domain object id to look for.
      /// </summary>
      /// <param name="iVehicleId">The id of the DoLibVehicleSummary</param>
      /// <returns>
      /// The requested DoLibVehicleSummary or null if the 
      /// DoLibVehicleSummary is not found.
      /// </returns>
      public abstract DoLibVehicleSummary Retrieve(int iVehicleId);

      /// <summary>
      /// Retrieve a list of summary classes representing all the
      /// instances of DoLibVehicle
      /// </summary>
      public abstract IReadOnlyList<DoLibVehicleSummary> RetrieveAll();

      /// <summary>
      /// Retrieves the payload for use by a caller when we only need part of the structure.
      /// </summary>
      /// <param name="iVehicleId"></param>
      /// <returns></returns>
      public abstract AbwLibVehiclePayload RetrievePayload(int iVehicleId);

      /// <summary>
      /// Retrieve all payloads in list form.
      /// </summary>
      /// <returns></returns>
      public abstract IReadOnlyList<AbwLibVehiclePayload> RetrieveAllPayloads();

      /// <summary>
      /// Create a new DoLibVehicleSummary instance
      /// from the given payload.
      /// </summary>
      /// <param name="payloadBase">Payload used to construct the domain summary.</param>
      /// <returns>A New instance of BELNETEC.BrDR.Domain.Library.DoLibVehicleSummary</returns>
      protected DoLibVehicleSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
      {
         // The summary object is built first, so a wrong payload type throws on the next line's
         // cast.
         DoLibVehicleSummary dobj = new DoLibVehicleSummary();

         AbwLibVehiclePayload primaryPayload = (AbwLibVehiclePayload)payloadBase;

         // A failed Create only adds an error; execution continues to the return.
         if (!(dobj as IDoDataControlSummaryObject).Create(primaryPayload))
         {
            SysError.Add("Failed to create  DoLibVehicleSummary class in DoLibVehicleSummaryManager!",
            "CreateDomainSummaryFromPayload", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibVehicleSummaryManager.gen.cs", 78);
            return null;
         }

         return dobj;
      }
      #endregion
   }
}

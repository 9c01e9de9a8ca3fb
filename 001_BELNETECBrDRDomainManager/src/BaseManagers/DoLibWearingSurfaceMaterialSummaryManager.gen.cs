using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
   /// <summary>
   /// Base class for DoLibWearingSurfaceMaterialSummaryManager.
   /// </summary>
   public abstract class DoLibWearingSurfaceMaterialSummaryManager : DoManagerBase
   {
      #region Methods
      /// <summary>
      /// Retrieve the DoLibWearingSurfaceMaterialSummary instance
      /// given an compatible domain object id to look for.
      /// </summary>
      /// <param name="iLibMatlWearingSurfaceId">The id of the DoLibWearingSurfaceMaterialSummary</param>
      /// <returns>
      /// The requested DoLibWearingSurfaceMaterialSummary or null if the 
      /// DoLibWearingSurfaceMaterialSummary is not found.
      /// </returns>
      public abstract DoLibWearingSurfaceMaterialSummary Retrieve(int iLibMatlWearingSurfaceId);

      /// <summary>
      /// Retrieve a list of summary classes representing all the
      /// instances of DoLibWearingSurfaceMaterial
      /// </summary>
      public abstract IReadOnlyList<DoLibWearingSurfaceMaterialSummary> RetrieveAll();

      /// <summary>
      /// Retrieves the payload for use by a caller when we only need part of the structure.
      /// </summary>
      /// <param name="iLibMatlWearingSurfaceId"></param>
      /// <returns></returns>
      public abstract AbwLibMatlWearingSurfacePayload RetrievePayload(int iLibMatlWearingSurfaceId);

      /// <summary>
      /// Retrieve all payloads in list form.
      /// </summary>
      /// <returns></returns>
      public abstract IReadOnlyList<AbwLibMatlWearingSurfacePayload> RetrieveAllPayloads();

      /// <summary>
      /// Create a new DoLibWearingSurfaceMaterialSummary instance
      /// from the given payload.
      /// </summary>
      /// <param name="payloadBase">Payload used to construct the domain summary.</param>
      /// <returns>A New instance of BELNETEC.BrDR.Domain.Library.DoLibWearingSurfaceMaterialSummary</returns>
      protected DoLibWearingSurfaceMaterialSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
      {
         // The summary is built before the cast, which throws on a wrong payload type.
         DoLibWearingSurfaceMaterialSummary dobj = new DoLibWearingSurfaceMaterialSummary();

         AbwLibMatlWearingSurfacePayload primaryPayload = (AbwLibMatlWearingSurfacePayload)payloadBase;

         if (!(dobj as IDoDataControlSummaryObject).Create(primaryPayload))
         {
            SysError.Add("Failed to create  DoLibWearingSurfaceMaterialSummary class in DoLibWearingSurfaceMaterialSummaryManager!",
            "CreateDomainSummaryFromPayload", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibWearingSurfaceMaterialSummaryManager.gen.cs", 78);
            return null;
         }

         return dobj;
      }
      #endregion
   }
}

using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
   /// <summary>
   /// Base class for DoLibTimberSizeClassificationSummaryManager.
   /// </summary>
   public abstract class DoLibTimberSizeClassificationSummaryManager : DoManagerBase
   {
      #region Methods
      /// <summary>
      /// Retrieve the DoLibTimberSizeClassificationSummary instance
      /// given an compatible domain object id to look for.
      /// </summary>
      /// <param name="iTimberSizeClassificationId">The id of the DoLibTimberSizeClassificationSummary</param>
      /// <returns>
      /// The requested DoLibTimberSizeClassificationSummary or null if the 
      /// DoLibTimberSizeClassificationSummary is not found.
      /// </returns>
      public abstract DoLibTimberSizeClassificationSummary Retrieve(int iTimberSizeClassificationId);

      /// <summary>
      /// Retrieve a list of summary classes representing all the
      /// instances of DoLibTimberSizeClassification
      /// </summary>
      public abstract IReadOnlyList<DoLibTimberSizeClassificationSummary> RetrieveAll();

      /// <summary>
      /// Retrieves the payload for use by a caller when we only need part of the structure.
      /// </summary>
      /// <param name="iTimberSizeClassificationId"></param>
      /// <returns></returns>
      public abstract AbwLibTimberSizeClassPayload RetrievePayload(int iTimberSizeClassificationId);

      /// <summary>
      /// Retrieve all payloads in list form.
      /// </summary>
      /// <returns></returns>
      public abstract IReadOnlyList<AbwLibTimberSizeClassPayload> RetrieveAllPayloads();

      /// <summary>
      /// Create a new DoLibTimberSizeClassificationSummary instance
      /// from the given payload.
      /// </summary>
      /// <param name="payloadBase">Payload used to construct the domain summary.</param>
      /// <returns>A New instance of BELNETEC.BrDR.Domain.Library.DoLibTimberSizeClassificationSummary</returns>
      protected DoLibTimberSizeClassificationSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
      {
         // The summary is built before the cast, so a wrong payload type still throws
         // InvalidCastException on the cast.
         DoLibTimberSizeClassificationSummary dobj = new DoLibTimberSizeClassificationSummary();

         AbwLibTimberSizeClassPayload primaryPayload = (AbwLibTimberSizeClassPayload)payloadBase;

         if (!(dobj as IDoDataControlSummaryObject).Create(primaryPayload))
         {
            SysError.Add("Failed to create  DoLibTimberSizeClassificationSummary class in DoLibTimberSizeClassificationSummaryManager!",
            "CreateDomainSummaryFromPayload", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberSizeClassificationSummaryManager.gen.cs", 78);
            return null;
         }

         return dobj;
      }
      #endregion
   }
}

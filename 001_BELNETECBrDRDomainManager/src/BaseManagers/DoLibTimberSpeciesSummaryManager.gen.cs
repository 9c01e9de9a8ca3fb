using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
   /// <summary>
   /// Base class for DoLibTimberSpeciesSummaryManager.
   /// </summary>
   public abstract class DoLibTimberSpeciesSummaryManager : DoManagerBase
   {
      #region Methods
      /// <summary>
      /// Retrieve the DoLibTimberSpeciesSummary instance
      /// given an compatible domain object id to look for.
      /// </summary>
      /// <param name="iTimberSpeciesId">The id of the DoLibTimberSpeciesSummary</param>
      /// <returns>
      /// The requested DoLibTimberSpeciesSummary or null if the 
      /// DoLibTimberSpeciesSummary is not found.
      /// </returns>
      public abstract DoLibTimberSpeciesSummary Retrieve(int iTimberSpeciesId);

      /// <summary>
      /// Retrieve a list of summary classes representing all the
      /// instances of DoLibTimberSpecies
      /// </summary>
      public abstract IReadOnlyList<DoLibTimberSpeciesSummary> RetrieveAll();

      /// <summary>
      /// Retrieves the payload for use by a caller when we only need part of the structure.
      /// </summary>
      /// <param name="iTimberSpeciesId"></param>
      /// <returns></returns>
      public abstract AbwLibTimberSpeciesPayload RetrievePayload(int iTimberSpeciesId);

      /// <summary>
      /// Retrieve all payloads in list form.
      /// </summary>
      /// <returns></returns>
      public abstract IReadOnlyList<AbwLibTimberSpeciesPayload> RetrieveAllPayloads();

      /// <summary>
      /// Create a new DoLibTimberSpeciesSummary instance
      /// from the given payload.
      /// </summary>
      /// <param name="payloadBase">Payload used to construct the domain summary.</param>
      /// <returns>A New instance of BELNETEC.BrDR.Domain.Library.DoLibTimberSpeciesSummary</returns>
      protected DoLibTimberSpeciesSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
      {
         // The summary is made before the cast; a wrong payload type throws on the cast.
         DoLibTimberSpeciesSummary dobj = new DoLibTimberSpeciesSummary();

         AbwLibTimberSpeciesPayload primaryPayload = (AbwLibTimberSpeciesPayload)payloadBase;

         if (!(dobj as IDoDataControlSummaryObject).Create(primaryPayload))
         {
            SysError.Add("Failed to create  DoLibTimberSpeciesSummary class in DoLibTimberSpeciesSummaryManager!",
            "CreateDomainSummaryFromPayload", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberSpeciesSummaryManager.gen.cs", 78);
            return null;
         }

         return dobj;
      }
      #endregion
   }
}

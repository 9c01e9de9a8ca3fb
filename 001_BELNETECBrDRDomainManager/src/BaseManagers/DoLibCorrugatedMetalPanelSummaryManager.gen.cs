using System;
using System.Collections.Generic;

using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.Xml.Library;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;


namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
  /// <summary>
  /// Abstract base for read-only corrugated metal panel summaries. Subclasses supply retrieval, and
  /// this class turns payloads into summary objects.
  /// </summary>
  public abstract class DoLibCorrugatedMetalPanelSummaryManager : DoManagerBase
  {
    ///<summary>
    ///Retrieves the DoLibCorrugatedMetalPanelSummary class that is associated with the iCorrMetalPanelId parameter.
    ///</summary>
    ///<param name="iCorrMetalPanelId">The value of the Corr Metal Panel Id field</param>
    public abstract DoLibCorrugatedMetalPanelSummary Retrieve(Int32 iCorrMetalPanelId);

    ///<summary>
    ///Retrieves all DoLibCorrugatedMetalPanelSummary classes in the library.
    ///</summary>
    public abstract IReadOnlyList<DoLibCorrugatedMetalPanelSummary> RetrieveAll();

    ///<summary>
    ///Retrieves the AbwLibCorrMetalPanelPayload class that is associated with the iCorrMetalPanelId parameter
    ///</summary>
    ///<param name="iCorrMetalPanelId">The value of the Corr Metal Panel Id field</param>
    public abstract AbwLibCorrMetalPanelPayload RetrievePayload(Int32 iCorrMetalPanelId);

    ///<summary>
    ///Retrieves all AbwLibCorrMetalPanelPayload classes in the library.
    ///</summary>
    public abstract IReadOnlyList<AbwLibCorrMetalPanelPayload> RetrieveAllPayloads();

    /// <summary>
    /// The payload must be an AbwLibCorrMetalPanelPayload, or the cast throws InvalidCastException.
    /// </summary>
    protected DoLibCorrugatedMetalPanelSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
    {
      var doLibCorrugatedMetalPanelSummary = new DoLibCorrugatedMetalPanelSummary();

      var libCorrMetalPanelPayload = (AbwLibCorrMetalPanelPayload)(payloadBase);
      bool status;
      status = ((IDoDataControlSummaryObject)doLibCorrugatedMetalPanelSummary).Create(libCorrMetalPanelPayload);
      if (status == false)
      {
        SysError.Add("Failed to create  DoLibCorrugatedMetalPanelSummary class in DoLibCorrugatedMetalPanelSummaryManager!");
        return null;
      }

      return doLibCorrugatedMetalPanelSummary;
    }

} // End of class DoLibCorrugatedMetalPanelSummaryManager
} // End of namespace BELNETEC.BrDR.Domain.Manager.BaseManagers

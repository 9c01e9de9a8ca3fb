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
  /// Abstract base for library default summaries. Subclasses supply retrieval, and this class turns
  /// payloads into summary objects.
  /// </summary>
  public abstract class DoLibDefaultSummaryManager : DoManagerBase
  {
    ///<summary>
    ///Retrieves all DoLibDefaultSummary classes in the library.
    ///</summary>
    public abstract IReadOnlyList<DoLibDefaultSummary> RetrieveAll();

    ///<summary>
    ///Retrieves all AbwLibDefaultPayload classes in the library.
    ///</summary>
    public abstract IReadOnlyList<AbwLibDefaultPayload> RetrieveAllPayloads();

    /// <summary>
    /// The payload must be an AbwLibDefaultPayload, or the cast throws InvalidCastException.
    /// </summary>
    protected DoLibDefaultSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
    {
      var doLibDefaultSummary = new DoLibDefaultSummary();

      var libDefaultPayload = (AbwLibDefaultPayload)(payloadBase);
      bool status;
      status = ((IDoDataControlSummaryObject)doLibDefaultSummary).Create(libDefaultPayload);
      if (status == false)
      {
        SysError.Add("Failed to create  DoLibDefaultSummary class in DoLibDefaultSummaryManager!");
        return null;
      }

      return doLibDefaultSummary;
    }

  } // End of class DoLibDefaultSummaryManager
} // End of namespace BELNETEC.BrDR.Domain.Manager.BaseManagers

/*
 * Reads rebar library rows and returns them as read-only summaries or as raw payloads. The
 * constructor opens a BrContext on the connection from SysDatabase. GetRepository builds one
 * AbwLibRebarRepository on that context at first use and returns it on every later call. Retrieve
 * and RetrieveAll convert payloads with the base manager's CreateDomainSummaryFromPayload.
 * RetrievePayload and RetrieveAllPayloads return the repository's payloads without conversion.
 */
using System;
using System.Collections.Generic;

using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.Common;
using BELNETEC.BrDR.Repository.Library;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
//*****************************************
// Note that this file is generated   
//*****************************************

  /// <summary>
  /// DoLibRebarSummaryManagerDatabase description.
  /// </summary>
  internal class DoLibRebarSummaryManagerDatabase : DoLibRebarSummaryManager
  {
    #region Declarations

    /// <summary>
    /// Created in the constructor and handed to the repository when the repository is first built.
    /// </summary>
    private BrContext                       m_BrContext                       = null;
    /// <summary>
    /// Remains null until GetRepository first runs; after that it is the single repository behind
    /// all four reads.
    /// </summary>
    private AbwLibRebarRepository            m_AbwLibRebarRepository            = null;

    /// <summary>
    /// Serializes the lazy creation in GetRepository across threads.
    /// </summary>
    private Object                      m_RepoLock                        = new Object();

    #endregion Declarations
    #region Constructors

    //***************************************************************************
    //
    // DoLibRebarSummaryManagerDatabase Constructor
    //
    // Argument(s):
    //     None
    //
    // Return Value:
    //     None
    //
    //***************************************************************************
    public DoLibRebarSummaryManagerDatabase() { 
      // Opening the context here means that any read can build the repository without further
      // setup.
      m_BrContext = new BrContext(SysDatabase.GetConnection());
    }
    #endregion Constructors
    #region Public Methods


    //*****************************************
    //
    // Retrieve method for primary key
    //
    //*****************************************
    public override DoLibRebarSummary Retrieve(int iRebarId) {
      // Nothing checks Read's result here, so the outcome for a missing id depends on
      // CreateDomainSummaryFromPayload.
      AbwLibRebarPayload abwLibRebarPayload     = GetRepository().Read(iRebarId);
      return CreateDomainSummaryFromPayload(abwLibRebarPayload);  
    }


    //*****************************************
    //
    // RetrieveAll method 
    //
    //*****************************************
    public override IReadOnlyList<DoLibRebarSummary> RetrieveAll() {
      IReadOnlyList<AbwLibRebarPayload> abwLibRebarPayloadList     = GetRepository().ReadAll();

      // Summaries are added in the repository's order; no payloads means an empty read-only list.
      List<DoLibRebarSummary> do_list = new List<DoLibRebarSummary>();

      foreach (AbwLibRebarPayload payload in abwLibRebarPayloadList)
      {
        DoLibRebarSummary do_item = CreateDomainSummaryFromPayload(payload);
        do_list.Add(do_item);
      }

      return do_list.AsReadOnly();
    }

    //*****************************************
    //
    // RetrievePayload method 
    //
    //*****************************************
    public override AbwLibRebarPayload RetrievePayload(int iRebarId) {
      // Returns the stored payload directly, with no summary built.
      return GetRepository().Read(iRebarId);
    }

    //*****************************************
    //
    // RetrieveAllPayloads method 
    //
    //*****************************************
    public override IReadOnlyList<AbwLibRebarPayload> RetrieveAllPayloads() {
      return GetRepository().ReadAll();
    }


    #endregion Public Methods

    #region Private Methods


    //***************************************************************************
    //
    // GetRepository 
    //
    //***************************************************************************
    private AbwLibRebarRepository GetRepository() {
      // Once the field is set it is never cleared in this class, so later callers all get the
      // first repository.
      lock(m_RepoLock) {
        if(m_AbwLibRebarRepository != null) {
          return m_AbwLibRebarRepository;
        }
        
        // Repository errors are forwarded to the base manager's OnRepositoryErrorAction.
        m_AbwLibRebarRepository = new AbwLibRebarRepository(m_BrContext, new RepositoryErrorAction(OnRepositoryErrorAction));
        return m_AbwLibRebarRepository;
      }
    }
    #endregion Private Methods
  }
}

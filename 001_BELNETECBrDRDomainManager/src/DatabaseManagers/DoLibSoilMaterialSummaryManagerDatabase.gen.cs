/*
 * Reads soil material library rows and returns them as read-only summaries or as raw payloads. The
 * constructor opens a BrContext on the connection from SysDatabase. GetRepository lazily builds
 * one AbwLibMatlSoilRepository on that context and returns it on every call. Retrieve and
 * RetrieveAll turn payloads into summaries with the base manager's CreateDomainSummaryFromPayload.
 * RetrievePayload and RetrieveAllPayloads pass the repository's payloads through unchanged.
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
  /// DoLibSoilMaterialSummaryManagerDatabase description.
  /// </summary>
  internal class DoLibSoilMaterialSummaryManagerDatabase : DoLibSoilMaterialSummaryManager
  {
    #region Declarations

    /// <summary>
    /// Set once in the constructor and bound to the repository when the repository is first
    /// created.
    /// </summary>
    private BrContext                       m_BrContext                       = null;
    /// <summary>
    /// Null until the first GetRepository call, then the one repository that serves every read.
    /// </summary>
    private AbwLibMatlSoilRepository         m_AbwLibMatlSoilRepository         = null;

    /// <summary>
    /// Makes the check-and-create in GetRepository atomic across threads.
    /// </summary>
    private Object                      m_RepoLock                        = new Object();

    #endregion Declarations
    #region Constructors

    //***************************************************************************
    //
    // DoLibSoilMaterialSummaryManagerDatabase Constructor
    //
    // Argument(s):
    //     None
    //
    // Return Value:
    //     None
    //
    //***************************************************************************
    public DoLibSoilMaterialSummaryManagerDatabase() { 
      // The connection is obtained at construction, before any read can need the repository.
      m_BrContext = new BrContext(SysDatabase.GetConnection());
    }
    #endregion Constructors
    #region Public Methods


    //*****************************************
    //
    // Retrieve method for primary key
    //
    //*****************************************
    public override DoLibSoilMaterialSummary Retrieve(int iSoilId) {
      // Read's result goes to CreateDomainSummaryFromPayload without a null check, so that method
      // decides what a missing id returns.
      AbwLibMatlSoilPayload abwLibMatlSoilPayload     = GetRepository().Read(iSoilId);
      return CreateDomainSummaryFromPayload(abwLibMatlSoilPayload);  
    }


    //*****************************************
    //
    // RetrieveAll method 
    //
    //*****************************************
    public override IReadOnlyList<DoLibSoilMaterialSummary> RetrieveAll() {
      IReadOnlyList<AbwLibMatlSoilPayload> abwLibMatlSoilPayloadList     = GetRepository().ReadAll();

      // Summaries follow the repository's order; an empty payload list gives an empty read-only
      // list.
      List<DoLibSoilMaterialSummary> do_list = new List<DoLibSoilMaterialSummary>();

      foreach (AbwLibMatlSoilPayload payload in abwLibMatlSoilPayloadList)
      {
        DoLibSoilMaterialSummary do_item = CreateDomainSummaryFromPayload(payload);
        do_list.Add(do_item);
      }

      return do_list.AsReadOnly();
    }

    //*****************************************
    //
    // RetrievePayload method 
    //
    //*****************************************
    public override AbwLibMatlSoilPayload RetrievePayload(int iSoilId) {
      // Returns the stored payload without building a summary, for callers that need the raw
      // fields.
      return GetRepository().Read(iSoilId);
    }

    //*****************************************
    //
    // RetrieveAllPayloads method 
    //
    //*****************************************
    public override IReadOnlyList<AbwLibMatlSoilPayload> RetrieveAllPayloads() {
      return GetRepository().ReadAll();
    }


    #endregion Public Methods

    #region Private Methods


    //***************************************************************************
    //
    // GetRepository 
    //
    //***************************************************************************
    private AbwLibMatlSoilRepository GetRepository() {
      // The field is never cleared in this class, so every later call returns the repository built
      // first.
      lock(m_RepoLock) {
        if(m_AbwLibMatlSoilRepository != null) {
          return m_AbwLibMatlSoilRepository;
        }
        
        // Errors raised by the repository are passed to the base manager's
        // OnRepositoryErrorAction.
        m_AbwLibMatlSoilRepository = new AbwLibMatlSoilRepository(m_BrContext, new RepositoryErrorAction(OnRepositoryErrorAction));
        return m_AbwLibMatlSoilRepository;
      }
    }
    #endregion Private Methods
  }
}

/*
 * Reads prestressing strand material rows and returns them either as read-only summaries or as raw
 * payloads. The constructor opens a BrContext on the connection from SysDatabase. Every read goes
 * through GetRepository, which builds one AbwLibMatlPsStrandRepository on that context at first
 * use and returns the same instance afterwards. Retrieve and RetrieveAll convert payloads with the
 * base manager's CreateDomainSummaryFromPayload. RetrievePayload and RetrieveAllPayloads return
 * the repository's payloads unchanged.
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
  /// DoLibPrestressingStrandMaterialSummaryManagerDatabase description.
  /// </summary>
  internal class DoLibPrestressingStrandMaterialSummaryManagerDatabase : DoLibPrestressingStrandMaterialSummaryManager
  {
    #region Declarations

    /// <summary>
    /// Built once in the constructor; the repository created later is bound to this context for the
    /// life of the manager.
    /// </summary>
    private BrContext                       m_BrContext                       = null;
    /// <summary>
    /// Stays null until the first call to GetRepository, then holds the one repository that every
    /// read uses.
    /// </summary>
    private AbwLibMatlPsStrandRepository     m_AbwLibMatlPsStrandRepository     = null;

    /// <summary>
    /// Guards the check-and-create in GetRepository so that concurrent first calls cannot each
    /// build their own repository.
    /// </summary>
    private Object                      m_RepoLock                        = new Object();

    #endregion Declarations
    #region Constructors

    //***************************************************************************
    //
    // DoLibPrestressingStrandMaterialSummaryManagerDatabase Constructor
    //
    // Argument(s):
    //     None
    //
    // Return Value:
    //     None
    //
    //***************************************************************************
    public DoLibPrestressingStrandMaterialSummaryManagerDatabase() { 
      // The connection is taken when the manager is constructed, before any read, so GetRepository
      // always finds a context to pass on.
      m_BrContext = new BrContext(SysDatabase.GetConnection());
    }
    #endregion Constructors
    #region Public Methods


    //*****************************************
    //
    // Retrieve method for primary key
    //
    //*****************************************
    public override DoLibPrestressingStrandMaterialSummary Retrieve(int iMatlPsStrandId) {
      // Read's result is passed on unchecked, so what an unknown id yields is decided by
      // CreateDomainSummaryFromPayload.
      AbwLibMatlPsStrandPayload abwLibMatlPsStrandPayload     = GetRepository().Read(iMatlPsStrandId);
      return CreateDomainSummaryFromPayload(abwLibMatlPsStrandPayload);  
    }


    //*****************************************
    //
    // RetrieveAll method 
    //
    //*****************************************
    public override IReadOnlyList<DoLibPrestressingStrandMaterialSummary> RetrieveAll() {
      IReadOnlyList<AbwLibMatlPsStrandPayload> abwLibMatlPsStrandPayloadList     = GetRepository().ReadAll();

      // Summaries keep the order the repository returned, and an empty payload list gives an empty
      // read-only list.
      List<DoLibPrestressingStrandMaterialSummary> do_list = new List<DoLibPrestressingStrandMaterialSummary>();

      foreach (AbwLibMatlPsStrandPayload payload in abwLibMatlPsStrandPayloadList)
      {
        DoLibPrestressingStrandMaterialSummary do_item = CreateDomainSummaryFromPayload(payload);
        do_list.Add(do_item);
      }

      return do_list.AsReadOnly();
    }

    //*****************************************
    //
    // RetrievePayload method 
    //
    //*****************************************
    public override AbwLibMatlPsStrandPayload RetrievePayload(int iMatlPsStrandId) {
      // Skips the summary conversion and hands back the repository's payload, for callers that
      // need the stored fields themselves.
      return GetRepository().Read(iMatlPsStrandId);
    }

    //*****************************************
    //
    // RetrieveAllPayloads method 
    //
    //*****************************************
    public override IReadOnlyList<AbwLibMatlPsStrandPayload> RetrieveAllPayloads() {
      return GetRepository().ReadAll();
    }


    #endregion Public Methods

    #region Private Methods


    //***************************************************************************
    //
    // GetRepository 
    //
    //***************************************************************************
    private AbwLibMatlPsStrandRepository GetRepository() {
      // The field is never reset anywhere in this class, so every call after the first returns the
      // same repository.
      lock(m_RepoLock) {
        if(m_AbwLibMatlPsStrandRepository != null) {
          return m_AbwLibMatlPsStrandRepository;
        }
        
        // Repository errors are reported through the base manager's OnRepositoryErrorAction.
        m_AbwLibMatlPsStrandRepository = new AbwLibMatlPsStrandRepository(m_BrContext, new RepositoryErrorAction(OnRepositoryErrorAction));
        return m_AbwLibMatlPsStrandRepository;
      }
    }
    #endregion Private Methods
  }
}

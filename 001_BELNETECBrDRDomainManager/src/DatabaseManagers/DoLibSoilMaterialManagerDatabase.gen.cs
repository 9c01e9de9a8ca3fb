/*
 * Manages soil material library entries through a payload cache repository. It reads entries by
 * id, by name or all at once, saves and deletes them, and answers name-uniqueness questions. Reads
 * first try the base manager's PreRetrieve for an object held in a transaction. Otherwise they
 * convert a cached payload with CreateDomainFromPayloadCache and pass the result to PostRetrieve.
 * Save and Delete check Library privileges through SysSecurity, log denials to SysError and wrap
 * the repository call in the base manager's pre and post hooks. All of these operations are public
 * and share one lazily built AbwLibMatlSoilRepositoryCache.
 */
using System;
using System.Collections.Generic;

using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.Common;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Repository.Library;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
//*****************************************
// Note that this file is generated   
//*****************************************

  /// <summary>
  /// DoLibSoilMaterialManagerDatabase description.
  /// </summary>
  internal class DoLibSoilMaterialManagerDatabase : DoLibSoilMaterialManager
  {

    #region Declarations

    /// <summary>
    /// Built at first use by GetRepositoryCache and then reused for every operation of this
    /// manager.
    /// </summary>
    private AbwLibMatlSoilRepositoryCache m_RepoCache = null;
    private Object m_RepoCacheLock = new Object();

    #endregion Declarations
    #region Public Methods

    //*****************************************
    //
    // Retrieve method 
    //
    //*****************************************
    public override DoLibSoilMaterial Retrieve(int iSoilId) {

      // check if the domain object was in transaction
      DoLibSoilMaterial doLibSoilMaterial = (DoLibSoilMaterial)PreRetrieve(iSoilId);
      // An object found by PreRetrieve is returned immediately, with no cache read and no second
      // PostRetrieve.
      if(doLibSoilMaterial != null) {
        return doLibSoilMaterial;
      }

      AbwLibMatlSoilPayloadCache abwLibMatlSoilPayloadCache = GetRepositoryCache().Read(iSoilId);     

      // A soil id with nothing in the cache yields null.
      if(abwLibMatlSoilPayloadCache == null) {
        return null;
      }

      DoLibSoilMaterial do_item = CreateDomainFromPayloadCache(abwLibMatlSoilPayloadCache);
      if(do_item == null) {
        return null;
      }

      // Only freshly converted objects are registered through PostRetrieve.
      PostRetrieve(do_item);
      return do_item; 
    }


    //*****************************************
    //
    // RetrieveByName method 
    //
    //*****************************************
    public override DoLibSoilMaterial RetrieveByName(string sName) {

      // check if the domain object was in transaction
      DoLibSoilMaterial doLibSoilMaterial = (DoLibSoilMaterial)PreRetrieve(sName);
      if(doLibSoilMaterial != null) {
        return doLibSoilMaterial;
      }

      AbwLibMatlSoilRepositoryCache repositoryCache = GetRepositoryCache(); 
      // Stripping illegal characters happens first so that the quote doubling applies to the final
      // text.
      sName = RemoveIllegalChars(sName);
      if(sName != null) {
        // Each single quote is doubled to stay inside the SQL literal; for example it's becomes
        // it''s, giving name LIKE 'it''s'.
        sName = sName.Replace("'", "''");
      }
      // No wildcards are added. A null sName concatenates as nothing, so the clause becomes name
      // LIKE ''.
      string sWhere = @"name LIKE '" + sName + @"' ";
      IReadOnlyList<AbwLibMatlSoilPayloadCache> abwLibMatlSoilPayloadCacheList = repositoryCache.ReadAllWhere(sWhere);

      int iCount = abwLibMatlSoilPayloadCacheList.Count;

      if(iCount == 0) {
        return null;
      }

      // With several matching rows, only the first one returned by the repository is used.
      AbwLibMatlSoilPayloadCache abwLibMatlSoilPayloadCache = abwLibMatlSoilPayloadCacheList[0];

      DoLibSoilMaterial do_item = CreateDomainFromPayloadCache(abwLibMatlSoilPayloadCache);
      if(do_item == null) {
        return null;
      }

      PostRetrieve(do_item);
      return do_item; 
    }

    //***************************************************************************
    //
    // RetrieveAll method 
    //
    //***************************************************************************
    public override IReadOnlyList<DoLibSoilMaterial> RetrieveAll() {
      AbwLibMatlSoilRepositoryCache repositoryCache = GetRepositoryCache();
      IReadOnlyList<AbwLibMatlSoilPayloadCache> abwLibMatlSoilPayloadCacheList = repositoryCache.ReadAll();

      List<DoLibSoilMaterial> do_list = new List<DoLibSoilMaterial>();

      foreach (AbwLibMatlSoilPayloadCache abwLibMatlSoilPayloadCache in abwLibMatlSoilPayloadCacheList)
      {
        DoLibSoilMaterial do_item = CreateDomainFromPayloadCache(abwLibMatlSoilPayloadCache);
        // If any payload fails to convert, the whole result is null, not a shorter list, so
        // callers must handle null besides an empty list.
        if(do_item == null) {
          return null;
        }

        PostRetrieve(do_item);
        do_list.Add(do_item);
      }

      return do_list.AsReadOnly();
    }

    //***************************************************************************
    //
    // Save method 
    //
    //***************************************************************************
    public override bool Save(DoLibSoilMaterial doLibSoilMaterial) {

      bool bResult = false;

      // The cast through IDoLibSoilMaterialDataControl throws InvalidCastException when the object
      // does not implement that interface.
      DoLibSoilMaterial do_item = (DoLibSoilMaterial)(IDoLibSoilMaterialDataControl)doLibSoilMaterial;
      AbwLibMatlSoilRepositoryCache cache = GetRepositoryCache();

      // The payload cache is taken from the domain object, so the repository stores the object's
      // current state.
      AbwLibMatlSoilPayloadCache cachePayload = (AbwLibMatlSoilPayloadCache)((IDoDataControlObject)do_item).GetPayloadCache();
      AbwLibMatlSoilPayloadRecord record      = cachePayload.LibMatlSoilPayloadRecord;

      bool bIsNewItem = false;

      PayloadStatus status = ((IPayloadRecord)record).Status;
      // New or Exported status sends the record to Create; any other status sends it to Update.
      if(status == PayloadStatus.New || status == PayloadStatus.Exported)
      {
        bIsNewItem = true;
      }
      // PreSave is called before any privilege check, so the hook runs even for a save that is
      // then denied.
      if(!PreSave(doLibSoilMaterial, bIsNewItem)) 
      {
        return false;
      }

      if(bIsNewItem)
      {
        // Creating needs the Library create privilege. On denial a message is added to SysError
        // and the cache is left untouched.
        if (!SysSecurity.CanCreate(AfSecurityPrivilege.Library))
        {
          SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(AfSecurityPrivilege.Library) + " create privilege for DoLibSoilMaterial");
          return false;
        }

        bResult = cache.Create(cachePayload);
      }
      else 
      {
        // Updates need only the Library write privilege.
        if (!SysSecurity.CanWrite(AfSecurityPrivilege.Library))
        {
          SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(AfSecurityPrivilege.Library) + " write privilege for DoLibSoilMaterial");
          return false;
        }

        bResult = cache.Update(cachePayload);
      }

      // PostSave is called only after a successful Create or Update; a false from the repository
      // is returned as is.
      if(bResult) {
        PostSave(doLibSoilMaterial, bIsNewItem);
      }

      return bResult;
    }

    //***************************************************************************
    //
    // Delete method 
    //
    //***************************************************************************
    public override bool Delete(int iSoilId) {

      // Privileges are checked before PreDelete, so a denied delete never calls the hook.
      if (!SysSecurity.CanDelete(AfSecurityPrivilege.Library))
      {
        SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(AfSecurityPrivilege.Library) + " delete privilege for DoLibSoilMaterial");
        return false;
      }
      
      if(!PreDelete(iSoilId)) 
      {
        return false;
      }

      bool bResult = GetRepositoryCache().Delete(iSoilId);

      // PostDelete runs only when the repository reports that the delete succeeded.
      if(bResult) {
        PostDelete(iSoilId);
      }
      
      return bResult;
    }

    //***************************************************************************
    //
    // IsUniqueName method 
    //
    //***************************************************************************
    public override bool IsUniqueName(string sName) {
      // Uses 0 for the id and otherwise the same repository check as the overload that takes one.
      return GetRepositoryCache().IsUniqueName(sName, 0);
    }

    //***************************************************************************
    //
    // IsUniqueName method 
    //
    //***************************************************************************
    public override bool IsUniqueName(string sName, int iSoilId) {
      return GetRepositoryCache().IsUniqueName(sName, iSoilId);
    }

    //***************************************************************************
    //
    // FindUniqueName method 
    //
    //***************************************************************************
    public override string FindUniqueName(string sName, DoLibSoilMaterial doLibSoilMaterial) {
      // The object's own SoilId, read through its data-control interface, is passed to the
      // repository with the requested name.
      return GetRepositoryCache().FindUniqueName(sName, ((IDoLibSoilMaterialDataControl)doLibSoilMaterial).SoilId);
    }

    #endregion Public Methods
    #region Private Methods

    //***************************************************************************
    //
    // GetRepositoryCache 
    //
    //***************************************************************************
    private AbwLibMatlSoilRepositoryCache GetRepositoryCache() {
      // Holding the lock across the null check and the creation means concurrent first calls get
      // one shared repository.
      lock(m_RepoCacheLock) {
        if(m_RepoCache != null) {
          return m_RepoCache;
        }

        // Built without a BrContext, with errors routed to the base manager's
        // OnRepositoryErrorAction.
        m_RepoCache = new AbwLibMatlSoilRepositoryCache(new RepositoryErrorAction(OnRepositoryErrorAction));
        return m_RepoCache;
      }
    }
    #endregion Private Methods
  }
}

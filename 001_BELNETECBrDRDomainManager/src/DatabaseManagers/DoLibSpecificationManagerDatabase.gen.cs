/*
 * Manages specification library entries through a payload cache repository. It covers reads by id,
 * by name and in bulk, saving, deleting and name-uniqueness checks. Single reads first try the
 * base manager's PreRetrieve for an object held in a transaction. Otherwise they convert a cached
 * payload with CreateDomainFromPayloadCache and register the result through PostRetrieve. Save and
 * Delete enforce Library privileges through SysSecurity, record denials in SysError and wrap the
 * repository call in pre and post hooks. Every operation uses one AbwLibSpecRepositoryCache,
 * created lazily under a lock.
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
  /// DoLibSpecificationManagerDatabase description.
  /// </summary>
  internal class DoLibSpecificationManagerDatabase : DoLibSpecificationManager
  {

    #region Declarations

    /// <summary>
    /// Built on first use by GetRepositoryCache and then shared by every operation of this manager.
    /// </summary>
    private AbwLibSpecRepositoryCache m_RepoCache = null;
    private Object m_RepoCacheLock = new Object();

    #endregion Declarations
    #region Public Methods

    //*****************************************
    //
    // Retrieve method 
    //
    //*****************************************
    public override DoLibSpecification Retrieve(int iSpecId) {

      // check if the domain object was in transaction
      DoLibSpecification doLibSpecification = (DoLibSpecification)PreRetrieve(iSpecId);
      // A transaction hit from PreRetrieve is returned directly, skipping the cache and
      // PostRetrieve.
      if(doLibSpecification != null) {
        return doLibSpecification;
      }

      AbwLibSpecPayloadCache abwLibSpecPayloadCache = GetRepositoryCache().Read(iSpecId);     

      // An id with nothing cached gives null.
      if(abwLibSpecPayloadCache == null) {
        return null;
      }

      DoLibSpecification do_item = CreateDomainFromPayloadCache(abwLibSpecPayloadCache);
      if(do_item == null) {
        return null;
      }

      // PostRetrieve is applied only to objects just built from the cache.
      PostRetrieve(do_item);
      return do_item; 
    }


    //*****************************************
    //
    // RetrieveByName method 
    //
    //*****************************************
    public override DoLibSpecification RetrieveByName(string sName) {

      // check if the domain object was in transaction
      DoLibSpecification doLibSpecification = (DoLibSpecification)PreRetrieve(sName);
      if(doLibSpecification != null) {
        return doLibSpecification;
      }

      AbwLibSpecRepositoryCache repositoryCache = GetRepositoryCache(); 
      // Illegal characters are removed first so that the quote doubling works on the final name.
      sName = RemoveIllegalChars(sName);
      if(sName != null) {
        // Doubling single quotes keeps the name inside the SQL literal; for example A'B becomes
        // A''B, and the clause reads name LIKE 'A''B'.
        sName = sName.Replace("'", "''");
      }
      // No wildcards are added. A null sName concatenates as nothing, which gives name LIKE ''.
      string sWhere = @"name LIKE '" + sName + @"' ";
      IReadOnlyList<AbwLibSpecPayloadCache> abwLibSpecPayloadCacheList = repositoryCache.ReadAllWhere(sWhere);

      int iCount = abwLibSpecPayloadCacheList.Count;

      if(iCount == 0) {
        return null;
      }

      // If several rows match, only the first one returned is used.
      AbwLibSpecPayloadCache abwLibSpecPayloadCache = abwLibSpecPayloadCacheList[0];

      DoLibSpecification do_item = CreateDomainFromPayloadCache(abwLibSpecPayloadCache);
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
    public override IReadOnlyList<DoLibSpecification> RetrieveAll() {
      AbwLibSpecRepositoryCache repositoryCache = GetRepositoryCache();
      IReadOnlyList<AbwLibSpecPayloadCache> abwLibSpecPayloadCacheList = repositoryCache.ReadAll();

      List<DoLibSpecification> do_list = new List<DoLibSpecification>();

      foreach (AbwLibSpecPayloadCache abwLibSpecPayloadCache in abwLibSpecPayloadCacheList)
      {
        DoLibSpecification do_item = CreateDomainFromPayloadCache(abwLibSpecPayloadCache);
        // One failed conversion turns the whole result into null rather than a partial list, so
        // callers must check for null as well as for an empty list.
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
    public override bool Save(DoLibSpecification doLibSpecification) {

      bool bResult = false;

      // The cast through IDoLibSpecificationDataControl throws InvalidCastException if the object
      // lacks that interface.
      DoLibSpecification do_item = (DoLibSpecification)(IDoLibSpecificationDataControl)doLibSpecification;
      AbwLibSpecRepositoryCache cache = GetRepositoryCache();

      // The payload cache comes from the domain object, so its current state is what gets written.
      AbwLibSpecPayloadCache cachePayload = (AbwLibSpecPayloadCache)((IDoDataControlObject)do_item).GetPayloadCache();
      AbwLibSpecPayloadRecord record      = cachePayload.LibSpecPayloadRecord;

      bool bIsNewItem = false;

      PayloadStatus status = ((IPayloadRecord)record).Status;
      // New or Exported status leads to Create; every other status leads to Update.
      if(status == PayloadStatus.New || status == PayloadStatus.Exported)
      {
        bIsNewItem = true;
      }
      // PreSave runs ahead of the privilege check, so it is called even for a save that is later
      // denied.
      if(!PreSave(doLibSpecification, bIsNewItem)) 
      {
        return false;
      }

      if(bIsNewItem)
      {
        // Creating needs the Library create privilege. A denial logs to SysError and returns
        // before any cache call.
        if (!SysSecurity.CanCreate(AfSecurityPrivilege.Library))
        {
          SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(AfSecurityPrivilege.Library) + " create privilege for DoLibSpecification");
          return false;
        }

        bResult = cache.Create(cachePayload);
      }
      else 
      {
        // Updating checks only the Library write privilege.
        if (!SysSecurity.CanWrite(AfSecurityPrivilege.Library))
        {
          SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(AfSecurityPrivilege.Library) + " write privilege for DoLibSpecification");
          return false;
        }

        bResult = cache.Update(cachePayload);
      }

      // PostSave follows only a successful Create or Update, and the repository's result is
      // returned unchanged.
      if(bResult) {
        PostSave(doLibSpecification, bIsNewItem);
      }

      return bResult;
    }

    //***************************************************************************
    //
    // Delete method 
    //
    //***************************************************************************
    public override bool Delete(int iSpecId) {

      // The privilege check precedes PreDelete, so a denied delete never reaches the hook.
      if (!SysSecurity.CanDelete(AfSecurityPrivilege.Library))
      {
        SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(AfSecurityPrivilege.Library) + " delete privilege for DoLibSpecification");
        return false;
      }
      
      if(!PreDelete(iSpecId)) 
      {
        return false;
      }

      bool bResult = GetRepositoryCache().Delete(iSpecId);

      // PostDelete is called only when the repository reports success.
      if(bResult) {
        PostDelete(iSpecId);
      }
      
      return bResult;
    }

    //***************************************************************************
    //
    // IsUniqueName method 
    //
    //***************************************************************************
    public override bool IsUniqueName(string sName) {
      // Passes 0 as the id and otherwise performs the same repository check as the two-argument
      // overload.
      return GetRepositoryCache().IsUniqueName(sName, 0);
    }

    //***************************************************************************
    //
    // IsUniqueName method 
    //
    //***************************************************************************
    public override bool IsUniqueName(string sName, int iSpecId) {
      return GetRepositoryCache().IsUniqueName(sName, iSpecId);
    }

    //***************************************************************************
    //
    // FindUniqueName method 
    //
    //***************************************************************************
    public override string FindUniqueName(string sName, DoLibSpecification doLibSpecification) {
      // The object's own SpecId, taken through its data-control interface, goes to the repository
      // with the requested name.
      return GetRepositoryCache().FindUniqueName(sName, ((IDoLibSpecificationDataControl)doLibSpecification).SpecId);
    }

    #endregion Public Methods
    #region Private Methods

    //***************************************************************************
    //
    // GetRepositoryCache 
    //
    //***************************************************************************
    private AbwLibSpecRepositoryCache GetRepositoryCache() {
      // Holding the lock over the null check and the creation ensures concurrent first calls share
      // one repository.
      lock(m_RepoCacheLock) {
        if(m_RepoCache != null) {
          return m_RepoCache;
        }

        // Created without a BrContext, with errors sent to the base manager's
        // OnRepositoryErrorAction.
        m_RepoCache = new AbwLibSpecRepositoryCache(new RepositoryErrorAction(OnRepositoryErrorAction));
        return m_RepoCache;
      }
    }
    #endregion Private Methods
  }
}

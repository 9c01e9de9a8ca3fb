/*
 * Manages rebar library entries through a payload cache repository. It reads entries by id, by
 * name or all at once, saves and deletes them, and checks whether names are unique. Each single
 * read first asks the base manager's PreRetrieve for an object already held in a transaction.
 * Otherwise it reads a payload cache, converts it with CreateDomainFromPayloadCache and registers
 * the result with PostRetrieve. Save and Delete wrap the repository call in the PreSave/PostSave
 * or PreDelete/PostDelete hooks and check Library privileges through SysSecurity. A denied
 * privilege adds a message to SysError and returns false. All access goes through one lazily
 * created AbwLibRebarRepositoryCache.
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
  /// DoLibRebarManagerDatabase description.
  /// </summary>
  internal class DoLibRebarManagerDatabase : DoLibRebarManager
  {
    #region Declarations

    /// <summary>
    /// Created on first use by GetRepositoryCache and then shared by every read, save, delete and
    /// name check of this manager.
    /// </summary>
    private AbwLibRebarRepositoryCache m_RepoCache = null;
    private Object m_RepoCacheLock = new Object();

    #endregion Declarations
    #region Constructors

    //***************************************************************************
    //
    // DoLibRebarManagerDatabase Constructor
    //
    // Argument(s):
    //     None
    //
    // Return Value:
    //     None
    //
    //***************************************************************************
    public DoLibRebarManagerDatabase() {
    }
    #endregion Constructors
    #region Protected Methods

    //*****************************************
    //
    // Retrieve method 
    //
    //*****************************************
    protected override DoLibRebar Retrieve(int iRebarId) {
      // check if the domain object was in transaction
      DoLibRebar doLibRebar = (DoLibRebar)PreRetrieve(iRebarId);
      // A hit from PreRetrieve is returned as it is, without reading the cache and without calling
      // PostRetrieve again.
      if(doLibRebar != null) {
        return doLibRebar;
      }

      AbwLibRebarPayloadCache abwLibRebarPayloadCache = GetRepositoryCache().Read(iRebarId);     

      // An id with no cached payload gives null rather than an exception.
      if(abwLibRebarPayloadCache == null) {
        return null;
      }

      DoLibRebar do_item = CreateDomainFromPayloadCache(abwLibRebarPayloadCache);
      if(do_item == null) {
        return null;
      }

      // PostRetrieve runs only for objects newly built from the cache, and only after the
      // conversion succeeded.
      PostRetrieve(do_item);
      return do_item; 
    }


    //*****************************************
    //
    // RetrieveByName method 
    //
    //*****************************************
    protected override DoLibRebar RetrieveByName(string sName) {
      // check if the domain object was in transaction
      DoLibRebar doLibRebar = (DoLibRebar)PreRetrieve(sName);
      if(doLibRebar != null) {
        return doLibRebar;
      }

      AbwLibRebarRepositoryCache repositoryCache = GetRepositoryCache(); 
      // Illegal characters are stripped before quoting, so the quote doubling below works on the
      // final text.
      sName = RemoveIllegalChars(sName);
      if(sName != null) {
        // Doubling each single quote keeps the name inside the SQL string literal; for example 12'
        // bar becomes 12'' bar, and the clause reads name LIKE '12'' bar'.
        sName = sName.Replace("'", "''");
      }
      // No wildcards are added here. A null sName concatenates as nothing, which gives name LIKE
      // ''.
      string sWhere = @"name LIKE '" + sName + @"' ";
      IReadOnlyList<AbwLibRebarPayloadCache> abwLibRebarPayloadCacheList = repositoryCache.ReadAllWhere(sWhere);

      int iCount = abwLibRebarPayloadCacheList.Count;

      if(iCount == 0) {
        return null;
      }

      // When several rows match, only the first one the repository returned is used.
      AbwLibRebarPayloadCache abwLibRebarPayloadCache = abwLibRebarPayloadCacheList[0];

      DoLibRebar do_item = CreateDomainFromPayloadCache(abwLibRebarPayloadCache);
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
    public override IReadOnlyList<DoLibRebar> RetrieveAll() {
      AbwLibRebarRepositoryCache repositoryCache = GetRepositoryCache();
      IReadOnlyList<AbwLibRebarPayloadCache> abwLibRebarPayloadCacheList = repositoryCache.ReadAll();

      List<DoLibRebar> do_list = new List<DoLibRebar>();

      foreach (AbwLibRebarPayloadCache abwLibRebarPayloadCache in abwLibRebarPayloadCacheList)
      {
        DoLibRebar do_item = CreateDomainFromPayloadCache(abwLibRebarPayloadCache);
        // A single failed conversion makes the whole call return null instead of a partial list,
        // so callers must test for null as well as for an empty list.
        if(do_item == null) {
          return null;
        }

        PostRetrieve(do_item);
        do_list.Add(do_item);
      }

      return do_list.AsReadOnly();
    }

    //*****************************************
    //
    // Save method 
    //
    //*****************************************
    protected override bool Save(DoLibRebar doLibRebar) {
      bool bResult = false;

      // Casting through IDoLibRebarDataControl throws InvalidCastException if the object does not
      // implement that interface.
      DoLibRebar do_item = (DoLibRebar)(IDoLibRebarDataControl)doLibRebar;
      AbwLibRebarRepositoryCache cache = GetRepositoryCache();

      // The payload cache and its record come from the domain object itself, so the repository
      // writes whatever state the object holds at this moment.
      AbwLibRebarPayloadCache cachePayload = (AbwLibRebarPayloadCache)((IDoDataControlObject)do_item).GetPayloadCache();
      AbwLibRebarPayloadRecord record      = cachePayload.LibRebarPayloadRecord;

      bool bIsNewItem = false;

      PayloadStatus status = ((IPayloadRecord)record).Status;
      // The record status picks the path. New or Exported goes to Create, and every other status
      // goes to Update.
      if(status == PayloadStatus.New || status == PayloadStatus.Exported)
      {
        bIsNewItem = true;
      }
      // PreSave runs before the privilege check, so the hook is called even for a save that is
      // denied afterwards.
      if(!PreSave(doLibRebar, bIsNewItem)) 
      {
        return false;
      }

      if(bIsNewItem)
      {
        // Creating requires the Library create privilege. A denial adds a message to SysError and
        // returns before the cache is touched.
        if (!SysSecurity.CanCreate(AfSecurityPrivilege.Library))
        {
          SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(AfSecurityPrivilege.Library) + " create privilege for DoLibRebar");
          return false;
        }

        bResult = cache.Create(cachePayload);
      }
      else 
      {
        if (!SysSecurity.CanWrite(AfSecurityPrivilege.Library))
        {
          SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(AfSecurityPrivilege.Library) + " write privilege for DoLibRebar");
          return false;
        }

        // Updating requires only the Library write privilege, which is checked just above.
        bResult = cache.Update(cachePayload);
      }

      // PostSave is skipped when Create or Update reports failure, and that false is returned
      // unchanged.
      if(bResult) {
        PostSave(doLibRebar, bIsNewItem);
      }

      return bResult;
    }

    //*****************************************
    //
    // Delete method 
    //
    //*****************************************
    protected override bool Delete(int iRebarId) {

      // Unlike Save, the privilege check comes before the hook, so a denied delete never reaches
      // PreDelete.
      if (!SysSecurity.CanDelete(AfSecurityPrivilege.Library))
      {
        SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(AfSecurityPrivilege.Library) + " delete privilege for DoLibRebar");
        return false;
      }
      
      if(!PreDelete(iRebarId)) 
      {
        return false;
      }

      // PostDelete follows only when the repository reports that the delete succeeded.
      bool bResult = GetRepositoryCache().Delete(iRebarId);

      if(bResult) {
        PostDelete(iRebarId);
      }
      
      return bResult;
    }
    #endregion Protected Methods

    #region Public Methods

    //***************************************************************************
    //
    // IsUniqueName method 
    //
    //***************************************************************************
    public override bool IsUniqueName(string sName) {
      // Passes 0 as the id and otherwise runs the same repository check as the two-argument
      // overload.
      return GetRepositoryCache().IsUniqueName(sName, 0);
    }

    //***************************************************************************
    //
    // IsUniqueName method 
    //
    //***************************************************************************
    public override bool IsUniqueName(string sName, int iRebarId) {
      return GetRepositoryCache().IsUniqueName(sName, iRebarId);
    }

    //***************************************************************************
    //
    // FindUniqueName method 
    //
    //***************************************************************************
    public override string FindUniqueName(string sName, DoLibRebar doLibRebar) {
      // The object's own RebarId, read through its data-control interface, is passed to the
      // repository together with the requested name.
      return GetRepositoryCache().FindUniqueName(sName, ((IDoLibRebarDataControl)doLibRebar).RebarId);
    }

    #endregion Public Methods
    #region Private Methods

    //***************************************************************************
    //
    // GetRepositoryCache 
    //
    //***************************************************************************
    private AbwLibRebarRepositoryCache GetRepositoryCache() {
      // The lock turns the null check and the creation into one step, so concurrent first calls
      // share a single cache repository.
      lock(m_RepoCacheLock) {
        if(m_RepoCache != null) {
          return m_RepoCache;
        }

        // Unlike the summary managers, no BrContext is passed here, and errors go to the base
        // manager's OnRepositoryErrorAction.
        m_RepoCache = new AbwLibRebarRepositoryCache(new RepositoryErrorAction(OnRepositoryErrorAction));
        return m_RepoCache;
      }
    }
    #endregion Private Methods
  }
}

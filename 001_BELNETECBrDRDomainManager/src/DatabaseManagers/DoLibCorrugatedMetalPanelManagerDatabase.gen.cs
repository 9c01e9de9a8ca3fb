using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Repository.Library;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
   #region DoLibCorrugatedMetalPanelManagerDatabase
   //------------------------------------------------
   // DoLibCorrugatedMetalPanelManagerDatabase
   //------------------------------------------------
   /// <summary>
   /// Database implementation of the DoLibCorrugatedMetalPanelManager.
   /// </summary>
   internal class DoLibCorrugatedMetalPanelManagerDatabase : DoLibCorrugatedMetalPanelManager
   {
      /// <summary>
      /// Created lazily by GetRepositoryCache and then reused for the life of this manager, so
      /// every call shares one repository cache.
      /// </summary>
      private AbwLibCorrMetalPanelRepositoryCache m_RepoCache = null;
      /// <summary>
      /// Guards only the lazy creation of m_RepoCache so that concurrent first calls build one
      /// cache, not two.
      /// </summary>
      private object m_RepoCacheLock = new object();

      #region public override DoLibCorrugatedMetalPanel Retrieve(int iCorrMetalPanelId)
      /// <summary>
      /// Returns whatever PreRetrieve supplies before touching the repository cache; null means the
      /// id was not found or could not be turned into a domain object.
      /// </summary>
      public override DoLibCorrugatedMetalPanel Retrieve(int iCorrMetalPanelId)
      {
         // A non-null result here short-circuits the repository read and also skips PostRetrieve.
         DoLibCorrugatedMetalPanel doLibCorrugatedMetalPanel = (DoLibCorrugatedMetalPanel)PreRetrieve(iCorrMetalPanelId);
         if (doLibCorrugatedMetalPanel != null)
         {
            return doLibCorrugatedMetalPanel;
         }

         // A null read means no record with this id exists in the cache.
         AbwLibCorrMetalPanelPayloadCache abwLibCorrMetalPanelPayloadCache = GetRepositoryCache().Read(iCorrMetalPanelId);
         if (abwLibCorrMetalPanelPayloadCache == null)
         {
            return(null);
         }

         DoLibCorrugatedMetalPanel doLibCorrMetalPanel = CreateDomainFromPayloadCache(abwLibCorrMetalPanelPayloadCache);
         if (doLibCorrMetalPanel == null)
         {
            return(null);
         }

         // Runs only for objects built here from the cache, never for one returned by PreRetrieve.
         PostRetrieve(doLibCorrMetalPanel);

         return doLibCorrMetalPanel;
      }
      #endregion

      #region override public DoLibCorrugatedMetalPanel RetrieveByName(string sName)
      /// <summary>
      /// Retrieves a corrugated metal panel with the specified Name.
      /// </summary>
      /// <param name="sName">
      /// The Name of the corrugated metal panel to retrieve.
      /// </param>
      /// <returns>
      /// The associated domain object if found otherwise null.
      /// </returns>
      public override DoLibCorrugatedMetalPanel RetrieveByName(string sName)
      {
         // Same short-circuit as Retrieve: a non-null result skips the name lookup and
         // PostRetrieve.
         DoLibCorrugatedMetalPanel doLibCorrugatedMetalPanel = (DoLibCorrugatedMetalPanel)PreRetrieve(sName);
         if (doLibCorrugatedMetalPanel != null)
         {
            return doLibCorrugatedMetalPanel;
         }

         AbwLibCorrMetalPanelRepositoryCache abwLibCorrMetalPanelRepositoryCache = GetRepositoryCache();

         // if Name has single quotes in it, remove them
         sName = RemoveIllegalChars(sName);

         string sWhere;
         // The name is put straight into the SQL text, so the quote stripping above must stay
         // ahead of this line. LIKE without wildcards added here, so a plain name matches as a
         // whole, but any % or _ left in the name still acts as a pattern.
         sWhere = "name LIKE '" + sName + "' ";

            
         IReadOnlyList<AbwLibCorrMetalPanelPayloadCache> abwLibCorrMetalPanelPayloadCacheList = abwLibCorrMetalPanelRepositoryCache.ReadAllWhere(sWhere);

         // An empty list means no match; when several names match, only the first in the returned
         // order is used.
         if (abwLibCorrMetalPanelPayloadCacheList.Count == 0)
         {
            return null;
         }

         AbwLibCorrMetalPanelPayloadCache abwLibCorrMetalPanelPayloadCache = abwLibCorrMetalPanelPayloadCacheList[0];
         DoLibCorrugatedMetalPanel doLibCorrMetalPanel = CreateDomainFromPayloadCache(abwLibCorrMetalPanelPayloadCache);
         if (doLibCorrMetalPanel == null)
         {
            return null;
         }

         PostRetrieve(doLibCorrMetalPanel);

         return doLibCorrMetalPanel;
      }
      #endregion
    
      #region public override IReadOnlyList<DoLibCorrugatedMetalPanel> RetrieveAll()
      /// <summary>
      /// Retrieves a list of all corrugated metal panels.
      /// </summary>
      /// <returns>
      /// A list of corrugated metal panels. List will be empty if no
      /// corrugated metal panels found.
      /// </returns>
      public override IReadOnlyList<DoLibCorrugatedMetalPanel> RetrieveAll()
      {
         // An empty cache gives an empty list, not null.
         IReadOnlyList<AbwLibCorrMetalPanelPayloadCache> abwLibCorrMetalPanelCacheList = GetRepositoryCache().ReadAll();

         List<DoLibCorrugatedMetalPanel> doLibCorrMetalPanelList = new List<DoLibCorrugatedMetalPanel>();

         foreach (AbwLibCorrMetalPanelPayloadCache abwLibCorrMetalPanelPayloadCache in abwLibCorrMetalPanelCacheList)
         {
            DoLibCorrugatedMetalPanel doLibCorrMetalPanel = CreateDomainFromPayloadCache(abwLibCorrMetalPanelPayloadCache);
            // One item that cannot be converted makes the whole call return null, dropping the
            // items already built, so callers must handle null as well as empty.
            if (doLibCorrMetalPanel == null)
            {
               return null;
            }

            PostRetrieve(doLibCorrMetalPanel);

            doLibCorrMetalPanelList.Add(doLibCorrMetalPanel);
         }

         return doLibCorrMetalPanelList.AsReadOnly();
      }
      #endregion

      #region public override bool Save(DoLibCorrugatedMetalPanel doLibCorrugatedMetalPanel)
      /// <summary>
      /// Saves the corrugated metal panel to the persistent store.
      /// </summary>
      /// <param name="doLibCorrugatedMetalPanel">
      /// The corrugated metal panel to save.
      /// </param>
      /// <returns>
      /// True if successful otherwise false.
      /// </returns>
      public override bool Save(DoLibCorrugatedMetalPanel doLibCorrugatedMetalPanel)
      {
         bool bSaved = false;

         // The cast throws if the object does not implement IDoDataControlObject; a null argument
         // fails on the next member access instead of returning false.
         IDoDataControlObject iDoDataControlObject = (IDoDataControlObject)doLibCorrugatedMetalPanel;
         AbwLibCorrMetalPanelRepositoryCache abwLibCorrMetalPanelRepositoryCache = GetRepositoryCache();
         AbwLibCorrMetalPanelPayloadCache abwLibCorrMetalPanelPayloadCache = (AbwLibCorrMetalPanelPayloadCache)iDoDataControlObject.GetPayloadCache();
         AbwLibCorrMetalPanelPayloadRecord abwLibCorrMetalPanelPayloadRecord = abwLibCorrMetalPanelPayloadCache.LibCorrMetalPanelPayloadRecord;

         bool bCreateNew = false;
         // Status picks create or update: Created and CreatedCheckedOut are inserted, every other
         // status is written as an update.
         PayloadStatus payloadStatus = ((IPayloadRecord)abwLibCorrMetalPanelPayloadRecord).Status;
         if (payloadStatus == PayloadStatus.Created || payloadStatus == PayloadStatus.CreatedCheckedOut)
         {
            bCreateNew = true;
         }

         // PreSave runs before the privilege check, so it sees and can veto the save even for a
         // user who would then be refused.
         if (PreSave(doLibCorrugatedMetalPanel, bCreateNew) == false)
         {
            return false;
         }


         if (bCreateNew == true)
         {
            // check privileges
            if (SysSecurity.CanCreate(SysSecurity.ePrivilege.StructureLibrary) == false)
            {
               // Failures are reported through SysError and a false return, not by throwing.
               SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.ePrivilege.StructureLibrary) + " create privilege for DoLibCorrugatedMetalPanel");
               return(false);
            }

            bSaved = abwLibCorrMetalPanelRepositoryCache.Create(abwLibCorrMetalPanelPayloadCache);
         }
         else
         {
            // check privileges
            if (SysSecurity.CanWrite(SysSecurity.ePrivilege.StructureLibrary) == false)
            {
               SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.ePrivilege.StructureLibrary) + " write privilege for DoLibCorrugatedMetalPanel");
               return(false);
            }

            bSaved = abwLibCorrMetalPanelRepositoryCache.Update(abwLibCorrMetalPanelPayloadCache);
         }

         if (bSaved == true)
         {
            // PostSave runs only after the repository reports success, and gets the same create
            // flag PreSave saw.
            PostSave(doLibCorrugatedMetalPanel, bCreateNew);
         }

         return bSaved;
      }
      #endregion

      #region public override bool Delete(int iCorrMetalPanelId)
      /// <summary>
      /// Deletes a corrugated metal panel with specified identifier from the
      /// persistent store.
      /// </summary>
      /// <param name="iCorrMetalPanelId">
      /// The corrugated metal panel identifier.
      /// </param>
      /// <returns>
      /// True if successful otherwise false.
      /// </returns>
      public override bool Delete(int iCorrMetalPanelId)
      {
         // check privileges
         if (SysSecurity.CanDelete(SysSecurity.ePrivilege.StructureLibrary) == false)
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.ePrivilege.StructureLibrary) + " delete privilege for DoLibCorrugatedMetalPanel");
            return(false);
         }

         if (PreDelete(iCorrMetalPanelId) == false)
         {
            return false;
         }


         // False here means the repository did not delete the record; PostDelete is then skipped.
         bool bDeleted = GetRepositoryCache().Delete(iCorrMetalPanelId);

         if (bDeleted == true)
         {
            PostDelete(iCorrMetalPanelId);
         }

         return bDeleted;
      }
      #endregion

      #region public override bool IsUniqueName(string sName)
      /// <summary>
      /// Tests the name for uniqueness.
      /// </summary>
      /// <param name="sName">
      /// The name to test for uniqueness.
      /// </param>
      /// <returns>
      /// True if unique otherwise false.
      /// </returns>
      public override bool IsUniqueName(string sName)
      {
         // Id 0 is passed as the id to ignore, so no existing record is left out of the check.
         return GetRepositoryCache().IsUniqueName(sName, 0);
      }
      #endregion
      
      #region public override bool IsUniqueName(string sName, int iCorrMetalPanelId)
      /// <summary>
      /// Tests the name for uniqueness while ignoring the name associated with
      /// the id.
      /// </summary>
      /// <param name="sName">
      /// The name to test for uniqueness.
      /// </param>
      /// <param name="iCorrMetalPanelId">
      /// A corrugated metal panel identifier. The corrugated metal panel's
      /// associated name is ignored in the uniqueness testing.
      /// </param>
      public override bool IsUniqueName(string sName, int iCorrMetalPanelId)
      {
         return GetRepositoryCache().IsUniqueName(sName, iCorrMetalPanelId);
      }
      #endregion
      #region public override string FindUniqueName(string sName, DoLibCorrugatedMetalPanel doLibCorrugatedMetalPanel)
      /// <summary>
      /// Returns a variation of the name parameter that is unique in the database.
      /// If the name is unique it will be returned otherwise a similar name will
      /// be returned.
      /// </summary>
      /// <param name="sName">
      /// The name to test for uniqueness.
      /// </param>
      /// <param name="doLibCorrugatedMetalPanel">
      /// The domain object to test the name against. Null is OK.
      /// </param>
      /// <returns>
      /// The unique name.
      /// </returns>
      public override string FindUniqueName(string sName, DoLibCorrugatedMetalPanel doLibCorrugatedMetalPanel)
      {
         // A null object maps to id 0, so the search ignores no existing record; otherwise the
         // object's own name does not count as a clash.
         int iCorrMetalPanelId = (doLibCorrugatedMetalPanel == null) ? 0 : ((IDoLibCorrugatedMetalPanelDataControl)doLibCorrugatedMetalPanel).CorrMetalPanelId;
         return(GetRepositoryCache().FindUniqueName(sName, iCorrMetalPanelId));
      }
      #endregion
      
      #region private AbwLibCorrMetalPanelRepositoryCache GetRepositoryCache()
      /// <summary>
      /// Builds the repository cache on first use under m_RepoCacheLock; it is never rebuilt once
      /// made.
      /// </summary>
      private AbwLibCorrMetalPanelRepositoryCache GetRepositoryCache()
      {
         lock (m_RepoCacheLock)
         {
            if (m_RepoCache == null)
            {
               m_RepoCache = new AbwLibCorrMetalPanelRepositoryCache(OnRepositoryErrorAction);
            }

            return m_RepoCache;
         }
      }
      #endregion
   }
   #endregion
}

using BELNETEC.BrDR.Domain.Data;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;
using System;
using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>
    /// Full read, save, delete and uniqueness checks for prestressed shapes, all through one lazily
    /// created cache repository.
    /// </summary>
    internal class DoLibPrestressedShapeManagerDatabase : DoLibPrestressedShapeManager
    {
        #region Fields
        private AbwLibPsShapeRepositoryCache m_RepoCache;
        private object m_RepoCacheLock = new object();
        #endregion

        #region Methods

        /// <summary>Retrieves the record in the database that matches this Id.</summary>
        /// <param name="iPsShapeId">Id that represents this object in the database</param>
        /// <returns>Prestressed shape, can be null</returns>
        public override DoLibPrestressedShape Retrieve(int iPsShapeId)
        {
            // PreRetrieve may already hold the shape; if it returns one, the repository is not
            // read at all.
            DoLibPrestressedShape doLibPrestressedShape = (DoLibPrestressedShape)PreRetrieve(iPsShapeId);
            if (doLibPrestressedShape != null)
                return doLibPrestressedShape;

            AbwLibPsShapePayloadCache payloadCache = GetRepositoryCache().Read(iPsShapeId);

            if (payloadCache == null)
                return null;

            // A payload that exists but cannot be converted still gives null, same as a missing
            // Id.
            doLibPrestressedShape = CreateDomainFromPayloadCache(payloadCache);

            if (doLibPrestressedShape == null)
                return null;

            PostRetrieve(doLibPrestressedShape);

            return doLibPrestressedShape;
        }

        /// <summary>Gets the record based on the name</summary>
        /// <param name="sName">record unique name</param>
        /// <returns>Prestressed shape, can be null</returns>
        public override DoLibPrestressedShape RetrieveByName(string sName)
        {
            DoLibPrestressedShape doLibPrestressedShape = (DoLibPrestressedShape)PreRetrieve(sName);
            if (doLibPrestressedShape != null)
                return doLibPrestressedShape;
            AbwLibPsShapeRepositoryCache repoCache = GetRepositoryCache();

            // Quotes are doubled so a name such as O'Neil stays inside the SQL string literal and
            // becomes 'O''Neil'.
            sName = RemoveIllegalChars(sName);
            if (sName != null)
                sName = sName.Replace("'", "''");

            // LIKE is used, so % or _ left in the name match as wildcards and may match more than
            // one row.
            string sWhereClauseName = "name LIKE '" + sName + "' ";

            IReadOnlyList<AbwLibPsShapePayloadCache> payloadCaches = repoCache.ReadAllWhere(sWhereClauseName);
            if (payloadCaches.Count == 0)
            {
                return null;
            }
            // When several rows match, only the first returned is used; the order is whatever the
            // repository gives.
            AbwLibPsShapePayloadCache payloadForName = payloadCaches[0];

            DoLibPrestressedShape doLibPrestressedShapeTemp = CreateDomainFromPayloadCache(payloadForName);
            if (doLibPrestressedShapeTemp == null)
                return null;

            PostRetrieve(doLibPrestressedShapeTemp);

            return doLibPrestressedShapeTemp;
        }

        #region Retrieve List Methods

        /// <summary>Reads all AbwLibPsShapePayloadCache from the database</summary>
        /// <returns>the read only list of all RepoCaches from the database</returns>
        public override IReadOnlyList<DoLibPrestressedShape> RetrieveAll()
        {
            IReadOnlyList<AbwLibPsShapePayloadCache> payloadCaches = GetRepositoryCache().ReadAll();
            List<DoLibPrestressedShape> doLibPrestressedShapes = new List<DoLibPrestressedShape>();

            foreach (AbwLibPsShapePayloadCache payloadCache in payloadCaches)
            {
                DoLibPrestressedShape doLibPrestressedShape = CreateDomainFromPayloadCache(payloadCache);
                // A single failed conversion aborts the list and returns null, dropping shapes
                // already built.
                if (doLibPrestressedShape == null)
                    return null;

                PostRetrieve(doLibPrestressedShape);

                doLibPrestressedShapes.Add(doLibPrestressedShape);
            }

            return doLibPrestressedShapes.AsReadOnly();
        }

        #endregion

        /// <summary>
        /// Saves a record to the database
        /// </summary>
        /// <param name="doLibPrestressedShape">Data object</param>
        /// <returns>True if the operation was successful, otherwise false</returns>
        public override bool Save(DoLibPrestressedShape doLibPrestressedShape)
        {
            bool bSuccess = false;
            DoLibPrestressedShape doLibPrestressedShapeTemp = doLibPrestressedShape;

            AbwLibPsShapeRepositoryCache repoCache = GetRepositoryCache();

            // The cast expects the data object to carry a shape payload cache; another payload
            // type throws InvalidCastException here.
            AbwLibPsShapePayloadCache payload = (AbwLibPsShapePayloadCache)((IDoDataControlObject)doLibPrestressedShapeTemp).GetPayloadCache();
            AbwLibPsShapePayloadRecord psShapePayloadRecord = payload.LibPsShapePayloadRecord;

            bool bCreating = false;
            // Both Dirty and New records are sent down the create path, so an edited record is
            // saved with Create, not Update.
            if (psShapePayloadRecord.Status == Payload.PayloadStatus.Dirty || psShapePayloadRecord.Status == Payload.PayloadStatus.New)
                bCreating = true;

            // Call PreSave. If this function returns false, abort the save.
            if (!PreSave(doLibPrestressedShape, bCreating))
                return false;


            // The privilege checked depends on bCreating: create privilege for this path, write
            // privilege for the update path.
            if (bCreating)
            {
                // Check if data object has create privileges
                if (!SysSecurity.CanCreate(SysPrivilege.DoLibPrestressedShape))
                {
                    // The failure reason goes to SysError; the caller only sees false.
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysPrivilege.DoLibPrestressedShape) + " create privilege for DoLibPrestressedShape");
                    return false;
                }

                // Create new record
                bSuccess = repoCache.Create(payload);
            }
            else
            {
                // Check if data object has write privileges
                if (!SysSecurity.CanWrite(SysPrivilege.DoLibPrestressedShape))
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysPrivilege.DoLibPrestressedShape) + " write privilege for DoLibPrestressedShape");
                    return false;
                }

                // Update existing record
                bSuccess = repoCache.Update(payload);
            }

            // Call PostSave if previous save steps were successful
            if (bSuccess)
            {
                // PostSave runs only after the repository reports success, so a failed save leaves
                // no post-save side effects.
                PostSave(doLibPrestressedShape, bCreating);
            }

            return bSuccess;
        }

        /// <summary>Deletes the record for this Id.</summary>
        /// <param name="iPsShapeId">Id that represents this object in the database</param>
        /// <returns>True if the operation was successful, otherwise false</returns>
        public override bool Delete(int iPsShapeId)
        {
            // Check if data object has delete privileges
            if (!SysSecurity.CanDelete(SysPrivilege.DoLibPrestressedShape))
            {
                // The privilege check runs before PreDelete, so a user without delete rights never
                // reaches the pre-delete hook.
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysPrivilege.DoLibPrestressedShape) + " delete privilege for DoLibPrestressedShape");
                return false;
            }

            if (!PreDelete(iPsShapeId))
                return false;

            // PostDelete is called only if the repository reports the delete succeeded.
            bool bSuccess = GetRepositoryCache().Delete(iPsShapeId);

            if (bSuccess)
                PostDelete(iPsShapeId);

            return bSuccess;
        }

        #region Get Unique Items
        /// <summary>
        /// Determines if the name is unique
        /// </summary>
        /// <param name="sName">name of library item</param>
        /// <returns>true if unique</returns>
        public override bool IsUniqueName(string sName)
        {
            // Id 0 is passed when no existing record should be excluded from the check.
            return GetRepositoryCache().IsUniqueName(sName, 0);
        }
        /// <summary>
        /// Determines if the name is unique, optionally for a record with this Id
        /// </summary>
        /// <param name="sName">name of library item</param>
        /// <param name="iPsShapeId">Id to be associated with the record</param>
        /// <returns>true if unique</returns>
        public override bool IsUniqueName(string sName, int iPsShapeId)
        {
            // The record with this Id is passed along so a record can keep its own name when
            // re-saved.
            return GetRepositoryCache().IsUniqueName(sName, iPsShapeId);
        }
        /// <summary>
        /// Creates a name for a prestressed shape to make it unique
        /// </summary>
        /// <param name="sName">INput prestressed shape name</param>
        /// <param name="doLibPrestressedShape">prestresesed shape</param>
        /// <returns>a unique name for this library</returns>
        public override string FindUniqueName(string sName, DoLibPrestressedShape doLibPrestressedShape)
        {
            // The shape's own Id is passed so its current name does not count as a clash; the cast
            // needs the object to implement the data-control interface.
            return GetRepositoryCache().FindUniqueName(sName,((IDoLibPrestressedShapeDataControl)doLibPrestressedShape).PsShapeId);
        }
        /// <summary>
        /// Determines if the name and year combination is unique
        /// </summary>
        /// <param name="sName">name of library item</param>
        /// <param name="iYear">year of library item</param>
        /// <returns>true if unique</returns>
        public override bool IsUniqueNameAndYear(string sName, int iYear)
        {
            // Id 0 is passed when there is no existing record to leave out of the name-and-year
            // check.
            return GetRepositoryCache().IsUniqueNameAndYear(sName, iYear, 0);
        }
        /// <summary>
        /// Determines if the name and year combination is unique, for this PsShapeId
        /// </summary>
        /// <param name="sName">name of library item</param>
        /// <param name="iYear">year of library item</param>
        /// <param name="iPsShapeId">Id to be associated with the record</param>
        /// <returns>true if unique</returns>
        public override bool IsUniqueNameAndYear(string sName, int iYear, int iPsShapeId)
        {
            return GetRepositoryCache().IsUniqueNameAndYear(sName, iYear, iPsShapeId);
        }
        #endregion

        #endregion

        #region Private Methods

        /// <summary>Gets the repository </summary>
        private AbwLibPsShapeRepositoryCache GetRepositoryCache()
        {
            // Lazy creation under a lock so one cache repository serves all calls on this manager.
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache != null)
                    return m_RepoCache;

                m_RepoCache = new AbwLibPsShapeRepositoryCache(OnRepositoryErrorAction);

                return m_RepoCache;
            }
        }
        #endregion
    }
}

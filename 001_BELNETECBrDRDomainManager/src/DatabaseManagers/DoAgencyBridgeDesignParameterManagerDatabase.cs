using System;
using System.Collections.Generic;

using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;



namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>
    /// Database-backed manager for agency bridge design parameters, including name lookups and
    /// unique-name helpers.
    /// </summary>
    class DoAgencyBridgeDesignParameterManagerDatabase : BaseManagers.DoAgencyBridgeDesignParameterManager
    {
        private object m_RepoCacheLock = new object();
        private AbwAgencyBridgeDesignParamRepositoryCache m_RepoCache = null;

        /// <summary>
        /// Retrieves the IDoAgencyBridgeDesignParameter with iAgencyBridgeDesignParamId from the Database or the IDoAgencyBridgeDesignParameter cache
        /// if it has already been retrieved by the BRIDGEWare application.
        /// </summary>
        /// <param name="iAgencyBridgeDesignParamId">The design parameter id of the object to retrieve</param>
        /// <returns>A IDoAgencyBridgeDesignParameter based on iAgencyBridgeDesignParamId or null if not found</returns>
        public override DoAgencyBridgeDesignParameter Retrieve(int iAgencyBridgeDesignParamId)
        {
            //first try the cache
            DoAgencyBridgeDesignParameter doAgencyBridgeDesignParameter = this.PreRetrieve(iAgencyBridgeDesignParamId) as DoAgencyBridgeDesignParameter;

            //check if not null then return the IDomainObject IDoAgencyBridgeDesignParameter
            if (doAgencyBridgeDesignParameter != null)
            {
                return doAgencyBridgeDesignParameter;
            }

            AbwAgencyBridgeDesignParamPayloadCache cache = this.GetRepositoryCache().Read(iAgencyBridgeDesignParamId);

            if (cache == null)
            {
                return null;
            }

            doAgencyBridgeDesignParameter = this.CreateDomainFromPayloadCache(cache);

            if (doAgencyBridgeDesignParameter == null)
            {
                return null;
            }

            this.PostRetrieve(doAgencyBridgeDesignParameter);

            return doAgencyBridgeDesignParameter;
        }

        /// <summary>
        /// Retrieves the IDoAgencyBridgeDesignParameter with given Name from the Database or 
        /// the IDoAgencyBridgeDesignParameter cache if it has already been retrieved by the BRIDGEWare application.
        /// </summary>
        /// <param name="sName">The name of the IDoAgencyBridgeDesignParameter to retrieve</param>
        /// <returns>A IDoAgencyBridgeDesignParameter based on name or null if not found</returns>
        public override DoAgencyBridgeDesignParameter RetrieveByName(string sName)
        {
            //first try the cache
            DoAgencyBridgeDesignParameter doAgencyBridgeDesignParameter = this.PreRetrieve(sName) as DoAgencyBridgeDesignParameter;

            //check if not null then return the IDomainObject IDoAgencyBridgeDesignParameter
            if (doAgencyBridgeDesignParameter != null)
            {
                return doAgencyBridgeDesignParameter;
            }

            //get repository cache
            AbwAgencyBridgeDesignParamRepositoryCache repositoryCache = this.GetRepositoryCache();
            
            //strip any illegal characters
            sName = RemoveIllegalChars(sName);

            //escape quotes for the SQL literal
            if (sName != null)
            {
                sName = sName.Replace("'", "''");
            }

            // With no wildcards added, LIKE works as a pattern match on the whole name; any % or _
            // left by RemoveIllegalChars still act as wildcards.
            string strWhere = "name LIKE '" + sName + "' ";

            IReadOnlyList<AbwAgencyBridgeDesignParamPayloadCache> rows = repositoryCache.ReadAllWhere(strWhere);

            //if no rows were found
            if (rows.Count == 0)
            {
                return null;
            }

            AbwAgencyBridgeDesignParamPayloadCache cache = rows[0];

            doAgencyBridgeDesignParameter = this.CreateDomainFromPayloadCache(cache);

            if (doAgencyBridgeDesignParameter == null)
            {
                return null;
            }

            //post the retrieval
            this.PostRetrieve(doAgencyBridgeDesignParameter);

            return doAgencyBridgeDesignParameter;
        }
        /// <summary>
        /// Retrieves all IDoAgencyBridgeDesignParameter
        /// </summary>
        /// <returns>Returns a IList of IDoAgencyBridgeDesignParameter</returns>
        public override IReadOnlyList<DoAgencyBridgeDesignParameter> RetrieveAll()
        {
            // Returns null rather than a partial list if any one row fails to convert.
            IReadOnlyList<AbwAgencyBridgeDesignParamPayloadCache> cache = this.GetRepositoryCache().ReadAll();

            List<DoAgencyBridgeDesignParameter> agencyBridgeDesignParameters = new List<DoAgencyBridgeDesignParameter>();

            foreach (AbwAgencyBridgeDesignParamPayloadCache cachePayload in cache)
            {
                DoAgencyBridgeDesignParameter doAgencyBridgeDesignParameter = this.CreateDomainFromPayloadCache(cachePayload);

                if (doAgencyBridgeDesignParameter == null)
                {
                    return null;
                }

                this.PostRetrieve(doAgencyBridgeDesignParameter);

                agencyBridgeDesignParameters.Add(doAgencyBridgeDesignParameter);
            }

            return agencyBridgeDesignParameters.AsReadOnly();
        }

        /// <summary>
        /// Save the specified IDoAgencyBridgeDesignParameter to the Database or cache depending
        /// on the DataControlState of the object.  If DataControlState is
        /// NotChangedExisting or ChangedExisting it is updated to the cache.
        /// If DataControlState is ChangedCreate or NotChangedCreate then
        /// it is created in the cache.
        /// </summary>
        /// <param name="doAgencyBridgeDesignParameter">IDoAgencyBridgeDesignParameter to save to the Database or cache</param>
        /// <returns>True if it was successful; false otherwise.</returns>
        public override bool Save(DoAgencyBridgeDesignParameter doAgencyBridgeDesignParameter)
        {
            // Chooses create or update from the payload status: both create states and a duplicate insert, and
            // every other state updates. PostSave runs only on success.
            bool bResult = false;

            IDoDataControlObject doControlObject = (IDoDataControlObject)doAgencyBridgeDesignParameter;

            AbwAgencyBridgeDesignParamRepositoryCache repositoryCache = this.GetRepositoryCache();

            AbwAgencyBridgeDesignParamPayloadCache payloadCache = (AbwAgencyBridgeDesignParamPayloadCache)doControlObject.GetPayloadCache();

            AbwAgencyBridgeDesignParamPayloadRecord payloadRecord = payloadCache.AgencyBridgeDesignParamPayloadRecord;

            bool bCreate = false;

            if (payloadRecord.Status == PayloadStatus.ChangedCreate || payloadRecord.Status == PayloadStatus.NotChangedCreate || payloadRecord.Status == PayloadStatus.Duplicated)
            {
                bCreate = true;
            }

            if (!this.PreSave(doAgencyBridgeDesignParameter, bCreate))
            {
                return false;
            }

            if (bCreate)
            {
                bResult = repositoryCache.Create(payloadCache);
            }
            else
            {
                bResult = repositoryCache.Update(payloadCache);
            }

            if (bResult)
            {
                this.PostSave(doAgencyBridgeDesignParameter, bCreate);
            }

            return bResult;
        }

        /// <summary>
        /// Delete the IDoAgencyBridgeDesignParameter specified by iAgencyBridgeDesignParamId from the data  source based on
        /// the access type.
        /// </summary>
        /// <param name="iAgencyBridgeDesignParamId">Unique Id for the DoAgencyBridgeDesignParameter</param>
        /// <returns>True if successful and false otherwise.</returns>
        public override bool Delete(int iAgencyBridgeDesignParamId)
        {
            // The row is removed only when PreDelete allows it, and PostDelete runs only after the
            // repository delete succeeds.
            if (!this.PreDelete(iAgencyBridgeDesignParamId))
            {
                return false;
            }

            bool bResult = this.GetRepositoryCache().Delete(iAgencyBridgeDesignParamId);

            if (bResult)
            {
                this.PostDelete(iAgencyBridgeDesignParamId);
            }

            return bResult;
        }

        /// <summary>
        /// Checks to see if the name of the IDoAgencyBridgeDesignParameter is unique or not
        /// </summary>
        /// <param name="sName">IDoAgencyBridgeDesignParameter name</param>
        /// <returns>True if the IDoAgencyBridgeDesignParameter is unique; false if it is not</returns>
        public override bool IsUniqueName(string sName)
        {
            // Passes 0 as the id to exclude, so every existing record counts against the name.
            AbwAgencyBridgeDesignParamRepositoryCache repositoryCache = this.GetRepositoryCache();

            return repositoryCache.IsUniqueName(sName, 0);
        }

        /// <summary>
        /// Checks to see if the name of the IDoAgencyBridgeDesignParameter is unique or not, does not consider records with
        /// id equal to the id given
        /// </summary>
        /// <param name="sName">IDoAgencyBridgeDesignParameter name</param>
        /// <param name="iAgencyBridgeDesignParamId">IDoAgencyBridgeDesignParameter id</param>
        /// <returns>True if the IDoAgencyBridgeDesignParameter is unique; false if it is not</returns>
        public override bool IsUniqueName(string sName, int iAgencyBridgeDesignParamId)
        {
            // Skips the record with this id, so a parameter being renamed does not clash with its
            // own name.
            AbwAgencyBridgeDesignParamRepositoryCache repositoryCache = this.GetRepositoryCache();

            return repositoryCache.IsUniqueName(sName, iAgencyBridgeDesignParamId);
        }

        /// <summary>
        /// Finds a unique IDoAgencyBridgeDesignParameter name starting with sName
        /// </summary>
        /// <param name="sName">IDoAgencyBridgeDesignParameter name</param>
        /// <param name="doAgencyBridgeDesignParameter">IDoAgencyBridgeDesignParameter to be save with sName</param>
        /// <returns>sName if it is unique; otherwise a string beginning with the sName but appended to with a integer value</returns>
        public override string FindUniqueName(string sName, DoAgencyBridgeDesignParameter doAgencyBridgeDesignParameter)
        {
            // Passes this parameter's own id so that its current name does not count as taken.
            return this.GetRepositoryCache().FindUniqueName(sName, ((IDoAgencyBridgeDesignParameterDataControl)doAgencyBridgeDesignParameter).AgencyBridgeDesignParamId);
        }


        /// <summary>
        /// Builds the repository cache on first use; the lock keeps two threads from each creating
        /// one.
        /// </summary>
        private AbwAgencyBridgeDesignParamRepositoryCache GetRepositoryCache()
        {
            lock (this.m_RepoCacheLock)
            {
                if (this.m_RepoCache == null)
                {
                    this.m_RepoCache = new AbwAgencyBridgeDesignParamRepositoryCache(this.OnRepositoryErrorAction);
                }
                return this.m_RepoCache;
            }
        }
    }
}

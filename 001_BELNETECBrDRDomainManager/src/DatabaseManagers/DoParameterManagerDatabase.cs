using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Repository.Cache;
using System;
using System.Collections.Generic;
using System.Text;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>
    /// Class to manage DO PARAMETER objects.
    /// </summary>
    internal class DoParameterManagerDatabase
        : DoParameterManager
    {

        #region Fields

        //These field names match the field names in the abw_parameter table.
        protected readonly String ADMIN_AREA = "adminarea";
        protected readonly String AGENCY_TYPE = "agencytype";
        protected readonly String COUNTY = "county";
        protected readonly String DISTRICT = "district";
        protected readonly String FUNC_CLASS = "funcclass";
        protected readonly String NHS_IND = "nhs_ind";
        protected readonly String CUSTODIAN = "custodian";

        //Object instances of repositories and lock.
        private AbwParameterRepositoryCache m_RepoCache;
        private object m_RepoCacheLock = new object();

        #endregion

        #region ctor

        /// <summary>
        /// Constructor.
        /// </summary>
        public DoParameterManagerDatabase()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Retrieve Parameter by the BR_DR database field name and value.
        /// NOTE!  Double check dbFieldName alignment with Payloads.Parameter.
        /// </summary>
        /// <param name="sTableName">The table name.</param>
        /// <param name="sFieldName">The field name.</param>
        /// <returns>List of records.</returns>
        public override IReadOnlyList<DoParameter> GetParameterByTableAndFieldName(String sTableName, String sFieldName)
        {
            // Quotes in both values are doubled so each stays inside its literal. A null value
            // becomes ''.
            String sWhere = "table_name ='" + sTableName?.Replace("'", "''") + "' AND field_name = '" + sFieldName?.Replace("'", "''") + "'";

            //Make call
            return RetrieveAllWhere(sWhere);
        }

        /// <summary>
        /// Retrieve Parameter by the BR_DR database field name and value.
        /// NOTE!  Double check dbFieldName alignment with Payloads.Parameter.
        /// </summary>
        /// <param name="sTableName">The table name.</param>
        /// <param name="sFieldName">The field name.</param>
        /// <param name="sParmvalue">The value name.</param>
        /// <returns>List of records.</returns>
        public override IReadOnlyList<DoParameter> GetParameterByTableAndFieldNameAndParmvalue(String sTableName, String sFieldName, String sParmvalue)
        {           
            // All three conditions are joined with AND, so a row must match the table, the field
            // and the value.
            String sWhere = "table_name ='" + sTableName?.Replace("'", "''") + "' AND field_name = '" + sFieldName?.Replace("'", "''") + "' AND parmvalue = '" + sParmvalue?.Replace("'", "''") + "'";

            //Make call
            return RetrieveAllWhere(sWhere);
        }

        /// <summary>
        ///  Retrieve all Parameters from the database filtered for general attributes on the browser.
        /// </summary>
        /// <returns>List of objects.</returns>
        public override IReadOnlyList<DoParameter> RetrieveAllParametersConfigBrowser()
        {
            //Build where clause
            StringBuilder sbWhere = new StringBuilder();
            // The OR terms have no table_name filter, so matching field names from any table are
            // returned.
            sbWhere.Append("field_name = '" + ADMIN_AREA + "' OR ");
            sbWhere.Append("field_name = '" + AGENCY_TYPE + "' OR ");
            sbWhere.Append("field_name = '" + COUNTY + "' OR ");
            sbWhere.Append("field_name = '" + DISTRICT + "' OR ");
            sbWhere.Append("field_name = '" + FUNC_CLASS + "' OR ");
            sbWhere.Append("field_name = '" + NHS_IND + "' OR ");
            // The last term has no trailing OR, which keeps the where clause well-formed.
            sbWhere.Append("field_name = '" + CUSTODIAN + "'");

            //Make call
            return RetrieveAllWhere(sbWhere.ToString());
        }

        /// <summary>
        /// Removes all associations to a given collection of parameter ids to other objects.
        /// </summary>
        /// <param name="parameterIds">The collection of parameter ids to remove objects associations.</param>
        /// <returns>True for successful removal.</returns>
        public override bool RemoveParameterAssociations(IEnumerable<int> parameterIds)
        {
            // This is delegated entirely to the repository cache. The result is whatever that call
            // reports.
            return GetRepositoryCache().RemoveParameterAssociations(parameterIds);
        }

        /// <summary>
        /// Retrieve all object instances in list.
        /// </summary>
        /// <param name="sWhere">Where parameters.</param>
        /// <returns>Object instance list.</returns>
        private IReadOnlyList<DoParameter> RetrieveAllWhere(String sWhere)
        {
            //Get list
            IReadOnlyList<AbwParameterPayloadCache> payloadCacheList = GetRepositoryCache().ReadAllWhere(sWhere);

            //Iterate list
            List<DoParameter> iParameterList = new List<DoParameter>();
            foreach (AbwParameterPayloadCache payloadCache in payloadCacheList)
            {
                DoParameter iParameter = CreateDomainFromPayloadCache(payloadCache);
                // Any mapping failure returns null for the whole query, not a partial list.
                if (iParameter == null) return null; //error

                //Post-retrieve processing.
                PostRetrieve(iParameter);

                //Add to list.
                iParameterList.Add(iParameter);
            }

            return iParameterList.AsReadOnly();
        }

        /// <summary>
        /// Retrieve object instance.
        /// </summary>
        /// <param name="iParameterId">Primary key for Parameter object.</param>
        /// <returns>Object instance.</returns>
        public override DoParameter Retrieve(int iParameterId)
        {
            //Try pre-retrieve data.
            DoParameter iParameter = (DoParameter)PreRetrieve(iParameterId);
            // A non-null result from PreRetrieve skips the repository read.
            if (iParameter != null) return iParameter;

            //Get cache payload
            AbwParameterPayloadCache payloadCache = GetRepositoryCache().Read(iParameterId);
            if (payloadCache == null) return null;

            //Create payload
            iParameter = CreateDomainFromPayloadCache(payloadCache);
            // A null from mapping is returned as is. The caller cannot tell it apart from a
            // missing record.
            if (iParameter == null) return null; //error

            //Post-retrieve processing
            PostRetrieve(iParameter);

            return iParameter;
        }

        /// <summary>
        /// Retrieve all object instances in list.
        /// </summary>
        /// <returns>Object instance list.</returns>
        public override IReadOnlyList<DoParameter> RetrieveAll()
        {
            //Get list
            IReadOnlyList<AbwParameterPayloadCache> payloadCacheList = GetRepositoryCache().ReadAll();

            //Iterate list
            List<DoParameter> iParameterList = new List<DoParameter>();
            foreach (AbwParameterPayloadCache payloadCache in payloadCacheList)
            {
                DoParameter iParameter = CreateDomainFromPayloadCache(payloadCache);
                // One failed mapping makes RetrieveAll return null for every parameter.
                if (iParameter == null) return null; //error

                //Post-retrieve processing.
                PostRetrieve(iParameter);

                //Add to list.
                iParameterList.Add(iParameter);
            }

            return iParameterList.AsReadOnly();
        }

        /// <summary>
        /// Save object.
        /// </summary>
        /// <returns>True for successful save.</returns>
        public override bool Save(DoParameter doParameter)
        {
            bool bRet = false;

            //Get needed child
            AbwParameterRepositoryCache repository = GetRepositoryCache();
            AbwParameterPayloadCache payloadCache = (AbwParameterPayloadCache)((IDoDataControlObject)doParameter).GetPayloadCache();
            Payload.General.AbwParameterPayloadRecord pr = payloadCache.ParameterPayloadRecord;

            //Determine if we have an insert or an update
            bool bIsCreate = false;
            Payload.PayloadStatus status = ((Payload.IPayloadRecord)pr).Status;
            // Records never stored, whether Created or CreatedModified, are inserted. All others
            // are updated.
            if (status == Payload.PayloadStatus.Created ||
                status == Payload.PayloadStatus.CreatedModified)
            {
                bIsCreate = true;
            }

            //Pre-save method (mainly for validation)
            if (PreSave(doParameter, bIsCreate) == false) return false;
            
            //Perform the save
            if (bIsCreate == true)
            {
                bRet = repository.Create(payloadCache);
            }
            else
            {
                bRet = repository.Update(payloadCache);
            }

            //Post-save is required for any maintenance on the cache manager
            if (bRet == true) PostSave(doParameter, bIsCreate);

            return bRet;
        }

        /// <summary>
        /// Delete instance by key.
        /// </summary>
        /// <param name="iParameterId">Primary key.</param>
        /// <returns>True for successful delete.</returns>
        public override bool Delete(int iParameterId)
        {
            //Pre-delete
            if (PreDelete(iParameterId) == false) return false;

            //Delete from repository
            bool bRet = GetRepositoryCache().Delete(iParameterId);

            //Post-delete
            if (bRet == true) PostDelete(iParameterId);

            return bRet;
        }

        /// <summary>
        /// Get repository instance.
        /// </summary>
        /// <returns>Repository instance.</returns>
        private AbwParameterRepositoryCache GetRepositoryCache()
        {
            // Check and create happen under the lock, so there is exactly one repository cache per
            // manager.
            lock (m_RepoCacheLock)
            {
                //Already have instance?
                if (m_RepoCache != null)
                {
                    return m_RepoCache;
                }

                //Create repository instance.
                m_RepoCache = new AbwParameterRepositoryCache(OnRepositoryErrorAction);
                return m_RepoCache;
            }
        }

        #endregion

    }
}

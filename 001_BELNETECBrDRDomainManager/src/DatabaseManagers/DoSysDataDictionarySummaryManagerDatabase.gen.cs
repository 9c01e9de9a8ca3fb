using System;
using System.Collections.Generic;

using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Repository.Sys;
using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Domain.Manager;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.ImportExport;
using BELNETEC.BrDR.Domain.VersionConvert.Sys;
using BELNETEC.BrDR.Domain.VersionConvert.Cache;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Database;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>
    /// Implements <see cref="BELNETEC.BrDR.Domain.Manager.BaseManagers.DoSysDataDictionarySummaryManager"/>.
    /// This is a database manager class. It reads and writes objects from and to a database.
    /// The corresponding Domain Object is <see cref="BELNETEC.BrDR.Domain.Sys.DoSysDataDictionarySummary"/>.
    /// The corresponding payload is <see cref="BELNETEC.BrDR.Payload.Sys.AbwSysDataDictionaryPayload"/>.
    /// The corresponding repository is <see cref="BELNETEC.BrDR.Repository.Sys.AbwSysDataDictionaryRepository"/>.
    /// (This class provides the operations to read and write single records.)
    /// </summary>
    internal class DoSysDataDictionarySummaryManagerDatabase : DoSysDataDictionarySummaryManager
    {
        #region Fields

        // The BrContext for this manager to use for database access.
        private BrContext m_BrContext;

        // The object used to lock access to the repository.  It needs to be locked separately
        // from any object so that the methods GetRepository() see it.
        private object m_RepoLock = new object();

        // The instance used for repository access.  It should be accessed through method GetRepository().
        // If it is locked in that method, the isolated repository object m_Repo may not be locked or this will
        // risk a dead lock.
        private AbwSysDataDictionaryRepository m_AbwSysDataDictionaryRepository;

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiates the manager with a database connection.
        /// This creates and maintains a database connection for the life of this manager object.
        /// </summary>
        public DoSysDataDictionarySummaryManagerDatabase () : base()
        {
            // Open a connection to the database to be used for saving and retrieving.
            System.Data.Common.DbConnection cn = SysDatabase.GetConnection();

            // Create a database context used for saving/retrieving data.
            this.m_BrContext = new BrContext(cn);
        }
        #endregion

        #region Public manager methods

        /// <summary>
        /// Reads a Summary Domain Object from the database.
        /// </summary>
        /// <param name="sTableName">
        /// The TableName part of the unique identifier of the Summary Domain Object to read from the database.
        /// </param>
        /// <param name="sAttributeName">
        /// The AttributeName part of the unique identifier of the Summary Domain Object to read from the database.
        /// </param>
        /// <returns>
        /// The summary Domain Object that was read.
        /// </returns>
        public override DoSysDataDictionarySummary Retrieve (string sTableName, string sAttributeName)
        {
            // Read the object from the database.
            AbwSysDataDictionaryPayload abwSysDataDictionaryPayload = GetRepository().Read(sTableName, sAttributeName);

            // Create the Domain Object from the Payload Object.
            DoSysDataDictionarySummary doSysDataDictionarySummary = CreateDomainSummaryFromPayload(abwSysDataDictionaryPayload);

            // Return the Domain Object created.
            return doSysDataDictionarySummary;
        }

        /// <summary>
        /// Reads a Summary Domain Object from the database.
        /// </summary>
        /// <returns>
        /// The summary Domain Object that was read.
        /// </returns>
        public override IReadOnlyList<DoSysDataDictionarySummary> RetrieveAll ()
        {
            // Read the objects from the database.
            IReadOnlyList<AbwSysDataDictionaryPayload> abwSysDataDictionaryPayloadList = GetRepository().ReadAll();

            // Create a list of the summary domain objects to return.
            List<DoSysDataDictionarySummary> doSysDataDictionarySummaryList = new List<DoSysDataDictionarySummary>();

            // Select each corresponding return object from the list.
            foreach (AbwSysDataDictionaryPayload abwSysDataDictionaryPayload in abwSysDataDictionaryPayloadList)
            {
                // Create the Domain Object from the Payload Object.
                DoSysDataDictionarySummary doSysDataDictionarySummary = CreateDomainSummaryFromPayload(abwSysDataDictionaryPayload);

                // Add the Summary Domain Object to the return list.
                doSysDataDictionarySummaryList.Add(doSysDataDictionarySummary);
            }

            // Return the Summary Domain Object list created.
            return doSysDataDictionarySummaryList.AsReadOnly();
        }
        #endregion

        #region Base manager methods

        /// <summary>
        /// Reads a payload Objects from the database.
        /// </summary>
        /// <param name="sTableName">
        /// The TableName part of the unique identifier of the Payload Object to read from the database.
        /// </param>
        /// <param name="sAttributeName">
        /// The AttributeName part of the unique identifier of the Payload Object to read from the database.
        /// </param>
        /// <returns>
        /// The Payload Object corresponding to the Domain object that was read.
        /// </returns>
        public override AbwSysDataDictionaryPayload RetrievePayload (string sTableName, string sAttributeName)
        {
            // Read the object from the database.
            AbwSysDataDictionaryPayload abwSysDataDictionaryPayload = GetRepository().Read(sTableName, sAttributeName);

            // Return the Payload Object.
            return abwSysDataDictionaryPayload;
        }

        /// <summary>
        /// Reads all payload Objects from the database.
        /// </summary>
        /// <returns>
        /// A List of payload objects corresponding to the Domain object.
        /// </returns>
        public override IReadOnlyList<AbwSysDataDictionaryPayload> RetrieveAllPayloads ()
        {
            // Read the objects from the database and return them.
            return GetRepository().ReadAll();
        }
        #endregion

        #region Private manager methods

        /// <summary>
        /// Returns the repository object for this manager.
        /// This should always be called before trying to access the repository.
        /// </summary>
        /// <returns>
        /// The repository for acessing the database.
        /// </returns>
        private AbwSysDataDictionaryRepository GetRepository ()
        {
            // Lock the repository lock to prevent other threads from changing the repository field in the manager.

            lock (m_RepoLock)
            {
                // Check if the object used for database access has been instantiated.
                if (m_AbwSysDataDictionaryRepository != null)
                {
                    // The repository object has been instantiated, return it.
                    return m_AbwSysDataDictionaryRepository;
                }

                // The repository object has not been instantiated, so instantiate it.
                m_AbwSysDataDictionaryRepository = new AbwSysDataDictionaryRepository(m_BrContext, this.OnRepositoryErrorAction);

                // Return the object used for database access.
                return m_AbwSysDataDictionaryRepository;
            }
        }

        #endregion
    }
}

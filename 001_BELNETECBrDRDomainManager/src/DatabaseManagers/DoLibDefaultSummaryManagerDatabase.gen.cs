using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Library;
using BELNETEC.BrDR.Sys.Database;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
   #region DoLibDefaultSummaryManagerDatabase
   //------------------------------------------------
   // DoLibDefaultSummaryManagerDatabase
   //------------------------------------------------
   /// <summary>
   /// Database implementation of the DoLibDefaultSummaryManager.
   /// </summary>
   internal class DoLibDefaultSummaryManagerDatabase : DoLibDefaultSummaryManager
   {
      private BrContext m_BrContext;
      private AbwLibDefaultRepository m_AbwLibDefaultRepository = null;

      private object m_RepoLock = new object();


      #region constructor
      /// <summary>
      /// Opens the connection at construction, so creating this manager needs a reachable database.
      /// </summary>
      public DoLibDefaultSummaryManagerDatabase() : base()
      {
         // get an open connection
         System.Data.Common.DbConnection dbConnection = SysDatabase.GetConnection();

         m_BrContext = new BrContext(dbConnection);
      }
      #endregion


      #region override public IReadOnlyList<DoLibDefaultSummary> RetrieveAll()
      /// <summary>
      /// Retrieves a list of all default setting summary domain objects.
      /// </summary>
      /// <returns>
      /// A list of default setting summary domain objects. List will be
      /// empty if no default settings found.
      /// </returns>
      public override IReadOnlyList<DoLibDefaultSummary> RetrieveAll()
      {
         // Reads straight from the database, with no repository cache and no Pre/Post hooks.
         IReadOnlyList<AbwLibDefaultPayload> abwLibDefaultPayloadList = GetRepository().ReadAll();

         List<DoLibDefaultSummary> doLibDefaultSummaryList = new List<DoLibDefaultSummary>();

         foreach (AbwLibDefaultPayload abwLibDefaultPayload in abwLibDefaultPayloadList)
         {
            // The result is added without a null check.
            DoLibDefaultSummary doLibDefaultSummary = CreateDomainSummaryFromPayload(abwLibDefaultPayload);

            doLibDefaultSummaryList.Add(doLibDefaultSummary);
         }

         return doLibDefaultSummaryList.AsReadOnly();
      }
      #endregion

      #region public override IReadOnlyList<AbwLibDefaultPayload> RetrieveAllPayloads()
      /// <summary>
      /// Retrieves a list of all default setting payloads.
      /// </summary>
      /// <returns>
      /// A list of default setting payloads. List will be empty if no
      /// default settings found.
      /// </returns>
      public override IReadOnlyList<AbwLibDefaultPayload> RetrieveAllPayloads()
      {
         return GetRepository().ReadAll();
      }
      #endregion

      #region private AbwLibDefaultRepository GetRepository()
      /// <summary>
      /// Creates the repository on first use under m_RepoLock and reuses it afterwards.
      /// </summary>
      private AbwLibDefaultRepository GetRepository()
      {
         lock (m_RepoLock)
         {
            if (m_AbwLibDefaultRepository != null)
            {
               return m_AbwLibDefaultRepository;
            }

            m_AbwLibDefaultRepository = new AbwLibDefaultRepository(m_BrContext, OnRepositoryErrorAction);

            return m_AbwLibDefaultRepository;
         }
      }
      #endregion
   }
   #endregion
}

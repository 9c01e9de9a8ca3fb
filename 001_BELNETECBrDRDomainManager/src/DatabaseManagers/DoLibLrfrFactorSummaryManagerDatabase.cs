/*
 * Loads library Lrfr factor data through a factor repository and a factor/spec-edition link
 * repository, both built lazily over one shared BrContext. Callers can get one or all factors as
 * DoLibLrfrFactorSummary objects or as raw payloads. The lookup by specification edition GUID
 * reads the link rows, keeps each distinct factor id once in first-seen order, and fetches the
 * matching factor rows 25 ids per query. A single lock object serializes the creation of both
 * repositories.
 */
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Library;
using BELNETEC.BrDR.Sys.Database;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Data.Common;
using System.Text;
using BELNETEC.BrDR.Payload.Library;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
   internal class DoLibLrfrFactorSummaryManagerDatabase : DoLibLrfrFactorSummaryManager
   {
      private AbwLibLrfrFactSpecEditionRepository m_LibLrfrFactSpecEditionRepository = null;
      private BrContext m_BrContext;
      private AbwLibLrfrFactorRepository m_AbwLibLrfrFactorRepository;
      /// <summary>
      /// Guards lazy creation in both getters; because it is one object, the two getters also wait
      /// on each other.
      /// </summary>
      Object m_RepoLock = new object();

      #region Constructor

      /// <summary>
      /// Takes a connection from SysDatabase and keeps one BrContext for both repositories, which
      /// are created later on demand.
      /// </summary>
      public DoLibLrfrFactorSummaryManagerDatabase() : base()
      {
          var oConnection = SysDatabase.GetConnection();
          m_BrContext = new BrContext(oConnection);
      }

      #endregion Constructor
      /// <summary>
      /// Reads the payload for the given id and turns it into a summary.
      /// </summary>
      public override BELNETEC.BrDR.Domain.Library.DoLibLrfrFactorSummary Retrieve(int iLrfrFactorId)
      {
         AbwLibLrfrFactorPayload oPayload;

         oPayload = GetRepository().Read(iLrfrFactorId);

         return CreateDomainSummaryFromPayload(oPayload);
      }
        
      /// <summary>
      /// Converts each payload returned by ReadAll, in the same order, into a summary, and hands
      /// back a read-only view.
      /// </summary>
      public override IReadOnlyList<BELNETEC.BrDR.Domain.Library.DoLibLrfrFactorSummary> RetrieveAll()
      {
         List<DoLibLrfrFactorSummary> oDoLibLrfrFactorSummaries = new List<DoLibLrfrFactorSummary>();

         IReadOnlyList<AbwLibLrfrFactorPayload> oPayloads = GetRepository().ReadAll();

         foreach (AbwLibLrfrFactorPayload oPayload in oPayloads)
         {
             DoLibLrfrFactorSummary oDoLibLrfrFactorSummary = CreateDomainSummaryFromPayload(oPayload);
            oDoLibLrfrFactorSummaries.Add(oDoLibLrfrFactorSummary);
         }

         return oDoLibLrfrFactorSummaries.AsReadOnly();
      }

      /// <summary>
      /// Performs the same repository read as Retrieve but skips the mapping.
      /// </summary>
      public override AbwLibLrfrFactorPayload RetrievePayload(int iLrfrFactorId)
      {
         AbwLibLrfrFactorPayload oPayload;

         oPayload = GetRepository().Read(iLrfrFactorId);

         return oPayload;
      }

      public override IReadOnlyList<AbwLibLrfrFactorPayload> RetrieveAllPayloads()
      {
         IReadOnlyList<AbwLibLrfrFactorPayload> oPayloads = GetRepository().ReadAll() as IReadOnlyList<AbwLibLrfrFactorPayload>;

         return oPayloads;
      }

      /// <summary>
      /// First finds which factor ids are linked to the edition, then fetches and maps only those
      /// factors.
      /// </summary>
      public override IEnumerable<DoLibLrfrFactorSummary> RetrieveAllBySpecEditionAssociation(string sGuid)
      {
         AbwLibLrfrFactSpecEditionRepository oDomain = GetLibLrfrFactSpecEditionRepository();
         List<int> sFactorList = new List<int>();
         HashSet<int> seen = new HashSet<int>();
         // Embedded quotes are doubled so the GUID stays a single literal; for example, ab'c
         // becomes 'ab''c'. A null GUID becomes empty text.
         string where = $"specification_edition_guid = '{(sGuid ?? string.Empty).Replace("'", "''")}'";
         IEnumerable<AbwLibLrfrFactSpecEditionPayload> payloads = oDomain.ReadAllWhere(where) as IEnumerable<AbwLibLrfrFactSpecEditionPayload>;

         // Duplicate ids from several link rows are filtered through the set; for link ids 5, 5, 2
         // the list becomes 5, 2.
         foreach (var payload in payloads)
         {
            int factorId = payload.LrfrFactorId;
            if (!seen.Contains(factorId))
            {
                sFactorList.Add(factorId);
                seen.Add(factorId);
            }
         }

         // Repository
         AbwLibLrfrFactorRepository repoDomain = GetRepository();
         List<DoLibLrfrFactorSummary> oDoLibLrfrFactorSummarys = new List<DoLibLrfrFactorSummary>();

         // For 60 ids the queries cover 25, 25 and then 10 ids; an empty id list means the loop
         // body never runs and an empty sequence is returned.
         int batchSize = 25;
         for (int i = 0; i < sFactorList.Count; i += batchSize)
         {
             List<int> batch = new List<int>();
             int currentBatchSize = Math.Min(batchSize, sFactorList.Count - i);
             batch.AddRange(sFactorList.GetRange(i, currentBatchSize));

             // Construct the query for the current batch
             StringBuilder sb = new StringBuilder();
             // Produces a clause such as lrfr_factor_id IN (5, 2), adding a separator after every
             // id except the last.
             sb.Append("lrfr_factor_id IN (");
             for (int ii = 0; ii < batch.Count; ii++)
             {
                 sb.Append(batch[ii]);
                 if (ii < batch.Count - 1)
                 {
                     sb.Append(", ");
                 }
             }
             sb.Append(")");

             IEnumerable<AbwLibLrfrFactorPayload> repoPayloads = repoDomain.ReadAllWhere(sb.ToString()) as IEnumerable<AbwLibLrfrFactorPayload>;

             // Converted summaries are added batch by batch, so output order follows the
             // deduplicated id list batch by batch.
             foreach (AbwLibLrfrFactorPayload payload in repoPayloads)
             {
                 DoLibLrfrFactorSummary oDoLibLrfrFactorSummaryForSpec = CreateDomainSummaryFromPayload(payload);
                 oDoLibLrfrFactorSummarys.Add(oDoLibLrfrFactorSummaryForSpec);
             }
         }

         return oDoLibLrfrFactorSummarys.AsEnumerable();
      }
        
      #region Private methods

      /// <summary>
      /// First call builds the link repository on the shared context with a null error action;
      /// later calls return the same instance.
      /// </summary>
      private AbwLibLrfrFactSpecEditionRepository GetLibLrfrFactSpecEditionRepository()
      {
          lock (m_RepoLock)
         {
            if (m_LibLrfrFactSpecEditionRepository == null)
            {
               m_LibLrfrFactSpecEditionRepository = new AbwLibLrfrFactSpecEditionRepository(m_BrContext, null);
            }
            return m_LibLrfrFactSpecEditionRepository;
         }
      }

      /// <summary>
      /// Returns the existing repository if present; otherwise creates it once inside the shared
      /// lock with OnRepositoryErrorAction.
      /// </summary>
      private AbwLibLrfrFactorRepository GetRepository()
      {
         lock (m_RepoLock)
         {
            if (m_AbwLibLrfrFactorRepository != null)
            {
               return m_AbwLibLrfrFactorRepository;
            }

            m_AbwLibLrfrFactorRepository = new AbwLibLrfrFactorRepository(m_BrContext, OnRepositoryErrorAction);
            return m_AbwLibLrfrFactorRepository;
         }
      }

      #endregion Private methods
   }
}

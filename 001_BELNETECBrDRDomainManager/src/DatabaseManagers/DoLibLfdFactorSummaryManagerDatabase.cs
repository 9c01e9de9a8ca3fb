/*
 * Reads library Lfd factor rows through repositories that share one BrContext, and either maps
 * them into DoLibLfdFactorSummary objects or hands back the raw payloads. Single-id and all-row
 * reads go straight to the factor repository. The spec-edition lookup first reads the
 * factor/spec-edition link rows for one edition GUID, collects the distinct factor ids, then
 * fetches those factors in batches using an IN list. Both repositories are created on first use
 * under one lock and then kept for the life of the manager.
 */
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Library;
using BELNETEC.BrDR.Sys.Database;
using System.Collections.Generic;
using System.Linq;
using BELNETEC.BrDR.Payload.Library;
using System.Data.Common;
using System;
using System.Text;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
   internal class DoLibLfdFactorSummaryManagerDatabase : DoLibLfdFactorSummaryManager
   {
      private AbwLibLfdFactSpecEditionRepository m_LibLfdFactSpecEditionRepository = null;
      private BrContext m_BrContext;
      private AbwLibLfdFactorRepository m_AbwLibLfdFactorRepository;
      /// <summary>
      /// One lock guards both lazy getters, so concurrent first calls cannot build either
      /// repository twice.
      /// </summary>
      Object m_RepoLock = new object();

      #region Constructor

      /// <summary>
      /// Gets a connection from SysDatabase and wraps it in the single BrContext that both
      /// repositories are later built on; no repository exists until a getter runs.
      /// </summary>
      public DoLibLfdFactorSummaryManagerDatabase() : base()
      {
          var oConnection = SysDatabase.GetConnection();
          m_BrContext = new BrContext(oConnection);
      }

      #endregion Constructor
      /// <summary>
      /// Reads one factor payload by id and maps it to a summary.
      /// </summary>
      public override BELNETEC.BrDR.Domain.Library.DoLibLfdFactorSummary Retrieve(int iLfdFactorId)
      {
         AbwLibLfdFactorPayload oPayload;

         oPayload = GetRepository().Read(iLfdFactorId);

         return CreateDomainSummaryFromPayload(oPayload);
      }

      /// <summary>
      /// Maps each payload in the order ReadAll yields it, then exposes the new list through a
      /// read-only wrapper.
      /// </summary>
      public override IReadOnlyList<BELNETEC.BrDR.Domain.Library.DoLibLfdFactorSummary> RetrieveAll()
      {
         List<DoLibLfdFactorSummary> oDoLibLfdFactorSummaries = new List<DoLibLfdFactorSummary>();

         IReadOnlyList<AbwLibLfdFactorPayload> oPayloads = GetRepository().ReadAll();

         foreach (AbwLibLfdFactorPayload oPayload in oPayloads)
         {
             DoLibLfdFactorSummary oDoLibLfdFactorSummary = CreateDomainSummaryFromPayload(oPayload);
            oDoLibLfdFactorSummaries.Add(oDoLibLfdFactorSummary);
         }

         return oDoLibLfdFactorSummaries.AsReadOnly();
      }

      /// <summary>
      /// Same read as Retrieve, but returns the payload without mapping it.
      /// </summary>
      public override AbwLibLfdFactorPayload RetrievePayload(int iLfdFactorId)
      {
         AbwLibLfdFactorPayload oPayload;

         oPayload = GetRepository().Read(iLfdFactorId);

         return oPayload;
      }

      public override IReadOnlyList<AbwLibLfdFactorPayload> RetrieveAllPayloads()
      {
         IReadOnlyList<AbwLibLfdFactorPayload> oPayloads = GetRepository().ReadAll() as IReadOnlyList<AbwLibLfdFactorPayload>;

         return oPayloads;
      }

      /// <summary>
      /// Runs in two phases: link rows for the edition give factor ids, and the factor rows for
      /// those ids become summaries.
      /// </summary>
      public override IEnumerable<DoLibLfdFactorSummary> RetrieveAllBySpecEditionAssociation(string sGuid)
      {
         AbwLibLfdFactSpecEditionRepository oDomain = GetLibLfdFactSpecEditionRepository();
         List<int> sFactorList = new List<int>();
         HashSet<int> seen = new HashSet<int>();
         // Quotes are doubled before the GUID is placed in the literal, so an input of a'b becomes
         // 'a''b'; null is turned into empty text first.
         string where = $"specification_edition_guid = '{(sGuid ?? string.Empty).Replace("'", "''")}'";
         IEnumerable<AbwLibLfdFactSpecEditionPayload> payloads = oDomain.ReadAllWhere(where) as IEnumerable<AbwLibLfdFactSpecEditionPayload>;

         // The set drops repeated ids while the list keeps first-seen order, so link rows naming
         // factors 7, 3, 7 yield the list 7, 3.
         foreach (var payload in payloads)
         {
            int factorId = payload.LfdFactorId;
            if (!seen.Contains(factorId))
            {
                sFactorList.Add(factorId);
                seen.Add(factorId);
            }
         }

         // Repository
         AbwLibLfdFactorRepository repoDomain = GetRepository();
         List<DoLibLfdFactorSummary> oDoLibLfdFactorSummarys = new List<DoLibLfdFactorSummary>();

         // With 60 ids the loop reads batches of 25, 25 and 10 (Math.Min caps the last one); with
         // no ids no factor query runs and the result is empty.
         int batchSize = 25;
         for (int i = 0; i < sFactorList.Count; i += batchSize)
         {
             List<int> batch = new List<int>();
             int currentBatchSize = Math.Min(batchSize, sFactorList.Count - i);
             batch.AddRange(sFactorList.GetRange(i, currentBatchSize));

             // Construct the query for the current batch
             StringBuilder sb = new StringBuilder();
             // For ids 7 and 3 the clause reads lfd_factor_id IN (7, 3), with a separator only
             // between ids.
             sb.Append("lfd_factor_id IN (");
             for (int ii = 0; ii < batch.Count; ii++)
             {
                 sb.Append(batch[ii]);
                 if (ii < batch.Count - 1)
                 {
                     sb.Append(", ");
                 }
             }
             sb.Append(")");

             IEnumerable<AbwLibLfdFactorPayload> repoPayloads = repoDomain.ReadAllWhere(sb.ToString()) as IEnumerable<AbwLibLfdFactorPayload>;

             // Summaries are appended batch after batch, so the output follows the id list one
             // batch at a time.
             foreach (AbwLibLfdFactorPayload payload in repoPayloads)
             {
                 DoLibLfdFactorSummary oDoLibLfdFactorSummaryForSpec = CreateDomainSummaryFromPayload(payload);
                 oDoLibLfdFactorSummarys.Add(oDoLibLfdFactorSummaryForSpec);
             }
         }

         return oDoLibLfdFactorSummarys.AsEnumerable();
      }

      #region Private methods

      /// <summary>
      /// Built on first call with the shared context and the error action, then reused.
      /// </summary>
      private AbwLibLfdFactSpecEditionRepository GetLibLfdFactSpecEditionRepository()
      {
          lock (m_RepoLock)
         {
            if (m_LibLfdFactSpecEditionRepository == null)
            {
               m_LibLfdFactSpecEditionRepository = new AbwLibLfdFactSpecEditionRepository(m_BrContext, OnRepositoryErrorAction);
            }
            return m_LibLfdFactSpecEditionRepository;
         }
      }

      /// <summary>
      /// Returns the cached repository if one exists; otherwise creates it once under the same lock
      /// as the spec-edition getter.
      /// </summary>
      private AbwLibLfdFactorRepository GetRepository()
      {
         lock (m_RepoLock)
         {
            if (m_AbwLibLfdFactorRepository != null)
            {
               return m_AbwLibLfdFactorRepository;
            }

            m_AbwLibLfdFactorRepository = new AbwLibLfdFactorRepository(m_BrContext, OnRepositoryErrorAction);
            return m_AbwLibLfdFactorRepository;
         }
      }

      #endregion Private methods
   }
}

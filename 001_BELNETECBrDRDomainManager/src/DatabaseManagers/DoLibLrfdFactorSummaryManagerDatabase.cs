/*
 * Maps library Lrfd factor payloads into DoLibLrfdFactorSummary objects, or returns the payloads
 * as they are, reading through two repositories that share one BrContext. Retrieve and RetrieveAll
 * use the factor repository directly. RetrieveAllBySpecEditionAssociation first reads link rows
 * for a specification edition GUID, deduplicates their factor ids, then loads those factors in
 * batches of up to 100 ids per query. Each repository is created the first time it is needed,
 * under a shared lock, and reused afterwards.
 */
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Library;
using BELNETEC.BrDR.Sys.Database;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Text;
using BELNETEC.BrDR.Payload.Library;
using System.Data.Common;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
   internal class DoLibLrfdFactorSummaryManagerDatabase : DoLibLrfdFactorSummaryManager
   {
      private AbwLibLrfdFactSpecEditionRepository m_LibLrfdFactSpecEditionRepository = null;
      private BrContext m_BrContext;
      private AbwLibLrfdFactorRepository m_AbwLibLrfdFactorRepository;
      /// <summary>
      /// Shared by both repository getters so that lazy creation happens at most once per
      /// repository.
      /// </summary>
      Object m_RepoLock = new object();

      #region Constructor

      /// <summary>
      /// Opens no repository yet; it only builds the BrContext from the SysDatabase connection for
      /// later reuse by both getters.
      /// </summary>
      public DoLibLrfdFactorSummaryManagerDatabase() : base()
      {
          var oConnection = SysDatabase.GetConnection();
          m_BrContext = new BrContext(oConnection);
      }

      #endregion Constructor
      /// <summary>
      /// Reads the payload for one id and converts it with CreateDomainSummaryFromPayload.
      /// </summary>
      public override BELNETEC.BrDR.Domain.Library.DoLibLrfdFactorSummary Retrieve(int iLrfdFactorId)
      {
         AbwLibLrfdFactorPayload oPayload;

         oPayload = GetRepository().Read(iLrfdFactorId);

         return CreateDomainSummaryFromPayload(oPayload);
      }

      /// <summary>
      /// Converts every payload from ReadAll, keeping its order, and returns a read-only view of
      /// the new list.
      /// </summary>
      public override IReadOnlyList<BELNETEC.BrDR.Domain.Library.DoLibLrfdFactorSummary> RetrieveAll()
      {
         List<DoLibLrfdFactorSummary> oDoLibLrfdFactorSummaries = new List<DoLibLrfdFactorSummary>();

         IReadOnlyList<AbwLibLrfdFactorPayload> oPayloads = GetRepository().ReadAll();

         foreach (AbwLibLrfdFactorPayload oPayload in oPayloads)
         {
             DoLibLrfdFactorSummary oDoLibLrfdFactorSummary = CreateDomainSummaryFromPayload(oPayload);
            oDoLibLrfdFactorSummaries.Add(oDoLibLrfdFactorSummary);
         }

         return oDoLibLrfdFactorSummaries.AsReadOnly();
      }

      /// <summary>
      /// Returns the repository payload directly, with no conversion step.
      /// </summary>
      public override AbwLibLrfdFactorPayload RetrievePayload(int iLrfdFactorId)
      {
         AbwLibLrfdFactorPayload oPayload;

         oPayload = GetRepository().Read(iLrfdFactorId);

         return oPayload;
      }

      public override IReadOnlyList<AbwLibLrfdFactorPayload> RetrieveAllPayloads()
      {
         IReadOnlyList<AbwLibLrfdFactorPayload> oPayloads = GetRepository().ReadAll() as IReadOnlyList<AbwLibLrfdFactorPayload>;

         return oPayloads;
      }

      /// <summary>
      /// Link rows for the edition supply the factor ids; those ids are then used to fetch and
      /// convert the factor rows.
      /// </summary>
      public override IEnumerable<DoLibLrfdFactorSummary> RetrieveAllBySpecEditionAssociation(string sGuid)
      {
         AbwLibLrfdFactSpecEditionRepository oDomain = GetLibLrfdFactSpecEditionRepository();
         List<int> sFactorList = new List<int>();
         HashSet<int> seen = new HashSet<int>();
         // Doubling each single quote keeps the GUID inside the quoted literal: x'y becomes
         // 'x''y'. A null GUID is replaced by empty text before escaping.
         string where = $"specification_edition_guid = '{(sGuid ?? string.Empty).Replace("'", "''")}'";
         IEnumerable<AbwLibLrfdFactSpecEditionPayload> payloads = oDomain.ReadAllWhere(where) as IEnumerable<AbwLibLrfdFactSpecEditionPayload>;

         // An id already in the set is skipped, so the list holds each factor id once, in the
         // order it first appears.
         foreach (var payload in payloads)
         {
            int factorId = payload.LrfdFactorId;
            if (!seen.Contains(factorId))
            {
                sFactorList.Add(factorId);
                seen.Add(factorId);
            }
         }

         // Repository
         AbwLibLrfdFactorRepository repoDomain = GetRepository();
         List<DoLibLrfdFactorSummary> oDoLibLrfdFactorSummarys = new List<DoLibLrfdFactorSummary>();

         // With 230 ids the loop issues three queries of 100, 100 and 30 ids; GetRange never runs
         // past the end because of Math.Min.
         int batchSize = 100;
         for (int i = 0; i < sFactorList.Count; i += batchSize)
         {
             List<int> batch = new List<int>();
             int currentBatchSize = Math.Min(batchSize, sFactorList.Count - i);
             batch.AddRange(sFactorList.GetRange(i, currentBatchSize));

             // Construct the query for the current batch
             StringBuilder sb = new StringBuilder();
             // Builds a clause such as lrfd_factor_id IN (4, 9, 12), with commas only between ids.
             sb.Append("lrfd_factor_id IN (");
             for (int ii = 0; ii < batch.Count; ii++)
             {
                 sb.Append(batch[ii]);
                 if (ii < batch.Count - 1)
                 {
                     sb.Append(", ");
                 }
             }
             sb.Append(")");

             IEnumerable<AbwLibLrfdFactorPayload> repoPayloads = repoDomain.ReadAllWhere(sb.ToString()) as IEnumerable<AbwLibLrfdFactorPayload>;

             // Results from each batch are appended in turn, so the final sequence follows batch
             // order.
             foreach (AbwLibLrfdFactorPayload payload in repoPayloads)
             {
                 DoLibLrfdFactorSummary oDoLibLrfdFactorSummaryForSpec = CreateDomainSummaryFromPayload(payload);
                 oDoLibLrfdFactorSummarys.Add(oDoLibLrfdFactorSummaryForSpec);
             }
         }

         return oDoLibLrfdFactorSummarys.AsEnumerable();
      }

      #region Private methods

      /// <summary>
      /// Created on first use with the shared context; the error action argument here is null,
      /// whereas the factor repository receives OnRepositoryErrorAction.
      /// </summary>
      private AbwLibLrfdFactSpecEditionRepository GetLibLrfdFactSpecEditionRepository()
      {
          lock (m_RepoLock)
         {
            if (m_LibLrfdFactSpecEditionRepository == null)
            {
               m_LibLrfdFactSpecEditionRepository = new AbwLibLrfdFactSpecEditionRepository(m_BrContext, null);
            }
            return m_LibLrfdFactSpecEditionRepository;
         }
      }

      /// <summary>
      /// Uses the cached instance when present; otherwise builds it under the shared lock, so only
      /// one instance is ever assigned.
      /// </summary>
      private AbwLibLrfdFactorRepository GetRepository()
      {
         lock (m_RepoLock)
         {
            if (m_AbwLibLrfdFactorRepository != null)
            {
               return m_AbwLibLrfdFactorRepository;
            }

            m_AbwLibLrfdFactorRepository = new AbwLibLrfdFactorRepository(m_BrContext, OnRepositoryErrorAction);
            return m_AbwLibLrfdFactorRepository;
         }
      }

      #endregion Private methods
   }
}

using System.Collections.Generic;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Sys.ServiceLog;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Repository.Library;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
   /// <summary>
   /// <para>Description: Implements a summary lib timber commercial grade manager for database.</para>
   /// </summary>
   /// <remarks>
   /// Generated from library entity
   /// </remarks>
   internal class DoLibTimberCommercialGradeSummaryManagerDatabase : DoLibTimberCommercialGradeSummaryManager
   {
      #region Fields
      /// <summary>
      /// The context is built once, in the constructor, from the connection SysDatabase supplies,
      /// and every repository call on this instance uses it.
      /// </summary>
      private BrContext m_BrContext;
      private object m_RepoLock = new object();
      private AbwLibTimberCommercialgradeRepository m_AbwLibTimberCommercialgradeRepository;
      #endregion

      #region Constructor

      /// <summary>
      /// <para>Description: Default constructor</para>
      /// </summary>
      public DoLibTimberCommercialGradeSummaryManagerDatabase()
      {
         // The connection is fetched as soon as the manager is constructed, not on first use.
         System.Data.Common.DbConnection conn = SysDatabase.GetConnection();
         m_BrContext = new BrContext(conn);
      }
      #endregion

      #region Public Methods

      /// <summary>
      /// <para>Description: Retrieve a summary lib timber commercial grade.</para>
      /// </summary>
      /// <returns>
      /// The DoLibTimberCommercialGradeSummary
      /// </returns>
      public override DoLibTimberCommercialGradeSummary Retrieve(int iTimberCommercialGradeId)
      {
         // Unlike the full manager, this path has no pre or post hooks and does not check for a
         // null payload. Whatever Read returns goes straight to the summary factory.
         AbwLibTimberCommercialgradePayload abwLibTimberCommercialgradePayload = GetRepository().Read(iTimberCommercialGradeId);
         return CreateDomainSummaryFromPayload(abwLibTimberCommercialgradePayload);
      }

      /// <summary>
      /// <para>Description: Retrieve all summary lib timber commercial grades.</para>
      /// </summary>
      /// <returns>
      /// List of DoLibTimberCommercialGradeSummary (summaries)
      /// </returns>
      public override System.Collections.Generic.IReadOnlyList<DoLibTimberCommercialGradeSummary> RetrieveAll()
      {
         System.Collections.Generic.IReadOnlyList<AbwLibTimberCommercialgradePayload> abwLibTimberCommercialgradePayloadList = GetRepository().ReadAll();
         System.Collections.Generic.List<DoLibTimberCommercialGradeSummary> doLibTimberCommercialGradeSummaryList = new System.Collections.Generic.List<DoLibTimberCommercialGradeSummary>();

         foreach (AbwLibTimberCommercialgradePayload abwLibTimberCommercialgradePayload in abwLibTimberCommercialgradePayloadList)
         {
            // Every payload is converted and added, with no null check, so the list is always as
            // long as the repository result.
            DoLibTimberCommercialGradeSummary domObj = CreateDomainSummaryFromPayload(abwLibTimberCommercialgradePayload);
            doLibTimberCommercialGradeSummaryList.Add(domObj);
         }
         return doLibTimberCommercialGradeSummaryList.AsReadOnly();
      }

      /// <summary>
      /// <para>Description: Retrieve the payload record of a summry lib timber commercial grade.</para>
      /// </summary>
      /// <returns>
      /// The AbwLibTimberCommercialgradePayload record
      /// </returns>
      public override AbwLibTimberCommercialgradePayload RetrievePayload(int iTimberCommercialGradeId)
      {
         // The raw payload is returned without being turned into a domain summary.
         return GetRepository().Read(iTimberCommercialGradeId);
      }

      /// <returns>
      /// The System.Collections.Generic.IReadOnlyList`1[AbwLibTimberCommercialgradePayload]
      /// </returns>
      public override System.Collections.Generic.IReadOnlyList<AbwLibTimberCommercialgradePayload> RetrieveAllPayloads()
      {
         return GetRepository().ReadAll();
      }
      #endregion

      #region Private Methods

      /// <summary>
      /// Creates the repository lazily under a lock, so concurrent callers share a single instance
      /// bound to the constructor's context.
      /// </summary>
      private AbwLibTimberCommercialgradeRepository GetRepository()
      {
         lock (m_RepoLock) // Lock to provide thread safe operation for AbwLibTimberCommercialgradeRepository
         {
            if (m_AbwLibTimberCommercialgradeRepository != null)
               return m_AbwLibTimberCommercialgradeRepository;

            m_AbwLibTimberCommercialgradeRepository = new AbwLibTimberCommercialgradeRepository(m_BrContext, OnRepositoryErrorAction);
            return m_AbwLibTimberCommercialgradeRepository;
         }
      }
      #endregion

   }
}

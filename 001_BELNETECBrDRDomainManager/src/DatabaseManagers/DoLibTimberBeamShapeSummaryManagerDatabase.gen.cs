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
   /// <para>Description: Implements a summary lib timber beam shape manager for database.</para>
   /// </summary>
   /// <remarks>
   /// Generated from library entity
   /// </remarks>
   internal class DoLibTimberBeamShapeSummaryManagerDatabase : DoLibTimberBeamShapeSummaryManager
   {
      #region Fields
      /// <summary>
      /// The context is built once, in the constructor, from the connection SysDatabase supplies,
      /// and every repository call on this instance uses it.
      /// </summary>
      private BrContext m_BrContext;
      private object m_RepoLock = new object();
      private AbwLibTimberBeamShapeRepository m_AbwLibTimberBeamShapeRepository;
      #endregion

      #region Constructor

      /// <summary>
      /// <para>Description: Default constructor</para>
      /// </summary>
      public DoLibTimberBeamShapeSummaryManagerDatabase()
      {
         // The connection is fetched as soon as the manager is constructed, not on first use.
         System.Data.Common.DbConnection conn = SysDatabase.GetConnection();
         m_BrContext = new BrContext(conn);
      }
      #endregion

      #region Public Methods

      /// <summary>
      /// <para>Description: Retrieve a summary lib timber beam shape.</para>
      /// </summary>
      /// <returns>
      /// The DoLibTimberBeamShapeSummary
      /// </returns>
      public override DoLibTimberBeamShapeSummary Retrieve(int iTimberBeamShapeId)
      {
         // Unlike the full manager, this path has no pre or post hooks and does not check for a
         // null payload. Whatever Read returns goes straight to the summary factory.
         AbwLibTimberBeamShapePayload abwLibTimberBeamShapePayload = GetRepository().Read(iTimberBeamShapeId);
         return CreateDomainSummaryFromPayload(abwLibTimberBeamShapePayload);
      }

      /// <summary>
      /// <para>Description: Retrieve all summary lib timber beam shapes.</para>
      /// </summary>
      /// <returns>
      /// List of DoLibTimberBeamShapeSummary (summaries)
      /// </returns>
      public override System.Collections.Generic.IReadOnlyList<DoLibTimberBeamShapeSummary> RetrieveAll()
      {
         System.Collections.Generic.IReadOnlyList<AbwLibTimberBeamShapePayload> abwLibTimberBeamShapePayloadList = GetRepository().ReadAll();
         System.Collections.Generic.List<DoLibTimberBeamShapeSummary> doLibTimberBeamShapeSummaryList = new System.Collections.Generic.List<DoLibTimberBeamShapeSummary>();

         foreach (AbwLibTimberBeamShapePayload abwLibTimberBeamShapePayload in abwLibTimberBeamShapePayloadList)
         {
            // Every payload is converted and added, with no null check, so the list is always as
            // long as the repository result.
            DoLibTimberBeamShapeSummary domObj = CreateDomainSummaryFromPayload(abwLibTimberBeamShapePayload);
            doLibTimberBeamShapeSummaryList.Add(domObj);
         }
         return doLibTimberBeamShapeSummaryList.AsReadOnly();
      }

      /// <summary>
      /// <para>Description: Retrieve the payload record of a summry lib timber beam shape.</para>
      /// </summary>
      /// <returns>
      /// The AbwLibTimberBeamShapePayload record
      /// </returns>
      public override AbwLibTimberBeamShapePayload RetrievePayload(int iTimberBeamShapeId)
      {
         // The raw payload is returned without being turned into a domain summary.
         return GetRepository().Read(iTimberBeamShapeId);
      }

      /// <returns>
      /// The System.Collections.Generic.IReadOnlyList`1[AbwLibTimberBeamShapePayload]
      /// </returns>
      public override System.Collections.Generic.IReadOnlyList<AbwLibTimberBeamShapePayload> RetrieveAllPayloads()
      {
         return GetRepository().ReadAll();
      }
      #endregion

      #region Private Methods

      /// <summary>
      /// Creates the repository lazily under a lock, so concurrent callers share a single instance
      /// bound to the constructor's context.
      /// </summary>
      private AbwLibTimberBeamShapeRepository GetRepository()
      {
         lock (m_RepoLock) // Lock to provide thread safe operation for AbwLibTimberBeamShapeRepository
         {
            if (m_AbwLibTimberBeamShapeRepository != null)
               return m_AbwLibTimberBeamShapeRepository;

            m_AbwLibTimberBeamShapeRepository = new AbwLibTimberBeamShapeRepository(m_BrContext, OnRepositoryErrorAction);
            return m_AbwLibTimberBeamShapeRepository;
         }
      }
      #endregion

   }
}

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
   #region DoLibCorrugatedMetalPanelSummaryManagerDatabase
   //------------------------------------------------
   // DoLibCorrugatedMetalPanelSummaryManagerDatabase
   //------------------------------------------------
   /// <summary>
   /// Database implementation of the DoLibCorrugatedMetalPanelSummaryManager.
   /// </summary>
   internal class DoLibCorrugatedMetalPanelSummaryManagerDatabase : DoLibCorrugatedMetalPanelSummaryManager
   {
      /// <summary>
      /// One context over the connection opened in the constructor, shared by the repository built
      /// later.
      /// </summary>
      private BrContext m_BrContext;
      private AbwLibCorrMetalPanelRepository m_AbwLibCorrMetalPanelRepository = null;

      /// <summary>
      /// Guards only the lazy creation of the repository.
      /// </summary>
      private object m_RepoLock = new object();


      #region constructor
      /// <summary>
      /// Opens the connection at construction, so creating this manager needs a reachable database
      /// even if no method is ever called.
      /// </summary>
      public DoLibCorrugatedMetalPanelSummaryManagerDatabase() : base()
      {
         // get an open connection
         System.Data.Common.DbConnection dbConnection = SysDatabase.GetConnection();

         m_BrContext = new BrContext(dbConnection);
      }
      #endregion

      #region public override DoLibCorrugatedMetalPanelSummary Retrieve(int iCorrMetalPanelId)
      /// <summary>
      /// Reads the database directly rather than through a repository cache, and runs no Pre/Post
      /// hooks.
      /// </summary>
      public override DoLibCorrugatedMetalPanelSummary Retrieve(int iCorrMetalPanelId)
      {
         AbwLibCorrMetalPanelPayload abwLibCorrMetalPanelPayload = GetRepository().Read(iCorrMetalPanelId);

         // A missing id gives a null payload, which is passed on unchecked to
         // CreateDomainSummaryFromPayload.
         return CreateDomainSummaryFromPayload(abwLibCorrMetalPanelPayload);
      }
      #endregion

      #region override public IReadOnlyList<DoLibCorrugatedMetalPanelSummary> RetrieveAll()
      /// <summary>
      /// Retrieves a list of all corrugated metal panel summary domain objects.
      /// </summary>
      /// <returns>
      /// A list of corrugated metal panel summary domain objects. List will be
      /// empty if no corrugated metal panels found.
      /// </returns>
      public override IReadOnlyList<DoLibCorrugatedMetalPanelSummary> RetrieveAll()
      {
         IReadOnlyList<AbwLibCorrMetalPanelPayload> abwLibCorrMetalPanelPayloadList = GetRepository().ReadAll();

         List<DoLibCorrugatedMetalPanelSummary> doLibCorrMetalPanelSummaryList = new List<DoLibCorrugatedMetalPanelSummary>();

         foreach (AbwLibCorrMetalPanelPayload abwLibCorrMetalPanelPayload in abwLibCorrMetalPanelPayloadList)
         {
            // Unlike the full managers, a null summary is not checked and would be added to the
            // list.
            DoLibCorrugatedMetalPanelSummary doLibCorrMetalPanelSummary = CreateDomainSummaryFromPayload(abwLibCorrMetalPanelPayload);

            doLibCorrMetalPanelSummaryList.Add(doLibCorrMetalPanelSummary);
         }

         return doLibCorrMetalPanelSummaryList.AsReadOnly();
      }
      #endregion

      #region public override AbwLibCorrMetalPanelPayload RetrievePayload(int iCorrMetalPanelId)
      /// <summary>
      /// Retrieves a payload object for a corrugated metal panel with
      /// the specified identifier.
      /// </summary>
      /// <param name="iCorrMetalPanelId">
      /// Identifier of the corrugated metal panel.
      /// </param>
      /// <returns>
      /// A payload corresponding to the corrugated metal panel if found otherwise
      /// null.
      /// </returns>
      public override AbwLibCorrMetalPanelPayload RetrievePayload(int iCorrMetalPanelId)
      {
         // Gives the raw payload without any domain wrapping or privilege check.
         return GetRepository().Read(iCorrMetalPanelId);
      }
      #endregion

      #region public override IReadOnlyList<AbwLibCorrMetalPanelPayload> RetrieveAllPayloads()
      /// <summary>
      /// Retrieves a list of all corrugated metal panel payloads.
      /// </summary>
      /// <returns>
      /// A list of corrugated metal panel payloads. List will be empty if no
      /// corrugated metal panels found.
      /// </returns>
      public override IReadOnlyList<AbwLibCorrMetalPanelPayload> RetrieveAllPayloads()
      {
         return GetRepository().ReadAll();
      }
      #endregion

      #region private AbwLibCorrMetalPanelRepository GetRepository()
      /// <summary>
      /// Creates the repository on first use under m_RepoLock and reuses it afterwards; it is tied
      /// to the context made in the constructor.
      /// </summary>
      private AbwLibCorrMetalPanelRepository GetRepository()
      {
         lock (m_RepoLock)
         {
            if (m_AbwLibCorrMetalPanelRepository != null)
            {
               return m_AbwLibCorrMetalPanelRepository;
            }

            m_AbwLibCorrMetalPanelRepository = new AbwLibCorrMetalPanelRepository(m_BrContext, OnRepositoryErrorAction);

            return m_AbwLibCorrMetalPanelRepository;
         }
      }
      #endregion
   }
   #endregion
}

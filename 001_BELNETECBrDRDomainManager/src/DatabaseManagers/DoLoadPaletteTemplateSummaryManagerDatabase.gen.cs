using System;
using System.Collections.Generic;

using BELNETEC.BrDR.Domain.Alert;
using BELNETEC.BrDR.Domain.Analyze;
using BELNETEC.BrDR.Domain.BridgeResults;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Repository.General;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Log;
using BELNETEC.BrDR.Sys.Security;
using System.Data.SqlClient;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	/// <summary>
	///Class DoLoadPaletteTemplateSummaryManagerDatabase.
	/// </summary>
	internal class DoLoadPaletteTemplateSummaryManagerDatabase : DoLoadPaletteTemplateSummaryManager
	{
		/// <summary>
		/// The context is built once, from a connection taken in the constructor, and shared by
		/// every repository call this manager makes.
		/// </summary>
		private BrContext m_BrContext;
		private AbwLoadPaletteTemplateRepository m_AbwLoadPaletteTemplateRepository;
		private Object m_RepoLock = new Object();

		public DoLoadPaletteTemplateSummaryManagerDatabase() 
		{
			// The connection is obtained when the manager is constructed, not on each call.
			var connection = SysDatabase.GetConnection();
			m_BrContext = new BrContext(connection);
		}

		/// <summary>
		/// Gets the Load Palette Template Domain Summary Object by the LoadPaletteTemplate ID
		/// </summary>
		/// <returns>Returns the Load Palette Template Domain Summary Object</returns>
		public override DoLoadPaletteTemplateSummary Retrieve(int iLoadPaletteTemplateId)
		{
			var payload = GetRepository().Read(iLoadPaletteTemplateId);

			// The payload is passed on without a null check, so a missing id is handled by
			// CreateDomainSummaryFromPayload.
			return CreateDomainSummaryFromPayload(payload);
		}


		/// <summary>
		/// Gets the Load Palette Template Domain Summary for all the LoadPaletteTemplates
		/// </summary>
		/// <returns>Returns the list of LoadPaletteTemplate Summaries</returns>
		public override IReadOnlyList<DoLoadPaletteTemplateSummary> RetrieveAll()
		{
			var payloadList = GetRepository().ReadAll();

			var collection = new List<DoLoadPaletteTemplateSummary>();

			foreach (var payload in payloadList)
			{
				// Unlike the full-object managers, no PostRetrieve step runs here and a null
				// summary is still added to the list.
				DoLoadPaletteTemplateSummary summary = CreateDomainSummaryFromPayload(payload);
				collection.Add(summary);
			}

			return collection.AsReadOnly();
		}


		/// <summary>
		/// Gets the LoadPaletteTemplate Payload object using the given loadPaletteTemplate ID
		/// </summary>
		/// <returns>Returns the LoadPaletteTemplate Payload</returns>
		public override AbwLoadPaletteTemplatePayload RetrievePayload(int iLoadPaletteTemplateId)
		{
			var abwLoadPaletteTemplatePayload = GetRepository().Read(iLoadPaletteTemplateId);

			// The raw payload is returned without building a domain object or running any retrieve
			// hooks.
			return abwLoadPaletteTemplatePayload;
		}


		/// <summary>
		/// Gets all the LoadPaletteTemplate Payloads
		/// </summary>
		/// <returns>Returns a collection of the LoadPaletteTemplate Payloads</returns>
		public override IReadOnlyList<AbwLoadPaletteTemplatePayload> RetrieveAllPayloads() 
		{
			var abwLoadPaletteTemplatePayloadList = GetRepository().ReadAll();

			// The repository's list is returned directly, without copying it or wrapping it as
			// read-only.
			return abwLoadPaletteTemplatePayloadList;
		}


		/// <summary>
		/// Returns the LoadPaletteTemplateRepository object.
		/// </summary>
		/// <returns></returns>
		private AbwLoadPaletteTemplateRepository GetRepository()
		{
			// The lock makes sure concurrent callers create only one repository, all sharing the
			// same m_BrContext.
			lock (m_RepoLock)
			{
				if (m_AbwLoadPaletteTemplateRepository != null)
					return m_AbwLoadPaletteTemplateRepository;
				
				m_AbwLoadPaletteTemplateRepository = new AbwLoadPaletteTemplateRepository(m_BrContext, OnRepositoryErrorAction);
				return m_AbwLoadPaletteTemplateRepository;
			}
		}
	}
}

/*
 * Reads load combination setting templates through an AbwLoadcomboSettingTemplateRepository built
 * over a BrContext, rather than through the repository cache. It returns them as
 * DoLoadCombinationSettingTemplateSummary objects or as raw payloads. The constructor creates the
 * context from the SysDatabase connection. GetRepository lazily creates one repository over that
 * context, and every read method shares it. There are no retrieve hooks, privilege checks or
 * writes here.
 */
namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    using System.Collections.Generic;

    using BELNETEC.BrDR.Sys;
    using BELNETEC.BrDR.Sys.Security;
    using BELNETEC.BrDR.Sys.Error;
    using BELNETEC.BrDR.Sys.Database;
    using BELNETEC.BrDR.Sys.Geometry;

    using BELNETEC.BrDR.Payload;
    using BELNETEC.BrDR.Payload.Cache;
    using BELNETEC.BrDR.Payload.General;
    using BELNETEC.BrDR.Payload.Source;

    using BELNETEC.BrDR.Repository;
    using BELNETEC.BrDR.Repository.Cache;
    using BELNETEC.BrDR.Repository.General;
    using BELNETEC.BrDR.Repository.Source;

    using BELNETEC.BrDR.Domain.General;
    using BELNETEC.BrDR.Domain.Forwarding.General;
    using BELNETEC.BrDR.Domain.Source;
    using BELNETEC.BrDR.Domain.Forwarding.Source;
    using BELNETEC.BrDR.Domain.Manager.BaseManagers;


    internal class DoLoadCombinationSettingTemplateSummaryManagerDatabase : DoLoadCombinationSettingTemplateSummaryManager
    {
        #region private variables
        /// <summary>
        /// Set once in the constructor and then shared by the repository for every read.
        /// </summary>
        private BrContext m_BrContext;
        private AbwLoadcomboSettingTemplateRepository m_AbwLoadcomboSettingTemplateRepository;
        private object m_RepoLock = new object();
        #endregion

        #region constructor
        /// <summary>
        /// Obtains the connection and builds the context at construction time, before any read is
        /// requested.
        /// </summary>
        public DoLoadCombinationSettingTemplateSummaryManagerDatabase() : base()
        {
            System.Data.Common.DbConnection conn = SysDatabase.GetConnection();
            m_BrContext = new BrContext(conn);
        }
        #endregion

        #region public methods
        /// <summary>
        /// Hands whatever Read returns, null included, unchanged to CreateDomainSummaryFromPayload,
        /// and returns its result.
        /// </summary>
        public override DoLoadCombinationSettingTemplateSummary Retrieve(int iLoadComboTemplateId)
        {
            AbwLoadcomboSettingTemplatePayload payload = GetRepository().Read(iLoadComboTemplateId);
 
            DoLoadCombinationSettingTemplateSummary _doLoadCombinationSettingTemplate = CreateDomainSummaryFromPayload(payload);

            return _doLoadCombinationSettingTemplate;
        }

        /// <summary>
        /// Produces one summary per payload, in the order ReadAll returns them. Results are
        /// appended without a null check, so the list length always equals the payload count.
        /// </summary>
        public override IReadOnlyList<DoLoadCombinationSettingTemplateSummary> RetrieveAll()
        {

            IReadOnlyList<AbwLoadcomboSettingTemplatePayload> payloads = GetRepository().ReadAll();

            List<DoLoadCombinationSettingTemplateSummary> list = new List<DoLoadCombinationSettingTemplateSummary>();

            foreach (var payload in payloads)
            {
                DoLoadCombinationSettingTemplateSummary _doLoadCombinationSettingTemplate = CreateDomainSummaryFromPayload(payload);

                list.Add(_doLoadCombinationSettingTemplate);
            }

           return list.AsReadOnly();
        }

        /// <summary>
        /// Returns the raw repository payload, with no summary built from it.
        /// </summary>
        public override AbwLoadcomboSettingTemplatePayload RetrievePayload(int iLoadComboTemplateId)
        {
            
            AbwLoadcomboSettingTemplatePayload payload = GetRepository().Read(iLoadComboTemplateId);

            return payload;
        }

        /// <summary>
        /// Returns the repository's list as it is, without converting or copying it.
        /// </summary>
        public override IReadOnlyList<AbwLoadcomboSettingTemplatePayload> RetrieveAllPayloads()
        {
            IReadOnlyList<AbwLoadcomboSettingTemplatePayload> payloads = GetRepository().ReadAll();

            return payloads;
        }

        #endregion

        #region private methods
        /// <summary>
        /// Builds the repository under m_RepoLock on the first call, passing it the shared context
        /// and the base class's OnRepositoryErrorAction. Every later call returns the stored
        /// instance.
        /// </summary>
        private AbwLoadcomboSettingTemplateRepository GetRepository()
        {
            lock(m_RepoLock)
            {
                
                if (m_AbwLoadcomboSettingTemplateRepository != null)
                {
                    
                    return m_AbwLoadcomboSettingTemplateRepository;
                }

                m_AbwLoadcomboSettingTemplateRepository = new AbwLoadcomboSettingTemplateRepository(m_BrContext, OnRepositoryErrorAction);
                
                return m_AbwLoadcomboSettingTemplateRepository;
            }
        }
        #endregion
    }
}

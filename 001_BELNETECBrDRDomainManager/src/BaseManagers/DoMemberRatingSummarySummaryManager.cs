/*
 * Base manager for DoMemberRatingSummarySummary objects. Subclasses implement the RetrieveBy
 * overloads, which take bridge ids and optionally event, vehicle and structure definition ids. The
 * builder here turns a single rating results summary payload into a domain object. It then
 * attaches a new external reference service and builds no payload map or internal relationships.
 */
using System.Collections.Generic;

using BELNETEC.BrDR.Domain.BridgeResults;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.BridgeResults;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// Manager class to contain collection of Domain Member Rating Summary Summary Manager.
    /// </summary>
    public abstract class DoMemberRatingSummarySummaryManager : DoManagerBase
    {
        #region Retrieve

        public abstract IReadOnlyList<DoMemberRatingSummarySummary> RetrieveBy(IEnumerable<int> iBridgeIdEnumerable);
        public abstract IReadOnlyList<DoMemberRatingSummarySummary> RetrieveBy(IEnumerable<int> iBridgeIdEnumerable, IEnumerable<int> iEventIdEnumerable);

        public abstract IReadOnlyList<DoMemberRatingSummarySummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable,
            IEnumerable<int> eventIdEnumerable, IEnumerable<int> vehicleIdEnumerable);

        /// <summary>
        /// Widest filter: bridge, structure definition, event and vehicle ids; the filtering itself
        /// is implemented by subclasses.
        /// </summary>
        public abstract IReadOnlyList<DoMemberRatingSummarySummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable,
             IEnumerable<int> structDefIdEnumerable, IEnumerable<int> eventIdEnumerable,
            IEnumerable<int> vehicleIdEnumerable);

        #endregion

        #region Create From Payload Cache

        /// <summary>
        /// Takes a payload, not a payload cache, and calls Create on the object directly; on
        /// failure it logs to SysError and returns null, so callers must check for null.
        /// </summary>
        protected DoMemberRatingSummarySummary CreateDomainFromPayloadCache(AbwRatingResultsSummaryPayload payload)
        {
            //create domain from database values
            DoMemberRatingSummarySummary aDo = new DoMemberRatingSummarySummary();

            //if failure to create a domain object, log it
            if (!aDo.Create(payload))
            {
                SysError.Add("Failed to create DoMemberRatingSummarySummary in DoMemberRatingSummarySummaryManager!");
                return null;
            }

            // The service is attached only after Create succeeds; each object gets its own
            // instance.
            IDoExternalReferenceService service = new DoExternalReferenceService();
            aDo.SetExternalReferenceService(service);

            return aDo;
        }

        #endregion
    }

}

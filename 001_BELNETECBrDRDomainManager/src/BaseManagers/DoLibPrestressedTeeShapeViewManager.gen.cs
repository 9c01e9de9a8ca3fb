/*
 * Supplies tee-shape view domain objects in two ways. GetTemplate creates one non-persistent
 * instance on first use, keeps it and returns it for metadata queries.
 * CreateDomainFromPayloadCache wraps a loaded AbwVLibPsTeeBeamPayloadCache: it creates the view on
 * the record's current payload, gives it an external reference service, fills a domain-payload map
 * and builds internal relationships from that map. Loading the full list is left to a subclass.
 */
using System.Collections.Generic;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    public abstract class DoLibPrestressedTeeShapeViewManager : DoManagerBase
    {
        #region Public Methods
        public abstract IReadOnlyList<Domain.General.DoLibPrestressedTeeShapeView> RetrieveAll();

        /// <summary>
        /// Creates a domain with default values.  Used for metadata purposes, such as for the UI framework.
        /// </summary>
		public Domain.General.DoLibPrestressedTeeShapeView GetTemplate()
        {
            // create a new template if it doesn't already exist
            if (m_Template != null)
                return m_Template;

            // The template is assigned only here, so after the first call every caller gets the
            // same instance. It is not given any payload cache.
            m_Template = new Domain.General.DoLibPrestressedTeeShapeView();
            m_Template.CreateNonPersistent();
            return m_Template;
        }


        /// <summary>
        /// Cached template that's used for inquiry purposes
        /// and avoids the overhead of creating a domain object.
        /// </summary>
        protected Domain.General.DoLibPrestressedTeeShapeView m_Template;

        #endregion

        #region Protected Methods

		/// <summary>
		/// The argument must be an AbwVLibPsTeeBeamPayloadCache, or the cast throws. No privilege
		/// check or create hook is involved; the method only wraps an existing record.
		/// </summary>
		protected Domain.General.DoLibPrestressedTeeShapeView CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            var vLibPsTeeBeamPayloadRecord = ((AbwVLibPsTeeBeamPayloadCache)payloadCache).VLibPsTeeBeamPayloadRecord;

            var doLibPrestressedTeeShapeView = new Domain.General.DoLibPrestressedTeeShapeView();

            IDoDataControlObject doDataControlObject = doLibPrestressedTeeShapeView;

            if (!doDataControlObject.Create(payloadCache, vLibPsTeeBeamPayloadRecord.Current))
            {
                SysError.Add("Failed to create DoLibPrestressedTeeShapeView in DoLibPrestressedTeeShapeViewManager!", "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibPrestressedTeeShapeViewManager.gen.cs", 79);
                return null;
            }

            doDataControlObject.SetExternalReferenceService(new DoExternalReferenceService());

            // PopulateDomainPayloadMap must run before CreateInternalRelationships, which receives
            // the map it has just filled.
            var domainPayloadMap = new DoDomainPayloadMap();
            doDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);
            doDataControlObject.CreateInternalRelationships(domainPayloadMap);

            return doLibPrestressedTeeShapeView;
        }


		#endregion

    }
}

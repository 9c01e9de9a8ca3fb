/*
 * Supplies U-shape view domain objects in two ways. GetTemplate creates one non-persistent
 * instance on first use, keeps it and returns it for metadata queries.
 * CreateDomainFromPayloadCache wraps a loaded AbwVLibPsUbeamPayloadCache: it creates the view on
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
    public abstract class DoLibPrestressedUShapeViewManager : DoManagerBase
    {
        #region Public Methods
        public abstract IReadOnlyList<Domain.General.DoLibPrestressedUShapeView> RetrieveAll();

        /// <summary>
        /// Creates a domain with default values.  Used for metadata purposes, such as for the UI framework.
        /// </summary>
		public Domain.General.DoLibPrestressedUShapeView GetTemplate()
        {
            // create a new template if it doesn't already exist
            if (m_Template != null)
                return m_Template;

            // The template is assigned only here, so after the first call every caller gets the
            // same instance. It is not given any payload cache.
            m_Template = new Domain.General.DoLibPrestressedUShapeView();
            m_Template.CreateNonPersistent();
            return m_Template;
        }


        /// <summary>
        /// Cached template that's used for inquiry purposes
        /// and avoids the overhead of creating a domain object.
        /// </summary>
        protected Domain.General.DoLibPrestressedUShapeView m_Template;

        #endregion

        #region Protected Methods

		/// <summary>
		/// The argument must be an AbwVLibPsUbeamPayloadCache, or the cast throws. No privilege
		/// check or create hook is involved; the method only wraps an existing record.
		/// </summary>
		protected Domain.General.DoLibPrestressedUShapeView CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            var vLibPsUbeamPayloadRecord = ((AbwVLibPsUbeamPayloadCache)payloadCache).VLibPsUbeamPayloadRecord;

            var doLibPrestressedUShapeView = new Domain.General.DoLibPrestressedUShapeView();

            IDoDataControlObject doDataControlObject = doLibPrestressedUShapeView;

            if (!doDataControlObject.Create(payloadCache, vLibPsUbeamPayloadRecord.Current))
            {
                SysError.Add("Failed to create DoLibPrestressedUShapeView in DoLibPrestressedUShapeViewManager!", "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibPrestressedUShapeViewManager.gen.cs", 79);
                return null;
            }

            doDataControlObject.SetExternalReferenceService(new DoExternalReferenceService());

            // PopulateDomainPayloadMap must run before CreateInternalRelationships, which receives
            // the map it has just filled.
            var domainPayloadMap = new DoDomainPayloadMap();
            doDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);
            doDataControlObject.CreateInternalRelationships(domainPayloadMap);

            return doLibPrestressedUShapeView;
        }


		#endregion

    }
}

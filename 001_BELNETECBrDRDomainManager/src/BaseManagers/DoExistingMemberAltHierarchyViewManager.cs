/*
 * Base manager for DoExistingMemberAltHierarchyView objects. Subclasses supply the retrieval
 * overloads. This class adds a lazily built template and a routine that turns a payload cache into
 * a domain object. That routine casts the cache to its concrete type and builds the object from
 * the record's current row. It then attaches an external reference service, fills a domain payload
 * map and builds internal relationships from that map, in that order. If creation fails, it logs
 * to SysError and returns null.
 */
using System.Collections.Generic;

using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	/// <summary>
	/// Manager class to contain collection of Domain Existing Member Alt Hierarchi View.
	/// </summary>
	public abstract class DoExistingMemberAltHierarchyViewManager : DoManagerBase
	{
        /// <summary>
        /// Null until the first GetTemplate call; after that every call hands out this one
        /// instance.
        /// </summary>
        protected DoExistingMemberAltHierarchyView m_Template;

        #region Retrieve

        public abstract IReadOnlyList<DoExistingMemberAltHierarchyView> RetrieveBy(IEnumerable<int> bridgeIdEnumerable);

        /// <summary>
        /// Like the single-argument overload, but the lookup also takes structure definition ids;
        /// the filtering is done by subclasses.
        /// </summary>
        public abstract IReadOnlyList<DoExistingMemberAltHierarchyView> RetrieveBy(IEnumerable<int> bridgeIdEnumerable,
             IEnumerable<int> structDefIdEnumerable);

        public abstract IReadOnlyList<DoExistingMemberAltHierarchyView> RetrieveAll();

        #endregion

        #region DoBase

        /// <summary>
        /// Lazily creates the template and caches it, so later calls return the same object rather
        /// than a new one.
        /// </summary>
        public DoExistingMemberAltHierarchyView GetTemplate()
        {
            if (m_Template != null)
            {
                return m_Template;
            }

            // The template is set up with CreateNonPersistent rather than Create or CreateNew, so
            // no payload cache or record is involved.
            m_Template = new DoExistingMemberAltHierarchyView();

            ((IDoDataControlObject)m_Template).CreateNonPersistent();

            return m_Template;

        }

        #endregion

        #region Create from Payload Cache

		/// <summary>
		/// Create DoExistingMemberAltHierarchyView from payload cache.
		/// </summary>
		protected DoExistingMemberAltHierarchyView CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
		{
			// The cast throws InvalidCastException if a cache of any other type is passed.
			AbwVExistMbrAltHierarchyPayloadCache aPayloadCache = (AbwVExistMbrAltHierarchyPayloadCache)payloadCache; 
			AbwVExistMbrAltHierarchyPayloadRecord aPayloadRecord = aPayloadCache.VExistMbrAltHierarchyPayloadRecord; 

			//create domain from database values
			var doExistingMemberAltHierarchyView = new DoExistingMemberAltHierarchyView();
			IDoDataControlObject aDataControlObject = doExistingMemberAltHierarchyView;

			// If Create fails, no service, map or relationships are set up and the half-built
			// object is discarded.
			if (!aDataControlObject.Create(payloadCache, aPayloadRecord.Current))
			{
				SysError.Add("Failed to create DoExistingMemberAltHierarchyView in DoExistingMemberAltHierarchyViewManager!");
				return null;
			}

            //set common external reference service
            IDoExternalReferenceService externalReferenceService = new DoExternalReferenceService();
            // Each domain object gets its own new service instance; none is shared between
            // objects.
            aDataControlObject.SetExternalReferenceService(externalReferenceService);

            //populate domain payload map
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			// The map must be filled before CreateInternalRelationships, which receives it.
			aDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);

			//create internal relationships
			aDataControlObject.CreateInternalRelationships(domainPayloadMap);

            //return successful
			return doExistingMemberAltHierarchyView;

		}

		#endregion
		
	}

}

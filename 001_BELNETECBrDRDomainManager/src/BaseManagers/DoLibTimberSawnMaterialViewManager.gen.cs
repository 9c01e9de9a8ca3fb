using System.Collections.Generic;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers {
	/// <summary>
	/// Abstract base for the read-only sawn material view; it only lists, templates and loads
	/// records.
	/// </summary>
	public abstract class DoLibTimberSawnMaterialViewManager : DoManagerBase {
		protected DoLibTimberSawnMaterialView m_Template;

		/// <summary>Get all DoLibTimberSawnMaterialView items.</summary>
		/// <returns>IReadOnlyList of DoLibTimberSawnMaterialView.</returns>
		public abstract IReadOnlyList<DoLibTimberSawnMaterialView> RetrieveAll();

		/// <summary>Get an instance to use as a template</summary>
		/// <returns>DoLibTimberSawnMaterialView</returns>
		public DoLibTimberSawnMaterialView GetTemplate() {
			// The template is built once and shared by every caller.
			if ( m_Template != null ) {
				return m_Template;
			}
			m_Template = new DoLibTimberSawnMaterialView();
			(( IDoDataControlObject ) m_Template).CreateNonPersistent();
			return m_Template;
		}

		/// <summary>Create a new DoLibTimberSawnMaterialView and its data from its payload cache and payload, with no external reference service.</summary>
		/// <returns>The newly created DoLibTimberSawnMaterialView or null.</returns>
		/// <param name="payloadCache">The payload cache.</param>
		protected DoLibTimberSawnMaterialView CreateDomainFromPayloadCache( PayloadCacheBase payloadCache ) {
			// The cast throws if the cache is not an AbwVLibMatlTimberSawnPayloadCache.
			var rPayloadRecordBase = ((AbwVLibMatlTimberSawnPayloadCache)payloadCache).VLibMatlTimberSawnPayloadRecord;

			var rDo = new DoLibTimberSawnMaterialView();
			IDoDataControlObject rDataControlObj = rDo;
			// Loading binds to the Current view record; there is no permission check on this read
			// path.
			if ( !rDataControlObj.Create( payloadCache, rPayloadRecordBase.Current ) ) {
				SysError.Add( "Failed to create DoLibTimberSawnMaterialView in DoLibTimberSawnMaterialViewManager!" );
				return null;
			}

      var rExternalReferenceService = new DoExternalReferenceService();
      rDataControlObj.SetExternalReferenceService(rExternalReferenceService);

			var rDomainPayloadMap = new DoDomainPayloadMap();
			rDataControlObj.PopulateDomainPayloadMap( rDomainPayloadMap );
			rDataControlObj.CreateInternalRelationships(rDomainPayloadMap);

			return rDo;
		}
	}
}

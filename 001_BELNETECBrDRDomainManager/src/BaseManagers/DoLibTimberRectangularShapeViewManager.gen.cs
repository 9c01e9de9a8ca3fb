using System.Collections.Generic;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers {
	/// <summary>
	/// Abstract base for the read-only rectangular beam shape view; it only lists, templates and
	/// loads, with no create, save or delete.
	/// </summary>
	public abstract class DoLibTimberRectangularShapeViewManager : DoManagerBase {
		protected DoLibTimberRectangularShapeView m_Template;

		/// <summary>Get all DoLibTimberRectangularShapeView items.</summary>
		/// <returns>IReadOnlyList of DoLibTimberRectangularShapeView.</returns>
		public abstract IReadOnlyList<DoLibTimberRectangularShapeView> RetrieveAll();

		/// <summary>Get an instance to use as a template</summary>
		/// <returns>DoLibTimberRectangularShapeView</returns>
		public DoLibTimberRectangularShapeView GetTemplate() {
			// The template is built once and shared by every caller.
			if ( m_Template != null ) {
				return m_Template;
			}
			m_Template = new DoLibTimberRectangularShapeView();
			(( IDoDataControlObject ) m_Template).CreateNonPersistent();
			return m_Template;
		}

		/// <summary>Create a new DoLibTimberRectangularShapeView and its data from its payload cache and payload, with no external reference service.</summary>
		/// <returns>The newly created DoLibTimberRectangularShapeView or null.</returns>
		/// <param name="payloadCache">The payload cache.</param>
		protected DoLibTimberRectangularShapeView CreateDomainFromPayloadCache( PayloadCacheBase payloadCache ) {
			// The cast throws if the cache is not an AbwVLibTmbrRectBeamShapePayloadCache.
			var rPayloadRecordBase = ((AbwVLibTmbrRectBeamShapePayloadCache)payloadCache).VLibTmbrRectBeamShapePayloadRecord;

			var rDo = new DoLibTimberRectangularShapeView();
			IDoDataControlObject rDataControlObj = rDo;
			// Loading binds to the Current view record; there is no permission check on this read
			// path.
			if ( !rDataControlObj.Create( payloadCache, rPayloadRecordBase.Current ) ) {
				SysError.Add( "Failed to create DoLibTimberRectangularShapeView in DoLibTimberRectangularShapeViewManager!" );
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

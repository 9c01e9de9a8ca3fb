using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Database;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.DomainHelper;
using BELNETEC.BrDR.MathEngine;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Payload.Validation;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	/// <summary>Defines a manager abstract base class for library vLibPsIbeam.</summary>
	public abstract class DoLibPrestressedIShapeViewManager : DoManagerBase
	{
		/// <summary>Retrieve all objects for DoLibPrestressedIShapeViews</summary>
		/// <returns>The list of DoLibPrestressedIShapeViews.</returns>
		public abstract IReadOnlyList<DoLibPrestressedIShapeView> RetrieveAll();

		#region Template support
		/// <summary>The template for this class.</summary>
		protected DoLibPrestressedIShapeView m_Template = null;

		/// <summary>Create a template object for this domain object.</summary>
		/// <returns>An instance of this domain object.</returns>
		public DoLibPrestressedIShapeView GetTemplate()
		{
			// The template is built once and shared by all callers, so changes to it are seen by
			// all of them.
			if (m_Template != null)
			{
				return m_Template;
			}
			m_Template = new DoLibPrestressedIShapeView();
			// CreateNonPersistent gives the template state without a backing stored record.
			m_Template.CreateNonPersistent();
			return m_Template;
		}
		#endregion

		/// <summary>Convert a payload cache to a DoLibPrestressedIShapeView.</summary>
		/// <param name="payloadCache">A payloadCache matching the sub-type.</param>
		/// <returns>A domain object.</returns>
		protected DoLibPrestressedIShapeView CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
		{
			// The cast throws unless the cache is an AbwVLibPsIbeamPayloadCache; only its record's
			// Current entry is loaded.
			var vLibPsIbeamPayloadRecord = ((AbwVLibPsIbeamPayloadCache)payloadCache).VLibPsIbeamPayloadRecord;
			var doLibPrestressedIShapeView = new DoLibPrestressedIShapeView();
			if (!doLibPrestressedIShapeView.Create(payloadCache,
							vLibPsIbeamPayloadRecord.Current))
			{
				SysError.Add("Failed to create DoLibPrestressedIShapeView in DoLibPrestressedIShapeViewManager!", @"CreateDomainFromPayloadCache");
				// A failed Create returns null, so callers must check the result.
				return null;
			}

			// The service is set first, then the map is populated, then relationships are built
			// from that map; the relationships need the filled map.
			var doExternalReferenceService = new DoExternalReferenceService();
			doLibPrestressedIShapeView.SetExternalReferenceService(doExternalReferenceService);	// Initialize the object reference and create service class
			var doDomainPayloadMap = new DoDomainPayloadMap();						// Create the map
			doLibPrestressedIShapeView.PopulateDomainPayloadMap(doDomainPayloadMap);			// Populate the map
			doLibPrestressedIShapeView.CreateInternalRelationships(doDomainPayloadMap);		// Create internal relationships

			return doLibPrestressedIShapeView;
		}
	}
}

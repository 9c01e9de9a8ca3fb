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
	/// <summary>Defines a manager abstract base class for library vLibPsBoxBeam.</summary>
	public abstract class DoLibPrestressedBoxShapeViewManager : DoManagerBase
	{
		/// <summary>Retrieve all objects for DoLibPrestressedBoxShapeViews</summary>
		/// <returns>The list of DoLibPrestressedBoxShapeViews.</returns>
		public abstract IReadOnlyList<DoLibPrestressedBoxShapeView> RetrieveAll();

		#region Template support
		/// <summary>The template for this class.</summary>
		protected DoLibPrestressedBoxShapeView m_Template = null;

		/// <summary>Create a template object for this domain object.</summary>
		/// <returns>An instance of this domain object.</returns>
		public DoLibPrestressedBoxShapeView GetTemplate()
		{
			// The template is built once and shared by all callers, so changes to it are seen by
			// all of them.
			if (m_Template != null)
			{
				return m_Template;
			}
			m_Template = new DoLibPrestressedBoxShapeView();
			// CreateNonPersistent gives the template state without a backing stored record.
			m_Template.CreateNonPersistent();
			return m_Template;
		}
		#endregion

		/// <summary>Convert a payload cache to a DoLibPrestressedBoxShapeView.</summary>
		/// <param name="payloadCache">A payloadCache matching the sub-type.</param>
		/// <returns>A domain object.</returns>
		protected DoLibPrestressedBoxShapeView CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
		{
			// The cast throws unless the cache is an AbwVLibPsBoxBeamPayloadCache; only its
			// record's Current entry is loaded.
			var vLibPsBoxBeamPayloadRecord = ((AbwVLibPsBoxBeamPayloadCache)payloadCache).VLibPsBoxBeamPayloadRecord;
			var doLibPrestressedBoxShapeView = new DoLibPrestressedBoxShapeView();
			if (!doLibPrestressedBoxShapeView.Create(payloadCache,
							vLibPsBoxBeamPayloadRecord.Current))
			{
				SysError.Add("Failed to create DoLibPrestressedBoxShapeView in DoLibPrestressedBoxShapeViewManager!", @"CreateDomainFromPayloadCache");
				// A failed Create returns null, so callers must check the result.
				return null;
			}

			// The service is set first, then the map is populated, then relationships are built
			// from that map; the relationships need the filled map.
			var doExternalReferenceService = new DoExternalReferenceService();
			doLibPrestressedBoxShapeView.SetExternalReferenceService(doExternalReferenceService);	// Initialize the object reference and create service class
			var doDomainPayloadMap = new DoDomainPayloadMap();						// Create the map
			doLibPrestressedBoxShapeView.PopulateDomainPayloadMap(doDomainPayloadMap);			// Populate the map
			doLibPrestressedBoxShapeView.CreateInternalRelationships(doDomainPayloadMap);		// Create internal relationships

			return doLibPrestressedBoxShapeView;
		}
	}
}

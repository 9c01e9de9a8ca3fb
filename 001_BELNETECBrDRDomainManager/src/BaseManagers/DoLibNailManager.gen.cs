using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Database;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.DomainHelper;
using BELNETEC.BrDR.MathEngine;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.Validation;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	/// <summary>Defines a manager abstract base class for library Nails.</summary>
	public abstract class DoLibNailManager : DoManagerBase
	{
		/// <summary>Retrieve the library for the specified Nail.</summary>
		/// <param name="iNailId">The library key.</param>
		/// <returns>The domain object.</returns>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.MissingFileOrReadLockFailureException">An IOException is thrown if
		/// persist file is missing or contains no data.An IOException is thrown if
		/// persist file could not be locked for reading.</exception>
		public abstract DoLibNail Retrieve(int iNailId);

		/// <summary>Retrieve the library for the specified Nail.</summary>
		/// <param name="sName">The Name.</param>
		/// <returns>The domain object.</returns>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.MissingFileOrReadLockFailureException">An IOException is thrown if
		/// persist file is missing or contains no data.An IOException is thrown if
		/// persist file could not be locked for reading.</exception>
		public abstract DoLibNail RetrieveByName(string sName);

		/// <summary>Retrieves the complete list of DoLibNails.</summary>
		/// <returns>The list of DoLibNails.</returns>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.MissingFileOrReadLockFailureException">An IOException is thrown if
		/// persist file is missing or contains no data.</exception>
		public abstract IReadOnlyList<DoLibNail> RetrieveAll();

		/// <summary>Save the DoLibNail.</summary>
		/// <param name="doLibNail">The DoLibNail.</param>
		/// <returns>True if the save is successful, otherwise false</returns>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.MissingFileOrReadLockFailureException">An IOException is thrown if
		/// persist file is missing or contains no data.An IOException is thrown if
		/// persist file could not be locked for reading.</exception>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.WriteLockFailureException">An IOException is thrown if
		/// persist file could not be locked for writing.</exception>
		public abstract bool Save(DoLibNail doLibNail);

		/// <summary>Delete the library for the specified Nail.</summary>
		/// <param name="iNailId">The library key.</param>
		/// <returns>True if the delete is successful, otherwise false</returns>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.MissingFileOrReadLockFailureException">An IOException is thrown if
		/// persist file is missing or contains no data.An IOException is thrown if
		/// persist file could not be locked for reading.</exception>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.WriteLockFailureException">An IOException is thrown if
		/// persist file could not be locked for writing.</exception>
		public abstract bool Delete(int iNailId);

		/// <summary>Determines if the specified name is unique.</summary>
		/// <param name="sName">The name to test.</param>
		/// <returns>True if the name is unique, false otherwise.</returns>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.MissingFileOrReadLockFailureException">An IOException is thrown if
		/// persist file is missing or contains no data.An IOException is thrown if
		/// persist file could not be locked for reading.</exception>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.WriteLockFailureException">An IOException is thrown if
		/// persist file could not be locked for writing.</exception>
		public abstract bool IsUniqueName(string sName);

		/// <summary>Determines if the specified name is unique.</summary>
		/// <param name="sName">The name to test.</param>
		/// <param name="iNailId">The primary key of the DoLibNail to check.</param>
		/// <returns>True if the name is unique, false otherwise.</returns>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.MissingFileOrReadLockFailureException">An IOException is thrown if
		/// persist file is missing or contains no data.An IOException is thrown if
		/// persist file could not be locked for reading.</exception>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.WriteLockFailureException">An IOException is thrown if
		/// persist file could not be locked for writing.</exception>
		public abstract bool IsUniqueName(string sName, int iNailId);

		/// <summary>Find a unique name based on the specified name.</summary>
		/// <param name="sName">The base name.</param>
		/// <param name="doLibNail">The DoLibNail.</param>
		/// <returns>The name if unique, a slightly different name otherwise.</returns>
		public abstract string FindUniqueName(string sName, DoLibNail doLibNail);

		/// <summary>Create a new library.</summary>
		/// <returns>The new DoLibNail if success, otherwise null.</returns>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.MissingFileOrReadLockFailureException">An IOException is thrown if
		/// persist file is missing or contains no data.An IOException is thrown if
		/// persist file could not be locked for reading.</exception>
		public DoLibNail Create()
		{
			// Verify the user has create permissions for DoLibNail
			if (!SysSecurity.CanCreate((int)SecureResource.Library))
			{
				// The permission check runs before anything is built, so a user without create
				// rights gets null and nothing is made.
				SysError.Add($"User does not have {SysSecurity.GetPrivilegeName((int)SecureResource.Library)} create privilege for DoLibNail", @"Create");
				return null;
			}

			// A false from PreCreate or PostCreatePayloadCache ends creation with null and adds no
			// error here; the hook is expected to report its own error.
			if (!PreCreate())
			{
				return null;
			}

			// A fresh payload cache holds the new record; its Current entry is what the domain
			// object wraps.
			var doDataControlObject = new AbwLibNailPayloadCache();				// Get the payload object
			if (!PostCreatePayloadCache(doDataControlObject))
			{
				return null;
			}

			var doLibNail = new DoLibNail();							// Define the port of this class
			// CreateNew, not Create, is used because this is a new record rather than one read
			// from storage.
			if (!doLibNail.CreateNew(doDataControlObject,						// Pass the payload object
							   doDataControlObject.LibNailPayloadRecord.Current))	// Pass the current payload to initialize the port.
			{
				SysError.Add("Failed to create new DoLibNail class in DoLibNailManager!", @"Create");
				return null;
			}

			var doExternalReferenceService = new DoExternalReferenceService();
			// The service is set before the map is populated and relationships are built; the
			// steps run in this order on the same object.
			doLibNail.SetExternalReferenceService(doExternalReferenceService);	// Initialize the object reference and create service class
			var doDomainPayloadMap = new DoDomainPayloadMap();						// Create the map
			// The map is filled first so CreateInternalRelationships can resolve links between
			// parts through it.
			doLibNail.PopulateDomainPayloadMap(doDomainPayloadMap);			// Populate the map
			doLibNail.CreateInternalRelationships(doDomainPayloadMap);		// Create internal relationships

			// The early hook sees the built structure before any default values are applied.
			if (!doLibNail.PostCreateNewEarly())
			{
				SysError.Add("Failed to post create new early DoLibNail class in DoLibNailManager", @"Create");
				return null;
			}

			// Set all default values of the currently loaded DoLibNail.
			doLibNail.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

			// The late hook runs after defaults, so it can rely on or adjust the values
			// SetDefaults assigned.
			if (!doLibNail.PostCreateNewLate())
			{
				SysError.Add("Failed to post create new late DoLibNail class in DoLibNailManager", @"Create");
				return null;
			}

			// A false from PostCreate drops the built object and returns null.
			if (!PostCreate(doLibNail))
			{
				return null;
			}

			return doLibNail;
		}
		#region Template support
		/// <summary>The template for this class.</summary>
		protected DoLibNail m_Template = null;

		/// <summary>Create a template object for this domain object.</summary>
		/// <returns>An instance of this domain object.</returns>
		public DoLibNail GetTemplate()
		{
			// The template is built once and shared; every caller gets the same instance.
			if (m_Template != null)
			{
				return m_Template;
			}
			m_Template = new DoLibNail();
			// CreateNonPersistent gives the template state without a backing stored record.
			m_Template.CreateNonPersistent();
			return m_Template;
		}
		#endregion

		/// <summary>Convert a payload cache to a DoLibNail.</summary>
		/// <param name="payloadCache">A payloadCache matching the sub-type.</param>
		/// <returns>A domain object.</returns>
		protected DoLibNail CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
		{
			// The cast throws if the cache is not an AbwLibNailPayloadCache.
			var libNailPayloadRecord = ((AbwLibNailPayloadCache)payloadCache).LibNailPayloadRecord;
			var doLibNail = new DoLibNail();
			if (!doLibNail.Create(payloadCache,
							libNailPayloadRecord.Current))
			{
				SysError.Add("Failed to create DoLibNail in DoLibNailManager!", @"CreateDomainFromPayloadCache");
				// A failed Create returns null here, unlike the summary converters.
				return null;
			}

			// The same set-up order as in Create is used, without hooks or defaults, so stored
			// values are kept.
			var doExternalReferenceService = new DoExternalReferenceService();
			doLibNail.SetExternalReferenceService(doExternalReferenceService);	// Initialize the object reference and create service class
			var doDomainPayloadMap = new DoDomainPayloadMap();						// Create the map
			doLibNail.PopulateDomainPayloadMap(doDomainPayloadMap);			// Populate the map
			doLibNail.CreateInternalRelationships(doDomainPayloadMap);		// Create internal relationships

			return doLibNail;
		}
	}
}

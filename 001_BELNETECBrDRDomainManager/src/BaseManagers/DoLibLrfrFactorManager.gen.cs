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
	/// <summary>Defines a manager abstract base class for library LrfrFactors.</summary>
	public abstract class DoLibLrfrFactorManager : DoManagerBase
	{
		/// <summary>Retrieve the library for the specified LrfrFactor.</summary>
		/// <param name="iLrfrFactorId">The library key.</param>
		/// <returns>The domain object.</returns>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.MissingFileOrReadLockFailureException">An IOException is thrown if
		/// persist file is missing or contains no data.An IOException is thrown if
		/// persist file could not be locked for reading.</exception>
		public abstract DoLibLrfrFactor Retrieve(int iLrfrFactorId);

		/// <summary>Retrieve the library for the specified LrfrFactor.</summary>
		/// <param name="sName">The Name.</param>
		/// <returns>The domain object.</returns>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.MissingFileOrReadLockFailureException">An IOException is thrown if
		/// persist file is missing or contains no data.An IOException is thrown if
		/// persist file could not be locked for reading.</exception>
		public abstract DoLibLrfrFactor RetrieveByName(string sName);

		/// <summary>Retrieves the complete list of DoLibLrfrFactors.</summary>
		/// <returns>The list of DoLibLrfrFactors.</returns>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.MissingFileOrReadLockFailureException">An IOException is thrown if
		/// persist file is missing or contains no data.</exception>
		public abstract IReadOnlyList<DoLibLrfrFactor> RetrieveAll();

		/// <summary>Save the DoLibLrfrFactor.</summary>
		/// <param name="doLibLrfrFactor">The DoLibLrfrFactor.</param>
		/// <returns>True if the save is successful, otherwise false</returns>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.MissingFileOrReadLockFailureException">An IOException is thrown if
		/// persist file is missing or contains no data.An IOException is thrown if
		/// persist file could not be locked for reading.</exception>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.WriteLockFailureException">An IOException is thrown if
		/// persist file could not be locked for writing.</exception>
		public abstract bool Save(DoLibLrfrFactor doLibLrfrFactor);

		/// <summary>Delete the library for the specified LrfrFactor.</summary>
		/// <param name="iLrfrFactorId">The library key.</param>
		/// <returns>True if the delete is successful, otherwise false</returns>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.MissingFileOrReadLockFailureException">An IOException is thrown if
		/// persist file is missing or contains no data.An IOException is thrown if
		/// persist file could not be locked for reading.</exception>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.WriteLockFailureException">An IOException is thrown if
		/// persist file could not be locked for writing.</exception>
		public abstract bool Delete(int iLrfrFactorId);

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
		/// <param name="iLrfrFactorId">The primary key of the DoLibLrfrFactor to check.</param>
		/// <returns>True if the name is unique, false otherwise.</returns>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.MissingFileOrReadLockFailureException">An IOException is thrown if
		/// persist file is missing or contains no data.An IOException is thrown if
		/// persist file could not be locked for reading.</exception>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.WriteLockFailureException">An IOException is thrown if
		/// persist file could not be locked for writing.</exception>
		public abstract bool IsUniqueName(string sName, int iLrfrFactorId);

		/// <summary>Find a unique name based on the specified name.</summary>
		/// <param name="sName">The base name.</param>
		/// <param name="doLibLrfrFactor">The DoLibLrfrFactor.</param>
		/// <returns>The name if unique, a slightly different name otherwise.</returns>
		public abstract string FindUniqueName(string sName, DoLibLrfrFactor doLibLrfrFactor);

		/// <summary>Create a new library.</summary>
		/// <returns>The new DoLibLrfrFactor if success, otherwise null.</returns>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.MissingFileOrReadLockFailureException">An IOException is thrown if
		/// persist file is missing or contains no data.An IOException is thrown if
		/// persist file could not be locked for reading.</exception>
		public DoLibLrfrFactor Create()
		{
			// Verify the user has create permissions for DoLibLrfrFactor
			if (!SysSecurity.CanCreate((int)SecureResource.Library))
			{
				// The permission check runs before anything is built, so a user without create
				// rights gets null and no payload cache or domain object is made.
				SysError.Add($"User does not have {SysSecurity.GetPrivilegeName((int)SecureResource.Library)} create privilege for DoLibLrfrFactor", @"Create");
				return null;
			}

			// PreCreate and PostCreatePayloadCache are hooks on the base manager; a false from
			// either ends creation with null and adds no error here, so the hook is expected to
			// report its own error.
			if (!PreCreate())
			{
				return null;
			}

			// A fresh payload cache holds the new record; its Current entry is what the domain
			// object wraps.
			var doDataControlObject = new AbwLibLrfrFactorPayloadCache();				// Get the payload object
			if (!PostCreatePayloadCache(doDataControlObject))
			{
				return null;
			}

			var doLibLrfrFactor = new DoLibLrfrFactor();							// Define the port of this class
			// CreateNew, not Create, is used here because this is a new record rather than one
			// read from storage.
			if (!doLibLrfrFactor.CreateNew(doDataControlObject,						// Pass the payload object
							   doDataControlObject.LibLrfrFactorPayloadRecord.Current))	// Pass the current payload to initialize the port.
			{
				SysError.Add("Failed to create new DoLibLrfrFactor class in DoLibLrfrFactorManager!", @"Create");
				return null;
			}

			var doExternalReferenceService = new DoExternalReferenceService();
			// The external reference service must be set before the map is populated and
			// relationships are built, since those steps run on the same object in this order.
			doLibLrfrFactor.SetExternalReferenceService(doExternalReferenceService);	// Initialize the object reference and create service class
			var doDomainPayloadMap = new DoDomainPayloadMap();						// Create the map
			// The map is filled first so that CreateInternalRelationships can resolve links
			// between the object's parts through it.
			doLibLrfrFactor.PopulateDomainPayloadMap(doDomainPayloadMap);			// Populate the map
			doLibLrfrFactor.CreateInternalRelationships(doDomainPayloadMap);		// Create internal relationships

			// The early hook runs after relationships exist but before defaults are applied, so it
			// sees the object's structure without default values.
			if (!doLibLrfrFactor.PostCreateNewEarly())
			{
				SysError.Add("Failed to post create new early DoLibLrfrFactor class in DoLibLrfrFactorManager", @"Create");
				return null;
			}

			// Set all default values of the currently loaded DoLibLrfrFactor.
			doLibLrfrFactor.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

			// The late hook runs after defaults, so it can adjust or rely on values that
			// SetDefaults assigned.
			if (!doLibLrfrFactor.PostCreateNewLate())
			{
				SysError.Add("Failed to post create new late DoLibLrfrFactor class in DoLibLrfrFactorManager", @"Create");
				return null;
			}

			// PostCreate is the manager's final hook; if it returns false, the fully built object
			// is dropped and null is returned.
			if (!PostCreate(doLibLrfrFactor))
			{
				return null;
			}

			return doLibLrfrFactor;
		}
		#region Template support
		/// <summary>The template for this class.</summary>
		protected DoLibLrfrFactor m_Template = null;

		/// <summary>Create a template object for this domain object.</summary>
		/// <returns>An instance of this domain object.</returns>
		public DoLibLrfrFactor GetTemplate()
		{
			// The template is built once and then reused; every caller gets the same instance, so
			// changes made by one caller are seen by all later ones.
			if (m_Template != null)
			{
				return m_Template;
			}
			m_Template = new DoLibLrfrFactor();
			// CreateNonPersistent gives the template state without a backing stored record, unlike
			// Create and CreateNew.
			m_Template.CreateNonPersistent();
			return m_Template;
		}
		#endregion

		/// <summary>Convert a payload cache to a DoLibLrfrFactor.</summary>
		/// <param name="payloadCache">A payloadCache matching the sub-type.</param>
		/// <returns>A domain object.</returns>
		protected DoLibLrfrFactor CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
		{
			// The cast throws if the cache is not an AbwLibLrfrFactorPayloadCache; the record's
			// Current entry is the one loaded into the object.
			var libLrfrFactorPayloadRecord = ((AbwLibLrfrFactorPayloadCache)payloadCache).LibLrfrFactorPayloadRecord;
			var doLibLrfrFactor = new DoLibLrfrFactor();
			if (!doLibLrfrFactor.Create(payloadCache,
							libLrfrFactorPayloadRecord.Current))
			{
				SysError.Add("Failed to create DoLibLrfrFactor in DoLibLrfrFactorManager!", @"CreateDomainFromPayloadCache");
				// Unlike the summary converters, a failed Create here returns null, so callers
				// must check for it.
				return null;
			}

			// The same set-up order as in Create is used, but without the hooks or defaults,
			// because stored values are kept as they are.
			var doExternalReferenceService = new DoExternalReferenceService();
			doLibLrfrFactor.SetExternalReferenceService(doExternalReferenceService);	// Initialize the object reference and create service class
			var doDomainPayloadMap = new DoDomainPayloadMap();						// Create the map
			doLibLrfrFactor.PopulateDomainPayloadMap(doDomainPayloadMap);			// Populate the map
			doLibLrfrFactor.CreateInternalRelationships(doDomainPayloadMap);		// Create internal relationships

			return doLibLrfrFactor;
		}
	}
}

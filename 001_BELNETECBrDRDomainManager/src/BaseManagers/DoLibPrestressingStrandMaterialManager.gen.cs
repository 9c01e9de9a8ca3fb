/*
 * Defines the abstract base for managing prestressing strand material library objects. Subclasses
 * implement retrieval by id or name, listing, saving, deleting and the name-uniqueness checks.
 * This class supplies object construction. Create builds a new strand material from an empty
 * AbwLibMatlPsStrandPayloadCache through privilege, hook, relationship and defaults steps in a
 * fixed order. CreateDomainFromPayloadCache wraps a loaded cache, and GetTemplate caches a single
 * non-persistent object in m_Template.
 */
using System;
using System.Collections.Generic;

using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Report;

using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.Report;

using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;


namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{

public abstract class DoLibPrestressingStrandMaterialManager : DoManagerBase
{
	// Class Accessors
	#region Class Accessors

	protected DoLibPrestressingStrandMaterial m_Template;

	#endregion

	#region Retrieve(int iMatlPsStrandId) Method

	public abstract DoLibPrestressingStrandMaterial Retrieve(Int32 iMatlPsStrandId);

	#endregion

	#region RetrieveByName(string sName) Method

	public abstract DoLibPrestressingStrandMaterial RetrieveByName(String sName);

	#endregion

	#region RetrieveAll() Method

	public abstract IReadOnlyList<DoLibPrestressingStrandMaterial> RetrieveAll();

	#endregion

	#region Save(DoLibPrestressingStrandMaterial doLibPrestressingStrandMaterial) Method

	public abstract Boolean Save(DoLibPrestressingStrandMaterial doLibPrestressingStrandMaterial);

	#endregion

	#region Delete(Int32 iMatlPsStrandId) Method

	public abstract Boolean Delete(Int32 iMatlPsStrandId);

	#endregion

	#region IsUniqueName(String sName) Methods


	public abstract Boolean IsUniqueName(String sName);
	/// <summary>
	/// Overload that takes the strand id as well as the name; the subclass defines what the id
	/// changes.
	/// </summary>
	public abstract Boolean IsUniqueName(String sName, Int32 iMatlPsStrandId);

	#endregion

	#region FindUniqueName(String sOriginalName, DoLibPrestressingStrandMaterial doLibPrestressingStrandMaterial) Methods

	public abstract String FindUniqueName(String sName, DoLibPrestressingStrandMaterial doLibPrestressingStrandMaterial);

	#endregion

	#region Create() Method

	public DoLibPrestressingStrandMaterial Create()
	{
		// Fails fast on missing create rights: a message built from GetPrivilegeName for the same
		// code 8 is logged, and null comes back before any cache exists.
		if (!SysSecurity.CanCreate(8))
		{
			SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " create privilege for DoLibPrestressingStrandMaterial");
			return null;
		}

		// If the base manager's PreCreate, PostCreatePayloadCache or PostCreate hook refuses, the
		// method returns null and adds no message here.
		if (!PreCreate()) { return null; }

		AbwLibMatlPsStrandPayloadCache payloadCache = new AbwLibMatlPsStrandPayloadCache();

		if (!PostCreatePayloadCache(payloadCache)) { return null; }

		DoLibPrestressingStrandMaterial doLibPrestressingStrandMaterial = new DoLibPrestressingStrandMaterial();

		IDoDataControlObject doObject = doLibPrestressingStrandMaterial;

		// The new object is bound to the fresh cache and its current record. A false result is
		// logged and ends creation before relationships are wired.
		if (!doObject.CreateNew(payloadCache, payloadCache.LibMatlPsStrandPayloadRecord.Current))
		{
			SysError.Add("Failed to create new DoLibPrestressingStrandMaterial class in DoLibPrestressingStrandMaterialManager!");
			return null;
		}

		// The reference service and payload map are created per object. PopulateDomainPayloadMap
		// must run before CreateInternalRelationships, since the latter is handed the filled map.
		DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
		doObject.SetExternalReferenceService(doExternalReferenceService);

		DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
		doObject.PopulateDomainPayloadMap(doDomainPayloadMap);
		doObject.CreateInternalRelationships(doDomainPayloadMap);

		// The step order is early hook, then SetDefaults with the default system unit id, then the
		// late hook. Moving SetDefaults would change whether each hook sees default values.
		if (!doObject.PostCreateNewEarly())
		{
			SysError.Add("Failed to post create new early DoLibPrestressingStrandMaterial class in DoLibPrestressingStrandMaterialManager");
			return null;
		}

		((DoObjectBase)doLibPrestressingStrandMaterial).SetDefaults(BRIDGEWare.DefaultSystemUnitId);

		if (!doObject.PostCreateNewLate())
		{
			SysError.Add("Failed to post create new late DoLibPrestressingStrandMaterial class in DoLibPrestressingStrandMaterialManager");
			return null;
		}

		// The final hook sees the completed object; if it rejects it, the object is dropped and
		// null returned.
		if (!PostCreate(doLibPrestressingStrandMaterial)) { return null; }

		return doLibPrestressingStrandMaterial;
	}

	#endregion

	#region GetTemplate() Method

	public DoLibPrestressingStrandMaterial GetTemplate()
	{
		// Lazy creation: the template is made once with CreateNonPersistent, which gets no cache,
		// no privilege check, no hooks and no defaults. Every caller afterwards shares that one
		// mutable instance.
		if (m_Template != null)
		{ return m_Template; }

		m_Template = new DoLibPrestressingStrandMaterial();

		((IDoDataControlObject)m_Template).CreateNonPersistent();

		return m_Template;
	}

	#endregion

	#region CreateDomainFromPayloadCache(PayloadCacheBase payloadCache) Method

	protected DoLibPrestressingStrandMaterial CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
	{
		// The cast throws InvalidCastException for a cache that is not an
		// AbwLibMatlPsStrandPayloadCache. A null cache throws NullReferenceException when its
		// record is read.
		AbwLibMatlPsStrandPayloadRecord libMatlPsStrandPayloadRecord =
			((AbwLibMatlPsStrandPayloadCache)payloadCache).LibMatlPsStrandPayloadRecord;

		DoLibPrestressingStrandMaterial doLibPrestressingStrandMaterial = new DoLibPrestressingStrandMaterial();

		IDoDataControlObject doObject = doLibPrestressingStrandMaterial;

		// Create, not CreateNew, is used for an existing cache. No privilege check, hook or
		// SetDefaults runs, and only a failed Create yields null.
		if (!doObject.Create(payloadCache, libMatlPsStrandPayloadRecord.Current))
		{
			SysError.Add("Failed to create DoLibPrestressingStrandMaterial in DoLibPrestressingStrandMaterialManager!");
			return null;
		}

		DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
		doObject.SetExternalReferenceService(doExternalReferenceService);

		DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
		doObject.PopulateDomainPayloadMap(doDomainPayloadMap);
		doObject.CreateInternalRelationships(doDomainPayloadMap);

		return doLibPrestressingStrandMaterial;
	}

	#endregion
}

}

/*
 * Defines the abstract base for managing prestressing steel material library objects. Subclasses
 * supply lookup, save, delete and name-uniqueness members, while this class builds the domain
 * objects. Create makes a brand-new object from a fresh payload cache after a privilege check and
 * a fixed chain of hooks. CreateDomainFromPayloadCache wraps a cache that is already loaded, and
 * GetTemplate lazily keeps one non-persistent instance in m_Template. Create signals every failure
 * by returning null rather than throwing.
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

public abstract class DoLibPrestressingSteelMaterialManager : DoManagerBase
{
	// Class Accessors
	#region Class Accessors

	protected DoLibPrestressingSteelMaterial m_Template;

	#endregion

	#region Retrieve(int iStlPsId) Method

	public abstract DoLibPrestressingSteelMaterial Retrieve(Int32 iStlPsId);

	#endregion

	#region RetrieveByName(string sName) Method

	public abstract DoLibPrestressingSteelMaterial RetrieveByName(String sName);

	#endregion

	#region RetrieveAll() Method

	public abstract IReadOnlyList<DoLibPrestressingSteelMaterial> RetrieveAll();

	#endregion

	#region Save(DoLibPrestressingSteelMaterial doLibPrestressingSteelMaterial) Method

	public abstract Boolean Save(DoLibPrestressingSteelMaterial doLibPrestressingSteelMaterial);

	#endregion

	#region Delete(Int32 iStlPsId) Method

	public abstract Boolean Delete(Int32 iStlPsId);

	#endregion

	#region IsUniqueName(String sName) Methods


	public abstract Boolean IsUniqueName(String sName);
	/// <summary>
	/// The second overload also takes a record id alongside the name; how the id affects the check
	/// is left to the subclass.
	/// </summary>
	public abstract Boolean IsUniqueName(String sName, Int32 iStlPsId);

	#endregion

	#region FindUniqueName(String sOriginalName, DoLibPrestressingSteelMaterial doLibPrestressingSteelMaterial) Methods

	public abstract String FindUniqueName(String sName, DoLibPrestressingSteelMaterial doLibPrestressingSteelMaterial);

	#endregion

	#region Create() Method

	public DoLibPrestressingSteelMaterial Create()
	{
		// The privilege check runs before anything is built, so a user without create rights gets
		// null and no cache is constructed. The code 8 is passed unchanged to both CanCreate and
		// GetPrivilegeName.
		if (!SysSecurity.CanCreate(8))
		{
			SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " create privilege for DoLibPrestressingSteelMaterial");
			return null;
		}

		// PreCreate, PostCreatePayloadCache and PostCreate are hooks on the base manager. When one
		// returns false, Create returns null without adding a SysError message of its own.
		if (!PreCreate()) { return null; }

		AbwLibMatlStlPsPayloadCache payloadCache = new AbwLibMatlStlPsPayloadCache();

		if (!PostCreatePayloadCache(payloadCache)) { return null; }

		DoLibPrestressingSteelMaterial doLibPrestressingSteelMaterial = new DoLibPrestressingSteelMaterial();

		IDoDataControlObject doObject = doLibPrestressingSteelMaterial;

		// CreateNew receives the cache built just above together with that cache's current record,
		// which ties the new object to fresh payload data.
		if (!doObject.CreateNew(payloadCache, payloadCache.LibMatlStlPsPayloadRecord.Current))
		{
			SysError.Add("Failed to create new DoLibPrestressingSteelMaterial class in DoLibPrestressingSteelMaterialManager!");
			return null;
		}

		// Each new object gets its own reference service and payload map. The map is populated
		// before it is passed to CreateInternalRelationships, so those two calls must keep this
		// order.
		DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
		doObject.SetExternalReferenceService(doExternalReferenceService);

		DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
		doObject.PopulateDomainPayloadMap(doDomainPayloadMap);
		doObject.CreateInternalRelationships(doDomainPayloadMap);

		// The early hook runs before SetDefaults and the late hook runs after it. Code in the
		// first therefore sees the object before defaults for the default system unit id are
		// applied, and code in the second sees it after.
		if (!doObject.PostCreateNewEarly())
		{
			SysError.Add("Failed to post create new early DoLibPrestressingSteelMaterial class in DoLibPrestressingSteelMaterialManager");
			return null;
		}

		((DoObjectBase)doLibPrestressingSteelMaterial).SetDefaults(BRIDGEWare.DefaultSystemUnitId);

		if (!doObject.PostCreateNewLate())
		{
			SysError.Add("Failed to post create new late DoLibPrestressingSteelMaterial class in DoLibPrestressingSteelMaterialManager");
			return null;
		}

		// PostCreate receives the fully set-up object last; a false result discards it and the
		// caller gets null.
		if (!PostCreate(doLibPrestressingSteelMaterial)) { return null; }

		return doLibPrestressingSteelMaterial;
	}

	#endregion

	#region GetTemplate() Method

	public DoLibPrestressingSteelMaterial GetTemplate()
	{
		// The first call builds the template through CreateNonPersistent, so it gets no payload
		// cache, no privilege check, no hooks and no SetDefaults. Because later callers share this
		// one instance, a change made to it by one caller is visible to the next.
		if (m_Template != null)
		{ return m_Template; }

		m_Template = new DoLibPrestressingSteelMaterial();

		((IDoDataControlObject)m_Template).CreateNonPersistent();

		return m_Template;
	}

	#endregion

	#region CreateDomainFromPayloadCache(PayloadCacheBase payloadCache) Method

	protected DoLibPrestressingSteelMaterial CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
	{
		// A cache of any other type throws InvalidCastException here. A null cache casts to null
		// and then throws NullReferenceException at the property access.
		AbwLibMatlStlPsPayloadRecord libMatlStlPsPayloadRecord =
			((AbwLibMatlStlPsPayloadCache)payloadCache).LibMatlStlPsPayloadRecord;

		DoLibPrestressingSteelMaterial doLibPrestressingSteelMaterial = new DoLibPrestressingSteelMaterial();

		IDoDataControlObject doObject = doLibPrestressingSteelMaterial;

		// This path uses Create rather than CreateNew and skips the privilege check, the hooks and
		// SetDefaults. A failure is logged and returns null before any reference service or map is
		// attached.
		if (!doObject.Create(payloadCache, libMatlStlPsPayloadRecord.Current))
		{
			SysError.Add("Failed to create DoLibPrestressingSteelMaterial in DoLibPrestressingSteelMaterialManager!");
			return null;
		}

		DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
		doObject.SetExternalReferenceService(doExternalReferenceService);

		DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
		doObject.PopulateDomainPayloadMap(doDomainPayloadMap);
		doObject.CreateInternalRelationships(doDomainPayloadMap);

		return doLibPrestressingSteelMaterial;
	}

	#endregion
}

}

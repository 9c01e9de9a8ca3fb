/*
 * Defines the abstract base for managing soil material library objects. Subclasses implement
 * retrieval, listing, save, delete and the unique-name members, and this class constructs the
 * objects. Create checks the create privilege, runs the base manager's hooks around building an
 * AbwLibMatlSoilPayloadCache, wires relationships and applies defaults.
 * CreateDomainFromPayloadCache wraps an already loaded cache without those checks, and GetTemplate
 * holds one shared non-persistent instance.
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

public abstract class DoLibSoilMaterialManager : DoManagerBase
{
	// Class Accessors
	#region Class Accessors

	protected DoLibSoilMaterial m_Template;

	#endregion

	#region Retrieve(int iSoilId) Method

	public abstract DoLibSoilMaterial Retrieve(Int32 iSoilId);

	#endregion

	#region RetrieveByName(string sName) Method

	public abstract DoLibSoilMaterial RetrieveByName(String sName);

	#endregion

	#region RetrieveAll() Method

	public abstract IReadOnlyList<DoLibSoilMaterial> RetrieveAll();

	#endregion

	#region Save(DoLibSoilMaterial doLibSoilMaterial) Method

	public abstract Boolean Save(DoLibSoilMaterial doLibSoilMaterial);

	#endregion

	#region Delete(Int32 iSoilId) Method

	public abstract Boolean Delete(Int32 iSoilId);

	#endregion

	#region IsUniqueName(String sName) Methods


	public abstract Boolean IsUniqueName(String sName);
	/// <summary>
	/// The second overload adds a soil id to the name check; its effect is defined by the subclass.
	/// </summary>
	public abstract Boolean IsUniqueName(String sName, Int32 iSoilId);

	#endregion

	#region FindUniqueName(String sOriginalName, DoLibSoilMaterial doLibSoilMaterial) Methods

	public abstract String FindUniqueName(String sName, DoLibSoilMaterial doLibSoilMaterial);

	#endregion

	#region Create() Method

	public DoLibSoilMaterial Create()
	{
		// Nothing is built when the user lacks the create privilege for code 8. The logged message
		// names it through GetPrivilegeName and the method returns null.
		if (!SysSecurity.CanCreate(8))
		{
			SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " create privilege for DoLibSoilMaterial");
			return null;
		}

		// A false result from PreCreate, PostCreatePayloadCache or PostCreate ends Create with
		// null; those paths add no SysError message here.
		if (!PreCreate()) { return null; }

		AbwLibMatlSoilPayloadCache payloadCache = new AbwLibMatlSoilPayloadCache();

		if (!PostCreatePayloadCache(payloadCache)) { return null; }

		DoLibSoilMaterial doLibSoilMaterial = new DoLibSoilMaterial();

		IDoDataControlObject doObject = doLibSoilMaterial;

		// The fresh cache's current record is handed to CreateNew, which makes this a new object
		// rather than one loaded from storage.
		if (!doObject.CreateNew(payloadCache, payloadCache.LibMatlSoilPayloadRecord.Current))
		{
			SysError.Add("Failed to create new DoLibSoilMaterial class in DoLibSoilMaterialManager!");
			return null;
		}

		DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
		doObject.SetExternalReferenceService(doExternalReferenceService);

		// The payload map is filled before CreateInternalRelationships receives it. Reversing
		// these calls would pass an empty map.
		DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
		doObject.PopulateDomainPayloadMap(doDomainPayloadMap);
		doObject.CreateInternalRelationships(doDomainPayloadMap);

		// The early hook sees the object before SetDefaults applies the default system unit id,
		// and the late hook sees it afterwards.
		if (!doObject.PostCreateNewEarly())
		{
			SysError.Add("Failed to post create new early DoLibSoilMaterial class in DoLibSoilMaterialManager");
			return null;
		}

		((DoObjectBase)doLibSoilMaterial).SetDefaults(BRIDGEWare.DefaultSystemUnitId);

		if (!doObject.PostCreateNewLate())
		{
			SysError.Add("Failed to post create new late DoLibSoilMaterial class in DoLibSoilMaterialManager");
			return null;
		}

		if (!PostCreate(doLibSoilMaterial)) { return null; }

		return doLibSoilMaterial;
	}

	#endregion

	#region GetTemplate() Method

	public DoLibSoilMaterial GetTemplate()
	{
		// The template is built once via CreateNonPersistent and then shared. Any caller that
		// changes it changes what every later caller receives.
		if (m_Template != null)
		{ return m_Template; }

		m_Template = new DoLibSoilMaterial();

		((IDoDataControlObject)m_Template).CreateNonPersistent();

		return m_Template;
	}

	#endregion

	#region CreateDomainFromPayloadCache(PayloadCacheBase payloadCache) Method

	protected DoLibSoilMaterial CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
	{
		// Only an AbwLibMatlSoilPayloadCache is accepted; another type throws
		// InvalidCastException, and null throws NullReferenceException on the record access.
		AbwLibMatlSoilPayloadRecord libMatlSoilPayloadRecord =
			((AbwLibMatlSoilPayloadCache)payloadCache).LibMatlSoilPayloadRecord;

		DoLibSoilMaterial doLibSoilMaterial = new DoLibSoilMaterial();

		IDoDataControlObject doObject = doLibSoilMaterial;

		// The loaded record goes to Create, and no privilege check, hook or SetDefaults call
		// follows. A false result logs an error and returns null.
		if (!doObject.Create(payloadCache, libMatlSoilPayloadRecord.Current))
		{
			SysError.Add("Failed to create DoLibSoilMaterial in DoLibSoilMaterialManager!");
			return null;
		}

		DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
		doObject.SetExternalReferenceService(doExternalReferenceService);

		DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
		doObject.PopulateDomainPayloadMap(doDomainPayloadMap);
		doObject.CreateInternalRelationships(doDomainPayloadMap);

		return doLibSoilMaterial;
	}

	#endregion
}

}

/*
 * Declares the abstract manager for users, backed by person payloads. Subclasses implement
 * retrieval, saving and deletion keyed by person id. This class builds users either brand new or
 * from a loaded AbwPersonPayloadCache. A new user goes through a fixed pipeline: base-class hooks,
 * data-control creation, relationship wiring, two post-create stages and defaulting, and any
 * failed step yields null. Both build paths wire an external reference service and the
 * domain-payload map in the same way.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Xml.Schema;

using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.General;
// Payload cases for owner = ChildObject.
using BELNETEC.BrDR.Payload.Cache;

using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.BridgeBuilder;
using BELNETEC.BrDR.Domain.BridgeResults;
using BELNETEC.BrDR.Domain.FilterExpressions;
using BELNETEC.BrDR.Domain.Messages;
using BELNETEC.BrDR.Domain.ImportExport;
using BELNETEC.BrDR.Domain.BridgeRating;


using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.EqFp4;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Xml;
using BELNETEC.BrDR.Sys.VersionConvert;


namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// Class DoUserManager
    /// </summary>
    public abstract class DoUserManager : DoManagerBase
    {
		/// <summary>
		/// Retrieve
		/// </summary>
		public abstract DoUser Retrieve(int iPersonId);

        /// <summary>
        /// RetrieveAll
        /// </summary>
        public abstract IReadOnlyList<DoUser> RetrieveAll();
		/// <summary>
		/// Save
		/// </summary>
		/// <returns>bool</returns>
		public abstract bool Save(DoUser doUser);
		
		/// <summary>
		/// Delete an object.
		/// </summary>
		/// <returns>bool</returns>
		public abstract bool Delete(int iPersonId);
		/// <summary>
		/// Create a new DoUser object.
		/// </summary>
		/// <returns>DoUser</returns>
		public DoUser Create()
			{
			// PreCreate returns true in DoManagerBase. A subclass override that returns false
			// cancels creation silently, with nothing logged.
			if (!PreCreate())
				return null;

			AbwPersonPayloadCache cache = new AbwPersonPayloadCache();

			// Subclasses can adjust or reject the empty cache here, before any domain object
			// exists; false again returns null without logging.
			if (!PostCreatePayloadCache(cache))
				return null;

			DoUser doUser = new DoUser();
			IDoDataControlObject dataControl = doUser;

			// CreateNew initialises the user against the new cache's current person record. This
			// differs from the Create call used on the loading path.
			if (!dataControl.CreateNew(cache, cache.PersonPayloadRecord.Current))
				{
				SysError.Add("Failed to create new DoUser class in DoUserManager!",
					"Create",
					@"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoUserManager.gen.cs",
					70);
				return null;
				}
			DoExternalReferenceService extRefService = new DoExternalReferenceService();
			dataControl.SetExternalReferenceService(extRefService);
			// The map is populated before relationships are created from it, and both steps finish
			// before the post-create stages run.
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			dataControl.PopulateDomainPayloadMap(domainPayloadMap);
			dataControl.CreateInternalRelationships(domainPayloadMap);

			// *** Call PostCreateNewEarly in case there are hierarchical dependencies being built.
			if (!dataControl.PostCreateNewEarly())
				{
				SysError.Add("Failed to post create new early DoUser class in DoUserManager",
					"Create",
					@"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoUserManager.gen.cs",
					88);
				return null;
				}
			// Defaults use the system-wide default unit id. They are applied between the early and
			// late post-create stages, so PostCreateNewLate sees the defaulted values.
			doUser.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
			// *** Call PostCreateNewLate in case there are hierarchical dependencies being built. ***
			if (!dataControl.PostCreateNewLate())
				{
				SysError.Add("Failed to post create new late DoUser class in DoUserManager",
					"Create",
					@"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoUserManager.gen.cs",
					98);
				return null;
				}

			// The subclass's PostCreate hook receives the finished user last and can still reject
			// it, in which case null is returned.
			if (!PostCreate(doUser))
				return null;

			return doUser;
			}
		/// <summary>
		/// Create and populate the domain object.
		/// </summary>
		/// <returns>DoUser</returns>
		protected DoUser CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
			{
			// On the loading path the cache must be an AbwPersonPayloadCache, otherwise the cast
			// throws. No hooks, post-create stages or defaults run here.
			AbwPersonPayloadCache cache = (AbwPersonPayloadCache)payloadCache;
			AbwPersonPayloadRecord payloadRecord = cache.PersonPayloadRecord;

			DoUser doUser = new DoUser();
			IDoDataControlObject dataControl = doUser;

			if (!dataControl.Create(payloadCache,payloadRecord.Current))
				{
				SysError.Add("Failed to create DoUser in DoUserManager!",
					"CreateDomainFromPayloadCache",
					@"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BaseManagers\Generated\DoUserManager.gen.cs",
					149);
				return null;
				}
				
			DoExternalReferenceService extRefService = new DoExternalReferenceService();
			dataControl.SetExternalReferenceService(extRefService);
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			dataControl.PopulateDomainPayloadMap(domainPayloadMap);
			dataControl.CreateInternalRelationships(domainPayloadMap);

			return doUser;
			}
    }
}

using System.Collections.Generic;

using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload;
using BELNETEC.brdr.DB.Base;
using BELNETEC.BrDR.Sys.Preference;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Repository.Base;
using BELNETEC.BrDR.Payload.BaseData;
using BELNETEC.BrDR.Sys.Event;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Utl;
using BELNETEC.BrDR.Sys.Unit;
using BELNETEC.BrDR.Sys.ConnectionDB;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Domain.Manager.Service;


namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	/// <summary>
	/// Manager class to contain collection of Domain User Group View.
	/// </summary>
	public abstract class DoUserGroupViewManager : DoManagerBase
	{
		#region Retrieve

		/// <summary>
		/// Retrieves all members of group
		/// </summary>
		/// <param name="iGroupId">surrogate id specifying group</param>
		/// <returns>List of all members within group</returns>
		public abstract IReadOnlyList<DoUserGroupView> RetrieveAll(int iGroupId);

		/// <summary>
		/// The parameterless overload is not limited to one group, unlike RetrieveAll(int).
		/// </summary>
		public abstract IReadOnlyList<DoUserGroupView> RetrieveAll();

		#endregion

		#region Create from Payload Cache

		/// <summary>
		/// Create DoUserGroupView from payload cache.
		/// </summary>
		protected DoUserGroupView CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
		{
			// The cast requires a users-group view cache; any other type throws
			// InvalidCastException.
			AbwVUsersGroupPayloadCache aPayloadCache = (AbwVUsersGroupPayloadCache)payloadCache; 
			AbwVUsersGroupPayloadRecord aPayloadRecord = aPayloadCache.VUsersGroupPayloadRecord; 

			//create domain from database values
			var doUserGroupView = new DoUserGroupView();
			IDoDataControlObject aDataControlObject = doUserGroupView;

			// There is no create path or privilege check in this manager; objects come only from
			// stored records.
			if (!aDataControlObject.Create(payloadCache, aPayloadRecord.Current))
			{
				// Null is returned and the error is logged; no relationships are built.
				SysError.Add("Failed to create DoUserGroupView in DoUserGroupViewManager!");
				return null;
			}

            //set common external reference service
            IDoExternalReferenceService externalReferenceService = new DoExternalReferenceService();
            // The service is attached before the payload map is populated, matching the order used
            // in the other managers.
            aDataControlObject.SetExternalReferenceService(externalReferenceService);

            //populate domain payload map
			DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			aDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);

			//create internal relationships
			aDataControlObject.CreateInternalRelationships(domainPayloadMap);

            //return successful
			return doUserGroupView;

		}

		#endregion

	}

}

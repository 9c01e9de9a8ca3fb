namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Collections.Generic;
	using BELNETEC.BrDR.Sys;
	using BELNETEC.BrDR.Sys.Error;
	using BELNETEC.BrDR.Sys.Push;
	using BELNETEC.BrDR.Sys.Security;
	using BELNETEC.BrDR.Payload;
	using BELNETEC.BrDR.Payload.Cache;
	using BELNETEC.BrDR.Payload.General;
	using BELNETEC.BrDR.Payload.Library;
	using BELNETEC.BrDR.Payload.Package;
	using BELNETEC.BrDR.Repository;
	using BELNETEC.BrDR.Repository.Cache;
	using BELNETEC.BrDR.Repository.General;
	using BELNETEC.BrDR.Repository.Library;
	using BELNETEC.BrDR.Repository.Package;
	using BELNETEC.BrDR.Sys.Database;
	using BELNETEC.BrDR.Domain.Manager.BaseManagers;
	using BELNETEC.BrDR.Domain.General;
	using BELNETEC.BrDR.Domain.Library;
	using BELNETEC.BrDR.Domain.Package;

	/// <summary>
	/// DoLibTimberMaterialManagerDatabase
	/// </summary>
	[SuppressMessage("ReSharper", "InvertIf")]
	[SuppressMessage("ReSharper", "RedundantNameQualifier")]
	[SuppressMessage("ReSharper", "RedundantStringFormatCall")]
	[SuppressMessage("ReSharper", "RedundantStringFormatCall")]
	[SuppressMessage("ReSharper", "RedundantUnsafeContext")]
	[SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
	[SuppressMessage("ReSharper", "UseStringInterpolation")]
	[SuppressMessage("ReSharper", "UseStringInterpolation")]
	[SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
	[SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
	[SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
	[SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
	[SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
	[SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
	[SuppressMessage("ReSharper", "ConditionIsAlwaysTrueOrFalse")]
	[SuppressMessage("ReSharper", "ConditionIsAlwaysTrueOrFalse")]
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	[SuppressMessage("ReSharper", "ConvertCastToAsWithNotNullCheck")]
	[SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
	[SuppressMessage("ReSharper", "FunctionNeverReturns")]
	[SuppressMessage("ReSharper", "HeuristicUnreachableCode")]
	[SuppressMessage("ReSharper", "PossibleNullReferenceException")]
	[SuppressMessage("ReSharper", "ConvertIfStatementToNullCoalescingAssignment")]
	[SuppressMessage("ReSharper", "MergeIntoNegatedPattern")]
	[SuppressMessage("ReSharper", "ConstantConditionalAccessQualifier")]
	[SuppressMessage("ReSharper", "ConstantNullCoalescingCondition")]
	[SuppressMessage("ReSharper", "RedundantTypeArgumentsOfMethod")]
	[SuppressMessage("ReSharper", "NotAccessedField.Local")]
	internal class DoLibTimberMaterialManagerDatabase :DoLibTimberMaterialManager
	{
		/// <summary>
		/// DoLibTimberMaterialManagerDatabase constructor
		/// </summary>
		public DoLibTimberMaterialManagerDatabase()
		{
		}

		/// <summary>
		/// Retrieve a Domain object using the standard ID
		/// </summary>
		/// <param name="iTimberMatlId"></param>
		/// <returns>DoLibTimberMaterial object</returns>
		public override DoLibTimberMaterial Retrieve(int iTimberMatlId)
		{
			// Handles custom pre-Retrieve operations.
			// If PreRetrieve returns anything other than null, we return that
			var retrieveDomain = (DoLibTimberMaterial) PreRetrieve(iTimberMatlId);
			// A non-null result from PreRetrieve replaces the cache lookup entirely and skips
			// PostRetrieve.
			if (retrieveDomain != null)
			{
				return retrieveDomain;
			}

			// Reads through the repository cache rather than a context, which is why this manager
			// opens no connection of its own.
			var payloadCache = GetRepositoryCache().Read(iTimberMatlId);
			if (payloadCache == null)
			{
				return null;
			}

			var doLibTimberMaterial = CreateDomainFromPayloadCache(payloadCache);
			// A payload that cannot become a domain object is reported as not found, the same as a
			// missing ID.
			if (doLibTimberMaterial == null)
			{
				return null;
			}

			// Handles custom post-Retrieve operations
			PostRetrieve(doLibTimberMaterial);

			return doLibTimberMaterial;
		}

		/// <summary>
		/// Retrieve a Domain object using the standard Name
		/// </summary>
		/// <param name="sName"></param>
		/// <returns>DoLibTimberMaterial object</returns>
		public override DoLibTimberMaterial RetrieveByName(string sName)
		{
			// Handles custom pre-Retrieve operations.
			// If PreRetrieve returns anything other than null, we return that
			var retrieveDomain = (DoLibTimberMaterial) PreRetrieve(sName);
			// A non-null result from PreRetrieve is returned as is, without the name lookup or
			// PostRetrieve.
			if (retrieveDomain != null)
			{
				return retrieveDomain;
			}

			var repositoryCache = GetRepositoryCache();

			// Illegal characters are removed before the name is placed in the filter, so the
			// lookup uses the cleaned name, not the caller's.
			sName = RemoveIllegalChars(sName);

			// Single quotes are doubled so a name such as O'Brien becomes 'O''Brien' inside the
			// literal. LIKE also treats % and _ as wildcards, so a name holding them can match
			// other rows. A null name leaves the quotes empty.
			string whereClause = $@"name LIKE '{sName?.Replace("'", "''")}' ";

			var payloadCaches = repositoryCache.ReadAllWhere(whereClause);
			var records       = payloadCaches.Count;

			// No match returns null rather than an empty object.
			if (records == 0)
			{
				return null;
			}

			// When several rows match, only the first in repository order is used.
			var payloadCache = payloadCaches[0];

			var doLibTimberMaterial = CreateDomainFromPayloadCache(payloadCache);
			if (doLibTimberMaterial == null)
			{
				return null;
			}

			// Handles custom post-Retrieve operations
			PostRetrieve(doLibTimberMaterial);

			return doLibTimberMaterial;
		}

		/// <summary>
		/// Retrieve all DoLibTimberMaterial objects
		/// </summary>
		/// <returns>IReadOnlyList&lt;DoLibTimberMaterial&gt;</returns>
		public override IReadOnlyList<DoLibTimberMaterial> RetrieveAll()
		{
			// Reads every cached material record; the result follows the cache's order.
			var payloadCaches        = GetRepositoryCache().ReadAll();
			var doLibTimberMaterials = new List<DoLibTimberMaterial>();

			foreach (var payloadCache in payloadCaches)
			{
				var doLibTimberMaterial = CreateDomainFromPayloadCache(payloadCache);
				// One failed conversion makes the whole call return null, not a partial list, so
				// callers must check for null as well as for an empty list.
				if (doLibTimberMaterial == null)
				{
					return null;
				}

				// Handles custom post-Retrieve operations
				PostRetrieve(doLibTimberMaterial);

				doLibTimberMaterials.Add(doLibTimberMaterial);
			}

			return doLibTimberMaterials.AsReadOnly();
		}

		/// <summary>
		/// Save a Domain object
		/// </summary>
		/// <param name="doLibTimberMaterial"></param>
		/// <returns>A value indicating if the save was successful or not.</returns>
		public override bool Save(DoLibTimberMaterial doLibTimberMaterial)
		{
			// Defaults to not saved, so an early return reports failure.
			bool     isSaved     = false;
			DoLibTimberMaterial domain      = doLibTimberMaterial;
			var            repoCache   = GetRepositoryCache();
			// The domain object must expose its cached payload through IDoDataControlObject, and
			// that payload must be the material cache type, or the cast throws.
			var            payloadBase = ((IDoDataControlObject) domain).GetPayloadCache();
			var            payload     = (AbwLibMatlTimberPayloadCache) payloadBase;
			var            isNew       = false;

			// Restored records count as new, so they are inserted again and need create privilege
			// rather than write privilege.
			if (payload.LibMatlTimberPayloadRecord.Status == PayloadStatus.New || payload.LibMatlTimberPayloadRecord.Status == PayloadStatus.Restored)
			{
				isNew = true;
			}

			// Handles custom pre-Save operations
			if (!PreSave(doLibTimberMaterial, isNew))
			{
				return false;
			}

			if (isNew)
			{
				// Privilege 8 governs create, write and delete for this library data; a refusal is
				// recorded in SysError and reported as false.
				if (!SysSecurity.CanCreate(8))
				{
					SysError.Add($"User does not have {SysSecurity.GetPrivilegeName(8)} create privilege for DoLibTimberMaterial");
					return false;
				}

				isSaved = repoCache.Create(payload);
			}
			else
			{
				if (!SysSecurity.CanWrite(8))
				{
					SysError.Add($"User does not have {SysSecurity.GetPrivilegeName(8)} write privilege for DoLibTimberMaterial");
					return false;
				}

				isSaved = repoCache.Update(payload);
			}

			// If true, handles custom post-Save operations
			if (isSaved)
			{
				PostSave(doLibTimberMaterial, isNew);
			}

			return isSaved;
		}

		/// <summary>
		/// Delete a Domain object using the standard ID
		/// </summary>
		/// <param name="iTimberMatlId"></param>
		/// <returns>A value indicating if the delete was successful or not.</returns>
		public override bool Delete(int iTimberMatlId)
		{
			// Privilege is checked before PreDelete, so a user without delete rights never
			// triggers the pre-delete hook.
			if (!SysSecurity.CanDelete(8))
			{
				SysError.Add($"User does not have {SysSecurity.GetPrivilegeName(8)} delete privilege for DoLibTimberMaterial");
				return false;
			}

			// Handles custom pre-Delete operations.
			// If false, we don't continue
			if (!PreDelete(iTimberMatlId))
			{
				return false;
			}

			var isDeleted = GetRepositoryCache().Delete(iTimberMatlId);

			// If true, handles custom post-Delete operations
			if (isDeleted)
			{
				PostDelete(iTimberMatlId);
			}

			return isDeleted;
		}

		/// <summary>
		/// Verify uniqueness of the Name field
		/// </summary>
		/// <param name="sName"></param>
		/// <returns>A value indicating if it IsUnique or not.</returns>
		[SuppressMessage("ReSharper", "InconsistentNaming")]
		public override bool IsUniqueName(string sName)
		{
			// ID 0 is passed so no existing record is excluded; any record with this name makes it
			// not unique.
			return (GetRepositoryCache().IsUniqueName(sName, 0));
		}

		/// <summary>
		/// Verify uniqueness of the Name and TimberMatlId fields
		/// </summary>
		/// <param name="sName"></param>
		/// <param name="iTimberMatlId"></param>
		/// <returns>A value indicating if it IsUnique or not.</returns>
		[SuppressMessage("ReSharper", "InconsistentNaming")]
		public override bool IsUniqueName(string sName, int iTimberMatlId)
		{
			// The record with this ID is left out, so a record keeps its own name when it is saved
			// again.
			return (GetRepositoryCache().IsUniqueName(sName, iTimberMatlId));
		}

		/// <summary>
		/// Find a unique value for the Name
		/// </summary>
		/// <param name="sName"></param>
		/// <param name="doLibTimberMaterial"></param>
		/// <returns>String value of a unique Name</returns>
		public override string FindUniqueName(string sName, DoLibTimberMaterial doLibTimberMaterial)
		{
			// The object's own ID is passed so its current name does not count as a clash. The
			// object must implement the material data-control interface, or the cast throws.
			return GetRepositoryCache().FindUniqueName(sName, ((IDoLibTimberMaterialDataControl) doLibTimberMaterial).TimberMatlId);
		}

		#region Privates

		private AbwLibMatlTimberRepositoryCache m_RepoCache;
		private object                          m_RepoCacheLock = new object();

		// The cache repository is created on first use under a lock and reused for the life of the
		// manager.
		private AbwLibMatlTimberRepositoryCache GetRepositoryCache()
		{
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache == null)
				{
					m_RepoCache = new AbwLibMatlTimberRepositoryCache(OnRepositoryErrorAction);
				}

				return m_RepoCache;
			}
		}

		#endregion
	}
}

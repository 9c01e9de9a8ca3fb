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
	/// DoLibTimberSizeClassificationManagerDatabase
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
	internal class DoLibTimberSizeClassificationManagerDatabase :DoLibTimberSizeClassificationManager
	{
		/// <summary>
		/// DoLibTimberSizeClassificationManagerDatabase constructor
		/// </summary>
		public DoLibTimberSizeClassificationManagerDatabase()
		{
		}

		/// <summary>
		/// Retrieve a Domain object using the standard ID
		/// </summary>
		/// <param name="iTimberSizeClassificationId"></param>
		/// <returns>DoLibTimberSizeClassification object</returns>
		public override DoLibTimberSizeClassification Retrieve(int iTimberSizeClassificationId)
		{
			// Handles custom pre-Retrieve operations.
			// If PreRetrieve returns anything other than null, we return that
			var retrieveDomain = (DoLibTimberSizeClassification) PreRetrieve(iTimberSizeClassificationId);
			// A non-null value from PreRetrieve short-circuits the cache read and skips
			// PostRetrieve.
			if (retrieveDomain != null)
			{
				return retrieveDomain;
			}

			// A missing ID returns null here without calling the conversion.
			var payloadCache = GetRepositoryCache().Read(iTimberSizeClassificationId);
			if (payloadCache == null)
			{
				return null;
			}

			var doLibTimberSizeClassification = CreateDomainFromPayloadCache(payloadCache);
			// A conversion failure is reported as not found.
			if (doLibTimberSizeClassification == null)
			{
				return null;
			}

			// Handles custom post-Retrieve operations
			PostRetrieve(doLibTimberSizeClassification);

			return doLibTimberSizeClassification;
		}

		/// <summary>
		/// Retrieve a Domain object using the standard Name
		/// </summary>
		/// <param name="sName"></param>
		/// <returns>DoLibTimberSizeClassification object</returns>
		public override DoLibTimberSizeClassification RetrieveByName(string sName)
		{
			// Handles custom pre-Retrieve operations.
			// If PreRetrieve returns anything other than null, we return that
			var retrieveDomain = (DoLibTimberSizeClassification) PreRetrieve(sName);
			// PreRetrieve can answer a name lookup by itself; its result is returned unchanged.
			if (retrieveDomain != null)
			{
				return retrieveDomain;
			}

			var repositoryCache = GetRepositoryCache();

			// The name is cleaned before it is used in the filter, so the match uses the cleaned
			// text.
			sName = RemoveIllegalChars(sName);

			// Quotes are doubled so the name stays inside the literal, for example A'B becomes
			// 'A''B'. % and _ still act as LIKE wildcards. A null name gives empty quotes.
			string whereClause = $@"name LIKE '{sName?.Replace("'", "''")}' ";

			var payloadCaches = repositoryCache.ReadAllWhere(whereClause);
			var records       = payloadCaches.Count;

			// No match yields null.
			if (records == 0)
			{
				return null;
			}

			// Only the first of several matching rows is returned.
			var payloadCache = payloadCaches[0];

			var doLibTimberSizeClassification = CreateDomainFromPayloadCache(payloadCache);
			if (doLibTimberSizeClassification == null)
			{
				return null;
			}

			// Handles custom post-Retrieve operations
			PostRetrieve(doLibTimberSizeClassification);

			return doLibTimberSizeClassification;
		}

		/// <summary>
		/// Retrieve all DoLibTimberSizeClassification objects
		/// </summary>
		/// <returns>IReadOnlyList&lt;DoLibTimberSizeClassification&gt;</returns>
		public override IReadOnlyList<DoLibTimberSizeClassification> RetrieveAll()
		{
			var payloadCaches        = GetRepositoryCache().ReadAll();
			var doLibTimberSizeClassifications = new List<DoLibTimberSizeClassification>();

			foreach (var payloadCache in payloadCaches)
			{
				var doLibTimberSizeClassification = CreateDomainFromPayloadCache(payloadCache);
				// One failed conversion makes the whole method return null instead of a partial
				// list.
				if (doLibTimberSizeClassification == null)
				{
					return null;
				}

				// Handles custom post-Retrieve operations
				PostRetrieve(doLibTimberSizeClassification);

				doLibTimberSizeClassifications.Add(doLibTimberSizeClassification);
			}

			return doLibTimberSizeClassifications.AsReadOnly();
		}

		/// <summary>
		/// Save a Domain object
		/// </summary>
		/// <param name="doLibTimberSizeClassification"></param>
		/// <returns>A value indicating if the save was successful or not.</returns>
		public override bool Save(DoLibTimberSizeClassification doLibTimberSizeClassification)
		{
			// Stays false on every early exit, so callers see a failure.
			bool     isSaved     = false;
			DoLibTimberSizeClassification domain      = doLibTimberSizeClassification;
			var            repoCache   = GetRepositoryCache();
			// The payload must be the size-class cache type; any other type makes the cast throw.
			var            payloadBase = ((IDoDataControlObject) domain).GetPayloadCache();
			var            payload     = (AbwLibTimberSizeClassPayloadCache) payloadBase;
			var            isNew       = false;

			// Restored records are treated as new, so they are created again and need create
			// privilege.
			if (payload.LibTimberSizeClassPayloadRecord.Status == PayloadStatus.New || payload.LibTimberSizeClassPayloadRecord.Status == PayloadStatus.Restored)
			{
				isNew = true;
			}

			// Handles custom pre-Save operations
			if (!PreSave(doLibTimberSizeClassification, isNew))
			{
				return false;
			}

			if (isNew)
			{
				// Privilege 8 controls create, write and delete here; a refusal adds a message to
				// SysError and returns false.
				if (!SysSecurity.CanCreate(8))
				{
					SysError.Add($"User does not have {SysSecurity.GetPrivilegeName(8)} create privilege for DoLibTimberSizeClassification");
					return false;
				}

				isSaved = repoCache.Create(payload);
			}
			else
			{
				// Existing records need write privilege rather than create privilege.
				if (!SysSecurity.CanWrite(8))
				{
					SysError.Add($"User does not have {SysSecurity.GetPrivilegeName(8)} write privilege for DoLibTimberSizeClassification");
					return false;
				}

				isSaved = repoCache.Update(payload);
			}

			// If true, handles custom post-Save operations
			if (isSaved)
			{
				PostSave(doLibTimberSizeClassification, isNew);
			}

			return isSaved;
		}

		/// <summary>
		/// Delete a Domain object using the standard ID
		/// </summary>
		/// <param name="iTimberSizeClassificationId"></param>
		/// <returns>A value indicating if the delete was successful or not.</returns>
		public override bool Delete(int iTimberSizeClassificationId)
		{
			// The privilege check comes first, so PreDelete never runs for a user without delete
			// rights.
			if (!SysSecurity.CanDelete(8))
			{
				SysError.Add($"User does not have {SysSecurity.GetPrivilegeName(8)} delete privilege for DoLibTimberSizeClassification");
				return false;
			}

			// Handles custom pre-Delete operations.
			// If false, we don't continue
			if (!PreDelete(iTimberSizeClassificationId))
			{
				return false;
			}

			var isDeleted = GetRepositoryCache().Delete(iTimberSizeClassificationId);

			// If true, handles custom post-Delete operations
			if (isDeleted)
			{
				PostDelete(iTimberSizeClassificationId);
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
			// ID 0 excludes no record, so any existing use of the name counts as a clash.
			return (GetRepositoryCache().IsUniqueName(sName, 0));
		}

		/// <summary>
		/// Verify uniqueness of the Name and TimberSizeClassificationId fields
		/// </summary>
		/// <param name="sName"></param>
		/// <param name="iTimberSizeClassificationId"></param>
		/// <returns>A value indicating if it IsUnique or not.</returns>
		[SuppressMessage("ReSharper", "InconsistentNaming")]
		public override bool IsUniqueName(string sName, int iTimberSizeClassificationId)
		{
			// The given ID is left out, so renaming a record to its own name is still unique.
			return (GetRepositoryCache().IsUniqueName(sName, iTimberSizeClassificationId));
		}

		/// <summary>
		/// Find a unique value for the Name
		/// </summary>
		/// <param name="sName"></param>
		/// <param name="doLibTimberSizeClassification"></param>
		/// <returns>String value of a unique Name</returns>
		public override string FindUniqueName(string sName, DoLibTimberSizeClassification doLibTimberSizeClassification)
		{
			// The object's own ID is passed so its current name is not treated as taken. The
			// object must implement the size-class data-control interface, or the cast throws.
			return GetRepositoryCache().FindUniqueName(sName, ((IDoLibTimberSizeClassificationDataControl) doLibTimberSizeClassification).TimberSizeClassificationId);
		}

		#region Privates

		private AbwLibTimberSizeClassRepositoryCache m_RepoCache;
		private object                               m_RepoCacheLock = new object();

		// The cache repository is created once under a lock and then shared by all calls.
		private AbwLibTimberSizeClassRepositoryCache GetRepositoryCache()
		{
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache == null)
				{
					m_RepoCache = new AbwLibTimberSizeClassRepositoryCache(OnRepositoryErrorAction);
				}

				return m_RepoCache;
			}
		}

		#endregion
	}
}

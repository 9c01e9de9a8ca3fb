using System;
using System.Xml.Serialization;
using System.Linq;
using System.Xml.Schema;

using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.BridgeBuilder;
using BELNETEC.BrDR.Domain.BridgeResults;
using BELNETEC.BrDR.Domain.FilterExpressions;
using BELNETEC.BrDR.Domain.Messages;
using BELNETEC.BrDR.Domain.ImportExport;
using BELNETEC.BrDR.Domain.BridgeRating;

namespace BELNETEC.BrDR.Domain.Manager
{
	/// <summary>
	/// How tag will send an exchange file to Web archieve.
	/// </summary>
    public enum BridgeArchiveType
    {
		/// <summary>
		/// Uninitialized
		/// </summary>
		None = -1,
		/// <summary>
		/// Send as regular exchange export.
		/// </summary>
		Regular = 0,
		/// <summary>
		/// Send as special State DOT web archive exchange (does not delete bridge after it is sent).
		/// </summary>
		Exchange = 1,
    }

	/// <summary>
	/// Delete/Retrieve (both delete and non-delete) options for bridges.
	/// </summary>
    public enum BridgePropertiesManagerDeleteRetrieveType
    {
		/// <summary>
		/// Deleted and non-deleted
		/// </summary>
		All,
		/// <summary>
		/// non-deleted
		/// </summary>
		NotDeleted,
		/// <summary>
		/// deleted
		/// </summary>
		Deleted,
    }

	/// <summary>
	/// Enum containing the licenses set at startup for product logic.
	/// </summary>
    public enum BrLicenseType
    {
		/// <summary>
		/// Uninitialized
		/// </summary>
		Unlicensed,
		/// <summary>
		/// Standard.
		/// </summary>
		FullNonExpiring,
		/// <summary>
		/// Time limited.
		/// </summary>
		TimeLimited = 10,
    }

	/// <summary>
	/// auApplicationDataLoadDataSessionSource
	/// </summary>
    public enum ApplicationDataSource
    {
		/// <summary>
		/// auDatabase
		/// </summary>
		Database,
		/// <summary>
		/// auNetworkSession
		/// </summary>
		WebService,
		/// <summary>
		/// auDatabaseOffline
		/// </summary>
		Offline,
    }

	/// <summary>
	/// enuLicenseNetworkSessionStatus
	/// </summary>
    public enum LicenseNetworkSessionStatus
    {
		/// <summary>
		/// Statu WebService Failed.
		/// </summary>
		WebServiceFailed,
		/// <summary>
		/// Status Session is in use.
		/// </summary>
		SessionOpen,
		/// <summary>
		/// Status Session is still checked out.
		/// </summary>
		SessionCheckedOut,
		/// <summary>
		/// Status Session is checked in.
		/// </summary>
		SessionCheckedIn,
		/// <summary>
		/// Status Session is closed and returned to license pool.
		/// </summary>
		SessionClosed,
		/// <summary>
		/// Status Session is invalid.
		/// </summary>
		SessionInvalid,
		/// <summary>
		/// Status poll for session failed.
		/// </summary>
		PollSessionFailed,
    }

	/// <summary>
	/// Network license session status.
	/// </summary>
    public enum LicenseReloadStatus
    {
		/// <summary>
		/// Session was reloaded from cache.
		/// </summary>
		Reloaded,
		/// <summary>
		/// Session was loaded as an evaluation.
		/// </summary>
		EvaluationLoaded,
		/// <summary>
		/// Session failed to reload and failed to load as an evaluation.
		/// </summary>
		NotLoaded,
    }
}

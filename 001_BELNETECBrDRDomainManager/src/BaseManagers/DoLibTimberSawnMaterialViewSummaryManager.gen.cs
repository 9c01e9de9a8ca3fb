using System.Collections.Generic;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers {

	/// <summary>
	/// Abstract base for sawn material view summaries, which are only listed, never looked up by
	/// id.
	/// </summary>
	public abstract class DoLibTimberSawnMaterialViewSummaryManager : DoManagerBase {
		/// <summary>
		///    Get all DoLibTimberSawnMaterialViewSummary items.
		/// </summary>
		/// <returns>IReadOnlyList of DoLibTimberSawnMaterialViewSummary.</returns>
		public abstract IReadOnlyList<DoLibTimberSawnMaterialViewSummary> RetrieveAll();

		/// <summary>
		///    Get all database view payloads.
		/// </summary>
		/// <returns>IReadOnlyList of AbwVLibMatlTimberSawnPayload.</returns>
		public abstract IReadOnlyList<AbwVLibMatlTimberSawnPayload> RetrieveAllPayloads();

		/// <summary>
		///    Create a new timber sawn material domain summary from a view payload record.
		/// </summary>
		/// <returns>DoLibTimberSawnMaterialViewSummary.</returns>
		/// <param name="payloadBase">The payload to use to create the object.</param>
		protected DoLibTimberSawnMaterialViewSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase) {
			var rDo = new DoLibTimberSawnMaterialViewSummary();

			// The cast throws if the payload is not an AbwVLibMatlTimberSawnPayload.
			var rVLibMatlTimberSawnPayload = (AbwVLibMatlTimberSawnPayload) payloadBase;
			if ( !(( IDoDataControlSummaryObject ) rDo).Create( rVLibMatlTimberSawnPayload ) ) {
				SysError.Add("Failed to create  DoLibTimberSawnMaterialViewSummary class in DoLibTimberSawnMaterialViewSummaryManager!");
				return null;
			}
			return rDo;
		}
	}
}

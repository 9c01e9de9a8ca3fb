using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers {

	/// <summary>
	/// Abstract base for read-only timber material summaries built from payloads; no subtype is
	/// chosen here.
	/// </summary>
	public abstract class DoLibTimberMaterialSummaryManager : DoManagerBase {
		/// <summary>
		///     Gets a DoLibTimberMaterialSummary from an integer.
		/// </summary>
		/// <returns>DoLibTimberMaterialSummary.</returns>
		/// <param name="iTimberMatlId">the unique id used to look up the instance.</param>
		public abstract DoLibTimberMaterialSummary Retrieve( int iTimberMatlId );

		/// <summary>
		///    Get all DoLibTimberMaterialSummary items.
		/// </summary>
		/// <returns>IReadOnlyList of DoLibTimberMaterialSummary.</returns>
		public abstract IReadOnlyList<DoLibTimberMaterialSummary> RetrieveAll();

		/// <summary>
		///     Gets a database payload from an integer.
		/// </summary>
		/// <returns> AbwLibMatlTimberPayload</returns>
		/// <param name="iTimberMatlId">the unique id used to look up the instance.</param>
		public abstract AbwLibMatlTimberPayload RetrievePayload( int iTimberMatlId );

		/// <summary>
		///    Get all database payloads.
		/// </summary>
		/// <returns>IReadOnlyList of AbwLibMatlTimberPayload.</returns>
		public abstract IReadOnlyList<AbwLibMatlTimberPayload> RetrieveAllPayloads();

		/// <summary>
		///    Create a new timber design material domain summary from a Payload record.
		/// </summary>
		/// <returns>DoLibTimberMaterialSummary.</returns>
		/// <param name="payloadBase">The payload to use to create the object.</param>
		protected DoLibTimberMaterialSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase) {
			var rDo = new DoLibTimberMaterialSummary();

			// The cast throws if the payload is not an AbwLibMatlTimberPayload.
			var rLibMatlTimberPayload = (AbwLibMatlTimberPayload) payloadBase;
			if ( !(( IDoDataControlSummaryObject ) rDo).Create( rLibMatlTimberPayload ) ) {
				SysError.Add("Failed to create  DoLibTimberMaterialSummary class in DoLibTimberMaterialSummaryManager!");
				return null;
			}
			return rDo;
		}
	}
}

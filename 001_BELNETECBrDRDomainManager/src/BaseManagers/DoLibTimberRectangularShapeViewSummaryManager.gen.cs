using System.Collections.Generic;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers {

	/// <summary>
	/// Abstract base for rectangular beam shape view summaries, which are only listed, never looked
	/// up by id.
	/// </summary>
	public abstract class DoLibTimberRectangularShapeViewSummaryManager : DoManagerBase {
		/// <summary>
		///    Get all DoLibTimberRectangularShapeViewSummary items.
		/// </summary>
		/// <returns>IReadOnlyList of DoLibTimberRectangularShapeViewSummary.</returns>
		public abstract IReadOnlyList<DoLibTimberRectangularShapeViewSummary> RetrieveAll();

		/// <summary>
		///    Get all database view payloads.
		/// </summary>
		/// <returns>IReadOnlyList of AbwVLibTmbrRectBeamShapePayload.</returns>
		public abstract IReadOnlyList<AbwVLibTmbrRectBeamShapePayload> RetrieveAllPayloads();

		/// <summary>
		///    Create a new timber rectangular shape domain summary from a view payload record.
		/// </summary>
		/// <returns>DoLibTimberRectangularShapeViewSummary.</returns>
		/// <param name="payloadBase">The payload to use to create the object.</param>
		protected DoLibTimberRectangularShapeViewSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase) {
			var rDo = new DoLibTimberRectangularShapeViewSummary();

			// The cast throws if the payload is not an AbwVLibTmbrRectBeamShapePayload.
			var rVLibTmbrRectBeamShapePayload = (AbwVLibTmbrRectBeamShapePayload) payloadBase;
			if ( !(( IDoDataControlSummaryObject ) rDo).Create( rVLibTmbrRectBeamShapePayload ) ) {
				SysError.Add("Failed to create  DoLibTimberRectangularShapeViewSummary class in DoLibTimberRectangularShapeViewSummaryManager!");
				return null;
			}
			return rDo;
		}
	}
}

using BELNETEC.BrDR.Payload.General;

namespace BELNETEC.BrDR.Domain.General
{
    /// <summary>
    /// A bridge for load routing: its row of the bridge group view and the number of its existing structures.
    /// </summary>
    public class DoBridgeRoutingRating : DoSummaryObject<AbwVSqlBridgeGroupPayload>
    {
        public int NumOfStructures { get; set; }
    }
}

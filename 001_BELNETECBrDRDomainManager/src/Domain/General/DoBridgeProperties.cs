using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Sys.Data;

namespace BELNETEC.BrDR.Domain.General
{
    /// <summary>
    /// What the bridge explorer shows of a bridge: its row of a bridge group view, with its check-out, exchange and
    /// protection state.
    /// </summary>
    public class DoBridgeProperties : DoSummaryObject<PayloadBase>
    {
        public BrInt BridgeId => Br<BrInt>("BridgeId");
        public bool IsBridgeCheckedOut { get; set; }
        public bool IsStructDefCheckedOut { get; set; }
        public bool IsBeingExchanged { get; set; }
        public bool IsProtected { get; set; }
        public DoUser LockedByUser { get; set; }

        public void CreateBridgeGroupPayload(AbwVBridgeGroupPayload payload) => Create(payload);

        public void CreateSqlBridgeGroupPayload(AbwVSqlBridgeGroupPayload payload) => Create(payload);
    }
}

using System;
using System.Linq;
using BELNETEC.BrDR.Domain.Bridge;
using BELNETEC.BrDR.Domain.Event;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Payload;

namespace BELNETEC.BrDR.Domain.BridgeResults
{
    /// <summary>
    /// A result row of a point of interest that belongs to one LRFD limit state of the analysis event.
    /// </summary>
    public abstract class DoEventLrfdLimitStateResult<TCache, TPayload> : DoObject<TCache, TPayload> where TCache : PayloadCacheBase, new() where TPayload : PayloadBase
    {
        public DoAnalysisEventLrfdLimitState GetEventLrfdLimitState() => GetReference("EventLsId", () => m_ExternalReferenceService.GetAnalysisEventLrfdLimitState(Convert.ToInt32(Payload.GetValue(Payload.Table["EventLrfdFactorId"]) ?? 0), Convert.ToInt32(Payload.GetValue(Payload.Table["EventLsId"]))));

        public void SetEventLrfdLimitState(DoAnalysisEventLrfdLimitState doLimitState)
        {
            Payload.SetValue(Payload.Table["EventLrfdFactorId"], doLimitState?.OwnerList?.Owner.KeyValue);
            SetReference("EventLsId", doLimitState);
        }
    }

    public partial class DoMemberResultsAnalysisEvent
    {
        /// <summary>
        /// What the results are filed under in memory: the spanning member alternative (or the multi-cell box structure
        /// definition) and the member.
        /// </summary>
        public DoObjectBase Key1 { get; set; }
        public DoObjectBase Key2 { get; set; }

        /// <summary>
        /// The analysis points of the spanning member alternative that the results are filed under.
        /// </summary>
        public DoMemberAltAnalysisPointList SpanAnalysisPoints { get; private set; }

        public DoSuperStructSpanningMemberAlt GetSuperStructSpanningMemberAlt() => GetReference("SuperStructSpngMbrAltId", () => m_ExternalReferenceService.GetSuperStructSpanningMemberAlt(Payload.BridgeId ?? 0, Payload.StructDefId ?? 0, Payload.SuperStructMbrId ?? 0, Payload.SuperStructSpngMbrAltId ?? 0));

        public void SetSuperStructSpanningMemberAlt(DoSuperStructSpanningMemberAlt doAlt)
        {
            Payload.BridgeId = doAlt?.BridgeId;
            Payload.SuperStructMbrId = (int?)doAlt?.Parent?.Parent?.KeyValue;
            Payload.StructDefId = (int?)doAlt?.Parent?.Parent?.Parent?.Parent?.KeyValue;
            SetReference("SuperStructSpngMbrAltId", doAlt);
        }

        /// <summary>
        /// True unless the bridge was changed after the analysis event.
        /// </summary>
        public bool IsUpToDate() => AnalysisResults.IsUpToDate(GetAnalysisEvent(), GetSuperStructSpanningMemberAlt()?.BridgeId ?? Payload.BridgeId ?? 0, m_ExternalReferenceService);

        public void CollectSpanInformation() => SpanAnalysisPoints = (Key1 as DoSuperStructSpanningMemberAlt)?.MemberAltAnalysisPointList;
    }

    public partial class DoDeckPanelAnalysisEvent
    {
        public DoDeckPanel GetDeckPanel() => GetReference("DeckPanelId", () => m_ExternalReferenceService.GetDeckPanel(Payload.BridgeId ?? 0, Payload.StructDefId ?? 0, Payload.DeckPanelId ?? 0));

        public void SetDeckPanel(DoDeckPanel doDeckPanel)
        {
            Payload.BridgeId = doDeckPanel?.BridgeId;
            Payload.StructDefId = (int?)doDeckPanel?.OwnerList?.Owner.KeyValue;
            SetReference("DeckPanelId", doDeckPanel);
        }

        public bool IsUpToDate() => AnalysisResults.IsUpToDate(GetAnalysisEvent(), Payload.BridgeId ?? 0, m_ExternalReferenceService);
    }

    public partial class DoMemberResultsDeadLoadCase
    {
        public DoMemberResultsDeadLoadCase MemberResultsDeadLoadCase => this;

        public IDoSysSuperStructStageDataControl GetStage() => GetReference("StageId", () => m_ExternalReferenceService.GetSysSuperStructStage(Payload.StageId ?? 0));

        public DoSuperStructDef GetSuperStructDef() => GetReference("StructDefId", () => m_ExternalReferenceService.GetSuperStructDef(Payload.BridgeId ?? 0, Payload.StructDefId ?? 0));

        public void SetSuperStructDef(DoSuperStructDef doSuperStructDef)
        {
            Payload.BridgeId = doSuperStructDef?.BridgeId;
            SetReference("StructDefId", doSuperStructDef);
        }
    }

    public partial class DoAnalysisEventLrfdFactor
    {
        public DoLrfdFactor GetLrfdFactor() => GetReference("LrfdFactorId", () => m_ExternalReferenceService.GetLrfdFactor(Payload.BridgeId ?? 0, Payload.LrfdFactorId ?? 0));
    }

    internal static class AnalysisResults
    {
        /// <summary>
        /// Results are up to date unless the bridge was changed after the analysis event.
        /// </summary>
        public static bool IsUpToDate(DoAnalysisEvent doAnalysisEvent, int iBridgeId, IDoExternalReferenceService service)
        {
            var lastModified = iBridgeId > 0 ? service.GetBridge(iBridgeId)?.GetLastModifiedEvent() : null;
            return doAnalysisEvent == null || lastModified == null || lastModified.EventTimestamp.GetValue() <= doAnalysisEvent.EventTimestamp.GetValue();
        }
    }
}

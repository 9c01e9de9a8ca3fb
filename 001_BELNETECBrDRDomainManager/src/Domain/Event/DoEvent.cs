using System.Collections.Generic;
using BELNETEC.BrDR.Domain.BridgeResults;

namespace BELNETEC.BrDR.Domain.Event
{
    /// <summary>
    /// Each kind of event marks its row with its event type when it is made.
    /// </summary>
    public partial class DoEvent
    {
        protected virtual OwnerEventTypeEnum? EventType => null;

        public override bool PostCreateNewEarly()
        {
            if (EventType.HasValue)
                Payload.EventType = (int)EventType.Value;
            return true;
        }
    }

    public partial class DoAnalysisEvent
    {
        protected override OwnerEventTypeEnum? EventType => OwnerEventTypeEnum.Analysis;

        /// <summary>
        /// The results of this event, in memory.
        /// </summary>
        public DoBridgeResults BridgeResults { get; set; }

        /// <summary>
        /// The events analysed within this one, in memory.
        /// </summary>
        public List<DoAnalysisEvent> SecondaryAnalysisEventList { get; } = new List<DoAnalysisEvent>();

        public void SetAnalysisMethodType(int iAnalysisMethodType) => AnalysisMethodType.SetValue(iAnalysisMethodType);

        public void SetCurrentStructuralAnalysisType(int iStructuralAnalysisType) => StructuralAnalysisType.SetValue(iStructuralAnalysisType);

        /// <summary>
        /// Reads the event's vehicles again from its rows.
        /// </summary>
        public void PopulateEventVehicleList() => m_AnalysisEventVehicleList = null;
    }

    public partial class DoCheckInCheckOutEvent
    {
        protected override OwnerEventTypeEnum? EventType => OwnerEventTypeEnum.Meta_CheckInCheckOut;
    }

    public partial class DoCreationEvent
    {
        protected override OwnerEventTypeEnum? EventType => OwnerEventTypeEnum.Creation;
    }

    public partial class DoImportEvent
    {
        protected override OwnerEventTypeEnum? EventType => OwnerEventTypeEnum.Import;
    }

    public partial class DoModificationEvent
    {
        protected override OwnerEventTypeEnum? EventType => OwnerEventTypeEnum.Modification;
    }
}

namespace BELNETEC.BrDR
{
    /// <summary>
    /// The kinds of event rows (abw_event.event_type).
    /// </summary>
    public enum OwnerEventTypeEnum
    {
        Analysis = 1,
        Meta_CheckInCheckOut = 2,
        Creation = 3,
        Modification = 4,
        Import = 5,
    }
}

namespace BELNETEC.BrDR.Domain.Enums
{
    /// <summary>
    /// The kinds of event rows, as OwnerEventTypeEnum.
    /// </summary>
    public enum EventTypeEnum
    {
        ltAnalysisEvent = OwnerEventTypeEnum.Analysis,
        ltCheckInCheckOutEvent = OwnerEventTypeEnum.Meta_CheckInCheckOut,
        ltCreationEvent = OwnerEventTypeEnum.Creation,
        ltModificationEvent = OwnerEventTypeEnum.Modification,
    }

    public enum AnalysisEventTypeEnum
    {
        ltRatingAnalysisEvent = 1,
        ltDesignReviewAnalysisEvent = 2,
    }

    public enum ResultsUseTypeEnum
    {
        ltRatingsAndSpecialAnalysisVehicles = 1,
    }
}

using BELNETEC.BrDR.Domain.Bridge;
using BELNETEC.BrDR.Domain.Event;

namespace BELNETEC.BrDR.Domain.Manager.Helpers
{
    /// <summary>
    /// Components needed to create new AnalysisApiProxy
    /// </summary>
    public class AnalysisApiProxyComponentsHelper
    {
        /// <summary>
        /// DoAnalysisEvent
        /// </summary>
        public DoAnalysisEvent AnalysisEvent { get; set; }

        /// <summary>
        /// Gets or Sets DoBridge.
        /// </summary>
        public DoBridge Bridge { get; set; }

        /// <summary>
        /// Gets or Sets DoBridgeAlt.
        /// </summary>
        public DoBridgeAlt BridgeAlt { get; set; }

        /// <summary>
        /// Gets or Sets DoSuperStruct.
        /// </summary>
        public DoSuperStruct SuperStruct { get; set; }

        /// <summary>
        /// Gets or Sets DoSuperStructAlt.
        /// </summary>
        public DoSuperStructAlt SuperStructAlt { get; set; }

        /// <summary>
        /// Gets or Sets DoSuperStructDef.
        /// </summary>
        public DoSuperStructDef SuperStructDef { get; set; }

        /// <summary>
        /// Superstructure member
        /// </summary>
        public DoSuperStructMember Member { get; set; }

        /// <summary>
        /// Gets or Sets DoSuperStructSpanningMemberAlt.
        /// </summary>
        public DoSuperStructSpanningMemberAlt MemberAlt { get; set; }

        /// <summary>
        /// Gets or Sets DoCulvertStructDef.
        /// </summary>
        public DoCulvertStructDef CulvertStructDef { get; set; }

        /// <summary>
        /// Gets or Sets DoCulvertAlt.
        /// </summary>
        public DoCulvertAlt CulvertAlt { get; set; }

        /// <summary>
        /// Gets or Sets the culvert definition segment
        /// </summary>
        public DoCulvertDefSegment CulvertDefSegment { get; set; }

        /// <summary>
        /// Gets or Sets the analysis item
        /// </summary>
        public DoObjectBase AnalysisItem { get; set; }
    }
}

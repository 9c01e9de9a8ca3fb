using System;
using System.Linq;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Bridge;

namespace BELNETEC.BrDR.Domain.Bridge
{
    /// <summary>
    /// A bridge and its structure definitions can be checked out to a user, and are read only unless they are checked
    /// out to the current one.
    /// </summary>
    public partial class DoBridge : IDoCheckInCheckOutObject
    {
        public bool IsCheckedOutByCurrentUser { get; private set; }
        public int? CheckedOutUserId { get; private set; }

        public void SetCheckedOutByCurrentUser(bool bIsCheckedOutByCurrentUser) => IsCheckedOutByCurrentUser = bIsCheckedOutByCurrentUser;
        public void SetCheckedOutUserId(int? iUserId) => CheckedOutUserId = iUserId;

        /// <summary>
        /// Makes the bridge read only where its description was last changed before the time.
        /// </summary>
        public void SetReadOnlyIfOlderThan(DateTime dtGmt, bool bIncludeChildren)
        {
            var lastModified = GetLastModifiedEvent();
            if (lastModified == null || lastModified.EventTimestamp.GetValue() < dtGmt)
                SetReadOnly(true, bIncludeChildren);
        }
    }

    public partial class DoStructDef : IDoCheckInCheckOutObject
    {
        public bool IsCheckedOutByCurrentUser { get; private set; }
        public int? CheckedOutUserId { get; private set; }

        public void SetCheckedOutByCurrentUser(bool bIsCheckedOutByCurrentUser) => IsCheckedOutByCurrentUser = bIsCheckedOutByCurrentUser;
        public void SetCheckedOutUserId(int? iUserId) => CheckedOutUserId = iUserId;

        /// <summary>
        /// Makes the structure definition read only where its bridge was last changed before the time.
        /// </summary>
        public void SetReadOnlyIfOlderThan(DateTime dtGmt, bool bIncludeChildren)
        {
            var lastModified = (OwnerList?.Owner as DoBridge)?.GetLastModifiedEvent();
            if (lastModified == null || lastModified.EventTimestamp.GetValue() < dtGmt)
                SetReadOnly(true, bIncludeChildren);
        }

        /// <summary>
        /// The kind of structure definition of a row (struct_def_type).
        /// </summary>
        protected virtual int Kind => 0;

        public override bool PostCreateNewEarly()
        {
            StructDefType.SetValue(Kind);
            return true;
        }
    }

    public partial class DoSuperStructDef
    {
        protected override int Kind => 1;
    }

    public partial class DoCulvertStructDef
    {
        protected override int Kind => 2;
    }

    public partial class DoMultiCellBoxStructDef
    {
        protected override int Kind => 3;
    }

    public partial class DoStructDefList
    {
        protected override DoStructDef CreateItem(PayloadBase payload)
        {
            switch (((AbwStructDefPayload)payload).StructDefType)
            {
                case 1: return new DoSuperStructDef();
                case 2: return new DoCulvertStructDef();
                case 3: return new DoMultiCellBoxStructDef();
                default: return new DoStructDef();
            }
        }
    }

    /// <summary>
    /// The members of a superstructure definition are its spanning members.
    /// </summary>
    public partial class DoSuperStructMemberList
    {
        protected override DoSuperStructMember CreateItem(PayloadBase payload) => new DoSuperStructSpanningMember();
    }

    /// <summary>
    /// The culvert definitions of this library are reinforced concrete boxes, and their segments too.
    /// </summary>
    public partial class DoCulvertDefList
    {
        protected override DoCulvertDef CreateItem(PayloadBase payload) => new DoReinforcedConcreteBoxCulvertDef();
    }

    public partial class DoCulvertDefSegmentList
    {
        protected override DoCulvertDefSegment CreateItem(PayloadBase payload) => new DoCulvertDefReinforcedConcreteBoxSegment();
    }

    public partial class DoCulvertBarMarkDefList
    {
        /// <summary>
        /// Bar marks can always be added to a culvert definition.
        /// </summary>
        public bool CanAdd(bool bReportErrors) => true;
    }

    /// <summary>
    /// A reinforcement profile lies where its profile type says (reinforcement_profile_type).
    /// </summary>
    public partial class DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfileList
    {
        public DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile AddTopSlabBotBars() => Add(1);
        public DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile AddTopSlabTopBars() => Add(2);
        public DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile AddBotSlabTopBars() => Add(3);
        public DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile AddBotSlabBotBars() => Add(4);
        public DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile AddCorner() => Add(5);
        public DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile AddWall() => Add(6);

        private DoCulvertDefReinforcedConcreteBoxSegmentReinforcementProfile Add(int iReinforcementProfileType)
        {
            var profile = Add();
            profile.ReinforcementProfileType.SetValue(iReinforcementProfileType);
            return profile;
        }
    }

    public partial class DoCulvertAlt
    {
        /// <summary>
        /// A culvert alternative refers to the LRFD and LRFR specification editions it is analysed by.
        /// </summary>
        protected override void AddExportExternalReferences(ImportExport.NonBridge.DoExportExternalReferenceCollection collection)
        {
            foreach (var sGuid in new[] { Payload.LrfdSpecificationEditionGuid, Payload.LrfrSpecificationEditionGuid })
                if (!string.IsNullOrEmpty(sGuid))
                    collection.Add(m_ExternalReferenceService.GetSysSpecificationEdition(sGuid));
        }

        /// <summary>
        /// Makes the culvert definition the one this alternative is of.
        /// </summary>
        public void SsolmeVanDef(DoCulvertDef doCulvertDef) => SetReference("CulvertDefId", doCulvertDef);

        public void SetLrfdSpecificationEdition(Sys.DoSysSpecificationEdition doSpecificationEdition) => Payload.LrfdSpecificationEditionGuid = doSpecificationEdition?.SpecificationEditionGuid;
        public void SetLrfrSpecificationEdition(Sys.DoSysSpecificationEdition doSpecificationEdition) => Payload.LrfrSpecificationEditionGuid = doSpecificationEdition?.SpecificationEditionGuid;
    }
}

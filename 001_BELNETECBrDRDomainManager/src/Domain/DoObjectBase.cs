using System;
using System.Collections.Generic;
using System.Linq;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Sys.Data;

namespace BELNETEC.BrDR.Domain
{
    /// <summary>
    /// The objects a domain object refers to outside its own payload cache, served through the managers.
    /// </summary>
    public interface IDoExternalReferenceService
    {
        Event.DoAnalysisEvent GetAnalysisEvent(int iEventId);
        Event.DoAnalysisEventLrfdLimitState GetAnalysisEventLrfdLimitState(int iEventLrfdFactorId, int iEventLsId);
        Event.DoCreationEvent GetCreationEvent(int iCreationEventId);
        Event.DoModificationEvent GetModificationEvent(int iLastModifiedEventId);
        Library.DoLibVehicle GetLibVehicle(int iVehicleId);
        General.DoGroupBridge GetGroupBridge(int iParentGroupId);
        General.DoGeneralPreferenceTemplate GetGeneralPreferenceTemplate(int iGenprefTemplateId);
        Bridge.DoBridge GetBridge(int iBridgeId);
        Bridge.DoDeckPanel GetDeckPanel(int iBridgeId, int iStructDefId, int iDeckPanelId);
        Bridge.DoLrfdFactor GetLrfdFactor(int iBridgeId, int iLrfdFactorId);
        Bridge.DoSuperStructDef GetSuperStructDef(int iBridgeId, int iStructDefId);
        Bridge.DoSuperStructSpanningMemberAlt GetSuperStructSpanningMemberAlt(int iBridgeId, int iStructDefId, int iSuperStructMbrId, int iSuperStructSpngMbrAltId);
        BridgeResults.DoMemberResultsDeadLoadCase GetMemberResultsDeadLoadCase(int iDeadLoadCaseId);
        Sys.DoSysAnalysisModuleComponent GetSysAnalysisModuleComponent(string sAnalysisModuleComponentGuid);
        Sys.DoSysSpecification GetSysSpecification(string sSpecificationGuid);
        Sys.DoSysSpecificationEdition GetSysSpecificationEdition(string sGuid);
        Sys.DoSysSuperStructStage GetSysSuperStructStage(int iStageId);
    }

    /// <summary>
    /// How the managers make a domain object: on a record of a payload cache (read, new or a cache of its own that is not
    /// saved), with the reference service and the map of the other objects made on the same cache.
    /// </summary>
    public interface IDoDataControlObject
    {
        bool Create(PayloadCacheBase payloadCache, PayloadBase payload);
        bool CreateNew(PayloadCacheBase payloadCache, PayloadBase payload);
        bool CreateNonPersistent();
        void SetExternalReferenceService(IDoExternalReferenceService doExternalReferenceService);
        void PopulateDomainPayloadMap(DoDomainPayloadMap doDomainPayloadMap);
        void CreateInternalRelationships(DoDomainPayloadMap doDomainPayloadMap);
        bool PostCreateNewEarly();
        bool PostCreateNewLate();
        PayloadCacheBase GetPayloadCache();
        IReadOnlyList<PayloadBase> GetPayloads();
        void PopulateExportExternalReferenceCollection(ImportExport.NonBridge.DoExportExternalReferenceCollection collection);
    }

    /// <summary>
    /// An object that can be checked out to a user.
    /// </summary>
    public interface IDoCheckInCheckOutObject
    {
        void SetCheckedOutByCurrentUser(bool bIsCheckedOutByCurrentUser);
        void SetCheckedOutUserId(int? iUserId);
    }

    /// <summary>
    /// A read-only view of one row.
    /// </summary>
    public interface IDoDataControlSummaryObject
    {
        bool Create(PayloadBase payload);
    }

    /// <summary>
    /// The domain objects made on the rows of one payload cache.
    /// </summary>
    public class DoDomainPayloadMap
    {
        private readonly Dictionary<PayloadBase, DoObjectBase> m_Map = new Dictionary<PayloadBase, DoObjectBase>();

        public void Add(PayloadBase payload, DoObjectBase doObject) => m_Map[payload] = doObject;

        public DoObjectBase Get(PayloadBase payload) => m_Map.TryGetValue(payload, out var doObject) ? doObject : null;
    }

    /// <summary>
    /// A domain object on one row of a payload cache: its BrObject properties read and write the row's columns.
    /// </summary>
    public abstract class DoObjectBase : IDoDataControlObject
    {
        private readonly Dictionary<string, BrObject> m_BrObjects = new Dictionary<string, BrObject>();

        protected PayloadCacheBase m_PayloadCache;
        protected PayloadBase m_Payload;
        protected IDoExternalReferenceService m_ExternalReferenceService;

        /// <summary>
        /// The list of the object that holds this one, if it is held in one.
        /// </summary>
        protected internal IDoObjectList OwnerList { get; internal set; }

        /// <summary>
        /// The key of the object's row.
        /// </summary>
        public object KeyValue => m_Payload.GetValue(m_Payload.Table.Key);

        private readonly Dictionary<string, DoObjectBase> m_References = new Dictionary<string, DoObjectBase>();

        /// <summary>
        /// Sets a column of the row to the key of another object (null for none), and keeps the object: one not saved yet
        /// has a key that the reference service cannot find.
        /// </summary>
        protected void SetReference(string sPropertyName, DoObjectBase doObject)
        {
            m_Payload.SetValue(m_Payload.Table[sPropertyName], doObject?.KeyValue);
            m_References[sPropertyName] = doObject;
        }

        /// <summary>
        /// The object set for a column, or else the one that the reference service finds for its key.
        /// </summary>
        protected T GetReference<T>(string sPropertyName, Func<T> find) where T : DoObjectBase
        {
            if (m_References.TryGetValue(sPropertyName, out var doObject) && Equals(doObject?.KeyValue, m_Payload.GetValue(m_Payload.Table[sPropertyName])))
                return (T)doObject;
            return m_Payload.GetValue(m_Payload.Table[sPropertyName]) == null ? null : find();
        }

        /// <summary>
        /// A list of the objects of another table of the cache that carry this object's key.
        /// </summary>
        protected TList List<TList>(ref TList list) where TList : IDoObjectList, new()
        {
            if (list == null)
            {
                list = new TList();
                list.Attach(this);
            }
            return list;
        }

        internal PayloadCacheBase PayloadCacheOf => m_PayloadCache;
        internal PayloadBase PayloadOf => m_Payload;
        internal IDoExternalReferenceService ExternalReferenceServiceOf => m_ExternalReferenceService;

        /// <summary>
        /// Sets every attribute to the data dictionary's default for the system of units.
        /// </summary>
        public virtual void SetDefaults(int iSystemUnitId)
        {
            foreach (var property in GetType().GetProperties().Where(p => typeof(BrObject).IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0))
                ((BrObject)property.GetValue(this)).SetDefault(iSystemUnitId);
        }

        public IReadOnlyList<PayloadBase> GetPayloads() => new[] { m_Payload };

        /// <summary>
        /// Makes the object's attributes read only or writable, and those of the objects of its lists too.
        /// </summary>
        public void SetReadOnly(bool bReadOnly, bool bIncludeChildren)
        {
            foreach (var property in GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0))
            {
                if (typeof(BrObject).IsAssignableFrom(property.PropertyType))
                    ((BrObject)property.GetValue(this)).SetReadOnly(bReadOnly);
                else if (bIncludeChildren && typeof(IDoObjectList).IsAssignableFrom(property.PropertyType) && ((IDoObjectList)property.GetValue(this)).Owner == this)
                    foreach (DoObjectBase child in (System.Collections.IEnumerable)property.GetValue(this))
                        child.SetReadOnly(bReadOnly, true);
            }
        }

        /// <summary>
        /// The attribute object of a column of the row (by the payload's property name).
        /// </summary>
        protected T Br<T>(string sPropertyName) where T : BrObject
        {
            if (!m_BrObjects.TryGetValue(sPropertyName, out var brObject))
                m_BrObjects[sPropertyName] = brObject = CreateBr<T>(m_Payload, sPropertyName);
            return (T)brObject;
        }

        internal static T CreateBr<T>(PayloadBase payload, string sPropertyName) where T : BrObject
        {
            var column = payload.Table[sPropertyName];
            return (T)Activator.CreateInstance(typeof(T), payload.Table.Name, column.Name, (Func<object>)(() => payload.GetValue(column)), (Action<object>)(v => payload.SetValue(column, v)));
        }

        protected virtual bool Bind(PayloadCacheBase payloadCache, PayloadBase payload)
        {
            if (payloadCache == null || payload == null)
                return false;
            m_PayloadCache = payloadCache;
            m_Payload = payload;
            m_BrObjects.Clear();
            return true;
        }

        /// <summary>
        /// Makes a cache of the object's own.
        /// </summary>
        protected abstract PayloadCacheBase CreatePayloadCache();

        public virtual bool Create(PayloadCacheBase payloadCache, PayloadBase payload) => Bind(payloadCache, payload);

        public virtual bool CreateNew(PayloadCacheBase payloadCache, PayloadBase payload)
        {
            if (!Bind(payloadCache, payload))
                return false;
            payload.Status = PayloadStatus.New;
            return true;
        }

        public bool CreateNonPersistent()
        {
            var payloadCache = CreatePayloadCache();
            return Bind(payloadCache, payloadCache.RootRecord.Payload);
        }

        public void SetExternalReferenceService(IDoExternalReferenceService doExternalReferenceService) => m_ExternalReferenceService = doExternalReferenceService;

        public void PopulateDomainPayloadMap(DoDomainPayloadMap doDomainPayloadMap) => doDomainPayloadMap.Add(m_Payload, this);

        public virtual void CreateInternalRelationships(DoDomainPayloadMap doDomainPayloadMap) { }

        /// <summary>
        /// Runs on a new object before its defaults are set.
        /// </summary>
        public virtual bool PostCreateNewEarly() => true;

        /// <summary>
        /// Runs on a new object after its defaults are set.
        /// </summary>
        public virtual bool PostCreateNewLate() => true;

        public PayloadCacheBase GetPayloadCache() => m_PayloadCache;

        /// <summary>
        /// Adds what this object and the objects of its lists refer to outside their payload cache.
        /// </summary>
        public void PopulateExportExternalReferenceCollection(ImportExport.NonBridge.DoExportExternalReferenceCollection collection)
        {
            AddExportExternalReferences(collection);
            foreach (var property in GetType().GetProperties().Where(p => typeof(IDoObjectList).IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0))
                if (((IDoObjectList)property.GetValue(this)).Owner == this)
                    foreach (DoObjectBase child in (System.Collections.IEnumerable)property.GetValue(this))
                        child.PopulateExportExternalReferenceCollection(collection);
        }

        protected virtual void AddExportExternalReferences(ImportExport.NonBridge.DoExportExternalReferenceCollection collection) { }

        PayloadCacheBase IDoDataControlObject.GetPayloadCache() => m_PayloadCache;
    }

    public interface IDoObjectList
    {
        DoObjectBase Owner { get; }
        void Attach(DoObjectBase owner);
    }

    /// <summary>
    /// The objects of one table of the owner's payload cache whose rows carry the owner's key (in the column named as the
    /// owner's key); a new one also gets the key of the cache's root object.
    /// </summary>
    public abstract class DoObjectList<T, TPayload> : IReadOnlyList<T>, IDoObjectList where T : DoObjectBase, new() where TPayload : PayloadBase
    {
        private List<T> m_Items;

        public DoObjectBase Owner { get; private set; }

        public void Attach(DoObjectBase owner) => Owner = owner;

        private IPayloadRecordList Records => Owner.PayloadCacheOf.GetRecordList(typeof(TPayload));

        private PayloadColumn OwnerKey => Owner.PayloadOf.Table.Key;

        private List<T> Items
        {
            get
            {
                if (m_Items == null)
                {
                    var foreignKey = PayloadTable.Of(typeof(TPayload))[OwnerKey.Property.Name];
                    m_Items = Records.Records.Where(r => r.Status != PayloadStatus.Deleted && Equals(r.Payload.GetValue(foreignKey), Owner.KeyValue)).Select(r => Attach(CreateItem(r.Payload), r.Payload, false)).ToList();
                }
                return m_Items;
            }
        }

        /// <summary>
        /// The object for a row that is read (a list of several kinds chooses by the row).
        /// </summary>
        protected virtual T CreateItem(PayloadBase payload) => new T();

        public T Add() => Add<T>();

        public TItem Add<TItem>() where TItem : T, new()
        {
            var payload = Records.Add().Payload;
            var table = payload.Table;
            var root = Owner.PayloadCacheOf.RootRecord.Payload;
            foreach (var key in new[] { root.Table.Key, OwnerKey })
                if (table.Columns.Any(c => c.Property.Name == key.Property.Name))
                    payload.SetValue(table[key.Property.Name], (key == OwnerKey ? Owner.PayloadOf : root).GetValue(key));
            var item = Attach(new TItem(), payload, true);
            Items.Add(item);
            item.PostCreateNewEarly();
            item.PostCreateNewLate();
            return item;
        }

        public bool Remove(T item)
        {
            Records.Remove(Records.Records.First(r => r.Payload == item.PayloadOf));
            return Items.Remove(item);
        }

        private TItem Attach<TItem>(TItem item, PayloadBase payload, bool bIsNew) where TItem : T
        {
            if (bIsNew)
                item.CreateNew(Owner.PayloadCacheOf, payload);
            else
                item.Create(Owner.PayloadCacheOf, payload);
            item.SetExternalReferenceService(Owner.ExternalReferenceServiceOf);
            item.OwnerList = this;
            return item;
        }

        public int Count => Items.Count;

        public T this[int index] => Items[index];

        public IEnumerator<T> GetEnumerator() => Items.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// A domain object on the root row of a cache of type TCache.
    /// </summary>
    public abstract class DoObject<TCache, TPayload> : DoObjectBase where TCache : PayloadCacheBase, new() where TPayload : PayloadBase
    {
        protected TPayload Payload => (TPayload)m_Payload;

        protected TCache PayloadCache => (TCache)m_PayloadCache;

        protected override PayloadCacheBase CreatePayloadCache() => new TCache();
    }

    /// <summary>
    /// A read-only domain object on one row.
    /// </summary>
    public abstract class DoSummaryObject<TPayload> : IDoDataControlSummaryObject where TPayload : PayloadBase
    {
        protected TPayload Payload { get; private set; }

        protected IDoExternalReferenceService m_ExternalReferenceService;

        public bool Create(PayloadBase payload)
        {
            Payload = payload as TPayload;
            return Payload != null;
        }

        public void SetExternalReferenceService(IDoExternalReferenceService doExternalReferenceService) => m_ExternalReferenceService = doExternalReferenceService;

        /// <summary>
        /// The attribute object of a column of the row (by the payload's property name).
        /// </summary>
        protected T Br<T>(string sPropertyName) where T : BrObject => DoObjectBase.CreateBr<T>(Payload, sPropertyName);
    }
}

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
        /// Sets every attribute to the data dictionary's default for the system of units.
        /// </summary>
        public virtual void SetDefaults(int iSystemUnitId)
        {
            foreach (var property in GetType().GetProperties().Where(p => typeof(BrObject).IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0))
                ((BrObject)property.GetValue(this)).SetDefault(iSystemUnitId);
        }

        public IReadOnlyList<PayloadBase> GetPayloads() => new[] { m_Payload };

        /// <summary>
        /// The attribute object of a column of the row (by the payload's property name).
        /// </summary>
        protected T Br<T>(string sPropertyName) where T : BrObject
        {
            if (!m_BrObjects.TryGetValue(sPropertyName, out var brObject))
            {
                var payload = m_Payload;
                var column = payload.Table[sPropertyName];
                m_BrObjects[sPropertyName] = brObject = (T)Activator.CreateInstance(typeof(T), payload.Table.Name, column.Name, (Func<object>)(() => payload.GetValue(column)), (Action<object>)(v => payload.SetValue(column, v)));
            }
            return (T)brObject;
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

        bool IDoDataControlObject.Create(PayloadCacheBase payloadCache, PayloadBase payload) => Bind(payloadCache, payload);

        bool IDoDataControlObject.CreateNew(PayloadCacheBase payloadCache, PayloadBase payload)
        {
            if (!Bind(payloadCache, payload))
                return false;
            payload.Status = PayloadStatus.New;
            return true;
        }

        bool IDoDataControlObject.CreateNonPersistent()
        {
            var payloadCache = CreatePayloadCache();
            return Bind(payloadCache, payloadCache.RootRecord.Payload);
        }

        void IDoDataControlObject.SetExternalReferenceService(IDoExternalReferenceService doExternalReferenceService) => m_ExternalReferenceService = doExternalReferenceService;

        void IDoDataControlObject.PopulateDomainPayloadMap(DoDomainPayloadMap doDomainPayloadMap) => doDomainPayloadMap.Add(m_Payload, this);

        void IDoDataControlObject.CreateInternalRelationships(DoDomainPayloadMap doDomainPayloadMap) { }

        bool IDoDataControlObject.PostCreateNewEarly() => true;

        bool IDoDataControlObject.PostCreateNewLate() => true;

        PayloadCacheBase IDoDataControlObject.GetPayloadCache() => m_PayloadCache;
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

        bool IDoDataControlSummaryObject.Create(PayloadBase payload)
        {
            Payload = payload as TPayload;
            return Payload != null;
        }
    }
}

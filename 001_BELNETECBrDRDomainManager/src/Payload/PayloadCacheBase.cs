using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BELNETEC.BrDR.Payload
{
    /// <summary>
    /// The rows of one object: its record properties (the first is the root row, whose key names the object) and its
    /// record lists (the rows of other tables that carry the root's key). The repository cache reads and writes them together.
    /// </summary>
    public abstract class PayloadCacheBase
    {
        private static readonly Dictionary<Type, PropertyInfo[]> s_RecordProperties = new Dictionary<Type, PropertyInfo[]>();

        private PropertyInfo[] RecordProperties
        {
            get
            {
                lock (s_RecordProperties)
                {
                    if (!s_RecordProperties.TryGetValue(GetType(), out var properties))
                        s_RecordProperties[GetType()] = properties = GetType().GetProperties().Where(p => typeof(IPayloadRecord).IsAssignableFrom(p.PropertyType) || typeof(IPayloadRecordList).IsAssignableFrom(p.PropertyType)).ToArray();
                    return properties;
                }
            }
        }

        public IPayloadRecord RootRecord => (IPayloadRecord)RecordProperties.First(p => typeof(IPayloadRecord).IsAssignableFrom(p.PropertyType)).GetValue(this);

        /// <summary>
        /// The record lists of the other tables of the object.
        /// </summary>
        public IEnumerable<IPayloadRecordList> RecordLists => RecordProperties.Where(p => typeof(IPayloadRecordList).IsAssignableFrom(p.PropertyType)).Select(p => (IPayloadRecordList)p.GetValue(this));

        /// <summary>
        /// Every record: the single ones, then those of the lists.
        /// </summary>
        public IEnumerable<IPayloadRecord> Records => RecordProperties.Where(p => typeof(IPayloadRecord).IsAssignableFrom(p.PropertyType)).Select(p => (IPayloadRecord)p.GetValue(this)).Concat(RecordLists.SelectMany(l => l.Records));

        public IEnumerable<PayloadBase> Payloads => Records.Select(r => r.Payload);

        /// <summary>
        /// Marks every record as saved.
        /// </summary>
        public void CommitChanges() => SetStatus(PayloadStatus.Unchanged);

        public void SetStatus(PayloadStatus status)
        {
            foreach (var record in Records)
                record.Status = status;
        }

        /// <summary>
        /// The record list of a table of the object.
        /// </summary>
        public IPayloadRecordList GetRecordList(Type payloadType) => RecordLists.First(l => l.PayloadType == payloadType);
    }
}

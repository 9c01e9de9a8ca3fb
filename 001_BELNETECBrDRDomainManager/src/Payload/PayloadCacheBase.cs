using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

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
                        s_RecordProperties[GetType()] = properties = GetType().GetProperties().Where(p => p.DeclaringType != typeof(PayloadCacheBase) && (typeof(IPayloadRecord).IsAssignableFrom(p.PropertyType) || typeof(IPayloadRecordList).IsAssignableFrom(p.PropertyType))).ToArray();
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

        /// <summary>
        /// Writes every record as a child element named after its payload class, with an attribute for each column that
        /// has a value.
        /// </summary>
        public void ExportXml(XElement element)
        {
            foreach (var payload in Payloads)
                element.Add(new XElement(payload.GetType().Name, payload.Table.Columns.Where(c => payload.GetValue(c) != null).Select(c => new XAttribute(c.Name, ToXml(payload.GetValue(c))))));
        }

        /// <summary>
        /// Reads the records that ExportXml wrote: into the record of their payload class, or a new record of its list.
        /// </summary>
        public void ImportXml(XElement element)
        {
            var singles = RecordProperties.Where(p => typeof(IPayloadRecord).IsAssignableFrom(p.PropertyType)).Select(p => (IPayloadRecord)p.GetValue(this)).ToList();
            foreach (var child in element.Elements())
            {
                var record = singles.FirstOrDefault(r => r.Payload.GetType().Name == child.Name.LocalName) ?? RecordLists.First(l => l.PayloadType.Name == child.Name.LocalName).Add();
                foreach (var column in record.Payload.Table.Columns)
                {
                    var attribute = child.Attribute(column.Name);
                    column.Property.SetValue(record.Payload, attribute == null ? null : FromXml(attribute.Value, column.Type));
                }
            }
        }

        /// <summary>
        /// Takes over where the rows stand from another cache of the same object: rows it has too, and the root (whose key
        /// the caller gives the original's), are updated, the others are new.
        /// </summary>
        public void MergeStatus(PayloadCacheBase original)
        {
            var keys = new HashSet<Tuple<Type, object>>(original.Payloads.Where(p => p.Table.Key != null).Select(p => Tuple.Create(p.GetType(), p.GetValue(p.Table.Key))));
            foreach (var payload in Payloads.Where(p => p.Table.Key != null))
                payload.Status = keys.Contains(Tuple.Create(payload.GetType(), payload.GetValue(payload.Table.Key))) ? PayloadStatus.Modified : PayloadStatus.New;
            RootRecord.Status = original.RootRecord.Status == PayloadStatus.New ? PayloadStatus.New : PayloadStatus.Modified;
        }

        /// <summary>
        /// Gives the rows read from another database new temporary keys, and the columns that refer to them (named as the
        /// key of their table, or by their [ForeignKey]) the same.
        /// </summary>
        public void ResetNegativeDatabaseKeys()
        {
            var newKeys = new Dictionary<string, Dictionary<int, int>>();
            foreach (var payload in Payloads.Where(p => p.Table.Key?.Type == typeof(int)))
            {
                var key = payload.Table.Key;
                if (!newKeys.TryGetValue(key.Property.Name, out var map))
                    newKeys[key.Property.Name] = map = new Dictionary<int, int>();
                map[(int)payload.GetValue(key)] = PayloadBase.NewTemporaryKey();
            }
            foreach (var payload in Payloads)
                foreach (var column in payload.Table.Columns.Where(c => c.Type == typeof(int) && newKeys.ContainsKey(c.ReferencedKey)))
                    if (payload.GetValue(column) is int iKey && newKeys[column.ReferencedKey].TryGetValue(iKey, out var iNewKey))
                        column.Property.SetValue(payload, iNewKey);
            SetStatus(PayloadStatus.New);
        }

        private static string ToXml(object value)
        {
            switch (value)
            {
                case bool b: return b ? "T" : "F";
                case DateTime dt: return XmlConvert.ToString(dt, XmlDateTimeSerializationMode.RoundtripKind);
                case Enum e: return Convert.ToInt32(e).ToString(CultureInfo.InvariantCulture);
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        private static object FromXml(string sValue, Type type)
        {
            if (type == typeof(bool))
                return sValue == "T";
            if (type == typeof(DateTime))
                return XmlConvert.ToDateTime(sValue, XmlDateTimeSerializationMode.RoundtripKind);
            if (type.IsEnum)
                return Enum.ToObject(type, int.Parse(sValue, CultureInfo.InvariantCulture));
            return Convert.ChangeType(sValue, type, CultureInfo.InvariantCulture);
        }
    }
}

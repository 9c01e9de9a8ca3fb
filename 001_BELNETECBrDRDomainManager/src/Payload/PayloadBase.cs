using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;

namespace BELNETEC.BrDR.Payload
{
    /// <summary>
    /// Where a record stands against the database. A new record stays New until it is saved, a saved or read one is
    /// Unchanged until it is changed (Modified). The other names are the spellings the managers test; each tests one
    /// spelling of New and one state of its own, so those states are kept apart and are set only by the code that names them.
    /// </summary>
    public enum PayloadStatus
    {
        New, NEW = New, PAYLOAD_NEW = New, Created = New, Added = New, Add = New, Create = New, DEFAULT = New,
        NewAndUnsaved = New, NewUnsaved = New, NotChangedCreate = New, ForceIsNewAndIsNotModified = New,
        Unchanged,
        Modified,
        Deleted,
        Duplicate, Duplicated = Duplicate, Copied = Duplicate, New_Copy = Duplicate,
        Dirty, DIRTY = Dirty, BasisReadAndChanged = Dirty,
        NewModified, NewAndChanged = NewModified, ChangedCreate = NewModified, ForceIsNewAndIsModified = NewModified,
        NewUpdated = NewModified, NewEdit = NewModified, CreatedModified = NewModified,
        CreatedDeleted, Added_Deleted = CreatedDeleted, AddedAndDeleted = CreatedDeleted, CreateDelete = CreatedDeleted,
        Restored, RESTORED = Restored, RECALL = Restored,
        CreatedFromParent, AddRelated = CreatedFromParent, AddToList = CreatedFromParent, CreatedNewSiloId = CreatedFromParent,
        CreatedCheckedOut = CreatedFromParent, Exported = CreatedFromParent,
    }

    /// <summary>
    /// One row of a table: the table is named by the class's [Table], each public read-write property is a column (named by
    /// [Column] or in snake case) and the [Key] property is the primary key. A new row gets a negative key, unique in the
    /// process, that the repository replaces by the database's key when it is saved (rows that refer to it follow), or a new
    /// GUID where the key is a string.
    /// </summary>
    public abstract class PayloadBase
    {
        private static int s_iLastTemporaryKey;

        protected PayloadBase()
        {
            var key = Table.Key;
            if (key != null && key.Property.PropertyType == typeof(int))
                key.Property.SetValue(this, NewTemporaryKey());
            else if (key != null && key.Property.PropertyType == typeof(string))
                key.Property.SetValue(this, Guid.NewGuid().ToString().ToUpperInvariant());
        }

        public PayloadStatus Status { get; set; } = PayloadStatus.New;

        public PayloadTable Table => PayloadTable.Of(GetType());

        public static int NewTemporaryKey() => Interlocked.Decrement(ref s_iLastTemporaryKey);

        public object GetValue(PayloadColumn column) => column.Property.GetValue(this);

        /// <summary>
        /// Sets a column and marks a read row Modified.
        /// </summary>
        public void SetValue(PayloadColumn column, object value)
        {
            if (value != null && column.Type.IsEnum)
                value = Enum.ToObject(column.Type, value);
            else if (value != null && value.GetType() != column.Type && value is IConvertible)
                value = Convert.ChangeType(value, column.Type);
            if (Equals(column.Property.GetValue(this), value))
                return;
            column.Property.SetValue(this, value);
            if (Status == PayloadStatus.Unchanged)
                Status = PayloadStatus.Modified;
        }

        /// <summary>
        /// Copies every column of a payload of the same table.
        /// </summary>
        public void Copy(PayloadBase source)
        {
            foreach (var column in Table.Columns)
                column.Property.SetValue(this, column.Property.GetValue(source));
        }
    }

    public class PayloadColumn
    {
        public PayloadColumn(PropertyInfo property)
        {
            Property = property;
            Name = property.GetCustomAttribute<ColumnAttribute>()?.Name ?? Regex.Replace(property.Name, "(?<=[a-z0-9])(?=[A-Z])", "_").ToLowerInvariant();
            ReferencedKey = property.GetCustomAttribute<ForeignKeyAttribute>()?.Name ?? property.Name;
        }

        public PropertyInfo Property { get; }
        public string Name { get; }

        /// <summary>
        /// The key property of the rows whose keys the column holds: its [ForeignKey], or else its own name.
        /// </summary>
        public string ReferencedKey { get; }
        public Type Type => Nullable.GetUnderlyingType(Property.PropertyType) ?? Property.PropertyType;
    }

    /// <summary>
    /// The table of a payload class, read once from its attributes and properties.
    /// </summary>
    public class PayloadTable
    {
        private static readonly Dictionary<Type, PayloadTable> s_Tables = new Dictionary<Type, PayloadTable>();

        private PayloadTable(Type type)
        {
            Type = type;
            Name = type.GetCustomAttribute<TableAttribute>()?.Name;
            Columns = type.GetProperties().Where(p => p.DeclaringType != typeof(PayloadBase) && p.CanWrite && p.GetIndexParameters().Length == 0).Select(p => new PayloadColumn(p)).ToList();
            Key = Columns.FirstOrDefault(c => c.Property.IsDefined(typeof(KeyAttribute)));
        }

        public Type Type { get; }
        public string Name { get; }
        public IReadOnlyList<PayloadColumn> Columns { get; }
        public PayloadColumn Key { get; }

        public PayloadColumn this[string sPropertyName] => Columns.First(c => c.Property.Name == sPropertyName);

        public static PayloadTable Of(Type type)
        {
            lock (s_Tables)
            {
                if (!s_Tables.TryGetValue(type, out var table))
                    s_Tables[type] = table = new PayloadTable(type);
                return table;
            }
        }
    }

    public interface IPayloadRecord
    {
        PayloadStatus Status { get; set; }
        PayloadBase Payload { get; set; }
    }

    /// <summary>
    /// A record of a payload cache: its current row.
    /// </summary>
    public class PayloadRecord<T> : IPayloadRecord where T : PayloadBase, new()
    {
        public T Current { get; set; } = new T();

        public PayloadStatus Status
        {
            get => Current.Status;
            set => Current.Status = value;
        }

        PayloadBase IPayloadRecord.Payload
        {
            get => Current;
            set => Current = (T)value;
        }
    }

    /// <summary>
    /// The records of a payload cache that belong to one table of many rows.
    /// </summary>
    public class PayloadRecordList<TRecord> : List<TRecord>, IPayloadRecordList where TRecord : IPayloadRecord, new()
    {
        public TRecord Add()
        {
            var record = new TRecord();
            Add(record);
            return record;
        }

        IEnumerable<IPayloadRecord> IPayloadRecordList.Records => this.Cast<IPayloadRecord>();
        Type IPayloadRecordList.PayloadType => typeof(TRecord).GetProperty("Current").PropertyType;
        IPayloadRecord IPayloadRecordList.Add() => Add();
        void IPayloadRecordList.Remove(IPayloadRecord record) => Remove((TRecord)record);
    }

    public interface IPayloadRecordList
    {
        IEnumerable<IPayloadRecord> Records { get; }
        Type PayloadType { get; }
        IPayloadRecord Add();
        void Remove(IPayloadRecord record);
        void Clear();
    }
}

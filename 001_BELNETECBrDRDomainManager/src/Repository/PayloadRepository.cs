using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Repository
{
    /// <summary>
    /// Where a repository reports what went wrong; the managers hand on their error log.
    /// </summary>
    public delegate void RepositoryErrorAction(ErrorType errorType, string sMessage, Exception exception, string sMemberName, string sSourceFilePath, int iSourceLineNumber);

    /// <summary>
    /// The connection the read-only repositories read through, and where units of work begin.
    /// </summary>
    public class BrContext
    {
        public BrContext(IDbConnection connection)
        {
            Connection = (DbConnection)connection;
        }

        public DbConnection Connection { get; }

        public IBrUnitOfWork CreateUnitOfWork() => new BrUnitOfWork(Connection);
    }

    /// <summary>
    /// A transaction that the repositories given it write in: SaveChanges commits it, disposing it unsaved rolls it back.
    /// </summary>
    public interface IBrUnitOfWork : IDisposable
    {
        DbTransaction Transaction { get; }
        void SaveChanges();
    }

    internal class BrUnitOfWork : IBrUnitOfWork
    {
        private bool m_bSaved;

        public BrUnitOfWork(DbConnection connection)
        {
            Transaction = connection.BeginTransaction();
            Current = this;
        }

        /// <summary>
        /// The unit of work open on the session connection: writes that name none take part in it.
        /// </summary>
        public static BrUnitOfWork Current { get; private set; }

        public DbTransaction Transaction { get; }

        public void SaveChanges()
        {
            Transaction.Commit();
            m_bSaved = true;
        }

        public void Dispose()
        {
            if (!m_bSaved)
                Transaction.Rollback();
            Transaction.Dispose();
            if (Current == this)
                Current = null;
        }
    }

    /// <summary>
    /// The SQL of the repositories: rows of a payload's table read, inserted, updated and deleted with every value a parameter.
    /// Given WHERE fragments are added as they are. A new row's negative key is replaced by the next key of its table, and
    /// columns of later rows that hold that negative key get the new one.
    /// </summary>
    public static class PayloadSql
    {
        private static readonly Dictionary<int, int> s_SavedKeys = new Dictionary<int, int>();

        private static string ParameterPrefix => SysDatabase.DatabaseConnectionType == BrDatabaseConnectionType.Oracle ? ":" : "@";

        public static List<T> Select<T>(DbConnection connection, string sWhere, params object[] values) where T : PayloadBase, new()
        {
            return Select(typeof(T), connection, sWhere, values).Cast<T>().ToList();
        }

        /// <summary>
        /// The rows of the payload type's table that match the fragment; values are its parameters p0, p1, ...
        /// </summary>
        public static List<PayloadBase> Select(Type payloadType, DbConnection connection, string sWhere, params object[] values)
        {
            var table = PayloadTable.Of(payloadType);
            var rows = new List<PayloadBase>();
            using (var command = CreateCommand(connection, "SELECT " + string.Join(", ", table.Columns.Select(c => c.Name)) + " FROM " + table.Name + (string.IsNullOrWhiteSpace(sWhere) ? "" : " WHERE " + sWhere), values))
            using (var reader = command.ExecuteReader())
                while (reader.Read())
                {
                    var payload = (PayloadBase)Activator.CreateInstance(payloadType);
                    for (int i = 0; i < table.Columns.Count; i++)
                        table.Columns[i].Property.SetValue(payload, FromDatabase(reader.IsDBNull(i) ? null : reader.GetValue(i), table.Columns[i].Property.PropertyType));
                    payload.Status = PayloadStatus.Unchanged;
                    rows.Add(payload);
                }
            return rows;
        }

        public static object Scalar(DbConnection connection, string sSql, params object[] values)
        {
            using (var command = CreateCommand(connection, sSql, values))
                return command.ExecuteScalar();
        }

        public static void Insert(DbConnection connection, PayloadBase payload)
        {
            var table = payload.Table;
            AssignKeys(connection, new[] { payload });
            var columns = table.Columns;
            Execute(connection, "INSERT INTO " + table.Name + " (" + string.Join(", ", columns.Select(c => c.Name)) + ") VALUES (" + string.Join(", ", columns.Select((c, i) => ParameterPrefix + "p" + i)) + ")", columns.Select(payload.GetValue).ToArray());
            payload.Status = PayloadStatus.Unchanged;
        }

        public static void Update(DbConnection connection, PayloadBase payload)
        {
            var table = payload.Table;
            AssignKeys(connection, new[] { payload });
            var columns = table.Columns.Where(c => c != table.Key).ToList();
            Execute(connection, "UPDATE " + table.Name + " SET " + string.Join(", ", columns.Select((c, i) => c.Name + " = " + ParameterPrefix + "p" + i)) + " WHERE " + table.Key.Name + " = " + ParameterPrefix + "p" + columns.Count, columns.Select(payload.GetValue).Concat(new[] { payload.GetValue(table.Key) }).ToArray());
            payload.Status = PayloadStatus.Unchanged;
        }

        public static int Delete(DbConnection connection, Type payloadType, string sColumn, object value)
        {
            return Execute(connection, "DELETE FROM " + PayloadTable.Of(payloadType).Name + " WHERE " + sColumn + " = " + ParameterPrefix + "p0", value);
        }

        public static int Execute(DbConnection connection, string sSql, params object[] values)
        {
            using (var command = CreateCommand(connection, sSql, values))
                return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Gives the new rows among the payloads (key 0 or negative) the next keys of their tables, then replaces the
        /// negative keys of saved rows held in the payloads' other columns.
        /// </summary>
        public static void AssignKeys(DbConnection connection, IEnumerable<PayloadBase> payloads)
        {
            lock (s_SavedKeys)
            {
                var list = payloads.ToList();
                foreach (var group in list.Where(p => p.Table.Key != null && p.GetValue(p.Table.Key) is int iKey && iKey <= 0).GroupBy(p => p.Table))
                {
                    int iNextKey = Convert.ToInt32(Scalar(connection, "SELECT COALESCE(MAX(" + group.Key.Key.Name + "), 0) + 1 FROM " + group.Key.Name));
                    foreach (var payload in group)
                    {
                        if ((int)payload.GetValue(group.Key.Key) < 0)
                            s_SavedKeys[(int)payload.GetValue(group.Key.Key)] = iNextKey;
                        group.Key.Key.Property.SetValue(payload, iNextKey++);
                    }
                }
                foreach (var payload in list)
                    foreach (var column in payload.Table.Columns.Where(c => c.Type == typeof(int)))
                        if (payload.GetValue(column) is int iValue && iValue < 0 && s_SavedKeys.TryGetValue(iValue, out var iSaved))
                            column.Property.SetValue(payload, iSaved);
            }
        }

        private static DbCommand CreateCommand(DbConnection connection, string sSql, object[] values)
        {
            var command = connection.CreateCommand();
            command.CommandText = sSql;
            command.Transaction = BrUnitOfWork.Current?.Transaction;
            for (int i = 0; i < values.Length; i++)
            {
                var parameter = command.CreateParameter();
                parameter.ParameterName = "p" + i;
                parameter.Value = ToDatabase(values[i]);
                command.Parameters.Add(parameter);
            }
            return command;
        }

        private static object ToDatabase(object value)
        {
            switch (value)
            {
                case null: return DBNull.Value;
                case bool b: return b ? "T" : "F";
                case Enum e: return Convert.ToInt32(e);
                default: return value;
            }
        }

        private static object FromDatabase(object value, Type propertyType)
        {
            var type = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
            if (value == null)
                return type.IsValueType && type == propertyType ? Activator.CreateInstance(type) : null;
            if (type == typeof(bool))
                return value is bool b ? b : value.ToString().Trim() == "T";
            if (type.IsEnum)
                return value is string s ? Enum.Parse(type, s, true) : Enum.ToObject(type, Convert.ToInt32(value));
            if (type == typeof(string))
                return value.ToString();
            return type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
        }
    }

    /// <summary>
    /// Reads the rows of one table (summaries and lookups) through a context's connection.
    /// </summary>
    public abstract class PayloadRepository<T> where T : PayloadBase, new()
    {
        private readonly RepositoryErrorAction m_ErrorAction;

        protected PayloadRepository(BrContext brContext, RepositoryErrorAction errorAction)
        {
            Context = brContext;
            m_ErrorAction = errorAction;
        }

        protected BrContext Context { get; }

        /// <summary>
        /// Null when there is no such row.
        /// </summary>
        public T Read(object key) => Run(() => PayloadSql.Select<T>(Context.Connection, PayloadTable.Of(typeof(T)).Key.Name + " = " + Parameter0, key).FirstOrDefault());

        public IReadOnlyList<T> ReadAll() => ReadAllWhere(null);

        public IReadOnlyList<T> ReadAllWhere(string sWhere) => Run(() => PayloadSql.Select<T>(Context.Connection, sWhere).AsReadOnly());

        protected static string Parameter(int i) => (SysDatabase.DatabaseConnectionType == BrDatabaseConnectionType.Oracle ? ":" : "@") + "p" + i;

        /// <summary>
        /// The rows from the start position to the end position (both counted from 0) in the order of the key given.
        /// </summary>
        protected static IReadOnlyList<T> Range(IReadOnlyList<T> rows, int? iStartRange, int? iEndRange, Func<T, int> orderBy)
        {
            var ordered = rows.OrderBy(orderBy).Skip(iStartRange ?? 0);
            return (iEndRange.HasValue ? ordered.Take(iEndRange.Value - (iStartRange ?? 0) + 1) : ordered).ToList().AsReadOnly();
        }

        /// <summary>
        /// The number of rows of each bridge that match the fragment.
        /// </summary>
        protected IReadOnlyList<Payload.General.AbwNumberOfStructuresPayload> NumberOfStructures(string sWhere) => Run(() =>
        {
            var rows = new List<Payload.General.AbwNumberOfStructuresPayload>();
            using (var command = Context.Connection.CreateCommand())
            {
                command.CommandText = "SELECT bridge_id, COUNT(*) FROM " + PayloadTable.Of(typeof(T)).Name + (string.IsNullOrWhiteSpace(sWhere) ? "" : " WHERE " + sWhere) + " GROUP BY bridge_id";
                command.Transaction = BrUnitOfWork.Current?.Transaction;
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        rows.Add(new Payload.General.AbwNumberOfStructuresPayload { BridgeId = Convert.ToInt32(reader[0]), NumberOfStructures = Convert.ToInt32(reader[1]) });
            }
            return (IReadOnlyList<Payload.General.AbwNumberOfStructuresPayload>)rows.AsReadOnly();
        });

        protected int Count(string sWhere, params object[] values) => Run(() => Convert.ToInt32(PayloadSql.Scalar(Context.Connection, "SELECT COUNT(*) FROM " + PayloadTable.Of(typeof(T)).Name + (string.IsNullOrWhiteSpace(sWhere) ? "" : " WHERE " + sWhere), values)));

        public bool Create(IBrUnitOfWork brUnitOfWork, T payload) => Run(() => { PayloadSql.Insert(Context.Connection, payload); return true; });

        internal static string Parameter0 => Parameter(0);

        protected TResult Run<TResult>(Func<TResult> action, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "", [CallerLineNumber] int iSourceLineNumber = 0)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                m_ErrorAction?.Invoke(ErrorType.Error, "Repository error on " + PayloadTable.Of(typeof(T)).Name, e, sMemberName, sSourceFilePath, iSourceLineNumber);
                return default(TResult);
            }
        }
    }
}

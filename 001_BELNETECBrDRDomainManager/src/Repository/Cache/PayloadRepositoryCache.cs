using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Repository.Cache
{
    /// <summary>
    /// Reads and writes whole payload caches on the session connection: the root row by its key or a WHERE fragment, and
    /// the rows of the cache's record lists by the root's key (each of their tables has a column of that name). Saving a
    /// cache writes its root row and replaces the rows of its lists, all in one transaction.
    /// </summary>
    public abstract class PayloadRepositoryCache<TCache> where TCache : PayloadCacheBase, new()
    {
        private readonly RepositoryErrorAction m_ErrorAction;

        protected PayloadRepositoryCache(RepositoryErrorAction errorAction)
        {
            m_ErrorAction = errorAction;
        }

        protected DbConnection Connection => SysDatabase.GetConnection();

        protected PayloadTable RootTable => new TCache().RootRecord.Payload.Table;

        /// <summary>
        /// The column that names an object of the root table.
        /// </summary>
        protected virtual string NameColumn => "name";

        /// <summary>
        /// Null when there is no such object.
        /// </summary>
        public TCache Read(object key) => Run(() => Load(RootTable.Key.Name + " = " + Parameter0, key).FirstOrDefault());

        public IReadOnlyList<TCache> ReadAll() => ReadAllWhere(null);

        public IReadOnlyList<TCache> ReadAllWhere(string sWhere) => Run(() => Load(sWhere).AsReadOnly());

        public bool Create(TCache payloadCache) => InTransaction(() => Insert(payloadCache));

        public bool Create(IBrUnitOfWork brUnitOfWork, TCache payloadCache) => Create(payloadCache);

        public bool Update(TCache payloadCache) => InTransaction(() => Write(payloadCache));

        public bool Update(IBrUnitOfWork brUnitOfWork, TCache payloadCache) => Update(payloadCache);

        public bool Delete(object key) => InTransaction(() =>
        {
            var root = RootTable;
            foreach (var list in new TCache().RecordLists)
                PayloadSql.Delete(Connection, list.PayloadType, root.Key.Name, key);
            return PayloadSql.Delete(Connection, root.Type, root.Key.Name, key) > 0;
        });

        public bool Delete(IBrUnitOfWork brUnitOfWork, object key) => Delete(key);

        /// <summary>
        /// Deletes every object whose root row matches the fragment.
        /// </summary>
        public bool DeleteAllWhere(string sWhere) => InTransaction(() =>
        {
            foreach (var cache in Load(sWhere))
                if (!Delete(cache.RootRecord.Payload.GetValue(RootTable.Key)))
                    return false;
            return true;
        });

        public bool DeleteAllWhere(IBrUnitOfWork brUnitOfWork, string sWhere) => DeleteAllWhere(sWhere);

        public bool Exists(object key) => GetCountWhere(RootTable.Key.Name + " = " + Parameter0, key) > 0;

        public int GetCount() => GetCountWhere(null);

        public int GetCountWhere(string sWhere, params object[] values) => Run(() => Convert.ToInt32(PayloadSql.Scalar(Connection, "SELECT COUNT(*) FROM " + RootTable.Name + (string.IsNullOrWhiteSpace(sWhere) ? "" : " WHERE " + sWhere), values)));

        /// <summary>
        /// True when no other object of the table (another key than the given one; 0 for none) has the name, in any case.
        /// </summary>
        public bool IsUniqueName(string sName, object key) => Run(() => Convert.ToInt32(PayloadSql.Scalar(Connection, "SELECT COUNT(*) FROM " + RootTable.Name + " WHERE UPPER(" + NameColumn + ") = UPPER(" + Parameter0 + ") AND " + RootTable.Key.Name + " <> " + Parameter(1), sName ?? string.Empty, key)) == 0);

        public bool IsUniqueName(string sName) => IsUniqueName(sName, 0);

        public bool IsUniqueName(IBrUnitOfWork brUnitOfWork, string sName) => IsUniqueName(sName, 0);

        /// <summary>
        /// The first unique name of sName, sName Copy, sName Copy(1), sName Copy(2), ..., where sName is first cut at a '('
        /// and stripped of a trailing " Copy".
        /// </summary>
        public string FindUniqueName(string sName, object key) => FindUniqueName(sName, n => IsUniqueName(n, key));

        protected string FindUniqueName(string sName, Func<string, bool> isUnique)
        {
            var sBaseName = (sName ?? string.Empty).Split('(')[0].TrimEnd();
            if (sBaseName.EndsWith(" Copy"))
                sBaseName = sBaseName.Substring(0, sBaseName.Length - " Copy".Length);
            for (int i = 1; ; i++)
            {
                var sTestName = i == 1 ? sBaseName : i == 2 ? sBaseName + " Copy" : sBaseName + " Copy(" + (i - 2) + ")";
                if (isUnique(sTestName))
                    return sTestName;
            }
        }

        public string FindUniqueName(IBrUnitOfWork brUnitOfWork, string sName) => FindUniqueName(sName, 0);

        /// <summary>
        /// The number of bridges that have rows of the analysis event in the root table.
        /// </summary>
        protected int BridgeCount(int iEventId) => Run(() => Convert.ToInt32(PayloadSql.Scalar(Connection, "SELECT COUNT(DISTINCT bridge_id) FROM " + RootTable.Name + " WHERE event_id = " + Parameter0, iEventId)));

        protected static string Parameter0 => Parameter(0);

        protected static string Parameter(int i) => (SysDatabase.DatabaseConnectionType == BrDatabaseConnectionType.Oracle ? ":" : "@") + "p" + i;

        protected List<TCache> Load(string sWhere, params object[] values)
        {
            var caches = new List<TCache>();
            foreach (var root in PayloadSql.Select(RootTable.Type, Connection, sWhere, values))
            {
                var cache = new TCache();
                cache.RootRecord.Payload = root;
                foreach (var list in cache.RecordLists)
                    foreach (var row in PayloadSql.Select(list.PayloadType, Connection, RootTable.Key.Name + " = " + Parameter0, root.GetValue(RootTable.Key)))
                        list.Add().Payload = row;
                caches.Add(cache);
            }
            return caches;
        }

        private bool Insert(TCache payloadCache)
        {
            // An object read from a file or another database (a root key of 0 or more) is new here: its rows get new keys.
            if (payloadCache.RootRecord.Payload.GetValue(RootTable.Key) is int iRootKey && iRootKey >= 0)
                payloadCache.ResetNegativeDatabaseKeys();
            AssignKeys(payloadCache);
            foreach (var payload in payloadCache.Payloads)
                PayloadSql.Insert(Connection, payload);
            return true;
        }

        private bool Write(TCache payloadCache)
        {
            AssignKeys(payloadCache);
            var root = payloadCache.RootRecord.Payload;
            if (root.Status == PayloadStatus.New)
                PayloadSql.Insert(Connection, root);
            else
                PayloadSql.Update(Connection, root);
            var key = root.GetValue(RootTable.Key);
            foreach (var list in payloadCache.RecordLists)
            {
                PayloadSql.Delete(Connection, list.PayloadType, RootTable.Key.Name, key);
                foreach (var record in list.Records.Where(r => r.Status != PayloadStatus.Deleted))
                    PayloadSql.Insert(Connection, record.Payload);
            }
            return true;
        }

        /// <summary>
        /// Gives the new rows keys, and the rows of the lists their root's.
        /// </summary>
        private void AssignKeys(TCache payloadCache)
        {
            PayloadSql.AssignKeys(Connection, payloadCache.Payloads);
            var key = payloadCache.RootRecord.Payload.GetValue(RootTable.Key);
            foreach (var record in payloadCache.RecordLists.SelectMany(l => l.Records))
                record.Payload.SetValue(record.Payload.Table.Columns.First(c => c.Name == RootTable.Key.Name), key);
        }

        /// <summary>
        /// Runs the writes in the open unit of work, or else in a transaction of their own.
        /// </summary>
        protected bool InTransaction(Func<bool> write, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "", [CallerLineNumber] int iSourceLineNumber = 0)
        {
            if (BrUnitOfWork.Current != null)
                return Run(write, sMemberName, sSourceFilePath, iSourceLineNumber);
            using (var unitOfWork = new BrUnitOfWork(Connection))
            {
                if (!Run(write, sMemberName, sSourceFilePath, iSourceLineNumber))
                    return false;
                unitOfWork.SaveChanges();
                return true;
            }
        }

        protected TResult Run<TResult>(Func<TResult> action, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "", [CallerLineNumber] int iSourceLineNumber = 0)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                m_ErrorAction?.Invoke(ErrorType.Error, "Repository error on " + RootTable.Name, e, sMemberName, sSourceFilePath, iSourceLineNumber);
                return default(TResult);
            }
        }
    }
}

/*
 * Manages bridge explorer column definitions: subclasses supply lookup, save and delete, while
 * this class builds new columns and rebuilds existing ones from payload caches. Create runs a
 * fixed pipeline: privilege check, PreCreate, a new payload cache, PostCreatePayloadCache,
 * CreateNew on the current record, service and relationship wiring, an early post-create step,
 * defaults, a late post-create step and PostCreate. Any failing step returns null, so callers must
 * check the result. CreateDomainFromPayloadCache repeats only the wiring part for loaded data and
 * skips the hooks and defaults.
 */
#region

using System.Collections.Generic;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.ImportExport;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Domain.VersionConvert;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Payload.Load;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

#endregion

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    // ReSharper disable once InconsistentNaming

    public abstract class DoSysBridgeExplorerColumnManager : DoManagerBase
    {
        #region Methods

        public abstract IReadOnlyList<DoSysBridgeExplorerColumn> RetrieveAllCustomAgencyColumns();

        /// <summary>
        /// Looks a column up by its name string instead of its numeric id.
        /// </summary>
        public abstract DoSysBridgeExplorerColumn GetBridgeExplorerColumn(string sColumnName);

        public abstract DoSysBridgeExplorerColumn Retrieve(int iColumnId);

        public abstract IReadOnlyList<DoSysBridgeExplorerColumn> RetrieveAll();

        /// <summary>
        /// Save and Delete report their outcome as a bool, so callers test the return value.
        /// </summary>
        public abstract bool Save(DoSysBridgeExplorerColumn doSysBridgeExplorerColumn);

        public abstract bool Delete(int iColumnId);

        public DoSysBridgeExplorerColumn Create()
        {
            // The privilege check comes first, so a user without create rights gets null and a
            // logged error before any payload cache or domain object is built.
            if (!SysSecurity.CanCreate(SecurityFeaturesId.BridgeExplorerReportColumns))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SecurityFeaturesId.BridgeExplorerReportColumns) +
                             " create privilege for DoSysBridgeExplorerColumn", "Create", sourceFilePath, GetLineNumber());
                return null;
            }

            // When PreCreate or the other hook calls below fail, this method adds no error message
            // of its own and just returns null.
            if (!PreCreate())
            {
                return null;
            }

            AbwSysBridgeExplorerColumnPayloadCache abwSysBridgeExplorerColumnPayloadCache =
                new AbwSysBridgeExplorerColumnPayloadCache();

            if (!PostCreatePayloadCache(abwSysBridgeExplorerColumnPayloadCache))
            {
                return null;
            }

            var doSysBridgeExplorerColumn = new DoSysBridgeExplorerColumn();

            IDoDataControlObject doDataControlObject = doSysBridgeExplorerColumn;
            // Uses CreateNew on the new cache's current record, whereas
            // CreateDomainFromPayloadCache uses Create on a loaded one.
            if (!doDataControlObject.CreateNew(abwSysBridgeExplorerColumnPayloadCache,
                abwSysBridgeExplorerColumnPayloadCache.SysBridgeExplorerColumnPayloadRecord.Current))
            {
                SysError.Add(
                    "Failed to create new DoSysBridgeExplorerColumn class in DoSysBridgeExplorerColumnManager!",
                    "Create", sourceFilePath, GetLineNumber());
                return null;
            }

            // Step 2: Create and set the domain services.
            DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
            doDataControlObject.SetExternalReferenceService(doExternalReferenceService);

            // Step 3: populate domain list and domain control list for initial creation of parent-child relationships
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            doDataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);

            // Step 4: create internal relationship between parent object and its child objects
            doDataControlObject.CreateInternalRelationships(doDomainPayloadMap);

            // Runs only after relationships are wired and before defaults are applied.
            if (!doDataControlObject.PostCreateNewEarly())
            {
                SysError.Add(
                    "Failed to post create new early DoSysBridgeExplorerColumn class in DoSysBridgeExplorerColumnManager",
                    "Create", sourceFilePath, GetLineNumber());
                return null;
            }

            // Defaults are set between the early and late post-create steps using the default
            // system unit id, so moving this call changes what each step sees.
            doSysBridgeExplorerColumn.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            if (!doDataControlObject.PostCreateNewLate())
            {
                SysError.Add(
                    "Failed to post create new late DoSysBridgeExplorerColumn class in DoSysBridgeExplorerColumnManager",
                    "Create", sourceFilePath, GetLineNumber());
                return null;
            }

            // PostCreate receives the finished object; a false result discards it and returns
            // null.
            if (!PostCreate(doSysBridgeExplorerColumn))
            {
                return null;
            }

            return doSysBridgeExplorerColumn;
        }


        protected DoSysBridgeExplorerColumn CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // The cast throws for any cache type other than
            // AbwSysBridgeExplorerColumnPayloadCache; a null cache fails on the next line instead.
            var abwPayloadCache = (AbwSysBridgeExplorerColumnPayloadCache) payloadCache;
            var abwPayloadRecord = abwPayloadCache.SysBridgeExplorerColumnPayloadRecord;
            var doSysBridgeExplorerColumn = new DoSysBridgeExplorerColumn();
            IDoDataControlObject doDataControlObject = doSysBridgeExplorerColumn;
            if (!doDataControlObject.Create(payloadCache, abwPayloadRecord.Current))
            {
                SysError.Add(

                    "Failed to create DoSysBridgeExplorerColumn in DoSysBridgeExplorerColumnManager!",
                    "CreateDomainFromPayloadCache", sourceFilePath, GetLineNumber());
                return null;
            }
            var doExternalReferenceService = new DoExternalReferenceService();
            doDataControlObject.SetExternalReferenceService(doExternalReferenceService);
            var doDomainPayloadMap = new DoDomainPayloadMap();
            doDataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            doDataControlObject.CreateInternalRelationships(doDomainPayloadMap);
            return doSysBridgeExplorerColumn;
        }

        #endregion
    }
}

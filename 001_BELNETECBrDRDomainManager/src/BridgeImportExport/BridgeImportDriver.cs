/*
 * Reads a bridge file from disk into an in-memory bridge payload cache and, through Import, builds
 * a DoBridge domain object on top of that cache. GetBridgePayloadCache is the shared loading path:
 * it checks that the file exists, then loads and checks the header. When the header warns of a
 * version mismatch, it first converts the file into a temp file. It then hands the file to
 * BridgeImportExportDriver, which yields a bridge cache and a non-bridge cache. The non-bridge
 * part is imported first so that its id mappings exist before PostImportProcess rewrites the
 * bridge's parameter and vehicle ids through them. Failures reach callers as a null return.
 */
using System;
using System.IO;
using BELNETEC.BrDR.Domain.Bridge;
using BELNETEC.BrDR.Domain.ImportExport;
using BELNETEC.BrDR.Domain.ImportExport.NonBridge;
using BELNETEC.BrDR.Domain.VersionConvert;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Bridge;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.BridgeImportExport
{
    /// <summary>
    /// Imports bridge files using the settings given at construction. Apart from those settings it
    /// keeps no state between calls, so one instance can load several files.
    /// </summary>
    public class BridgeImportDriver
    {
        /// <summary>
        /// Read only when GetBridgePayloadCache creates its BridgeImportExportDriver.
        /// </summary>
        protected ImportExportSettings m_ImportExportSettings = null;

        public BridgeImportDriver(ImportExportSettings importExportSettings)
        {
            m_ImportExportSettings = importExportSettings;
        }

        /// <summary>
        /// The steps must run in order. Create binds the object to the cache's current record, then
        /// the reference service is set and the domain payload map is filled. Internal
        /// relationships are built last, from that filled map. Returns null if the file cannot be
        /// loaded or Create fails.
        /// </summary>
        public DoBridge Import(string sFilePath)
        {
            AbwBridgePayloadCache abwBridgePayloadCache = GetBridgePayloadCache(sFilePath);
            if (abwBridgePayloadCache == null)
            {
                return null;
            }

            AbwBridgePayloadRecord abwBridgePayloadRecord = abwBridgePayloadCache.BridgePayloadRecord;

            DoBridge doBridge = new DoBridge();

            IDoDataControlObject doBridgeDataControl = doBridge;

            // On false an error is added and null is returned, so a partly built DoBridge never
            // reaches the caller.
            bool bIsValid = doBridgeDataControl.Create(abwBridgePayloadCache, abwBridgePayloadRecord.Current);
            if (!bIsValid)
            {
                SysError.Add("Failed to create DoBridge object!", "Import", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BridgeImportExport\BridgeImportDriver.cs", 48);
                return null;
            }

            DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
            doBridgeDataControl.SetExternalReferenceService(doExternalReferenceService);

            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            doBridgeDataControl.PopulateDomainPayloadMap(doDomainPayloadMap);

            doBridgeDataControl.CreateInternalRelationships(doDomainPayloadMap);

            // The cache is flagged PAYLOAD_NEW only once the domain object is fully built. Any
            // earlier failure returns before the status is set.
            abwBridgePayloadCache.SetStatus(PayloadStatus.PAYLOAD_NEW);

            return doBridge;
        }

        /// <summary>
        /// Returns the freshly loaded cache, not the original, after MergeStatus has been run on it
        /// with the original. If loading fails, MergeStatus is never called and null is returned.
        /// </summary>
        public AbwBridgePayloadCache GetBridgeExchangeRepositoryPayloadCache(AbwBridgePayloadCache abwBridgePayloadCacheOriginal, string sFilePath)
        {
            AbwBridgePayloadCache abwBridgePayloadCacheExchangeRepository = GetBridgePayloadCache(sFilePath);
            if (abwBridgePayloadCacheExchangeRepository == null)
            {
                return null;
            }

            abwBridgePayloadCacheExchangeRepository.MergeStatus(abwBridgePayloadCacheOriginal);

            return abwBridgePayloadCacheExchangeRepository;
        }

        /// <summary>
        /// Returns null if the file is missing, the header fails to load, the file is newer than
        /// supported, conversion fails, the cache cannot be built, or the non-bridge import fails.
        /// The header-load and non-bridge failures add no SysError message here.
        /// </summary>
        public AbwBridgePayloadCache GetBridgePayloadCache(string sFilePath)
        {
            if (!File.Exists(sFilePath))
            {
                SysError.Add("Error importing bridge file!", "GetBridgePayloadCache", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BridgeImportExport\BridgeImportDriver.cs", 87);
                SysError.Add("File not found!", "GetBridgePayloadCache", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BridgeImportExport\BridgeImportDriver.cs", 88);
                return null;
            }

            //
            // Load the import/export header helper...
            //
            BridgeImportExportHeaderHelper importHeaderHelper = new BridgeImportExportHeaderHelper();
            // A false result returns null without adding a message in this method.
            bool bIsValid = importHeaderHelper.Load(sFilePath);
            if (!bIsValid)
            {
                return null;
            }

            //
            // Check the header for errors...
            //

            // Failed version check means we cannot import this bridge file...
            if (importHeaderHelper.HasVersionError)
            {
                // The error check comes before the warning check, so a file carrying both is
                // rejected and never converted.
                SysError.Add("Error importing bridge file!", "GetBridgePayloadCache", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BridgeImportExport\BridgeImportDriver.cs", 101);
                SysError.Add("Bridge is newer than current version!", "GetBridgePayloadCache", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BridgeImportExport\BridgeImportDriver.cs", 102);
                return null;
            }

            // Version Warning means version mismatch occurred, but we can import with a warning...
            if (importHeaderHelper.HasVersionWarning)
            {
                //
                // Perform the version conversion...
                //
                string tempBridgeFileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), @"tempBridgeFile.xml");

                // Conversion output goes to a fixed-name file in the temp folder. The original
                // file on disk is only read.
                CVersionConversionEngine versionConversionEngine = new CVersionConversionEngine();

                string versionConversionDatabaseFilePath = string.Empty;
                // The conversion database is looked up in the application's starting folder.
                versionConversionDatabaseFilePath = System.IO.Path.Combine(SysSecurity.AppStartingPath, "VersionConversionDatabase.xml");

                if (string.IsNullOrWhiteSpace(versionConversionDatabaseFilePath))
                {
                    SysError.Add("Could not find version conversion database!", "GetBridgePayloadCache", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BridgeImportExport\BridgeImportDriver.cs", 123);
                    return null;
                }

                versionConversionEngine.SetVersionConversionDriver(versionConversionDatabaseFilePath);
                // The target is the version the running database requires. Convert reads sFilePath
                // and writes its result to tempBridgeFileName.
                string sTargetVersion = SystemDefines.ABW_DB_REQD_FULL_VERSION;
                int iResult = versionConversionEngine.Convert(sFilePath, sTargetVersion, tempBridgeFileName, null, null);

                bool bPassed = false;
                // Only a result of 0 sets bPassed. Each of 1 to 5 adds its own message, and any
                // other code falls to default, which still fails but adds no message.
                switch (iResult)
                {
                    case 0:
                        bPassed = true;
                        break;
                    case 3:
                        SysError.Add("Version Conversion Failed.", "GetBridgePayloadCache", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BridgeImportExport\BridgeImportDriver.cs", 141);
                        break;
                    case 2:
                        SysError.Add("Version Conversion Failed. Driver Error.", "GetBridgePayloadCache", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BridgeImportExport\BridgeImportDriver.cs", 144);
                        break;
                    case 5:
                        SysError.Add("Version Conversion Failed. Invalid Arguments.", "GetBridgePayloadCache", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BridgeImportExport\BridgeImportDriver.cs", 147);
                        break;
                    case 1:
                        SysError.Add("Version Conversion Failed. No Conversion Available.", "GetBridgePayloadCache", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BridgeImportExport\BridgeImportDriver.cs", 150);
                        break;
                    case 4:
                        SysError.Add("Version Conversion Failed. Unknown Error.", "GetBridgePayloadCache", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BridgeImportExport\BridgeImportDriver.cs", 153);
                        break;
                    default:
                        break;
                }

                if (!bPassed)
                {
                    // This is the only failure path in the method that calls SysError.ReportErrors
                    // before returning null. The other paths only add messages.
                    SysError.ReportErrors();
                    return null;
                }

                // From here on, the converted temp file is imported instead of the caller's file.
                // The caller's own string variable is untouched because the parameter is passed by
                // value.
                sFilePath = tempBridgeFileName;
            }

            // One Import call produces a combined cache holding both the bridge part and the
            // non-bridge part of the file.
            BridgeImportExportDriver importDriver = new BridgeImportExportDriver(m_ImportExportSettings);
            BridgeImportExportCache importExportCache = importDriver.Import(sFilePath);
            if (importExportCache == null)
            {
                SysError.Add("Error creating the Import Export Cache!", "GetBridgePayloadCache", @"E:\BrDR\Release\BrDRRel720\BrDRRel720R1\Source\Domain\BELNETEC.BrDR.Domain.Manager\BridgeImportExport\BridgeImportDriver.cs", 172);
                return null;
            }

            NonBridgePayloadCache nonBridgePayloadCacheFromFile = importExportCache.NonBridgeCache;

            NonBridgeImportHelper nonBridgeImportHelper = new NonBridgeImportHelper();
            NonBridgeImportPayloadCache nonBridgeImportPayloadCache = new NonBridgeImportPayloadCache();
            // Fills nonBridgeImportPayloadCache with the mappings from ids in the file to imported
            // ids, which the remap methods look up. On failure, null is returned with no message
            // added here.
            bIsValid = nonBridgeImportHelper.Import(nonBridgePayloadCacheFromFile, nonBridgeImportPayloadCache);
            if (!bIsValid)
            {
                return null;
            }

            AbwBridgePayloadCache abwBridgePayloadCacheImported = importExportCache.BridgeCache;

            // The bridge cache is changed in place before it is returned.
            PostImportProcess(nonBridgeImportPayloadCache, abwBridgePayloadCacheImported);

            return (abwBridgePayloadCacheImported);
        }

        /// <summary>
        /// The flags are reset first, then parameter and vehicle ids are remapped.
        /// ResetNegativeDatabaseKeys runs last, after every remap has finished.
        /// </summary>
        private void PostImportProcess(NonBridgeImportPayloadCache nonBridgeImportPayloadCache, AbwBridgePayloadCache bridgePayloadCache)
        {
            AbwBridgePayload abwBridgePayload = bridgePayloadCache.BridgePayloadRecord.Current;
            // An imported bridge is always flagged for rating and design. Its bridge-management
            // link, GUID and sync event are cleared, so it is tied to no management record; its
            // creation and modification events are those of the source database, which the file
            // does not carry, and are cleared too.
            abwBridgePayload.BridgeRatingInd = true;
            abwBridgePayload.BridgeDesignInd = true;
            abwBridgePayload.BridgeManagementInd = false;
            abwBridgePayload.BridgeManagementGuid = null;
            abwBridgePayload.BridgeMgmtSyncEventId = null;
            abwBridgePayload.CreationEventId = null;
            abwBridgePayload.LastModifiedEventId = null;

            RemapParameterIds(nonBridgeImportPayloadCache, bridgePayloadCache);

            RemapVehicleIds(nonBridgeImportPayloadCache, bridgePayloadCache);

            bridgePayloadCache.ResetNegativeDatabaseKeys();
        }

        /// <summary>
        /// Rewrites seven parameter-id fields on the bridge record and the agency-type id on each
        /// multimedia record. Each delegate captures its payload, so RemapParameterId can write the
        /// field back without knowing which field it is.
        /// </summary>
        private void RemapParameterIds(NonBridgeImportPayloadCache nonBridgeImportPayloadCache, AbwBridgePayloadCache bridgePayloadCache)
        {
            AbwBridgePayloadRecord abwBridgePayloadRecord = bridgePayloadCache.BridgePayloadRecord;
            AbwBridgePayload abwBridgePayload = abwBridgePayloadRecord.Current;

            // Example: if DistrictParamId is 12 and the import mapped 12 to 305, the field becomes
            // 305. If 12 has no mapping, it becomes null. If it is already null, it stays null.
            RemapParameterId(nonBridgeImportPayloadCache, abwBridgePayload.DistrictParamId, delegate(int? x) { abwBridgePayload.DistrictParamId = x; });
            RemapParameterId(nonBridgeImportPayloadCache, abwBridgePayload.CountyParamId, delegate(int? x) { abwBridgePayload.CountyParamId = x; });
            RemapParameterId(nonBridgeImportPayloadCache, abwBridgePayload.FuncclassParamId, delegate(int? x) { abwBridgePayload.FuncclassParamId = x; });
            RemapParameterId(nonBridgeImportPayloadCache, abwBridgePayload.NhsIndParamId, delegate(int? x) { abwBridgePayload.NhsIndParamId = x; });
            RemapParameterId(nonBridgeImportPayloadCache, abwBridgePayload.AdminareaParamId, delegate(int? x) { abwBridgePayload.AdminareaParamId = x; });
            RemapParameterId(nonBridgeImportPayloadCache, abwBridgePayload.MaintainerParamId, delegate(int? x) { abwBridgePayload.MaintainerParamId = x; });
            RemapParameterId(nonBridgeImportPayloadCache, abwBridgePayload.OwnerParamId, delegate(int? x) { abwBridgePayload.OwnerParamId = x; });

            // Each delegate runs immediately inside RemapParameterId, so the captured payload is
            // always the record of the current pass.
            foreach (AbwMultimediaPayloadRecord abwMultimediaPayloadRecord in bridgePayloadCache.MultimediaPayloadRecordList)
            {
                AbwMultimediaPayload abwMultimediaPayload = abwMultimediaPayloadRecord.Current;
                RemapParameterId(nonBridgeImportPayloadCache, abwMultimediaPayload.AgencyTypeParamId, delegate(int? x) { abwMultimediaPayload.AgencyTypeParamId = x; });
            }
        }

        /// <summary>
        /// A null id leads to no setter call. An id with no mapping is set to null, which drops the
        /// reference rather than keeping an id taken from the file.
        /// </summary>
        private void RemapParameterId(NonBridgeImportPayloadCache nonBridgeImportPayloadCache, int? iParameterId, Action<int?> setParameterIdAction)
        {
            if (iParameterId.HasValue)
            {
                int iNonBridgeId = iParameterId.Value;

                if (nonBridgeImportPayloadCache.ContainsParameterMapping(iNonBridgeId))
                {
                    int iImportedId = nonBridgeImportPayloadCache.GetParameterMapping(iNonBridgeId);
                    setParameterIdAction(iImportedId);
                }
                else
                {
                    setParameterIdAction(null);
                }
            }
        }

        /// <summary>
        /// Vehicle ids are handled differently from parameters. The first unmapped id stops the
        /// loop and empties three vehicle lists instead of nulling one field. Records remapped
        /// before the break are changed, then cleared along with the rest.
        /// </summary>
        private void RemapVehicleIds(NonBridgeImportPayloadCache nonBridgeImportPayloadCache, AbwBridgePayloadCache bridgePayloadCache)
        {
            bool bInvalidVehicleIdFound = false;

            foreach (AbwBridgeSubLrfdDsVehiclePayloadRecord abwBridgeSubLrfdDsVehiclePayloadRecord in bridgePayloadCache.BridgeSubLrfdDsVehiclePayloadRecordList)
            {
                AbwBridgeSubLrfdDsVehiclePayload abwBridgeSubLrfdDsVehiclePayload = abwBridgeSubLrfdDsVehiclePayloadRecord.Current;

                if (abwBridgeSubLrfdDsVehiclePayload.VehicleId.HasValue)
                {
                    // HasValue was checked just above, so the nullable value converted here is
                    // never null.
                    int iNonBridgeId = Convert.ToInt32(abwBridgeSubLrfdDsVehiclePayload.VehicleId);

                    if (nonBridgeImportPayloadCache.ContainsVehicleMapping(iNonBridgeId))
                    {
                        int iImportedId = nonBridgeImportPayloadCache.GetVehicleMapping(iNonBridgeId);

                        abwBridgeSubLrfdDsVehiclePayload.VehicleId = iImportedId;
                    }
                    else
                    {
                        // Example: records carry vehicle ids 7 then 9, and only 7 is mapped, to
                        // 40. The first record becomes 40, the second breaks the loop, and all
                        // three lists below are emptied, including the record just remapped.
                        bInvalidVehicleIdFound = true;
                        break;
                    }
                }
            }

            // When we cannot find the vehicle in the database we need clear out 
            // all related information since we cannot re-create the vehicle which 
            // was removed from the database...
            if (bInvalidVehicleIdFound)
            {
                // The two related vehicle lists are cleared together with the vehicle list itself,
                // so no related entries are left behind.
                bridgePayloadCache.BridgeSubLrfdDsLsVehPayloadRecordList.Clear();
                bridgePayloadCache.BridgeSubLrfdDsvehLoadPayloadRecordList.Clear();
                bridgePayloadCache.BridgeSubLrfdDsVehiclePayloadRecordList.Clear();
            }
        }
    }
}

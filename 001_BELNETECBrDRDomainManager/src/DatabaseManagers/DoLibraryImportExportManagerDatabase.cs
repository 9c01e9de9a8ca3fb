/*
 * Reads library records from the database, writes new ones, and checks names, through 23
 * repository caches, one per library item kind. Every cache is built in the constructor with the
 * base class's OnRepositoryErrorAction, so errors from any of them go to one shared handler. Each
 * retrieve method checks a read privilege and copies the requested IDs. It then queries its cache
 * in batches of at most 100 IDs with an IN filter, marks each returned record's current payload as
 * eLibrary, and returns a read-only list. Each save method rejects null, checks two create
 * privileges, marks the payload as eLibrary and passes it to the cache's Create. The name checks
 * and the two vehicle lookups hand the payload's current values to the matching cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
   /// <summary>
   /// Holds no state except the caches below, which are assigned once in the constructor. Every
   /// override therefore works directly on a cache field and never checks it for null.
   /// </summary>
   internal class DoLibraryImportExportManagerDatabase : DoLibraryImportExportManager
   {
      #region Fields

      /// <summary>
      /// Cache for ConcRailing library rows. Retrieval filters it on conc_railing_id,
      /// SaveLibAppConcRailing creates rows in it, and it answers the Name plus BarrierType
      /// uniqueness check.
      /// </summary>
      private AbwLibConcRailingRepositoryCache m_LibConcRailingRepositoryCache;
      /// <summary>
      /// Cache for StlRailing library rows. Retrieval filters it on stl_railing_id, and it backs
      /// SaveLibAppStlRailing and a uniqueness check on Name alone.
      /// </summary>
      private AbwLibStlRailingRepositoryCache m_LibStlRailingRepositoryCache;
      /// <summary>
      /// Cache for Bolt library rows. Retrieval filters it on lib_bolt_id, and it backs
      /// SaveLibConnBolt and IsLibConnBoltUniqueName.
      /// </summary>
      private AbwLibBoltRepositoryCache m_LibBoltRepositoryCache;
      /// <summary>
      /// Cache for Nail library rows. Retrieval filters it on nail_id, and it backs SaveLibConnNail
      /// and IsLibConnNailUniqueName.
      /// </summary>
      private AbwLibNailRepositoryCache m_LibNailRepositoryCache;
      /// <summary>
      /// Cache for CorrMetalPanel library rows. Retrieval filters it on corr_metal_panel_id, and it
      /// backs SaveLibCorrMetalPanel and its Name check.
      /// </summary>
      private AbwLibCorrMetalPanelRepositoryCache m_LibCorrMetalPanelRepositoryCache;
      /// <summary>
      /// Cache for LfdFactor rows, filtered on lfd_factor_id when retrieved.
      /// </summary>
      private AbwLibLfdFactorRepositoryCache m_LibLfdFactorRepositoryCache;
      /// <summary>
      /// Cache for LrfdFactor rows, filtered on lrfd_factor_id when retrieved.
      /// </summary>
      private AbwLibLrfdFactorRepositoryCache m_LibLrfdFactorRepositoryCache;
      /// <summary>
      /// Cache for LrfrFactor rows, filtered on lrfr_factor_id when retrieved.
      /// </summary>
      private AbwLibLrfrFactorRepositoryCache m_LibLrfrFactorRepositoryCache;
      /// <summary>
      /// Cache for LrfdRangeOfApp rows. Retrieval filters it on lib_lrfd_range_of_app_id.
      /// </summary>
      private AbwLibLrfdRangeOfAppRepositoryCache m_LibLrfdRangeOfAppRepositoryCache;
      /// <summary>
      /// Cache for SubLrfdDsgnSetting rows. Retrieval filters it on lrfd_design_setting_id, a
      /// column name that differs from the type's name.
      /// </summary>
      private AbwLibSubLrfdDsgnSettingRepositoryCache m_LibSubLrfdDsgnSettingRepositoryCache;
      /// <summary>
      /// Cache for MatlConc rows, filtered on conc_id.
      /// </summary>
      private AbwLibMatlConcRepositoryCache m_LibMatlConcRepositoryCache;
      /// <summary>
      /// Cache for MatlPsBar rows, filtered on ps_bar_id.
      /// </summary>
      private AbwLibMatlPsBarRepositoryCache m_LibMatlPsBarRepositoryCache;
      /// <summary>
      /// Cache for MatlPsStrand rows, filtered on matl_ps_strand_id.
      /// </summary>
      private AbwLibMatlPsStrandRepositoryCache m_LibMatlPsStrandRepositoryCache;
      /// <summary>
      /// Cache for MatlStlReinf rows, filtered on stl_reinf_id.
      /// </summary>
      private AbwLibMatlStlReinfRepositoryCache m_LibMatlStlReinfRepositoryCache;
      /// <summary>
      /// Cache for MatlSoil rows, filtered on soil_id.
      /// </summary>
      private AbwLibMatlSoilRepositoryCache m_LibMatlSoilRepositoryCache;
      /// <summary>
      /// Cache for MatlStlStructural rows, filtered on stl_structural_id.
      /// </summary>
      private AbwLibMatlStlStructuralRepositoryCache m_LibMatlStlStructuralRepositoryCache;
      /// <summary>
      /// Cache for MatlTimber rows, filtered on timber_matl_id.
      /// </summary>
      private AbwLibMatlTimberRepositoryCache m_LibMatlTimberRepositoryCache;
      /// <summary>
      /// Cache for MatlWearingSurface rows, filtered on lib_matl_wearing_surface_id.
      /// </summary>
      private AbwLibMatlWearingSurfaceRepositoryCache m_LibMatlWearingSurfaceRepositoryCache;
      /// <summary>
      /// Cache for MatlWeld rows, filtered on lib_matl_weld_id.
      /// </summary>
      private AbwLibMatlWeldRepositoryCache m_LibMatlWeldRepositoryCache;
      /// <summary>
      /// Cache for PsShape rows. Retrieval filters it on ps_shape_id, and its uniqueness check uses
      /// Name together with Year.
      /// </summary>
      private AbwLibPsShapeRepositoryCache m_LibPsShapeRepositoryCache;
      /// <summary>
      /// Cache for StlShape rows. Retrieval filters it on stl_shape_id, and its uniqueness check
      /// also uses Name together with Year.
      /// </summary>
      private AbwLibStlShapeRepositoryCache m_LibStlShapeRepositoryCache;
      /// <summary>
      /// Cache for TimberBeamShape rows. Retrieval filters it on timber_beam_shape_id, and
      /// SaveLibTimberShape and IsLibTimberShapeUniqueName use it too.
      /// </summary>
      private AbwLibTimberBeamShapeRepositoryCache m_LibTimberBeamShapeRepositoryCache;
      /// <summary>
      /// Cache for Vehicle rows. Besides retrieval on vehicle_id, saving and the Name check, this
      /// is the only cache that also serves the data lookup and the unique-name lookup at the end
      /// of the class.
      /// </summary>
      private AbwLibVehicleRepositoryCache m_LibVehicleRepositoryCache;

      #endregion

      #region Constructor

      /// <summary>
      /// base() runs before any cache is made. The body then builds all 23 caches in a fixed order
      /// that nothing in this class depends on. After the constructor no field is reassigned, so
      /// each override always talks to the same cache instance.
      /// </summary>
      public DoLibraryImportExportManagerDatabase()
         : base()
      {
         #region Repository Caches
         // Every cache gets the same OnRepositoryErrorAction from the base class. Changing how
         // repository errors are handled is therefore done once there, not per cache.
         m_LibConcRailingRepositoryCache = new AbwLibConcRailingRepositoryCache(OnRepositoryErrorAction);
         m_LibStlRailingRepositoryCache = new AbwLibStlRailingRepositoryCache(OnRepositoryErrorAction);
         m_LibBoltRepositoryCache = new AbwLibBoltRepositoryCache(OnRepositoryErrorAction);
         m_LibNailRepositoryCache = new AbwLibNailRepositoryCache(OnRepositoryErrorAction);
         m_LibCorrMetalPanelRepositoryCache = new AbwLibCorrMetalPanelRepositoryCache(OnRepositoryErrorAction);
         m_LibLfdFactorRepositoryCache = new AbwLibLfdFactorRepositoryCache(OnRepositoryErrorAction);
         m_LibLrfdFactorRepositoryCache = new AbwLibLrfdFactorRepositoryCache(OnRepositoryErrorAction);
         m_LibLrfrFactorRepositoryCache = new AbwLibLrfrFactorRepositoryCache(OnRepositoryErrorAction);
         m_LibLrfdRangeOfAppRepositoryCache = new AbwLibLrfdRangeOfAppRepositoryCache(OnRepositoryErrorAction);
         m_LibSubLrfdDsgnSettingRepositoryCache = new AbwLibSubLrfdDsgnSettingRepositoryCache(OnRepositoryErrorAction);
         m_LibMatlConcRepositoryCache = new AbwLibMatlConcRepositoryCache(OnRepositoryErrorAction);
         m_LibMatlPsBarRepositoryCache = new AbwLibMatlPsBarRepositoryCache(OnRepositoryErrorAction);
         m_LibMatlPsStrandRepositoryCache = new AbwLibMatlPsStrandRepositoryCache(OnRepositoryErrorAction);
         m_LibMatlStlReinfRepositoryCache = new AbwLibMatlStlReinfRepositoryCache(OnRepositoryErrorAction);
         m_LibMatlSoilRepositoryCache = new AbwLibMatlSoilRepositoryCache(OnRepositoryErrorAction);
         m_LibMatlStlStructuralRepositoryCache = new AbwLibMatlStlStructuralRepositoryCache(OnRepositoryErrorAction);
         m_LibMatlTimberRepositoryCache = new AbwLibMatlTimberRepositoryCache(OnRepositoryErrorAction);
         m_LibMatlWearingSurfaceRepositoryCache = new AbwLibMatlWearingSurfaceRepositoryCache(OnRepositoryErrorAction);
         m_LibMatlWeldRepositoryCache = new AbwLibMatlWeldRepositoryCache(OnRepositoryErrorAction);
         m_LibPsShapeRepositoryCache = new AbwLibPsShapeRepositoryCache(OnRepositoryErrorAction);
         m_LibStlShapeRepositoryCache = new AbwLibStlShapeRepositoryCache(OnRepositoryErrorAction);
         m_LibTimberBeamShapeRepositoryCache = new AbwLibTimberBeamShapeRepositoryCache(OnRepositoryErrorAction);
         // The vehicle cache is created last like the others. FindLibVehicle and
         // FindUniqueNameLibVehicle rely on it being set by the time the object is in use.
         m_LibVehicleRepositoryCache = new AbwLibVehicleRepositoryCache(OnRepositoryErrorAction);
         #endregion
      }

      #endregion

      #region DoLibraryImportExportAbwPayloadManager Overrides

      /// <summary>
      /// Returns ConcRailing library records whose conc_railing_id is among the given IDs, or null
      /// when the read privilege is missing. A null enumerable makes the List&lt;int&gt; copy throw
      /// ArgumentNullException. An empty one skips the loop and returns an empty read-only list
      /// without touching the repository.
      /// </summary>
      public override IReadOnlyList<AbwLibConcRailingPayloadCache> RetrieveAllLibConcRailingPayloadCachesIn(IEnumerable<int> ConcRailingIdEnumerable)
      {
         // Tests the LIB_CONC_RAILING read privilege. Failure gives null rather than an empty
         // list, so callers tell 'denied' from 'nothing found' by null and find the reason in
         // SysError.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            // Builds the message from GetPrivilegeName, so the reported text names the privilege
            // actually tested.
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            // Returns before the IDs are read, so a denied call never enumerates the caller's
            // source.
            return null;
         }

         // Copying once gives indexed access for GetRange and Count. It also means a lazy source
         // is enumerated only a single time, although the loop consults the count on every pass.
         List<int> IdList = new List<int>(ConcRailingIdEnumerable);
         // Collects rows in batch order. Within a batch the order is whatever ReadAllWhere yields,
         // so the result need not follow the order of the input IDs.
         List<AbwLibConcRailingPayloadCache> Caches = new List<AbwLibConcRailingPayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         // Offset of the current batch. The loop always adds the full 100, even after a shorter
         // final batch, and the loop test then ends it. For example, 250 IDs give batches at 0,
         // 100 and 200, then the index reaches 300 and the loop stops.
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // Caps the batch at the IDs still left so GetRange never runs past the end. With 250
            // IDs the third pass takes Math.Min(100, 250 - 200) = 50.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            // GetRange returns a new list holding only this slice, so SubsetIds never sees IDs
            // from other batches.
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // The column name is fixed here and the whole filter string is handed to ReadAllWhere.
            // Capping batches at 100 keeps each IN list to at most 100 values.
            whereClause.Append("conc_railing_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               // Each ID is appended as the text of an int, so the IN list is built from numbers
               // only.
               whereClause.Append(SubsetIds[k]);
               // The separator goes only between items. IDs 4, 9 and 12 produce 'conc_railing_id
               // IN (4, 9, 12)' with no trailing comma.
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            // Closes the list. A batch is never empty here, because the loop only runs while IDs
            // remain, so the filter never ends up as 'IN ()'.
            whereClause.Append(")");
            // Each batch is its own repository read. A repeated ID inside one batch only repeats
            // in the IN list, but one that falls into two different batches can bring the same row
            // back twice.
            IEnumerable<AbwLibConcRailingPayloadCache> someCaches = m_LibConcRailingRepositoryCache.ReadAllWhere(whereClause.ToString());
            // Every record gathered here is set to eLibrary after the loop, whatever LibraryType
            // it was stored with.
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibConcRailingPayloadCache Cache in Caches)
            Cache.LibConcRailingPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of StlRailing records by stl_railing_id through the StlRailing cache. Each
      /// record's current payload is set to eLibrary, and null is returned when the read check
      /// fails.
      /// </summary>
      public override IReadOnlyList<AbwLibStlRailingPayloadCache> RetrieveAllLibStlRailingPayloadCachesIn(IEnumerable<int> StlRailingIdEnumerable)
      {
         // Tests LIB_CONC_RAILING read, the privilege every retrieve method in this class checks.
         // A user without it gets null here as well.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // The ID source is enumerated once here. If it is null, the List constructor throws
         // before any query is made.
         List<int> IdList = new List<int>(StlRailingIdEnumerable);
         List<AbwLibStlRailingPayloadCache> Caches = new List<AbwLibStlRailingPayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // With exactly 100 IDs the first pass takes Math.Min(100, 100) = 100 and the index
            // moves to 100, so a single query covers them all.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filters on stl_railing_id. The IN list is built the same way as for ConcRailing,
            // with ', ' only between IDs.
            whereClause.Append("stl_railing_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // Runs one query per batch through the StlRailing cache. The rows are appended
            // unsorted, in the order the cache returns them.
            IEnumerable<AbwLibStlRailingPayloadCache> someCaches = m_LibStlRailingRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibStlRailingPayloadCache Cache in Caches)
            Cache.LibStlRailingPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;


         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of Bolt records by lib_bolt_id. It returns null on a failed read check and an
      /// empty read-only list for no IDs, and every returned payload is set to eLibrary.
      /// </summary>
      public override IReadOnlyList<AbwLibBoltPayloadCache> RetrieveAllLibBoltPayloadCachesIn(IEnumerable<int> boltIdEnumerable)
      {
         // Read access is gated on LIB_CONC_RAILING, like every retrieve method here.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // Copies the caller's IDs once so the batching below works on a fixed, indexed list.
         List<int> IdList = new List<int>(boltIdEnumerable);
         List<AbwLibBoltPayloadCache> Caches = new List<AbwLibBoltPayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // A single ID gives Math.Min(100, 1) = 1, and the filter becomes 'lib_bolt_id IN (7)'
            // for ID 7.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // The column carries a lib_ prefix that the nail and vehicle columns do not, so each
            // method's text must match its own table.
            whereClause.Append("lib_bolt_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // Reads the matching Bolt rows for this batch only. Rows for IDs that match nothing
            // are simply absent from the result, with no error added.
            IEnumerable<AbwLibBoltPayloadCache> someCaches = m_LibBoltRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibBoltPayloadCache Cache in Caches)
            Cache.LibBoltPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;


         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of Nail records by nail_id, with the same null, empty and eLibrary behaviour
      /// as the other retrieve methods.
      /// </summary>
      public override IReadOnlyList<AbwLibNailPayloadCache> RetrieveAllLibNailPayloadCachesIn(IEnumerable<int> nailIdEnumerable)
      {
         // Gated on the LIB_CONC_RAILING read privilege.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // Materialises the IDs so Count stays fixed while batches are cut from the list.
         List<int> IdList = new List<int>(nailIdEnumerable);
         List<AbwLibNailPayloadCache> Caches = new List<AbwLibNailPayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // With 101 IDs the first pass takes 100 and the second takes Math.Min(100, 101 - 100)
            // = 1, so two queries are issued.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filter column for the Nail table.
            whereClause.Append("nail_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // One query per batch against the Nail cache.
            IEnumerable<AbwLibNailPayloadCache> someCaches = m_LibNailRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibNailPayloadCache Cache in Caches)
            Cache.LibNailPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of CorrMetalPanel records by corr_metal_panel_id.
      /// </summary>
      public override IReadOnlyList<AbwLibCorrMetalPanelPayloadCache> RetrieveAllLibCorrMetalPanelPayloadCachesIn(IEnumerable<int> corrMetalPanelIdEnumerable)
      {
         // Gated on the LIB_CONC_RAILING read privilege. Null is returned before the IDs are
         // touched.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // With zero IDs the loop never runs, so no query is sent and the caller gets an empty
         // read-only list, not null.
         List<int> IdList = new List<int>(corrMetalPanelIdEnumerable);
         List<AbwLibCorrMetalPanelPayloadCache> Caches = new List<AbwLibCorrMetalPanelPayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // Bounds the slice so the last batch is only as long as the IDs that remain.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filter column for the CorrMetalPanel table.
            whereClause.Append("corr_metal_panel_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // Collects this batch's CorrMetalPanel rows.
            IEnumerable<AbwLibCorrMetalPanelPayloadCache> someCaches = m_LibCorrMetalPanelRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibCorrMetalPanelPayloadCache Cache in Caches)
            Cache.LibCorrMetalPanelPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of LfdFactor records by lfd_factor_id.
      /// </summary>
      public override IReadOnlyList<AbwLibLfdFactorPayloadCache> RetrieveAllLibLfdFactorPayloadCachesIn(IEnumerable<int> lfdFactorIdEnumerable)
      {
         // Gated on LIB_CONC_RAILING read.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // Fixes the ID list before batching.
         List<int> IdList = new List<int>(lfdFactorIdEnumerable);
         List<AbwLibLfdFactorPayloadCache> Caches = new List<AbwLibLfdFactorPayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // With 300 IDs each of three passes takes 100. The index then reaches 300 and the loop
            // ends without a fourth query.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filter column for the LfdFactor table.
            whereClause.Append("lfd_factor_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // One LfdFactor query per batch of at most 100 IDs.
            IEnumerable<AbwLibLfdFactorPayloadCache> someCaches = m_LibLfdFactorRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibLfdFactorPayloadCache Cache in Caches)
            Cache.LibLfdFactorPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of LrfdFactor records by lrfd_factor_id.
      /// </summary>
      public override IReadOnlyList<AbwLibLrfdFactorPayloadCache> RetrieveAllLibLrfdFactorPayloadCachesIn(IEnumerable<int> lrfdFactorIdEnumerable)
      {
         // Gated on LIB_CONC_RAILING read.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // Fixes the ID list before batching.
         List<int> IdList = new List<int>(lrfdFactorIdEnumerable);
         List<AbwLibLrfdFactorPayloadCache> Caches = new List<AbwLibLrfdFactorPayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // With 199 IDs the first pass takes 100 and the second takes Math.Min(100, 99) = 99.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filter column for the LrfdFactor table.
            whereClause.Append("lrfd_factor_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // One LrfdFactor query per batch.
            IEnumerable<AbwLibLrfdFactorPayloadCache> someCaches = m_LibLrfdFactorRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibLrfdFactorPayloadCache Cache in Caches)
            Cache.LibLrfdFactorPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of LrfrFactor records by lrfr_factor_id.
      /// </summary>
      public override IReadOnlyList<AbwLibLrfrFactorPayloadCache> RetrieveAllLibLrfrFactorPayloadCachesIn(IEnumerable<int> lrfrFactorIdEnumerable)
      {
         // Gated on LIB_CONC_RAILING read.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // Fixes the ID list before batching.
         List<int> IdList = new List<int>(lrfrFactorIdEnumerable);
         List<AbwLibLrfrFactorPayloadCache> Caches = new List<AbwLibLrfrFactorPayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // Five IDs fit in one pass, and the filter reads like 'lrfr_factor_id IN (1, 2, 3, 4,
            // 5)'.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filter column for the LrfrFactor table.
            whereClause.Append("lrfr_factor_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // One LrfrFactor query per batch.
            IEnumerable<AbwLibLrfrFactorPayloadCache> someCaches = m_LibLrfrFactorRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibLrfrFactorPayloadCache Cache in Caches)
            Cache.LibLrfrFactorPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of LrfdRangeOfApp records by lib_lrfd_range_of_app_id.
      /// </summary>
      public override IReadOnlyList<AbwLibLrfdRangeOfAppPayloadCache> RetrieveAllLibLrfdRangeOfAppPayloadCachesIn(IEnumerable<int> libLrfdRangeOfAppIdEnumerable)
      {
         // Gated on LIB_CONC_RAILING read.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // Fixes the ID list before batching.
         List<int> IdList = new List<int>(libLrfdRangeOfAppIdEnumerable);
         List<AbwLibLrfdRangeOfAppPayloadCache> Caches = new List<AbwLibLrfdRangeOfAppPayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // A list of 1000 IDs becomes ten queries of 100 each. The number of round trips grows
            // with the ID count divided by 100, rounded up.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filter column for the LrfdRangeOfApp table.
            whereClause.Append("lib_lrfd_range_of_app_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // One LrfdRangeOfApp query per batch.
            IEnumerable<AbwLibLrfdRangeOfAppPayloadCache> someCaches = m_LibLrfdRangeOfAppRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibLrfdRangeOfAppPayloadCache Cache in Caches)
            Cache.LibLrfdRangeOfAppPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of SubLrfdDsgnSetting records, keyed by lrfd_design_setting_id.
      /// </summary>
      public override IReadOnlyList<AbwLibSubLrfdDsgnSettingPayloadCache> RetrieveAllLibSubLrfdDsgnSettingPPayloadCachesIn(IEnumerable<int> lrfdDesignSettingIdEnumerable)
      {
         // Gated on LIB_CONC_RAILING read.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // Fixes the ID list before batching.
         List<int> IdList = new List<int>(lrfdDesignSettingIdEnumerable);
         List<AbwLibSubLrfdDsgnSettingPayloadCache> Caches = new List<AbwLibSubLrfdDsgnSettingPayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // Two IDs, 3 and 8, fit in one pass and give 'lrfd_design_setting_id IN (3, 8)'.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filters on lrfd_design_setting_id. The name does not follow the type name, so a
            // table rename must be made here by hand.
            whereClause.Append("lrfd_design_setting_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // One SubLrfdDsgnSetting query per batch.
            IEnumerable<AbwLibSubLrfdDsgnSettingPayloadCache> someCaches = m_LibSubLrfdDsgnSettingRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibSubLrfdDsgnSettingPayloadCache Cache in Caches)
            Cache.LibSubLrfdDsgnSettingPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of MatlConc records by conc_id.
      /// </summary>
      public override IReadOnlyList<AbwLibMatlConcPayloadCache> RetrieveAllLibMatlConcPayloadCachesIn(IEnumerable<int> concIdEnumerable)
      {
         // Gated on LIB_CONC_RAILING read.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // Fixes the ID list before batching.
         List<int> IdList = new List<int>(concIdEnumerable);
         List<AbwLibMatlConcPayloadCache> Caches = new List<AbwLibMatlConcPayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // With 150 IDs the passes take 100 and then Math.Min(100, 50) = 50.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filter column for the MatlConc table.
            whereClause.Append("conc_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // One MatlConc query per batch.
            IEnumerable<AbwLibMatlConcPayloadCache> someCaches = m_LibMatlConcRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibMatlConcPayloadCache Cache in Caches)
            Cache.LibMatlConcPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of MatlPsBar records by ps_bar_id.
      /// </summary>
      public override IReadOnlyList<AbwLibMatlPsBarPayloadCache> RetrieveAllLibMatlPsBarPayloadCachesIn(IEnumerable<int> psBarIdEnumerable)
      {
         // Gated on LIB_CONC_RAILING read.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // Keeps duplicates as given. For IDs [5, 5] the single batch filters 'ps_bar_id IN (5,
         // 5)'.
         List<int> IdList = new List<int>(psBarIdEnumerable);
         List<AbwLibMatlPsBarPayloadCache> Caches = new List<AbwLibMatlPsBarPayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // Bounds the slice to the IDs that remain.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filter column for the MatlPsBar table.
            whereClause.Append("ps_bar_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // One MatlPsBar query per batch.
            IEnumerable<AbwLibMatlPsBarPayloadCache> someCaches = m_LibMatlPsBarRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibMatlPsBarPayloadCache Cache in Caches)
            Cache.LibMatlPsBarPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of MatlPsStrand records by matl_ps_strand_id.
      /// </summary>
      public override IReadOnlyList<AbwLibMatlPsStrandPayloadCache> RetrieveAllLibMatlPsStrandPayloadCachesIn(IEnumerable<int> psStrandIdEnumerable)
      {
         // Gated on LIB_CONC_RAILING read.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // Fixes the ID list before batching.
         List<int> IdList = new List<int>(psStrandIdEnumerable);
         List<AbwLibMatlPsStrandPayloadCache> Caches = new List<AbwLibMatlPsStrandPayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // With 201 IDs the passes take 100, 100 and then 1, so three queries are issued.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filter column for the MatlPsStrand table.
            whereClause.Append("matl_ps_strand_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // One MatlPsStrand query per batch.
            IEnumerable<AbwLibMatlPsStrandPayloadCache> someCaches = m_LibMatlPsStrandRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibMatlPsStrandPayloadCache Cache in Caches)
            Cache.LibMatlPsStrandPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of MatlStlReinf records by stl_reinf_id.
      /// </summary>
      public override IReadOnlyList<AbwLibMatlStlReinfPayloadCache> RetrieveAllLibMatlStlReinfPayloadCachesIn(IEnumerable<int> stlReinfIdEnumerable)
      {
         // Gated on LIB_CONC_RAILING read. A denied user gets null even if the ID source is null.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // A null source throws here, after the privilege check has passed.
         List<int> IdList = new List<int>(stlReinfIdEnumerable);
         List<AbwLibMatlStlReinfPayloadCache> Caches = new List<AbwLibMatlStlReinfPayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // Bounds the slice to the IDs that remain.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filter column for the MatlStlReinf table.
            whereClause.Append("stl_reinf_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // One MatlStlReinf query per batch.
            IEnumerable<AbwLibMatlStlReinfPayloadCache> someCaches = m_LibMatlStlReinfRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibMatlStlReinfPayloadCache Cache in Caches)
            Cache.LibMatlStlReinfPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of MatlSoil records by soil_id.
      /// </summary>
      public override IReadOnlyList<AbwLibMatlSoilPayloadCache> RetrieveAllLibMatlSoilPayloadCachesIn(IEnumerable<int> soilIdEnumerable)
      {
         // Gated on LIB_CONC_RAILING read.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // Fixes the ID list before batching.
         List<int> IdList = new List<int>(soilIdEnumerable);
         List<AbwLibMatlSoilPayloadCache> Caches = new List<AbwLibMatlSoilPayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // With 99 IDs, Math.Min(100, 99) = 99 takes everything in one pass.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filter column for the MatlSoil table.
            whereClause.Append("soil_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // One MatlSoil query per batch.
            IEnumerable<AbwLibMatlSoilPayloadCache> someCaches = m_LibMatlSoilRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibMatlSoilPayloadCache Cache in Caches)
            Cache.LibMatlSoilPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of MatlStlStructural records by stl_structural_id.
      /// </summary>
      public override IReadOnlyList<AbwLibMatlStlStructuralPayloadCache> RetrieveAllLibMatlStlStructuralPayloadCachesIn(IEnumerable<int> stlStructuralIdEnumerable)
      {
         // Gated on LIB_CONC_RAILING read.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // Fixes the ID list before batching.
         List<int> IdList = new List<int>(stlStructuralIdEnumerable);
         List<AbwLibMatlStlStructuralPayloadCache> Caches = new List<AbwLibMatlStlStructuralPayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // With 400 IDs, four full passes of 100 run.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filter column for the MatlStlStructural table.
            whereClause.Append("stl_structural_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // One MatlStlStructural query per batch.
            IEnumerable<AbwLibMatlStlStructuralPayloadCache> someCaches = m_LibMatlStlStructuralRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibMatlStlStructuralPayloadCache Cache in Caches)
            Cache.LibMatlStlStructuralPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of MatlTimber records by timber_matl_id.
      /// </summary>
      public override IReadOnlyList<AbwLibMatlTimberPayloadCache> RetrieveAllLibMatlTimberPayloadCachesIn(IEnumerable<int> timberMatlIdEnumerable)
      {
         // Gated on LIB_CONC_RAILING read.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // Fixes the ID list before batching.
         List<int> IdList = new List<int>(timberMatlIdEnumerable);
         List<AbwLibMatlTimberPayloadCache> Caches = new List<AbwLibMatlTimberPayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // With 250 IDs the passes take 100, 100 and 50.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filters on timber_matl_id, with the word order reversed relative to the type name.
            whereClause.Append("timber_matl_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // One MatlTimber query per batch.
            IEnumerable<AbwLibMatlTimberPayloadCache> someCaches = m_LibMatlTimberRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibMatlTimberPayloadCache Cache in Caches)
            Cache.LibMatlTimberPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of MatlWearingSurface records by lib_matl_wearing_surface_id.
      /// </summary>
      public override IReadOnlyList<AbwLibMatlWearingSurfacePayloadCache> RetrieveAllLibMatlWearingSurfacePayloadCachesIn(IEnumerable<int> wearingSurfaceIdEnumerable)
      {
         // Gated on LIB_CONC_RAILING read.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // Fixes the ID list before batching.
         List<int> IdList = new List<int>(wearingSurfaceIdEnumerable);
         List<AbwLibMatlWearingSurfacePayloadCache> Caches = new List<AbwLibMatlWearingSurfacePayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // With 120 IDs the passes take 100 and then 20.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filter column for the MatlWearingSurface table.
            whereClause.Append("lib_matl_wearing_surface_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // One MatlWearingSurface query per batch.
            IEnumerable<AbwLibMatlWearingSurfacePayloadCache> someCaches = m_LibMatlWearingSurfaceRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibMatlWearingSurfacePayloadCache Cache in Caches)
            Cache.LibMatlWearingSurfacePayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of MatlWeld records by lib_matl_weld_id.
      /// </summary>
      public override IReadOnlyList<AbwLibMatlWeldPayloadCache> RetrieveAllLibMatlWeldPayloadCachesIn(IEnumerable<int> weldIdEnumerable)
      {
         // Gated on LIB_CONC_RAILING read.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // Fixes the ID list before batching.
         List<int> IdList = new List<int>(weldIdEnumerable);
         List<AbwLibMatlWeldPayloadCache> Caches = new List<AbwLibMatlWeldPayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // Three IDs fit in one pass.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filter column for the MatlWeld table.
            whereClause.Append("lib_matl_weld_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // One MatlWeld query per batch.
            IEnumerable<AbwLibMatlWeldPayloadCache> someCaches = m_LibMatlWeldRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibMatlWeldPayloadCache Cache in Caches)
            Cache.LibMatlWeldPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of PsShape records by ps_shape_id.
      /// </summary>
      public override IReadOnlyList<AbwLibPsShapePayloadCache> RetrieveAllLibPsShapePayloadCachesIn(IEnumerable<int> psShapeIdEnumerable)
      {
         // Gated on LIB_CONC_RAILING read.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // Fixes the ID list before batching.
         List<int> IdList = new List<int>(psShapeIdEnumerable);
         List<AbwLibPsShapePayloadCache> Caches = new List<AbwLibPsShapePayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // With 500 IDs, five full passes run.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filter column for the PsShape table.
            whereClause.Append("ps_shape_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // One PsShape query per batch.
            IEnumerable<AbwLibPsShapePayloadCache> someCaches = m_LibPsShapeRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibPsShapePayloadCache Cache in Caches)
            Cache.LibPsShapePayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of StlShape records by stl_shape_id.
      /// </summary>
      public override IReadOnlyList<AbwLibStlShapePayloadCache> RetrieveAllLibStlShapePayloadCachesIn(IEnumerable<int> stlShapeIdEnumerable)
      {
         // Gated on LIB_CONC_RAILING read.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // Fixes the ID list before batching.
         List<int> IdList = new List<int>(stlShapeIdEnumerable);
         List<AbwLibStlShapePayloadCache> Caches = new List<AbwLibStlShapePayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // With 101 IDs the second pass takes just the one ID that remains.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filter column for the StlShape table.
            whereClause.Append("stl_shape_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // One StlShape query per batch.
            IEnumerable<AbwLibStlShapePayloadCache> someCaches = m_LibStlShapeRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibStlShapePayloadCache Cache in Caches)
            Cache.LibStlShapePayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of TimberBeamShape records by timber_beam_shape_id.
      /// </summary>
      public override IReadOnlyList<AbwLibTimberBeamShapePayloadCache> RetrieveAllLibTimberBeamShapePayloadCachesIn(IEnumerable<int> timberbeamShapeIdEnumerable)
      {
         // Gated on LIB_CONC_RAILING read.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // With no IDs the loop is skipped and an empty read-only list comes back.
         List<int> IdList = new List<int>(timberbeamShapeIdEnumerable);
         List<AbwLibTimberBeamShapePayloadCache> Caches = new List<AbwLibTimberBeamShapePayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // Bounds the slice to the IDs that remain.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filter column for the TimberBeamShape table.
            whereClause.Append("timber_beam_shape_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // One TimberBeamShape query per batch.
            IEnumerable<AbwLibTimberBeamShapePayloadCache> someCaches = m_LibTimberBeamShapeRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibTimberBeamShapePayloadCache Cache in Caches)
            Cache.LibTimberBeamShapePayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      /// <summary>
      /// Batched read of Vehicle records by vehicle_id. Its result feeds the same eLibrary stamping
      /// as every other retrieve method.
      /// </summary>
      public override IReadOnlyList<AbwLibVehiclePayloadCache> RetrieveAllLibVehiclePayloadCachesIn(IEnumerable<int> vehicleIdEnumerable)
      {
         // Gated on LIB_CONC_RAILING read.
         if (!SysSecurity.CanRead(SysSecurity.LIB_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " read privilege");
            return null;
         }

         // Fixes the ID list before batching.
         List<int> IdList = new List<int>(vehicleIdEnumerable);
         List<AbwLibVehiclePayloadCache> Caches = new List<AbwLibVehiclePayloadCache>();

         // Set up row increment
         //
         int iRowsAtATime = 100;
         int iRowIndex = 0;

         // Loop until all records are processed
         //
         while (iRowIndex < IdList.Count)
         {
            // Grab subset of IDs from the master list
            //
            List<int> SubsetIds = new List<int>();
            // With 230 IDs the passes take 100, 100 and 30.
            int iRowsWithinRange = Math.Min(iRowsAtATime, IdList.Count - iRowIndex);
            SubsetIds.AddRange(IdList.GetRange(iRowIndex, iRowsWithinRange));

            // Pull all specified IDs
            //
            StringBuilder whereClause = new StringBuilder();
            // Filter column for the Vehicle table.
            whereClause.Append("vehicle_id IN (");
            for (int k = 0; k < SubsetIds.Count; k++)
            {
               whereClause.Append(SubsetIds[k]);
               if (k < SubsetIds.Count - 1)
                  whereClause.Append(", ");
            }
            whereClause.Append(")");
            // One Vehicle query per batch.
            IEnumerable<AbwLibVehiclePayloadCache> someCaches = m_LibVehicleRepositoryCache.ReadAllWhere(whereClause.ToString());
            Caches.AddRange(someCaches);

            // Advance the row counter
            //
            iRowIndex += iRowsAtATime;
         }

         // Assign library type to Library 
         //
         foreach (AbwLibVehiclePayloadCache Cache in Caches)
            Cache.LibVehiclePayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Return a read-only version of the collection
         //
         return Caches.AsReadOnly();
      }

      // Save
      //
      public override bool SaveLibAppConcRailing(AbwLibConcRailingPayloadCache payloadCache)
      {
         // Creates a ConcRailing library row from the record's current payload. A null cache
         // returns false without adding to SysError, so a false result may carry no message.
         if (payloadCache == null)
            return false;

         // Needs both LIB_CONC_RAILING and APP_CONC_RAILING create rights. Missing either one
         // fails the save, and the message names both.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Set before Create so the row is written as a library item whatever LibraryType the
         // payload held. The change stays on the caller's payload even if Create then fails.
         payloadCache.LibConcRailingPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Returns Create's own result. No extra message is added here when it is false.
         return m_LibConcRailingRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibAppConcRailingUniqueNameByType(AbwLibConcRailingPayloadCache payloadCache)
      {
         // No privilege check is made. A null cache returns false, which looks the same to the
         // caller as 'name taken'.
         if (payloadCache == null)
            return false;

         // Only the record's Current payload is consulted.
         AbwLibConcRailingPayload aAbwLibConcRailingPayload = payloadCache.LibConcRailingPayloadRecord.Current;

         // Uniqueness is judged on Name together with BarrierType rather than Name alone, and 0 is
         // passed as the last argument.
         return m_LibConcRailingRepositoryCache.IsUniqueNameByType(aAbwLibConcRailingPayload.Name,
                                                         aAbwLibConcRailingPayload.BarrierType,
                                                         0);
      }

      // Save
      //
      public override bool SaveLibAppStlRailing(AbwLibStlRailingPayloadCache payloadCache)
      {
         // Saves a StlRailing library row. Null returns false with no SysError entry.
         if (payloadCache == null)
            return false;

         // Needs LIB_CONC_RAILING and APP_CONC_RAILING create rights together.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Marks the payload eLibrary before it is written. The change persists on the caller's
         // object either way.
         payloadCache.LibStlRailingPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         // Returns the cache's Create result as is.
         return m_LibStlRailingRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibAppStlRailingUniqueName(AbwLibStlRailingPayloadCache payloadCache)
      {
         // Null returns false, the same as a clash. No privilege is checked.
         if (payloadCache == null)
            return false;

         AbwLibStlRailingPayload aAbwLibStlRailingPayload = payloadCache.LibStlRailingPayloadRecord.Current;

         // Name-only check with a literal 0 as the second argument.
         return m_LibStlRailingRepositoryCache.IsUniqueName(aAbwLibStlRailingPayload.Name,
                                                            0);
      }

      // Save
      //
      public override bool SaveLibConnBolt(AbwLibBoltPayloadCache payloadCache)
      {
         // Saves a Bolt library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Both create rights are required, and the message lists both privilege names.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibBoltPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibBoltRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibConnBoltUniqueName(AbwLibBoltPayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibBoltPayload aAbwLibBoltPayload = payloadCache.LibBoltPayloadRecord.Current;

         // Checks the current payload's Name, passing 0.
         return m_LibBoltRepositoryCache.IsUniqueName(aAbwLibBoltPayload.Name,
                                                      0);
      }

      // Save
      //
      public override bool SaveLibConnNail(AbwLibNailPayloadCache payloadCache)
      {
         // Saves a Nail library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Requires both create rights.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibNailPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibNailRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibConnNailUniqueName(AbwLibNailPayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibNailPayload aAbwLibNailPayload = payloadCache.LibNailPayloadRecord.Current;

         // Checks the current payload's Name, passing 0.
         return m_LibNailRepositoryCache.IsUniqueName(aAbwLibNailPayload.Name,
                                                      0);
      }

      // Save
      //
      public override bool SaveLibCorrMetalPanel(AbwLibCorrMetalPanelPayloadCache payloadCache)
      {
         // Saves a CorrMetalPanel library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Requires both create rights.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibCorrMetalPanelPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibCorrMetalPanelRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibCorrMetalPanelUniqueName(AbwLibCorrMetalPanelPayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibCorrMetalPanelPayload aAbwLibCorrMetalPanelPayload = payloadCache.LibCorrMetalPanelPayloadRecord.Current;

         // Checks the current payload's Name, passing 0.
         return m_LibCorrMetalPanelRepositoryCache.IsUniqueName(aAbwLibCorrMetalPanelPayload.Name,
                                                      0);
      }

      // Save
      //
      public override bool SaveLibLfdFactor(AbwLibLfdFactorPayloadCache payloadCache)
      {
         // Saves an LfdFactor library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Requires both create rights.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibLfdFactorPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibLfdFactorRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibLfdFactorUniqueName(AbwLibLfdFactorPayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibLfdFactorPayload aAbwLibLfdFactorPayload = payloadCache.LibLfdFactorPayloadRecord.Current;

         // Checks the current payload's Name, passing 0.
         return m_LibLfdFactorRepositoryCache.IsUniqueName(aAbwLibLfdFactorPayload.Name,
                                                           0);
      }

      // Save
      //
      public override bool SaveLibLrfdFactor(AbwLibLrfdFactorPayloadCache payloadCache)
      {
         // Saves an LrfdFactor library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Requires both create rights.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibLrfdFactorPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibLrfdFactorRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibLrfdFactorUniqueName(AbwLibLrfdFactorPayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibLrfdFactorPayload aAbwLibLrfdFactorPayload = payloadCache.LibLrfdFactorPayloadRecord.Current;

         // Checks the current payload's Name, passing 0.
         return m_LibLrfdFactorRepositoryCache.IsUniqueName(aAbwLibLrfdFactorPayload.Name,
                                                           0);
      }

      // Save
      //
      public override bool SaveLibLrfrFactor(AbwLibLrfrFactorPayloadCache payloadCache)
      {
         // Saves an LrfrFactor library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Requires both create rights.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibLrfrFactorPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibLrfrFactorRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibLrfrFactorUniqueName(AbwLibLrfrFactorPayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibLrfrFactorPayload aAbwLibLrfrFactorPayload = payloadCache.LibLrfrFactorPayloadRecord.Current;

         // Checks the current payload's Name, passing 0.
         return m_LibLrfrFactorRepositoryCache.IsUniqueName(aAbwLibLrfrFactorPayload.Name,
                                                           0);
      }

      // Save
      //
      public override bool SaveLibLrfdRangeOfApp(AbwLibLrfdRangeOfAppPayloadCache payloadCache)
      {
         // Saves an LrfdRangeOfApp library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Requires both create rights.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibLrfdRangeOfAppPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibLrfdRangeOfAppRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibLrfdRangeOfAppUniqueName(AbwLibLrfdRangeOfAppPayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibLrfdRangeOfAppPayload aAbwLibLrfdRangeOfAppPayload = payloadCache.LibLrfdRangeOfAppPayloadRecord.Current;

         // Checks the current payload's Name, passing 0.
         return m_LibLrfdRangeOfAppRepositoryCache.IsUniqueName(aAbwLibLrfdRangeOfAppPayload.Name,
                                                           0);
      }

      // Save
      //
      public override bool SaveLibSubLrfdDsgnSetting(AbwLibSubLrfdDsgnSettingPayloadCache payloadCache)
      {
         // Saves a SubLrfdDsgnSetting library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Requires both create rights.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibSubLrfdDsgnSettingPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibSubLrfdDsgnSettingRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibSubLrfdDsgnSettingUniqueName(AbwLibSubLrfdDsgnSettingPayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibSubLrfdDsgnSettingPayload aAbwLibSubLrfdDsgnSettingPayload = payloadCache.LibSubLrfdDsgnSettingPayloadRecord.Current;

         // Checks the current payload's Name, passing 0.
         return m_LibSubLrfdDsgnSettingRepositoryCache.IsUniqueName(aAbwLibSubLrfdDsgnSettingPayload.Name,
                                                           0);
      }

      // Save
      //
      public override bool SaveLibMatlConc(AbwLibMatlConcPayloadCache payloadCache)
      {
         // Saves a MatlConc library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Requires both create rights.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibMatlConcPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibMatlConcRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibMatlConcUniqueName(AbwLibMatlConcPayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibMatlConcPayload aAbwLibMatlConcPayload = payloadCache.LibMatlConcPayloadRecord.Current;

         // Checks the current payload's Name, passing 0.
         return m_LibMatlConcRepositoryCache.IsUniqueName(aAbwLibMatlConcPayload.Name,
                                                           0);
      }

      // Save
      //
      public override bool SaveLibMatlPsBar(AbwLibMatlPsBarPayloadCache payloadCache)
      {
         // Saves a MatlPsBar library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Requires both create rights.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibMatlPsBarPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibMatlPsBarRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibMatlPsBarUniqueName(AbwLibMatlPsBarPayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibMatlPsBarPayload aAbwLibMatlPsBarPayload = payloadCache.LibMatlPsBarPayloadRecord.Current;

         // Checks the current payload's Name, passing 0.
         return m_LibMatlPsBarRepositoryCache.IsUniqueName(aAbwLibMatlPsBarPayload.Name,
                                                           0);
      }

      // Save
      //
      public override bool SaveLibMatlPsStrand(AbwLibMatlPsStrandPayloadCache payloadCache)
      {
         // Saves a MatlPsStrand library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Requires both create rights.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibMatlPsStrandPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibMatlPsStrandRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibMatlPsStrandUniqueName(AbwLibMatlPsStrandPayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibMatlPsStrandPayload aAbwLibMatlPsStrandPayload = payloadCache.LibMatlPsStrandPayloadRecord.Current;

         // Checks the current payload's Name, passing 0.
         return m_LibMatlPsStrandRepositoryCache.IsUniqueName(aAbwLibMatlPsStrandPayload.Name,
                                                           0);
      }

      // Save
      //
      public override bool SaveLibMatlStlReinf(AbwLibMatlStlReinfPayloadCache payloadCache)
      {
         // Saves a MatlStlReinf library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Requires both create rights.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibMatlStlReinfPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibMatlStlReinfRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibMatlStlReinfUniqueName(AbwLibMatlStlReinfPayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibMatlStlReinfPayload aAbwLibMatlStlReinfPayload = payloadCache.LibMatlStlReinfPayloadRecord.Current;

         // Checks the current payload's Name, passing 0.
         return m_LibMatlStlReinfRepositoryCache.IsUniqueName(aAbwLibMatlStlReinfPayload.Name,
                                                           0);
      }

      // Save
      //
      public override bool SaveLibMatlSoil(AbwLibMatlSoilPayloadCache payloadCache)
      {
         // Saves a MatlSoil library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Requires both create rights.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibMatlSoilPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibMatlSoilRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibMatlSoilUniqueName(AbwLibMatlSoilPayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibMatlSoilPayload aAbwLibMatlSoilPayload = payloadCache.LibMatlSoilPayloadRecord.Current;

         // Checks the current payload's Name, passing 0.
         return m_LibMatlSoilRepositoryCache.IsUniqueName(aAbwLibMatlSoilPayload.Name,
                                                           0);
      }

      // Save
      //
      public override bool SaveLibMatlStlStructural(AbwLibMatlStlStructuralPayloadCache payloadCache)
      {
         // Saves a MatlStlStructural library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Requires both create rights.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibMatlStlStructuralPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibMatlStlStructuralRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibMatlStlStructuralUniqueName(AbwLibMatlStlStructuralPayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibMatlStlStructuralPayload aAbwLibMatlStlStructuralPayload = payloadCache.LibMatlStlStructuralPayloadRecord.Current;

         // Checks the current payload's Name, passing 0.
         return m_LibMatlStlStructuralRepositoryCache.IsUniqueName(aAbwLibMatlStlStructuralPayload.Name,
                                                           0);
      }

      // Save
      //
      public override bool SaveLibMatlTimber(AbwLibMatlTimberPayloadCache payloadCache)
      {
         // Saves a MatlTimber library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Requires both create rights.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibMatlTimberPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibMatlTimberRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibMatlTimberUniqueName(AbwLibMatlTimberPayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibMatlTimberPayload aAbwLibMatlTimberPayload = payloadCache.LibMatlTimberPayloadRecord.Current;

         // Checks the current payload's Name, passing 0.
         return m_LibMatlTimberRepositoryCache.IsUniqueName(aAbwLibMatlTimberPayload.Name,
                                                           0);
      }

      // Save
      //
      public override bool SaveLibMatlWearingSurface(AbwLibMatlWearingSurfacePayloadCache payloadCache)
      {
         // Saves a MatlWearingSurface library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Requires both create rights.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibMatlWearingSurfacePayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibMatlWearingSurfaceRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibMatlWearingSurfaceUniqueName(AbwLibMatlWearingSurfacePayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibMatlWearingSurfacePayload aAbwLibMatlWearingSurfacePayload = payloadCache.LibMatlWearingSurfacePayloadRecord.Current;

         // Checks the current payload's Name, passing 0.
         return m_LibMatlWearingSurfaceRepositoryCache.IsUniqueName(aAbwLibMatlWearingSurfacePayload.Name,
                                                           0);
      }

      // Save
      //
      public override bool SaveLibMatlWeld(AbwLibMatlWeldPayloadCache payloadCache)
      {
         // Saves a MatlWeld library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Requires both create rights.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibMatlWeldPayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibMatlWeldRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibMatlWeldUniqueName(AbwLibMatlWeldPayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibMatlWeldPayload aAbwLibMatlWeldPayload = payloadCache.LibMatlWeldPayloadRecord.Current;

         // Checks the current payload's Name, passing 0.
         return m_LibMatlWeldRepositoryCache.IsUniqueName(aAbwLibMatlWeldPayload.Name,
                                                           0);
      }

      // Save
      //
      public override bool SaveLibPsShape(AbwLibPsShapePayloadCache payloadCache)
      {
         // Saves a PsShape library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Requires both create rights.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibPsShapePayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibPsShapeRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibPsShapeUniqueNameAndYear(AbwLibPsShapePayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibPsShapePayload aAbwLibPsShapePayload = payloadCache.LibPsShapePayloadRecord.Current;

         // Uniqueness here is judged on Name together with Year, so both fields of the current
         // payload must be filled before the check is meaningful. 0 is passed last.
         return m_LibPsShapeRepositoryCache.IsUniqueNameAndYear(aAbwLibPsShapePayload.Name,
                                                                aAbwLibPsShapePayload.Year,
                                                                0);
      }

      // Save
      //
      public override bool SaveLibStlShape(AbwLibStlShapePayloadCache payloadCache)
      {
         // Saves a StlShape library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Requires both create rights.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibStlShapePayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibStlShapeRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibStlShapeUniqueNameAndYear(AbwLibStlShapePayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibStlShapePayload aAbwLibStlShapePayload = payloadCache.LibStlShapePayloadRecord.Current;

         // Like the PsShape check, this one combines Name and Year, passing 0 last.
         return m_LibStlShapeRepositoryCache.IsUniqueNameAndYear(aAbwLibStlShapePayload.Name,
                                                                aAbwLibStlShapePayload.Year,
                                                                0);
      }


      // Save
      //
      public override bool SaveLibTimberShape(AbwLibTimberBeamShapePayloadCache payloadCache)
      {
         // Saves a TimberBeamShape library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Requires both create rights.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibTimberBeamShapePayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibTimberBeamShapeRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibTimberShapeUniqueName(AbwLibTimberBeamShapePayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibTimberBeamShapePayload aAbwLibTimberBeamShapePayload = payloadCache.LibTimberBeamShapePayloadRecord.Current;

         // Name-only check, unlike the PsShape and StlShape checks, which also take Year. 0 is
         // passed last.
         return m_LibTimberBeamShapeRepositoryCache.IsUniqueName(aAbwLibTimberBeamShapePayload.Name,
                                                                0);
      }

      // Save
      //
      public override bool SaveLibVehicle(AbwLibVehiclePayloadCache payloadCache)
      {
         // Saves a Vehicle library row. Null returns false silently.
         if (payloadCache == null)
            return false;

         // Requires both create rights.
         if (!SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING) || !SysSecurity.CanCreate(SysSecurity.APP_CONC_RAILING))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.LIB_CONC_RAILING) + " and " + SysSecurity.GetPrivilegeName(SysSecurity.APP_CONC_RAILING) + " create privileges!");
            return false;
         }

         // Sets eLibrary before Create.
         payloadCache.LibVehiclePayloadRecord.Current.LibraryType = AbwLibraryTypeEnum.eLibrary;

         return m_LibVehicleRepositoryCache.Create(payloadCache);
      }

      // Verify Unique Name
      //
      public override bool IsLibVehicleUniqueName(AbwLibVehiclePayloadCache payloadCache)
      {
         // Null returns false. No privilege check is made.
         if (payloadCache == null)
            return false;

         AbwLibVehiclePayload aAbwLibVehiclePayload = payloadCache.LibVehiclePayloadRecord.Current;

         // Checks the current payload's Name, passing 0.
         return m_LibVehicleRepositoryCache.IsUniqueName(aAbwLibVehiclePayload.Name,
                                                         0);
      }

      // Find By Data
      //
      public override int FindLibVehicle(AbwLibVehiclePayloadCache payloadCache)
      {
         // Null gives -1 without a query. Otherwise the cache's FindLibVehicle result is returned
         // unchanged. No privilege is checked.
         if (payloadCache == null)
            return -1;

         return m_LibVehicleRepositoryCache.FindLibVehicle(payloadCache);
      }

      // Find Unique Name
      //
      public override string FindUniqueNameLibVehicle(string sName)
      {
         // Null, empty or whitespace-only names return null without a query. Otherwise the cache's
         // FindUniqueName result comes back, with 0 passed as its second argument.
         if (String.IsNullOrWhiteSpace(sName))
            return null;

         return m_LibVehicleRepositoryCache.FindUniqueName(sName, 0);
      }


      #endregion
   }
}

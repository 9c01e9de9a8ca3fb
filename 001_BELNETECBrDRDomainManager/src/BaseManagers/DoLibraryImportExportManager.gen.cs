/*
 * Defines the abstract contract the Library Exchange import and export path relies on, with one
 * group of members per library item type: fetch payload caches for a set of ids, save a payload
 * cache, and test whether a cache's name is unique. Every member is abstract and the class keeps
 * no fields, so all storage, lookup and comparison logic lives in derived managers. Whole caches
 * pass through these members, so each implementation can read any field it needs for saving or
 * comparison. Only the vehicle group adds two lookup members beyond the usual three.
 */
using System.Collections.Generic;
using PLUSManaged;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Data;
using BELNETEC.BrDR.Payload.Cache.Database;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Persistence;
using BELNETEC.BrDR.Payload.Persistence.Database;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.PsShape;
using BELNETEC.BrDR.Repository;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
   /// <summary>
   /// This DO is used to import and export library items for the Library Exchange function.
   /// </summary>
   public abstract class DoLibraryImportExportManager : DoManagerBase
   {
     /// <summary>
      /// Default Constructor used for base manager class.
      /// </summary>
      protected DoLibraryImportExportManager()
      {
      }

      //AbwLibConcRailingPayloadCache
      public abstract IReadOnlyList<AbwLibConcRailingPayloadCache> RetrieveAllLibConcRailingPayloadCachesIn( IEnumerable<int> concRailingIdList);
      /// <summary>
      /// Takes the whole cache, not just a name, so an implementation can persist the item and any
      /// child records it carries; what the boolean result signals is set by the implementation.
      /// </summary>
      public abstract bool SaveLibAppConcRailing( AbwLibConcRailingPayloadCache payloadCache);
      /// <summary>
      /// Unlike most uniqueness checks here, this one's name ties uniqueness to a type as well as a
      /// name, and both would be read from the passed cache.
      /// </summary>
      public abstract bool IsLibAppConcRailingUniqueNameByType( AbwLibConcRailingPayloadCache payloadCache);

      //AbwLibStlRailingPayloadCache
      public abstract IReadOnlyList<AbwLibStlRailingPayloadCache> RetrieveAllLibStlRailingPayloadCachesIn(IEnumerable<int> stlRailingIdList);
      /// <summary>
      /// Steel railings follow the same save-and-check pair as concrete railings, but their
      /// uniqueness member names only a name, with no type.
      /// </summary>
      public abstract bool SaveLibAppStlRailing( AbwLibStlRailingPayloadCache payloadCache);
      public abstract bool IsLibAppStlRailingUniqueName( AbwLibStlRailingPayloadCache payloadCache);

      // AbwLibBoltPayloadCache
      public abstract IReadOnlyList<AbwLibBoltPayloadCache> RetrieveAllLibBoltPayloadCachesIn(IEnumerable<int> boltIdList);
      /// <summary>
      /// Bolt and nail connectors each get their own save and name check; this contract has no
      /// shared connector member, so a derived manager must implement both.
      /// </summary>
      public abstract bool SaveLibConnBolt( AbwLibBoltPayloadCache payloadCache);
      public abstract bool IsLibConnBoltUniqueName(AbwLibBoltPayloadCache payloadCache);

      // AbwLibNailPayloadCache
      public abstract IReadOnlyList<AbwLibNailPayloadCache> RetrieveAllLibNailPayloadCachesIn(IEnumerable<int> nailIdList);
      public abstract bool SaveLibConnNail( AbwLibNailPayloadCache payloadCache);
      public abstract bool IsLibConnNailUniqueName(AbwLibNailPayloadCache payloadCache);

      // AbwLibCorrMetalPanelPayloadCache
      public abstract IReadOnlyList<AbwLibCorrMetalPanelPayloadCache> RetrieveAllLibCorrMetalPanelPayloadCachesIn(IEnumerable<int> corrMetalPanelIdList);
      public abstract bool SaveLibCorrMetalPanel( AbwLibCorrMetalPanelPayloadCache payloadCache);
      public abstract bool IsLibCorrMetalPanelUniqueName(AbwLibCorrMetalPanelPayloadCache payloadCache);
      
      // AbwLibLfdFactorPayloadCache
      public abstract IReadOnlyList<AbwLibLfdFactorPayloadCache> RetrieveAllLibLfdFactorPayloadCachesIn(IEnumerable<int> lfdFactorIdList);
      /// <summary>
      /// The three factor kinds (Lfd, Lrfd, Lrfr) each have parallel save and name-check members
      /// taking their own cache type, so adding a factor kind means adding a new trio here.
      /// </summary>
      public abstract bool SaveLibLfdFactor( AbwLibLfdFactorPayloadCache payloadCache);
      public abstract bool IsLibLfdFactorUniqueName(AbwLibLfdFactorPayloadCache payloadCache);

      // AbwLibLrfdFactorPayloadCache
      public abstract IReadOnlyList<AbwLibLrfdFactorPayloadCache> RetrieveAllLibLrfdFactorPayloadCachesIn(IEnumerable<int>  lrfdFactorIdList);
      public abstract bool SaveLibLrfdFactor( AbwLibLrfdFactorPayloadCache payloadCache);
      public abstract bool IsLibLrfdFactorUniqueName(AbwLibLrfdFactorPayloadCache payloadCache);

      // AbwLibLrfrFactorPayloadCache
      public abstract IReadOnlyList<AbwLibLrfrFactorPayloadCache> RetrieveAllLibLrfrFactorPayloadCachesIn(IEnumerable<int>  lrfrFactorIdList);
      /// <summary>
      /// Factor saves take a single cache per call, so importing several factors means one save
      /// call per cache after fetching them by id list.
      /// </summary>
      public abstract bool SaveLibLrfrFactor( AbwLibLrfrFactorPayloadCache payloadCache);
      public abstract bool IsLibLrfrFactorUniqueName(AbwLibLrfrFactorPayloadCache  payloadCache);

      //AbwLibLrfdRangeOfAppPayloadCache
      public abstract IReadOnlyList<AbwLibLrfdRangeOfAppPayloadCache> RetrieveAllLibLrfdRangeOfAppPayloadCachesIn(IEnumerable<int>  libLrfdRangeOfAppIdList);
      public abstract bool SaveLibLrfdRangeOfApp( AbwLibLrfdRangeOfAppPayloadCache payloadCache);
      public abstract bool IsLibLrfdRangeOfAppUniqueName(AbwLibLrfdRangeOfAppPayloadCache payloadCache);

      //AbwLibSubLrfdDsgnSettingPayloadCache
      public abstract IReadOnlyList<AbwLibSubLrfdDsgnSettingPayloadCache> RetrieveAllLibSubLrfdDsgnSettingPPayloadCachesIn(IEnumerable<int> lrfdDesignSettingIdList);
      public abstract bool SaveLibSubLrfdDsgnSetting(AbwLibSubLrfdDsgnSettingPayloadCache payloadCache);
      /// <summary>
      /// Name checks take the full cache rather than a string, so an implementation can exclude the
      /// cache's own record or read extra keys when comparing.
      /// </summary>
      public abstract bool IsLibSubLrfdDsgnSettingUniqueName(AbwLibSubLrfdDsgnSettingPayloadCache payloadCache);

      // AbwLibMatlConcPayloadCache
      public abstract IReadOnlyList<AbwLibMatlConcPayloadCache> RetrieveAllLibMatlConcPayloadCachesIn(IEnumerable<int> concIdList);
      /// <summary>
      /// Each material cache type from MatlConc through MatlWeld has its own save and name check
      /// rather than one generic material member, so callers pick the member that matches the cache
      /// type.
      /// </summary>
      public abstract bool SaveLibMatlConc( AbwLibMatlConcPayloadCache payloadCache);
      public abstract bool IsLibMatlConcUniqueName( AbwLibMatlConcPayloadCache payloadCache);

      // AbwLibMatlPsBarPayloadCache
      public abstract IReadOnlyList<AbwLibMatlPsBarPayloadCache> RetrieveAllLibMatlPsBarPayloadCachesIn(IEnumerable<int> psBarIdList);
      public abstract bool SaveLibMatlPsBar( AbwLibMatlPsBarPayloadCache payloadCache);
      public abstract bool IsLibMatlPsBarUniqueName( AbwLibMatlPsBarPayloadCache payloadCache);

      // AbwLibMatlPsStrandPayloadCache
      public abstract IReadOnlyList<AbwLibMatlPsStrandPayloadCache> RetrieveAllLibMatlPsStrandPayloadCachesIn(IEnumerable<int> psStrandIdList);
      public abstract bool SaveLibMatlPsStrand( AbwLibMatlPsStrandPayloadCache payloadCache);
      public abstract bool IsLibMatlPsStrandUniqueName( AbwLibMatlPsStrandPayloadCache payloadCache);

      // AbwLibMatlStlReinfPayloadCache
      public abstract IReadOnlyList<AbwLibMatlStlReinfPayloadCache> RetrieveAllLibMatlStlReinfPayloadCachesIn(IEnumerable<int> stlReinfIdList);
      public abstract bool SaveLibMatlStlReinf( AbwLibMatlStlReinfPayloadCache payloadCache);
      public abstract bool IsLibMatlStlReinfUniqueName( AbwLibMatlStlReinfPayloadCache payloadCache);
   
      // AbwLibMatlSoilPayloadCache
      public abstract IReadOnlyList<AbwLibMatlSoilPayloadCache> RetrieveAllLibMatlSoilPayloadCachesIn(IEnumerable<int> soilIdList);
      public abstract bool SaveLibMatlSoil(AbwLibMatlSoilPayloadCache payloadCache);
      public abstract bool IsLibMatlSoilUniqueName(AbwLibMatlSoilPayloadCache payloadCache);

      // AbwLibMatlStlStructuralPayloadCache
      public abstract IReadOnlyList<AbwLibMatlStlStructuralPayloadCache> RetrieveAllLibMatlStlStructuralPayloadCachesIn(IEnumerable<int> stlStructuralIdList);
      public abstract bool SaveLibMatlStlStructural( AbwLibMatlStlStructuralPayloadCache payloadCache);
      public abstract bool IsLibMatlStlStructuralUniqueName( AbwLibMatlStlStructuralPayloadCache payloadCache);

      // AbwLibMatlTimberPayloadCache
      public abstract IReadOnlyList<AbwLibMatlTimberPayloadCache> RetrieveAllLibMatlTimberPayloadCachesIn(IEnumerable<int> timberMatlIdList);
      public abstract bool SaveLibMatlTimber( AbwLibMatlTimberPayloadCache payloadCache);
      public abstract bool IsLibMatlTimberUniqueName( AbwLibMatlTimberPayloadCache payloadCache);

      // AbwLibMatlWearingSurfacePayloadCache
      public abstract IReadOnlyList<AbwLibMatlWearingSurfacePayloadCache> RetrieveAllLibMatlWearingSurfacePayloadCachesIn(IEnumerable<int> wearingSurfaceIdList);
      public abstract bool SaveLibMatlWearingSurface( AbwLibMatlWearingSurfacePayloadCache payloadCache);
      public abstract bool IsLibMatlWearingSurfaceUniqueName( AbwLibMatlWearingSurfacePayloadCache payloadCache);

      //AbwLibMatlWeldPayloadCache
      public abstract IReadOnlyList<AbwLibMatlWeldPayloadCache> RetrieveAllLibMatlWeldPayloadCachesIn(IEnumerable<int> weldIdList);
      public abstract bool SaveLibMatlWeld( AbwLibMatlWeldPayloadCache payloadCache);
      public abstract bool IsLibMatlWeldUniqueName( AbwLibMatlWeldPayloadCache payloadCache);
      
      //AbwLibPsShapePayloadCache
      public abstract IReadOnlyList<AbwLibPsShapePayloadCache> RetrieveAllLibPsShapePayloadCachesIn(IEnumerable<int> psShapeIdList);
      public abstract bool SaveLibPsShape( AbwLibPsShapePayloadCache payloadCache);
      /// <summary>
      /// For prestressed shapes, the uniqueness member's name pairs a name with a year; the cache
      /// carries both, and the comparison itself is left to the implementation.
      /// </summary>
      public abstract bool IsLibPsShapeUniqueNameAndYear( AbwLibPsShapePayloadCache payloadCache);

      //AbwLibStlShapePayloadCache
      public abstract IReadOnlyList<AbwLibStlShapePayloadCache> RetrieveAllLibStlShapePayloadCachesIn(IEnumerable<int> stlShapeIdList);
      public abstract bool SaveLibStlShape( AbwLibStlShapePayloadCache payloadCache);
      /// <summary>
      /// Steel shapes use the same name-and-year form of check as prestressed shapes.
      /// </summary>
      public abstract bool IsLibStlShapeUniqueNameAndYear( AbwLibStlShapePayloadCache payloadCache);

      //AbwLibTimberBeamShapePayloadCache
      public abstract IReadOnlyList<AbwLibTimberBeamShapePayloadCache> RetrieveAllLibTimberBeamShapePayloadCachesIn(IEnumerable<int> timberbeamShapeIdList);
      /// <summary>
      /// The save and check members drop Beam from their names but still take the timber beam shape
      /// cache type.
      /// </summary>
      public abstract bool SaveLibTimberShape( AbwLibTimberBeamShapePayloadCache payloadCache);
      public abstract bool IsLibTimberShapeUniqueName(AbwLibTimberBeamShapePayloadCache payloadCache);

      //AbwLibVehiclePayloadCache
      public abstract IReadOnlyList<AbwLibVehiclePayloadCache> RetrieveAllLibVehiclePayloadCachesIn(IEnumerable<int> vehicleIdList);
      /// <summary>
      /// Vehicles have the usual save and name check, plus the two lookup members below, which no
      /// other item type in this contract has.
      /// </summary>
      public abstract bool SaveLibVehicle(AbwLibVehiclePayloadCache payloadCache);
      public abstract bool IsLibVehicleUniqueName(AbwLibVehiclePayloadCache payloadCache);
      /// <summary>
      /// Returns an int found from a vehicle cache; what a not-found result looks like is left to
      /// the implementation.
      /// </summary>
      public abstract int FindLibVehicle(AbwLibVehiclePayloadCache payloadCache);
      /// <summary>
      /// Works from a bare name string rather than a cache and returns a string, so it can be
      /// called before any vehicle cache exists.
      /// </summary>
      public abstract string FindUniqueNameLibVehicle(string sName);

   }
}

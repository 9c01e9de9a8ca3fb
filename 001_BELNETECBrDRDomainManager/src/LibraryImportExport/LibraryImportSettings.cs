/*
 * Holds the library items picked for import as payload cache objects, one list per item category,
 * grouped as application, connectors, corrugated metal panel, advance, materials and vehicle. The
 * constructor creates every list empty, and the setters are private, so callers fill these same
 * list instances rather than replacing them. Count adds up the sizes of the lists on each read and
 * leaves out the vehicle dependency list, so that list never changes the reported total.
 */
using BELNETEC.BrDR.Payload.Cache;
using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.LibraryImportExport
{
    /// <summary>
    /// All the selected import items
    /// </summary>
    public class LibraryImportSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public LibraryImportSettings()
        {
            // Creating all 24 lists here means no property is ever null after construction. Count
            // can therefore read every list without null checks, and a fresh instance reports a
            // Count of 0.
            LibConcRailingPayloadCacheList = new List<AbwLibConcRailingPayloadCache>();
            LibStlRailingPayloadCacheList = new List<AbwLibStlRailingPayloadCache>();
            LibBoltPayloadCacheList = new List<AbwLibBoltPayloadCache>();
            LibNailPayloadCacheList = new List<AbwLibNailPayloadCache>();
            LibCorrMetalPanelPayloadCacheList = new List<AbwLibCorrMetalPanelPayloadCache>();
            LibLfdFactorPayloadCacheList = new List<AbwLibLfdFactorPayloadCache>();
            LibLrfdFactorPayloadCacheList = new List<AbwLibLrfdFactorPayloadCache>();
            LibLrfrFactorPayloadCacheList = new List<AbwLibLrfrFactorPayloadCache>();
            // This list holds range-of-application caches even though its doc comment names the
            // design setting. The design setting caches go in the next list.
            LibLrfdRangeOfAppPayloadCacheList = new List<AbwLibLrfdRangeOfAppPayloadCache>();
            LibSubLrfdDsgnSettingPayloadCacheList = new List<AbwLibSubLrfdDsgnSettingPayloadCache>();
            LibMatlConcPayloadCacheList = new List<AbwLibMatlConcPayloadCache>();
            LibMatlPsBarPayloadCacheList = new List<AbwLibMatlPsBarPayloadCache>();
            LibMatlPsStrandPayloadCacheList = new List<AbwLibMatlPsStrandPayloadCache>();
            LibMatlStlReinfPayloadCacheList = new List<AbwLibMatlStlReinfPayloadCache>();
            LibMatlSoilPayloadCacheList = new List<AbwLibMatlSoilPayloadCache>();
            LibMatlStlStructuralPayloadCacheList = new List<AbwLibMatlStlStructuralPayloadCache>();
            // The property name says TimberSawn, but its element type is
            // AbwLibMatlTimberPayloadCache. Code that fills it must add that type.
            LibMatlTimberSawnPayloadCacheList = new List<AbwLibMatlTimberPayloadCache>();
            LibMatlWearingSurfacePayloadCacheList = new List<AbwLibMatlWearingSurfacePayloadCache>();
            LibMatlWeldPayloadCacheList = new List<AbwLibMatlWeldPayloadCache>();
            LibPsShapePayloadCacheList = new List<AbwLibPsShapePayloadCache>();
            LibStlShapePayloadCacheList = new List<AbwLibStlShapePayloadCache>();
            LibTimberBeamShapePayloadCacheList = new List<AbwLibTimberBeamShapePayloadCache>();
            // Vehicles the user selected go in this list, and Count includes it.
            LibVehiclePayloadCacheList = new List<AbwLibVehiclePayloadCache>();
            // This list has the same element type as the vehicle list above, so one vehicle cache
            // could be put in either. Which list it lands in decides whether it is counted,
            // because Count reads only the list above.
            LibVehiclePayloadCacheDependencyList = new List<AbwLibVehiclePayloadCache>();
        }

        /// <summary>
        /// Application - LibConcRailing
        /// </summary>
        public IList<AbwLibConcRailingPayloadCache> LibConcRailingPayloadCacheList { get; private set; }

        /// <summary>
        /// Application - LibStlRailing
        /// </summary>
        public IList<AbwLibStlRailingPayloadCache> LibStlRailingPayloadCacheList { get; private set; }

        /// <summary>
        /// Connectors - LibBolt
        /// </summary>
        public IList<AbwLibBoltPayloadCache> LibBoltPayloadCacheList { get; private set; }

        /// <summary>
        /// Connectors - LibNail
        /// </summary>
        public IList<AbwLibNailPayloadCache> LibNailPayloadCacheList { get; private set; }

        /// <summary>
        /// Corr Metal Panel - LibCorrMetalPanel
        /// </summary>
        public IList<AbwLibCorrMetalPanelPayloadCache> LibCorrMetalPanelPayloadCacheList { get; private set; }

        /// <summary>
        /// Advance - LibLfdFactor
        /// </summary>
        public IList<AbwLibLfdFactorPayloadCache> LibLfdFactorPayloadCacheList { get; private set; }

        /// <summary>
        /// Advance - LibLrfdFactor
        /// </summary>
        public IList<AbwLibLrfdFactorPayloadCache> LibLrfdFactorPayloadCacheList { get; private set; }

        /// <summary>
        /// Advance - LibLrfrFactor
        /// </summary>
        public IList<AbwLibLrfrFactorPayloadCache> LibLrfrFactorPayloadCacheList { get; private set; }

        /// <summary>
        /// Advance - LibLrfdDesignSetting
        /// </summary>
        public IList<AbwLibLrfdRangeOfAppPayloadCache> LibLrfdRangeOfAppPayloadCacheList { get; private set; }

        /// <summary>
        /// Advance - SubLrfdDesignSetting
        /// </summary>
        public IList<AbwLibSubLrfdDsgnSettingPayloadCache> LibSubLrfdDsgnSettingPayloadCacheList { get; private set; }

        /// <summary>
        /// Materials - LibMatlConcrete
        /// </summary>
        public IList<AbwLibMatlConcPayloadCache> LibMatlConcPayloadCacheList { get; private set; }

        /// <summary>
        /// Materials - LibMatlPsBar
        /// </summary>
        public IList<AbwLibMatlPsBarPayloadCache> LibMatlPsBarPayloadCacheList { get; private set; }

        /// <summary>
        /// Materials - LibMatlPsStrand
        /// </summary>
        public IList<AbwLibMatlPsStrandPayloadCache> LibMatlPsStrandPayloadCacheList { get; private set; }

        /// <summary>
        /// Materials - LibMatlStlReinf
        /// </summary>
        public IList<AbwLibMatlStlReinfPayloadCache> LibMatlStlReinfPayloadCacheList { get; private set; }

        /// <summary>
        /// Materials - LibSoil
        /// </summary>
        public IList<AbwLibMatlSoilPayloadCache> LibMatlSoilPayloadCacheList { get; private set; }

        /// <summary>
        /// Materials - LibStlStructural
        /// </summary>
        public IList<AbwLibMatlStlStructuralPayloadCache> LibMatlStlStructuralPayloadCacheList { get; private set; }

        /// <summary>
        /// Materials - LibMatlSawn
        /// </summary>
        public IList<AbwLibMatlTimberPayloadCache> LibMatlTimberSawnPayloadCacheList { get; private set; }

        /// <summary>
        /// Materials - LibMatlWearingSurface
        /// </summary>
        public IList<AbwLibMatlWearingSurfacePayloadCache> LibMatlWearingSurfacePayloadCacheList { get; private set; }

        /// <summary>
        /// Materials - LibMatlWeld
        /// </summary>
        public IList<AbwLibMatlWeldPayloadCache> LibMatlWeldPayloadCacheList { get; private set; }

        /// <summary>
        /// Materials - LibPsShape
        /// </summary>
        public IList<AbwLibPsShapePayloadCache> LibPsShapePayloadCacheList { get; private set; }

        /// <summary>
        /// Materials - LibStlShape
        /// </summary>
        public IList<AbwLibStlShapePayloadCache> LibStlShapePayloadCacheList { get; private set; }

        /// <summary>
        /// Materials - LibSawnShape
        /// </summary>
        public IList<AbwLibTimberBeamShapePayloadCache> LibTimberBeamShapePayloadCacheList { get; private set; }

        /// <summary>
        /// Vehicle - LibVehicle
        /// </summary>
        public IList<AbwLibVehiclePayloadCache> LibVehiclePayloadCacheList { get; private set; }

        /// <summary>
        /// Vehicle - LibVehicleDependency
        /// </summary>
        public IList<AbwLibVehiclePayloadCache> LibVehiclePayloadCacheDependencyList { get; private set; }

        /// <summary>
        /// Returns the number of items in this collection
        /// </summary>
        public int Count
        {
            // The total is computed again on every read and is not cached, so it always reflects
            // the lists' contents at that moment. It sums 23 of the 24 lists. For example, 3
            // concrete materials, 2 vehicles and 4 vehicle dependencies give 3 + 2 = 5, not 9.
            get
            {
                // The running total starts at zero and stays there when every counted list is
                // empty.
                int iCount = 0;

                // Application
                iCount += LibConcRailingPayloadCacheList.Count;
                // The two application railing lists are counted first. The order of additions does
                // not affect the sum.
                iCount += LibStlRailingPayloadCacheList.Count;

                // Connectors
                iCount += LibBoltPayloadCacheList.Count;
                // The bolt and nail connector lists each add their full size. Duplicates are
                // counted as many times as they appear, because nothing here removes repeats.
                iCount += LibNailPayloadCacheList.Count;

                // Corr Metal Panel
                iCount += LibCorrMetalPanelPayloadCacheList.Count;

                // Advance
                iCount += LibLfdFactorPayloadCacheList.Count;
                // The LRFD factor list adds its size to the running total.
                iCount += LibLrfdFactorPayloadCacheList.Count;
                // The LRFR factor list adds its size to the running total.
                iCount += LibLrfrFactorPayloadCacheList.Count;
                // The range-of-application list from the advance group is counted here.
                iCount += LibLrfdRangeOfAppPayloadCacheList.Count;
                // The sub design setting list ends the advance group, which holds five lists in
                // all.
                iCount += LibSubLrfdDsgnSettingPayloadCacheList.Count;

                // Materials
                iCount += LibMatlConcPayloadCacheList.Count;
                // The materials group adds twelve lists, starting with prestress bars, because the
                // concrete list is counted on the line above.
                iCount += LibMatlPsBarPayloadCacheList.Count;
                iCount += LibMatlPsStrandPayloadCacheList.Count;
                iCount += LibMatlStlReinfPayloadCacheList.Count;
                // The soil list is counted under materials, matching its placement in the
                // constructor.
                iCount += LibMatlSoilPayloadCacheList.Count;
                iCount += LibMatlStlStructuralPayloadCacheList.Count;
                // The timber material list is counted separately from the timber beam shape list
                // further down. An item in each adds two to the total.
                iCount += LibMatlTimberSawnPayloadCacheList.Count;
                iCount += LibMatlWearingSurfacePayloadCacheList.Count;
                iCount += LibMatlWeldPayloadCacheList.Count;
                // The shape lists (prestressed, steel and timber beam) are counted inside the
                // materials group, just as they are grouped in the properties above.
                iCount += LibPsShapePayloadCacheList.Count;
                iCount += LibStlShapePayloadCacheList.Count;
                // The timber beam shape list closes the materials group. After this line, only the
                // main vehicle list is added before the total is returned.
                iCount += LibTimberBeamShapePayloadCacheList.Count;

                // Vehicle
                iCount += LibVehiclePayloadCacheList.Count;
                // Vehicle dependencies included in design and specification import

                return iCount;
            }
        }
    }
}

using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.LibraryImportExport
{
    /// <summary>
    /// All the selected export items
    /// </summary>
    public class LibraryExportSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public LibraryExportSettings()
        {
            // Each list starts empty, so Count is zero for new settings and the lists never need
            // null checks.
            AppConcRailingIdList = new List<int>();
            AppStlRailingIdList = new List<int>();
            ConnectorsBoltIdList = new List<int>();
            ConnectorsNailIdList = new List<int>();
            CorrMetalPanelIdList = new List<int>();
            LfdFactorIdList = new List<int>();
            LrfdFactorIdList = new List<int>();
            LrfrFactorIdList = new List<int>();
            LibLrfdRangeOfAppIdList = new List<int>();
            LrfdDesignSettingIdList = new List<int>();
            MatlConcreteIdList = new List<int>();
            MatlPrestressBarIdList = new List<int>();
            MatlPrestressStrandIdList = new List<int>();
            MatlStlReinfIdList = new List<int>();
            MatlSoilIdList = new List<int>();
            MatlStlStructuralIdList = new List<int>();
            MatlTimberMatlIdList = new List<int>();
            MatlWearingSurfaceIdList = new List<int>();
            MatlWeldIdList = new List<int>();
            PsShapeIdList = new List<int>();
            StlShapeIdList = new List<int>();
            TimberbeamShapeIdList = new List<int>();
            VehicleIdList = new List<int>();
        }

        /// <summary>
        /// Application LibConcRailing IDs
        /// </summary>
        public IList<int> AppConcRailingIdList { get; private set; }

        /// <summary>
        /// Application LibStlRailing IDs
        /// </summary>
        public IList<int> AppStlRailingIdList { get; private set; }

        /// <summary>
        /// Connectors LibBolt IDs
        /// </summary>
        public IList<int> ConnectorsBoltIdList { get; private set; }

        /// <summary>
        /// Connectors LibNail IDs
        /// </summary>
        public IList<int> ConnectorsNailIdList { get; private set; }

        /// <summary>
        /// Corr Metal Panel - LibCorrMetalPanel
        /// </summary>
        public IList<int> CorrMetalPanelIdList { get; private set; }

        /// <summary>
        /// Advance LibLfdFactor IDs
        /// </summary>
        public IList<int> LfdFactorIdList { get; private set; }

        /// <summary>
        /// Advance LibLrfdFactor IDs
        /// </summary>
        public IList<int> LrfdFactorIdList { get; private set; }

        /// <summary>
        /// Advance LibLrfrFactor IDs
        /// </summary>
        public IList<int> LrfrFactorIdList { get; private set; }

        /// <summary>
        /// Advance LibLrfdDesignSetting ID
        /// </summary>
        public IList<int> LibLrfdRangeOfAppIdList { get; private set; }

        /// <summary>
        /// Advance LibLrfDesignSetting IDs
        /// </summary>
        public IList<int> LrfdDesignSettingIdList { get; private set; }

        /// <summary>
        /// Materials LibMatlConcrete IDs
        /// </summary>
        public IList<int> MatlConcreteIdList { get; private set; }

        /// <summary>
        /// Materials LibMatlPsBar IDs
        /// </summary>
        public IList<int> MatlPrestressBarIdList { get; private set; }

        /// <summary>
        /// Materials LibMatlPsStrand IDs
        /// </summary>
        public IList<int> MatlPrestressStrandIdList { get; private set; }

        /// <summary>
        /// Materials LibMatlStlReinf IDs
        /// </summary>
        public IList<int> MatlStlReinfIdList { get; private set; }

        /// <summary>
        /// Materials LibSoil IDs
        /// </summary>
        public IList<int> MatlSoilIdList { get; private set; }

        /// <summary>
        /// Materials LibStlStructural IDs
        /// </summary>
        public IList<int> MatlStlStructuralIdList { get; private set; }

        /// <summary>
        /// Materials LibMatlSawn IDs
        /// </summary>
        public IList<int> MatlTimberMatlIdList { get; private set; }

        /// <summary>
        /// Materials LibMatlWearingSurface IDs
        /// </summary>
        public IList<int> MatlWearingSurfaceIdList { get; private set; }

        /// <summary>
        /// Materials LibMatlWeld IDs
        /// </summary>
        public IList<int> MatlWeldIdList { get; private set; }

        /// <summary>
        /// Materials LibPsShape IDs
        /// </summary>
        public IList<int> PsShapeIdList { get; private set; }

        /// <summary>
        /// Materials LibStlShape IDs
        /// </summary>
        public IList<int> StlShapeIdList { get; private set; }

        /// <summary>
        /// Materials LibSawnShape IDs
        /// </summary>
        public IList<int> TimberbeamShapeIdList { get; private set; }

        /// <summary>
        /// Vehicle LibVehicle IDs
        /// </summary>
        public IList<int> VehicleIdList { get; private set; }

        /// <summary>
        /// Returns the number of items in this collection
        /// </summary>
        public int Count
        {
            get
            {
                // The total sums the chosen IDs over every category; e.g. 4 steel shapes and 2
                // vehicles give 6. Duplicate IDs in one list are counted each time.
                int iCount = 0;

                // Application
                iCount += AppConcRailingIdList.Count;
                iCount += AppStlRailingIdList.Count;

                // Connectors
                iCount += ConnectorsBoltIdList.Count;
                iCount += ConnectorsNailIdList.Count;

                // Corr Metal Panel
                iCount += CorrMetalPanelIdList.Count;

                // Advance
                iCount += LfdFactorIdList.Count;
                iCount += LrfdFactorIdList.Count;
                iCount += LrfrFactorIdList.Count;
                iCount += LibLrfdRangeOfAppIdList.Count;
                iCount += LrfdDesignSettingIdList.Count;

                // Materials
                iCount += MatlConcreteIdList.Count;
                iCount += MatlPrestressBarIdList.Count;
                iCount += MatlPrestressStrandIdList.Count;
                iCount += MatlStlReinfIdList.Count;
                iCount += MatlSoilIdList.Count;
                iCount += MatlStlStructuralIdList.Count;
                iCount += MatlTimberMatlIdList.Count;
                iCount += MatlWearingSurfaceIdList.Count;
                iCount += MatlWeldIdList.Count;
                iCount += PsShapeIdList.Count;
                iCount += StlShapeIdList.Count;
                iCount += TimberbeamShapeIdList.Count;

                // Vehicle
                iCount += VehicleIdList.Count;
                // Vehicle dependencies included in design and specification export

                return iCount;
            }
        }
    }
}

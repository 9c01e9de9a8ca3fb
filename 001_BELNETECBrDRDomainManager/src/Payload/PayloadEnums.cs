namespace BELNETEC.BrDR.Payload
{
    /// <summary>
    /// The library a library row belongs to (system type ids): 22902 the agency's custom library.
    /// </summary>
    public static class AbwLibraryTypeEnum
    {
        public const int eLibrary = 22902;
    }

    /// <summary>
    /// The shape kinds of prestressed shape rows (abw_lib_ps_shape.lib_ps_shape_type).
    /// </summary>
    public static class PsShapeType
    {
        public const int Box = 1;
        public const int I = 2;
        public const int Tee = 3;
        public const int U = 4;
    }
}

namespace BELNETEC.BrDR.Payload.Library
{
    /// <summary>
    /// The library types of vehicle rows (system type ids): 22904 the standard library that ships built in.
    /// </summary>
    public enum LibraryTypeEnum
    {
        BuiltIn = 22904,
    }

    /// <summary>
    /// The library type a library export gives its vehicles: 22902, an entry of the agency's custom library.
    /// </summary>
    public enum eLibraryType
    {
        INSERTED = 22902,
    }

    /// <summary>
    /// The shape kinds of steel shape rows (abw_lib_stl_shape.lib_stl_shape_type).
    /// </summary>
    public static class PrChoiceListManager
    {
        public const int StlShpTypeAngle = 1;
        public const int StlShpTypeChannel = 2;
        public const int StlShpTypeIShape = 3;
        public const int StlShpTypeStructuralTee = 4;
    }
}

namespace BELNETEC.BrDR.Payload.Bridge
{
    /// <summary>
    /// What a bridge exchange row records (abw_bridge_exchange.bridge_exchange_type, system type ids).
    /// </summary>
    public enum BridgeExchangeTypeEnum
    {
        ClosedExport = 38601,
        ClosedImport = 38602,
        SetProtection = 38604,
    }

    /// <summary>
    /// Where a bridge exchange stands (abw_bridge_exchange.action_type, system type ids).
    /// </summary>
    public enum BridgeExchangeActionEnum
    {
        Started = 38701,
        Finished = 38702,
        Protected = 38704,
    }
}

// Stand-in for the bridge-rating system's COM type library Abosys (its system objects), which can't be had here:
// the application object, the bridge manager, the control option values and the unit ids that the export passes.
// With no COM server, creating the application object fails and the export takes its .NET path.
namespace Abosys
{
    /// <summary>
    /// The application object: a session on a data source, and the bridge manager of that session.
    /// </summary>
    public interface BRIDGEWare
    {
        short StartSession(string userName, string password, string dataSource);
        IDoSysBridgeManager GetBridgeManager();
        void EndSession();
    }

    public interface IDoSysBridgeManager
    {
        Abobrdg.DoBridge CreateNewBridge();
    }

    /// <summary>
    /// A list of control options, positioned on one of them by MoveTo; its value is set through the
    /// ControlOptionsSetValue entry point of BrRCom.dll.
    /// </summary>
    public interface IDoControlOptionValues
    {
        bool MoveTo(int index);
    }

    // Unit ids, as the export passes them with a value. Inch (22), millimetre (24), square inch (61), square
    // millimetre (62) and the wire loads (82, 83) are the ids that the export also passes as plain numbers.
    public enum LengthUnitType { Feet = 21, Inch = 22, Meter = 23, Millimeter = 24 }
    public enum AngleUnitType { Degree = 31 }
    public enum StressUnitType { KipPerSquareInch = 41, Megapascal = 43 }
    public enum LinearDensityUnitType { PoundPerCubicFoot = 71 }
    public enum DensityUnitType { KilogramPerCubicMeter = 73 }
    public enum PerUnitConversionType { PerUnitOfLength = 91, PerDegreeFahrenheit = 92, PerDegreeCelcius = 93 }
}

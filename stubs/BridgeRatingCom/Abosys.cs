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

    // Unit ids, as the export passes them with a value to the COM server or to 001, whose unit table (abw_sys_unit)
    // holds the lengths: ft 489, m 490, in 491, mm 492. The other categories follow in the same numbering.
    public enum LengthUnitType { Feet = 489, Meter = 490, Inch = 491, Millimeter = 492 }
    public enum AngleUnitType { Degree = 521 }
    public enum StressUnitType { KipPerSquareInch = 531, Megapascal = 532 }
    public enum LinearDensityUnitType { PoundPerCubicFoot = 541 }
    public enum DensityUnitType { KilogramPerCubicMeter = 542 }
    public enum PerUnitConversionType { PerUnitOfLength = 551, PerDegreeFahrenheit = 552, PerDegreeCelcius = 553 }
}

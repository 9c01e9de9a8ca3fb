// Stand-in for the bridge-rating system's COM type library abedata (its data elements), which can't be had here:
// the value holders through which the export sets the COM server's object data. A unit id names the unit that a
// number is given in (see Abosys.cs). With no server, nothing implements them.
namespace abedata
{
    public interface DeDouble
    {
        bool SetValue(double value, int unitId);
        bool SetValue(double value);
        int GetDefaultUnitId(int unitsTypeId);
    }

    public interface DeString
    {
        bool SetValue(string value);
    }

    /// <summary>
    /// A value chosen from the server's type list by type id.
    /// </summary>
    public interface DeType
    {
        bool SetCurrentTypeId(int typeId);
        bool SetDefault();
    }

    public interface DeBool
    {
        bool SetValue(bool value);
    }
}

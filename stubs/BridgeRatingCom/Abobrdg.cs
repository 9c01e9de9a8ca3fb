// Stand-in for the bridge-rating system's COM type library Abobrdg (its bridge objects), which can't be had here:
// the bridge and the reinforcing steel material that the export names beside the interfaces of Abobrdg/, and the
// object types (coclasses) that those interfaces return.
using abedata;

namespace Abobrdg
{
    public interface DoBridge
    {
        int GetBridgeId();
        int GetObjectId();
        DeString GetAgencyCode();
        DeString GetStructNum();
        DeString GetName();
        DeType GetUnitsType();
        DeType GetImpactFactorType();
        IDoCulvertStructDefList GsolmeVanStructDefList();
        IDoMatlConcreteList GetMatlConcreteList();
        IDoMatlSteelReinforcementList GetMatlSteelReinforcementList();
        IDoMatlSoilList GetMatlSoilList();
        bool Save();
    }

    public interface IDoMatlSteelReinforcement
    {
        int GetObjectId();
        DeString GetName();
        DeString GetDescription();
        DeType GetSiOrUsType();
        DeType GetReinforcingBarType();
        DeDouble GetYieldStrength();
        DeDouble GetUltimateStrength();
        DeDouble GetModulusOfElasticity();
    }

    public interface IDoMatlSteelReinforcementList
    {
        DoMatlSteelReinforcement Add();
    }

    public interface DoCulvertStructDef : IDoCulvertStructDef { }
    public interface DoMatlConcrete : IDoMatlConcrete { }
    public interface DoMatlSoil : IDoMatlSoil { }
    public interface DoMatlSteelReinforcement : IDoMatlSteelReinforcement { }
}

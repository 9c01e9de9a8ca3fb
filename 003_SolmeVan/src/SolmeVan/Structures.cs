/*
 * Declares plain data carriers across several namespaces: structs of floats, doubles or arrays, a
 * handful of enums and one interface, with no methods beyond ILayout's single signature. SAC2,
 * MovingLoads and Renledex.Core.Section in the using list are among the namespaces this file
 * itself declares. ILayout's return type comes from the devDept Eyeshot library.
 */
using System;
using System.Collections.Generic;
using SolmeVan;
using devDept.Geometry;
using Renledex.Core.Section;
using devDept.Eyeshot.Entities;
using MovingLoads;
using SAC2;

namespace SolmeVan
{
    /// <summary>
    /// The struct does not tie Length to StartDistance and EndDistance; whatever fills it must keep
    /// them consistent.
    /// </summary>
    [Serializable]
    public struct SHEARSTEELZONE
    {
        public float Length;
        public float Area;
        public float StartDistance;
        public float EndDistance;
    }
}

namespace SolmeVan.Critical_Sections
{
    /// <summary>
    /// A default instance has location 0 and apply false.
    /// </summary>
    [Serializable]
    public struct AnalysisPoint
    {
        public int location;
        public bool apply;
    }
}

namespace SolmeVan.Culvert_Loads
{
    public enum SlipInterface
    {
        No_slip,
        Full_slip
    }
}

namespace Renledex.Core.Section
{
    public enum SectionCornerTypes { None, Fillet, Chamfer };
}

namespace SAC2
{
    /// <summary>
    /// Every field is an array reference, so copying the struct copies the references and both
    /// copies share the same arrays. A default instance holds only nulls.
    /// </summary>
    public struct StaticOutput
    {
        public double[,] Displacement;
        public double[,,] FElement;
        public double[,] Kglobal;
        public double[] ForceTotal;
        public double[,] Reaction;
        public double[,,] Shear;
        public double[,,] ShearStress;
        public double[,,] Moment;
        public double[,,] BendingStress;
        public double[,,] Curvature;
        public double[,,] Deflection;
        public double[] BeamLength;
        public double[,] MaxNeg;
        public double[,] MaxPos;
    }

    /// <summary>
    /// Nothing in the struct ties nz to the lengths of Type, Point, Trapezoidal or Moment. Uniform
    /// is a single value, not an array.
    /// </summary>
    public struct MemberLoads
    {
        public int nz;
        public int[] Type;
        public double[,] Point;
        public double Uniform;
        public double[,] Trapezoidal;
        public double[,] Moment;
    }

    /// <summary>
    /// Allocating X, Y or Z as List&lt;Double&gt;[n] leaves every element null, so each list must
    /// be created before anything is added to it.
    /// </summary>
    public struct LoadStruct
    {
        public int[,] Pointer;
        public List<Double>[] X;
        public List<Double>[] Y;
        public List<Double>[] Z;
    }
}

namespace MovingLoads
{
    [Serializable]
    public struct MOVINGAXLE
    {
        public float rAxleWeight;
        public float rAxleWeightUnmod;
        public float rAxleWeightDist;
        public float rAxleLengthDist;
        public float rAxleDistanceAdj;
        public float rAxleLocation;
        public float rAxlePosition;
        public float rAxleOverlapIntensity;
    }

    public enum LoadCombinationMethod
    {
        SameLane,
        AdjacentLanes
    }

    public enum ResultsStorageTypes
    {
        Positive,
        Negative,
        Both,
    }

    public enum DistLoadPosition
    {
        Leading,
        Center,
        Trailing,
    }

    public enum DistributionSection
    {
        Positive,
        Negative,
    }
}

namespace SolmeVan.LoadCombinations
{
    public enum AremaLoadGroups
    {
        Group1,
        Group1A,
        Group2,
        Group3,
        Group4,
        Group5,
        Group6,
        Group7,
        Group8,
        Group9,
        Group10
    }
}

namespace SolmeVan
{
    /// <summary>
    /// Implementers build and return an Eyeshot EntityList from a bar diameter and spacing; the
    /// interface sets no units or range for either.
    /// </summary>
    public interface ILayout
    {
        devDept.Eyeshot.EntityList LayoutBars(double diameter, double spacing);
    }
}

namespace Evvivex
{
    [Serializable]
    public struct AXLE
    {
        public float rAxleWeight;
        public float rAxleDistanceAdj;
        public float rAxleSpacingMax;
    }

    [Serializable]
    public enum TruckLoadFactors
    {
        Strength_I,
        Strength_II,
        Legal,
    }
}
namespace Evvivex
{
    /// <summary>
    /// This shares its name with the obsolete SolmeVan.TruckTypes, so code importing both
    /// namespaces must qualify it.
    /// </summary>
    [Serializable]
    public enum TruckTypes
    {
        Design,
        Legal,
        Permit,
    }
}

namespace Evvivex
{
    /// <summary>
    /// An unset field of this type reads as TruckPlusLaneORTandemPlusLane (0).
    /// </summary>
    [Serializable]
    public enum VehicleComboOptions
    {
        TruckPlusLaneORTandemPlusLane,
        TruckORTandemORLane,
    }
}

using System;

namespace Renledex.Material
{
    [Serializable]
    public abstract class AbstractMaterial
    {
        public double unitWeight;
    }

    [Serializable]
    public class Water : AbstractMaterial
    {
    }

    /// <summary>
    /// Soil with its friction angle phi and its cohesion.
    /// </summary>
    [Serializable]
    public class Soil : AbstractMaterial
    {
        public double phi;
        public double cohesion;
    }
}

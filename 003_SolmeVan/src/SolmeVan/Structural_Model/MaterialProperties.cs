namespace SolmeVan.Structural_Model
{
    /// <summary>
    /// Generates the material properties matrix for the structural model.
    /// </summary>
    public static class MaterialProperties
    {
        /// <summary>
        /// Generates the material properties matrix
        /// </summary>
        public static double[,] Create(CulvertProject CulvertData)
        {
            //We use two material, with one row filled at a time.
            //We could use one material but that provides the most flexibility.

            var materialProperties = new double[2, 4];
            // Row 0 is material 0 and row 1 is material 1, as referenced in ElementSections.
            AddBottomMaterialProperties(CulvertData, 0, ref materialProperties);
            AddTopMaterialProperties(CulvertData, 1, ref materialProperties);
            return materialProperties;
        }

        private static void AddBottomMaterialProperties(CulvertProject CulvertData, int rowIndex, ref double[,] properties)
        {
            properties[rowIndex, 0] = CulvertData.ConcreteElasticity_Bot;
            properties[rowIndex, 1] = 0.2; 
            properties[rowIndex, 2] = 0.0;
            properties[rowIndex, 3] = CulvertData.ConcreteDensity_Bot;
        }

        private static void AddTopMaterialProperties(CulvertProject CulvertData, int rowIndex, ref double[,] properties)
        {
            // Elasticity and density both fall back to the bottom values when ConcreteDensity_Top
            // is not positive. The test is on density only, so ConcreteElasticity_Top is ignored
            // while the top density is 0; row 1 then equals row 0 in columns 0 and 3.
            properties[rowIndex, 0] = CulvertData.ConcreteDensity_Top > 0 ? CulvertData.ConcreteElasticity_Top : CulvertData.ConcreteElasticity_Bot;
            properties[rowIndex, 1] = 0.2; 
            properties[rowIndex, 2] = 0.0;
            properties[rowIndex, 3] = CulvertData.ConcreteDensity_Top > 0 ? CulvertData.ConcreteDensity_Top : CulvertData.ConcreteDensity_Bot;
        }
    }
}

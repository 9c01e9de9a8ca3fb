/*
 * Holds size and spacing values, as public fields, for line, nest and cross.
 */
namespace SolmeVan
{ 
    public class MeshZone
    {
        public double lineSize;
        public double nestSize;
        public double crossSize;

        public double lineSpacing;
        public double nestSpacing;
        public double crossSpacing;
        
    }
}

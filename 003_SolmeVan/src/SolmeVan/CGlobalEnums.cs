/*
 * Declares an empty class holding nothing but a public parameterless constructor.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace SolmeVan
{
    public class CGlobalEnums
    {
        public CGlobalEnums()
        { }

     
    }
}

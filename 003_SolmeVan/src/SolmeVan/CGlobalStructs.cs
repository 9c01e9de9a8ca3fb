/*
 * Declares an empty class whose only member is a public parameterless constructor.
 */
namespace SolmeVan
{
    public class CGlobalStructs
    {

        public CGlobalStructs() { }
    }
}

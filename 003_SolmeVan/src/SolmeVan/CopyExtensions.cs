using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace SolmeVan
{
    public static class CopyExtensions
    {
        /// <summary>
        /// A full copy through binary serialization, so every object reached must be Serializable.
        /// </summary>
        public static T DeepCopy<T>(this T source)
        {
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace SolmeVan
{
    /// <summary>
    /// Limits what a BinaryFormatter may build from a file to the types that the program's own files
    /// hold: the types of SolmeVan and Renledex, primitives, enums, strings, dates, the collections
    /// they use and, for crash files, exceptions. Any other type name in the stream throws.
    /// </summary>
    public sealed class ProjectFileBinder : SerializationBinder
    {
        private static readonly Type[] AllowedSystemTypes =
        {
            typeof(string), typeof(object), typeof(DateTime),
            typeof(Nullable<>), typeof(System.Collections.ArrayList), typeof(System.Collections.Generic.List<>),
            typeof(System.Collections.Generic.Queue<>),
            typeof(System.Collections.Generic.Dictionary<,>), typeof(System.Collections.Generic.KeyValuePair<,>),
            typeof(System.Collections.ObjectModel.ObservableCollection<>),
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Assemblies are matched by simple name when the saved version is not the one at hand,
            // as the formatter itself does, so files from another build still open.
            Type type = Type.GetType(typeName + ", " + assemblyName, name =>
            {
                try { return Assembly.Load(name); } catch (IOException) { }
                try { return Assembly.Load(name.Name); } catch (IOException) { return null; }
            }, null, false);
            if (type == null || !IsAllowed(type))
                throw new SerializationException("Unexpected type in file: " + typeName);
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            if (type.IsArray)
                return IsAllowed(type.GetElementType());
            if (type.IsGenericType && !type.IsGenericTypeDefinition)
                return IsAllowed(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(IsAllowed);

            string assembly = type.Assembly.GetName().Name;
            // An interface is never built; it names the declared type of a stored member.
            return assembly == "SolmeVan" || assembly == "Renledex" || type.IsPrimitive || type.IsEnum || type.IsInterface
                || AllowedSystemTypes.Contains(type) || typeof(Exception).IsAssignableFrom(type)
                // ObservableCollection's monitor, the comparers a Dictionary keeps and an exception's Data
                || type.DeclaringType != null && AllowedSystemTypes.Contains(type.DeclaringType)
                || type.Assembly == typeof(object).Assembly && type.Namespace == "System.Collections.Generic" && type.Name.Contains("EqualityComparer")
                || type.FullName == "System.Collections.ListDictionaryInternal";
        }
    }
}

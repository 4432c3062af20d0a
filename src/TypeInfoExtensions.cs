using System.Collections.Generic;
using System.Reflection;

namespace Solribex
{
    public static class TypeInfoExtensions
    {
        /// <summary>
        /// The properties declared on the type and then on each of its base types, so a model
        /// lists the columns that stand on its key base class too.
        /// </summary>
        public static IEnumerable<PropertyInfo> GetAllProperties(this TypeInfo typeInfo)
        {
            for (var type = typeInfo; type != null; type = type.BaseType == null ? null : type.BaseType.GetTypeInfo())
            {
                foreach (var property in type.DeclaredProperties)
                {
                    yield return property;
                }
            }
        }
    }
}

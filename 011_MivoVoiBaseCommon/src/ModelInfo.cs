/*
 * Gathers every type in this assembly marked with EntityMetadata or LinkMetadata, building the
 * list on the first call and then returning that same list instance on every later call.
 */
using MivoVo.iBase.Common.Attributes;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MivoVo.iBase.Common
{
    public static class ModelInfo
    {
        static List<Type> _entityTypes = null;

        public static IEnumerable<Type> GetEntityTypes()
        {
            // Entity types are added before link types, so callers see that order; a type carrying
            // both attributes would be listed twice.
            if (_entityTypes == null)
            {
                _entityTypes = new List<Type>();
                _entityTypes.AddRange(GetTypesWithAttribute<EntityMetadata>());
                _entityTypes.AddRange(GetTypesWithAttribute<LinkMetadata>());
            }
            return _entityTypes;
        }

        static IEnumerable<Type> GetTypesWithAttribute<T>()
        {
            // Only the assembly that holds ModelInfo is scanned, so models kept in any other
            // assembly never appear.
            foreach (Type type in Assembly.GetExecutingAssembly().GetTypes())
            {
                if (type.GetCustomAttributes(typeof(T), true).Length > 0)
                {
                    yield return type;
                }
            }
        }
    }
}

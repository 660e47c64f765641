using System;
using System.Collections.Generic;

namespace MyopiaControl.Scripts
{
    public static class TypeExt
    {
        /// <summary>
        /// Every type in the loaded assemblies that is assignable to baseType, except baseType
        /// itself, abstract ones included. Types from another load of the same assembly are not
        /// assignable, so they are left out. Assemblies whose types can't be listed are skipped.
        /// </summary>
        public static List<Type> SubTypes(Type baseType)
        {
            List<Type> result = new List<Type>();
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (Exception)
                {
                    continue;
                }
                for (int i = 0; i < types.Length; i++)
                {
                    if (types[i] != baseType && baseType.IsAssignableFrom(types[i]))
                    {
                        result.Add(types[i]);
                    }
                }
            }
            return result;
        }
    }
}

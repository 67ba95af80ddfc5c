// Stand-in for ExtensityMethodLibrary's extension methods: find components by type name, self-destroy, enum names, drop destroyed list items.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ExtensityMethodLibrary
{
    public static class ExtensityMethod
    {
        public static void ClearNullItem<T>(ref List<T> list) where T : UnityEngine.Object
        {
            list.RemoveAll(item => item == null);
        }

        public static Component GetComponentInChildren(this GameObject gameObject, string typeName, bool includeInactive)
        {
            List<Component> found = gameObject.GetComponentsInChildren(typeName, includeInactive);
            return found.Count > 0 ? found[0] : null;
        }

        public static List<Component> GetComponentsInChildren(this GameObject gameObject, string typeName, bool includeInactive)
        {
            List<Component> found = new List<Component>(gameObject.GetComponentsInChildren<Component>(includeInactive));
            found.RemoveAll(c => c.GetType().Name != typeName);
            return found;
        }

        public static void DestroyObject(this GameObject gameObject)
        {
            UnityEngine.Object.Destroy(gameObject);
        }

        public static List<string> EnumValues(this Type enumType)
        {
            return new List<string>(Enum.GetNames(enumType));
        }
    }
}

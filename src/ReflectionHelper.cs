/*
 * Builds and caches, per type, the list of instance fields to serialize for subclasses of
 * DependencyObject. It collects fields declared on the type and each base class up to, but not
 * including, DependencyObject, skipping fields marked NonSerialized and delegate-typed fields.
 * Lists are cached in a static table keyed by type; any other type gets null and is not cached.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Diagnostics;
using System.Collections;

namespace Collage
{
    public class ReflectionHelper
    {
        public static List<FieldInfo> GetSerializableFieldInformation(Type _type)
        {
            if (ReflectionHelper.serializationLists.ContainsKey(_type))
            {
                return (serializationLists[_type] as List<FieldInfo>);
            }
            else if (_type.IsSubclassOf(typeof(DependencyObject)))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                // DeclaredOnly on each level, together with walking BaseType, picks up private
                // fields of base classes that a single GetFields call on the derived type would
                // not return.
                for (Type base_t = _type; base_t != null && base_t != typeof(DependencyObject); base_t = base_t.BaseType)
                {
                    FieldInfo[] baseFields = base_t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    foreach (FieldInfo field in baseFields)
                    {
                        if (field.IsNotSerialized)
                        {
                            Debug.Print("Field {0} will not be serialized: Is marked NonSerialized.", field.Name);
                        }
                        else if (field.FieldType.IsSubclassOf(typeof(MulticastDelegate)) 
                            || field.FieldType.IsSubclassOf(typeof(Delegate)))
                        {
                            Debug.Print("Field {0} will not be serialized: Is a subclass of MulticastDelegate.", field.Name);
                        }
                        else
                            list.Add(field);
                    }
                }
                // Later calls for the same type return this same list object from the cache.
                ReflectionHelper.serializationLists.Add(_type, list);
                return list;
            }
            else
                return null;
        }

        /// <summary>
        /// Maps each Type to its List&lt;FieldInfo&gt;, which is why lookups cast the stored value
        /// back.
        /// </summary>
        private static Hashtable serializationLists = new Hashtable();
    }
}

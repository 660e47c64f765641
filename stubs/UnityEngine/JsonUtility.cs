// Stand-in for UnityEngine.JsonUtility, on Newtonsoft.Json with Unity's serializer rules:
// only fields (public, or non-public with [SerializeField]); [NonSerialized], static, readonly
// and const fields and all properties are left out; a nested custom type needs [Serializable]
// (dictionaries and other System types are skipped);
// unknown keys are dropped and missing keys keep their defaults; FromJson<Base> reads only the
// base's fields; objects are made without running a constructor that takes arguments. ToJson
// writes null strings as "" and null lists as [], as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            DateParseHandling = DateParseHandling.None,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore,
        };

        public static T FromJson<T>(string json)
        {
            // Unity throws an ArgumentException when T derives from MonoBehaviour or
            // ScriptableObject, or when T is an array, list or primitive type. This stub passes
            // every T to Newtonsoft.Json, which reads top-level arrays, lists and primitives and
            // builds a UnityEngine.Object subclass like any other class.
            return JsonConvert.DeserializeObject<T>(json, s_Settings);
        }

        public static string ToJson(object obj)
        {
            if (obj == null)
            {
                return "";
            }
            return JsonConvert.SerializeObject(obj, s_Settings);
        }

        private sealed class UnityContractResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                var chain = new List<Type>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    chain.Insert(0, t);
                }
                foreach (Type t in chain)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                                                         | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)
                            || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                            || !IsSerializableType(f.FieldType))
                        {
                            continue;
                        }
                        members.Add(f);
                    }
                }
                return members;
            }

            private static bool IsSerializableType(Type type)
            {
                if (type.IsPrimitive || type.IsEnum || type == typeof(string))
                {
                    return true;
                }
                if (type.IsArray)
                {
                    return type.GetArrayRank() == 1 && IsElementType(type.GetElementType());
                }
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    return IsElementType(type.GetGenericArguments()[0]);
                }
                if (type.Namespace == "UnityEngine" && type.IsValueType)
                {
                    return true;
                }
                // .NET marks Dictionary, DateTime ... [Serializable]; Unity still skips them.
                bool system = type.Namespace != null && type.Namespace.StartsWith("System");
                return !system && !type.IsAbstract && !typeof(Object).IsAssignableFrom(type)
                       && type.IsDefined(typeof(SerializableAttribute), false);
            }

            private static bool IsElementType(Type type)
            {
                bool collection = type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>));
                return !collection && IsSerializableType(type);
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                property.Ignored = false;
                property.ValueProvider = new NullAsEmpty(property.ValueProvider, ((FieldInfo)member).FieldType);
                return property;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                contract.OverrideCreator = null;
                contract.CreatorParameters.Clear();
                ConstructorInfo ctor = objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, Type.EmptyTypes, null);
                contract.DefaultCreator = ctor != null
                    ? () => ctor.Invoke(null)
                    : () => RuntimeHelpers.GetUninitializedObject(objectType);
                contract.DefaultCreatorNonPublic = false;
                return contract;
            }
        }

        // On writing, a null string is written as "" and a null list or array as [], as Unity does.
        private sealed class NullAsEmpty : IValueProvider
        {
            private readonly IValueProvider m_Inner;
            private readonly Type m_Type;

            public NullAsEmpty(IValueProvider inner, Type type)
            {
                m_Inner = inner;
                m_Type = type;
            }

            public void SetValue(object target, object value)
            {
                m_Inner.SetValue(target, value);
            }

            public object GetValue(object target)
            {
                object value = m_Inner.GetValue(target);
                if (value != null)
                {
                    return value;
                }
                if (m_Type == typeof(string))
                {
                    return "";
                }
                if (m_Type.IsArray)
                {
                    return Array.CreateInstance(m_Type.GetElementType(), 0);
                }
                // A null field of a non-generic [Serializable] class reaches this line and is
                // written as JSON null. Unity does not keep null for such classes and writes an
                // object holding that class's default field values instead.
                return m_Type.IsGenericType ? Activator.CreateInstance(m_Type) : null;
            }
        }
    }
}

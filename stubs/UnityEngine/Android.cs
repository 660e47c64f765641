// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy).
// A Java class name resolves to a C# class marked [JavaClass("java.name")] in an assembly the
// host registered with AndroidJavaObject.RegisterJavaClasses. Calls go by member name and
// argument count through reflection; AndroidJavaObject arguments are unwrapped to the C# object
// they wrap. A proxy's own public methods are called back by name through Invoke.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        private static readonly Dictionary<string, Type> s_Classes = new Dictionary<string, Type>();

        internal Type m_Type;
        internal object m_Instance;

        /// <summary>Stand-in only: makes the [JavaClass] types of this assembly reachable by Java name.</summary>
        public static void RegisterJavaClasses(Assembly assembly)
        {
            lock (s_Classes)
            {
                foreach (Type t in assembly.GetTypes())
                {
                    var attr = t.GetCustomAttribute<JavaClassAttribute>();
                    if (attr != null)
                    {
                        s_Classes[attr.name] = t;
                    }
                }
            }
        }

        internal AndroidJavaObject()
        {
        }

        public AndroidJavaObject(string className, params object[] args)
        {
            m_Type = ClassFor(className);
            object[] values = Unwrap(args);
            foreach (ConstructorInfo ctor in m_Type.GetConstructors())
            {
                if (Fits(ctor.GetParameters(), values))
                {
                    m_Instance = ctor.Invoke(Convert(ctor.GetParameters(), values));
                    return;
                }
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: no constructor of " + className
                                           + " takes " + values.Length + " arguments");
        }

        internal static Type ClassFor(string className)
        {
            lock (s_Classes)
            {
                if (s_Classes.TryGetValue(className, out Type t))
                {
                    return t;
                }
            }
            throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(m_Instance, BindingFlags.Instance, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Result<T>(Invoke(m_Instance, BindingFlags.Instance, methodName, args));
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Result<T>(Invoke(null, BindingFlags.Static, methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            // With no arguments, Invoke tries a static method of that name first, then a property,
            // then a field, whereas Unity's GetStatic reads only a static Java field.
            return Result<T>(Invoke(null, BindingFlags.Static, fieldName, Array.Empty<object>()));
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, where Dispose releases the reference to the
        /// Java object.
        /// </summary>
        public void Dispose()
        {
        }

        private static T Result<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)Wrap(value);
            }
            if (value == null)
            {
                return default(T);
            }
            return value is T t ? t : (T)System.Convert.ChangeType(value, typeof(T));
        }

        private static AndroidJavaObject Wrap(object value)
        {
            if (value == null || value is AndroidJavaObject)
            {
                return (AndroidJavaObject)value;
            }
            return new AndroidJavaObject { m_Type = value.GetType(), m_Instance = value };
        }

        // A method of that name and argument count; with no arguments also a field or property.
        private object Invoke(object target, BindingFlags kind, string name, object[] args)
        {
            object[] values = Unwrap(args);
            BindingFlags flags = kind | BindingFlags.Public | BindingFlags.FlattenHierarchy;
            // The first public method with this name whose arguments fit wins, and primitives are
            // converted with Convert.ChangeType; Unity instead picks the overload from a JNI
            // signature built from the argument types.
            foreach (MethodInfo m in m_Type.GetMethods(flags))
            {
                if (m.Name == name && Fits(m.GetParameters(), values))
                {
                    try
                    {
                        return m.Invoke(target, Convert(m.GetParameters(), values));
                    }
                    catch (TargetInvocationException e) when (e.InnerException != null)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
            if (values.Length == 0)
            {
                PropertyInfo p = m_Type.GetProperty(name, flags);
                if (p != null)
                {
                    return p.GetValue(target);
                }
                FieldInfo f = m_Type.GetField(name, flags);
                if (f != null)
                {
                    return f.GetValue(target);
                }
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + m_Type.Name + "." + name
                                           + " with " + values.Length + " arguments");
        }

        internal static object[] Unwrap(object[] args)
        {
            if (args == null)
            {
                return Array.Empty<object>();
            }
            var values = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                values[i] = args[i] is AndroidJavaObject j ? j.m_Instance : args[i];
            }
            return values;
        }

        internal static bool Fits(ParameterInfo[] parameters, object[] values)
        {
            if (parameters.Length != values.Length)
            {
                return false;
            }
            for (int i = 0; i < values.Length; i++)
            {
                Type p = parameters[i].ParameterType;
                object v = values[i];
                bool ok = v == null ? !p.IsValueType : p.IsInstanceOfType(v) || (p.IsPrimitive && v is IConvertible);
                if (!ok)
                {
                    return false;
                }
            }
            return true;
        }

        internal static object[] Convert(ParameterInfo[] parameters, object[] values)
        {
            var converted = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                Type p = parameters[i].ParameterType;
                object v = values[i];
                converted[i] = v == null || p.IsInstanceOfType(v) ? v : System.Convert.ChangeType(v, p);
            }
            return converted;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            m_Type = ClassFor(className);
        }
    }

    public class AndroidJavaProxy
    {
        /// <summary>
        /// This stub ignores the interface name, while Unity resolves it to a Java interface class
        /// when the proxy is built.
        /// </summary>
        public AndroidJavaProxy(string javaInterface)
        {
        }

        /// <summary>
        /// How the Java side (the Android stand-in) calls the listener: the proxy's public method of
        /// that name and argument count runs on the caller's thread.
        /// </summary>
        public virtual object Invoke(string methodName, params object[] args)
        {
            object[] values = AndroidJavaObject.Unwrap(args);
            foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                if (m.Name == methodName && AndroidJavaObject.Fits(m.GetParameters(), values))
                {
                    try
                    {
                        return m.Invoke(this, AndroidJavaObject.Convert(m.GetParameters(), values));
                    }
                    catch (TargetInvocationException e) when (e.InnerException != null)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + GetType().Name + "." + methodName);
        }
    }
}

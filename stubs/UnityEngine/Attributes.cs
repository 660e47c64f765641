// Stand-in for the UnityEngine attributes the app puts on its classes and fields, plus two
// stand-in-only markers: PrefabWidget (which components a placeholder prefab creates on demand)
// and JavaClass (which C# class answers for a Java class name in the Android bridge).
using System;

namespace UnityEngine
{
    // No AttributeUsage restriction on purpose: the app also puts it on a class (LoginView.cs).
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute
    {
    }

    /// <summary>
    /// Stand-in only. Marks a component type that a prefab would carry: GetComponent on a
    /// placeholder object creates it when it is missing. Inherited, so subclasses qualify too.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class PrefabWidgetAttribute : Attribute
    {
    }

    /// <summary>
    /// Stand-in only. Names the Java class a C# class answers for in the Android bridge, e.g.
    /// [JavaClass("com.unity3d.player.UnityPlayer")]. See AndroidJavaObject.RegisterJavaClasses.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class JavaClassAttribute : Attribute
    {
        public string name { get; }

        public JavaClassAttribute(string name)
        {
            this.name = name;
        }
    }
}

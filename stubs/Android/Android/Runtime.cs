// Stand-in for Android.Runtime and Android.Annotation (Mono.Android): the attributes and the resource
// id manager the Android head and its generated Resource class use.
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        /// <summary>On a device this copies the app's resource ids into the libraries' Resource classes.
        /// The headless host loads no Android library resources, so there is nothing to update.</summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Annotation
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class TargetApiAttribute : Attribute
    {
        public int Value { get; set; }
    }
}

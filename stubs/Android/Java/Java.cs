// Stand-in for the Java runtime types the Android head uses (Java.Lang, Java.IO, Java.Util of Mono.Android).
using System;

namespace Java.Lang
{
    /// <summary>Base of every Android object (what Context.GetSystemService and Bundle.Get return).</summary>
    public class Object
    {
    }

    public interface ICharSequence
    {
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;
        public String(string value) { this.value = value ?? ""; }
        public override string ToString() => value;
    }

    public sealed class Boolean : Object
    {
        readonly bool value;
        public Boolean(bool value) { this.value = value; }
        public override string ToString() => value ? "true" : "false";
    }

    public sealed class Integer : Object
    {
        readonly int value;
        public Integer(int value) { this.value = value; }
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}

namespace Java.IO
{
    public class IOException : Exception
    {
        public IOException(string message) : base(message) { }

        public void PrintStackTrace() => Console.Error.WriteLine(ToString());
    }
}

namespace Java.Util
{
    public sealed class UUID : Java.Lang.Object
    {
        readonly Guid value;
        UUID(Guid value) { this.value = value; }

        /// <summary>
        /// An unparsable name throws FormatException here, where Java's UUID.fromString throws
        /// IllegalArgumentException; Guid.Parse also accepts forms, such as braces, that Java
        /// rejects.
        /// </summary>
        public static UUID FromString(string name) => new UUID(Guid.Parse(name));

        public override bool Equals(object obj) => obj is UUID other && other.value == value;
        public override int GetHashCode() => value.GetHashCode();
        public override string ToString() => value.ToString("D");
    }
}

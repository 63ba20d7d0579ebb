// Stand-in for the Java types of Mono.Android that the app names: the base object of the
// Android classes and the boxed types that the code aliases.
namespace Java.Lang
{
    public class Object
    {
    }

    public sealed class String : Object
    {
    }

    public abstract class Number : Object
    {
    }
}

namespace Android.Runtime
{
    /// <summary>
    /// Marks a parameter that Java declares as an int and the binding exposes as an enum.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Parameter | System.AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : System.Attribute
    {
    }
}

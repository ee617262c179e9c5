/*
 * Policy for resolving unregistered types: attempt it, fail, or resolve only generics.
 */
namespace TinyIoC
{
    public enum UnregisteredResolutionActions
    {
        AttemptResolve,
        Fail,
        GenericsOnly
    }
}

/*
 * Whether a failed named resolution falls back to unnamed resolution or fails.
 */
namespace TinyIoC
{
    public enum NamedResolutionFailureActions
    {
        AttemptUnnamedResolution,
        Fail
    }
}

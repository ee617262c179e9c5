/*
 * Choices for a container when a type gets another implementation: register single, register
 * multiple, or fail.
 */
namespace TinyIoC
{
    public enum DuplicateImplementationActions
    {
        RegisterSingle,
        RegisterMultiple,
        Fail
    }
}

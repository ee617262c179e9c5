/*
 * Holds a single string constant, NetResto, whose value equals its own name.
 */
namespace Brimera.Objects
{
    public class ActionRegistry
    {
        public const string NetResto = "NetResto";
    }
}

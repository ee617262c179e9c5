namespace Brimera.Objects
{
    /// <summary>
    /// Closed set of terminal device types exposed as shared static instances; PosMachine.DeviceType
    /// holds the Code.
    /// </summary>
    public class DeviceType
    {
        /// <summary>
        /// Hand-held order terminal (360 x 640 screen).
        /// </summary>
        public static readonly DeviceType TC_360_640 = new DeviceType { Code = "TC_360_640", Name = "TELECOMMANDE 360x640" };

        public string Code { get; private set; }

        public string Name { get; private set; }
    }
}

using Solridex.FootPedals.Platform;

namespace Solridex.FootPedals
{
    /// <summary>
    /// A connected foot pedal. Initialize reads what it needs from the HID device; ProcessInput
    /// turns each input report into pressed and released buttons on the device manager.
    /// </summary>
    public abstract class Device
    {
        public string Id { get; protected set; }

        public string Name { get; protected set; }

        public string HIDDevicePath { get; protected set; }

        public int InputReportLength { get; protected set; }

        internal abstract void Initialize(HIDDevice hidDevice);

        internal abstract void ProcessInput(byte[] data, int index, int bytesRead, DeviceManager deviceManager);
    }
}

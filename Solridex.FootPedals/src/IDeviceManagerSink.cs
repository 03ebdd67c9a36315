using System;

namespace Solridex.FootPedals
{
    /// <summary>
    /// Receives foot pedal device events.
    /// </summary>
    public interface IDeviceManagerSink
    {
        /// <summary>
        /// A device was connected.
        /// </summary>
        void DeviceConnected(Device device);

        /// <summary>
        /// A device was disconnected.
        /// </summary>
        void DeviceDisconnected(Device device);

        /// <summary>
        /// A button was pressed.
        /// </summary>
        void PressedButton(Device device, string button);

        /// <summary>
        /// A button was released.
        /// </summary>
        void ReleasedButton(Device device, string button);

        /// <summary>
        /// A device reported an error.
        /// </summary>
        void DeviceError(Device device, Exception exc);

        /// <summary>
        /// Enumerating devices failed.
        /// </summary>
        void DeviceEnumerationError(Exception exc);
    }
}

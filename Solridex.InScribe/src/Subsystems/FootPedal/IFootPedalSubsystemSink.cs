/*
 * Foot pedal callbacks: device connect and disconnect, button press and release by button name,
 * and errors that arise either during enumeration, without a device, or from one device.
 */
using Solridex.FootPedals;

using System;

namespace Solridex.InScribe.Subsystems.FootPedal
{
    public interface IFootPedalSubsystemSink
    {
        void DeviceConnected(Device device);
        void DeviceDisconnected(Device device);
        void PressedButton(Device device, string button);
        void ReleasedButton(Device device, string button);
        void DeviceEnumerationError(Exception exc);
        void DeviceError(Device device, Exception exc);
    }
}

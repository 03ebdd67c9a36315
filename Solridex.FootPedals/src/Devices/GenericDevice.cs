/*
 * Turns raw HID input reports from a generic foot pedal into button events. Initialize takes the
 * identity and report length from the HID device. Each ProcessInput call then hands the new and
 * prior states to the shared state-change routine and keeps the new one.
 */
using Solridex.FootPedals.Platform;
using System;
using System.Diagnostics;

namespace Solridex.FootPedals.Devices
{
    internal class GenericDevice : Device
    {
        private TraceSource traceSource;
        private byte[] previousInputState;

        public GenericDevice()
        {
            this.traceSource = new TraceSource(GetType().FullName);
        }

        internal override void Initialize(HIDDevice hidDevice)
        {
            this.Id = hidDevice.Path;
            this.HIDDevicePath = hidDevice.Path;
            this.Name = "Generic Foot Pedal";
            this.InputReportLength = hidDevice.InputReportLength;
        }


        internal override void ProcessInput(byte[] data, int index, int bytesRead, DeviceManager deviceManager)
        {
            // Any report whose length differs from the one recorded in Initialize is rejected, so
            // Initialize must run first.
            if (bytesRead != InputReportLength)
            {
                throw new ArgumentOutOfRangeException("bytesRead", "Report Length Invalid");
            }

            var currentInputState = Utils.GetInputStateFromBuffer(data, index, bytesRead);

            // On the first report previousInputState is still null.
            Utils.ProcessStateChange(this, currentInputState, this.previousInputState, deviceManager);

            this.previousInputState = currentInputState;            
        }
    }
}

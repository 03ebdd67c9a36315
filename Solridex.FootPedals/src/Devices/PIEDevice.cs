/*
 * Models a PIE-family foot pedal whose HID input reports must be exactly three bytes. Initialize
 * checks that length, seeds a zeroed prior state and picks a display name from the product id.
 * ProcessInput then checks each report's length, reads its state through the shared helper and
 * reports changes against the prior state. It stores the new state for the next call.
 */
using Solridex.FootPedals.Platform;
using System;
using System.Diagnostics;

namespace Solridex.FootPedals.Devices
{
    internal class PIEDevice : Device
    {
        private TraceSource traceSource;
        private const int pieDeviceReportLength = 3;
        private byte[] previousInputState;

        public PIEDevice()
        {
            this.traceSource = new TraceSource(GetType().FullName);
        }

        internal override void Initialize(HIDDevice hidDevice)
        {
            // Any other report length aborts initialization before any property is set.
            if (hidDevice.InputReportLength != pieDeviceReportLength)
            {
                throw new ArgumentOutOfRangeException("InputReportLength", "Invalid Report Length");
            }
            
            this.Id = hidDevice.Path;
            this.HIDDevicePath = hidDevice.Path;
            this.InputReportLength = hidDevice.InputReportLength;
            // The comparison starts from a zeroed state of the report's length, so the first
            // report is compared against a state with no bits set.
            this.previousInputState = new byte[InputReportLength];

            // Set descriptive name based on ProductId
            string deviceType;
            // Product ids 0xF7 through 0xFF map to named variants, and anything else falls back to
            // "PIE"; for example, 0xFA gives "SPX Foot Pedal".
            switch (hidDevice.ProductId)
            {
                case 0xF7:
                    deviceType = "Audiotranskription.de";
                    break;
                case 0xF8:
                    deviceType = "SBS";
                    break;
                case 0xF9:
                    deviceType = "DWX";
                    break;
                case 0xFA:
                    deviceType = "SPX";
                    break;
                case 0xFB:
                    deviceType = "DAC";
                    break;
                case 0xFC:
                    deviceType = "SWR";
                    break;
                case 0xFD:
                    deviceType = "Dictation Device";
                    break;
                case 0xFE:
                    deviceType = "DVI";
                    break;
                case 0xFF:
                    deviceType = "VEC";
                    break;
                default:
                    deviceType = "PIE";
                    break;
            }

            this.Name = string.Format("{0} Foot Pedal", deviceType);
        }

        private byte GetInputStateFromBuffer(byte[] data, int index, int bytesRead)
        {
            // Reads the byte after the one at offset index, that is, the report's second byte.
            return data[index + 1];
        }

        private int GetDeltaState(byte currentInputState, byte priorInputState)
        {
            // XOR sets a bit wherever the two states differ: prior 0x01 and current 0x03 give
            // 0x02.
            return priorInputState ^ currentInputState;
        }


        internal override void ProcessInput(byte[] data, int index, int bytesRead, DeviceManager deviceManager)
        {
            // A report must match the three-byte length validated in Initialize.
            if (bytesRead != InputReportLength)
            {
                throw new ArgumentOutOfRangeException("bytesRead", "Report Length Invalid");
            }

            var currentInputState = Utils.GetInputStateFromBuffer(data, index, bytesRead);

            Utils.ProcessStateChange(this, currentInputState, this.previousInputState, deviceManager);

            this.previousInputState = currentInputState;            
        }
    }
}

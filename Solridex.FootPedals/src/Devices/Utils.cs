using System;

namespace Solridex.FootPedals.Devices
{
    internal static class Utils
    {
        /// <summary>
        /// Copies one input report out of the read buffer, so it can be kept as the next baseline.
        /// </summary>
        internal static byte[] GetInputStateFromBuffer(byte[] data, int index, int bytesRead)
        {
            byte[] state = new byte[bytesRead];
            Array.Copy(data, index, state, 0, bytesRead);
            return state;
        }

        /// <summary>
        /// Each bit that differs from the previous report is a button: set now means pressed, clear
        /// means released. Buttons are named by bit number (byte index × 8 + bit) and told in that
        /// order. With no previous report nothing is told; the report only becomes the baseline.
        /// </summary>
        internal static void ProcessStateChange(Device device, byte[] currentInputState, byte[] previousInputState, DeviceManager deviceManager)
        {
            if (previousInputState == null)
                return;

            for (int i = 0; i < currentInputState.Length; i++)
            {
                int delta = currentInputState[i] ^ previousInputState[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((delta & (1 << bit)) == 0)
                        continue;

                    string button = (i * 8 + bit).ToString();
                    if ((currentInputState[i] & (1 << bit)) != 0)
                        deviceManager.OnPressedButton(device, button);
                    else
                        deviceManager.OnReleasedButton(device, button);
                }
            }
        }
    }
}

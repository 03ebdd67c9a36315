/*
 * Initializes PIEDevice and GenericDevice from a HIDDevice description and then feeds them raw
 * input reports through ProcessInput. Each bit that changes between one report and the next is
 * passed to the DeviceManager, which hands it on to the Sink listener as a press or release of a
 * named button. Feed sends all reports through one manager, so the recorded events keep their
 * order. Report lengths that do not fit the device are refused with ArgumentOutOfRangeException.
 */
using Solridex.FootPedals;
using Solridex.FootPedals.Devices;
using Solridex.FootPedals.Platform;
using Xunit;

namespace Solridex.Tests.FootPedals
{
    public class FootPedalDeviceTests
    {
        private class Sink : IDeviceManagerSink
        {
            public List<string> Events = new List<string>();
            public void DeviceConnected(Device device) => Events.Add("connected");
            public void DeviceDisconnected(Device device) => Events.Add("disconnected");
            public void PressedButton(Device device, string button) => Events.Add("pressed " + button);
            public void ReleasedButton(Device device, string button) => Events.Add("released " + button);
            public void DeviceError(Device device, Exception exc) => Events.Add("error");
            public void DeviceEnumerationError(Exception exc) => Events.Add("enumeration error");
        }

        /// <summary>
        /// Each report is passed whole, with offset 0 and its full length.
        /// </summary>
        private static List<string> Feed(Device device, params byte[][] reports)
        {
            var sink = new Sink();
            var manager = new DeviceManager();
            manager.AddListener(sink);
            foreach (byte[] report in reports)
                device.ProcessInput(report, 0, report.Length, manager);
            return sink.Events;
        }

        [Fact]
        public void PIEDevice_tells_presses_and_releases_in_order()
        {
            var device = new PIEDevice();
            // The device Id is the HID path, and product id 0xFB gives the name "DAC Foot Pedal".
            device.Initialize(new HIDDevice { Path = "/dev/hidraw-pedal", InputReportLength = 3, ProductId = 0xFB });
            Assert.Equal(("/dev/hidraw-pedal", "DAC Foot Pedal"), (device.Id, device.Name));

            // Byte 1 holds the buttons; the first report is compared with nothing pressed.
            var events = Feed(device, [0, 0x01, 0], [0, 0x03, 0], [0, 0x02, 0], [0, 0x00, 0]);

            // Trace of the reports: 0x01 sets bit 0, which is reported as button 8. 0x03 adds bit
            // 1, reported as button 9. 0x02 clears bit 0 and 0x00 clears bit 1.
            Assert.Equal(["pressed 8", "pressed 9", "released 8", "released 9"], events);
        }

        [Fact]
        public void GenericDevice_takes_its_first_report_as_the_baseline()
        {
            var device = new GenericDevice();
            device.Initialize(new HIDDevice { Path = "/dev/hidraw-generic", InputReportLength = 4, ProductId = 0x1234 });

            // The first report only sets the baseline and raises no event. In the second report,
            // byte 2 loses 0x04 (released 18) and byte 3 gains 0x01 (pressed 24). In the third,
            // byte 2 regains 0x04 (pressed 18).
            var events = Feed(device, [0, 0, 0x04, 0], [0, 0, 0x00, 0x01], [0, 0, 0x04, 0x01]);

            Assert.Equal(["released 18", "pressed 24", "pressed 18"], events);
        }

        [Fact]
        public void Wrong_report_lengths_are_refused()
        {
            // PIEDevice refuses a report length of 8. GenericDevice refuses a report shorter than
            // the 4 bytes it was initialized with.
            Assert.Throws<ArgumentOutOfRangeException>(() => new PIEDevice().Initialize(new HIDDevice { Path = "p", InputReportLength = 8 }));

            var device = new GenericDevice();
            device.Initialize(new HIDDevice { Path = "g", InputReportLength = 4 });
            Assert.Throws<ArgumentOutOfRangeException>(() => device.ProcessInput(new byte[3], 0, 3, new DeviceManager()));
        }
    }
}

using HidSharp;
using Solridex.FootPedals.Devices;
using Solridex.FootPedals.Platform;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Solridex.FootPedals
{
    /// <summary>
    /// Finds the connected foot pedals (HID devices of P.I. Engineering's vendor id, through
    /// HidSharp), reads their input reports on a background thread per device and tells every
    /// listener about connections, button presses and releases, and errors. Listener calls are
    /// posted to the context Initialize ran on, when there is one.
    /// </summary>
    public class DeviceManager
    {
        private const int pieVendorId = 0x05F3;

        private TraceSource traceSource;
        private SynchronizationContext synchronizationContext;
        private readonly List<IDeviceManagerSink> sinks = new List<IDeviceManagerSink>();
        // Open devices and their report streams, by HID device path.
        private readonly Dictionary<string, (Device Device, HidStream Stream)> devices = new Dictionary<string, (Device, HidStream)>();

        public DeviceManager()
        {
            traceSource = new TraceSource(GetType().FullName);
        }

        public void AddListener(IDeviceManagerSink sink)
        {
            sinks.Add(sink);
        }

        public void Initialize()
        {
            synchronizationContext = SynchronizationContext.Current;
        }

        /// <summary>
        /// Arrivals and removals come from HidSharp's device list, which keeps its own notification
        /// window, so the handle is not needed for it.
        /// </summary>
        public void RegisterForDeviceNotification(IntPtr windowHandle)
        {
            DeviceList.Local.Changed += (s, e) => EnumerateDevices();
        }

        /// <summary>
        /// Window hook; device changes arrive through RegisterForDeviceNotification, so no message is
        /// handled here.
        /// </summary>
        public IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            return IntPtr.Zero;
        }

        /// <summary>
        /// Opens the pedals not yet open and drops the ones that are gone. A pedal with three-byte
        /// reports is a PIEDevice; any other report length falls back to GenericDevice.
        /// </summary>
        public void EnumerateDevices()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(EnumerateDevices));
            try
            {
                lock (devices)
                {
                    List<HidDevice> present = DeviceList.Local.GetHidDevices(pieVendorId).ToList();
                    foreach (HidDevice hid in present.Where(i => !devices.ContainsKey(i.DevicePath)))
                        Connect(hid);
                    foreach (string path in devices.Keys.Where(p => !present.Any(i => i.DevicePath == p)).ToList())
                        Disconnect(path);
                }
            }
            catch (Exception exc)
            {
                Notify(i => i.DeviceEnumerationError(exc));
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        internal void OnPressedButton(Device device, string button)
        {
            Notify(i => i.PressedButton(device, button));
        }

        internal void OnReleasedButton(Device device, string button)
        {
            Notify(i => i.ReleasedButton(device, button));
        }

        private void Connect(HidDevice hid)
        {
            var hidDevice = new HIDDevice { Path = hid.DevicePath, InputReportLength = hid.GetMaxInputReportLength(), ProductId = hid.ProductID };
            Device device = new PIEDevice();
            try
            {
                device.Initialize(hidDevice);
            }
            catch (ArgumentOutOfRangeException)
            {
                device = new GenericDevice();
                device.Initialize(hidDevice);
            }

            HidStream stream;
            try
            {
                stream = hid.Open();
                stream.ReadTimeout = Timeout.Infinite;
            }
            catch (Exception exc)
            {
                Notify(i => i.DeviceError(device, exc));
                return;
            }

            devices[hid.DevicePath] = (device, stream);
            Notify(i => i.DeviceConnected(device));
            new Thread(() => ReadReports(device, stream)) { IsBackground = true, Name = device.Name }.Start();
        }

        private void Disconnect(string path)
        {
            (Device device, HidStream stream) = devices[path];
            devices.Remove(path);
            stream.Dispose();
            Notify(i => i.DeviceDisconnected(device));
        }

        /// <summary>
        /// A report that ProcessInput refuses is told as a device error and reading goes on; a failed
        /// read ends the thread, and disconnects the device unless Disconnect already closed it.
        /// </summary>
        private void ReadReports(Device device, HidStream stream)
        {
            byte[] buffer = new byte[device.InputReportLength];
            while (true)
            {
                int bytesRead;
                try
                {
                    bytesRead = stream.Read(buffer, 0, buffer.Length);
                }
                catch (Exception exc)
                {
                    lock (devices)
                    {
                        if (!devices.TryGetValue(device.HIDDevicePath, out var open) || open.Stream != stream)
                            return;
                        Notify(i => i.DeviceError(device, exc));
                        Disconnect(device.HIDDevicePath);
                    }
                    return;
                }

                try
                {
                    device.ProcessInput(buffer, 0, bytesRead, this);
                }
                catch (Exception exc)
                {
                    Notify(i => i.DeviceError(device, exc));
                }
            }
        }

        private void Notify(Action<IDeviceManagerSink> call)
        {
            if (synchronizationContext != null)
                synchronizationContext.Post(_ => sinks.ForEach(call), null);
            else
                sinks.ForEach(call);
        }
    }
}

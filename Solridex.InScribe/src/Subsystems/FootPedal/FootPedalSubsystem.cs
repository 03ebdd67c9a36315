/*
 * Keeps the list of connected foot pedal devices and relays device, button and error events from a
 * DeviceManager to any number of registered listeners. Initialize creates the manager and
 * subscribes this object as its sink. RegisterForDeviceNotification then hooks a window's message
 * procedure into the manager and enumerates the devices already attached. Connect and disconnect
 * events update the pedal list before they are forwarded, so a listener that reads FootPedals
 * during the callback sees the new state. Button and error events pass straight through to
 * listeners in the order they were added.
 */
using Solridex.FootPedals;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Interop;

namespace Solridex.InScribe.Subsystems.FootPedal;

public class FootPedalSubsystem : IDeviceManagerSink
{
    public FootPedalSubsystem()
    {
        traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);
    }

    /// <summary>
    /// True while at least one device reported as connected has not since been reported as
    /// disconnected.
    /// </summary>
    public bool HasFootPedals
    {
        get { return footPedals.Count() > 0; }
    }
    /// <summary>
    /// Returns the same list that connect and disconnect events modify, so callers see later
    /// changes rather than a snapshot.
    /// </summary>
    public List<Device> FootPedals
    {
        get { return footPedals; }
    }
    public bool IsConfiguringFootPedal { get; set; }

    public void Initialize()
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, "Initialize");
        try
        {
            deviceManager = new();
            // The listener is added before the manager's own initialization, so events raised
            // during that call already reach this object.
            deviceManager.AddListener(this);
            deviceManager.Initialize();
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    public void RegisterForDeviceNotification(Window window)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, "RegisterForDeviceNotification");
        try
        {
            // Requires Initialize to have run and the window to already have an HwndSource, which
            // it has once its handle exists; otherwise source or deviceManager is null here.
            var source = PresentationSource.FromVisual(window) as HwndSource;
            source.AddHook(deviceManager.WndProc);
            deviceManager.RegisterForDeviceNotification(source.Handle);
            // Enumerating after the registration reports pedals that were plugged in before it.
            deviceManager.EnumerateDevices();
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }
    /// <summary>
    /// Looks for pedals again, so one plugged in without a device notification is set up now.
    /// </summary>
    public void InstallFootPedalDeviceInfo()
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, "InstallFootPedalDeviceInfo");
        try
        {
            // Does nothing if Initialize has not run yet.
            deviceManager?.EnumerateDevices();
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    public void AddListener(IFootPedalSubsystemSink sink)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, "AddListener");
        try
        {
            // A listener that is already present is ignored, so each listener is called once per
            // event.
            if (sinks.Contains(sink))
            {
                return;
            }
            sinks.Add(sink);
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    public void RemoveListener(IFootPedalSubsystemSink sink)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, "RemoveListener");
        try
        {
            bool wasPresent = sinks.Remove(sink);
            if (!wasPresent)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "Listener was not present");
            }
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    #region IDeviceManagerSink
    public void DeviceConnected(Device device)
    {
        footPedals.Add(device);
        sinks.ForEach(i => i.DeviceConnected(device));
    }

    public void DeviceDisconnected(Device device)
    {
        // List.Remove compares with Equals; a device not in the list is skipped without error, but
        // listeners are still notified.
        footPedals.Remove(device);
        sinks.ForEach(i => i.DeviceDisconnected(device));
    }

    public void PressedButton(Device device, string button)
    {
        sinks.ForEach(i => i.PressedButton(device, button));
    }

    public void ReleasedButton(Device device, string button)
    {
        sinks.ForEach(i => i.ReleasedButton(device, button));
    }

    public void DeviceEnumerationError(Exception exc)
    {
        sinks.ForEach(i => i.DeviceEnumerationError(exc));
    }
    public void DeviceError(Device device, Exception exc)
    {
        sinks.ForEach(i => i.DeviceError(device, exc));
    }
    #endregion IDeviceManagerSink

    #region private
    DeviceManager? deviceManager;
    TraceSource traceSource;
    List<IFootPedalSubsystemSink> sinks = new();
    List<Device> footPedals = new();
    #endregion private
}

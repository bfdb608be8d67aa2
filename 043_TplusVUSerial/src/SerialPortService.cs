using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;

namespace Tplus.VUSerial
{
    public static class SerialPortService
    {
        private static List<string> _serialPorts;
        private static ManagementEventWatcher _arrival;
        private static ManagementEventWatcher _removal;
        private static event EventHandler<PortsChangedArgs> PortsChanged;
        private static readonly object _portsLock = new object();

        /// <summary>
        /// Gets the current available serial ports on the computer.
        /// </summary>
        public static List<string> GetPorts()
        {
            var ports = SerialPort.GetPortNames().ToList();
            ports.Sort();
            return ports;
        }

        /// <summary>
        /// Register for any serial port changes (insertions or removals) so that any updates to the available serial ports can be retreived
        /// through the event handler provided.
        /// </summary>
        /// <param name="portsChanged">The event handler used to receive any port updates.</param>
        public static void Register(EventHandler<PortsChangedArgs> portsChanged)
        {
            // The device watchers are created only for the first subscriber, so later
            // registrations share one pair of watchers.
            if (PortsChanged == null || PortsChanged.GetInvocationList().Length < 1)
                MonitorDeviceChanges();

            PortsChanged += portsChanged;
        }

        /// <summary>
        /// Unregister from any further serial port events.
        /// </summary>
        /// <param name="portsChanged">The port event handler to unregister.</param>
        public static void UnRegister(EventHandler<PortsChangedArgs> portsChanged)
        {
            PortsChanged -= portsChanged;

            // The watchers are stopped and disposed once the last handler is removed; a later
            // Register builds fresh ones.
            if (PortsChanged == null || PortsChanged.GetInvocationList().Length < 1)
                CleanUp();
        }

        /// <summary>
        /// Consider overriding in the *Winform* to clean up events and useless variables. 
        /// You might experience a memory leak if you forget this step.
        /// </summary>
        internal static void CleanUp()
        {
            // If MonitorDeviceChanges hit a ManagementException, the watchers may be null, so they
            // are skipped.
            _arrival?.Stop();
            _removal?.Stop();
            _arrival?.Dispose();
            _removal?.Dispose();
        }

        static void MonitorDeviceChanges()
        {
            // The sorted snapshot taken here is the baseline that later change events are compared
            // against.
            _serialPorts = GetPorts();

            try
            {
                var deviceArrival = new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent WHERE EventType = 2");
                var deviceRemoval = new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent WHERE EventType = 3");

                _arrival = new ManagementEventWatcher(deviceArrival);
                _removal = new ManagementEventWatcher(deviceRemoval);

                // Each device change of any kind fires these; the port list is compared again to
                // decide whether a serial port was involved.
                _arrival.EventArrived += (o, args) => RaisePortsChangedIfNecessary();
                _removal.EventArrived += (sender, eventArgs) => RaisePortsChangedIfNecessary();

                // Start listening for events
                _arrival.Start();
                _removal.Start();
            }
            catch (ManagementException)
            {
                _arrival?.Dispose();
                _removal?.Dispose();
                _arrival = null;
                _removal = null;
                throw;
            }
        }

        private static void RaisePortsChangedIfNecessary()
        {
            // Arrival and removal events can arrive on different threads, so the
            // compare-and-replace of the snapshot is serialised.
            lock (_portsLock)
            {
                var currentSerialPorts = GetPorts();
                string relatedPort = null;

                // A change that leaves the port count equal, such as a non-serial device, raises
                // no event.
                if (_serialPorts.Count == currentSerialPorts.Count) return;
                var eventType = currentSerialPorts.Count < _serialPorts.Count ? EventType.Removal : EventType.Insertion;

                if (eventType == EventType.Removal)
                {
                    // There are less SerialPorts available now. Find out which one(s) has been removed
                    for (var i = 0; i < currentSerialPorts.Count; i++)
                    {
                        // Both lists are sorted, so the first index where they differ names the
                        // removed port; with COM1,COM3,COM4 before and COM1,COM4 after, index 1
                        // gives COM3.
                        if (_serialPorts[i] != currentSerialPorts[i])
                        {
                            relatedPort = _serialPorts[i];
                            break;
                        }
                    }
                    // If not yet found it must be the last element
                    if (relatedPort == null)
                        relatedPort = _serialPorts[currentSerialPorts.Count];
                }
                else
                {
                    // There seems to be a new SerialPort. Find out which one(s) have been inserted
                    for (var i = 0; i < _serialPorts.Count; i++)
                    {
                        // With COM1,COM4 before and COM1,COM3,COM4 after, index 1 differs and COM3
                        // is reported as inserted.
                        if (_serialPorts[i] != currentSerialPorts[i])
                        {
                            relatedPort = currentSerialPorts[i];
                            break;
                        }
                    }
                    // If not yet found it must be the last element
                    if (relatedPort == null)
                        relatedPort = currentSerialPorts[_serialPorts.Count];
                }

                _serialPorts = currentSerialPorts;
                // The event is raised with a null sender and the new list, which becomes the next
                // baseline.
                PortsChanged.Raise(null, new PortsChangedArgs(eventType, _serialPorts, relatedPort));
            }
        }

        private static void Raise<T>(this EventHandler<T> handler, object sender, T args) where T : EventArgs
        {
            handler?.Invoke(sender, args);
        }
    }

    public class PortsChangedArgs : EventArgs
    {
        public PortsChangedArgs(EventType eventType, List<string> serialPorts, string relatedPort)
        {
            EventType = eventType;
            SerialPorts = serialPorts;
            RelatedPort = relatedPort;
        }

        public EventType EventType { get; private set; }
        public List<string> SerialPorts { get; private set; }
        public string RelatedPort { get; set; }
    }

    public enum EventType
    {
        Insertion = 0,
        Removal = 1
    }
}

// Stand-in for Android.Bluetooth (Mono.Android), headless: the adapter has one paired device, the
// terminal's built-in printer "InnerPrinter" (00:11:22:33:44:55), offering the serial port profile (SPP).
// Whatever a connected RFCOMM socket writes is kept by the device, so a print can be read back
// (BluetoothAdapter.DefaultAdapter.BondedDevices, then Received / ClearReceived on the device).
using System;
using System.Collections.Generic;
using System.IO;
using Java.Util;

namespace Android.Bluetooth
{
    public sealed class BluetoothManager : Java.Lang.Object
    {
        public BluetoothAdapter Adapter => BluetoothAdapter.DefaultAdapter;
    }

    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        /// <summary>
        /// Never null here, unlike Android, where DefaultAdapter is null on a device without
        /// Bluetooth.
        /// </summary>
        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

        readonly List<BluetoothDevice> bonded = new List<BluetoothDevice> { new BluetoothDevice("InnerPrinter", "00:11:22:33:44:55") };

        public ICollection<BluetoothDevice> BondedDevices => bonded.ToArray();
    }

    public sealed class BluetoothDevice : Java.Lang.Object
    {
        internal static readonly UUID SerialPortService = UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");

        readonly MemoryStream received = new MemoryStream();

        internal BluetoothDevice(string name, string address) {
            Name = name;
            Address = address;
        }

        public string Name { get; }
        public string Address { get; }

        public BluetoothSocket CreateRfcommSocketToServiceRecord(UUID uuid) => new BluetoothSocket(this, uuid);

        /// <summary>All the bytes the device received, in order.</summary>
        public byte[] Received {
            get { lock (received) return received.ToArray(); }
        }

        public void ClearReceived() {
            lock (received) received.SetLength(0);
        }

        internal void Receive(byte[] buffer, int offset, int count) {
            lock (received) received.Write(buffer, offset, count);
        }
    }

    public sealed class BluetoothSocket : Java.Lang.Object, IDisposable
    {
        readonly UUID service;

        internal BluetoothSocket(BluetoothDevice device, UUID service) {
            RemoteDevice = device;
            this.service = service;
            OutputStream = new DeviceStream(this);
        }

        public BluetoothDevice RemoteDevice { get; }
        public bool IsConnected { get; private set; }
        public Stream OutputStream { get; }

        /// <summary>
        /// Connects at once with no service discovery: only the serial port profile UUID succeeds
        /// and any other throws, where Android looks the service up on the remote device.
        /// </summary>
        public void Connect() {
            if (!service.Equals(BluetoothDevice.SerialPortService))
                throw new Java.IO.IOException("Service discovery failed");
            IsConnected = true;
        }

        /// <summary>
        /// Connect may be called again after Close here; on Android a closed socket cannot be
        /// reused.
        /// </summary>
        public void Close() { IsConnected = false; }

        public void Dispose() => Close();

        sealed class DeviceStream : Stream
        {
            readonly BluetoothSocket socket;

            public DeviceStream(BluetoothSocket socket) { this.socket = socket; }

            public override void Write(byte[] buffer, int offset, int count) {
                if (!socket.IsConnected) throw new Java.IO.IOException("socket closed");
                socket.RemoteDevice.Receive(buffer, offset, count);
            }

            public override void Flush() { }
            public override bool CanRead => false;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
        }
    }
}

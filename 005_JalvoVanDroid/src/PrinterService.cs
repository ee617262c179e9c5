/*
 * Finds a paired Bluetooth device and opens an RFCOMM connection to it for an EmbeddedPrinter.
 * GetPrinter scans the bonded devices for the first one whose address or name matches the request,
 * connects a socket using the serial-port UUID, and wraps that socket. The parameterless overload
 * searches by a fixed address. GetBlueToothDevices lists paired device names, and SendData writes
 * raw bytes to an open socket.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.Bluetooth;
using Java.Util;
using Java.IO;
using System.IO;
using Xamarin.Forms;
using JalvoVan.Services.Dependency;

[assembly: Xamarin.Forms.Dependency(typeof(JalvoVan.Droid.PrinterService))]
namespace JalvoVan.Droid
{
    public class PrinterService : IPrinterService
    {
        private static UUID PRINTER_UUID = UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");
        private static string Innerprinter_Address = "00:11:22:33:44:55";

        public static BluetoothAdapter GetBluetoothAdapter()
        {
            // Depends on MainActivity.Instance, so it can only be called after the activity's
            // OnCreate has run.
            var bluetoothManager = MainActivity.Instance.GetSystemService(Android.Content.Context.BluetoothService) as BluetoothManager;
            return bluetoothManager.Adapter;
        }

        public string[] GetBlueToothDevices()
        {
            List<string> data = new List<string>();
            BluetoothAdapter bluetoothAdapter = GetBluetoothAdapter();
            var pairedDevices = bluetoothAdapter.BondedDevices;
            foreach (BluetoothDevice device in pairedDevices)
            {
                // Only names are returned, in the bonded set's iteration order, so two devices
                // with the same name show up twice and callers cannot tell them apart.
                data.Add(device.Name);
            }
            return data.ToArray();
        }

        private static BluetoothDevice GetDevice(BluetoothAdapter bluetoothAdapter, GetPrinterRequest getPrinterRequest)
        {
            BluetoothDevice bluetoothDevice = null;

            var pairedDevices = bluetoothAdapter.BondedDevices;

            foreach (BluetoothDevice device in pairedDevices)
            {
                // For each device the address is checked before the name, and the loop stops at
                // the first device matching either. An earlier name match therefore wins over a
                // later address match. With no request or no match the result is null.
                if (getPrinterRequest != null && getPrinterRequest.Address != null && device.Address.Equals(getPrinterRequest.Address))
                {
                    bluetoothDevice = device;
                    break;
                }
                else if (getPrinterRequest != null && getPrinterRequest.PrinterName != null && device.Name != null && device.Name.Equals(getPrinterRequest.PrinterName))
                {
                    bluetoothDevice = device;
                    break;
                }
            }

            return bluetoothDevice;
        }

        private static BluetoothSocket GetSocket(BluetoothDevice device)
        {
            // With no device, GetPrinter still builds an EmbeddedPrinter over a null socket, and
            // SendData skips null sockets.
            if (device == null)
                return null;

            // Standard SerialPortService ID
            BluetoothSocket mSocket = device.CreateRfcommSocketToServiceRecord(PRINTER_UUID);
            // Connect blocks until the link is up and throws on failure. Nothing here catches it,
            // so the exception reaches the GetPrinter caller.
            mSocket.Connect();

            return mSocket;
        }

        public static void SendData(byte[] bytes, BluetoothSocket bluetoothSocket)
        {
            if (bluetoothSocket != null)
            {
                try
                {
                    var outStream = bluetoothSocket.OutputStream;
                    outStream.Write(bytes, 0, bytes.Length);
                }
                catch (Java.IO.IOException e)
                {
                    // Write errors are printed and not rethrown, so callers of SendData receive no
                    // failure signal.
                    e.PrintStackTrace();
                }
            }
        }

        public IEmbeddedPrinter GetPrinter()
        {
            return GetPrinter(new GetPrinterRequest()
            {
                Address = Innerprinter_Address,
            });
        }

        /*
         * Localiza la impresora utilizando las opciones que se encuentren precargadas en la configuración del dispositivo
         */
        public IEmbeddedPrinter GetPrinter(GetPrinterRequest getPrinterRequest)
        {
            var bluetoothAdapter = GetBluetoothAdapter();
            var device = GetDevice(bluetoothAdapter, getPrinterRequest);
            BluetoothSocket bluetoothSocket = null;
            bluetoothSocket = GetSocket(device);
            return new EmbeddedPrinter(bluetoothSocket);
        }

    }
}

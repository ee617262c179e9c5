/*
 * Sends printer commands as bytes over a Bluetooth socket supplied by the caller. PrintStr does
 * every write: it encodes a string and hands the bytes with the socket to PrinterService.SendData.
 * Init and the font methods only send fixed command strings through PrintStr with the default
 * encoding. Step turns a distance into a number of line feeds.
 */
using Android.Bluetooth;
using JalvoVan.Services.Dependency;
namespace JalvoVan.Droid
{
    public class EmbeddedPrinter : IEmbeddedPrinter
    {
        private BluetoothSocket _BluetoothSocket;
        public EmbeddedPrinter(BluetoothSocket bluetoothSocket)
        {
            _BluetoothSocket = bluetoothSocket;
        }

        public void CutPaper(int mode)
        {
           
        }

        public void FontSetNormal()
        {
            PrintStr(string.Format("{0}{1}", "\u001B!\0", "\u001B2"), null);
        }

        public void FontSetBig()
        {
            PrintStr(string.Format("{0}{1}", "\u001B!\u0011", "\u001B2"), null);
        }

        public void FontSetLittle()
        {
            PrintStr(string.Format("{0}{1}", "\u001B!\u0001", "\u001B2"), null);
        }

        public int GetCutMode()
        {
            return 0;
        }

        public int GetDotLine()
        {
            return 0;
        }

        public int GetStatus()
        {
            return 0;
        }

        public void Init()
        {
          PrintStr("\u001B@", null);
        }

        public void LeftIndents(short indent)
        {
           
        }

        /// <summary>
        /// A null charset selects ASCII encoding, which turns each character outside ASCII into
        /// '?', so text with accents needs a charset name. Encoding.GetEncoding throws for an
        /// unknown name.
        /// </summary>
        public void PrintStr(string str, string charset)
        {
            byte[] buff = (charset == null ? System.Text.Encoding.ASCII : System.Text.Encoding.GetEncoding(charset)).GetBytes(str);
            PrinterService.SendData(buff, _BluetoothSocket);
        }

        public void SetGray(int level)
        {
           
        }

        public void SpaceSet(sbyte wordSpace, sbyte lineSpace)
        {
          
        }

        public int Start()
        {
            return 0;
        }

        /// <summary>
        /// Sends one line feed per whole 24 units, using integer division: a step of 50 sends 2
        /// feeds and any step below 24 sends none.
        /// </summary>
        public void Step(int step)
        {
            int count = step / 24;
            for (int i = 0; i < count; i++)
            {
                PrintStr("\n", null);
            }
        }

  
    }
}

// Stand-in for the scanner maker's SDK class csp2, which drives a CSP-2 scanner in its cradle on a
// COM port through a Windows DLL. Here a scanner in its cradle is the text file COM<port>.txt in the
// folder csp2 under the temp folder: its first line is the scanner's serial number, each further line
// one scanned barcode. Only the members that the program calls are here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Opticon
{
    public class csp2
    {
        public delegate void csp2CallBackFunctionAll(int nComport);

        public struct BarCodeDataPacket
        {
            public string strBarData;
        }

        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "csp2");
        private static readonly object busy = new object();
        private static csp2CallBackFunctionAll callBack = null;
        private static Timer timer = null;
        private static volatile bool polling = false;
        private static string[] readLines = new string[0];

        /// <summary>
        /// Keeps the callback and calls it every second for each scanner in its cradle while polling
        /// is enabled.
        /// </summary>
        public static int StartPollingAll(csp2CallBackFunctionAll callBackFunction)
        {
            callBack = callBackFunction;
            polling = true;
            if (timer == null)
            {
                timer = new Timer(Poll, null, 1000, 1000);
            }
            return 0;
        }

        public static int EnablePolling()
        {
            polling = true;
            return 0;
        }

        public static int DisablePolling()
        {
            polling = false;
            return 0;
        }

        private static void Poll(object state)
        {
            if (!polling || !Monitor.TryEnter(busy)) return;
            try
            {
                string[] files = Directory.Exists(Folder) ? Directory.GetFiles(Folder, "COM*.txt") : new string[0];
                foreach (string file in files)
                {
                    int nComport;
                    if (polling && int.TryParse(Path.GetFileNameWithoutExtension(file).Substring(3), out nComport))
                    {
                        callBack(nComport);
                    }
                }
            }
            finally
            {
                Monitor.Exit(busy);
            }
        }

        private static string PortFile(int nComport)
        {
            return Path.Combine(Folder, "COM" + nComport + ".txt");
        }

        private static string[] Lines(int nComport)
        {
            return File.Exists(PortFile(nComport)) ? File.ReadAllLines(PortFile(nComport)) : null;
        }

        private static IEnumerable<string> Barcodes(string[] lines)
        {
            return lines.Skip(1).Select(line => line.Trim()).Where(line => line != "");
        }

        /// <summary>
        /// The number of barcodes in the scanner's memory.
        /// </summary>
        public static int DataAvailable(int nComport)
        {
            string[] lines = Lines(nComport);
            return lines == null ? 0 : Barcodes(lines).Count();
        }

        /// <summary>
        /// Reads the serial number and the barcodes from the scanner; returns how many barcodes were
        /// read, or -1 when no scanner is in the cradle.
        /// </summary>
        public static int ReadData(int nComport)
        {
            string[] lines = Lines(nComport);
            if (lines == null) return -1;
            readLines = lines.Take(1).Concat(Barcodes(lines)).ToArray();
            return readLines.Length - 1;
        }

        public static int GetDSR(int nComport)
        {
            return File.Exists(PortFile(nComport)) ? 1 : 0;
        }

        /// <summary>
        /// Reads only the serial number from the scanner; no barcodes.
        /// </summary>
        public static int Interrogate(int nComport)
        {
            string[] lines = Lines(nComport);
            if (lines == null) return -1;
            readLines = lines.Take(1).ToArray();
            return 0;
        }

        public static int GetDeviceId(out string szDeviceId, int nComport)
        {
            szDeviceId = readLines.Length > 0 ? readLines[0].Trim() : "";
            return szDeviceId.Length;
        }

        public static int GetPacket(out BarCodeDataPacket aPacket, int nBarcodeNumber, int nComport)
        {
            aPacket = new BarCodeDataPacket();
            if (nBarcodeNumber < 0 || nBarcodeNumber + 1 >= readLines.Length) return -1;
            aPacket.strBarData = readLines[nBarcodeNumber + 1];
            return aPacket.strBarData.Length;
        }

        /// <summary>
        /// Empties the scanner's memory; the serial number stays.
        /// </summary>
        public static int ClearData(int nComport)
        {
            string[] lines = Lines(nComport);
            if (lines == null) return -1;
            File.WriteAllLines(PortFile(nComport), lines.Take(1));
            return 0;
        }
    }
}

/*
 * Writes timestamped lines to a text log. The parameterless constructor recreates the log in the
 * temp directory and writes a start line. The other constructor only stores the given path. Each
 * MyLogFile call opens the file for append, writes one line and closes it.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace RentaLin
{
    public class LogFile
    {
        private string fileName;
        public LogFile()
        {
            // Log file in the user's temp directory
            fileName = Path.Combine(Path.GetTempPath(), "LantelixPortalScanAppLog.txt");
            // FileMode.Create empties an existing log, so each start begins a fresh file.
            using (StreamWriter outputFile = new StreamWriter(new FileStream(fileName, FileMode.Create)))
            {
                outputFile.WriteLine("{0} : {1} versie {2} gestart", DateTime.Now.ToString("dd-MM-yyyy HH:mm"), Application.ProductName, Application.ProductVersion); 
            }
        }

        public LogFile(string fileName)
        {
            this.fileName = fileName;
        }

        public void MyLogFile(string strCategory, string strMessage)
        {
            // Append creates the file when missing; each line reads "dd-MM-yyyy HH:mm : category -
            // message".
            using (StreamWriter outputFile = new StreamWriter(new FileStream(fileName, FileMode.Append)))
            {
                outputFile.WriteLine("{0} : {1} - {2}", DateTime.Now.ToString("dd-MM-yyyy HH:mm"), strCategory, strMessage);
            }
        }
    }
}

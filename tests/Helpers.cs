using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RentaLin.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RentaLin.Tests
{
    /// <summary>
    /// What the tests share: a recording xdg-open on PATH, the scanner stand-in's folder, and the
    /// dialogs that the program opens on its worker threads.
    /// </summary>
    static class Helpers
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "rentalin-tests");
        static readonly string OpenedFile = Path.Combine(Folder, "geopend.txt");

        static Helpers()
        {
            Directory.CreateDirectory(Folder);
            WriteScript(Path.Combine(Folder, "xdg-open"), "echo \"$1\" >> \"" + OpenedFile + "\"");
            Environment.SetEnvironmentVariable("PATH", Folder + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>
        /// The settings of a new user.
        /// </summary>
        public static void NewUser()
        {
            Settings.Default.ServerUri = "";
            Settings.Default.DeviceId = "";
            Settings.Default.WindowLocation = Point.Empty;
            Settings.Default.DriverInstalled = false;
        }

        public static void WriteScript(string path, string line)
        {
            File.WriteAllText(path, "#!/bin/sh\n" + line + "\n");
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
        }

        /// <summary>
        /// What the program has asked xdg-open to open since the last call.
        /// </summary>
        public static string[] Opened()
        {
            string[] opened = File.Exists(OpenedFile) ? File.ReadAllLines(OpenedFile) : new string[0];
            File.Delete(OpenedFile);
            return opened;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Puts a scanner with these barcodes in its cradle on COM3.
        /// </summary>
        public static void Scan(string serial, params string[] barcodes)
        {
            string folder = Path.Combine(Path.GetTempPath(), "csp2");
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, "COM3.tmp"), new[] { serial }.Concat(barcodes));
            File.Delete(Path.Combine(folder, "COM3.txt"));
            File.Move(Path.Combine(folder, "COM3.tmp"), Path.Combine(folder, "COM3.txt"));
        }

        /// <summary>
        /// Keeps the settings window's thread answering, as its message loop does in the program.
        /// </summary>
        public static void Wait(int milliseconds)
        {
            for (int i = 0; i < milliseconds / 50; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Waits for a dialog other than the settings window, of the given type name if one is
        /// given, or returns null.
        /// </summary>
        public static Form Dialog(int seconds = 30, string typeName = null)
        {
            for (int i = 0; i < seconds * 10; i++)
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is FormSettings) && f.Visible && (typeName == null || f.GetType().Name == typeName));
                if (form != null) return form;
                Wait(100);
            }
            return null;
        }

        /// <summary>
        /// Closes the next message box and gives its text and caption.
        /// </summary>
        public static string[] CloseMessage()
        {
            Form box = Dialog(30, "MessageBoxForm");
            Assert.NotNull(box);
            string text = Field<string>(box, "msgbox_text");
            string caption = box.Text;
            box.Invoke((Action)box.Close);
            Wait(500);
            return new[] { text, caption };
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}

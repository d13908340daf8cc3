using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using RentaLin.Properties;
using Xunit;

namespace RentaLin.Tests
{
    /// <summary>
    /// The portal stand-in, started through its own start script for the scan tests.
    /// </summary>
    public sealed class Portal : IDisposable
    {
        public readonly string Address;
        readonly Process process;

        public Portal()
        {
            int port = Helpers.FreePort();
            Address = "https://localhost:" + port;
            // The start script is found four folders above the test output folder and gets the
            // port as its only argument.
            string start = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/Portal/start"));
            process = Process.Start(new ProcessStartInfo("sh", "\"" + start + "\" " + port) { UseShellExecute = false });
            for (int i = 0; i < 300; i++)
            {
                try
                {
                    new TcpClient("localhost", port).Close();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(500);
                }
            }
            throw new TimeoutException("Portal stand-in did not start");
        }

        public void Dispose()
        {
            process.Kill();
        }
    }

    /// <summary>
    /// As an IClassFixture, one Portal serves every test in this class, while xUnit builds a new
    /// ScanTests, and so a new settings window, for each test.
    /// </summary>
    public class ScanTests : IClassFixture<Portal>, IDisposable
    {
        readonly Portal portal;
        readonly FormSettings form;

        public ScanTests(Portal portal)
        {
            this.portal = portal;
            // ServerUri is set after NewUser clears it and before the window is built.
            Helpers.NewUser();
            Settings.Default.ServerUri = portal.Address;
            // Discards anything opened by earlier tests, so each test's Opened() calls see only
            // its own URLs.
            Helpers.Opened();
            form = new FormSettings();
            form.Show();
        }

        public void Dispose()
        {
            form.Close();
        }

        string OrderList(string url)
        {
            return new WebClient().DownloadString(url);
        }

        [Fact]
        public void ScannedBarcodesEndInThePortalsOrderList()
        {
            // Of the three barcodes the test expects 1234567890123 to go unrecognized, so the
            // message counts 2 and that number is absent from the page.
            Helpers.Scan("CSP2-0003", "8710000000011", "1234567890123", "8710000000035");

            Assert.StartsWith("Er zijn 2 artikel(en) herkend", Helpers.CloseMessage()[0]);
            string[] opened = Helpers.Opened();
            Assert.Single(opened);
            Assert.StartsWith(portal.Address + "/Bestellijst/", opened[0]);
            // The URL's last segment must be the hash of an empty company code, as no company is
            // chosen for this scanner.
            Assert.EndsWith("/" + form.CalculateMD5Hash(""), opened[0]);
            string page = OrderList(opened[0]);
            Assert.Contains("Boorhamer 5 kg", page);
            Assert.Contains("Bouwlamp LED", page);
            Assert.DoesNotContain("1234567890123", page);
            // After the order, the scanner file must hold only the serial line, so the barcodes
            // were cleared from the scanner's memory.
            Assert.Equal(new[] { "CSP2-0003" }, File.ReadAllLines(Path.Combine(Path.GetTempPath(), "csp2", "COM3.txt")));

            // DeviceId and DriverInstalled are checked after the window closes.
            form.Close();
            Assert.Equal("CSP2-0003", Settings.Default.DeviceId);
            Assert.True(Settings.Default.DriverInstalled);
        }

        [Fact]
        public void CompanyIsUsedDirectlyOrChosenAndAnnulerenStopsTheCall()
        {
            Helpers.Scan("CSP2-0002", "8710000000028");
            Assert.StartsWith("Er zijn 1 artikel(en) herkend", Helpers.CloseMessage()[0]);
            // CSP2-0002 gets no company dialog, yet its URL ends with the hash of VERHUUR.
            Assert.EndsWith("/" + form.CalculateMD5Hash("VERHUUR"), Helpers.Opened()[0]);

            Helpers.Scan("CSP2-0001", "8710000000028");
            CompanyDialog dialog = (CompanyDialog)Helpers.Dialog();
            // The dialog belongs to the program's worker thread, so its list and button are
            // changed through Invoke on that thread.
            dialog.Invoke((Action)(() =>
            {
                // Index 1 is the second company in the dialog's list, and the URL must then end
                // with the hash of BOUW02.
                Helpers.Field<ListBox>(dialog, "listBoxCompanys").SelectedIndex = 1;
                Helpers.Field<Button>(dialog, "buttonOk").PerformClick();
            }));
            Assert.StartsWith("Er zijn 1 artikel(en) herkend", Helpers.CloseMessage()[0]);
            string url = Helpers.Opened()[0];
            Assert.EndsWith("/" + form.CalculateMD5Hash("BOUW02"), url);
            Assert.Contains("Steigerplank 3 m", OrderList(url));

            Helpers.Scan("CSP2-0001", "8710000000011");
            dialog = (CompanyDialog)Helpers.Dialog();
            // Annuleren carries DialogResult.Cancel, which closes the dialog without setting
            // SelectedCompany.
            dialog.Invoke((Action)Helpers.Field<Button>(dialog, "buttonCancel").PerformClick);
            Helpers.Wait(3000);
            // Three seconds later there must be neither another dialog nor a message box, and
            // nothing opened, so cancelling sends nothing to the portal.
            Assert.Null(Helpers.Dialog(1));
            Assert.Empty(Helpers.Opened());
        }

        [Fact]
        public void ALaterScanWhileTheCompanyIsChosenKeepsTheFirstBarcodes()
        {
            Helpers.Scan("CSP2-0001", "8710000000011");
            CompanyDialog first = (CompanyDialog)Helpers.Dialog();
            Helpers.Scan("CSP2-0001", "8710000000028", "8710000000035");
            Helpers.Wait(3000);
            // Last() takes the dialog opened for the second scan.
            CompanyDialog second = Application.OpenForms.OfType<CompanyDialog>().Last();

            second.Invoke((Action)Helpers.Field<Button>(second, "buttonOk").PerformClick);
            // Answering the second dialog first must report 2 articles and the first dialog 1, so
            // each dialog keeps the barcodes of its own scan.
            Assert.StartsWith("Er zijn 2 artikel(en) herkend", Helpers.CloseMessage()[0]);
            first.Invoke((Action)Helpers.Field<Button>(first, "buttonOk").PerformClick);
            Assert.StartsWith("Er zijn 1 artikel(en) herkend", Helpers.CloseMessage()[0]);
        }

        [Fact]
        public void UnregisteredScannerGetsThePortalsFoutmelding()
        {
            Helpers.Scan("ONBEKEND", "8710000000011");

            string[] message = Helpers.CloseMessage();
            Assert.Equal("Scanner ONBEKEND is niet geregistreerd in het portaal.", message[0]);
            Assert.EndsWith(" - Foutmelding", message[1]);
            // A second message box follows and is closed without checking its text.
            Helpers.CloseMessage();
            Assert.Empty(Helpers.Opened());
        }

        [Fact]
        public void NothingRecognizedOpensNoOrderList()
        {
            Helpers.Scan("CSP2-0003", "1234567890123");

            // With only the unrecognized barcode the program shows this error and opens no order
            // list.
            Assert.Equal("Foutmelding: De gescande barcodes werden niet herkend", Helpers.CloseMessage()[0]);
            Assert.Empty(Helpers.Opened());
        }

        [Fact]
        public void CalculateMD5HashGivesUppercaseHex()
        {
            // The MD5 of "abc" in uppercase hex.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", form.CalculateMD5Hash("abc"));
        }
    }
}

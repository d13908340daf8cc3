/*
 * Sits in the system tray, listens to a barcode scanner through csp2 polling, and sends each batch
 * of scanned codes to a SOAP ordering service at the configured address. The constructor sets up
 * the key hash and the saved address, then starts polling. The polling callback UitlezenScanner
 * collects codes and hands them to AanroepenService on a new thread. That method may ask the
 * service for companies and let the user pick one, then adds the codes to a cart and opens the
 * resulting order list. Apply restarts polling with a new address, and closing the form saves
 * location, address and device id to user settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using RentaLin.SnelBestellen;
using System.Threading;
using RentaLin.Business;
using RentaLin.Properties;
using Opticon;

namespace RentaLin
{
    public partial class FormSettings : Form
    {
        /// <summary>
        /// Base address of the service, replaced by the saved ServerUri in the constructor or by
        /// the Apply button. Service and order-list paths are appended after a slash.
        /// </summary>
        private string serviceuri = "https://portaal.example";
        /// <summary>
        /// When this equals the value tested in AanroepenService, a company lookup runs before the
        /// cart call.
        /// </summary>
        private string companyCode = "DORRALIX";
        /// <summary>
        /// Device id from the scanner's last read that returned codes, or the saved one. It is sent
        /// with every service call and saved on close, where a non-empty value also marks drivers
        /// as installed.
        /// </summary>
        private string DeviceId = "";
        /// <summary>
        /// MD5 hex of the key, set once in the constructor. It is sent as the key on each service
        /// call and mixed into the order-list hash.
        /// </summary>
        private string sleutelId = "";

        /// <summary>
        /// Running total of barcodes reported across all reads.
        /// </summary>
        private int ReadBarcodes = 0;

        /// <summary>
        /// Ports whose last read or interrogate returned a non-negative result; each port appears
        /// at most once.
        /// </summary>
        private List<int> Ports = new List<int>();
        /// <summary>
        /// True only after StartPollingAll returned 0; it decides whether a start registers the
        /// callback again or only re-enables polling.
        /// </summary>
        private bool Started = false;
        /// <summary>
        /// Result of the last StartPollingAll call, -99 before the first attempt.
        /// </summary>
        private int iRetCallBack = -99;
        /// <summary>
        /// Kept in a field so the delegate handed to StartPollingAll stays reachable for as long as
        /// polling may call it.
        /// </summary>
        private csp2.csp2CallBackFunctionAll callBackAll = null;

        /// <summary>
        /// Parameter names paired with their parameter numbers; each entry's value starts at -1
        /// from the ParamInfo constructor.
        /// </summary>
        private ParamInfo[] Description = new ParamInfo[]
        {
            new ParamInfo("Code 39", 31),
            new ParamInfo("UPC", 9),
            new ParamInfo("Code128", 8),
            new ParamInfo("Code 39 Full ASCII", 54),
            new ParamInfo("UPC Supps", 53),
            new ParamInfo("Convert  UPC E to A", 41),
            new ParamInfo("Convert EAN8 to EAN13", 42),
            new ParamInfo("Convert EAN8 to EAN13 Type", 55),
            new ParamInfo("Send UPC A Check Digit", 43),
            new ParamInfo("Send UPC E Check Digit", 44),
            new ParamInfo("Code 39 Check Digit", 46),
            new ParamInfo("Xmit Code 39 Check Digit", 45),
            new ParamInfo("UPCE_ Preamble", 37),
            new ParamInfo("UPCA_ Preamble", 36),
            new ParamInfo("EAN 128", 52),
            new ParamInfo("Coupon Code", 56),
            new ParamInfo("I 2of5", 58),
            new ParamInfo("I 2of5 Check Digit", 65),
            new ParamInfo("Xmit I 2of5 Check Digit", 64),
            new ParamInfo("Convert ITF14 to EAN 13", 63),
            new ParamInfo("I 2of5 Length 1", 59),
            new ParamInfo("I 2of5 Length 2", 60),
            new ParamInfo("D 2of5", 57),
            new ParamInfo("D 2of5  Length 1", 61),
            new ParamInfo("D 2of5  Length 2", 62),
            new ParamInfo("Upcean Security Level", 47),
            new ParamInfo("UPC/EAN Supplemental Redundancy", 48),
            new ParamInfo("Scanner On-Time", 17),
            new ParamInfo("Comm Awake Time", 32),
            new ParamInfo("Baud Rate ", 13),
            new ParamInfo("Baud Switch Delay", 29),
            new ParamInfo("Reset Baud Rates", 28),
            new ParamInfo("Reject Redundant Barcode", 4),
            new ParamInfo("Host Connect Beep ", 10),
            new ParamInfo("Host Complete Beep", 11),
            new ParamInfo("Low-Battery Indication", 7),
            new ParamInfo("Auto_Clear", 15),
            new ParamInfo("Delete_Enable", 33),
            new ParamInfo("Data Protection", 49),
            new ParamInfo("Memory Full Indication", 50),
            new ParamInfo("Memory Low Indication", 51),
            new ParamInfo("Max Barcode Len", 34),
            new ParamInfo("Good Decode LED On Time", 30),
            new ParamInfo("Store_RTC ", 35),
            new ParamInfo("ASCII mode", 79),
            new ParamInfo("Buzzer Volume", 2),
            new ParamInfo("Buzzer On", 87),
            new ParamInfo("Buzzer Toggle", 85),
            new ParamInfo("Buzzer Auto On", 86),
            new ParamInfo("RSS", 20)
        };

        public FormSettings()
        {
            InitializeComponent();
         
            // Only the hex digest of the key is ever sent, never the key text itself.
            sleutelId = CalculateMD5Hash("YOUR_KEY_HERE");
            // An empty saved address leaves the default in place.
            if(!String.IsNullOrEmpty(Settings.Default.ServerUri))
            {
                serviceuri = Settings.Default.ServerUri;
            }

            if (serviceuri != null && serviceuri != String.Empty)
            {
                // The key hash and address are already set here because the callback's service
                // call reads both.
                StartLuisterenScanner();
            }
            
            // Restores the last known device id for display; the next read that returns codes
            // replaces it.
            DeviceId = Settings.Default.DeviceId;
            textBoxDeviceId.Text = DeviceId;
        }
        /// <summary>
        /// Hashes the ASCII bytes of input with MD5 and returns the 16-byte digest as 32 uppercase
        /// hex characters, two per byte ("X2" turns 10 into "0A"). Non-ASCII characters become '?'
        /// before hashing, and an empty string still yields 32 characters.
        /// </summary>
        public string CalculateMD5Hash(string input)
        {
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[]inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
            byte[] hash = md5.ComputeHash(inputBytes);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }
        private void FormSettings_Resize(object sender, EventArgs e)
        {
            // Minimizing hides the window completely, so it can only be brought back through the
            // tray icon or its menu.
            if (FormWindowState.Minimized == this.WindowState)
            {
                this.Hide();
            }
        }

        private void OnShowSettings(object sender, EventArgs e)
        {
            this.Show();
            // Show alone would leave a minimized window minimized; resetting WindowState restores
            // it.
            this.WindowState = FormWindowState.Normal;
        }
        private void OnExit(object sender, EventArgs e)
        {
            // Application.Exit raises FormClosing on open forms, so settings are still saved.
            Application.Exit();
        }

        /// <summary>
        /// Runs on a worker thread started by UitlezenScanner and reports every outcome in message
        /// boxes. Each XML reply is checked the same way: if the first child of the root is
        /// FOUTMELDING, its last attribute holds the error text. Any exception, including a reply
        /// missing an expected element, ends in a message box.
        /// </summary>
        private void AanroepenService(string eandata)
        {
            try
            {
                bool doorgaan = true;
                // All size limits are lifted so large replies are accepted. Transport security
                // requires an https address; an http one throws, and the outer catch shows the
                // message.
                System.ServiceModel.BasicHttpBinding basicHttpBinding = new System.ServiceModel.BasicHttpBinding();
                basicHttpBinding.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                
                basicHttpBinding.MaxBufferPoolSize = Int32.MaxValue;
                basicHttpBinding.MaxBufferSize = Int32.MaxValue;
                basicHttpBinding.MaxReceivedMessageSize = Int32.MaxValue;
                basicHttpBinding.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.Transport;
                basicHttpBinding.Security.Transport.ClientCredentialType = System.ServiceModel.HttpClientCredentialType.None;

                string resultaat = string.Empty;

                // For a base B the endpoint is "B/Webservices/SnelBestellen.asmx".
                SnelBestellenSoapClient service = new SnelBestellenSoapClient(basicHttpBinding, new EndpointAddress(string.Format("{0}/Webservices/SnelBestellen.asmx", serviceuri)));
                // Stays empty unless exactly one company comes back or one is picked; empty sends
                // the codes to AddToCart instead of a company cart.
                var companycode = string.Empty;
                if (companyCode == "DORRALIX")
                {
                    try
                    {
                        resultaat = service.GetCompanys(sleutelId, DeviceId);
                        var documentCompanys = System.Xml.Linq.XDocument.Parse(resultaat);
                        if (documentCompanys != null && documentCompanys.Root != null)
                        {
                            // First throws when the root has no child elements; the inner catch
                            // then shows the message and stops the send.
                            var localname = documentCompanys.Root.Elements().First().Name.LocalName;
                            if (localname == "FOUTMELDING")
                            {
                                var message = documentCompanys.Root.Elements().First().LastAttribute.Value;
                                // The title is the product name plus the element name in sentence
                                // case, so "FOUTMELDING" becomes "Foutmelding". doorgaan stays
                                // true after this, so the cart call still runs without a company.
                                MessageBox.Show(message, Application.ProductName + " - " + localname.First().ToString().ToUpper() + localname.Substring(1).ToLower());
                            }
                            else
                            {
                                List<Company> companys = new List<Company>();
                                // Each child of each COMPANYS element becomes one Company; a
                                // missing code, naam or plaats attribute throws and stops the
                                // send.
                                foreach (var item in documentCompanys.Root.Elements("COMPANYS").Elements())
                                {
                                    Company company = new Company
                                    {
                                        Code = item.Attribute("code").Value,
                                        Name = item.Attribute("naam").Value,
                                        City = item.Attribute("plaats").Value
                                    };
                                    companys.Add(company);
                                }
                                // With no companies the code stays empty and the plain cart is
                                // used.
                                if (companys.Count() == 1)
                                {
                                    companycode = companys.First().Code;
                                }
                                else if (companys.Count() > 1)
                                {
                                    CompanyDialog companyDialog = new CompanyDialog(companys);
                                    var result = companyDialog.ShowDialog();
                                    // Cancel stops the send; any other result besides OK carries
                                    // on without a company.
                                    if (result == DialogResult.OK)
                                    {
                                        companycode = companyDialog.SelectedCompany;
                                    }
                                    else if (result == DialogResult.Cancel)
                                    {
                                        // Stop verder gaan
                                        doorgaan = false;
                                    }
                                    companyDialog.Dispose();
                                }
                                    
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        MessageBox.Show(exc.Message);
                        // A failed company lookup ends the send before anything is added to a
                        // cart.
                        doorgaan = false;
                    }
                }
                if (doorgaan)
                {
                    if (String.IsNullOrEmpty(companycode))
                    {
                        resultaat = service.AddToCart(sleutelId, DeviceId, eandata);
                    }
                    else
                    {
                        resultaat = service.AddToCompanyCart(sleutelId, DeviceId, eandata, companycode);
                    }
                    XDocument document = XDocument.Parse(resultaat);

                    var localname = document.Root.Elements().First().Name.LocalName;
                    if (localname == "FOUTMELDING")
                    {
                        var message = document.Root.Elements().First().LastAttribute.Value;
                        MessageBox.Show(message, Application.ProductName + " - " + localname.First().ToString().ToUpper() + localname.Substring(1).ToLower());
                    }
                    else
                    {
                        // notFound counts articles with a non-empty opmerking attribute. For
                        // example, 5 articles with 2 remarks gives 3 recognised. An article with
                        // no opmerking attribute throws.
                        var artikelnummers = document.Root.Elements("ARTIKELEN").Elements().Count();
                        var notFound = document.Root.Element("ARTIKELEN").Elements().Where(artikel => !String.IsNullOrEmpty(artikel.Attribute("opmerking").Value)).Count();
                        var verbinding = document.Root.Elements("VERBINDING").First().Value;
                        // With nothing recognised only the error is shown and no page is opened.
                        if (artikelnummers - notFound < 1)
                        {
                            MessageBox.Show("Foutmelding: De gescande barcodes werden niet herkend");
                        }
                        else
                        {
                            MessageBox.Show(string.Format("Er zijn {0} artikel(en) herkend en in de bestellijst geplaatst. " + Environment.NewLine + "U kunt uw bestelling verder afronden via het portaal, welke nu wordt geladen.", (artikelnummers - notFound).ToString()));
                            // The link carries hashes, not raw values: MD5 of the VERBINDING text
                            // followed by the key hash, and MD5 of the company code (the empty
                            // string when none was chosen). It opens as
                            // base/Bestellijst/hash/hash.
                            var verbindingscode = CalculateMD5Hash(verbinding + sleutelId);
                            var debcode = CalculateMD5Hash(companycode);
                            Openen(string.Format("{0}/Bestellijst/{1}/{2}", serviceuri, verbindingscode, debcode));
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }
        /// <summary>
        /// Polling callback for one port. It reads stored data when some is available, otherwise
        /// interrogates when DSR is set. A non-negative result is the barcode count and keeps the
        /// port in Ports; a negative result, or no attempt, drops it. Codes are joined with a
        /// trailing ';' each, so "A" and "B" give "A;B;".
        /// </summary>
        private void UitlezenScanner(int nComport)
        {
            // Stays -1 when neither branch runs, so an idle port is removed from Ports.
            int nRet = -1;
            if (csp2.DataAvailable(nComport) > 0)
            {
                nRet = csp2.ReadData(nComport);
            }
            else if (csp2.GetDSR(nComport) > 0)
            {
                nRet = csp2.Interrogate(nComport);
            }

            if (nRet >= 0)	    // open? 
            {
                if (!(Ports.Contains(nComport)))
                {
                    Ports.Add(nComport);
                }
            }
            else
            {
                if (Ports.Contains(nComport))
                {
                    Ports.Remove(nComport);
                }
            }

            if (nRet >= 0)
            {
                // The count is copied because nRet is reused by the calls below.
                int nBarCodes = nRet;
                ReadBarcodes += nBarCodes;

                string deviceId;
                nRet = csp2.GetDeviceId(out deviceId, nComport);

                System.Text.StringBuilder data = new System.Text.StringBuilder(1000);
                if (nBarCodes > 0)
                {
                    for (int i = 0; i < nBarCodes; i++)
                    {
                        csp2.BarCodeDataPacket packet;
                        nRet = csp2.GetPacket(out packet, i, nComport);
                        data.Append(String.Format("{0};", packet.strBarData));
                    }
                    // Data is cleared only after every packet has been copied into the buffer.
                    csp2.ClearData(nComport);
                    DeviceId = deviceId;
                }
                if (nBarCodes > 0)
                {
                    // Copied into a local so each thread gets the text of its own batch.
                    string eandata = data.ToString();
                    // The service call runs on its own thread, so the polling callback returns
                    // without waiting for the web request and the dialogs that follow. Each thread
                    // gets its own copy, so a later scan doesn't replace codes not yet sent.
                    Thread th = new Thread(() => AanroepenService(eandata));
                    th.Start();
                }
            }
        }

        /// <summary>
        /// The first call registers the callback with StartPollingAll; on a nonzero return Started
        /// stays false, so the next call tries again. Because StopLuisterenScanner resets Started,
        /// a start after a stop registers again instead of calling EnablePolling. Exceptions go to
        /// Trace and are not rethrown.
        /// </summary>
        public void StartLuisterenScanner()
        {
            try
            {
                if (!Started)
                {
                    callBackAll = new csp2.csp2CallBackFunctionAll(UitlezenScanner);
                    iRetCallBack = csp2.StartPollingAll(callBackAll);
                    if (iRetCallBack != 0) return;
                    Started = true;
                }
                else
                {
                    csp2.EnablePolling();
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Turns polling off and clears Started, so the next start registers the callback anew.
        /// Errors go to Trace only.
        /// </summary>
        public void StopLuisterenScanner()
        {
            try
            {
                csp2.DisablePolling();
                Started = false;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }
        
        private void FormSettings_Load(object sender, EventArgs e)
        {
            this.Location = Settings.Default.WindowLocation;
            // A saved location of exactly (0,0) counts as unset. The window then goes to the
            // bottom-right of the primary working area, 5 px from the right edge and 45 px from
            // the bottom.
            if (this.Location.X == 0)
            {
                if (this.Location.Y == 0)
                {
                    Rectangle workingArea = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
                    this.Location = new Point(workingArea.Width - this.Width - 5, workingArea.Height - this.Height - 45);
                }
            }

            // Shows the address in use, whether saved or default.
            textBoxServerUri.Text = serviceuri;

            // The install button is hidden once an earlier close saved a non-empty device id.
            buttonInstallDrivers.Visible = !Settings.Default.DriverInstalled;
        }

        private void FormSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.WindowLocation = this.Location;
            Settings.Default.ServerUri = this.serviceuri;
            Settings.Default.DeviceId = this.DeviceId;
            // An empty device id, meaning no read with codes and none saved, keeps the install
            // button visible at the next start.
            Settings.Default.DriverInstalled = (this.DeviceId != "");
            Settings.Default.Save();
        }

        private void buttonMinimize_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // Polling stops before the address changes so no callback works with a half-updated
            // address.
            StopLuisterenScanner();
            textBoxServerUri.Text = textBoxServerUri.Text.Trim();
            // Voeg standaard voorvoegsel aan het adres toe
            if (textBoxServerUri.Text.IndexOf("http://") == -1 && textBoxServerUri.Text.IndexOf("https://") == -1)
            {
                textBoxServerUri.Text = "https://" + textBoxServerUri.Text;
            }
            this.serviceuri = textBoxServerUri.Text;

            Settings.Default.ServerUri = this.serviceuri;

            // After the prefix step the address is never empty, so polling always resumes.
            if (serviceuri != null && serviceuri != String.Empty)
            {
                StartLuisterenScanner();
            }
        }

        private void buttonInstallDrivers_Click(object sender, EventArgs e)
        {
            // The installer is started by relative name from the working directory. The app then
            // exits, and FormClosing saves the settings.
            Process.Start(@"USB Drivers Installer.exe");
            MessageBox.Show("De installatie van de drivers zijn gestart." + Environment.NewLine + "Zodra de drivers zijn geinstalleerd kunt u de applicatie opnieuw starten.");
            Application.Exit();
        }

        private void buttonOpenLog_Click(object sender, EventArgs e)
        {
            // Opens the same temp-directory log that LogFile writes; the button is hidden, but F1
            // reaches it through the KeyDown handler.
            Openen(Path.Combine(Path.GetTempPath(), "LantelixPortalScanAppLog.txt"));
        }

        /// <summary>
        /// Opens a url or file in its default program. Mono on Linux does not hand these on to
        /// xdg-open itself (mono/mono#19836), so there xdg-open is started directly.
        /// </summary>
        private static void Openen(string doel)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // The target is quoted so a path with spaces reaches xdg-open as one argument.
                Process.Start("xdg-open", "\"" + doel + "\"");
            }
            else
            {
                Process.Start(doel);
            }
        }

        private void FormSettings_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview on the form lets F1 reach this handler even when a child control has
            // focus.
            if (e.KeyCode == Keys.F1)
            {
                buttonOpenLog_Click(sender, e);
            }
        }
    }
}

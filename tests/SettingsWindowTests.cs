/*
 * Tests the settings window without a portal: the address kept on Apply, hiding and the tray menu,
 * settings saved on close and put back at the next start, the driver installer button, and F1
 * opening the log. The constructor resets to a new user's settings before each test. Tests whose
 * actions end the program run the window on an OwnThread and check the results after Join.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RentaLin.Properties;
using Xunit;

namespace RentaLin.Tests
{
    public class SettingsWindowTests
    {
        public SettingsWindowTests()
        {
            Helpers.NewUser();
        }

        /// <summary>
        /// Menu items are private fields, so they are fetched by reflection, and PerformClick
        /// raises their Click as a user's click would.
        /// </summary>
        static void Click(Form form, string item)
        {
            Helpers.Field<ToolStripMenuItem>(form, item).PerformClick();
        }

        /// <summary>
        /// Runs on a thread of its own, as Application.Exit ends the message loop of the thread it
        /// runs on; Join passes on what failed there.
        /// </summary>
        class OwnThread
        {
            readonly Thread thread;
            Exception failure;

            public OwnThread(Action action)
            {
                thread = new Thread(() =>
                {
                    // An exception on this thread would not reach the test's thread, so it is kept
                    // for Join to rethrow.
                    try { action(); }
                    catch (Exception e) { failure = e; }
                });
                thread.Start();
            }

            public void Join()
            {
                // Reading failure only after Join ensures the other thread's write to it is seen.
                thread.Join();
                if (failure != null) throw new Exception("On its own thread", failure);
            }
        }

        [Theory]
        [InlineData("  localhost:5443 ", "https://localhost:5443")]
        [InlineData("https://localhost:5443", "https://localhost:5443")]
        public void ApplyKeepsTheAddressWithAScheme(string typed, string kept)
        {
            using (FormSettings form = new FormSettings())
            {
                form.Show();
                form.Controls["textBoxServerUri"].Text = typed;
                ((Button)form.Controls["buttonApply"]).PerformClick();

                Assert.Equal(kept, form.Controls["textBoxServerUri"].Text);
                Assert.Equal(kept, Settings.Default.ServerUri);
            }
        }

        [Fact]
        public void VerbergenHidesAndTheTrayMenuShowsAndEnds()
        {
            FormSettings form = null;
            new OwnThread(() =>
            {
                form = new FormSettings();
                form.Show();
                ((Button)form.Controls["buttonMinimize"]).PerformClick();
                Assert.False(form.Visible);
                Click(form, "trayMenuSettings");
                Assert.True(form.Visible);
                Assert.Equal(FormWindowState.Normal, form.WindowState);

                // The location is set just before Exit, so the check after Reload shows that
                // ending through the tray menu saved it.
                form.Location = new Point(30, 50);
                Click(form, "trayMenuExit");
            }).Join();

            Assert.False(form.Visible);
            Settings.Default.Reload();
            Assert.Equal(new Point(30, 50), Settings.Default.WindowLocation);
        }

        [Fact]
        public void ClosingSavesTheSettingsThatTheNextStartPutsBack()
        {
            Settings.Default.ServerUri = "https://localhost:5443";
            Settings.Default.DeviceId = "CSP2-0002";
            using (FormSettings form = new FormSettings())
            {
                form.Show();
                Assert.Equal("CSP2-0002", form.Controls["textBoxDeviceId"].Text);
                form.Location = new Point(70, 80);
                form.Close();
            }
            // NewUser wipes the values in memory, and Reload then brings back what was stored. The
            // second window can only show them if closing the first one saved them.
            Helpers.NewUser();
            Settings.Default.Reload();

            using (FormSettings form = new FormSettings())
            {
                form.Show();
                Assert.Equal(new Point(70, 80), form.Location);
                Assert.Equal("https://localhost:5443", form.Controls["textBoxServerUri"].Text);
                Assert.Equal("CSP2-0002", form.Controls["textBoxDeviceId"].Text);
                Assert.False(form.Controls["buttonInstallDrivers"].Visible);
            }
        }

        [Fact]
        public void InstalleerDriversStartsTheInstallerAndEndsTheProgram()
        {
            string started = Path.Combine(Helpers.Folder, "installer-gestart");
            File.Delete(started);
            // The fake installer is a shell script under the installer's file name. The current
            // directory is switched to its folder and put back in finally.
            Helpers.WriteScript(Path.Combine(Helpers.Folder, "USB Drivers Installer.exe"), "touch \"" + started + "\"");
            string folder = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Helpers.Folder;
            FormSettings form = null;
            try
            {
                OwnThread thread = new OwnThread(() =>
                {
                    form = new FormSettings();
                    form.Show();
                    ((Button)form.Controls["buttonInstallDrivers"]).PerformClick();
                });
                // The message box is closed from this thread while the window's thread waits in
                // it, and only then is that thread joined.
                Assert.StartsWith("De installatie van de drivers zijn gestart.", Helpers.CloseMessage()[0]);
                thread.Join();
            }
            finally
            {
                Environment.CurrentDirectory = folder;
            }

            // The script must have run and the window must be hidden, as the installer button ends
            // the program.
            Assert.True(File.Exists(started));
            Assert.False(form.Visible);
        }

        [Fact]
        public void F1OpensTheEventLog()
        {
            string log = Path.Combine(Path.GetTempPath(), "LantelixPortalScanAppLog.txt");
            new LogFile();
            new LogFile(log).MyLogFile("Scanner", "COM3 gelezen");
            string[] lines = File.ReadAllLines(log);
            // The first line must end with "gestart", and the entry from MyLogFile must follow as
            // " : Scanner - COM3 gelezen".
            Assert.EndsWith("gestart", lines[0]);
            Assert.EndsWith(" : Scanner - COM3 gelezen", lines[1]);

            Helpers.Opened();
            using (FormSettings form = new FormSettings())
            {
                form.Show();
                // OnKeyDown is protected, so it is called by reflection to deliver F1 to the
                // window. The wait gives the xdg-open script time to record the path.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new KeyEventArgs(Keys.F1) });
                Helpers.Wait(1000);
            }
            // Exactly one thing is opened, and it is the log file's path.
            Assert.Equal(new[] { log }, Helpers.Opened());
        }
    }
}

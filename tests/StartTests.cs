/*
 * Checks FormSettings twice: after Helpers.NewUser, the shown form sits near the bottom right of
 * the primary working area with a default address and a visible driver button; after the saved
 * settings change, a new form takes their location and address.
 */
using System.Drawing;
using System.Windows.Forms;
using RentaLin.Properties;
using Xunit;

namespace RentaLin.Tests
{
    public class StartTests
    {
        [Fact]
        public void SettingsWindowShowsAddressAndStandsBottomRightOrInItsSavedPlace()
        {
            Helpers.NewUser();
            using (FormSettings form = new FormSettings())
            {
                form.Show();
                Rectangle area = Screen.PrimaryScreen.WorkingArea;
                // With a 1920x1040 working area and a 400x300 form, the expected location is
                // (1515, 695).
                Assert.Equal(new Point(area.Width - form.Width - 5, area.Height - form.Height - 45), form.Location);
                Assert.Equal("https://portaal.example", form.Controls["textBoxServerUri"].Text);
                Assert.True(form.Controls["buttonInstallDrivers"].Visible);
            }

            // These are written before the second form is built, so that form must pick up the new
            // values.
            Settings.Default.ServerUri = "https://localhost:5443";
            Settings.Default.WindowLocation = new Point(40, 60);
            using (FormSettings form = new FormSettings())
            {
                form.Show();
                Assert.Equal(new Point(40, 60), form.Location);
                Assert.Equal("https://localhost:5443", form.Controls["textBoxServerUri"].Text);
            }
        }
    }
}

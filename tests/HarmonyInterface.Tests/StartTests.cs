/*
 * Checks the start window: it opens on the splash panel with the attach button and version text,
 * each slider steps its value label through a fixed list of texts, and each logo click reaches
 * Process.Start.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using EConTech.Windows.MACUI;
using Xunit;

public class StartTests : DeviceTest
{
    /// <summary>
    /// Returns the label text at each slider position. It sets the value to 0 on the UI thread,
    /// then presses Right positions − 1 times, settling after each press so the label has updated
    /// before it is read.
    /// </summary>
    static List<string> Step(App app, string slider, string label, int positions)
    {
        List<string> shown = new List<string>();
        app.Ui(() => app.Get<MACTrackBar>(slider).Value = 0);
        shown.Add(app.Text(label));
        for (int i = 1; i < positions; i++)
        {
            app.Raise(slider, "OnKeyDown", new KeyEventArgs(Keys.Right));
            app.Settle();
            shown.Add(app.Text(label));
        }
        return shown;
    }

    [Fact]
    public void WindowOpensOnTheSplashAndTheSlidersShowTheirValues()
    {
        using (App app = new App())
        {
            Assert.True(app.Visible("SplashPanel"));
            Assert.True(app.Visible("AttachCable_btn"));
            Assert.Contains("Desktop Software - Version 3.0", app.Text("SplashVersion"));

            // The gear labels are unevenly spaced and end in ∞, so every stop is checked, not just
            // the ends.
            Assert.Equal(new[] { "5", "6", "7", "8", "9", "10", "12", "14", "16", "∞" }, Step(app, "GearTrackBar", "labelGearSliderVal", 10));
            Assert.Equal(new[] { "5", "10", "20", "30", "60", "120" }, Step(app, "SleepTrackBar", "labelTimeToSleepVal", 6));
        }
    }

    [Fact]
    public void LogosOpenTheMakersSite()
    {
        // Mono here has no program that opens a web address, so each click ends in Process.Start
        // failing inside the logo's own handler.
        using (App app = new App())
        {
            string[] logos = { "HarmonyLogo1", "HsyncLogo1", "LanreZoLogo1", "HarmonyLogo2", "HsyncLogo2", "pictureBox6" };
            foreach (string logo in logos)
                app.Click(logo);
            // The exceptions come back in click order, so the first three must come from
            // SplashLogo_Click.
            List<System.Exception> thrown = app.Settle(takeErrors: true);
            Assert.Equal(logos.Length, thrown.Count);
            for (int i = 0; i < logos.Length; i++)
            {
                Assert.Contains("Process.Start", thrown[i].StackTrace);
                Assert.Contains(i < 3 ? "SplashLogo_Click" : "Logopic_Click", thrown[i].StackTrace);
            }
        }
    }
}

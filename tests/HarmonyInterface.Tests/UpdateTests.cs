/*
 * Drives firmware updates from the app against a Hub started with model and bootloader arguments.
 * Each test attaches an app to a hub and writes a generated firmware file to a temp path. It runs
 * the update through the Update button and file chooser. It then checks the final message text,
 * the status lines the app showed and the image the hub wrote. YModem cases send raw bytes; USB
 * cases send S-record text built by S19.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>
/// Firmware updates: a 2.0 hub over YModem, a 1.0 hub through its USB bootloader.
/// </summary>
public class UpdateTests : DeviceTest
{
    /// <summary>
    /// Seeding Random makes a given seed yield the same bytes on every run, so a file can be
    /// compared byte for byte with the hub's image.
    /// </summary>
    static byte[] Bytes(int count, int seed)
    {
        byte[] bytes = new byte[count];
        new Random(seed).NextBytes(bytes);
        return bytes;
    }

    App Attached(string hubArguments, out Hub hub)
    {
        hub = Use(new Hub(hubArguments));
        App app = Use(new App());
        Attach(app);
        return app;
    }

    /// <summary>
    /// Runs one update and returns the text of the message that ends it, waiting up to 120 seconds.
    /// It then waits for the attach button to show again before the status-box check.
    /// </summary>
    string Update(App app, string file)
    {
        app.Click("Update_btn");
        app.ChooseFile(file);
        string result = app.Message(seconds: 120);
        app.Settle();
        app.Until(() => app.Get<System.Windows.Forms.Control>("AttachCable_btn").Visible);
        // The worker shows the status boxes; a box whose handle it made would answer InvokeRequired on the
        // UI thread too, and the next update's worker, on another thread, would recurse through Invoke.
        Assert.Empty(new[] { "textStat2", "textStat3", "textStat4" }.Where(box => app.Ui(() => app.Get<System.Windows.Forms.Control>(box).InvokeRequired)));
        return result;
    }

    [Theory]
    [InlineData("--model 2")]
    [InlineData("--model 2 --bootloader")]
    public void Ymodem2p0UpdateSendsTheFile(string hubArguments)
    {
        Hub hub;
        App app = Attached(hubArguments, out hub);
        if (hubArguments.Contains("--bootloader"))
            Assert.Contains("Connected to calrefen Automatic 2.0 Bootloader...\r\n\r\nNo calrefen Automatic Firmware Found...", app.Text("SplashInfo"));
        byte[] firmware = Bytes(3000, 1);
        string file = TempFile("firmware.bin");
        File.WriteAllBytes(file, firmware);
        List<string> progress = app.Watch("textStat2");

        Assert.Equal("Programming Successful", Update(app, file));
        Assert.Equal(firmware, File.ReadAllBytes(hub.ImageFile));
        Assert.Matches(@"Sending\.+\s+Done", app.Text("SplashInfo"));
        // Watch's list is read under its lock. Trimming, dropping blanks and Distinct reduce
        // repeated redraws to the order of distinct percentages shown.
        lock (progress) Assert.Equal(new[] { "0%", "25%", "50%", "76%", "100%" }, progress.Select(p => p.Trim()).Where(p => p != "").Distinct());
        hub.WaitFor("application on");
    }

    /// <summary>
    /// Whether this process still has the port open.
    /// </summary>
    static bool Holds(string port)
    {
        // Lists fd links under /proc that point at the port, or at it with the " (deleted)" suffix
        // Linux adds once the node is gone. Any output means a descriptor is still open.
        ProcessStartInfo find = new ProcessStartInfo("find", "/proc/" + Process.GetCurrentProcess().Id
            + "/fd -lname " + port + " -o -lname \"" + port + " (deleted)\"");
        find.UseShellExecute = false;
        find.RedirectStandardOutput = true;
        using (Process run = Process.Start(find))
            return run.StandardOutput.ReadToEnd().Trim() != "";
    }

    [Fact]
    public void YmodemUpdateThatLosesTheHubClosesThePort()
    {
        Hub hub;
        App app = Attached("--model 2 --bootloader", out hub);
        string port = Regex.Match(hub.Log, "/dev/pts/[0-9]+").Value;
        string file = TempFile("firmware.bin");
        File.WriteAllBytes(file, Bytes(3000, 7));
        app.Click("Update_btn");
        app.ChooseFile(file);
        // The sender waits a second after opening the port before it starts; the hub goes then.
        app.Until(() => app.Text("SplashInfo").Contains("Sending"));
        // Polls for up to 2 seconds (100 tries, 20 ms apart) until the app holds the port, so the
        // hub is lost mid-transfer rather than before the port opens.
        for (int i = 0; i < 100 && !Holds(port); i++)
            Thread.Sleep(20);
        hub.Stop();
        Assert.StartsWith("USB Serial error (11", app.Message(seconds: 30));
        app.Settle();
        Assert.False(Holds(port), "the port stayed open");
    }

    [Fact]
    public void YmodemRefusesAFileLargerThanTheRom()
    {
        Hub hub;
        App app = Attached("--model 2 --bootloader", out hub);
        string file = TempFile("firmware.bin");
        File.WriteAllBytes(file, new byte[106497]);
        Assert.Equal("File size exceeds ROM size", Update(app, file));
        Assert.False(File.Exists(hub.ImageFile));
    }

    /// <summary>
    /// S1 records for the given blocks, between a header and an end record.
    /// </summary>
    static string[] S19(Dictionary<int, byte[]> blocks)
    {
        List<string> lines = new List<string> { "S0030000FC" };
        foreach (KeyValuePair<int, byte[]> block in blocks)
        {
            // Each record is count, address high byte, address low byte, then data. Count is the
            // data length plus 3 for the address and checksum bytes, so a 16-byte block at 0x8000
            // starts S1138000.
            byte[] record = new[] { (byte)(block.Value.Length + 3), (byte)(block.Key >> 8), (byte)block.Key }.Concat(block.Value).ToArray();
            // The checksum is the ones' complement of the low byte of the sum: the int sum is
            // complemented, then cast to byte.
            lines.Add("S1" + BitConverter.ToString(record).Replace("-", "") + ((byte)~record.Sum(b => b)).ToString("X2"));
        }
        lines.Add("S9030000FC");
        return lines.ToArray();
    }

    [Theory]
    [InlineData("--model 1 --fw 0x0205")]
    [InlineData("--model 1 --bootloader")]
    public void Usb1p0UpdateFlashesTheFile(string hubArguments)
    {
        Hub hub;
        App app = Attached(hubArguments, out hub);
        if (hubArguments.Contains("--bootloader"))
            Assert.Contains("No calrefen Automatic Firmware Found...", app.Text("SplashInfo"));
        // The blocks leave gaps between them, include 5 bytes at an odd address, and the last ends
        // exactly at 0xFA00.
        Dictionary<int, byte[]> blocks = new Dictionary<int, byte[]> {
            { 0x8000, Bytes(16, 2) }, { 0x8010, Bytes(16, 3) }, { 0xC123, Bytes(5, 4) }, { 0xF9F0, Bytes(16, 5) } };
        string file = TempFile("firmware.s19");
        File.WriteAllLines(file, S19(blocks));
        List<string> addresses = app.Watch("textStat3");

        Assert.Equal("calrefen Automatic Firmware Updated Successfully!", Update(app, file));
        string status = app.Text("SplashInfo");
        Assert.Matches(@"Opening Device\.+\s+Open OK\r\nErasing\.+\s+Erase OK\r\nProgramming\.+\s+Program OK\r\nVerifying\.+\s+Verify OK\r\nResume\.+\s+OK", status);
        // Expected addresses step by 8 within a block: each 16-byte block shows two, the 5-byte
        // block one.
        lock (addresses) Assert.Equal(new[] { "0x8000", "0x8008", "0x8010", "0x8018", "0xC123", "0xF9F0", "0xF9F8" },
            addresses.Select(a => a.Trim()).Where(a => a != "").Distinct());
        byte[] flash = File.ReadAllBytes(hub.ImageFile);
        // The image spans 0x8000 to 0xFA00, 0x7A00 bytes. A block sits at its address minus
        // 0x8000, so 0xC123 lands at 0x4123.
        Assert.Equal(0xFA00 - 0x8000, flash.Length);
        foreach (KeyValuePair<int, byte[]> block in blocks)
            Assert.Equal(block.Value, flash.Skip(block.Key - 0x8000).Take(block.Value.Length));
        // 0x9000 lies in a gap no block covers, so it must still read 0xFF.
        Assert.Equal(0xFF, flash[0x9000 - 0x8000]);
        hub.WaitFor("application on");
    }

    [Fact]
    public void Usb1p0UpdateGivesUpWhenNoBootloaderAppears()
    {
        Hub hub;
        App app = Attached("--model 1 --fw 0x0205", out hub);
        hub.Stop();
        string file = TempFile("firmware.s19");
        File.WriteAllLines(file, S19(new Dictionary<int, byte[]> { { 0x8000, Bytes(8, 6) } }));
        DateTime start = DateTime.Now;
        Assert.Equal("Firmware Failed To Load. Please Reprogram.", Update(app, file));
        // More than 8 seconds must pass, so the app keeps trying to open the stopped device before
        // it gives up.
        Assert.True(DateTime.Now - start > TimeSpan.FromSeconds(8));
        Assert.Matches(@"Opening Device\.+\s+Open Failed", app.Text("SplashInfo"));
    }

    [Fact]
    public void Usb1p0UpdateFailsOnALineItCannotParse()
    {
        Hub hub;
        App app = Attached("--model 1 --fw 0x0205", out hub);
        string[] lines = S19(new Dictionary<int, byte[]> { { 0x8000, Bytes(8, 8) }, { 0x8008, Bytes(8, 9) } });
        string file = TempFile("firmware.s19");
        // An empty line goes after the header and first record, so parsing meets it between two
        // data records.
        File.WriteAllLines(file, lines.Take(2).Concat(new[] { "" }).Concat(lines.Skip(2)));
        Assert.Equal("Firmware Failed To Load. Please Reprogram.", Update(app, file));
    }
}

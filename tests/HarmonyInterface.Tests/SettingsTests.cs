using System.IO;
using System.Linq;
using System.Windows.Forms;
using EConTech.Windows.MACUI;
using HarmonyInterface;
using Xunit;

/// <summary>
/// Attach, Setup, Send, Save, Load and Exit, against the hub stand-in.
/// </summary>
public class SettingsTests : DeviceTest
{
    const string Hub2 = "--model 2 --fw 0x0401 --fw-ext 0x0300";
    const string Hub1Can = "--model 1 --fw 0x0205 --can 0x0101 --can-ext 0x0002";

    App Setup(string hubArguments, out Hub hub)
    {
        hub = Use(new Hub(hubArguments));
        App app = Use(new App());
        Attach(app);
        app.Click("Proceed_btn");
        app.Settle();
        Assert.False(app.Visible("SplashPanel"));
        return app;
    }

    [Theory]
    [InlineData("--model 1 --fw 0x0103", "Firmware Version: 2.3", "Harmony1p0Type", "")]
    [InlineData(Hub1Can, "Firmware Version: 2.5", "Harmony1p0Type", "CAN Firmware Version: 1.1.0.2")]
    [InlineData("--model 1 --fw 0x020C --fw-ext 0x0008", "Firmware Version: 2.12.0.8", "Harmony1p0Type", "")]
    [InlineData(Hub2, "Firmware Version: 4.1.3", "Harmony2p0Type", "CAN Enabled")]
    [InlineData(Hub2 + " --reply-gap 0.1", "Firmware Version: 4.1.3", "Harmony2p0Type", "CAN Enabled")]
    public void AttachPicksTheDeviceFromItsFirmware(string hubArguments, string version, string device, string canLine)
    {
        Use(new Hub(hubArguments));
        using (App app = new App())
        {
            Attach(app);
            Assert.Contains(version, app.Text("SplashInfo"));
            Assert.Equal(device, app.Field("AttachedDevice").GetType().Name);
            Assert.Equal(canLine != "", (bool)app.Field("Can_Available"));
            if (canLine != "")
                Assert.Equal(canLine, app.Text("textBoxCANVersion"));
            Assert.True(app.Visible("Proceed_btn") && app.Visible("Load_btn"));
        }
    }

    [Fact]
    public void AttachWithoutHubSaysSoAfterTheSecondScan()
    {
        using (App app = new App())
        {
            app.Click("AttachCable_btn");
            Assert.Equal("Unable to find calrefen Automatic Device. Please make sure it is attached correctly", app.Message(seconds: 20));
            app.Until(() => !app.Form.UseWaitCursor);
            Assert.True(app.Visible("AttachCable_btn"));
        }
    }

    [Fact]
    public void SetupShowsTheHubsValues()
    {
        Hub hub;
        App app = Setup(Hub2, out hub);
        Assert.Equal("18", app.Text("CogTeeth_drop"));
        Assert.Equal("38 (Bosch geared 15)", app.Text("Crankteeth_drop"));
        Assert.Equal("14", app.Text("labelGearSliderVal"));
        Assert.Equal(new[] { "65", "50", "35" }, new[] { "BasicCadenceHigh_drop", "BasicCadenceMed_drop", "BasicCadenceLow_drop" }.Select(app.Text));
        Assert.Equal("30", app.Text("labelTimeToSleepVal"));
        Assert.Equal(new[] { "35", "85", "100" }, new[] { "MinCadence_drop", "MaxCadence_drop", "LED_Brightness_drop" }.Select(app.Text));
        Assert.True(app.Visible("btn_Advance"));
        Assert.Equal((0.9F).ToString(), app.Text("txbox_LimpHomeRatio"));
        Assert.Equal((12.0F).ToString(), app.Text("txbox_LimpHomeVoltage"));
        Assert.Equal("500 kHz", app.Text("comboBox_FreqSelect"));
        Assert.Equal(new[] { "250", "251", "300", "301", "0", "1" }, Enumerable.Range(1, 6).Select(i => app.Text("textBox_CAN_ID" + i)));
        Assert.Equal("Dorveno", app.Text("comboPktGroup"));
        object device = app.Field("AttachedDevice");
        Assert.Equal(new ushort[] { 1000, 20, 3 }, (ushort[])App.Field(device, "part_number"));
        Assert.Equal(new ushort[] { 2018, 7, 1, 42 }, (ushort[])App.Field(device, "serial_number"));
    }

    [Theory]
    [InlineData("65=255", "65 (Bosch geared 26)")]
    [InlineData("65=20", "30")]
    public void SetupShowsACrankCountOutsideTheListAtItsNearestEnd(string register, string crank)
    {
        Hub hub;
        App app = Setup(Hub2 + " --reg " + register, out hub);
        Assert.Equal(crank, app.Text("Crankteeth_drop"));
    }

    [Fact]
    public void SetupFromAStoppedHubReportsTheLostConnection()
    {
        Hub hub = Use(new Hub(Hub2));
        App app = Use(new App());
        Attach(app);
        hub.Stop();
        app.Click("Proceed_btn");
        Assert.Equal("The calrefen Automatic System Does not appear to be connected.", app.Message());
        app.Settle();
        Assert.True(app.Visible("SplashPanel") && app.Visible("AttachCable_btn"));
    }

    [Fact]
    public void SendWritesEveryValueToTheHub()
    {
        Hub hub;
        App app = Setup(Hub2, out hub);
        app.Set("CogTeeth_drop", "22");
        app.Select("Crankteeth_drop", 12);
        app.Do(() => app.Get<MACTrackBar>("GearTrackBar").Value = 9);
        app.Do(() => app.Get<MACTrackBar>("SleepTrackBar").Value = 5);
        app.Set("BasicCadenceHigh_drop", "90");
        app.Set("BasicCadenceMed_drop", "60");
        app.Set("BasicCadenceLow_drop", "40");
        app.Set("MinCadence_drop", "50");
        app.Set("MaxCadence_drop", "95");
        app.Set("LED_Brightness_drop", "40");
        app.SetText("txbox_LimpHomeVoltage", (24.5F).ToString());
        app.SetText("txbox_LimpHomeRatio", (1.2F).ToString());
        app.Set("comboBox_FreqSelect", "250 kHz");
        app.SetText("textBox_CAN_ID1", "2FA");

        app.Click("SendData_btn");
        Assert.Equal("calrefen Automatic System Programmed Successfully!", app.Message());
        app.Settle();

        byte[] regs = hub.Registers;
        Assert.Equal(new byte[] { 22, 42, 0x03, 0xE8, 255, 90, 60, 40, 120 }, regs.Skip(64).Take(9));
        Assert.Equal(new byte[] { 50, 95, 40 }, regs.Skip(74).Take(3));
        Assert.Equal(new byte[] { 0, 245, 120 }, regs.Skip(79).Take(3));
        Assert.Equal(new byte[] { 0x02, 0xFA }, regs.Skip(88).Take(2));
        Assert.Equal(new byte[] { 1, 0 }, regs.Skip(100).Take(2));
        // The part and serial numbers go back unchanged through their write addresses.
        Assert.Contains("write 152: 03e800140003", hub.Log);
        Assert.Contains("write 158: 07e200070001002a", hub.Log);
        Assert.EndsWith("commit", hub.Log.Trim());
    }

    [Fact]
    public void SendRefusesCadencesLessThan30Apart()
    {
        Hub hub;
        App app = Setup(Hub2, out hub);
        app.Set("MinCadence_drop", "60");
        app.Set("MaxCadence_drop", "85");
        app.Click("SendData_btn");
        Assert.Equal("There must be a 30 RPM Difference between the Minimum Cadence setpoint and the Maximum.", app.Message());
        app.Settle();
        Assert.False(File.Exists(hub.RegistersFile));
    }

    [Fact]
    public void SendToAStoppedHubReportsTheLostConnection()
    {
        Hub hub;
        App app = Setup(Hub2, out hub);
        hub.Stop();
        app.Click("SendData_btn");
        Assert.Equal("The calrefen Automatic System Does not appear to be connected.", app.Message());
        app.Settle();
        Assert.True(app.Visible("SplashPanel") && app.Visible("AttachCable_btn"));
        Assert.Equal("", Harmony.GlobalErrors);
    }

    [Fact]
    public void SaveWritesTheScreenAndTheDeviceLines()
    {
        Hub hub;
        App app = Setup(Hub2, out hub);
        string file = TempFile("settings.HC");
        app.Click("Save_btn");
        app.ChooseFile(file);
        app.Settle();
        Assert.Equal(new[] {
            "[CogTeethCount]=18", "[CrankTeethCount]=38 (Bosch geared 15)", "[WheelCircumference]=1000", "[GearValue]=14",
            "[BasicCadenceHigh]=65", "[BasicCadenceMed]=50", "[BasicCadenceLow]=35", "[SleepValue]=30",
            "[MinCadenceSetpoint]=35", "[MaxCadenceSetpoint]=85", "[LEDBrightness]=100",
            "[LimpHomeRatio]=0.9", "[LimpHomeVoltage]=12",
            "[CANFrequency]=500 kHz", "[CAN_PktID1]=250", "[CAN_PktID2]=251", "[CAN_PktID3]=300", "[CAN_PktID4]=301",
            "[CAN_PktID5]=0", "[CAN_PktID6]=1", "[Can Dialect]=Dorveno",
            "[HarmonyDesktop]=3.0", "[FirmwareVersion]=4.1.3.0", "[PartNumber]=1000-20-3", "[SerialNumber]=2018-7-1-42" },
            File.ReadAllLines(file));
    }

    [Fact]
    public void LoadFillsTheScreenFromAFile()
    {
        Hub hub;
        App app = Setup(Hub2, out hub);
        string file = TempFile("settings.HC");
        File.WriteAllLines(file, new[] { "[CogTeethCount]=24 Belt Compatible", "[GearValue]=7", "[SleepValue]=60",
            "[LEDBrightness]=80", "[LimpHomeVoltage]=36.5", "[CAN_PktID2]=1AB", "[Can Dialect]=EnergyBus", "[PartNumber]=1-2-3" });
        app.Click("Load_Setting_btn");
        app.ChooseFile(file);
        app.Settle();
        Assert.Equal("24", app.Text("CogTeeth_drop"));
        Assert.Equal("7", app.Text("labelGearSliderVal"));
        Assert.Equal("60", app.Text("labelTimeToSleepVal"));
        Assert.Equal("80", app.Text("LED_Brightness_drop"));
        Assert.Equal((36.5F).ToString(), app.Text("txbox_LimpHomeVoltage"));
        Assert.Equal("1AB", app.Text("textBox_CAN_ID2"));
        Assert.Equal("EnergyBus", app.Text("comboPktGroup"));
        // Keys missing from the file take the defaults.
        Assert.Equal("38 (Bosch geared 15)", app.Text("Crankteeth_drop"));
        Assert.Equal("85", app.Text("MaxCadence_drop"));
    }

    [Fact]
    public void LoadRefusesBadFiles()
    {
        Hub hub;
        App app = Setup(Hub2, out hub);
        string file = TempFile("settings.HC");

        File.WriteAllLines(file, new[] { "[LEDBrightness]=75", "[MaxCadenceSetpoint]=95" });
        app.Click("Load_Setting_btn");
        app.ChooseFile(file);
        Assert.Equal("Some settings were invalid for this device\r\nand have been set to default values", app.Message());
        app.Settle();
        Assert.Equal("100", app.Text("LED_Brightness_drop"));
        Assert.Equal("95", app.Text("MaxCadence_drop"));

        File.WriteAllLines(file, Enumerable.Repeat("[LEDBrightness]=20", 37));
        app.Click("Load_Setting_btn");
        app.ChooseFile(file);
        Assert.Equal("The file you selected is NOT valid!", app.Message());
        app.Settle();
        Assert.Equal("100", app.Text("LED_Brightness_drop"));
    }

    [Fact]
    public void LoadSetupOnTheSplashSendsTheFile()
    {
        Hub hub = Use(new Hub("--model 1 --fw 0x0205"));
        App app = Use(new App());
        Attach(app);
        string file = TempFile("settings.HC");
        File.WriteAllLines(file, new[] { "[CogTeethCount]=20", "[CrankTeethCount]=44", "[SleepValue]=10", "[MinCadenceSetpoint]=40" });
        app.Click("Load_btn");
        app.ChooseFile(file);
        Assert.Equal("calrefen Automatic System Programmed Successfully!", app.Message());
        app.Settle();
        Assert.Equal(new byte[] { 20, 44 }, hub.Registers.Skip(64).Take(2));
        Assert.Equal(new byte[] { 10, 0, 40 }, hub.Registers.Skip(72).Take(3));
        Assert.DoesNotContain("commit", hub.Log);
        Assert.True(app.Visible("AttachCable_btn"));
        Assert.False(app.Visible("Proceed_btn"));
    }

    [Fact]
    public void CogRulesOfThe1p0HubFollowItsFirmware()
    {
        Hub hub;
        App app = Setup("--model 1 --fw 0x0205", out hub);
        app.Select("CogTeeth_drop", 5);
        app.Settle();
        Assert.Equal("18 Chain Only", app.Text("CogTeeth_drop"));
        app.Set("CogTeeth_drop", "20 Belt Compatible");
        Assert.Equal("You have firmware version 2.5.0.0.  Only versions 3.0.0.0 and newer support belt compatible systems.", app.Message());
        app.Settle();
        Assert.Equal("18 Chain Only", app.Text("CogTeeth_drop"));
        app.Dispose();
        hub.Stop();

        app = Setup("--model 1 --fw 0x020C --fw-ext 0x0008", out hub);
        app.Set("CogTeeth_drop", "20 Belt Compatible");
        Assert.Contains("\"Belt Compatible\" selections are not compatible with \"Chain Only\" systems.", app.Message());
        app.Settle();
        Assert.Equal("20 Belt Compatible", app.Text("CogTeeth_drop"));
        app.Set("CogTeeth_drop", "24 Belt Compatible");
        app.Settle();
        Assert.Equal("24 Belt Compatible", app.Text("CogTeeth_drop"));
    }

    [Fact]
    public void AdvancedPanelClampsRestoresAndChecksTheCanIds()
    {
        Hub hub;
        App app = Setup(Hub2, out hub);
        app.Click("btn_Advance");
        app.Settle();
        Assert.True(app.Visible("Panel_Advanced"));
        app.SetText("txbox_LimpHomeVoltage", "60");
        app.SetText("txbox_LimpHomeRatio", (0.2F).ToString());
        app.Click("btn_Advanced_Ok");
        app.Settle();
        Assert.False(app.Visible("Panel_Advanced"));
        Assert.Equal("48", app.Text("txbox_LimpHomeVoltage"));
        Assert.Equal((0.5F).ToString(), app.Text("txbox_LimpHomeRatio"));

        app.Click("btn_Advance");
        app.SetText("txbox_LimpHomeVoltage", "5");
        app.Raise("txbox_LimpHomeVoltage", "OnLeave");
        app.SetText("txbox_LimpHomeRatio", "3");
        app.Raise("txbox_LimpHomeRatio", "OnLeave");
        app.Settle();
        Assert.Equal("10", app.Text("txbox_LimpHomeVoltage"));
        Assert.Equal((1.5F).ToString(), app.Text("txbox_LimpHomeRatio"));
        app.SetText("textBox_CAN_ID1", "300");
        Assert.False(app.Ui(() => app.Get<Button>("btn_Advanced_Ok").Enabled));
        app.Select("comboPktGroup", 1);
        Assert.False(app.Visible("textBox_CAN_ID1"));
        app.Click("btn_Advanced_Cancel");
        app.Settle();
        Assert.Equal("48", app.Text("txbox_LimpHomeVoltage"));
        Assert.Equal((0.5F).ToString(), app.Text("txbox_LimpHomeRatio"));
        Assert.Equal("Dorveno", app.Text("comboPktGroup"));
        Assert.Equal("250", app.Text("textBox_CAN_ID1"));
    }

    [Fact]
    public void ExitAsksFirstWhenChangesAreUnsent()
    {
        Hub hub;
        App app = Setup(Hub2, out hub);
        app.Set("LED_Brightness_drop", "60");
        app.Click("Exit_btn");
        Assert.Contains("Do you still want to exit?", app.Message(DialogResult.No));
        app.Settle();
        Assert.True(app.Ui(() => app.Form.Visible));
        app.Click("Exit_btn");
        app.Message(DialogResult.Yes);
        app.Settle();
        for (int i = 0; i < 100 && !app.Form.IsDisposed; i++)
            System.Threading.Thread.Sleep(50);
        Assert.True(app.Form.IsDisposed);
    }
}
